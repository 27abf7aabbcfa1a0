namespace java.io
{
	/// <summary>
	/// Java's InputStream: bytes read one at a time.
	/// </summary>
	public abstract class InputStream
	{
		/// <summary>
		/// The next byte as 0-255, or -1 at the end.
		/// </summary>
		public abstract int Read();

		public virtual void Close()
		{
		}
	}
}

namespace java.io
{
	/// <summary>
	/// Java's OutputStream: bytes written one at a time.
	/// </summary>
	public abstract class OutputStream
	{
		/// <summary>
		/// Writes the low 8 bits of b.
		/// </summary>
		public abstract void Write(int b);

		public virtual void Close()
		{
		}
	}
}

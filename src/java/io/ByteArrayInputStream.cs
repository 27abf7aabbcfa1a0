namespace java.io
{
	/// <summary>
	/// Java's ByteArrayInputStream: reads a byte array from the start.
	/// </summary>
	public class ByteArrayInputStream : InputStream
	{
		private readonly byte[] buf_;
		private int pos_;

		public ByteArrayInputStream(byte[] buf)
		{
			buf_ = buf;
		}

		public override int Read()
		{
			return pos_ < buf_.Length ? buf_[pos_++] : -1;
		}
	}
}

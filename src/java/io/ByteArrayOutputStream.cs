using System.IO;

namespace java.io
{
	/// <summary>
	/// Java's ByteArrayOutputStream. As in Java, Close does nothing, so ToByteArray still works
	/// after it and Close may be called again.
	/// </summary>
	public class ByteArrayOutputStream : OutputStream
	{
		private readonly MemoryStream buf_ = new MemoryStream();

		public override void Write(int b)
		{
			buf_.WriteByte((byte)b);
		}

		/// <summary>
		/// A copy of everything written so far.
		/// </summary>
		public byte[] ToByteArray()
		{
			return buf_.ToArray();
		}
	}
}

using System.Globalization;
using System.Text;

namespace java.lang
{
	/// <summary>
	/// Java's String statics. Bytes are UTF-8, the encoding of the bundled data.
	/// </summary>
	public static class JString
	{
		public static string ValueOf(int v)
		{
			return v.ToString(CultureInfo.InvariantCulture);
		}

		public static string ValueOf(long v)
		{
			return v.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// new String(bytes).
		/// </summary>
		public static string New(byte[] bytes)
		{
			return Encoding.UTF8.GetString(bytes);
		}
	}
}

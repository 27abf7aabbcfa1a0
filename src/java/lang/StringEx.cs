using System.Text;

namespace java.lang
{
	/// <summary>
	/// Java String methods that differ from .NET ones.
	/// </summary>
	public static class StringEx
	{
		public static int Length(string s)
		{
			return s.Length;
		}

		public static string SubstringJ(string s, int begin)
		{
			return s.Substring(begin);
		}

		/// <summary>
		/// Java substring: end is an index (exclusive), not a length.
		/// </summary>
		public static string SubstringJ(string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}

		/// <summary>
		/// UTF-8, the same encoding JString.New decodes.
		/// </summary>
		public static byte[] GetBytes(string s)
		{
			return Encoding.UTF8.GetBytes(s);
		}
	}
}

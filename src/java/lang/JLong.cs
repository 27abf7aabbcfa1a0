using System.Globalization;

namespace java.lang
{
	/// <summary>
	/// Java's Long: the long parser.
	/// </summary>
	public static class JLong
	{
		/// <summary>
		/// Decimal with an optional sign, as Java; anything else throws FormatException.
		/// </summary>
		public static long ParseLong(string s)
		{
			return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}

using System.Globalization;

namespace java.lang
{
	/// <summary>
	/// Java's Integer: a boxed int for Vectors, and the int parser.
	/// </summary>
	public class JInteger
	{
		private readonly int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		/// <summary>
		/// Decimal with an optional sign, as Java; anything else throws FormatException.
		/// </summary>
		public static int ParseInt(string s)
		{
			return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}

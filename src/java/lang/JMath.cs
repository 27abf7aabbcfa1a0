namespace java.lang
{
	/// <summary>
	/// Java's Math statics.
	/// </summary>
	public static class JMath
	{
		/// <summary>
		/// As Java, Abs(int.MinValue) is int.MinValue rather than an overflow.
		/// </summary>
		public static int Abs(int v)
		{
			return v < 0 ? unchecked(-v) : v;
		}
	}
}

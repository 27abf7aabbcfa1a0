namespace bririlin.unity.util {
	/// <summary>
	/// Flag helpers; bit is a mask value (1, 2, 16, ...), not a bit number.
	/// </summary>
	public static class BitUtil {
		public static bool Check( int v, int bit ) {
			return (v & bit) != 0;
		}

		public static int On( int v, int bit ) {
			return v | bit;
		}

		public static int Off( int v, int bit ) {
			return v & ~bit;
		}
	}
}

namespace main
{
	/// <summary>
	/// Key masks as the canvas reports them (DoJa 1 &lt;&lt; KEY_*).
	/// </summary>
	public static class Key
	{
		public const int LEFT = 65536;
		public const int UP = 131072;
		public const int RIGHT = 262144;
		public const int DOWN = 524288;
		/// <summary>The select (決定) key.</summary>
		public const int OK = 1048576;
		/// <summary>Left soft key.</summary>
		public const int SOFT1 = 2097152;
		/// <summary>Right soft key.</summary>
		public const int SOFT2 = 4194304;
	}
}

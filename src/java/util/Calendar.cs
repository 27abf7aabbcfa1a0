namespace java.util
{
	/// <summary>
	/// Java's Calendar field numbers, read by JCalendar.Get.
	/// </summary>
	public static class Calendar
	{
		public const int YEAR = 1;
		/// <summary>0-based, January is 0.</summary>
		public const int MONTH = 2;
		public const int DATE = 5;
		public const int HOUR_OF_DAY = 11;
		public const int MINUTE = 12;
		public const int SECOND = 13;
	}
}

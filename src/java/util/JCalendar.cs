/*
 * Holds a local date and time, taken at creation or set from a JDate's epoch milliseconds by
 * SetTime, and returns one field of it per Calendar constant; an unknown field number throws
 * ArgumentException.
 */
using System;

namespace java.util
{
	/// <summary>
	/// Java's Calendar instance in local time; fields are the Calendar constants.
	/// </summary>
	public class JCalendar
	{
		private DateTime time_ = DateTime.Now;

		public static JCalendar GetInstance()
		{
			return new JCalendar();
		}

		public void SetTime(JDate date)
		{
			time_ = DateTimeOffset.FromUnixTimeMilliseconds(date.millis_).LocalDateTime;
		}

		public int Get(int field)
		{
			switch (field)
			{
				case Calendar.YEAR: return time_.Year;
				// DateTime counts months from 1, so March gives 3 - 1 = 2.
				case Calendar.MONTH: return time_.Month - 1;
				case Calendar.DATE: return time_.Day;
				case Calendar.HOUR_OF_DAY: return time_.Hour;
				case Calendar.MINUTE: return time_.Minute;
				case Calendar.SECOND: return time_.Second;
			}
			throw new ArgumentException("field " + field);
		}
	}
}

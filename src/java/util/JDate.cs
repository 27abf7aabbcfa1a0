namespace java.util
{
	/// <summary>
	/// Java's Date: a point in time in milliseconds since the Unix epoch.
	/// </summary>
	public class JDate
	{
		public readonly long millis_;

		public JDate(long millis)
		{
			millis_ = millis;
		}
	}
}

namespace form
{
	/// <summary>
	/// Speech-balloon kinds a Human shows (Human.SetFukidashi); the same numbers as the
	/// AppData.FUKIDASHI_* sprites.
	/// </summary>
	public class Talk
	{
		public const int OBJ_RESEARCH = 6;
		public const int OBJ_GRIP = 14;
		public const int OBJ_TOP = 15;
		public const int OBJ_BRAKE = 16;
		public const int OBJ_GASMILEAGE = 17;
		public const int OBJ_COMFORT = 18;
		public const int OBJ_ACCEL = 19;
		public const int OBJ_AURA = 21;
	}
}

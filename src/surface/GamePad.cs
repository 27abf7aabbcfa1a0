namespace surface
{
	/// <summary>The on-screen pad around the game view; the stand-in screen has none.</summary>
	public class GamePad
	{
		/// <summary>Whether the version number is shown (the title shows it).</summary>
		public static bool versionVisible_;

		private static readonly GamePad instance_ = new GamePad();

		public static GamePad GetInstance()
		{
			return instance_;
		}

		/// <summary>Pad mode; 2 would mean side soft keys beside the view. Always 0: no pad.</summary>
		public int GetMode()
		{
			return 0;
		}
	}
}

using bririlin.common.cfg;

namespace cfg
{
	/// <summary>Screen sizes of the 240x240 design and the game's own server addresses.</summary>
	public static class MyConfig
	{
		public const int SCREEN_WIDTH = 240;
		public const int SCREEN_HEIGHT = 240;
		public const int GAMESCREEN_WIDTH = 240;
		/// <summary>The callers append "pid=...".</summary>
		public static string URL_GETSELFSITE = Config.SERVER_URL + "selfsite?";
		/// <summary>The callers append "&amp;pid=...".</summary>
		public static string URL_SITECLICK = Config.SERVER_URL + "siteclick?";
	}
}

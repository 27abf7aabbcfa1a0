using System;

namespace bririlin.common.cfg
{
	/// <summary>
	/// Build settings. The switches are static fields so a test can change them; TRIAL_VERSION is
	/// a constant, so the trial check stays in force.
	/// </summary>
	public static class Config
	{
		public const bool TRIAL_VERSION = true;
		public static bool DEBUG = false;
		public static bool DEBUG_CMD = false;
		public static bool DEBUG_CMD_DEV = false;
		public static bool DEBUG_SLOW = false;
		public static bool PTW = false;
		public static bool REGIST_ENABLE = false;
		public static bool PRINT = true;
		public static bool SHOW_DEBUG = false;
		/// <summary>0 = DoJa scratchpad path, 1 = record store only.</summary>
		public static int APPLI_TYPE = 1;

		/// <summary>The game server: env GAME_SERVER_URL, default http://localhost:8080/ (ends with '/').</summary>
		public static string SERVER_URL = ServerUrl();
		/// <summary>Save-data exchange; the callers append "&amp;ver=...".</summary>
		public static string URL_SP = SERVER_URL + "sp?";
		public static string URL_VERSIONUP = SERVER_URL + "versionup";

		private static string ServerUrl()
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(url))
			{
				url = "http://localhost:8080/";
			}
			return url.EndsWith("/") ? url : url + "/";
		}
	}
}

using bririlin.common.cfg;

/// <summary>Publisher build switches and the publisher's site links.</summary>
public static class GameDefines
{
	/// <summary>0 = the Japanese edition.</summary>
	public static int IsForeign = 0;
	public static bool ADMOB_ENABLE = false;
	public static bool B_NeedCallSDKQuit = false;
	/// <summary>Review mode.</summary>
	public static bool ISForShenHe = false;
	/// <summary>No language chooser on the title.</summary>
	public static bool NoLanguageFrom = true;
	public static int GAME_ID = 1;
	public static string URL_SITE = Config.SERVER_URL + "site";
	/// <summary>The site button's link, replaced by the self-site answer at boot.</summary>
	public static string ButtonsURL_SeltSite = URL_SITE;
	/// <summary>The fields of the last self-site entry.</summary>
	public static string[] siteArr;
	public static bool canclickbutton;
	/// <summary>The orientation saved before it was forced to 0.</summary>
	public static int nowScreen;
}

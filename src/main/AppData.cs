/*
 * Holds the state of the running game: constant tables that number resources, sounds, save slots
 * and events, the loaded packs and data tables, the system save and the game save, and helpers
 * that draw shared sprites and change the team's room. The static constructor fills the lookup
 * tables and the default save arrays, and GetInstance builds the single instance on its first
 * call. LoadSystem and SaveSystem move the system save through RecordStore, and NewGame replaces
 * the game save. Room changes rewrite groups_ and garage_. ResetRoomObjects then rebuilds
 * allHumans_, humans_ and objects_ and calls UpdateResource to keep only the team-coloured images
 * they need.
 */
namespace main
{
	using Image = bririlin.unity.ui.Image;
	using Canvas = bririlin.unity.ui.Canvas;
	using Graphics = bririlin.unity.ui.Graphics;
	using ByteImage = ext.lib.ByteImage;
    using Property = bririlin.unity.util.Property;
    using Vector = java.util.Vector;
    using BaseData = data.BaseData;
	using bririlin.unity.io;
	using bririlin.unity.ui;
	using bririlin.unity.util;

	public partial class AppData
	{
		
		/// <summary>
		/// The static constructor writes this into defSysSaveI_[SYSSAVEI_VER] and
		/// defSaveI_[SAVEI_SAVEDATA_VERSION], and CgiRegist sends it as ver=, so changing it
		/// changes what new saves record and what the server is told.
		/// </summary>
		public const int APPLI_VERSION = 220;
		
		/// <summary>
		/// Default of SYSSAVEI_REGIST_WAIT in a fresh system save.
		/// </summary>
		public const int REGIST_WAIT = 30;
		
		/// <summary>
		/// The one instance. The private constructor stores itself here, and GetInstance builds it
		/// when this is still null.
		/// </summary>
		private static AppData instance_;
		
		/// <summary>
		/// Filled by GetInstance just before the instance is built. IsPushSoftLabel does not use it
		/// and asks Canvas.GetInstance() again.
		/// </summary>
		private static Canvas canvas_;
		
		/// <summary>
		/// Screen ids 0 to 7. Only the first four have a form field below.
		/// </summary>
		public const int FORMID_BOOT = 0;
		
		public const int FORMID_TITLE = 1;
		
		public const int FORMID_ROOM = 2;
		
		public const int FORMID_RACE = 3;
		
		public const int FORMID_RANK = 4;
		
		public const int FORMID_SUB = 5;
		
		public const int FORMID_DEBUG = 6;
		
		public const int FORMID_PRINT = 7;
		
		public form.BootForm frmBoot_;
		
		public form.TitleForm frmTitle_;
		
		public form.RoomForm frmRoom_;
		
		public form.RaceForm frmRace_;
		
		/// <summary>
		/// The static constructor sets this to the array RSFILENAMESS[RS_RESOURCE] itself, not to a
		/// copy, so both names see the same 26 file names.
		/// </summary>
		public static string[] strDatFileName_;
		
		/// <summary>
		/// Built by the static constructor with one entry more than strDatFileName_ (27 entries),
		/// each holding its own index 0 to 26.
		/// </summary>
		public static int[] dateFileHead_;
		
		/// <summary>
		/// Resource ids 0 to 25, equal one for one to RSRES_*. RES_END (26) is the number of
		/// resource files, the length of RSFILENAMESS[RS_RESOURCE].
		/// </summary>
		public const int RES_XLS = 0;
		
		public const int RES_COM = 1;
		
		public const int RES_TITLE = 2;
		
		public const int RES_EVENT = 3;
		
		public const int RES_SOUND = 4;
		
		public const int RES_RESIDENT = 5;
		
		public const int RES_PRIZE = 6;
		
		public const int RES_CHIP = 7;
		
		public const int RES_DESIGN0 = 8;
		
		public const int RES_DESIGN1 = 9;
		
		public const int RES_DESIGN2 = 10;
		
		public const int RES_CELEMONY0 = 11;
		
		public const int RES_CELEMONY1 = 12;
		
		public const int RES_CELEMONY2 = 13;
		
		public const int RES_RACE = 14;
		
		public const int RES_MAP = 15;
		
		public const int RES_BODY = 16;
		
		public const int RES_HEAD = 17;
		
		public const int RES_ROOM = 18;
		
		public const int RES_CHART = 19;
		
		public const int RES_TCHIP = 20;
		
		public const int RES_ROAD = 21;
		
		public const int RES_CHIP2 = 22;
		
		public const int RES_CAPS = 23;
		
		public const int RES_VEHICLE = 24;
		
		public const int RES_VEHICLE2 = 25;
		
		public const int RES_END = 26;
		
		/// <summary>
		/// The two stores, used as the first index of RSFILENAMESS and as the store number passed
		/// to RecordStore.
		/// </summary>
		public const int RS_SYSTEM = 0;
		
		public const int RS_RESOURCE = 1;
		
		/// <summary>
		/// Record numbers in store RS_SYSTEM, naming RSFILENAMESS[RS_SYSTEM] in order. LoadSystem
		/// and SaveSystem use record RSSYS_SYSSAVE ("system.dat").
		/// </summary>
		public const int RSSYS_SYSSAVE = 0;
		
		public const int RSSYS_SAVE1 = 1;
		
		public const int RSSYS_SAVE2 = 2;
		
		public const int RSSYS_AUTO1 = 3;
		
		public const int RSSYS_AUTO2 = 4;
		
		public const int RSSYS_XLS_DAT = 5;
		
		/// <summary>
		/// Record numbers in store RS_RESOURCE, with the same values as RES_*. For example,
		/// RSRES_SOUND (4) names "sound.txt", the one entry that is not a .jar.
		/// </summary>
		public const int RSRES_XLS = 0;
		
		public const int RSRES_COM = 1;
		
		public const int RSRES_TITLE = 2;
		
		public const int RSRES_EVENT = 3;
		
		public const int RSRES_SOUND = 4;
		
		public const int RSRES_RESIDENT = 5;
		
		public const int RSRES_PRIZE = 6;
		
		public const int RSRES_CHIP = 7;
		
		public const int RSRES_DESIGN0 = 8;
		
		public const int RSRES_DESIGN1 = 9;
		
		public const int RSRES_DESIGN2 = 10;
		
		public const int RSRES_CELEMONY0 = 11;
		
		public const int RSRES_CELEMONY1 = 12;
		
		public const int RSRES_CELEMONY2 = 13;
		
		public const int RSRES_RACE = 14;
		
		public const int RSRES_MAP = 15;
		
		public const int RSRES_BODY = 16;
		
		public const int RSRES_HEAD = 17;
		
		public const int RSRES_ROOM = 18;
		
		public const int RSRES_CHART = 19;
		
		public const int RSRES_TCHIP = 20;
		
		public const int RSRES_ROAD = 21;
		
		public const int RSRES_CHIP2 = 22;
		
		public const int RSRES_CAPS = 23;
		
		public const int RSRES_VEHICLE = 24;
		
		public const int RSRES_VEHICLE2 = 25;
		
		/// <summary>
		/// Both name lists. The static constructor builds them and hands the array itself to
		/// RecordStore.fileNames_, so a store and record number given to RecordStore resolve to
		/// these names.
		/// </summary>
		public static readonly string[][] RSFILENAMESS;
		
		/// <summary>
		/// Shared UI pack. DrawNumImage takes its digit sprites from resCom_.seb, and DrawSebScale
		/// draws its sprites from resCom_.img.
		/// </summary>
		public bririlin.unity.ui.ResourceManager resCom_;
		
		public bririlin.unity.ui.ResourceManager resTitle_;
		
		public bririlin.unity.ui.ResourceManager resBody_;
		
		/// <summary>
		/// Seb indices into resCom_.seb. The numbering skips 18, 20, 27 to 29, 36 and 37, so the
		/// largest value (68) is not a count of sebs.
		/// </summary>
		public const int RESCOM_SEB_FINGER_L = 0;
		
		public const int RESCOM_SEB_FINGER_R = 1;
		
		public const int RESCOM_SEB_WNDCORNER = 2;
		
		public const int RESCOM_SEB_FUKITAIL = 3;
		
		public const int RESCOM_SEB_PUSH = 4;
		
		public const int RESCOM_SEB_BARW = 5;
		
		public const int RESCOM_SEB_TITLEBAR = 6;
		
		public const int RESCOM_SEB_RANK_ARW = 7;
		
		public const int RESCOM_SEB_ICON = 8;
		
		public const int RESCOM_SEB_NEWS = 9;
		
		public const int RESCOM_SEB_NOTICE = 10;
		
		public const int RESCOM_SEB_MINI_ARW = 11;
		
		public const int RESCOM_SEB_MENU = 12;
		
		public const int RESCOM_SEB_CURSOR = 13;
		
		public const int RESCOM_SEB_FINGER_D = 14;
		
		public const int RESCOM_SEB_SEASON = 15;
		
		public const int RESCOM_SEB_NEW = 16;
		
		public const int RESCOM_SEB_SCROLL_ARROW = 17;
		
		public const int RESCOM_SEB_NUM2 = 19;
		
		public const int RESCOM_SEB_NUM9 = 21;
		
		public const int RESCOM_SEB_NUM10 = 22;
		
		public const int RESCOM_SEB_NUM11 = 23;
		
		public const int RESCOM_SEB_NUM18 = 24;
		
		public const int RESCOM_SEB_NUM19 = 25;
		
		public const int RESCOM_SEB_NUM20 = 26;
		
		public const int RESCOM_SEB_FUKIDASHI = 30;
		
		public const int RESCOM_SEB_FUKIDASHI_BASE = 31;
		
		public const int RESCOM_SEB_CIRCUIT_ICON = 32;
		
		public const int RESCOM_SEB_FIRE = 33;
		
		public const int RESCOM_SEB_RANK = 34;
		
		public const int RESCOM_SEB_NUM3 = 35;
		
		public const int RESCOM_SEB_ABC = 38;
		
		public const int RESCOM_SEB_STAR = 39;
		
		public const int RESCOM_SEB_TROPHY = 40;
		
		public const int RESCOM_SEB_NUM7 = 41;
		
		public const int RESCOM_SEB_NUM8 = 42;
		
		public const int RESCOM_SEB_COMPATI = 43;
		
		public const int RESCOM_SEB_NUM12 = 44;
		
		public const int RESCOM_SEB_RESEARCH_DATA = 45;
		
		public const int RESCOM_SEB_DURABLE_GAUGE = 46;
		
		public const int RESCOM_SEB_BLACKSMOKE = 47;
		
		public const int RESCOM_SEB_FULL = 48;
		
		public const int RESCOM_SEB_HANDLE = 49;
		
		public const int RESCOM_SEB_LEVEL = 50;
		
		public const int RESCOM_SEB_UP_DOWN = 51;
		
		public const int RESCOM_SEB_GET = 52;
		
		public const int RESCOM_SEB_SURPRISE = 53;
		
		public const int RESCOM_SEB_BOMB = 54;
		
		public const int RESCOM_SEB_BOMBMAN = 55;
		
		public const int RESCOM_SEB_LEVELUP = 56;
		
		public const int RESCOM_SEB_NUM24 = 57;
		
		public const int RESCOM_SEB_MAX = 58;
		
		public const int RESCOM_SEB_NUM27 = 59;
		
		public const int RESCOM_SEB_NUM17 = 60;
		
		public const int RESCOM_SEB_AURA = 61;
		
		public const int RESCOM_SEB_NUM21 = 62;
		
		public const int RESCOM_SEB_NUM30 = 63;
		
		public const int RESCOM_SEB_BEST = 64;
		
		public const int RESCOM_SEB_EXP_GAUGE = 65;
		
		public const int RESCOM_SEB_PUB_GAUGE = 66;
		
		public const int RESCOM_SEB_CAR_GAUGE = 67;
		
		public const int RESCOM_SEB_SAVELOAD = 68;
		
		public const int CURSOR_NORMAL = 0;
		
		public const int ICON_ENTRY = 0;

		public const int ICON_MEMBER = 1;
		
		public const int ICON_MACHINE = 2;
		
		public const int ICON_LAB = 3;
		
		public const int ICON_INFO = 4;
		
		public const int ICON_SYSTEM = 5;
		
		public const int ICON_PARTS_SLOT = 18;
		
		public const int ICON_CAR = 31;
		
		public const int ICON_TUNE = 33;
		
		public const int RESTITLE_SEB_BG = 0;
		
		public const int RESTITLE_SEB_MENU = 1;
		
		public const int RESTITLE_SEB_RQ = 2;
		
		public const int RESTITLE_SEB_TITLE = 3;
		
		public const int RESTITLE_SEB_TREE = 4;
		
		public const int RESTITLE_SEB_BRIRILIN = 5;
		
		public const int RESTITLE_SEB_CLOUDS = 6;
		
		public const int RESTITLE_SEB_VISION = 7;
		
		public const int RESTITLE_SEB_FLAG = 8;
		
		/// <summary>
		/// Body poses 0 to 27. They also index BODY_PARAMS, whose length is RESBODY_DESK + 1, so a
		/// pose numbered past RESBODY_DESK needs BODY_PARAMS to grow, or GetBodyFrame reads past
		/// its end.
		/// </summary>
		public const int RESBODY_BUSTUP = 0;
		
		public const int RESBODY_STAND = 1;
		
		public const int RESBODY_DRIVE = 2;
		
		public const int RESBODY_HAPPY = 3;
		
		public const int RESBODY_SAD = 4;
		
		public const int RESBODY_APPEALS = 5;
		
		public const int RESBODY_W_UP = 6;
		
		public const int RESBODY_W_RIGHT = 7;
		
		public const int RESBODY_W_DOWN = 8;
		
		public const int RESBODY_W_LEFT = 9;
		
		public const int RESBODY_W_HAPPY = 10;
		
		public const int RESBODY_W_SAD = 11;
		
		public const int RESBODY_W_STAND = 12;
		
		public const int RESBODY_W_HOLD = 13;
		
		public const int RESBODY_W_TUNE = 14;
		
		public const int RESBODY_W_DEVHAPPY = 15;
		
		public const int RESBODY_W_BUSTUP = 16;
		
		public const int RESBODY_TRAINING = 17;
		
		public const int RESBODY_STUDY = 18;
		
		public const int RESBODY_ARBEIT = 19;
		
		public const int RESBODY_DANCE = 20;
		
		public const int RESBODY_W_HEAD = 21;
		
		public const int RESBODY_DANCE2 = 22;
		
		public const int RESBODY_TRAINING2 = 23;
		
		public const int RESBODY_SAD2 = 24;
		
		public const int RESBODY_CLAP = 25;
		
		public const int RESBODY_CLAP2 = 26;

		public const int RESBODY_DESK = 27;

		/// <summary>
		/// Column indices of each BODY_PARAMS row.
		/// </summary>
		public const int BODYPARAM_FIX = 0;
		
		public const int BODYPARAM_SPEED = 1;
		
		public const int BODYPARAM_DIRECT_BASE = 2;

		public const int BODYPARAM_HEIGHT = 3;

		public const int BODYPARAM_BODY = 4;

		/// <summary>
		/// Built in the static constructor. GetBodyFrame divides by the BODYPARAM_SPEED column, so
		/// no row may hold 0 there.
		/// </summary>
		public static readonly int[][] BODY_PARAMS;
		
		public int[] bodyHeadHeight_;
		
		public bririlin.unity.ui.ResourceManager resHead_;
		
		public bririlin.unity.ui.ResourceManager resCaps_;
		
		public bririlin.unity.ui.ResourceManager resDesign_;
		
		public bririlin.unity.ui.ResourceManager resCeremony_;
		
		public bririlin.unity.ui.ResourceManager resResident_;
		
		public const int RESDESIGN_SEB_BG = 0;
		
		public const int RESDESIGN_SEB_DESK = 1;
		
		public const int RESDESIGN_SEB_END = 2;
		
		public const int RESCEREMONY_SEB_BG = 0;
		
		public const int RESCEREMONY_SEB_AUDIENCE1 = 1;
		
		public const int RESCEREMONY_SEB_AUDIENCE2 = 2;
		
		public const int RESCEREMONY_SEB_END = 3;
		
		public const int RESRESIDENT_SEB_TALK = 0;
		
		public const int RESRESIDENT_SEB_BUSTUP = 1;
		
		public const int RESRESIDENT_SEB_TALK_R = 2;
		
		public ByteImage[] bImgResident_;
		
		public bririlin.unity.ui.ResourceManager resRace_;
		
		public bririlin.unity.ui.ResourceManager resRoom_;
		
		public const int RESRACE_SEB_SIGNAL = 1;
		
		public const int RESRACE_SEB_SPEED_METER = 2;
		
		public const int RESRACE_SEB_INFOBAR = 3;
		
		public const int RESRACE_SEB_DRIVER_BOX = 4;
		
		public const int RESRACE_SEB_DUST = 5;
		
		public const int RESRACE_SEB_DESTRUCT_RUN = 6;
		
		public const int RESRACE_SEB_RANKING_BG = 7;
		
		public const int RESRACE_SEB_RANKING_NUM = 8;
		
		public const int RESRACE_SEB_FLAGMAN = 9;
		
		public const int RESRACE_SEB_BOOST = 10;
		
		public const int RESRACE_SEB_RANK_BAR = 11;
		
		public const int RESRACE_SEB_RANK_TITLE = 12;
		
		public const int RESRACE_SEB_CIRCUIT_NAME = 13;
		
		public const int RESRACE_SEB_ARW = 14;
		
		public const int RESRACE_SEB_RAP = 15;
		
		public const int RESRACE_SEB_MARK = 16;
		
		public const int RESRACE_SEB_DURABLE_GAUGE = 17;
		
		public const int RESRACE_SEB_CHANGE_ARW = 18;
		
		public const int RESRACE_SEB_SMOKE = 19;
		
		public const int RESRACE_SEB_AURA_BUTTON = 20;
		
		public const int RESRACE_SEB_GROUPNUMBER = 21;
		
		public const int RESROOM_SEB_BOTTOM_BAR = 0;
		
		public const int RESROOM_SEB_CALENDER = 1;
		
		public const int RESROOM_SEB_CHECKER = 2;
		
		public const int RESROOM_SEB_RACE_NOTICE = 3;
		
		public const int RESROOM_SEB_TOP_BAR = 4;
		
		public const int RESROOM_SEB_WATCH = 5;
		
		public const int RESROOM_SEB_BAR = 6;
		
		public const int RESROOM_SEB_HUMANS = 7;
		
		public const int RESROOM_SEB_GOLD = 8;
		
		public const int RESROOM_SEB_BUSINESS = 9;
		
		public const int RESROOM_SEB_RESEARCH = 10;
		
		public const int RESROOM_SEB_VIEW = 11;
		
		public const int RESROOM_SEB_PARTS_ICON = 12;
		
		public const int RESROOM_SEB_PARTS_STR = 13;
		
		public const int RESROOM_SEB_LEVEL = 14;
		
		public const int RESROOM_SEB_HELMET = 15;
		
		public const int RESROOM_SEB_RESEARCH_BG = 16;
		
		public const int RESROOM_SEB_PITBOEARD = 17;
		
		public const int RESROOM_SEB_DRIVE = 18;
		
		public const int RESROOM_SEB_CHAIR = 19;
		
		public const int RESROOM_SEB_STAND = 20;
		
		public const int RESROOM_SEB_CHASSIS = 21;
		
		public const int RESROOM_SEB_COURSE_LEVEL = 22;
		
		public const int RESROOM_SEB_TUNE_GAUGE = 23;
		
		public const int RESROOM_SEB_GROUP_WND = 24;
		
		public const int RESROOM_SEB_GROUP_CURSOR = 25;
		
		public const int RESROOM_SEB_DRIVER_INFO = 26;
		
		public const int RESROOM_SEB_MECHANIC_INFO = 27;
		
		public const int RESROOM_SEB_POINT = 28;
		
		public const int RESROOM_SEB_RECAQUEEN_PLA = 29;
		
		public const int RESROOM_SEB_GROUPNUMBER = 30;
		
		public const int RESROOM_SEB_DATA_BG = 31;
		
		public const int RESROOM_SEB_REPAIR = 32;
		
		public const int RESROOM_SEB_MENUPRGBAR = 33;
		
		public const int RESROOM_SEB_CARINFO = 34;
		
		public const int RESROOM_SEB_WORKSTR = 35;
		
		public const int RESROOM_SEB_GP_ENTRY = 36;
		
		public const int RESROOM_SEB_TOP_BAR_2 = 37;
		
		public bririlin.unity.ui.ResourceManager resChart_;
		
		public const int RESCHART_SEB_CHART = 0;
		
		public const int RESCHART_SEB_LAYOUT = 1;
		
		public const int RESCHART_SEB_SELECT = 2;
		
		public const int RESCHART_SEB_TRANSPORT = 3;
		
		public const int RESCHART_SEB_POINT = 4;
		
		public const int RESCHART_SEB_FLAG = 5;
		
		public bririlin.unity.ui.ResourceManager resPrize_;
		
		public const int RESPRIZE_SEB_TV = 0;
		
		public const int RESPRIZE_SEB_CHAMPIONSHIP = 1;
		
		public const int RESPRIZE_SEB_SKY = 2;
		
		public const int RESPRIZE_SEB_CHECK = 3;
		
		public const int RESPRIZE_SEB_RACEQUEEN = 4;
		
		public const int RESPRIZE_SEB_CONFETTI = 5;
		
		public const int RESPRIZE_SEB_MINAKO = 6;
		
		public bririlin.unity.ui.ResourceManager resVehicle_;
		
		/// <summary>
		/// Vehicle sebs that DrawCar draws in this order: SHADOW, TIRE0 (with 8 added to the
		/// direction on alternate frame pairs), CAR, then WINDOW over the driver.
		/// </summary>
		public const int RESVEHICLE_CAR = 0;
		
		public const int RESVEHICLE_TIRE0 = 1;
		
		public const int RESVEHICLE_SHADOW = 2;
		
		public const int RESVEHICLE_WINDOW = 3;
		
		public bririlin.unity.ui.ResourceManager resSound_;
		
		public const int RESSOUND_SND_TITLE = 0;
		
		public const int RESSOUND_SND_MAIN1 = 1;
		
		public const int RESSOUND_SND_MAIN2 = 2;
		
		public const int RESSOUND_SND_RACE1 = 3;
		
		public const int RESSOUND_SND_RACE2 = 4;
		
		public const int RESSOUND_SND_HAPPY = 5;
		
		public const int RESSOUND_SND_SAD = 6;
		
		public const int RESSOUND_SND_SE01 = 7;
		
		public const int RESSOUND_SND_FANFARE00 = 8;
		
		public const int RESSOUND_SND_FANFARE01 = 9;
		
		public const int RESSOUND_SND_FANFARE02 = 10;
		
		public const int RESSOUND_SND_SIGNAL1 = 11;
		
		public const int RESSOUND_SND_SIGNAL2 = 12;
		
		public const int RESSOUND_SND_CELEMONY = 13;
		
		public const int RESSOUND_SND_ZAWAZAWA = 14;
		
		public const int RESSOUND_SND_SE00_ = 15;
		
		public const int RESSOUND_SND_SE01_ = 16;
		
		public const int RESSOUND_SND_SE02_ = 17;
		
		public const int RESSOUND_SND_SE03_ = 18;
		
		public const int RESSOUND_SND_SE04_ = 19;
		
		public const int RESSOUND_SND_SE05_ = 20;
		
		public const int RESSOUND_SND_SE06_ = 21;
		
		public const int RESSOUND_SND_SE07_ = 22;
		
		public const int RESSOUND_SND_SE08_ = 23;
		
		public const int RESSOUND_SND_SE09_ = 24;
		
		public const int RESSOUND_SND_SE10_ = 25;
		
		public const int RESSOUND_SND_SE11_ = 26;
		
		public const int RESSOUND_SND_SE12_ = 27;
		
		public const int RESSOUND_SND_SE13_ = 28;
		
		public const int RESSOUND_SND_SE14_ = 29;
		
		public const int RESSOUND_SND_SE15_ = 30;
		
		public const int RESSOUND_SND_SE16_ = 31;
		
		public const int RESSOUND_SND_SE17_ = 32;
		
		public const int RESSOUND_SND_SE18_ = 33;
		
		public const int RESSOUND_SND_SE19_ = 34;
		
		public const int RESSOUND_SND_SE20_ = 35;
		
		public const int RESSOUND_SND_SE21_ = 36;
		
		public const int RESSOUND_SND_SE22_ = 37;
		
		public const int RESSOUND_SND_SE23_ = 38;
		
		public const int RESSOUND_SND_SE24_ = 39;
		
		public const int RESSOUND_SND_SE25_ = 40;
		
		public const int RESSOUND_SND_SE26_ = 41;
		
		public const int RESSOUND_SND_SE27_ = 42;
		
		public const int RESSOUND_SND_SE28_ = 43;
		
		public const int RESSOUND_SND_SE29_ = 44;
		
		/// <summary>
		/// Music ids: the first five sounds plus CELEMONY (13) and ZAWAZAWA (14). SE holds every
		/// other id from 5 upward.
		/// </summary>
		public static readonly int[] BGM;
		
		/// <summary>
		/// 38 sound ids, built by the static constructor from 5 to 44 without 13 and 14.
		/// </summary>
		public static readonly int[] SE;
		
		/// <summary>
		/// Indices into softLabels_. IsPushSoftLabel compares the label's text, not this index,
		/// with what the canvas shows on each soft key.
		/// </summary>
		public const int SOFT_NONE = 0;
		
		public const int SOFT_KETTEI = 1;
		
		public const int SOFT_SYURYOU = 2;
		
		public const int SOFT_MODORU = 3;
		
		public const int SOFT_HAI = 4;
		
		public const int SOFT_IIE = 5;
		
		public const int SOFT_KAKUNIN = 6;
		
		public const int SOFT_SAVE = 7;
		
		public const int SOFT_MENU = 8;
		
		public const int SOFT_MY = 9;
		
		public const int SOFT_HIGH_RANK = 10;
		
		public const int SOFT_SITE = 11;
		
		public const int SOFT_HOSOKU = 12;
		
		public const int SOFT_KAIZYO = 13;
		
		public const int SOFT_SYOUSAI = 14;
		
		public const int SOFT_HAZUSU = 15;
		
		public const int SOFT_KAIMEI = 16;
		
		public const int SOFT_CIRCUIT = 17;
		
		public const int SOFT_RETIRE = 18;
		
		public const int SOFT_SKIP = 19;
		
		public const int SOFT_AURA = 20;
		
		public const int SOFT_PASSWORD = 21;
		
		public const int SOFT_RENAME = 22;
		
		/// <summary>
		/// 23 texts, one for each SOFT_* value in the same order.
		/// </summary>
		public static readonly string[] softLabels_;
		
		/// <summary>
		/// The system save has no Property children: defSysSaveP_ has length 0.
		/// </summary>
		public const int SYSSAVEP_END = 0;
		
		/// <summary>
		/// Slots of the system save's int array. SYSSAVEI_END (22) is the length of defSysSaveI_.
		/// </summary>
		public const int SYSSAVEI_VER = 0;
		
		public const int SYSSAVEI_FLAG = 1;
		
		public const int SYSSAVEI_DLCNT = 2;
		
		public const int SYSSAVEI_BGM_LEVEL = 3;
		
		public const int SYSSAVEI_SE_LEVEL = 4;
		
		public const int SYSSAVEI_REGIST_WAIT = 5;
		
		/// <summary>
		/// The static constructor loops from SYSSAVEI_SAVE1_DATE to SYSSAVEI_AUTO2_DATE setting -1,
		/// so these four must stay consecutive.
		/// </summary>
		public const int SYSSAVEI_SAVE1_DATE = 6;
		
		public const int SYSSAVEI_SAVE2_DATE = 7;
		
		public const int SYSSAVEI_AUTO1_DATE = 8;
		
		public const int SYSSAVEI_AUTO2_DATE = 9;
		
		public const int SYSSAVEI_CURRENT_SAVE = 10;
		
		public const int SYSSAVEI_OPEN_HIGHSPEED = 11;
		
		public const int SYSSAVEI_TITLE_CAR = 12;
		
		public const int SYSSAVEI_TITLE_DRIVER = 13;
		
		public const int SYSSAVEI_TITLE_CARCOLOR = 14;
		
		public const int SYSSAVEI_TITLE_TEAMCOLOR = 15;
		
		public const int SYSSAVEI_SCREEN_ORIENTATION = 16;
		
		public const int SYSSAVEI_CURRENCY = 17;
		
		public const int SYSSAVEI_PADMODE = 18;
		
		public const int SYSSAVEI_TITLE_QUALITY = 19;
		
		public const int SYSSAVEI_DISP_SPEED = 20;
		
		public const int SYSSAVEI_RESTORATION_DATA = 21;
		
		public const int SYSSAVEI_END = 22;
		
		/// <summary>
		/// Slots of the system save's long array. SYSSAVEL_END (4) sizes defSysSaveL_, which starts
		/// at all zeros.
		/// </summary>
		public const int SYSSAVEL_HIGHSCORE = 0;
		
		public const int SYSSAVEL_NET_HIGHSCORE = 1;
		
		public const int SYSSAVEL_MONEY_HIGHSCORE = 2;
		
		public const int SYSSAVEL_MONEY_NET_HIGHSCORE = 3;
		
		public const int SYSSAVEL_END = 4;
		
		public const int SYSSAVE_FLAG_RES_DOWNLOADED = 1;
		
		/// <summary>
		/// Slots of defSysSaveS_, 11 strings. The two high-score names start as "-----" and the
		/// four money strings as "0".
		/// </summary>
		public const int SYSSAVES_HIGHSCORE_NAME = 0;
		
		public const int SYSSAVES_MONEY_HIGHSCORE_NAME = 1;
		
		public const int SYSSAVES_SAVE1_NAME = 2;
		
		public const int SYSSAVES_SAVE2_NAME = 3;
		
		public const int SYSSAVES_AUTO1_NAME = 4;
		
		public const int SYSSAVES_AUTO2_NAME = 5;
		
		public const int SYSSAVES_SAVE1_MONEY = 6;
		
		public const int SYSSAVES_SAVE2_MONEY = 7;
		
		public const int SYSSAVES_AUTO1_MONEY = 8;
		
		public const int SYSSAVES_AUTO2_MONEY = 9;
		
		public const int SYSSAVES_ERROR = 10;
		
		public const int SYSSAVES_END = 11;
		
		/// <summary>
		/// Byte-array slots of the system save. SYSSAVEB_TAKEDATA holds the carry-over tables that
		/// SaveTakeData writes and LoadTakeData reads.
		/// </summary>
		public const int SYSSAVEB_CHARAS = 0;
		
		public const int SYSSAVEB_TAKEDATA = 1;
		
		public const int SYSSAVEB_SPONSOR_UP = 2;
		
		public const int SYSSAVEB_END = 3;
		
		public const int DATA_CHARA = 0;
		
		public const int DATA_CHIP = 1;
		
		public const int DATA_EVENT = 2;
		
		public const int DATA_CIRCUIT = 3;
		
		public const int DATA_ENTRY = 4;
		
		public const int DATA_SPONSOR = 5;
		
		public const int DATA_TEAM = 6;
		
		/// <summary>
		/// Defaults of the system save. InitSystemSaveData passes these five arrays to the Property
		/// constructor.
		/// </summary>
		public static readonly Property[] defSysSaveP_;
		
		public static readonly int[] defSysSaveI_;
		
		public static readonly long[] defSysSaveL_;
		
		public static readonly string[] defSysSaveS_;
		
		public static readonly byte[][] defSysSaveB_;
		
		/// <summary>
		/// The system save. It is null until LoadSystem or InitSystemSaveData runs, and
		/// LoadTakeData, SaveTakeData and NewGame read or write it.
		/// </summary>
		public Property sysSave_;
		
		/// <summary>
		/// Defaults of a game save, passed by NewGame to the Property constructor.
		/// </summary>
		public static readonly Property[] defSaveP_;
		
		public static readonly int[] defSaveI_;
		
		public static readonly long[] defSaveL_;
		
		public static readonly string[] defSaveS_;
		
		public static readonly byte[][] defSaveB_;
		
		/// <summary>
		/// The running game's save, replaced by NewGame. GetMechanicMax, StartDevelopCar,
		/// StartDevelop, ExecRaceEstimationEvent and RoomLevelUp read or write its ints.
		/// </summary>
		public Property save_;
		
		public const int SAVEP_EVENT_NUM = 0;
		
		public const int SAVEP_END = 1;
		
		/// <summary>
		/// Slots of save_.ints. SAVEI_END (53) is the length of defSaveI_. All slots start at 0
		/// except the version, sponsor space and the -1 slots set in the static constructor.
		/// </summary>
		public const int SAVEI_YEAR = 0;
		
		public const int SAVEI_MONTH = 1;

		public const int SAVEI_WEEK = 2;

		public const int SAVEI_TIME = 3;

		public const int SAVEI_CURSOR_X = 4;

		public const int SAVEI_CURSOR_Y = 5;

		public const int SAVEI_FLAG = 6;

		public const int SAVEI_UPDATEITEM_WAIT = 7;

		public const int SAVEI_TALK_CHARA = 8;

		public const int SAVEI_QUALITY = 9;

		public const int SAVEI_GAME_SPEED = 10;

		public const int SAVEI_ENDING = 11;

		public const int SAVEI_HUMAN_COUNT = 12;

		public const int SAVEI_SAVEDATA_VERSION = 13;

		public const int SAVEI_PROGRESS_MONTH = 14;

		public const int SAVEI_TIMEZONE_EFFECT = 15;

		/// <summary>
		/// Room level: 0 in a new game, raised by RoomLevelUp, and added to 2 by GetMechanicMax.
		/// </summary>
		public const int SAVEI_ROOM = 16;

		public const int SAVEI_RACE_RESULT = 17;

		public const int SAVEI_GROUP_INFO_MENU = 18;
		
		/// <summary>
		/// Highest machine id handed out so far. StartDevelopCar raises it to one past the larger
		/// of itself and every garage car's id_.
		/// </summary>
		public const int SAVEI_DEVCAR_COUNT = 19;
		
		public const int SAVEI_STAMINA_HEAL_WAIT = 20;
		
		public const int SAVEI_DURABILITY_HEAL_WAIT = 21;
		
		public const int SAVEI_RESEARCH_DATA = 22;
		
		public const int SAVEI_ENTRY_GRASSRACE = 23;
		
		public const int SAVEI_ENTRY_GRANDPRIX = 24;
		
		public const int SAVEI_OPEN_RACE = 25;
		
		public const int SAVEI_RACE_GROUP1 = 26;

		public const int SAVEI_RACE_MACHINE1 = 27;
		
		public const int SAVEI_RACE_GROUP2 = 28;
		
		public const int SAVEI_RACE_MACHINE2 = 29;
		
		public const int SAVEI_ENTRY_DRIVER1 = 30;
		
		public const int SAVEI_ENTRY_MACHINE1 = 31;
		
		public const int SAVEI_ENTRY_DRIVER2 = 32;
		
		public const int SAVEI_ENTRY_MACHINE2 = 33;
		
		/// <summary>
		/// Defaults to 2 in a new save.
		/// </summary>
		public const int SAVEI_SPONSOR_SPACE = 34;
		
		public const int SAVEI_FAILED_SETUP = 35;
		
		public const int SAVEI_RACE_RESEARCH_DATA = 36;
		
		public const int SAVEI_CATEGORY_RANK = 37;
		
		public const int SAVEI_TRAINING_COUNT = 38;
		
		public const int SAVEI_TRAINING_NORMAL_COUNT = 39;
		
		/// <summary>
		/// StartDevelop sets both to 0 each time work starts, so the counts begin again for each
		/// build.
		/// </summary>
		public const int SAVEI_DEV_FAILED_COMMENT = 40;
		
		public const int SAVEI_DEV_SUCCEED_COMMENT = 41;
		
		public const int SAVEI_HIGHBONUS_SPEED = 42;
		
		public const int SAVEI_HIGHBONUS_ACCEL = 43;
		
		public const int SAVEI_HIGHBONUS_CURVE = 44;
		
		public const int SAVEI_DEVELOP_PARTS_GEOUP = 45;
		
		public const int SAVEI_SCRIPT_DAY_WAIT = 46;
		
		public const int SAVEI_SCRIPT_WEEK_WAIT = 47;
		
		public const int SAVEI_SCRIPT_MONTH_WAIT = 48;
		
		public const int SAVEI_SCRIPT_3MONTH_WAIT = 49;
		
		public const int SAVEI_PUBLICITY = 50;

		public const int SAVEI_TOTAL_ENTRY = 51;

		public const int SAVEI_TOTAL_WIN = 52;

		public const int SAVEI_END = 53;
		
		/// <summary>
		/// Recreated empty by NewGame.
		/// </summary>
		public Vector popupScriptBuffer_;
		
		/// <summary>
		/// Bit values 1, 2, 8, 16 and 32 (4 has no name here), tested and combined with bitwise
		/// operators.
		/// </summary>
		public const int FLAG_GRANDPRIX = 1;
		
		public const int FLAG_SPONSOR = 2;
		
		public const int FLAG_LABORATORY = 8;
		
		public const int FLAG_MECHANIC = 16;
		
		public const int FLAG_PAINT = 32;
		
		/// <summary>
		/// Slots of the save's long array. defSaveL_ starts them at 3000, 0 and 0.
		/// </summary>
		public const int SAVEL_MONEY = 0;
		
		public const int SAVEL_SEED = 1;
		
		public const int SAVEL_PRIZE = 2;
		
		public const int SAVEL_END = 3;
		
		public const int SAVES_NAME = 0;
		
		public const int SAVES_END = 1;
		
		public static string[] talks_;
		
		/// <summary>
		/// Byte-array slots of a game save. defSaveB_ holds SAVEB_END (22) empty arrays.
		/// </summary>
		public const int SAVEB_DELAY_EVENTS = 0;
		
		public const int SAVEB_HUMANS = 1;
		
		public const int SAVEB_CHARAS = 2;
		
		public const int SAVEB_RECORD = 3;
		
		public const int SAVEB_CHIP_MODELS = 4;
		
		public const int SAVEB_POPUP_BUFFER = 5;
		
		public const int SAVEB_TEAMS = 6;
		
		public const int SAVEB_GROUPS = 7;
		
		public const int SAVEB_CIRCUITS = 8;
		
		public const int SAVEB_ENTRIES = 9;
		
		public const int SAVEB_SPONSORS = 10;
		
		public const int SAVEB_CAR_BODIES = 11;
		
		public const int SAVEB_DRIVES = 12;
		
		public const int SAVEB_ITEMS = 13;
		
		public const int SAVEB_PARTS = 14;
		
		public const int SAVEB_TUNES = 15;
		
		public const int SAVEB_GARAGE = 16;
		
		public const int SAVEB_TRAININGS = 17;
		
		public const int SAVEB_STRTBLE = 18;
		
		public const int SAVEB_PARTS_TYPE = 19;
		
		public const int SAVEB_SPONSOR_SPACE = 20;
		
		public const int SAVEB_CHECKSCRIPT = 21;
		
		public const int SAVEB_END = 22;
		
		public const int WEEK_SECOND = 10;
		
		/// <summary>
		/// TIME_* units that one frame stands for in the work schedules. TIME_WEEK * 2 / FRAME_TIME
		/// = 86400 * 2 / 432 = 400 frames for a car build.
		/// </summary>
		public const int FRAME_TIME = 432;
		
		public const int ENDING_YEAR = 13;
		
		public const int MORNING_HOUR = 5;
		
		public const int NIGHT_HOUR = 21;
		
		public const int TIME_MINUTE = 60;
		
		/// <summary>
		/// With TIME_MINUTE 60: TIME_HOUR 3600, TIME_WEEK 86400, TIME_MONTH 345600 and TIME_YEAR
		/// 4147200, all well within int range.
		/// </summary>
		public const int TIME_HOUR = TIME_MINUTE * TIME_MINUTE;
		
		public const int TIME_WEEK = TIME_HOUR * 24;
		
		public const int TIME_MONTH = TIME_WEEK * 4;
		
		public const int TIME_YEAR = TIME_MONTH * 12;
		
		public const int POPUP_ASSIST = 0;
		
		public const int POPUP_CAMERA = 1;
		
		public const int POPUP_MERCHANT = 2;
		
		public const int POPUP_CHARA = 3;
		
		public const int POPUP_HUMAN = 4;
		
		public const int POPSPEED = 8;
		
		public const int POPLENGTH = 44;
		
		public const int PMSG_LAYOUT = 0;
		
		public const int PMSG_INTARY = 1;
		
		public const int PMSG_ARG = 2;
		
		public const int PMSG_END = 3;
		
		public const int PMSGINT_START = 0;
		
		public const int PMSGINT_ID = 1;
		
		public const int PMSGINT_LENGTH = 2;
		
		public const int PMSGINT_KEY = 3;
		
		public const int PMSGINT_WAIT = 4;
		
		public const int PMSGINT_IS_ANIMATION = 5;
		
		public const int PMSGINT_CHARACTER = 6;
		
		public const int PMSGINT_END = 7;
		
		public int[] newsTypes_;
		
		public string[] newsTitles_;
		
		public string[] newsTexts_;
		
		public const string NEWS_NAME = "ﾃﾞｲﾘｰｸﾞﾗﾝﾌﾟﾘ";
		
		public game.Map map_;

		/// <summary>
		/// Three vectors indexed by Human.type_ (0 characters, 1 vehicles). NewGame creates them,
		/// and ResetRoomObjects keeps them in step with allHumans_.
		/// </summary>
		public java.util.Vector[] humans_;

		public bririlin.unity.ui.Image mapImage_;

		public byte[][] mapImageSource_;

		/// <summary>
		/// Column indices of each mapInfo_ row.
		/// </summary>
		public const int MAPINFO_SCALE = 0;

		public const int MAPINFO_U = 1;

		public const int MAPINFO_V = 2;

		public const int MAPINFO_W = 3;

		public const int MAPINFO_H = 4;

		/// <summary>
		/// One row per non-blank line of info.csv, in file order (LoadChartMapInfo).
		/// </summary>
		public int[][] mapInfo_;

		public const int CHIP_EMPTY = 0;

		public const int CHIP_GROUND = 0;

		public const int CHIP_ROAD = 1;

		public const int CHIP_GRID = 7;

		public const int CHIP_STARTLINE = 8;

		public const int CHIP_CTRLTOWER = 19;

		public const int CHIP_TIRE_BARRIER = 24;

		public const int CHIP_GUARDRAIL = 25;

		public const int CHIP_GUARDRAIL_BOARD = 26;

		public const int CHIP_BILLBOARD = 27;

		public const int CHIP_AUDIENCE_H = 5;

		public const int CHIP_AUDIENCE_W = 6;

		/// <summary>
		/// Indices into resChip_.
		/// </summary>
		public const int RESTYPE_CHIP = 0;

		public const int RESTYPE_ROAD = 1;

		public const int RESTYPE_TCHIP = 2;

		public const int EFF_SURPLUS = 0;

		public const int EFFP_TYPE = 0;

		public const int EFFP_MC_X = 1;

		public const int EFFP_MC_Y = 2;

		public const int EFFP_X = 3;

		public const int EFFP_Y = 4;

		public const int EFFP_FRAME = 5;

		public const int EFFP_ARG = 6;

		public const int EFF3D_DESTRUCT_SMOKE = 0;

		public const int EFF3D_BLACK_SMOKE = 1;

		public const int EFF3D_EXPLOSION = 2;

		public const int EFF3D_TIRE = 3;

		public const int EFF3D_REPAIR = 4;

		public const int EFF3D_SMOKE = 5;

		public const int EFF3DP_ID = 0;

		public const int EFF3DP_X = 1;

		public const int EFF3DP_Y = 2;

		public const int EFF3DP_H = 3;

		public const int EFF3DP_FRAME = 4;

		public const int EFF3DP_ARG = 5;

		public static readonly int[][] TIRE_COLLISION;
		
		public static readonly int[][] ROAD_COLLISION;
		
		public string[] manualTexts_;
		
		public bririlin.unity.ui.Image imgGameScreen_;
		
		public bririlin.unity.ui.Graphics graGameScreen_;
		
		/// <summary>
		/// NewGame sizes eventNum_ to this array, so it must be loaded before a new game starts.
		/// </summary>
		public data.EventData[] eventData_;
		
		/// <summary>
		/// One counter per entry of eventData_, all 0 after NewGame.
		/// </summary>
		public int[] eventNum_;
		
		/// <summary>
		/// Recreated empty by NewGame.
		/// </summary>
		public java.util.Vector delayEvents_;
		
		public data.EventData[] updateEventData_;
		
		public string[] eventMsgs_;
		
		/// <summary>
		/// Each event id below is derived from the one before it, so changing one step shifts every
		/// later id. From 100: ED_START 101, ED_HIGHSCORE 102, ED_LOWSCORE 103, SECRET_MONEY1 104,
		/// RACE_READY 105.
		/// </summary>
		public const int EVENT_NEWGAME = 100;
		
		public const int EVENT_ED_START = EVENT_NEWGAME + 1;
		
		public const int EVENT_ED_HIGHSCORE = EVENT_ED_START + 1;
		
		public const int EVENT_ED_LOWSCORE = EVENT_ED_HIGHSCORE + 1;
		
		/// <summary>
		/// LOWSCORE + 3 gives 106, after RACE_READY (105). The chain continues from SECRET_MONEY1,
		/// not from here.
		/// </summary>
		public const int EVENT_ED_FIN = EVENT_ED_LOWSCORE + 3;
		
		public const int EVENT_SECRET_MONEY1 = EVENT_ED_HIGHSCORE + 2;
		
		public const int EVENT_RACE_READY = EVENT_SECRET_MONEY1 + 1;
		
		public const int EVENT_DEPARTURE_RACE = EVENT_RACE_READY + 2;
		
		public const int EVENT_EMPLOY_FULL = EVENT_DEPARTURE_RACE + 1;
		
		public const int EVENT_TRANSFER_ASK = EVENT_EMPLOY_FULL + 1;
		
		public const int EVENT_DRIVER_NOTHING = EVENT_TRANSFER_ASK + 2;
		
		public const int EVENT_TRANSFER_NO = EVENT_DRIVER_NOTHING + 1;
		
		public const int EVENT_SPONSOR_CANCEL = EVENT_TRANSFER_NO + 3;
		
		public const int EVENT_SPONSOR_SEARCH = EVENT_SPONSOR_CANCEL + 1;
		
		public const int EVENT_SPONSOR_FULL = EVENT_SPONSOR_SEARCH + 2;
		
		public const int EVENT_SELECT_CAR = EVENT_SPONSOR_FULL + 1;
		
		public const int EVENT_SELECT_DRIVE = EVENT_SELECT_CAR + 1;
		
		public const int EVENT_SELECT_PARTS = EVENT_SELECT_DRIVE + 1;
		
		public const int EVENT_DEVCAR_START = EVENT_SELECT_PARTS + 1;
		
		public const int EVENT_DEVCAR_FINISH = EVENT_DEVCAR_START + 1;
		
		public const int EVENT_LAYOFF = EVENT_DEVCAR_FINISH + 1;
		
		public const int EVENT_CAR_SALE1 = EVENT_LAYOFF + 5;
		
		public const int EVENT_CAR_SALE2 = EVENT_CAR_SALE1 + 1;
		
		public const int EVENT_SPONSORPARTS_NOTHING = EVENT_CAR_SALE2 + 1;
		
		public const int EVENT_SPONSOR_CONTRACT = EVENT_SPONSORPARTS_NOTHING + 1;
		
		public const int EVENT_TUNEUP_START = EVENT_SPONSOR_CONTRACT + 1;
		
		public const int EVENT_TUNEUP_FINISH = EVENT_TUNEUP_START + 1;
		
		public const int EVENT_ENTRY_FREE = EVENT_TUNEUP_FINISH + 1;
		
		public const int EVENT_ENTRY_GP = EVENT_ENTRY_FREE + 1;
		
		public const int EVENT_CAR_NOTHING = EVENT_ENTRY_GP + 1;
		
		public const int EVENT_RETIRE_END = EVENT_CAR_NOTHING + 1;
		
		public const int EVENT_RETIRE_NEXT = EVENT_RETIRE_END + 1;
		
		public const int EVENT_LACK_STAMINA = EVENT_RETIRE_NEXT + 1;
		
		public const int EVENT_SELECT_RESEARCH_GROUP = EVENT_LACK_STAMINA + 1;
		
		public const int EVENT_SELECT_DEVELOP_GROUP = EVENT_SELECT_RESEARCH_GROUP + 1;
		
		public const int EVENT_SELECT_TUNEUP_GROUP = EVENT_SELECT_DEVELOP_GROUP + 1;
		
		public const int EVENT_OTHER_WORKING = EVENT_SELECT_TUNEUP_GROUP + 1;
		
		public const int EVENT_START_RESEARCH = EVENT_OTHER_WORKING + 1;
		
		public const int EVENT_SALE_CAR = EVENT_START_RESEARCH + 1;
		
		public const int EVENT_SCRAP_CAR = EVENT_SALE_CAR + 1;
		
		public const int EVENT_SELECT_EMPLOY_GROUP = EVENT_SCRAP_CAR + 1;
		
		public const int EVENT_EMPLOY_LAYOFF_DRIVER = EVENT_SELECT_EMPLOY_GROUP + 1;
		
		public const int EVENT_EMPLOY_LAYOFF_MECHANIC = EVENT_EMPLOY_LAYOFF_DRIVER + 1;
		
		public const int EVENT_OTHER_EMPLOY = EVENT_EMPLOY_LAYOFF_MECHANIC + 1;
		
		public const int EVENT_SPONSOR_SEARCH_NOTHING = EVENT_OTHER_EMPLOY + 8;
		
		public const int EVENT_SPONSOR_PAY = EVENT_SPONSOR_SEARCH_NOTHING + 1;
		
		public const int EVENT_CHAMPION1 = EVENT_SPONSOR_PAY + 1;
		
		public const int EVENT_CHAMPION2 = EVENT_CHAMPION1 + 1;
		
		public const int EVENT_RACERESULT1 = EVENT_CHAMPION2 + 1;
		
		public const int EVENT_RACERESULT2 = EVENT_RACERESULT1 + 1;
		
		public const int EVENT_GP_CHAMPION_MISS = EVENT_RACERESULT2 + 1;
		
		public const int EVENT_GP_CHAMPION_GET = EVENT_GP_CHAMPION_MISS + 1;
		
		public const int EVENT_DEVELOPING_BAD = EVENT_GP_CHAMPION_GET + 1;
		
		public const int EVENT_DEVELOPING_NORMAL = EVENT_DEVELOPING_BAD + 1;
		
		public const int EVENT_DEVELOPING_GOOD = EVENT_DEVELOPING_NORMAL + 1;
		
		public const int EVENT_PARTS_START = EVENT_DEVELOPING_GOOD + 1;
		
		public const int EVENT_DEVCAR_BIG_UP = EVENT_PARTS_START + 1;
		
		public const int EVENT_DEVCAR_UP = EVENT_DEVCAR_BIG_UP + 1;
		
		public const int EVENT_DEVCAR_AVG = EVENT_DEVCAR_UP + 1;
		
		public const int EVENT_DEVCAR_DOWN = EVENT_DEVCAR_AVG + 1;
		
		public const int EVENT_DEVCAR_BIG_DOWN = EVENT_DEVCAR_DOWN + 1;
		
		public const int EVENT_DEVPARTS_FIN = EVENT_DEVCAR_BIG_DOWN + 1;
		
		public const int EVENT_ASK_OTHER_EMPLOY = EVENT_DEVPARTS_FIN + 2;
		
		public const int EVENT_EMPLOY_BRING = EVENT_ASK_OTHER_EMPLOY + 1;
		
		public const int EVENT_EMPLOY_DRIVER1 = EVENT_EMPLOY_BRING + 1;
		
		public const int EVENT_EMPLOY_DRIVER2 = EVENT_EMPLOY_DRIVER1 + 1;
		
		public const int EVENT_EMPLOY_DRIVER3 = EVENT_EMPLOY_DRIVER2 + 1;
		
		public const int EVENT_EMPLOY_MECHANIC1 = EVENT_EMPLOY_DRIVER3 + 1;
		
		public const int EVENT_EMPLOY_MECHANIC2 = EVENT_EMPLOY_MECHANIC1 + 1;
		
		public const int EVENT_EMPLOY_MECHANIC3 = EVENT_EMPLOY_MECHANIC2 + 1;
		
		public const int EVENT_EMPLOY_RECONTRACT = EVENT_EMPLOY_MECHANIC3 + 1;
		
		public const int EVENT_RECONTRACT = EVENT_EMPLOY_RECONTRACT + 1;
		
		public const int EVENT_PROMOTION1_ASK = EVENT_RECONTRACT + 1;
		
		public const int EVENT_PROMOTION2_ASK = EVENT_PROMOTION1_ASK + 1;
		
		public const int EVENT_PROMOTION1_START = EVENT_PROMOTION2_ASK + 1;
		
		public const int EVENT_PROMOTION1_END = EVENT_PROMOTION1_START + 1;
		
		public const int EVENT_PROMOTION2_START = EVENT_PROMOTION1_END + 1;
		
		public const int EVENT_PROMOTION2_END = EVENT_PROMOTION2_START + 1;
		
		public const int EVENT_PROMOTION_CANCEL = EVENT_PROMOTION2_END + 1;
		
		public const int EVENT_DEVCAR_EXPL1_1CAR = EVENT_PROMOTION_CANCEL + 1;
		
		/// <summary>
		/// A fixed value, not part of the chain. It lands in the gap between PRELIMINARY_EXPL (208)
		/// and TUNECAR_EXPL (211), so a longer chain before here could give another name 209 too.
		/// </summary>
		public const int EVENT_DEVCAR_EXPL1_2CAR = 209;
		
		public const int EVENT_DEVCAR_EXPL2 = EVENT_DEVCAR_EXPL1_1CAR + 1;
		
		public const int EVENT_DEVCAR_EXPL3 = EVENT_DEVCAR_EXPL2 + 1;
		
		public const int EVENT_DEVCAR_START_EXPL = EVENT_DEVCAR_EXPL3 + 1;
		
		public const int EVENT_RACE_ENTRY_LEAD = EVENT_DEVCAR_START_EXPL + 3;
		
		public const int EVENT_TRAINING_LEAD = EVENT_RACE_ENTRY_LEAD + 1;
		
		public const int EVENT_OFFERLIST_EXPL1 = EVENT_TRAINING_LEAD + 1;
		
		/// <summary>
		/// Fixed value in the gap between FIRST_RACE_CHAMP (255) and FIRST_EXPLOSION (258), which
		/// it shares with EVENT_FIRST_2ND_CAR (257).
		/// </summary>
		public const int EVENT_OFFERLIST_EXPL1_MEC = 256;
		
		public const int EVENT_OFFERLIST_EXPL2 = EVENT_OFFERLIST_EXPL1 + 1;
		
		public const int EVENT_CARRY_EXPL = EVENT_OFFERLIST_EXPL2 + 1;
		
		public const int EVENT_MECHANICK_EMPLOY_RECOM = EVENT_CARRY_EXPL + 1;
		
		public const int EVENT_ENTRY_EXPL = EVENT_MECHANICK_EMPLOY_RECOM + 1;
		
		public const int EVENT_PRELIMINARY_EXPL = EVENT_ENTRY_EXPL + 1;
		
		public const int EVENT_TUNECAR_EXPL = EVENT_PRELIMINARY_EXPL + 3;
		
		public const int EVENT_TUNEPARTS_EXPL = EVENT_TUNECAR_EXPL + 1;
		
		public const int EVENT_FIRST_GET_PARTS = EVENT_TUNEPARTS_EXPL + 1;
		
		public const int EVENT_FIRST_GET_SPONSOR = EVENT_FIRST_GET_PARTS + 1;
		
		public const int EVENT_SPONSOR_EXPL = EVENT_FIRST_GET_SPONSOR + 1;
		
		public const int EVENT_SCRAP_EXPL = EVENT_SPONSOR_EXPL + 1;
		
		public const int EVENT_GRANDPRIX_ENABLE = EVENT_SCRAP_EXPL + 1;
		
		public const int EVENT_GRANDPRIX_EXPL = EVENT_GRANDPRIX_ENABLE + 1;
		
		public const int EVENT_SCLAP_LEAD = EVENT_GRANDPRIX_EXPL + 1;
		
		public const int EVENT_MECHANIC_OPEN = EVENT_SCLAP_LEAD + 1;
		
		public const int EVENT_ENTRY_NG1 = EVENT_MECHANIC_OPEN + 1;
		
		public const int EVENT_ENTRY_NG2 = EVENT_ENTRY_NG1 + 1;
		
		public const int EVENT_WORKBONUS_DATA = EVENT_ENTRY_NG2 + 1;
		
		public const int EVENT_WORKBONUS_STATUS = EVENT_WORKBONUS_DATA + 1;
		
		public const int EVENT_PAINT_ENTER = EVENT_WORKBONUS_STATUS + 1;
		
		public const int EVENT_PAINT_FINISH = EVENT_PAINT_ENTER + 1;
		
		public const int EVENT_FIRST_PRIZE = EVENT_PAINT_FINISH + 1;
		
		public const int EVENT_AURA_EXPL = EVENT_FIRST_PRIZE + 1;
		
		public const int EVENT_PARTSDEVELOP_LEAD = EVENT_AURA_EXPL + 1;
		
		public const int EVENT_DEVELOP_PARTS_NOTHING = EVENT_PARTSDEVELOP_LEAD + 1;
		
		/// <summary>
		/// The nine race-eve messages, 231 to 239. ExecRaceEstimationEvent picks one of them.
		/// </summary>
		public const int EVENT_RACEMSG_GPFINAL_2ND = EVENT_DEVELOP_PARTS_NOTHING + 1;
		
		public const int EVENT_RACEMSG_GPFINAL_1ST = EVENT_RACEMSG_GPFINAL_2ND + 1;
		
		public const int EVENT_RACEMSG_GPSTART = EVENT_RACEMSG_GPFINAL_1ST + 1;
		
		public const int EVENT_RACEMSG_VERYBAD_ROAD = EVENT_RACEMSG_GPSTART + 1;
		
		public const int EVENT_RACEMSG_BAD_ROAD = EVENT_RACEMSG_VERYBAD_ROAD + 1;
		
		public const int EVENT_RACEMSG_GOOD_ROAD = EVENT_RACEMSG_BAD_ROAD + 1;
		
		public const int EVENT_RACEMSG_NORMAL = EVENT_RACEMSG_GOOD_ROAD + 1;
		
		public const int EVENT_RACEMSG_STAMINA_LITTLE1 = EVENT_RACEMSG_NORMAL + 1;
		
		public const int EVENT_RACEMSG_STAMINA_LITTLE2 = EVENT_RACEMSG_STAMINA_LITTLE1 + 1;
		
		public const int EVENT_FIRST_SPONSOR_CONTRACT = EVENT_RACEMSG_STAMINA_LITTLE2 + 1;
		
		public const int EVENT_FIRST_SPONSOR_FULL = EVENT_FIRST_SPONSOR_CONTRACT + 1;
		
		public const int EVENT_FIRST_WINNER_SMILE = EVENT_FIRST_SPONSOR_FULL + 1;
		
		public const int EVENT_FIRST_WINNER_ASIA = EVENT_FIRST_WINNER_SMILE + 1;
		
		public const int EVENT_FIRST_WINNER_NO1 = EVENT_FIRST_WINNER_ASIA + 1;
		
		public const int EVENT_SMILE_CHAMPION = EVENT_FIRST_WINNER_NO1 + 1;
		
		public const int EVENT_ASIA_CHAMPION = EVENT_SMILE_CHAMPION + 1;
		
		public const int EVENT_NO1_CHAMPION = EVENT_ASIA_CHAMPION + 1;
		
		public const int EVENT_MACHINE_REDEVELOP = EVENT_NO1_CHAMPION + 1;
		
		public const int EVENT_FIRST_GP_ENTRY = EVENT_MACHINE_REDEVELOP + 1;
		
		public const int EVENT_SCRAP_COMMENT = EVENT_FIRST_GP_ENTRY + 1;
		
		public const int EVENT_PAINT_ENABLE = EVENT_SCRAP_COMMENT + 1;
		
		public const int EVENT_FIRST_RACE_WIN = EVENT_PAINT_ENABLE + 1;
		
		public const int EVENT_FIRST_RACE_RETIRE = EVENT_FIRST_RACE_WIN + 1;
		
		public const int EVENT_FIRST_RACE_LOWEST = EVENT_FIRST_RACE_RETIRE + 1;
		
		public const int EVENT_FIRST_RACE_CHAMP = EVENT_FIRST_RACE_LOWEST + 1;
		
		/// <summary>
		/// Fixed value, the second one in the gap that FIRST_RACE_CHAMP + 3 leaves before
		/// FIRST_EXPLOSION (258).
		/// </summary>
		public const int EVENT_FIRST_2ND_CAR = 257;
		
		public const int EVENT_FIRST_EXPLOSION = EVENT_FIRST_RACE_CHAMP + 3;
		
		public const int EVENT_FIRST_TWIN_DEBUT = EVENT_FIRST_EXPLOSION + 1;
		
		public const int EVENT_FIRST_DEVELOP_3RD = EVENT_FIRST_TWIN_DEBUT + 1;
		
		public const int EVENT_FIRST_TUNE_PARTS = EVENT_FIRST_DEVELOP_3RD + 1;
		
		public const int EVENT_SPONSOR_UP1 = EVENT_FIRST_TUNE_PARTS + 1;
		
		public const int EVENT_SPONSOR_UP2 = EVENT_SPONSOR_UP1 + 1;
		
		public const int EVENT_LAYOFF_NG = EVENT_SPONSOR_UP2 + 1;
		
		public const int EVENT_CIRCUIT_WIN = EVENT_LAYOFF_NG + 1;
		
		public const int EVENT_FIRST_TAKE_EXPL = EVENT_CIRCUIT_WIN + 1;
		
		public const int EVENT_FIRST_TAKE_EXPL_FIN = EVENT_FIRST_TAKE_EXPL + 1;
		
		public const int EVENT_TAKE_EXPL = EVENT_FIRST_TAKE_EXPL_FIN + 1;
		
		public const int EVENT_TAKE_EXPL_FIN = EVENT_TAKE_EXPL + 1;
		
		public const int EVENT_FIRST_CAR_DRIVE = EVENT_TAKE_EXPL_FIN + 1;
		
		public const int EVENT_DEVCAR_EXPL3_ONLY = EVENT_FIRST_CAR_DRIVE + 1;
		
		public const int EVENT_FIRST_TWO_DRIVE = EVENT_DEVCAR_EXPL3_ONLY + 1;
		
		public const int EVENT_FIRST_TOUCH_GROUP = EVENT_FIRST_TWO_DRIVE + 1;
		
		/// <summary>
		/// Indexed by character number. Group.driver_, the group's mechanic ids and the
		/// characterIndex_ of type 0 Humans all index this array.
		/// </summary>
		public data.Character[] characters_;
		
		/// <summary>
		/// Static. NewGame sets it together with sysSave_.ints[SYSSAVEI_CURRENT_SAVE].
		/// </summary>
		public static int currentSaveSlot_;
		
		public string[] characterSource_;
		
		public const int CHARA_MINAKO = 0;
		
		public const int CHARA_PRESIDENT = 2;
		
		public const int WINDOW1_WIDTH = 194;
		
		public const int WINDOW1_HEIGHT = 132;
		
		public const int WINDOW2_WIDTH = 228;
		
		public const int WINDOW2_HEIGHT = 156;
		
		public const int WINDOW3_WIDTH = 218;
		
		public const int WINDOW3_HEIGHT = 170;
		
		public const int WINDOW4_WIDTH = 186;
		
		public const int WINDOW4_HEIGHT = 138;
		
		public const int WINDOW5_WIDTH = 218;
		
		public const int WINDOW5_HEIGHT = 186;
		
		public const int WINDOW6_WIDTH = 218;
		
		public const int WINDOW6_HEIGHT = 186;

		public const int WINDOW7_WIDTH = 218;

		public const int WINDOW7_HEIGHT = 178;

		public const int WINDOW8_WIDTH = 218;

		public const int WINDOW8_HEIGHT = 186;

		public const int WINDOW9_WIDTH = 218;

		public const int WINDOW9_HEIGHT = 186;

		public const int WINDOW11_WIDTH = 202;

		public const int WINDOW11_HEIGHT = 150;

		public const int WINDOW12_WIDTH = 202;

		public const int WINDOW12_HEIGHT = 150;

		public const int WINDOW13_WIDTH = 198;

		public const int WINDOW13_HEIGHT = 150;

		public const int WINDOW14_WIDTH = 198;

		public const int WINDOW14_HEIGHT = 166;

		public const int WINDOW15_WIDTH = 218;

		public const int WINDOW15_HEIGHT = 186;

		public const int WINDOW16_WIDTH = 218;

		public const int WINDOW16_HEIGHT = 166;

		public const int WINDOW17_WIDTH = 218;

		public const int WINDOW17_HEIGHT = 186;

		public const int WINDOW18_WIDTH = 218;

		public const int WINDOW18_HEIGHT = 186;

		public const int WINDOW19_WIDTH = 218;

		public const int WINDOW19_HEIGHT = 186;

		public const int WINDOW20_WIDTH = 218;

		public const int WINDOW20_HEIGHT = 186;

		public const int WINDOW21_WIDTH = 218;

		public const int WINDOW21_HEIGHT = 134;

		public const int WINDOW22_WIDTH = 218;

		public const int WINDOW22_HEIGHT = 186;

		public const int WINDOW23_WIDTH = 218;

		public const int WINDOW23_HEIGHT = 158;

		public const int WINDOW24_WIDTH = 218;

		public const int WINDOW24_HEIGHT = 186;

		public const int WINDOW25_WIDTH = 218;

		public const int WINDOW25_HEIGHT = 178;

		public const int WINDOW26_WIDTH = 218;

		public const int WINDOW26_HEIGHT = 196;

		public const int WINDOW27_WIDTH = 218;

		public const int WINDOW27_HEIGHT = 150;

		public const int WINDOW28_WIDTH = 202;

		public const int WINDOW28_HEIGHT = 155;

		public const int WINDOW29_WIDTH = 232;

		public const int WINDOW29_HEIGHT = 162;

		public const int WINDOW30_WIDTH = 218;

		public const int WINDOW30_HEIGHT = 186;

		public const int WINDOW31_WIDTH = 203;

		public const int WINDOW31_HEIGHT = 186;

		public const int WINDOW32_WIDTH = 218;

		public const int WINDOW32_HEIGHT = 186;

		public const int WINDOW33_WIDTH = 203;

		public const int WINDOW33_HEIGHT = 186;

		public const int WINDOW34_WIDTH = 203;

		public const int WINDOW34_HEIGHT = 186;

		public const int WINDOW35_WIDTH = 154;

		public const int WINDOW35_HEIGHT = 138;

		public const int WINDOW36_WIDTH = 218;

		public const int WINDOW36_HEIGHT = 186;

		public const int WINDOW37_WIDTH = 218;

		public const int WINDOW37_HEIGHT = 186;
		
		/// <summary>
		/// Indexed by car model. Vehicle Humans carry 1000 + model, and StartDevelopCar reads
		/// carData_[carDataId].
		/// </summary>
		public data.CarData[] carData_;

		public data.DriveData[] driveData_;

		public data.ItemData[] itemData_;

		public data.TrainingData[] trainingData_;

		public data.PartsData[] partsData_;

		public data.PartsTypeData[] partsTypeData_;

		public const int MONEY_MINIMUM_FIG = 100;

		public const int ERASE_NEW_WAIT = 40;
		
		public string platform_;
		
		public game.MapChip scriptArgMapChip_;

		public int scriptArgEstimation_;

		public static readonly int[][] DIRECT1;

		public static readonly int[][] DIRECT2;

		public static readonly int[][] DIRECT3;

		public static readonly int[][] DIRECT4;

		public static readonly int[] DIRECT3_DIR;

		public static float[][] ROTATE8VECTOR;

		/// <summary>
		/// Shaped [REPORTTERM_END][REPORTTYPE_END][REPORT_END], which is 2 × 2 × 6 longs, all 0
		/// after NewGame.
		/// </summary>
		public long[][][] recordReports_;
		
		public const int REPORTTERM_MONTH = 0;
		
		public const int REPORTTERM_YEAR = 1;
		
		public const int REPORTTERM_END = 2;
		
		public const int REPORTTYPE_IN = 0;
		
		public const int REPORTTYPE_OUT = 1;
		
		public const int REPORTTYPE_END = 2;
		
		public const int REPORT_PRIZE = 0;
		
		public const int REPORT_SPONSOR = 1;
		
		public const int REPORT_DRIVER = 2;
		
		public const int REPORT_MECHANIC = 3;
		
		public const int REPORT_DEVELOP = 4;
		
		public const int REPORT_ETC = 5;
		
		public const int REPORT_END = 6;
		
		/// <summary>
		/// Bits of REPORTFLAGS telling whether a REPORT_* row may have income, spending or both.
		/// </summary>
		public const int REPORTFLAG_IN = 1;
		
		public const int REPORTFLAG_OUT = 2;
		
		/// <summary>
		/// Value of GOBJP_TYPE in an objects_ record. ResetRoomObjects writes only GOBJTYPE_HUMAN
		/// and GOBJTYPE_VEHICLE.
		/// </summary>
		public const int GOBJTYPE_FUKIDASHI = 0;
		
		public const int GOBJTYPE_HUMAN = 1;
		
		public const int GOBJTYPE_VEHICLE = 2;
		
		public const int GOBJTYPE_MAPCHIP = 3;
		
		public const int GOBJTYPE_RACE = 4;
		
		public const int GOBJTYPE_ROOM = 5;
		
		public const int GOBJTYPE_COM = 6;
		
		public const int GOBJTYPE_MAPCHIP_GROUND = 7;
		
		public const int GOBJTYPE_SCALE_CAR = 8;
		
		public const int GOBJTYPE_CARINFO = 9;
		
		public const int GOBJTYPE_BAR = 10;
		
		public const int GOBJTYPE_DESIGN = 11;
		
		public const int GOBJTYPE_RESEARCH_DATA = 12;
		
		public const int GOBJTYPE_STATUS_UP = 13;
		
		public const int GOBJTYPEBITS_ALL = -1;
		
		/// <summary>
		/// Field order of each objects_ record as AddRoomObject builds it: type, id, depth (the y),
		/// seb, frame, x, y, flag (0) and layer.
		/// </summary>
		public const int GOBJP_TYPE = 0;
		
		public const int GOBJP_ID = 1;
		
		public const int GOBJP_DEPTH = 2;
		
		public const int GOBJP_SEB = 3;
		
		public const int GOBJP_FRAME = 4;
		
		public const int GOBJP_X = 5;
		
		public const int GOBJP_Y = 6;
		
		public const int GOBJP_FLAG = 7;
		
		public const int GOBJP_LAYER = 8;
		
		public const int GOBJP_END = 9;
		
		public const int GOBJPFLAG_NIGHT = 1;
		
		public const int ZORDER_MAP = 1000000000;
		
		public const int ZORDER_DECK = 50000000;
		
		public const int ZORDER_CHIP = 4999;
		
		public const int ZLIST_NORMAL = 0;
		
		public const int ZLIST_STAIRWELL = 1;
		
		public const int ZLIST_OFFSCREEN1 = 2;
		
		public const int ZLIST_OFFSCREEN2 = 3;
		
		public const int ZLIST_END = 4;
		
		public const int RECT_LEFT = 0;
		
		public const int RECT_TOP = 1;
		
		public const int RECT_RIGHT = 2;
		
		public const int RECT_BOTTOM = 3;
		
		public const int RECT_END = 4;
		
		public const int NIGHT_ALPHA = 96;
		
		/// <summary>
		/// One label per REPORT_* row.
		/// </summary>
		public static readonly string[] REPORTTEXT;

		/// <summary>
		/// One entry per REPORT_* row. For example, REPORT_DEVELOP has only OUT, while prize and
		/// sponsor have only IN.
		/// </summary>
		public static readonly int[] REPORTFLAGS;
		
		public java.util.Vector strTable_;
		
		/// <summary>
		/// Static and not readonly. The static constructor fills all four through
		/// Graphics.GetColorOfRGB.
		/// </summary>
		public static int COLOR_COMMAND_BG;

		public static int COLOR_COMMAND_TEXT;

		public static int COLOR_SELECT_BG;

		public static int COLOR_SELECT_TEXT;
		
		/// <summary>
		/// Garage slots in a new game. RoomLevelUp adds one per level.
		/// </summary>
		public const int FIRST_GARAGE = 2;
		
		/// <summary>
		/// Entry 0 is the player's team. NewGame sets its colour and name, and room figures, new
		/// machines and colour images take teamData_[0].color_.
		/// </summary>
		public data.TeamData[] teamData_;

		/// <summary>
		/// Work groups, where the array index equals Group.id_. NewGame makes Group(0), and
		/// RoomLevelUp appends Group(groups_.Length).
		/// </summary>
		public game.Group[] groups_;

		public data.CircuitData[] circuitData_;

		public data.EntryData[] entryData_;

		public data.SponsorData[] sponsorData_;

		public static readonly string[] TEAMCOLOR_NAME;

		public static readonly string[] TEAMCOLOR_FILE;

		public static readonly int[] TEAMCOLOR_COST;
		
		public const int TEAMCOLOR_RED = 0;

		public const int TEAMCOLOR_BLUE = 1;

		public const int TEAMCOLOR_GREEN = 2;

		public const int TEAMCOLOR_BLACK = 3;

		public const int TEAMCOLOR_YELLOW = 4;

		public const int TEAMCOLOR_PINK = 5;

		public const int TEAMCOLOR_WHITE_RED = 6;

		public const int TEAMCOLOR_WHITE_BLUE = 7;

		public const int TEAMCOLOR_AQUA = 8;

		public const int TEAMCOLOR_NAVY = 9;

		public const int TEAMCOLOR_END = 10;
		
		/// <summary>
		/// Garage slots, which may be null. Cars are matched by reference, and a car's slot number
		/// is its GOBJP_ID in objects_.
		/// </summary>
		public game.Car[] garage_;

		public const int ROAD_ONROAD = 0;

		public const int ROAD_OFFROAD = 1;

		public const int ROAD_FROZEN = 2;

		public const int ROAD_END = 3;

		/// <summary>
		/// One name per ROAD_* value.
		/// </summary>
		public static readonly string[] ROADNAME;

		/// <summary>
		/// Returned by GetCompatiRank, and used as indices into RANKS.
		/// </summary>
		public const int RANK_VERYBAD = 0;

		public const int RANK_BAD = 1;

		public const int RANK_GOOD = 2;

		public const int RANK_VERYGOOD = 3;

		public const int TIMING_NONE = 0;

		public const int TIMING_FRAME = 1;

		public const int TIMING_DAY = 2;

		public const int TIMING_WEEK = 3;

		public const int TIMING_MONTH = 4;

		public const int TIMING_3MONTH = 5;

		public const int TIMING_END = 6;
		
		
		/// <summary>
		/// Ids of contracted sponsors as boxed JInteger values. SponsorContract appends one, and
		/// SponsorCancel removes every copy of one.
		/// </summary>
		public java.util.Vector sponsors_;
		
		public int checkScriptWait_;

		public int[] checkScriptIndex_;

		public BaseData[][] checkScriptData_;

		/// <summary>
		/// Column indices of a takeCars_ row. TAKECAR_END (10) is the row width LoadTakeData
		/// allocates.
		/// </summary>
		public const int TAKECAR_TAKEOK = 0;

		public const int TAKECAR_SPEED = 1;

		public const int TAKECAR_ACCEL = 2;

		public const int TAKECAR_CURVE = 3;

		public const int TAKECAR_DURABILITY = 4;

		public const int TAKECAR_TUNE_SPEED = 5;

		public const int TAKECAR_TUNE_ACCEL = 6;

		public const int TAKECAR_TUNE_CURVE = 7;

		public const int TAKECAR_TUNE_DURABILITY = 8;

		public const int TAKECAR_LEVEL = 9;

		public const int TAKECAR_END = 10;

		public const int TAKEPARTS_TAKEOK = 0;

		public const int TAKEPARTS_BONUS1 = 1;

		public const int TAKEPARTS_BONUS2 = 2;

		public const int TAKEPARTS_BONUS3 = 3;

		public const int TAKEPARTS_BONUS4 = 4;

		public const int TAKEPARTS_BONUS5 = 5;

		public const int TAKEPARTS_TUNE = 6;

		public const int TAKEPARTS_LEVEL = 7;

		public const int TAKEPARTS_END = 8;

		public const int TAKECHARA_TAKEOK = 0;

		public const int TAKECHARA_ACCELWORK = 1;

		public const int TAKECHARA_SHIFTWORK = 2;

		public const int TAKECHARA_STEERWORK = 3;

		public const int TAKECHARA_CHARM = 4;

		public const int TAKECHARA_TECK = 5;

		public const int TAKECHARA_ANALYSIS = 6;
		
		public const int TAKECHARA_END = 7;
		
		/// <summary>
		/// Carry-over tables with one row per car model, part and character. LoadTakeData sizes
		/// them to the current data tables.
		/// </summary>
		public int[][] takeCars_;
		
		public int[][] takeParts_;

		public int[][] takeCharas_;
		
		public int saveLine_;
		
		/// <summary>
		/// One generator made in the static constructor and shared by the whole class.
		/// </summary>
		private static java.util.JRandom random;
		
		public string scriptArgStrings_;
		
		public int[] scriptArgInts_;
		
		/// <summary>
		/// Bit values. DrawCar passes its humanFlags on to the driver's figure.
		/// </summary>
		public const int HUMANFLAG_OUTLINE = 1;
		
		public const int HUMANFLAG_REVERSE = 2;
		
		public const int HUMANFLAG_SWIMSUIT = 4;

		public const int HUMANFLAG_USEAURA_HIDE = 8;

		public const int HUMANFLAG_AURA_HIDE = 16;

		private const int SENDSTATE_WAIT = 0;

		private const int SENDSTATE_CONNECTING = 1;

		private int sendState_;

		private Image imgOutline1_;

		private Graphics graOutline1_;

		private Image imgOutline2_;

		private Graphics graOutline2_;

		/// <summary>
		/// Indices into FUKIDASHIPARAM and FUKIDASHITEXT. FUKIDASHI_END (24) is the length of both.
		/// </summary>
		public const int FUKIDASHI_YATTA = 0;

		public const int FUKIDASHI_EI = 1;

		public const int FUKIDASHI_GANBARUZO = 2;

		public const int FUKIDASHI_ZEKKOUCHO = 3;

		public const int FUKIDASHI_YOTTEKITA = 4;

		public const int FUKIDASHI_GENKAI = 5;

		public const int FUKIDASHI_RESEARCH_DATA = 6;

		public const int FUKIDASHI_YOSHI = 7;

		public const int FUKIDASHI_DAISEIKOU = 8;

		public const int FUKIDASHI_RAKUSHOU = 9;

		public const int FUKIDASHI_SHIMATTA = 10;

		public const int FUKIDASHI_SIPPAI = 11;

		public const int FUKIDASHI_MUZUKASII = 12;

		public const int FUKIDASHI_ARE = 13;

		public const int FUKIDASHI_ACCEL_UP = 14;

		public const int FUKIDASHI_SHIFT_UP = 15;

		public const int FUKIDASHI_CORNER_UP = 16;

		public const int FUKIDASHI_CHARM_UP = 17;

		public const int FUKIDASHI_TECK_UP = 18;

		public const int FUKIDASHI_ANALYSIS_UP = 19;

		public const int FUKIDASHI_REPAIR_FIN = 20;

		public const int FUKIDASHI_AURA_PUT = 21;

		public const int FUKIDASHI_AURA_PUT2 = 22;

		public const int FUKIDASHI_HUSTLE = 23;

		public const int FUKIDASHI_END = 24;

		/// <summary>
		/// Column indices of a FUKIDASHIPARAM row.
		/// </summary>
		public const int FUKIDASHIPARAM_TYPE = 0;

		public const int FUKIDASHIPARAM_WARN = 1;

		public const int FUKIDASHIPARAM_END = 2;

		public const int QUALITY_LOW = 0;

		public const int QUALITY_HIGH = 1;

		public static readonly int[][] FUKIDASHIPARAM;

		public static readonly string[] FUKIDASHITEXT;

		private static float[] getInscribedCircle_result;

		private static float[] getCircumscribedCircle_result;

		private static float[] getEscribedCircle_result;
		
		/// <summary>
		/// Set to an empty vector by the constructor, then to the vector given to each
		/// UpdateResource call.
		/// </summary>
		public java.util.Vector updateResourceHumans_;

		/// <summary>
		/// One mark per RANK_* value, from worst to best.
		/// </summary>
		public static readonly string[] RANKS;
		
		private static int[] touchCommand_;
		
		private static int[] comMargin_;
		
		private static bool useMarginFlag_;
		
		private static int[] commandArea_;
		
		public static bool enableTouchMargin;
		
		private Image imgTemporary_;

		private Graphics graTemporary_;

		private Graphics bakTemporary_;

		// ---- Chip packs, room scene lists, team-coloured images and shared results ----

		/// <summary>Course chip packs, indexed by RESTYPE_CHIP, RESTYPE_ROAD and RESTYPE_TCHIP.</summary>
		public ResourceManager[] resChip_ = new ResourceManager[3];

		/// <summary>Course map chips (chips.txt); slots may be null.</summary>
		public data.ChipModel[] chipModels_;

		/// <summary>Every Human on the room map; LoadGame sorts them into humans_ by type_.</summary>
		public Vector allHumans_;

		/// <summary>Room scene objects, int[GOBJP_END] each.</summary>
		public Vector objects_ = new Vector();

		/// <summary>Popups: object[PMSG_END]{TextLayout, int[PMSGINT_END], int[] arg}.</summary>
		public Vector popupMessages_ = new Vector();

		/// <summary>Running effects, int[9] each (AddEffectSurplus).</summary>
		public Vector effect_ = new Vector();

		/// <summary>Team-coloured copies [resource % 100][TEAMCOLOR_*], kept by UpdateResource.</summary>
		public Image[][] imgHead_ = java.util.JTool.MakeArray<Image[][]>(100, TEAMCOLOR_END);

		/// <summary>
		/// Body copies [n][colour], each copying resBody_.img[10 + n].
		/// </summary>
		public Image[][] imgBody_ = java.util.JTool.MakeArray<Image[][]>(100, TEAMCOLOR_END);

		/// <summary>
		/// Car body copies [n][colour], each copying resVehicle_.img[10 + n].
		/// </summary>
		public Image[][] imgVehicle_ = java.util.JTool.MakeArray<Image[][]>(100, TEAMCOLOR_END);

		// Results shared between calls (callers copy what they keep).
		private int[] getBRectSeb_tmp = new int[4];

		private int[] getIsometricView_tmp = new int[2];

		private int[] getCellCenter_tmp = new int[2];

		private int[] transormTopView_tmp = new int[2];

		private int[] transormIsometricView_tmp = new int[2];

		private int[] crossPointTmp_ = new int[2];

		private int[][] crossPoint2Tmp_ = new int[][] { new int[2], new int[2] };

		private int[] rotatePoint_tmp = new int[2];

		/// <summary>
		/// Runs once before first use and fills every static readonly table and default save array.
		/// RecordStore.fileNames_ is set here, so the record names are known before any save is
		/// read.
		/// </summary>
		static AppData()
		{
			// Record names: store 0 (saves) by RSSYS_*, store 1 (bundled data) by RSRES_*.
			RSFILENAMESS = new string[][] {
				new string[] { "system.dat", "save1.dat", "save2.dat", "auto1.dat", "auto2.dat", "xls.dat" },
				new string[] { "xls.jar", "com.jar", "title.jar", "event.jar", "sound.txt", "resident.jar", "prize.jar",
					"chip.jar", "design0.jar", "design1.jar", "design2.jar", "celemony0.jar", "celemony1.jar",
					"celemony2.jar", "race.jar", "map.jar", "body.jar", "head.jar", "room.jar", "chart.jar", "tchip.jar",
					"road.jar", "chip2.jar", "caps.jar", "vehicle.jar", "vehicle2.jar" } };
			// RecordStore gets this array itself, so a change to RSFILENAMESS would be seen there
			// too.
			RecordStore.fileNames_ = RSFILENAMESS;
			// Files to download, one record each.
			strDatFileName_ = RSFILENAMESS[RS_RESOURCE];
			// 27 entries for 26 files. The loop below fills them with 0 to 26.
			dateFileHead_ = new int[strDatFileName_.Length + 1];
			for (int i = 0; i < dateFileHead_.Length; i++)
			{
				dateFileHead_[i] = i;
			}
			// {FIX, SPEED, DIRECT_BASE, HEIGHT, BODY}: bodies come from the character's body_[0]
			// except on the desk, frames step every 4 counts, no pose has head-direction sebs.
			BODY_PARAMS = new int[RESBODY_DESK + 1][];
			for (int i = 0; i < BODY_PARAMS.Length; i++)
			{
				// For example, the RESBODY_DESK row is {1, 4, -1, 0, -1} and every other row is
				// {0, 4, -1, 0, -1}.
				BODY_PARAMS[i] = new int[] { i == RESBODY_DESK ? 1 : 0, 4, -1, 0, -1 };
			}
			BGM = new int[] { RESSOUND_SND_TITLE, RESSOUND_SND_MAIN1, RESSOUND_SND_MAIN2, RESSOUND_SND_RACE1,
				RESSOUND_SND_RACE2, RESSOUND_SND_CELEMONY, RESSOUND_SND_ZAWAZAWA };
			// Every other sound, from the jingles (5) to the last effect.
			SE = new int[RESSOUND_SND_SE29_ + 1 - RESSOUND_SND_HAPPY - 2];
			// 44 + 1 - 5 - 2 = 38 slots, for ids 5 to 44 (40 ids) less two. n counts filled slots,
			// so SE[7] = 12 and SE[8] = 15.
			for (int i = RESSOUND_SND_HAPPY, n = 0; i <= RESSOUND_SND_SE29_; i++)
			{
				// 13 and 14 lie inside the range but belong to BGM.
				if (i != RESSOUND_SND_CELEMONY && i != RESSOUND_SND_ZAWAZAWA)
				{
					SE[n++] = i;
				}
			}
			// The order must follow SOFT_*, because IsPushSoftLabel looks labels up by that index.
			softLabels_ = new string[] { "", "決定", "終了", "戻る", "はい", "いいえ", "確認", "ｾｰﾌﾞ", "ﾒﾆｭｰ", "ﾏｲﾒﾆｭｰ",
				"ﾗﾝｷﾝｸﾞ", "ｻｲﾄ", "補足", "解除", "詳細", "外す", "改名", "ｻｰｷｯﾄ", "ﾘﾀｲｱ", "ｽｷｯﾌﾟ", "ｵｰﾗ", "ﾊﾟｽﾜｰﾄﾞ",
				"名前変更" };

			// Length 0, since SYSSAVEP_END is 0.
			defSysSaveP_ = new Property[SYSSAVEP_END];
			defSysSaveI_ = new int[SYSSAVEI_END];
			// Lets a loaded system save be told apart from one written by another version.
			defSysSaveI_[SYSSAVEI_VER] = APPLI_VERSION;
			// Starting volume levels for music and effects.
			defSysSaveI_[SYSSAVEI_BGM_LEVEL] = 3;
			defSysSaveI_[SYSSAVEI_SE_LEVEL] = 3;
			defSysSaveI_[SYSSAVEI_REGIST_WAIT] = REGIST_WAIT;
			// -1: empty slot, no driver, orientation follows the device.
			for (int i = SYSSAVEI_SAVE1_DATE; i <= SYSSAVEI_AUTO2_DATE; i++)
			{
				defSysSaveI_[i] = -1;
			}
			defSysSaveI_[SYSSAVEI_TITLE_DRIVER] = -1;
			defSysSaveI_[SYSSAVEI_SCREEN_ORIENTATION] = -1;
			// All four high scores start at 0.
			defSysSaveL_ = new long[SYSSAVEL_END];
			// The high-score names stay these until a score is made (RankForm compares them).
			defSysSaveS_ = new string[] { "-----", "-----", "", "", "", "", "0", "0", "0", "0", "" };
			// One empty array per SYSSAVEB_* slot. LoadTakeData treats an empty TAKEDATA array as
			// no saved tables.
			defSysSaveB_ = new byte[][] { new byte[0], new byte[0], new byte[0] };

			// pros[SAVEP_EVENT_NUM].ints holds the event counts.
			defSaveP_ = new Property[] { new Property(null, null, null, null, null) };
			// Every slot starts at 0 apart from the ones set below.
			defSaveI_ = new int[SAVEI_END];
			defSaveI_[SAVEI_SAVEDATA_VERSION] = APPLI_VERSION;
			// A new team starts with 2 sponsor spaces.
			defSaveI_[SAVEI_SPONSOR_SPACE] = 2;
			// -1: no entry, race slot, entry driver or machine, parts group.
			int[] none = { SAVEI_ENTRY_GRASSRACE, SAVEI_ENTRY_GRANDPRIX, SAVEI_OPEN_RACE, SAVEI_RACE_GROUP1,
				SAVEI_RACE_MACHINE1, SAVEI_RACE_GROUP2, SAVEI_RACE_MACHINE2, SAVEI_ENTRY_DRIVER1, SAVEI_ENTRY_MACHINE1,
				SAVEI_ENTRY_DRIVER2, SAVEI_ENTRY_MACHINE2, SAVEI_DEVELOP_PARTS_GEOUP };
			// Each listed slot becomes -1, so code that tests for -1 sees "none" in a fresh save.
			for (int i = 0; i < none.Length; i++)
			{
				defSaveI_[none[i]] = -1;
			}
			// Money (万), seed, prize.
			defSaveL_ = new long[] { 3000, 0, 0 };
			// The single name slot, which NewGame overwrites with the team name.
			defSaveS_ = new string[] { "" };
			// One empty array for each of the 22 SAVEB_* slots.
			defSaveB_ = new byte[SAVEB_END][];
			for (int i = 0; i < defSaveB_.Length; i++)
			{
				defSaveB_[i] = new byte[0];
			}

			// Read only by the race code, which gives them their contents.
			TIRE_COLLISION = new int[0][];
			ROAD_COLLISION = new int[0][];
			DIRECT1 = new int[0][];
			DIRECT2 = new int[0][];
			DIRECT3 = new int[0][];
			DIRECT4 = new int[0][];
			DIRECT3_DIR = new int[0];
			// Unit vectors of the eight directions, 45 degrees apart.
			ROTATE8VECTOR = new float[8][];
			// For example, i = 1 gives about (0.7071, 0.7071), i = 2 about (0, 1) and i = 4 about
			// (-1, 0), up to float rounding.
			for (int i = 0; i < ROTATE8VECTOR.Length; i++)
			{
				ROTATE8VECTOR[i] = new float[] { (float)System.Math.Cos(i * System.Math.PI / 4), (float)System.Math.Sin(i * System.Math.PI / 4) };
			}
			ROADNAME = new string[] { "ｵﾝﾛｰﾄﾞ", "ｵﾌﾛｰﾄﾞ", "ｱｲｽﾊﾞｰﾝ" };

			REPORTTEXT = new string[] { "賞金", "ｽﾎﾟﾝｻｰ", "ﾄﾞﾗｲﾊﾞｰ", "ﾒｶﾆｯｸ", "開発", "その他" };
			// The order follows REPORT_*: prize and sponsor are income only, driver, mechanic and
			// other can be both, and develop is spending only.
			REPORTFLAGS = new int[] { REPORTFLAG_IN, REPORTFLAG_IN, REPORTFLAG_IN | REPORTFLAG_OUT,
				REPORTFLAG_IN | REPORTFLAG_OUT, REPORTFLAG_OUT, REPORTFLAG_IN | REPORTFLAG_OUT };
			// Colours of command rows and of the selected row, as packed ints.
			COLOR_COMMAND_BG = Graphics.GetColorOfRGB(242, 30, 129);
			COLOR_COMMAND_TEXT = Graphics.GetColorOfRGB(255, 255, 255);
			COLOR_SELECT_BG = Graphics.GetColorOfRGB(255, 204, 229);
			COLOR_SELECT_TEXT = Graphics.GetColorOfRGB(30, 30, 30);
			TEAMCOLOR_NAME = new string[] { "赤", "青", "緑", "黒", "黄", "ﾋﾟﾝｸ", "白赤", "白青", "水色", "紺" };
			TEAMCOLOR_FILE = new string[] { "red", "blue", "green", "black", "yellow", "pink", "whitered", "whiteblue", "aqua", "navy" };
			// Repainting costs (万).
			TEAMCOLOR_COST = new int[] { 100, 100, 100, 100, 100, 100, 150, 150, 100, 100 };
			// The one shared generator.
			random = new java.util.JRandom();

			// {FUKIDASHIPARAM_TYPE (GetFukidashiY motion), FUKIDASHIPARAM_WARN (bad news)}.
			FUKIDASHIPARAM = new int[][] {
				new int[] { 1, 0 }, new int[] { 1, 0 }, new int[] { 1, 0 }, new int[] { 1, 0 }, new int[] { 1, 0 },
				new int[] { 3, 1 }, new int[] { 2, 0 }, new int[] { 1, 0 }, new int[] { 1, 0 }, new int[] { 1, 0 },
				new int[] { 3, 1 }, new int[] { 3, 1 }, new int[] { 3, 1 }, new int[] { 1, 0 },
				new int[] { 2, 0 }, new int[] { 2, 0 }, new int[] { 2, 0 }, new int[] { 2, 0 }, new int[] { 2, 0 }, new int[] { 2, 0 },
				new int[] { 1, 0 }, new int[] { 4, 0 }, new int[] { 4, 0 }, new int[] { 1, 0 } };
			// "<0>" in an entry is filled by DrawFukidashi with its arg. The order follows
			// FUKIDASHI_*.
			FUKIDASHITEXT = new string[] { "やった!", "えい!", "がんばるぞ!", "絶好調!", "のってきた!", "限界…",
				"研究ﾃﾞｰﾀ+<0>", "よし!", "大成功!", "楽勝!", "しまった!", "失敗…", "難しい…", "あれ?",
				"ｱｸｾﾙ+<0>", "ｼﾌﾄ+<0>", "ｺｰﾅｰ+<0>", "魅力+<0>", "技術+<0>", "分析+<0>", "修理完了", "ｵｰﾗ発動!",
				"ｵｰﾗ発動!!", "ﾊｯｽﾙ!" };
			// Three floats each, allocated once here.
			getInscribedCircle_result = new float[3];
			getCircumscribedCircle_result = new float[3];
			getEscribedCircle_result = new float[3];
			// Indexed by RANK_*.
			RANKS = new string[] { "×", "△", "○", "◎" };
			// Sized here, once for the process.
			touchCommand_ = new int[3];
			comMargin_ = new int[4];
			commandArea_ = new int[4];
			// Touch margins are on by default.
			enableTouchMargin = true;
		}

		/// <summary>
		/// Private, so GetInstance is the only way to get an AppData.
		/// </summary>
		private AppData()
		{
			// Set first, so anything built from here on that asks for the instance gets this one.
			instance_ = this;
			// Starts empty, so a read before the first UpdateResource gets a vector rather than
			// null.
			updateResourceHumans_ = new Vector();
		}

		/// <summary>
		/// Builds the instance on the first call and returns the same one afterwards.
		/// </summary>
		public static AppData GetInstance()
		{
			if (instance_ == null)
			{
				// The canvas is fetched before construction, so it is already set while the
				// constructor runs.
				canvas_ = Canvas.GetInstance();
				// The result is not kept here, because the constructor already stored itself in
				// instance_.
				new AppData();
			}
			return instance_;
		}

		/// <summary>
		/// min is checked first. With min &gt; max, any v below min gives min and any other v gives
		/// max. For example, Clamp(15, 0, 10) is 10 and Clamp(-3, 0, 10) is 0.
		/// </summary>
		public static int Clamp(int v, int min, int max)
		{
			return v < min ? min : (v > max ? max : v);
		}

		public static long Clamp(long v, long min, long max)
		{
			return v < min ? min : (v > max ? max : v);
		}

		/// <summary>The larger of v and min.</summary>
		public static int ClampMin(int v, int min)
		{
			return v < min ? min : v;
		}

		public static long ClampMin(long v, long min)
		{
			return v < min ? min : v;
		}

		/// <summary>The smaller of v and max.</summary>
		public static int ClampMax(int v, int max)
		{
			return v > max ? max : v;
		}

		public static long ClampMax(long v, long max)
		{
			return v > max ? max : v;
		}

		/// <summary>
		/// If v is NaN, the comparison is false and NaN is returned unchanged.
		/// </summary>
		public static float ClampMax(float v, float max)
		{
			return v > max ? max : v;
		}

		/// <summary>Rounds half up, as Java's Math.round.</summary>
		public static int RoundFloat(float f)
		{
			// For example, 2.5 gives 3, -2.5 gives -2 (floor of -2.0) and -2.6 gives -3.
			return (int)System.Math.Floor(f + 0.5f);
		}

		/// <summary>
		/// Reads the system save (store 0, record 0) over the defaults. False when there is none
		/// yet or it cannot be read: the first start.
		/// </summary>
		public bool LoadSystem()
		{
			// Defaults first, so sysSave_ exists even if the read below fails.
			InitSystemSaveData();
			try
			{
				// The record's bytes are loaded over those defaults.
				sysSave_.Load(RecordStore.ReadRecord(RS_SYSTEM, RSSYS_SYSSAVE));
				return true;
			}
			catch (System.Exception e)
			{
				Log.Info("no system save: " + e.Message);
				// Rebuilt from the defaults, so a partly applied load leaves nothing behind.
				InitSystemSaveData();
				return false;
			}
		}

		public void InitSystemSaveData()
		{
			// A fresh Property over the default arrays, which replaces whatever sysSave_ held.
			sysSave_ = new Property(defSysSaveP_, defSysSaveI_, defSysSaveL_, defSysSaveS_, defSysSaveB_);
		}

		public void SaveSystem()
		{
			// Opens store 0. The close in finally runs even when the write throws, and the
			// exception still reaches the caller.
			RecordStore rms = RecordStore.OpenRecordStore(RS_SYSTEM);
			try
			{
				// The whole system save is written as record RSSYS_SYSSAVE.
				rms.WriteRecord(RSSYS_SYSSAVE, sysSave_.ToByteArray());
			}
			finally
			{
				rms.CloseRecordStore();
			}
		}

		/// <summary>
		/// Repairs saved data written by older versions (flag SYSSAVEI_RESTORATION_DATA). Every save
		/// of this version is already in its current form, so there is nothing to repair.
		/// </summary>
		public void RestorationData()
		{
		}

		/// <summary>
		/// Reads the carry-over tables (takeCars_, takeParts_, takeCharas_) from the system save,
		/// sized to the current tables: rows or columns the tables no longer have are dropped, new
		/// ones start at 0.
		/// </summary>
		public void LoadTakeData()
		{
			// carData_, partsData_ and characters_ must already be loaded, because their lengths
			// size the tables.
			takeCars_ = java.util.JTool.MakeArray<int[][]>(carData_.Length, TAKECAR_END);
			takeParts_ = java.util.JTool.MakeArray<int[][]>(partsData_.Length, TAKEPARTS_END);
			takeCharas_ = java.util.JTool.MakeArray<int[][]>(characters_.Length, TAKECHARA_END);
			byte[] bin = sysSave_.bins[SYSSAVEB_TAKEDATA];
			// No saved data leaves every value at 0, as on a first start.
			if (bin == null || bin.Length == 0)
			{
				return;
			}
			java.io.ByteArrayInputStream bi = new java.io.ByteArrayInputStream(bin);
			// The read order must match the write order in SaveTakeData: cars, parts, then
			// characters.
			ReadTakeTable(bi, takeCars_);
			ReadTakeTable(bi, takeParts_);
			ReadTakeTable(bi, takeCharas_);
			bi.Close();
		}

		/// <summary>Writes the carry-over tables into the system save and saves it.</summary>
		public void SaveTakeData()
		{
			java.io.ByteArrayOutputStream bout = new java.io.ByteArrayOutputStream();
			WriteTakeTable(bout, takeCars_);
			WriteTakeTable(bout, takeParts_);
			WriteTakeTable(bout, takeCharas_);
			// Stored into the system save before SaveSystem, which then writes this array together
			// with every other pending system-save change.
			sysSave_.bins[SYSSAVEB_TAKEDATA] = bout.ToByteArray();
			bout.Close();
			SaveSystem();
		}

		// A table is its row count, its column count, then the values row by row.
		private static void WriteTakeTable(java.io.OutputStream os, int[][] table)
		{
			// Header of rows then columns. For example, a 3 × 10 table writes 2 + 30 ints.
			StreamUtil.WriteInt(os, table.Length);
			// The column count comes from row 0, which holds because MakeArray gives every row the
			// same width. An empty table writes 0 columns.
			StreamUtil.WriteInt(os, table.Length == 0 ? 0 : table[0].Length);
			for (int i = 0; i < table.Length; i++)
			{
				for (int j = 0; j < table[i].Length; j++)
				{
					StreamUtil.WriteInt(os, table[i][j]);
				}
			}
		}

		private static void ReadTakeTable(java.io.InputStream bi, int[][] table)
		{
			int rows = StreamUtil.ReadInt(bi);
			int cols = StreamUtil.ReadInt(bi);
			// Every saved value is read, even when dropped, so the next table starts at the right
			// place in the stream. For example, 5 saved rows read into 4 current rows drops the
			// fifth row.
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					int v = StreamUtil.ReadInt(bi);
					// Values outside the current size are dropped. Rows or columns beyond the
					// saved ones keep 0.
					if (i < table.Length && j < table[i].Length)
					{
						table[i][j] = v;
					}
				}
			}
		}

		/// <summary>Registration with the game server; the reply's second line is its version.</summary>
		public byte[] CgiRegist(string uid, string flag)
		{
			// The query string is put together by plain string joining, with ver taken from
			// APPLI_VERSION.
			return Http.Connect(bririlin.common.cfg.Config.SERVER_URL + "regist?uid=" + uid + "&flag=" + flag + "&ver=" + APPLI_VERSION, null, false);
		}

		/// <summary>Scores kept by the game server; the reply's second line is a comma list.</summary>
		public byte[] CgiGetScore(string ids)
		{
			return Http.Connect(bririlin.common.cfg.Config.SERVER_URL + "score?ids=" + ids, null, false);
		}

		/// <summary>Downloads one resource file; it becomes one record of store 1.</summary>
		public byte[][] PhpDlFile(byte[] post, string file)
		{
			// Posts only when post is given. The single reply becomes a one-element array.
			return new byte[][] { Http.Connect(bririlin.common.cfg.Config.SERVER_URL + "dl?file=" + file, post, post != null) };
		}

		/// <summary>
		/// Reads info.csv, one course per line: scale,u,v,w,h (MAPINFO_*; u..h the course's
		/// rectangle in its image). Blank lines are skipped.
		/// </summary>
		public void LoadChartMapInfo(string csv)
		{
			Vector rows = new Vector();
			// Lines are split on "\n". Trim then drops a trailing "\r" and surrounding spaces.
			string[] lines = StringUtil.Split(csv, "\n");
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length > 0)
				{
					// GetIntArray turns the line into the row's ints.
					rows.AddElement(GetIntArray(line));
				}
			}
			// Copies the collected rows into a fresh array, so earlier rows from a previous call
			// are gone.
			mapInfo_ = new int[rows.Size()][];
			for (int i = 0; i < mapInfo_.Length; i++)
			{
				mapInfo_[i] = (int[])rows.ElementAt(i);
			}
		}

		/// <summary>
		/// Makes the team-coloured images the given Humans need and frees all others: for a
		/// character its head and bodies numbered 100 and above in its colour, for a vehicle its car
		/// body numbered 100 and above and its driver, both in the vehicle's colour. The packs carry
		/// no colour variants, so each is a copy of the uncoloured image of that number. The set
		/// becomes updateResourceHumans_ (what is loaded now), which callers extend or restore.
		/// </summary>
		public void UpdateResource(Vector humans)
		{
			// The vector itself is kept, not a copy, so later changes to it by the caller show
			// here.
			updateResourceHumans_ = humans;
			// Flags of the images to keep, [n][colour], all false at the start.
			bool[][] head = java.util.JTool.MakeArray<bool[][]>(100, TEAMCOLOR_END);
			bool[][] body = java.util.JTool.MakeArray<bool[][]>(100, TEAMCOLOR_END);
			bool[][] vehicle = java.util.JTool.MakeArray<bool[][]>(100, TEAMCOLOR_END);
			for (int i = 0; i < humans.Size(); i++)
			{
				game.Human h = (game.Human)humans.ElementAt(i);
				// Type 0 is a character and type 1 a vehicle. Humans of any other type mark
				// nothing.
				if (h.type_ == 0)
				{
					MarkCharacterImages(head, body, h.characterIndex_, h.color_);
				}
				else if (h.type_ == 1)
				{
					// A vehicle carries 1000 + model, so % 1000 gives the model. For example, 1003
					// reads carData_[3].
					int res = carData_[h.characterIndex_ % 1000].bodyResource_;
					// Only resources numbered 100 or above get coloured copies. For example, 105
					// marks vehicle[5][color].
					if (res >= 100)
					{
						vehicle[res % 100][h.color_] = true;
					}
					// A driver is marked in the vehicle's colour, not in the colour of the
					// driver's own team.
					if (h.driver_ != -1)
					{
						MarkCharacterImages(head, body, h.driver_, h.color_);
					}
				}
			}
			// Offsets map n to the image in the pack: head n is resHead_.img[n], and body n is
			// resBody_.img[10 + n]. For example, body resource 105 copies image 15.
			KeepColorImages(imgHead_, head, resHead_, 0);
			KeepColorImages(imgBody_, body, resBody_, 10);
			KeepColorImages(imgVehicle_, vehicle, resVehicle_, 10);
		}

		private void MarkCharacterImages(bool[][] head, bool[][] body, int chara, int color)
		{
			// % 1000 leaves a plain character number unchanged.
			data.Character c = characters_[chara % 1000];
			if (c.head_ >= 100)
			{
				head[c.head_ % 100][color] = true;
			}
			for (int i = 0; i < c.body_.Length; i++)
			{
				if (c.body_[i] >= 100)
				{
					body[c.body_[i] % 100][color] = true;
				}
			}
		}

		// Copies res.img[offset + n] for each marked [n][colour] not yet made; frees the unmarked.
		/// <summary>
		/// The team-coloured copy of image offset+i, made on first use when a screen draws one
		/// that UpdateResource did not keep.
		/// </summary>
		private static Image ColorImage(Image[][] imgs, int i, int c, ResourceManager res, int offset)
		{
			// Made once and reused until KeepColorImages frees it.
			if (imgs[i][c] == null)
			{
				Image src = res.img[offset + i];
				imgs[i][c] = Image.CreateImage(src.GetWidth(), src.GetHeight());
				// The copy has the source's size and a copy of its pixels.
				System.Array.Copy(src.pixels_, imgs[i][c].pixels_, src.pixels_.Length);
			}
			return imgs[i][c];
		}

		private static void KeepColorImages(Image[][] imgs, bool[][] keep, ResourceManager res, int offset)
		{
			// Walks all 100 × TEAMCOLOR_END pairs, so anything unmarked is freed, whatever it was
			// kept for before.
			for (int i = 0; i < imgs.Length; i++)
			{
				for (int c = 0; c < imgs[i].Length; c++)
				{
					if (keep[i][c])
					{
						ColorImage(imgs, i, c, res, offset);
					}
					else if (!keep[i][c] && imgs[i][c] != null)
					{
						// Cleared after Dispose, so a later ColorImage call rebuilds it.
						imgs[i][c].Dispose();
						imgs[i][c] = null;
					}
				}
			}
		}

		/// <summary>
		/// Starts a new game in save slot slot. The characters must have been rebuilt from their
		/// source just before (the caller does); every other table is reset here.
		/// </summary>
		public void NewGame(int slot, string teamName, int teamColor)
		{
			// The slot is recorded both statically and in the system save.
			currentSaveSlot_ = slot;
			sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = slot;
			// A fresh game save from the defaults, which drops whatever game was running.
			save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			// The default name keeps TitleForm's "\b" marker until here.
			teamName = StringUtil.Replace(teamName, "\b", string.Empty);
			save_.strs[SAVES_NAME] = teamName;
			NewData();
			// Set after NewData, so team 0's colour and name here replace anything NewData gave
			// them.
			teamData_[0].color_ = teamColor;
			teamData_[0].name_ = teamName;
			// One zeroed counter per event.
			eventNum_ = new int[eventData_.Length];
			delayEvents_ = new Vector();
			popupScriptBuffer_ = new Vector();
			sponsors_ = new Vector();
			strTable_ = new Vector();
			allHumans_ = new Vector();
			// One vector per Human.type_, indices 0 to 2.
			humans_ = new Vector[] { new Vector(), new Vector(), new Vector() };
			// All report totals start at 0.
			recordReports_ = java.util.JTool.MakeArray<long[][][]>(REPORTTERM_END, REPORTTYPE_END, REPORT_END);
			// Two empty slots.
			garage_ = new game.Car[FIRST_GARAGE];
			// The single group has id 0 and index 0.
			groups_ = new game.Group[] { new game.Group(0) };
			// These three vectors are emptied rather than replaced, so code holding them sees the
			// cleared lists.
			objects_.RemoveAllElements();
			popupMessages_.RemoveAllElements();
			effect_.RemoveAllElements();
		}

		public bool IsPushSoftLabel(int label)
		{
			return IsPushSoftLabel(label, 0);
		}

		/// <summary>
		/// True when the soft key showing softLabels_[label] was pressed this frame, or any key of
		/// extraKeyMask.
		/// </summary>
		public bool IsPushSoftLabel(int label, int extraKeyMask)
		{
			// The canvas is fetched again here rather than read from canvas_.
			Canvas canvas = Canvas.GetInstance();
			string labelText = softLabels_[label];
			// A label matches a soft key only when its text is what that key shows now, so the
			// same SOFT_* value works on either side.
			return (extraKeyMask != 0 && canvas.CheckKeyPulse(extraKeyMask))
				|| (labelText.Equals(canvas.softLabels_[0]) && canvas.CheckKeyPulse(Key.SOFT1))
				|| (labelText.Equals(canvas.softLabels_[1]) && canvas.CheckKeyPulse(Key.SOFT2));
		}

		public form.SubForm ExecEvent(int id)
		{
			return ExecEvent(id, null, null);
		}

		public form.SubForm ExecEvent(int id, string args)
		{
			return ExecEvent(id, args, null);
		}

		/// <summary>The secretary's face.</summary>
		public void DrawResident(Graphics g, int x, int y)
		{
			DrawResident(g, x, y, RESRESIDENT_SEB_TALK, 0, characters_[CHARA_MINAKO].talk_);
		}

		/// <summary>Fills &lt;0&gt;, &lt;1&gt;… in text with the tab-separated args.</summary>
		public string Replace(string text, string args)
		{
			return StringUtil.Replace(text, args);
		}

		public void DrawCar(Graphics g, int x, int y, data.CarData car, int dir, int color, int driver, int frame)
		{
			// Uses the car's own tyre resource.
			DrawCar(g, x, y, car, dir, color, driver, frame, car.tireResource_);
		}

		public void DrawCar(Graphics g, int x, int y, data.CarData car, int dir, int color, int driver, int frame, int tire)
		{
			// Driver drawn in the driving pose with no HUMANFLAG_* bits.
			DrawCar(g, x, y, car, dir, color, driver, frame, tire, RESBODY_DRIVE, 0);
		}

		/// <summary>
		/// Draws a car facing dir (0-7) in colour color, back to front: shadow, tyres (turning every
		/// 2 frames), body (shaking every 3 frames with flag 4), the driver (character driver, -1
		/// none) in pose driverBodySeb with the HUMANFLAG_* humanFlags, and the window over the driver
		/// (flag 2).
		/// </summary>
		public void DrawCar(Graphics g, int x, int y, data.CarData car, int dir, int color, int driver, int frame, int tire, int driverBodySeb, int humanFlags)
		{
			// Vehicles are addressed as 1000 + the model's id, as vehicle Humans are.
			int id = 1000 + car.id_;
			DrawHuman(g, x, y, RESVEHICLE_SHADOW, dir, id, 0, -1, color, 0);
			// frame / 2 % 2 switches the tyre image every 2 frames: frames 0 and 1 use dir, frames
			// 2 and 3 use dir + 8.
			DrawHuman(g, x, y, RESVEHICLE_TIRE0, dir + (frame / 2 % 2 == 1 ? 8 : 0), id, 0, -1, color, tire);
			// frame / 3 % 2 is 1 on frames 3 to 5, 9 to 11 and so on. Those frames lift the body,
			// driver and window 1 pixel, but not the shadow or tyres drawn before.
			if (car.Check(4) && frame / 3 % 2 == 1)
			{
				y--;
			}
			DrawHuman(g, x, y, RESVEHICLE_CAR, dir, id, 0, -1, color, 0);
			if (driver != -1)
			{
				// The driver sits at an offset from the car that depends on the direction.
				int[] offset = car.GetDriverOffset(dir);
				DrawHuman(g, x + offset[0], y + offset[1], driverBodySeb, dir, driver, humanFlags, -1, color, 0);
			}
			if (car.Check(2))
			{
				DrawHuman(g, x, y, RESVEHICLE_WINDOW, dir, id, 0, -1, color, 0);
			}
		}

		/// <summary>Speech balloon fukidashiId at x (centre), y, moving as its FUKIDASHIPARAM type says at time.</summary>
		public void DrawFukidashi(Graphics g, int x, int y, int fukidashiId, int time, int arg = 0)
		{
			// The text is passed through LT, then "<0>" is replaced with arg.
			string text = Replace(form.MyFormBase.LT(FUKIDASHITEXT[fukidashiId]), java.lang.JString.ValueOf(arg));
			int fy = GetFukidashiY(y, fukidashiId, time);
			// The balloon's width is the text's width in the current font.
			DrawFukidashiWindow(g, x, fy, g.GetFont(null).StringWidth(text));
			// Warning balloons (FUKIDASHIPARAM_WARN 1) get red text, others dark grey.
			g.SetColor(FUKIDASHIPARAM[fukidashiId][FUKIDASHIPARAM_WARN] == 1 ? Graphics.GetColorOfRGB(220, 0, 0) : Graphics.GetColorOfRGB(30, 30, 30));
			// Text centred on x, 3 pixels below the balloon's y.
			g.DrawString(text, x, fy + 3, Graphics.HCENTER);
		}

		public void DrawNumImage(Graphics g, int numSeb, long value, int x, int y)
		{
			DrawNumImage(g, numSeb, value, x, y, 0, Graphics.HRIGHT);
		}

		public void DrawNumImage(Graphics g, int numSeb, long value, int x, int y, int anchor)
		{
			DrawNumImage(g, numSeb, value, x, y, 0, anchor);
		}

		/// <summary>
		/// Draws value in the digit sprites of resCom_ seb numSeb (frame n for digit n, 10 for a
		/// minus sign), space pixels apart, anchored like DrawString (2 centre, 4 right, else left).
		/// </summary>
		public void DrawNumImage(Graphics g, int numSeb, long value, int x, int y, int space, int anchor)
		{
			// A negative value keeps its "-", drawn as frame 10.
			string digits = value.ToString();
			Seb seb = resCom_.seb[numSeb];
			int width = 0;
			// Column 4 of a sprite is its width. The total includes a space after the last digit
			// too. For example, "305" with 8-pixel digits and space 1 is 27 wide.
			for (int i = 0; i < digits.Length; i++)
			{
				width += seb.GetSprite(NumFrame(digits[i]), 0)[4] + space;
			}
			// HCENTER shifts left by half the width and HRIGHT by the whole width, so the 27-wide
			// "305" anchored right at x = 100 starts at 73.
			if ((anchor & Graphics.HCENTER) != 0)
			{
				x -= width / 2;
			}
			else if ((anchor & Graphics.HRIGHT) != 0)
			{
				x -= width;
			}
			for (int i = 0; i < digits.Length; i++)
			{
				int frame = NumFrame(digits[i]);
				resCom_.DrawSeb(g, x, y, numSeb, frame);
				x += seb.GetSprite(frame, 0)[4] + space;
			}
		}

		private static int NumFrame(char c)
		{
			// '0' to '9' give frames 0 to 9.
			return c == '-' ? 10 : c - '0';
		}

		/// <summary>Draws every sprite of a frame of seb (resCom_ images) scaled to w × h.</summary>
		public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int w, int h)
		{
			DrawSebScale(g, x, y, w, h, seb, frame, -1, -1, -1, -1);
		}

		/// <summary>
		/// Draws the part sx, sy, sw × sh of each sprite of a frame of seb (resCom_ images) scaled to
		/// dw × dh at dx, dy; -1 takes the sprite's own position or size.
		/// </summary>
		public void DrawSebScale(Graphics g, int dx, int dy, int dw, int dh, Seb seb, int frame, int sx, int sy, int sw, int sh)
		{
			int[][] sprites = seb.GetSprites(frame);
			for (int i = 0; i < sprites.Length; i++)
			{
				int[] s = sprites[i];
				// Sprites with a negative image index are skipped.
				if (s[1] < 0)
				{
					continue;
				}
				// Columns 4 and 5 of a sprite are its width and height, and columns 6 and 7 its
				// offset.
				int w = sw == -1 ? s[4] : sw;
				int h = sh == -1 ? s[5] : sh;
				int x = dx + s[6];
				int y = dy + s[7];
				// Scales about the sprite's own position. For example, a 16 × 8 sprite with dw 32
				// and dh -1 is scaled 2 across and 1 down.
				g.PushMatrix(Matrix.Scale((dw == -1 ? w : dw) / (float)w, (dh == -1 ? h : dh) / (float)h, x, y));
				// Columns 2 and 3 are the source corner, and sx and sy move inside it.
				g.DrawImage(resCom_.img[s[1]], x, y, s[2] + (sx == -1 ? 0 : sx), s[3] + (sy == -1 ? 0 : sy), w, h);
				g.PopMatrix();
			}
		}

		/// <summary>Popups are drawn straight onto g; the off-screen pass served only the device's partial redraw.</summary>
		public Graphics BeginTempRender(Graphics g)
		{
			return g;
		}

		public void EndTempRender(Graphics g, int height)
		{
		}

		/// <summary>Animation frame of body pose bodySeb at counter (negative counters wrap).</summary>
		public int GetBodyFrame(int bodySeb, int counter)
		{
			// Frames advance every BODYPARAM_SPEED counts. For example, counter 9 with speed 4 and
			// 6 frames gives 9 / 4 % 6 = 2.
			int max = resBody_.seb[bodySeb].GetMaxFrame();
			int frame = counter / BODY_PARAMS[bodySeb][BODYPARAM_SPEED] % max;
			// C# remainders keep the sign. Counter -5 gives -5 / 4 = -1, and -1 % 6 = -1, so the
			// result is -1 + 6 = 5.
			return frame < 0 ? frame + max : frame;
		}

		/// <summary>
		/// Splits left..right into count equal cells gap pixels apart and returns cell index as
		/// {left, right}.
		/// </summary>
		public int[] GetEvenlyDivisionArea(int left, int right, int gap, int index, int count)
		{
			// Integer division leaves the remainder at the right end. For example, left 0, right
			// 99, gap 4, count 3 gives cell (100 - 8) / 3 = 30, and index 1 is {34, 63}.
			int cell = (right - left + 1 - gap * (count - 1)) / count;
			int l = left + index * (cell + gap);
			return new int[] { l, l + cell - 1 };
		}

		/// <summary>RANK_* of a compatibility % (100 = even).</summary>
		public int GetCompatiRank(int compati)
		{
			// Bands: below 80 VERYBAD, 80 to 99 BAD, 100 to 119 GOOD, 120 and up VERYGOOD. 100
			// itself is GOOD.
			if (compati < 80)
			{
				return RANK_VERYBAD;
			}
			if (compati < 100)
			{
				return RANK_BAD;
			}
			if (compati < 120)
			{
				return RANK_GOOD;
			}
			return RANK_VERYGOOD;
		}

		/// <summary>A time in frames as "mm:ss:cc"; a negative time is "--:--:--".</summary>
		public string GetTimeString(int time)
		{
			if (time < 0)
			{
				return "--:--:--";
			}
			int ms = FrameToMilliSecond(time);
			// For example, 83450 ms gives minutes 1, seconds 83 % 60 = 23 and hundredths 8345 %
			// 100 = 45, so "01:23:45". Minutes are not capped and may print more than two digits.
			return (ms / 60000).ToString("00") + ":" + (ms / 1000 % 60).ToString("00") + ":" + (ms / 10 % 100).ToString("00");
		}

		/// <summary>Mechanics a group may have: 2, plus one per room level.</summary>
		public int GetMechanicMax()
		{
			// For example, room level 2 allows 4 mechanics.
			return 2 + save_.ints[SAVEI_ROOM];
		}

		/// <summary>Idle garage cars that are worn.</summary>
		public int GetRepairCars()
		{
			int n = 0;
			for (int i = 0; i < garage_.Length; i++)
			{
				// Empty slots are skipped. Only state 0 cars count, and a car is worn when its
				// durability is below GetStatus(3), the value StartDevelopCar fills it to.
				if (garage_[i] != null && garage_[i].state_ == 0 && garage_[i].durability_ < garage_[i].GetStatus(3))
				{
					n++;
				}
			}
			return n;
		}

		/// <summary>The group that has car, or -1.</summary>
		public int GetCarGroup(game.Car car)
		{
			for (int i = 0; i < groups_.Length; i++)
			{
				// Compared by reference. The first group found wins.
				if (groups_[i].car_ == car)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>The group tuning car body carId, or -1.</summary>
		public int GetTuneCarGroup(int carId)
		{
			for (int i = 0; i < groups_.Length; i++)
			{
				// Matches by model id, not by Car instance.
				if (groups_[i].mecWork_ == game.Group.MECWORK_TUNECAR && groups_[i].mecCar_ == carId)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>The group tuning part partsId, or -1.</summary>
		public int GetTunePartsGroup(int partsId)
		{
			for (int i = 0; i < groups_.Length; i++)
			{
				if (groups_[i].mecWork_ == game.Group.MECWORK_TUNEPARTS && groups_[i].mecParts_ == partsId)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Signs the sponsor: it joins sponsors_ and becomes contracted (state 2), and counts as won
		/// (sponsorPoint_) for each driver of the team's groups.
		/// </summary>
		public void SponsorContract(data.SponsorData sd)
		{
			// No duplicate check: calling twice for one sponsor adds its id twice.
			sponsors_.AddElement(new java.lang.JInteger(sd.id_));
			sd.ChangeState(2);
			for (int i = 0; i < groups_.Length; i++)
			{
				// Each group with a driver raises that driver's count by one.
				if (groups_[i].driver_ != -1)
				{
					characters_[groups_[i].driver_].sponsorPoint_++;
				}
			}
		}

		/// <summary>Ends the sponsor's contract: it leaves sponsors_ and is a candidate again (state 1).</summary>
		public void SponsorCancel(data.SponsorData sd)
		{
			// Walks backwards so removals do not skip entries, and removes every copy of the id.
			for (int i = sponsors_.Size() - 1; i >= 0; i--)
			{
				if (((java.lang.JInteger)sponsors_.ElementAt(i)).IntValue() == sd.id_)
				{
					sponsors_.RemoveElementAt(i);
				}
			}
			sd.ChangeState(1);
		}

		/// <summary>
		/// Rebuilds the room's figures of group groupId and of the garage after a change of members,
		/// cars or work: every team member and garage car gets its Human in allHumans_ and
		/// humans_ (those that left lose theirs), and objects_ gets one int[GOBJP_END] record per
		/// figure of that group (GOBJP_LAYER = group) and of the garage row (layer -1): the
		/// driver, the mechanics (at work or idle), the group's car, and the other garage cars on
		/// their stands (GOBJP_ID the character, or the garage slot of a car).
		/// </summary>
		public void ResetRoomObjects(int groupId)
		{
			bool added = false;
			for (int i = allHumans_.Size() - 1; i >= 0; i--)
			{
				game.Human h = (game.Human)allHumans_.ElementAt(i);
				// Characters go when they belong to no group, and cars when they are no longer in
				// the garage. For example, a mechanic just laid off loses his figure here.
				if (h.type_ == 0 ? characters_[h.characterIndex_].GetGroup() == -1 : SearchGarage(h.car_) == -1)
				{
					allHumans_.RemoveElementAt(i);
					// The same Human also leaves its type's list in humans_.
					for (int j = humans_[h.type_].Size() - 1; j >= 0; j--)
					{
						if (humans_[h.type_].ElementAt(j) == h)
						{
							humans_[h.type_].RemoveElementAt(j);
						}
					}
				}
			}
			// Figures are added for every group's members, not only for groupId.
			for (int i = 0; i < groups_.Length; i++)
			{
				game.Group g = groups_[i];
				if (g.driver_ != -1)
				{
					added |= AddRoomHuman(g.driver_);
				}
				for (int j = 0; j < g.mechanic_.Size(); j++)
				{
					added |= AddRoomHuman(((java.lang.JInteger)g.mechanic_.ElementAt(j)).IntValue());
				}
			}
			for (int i = 0; i < garage_.Length; i++)
			{
				if (garage_[i] != null && SearchCar(garage_[i]) == null)
				{
					// A garage car's figure carries 1000 + its model and takes the car's own
					// colour, not the team's.
					game.Human h = new game.Human(1, 1000 + garage_[i].base_);
					h.car_ = garage_[i];
					h.color_ = garage_[i].color_;
					allHumans_.AddElement(h);
					humans_[1].AddElement(h);
					added = true;
				}
			}
			// Only records of this group and of the garage row are dropped, so other groups keep
			// theirs. Calling this for every group does not duplicate the garage row, since each
			// call drops it first.
			for (int i = objects_.Size() - 1; i >= 0; i--)
			{
				int layer = ((int[])objects_.ElementAt(i))[GOBJP_LAYER];
				if (layer == groupId || layer == -1)
				{
					objects_.RemoveElementAt(i);
				}
			}
			game.Group group = groups_[groupId];
			// Positions below are offsets from this group's bay.
			int left = form.RoomForm.GetBayLeft(groupId);
			if (group.driver_ != -1)
			{
				AddRoomObject(GOBJTYPE_HUMAN, group.driver_, RESBODY_STAND, 0, left + 20, 112, groupId);
			}
			for (int j = 0; j < group.mechanic_.Size(); j++)
			{
				// Mechanics stand 20 pixels apart from bay + 36, for example the second one at bay
				// + 56. They take the idle pose with no work and the tuning pose otherwise.
				AddRoomObject(GOBJTYPE_HUMAN, ((java.lang.JInteger)group.mechanic_.ElementAt(j)).IntValue(),
					group.mecWork_ == game.Group.MECWORK_NOTHING ? RESBODY_W_STAND : RESBODY_W_TUNE, 0, left + 36 + j * 20, 130, groupId);
			}
			if (group.car_ != null)
			{
				AddRoomObject(GOBJTYPE_VEHICLE, SearchGarage(group.car_), 0, 2, left + 70, 96, groupId);
			}
			for (int i = 0; i < garage_.Length; i++)
			{
				if (garage_[i] != null && GetCarGroup(garage_[i]) == -1)
				{
					AddRoomObject(GOBJTYPE_VEHICLE, i, 0, 2, form.RoomForm.GetStandLeft(i) + 22, 190, -1);
				}
			}
			// Figures are drawn back to front.
			for (int i = 1; i < objects_.Size(); i++)
			{
				// Insertion sort on depth (the y). Equal depths keep their order, so the car (96),
				// driver (112), mechanics (130) and stand cars (190) draw in that order.
				for (int j = i; j > 0 && ((int[])objects_.ElementAt(j - 1))[GOBJP_DEPTH] > ((int[])objects_.ElementAt(j))[GOBJP_DEPTH]; j--)
				{
					object o = objects_.ElementAt(j);
					objects_.SetElementAt(objects_.ElementAt(j - 1), j);
					objects_.SetElementAt(o, j - 1);
				}
			}
			// Colour images are reloaded only when a figure was added. Removals alone keep the
			// images already made.
			if (added)
			{
				Vector keep = new Vector();
				// The keep list is every character and car model in the team colour plus every
				// figure now in the room.
				AddRoomDefaultResource(keep);
				for (int i = 0; i < allHumans_.Size(); i++)
				{
					keep.AddElement(allHumans_.ElementAt(i));
				}
				UpdateResource(keep);
			}
		}

		// Gives team member chara a room figure in the team colour unless it has one; true if added.
		private bool AddRoomHuman(int chara)
		{
			// A character already shown is left alone, so calling this for every member adds
			// nothing twice.
			if (SearchHuman(chara) != null)
			{
				return false;
			}
			game.Human h = new game.Human(0, chara);
			h.color_ = teamData_[0].color_;
			allHumans_.AddElement(h);
			humans_[0].AddElement(h);
			return true;
		}

		// One record of objects_, its depth its floor line; the figure's Human stands there too.
		private void AddRoomObject(int type, int id, int seb, int frame, int x, int y, int layer)
		{
			// The depth field is set to y, so a figure lower on screen draws later.
			objects_.AddElement(new int[] { type, id, y, seb, frame, x, y, 0, layer });
			// Vehicles are found through the car in garage slot id, so that slot must not be
			// empty. The figure's Human is moved to the same x and y.
			game.Human h = type == GOBJTYPE_HUMAN ? SearchHuman(id) : SearchCar(garage_[id]);
			if (h != null)
			{
				h.x_ = x;
				h.y_ = y;
			}
		}

		/// <summary>
		/// Adds to keep, before UpdateResource, what the room's screens draw in the team colour
		/// besides the room's own figures: every character (the secretary at her desk, the talks and
		/// the staff lists) and every car model (the car lists).
		/// </summary>
		public void AddRoomDefaultResource(Vector keep)
		{
			for (int i = 0; i < characters_.Length; i++)
			{
				// These Humans only tell UpdateResource what to keep. They are not added to
				// allHumans_ or the room.
				game.Human h = new game.Human(0, i);
				h.color_ = teamData_[0].color_;
				keep.AddElement(h);
			}
			for (int i = 0; i < carData_.Length; i++)
			{
				game.Human h = new game.Human(1, 1000 + i);
				h.color_ = teamData_[0].color_;
				keep.AddElement(h);
			}
		}

		/// <summary>Takes the car in garage slot slot out of the garage, its groups and the room.</summary>
		public void RemoveGarageCar(int slot)
		{
			game.Car car = garage_[slot];
			// Every group holding the car, as its repair car or as its own car, lets go of it
			// before the slot is emptied.
			for (int i = 0; i < groups_.Length; i++)
			{
				if (groups_[i].repair_ == car)
				{
					groups_[i].repair_ = null;
				}
				if (groups_[i].car_ == car)
				{
					groups_[i].SetCar(null);
				}
			}
			garage_[slot] = null;
			// Every group is rebuilt, because the garage row (layer -1) and any group that had the
			// car change.
			for (int i = 0; i < groups_.Length; i++)
			{
				ResetRoomObjects(i);
			}
		}

		/// <summary>
		/// Starts building car body carDataId with drive driveDataId in garage slot garageSlot: a new
		/// machine (state 1) whose grown status starts at 0 and the others at the design values,
		/// built by group group over two weeks of frames (the room runs the work, RoomForm.UpdateTime).
		/// Its id_ is the next of save_.ints[SAVEI_DEVCAR_COUNT].
		/// </summary>
		public void StartDevelopCar(int garageSlot, int group, int carDataId, int driveDataId)
		{
			data.CarData cd = carData_[carDataId];
			game.Car car = new game.Car(carDataId);
			car.drive_ = driveDataId;
			// Starts from the counter and takes the largest id_ in the garage. For example,
			// counter 4 with garage ids 3 and 6 gives id 7, which is also stored back as the
			// counter.
			int id = save_.ints[SAVEI_DEVCAR_COUNT];
			for (int i = 0; i < garage_.Length; i++)
			{
				if (garage_[i] != null)
				{
					id = ClampMin(id, garage_[i].id_);
				}
			}
			car.id_ = save_.ints[SAVEI_DEVCAR_COUNT] = id + 1;
			car.name_ = cd.name_;
			car.color_ = teamData_[0].color_;
			for (int i = 0; i < car.status_.Length; i++)
			{
				// Statuses flagged FLAG_GROW start at 0, and the rest take the design value for
				// this drive.
				car.status_[i] = BitUtil.Check(data.CarData.STATUSFLAG[i], data.CarData.FLAG_GROW) ? 0 : cd.GetStatus(driveDataId, i);
			}
			// Starts at full durability, so GetRepairCars does not count it.
			car.durability_ = car.GetStatus(3);
			car.ChangeState(1);
			garage_[garageSlot] = car;
			// 86400 * 2 / 432 = 400 frames of work.
			StartDevelop(groups_[group], car, game.Group.MECWORK_DEVCAR, TIME_WEEK * 2 / FRAME_TIME);
			groups_[group].CreateCarDevelopTask();
		}

		/// <summary>
		/// Starts developing the parts fitted to the car in garage slot garageSlot and not yet done
		/// (PARTS_DONE 0): group group works a week of frames per part; the car is in state 2 meanwhile.
		/// </summary>
		public void StartDevelopParts(int garageSlot, int group)
		{
			game.Car car = garage_[garageSlot];
			int n = 0;
			for (int i = 0; i < car.parts_.Length; i++)
			{
				// Counts fitted parts (PARTS_ID not -1) not yet developed (PARTS_DONE 0).
				if (car.parts_[i][game.Car.PARTS_ID] != -1 && car.parts_[i][game.Car.PARTS_DONE] == 0)
				{
					n++;
				}
			}
			// Nothing new fitted: no work (the schedule divides by the part count).
			if (n == 0)
			{
				return;
			}
			car.ChangeState(2);
			// Each part adds 200 frames, so 3 parts give 3 * 86400 / 432 = 600.
			StartDevelop(groups_[group], car, game.Group.MECWORK_DEVPARTS, n * TIME_WEEK / FRAME_TIME);
			groups_[group].CreatePartsDevelopTask();
		}

		// Gives car to group (taking it from the group that had it) and starts work there; the
		// step counts of the development comments (events 167-169) start again.
		private void StartDevelop(game.Group group, game.Car car, int work, int time)
		{
			int old = GetCarGroup(car);
			// Only a different group loses the car. If the same group starts new work, this step
			// is skipped.
			if (old != -1 && old != group.id_)
			{
				// A group repairing this car stops that work before it loses the car.
				if (groups_[old].mecWork_ == game.Group.MECWORK_REPAIR)
				{
					groups_[old].ResetWork();
				}
				groups_[old].repair_ = null;
				groups_[old].SetCar(null);
				// That group's figures are rebuilt at once, because its car leaves its bay.
				ResetRoomObjects(old);
			}
			group.SetCar(car);
			save_.ints[SAVEI_DEV_FAILED_COMMENT] = 0;
			save_.ints[SAVEI_DEV_SUCCEED_COMMENT] = 0;
			group.SetMechanicWork(work, time);
		}

		/// <summary>
		/// The driver's comment before a race (args: driver, circuit, entry): the aura explanation
		/// the first time a driver with an aura races, then one of: the final of a grand prix led
		/// or chased in second place, the start of a grand prix, a tired driver (stamina under 30,
		/// under 60), or how the car suits the road (compatibility under 70, under 90, over 110).
		/// </summary>
		public void ExecRaceEstimationEvent(data.EntryData ed, data.CircuitData cd, game.Car car, game.Group group)
		{
			data.Character driver = characters_[group.driver_];
			// Set before any event runs, so the driver is the one speaking.
			save_.ints[SAVEI_TALK_CHARA] = group.driver_;
			// Tab-separated, so the event text gets <0> driver, <1> circuit and <2> entry.
			string args = driver.name_ + "\t" + cd.name_ + "\t" + ed.name_;
			// The aura explanation runs in addition to the message below, only until
			// CheckAlreadyEvent reports it has run.
			if (driver.auraLevel_ != -1 && !CheckAlreadyEvent(EVENT_AURA_EXPL))
			{
				ExecEvent(EVENT_AURA_EXPL, args);
			}
			// Status 11 + road_ is the car's compatibility with this circuit's road type.
			int compati = car.GetStatus(11 + cd.road_);
			// For example, 70 gives BAD_ROAD, 110 gives NORMAL and 111 gives GOOD_ROAD.
			int id = compati < 70 ? EVENT_RACEMSG_VERYBAD_ROAD : compati < 90 ? EVENT_RACEMSG_BAD_ROAD : compati > 110 ? EVENT_RACEMSG_GOOD_ROAD : EVENT_RACEMSG_NORMAL;
			// Tiredness overrides the road message. For example, stamina 45 gives LITTLE1 and 25
			// gives LITTLE2.
			if (driver.stamina_ < 60)
			{
				id = driver.stamina_ < 30 ? EVENT_RACEMSG_STAMINA_LITTLE2 : EVENT_RACEMSG_STAMINA_LITTLE1;
			}
			// A grand prix's first race (type_ 1, nextCircuit_ 0) overrides both of the above.
			if (ed.type_ == 1 && ed.nextCircuit_ == 0)
			{
				id = EVENT_RACEMSG_GPSTART;
			}
			else if (ed.type_ == 1 && ed.nextCircuit_ == ed.circuits_.Length - 1)
			{
				// The standings rows are sorted by points; the player's team is team 0.
				if (ed.record_.temas_[0][0] == 0)
				{
					id = EVENT_RACEMSG_GPFINAL_1ST;
				}
				else if (ed.record_.temas_.Length > 1 && ed.record_.temas_[1][0] == 0)
				{
					id = EVENT_RACEMSG_GPFINAL_2ND;
				}
			}
			// Exactly one race message runs, after any aura explanation.
			ExecEvent(id, args);
		}

		/// <summary>
		/// Enlarges the room one level (save_.ints[SAVEI_ROOM]): one garage slot more, the second
		/// group from level 1; GetMechanicMax grows with the level.
		/// </summary>
		public void RoomLevelUp()
		{
			save_.ints[SAVEI_ROOM]++;
			// One more empty slot at the end, with existing cars kept in their slots.
			game.Car[] garage = new game.Car[garage_.Length + 1];
			java.lang.JSystem.Arraycopy(garage_, 0, garage, 0, garage_.Length);
			garage_ = garage;
			// Groups grow only while there are fewer than Group.HEADNAME.Length, and the new
			// group's id is its index.
			if (groups_.Length < game.Group.HEADNAME.Length)
			{
				game.Group[] groups = new game.Group[groups_.Length + 1];
				java.lang.JSystem.Arraycopy(groups_, 0, groups, 0, groups_.Length);
				groups[groups_.Length] = new game.Group(groups_.Length);
				groups_ = groups;
			}
			// Every group and the garage row are rebuilt, so the new slot and group appear in the
			// room.
			for (int i = 0; i < groups_.Length; i++)
			{
				ResetRoomObjects(i);
			}
		}

		/// <summary>The largest room: two groups and FIRST_GARAGE + 2 garage slots.</summary>
		public int GetRoomLevelMax()
		{
			return 2;
		}
	}
}

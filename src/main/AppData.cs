namespace main
{
	using Image = bririlin.unity.ui.Image;
	using Canvas = bririlin.unity.ui.Canvas;
	using Graphics = bririlin.unity.ui.Graphics;
	using ByteImage = ext.lib.ByteImage;
    using Property = bririlin.unity.util.Property;
    using Vector = java.util.Vector;
    using BaseData = data.BaseData;

	public partial class AppData
	{
		
		public const int APPLI_VERSION = 220;
		
		public const int REGIST_WAIT = 30;
		
		private static AppData instance_;
		
		private static Canvas canvas_;
		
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
		
		public static string[] strDatFileName_;
		
		public static int[] dateFileHead_;
		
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
		
		public const int RS_SYSTEM = 0;
		
		public const int RS_RESOURCE = 1;
		
		public const int RSSYS_SYSSAVE = 0;
		
		public const int RSSYS_SAVE1 = 1;
		
		public const int RSSYS_SAVE2 = 2;
		
		public const int RSSYS_AUTO1 = 3;
		
		public const int RSSYS_AUTO2 = 4;
		
		public const int RSSYS_XLS_DAT = 5;
		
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
		
		public static readonly string[][] RSFILENAMESS;
		
		public bririlin.unity.ui.ResourceManager resCom_;
		
		public bririlin.unity.ui.ResourceManager resTitle_;
		
		public bririlin.unity.ui.ResourceManager resBody_;
		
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

		public const int BODYPARAM_FIX = 0;
		
		public const int BODYPARAM_SPEED = 1;
		
		public const int BODYPARAM_DIRECT_BASE = 2;

		public const int BODYPARAM_HEIGHT = 3;

		public const int BODYPARAM_BODY = 4;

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
		
		public static readonly int[] BGM;
		
		public static readonly int[] SE;
		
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
		
		public static readonly string[] softLabels_;
		
		public const int SYSSAVEP_END = 0;
		
		public const int SYSSAVEI_VER = 0;
		
		public const int SYSSAVEI_FLAG = 1;
		
		public const int SYSSAVEI_DLCNT = 2;
		
		public const int SYSSAVEI_BGM_LEVEL = 3;
		
		public const int SYSSAVEI_SE_LEVEL = 4;
		
		public const int SYSSAVEI_REGIST_WAIT = 5;
		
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
		
		public const int SYSSAVEL_HIGHSCORE = 0;
		
		public const int SYSSAVEL_NET_HIGHSCORE = 1;
		
		public const int SYSSAVEL_MONEY_HIGHSCORE = 2;
		
		public const int SYSSAVEL_MONEY_NET_HIGHSCORE = 3;
		
		public const int SYSSAVEL_END = 4;
		
		public const int SYSSAVE_FLAG_RES_DOWNLOADED = 1;
		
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
		
		public static readonly Property[] defSysSaveP_;
		
		public static readonly int[] defSysSaveI_;
		
		public static readonly long[] defSysSaveL_;
		
		public static readonly string[] defSysSaveS_;
		
		public static readonly byte[][] defSysSaveB_;
		
		public Property sysSave_;
		
		public static readonly Property[] defSaveP_;
		
		public static readonly int[] defSaveI_;
		
		public static readonly long[] defSaveL_;
		
		public static readonly string[] defSaveS_;
		
		public static readonly byte[][] defSaveB_;
		
		public Property save_;
		
		public const int SAVEP_EVENT_NUM = 0;
		
		public const int SAVEP_END = 1;
		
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

		public const int SAVEI_ROOM = 16;

		public const int SAVEI_RACE_RESULT = 17;

		public const int SAVEI_GROUP_INFO_MENU = 18;
		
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
		
		public const int SAVEI_SPONSOR_SPACE = 34;
		
		public const int SAVEI_FAILED_SETUP = 35;
		
		public const int SAVEI_RACE_RESEARCH_DATA = 36;
		
		public const int SAVEI_CATEGORY_RANK = 37;
		
		public const int SAVEI_TRAINING_COUNT = 38;
		
		public const int SAVEI_TRAINING_NORMAL_COUNT = 39;
		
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
		
		public Vector popupScriptBuffer_;
		
		public const int FLAG_GRANDPRIX = 1;
		
		public const int FLAG_SPONSOR = 2;
		
		public const int FLAG_LABORATORY = 8;
		
		public const int FLAG_MECHANIC = 16;
		
		public const int FLAG_PAINT = 32;
		
		public const int SAVEL_MONEY = 0;
		
		public const int SAVEL_SEED = 1;
		
		public const int SAVEL_PRIZE = 2;
		
		public const int SAVEL_END = 3;
		
		public const int SAVES_NAME = 0;
		
		public const int SAVES_END = 1;
		
		public static string[] talks_;
		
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
		
		public const int FRAME_TIME = 432;
		
		public const int ENDING_YEAR = 13;
		
		public const int MORNING_HOUR = 5;
		
		public const int NIGHT_HOUR = 21;
		
		public const int TIME_MINUTE = 60;
		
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

		public java.util.Vector[] humans_;

		public bririlin.unity.ui.Image mapImage_;

		public byte[][] mapImageSource_;

		public const int MAPINFO_SCALE = 0;

		public const int MAPINFO_U = 1;

		public const int MAPINFO_V = 2;

		public const int MAPINFO_W = 3;

		public const int MAPINFO_H = 4;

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
		
		public data.EventData[] eventData_;
		
		public int[] eventNum_;
		
		public java.util.Vector delayEvents_;
		
		public data.EventData[] updateEventData_;
		
		public string[] eventMsgs_;
		
		public const int EVENT_NEWGAME = 100;
		
		public const int EVENT_ED_START = EVENT_NEWGAME + 1;
		
		public const int EVENT_ED_HIGHSCORE = EVENT_ED_START + 1;
		
		public const int EVENT_ED_LOWSCORE = EVENT_ED_HIGHSCORE + 1;
		
		public const int EVENT_ED_FIN = EVENT_ED_LOWSCORE + 3;
		
		public const int EVENT_SECRET_MONEY1 = EVENT_ED_HIGHSCORE + 2;
		
		public const int EVENT_RACE_READY = EVENT_SECRET_MONEY1 + 1;
		
		public const int EVENT_DEPARTURE_RACE = EVENT_RACE_READY + 1;
		
		public const int EVENT_EMPLOY_FULL = EVENT_DEPARTURE_RACE + 2;
		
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
		
		public const int EVENT_DEVCAR_EXPL1_2CAR = 209;
		
		public const int EVENT_DEVCAR_EXPL2 = EVENT_DEVCAR_EXPL1_1CAR + 1;
		
		public const int EVENT_DEVCAR_EXPL3 = EVENT_DEVCAR_EXPL2 + 1;
		
		public const int EVENT_DEVCAR_START_EXPL = EVENT_DEVCAR_EXPL3 + 1;
		
		public const int EVENT_RACE_ENTRY_LEAD = EVENT_DEVCAR_START_EXPL + 3;
		
		public const int EVENT_TRAINING_LEAD = EVENT_RACE_ENTRY_LEAD + 1;
		
		public const int EVENT_OFFERLIST_EXPL1 = EVENT_TRAINING_LEAD + 1;
		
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
		
		public data.Character[] characters_;
		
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
		
		public const int REPORTFLAG_IN = 1;
		
		public const int REPORTFLAG_OUT = 2;
		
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
		
		public static readonly string[] REPORTTEXT;

		public static readonly int[] REPORTFLAGS;
		
		public java.util.Vector strTable_;
		
		public static int COLOR_COMMAND_BG;

		public static int COLOR_COMMAND_TEXT;

		public static int COLOR_SELECT_BG;

		public static int COLOR_SELECT_TEXT;
		
		public const int FIRST_GARAGE = 2;
		
		public data.TeamData[] teamData_;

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
		
		public game.Car[] garage_;

		public const int ROAD_ONROAD = 0;

		public const int ROAD_OFFROAD = 1;

		public const int ROAD_FROZEN = 2;

		public const int ROAD_END = 3;

		public static readonly string[] ROADNAME;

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
		
		
		public java.util.Vector sponsors_;
		
		public int checkScriptWait_;

		public int[] checkScriptIndex_;

		public BaseData[][] checkScriptData_;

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
		
		public int[][] takeCars_;
		
		public int[][] takeParts_;

		public int[][] takeCharas_;
		
		public int saveLine_;
		
		private static java.util.JRandom random;
		
		public string scriptArgStrings_;
		
		public int[] scriptArgInts_;
		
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
		
		public java.util.Vector updateResourceHumans_;

		public static readonly string[] RANKS;
		
		private static int[] touchCommand_;
		
		private static int[] comMargin_;
		
		private static bool useMarginFlag_;
		
		private static int[] commandArea_;
		
		public static bool enableTouchMargin;
		
		private Image imgTemporary_;

		private Graphics graTemporary_;

		private Graphics bakTemporary_;
	}
}

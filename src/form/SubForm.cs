/*
 * Runs a family of small game screens in one form class, choosing behaviour by the integer type_:
 * talks, dialogs, menus, event pictures, news, waits, the end score, settings, line-ups and many
 * list screens. The static Make* factories build talk, dialog, event, news and wait forms and fill
 * the fields those types draw from. For other types, the creator assigns inputs such as arg1_,
 * list1_, qlist1_ or human_ before Init reads them. Init builds each type's data into shared
 * scratch fields (menus_, list1_..list5_, qlist1_, ary1_, value1_..value3_), and for some types it
 * also changes game state: tune-up and level-up status gains, setup drive bonuses and save
 * counters. DrawCommonWindows dispatches on type_ to the Draw helpers, which read that prepared
 * state, and passes every type it does not handle to DrawEntryWindow.
 */
using System;


using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using data;
using main;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		// Sub-form types 42..80 (0..41 are used as plain numbers).
		public const int TYPE_LEVELUP = 42;
		public const int TYPE_GROUPINFO = 43;
		public const int TYPE_MACINE_MENU = 44;
		public const int TYPE_TALENT_MENU = 45;
		public const int TYPE_RESEARCH_GROUP = 46;
		public const int TYPE_DEVCAR_GROUP = 47;
		public const int TYPE_TUNEUP_GROUP = 48;
		public const int TYPE_EMPROY_GROUP = 49;
		public const int TYPE_DEVPARTS_GROUP = 50;
		public const int TYPE_RACE_GROUP = 51;
		public const int TYPE_RACE_MACHINE = 52;
		public const int TYPE_REPAIR_CAR = 53;
		public const int TYPE_GARAGE = 54;
		public const int TYPE_SCRAP = 55;
		public const int TYPE_SALE_CAR = 56;
		public const int TYPE_MEMBERLIST = 57;
		public const int TYPE_MEMBER = 58;
		public const int TYPE_LAYOFF = 59;
		public const int TYPE_OFFERLIST = 60;
		public const int TYPE_OFFER = 61;
		public const int TYPE_RECONTRACT = 62;
		public const int TYPE_ENTRY_MENU = 63;
		public const int TYPE_REPORT = 64;
		public const int TYPE_SETUP = 65;
		public const int TYPE_SPONSOR_PAY = 66;
		public const int TYPE_PARTS_EQUIP = 67;
		public const int TYPE_DEVELOPED_MACHINE = 68;
		public const int TYPE_DEVELOPED_PARTS = 69;
		public const int TYPE_TUNEUPD_PARTS = 70;
		public const int TYPE_TUNEUPD_MACHINE = 71;
		public const int TYPE_LEVELUP_MACHINE_PARTS = 72;
		public const int TYPE_ANALYSIS = 73;
		public const int TYPE_PAINT = 74;
		public const int TYPE_SPONSOR_INTRODUCTION = 75;
		public const int TYPE_GETITEM = 76;
		public const int TYPE_MEMBER_MENU = 77;
		public const int TYPE_TAKECARS = 78;
		public const int TYPE_TAKEPARTS = 79;
		public const int TYPE_TAKEWINDOW = 80;

		/// <summary>Menu id of 棄権 (retire) in the race menu.</summary>
		public const int MENU_RETIRE = 30;

		/// <summary>
		/// Button string for MakeDialog: InitDialog splits it at the tab, so result_ 0 means the
		/// first button and 1 the second.
		/// </summary>
		public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";

		/// <summary>Menu labels by menu id (menus_[i][0]).</summary>
		public static readonly string[] MENU_STR = new string[]{
			"ｼｽﾃﾑ", "セーブ", "設定", "ﾍﾙﾌﾟ", "ﾊｲｽｺｱ", "終了", "続きから", "はじめから", "削除", "タイトルへ",
			"", "研究", "情報", "", "", "予定", "GP順位", "ｽﾎﾟﾝｻｰ", "エントリー", "マシン",
			"人材", "", "新車開発", "パーツ改良", "", "人材募集", "ガレージ", "", "解雇", "配属",
			"棄権", "収支情報", "ﾁｰﾑ情報", "車種改良", "", "", "ﾚﾍﾞﾙｱｯﾌﾟ", "訓練", "ﾒﾝﾊﾞｰﾘｽﾄ", "ｸﾞﾗﾝﾌﾟﾘ",
			"草ﾚｰｽ", "改良"};

		// Rows of the settings screen; set by Init of type 9 for the language (-1 = no such row).
		public static int CONFIG_QUALITY = -1;
		public static int CONFIG_SPEED = -1;
		public static int CONFIG_BGM = -1;
		public static int CONFIG_SE = -1;
		/// <summary>
		/// Only the English branch of Init for type 9 assigns this row, so elsewhere it keeps its
		/// current value, which is -1 unless it was set earlier.
		/// </summary>
		public static int CONFIG_CURRENCY = -1;
		public static int CONFIG_ORIENTATION = -1;
		public static int CONFIG_CHANGE_SPEED = -1;
		/// <summary>
		/// CONFIG_NAMES, CONFIG_VALUE_NAMES, CONFIG_VALUES, CONFIG_VALUE_REVERSE and
		/// CONFIG_VALUE_MAX are parallel arrays indexed by the row numbers above, and Init for type
		/// 9 replaces all of them together. The BGM and SE rows have no value names and a maximum
		/// of 6, while the other rows have two named values.
		/// </summary>
		public static string[] CONFIG_NAMES;
		public static string[][] CONFIG_VALUE_NAMES;
		/// <summary>Touch kinds of the rows, served by MyFormBase.Get/SetTouchValue.</summary>
		public static int[] CONFIG_VALUES;
		public static bool[] CONFIG_VALUE_REVERSE;
		public static int[] CONFIG_VALUE_MAX;

		// End-of-game score (type 14), per item: points = count * POINT_MUL / 100, count-up step
		// per frame, last item + 1 of page 0 and 1, item texts.
		public static readonly long[] POINT_MUL = new long[]{10, 100, 100000, 300000, 100, 50000, 30000, 10000, 50000, 10, 100};
		public static readonly long[] POINT_ADD = new long[]{1000, 50, 500, 1000, 1000, 500, 300, 100, 500, 500, 2000};
		/// <summary>
		/// Page 0 shows items 0 to 4 and page 1 shows items 5 to 10. The last item of each page (4,
		/// the subtotal, and 10, the total) is drawn in red from POINT_STR instead of as a normal
		/// row.
		/// </summary>
		public static readonly int[] POINT_PAGE = new int[]{5, 11};
		public static string[] POINT_STR;

		/// <summary>
		/// Per type: left and right soft label (AppData.softLabels_ index), unused, 1 = menu.
		/// </summary>
		private static readonly int[][] configData_ = MakeConfigData();

		/// <summary>
		/// Every type starts as {0, 3, 0, 0}, and the listed groups and single types then override
		/// parts of their rows. Because the type 20 row is replaced whole, its right label is 18
		/// even though no earlier list touched it.
		/// </summary>
		private static int[][] MakeConfigData()
		{
			// The table has TYPE_TAKEWINDOW + 1 = 81 rows, so any type from 0 to 80 indexes it
			// directly.
			int[][] c = new int[TYPE_TAKEWINDOW + 1][];
			for (int i = 0; i < c.Length; i++)
			{
				c[i] = new int[]{0, 3, 0, 0};
			}
			// These types show no right soft label; the left one is already 0 from the default
			// row.
			foreach (int t in new int[]{0, 8, 13, 14, TYPE_LEVELUP, TYPE_RECONTRACT, TYPE_DEVELOPED_MACHINE, TYPE_DEVELOPED_PARTS, TYPE_TUNEUPD_PARTS, TYPE_TUNEUPD_MACHINE, TYPE_LEVELUP_MACHINE_PARTS, TYPE_ANALYSIS, TYPE_GETITEM})
			{
				c[t][1] = 0;
			}
			// These are the types that DrawCommonWindows treats as menus through IsMenu, so their
			// fourth column is set to 1.
			foreach (int t in new int[]{2, 4, 5, 6, 7, 17, TYPE_MACINE_MENU, TYPE_TALENT_MENU, TYPE_ENTRY_MENU, TYPE_MEMBER_MENU})
			{
				c[t][3] = 1;
			}
			// Per-type left labels follow. Type 39 and type 40 share label 14, and the three car
			// and part pick screens share label 13.
			c[2][0] = 7;
			c[4][0] = 11;
			c[20] = new int[]{17, 18, 0, 0};
			c[38][0] = 1;
			c[39][0] = c[40][0] = 14;
			c[TYPE_REPAIR_CAR][0] = c[TYPE_TAKECARS][0] = c[TYPE_TAKEPARTS][0] = 13;
			c[TYPE_SETUP][1] = 19;
			return c;
		}

		public int type_;
		public int x_;
		public int y_;
		public int select_;
		public int page_;
		public int scrollValue_;
		/// <summary>
		/// Counts frames while the form is active. Init resets it, and DrawEvent shows the continue
		/// mark once it reaches 17.
		/// </summary>
		private int frame_;
		private int frame2_;
		private int mode_;
		private int pagesNum_;
		private int saveState_;
		private int textIdx_;
		/// <summary>
		/// Next talk index read from the talk data; it stays -1 for talks built from plain text,
		/// where -1 ends the talk.
		/// </summary>
		private int nextIndex_ = -1;
		private int inputFig_;
		private int loopCounter_;
		/// <summary>
		/// Init resets this to -1 on every run; only TYPE_GETITEM sets it, to 5.
		/// </summary>
		private int jingle_ = -1;

		/// <summary>The answer: the chosen index, -1 when cancelled.</summary>
		public int result_ = -1;
		/// <summary>
		/// value1_..value3_, arg1_..arg3_, list1_..list5_, qlist1_, qlist2_ and ary1_..ary3_ are
		/// scratch slots whose meaning depends on type_. arg1_ is an entry index for type 19, a
		/// garage index for TYPE_PAINT and TYPE_ANALYSIS, a circuit index for TYPE_SETUP and a
		/// group index for the developed screens. value1_ is a frame count for type 13 and a group
		/// index for types 34 and TYPE_GROUPINFO.
		/// </summary>
		public int value1_;
		public int value2_;
		public int value3_;
		public int arg1_;
		public int arg2_;
		public int arg3_;
		public int dialogId_;
		public int garage_;
		public int[] list1_;
		public int[] list2_;
		public int[] list3_;
		public int[] list4_;
		public int[] list5_;
		public int[][] qlist1_;
		public int[][] qlist2_;
		public Vector ary1_;
		public Vector ary2_;
		public Vector ary3_;
		private int[][] menus_;
		private string[] selectButtons_;
		private TextLayout textLay_;
		private string[] textAry_;
		private string talkArg_;
		public int humanCharaIndex_;
		public string text_;
		public data.Character chara_;
		public game.Human human_;
		public data.ItemData itemData_;
		public data.PartsData partsData_;
		public data.CarData carData_;
		public Image[] imgCircuits_;
		public bool refImgCircuits_;
		private ResourceManager[] resEvents_;
		private int[] eventIds_;
		private int[] eventAnim_;
		/// <summary>Frames to skip before this form handles input again.</summary>
		public int wait_;
		/// <summary>Wait form (type 13): 1 blacks out the screen while waiting.</summary>
		public int waitArg_;
		/// <summary>Script run when this form finishes.</summary>
		public game.DelayEvent delayEvent_;
		/// <summary>Hides the form until it is updated (active) again.</summary>
		public bool untilActiveHide_;
		private system.form.KeyboardForm keybord_;
		private string[] edItems_;
		private long[] edPoints_;
		private long[] edEffectPoints_;
		private bool trainingBigBonus_;

		/// <summary>
		/// Only the type is set here; every other field keeps its default until a factory or Init
		/// fills it.
		/// </summary>
		public SubForm(int type) : base(AppData.FORMID_SUB)
		{
			type_ = type;
		}

		public SubForm(int type, int x, int y) : this(type)
		{
			x_ = x;
			y_ = y;
		}

		/// <summary>A message with one OK button.</summary>
		public static SubForm MakeDialog(string text)
		{
			return MakeDialog(text, "OK", 0);
		}

		public static SubForm MakeDialog(string text, string buttons)
		{
			return MakeDialog(text, buttons, 0);
		}

		/// <summary>A message with tab-separated buttons; result_ is the chosen button's index.</summary>
		public static SubForm MakeDialog(string text, string buttons, int select)
		{
			// Type 1 is the plain dialog. Type 11, the save message, reuses InitDialog with an
			// empty button string.
			SubForm f = new SubForm(1);
			f.InitDialog(text, buttons);
			// select is the button highlighted at first; result_ stays -1 until an answer is
			// given.
			f.select_ = select;
			return f;
		}

		private void InitDialog(string text, string buttons)
		{
			text_ = text;
			// Type 11 passes an empty string here, but DrawDialog returns before the button loop
			// for type 11, so that split is never drawn.
			selectButtons_ = StringUtil.Split(buttons, "\t");
		}

		/// <summary>
		/// Talk from AppData.talks_[talkIndex]: "character\tnext talk\tpage\tpage…" with &lt;n&gt; taken
		/// from args; character -1 is the one in save int 8 (else 0), next -1 ends the talk.
		/// </summary>
		public static SubForm MakeTalkForm(int talkIndex, string args)
		{
			AppData ad = AppData.GetInstance();
			string talk = AppData.talks_[talkIndex];
			if (args != null)
			{
				talk = ad.Replace(talk, args);
			}
			string[] d = StringUtil.Split(talk, "\t");
			// Field 0 is the speaker, field 1 the next talk and fields 2 onward the pages. For
			// example, "3\t-1\tHi\tBye" gives speaker 3, next -1 and the pages {"Hi", "Bye"}.
			int chara = JInteger.ParseInt(d[0]);
			// A speaker of -1 is taken from save int 8 only when a save exists; if that also holds
			// -1, or there is no save, character 0 speaks.
			if (chara == -1 && ad.save_ != null)
			{
				chara = ad.save_.ints[8];
			}
			// NewTalk reads pages[0], so the talk needs at least one page after the two header
			// fields.
			string[] pages = new string[d.Length - 2];
			JSystem.Arraycopy(d, 2, pages, 0, pages.Length);
			SubForm f = NewTalk(chara == -1 ? 0 : chara, pages);
			f.nextIndex_ = JInteger.ParseInt(d[1]);
			f.talkArg_ = args;
			return f;
		}

		/// <summary>Character charaIndex says text (tab-separated pages).</summary>
		public static SubForm MakeTalkForm(int charaIndex, string text, string args)
		{
			// The placeholders are replaced before the split, so each tab in the resulting text
			// starts a new page.
			SubForm f = NewTalk(charaIndex, StringUtil.Split(args != null ? AppData.GetInstance().Replace(text, args) : text, "\t"));
			f.talkArg_ = args;
			return f;
		}

		private static SubForm NewTalk(int charaIndex, string[] pages)
		{
			SubForm f = new SubForm(0);
			f.humanCharaIndex_ = charaIndex;
			f.textAry_ = pages;
			f.textLay_ = new TextLayout();
			// The 212 by 50 text area is drawn at (12, 174) by DrawTalk, inside the box that runs
			// from y 166 to 236.
			f.textLay_.SetSize(212f, 50f);
			f.textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			f.textLay_.SetText(f.textAry_[0]);
			return f;
		}

		/// <summary>
		/// Event pictures from one evtmsgs.txt entry: tab-separated pairs "picture (0-2)", "text",
		/// one page each; &lt;n&gt; taken from args.
		/// </summary>
		public static SubForm MakeEvent(string eventMsg, string args)
		{
			SubForm f = new SubForm(8);
			string[] d = StringUtil.Split(args != null ? AppData.GetInstance().Replace(eventMsg, args) : eventMsg, "\t");
			// Fields are read in pairs of event id and text, and d.Length / 2 drops an odd last
			// field. For example, "0\tA\t2\tB" gives eventIds_ {0, 2} and textAry_ {"A", "B"}.
			f.eventIds_ = new int[d.Length / 2];
			f.textAry_ = new string[d.Length / 2];
			for (int i = 0; i < f.eventIds_.Length; i++)
			{
				f.eventIds_[i] = JInteger.ParseInt(d[i * 2]);
				f.textAry_[i] = d[i * 2 + 1];
			}
			return f;
		}

		/// <summary>News issue newsId: one page per news.txt entry of that type (title and text).</summary>
		public static SubForm MakeNews(int newsId, string args)
		{
			AppData ad = AppData.GetInstance();
			SubForm f = new SubForm(12);
			Vector pages = new Vector();
			// Title and text of every matching news entry go into one vector in turn, so
			// textAry_[page * 2] is the title of a page and textAry_[page * 2 + 1] its body.
			for (int i = 0; i < ad.newsTypes_.Length; i++)
			{
				if (ad.newsTypes_[i] == newsId)
				{
					pages.AddElement(args != null ? ad.Replace(ad.newsTitles_[i], args) : ad.newsTitles_[i]);
					pages.AddElement(args != null ? ad.Replace(ad.newsTexts_[i], args) : ad.newsTexts_[i]);
				}
			}
			// One page per matching entry; three matches give six strings and pagesNum_ 3. No
			// match gives 0 pages.
			f.pagesNum_ = pages.Size() / 2;
			f.textAry_ = new string[pages.Size()];
			for (int i = 0; i < f.textAry_.Length; i++)
			{
				f.textAry_[i] = (string)pages.ElementAt(i);
			}
			return f;
		}

		/// <summary>Waits frames frames, then closes.</summary>
		public static SubForm MakeWait(int frames)
		{
			SubForm f = new SubForm(13);
			// value1_ holds the frame count for the wait; waitArg_ is left at 0, so the screen is
			// not blacked out unless the caller sets it.
			f.value1_ = frames;
			return f;
		}

		/// <summary>Touch value of a settings option: the row's kind and the value's low 16 bits.</summary>
		private int Tv(int kind, int value)
		{
			// Only the low 16 bits of value survive. For example, -1 becomes 0xFFFF and 65537
			// becomes 1, and both are then OR-ed into kind.
			return kind | (value & 0xFFFF);
		}

		/// <summary>Draws talks, dialogs, menus and the common windows; other types go on to DrawEntryWindow.</summary>
		private void DrawCommonWindows(Graphics g)
		{
			// A hidden form draws nothing, not even the window frame, until it becomes active
			// again.
			if (untilActiveHide_)
			{
				return;
			}
			if (type_ == 0)
			{
				DrawTalk(g);
			}
			else if (type_ == 1 || type_ == 11 || type_ == 16)
			{
				DrawDialog(g);
			}
			else if (IsMenu())
			{
				// Widths 71 (main menu, with icons), 51 (short menus), 118.
				DrawMenu(g, type_ == 2 ? 0 : (type_ == 5 || type_ == 17 ? 1 : 2));
			}
			else if (type_ == 8 || type_ == TYPE_GETITEM)
			{
				DrawEvent(g);
			}
			else if (type_ == 9)
			{
				DrawConfig(g);
			}
			else if (type_ == 10)
			{
				// textLay_ is built by Init for type 10 from manualTexts_[page_], and the page
				// count given to the window is the number of manual texts.
				int[] w = DrawWindow(g, 218, 186, "ﾍﾙﾌﾟ", 8, 8, 8, 80, WNDFLAG_BOX, page_, apdat_.manualTexts_.Length);
				textLay_.Draw(g, w[WNDRET_BOX_LEFT] + 8, w[WNDRET_BOX_TOP] + 8);
				surface.GameView.AddTouch(4);
			}
			else if (type_ == 12)
			{
				int[] w = DrawWindow(g, 218, 186, AppData.NEWS_NAME, 8, 24, 8, 80, WNDFLAG_BOX, page_, pagesNum_);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(textAry_[page_ * 2], 120, GetBoxHeaderY(w[WNDRET_BOX_TOP]), 2);
				TextLayout.Draw(g, textAry_[page_ * 2 + 1], w[WNDRET_BOX_LEFT] + 8, w[WNDRET_BOX_TOP] + 8, w[WNDRET_BOX_RIGHT] - w[WNDRET_BOX_LEFT] - 16, w[WNDRET_BOX_BOTTOM] - w[WNDRET_BOX_TOP] - 16, Graphics.GetColorOfRGB(30, 30, 30), 4, 0);
				surface.GameView.AddTouch(4);
			}
			else if (type_ == 13)
			{
				// Negating the origin puts the rectangle at the top-left of the game area whatever
				// translation the graphics has, so the whole view turns black.
				if (waitArg_ == 1)
				{
					g.SetColor(0);
					g.FillRect(-g.GetOriginX(), -g.GetOriginY(), view_.GetGameWidth(), view_.GetGameHeight());
				}
			}
			else if (type_ == 14)
			{
				DrawScore(g);
			}
			else if (type_ == 18)
			{
				DrawNewGame(g);
			}
			else if (type_ == 19)
			{
				DrawCircuit(g);
			}
			else if (type_ == 20)
			{
				DrawLineup(g);
			}
			else if (type_ == 21)
			{
				DrawStandings(g);
			}
			else if (type_ == TYPE_TAKEWINDOW)
			{
				DrawTakeWindow(g);
			}
			else
			{
				DrawEntryWindow(g);
			}
		}

		/// <summary>The speaker stands at the left above a text box at the bottom.</summary>
		private void DrawTalk(Graphics g)
		{
			// humanCharaIndex_ indexes characters_ directly, so the index given to the talk
			// factories must be a valid character.
			data.Character chara = apdat_.characters_[humanCharaIndex_];
			apdat_.DrawResident(g, 30, 166, 0, 0, chara.talk_);
			apdat_.DrawBox(g, 4, 166, 236, 236);
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString(chara.name_, 60, 150);
			textLay_.Draw(g, 12, 174);
			// The continue mark appears only once the text layout has finished showing its text
			// and the form is active.
			if (textLay_.IsEnd() && Active())
			{
				apdat_.resCom_.seb[4].Draw(g, 228, 230, apdat_.resCom_.img, -1);
			}
			surface.GameView.AddTouch(4);
		}

		/// <summary>A box sized to the message, with the buttons (none for the save screen) below.</summary>
		private void DrawDialog(Graphics g)
		{
			string[] lines = StringUtil.Split(text_, "\n");
			Font font = g.GetFont(null);
			// Width starts at 140 and grows to the widest line plus 24, which leaves 12 on each
			// side. The box is centred on (120, 120).
			int w = 140;
			for (int i = 0; i < lines.Length; i++)
			{
				w = Math.Max(w, font.StringWidth(lines[i]) + 24);
			}
			// Each line takes 16 pixels, plus 16 for the save screen (no buttons) or 44 otherwise.
			// For example, two lines of a normal dialog give h 76, top 82 and buttons at y 136.
			int h = lines.Length * 16 + (type_ == 11 ? 16 : 44);
			int left = 120 - w / 2;
			int top = 120 - h / 2;
			apdat_.DrawBox(g, left, top, left + w, top + h);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			for (int i = 0; i < lines.Length; i++)
			{
				g.DrawString2(lines[i], 120, top + 8 + 16 * i, 2);
			}
			if (type_ == 11)
			{
				surface.GameView.AddTouch(4);
				return;
			}
			for (int i = 0; i < selectButtons_.Length; i++)
			{
				// Each button is centred on the midpoint of area[0] and area[1] returned for its
				// slot among selectButtons_.Length slots across the box width.
				int[] area = apdat_.GetEvenlyDivisionArea(left, left + w, 0, i, selectButtons_.Length);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				DrawCommand(g, selectButtons_[i], (area[0] + area[1]) / 2, top + h - 22, 2, i == select_, 5, i == select_, AppData.GetTouchCommandDLGSelect(i));
			}
		}

		/// <summary>Event picture and text (type 8), or what was obtained (GET ITEM: text_).</summary>
		private void DrawEvent(Graphics g)
		{
			if (Active())
			{
				// frame_ only advances while the form is active, so the continue mark waits for 17
				// active frames after Init reset it.
				frame_++;
			}
			int[] w = DrawWindow(g, 203, 186, type_ == 8 ? string.Empty : "GET ITEM", 8, 8, 8, 80, WNDFLAG_BOX);
			// Type 8 picks the picture of the current page's event id, and GET ITEM always uses
			// eventIds_[0]. Both index resEvents_, which Init sized to 3 and loaded through
			// SetEvent.
			ResourceManager res = resEvents_[eventIds_[type_ == 8 ? page_ : 0]];
			res.seb[0].DrawFrame(g, w[WNDRET_BOX_LEFT] + 4, w[WNDRET_BOX_TOP] + 4, res.img, 0, -1);
			// The text starts 8 pixels below the 79-pixel-high picture that was drawn at the box
			// top plus 4.
			int y = w[WNDRET_BOX_TOP] + 4 + 79 + 8;
			TextLayout.Draw(g, type_ == 8 ? textAry_[page_] : text_, w[WNDRET_BOX_LEFT] + 8, y, w[WNDRET_BOX_RIGHT] - w[WNDRET_BOX_LEFT] - 16, w[WNDRET_BOX_BOTTOM] - y - 4, Graphics.GetColorOfRGB(30, 30, 30), 4, 0);
			if (frame_ >= 17 && Active())
			{
				apdat_.resCom_.seb[4].Draw(g, w[WNDRET_BOX_RIGHT] - 5, w[WNDRET_BOTTOM] - 5, apdat_.resCom_.img, -1);
			}
			surface.GameView.AddTouch(4);
		}

		/// <summary>Score items counting up; the subtotal and total lines show the running sum.</summary>
		private void DrawScore(Graphics g)
		{
			int[] w = DrawWindow(g, 218, 186, LT("最終成績 <0>/2", page_ + 1), 8, 8, 21, 80, WNDFLAG_BOX);
			int y = w[WNDRET_BOX_TOP] + 10;
			// Page 0 starts at item 0 and page 1 at POINT_PAGE[0] (5). Items are drawn up to and
			// including select_, which is the count-up position. For example, page 0 with select_
			// 2 shows items 0, 1 and 2.
			for (int i = page_ == 0 ? 0 : POINT_PAGE[0]; i < POINT_PAGE[page_] && i <= select_; i++)
			{
				string points = AppData.CommaSeparate(edEffectPoints_[i]);
				// The page's last item is the red subtotal or total line built from POINT_STR. Its
				// number is edEffectPoints_, the displayed running value, not the final edPoints_
				// from Init.
				if (i == POINT_PAGE[page_] - 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
					g.DrawString(StringUtil.Replace(POINT_STR[i], "<0>", points), w[WNDRET_BOX_RIGHT] - 10, y + 4, 4);
					break;
				}
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(edItems_[i], w[WNDRET_BOX_LEFT] + 10, y);
				g.DrawString(points + "P", w[WNDRET_BOX_RIGHT] - 10, y, 4);
				y += 20;
			}
			// The prompt to go on appears only after select_ has passed the page's last item.
			if (select_ >= POINT_PAGE[page_])
			{
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString("タッチで次へ進みます", 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
			}
			surface.GameView.AddTouch(4);
		}

		/// <summary>Team name, colour, (second run) carried car and part, start.</summary>
		private void DrawNewGame(Graphics g)
		{
			int[] w = DrawWindow(g, 218, 186, "新しいゲーム", 8, 8, 8, 80, WNDFLAG_BOX);
			game.Human model = (game.Human)ary1_.ElementAt(value1_);
			// The null label marks the start button, so its select_ index is 4 when cars are
			// carried over (mode_ 1) and 2 otherwise.
			string[] labels = mode_ == 1 ? new string[]{"チーム名", "チームカラー", "引継ぎ車種", "引継ぎﾊﾟｰﾂ", null} : new string[]{"チーム名", "チームカラー", null};
			// Backspace characters are removed from text_ before display. The two carry-over
			// values default to the "none" text and are replaced only in mode_ 1.
			string[] values = new string[]{StringUtil.Replace(text_, "\b", string.Empty), AppData.TEAMCOLOR_NAME[model.color_], "なし", "なし"};
			if (mode_ == 1 && list1_[0] != -1)
			{
				values[2] = apdat_.carData_[list1_[0]].name_;
			}
			if (mode_ == 1 && list1_[1] != -1)
			{
				values[3] = apdat_.partsData_[list1_[1]].name_;
			}
			int y = w[WNDRET_BOX_TOP] + 10;
			for (int i = 0; i < labels.Length; i++)
			{
				bool sel = i == select_;
				if (labels[i] == null)
				{
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					DrawCommand(g, "ゲームスタート", 120, w[WNDRET_BOX_BOTTOM] - 22, 2, sel, 10, sel, AppData.GetTouchCommandDLGSelect(i));
					break;
				}
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(labels[i], w[WNDRET_BOX_LEFT] + 10, y);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				DrawCommand(g, values[i], w[WNDRET_BOX_RIGHT] - 10, y, 4, sel, 5, sel, AppData.GetTouchCommandDLGSelect(i));
				// Under the colour row a car preview of the chosen model is drawn, and the rows
				// below are pushed down by 30 extra pixels.
				if (i == 1)
				{
					apdat_.DrawCar(g, 120, y + 44, model.GetCarData(), 4, model.color_, -1, loopCounter_);
					y += 30;
				}
				y += 24;
			}
		}

		/// <summary>Course map, road, best time and hint of circuit list1_[page_] of entry arg1_.</summary>
		private void DrawCircuit(Graphics g)
		{
			data.EntryData ed = apdat_.entryData_[arg1_];
			// list1_[page_] picks a circuit of entry arg1_, and imgCircuits_[page_] must be in the
			// same order; Init for type 19 loads it that way unless refImgCircuits_ is set.
			data.CircuitData cd = apdat_.circuitData_[ed.circuits_[list1_[page_]][0]];
			int[] w = DrawWindow(g, 218, 186, cd.name_, 8, 8, 8, 80, WNDFLAG_BOX, page_, list1_.Length);
			int[] m = apdat_.mapInfo_[cd.course_];
			// m[3] is the map width, used both to centre it on x 120 and in the draw call, and
			// m[4] is the height that pushes the text below the map.
			g.DrawImage(imgCircuits_[page_], 120 - m[3] / 2, w[WNDRET_BOX_TOP] + 8, m[1], m[2], m[3], m[4]);
			int y = w[WNDRET_BOX_TOP] + 16 + m[4];
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString("路面", w[WNDRET_BOX_LEFT] + 10, y);
			g.DrawString("ﾍﾞｽﾄﾀｲﾑ", w[WNDRET_BOX_LEFT] + 10, y + 18);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			// Road names start at STATUSNAME index 11. The same offset 11 + road_ picks a car's
			// road status when type 20 scores cars.
			g.DrawString(data.CarData.STATUSNAME[11 + cd.road_], w[WNDRET_BOX_RIGHT] - 10, y, 4);
			g.DrawString(apdat_.GetTimeString(cd.bestTime_), w[WNDRET_BOX_RIGHT] - 10, y + 18, 4);
			TextLayout.Draw(g, cd.hint_, w[WNDRET_BOX_LEFT] + 10, y + 40, w[WNDRET_BOX_RIGHT] - w[WNDRET_BOX_LEFT] - 20, w[WNDRET_BOX_BOTTOM] - y - 44, Graphics.GetColorOfRGB(60, 100, 200), 4, 0);
		}

		/// <summary>Race-day line-up: a car row and a driver row per pair (pick / clear), then start.</summary>
		private void DrawLineup(Graphics g)
		{
			data.EntryData ed = apdat_.entryData_[apdat_.save_.ints[25]];
			int[] w = DrawWindow(g, 218, 150, ed.GetCircuit().name_, 8, 8, 21, 80, WNDFLAG_BOX);
			int y = w[WNDRET_BOX_TOP] + 10;
			// Each pair in qlist1_ holds a garage index and a group index. Even rows show the car
			// and odd rows the driver of that group, so two pairs make 4 rows.
			int rows = qlist1_.Length * 2;
			for (int row = 0; row < rows; row++)
			{
				int id = qlist1_[row / 2][row % 2];
				string name = "----";
				if (id != -1)
				{
					name = row % 2 == 0 ? apdat_.garage_[id].name_ : apdat_.characters_[apdat_.groups_[id].driver_].name_;
				}
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(row % 2 == 0 ? "マシン" : "ドライバー", w[WNDRET_BOX_LEFT] + 10, y);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				for (int col = 0; col < 2; col++)
				{
					// list1_ is the cursor as {column, row}; column 0 is the name and column 1 the
					// clear command.
					bool sel = list1_[1] == row && list1_[0] == col;
					// The touch id packs the column above the row: column 1, row 3 gives 0x103.
					// The start button below uses row == rows with column 1.
					DrawCommand(g, col == 0 ? name : "解除", col == 0 ? 140 : w[WNDRET_BOX_RIGHT] - 10, y, col == 0 ? 2 : 4, sel, 5, sel, AppData.GetTouchCommandDLGSelect(0xC0000, col << 8 | row));
				}
				// Rows of one pair are 18 pixels apart, and the pairs themselves 26.
				y += row % 2 == 0 ? 18 : 26;
			}
			DrawCommand(g, "出場する", 120, w[WNDRET_BOX_BOTTOM] - 20, 2, list1_[1] == rows, 10, list1_[1] == rows, AppData.GetTouchCommandDLGSelect(0xC0000, 1 << 8 | rows));
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString("出場するマシンとドライバー", 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
		}

		/// <summary>
		/// Grand prix standings (record_.temas_ rows: team, points; 7 rows) and the circuit
		/// calendar on page 1.
		/// </summary>
		private void DrawStandings(Graphics g)
		{
			data.EntryData ed = apdat_.entryData_[apdat_.save_.ints[24]];
			int[] w = DrawWindow(g, 218, 186, ed.name_, 8, 24, 8, 80, WNDFLAG_BOX, page_, 2);
			int x0 = w[WNDRET_BOX_LEFT] + 10;
			int x1 = w[WNDRET_BOX_RIGHT] - 10;
			int y = GetBoxHeaderY(w[WNDRET_BOX_TOP]);
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString(page_ == 0 ? "順位" : "ｻｰｷｯﾄ", x0, y);
			g.DrawString(page_ == 0 ? "ﾎﾟｲﾝﾄ" : "結果", x1, y, 4);
			y = w[WNDRET_BOX_TOP] + 6;
			// Page 0 lists standings rows of [team id, points] from scrollValue_ on. Page 1 lists
			// the calendar from round 1 without scrolling; both show at most 7 rows.
			int n = page_ == 0 ? ed.record_.temas_.Length : ed.circuits_.Length;
			for (int i = 0; i < 7 && i + (page_ == 0 ? scrollValue_ : 0) < n; i++, y += 18)
			{
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				if (page_ == 1)
				{
					g.DrawString("R" + (i + 1) + " " + apdat_.circuitData_[ed.circuits_[i][0]].name_, x0, y);
					// Rounds before nextCircuit_ are marked as done and the round equal to it as
					// the next race.
					g.DrawString(i < ed.nextCircuit_ ? "済" : (i == ed.nextCircuit_ ? "次戦" : string.Empty), x1, y, 4);
					continue;
				}
				int idx = scrollValue_ + i;
				int[] team = ed.record_.temas_[idx];
				if (idx == select_)
				{
					g.SetColor(AppData.COLOR_SELECT_BG);
					g.FillRect(x0 - 4, y - 2, x1 - x0 + 8, 16);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				}
				g.DrawString((idx + 1) + " " + apdat_.teamData_[team[0]].name_, x0, y);
				g.DrawString(team[1] + "P", x1, y, 4);
			}
			if (page_ == 0)
			{
				DrawScroll(g, w, n, 7, 0, 0x20000);
			}
		}

		/// <summary>Cars and parts whose records were kept for the next run (7 rows).</summary>
		private void DrawTakeWindow(Graphics g)
		{
			int[] w = DrawWindow(g, 218, 186, "引き継ぎ記録", 8, 8, 21, 80, WNDFLAG_BOX);
			int y = w[WNDRET_BOX_TOP] + 8;
			// Each ary1_ entry is {kind, id, flag}: kind 0 is a car model and any other kind a
			// part, and flag 1 shows the red update mark, anything else the blue new mark.
			for (int i = scrollValue_; i < ary1_.Size() && i < scrollValue_ + 7; i++, y += 18)
			{
				int[] e = (int[])ary1_.ElementAt(i);
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(e[0] == 0 ? "車種" : "ﾊﾟｰﾂ", w[WNDRET_BOX_LEFT] + 8, y);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(e[0] == 0 ? apdat_.carData_[e[1]].name_ : apdat_.partsData_[e[1]].name_, w[WNDRET_BOX_LEFT] + 44, y);
				g.SetColor(e[2] == 1 ? Graphics.GetColorOfRGB(200, 0, 0) : Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(e[2] == 1 ? "更新" : "新規", w[WNDRET_BOX_RIGHT] - 8, y, 4);
			}
			DrawScroll(g, w, ary1_.Size(), 7, 0, 0x40000);
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString("次のゲームに引き継がれます", 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
		}

		public override bool Init()
		{
			// Key state and the frame counters are reset on every Init, so the form starts without
			// repeating a key held on the previous screen.
			base.Init();
			canvas_.DecideKeyState();
			jingle_ = -1;
			frame_ = 0;
			Vector ary = new Vector();
			SetSoftlabel();
			if (type_ == 2)
			{
				menus_ = null;
				bool entryEnable = true;
				// The entry item is disabled only when save int 6 lacks bit 1, no race is running
				// (int 23 is -1) and no type 0 entry is open (state 1, no weeks left to wait).
				if (!BitUtil.Check(apdat_.save_.ints[6], 1) && apdat_.save_.ints[23] == -1)
				{
					int raceNum = 0;
					for (int i = 0; i < apdat_.entryData_.Length; i++)
					{
						data.EntryData ed = apdat_.entryData_[i];
						if (ed.state_ == 1 && ed.appearWeeksWait_ == 0 && ed.type_ == 0)
						{
							raceNum++;
						}
					}
					if (raceNum == 0)
					{
						entryEnable = false;
					}
				}
				// The research item is enabled only when at least one item of category 1 has state
				// 1.
				bool itemEnable = false;
				for (int i = 0; i < apdat_.itemData_.Length; i++)
				{
					if (apdat_.itemData_[i].category_ == 1 && apdat_.itemData_[i].state_ == 1)
					{
						itemEnable = true;
						break;
					}
				}
				// AddMenu takes a MENU_STR id and 1 for enabled or 0 for disabled; items appear in
				// the order added.
				AddMenu(18, !entryEnable ? 0 : 1);
				AddMenu(19, 1);
				// The research and improve items appear only once bit 8 of save int 6 is set.
				if (BitUtil.Check(apdat_.save_.ints[6], 8))
				{
					AddMenu(11, !itemEnable ? 0 : 1);
					AddMenu(41, 1);
				}
				AddMenu(20, 1);
				AddMenu(12, 1);
				AddMenu(0, 1);
				value1_ = 0;
			}
			else if (type_ == 5)
			{
				menus_ = null;
				AddMenu(2, 1);
				AddMenu(3, 1);
				AddMenu(MENU_RETIRE, 1);
			}
			else if (type_ == 6)
			{
				// The sponsor item appears only when bit 2 of save int 6 is set.
				if (BitUtil.Check(apdat_.save_.ints[6], 2))
				{
					AddMenu(17, 1);
				}
				AddMenu(38, 1);
				AddMenu(31, 1);
				AddMenu(32, 1);
			}
			else if (type_ == 7)
			{
				AddMenu(33, 1);
				AddMenu(23, 1);
			}
			else if (type_ == TYPE_MEMBER_MENU)
			{
				AddMenu(28, 1);
				AddMenu(29, apdat_.groups_.Length > 1 ? 1 : 0);
			}
			else if (type_ == 4)
			{
				AddMenu(1, 1);
				AddMenu(2, 1);
				AddMenu(3, 1);
				AddMenu(4, 1);
				AddMenu(5, 1);
				AddMenu(9, 1);
			}
			else if (type_ == TYPE_TALENT_MENU)
			{
				// A group with a driver counts as having members; a group with mechanics counts
				// both as having mechanics and as having members.
				bool hasMechanic = false;
				bool hasMember = false;
				for (int i = 0; i < apdat_.groups_.Length; i++)
				{
					game.Group group = apdat_.groups_[i];
					if (group.driver_ != -1)
					{
						hasMember = true;
					}
					if (group.mechanic_.Size() > 0)
					{
						hasMechanic = true;
						hasMember = true;
					}
				}
				AddMenu(36, !hasMechanic ? 0 : 1);
				AddMenu(25, 1);
				AddMenu(28, !hasMember ? 0 : 1);
			}
			else if (type_ == TYPE_ENTRY_MENU)
			{
				// Open entries with no weeks left to wait are counted as grand prix when of type 1
				// and as races otherwise.
				int gpNum = 0;
				int raceNum = 0;
				for (int i = 0; i < apdat_.entryData_.Length; i++)
				{
					data.EntryData ed = apdat_.entryData_[i];
					if (ed.state_ == 1 && ed.appearWeeksWait_ == 0)
					{
						if (ed.type_ == 1)
						{
							gpNum++;
						}
						else
						{
							raceNum++;
						}
					}
				}
				// A grand prix can be picked only while none is running (int 24 is -1) and bit 1
				// of save int 6 is set. A race can be picked only while none is running (int 23 is
				// -1).
				if (apdat_.save_.ints[24] == -1 && BitUtil.Check(apdat_.save_.ints[6], 1))
				{
					AddMenu(39, gpNum <= 0 ? 0 : 1);
				}
				if (apdat_.save_.ints[23] == -1)
				{
					AddMenu(40, raceNum <= 0 ? 0 : 1);
				}
				if (apdat_.save_.ints[24] != -1 || apdat_.save_.ints[23] != -1)
				{
					AddMenu(15, 1);
				}
				if (apdat_.save_.ints[24] != -1)
				{
					AddMenu(16, 1);
				}
			}
			else if (type_ == TYPE_TAKECARS)
			{
				// One Human per listed car, made as model 1000 + car index in colour arg1_, is
				// queued before UpdateResource is called.
				for (int i = 0; i < list1_.Length; i++)
				{
					game.Human human = new game.Human(1, 1000 + list1_[i]);
					human.color_ = arg1_;
					apdat_.updateResourceHumans_.AddElement(human);
				}
				apdat_.UpdateResource(apdat_.updateResourceHumans_);
			}
			else if (type_ == 35)
			{
				ary = new Vector();
				for (int i = 0; i < apdat_.partsData_.Length; i++)
				{
					if (apdat_.partsData_[i].state_ == 2)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
				}
				int[] ids = apdat_.IntegerVectorToIntAry(ary);
				for (int i = 0; i < ids.Length - 1; i++)
				{
					for (int j = ids.Length - 1; j > i; j--)
					{
						// The key groups parts by type and puts higher ranks first within a type.
						// For example, type 0 rank 3 gives -3, type 1 rank 5 gives 995 and type 1
						// rank 2 gives 998, so they sort in that order.
						int prev = apdat_.partsData_[ids[j - 1]].type_ * 1000 - apdat_.partsData_[ids[j - 1]].rank_;
						int cur = apdat_.partsData_[ids[j]].type_ * 1000 - apdat_.partsData_[ids[j]].rank_;
						if (prev > cur)
						{
							int tmp = ids[j];
							ids[j] = ids[j - 1];
							ids[j - 1] = tmp;
						}
					}
				}
				Vector partsLists = new Vector();
				Vector partsTypes = new Vector();
				for (int t = 0; t < apdat_.partsTypeData_.Length; t++)
				{
					ary = new Vector();
					for (int i = 0; i < ids.Length; i++)
					{
						data.PartsData pd = apdat_.partsData_[ids[i]];
						if (pd.type_ == t)
						{
							ary.AddElement(new java.lang.JInteger(ids[i]));
						}
					}
					if (ary.Size() > 0)
					{
						partsTypes.AddElement(new java.lang.JInteger(t));
						partsLists.AddElement(apdat_.IntegerVectorToIntAry(ary));
					}
				}
				// The result is one tab per parts type that has parts, plus tab 0 holding every
				// part. list1_[0] is -1 for that "all" tab and list1_[i + 1] is the type number of
				// tab i + 1.
				qlist1_ = new int[partsLists.Size() + 1][];
				list1_ = new int[partsLists.Size() + 1];
				list1_[0] = -1;
				for (int i = 0; i < partsLists.Size(); i++)
				{
					list1_[i + 1] = ((java.lang.JInteger)partsTypes.ElementAt(i)).IntValue();
					qlist1_[i + 1] = (int[])partsLists.ElementAt(i);
				}
				ary = new Vector();
				for (int i = 1; i < qlist1_.Length; i++)
				{
					for (int j = 0; j < qlist1_[i].Length; j++)
					{
						ary.AddElement(new java.lang.JInteger(qlist1_[i][j]));
					}
				}
				// Tab 0 is rebuilt from the per-type tabs, so it keeps their grouped order.
				qlist1_[0] = apdat_.IntegerVectorToIntAry(ary);
				// list3_ and list4_ hold one slot per tab and start at 0.
				list3_ = new int[partsLists.Size() + 1];
				list4_ = new int[partsLists.Size() + 1];
			}
			else if (type_ == 37)
			{
				ary = new Vector();
				for (int i = 0; i < apdat_.carData_.Length; i++)
				{
					if (apdat_.carData_[i].state_ == 1)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
				}
				list1_ = apdat_.IntegerVectorToIntAry(ary);
				for (int i = 0; i < list1_.Length - 1; i++)
				{
					for (int j = list1_.Length - 1; j > i; j--)
					{
						// Ranks are negated so that the ascending sort lists higher-ranked cars
						// first.
						int prev = -apdat_.carData_[list1_[j - 1]].rank_;
						int cur = -apdat_.carData_[list1_[j]].rank_;
						if (prev > cur)
						{
							int tmp = list1_[j];
							list1_[j] = list1_[j - 1];
							list1_[j - 1] = tmp;
						}
					}
				}
			}
			else if (type_ == 19)
			{
				data.EntryData ed = apdat_.entryData_[arg1_];
				// When refImgCircuits_ is set, the caller has supplied imgCircuits_ and nothing is
				// loaded here.
				if (!refImgCircuits_)
				{
					imgCircuits_ = new bririlin.unity.ui.Image[list1_.Length];
					for (int i = 0; i < list1_.Length; i++)
					{
						data.CircuitData cd = apdat_.circuitData_[ed.circuits_[list1_[i]][0]];
						imgCircuits_[i] = bririlin.unity.ui.ResourceManager.LoadImage(apdat_.mapImageSource_[cd.course_], bririlin.unity.ui.Image.Format.Default, bririlin.unity.ui.Image.Filter.Default);
					}
				}
			}
			else if (type_ == 41)
			{
				ary = new Vector();
				for (int i = 0; i < apdat_.trainingData_.Length; i++)
				{
					data.TrainingData td = apdat_.trainingData_[i];
					if (td.state_ == 1)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
				}
				// The list is padded with -1 to a multiple of 5. For example, 7 trainings get 3
				// pads, making 10 slots and pagesNum_ 2; no trainings give 0 pads and 0 pages.
				for (int pad = (ary.Size() + 5 - 1) / 5 * 5 - ary.Size(), i = 0; i < pad; i++)
				{
					ary.AddElement(new java.lang.JInteger(-1));
				}
				list1_ = apdat_.IntegerVectorToIntAry(ary);
				pagesNum_ = (list1_.Length + 5 - 1) / 5;
			}
			else if (type_ == TYPE_SPONSOR_PAY)
			{
				// One row per contracted sponsor plus one, each of three slots set to -1; qlist2_
				// has the same shape but keeps its zeros.
				qlist1_ = JTool.MakeArray<int[][]>(new int[]{apdat_.sponsors_.Size() + 1, 3});
				for (int i = 0; i < qlist1_.Length; i++)
				{
					for (int j = 0; j < qlist1_[i].Length; j++)
					{
						qlist1_[i][j] = -1;
					}
				}
				qlist2_ = JTool.MakeArray<int[][]>(new int[]{apdat_.sponsors_.Size() + 1, 3});
				select_ = -1;
				value3_ = 0;
				// sponsors_ holds indices into sponsorData_, and value3_ becomes the sum of their
				// total pay.
				for (int i = 0; i < apdat_.sponsors_.Size(); i++)
				{
					int id = ((java.lang.JInteger)apdat_.sponsors_.ElementAt(i)).IntValue();
					data.SponsorData sd = apdat_.sponsorData_[id];
					value3_ += sd.GetTotalPay();
				}
			}
			else if (type_ == 39 || type_ == 40)
			{
				list2_ = new int[apdat_.entryData_.Length];
				// Event 207 runs the first time either entry screen opens.
				if (!apdat_.CheckAlreadyEvent(207))
				{
					apdat_.ExecEvent(207, null, null);
				}
				if (type_ == 39)
				{
					// For type 39, list1_ holds entry indices, and each entry's first circuit
					// supplies the map loaded here.
					imgCircuits_ = new bririlin.unity.ui.Image[list1_.Length];
					for (int i = 0; i < list1_.Length; i++)
					{
						data.CircuitData cd = apdat_.circuitData_[apdat_.entryData_[list1_[i]].circuits_[0][0]];
						imgCircuits_[i] = bririlin.unity.ui.ResourceManager.LoadImage(apdat_.mapImageSource_[cd.course_], bririlin.unity.ui.Image.Format.Default, bririlin.unity.ui.Image.Filter.Default);
					}
				}
			}
			else if (type_ == TYPE_ANALYSIS)
			{
				resEvents_ = new bririlin.unity.ui.ResourceManager[3];
				eventIds_ = new int[]{2};
				SetEvent(0);
				// The research gain is raised to at least 1, so a result of 0 or less still shows
				// 1.
				value1_ = apdat_.garage_[arg1_].GetResearchFromAnalyze();
				if (value1_ <= 0)
				{
					value1_ = 1;
				}
				ary = new Vector();
				for (int i = 0; i < apdat_.groups_.Length; i++)
				{
					game.Group group = apdat_.groups_[i];
					if (group.driver_ != -1)
					{
						ary.AddElement(new java.lang.JInteger(group.driver_));
					}
					for (int j = 0; j < group.mechanic_.Size(); j++)
					{
						ary.AddElement(group.mechanic_.ElementAt(j));
					}
				}
				list1_ = apdat_.IntegerVectorToIntAry(ary);
				// Drivers and mechanics of every group are sorted by status_[10], highest first.
				for (int i = 0; i < list1_.Length - 1; i++)
				{
					for (int j = list1_.Length - 1; j > i; j--)
					{
						if (apdat_.characters_[list1_[j - 1]].status_[10] < apdat_.characters_[list1_[j]].status_[10])
						{
							int tmp = list1_[j];
							list1_[j] = list1_[j - 1];
							list1_[j - 1] = tmp;
						}
					}
				}
			}
			else if (type_ == 10)
			{
				textLay_ = new bririlin.unity.ui.TextLayout(false, true);
				// Japanese text uses a narrower layout with line space 6. Other languages get a
				// wider layout with line space 8 and font size 11.
				if (MyFormBase.Jp())
				{
					textLay_.SetSize(146f, 124f);
					textLay_.SetLineSpace(6);
				}
				else
				{
					textLay_.SetSize(186f, 124f);
					textLay_.SetLineSpace(8);
					textLay_.SetFontSize(11);
				}
				textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				textLay_.SetText(apdat_.manualTexts_[page_]);
				textLay_.Flush();
				// With a map loaded, the current resource list is copied into ary3_ before a Human
				// of model 1006 in team 0's colour is appended and the resources updated.
				if (apdat_.map_ != null)
				{
					ary3_ = new Vector();
					for (int i = 0; i < apdat_.updateResourceHumans_.Size(); i++)
					{
						ary3_.AddElement(apdat_.updateResourceHumans_.ElementAt(i));
					}
					game.Human human = new game.Human(1, 1006);
					human.color_ = apdat_.teamData_[0].color_;
					apdat_.updateResourceHumans_.AddElement(human);
					apdat_.UpdateResource(apdat_.updateResourceHumans_);
				}
			}
			else if (type_ == 9)
			{
				// Only the English layout has the currency row, which moves screen rotation and
				// the speed display down one row.
				if (bririlin.unity.util.Language.English())
				{
					CONFIG_QUALITY = 0;
					CONFIG_SPEED = 1;
					CONFIG_BGM = 2;
					CONFIG_SE = 3;
					CONFIG_CURRENCY = 4;
					CONFIG_ORIENTATION = 5;
					CONFIG_CHANGE_SPEED = 6;
					CONFIG_NAMES = new string[]{"画面", "ｽﾋﾟｰﾄﾞ", "BGM", "効果音", "通貨単位", "画面回転", "速度表示"};
					CONFIG_VALUE_NAMES = new string[][]{new string[]{"描画優先", "速度優先"}, new string[]{"高速", "普通"}, new string[0], new string[0], new string[]{"円", "ドル"}, new string[]{"自動", "固定"}, new string[]{"km/h", "mph"}};
					CONFIG_VALUES = new int[]{393216, 458752, 524288, 589824, 655360, 720896, 1245184};
					CONFIG_VALUE_REVERSE = new bool[]{true, true, false, false, false, false, false};
					CONFIG_VALUE_MAX = new int[]{2, 2, 6, 6, 2, 2, 2};
				}
				else
				{
					CONFIG_QUALITY = 0;
					CONFIG_SPEED = 1;
					CONFIG_BGM = 2;
					CONFIG_SE = 3;
					CONFIG_ORIENTATION = 4;
					CONFIG_CHANGE_SPEED = 5;
					CONFIG_NAMES = new string[]{"画面", "ｽﾋﾟｰﾄﾞ", "BGM", "効果音", "画面回転"};
					CONFIG_VALUE_NAMES = new string[][]{new string[]{"描画優先", "速度優先"}, new string[]{"高速", "普通"}, new string[0], new string[0], new string[]{"自動", "固定"}};
					CONFIG_VALUES = new int[]{393216, 458752, 524288, 589824, 720896};
					CONFIG_VALUE_REVERSE = new bool[]{true, true, false, false, false};
					CONFIG_VALUE_MAX = new int[]{2, 2, 6, 6, 2};
				}
				// The working values are copied from save ints 9 and 15.
				value1_ = apdat_.save_.ints[9];
				value2_ = apdat_.save_.ints[15];
			}
			else if (type_ == 11)
			{
				// The save screen is a dialog with no buttons, drawn in the shorter type 11 box.
				InitDialog("ゲームセーブ中", string.Empty);
			}
			else if (type_ != 12)
			{
				// Type 12 needs no setup here because MakeNews already built its pages.
				if (type_ == TYPE_PAINT)
				{
					ary = new Vector();
					for (int i = 0; i < main.AppData.TEAMCOLOR_NAME.Length; i++)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
					list1_ = apdat_.IntegerVectorToIntAry(ary);
					game.Car car = apdat_.garage_[arg1_];
					// page_ starts at the car's current colour.
					for (int i = 0; i < list1_.Length; i++)
					{
						if (list1_[i] == car.color_)
						{
							page_ = i;
							break;
						}
					}
					// One Human per colour for the car's base model is queued so that every colour
					// choice has its resources.
					for (int i = 0; i < list1_.Length; i++)
					{
						game.Human human = new game.Human(1, 1000 + car.base_);
						human.color_ = list1_[i];
						apdat_.updateResourceHumans_.AddElement(human);
					}
					apdat_.UpdateResource(apdat_.updateResourceHumans_);
				}
				else if (type_ == TYPE_SETUP)
				{
					// arg1_ indexes circuitData_ here, while the entry comes from save int 25.
					data.EntryData ed = apdat_.entryData_[apdat_.save_.ints[25]];
					data.Character driver = apdat_.characters_[human_.driver_];
					game.Car car = human_.car_;
					int bonus = car.GetStatus(9);
					int[] statusIdx = new int[]{0, 2, 4};
					qlist1_ = JTool.MakeArray<int[][]>(new int[]{3, 2});
					list1_ = new int[3];
					list5_ = new int[3];
					for (int i = 0; i < list1_.Length; i++)
					{
						// Each of driver status 0, 2 and 4 is halved, and the part above 30 and
						// then above 60 is halved again. For example, 140 gives 70, then 50. 200
						// gives 100, then 65, then 62.
						int value = driver.status_[statusIdx[i]] / 2;
						if (value > 30)
						{
							value = 30 + (value - 30) / 2;
						}
						if (value > 60)
						{
							value = 60 + (value - 60) / 2;
						}
						// The range runs from value * (80 + bonus) / 100 to value * 120 / 100; a
						// driver with stamina below 60 gets an upper bound 10% higher.
						qlist1_[i][0] = value * (80 + bonus) / 100;
						qlist1_[i][1] = value * 120 / 100;
						if (driver.stamina_ < 60)
						{
							qlist1_[i][1] = qlist1_[i][1] * 110 / 100;
						}
						else if (driver.stamina_ < 30)
						{
							qlist1_[i][1] = qlist1_[i][1] * 100 / 100;
						}
						// The low bound is kept below the high bound, which keeps the range width
						// used as a divisor below at least 1.
						if (qlist1_[i][0] >= qlist1_[i][1])
						{
							qlist1_[i][0] = qlist1_[i][1] - 1;
						}
						// Half of the car's status 9 bonus shifts both bounds. For example, value
						// 50 with bonus 10 and stamina 80 gives 45 and 60, then 50 and 65.
						qlist1_[i][0] += bonus / 2;
						qlist1_[i][1] += bonus / 2;
					}
					// Up to 100 rolls are made; the loop is left as soon as the result is
					// accepted, otherwise the last roll stands.
					for (int tries = 0; tries < 100; tries++)
					{
						for (int i = 0; i < list1_.Length; i++)
						{
							// Each drive bonus is the low bound plus AppData.Random of the range
							// width.
							list1_[i] = qlist1_[i][0] + main.AppData.Random(qlist1_[i][1] - qlist1_[i][0]);
						}
						// rate is the average position of the three rolls within their ranges, in
						// percent. For example, positions 20, 66 and 80 average 55, which gives
						// mode_ 1.
						int rate = 0;
						for (int i = 0; i < qlist1_.Length; i++)
						{
							rate += (list1_[i] - qlist1_[i][0]) * 100 / (qlist1_[i][1] - qlist1_[i][0]);
						}
						rate /= qlist1_.Length;
						if (rate < 30)
						{
							mode_ = 0;
						}
						else if (rate < 65)
						{
							mode_ = 1;
						}
						else if (rate < 95)
						{
							mode_ = 2;
						}
						else
						{
							mode_ = 3;
						}
						// Save int 35 counts consecutive setups with mode_ 0 and carries over from
						// earlier setups; any better result resets it to 0.
						if (mode_ == 0)
						{
							apdat_.save_.ints[35]++;
						}
						else
						{
							apdat_.save_.ints[35] = 0;
						}
						// A roll is rerolled only when it makes two or more mode 0 results in a
						// row and the driver's stamina is at least 60.
						if (apdat_.save_.ints[35] <= 1 || driver.stamina_ < 60)
						{
							break;
						}
					}
					// The accepted rolls are stored as the car's drive bonuses before the maximum
					// rapid and the preliminary result are worked out from them.
					car.driveBonus_[0] = list1_[0];
					car.driveBonus_[1] = list1_[1];
					car.driveBonus_[2] = list1_[2];
					human_.baseMaxRapid_ = human_.GetMaxRapid(false);
					// result_ holds the preliminary value from the circuit, not a chosen index,
					// for this type.
					result_ = apdat_.circuitData_[arg1_].GetPreliminary(ed, 0, car, true);
					arg2_ = 40;
					page_ = 0;
					list4_ = new int[3];
					// value3_ becomes 1 when the driver has an aura level; otherwise it keeps its
					// current value.
					if (driver.auraLevel_ != -1)
					{
						value3_ = 1;
					}
					if (!apdat_.CheckAlreadyEvent(208))
					{
						apdat_.ExecEvent(208, MyFormBase.LT(driver.name_), null);
					}
				}
				else if (type_ == 14)
				{
					// Item slots: 0 final money, 1 research data, 2 and 3 entries of type 0 and
					// type 1 whose highRank_ is 0, 4 subtotal, 5 car models, 6 parts, 7 tune-up
					// count, 8 sponsors, 9 advertising, 10 total.
					long[] counts = new long[11];
					edItems_ = new string[11];
					edPoints_ = new long[11];
					edEffectPoints_ = new long[11];
					counts[0] = apdat_.save_.lngs[0];
					counts[1] = apdat_.save_.ints[22];
					counts[9] = apdat_.save_.ints[50];
					// Only entries whose highRank_ is 0 are counted, as type 0 in slot 2 or type 1
					// in slot 3.
					for (int i = 0; i < apdat_.entryData_.Length; i++)
					{
						data.EntryData ed = apdat_.entryData_[i];
						if (ed.highRank_ != 0)
						{
							continue;
						}
						if (ed.type_ == 0)
						{
							counts[2]++;
						}
						if (ed.type_ == 1)
						{
							counts[3]++;
						}
					}
					for (int i = 0; i < apdat_.carData_.Length; i++)
					{
						data.CarData cd = apdat_.carData_[i];
						if (cd.state_ == 1)
						{
							counts[5]++;
							// Tune counts of the car models and of the parts both add to slot 7.
							for (int j = 0; j < cd.tuneCount_.Length; j++)
							{
								counts[7] += cd.tuneCount_[j];
							}
						}
					}
					for (int i = 0; i < apdat_.partsData_.Length; i++)
					{
						data.PartsData pd = apdat_.partsData_[i];
						if (pd.state_ == 2)
						{
							counts[6]++;
							counts[7] += pd.tuneCount_;
						}
					}
					for (int i = 0; i < apdat_.sponsorData_.Length; i++)
					{
						data.SponsorData sd = apdat_.sponsorData_[i];
						if (sd.state_ == 2)
						{
							counts[8]++;
						}
					}
					// Points are count * POINT_MUL / 100; for example, 3 entries in slot 2 give 3
					// * 100000 / 100 = 3000.
					for (int i = 0; i < counts.Length; i++)
					{
						edPoints_[i] = counts[i] * POINT_MUL[i] / 100L;
					}
					int[] limits = new int[]{30000, 60000, 100000, 150000, 200000};
					// Money and advertising points are softened at each limit in turn by halving
					// the excess. For example, 250000 becomes 140000, then 100000, and stays there
					// because it is not above 100000.
					foreach (int idx in new int[]{0, 9})
					{
						for (int i = 0; i < limits.Length; i++)
						{
							if (edPoints_[idx] > limits[i])
							{
								edPoints_[idx] = limits[i] + (edPoints_[idx] - limits[i]) / 2L;
							}
						}
					}
					// Subtotal: items 0-3; total: the subtotal and items 5-9.
					for (int i = 0; i < POINT_PAGE[0] - 1; i++)
					{
						counts[4] += edPoints_[i];
					}
					// The subtotal and total are also kept in counts, so their text rows show the
					// point sums instead of a count.
					edPoints_[4] = counts[4];
					for (int i = POINT_PAGE[0] - 1; i < POINT_PAGE[1] - 1; i++)
					{
						counts[10] += edPoints_[i];
					}
					edPoints_[10] = counts[10];
					POINT_STR = new string[]{MyFormBase.LT("最終資金  <0>万"), MyFormBase.LT("研究ﾃﾞｰﾀ  <0>pt"), MyFormBase.LT("優勝ﾚｰｽ   <0>種"), MyFormBase.LT("優勝GP    <0>種"), MyFormBase.LT("小計 <0>P"), MyFormBase.LT("車種      <0>種"), MyFormBase.LT("ﾊﾟｰﾂ      <0>種"), MyFormBase.LT("改良回数  <0>回"), MyFormBase.LT("ｽﾎﾟﾝｻｰ    <0>社"), MyFormBase.LT("累計宣伝  <0>pt"), MyFormBase.LT("合計 <0>P !!")};
					// Each item row is its POINT_STR text with <0> replaced by the count with
					// comma separators.
					for (int i = 0; i < edPoints_.Length; i++)
					{
						edItems_[i] = bririlin.unity.util.StringUtil.Replace(POINT_STR[i], "<0>", main.AppData.CommaSeparate(counts[i]));
					}
				}
				else if (type_ == 8)
				{
					// eventIds_ was filled by MakeEvent; the three slots here are for the event
					// pictures.
					resEvents_ = new bririlin.unity.ui.ResourceManager[3];
					SetEvent(0);
				}
				else if (type_ == 17)
				{
					AddMenu(6, 1);
					AddMenu(7, 1);
					AddMenu(8, 1);
				}
				else if (type_ == 18)
				{
					// Carry-over choices are shown only when at least one car model is marked for
					// taking over; otherwise mode_ stays 0 and list1_ is not touched.
					bool hasCar = false;
					for (int i = 0; i < apdat_.takeCars_.Length; i++)
					{
						if (apdat_.takeCars_[i][0] == 1)
						{
							hasCar = true;
							break;
						}
					}
					// list1_ holds the first marked car model and the first marked part, -1 where
					// none is marked.
					if (hasCar)
					{
						mode_ = 1;
						list1_ = new int[2];
						list1_[0] = -1;
						for (int i = 0; i < apdat_.takeCars_.Length; i++)
						{
							if (apdat_.takeCars_[i][0] == 1)
							{
								list1_[0] = i;
								break;
							}
						}
						list1_[1] = -1;
						for (int i = 0; i < apdat_.takeParts_.Length; i++)
						{
							if (apdat_.takeParts_[i][0] == 1)
							{
								list1_[1] = i;
								break;
							}
						}
					}
				}
				else if (type_ == TYPE_REPAIR_CAR)
				{
					ary = new Vector();
					for (int i = 0; i < apdat_.garage_.Length; i++)
					{
						if (apdat_.garage_[i] == null)
						{
							continue;
						}
						game.Car car = apdat_.garage_[i];
						if (car.state_ != 0)
						{
							continue;
						}
						// Cars are listed only when the slot is filled, state_ is 0 and durability
						// is below status 3.
						if (car.durability_ < car.GetStatus(3))
						{
							ary.AddElement(new java.lang.JInteger(i));
						}
					}
					list1_ = apdat_.IntegerVectorToIntAry(ary);
				}
				else if (type_ == TYPE_PARTS_EQUIP)
				{
					game.Car car = apdat_.garage_[arg1_];
					// One row per part slot: [part id or -1, 1 when the slot is empty else 0].
					qlist1_ = JTool.MakeArray<int[][]>(new int[]{car.parts_.Length, 2});
					for (int i = 0; i < qlist1_.Length; i++)
					{
						qlist1_[i][0] = -1;
						qlist1_[i][1] = 0;
						if (car.parts_[i][0] == -1)
						{
							qlist1_[i][1] = 1;
						}
						else
						{
							qlist1_[i][0] = car.parts_[i][0];
						}
					}
					// The group saved in int 45 is kept only if it has members and is not busy.
					// Any free group with a higher status 8 then replaces it, so value1_ ends as
					// the best free group, or -1 when there is none.
					value1_ = apdat_.save_.ints[45];
					if (value1_ != -1)
					{
						if (apdat_.groups_[value1_].GetMemberNum() == 0 || apdat_.groups_[value1_].CheckWorkOccupy())
						{
							value1_ = -1;
						}
					}
					for (int i = 0; i < apdat_.groups_.Length; i++)
					{
						game.Group group = apdat_.groups_[i];
						if (group.GetMemberNum() == 0 || group.CheckWorkOccupy())
						{
							continue;
						}
						if (value1_ == -1 || apdat_.groups_[value1_].GetStatus(8) < group.GetStatus(8))
						{
							value1_ = i;
						}
					}
				}
				else if (type_ == 26)
				{
					// Event 215 runs once, with save int 34 as its argument.
					if (!apdat_.CheckAlreadyEvent(215))
					{
						apdat_.ExecEvent(215, java.lang.JString.ValueOf(apdat_.save_.ints[34]), null);
					}
				}
				else if (type_ != TYPE_SPONSOR_INTRODUCTION)
				{
					if (type_ == TYPE_TUNEUPD_PARTS)
					{
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						data.PartsData pd = apdat_.partsData_[arg2_];
						qlist1_ = JTool.MakeArray<int[][]>(new int[]{15, 3});
						for (int i = 0; i < qlist1_.Length; i++)
						{
							qlist1_[i][0] = i;
						}
						// Column 1 is the performance before the last tune-up (tuneCount_ - 1) and
						// column 2 after it; rows beyond the returned array keep 0 in both.
						int[] perf = pd.GetPerformance(true, pd.level_, pd.tuneCount_ - 1);
						for (int i = 0; i < perf.Length; i++)
						{
							qlist1_[i][1] = perf[i];
						}
						perf = pd.GetPerformance(true, pd.level_, pd.tuneCount_);
						for (int i = 0; i < perf.Length; i++)
						{
							qlist1_[i][2] = perf[i];
						}
						ary = new Vector();
						for (int i = 0; i < qlist1_.Length; i++)
						{
							// Rows that are zero both before and after, or whose PERPARAMS entry
							// has 0 in column 1, are left out of the table.
							if (qlist1_[i][1] == 0 && qlist1_[i][2] == 0 || data.PartsData.PERPARAMS[i][1] == 0)
							{
								continue;
							}
							ary.AddElement(qlist1_[i]);
						}
						qlist1_ = new int[ary.Size()][];
						for (int i = 0; i < qlist1_.Length; i++)
						{
							qlist1_[i] = (int[])ary.ElementAt(i);
						}
						if (!apdat_.CheckAlreadyEvent(261))
						{
							apdat_.ExecEvent(261, null, null);
						}
					}
					else if (type_ == TYPE_TUNEUPD_MACHINE)
					{
						data.CarData cd = apdat_.carData_[arg2_];
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						qlist1_ = JTool.MakeArray<int[][]>(new int[]{15, 3});
						for (int i = 0; i < cd.status_.Length; i++)
						{
							qlist1_[i][0] = i;
							qlist1_[i][1] = cd.status_[i];
						}
						// This branch applies the tune-up itself: the gain is added to the model's
						// status and to every garage car built on that model. Running Init again
						// would add it again. For example, status 120 with a gain of 5 and a bonus
						// of 2 becomes 127.
						int statusIdx = data.CarData.TUNESTATUS[arg3_];
						int up = cd.GetTuneUpValue(arg3_, cd.tuneCount_[arg3_]) + cd.tuneBonus_;
						cd.status_[statusIdx] += up;
						for (int i = 0; i < apdat_.garage_.Length; i++)
						{
							game.Car car = apdat_.garage_[i];
							if (car != null && car.base_ == cd.id_)
							{
								car.status_[statusIdx] += up;
							}
						}
						for (int i = 0; i < cd.status_.Length; i++)
						{
							qlist1_[i][2] = cd.status_[i];
						}
						ary = new Vector();
						// Only the four tunable statuses, in TUNESTATUS order, are kept as rows of
						// [status, before, after].
						for (int i = 0; i < 4; i++)
						{
							ary.AddElement(qlist1_[data.CarData.TUNESTATUS[i]]);
						}
						qlist1_ = new int[ary.Size()][];
						for (int i = 0; i < qlist1_.Length; i++)
						{
							qlist1_[i] = (int[])ary.ElementAt(i);
						}
					}
					else if (type_ == TYPE_LEVELUP_MACHINE_PARTS)
					{
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						ary2_ = new Vector();
						// qlist1_ comes from the caller, one [kind, index] target per row, with
						// kind 0 for a car model and anything else for a part; each target adds
						// one table to ary2_.
						for (int i = 0; i < qlist1_.Length; i++)
						{
							int[] target = qlist1_[i];
							int[][] rows = null;
							if (target[0] == 0)
							{
								data.CarData cd = apdat_.carData_[target[1]];
								rows = JTool.MakeArray<int[][]>(new int[]{15, 3});
								for (int j = 0; j < cd.status_.Length; j++)
								{
									rows[j][0] = j;
									rows[j][1] = cd.status_[j];
								}
								// For a car model the level-up gains are applied here, both to the
								// model and to every garage car built on it, before the after
								// values are read.
								int[] ups = cd.GetLevelUpValue(cd.level_);
								for (int j = 0; j < ups.Length; j++)
								{
									int statusIdx = data.CarData.TUNESTATUS[j];
									cd.status_[statusIdx] += ups[j];
									for (int k = 0; k < apdat_.garage_.Length; k++)
									{
										game.Car car = apdat_.garage_[k];
										if (car != null && car.base_ == cd.id_)
										{
											car.status_[statusIdx] += ups[j];
										}
									}
								}
								for (int j = 0; j < cd.status_.Length; j++)
								{
									rows[j][2] = cd.status_[j];
								}
								ary = new Vector();
								for (int j = 0; j < 4; j++)
								{
									ary.AddElement(rows[data.CarData.TUNESTATUS[j]]);
								}
								rows = new int[ary.Size()][];
								for (int j = 0; j < rows.Length; j++)
								{
									rows[j] = (int[])ary.ElementAt(j);
								}
							}
							else
							{
								data.PartsData pd = apdat_.partsData_[target[1]];
								rows = JTool.MakeArray<int[][]>(new int[]{15, 3});
								for (int j = 0; j < rows.Length; j++)
								{
									rows[j][0] = j;
								}
								// For a part nothing is changed here; performance at level_ - 1 is
								// compared with performance at level_.
								int[] perf = pd.GetPerformance(true, pd.level_ - 1, pd.tuneCount_);
								for (int j = 0; j < perf.Length; j++)
								{
									rows[j][1] = perf[j];
								}
								perf = pd.GetPerformance(true, pd.level_, pd.tuneCount_);
								for (int j = 0; j < perf.Length; j++)
								{
									rows[j][2] = perf[j];
								}
								ary = new Vector();
								for (int j = 0; j < rows.Length; j++)
								{
									if (rows[j][1] == 0 && rows[j][2] == 0 || data.PartsData.PERPARAMS[j][1] == 0)
									{
										continue;
									}
									ary.AddElement(rows[j]);
								}
								rows = new int[ary.Size()][];
								for (int j = 0; j < rows.Length; j++)
								{
									rows[j] = (int[])ary.ElementAt(j);
								}
							}
							ary2_.AddElement(rows);
						}
					}
					else if (type_ == 20)
					{
						// Two pairs are offered when the team has at least two groups, otherwise
						// one.
						int pairNum = 1;
						if (apdat_.groups_.Length >= 2)
						{
							pairNum = 2;
						}
						qlist1_ = JTool.MakeArray<int[][]>(new int[]{pairNum, 2});
						for (int i = 0; i < qlist1_.Length; i++)
						{
							for (int j = 0; j < qlist1_.Length; j++)
							{
								qlist1_[i][j] = -1;
							}
						}
						data.EntryData ed = apdat_.entryData_[apdat_.save_.ints[25]];
						data.CircuitData cd = ed.GetCircuit();
						int count = 0;
						// The last line-up comes from save ints 30 and 31 for pair 0 and 32 and 33
						// for pair 1, each as a driver id and a car id.
						for (int i = 0; i < 2; i++)
						{
							int driverId = -1;
							int carId = -1;
							if (i == 0)
							{
								driverId = apdat_.save_.ints[30];
								carId = apdat_.save_.ints[31];
							}
							else
							{
								driverId = apdat_.save_.ints[32];
								carId = apdat_.save_.ints[33];
							}
							if (driverId == -1 || carId == -1)
							{
								continue;
							}
							int groupIdx = -1;
							int garageIdx = -1;
							// Ids are mapped back to a group index and a garage index; if several
							// match, the last one wins, and a pair is restored only when both are
							// found.
							for (int j = 0; j < apdat_.groups_.Length; j++)
							{
								if (apdat_.groups_[j].GetDriver() == driverId)
								{
									groupIdx = j;
								}
							}
							for (int j = 0; j < apdat_.garage_.Length; j++)
							{
								if (apdat_.garage_[j] != null && apdat_.garage_[j].id_ == carId)
								{
									garageIdx = j;
								}
							}
							if (groupIdx != -1 && garageIdx != -1)
							{
								qlist1_[count][0] = garageIdx;
								qlist1_[count][1] = groupIdx;
								count++;
							}
						}
						// With nothing restored, pair 0 gets the group with a driver whose status
						// 0 + 2 + 4 is highest, and the best car.
						if (count == 0)
						{
							int bestGroupValue = int.MinValue;
							int bestGroup = -1;
							for (int i = 0; i < apdat_.groups_.Length; i++)
							{
								game.Group group = apdat_.groups_[i];
								if (group.driver_ == -1)
								{
									continue;
								}
								int value = group.GetStatus(0) + group.GetStatus(2) + group.GetStatus(4);
								if (bestGroupValue < value)
								{
									bestGroupValue = value;
									bestGroup = i;
								}
							}
							int bestCarValue = int.MinValue;
							int bestCar = -1;
							for (int i = 0; i < apdat_.garage_.Length; i++)
							{
								game.Car car = apdat_.garage_[i];
								if (car == null)
								{
									continue;
								}
								// A car's score is (status 0 + 1 + 2) scaled by durability over
								// status 3 and then by its road status in percent. For example,
								// 300 with durability 50 of 100 and road 80 gives 150, then 120.
								int value = car.GetStatus(0) + car.GetStatus(1) + car.GetStatus(2);
								value = value * car.durability_ / car.GetStatus(3);
								value = value * car.GetStatus(11 + cd.road_) / 100;
								if (bestCarValue < value)
								{
									bestCarValue = value;
									bestCar = i;
								}
							}
							qlist1_[0][0] = bestCar;
							qlist1_[0][1] = bestGroup;
						}
						// The cursor starts on the start button: column 1, row rows.
						list1_ = new int[2];
						list1_[0] = 1;
						list1_[1] = qlist1_.Length * 2;
					}
					else if (type_ == TYPE_MEMBERLIST)
					{
						game.Group target = null;
						if (arg1_ != -1)
						{
							target = apdat_.groups_[arg1_];
						}
						ary = new Vector();
						// The column set stored in list2_ is chosen by arg2_; arg2_ 1 also leaves
						// drivers out of the list.
						if (arg2_ == 1)
						{
							ary.AddElement(new java.lang.JInteger(4));
							ary.AddElement(new java.lang.JInteger(0));
							ary.AddElement(new java.lang.JInteger(1));
						}
						else
						{
							ary.AddElement(new java.lang.JInteger(0));
							ary.AddElement(new java.lang.JInteger(3));
							ary.AddElement(new java.lang.JInteger(4));
						}
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						// Negative entries are placeholders: -10 and -15 are section heads, -100 -
						// i heads group i, -1 is a missing driver and -2 a free mechanic place.
						if (target != null)
						{
							ary.AddElement(new java.lang.JInteger(-10));
							if (target.driver_ == -1)
							{
								ary.AddElement(new java.lang.JInteger(-1));
							}
							else
							{
								ary.AddElement(new java.lang.JInteger(target.driver_));
							}
							ary.AddElement(new java.lang.JInteger(-15));
							for (int i = 0; i < target.mechanic_.Size(); i++)
							{
								ary.AddElement(target.mechanic_.ElementAt(i));
							}
							if (target.mechanic_.Size() < apdat_.GetMechanicMax())
							{
								ary.AddElement(new java.lang.JInteger(-2));
							}
						}
						else
						{
							for (int i = 0; i < apdat_.groups_.Length; i++)
							{
								game.Group group = apdat_.groups_[i];
								if (apdat_.groups_[i].GetMemberNum() == 0)
								{
									continue;
								}
								// Group heads are added only when the team has more than one
								// group.
								if (apdat_.groups_.Length > 1)
								{
									ary.AddElement(new java.lang.JInteger(-100 - i));
								}
								if (arg2_ != 1 && group.driver_ != -1)
								{
									ary.AddElement(new java.lang.JInteger(group.driver_));
								}
								for (int j = 0; j < group.mechanic_.Size(); j++)
								{
									ary.AddElement(group.mechanic_.ElementAt(j));
								}
							}
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						// The cursor starts on the first entry above -10, which skips the heads
						// but may land on a -1 or -2 placeholder. For example, [-100, 5, 7] gives
						// select_ 1.
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] > -10)
							{
								select_ = i;
								break;
							}
						}
						// A list of at most one entry always starts at 0.
						if (list1_.Length <= 1)
						{
							select_ = 0;
						}
					}
					else if (type_ == TYPE_OFFERLIST)
					{
						ary = new Vector();
						for (int i = 0; i < apdat_.characters_.Length; i++)
						{
							data.Character ch = apdat_.characters_[i];
							// Only free characters (team_ -1) with a nonzero state_ and offerWeek_
							// of 0 or more are offered.
							if (ch.state_ == 0 || ch.team_ != -1 || ch.offerWeek_ < 0)
							{
								continue;
							}
							// arg1_ 1 keeps only characters with flag 4, and arg1_ 2 only
							// characters with flag 8.
							if (arg1_ == 1 && !ch.Check(4) || arg1_ == 2 && !ch.Check(8))
							{
								continue;
							}
							// Characters with flag 8 are offered only once bit 16 of save int 6 is
							// set.
							if (ch.Check(8) && !BitUtil.Check(apdat_.save_.ints[6], 16))
							{
								continue;
							}
							ary.AddElement(new java.lang.JInteger(i));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						// The list is sorted descending by cost, plus 1,000,000 for flag 4 and
						// 100,000,000 for new_. For example, a new character costing 500
						// (100000500) comes before an older flag-4 one costing 2000 (1002000).
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								int prev = apdat_.characters_[list1_[j - 1]].cost_;
								if (apdat_.characters_[list1_[j - 1]].Check(4))
								{
									prev += 1000000;
								}
								if (apdat_.characters_[list1_[j - 1]].new_)
								{
									prev += 100000000;
								}
								int cur = apdat_.characters_[list1_[j]].cost_;
								if (apdat_.characters_[list1_[j]].Check(4))
								{
									cur += 1000000;
								}
								if (apdat_.characters_[list1_[j]].new_)
								{
									cur += 100000000;
								}
								if (prev < cur)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
						int driverNum = 0;
						int mechanicNum = 0;
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] < 0)
							{
								continue;
							}
							if (apdat_.characters_[list1_[i]].Check(4))
							{
								driverNum++;
							}
							else
							{
								mechanicNum++;
							}
						}
						list3_ = new int[apdat_.characters_.Length];
						ary = new Vector();
						ary.AddElement(new java.lang.JInteger(5));
						ary.AddElement(new java.lang.JInteger(3));
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						// For arg1_ 0 the list is rebuilt into two sections, flag 4 under head -10
						// and flag 8 under head -15, each only when it has characters.
						if (arg1_ == 0)
						{
							if (driverNum > 0)
							{
								ary.AddElement(new java.lang.JInteger(-10));
								for (int i = 0; i < list1_.Length; i++)
								{
									if (apdat_.characters_[list1_[i]].Check(4))
									{
										ary.AddElement(new java.lang.JInteger(list1_[i]));
									}
								}
							}
							if (mechanicNum > 0)
							{
								ary.AddElement(new java.lang.JInteger(-15));
								for (int i = 0; i < list1_.Length; i++)
								{
									if (apdat_.characters_[list1_[i]].Check(8))
									{
										ary.AddElement(new java.lang.JInteger(list1_[i]));
									}
								}
							}
							list1_ = apdat_.IntegerVectorToIntAry(ary);
							// select_ 1 puts the cursor on the first character after the first
							// head.
							select_ = 1;
						}
						// Event 206 runs once when mechanics are offered, with the mechanic limit
						// as its argument.
						if (!apdat_.CheckAlreadyEvent(206) && mechanicNum > 0)
						{
							apdat_.ExecEvent(206, java.lang.JString.ValueOf(apdat_.GetMechanicMax()), null);
						}
						// Event 256 or 203 runs once, whichever comes first. Event 256 is chosen
						// for arg1_ 2 when no mechanics are offered.
						if (!apdat_.CheckAlreadyEvent(203) && !apdat_.CheckAlreadyEvent(256))
						{
							string eventArgs = string.Empty;
							if (driverNum > 0)
							{
								eventArgs += MyFormBase.LT("", driverNum);
							}
							if (mechanicNum > 0)
							{
								if (driverNum > 0)
								{
									eventArgs += MyFormBase.LT("と、");
								}
								eventArgs += MyFormBase.LT("", mechanicNum);
							}
							if (arg1_ == 2 && mechanicNum == 0)
							{
								apdat_.ExecEvent(256, eventArgs, null);
							}
							else
							{
								apdat_.ExecEvent(203, eventArgs, null);
							}
						}
					}
					else if (type_ == 22)
					{
						ary1_ = new Vector();
						for (int i = 0; i < apdat_.groups_.Length; i++)
						{
							for (int j = 0; j < apdat_.groups_[i].mechanic_.Size(); j++)
							{
								int id = ((java.lang.JInteger)apdat_.groups_[i].mechanic_.ElementAt(j)).IntValue();
								int index = ary1_.Size();
								// Mechanics stand two to a column, 20 pixels apart, the second 12
								// pixels right and 8 pixels up. For example, index 3 gives x 32, y
								// -8.
								int x = 20 * (index / 2) + 12 * (index % 2);
								int y = index % 2 * -8;
								ary1_.AddElement(new int[]{id, x, y});
							}
						}
						int driverCount = 1;
						int mechanicRows = (ary1_.Size() + 1) / 2;
						for (int i = 0; i < apdat_.groups_.Length; i++)
						{
							if (apdat_.groups_[i].driver_ == -1)
							{
								continue;
							}
							// Drivers follow after the mechanic columns. With 3 mechanics (2
							// columns), the first driver stands at x 60 and the next at 80.
							int x = 20 * (mechanicRows + driverCount);
							int y = 0;
							ary1_.AddElement(new int[]{apdat_.groups_[i].driver_, x, y});
							driverCount++;
						}
						// A team without members yet (a new game) has no figures to span.
						int left = ary1_.Size() == 0 ? 0 : ((int[])ary1_.FirstElement())[1] - 8;
						int right = ary1_.Size() == 0 ? 0 : ((int[])ary1_.LastElement())[1] + 8;
						// list1_ holds the span of the figures: 8 pixels left of the first and 8
						// pixels right of the last.
						list1_ = new int[]{left, right};
					}
					else if (type_ == 23)
					{
						// Free characters with flag 4 and a nonzero state are listed, most
						// expensive first.
						ary = new Vector();
						for (int i = 0; i < apdat_.characters_.Length; i++)
						{
							data.Character ch = apdat_.characters_[i];
							if (ch.team_ != -1 || !ch.Check(4) || ch.state_ == 0)
							{
								continue;
							}
							ary.AddElement(new java.lang.JInteger(i));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								if (apdat_.characters_[list1_[j - 1]].cost_ < apdat_.characters_[list1_[j]].cost_)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
					}
					else if (type_ == 33)
					{
						// Same as type 23, but for characters with flag 8.
						ary = new Vector();
						for (int i = 0; i < apdat_.characters_.Length; i++)
						{
							data.Character ch = apdat_.characters_[i];
							if (ch.team_ != -1 || !ch.Check(8) || ch.state_ == 0)
							{
								continue;
							}
							ary.AddElement(new java.lang.JInteger(i));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								if (apdat_.characters_[list1_[j - 1]].cost_ < apdat_.characters_[list1_[j]].cost_)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
					}
					else if (type_ == 34)
					{
						// value1_ must be a group index set by the caller; list1_ gets that
						// group's mechanic ids.
						game.Group group = apdat_.groups_[value1_];
						ary = new Vector();
						for (int i = 0; i < group.mechanic_.Size(); i++)
						{
							int id = ((java.lang.JInteger)group.mechanic_.ElementAt(i)).IntValue();
							ary.AddElement(new java.lang.JInteger(id));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
					}
					else if (type_ == TYPE_GROUPINFO)
					{
						game.Group group = apdat_.groups_[value1_];
						ary = new Vector();
						ary.AddElement(new java.lang.JInteger(0));
						ary.AddElement(new java.lang.JInteger(3));
						ary.AddElement(new java.lang.JInteger(4));
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						// The driver slot is always first, -1 when empty, and -2 is appended while
						// the group has room for another mechanic.
						if (group.driver_ == -1)
						{
							ary.AddElement(new java.lang.JInteger(-1));
						}
						else
						{
							ary.AddElement(new java.lang.JInteger(group.driver_));
						}
						for (int i = 0; i < group.mechanic_.Size(); i++)
						{
							ary.AddElement(group.mechanic_.ElementAt(i));
						}
						if (group.mechanic_.Size() < apdat_.GetMechanicMax())
						{
							ary.AddElement(new java.lang.JInteger(-2));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
					}
					else if (type_ == 31)
					{
						// list1_ holds the owned car models (state 1), list2_ the drive data with
						// state 1, and list3_ two zero slots.
						ary = new Vector();
						for (int i = 0; i < apdat_.carData_.Length; i++)
						{
							if (apdat_.carData_[i].state_ == 1)
							{
								ary.AddElement(new java.lang.JInteger(i));
							}
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						for (int i = 0; i < apdat_.driveData_.Length; i++)
						{
							if (apdat_.driveData_[i].state_ == 1)
							{
								ary.AddElement(new java.lang.JInteger(i));
							}
						}
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						list3_ = new int[2];
					}
					else if (type_ == 32 || type_ == TYPE_TAKEPARTS)
					{
						// list1_ comes from the caller and may start with -1, which is kept in
						// front and left out of the sort.
						int start = 0;
						if (list1_[0] == -1)
						{
							start = 1;
						}
						// Parts are grouped by type, higher rank first, with the same key form as
						// type 35 but type * 100.
						for (int i = start; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								int prev = apdat_.partsData_[list1_[j - 1]].type_ * 100 - apdat_.partsData_[list1_[j - 1]].rank_;
								int cur = apdat_.partsData_[list1_[j]].type_ * 100 - apdat_.partsData_[list1_[j]].rank_;
								if (prev > cur)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
						Vector partsLists = new Vector();
						Vector partsTypes = new Vector();
						for (int t = 0; t < apdat_.partsTypeData_.Length; t++)
						{
							ary = new Vector();
							for (int i = 0; i < list1_.Length; i++)
							{
								int id = list1_[i];
								if (id != -1 && apdat_.partsData_[id].type_ == t)
								{
									ary.AddElement(new java.lang.JInteger(id));
								}
							}
							if (ary.Size() > 0)
							{
								partsTypes.AddElement(new java.lang.JInteger(t));
								partsLists.AddElement(apdat_.IntegerVectorToIntAry(ary));
							}
						}
						// Tab 0 is the caller's sorted list, including any leading -1, and each
						// later tab holds one parts type, as in type 35.
						qlist1_ = new int[partsLists.Size() + 1][];
						qlist1_[0] = list1_;
						list1_ = new int[partsLists.Size() + 1];
						list1_[0] = -1;
						for (int i = 0; i < partsLists.Size(); i++)
						{
							list1_[i + 1] = ((java.lang.JInteger)partsTypes.ElementAt(i)).IntValue();
							qlist1_[i + 1] = (int[])partsLists.ElementAt(i);
						}
						// The cursor starts on arg1_'s position in the full list; if arg1_ is not
						// there, select_ keeps its value.
						for (int i = 0; i < qlist1_[0].Length; i++)
						{
							if (qlist1_[0][i] == arg1_)
							{
								select_ = i;
								break;
							}
						}
						// Tab 0 remembers its cursor in list3_ and its scroll in list4_, computed
						// for a view of 5 rows.
						list3_ = new int[partsLists.Size() + 1];
						list4_ = new int[partsLists.Size() + 1];
						list3_[0] = select_;
						ScrollUpdate(qlist1_[0].Length, 5, list3_[0]);
						list4_[0] = scrollValue_;
					}
					else if (type_ == 29)
					{
						ary = new Vector();
						for (int i = 0; i < apdat_.itemData_.Length; i++)
						{
							data.ItemData item = apdat_.itemData_[i];
							if (item.category_ != 1)
							{
								continue;
							}
							if (item.state_ == 1)
							{
								ary.AddElement(new java.lang.JInteger(i));
							}
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								int prev = list1_[j - 1];
								if (apdat_.itemData_[prev].state_ == 1)
								{
									prev += 1000;
								}
								int cur = list1_[j];
								if (apdat_.itemData_[cur].state_ == 1)
								{
									cur += 1000;
								}
								if (prev > cur)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
						list2_ = new int[apdat_.itemData_.Length];
					}
					else if (type_ == TYPE_GETITEM)
					{
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						// The GET ITEM window uses event picture 2, as the other result screens
						// do, and sets jingle 5.
						jingle_ = 5;
					}
					else if (type_ == TYPE_GARAGE || type_ == TYPE_RACE_MACHINE)
					{
						// Only TYPE_GARAGE fills list1_ here, with every slot index from 0 to
						// garage_.Length - 1, empty slots included.
						if (type_ == TYPE_GARAGE || type_ == TYPE_SCRAP || type_ == TYPE_SALE_CAR)
						{
							ary = new Vector();
							for (int i = 0; i < apdat_.garage_.Length; i++)
							{
								if (type_ == TYPE_GARAGE)
								{
									ary.AddElement(new java.lang.JInteger(i));
								}
							}
							list1_ = apdat_.IntegerVectorToIntAry(ary);
						}
					}
					else if (type_ == 27)
					{
						// One slot per sponsor, starting at 0.
						list2_ = new int[apdat_.sponsorData_.Length];
					}
					else if (type_ == TYPE_DEVELOPED_MACHINE)
					{
						game.Group group = apdat_.groups_[arg1_];
						game.Car car = group.car_;
						data.CarData cd = car.GetData();
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						list1_ = new int[3];
						list2_ = new int[3];
						// list3_ compares the new car's sum of status 0 to 2 with the model's base
						// sum for the car's drive.
						int baseSum = cd.GetStatus(car.drive_, 0) + cd.GetStatus(car.drive_, 1) + cd.GetStatus(car.drive_, 2);
						int carSum = car.status_[0] + car.status_[1] + car.status_[2];
						list3_ = new int[]{carSum, baseSum};
					}
					else if (type_ == TYPE_DEVELOPED_PARTS)
					{
						game.Group group = apdat_.groups_[arg1_];
						game.Car car = group.car_;
						data.CarData cd = car.GetData();
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						list1_ = new int[list4_.Length];
						list2_ = new int[list4_.Length];
						// list4_ comes from the caller as part slot indices; the sum of their
						// column 3 is compared with 100 per slot. For example, two slots holding
						// 60 and 75 give {135, 200}.
						int max = list4_.Length * 100;
						int sum = 0;
						for (int i = 0; i < list4_.Length; i++)
						{
							sum += car.parts_[list4_[i]][3];
						}
						list3_ = new int[]{sum, max};
					}
				}
			}
			return true;
		}
	}
}

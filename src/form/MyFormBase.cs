using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	/// <summary>
	/// Base of every game form: the shared services (canvas, form manager, game data, view,
	/// application), the dialog slot, stack helpers, the common window frame and the text helpers.
	/// </summary>
	public class MyFormBase : FormBase
	{
		/// <summary>Indices into the array DrawWindow returns.</summary>
		public const int WNDRET_LEFT = 0;
		public const int WNDRET_TOP = 1;
		public const int WNDRET_RIGHT = 2;
		public const int WNDRET_BOTTOM = 3;
		public const int WNDRET_BOX_LEFT = 4;
		public const int WNDRET_BOX_TOP = 5;
		public const int WNDRET_BOX_RIGHT = 6;
		public const int WNDRET_BOX_BOTTOM = 7;

		/// <summary>DrawWindow flags: draw the inner box, draw the left/right page arrows.</summary>
		public const int WNDFLAG_BOX = 1;
		public const int WNDFLAG_LEFT_ARW = 2;
		public const int WNDFLAG_RIGHT_ARW = 4;

		// DoJa key codes sent by the page-arrow touch areas.
		private const int KEYCODE_LEFT = 16;
		private const int KEYCODE_RIGHT = 18;

		protected Canvas canvas_;
		protected FormManager formMan_;
		protected AppData apdat_;
		protected surface.GameView view_;
		protected IApplication app_;

		/// <summary>The form this one opened and waits on (its result_ is read when it closes).</summary>
		public SubForm dialog_;

		// Set in the constructor: SubForms are built and filled before their Init runs.
		public MyFormBase(int id) : base(id)
		{
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			apdat_ = AppData.GetInstance();
			view_ = surface.GameView.GetInstance();
			app_ = IApplication.GetCurrentApp();
		}

		/// <summary>Pushes over the current form, as AppData.Push does, so forms come up in the order they are pushed.</summary>
		public bool Push(FormBase form)
		{
			return apdat_.Push(form);
		}

		public bool Pop()
		{
			return formMan_.Pop(this);
		}

		/// <summary>True while this form is the top form, the one that gets the input.</summary>
		public bool Active()
		{
			return apdat_.IsTopForm(this);
		}

		public void SetSoftLabel(string left, string right, Image leftImg, Image rightImg)
		{
			softLabels_ = new string[] { left, right };
			// The soft keys show the top form's labels; a form below (or one already popped)
			// keeps its own for when it is the top again.
			if (formMan_.GetFormIndex(this) == formMan_.GetFormsNum() - 1)
			{
				canvas_.SetSoftLabel(left, right, leftImg, rightImg);
			}
		}

		/// <summary>
		/// The form's own soft labels come back when it is the top form again.
		/// </summary>
		public override bool Resume()
		{
			if (softLabels_ != null)
			{
				canvas_.SetSoftLabel(softLabels_[0], softLabels_[1], null, null);
			}
			return base.Resume();
		}

		private string[] softLabels_;

		public int[] DrawWindow(Graphics g, int w, int h, string title, int side, int header, int footer, int p8, int flags)
		{
			return DrawWindow(g, w, h, title, side, header, footer, p8, flags, 0, 1);
		}

		/// <summary>
		/// Draws a window of w×h centred in the 240×240 area, with the title in its 17-pixel bar,
		/// and (WNDFLAG_BOX) an inner box inset by side at the left and right, header below the bar
		/// and footer above the bottom. With more than one page the title gets " page/pages" and
		/// page arrows are added (also with WNDFLAG_LEFT_ARW/RIGHT_ARW). p8 is not used.
		/// Returns the WNDRET_* edges.
		/// </summary>
		public int[] DrawWindow(Graphics g, int w, int h, string title, int side, int header, int footer, int p8, int flags, int page, int pageCount)
		{
			if (pageCount > 1)
			{
				title = title + " " + (page + 1) + "/" + pageCount;
				flags |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
			}
			apdat_.DrawWindow(g, w, h, 0, title);
			int left = cfg.MyConfig.SCREEN_WIDTH / 2 - w / 2;
			int top = cfg.MyConfig.SCREEN_HEIGHT / 2 - h / 2 - 1;
			int[] ret = new int[]{left, top, left + w, top + h, left + side, top + 17 + header, left + w - side, top + h - footer};
			if ((flags & WNDFLAG_BOX) != 0)
			{
				apdat_.DrawBox(g, ret[WNDRET_BOX_LEFT], ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_RIGHT], ret[WNDRET_BOX_BOTTOM]);
			}
			if (Active())
			{
				int d = formMan_.loopCounter_ % 20 / 5;
				if ((flags & WNDFLAG_LEFT_ARW) != 0)
				{
					apdat_.resCom_.DrawSeb(g, left + 14 - d, top + 8, 5, 3);
					surface.GameView.AddTouch(g, 1, left + 14 - d, top + 8, apdat_.resCom_.seb[5], 3, KEYCODE_LEFT);
				}
				if ((flags & WNDFLAG_RIGHT_ARW) != 0)
				{
					apdat_.resCom_.DrawSeb(g, left + w - 14 + d, top + 8, 5, 1);
					surface.GameView.AddTouch(g, 1, left + w - 14 + d, top + 8, apdat_.resCom_.seb[5], 1, KEYCODE_RIGHT);
				}
			}
			return ret;
		}

		private int pushedFontSize_;

		/// <summary>Sets the font size until BackFontSize.</summary>
		public void PushFontSize(Graphics g, int size)
		{
			Font font = g.GetFont(null);
			pushedFontSize_ = font.GetSize();
			Lib.SetFontSize(g, font, size);
		}

		public void BackFontSize(Graphics g)
		{
			Lib.SetFontSize(g, g.GetFont(null), pushedFontSize_);
		}

		/// <summary>Translates fmt.</summary>
		public static string LT(string fmt)
		{
			return Language.TranslateText(fmt, true);
		}

		/// <summary>Translates fmt and fills &lt;0&gt;, &lt;1&gt;… with the tab-separated args.</summary>
		public static string LT(string fmt, string args)
		{
			return StringUtil.Replace(LT(fmt), args);
		}

		public static string LT(string fmt, long n)
		{
			return LT(fmt, n.ToString());
		}

		/// <summary>
		/// Per-language font spec "size,dx,dy" (empty parts keep the default) for the DrawString
		/// overload in FontSpecDrawing.
		/// </summary>
		public static int[] LF(string spec)
		{
			string[] parts = StringUtil.Split(spec, ",");
			int[] lf = new int[3];
			for (int i = 0; i < parts.Length && i < lf.Length; i++)
			{
				if (parts[i].Length > 0)
				{
					lf[i] = int.Parse(parts[i]);
				}
			}
			return lf;
		}

		/// <summary>
		/// Money text for an amount in 万円 with the given unit ("万", "万円"); with the dollar setting
		/// it is shown in dollars at ¥100 = $1.
		/// </summary>
		public static string YEN(string unit, long amount)
		{
			if (AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_CURRENCY] == 1)
			{
				return "$" + AppData.CommaSeparate(amount * 100L);
			}
			return AppData.CommaSeparate(amount) + LT(unit);
		}

		/// <summary>Comma-separated number followed by the unit.</summary>
		public static string UNI(string unit, long value)
		{
			return AppData.CommaSeparate(value) + LT(unit);
		}

		public static bool En()
		{
			return Language.GetLanguageCode() == "en-US";
		}

		public static bool Jp()
		{
			return Language.GetLanguageCode() == "ja-JP";
		}

		/// <summary>The settings rows of the config screen (SubForm.CONFIG_VALUES); other kinds go to the base.</summary>
		public override int GetTouchValue(int type, int index)
		{
			AppData ad = apdat_;
			switch ((int)(type & 0xFFFF0000L))
			{
			case 0x60000:
				return ad.save_ != null ? ad.save_.ints[AppData.SAVEI_QUALITY] : ad.sysSave_.ints[AppData.SYSSAVEI_TITLE_QUALITY];
			case 0x70000:
				return ad.save_.ints[AppData.SAVEI_GAME_SPEED];
			case 0x80000:
				return ad.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL];
			case 0x90000:
				return ad.sysSave_.ints[AppData.SYSSAVEI_SE_LEVEL];
			case 0xA0000:
				return ad.sysSave_.ints[AppData.SYSSAVEI_CURRENCY];
			case 0xB0000:
				return ad.sysSave_.ints[AppData.SYSSAVEI_SCREEN_ORIENTATION];
			case 0x130000:
				return ad.sysSave_.ints[AppData.SYSSAVEI_DISP_SPEED];
			}
			return base.GetTouchValue(type, index);
		}

		/// <summary>
		/// Stores a settings row and applies it (filtering, volume, orientation). value is the low
		/// 16 bits of a touch value, so the orientation's -1 may come as 0xFFFF.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			AppData ad = apdat_;
			switch ((int)(type & 0xFFFF0000L))
			{
			case 0x60000:
				if (ad.save_ != null)
				{
					ad.save_.ints[AppData.SAVEI_QUALITY] = value;
				}
				else
				{
					ad.sysSave_.ints[AppData.SYSSAVEI_TITLE_QUALITY] = value;
				}
				canvas_.SetLinearFilterEnable(value == 1);
				break;
			case 0x70000:
				ad.save_.ints[AppData.SAVEI_GAME_SPEED] = value;
				break;
			case 0x80000:
			case 0x90000:
				int ch = (type & 0xFFFF0000) == 0x80000 ? 0 : 1;
				ad.sysSave_.ints[ch == 0 ? AppData.SYSSAVEI_BGM_LEVEL : AppData.SYSSAVEI_SE_LEVEL] = value;
				SoundPlayer.GetInstance().SetVolume(ch, value * 51);
				SoundPlayer.GetInstance().SetMute(ch, value == 0);
				break;
			case 0xA0000:
				ad.sysSave_.ints[AppData.SYSSAVEI_CURRENCY] = value;
				break;
			case 0xB0000:
				value = (short)value;
				// The trial keeps the orientation fixed.
				if (value == -1 && Config.TRIAL_VERSION && GameDefines.ADMOB_ENABLE)
				{
					break;
				}
				ad.sysSave_.ints[AppData.SYSSAVEI_SCREEN_ORIENTATION] = value;
				if (value == -1)
				{
					app_.ResetOrientation();
				}
				else
				{
					app_.SetOrientation(value);
				}
				break;
			case 0x130000:
				ad.sysSave_.ints[AppData.SYSSAVEI_DISP_SPEED] = value;
				break;
			default:
				base.SetTouchValue(type, value);
				break;
			}
		}
	}

	/// <summary>Draws text with a MyFormBase.LF font spec (size, dx, dy), restoring the size after.</summary>
	public static class FontSpecDrawing
	{
		public static void DrawString(this Graphics g, int[] lf, string text, float x, float y)
		{
			Font font = g.GetFont(null);
			int size = font.GetSize();
			if (lf[0] > 0)
			{
				Lib.SetFontSize(g, font, lf[0]);
			}
			g.DrawString(text, x + lf[1], y + lf[2]);
			Lib.SetFontSize(g, font, size);
		}
	}
}

using System;
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.ui;

namespace bririlin.unity.surface
{
	/// <summary>
	/// The touch surface: keeps the touch areas the top form registered in its last Draw and turns a
	/// tap into touch values and key presses for the top form.
	/// </summary>
	public class SurfaceManagerBase
	{
		private const long KEY_OK = 1L << 20;

		/// <summary>A touch area in screen coordinates.</summary>
		private class Area
		{
			public int type, x, y, w, h, value;
			public TouchOption option;
		}

		private readonly List<Area> areas_ = new List<Area>();

		/// <summary>Follows the device orientation; the screen stand-in does not rotate.</summary>
		public void CheckScreenRotation()
		{
		}

		public void ClearTouches()
		{
			areas_.Clear();
		}

		/// <summary>Registers an area (screen coordinates), grown by the option's margin.</summary>
		public void AddTouch(int type, int x, int y, int w, int h, int value, TouchOption option)
		{
			if (option != null && option.margin_ != null)
			{
				x -= option.margin_[0];
				w += option.margin_[0] + option.margin_[1];
				y -= option.margin_[2];
				h += option.margin_[2] + option.margin_[3];
			}
			Area area = new Area();
			area.type = type;
			area.x = x;
			area.y = y;
			area.w = w;
			area.h = h;
			area.value = value;
			area.option = option;
			areas_.Add(area);
		}

		/// <summary>
		/// A tap at (x, y): the top form's OnTouchEvent sees it first; unless it handles it, the area
		/// registered last that contains the point acts by its type.
		/// </summary>
		public void Tap(int x, int y)
		{
			FormBase form = FormManagerBase.manager_ == null ? null : FormManagerBase.manager_.GetTopForm();
			if (form == null || form.OnTouchEvent(new TouchEvent(x, y)))
			{
				return;
			}
			for (int i = areas_.Count - 1; i >= 0; i--)
			{
				Area a = areas_[i];
				if (x >= a.x && y >= a.y && x < a.x + a.w && y < a.y + a.h)
				{
					Act(form, a, x, y);
					return;
				}
			}
		}

		private static void Act(FormBase form, Area a, int x, int y)
		{
			Canvas canvas = Canvas.GetInstance();
			TouchOption o = a.option;
			int v = a.value;
			switch (a.type)
			{
			case 0:
				// Title menu item: the bare index goes in as kind 0x30000 and is confirmed.
				form.SetTouchValue(0x30000 | v, v);
				canvas.PressKey(KEY_OK);
				break;
			case 1:
				// Arrow sprite: the value is a DoJa key code.
				canvas.PressKey(1L << v);
				break;
			case 3:
			case 8:
			case 9:
				// Command and menu rows: select and confirm.
				Set(form, v);
				canvas.PressKey(KEY_OK);
				break;
			case 4:
				// Click.
				canvas.PressKey(KEY_OK);
				break;
			case 11:
				// List row: selects; with flag 16 a tap on the row already selected confirms it.
				if (o != null && (o.flags_ & 16) != 0 && form.GetTouchValue(v, 0) == (short)v)
				{
					canvas.PressKey(KEY_OK);
				}
				Set(form, v);
				break;
			case 12:
			{
				// Scroll bar: the row at the tap's height goes to the selection kind of the data.
				int row = Math.Clamp((y - a.y) * o.data_[0] / Math.Max(1, a.h), 0, Math.Max(0, o.data_[0] - 1));
				form.SetTouchValue((int)(o.data_[2] & 0xFFFF0000L) | row, row);
				break;
			}
			case 19:
			{
				// Drag slider: the step under the tap.
				int step = Math.Clamp((x - o.drag_[0]) * o.drag_[4] / Math.Max(1, o.drag_[2]), 0, o.drag_[4] - 1);
				form.SetTouchValue(v | step, step);
				break;
			}
			default:
				// 6 config values, 20/21 step arrows.
				Set(form, v);
				break;
			}
			if (o != null && o.extend_ != 0)
			{
				Set(form, o.extend_);
			}
		}

		/// <summary>Kind 0x10000 is a key press of the DoJa key code in the low part; other kinds go to SetTouchValue.</summary>
		private static void Set(FormBase form, int v)
		{
			if ((v & 0xFFFF0000L) == 0x10000)
			{
				Canvas.GetInstance().PressKey(1L << (v & 0xFFFF));
			}
			else
			{
				form.SetTouchValue(v, (short)v);
			}
		}
	}
}

using System;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace surface
{
	/// <summary>
	/// The game's view on the screen (240x240, no side soft keys) and the touch areas the forms
	/// register while they draw.
	/// </summary>
	public class GameView
	{
		private static readonly GameView instance_ = new GameView();

		public static GameView GetInstance()
		{
			return instance_;
		}

		public int GetGameWidth()
		{
			return Canvas.WIDTH;
		}

		public int GetGameHeight()
		{
			return Canvas.HEIGHT;
		}

		public int GetSideSoftWidth()
		{
			return 0;
		}

		/// <summary>An area over the whole screen.</summary>
		public static void AddTouch(int type)
		{
			AddTouch(type, null);
		}

		public static void AddTouch(int type, TouchOption option)
		{
			Canvas.GetInstance().GetSurfaceManager().AddTouch(type, 0, 0, Canvas.WIDTH, Canvas.HEIGHT, 0, option);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h)
		{
			AddTouch(g, type, x, y, w, h, 0, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value)
		{
			AddTouch(g, type, x, y, w, h, value, null);
		}

		/// <summary>An area the size of the sprites of one seb frame drawn at (x, y).</summary>
		public static void AddTouch(Graphics g, int type, int x, int y, Seb seb, int frame, int value)
		{
			int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
			foreach (int[] s in seb.GetSprites(frame))
			{
				if (s[1] >= 0)
				{
					left = Math.Min(left, s[6]);
					top = Math.Min(top, s[7]);
					right = Math.Max(right, s[6] + s[4]);
					bottom = Math.Max(bottom, s[7] + s[5]);
				}
			}
			if (left <= right)
			{
				AddTouch(g, type, x + left, y + top, right - left, bottom - top, value, null);
			}
		}

		/// <summary>An area at (x, y) in the graphics' coordinates; the option may be null.</summary>
		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value, TouchOption option)
		{
			Canvas.GetInstance().GetSurfaceManager().AddTouch(type, g.GetOriginX() + x, g.GetOriginY() + y, w, h, value, option);
		}
	}
}

using bririlin.unity.surface;
using bririlin.unity.ui;

namespace system.form
{
	/// <summary>
	/// The language switch of the title screen. The game ships in Japanese only, so the button
	/// shows the language and a touch has nothing to change.
	/// </summary>
	public class LanguageForm
	{
		public static void DrawButton(Graphics g, System.Action onChanged, int y)
		{
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawStringBold("日本語", 5, y, Graphics.GetColorOfRGB(0, 0, 0), 17);
		}

		/// <summary>Whether the touch was on the button and handled; false, so it goes to the form.</summary>
		public static bool OnTouchEvent(TouchEvent e)
		{
			return false;
		}
	}
}

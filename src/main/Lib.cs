using bririlin.unity.ui;

namespace main
{
	/// <summary>
	/// Drawing helpers shared by the forms.
	/// </summary>
	public static class Lib
	{
		/// <summary>
		/// Sets the size of font, the current font of g, so g draws its text in that size.
		/// </summary>
		public static void SetFontSize(Graphics g, Font font, int size)
		{
			font.SetSize(size);
		}
	}
}

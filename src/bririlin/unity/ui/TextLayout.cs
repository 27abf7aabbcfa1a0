using System.Collections.Generic;

namespace bririlin.unity.ui {
	/// <summary>
	/// Text laid out in a box: broken at '\n' and wrapped to the width (after the last space of
	/// the line if it has one, else before the character that overflows), coloured by the tags
	/// Graphics.DrawString2 knows. Lines are font size plus line space apart; lines that do not
	/// fit the height are not drawn. A new text is revealed one character per Frame() until
	/// Flush() shows it all (typewriter).
	/// </summary>
	public class TextLayout {
		string text_ = string.Empty;
		int length_;	// characters without the tags
		int shown_;	// characters revealed
		int color_;
		float width_, height_;	// 0: no wrapping / no height limit
		int lineSpace_;
		int fontSize_;	// 0: the size of the Graphics' font

		public TextLayout() {
		}

		/// <summary>What the two flags chose is not known; neither is read.</summary>
		public TextLayout(bool flag1, bool flag2) {
		}

		/// <summary>Sets the text and starts revealing it from the first character.</summary>
		public void SetText(string text) {
			int[] colors;
			text_ = text;
			length_ = Graphics.ParseTags(text, out colors).Length;
			shown_ = 0;
		}

		public string GetText() {
			return text_;
		}

		/// <summary>The colour of text outside colour tags.</summary>
		public void SetColor(int color) {
			color_ = color;
		}

		public void SetSize(float width, float height) {
			width_ = width;
			height_ = height;
		}

		public void SetLineSpace(int space) {
			lineSpace_ = space;
		}

		public void SetFontSize(int size) {
			fontSize_ = size;
		}

		public void Flush() {
			shown_ = length_;
		}

		public void Frame() {
			if (shown_ < length_) {
				shown_++;
			}
		}

		public bool IsEnd() {
			return shown_ >= length_;
		}

		public void Draw(Graphics g, int x, int y) {
			Draw(g, x, y, 0);
		}

		/// <summary>Draws text wrapped in the w by h box at x, y; lineSpace pixels between lines.</summary>
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace) {
			Draw(g, text, x, y, w, h, color, lineSpace, 0);
		}

		/// <summary>As above; the anchor bits place each line in the width and the lines in the height.</summary>
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor) {
			TextLayout layout = new TextLayout();
			layout.SetText(text);
			layout.Flush();
			layout.SetColor(color);
			layout.SetSize(w, h);
			layout.SetLineSpace(lineSpace);
			layout.Draw(g, x, y, anchor);
		}

		void Draw(Graphics g, int x, int y, int anchor) {
			int[] colors;
			string plain = Graphics.ParseTags(text_, out colors);
			for (int i = 0; i < colors.Length; i++) {
				if (colors[i] < 0) {
					colors[i] = color_;
				}
			}
			Font font = new Font(fontSize_ > 0 ? fontSize_ : g.GetFont().GetSize());
			List<int> lines = Wrap(plain, font);
			int lineHeight = font.GetHeight() + lineSpace_;
			int count = lines.Count / 2;
			if (height_ > 0 && count > (int)(height_ + lineSpace_) / lineHeight) {
				count = (int)(height_ + lineSpace_) / lineHeight;
			}
			if (height_ > 0) {
				y += Graphics.AnchorOffset((int)height_ - (count * lineHeight - lineSpace_), anchor, Graphics.VCENTER, Graphics.BOTTOM);
			}
			for (int i = 0; i < count; i++) {
				int start = lines[i * 2], end = System.Math.Min(lines[i * 2 + 1], shown_);
				if (start >= end) {
					continue;
				}
				int left = x;
				if (width_ > 0) {
					left += Graphics.AnchorOffset((int)width_ - font.StringWidth(plain.Substring(start, lines[i * 2 + 1] - start)), anchor, Graphics.HCENTER, Graphics.HRIGHT);
				}
				g.DrawPieces(plain, colors, start, end, left, y + i * lineHeight, font);
			}
		}

		/// <summary>The lines of s as start, end pairs.</summary>
		List<int> Wrap(string s, Font font) {
			List<int> lines = new List<int>();
			int start = 0, space = -1;
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\n') {
					lines.Add(start);
					lines.Add(i);
					start = i + 1;
					space = -1;
					continue;
				}
				if (s[i] == ' ') {
					space = i;
				}
				if (width_ > 0 && i > start && font.StringWidthF(s.Substring(start, i - start + 1)) > width_) {
					// a space that overflows ends the line; otherwise break after the last space
					lines.Add(start);
					lines.Add(space > start ? space : i);
					start = space > start ? space + 1 : i;
					space = -1;
				}
			}
			lines.Add(start);
			lines.Add(s.Length);
			return lines;
		}
	}
}

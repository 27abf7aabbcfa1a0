using System;
using System.Collections.Generic;
using System.Text;

namespace bririlin.unity.ui {
	/// <summary>
	/// Draws into an Image's ARGB pixels. A point (x, y) is moved by the origin, then mapped by the
	/// matrix stack to a pixel; everything is cut to the clip rectangle. Fills, lines, arcs and
	/// blits combine with the render mode: REPL and ADD give src*srcRatio/255 + dst*dstRatio/255,
	/// SUB gives dst*dstRatio/255 - src*srcRatio/255 per channel (normal is REPL 255/0). Glyphs are
	/// the engine's to render, so the DrawString family records each string with its pixel
	/// position and colour in drawnTexts_ and draws nothing.
	/// </summary>
	public class Graphics {
		/// <summary>Anchor bits; left (1) and top (16) are the default.</summary>
		public const int HCENTER = 2, HRIGHT = 4, VCENTER = 32, BOTTOM = 64;

		/// <summary>A string drawn this frame: text, top-left pixel and RGB colour.</summary>
		public struct DrawnText {
			public string text;
			public int x, y, color;
		}

		/// <summary>Strings drawn since Canvas.BeginPaint cleared the list, in drawing order.</summary>
		public static List<DrawnText> drawnTexts_ = new List<DrawnText>();

		static bool autoTextLayout_;

		Image target_;
		int color_;
		Font font_ = new Font(12);
		int originX_, originY_;
		int flipMode_;
		int[] renderMode_ = { 0, 255, 0 };	// operator, source ratio, destination ratio
		Stack<int[]> renderModes_ = new Stack<int[]>();
		int[] clip_;	// left, top, right, bottom in pixels; right and bottom exclusive
		Stack<int[]> clips_ = new Stack<int[]>();
		Matrix matrix_ = new Matrix();
		Stack<Matrix[]> matrices_ = new Stack<Matrix[]>();	// {matrix before the push, pushed matrix}

		public Graphics(Image target) {
			target_ = target;
			clip_ = Full();
		}

		/// <summary>Kept for the port's text layout switch; glyph layout is the engine's.</summary>
		public static void SetAutoTextLayout(bool enable) {
			autoTextLayout_ = enable;
		}

		public static int GetColorOfRGB(int r, int g, int b) {
			return (r & 255) << 16 | (g & 255) << 8 | (b & 255);
		}

		public void SetColor(int rgb) {
			color_ = rgb & 0xFFFFFF;
		}

		public void SetColor(int r, int g, int b) {
			color_ = GetColorOfRGB(r, g, b);
		}

		public int GetColor() {
			return color_;
		}

		/// <summary>The current font; changing its size changes the size text is drawn in.</summary>
		public Font GetFont(object key = null) {
			return font_;
		}

		public void SetOrigin(int x, int y) {
			originX_ = x;
			originY_ = y;
		}

		public int GetOriginX() {
			return originX_;
		}

		public int GetOriginY() {
			return originY_;
		}

		/// <summary>0 none, 1 horizontal, 2 vertical, 3 both: mirrors what DrawImage draws.</summary>
		public void SetFlipMode(int mode) {
			flipMode_ = mode;
		}

		/// <summary>op 0 REPL, 1 ADD, 2 SUB with the ratios (0..255) of source and destination.</summary>
		public void SetRenderMode(int op, int srcRatio, int dstRatio) {
			renderMode_ = new int[] { op, srcRatio, dstRatio };
		}

		/// <summary>The ratios alpha and 255 - alpha: SetRenderMode(1, 128) mixes half and half.</summary>
		public void SetRenderMode(int op, int alpha) {
			SetRenderMode(op, alpha, 255 - alpha);
		}

		public void SetRenderMode() {
			SetRenderMode(0, 255, 0);
		}

		public void PushRenderMode(int op, int srcRatio, int dstRatio) {
			renderModes_.Push(renderMode_);
			SetRenderMode(op, srcRatio, dstRatio);
		}

		public void PopRenderMode() {
			renderMode_ = renderModes_.Pop();
		}

		public int GetRenderModeOperator() {
			return renderMode_[0];
		}

		public int GetRenderModeSrcRatio() {
			return renderMode_[1];
		}

		/// <summary>Replaces the clip (not stacked).</summary>
		public void SetClip(float x, float y, float w, float h) {
			clip_ = Intersect(Rect(x, y, w, h), Full());
		}

		public void ClearClip() {
			clip_ = Full();
		}

		/// <summary>Pushes the clip and sets the rectangle, cut to the current clip if intersect.</summary>
		public void ClipRect(int x, int y, int w, int h, bool intersect) {
			clips_.Push(clip_);
			clip_ = Intersect(Rect(x, y, w, h), intersect ? clip_ : Full());
		}

		public void PopClip() {
			clip_ = clips_.Pop();
		}

		/// <summary>Later drawing is mapped by m first, then by the matrices pushed before.</summary>
		public void PushMatrix(Matrix m) {
			matrices_.Push(new Matrix[] { matrix_, m });
			matrix_ = matrix_.Concat(m);
		}

		public void PopMatrix() {
			matrix_ = matrices_.Pop()[0];
		}

		/// <summary>
		/// Maps x, y into the space of the matrix pushed last, so that they still name the pixel
		/// they named before the push.
		/// </summary>
		public void BeginLocalCoordination(ref int x, ref int y) {
			Matrix m = matrices_.Peek()[1];
			x = (int)((x + originX_ - m.tx_) / m.sx_) - originX_;
			y = (int)((y + originY_ - m.ty_) / m.sy_) - originY_;
		}

		/// <summary>Ends the local coordinates; the mapped values belong to the caller, so nothing is restored.</summary>
		public void EndLocalCoordination() {
		}

		public void FillRect(float x, float y, float w, float h) {
			int[] r = Intersect(Rect(x, y, w, h), clip_);
			int argb = Opaque(color_);
			for (int py = r[1]; py < r[3]; py++) {
				for (int px = r[0]; px < r[2]; px++) {
					Plot(px, py, argb);
				}
			}
		}

		/// <summary>The outline covers w + 1 by h + 1 pixels, as in DoJa.</summary>
		public void DrawRect(float x, float y, float w, float h) {
			FillRect(x, y, w + 1, 1);
			if (h > 0) {
				FillRect(x, y + h, w + 1, 1);
				FillRect(x, y + 1, 1, h - 1);
				FillRect(x + w, y + 1, 1, h - 1);
			}
		}

		public void DrawLine(float x1, float y1, float x2, float y2) {
			DrawLine(x1, y1, x2, y2, 1);
		}

		/// <summary>Both end points included; a wider line is a square brush of that size along it.</summary>
		public void DrawLine(float x1, float y1, float x2, float y2, float width) {
			int ax = Fl(X(x1)), ay = Fl(Y(y1)), bx = Fl(X(x2)), by = Fl(Y(y2));
			int brush = Math.Max(1, (int)Math.Round(width * matrix_.sx_));
			int dx = Math.Abs(bx - ax), dy = -Math.Abs(by - ay), sx = ax < bx ? 1 : -1, sy = ay < by ? 1 : -1;
			int err = dx + dy;
			int argb = Opaque(color_);
			while (true) {
				for (int py = ay - (brush - 1) / 2; py < ay - (brush - 1) / 2 + brush; py++) {
					for (int px = ax - (brush - 1) / 2; px < ax - (brush - 1) / 2 + brush; px++) {
						if (px >= clip_[0] && px < clip_[2] && py >= clip_[1] && py < clip_[3]) {
							Plot(px, py, argb);
						}
					}
				}
				if (ax == bx && ay == by) {
					break;
				}
				int e2 = 2 * err;
				if (e2 >= dy) {
					err += dy;
					ax += sx;
				}
				if (e2 <= dx) {
					err += dx;
					ay += sy;
				}
			}
		}

		/// <summary>A pie of the ellipse in the box; angles in degrees, 0 at 3 o'clock, counter-clockwise.</summary>
		public void FillArc(float x, float y, float w, float h, int start, int arc) {
			Arc(x, y, w, h, start, arc, -1);
		}

		/// <summary>The arc's outline, width pixels thick; the box covers w + 1 by h + 1 pixels.</summary>
		public void DrawArc(float x, float y, float w, float h, int start, int arc, float width) {
			Arc(x, y, w + 1, h + 1, start, arc, width);
		}

		void Arc(float x, float y, float w, float h, int start, int arc, float width) {
			int[] box = Rect(x, y, w, h);
			int[] r = Intersect(box, clip_);
			float rx = (box[2] - box[0]) / 2f, ry = (box[3] - box[1]) / 2f;
			if (rx <= 0 || ry <= 0) {
				return;
			}
			// the ring of a drawn arc, in radii of the ellipse: from inner to 1
			float inner = width < 0 ? 0 : Math.Max(0, 1 - width * matrix_.sx_ / Math.Min(rx, ry));
			if (arc < 0) {
				start += arc;
				arc = -arc;
			}
			int argb = Opaque(color_);
			for (int py = r[1]; py < r[3]; py++) {
				for (int px = r[0]; px < r[2]; px++) {
					float dx = (px + 0.5f - box[0] - rx) / rx, dy = (py + 0.5f - box[1] - ry) / ry;
					float d = dx * dx + dy * dy;
					if (d > 1 || d < inner * inner) {
						continue;
					}
					double angle = Math.Atan2(-dy, dx) * 180 / Math.PI;
					if (arc < 360 && ((angle - start) % 360 + 360) % 360 > arc) {
						continue;
					}
					Plot(px, py, argb);
				}
			}
		}

		public void DrawImage(Image img, float x, float y) {
			DrawImage(img, x, y, 0, 0, img.width_, img.height_);
		}

		/// <summary>
		/// Draws the w by h source rectangle at (sx, sy) with its top-left at x, y, mirrored inside
		/// that rectangle by the flip mode. Pixels with alpha 0 or of the image's transparent colour
		/// are skipped. A disposed image draws nothing.
		/// </summary>
		public void DrawImage(Image img, float x, float y, int sx, int sy, int w, int h) {
			if (img.pixels_ == null) {
				return;
			}
			int[] box = Rect(x, y, w, h);
			int[] r = Intersect(box, clip_);
			int bw = box[2] - box[0], bh = box[3] - box[1];
			for (int py = r[1]; py < r[3]; py++) {
				int v = (py - box[1]) * h / bh;
				int srcY = sy + ((flipMode_ & 2) != 0 ? h - 1 - v : v);
				if (srcY < 0 || srcY >= img.height_) {
					continue;
				}
				for (int px = r[0]; px < r[2]; px++) {
					int u = (px - box[0]) * w / bw;
					int srcX = sx + ((flipMode_ & 1) != 0 ? w - 1 - u : u);
					if (srcX < 0 || srcX >= img.width_) {
						continue;
					}
					int p = img.pixels_[srcY * img.width_ + srcX];
					if (img.transparentEnabled_ && (p & 0xFFFFFF) == img.transparentColor_) {
						continue;
					}
					Plot(px, py, p);
				}
			}
		}

		public void DrawString(string s, float x, float y) {
			DrawString(s, x, y, 0);
		}

		/// <summary>y is the top of the text unless the anchor says otherwise.</summary>
		public void DrawString(string s, float x, float y, int anchor) {
			DrawText(s, null, x, y, anchor, font_);
		}

		public void DrawString(long v, float x, float y, int anchor) {
			DrawString(v.ToString(), x, y, anchor);
		}

		public void DrawString2(string s, float x, float y) {
			DrawString2(s, x, y, 0);
		}

		/// <summary>Text with colour tags (see ParseTags); each coloured piece is recorded on its own.</summary>
		public void DrawString2(string s, float x, float y, int anchor) {
			int[] colors;
			string plain = ParseTags(s, out colors);
			DrawText(plain, colors, x, y, anchor, font_);
		}

		/// <summary>Text in the current colour; its outline colour is the engine's glyph rendering.</summary>
		public void DrawStringBold(string s, float x, float y, int outlineColor, int anchor) {
			DrawString(s, x, y, anchor);
		}

		/// <summary>The left/top of a w by h box anchored at x, y.</summary>
		public static int[] GetAnchorPosition(int x, int y, int w, int h, int anchor) {
			return new int[] { x - AnchorOffset(w, anchor, HCENTER, HRIGHT), y - AnchorOffset(h, anchor, VCENTER, BOTTOM) };
		}

		internal static int AnchorOffset(int size, int anchor, int center, int end) {
			return (anchor & center) != 0 ? size / 2 : (anchor & end) != 0 ? size : 0;
		}

		public void Dispose(bool flag) {
			target_ = null;
		}

		void DrawText(string plain, int[] colors, float x, float y, int anchor, Font font) {
			x -= AnchorOffset(font.StringWidth(plain), anchor, HCENTER, HRIGHT);
			y -= AnchorOffset(font.GetHeight(), anchor, VCENTER, BOTTOM);
			DrawPieces(plain, colors, 0, plain.Length, x, y, font);
		}

		/// <summary>
		/// Records plain[start..end) from left/top x, y, one entry per run of equal colour
		/// (colors null or -1: the current colour); runs wholly outside the clip are dropped.
		/// </summary>
		internal void DrawPieces(string plain, int[] colors, int start, int end, float x, float y, Font font) {
			for (int i = start; i < end;) {
				int c = colors == null ? -1 : colors[i];
				int j = i + 1;
				while (j < end && colors != null && colors[j] == c) {
					j++;
				}
				string piece = plain.Substring(i, j - i);
				float w = font.StringWidthF(piece);
				int[] r = Intersect(Rect(x, y, w, font.GetHeight()), clip_);
				if (r[0] < r[2] && r[1] < r[3]) {
					drawnTexts_.Add(new DrawnText { text = piece, x = Fl(X(x)), y = Fl(Y(y)), color = c < 0 ? color_ : c });
				}
				x += w;
				i = j;
			}
		}

		/// <summary>
		/// Strips the colour tags &lt;co=RRGGBB&gt; (hex) and &lt;co=r,g,b&gt; (decimal), each
		/// closed by &lt;/co&gt;; colors gets each remaining character's colour, -1 outside tags.
		/// </summary>
		internal static string ParseTags(string s, out int[] colors) {
			StringBuilder sb = new StringBuilder();
			List<int> list = new List<int>();
			int c = -1;
			for (int i = 0; i < s.Length; i++) {
				int close = s[i] == '<' ? s.IndexOf('>', i) : -1;
				if (close > i && string.CompareOrdinal(s, i, "<co=", 0, 4) == 0) {
					string v = s.Substring(i + 4, close - i - 4);
					string[] rgb = v.Split(',');
					c = rgb.Length == 3 ? GetColorOfRGB(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2])) : Convert.ToInt32(v, 16) & 0xFFFFFF;
					i = close;
				} else if (close > i && string.CompareOrdinal(s, i, "</co>", 0, 5) == 0) {
					c = -1;
					i += 4;
				} else {
					sb.Append(s[i]);
					list.Add(c);
				}
			}
			colors = list.ToArray();
			return sb.ToString();
		}

		/// <summary>Combines an ARGB source pixel into the target by the render mode and the pixel's alpha.</summary>
		void Plot(int px, int py, int src) {
			int a = (src >> 24) & 255;
			if (a == 0) {
				return;
			}
			int[] pixels = target_.pixels_;
			int at = py * target_.width_ + px;
			if (a == 255 && renderMode_[0] == 0 && renderMode_[1] == 255 && renderMode_[2] == 0) {
				pixels[at] = src;
				return;
			}
			int dst = pixels[at];
			int res = 0;
			for (int shift = 0; shift < 24; shift += 8) {
				int s = (src >> shift) & 255, d = (dst >> shift) & 255;
				int v = renderMode_[0] == 2
					? d * renderMode_[2] / 255 - s * renderMode_[1] / 255
					: s * renderMode_[1] / 255 + d * renderMode_[2] / 255;
				v = Math.Clamp(v, 0, 255);
				res |= (d + (v - d) * a / 255) << shift;
			}
			int da = (dst >> 24) & 255;
			pixels[at] = res | (a + da * (255 - a) / 255) << 24;
		}

		static int Opaque(int rgb) {
			return unchecked((int)0xFF000000) | rgb;
		}

		float X(float x) {
			return (x + originX_) * matrix_.sx_ + matrix_.tx_;
		}

		float Y(float y) {
			return (y + originY_) * matrix_.sy_ + matrix_.ty_;
		}

		static int Fl(float v) {
			return (int)Math.Floor(v);
		}

		/// <summary>The pixels (left, top, right, bottom) the local rectangle covers.</summary>
		int[] Rect(float x, float y, float w, float h) {
			return new int[] { Fl(X(x)), Fl(Y(y)), Fl(X(x + w)), Fl(Y(y + h)) };
		}

		int[] Full() {
			return new int[] { 0, 0, target_.width_, target_.height_ };
		}

		static int[] Intersect(int[] a, int[] b) {
			return new int[] { Math.Max(a[0], b[0]), Math.Max(a[1], b[1]), Math.Min(a[2], b[2]), Math.Min(a[3], b[3]) };
		}
	}
}

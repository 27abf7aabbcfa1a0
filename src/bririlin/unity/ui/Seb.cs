using System;
using System.Collections.Generic;

namespace bririlin.unity.ui {
	/// <summary>
	/// An animated sprite set: frames of sprites (layers), each sprite an int[12]:
	/// [0] unused, [1] image index (&lt;0 skip), [2] [3] source x, y, [4] [5] width, height,
	/// [6] [7] offset x, y, [8] [9] horizontal, vertical flip, [10] blend (0 none, 1 alpha,
	/// 2 add, 3 subtract), [11] ARGB whose alpha the blend uses.
	/// </summary>
	public class Seb {
		int[][][] frames_;
		int frame_;	// the frame Frame() advances and Draw draws

		public Seb(int[][][] frames) {
			frames_ = frames;
		}

		/// <summary>A seb.inf line: frames split by '|', sprites by ';', sprite fields by ','.</summary>
		internal static Seb Parse(string line) {
			string[] frameTexts = line.Split('|');
			int[][][] frames = new int[frameTexts.Length][][];
			for (int f = 0; f < frameTexts.Length; f++) {
				List<int[]> sprites = new List<int[]>();
				foreach (string spriteText in frameTexts[f].Split(';')) {
					if (spriteText.Trim().Length == 0) {
						continue;
					}
					string[] fields = spriteText.Split(',');
					int[] sprite = new int[12];
					for (int i = 0; i < fields.Length && i < 12; i++) {
						sprite[i] = (int)long.Parse(fields[i].Trim());
					}
					sprites.Add(sprite);
				}
				frames[f] = sprites.ToArray();
			}
			return new Seb(frames);
		}

		public int[][] GetSprites(int frame) {
			return frames_[frame];
		}

		public int[] GetSprite(int frame, int layer) {
			return frames_[frame][layer];
		}

		public int GetMaxFrame() {
			return frames_.Length;
		}

		public void Frame() {
			frame_ = (frame_ + 1) % frames_.Length;
		}

		public void Draw(Graphics g, float x, float y, Image[] imgs) {
			DrawFrame(g, x, y, imgs, frame_, -1);
		}

		public void Draw(Graphics g, float x, float y, Image[] imgs, int clip) {
			DrawFrame(g, x, y, imgs, frame_, clip);
		}

		/// <summary>
		/// Draws the frame's sprites from imgs at x, y with their flips; blended sprites use their
		/// blend only while the Graphics is in the normal render mode. clip (always -1 or a small
		/// index whose meaning is lost) is not read.
		/// </summary>
		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame, int clip) {
			foreach (int[] s in frames_[frame]) {
				if (s[1] < 0) {
					continue;
				}
				bool blend = s[10] != 0 && g.GetRenderModeOperator() == 0 && g.GetRenderModeSrcRatio() == 255;
				if (blend) {
					int alpha = (s[11] >> 24) & 255;
					g.PushRenderMode(s[10] == 3 ? 2 : 1, alpha, s[10] == 1 ? 255 - alpha : 255);
				}
				int flip = s[8] + s[9] * 2;
				if (flip != 0) {
					g.SetFlipMode(flip);
				}
				g.DrawImage(imgs[s[1]], x + s[6], y + s[7], s[2], s[3], s[4], s[5]);
				if (flip != 0) {
					g.SetFlipMode(0);
				}
				if (blend) {
					g.PopRenderMode();
				}
			}
		}

		/// <summary>{left, top, right, bottom} of the drawn sprites of all frames.</summary>
		public int[] GetBoundingRect() {
			return Bounds(0, frames_.Length);
		}

		/// <summary>{x, y, width, height} of the drawn sprites of the frame.</summary>
		public short[] GetBoundingRect(int frame) {
			int[] r = Bounds(frame, frame + 1);
			return new short[] { (short)r[0], (short)r[1], (short)(r[2] - r[0]), (short)(r[3] - r[1]) };
		}

		int[] Bounds(int from, int to) {
			int[] r = { int.MaxValue, int.MaxValue, int.MinValue, int.MinValue };
			for (int f = from; f < to; f++) {
				foreach (int[] s in frames_[f]) {
					if (s[1] < 0) {
						continue;
					}
					r[0] = Math.Min(r[0], s[6]);
					r[1] = Math.Min(r[1], s[7]);
					r[2] = Math.Max(r[2], s[6] + s[4]);
					r[3] = Math.Max(r[3], s[7] + s[5]);
				}
			}
			return r[0] > r[2] ? new int[4] : r;
		}
	}
}

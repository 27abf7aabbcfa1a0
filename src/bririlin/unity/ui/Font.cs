namespace bririlin.unity.ui {
	/// <summary>
	/// A font size and its metrics: half-width characters (ASCII and half-width kana) are size/2
	/// wide, all others size; a line is size high.
	/// </summary>
	public class Font {
		int size_;

		public Font(int size) {
			size_ = size;
		}

		public int GetSize() {
			return size_;
		}

		/// <summary>Changes the size of this font, and so of the text of the Graphics it belongs to.</summary>
		public void SetSize(int size) {
			size_ = size;
		}

		public int GetHeight() {
			return size_;
		}

		public int StringWidth(string s) {
			int half = HalfWidthCount(s);
			return half * (size_ / 2) + (s.Length - half) * size_;
		}

		public float StringWidthF(string s) {
			int half = HalfWidthCount(s);
			return half * (size_ / 2f) + (s.Length - half) * size_;
		}

		static int HalfWidthCount(string s) {
			int n = 0;
			foreach (char c in s) {
				if (c < 0x80 || (c >= 0xFF61 && c <= 0xFF9F)) {
					n++;
				}
			}
			return n;
		}
	}
}

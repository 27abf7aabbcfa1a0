using System;

namespace bririlin.unity.ui {
	/// <summary>
	/// A picture as ARGB pixels, row by row (width_ * height_). A Graphics from GetGraphics draws
	/// into it; the engine turns the screen's image into a texture.
	/// </summary>
	public class Image {
		public enum Format {
			Default,
			RGB24
		}

		public enum Filter {
			Default
		}

		public int[] pixels_;
		public int width_, height_;
		internal int transparentColor_;
		internal bool transparentEnabled_;

		internal Image(int width, int height, int[] pixels) {
			width_ = width;
			height_ = height;
			pixels_ = pixels;
		}

		/// <summary>A transparent (all zero) image.</summary>
		public static Image CreateImage(int width, int height) {
			return new Image(width, height, new int[width * height]);
		}

		/// <summary>RGB24 has no alpha, so it starts opaque black; Default starts transparent.</summary>
		public static Image CreateImage(int width, int height, Format format, Filter filter) {
			Image img = CreateImage(width, height);
			if (format == Format.RGB24) {
				Array.Fill(img.pixels_, unchecked((int)0xFF000000));
			}
			return img;
		}

		public Graphics GetGraphics() {
			return new Graphics(this);
		}

		public int GetWidth() {
			return width_;
		}

		public int GetHeight() {
			return height_;
		}

		/// <summary>Pixels of this RGB colour are skipped when the image is drawn, once enabled.</summary>
		public void SetTransparentColor(int rgb) {
			transparentColor_ = rgb & 0xFFFFFF;
		}

		public void SetTransparentEnabled(bool enabled) {
			transparentEnabled_ = enabled;
		}

		/// <summary>Releases the pixels; a disposed image draws nothing.</summary>
		public void Dispose() {
			pixels_ = null;
		}
	}
}

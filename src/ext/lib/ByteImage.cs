using bririlin.unity.io;
using bririlin.unity.ui;

namespace ext.lib {
	/// <summary>An image kept as its file bytes and decoded on demand.</summary>
	public class ByteImage {
		byte[] data_;

		/// <summary>The named entry of the jar; a missing entry gives a blank image.</summary>
		public static ByteImage Load(JarInflater jar, string name) {
			ByteImage image = new ByteImage();
			image.data_ = jar.GetData(name);
			return image;
		}

		/// <summary>A new decoded image, which the caller disposes.</summary>
		public Image ToImage() {
			return data_ != null ? ResourceManager.LoadImage(data_, Image.Format.Default, Image.Filter.Default) : Image.CreateImage(1, 1);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Text;
using bririlin.unity.io;
using StbImageSharp;

namespace bririlin.unity.ui {
	/// <summary>
	/// Images, sebs and sounds of one resource set. A resource pack is a zip holding img.inf, one
	/// "id TAB name TAB width TAB height" line per image (the named entry decoded, or a blank
	/// width by height placeholder when the pack lacks it), and seb.inf, one line per seb (see
	/// Seb.Parse).
	/// </summary>
	public class ResourceManager {
		public Image[] img = new Image[0];
		public Seb[] seb = new Seb[0];
		public SoundObj[] sound;
		/// <summary>Names by kind: [0] images, [1] sebs, [2] sounds; only the sound names are kept.</summary>
		public string[][] list_ = { new string[0], new string[0], new string[0] };
		string imgInf_ = "img.inf", sebInf_ = "seb.inf";

		/// <summary>
		/// A non-empty string first or second argument names the pack's image or seb list (an event
		/// pack holds img2.inf, seb2.inf and so on); otherwise img.inf and seb.inf. The other
		/// arguments (always null or empty) are not read. One object-typed constructor takes every
		/// argument list the callers use, the all-null one included.
		/// </summary>
		public ResourceManager(object imgInf, object sebInf, object arg2, object arg3, object arg4, object arg5, object arg6) {
			if (imgInf is string i && i.Length > 0) {
				imgInf_ = i;
			}
			if (sebInf is string s && s.Length > 0) {
				sebInf_ = s;
			}
		}

		/// <summary>
		/// Adds the pack's images (flags bit 1) at their ids and its sebs (bit 2) after the sebs
		/// already loaded, so two packs can fill one manager.
		/// </summary>
		public void Load(byte[] pack, int flags) {
			JarInflater jar = new JarInflater(pack);
			try {
				if ((flags & 1) != 0) {
					foreach (string line in Lines(jar.GetData(imgInf_))) {
						if (line.Length == 0) {
							continue;
						}
						string[] f = line.Split('\t');
						int id = int.Parse(f[0]);
						if (id >= img.Length) {
							Array.Resize(ref img, id + 1);
						}
						byte[] data = jar.GetData(f[1]);
						img[id] = data != null ? LoadImage(data, Image.Format.Default, Image.Filter.Default) : Image.CreateImage(int.Parse(f[2]), int.Parse(f[3]));
					}
				}
				if ((flags & 2) != 0) {
					List<Seb> sebs = new List<Seb>(seb);
					foreach (string line in Lines(jar.GetData(sebInf_))) {
						sebs.Add(Seb.Parse(line));
					}
					seb = sebs.ToArray();
				}
			} finally {
				jar.Close();
			}
		}

		/// <summary>
		/// Loads the sound bank: the bundled text file lists one sound name per line, line n
		/// naming sound n.
		/// </summary>
		public void Load(string name, int flags) {
			string[] names = Lines(Storage.Read(3, false, name));
			list_[2] = names;
			sound = new SoundObj[names.Length];
			for (int i = 0; i < names.Length; i++) {
				sound[i] = new SoundObj(names[i]);
			}
		}

		/// <summary>Draws the seb's current animation frame.</summary>
		public void DrawSeb(Graphics g, float x, float y, int sebIndex) {
			seb[sebIndex].Draw(g, x, y, img);
		}

		public void DrawSeb(Graphics g, float x, float y, int sebIndex, int frame) {
			DrawSeb(g, x, y, sebIndex, frame, -1);
		}

		public void DrawSeb(Graphics g, float x, float y, int sebIndex, int frame, int clip) {
			seb[sebIndex].DrawFrame(g, x, y, img, frame, clip);
		}

		/// <summary>Decodes PNG, GIF (first frame), JPEG or BMP bytes.</summary>
		public static Image LoadImage(byte[] data, Image.Format format, Image.Filter filter) {
			ImageResult r = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			int[] pixels = new int[r.Width * r.Height];
			for (int i = 0; i < pixels.Length; i++) {
				pixels[i] = r.Data[i * 4 + 3] << 24 | r.Data[i * 4] << 16 | r.Data[i * 4 + 1] << 8 | r.Data[i * 4 + 2];
			}
			return new Image(r.Width, r.Height, pixels);
		}

		/// <summary>Releases the images and stops the sounds.</summary>
		public void Dispose() {
			foreach (Image i in img) {
				if (i != null) {
					i.Dispose();
				}
			}
			if (sound != null) {
				foreach (SoundObj s in sound) {
					s.Stop();
				}
			}
			img = new Image[0];
			seb = new Seb[0];
			sound = null;
		}

		/// <summary>The UTF-8 text's lines without the line ends; none for null or empty data.</summary>
		static string[] Lines(byte[] data) {
			string text = data == null ? string.Empty : Encoding.UTF8.GetString(data).TrimEnd('\r', '\n');
			return text.Length == 0 ? new string[0] : text.Replace("\r", string.Empty).Split('\n');
		}
	}
}

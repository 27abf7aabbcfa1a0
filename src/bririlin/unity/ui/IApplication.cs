/*
 * Lazily creates one shared application object with a fixed 240 by 240 screen and package name;
 * its orientation is the only field that changes.
 */
namespace bririlin.unity.ui {
	/// <summary>
	/// The running application: its 240 by 240 screen, orientation (0 the default) and package
	/// name.
	/// </summary>
	public abstract class IApplication {
		static IApplication current_;
		int orientation_;

		public static IApplication GetCurrentApp() {
			if (current_ == null) {
				// The first call creates the nested App, and every later call returns that same
				// object.
				current_ = new App();
			}
			return current_;
		}

		public int GetWidth() {
			return 240;
		}

		public int GetHeight() {
			return 240;
		}

		public int GetOrientation() {
			return orientation_;
		}

		public void SetOrientation(int orientation) {
			orientation_ = orientation;
		}

		public void ResetOrientation() {
			orientation_ = 0;
		}

		public string GetPackageName() {
			return "com.example.game";
		}

		sealed class App : IApplication {
		}
	}
}

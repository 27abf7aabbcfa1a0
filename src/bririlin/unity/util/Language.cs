namespace bririlin.unity.util {
	/// <summary>
	/// The UI language. Japanese is the game's own language, so texts need no translation.
	/// </summary>
	public static class Language {
		/// <summary>
		/// "ja-JP", "en-US", "zh-CN" or "ko".
		/// </summary>
		public static string languageCode_ = "ja-JP";

		public static string GetLanguageCode() {
			return languageCode_;
		}

		public static bool English() {
			return languageCode_ == "en-US";
		}

		public static bool Japanese() {
			return languageCode_ == "ja-JP";
		}

		public static string TranslateSoftLabel( string label ) {
			return label;
		}

		public static string TranslateText( string text, bool option ) {
			return text;
		}
	}
}

namespace bririlin.unity.ui {
	/// <summary>
	/// The device's native message box: type 0 informs (OK), type 3 asks yes or no. Show blocks
	/// and returns the button: 1 OK, 4 YES, 8 NO. The box is device UI, so it is logged and
	/// answered by the host's queued answer (UnityEngine.HostInput), by default OK or NO.
	/// </summary>
	public class Dialog {
		int type_;
		string title_, text_ = string.Empty;

		public Dialog(int type, string title) {
			type_ = type;
			title_ = title;
		}

		public void SetText(string text) {
			text_ = text;
		}

		public int Show() {
			UnityEngine.Debug.Log("Dialog: " + title_ + ": " + text_);
			int answer = UnityEngine.HostInput.TakeDialogAnswer();
			if (type_ != 3) {
				return 1;
			}
			return answer == 1 ? 4 : 8;
		}
	}
}

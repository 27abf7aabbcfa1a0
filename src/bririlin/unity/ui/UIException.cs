namespace bririlin.unity.ui {
	/// <summary>A failure of the device UI, with its status code.</summary>
	public class UIException : System.Exception {
		int status_;

		public UIException(int status, string message) : base(message) {
			status_ = status;
		}

		public int GetStatus() {
			return status_;
		}
	}
}

using form;

namespace system.form
{
	/// <summary>
	/// Text input over the device keyboard: on its first update it takes what was typed (the
	/// host's `type` command) and closes; resultText_ is null when the input was cancelled.
	/// </summary>
	public class KeyboardForm : MyFormBase
	{
		/// <summary>Form id: not a game screen.</summary>
		public const int FORMID_KEYBOARD = -1;

		public string resultText_;

		private int maxLength_;

		public KeyboardForm() : base(FORMID_KEYBOARD)
		{
		}

		/// <summary>
		/// A keyboard for title with the initial text, at most maxLength characters. mode, title
		/// and text are for the device keyboard, which the stand-in does not show.
		/// </summary>
		public static KeyboardForm MakeKeyboardForm(int mode, string title, string text, int maxLength)
		{
			KeyboardForm f = new KeyboardForm();
			f.maxLength_ = maxLength;
			return f;
		}

		public override bool Update()
		{
			base.Update();
			resultText_ = UnityEngine.HostInput.TakeTypedText();
			if (resultText_ != null && resultText_.Length > maxLength_)
			{
				resultText_ = resultText_.Substring(0, maxLength_);
			}
			return Pop();
		}
	}
}

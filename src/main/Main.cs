using bririlin.unity.ui;
using form;

namespace main
{
	/// <summary>
	/// The start class the engine calls: Start() builds the game state and the forms and shows the
	/// boot form; Update() runs one frame of the form manager.
	/// </summary>
	public class Main : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Set when the site button was opened as a QR code.
		/// </summary>
		public static bool QRCode;

		private static SoundObj jingle_;

		private static int jingleWait_;

		public void Start()
		{
			AppData apdat = AppData.GetInstance();
			apdat.platform_ = UnityEngine.Application.platform.ToString();
			apdat.frmBoot_ = new BootForm();
			apdat.frmTitle_ = new TitleForm();
			apdat.frmRoom_ = new RoomForm();
			apdat.frmRace_ = new RaceForm();
			FormManager.GetInstance().Push(apdat.frmBoot_);
		}

		public void Update()
		{
			FormManager.GetInstance().Frame();
			if (jingle_ != null)
			{
				// The BGM is muted while a jingle plays, for at least its wait in frames.
				jingleWait_--;
				if (jingleWait_ <= 0 && jingle_.GetState() != 2)
				{
					jingle_ = null;
					SoundPlayer.GetInstance().SetMute(0, AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL] == 0);
				}
			}
		}

		public static void SetJingle(SoundObj jingle, int wait)
		{
			jingle_ = jingle;
			jingleWait_ = wait;
			SoundPlayer.GetInstance().SetMute(0, true);
		}
	}
}

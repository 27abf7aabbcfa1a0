namespace bririlin.unity.ui {
	/// <summary>
	/// The two sound channels, 0 BGM and 1 SE: their volume (0-255), mute and the sound each
	/// plays. The audio device is the engine's, so nothing is heard.
	/// </summary>
	public class SoundPlayer {
		static SoundPlayer instance_;

		public int[] volume_ = { 255, 255 };
		public bool[] mute_ = new bool[2];
		public SoundObj[] playing_ = new SoundObj[2];

		public static SoundPlayer GetInstance() {
			if (instance_ == null) {
				instance_ = new SoundPlayer();
			}
			return instance_;
		}

		/// <summary>Plays the sound on the channel of its sound type, stopping what played there.</summary>
		public void Play(SoundObj sound) {
			SoundObj old = playing_[sound.type_];
			if (old != null && old != sound) {
				old.Stop();
			}
			sound.state_ = 2;
			playing_[sound.type_] = sound;
		}

		public void SetVolume(int channel, int volume) {
			volume_[channel] = volume;
		}

		public void SetMute(int channel, bool mute) {
			mute_[channel] = mute;
		}
	}
}

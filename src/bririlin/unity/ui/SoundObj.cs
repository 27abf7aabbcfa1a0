namespace bririlin.unity.ui {
	/// <summary>
	/// One sound of a ResourceManager's sound bank. It plays from SoundPlayer.Play until Stop or
	/// until another sound takes its channel.
	/// </summary>
	public class SoundObj {
		public string name_;
		public int loop_;	// -1 loops for ever
		internal int type_;	// 0 BGM, 1 SE: the SoundPlayer channel
		internal int state_;	// 2 playing, 0 stopped

		public SoundObj(string name) {
			name_ = name;
		}

		/// <summary>2 while playing, else 0.</summary>
		public int GetState() {
			return state_;
		}

		public void Stop() {
			state_ = 0;
			SoundPlayer player = SoundPlayer.GetInstance();
			if (player.playing_[type_] == this) {
				player.playing_[type_] = null;
			}
		}

		public void SetLoop(int loop) {
			loop_ = loop;
		}

		public void SetSoundType(int type) {
			type_ = type;
		}
	}
}

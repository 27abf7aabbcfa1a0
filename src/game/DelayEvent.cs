using bririlin.unity.util;

namespace game {
	/// <summary>
	/// The rest of a script waiting to run: script delayId_ (AppData.GetDelayId) from line line_,
	/// after wait_ (and at hour hour_ unless -1), with rideChara_ as the speaker and the script's
	/// arguments.
	/// </summary>
	public class DelayEvent {
		public int delayId_;
		public int line_;
		public int wait_;
		public int hour_;
		public int rideChara_;
		public string args_;
		public int[] argi_;

		public DelayEvent() {
		}

		public DelayEvent(int delayId, int line, int wait, int hour, int rideChara, string args, int[] argi) {
			delayId_ = delayId;
			line_ = line;
			wait_ = wait;
			hour_ = hour;
			rideChara_ = rideChara;
			args_ = args;
			argi_ = argi;
		}

		/// <summary>args_ and argi_ may be null: a flag before the string, a count of -1 for the ints.</summary>
		public void Serialize(java.io.OutputStream os) {
			StreamUtil.WriteInt(os, delayId_);
			StreamUtil.WriteInt(os, line_);
			StreamUtil.WriteInt(os, wait_);
			StreamUtil.WriteInt(os, hour_);
			StreamUtil.WriteInt(os, rideChara_);
			StreamUtil.WriteBoolean(os, args_ != null);
			if (args_ != null) {
				StreamUtil.WriteString(os, args_);
			}
			if (argi_ == null) {
				StreamUtil.WriteInt(os, -1);
			} else {
				Car.WriteInts(os, argi_);
			}
		}

		public void Deserialize(java.io.InputStream var_is) {
			delayId_ = StreamUtil.ReadInt(var_is);
			line_ = StreamUtil.ReadInt(var_is);
			wait_ = StreamUtil.ReadInt(var_is);
			hour_ = StreamUtil.ReadInt(var_is);
			rideChara_ = StreamUtil.ReadInt(var_is);
			args_ = StreamUtil.ReadBoolean(var_is) ? StreamUtil.ReadString(var_is) : null;
			int n = StreamUtil.ReadInt(var_is);
			argi_ = n == -1 ? null : new int[n];
			for (int i = 0; i < n; i++) {
				argi_[i] = StreamUtil.ReadInt(var_is);
			}
		}
	}
}

using bririlin.unity.util;
using data;
using main;

namespace game {
	/// <summary>
	/// A figure on the room map or a vehicle on the course: type 0 a character
	/// (characterIndex_ into characters_), 1 a vehicle (characterIndex_ a carData_ index, also given
	/// as 1000 + index), 2 anything else.
	/// </summary>
	public class Human {
		public int type_;
		public int characterIndex_;
		/// <summary>Head direction, -1 for the pose's own.</summary>
		public int headDir_ = -1;
		public int color_;
		public int team_;
		/// <summary>Character driving a vehicle, -1 none.</summary>
		public int driver_ = -1;
		public float x_;
		public float y_;
		public float rapid_;
		public float baseMaxRapid_;
		/// <summary>Speech balloon asked for (Talk.OBJ_*), -1 none, and the one being drawn.</summary>
		public int fukidashiNo_ = -1;
		public int drawFukidashiNo_ = -1;
		/// <summary>Number shown in the balloon's text.</summary>
		public int fukidashiArg_;
		public int fukidashiTime_;
		public int fukidashiWait_;

		private Car car0_;
		// Garage slot of the car read by Deserialize; the garage is loaded after the humans, so the
		// car is looked up on first use.
		private int carSlot_ = -1;

		/// <summary>The garage machine of a vehicle, or null.</summary>
		public Car car_ {
			get {
				if (carSlot_ != -1) {
					car0_ = AppData.GetInstance().garage_[carSlot_];
					carSlot_ = -1;
				}
				return car0_;
			}
			set {
				car0_ = value;
				carSlot_ = -1;
			}
		}

		public Human() {
		}

		public Human(int type, int characterIndex) {
			type_ = type;
			characterIndex_ = characterIndex;
		}

		/// <summary>The car body of a vehicle.</summary>
		public CarData GetCarData() {
			return AppData.GetInstance().carData_[characterIndex_ % 1000];
		}

		/// <summary>Shows balloon no for time frames.</summary>
		public void SetFukidashi(int no, int time) {
			SetFukidashi(no, time, 0);
		}

		/// <summary>Shows balloon no for time frames after wait frames.</summary>
		public void SetFukidashi(int no, int time, int wait) {
			fukidashiNo_ = no;
			fukidashiTime_ = time;
			fukidashiWait_ = wait;
		}

		public float GetMaxRapid(bool corner) {
			throw new System.NotImplementedException();
		}

		public void ResetCornerSpeed() {
			throw new System.NotImplementedException();
		}

		public void SetTargetSection(int section) {
			throw new System.NotImplementedException();
		}

		public void Serialize(java.io.OutputStream os) {
			StreamUtil.WriteInt(os, type_);
			StreamUtil.WriteInt(os, characterIndex_);
			StreamUtil.WriteInt(os, headDir_);
			StreamUtil.WriteInt(os, color_);
			StreamUtil.WriteInt(os, team_);
			StreamUtil.WriteInt(os, driver_);
			StreamUtil.WriteInt(os, System.BitConverter.SingleToInt32Bits(x_));
			StreamUtil.WriteInt(os, System.BitConverter.SingleToInt32Bits(y_));
			StreamUtil.WriteInt(os, AppData.GetInstance().SearchGarage(car_));
		}

		public void Deserialize(java.io.InputStream var_is) {
			type_ = StreamUtil.ReadInt(var_is);
			characterIndex_ = StreamUtil.ReadInt(var_is);
			headDir_ = StreamUtil.ReadInt(var_is);
			color_ = StreamUtil.ReadInt(var_is);
			team_ = StreamUtil.ReadInt(var_is);
			driver_ = StreamUtil.ReadInt(var_is);
			x_ = System.BitConverter.Int32BitsToSingle(StreamUtil.ReadInt(var_is));
			y_ = System.BitConverter.Int32BitsToSingle(StreamUtil.ReadInt(var_is));
			car0_ = null;
			carSlot_ = StreamUtil.ReadInt(var_is);
		}
	}
}

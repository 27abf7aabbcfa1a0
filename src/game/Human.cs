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
		/// <summary>Race: course distance run, next section and the top speed in corners.</summary>
		public float distance_;
		public int section_;
		public float cornerMaxRapid_;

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

		/// <summary>
		/// Top speed of a vehicle in course units per race frame on a straight (speed) or in a
		/// corner (curve), with a third of acceleration, the race-setup bonus and the
		/// compatibility with the road of the open race's circuit: a car at 100 in all three runs
		/// a lap of CircuitData.lapTime_ units in about lapTime_ frames.
		/// </summary>
		public float GetMaxRapid(bool corner) {
			AppData ad = AppData.GetInstance();
			int road = ad.entryData_[ad.save_.ints[AppData.SAVEI_OPEN_RACE]].GetCircuit().road_;
			float v = car_.GetStatus(corner ? 2 : 0, true, true) * 2 + car_.GetStatus(1, true, true);
			return v * car_.GetStatus(11 + road) / 30000f * (corner ? 0.85f : 1.15f);
		}

		/// <summary>Takes the corner top speed from the car as it is now (after the setup).</summary>
		public void ResetCornerSpeed() {
			cornerMaxRapid_ = GetMaxRapid(true);
		}

		/// <summary>Section (counted on from the start, see RaceForm.SECTIONS) whose beginning the vehicle runs to next.</summary>
		public void SetTargetSection(int section) {
			section_ = section;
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

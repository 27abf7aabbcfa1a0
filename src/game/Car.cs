using bririlin.unity.util;
using data;
using main;

namespace game {
	/// <summary>
	/// A machine in the garage: one build of a car body (CarData) with a drive, its grown status,
	/// its durability and the parts fitted in its slots.
	/// </summary>
	public class Car {
		/// <summary>Number of part slots.</summary>
		public const int PARTS_SLOT = 4;

		public const int PARTS_ID = 0;
		public const int PARTS_TUNE = 1;
		public const int PARTS_LEVEL = 2;
		public const int PARTS_VALUE = 3;
		public const int PARTS_DONE = 4;
		public const int PARTS_END = 5;

		/// <summary>Unique number of this machine (the entry slots save_.ints[31]/[33] hold it).</summary>
		public int id_;
		/// <summary>Index into carData_.</summary>
		public int base_;
		/// <summary>Index into driveData_.</summary>
		public int drive_;
		public string name_ = string.Empty;
		/// <summary>Team colour, TEAMCOLOR_*.</summary>
		public int color_;
		/// <summary>0 ready, 1 body under development, 2 parts under development.</summary>
		public int state_;
		/// <summary>Durability left; the maximum is GetStatus(3).</summary>
		public int durability_;
		/// <summary>The machine's own status, same indices as CarData (grown by development, tune and level-up).</summary>
		public int[] status_ = new int[15];
		/// <summary>Race-setup bonus to status 0-2, set before a race.</summary>
		public int[] driveBonus_ = new int[3];
		/// <summary>Slots of {PARTS_ID (-1 empty), PARTS_TUNE, PARTS_LEVEL, PARTS_VALUE (% of the part's performance), PARTS_DONE}.</summary>
		public int[][] parts_;

		public Car(int baseId) {
			base_ = baseId;
			parts_ = new int[PARTS_SLOT][];
			for (int i = 0; i < parts_.Length; i++) {
				parts_[i] = new int[] { -1, 0, 0, 0, 0 };
			}
		}

		public CarData GetData() {
			return AppData.GetInstance().carData_[base_];
		}

		/// <summary>Status with the finished parts, without the race-setup bonus.</summary>
		public int GetStatus(int idx) {
			return GetStatus(idx, true, false);
		}

		/// <summary>
		/// status_[idx], plus each finished part's performance at its level and tune scaled by its
		/// PARTS_VALUE %, plus driveBonus_ for status 0-2 when bonus.
		/// </summary>
		public int GetStatus(int idx, bool parts, bool bonus) {
			int v = status_[idx];
			if (parts) {
				AppData ad = AppData.GetInstance();
				for (int i = 0; i < parts_.Length; i++) {
					if (parts_[i][PARTS_ID] == -1 || parts_[i][PARTS_DONE] == 0) {
						continue;
					}
					int[] perf = ad.partsData_[parts_[i][PARTS_ID]].GetPerformance(true, parts_[i][PARTS_LEVEL], parts_[i][PARTS_TUNE]);
					v += perf[idx] * parts_[i][PARTS_VALUE] / 100;
				}
			}
			if (bonus && idx < driveBonus_.Length) {
				v += driveBonus_[idx];
			}
			return v;
		}

		/// <summary>Tyre image of the body.</summary>
		public int GetTire() {
			return GetData().tireResource_;
		}

		/// <summary>Sale price in 万: half the development cost (status 14), less the wear.</summary>
		public int GetSalePrice() {
			return GetData().GetStatus(drive_, 14) / 2 * durability_ / AppData.ClampMin(GetStatus(3), 1);
		}

		/// <summary>
		/// Research data from taking the machine apart: the analysis maximum of the body times how
		/// far its status 0-2 have grown toward the design values.
		/// </summary>
		public int GetResearchFromAnalyze() {
			CarData cd = GetData();
			int have = 0;
			int design = 0;
			for (int i = 0; i < 3; i++) {
				have += status_[i];
				design += cd.GetStatus(drive_, i);
			}
			return cd.GetAnalyzeResearchDataMax() * AppData.Clamp(have * 100 / AppData.ClampMin(design, 1), 0, 100) / 100;
		}

		public void ChangeState(int state) {
			state_ = state;
		}

		public void Serialize(java.io.OutputStream os) {
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteInt(os, base_);
			StreamUtil.WriteInt(os, drive_);
			StreamUtil.WriteString(os, name_);
			StreamUtil.WriteInt(os, color_);
			StreamUtil.WriteInt(os, state_);
			StreamUtil.WriteInt(os, durability_);
			WriteInts(os, status_);
			WriteInts(os, driveBonus_);
			StreamUtil.WriteInt(os, parts_.Length);
			for (int i = 0; i < parts_.Length; i++) {
				WriteInts(os, parts_[i]);
			}
		}

		public void Deserialize(java.io.InputStream var_is) {
			id_ = StreamUtil.ReadInt(var_is);
			base_ = StreamUtil.ReadInt(var_is);
			drive_ = StreamUtil.ReadInt(var_is);
			name_ = StreamUtil.ReadString(var_is);
			color_ = StreamUtil.ReadInt(var_is);
			state_ = StreamUtil.ReadInt(var_is);
			durability_ = StreamUtil.ReadInt(var_is);
			status_ = ReadInts(var_is);
			driveBonus_ = ReadInts(var_is);
			parts_ = new int[StreamUtil.ReadInt(var_is)][];
			for (int i = 0; i < parts_.Length; i++) {
				parts_[i] = ReadInts(var_is);
			}
		}

		/// <summary>An int count, then the values.</summary>
		internal static void WriteInts(java.io.OutputStream os, int[] a) {
			StreamUtil.WriteInt(os, a.Length);
			for (int i = 0; i < a.Length; i++) {
				StreamUtil.WriteInt(os, a[i]);
			}
		}

		internal static int[] ReadInts(java.io.InputStream var_is) {
			int[] a = new int[StreamUtil.ReadInt(var_is)];
			for (int i = 0; i < a.Length; i++) {
				a[i] = StreamUtil.ReadInt(var_is);
			}
			return a;
		}
	}
}

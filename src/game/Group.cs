/*
 * Tracks one team group: its driver, its list of mechanic ids, its car and its current mechanic
 * job, and turns member stats into work speed, development quality and timed task schedules.
 * GetStatus merges the members' stats into one weighted score, which GetPrgTime, GetEstimateWeek
 * and GetDevelopRatio build on. CreateCarDevelopTask and CreatePartsDevelopTask use that ratio to
 * fill developTask_ with int[4] steps laid out by the DTASK_ indices. Serialize and Deserialize
 * must keep the same field order, and Deserialize2 must run after the garage is loaded, because
 * car references are saved as garage indices. UpdateExp builds up shared experience and, every
 * 1000 points, grants one random member a stat or research gain.
 */
using System;
using java.util;
using java.io;

using bririlin.unity;
using bririlin.unity.form;
using bririlin.unity.graph;
using bririlin.unity.util;

using data;


using form;
using game;
using main;
namespace game {
/*********************************************************
	 * グループ情報
	 *********************************************************/
	public class Group {
		/// <summary>
		/// Job codes stored in mecWork_. SetMechanicWork sets mecFrame_ to -1 for every code except
		/// MECWORK_NOTHING.
		/// </summary>
		public const int MECWORK_NOTHING = 0;
		public const int MECWORK_DEVCAR = 1;
		public const int MECWORK_DEVPARTS = 2;
		public const int MECWORK_RESEARCH = 3;
		public const int MECWORK_REPAIR = 4;
		public const int MECWORK_TUNECAR = 5;
		public const int MECWORK_TUNEPARTS = 6;

		public const int REPAIR_INTERVAL = 30;

		/// <summary>
		/// Slot indices inside each int[4] development task: the frame the step fires at, the car
		/// status or parts index it affects, the amount, and a marker (1 for a boosted step, -1 for
		/// a weak or penalty step, 0 otherwise).
		/// </summary>
		public const int DTASK_FRAME = 0;
		public const int DTASK_TYPE = 1;
		public const int DTASK_VALUE = 2;
		public const int DTASK_BONUS = 3;
		public const int DTASK_END = 4;

		/// <summary>
		/// Group prefixes looked up by id_, so only ids 0 and 1 can be given a numbered name. This
		/// static array is shared by all groups.
		/// </summary>
		public readonly static String[] HEADNAME = new String[] { "1st", "2nd" };

		/// <summary>
		/// Garage indices read by Deserialize and held until Deserialize2 turns them back into Car
		/// references. -1 means no car.
		/// </summary>
		int deserialize_car = -1;
		int deserialize_repair = -1;

		/// <summary>
		/// Column indices into the rows of DEVELOP_PARAM. Indices 0 and 1 are also reused as the
		/// min and max slots of the array that GetDevelopRatio returns.
		/// </summary>
		private const int DEVPARAM_RATIO_MIN = 0;
		private const int DEVPARAM_RATIO_MAX = 1;
		private const int DEVPARAM_RAND_MIN1 = 2;
		private const int DEVPARAM_RAND_MAX1 = 3;
		private const int DEVPARAM_RAND_MIN2 = 4;
		private const int DEVPARAM_RAND_MAX2 = 5;
		/// <summary>
		/// Static scratch buffer shared by every group. GetStatus writes the driver plus each
		/// mechanic into it, so it holds at most 12 members.
		/// </summary>
		private static int[] getStatus_tmp = new int[12];

		public int id_;

		public int driver_;
		/// <summary>
		/// Character ids boxed as JInteger. They index into AppData.characters_.
		/// </summary>
		public Vector mechanic_;

		public Car car_ = null;
		public int mecWork_ = MECWORK_NOTHING;
		public int mecFrame_ = 0;
		public int mecParts_ = -1;
		public int mecCar_ = -1;
		public int mecCarTune_ = -1;
		public int mecMaxTime_ = 0;
		public int mecTime_ = 0;

		public int mecLoopCount_ = 0;
		public int mecResearch_ = -1;

		public int repairWait_ = 0;

		public int carFrame_ = 100;

		/// <summary>
		/// Seven entries. Deserialize fills the existing array in place, so its length must stay 7
		/// to match saved data.
		/// </summary>
		public int[] devCarParts_ = null;

		public static readonly String[] DEVELOP_COMMENT = new String[] { "性能がとても悪化しそうです…", "性能がとても悪化しそうです…", "すこし性能が悪くなるかも", "設計通りの性能で作れそうです", "もっと性能を良く出来そうです", "限界まで性能を引き出せそうです" };
		public static readonly String[] DEVELOP_DIFFICULTY = new String[] { "絶望的", "絶望的", "難しい", "普通", "簡単", "楽々" };
		/// <summary>
		/// One row per development rank (0 to 5, the same indices as DEVELOP_COMMENT and
		/// DEVELOP_DIFFICULTY). Each row holds the ratio span [RATIO_MIN, RATIO_MAX) it covers,
		/// followed by two pairs of random-range bounds that GetDevelopRatio blends across that
		/// span.
		/// </summary>
		private static readonly int[][] DEVELOP_PARAM = new int[][] { new int[] { -300, -200, 20, 22, 20, 22 }, new int[] { -200, -100, 20, 40, 30, 50 }, new int[] { -100, 0, 70, 100, 90, 105 }, new int[] { 0, 50, 95, 105, 99, 105 }, new int[] { 50, 100, 100, 110, 110, 120 }, new int[] { 100, 200, 110, 130, 140, 150 } };
		/// <summary>
		/// Skill thresholds for GetDevelopRatio. Each band crossed adds 100 to the ratio, and a
		/// partly filled band adds its share of 100.
		/// </summary>
		private static readonly int[] DEVBASE = new int[] { 50, 100, 160, 240, 310, 380, 450, 520 };

		/// <summary>
		/// Per-instance result buffer. Each call to GetDevelopRatio overwrites it and returns this
		/// same array.
		/// </summary>
		private int[] getDevelopRatio_tmp = new int[3];

		/// <summary>
		/// 開発タスク
		/// </summary>
		public Vector developTask_ = null;
		public int exp_ = 0;

		public Car repair_ = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Group(int id) {
			id_ = id;
			driver_ = -1;
			mechanic_ = new Vector();

			devCarParts_ = new int[7];
			carFrame_ = 100;

			developTask_ = new Vector();
			exp_ = 0;

			repair_ = null;

			// Writes Chinese prefixes into the static HEADNAME array, so the change affects every
			// group, including ones already created.
			String lc = bririlin.unity.util.Language.GetLanguageCode();
			if("zh-CN".Equals(lc)) {
				HEADNAME[0] = "第一";
				HEADNAME[1] = "第二";
			}
		}
		/// <summary>
		/// シリアライズ
		/// </summary>
		public void Serialize(java.io.OutputStream os) {
			AppData appData = AppData.GetInstance();

			// The write order here must match the read order in Deserialize exactly.
			StreamUtil.WriteInt(os, driver_);
			// The mechanic count is written as a single signed byte.
			StreamUtil.WriteByte(os, (sbyte)mechanic_.Size());
			for (int i = 0; i < mechanic_.Size(); i++) {
				int n = ((java.lang.JInteger)mechanic_.ElementAt(i)).IntValue();
				StreamUtil.WriteInt(os, n);
			}
			// Cars are saved as garage indices rather than as objects. Deserialize2 resolves them
			// back once the garage exists.
			StreamUtil.WriteInt(os, appData.SearchGarage(car_));
			StreamUtil.WriteInt(os, appData.SearchGarage(repair_));
			StreamUtil.WriteInt(os, mecWork_);
			StreamUtil.WriteInt(os, mecFrame_);
			StreamUtil.WriteInt(os, mecParts_);
			StreamUtil.WriteInt(os, mecCar_);
			StreamUtil.WriteInt(os, mecCarTune_);
			StreamUtil.WriteInt(os, mecMaxTime_);
			StreamUtil.WriteInt(os, mecTime_);
			StreamUtil.WriteInt(os, mecLoopCount_);
			StreamUtil.WriteInt(os, mecResearch_);
			StreamUtil.WriteInt(os, repairWait_);
			StreamUtil.WriteInt(os, exp_);
			StreamUtil.WriteInt(os, developTask_.Size());
			for (int i = 0; i < developTask_.Size(); i++) {
				int[] a = (int[])developTask_.ElementAt(i);
				// Task fields are narrowed: the frame to a short, the other three fields to bytes.
				// Values outside those ranges would not come back unchanged when read.
				StreamUtil.WriteShort(os, (short)a[DTASK_FRAME]);
				StreamUtil.WriteByte(os, (sbyte)a[DTASK_TYPE]);
				StreamUtil.WriteByte(os, (sbyte)a[DTASK_VALUE]);
				StreamUtil.WriteByte(os, (sbyte)a[DTASK_BONUS]);
			}
			for (int i = 0; i < devCarParts_.Length; i++) {
				StreamUtil.WriteInt(os, devCarParts_[i]);
			}
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		public void Deserialize(java.io.InputStream var_is) {
			AppData appData = AppData.GetInstance();

			driver_ = StreamUtil.ReadInt(var_is);
			// Clears the current members before reading, so a load replaces the roster instead of
			// adding to it.
			mechanic_.RemoveAllElements();
			int count = StreamUtil.ReadByte(var_is);
			for (int i = 0; i < count; i++) {
				int n = StreamUtil.ReadInt(var_is);
				mechanic_.AddElement(new java.lang.JInteger(n));
			}
			// Only the indices are kept here. car_ and repair_ are left untouched until
			// Deserialize2.
			deserialize_car = StreamUtil.ReadInt(var_is);
			deserialize_repair = -1;
			deserialize_repair = StreamUtil.ReadInt(var_is);
			mecWork_ = StreamUtil.ReadInt(var_is);
			mecFrame_ = StreamUtil.ReadInt(var_is);
			mecParts_ = StreamUtil.ReadInt(var_is);
			mecCar_ = StreamUtil.ReadInt(var_is);
			mecCarTune_ = StreamUtil.ReadInt(var_is);
			mecMaxTime_ = StreamUtil.ReadInt(var_is);
			mecTime_ = StreamUtil.ReadInt(var_is);
			mecLoopCount_ = StreamUtil.ReadInt(var_is);
			mecResearch_ = StreamUtil.ReadInt(var_is);
			repairWait_ = StreamUtil.ReadInt(var_is);
			exp_ = StreamUtil.ReadInt(var_is);
			developTask_ = new Vector();
			count = StreamUtil.ReadInt(var_is);
			for (int i = 0; i < count; i++) {
				int[] a = new int[4];
				a[DTASK_FRAME] = StreamUtil.ReadShort(var_is);
				a[DTASK_TYPE] = StreamUtil.ReadByte(var_is);
				a[DTASK_VALUE] = StreamUtil.ReadByte(var_is);
				a[DTASK_BONUS] = StreamUtil.ReadByte(var_is);
				developTask_.AddElement(a);
			}
			for (int i = 0; i < devCarParts_.Length; i++) {
				devCarParts_[i] = StreamUtil.ReadInt(var_is);
			}
		}

		/// <summary>
		/// デシリアライズ後処理
		/// </summary>
		public void Deserialize2() {
			AppData appData = AppData.GetInstance();

			// Looks up the garage indices saved by Deserialize. -1 leaves the reference null.
			car_ = null;
			if (deserialize_car != -1) {
				car_ = appData.garage_[deserialize_car];
			}
			repair_ = null;
			if (deserialize_repair != -1) {
				repair_ = appData.garage_[deserialize_repair];
			}
		}

		/// <summary>
		/// メカニック給料合計を取得
		/// </summary>
		public int GetMechanicCost() {
			AppData appData = AppData.GetInstance();

			int cost = 0;
			// Adds up cost_ over the mechanics only; the driver is not included.
			for (int i = 0; i < mechanic_.Size(); i++) {
				int chara = ((java.lang.JInteger)mechanic_.ElementAt(i)).IntValue();
				cost += appData.characters_[chara].cost_;
			}
			return cost;
		}

		/***********************************
		 * メカニック仕事開始
		 ***********************************/
		public void SetMechanicWork(int work, int time) {
			// Starts a job from time 0 with an empty loop count. The amount of work is given by
			// time, stored in mecMaxTime_.
			mecWork_ = work;
			mecMaxTime_ = time;
			mecTime_ = 0;
			mecLoopCount_ = 0;
			switch (work) {
				case MECWORK_DEVCAR:
				case MECWORK_TUNECAR:
				case MECWORK_RESEARCH:
				case MECWORK_REPAIR:
				case MECWORK_DEVPARTS:
				case MECWORK_TUNEPARTS:
					mecFrame_ = -1;
					break;
				default:
					break;
			}
			// A new car development clears devCarParts_ and marks only the first entry.
			if (work == MECWORK_DEVCAR) {
				for (int i = 0; i < devCarParts_.Length; i++) {
					devCarParts_[i] = 0;
				}
				devCarParts_[0] = 1;
			}

			// Repair is the only job left out here, so it never uses up the driver's aura. The
			// driver uses an aura only if auraLevel_ is not -1.
			if (mecWork_ == MECWORK_DEVPARTS
			|| mecWork_ == MECWORK_RESEARCH
			|| mecWork_ == MECWORK_DEVCAR
			|| mecWork_ == MECWORK_TUNECAR
			|| mecWork_ == MECWORK_TUNEPARTS) {
				AppData appData = AppData.GetInstance();
				if (driver_ != -1 && appData.characters_[driver_].auraLevel_ != -1) {
					Character driver = appData.characters_[driver_];
					if (mecWork_ == MECWORK_DEVCAR || mecWork_ == MECWORK_DEVPARTS) {
						driver.UseAura(Character.AURATYPE_DEV);
					}
					if (mecWork_ == MECWORK_TUNEPARTS || mecWork_ == MECWORK_TUNECAR) {
						driver.UseAura(Character.AURATYPE_TUNE);
					}
					if (mecWork_ == MECWORK_RESEARCH) {
						driver.UseAura(Character.AURATYPE_RESEARCH);
					}
					// Shows an aura speech balloon on the driver's on-screen figure when one
					// exists.
					Human human = appData.SearchHuman(driver.id_);
					if (human != null) {
						human.SetFukidashi(form.Talk.OBJ_AURA, 20, 5);
					}
				}
			}
			AppData data = AppData.GetInstance();
			data.ResetRoomObjects(id_);
		}
		
		/// <summary>
		/// 採用
		/// </summary>
		public void Emproy(Character chara) {
			// team_ 0 means the character is already on the team. Hiring again only resets the
			// contract to 12.
			if (chara.team_ == 0) {
				chara.contract_ = 12;
				return;
			}
			// A hired driver takes the driver slot, overwriting driver_, and starts with no aura.
			// A mechanic is added to mechanic_.
			if (chara.Check(Character.FLAG_DRIVER)) {
				chara.contract_ = 12;
				chara.team_ = 0;
				driver_ = chara.id_;
				chara.auraLevel_ = -1;
				chara.auraBuf_ = 0;
				chara.useAuraType_ = Character.AURATYPE_NONE;
			} else if (chara.Check(Character.FLAG_MECHA)) {
				chara.team_ = 0;
				mechanic_.AddElement(new java.lang.JInteger(chara.id_));
			}
			// Both kinds of hire start with stamina refilled to their stamina status.
			chara.stamina_ = chara.status_[Character.STATUS_STAMINA];
		}

		/***********************************
		 * 契約解除
		 ***********************************/

		public bool Layoff(Character chara) {
			bool isLayoff = false;
			// A driver can only be released by the group whose driver_ holds that id. Otherwise
			// nothing changes and false is returned.
			if (chara.Check(Character.FLAG_DRIVER)) {
				if (driver_ != chara.id_) {
					return false;
				}
				chara.contract_ = 0;
				chara.team_ = -1;
				if (driver_ == chara.id_) {
					driver_ = -1;
				}
				chara.auraLevel_ = -1;
				chara.auraBuf_ = 0;
				chara.useAuraType_ = Character.AURATYPE_NONE;
				chara.entryCount_ = 0;
				chara.entryWin_ = 0;
				isLayoff = true;
			} else if (chara.Check(Character.FLAG_MECHA)) {
				chara.team_ = -1;
				// Walks backwards so that RemoveElementAt does not shift entries that have not
				// been checked yet. Every duplicate of the id is removed.
				for (int i = mechanic_.Size() - 1; i >= 0; i--) {
					int mechanic = ((java.lang.JInteger)mechanic_.ElementAt(i)).IntValue();
					if (mechanic == chara.id_) {
						mechanic_.RemoveElementAt(i);
						isLayoff = true;
					}
				}
			}
			// The offer and layoff-wait values are set only when someone was actually removed.
			if (isLayoff) {
				chara.offerWeek_ = -1;
				chara.layoffWait_ = 24;
			}
			return isLayoff;
		}

		/***********************************
		 * グループ名を取得
		 ***********************************/
		public String GetName() {
			AppData appData = AppData.GetInstance();
			// The numbered prefix is added only when more than one group exists.
			return GetName(appData.groups_.Length > 1);
		}

		public String GetName(bool number) {
			// English puts a space between the prefix and the word, for example "1st Group". Other
			// languages join them with no space.
			String space = Language.English() ? " " : "";
			if (!number) {
				return MyFormBase.LT("ｸﾞﾙｰﾌﾟ");
			} else {
				return HEADNAME[id_] + space + MyFormBase.LT("ｸﾞﾙｰﾌﾟ");
			}
		}

		/***********************************
		 * ステータスを取得
		 ***********************************/

		public int GetStatus(int status) {
			return GetStatus(status, data.Character.AURATYPE_NONE);
		}

		/// <summary>
		/// Merges driver and mechanic values for one status into a single score in which stronger
		/// members count more. The driver's skill can be raised by an aura.
		/// </summary>
		public int GetStatus(int status, int auraType) {
			AppData appData = AppData.GetInstance();
			int count = 0;
			int[] v = getStatus_tmp;

			if (driver_ != -1) {
				Character driver = appData.characters_[driver_];
				int s = driver.status_[status];
				int auraLevel = driver.auraLevel_;
				// If the driver's current aura is the one being asked about, its active level is
				// used. Otherwise the base auraLevel_ is used.
				if (driver.useAuraType_ == auraType) {
					auraLevel = driver.useAuraLevel_;
				}
				// The bonus applies only to skill, with an aura type given and an aura level set.
				// Only the DEV and RESEARCH types add anything. For example, if p[5] were 140 and
				// s were 50, impact = 20 + 50 * 40 / 100 = 40.
				if (status == Character.STATUS_SKILL && auraType != data.Character.AURATYPE_NONE && auraLevel != -1) {
					int[] p = Character.AURAPARAM[auraLevel];
					int impact = 0;
					if (auraType == Character.AURATYPE_DEV) {
						impact = 20 + s * (p[5] - 100) / 100;
					} else if (auraType == Character.AURATYPE_RESEARCH) {
						impact = 20 + s * (p[3] - 100) / 100;
					}
					// Halves the part of the bonus above 100, so an impact of 160 becomes 130.
					if (impact > 100) {
						impact = 100 + (impact - 100) / 2;
					}
					s += impact;
				}
				v[count] = s;
				count++;
			}
			for (int i = 0; i < mechanic_.Size(); i++) {
				int chara = ((java.lang.JInteger)mechanic_.ElementAt(i)).IntValue();
				v[count] = appData.characters_[chara].status_[status];
				count++;
			}
			// Bubble sort into descending order, so the strongest member gets the full weight.
			for (int i = 0; i < count - 1; i++) {
				for (int j = count - 1; j > i; j--) {
					if (v[j - 1] < v[j]) {
						int temp = v[j];
						v[j] = v[j - 1];
						v[j - 1] = temp;
					}
				}
			}
			int total = 0;
			int ratioMax = 100;
			// The weights fall as 100/100, 100/150, 100/200 and so on. For example, values 80, 60
			// and 40 give 80 + 40 + 20 = 140.
			for (int i = 0; i < count; i++) {
				total += v[i] * 100 / ratioMax;

				ratioMax += 50;
			}
			return total;
		}

		/// <summary>
		/// 研究完了予想作業日数を計算
		/// </summary>
		public int GetEstimateWeek(ItemData research) {
			int max = research.GetResearchTime();
			int speed = GetPrgTime(research, false);
			// Rounds up when dividing by 86400. For example, max 100000 and speed 100 give 432000,
			// which is 5 exactly; 432001 would give 6.
			int week = (max * 432 / speed + (86400 - 1)) / 86400;

			return week;
		}

		/// <summary>
		/// パーツチューン完了予想作業日数を計算
		/// </summary>
		public int GetEstimateWeek(PartsData parts) {
			int max = parts.GetTuneTime();
			int speed = GetPrgTime(parts);
			int week = (max * 432 / speed + (86400 - 1)) / 86400;

			return week;
		}

		/// <summary>
		/// チューン完了予想作業日数を計算
		/// </summary>
		public int GetEstimateWeek(CarData car, int tune) {
			int max = car.GetTuneTime(tune);
			int speed = GetPrgTime(car);
			int week = (max * 432 / speed + (86400 - 1)) / 86400;

			return week;
		}

		/// <summary>
		/// With practice set, the research aura counts only if the driver is using it right now.
		/// Otherwise, and also when the aura score is 0, plain group skill is used.
		/// </summary>
		public int GetPrgTime(ItemData research, bool practice) {
			AppData appData = AppData.GetInstance();
			int speed = 0;
			if (practice) {
				if (driver_ != -1 && appData.characters_[driver_].useAuraType_ == Character.AURATYPE_RESEARCH) {
					speed = GetStatus(Character.STATUS_SKILL, Character.AURATYPE_RESEARCH);
				}
			} else {
				speed = GetStatus(Character.STATUS_SKILL, Character.AURATYPE_RESEARCH);
			}
			if (speed == 0) {
				speed = GetStatus(Character.STATUS_SKILL);
			}
			// Squeezes low scores upward: 0 becomes 10 and 16 becomes 18. The result is then kept
			// between a twelfth of the item's base speed and the full base speed.
			if (speed < 20) {
				speed = 10 + speed / 2;
			}
			int baseSpeed = research.GetBaseSpeed();
			speed = AppData.Clamp(speed, baseSpeed / 12, baseSpeed);

			return speed;
		}

		/// <summary>
		/// Same speed rule as the research version, but with no aura term.
		/// </summary>
		public int GetPrgTime(PartsData parts) {
			int speed = GetStatus(Character.STATUS_SKILL);
			if (speed < 20) {
				speed = 10 + speed / 2;
			}
			int baseSpeed = parts.GetBaseSpeed();
			speed = AppData.Clamp(speed, baseSpeed / 12, baseSpeed);

			return speed;
		}

		public int GetPrgTime(CarData car) {
			int speed = GetStatus(Character.STATUS_SKILL);
			if (speed < 20) {
				speed = 10 + speed / 2;
			}
			int baseSpeed = car.GetBaseSpeed();
			speed = AppData.Clamp(speed, baseSpeed / 12, baseSpeed);

			return speed;
		}

		/// <summary>
		/// メンバー数を取得
		/// </summary>
		public int GetMemberNum() {
			// The mechanics plus one if a driver is assigned.
			int count = mechanic_.Size();
			if (driver_ != -1) {
				count += 1;
			}
			return count;
		}

		/// <summary>
		/// メインで会話するキャラを取得
		/// 一番給料が良いキャラを取得
		/// </summary>
		public int GetMainTalkChara() {
			// The driver always speaks first. Without one, the mechanic with the highest cost_
			// speaks, and the earliest one wins a tie. Returns -1 if there are no members or every
			// cost is 0 or less.
			if (driver_ != -1) {
				return driver_;
			}
			AppData appData = AppData.GetInstance();
			int max = 0;
			int result = -1;
			for (int i = 0; i < mechanic_.Size(); i++) {
				int chara = ((java.lang.JInteger)mechanic_.ElementAt(i)).IntValue();
				if (max < appData.characters_[chara].cost_) {
					max = appData.characters_[chara].cost_;
					result = chara;
				}
			}
			return result;
		}

		public int GetDriver() {
			return driver_;
		}

		public bool CheckWorkOccupy() {
			// Repair does not occupy the group, so only the other jobs count as busy.
			if (mecWork_ == MECWORK_NOTHING || mecWork_ == MECWORK_REPAIR) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 作業を終了する
		/// </summary>
		public void ResetWork() {
			AppData appData = AppData.GetInstance();
			// Stops the job and drops any pending development steps. mecTime_ and mecMaxTime_ are
			// left as they are.
			repairWait_ = 0;
			mecWork_ = MECWORK_NOTHING;
			appData.ResetRoomObjects(id_);
			developTask_.RemoveAllElements();
		}

		/// <summary>
		/// 車をセットする
		/// </summary>
		public void SetCar(Car car) {
			// carFrame_ restarts at 0 only when a different, non-null car is set.
			if (car_ == car) {
				return;
			}
			car_ = car;
			if (car_ != null) {
				carFrame_ = 0;
			}
		}

		/// <summary>
		/// 開発の性能倍率とランクを取得
		/// </summary>
		public int[] GetDevelopRatio(int developRank, bool practice) {
			AppData appData = AppData.GetInstance();
			int status_skill = 0;
			// Same aura rule as GetPrgTime, but for the development aura.
			if (practice) {
				if (driver_ != -1 && appData.characters_[driver_].useAuraType_ == Character.AURATYPE_DEV) {
					status_skill = GetStatus(Character.STATUS_SKILL, Character.AURATYPE_DEV);
				}
			} else {
				status_skill = GetStatus(Character.STATUS_SKILL, Character.AURATYPE_DEV);
			}
			if (status_skill == 0) {
				status_skill = GetStatus(Character.STATUS_SKILL);
			}
			// The harder the item's rank, the further the ratio starts below zero. Rank 2 starts
			// at -300.
			int ratio = (-100) * (developRank + 1);
			// Adds 100 for each DEVBASE band the skill passes and a share for a partly filled
			// band. For example, skill 200 passes the bands ending at 50, 100 and 160, then adds
			// (200 - 160) * 100 / 80 = 50, so rank 2 ends at 50.
			for (int i = -1; i < DEVBASE.Length - 1; i++) {
				int t1 = 0;
				int t2 = DEVBASE[i + 1];
				if (i != -1) {
					t1 = DEVBASE[i];
				}

				if (status_skill < t2) {
					ratio += ((status_skill - t1) * 100 / (t2 - t1));
					break;
				}
				ratio += 100;
			}

			int[] r = getDevelopRatio_tmp;
			for (int i = 0; i < DEVELOP_PARAM.Length; i++) {
				int[] p = DEVELOP_PARAM[i];
				// Picks the first row whose upper bound is above the ratio. A ratio of 50 lands in
				// row 4 at offset 0, and that offset is passed to Graph.Easing together with the
				// row's bounds and span width.
				if (ratio < p[DEVPARAM_RATIO_MAX]) {
					ratio -= p[DEVPARAM_RATIO_MIN];
					r[DEVPARAM_RATIO_MIN] = Graph.Easing(p[DEVPARAM_RAND_MIN1], p[DEVPARAM_RAND_MIN2], p[DEVPARAM_RATIO_MAX] - p[DEVPARAM_RATIO_MIN], ratio, Graph.EASING_NONE);
					r[DEVPARAM_RATIO_MAX] = Graph.Easing(p[DEVPARAM_RAND_MAX1], p[DEVPARAM_RAND_MAX2], p[DEVPARAM_RATIO_MAX] - p[DEVPARAM_RATIO_MIN], ratio, Graph.EASING_NONE);
					r[2] = i;
					return r;
				}
			}
			// A ratio of 200 or more uses the last row's upper bounds.
			int last = DEVELOP_PARAM.Length - 1;
			r[DEVPARAM_RATIO_MIN] = DEVELOP_PARAM[last][DEVPARAM_RAND_MIN2];
			r[DEVPARAM_RATIO_MAX] = DEVELOP_PARAM[last][DEVPARAM_RAND_MAX2];
			r[2] = last;
			return getDevelopRatio_tmp;
		}

		public int GetDevelopRank(int developRank, bool practice) {
			int[] r = GetDevelopRatio(developRank, practice);
			return r[2];
		}

		public String GetDevelopComment(int developRank, bool practice) {
			int[] r = GetDevelopRatio(developRank, practice);
			return DEVELOP_COMMENT[r[2]];
		}

		/// <summary>
		/// 車体開発の作業スケジュールを作る
		/// </summary>
		public void CreateCarDevelopTask() {
			// Clears the schedule first, so the list is empty when there is no car or no member.
			developTask_ = new Vector();
			if (car_ == null || GetMemberNum() == 0) {
				return;
			}
			AppData appData = AppData.GetInstance();
			CarData p = car_.GetData();
			int[] ratio = GetDevelopRatio(p.rank_, true);
			// Scales the bounds by 10 so they read as per-mille. With devcnt_ at 4 or more the low
			// bound moves up by a quarter of the range; at 2 or 3, by a fifth. This also changes
			// the shared ratio buffer.
			ratio[0] *= 10;
			ratio[1] *= 10;
			if (p.devcnt_ >= 4) {
				ratio[0] += ((ratio[1] - ratio[0]) / 4);
			} else if (p.devcnt_ >= 2) {
				ratio[0] += ((ratio[1] - ratio[0]) / 5);
			}

			Vector v1 = new Vector();
			for (int i = 0; i < car_.status_.Length; i++) {
				// Only statuses flagged FLAG_GROW take part. Each gets an entry {status index,
				// points still to gain, gap up to the maximum}.
				if (!BitUtil.Check(CarData.STATUSFLAG[i], CarData.FLAG_GROW)) {
					continue;
				}
				int maxStatus = p.GetStatus(car_.drive_, i);
				// Raises any status lying below 20% of its maximum up to that floor.
				int minStatus = maxStatus * DEVELOP_PARAM[0][DEVPARAM_RAND_MIN1] / 100;
				if (car_.status_[i] < minStatus) {
					car_.status_[i] = minStatus;
				}
				int r = ratio[0] + AppData.Random(AppData.ClampMin(ratio[1] - ratio[0], 1));
				int increse = (maxStatus - car_.status_[i]) * 1000 / 1000;
				// How far past the maximum this run aims. Above 25 the excess is halved, and above
				// 50 halved again. For example, max 200 with r 1500 gives 100, then 62, then 56.
				int increseGoal = (maxStatus * r / 1000 - maxStatus);
				if (increseGoal > 25) {
					increseGoal = 25 + (increseGoal - 25) / 2;
				}
				if (increseGoal > 50) {
					increseGoal = 50 + (increseGoal - 50) / 2;
				}
				int statusGoal = maxStatus + increseGoal - car_.status_[i];
				v1.AddElement(new int[] { i, statusGoal, increse });
			}

			int[][] status_tmp = new int[v1.Size()][];
			for (int i = 0; i < v1.Size(); i++) {
				status_tmp[i] = (int[])v1.ElementAt(i);
			}

			// Slower pacing for harder development ranks: 90 frames apart at rank 1 or below, 60
			// at rank 2, 30 at ranks 3 and 4, and 20 at rank 5.
			int schedule = 30;
			int drank = GetDevelopRank(p.rank_, true);
			if (drank <= 1) {
				schedule = 90;
			} else if (drank == 2) {
				schedule = 60;
			} else if (drank == 3) {
				schedule = 30;
			} else if (drank == 4) {
				schedule = 30;
			} else if (drank >= 5) {
				schedule = 20;
			}

			Vector clist = new Vector();
			int remainTime = mecMaxTime_ - mecTime_;
			// Empty steps start at frame 40 and are spaced by the pacing until the job's remaining
			// time runs out.
			for (int i = 40; i < remainTime; i += schedule) {
				clist.AddElement(new int[] { i, -1, 0, 0 });
			}

			int increseAve = 0;
			for (int i = 0; i < status_tmp.Length; i++) {
				increseAve += status_tmp[i][2];
			}
			// The even share per step, plus one. For example, gaps of 60, 40 and 20 over 10 steps
			// give 120 / 10 + 1 = 13.
			int orgIncreseAve = increseAve / clist.Size() + 1;
			Vector[] olist = new Vector[status_tmp.Length];
			for (int i = 0; i < olist.Length; i++) {
				olist[i] = new Vector();
			}
			int hitRank = -1;
			// Each step, starting at a random status, gives the first status that still has points
			// to gain up to one share. When no status has points left, hitRank marks the first
			// step left unfilled.
			for (int i = 0; i < clist.Size(); i++) {
				int[] info = (int[])clist.ElementAt(i);
				bool findAll = true;

				int start = AppData.Random(status_tmp.Length);
				for (int j = 0; j < status_tmp.Length; j++) {
					int j2 = (start + j) % status_tmp.Length;
					if (status_tmp[j2][1] <= 0) {
						continue;
					}
					int increseMax = orgIncreseAve;
					increseMax = AppData.ClampMax(increseMax, status_tmp[j2][1]);
					status_tmp[j2][1] -= increseMax;
					info[1] = status_tmp[j2][0];
					info[2] = increseMax;
					olist[j2].AddElement(info);
					findAll = false;
					break;
				}
				if (findAll) {
					hitRank = i;
					break;
				}
			}

			// The jitter range is about ±10% of the share but always at least one either side. A
			// share of 13 gives 11 to 14.
			int rangeMin = AppData.ClampMax(orgIncreseAve*9/10, orgIncreseAve-1);
			int rangeMax = AppData.ClampMin(orgIncreseAve * 11 / 10, orgIncreseAve +1);
			int rangeWidth = rangeMax-rangeMin +1;
			for (int i = 0; i < olist.Length; i++) {
				if (olist[i].Size() <= 0) {
					continue;
				}
				Vector vec = olist[i];
				int[] last =(int[])vec.LastElement();
				// Tops up each status's last step toward share minus one by moving single points
				// from its earlier steps, never taking a donor below 1.
				for(int j =orgIncreseAve-1; last[2] <j; j --){
					for(int k=0; k < vec.Size() -1; k ++){
						int[] vecK = (int[])vec.ElementAt(k);
						if(vecK[2] <= 1){
							continue;
						}
						last[2]++;
						vecK[2]--;
						if(last[2] >= j){
							break;
						}
					}
				}
				// Sets the first step of each pair to a random value in the range, and the second
				// step takes the opposite change, so each pair's total stays the same.
				for(int j =0; j < vec.Size() -1; j+=2){
					int[] vecA = (int[])vec.ElementAt(j);
					int[] vecB = (int[])vec.ElementAt(j+1);
					int diff=  (rangeMin + AppData.Random(rangeWidth) - vecA[2]);
					vecA[2] += diff;
					vecB[2] -= diff;
				}
			}

			int down = 0;
			int [] downInfo = null;
			int status = 0;
			int[] statusInfo = null;
			// Steps left unfilled become penalty steps. Each one takes all but 1 point from a
			// random earlier step that has more than 1, and that donor is marked -1. With no
			// donor, the step becomes a 1-point brake, fuel mileage or comfort step marked -1.
			if (hitRank != -1) {
				for (int j = hitRank; j < clist.Size(); j++) {
					Vector ulist = new Vector();
					for (int i = 0; i < j; i++) {
						int[] info = (int[])clist.ElementAt(i);
						if (info[2] > 1) {
							ulist.AddElement(info);
						}
					}
					if (ulist.Size() == 0) {
						int[] info = (int[])clist.ElementAt(j);
						int r = AppData.Random(3);
						if (r == 0) {
							info[1] = CarData.STATUS_BRAKE;
						} else if (r == 1) {
							info[1] = CarData.STATUS_GASMILEAGE;
						} else if (r == 2) {
							info[1] = CarData.STATUS_COMFORT;
						}
						info[2] = 1;
						info[3] = -1;
						down++;
						if(downInfo == null){
							downInfo = info;
						}
					} else {
						int[] s = (int[])ulist.ElementAt(AppData.Random(ulist.Size()));
						int exchangeStatus = s[2] - 1;
						s[2] = 1;
						s[3] = -1;
						int[] info = (int[])clist.ElementAt(j);
						info[1] = s[1];
						info[2] = exchangeStatus;
						down++;
						if(downInfo == null){
							downInfo = s;
						}
					}
				}
			}

			// Any points still owed are added in chunks of up to one share. Steps whose value lies
			// strictly between half and double the share are preferred. A chunk of at least 75% of
			// the share marks its step as boosted.
			for (int i = 0; i < status_tmp.Length; i++) {
				while (status_tmp[i][1] > 0) {
					int increseMax = AppData.ClampMax(orgIncreseAve, status_tmp[i][1]);

					Vector v2 = new Vector();
					Vector v3 = new Vector();
					for (int j = 0; j < clist.Size(); j++) {
						int[] info = (int[])clist.ElementAt(j);
						if (info[1] != status_tmp[i][0]) {
							continue;
						}
						if (orgIncreseAve/2 < info[2] && info[2] < orgIncreseAve * 2) {
							v2.AddElement(info);
						}
						v3.AddElement(info);
					}
					int[] set = null;
					if (v2.Size() > 0) {
						set = (int[])v2.ElementAt(AppData.Random(v2.Size()));
					} else {
						set = (int[])v3.ElementAt(AppData.Random(v3.Size()));
					}
					set[2] += increseMax;
					status_tmp[i][1] -= increseMax;
					if (increseMax >= orgIncreseAve*75/100) {
						set[3] = 1;
						status++;
						if(statusInfo == null){
							statusInfo = set;
						}
					}
				}
			}

			// Swaps the frames along with the entries, so each position keeps its frame. The list
			// stays in frame order while the contents of the steps get shuffled.
			for (int i = 0; i < clist.Size(); i++) {
				int r = AppData.Random(clist.Size());
				if (i == r) {
					continue;
				}
				int[] org = (int[])clist.ElementAt(i);
				int[] change = (int[])clist.ElementAt(r);
				int r1 = org[0];
				org[0] = change[0];
				change[0] = r1;
				clist.SetElementAt(change, i);
				clist.SetElementAt(org, r);
			}

			// Moves an example of whichever is more common, boosted or penalty steps, into a
			// random step in the first half of the job. Since status > down needs status > 0, and
			// otherwise down > 0, the chosen example is always set.
			if (status > 0 || down > 0) {
				Vector v9 = new Vector();
				for (int i = 0; i < clist.Size(); i++) {
					int[] info = (int[])clist.ElementAt(i);
					if (info[0] < mecMaxTime_ / 2) {
						v9.AddElement(info);
					}
				}
				if (v9.Size() > 0) {
					int[] change = null;
					if (status > down) {
						change = statusInfo;
					} else {
						change = downInfo;
					}
					int r = AppData.Random(v9.Size());
					// With the development aura active, the boosted example goes to the earliest
					// step instead.
					if (change == statusInfo && driver_ != -1 && appData.characters_[driver_].useAuraType_ == Character.AURATYPE_DEV) {
						r = 0;
					}
					int[] org = (int[])v9.ElementAt(r);
					int[] org_a = new int[org.Length];
					java.lang.JSystem.Arraycopy(org, 0, org_a, 0, org.Length);
					// Swaps only the contents (indices 1 to 3). Frames stay in place, so the order
					// is kept.
					for (int i = 1; i < org.Length; i++) {
						org[i] = change[i];
						change[i] = org_a[i];
					}
				}
			}

			// With the development aura in use, a weak or plain first step swaps its contents with
			// the first later boosted step, or failing that the first plain one.
			if (driver_ != -1 && appData.characters_[driver_].useAuraType_ == Character.AURATYPE_DEV) {
				int[] v10 = (int[])clist.FirstElement();
				if (v10[DTASK_BONUS] == -1 || v10[DTASK_BONUS] == 0) {
					int[] r1 = null;
					int[] r2 = null;
					for (int i = 1; i < clist.Size(); i++) {
						int[] info = (int[])clist.ElementAt(i);
						if (r1 == null && info[DTASK_BONUS] == 1) {
							r1 = info;
						}
						if (r2 == null && info[DTASK_BONUS] == 0) {
							r2 = info;
						}
					}
					if (r1 == null) {
						r1 = r2;
					}
					if (r1 != null) {
						int[] org_a = new int[v10.Length];
						java.lang.JSystem.Arraycopy(v10, 0, org_a, 0, v10.Length);
						for (int i = 1; i < v10.Length; i++) {
							v10[i] = r1[i];
							r1[i] = org_a[i];
						}
					}
				}
			}
			// Copies steps up to the first one with a zero amount; every step after that is
			// dropped.
			for (int i = 0; i < clist.Size(); i++) {
				int[] info = (int[])clist.ElementAt(i);
				if (info[DTASK_VALUE] == 0) {
					break;
				}
				developTask_.AddElement(info);
			}
		}

		/// <summary>
		/// パーツ開発の作業スケジュールを作る
		/// </summary>
		public void CreatePartsDevelopTask() {
			AppData appData = AppData.GetInstance();
			developTask_ = new Vector();

			if (car_ == null || GetMemberNum() == 0) {
				return;
			}

			Vector v1 = new Vector();
			// A part qualifies when parts_[i][0] is not -1 and parts_[i][4] is 0.
			for (int i = 0; i < car_.parts_.Length; i++) {
				if (car_.parts_[i][4] == 0 && car_.parts_[i][0] != -1) {
					v1.AddElement(new java.lang.JInteger(i));
				}
			}
			int[] orgPartsNo = appData.IntegerVectorToIntAry(v1);
			int[] damage = new int[orgPartsNo.Length];
			for (int i = 0; i < orgPartsNo.Length; i++) {
				int[] orgParts = car_.parts_[orgPartsNo[i]];
				int[] ratio = GetDevelopRatio(appData.partsData_[orgParts[0]].rank_, true);
				// Each part's target gain is a random value in the development ratio range (here
				// in percent, with no ×10) minus parts_[i][3], and never below zero.
				damage[i] = ratio[0] + AppData.Random(AppData.ClampMin(ratio[1] - ratio[0], 1)) - orgParts[3];
				if (damage[i] <= 0) {
					damage[i] = 0;
				}
			}

			// Time is split evenly among the upgradable parts, and each part's steps fall
			// 30 frames apart inside its share. An empty part list makes this a division by
			// zero.
			int schedule = mecMaxTime_ / damage.Length;
			// t is not reset between parts, so each part's steps follow on from the previous
			// part's frames, 30 apart, until mecFrame_ + t reaches the end of its share.
			int t = 40;
			Vector[] olist = new Vector[orgPartsNo.Length];
			for (int i = 0; i < olist.Length; i++) {
				olist[i] = new Vector();
				for (int j = schedule * (i + 1); mecFrame_ + t < j; t += 30) {
					olist[i].AddElement(new int[] { t, orgPartsNo[i], 0, 0 });
				}
			}
			for (int i = 0; i < olist.Length; i++) {
				Vector vec = olist[i];
				int remain = damage[i];
				// Spreads the gain evenly across the part's steps. Steps that receive nothing are
				// marked -1.
				int ave = 100 / olist[i].Size();
				for (int j = 0; j < olist[i].Size(); j++) {
					int[] o = (int[])olist[i].ElementAt(j);
					int increse = AppData.ClampMax(ave, remain);

					if (increse == 0) {
						o[DTASK_BONUS] = -1;
					} else {
						o[DTASK_VALUE] = increse;
						remain -= increse;
					}
				}

				// Any gain left over goes in chunks of up to twice the average into a random step,
				// preferring steps strictly between half and double the average. Each such step is
				// marked boosted.
				while (remain > 0) {
					int increseMax = AppData.ClampMax(ave * 2, remain);

					Vector v2 = new Vector();
					Vector v3 = new Vector();
					for (int j = 0; j < vec.Size(); j++) {
						int[] info = (int[])vec.ElementAt(j);
						if (ave / 2 < info[2] && info[2] < ave * 2) {
							v2.AddElement(info);
						}
						v3.AddElement(info);
					}

					int[] set = null;
					if (v2.Size() > 0) {
						set = (int[])v2.ElementAt(AppData.Random(v2.Size()));
					} else {
						set = (int[])v3.ElementAt(AppData.Random(v3.Size()));
					}
					set[DTASK_VALUE] += increseMax;
					remain -= increseMax;

					set[DTASK_BONUS] = 1;
				}

				// The same swap as in the car version: frames stay in position while the step
				// contents are shuffled.
				for (int j = 0; j < vec.Size(); j++) {
					int r = AppData.Random(vec.Size());
					if (j == r) {
						continue;
					}
					int[] org = (int[])vec.ElementAt(j);
					int[] change = (int[])vec.ElementAt(r);
					t = org[0];
					org[0] = change[0];
					change[0] = t;
					vec.SetElementAt(change, j);
					vec.SetElementAt(org, r);
				}
				// Only the first part gets the aura fix that brings a boosted step, or failing
				// that a plain one, to the front.
				if (i == 0 && driver_ != -1 && appData.characters_[driver_].useAuraType_ == Character.AURATYPE_DEV) {
					int[] change = (int[])vec.FirstElement();
					if (change[DTASK_BONUS] == -1 || change[DTASK_BONUS] == 0) {
						int[] first = null;
						int[] second = null;
						for (int j2 = 1; j2 < vec.Size(); j2++) {
							int[] info = (int[])vec.ElementAt(j2);
							if (first == null && info[DTASK_BONUS] == 1) {
								first = info;
							}
							if (second == null && info[DTASK_BONUS] == 0) {
								second = info;
							}
						}
						if (first == null) {
							first = second;
						}
						if (first != null) {
							int[] org = new int[change.Length];
							java.lang.JSystem.Arraycopy(change, 0, org, 0, change.Length);
							for (int j = 1; j < change.Length; j++) {
								change[j] = first[j];
								first[j] = org[j];
							}
						}
					}
				}
				for (int j = 0; j < vec.Size(); j++) {
					int[] info = (int[])vec.ElementAt(j);
					developTask_.AddElement(info);
				}
			}
		}

		/// <summary>
		/// エキスパート経験
		/// </summary>
		public void UpdateExp() {
			Vector v = new Vector();
			if (driver_ != -1) {
				v.AddElement(new java.lang.JInteger(driver_));
			}
			for (int i = 0; i < mechanic_.Size(); i++) {
				v.AddElement(mechanic_.ElementAt(i));
			}
			if (v.Size() == 0) {
				return;
			}
			// The gain grows with group size. Three members give 30 plus AppData.Random(40).
			int n = 20 + (v.Size() - 1) * 5;
			int m = 20 + (v.Size() - 1) * 10;
			exp_ += n + AppData.Random(m);
			// Below 1000 nothing else happens. A later failure to find a free figure also returns
			// early, keeping the points for the next call.
			if (exp_ < 1000) {
				return;
			}
			AppData appData = AppData.GetInstance();
			int chara = ((java.lang.JInteger)v.ElementAt(AppData.Random(v.Size()))).IntValue();
			Character c = appData.characters_[chara];
			Human human = appData.SearchHuman(c.id_);
			// Only a member whose on-screen figure exists and is not showing or drawing a speech
			// balloon can receive the gain.
			if (human == null || human.fukidashiNo_ != -1 || human.drawFukidashiNo_ != -1) {
				return;
			}
			// Weights for outcomes 0 to 6. Index 6 is research, the rest are stats. Mechanics
			// never roll outcomes 0 to 2.
			int[] rate = new int[7];
			for (int i = 0; i < rate.Length; i++) {
				if (c.Check(Character.FLAG_MECHA) && (i == 0 || i == 1 || i == 2)) {
					continue;
				}
				rate[i] = 100;
			}
			// Repair work triples the research weight, from 100 to 300.
			if (mecWork_ == MECWORK_REPAIR) {
				rate[6] *= 3;
			}
			int total = 0;
			for (int i = 0; i < rate.Length; i++) {
				total += rate[i];
			}
			if (total == 0) {
				return;
			}
			int r = AppData.Random(total);
			total = 0;
			// Weighted pick. chara is reused here as the outcome index rather than a character id.
			for (int i = 0; i < rate.Length; i++) {
				total += rate[i];
				if (r < total) {
					chara = i;
					break;
				}
			}
			if (chara == 6) {
				// The group's score for status 10, with the part above 100 halved. For example,
				// 140 becomes 120, giving n = m = 8.
				int skill = GetStatus(10);
				if (skill > 100) {
					skill = 100 + (skill - 100) / 2;
				}
				n = 2 + skill / 20;
				m = 2 + skill / 20;
				int k = n + AppData.Random(m);
				human.SetFukidashi(form.Talk.OBJ_RESEARCH, 60);
				human.fukidashiArg_ = k;
				appData.AddResearch(k);
				// Event 223 runs only the first time.
				if (!appData.CheckAlreadyEvent(223)) {
					appData.ExecEvent(223, MyFormBase.LT(c.name_) + "\t" + k, null);
				}
			} else {
				int upStat = 0;
				int commentType = -1;
				// Each outcome raises the even status 2 × outcome and shows the matching speech
				// balloon.
				if (chara == 0) {
					upStat = 0;
					commentType = form.Talk.OBJ_GRIP;
				} else if (chara == 1) {
					upStat = 2;
					commentType = form.Talk.OBJ_TOP;
				} else if (chara == 2) {
					upStat = 4;
					commentType = form.Talk.OBJ_BRAKE;
				} else if (chara == 3) {
					upStat = 6;
					commentType = form.Talk.OBJ_GASMILEAGE;
				} else if (chara == 4) {
					upStat = 8;
					commentType = form.Talk.OBJ_COMFORT;
				} else if (chara == 5) {
					upStat = 10;
					commentType = form.Talk.OBJ_ACCEL;
				}
				m = 2;
				// The base roll is AppData.Random(2). Outside repair, a status below half of its
				// next entry gets Random(3) instead.
				if (mecWork_ != MECWORK_REPAIR && c.status_[upStat] < c.status_[upStat + 1] / 2) {
					m += 1;
				}
				int increse = 1 + AppData.Random(m);
				human.SetFukidashi(commentType, 60);
				human.fukidashiArg_ = increse;
				c.status_[upStat] += increse;
				if (!appData.CheckAlreadyEvent(224)) {
					appData.ExecEvent(224, MyFormBase.LT(c.name_) + "\t" + MyFormBase.LT(Character.STATUSNAME[upStat]) + "\t" + increse, null);
				}
			}
			// Spends exactly one threshold, so any points above 1000 carry over.
			exp_ -= 1000;
		}
	}
}

using bririlin.unity.util;
using java.io;
using main;

namespace data
{
	/// <summary>
	/// A part. Its performance adds to the car status indices (CarData). State 0 unknown, 1 known
	/// but not usable, 2 owned.
	/// </summary>
	public class PartsData : BaseData
	{
		public static readonly string[] PERNAMES = { "速度", "加速", "ｶｰﾌﾞ", "耐久", "乗心地", "ﾌﾞﾚｰｷ", "燃費", "", "", "ﾌｫｰｽ", "", "ｵﾝﾛｰﾄﾞ", "ｵﾌﾛｰﾄﾞ", "ｱｲｽﾊﾞｰﾝ", "開発費" };
		/// <summary>Per performance index {index, shown}; shown 0 = never displayed.</summary>
		public static readonly int[][] PERPARAMS = {
			new int[] { 0, 1 }, new int[] { 1, 1 }, new int[] { 2, 1 }, new int[] { 3, 1 }, new int[] { 4, 1 },
			new int[] { 5, 1 }, new int[] { 6, 1 }, new int[] { 7, 0 }, new int[] { 8, 0 }, new int[] { 9, 1 },
			new int[] { 10, 0 }, new int[] { 11, 1 }, new int[] { 12, 1 }, new int[] { 13, 1 }, new int[] { 14, 0 },
		};

		/// <summary>Index of partsTypeData_.</summary>
		public int type_;
		public int rank_;
		/// <summary>Cost in 万 of fitting it to a car.</summary>
		public int cost_;
		/// <summary>0 = no levels.</summary>
		public int levelMax_;
		/// <summary>Rows {performance index, value at level 1, at level 2, ...}; at most 5 rows.</summary>
		public int[][] performance_;
		/// <summary>0 or less = cannot be tuned; at most 5.</summary>
		public int tuneMax_;
		private int tuneResearch_;
		private int tuneTime_;
		private int levelExp_;
		private int baseSpeed_;

		public int level_;
		public int exp_;
		public int tuneCount_;
		/// <summary>Row k = gains of tune k+1 per performance_ row; row 0 also takes the carry-over.</summary>
		public int[][] tuneBonus_;
		/// <summary>Best performance in %.</summary>
		public int highRecord_;

		public PartsData(int index, string line)
		{
			// id, type, name, explain, rank, cost, levelMax, performance, tuneMax, tuneResearch, tuneTime, levelExp, baseSpeed, state
			string[] c = Columns(line);
			id_ = index;
			type_ = Int(c, 1);
			name_ = Str(c, 2);
			explain_ = Str(c, 3);
			rank_ = Int(c, 4);
			cost_ = Int(c, 5);
			levelMax_ = Int(c, 6);
			performance_ = Ints2(c, 7);
			tuneMax_ = Int(c, 8);
			tuneResearch_ = Int(c, 9);
			tuneTime_ = Int(c, 10);
			levelExp_ = Int(c, 11);
			baseSpeed_ = Int(c, 12);
			initState_ = Int(c, 13);
			NewGame();
		}

		/// <summary>Whether name is one of the road compatibility names.</summary>
		public static bool IsRoadType(string name)
		{
			return name == PERNAMES[11] || name == PERNAMES[12] || name == PERNAMES[13];
		}

		/// <summary>Owned, shown with the GET ITEM popup.</summary>
		public override form.SubForm Find()
		{
			return FindItem(2, 0);
		}

		/// <summary>Performance (int[15]) at the current level and tunes.</summary>
		public int[] GetPerformance(bool withBonus)
		{
			return GetPerformance(withBonus, level_, tuneCount_);
		}

		/// <summary>Performance (int[15]) at level; withBonus adds the gains of the first tune tunes.</summary>
		public int[] GetPerformance(bool withBonus, int level, int tune)
		{
			int[] p = new int[PERNAMES.Length];
			for (int j = 0; j < performance_.Length; j++)
			{
				int[] row = performance_[j];
				p[row[0]] += row[AppData.Clamp(level, 1, row.Length - 1)];
				for (int k = 0; withBonus && k < tune && k < tuneBonus_.Length; k++)
				{
					p[row[0]] += tuneBonus_[k][j];
				}
			}
			return p;
		}

		public string GetName()
		{
			return name_;
		}

		public string GetName(int level)
		{
			return name_ + " Lv." + level;
		}

		public PartsTypeData GetPartsType()
		{
			return AppData.GetInstance().partsTypeData_[type_];
		}

		public bool CheckType(int flag)
		{
			return GetPartsType().Check(flag);
		}

		public int GetTypeIcon()
		{
			return GetPartsType().icon_;
		}

		/// <summary>Tunes done in %; 100 when it cannot be tuned.</summary>
		public int GetTuneRatio()
		{
			return tuneMax_ <= 0 ? 100 : tuneCount_ * 100 / tuneMax_;
		}

		/// <summary>Research data the next tune costs; -1 at the maximum.</summary>
		public int GetTuneResearch()
		{
			return tuneCount_ >= tuneMax_ ? -1 : tuneResearch_;
		}

		/// <summary>Work of a tune (see Group.GetEstimateWeek).</summary>
		public int GetTuneTime()
		{
			return tuneTime_;
		}

		public int GetBaseSpeed()
		{
			return baseSpeed_;
		}

		/// <summary>Experience the next level takes.</summary>
		public int GetLevelExp()
		{
			return levelExp_;
		}

		public override void NewGame()
		{
			base.NewGame();
			level_ = 1;
			exp_ = 0;
			tuneCount_ = 0;
			highRecord_ = 0;
			// rows >= tuneMax_; the carry-over writes row 0 up to the row count, so cols >= rows
			int rows = AppData.ClampMin(tuneMax_, 1);
			tuneBonus_ = new int[rows][];
			for (int i = 0; i < rows; i++)
			{
				tuneBonus_[i] = new int[AppData.ClampMin(performance_.Length, rows)];
			}
		}

		public override void Serialize(OutputStream stream)
		{
			base.Serialize(stream);
			WriteInts(stream, new int[] { level_, exp_, tuneCount_, highRecord_ });
			StreamUtil.WriteInt(stream, tuneBonus_.Length);
			for (int i = 0; i < tuneBonus_.Length; i++)
			{
				WriteInts(stream, tuneBonus_[i]);
			}
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			int[] v = ReadInts(stream, new int[4]);
			level_ = v[0];
			exp_ = v[1];
			tuneCount_ = v[2];
			highRecord_ = v[3];
			int n = StreamUtil.ReadInt(stream);
			for (int i = 0; i < n; i++)
			{
				ReadInts(stream, i < tuneBonus_.Length ? tuneBonus_[i] : new int[0]);
			}
		}
	}
}

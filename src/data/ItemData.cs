using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>
	/// A research item (category 1: the laboratory). State 0 hidden, 1 researchable, 2 research
	/// started; execsScript_ is the result of the research.
	/// </summary>
	public class ItemData : BaseData
	{
		public int category_;
		private int icon_;
		private int rank_;
		private int initResearchData_;
		private int researchTime_;
		private int baseSpeed_;
		public int[][] execsScript_;

		/// <summary>Research data the research costs; 0 once paid.</summary>
		public int researchData_;

		public ItemData(int index, string line)
		{
			// id, category, name, explain, icon, rank, researchData, researchTime, baseSpeed, state, timing, terms, execs
			string[] c = Columns(line);
			id_ = index;
			category_ = Int(c, 1);
			name_ = Str(c, 2);
			explain_ = Str(c, 3);
			icon_ = Int(c, 4);
			rank_ = Int(c, 5);
			initResearchData_ = Int(c, 6);
			researchTime_ = Int(c, 7);
			baseSpeed_ = Int(c, 8);
			initState_ = Int(c, 9);
			initTiming_ = Int(c, 10);
			termsScript_ = Ints2(c, 11);
			execsScript_ = Ints2(c, 12);
			NewGame();
		}

		/// <summary>Icon frame of seb 8.</summary>
		public int GetIcon()
		{
			return icon_;
		}

		/// <summary>Rank frame of seb 34; -1 = none.</summary>
		public int GetRank()
		{
			return rank_;
		}

		/// <summary>Work of the research (see Group.GetEstimateWeek).</summary>
		public int GetResearchTime()
		{
			return researchTime_;
		}

		public int GetBaseSpeed()
		{
			return baseSpeed_;
		}

		public override void NewGame()
		{
			base.NewGame();
			researchData_ = initResearchData_;
		}

		public override void Serialize(OutputStream stream)
		{
			base.Serialize(stream);
			StreamUtil.WriteInt(stream, researchData_);
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			researchData_ = StreamUtil.ReadInt(stream);
		}
	}
}

namespace data
{
	/// <summary>
	/// A training or paid job for drivers. State 1 = listed.
	/// </summary>
	public class TrainingData : BaseData
	{
		/// <summary>Driver status trained by each row of effect_.</summary>
		public static readonly int[] TRAINING_TO_STATUS = { 0, 2, 4, 6, 8, 10 };

		/// <summary>Money in 万; negative = a paid job that earns -cost_.</summary>
		public int cost_;
		/// <summary>Stamina used.</summary>
		public int stamina_;
		/// <summary>6 rows {gain, cap}, one per TRAINING_TO_STATUS; gain 0 = not trained.</summary>
		public int[][] effect_;
		/// <summary>Above 0: the training yields research data.</summary>
		public int researchData_;
		/// <summary>0-3 body animation, 4 with the extra effect.</summary>
		public int animation_;
		public int[][] execsScript_;

		public TrainingData(int index, string line)
		{
			// id, name, cost, stamina, effect, researchData, animation, state, timing, terms, execs
			string[] c = Columns(line);
			id_ = index;
			name_ = Str(c, 1);
			cost_ = Int(c, 2);
			stamina_ = Int(c, 3);
			effect_ = Ints2(c, 4);
			researchData_ = Int(c, 5);
			animation_ = Int(c, 6);
			initState_ = Int(c, 7);
			initTiming_ = Int(c, 8);
			termsScript_ = Ints2(c, 9);
			execsScript_ = Ints2(c, 10);
			NewGame();
		}
	}
}

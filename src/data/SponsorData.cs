using java.io;
using main;

namespace data
{
	/// <summary>
	/// A sponsor. State 0 unknown, 1 found (may be contracted), 2 contracted. Flag 4: may be
	/// introduced by another sponsor (script command 17). Publicity (attention_) turns into
	/// satisfaction_ at each payout; at the maximum the bonus scripts are queued once.
	/// </summary>
	public class SponsorData : BaseData
	{
		public static readonly string[] BUSINESS_CATEGORY = { "ｶｰ用品", "技術系", "食品", "金融", "ｱﾊﾟﾚﾙ", "ﾒﾃﾞｨｱ" };

		/// <summary>Title of the contact person.</summary>
		public string post_;
		/// <summary>Character who speaks for the sponsor.</summary>
		public int character_;
		public int icon_;
		/// <summary>Index of BUSINESS_CATEGORY.</summary>
		public int business_;
		/// <summary>Expected publicity (期待効果), above 0.</summary>
		public int hope_;
		/// <summary>Pay per half year in 万 before fee rises, and the bonus at full satisfaction.</summary>
		public int basePay_;
		public int bonusPay_;
		public int maxSatisfaction_;
		/// <summary>Lowest category (save_.ints[37]) at which the sponsor deals with the team.</summary>
		public int enableRank_;
		public int[][] findsScript_;
		public int[][] bonusScriptTerm_;
		public int[][] bonusScriptTrue_;
		public int[][] bonusScriptFalse_;

		public int attention_;
		public int satisfaction_;
		public bool bonusGet_;
		/// <summary>Fee rises, each +10% of the base pay; the best count carries into the next run.</summary>
		public int feeUpCount_;
		public int feeUpCountMax_;

		public SponsorData(int index, string line)
		{
			// id, flags, name, post, character, icon, business, explain, hope, basePay, bonusPay, maxSatisfaction, enableRank, state, timing, terms, finds, bonusTerm, bonusTrue, bonusFalse
			string[] c = Columns(line);
			id_ = Int(c, 0);
			flag_ = Int(c, 1);
			name_ = Str(c, 2);
			post_ = Str(c, 3);
			character_ = Int(c, 4);
			icon_ = Int(c, 5);
			business_ = Int(c, 6);
			explain_ = Str(c, 7);
			hope_ = Int(c, 8);
			basePay_ = Int(c, 9);
			bonusPay_ = Int(c, 10);
			maxSatisfaction_ = Int(c, 11);
			enableRank_ = Int(c, 12);
			initState_ = Int(c, 13);
			initTiming_ = Int(c, 14);
			termsScript_ = Ints2(c, 15);
			findsScript_ = Ints2(c, 16);
			bonusScriptTerm_ = Ints2(c, 17);
			bonusScriptTrue_ = Ints2(c, 18);
			bonusScriptFalse_ = Ints2(c, 19);
			NewGame();
		}

		/// <summary>Found: a candidate, shown with the GET ITEM popup.</summary>
		public override form.SubForm Find()
		{
			return FindItem(1, 1);
		}

		/// <summary>Whether the team's category is high enough for this sponsor.</summary>
		public bool CheckEnable()
		{
			return AppData.GetInstance().save_.ints[AppData.SAVEI_CATEGORY_RANK] >= enableRank_;
		}

		public int GetBasePay()
		{
			return basePay_ * (10 + feeUpCount_) / 10;
		}

		/// <summary>Bonus in proportion to satisfaction.</summary>
		public int GetBonusPay()
		{
			return bonusPay_ * satisfaction_ / GetMaxSatisfaction();
		}

		public int GetTotalPay()
		{
			return GetBasePay() + GetBonusPay();
		}

		public int GetMaxSatisfaction()
		{
			return maxSatisfaction_;
		}

		public override void NewGame()
		{
			base.NewGame();
			attention_ = 0;
			satisfaction_ = 0;
			bonusGet_ = false;
			feeUpCount_ = 0;
			feeUpCountMax_ = 3;
		}

		public override void Serialize(OutputStream stream)
		{
			base.Serialize(stream);
			WriteInts(stream, new int[] { attention_, satisfaction_, bonusGet_ ? 1 : 0, feeUpCount_, feeUpCountMax_ });
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			int[] v = ReadInts(stream, new int[5]);
			attention_ = v[0];
			satisfaction_ = v[1];
			bonusGet_ = v[2] != 0;
			feeUpCount_ = v[3];
			feeUpCountMax_ = v[4];
		}
	}
}

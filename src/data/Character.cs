using java.io;
using java.lang;
using main;

namespace data
{
	/// <summary>
	/// A person: drivers (flag 4), mechanics (flag 8) and others (flag 16, not staff, e.g. the
	/// secretary 0). status_ holds pairs (value, cap): 0 accel work, 2 shift work, 4 steer work,
	/// 6 charm, 8 tech, 10 analysis; 12 is the stamina maximum.
	/// </summary>
	public class Character : BaseData
	{
		public const int FLAG_DRIVER = 4;
		public const int FLAG_MECHA = 8;
		/// <summary>Development and research skill (tech).</summary>
		public const int STATUS_SKILL = 8;
		public const int STATUS_STAMINA = 12;
		/// <summary>Aura in use: -1 none; the screens use 0 training, 4 race setup, 6 repair.</summary>
		public const int AURATYPE_NONE = -1;
		public const int AURATYPE_DEV = 1;
		public const int AURATYPE_TUNE = 2;
		public const int AURATYPE_RESEARCH = 3;
		public static readonly int[] DRIVER_STATUS = { 0, 2, 4 };
		public static readonly int[] MECHANIC_STATUS = { 6, 8, 10 };
		public static readonly int[] MAIN_STATUS = { 0, 2, 4, 6, 8, 10 };
		public static readonly string[] STATUSNAME = { "ｱｸｾﾙ", "", "ｼﾌﾄ", "", "ｽﾃｱ", "", "魅力", "", "技術", "", "分析", "", "ｽﾀﾐﾅ" };
		/// <summary>
		/// Per aura level 0-3, in %: training gain, training cap, paid-job reward, research
		/// impact, tune impact, development impact; [6] is the race-setup bonus.
		/// </summary>
		public static readonly int[][] AURAPARAM = {
			new int[] { 120, 110, 120, 120, 120, 120, 10 },
			new int[] { 140, 120, 140, 140, 140, 140, 15 },
			new int[] { 160, 130, 160, 160, 160, 160, 20 },
			new int[] { 200, 150, 200, 200, 200, 200, 25 },
		};

		public string omit_;
		public string home_;
		/// <summary>Head image; 100 and above are team-coloured.</summary>
		public int head_;
		/// <summary>Body images per slot; 100 and above are team-coloured.</summary>
		public int[] body_;
		/// <summary>Face image id of the resident talk window.</summary>
		public int talk_;
		public int[] statusInit_;
		/// <summary>Graph.Easing curve of the level-up growth.</summary>
		public int growth_;
		/// <summary>Driver: signing fee (negative brings money). Mechanic: monthly wage.</summary>
		public int firstCost_;
		public int[][] execsScript_;
		public int[][] employScript_;
		public int[][] layoffScript_;
		public string employComment_;
		public string layoffComment_;

		public int[] status_;
		public int level_;
		public int cost_;
		/// <summary>-1 free, 0 the player's team, others a rival team.</summary>
		public int team_;
		/// <summary>Months left.</summary>
		public int contract_;
		/// <summary>Weeks on the hiring market; -1 = not on it.</summary>
		public int offerWeek_;
		/// <summary>Weeks before a laid-off person returns to the market.</summary>
		public int layoffWait_;
		public int stamina_;
		/// <summary>-1 = no aura, else 0-3.</summary>
		public int auraLevel_;
		/// <summary>Race points toward the next aura level (RaceForm.AURA_BUF).</summary>
		public int auraBuf_;
		public int useAuraType_;
		public int useAuraLevel_;
		public int entryCount_;
		public int entryWin_;
		public int prizeTotal_;
		public int sponsorPoint_;

		public Character(int index, string line)
		{
			// id, flags, name, omit, home, head, body, talk, status, growth, cost, state, timing, terms, execs, employScript, layoffScript, employComment, layoffComment
			string[] c = Columns(line);
			id_ = Int(c, 0);
			flag_ = Int(c, 1);
			name_ = Str(c, 2);
			omit_ = Str(c, 3);
			home_ = Str(c, 4);
			head_ = Int(c, 5);
			body_ = Ints(c, 6);
			talk_ = Int(c, 7);
			statusInit_ = Ints(c, 8);
			growth_ = Int(c, 9);
			firstCost_ = Int(c, 10);
			initState_ = Int(c, 11);
			initTiming_ = Int(c, 12);
			termsScript_ = Ints2(c, 13);
			execsScript_ = Ints2(c, 14);
			employScript_ = Ints2(c, 15);
			layoffScript_ = Ints2(c, 16);
			employComment_ = Str(c, 17);
			layoffComment_ = Str(c, 18);
			NewGame();
		}

		/// <summary>State 1 = appeared, with the new mark.</summary>
		public override void ChangeState(int state)
		{
			state_ = state;
			new_ = state == 1;
		}

		/// <summary>Index of the group this person works in, -1 if none.</summary>
		public int GetGroup()
		{
			game.Group[] groups = AppData.GetInstance().groups_;
			for (int i = 0; i < groups.Length; i++)
			{
				if (groups[i].driver_ == id_)
				{
					return i;
				}
				for (int j = 0; j < groups[i].mechanic_.Size(); j++)
				{
					if (((JInteger)groups[i].mechanic_.ElementAt(j)).IntValue() == id_)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>Research data the next level costs.</summary>
		public int GetLevelupData()
		{
			return level_ * 50;
		}

		/// <summary>Level 5 is the top.</summary>
		public bool CheckLevelMax()
		{
			return level_ >= 5;
		}

		/// <summary>Renewal fee in 万: the current cost; none for those who bring money.</summary>
		public int GetReContractCost()
		{
			return AppData.ClampMin(cost_, 0);
		}

		/// <summary>Spends the aura on type: its level is kept in useAuraLevel_.</summary>
		public void UseAura(int type)
		{
			useAuraType_ = type;
			useAuraLevel_ = auraLevel_;
			auraLevel_ = -1;
		}

		public override void NewGame()
		{
			base.NewGame();
			status_ = (int[])statusInit_.Clone();
			level_ = 1;
			cost_ = firstCost_;
			team_ = -1;
			contract_ = 0;
			offerWeek_ = 0;
			layoffWait_ = 0;
			stamina_ = status_[STATUS_STAMINA];
			auraLevel_ = -1;
			auraBuf_ = 0;
			useAuraType_ = AURATYPE_NONE;
			useAuraLevel_ = 0;
			entryCount_ = 0;
			entryWin_ = 0;
			prizeTotal_ = 0;
			sponsorPoint_ = 0;
		}

		public override void Serialize(OutputStream stream)
		{
			base.Serialize(stream);
			WriteInts(stream, status_);
			WriteInts(stream, new int[] { level_, cost_, team_, contract_, offerWeek_, layoffWait_, stamina_, auraLevel_, auraBuf_,
				useAuraType_, useAuraLevel_, entryCount_, entryWin_, prizeTotal_, sponsorPoint_ });
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			ReadInts(stream, status_);
			int[] v = ReadInts(stream, new int[15]);
			level_ = v[0];
			cost_ = v[1];
			team_ = v[2];
			contract_ = v[3];
			offerWeek_ = v[4];
			layoffWait_ = v[5];
			stamina_ = v[6];
			auraLevel_ = v[7];
			auraBuf_ = v[8];
			useAuraType_ = v[9];
			useAuraLevel_ = v[10];
			entryCount_ = v[11];
			entryWin_ = v[12];
			prizeTotal_ = v[13];
			sponsorPoint_ = v[14];
		}
	}
}

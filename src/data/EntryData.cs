using bririlin.unity.util;
using java.io;
using main;

namespace data
{
	/// <summary>
	/// A race to enter: type 0 a single ("grass") race, type 1 a grand prix over several
	/// circuits. The grand prix entries of the league are ids 0.. in category order
	/// (save_.ints[37] is the player's category).
	/// </summary>
	public class EntryData : BaseData
	{
		/// <summary>Standings of an entered race.</summary>
		public class Record
		{
			/// <summary>Rows {team, points, place per circuit (-1 = not run)}, the player's team first.</summary>
			public int[][] temas_;
		}

		public int type_;
		/// <summary>1-8.</summary>
		public int level_;
		public int trophy_;
		/// <summary>Number of teams in a grand prix.</summary>
		public int entries_;
		/// <summary>Prize in 万 per place (0 = winner).</summary>
		public int[] prizes_;
		/// <summary>Rows {circuit id, day}.</summary>
		public int[][] circuits_;
		/// <summary>Rows {team, car, character or -1} of the rivals.</summary>
		public int[][] racers_;
		/// <summary>Weeks between being found and being listed.</summary>
		public int appearWeeks_;
		public int[][] findsScript_;
		public int[][] champScriptTrue_;
		public int[][] champScriptFalse_;

		public int appearWeeksWait_;
		/// <summary>Best place, 0 = won; -1 = none.</summary>
		public int highRank_;
		public int entryCount_;
		public int championCount_;
		/// <summary>Row of circuits_ raced next.</summary>
		public int nextCircuit_;
		public Record record_;

		public EntryData(int index, string line)
		{
			// id, type, name, level, trophy, entries, prizes, circuits, racers, appearWeeks, state, timing, terms, finds, champTrue, champFalse
			string[] c = Columns(line);
			id_ = Int(c, 0);
			type_ = Int(c, 1);
			name_ = Str(c, 2);
			level_ = Int(c, 3);
			trophy_ = Int(c, 4);
			entries_ = Int(c, 5);
			prizes_ = Ints(c, 6);
			circuits_ = Ints2(c, 7);
			racers_ = Ints2(c, 8);
			appearWeeks_ = Int(c, 9);
			initState_ = Int(c, 10);
			initTiming_ = Int(c, 11);
			termsScript_ = Ints2(c, 12);
			findsScript_ = Ints2(c, 13);
			champScriptTrue_ = Ints2(c, 14);
			champScriptFalse_ = Ints2(c, 15);
			NewGame();
		}

		/// <summary>Opened: listed after appearWeeks_.</summary>
		public override form.SubForm Find()
		{
			if (state_ == 0)
			{
				appearWeeksWait_ = appearWeeks_;
			}
			return base.Find();
		}

		/// <summary>
		/// Enters this race (save_.ints[23] for a single race, [24] for a grand prix) from its first
		/// circuit, with fresh standings: the player's team and the rivals' teams.
		/// </summary>
		public void Entry()
		{
			AppData.GetInstance().save_.ints[type_ == 0 ? AppData.SAVEI_ENTRY_GRASSRACE : AppData.SAVEI_ENTRY_GRANDPRIX] = id_;
			nextCircuit_ = 0;
			entryCount_++;
			// teams[0] = 0, the player's team
			int[] teams = new int[racers_.Length + 1];
			int n = 1;
			for (int i = 0; i < racers_.Length; i++)
			{
				if (System.Array.IndexOf(teams, racers_[i][0], 0, n) < 0)
				{
					teams[n++] = racers_[i][0];
				}
			}
			record_ = new Record();
			record_.temas_ = new int[n][];
			for (int i = 0; i < n; i++)
			{
				record_.temas_[i] = new int[2 + circuits_.Length];
				System.Array.Fill(record_.temas_[i], -1);
				record_.temas_[i][0] = teams[i];
				record_.temas_[i][1] = 0;
			}
		}

		/// <summary>Withdraws from the current circuit: on to the next one, or out of the race after the last.</summary>
		public void Retire()
		{
			if (nextCircuit_ + 1 < circuits_.Length)
			{
				nextCircuit_++;
				return;
			}
			AppData.GetInstance().save_.ints[type_ == 0 ? AppData.SAVEI_ENTRY_GRASSRACE : AppData.SAVEI_ENTRY_GRANDPRIX] = -1;
			nextCircuit_ = 0;
		}

		public CircuitData GetCircuit()
		{
			return AppData.GetInstance().circuitData_[circuits_[nextCircuit_][0]];
		}

		/// <summary>Prize in 万 for place rank (0 = winner); 0 past the listed places.</summary>
		public int GetPrize(int rank)
		{
			return rank < prizes_.Length ? prizes_[rank] : 0;
		}

		public override void NewGame()
		{
			base.NewGame();
			appearWeeksWait_ = 0;
			highRank_ = -1;
			entryCount_ = 0;
			championCount_ = 0;
			nextCircuit_ = 0;
			record_ = null;
		}

		public override void Serialize(OutputStream stream)
		{
			base.Serialize(stream);
			WriteInts(stream, new int[] { appearWeeksWait_, highRank_, entryCount_, championCount_, nextCircuit_ });
			StreamUtil.WriteInt(stream, record_ == null ? -1 : record_.temas_.Length);
			for (int i = 0; record_ != null && i < record_.temas_.Length; i++)
			{
				WriteInts(stream, record_.temas_[i]);
			}
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			int[] v = ReadInts(stream, new int[5]);
			appearWeeksWait_ = v[0];
			highRank_ = v[1];
			entryCount_ = v[2];
			championCount_ = v[3];
			nextCircuit_ = v[4];
			int n = StreamUtil.ReadInt(stream);
			record_ = null;
			if (n >= 0)
			{
				record_ = new Record();
				record_.temas_ = new int[n][];
				for (int i = 0; i < n; i++)
				{
					record_.temas_[i] = ReadInts(stream, null);
				}
			}
		}
	}
}

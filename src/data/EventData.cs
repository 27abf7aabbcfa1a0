using bririlin.unity.util;

namespace data
{
	/// <summary>
	/// An event: its terms and the script ExecEvent runs. Events are neither reset nor saved; how
	/// often each ran is kept in AppData.eventNum_.
	/// </summary>
	public class EventData : BaseData
	{
		/// <summary>Format strings of strtbl.txt, filled into the talk and message commands.</summary>
		public static string[] stringTable_ = new string[0];
		public int[][] execsScript_;

		public EventData(string line)
		{
			// id, timing, terms, execs
			string[] c = Columns(line);
			id_ = Int(c, 0);
			initTiming_ = Int(c, 1);
			termsScript_ = Ints2(c, 2);
			execsScript_ = Ints2(c, 3);
			NewGame();
		}

		/// <summary>strtbl.txt: entries separated by '|'.</summary>
		public static void LoadStringTable(string text)
		{
			stringTable_ = StringUtil.Split(text, "|");
		}
	}
}

// The forms cast the tables to IDatable[] and pass them to AppData.AdjustDataList(BaseData[], int),
// so IDatable names the base of the tables.
global using IDatable = data.BaseData;

using bririlin.unity.util;
using java.io;
using java.lang;
using main;

namespace data
{
	/// <summary>
	/// Common part of the data tables. A record is parsed from one TAB-separated line; the
	/// fields set there are its definition, the rest is per-game state that NewGame resets and
	/// Serialize/Deserialize keep in the save. Every constructor ends with NewGame, so a new
	/// record is already in new-game state.
	/// </summary>
	public class BaseData : ISerializable
	{
		public int id_;
		public string name_ = "";
		public string explain_ = "";
		/// <summary>Definition flags tested by Check.</summary>
		public int flag_;
		/// <summary>0 = not yet appeared; the found/owned values are per table.</summary>
		public int state_;
		/// <summary>"New" mark in the lists.</summary>
		public bool new_;
		/// <summary>Bucket of the periodic script check (AppData.TIMING_*), 0 = never.</summary>
		public int timing_;
		/// <summary>Terms for AppData.CheckTermScript; empty = always true.</summary>
		public int[][] termsScript_ = new int[0][];
		/// <summary>state_ and timing_ at the start of a game.</summary>
		protected int initState_;
		protected int initTiming_;

		public bool Check(int flag)
		{
			return BitUtil.Check(flag_, flag);
		}

		public virtual void ChangeState(int state)
		{
			state_ = state;
		}

		/// <summary>
		/// The record is found: it becomes available (state 1) with the new mark. Returns the form
		/// it pushed, or null; a record that is already available is left as it is.
		/// </summary>
		public virtual form.SubForm Find()
		{
			if (state_ == 0)
			{
				ChangeState(1);
				new_ = true;
			}
			return null;
		}

		/// <summary>
		/// Moves a record up to state and pushes the GET ITEM popup: arg1_ = kind (0 parts,
		/// 1 sponsor, 2 car, 3 drive), arg2_ = id_, text_ = name_. Null when it was already there.
		/// </summary>
		protected form.SubForm FindItem(int state, int kind)
		{
			if (state_ >= state)
			{
				return null;
			}
			ChangeState(state);
			new_ = true;
			form.SubForm popup = new form.SubForm(form.SubForm.TYPE_GETITEM);
			popup.arg1_ = kind;
			popup.arg2_ = id_;
			popup.text_ = name_;
			AppData.GetInstance().Push(popup);
			return popup;
		}

		public virtual void NewGame()
		{
			state_ = initState_;
			new_ = false;
			timing_ = initTiming_;
		}

		public virtual void Serialize(OutputStream stream)
		{
			StreamUtil.WriteInt(stream, state_);
			StreamUtil.WriteBoolean(stream, new_);
			StreamUtil.WriteInt(stream, timing_);
		}

		public virtual void Deserialize(InputStream stream)
		{
			state_ = StreamUtil.ReadInt(stream);
			new_ = StreamUtil.ReadBoolean(stream);
			timing_ = StreamUtil.ReadInt(stream);
		}

		/// <summary>The TAB-separated columns of a line (a trailing CR is dropped).</summary>
		protected static string[] Columns(string line)
		{
			return StringUtil.Split(line.TrimEnd('\r'), "\t");
		}

		/// <summary>Column i; a missing column reads as empty.</summary>
		protected static string Str(string[] c, int i)
		{
			return i < c.Length ? c[i] : "";
		}

		/// <summary>Column i as a number; empty reads as 0.</summary>
		protected static int Int(string[] c, int i)
		{
			return Str(c, i).Length == 0 ? 0 : JInteger.ParseInt(Str(c, i));
		}

		protected static int[] Ints(string[] c, int i)
		{
			return AppData.GetIntArray(Str(c, i));
		}

		protected static int[][] Ints2(string[] c, int i)
		{
			return AppData.GetInt2Array(Str(c, i));
		}

		/// <summary>Writes the length, then the values.</summary>
		protected static void WriteInts(OutputStream stream, int[] a)
		{
			StreamUtil.WriteInt(stream, a.Length);
			for (int i = 0; i < a.Length; i++)
			{
				StreamUtil.WriteInt(stream, a[i]);
			}
		}

		/// <summary>Reads what WriteInts wrote into a, keeping a's length (null: a new array).</summary>
		protected static int[] ReadInts(InputStream stream, int[] a)
		{
			int n = StreamUtil.ReadInt(stream);
			if (a == null)
			{
				a = new int[n];
			}
			for (int i = 0; i < n; i++)
			{
				int v = StreamUtil.ReadInt(stream);
				if (i < a.Length)
				{
					a[i] = v;
				}
			}
			return a;
		}
	}
}

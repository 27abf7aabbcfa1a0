using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>
	/// A team. Team 0 is the player's: its name and colour are set at a new game and saved.
	/// </summary>
	public class TeamData : BaseData
	{
		/// <summary>Team colour, AppData.TEAMCOLOR_*.</summary>
		public int color_;
		private string initName_;
		private int initColor_;

		public TeamData(int index, string line)
		{
			// id, name, color
			string[] c = Columns(line);
			id_ = Int(c, 0);
			initName_ = Str(c, 1);
			initColor_ = Int(c, 2);
			NewGame();
		}

		public override void NewGame()
		{
			base.NewGame();
			name_ = initName_;
			color_ = initColor_;
		}

		public override void Serialize(OutputStream stream)
		{
			base.Serialize(stream);
			StreamUtil.WriteString(stream, name_);
			StreamUtil.WriteInt(stream, color_);
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			name_ = StreamUtil.ReadString(stream);
			color_ = StreamUtil.ReadInt(stream);
		}
	}
}

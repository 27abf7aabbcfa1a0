namespace data
{
	/// <summary>
	/// A course map chip: the sprite drawn for it from resChip_[0].
	/// </summary>
	public class ChipModel : BaseData
	{
		/// <summary>Sprite index; a code may ride on it in thousands (seb_ % 1000 is the sprite).</summary>
		public int seb_;

		public ChipModel(int index, string line)
		{
			// id, seb
			string[] c = Columns(line);
			id_ = Int(c, 0);
			seb_ = Int(c, 1);
			NewGame();
		}
	}
}

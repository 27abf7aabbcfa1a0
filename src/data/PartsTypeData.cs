namespace data
{
	/// <summary>
	/// A kind of part. Flag 2: a car takes at most one part of this kind.
	/// </summary>
	public class PartsTypeData : BaseData
	{
		/// <summary>Icon frame of seb 8.</summary>
		public int icon_;
		/// <summary>Vertical offset of the icon, in half pixels.</summary>
		public int offset_;

		public PartsTypeData(int index, string line)
		{
			// id, flags, name, icon, offset
			string[] c = Columns(line);
			id_ = index;
			flag_ = Int(c, 1);
			name_ = Str(c, 2);
			icon_ = Int(c, 3);
			offset_ = Int(c, 4);
			NewGame();
		}
	}
}

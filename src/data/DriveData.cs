namespace data
{
	/// <summary>
	/// A drive layout for developing a car; id_ is also its icon (resRoom seb 18). State 1 =
	/// selectable.
	/// </summary>
	public class DriveData : BaseData
	{
		/// <summary>Added to the car model's status (int[15], CarData.GetStatus).</summary>
		public int[] modify_;

		public DriveData(int index, string line)
		{
			// id, name, explain, modify, state
			string[] c = Columns(line);
			id_ = index;
			name_ = Str(c, 1);
			explain_ = Str(c, 2);
			modify_ = Ints(c, 3);
			initState_ = Int(c, 4);
			NewGame();
		}

		/// <summary>Selectable, shown with the GET ITEM popup.</summary>
		public override form.SubForm Find()
		{
			return FindItem(1, 3);
		}
	}
}

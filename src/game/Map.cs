namespace game {
	/// <summary>
	/// The course map of a race (AppData.map_). It has no members; the reference is only held and
	/// null-checked.
	/// </summary>
	public class Map {
	}
}

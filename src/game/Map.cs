namespace game {
	/// <summary>
	/// The course map of a race (AppData.map_). The first commit only holds and null-checks the
	/// reference; the race code gives it its contents.
	/// </summary>
	public class Map {
	}
}

namespace game {
	/// <summary>
	/// One chip of a course map (AppData.scriptArgMapChip_). The first commit only declares the
	/// reference; the race code gives it its contents.
	/// </summary>
	public class MapChip {
	}
}

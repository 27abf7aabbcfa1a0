namespace game {
	/// <summary>
	/// One chip of a course map (AppData.scriptArgMapChip_). It has no members; the reference is
	/// only declared.
	/// </summary>
	public class MapChip {
	}
}

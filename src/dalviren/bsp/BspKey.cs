namespace dalviren.bsp {
	/// <summary>
	/// The tree node an IBspObject is filed under; no game code uses the tree.
	/// </summary>
	public class BspKey {
	}
}

// Stands in for the Unity engine: a rectangle (only named by IBspObject).
namespace UnityEngine
{
	public struct Rect
	{
	}
}

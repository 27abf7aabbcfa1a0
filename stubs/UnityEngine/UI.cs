// Stands in for the Unity engine: the uGUI namespace, which files import without using a type of it.
namespace UnityEngine.UI
{
	internal static class NamespaceMarker
	{
	}
}

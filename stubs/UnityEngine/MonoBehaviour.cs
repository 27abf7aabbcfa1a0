// Stands in for the Unity engine: the base class of the scripts the engine starts.
namespace UnityEngine
{
	/// <summary>Base of the start class; the host calls its Start and Update.</summary>
	public class MonoBehaviour
	{
	}
}

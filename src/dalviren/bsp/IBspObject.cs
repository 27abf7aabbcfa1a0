/*
 * Declares objects that may supply a Rect, signalled by a bool, and store a BspKey.
 */
using UnityEngine;

namespace dalviren.bsp
{
	public interface IBspObject
	{
		bool GetBspRect(out Rect rect);

		BspKey GetBspKey();
		void SetBspKey(BspKey key);
	}
}

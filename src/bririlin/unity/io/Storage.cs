using System.IO;

namespace bririlin.unity.io {
	/// <summary>
	/// Read-only files that ship with the game.
	/// </summary>
	public static class Storage {
		/// <summary>
		/// The file name under Application.streamingAssetsPath. The game reads only location 3
		/// (bundled data), so location and the flag choose nothing.
		/// </summary>
		public static byte[] Read( int location, bool flag, string name ) {
			return File.ReadAllBytes( Path.Combine( UnityEngine.Application.streamingAssetsPath, name ) );
		}
	}
}

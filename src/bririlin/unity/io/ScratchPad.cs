using System;
using System.IO;

namespace bririlin.unity.io {
	/// <summary>
	/// The device scratchpad (used only when Config.APPLI_TYPE is 0): pad n is the file
	/// spn.dat under Application.persistentDataPath.
	/// </summary>
	public static class ScratchPad {
		public static byte[] ReadByteArray( int pad, int off, int len ) {
			byte[] b = new byte[len];
			Array.Copy( File.ReadAllBytes( PathOf( pad ) ), off, b, 0, len );
			return b;
		}

		/// <summary>
		/// 0 when the pad does not exist.
		/// </summary>
		public static int GetSPSize( int pad ) {
			return File.Exists( PathOf( pad ) ) ? (int)new FileInfo( PathOf( pad ) ).Length : 0;
		}

		private static string PathOf( int pad ) {
			return Path.Combine( UnityEngine.Application.persistentDataPath, "sp" + pad + ".dat" );
		}
	}
}

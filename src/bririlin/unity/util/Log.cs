using System;

namespace bririlin.unity.util {
	/// <summary>
	/// Log lines go to the standard error stream, apart from what the game draws.
	/// </summary>
	public static class Log {
		public static void Info( object o ) {
			Console.Error.WriteLine( "[INFO] " + o );
		}

		/// <summary>
		/// e may be null.
		/// </summary>
		public static void Info( string text, Exception e ) {
			Console.Error.WriteLine( "[INFO] " + text + (e == null ? "" : " " + e) );
		}

		public static void Error( string text ) {
			Console.Error.WriteLine( "[ERROR] " + text );
		}
	}
}

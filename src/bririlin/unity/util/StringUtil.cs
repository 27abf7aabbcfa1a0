using System;
using bririlin.unity.io;
using java.lang;

namespace bririlin.unity.util {
	/// <summary>
	/// String helpers of the Java port.
	/// </summary>
	public static class StringUtil {
		/// <summary>
		/// Splits at every sep and keeps empty fields ("a,,b" gives 3, "a," gives 2); an empty
		/// string gives no fields, so an empty table column is an empty array.
		/// </summary>
		public static string[] Split( string s, string sep ) {
			return s.Length == 0 ? new string[0] : s.Split( sep, StringSplitOptions.None );
		}

		/// <summary>
		/// Replaces every from with to.
		/// </summary>
		public static string Replace( string src, string from, string to ) {
			return src.Replace( from, to );
		}

		/// <summary>
		/// Fills &lt;0&gt;, &lt;1&gt;, ... in format with the tab-separated args.
		/// </summary>
		public static string Replace( string format, string args ) {
			if( args == null ) {
				return format;
			}
			string[] a = Split( args, "\t" );
			for( int i = 0; i < a.Length; i++ ) {
				format = format.Replace( "<" + i + ">", a[i] );
			}
			return format;
		}

		/// <summary>
		/// Right-aligns s to width with spaces.
		/// </summary>
		public static string FormatString( string s, int width ) {
			return FormatString( s, width, ' ', false );
		}

		/// <summary>
		/// Right-aligns s to width with pad, e.g. ("7", 2, '0') gives "07".
		/// </summary>
		public static string FormatString( string s, int width, char pad ) {
			return FormatString( s, width, pad, false );
		}

		/// <summary>
		/// As the 3-argument form; cut keeps only the last width characters of a longer s.
		/// </summary>
		public static string FormatString( string s, int width, char pad, bool cut ) {
			s = s.PadLeft( width, pad );
			return cut ? s.Substring( s.Length - width ) : s;
		}

		/// <summary>
		/// The lines of a UTF-8 text entry, one record per line; a final line break adds no
		/// record.
		/// </summary>
		public static string[] LoadStringArray( JarInflater jar, string entry ) {
			return Split( JString.New( jar.GetData( entry ) ).TrimEnd( '\n' ), "\n" );
		}
	}
}

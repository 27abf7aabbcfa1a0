using System.IO;
using System.Text;
using java.io;

namespace bririlin.unity.util {
	/// <summary>
	/// Binary reads and writes on java.io streams in Java DataOutputStream layout: big-endian,
	/// booleans as one byte, strings as a 2-byte length and UTF-8 bytes (writeUTF). Reading past
	/// the end throws EndOfStreamException.
	/// </summary>
	public static class StreamUtil {
		public static void WriteInt( OutputStream os, int v ) {
			WriteBits( os, v, 4 );
		}

		public static int ReadInt( InputStream stream ) {
			return (int)ReadBits( stream, 4 );
		}

		public static void WriteShort( OutputStream os, short v ) {
			WriteBits( os, v, 2 );
		}

		public static short ReadShort( InputStream stream ) {
			return (short)ReadBits( stream, 2 );
		}

		public static void WriteByte( OutputStream os, sbyte v ) {
			os.Write( v );
		}

		/// <summary>
		/// Signed, -128 to 127.
		/// </summary>
		public static sbyte ReadByte( InputStream stream ) {
			return (sbyte)ReadBits( stream, 1 );
		}

		public static void WriteLong( OutputStream os, long v ) {
			WriteBits( os, v, 8 );
		}

		public static long ReadLong( InputStream stream ) {
			return ReadBits( stream, 8 );
		}

		public static void WriteBoolean( OutputStream os, bool v ) {
			os.Write( v ? 1 : 0 );
		}

		public static bool ReadBoolean( InputStream stream ) {
			return ReadBits( stream, 1 ) != 0;
		}

		/// <summary>
		/// At most 65535 UTF-8 bytes, as writeUTF.
		/// </summary>
		public static void WriteString( OutputStream os, string s ) {
			byte[] b = Encoding.UTF8.GetBytes( s );
			if( b.Length > 0xFFFF ) {
				throw new IOException( "string too long: " + b.Length + " bytes" );
			}
			WriteBits( os, b.Length, 2 );
			foreach( byte x in b ) {
				os.Write( x );
			}
		}

		public static string ReadString( InputStream stream ) {
			byte[] b = new byte[(int)ReadBits( stream, 2 ) & 0xFFFF];
			for( int i = 0; i < b.Length; i++ ) {
				b[i] = (byte)ReadBits( stream, 1 );
			}
			return Encoding.UTF8.GetString( b );
		}

		/// <summary>
		/// Everything left in the stream.
		/// </summary>
		public static byte[] Read( InputStream stream ) {
			MemoryStream ms = new MemoryStream();
			for( int b = stream.Read(); b != -1; b = stream.Read() ) {
				ms.WriteByte( (byte)b );
			}
			return ms.ToArray();
		}

		private static void WriteBits( OutputStream os, long v, int bytes ) {
			for( int i = bytes - 1; i >= 0; i-- ) {
				os.Write( (int)(v >> (i * 8)) );
			}
		}

		/// <summary>
		/// Reads bytes big-endian and sign-extends the result from the top byte.
		/// </summary>
		private static long ReadBits( InputStream stream, int bytes ) {
			long v = 0;
			for( int i = 0; i < bytes; i++ ) {
				int b = stream.Read();
				if( b == -1 ) {
					throw new EndOfStreamException();
				}
				v = (v << 8) | (uint)b;
			}
			int shift = 64 - bytes * 8;
			return (v << shift) >> shift;
		}
	}
}

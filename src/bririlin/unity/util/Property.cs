using System;
using System.IO;
using System.Text;
using java.io;

namespace bririlin.unity.util {
	/// <summary>
	/// A save record: nested properties and arrays of ints, longs, strings and byte blocks.
	/// Layout (StreamUtil, big-endian): for pros, ints, lngs, strs and bins in that order an int
	/// count, then the entries; a nested property, string or byte block is an int length (-1 for
	/// null) and its bytes (strings UTF-8).
	/// </summary>
	public class Property {
		public Property[] pros;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;

		/// <summary>
		/// Deep copy of the defaults, so changing this record never changes them; a null array
		/// becomes an empty one.
		/// </summary>
		public Property( Property[] p, int[] i, long[] l, string[] s, byte[][] b ) {
			pros = new Property[p == null ? 0 : p.Length];
			for( int k = 0; k < pros.Length; k++ ) {
				pros[k] = p[k] == null ? null : new Property( p[k].pros, p[k].ints, p[k].lngs, p[k].strs, p[k].bins );
			}
			ints = i == null ? new int[0] : (int[])i.Clone();
			lngs = l == null ? new long[0] : (long[])l.Clone();
			strs = s == null ? new string[0] : (string[])s.Clone();
			bins = new byte[b == null ? 0 : b.Length][];
			for( int k = 0; k < bins.Length; k++ ) {
				bins[k] = b[k] == null ? null : (byte[])b[k].Clone();
			}
		}

		public byte[] ToByteArray() {
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt( os, pros.Length );
			foreach( Property p in pros ) {
				WriteBlock( os, p == null ? null : p.ToByteArray() );
			}
			StreamUtil.WriteInt( os, ints.Length );
			foreach( int v in ints ) {
				StreamUtil.WriteInt( os, v );
			}
			StreamUtil.WriteInt( os, lngs.Length );
			foreach( long v in lngs ) {
				StreamUtil.WriteLong( os, v );
			}
			StreamUtil.WriteInt( os, strs.Length );
			foreach( string v in strs ) {
				WriteBlock( os, v == null ? null : Encoding.UTF8.GetBytes( v ) );
			}
			StreamUtil.WriteInt( os, bins.Length );
			foreach( byte[] v in bins ) {
				WriteBlock( os, v );
			}
			return os.ToByteArray();
		}

		/// <summary>
		/// Reads what ToByteArray wrote over this record. An array saved longer than the current
		/// one takes the saved length; entries the data lacks keep their current values, so an
		/// all-zero record (every count 0) leaves the defaults. Bytes after the data are ignored.
		/// Corrupt data throws.
		/// </summary>
		public void Load( byte[] data ) {
			ByteArrayInputStream bi = new ByteArrayInputStream( data );
			int n = ReadCount( bi, data );
			pros = Fit( pros, n );
			for( int k = 0; k < n; k++ ) {
				byte[] b = ReadBlock( bi, data );
				if( b == null ) {
					pros[k] = null;
					continue;
				}
				if( pros[k] == null ) {
					pros[k] = new Property( null, null, null, null, null );
				}
				pros[k].Load( b );
			}
			ints = Fit( ints, n = ReadCount( bi, data ) );
			for( int k = 0; k < n; k++ ) {
				ints[k] = StreamUtil.ReadInt( bi );
			}
			lngs = Fit( lngs, n = ReadCount( bi, data ) );
			for( int k = 0; k < n; k++ ) {
				lngs[k] = StreamUtil.ReadLong( bi );
			}
			strs = Fit( strs, n = ReadCount( bi, data ) );
			for( int k = 0; k < n; k++ ) {
				byte[] b = ReadBlock( bi, data );
				strs[k] = b == null ? null : Encoding.UTF8.GetString( b );
			}
			bins = Fit( bins, n = ReadCount( bi, data ) );
			for( int k = 0; k < n; k++ ) {
				bins[k] = ReadBlock( bi, data );
			}
		}

		private static T[] Fit<T>( T[] a, int n ) {
			if( a.Length < n ) {
				Array.Resize( ref a, n );
			}
			return a;
		}

		private static int ReadCount( InputStream bi, byte[] data ) {
			return Check( StreamUtil.ReadInt( bi ), data );
		}

		/// <summary>
		/// A count can never exceed the record's size; a larger or negative one means corrupt
		/// data.
		/// </summary>
		private static int Check( int n, byte[] data ) {
			if( n < 0 || n > data.Length ) {
				throw new IOException( "corrupt property data" );
			}
			return n;
		}

		private static void WriteBlock( OutputStream os, byte[] b ) {
			StreamUtil.WriteInt( os, b == null ? -1 : b.Length );
			if( b != null ) {
				foreach( byte x in b ) {
					os.Write( x );
				}
			}
		}

		private static byte[] ReadBlock( InputStream bi, byte[] data ) {
			int n = StreamUtil.ReadInt( bi );
			if( n == -1 ) {
				return null;
			}
			byte[] b = new byte[Check( n, data )];
			for( int k = 0; k < n; k++ ) {
				int x = bi.Read();
				if( x == -1 ) {
					throw new EndOfStreamException();
				}
				b[k] = (byte)x;
			}
			return b;
		}
	}
}

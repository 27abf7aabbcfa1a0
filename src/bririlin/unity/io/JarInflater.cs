using System.IO;
using System.IO.Compression;
using java.io;

namespace bririlin.unity.io {
	/// <summary>
	/// Reads entries of a jar (zip) held in memory.
	/// </summary>
	public class JarInflater {
		private readonly ZipArchive zip_;

		public JarInflater( byte[] jar ) {
			zip_ = new ZipArchive( new MemoryStream( jar ), ZipArchiveMode.Read );
		}

		/// <summary>
		/// The entry's bytes, or null when the jar has no such entry.
		/// </summary>
		public byte[] GetData( string name ) {
			ZipArchiveEntry entry = zip_.GetEntry( name );
			if( entry == null ) {
				return null;
			}
			MemoryStream ms = new MemoryStream();
			using( Stream s = entry.Open() ) {
				s.CopyTo( ms );
			}
			return ms.ToArray();
		}

		/// <summary>
		/// The entry as a stream, or null when the jar has no such entry.
		/// </summary>
		public InputStream GetInputStream( string name ) {
			byte[] data = GetData( name );
			return data == null ? null : new ByteArrayInputStream( data );
		}

		public void Close() {
			zip_.Dispose();
		}
	}
}

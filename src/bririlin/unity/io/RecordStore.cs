using System.IO;

namespace bririlin.unity.io {
	/// <summary>
	/// Numbered records kept as files, record ids 0-based. Store 0 (saves): record n is the file
	/// rs0_n.dat under Application.persistentDataPath. Store 1 (bundled data): record n is the
	/// file fileNames_[1][n] under Application.streamingAssetsPath. One lock serialises every
	/// access, so worker threads may use it too.
	/// </summary>
	public class RecordStore {
		/// <summary>
		/// File names per store; the game sets it (store 1's names).
		/// </summary>
		public static string[][] fileNames_;

		private static readonly object lock_ = new object();

		private readonly int store_;

		private RecordStore( int store ) {
			store_ = store;
		}

		/// <summary>
		/// Creates store 0's folder; records already there are kept.
		/// </summary>
		public static void CreateRecordStore() {
			Directory.CreateDirectory( UnityEngine.Application.persistentDataPath );
		}

		public static RecordStore OpenRecordStore( int store ) {
			return new RecordStore( store );
		}

		public static byte[] ReadRecord( int store, int record ) {
			return new RecordStore( store ).ReadRecord( record );
		}

		/// <summary>
		/// Throws when the record does not exist (e.g. store 0 before the first start).
		/// </summary>
		public byte[] ReadRecord( int record ) {
			lock( lock_ ) {
				return File.ReadAllBytes( PathOf( record ) );
			}
		}

		/// <summary>
		/// Appends a zero-filled record of size bytes.
		/// </summary>
		public void AddRecord( int size ) {
			AddRecord( new byte[size] );
		}

		public void AddRecord( byte[] data ) {
			lock( lock_ ) {
				File.WriteAllBytes( PathOf( GetNumRecords() ), data );
			}
		}

		/// <summary>
		/// Replaces the record's contents with data (its length becomes data's).
		/// </summary>
		public void WriteRecord( int record, byte[] data ) {
			lock( lock_ ) {
				File.WriteAllBytes( PathOf( record ), data );
			}
		}

		/// <summary>
		/// The records run from 0 up to the first missing file.
		/// </summary>
		public int GetNumRecords() {
			lock( lock_ ) {
				int n = 0;
				while( (store_ == 0 || n < fileNames_[1].Length) && File.Exists( PathOf( n ) ) ) {
					n++;
				}
				return n;
			}
		}

		public void RemoveAllRecord() {
			lock( lock_ ) {
				for( int n = GetNumRecords() - 1; n >= 0; n-- ) {
					File.Delete( PathOf( n ) );
				}
			}
		}

		public void RemoveLastRecord() {
			lock( lock_ ) {
				File.Delete( PathOf( GetNumRecords() - 1 ) );
			}
		}

		/// <summary>
		/// Every write is already on disk, so there is nothing to flush.
		/// </summary>
		public void CloseRecordStore() {
		}

		private string PathOf( int record ) {
			if( store_ == 0 ) {
				return Path.Combine( UnityEngine.Application.persistentDataPath, "rs0_" + record + ".dat" );
			}
			return Path.Combine( UnityEngine.Application.streamingAssetsPath, fileNames_[1][record] );
		}
	}
}

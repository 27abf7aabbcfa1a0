using System;

namespace bririlin.unity.io {
	/// <summary>
	/// A failed Http.Connect; the status is the HTTP status, or 0 when no reply came.
	/// </summary>
	public class ConnectionException : Exception {
		private readonly int status_;

		public ConnectionException( int status, string message, Exception inner )
			: base( message, inner ) {
			status_ = status;
		}

		public int GetStatus() {
			return status_;
		}
	}
}

using System;
using System.IO;
using System.Net.Http;

namespace bririlin.unity.io {
	/// <summary>
	/// Synchronous HTTP over one HttpClient; any thread may call it. The last failure's url, code
	/// and text stay readable until the next Connect.
	/// </summary>
	public static class Http {
		private static readonly HttpClient client_ = new HttpClient { Timeout = TimeSpan.FromSeconds( 30 ) };

		private static string errorUrl_;
		private static int errorCode_;
		private static string errorText_;

		/// <summary>
		/// GET, or POST of body when post. Returns the reply body, or null when it is empty. A
		/// failure throws ConnectionException.
		/// </summary>
		public static byte[] Connect( string url, byte[] body, bool post ) {
			errorUrl_ = null;
			errorCode_ = 0;
			errorText_ = null;
			HttpResponseMessage res;
			MemoryStream ms = new MemoryStream();
			try {
				HttpRequestMessage req = new HttpRequestMessage( post ? HttpMethod.Post : HttpMethod.Get, url );
				if( post ) {
					req.Content = new ByteArrayContent( body == null ? new byte[0] : body );
				}
				res = client_.Send( req );
				res.Content.ReadAsStream().CopyTo( ms );
			}
			catch( Exception e ) {
				// No reply: GetErrorText stays null, so callers show their own connection advice.
				errorUrl_ = url;
				throw new ConnectionException( 0, url + ": " + e.Message, e );
			}
			if( !res.IsSuccessStatusCode ) {
				errorUrl_ = url;
				errorCode_ = (int)res.StatusCode;
				errorText_ = "通信エラー(" + errorCode_ + ")";
				throw new ConnectionException( errorCode_, url + ": HTTP " + errorCode_, null );
			}
			return ms.Length == 0 ? null : ms.ToArray();
		}

		/// <summary>
		/// A text for the user about the last failure, or null when there is none to give.
		/// </summary>
		public static string GetErrorText() {
			return errorText_;
		}

		public static string GetErrorUrl() {
			return errorUrl_;
		}

		/// <summary>
		/// The last failure's HTTP status, or 0.
		/// </summary>
		public static int GetErrorCode() {
			return errorCode_;
		}
	}
}

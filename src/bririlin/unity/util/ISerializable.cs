using java.io;

namespace bririlin.unity.util {
	/// <summary>
	/// Deserialize must read fields in the same order Serialize wrote them.
	/// </summary>
	public interface ISerializable {
		/**
	     * Serialize the object to Stream.
	     */
		void Serialize (OutputStream stream);

		/**
	     * Deserialize the object from Stream.
	     */
		void Deserialize (InputStream stream);
	}
}

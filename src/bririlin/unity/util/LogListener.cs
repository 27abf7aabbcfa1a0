/*
 * Declares a callback interface whose implementers receive log text as strings.
 */
namespace bririlin.unity.util {
	public interface LogListener {

		void OnRecvLog( string log );
	}
}

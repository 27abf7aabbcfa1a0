/*
 * Enumerates five application event kinds: hidden, sleep, browser, exit and resume.
 */
namespace bririlin.unity.ui {
	public enum AppEventType {
		Hidden,
		Sleep,
		Browser,
		Exit,
		Resume
	}
}

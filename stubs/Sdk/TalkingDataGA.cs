// Stands in for the publisher's analytics/SDK wrapper: calls are only logged.
public static class TalkingDataGA
{
	public static void DoSDKCallQuit()
	{
		UnityEngine.Debug.Log("TalkingDataGA.DoSDKCallQuit");
	}

	public static void DoCallAD(string id)
	{
		UnityEngine.Debug.Log("TalkingDataGA.DoCallAD " + id);
	}
}

// Stands in for the publisher's platform SDK: the distribution channel id.
public static class ThirdPartyPlatform
{
	public static string ChannelId = "0";
}

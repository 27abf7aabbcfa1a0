// Stands in for the publisher's ban-word service: a check against a small built-in word list.
using System;

public class StreamingData
{
	private static readonly StreamingData instance_ = new StreamingData();

	/// <summary>Words a name may not contain (compared ignoring case).</summary>
	private static readonly string[] banWords_ = { "死ね", "殺す", "fuck", "shit", "傻逼", "操你" };

	public static StreamingData GetInstance()
	{
		return instance_;
	}

	public bool CheckIfHaveBanWord(string text)
	{
		foreach (string word in banWords_)
		{
			if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return true;
			}
		}
		return false;
	}
}

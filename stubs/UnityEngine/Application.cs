// Stands in for the Unity engine: the application paths, the browser and quitting.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The URL last handed to the browser.</summary>
		public static string lastOpenedUrl_;

		/// <summary>Set by Quit; the host ends its frame loop when it sees it.</summary>
		public static bool quitRequested_;

		/// <summary>Writable data folder: env GAME_DATA_DIR, else a folder under the user's data folder. Created on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "racing-team");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>The bundled, read-only files: the folder data/ beside the binaries.</summary>
		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "data"); }
		}

		/// <summary>The platform the program runs on.</summary>
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
			lastOpenedUrl_ = url;
		}

		public static void Quit()
		{
			quitRequested_ = true;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer
	}
}

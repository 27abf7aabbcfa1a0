using System;
using System.IO;
using System.Reflection;
using bririlin.unity.form;
using form;
using main;
using UnityEngine;

namespace Tests
{
	/// <summary>
	/// The tests that share the program's static state (AppData, forms, canvas, host input) run one
	/// at a time.
	/// </summary>
	[Xunit.CollectionDefinition("game", DisableParallelization = true)]
	public class GameCollection
	{
	}

	/// <summary>
	/// Starts the program as the engine does (main.Main Start, then Update per frame) on a fresh
	/// AppData and form manager, with saves in the given folder.
	/// </summary>
	public static class GameBoot
	{
		private const BindingFlags STATIC = BindingFlags.NonPublic | BindingFlags.Static;

		public static Main Start(string dataDir)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			typeof(AppData).GetField("instance_", STATIC).SetValue(null, null);
			typeof(FormManager).GetField("instance_", STATIC).SetValue(null, null);
			typeof(FormManager).GetField("fpsUnlimited_", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(FormManager.GetInstance(), true);
			while (HostInput.HasPending())
			{
				HostInput.Step();
			}
			Application.quitRequested_ = false;
			Main game = new Main();
			game.Start();
			return game;
		}

		/// <summary>
		/// Runs frames until the top form is of type T; false if it doesn't come within the frames.
		/// </summary>
		public static bool RunUntil<T>(Main game, int frames) where T : FormBase
		{
			for (int i = 0; i < frames; i++)
			{
				if (FormManager.GetInstance().GetTopForm() is T)
				{
					return true;
				}
				game.Update();
			}
			return FormManager.GetInstance().GetTopForm() is T;
		}

		/// <summary>
		/// Queues host commands and runs one frame per step until they are used up.
		/// </summary>
		public static void Run(Main game, params string[] commands)
		{
			foreach (string c in commands)
			{
				HostInput.Enqueue(c);
			}
			while (HostInput.HasPending() && !Application.quitRequested_)
			{
				game.Update();
			}
		}
	}
}

using System;
using System.IO;
using bririlin.unity.ui;
using form;
using main;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Boot to the title as the program starts, and the title's quit confirmation.</summary>
	[Collection("game")]
	public class BootTitleTests : IDisposable
	{
		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "boot_" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		[Fact]
		public void FirstStartCreatesTheSystemStoreAndSecondStartLoadsIt()
		{
			Main game = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game, 400));
			Assert.True(File.Exists(Path.Combine(dir_, "rs0_0.dat")));
			int boots = AppData.GetInstance().sysSave_.ints[5];
			Assert.Contains(Canvas.lastTexts_, t => t.text.Contains("ス"));

			game = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game, 400));
			// The boot countdown saved by the first start goes on from where it was.
			Assert.Equal(boots - 1, AppData.GetInstance().sysSave_.ints[5]);
		}

		[Fact]
		public void QuitAsksFirstAndYesEndsTheProgram()
		{
			Main game = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game, 400));
			GameBoot.Run(game, "wait 40", "key soft2", "wait 3", "key ok", "wait 5");
			// The cursor starts on いいえ: the program goes on.
			Assert.False(Application.quitRequested_);
			GameBoot.Run(game, "key soft2", "wait 3", "key left", "wait 1", "key ok", "wait 3");
			Assert.True(Application.quitRequested_);
		}
	}
}

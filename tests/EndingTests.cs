using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using bririlin.common.cfg;
using bririlin.unity.ui;
using data;
using form;
using main;
using Xunit;

namespace Tests
{
	/// <summary>The ending's score screen and take-over records, the next run's new game, the rank and debug screens.</summary>
	[Collection("game")]
	public class EndingTests : IDisposable
	{
		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "ending_" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		// A start of the program up to the title (a new run: the system save is read again).
		private Main ToTitle()
		{
			Main game = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game, 400));
			GameBoot.Run(game, "wait 40");
			return game;
		}

		// The drawn texts of the last frame, one string per line.
		private static List<string> Lines()
		{
			return Canvas.lastTexts_.GroupBy(t => t.y).Select(l => string.Concat(l.OrderBy(t => t.x).Select(t => t.text))).ToList();
		}

		// The points at the end of the score screen's lines, top to bottom.
		private static long[] Points()
		{
			return Canvas.lastTexts_.GroupBy(t => t.y).OrderBy(l => l.Key)
				.Select(l => Regex.Match(string.Concat(l.OrderBy(t => t.x).Select(t => t.text)), @"([\d,]+)P(?: !!)?$"))
				.Where(m => m.Success).Select(m => long.Parse(m.Groups[1].Value.Replace(",", ""))).ToArray();
		}

		[Fact]
		public void AnEndingsScoreBecomesTheHighScoreAndTheTakeOverData()
		{
			Main game = ToTitle();
			GameBoot.Run(game, "key ok", "wait 5", "key ok", "wait 5", "key ok", "type ネコ", "wait 3", "key down", "wait 2", "key down", "wait 2", "key ok", "wait 5");
			for (int i = 0; i < 20 && !(FormManager.GetInstance().GetTopForm() is RoomForm); i++)
			{
				GameBoot.Run(game, "key ok", "wait 2");
			}
			AppData ad = AppData.GetInstance();
			ad.save_.lngs[0] = 5000;
			CarData car = ad.carData_[1];
			car.ChangeState(1);
			car.status_[0] += 50;
			// One contracted sponsor and candidates: only the contract counts.
			foreach (SponsorData sd in ad.sponsorData_)
			{
				sd.state_ = 1;
			}
			ad.sponsorData_[0].state_ = 2;

			// As the room opens it at the ending: page 1 counts up items 0-3 and the subtotal.
			ad.Push(new SubForm(14));
			GameBoot.Run(game, "wait 40");
			long[] page1 = Points();
			GameBoot.Run(game, "key ok", "wait 40");
			long[] page2 = Points();
			GameBoot.Run(game, "key ok", "wait 3");
			Assert.Equal(5, page1.Length);
			Assert.Equal(6, page2.Length);
			Assert.Equal(page1.Take(4).Sum(), page1[4]);
			Assert.Equal(page1[4] + page2.Take(5).Sum(), page2[5]);
			Assert.Equal(SubForm.POINT_MUL[8] / 100, page2[3]);
			Assert.Equal(page2[5], ad.GetHighScore());
			Assert.Equal("ネコ", ad.sysSave_.strs[0]);

			// The next run reads both from the system save.
			ToTitle();
			ad = AppData.GetInstance();
			Assert.Equal(page2[5], ad.GetHighScore());
			Assert.Equal(1, ad.takeCars_[1][AppData.TAKECAR_TAKEOK]);
			Assert.Equal(car.status_[0], ad.takeCars_[1][1]);
		}

		[Fact]
		public void ANewGameAppliesACarriedOverCar()
		{
			ToTitle();
			AppData ad = AppData.GetInstance();
			Assert.Equal(0, ad.carData_[1].state_);
			// Record layout: kept flag, speed/accel/curve/durability, four tune counts, level.
			int[] take = { 1, 140, 100, 80, 120, 2, 0, 0, 0, 3 };
			Array.Copy(take, ad.takeCars_[1], take.Length);
			ad.SaveTakeData();

			// The next run: slot 1's new game has the carried car and part rows; the car picker, then start.
			Main game = ToTitle();
			GameBoot.Run(game, "key ok", "wait 5", "key ok", "wait 5", "key down", "wait 2", "key down", "wait 2", "key ok", "wait 5", "key ok", "wait 5", "key down", "wait 2", "key down", "wait 2", "key ok", "wait 5");
			ad = AppData.GetInstance();
			Assert.IsType<RoomForm>(FormManager.GetInstance().GetForm(0));
			CarData car = ad.carData_[1];
			Assert.Equal(1, car.state_);
			Assert.Equal(new[] { 140, 100, 80, 120 }, car.status_.Take(4));
			Assert.Equal(2, car.tuneCount_[0]);
			Assert.Equal(3, car.level_);
		}

		[Fact]
		public void TheRankFormShowsTheSavedHighScoreAndAKeptCar()
		{
			ToTitle();
			AppData ad = AppData.GetInstance();
			ad.SetHighScore(4321);
			ad.sysSave_.strs[0] = "ネコ";
			ad.takeCars_[1][AppData.TAKECAR_TAKEOK] = 1;
			ad.SaveTakeData();

			// The title and the system menu open it only in the full version; this build is the trial.
			Main game = ToTitle();
			Assert.True(Config.TRIAL_VERSION);
			RankForm rank = new RankForm();
			FormManager.GetInstance().Push(rank);
			GameBoot.Run(game, "wait 3");
			List<string> lines = Lines();
			Assert.Contains("ネコ", lines);
			Assert.Contains(lines, l => l.EndsWith("4,321P"));
			Assert.Same(AppData.GetInstance().carData_[1], rank.myCar_.GetCarData());
		}

		[Fact]
		public void TheDebugScreensMoneyRowChangesMoney()
		{
			Main game = ToTitle();
			AppData ad = AppData.GetInstance();
			ad.NewGame(0, "ネコ", 0);
			ad.save_.lngs[0] = 1500;
			// Started from the room only with Config.DEBUG; the cursor starts on the money row.
			FormManager.GetInstance().Push(new DebugForm());
			GameBoot.Run(game, "key right", "wait 2");
			Assert.Equal(2500, ad.save_.lngs[0]);
			Assert.Contains("資金2,500 円", Lines().Select(l => l.TrimStart('○')));
			GameBoot.Run(game, "key left", "wait 2", "key left", "wait 2", "key left", "wait 2");
			Assert.Equal(0, ad.save_.lngs[0]);
		}
	}
}

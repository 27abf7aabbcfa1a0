using System;
using System.IO;
using bririlin.unity.ui;
using data;
using form;
using main;
using Xunit;

namespace Tests
{
	/// <summary>A new game from the title's empty slot, its save, continue and delete, and a kept setting.</summary>
	[Collection("game")]
	public class RoomTests : IDisposable
	{
		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "room_" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		private static bool RoomIsBottom()
		{
			return FormManager.GetInstance().GetForm(0) is RoomForm;
		}

		// From boot to the title's slots.
		private Main ToSlots()
		{
			Main game = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game, 400));
			GameBoot.Run(game, "wait 40", "key ok", "wait 5");
			return game;
		}

		// A new game in slot 0 named name, with the second colour; the room fires NEWGAME.
		private Main NewGame(string name)
		{
			Main game = ToSlots();
			GameBoot.Run(game, "key ok", "wait 5", "key ok", "type " + name, "wait 3", "key down", "wait 2", "key right", "wait 2", "key down", "wait 2", "key ok", "wait 5");
			Assert.True(RoomIsBottom());
			Assert.True(AppData.GetInstance().CheckAlreadyEvent(AppData.EVENT_NEWGAME));
			return game;
		}

		[Fact]
		public void ASavedGameContinuesFromTheTitleWithItsState()
		{
			NewGame("ネコ");
			AppData ad = AppData.GetInstance();
			int driver = Array.FindIndex(ad.characters_, c => c.Check(Character.FLAG_DRIVER) && c.team_ != 0);
			int mechanic = Array.FindIndex(ad.characters_, c => c.Check(Character.FLAG_MECHA) && c.team_ != 0);
			ad.groups_[0].Emproy(ad.characters_[driver]);
			ad.groups_[0].Emproy(ad.characters_[mechanic]);
			game.Car car = new game.Car(0);
			car.name_ = "ネコ号";
			car.color_ = ad.teamData_[0].color_;
			ad.garage_[1] = car;
			ad.groups_[0].SetCar(car);
			ad.ResetRoomObjects(0);
			ad.save_.lngs[0] = 1234;
			ad.save_.ints[0] = 1;
			ad.save_.ints[1] = 2;
			ad.save_.ints[2] = 3;
			ad.save_.ints[6] |= 1;
			int color = ad.teamData_[0].color_;
			ad.SaveGame(false);

			// A new start: continue the saved game of slot 0 (the row the cursor starts on).
			Main game = ToSlots();
			GameBoot.Run(game, "key ok", "wait 5", "key ok", "wait 5");
			ad = AppData.GetInstance();
			Assert.True(RoomIsBottom());
			Assert.Equal("ネコ", ad.save_.strs[0]);
			Assert.Equal(1, color);
			Assert.Equal(color, ad.teamData_[0].color_);
			Assert.Equal(1234, ad.save_.lngs[0]);
			Assert.Equal(new[] { 1, 2, 3 }, new[] { ad.save_.ints[0], ad.save_.ints[1], ad.save_.ints[2] });
			Assert.Equal(1, ad.save_.ints[6] & 1);
			Assert.Equal(driver, ad.groups_[0].driver_);
			Assert.Equal(mechanic, ((java.lang.JInteger)ad.groups_[0].mechanic_.ElementAt(0)).IntValue());
			Assert.Equal("ネコ号", ad.garage_[1].name_);
			Assert.Same(ad.garage_[1], ad.groups_[0].car_);
			// The room shows them: a figure for each member and for the car.
			Assert.NotNull(ad.SearchHuman(driver));
			Assert.NotNull(ad.SearchHuman(mechanic));
			Assert.Equal(color, ad.SearchCar(ad.garage_[1]).color_);
			Assert.True(ad.CheckAlreadyEvent(AppData.EVENT_NEWGAME));
		}

		[Fact]
		public void APromotionsYesOpensTheNextGrandPrixInALargerRoom()
		{
			Main game = NewGame("ネコ");
			AppData ad = AppData.GetInstance();
			FormManager fm = FormManager.GetInstance();
			// The talks are read up to the question (event 188), はい; the room then runs event 190.
			ad.ExecEvent(AppData.EVENT_PROMOTION1_ASK);
			for (int i = 0; i < 60 && fm.GetTopForm() != ad.frmRoom_.promotion_; i++)
			{
				GameBoot.Run(game, "key ok", "wait 3");
			}
			GameBoot.Run(game, ad.frmRoom_.promotion_.select_ == 0 ? "wait 1" : "key left", "wait 2", "key ok", "wait 3");
			for (int i = 0; i < 60 && !(ad.CheckAlreadyEvent(AppData.EVENT_PROMOTION1_START) && fm.GetTopForm() is RoomForm); i++)
			{
				GameBoot.Run(game, fm.GetTopForm() is RoomForm ? "wait 1" : "key ok", "wait 3");
			}
			Assert.Equal(1, ad.save_.ints[AppData.SAVEI_CATEGORY_RANK]);
			Assert.Equal(2, ad.groups_.Length);
			Assert.Equal(1, ad.entryData_[1].state_);
			Assert.False(ad.CheckAlreadyEvent(AppData.EVENT_PROMOTION_CANCEL));
		}

		[Fact]
		public void DeleteEmptiesTheChosenSlotForGood()
		{
			NewGame("イヌ");
			AppData.GetInstance().SaveGame(false);
			Main game = ToSlots();
			Assert.NotEqual(-1, AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE]);
			// The slot's menu: 続きから, はじめから, 削除; then はい (the cursor starts on いいえ).
			GameBoot.Run(game, "key ok", "wait 5", "key down", "wait 2", "key down", "wait 2", "key ok", "wait 3", "key left", "wait 2", "key ok", "wait 3");
			Assert.Equal(-1, AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE]);
			ToSlots();
			Assert.Equal(-1, AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE]);
		}

		[Fact]
		public void ASettingIsKeptAndAppliedAfterARestart()
		{
			Main game = NewGame("トリ");
			FormManager.GetInstance().Push(new SubForm(9));
			// Settings: the third row is the BGM; one step down from 3, then back (saved).
			GameBoot.Run(game, "key down", "wait 2", "key down", "wait 2", "key left", "wait 2", "key soft2", "wait 2");
			Assert.Equal(2 * 51, SoundPlayer.GetInstance().volume_[0]);
			ToSlots();
			Assert.Equal(2, AppData.GetInstance().sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL]);
			Assert.Equal(2 * 51, SoundPlayer.GetInstance().volume_[0]);
		}
	}
}

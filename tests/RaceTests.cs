using System;
using System.IO;
using bririlin.unity.io;
using bririlin.unity.ui;
using data;
using form;
using game;
using main;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Race day, race and results (RaceForm), on a small game built here; forms are driven through their Update.</summary>
	[Collection("game")]
	public class RaceTests : IDisposable
	{
		// A room that does nothing, so only the race forms run.
		private class Room : RoomForm
		{
			public override bool Init() { return true; }
			public override bool Update() { return true; }
		}

		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "racetest_" + Guid.NewGuid().ToString("N"));
		private readonly string oldDir_ = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		private readonly AppData ad_ = AppData.GetInstance();
		private readonly FormManager fm_ = FormManager.GetInstance();

		public RaceTests()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir_);
			while (HostInput.HasPending())
			{
				HostInput.Step();
			}
			ad_.InitSystemSaveData();
			string stat = "40,120,35,110,30,100,20,80,10,60,10,60,100";
			ad_.characters_ = new Character[5];
			for (int i = 0; i < ad_.characters_.Length; i++)
			{
				ad_.characters_[i] = new Character(i, i + "\t4\t選手" + i + "\t選手\t東京\t0\t1,1\t0\t" + stat + "\t1\t300\t1\t0");
			}
			ad_.teamData_ = new TeamData[] { new TeamData(0, "0\tチーム\t3"), new TeamData(1, "1\tライバル\t1"), new TeamData(2, "2\tライバル2\t2") };
			ad_.circuitData_ = new CircuitData[] { new CircuitData(0, "0\tサーキット\t0\t0\t0\t\t400"), new CircuitData(1, "1\tダート\t0\t1\t0\t\t400") };
			ad_.entryData_ = new EntryData[] {
				new EntryData(0, "0\t0\t草レース\t1\t0\t0\t200,100,50\t0,7\t1,0,2&2,0,3\t0\t1\t0"),
				new EntryData(1, "1\t1\tGP\t2\t0\t3\t500,300,100\t0,7&1,21&0,35\t1,0,2&2,0,3\t0\t1\t0\t\t\t19,2\t"),
			};
			ad_.carData_ = new CarData[] { new CarData(0, "0\t8\tカー\t速い\t1\t5\t100,80,70,100,50,100,100,0,0,10,0,100,90,80,3000\t3\t3,3,3,10\t20,20,20,20\t40000,40000,40000,40000\t2,2,2,5\t120\t50\t0\t1\t\t1") };
			ad_.sponsorData_ = new SponsorData[0];
			ad_.driveData_ = new DriveData[0];
			ad_.itemData_ = new ItemData[0];
			ad_.trainingData_ = new TrainingData[0];
			ad_.partsTypeData_ = new PartsTypeData[0];
			ad_.partsData_ = new PartsData[0];
			ad_.chipModels_ = new ChipModel[0];
			ad_.eventData_ = new EventData[274];
			for (int i = 0; i < ad_.eventData_.Length; i++)
			{
				ad_.eventData_[i] = new EventData(i + "\t0\t\t");
			}
			// The grand prix won: the event leads to the ceremony, the entry's script back to the room.
			ad_.eventData_[AppData.EVENT_GP_CHAMPION_GET] = new EventData(AppData.EVENT_GP_CHAMPION_GET + "\t0\t\t19,1");
			ad_.NewGame(0, "テスト", 3);
			ad_.save_.lngs[0] = 1000;
			ad_.groups_[0].driver_ = 1;
			Car car = new Car(0);
			car.id_ = 1;
			car.status_ = (int[])ad_.carData_[0].status_.Clone();
			car.durability_ = car.status_[3];
			ad_.garage_[0] = car;
			ad_.resCom_ = new ResourceManager(null, null, null, null, null, null, null);
			ad_.resCom_.Load(RecordStore.ReadRecord(1, 1), 3);
			ad_.resSound_ = new ResourceManager(null, null, null, null, null, null, null);
			ad_.resSound_.Load(AppData.RSFILENAMESS[1][4], 3);
			JarInflater map = new JarInflater(RecordStore.ReadRecord(1, 15));
			ad_.mapInfo_ = new int[][] { new int[] { 0, 0, 0, 48, 40 } };
			ad_.mapImageSource_ = new byte[][] { map.GetData("course00.gif") };
			ad_.frmRoom_ = new Room();
			ad_.frmRace_ = new RaceForm();
			fm_.ChangeCurrentForm(ad_.frmRoom_, false);
		}

		public void Dispose()
		{
			while (fm_.GetFormsNum() > 0)
			{
				fm_.Pop();
			}
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir_);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		/// <summary>Updates the top form, pressing OK every other frame, until done holds.</summary>
		private void Run(Func<bool> done)
		{
			for (int i = 0; i < 20000 && !done(); i++)
			{
				if (i % 2 == 0)
				{
					HostInput.Enqueue("key ok");
				}
				Canvas.GetInstance().DecideKeyState();
				fm_.GetTopForm().Update();
			}
			Assert.True(done());
		}

		private bool RoomTop()
		{
			return ad_.IsTopForm(ad_.frmRoom_);
		}

		/// <summary>On the race's week: the line-up, confirmed; then the room starts the race.</summary>
		private void RaceDay(EntryData ed)
		{
			int day = ed.circuits_[ed.nextCircuit_][1];
			ad_.save_.ints[AppData.SAVEI_MONTH] = day / 28;
			ad_.save_.ints[AppData.SAVEI_WEEK] = day % 28 / 7;
			Assert.True(ad_.frmRace_.CheckRaceDay());
			Assert.Equal(ed.id_, ad_.save_.ints[AppData.SAVEI_OPEN_RACE]);
			Run(RoomTop);
			Assert.True(ad_.frmRace_.CheckRaceStart());
			Assert.True(ad_.IsTopForm(ad_.frmRace_));
		}

		/// <summary>Place of the player's car in the results drawn last.</summary>
		private int PlayerPlace()
		{
			return ad_.save_.ints[AppData.SAVEI_RACE_RESULT];
		}

		[Fact]
		public void AGrassRaceFromEntryToResultPaysThePrizeAndKeepsTheBestPlace()
		{
			EntryData ed = ad_.entryData_[0];
			ed.Entry();
			ad_.save_.ints[AppData.SAVEI_MONTH] = 3;
			Assert.False(ad_.frmRace_.CheckRaceDay());
			RaceDay(ed);
			Run(RoomTop);
			int place = PlayerPlace();
			Assert.InRange(place, 0, 2);
			Assert.Equal(1000 + ed.GetPrize(place), ad_.save_.lngs[0]);
			Assert.Equal(place, ed.highRank_);
			Assert.Equal(-1, ad_.save_.ints[AppData.SAVEI_ENTRY_GRASSRACE]);
			Assert.NotEqual(-1, ed.GetCircuit().bestTime_);
			Assert.Equal(1, ad_.save_.ints[AppData.SAVEI_TOTAL_ENTRY]);
			// The line-up is kept for the next race day.
			Assert.Equal(1, ad_.save_.ints[AppData.SAVEI_ENTRY_DRIVER1]);
			Assert.Equal(1, ad_.save_.ints[AppData.SAVEI_ENTRY_MACHINE1]);
		}

		[Fact]
		public void ARaceDayWithNoCarToRacePlaysEvent137AndWithdraws()
		{
			EntryData ed = ad_.entryData_[0];
			ed.Entry();
			// The only car sold after entering.
			ad_.RemoveGarageCar(0);
			ad_.save_.ints[AppData.SAVEI_WEEK] = ed.circuits_[0][1] / 7;
			Assert.True(ad_.frmRace_.CheckRaceDay());
			Assert.True(ad_.CheckAlreadyEvent(AppData.EVENT_CAR_NOTHING));
			Assert.True(RoomTop());
			Assert.Equal(-1, ad_.save_.ints[AppData.SAVEI_OPEN_RACE]);
			Assert.Equal(-1, ad_.save_.ints[AppData.SAVEI_ENTRY_GRASSRACE]);
		}

		[Fact]
		public void RetiringFromTheRaceMenuEndsWithoutPrizeOrPlace()
		{
			EntryData ed = ad_.entryData_[0];
			ed.Entry();
			RaceDay(ed);
			System.Reflection.FieldInfo state = typeof(RaceForm).GetField("state_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			Run(() => (int)state.GetValue(ad_.frmRace_) == 2);
			// The race menu (left soft key), 棄権 (third row), yes (left of the two buttons); the menu then closes.
			foreach (string key in new string[] { "soft1", "down", "down", "ok", "left", "ok", null })
			{
				if (key != null)
				{
					HostInput.Enqueue("key " + key);
				}
				Canvas.GetInstance().DecideKeyState();
				fm_.GetTopForm().Update();
				Canvas.GetInstance().DecideKeyState();
			}
			Assert.True(ad_.IsTopForm(ad_.frmRace_));
			Assert.Equal(-1, PlayerPlace());
			Run(RoomTop);
			Assert.Equal(1000, ad_.save_.lngs[0]);
			Assert.Equal(-1, ed.highRank_);
			Assert.Equal(-1, ad_.save_.ints[AppData.SAVEI_ENTRY_GRASSRACE]);
			Assert.Equal(1, ad_.characters_[1].entryCount_);
		}

		[Fact]
		public void TwoWinsFillTheDriversAuraBufferAndGiveAnAura()
		{
			// A car twice as strong as the rivals' wins; a win is 10 of the 20 a level takes.
			for (int i = 0; i < 3; i++)
			{
				ad_.garage_[0].status_[i] *= 2;
			}
			EntryData ed = ad_.entryData_[0];
			for (int r = 0; r < 2; r++)
			{
				Assert.Equal(-1, ad_.characters_[1].auraLevel_);
				ed.Entry();
				RaceDay(ed);
				Run(RoomTop);
			}
			Assert.Equal(0, ad_.characters_[1].auraLevel_);
		}

		[Fact]
		public void AGrandPrixOverItsCircuitsEndsWithStandingsAndTheCeremony()
		{
			// A car twice as strong as the rivals' wins every race.
			for (int i = 0; i < 3; i++)
			{
				ad_.garage_[0].status_[i] *= 2;
			}
			ad_.resCeremony_ = null;
			EntryData ed = ad_.entryData_[1];
			ed.Entry();
			for (int c = 0; c < ed.circuits_.Length; c++)
			{
				Assert.Equal(c, ed.nextCircuit_);
				RaceDay(ed);
				Run(RoomTop);
			}
			Assert.Equal(-1, ad_.save_.ints[AppData.SAVEI_ENTRY_GRANDPRIX]);
			Assert.Equal(0, ed.nextCircuit_);
			// Rows {team, points, place per circuit}: three cars a race, 10, 8 and 6 points.
			int[][] rows = ed.record_.temas_;
			Assert.Equal(new int[] { 0, 30, 0, 0, 0 }, rows[0]);
			Assert.Equal(3 * 24, rows[0][1] + rows[1][1] + rows[2][1]);
			Assert.True(rows[1][1] >= rows[2][1]);
			Assert.Equal(0, ed.highRank_);
			Assert.Equal(1, ed.championCount_);
			// The champion event's 19/1 showed the ceremony; the entry's 19/2 led back to the room.
			Assert.NotNull(ad_.resCeremony_);
		}
	}
}

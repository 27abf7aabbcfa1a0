/*
 * Tests the room's clock by calling RoomForm's private UpdateTime through reflection, one call per
 * frame, on a game built in the constructor from three inline characters, one team and blank
 * events, with every other data table empty. The constructor clears the AppData and FormManager
 * singletons so earlier tests leave no state. Dispose pops every form, restores GAME_DATA_DIR and
 * deletes the temp folder. Each test sets the save's week, time, month or speed ints to reach a
 * moment, advances frames, then checks the week count, script flags, wages, the renewal screen and
 * the autosave date.
 */
using System;
using System.IO;
using System.Reflection;
using data;
using form;
using main;
using Xunit;

namespace Tests
{
	/// <summary>The room's clock and what it drives (RoomForm.UpdateTime), on a small game built here.</summary>
	[Collection("game")]
	public class TimeTests : IDisposable
	{
		/// <summary>
		/// Bits that the two test events' scripts set in the save's flag int; the tests read them
		/// to see whether a script has run.
		/// </summary>
		private const int FLAG_DAY = 64;
		private const int FLAG_DELAY = 128;
		// An event per id the room fires; 104 is day-timed from month 2 on, once; 105 waits 3 steps.
		private const int EVENT_DAY = 104;
		private const int EVENT_DELAY = 105;

		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "timetest_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Kept so that Dispose puts back whatever value was there before this test.
		/// </summary>
		private readonly string oldDir_ = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		private readonly AppData ad_;
		private readonly RoomForm room_;

		/// <summary>
		/// Each Invoke of this private method counts as one frame of the room's clock.
		/// </summary>
		private static readonly MethodInfo UpdateTime = typeof(RoomForm).GetMethod("UpdateTime", BindingFlags.NonPublic | BindingFlags.Instance);

		public TimeTests()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir_);
			// A fresh AppData and form manager, as GameBoot makes them.
			typeof(AppData).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(FormManager).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			ad_ = AppData.GetInstance();
			ad_.InitSystemSaveData();
			// All three characters share one status list, so they differ only in the other fields,
			// such as the 0, 300 and 120 costs.
			string stat = "40,120,35,110,30,100,20,80,10,60,10,60,100";
			ad_.characterSource_ = new string[] {
				"0\t16\tミナコ\tミナコ\t東京\t0\t1,1\t0\t" + stat + "\t1\t0\t1\t0",
				"1\t4\t山田\t山田\t大阪\t1\t1,1\t1\t" + stat + "\t1\t300\t1\t0",
				"2\t8\t鈴木\t鈴木\t京都\t2\t1,1\t2\t" + stat + "\t1\t120\t1\t0",
			};
			ad_.characters_ = new Character[3];
			for (int i = 0; i < ad_.characters_.Length; i++)
			{
				ad_.characters_[i] = new Character(i, ad_.characterSource_[i]);
			}
			ad_.teamData_ = new TeamData[] { new TeamData(0, "0\tチーム\t3") };
			ad_.circuitData_ = new CircuitData[0];
			ad_.entryData_ = new EntryData[0];
			ad_.sponsorData_ = new SponsorData[0];
			ad_.carData_ = new CarData[0];
			ad_.driveData_ = new DriveData[0];
			ad_.itemData_ = new ItemData[0];
			ad_.trainingData_ = new TrainingData[0];
			ad_.partsTypeData_ = new PartsTypeData[0];
			ad_.partsData_ = new PartsData[0];
			ad_.chipModels_ = new ChipModel[0];
			// Each blank entry has the form "id, timing 0, no terms, no script".
			ad_.eventData_ = new EventData[274];
			for (int i = 0; i < ad_.eventData_.Length; i++)
			{
				ad_.eventData_[i] = new EventData(i + "\t0\t\t");
			}
			ad_.eventData_[EVENT_DAY] = new EventData(EVENT_DAY + "\t" + AppData.TIMING_DAY + "\t0,4,2&1,2," + EVENT_DAY + "\t7," + FLAG_DAY);
			ad_.eventData_[EVENT_DELAY] = new EventData(EVENT_DELAY + "\t0\t\t5,3&7," + FLAG_DELAY);
			ad_.NewGame(0, "テスト", 3);
			// A known balance, so the wage test can expect 1000 - 120 = 880.
			ad_.save_.lngs[0] = 1000;
			// The room is built but never pushed, so the form stack stays empty until the room
			// itself puts a screen on it.
			room_ = new RoomForm();
			ad_.frmRoom_ = room_;
			ad_.frmRace_ = new RaceForm();
		}

		public void Dispose()
		{
			FormManager fm = FormManager.GetInstance();
			// Clears any screen a test left open, such as the renewal, so it cannot reach the next
			// test.
			while (fm.GetFormsNum() > 0)
			{
				fm.Pop();
			}
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir_);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		private void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				UpdateTime.Invoke(room_, null);
			}
		}

		// The last step before the month ends.
		private void EndOfMonth()
		{
			// Week 3 is the month's last, and time sits one frame short of TIME_WEEK, so a single
			// frame ends the month.
			ad_.save_.ints[AppData.SAVEI_WEEK] = 3;
			ad_.save_.ints[AppData.SAVEI_TIME] = AppData.TIME_WEEK - AppData.FRAME_TIME;
		}

		[Fact]
		public void AWeekTakesTwoHundredFramesAndHalfAtHighSpeed()
		{
			// After frames - 1 calls the week is still 0; the last call makes time reach
			// TIME_WEEK, so the week becomes 1 and time goes back to 0.
			int frames = AppData.TIME_WEEK / AppData.FRAME_TIME;
			Frames(frames - 1);
			Assert.Equal(0, ad_.save_.ints[AppData.SAVEI_WEEK]);
			Frames(1);
			Assert.Equal(1, ad_.save_.ints[AppData.SAVEI_WEEK]);
			Assert.Equal(0, ad_.save_.ints[AppData.SAVEI_TIME]);

			ad_.save_.ints[AppData.SAVEI_GAME_SPEED] = 1;
			// At speed 1, half as many frames reach the next week.
			Frames(frames / 2);
			Assert.Equal(2, ad_.save_.ints[AppData.SAVEI_WEEK]);
		}

		[Fact]
		public void ADayTimedEventRunsOnceWhenItsTermsHold()
		{
			// One frame past a seventh of a week, so each batch crosses at least one day. Month 0
			// fails the event's terms, and month 1 passes them.
			int day = AppData.TIME_WEEK / 7 / AppData.FRAME_TIME + 1;
			Frames(day);
			Assert.Equal(0, ad_.save_.ints[AppData.SAVEI_FLAG] & FLAG_DAY);

			ad_.save_.ints[AppData.SAVEI_MONTH] = 1;
			Frames(day);
			Assert.Equal(FLAG_DAY, ad_.save_.ints[AppData.SAVEI_FLAG] & FLAG_DAY);
			Frames(day * 2);
			Assert.Equal(1, ad_.eventNum_[EVENT_DAY]);
		}

		[Fact]
		public void ADelayedScriptResumesAfterItsWait()
		{
			ad_.ExecEvent(EVENT_DELAY);
			Assert.Equal(1, ad_.delayEvents_.Size());
			// Three frames are not enough; the fourth resumes the script and empties the queue.
			Frames(3);
			Assert.Equal(0, ad_.save_.ints[AppData.SAVEI_FLAG] & FLAG_DELAY);
			Frames(1);
			Assert.Equal(FLAG_DELAY, ad_.save_.ints[AppData.SAVEI_FLAG] & FLAG_DELAY);
			Assert.Equal(0, ad_.delayEvents_.Size());
		}

		[Fact]
		public void MechanicWagesArePaidAtTheMonthsEnd()
		{
			ad_.groups_[0].Emproy(ad_.characters_[2]);
			EndOfMonth();
			Frames(1);
			Assert.Equal(1, ad_.save_.ints[AppData.SAVEI_MONTH]);
			Assert.Equal(1000 - 120, ad_.save_.lngs[0]);
			// The wage is booked in both the month's and the year's outgoing report.
			Assert.Equal(120, ad_.recordReports_[AppData.REPORTTERM_MONTH][AppData.REPORTTYPE_OUT][AppData.REPORT_MECHANIC]);
			Assert.Equal(120, ad_.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_OUT][AppData.REPORT_MECHANIC]);
		}

		[Fact]
		public void AContractThatRunsOutOpensTheRenewal()
		{
			ad_.groups_[0].Emproy(ad_.characters_[1]);
			ad_.characters_[1].contract_ = 2;
			EndOfMonth();
			// The first month end with two months left opens no screen; only the second opens one.
			Frames(1);
			Assert.Null(FormManager.GetInstance().GetTopForm());

			EndOfMonth();
			Frames(1);
			SubForm top = Assert.IsType<SubForm>(FormManager.GetInstance().GetTopForm());
			Assert.Equal(SubForm.TYPE_RECONTRACT, top.type_);
			Assert.Equal(1, top.list1_[0]);
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_RECONTRACT]);
			// The month's autosave waits until its screens are answered: the last was made in month 1.
			Assert.Equal(103, ad_.sysSave_.ints[AppData.SYSSAVEI_AUTO1_DATE]);
			while (FormManager.GetInstance().GetFormsNum() > 0)
			{
				FormManager.GetInstance().Pop();
			}
			// With the stack empty, one frame writes the autosave the month held back, so the
			// stored date changes.
			Frames(1);
			Assert.Equal(200, ad_.sysSave_.ints[AppData.SYSSAVEI_AUTO1_DATE]);
		}
	}
}

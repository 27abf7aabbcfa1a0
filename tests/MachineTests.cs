using System;
using System.IO;
using form;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The machine screens from the room: new car development, fitting parts, tuning, level-ups and
	/// the garage (rename, sell, dismantle, paint, repair), on a new game of the bundled data with
	/// a driver and a mechanic in group 0.
	/// </summary>
	[Collection("game")]
	public class MachineTests : IDisposable
	{
		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "machine_" + Guid.NewGuid().ToString("N"));
		private readonly Main game_;
		private readonly AppData ad_;

		public MachineTests()
		{
			game_ = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game_, 400));
			GameBoot.Run(game_, "wait 40", "key ok", "wait 5", "key ok", "wait 5", "key ok", "type テスト", "wait 3", "key down", "wait 2", "key down", "wait 2", "key ok", "wait 5");
			ad_ = AppData.GetInstance();
			Assert.True(FormManager.GetInstance().GetForm(0) is RoomForm);
			Talk();
			ad_.groups_[0].Emproy(ad_.characters_[Array.FindIndex(ad_.characters_, c => c.Check(data.Character.FLAG_DRIVER))]);
			ad_.groups_[0].Emproy(ad_.characters_[Array.FindIndex(ad_.characters_, c => c.Check(data.Character.FLAG_MECHA))]);
			ad_.ResetRoomObjects(0);
			ad_.save_.lngs[AppData.SAVEL_MONEY] = 5000;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		private static SubForm Top()
		{
			return FormManager.GetInstance().GetTopForm() as SubForm;
		}

		private static string Stack()
		{
			FormManager fm = FormManager.GetInstance();
			string s = "";
			for (int i = 0; i < fm.GetFormsNum(); i++)
			{
				s += fm.GetForm(i) is SubForm sf ? " " + sf.type_ : " " + fm.GetForm(i).GetType().Name;
			}
			return s;
		}

		// One frame per key, with a frame between.
		private void Keys(params string[] keys)
		{
			foreach (string k in keys)
			{
				GameBoot.Run(game_, k, "wait 1");
			}
		}

		// Reads the talks on top to their end.
		private void Talk()
		{
			GameBoot.Run(game_, "wait 2");
			for (int i = 0; i < 200 && Top() != null && (Top().type_ == 0 || Top().type_ == 8); i++)
			{
				Keys("key ok");
			}
		}

		// Frames with the room on top (time passes), the talks that come read, until another screen opens.
		private void Work(int frames)
		{
			Work(frames, () => false);
		}

		private void Work(int frames, Func<bool> done)
		{
			for (int i = 0; i < frames && !done(); i++)
			{
				Talk();
				if (!(FormManager.GetInstance().GetTopForm() is RoomForm))
				{
					return;
				}
				game_.Update();
			}
		}

		[Fact]
		public void ANewCarIsDevelopedIntoTheGarage()
		{
			ad_.carData_[1].ChangeState(1);
			// A driver of skill 100 and a mechanic of 0 make the group's 100: rank 2 starts at -300
			// and passes the bands 0-50 and 50-100, so the outlook is the -100..0 row.
			for (int i = 0; i < ad_.characters_.Length; i++)
			{
				ad_.characters_[i].status_[data.Character.STATUS_SKILL] = i == ad_.groups_[0].driver_ ? 100 : 0;
			}
			// The empty stand 0 opens the machine menu; 新車開発 is its first item.
			Keys("tap 26 162");
			Assert.Equal(SubForm.TYPE_MACINE_MENU, Top().type_);
			Keys("key ok");
			Talk();
			Assert.Equal(31, Top().type_);
			// The second car, the second drive, group 0.
			Keys("key right", "key ok");
			Talk();
			Keys("key right", "key ok");
			Talk();
			Assert.True(SubForm.TYPE_DEVCAR_GROUP == Top().type_, Stack());
			Assert.Contains("私達の技術力で開発するなら、すこし性能が悪くなるかも", string.Concat(bririlin.unity.ui.Canvas.lastTexts_.ConvertAll(t => t.text)));
			Keys("key ok");
			Talk();
			data.CarData cd = ad_.carData_[1];
			int cost = cd.GetStatus(1, 14);
			Assert.Equal(5000 - cost, ad_.save_.lngs[AppData.SAVEL_MONEY]);
			game.Car car = ad_.garage_[0];
			Assert.Equal(1, car.base_);
			Assert.Equal(1, car.drive_);
			Assert.Equal(1, car.state_);
			Assert.Same(car, ad_.groups_[0].car_);
			// The machine menu is gone with it (its stand is taken).
			Assert.True(FormManager.GetInstance().GetTopForm() is RoomForm, Stack());
			// The group's panel shows the progress.
			Work(100);
			Keys("key ok");
			Assert.Equal(SubForm.TYPE_GROUPINFO, Top().type_);
			Assert.Contains(bririlin.unity.ui.Canvas.lastTexts_, t => t.text.StartsWith(cd.name_ + "の開発"));
			Keys("key soft2");
			Work(2000);
			Talk();
			Assert.Equal(SubForm.TYPE_DEVELOPED_MACHINE, Top().type_);
			// Halfway one of the development comments came.
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_DEVELOPING_BAD] + ad_.eventNum_[AppData.EVENT_DEVELOPING_NORMAL] + ad_.eventNum_[AppData.EVENT_DEVELOPING_GOOD]);
			// The values count up to the grown status; then the verdict event by the sum against the design.
			GameBoot.Run(game_, "wait 120", "key ok", "wait 2");
			int rate = (car.status_[0] + car.status_[1] + car.status_[2]) * 100 / (cd.GetStatus(1, 0) + cd.GetStatus(1, 1) + cd.GetStatus(1, 2));
			int verdict = rate < 85 ? 175 : rate < 100 ? 174 : rate == 100 ? 173 : rate <= 115 ? 172 : 171;
			Assert.True(ad_.CheckAlreadyEvent(verdict), "rate " + rate + Stack());
			Talk();
			Assert.True(FormManager.GetInstance().GetTopForm() is RoomForm, Stack());
			Assert.Equal(0, car.state_);
			Assert.Equal(car.GetStatus(3), car.durability_);
			Assert.Equal(1, cd.devcnt_);
			Assert.Equal(car.status_[0], cd.highRecord_[0]);
			Assert.True(car.status_[0] > 0);
		}

		[Fact]
		public void ANewCarIsNotStartedWithoutTheMoney()
		{
			ad_.save_.lngs[AppData.SAVEL_MONEY] = 100;
			Keys("tap 26 162", "key ok");
			Talk();
			Keys("key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			Assert.Equal(31, Top().type_);
			Assert.Null(ad_.garage_[0]);
			Assert.Equal(100, ad_.save_.lngs[AppData.SAVEL_MONEY]);
		}

		// A finished car of body base in garage slot slot, at its design values.
		private game.Car Ready(int slot, int baseId)
		{
			game.Car car = new game.Car(baseId);
			car.id_ = slot + 1;
			car.name_ = ad_.carData_[baseId].name_ + slot;
			for (int i = 0; i < car.status_.Length; i++)
			{
				car.status_[i] = ad_.carData_[baseId].GetStatus(0, i);
			}
			car.durability_ = car.GetStatus(3);
			ad_.garage_[slot] = car;
			ad_.ResetRoomObjects(0);
			return car;
		}

		[Fact]
		public void PartsAreFittedAndDevelopedAndASecondEngineIsRefused()
		{
			game.Car car = Ready(1, 0);
			ad_.partsData_[0].ChangeState(2);
			ad_.partsData_[2].ChangeState(2);
			ad_.partsData_[3].ChangeState(2);
			int accel = car.GetStatus(1);
			FormManager.GetInstance().Push(new SubForm(SubForm.TYPE_GARAGE));
			// Garage page 1, the parts row.
			Keys("key right", "key ok");
			Assert.True(SubForm.TYPE_PARTS_EQUIP == Top().type_, Stack());
			// Slot 0: the picker offers the engines first; the turbo.
			Keys("key ok");
			Assert.Equal(32, Top().type_);
			Assert.Equal(new[] { 0, 3, 2 }, Top().qlist1_[0]);
			Keys("key ok");
			Talk();
			// Slot 1: a second engine (the oil) is not offered, only the wing.
			Keys("key down", "key ok");
			Assert.Equal(new[] { 2 }, Top().qlist1_[0]);
			Keys("key ok");
			Talk();
			// Slot 2: nothing left to fit.
			Keys("key down", "key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			// The group row (group 0), then the confirm row and はい.
			Keys("key down", "key down", "key ok");
			Assert.Equal(SubForm.TYPE_DEVPARTS_GROUP, Top().type_);
			Keys("key ok");
			Keys("key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			Talk();
			Assert.Equal(5000 - 50 - 40, ad_.save_.lngs[AppData.SAVEL_MONEY]);
			Assert.Equal(2, car.state_);
			Assert.Equal(new[] { 0, 2, -1, -1 }, Array.ConvertAll(car.parts_, p => p[game.Car.PARTS_ID]));
			while (Top() != null)
			{
				Keys("key soft2");
				Talk();
			}
			Work(2000);
			Assert.True(SubForm.TYPE_DEVELOPED_PARTS == Top().type_, Stack());
			GameBoot.Run(game_, "wait 60", "key ok", "wait 2");
			Talk();
			Assert.Equal(0, car.state_);
			Assert.Equal(new[] { 1, 1, 0, 0 }, Array.ConvertAll(car.parts_, p => p[game.Car.PARTS_DONE]));
			Assert.True(car.GetStatus(1) > accel, "value " + car.parts_[0][3] + " " + car.parts_[1][3]);
		}

		[Fact]
		public void ACarBodyIsTunedWithResearchDataButNotPastItsMaximum()
		{
			ad_.carData_[1].ChangeState(1);
			game.Car a = Ready(0, 0);
			game.Car b = Ready(1, 0);
			data.CarData cd = ad_.carData_[0];
			int speed = cd.status_[0];
			int up = cd.GetTuneUpValue(0, 0);
			int a0 = a.status_[0];
			cd.tuneCount_[1] = cd.tuneMax_;
			ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA] = 10;
			// Main menu 改良, 車種改良; the list puts the higher rank first.
			Keys("key soft1", "key down", "key down", "key down", "key ok", "key ok");
			Talk();
			Assert.Equal(37, Top().type_);
			Keys("key down", "key ok");
			Talk();
			Assert.Equal(38, Top().type_);
			// Acceleration is at its maximum: nothing happens.
			Keys("key down", "key ok");
			Assert.True(38 == Top().type_, Stack());
			// Speed costs more research data than there is.
			Keys("key up", "key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA] = 25;
			Keys("key ok");
			Talk();
			Assert.Equal(SubForm.TYPE_TUNEUP_GROUP, Top().type_);
			Keys("key ok");
			Talk();
			Assert.True(FormManager.GetInstance().GetTopForm() is RoomForm, Stack());
			Assert.Equal(5, ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA]);
			Assert.Equal(game.Group.MECWORK_TUNECAR, ad_.groups_[0].mecWork_);
			Work(6000);
			Assert.True(SubForm.TYPE_TUNEUPD_MACHINE == Top().type_, Stack());
			// The gain (with the driver's tune aura bonus, if it came) goes to the body and every car of it.
			int gain = up + cd.tuneBonus_;
			Assert.Equal(speed + gain, cd.status_[0]);
			Assert.Equal(a0 + gain, a.status_[0]);
			Assert.Equal(a0 + gain, b.status_[0]);
			Assert.Equal(1, cd.tuneCount_[0]);
			GameBoot.Run(game_, "wait 80", "key ok", "wait 2");
			Assert.Equal(0, cd.tuneBonus_);
			Talk();
			Assert.True(FormManager.GetInstance().GetTopForm() is RoomForm, Stack());
		}

		[Fact]
		public void APartIsTunedWithResearchDataAndTheCarsItGoesOnGainIt()
		{
			data.PartsData turbo = ad_.partsData_[0];
			turbo.ChangeState(2);
			ad_.partsData_[2].ChangeState(2);
			ad_.partsData_[3].ChangeState(2);
			int accel = turbo.GetPerformance(true)[1];
			ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA] = 20;
			// Main menu 改良, パーツ改良: all parts on page 0, the engines first (turbo, oil, wing).
			Keys("key soft1", "key down", "key down", "key down", "key ok", "key down", "key ok");
			Talk();
			Assert.Equal(35, Top().type_);
			Assert.Equal(new[] { 0, 3, 2 }, Top().qlist1_[0]);
			Keys("key down", "key ok");
			Talk();
			Assert.Equal(36, Top().type_);
			// The oil cannot be tuned: nothing happens.
			Keys("key ok");
			Assert.True(36 == Top().type_, Stack());
			// The turbo costs 30 research data, there are 20.
			Keys("key left", "key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA] = 35;
			Keys("key ok");
			Talk();
			Assert.Equal(SubForm.TYPE_TUNEUP_GROUP, Top().type_);
			Keys("key ok");
			Talk();
			Assert.True(FormManager.GetInstance().GetTopForm() is RoomForm, Stack());
			Assert.Equal(5, ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA]);
			Assert.Equal(game.Group.MECWORK_TUNEPARTS, ad_.groups_[0].mecWork_);
			Work(6000);
			Assert.True(SubForm.TYPE_TUNEUPD_PARTS == Top().type_, Stack());
			Assert.Equal(1, turbo.tuneCount_);
			Assert.True(turbo.GetPerformance(true)[1] > accel);
			GameBoot.Run(game_, "wait 80", "key ok", "wait 2");
			Talk();
			Assert.True(FormManager.GetInstance().GetTopForm() is RoomForm, Stack());
			// A car fitted with the tuned turbo is faster off the mark than one fitted before the tune.
			game.Car before = Ready(0, 0);
			game.Car after = Ready(1, 0);
			before.parts_[0] = new[] { 0, 0, 1, 100, 1 };
			after.parts_[0] = new[] { 0, 1, 1, 100, 1 };
			Assert.True(after.GetStatus(1) > before.GetStatus(1));
		}

		[Fact]
		public void LevelUpsOfABodyAndAPartShowInTurnAndRaiseTheBody()
		{
			game.Car a = Ready(0, 0);
			game.Car b = Ready(1, 0);
			data.CarData cd = ad_.carData_[0];
			data.PartsData turbo = ad_.partsData_[0];
			int[] before = { cd.status_[0], cd.status_[1], cd.status_[2], cd.status_[3], a.status_[0] };
			// What a race's experience does (RaceForm): levels up, experience left over.
			cd.level_++;
			cd.exp_ = 5;
			turbo.level_++;
			turbo.exp_ = 5;
			java.util.Vector queue = new java.util.Vector();
			queue.AddElement(new[] { 0, cd.id_, a.color_ });
			queue.AddElement(new[] { 1, turbo.id_, a.color_ });
			SubForm f = new SubForm(SubForm.TYPE_LEVELUP_MACHINE_PARTS);
			f.qlist1_ = new[] { (int[])queue.ElementAt(0), (int[])queue.ElementAt(1) };
			f.ary1_ = queue;
			f.arg1_ = ad_.groups_[0].driver_;
			FormManager.GetInstance().Push(f);
			int[] up = cd.GetLevelUpValue(cd.level_);
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(before[i] + up[i], cd.status_[data.CarData.TUNESTATUS[i]]);
			}
			Assert.Equal(before[4] + up[0], a.status_[0]);
			Assert.Equal(before[4] + up[0], b.status_[0]);
			GameBoot.Run(game_, "wait 80", "key ok", "wait 2");
			Assert.Same(f, Top());
			Assert.Equal(0, cd.exp_);
			GameBoot.Run(game_, "wait 80", "key ok", "wait 2");
			Assert.Equal(0, turbo.exp_);
			Assert.NotSame(f, FormManager.GetInstance().GetTopForm());
		}

		[Fact]
		public void TheGarageRenamesSellsDismantlesAndPaints()
		{
			game.Car a = Ready(0, 0);
			game.Car b = Ready(1, 1);
			a.durability_ = a.GetStatus(3) / 2;
			int price = a.GetSalePrice();
			int research = b.GetResearchFromAnalyze();
			int research0 = ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA];
			FormManager.GetInstance().Push(new SubForm(SubForm.TYPE_GARAGE));
			// In Chinese the drive name is drawn small; what follows keeps the size (the durability,
			// right-aligned, stays where it is).
			int DurabilityX()
			{
				int y = bririlin.unity.ui.Canvas.lastTexts_.Find(t => t.text == "耐").y;
				return bririlin.unity.ui.Canvas.lastTexts_.Find(t => t.y == y && t.x > 100).x;
			}
			Keys("wait 1");
			int x = DurabilityX();
			bririlin.unity.util.Language.languageCode_ = "zh-CN";
			try
			{
				Keys("wait 1");
			}
			finally
			{
				bririlin.unity.util.Language.languageCode_ = "ja-JP";
			}
			Assert.Equal(x, DurabilityX());
			// Rename car 0 through the keyboard (left soft key 改名).
			GameBoot.Run(game_, "key soft1", "type ネコ号", "wait 2");
			Assert.Equal("ネコ号", a.name_);
			// Sell it: はい is the first button. (Not the car on the next page while it is being developed.)
			Keys("key down");
			ad_.StartDevelopCar(1, 0, 1, 0);
			Keys("key right", "key ok");
			Assert.Equal(SubForm.TYPE_GARAGE, Top().type_);
			ad_.groups_[0].ResetWork();
			ad_.groups_[0].SetCar(null);
			ad_.garage_[1] = b;
			Keys("key left", "key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			Talk();
			Assert.Null(ad_.garage_[0]);
			Assert.Equal(5000 + price, ad_.save_.lngs[AppData.SAVEL_MONEY]);
			Assert.Equal(1, ad_.eventNum_[146]);
			// Without FLAG_PAINT there are three rows: down from 売却 twice comes back to the parts row.
			Keys("key right", "key down", "key down");
			Assert.Equal(0, Top().select_);
			// Dismantle car 1 into research data.
			Keys("key down", "key down", "key ok");
			Talk();
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			Talk();
			Assert.Equal(SubForm.TYPE_ANALYSIS, Top().type_);
			GameBoot.Run(game_, "wait 95", "key ok", "wait 2");
			Assert.Null(ad_.garage_[1]);
			Assert.Equal(research0 + research, ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA]);
			Assert.True(research > 0);
			Assert.Equal(SubForm.TYPE_GARAGE, Top().type_);

			// With FLAG_PAINT a fourth row paints; first without the money, then with it.
			ad_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_PAINT;
			game.Car c = Ready(1, 0);
			int color = c.color_;
			ad_.save_.lngs[AppData.SAVEL_MONEY] = 50;
			Keys("key down", "key ok");
			Talk();
			Assert.Equal(SubForm.TYPE_PAINT, Top().type_);
			Keys("key right", "key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			Assert.Equal(color, c.color_);
			ad_.save_.lngs[AppData.SAVEL_MONEY] = 500;
			Keys("key ok");
			Keys("key ok");
			Talk();
			Assert.Equal((color + 1) % AppData.TEAMCOLOR_NAME.Length, c.color_);
			Assert.Equal(500 - AppData.TEAMCOLOR_COST[c.color_], ad_.save_.lngs[AppData.SAVEL_MONEY]);
			Assert.Equal(c.color_, ad_.SearchCar(c).color_);
		}

		[Fact]
		public void AGroupRepairsTheChosenWornCar()
		{
			game.Car a = Ready(0, 0);
			game.Car b = Ready(1, 1);
			// Nothing worn: the group panel's 修理の指示 refuses.
			Keys("key ok", "key right", "key ok");
			Assert.Equal(1, Top().type_);
			Keys("key ok");
			a.durability_ -= 50;
			b.durability_ -= 5;
			Keys("key ok");
			Assert.Equal(SubForm.TYPE_REPAIR_CAR, Top().type_);
			Assert.Equal(new[] { 0, 1 }, Top().list1_);
			Keys("key right", "key ok");
			Talk();
			Assert.True(FormManager.GetInstance().GetTopForm() is RoomForm, Stack());
			Assert.Same(b, ad_.groups_[0].repair_);
			Assert.Equal(game.Group.MECWORK_REPAIR, ad_.groups_[0].mecWork_);
			Work(3000, () => b.durability_ == b.GetStatus(3));
			Assert.Equal(b.GetStatus(3), b.durability_);
			Assert.True(a.durability_ < a.GetStatus(3) - 40);
			Work(2);
			Assert.Equal(game.Group.MECWORK_NOTHING, ad_.groups_[0].mecWork_);
			Assert.Null(ad_.groups_[0].repair_);
		}
	}
}
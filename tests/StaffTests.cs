using System;
using System.IO;
using System.Linq;
using System.Reflection;
using bririlin.unity.ui;
using data;
using form;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The staff screens (hire, lay off, members, training, level-up, contract renewal) driven by
	/// keys over the room of a new game on the bundled data.
	/// </summary>
	[Collection("game")]
	public class StaffTests : IDisposable
	{
		// charas.txt: drivers 3 (fee 300) and 4 (brings 200), mechanics 6 (wage 50), 7 (120), 14 (80).
		private const int HAYATO = 3;
		private const int MIKI = 4;
		private const int SUZUKI = 6;
		private const int ITO = 7;
		private const int WATANABE = 14;
		// A driver with an employ and a layoff script.
		private const int CHIMP = 12;

		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "staff_" + Guid.NewGuid().ToString("N"));
		private readonly Main game_;
		private readonly AppData ad_;

		public StaffTests()
		{
			game_ = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game_, 400));
			ad_ = AppData.GetInstance();
			ad_.NewGame(0, "テスト", 0);
			FormManager.GetInstance().ChangeCurrentForm(ad_.frmRoom_, false);
			Drain();
			Assert.IsType<RoomForm>(FormManager.GetInstance().GetTopForm());
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		private static SubForm Top
		{
			get { return FormManager.GetInstance().GetTopForm() as SubForm; }
		}

		private long Money
		{
			get { return ad_.save_.lngs[0]; }
		}

		private void Keys(params string[] commands)
		{
			GameBoot.Run(game_, commands);
		}

		// Pages through the talks, event pictures and waits that events put on top.
		private void Drain()
		{
			for (int i = 0; i < 100 && Top != null && (Top.type_ == 0 || Top.type_ == 8 || Top.type_ == 13); i++)
			{
				Keys("key ok", "wait 3");
			}
		}

		private void Push(SubForm sf)
		{
			FormManager.GetInstance().Push(sf);
		}

		// Answers the open yes/no dialog with はい (the cursor may start on いいえ).
		private void Yes()
		{
			Assert.Equal(1, Top.type_);
			if (Top.select_ != 0)
			{
				Keys("key left", "wait 2");
			}
			Keys("key ok", "wait 3");
		}

		// Text is recorded a character at a time: the last frame's characters joined.
		private static bool Drawn(string text)
		{
			return string.Concat(Canvas.lastTexts_.Select(t => t.text)).Contains(text);
		}

		// The staff menu's row (0 ﾚﾍﾞﾙｱｯﾌﾟ, 1 人材募集, 2 解雇), chosen.
		private void StaffMenu(int row)
		{
			Push(new SubForm(SubForm.TYPE_TALENT_MENU));
			for (int i = 0; i < row; i++)
			{
				Keys("key down", "wait 2");
			}
			Keys("key ok", "wait 3");
			Drain();
		}

		private int Mechanics(int group)
		{
			return ad_.groups_[group].mechanic_.Size();
		}

		[Fact]
		public void HiringPaysTheFeeTakesTheDowryAndReplacesTheDriver()
		{
			long money = Money;
			StaffMenu(1);
			Assert.Equal(SubForm.TYPE_OFFERLIST, Top.type_);
			// All offers, drivers under their header; mechanics stay hidden until FLAG_MECHANIC.
			Assert.Equal(new[] { -10, HAYATO, MIKI }, Top.list1_);
			Keys("key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_OFFER, Top.type_);
			// Short of the fee: only a message.
			ad_.save_.lngs[0] = 100;
			Keys("key ok", "wait 3");
			Assert.Equal(1, Top.type_);
			Keys("key ok", "wait 3");
			Assert.Equal(-1, ad_.groups_[0].driver_);
			ad_.save_.lngs[0] = money;
			Keys("key ok", "wait 3");
			Assert.Equal(HAYATO, ad_.groups_[0].driver_);
			Assert.Equal(money - 300, Money);
			Assert.True(ad_.CheckAlreadyEvent(180));
			Assert.Equal(12, ad_.characters_[HAYATO].contract_);
			Drain();
			// The card moved on to 佐藤ミキ; hiring her into the group with a driver asks whom to let go (149).
			Assert.Equal(SubForm.TYPE_OFFER, Top.type_);
			Keys("key ok", "wait 3");
			Assert.True(ad_.CheckAlreadyEvent(149));
			Drain();
			Assert.Equal(SubForm.TYPE_LAYOFF, Top.type_);
			Keys("key ok", "wait 3");
			Yes();
			Drain();
			Assert.Equal(MIKI, ad_.groups_[0].driver_);
			Assert.Equal(-1, ad_.characters_[HAYATO].team_);
			Assert.Equal(24, ad_.characters_[HAYATO].layoffWait_);
			Assert.Equal(money - 300 + 200, Money);
			Assert.True(ad_.CheckAlreadyEvent(179));
			Assert.True(ad_.CheckAlreadyEvent(124));
			// Nobody left on the card: the card and the list close.
			Drain();
			Assert.IsType<RoomForm>(FormManager.GetInstance().GetTopForm());
		}

		[Fact]
		public void MechanicsAreHiredOnceUnlockedAndAFullGroupAsksWhomToReplace()
		{
			ad_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_MECHANIC;
			long money = Money;
			// The mechanics' offer list for group 0, as its panel's free mechanic slot opens it.
			SubForm list = new SubForm(SubForm.TYPE_OFFERLIST);
			list.value1_ = 0;
			list.arg1_ = 2;
			Push(list);
			Drain();
			Assert.Equal(new[] { ITO, WATANABE, SUZUKI }, list.list1_);
			Keys("key ok", "wait 3");
			Keys("key ok", "wait 3");
			Drain();
			Keys("key ok", "wait 3");
			Drain();
			Assert.Equal(2, Mechanics(0));
			// Hiring pays the first wage.
			Assert.Equal(money - 120 - 80, Money);
			Assert.True(ad_.CheckAlreadyEvent(183));
			// A third into the full group (2 mechanics): event 150 and the picker; backing out hires no one.
			Keys("key ok", "wait 3");
			Assert.True(ad_.CheckAlreadyEvent(150));
			Drain();
			Assert.Equal(SubForm.TYPE_LAYOFF, Top.type_);
			Keys("key soft2", "wait 3");
			Drain();
			Assert.Equal(2, Mechanics(0));
			Assert.Equal(SubForm.TYPE_OFFER, Top.type_);
			// Now replace the first mechanic with the one on the card.
			int card = Top.list1_[Top.page_];
			Keys("key ok", "wait 3");
			Drain();
			Keys("key ok", "wait 3");
			Yes();
			Drain();
			Assert.Equal(2, Mechanics(0));
			Assert.Equal(0, ad_.characters_[card].team_);
			Assert.Equal(-1, ad_.characters_[ITO].team_);
		}

		[Fact]
		public void WithTwoGroupsTheHirePicksTheGroupAndAnEmployScriptReplacesTheEvents()
		{
			ad_.RoomLevelUp();
			// チンパンジー (new on the market, so listed first) has an employ script.
			ad_.characters_[CHIMP].ChangeState(1);
			StaffMenu(1);
			Assert.Equal(CHIMP, Top.list1_[1]);
			Keys("key ok", "wait 3");
			Keys("key ok", "wait 3");
			Drain();
			Assert.Equal(SubForm.TYPE_EMPROY_GROUP, Top.type_);
			Keys("key right", "wait 2", "key ok", "wait 3");
			Drain();
			Assert.Equal(CHIMP, ad_.groups_[1].driver_);
			Assert.Equal(-1, ad_.groups_[0].driver_);
			Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { 179, 180, 181, 182 }.Select(e => ad_.eventNum_[e]).ToArray());
		}

		[Fact]
		public void LayoffFromTheMemberListAndFromTheMemberPopupRunsScriptOrEvent124()
		{
			ad_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_MECHANIC;
			Character chimp = ad_.characters_[CHIMP];
			ad_.groups_[0].Emproy(chimp);
			ad_.groups_[0].Emproy(ad_.characters_[SUZUKI]);
			ad_.ResetRoomObjects(0);
			// 解雇 → the member list (layoff mode) → the card of the driver, who has a layoff script.
			StaffMenu(2);
			Assert.Equal(SubForm.TYPE_MEMBERLIST, Top.type_);
			Keys("key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_LAYOFF, Top.type_);
			Keys("key ok", "wait 3");
			Yes();
			Assert.Equal(-1, ad_.groups_[0].driver_);
			Assert.Equal(-1, chimp.team_);
			Assert.False(ad_.CheckAlreadyEvent(124));
			Drain();
			Assert.Equal(SubForm.TYPE_LAYOFF, Top.type_);
			Keys("key soft2", "wait 3");
			// The mechanic through the popup that touching him in the room opens.
			ad_.ResetRoomObjects(0);
			Keys("wait 2", "tap 40 120", "wait 3");
			Assert.Equal(SubForm.TYPE_MEMBER_MENU, Top.type_);
			Assert.Equal(SUZUKI, Top.value1_);
			Keys("key ok", "wait 3");
			Yes();
			Assert.Equal(0, Mechanics(0));
			Assert.True(ad_.CheckAlreadyEvent(124));
			Drain();
			// The laid-off wait: off the market for 24 weeks.
			Character suzuki = ad_.characters_[SUZUKI];
			Assert.Equal(-1, suzuki.offerWeek_);
			MethodInfo newWeek = typeof(RoomForm).GetMethod("NewWeek", BindingFlags.NonPublic | BindingFlags.Instance);
			for (int i = 0; i < 24; i++)
			{
				Assert.Equal(-1, suzuki.offerWeek_);
				newWeek.Invoke(ad_.frmRoom_, null);
			}
			Assert.Equal(0, suzuki.offerWeek_);
		}

		[Fact]
		public void TheOnlyMemberOfABusyGroupIsNotLaidOff()
		{
			ad_.groups_[0].Emproy(ad_.characters_[HAYATO]);
			ad_.groups_[0].SetMechanicWork(game.Group.MECWORK_RESEARCH, 40000);
			StaffMenu(2);
			Keys("key ok", "wait 3", "key ok", "wait 3");
			Assert.True(ad_.CheckAlreadyEvent(264));
			Drain();
			Assert.Equal(HAYATO, ad_.groups_[0].driver_);
		}

		[Fact]
		public void MembersShowInTheListTheCardAndTheGroupPanel()
		{
			ad_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_MECHANIC;
			ad_.RoomLevelUp();
			ad_.groups_[0].Emproy(ad_.characters_[HAYATO]);
			ad_.groups_[0].Emproy(ad_.characters_[SUZUKI]);
			ad_.groups_[1].Emproy(ad_.characters_[ITO]);
			// 情報 → (ｽﾎﾟﾝｻｰ) ﾒﾝﾊﾞｰﾘｽﾄ: every group under its header, the cursor on the first member.
			Push(new SubForm(6));
			Keys("key down", "wait 2", "key ok", "wait 3");
			SubForm list = Top;
			Assert.Equal(SubForm.TYPE_MEMBERLIST, list.type_);
			Assert.Equal(new[] { -100, HAYATO, SUZUKI, -101, ITO }, list.list1_);
			Assert.True(Drawn("山田ハヤト") && Drawn("伊藤"));
			// The tabs (left/right) and the rows (down skips the header).
			Keys("key right", "wait 2", "key down", "wait 2", "key down", "wait 2");
			Assert.Equal(1, list.page_);
			Assert.Equal(4, list.select_);
			Keys("key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_MEMBER, Top.type_);
			Assert.Equal(ITO, Top.list1_[Top.page_]);
			Keys("key left", "wait 2");
			Assert.True(Drawn("鈴木"));
			Keys("key soft2", "wait 3");
			// The level-up mode lists the mechanics only.
			list = new SubForm(SubForm.TYPE_MEMBERLIST);
			list.arg1_ = -1;
			list.arg2_ = 1;
			Push(list);
			Assert.Equal(new[] { -100, SUZUKI, -101, ITO }, list.list1_);
			Keys("key soft2", "wait 3");
			// One group: its driver and mechanics under their headers, then the free slot.
			list = new SubForm(SubForm.TYPE_MEMBERLIST);
			list.arg1_ = 1;
			Push(list);
			Assert.Equal(new[] { -10, -1, -15, ITO, -2 }, list.list1_);
			Keys("key soft2", "wait 3");
			// The group panel: driver, mechanic, a free mechanic slot, and the work in progress.
			ad_.groups_[0].SetMechanicWork(game.Group.MECWORK_RESEARCH, 40000);
			ad_.groups_[0].mecResearch_ = 0;
			ad_.groups_[0].mecTime_ = 10000;
			SubForm panel = new SubForm(SubForm.TYPE_GROUPINFO);
			panel.value1_ = 0;
			Push(panel);
			Keys("wait 2");
			Assert.Equal(new[] { HAYATO, SUZUKI, -2 }, panel.list1_);
			Assert.True(Drawn("25"));
			Assert.True(Drawn(ad_.itemData_[0].name_));
			Keys("key soft2", "wait 3");
		}

		// Opens the training list of group 0 from its panel (訓練する) and picks training row.
		private SubForm Training(int row)
		{
			SubForm panel = new SubForm(SubForm.TYPE_GROUPINFO);
			panel.value1_ = 0;
			Push(panel);
			Keys("key ok", "wait 3");
			SubForm tr = Top;
			Assert.Equal(41, tr.type_);
			for (int i = 0; i < row; i++)
			{
				Keys("key down", "wait 2");
			}
			Keys("key ok", "wait 2");
			return tr;
		}

		// Runs the training's animation to the result and confirms it.
		private void FinishTraining()
		{
			Keys("wait 130", "key ok", "wait 2");
		}

		[Fact]
		public void TrainingUsesStaminaAndMoneyAndRaisesTheStatusWithinItsCap()
		{
			Character d = ad_.characters_[MIKI];
			ad_.groups_[0].Emproy(d);
			long money = Money;
			int accel = d.status_[0];
			int stamina = d.stamina_;
			// 走り込み: 10万, 20 stamina, accel +3..4 (cap 100).
			Training(0);
			Assert.Equal(money - 10, Money);
			FinishTraining();
			Assert.Equal(stamina - 20, d.stamina_);
			Assert.InRange(d.status_[0] - accel, 3, 4);
			// At the cap nothing more is gained.
			d.status_[0] = 100;
			Keys("key ok", "wait 2");
			FinishTraining();
			Assert.Equal(100, d.status_[0]);
			// Not enough stamina: event 140, no money spent.
			d.stamina_ = 10;
			money = Money;
			Keys("key ok", "wait 3");
			Assert.True(ad_.CheckAlreadyEvent(140));
			Drain();
			Assert.Equal(money, Money);
			Assert.Equal(10, d.stamina_);
		}

		[Fact]
		public void APaidJobEarnsMoneyAndAuraAndBigBonusRaiseTheGain()
		{
			Character d = ad_.characters_[HAYATO];
			ad_.groups_[0].Emproy(d);
			long money = Money;
			int charm = d.status_[6];
			// アルバイト: +30万 once confirmed, charm +1..2.
			SubForm tr = Training(3);
			Assert.Equal(money, Money);
			FinishTraining();
			Assert.Equal(money + 30, Money);
			Assert.InRange(d.status_[6] - charm, 1, 2);
			// The aura (level 3) is spent: gain x2 and cap x1.5.
			d.auraLevel_ = 3;
			d.stamina_ = 100;
			int accel = d.status_[0];
			Keys("key up", "wait 2", "key up", "wait 2", "key up", "wait 2", "key ok", "wait 2");
			Assert.Equal(0, tr.select_);
			Assert.Equal(-1, d.auraLevel_);
			FinishTraining();
			Assert.InRange(d.status_[0] - accel, 6, 9);
			Assert.Equal(Character.AURATYPE_NONE, d.useAuraType_);
			// The big hint (save int 38 at 2) doubles the gains.
			ad_.save_.ints[38] = 2;
			accel = d.status_[0];
			Keys("key ok", "wait 2");
			FinishTraining();
			Assert.InRange(d.status_[0] - accel, 6, 8);
			Assert.Equal(0, ad_.save_.ints[39]);
		}

		[Fact]
		public void AMechanicLevelsUpForResearchData()
		{
			Character m = ad_.characters_[SUZUKI];
			ad_.groups_[0].Emproy(m);
			ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA] = 70;
			int[] before = (int[])m.status_.Clone();
			// ﾚﾍﾞﾙｱｯﾌﾟ → the mechanics → the card → the confirmation.
			StaffMenu(0);
			Assert.Equal(SubForm.TYPE_MEMBERLIST, Top.type_);
			Keys("key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_MEMBER, Top.type_);
			Keys("key ok", "wait 3", "key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_LEVELUP, Top.type_);
			Assert.Equal(20, ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA]);
			FinishTraining();
			Assert.Equal(2, m.level_);
			Assert.Equal(50 + 25, m.cost_);
			Assert.True(m.status_[8] > before[8]);
			Assert.Equal(before[0], m.status_[0]);
			// Level 2 costs 100: not enough data, nothing happens.
			Assert.Equal(SubForm.TYPE_MEMBER, Top.type_);
			Keys("key ok", "wait 3");
			Assert.Equal(1, Top.type_);
			Keys("key ok", "wait 3");
			Assert.Equal(2, m.level_);
			Assert.Equal(20, ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA]);
		}

		[Fact]
		public void AnEndingContractIsRenewedForTheFeeOrLetGo()
		{
			Character hayato = ad_.characters_[HAYATO];
			ad_.groups_[0].Emproy(hayato);
			hayato.contract_ = 1;
			MethodInfo newMonth = typeof(RoomForm).GetMethod("NewMonth", BindingFlags.NonPublic | BindingFlags.Instance);
			newMonth.Invoke(ad_.frmRoom_, new object[] { false });
			Drain();
			Assert.Equal(SubForm.TYPE_RECONTRACT, Top.type_);
			long money = Money;
			Keys("key ok", "wait 3");
			Yes();
			Drain();
			Assert.Equal(12, hayato.contract_);
			Assert.Equal(money - hayato.GetReContractCost(), Money);
			Assert.True(ad_.CheckAlreadyEvent(186));
			// A year later the next driver is let go instead.
			hayato.contract_ = 1;
			newMonth.Invoke(ad_.frmRoom_, new object[] { false });
			Drain();
			Keys("key right", "wait 2", "key ok", "wait 3");
			Yes();
			Drain();
			Assert.Equal(-1, ad_.groups_[0].driver_);
			Assert.Equal(-1, hayato.team_);
		}
	}
}

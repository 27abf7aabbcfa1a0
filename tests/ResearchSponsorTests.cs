using System;
using System.IO;
using System.Text;
using data;
using form;
using main;
using Xunit;

namespace Tests
{
	/// <summary>Research, sponsors and the information screens, from the room's menus on the bundled data.</summary>
	[Collection("game")]
	public class ResearchSponsorTests : IDisposable
	{
		// Main menu → 情報 (second from the bottom) → its sub menu.
		private static readonly string[] INFO = { "key soft1", "wait 3", "key up", "wait 1", "key up", "wait 1", "key ok", "wait 3" };
		private const int MECHANIC = 6;
		private const int DRIVER = 3;

		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "rstest_" + Guid.NewGuid().ToString("N"));
		private readonly Main game_;
		private readonly AppData ad_;

		// A new game in the room as the NEWGAME event leaves it: sponsors and laboratory open, 30 research data.
		public ResearchSponsorTests()
		{
			game_ = GameBoot.Start(dir_);
			Assert.True(GameBoot.RunUntil<TitleForm>(game_, 400));
			ad_ = AppData.GetInstance();
			ad_.NewGame(0, "テスト", 3);
			ad_.eventNum_[AppData.EVENT_NEWGAME] = 1;
			ad_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_SPONSOR | AppData.FLAG_LABORATORY;
			ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA] = 30;
			FormManager.GetInstance().ChangeCurrentForm(ad_.frmRoom_, false);
			Run("wait 2");
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		private void Run(params string[] commands)
		{
			GameBoot.Run(game_, commands);
		}

		private static SubForm Top()
		{
			return FormManager.GetInstance().GetTopForm() as SubForm;
		}

		private static int TopType()
		{
			return Top() == null ? -1 : Top().type_;
		}

		// Reads the talks and event messages on top (the room's own events come up too).
		private void CloseTalks()
		{
			for (int i = 0; i < 60 && (TopType() == 0 || TopType() == 8); i++)
			{
				Run("key ok", "wait 3");
			}
		}

		// The room's time runs (talks read) until done holds.
		private void RoomUntil(Func<bool> done)
		{
			for (int i = 0; i < 200 && !done(); i++)
			{
				Run("wait 5");
				CloseTalks();
			}
			Assert.True(done());
		}

		// The last frame's text, joined.
		private static string Screen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (bririlin.unity.ui.Graphics.DrawnText t in bririlin.unity.ui.Canvas.lastTexts_)
			{
				sb.Append(t.text);
			}
			return sb.ToString();
		}

		private void Hire(int chara)
		{
			ad_.groups_[0].Emproy(ad_.characters_[chara]);
			ad_.ResetRoomObjects(0);
		}

		// The month's end comes in the room's next frame.
		private void EndOfMonth(int month)
		{
			ad_.save_.ints[AppData.SAVEI_MONTH] = month;
			ad_.save_.ints[AppData.SAVEI_WEEK] = 3;
			ad_.save_.ints[AppData.SAVEI_TIME] = AppData.TIME_WEEK - AppData.FRAME_TIME;
			Run("wait 2");
		}

		[Fact]
		public void ResearchPaysItsDataAndTheGroupsWorkEndsInTheItemsScript()
		{
			Hire(MECHANIC);
			// 研究 (third in the main menu): items 0 (20 data) and 1 (30); item 0, then the group.
			Run("key soft1", "wait 3", "key down", "wait 1", "key down", "wait 1", "key ok", "wait 3");
			Assert.Equal(29, TopType());
			Assert.Equal(new[] { 0, 1 }, Top().list1_);
			Run("key ok", "wait 3");
			CloseTalks();
			Assert.Equal(SubForm.TYPE_RESEARCH_GROUP, TopType());
			Run("key ok", "wait 3");
			CloseTalks();
			Assert.Equal(-1, TopType());
			Assert.Equal(2, ad_.itemData_[0].state_);
			Assert.Equal(10, ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA]);
			Assert.Equal(game.Group.MECWORK_RESEARCH, ad_.groups_[0].mecWork_);
			Assert.Equal(0, ad_.groups_[0].mecResearch_);
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_START_RESEARCH]);

			// Item 1 needs 30: the list says so and nothing starts.
			Run("key soft1", "wait 3", "key down", "wait 1", "key down", "wait 1", "key ok", "wait 3");
			Assert.Equal(new[] { 1 }, Top().list1_);
			Run("key ok", "wait 3");
			Assert.Equal(1, TopType());
			Assert.Contains("研究データが不足しています", Screen());
			Run("key ok", "wait 3", "key soft2", "wait 3");
			Assert.Equal(1, ad_.itemData_[1].state_);
			Assert.Equal(10, ad_.save_.ints[AppData.SAVEI_RESEARCH_DATA]);

			// The work ends in the item's script: part 0 is found and shown.
			RoomUntil(() => TopType() == SubForm.TYPE_GETITEM);
			Assert.Equal("ターボ", Top().text_);
			Assert.Equal(2, ad_.partsData_[0].state_);
			Assert.Equal(game.Group.MECWORK_NOTHING, ad_.groups_[0].mecWork_);
		}

		[Fact]
		public void SponsorsAreSearchedAndContractedWithinTheSlotsAndCancelled()
		{
			// ｽﾎﾟﾝｻｰ, then 新しいｽﾎﾟﾝｻｰを探します: the three found sponsors are candidates.
			Run(INFO);
			Run("key ok", "wait 3");
			CloseTalks();
			Assert.Equal(26, TopType());
			Run("key down", "wait 1", "key ok", "wait 3");
			CloseTalks();
			Assert.Equal(27, TopType());
			Assert.Equal(new[] { 0, 1, 2 }, Top().list1_);
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_SPONSOR_SEARCH]);
			Run("key ok", "wait 3", "key ok", "wait 3");
			CloseTalks();
			Run("key ok", "wait 3");
			CloseTalks();
			Assert.Equal(new[] { 1, 2 }, Top().list1_);
			Run("key ok", "wait 3", "key ok", "wait 3");
			CloseTalks();
			Assert.Equal(26, TopType());
			Assert.Equal(2, ad_.sponsors_.Size());
			Assert.Equal(new[] { 2, 2 }, new[] { ad_.sponsorData_[0].state_, ad_.sponsorData_[1].state_ });
			Assert.Equal(2, ad_.eventNum_[AppData.EVENT_SPONSOR_CONTRACT]);

			// A third with both slots (save_.ints[34]) taken: event 118 and no contract.
			Run("key ok", "wait 3");
			CloseTalks();
			Run("key ok", "wait 3");
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_SPONSOR_FULL]);
			Assert.Equal(2, ad_.sponsors_.Size());
			Assert.Equal(1, ad_.sponsorData_[2].state_);
			CloseTalks();
			Run("key soft2", "wait 3");
			CloseTalks();

			// 現在のｽﾎﾟﾝｻｰ: cancelling the first leaves one and makes it a candidate again.
			Run("key up", "wait 1", "key ok", "wait 3");
			Assert.Equal(28, TopType());
			Run("key ok", "wait 3", "key ok", "wait 3");
			CloseTalks();
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_SPONSOR_CANCEL]);
			Assert.Equal(1, ad_.sponsors_.Size());
			Assert.Equal(1, ad_.sponsorData_[0].state_);

			// Leaving with a contract tells of the first one; with no candidate the search says so.
			Run("key soft2", "wait 3");
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_FIRST_SPONSOR_CONTRACT]);
			CloseTalks();
			ad_.sponsorData_[0].state_ = 0;
			ad_.sponsorData_[2].state_ = 0;
			Run(INFO);
			Run("key ok", "wait 3", "key down", "wait 1", "key ok", "wait 3");
			Assert.Equal(1, ad_.eventNum_[AppData.EVENT_SPONSOR_SEARCH_NOTHING]);
			CloseTalks();
			Assert.Equal(26, TopType());
		}

		[Fact]
		public void HalfYearPayTurnsAttentionIntoSatisfactionAndAFullSponsorIntroducesAnother()
		{
			ad_.SponsorContract(ad_.sponsorData_[0]);
			ad_.SponsorContract(ad_.sponsorData_[1]);
			ad_.sponsorData_[0].attention_ = 200;
			ad_.sponsorData_[1].attention_ = 700;
			long money = ad_.save_.lngs[AppData.SAVEL_MONEY];
			// The sixth month's end: the pay screen shows base pay and bonus per sponsor.
			EndOfMonth(5);
			CloseTalks();
			Assert.Equal(SubForm.TYPE_SPONSOR_PAY, TopType());
			Assert.Equal(300 + 400, Top().value3_);
			for (int i = 0; i < 20 && ad_.save_.lngs[AppData.SAVEL_MONEY] == money; i++)
			{
				Run("wait 10", "key ok", "wait 1");
			}
			Assert.Equal(700, ad_.recordReports_[AppData.REPORTTERM_MONTH][AppData.REPORTTYPE_IN][AppData.REPORT_SPONSOR]);
			Assert.Equal(1, Top().page_);
			for (int i = 0; i < 20 && TopType() == SubForm.TYPE_SPONSOR_PAY; i++)
			{
				Run("wait 10", "key ok", "wait 1");
			}
			Assert.Equal(new[] { 200, 600 }, new[] { ad_.sponsorData_[0].satisfaction_, ad_.sponsorData_[1].satisfaction_ });
			Assert.Equal(new[] { 0, 0 }, new[] { ad_.sponsorData_[0].attention_, ad_.sponsorData_[1].attention_ });
			Assert.Equal(new[] { false, true }, new[] { ad_.sponsorData_[0].bonusGet_, ad_.sponsorData_[1].bonusGet_ });
			Assert.Equal(300, ad_.sponsorData_[1].GetBonusPay());

			// Sponsor 1's bonus script introduces the two unknown sponsors hoping for least: 5 and 3.
			RoomUntil(() => TopType() == SubForm.TYPE_SPONSOR_INTRODUCTION);
			Assert.Equal(new[] { 5, 3 }, Top().list1_);
			Run("key right", "wait 3", "key ok", "wait 3", "key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_GETITEM, TopType());
			Assert.Equal(new[] { 0, 1 }, new[] { ad_.sponsorData_[5].state_, ad_.sponsorData_[3].state_ });
		}

		[Fact]
		public void AFullSponsorsFeeRisesAtTheHalfYearPayAndTheDriverCountsTheSponsor()
		{
			Hire(DRIVER);
			ad_.SponsorContract(ad_.sponsorData_[0]);
			Assert.Equal(1, ad_.characters_[DRIVER].sponsorPoint_);
			ad_.sponsorData_[0].satisfaction_ = ad_.sponsorData_[0].GetMaxSatisfaction();
			EndOfMonth(5);
			CloseTalks();
			Assert.Equal(SubForm.TYPE_SPONSOR_PAY, TopType());
			// Base pay 300 raised 10%, and the full bonus 200.
			Assert.Equal(1, ad_.sponsorData_[0].feeUpCount_);
			Assert.Equal(330 + 200, Top().value3_);
		}

		[Fact]
		public void TheReportTeamInfoAndMemberListShowTheTeam()
		{
			// With nobody yet, team info and the member list open, and ok on the empty list does nothing.
			Run(INFO);
			Run("key up", "wait 1", "key ok", "wait 3");
			Assert.Equal(22, TopType());
			Assert.Contains("総勢0月給0万", Screen());
			Run("key soft2", "wait 3");
			CloseTalks();
			Run(INFO);
			Run("key down", "wait 1", "key ok", "wait 3", "key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_MEMBERLIST, TopType());
			Run("key soft2", "wait 3");
			CloseTalks();

			// Two month ends with a mechanic (50 a month): the month shows one wage, the year both.
			Hire(MECHANIC);
			Hire(DRIVER);
			EndOfMonth(0);
			CloseTalks();
			EndOfMonth(1);
			CloseTalks();
			Run(INFO);
			Run("key down", "wait 1", "key down", "wait 1", "key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_REPORT, TopType());
			Assert.Contains("収支報告(月間) 1/2", Screen());
			Assert.Contains("ﾒｶﾆｯｸ0万50万", Screen());
			Run("key right", "wait 3");
			Assert.Contains("収支報告(年間) 2/2", Screen());
			Assert.Contains("ﾒｶﾆｯｸ0万100万", Screen());
			Run("key soft2", "wait 3");
			CloseTalks();

			Run(INFO);
			Run("key up", "wait 1", "key ok", "wait 3");
			Assert.Contains("総勢2月給50万", Screen());
			Run("key soft2", "wait 3");
			CloseTalks();
			// The member list of all groups: the driver, then the mechanic; ok opens the card.
			Run(INFO);
			Run("key down", "wait 1", "key ok", "wait 3");
			Assert.Equal(new[] { DRIVER, MECHANIC }, Top().list1_);
			Run("key down", "wait 1", "key ok", "wait 3");
			Assert.Equal(SubForm.TYPE_MEMBER, TopType());
			Assert.Equal(1, Top().page_);
		}
	}
}

using bririlin.unity.io;
using bririlin.unity.ui;
using java.util;
using main;

namespace form
{
	/// <summary>
	/// The main screen of a running game: the team's room with a bay per group (driver, mechanics
	/// and the group's car), the garage stands with the other cars, the secretary at her desk, and
	/// the bars with the team name, the calendar and the money. The left soft key opens the main
	/// menu; touching a group, a car, an empty stand or a member opens its screen, and left/right
	/// with the select key pick and open a group. Time passes here (UpdateTime).
	/// </summary>
	public class RoomForm : MyFormBase
	{
		// Touch kind of the room's figures; the low 16 bits are TOUCH_* << 8 | index.
		private const int TOUCH_KIND = 0x200000;
		private const int TOUCH_GROUP = 0;
		// garage slot
		private const int TOUCH_CAR = 1;
		// character
		private const int TOUCH_MEMBER = 2;
		// empty garage slot
		private const int TOUCH_STAND = 3;

		// DoJa key code of the left soft key, for the menu button.
		private const int KEYCODE_SOFT1 = 21;

		private const int BAR_TOP = 30;
		private const int BAR_BOTTOM = 216;
		private const int BAY_TOP = 34;
		private const int BAY_WIDTH = 114;
		private const int BAY_HEIGHT = 100;
		private const int STAND_TOP = 142;
		private const int STAND_WIDTH = 44;

		/// <summary>The group the select key opens.</summary>
		private int cursor_;

		/// <summary>The figure touched this frame (TOUCH_* << 8 | index), -1 none.</summary>
		private int touch_ = -1;

		public RoomForm()
			: base(AppData.FORMID_ROOM)
		{
		}

		/// <summary>Left edge of group group's bay.</summary>
		public static int GetBayLeft(int group)
		{
			return 4 + group * 118;
		}

		/// <summary>Left edge of garage slot slot's stand.</summary>
		public static int GetStandLeft(int slot)
		{
			return 4 + slot * 48;
		}

		/// <summary>
		/// Shows the room of the game in save_, from a new game, a load or the end of a race: the
		/// room pack (reloaded if another screen freed it), the figures and their images, the
		/// music. A new game starts with the NEWGAME event (100). A new game that failed to start
		/// (no save_) goes back to the title.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			canvas_.DecideKeyState();
			if (apdat_.save_ == null)
			{
				formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
				return formMan_.Push(SubForm.MakeDialog("ゲーム開始に失敗しました"));
			}
			if (apdat_.resRoom_ == null || apdat_.resRoom_.seb.Length == 0)
			{
				apdat_.resRoom_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resRoom_.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, AppData.RSRES_ROOM), 3);
			}
			SetSoftLabel(AppData.softLabels_[8], AppData.softLabels_[0], null, null);
			for (int i = 0; i < apdat_.groups_.Length; i++)
			{
				apdat_.ResetRoomObjects(i);
			}
			Vector keep = new Vector();
			apdat_.AddRoomDefaultResource(keep);
			for (int i = 0; i < apdat_.allHumans_.Size(); i++)
			{
				keep.AddElement(apdat_.allHumans_.ElementAt(i));
			}
			apdat_.UpdateResource(keep);
			canvas_.SetLinearFilterEnable(apdat_.save_.ints[AppData.SAVEI_QUALITY] == 1);
			apdat_.PlayBgm(AppData.RESSOUND_SND_MAIN1);
			cursor_ = 0;
			touch_ = -1;
			if (!apdat_.CheckAlreadyEvent(AppData.EVENT_NEWGAME))
			{
				apdat_.ExecEvent(AppData.EVENT_NEWGAME);
			}
			return true;
		}

		public override bool Update()
		{
			base.Update();
			if (apdat_.frmRace_.CheckRaceStart())
			{
				return true;
			}
			UpdateFukidashi();
			int touch = touch_;
			touch_ = -1;
			if (apdat_.IsPushSoftLabel(8))
			{
				return Push(new SubForm(2, 4, BAY_TOP));
			}
			if (bririlin.common.cfg.Config.DEBUG && canvas_.CheckKeyPulse(2048))
			{
				return Push(new DebugForm());
			}
			int n = apdat_.groups_.Length;
			if (canvas_.CheckKeyRepeat(Key.LEFT))
			{
				cursor_ = (cursor_ - 1 + n) % n;
			}
			if (canvas_.CheckKeyRepeat(Key.RIGHT))
			{
				cursor_ = (cursor_ + 1) % n;
			}
			if (canvas_.CheckKeyPulse(Key.OK))
			{
				return Open(touch == -1 ? TOUCH_GROUP << 8 | cursor_ % n : touch);
			}
			UpdateTime();
			return true;
		}

		/// <summary>
		/// Opens the screen of a figure: a group's panel, a member's menu, or for a car or an empty
		/// stand the machine menu (new car into that stand or the first free one, the garage).
		/// </summary>
		private bool Open(int touch)
		{
			int kind = touch >> 8;
			int index = touch & 0xFF;
			SubForm sf;
			if (kind == TOUCH_GROUP)
			{
				sf = new SubForm(SubForm.TYPE_GROUPINFO);
				sf.value1_ = index;
			}
			else if (kind == TOUCH_MEMBER)
			{
				game.Human h = apdat_.SearchHuman(index);
				sf = new SubForm(SubForm.TYPE_MEMBER_MENU, (int)h.x_, (int)h.y_ - 40);
				sf.value1_ = index;
			}
			else
			{
				int slot = index;
				if (kind == TOUCH_CAR)
				{
					slot = -1;
					for (int i = apdat_.garage_.Length - 1; i >= 0; i--)
					{
						if (apdat_.garage_[i] == null)
						{
							slot = i;
						}
					}
				}
				sf = new SubForm(SubForm.TYPE_MACINE_MENU, GetStandLeft(index), STAND_TOP - 40);
				sf.garage_ = slot;
				sf.AddMenu(22, slot == -1 ? 0 : 1);
				sf.AddMenu(26, 1);
			}
			return Push(sf);
		}

		/// <summary>
		/// Steps the members' speech balloons: a balloon asked for (fukidashiNo_) shows after its
		/// wait for its time; while shown, fukidashiWait_ counts the frames since it appeared.
		/// </summary>
		private void UpdateFukidashi()
		{
			for (int i = 0; i < apdat_.allHumans_.Size(); i++)
			{
				game.Human h = (game.Human)apdat_.allHumans_.ElementAt(i);
				if (h.fukidashiNo_ != -1)
				{
					if (h.fukidashiWait_ > 0)
					{
						h.fukidashiWait_--;
						continue;
					}
					h.drawFukidashiNo_ = h.fukidashiNo_;
					h.fukidashiNo_ = -1;
				}
				else if (h.drawFukidashiNo_ != -1 && ++h.fukidashiWait_ >= h.fukidashiTime_)
				{
					h.drawFukidashiNo_ = -1;
					h.fukidashiWait_ = 0;
				}
			}
		}

		/// <summary>A touched figure: remembered for this frame's Update, which the select key the touch presses opens.</summary>
		public override void SetTouchValue(int type, int value)
		{
			if ((type & 0xFFFF0000) == TOUCH_KIND)
			{
				touch_ = type & 0xFFFF;
				return;
			}
			base.SetTouchValue(type, value);
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			if (apdat_.save_ == null)
			{
				return;
			}
			int loop = formMan_.loopCounter_;
			// Wall and floor.
			g.SetColor(Graphics.GetColorOfRGB(236, 228, 206));
			g.FillRect(0, 0, 240, 240);
			g.SetColor(Graphics.GetColorOfRGB(196, 200, 204));
			g.FillRect(0, BAY_TOP + 60, 240, BAR_BOTTOM - BAY_TOP - 60);
			// The bays: name, work progress, the cursor, the bay's touch area.
			for (int i = 0; i < apdat_.groups_.Length; i++)
			{
				game.Group group = apdat_.groups_[i];
				int left = GetBayLeft(i);
				g.SetColor(Graphics.GetColorOfRGB(120, 120, 128));
				g.DrawRect(left, BAY_TOP, BAY_WIDTH, BAY_HEIGHT);
				apdat_.resRoom_.DrawSeb(g, left + 2, BAY_TOP + 2, AppData.RESROOM_SEB_GROUPNUMBER, i);
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(group.driver_ == -1 ? group.GetName() : group.GetName() + " - " + apdat_.characters_[group.driver_].name_, left + 4, BAY_TOP + 2);
				if (group.mecWork_ != game.Group.MECWORK_NOTHING && group.mecMaxTime_ > 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(240, 84, 85));
					g.FillRect(left + 4, BAY_TOP + BAY_HEIGHT - 5, (BAY_WIDTH - 8) * AppData.ClampMax(group.mecTime_, group.mecMaxTime_) / group.mecMaxTime_, 3);
				}
				if (i == cursor_ && Active())
				{
					apdat_.resRoom_.DrawSeb(g, left + BAY_WIDTH / 2, BAY_TOP, AppData.RESROOM_SEB_GROUP_CURSOR, loop / 5 % apdat_.resRoom_.seb[AppData.RESROOM_SEB_GROUP_CURSOR].GetMaxFrame());
					g.SetColor(Graphics.GetColorOfRGB(240, 84, 85));
					g.DrawRect(left - 1, BAY_TOP - 1, BAY_WIDTH + 2, BAY_HEIGHT + 2);
				}
				surface.GameView.AddTouch(g, 3, left, BAY_TOP, BAY_WIDTH, BAY_HEIGHT, TOUCH_KIND | TOUCH_GROUP << 8 | i);
			}
			// The garage stands; an empty one is touched for a new car.
			for (int i = 0; i < apdat_.garage_.Length; i++)
			{
				int left = GetStandLeft(i);
				apdat_.resRoom_.DrawSeb(g, left + STAND_WIDTH / 2, 190, AppData.RESROOM_SEB_STAND, 0);
				g.SetColor(Graphics.GetColorOfRGB(120, 120, 128));
				g.DrawRect(left, STAND_TOP, STAND_WIDTH, BAR_BOTTOM - 4 - STAND_TOP);
				if (apdat_.garage_[i] == null)
				{
					g.DrawString("空き", left + STAND_WIDTH / 2, STAND_TOP + 20, 2);
					surface.GameView.AddTouch(g, 3, left, STAND_TOP, STAND_WIDTH, BAR_BOTTOM - 4 - STAND_TOP, TOUCH_KIND | TOUCH_STAND << 8 | i);
				}
			}
			// The secretary at her desk.
			apdat_.DrawHuman(g, 216, 200, AppData.RESBODY_DESK, apdat_.GetBodyFrame(AppData.RESBODY_DESK, loop), AppData.CHARA_MINAKO);
			// The figures, back to front, each its own touch area over the bay's.
			for (int i = 0; i < apdat_.objects_.Size(); i++)
			{
				int[] o = (int[])apdat_.objects_.ElementAt(i);
				int x = o[AppData.GOBJP_X];
				int y = o[AppData.GOBJP_Y];
				if (o[AppData.GOBJP_TYPE] == AppData.GOBJTYPE_HUMAN)
				{
					apdat_.DrawHuman(g, x, y, o[AppData.GOBJP_SEB], apdat_.GetBodyFrame(o[AppData.GOBJP_SEB], loop), apdat_.SearchHuman(o[AppData.GOBJP_ID]));
					surface.GameView.AddTouch(g, 3, x - 10, y - 36, 20, 38, TOUCH_KIND | TOUCH_MEMBER << 8 | o[AppData.GOBJP_ID]);
				}
				else
				{
					game.Car car = apdat_.garage_[o[AppData.GOBJP_ID]];
					apdat_.DrawCar(g, x, y, car.GetData(), o[AppData.GOBJP_FRAME], car.color_, -1, loop, car.GetTire());
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(car.name_, x, y + 2, 2);
					surface.GameView.AddTouch(g, 3, x - 24, y - 24, 48, 32, TOUCH_KIND | TOUCH_CAR << 8 | o[AppData.GOBJP_ID]);
				}
			}
			for (int i = 0; i < apdat_.allHumans_.Size(); i++)
			{
				game.Human h = (game.Human)apdat_.allHumans_.ElementAt(i);
				if (h.drawFukidashiNo_ != -1)
				{
					apdat_.DrawFukidashi(g, (int)h.x_, (int)h.y_ - 52, h.drawFukidashiNo_, h.fukidashiWait_, h.fukidashiArg_);
				}
			}
			// Top bar: team name, calendar, money; bottom bar: the menu button.
			g.SetColor(Graphics.GetColorOfRGB(60, 60, 72));
			g.FillRect(0, 0, 240, BAR_TOP);
			g.FillRect(0, BAR_BOTTOM, 240, 240 - BAR_BOTTOM);
			apdat_.resRoom_.DrawSeb(g, 0, 0, AppData.RESROOM_SEB_TOP_BAR, 0);
			apdat_.resRoom_.DrawSeb(g, 0, BAR_BOTTOM, AppData.RESROOM_SEB_BOTTOM_BAR, 0);
			apdat_.resRoom_.DrawSeb(g, 4, 16, AppData.RESROOM_SEB_CALENDER, 0);
			apdat_.resRoom_.DrawSeb(g, 130, 16, AppData.RESROOM_SEB_GOLD, 0);
			int[] date = apdat_.save_.ints;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(apdat_.save_.strs[0], 4, 1);
			g.DrawString(LT("<0>年<1>月<2>週", (date[0] + 1) + "\t" + (date[1] + 1) + "\t" + (date[2] + 1)), 4, 15);
			g.DrawString(YEN("万円", apdat_.save_.lngs[0]), 236, 15, 4);
			g.DrawString(AppData.softLabels_[8], 4, BAR_BOTTOM + 5);
			surface.GameView.AddTouch(g, 1, 0, BAR_BOTTOM, 80, 240 - BAR_BOTTOM, KEYCODE_SOFT1);
			DrawTime(g);
		}

		/// <summary>
		/// Shows the programme of the entered races (entry menu 予定): the circuits still to run of
		/// the grand prix and of the single race entered, one page each.
		/// </summary>
		public void ProgramMode()
		{
			for (int t = AppData.SAVEI_ENTRY_GRANDPRIX; t >= AppData.SAVEI_ENTRY_GRASSRACE; t--)
			{
				int entry = apdat_.save_.ints[t];
				if (entry == -1)
				{
					continue;
				}
				data.EntryData ed = apdat_.entryData_[entry];
				SubForm sf = new SubForm(19);
				sf.arg1_ = entry;
				sf.list1_ = new int[ed.circuits_.Length - ed.nextCircuit_];
				for (int i = 0; i < sf.list1_.Length; i++)
				{
					sf.list1_[i] = ed.nextCircuit_ + i;
				}
				formMan_.Push(sf);
			}
		}

		// ---- time ----

		/// <summary>The promotion question pushed by script 19/3; its answer is read here.</summary>
		public SubForm promotion_;

		// The top form when UpdateTime began: a form opened since makes the room wait.
		private bririlin.unity.form.FormBase timeTop_;

		// A new month autosaves once its screens are answered and the room is the top form again.
		private bool autoSave_;

		/// <summary>
		/// Keeps the game going after the ending (script 19/4, event 106): the clock runs again and
		/// the ending does not come back (save_.ints[SAVEI_ENDING] 3).
		/// </summary>
		public void ExtensionMode()
		{
			apdat_.save_.ints[AppData.SAVEI_ENDING] = 3;
		}

		/// <summary>
		/// Time passes while the room is the top form: a new month's autosave, the popups and
		/// effects, the promotion answer, the ending (SAVEI_ENDING 1: event 101 was seen, the score
		/// screen 14 opens; 2: the game is over and the clock stands until ExtensionMode), then 1 +
		/// the game speed (SAVEI_GAME_SPEED) steps of FRAME_TIME seconds, then the timed scripts. Whatever opens a form ends the frame;
		/// the rest goes on once the room is the top form again.
		/// </summary>
		private void UpdateTime()
		{
			timeTop_ = formMan_.GetTopForm();
			apdat_.UpdatePopupMessage();
			apdat_.UpdateEffect();
			int[] ints = apdat_.save_.ints;
			if (autoSave_)
			{
				autoSave_ = false;
				apdat_.SaveGame(true);
			}
			if (promotion_ != null && formMan_.GetFormIndex(promotion_) < 0)
			{
				// Yes: the next category's start event (190, 192) and a larger room; no: event 194.
				ints[AppData.SAVEI_TALK_CHARA] = AppData.CHARA_MINAKO;
				if (promotion_.result_ == 0)
				{
					ints[AppData.SAVEI_CATEGORY_RANK]++;
					if (ints[AppData.SAVEI_ROOM] < apdat_.GetRoomLevelMax())
					{
						apdat_.RoomLevelUp();
					}
					apdat_.ExecEvent(AppData.EVENT_PROMOTION1_START + (ints[AppData.SAVEI_CATEGORY_RANK] - 1) * 2);
				}
				else
				{
					apdat_.ExecEvent(AppData.EVENT_PROMOTION_CANCEL);
				}
				promotion_ = null;
				if (TimeBusy())
				{
					return;
				}
			}
			if (ints[AppData.SAVEI_ENDING] == 1)
			{
				ints[AppData.SAVEI_ENDING] = 2;
				apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] = 1;
				apdat_.SaveSystem();
				apdat_.Push(new SubForm(14));
				return;
			}
			if (ints[AppData.SAVEI_ENDING] == 2)
			{
				return;
			}
			for (int i = 0; i <= ints[AppData.SAVEI_GAME_SPEED]; i++)
			{
				TimeStep();
				if (TimeBusy())
				{
					return;
				}
			}
			CheckScripts();
		}

		private bool TimeBusy()
		{
			return formMan_.GetTopForm() != timeTop_;
		}

		/// <summary>
		/// One step of FRAME_TIME seconds: the groups' work, the heal waits, the delayed scripts, and
		/// the calendar: a week is TIME_WEEK seconds of seven days, a month four weeks, a year twelve
		/// months.
		/// </summary>
		private void TimeStep()
		{
			int[] ints = apdat_.save_.ints;
			int day = ints[AppData.SAVEI_TIME] * 7 / AppData.TIME_WEEK;
			ints[AppData.SAVEI_TIME] += AppData.FRAME_TIME;
			for (int i = 0; i < apdat_.groups_.Length; i++)
			{
				UpdateWork(i);
			}
			UpdateHeal();
			UpdateDelayEvents();
			bool week = ints[AppData.SAVEI_TIME] >= AppData.TIME_WEEK;
			if (week)
			{
				ints[AppData.SAVEI_TIME] -= AppData.TIME_WEEK;
				bool month = ++ints[AppData.SAVEI_WEEK] >= 4;
				if (month)
				{
					ints[AppData.SAVEI_WEEK] = 0;
					ints[AppData.SAVEI_PROGRESS_MONTH]++;
				}
				bool year = month && ++ints[AppData.SAVEI_MONTH] >= 12;
				if (year)
				{
					ints[AppData.SAVEI_MONTH] = 0;
					ints[AppData.SAVEI_YEAR]++;
				}
				NewWeek();
				if (month)
				{
					NewMonth(year);
				}
				if (year && ints[AppData.SAVEI_YEAR] >= AppData.ENDING_YEAR && ints[AppData.SAVEI_ENDING] == 0)
				{
					ints[AppData.SAVEI_ENDING] = 1;
					apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = AppData.CHARA_MINAKO;
					apdat_.ExecEvent(AppData.EVENT_ED_START);
				}
			}
			if (week || ints[AppData.SAVEI_TIME] * 7 / AppData.TIME_WEEK != day)
			{
				apdat_.checkScriptIndex_[AppData.TIMING_DAY] = 0;
				apdat_.frmRace_.CheckRaceDay();
			}
		}

		/// <summary>
		/// A new week: the week's scripts, races listed after appearWeeksWait_, and the hiring market:
		/// a laid-off person comes back after layoffWait_ weeks, the others count their weeks on it
		/// (offerWeek_).
		/// </summary>
		private void NewWeek()
		{
			apdat_.checkScriptIndex_[AppData.TIMING_WEEK] = 0;
			for (int i = 0; i < apdat_.entryData_.Length; i++)
			{
				data.EntryData ed = apdat_.entryData_[i];
				if (ed != null && ed.state_ != 0 && ed.appearWeeksWait_ > 0)
				{
					ed.appearWeeksWait_--;
				}
			}
			for (int i = 0; i < apdat_.characters_.Length; i++)
			{
				data.Character c = apdat_.characters_[i];
				if (c == null || c.state_ == 0 || c.team_ != -1)
				{
					continue;
				}
				if (c.layoffWait_ > 0)
				{
					if (--c.layoffWait_ == 0)
					{
						c.offerWeek_ = 0;
					}
				}
				else if (c.offerWeek_ >= 0)
				{
					c.offerWeek_++;
				}
			}
		}

		/// <summary>
		/// A new month (and year): the month's (and year's) report starts empty, the month's and
		/// each third month the quarter's scripts, the mechanics' wages (REPORT_MECHANIC), the
		/// drivers' contracts count down and at 0 ask for renewal (event 187, TYPE_RECONTRACT),
		/// every half year the sponsors pay (event 160, TYPE_SPONSOR_PAY; a full one's fee rises
		/// first); the autosave follows once these are answered.
		/// </summary>
		private void NewMonth(bool year)
		{
			AppData ad = apdat_;
			int[] ints = ad.save_.ints;
			for (int term = AppData.REPORTTERM_MONTH; term <= (year ? AppData.REPORTTERM_YEAR : AppData.REPORTTERM_MONTH); term++)
			{
				for (int type = 0; type < AppData.REPORTTYPE_END; type++)
				{
					System.Array.Clear(ad.recordReports_[term][type]);
				}
			}
			ad.checkScriptIndex_[AppData.TIMING_MONTH] = 0;
			if (ints[AppData.SAVEI_MONTH] % 3 == 0)
			{
				ad.checkScriptIndex_[AppData.TIMING_3MONTH] = 0;
			}
			for (int i = 0; i < ad.groups_.Length; i++)
			{
				int wage = ad.groups_[i].GetMechanicCost();
				ad.SubMoney(wage);
				ad.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_MECHANIC, wage);
			}
			for (int i = 0; i < ad.characters_.Length; i++)
			{
				data.Character c = ad.characters_[i];
				if (c == null || c.team_ != 0 || !c.Check(data.Character.FLAG_DRIVER) || c.contract_ <= 0 || c.GetGroup() == -1)
				{
					continue;
				}
				if (--c.contract_ == 0)
				{
					ints[AppData.SAVEI_TALK_CHARA] = c.id_;
					ad.ExecEvent(AppData.EVENT_RECONTRACT, c.name_);
					SubForm sf = new SubForm(SubForm.TYPE_RECONTRACT);
					sf.list1_ = new int[] { c.id_ };
					ad.Push(sf);
				}
			}
			if (ints[AppData.SAVEI_MONTH] % 6 == 0 && ad.sponsors_.Size() > 0)
			{
				// A sponsor at full satisfaction raises its fee a step, up to feeUpCountMax_.
				for (int i = 0; i < ad.sponsors_.Size(); i++)
				{
					data.SponsorData sd = ad.sponsorData_[((java.lang.JInteger)ad.sponsors_.ElementAt(i)).IntValue()];
					if (sd.satisfaction_ >= sd.GetMaxSatisfaction())
					{
						sd.feeUpCount_ = AppData.ClampMax(sd.feeUpCount_ + 1, sd.feeUpCountMax_);
					}
				}
				ints[AppData.SAVEI_TALK_CHARA] = AppData.CHARA_MINAKO;
				ad.ExecEvent(AppData.EVENT_SPONSOR_PAY);
				SubForm pay = new SubForm(SubForm.TYPE_SPONSOR_PAY);
				// January pays the second half of the year just ended.
				pay.arg1_ = ints[AppData.SAVEI_MONTH] == 0 ? 1 : 0;
				ad.Push(pay);
			}
			autoSave_ = true;
		}

		/// <summary>Every REPAIR_INTERVAL steps the team's staff get 1 stamina and the idle garage cars 1 durability back.</summary>
		private void UpdateHeal()
		{
			int[] ints = apdat_.save_.ints;
			if (++ints[AppData.SAVEI_STAMINA_HEAL_WAIT] >= game.Group.REPAIR_INTERVAL)
			{
				ints[AppData.SAVEI_STAMINA_HEAL_WAIT] = 0;
				for (int i = 0; i < apdat_.characters_.Length; i++)
				{
					data.Character c = apdat_.characters_[i];
					if (c != null && c.team_ == 0)
					{
						c.stamina_ = AppData.ClampMax(c.stamina_ + 1, c.status_[data.Character.STATUS_STAMINA]);
					}
				}
			}
			if (++ints[AppData.SAVEI_DURABILITY_HEAL_WAIT] >= game.Group.REPAIR_INTERVAL)
			{
				ints[AppData.SAVEI_DURABILITY_HEAL_WAIT] = 0;
				for (int i = 0; i < apdat_.garage_.Length; i++)
				{
					game.Car car = apdat_.garage_[i];
					if (car != null && car.state_ == 0)
					{
						car.durability_ = AppData.ClampMax(car.durability_ + 1, car.GetStatus(3));
					}
				}
			}
		}

		/// <summary>
		/// The delayed scripts (script command 5, AddDelayScript): each waits wait_ steps (and then
		/// its hour hour_ unless -1), then the rest of its script runs from line_ with its speaker
		/// and arguments.
		/// </summary>
		private void UpdateDelayEvents()
		{
			Vector list = apdat_.delayEvents_;
			Vector due = new Vector();
			for (int i = 0; i < list.Size(); i++)
			{
				game.DelayEvent d = (game.DelayEvent)list.ElementAt(i);
				if (d.wait_ > 0)
				{
					d.wait_--;
				}
				else if (d.hour_ == -1 || apdat_.save_.ints[AppData.SAVEI_TIME] / AppData.TIME_HOUR == d.hour_)
				{
					list.RemoveElementAt(i--);
					due.AddElement(d);
				}
			}
			for (int i = 0; i < due.Size(); i++)
			{
				game.DelayEvent d = (game.DelayEvent)due.ElementAt(i);
				apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = d.rideChara_;
				apdat_.ExecuteScript(apdat_.GetDelayScript(d.delayId_), true, d.args_, d.argi_, d.line_);
			}
		}

		/// <summary>
		/// Goes on through the checkScriptData_ buckets: the frame's every frame, the others from
		/// where NewDay/NewWeek/NewMonth restarted them; stops at a record that opened a form.
		/// </summary>
		private void CheckScripts()
		{
			AppData ad = apdat_;
			if (ad.checkScriptIndex_[AppData.TIMING_FRAME] >= ad.checkScriptData_[AppData.TIMING_FRAME].Length)
			{
				ad.checkScriptIndex_[AppData.TIMING_FRAME] = 0;
			}
			for (int b = AppData.TIMING_FRAME; b < AppData.TIMING_END; b++)
			{
				data.BaseData[] list = ad.checkScriptData_[b];
				while (ad.checkScriptIndex_[b] < list.Length)
				{
					CheckScript(list[ad.checkScriptIndex_[b]++]);
					if (TimeBusy())
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// A timed record whose terms hold: an event runs (its terms keep it from repeating); any
		/// other record not yet appeared (state 0) runs its script (a character's or training's
		/// execs, an entry's or sponsor's finds; an item's execs are its research result) and is
		/// found.
		/// </summary>
		private void CheckScript(data.BaseData d)
		{
			AppData ad = apdat_;
			if (d is data.EventData)
			{
				if (ad.CheckTermScript(d.termsScript_))
				{
					ad.save_.ints[AppData.SAVEI_TALK_CHARA] = AppData.CHARA_MINAKO;
					ad.ExecEvent(d.id_);
				}
				return;
			}
			if (d.state_ != 0 || !ad.CheckTermScript(d.termsScript_))
			{
				return;
			}
			int[][] script = null;
			int talk = AppData.CHARA_MINAKO;
			string args = d.name_;
			if (d is data.Character)
			{
				script = ((data.Character)d).execsScript_;
				talk = d.id_;
			}
			else if (d is data.TrainingData)
			{
				script = ((data.TrainingData)d).execsScript_;
			}
			else if (d is data.EntryData)
			{
				script = ((data.EntryData)d).findsScript_;
			}
			else if (d is data.SponsorData)
			{
				script = ((data.SponsorData)d).findsScript_;
				talk = ((data.SponsorData)d).character_;
				args = d.name_ + "\t" + ((data.SponsorData)d).post_;
			}
			ad.save_.ints[AppData.SAVEI_TALK_CHARA] = talk;
			ad.ExecuteScript(script, true, args, null, 0);
			d.Find();
		}

		/// <summary>
		/// One step of group gi's work (Group.SetMechanicWork): development counts steps to
		/// mecMaxTime_ and runs its developTask_ steps as their frames come, halfway the
		/// development comment (events 167-169); research and tuning add GetPrgTime per step; a
		/// repair gives durability every REPAIR_INTERVAL steps until the car is whole. Every
		/// REPAIR_INTERVAL steps of work the members gain experience (UpdateExp). At the end the
		/// result opens.
		/// </summary>
		private void UpdateWork(int gi)
		{
			AppData ad = apdat_;
			game.Group g = ad.groups_[gi];
			int work = g.mecWork_;
			if (work == game.Group.MECWORK_NOTHING)
			{
				return;
			}
			if (++g.mecFrame_ % game.Group.REPAIR_INTERVAL == 0)
			{
				g.UpdateExp();
			}
			if (work == game.Group.MECWORK_REPAIR)
			{
				UpdateRepair(g);
				return;
			}
			if (work == game.Group.MECWORK_DEVCAR || work == game.Group.MECWORK_DEVPARTS)
			{
				g.mecTime_++;
				RunDevelopTasks(g);
				if (g.mecTime_ == g.mecMaxTime_ / 2)
				{
					int failed = ad.save_.ints[AppData.SAVEI_DEV_FAILED_COMMENT];
					int succeed = ad.save_.ints[AppData.SAVEI_DEV_SUCCEED_COMMENT];
					ad.save_.ints[AppData.SAVEI_TALK_CHARA] = g.GetMainTalkChara();
					ad.ExecEvent(failed > succeed ? AppData.EVENT_DEVELOPING_BAD : succeed > failed ? AppData.EVENT_DEVELOPING_GOOD : AppData.EVENT_DEVELOPING_NORMAL);
				}
			}
			else if (work == game.Group.MECWORK_RESEARCH)
			{
				g.mecTime_ += g.GetPrgTime(ad.itemData_[g.mecResearch_], true);
			}
			else if (work == game.Group.MECWORK_TUNECAR)
			{
				g.mecTime_ += g.GetPrgTime(ad.carData_[g.mecCar_]);
			}
			else if (work == game.Group.MECWORK_TUNEPARTS)
			{
				g.mecTime_ += g.GetPrgTime(ad.partsData_[g.mecParts_]);
			}
			if (g.mecTime_ < g.mecMaxTime_)
			{
				return;
			}
			g.mecTime_ = g.mecMaxTime_;
			ad.save_.ints[AppData.SAVEI_TALK_CHARA] = g.GetMainTalkChara();
			data.Character driver = g.driver_ != -1 ? ad.characters_[g.driver_] : null;
			SubForm sf = null;
			if (work == game.Group.MECWORK_DEVCAR)
			{
				game.Car car = g.car_;
				car.ChangeState(0);
				car.durability_ = car.GetStatus(3);
				car.GetData().devcnt_++;
				ad.ExecEvent(AppData.EVENT_DEVCAR_FINISH, car.name_);
				sf = new SubForm(SubForm.TYPE_DEVELOPED_MACHINE);
			}
			else if (work == game.Group.MECWORK_DEVPARTS)
			{
				game.Car car = g.car_;
				Vector slots = new Vector();
				for (int i = 0; i < car.parts_.Length; i++)
				{
					if (car.parts_[i][game.Car.PARTS_ID] != -1 && car.parts_[i][game.Car.PARTS_DONE] == 0)
					{
						car.parts_[i][game.Car.PARTS_DONE] = 1;
						slots.AddElement(new java.lang.JInteger(i));
					}
				}
				car.ChangeState(0);
				ad.ExecEvent(AppData.EVENT_DEVPARTS_FIN, car.name_);
				sf = new SubForm(SubForm.TYPE_DEVELOPED_PARTS);
				sf.list4_ = ad.IntegerVectorToIntAry(slots);
			}
			else if (work == game.Group.MECWORK_RESEARCH)
			{
				data.ItemData item = ad.itemData_[g.mecResearch_];
				ad.ExecuteScript(item.execsScript_, true, item.name_, null, 0);
			}
			else if (work == game.Group.MECWORK_TUNECAR)
			{
				// The tune aura adds its share of the gain as the tune bonus.
				data.CarData cd = ad.carData_[g.mecCar_];
				if (driver != null && driver.useAuraType_ == data.Character.AURATYPE_TUNE)
				{
					cd.tuneBonus_ += AppData.ClampMin(cd.GetTuneUpValue(g.mecCarTune_, cd.tuneCount_[g.mecCarTune_]) * (data.Character.AURAPARAM[driver.useAuraLevel_][4] - 100) / 100, 1);
				}
				ad.ExecEvent(AppData.EVENT_TUNEUP_FINISH, cd.name_);
				sf = new SubForm(SubForm.TYPE_TUNEUPD_MACHINE);
				sf.arg2_ = cd.id_;
				sf.arg3_ = g.mecCarTune_;
			}
			else if (work == game.Group.MECWORK_TUNEPARTS)
			{
				// Each tune raises every performance row by a tenth of its level value (at least
				// 1), the tune aura by its share more; tuneBonus_ keeps the gains per tune.
				data.PartsData pd = ad.partsData_[g.mecParts_];
				int[] gain = pd.tuneBonus_[pd.tuneCount_];
				for (int j = 0; j < pd.performance_.Length && j < gain.Length; j++)
				{
					int[] row = pd.performance_[j];
					gain[j] = AppData.ClampMin(System.Math.Abs(row[AppData.Clamp(pd.level_, 1, row.Length - 1)]) / 10, 1);
					if (driver != null && driver.useAuraType_ == data.Character.AURATYPE_TUNE)
					{
						gain[j] = gain[j] * data.Character.AURAPARAM[driver.useAuraLevel_][4] / 100;
					}
				}
				pd.tuneCount_++;
				ad.ExecEvent(AppData.EVENT_TUNEUP_FINISH, pd.name_);
				sf = new SubForm(SubForm.TYPE_TUNEUPD_PARTS);
				sf.arg2_ = pd.id_;
			}
			if (driver != null)
			{
				driver.useAuraType_ = data.Character.AURATYPE_NONE;
			}
			g.ResetWork();
			if (sf != null && (sf.list4_ == null || sf.list4_.Length > 0))
			{
				sf.arg1_ = gi;
				ad.Push(sf);
			}
			// The tune of the car body counts once its result screen has applied the gain.
			if (work == game.Group.MECWORK_TUNECAR)
			{
				ad.carData_[g.mecCar_].tuneCount_[g.mecCarTune_]++;
			}
		}

		/// <summary>Runs the development steps whose frame has come: a car's status or a part's PARTS_VALUE grows (a car's bonus -1 step is a loss), with a balloon.</summary>
		private void RunDevelopTasks(game.Group g)
		{
			int[] ints = apdat_.save_.ints;
			game.Human h = apdat_.SearchHuman(g.GetMainTalkChara());
			for (int i = 0; i < g.developTask_.Size(); i++)
			{
				int[] t = (int[])g.developTask_.ElementAt(i);
				if (t[game.Group.DTASK_FRAME] > g.mecTime_)
				{
					continue;
				}
				g.developTask_.RemoveElementAt(i--);
				int bonus = t[game.Group.DTASK_BONUS];
				int value = t[game.Group.DTASK_VALUE];
				if (g.mecWork_ == game.Group.MECWORK_DEVCAR)
				{
					int[] status = g.car_.status_;
					status[t[game.Group.DTASK_TYPE]] = AppData.ClampMin(status[t[game.Group.DTASK_TYPE]] + (bonus == -1 ? -value : value), 0);
				}
				else
				{
					g.car_.parts_[t[game.Group.DTASK_TYPE]][game.Car.PARTS_VALUE] += value;
				}
				if (bonus == -1)
				{
					ints[AppData.SAVEI_DEV_FAILED_COMMENT]++;
				}
				else if (bonus == 1)
				{
					ints[AppData.SAVEI_DEV_SUCCEED_COMMENT]++;
				}
				if (h != null)
				{
					h.SetFukidashi(bonus == 1 ? AppData.FUKIDASHI_DAISEIKOU : bonus == -1 ? AppData.FUKIDASHI_SHIMATTA : AppData.FUKIDASHI_YOSHI, 40);
				}
			}
		}

		/// <summary>A repair step: every REPAIR_INTERVAL steps the car gets a tenth of the group's skill (at least 1) of durability; whole, the work ends with a balloon and a popup.</summary>
		private void UpdateRepair(game.Group g)
		{
			game.Car car = g.repair_ != null ? g.repair_ : g.car_;
			if (car == null)
			{
				g.ResetWork();
				return;
			}
			if (++g.repairWait_ < game.Group.REPAIR_INTERVAL)
			{
				return;
			}
			g.repairWait_ = 0;
			int max = car.GetStatus(3);
			car.durability_ = AppData.ClampMax(car.durability_ + AppData.ClampMin(g.GetStatus(data.Character.STATUS_SKILL) / 10, 1), max);
			if (car.durability_ < max)
			{
				return;
			}
			game.Human h = apdat_.SearchHuman(g.GetMainTalkChara());
			if (h != null)
			{
				h.SetFukidashi(AppData.FUKIDASHI_REPAIR_FIN, 40);
			}
			apdat_.RemovePopupMessages(100);
			apdat_.AddPopupMessage(0, LT("<co=000080><0></co>の修理が完了しました", car.name_), 100, 3, AppData.POPLENGTH, 0);
			g.repair_ = null;
			g.ResetWork();
		}

		/// <summary>The popups and effects over the room (the end of Draw).</summary>
		private void DrawTime(Graphics g)
		{
			apdat_.DrawEffect(g, 0, 0);
			apdat_.DrawPopupMessage(g, BAR_BOTTOM);
		}
	}
}

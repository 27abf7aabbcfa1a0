using System;
using bririlin.unity.io;
using bririlin.unity.ui;
using data;
using game;
using java.util;
using main;

namespace form
{
	/// <summary>
	/// A race day: the setup run of each of the player's cars (the line-up in save_.ints[26..29]),
	/// the race against the rivals of the entry's racers_ on the circuit, the results (prizes,
	/// records, standings, experience), the grand prix end, then the room; or, after script 19/1,
	/// the championship ceremony. The open race is entryData_[save_.ints[25]].
	/// </summary>
	public class RaceForm : MyFormBase
	{
		private const int STATE_SETUP = 0;
		private const int STATE_SIGNAL = 1;
		private const int STATE_RACE = 2;
		private const int STATE_RESULT = 3;
		private const int STATE_LEVELUP = 4;
		private const int STATE_GPEND = 5;
		private const int STATE_CHAMP = 6;
		private const int STATE_END = 7;
		private const int STATE_CEREMONY = 8;

		/// <summary>Laps of a race; sections per lap (even straights, odd corners), each lapTime_/SECTIONS long.</summary>
		public const int LAPS = 3;
		public const int SECTIONS = 8;
		/// <summary>Race frames run per screen frame.</summary>
		public const int STEPS = 20;
		/// <summary>Championship points by place.</summary>
		public static readonly int[] POINTS = { 10, 8, 6, 5, 4, 3, 2, 1 };
		/// <summary>Aura buffer (the points of the driver's finishes) that raises the aura a level.</summary>
		public const int AURA_BUF = 20;
		/// <summary>Experience a car body takes per level (parts: PartsData.GetLevelExp).</summary>
		public const int CAR_LEVEL_EXP = 100;
		/// <summary>RGB of the team colours (AppData.TEAMCOLOR_*) for the cars on the course map.</summary>
		private static readonly int[] TEAM_RGB = { 0xE02020, 0x2040E0, 0x20A040, 0x202020, 0xE0C000, 0xF070B0, 0xF0A0A0, 0xA0B0F0, 0x40D0E0, 0x203070 };
		/// <summary>Ground colour per road (on-road, off-road, frozen).</summary>
		private static readonly int[] ROAD_RGB = { 0x60A040, 0xA08050, 0xE0F0F8 };

		/// <summary>Set by script 19/1: the form shows the championship ceremony.</summary>
		public bool championshipCelemony_;

		private SubForm lineup_;
		private int state_;
		private int frame_;
		private EntryData ed_;
		private CircuitData cd_;
		/// <summary>The player's cars first (playerNum_ of them), then the rivals.</summary>
		private Human[] cars_;
		private int playerNum_;
		private SubForm setup_;
		private int setupIndex_;
		private int[] prelim_;
		private int[] lapStart_;
		private int[] bestLap_;
		/// <summary>Race frame of the finish, -1 while running.</summary>
		private int[] goal_;
		private bool[] out_;
		private float[] luck_;
		/// <summary>Car indexes by place.</summary>
		private int[] order_;
		private int raceFrame_;
		private int prize_;
		private int research_;
		private Vector levelUps_;
		/// <summary>The grand prix ended with this race; the player's team won it.</summary>
		private bool gpEnd_;
		private bool champion_;
		/// <summary>Grand prix last run, for the ceremony.</summary>
		private int lastEntry_;
		private Image courseImage_;

		public RaceForm()
			: base(AppData.FORMID_RACE)
		{
		}

		/// <summary>
		/// At a day rollover: when the week of the next circuit of the entered grass race (ints[23])
		/// or grand prix (ints[24]) has come (circuits_ rows {circuit, day of the year}, a year of
		/// 12 months of 28 days as in AppData.DateToDays), opens that race (ints[25]) and pushes the
		/// line-up, or with no car to race plays event 137 and withdraws; true = time stops.
		/// </summary>
		public bool CheckRaceDay()
		{
			int today = apdat_.DateToDays(0, apdat_.save_.ints[AppData.SAVEI_MONTH], apdat_.save_.ints[AppData.SAVEI_WEEK]);
			for (int k = AppData.SAVEI_ENTRY_GRASSRACE; k <= AppData.SAVEI_ENTRY_GRANDPRIX; k++)
			{
				int id = apdat_.save_.ints[k];
				if (id == -1)
				{
					continue;
				}
				int day = apdat_.entryData_[id].circuits_[apdat_.entryData_[id].nextCircuit_][1];
				if (today <= day && day < today + 7)
				{
					// No car the line-up could pick (none, or all under development): withdrawn as its 棄権 does.
					int cars = 0;
					for (int i = 0; i < apdat_.garage_.Length; i++)
					{
						if (apdat_.garage_[i] != null && apdat_.garage_[i].state_ != 1)
						{
							cars++;
						}
					}
					if (cars == 0)
					{
						EntryData ed = apdat_.entryData_[id];
						apdat_.ExecEvent(AppData.EVENT_CAR_NOTHING);
						apdat_.ExecEvent(ed.nextCircuit_ + 1 < ed.circuits_.Length ? AppData.EVENT_RETIRE_NEXT : AppData.EVENT_RETIRE_END, LT(ed.GetCircuit().name_));
						ed.Retire();
						return true;
					}
					apdat_.save_.ints[AppData.SAVEI_OPEN_RACE] = id;
					lineup_ = new SubForm(20);
					apdat_.Push(lineup_);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// From the room's Update (the room is the top form, so the line-up and the talks after it
		/// have closed): the line-up was confirmed, so the race starts; a withdrawal closes the
		/// open race.
		/// </summary>
		public bool CheckRaceStart()
		{
			if (lineup_ == null || !apdat_.IsTopForm(apdat_.frmRoom_))
			{
				return false;
			}
			bool start = lineup_.result_ == 1;
			lineup_ = null;
			if (!start)
			{
				apdat_.save_.ints[AppData.SAVEI_OPEN_RACE] = -1;
				return false;
			}
			formMan_.ChangeCurrentForm(this, false);
			return true;
		}

		public override bool Init()
		{
			base.Init();
			frame_ = 0;
			if (championshipCelemony_)
			{
				championshipCelemony_ = false;
				state_ = STATE_CEREMONY;
				apdat_.resCeremony_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resCeremony_.Load(RecordStore.ReadRecord(1, AppData.RSRES_CELEMONY0 + AppData.Clamp(lastEntry_, 0, 2)), 3);
				apdat_.PlayBgm(AppData.RESSOUND_SND_CELEMONY);
				return Resume();
			}
			if (apdat_.resRace_ == null)
			{
				apdat_.resRace_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resRace_.Load(RecordStore.ReadRecord(1, AppData.RSRES_RACE), 3);
			}
			// The road of the setup run (the title frees it).
			if (apdat_.resChip_[1] == null)
			{
				apdat_.resChip_[1] = new ResourceManager(string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				apdat_.resChip_[1].Load(RecordStore.ReadRecord(1, AppData.RSRES_ROAD), 3);
			}
			bririlin.unity.util.Property save = apdat_.save_;
			ed_ = apdat_.entryData_[save.ints[AppData.SAVEI_OPEN_RACE]];
			cd_ = ed_.GetCircuit();
			courseImage_ = ResourceManager.LoadImage(apdat_.mapImageSource_[cd_.course_], Image.Format.Default, Image.Filter.Default);
			Vector v = new Vector();
			for (int i = 0; i < 2; i++)
			{
				// The line-up {group id, garage slot} is kept as {driver, car id} for the next line-up.
				int gi = save.ints[AppData.SAVEI_RACE_GROUP1 + i * 2];
				int ci = save.ints[AppData.SAVEI_RACE_MACHINE1 + i * 2];
				save.ints[AppData.SAVEI_ENTRY_DRIVER1 + i * 2] = save.ints[AppData.SAVEI_ENTRY_MACHINE1 + i * 2] = -1;
				if (gi == -1 || ci == -1)
				{
					continue;
				}
				Group group = null;
				for (int j = 0; j < apdat_.groups_.Length; j++)
				{
					if (apdat_.groups_[j].id_ == gi)
					{
						group = apdat_.groups_[j];
					}
				}
				Car car = apdat_.garage_[ci];
				Human h = new Human(1, 1000 + car.base_);
				h.car_ = car;
				h.driver_ = group.driver_;
				h.color_ = car.color_;
				v.AddElement(h);
				save.ints[AppData.SAVEI_ENTRY_DRIVER1 + i * 2] = group.driver_;
				save.ints[AppData.SAVEI_ENTRY_MACHINE1 + i * 2] = car.id_;
			}
			playerNum_ = v.Size();
			for (int i = 0; i < ed_.racers_.Length; i++)
			{
				// A rival: the model's own status, and half its driver's accel, shift and steer as
				// the setup bonus.
				int[] r = ed_.racers_[i];
				Car car = new Car(r[1]);
				car.status_ = (int[])apdat_.carData_[r[1]].status_.Clone();
				car.durability_ = car.status_[3];
				for (int j = 0; r[2] != -1 && j < car.driveBonus_.Length; j++)
				{
					car.driveBonus_[j] = apdat_.characters_[r[2]].status_[Character.DRIVER_STATUS[j]] / 2;
				}
				Human h = new Human(1, 1000 + r[1]);
				h.car_ = car;
				h.driver_ = r[2];
				h.team_ = r[0];
				h.color_ = apdat_.teamData_[r[0]].color_;
				h.baseMaxRapid_ = h.GetMaxRapid(false);
				h.ResetCornerSpeed();
				h.SetTargetSection(1);
				v.AddElement(h);
			}
			int n = v.Size();
			cars_ = new Human[n];
			prelim_ = new int[n];
			lapStart_ = new int[n];
			bestLap_ = new int[n];
			goal_ = new int[n];
			out_ = new bool[n];
			luck_ = new float[n];
			order_ = new int[n];
			for (int i = 0; i < n; i++)
			{
				cars_[i] = (Human)v.ElementAt(i);
				prelim_[i] = i < playerNum_ ? -1 : cd_.GetPreliminary(ed_, 0, cars_[i].car_, true);
				bestLap_[i] = goal_[i] = -1;
				luck_[i] = 1f;
				order_[i] = i;
			}
			raceFrame_ = 0;
			setup_ = null;
			setupIndex_ = 0;
			gpEnd_ = champion_ = false;
			levelUps_ = new Vector();
			state_ = STATE_SETUP;
			apdat_.PlayBgm(AppData.RESSOUND_SND_RACE1);
			return Resume();
		}

		/// <summary>The soft keys of the state: the race menu while racing, 決定 on the results and the ceremony.</summary>
		public override bool Resume()
		{
			int right = state_ == STATE_RESULT || state_ == STATE_CEREMONY ? 1 : 0;
			SetSoftLabel(AppData.softLabels_[state_ == STATE_RACE ? 8 : 0], AppData.softLabels_[right], null, null);
			return true;
		}

		public override bool Update()
		{
			frame_++;
			if (state_ == STATE_SETUP)
			{
				if (setup_ != null)
				{
					prelim_[setupIndex_++] = setup_.result_;
					setup_ = null;
				}
				if (setupIndex_ < playerNum_)
				{
					// The top time is the best qualifying lap so far.
					int top = -1;
					for (int i = 0; i < cars_.Length; i++)
					{
						if (prelim_[i] != -1 && (top == -1 || prelim_[i] < top))
						{
							top = prelim_[i];
						}
					}
					setup_ = new SubForm(SubForm.TYPE_SETUP);
					setup_.human_ = cars_[setupIndex_];
					setup_.arg1_ = cd_.id_;
					setup_.arg3_ = top;
					return Push(setup_);
				}
				// The grid by qualifying time, a few units apart behind the line.
				SortOrder(prelim_);
				for (int i = 0; i < order_.Length; i++)
				{
					cars_[order_[i]].distance_ = -6 * i;
					cars_[order_[i]].rapid_ = 0;
				}
				state_ = STATE_SIGNAL;
				frame_ = 0;
			}
			else if (state_ == STATE_SIGNAL)
			{
				if (frame_ % 20 == 0)
				{
					apdat_.PlaySe(frame_ < 60 ? AppData.RESSOUND_SND_SIGNAL1 : AppData.RESSOUND_SND_SIGNAL2);
				}
				if (frame_ >= 60)
				{
					state_ = STATE_RACE;
					Resume();
				}
			}
			else if (state_ == STATE_RACE)
			{
				if (apdat_.IsPushSoftLabel(8))
				{
					return Push(new SubForm(5, 8, 24));
				}
				for (int s = 0; s < STEPS; s++)
				{
					Step();
				}
				Rank();
				bool done = true;
				for (int i = 0; i < playerNum_; i++)
				{
					done &= goal_[i] != -1 || out_[i];
				}
				if (done)
				{
					Goal(false);
				}
			}
			else if (state_ == STATE_RESULT)
			{
				if (frame_ > 20 && apdat_.IsPushSoftLabel(1, Key.OK))
				{
					state_ = STATE_LEVELUP;
					Resume();
					ResultEvent();
				}
			}
			else if (state_ == STATE_LEVELUP)
			{
				state_ = STATE_GPEND;
				if (levelUps_.Size() > 0)
				{
					SubForm f = new SubForm(SubForm.TYPE_LEVELUP_MACHINE_PARTS);
					f.qlist1_ = new int[levelUps_.Size()][];
					for (int i = 0; i < f.qlist1_.Length; i++)
					{
						f.qlist1_[i] = (int[])levelUps_.ElementAt(i);
					}
					f.ary1_ = levelUps_;
					f.arg1_ = cars_[0].driver_;
					return Push(f);
				}
			}
			else if (state_ == STATE_GPEND)
			{
				state_ = gpEnd_ ? STATE_CHAMP : STATE_END;
				if (gpEnd_)
				{
					int place = Standing();
					apdat_.ExecEvent(champion_ ? AppData.EVENT_GP_CHAMPION_GET : AppData.EVENT_GP_CHAMPION_MISS, LT(ed_.name_) + "\t" + (place + 1));
				}
			}
			else if (state_ == STATE_CHAMP)
			{
				// After the event (whose script may hold the ceremony, 19/1) the entry's script,
				// which may lead back (19/2) and ask for the promotion (19/3).
				state_ = STATE_END;
				if (gpEnd_)
				{
					apdat_.ExecuteScript(champion_ ? ed_.champScriptTrue_ : ed_.champScriptFalse_, true, LT(ed_.name_), null, 0);
				}
			}
			else if (state_ == STATE_END)
			{
				formMan_.ChangeCurrentForm(apdat_.frmRoom_, false);
			}
			else if (state_ == STATE_CEREMONY)
			{
				if (frame_ > 40 && apdat_.IsPushSoftLabel(1, Key.OK))
				{
					state_ = STATE_CHAMP;
					Resume();
				}
			}
			return true;
		}

		/// <summary>One race frame: each running car speeds up toward the top speed of its section and moves on.</summary>
		private void Step()
		{
			raceFrame_++;
			float section = cd_.lapTime_ / (float)SECTIONS;
			for (int i = 0; i < cars_.Length; i++)
			{
				Human h = cars_[i];
				if (goal_[i] != -1 || out_[i])
				{
					continue;
				}
				float max = (h.section_ - 1) % 2 == 1 ? h.cornerMaxRapid_ : h.baseMaxRapid_;
				h.rapid_ = Math.Min(h.rapid_ + h.car_.GetStatus(1, true, true) / 25000f, max * luck_[i]);
				h.distance_ += h.rapid_;
				if (h.distance_ < h.section_ * section)
				{
					continue;
				}
				h.section_++;
				luck_[i] = (97 + AppData.Random(6)) / 100f;
				if ((h.section_ - 1) % SECTIONS != 0)
				{
					continue;
				}
				// A lap: its time, and wear of a twentieth of the durability; a worn-out car is out.
				int t = raceFrame_ - lapStart_[i];
				lapStart_[i] = raceFrame_;
				if (bestLap_[i] == -1 || t < bestLap_[i])
				{
					bestLap_[i] = t;
				}
				Car car = h.car_;
				car.durability_ = AppData.ClampMin(car.durability_ - AppData.ClampMin(car.GetStatus(3) / 20, 1), 0);
				out_[i] = car.durability_ == 0;
				if (!out_[i] && (h.section_ - 1) / SECTIONS >= LAPS)
				{
					goal_[i] = raceFrame_;
				}
			}
		}

		/// <summary>order_ by key ascending (-1 last), stable.</summary>
		private void SortOrder(int[] key)
		{
			for (int i = 0; i < order_.Length - 1; i++)
			{
				for (int j = order_.Length - 1; j > i; j--)
				{
					long a = key[order_[j - 1]] == -1 ? long.MaxValue : key[order_[j - 1]];
					long b = key[order_[j]] == -1 ? long.MaxValue : key[order_[j]];
					if (a > b)
					{
						int tmp = order_[j];
						order_[j] = order_[j - 1];
						order_[j - 1] = tmp;
					}
				}
			}
		}

		/// <summary>Places now: the finished by their time, then the running by distance, the cars out last.</summary>
		private void Rank()
		{
			int[] key = new int[cars_.Length];
			for (int i = 0; i < key.Length; i++)
			{
				key[i] = out_[i] ? -1 : goal_[i] != -1 ? goal_[i] : int.MaxValue / 2 - (int)cars_[i].distance_;
			}
			SortOrder(key);
		}

		/// <summary>Place (0 = first) of car i.</summary>
		private int Place(int i)
		{
			return Array.IndexOf(order_, i);
		}

		/// <summary>Place of the player's team in the standings.</summary>
		private int Standing()
		{
			for (int i = 0; i < ed_.record_.temas_.Length; i++)
			{
				if (ed_.record_.temas_[i][0] == 0)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Ends the player's race (retire: all the player's cars give up), runs the rest of the
		/// field to the finish and settles the results.
		/// </summary>
		public void Goal(bool retire)
		{
			for (int i = 0; i < playerNum_; i++)
			{
				out_[i] |= retire && goal_[i] == -1;
			}
			bool running = true;
			for (int n = 0; running && n < 1000000; n++)
			{
				Step();
				running = false;
				for (int i = 0; i < cars_.Length; i++)
				{
					running |= goal_[i] == -1 && !out_[i];
				}
			}
			Rank();
			Settle();
			state_ = STATE_RESULT;
			frame_ = 0;
			Resume();
		}

		/// <summary>
		/// Results of the player's cars: prize by place (money, report, totals), driver records, aura,
		/// the circuit's best lap, publicity (sponsors' attention) and research data by place and
		/// entry level, stamina, experience of the car body and its parts, the entry's best place,
		/// and in a grand prix the points and the next circuit or the end.
		/// </summary>
		private void Settle()
		{
			bririlin.unity.util.Property save = apdat_.save_;
			int n = cars_.Length;
			int best = -1;
			prize_ = research_ = 0;
			levelUps_ = new Vector();
			for (int i = 0; i < playerNum_; i++)
			{
				Human h = cars_[i];
				Character d = apdat_.characters_[h.driver_];
				d.entryCount_++;
				d.stamina_ = AppData.ClampMin(d.stamina_ - 10, 0);
				if (out_[i])
				{
					continue;
				}
				int place = Place(i);
				int prize = ed_.GetPrize(place);
				prize_ += prize;
				d.prizeTotal_ += prize;
				if (place == 0)
				{
					d.entryWin_++;
				}
				// Good finishes fill the aura buffer; each AURA_BUF of it raises the aura a level (0-3).
				d.auraBuf_ += place < POINTS.Length ? POINTS[place] : 0;
				if (d.auraBuf_ >= AURA_BUF)
				{
					d.auraBuf_ -= AURA_BUF;
					d.auraLevel_ = Math.Min(d.auraLevel_ + 1, Character.AURAPARAM.Length - 1);
				}
				best = best == -1 ? place : Math.Min(best, place);
				if (bestLap_[i] != -1 && (cd_.bestTime_ == -1 || bestLap_[i] < cd_.bestTime_))
				{
					cd_.bestTime_ = bestLap_[i];
				}
				int publicity = (n - place) * ed_.level_ * 10;
				save.ints[AppData.SAVEI_PUBLICITY] += publicity;
				for (int j = 0; j < apdat_.sponsors_.Size(); j++)
				{
					apdat_.sponsorData_[((java.lang.JInteger)apdat_.sponsors_.ElementAt(j)).IntValue()].attention_ += publicity;
				}
				research_ += ed_.level_ * 10;
				AddExp(h.car_, (n - place) * 10);
			}
			if (prize_ > 0)
			{
				apdat_.AddMoney(prize_);
				apdat_.AddReport(AppData.REPORTTYPE_IN, AppData.REPORT_PRIZE, prize_);
				save.lngs[AppData.SAVEL_PRIZE] += prize_;
			}
			apdat_.AddResearch(research_);
			save.ints[AppData.SAVEI_RACE_RESEARCH_DATA] = research_;
			save.ints[AppData.SAVEI_RACE_RESULT] = best;
			save.ints[AppData.SAVEI_TOTAL_ENTRY]++;
			if (best == 0)
			{
				save.ints[AppData.SAVEI_TOTAL_WIN]++;
			}
			save.ints[AppData.SAVEI_OPEN_RACE] = -1;
			if (ed_.type_ == 0)
			{
				save.ints[AppData.SAVEI_ENTRY_GRASSRACE] = -1;
				SetHighRank(best);
				if (best == 0)
				{
					ed_.championCount_++;
				}
				return;
			}
			// Grand prix: each team's points of its cars and its best place on this circuit,
			// the standings sorted by points.
			int c = ed_.nextCircuit_;
			int[][] rows = ed_.record_.temas_;
			for (int k = 0; k < order_.Length; k++)
			{
				int i = order_[k];
				int[] row = null;
				for (int j = 0; j < rows.Length; j++)
				{
					if (rows[j][0] == (i < playerNum_ ? 0 : cars_[i].team_))
					{
						row = rows[j];
					}
				}
				if (out_[i] || row == null)
				{
					continue;
				}
				row[1] += k < POINTS.Length ? POINTS[k] : 0;
				if (row[2 + c] == -1)
				{
					row[2 + c] = k;
				}
			}
			for (int i = 0; i < rows.Length - 1; i++)
			{
				for (int j = rows.Length - 1; j > i; j--)
				{
					if (rows[j - 1][1] < rows[j][1])
					{
						int[] tmp = rows[j];
						rows[j] = rows[j - 1];
						rows[j - 1] = tmp;
					}
				}
			}
			lastEntry_ = ed_.id_;
			if (c + 1 < ed_.circuits_.Length)
			{
				ed_.nextCircuit_++;
				return;
			}
			gpEnd_ = true;
			int standing = Standing();
			champion_ = standing == 0;
			SetHighRank(standing);
			if (champion_)
			{
				ed_.championCount_++;
			}
			ed_.nextCircuit_ = 0;
			save.ints[AppData.SAVEI_ENTRY_GRANDPRIX] = -1;
		}

		private void SetHighRank(int place)
		{
			if (place != -1 && (ed_.highRank_ == -1 || place < ed_.highRank_))
			{
				ed_.highRank_ = place;
			}
		}

		/// <summary>
		/// Experience for the car body and each finished part of car; a level reached queues the
		/// level-up screen ({0 body / 1 part, data index, colour}).
		/// </summary>
		private void AddExp(Car car, int exp)
		{
			CarData cd = car.GetData();
			cd.exp_ += exp;
			if (cd.level_ < cd.levelMax_ && cd.exp_ >= CAR_LEVEL_EXP)
			{
				cd.exp_ -= CAR_LEVEL_EXP;
				cd.level_++;
				levelUps_.AddElement(new int[] { 0, cd.id_, car.color_ });
			}
			for (int i = 0; i < car.parts_.Length; i++)
			{
				if (car.parts_[i][Car.PARTS_ID] == -1 || car.parts_[i][Car.PARTS_DONE] == 0)
				{
					continue;
				}
				PartsData pd = apdat_.partsData_[car.parts_[i][Car.PARTS_ID]];
				pd.exp_ += exp;
				if (pd.level_ < pd.levelMax_ && pd.GetLevelExp() > 0 && pd.exp_ >= pd.GetLevelExp())
				{
					pd.exp_ -= pd.GetLevelExp();
					pd.level_++;
					levelUps_.AddElement(new int[] { 1, pd.id_, car.color_ });
				}
			}
		}

		/// <summary>
		/// The word on the result (args: entry, circuit, place, prize): the first prize (227),
		/// then a win (161), a one-two finish of two cars (162), a prize (163) or none (164).
		/// </summary>
		private void ResultEvent()
		{
			int best = apdat_.save_.ints[AppData.SAVEI_RACE_RESULT];
			apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = cars_[0].driver_;
			string args = LT(ed_.name_) + "\t" + LT(cd_.name_) + "\t" + (best + 1) + "\t" + prize_;
			if (prize_ > 0 && !apdat_.CheckAlreadyEvent(AppData.EVENT_FIRST_PRIZE))
			{
				apdat_.ExecEvent(AppData.EVENT_FIRST_PRIZE, args);
			}
			if (best == 0)
			{
				bool oneTwo = playerNum_ == 2 && Place(0) + Place(1) == 1;
				apdat_.ExecEvent(oneTwo ? AppData.EVENT_CHAMPION2 : AppData.EVENT_CHAMPION1, args);
			}
			else
			{
				apdat_.ExecEvent(prize_ > 0 ? AppData.EVENT_RACERESULT1 : AppData.EVENT_RACERESULT2, args);
			}
		}

		public override void Draw(Graphics g)
		{
			if (state_ == STATE_CEREMONY)
			{
				DrawCeremony(g);
				return;
			}
			if (cars_ == null)
			{
				return;
			}
			DrawCourse(g);
			if (state_ >= STATE_RESULT)
			{
				DrawResult(g);
			}
		}

		/// <summary>The course: ground, the oval of the track with the cars, the map, the places and the lap.</summary>
		private void DrawCourse(Graphics g)
		{
			g.SetColor(ROAD_RGB[cd_.road_]);
			g.FillRect(0, 0, 240, 240);
			g.SetColor(Graphics.GetColorOfRGB(110, 110, 110));
			g.DrawArc(20, 50, 200, 150, 0, 360, 12f);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawLine(214, 125, 226, 125, 2f);
			int[] m = apdat_.mapInfo_[cd_.course_];
			g.DrawImage(courseImage_, 236 - m[AppData.MAPINFO_W], 22, m[AppData.MAPINFO_U], m[AppData.MAPINFO_V], m[AppData.MAPINFO_W], m[AppData.MAPINFO_H]);
			for (int k = order_.Length - 1; k >= 0; k--)
			{
				// Counter-clockwise from the line at the right of the oval.
				Human h = cars_[order_[k]];
				double a = h.distance_ / cd_.lapTime_ * 2 * Math.PI;
				int x = 120 + (int)(Math.Cos(a) * 100);
				int y = 125 - (int)(Math.Sin(a) * 75);
				g.SetColor(TEAM_RGB[h.color_]);
				g.FillRect(x - 4, y - 4, 8, 8);
				if (order_[k] < playerNum_)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawRect(x - 5, y - 5, 10, 10);
				}
				if (out_[order_[k]])
				{
					apdat_.resRace_.DrawSeb(g, x, y, AppData.RESRACE_SEB_SMOKE, frame_ % 4);
				}
			}
			apdat_.resRace_.DrawSeb(g, 0, 0, AppData.RESRACE_SEB_INFOBAR);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(0, 0, 240, 18);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(cd_.name_, 4, 2);
			int lap = AppData.Clamp((cars_[0].section_ - 1) / SECTIONS + 1, 1, LAPS);
			g.DrawString("LAP " + lap + "/" + LAPS, 236, 2, Graphics.HRIGHT);
			for (int k = 0; k < order_.Length; k++)
			{
				int i = order_[k];
				g.SetColor(i < playerNum_ ? Graphics.GetColorOfRGB(255, 255, 0) : Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString((k + 1) + " " + TeamName(i < playerNum_ ? 0 : cars_[i].team_), 4, 22 + k * 14);
			}
			if (state_ == STATE_SIGNAL)
			{
				apdat_.resRace_.DrawSeb(g, 96, 110, AppData.RESRACE_SEB_SIGNAL, AppData.Clamp(frame_ / 20, 0, 3));
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawStringBold(frame_ < 60 ? java.lang.JString.ValueOf(3 - frame_ / 20) : "GO!", 120, 110, Graphics.GetColorOfRGB(0, 0, 0), Graphics.HCENTER);
			}
		}

		/// <summary>Team name; the player's team is named in save_.strs[0].</summary>
		private string TeamName(int team)
		{
			return team == 0 ? apdat_.save_.strs[0] : apdat_.teamData_[team].name_;
		}

		/// <summary>Places with driver (else team) and time, the player's in red; the prize and research data.</summary>
		private void DrawResult(Graphics g)
		{
			int[] w = DrawWindow(g, 218, 186, LT("<0> 結果", cd_.name_), 8, 8, 21, 80, WNDFLAG_BOX);
			int y = w[WNDRET_BOX_TOP] + 6;
			for (int k = 0; k < order_.Length && k < 8; k++, y += 16)
			{
				int i = order_[k];
				Human h = cars_[i];
				g.SetColor(i < playerNum_ ? Graphics.GetColorOfRGB(200, 0, 0) : Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString((k + 1) + " " + (h.driver_ != -1 ? apdat_.characters_[h.driver_].name_ : TeamName(h.team_)), w[WNDRET_BOX_LEFT] + 6, y);
				g.DrawString(out_[i] ? LT("リタイア") : apdat_.GetTimeString(goal_[i]), w[WNDRET_BOX_RIGHT] - 6, y, Graphics.HRIGHT);
			}
			y = SubForm.GetBoxFooterY(w[WNDRET_BOX_BOTTOM]);
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString(LT("賞金") + " " + YEN("万", prize_), w[WNDRET_BOX_LEFT] + 6, y);
			g.DrawString(LT("研究ﾃﾞｰﾀ") + " " + research_, w[WNDRET_BOX_RIGHT] - 6, y, Graphics.HRIGHT);
			surface.GameView.AddTouch(4);
		}

		/// <summary>The championship ceremony of the grand prix last run.</summary>
		private void DrawCeremony(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(40, 40, 90));
			g.FillRect(0, 0, 240, 240);
			apdat_.resCeremony_.DrawSeb(g, 0, 0, AppData.RESCEREMONY_SEB_BG);
			apdat_.resCeremony_.DrawSeb(g, 0, 200, AppData.RESCEREMONY_SEB_AUDIENCE1 + frame_ / 10 % 2, frame_ / 5 % 2);
			g.SetColor(Graphics.GetColorOfRGB(255, 220, 0));
			g.DrawString(LT("表彰式"), 120, 30, Graphics.HCENTER);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(apdat_.entryData_[lastEntry_].name_, 120, 70, Graphics.HCENTER);
			g.DrawString(LT("<0> 優勝", TeamName(0)), 120, 100, Graphics.HCENTER);
			surface.GameView.AddTouch(4);
		}
	}
}

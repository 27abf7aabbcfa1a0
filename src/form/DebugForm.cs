/*
 * Runs a debug menu form that edits save values, unlocks game data, plays sounds and previews
 * character and car sprites. Init builds index lists over the character and car tables and queues
 * every listed character and car in ten colors for UpdateResource, so the preview screens have
 * resources to draw. Update and Draw share state_ as a mode switch: 0 is the menu table, 1 the
 * character preview, 3 the car preview and 2 a head and body preview. Update changes the selection
 * fields select_, chara_, color_, driver_ and tire_, and Draw reads them on the same frame. Soft
 * label 3 leaves a preview for the menu, or pops the form from the menu.
 */
using System;
using data;
using game;
using form;
using java.lang;
using java.util;
using cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	public class DebugForm : MyFormBase
	{
		public DebugForm() : base(AppData.FORMID_DEBUG)
		{
			
		}
		
		/// <summary>
		/// Both Update and Draw index into charaList_, carList_ and driverList_, so this must run
		/// first; it also puts the form back in the menu state and resets both sound selections.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			this.canvas_.DecideKeyState();
			base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3], null, null);
			this.state_ = 0;
			// charaList_ keeps only the character indices whose Check(16) is false; for example,
			// if only character 2 of four has that flag, charaList_ becomes {0, 1, 3}, and chara_
			// in the character preview is a position in this list.
			Vector a = new Vector();
			for (int i = 0; i < this.apdat_.characters_.Length; i++)
			{
				Character character = this.apdat_.characters_[i];
				if (!character.Check(16))
				{
					a.AddElement(new JInteger(i));
				}
			}
			this.charaList_ = this.apdat_.IntegerVectorToIntAry(a);
			a = new Vector();
			// driverList_ collects characters with flag 4; the car preview picks its driver from
			// here, and the character preview uses the same flag to choose which sprite sets to
			// show.
			for (int j = 0; j < this.apdat_.characters_.Length; j++)
			{
				Character character = this.apdat_.characters_[j];
				if (character.Check(4))
				{
					a.AddElement(new JInteger(j));
				}
			}
			this.driverList_ = this.apdat_.IntegerVectorToIntAry(a);
			bool[] bodyUsed = new bool[256];
			bool[] headUsed = new bool[256];
			a = new Vector();
			for (int k = 0; k < headUsed.Length; k++)
			{
				if (headUsed[k])
				{
					a.AddElement(new JInteger(k));
				}
			}
			this.headList_ = this.apdat_.IntegerVectorToIntAry(a);
			a = new Vector();
			for (int l = 0; l < bodyUsed.Length; l++)
			{
				if (bodyUsed[l])
				{
					a.AddElement(new JInteger(l));
				}
			}
			this.bodyList_ = this.apdat_.IntegerVectorToIntAry(a);
			a = new Vector();
			// Every car slot that holds a car is listed; carList_ maps a position in this list to a
			// carData_ index.
			for (int m = 0; m < this.apdat_.carData_.Length; m++)
			{
				if (this.apdat_.carData_[m] != null)
				{
					a.AddElement(new JInteger(m));
				}
			}
			this.carList_ = this.apdat_.IntegerVectorToIntAry(a);
			// Each charaList_ entry is queued as type 0 with its characters_ index, and each
			// carList_ entry as type 1 with 1000 added to its carData_ index, once for every color
			// 0 to 9; car slot 3, for example, yields ten entries with id 1003.
			Vector humans = new Vector();
			for (int n = 0; n < this.charaList_.Length; n++)
			{
				for (int color = 0; color < 10; color++)
				{
					Human human = new Human(0, this.charaList_[n]);
					human.team_ = 0;
					human.color_ = color;
					humans.AddElement(human);
				}
			}
			for (int i = 0; i < this.carList_.Length; i++)
			{
				for (int color = 0; color < 10; color++)
				{
					Human human = new Human(1, 1000 + this.carList_[i]);
					human.team_ = 0;
					human.color_ = color;
					humans.AddElement(human);
				}
			}
			// Entries already waiting in updateResourceHumans_ are appended, so UpdateResource
			// receives them in the same vector as the debug set.
			for (int i = 0; i < this.apdat_.updateResourceHumans_.Size(); i++)
			{
				humans.AddElement(this.apdat_.updateResourceHumans_.ElementAt(i));
			}
			this.apdat_.UpdateResource(humans);
			this.soundBGM_ = 0;
			this.soundSE_ = 0;
			return true;
		}
		
		private const int STATE_MAIN = 0;
		
		private const int STATE_CHARA = 1;
		
		private const int STATE_BODY = 2;
		
		private const int STATE_CAR = 3;
		
		/// <summary>
		/// Message painted at the bottom of the menu while wait_ is positive; wait_ is counted down
		/// in Draw, not in Update.
		/// </summary>
		public string text_ = string.Empty;
		
		/// <summary>
		/// Row index in the menu, kept between 0 and the row count minus one by the wrap in Update.
		/// </summary>
		private int select_;
		
		private int state_;
		
		/// <summary>
		/// Animation counter advanced only by the preview branches of Draw.
		/// </summary>
		private int frame_;
		
		/// <summary>
		/// Position in charaList_ while in state 1 and in carList_ while in state 3; both menu
		/// entries reset it to 0 because the two lists can differ in length.
		/// </summary>
		private int chara_;
		
		private int[] charaList_;
		
		private int[] headList_;
		
		private int[] bodyList_;
		
		private int[] carList_;
		
		private int[] driverList_;
		
		private string keyValue_ = string.Empty;
		
		public int wait_;
		
		private int scrollValue_;
		
		/// <summary>
		/// In state 2, chooses which line LEFT and RIGHT edit: 0 for the head list, 1 for the body
		/// list.
		/// </summary>
		private int select2_;
		
		private bool all_;
		
		private int keyWait_;
		
		private int headIndex_;
		
		private int bodyIndex_;
		
		private int color_;
		
		/// <summary>
		/// Position in driverList_ for the car preview.
		/// </summary>
		private int driver_;
		
		/// <summary>
		/// Value 0 to 3 that the car preview passes to DrawHuman for the tire layer.
		/// </summary>
		private int tire_;
		
		private int soundBGM_;
		
		private int soundSE_;
		
		/// <summary>
		/// Handles input for the current state_ once per frame and returns true to stay open, or
		/// the result of formMan_.Pop when soft label 3 is pushed on the menu.
		/// </summary>
		public override bool Update()
		{
			base.Update();
			bool result;
			if (this.state_ == 0)
			{
				// row++ gives each block its row number in turn, so the block order must match the
				// row order of the table in Draw. When the chain ends, row equals the row count
				// and serves as the wrap modulus for select_.
				int row = 0;
				if (this.select_ == row++)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						// LEFT passes funds minus 1000 and 0 to ClampMin; RIGHT adds 1000 with no
						// cap in this code.
						this.apdat_.save_.lngs[0] = AppData.ClampMin(this.apdat_.save_.lngs[0] - 1000L, 0L);
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.apdat_.save_.lngs[0] = this.apdat_.save_.lngs[0] + 1000L;
					}
				}
				if (this.select_ == row++)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						this.apdat_.save_.ints[22] = AppData.ClampMin(this.apdat_.save_.ints[22] - 10, 0);
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.apdat_.save_.ints[22] = this.apdat_.save_.ints[22] + 10;
					}
				}
				if (this.select_ == row++)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						this.apdat_.save_.ints[0] = AppData.ClampMin(this.apdat_.save_.ints[0] - 1, 0);
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.apdat_.save_.ints[0] = this.apdat_.save_.ints[0] + 1;
					}
				}
				// The month is stored counting from 0 and Draw adds one, so RIGHT goes through
				// ClampMax against 11, which Draw shows as month 12.
				if (this.select_ == row++)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						this.apdat_.save_.ints[1] = AppData.ClampMin(this.apdat_.save_.ints[1] - 1, 0);
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.apdat_.save_.ints[1] = AppData.ClampMax(this.apdat_.save_.ints[1] + 1, 11);
					}
				}
				// row++ sits to the left of &&, so it runs on every frame even when the key check
				// is short-circuited; placing the key test first would stop the row numbers from
				// advancing.
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					// OR with 255 sets the low eight bits of ints[6] and keeps any higher bits;
					// the entry and sponsor rows below set bits 0 and 1 of the same value.
					this.apdat_.save_.ints[6] |= 255;
					this.text_ = "フラグALL";
					this.wait_ = 20;
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					// Empty carData_ slots are skipped and every filled car gets ChangeState(1);
					// parts below get ChangeState(2) instead.
					for (int i = 0; i < this.apdat_.carData_.Length; i++)
					{
						if (this.apdat_.carData_[i] != null)
						{
							this.apdat_.carData_[i].ChangeState(1);
						}
					}
					this.text_ = "車種ALL";
					this.wait_ = 20;
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					for (int j = 0; j < this.apdat_.partsData_.Length; j++)
					{
						if (this.apdat_.partsData_[j] != null)
						{
							this.apdat_.partsData_[j].ChangeState(2);
						}
					}
					this.text_ = "パーツALL";
					this.wait_ = 20;
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					for (int k = 0; k < this.apdat_.entryData_.Length; k++)
					{
						if (this.apdat_.entryData_[k] != null)
						{
							this.apdat_.entryData_[k].ChangeState(1);
						}
					}
					this.text_ = "エントリーALL";
					this.wait_ = 20;
					this.apdat_.save_.ints[6] |= 1;
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					for (int l = 0; l < this.apdat_.sponsorData_.Length; l++)
					{
						if (this.apdat_.sponsorData_[l] != null)
						{
							this.apdat_.sponsorData_[l].ChangeState(1);
						}
					}
					this.text_ = "スポンサーALL";
					this.wait_ = 20;
					this.apdat_.save_.ints[6] |= 2;
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					// The level rises only while ints[16] is below GetRoomLevelMax; an exception
					// from RoomLevelUp is logged, and the level-up message is still shown.
					if (this.apdat_.save_.ints[16] < this.apdat_.GetRoomLevelMax())
					{
						try
						{
							this.apdat_.RoomLevelUp();
						}
						catch (System.Exception ex)
						{
							Log.Info(ex);
						}
						this.text_ = "規模拡大";
						this.wait_ = 20;
					}
					else
					{
						this.text_ = "最大です";
						this.wait_ = 20;
					}
				}
				// Only chara_ is reset on entry, and color_ carries over from the last preview;
				// the car preview entry below also resets driver_.
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					this.chara_ = 0;
					this.state_ = 1;
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					this.chara_ = 0;
					this.driver_ = 0;
					this.state_ = 3;
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					// Every non-null garage entry gains 10 on status_[0] to [3] and on durability_
					// for each press, with no limit in this code.
					for (int m = 0; m < this.apdat_.garage_.Length; m++)
					{
						if (this.apdat_.garage_[m] != null)
						{
							this.apdat_.garage_[m].status_[0] += 10;
							this.apdat_.garage_[m].status_[1] += 10;
							this.apdat_.garage_[m].status_[2] += 10;
							this.apdat_.garage_[m].status_[3] += 10;
							this.apdat_.garage_[m].durability_ += 10;
						}
					}
					this.text_ = "全マシンを+10強化しました";
					this.wait_ = 5;
				}
				if (this.select_ == row++)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						// Adding the length before % keeps the index non-negative: with a table of
						// 12 entries, LEFT from 0 gives (0 - 1 + 12) % 12 = 11.
						this.soundBGM_ = (this.soundBGM_ - 1 + AppData.BGM.Length) % AppData.BGM.Length;
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.soundBGM_ = (this.soundBGM_ + 1) % AppData.BGM.Length;
					}
					if (this.canvas_.CheckKeyPulse(Key.OK))
					{
						this.apdat_.PlayBgm(AppData.BGM[this.soundBGM_]);
					}
				}
				if (this.select_ == row++)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						this.soundSE_ = (this.soundSE_ - 1 + AppData.SE.Length) % AppData.SE.Length;
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.soundSE_ = (this.soundSE_ + 1) % AppData.SE.Length;
					}
					if (this.canvas_.CheckKeyPulse(Key.OK))
					{
						this.apdat_.PlaySe(AppData.SE[this.soundSE_]);
					}
				}
				if (this.select_ == row++ && this.canvas_.CheckKeyPulse(Key.OK))
				{
					// Calls Stop only on BGM entries whose sound reports state 2, leaving the
					// others untouched.
					for (int n = 0; n < AppData.BGM.Length; n++)
					{
						if (this.apdat_.resSound_.sound[AppData.BGM[n]].GetState() == 2)
						{
							this.apdat_.resSound_.sound[AppData.BGM[n]].Stop();
						}
					}
				}
				// The wrap uses the finished row count: with 16 rows, UP from 0 gives (0 - 1 + 16)
				// % 16 = 15, and DOWN from 15 gives 0.
				if (this.canvas_.CheckKeyRepeat(Key.UP))
				{
					this.select_ = (this.select_ - 1 + row) % row;
				}
				if (this.canvas_.CheckKeyRepeat(Key.DOWN))
				{
					this.select_ = (this.select_ + 1 + row) % row;
				}
				// Only the menu closes the form; the preview states use the same soft label to
				// return to state 0.
				if (this.apdat_.IsPushSoftLabel(3))
				{
					result = this.formMan_.Pop();
				}
				else
				{
					result = true;
				}
			}
			else if (this.state_ == 1)
			{
				// UP and DOWN cycle color_ over the ten colors 0 to 9 that Init registered; LEFT
				// and RIGHT step through charaList_.
				if (this.canvas_.CheckKeyRepeat(Key.UP))
				{
					this.color_ = (this.color_ - 1 + 10) % 10;
				}
				if (this.canvas_.CheckKeyRepeat(Key.DOWN))
				{
					this.color_ = (this.color_ + 1 + 10) % 10;
				}
				if (this.canvas_.CheckKeyRepeat(Key.LEFT))
				{
					this.chara_ = (this.chara_ - 1 + this.charaList_.Length) % this.charaList_.Length;
				}
				if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
				{
					this.chara_ = (this.chara_ + 1 + this.charaList_.Length) % this.charaList_.Length;
				}
				if (this.apdat_.IsPushSoftLabel(3))
				{
					this.state_ = 0;
				}
				result = true;
			}
			else if (this.state_ == 2)
			{
				if (this.canvas_.CheckKeyRepeat(Key.UP))
				{
					this.color_ = (this.color_ - 1 + 10) % 10;
				}
				if (this.canvas_.CheckKeyRepeat(Key.DOWN))
				{
					this.color_ = (this.color_ + 1 + 10) % 10;
				}
				if (this.canvas_.CheckKeyRepeat(Key.UP))
				{
					this.select2_ = (this.select2_ - 1 + 2) % 2;
				}
				if (this.canvas_.CheckKeyRepeat(Key.DOWN))
				{
					this.select2_ = (this.select2_ + 1) % 2;
				}
				// select2_ decides which list LEFT and RIGHT move through: the head list when 0
				// and the body list when 1.
				if (this.select2_ == 0)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						this.headIndex_ = (this.headIndex_ - 1 + this.headList_.Length) % this.headList_.Length;
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.headIndex_ = (this.headIndex_ + 1 + this.headList_.Length) % this.headList_.Length;
					}
				}
				if (this.select2_ == 1)
				{
					if (this.canvas_.CheckKeyRepeat(Key.LEFT))
					{
						this.bodyIndex_ = (this.bodyIndex_ - 1 + this.bodyList_.Length) % this.bodyList_.Length;
					}
					if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
					{
						this.bodyIndex_ = (this.bodyIndex_ + 1 + this.bodyList_.Length) % this.bodyList_.Length;
					}
				}
				if (this.apdat_.IsPushSoftLabel(3))
				{
					this.state_ = 0;
				}
				result = true;
			}
			else if (this.state_ == 3)
			{
				if (this.canvas_.CheckKeyRepeat(Key.UP))
				{
					this.color_ = (this.color_ - 1 + 10) % 10;
				}
				if (this.canvas_.CheckKeyRepeat(Key.DOWN))
				{
					this.color_ = (this.color_ + 1 + 10) % 10;
				}
				// In this state chara_ indexes carList_ rather than charaList_.
				if (this.canvas_.CheckKeyRepeat(Key.LEFT))
				{
					this.chara_ = (this.chara_ - 1 + this.carList_.Length) % this.carList_.Length;
				}
				if (this.canvas_.CheckKeyRepeat(Key.RIGHT))
				{
					this.chara_ = (this.chara_ + 1 + this.carList_.Length) % this.carList_.Length;
				}
				// The remaining key codes step driver_ through driverList_ and tire_ through the
				// four values 0 to 3.
				if (this.canvas_.CheckKeyRepeat(2L))
				{
					this.driver_ = (this.driver_ - 1 + this.driverList_.Length) % this.driverList_.Length;
				}
				if (this.canvas_.CheckKeyRepeat(4L))
				{
					this.driver_ = (this.driver_ + 1 + this.driverList_.Length) % this.driverList_.Length;
				}
				if (this.canvas_.CheckKeyRepeat(128L))
				{
					this.tire_ = (this.tire_ - 1 + 4) % 4;
				}
				if (this.canvas_.CheckKeyRepeat(256L))
				{
					this.tire_ = (this.tire_ + 1 + 4) % 4;
				}
				if (this.apdat_.IsPushSoftLabel(3))
				{
					this.state_ = 0;
				}
				result = true;
			}
			else
			{
				result = true;
			}
			return result;
		}
		
		/// <summary>
		/// Clears the screen to black and then paints the view for state_; each preview branch
		/// repaints grey and advances frame_ itself, so animation runs only while a preview is
		/// shown.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(0f, 0f, (float)MyConfig.SCREEN_WIDTH, (float)MyConfig.SCREEN_HEIGHT);
			if (this.state_ == 0)
			{
				// One row per entry, in the same order as the row++ blocks in Update. Column 0 is
				// the label and column 1 the current value.
				string[][] rows = new string[][]
				{
					new string[]
					{
						"資金",
						AppData.CommaSeparate(this.apdat_.save_.lngs[0]) + " 円"
					},
					new string[]
					{
						"研究データ",
						this.apdat_.save_.ints[22] + " P"
					},
					new string[]
					{
						"年",
						this.apdat_.save_.ints[0] + 1 + " 年"
					},
					new string[]
					{
						"月",
						this.apdat_.save_.ints[1] + 1 + " 月"
					},
					new string[]
					{
						"フラグALL",
						string.Empty
					},
					new string[]
					{
						"車種ALL",
						string.Empty
					},
					new string[]
					{
						"パーツALL",
						string.Empty
					},
					new string[]
					{
						"ｴﾝﾄﾘｰALL",
						string.Empty
					},
					new string[]
					{
						"ｽﾎﾟﾝｻｰALL",
						string.Empty
					},
					new string[]
					{
						"規模",
						"Lv." + (this.apdat_.save_.ints[16] + 1)
					},
					new string[]
					{
						"ｷｬﾗｸﾀ確認",
						string.Empty
					},
					new string[]
					{
						"車確認",
						string.Empty
					},
					new string[]
					{
						"ﾏｼﾝ強化",
						string.Empty
					},
					new string[]
					{
						"BGM",
						this.apdat_.resSound_.list_[2][AppData.BGM[this.soundBGM_]]
					},
					new string[]
					{
						"SE",
						this.apdat_.resSound_.list_[2][AppData.SE[this.soundSE_]]
					},
					new string[]
					{
						"BGM停止",
						string.Empty
					}
				};
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				for (int i = 0; i < rows.Length; i++)
				{
					// Rows sit 14 pixels apart starting at y 10, so row 15 lands at 220, and the
					// ring at x 5 marks select_.
					g.DrawString(rows[i][0], 20f, (float)(10 + i * 14));
					g.DrawString(rows[i][1], 120f, (float)(10 + i * 14));
					if (this.select_ == i)
					{
						g.DrawString("○", 5f, (float)(10 + i * 14));
					}
				}
				int wait;
				// Post-decrement means the message shows while wait_ was above zero before this
				// draw, so wait_ = 20 keeps it up for 20 draws; the countdown follows draws, not
				// Update calls.
				wait = this.wait_--;
				if (wait > 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(0, 255, 255));
					g.DrawString(this.text_, 2f, (float)(MyConfig.SCREEN_HEIGHT - 14));
				}
			}
			else if (this.state_ == 1)
			{
				int color = this.color_;
				// Taking the remainder by int.MaxValue wraps frame_ to 0 after int.MaxValue - 1,
				// so the counter does not overflow.
				this.frame_ = (this.frame_ + 1) % int.MaxValue;
				int charaIndex = this.charaList_[this.chara_];
				g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
				g.FillRect(0f, 0f, (float)MyConfig.SCREEN_WIDTH, (float)MyConfig.SCREEN_HEIGHT);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				// The number shown is the position in charaList_, not the characters_ index.
				g.DrawString("キャラ  << " + StringUtil.FormatString(JString.ValueOf(this.chara_), 2) + " >>", 20f, 10f);
				Character character = this.apdat_.characters_[charaIndex];
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(character.name_, 20f, 24f);
				g.DrawString("↑" + AppData.TEAMCOLOR_NAME[this.color_] + "↓", 140f, 10f);
				// Uses the same flag 4 test that builds driverList_; these characters get a
				// different first row of sprite sets and an extra row at y 166, on a grid whose
				// columns are 29 pixels apart from x 15 and whose rows are 32 pixels apart.
				if (character.Check(4))
				{
					this.apdat_.DrawHuman(g, 15, 70, 1, this.apdat_.GetBodyFrame(1, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 44, 70, 3, this.apdat_.GetBodyFrame(3, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 73, 70, 4, this.apdat_.GetBodyFrame(3, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 15, 102, 17, this.apdat_.GetBodyFrame(17, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 44, 102, 18, this.apdat_.GetBodyFrame(18, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 73, 102, 19, this.apdat_.GetBodyFrame(19, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 102, 102, 20, this.apdat_.GetBodyFrame(20, this.frame_), character.id_, 0, -1, color);
					// Set 14 shows a pair of frames per cell: frame_ / 8 % 2 flips between 0 and 1
					// every 8 draws, so the four cells cycle 0/1, 2/3, 4/5 and 6/7.
					this.apdat_.DrawHuman(g, 15, 134, 14, 0 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 44, 134, 14, 2 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 73, 134, 14, 4 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 102, 134, 14, 6 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 15, 166, 25, this.apdat_.GetBodyFrame(25, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 44, 166, 26, this.apdat_.GetBodyFrame(25, this.frame_), character.id_, 0, -1, color);
				}
				else
				{
					this.apdat_.DrawHuman(g, 15, 70, 8, this.apdat_.GetBodyFrame(8, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 44, 70, 10, this.apdat_.GetBodyFrame(10, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 73, 70, 11, this.apdat_.GetBodyFrame(11, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 15, 102, 17, this.apdat_.GetBodyFrame(17, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 44, 102, 18, this.apdat_.GetBodyFrame(18, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 73, 102, 19, this.apdat_.GetBodyFrame(19, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 102, 102, 20, this.apdat_.GetBodyFrame(20, this.frame_), character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 15, 134, 14, 0 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 44, 134, 14, 2 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 73, 134, 14, 4 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
					this.apdat_.DrawHuman(g, 102, 134, 14, 6 + this.frame_ / 8 % 2, character.id_, 0, -1, color);
				}
			}
			else if (this.state_ == 3)
			{
				int color = this.color_;
				this.frame_ = (this.frame_ + 1) % int.MaxValue;
				int carIndex = this.carList_[this.chara_];
				g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
				g.FillRect(0f, 0f, (float)MyConfig.SCREEN_WIDTH, (float)MyConfig.SCREEN_HEIGHT);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString("車  << " + StringUtil.FormatString(JString.ValueOf(this.chara_), 2) + " >>", 20f, 10f);
				g.DrawString("↑" + AppData.TEAMCOLOR_NAME[this.color_] + "↓", 140f, 10f);
				g.DrawString(string.Concat(new object[]
				{
					"<<1 [",
					this.driver_,
					"/",
					this.driverList_.Length,
					"] ",
					this.apdat_.characters_[this.driverList_[this.driver_]].name_,
					" 2>>"
				}), 80f, 24f);
				g.DrawString(string.Concat(new object[]
				{
					"<<7 [",
					this.tire_,
					"/",
					4,
					"]  8>>"
				}), 80f, 38f);
				CarData carData = this.apdat_.carData_[carIndex];
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(carData.name_, 20f, 24f);
				// Cell i uses frame i on a 4 by 2 grid, with x = 30 + (i % 4) * 55 and y = 90 + 40
				// * (i / 4); for example, i = 5 is drawn at 85, 130.
				int driverChara = this.driverList_[this.driver_];
				for (int i = 0; i < 8; i++)
				{
					int x = 30 + i % 4 * 55;
					int y = 90 + 40 * (i / 4);
					int carId = carData.id_ + 1000;
					int body = 2;
					// Layers are drawn in the order 2, 1, 0, driver, then 3, and each call paints
					// over the ones before it.
					this.apdat_.DrawHuman(g, x, y, 2, i, carId, 0, -1, color);
					// Layer 1 adds 8 to the frame whenever frame_ / 2 % 2 is 1, and it also
					// receives tire_.
					this.apdat_.DrawHuman(g, x, y, 1, i + ((this.frame_ / 2 % 2 == 1) ? 8 : 0), carId, 0, -1, color, this.tire_);
					// For cars with flag 4, y drops by one pixel on alternate 3-draw spans;
					// because this comes after layers 2 and 1, only layer 0, the driver and layer
					// 3 move.
					if (carData.Check(4) && this.frame_ / 3 % 2 == 1)
					{
						y--;
					}
					this.apdat_.DrawHuman(g, x, y, 0, i, carId, 0, -1, color);
					int[] driverOffset = carData.GetDriverOffset(i);
					// The driver uses sprite set 2, held in body, with the character from
					// driverList_, placed at the cell position plus the offset that
					// GetDriverOffset returns for frame i.
					this.apdat_.DrawHuman(g, x + driverOffset[0], y + driverOffset[1], body, i, driverChara, 0, -1, color);
					if (carData.Check(2))
					{
						this.apdat_.DrawHuman(g, x, y, 3, i, carId, 0, -1, color);
					}
				}
			}
			else if (this.state_ == 2)
			{
				this.frame_ = (this.frame_ + 1) % int.MaxValue;
				g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
				g.FillRect(0f, 0f, (float)MyConfig.SCREEN_WIDTH, (float)MyConfig.SCREEN_HEIGHT);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				// The line being edited gets the << >> markers, and the other line is padded with
				// spaces to the same width.
				if (this.select2_ == 0)
				{
					g.DrawString("頭  << " + StringUtil.FormatString(JString.ValueOf(this.headList_[this.headIndex_]), 2) + " >>", 20f, 10f);
				}
				else
				{
					g.DrawString("頭     " + StringUtil.FormatString(JString.ValueOf(this.headList_[this.headIndex_]), 2) + "   ", 20f, 10f);
				}
				if (this.select2_ == 1)
				{
					g.DrawString("体  << " + StringUtil.FormatString(JString.ValueOf(this.bodyList_[this.bodyIndex_]), 2) + " >>", 20f, 24f);
				}
				else
				{
					g.DrawString("体     " + StringUtil.FormatString(JString.ValueOf(this.bodyList_[this.bodyIndex_]), 2) + "   ", 20f, 24f);
				}
				for (int j = 0; j < 4; j++)
				{
					this.DrawHuman(g, 15 + j * 29, 102, 1, 0, this.bodyList_[this.bodyIndex_], this.headList_[this.headIndex_]);
				}
			}
		}
		
		/// <summary>
		/// Draws one frame of a sprite set from resBody_ with a chosen head and body; each sprite
		/// entry gives its image slot in [1], values in [2] to [5] that go to DrawImage, and an
		/// offset in [6] and [7] that is added to x and y.
		/// </summary>
		public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int body, int head)
		{
			ResourceManager resourceManager = this.apdat_.resBody_;
			foreach (int[] sprite in resourceManager.seb[sebId].GetSprites(frame))
			{
				Image[] images = resourceManager.img;
				int sx = sprite[2];
				int sy = sprite[3];
				int image = sprite[1];
				// A slot below 0 draws nothing, slot 0 is replaced by the head image from
				// resHead_, slots 1 to 9 are skipped, and any slot from 10 up is replaced by the
				// body image, so the sprite's own number is not used for it.
				if (image < 0)
				{
					continue;
				}
				if (image == 0)
				{
					images = apdat_.resHead_.img;
					image = head;
				}
				else
				{
					if (image < 10)
					{
						continue;
					}
					// Body values below 100 are shifted by 10 into the resBody_ images, and larger
					// values are used as they are: body 5 draws img[15] and body 120 draws
					// img[120].
					if (body < 100)
					{
						image = 10 + body;
					}
					else
					{
						image = body;
					}
				}
				g.DrawImage(images[image], (float)(x + sprite[6]), (float)(y + sprite[7]), sx, sy, sprite[4], sprite[5]);
			}
		}
		
		public override bool Resume()
		{
			return base.Resume();
		}
		
		public override bool Finish()
		{
			base.Finish();
			return true;
		}
		
		/// <summary>
		/// Always reports false for this form.
		/// </summary>
		public override bool CheckMainWindow()
		{
			return false;
		}
	}
}

/*
 * Runs the title screen and its save-slot chooser. Init loads the title and chip resources,
 * rebuilds the character, car and parts tables from the system save and carry-over rows, and
 * builds one player car plus ten colour models. Each Update scrolls a roadside scene of guard
 * rails and trees by the player car's speed, slides the bririlin sprites into view, then handles
 * input for state 0 (start menu) or state 1 (slot chooser). Draw renders all of this from the same
 * fields and registers touch areas whose values return through SetTouchValue. Finish disposes the
 * three resources Init loaded.
 */
using form;
using bririlin.extension;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.device;
using game;
using java.lang;
using java.util;
using bririlin.unity.graph;
using bririlin.unity.util;
using bririlin.unity.surface;
using bririlin.common.cfg;
using data;
using bririlin.unity.io;
using main;
using cfg;
using menu;
using surface;
using system.form;
using System;

namespace form
{
	public class TitleForm : MyFormBase
	{
		/// <summary>
		/// state_ values: 0 is the start menu, 1 the save-slot chooser; ChangeState also uses them
		/// as rows of softLabels_.
		/// </summary>
		private const int STATE_MENU = 0;

		private const int STATE_SAVESLOT = 1;

		private const int MENU_START = 0;

		private const int MENU_RANKING = 1;

		private const int MENU_END = 2;

		internal int x_ = 60;

		internal int y_ = 60;

		/// <summary>
		/// Animation counter for the logo, cursor and arrows; Update wraps it to 0 before it
		/// reaches int.MaxValue.
		/// </summary>
		internal int frame_ = 0;

		internal long[] time_;

		private int state_ = 0;

		private int selMenu_ = 0;

		private int titleY_ = 0;

		private int titleFrame_ = 0;

		/// <summary>
		/// Consecutive frames with key 2048 held; drops to 0 on the first frame it is released.
		/// </summary>
		private int poundPressCount_ = 0;

		private bool starMode_ = false;

		/// <summary>
		/// 0 selects the suspend entry of a slot (sysSave_ ints[8 + slot]), 1 the regular save
		/// entry (ints[6 + slot]); -1 in either entry means empty.
		/// </summary>
		private int selectSaveType_;

		/// <summary>
		/// Save slot 0 or 1; starts at the slot stored in sysSave_ ints[10].
		/// </summary>
		private int selectSave_;

		private int currentSave_;

		public string newGameName_;

		public int newGameFrame1_ = 0;

		public int newGameFrame2_ = 0;

		public Vector carModels_ = new Vector();

		public Vector cars_ = new Vector();

		/// <summary>
		/// Each element is int[2] {x in thousandths of a pixel, sprite pattern 16 plus Random(7)};
		/// index 0 always holds the leftmost rail because new rails are inserted at the front.
		/// </summary>
		public java.util.Vector gueardRail_;

		private int guardRailCount_;

		/// <summary>
		/// Each element is int[2] {x in thousandths of a pixel, frame picked from tree_}; new trees
		/// are inserted at index 0, to the left of the others.
		/// </summary>
		public java.util.Vector trees_;

		private int treeCount_;

		private int carWait_;

		public game.Human myCar_;

		private int bririlinWait_;

		private int bririlinY_;

		private int bririlinFrame_;

		private bool bririlin_;

		/// <summary>
		/// The two frames a tree may use: one random frame from Random(5), and frame 5.
		/// </summary>
		private int[] tree_;

		/// <summary>
		/// One counter per side sprite: 0..24 while its bounce runs, negative while idle and
		/// counting down toward the next chance to start.
		/// </summary>
		private int[] bririlinSupport_;

		/// <summary>
		/// Row per state, each a pair of indices into AppData.softLabels_; row 0 gives labels 11
		/// and 2, which Update tests in state 0, and row 1 gives 0 and 3, where 3 returns to the
		/// menu.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[3][]
		{
			new int[2]
			{
				11,
				2
			},
			new int[2]
			{
				0,
				3
			},
			new int[2]
			{
				0,
				3
			}
		};

		public TitleForm() : base(1)
		{
		}

		public override string ToString()
		{
			return "TitleForm:" + state_;
		}

		/// <summary>
		/// Loads the title resources and resets all scene state; runs before the first Update,
		/// which reads gueardRail_, trees_ and myCar_ without null checks.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			canvas_.SetBackground(Graphics.GetColorOfRGB(255, 255, 255));
			canvas_.DecideKeyState();
			apdat_.resTitle_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat_.resTitle_.Load(RecordStore.ReadRecord(1, 2), 3);
			// Chip resources 2 and 1 load only if absent; Finish disposes and nulls them, so the
			// next Init loads them again.
			if (apdat_.resChip_[2] == null)
			{
				apdat_.resChip_[2] = new ResourceManager(string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				apdat_.resChip_[2].Load(RecordStore.ReadRecord(1, 20), 3);
			}
			if (apdat_.resChip_[1] == null)
			{
				apdat_.resChip_[1] = new ResourceManager(string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				apdat_.resChip_[1].Load(RecordStore.ReadRecord(1, 21), 3);
			}
			gueardRail_ = new java.util.Vector();
			trees_ = new java.util.Vector();
			guardRailCount_ = 0;
			treeCount_ = 0;
			carWait_ = 0;
			bririlinWait_ = 0;
			bririlinY_ = 240;
			bririlinFrame_ = 0;
			bririlin_ = false;
			bririlinSupport_ = new int[2];
			bririlinSupport_[0] = -1;
			bririlinSupport_[1] = -1;
			tree_ = new int[2];
			tree_[0] = AppData.Random(5);
			tree_[1] = 5;
			newGameName_ = MyFormBase.LT("すくすくﾚｰｼﾝｸﾞ") + "\b";
			ChangeState(0);
			titleY_ = 0;
			selMenu_ = 0;
			selectSave_ = apdat_.sysSave_.ints[10];
			currentSave_ = apdat_.sysSave_.ints[10];
			selectSaveType_ = 1;
			SoundPlayer soundPlayer = SoundPlayer.GetInstance();
			// Volume is the stored level times 51, e.g. level 5 gives 255; a level of 0 also mutes
			// that channel.
			soundPlayer.SetVolume(0, apdat_.sysSave_.ints[3] * 51);
			soundPlayer.SetMute(0, apdat_.sysSave_.ints[3] == 0);
			soundPlayer.SetVolume(1, apdat_.sysSave_.ints[4] * 51);
			soundPlayer.SetMute(1, apdat_.sysSave_.ints[4] == 0);
			apdat_.PlayBgm(0);
			poundPressCount_ = 0;
			starMode_ = false;
			titleFrame_ = 0;
			// The character table is rebuilt from characterSource_ each time, then passed through
			// AdjustDataList before any index lookup below.
			apdat_.characters_ = new Character[apdat_.characterSource_.Length];
			int i;
			for (i = 0; i < apdat_.characterSource_.Length; i++)
			{
				apdat_.characters_[i] = new Character(i, apdat_.characterSource_[i]);
			}
			apdat_.characters_ = (Character[])apdat_.AdjustDataList(apdat_.characters_, 0);
			Vector unknownChars = new Vector();
			for (i = 0; i < apdat_.sysSave_.bins[0].Length; i++)
			{
				if (apdat_.sysSave_.bins[0][i] > 0)
				{
					Character character = apdat_.characters_[i];
					if (!character.Check(16))
					{
						unknownChars.AddElement(new JInteger(i));
					}
				}
			}
			Vector models = new Vector();
			cars_ = new Vector();
			carModels_ = new Vector();
			int j;
			// Ten model cars with id 1000 and colours 0..9; NewGame hands this list to the
			// new-game dialog, and it also goes to UpdateResource with the player car.
			for (j = 0; j < 10; j++)
			{
				game.Human human = new game.Human(1, 1000);
				human.color_ = j;
				carModels_.AddElement(human);
				models.AddElement(human);
			}
			// The player car takes its model, colour and driver from sysSave_ ints[12], ints[14]
			// and ints[13].
			myCar_ = new game.Human(1, apdat_.sysSave_.ints[12]);
			myCar_.color_ = apdat_.sysSave_.ints[14];
			myCar_.driver_ = apdat_.sysSave_.ints[13];
			// With no stored driver, the first character passing Check(4) drives; if none passes,
			// driver_ stays -1.
			if (myCar_.driver_ == -1)
			{
				for (i = 0; i < apdat_.characters_.Length; i++)
				{
					if (apdat_.characters_[i].Check(4))
					{
						myCar_.driver_ = i;
						break;
					}
				}
			}
			cars_.AddElement(myCar_);
			int index;
			for (index = 0; index < cars_.Size(); index++)
			{
				models.AddElement(cars_.ElementAt(index));
			}
			apdat_.teamData_[0].color_ = apdat_.sysSave_.ints[15];
			apdat_.UpdateResource(models);
			// Each car is reset, then restored from its takeCars_ row when take[0] is 1:
			// take[1..4] are status, take[5..8] tune counts, take[9] the level.
			for (index = 0; index < apdat_.carData_.Length; index++)
			{
				CarData car = apdat_.carData_[index];
				car.NewGame();
				car.state_ = 0;
				int[] take = apdat_.takeCars_[index];
				if (take[0] == 1)
				{
					car.state_ = 1;
					car.status_[0] = take[1];
					car.status_[1] = take[2];
					car.status_[2] = take[3];
					car.status_[3] = take[4];
					car.level_ = take[9];
					car.tuneCount_[0] = take[5];
					car.tuneCount_[1] = take[6];
					car.tuneCount_[2] = take[7];
					car.tuneCount_[3] = take[8];
				}
			}
			for (int partIndex = 0; partIndex < apdat_.partsData_.Length; partIndex++)
			{
				PartsData parts = apdat_.partsData_[partIndex];
				parts.NewGame();
				parts.state_ = 0;
				int[] takePart = apdat_.takeParts_[partIndex];
				// A carried-over part gets state 2; any other part stays at state 0.
				if (takePart[0] == 1)
				{
					parts.state_ = 2;
					parts.level_ = takePart[7];
					parts.tuneCount_ = takePart[6];
					// Parts carry-over fills only the first tuneBonus_ row from takePart[1..], with
					// tune count at 6 and level at 7.
					for (int k = 0; k < parts.tuneBonus_.Length; k++)
					{
						parts.tuneBonus_[0][k] = takePart[1 + k];
					}
				}
			}
			IApplication currentApp = IApplication.GetCurrentApp();
			// Linear filtering is enabled when either screen side is 480 pixels or less.
			canvas_.SetLinearFilterEnable(currentApp.GetWidth() <= 480 || currentApp.GetHeight() <= 480);
			if (Config.TRIAL_VERSION && GameDefines.ADMOB_ENABLE)
			{
				// In landscape the orientation is stepped by one modulo 4 before storing in
				// ints[16], e.g. 3 becomes 0.
				int orientation = app_.GetOrientation();
				if (app_.GetWidth() > app_.GetHeight())
				{
					orientation = (orientation + 1) % 4;
				}
				apdat_.sysSave_.ints[16] = orientation;
			}
			app_.ResetOrientation();
			return true;
		}

		/// <summary>
		/// Advances the scene, then handles input for state_; returning from a branch ends the
		/// frame early, and form changes go through formMan_.
		/// </summary>
		public override bool Update()
		{
			base.Update();
			// titleFrame_ stops at 2147483646 instead of overflowing, so the easing input stays
			// positive.
			titleFrame_ = AppData.ClampMax(titleFrame_ + 1, 2147483646);
			frame_ = (frame_ + 1) % 2147483647;
			// Saved before this frame's key check so the release of a short hold can be detected
			// below.
			int lastPoundPressCount = poundPressCount_;
			if (canvas_.CheckKeyState(2048))
			{
				poundPressCount_++;
				if (poundPressCount_ > 40)
				{
					starMode_ = true;
				}
			}
			else
			{
				poundPressCount_ = 0;
			}
			titleY_ = Graph.Easing(10, 125, 15, titleFrame_, -50);
			// Seeds the rails on the first frame: l runs 240, 180, ... -240, giving nine rails 60
			// px apart, each inserted at index 0 so index 0 ends at -240000; a pattern is rerolled
			// until it differs from the previous one.
			if (gueardRail_.Size() == 0)
			{
				int lastPattern = -1;
				for (int l = 240; l >= -240; l -= 60)
				{
					int pattern = 16 + AppData.Random(7);
					for (; lastPattern == pattern; pattern = 16 + AppData.Random(7))
					{
					}
					gueardRail_.InsertElementAt(new int[2]
					{
						l * 1000,
						pattern
					}, 0);
					guardRailCount_++;
					lastPattern = pattern;
				}
			}
			int spawnCount = 0;
			// Rails move right by rapid_ * 600 thousandths per frame, e.g. at full speed 10 that
			// is 6000, or 6 px; rails past 240 px are removed and counted for replacement.
			for (int i = gueardRail_.Size() - 1; i >= 0; i--)
			{
				int[] rail = (int[])gueardRail_.ElementAt(i);
				rail[0] += (int)(myCar_.rapid_ * 600f);
				if (rail[0] > 240000)
				{
					gueardRail_.RemoveElementAt(i);
					spawnCount++;
				}
			}
			// Each removed rail is replaced 60 px left of the current leftmost one, with a pattern
			// rerolled until it differs from that neighbour, so spacing stays at 60 px.
			for (; spawnCount > 0; spawnCount--)
			{
				int[] farthest = (int[])gueardRail_.ElementAt(0);
				int pattern = 16 + AppData.Random(7);
				for (; pattern == farthest[1]; pattern = 16 + AppData.Random(7))
				{
				}
				gueardRail_.InsertElementAt(new int[2]
				{
					farthest[0] - 60000,
					pattern
				}, 0);
				guardRailCount_++;
			}
			spawnCount = 0;
			// An empty tree list gets three trees; trees past 400 px are removed and replaced the
			// same way as rails.
			if (trees_.Size() == 0)
			{
				spawnCount = 3;
			}
			for (int j = trees_.Size() - 1; j >= 0; j--)
			{
				int[] tree = (int[])trees_.ElementAt(j);
				tree[0] += (int)(myCar_.rapid_ * 600f);
				if (tree[0] > 400000)
				{
					trees_.RemoveElementAt(j);
					spawnCount++;
				}
			}
			for (; spawnCount > 0; spawnCount--)
			{
				int[] front = null;
				if (trees_.Size() > 0)
				{
					front = (int[])trees_.ElementAt(0);
				}
				int frontX = 0;
				if (front != null)
				{
					frontX = front[0];
				}
				// The new tree goes at least 100000 left of the front tree, plus Random(200) *
				// 1000; frontX is capped at -60, so with no trees it starts from -60, e.g. Random
				// giving 50 places the tree at -150060.
				if (frontX > -60)
				{
					frontX = -60;
				}
				trees_.InsertElementAt(new int[2]
				{
					frontX - 100000 - AppData.Random(200) * 1000,
					tree_[AppData.Random(tree_.Length)]
				}, 0);
				treeCount_++;
			}
			// Cars move left by their own speed; Draw positions everything relative to myCar_.x_,
			// so this motion is what scrolls the scene.
			for (int count = 0; count < cars_.Size(); count++)
			{
				game.Human human = (game.Human)cars_.ElementAt(count);
				human.x_ -= human.rapid_;
			}
			// carWait_ is tested before it increments, so acceleration begins on the 17th Update;
			// speed then rises 0.2 per frame and reaches the cap of 10 after 50 frames.
			if (carWait_++ > 15)
			{
				myCar_.rapid_ = AppData.ClampMax(myCar_.rapid_ + 0.2f, 10f);
			}
			if (bririlin_)
			{
				bririlinFrame_ = (bririlinFrame_ + 1) % 2147483647;
				// A running counter ends after 24 frames and goes to -1; an idle one keeps
				// counting down and, at -60 or below, restarts with a one-in-Random(50) chance
				// each frame.
				for (int m = 0; m < bririlinSupport_.Length; m++)
				{
					if (bririlinSupport_[m] >= 0)
					{
						bririlinSupport_[m]++;
						if (bririlinSupport_[m] > 24)
						{
							bririlinSupport_[m] = -1;
						}
					}
					else
					{
						bririlinSupport_[m]--;
						if (bririlinSupport_[m] <= -60 && AppData.Random(50) == 0)
						{
							bririlinSupport_[m] = 0;
						}
					}
				}
			}
			else
			{
				bririlinWait_++;
				// After 400 frames the sprites rise 10 px per frame from 240: 230, 220, 210, 200,
				// then 190 is clamped to 198 and the idle animation takes over.
				if (bririlinWait_ >= 400)
				{
					bririlinY_ -= 10;
					if (bririlinY_ <= 198)
					{
						bririlinY_ = 198;
						bririlin_ = true;
					}
				}
			}
			if (state_ == 0)
			{
				if (Config.DEBUG_CMD_DEV)
				{
					// Fires once on release of a short hold: the counter has just dropped to 0
					// while the previous frame held it between 1 and 19. Holds past 40 frames set
					// starMode_ instead.
					if (poundPressCount_ == 0 & 0 < lastPoundPressCount && lastPoundPressCount < 20)
					{
						if (!Config.PTW)
						{
							// Clears bit 1 of ints[1], zeroes ints[2], erases every record in
							// store 1, rewrites the system save and returns to the boot form; a
							// failure is only logged when Config.PRINT is set.
							apdat_.sysSave_.ints[1] = bririlin.unity.util.BitUtil.Off(apdat_.sysSave_.ints[1], 1);
							apdat_.sysSave_.ints[2] = 0;
							RecordStore recordStore = null;
							try
							{
								recordStore = RecordStore.OpenRecordStore(1);
								recordStore.RemoveAllRecord();
								apdat_.SaveSystem();
							}
							catch (System.Exception e)
							{
								if (Config.PRINT)
								{
									bririlin.unity.util.Log.Info(e);
								}
							}
							finally
							{
								if (recordStore != null)
								{
									try
									{
										recordStore.CloseRecordStore();
									}
									catch (System.Exception)
									{
									}
								}
								recordStore = null;
							}
							return formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
						}
					}
				}
				apdat_.resCom_.seb[0].Frame();
				if (canvas_.CheckKeyRepeat(Key.UP))
				{
					// Two menu entries, wrapping: UP from 0 gives 1, DOWN from 1 gives 0.
					selMenu_ = (selMenu_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Key.DOWN))
				{
					selMenu_ = (selMenu_ + 1 + 2) % 2;
				}
				// value1_ records which dialog was pushed; result_ 0 is its first button. Value 0
				// quits by removing all forms, 1 opens the site, and any other result just drops
				// the dialog.
				if (dialog_ != null)
				{
					if (dialog_.value1_ == 0 && dialog_.result_ == 0)
					{
						dialog_ = null;
						return formMan_.RemoveAllForms();
					}
					if (dialog_.value1_ == 1 && dialog_.result_ == 0)
					{
						dialog_ = null;
						Canvas.OpenBrowser(GameDefines.URL_SITE);
					}
					else if (Config.DEBUG && dialog_.value1_ == 2 && dialog_.result_ == 0)
					{
						dialog_ = null;
						byte[] body = Http.Connect("http://debug.example/appli_debug/paddock/xls.dat", null, false);
						Log.Info("DL size=" + body.Length, null);
						RecordStore recordStore = null;
						try
						{
							recordStore = RecordStore.OpenRecordStore(0);
							// Store 0 gets the downloaded body appended while it has fewer than
							// six records, otherwise it overwrites record 5.
							if (recordStore.GetNumRecords() - 1 < 5)
							{
								Log.Info("addRecord", null);
								recordStore.AddRecord(body);
							}
							else
							{
								Log.Info("writeRecord", null);
								recordStore.WriteRecord(5, body);
							}
						}
						finally
						{
							if (recordStore != null)
							{
								recordStore.CloseRecordStore();
							}
							recordStore = null;
						}
						formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
						return true;
					}
					dialog_ = null;
				}
				if (apdat_.IsPushSoftLabel(2))
				{
					// Soft label 2 is the right label of state 0; when the quit flag is set the
					// SDK quit call replaces the confirmation dialog.
					if (GameDefines.B_NeedCallSDKQuit)
					{
						TalkingDataGA.DoSDKCallQuit();
						return true;
					}
					dialog_ = SubForm.MakeDialog("ゲームを終了します", "はい\tいいえ", 1);
					dialog_.value1_ = 0;
					return formMan_.Push(dialog_);
				}
				else if (apdat_.IsPushSoftLabel(11))
				{
					Canvas.OpenBrowser(GameDefines.URL_SITE);
					return true;
				}
				else if (canvas_.CheckKeyPulse(Key.OK))
				{
					// Entry 0 opens the slot chooser; entry 1 opens the ranking form, or in trial
					// builds the store page for the package name with its last character removed.
					if (selMenu_ == 0)
					{
						ChangeState(1);
					}
					else if (selMenu_ == 1)
					{
						if (Config.TRIAL_VERSION)
						{
							string packageName = IApplication.GetCurrentApp().GetPackageName();
							packageName = StringEx.SubstringJ(packageName, 0, StringEx.Length(packageName) - 1);
							Canvas.OpenBrowser("market://details?id=" + packageName);
						}
						else
						{
							RankForm.CALL_FORM = 0;
							return Push(new RankForm());
						}
					}
				}
				// In star mode keys 2 and 4 upload save data for the selected slot; the debug
				// branch below runs only when neither fires.
				if (starMode_ && canvas_.CheckKeyPulse(2))
				{
					AppData.currentSaveSlot_ = selectSave_;
					apdat_.SendSaveData("送信SYSTEM:" + apdat_.sysSave_.strs[10], true);
				}
				else if (starMode_ && canvas_.CheckKeyPulse(4))
				{
					AppData.currentSaveSlot_ = selectSave_;
					apdat_.SendSaveData("送信ALL:" + apdat_.sysSave_.strs[10], 2);
				}
				else if (Config.DEBUG_CMD_DEV)
				{
					if (!Config.PTW)
					{
						if (canvas_.CheckKeyPulse(2))
						{
							RecordStore recordStore = null;
							// Downloads a save into record 1 + currentSaveSlot_ of store 0 and
							// stamps that slot's entry with progress 300, money string "120" and a
							// fixed name before saving the system data.
							string url = Config.URL_SP + "&ver=" + 220 + "&load=save.bin";
							try
							{
								byte[] value = Http.Connect(url, null, false);
								recordStore = RecordStore.OpenRecordStore(0);
								recordStore.WriteRecord(1 + AppData.currentSaveSlot_, value);
								apdat_.sysSave_.ints[6 + AppData.currentSaveSlot_] = 300;
								apdat_.sysSave_.strs[6 + AppData.currentSaveSlot_] = "120";
								apdat_.sysSave_.strs[2 + AppData.currentSaveSlot_] = "[受信データ]";
								apdat_.SaveSystem();
								bririlin.unity.ui.Dialog dialog = new bririlin.unity.ui.Dialog(0, "完了");
								dialog.SetText("セーブデータの上書き完了");
								dialog.Show();
							}
							catch (System.Exception)
							{
								bririlin.unity.ui.Dialog errorDialog = new bririlin.unity.ui.Dialog(0, "エラー");
								errorDialog.SetText("通信失敗");
								errorDialog.Show();
							}
							finally
							{
								if (recordStore != null)
								{
									try
									{
										recordStore.CloseRecordStore();
									}
									catch (System.Exception)
									{
									}
								}
								recordStore = null;
							}
						}
					}
				}
			}
			else if (state_ == 1)
			{
				apdat_.resCom_.seb[0].Frame();
				// LEFT/RIGHT switch between the two slots and UP/DOWN between suspend and save
				// entries, each wrapping within 0..1.
				if (canvas_.CheckKeyRepeat(Key.LEFT))
				{
					selectSave_ = (selectSave_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Key.RIGHT))
				{
					selectSave_ = (selectSave_ + 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Key.UP))
				{
					selectSaveType_ = (selectSaveType_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Key.DOWN))
				{
					selectSaveType_ = (selectSaveType_ + 1 + 2) % 2;
				}
				// The suspend entry cannot stay selected on a slot with no suspend data; selection
				// falls back to the save entry.
				if (selectSaveType_ == 0 && apdat_.sysSave_.ints[8 + selectSave_] == -1)
				{
					selectSaveType_ = 1;
				}
				if (dialog_ != null)
				{
					// Result 0 continues, 1 starts a new game, 2 empties the selected entry by
					// writing -1 and saving, ignoring save failures; the frame then ends returning
					// false.
					if (dialog_.result_ == 0)
					{
						ContinueGame();
					}
					else if (dialog_.result_ == 1)
					{
						NewGame();
					}
					else if (dialog_.result_ == 2)
					{
						apdat_.sysSave_.ints[((selectSaveType_ == 0) ? 8 : 6) + selectSave_] = -1;
						try
						{
							apdat_.SaveSystem();
						}
						catch (System.Exception)
						{
						}
					}
					dialog_ = null;
					return false;
				}
				if (canvas_.CheckKeyPulse(Key.OK))
				{
					// An existing suspend entry loads at once; an existing save entry opens a menu
					// SubForm whose y, 97 or 144, follows the 47 px row spacing in Draw; an empty
					// entry starts a new game.
					if (apdat_.sysSave_.ints[((selectSaveType_ == 0) ? 8 : 6) + selectSave_] != -1)
					{
						if (selectSaveType_ == 0)
						{
							ContinueGame();
							return true;
						}
						dialog_ = new SubForm(17, 136, 97 + selectSaveType_ * 47);
						dialog_.value1_ = selectSave_;
						return Push(dialog_);
					}
					NewGame();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					ChangeState(0);
				}
				else if (starMode_ && canvas_.CheckKeyPulse(1))
				{
					AppData.currentSaveSlot_ = selectSave_;
					apdat_.SendSaveData("ユーザーによる送信:" + apdat_.sysSave_.strs[10]);
				}
				else if (starMode_ && canvas_.CheckKeyPulse(2))
				{
					AppData.currentSaveSlot_ = selectSave_;
					apdat_.SendSaveData("送信SYSTEM:" + apdat_.sysSave_.strs[10], true);
				}
				else if (starMode_ && canvas_.CheckKeyPulse(4))
				{
					AppData.currentSaveSlot_ = selectSave_;
					apdat_.SendSaveData("送信ALL:" + apdat_.sysSave_.strs[10], 2);
				}
			}
			// Checked after either state: in star mode key 1024 asks to re-download resources and,
			// on answer 4, does so and returns to the boot form.
			if (starMode_ && canvas_.CheckKeyPulse(1024))
			{
				bririlin.unity.ui.Dialog dialog = new bririlin.unity.ui.Dialog(3, "データの再ダウンロード");
				dialog.SetText("データを再ダウンロードしますか？\n※セーブデータは消えません");
				if (dialog.Show() == 4)
				{
					apdat_.ResourceReDownload();
					return formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
				}
			}
			return true;
		}

		/// <summary>
		/// Checks the selected entry again, clears the soft labels, loads the slot (the flag marks
		/// suspend data) and switches to the room form; on any exception save_ is cleared and a
		/// load-failure dialog is pushed instead.
		/// </summary>
		private void ContinueGame()
		{
			if (apdat_.sysSave_.ints[((selectSaveType_ == 0) ? 8 : 6) + selectSave_] != -1)
			{
				try
				{
					canvas_.SetSoftLabel(string.Empty, string.Empty, null, null);
					canvas_.UpdateSoftLabel();
					apdat_.LoadGame(selectSave_, selectSaveType_ == 0);
					formMan_.ChangeCurrentForm(apdat_.frmRoom_, false);
				}
				catch (System.Exception e)
				{
					apdat_.save_ = null;
					if (Config.PRINT)
					{
						Log.Info(e);
					}
					SubForm dialog = SubForm.MakeDialog("ロードに失敗しました");
					formMan_.Push(dialog);
				}
			}
			else
			{
				SubForm dialog = SubForm.MakeDialog("セーブデータがありません");
				formMan_.Push(dialog);
			}
		}

		/// <summary>
		/// Pushes the new-game dialog (type 18) with the target slot, the ten colour models and the
		/// default name built in Init.
		/// </summary>
		private void NewGame()
		{
			dialog_ = new SubForm(18);
			dialog_.arg1_ = selectSave_;
			dialog_.ary1_ = carModels_;
			dialog_.text_ = newGameName_;
			Push(dialog_);
		}

		/// <summary>
		/// Fills the whole view black and centres a 240-wide drawing area, e.g. a 320-wide view
		/// gets origin x 40.
		/// </summary>
		public void SmartBeginPaint(bririlin.unity.ui.Graphics g)
		{
			g.SetColor(0, 0, 0);
			g.FillRect(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, 0);
		}

		public override void Draw(bririlin.unity.ui.Graphics g)
		{
			base.Draw(g);
			SmartBeginPaint(g);
			int gameHeight = view_.GetGameHeight();
			// Height beyond the 240 base; ground layers and cars move down by it so they stay at
			// the bottom.
			int extraHeight = gameHeight - 240;
			int skyY = 10;
			int groundY = 217 + extraHeight;
			// Seven layers from sky to foreground, each scrolled by its parallax factor; trees are
			// drawn just before layer 3 and guard rails just after layer 4.
			int[] layerY = new int[]{ skyY, groundY - 85, groundY - 67, groundY - 77, groundY - 60, groundY - 15, groundY };
			float[] parallax = new float[]{ 0.01f, 0.1f, 0.3f, 0.6f, 0.6f, 1f, 1.2f };
			for (int i = 0; i < layerY.Length; i++)
			{
				// Each layer tiles at 240 px: with x_ -500 and factor 0.3, scrollX is 150 and
				// copies are drawn at 150 and -90.
				int scrollX = AppData.RoundFloat((0f - myCar_.x_) * parallax[i]) % 240;
				if (i == 3)
				{
					for (int j = 0; j < trees_.Size(); j++)
					{
						int[] tree = (int[])trees_.ElementAt(j);
						apdat_.resTitle_.DrawSeb(g, tree[0] / 1000, layerY[i], 4, tree[1]);
					}
				}
				if (i == 0)
				{
					// The sky gradient height scales 184 by gameHeight/240 in integers: gameHeight
					// 320 gives 133, then 184 * 133 / 100 = 244.
					FillGradation(g, 0, layerY[i], view_.GetGameWidth(), 184 * (gameHeight * 100 / 240) / 100, 7528959, 14678271, 4);
				}
				else
				{
					apdat_.resTitle_.DrawSeb(g, scrollX, layerY[i], 0, i);
					apdat_.resTitle_.DrawSeb(g, scrollX - 240, layerY[i], 0, i);
				}
				if (i == 4)
				{
					ChipModel chipModel = apdat_.chipModels_[26];
					for (int k = 0; k < gueardRail_.Size(); k++)
					{
						int[] rail = (int[])gueardRail_.ElementAt(k);
						apdat_.resChip_[0].DrawSeb(g, rail[0] / 1000, layerY[i] - 20, chipModel.seb_ % 1000, rail[1]);
					}
				}
			}
			for (int index = 0; index < cars_.Size(); index++)
			{
				game.Human human = (game.Human)cars_.ElementAt(index);
				data.CarData carData = human.GetCarData();
				// Cars are placed relative to the player car, which therefore always sits at x
				// 120.
				int x = 120 + AppData.RoundFloat(human.x_ - myCar_.x_);
				int y = 180 + AppData.RoundFloat(human.y_) + extraHeight;
				apdat_.DrawCar(g, x, y, carData, 5, human.color_, human.driver_, frame_, carData.tireResource_);
			}
			g.ClearClip();
			apdat_.resTitle_.DrawSeb(g, 0f, 0f, 7, 0);
			apdat_.resTitle_.DrawSeb(g, 0f, gameHeight + 1, 7, 1);
			// The logo eases in from x 400 toward 115 for its first frames, then settles between
			// 115 and 120; it uses frame_, not titleFrame_.
			int logoFrame = frame_ - 5;
			if (logoFrame > 10)
			{
				int x2 = Graph.Easing(115, 120, 3, logoFrame - 10, 50);
				int y2 = 125 + extraHeight / 2;
				apdat_.resTitle_.DrawSeb(g, x2, y2, 3);
			}
			else
			{
				int x3 = Graph.Easing(400, 115, 10, logoFrame, -20);
				int y3 = 125 + extraHeight / 2;
				apdat_.resTitle_.DrawSeb(g, x3, y3, 3);
			}
			g.SetOrigin(0, extraHeight);
			if (bririlin_)
			{
				// The sprites bob by one pixel, switching every 12 frames.
				int bobY = bririlinY_ + bririlinFrame_ / 12 % 2;
				for (int l = 0; l < 2; l++)
				{
					int supportY = bobY;
					// Idle frames are 0 and 2; a running counter adds 1, and counter % 5 gives
					// lifts of 2, 3 and 1 px for steps 1, 2 and 3.
					int supportFrame = l * 2;
					if (bririlinSupport_[l] >= 0)
					{
						supportFrame++;
						int step = bririlinSupport_[l] % 5;
						if (step == 1)
						{
							supportY -= 2;
						}
						else if (step == 2)
						{
							supportY -= 3;
						}
						else if (step == 3)
						{
							supportY--;
						}
					}
					apdat_.resTitle_.DrawSeb(g, 10 + l * 220, supportY, 5, supportFrame);
				}
			}
			else
			{
				apdat_.resTitle_.DrawSeb(g, 10f, bririlinY_, 5, 0);
				apdat_.resTitle_.DrawSeb(g, 230f, bririlinY_, 5, 2);
			}
			if (state_ == 0)
			{
				string[] menuTexts = new string[2] {
					"スタート",
					!Config.TRIAL_VERSION ? "ハイスコア" : !MyFormBase.En() ? "正式版へ" : "Full Ver."
				};
				if (state_ == 0)
				{
					apdat_.resTitle_.DrawSeb(g, 200f, 170f, 1, 0);
					int[] sprite = apdat_.resTitle_.seb[1].GetSprite(0, 0);
					// Each menu line gets a touch area half the menu sprite height, offset by that
					// sprite's stored x and y.
					int rowH = sprite[5] / 2;
					for (int m = 0; m < menuTexts.Length; m++)
					{
						if (m == selMenu_)
						{
							g.SetColor(Graphics.GetColorOfRGB(255, 254, 252));
							g.DrawStringBold(menuTexts[m], 200f, 156 + 18 * m, Graphics.GetColorOfRGB(255, 102, 0), 2);
							apdat_.resTitle_.DrawSeb(g, 155f, 156 + 18 * m - 2, 8, frame_ / 4 % apdat_.resTitle_.seb[8].GetMaxFrame());
						}
						else
						{
							g.SetColor(Graphics.GetColorOfRGB(26, 26, 74));
							g.DrawStringBold(menuTexts[m], 200f, 156 + 18 * m, Graphics.GetColorOfRGB(112, 219, 253), 2);
						}
						surface.GameView.AddTouch(g, 0, 200 + sprite[6], 170 + sprite[7] + m * rowH, sprite[4], rowH, m);
					}
				}
				if (Config.DEBUG && Config.SHOW_DEBUG && !FormManager.GetInstance().IsCapturing())
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
					g.DrawString("ver [" + 2 + "." + StringUtil.FormatString(JString.ValueOf(20), 2, '0') + "]", 2f, 2f);
					g.DrawString("DEBUG MODE", cfg.MyConfig.SCREEN_WIDTH - 2, 2f, 4);
				}
			}
			g.SetOrigin(0, extraHeight / 2);
			if (starMode_)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
				g.DrawString("☆", 2, 16);
			}
			if (state_ == 1)
			{
				// The slot window also stays visible under the menu SubForm (id 5) that OK pushes
				// for a save entry.
				if (apdat_.IsTopForm(this) || (formMan_.GetTopForm().GetId() == 5 && ((SubForm)formMan_.GetTopForm()).IsMenu()))
				{
					int windowTop = 0;
					apdat_.DrawWindow(g, 198, 146, windowTop, MyFormBase.LT("セーブスロット <0>/2", selectSave_ + 1));
					if (Active())
					{
						// The two arrows shift 0..3 px in opposite directions, one step every 5
						// frames.
						surface.GameView.AddTouch(g, 1, (34 - frame_ % 20 / 5), 54, apdat_.resCom_.seb[5], 3, 16);
						surface.GameView.AddTouch(g, 1, (203 + frame_ % 20 / 5), 54, apdat_.resCom_.seb[5], 1, 18);
					}
					int rowY = windowTop + 74 + 6;
					g.SetColor(60, 100, 200);
					g.SetFlipMode(1);
					apdat_.DrawHuman(g, 48, rowY + 14, 1, 0, myCar_.driver_);
					g.SetFlipMode(0);
					apdat_.DrawResident(g, 192, rowY + 14, 0, 0, apdat_.characters_[0].talk_);
					if (selectSaveType_ == 0)
					{
						Font font = g.GetFont(null);
						int size = font.GetSize();
						if (MyFormBase.En())
						{
							Lib.SetFontSize(g, font, 10);
						}
						g.DrawString("中断データから再開", 120f, rowY - 11, 2);
						Lib.SetFontSize(g, font, size);
					}
					else
					{
						g.DrawString("セーブデータを読込", 120f, rowY - 11, 2);
					}
					int boxX = 29;
					int boxW = 181;
					int boxH = 41;
					rowY += 4;
					// Row 0 is the suspend entry and row 1 the save entry, 47 px apart; progress
					// -1 means the row is empty.
					for (int saveType = 0; saveType < 2; saveType++)
					{
						apdat_.DrawBox(g, boxX, rowY, boxX + boxW, rowY + boxH);
						int progress = apdat_.sysSave_.ints[((saveType == 0) ? 8 : 6) + selectSave_];
						// An empty suspend row is dimmed by a half-alpha black overlay and gets no
						// touch area, matching Update's refusal to select it.
						if (progress == -1 && saveType == 0)
						{
							apdat_.resCom_.DrawSeb(g, boxX + 10, rowY + 15, 68, 1);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString("中断データなし", 7 + boxX + (boxW / 2), rowY + 15, 2);
							g.SetRenderMode(1, 128);
							g.SetColor(0, 0, 0);
							g.FillRect(boxX, rowY, boxW, boxH);
							g.SetRenderMode();
							if (selectSaveType_ == saveType && apdat_.IsTopForm(this))
							{
								apdat_.resCom_.seb[0].Draw(g, 7 + boxX + boxW - 40, rowY + 21, apdat_.resCom_.img, -1);
							}
						}
						else if (progress == -1 && saveType == 1)
						{
							if (selectSaveType_ == saveType)
							{
								g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
								g.FillRect(7 + boxX + (boxW / 2) - 36 - 5, rowY + 15 - 1, 82f, 14f);
							}
							surface.GameView.AddTouch(g, 3, 0, rowY - 5, 240, boxH + 10, 131072 | saveType);
							apdat_.resCom_.DrawSeb(g, boxX + 10, rowY + 15, 68, 0);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString("空きスロット", 7 + boxX + (boxW / 2), rowY + 15, 2);
							if (selectSaveType_ == saveType && apdat_.IsTopForm(this))
							{
								apdat_.resCom_.seb[0].Draw(g, 7 + boxX + boxW - 40, rowY + 21, apdat_.resCom_.img, -1);
							}
						}
						else
						{
							if (selectSaveType_ == saveType)
							{
								g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
								g.FillRect(7 + boxX + 90 - 42 - 5, rowY + 7 - 1, 94f, 14f);
							}
							surface.GameView.AddTouch(g, 3, 0, rowY - 5, 240, boxH + 10, 131072 | saveType);
							apdat_.resCom_.DrawSeb(g, boxX + 10, rowY + 6, 68, (saveType == 0) ? 1 : 0);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							// Names come from strs[4 + slot] for suspend and strs[2 + slot] for
							// save; money comes from strs[8 + slot] or strs[6 + slot], parsed as a
							// long.
							g.DrawString(apdat_.sysSave_.strs[((saveType == 0) ? 4 : 2) + selectSave_], 7 + boxX + 90, rowY + 7, 2);
							// Progress packs year * 10000 + month * 100 + week, all zero-based:
							// 20305 shows year 3, month 4, week 6, and 300 shows year 1, month 4,
							// week 1.
							int year = progress / 10000;
							int month = progress % 10000 / 100;
							int week = progress % 100;
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("10,,+2"), MyFormBase.LT("<0>年<1>月<2>週", StringUtil.FormatString(JString.ValueOf(year + 1), 2, ' ') + "\t" + StringUtil.FormatString(JString.ValueOf(month + 1), 2, ' ', false) + "\t" + JString.ValueOf(week + 1)), 7 + boxX + 70 - 72, rowY + 24);
							g.DrawString(MyFormBase.YEN("万円", JLong.ParseLong(apdat_.sysSave_.strs[((saveType == 0) ? 8 : 6) + selectSave_])), boxX + 172, rowY + 24, 4);
							if (selectSaveType_ == saveType && apdat_.IsTopForm(this))
							{
								apdat_.resCom_.seb[0].Draw(g, 7 + boxX + 145, rowY + 12, apdat_.resCom_.img, -1);
							}
						}
						rowY += 47;
					}
					rowY -= 2;
					g.SetColor(Graphics.GetColorOfRGB(125, 158, 116));
					g.DrawString("データを選択してください", 120f, rowY, 2);
				}
			}
			if (Config.TRIAL_VERSION)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawStringBold("Lite Version", 235, 5, Graphics.GetColorOfRGB(0, 0, 0), 4);
			}
			if (!GameDefines.NoLanguageFrom)
			{
				// The language button returns to the boot form when pressed.
				LanguageForm.DrawButton(g, delegate
				{
					formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
				}, 20);
			}
			g.SetOrigin(0, 0);
		}

		/// <summary>
		/// Draws bands stepH tall whose colour moves linearly by integer percent; with h 10 and
		/// stepH 4 the bands sit at 0, 4 and 8 with heights 4, 4 and 2 and percents 0, 40 and 80,
		/// so the last band stops short of endColor.
		/// </summary>
		private static void FillGradation(bririlin.unity.ui.Graphics g, int x, int y, int w, int h, int startColor, int endColor, int stepH)
		{
			int r0 = (startColor & 0xFF0000) >> 16;
			int g0 = (startColor & 0xFF00) >> 8;
			int b0 = startColor & 0xFF;
			int r1 = (endColor & 0xFF0000) >> 16;
			int g1 = (endColor & 0xFF00) >> 8;
			int b1 = endColor & 0xFF;
			for (int i = 0; i < h; i += stepH)
			{
				int percent = i * 100 / h;
				int r = r0 + (r1 - r0) * percent / 100;
				int g2 = g0 + (g1 - g0) * percent / 100;
				int b = b0 + (b1 - b0) * percent / 100;
				int bandH = stepH;
				if (h - i < bandH)
				{
					bandH = h - i;
				}
				g.SetColor(r, g2, b);
				g.FillRect(x, y + i, w, bandH);
			}
		}

		public override bool Resume()
		{
			return base.Resume();
		}

		/// <summary>
		/// Disposes and nulls title resources and chip resources 2 and 1, the ones Init loads;
		/// resChip_[0] is left alone.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			if (apdat_.resChip_[2] != null)
			{
				apdat_.resChip_[2].Dispose();
			}
			apdat_.resChip_[2] = null;
			if (apdat_.resTitle_ != null)
			{
				apdat_.resTitle_.Dispose();
			}
			apdat_.resTitle_ = null;
			if (apdat_.resChip_[1] != null)
			{
				apdat_.resChip_[1].Dispose();
			}
			apdat_.resChip_[1] = null;
			GamePad.versionVisible_ = false;
			return true;
		}

		/// <summary>
		/// Sets the two soft labels from the state's softLabels_ row before switching state_.
		/// </summary>
		private void ChangeState(int state)
		{
			int[] labels = softLabels_[state];
			if (labels != null)
			{
				SetSoftLabel(AppData.softLabels_[labels[0]], AppData.softLabels_[labels[1]], null, null);
			}
			state_ = state;
		}

		public override void SetTouchValue(int type, int value)
		{
			// Only the high 16 bits pick the target: 0x30000 sets the menu entry, 0x20000 the save
			// entry type, and anything else goes to the base form.
			type = (int)(type & 0xFFFF0000L);
			switch (type)
			{
			case 196608:
				selMenu_ = value;
				break;
			case 131072:
				selectSaveType_ = value;
				break;
			default:
				base.SetTouchValue(type, value);
				break;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

        public override bool OnTouchEvent(bririlin.unity.surface.TouchEvent e)
        {
			// Touches go only to the language button; false is returned when it reports false.
			if (!LanguageForm.OnTouchEvent(e)) return false;

			return true;
        }
    }
}

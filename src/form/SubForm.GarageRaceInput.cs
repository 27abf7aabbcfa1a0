/*
 * Handles one frame of key input for several sub-screen modes, chosen by type_: a page viewer, a
 * countdown, the end-of-run score tally that records carry-over data, the garage, new-game setup,
 * the race lineup, the entry list, repair assignment, and training or level-up with its animation.
 * Any other type goes to UpdateStaffSponsors. The modes share the form's fields (page_, select_,
 * mode_, frame_, list1_, list2_, value1_ to value3_) as cursor and working state. A child form is
 * pushed and kept in dialog_ or keybord_. On a later call its result_ or resultText_ is read and
 * the field cleared before any key is handled.
 */
using System;

using bririlin.asset;
using bririlin.common;
using bririlin.common.cfg;
using bririlin.common.device;
using bririlin.common.graph;
using bririlin.common.math;
using bririlin.common.task;
using bririlin.unity.form;
using bririlin.unity.graph;
using bririlin.unity.sound;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.hid;
using main;
using game;
using game.battle;
using data;
using system.form;

using log = bririlin.unity.util.Log;
using lang = bririlin.lang;
using sound = bririlin.unity.sound;
using asset = bririlin.asset;

namespace form {
	public partial class SubForm : MyFormBase {

		/// <summary>
		/// Per-frame input for the sub-screen modes handled here; any type not matched below is
		/// passed on to UpdateStaffSponsors. Returns the result of Push/Pop when the screen stack changes,
		/// otherwise true.
		/// </summary>
		private bool UpdateGarageRace() {
			// Type 12 pages through pagesNum_ pages, and frame_ cycles 0 to 19 as a counter. LEFT
			// and RIGHT wrap around: with pagesNum_ 3 and page_ 0, LEFT gives (0 - 1 + 3) % 3 = 2.
			if (type_ == 12) {
				frame_ = (frame_ + 1) % 20;
				if (canvas_.CheckKeyRepeat(Key.LEFT)) {
					page_ = (page_ - 1 + pagesNum_) % pagesNum_;
				}
				if (canvas_.CheckKeyRepeat(Key.RIGHT)) {
					page_ = (page_ + 1 + pagesNum_) % pagesNum_;
				}
				// OK, or the debug key state when Config.DEBUG_CMD is set, advances without
				// wrapping, so stepping past the last page pops the form instead of returning to
				// page 0.
				if (canvas_.CheckKeyPulse(Key.OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					page_++;
					if (page_ >= pagesNum_) {
						return Pop();
					}
				}
				if (apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if (type_ == 13) {
				// Type 13 is a countdown: value1_ drops by one per call and the form pops once it
				// reaches zero or below, so a starting value of 30 closes on the 30th call.
				value1_--;
				if (value1_ <= 0) {
					return Pop();
				}
			} else if (type_ == 14) {
				// Type 14 counts score lines up one at a time. While select_ is below
				// POINT_PAGE[page_], the current line rises by POINT_ADD[select_] per call, capped
				// at its target in edPoints_. Reaching the target or pressing OK snaps it to the
				// target and moves on: with target 250 and step 100 it shows 100, 200, 250, then
				// select_ advances.
				if (select_ < POINT_PAGE[page_]) {
					edEffectPoints_[select_] = AppData.ClampMax(edEffectPoints_[select_] + POINT_ADD[select_], edPoints_[select_]);
					if (edEffectPoints_[select_] >= edPoints_[select_] || canvas_.CheckKeyPulse(main.Key.OK)) {
						edEffectPoints_[select_] = edPoints_[select_];
						select_++;
					}
				} else {
					// Once every line of a page is shown, OK turns the page. Past the second page
					// the end-of-run bookkeeping below runs and the form closes.
					if (canvas_.CheckKeyPulse(main.Key.OK)) {
						page_++;
						if (page_ >= 2) {
							// edPoints_[10] is used as the score. Beating the stored high score
							// records it, copies the save's first string into sysSave_, and
							// switches the event from 103 to 102. The event argument is that
							// string and the comma-formatted score joined by a tab.
							int nextEventNo = 103;
							if (apdat_.GetHighScore() < edPoints_[10]) {
								apdat_.SetHighScore(edPoints_[10]);
								apdat_.sysSave_.strs[0] = apdat_.save_.strs[0];
								nextEventNo = 102;
							}
							apdat_.ExecEvent(nextEventNo, apdat_.save_.strs[0] + "\t" + AppData.CommaSeparate(edPoints_[10]));

							// bins[2] keeps one byte per sponsor holding the highest feeUpCount_
							// reached. It is allocated on first use, and an entry is only
							// overwritten by a larger count, stored as a byte.
							if (apdat_.sysSave_.bins[2].Length == 0) {
								apdat_.sysSave_.bins[2] = new byte[apdat_.sponsorData_.Length];
							}
							for (int i = 0; i < apdat_.sponsorData_.Length; i++) {
								SponsorData sd = apdat_.sponsorData_[i];
								if (sd.feeUpCount_ > apdat_.sysSave_.bins[2][i]) {
									apdat_.sysSave_.bins[2][i] = (byte)sd.feeUpCount_;
								}
							}

							// addV collects each newly written carry-over record as {kind, index,
							// flag}. Kind 0 is a car and 1 a part. Flag 1 means an earlier record
							// was replaced, and 0 means it is the first record.
							java.util.Vector addV = new java.util.Vector();
							// For each car with state_ 1, takeCars_[i] holds {recorded flag, four
							// status values, four tune counts, level}. An existing record is kept
							// when the car's status total is not higher. For example, a record
							// summing 200 against a current total of 210 is overwritten and listed
							// with flag 1.
							for (int i = 0; i < apdat_.carData_.Length; i++) {
								CarData cd = apdat_.carData_[i];
								if (cd.state_ != 1) {
									continue;
								}
								int[] result = apdat_.takeCars_[i];
								int n1 = result[1] + result[2] + result[3] + result[4];
								int n2 = cd.status_[0] + cd.status_[1] + cd.status_[2] + cd.status_[3];
								if (n2 <= n1 && result[0] == 1) {
									continue;
								}
								if (result[0] == 1) {
									addV.AddElement(new int[] { 0, i, 1 });
								} else {
									addV.AddElement(new int[] { 0, i, 0 });
								}
								result[0] = 1;
								result[1] = cd.status_[0];
								result[2] = cd.status_[1];
								result[3] = cd.status_[2];
								result[4] = cd.status_[3];
								result[5] = cd.tuneCount_[0];
								result[6] = cd.tuneCount_[1];
								result[7] = cd.tuneCount_[2];
								result[8] = cd.tuneCount_[3];
								result[9] = cd.level_;
							}
							// Parts with state_ 2 are compared by the sum of their positive
							// performance values. n2 comes from the current part. n1 comes from
							// the recorded level and tune count plus each recorded bonus added at
							// that slot's performance index. The record layout is {flag, one bonus
							// per performance slot from index 1, tune count at 6, level at 7}.
							for (int i = 0; i < apdat_.partsData_.Length; i++) {
								PartsData pd = apdat_.partsData_[i];
								if (pd.state_ != 2) {
									continue;
								}
								int[] result = apdat_.takeParts_[i];
								int n1 = 0;
								int n2 = 0;
								int[] perf = pd.GetPerformance(true);
								for (int j = 0; j < perf.Length; j++) {
									if (perf[j] > 0) {
										n2 += perf[j];
									}
								}
								perf = pd.GetPerformance(false, result[7], result[6]);
								for (int j = 0; j < pd.performance_.Length; j++) {
									int idx = pd.performance_[j][0];
									perf[idx] += result[1 + j];
								}
								for (int j = 0; j < perf.Length; j++) {
									if (perf[j] > 0) {
										n1 += perf[j];
									}
								}
								if (n2 <= n1 && result[0] == 1) {
									continue;
								}
								if (result[0] == 1) {
									addV.AddElement(new int[] { 1, i, 1 });
								} else {
									addV.AddElement(new int[] { 1, i, 0 });
								}
								result[0] = 1;
								result[1] = 0;
								result[2] = 0;
								result[3] = 0;
								result[4] = 0;
								result[5] = 0;
								result[6] = pd.tuneCount_;
								result[7] = pd.level_;
								// The stored bonus for slot j is the sum of column j over every
								// tuneBonus_ row, so one record row carries all accumulated
								// tuning.
								for (int j = 0; j < pd.performance_.Length; j++) {
									int value = 0;
									for (int k = 0; k < pd.tuneBonus_.Length; k++) {
										value += pd.tuneBonus_[k][j];
									}
									result[1 + j] = value;
								}
							}
							// Characters with state_ 1 and without flag 16 record a tenth of their
							// gain over the initial value in six status slots (indexes 0, 2, 4, 6,
							// 8, 10). The result is passed through AppData.ClampMin with the
							// earlier record as bound. For example, status 180 from an initial 100
							// gives 80 * 10 / 100 = 8.
							for (int i = 0; i < apdat_.characters_.Length; i++) {
								Character c = apdat_.characters_[i];
								if (c == null || c.state_ != 1 || c.Check(16)) {
									continue;
								}
								int[] status = c.status_;
								int[] statusInit = c.statusInit_;
								int[] result = apdat_.takeCharas_[i];
								result[0] = 1;
								result[1] = AppData.ClampMin((status[0] - statusInit[0]) * 10 / 100, result[1]);
								result[2] = AppData.ClampMin((status[2] - statusInit[2]) * 10 / 100, result[2]);
								result[3] = AppData.ClampMin((status[4] - statusInit[4]) * 10 / 100, result[3]);
								result[4] = AppData.ClampMin((status[6] - statusInit[6]) * 10 / 100, result[4]);
								result[5] = AppData.ClampMin((status[8] - statusInit[8]) * 10 / 100, result[5]);
								result[6] = AppData.ClampMin((status[10] - statusInit[10]) * 10 / 100, result[6]);
							}
							// The take data is saved after all three record tables are updated and
							// before the window listing new records is shown.
							apdat_.SaveTakeData();
							// When anything was recorded, the take window is pushed between a pair
							// of events. Events 266 and 267 are used when the first new entry is
							// car 0 recorded for the first time, and 268 and 269 otherwise.
							if (addV.Size() > 0) {
								int[] result = (int[])addV.ElementAt(0);
								bool firstCar0Record = false;
								if (result[0] == 0 && result[1] == 0 && result[2] == 0) {
									firstCar0Record = true;
								}
								if (firstCar0Record) {
									apdat_.ExecEvent(266, null);
								} else {
									apdat_.ExecEvent(268, null);
								}
								SubForm sf = new SubForm(TYPE_TAKEWINDOW);
								sf.ary1_ = addV;
								// Over this form like the events' forms, so it comes up between them.
								apdat_.Push(sf);
								if (firstCar0Record) {
									apdat_.ExecEvent(267, null);
								} else {
									apdat_.ExecEvent(269, null);
								}
							}
							// Event 106 and the Pop run whether or not any record was written.
							apdat_.ExecEvent(106);
							return Pop();
						}
					}
				}
			} else if (type_ == TYPE_GARAGE) {
				// The garage shows one slot per page, with list1_ mapping pages to garage_
				// indexes. A returning keyboard form renames the car on the current page unless
				// the text is null or the slot is empty, and the frame ends there.
				if (keybord_ != null) {
					string stringResult = keybord_.resultText_;
					keybord_ = null;
					Car namedCar = apdat_.garage_[list1_[page_]];
					if (stringResult != null && namedCar != null) {
						namedCar.name_ = stringResult;
					}
					return true;
				}
				// A TYPE_ANALYSIS dialog needs no handling. Otherwise, result_ 0 acts by
				// dialogId_: 100 sells the current car, 101 opens analysis for it, 102 does
				// nothing, and any other id closes the garage. Any other result only clears
				// dialog_.
				if (dialog_ != null) {
					if (dialog_.type_ == TYPE_ANALYSIS) {
					} else if (dialog_.result_ == 0) {
						if (dialog_.dialogId_ == 100) {
							Car soldCar = apdat_.garage_[list1_[page_]];
							int price = soldCar.GetSalePrice();
							apdat_.AddReport(0, 5, price);
							apdat_.AddMoney(price);
							apdat_.ExecEvent(146, LT(soldCar.name_) + "\t" + YEN("万円", price));
							// The car is removed last because its price and name are read from the
							// garage slot first.
							apdat_.RemoveGarageCar(list1_[page_]);
						} else if (dialog_.dialogId_ == 101) {
							// The confirm dialog is replaced by the analysis form, so when that
							// form returns, the TYPE_ANALYSIS branch above just clears it.
							dialog_ = new SubForm(TYPE_ANALYSIS);
							dialog_.arg1_ = list1_[page_];
							return Push(dialog_);
						} else if (dialog_.dialogId_ == 102) {
						} else {
							return Pop();
						}
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(Key.LEFT)) {
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				} else if (canvas_.CheckKeyRepeat(Key.RIGHT)) {
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				// The slot on the page may be empty (null). The menu has 3 rows, or 4 when bit 32
				// of save_.ints[6] is set. UP and DOWN move through it only for a car with state_
				// 0.
				Car car = apdat_.garage_[list1_[page_]];
				int max = 3;
				if (BitUtil.Check(apdat_.save_.ints[6], 32)) {
					max++;
				}
				if (car != null && car.state_ == 0) {
					if (canvas_.CheckKeyRepeat(Key.UP)) {
						select_ = (select_ - 1 + max) % max;
					} else if (canvas_.CheckKeyRepeat(Key.DOWN)) {
						select_ = (select_ + 1 + max) % max;
					}
				}

				// scrollValue_ is 0 on the first row and 1 on any action row, and decides below
				// whether OK opens parts equipping or an action.
				if (select_ == 0) {
					scrollValue_ = 0;
				} else {
					scrollValue_ = 1;
				}

				if (apdat_.IsPushSoftLabel(16) && car != null) {
					keybord_ = KeyboardForm.MakeKeyboardForm(-1, "マシンの名前", car.name_, 14);
					return Push(keybord_);
				} else if (canvas_.CheckKeyPulse(main.Key.OK)) {
					// OK on an empty slot pushes a type 31 form carrying the page index in its
					// garage_ field, then pops this form. The result of Push is dropped and that
					// of Pop returned.
					if (car == null) {
						SubForm sf = new SubForm(31);
						sf.garage_ = page_;
						Push(sf);
						return Pop();
					}
					if (scrollValue_ == 0) {
						if (car.state_ == 0) {
							// Equipping needs at least one part with state_ 2. With none, event
							// 230 runs instead of the parts form.
							int equipableParts = 0;
							for (int i = 0; i < apdat_.partsData_.Length; i++) {
								if (apdat_.partsData_[i].state_ == 2) {
									equipableParts++;
								}
							}
							if (equipableParts == 0) {
								apdat_.ExecEvent(230);
							} else {
								dialog_ = new SubForm(TYPE_PARTS_EQUIP);
								dialog_.arg1_ = list1_[page_];
								return Push(dialog_);
							}
						}
					} else if (car.state_ == 0) {
						// The actions are for an idle car only (the cursor may still be on them
						// from the page before).
						int action = select_ - 1;
						// action 0 sells, 1 takes the car apart for analysis, and 2 paints. A
						// fourth row, when present, has no OK action here.
						if (action == 0) {
							dialog_ = MakeDialog(LT("<0>を\n売却します", car.name_), BUTTONSTR_HAI_IIE);
							dialog_.dialogId_ = 100;
							return Push(dialog_);
						} else if (action == 1) {
							// Event 250 runs only the first time analysis is picked, and the
							// confirm dialog follows either way.
							if (!apdat_.CheckAlreadyEvent(250)) {
								apdat_.ExecEvent(250, LT(car.name_));
							}
							dialog_ = MakeDialog(LT("<0>を分解して\n研究データを取り出します", LT(car.name_)), BUTTONSTR_HAI_IIE);
							dialog_.dialogId_ = 101;
							return Push(dialog_);
						} else if (action == 2) {
							// Paint is refused with a notice when the car's data lacks flag 8.
							// Otherwise event 225 runs and the paint form opens for this garage
							// index.
							if (!car.GetData().Check(8)) {
								return Push(MakeDialog("この車種はﾍﾟｲﾝﾄ出来ません"));
							}
							apdat_.ExecEvent(225);
							SubForm sf = new SubForm(TYPE_PAINT);
							sf.arg1_ = list1_[page_];
							return Push(sf);
						}
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if (type_ == 18) {
				// Type 18 is new-game setup. A returned team name containing a word found by
				// StreamingData's ban check pushes a notice and returns false, leaving text_
				// unchanged. A null result also leaves it unchanged.
				if (keybord_ != null) {
					string stringResult = keybord_.resultText_;
					keybord_ = null;
					if (stringResult != null) {
						{
							StreamingData streamingData = StreamingData.GetInstance();
							if(streamingData.CheckIfHaveBanWord(stringResult)){
								Push(MakeDialog("不可使用禁用词，请重试"));
								return false;
							}
							text_ = stringResult;
						}
					}
					return true;
				}
				if (dialog_ != null) {
					// The take-cars dialog returns -99 to clear the choice or a car index. A
					// chosen index builds ten Human models from 1000 plus that index, one per
					// colour 0 to 9. They become ary1_, the list cycled on the names row, and the
					// title's carModels_. Their resources and the title's own car are loaded
					// through UpdateResource.
					if (dialog_.type_ == TYPE_TAKECARS) {
						if (dialog_.result_ == -99) {
							list1_[0] = -1;
						} else if (dialog_.result_ >= 0) {
							list1_[0] = dialog_.result_;
							java.util.Vector vin, cars, v;
							vin = new java.util.Vector();
							cars = new java.util.Vector();
							v = new java.util.Vector();
							for (int i = 0; i < 10; i++) {
								Human mModel = new Human(1, 1000 + list1_[0]);
								mModel.color_ = i;
								v.AddElement(mModel);
								vin.AddElement(mModel);
							}
							for (int i = 0; i < cars.Size(); i++) {
								vin.AddElement(cars.ElementAt(i));
							}
							vin.AddElement(apdat_.frmTitle_.myCar_);

							apdat_.frmTitle_.carModels_ = v;
							apdat_.frmTitle_.cars_ = cars;
							apdat_.UpdateResource(vin);
							ary1_ = v;
						}
					} else if (dialog_.type_ == TYPE_TAKEPARTS) {
						if (dialog_.result_ == -99) {
							list1_[1] = -1;
						} else if (dialog_.result_ >= 0) {
							list1_[1] = dialog_.result_;
						}
					}
					dialog_ = null;
				}
				frame_ = (frame_ + 1) % 20;
				// Rows are title, names and start. In mode_ 1 the take-cars and take-parts rows
				// sit at 2 and 3 and start moves to 4, giving five rows.
				int titleIdx = 0;
				int namesIdx = 1;
				int startIdx = 2;
				int takeCarsIdx = -1;
				int takePartsIdx = -1;
				int maxIdx = 3;
				if (mode_ == 1) {
					maxIdx += 2;
					takeCarsIdx = 2;
					takePartsIdx = 3;
					startIdx = 4;
				}
				if (canvas_.CheckKeyRepeat(Key.UP)) {
					select_ = (select_ - 1 + maxIdx) % maxIdx;
				}
				if (canvas_.CheckKeyRepeat(Key.DOWN)) {
					select_ = (select_ + 1 + maxIdx) % maxIdx;
				}
				// LEFT and RIGHT on the names row cycle value1_ through ary1_. Its size is the
				// divisor, so ary1_ is expected to hold at least one model here.
				if (select_ == namesIdx) {
					if (canvas_.CheckKeyRepeat(Key.LEFT)) {
						value1_ = (value1_ - 1 + ary1_.Size()) % ary1_.Size();
					}
					if (canvas_.CheckKeyRepeat(Key.RIGHT)) {
						value1_ = (value1_ + 1 + ary1_.Size()) % ary1_.Size();
					}
				}
				if (canvas_.CheckKeyPulse(main.Key.OK)) {
					if (select_ == titleIdx) {
						keybord_ = KeyboardForm.MakeKeyboardForm(-1, "チームの名前", text_, 14);
						return Push(keybord_);
					} else if (select_ == startIdx) {
						// Start rebuilds characters_ from characterSource_, filters them with
						// AdjustDataList and begins the game with arg1_, text_ and the chosen
						// model's colour_. On an exception, save_ is cleared, the exception is
						// logged when Config.PRINT is set, and an error dialog is pushed. The
						// switch to frmRoom_ after the try runs in both cases.
						try {
							apdat_.characters_ = new Character[apdat_.characterSource_.Length];
							int i;
							for (i = 0; i < apdat_.characterSource_.Length; i++) {
								apdat_.characters_[i] = new Character(i, apdat_.characterSource_[i]);
							}
							apdat_.characters_ = (Character[])apdat_.AdjustDataList(apdat_.characters_, 0);
							Human model = (Human)ary1_.ElementAt(value1_);
							apdat_.NewGame(arg1_, text_, model.color_);

							//２週目
							if (mode_ == 1) {
								// Each sponsor's feeUpCount_ restarts from the best saved in
								// bins[2], with a ceiling three higher but at most 15: saved 5
								// gives 8, and saved 13 gives 15.
								for (i = 0; i < apdat_.sysSave_.bins[2].Length; i++) {
									SponsorData sd = apdat_.sponsorData_[i];
									sd.feeUpCount_ = apdat_.sysSave_.bins[2][i];
									sd.feeUpCountMax_ = AppData.ClampMax(sd.feeUpCount_ + 3, 15);
								}
								// Recorded character gains apply only to characters with flag 4 or
								// 8 and a set record. Each value is added to a pair of status
								// slots. result[5] goes to 8/9 and result[6] to 10/11, matching
								// the slots they were recorded from.
								for (i = 0; i < apdat_.takeCharas_.Length; i++) {
									Character character = apdat_.characters_[i];
									if (character == null || (!character.Check(4) && !character.Check(8))) {
										continue;
									}
									int[] result = apdat_.takeCharas_[i];
									if (result[0] == 0) {
										continue;
									}
									character.status_[0] += result[1];
									character.status_[1] += result[1];
									character.status_[2] += result[2];
									character.status_[3] += result[2];
									character.status_[4] += result[3];
									character.status_[5] += result[3];
									character.status_[6] += result[4];
									character.status_[7] += result[4];
									character.status_[10] += result[6];
									character.status_[11] += result[6];
									character.status_[8] += result[5];
									character.status_[9] += result[5];
									// Characters whose names begin with either listed prefix are
									// also moved to state 1.
									if (character.name_.StartsWith("チンパン") || character.name_.StartsWith("カイロ")) {
										character.ChangeState(1);
									}
								}
								// A carried car gets state 1 back with its recorded status, level
								// and tune counts. A carried part gets state 2, its level, its
								// tune count and the recorded bonuses in tuneBonus_ row 0.
								if (list1_[0] != -1) {
									CarData cd = apdat_.carData_[list1_[0]];
									int[] result = apdat_.takeCars_[list1_[0]];
									cd.ChangeState(1);
									cd.status_[0] = result[1];
									cd.status_[1] = result[2];
									cd.status_[2] = result[3];
									cd.status_[3] = result[4];
									cd.level_ = result[9];
									cd.tuneCount_[0] = result[5];
									cd.tuneCount_[1] = result[6];
									cd.tuneCount_[2] = result[7];
									cd.tuneCount_[3] = result[8];
								}
								if (list1_[1] != -1) {
									PartsData pd = apdat_.partsData_[list1_[1]];
									int[] result = apdat_.takeParts_[list1_[1]];
									pd.ChangeState(2);
									pd.level_ = result[7];
									pd.tuneCount_ = result[6];
									Log.Info("" + pd.performance_.Length);
									for (int j = 0; j < pd.performance_.Length; j++) {
										pd.tuneBonus_[0][j] = result[1 + j];
									}
								}
								apdat_.eventNum_[213] = 1;
							}
						} catch (Exception e) {
							apdat_.save_ = null;

							if (Config.PRINT) {
								Log.Info(e);
							}
							apdat_.save_ = null;
							Push(MakeDialog("ゲーム開始に失敗しました"));
						}
						formMan_.ChangeCurrentForm(apdat_.frmRoom_, false);
					} else if (select_ == takeCarsIdx) {
						// The take-cars dialog lists car indexes with state_ 1, or a notice is
						// shown when there are none. It opens on the page of the current choice
						// and receives the chosen model's colour_ as arg1_.
						java.util.Vector takeCarV = new java.util.Vector();
						for (int i = 0; i < apdat_.carData_.Length; i++) {
							if (apdat_.carData_[i].state_ == 1) {
								takeCarV.AddElement(new java.lang.JInteger(i));
							}
						}
						int[] takeCarIndexes = apdat_.IntegerVectorToIntAry(takeCarV);
						if (takeCarIndexes.Length == 0) {
							return Push(MakeDialog("引き継げる車種がありません"));
						}
						dialog_ = new SubForm(TYPE_TAKECARS);
						dialog_.list1_ = takeCarIndexes;
						Human human = (Human)ary1_.ElementAt(value1_);
						dialog_.arg1_ = human.color_;
						for (int i = 0; i < takeCarIndexes.Length; i++) {
							if (list1_[0] == takeCarIndexes[i]) {
								dialog_.page_ = i;
								break;
							}
						}
						return Push(dialog_);
					} else if (select_ == takePartsIdx) {
						// The part chooser is built the same way from parts with state_ 2, but the
						// current choice is preselected through select_ rather than page_.
						java.util.Vector takePartV = new java.util.Vector();
						for (int i = 0; i < apdat_.partsData_.Length; i++) {
							if (apdat_.partsData_[i].state_ == 2) {
								takePartV.AddElement(new java.lang.JInteger(i));
							}
						}
						int[] takePartIndexes = apdat_.IntegerVectorToIntAry(takePartV);
						if (takePartIndexes.Length == 0) {
							return Push(MakeDialog("引き継げるﾊﾟｰﾂがありません"));
						}
						dialog_ = new SubForm(TYPE_TAKEPARTS);
						dialog_.list1_ = takePartIndexes;
						for (int i = 0; i < takePartIndexes.Length; i++) {
							if (list1_[1] == takePartIndexes[i]) {
								dialog_.select_ = i;
								break;
							}
						}
						return Push(dialog_);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if (type_ == 20) {
				// Type 20 sets the lineup for the entry indexed by save_.ints[25]. Until event 257
				// has run, two or more garage cars not in state_ 1 trigger it with that count and
				// end the frame.
				EntryData ed = apdat_.entryData_[apdat_.save_.ints[25]];
				CircuitData cd = ed.GetCircuit();
				if (!apdat_.CheckAlreadyEvent(257)) {
					int n = 0;
					for (int i = 0; i < apdat_.garage_.Length; i++) {
						if (apdat_.garage_[i] != null && apdat_.garage_[i].state_ != 1) {
							n++;
						}
					}
					if (n >= 2) {
						apdat_.ExecEvent(257, java.lang.JString.ValueOf(n));
						return true;
					}
				}
				if (dialog_ != null) {
					// The cursor list1_[1] has two rows per qlist1_ entry: machine (slot 0) and
					// driver (slot 1). Cursor 3 is therefore entry 1's driver, and qi is 1.
					int qi = list1_[1] / 2;
					if (dialog_.type_ == TYPE_RACE_MACHINE) {
						if (dialog_.result_ != -1) {
							qlist1_[qi][0] = dialog_.result_;
						}
					} else if (dialog_.type_ == TYPE_RACE_GROUP) {
						if (dialog_.result_ != -1) {
							qlist1_[qi][1] = dialog_.result_;
						}
					} else if (dialog_.result_ == 0) {
						if (ed.nextCircuit_ + 1 < ed.circuits_.Length) {
							apdat_.ExecEvent(139, LT(cd.name_));
						} else {
							apdat_.ExecEvent(138, LT(cd.name_));
						}
						ed.Retire();
						return Pop();
					}
					dialog_ = null;
				}
				// After the lineup rows comes one start row, so one entry gives rows 0, 1 and
				// start row 2. Moving onto the start row sets column list1_[0] to 1, and moving
				// off it sets it to 0.
				int oldSelect = list1_[1];
				int listSize = qlist1_.Length * 2 + 1;
				if (canvas_.CheckKeyRepeat(Key.UP)) {
					list1_[1] = (list1_[1] - 1 + listSize) % listSize;
				} else if (canvas_.CheckKeyRepeat(Key.DOWN)) {
					list1_[1] = (list1_[1] + 1 + listSize) % listSize;
				}
				if (oldSelect != list1_[1]) {
					if (oldSelect < qlist1_.Length * 2 && list1_[1] == qlist1_.Length * 2) {
						list1_[0] = 1;
					}
					if (list1_[1] < qlist1_.Length * 2 && oldSelect == qlist1_.Length * 2) {
						list1_[0] = 0;
					}
				}
				// Lineup rows have two columns and the start row has one. There, a LEFT or RIGHT
				// press computes modulo 1, which sets the column to 0.
				int itemNum = 1;
				if (list1_[1] < qlist1_.Length * 2) {
					itemNum = 2;
				}
				if (canvas_.CheckKeyRepeat(Key.LEFT)) {
					list1_[0] = (list1_[0] - 1 + itemNum) % itemNum;
				} else if (canvas_.CheckKeyRepeat(Key.RIGHT)) {
					list1_[0] = (list1_[0] + 1 + itemNum) % itemNum;
				}
				if (canvas_.CheckKeyPulse(main.Key.OK)) {
					int itemType = list1_[0];
					int listIndex = list1_[1];
					if (listIndex < qlist1_.Length * 2) {
						int qIndex = listIndex / 2;
						int linkId = listIndex % 2;
						int[] carIndexes = qlist1_[qIndex];
						// Column 0 opens a chooser for the row, and column 1 clears the row's
						// choice to -1.
						if (itemType == 0) {
							if (linkId == 0) {
								// The machine chooser lists garage indexes with a car not in
								// state_ 1, skipping the machine set on the other entry, (qIndex +
								// 1) % 2, when there are two. n is the list position of the
								// current choice, so the chooser opens on it, or on 0.
								int n = 0;
								java.util.Vector v = new java.util.Vector();
								for (int i = 0; i < apdat_.garage_.Length; i++) {
									Car car = apdat_.garage_[i];
									if (car == null) {
										continue;
									}
									if (qlist1_.Length >= 2) {
										if (qlist1_[(qIndex + 1) % 2][linkId] == i) {
											continue;
										}
									}
									if (car.state_ == 1) {
										continue;
									}
									v.AddElement(new java.lang.JInteger(i));
									if (qlist1_[qIndex][linkId] == i) {
										n = v.Size() - 1;
									}
								}
								if (v.Size() == 0) {
									return Push(MakeDialog("出走可能なマシンがありません"));
								}
								dialog_ = new SubForm(TYPE_RACE_MACHINE);
								dialog_.list1_ = apdat_.IntegerVectorToIntAry(v);
								dialog_.page_ = n;
								return Push(dialog_);
							} else {
								// The driver chooser lists non-null groups whose driver_ is not
								// -1, skipping the other entry's group in the same way.
								int n = 0;
								java.util.Vector v = new java.util.Vector();
								for (int i = 0; i < apdat_.groups_.Length; i++) {
									Group m = apdat_.groups_[i];
									if (m == null || m.driver_ == -1) {
										continue;
									}
									if (qlist1_.Length >= 2) {
										if (qlist1_[(qIndex + 1) % 2][linkId] == i) {
											continue;
										}
									}
									v.AddElement(new java.lang.JInteger(i));
									if (qlist1_[qIndex][linkId] == i) {
										n = v.Size() - 1;
									}
								}
								if (v.Size() == 0) {
									return Push(MakeDialog("ドライバーがいません"));
								}
								dialog_ = new SubForm(TYPE_RACE_GROUP);
								dialog_.list1_ = apdat_.IntegerVectorToIntAry(v);
								dialog_.page_ = n;
								return Push(dialog_);
							}
						} else {
							carIndexes[linkId] = -1;
						}
					} else {
						// On the start row, err bit 1 marks an entry with a driver but no machine,
						// and bit 2 a machine without a driver. Complete entries fill the first
						// and then the second car and group slots. With none complete, the message
						// depends on err being exactly 1, exactly 2, or anything else.
						int err = 0;
						Car car = null, car2 = null;
						int carIdx = -1;
						int carIdx2 = -1;
						Group group = null;
						Group group2 = null;
						for (int i = 0; i < qlist1_.Length; i++) {
							int ci = qlist1_[i][0];
							int gi = qlist1_[i][1];
							if (ci == -1 && gi != -1) {
								err |= 1;
							}
							if (ci != -1 && gi == -1) {
								err |= 2;
							}
							if (ci == -1 || gi == -1) {
								continue;
							}
							if (car == null) {
								carIdx = ci;
								car = apdat_.garage_[ci];
								group = apdat_.groups_[gi];
							} else {
								carIdx2 = ci;
								car2 = apdat_.garage_[ci];
								group2 = apdat_.groups_[gi];
							}
						}
						if (car == null) {
							if (err == 1) {
								return Push(MakeDialog("出場するマシンが\n設定されていません"));
							} else if (err == 2) {
								return Push(MakeDialog("出場するレーサーが\n設定されていません"));
							} else {
								return Push(MakeDialog("出場するﾏｼﾝとﾚｰｻｰを\n設定してください"));
							}
						}
						// save_.ints[26] to [29] hold the first and second group id and garage
						// index. They are reset to -1 first, so a missing second entry stays -1.
						apdat_.save_.ints[26] = apdat_.save_.ints[28] = -1;
						apdat_.save_.ints[27] = apdat_.save_.ints[29] = -1;
						apdat_.save_.ints[26] = group.id_;
						apdat_.save_.ints[27] = carIdx;
						if (car2 != null) {
							apdat_.save_.ints[28] = group2.id_;
							apdat_.save_.ints[29] = carIdx2;
						}

						// With two entries, AppData.Random(2) picks which pair drives the
						// estimation event. With one, it is the first. result_ 1 is left for the
						// caller.
						if (car2 == null || AppData.Random(2) == 0) {
							apdat_.ExecRaceEstimationEvent(ed, cd, car, group);
						} else {
							apdat_.ExecRaceEstimationEvent(ed, cd, car2, group2);
						}
						result_ = 1;
						return Pop();
					}
				}
				// Soft label 17 opens a type 19 form for the entry's next circuit only. Label 18
				// asks to withdraw, and the answer is handled in the dialog block above.
				if (apdat_.IsPushSoftLabel(17)) {
					SubForm next = new SubForm(19);
					next.arg1_ = ed.id_;
					next.value1_ = value1_;
					next.list1_ = new int[] { ed.nextCircuit_ };
					return Push(next);
				} else if (apdat_.IsPushSoftLabel(18)) {
					dialog_ = MakeDialog(LT("<0>への出場\nを棄権しますか", cd.name_), BUTTONSTR_HAI_IIE, 1);
					return Push(dialog_);
				}
			} else if (type_ == 39 || type_ == 40) {
				// Types 39 and 40 list entries, with list1_ holding entryData_ indexes. Confirming
				// runs event 135 for entry type 0, or 136 otherwise, with the name, the first
				// circuit's circuits[1] value and its circuit name. It then enters the entry and
				// clears new_ on each entry marked positive in list2_, as closing with back does.
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						EntryData entry = apdat_.entryData_[list1_[page_]];
						int[] circuits = entry.circuits_[0];
						string circuit = circuits[1] + "\t" + LT(apdat_.circuitData_[circuits[0]].name_);
						if (entry.type_ == 0) {
							apdat_.ExecEvent(135, LT(entry.name_) + "\t" + circuit);
						} else {
							apdat_.ExecEvent(136, LT(entry.name_) + "\t" + circuit);
						}
						entry.Entry();
						for (int i = 0; i < list2_.Length; i++) {
							if (list2_[i] > 0) {
								apdat_.entryData_[i].new_ = false;
							}
						}
						result_ = 0;
						return Pop();
					}
					dialog_ = null;
				}
				// An empty list has no page to turn or look up: the screen shows its notice, and
				// OK or back closes it.
				if (list1_.Length > 0 && canvas_.CheckKeyRepeat(Key.LEFT)) {
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				} else if (list1_.Length > 0 && canvas_.CheckKeyRepeat(Key.RIGHT)) {
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				EntryData ed = list1_.Length == 0 ? null : apdat_.entryData_[list1_[page_]];
				if (canvas_.CheckKeyPulse(main.Key.OK)) {
					if (list1_.Length == 0) {
						return Pop();
					}
					dialog_ = MakeDialog(LT("<0>に\nエントリーします", ed.name_), BUTTONSTR_HAI_IIE);
					return Push(dialog_);
				} else if (apdat_.IsPushSoftLabel(3)) {
					for (int i = 0; i < list2_.Length; i++) {
						if (list2_[i] > 0) {
							apdat_.entryData_[i].new_ = false;
						}
					}
					return Pop();
				} else if (ed != null && apdat_.IsPushSoftLabel(14)) {
					// Soft label 14 opens a type 19 form over all of the entry's circuits in
					// order. Type 39 also hands over its image for this page and sets
					// refImgCircuits_.
					SubForm next = new SubForm(19);
					next.arg1_ = ed.id_;
					next.page_ = 0;
					next.list1_ = new int[ed.circuits_.Length];
					for (int i = 0; i < next.list1_.Length; i++) {
						next.list1_[i] = i;
					}
					if (type_ == 39) {
						next.imgCircuits_ = new Image[] { imgCircuits_[page_] };
						next.refImgCircuits_ = true;
					}
					return Push(next);
				}
			} else if (type_ == TYPE_REPAIR_CAR) {
				// arg1_ is the group getting a repair. Soft label 13 cancels its repair and sets
				// result_ -99.
				Group group = apdat_.groups_[arg1_];
				if (canvas_.CheckKeyRepeat(Key.LEFT)) {
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				} else if (canvas_.CheckKeyRepeat(Key.RIGHT)) {
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				if (apdat_.IsPushSoftLabel(13)) {
					result_ = -99;
					group.repair_ = null;
					return Pop();
				} else if (canvas_.CheckKeyPulse(main.Key.OK)) {
					// The car is first taken from any group's repair_ (compared by reference). If
					// another group holds the car, that group's work is reset when it is on work
					// 4, its car is cleared and its room objects are reset before this group takes
					// it.
					Car car = apdat_.garage_[list1_[page_]];
					for (int i = 0; i < apdat_.groups_.Length; i++) {
						if (((object)apdat_.groups_[i].repair_) == ((object)car)) {
							apdat_.groups_[i].repair_ = null;
						}
					}
					group.repair_ = car;
					if (group.mecWork_ == 4) {
						group.mecTime_ = 0;
					}
					int oldId = apdat_.GetCarGroup(car);
					if (oldId != -1 && oldId != group.id_) {
						Group og = apdat_.groups_[oldId];
						if (og.mecWork_ == 4) {
							og.ResetWork();
						}
						og.SetCar(null);
						apdat_.ResetRoomObjects(oldId);
					}
					group.SetCar(car);
					group.SetMechanicWork(4, 0);
					Character chara = null;
					if (group.driver_ != -1) {
						chara = apdat_.characters_[group.driver_];
					}
					apdat_.ResetRoomObjects(group.id_);
					// A driver with an aura level other than -1 spends aura 6, and the matching
					// Human, when found, gets a fukidashi. Popups tagged 100 are replaced by the
					// new instruction message.
					if (chara != null && chara.auraLevel_ != -1) {
						chara.UseAura(6);
						Human driver = apdat_.SearchHuman(chara.id_);
						if (driver != null) {
							driver.SetFukidashi(21, 20, 5);
						}
					}
					result_ = 0;
					apdat_.RemovePopupMessages(100);
					apdat_.AddPopupMessage(0, LT("<co=000080><0></co>の修理を指示しました", car.name_),
						100, 3, AppData.POPLENGTH, 0);
					return Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if (type_ == 41 || type_ == TYPE_LEVELUP) {
				// Type 41 trains the driver of group value1_, and TYPE_LEVELUP levels up chara_.
				// mode_ 0 picks and computes the gains into list2_, while modes 1 and 2 animate by
				// frame_ before applying them.
				Character target = chara_;
				if (type_ == 41) {
					target = apdat_.characters_[apdat_.groups_[value1_].driver_];
				}
				if (mode_ == 0) {
					if (type_ == 41) {
						// The list shows five rows per page. UP and DOWN wrap within the current
						// page [tmin, tmax), while LEFT and RIGHT jump five rows and wrap by
						// pagesNum_ * 5. With 12 items and 3 pages, RIGHT from 11 gives 16 - 15 =
						// 1, and LEFT from 1 gives -4 + 15 = 11.
						int tmin = select_ / 5 * 5;
						int tmax = AppData.ClampMax(tmin + 5, list1_.Length);
						if (canvas_.CheckKeyRepeat(Key.UP)) {
							select_--;
						} else if (canvas_.CheckKeyRepeat(Key.DOWN)) {
							select_++;
						}
						if (select_ < tmin) {
							select_ = tmax - 1;
						} else if (tmax <= select_) {
							select_ = tmin;
						}
						if (canvas_.CheckKeyRepeat(Key.LEFT)) {
							select_ -= 5;
						} else if (canvas_.CheckKeyRepeat(Key.RIGHT)) {
							select_ += 5;
						}
						if (select_ < 0) {
							select_ += pagesNum_ * 5;
						}
						if (select_ >= list1_.Length) {
							select_ -= pagesNum_ * 5;
						}
						if (canvas_.CheckKeyPulse(main.Key.OK)) {
							// An item of -1 is an empty slot. Paid training (cost_ > 0) needs at
							// least cost_ in lngs[0]. Too little stamina stores the target's id in
							// ints[8] and runs event 140 instead.
							if (list1_[select_] != -1) {
								TrainingData td = apdat_.trainingData_[list1_[select_]];
								if (0 < td.cost_ && apdat_.save_.lngs[0] < td.cost_) {
									return Push(MakeDialog("お金が足りません"));
								}
								if (target.stamina_ < td.stamina_) {//スタミナが足りない
									apdat_.save_.ints[8] = target.id_;
									apdat_.ExecEvent(140);
									return true;
								}
								//トレーニング開始
								if (0 < td.cost_) {
									apdat_.AddReport(1, 2, td.cost_);
									apdat_.SubMoney(td.cost_);
									formMan_.DrawAllForms();
								}
								mode_ = 1;
								frame_ = 0;
								bool bigHint = false;
								// For paid non-research training, the big hint is certain while
								// ints[38] is exactly 2. Otherwise its chance grows with the
								// streak in ints[39]: 20 at 2, 30 at 3, 40 at 4, 50 at 5 or more
								// out of Random(100). A driver with an aura level gets no hint and
								// spends aura 0.
								if (td.cost_ > 0 && td.researchData_ == 0) {
									if (apdat_.save_.ints[38] == 2) {
										bigHint = true;
									}
									int n = apdat_.save_.ints[39];
									int hintChance = 0;
									if (n >= 5) {
										hintChance = 50;
									} else if (n >= 4) {
										hintChance = 40;
									} else if (n >= 3) {
										hintChance = 30;
									} else if (n >= 2) {
										hintChance = 20;
									}
									if (AppData.Random(100) < hintChance) {
										bigHint = true;
									}
								}
								if (target.auraLevel_ != -1) {
									bigHint = false;
									target.UseAura(0);
								}

								bool bigBonusTraining = false;
								list2_ = new int[13];
								// For each effect row with a nonzero base, the cap is the lower of
								// the status ceiling and effect[1]. The gain a is the base plus
								// Random(2) for bases up to 3, Random(a / 2) up to 8, or Random(a
								// / 4) above. Aura type 0 scales both by AURAPARAM.
								for (int i = 0; i < td.effect_.Length; i++) {
									if (td.effect_[i][0] == 0) {
										continue;
									}
									int trainingIndex = TrainingData.TRAINING_TO_STATUS[i];
									int[] effect = td.effect_[i];
									int max = AppData.ClampMax(target.status_[trainingIndex + 1], effect[1]);
									int value = target.status_[trainingIndex];
									//ドライバー特性
									if (target.useAuraType_ == 0) {
										max = max * Character.AURAPARAM[target.useAuraLevel_][1] / 100;
									}
									int a = effect[0];
									if (a <= 3) {
										a += AppData.Random(2);
									} else if (a <= 8) {
										a += AppData.Random(a / 2);
									} else {
										a += AppData.Random(a / 4);
									}
									//ドライバー特性
									if (target.useAuraType_ == 0 && a > 0) {
										a = a * Character.AURAPARAM[target.useAuraLevel_][0] / 100 + AppData.Random(2);
									}
									//ドライバー特性２
									int a2 = a;
									// The gain is damped by how full the status is: at 100% or
									// more it is zero, from 75% halved, and from 50% halved when
									// Random(2) gives 0. For example, value 60 with cap 80 is 75%,
									// so a gain of 4 becomes 2.
									int rate = value * 100 / max;
									//最大値を超えていたらボーナス無し
									if (rate >= 100) {
										a = 0;
									}
									if (rate >= 75) {
										a /= 2;
									} else if (rate >= 50 && AppData.Random(2)==0) {
										a /= 2;
									}
									// Only an undamped gain of 2 or more can set the big bonus,
									// and only with a big hint.
									if (a2 == a && a >= 2) {
										if (bigHint) { //大ヒント
											bigBonusTraining = true;
										}
									}
									list2_[trainingIndex] = a;
									//ドライバー特性
									if (target.useAuraType_ == 0 && a > 0 && a > effect[0]) {
										trainingBigBonus_ = true;
									}

								}
								// A big bonus doubles every positive gain and resets the streak in
								// ints[39]. Otherwise the streak grows by one.
								if (bigBonusTraining) {
									for (int i = 0; i < list2_.Length; i++) {
										if (list2_[i] > 0) {
											list2_[i] *= 2;
										}
									}
									apdat_.save_.ints[39] = 0;
									trainingBigBonus_ = true;
								} else {
									apdat_.save_.ints[39]++;
								}
								// value3_ is the money a negative-cost training pays, scaled by
								// AURAPARAM column 2 for aura type 0. value2_ counts the statuses
								// that change, which the animation uses below.
								value3_ = 0;
								if (td.cost_ < 0) {
									value3_ = -td.cost_;
									//ドライバー特性
									if (target.useAuraType_ == 0) {
										value3_ = value3_ * Character.AURAPARAM[target.useAuraLevel_][2] / 100;
									}
								}
								value2_ = 0;
								for (int i = 0; i < list2_.Length; i++) {
									if (list2_[i] != 0) {
										value2_++;
									}
								}
								if (td.cost_ > 0 && td.researchData_ == 0) {
									//大ヒント
									apdat_.save_.ints[38] = AppData.ClampMax(apdat_.save_.ints[38] + 1, 2147483646);
								}
							}
						} else if (apdat_.IsPushSoftLabel(3)) {
							return Pop();
						}
					} else if (type_ == TYPE_LEVELUP) {
						// Each mechanic status is valued by Graph.Easing from its initial value
						// toward 80% of its initial ceiling (the full ceiling for the level-4
						// value) at level_ - 1 and at level_. The gain is the rise, not below
						// zero, plus Random(3). The new cost is cost_ + firstCost_ / 2, so 100 and
						// 60 give 130.
						mode_ = 1;
						frame_ = 0;
						list2_ = new int[13];
						for (int i = 0; i < Character.MECHANIC_STATUS.Length; i++) {
							int statusIndex = Character.MECHANIC_STATUS[i];
							int max1 = target.statusInit_[statusIndex + 1] * 80 / 100;
							int max2 = target.statusInit_[statusIndex + 1] * 80 / 100;
							if (target.level_ == 4) {
								max2 = target.statusInit_[statusIndex + 1];
							}
							int value1 = Graph.Easing(target.statusInit_[statusIndex], max1, 4, target.level_ - 1, target.growth_);
							int value2 = Graph.Easing(target.statusInit_[statusIndex], max2, 4, target.level_, target.growth_);
							int up = AppData.ClampMin(value2 - value1, 0) + AppData.Random(3);
							list2_[statusIndex] = up;
						}
						value2_ = 0;
						for (int i = 0; i < list2_.Length; i++) {
							if (list2_[i] != 0) {
								value2_++;
							}
						}
						value3_ = target.cost_ + target.firstCost_ / 2;
					}
				} else {
					// Mode 1 runs to frame 58, then mode 2 starts at frame 5, or at 52 when no
					// status changes, which skips the reveal. Aura type 0 is cleared to -1 at
					// frame 34 of mode 1 or at the switch.
					frame_++;
					if (mode_ == 1 && frame_ >= 58) {
						mode_ = 2;
						frame_ = 5;
						if (value2_ == 0) {
							frame_ = 52;
						}
						if (target.useAuraType_ == 0) {
							target.useAuraType_ = -1;
						}
					}
					if (mode_ == 1 && frame_ == 34 && target.useAuraType_ == 0) {
						target.useAuraType_ = -1;
					}
					// Sound 7 plays at frame 13 of mode 2 on every level-up, and on training only
					// when something changes or money is paid.
					if (mode_ == 2 && frame_ == 13) {
						if (type_ == TYPE_LEVELUP) {
							apdat_.PlaySe(7);
						} else {
							TrainingData td = apdat_.trainingData_[list1_[select_]];
							if (value2_ > 0 || td.cost_ < 0) {
								apdat_.PlaySe(7);
							}
						}
					}
					// OK after frame 69 applies the result. Training pays value3_ for negative
					// cost, takes stamina but not below zero, adds the gains and returns to mode 0
					// for another pick. Level-up adds the gains, stores the new cost, raises
					// level_ and closes.
					if (mode_ == 2 && 69 < frame_ && canvas_.CheckKeyPulse(main.Key.OK)) {
						if (type_ == 41) {
							TrainingData td = apdat_.trainingData_[list1_[select_]];
							if (td.cost_ < 0) {
								apdat_.AddReport(0, 2, value3_);
								apdat_.AddMoney(value3_);
								formMan_.DrawAllForms();
							}
							target.stamina_ = AppData.ClampMin(target.stamina_ - td.stamina_, 0);
							for (int i = 0; i < list2_.Length; i++) {
								target.status_[i] += list2_[i];
							}
							mode_ = 0;
							frame_ = 0;
							trainingBigBonus_ = false;
						} else {
							for (int i = 0; i < list2_.Length; i++) {
								target.status_[i] += list2_[i];
							}
							target.cost_ = value3_;
							target.level_++;
							return Pop();
						}
					}
				}
			} else {
				// Types not handled above are passed on whole, and their result is returned.
				return UpdateStaffSponsors();
			}
			// A branch that neither pushed nor popped ends the frame with true.
			return true;
		}
	}
}

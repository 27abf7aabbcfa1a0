/*
 * Draws the result window that matches `type_`: development results for a machine or parts,
 * tune-up or level-up results, the car-analysis sequence and the paint picker. Any other type is
 * passed to `DrawTeamWindows`. Every branch reads state kept on the form, such as `arg1_`–`arg3_`,
 * `list1_`–`list4_`, `select_`, `page_`, `mode_` and `value1_`, and the animation is timed by
 * `frame_`. Drawing also writes back: each revealed row bumps its `list2_` counter once per draw,
 * so `list2_` works as that row's animation clock. Each branch ends by registering a touch area
 * through `GameView.AddTouch` and returns, so only one kind of window is drawn per call.
 */
namespace form
{
	public partial class SubForm : MyFormBase
	{
		private void DrawResultWindows(bririlin.unity.ui.Graphics g)
		{
			// Development results for a group's car. `arg1_` indexes `apdat_.groups_`, and the
			// table rows come from `list1_` (new values), `list2_` (animation counters) and, for
			// parts, `list4_`.
			if (type_ == TYPE_DEVELOPED_MACHINE || type_ == TYPE_DEVELOPED_PARTS)
			{
				// When another form is on top, nothing is drawn and no touch area is added for
				// this frame.
				if (!apdat_.IsTopForm(this))
				{
					return;
				}
				game.Group group_ = apdat_.groups_[arg1_];
				game.Car car = group_.car_;
				data.CarData car_data_ = car.GetData();
				string title_ = "マシンの開発結果";
				if (type_ == TYPE_DEVELOPED_PARTS)
				{
					title_ = "パーツの組み込み結果";
				}
				// Height grows with the table. Parts add 20, plus 16 more when `list4_` holds four
				// or more entries (170 → 206). A machine adds 20 (170 → 190).
				int window_height_ = 170;
				if (type_ == TYPE_DEVELOPED_PARTS)
				{
					window_height_ += 20;
					if (list4_.Length >= 4)
					{
						window_height_ += 16;
					}
				}
				if (type_ == TYPE_DEVELOPED_MACHINE)
				{
					window_height_ += 20;
				}
				// `DrawWindow` returns the frame and box edges as an array read through the
				// `WNDRET_*` indices; every later position is taken from it.
				int[] rect_r__ = DrawWindow(g, 203, window_height_, title_, 8, 8, 8, 80, WNDFLAG_BOX);
				int event_id_ = eventIds_[page_];
				resEvents_[event_id_].seb[0].DrawFrame(g, rect_r__[WNDRET_BOX_LEFT] + 4, rect_r__[WNDRET_BOX_TOP] + 4, resEvents_[event_id_].img, 0, -1);
				// `y` is the baseline of the event scene, 79 px below the picture drawn at the
				// box's inner corner (+4, +4). The car, the people and the table are all placed
				// relative to it.
				int y = rect_r__[WNDRET_BOX_TOP] + 4 + 79;
				int anim_frame_ = 0;
				// The car only animates once every row has been revealed (`select_` has passed the
				// end of `list1_`) and `list3_[0]` exceeds `list3_[1]`; until then frame 0 is
				// shown.
				if (select_ >= list1_.Length && list3_[0] > list3_[1])
				{
					anim_frame_ = frame_;
				}
				resEvents_[event_id_].DrawSeb(g, 120, y - 39, 1);
				apdat_.DrawCar(g, 120, y - 39 + 24, car.GetData(), 4, car.color_, -1, anim_frame_);
				if (group_.GetMemberNum() == 0)
				{
					// With no members, two sprites stand at x 60 and 180. Sprite 4 replaces 2
					// under the reverse `list3_` comparison, and `frame_` is wrapped by the
					// sprite's frame count so it loops.
					int seb_ = 2;
					if (select_ >= list1_.Length && list3_[0] < list3_[1])
					{
						seb_ = 4;
					}
					resEvents_[event_id_].DrawSeb(g, 60, y - 1, seb_, frame_ % resEvents_[event_id_].seb[seb_].GetMaxFrame());
					resEvents_[event_id_].DrawSeb(g, 180, y - 1, seb_, frame_ % resEvents_[event_id_].seb[seb_].GetMaxFrame());
				}
				else
				{
					int member_num_ = group_.GetMemberNum();
					// Slot 0 (x offset +23, right of the car) belongs to the driver. Without a
					// driver the mechanics start at slot 1, so they fill the mirrored pairs ±47,
					// ±62, ±77. `first_slot_` plus the member count must not exceed the seven
					// offsets.
					int first_slot_ = 0;
					if (group_.driver_ == -1)
					{
						first_slot_ = 1;
					}
					int[] member_x_ = new int[]
					{
						23,
						-47,
						47,
						-62,
						62,
						-77,
						77
					};
					for (int i = 0; i < member_num_; i++)
					{
						int man_id_ = -1;
						int human_y_ = y - 1;
						if (group_.driver_ == -1)
						{
							// Without a driver, member i is mechanic i. With one, member 0 is the
							// driver, raised 5 px, and mechanic indices shift down by one.
							// Mechanic ids are stored boxed as `JInteger`.
							man_id_ = ((java.lang.JInteger)group_.mechanic_.ElementAt(i)).IntValue();
						}
						else if (i == 0)
						{
							man_id_ = group_.driver_;
							human_y_ -= 5;
						}
						else
						{
							man_id_ = ((java.lang.JInteger)group_.mechanic_.ElementAt(i - 1)).IntValue();
						}
						int slot_ = first_slot_ + i;
						int body_type_ = 3;
						if (select_ >= list1_.Length && list3_[0] < list3_[1])
						{
							body_type_ = 4;
						}
						// Offsets `frame_` by the second `BODY_PARAMS` entry of the chosen body,
						// less 4, before `GetBodyFrame` maps it to a pose, so the pose sequence is
						// shifted per body type.
						anim_frame_ = frame_ + main.AppData.BODY_PARAMS[body_type_][1] - 4;
						apdat_.DrawHuman(g, 120 + member_x_[slot_], human_y_, body_type_, apdat_.GetBodyFrame(body_type_, anim_frame_), man_id_, 0, -1, apdat_.teamData_[0].color_);
					}
				}
				// Machine table: `row_` -1 is the header, and rows 0–2 show status ids 0, 1 and 2.
				// Each pass adds 3 for the text baseline and 13 after, so rows sit 16 px apart,
				// matching the 16 px cell height.
				int row_y_ = y + 6;
				if (type_ == TYPE_DEVELOPED_MACHINE)
				{
					row_y_--;
					int[] status_ids_ = new int[]
					{
						0,
						1,
						2
					};
					int row_ = -1;
					while (row_ < status_ids_.Length)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(153, 153, 153));
						if (row_ != -1)
						{
							// The header row has no left (name) cell; only the two value columns
							// are boxed.
							g.DrawRect(32, row_y_, 36, 16);
						}
						g.DrawRect(68, row_y_, 37, 16);
						g.DrawRect(105, row_y_, 103, 16);
						row_y_ += 3;
						if (row_ == -1)
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
							PushFontSize(g, 10);
							g.DrawString("設計", 88, row_y_, 2);
							BackFontSize(g);
							g.DrawString("開発結果", 158, row_y_, 2);
						}
						else
						{
							int status_id_ = status_ids_[row_];
							// One particular status name is drawn at font size 10 so it fits; the
							// others use 11.
							PushFontSize(g, (!(data.CarData.STATUSNAME[status_id_] == "速度")) ? 11 : 10);
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
							g.DrawString(data.CarData.STATUSNAME[status_id_], 52, row_y_, 2);
							BackFontSize(g);
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
							// The current stat, read from `car_data_` for `car.drive_`, goes at x
							// 100. The developed value from `list1_` is drawn as a number image
							// starting at x 140.
							g.DrawString(java.lang.JString.ValueOf(car_data_.GetStatus(car.drive_, status_id_)), 100, row_y_, 4);
							int start_x_ = 140;
							apdat_.DrawNumImage(g, 23, list1_[row_], start_x_, row_y_ + 1, 0, 4);
							// The best marker shows only when a positive stored record exists and
							// the new value beats it. A record of 0 never triggers it.
							if (car_data_.highRecord_[row_] > 0 && car_data_.highRecord_[row_] < list1_[row_])
							{
								apdat_.resCom_.DrawSeb(g, 201, row_y_ + 2, main.AppData.RESCOM_SEB_BEST);
							}
							// Rows below `select_` are revealed. The difference is the new value
							// minus the current stat. For example, 52 against 48 gives a blue "+4"
							// with the up arrow (sprite frame 0), and 45 against 48 gives a red
							// "-3" with the down arrow (frame 1). The arrow's vertical offset is
							// eased from this row's `list2_` counter.
							if (row_ < select_)
							{
								int diff_ = list1_[row_] - car_data_.GetStatus(car.drive_, status_id_);
								if (diff_ == 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
								}
								else if (diff_ > 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 255));
								}
								else
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
								}
								if (diff_ > 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 255));
									g.DrawString("+" + diff_, start_x_ + 5, row_y_);
									apdat_.resCom_.DrawSeb(g, start_x_ + 35 + 5, row_y_ - 1 + bririlin.unity.graph.Graph.Easing(3, 0, 5, list2_[row_], 80), main.AppData.RESCOM_SEB_UP_DOWN, 0);
								}
								else if (diff_ < 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
									g.DrawString(java.lang.JString.ValueOf(diff_), start_x_ + 5, row_y_);
									apdat_.resCom_.DrawSeb(g, start_x_ + 35, row_y_ - 1 - bririlin.unity.graph.Graph.Easing(3, 0, 5, list2_[row_], 80), main.AppData.RESCOM_SEB_UP_DOWN, 1);
								}
								// Advances this row's counter once per draw while the row is
								// shown. Unrevealed rows keep their counter unchanged.
								list2_[row_]++;
							}
						}
						row_++;
						row_y_ += 13;
					}
				}
				else
				{
					// Parts table. `i` = -1 is the header. When `i` runs past `list4_`, `continue`
					// skips the text, but the loop's increment still adds 13, so the empty boxes
					// keep their spacing.
					for (int i = -1; i < main.AppData.ClampMin(3, list4_.Length); i++, row_y_ += 13)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(153, 153, 153));
						if (i != -1)
						{
							g.DrawRect(32, row_y_, 79, 16);
						}
						g.DrawRect(111, row_y_, 97, 16);
						row_y_ += 3;
						if (i == -1)
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
							g.DrawString("性能発揮率", 161, row_y_, 2);
						}
						else
						{
							if (i >= list4_.Length)
							{
								continue;
							}
							// `list4_[i]` indexes `car.parts_`, and element 0 of that entry
							// indexes `apdat_.partsData_`.
							int[] part_table_ = car.parts_[list4_[i]];
							data.PartsData parts_data_ = apdat_.partsData_[part_table_[0]];
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
							g.DrawString(parts_data_.GetName(), 73, row_y_, 2);
							int start_x_2 = 145;
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(java.lang.JString.ValueOf(list1_[i]) + "%", start_x_2, row_y_, 4);
							if (parts_data_.highRecord_ > 0 && parts_data_.highRecord_ < list1_[i])
							{
								apdat_.resCom_.DrawSeb(g, 201, row_y_ + 2, main.AppData.RESCOM_SEB_BEST);
							}
							if (i < select_)
							{
								// `list1_` holds a percentage, so the shown change is measured
								// from 100. For example, 112% gives a blue "+12" and 95% a red
								// "-5"; exactly 100 shows no delta or arrow.
								int rate_diff_ = list1_[i] - 100;
								if (rate_diff_ == 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
								}
								else if (rate_diff_ > 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 255));
								}
								else
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
								}
								if (rate_diff_ > 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 255));
									g.DrawString("+" + rate_diff_, start_x_2 + 5, row_y_);
									apdat_.resCom_.DrawSeb(g, start_x_2 + 28 + 5, row_y_ - 1 + bririlin.unity.graph.Graph.Easing(3, 0, 5, list2_[i], 80), main.AppData.RESCOM_SEB_UP_DOWN, 0);
								}
								else if (rate_diff_ < 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
									g.DrawString(java.lang.JString.ValueOf(rate_diff_), start_x_2 + 5, row_y_);
									apdat_.resCom_.DrawSeb(g, start_x_2 + 28, row_y_ - 1 - bririlin.unity.graph.Graph.Easing(3, 0, 5, list2_[i], 80), main.AppData.RESCOM_SEB_UP_DOWN, 1);
								}
								list2_[i]++;
							}
						}
					}
				}
				// Once every row is revealed, the advance icon is drawn just below the box at x
				// 203.
				if (select_ >= list1_.Length)
				{
					apdat_.resCom_.seb[4].Draw(g, 203, rect_r__[WNDRET_BOX_BOTTOM] + 3, apdat_.resCom_.img, -1);
				}
				surface.GameView.AddTouch(4);
				return;
			}
			// Tune-up and level-up results share one layout. Each entry of `results_` is {stat or
			// parameter index, old value, new value}.
			if (type_ == TYPE_TUNEUPD_PARTS || type_ == TYPE_TUNEUPD_MACHINE || type_ == TYPE_LEVELUP_MACHINE_PARTS)
			{
				if (!apdat_.IsTopForm(this))
				{
					return;
				}
				int character_id_;
				data.CarData carData = null;
				data.PartsData partsData = null;
				string title_ = string.Empty;
				int[][] results_ = null;
				int car_color_ = apdat_.teamData_[0].color_;
				if (type_ == TYPE_LEVELUP_MACHINE_PARTS)
				{
					// For a level-up, the first element of `ary1_` describes the target. [0] == 0
					// means a car, with the index in [1] and the body color in [2]; otherwise [1]
					// indexes the parts. The character id comes straight from `arg1_`.
					int[] target_ = (int[])ary1_.FirstElement();
					character_id_ = arg1_;
					if (target_[0] == 0)
					{
						carData = apdat_.carData_[target_[1]];
						car_color_ = target_[2];
					}
					else
					{
						partsData = apdat_.partsData_[target_[1]];
					}
					title_ = "レベルアップ";
					results_ = (int[][])ary2_.FirstElement();
				}
				else
				{
					// For tune-ups, the speaking character comes from the group at `arg1_`.
					// `arg2_` indexes parts or car data, and the results come from `qlist1_`.
					character_id_ = apdat_.groups_[arg1_].GetMainTalkChara();
					if (type_ == TYPE_TUNEUPD_PARTS)
					{
						partsData = apdat_.partsData_[arg2_];
					}
					else
					{
						carData = apdat_.carData_[arg2_];
					}
					if (partsData != null)
					{
						title_ = "パーツの改良結果";
					}
					else
					{
						title_ = "車種の改良結果";
					}
					results_ = qlist1_;
				}
				int[] rect_r__2 = DrawWindow(g, 203, 186, title_, 8, 24, 21, 80, WNDFLAG_BOX);
				int text_y_ = GetBoxHeaderY(rect_r__2[WNDRET_BOX_TOP]);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				if (partsData != null)
				{
					// The name is requested for the item's current level.
					g.DrawString(partsData.GetName(partsData.level_), 120, text_y_, 2);
				}
				else if (carData != null)
				{
					g.DrawString(carData.GetName(carData.level_), 120, text_y_, 2);
				}
				int event_id_2 = eventIds_[page_];
				resEvents_[event_id_2].seb[0].DrawFrame(g, rect_r__2[WNDRET_BOX_LEFT] + 4, rect_r__2[WNDRET_BOX_TOP] + 4, resEvents_[event_id_2].img, 0, -1);
				int base_y_ = rect_r__2[WNDRET_BOX_TOP] + 4 + 79;
				int anim_frame_ = 0;
				resEvents_[event_id_2].DrawSeb(g, 120, base_y_ - 39, 1);
				if (carData != null)
				{
					apdat_.DrawCar(g, 120, base_y_ - 39 + 24, carData, 4, car_color_, -1, anim_frame_);
				}
				else if (partsData != null)
				{
					// A parts target shows a stand sprite plus the parts-type icon. The icon is
					// raised by half of the type's `offset_`.
					resEvents_[event_id_2].DrawSeb(g, 120, base_y_ - 39 + 24, 3);
					apdat_.resCom_.DrawSeb(g, 112, base_y_ - 39 + 24 - 13 + partsData.GetPartsType().offset_ / 2, 8, partsData.GetTypeIcon(), 1);
				}
				int human_x_ = 133;
				int human_y_ = base_y_ - 10;
				// Character timeline: before frame 64, body 14 alternates poses 6 and 7, switching
				// every `BODY_PARAMS[14][1]` frames. At frame 64 it shows body 10 frame 0, and
				// after that body 10 animates from frame 0.
				int body_type_ = 14;
				if (frame_ < 64)
				{
					anim_frame_ = 6 + frame_ / main.AppData.BODY_PARAMS[14][1] % 2;
				}
				else if (frame_ > 64)
				{
					body_type_ = 10;
					anim_frame_ = apdat_.GetBodyFrame(10, frame_ - 64);
				}
				else
				{
					body_type_ = 10;
					anim_frame_ = 0;
				}
				apdat_.DrawHuman(g, human_x_, human_y_, body_type_, anim_frame_, character_id_, 0, -1, apdat_.teamData_[0].color_);
				// The level-up badge rises from frame 40 onward.
				if (type_ == TYPE_LEVELUP_MACHINE_PARTS && frame_ >= 40)
				{
					anim_frame_ = frame_ - 40;
					apdat_.resCom_.DrawSeb(g, 120, base_y_ - 13 - 17 - bririlin.unity.graph.Graph.Easing(0, 25, 10, anim_frame_, 90), main.AppData.RESCOM_SEB_LEVELUP);
				}
				if (frame_ >= 24)
				{
					// From frame 24, room sprite 32 plays at half speed and disappears after its
					// last frame.
					anim_frame_ = (frame_ - 24) / 2;
					if (anim_frame_ < apdat_.resRoom_.seb[32].GetMaxFrame())
					{
						apdat_.resRoom_.DrawSeb(g, 120, base_y_ - 22, 32, anim_frame_);
					}
				}
				text_y_ = base_y_ + 7;
				if (results_ != null)
				{
					// Car results use two columns. Parts use up to three, except that exactly four
					// results use a 2×2 grid, and three or fewer move down 6 px.
					int columns_ = 2;
					if (partsData != null)
					{
						columns_ = main.AppData.ClampMax(results_.Length, 3);
						if (results_.Length == 4)
						{
							columns_ = 2;
						}
						if (results_.Length <= 3)
						{
							text_y_ += 6;
						}
					}
					for (int j = 0; j < results_.Length; j++)
					{
						int[] area_ = null;
						if (partsData != null)
						{
							area_ = apdat_.GetEvenlyDivisionArea(rect_r__2[WNDRET_BOX_LEFT] + 7, rect_r__2[WNDRET_BOX_RIGHT] - 7, 5, j % columns_, columns_);
						}
						else if (carData != null)
						{
							area_ = apdat_.GetEvenlyDivisionArea(rect_r__2[WNDRET_BOX_LEFT] + 30, rect_r__2[WNDRET_BOX_RIGHT] - 30, 10, j % columns_, columns_);
						}
						int item_y_ = text_y_ + j / columns_ * 17;
						// With five or more parts results, the item that would end the first row
						// is pushed down one row (17 px).
						if (partsData != null && j == columns_ - 1 && results_.Length >= 5)
						{
							item_y_ += 17;
						}
						string label_ = string.Empty;
						if (partsData != null)
						{
							label_ = data.PartsData.PERNAMES[results_[j][0]];
						}
						else if (carData != null)
						{
							label_ = data.CarData.STATUSNAME2[data.CarData.TUNESTATUS[results_[j][0]]];
						}
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(label_, area_[0], item_y_);
						// Before frame 24 only the labels are shown.
						if (frame_ < 24)
						{
							continue;
						}
						anim_frame_ = frame_ - 24;
						// Unchanged values appear once `anim_frame_` passes 39. Changed values
						// blink the delta during 0–9 and 21–39, then from 41 the new value slides
						// into a 12 px clip. For example, {s, 30, 34} shows a blue "+4" blinking,
						// then "34" easing in.
						int diff_ = results_[j][2] - results_[j][1];
						if (diff_ == 0)
						{
							if (anim_frame_ > 39)
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(java.lang.JString.ValueOf(results_[j][2]), area_[1], item_y_, 4);
							}
						}
						else
						{
							if (anim_frame_ < 10 || (20 < anim_frame_ && anim_frame_ < 40))
							{
								if (diff_ < 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
									g.DrawString(java.lang.JString.ValueOf(diff_), area_[1], item_y_, 4);
								}
								else if (diff_ > 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 255));
									g.DrawString("+" + diff_, area_[1], item_y_, 4);
								}
							}
							if (40 < anim_frame_)
							{
								g.ClipRect(0, item_y_, 240, 12, true);
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
								if (diff_ < 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
								}
								else if (diff_ > 0)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 255));
								}
								g.DrawString(java.lang.JString.ValueOf(results_[j][2]), area_[1], item_y_ + bririlin.unity.graph.Graph.Easing(12, 0, 12, anim_frame_ - 40, 0), 4);
								g.PopClip();
							}
						}
					}
					// The footer message and advance icon appear only when `mode_` is 1.
					text_y_ = GetBoxFooterY(rect_r__2[WNDRET_BOX_BOTTOM]);
					if (mode_ == 1)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						if (type_ == TYPE_TUNEUPD_PARTS)
						{
							int bonus_total_ = 0;
							// Sums the bonus entries of the latest tune (`tuneCount_ - 1`); any
							// positive total selects the stronger message. This requires
							// `tuneCount_` of at least 1.
							for (int k = 0; k < partsData.tuneBonus_[partsData.tuneCount_ - 1].Length; k++)
							{
								bonus_total_ += partsData.tuneBonus_[partsData.tuneCount_ - 1][k];
							}
							if (bonus_total_ > 0)
							{
								g.DrawString("性能が大きく向上しました!!", 120, text_y_, 2);
							}
							else
							{
								g.DrawString("性能が向上しました!!", 120, text_y_, 2);
							}
						}
						else if (type_ == TYPE_TUNEUPD_MACHINE)
						{
							if (carData.tuneBonus_ > 0)
							{
								// `arg3_` selects which tuned status the message names.
								g.DrawString(LT("<0>が大きく向上しました!!", LT(data.CarData.STATUSNAME2[data.CarData.TUNESTATUS[arg3_]])), 120, text_y_, 2);
							}
							else
							{
								g.DrawString(LT("<0>が向上しました!!", LT(data.CarData.STATUSNAME2[data.CarData.TUNESTATUS[arg3_]])), 120, text_y_, 2);
							}
						}
						else if (type_ == TYPE_LEVELUP_MACHINE_PARTS)
						{
							string target_name_ = string.Empty;
							bool at_max_level_ = false;
							if (partsData != null)
							{
								target_name_ = partsData.name_;
								// The max-level message replaces the level-up message once
								// `level_` reaches `levelMax_`.
								if (partsData.level_ >= partsData.levelMax_)
								{
									at_max_level_ = true;
								}
							}
							else
							{
								target_name_ = carData.name_;
								if (carData.level_ >= carData.levelMax_)
								{
									at_max_level_ = true;
								}
							}
							if (at_max_level_)
							{
								g.DrawString("最大レベルに達しました!!", 120, text_y_, 2);
							}
							else
							{
								g.DrawString(LT("<0> がﾚﾍﾞﾙｱｯﾌﾟ!!", LT(target_name_)), 120, text_y_, 2);
							}
						}
						apdat_.resCom_.seb[4].Draw(g, rect_r__2[WNDRET_BOX_RIGHT] - 5, rect_r__2[WNDRET_BOTTOM] - 5, apdat_.resCom_.img, -1);
					}
				}
				surface.GameView.AddTouch(4);
				return;
			}
			// Car analysis for the garage car at `arg1_`. The car shows until frame 50, and then
			// the explosion sprite plays at half speed.
			if (type_ == TYPE_ANALYSIS)
			{
				if (!apdat_.IsTopForm(this))
				{
					return;
				}
				game.Car car2 = apdat_.garage_[arg1_];
				int[] rect_r__3 = DrawWindow(g, 203, 186, "車の分解", 8, 24, 8, 80, WNDFLAG_BOX);
				int text_y_3 = GetBoxHeaderY(rect_r__3[WNDRET_BOX_TOP]);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(car2.name_, 120, text_y_3, 2);
				int event_id_3 = eventIds_[page_];
				resEvents_[event_id_3].seb[0].DrawFrame(g, rect_r__3[WNDRET_BOX_LEFT] + 4, rect_r__3[WNDRET_BOX_TOP] + 4, resEvents_[event_id_3].img, 0, -1);
				int base_y_3 = rect_r__3[WNDRET_BOX_TOP] + 4 + 79;
				int anim_frame_ = 0;
				resEvents_[event_id_3].DrawSeb(g, 120, base_y_3 - 39, 1);
				if (frame_ < 50)
				{
					apdat_.DrawCar(g, 120, base_y_3 - 39 + 24, car2.GetData(), 4, car2.color_, -1, anim_frame_);
				}
				else
				{
					anim_frame_ = (frame_ - 50) / 2;
					if (anim_frame_ < apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BOMB].GetMaxFrame())
					{
						apdat_.resCom_.DrawSeb(g, 120, base_y_3 - 39 + 24 - 12, main.AppData.RESCOM_SEB_BOMB, anim_frame_);
					}
				}
				if (frame_ >= 58)
				{
					// From frame 58 the research-data icon rises for 7 frames and then falls back.
					// Its count eases from 0 to `value1_` over 17 frames.
					anim_frame_ = frame_ - 58;
					int icon_y_ = base_y_3 - 30;
					if (anim_frame_ < 7)
					{
						icon_y_ += bririlin.unity.graph.Graph.Easing(0, -25, 10, 3 + anim_frame_, 80);
					}
					else
					{
						icon_y_ += bririlin.unity.graph.Graph.Easing(-25, 0, 10, anim_frame_ - 7, -80);
					}
					int count_ = bririlin.unity.graph.Graph.Easing(0, value1_, 17, anim_frame_, 0);
					apdat_.resCom_.DrawSeb(g, 103, icon_y_, main.AppData.RESCOM_SEB_RESEARCH_DATA);
					apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM12, count_, 123, icon_y_ + 2, 2);
				}
				// The character in `list1_[0]` uses poses 6/7 for frames 0–19. For frames 20–39 it
				// steps 29 left and 4 down with poses 0/1, switching every 5 frames. From frame 40
				// it uses body 10, 38 left: still until 64, animated after.
				if (list1_.Length > 0)
				{
					int chara_id_ = list1_[0];
					int x = 133;
					int human_y_3 = base_y_3 - 10;
					int walk_frames_ = 40;
					int body_type_3 = 14;
					if (frame_ < walk_frames_)
					{
						if (frame_ < walk_frames_ / 2)
						{
							anim_frame_ = 6 + frame_ / 5 % 2;
						}
						else
						{
							x -= 29;
							human_y_3 += 4;
							anim_frame_ = 0 + frame_ / 5 % 2;
						}
					}
					else if (frame_ > 64)
					{
						body_type_3 = 10;
						anim_frame_ = apdat_.GetBodyFrame(10, frame_ - 64);
						x -= 38;
						human_y_3 += 6;
					}
					else
					{
						body_type_3 = 10;
						anim_frame_ = 0;
						x -= 38;
						human_y_3 += 6;
					}
					apdat_.DrawHuman(g, x, human_y_3, body_type_3, anim_frame_, chara_id_, 8, -1, apdat_.teamData_[0].color_);
				}
				text_y_3 = base_y_3 + 14;
				// The text reveal grows 3 px per frame after frame 75 and is capped at 32. For
				// example, frame 80 gives 15, and frame 75 or earlier gives nothing.
				int clip_height_ = main.AppData.ClampMax((frame_ - 75) * 3, 32);
				if (clip_height_ > 0)
				{
					g.SetClip(0, text_y_3, 240, clip_height_);
					bririlin.unity.ui.TextLayout.Draw(g, LT("", value1_), rect_r__3[WNDRET_BOX_LEFT] + 5, text_y_3, rect_r__3[WNDRET_BOX_RIGHT] - rect_r__3[WNDRET_BOX_LEFT] - 10, 28, bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 4, 2);
					g.ClearClip();
				}
				// A waiting label covers the area before frame 45.
				if (frame_ < 45)
				{
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("分析中…", 120, text_y_3 + 6, 2);
				}
				text_y_3 = GetBoxFooterY(rect_r__3[WNDRET_BOX_BOTTOM]);
				if (mode_ == 1)
				{
					apdat_.resCom_.seb[4].Draw(g, rect_r__3[WNDRET_BOX_RIGHT] - 5, rect_r__3[WNDRET_BOTTOM] - 5, apdat_.resCom_.img, -1);
				}
				surface.GameView.AddTouch(4);
				return;
			}
			else
			{
				// Paint picker. Unlike the other branches it draws even when not the top form, and
				// `page_` steps through the colors listed in `list1_`.
				if (type_ == TYPE_PAINT)
				{
					game.Car car3 = apdat_.garage_[arg1_];
					int[] rect_r__4 = DrawWindow(g, 154, 138, "ペイント", 8, 8, 21, 60, WNDFLAG_BOX, page_, list1_.Length);
					int left_x_ = rect_r__4[WNDRET_BOX_LEFT] + 10;
					int text_y_4 = GetBoxHeaderY(rect_r__4[WNDRET_BOX_TOP]);
					text_y_4 = rect_r__4[WNDRET_BOX_TOP] + 10;
					// The car is previewed in the color of the current page, animated by
					// `loopCounter_`.
					apdat_.DrawCar(g, 120, text_y_4 + 35, car3.GetData(), 2, list1_[page_], -1, loopCounter_, car3.GetTire());
					text_y_4 = rect_r__4[WNDRET_BOX_BOTTOM] - 18 - 16;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(main.AppData.TEAMCOLOR_NAME[list1_[page_]], 120, text_y_4, 2);
					text_y_4 += 16;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("費用", 115, text_y_4, 4);
					int cost_ = main.AppData.TEAMCOLOR_COST[list1_[page_]];
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					// Choosing the car's current color shows dashes instead of a price. Otherwise
					// the price turns red when it exceeds the money held in `save_.lngs[0]`.
					if (car3.color_ == list1_[page_])
					{
						g.DrawString("----", 125, text_y_4);
					}
					else
					{
						if (cost_ > apdat_.save_.lngs[0])
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
						}
						g.DrawString(YEN("万", cost_), 125, text_y_4);
					}
					text_y_4 = GetBoxFooterY(rect_r__4[WNDRET_BOX_BOTTOM]);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("タッチでﾍﾟｲﾝﾄします", 120, text_y_4, 2);
					surface.GameView.AddTouch(4, bririlin.unity.surface.TouchOption.Create(2));
					return;
				}
				// Types not handled above fall through to the team windows.
				DrawTeamWindows(g);
				return;
			}
		}
	}
}

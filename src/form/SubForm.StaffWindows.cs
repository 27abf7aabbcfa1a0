/*
 * Draws the staff, report, test-run, sponsor and parts dialogs of SubForm in one immediate-mode
 * pass, branching on type_ and passing any other type to DrawResultWindows. Each branch sizes a
 * window with DrawWindow, then places text, sprites and touch regions relative to the box edges in
 * the returned rect. Content comes from the dialog state fields (list1_ to list4_, qlist1_,
 * qlist2_, page_, select_, the arg and value fields) and from apdat_. Drawing also advances
 * animation. Several branches increment counters such as value1_, value2_, list4_, qlist2_, list2_
 * and list3_, so each call acts as one frame. Touch ids are registered here with the same row or
 * command indexes that select_ uses, so the two must stay in step.
 */
using bririlin.unity.graph;
using main;
using game;
using data;
using bririlin.unity.ui;
using bririlin.unity.surface;

using GameFix;
using surface;


namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Draws one family of dialog windows, chosen by type_: staff lists, a single staff card,
		/// the income report, the animated test run, sponsor payouts and parts development. Any
		/// other type falls through to DrawResultWindows.
		/// </summary>
		private void DrawStaffWindows(Graphics g)
		{
			// Group info uses this list layout only while scrollValue_ is 1. With any other scroll
			// value, this branch does not draw it.
			if (type_ == TYPE_MEMBERLIST || type_ == TYPE_OFFERLIST || (type_ == TYPE_GROUPINFO && scrollValue_ == 1))
			{
				// The list window shows seven rows. Group info keeps the width but gets height 186
				// and pitch 8. The member and offer lists keep height 196 and use pitch 21.
				int width = 218;
				int height = 196;
				int pitchY = 8;
				int rowCount = 7;
				string title = string.Empty;
				if (type_ == TYPE_MEMBERLIST || type_ == TYPE_GROUPINFO)
				{
					title = "ｸﾞﾙｰﾌﾟﾒﾝﾊﾞｰ";
				}
				else
				{
					title = "契約可能な人材";
				}
				if (type_ == TYPE_GROUPINFO)
				{
					width = 218;
					height = 186;
				}
				else
				{
					pitchY = 21;
				}
				// Here list2_ holds one tab number per page. Its length is the page count given to
				// DrawWindow, and list2_[page_] chooses which columns are drawn. In the
				// single-card branch below, the same field is indexed by character id instead.
				int[] rect = DrawWindow(g, width, height, title, 8, 24, pitchY, 80, WNDFLAG_BOX, page_, list2_.Length);
				int left = rect[WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
				int tab = list2_[page_];
				if (type_ == TYPE_GROUPINFO)
				{
					// Group info passes a fixed count of 2 with a one-row window to DrawScroll.
					// The other lists pass their entry count against the seven-row window.
					DrawScroll(g, rect, 2, 1, 0, 131072);
				}
				else
				{
					int scrollCount = list1_.Length;
					// When the list has exactly six entries (one fewer than rowCount) and starts
					// with a section header (value -10 or lower), the count given to the scroll
					// bar drops by one. For example, {-10, 3, 4, 5, -15, 7} passes 5 instead of 6.
					if (list1_.Length + 1 == rowCount && list1_[0] <= -10)
					{
						scrollCount--;
					}
					DrawScroll(g, rect, scrollCount, rowCount, 0, 131072);
				}
				y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				// Tab numbers choose the columns. 0 shows name plus contract or pay, 1 mechanic
				// stats, 2 driver stats next to omit_, 3 main stats with no name, 4 level with
				// research-data cost, and 5 price.
				if (tab == 0)
				{
					g.DrawString("名前", rect[WNDRET_BOX_LEFT] + 30, y);
				}
				else if (tab == 1)
				{
					g.DrawString("名前", rect[WNDRET_BOX_LEFT] + 30, y);
					for (int i = 0; i < Character.MECHANIC_STATUS.Length; i++)
					{
						int statusIndex = Character.MECHANIC_STATUS[i];
						// Status headers are laid out from the right edge, 29 px apart, with the
						// last status nearest the edge. With three statuses, i = 0, 1, 2 give
						// right-64, right-35 and right-6. The value rows use the same spacing,
						// starting from right-10.
						int x = rect[WNDRET_BOX_RIGHT] - 6 - (Character.MECHANIC_STATUS.Length - i - 1) * 29;
						// In English the header font drops to size 10 and one label is nudged 3
						// px. The saved size is restored after every label so later text keeps the
						// original size.
						Font font = g.GetFont(null);
						int size = font.GetSize();
						int offset = 0;
						if (En())
						{
							Lib.SetFontSize(g, font, 10);
							if (Character.STATUSNAME[statusIndex] == "技術")
							{
								offset = 3;
							}
						}
						g.DrawString(Character.STATUSNAME[statusIndex], x - 12 + offset, y, 2);
						Lib.SetFontSize(g, font, size);
					}
				}
				else if (tab == 2)
				{
					g.DrawString("名前", rect[WNDRET_BOX_LEFT] + 30, y);
					for (int j = 0; j < Character.DRIVER_STATUS.Length; j++)
					{
						int statusIndex = Character.DRIVER_STATUS[j];
						// Driver columns are 35 px apart and end 30 px from the right edge, which
						// leaves room for the image digits drawn in the rows.
						int x = rect[WNDRET_BOX_RIGHT] - 30 - (Character.DRIVER_STATUS.Length - j - 1) * 35;
						g.DrawString(Character.STATUSNAME[statusIndex], x, y, 4);
					}
				}
				else if (tab == 3)
				{
					for (int k = 0; k < Character.MAIN_STATUS.Length; k++)
					{
						int statusIndex = Character.MAIN_STATUS[k];
						int x = rect[WNDRET_BOX_RIGHT] - 6 - (Character.MAIN_STATUS.Length - k - 1) * 29;
						Font font = g.GetFont(null);
						int size = font.GetSize();
						int offset = 0;
						if (En())
						{
							Lib.SetFontSize(g, font, 10);
							if (Character.STATUSNAME[statusIndex] == "魅力")
							{
								offset = 3;
							}
							if (Character.STATUSNAME[statusIndex] == "技術")
							{
								offset = 4;
							}
						}
						g.DrawString(Character.STATUSNAME[statusIndex], x - 12 + offset, y, 2);
						Lib.SetFontSize(g, font, size);
					}
				}
				else if (tab == 4)
				{
					g.DrawString("名前", rect[WNDRET_BOX_LEFT] + 30, y);
					g.DrawString("現在", rect[WNDRET_BOX_RIGHT] - 40, y, 4);
					apdat_.resCom_.DrawSeb(g, rect[WNDRET_BOX_RIGHT] - 24, y - 2, main.AppData.RESCOM_SEB_RESEARCH_DATA);
				}
				else if (tab == 5)
				{
					g.DrawString("名前", rect[WNDRET_BOX_LEFT] + 30, y);
					// arg1_ 0 or 1 selects the contract-fee header, and any other value selects
					// the monthly-pay header. The same test controls the per-row pay label in tab
					// 5.
					if (arg1_ == 0 || arg1_ == 1)
					{
						g.DrawString("契約金", rect[WNDRET_BOX_RIGHT] - 10, y, 4);
					}
					else
					{
						g.DrawString("月給", rect[WNDRET_BOX_RIGHT] - 10, y, 4);
					}
				}
				// Rows start 6 px below the box top, or 10 px for group info, and each row
				// advances y by 18.
				y = rect[WNDRET_BOX_TOP] + 6;
				if (type_ == TYPE_GROUPINFO)
				{
					y += 4;
				}
				// An empty offer list shows a message. An empty member list draws nothing here,
				// and the row loop below exits on its first pass.
				if (list1_.Length == 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					if (type_ == TYPE_OFFERLIST)
					{
						g.DrawString("応募が一件もありません", 120f, y + 4, 2);
					}
				}
				// For group info, rows are drawn from 0 and selection and touch ids are shifted by
				// one. select_ 1 highlights row 0, and row 0's touch id carries 1. Since
				// scrollValue_ is 1 there, the bound scrollValue_ + rowCount lets up to eight rows
				// show.
				int first = scrollValue_;
				int selected = select_;
				int touchBase = 0;
				if (type_ == TYPE_GROUPINFO)
				{
					first = 0;
					selected = select_ - 1;
					touchBase = 1;
				}
				for (int row = first; row < scrollValue_ + rowCount; row++)
				{
					// The loop stops at the end of list1_, so a part-filled page leaves blank rows
					// below.
					if (row >= list1_.Length)
					{
						break;
					}
					// A row is highlighted only when it is the selected one and not a section
					// header. When selected is -1 in group info, the equality check fails first,
					// so list1_ is never read at -1.
					if (selected == row && list1_[selected] > -10)
					{
						g.SetColor(main.AppData.COLOR_SELECT_BG);
						g.FillRect(left - 1, y - 1, rect[WNDRET_BOX_RIGHT] - 10 - left + 2, 14f);
					}
					// Every row registers a touch area whose id is 131072 OR'd with its shifted
					// index. Only rows above -10 (characters and command rows) get TouchOption 16
					// added, which separates them from header rows.
					if (list1_[row] > -10)
					{
						GameView.AddTouch(g, 11, left - 1, y - 1, rect[WNDRET_BOX_RIGHT] - 10 - left + 2, 14, 131072 | (row + touchBase), TouchOption.Create(16));
					}
					else
					{
						GameView.AddTouch(g, 11, left - 1, y - 1, rect[WNDRET_BOX_RIGHT] - 10 - left + 2, 14, 131072 | (row + touchBase));
					}
					int entry = list1_[row];
					// Negative entries are markers, not character indexes. -1 and -2 are command
					// rows, -10 to -14 driver headers, -15 to -19 mechanic headers, and -100 and
					// -101 group headers.
					if (entry < 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
						if (entry == -1)
						{
							g.DrawString("ﾄﾞﾗｲﾊﾞｰと契約する", rect[WNDRET_BOX_LEFT] + 30, y);
						}
						else if (entry == -2)
						{
							g.DrawString("ﾒｶﾆｯｸを雇用する", rect[WNDRET_BOX_LEFT] + 30, y);
						}
						else
						{
							// Header rows get a pale band across the box, inset by 7 px on each
							// side, and a grey underline 14 px below the text.
							int lineLeft = rect[WNDRET_BOX_LEFT] + 2 + 5;
							int lineRight = rect[WNDRET_BOX_RIGHT] - 2 - 5;
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 200));
							g.FillRect(lineLeft, y - 2, lineRight - lineLeft, 16f);
							g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
							if (-10 >= entry && entry > -15)
							{
								g.DrawString("ﾄﾞﾗｲﾊﾞｰ", rect[WNDRET_BOX_LEFT] + 30, y);
							}
							else if (-15 >= entry && entry > -20)
							{
								g.DrawString("ﾒｶﾆｯｸ", rect[WNDRET_BOX_LEFT] + 30, y);
							}
							else if (entry == -100 || entry == -101)
							{
								g.DrawString("ｸﾞﾙｰﾌﾟ", rect[WNDRET_BOX_LEFT] + 30, y);
							}
							g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
							g.DrawLine(lineLeft, y + 14, lineRight - 1, y + 14, 1f);
							// The badge index comes from the marker value: (-entry) % 5 - 1. This
							// gives -1 for -10 and -15 (no badge), 0 for -11 and -16, and 1 for
							// -12 and -17. -100 and -101 are forced to 0 and 1. The sprite index
							// is team colour times two plus this index, and it is drawn only when
							// there is more than one group.
							int iconIndex = -entry % 5 - 1;
							if (entry == -100)
							{
								iconIndex = 0;
							}
							if (entry == -101)
							{
								iconIndex = 1;
							}
							if (iconIndex >= 0 && apdat_.groups_.Length > 1)
							{
								apdat_.resRoom_.DrawSeb(g, lineRight - 14, y - 2, main.AppData.RESROOM_SEB_GROUPNUMBER, apdat_.teamData_[0].color_ * 2 + iconIndex);
							}
						}
					}
					else
					{
						// Non-negative entries index apdat_.characters_ directly. The portrait
						// always uses team 0's colour.
						Character character = apdat_.characters_[entry];
						apdat_.DrawHuman(g, left + 5, y + 12, 0, 0, character.id_, 0, -1, apdat_.teamData_[0].color_);
						if (tab == 0)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(character.name_, rect[WNDRET_BOX_LEFT] + 30, y);
							// Drivers show the months left on their contract. Everyone else shows
							// monthly pay.
							if (character.Check(Character.FLAG_DRIVER))
							{
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString("残り", rect[WNDRET_BOX_RIGHT] - 58, y, 4);
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(LT("<0>ヶ月", character.contract_), rect[WNDRET_BOX_RIGHT] - 10, y, 4);
							}
							else
							{
								g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
								g.DrawString("月給", rect[WNDRET_BOX_RIGHT] - 58, y, 4);
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(YEN("万", character.cost_), rect[WNDRET_BOX_RIGHT] - 10, y, 4);
							}
						}
						else if (tab == 1)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(character.name_, rect[WNDRET_BOX_LEFT] + 30, y);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							for (int m = 0; m < Character.MECHANIC_STATUS.Length; m++)
							{
								int statusIndex = Character.MECHANIC_STATUS[m];
								int x = rect[WNDRET_BOX_RIGHT] - 10 - (Character.MECHANIC_STATUS.Length - m - 1) * 29;
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								int value = character.status_[statusIndex];
								g.DrawString(java.lang.JString.ValueOf(value), x, y, 4);
							}
						}
						else if (tab == 2)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(character.omit_, rect[WNDRET_BOX_LEFT] + 30, y);
							g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
							for (int n = 0; n < Character.DRIVER_STATUS.Length; n++)
							{
								int statusIndex = Character.DRIVER_STATUS[n];
								int x = rect[WNDRET_BOX_RIGHT] - 30 - (Character.DRIVER_STATUS.Length - n - 1) * 35;
								int value = character.status_[statusIndex];
								// Only drivers get image digits for driver stats. Any other
								// character gets a dash in every column.
								if (character.Check(Character.FLAG_DRIVER))
								{
									apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM17, value, x - 4, y + 2, 0, 4);
								}
								else
								{
									g.DrawString("－", x - 4, y, 4);
								}
							}
						}
						else if (tab == 3)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							for (int s = 0; s < Character.MAIN_STATUS.Length; s++)
							{
								int statusIndex = Character.MAIN_STATUS[s];
								int x = rect[WNDRET_BOX_RIGHT] - 10 - (Character.MAIN_STATUS.Length - s - 1) * 29;
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								int value = character.status_[statusIndex];
								// A mechanic whose main stat is 0 shows a dash instead of the
								// number.
								if (character.Check(Character.FLAG_MECHA) && value == 0)
								{
									g.DrawString("－", x, y, 4);
								}
								else
								{
									g.DrawString(java.lang.JString.ValueOf(value), x, y, 4);
								}
							}
						}
						else if (tab == 4)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(character.name_, rect[WNDRET_BOX_LEFT] + 30, y);
							// Only mechanics show a level in tab 4. The research-data cost of the
							// next level appears until CheckLevelMax reports the maximum.
							if (character.Check(Character.FLAG_MECHA))
							{
								if (GameDefines.ISForShenHe)
								{
									g.DrawString(LT("等级") + character.level_, rect[WNDRET_BOX_RIGHT] - 40, y, 4);
								}
								else
								{
									g.DrawString(LT("Lv.") + character.level_, rect[WNDRET_BOX_RIGHT] - 40, y, 4);
								}
								if (!character.CheckLevelMax())
								{
									int levelupData = character.GetLevelupData();
									// When the level-up cost is above the stock in save_.ints[SAVEI_RESEARCH_DATA],
									// the number is drawn in a different number style.
									if (levelupData > apdat_.save_.ints[main.AppData.SAVEI_RESEARCH_DATA])
									{
										apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM30, character.GetLevelupData(), rect[WNDRET_BOX_RIGHT] - 10, y, 0, 4);
									}
									else
									{
										apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM12, character.GetLevelupData(), rect[WNDRET_BOX_RIGHT] - 10, y, 0, 4);
									}
								}
							}
						}
						else if (tab == 5)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(character.name_, rect[WNDRET_BOX_LEFT] + 30, y);
							// A negative cost is shown as its absolute value in blue under a
							// separate label; for example, -300 shows 300 in 万 units. The
							// affordability check does not apply to it.
							if (character.cost_ < 0)
							{
								g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
								g.DrawString("持込", rect[WNDRET_BOX_RIGHT] - 58, y, 4);
								g.DrawString(YEN("万", -character.cost_), rect[WNDRET_BOX_RIGHT] - 10, y, 4);
							}
							else
							{
								if (arg1_ == 0 || arg1_ == 1)
								{
									if (character.Check(Character.FLAG_MECHA))
									{
										g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
										g.DrawString("月給", rect[WNDRET_BOX_RIGHT] - 58, y, 4);
									}
								}
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								// save_.lngs[SAVEL_MONEY] is compared against every price in this file. Any
								// price above it is drawn in red.
								if (apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < character.cost_)
								{
									g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
								}
								g.DrawString(YEN("万", character.cost_), rect[WNDRET_BOX_RIGHT] - 10, y, 4);
							}
						}
						// New offers get a marker, and list3_[id] is incremented on every draw of
						// that row, so it grows by one per frame while the row is visible.
						if (character.new_ && type_ == TYPE_OFFERLIST)
						{
							apdat_.resCom_.DrawSeb(g, left - 6, y - 2, 16);
							list3_[character.id_]++;
						}
					}
					// The cursor sprite follows the same rule as the highlight: the selected row,
					// and never a header.
					if (selected == row && list1_.Length > 0 && list1_[selected] > -10)
					{
						apdat_.resCom_.seb[1].Draw(g, left - 10, y + 6, apdat_.resCom_.img, -1);
					}
					y += 18;
				}
				if (type_ == TYPE_MEMBERLIST || type_ == TYPE_OFFERLIST)
				{
					y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
					// The touch hint is shown for the member list always, and for the offer list
					// only when it has entries.
					if (type_ != TYPE_OFFERLIST || list1_.Length != 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("タッチで詳細を見ます", 120f, y, 2);
					}
				}
			}
			else if (type_ == TYPE_OFFER || type_ == TYPE_LAYOFF || type_ == TYPE_MEMBER || type_ == TYPE_RECONTRACT)
			{
				// A single-character card. Re-contract gets a window without page arguments. The
				// other card types page through list1_, and page_ selects the character.
				string title = "人材雇用";
				if (type_ == TYPE_LAYOFF)
				{
					title = "解雇";
				}
				else if (type_ == TYPE_MEMBER)
				{
					title = "ﾒﾝﾊﾞｰ";
				}
				else if (type_ == TYPE_RECONTRACT)
				{
					title = "契約更新";
				}
				int extraHeight = 20;
				int[] rect = null;
				if (type_ == TYPE_RECONTRACT)
				{
					rect = DrawWindow(g, 218, 150 + extraHeight, title, 8, 8, 21, 80, WNDFLAG_BOX);
				}
				else
				{
					rect = DrawWindow(g, 218, 150 + extraHeight, title, 8, 8, 21, 80, WNDFLAG_BOX, page_, list1_.Length);
				}
				int left = rect[WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
				y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
				// Only this last assignment matters: the card content starts 15 px below the box
				// top.
				y = rect[WNDRET_BOX_TOP] + 15;
				Character character = apdat_.characters_[list1_[page_]];
				// While the character is new, the offer card increments list2_[id] on every draw.
				// Here list2_ is indexed by character id, not by page.
				if (character.new_ && type_ == TYPE_OFFER)
				{
					apdat_.resCom_.DrawSeb(g, left - 10, rect[WNDRET_BOX_TOP] - 1, 16);
					list2_[character.id_]++;
				}
				// Body type 1 is used for drivers and 8 for everyone else. GetBodyFrame with
				// loopCounter_ chooses the animation frame, so the figure moves between draws.
				int type = 8;
				if (character.Check(Character.FLAG_DRIVER))
				{
					type = 1;
				}
				int labelX = 120;
				int humanX = left + 30;
				int humanY = y + 43 + 4;
				apdat_.DrawHuman(g, humanX, humanY, type, apdat_.GetBodyFrame(type, loopCounter_), character.id_, 8, -1, apdat_.teamData_[0].color_);
				// centerX is the midpoint between labelX (120) and the box right edge minus 10. If
				// that edge value is 220, centerX is 170.
				int centerX = labelX + (rect[WNDRET_BOX_RIGHT] - 10 - labelX) / 2;
				int lineY = y;
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(character.name_, humanX + 5, lineY, 2);
				// Layoff and member cards show the character's group badge from GetGroup, and only
				// when there is more than one group.
				if (type_ == TYPE_LAYOFF || type_ == TYPE_MEMBER)
				{
					if (apdat_.groups_.Length > 1)
					{
						apdat_.resRoom_.DrawSeb(g, centerX - 30, lineY - 2, main.AppData.RESROOM_SEB_GROUPNUMBER, apdat_.teamData_[0].color_ * 2 + character.GetGroup());
					}
				}
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				if (character.Check(Character.FLAG_MECHA))
				{
					g.DrawString("ﾒｶﾆｯｸ", centerX - 10, lineY);
				}
				else
				{
					g.DrawString("ﾄﾞﾗｲﾊﾞｰ", centerX - 10, lineY);
				}
				lineY += 16;
				lineY += 4;
				// Drivers show their home on offer and re-contract cards, and remaining contract
				// months on member and layoff cards. Non-drivers show their level instead.
				if (character.Check(Character.FLAG_DRIVER))
				{
					if (type_ == TYPE_OFFER || type_ == TYPE_RECONTRACT)
					{
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LT("<0>出身", character.home_), centerX, lineY, 2);
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						Font font = g.GetFont(null);
						int size = font.GetSize();
						if (En())
						{
							Lib.SetFontSize(g, font, 10);
						}
						g.DrawString("残り契約", labelX, lineY + (!En() ? 0 : 1));
						Lib.SetFontSize(g, font, size);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LT("<0>ヶ月", character.contract_), rect[WNDRET_BOX_RIGHT] - 10, lineY, 4);
					}
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					if (!GameDefines.ISForShenHe)
					{
						g.DrawString(LT("Lv.") + character.level_, rect[WNDRET_BOX_RIGHT] - 10, lineY, 4);
					}
					else
					{
						g.DrawString(LT("等级") + character.level_, rect[WNDRET_BOX_RIGHT] - 10, lineY, 4);
					}
				}
				lineY += 16;
				// The price row shows monthly pay for mechanics, a brought-in amount for negative
				// costs, and the contract fee otherwise. Prices turn red only on the offer card.
				if (character.Check(Character.FLAG_MECHA))
				{
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("  月給", labelX - 9, lineY);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					if (type_ == TYPE_OFFER && apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < character.cost_)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
					}
					g.DrawString(YEN("万", character.cost_), rect[WNDRET_BOX_RIGHT] - 10, lineY, 4);
				}
				else if (character.cost_ < 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("持込金", labelX, lineY);
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
					g.DrawString(YEN("万", -character.cost_), rect[WNDRET_BOX_RIGHT] - 10, lineY, 4);
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("契約金", labelX, lineY);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					if (type_ == TYPE_OFFER && apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < character.cost_)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
					}
					g.DrawString(YEN("万", character.cost_), rect[WNDRET_BOX_RIGHT] - 10, lineY, 4);
				}
				// The stat grid sits 54 px above the box bottom, with three columns per row and 16
				// px per row. For example, index 4 lands in column 1 of row 1, at y + 16.
				// Mechanics skip zero-valued stats, which leaves a gap, because positions come
				// from the index.
				y = rect[WNDRET_BOX_BOTTOM] - 32 - 2 - extraHeight;
				for (int index = 0; index < Character.MAIN_STATUS.Length; index++)
				{
					int statusIndex = Character.MAIN_STATUS[index];
					int[] area = apdat_.GetEvenlyDivisionArea(rect[WNDRET_BOX_LEFT] + 10, rect[WNDRET_BOX_RIGHT] - 10, 10, index % 3, 3);
					lineY = y + index / 3 * 16;
					int value = character.status_[statusIndex];
					if (character.Check(Character.FLAG_MECHA) && value == 0)
					{
						continue;
					}
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					Font font = g.GetFont(null);
					int size = font.GetSize();
					int offset = 0;
					if (En())
					{
						Lib.SetFontSize(g, font, 11);
						if (index % 3 == 0)
						{
							offset = -4;
						}
					}
					g.DrawString(Character.STATUSNAME[statusIndex], area[0] + offset, lineY);
					Lib.SetFontSize(g, font, size);
					offset = 0;
					if (En())
					{
						offset = 4;
					}
					apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM17, value, area[1] + offset, lineY + 2, 0, 4);
				}
				y = rect[WNDRET_BOX_BOTTOM] - 18;
				// The bottom line depends on the card. Member mechanics show the research-data
				// cost of levelling. Layoff and offer cards show the character's comment.
				// Re-contract shows the renewal fee.
				if (type_ == TYPE_MEMBER)
				{
					if (character.Check(Character.FLAG_MECHA))
					{
						apdat_.resCom_.DrawSeb(g, rect[WNDRET_BOX_LEFT] + 15, y - 2, main.AppData.RESCOM_SEB_RESEARCH_DATA);
						int shift = 0;
						if (En())
						{
							shift = -32;
						}
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("研究ﾃﾞｰﾀを", 124 + shift + ((!En()) ? 0 : (-4)), y, 4);
						// At maximum level the cost is shown as "--". Otherwise the number style
						// switches on the same research-data stock comparison as the list.
						if (character.CheckLevelMax())
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString("--", 145 + shift + ((!En()) ? 0 : (-7)), y, 4);
						}
						else
						{
							int levelupData = character.GetLevelupData();
							if (levelupData > apdat_.save_.ints[main.AppData.SAVEI_RESEARCH_DATA])
							{
								apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM30, levelupData, 145 + shift, y, 0, 4);
							}
							else
							{
								apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM12, levelupData, 145 + shift, y, 0, 4);
							}
						}
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("消費して", 148 + shift, y);
					}
				}
				else if (type_ == TYPE_LAYOFF)
				{
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(character.layoffComment_, 120f, y, 2);
				}
				else if (type_ == TYPE_OFFER)
				{
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(character.employComment_, 120f, y, 2);
				}
				else if (type_ == TYPE_RECONTRACT)
				{
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("更新料", 110f, y, 4);
					// The fee turns red only when it is positive and above the money in the save.
					// A zero or negative fee is never red.
					int reContractCost = character.GetReContractCost();
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					if (reContractCost > 0 && apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < reContractCost)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
					}
					g.DrawString(YEN("万", reContractCost), 130f, y);
				}
				y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				// Single-action cards use the click touch command. The driver or mechanic choice
				// on the member card, and the max-level message, depend on CheckLevelMax and
				// FLAG_DRIVER.
				if (type_ == TYPE_OFFER)
				{
					DrawCommand(g, "雇用する", 120, y, 2, true, 10, true, main.AppData.GetTouchCommandClick());
				}
				else if (type_ == TYPE_MEMBER)
				{
					if (character.Check(Character.FLAG_DRIVER))
					{
						DrawCommand(g, "訓練する", 120, y, 2, true, 10, true, main.AppData.GetTouchCommandClick());
					}
					else if (character.CheckLevelMax())
					{
						g.DrawString("最大レベルに達しています", 120f, y, 2);
					}
					else
					{
						DrawCommand(g, "レベルアップする", 120, y, 2, true, 10, true, main.AppData.GetTouchCommandClick());
					}
				}
				else if (type_ == TYPE_LAYOFF)
				{
					DrawCommand(g, "解雇する", 120, y, 2, true, 10, true, Graphics.GetColorOfRGB(255, 0, 0), main.AppData.GetTouchCommandClick());
				}
				else if (type_ == TYPE_RECONTRACT)
				{
					int reContractCost = character.GetReContractCost();
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					// The grey colour applies only to the re-contract command. The colour is reset
					// before the cancel command. select_ 0 and 1 map to the two commands and to
					// their DLGSelect touch ids.
					if (reContractCost > 0 && apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < reContractCost)
					{
						g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
					}
					DrawCommand(g, "再契約する", 70, y, 2, select_ == 0, 5, select_ == 0, main.AppData.GetTouchCommandDLGSelect(0));
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					DrawCommand(g, "契約を解除", 170, y, 2, select_ == 1, 5, select_ == 1, main.AppData.GetTouchCommandDLGSelect(1));
				}
			}
			else
			{
				if (type_ == TYPE_REPORT)
				{
					// The report has two pages: page_ 0 is monthly and 1 is yearly. The title
					// arguments are tab-separated: the period name, the 1-based page number, and
					// the page count 2.
					string[] periodNames = new string[2] { "月間", "年間" };
					int[] rect = DrawWindow(g, 218, 170, LT("収支報告(<0>) <1>/<2>", LT(periodNames[page_]) + "\t" + (page_ + 1) + "\t" + 2), 8, 24, 21, 80, WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW);
					int left = rect[WNDRET_BOX_LEFT];
					int y = rect[WNDRET_BOX_TOP];
					y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("収入", left + 83, y);
					g.DrawString("支出", left + 156, y);
					y = rect[WNDRET_BOX_TOP];
					long incomeTotal = 0L;
					long expenseTotal = 0L;
					// recordReports_[page_] holds income in [0] and expense in [1], six rows each
					// (0 to 5), labelled by REPORTTEXT.
					long[][] report = apdat_.recordReports_[page_];
					for (int row = 0; row <= 5; row++)
					{
						int rowY = y + 9 + row * 16;
						string label = main.AppData.REPORTTEXT[row];
						long income = report[0][row];
						long expense = report[1][row];
						// The totals add every row's income and expense, even where REPORTFLAGS
						// hides that cell. Bit 1 shows the income cell and bit 2 the expense cell.
						incomeTotal += income;
						expenseTotal += expense;
						Font font = g.GetFont(null);
						int size = font.GetSize();
						if (En())
						{
							Lib.SetFontSize(g, font, 10);
						}
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(label, left + 76, rowY, 4);
						Lib.SetFontSize(g, font, size);
						if (bririlin.unity.util.BitUtil.Check(main.AppData.REPORTFLAGS[row], 1))
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 230));
							g.DrawString(YEN("万", income), left + 119, rowY, 4);
						}
						if (bririlin.unity.util.BitUtil.Check(main.AppData.REPORTFLAGS[row], 2))
						{
							g.SetColor(Graphics.GetColorOfRGB(230, 30, 30));
							g.DrawString(YEN("万", expense), left + 197, rowY, 4);
						}
						g.SetColor(Graphics.GetColorOfRGB(240, 240, 255));
						g.DrawLine(left + 24, rowY + 12, rect[WNDRET_BOX_RIGHT] - 6, rowY + 12, 1f);
					}
					y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString("合計", left + 76, y, 4);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 230));
					g.DrawString(YEN("万", incomeTotal), left + 119, y, 4);
					g.SetColor(Graphics.GetColorOfRGB(230, 30, 30));
					g.DrawString(YEN("万", expenseTotal), left + 197, y, 4);
				}
				else if (type_ == TYPE_SETUP)
				{
					// An animated run of the car with the driver in human_.driver_. value3_ 1 adds
					// 16 px to the window to make room for the aura command row.
					Character driver = apdat_.characters_[human_.driver_];
					int extra = 0;
					if (value3_ == 1)
					{
						extra = 16;
					}
					int[] rect = DrawWindow(g, 202, 155 + extra, LT("<0> 走行中", driver.name_), 8, 8, 58 + extra, 80, WNDFLAG_BOX);
					int boxLeft = rect[WNDRET_BOX_LEFT];
					int roadY = rect[WNDRET_BOX_TOP];
					// Drawing is clipped to the box interior so the scrolling road and car stay
					// inside. The clip is cleared before the corner sprites are drawn.
					g.SetClip(rect[WNDRET_BOX_LEFT] + 2, rect[WNDRET_BOX_TOP] + 2, rect[WNDRET_BOX_RIGHT] - rect[WNDRET_BOX_LEFT] - 4, rect[WNDRET_BOX_BOTTOM] - rect[WNDRET_BOX_TOP] - 4);
					roadY = rect[WNDRET_BOX_BOTTOM] - 45;
					int skyBottom = rect[WNDRET_BOX_BOTTOM] - 40;
					int skyHeight = skyBottom - rect[WNDRET_BOX_TOP];
					// The sky is a one-line-per-pixel gradient, eased from RGB (107, 224, 255) at
					// the box top to (229, 251, 255) at skyBottom, 40 px above the box bottom.
					for (int lineY = rect[WNDRET_BOX_TOP]; lineY < skyBottom; lineY++)
					{
						int red = Graph.Easing(107, 229, skyHeight, lineY - rect[WNDRET_BOX_TOP], 0);
						int green = Graph.Easing(224, 251, skyHeight, lineY - rect[WNDRET_BOX_TOP], 0);
						int blue = Graph.Easing(255, 255, skyHeight, lineY - rect[WNDRET_BOX_TOP], 0);
						g.SetColor(Graphics.GetColorOfRGB(red, green, blue));
						g.DrawLine(rect[WNDRET_BOX_LEFT], lineY, rect[WNDRET_BOX_RIGHT], lineY, 1f);
					}
					// Road tiles repeat every 60 px. They start 30 px left of the box, minus
					// value2_ mod 60, so the road appears to scroll with value2_. For example,
					// value2_ 75 starts them at boxLeft - 45.
					int chipStart = boxLeft - 30 - value2_ % 60;
					for (int chipX = chipStart; chipX < rect[WNDRET_BOX_RIGHT]; chipX += 60)
					{
						apdat_.resChip_[1].DrawSeb(g, chipX, roadY, 0, 8);
						apdat_.resChip_[1].DrawSeb(g, chipX + 30, roadY + 15, 0, 0);
						apdat_.resChip_[1].DrawSeb(g, chipX, roadY + 30, 0, 0);
						apdat_.resChip_[0].DrawSeb(g, chipX, roadY, apdat_.chipModels_[25].seb_, 7);
					}
					// carX is left - 30 + value1_ - value2_. Once value2_ tracks value1_ (see
					// below), carX stays at left - 30 + centerX while the road moves.
					int carX = rect[WNDRET_BOX_LEFT] - 30 + value1_ - value2_;
					int carY = roadY + 39;
					int carFlags = 0;
					// carFlags is 16 unless the driver's useAuraType_ is 4.
					if (driver.useAuraType_ != 4)
					{
						carFlags = 16;
					}
					apdat_.DrawCar(g, carX, carY, human_.car_.GetData(), 1, human_.color_, human_.driver_, loopCounter_, human_.car_.GetTire(), 2, carFlags);
					// On page 4, mode_ 0 to 3 picks the result balloon. Any other mode passes -1.
					if (page_ == 4)
					{
						int balloon = -1;
						if (mode_ == 0)
						{
							balloon = 4;
						}
						else if (mode_ == 1)
						{
							balloon = 2;
						}
						else if (mode_ == 2)
						{
							balloon = 3;
						}
						else if (mode_ == 3)
						{
							balloon = 5;
						}
						apdat_.DrawFukidashi(g, carX, carY - 30, balloon, 1);
					}
					// With aura type 4, an extra balloon shows on page 0 from frame 13 to frame
					// 41.
					if (driver.useAuraType_ == 4 && page_ == 0 && 12 < frame_ && frame_ < 42)
					{
						apdat_.DrawFukidashi(g, carX, carY - 30, 21, 1);
					}
					if (page_ == 4 && frame_ > 20)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawStringBold(apdat_.GetTimeString(result_), 120f, carY - 23, Graphics.GetColorOfRGB(0, 0, 255), 2);
					}
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawStringBold("ﾄｯﾌﾟﾀｲﾑ", rect[WNDRET_BOX_RIGHT] - 5 - 56, rect[WNDRET_BOX_TOP] + 5, Graphics.GetColorOfRGB(60, 100, 200), 4);
					string topTime = "--:--:--";
					if (arg3_ != -1)
					{
						topTime = apdat_.GetTimeString(arg3_);
					}
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawStringBold(topTime, rect[WNDRET_BOX_RIGHT] - 5, rect[WNDRET_BOX_TOP] + 5, Graphics.GetColorOfRGB(30, 30, 30), 4);
					g.ClearClip();
					apdat_.resCom_.DrawSeb(g, rect[WNDRET_BOX_LEFT] + 2, rect[WNDRET_BOX_TOP] + 2, 2, 4);
					apdat_.resCom_.DrawSeb(g, rect[WNDRET_BOX_RIGHT] - 4, rect[WNDRET_BOX_TOP] + 2, 2, 5);
					// value1_ advances 13 px per draw, after the car has been drawn, so the car
					// uses the previous frame's value. While value1_ is past centerX and the run
					// continues (page below 4, or the first 10 frames of page 4), value2_ equals
					// value1_ - centerX. After that value2_ freezes and the car drives on out of
					// the clip.
					value1_ += 13;
					int centerX = rect[WNDRET_BOX_LEFT] + (rect[WNDRET_BOX_RIGHT] - rect[WNDRET_BOX_LEFT]) / 2 - 40;
					if (centerX < value1_ && (page_ < 4 || frame_ < 10))
					{
						value2_ = value1_ - centerX;
					}
					roadY = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
					// The aura row shows when value3_ is 1, during pages 0 to 2 and the first 10
					// frames of page 3. Aura type 4 shows a message; otherwise a command is shown.
					if (value3_ == 1 && (page_ < 3 || (page_ == 3 && frame_ < 10)))
					{
						if (driver.useAuraType_ == 4)
						{
							g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
							g.DrawString("ｵｰﾗを発動しました!!", 120f, roadY, 2);
						}
						else
						{
							g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
							DrawCommand(g, "ｵｰﾗを使ってﾎﾞｰﾅｽ上昇", 120, roadY, 2, true, 5, false, main.AppData.GetTouchCommandClick());
						}
					}
					roadY += extra;
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("ﾏｼﾝ性能", rect[WNDRET_BOX_LEFT] + 5 + 3, roadY + 16);
					g.DrawString(" ﾎﾞｰﾅｽ", rect[WNDRET_BOX_LEFT] + 5, roadY + 32);
					// Car statuses 0, 1 and 2 sit in equal columns to the right of the labels.
					// Each column shows the car's status and, below it, a bonus number.
					int[] statusIds = new int[3] { 0, 1, 2 };
					for (int index = 0; index < statusIds.Length; index++)
					{
						int[] area = apdat_.GetEvenlyDivisionArea(rect[WNDRET_BOX_LEFT] + 60, rect[WNDRET_BOX_RIGHT], 0, index, statusIds.Length);
						carX = area[0] + (area[1] - area[0]) / 2;
						carY = roadY + 1 + 16;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(CarData.STATUSNAME[statusIds[index]], carX, roadY, 2);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						apdat_.DrawNumImage(g, main.AppData.RESCOM_SEB_NUM17, human_.car_.GetStatus(statusIds[index], true, false), carX, carY + 2, 0, 2);
						carY += 16;
						int bonus = list1_[index];
						apdat_.resCom_.DrawSeb(g, carX - 21, carY, 24, 11);
						// Pages already passed reveal the real bonus from list1_ with a bounce.
						// list4_ 0 to 4 eases the digits up 5 px and 5 to 9 eases them back.
						// list4_ increments on every draw.
						if (index < page_)
						{
							if (list4_[index] < 5)
							{
								carY = Graph.Easing(carY, carY - 5, 5, list4_[index], 80);
							}
							else
							{
								carY = Graph.Easing(carY - 5, carY, 5, list4_[index] - 5, -80);
							}
							apdat_.DrawNumImage(g, 24, bonus, carX, carY, 0, 2);
							// After 10 frames a mark shows when the bonus beats a stored positive
							// value in save_.ints[SAVEI_HIGHBONUS_SPEED + index].
							if (list4_[index] >= 10 && apdat_.save_.ints[main.AppData.SAVEI_HIGHBONUS_SPEED + index] > 0 && apdat_.save_.ints[main.AppData.SAVEI_HIGHBONUS_SPEED + index] < bonus)
							{
								apdat_.resCom_.DrawSeb(g, carX - 11, carY + 12, main.AppData.RESCOM_SEB_BEST, 0);
							}
							list4_[index]++;
							continue;
						}
						// Pages not yet reached show a rolling random number. If the qlist1_
						// window is narrower than 5, it is re-centred near the real bonus: bonus
						// 40 gives low 38 plus Random(3), with range 5. Otherwise a margin lowers
						// low, but never below zero, and range grows by the same margin, so the
						// top stays qlist1_[index][1].
						int low = qlist1_[index][0];
						int range = qlist1_[index][1] - qlist1_[index][0];
						if (range < 5)
						{
							low = bonus - 2 + main.AppData.Random(3);
							range = 5;
						}
						else
						{
							int margin = main.AppData.ClampMin(range / 5, 10);
							if (low < margin)
							{
								margin = low;
							}
							low -= margin;
							range += margin;
						}
						// With aura type 4 on page 0, frames 13, 14 and 15 shift the digits by 1,
						// 2 and -1 px as a shake.
						if (driver.useAuraType_ == 4 && page_ == 0 && 12 < frame_)
						{
							if (frame_ == 13)
							{
								carY++;
							}
							if (frame_ == 14)
							{
								carY += 2;
							}
							if (frame_ == 15)
							{
								carY--;
							}
						}
						bonus = low + main.AppData.Random(range);
						// A roll below half the real bonus is raised by half of it. With bonus 40
						// and a roll of 15, 15 < 20 gives 35.
						if (bonus < list1_[index] / 2)
						{
							bonus += list1_[index] / 2;
						}
						apdat_.DrawNumImage(g, 24, bonus, carX, carY, 0, 2);
					}
					// After frame 20 of page 4, a marker blinks at the window corner: shown for 12
					// frames, hidden for 12. It uses the window rect values, not the box ones.
					if (page_ == 4 && frame_ > 20)
					{
						int elapsed = frame_ - 20;
						if (elapsed / 12 % 2 == 0)
						{
							apdat_.resCom_.DrawSeb(g, rect[WNDRET_RIGHT] - 12, rect[WNDRET_BOTTOM] - 8, 5, 2);
						}
					}
					// Touch 4 is registered on every draw of this window, whatever the page.
					GameView.AddTouch(4);
				}
				else
				{
					if (type_ == TYPE_SPONSOR_PAY)
					{
						// Sponsor payout. arg1_ 0 labels the first half and any other value the
						// second half. Page 0 lists amounts, and page 1 shows satisfaction gauges.
						string title = LT("ｽﾎﾟﾝｻｰ料 ");
						title = ((arg1_ != 0) ? (title + " " + LT("下半期")) : (title + " " + LT("上半期")));
						int[] rect = DrawWindow(g, 232, 162, title, 8, 8, 21, 80, WNDFLAG_BOX);
						int iconX = rect[WNDRET_BOX_LEFT] + 5;
						int y = rect[WNDRET_BOX_TOP];
						// bonusColumn is right - 54 and baseColumn is right - 106. Sponsor names
						// are centred in the space left of baseColumn.
						int bonusColumn = rect[WNDRET_BOX_RIGHT] - 5 - 52 + 3;
						int baseColumn = bonusColumn - 52;
						y = rect[WNDRET_BOX_TOP] + 6;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("ｽﾎﾟﾝｻｰ", rect[WNDRET_BOX_LEFT] + (baseColumn - rect[WNDRET_BOX_LEFT]) / 2, y, 2);
						if (page_ == 0)
						{
							Font font = g.GetFont(null);
							int size = font.GetSize();
							int offset = 0;
							if (bririlin.unity.util.Language.GetLanguageCode() == "en-US")
							{
								Lib.SetFontSize(g, font, 10);
								offset = -3;
							}
							g.DrawString("基本料", baseColumn + (bonusColumn - baseColumn) / 2 + offset, y, 2);
							Lib.SetFontSize(g, font, size);
							g.DrawString("ﾎﾞｰﾅｽ", bonusColumn + (rect[WNDRET_BOX_RIGHT] - bonusColumn) / 2, y, 2);
						}
						else
						{
							g.DrawString("評価", bonusColumn, y, 2);
						}
						y += 14;
						g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
						g.DrawLine(rect[WNDRET_BOX_LEFT] + 2, y, rect[WNDRET_BOX_RIGHT] - 3, y, 1f);
						y += 5;
						// qlist1_ has one row per sponsor, in apdat_.sponsors_ order, plus an
						// extra row at index sponsors_.Size() that holds the total. On page 0 a
						// name shows only when its [0] is non-negative. Base [1] and bonus [2]
						// each show only when non-negative. Page 1 shows every name.
						for (int index = 0; index < apdat_.sponsors_.Size(); index++)
						{
							int sponsorId = ((java.lang.JInteger)apdat_.sponsors_.ElementAt(index)).IntValue();
							SponsorData sponsorData = apdat_.sponsorData_[sponsorId];
							if (page_ == 1 || qlist1_[index][0] >= 0)
							{
								apdat_.resCom_.DrawSeb(g, iconX, y - 2, 8, sponsorData.icon_);
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString(sponsorData.name_, iconX + 20, y);
							}
							if (page_ == 0)
							{
								Font amountFont = g.GetFont(null);
								int amountSize = amountFont.GetSize();
								int offsetX = 0;
								int offsetY = 0;
								if (En())
								{
									Lib.SetFontSize(g, amountFont, 10);
									offsetX = -1;
									offsetY = 1;
								}
								if (qlist1_[index][1] >= 0)
								{
									int baseAmountX = rect[WNDRET_BOX_RIGHT] - 5 - 52;
									// Amounts of 10000 or more are shifted 2 px right.
									if (qlist1_[index][1] >= 10000)
									{
										baseAmountX += 2;
									}
									g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
									// qlist2_[index][1] and [2] increase by one on each draw and
									// feed Graph.Easing, which gives the amount's x offset.
									g.DrawString(YEN("万", qlist1_[index][1]), baseAmountX + Graph.Easing(-1, 0, 1, qlist2_[index][1]++, 0) + offsetX, y + offsetY, 4);
								}
								if (qlist1_[index][2] >= 0)
								{
									int bonusAmountX = rect[WNDRET_BOX_RIGHT] - 5;
									if (qlist1_[index][2] >= 10000)
									{
										bonusAmountX += 2;
									}
									g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
									g.DrawString(YEN("万", qlist1_[index][2]), bonusAmountX + Graph.Easing(-1, 0, 1, qlist2_[index][2]++, 0), y + offsetY, 4);
								}
								Lib.SetFontSize(g, amountFont, amountSize);
							}
							else
							{
								apdat_.resCom_.DrawSeb(g, baseColumn + 4, y + 1, main.AppData.RESCOM_SEB_PUB_GAUGE, 2);
								// The gauge fill is satisfaction * 1000 / GetMaxSatisfaction on a
								// scale of 1000. For example, 30 out of 120 gives 250.
								apdat_.DrawSeb(g, baseColumn + 4, y + 1, apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUB_GAUGE], apdat_.resCom_.img, 3, sponsorData.satisfaction_ * 1000 / sponsorData.GetMaxSatisfaction(), 1000);
								// A positive qlist1_[index][0] shows as a "+" gain. Otherwise,
								// once qlist2_[index][0] passes 8, the current satisfaction (or a
								// MAX sprite when full) slides up inside a 12-px clip strip. The
								// rise is the counter minus 8, passed through ClampMax with 12.
								if (qlist1_[index][0] > 0)
								{
									g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
									g.DrawString("+" + qlist1_[index][0], rect[WNDRET_BOX_RIGHT] - 5 - 24, y);
								}
								else
								{
									g.SetClip(0f, y, 240f, 12f);
									if (qlist2_[index][0] > 8)
									{
										int rise = main.AppData.ClampMax(qlist2_[index][0] - 8, 12);
										if (sponsorData.satisfaction_ < sponsorData.GetMaxSatisfaction())
										{
											g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
											g.DrawString(java.lang.JString.ValueOf(sponsorData.satisfaction_), rect[WNDRET_BOX_RIGHT] - 5, y + 12 - rise, 4);
										}
										else
										{
											apdat_.resCom_.DrawSeb(g, rect[WNDRET_BOX_RIGHT] - 30, y + 12 - rise + 2, main.AppData.RESCOM_SEB_MAX);
										}
									}
									g.ClearClip();
								}
							}
							y += 18;
						}
						int totalLineY = rect[WNDRET_BOX_BOTTOM] - 3 - 18;
						g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
						int shiftX = 0;
						int extraShift = 0;
						// In English the vertical divider lines move left: the base divider by 6
						// px and the bonus divider by 2 px.
						if (En())
						{
							shiftX = -4;
							extraShift = -2;
						}
						g.DrawLine(baseColumn + shiftX + extraShift, rect[WNDRET_BOX_TOP] + 2, baseColumn + shiftX + extraShift, rect[WNDRET_BOX_BOTTOM] - 3, 1f);
						if (page_ == 0)
						{
							g.DrawLine(bonusColumn + shiftX / 2, rect[WNDRET_BOX_TOP] + 2, bonusColumn + shiftX / 2, totalLineY, 1f);
						}
						g.DrawLine(rect[WNDRET_BOX_LEFT] + 2, totalLineY, rect[WNDRET_BOX_RIGHT] - 3, totalLineY, 1f);
						y = rect[WNDRET_BOX_BOTTOM] - 17;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("合計", rect[WNDRET_BOX_LEFT] + (baseColumn - rect[WNDRET_BOX_LEFT]) / 2, y, 2);
						// The total comes from the extra qlist1_ row. Its qlist2_[..][2] counter
						// advances per draw and drives the vertical easing of the total.
						if (page_ == 1 || qlist1_[apdat_.sponsors_.Size()][0] >= 0)
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							float totalX = baseColumn + (rect[WNDRET_BOX_RIGHT] - baseColumn) / 2;
							g.DrawString(YEN("万", qlist1_[apdat_.sponsors_.Size()][0]), totalX, y + Graph.Easing(-2, 0, 1, qlist2_[apdat_.sponsors_.Size()][2]++, 0), 2);
						}
						// The accept or acknowledge command appears only once select_ reaches
						// qlist1_.Length, on page 0 and page 1 respectively.
						if (page_ == 0)
						{
							if (select_ >= qlist1_.Length)
							{
								y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
								DrawCommand(g, "受け取る", 120, y, 2, true, 10, true, main.AppData.GetTouchCommandClick());
							}
						}
						else if (select_ >= qlist1_.Length)
						{
							y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
							DrawCommand(g, "了解", 120, y, 2, true, 10, true, main.AppData.GetTouchCommandClick());
						}
					}
					else if (type_ == TYPE_PARTS_EQUIP)
					{
						// Parts window for the car garage_[arg1_]. It lists up to four part slots,
						// then the worker, cost and start command.
						Car car = apdat_.garage_[arg1_];
						int[] rect = DrawWindow(g, 218, 186, LT("<0> パーツ", car.name_), 8, 8, 21, 80, WNDFLAG_BOX);
						int iconX = rect[WNDRET_BOX_LEFT] + 10;
						int y = rect[WNDRET_BOX_TOP];
						y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
						y = rect[WNDRET_BOX_TOP] + 8;
						int ratioX = rect[WNDRET_BOX_RIGHT] - 5 - 21 - 50;
						int difficultyX = rect[WNDRET_BOX_RIGHT] - 5 - 21;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("パーツ", rect[WNDRET_BOX_LEFT] + 10, y);
						g.DrawString("性能比", ratioX, y, 2);
						g.DrawString("難易度", difficultyX, y, 2);
						y += 13;
						g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
						g.DrawLine(rect[WNDRET_BOX_LEFT] + 2 + 5, y, rect[WNDRET_BOX_RIGHT] - 3 - 5, y, 1f);
						y += 6;
						// y advances by 18 in the loop header even for slots beyond
						// car.parts_.Length, which are skipped, so every row keeps a fixed
						// position.
						for (int slot = 0; slot < 4; slot++, y += 18)
						{
							if (slot >= car.parts_.Length)
							{
								continue;
							}
							int rowLeft = iconX + 24 - 4;
							if (slot == select_)
							{
								g.SetColor(main.AppData.COLOR_SELECT_BG);
								g.FillRect(rowLeft, y - 1, rect[WNDRET_BOX_RIGHT] - 10 - rowLeft + 1, 14f);
							}
							// The slot touch id is 131072 OR'd with the slot number, the same
							// number select_ uses for the highlight.
							GameView.AddTouch(g, 3, rowLeft, y - 1 - 2, rect[WNDRET_BOX_RIGHT] - 10 - rowLeft + 1, 18, 131072 | slot);
							// qlist1_[slot][0] is a partsData_ index, or -1 for an empty slot.
							// When list4_ is set, list4_[0] names a slot that shows black smoke at
							// frame list4_[1].
							if (qlist1_[slot][0] == -1)
							{
								apdat_.resCom_.DrawSeb(g, iconX, y - 2, 8, 18);
								if (list4_ != null && list4_[0] == slot)
								{
									apdat_.resCom_.DrawSeb(g, iconX + 8, y - 2 + 8, main.AppData.RESCOM_SEB_BLACKSMOKE, list4_[1]);
								}
								g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								g.DrawString("------------", iconX + 24, y);
							}
							else
							{
								PartsData partsData = apdat_.partsData_[qlist1_[slot][0]];
								apdat_.resCom_.DrawSeb(g, iconX, y - 2, 8, partsData.GetTypeIcon());
								// qlist1_[slot][1] == 1 marks a slot chosen for development: its
								// name is dark and shows a difficulty. Other slots are grey and
								// show the fitted part's state.
								if (qlist1_[slot][1] == 1)
								{
									g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
								}
								else
								{
									g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
								}
								g.DrawString(partsData.GetName(), iconX + 24, y);
								if (qlist1_[slot][1] == 1)
								{
									// With no worker (value1_ -1) the difficulty is "？". Otherwise
									// the worker group's GetDevelopRank of the part's rank indexes
									// DEVELOP_DIFFICULTY.
									if (value1_ == -1)
									{
										g.DrawString("？", difficultyX, y, 2);
									}
									else
									{
										g.DrawString(Group.DEVELOP_DIFFICULTY[apdat_.groups_[value1_].GetDevelopRank(partsData.rank_, false)], difficultyX, y, 2);
									}
								}
								else if (car.parts_[slot][4] == 0)
								{
									g.DrawString("開発中", ratioX + (difficultyX - ratioX) / 2, y, 2);
								}
								else
								{
									int ratio = car.parts_[slot][3] - 100;
									g.DrawString((ratio >= 0 ? "+" : string.Empty) + ratio + "%", ratioX + 6, y, 2);
								}
							}
							if (slot == select_)
							{
								apdat_.resCom_.DrawSeb(g, rect[WNDRET_BOX_LEFT], y + 6, 1);
							}
						}
						y += 2;
						g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
						g.DrawLine(rect[WNDRET_BOX_LEFT] + 2 + 5, y, rect[WNDRET_BOX_RIGHT] - 3 - 5, y, 1f);
						y += 6;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("作業者", rect[WNDRET_BOX_LEFT] + 10, y);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						// The worker command uses select index qlist1_.Length and the start
						// command uses qlist1_.Length + 1. Their DLGSelect touch ids use the same
						// numbers.
						if (value1_ == -1)
						{
							DrawCommand(g, "-----------", rect[WNDRET_BOX_RIGHT] - 10, y, 4, select_ == qlist1_.Length, 1, select_ == qlist1_.Length, main.AppData.GetTouchCommandDLGSelect(qlist1_.Length));
						}
						else
						{
							string workerName = apdat_.groups_[value1_].GetName(true);
							if (En())
							{
								workerName += " ";
							}
							// When the group has a main talk character, that character's name is
							// appended after a dash.
							if (apdat_.groups_[value1_].GetMainTalkChara() != -1)
							{
								workerName = workerName + " - " + apdat_.characters_[apdat_.groups_[value1_].GetMainTalkChara()].name_;
							}
							DrawCommand(g, workerName, rect[WNDRET_BOX_RIGHT] - 10, y, 4, select_ == qlist1_.Length, 1, select_ == qlist1_.Length, main.AppData.GetTouchCommandDLGSelect(qlist1_.Length));
						}
						y += 16;
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("開発費", rect[WNDRET_BOX_LEFT] + 10, y);
						int selectedCount = 0;
						int totalCost = 0;
						// The cost sums every qlist1_ row that is chosen and not empty. For
						// example, two chosen parts costing 200 and 350 give 550 with
						// selectedCount 2.
						for (int index = 0; index < qlist1_.Length; index++)
						{
							if (qlist1_[index][1] == 1 && qlist1_[index][0] != -1)
							{
								selectedCount++;
								totalCost += apdat_.partsData_[qlist1_[index][0]].cost_;
							}
						}
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						if (totalCost > 0 && apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < totalCost)
						{
							g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
						}
						g.DrawString(YEN("万", totalCost), 135f, y, 4);
						g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString("技術力", rect[WNDRET_BOX_RIGHT] - 10 - 24 - 5, y, 4);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						if (value1_ != -1)
						{
							g.DrawString(java.lang.JString.ValueOf(apdat_.groups_[value1_].GetStatus(8)), rect[WNDRET_BOX_RIGHT] - 10, y, 4);
						}
						y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
						// The start command is greyed when the cost is unaffordable, when nothing
						// is chosen, or when there is no worker. It is still drawn and registered.
						if ((totalCost > 0 && apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < totalCost) || selectedCount == 0 || value1_ == -1)
						{
							g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
						}
						DrawCommand(g, "開発スタート", 120, y, 2, select_ == qlist1_.Length + 1, 1, select_ == qlist1_.Length + 1, main.AppData.GetTouchCommandDLGSelect(qlist1_.Length + 1));
					}
					else
					{
						// Every type not handled above is drawn by DrawResultWindows.
						DrawResultWindows(g);
					}
				}
			}
		}
	}
}

/*
 * Handles one update of keyboard input for a stacked sub-screen, choosing its behaviour by type_.
 * The screens cover staff recontracting, hiring and member lists, sponsor menus, fitting parts to
 * a car, research, tuning, and group pickers; any other type goes to UpdateResults. Most branches
 * work the same way: the result_ of a child dialog_ pushed earlier is read first, then dialog_ is
 * cleared, then arrow keys move page_ or select_ with wrap-around. After that, OK or a soft label
 * either pushes a new child, configured by writing its list and arg fields before Push, or pops
 * this form. The parent reads result_ on its own next update.
 */
using app;
using game;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Returns what Push or Pop returns when the stack changes, and true when the form stays. A
		/// branch must handle a returned dialog_ before it reads keys, because dialog_ still points
		/// at the finished child until it is set to null.
		/// </summary>
		private bool UpdateStaffSponsors()
		{
			if (type_ == TYPE_RECONTRACT)
			{
				// Recontracting works on a single character, which is always the first entry of
				// list1_.
				data.Character character = apdat_.characters_[list1_[0]];
				if (dialog_ != null)
				{
					// A result_ of 0 is the confirming button. select_ still holds the option, 0
					// to renew or 1 to release, that was highlighted when the dialog opened, so it
					// decides what happens.
					if (dialog_.result_ == 0)
					{
						if (select_ == 0)
						{
							Group group = apdat_.groups_[character.GetGroup()];
							int reContractCost = character.GetReContractCost();
							// The fee is recorded and taken only when it is positive. A zero or
							// negative fee renews for free.
							if (reContractCost > 0)
							{
								apdat_.AddReport(1, 2, reContractCost);
								apdat_.SubMoney(reContractCost);
							}
							group.Emproy(character);
							// Save slot 8 gets the character id before event 186 runs.
							apdat_.save_.ints[8] = character.id_;
							apdat_.ExecEvent(186);
						}
						else
						{
							Layoff(character);
						}
						return Pop();
					}
					// Any other answer only closes the dialog, and input resumes in the same
					// update.
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(main.Key.LEFT))
				{
					// Two-option wrap: (0 - 1 + 2) % 2 = 1 and (1 + 1 + 2) % 2 = 0. Adding the
					// count keeps the left operand non-negative, because the C# % operator keeps
					// the sign of the dividend.
					select_ = (select_ - 1 + 2) % 2;
				}
				else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
				{
					select_ = (select_ + 1 + 2) % 2;
				}
				if (canvas_.CheckKeyPulse(main.Key.OK))
				{
					if (select_ == 0)
					{
						int renewCost = character.GetReContractCost();
						// Money in lngs[0] is checked only against a positive fee, so a free
						// renewal is never blocked.
						if (renewCost > 0 && apdat_.save_.lngs[0] < renewCost)
						{
							return Push(MakeDialog("お金が足りません"));
						}
						if (renewCost <= 0)
						{
							dialog_ = MakeDialog("契約を更新します", BUTTONSTR_HAI_IIE);
						}
						else
						{
							dialog_ = MakeDialog(LT("更新料 <0>を支払い\n契約を更新します", YEN("万円", renewCost)), BUTTONSTR_HAI_IIE);
						}
						return Push(dialog_);
					}
					dialog_ = MakeDialog("契約を解除します", BUTTONSTR_HAI_IIE, 1);
					return Push(dialog_);
				}
			}
			else if (type_ == TYPE_OFFER)
			{
				// The value -1 in employedId and groupIndex means nothing has been decided yet
				// this update. A returning dialog or the OK key fills them in, and the blocks
				// below act on them in order: choose a group, try to hire, then shrink the offer
				// list.
				int employedId = -1;
				int groupIndex = -1;
				if (dialog_ != null)
				{
					// The group picker returns the index of the chosen group. A result of -1
					// leaves groupIndex unset, so the screen goes back to browsing.
					if (dialog_.type_ == TYPE_EMPROY_GROUP)
					{
						if (dialog_.result_ != -1)
						{
							groupIndex = dialog_.result_;
						}
					}
					else if (dialog_.type_ == TYPE_LAYOFF && dialog_.result_ != -1)
					{
						// The layoff picker's result_ is used as an index into characters_. That
						// person is released first, then the offered character is hired into
						// value1_, the group stored when the picker opened.
						data.Character offered = apdat_.characters_[list1_[page_]];
						Layoff(apdat_.characters_[dialog_.result_]);
						Employ(value1_, offered);
						employedId = offered.id_;
					}
					dialog_ = null;
				}
				// Browsing and OK are handled only when no decision came back from a dialog in
				// this update.
				if (groupIndex == -1 && employedId == -1)
				{
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						// Example with three offers: LEFT on page 0 gives (0 - 1 + 3) % 3 = 2.
						page_ = (page_ - 1 + list1_.Length) % list1_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + list1_.Length) % list1_.Length;
					}
					data.Character current = apdat_.characters_[list1_[page_]];
					// The first time a candidate with a negative cost_ is shown, event 205 runs
					// with the name and the amount -cost_. Returning here lets the event play
					// before any other input is taken.
					if (!apdat_.CheckAlreadyEvent(205) && current.cost_ < 0)
					{
						apdat_.ExecEvent(205, LT(current.name_) + "\t" + YEN("万円", -current.cost_));
						return true;
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						// Money is checked only for a positive cost, as with renewal fees.
						if (current.cost_ > 0 && apdat_.save_.lngs[0] < current.cost_)
						{
							return Push(MakeDialog("お金が足りません"));
						}
						// When arg1_ is 0 the group must be chosen here. With two or more groups a
						// group picker is pushed and its answer comes back through the dialog_
						// block above; with one group, group 0 is used. Any other arg1_ reuses the
						// group already in value1_.
						if (arg1_ == 0)
						{
							if (apdat_.groups_.Length >= 2)
							{
								apdat_.ExecEvent(148, LT(current.name_));
								dialog_ = new SubForm(TYPE_EMPROY_GROUP);
								return Push(dialog_);
							}
							groupIndex = 0;
						}
						else
						{
							groupIndex = value1_;
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
				}
				if (groupIndex != -1)
				{
					// value1_ keeps the target group, so a layoff answer on a later update hires
					// into the same group.
					value1_ = groupIndex;
					Group targetGroup = apdat_.groups_[groupIndex];
					data.Character candidate = apdat_.characters_[list1_[page_]];
					// Candidates that pass Check(4) fill the group's single driver_ slot. All
					// others join the mechanic_ vector, which is capped by GetMechanicMax.
					if (candidate.Check(4))
					{
						// A driver_ of -1 means the slot is empty, so the candidate is hired at
						// once.
						if (targetGroup.driver_ == -1)
						{
							Employ(value1_, candidate);
							employedId = candidate.id_;
						}
						else
						{
							apdat_.ExecEvent(149, LT(candidate.name_) + "\t" + LT(apdat_.characters_[targetGroup.driver_].name_));
							// When the slot is taken, a layoff picker is pushed. Its only entry is
							// the current occupant, and chara_ holds the newcomer; its answer is
							// handled in the TYPE_LAYOFF case above.
							dialog_ = new SubForm(TYPE_LAYOFF);
							dialog_.arg1_ = 1;
							dialog_.list1_ = new int[1]
							{
								targetGroup.driver_
							};
							dialog_.chara_ = candidate;
							return Push(dialog_);
						}
					}
					else if (targetGroup.mechanic_.Size() < apdat_.GetMechanicMax())
					{
						Employ(value1_, candidate);
						employedId = candidate.id_;
					}
					else
					{
						// When the mechanics are at the cap, the layoff picker lists every current
						// mechanic of the target group.
						apdat_.ExecEvent(150, LT(candidate.name_));
						dialog_ = new SubForm(TYPE_LAYOFF);
						dialog_.arg1_ = 1;
						dialog_.list1_ = apdat_.IntegerVectorToIntAry(targetGroup.mechanic_);
						dialog_.chara_ = candidate;
						return Push(dialog_);
					}
				}
				if (employedId != -1)
				{
					// list1_ is rebuilt without the hired id, and page_ is clamped to the new last
					// index. Example: hiring from page 2 of three offers leaves two, so page_
					// becomes 1.
					java.util.Vector remaining = new java.util.Vector();
					for (int i = 0; i < list1_.Length; i++)
					{
						if (list1_[i] != employedId)
						{
							remaining.AddElement(new java.lang.JInteger(list1_[i]));
						}
					}
					list1_ = apdat_.IntegerVectorToIntAry(remaining);
					page_ = main.AppData.ClampMax(page_, list1_.Length - 1);
					bool finished = false;
					// The screen closes with result_ 0 if no offers remain, if arg3_ is 1, or if a
					// Check(4) character was hired while arg1_ is 1. Otherwise event 178 runs and
					// the player can keep hiring.
					if (list1_.Length == 0 || arg3_ == 1)
					{
						finished = true;
					}
					else if (apdat_.characters_[employedId].Check(4) && arg1_ == 1)
					{
						finished = true;
					}
					if (finished)
					{
						result_ = 0;
						return Pop();
					}
					apdat_.ExecEvent(178);
				}
			}
			else if (type_ == TYPE_MEMBER)
			{
				if (dialog_ != null)
				{
					// On confirmation, the level-up cost is taken with SubResearch before the
					// level-up screen is pushed for the same member.
					if (dialog_.result_ == 0)
					{
						dialog_ = null;
						data.Character member = apdat_.characters_[list1_[page_]];
						apdat_.SubResearch(member.GetLevelupData());
						SubForm levelupForm = new SubForm(TYPE_LEVELUP);
						levelupForm.chara_ = member;
						return Push(levelupForm);
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(main.Key.LEFT))
				{
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				}
				else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
				{
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				if (canvas_.CheckKeyPulse(main.Key.OK))
				{
					data.Character selected = apdat_.characters_[list1_[page_]];
					// For Check(4) members, OK opens form type 41 for the member's group instead
					// of offering a level-up.
					if (selected.Check(4))
					{
						SubForm groupForm = new SubForm(41);
						groupForm.value1_ = selected.GetGroup();
						Push(groupForm);
						return Pop();
					}
					// OK does nothing for a member who is already at maximum level. Otherwise the
					// research data in save slot 22 must cover the cost before the confirmation
					// dialog opens.
					if (!selected.CheckLevelMax())
					{
						int levelupData = selected.GetLevelupData();
						if (apdat_.save_.ints[22] < levelupData)
						{
							return Push(MakeDialog("研究データが足りません"));
						}
						dialog_ = MakeDialog(LT("", levelupData));
						return Push(dialog_);
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_MEMBERLIST || type_ == TYPE_OFFERLIST)
			{
				// Seven rows are visible at once. ScrollUpdate uses this to keep the cursor row on
				// screen.
				int visibleRows = 7;
				if (dialog_ == null)
				{
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						// LEFT and RIGHT cycle page_ over list2_, while UP and DOWN move select_
						// over list1_.
						page_ = (page_ - 1 + list2_.Length) % list2_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + list2_.Length) % list2_.Length;
					}
					int direction = 0;
					if (canvas_.CheckKeyRepeat(main.Key.UP))
					{
						direction = -1;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.DOWN))
					{
						direction = 1;
					}
					if (direction != 0)
					{
						// The cursor skips entries whose value is -10 or less. The loop runs at
						// most list1_.Length steps, so a list with nothing selectable stops after
						// one full cycle. Example: for [-10, 5, -10, 7] with select_ 1, DOWN tries
						// 2 (skipped) and stops at 3.
						for (int j = 0; j < list1_.Length; j++)
						{
							select_ = (select_ + direction + list1_.Length) % list1_.Length;
							if (list1_[select_] > -10)
							{
								break;
							}
						}
						ScrollUpdate(list1_.Length, visibleRows);
						// When the cursor lands on the second row, the scroll is reset to 0 so row
						// 0 stays in view.
						if (scrollValue_ == 1 && select_ == 1)
						{
							scrollValue_ = 0;
						}
					}
				}
				if (type_ == TYPE_OFFERLIST)
				{
					if (dialog_ != null)
					{
						// A result of 0 from the offer screen clears new_ on every character
						// flagged in list3_, which is indexed by character index. It runs event
						// 204 once and closes this list.
						if (dialog_.result_ == 0)
						{
							for (int k = 0; k < list3_.Length; k++)
							{
								if (list3_[k] > 0)
								{
									apdat_.characters_[k].new_ = false;
								}
							}
							if (!apdat_.CheckAlreadyEvent(204))
							{
								apdat_.ExecEvent(204);
							}
							return Pop();
						}
						// Otherwise the list drops every character whose team_ is 0 and keeps all
						// negative ids.
						java.util.Vector kept = new java.util.Vector();
						for (int l = 0; l < list1_.Length; l++)
						{
							if (list1_[l] < 0 || apdat_.characters_[list1_[l]].team_ != 0)
							{
								kept.AddElement(new java.lang.JInteger(list1_[l]));
							}
						}
						list1_ = apdat_.IntegerVectorToIntAry(kept);
						// The cursor goes back to the id the offer screen was last showing. If
						// that id is gone, the old select_ is clamped into the shorter list.
						int lastSelected = dialog_.list1_[dialog_.page_];
						for (int m = 0; m < list1_.Length; m++)
						{
							if (lastSelected == list1_[m])
							{
								select_ = m;
								break;
							}
						}
						select_ = main.AppData.Clamp(select_, 0, list1_.Length - 1);
						ScrollUpdate(list1_.Length, visibleRows);
						dialog_ = null;
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						// The offer screen gets only the non-negative ids. Its start page is the
						// position of the highlighted id in that filtered list, and stays 0 if the
						// cursor is on a negative row. Example: list1_ [-3, 12, 40] with select_ 2
						// gives offerList [12, 40] and page 1.
						java.util.Vector offerIds = new java.util.Vector();
						for (int n = 0; n < list1_.Length; n++)
						{
							if (list1_[n] >= 0)
							{
								offerIds.AddElement(new java.lang.JInteger(list1_[n]));
							}
						}
						if (offerIds.Size() > 0)
						{
							int offerPage = 0;
							int[] offerList = apdat_.IntegerVectorToIntAry(offerIds);
							for (int index = 0; index < offerList.Length; index++)
							{
								if (offerList[index] == list1_[select_])
								{
									offerPage = index;
									break;
								}
							}
							dialog_ = new SubForm(TYPE_OFFER);
							dialog_.value1_ = value1_;
							dialog_.list1_ = offerList;
							// list3_, the flags for new entries, is handed on so the offer screen
							// can clear them too.
							dialog_.list2_ = list3_;
							dialog_.page_ = offerPage;
							dialog_.arg1_ = arg1_;
							dialog_.arg3_ = arg3_;
							return Push(dialog_);
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						// Backing out clears new_ and runs event 204 the same way an accepted
						// offer result does.
						for (int index = 0; index < list3_.Length; index++)
						{
							if (list3_[index] > 0)
							{
								apdat_.characters_[index].new_ = false;
							}
						}
						if (!apdat_.CheckAlreadyEvent(204))
						{
							apdat_.ExecEvent(204);
						}
						return Pop();
					}
				}
				else
				{
					// An empty list (no members yet) has nothing to open.
					if (canvas_.CheckKeyPulse(main.Key.OK) && list1_.Length > 0)
					{
						int selectedId = list1_[select_];
						// The entries -1 and -2 open the offer list instead of a member. arg1_ is
						// 1 for -1 and 2 for -2, and this form's arg1_ becomes the child's
						// value1_.
						if (selectedId == -1 || selectedId == -2)
						{
							SubForm offerListForm = new SubForm(TYPE_OFFERLIST);
							offerListForm.value1_ = arg1_;
							offerListForm.arg1_ = ((selectedId != -1) ? 2 : 1);
							Push(offerListForm);
							return Pop();
						}
						java.util.Vector memberIds = new java.util.Vector();
						for (int index = 0; index < list1_.Length; index++)
						{
							if (list1_[index] >= 0)
							{
								memberIds.AddElement(new java.lang.JInteger(list1_[index]));
							}
						}
						SubForm memberForm = null;
						// When arg2_ is 2 a layoff screen opens, otherwise a member screen. Both
						// get only the non-negative ids, with page_ set to the position of the
						// selected id.
						memberForm = ((arg2_ != 2) ? new SubForm(TYPE_MEMBER) : new SubForm(TYPE_LAYOFF));
						memberForm.list1_ = apdat_.IntegerVectorToIntAry(memberIds);
						for (int index = 0; index < memberForm.list1_.Length; index++)
						{
							if (memberForm.list1_[index] == selectedId)
							{
								memberForm.page_ = index;
							}
						}
						Push(memberForm);
						return Pop();
					}
					if (apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
				}
			}
			else if (type_ == 26)
			{
				// This is a vertical menu with two entries.
				if (canvas_.CheckKeyRepeat(main.Key.UP))
				{
					select_ = (select_ - 1 + 2) % 2;
				}
				else if (canvas_.CheckKeyRepeat(main.Key.DOWN))
				{
					select_ = (select_ + 1 + 2) % 2;
				}
				if (canvas_.CheckKeyPulse(main.Key.OK))
				{
					// Entry 1 collects the sponsors that pass CheckEnable and have state_ 1. If
					// there are none, event 159 runs. Otherwise event 116 gets the count and form
					// 27 lists them by index into sponsorData_.
					if (select_ == 1)
					{
						java.util.Vector candidates = new java.util.Vector();
						for (int index = 0; index < apdat_.sponsorData_.Length; index++)
						{
							data.SponsorData sponsorData = apdat_.sponsorData_[index];
							if (sponsorData.CheckEnable() && sponsorData.state_ == 1)
							{
								candidates.AddElement(new java.lang.JInteger(index));
							}
						}
						if (candidates.Size() == 0)
						{
							apdat_.ExecEvent(159);
							return true;
						}
						apdat_.ExecEvent(116, java.lang.JString.ValueOf(candidates.Size()));
						dialog_ = new SubForm(27);
						dialog_.list1_ = apdat_.IntegerVectorToIntAry(candidates);
						return Push(dialog_);
					}
					// Entry 0 opens the cancel list, form 28, built from the contracted sponsors_.
					// If that vector is empty, a message is shown instead.
					if (apdat_.sponsors_.Size() == 0)
					{
						return Push(MakeDialog("契約しているｽﾎﾟﾝｻｰ\nが一社もありません"));
					}
					dialog_ = new SubForm(28);
					dialog_.list1_ = apdat_.IntegerVectorToIntAry(apdat_.sponsors_);
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(3))
				{
					// Until event 240 has run, leaving this menu runs it for the first sponsor
					// with state_ 2, if there is one.
					if (!apdat_.CheckAlreadyEvent(240))
					{
						for (int index = 0; index < apdat_.sponsorData_.Length; index++)
						{
							if (apdat_.sponsorData_[index].state_ == 2)
							{
								apdat_.ExecEvent(240, LT(apdat_.sponsorData_[index].name_));
								break;
							}
						}
					}
					return Pop();
				}
			}
			else if (type_ == TYPE_SPONSOR_INTRODUCTION)
			{
				if (dialog_ != null)
				{
					if (dialog_.result_ == 0)
					{
						// On confirmation, Find is called on the highlighted sponsor and the
						// screen closes.
						data.SponsorData introduced = apdat_.sponsorData_[list1_[page_]];
						introduced.Find();
						return Pop();
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(main.Key.LEFT))
				{
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				}
				// LEFT and RIGHT are tested separately here, so both firing in one update leaves
				// page_ where it was.
				if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
				{
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				if (canvas_.CheckKeyPulse(main.Key.OK))
				{
					data.SponsorData sponsor = apdat_.sponsorData_[list1_[page_]];
					dialog_ = MakeDialog(LT("<0>を\n紹介してもらいます", sponsor.name_), BUTTONSTR_HAI_IIE);
					return Push(dialog_);
				}
			}
			else if (type_ == 27)
			{
				if (dialog_ != null)
				{
					if (dialog_.result_ == 0)
					{
						// On confirmation the contract is made and save slot 8 gets the sponsor's
						// character_. Event 132 runs with the name and post_. list2_ is read with
						// sponsorData_.Length as its bound, so it must be at least that long.
						data.SponsorData contracted = apdat_.sponsorData_[list1_[page_]];
						apdat_.SponsorContract(contracted);
						apdat_.save_.ints[8] = contracted.character_;
						apdat_.ExecEvent(132, LT(contracted.name_) + "\t" + LT(contracted.post_));
						for (int index = 0; index < apdat_.sponsorData_.Length; index++)
						{
							if (list2_[index] > 0)
							{
								apdat_.sponsorData_[index].new_ = false;
							}
						}
						return Pop();
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(main.Key.LEFT))
				{
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				}
				if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
				{
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				if (canvas_.CheckKeyPulse(main.Key.OK))
				{
					data.SponsorData sponsor = apdat_.sponsorData_[list1_[page_]];
					// Save slot 34 acts as the sponsor limit. When sponsors_ already holds that
					// many or more, event 118 runs with the limit and the name, and no dialog
					// opens.
					if (apdat_.save_.ints[34] <= apdat_.sponsors_.Size())
					{
						apdat_.ExecEvent(118, apdat_.save_.ints[34] + "\t" + LT(sponsor.name_));
						return true;
					}
					dialog_ = MakeDialog(LT("<0>と\nｽﾎﾟﾝｻｰ契約を結びます", sponsor.name_), BUTTONSTR_HAI_IIE);
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(3))
				{
					for (int index = 0; index < apdat_.sponsorData_.Length; index++)
					{
						if (list2_[index] > 0)
						{
							apdat_.sponsorData_[index].new_ = false;
						}
					}
					return Pop();
				}
			}
			else
			{
				// These locals serve all the remaining screen types. Each one is assigned before
				// use inside its own branch.
				int equipCount;
				int equipCost;
				int slot;
				int itemCount;
				game.Car devCar;
				data.PartsData equipParts;
				game.Car removeCar;
				int partsIndex;
				game.Car selCar;
				int[] slotParts;
				data.PartsData removeParts;
				java.util.Vector partsCandidates;
				int slotIndex;
				data.PartsData parts;
				bool usable;
				data.PartsTypeData partsType;
				int newCount;
				int totalCost;
				int slotNo;
				game.Car softCar;
				int[] softSlot;
				data.PartsData softParts;
				data.SponsorData cancelSponsor;
				data.EntryData entryData;
				int researchGroupIndex;
				Group researchGroup;
				data.ItemData researchItem;
				int itemIndex;
				data.ItemData selectedItem;
				int newIndex;
				int prevPage;
				int chosenId;
				Group tuneGroup;
				data.PartsData tuneParts;
				int listIndex;
				data.PartsData selectedParts;
				int lastPage;
				Group carTuneGroup;
				data.CarData tuneCar;
				int partsResearch;
				data.CarData selectedCar;
				int requiredResearch;
				int carResearch;
				int carRequiredResearch;
				Group selectedGroup;
				Group raceGroup;
				if (type_ == TYPE_PARTS_EQUIP)
				{
					if (dialog_ != null)
					{
						if (dialog_.type_ == TYPE_DEVPARTS_GROUP)
						{
							if (dialog_.result_ != -1)
							{
								// The group picker stores the group in value1_. select_ then moves
								// from the group row, at index qlist1_.Length, down to the confirm
								// row below it.
								value1_ = dialog_.result_;
								select_++;
							}
						}
						else if (dialog_.type_ == 32)
						{
							// The parts picker returns -99 on cancel. Anything else is a parts
							// index, or -1 for an empty slot, and goes into the slot. Event 229
							// runs once, the first time a real part is chosen.
							if (dialog_.result_ != -99)
							{
								qlist1_[select_][0] = dialog_.result_;
								if (qlist1_[select_][0] != -1 && !apdat_.CheckAlreadyEvent(229))
								{
									apdat_.ExecEvent(229);
								}
							}
						}
						else if (dialog_.result_ == 0)
						{
							// In qlist1_, [0] of each slot holds a parts index or -1. A [1] of 0
							// marks a part already fitted to the car, and 1 marks a slot the
							// player may change. On confirmation only the changeable slots with a
							// part are copied into the car's parts_ row: id, tuneCount and level,
							// with [3] reset. The costs are added up and paid, and parts
							// development starts for the car and group.
							if (dialog_.dialogId_ == 100)
							{
								devCar = apdat_.garage_[arg1_];
								Group devGroup = apdat_.groups_[value1_];
								equipCount = 0;
								equipCost = 0;
								slot = 0;
								while (slot < qlist1_.Length)
								{
									if (qlist1_[slot][1] == 0 || qlist1_[slot][0] == -1)
									{
										slot++;
										continue;
									}
									equipParts = apdat_.partsData_[qlist1_[slot][0]];
									devCar.parts_[slot][0] = equipParts.id_;
									devCar.parts_[slot][2] = equipParts.level_;
									devCar.parts_[slot][1] = equipParts.tuneCount_;
									devCar.parts_[slot][3] = 0;
									equipCount++;
									equipCost += equipParts.cost_;
									slot++;
								}
								apdat_.AddReport(1, 4, equipCost);
								apdat_.SubMoney(equipCost);
								apdat_.save_.ints[8] = devGroup.GetMainTalkChara();
								apdat_.ExecEvent(170, LT(devCar.name_));
								apdat_.StartDevelopParts(arg1_, value1_);
								apdat_.save_.ints[45] = value1_;
								result_ = 0;
								return Pop();
							}
							if (dialog_.dialogId_ == 101)
							{
								// Removing a part clears the car's parts_ row for the slot and
								// makes the slot changeable and empty. list4_ starts a counter of
								// [slot, 1].
								removeCar = apdat_.garage_[arg1_];
								removeCar.parts_[select_][0] = -1;
								removeCar.parts_[select_][2] = 0;
								removeCar.parts_[select_][1] = 0;
								removeCar.parts_[select_][3] = 0;
								removeCar.parts_[select_][4] = 0;
								qlist1_[select_][0] = -1;
								qlist1_[select_][1] = 1;
								list4_ = new int[2]
								{
									select_,
									1
								};
							}
						}
						dialog_ = null;
					}
					// The rows are every slot, then the group row, then the confirm row.
					itemCount = qlist1_.Length + 2;
					if (canvas_.CheckKeyRepeat(main.Key.UP))
					{
						select_ = (select_ - 1 + itemCount) % itemCount;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.DOWN))
					{
						select_ = (select_ + 1 + itemCount) % itemCount;
					}
					// The counter rises by one on each update and list4_ is dropped once it passes
					// 5. Starting from 1, that is after five updates.
					if (list4_ != null && ++list4_[1] > 5)
					{
						list4_ = null;
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						selCar = apdat_.garage_[arg1_];
						if (select_ < qlist1_.Length)
						{
							// Pressing OK on a fitted slot asks to remove the part rather than
							// offering a swap.
							if (qlist1_[select_][1] == 0)
							{
								slotParts = selCar.parts_[select_];
								removeParts = apdat_.partsData_[slotParts[0]];
								dialog_ = MakeDialog(LT("<co=3c64c8><0></co>を\nマシンから取り外します", removeParts.name_), BUTTONSTR_HAI_IIE);
								dialog_.dialogId_ = 101;
								return Push(dialog_);
							}
							// A candidate must have a state_ other than 0 or 1. It may not already
							// sit in another slot, and may not share its type with another slot's
							// part when that type passes Check(2). The current slot is ignored, so
							// its own part can be chosen again.
							partsCandidates = new java.util.Vector();
							for (partsIndex = 0; partsIndex < apdat_.partsData_.Length; partsIndex++)
							{
								parts = apdat_.partsData_[partsIndex];
								if (parts.state_ == 1 || parts.state_ == 0)
								{
									continue;
								}
								usable = true;
								for (slotIndex = 0; slotIndex < qlist1_.Length && usable != false; slotIndex++)
								{
									if (qlist1_[slotIndex][0] == -1 || slotIndex == select_)
									{
										continue;
									}
									if (qlist1_[slotIndex][0] == parts.id_)
									{
										usable = false;
									}
									else
									{
										partsType = apdat_.partsData_[qlist1_[slotIndex][0]].GetPartsType();
										if (partsType.id_ == parts.type_ && partsType.Check(2))
										{
											usable = false;
										}
									}
								}
								if (usable)
								{
									partsCandidates.AddElement(new java.lang.JInteger(partsIndex));
								}
							}
							// A slot that already holds a part gets -1 as the first option, so the
							// slot can be emptied.
							if (qlist1_[select_][0] != -1)
							{
								partsCandidates.InsertElementAt(new java.lang.JInteger(-1), 0);
							}
							if (partsCandidates.Size() == 0)
							{
								return Push(MakeDialog("組み込み可能な\nﾊﾟｰﾂがありません"));
							}
							list4_ = null;
							dialog_ = new SubForm(32);
							dialog_.list1_ = apdat_.IntegerVectorToIntAry(partsCandidates);
							dialog_.arg1_ = qlist1_[select_][0];
							return Push(dialog_);
						}
						if (select_ == qlist1_.Length)
						{
							list4_ = null;
							dialog_ = new SubForm(TYPE_DEVPARTS_GROUP);
							return Push(dialog_);
						}
						// On the confirm row the new parts are counted and their cost added up.
						// The checks run in order: not enough money shows a message, nothing new
						// does nothing, and no group set in value1_ shows a message. Only then
						// does confirmation dialog 100 open.
						newCount = 0;
						totalCost = 0;
						slotNo = 0;
						while (slotNo < qlist1_.Length)
						{
							if (qlist1_[slotNo][1] == 1 && qlist1_[slotNo][0] != -1)
							{
								newCount++;
								totalCost += apdat_.partsData_[qlist1_[slotNo][0]].cost_;
							}
							slotNo++;
						}
						if (totalCost > 0 && apdat_.save_.lngs[0] < totalCost)
						{
							return Push(MakeDialog("お金が足りません"));
						}
						if (newCount == 0)
						{
							return true;
						}
						if (value1_ == -1)
						{
							return Push(MakeDialog("開発するグループが\n設定されていません"));
						}
						dialog_ = MakeDialog(LT("<0>支払い\nパーツを組み込みます", YEN("万円", totalCost)), BUTTONSTR_HAI_IIE);
						dialog_.dialogId_ = 100;
						return Push(dialog_);
					}
					// Soft label 15 on a fitted slot asks to remove the part. On a changeable slot
					// it clears the choice at once, with no dialog.
					if (apdat_.IsPushSoftLabel(15))
					{
						softCar = apdat_.garage_[arg1_];
						if (select_ < qlist1_.Length)
						{
							if (qlist1_[select_][1] == 0)
							{
								softSlot = softCar.parts_[select_];
								softParts = apdat_.partsData_[softSlot[0]];
								dialog_ = MakeDialog(LT("<co=3c64c8><0></co>を\nマシンから取り外します", softParts.name_), BUTTONSTR_HAI_IIE);
								dialog_.dialogId_ = 101;
								return Push(dialog_);
							}
							qlist1_[select_][0] = -1;
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
				}
				else if (type_ == 28)
				{
					if (dialog_ != null)
					{
						if (dialog_.result_ == 0)
						{
							// On confirmation the highlighted sponsor is cancelled, event 115 runs
							// and the list closes.
							cancelSponsor = apdat_.sponsorData_[list1_[page_]];
							apdat_.SponsorCancel(cancelSponsor);
							apdat_.ExecEvent(115);
							return Pop();
						}
						dialog_ = null;
					}
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + list1_.Length) % list1_.Length;
					}
					if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + list1_.Length) % list1_.Length;
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						data.SponsorData sponsor = apdat_.sponsorData_[list1_[page_]];
						dialog_ = MakeDialog(LT("<0>との\nｽﾎﾟﾝｻｰ契約を解除します", sponsor.name_), BUTTONSTR_HAI_IIE);
						return Push(dialog_);
					}
					if (apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
				}
				else if (type_ == 19)
				{
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + list1_.Length) % list1_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1) % list1_.Length;
					}
					if (canvas_.CheckKeyPulse(main.Key.OK) || apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
				}
				else if (type_ == 21)
				{
					// The entry comes from the index in save slot 24. LEFT and RIGHT switch
					// between two pages, and the team list scrolls seven rows at a time. OK does
					// nothing here.
					entryData = apdat_.entryData_[apdat_.save_.ints[24]];
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + 2) % 2;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + 2) % 2;
					}
					ScrollControl(entryData.record_.temas_.Length, 7);
					if (!canvas_.CheckKeyPulse(main.Key.OK))
					{
						if (apdat_.IsPushSoftLabel(3))
						{
							return Pop();
						}
					}
				}
				else if (type_ == 29)
				{
					if (dialog_ != null)
					{
						if (dialog_.result_ != -1)
						{
							// The group picker's answer starts research. The item goes to state 2,
							// the research cost is taken and the item's researchData_ is set to 0.
							// The group's mechanics get work type 3 for the item's research time,
							// the room is reset, new_ flags from list2_ are cleared, and the
							// screen closes.
							researchGroupIndex = dialog_.result_;
							researchGroup = apdat_.groups_[researchGroupIndex];
							researchItem = apdat_.itemData_[list1_[select_]];
							researchItem.ChangeState(2);
							apdat_.save_.ints[8] = researchGroup.GetMainTalkChara();
							apdat_.ExecEvent(145, LT(researchItem.name_));
							apdat_.SubResearch(researchItem.researchData_);
							researchItem.researchData_ = 0;
							researchGroup.SetMechanicWork(3, researchItem.GetResearchTime());
							researchGroup.mecResearch_ = researchItem.id_;
							apdat_.ResetRoomObjects(researchGroupIndex);
							for (itemIndex = 0; itemIndex < list2_.Length; itemIndex++)
							{
								if (list2_[itemIndex] > 0)
								{
									apdat_.itemData_[itemIndex].new_ = false;
								}
							}
							return Pop();
						}
						dialog_ = null;
					}
					ScrollControl(list1_.Length, 4);
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						selectedItem = apdat_.itemData_[list1_[select_]];
						// The item's research requirement is checked against save slot 22 only
						// when it is positive.
						if (selectedItem.researchData_ > 0 && apdat_.save_.ints[22] < selectedItem.researchData_)
						{
							return Push(MakeDialog("研究データが不足しています"));
						}
						apdat_.ExecEvent(141, LT(selectedItem.name_));
						dialog_ = new SubForm(TYPE_RESEARCH_GROUP);
						dialog_.itemData_ = selectedItem;
						return Push(dialog_);
					}
					if (apdat_.IsPushSoftLabel(3))
					{
						for (newIndex = 0; newIndex < list2_.Length; newIndex++)
						{
							if (list2_[newIndex] > 0)
							{
								apdat_.itemData_[newIndex].new_ = false;
							}
						}
						return Pop();
					}
				}
				else if (type_ == 32)
				{
					// Each page has its own cursor in list3_ and its own scroll offset in list4_.
					// When the page changes, the old offset is saved and the new one restored, so
					// both arrays must be at least qlist1_.Length long.
					list3_[page_] = ScrollControl(qlist1_[page_].Length, 5, list3_[page_]);
					prevPage = page_;
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
					}
					if (page_ != prevPage)
					{
						list4_[prevPage] = scrollValue_;
						scrollValue_ = list4_[page_];
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						// OK returns the parts index under the cursor, and back returns -99, which
						// the equip screen treats as cancel.
						result_ = qlist1_[page_][list3_[page_]];
						return Pop();
					}
					if (apdat_.IsPushSoftLabel(3))
					{
						result_ = -99;
						return Pop();
					}
				}
				else if (type_ == 35)
				{
					if (dialog_ != null)
					{
						// A result of -1 from the tuning screen means tuning has started, so this
						// list closes with result 0. Any other value is the part id the tuning
						// screen was showing.
						if (dialog_.result_ == -1)
						{
							result_ = 0;
							return Pop();
						}
						chosenId = dialog_.result_;
						// The cursor moves to that id on the current page and scrolls into view.
						// If the id is not on this page, the dialog is only cleared.
						for (listIndex = 0; listIndex < qlist1_[page_].Length; listIndex++)
						{
							if (qlist1_[page_][listIndex] == chosenId)
							{
								list3_[page_] = listIndex;
								ScrollUpdate(qlist1_[page_].Length, 6, list3_[page_]);
								dialog_ = null;
								return true;
							}
						}
						dialog_ = null;
					}
					list3_[page_] = ScrollControl(qlist1_[page_].Length, 6, list3_[page_]);
					lastPage = page_;
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
					}
					if (page_ != lastPage)
					{
						list4_[lastPage] = scrollValue_;
						scrollValue_ = list4_[page_];
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						if (qlist1_[page_].Length > 0)
						{
							// The tuning screen gets this page's ids and starts on the cursor
							// position.
							dialog_ = new SubForm(36);
							dialog_.list1_ = qlist1_[page_];
							dialog_.page_ = list3_[page_];
							dialog_.value1_ = value1_;
							return Push(dialog_);
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						result_ = -99;
						return Pop();
					}
				}
				else if (type_ == 37)
				{
					if (dialog_ != null)
					{
						// The car list follows the same protocol as the parts list: -1 means
						// tuning started, and anything else is the car id to put the cursor back
						// on.
						if (dialog_.result_ == -1)
						{
							result_ = 0;
							return Pop();
						}
						int chosen = dialog_.result_;
						// The cursor moves to the car the tuning screen was on, as the parts list does.
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] == chosen)
							{
								select_ = i;
							}
						}
						ScrollUpdate(list1_.Length, 6, select_);
						dialog_ = null;
						return true;
					}
					ScrollControl(list1_.Length, 6);
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						if (list1_.Length > 0)
						{
							dialog_ = new SubForm(38);
							dialog_.list1_ = list1_;
							dialog_.page_ = select_;
							dialog_.value1_ = value1_;
							return Push(dialog_);
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						result_ = -99;
						return Pop();
					}
				}
				else if (type_ == 36)
				{
					if (dialog_ != null)
					{
						if (dialog_.result_ != -1)
						{
							// The group picker's answer starts part tuning. The research cost is
							// taken and the group gets work type 6 for the tuning time. Setting
							// result_ to -1 tells the parent list to close.
							tuneGroup = apdat_.groups_[dialog_.result_];
							tuneParts = apdat_.partsData_[list1_[page_]];
							partsResearch = tuneParts.GetTuneResearch();
							apdat_.SubResearch(partsResearch);
							tuneGroup.SetMechanicWork(6, tuneParts.GetTuneTime());
							tuneGroup.mecParts_ = tuneParts.id_;
							apdat_.ResetRoomObjects(value1_);
							apdat_.save_.ints[8] = tuneGroup.GetMainTalkChara();
							apdat_.ExecEvent(133, LT(tuneParts.name_));
							result_ = -1;
							return Pop();
						}
						dialog_ = null;
					}
					// Event 212 runs once before this screen takes input, and the update ends
					// there.
					if (!apdat_.CheckAlreadyEvent(212))
					{
						apdat_.ExecEvent(212);
						return true;
					}
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + list1_.Length) % list1_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + list1_.Length) % list1_.Length;
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						selectedParts = apdat_.partsData_[list1_[page_]];
						// Tuning is offered only while tuneCount_ is below tuneMax_ and no group
						// is already tuning this part. The research requirement is checked only
						// when it is positive.
						if (selectedParts.tuneCount_ < selectedParts.tuneMax_ && apdat_.GetTunePartsGroup(selectedParts.id_) == -1)
						{
							requiredResearch = selectedParts.GetTuneResearch();
							if (requiredResearch > 0 && apdat_.save_.ints[22] < requiredResearch)
							{
								return Push(MakeDialog("研究データが不足しています"));
							}
							apdat_.ExecEvent(143, LT(selectedParts.name_));
							dialog_ = new SubForm(TYPE_TUNEUP_GROUP);
							dialog_.partsData_ = selectedParts;
							return Push(dialog_);
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						// Back returns the id of the part on screen, so the parent list can put
						// its cursor there.
						result_ = list1_[page_];
						return Pop();
					}
				}
				else if (type_ == 38)
				{
					if (dialog_ != null)
					{
						if (dialog_.result_ != -1)
						{
							// Car tuning works like part tuning, but select_ chooses one of four
							// tuning items. That index is passed to GetTuneResearch and
							// GetTuneTime and stored in mecCarTune_, with work type 5.
							carTuneGroup = apdat_.groups_[dialog_.result_];
							tuneCar = apdat_.carData_[list1_[page_]];
							carResearch = tuneCar.GetTuneResearch(select_);
							apdat_.SubResearch(carResearch);
							carTuneGroup.SetMechanicWork(5, tuneCar.GetTuneTime(select_));
							carTuneGroup.mecCar_ = tuneCar.id_;
							carTuneGroup.mecCarTune_ = select_;
							apdat_.ResetRoomObjects(value1_);
							apdat_.save_.ints[8] = carTuneGroup.GetMainTalkChara();
							apdat_.ExecEvent(133, LT(tuneCar.name_));
							result_ = -1;
							return Pop();
						}
						dialog_ = null;
					}
					// Event 211 runs once before this screen takes input.
					if (!apdat_.CheckAlreadyEvent(211))
					{
						apdat_.ExecEvent(211);
						return true;
					}
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + list1_.Length) % list1_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + list1_.Length) % list1_.Length;
					}
					if (canvas_.CheckKeyRepeat(main.Key.UP))
					{
						select_ = (select_ - 1 + 4) % 4;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.DOWN))
					{
						select_ = (select_ + 1 + 4) % 4;
					}
					// Soft label 1 confirms just as OK does. Each tuning item has its own
					// tuneCount_, checked against the car's single tuneMax_.
					if (canvas_.CheckKeyPulse(main.Key.OK) || apdat_.IsPushSoftLabel(1))
					{
						selectedCar = apdat_.carData_[list1_[page_]];
						if (selectedCar.tuneCount_[select_] < selectedCar.tuneMax_ && apdat_.GetTuneCarGroup(selectedCar.id_) == -1)
						{
							carRequiredResearch = selectedCar.GetTuneResearch(select_);
							if (carRequiredResearch > 0 && apdat_.save_.ints[22] < carRequiredResearch)
							{
								return Push(MakeDialog("研究データが不足しています"));
							}
							apdat_.ExecEvent(143, LT(selectedCar.name_));
							dialog_ = new SubForm(TYPE_TUNEUP_GROUP);
							dialog_.carData_ = selectedCar;
							dialog_.arg1_ = select_;
							return Push(dialog_);
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						result_ = list1_[page_];
						return Pop();
					}
				}
				else if (type_ == TYPE_RESEARCH_GROUP || type_ == TYPE_DEVCAR_GROUP || type_ == TYPE_TUNEUP_GROUP || type_ == TYPE_DEVPARTS_GROUP)
				{
					if (dialog_ != null)
					{
						if (dialog_.result_ == 0)
						{
							// If a child pushed from this screen returns 0, the group at page_ is
							// the answer.
							result_ = page_;
							return Pop();
						}
						dialog_ = null;
					}
					// selectedGroup is read before page_ can move in this update.
					selectedGroup = apdat_.groups_[page_];
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + apdat_.groups_.Length) % apdat_.groups_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + apdat_.groups_.Length) % apdat_.groups_.Length;
					}
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						// A group with no members cannot be picked. A busy group, where
						// CheckWorkOccupy is true, runs event 144 and stays open. Otherwise all
						// four picker types return page_ as the group index.
						if (selectedGroup.GetMemberNum() == 0)
						{
							return Push(MakeDialog("メンバーがいません"));
						}
						if (selectedGroup.CheckWorkOccupy())
						{
							apdat_.ExecEvent(144);
						}
						else
						{
							if (type_ == TYPE_RESEARCH_GROUP)
							{
								result_ = page_;
								return Pop();
							}
							if (type_ == TYPE_DEVCAR_GROUP)
							{
								result_ = page_;
								return Pop();
							}
							if (type_ == TYPE_DEVPARTS_GROUP)
							{
								result_ = page_;
								return Pop();
							}
							if (type_ == TYPE_TUNEUP_GROUP)
							{
								result_ = page_;
								return Pop();
							}
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
				}
				else if (type_ == TYPE_RACE_GROUP)
				{
					if (canvas_.CheckKeyRepeat(main.Key.LEFT))
					{
						page_ = (page_ - 1 + list1_.Length) % list1_.Length;
					}
					else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
					{
						page_ = (page_ + 1 + list1_.Length) % list1_.Length;
					}
					// Here list1_ holds group indices, so result_ is a group index and not a page
					// number.
					raceGroup = apdat_.groups_[list1_[page_]];
					if (canvas_.CheckKeyPulse(main.Key.OK))
					{
						if (raceGroup.GetMemberNum() == 0)
						{
							return Push(MakeDialog("メンバーがいません"));
						}
						result_ = list1_[page_];
						return Pop();
					}
					if (apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
				}
				else
				{
					// Any type not handled above is passed to UpdateResults.
					return UpdateResults();
				}
			}
			// Reaching this point means the screen stays on the stack for another update.
			return true;
		}
	}
}

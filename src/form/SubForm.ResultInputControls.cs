/*
 * Runs the per-call input and animation step for a sub-form's result screens, and holds the shared
 * helpers for scroll bars, popup menus, numeric input fields, command buttons, soft labels and
 * tune gauges. UpdateResults branches on type_ and moves a small state machine kept in shared
 * fields (page_, select_, frame_, value1_, and the list, qlist and ary containers). It returns the
 * value of Pop() or Push() when the screen closes or opens a dialog, and true otherwise. For popup
 * menus, AddMenu fills menus_, then FrameMenu grows frame_ up to 3 and moves select_, and DrawMenu
 * reads both to size the box and highlight the row. ScrollControl and ScrollUpdate keep
 * scrollValue_ such that the chosen row stays inside a window of showMax rows.
 */
#pragma warning disable 109

namespace form {
    using bririlin.unity.ui;
    using bririlin.unity.form;

    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Only the branch matching type_ runs. A branch returns the result of Pop() or Push() when
        /// it leaves the screen; every other path reaches the final return true, so the form stays
        /// open.
        /// </summary>
        private bool UpdateResults() {
            if(type_ == TYPE_EMPROY_GROUP) {
                if(canvas_.CheckKeyRepeat(main.Key.LEFT)) {
                    // Length is added before the modulo so the index stays non-negative; with 4
                    // groups, page_ 0 wraps to (0 - 1 + 4) % 4 = 3.
                    page_ = (page_ - 1 + apdat_.groups_.Length) % apdat_.groups_.Length;
                } else if(canvas_.CheckKeyRepeat(main.Key.RIGHT)) {
                    page_ = (page_ + 1 + apdat_.groups_.Length) % apdat_.groups_.Length;
                }
                if(canvas_.CheckKeyPulse(main.Key.OK)) {
                    // result_ gets the page index (the group number) before Pop, so the chosen
                    // group can be read once the form is gone.
                    result_ = page_;
                    return Pop();
                }
                // Soft label 3 closes the form without touching result_, so result_ keeps whatever
                // value it held before.
                if(apdat_.IsPushSoftLabel(3)) {
                    return Pop();
                }
            } else if(type_ == TYPE_RACE_MACHINE) {
                if(canvas_.CheckKeyRepeat(main.Key.LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if(canvas_.CheckKeyRepeat(main.Key.RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                if(canvas_.CheckKeyPulse(main.Key.OK)) {
                    // Here result_ gets the list1_ entry at the page, not the page index itself.
                    result_ = list1_[page_];
                    return Pop();
                }
                if(apdat_.IsPushSoftLabel(3)) {
                    return Pop();
                }
            } else if(type_ == TYPE_REPORT) {
                // frame_ loops from 0 to 19 to drive the report animation, and only two pages
                // exist.
                frame_ = (frame_ + 1) % 20;
                // LEFT and RIGHT are checked on their own, not with else-if, so if both fire in
                // one call the two page flips cancel.
                if(canvas_.CheckKeyRepeat(main.Key.LEFT)) {
                    page_ = (page_ - 1 + 2) % 2;
                }
                if(canvas_.CheckKeyRepeat(main.Key.RIGHT)) {
                    page_ = (page_ + 1) % 2;
                }
                if(apdat_.IsPushSoftLabel(3)) {
                    return Pop();
                }
            }
            else if(type_ == TYPE_SPONSOR_PAY) {
                // Page 0 reveals the payment table one cell at a time and page 1 moves attention
                // into satisfaction. select_ is the row being filled, and value1_ is the column
                // within that row.
                if(page_ == 0) {
                    int i;
                    frame_++;
                    // select_ starts at -1, so the first row begins only after more than 10 calls.
                    if(select_ == -1 && frame_ > 10) {
                        select_++;
                        frame_ = 0;
                        value1_ = 0;
                    }
                    if(0 <= select_ && select_ < apdat_.sponsors_.Size()) {
                        int sid = ((java.lang.JInteger) apdat_.sponsors_.ElementAt(select_)).IntValue();
                        data.SponsorData sponsor = apdat_.sponsorData_[sid];
                        int[] row = qlist1_[select_];
                        // One cell is written per call: column 0 gets 1, column 1 the base pay,
                        // column 2 the bonus pay. After column 2, frame_ is set to -10, so eleven
                        // calls pass before the next row starts.
                        if(frame_ > 0) {
                            if(value1_ == 0) {
                                row[value1_] = 1;
                                value1_++;
                                frame_ = 0;
                            } else if(value1_ == 1) {
                                row[value1_] = sponsor.GetBasePay();
                                value1_++;
                                frame_ = 0;
                            } else if(value1_ == 2) {
                                row[value1_] = sponsor.GetBonusPay();
                                frame_ = -10;
                                value1_ = 0;
                                select_++;
                            }
                        }
                    } else if(select_ == apdat_.sponsors_.Size()) {
                        if(frame_ > 1) {
                            int[] totalRow = qlist1_[apdat_.sponsors_.Size()];
                            totalRow[0] = value3_;
                        }
                        if(frame_ > 6) {
                            frame_ = 0;
                            select_++;
                        }
                    }
                    // Confirming is only possible once select_ has moved past every row and equals
                    // qlist1_.Length.
                    if(select_ == qlist1_.Length && apdat_.IsPushSoftLabel(3, main.Key.OK)) {
                        // value3_ is the amount both written into the report and added to money,
                        // so the total shown in the table is the amount paid.
                        apdat_.AddReport(0, 1, value3_);
                        apdat_.AddMoney(value3_);
                        formMan_.DrawAllForms();
                        page_ = 1;
                        frame_ = 0;
                        // Each sponsor row is rebuilt as one cell holding the attention still to
                        // move. The qlist2_ cell becomes a counter. A sponsor already at max
                        // satisfaction starts with 0 to move and its counter at 100, which is
                        // already past the 30 that page 1 waits for.
                        for(i = 0; i < apdat_.sponsors_.Size(); i++) {
                            int sid = ((java.lang.JInteger) apdat_.sponsors_.ElementAt(i)).IntValue();
                            data.SponsorData sponsor = apdat_.sponsorData_[sid];
                            qlist2_[i][0] = 0;
                            qlist1_[i] = new int[1];
                            qlist1_[i][0] = sponsor.attention_;
                            if(sponsor.satisfaction_ >= sponsor.GetMaxSatisfaction()) {
                                qlist1_[i][0] = 0;
                                qlist2_[i][0] = 100;
                            }
                            // Setting select_ below qlist1_.Length blocks confirmation on page 1
                            // until every sponsor has finished.
                            select_ = qlist1_.Length - 1;
                        }
                    }
                } else {
                    frame_++;
                    // After a 10-call delay, each call moves one step of attention per sponsor.
                    // Sponsors with nothing left to move count qlist2_ up instead, and they hold
                    // allDone false until the counter reaches 30.
                    if(frame_ > 10) {
                        int i;
                        bool allDone = true;
                        for(i = 0; i < apdat_.sponsors_.Size(); i++) {
                            if(qlist1_[i][0] == 0) {
                                qlist2_[i][0]++;
                                if(qlist2_[i][0] < 30) {
                                    allDone = false;
                                }
                            } else {
                                // The step grows with the amount left to move. For example, 120
                                // left gives a step of 20, leaving 100; that still gives 20,
                                // leaving 80; then 80 gives 10.
                                int d = 1;
                                if(qlist1_[i][0] < 10) {
                                    d = 1;
                                } else if(qlist1_[i][0] < 50) {
                                    d = 5;
                                } else if(qlist1_[i][0] < 100) {
                                    d = 10;
                                } else if(qlist1_[i][0] < 200) {
                                    d = 20;
                                } else if(qlist1_[i][0] < 300) {
                                    d = 30;
                                } else if(qlist1_[i][0] < 400) {
                                    d = 40;
                                } else {
                                    d = 50;
                                }
                                d = main.AppData.ClampMax(d, qlist1_[i][0]);
                                qlist1_[i][0] -= d;
                                int sid = ((java.lang.JInteger) apdat_.sponsors_.ElementAt(i)).IntValue();
                                data.SponsorData sponsor = apdat_.sponsorData_[sid];
                                // When satisfaction hits its maximum, the rest of the attention is
                                // dropped, so that sponsor moves to the counter phase on the next
                                // pass.
                                sponsor.satisfaction_ = main.AppData.ClampMax(sponsor.satisfaction_ + d, sponsor.GetMaxSatisfaction());
                                if(sponsor.satisfaction_ >= sponsor.GetMaxSatisfaction()) {
                                    qlist1_[i][0] = 0;
                                }
                                allDone = false;
                            }
                        }
                        // Only when no sponsor is still moving attention or counting is select_
                        // raised to qlist1_.Length, which lets the confirm below work.
                        if(allDone) {
                            select_ = qlist1_.Length;
                        }
                    }
                    if( select_ == qlist1_.Length && apdat_.IsPushSoftLabel(3, main.Key.OK)) {
                        int i, sid;
                        data.SponsorData sponsor;
                        // Attention is cleared for every sponsor before the bonus pass, whether or
                        // not it was used up.
                        for(i = 0; i < apdat_.sponsors_.Size(); i++) {
                            sid = ((java.lang.JInteger) apdat_.sponsors_.ElementAt(i)).IntValue();
                            sponsor = apdat_.sponsorData_[sid];
                            sponsor.attention_ = 0;
                        }
                        int n = 0;
                        for(i = 0; i < apdat_.sponsors_.Size(); i++) {
                            sid = ((java.lang.JInteger) apdat_.sponsors_.ElementAt(i)).IntValue();
                            sponsor = apdat_.sponsorData_[sid];
                            // A bonus fires once per sponsor: it needs max satisfaction and
                            // bonusGet_ still false, and bonusGet_ is set right after the script
                            // is queued.
                            if(sponsor.satisfaction_ >= sponsor.GetMaxSatisfaction() && !sponsor.bonusGet_) {
                                // Save slot 8 gets the sponsor's character before CheckTermScript
                                // runs, so the term check is evaluated with that character stored.
                                apdat_.save_.ints[8] = sponsor.character_;
                                if(apdat_.CheckTermScript(sponsor.bonusScriptTerm_)) {
                                    // The delay rises by 4 for each bonus queued in this pass: the
                                    // first gets 20, the second 24, and so on.
                                    apdat_.AddDelayScript(sponsor.bonusScriptTrue_, sponsor.name_ + "\t" + sponsor.post_, null, 20 + n * 4);
                                } else {
                                    apdat_.AddDelayScript(sponsor.bonusScriptFalse_, sponsor.name_ + "\t" + sponsor.post_, null, 20 + n * 4);
                                }
                                sponsor.bonusGet_ = true;
                                n++;
                            }
                        }
                        return Pop();
                    }
                }
            }
            else if(type_ == TYPE_DEVELOPED_MACHINE || type_ == TYPE_DEVELOPED_PARTS) {
                // Both development branches count the displayed values in list1_ up toward the
                // car's actual values, one entry at a time. frame2_ holds the whole branch back
                // for its first 9 calls.
                game.Group group = apdat_.groups_[arg1_];
                game.Car car = group.car_;
                frame2_++;
                if(frame2_ < 10) {
                    return true;
                }
                if(type_ == TYPE_DEVELOPED_MACHINE) {
                    // t maps the row index to a status_ index, so list1_ can hold at most three
                    // rows here.
                    int[] t = {0, 1, 2};
                    if(select_ < list1_.Length) {
                        int value = car.status_[t[select_]];
                        if(value != list1_[select_]) {
                            // The step is the gap divided by 5, passed through ClampMin with 1.
                            // Counting from 0 toward 50, the steps are 10, then (50 - 10) / 5 = 8.
                            list1_[select_] += main.AppData.ClampMin((value - list1_[select_]) / 5, 1);
                        } else {
                            select_++;
                        }
                    }
                    // Once every row has reached its target, the result animation plays and OK is
                    // accepted.
                    if(select_ >= list1_.Length) {
                        frame_++;
                        apdat_.resCom_.seb[4].Frame();
                        if(canvas_.CheckKeyPulse(main.Key.OK)) {
                            data.CarData carData = car.GetData();
                            int i;
                            // Each high record is raised only where the shown value beats the
                            // stored one.
                            for(i = 0; i < list1_.Length; i++) {
                                if(carData.highRecord_[i] < list1_[i]) {
                                    carData.highRecord_[i] = list1_[i];
                                }
                            }
                            // rate is a whole percentage of list3_[0] over list3_[1], truncated,
                            // so list3_[1] must be non-zero. For example, 92 over 80 gives 115,
                            // which picks event 172, and the jingle is 5 because 115 is at least
                            // 100.
                            int rate = list3_[0] * 100 / list3_[1];
                            if(rate >= 100) {
                                jingle_ = 5;
                            } else {
                                jingle_ = 6;
                            }
                            // The event chosen depends on the band: under 85, under 100, exactly
                            // 100, up to 115, and above 115.
                            if(rate < 85) {
                                apdat_.ExecEvent(175, null, null);
                            } else if(rate < 100) {
                                apdat_.ExecEvent(174, null, null);
                            } else if(rate == 100) {
                                apdat_.ExecEvent(173, null, null);
                            } else if(rate <= 115) {
                                apdat_.ExecEvent(172, null, null);
                            } else {
                                apdat_.ExecEvent(171, null, null);
                            }
                            return Pop();
                        }
                    }
                } else {
                    if(select_ < list1_.Length) {
                        // list4_ maps each shown row to a slot in car.parts_. Element 3 of that
                        // slot is the target value, and element 0 is the index into partsData_
                        // that holds the high record.
                        int value = car.parts_[list4_[select_]][3];
                        if(value != list1_[select_]) {
                            list1_[select_] += main.AppData.ClampMin((value - list1_[select_]) / 5, 1);
                        } else {
                            select_++;
                        }
                    }
                    if(select_ >= list1_.Length) {
                        frame_++;
                        apdat_.resCom_.seb[4].Frame();
                        if(canvas_.CheckKeyPulse(main.Key.OK)) {
                            int i;
                            for(i = 0; i < list1_.Length; i++) {
                                data.PartsData partsData = apdat_.partsData_[car.parts_[list4_[i]][0]];
                                if(partsData.highRecord_ < list1_[i]) {
                                    partsData.highRecord_ = list1_[i];
                                }
                            }
                            int rate = list3_[0] * 100 / list3_[1];
                            if(rate >= 100) {
                                jingle_ = 5;
                            } else {
                                jingle_ = 6;
                            }
                            if(rate < 85) {
                                apdat_.ExecEvent(175, null, null);
                            } else if(rate < 100) {
                                apdat_.ExecEvent(174, null, null);
                            } else if(rate == 100) {
                                apdat_.ExecEvent(173, null, null);
                            } else if(rate <= 115) {
                                apdat_.ExecEvent(172, null, null);
                            } else {
                                apdat_.ExecEvent(171, null, null);
                            }
                            return Pop();
                        }
                    }
                }
            }
            else if(type_ == TYPE_TUNEUPD_PARTS || type_ == TYPE_TUNEUPD_MACHINE) {
                frame_++;
                // 75 frames pass before the result can
                // be dismissed.
                if(frame_ > 75) {
                    mode_ = 1;
                    apdat_.resCom_.seb[4].Frame();
                    if(canvas_.CheckKeyPulse(main.Key.OK)) {
                        if(type_ == TYPE_TUNEUPD_MACHINE) {
                            apdat_.carData_[arg2_].tuneBonus_ = 0;
                        }
                        return Pop();
                    }
                }
                // frame_ only increases in this branch, so the sound plays exactly once, at call
                // 24.
                if(frame_ == 24) {
                    apdat_.PlaySe(7);
                }
            } else if(type_ == TYPE_LEVELUP_MACHINE_PARTS) {
                // ary1_ and ary2_ act as parallel queues, with one level-up shown per entry; the
                // head of each is removed together.
                frame_++;
                if(frame_ > 75) {
                    mode_ = 1;
                    apdat_.resCom_.seb[4].Frame();
                    if(canvas_.CheckKeyPulse(main.Key.OK) && ary1_.Size() > 0) {
                        int[] entry = (int[]) ary1_.FirstElement();
                        // entry[0] chooses between machine (0) and part, and entry[1] is the data
                        // index whose exp_ is reset.
                        if(entry[0] == 0) {
                            apdat_.carData_[entry[1]].exp_ = 0;
                        } else {
                            apdat_.partsData_[entry[1]].exp_ = 0;
                        }
                        // Resetting mode_ and frame_ makes the next queued entry replay the whole
                        // animation, including the sound at frame 40. The form pops only once both
                        // queues are empty.
                        ary1_.RemoveElementAt(0);
                        ary2_.RemoveElementAt(0);
                        mode_ = 0;
                        frame_ = 0;
                        if(ary1_.Size() == 0) {
                            return Pop();
                        }
                    }
                }
                if(frame_ == 40) {
                    apdat_.PlaySe(7);
                }
            }
            else if(type_ == TYPE_ANALYSIS) {
                frame_++;
                if(frame_ > 90) {
                    mode_ = 1;
                    apdat_.resCom_.seb[4].Frame();
                    if(canvas_.CheckKeyPulse(main.Key.OK)) {
                        // The research gain value1_ is applied and the garage car at arg1_ is
                        // removed together, only on OK once frame_ has passed 90.
                        apdat_.AddResearch(value1_);
                        apdat_.RemoveGarageCar(arg1_);
                        return Pop();
                    }
                }
            } else if(type_ == TYPE_PAINT) {
                // A confirmation dialog pushed on an earlier call is checked first. A result of 0
                // commits the paint; any other result clears dialog_ and goes back to picking a
                // colour.
                if(dialog_ != null) {
                    if(dialog_.result_ == 0) {
                        int cost = main.AppData.TEAMCOLOR_COST[list1_[page_]];
                        apdat_.AddReport(1, 4, cost);
                        apdat_.SubMoney(cost);
                        game.Car car = apdat_.garage_[arg1_];
                        car.color_ = list1_[page_];
                        apdat_.ExecEvent(226, null, null);
                        // If a Human is found for this car, its colour is set to match the car's
                        // new colour.
                        game.Human human = apdat_.SearchCar(car);
                        if(human != null) {
                            human.color_ = car.color_;
                        }
                        return Pop();
                    }
                    dialog_ = null;
                }
                if(canvas_.CheckKeyRepeat(main.Key.LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if(canvas_.CheckKeyRepeat(main.Key.RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                if(canvas_.CheckKeyPulse(main.Key.OK)) {
                    game.Car car = apdat_.garage_[arg1_];
                    int cost = main.AppData.TEAMCOLOR_COST[list1_[page_]];
                    // Choosing the car's current colour closes the form with no cost and no
                    // dialog.
                    if(list1_[page_] == car.color_) {
                        return Pop();
                    }
                    if(apdat_.save_.lngs[0] < cost) {
                        // This dialog is not stored in dialog_, so its result never reaches the
                        // commit check above.
                        return Push(MakeDialog("お金が足りません"));
                    }
                    // The cost is formatted through YEN with the unit string and placed into the
                    // LT template before the dialog is shown.
                    dialog_ = MakeDialog(LT("<0>を支払い\n色を変更します", YEN("万円", cost)), BUTTONSTR_HAI_IIE);
                    return Push(dialog_);
                }
                if(apdat_.IsPushSoftLabel(3)) {
                    return Pop();
                }
            }
            return true;
        }
        /// <summary>
        /// Wraps select_ with UP and DOWN and keeps it visible, using scrollValue_ for the window.
        /// </summary>
        private void ScrollControl(int num, int showMax) {
            select_ = ScrollControl(num, showMax, select_);
        }

        private int ScrollControl(int num, int showMax, int value) {
            // With no rows, the value is forced to 0 and scrollValue_ is left as it was.
            if(num <= 0) {
                return 0;
            }
            if(canvas_.CheckKeyRepeat(main.Key.UP)) {
                // Adding num before the modulo lets UP from row 0 wrap to the last row.
                value = (value - 1 + num) % num;
            } else if(canvas_.CheckKeyRepeat(main.Key.DOWN)) {
                value = (value + 1) % num;
            }
            ScrollUpdate(num, showMax, value);
            return value;
        }
        public void ScrollUpdate(int num, int showMax) {
            ScrollUpdate(num, showMax, select_);
        }

        /// <summary>
        /// Moves scrollValue_ as little as needed so that value falls in the window scrollValue_ to
        /// scrollValue_ + showMax - 1.
        /// </summary>
        public void ScrollUpdate(int num, int showMax, int value) {
            if(num <= 0) {
                return;
            }
            // When value is past the window, the window shifts so value becomes its last row. With
            // showMax 4 and value 5, scrollValue_ becomes 5 - 3 = 2, showing rows 2 to 5.
            if(value >= scrollValue_ + showMax) {
                scrollValue_ = value - (showMax - 1);
            }
            if(value < scrollValue_) {
                scrollValue_ = value;
            }
            // This pulls the window back when it runs past the end, for example after num shrinks.
            // With num 7 and showMax 4, a scrollValue_ of 6 drops to 3. It never goes below 0,
            // even when num is smaller than showMax.
            while(scrollValue_ > 0 && num < scrollValue_ + showMax) {
                scrollValue_--;
            }
        }

        /// <summary>
        /// Registers a touch strip 3 pixels wide just right of the window box. The row count,
        /// visible rows and selectValueType are packed into its TouchOption.
        /// </summary>
        private void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand, int selectValueType) {
            int o = 0,h=0;
            // For TYPE_GROUPINFO the strip grows: it reaches 30 pixels lower when scrolled to the
            // top, and otherwise starts 15 pixels higher and gets 15 pixels longer.
            if(type_ == TYPE_GROUPINFO) {
                if(scrollValue_ == 0) {
                    o = 0;
                    h = 30;
                } else {
                    o = -15;
                    h = +15;
                }
            }
            surface.GameView.AddTouch(g, 12, wnd[WNDRET_BOX_RIGHT] + 2, wnd[WNDRET_BOX_TOP] + 1 + o, 3, wnd[WNDRET_BOX_BOTTOM] - wnd[WNDRET_BOX_TOP] - 2 + expand + h, 262144, bririlin.unity.surface.TouchOption.Create(new int[]{num, showMax, selectValueType}));
        }
        /// <summary>
        /// Registers the same touch strip as the overload above, without the TYPE_GROUPINFO
        /// offsets.
        /// </summary>
        private void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand, int value, int selectValueType) {
            surface.GameView.AddTouch(g, 12, wnd[WNDRET_BOX_RIGHT] + 2, wnd[WNDRET_BOX_TOP] + 1, 3, wnd[WNDRET_BOX_BOTTOM] - wnd[WNDRET_BOX_TOP] - 2 + expand, 262144, bririlin.unity.surface.TouchOption.Create(new int[]{num, showMax, selectValueType}));
        }
        private void DrawHorizontalScroll(Graphics g, int[] wnd, int y, int num, int showMax) {
            // The bar spans the box width minus a 3-pixel inset on each side, and num - 1 is
            // passed as the highest row index.
            apdat_.DrawHorizontallScroll(g, wnd[WNDRET_BOX_LEFT] + 3, y, wnd[WNDRET_BOX_RIGHT] - 3 - (wnd[WNDRET_BOX_LEFT] + 3), 3, scrollValue_, num - 1, showMax);
        }
        /// <summary>
        /// This grows menus_ by one each call, so adding n items copies the array n times. Each
        /// entry is {menuId, state}, and state 0 draws the item greyed out. The machine menu
        /// (TYPE_MACINE_MENU) gets its items from its creator, the room.
        /// </summary>
        internal void AddMenu(int menuId, int state) {
            // A null menus_ starts as an empty array, so the first call leaves exactly one entry.
            if(menus_ == null) {
                menus_ = new int[0][];
            }
            int[][] newMenus = new int[menus_.Length + 1][];
            if(menus_.Length > 0) {
                java.lang.JSystem.Arraycopy(menus_, 0, newMenus, 0, menus_.Length);
            }
            newMenus[newMenus.Length - 1] = new int[]{menuId, state};
            menus_ = newMenus;
        }

        private void DrawMenu(Graphics g, int type) {
            DrawMenu(g, type, true);
        }
        /// <summary>
        /// The box is 23 pixels per item plus 3 in height, and its width comes from the type
        /// parameter. type must be 0, 1 or 2, the three widths in w.
        /// </summary>
        private void DrawMenu(Graphics g, int type, bool cursor) {
            int h = 23;
            int HT = h * menus_.Length + 3;
            int[] w = {71, 51, 118};
            int WT = w[type];
            int x = 0;
            int y = 0;
            int gw = view_.GetGameWidth();
            int gh = view_.GetGameHeight();
            // If the box would run past the right or bottom edge of the game area, it is shifted
            // back by a negative offset from the current origin.
            if(g.GetOriginX() + WT > gw) {
                x = gw - WT - g.GetOriginX();
            }
            if(g.GetOriginY() + HT > gh) {
                y = gh - HT - g.GetOriginY();
            }
            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
            // The outlines scale with frame_ from 0 to 3, so the box grows over the first three
            // FrameMenu calls. For type 1 with 4 items (51 by 95), frame_ 1 draws 17 by 31.
            g.DrawRect(x, y, WT * frame_ / 3, HT * frame_ / 3);
            g.SetColor(Graphics.GetColorOfRGB(174, 175, 177));
            g.DrawRect(x, y, (WT - 1) * frame_ / 3, (HT - 1) * frame_ / 3);
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(240, 84, 85));
            g.DrawRect(x, y, (WT - 1) * frame_ / 3, 0);
            int i;
            for(i = 0; i < menus_.Length; i++) {
                int[] menu = menus_[i];
                // The sprite scale follows the same growth as the box: 333, 666, then 1000 at
                // frame_ 3.
                int scale = 1000 * frame_ / 3;
                // Each width type has two background sprites next to each other; the second one is
                // used for the selected row.
                int sindex = type * 2;
                if(i == select_) {
                    sindex++;
                }
                apdat_.DrawSeb(g, x + 1, y + 1 + h * i, apdat_.resCom_.seb[12], apdat_.resCom_.img, sindex, scale, scale);

                int ax = x + 10;
                if(type == 0) {
                    ax += 10;
                }
                int ay = y + 5 + h * i;

                int tx = ax;
                int ty = ay + 3;
                // This checks the form's type_, not the type parameter. Form type 2 draws an icon
                // picked by menu id, centres its text with anchor 2 at WT / 2 + 9, and registers
                // touch kind 8 instead of 9.
                if(type_ == 2) {
                    int grade = 0;
                    int t = menu[0];
                    if(t == 11) {
                        grade = 3;
                    }
                    if(t == 14) {
                        grade = 4;
                    }
                    if(t == 0) {
                        grade = 5;
                    }
                    if(t == 18) {
                        grade = 0;
                    }
                    if(t == 19) {
                        grade = 2;
                    }
                    if(t == 11) {
                        grade = 3;
                    }
                    if(t == 41) {
                        grade = 33;
                    }
                    if(t == 20) {
                        grade = 1;
                    }
                    if(t == 12) {
                        grade = 4;
                    }
                    apdat_.DrawSebScale(g, ax - 16 - 1, ay - 1, apdat_.resCom_.seb[8], grade, 18, 18);
                    tx = x + WT / 2 + 9;
                    // The row index is ORed into the touch value, so a touch can be traced back to
                    // its menu row.
                    surface.GameView.AddTouch(g, 8, x, y + h * i, WT, h + 2, 131072 | i);
                } else {
                    if(type_ == 17) {
                        tx = ax - 4;
                    } else {
                        tx = ax;
                    }
                    surface.GameView.AddTouch(g, 9, x, y + h * i, WT, h + 2, 131072 | i);
                }
                if(i == select_) {
                    ty--;
                }
                // A state of 0 greys the label whatever the selection; otherwise the selected row
                // is white and the rest are black.
                if(menu[1] == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
                } else if(i != select_) {
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                } else {
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                }
                string label = MENU_STR[menu[0]];
                bririlin.unity.ui.Font font = g.GetFont(null);
                int fontSize = font.GetSize();
                // Under the en-US language code, four labels are drawn at font size 11, and the
                // earlier size is restored after drawing.
                if(bririlin.unity.util.Language.GetLanguageCode() == "en-US") {
                    if( label == "研究" || label == "改良" || label == "ﾒﾝﾊﾞｰﾘｽﾄ" || label == "収支情報") {
                        main.Lib.SetFontSize(g, font, 11);
                    }
                }
                if(type_ == 2) {
                    g.DrawString(MENU_STR[menu[0]], tx, ty, 2);
                } else {
                    g.DrawString(MENU_STR[menu[0]], tx + (En() ? -2 : 0), ty);
                }
                main.Lib.SetFontSize(g, font, fontSize);
                // The new-content badge is worked out per menu id. Each loop stops at the first
                // entry with new_ set.
                int menuId = menu[0];
                bool new_ = false;
                int j;
                if(menuId == 11) {
                    for(j = 0; j < apdat_.itemData_.Length && !new_; j++) {
                        if(apdat_.itemData_[j] != null && apdat_.itemData_[j].category_ == 1) {
                            new_ = apdat_.itemData_[j].new_;
                        }
                    }
                }
                if(menuId == 20 || menuId == 25) {
                    // Only characters with no team and a non-negative offerWeek_ count. Those
                    // passing Check(8) are skipped unless bit 16 of save slot 6 is set.
                    for(j = 0; j < apdat_.characters_.Length && !new_; j++) {
                        data.Character character = apdat_.characters_[j];
                        if(character == null || character.team_ != -1 || character.offerWeek_ < 0) {
                        } else {
                            if(character.Check(8) && !bririlin.unity.util.BitUtil.Check(apdat_.save_.ints[6], 16)) {
                                continue;
                            }
                            new_ = character.new_;
                        }
                    }
                }
                if(menuId == 18 || menuId == 39 || menuId == 40) {
                    bool sponsor = false;
                    bool other = false;
                    // Fresh entries are sorted by type_ into sponsor (type 1) and other. Sponsor
                    // badges also need bit 1 of save slot 6 and slot 24 equal to -1, and other
                    // badges need slot 23 equal to -1.
                    for(j = 0; j < apdat_.entryData_.Length && !new_; j++) {
                        data.EntryData entryData = apdat_.entryData_[j];
                        if(entryData != null && entryData.state_ == 1 && entryData.appearWeeksWait_ == 0 && entryData.new_) {
                            if(entryData.type_ == 1) {
                                sponsor = true;
                            } else {
                                other = true;
                            }
                        }
                    }
                    if(!bririlin.unity.util.BitUtil.Check(apdat_.save_.ints[6], 1)) {
                        sponsor = false;
                    }
                    if(apdat_.save_.ints[24] != -1) {
                        sponsor = false;
                    }
                    if(apdat_.save_.ints[23] != -1) {
                        other = false;
                    }
                    // Menu 18 shows the badge for either kind, 39 only for sponsor entries, and 40
                    // only for the rest.
                    if(menuId == 18) {
                        new_ = sponsor || other;
                    }
                    if(menuId == 39) {
                        new_ = sponsor;
                    }
                    if(menuId == 40) {
                        new_ = other;
                    }
                }
                if(menuId == 12 || menuId == 17) {
                    // Sponsor badges need bit 2 of save slot 6 and count only sponsors whose
                    // CheckEnable passes.
                    if(bririlin.unity.util.BitUtil.Check(apdat_.save_.ints[6], 2)) {
                        for(j = 0; j < apdat_.sponsorData_.Length && !new_; j++) {
                            if(apdat_.sponsorData_[j] != null && apdat_.sponsorData_[j].CheckEnable()) {
                                new_ = apdat_.sponsorData_[j].new_;
                            }
                        }
                    }
                }
                if(new_) {
                    apdat_.resCom_.DrawSeb(g, ax - 18, ay - 1, 16);
                }
                if(i == select_) {
                    // The cursor arrow is drawn only for the top form. It sits right of the box
                    // when x is under 120, and otherwise left of it with another sprite.
                    if(cursor && apdat_.IsTopForm(this)) {
                        int h2 = 0;
                        if(type == 2) {
                            h2 = 3;
                        }
                        if(x < 120) {
                            apdat_.resCom_.seb[0].Draw(g, x + 1 + WT + 1 + h2, y + 5 + h * i + 8, apdat_.resCom_.img, - 1);
                        } else {
                            apdat_.resCom_.seb[1].Draw(g, x - 2, y + 5 + h * i + 8, apdat_.resCom_.img, - 1);
                        }
                    }
                }
            }
        }
        private int[] FrameMenu() {
            return FrameMenu(-1);
        }
        /// <summary>
        /// Returns the chosen {menuId, state} pair on OK, and null otherwise. The entry comes back
        /// even when its state is 0, so the caller has to check it. menus_ must not be empty, since
        /// the key handling takes a modulo by its length.
        /// </summary>
        private int[] FrameMenu(int backResult) {
            frame_++;
            // frame_ stops at 3, where DrawMenu draws the box at full size.
            if(frame_ > 3) {
                frame_ = 3;
            }
            formMan_.DrawAllForms();
            if(canvas_.CheckKeyRepeat(main.Key.UP)) {
                select_ = (select_ + menus_.Length - 1) % menus_.Length;
            }
            if(canvas_.CheckKeyRepeat(main.Key.DOWN)) {
                select_ = (select_ + 1) % menus_.Length;
            }
            // same is true when this menu has type 2 or sits right above a SubForm of type 2. In
            // that case RIGHT works like OK and LEFT like back, for moving between nested menus.
            bool same = false;
            if(type_ == 2) {
                same = true;
            } else {
                int prev = formMan_.GetFormIndex(this);
                if(prev > 0) {
                    bririlin.unity.form.FormBase form = formMan_.GetForm(prev - 1);
                    if(form.GetId() == main.AppData.FORMID_SUB && ((SubForm) form).type_ == 2) {
                        same = true;
                    }
                }
            }
            if(canvas_.CheckKeyPulse(main.Key.OK) || (same && canvas_.CheckKeyPulse(main.Key.RIGHT))) {
                // frame_ is set to 3 and all forms are redrawn before returning, so the box shows
                // at full size on the frame it is chosen.
                frame_ = 3;
                formMan_.DrawAllForms();
                return menus_[select_];
            }
            if(apdat_.IsPushSoftLabel(3) || (same && canvas_.CheckKeyPulse(main.Key.LEFT))) {
                // On back, result_ gets backResult (-1 from the shorter overload) before Pop, and
                // null is still returned. Only result_ tells back apart from an idle call.
                result_ = backResult;
                Pop();
            }
            return null;
        }
        /// <summary>
        /// Loads the event resource at slot eventIds_[index] only if that slot is empty, and
        /// disposes every other slot first, so one event resource set is held at a time.
        /// </summary>
        private void SetEvent(int index) {
            int no = eventIds_[index];
            if(resEvents_[no] == null) {
                int i;
                for(i = 0; i < resEvents_.Length; i++) {
                    if(resEvents_[i] != null) {
                        resEvents_[i].Dispose();
                    }
                    resEvents_[i] = null;
                }
                resEvents_[no] = new bririlin.unity.ui.ResourceManager("img" + no + ".inf", "seb" + no + ".inf", null, null, null, null, null);
                // The animation state is reset only when a new resource is loaded; asking again
                // for the slot already loaded changes nothing.
                resEvents_[no].Load(bririlin.unity.io.RecordStore.ReadRecord(1, 3), 3);
                frame_ = 0;
                if(eventAnim_ != null) {
                    for(i = 0; i < eventAnim_.Length; i++) {
                        eventAnim_[i] = 0;
                    }
                }
                // For form type 8, slot 0 picks jingle 5 and slot 1 picks jingle 6.
                if(type_ == 8) {
                    if(no == 0) {
                        jingle_ = 5;
                    }
                    if(no == 1) {
                        jingle_ = 6;
                    }
                }
            }
        }
        /// <summary>
        /// Draws value with its right edge at right, in a field 6 pixels per digit plus 2. Three
        /// digits give a width of 20.
        /// </summary>
        public void DrawInputValue(Graphics g, int right, int top, int value, bool inputMode, bool active, int color, int fig ) {
            g.SetColor(main.AppData.COLOR_SELECT_BG);
            int w = 6 * fig + 2;
            if(active) {
                // Outside input mode the whole field is highlighted. In input mode only the
                // 6-pixel cell of digit inputFig_, counted from the right, is highlighted.
                if(!inputMode) {
                    g.FillRect(right - w - 1, top - 1, w + 2, (12 + 2));
                } else {
                    g.SetColor(main.AppData.COLOR_SELECT_BG);
                    g.FillRect(right - 6 - inputFig_ * 6 - 1, top + 0, 6, (12));
                    // Arrow sprite frames 0 to 3 go left, right, above and below the edited digit,
                    // and only when this form is on top.
                    if(apdat_.IsTopForm(this)) {
                        apdat_.resCom_.seb[11].DrawFrame(g, right - (w + 10) + 5, top + 4 - 1, apdat_.resCom_.img, 0, - 1);
                        apdat_.resCom_.seb[11].DrawFrame(g, right + 1, top + 4 - 1, apdat_.resCom_.img, 1, - 1);
                        apdat_.resCom_.seb[11].DrawFrame(g, right - 7 - inputFig_ * 6, top - 4 - 1, apdat_.resCom_.img, 2, - 1);
                        apdat_.resCom_.seb[11].DrawFrame(g, right - 7 - inputFig_ * 6, top + (12 + 3) - 1, apdat_.resCom_.img, 3, - 1);
                    }
                }
            }
            g.SetColor(color);
            g.DrawString(java.lang.JString.ValueOf(value), right, top, 4);
        }

        public bool IsMenu() {
            // Column 3 of the form type's config row marks it as a menu when it equals 1.
            return configData_[type_][3] == 1;
        }

        /// <summary>
        /// Header text sits 16 pixels above the box top, and footer text 4 pixels below the box
        /// bottom.
        /// </summary>
        public static int GetBoxHeaderY(int boxTop) {
            return boxTop - 16;
        }

        public static int GetBoxFooterY(int boxBottom) {
            return boxBottom + 4;
        }

        public void DrawCommand(bririlin.unity.ui.Graphics g, string str, int x, int y, bool active, bool cursor, int[] command) {
            // The shorter overloads fill in anchor 0 and margin 1.
            DrawCommand(g, str, x, y, 0, active, 1, cursor, command);
        }
        public void DrawCommand(bririlin.unity.ui.Graphics g, string str, int x, int y, int anchor, bool active, bool cursor, int[] command) {
            DrawCommand(g, str, x, y, anchor, active, 1, cursor, command);
        }
        public void DrawCommand(bririlin.unity.ui.Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, int[] command) {
            // This form and loopCounter_ are passed along so the shared drawing code can tie the
            // command to this form and its loop count.
            apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, (bririlin.unity.form.FormBase) this, loopCounter_);
        }
        public void DrawCommand(bririlin.unity.ui.Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, int color, int[] command) {
            apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, (bririlin.unity.form.FormBase) this, loopCounter_, color);
        }
        public void DrawCommand(bririlin.unity.ui.Graphics g, string str, int x, int y, int w, int anchor, bool active, bool cursor, int[] command) {
            apdat_.DrawCommand(g, str, x, y, w, anchor, active, cursor, (bririlin.unity.form.FormBase) this, loopCounter_);
        }

        public override bool CheckMainWindow() {
            return false;
        }

        public void SetSoftlabel() {
            // Columns 0 and 1 of the form type's config row hold the default left and right
            // soft-label indices into softLabels_; the checks below override them.
            int left = configData_[type_][0];
            int right = configData_[type_][1];
            if(type_ == TYPE_GARAGE && apdat_.garage_[page_] != null) {
                left = 16;
            }
            if(type_ == 41 && mode_ != 0) {
                left = 0;
                right = 0;
            }
            // A parts slot whose first value is not -1 switches the left label to 15.
            if(type_ == TYPE_PARTS_EQUIP && qlist1_ != null && select_ < qlist1_.Length && qlist1_[select_][0] != -1) {
                left = 15;
            }
            if(type_ == TYPE_SETUP) {
                data.Character character = apdat_.characters_[human_.driver_];
                if(page_ == 4) {
                    right = 0;
                }
                if(character.auraLevel_ != -1) {
                    // Since && binds tighter than ||, the aura label 20 shows on pages 0 to 2, and
                    // on page 3 only while frame_ is under 10.
                    if(page_ < 3 || page_ == 3 && frame_ < 10) {
                        left = 20;
                    }
                }
            }
            SetSoftLabel(main.AppData.softLabels_[left], main.AppData.softLabels_[right], null, null);
        }

        /// <summary>
        /// Splits left to right into max segments, fills the first count of them, and outlines the
        /// next one in orange when active. A max of 0 or less draws nothing.
        /// </summary>
        public void DrawTuneGauge(Graphics g, int left, int right, int y, int count, int max, bool active) {
            if(max <= 0) {
                return;
            }
            bririlin.unity.ui.Seb seb = apdat_.resRoom_.seb[23];
            int i;
            for(i = 0; i < max; i++) {
                int[] area = apdat_.GetEvenlyDivisionArea(left, right, 1, i, max);
                if(i == max - 1) {
                    // The last segment is stretched to right so rounding in the even split leaves
                    // no gap.
                    area[1] = right;
                }
                int w = area[1] - area[0] + 1;
                int grade = 0;
                if(i < count) {
                    grade = 1;
                }
                if(active && grade == 0 && i == count) {
                    g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 128, 0));
                    g.FillRect(area[0] - 1, y - 1, w, 12);
                }
                // The segment is drawn in three slices: two halves of the sprite width val[4] as
                // end caps, and a 1-pixel middle column repeated to fill the rest.
                int[] val = seb.GetSprite(grade, 0);
                bririlin.unity.ui.Image image = apdat_.resRoom_.img[val[1]];
                int leftWidth = val[4] / 2;
                int rightWidth = val[4] / 2;
                int centerCount = w - (leftWidth + rightWidth);
                // When the segment is narrower than the sprite, the caps shrink in turns, left
                // first. With width 7 and val[4] 10, the caps go from 5 and 5 down to 3 and 4,
                // leaving no middle columns.
                while(centerCount < 0) {
                    leftWidth--;
                    centerCount++;
                    if(centerCount < 0) {
                        rightWidth--;
                        centerCount++;
                    }
                }
                g.DrawImage(image, area[0], y, val[2], val[3], leftWidth, val[5]);
                g.DrawImage(image, area[1] - rightWidth, y, val[2] + val[4] - rightWidth, val[3], rightWidth, val[5]);
                int j;
                for(j = 0; j < centerCount; j++) {
                    g.DrawImage(image, area[0] + leftWidth + j, y, val[2] + leftWidth, val[3], 1, val[5]);
                }
                if(active && grade == 0 && i == count) {
                    g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 128, 0));
                    g.DrawRect(area[0] - 1, y - 1, w - 1, 11);
                }
            }
        }
    }
}

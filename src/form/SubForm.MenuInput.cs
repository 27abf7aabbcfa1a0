/*
 * Handles one frame of input for a SubForm by branching on type_ to the behaviour of that kind of
 * form: button rows, pop-up menus, pickers, scripted text, a new-car wizard, layoff and group
 * screens, a timed setup roll, and the config, help and save screens; any other type goes to
 * UpdateGarageRace. Menu kinds call FrameMenu, which returns null until an item is chosen and
 * otherwise a pair of item code and count. Most of those kinds then end with
 * apdat_.RemoveAllMenuForms. A child form that needs an answer is kept in dialog_ and pushed, and
 * a later frame reads its result_ and clears the field. Results go back to the opener through
 * result_, which is set before Pop.
 */
namespace form
{
    using game;
    using bririlin.common;
    using bririlin.common.cfg;
    using bririlin.unity;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using java.lang;
    using java.util;
    using data;

    /// <summary>
    /// Implementing subform to MyFormBase
    /// </summary>
    public partial class SubForm : MyFormBase
    {
        // -------------------------------------------------------------
        // Methods
        // -------------------------------------------------------------

        /// <summary>
        /// Modify the refresh process.
        /// </summary>
        private bool UpdateMenus()
        {
            //-------------------------------------------------------
            // Menu
            if (type_ == 1 || type_ == 16)
            {
                // Left and right move the cursor over selectButtons_ and wrap at both ends. With
                // three buttons, moving right from index 2 gives (2 + 1) % 3 = 0.
                if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                {
                    select_ = (select_ + 1) % selectButtons_.Length;
                }
                else if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                {
                    // Length is added before the modulo so the value never goes negative. With
                    // three buttons, moving left from 0 gives (0 - 1 + 3) % 3 = 2.
                    select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
                }
                else if (
                    canvas_.CheckKeyPulse(main.Key.OK) ||
                    (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                    )
                {
                    // result_ holds the chosen button index. Forms in this method that push a
                    // child read that child's result_ after it closes, so result_ must be set
                    // before the Pop.
                    result_ = select_;
                    formMan_.Pop();
                    // Type 16 acts as a two-way prompt. Choosing button 0 also opens the site URL
                    // in a browser after the form has been popped.
                    if (type_ == 16)
                    {
                        if (result_ == 0)
                        {
                            Canvas.OpenBrowser(GameDefines.URL_SITE);
                        }
                    }
                }
                else if (
                    apdat_.IsPushSoftLabel(3)
                    )
                {
                    // Cancelling pops without writing result_, so the opener sees whatever value
                    // result_ already held.
                    formMan_.Pop();
                }
            }
            //-------------------------------------------------------
            // Main menu
            else if (type_ == 2)
            {
                // The dialog pushed on an earlier frame has closed. Its result is copied and
                // dialog_ is cleared so the result is handled only once. A result of -1 closes
                // every menu form at once.
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    dialog_ = null;
                    if (dialogResult == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                // menuResult[0] is the item code of the chosen row. menuResult[1] acts as a count:
                // several branches show a message dialog instead of acting when it is 0.
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    // Code 10 has no action of its own and falls through to the RemoveAllMenuForms
                    // return below.
                    if (result == 10)
                    {
                    }
                    else if (result == 15)
                    {
                        // Code 15 closes only this form with Pop, while most other codes clear all
                        // menu forms.
                        return Pop();
                    }
                    else if (result == 16)
                    {
                        // Branches that Push without returning fall through to the
                        // RemoveAllMenuForms return at the end of this block. Branches that return
                        // the Push result leave the menu open beneath the new form.
                        SubForm s = new SubForm(21);
                        Push(s);
                    }
                    else if (result == 12)
                    {
                        // The sub menu opens 62 units to the right of this menu, level with the
                        // selected row at 23 units per row. With select_ 2 it appears at y_ + 46.
                        return Push(new SubForm(6, x_ + 62, y_ + 23 * select_));
                    }
                    else if (result == 18)
                    {
                        // Code 18 starts race entry. An idx of 0 stops here with a message dialog.
                        if (idx == 0)
                        {
                            return Push(MakeDialog("開催予定のレースが\nありません"));
                        }
                        // This adds up entryCount_ over all entries. The garage checks below run
                        // only when no entry has any count.
                        int entryTotal = 0;
                        for (int i = 0; i < apdat_.entryData_.Length; i++)
                        {
                            entryTotal = entryTotal + apdat_.entryData_[i].entryCount_;
                        }

                        if (entryTotal == 0)
                        {
                            // c counts garage slots that are not null, and noC counts those whose
                            // state_ is 0. Null slots are skipped by both counters.
                            int c = 0;
                            int noC = 0;
                            for (int i = 0; i < apdat_.garage_.Length; i++)
                            {
                                if (apdat_.garage_[i] == null)
                                {
                                    continue;
                                }
                                if (apdat_.garage_[i].state_ == 0)
                                {
                                    noC++;
                                }
                                c++;
                            }
                            // With no cars at all, event 221 runs, the garage form opens and the
                            // menus close. With cars but none in state 0, event 222 runs and the
                            // menu stays open, because true is returned without
                            // RemoveAllMenuForms.
                            if (c == 0)
                            {
                                apdat_.ExecEvent(221, null, null);
                                SubForm s = new SubForm(TYPE_GARAGE);
                                Push(s);
                                return apdat_.RemoveAllMenuForms();
                            }
                            else if (noC == 0)
                            {
                                apdat_.ExecEvent(222, null, null);
                                return true;
                            }
                        }

                        // The BitUtil.Check of save int 6 with 1 decides the route. If it passes,
                        // the full entry sub menu opens, placed next to the selected row. If not,
                        // the code goes straight to the type 0 list or to program mode.
                        if (BitUtil.Check(apdat_.save_.ints[6], 1))
                        {
                            return Push(new SubForm(TYPE_ENTRY_MENU, x_ + 62, y_ + 23 * select_));
                        }
                        else
                        {
                            // When save int 23 is -1, form 39 receives the indexes of entries with
                            // state_ 1, appearWeeksWait_ 0 and type_ 0, in entryData_ order. The
                            // entry menu uses the same filter for type 0 below.
                            if (apdat_.save_.ints[23] == -1)
                            {
                                Vector v;
                                v = new Vector();
                                for (int i = 0; i < apdat_.entryData_.Length; i++)
                                {
                                    EntryData e = apdat_.entryData_[i];
                                    if (e.state_ == 1 && e.appearWeeksWait_ == 0 &&
                                        e.type_ == 0)
                                    {
                                        v.AddElement(new JInteger(i));
                                    }
                                }
                                SubForm s = new SubForm(39);
                                s.list1_ = apdat_.IntegerVectorToIntAry(v);
                                Push(s);
                            }
                            else
                            {
                                // Any other value of save int 23 skips the list and switches the
                                // room form to program mode.
                                apdat_.frmRoom_.ProgramMode();
                            }
                        }
                    }
                    else if (result == 11)
                    {
                        // Code 11 opens form 29 when idx is nonzero and shows a message dialog
                        // when it is 0.
                        if (idx == 0)
                        {
                            return Push(MakeDialog("研究出来る物がありません"));
                        }
                        else
                        {
                            SubForm s = new SubForm(29);
                            Push(s);
                        }
                    }
                    else if (result == 41)
                    {
                        // Code 41 opens the type 7 sub menu at the same offset as the other sub
                        // menus.
                        return Push(new SubForm(7, x_ + 62, y_ + 23 * select_));
                    }
                    else if (result == 19)
                    {
                        SubForm s = new SubForm(TYPE_GARAGE);
                        Push(s);
                    }
                    else if (result == 20)
                    {
                        return Push(new SubForm(TYPE_TALENT_MENU, x_ + 62,
                            y_ + 23 * select_));
                    }
                    else if (result == 0)
                    {
                        return Push(new SubForm(4, x_ + 62,
                            y_ + 23 * select_));
                    }
                    // This is the shared exit for every main-menu code that did not return
                    // earlier, including unknown codes.
                    return apdat_.RemoveAllMenuForms();
                }
                else
                {
                    // While no row is chosen, soft label 7 jumps straight to the save form. Type
                    // 11 below is the save screen.
                    if (apdat_.IsPushSoftLabel(7))
                    {
                        Push(new SubForm(11));
                        return apdat_.RemoveAllMenuForms();
                    }
                }
            }
            // ---------------------------
            // Rival menu
            else if (type_ == 5)
            {
                // The only dialog this menu pushes is the retire confirmation. A result of 0 ends
                // the race through Goal(true) and pops. Any other result clears dialog_ and the
                // menu continues.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        apdat_.frmRace_.Goal(true);
                        return Pop();
                    }
                    dialog_ = null;
                }
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    // Codes 2 and 3 open the config (type 9) and help (type 10) screens handled
                    // below.
                    if (result == 2)
                    {
                        Push(new SubForm(9));
                    }
                    else if (result == 3)
                    {
                        Push(new SubForm(10));
                    }
                    else if (result == MENU_RETIRE)
                    {
                        // The confirmation is kept in dialog_ so that the check at the top of this
                        // block can read its answer on a later frame.
                        dialog_ = MakeDialog("レースを棄権します", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    // This is the shared exit for the rival menu, reached after codes 2 and 3 and
                    // any unlisted code.
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // ---------------------------
            // Sub menu
            else if (type_ == 6)
            {
                // This sub menu has no dialog handling. Each code pushes its form and then falls
                // through to close the menus.
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    if (result == 17)
                    {
                        Push(new SubForm(26));
                    }
                    else if (result == 38)
                    {
                        // The member list is opened with arg1_ set to -1. The talent menu below
                        // opens the same form the same way, with arg2_ set as well.
                        SubForm sf = new SubForm(TYPE_MEMBERLIST);
                        sf.arg1_ = -1;
                        Push(sf);
                    }
                    else if (result == 31)
                    {
                        Push(new SubForm(TYPE_REPORT));
                    }
                    else if (result == 32)
                    {
                        Push(new SubForm(22));
                    }
                    // Every code chosen in this sub menu, listed or not, ends by closing all menu
                    // forms.
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // ---------------------------
            // Sub menu
            else if (type_ == 7)
            {
                // Codes 33 and 23 push forms 37 and 35. Every chosen code then closes the menus.
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    if (result == 33)
                    {
                        SubForm sf = new SubForm(37);
                        Push(sf);
                    }
                    else if (result == 23)
                    {
                        SubForm sf = new SubForm(35);
                        Push(sf);
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // ---------------------------
            // System menu
            else if (type_ == 4)
            {
                // Result 0 is the confirm answer. For dialog id 99 the site opens and the menu
                // continues. For any other dialog, such as the quit confirmation below, all forms
                // are removed. dialog_ is cleared on every path that does not return.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        if (dialog_.dialogId_ == 99)
                        {
                            dialog_ = null;
                            Canvas.OpenBrowser(GameDefines.URL_SITE);
                        }
                        else
                        {
                            return formMan_.RemoveAllForms();
                        }
                    }
                    dialog_ = null;
                }
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    // Codes 1, 2 and 3 open the save, config and help forms handled further down
                    // in this method.
                    if (result == 1)
                    {
                        Push(new SubForm(11));
                    }
                    else if (result == 2)
                    {
                        Push(new SubForm(9));
                    }
                    else if (result == 3)
                    {
                        Push(new SubForm(10));
                    }
                    else if (result == 4)
                    {
                        // A trial build shows a talk form instead of the ranking and returns
                        // without closing the menus.
                        if (Config.TRIAL_VERSION)
                        {
                            return Push(MakeTalkForm(0, "ハイスコアは正式版でご利用頂けます!!", (string)null));
                        }
                        // CALL_FORM is a static field, so it is set before the ranking form is
                        // created and pushed.
                        RankForm.CALL_FORM = 1;
                        Push(new RankForm());
                    }
                    else if (result == 5)
                    {
                        // When B_NeedCallSDKQuit is set, quitting goes through
                        // TalkingDataGA.DoSDKCallQuit and no confirmation dialog is shown.
                        if (GameDefines.B_NeedCallSDKQuit)
                        {
                            TalkingDataGA.DoSDKCallQuit();
                            return true;
                        }
                        dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    else if (result == 9)
                    {
                        // Code 9 replaces the current form with the title form and returns that
                        // call's result instead of closing the menus.
                        return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else
                {
                    // While no row is chosen, soft label 11 opens the site URL and leaves the menu
                    // open.
                    if (apdat_.IsPushSoftLabel(11))
                    {
                        Canvas.OpenBrowser(GameDefines.URL_SITE);
                        return true;
                    }
                }
            }
            // ---------------------------
            // Member menu
            else if (type_ == TYPE_MEMBER_MENU)
            {
                // Any answer from the layoff confirmation closes this form. Only answer 0 takes
                // the character out of their group, and only if they have one. It then records the
                // character in save int 8, runs event 124 and resets that group's room objects.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        int groupIdx = apdat_.characters_[value1_].GetGroup();
                        if (groupIdx != -1)
                        {
                            apdat_.groups_[groupIdx].Layoff(apdat_.characters_[value1_]);
                            // Save int 8 names the character for talk lines whose index field is
                            // -1, as the event text branch below shows.
                            apdat_.save_.ints[8] = value1_;
                            apdat_.ExecEvent(124, null, null);
                            apdat_.ResetRoomObjects(groupIdx);
                        }
                        // result_ is set to 0 only when the layoff was confirmed. A declined
                        // dialog pops with result_ unchanged.
                        result_ = 0;
                    }
                    return Pop();
                }
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    if (result == 28)
                    {
                        // LT fills the <0> marker in the message with the character's name.
                        dialog_ = MakeDialog(
                            LT("<0>さんを\n解雇します", apdat_.characters_[value1_].name_),
                            BUTTONSTR_HAI_IIE
                            );
                        return Push(dialog_);
                    }
                    else if (result == 29)
                    {
                        // Code 29 with idx 0 shows a message dialog and keeps the menu. Otherwise,
                        // like any other code, it only closes the menus.
                        if (idx == 0)
                        {
                            return Push(MakeDialog("配属先が他にありません"));
                        }
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // ---------------------------
            // Machine menu
            else if (type_ == TYPE_MACINE_MENU)
            {
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    // Code 22 refuses with a message when idx is 0. Otherwise it opens the new-car
                    // form (type 31 below) and hands over this form's garage_, which that form
                    // passes to StartDevelopCar.
                    if (result == 22)
                    {
                        if (idx == 0)
                        {
                            return Push(MakeDialog("ガレージに空きがありません"));
                        }

                        SubForm sf = new SubForm(31);
                        sf.garage_ = garage_;
                        // The menu closes under it (as for the garage): its stand is taken once
                        // development starts.
                        Push(sf);
                    }
                    else if (result == 26)
                    {
                        // Code 26 opens the garage form and then, like every code here, closes the
                        // menus.
                        SubForm s = new SubForm(TYPE_GARAGE);
                        Push(s);
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // ------------------------------
            // Talent check menu
            else if (type_ == TYPE_TALENT_MENU)
            {
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    if (result == 37)
                    {
                        if (idx == 0)
                        {
                            return Push(MakeDialog("訓練可能なﾄﾞﾗｲﾊﾞｰがいません"));
                        }
                        // The member form gets the driver_ index of each group that has one, in
                        // group order. Groups whose driver_ is -1 are left out.
                        SubForm sf = new SubForm(TYPE_MEMBER);
                        Vector l = new Vector();
                        for (int i = 0; i < apdat_.groups_.Length; i++)
                        {
                            if (apdat_.groups_[i].driver_ != -1)
                            {
                                l.AddElement(new JInteger(apdat_.groups_[i].driver_));
                            }
                        }
                        sf.list1_ = apdat_.IntegerVectorToIntAry(l);
                        Push(sf);
                    }
                    else if (result == 36)
                    {
                        if (idx == 0)
                        {
                            return Push(MakeDialog("ﾚﾍﾞﾙｱｯﾌﾟ可能なﾒｶﾆｯｸがいません"));
                        }
                        // Codes 36 and 28 both open the member list with arg1_ -1. arg2_ is 1 for
                        // code 36 and 2 for code 28, and idx 0 gives a message instead.
                        SubForm sf = new SubForm(TYPE_MEMBERLIST);
                        sf.arg1_ = -1;
                        sf.arg2_ = 1;
                        Push(sf);
                    }
                    else if (result == 25)
                    {
                        // The offer list opens with value1_ -1. The group screen below opens it
                        // with a real group index.
                        SubForm sf = new SubForm(TYPE_OFFERLIST);
                        sf.value1_ = -1;
                        Push(sf);
                    }
                    else if (result == 28)
                    {
                        if (idx == 0)
                        {
                            return Push(MakeDialog("１人も雇っていません"));
                        }
                        SubForm sf = new SubForm(TYPE_MEMBERLIST);
                        sf.arg1_ = -1;
                        sf.arg2_ = 2;
                        Push(sf);
                    }
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // ------------------------------
            // Entry menu
            else if (type_ == TYPE_ENTRY_MENU)
            {
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    // type stays -1 unless code 39 sets it to 1 or code 40 sets it to 0. Only then
                    // is an entry list built.
                    int type = -1;
                    if (result == 15)
                    {
                        apdat_.frmRoom_.ProgramMode();
                    }
                    else if (result == 16)
                    {
                        SubForm sf = new SubForm(21);
                        Push(sf);
                    }
                    else if (result == 39)
                    {
                        if (idx == 0)
                        {
                            return Push(MakeDialog("開催予定のグランプリが\nありません"));
                        }
                        type = 1;
                    }
                    else if (result == 40)
                    {
                        if (idx == 0)
                        {
                            return Push(MakeDialog("開催予定の草レースが\nありません"));
                        }
                        type = 0;
                    }
                    if (type != -1)
                    {

                        // Entries with state_ 1, appearWeeksWait_ 0 and a type_ equal to the
                        // chosen type are collected by index. Type 0 opens form 39 and type 1
                        // opens form 40.
                        Vector v;
                        v = new Vector();
                        for (int i = 0; i < apdat_.entryData_.Length; i++)
                        {
                            EntryData e = apdat_.entryData_[i];
                            if (e.state_ == 1 && e.appearWeeksWait_ == 0 &&
                                e.type_ == type)
                            {
                                v.AddElement(new JInteger(i));
                            }
                        }
                        SubForm s = null;
                        if (type == 0)
                        {
                            s = new SubForm(39);
                        }
                        else
                        {
                            s = new SubForm(40);
                        }
                        s.list1_ = apdat_.IntegerVectorToIntAry(v);
                        Push(s);
                    }
                    // This is the shared exit for the entry menu, reached after program mode, form
                    // 21, a race list or an unlisted code.
                    return apdat_.RemoveAllMenuForms();
                }
            }
            // ---------------------------
            // Paged view
            else if (type_ == 22)
            {
                // Only two pages exist, so both directions toggle between 0 and 1. Left and right
                // are tested separately, so if both repeat in the same frame the two toggles
                // cancel.
                if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                {
                    page_ = (page_ - 1 + 2) % 2;
                }
                if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                {
                    page_ = (page_ + 1 + 2) % 2;
                }
                if (
                    apdat_.IsPushSoftLabel(3)
                    )
                {
                    return Pop();
                }
            }
            // ---------------------------
            // Slot menu
            else if (type_ == 17)
            {
                // Answer 0 confirms and pops, leaving result_ at 1 or 2 as set when the dialog
                // opened. Any other answer clears dialog_ and the menu stays.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return Pop();
                    }
                    dialog_ = null;
                }
                int[] menuResult = FrameMenu();
                if (menuResult != null)
                {
                    int result = menuResult[0];
                    int idx = menuResult[1];
                    // Code 6 returns result 0 at once. Codes 7 and 8 set result_ to 1 or 2 and ask
                    // for confirmation first. Other codes do nothing, and this menu never calls
                    // RemoveAllMenuForms.
                    if (result == 6)
                    {
                        result_ = 0;
                        return Pop();
                    }
                    else if (result == 7)
                    {
                        result_ = 1;
                        dialog_ = MakeDialog("今のセーブデータに\n上書きされます", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    else if (result == 8)
                    {
                        result_ = 2;
                        dialog_ = MakeDialog("今のセーブデータは\n消えてしまいます", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                }
            }
            // ---------------------------
            // TAKE CARs
            else if (type_ == TYPE_TAKECARS)
            {
                // page_ indexes list1_ and wraps at both ends.
                if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                }
                else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                // OK returns the list1_ value under the cursor, not the page number. Soft label 3
                // pops with result_ untouched, and soft label 13 returns the marker -99.
                if (canvas_.CheckKeyPulse(main.Key.OK))
                {
                    result_ = list1_[page_];
                    return Pop();
                }
                else if (
                    apdat_.IsPushSoftLabel(3)
                    )
                {
                    return Pop();
                }
                else if (
                    apdat_.IsPushSoftLabel(13)
                    )
                {
                    result_ = -99;
                    return Pop();
                }
            }
            //-------------------------------------------------------
            // Event
            else if (type_ == 0)
            {
                // The text layout and sound entry 4 are framed every frame. OK either advances to
                // the next line, if the current line has finished showing, or flushes it so it
                // shows in full.
                Character human = apdat_.characters_[humanCharaIndex_];
                textLay_.Frame();
                apdat_.resCom_.seb[4].Frame();
                if (
                    canvas_.CheckKeyPulse(main.Key.OK) ||
                    (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                    )
                {
                    if (textLay_.IsEnd() == true)
                    {
                        // When the lines of the current record run out, the record named by
                        // nextIndex_ is loaded. A nextIndex_ of -1 ends the event.
                        textIdx_ = textIdx_ + 1;
                        if (textIdx_ < textAry_.Length)
                        {
                            textLay_.SetText(textAry_[textIdx_]);
                        }
                        else
                        {
                            if (nextIndex_ == -1)
                            {
                                return Pop();
                            }
                            string talk = main.AppData.talks_[nextIndex_];
                            if (talkArg_ != null)
                            {
                                talk = apdat_.Replace(talk, talkArg_);
                            }
                            // A talk record is split on tabs: field 0 is the character index,
                            // field 1 the next record index and the rest are lines. For example,
                            // "3\t-1\tA\tB" shows character 3 saying A and then B, and the event
                            // ends after that.
                            string[] fields = StringUtil.Split(talk, "\t");
                            int index = JInteger.ParseInt(fields[0]);
                            // An index of -1 takes the character from save int 8, and if that is
                            // also -1, character 0 is used.
                            if (index == -1)
                            {
                                index = apdat_.save_.ints[8];
                            }
                            if (index == -1)
                            {
                                index = 0;
                            }
                            human = apdat_.characters_[index];
                            humanCharaIndex_ = index;
                            nextIndex_ = JInteger.ParseInt(fields[1]);
                            // The line fields are copied out from index 2, so a record with n
                            // fields yields n - 2 lines.
                            textAry_ = new string[fields.Length - 2];
                            JSystem.Arraycopy(fields, 2, textAry_, 0, fields.Length - 2);
                            textIdx_ = 0;
                            textLay_.SetText(textAry_[textIdx_]);
                        }
                    }
                    else
                    {
                        textLay_.Flush();
                    }
                }
            }
            // ---------------------------
            // TAKE PARTs
            else if (type_ == TYPE_TAKEPARTS)
            {
                // Each page of qlist1_ keeps its own cursor in list3_. ScrollControl receives the
                // page's item count, 5 and the current cursor, and returns the new cursor.
                list3_[page_] = ScrollControl(qlist1_[page_].Length, 5,
                    list3_[page_]);
                // When the page changes, the current scrollValue_ is stored in list4_ under the
                // old page and the new page's value is restored. Each page therefore keeps its own
                // scroll offset.
                int op = page_;
                if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                }
                else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                if (page_ != op)
                {
                    list4_[op] = scrollValue_;
                    scrollValue_ = list4_[page_];
                }
                if (canvas_.CheckKeyPulse(main.Key.OK))
                {
                    // The result is the part value under the cursor on the current page. The
                    // cancel and -99 soft labels behave as in the car picker.
                    result_ = qlist1_[page_][list3_[page_]];
                    return Pop();
                }
                else if (
                    apdat_.IsPushSoftLabel(3)
                    )
                {
                    return Pop();
                }
                else if (
                    apdat_.IsPushSoftLabel(13)
                    )
                {
                    result_ = -99;
                    return Pop();
                }
            }
            // ******************************
            // * NEW CAR
            // ******************************
            else if (type_ == 31)
            {
                // dialog_ here is the group chooser pushed in mode 3, and its result_ is a group
                // index. Any result other than -1 charges the cost for the chosen car and drive,
                // then makes save int 8 that group's main talk character. It runs event 122,
                // starts development, runs event 198 the first time and returns 0. A result of -1
                // clears dialog_ and stays in mode 3.
                if (dialog_ != null)
                {
                    if (dialog_.result_ != -1)
                    {
                        CarData cd = apdat_.carData_[list1_[list3_[0]]];
                        DriveData dd = apdat_.driveData_[list2_[list3_[1]]];
                        int g = dialog_.result_;
                        int devCost = cd.GetStatus(dd.id_, 14);
                        apdat_.AddReport(1, 4, devCost);
                        apdat_.SubMoney(devCost);
                        apdat_.save_.ints[8] = apdat_.groups_[g].GetMainTalkChara();
                        apdat_.ExecEvent(122, null, null);
                        apdat_.StartDevelopCar(garage_, g, cd.id_, dd.id_);
                        if (apdat_.CheckAlreadyEvent(198) == false)
                        {
                            apdat_.ExecEvent(198, null, null);
                        }
                        result_ = 0;
                        return Pop();
                    }
                    else
                    {
                        dialog_ = null;
                    }
                }
                // mode_ moves the wizard forward: mode 0 plays the intro event, mode 1 picks the
                // car, mode 2 plays the next event, mode 3 picks the drive type and pushes the
                // group chooser. Modes 0 and 2 each last one frame.
                if (mode_ == 0)
                {
                    mode_ = mode_ + 1;
                    // Events 195 and 209 are first-time intros. 195 is used when only one car is
                    // offered and 209 when there are several. Once either has run, event 119 plays
                    // instead.
                    if (apdat_.CheckAlreadyEvent(195) == false &&
                        apdat_.CheckAlreadyEvent(209) == false)
                    {
                        if (list1_.Length == 1)
                        {
                            apdat_.ExecEvent(195, LT(apdat_.carData_[list1_[0]].name_), null);
                        }
                        else
                        {
                            apdat_.ExecEvent(209, null, null);
                        }
                    }
                    else
                    {
                        apdat_.ExecEvent(119, null, null);
                    }
                }
                else if (mode_ == 1)
                {
                    if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                    {
                        list3_[0] = (list3_[0] - 1 + list1_.Length) % list1_.Length;
                    }
                    else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                    {
                        list3_[0] = (list3_[0] + 1 + list1_.Length) % list1_.Length;
                    }
                    // The car choice is refused when save long 0 is below the car's base
                    // status_[14], the same value slot that SubMoney later deducts. The
                    // drive-specific cost is checked again in mode 3.
                    if (canvas_.CheckKeyPulse(main.Key.OK))
                    {
                        CarData cd = apdat_.carData_[list1_[list3_[0]]];
                        int devCost = cd.status_[14];
                        if (apdat_.save_.lngs[0] < devCost)
                        {
                            return Push(MakeDialog("お金が足りません"));
                        }
                        mode_ = mode_ + 1;
                    }
                    else if (
                        apdat_.IsPushSoftLabel(3)
                        )
                    {
                        return Pop();
                    }
                }
                // This is a separate if, not part of the chain above, so advancing from mode 1
                // runs mode 2 in the same frame.
                if (mode_ == 2)
                {
                    mode_ = mode_ + 1;
                    if (apdat_.CheckAlreadyEvent(196) == false)
                    {
                        apdat_.ExecEvent(196, null, null);
                    }
                    else
                    {
                        CarData cd = apdat_.carData_[list1_[list3_[0]]];
                        // After the first-time event 196, a car whose devcnt_ is 0 plays event 270
                        // with its name, and any other car plays event 120.
                        if (cd.devcnt_ == 0)
                        {
                            apdat_.ExecEvent(270, LT(cd.name_), null);
                        }
                        else
                        {
                            apdat_.ExecEvent(120, null, null);
                        }
                    }
                }
                else if (mode_ == 3)
                {
                    // list3_[1] cycles through list2_ the same way list3_[0] cycles through list1_
                    // in mode 1.
                    if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                    {
                        list3_[1] = (list3_[1] - 1 + list2_.Length) % list2_.Length;
                    }
                    else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                    {
                        list3_[1] = (list3_[1] + 1 + list2_.Length) % list2_.Length;
                    }
                    if (canvas_.CheckKeyPulse(main.Key.OK))
                    {
                        CarData cd = apdat_.carData_[list1_[list3_[0]]];
                        DriveData dd = apdat_.driveData_[list2_[list3_[1]]];
                        // The cost comes from GetStatus with the drive id, so the money check uses
                        // the price of this car and drive pair.
                        int devCost = cd.GetStatus(dd.id_, 14);
                        if (apdat_.save_.lngs[0] < devCost)
                        {
                            return Push(MakeDialog("お金が足りません"));
                        }
                        if (apdat_.CheckAlreadyEvent(197) == false)
                        {
                            apdat_.ExecEvent(197, null, null);
                        }
                        else
                        {
                            apdat_.ExecEvent(142,
                                LT(cd.name_)
                                , null);
                        }
                        // Event 271 plays once, with the name of group 0's main talk character. It
                        // is skipped while that group has none (index -1).
                        if (apdat_.CheckAlreadyEvent(271) == false)
                        {
                            int idx = apdat_.groups_[0].GetMainTalkChara();
                            if (idx != -1)
                            {
                                apdat_.ExecEvent(271,
                                    LT(apdat_.characters_[idx].name_)
                                    , null);

                            }
                        }
                        // The chosen car and drive ids travel in arg1_ and arg2_. Keeping the form
                        // in dialog_ is what lets the check at the top of this block complete the
                        // purchase.
                        dialog_ = new SubForm(TYPE_DEVCAR_GROUP);
                        dialog_.arg1_ = cd.id_;
                        dialog_.arg2_ = dd.id_;
                        return Push(dialog_);
                    }
                    else if (
                        apdat_.IsPushSoftLabel(3)
                        )
                    {
                        // Cancelling from mode 3 subtracts 2 and so returns to mode 1, the car
                        // choice, without replaying the mode 2 event at that point.
                        mode_ = mode_ - 2;
                    }
                }
            }
            //-------------------------------------------------------
            // Events
            else if (type_ == 8)
            {
                // Input waits until frame_ reaches 17, and frame_ is not advanced in this block.
                // The debug key jumps it to 17 at once.
                if (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                {
                    frame_ = 17;
                }
                if (frame_ >= 17)
                {
                    apdat_.resCom_.seb[4].Frame();
                    if (
                        canvas_.CheckKeyPulse(main.Key.OK) ||
                        (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                        )
                    {
                        // Each OK moves page_ to the next entry of eventIds_ and pops after the
                        // last one. If SetEvent throws, the exception is logged when Config.PRINT
                        // is on and the form pops.
                        page_ = page_ + 1;
                        if (page_ < eventIds_.Length)
                        {
                            try
                            {
                                SetEvent(page_);
                            }
                            catch (System.Exception e)
                            {
                                if (Config.PRINT)
                                {
                                    Log.Info(e);
                                }
                                return Pop();
                            }
                        }
                        else
                        {
                            return Pop();
                        }
                    }
                }
            }
            //-------------------------------------------------------
            // Layoff
            else if (type_ == TYPE_LAYOFF)
            {
                // A confirmed dialog with chara_ null lays off the character at page_ and removes
                // every entry with that index from list1_. page_ is then pulled back inside the
                // shorter list. For example, [4, 7, 9] at page 2 becomes [4, 7] at page 1, and an
                // empty list pops.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        if (chara_ == null)
                        {
                            int idx = list1_[page_];
                            Layoff(apdat_.characters_[idx]);
                            Vector v;
                            v = new Vector();
                            for (int i = 0; i < list1_.Length; i++)
                            {
                                if (list1_[i] != idx)
                                {
                                    v.AddElement(new JInteger(list1_[i]));
                                }
                            }
                            list1_ = apdat_.IntegerVectorToIntAry(v);
                            page_ = main.AppData.ClampMax(page_, list1_.Length - 1);
                            if (list1_.Length == 0)
                            {
                                return Pop();
                            }
                        }
                        else
                        {
                            // When chara_ is set, confirming does not lay anyone off here. It
                            // returns the chosen character index through result_.
                            result_ = list1_[page_];
                            return Pop();
                        }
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
                    // If the character is the only member of a busy group and arg1_ is 0, no
                    // dialog opens. Event 264 runs instead, with the name and a task text chosen
                    // by mecWork_, joined by a tab.
                    Character c = apdat_.characters_[list1_[page_]];
                    Group g = apdat_.groups_[c.GetGroup()];
                    if (g.GetMemberNum() == 1 && g.CheckWorkOccupy() &&
                        arg1_ == 0)
                    {
                        string todo = string.Empty;
                        // Only mecWork_ values 1, 2, 3, 5 and 6 have a task text. Any other value
                        // sends an empty task after the tab.
                        if (g.mecWork_ == 1)
                        {
                            todo = "マシンの開発";
                        }
                        else if (g.mecWork_ == 2)
                        {
                            todo = "パーツの組み込み";
                        }
                        else if (g.mecWork_ == 3)
                        {
                            todo = "研究";
                        }
                        else if (g.mecWork_ == 5)
                        {
                            todo = "車種の改良";
                        }
                        else if (g.mecWork_ == 6)
                        {
                            todo = "パーツの改良";
                        }
                        apdat_.ExecEvent(264, c.name_ + "\t" + todo, null);
                    }
                    else
                    {
                        dialog_ = MakeDialog(
                            LT("<0>さんを\n解雇しますか", c.name_),
                            BUTTONSTR_HAI_IIE,
                            1
                            );
                        return Push(dialog_);
                    }
                }
                else if (
                    apdat_.IsPushSoftLabel(3)
                    )
                {
                    return Pop();
                }
            }

            //-------------------------------------------------------
            // Take Window
            else if (type_ == TYPE_TAKEWINDOW)
            {
                // max is the number of start positions for a window of 7 rows. With 10 items, max
                // is 4 and scrollValue_ wraps over 0 to 3. With 7 or fewer items, max is 1 or
                // less, so a single row or no scrolling is possible.
                int max = ary1_.Size() - 7 + 1;
                if (max > 0)
                {
                    if (canvas_.CheckKeyRepeat(main.Key.UP))
                    {
                        scrollValue_ = (scrollValue_ - 1 + max) % max;
                    }
                    else if (canvas_.CheckKeyRepeat(main.Key.DOWN))
                    {
                        scrollValue_ = (scrollValue_ + 1) % max;
                    }
                }
                if (
                    apdat_.IsPushSoftLabel(3)
                    )
                {
                    return Pop();
                }
            }
            //-------------------------------------------------------
            // Group info
            else if (type_ == TYPE_GROUPINFO)
            {
                Group group = apdat_.groups_[value1_];
                if (dialog_ != null)
                {
                    // After the training form (41) or the repair form, answer 0 closes this
                    // screen. Any other returned form, such as the offer list, makes the member
                    // list be rebuilt, because it may have changed.
                    if (dialog_.type_ == 41)
                    {
                        if (dialog_.result_ == 0)
                        {
                            return Pop();
                        }
                    }
                    else if (dialog_.type_ == TYPE_REPAIR_CAR)
                    {
                        if (dialog_.result_ == 0)
                        {
                            return Pop();
                        }
                    }
                    else
                    {
                        // The rebuilt list is the driver index, or -1 for an empty driver seat,
                        // then every mechanic, then -2 if the group is below the mechanic maximum.
                        // For example, no driver, two mechanics and room for more gives [-1, m1,
                        // m2, -2].
                        Vector v = new Vector();
                        if (group.driver_ == -1)
                        {
                            v.AddElement(new JInteger(-1));
                        }
                        else
                        {
                            v.AddElement(new JInteger(group.driver_));
                        }
                        for (int i = 0; i < group.mechanic_.Size(); i++)
                        {
                            v.AddElement(group.mechanic_.ElementAt(i));
                        }
                        if (group.mechanic_.Size() < apdat_.GetMechanicMax())
                        {
                            v.AddElement(new JInteger(-2));
                        }
                        list1_ = apdat_.IntegerVectorToIntAry(v);
                        // Row 0 is the command row and rows 1 to Length map to list1_[row - 1].
                        // select_ is therefore clamped to list1_.Length.
                        select_ = main.AppData.ClampMax(select_, 1 + list1_.Length - 1);
                    }
                    dialog_ = null;
                }
                // slnum counts the command row plus one row per list entry. Up and down wrap over
                // all of them.
                int slnum = 1 + list1_.Length;
                bool dataChange = false;
                if (canvas_.CheckKeyRepeat(main.Key.UP))
                {
                    select_ = (select_ - 1 + slnum) % slnum;
                    dataChange = true;
                }
                else if (canvas_.CheckKeyRepeat(main.Key.DOWN))
                {
                    select_ = (select_ + 1 + slnum) % slnum;
                    dataChange = true;
                }
                // Here scrollValue_ marks the focus: 0 for the command row and 1 for a member row.
                // For example, select_ 3 sets it to 1 and points at list1_[2].
                if (dataChange)
                {
                    if (select_ == 0)
                    {
                        scrollValue_ = 0;
                    }
                    else
                    {
                        scrollValue_ = 1;
                    }
                }

                // On the command row, left and right toggle value3_ between 0 (driver training,
                // form 41) and 1 (repair). OK checks the matching preconditions and pushes that
                // form as dialog_.
                if (scrollValue_ == 0)
                {
                    if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                    {
                        value3_ = (value3_ - 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                    {
                        value3_ = (value3_ + 1 + 2) % 2;
                    }
                    if (canvas_.CheckKeyPulse(main.Key.OK))
                    {
                        if (value3_ == 0)
                        {
                            // ドライバーごと
                            if (group.driver_ == -1)
                            {
                                return Push(MakeDialog("訓練するドライバーがいません"));
                            }
                            dialog_ = new SubForm(41);
                            dialog_.value1_ = group.id_;
                            return Push(dialog_);
                        }
                        else if (value3_ == 1)
                        {
                            // 修理
                            if (group.GetMemberNum() == 0)
                            {
                                return Push(MakeDialog("所属している人がいません"));
                            }
                            if (apdat_.GetRepairCars() == 0)
                            {
                                return Push(MakeDialog("修理可能な車がありません"));
                            }
                            if (group.CheckWorkOccupy() == true)
                            {
                                return Push(MakeDialog("他の作業を行っています"));
                            }
                            dialog_ = new SubForm(TYPE_REPAIR_CAR);
                            dialog_.arg1_ = group.id_;
                            return Push(dialog_);
                        }
                    }
                    else if (
                        apdat_.IsPushSoftLabel(3)
                        )
                    {
                        return Pop();
                    }
                }
                else
                {
                    // On a member row, left and right cycle page_ over list2_.
                    if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                    {
                        page_ = (page_ - 1 + list2_.Length) % list2_.Length;
                    }
                    else if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                    {
                        page_ = (page_ + 1 + list2_.Length) % list2_.Length;
                    }
                    if (canvas_.CheckKeyPulse(main.Key.OK))
                    {
                        // The -1 and -2 rows are empty seats. They open the offer list for this
                        // group, with arg1_ 1 for the driver seat or 2 for a mechanic seat, and
                        // arg3_ 1.
                        int idx = select_ - 1;
                        int charaIdx = list1_[idx];
                        if (charaIdx == -1 || charaIdx == -2)
                        {
                            dialog_ = new SubForm(TYPE_OFFERLIST);
                            dialog_.value1_ = value1_;
                            if (charaIdx == -1)
                            {
                                dialog_.arg1_ = 1;
                            }
                            else
                            {
                                dialog_.arg1_ = 2;
                            }
                            dialog_.arg3_ = 1;
                            return Push(dialog_);
                        }
                        // A real member opens the member view over the group's non-negative
                        // indexes, starting on the chosen character. This screen pops right after
                        // the push.
                        Vector v = new Vector();
                        for (int i = 0; i < list1_.Length; i++)
                        {
                            if (list1_[i] >= 0)
                            {
                                v.AddElement(new JInteger(list1_[i]));
                            }
                        }
                        SubForm s = new SubForm(TYPE_MEMBER);
                        s.list1_ = apdat_.IntegerVectorToIntAry(v);
                        for (int i = 0; i < s.list1_.Length; i++)
                        {
                            if (s.list1_[i] == charaIdx)
                            {
                                s.page_ = i;
                            }
                        }
                        Push(s);
                        return Pop();
                    }
                    else if (
                        apdat_.IsPushSoftLabel(3)
                        )
                    {
                        return Pop();
                    }
                }
            }
            // ******************************
            // * SETUP
            // ******************************
            else if (type_ == TYPE_SETUP)
            {
                // frame_ counts frames within a page. A page advances once frame_ passes maxFrame,
                // which is 30 on page 0 and 25 on the others, and page 4 is the last. For example,
                // page 0 moves to page 1 on the frame where frame_ reaches 31.
                Character d = apdat_.characters_[human_.driver_];
                frame_++;
                int maxFrame = 25;
                if (page_ == 0)
                {
                    maxFrame = maxFrame + 5;
                }
                if (page_ < 4 && frame_ > maxFrame)
                {
                    page_ = page_ + 1;
                    frame_ = 0;
                }
                // When useAuraType_ is 4, list5_ is added to each rolled value and to both of its
                // bounds at page 0, frame 15. Activation resets to page 0, frame 13, so this
                // happens two frames after an activation.
                if (d.useAuraType_ == 4 &&
                    page_ == 0 && frame_ == 15)
                {
                    for (int i = 0; i < list1_.Length; i++)
                    {
                        list1_[i] = list1_[i] + list5_[i];
                        qlist1_[i][0] = qlist1_[i][0] + list5_[i];
                        qlist1_[i][1] = qlist1_[i][1] + list5_[i];
                    }
                }
                if (d.auraLevel_ != -1)
                {
                    // The aura can be used while auraLevel_ is not -1 and the display is before
                    // page 3 frame 10. Using it restarts the pages and rerolls the setup with new
                    // bounds.
                    if (page_ < 3 || (page_ == 3 && frame_ < 10))
                    {
                        if (
                            apdat_.IsPushSoftLabel(20, main.Key.OK)
                            )
                        {
                            page_ = 0;
                            frame_ = 13;
                            d.UseAura(4);
                            EntryData e = apdat_.entryData_[apdat_.save_.ints[25]];
                            Character c = apdat_.characters_[human_.driver_];
                            Car mh = human_.car_;
                            int forceParam = mh.GetStatus(9);
                            // The three slots take driver status indexes 0, 2 and 4. forceParam is
                            // car status 9, and raising it lifts the lower bound and shifts both
                            // bounds up.
                            int[] statusTbl = new int[] { 0, 2, 4 };
                            // Each slot gets a share of auraWait, and the percent shares come from
                            // the row for the aura level. For example, auraWait 40 at level 0
                            // gives 40, 22 and 10 in random slot order.
                            int auraWait = Character.AURAPARAM[c.useAuraLevel_][6];
                            int[][] waitParam = new int[][]{
                                new int[] { 100, 55, 25 },
                                new int[] { 100, 60, 30 },
                                new int[] { 100, 65, 35 },
                                new int[] { 100, 70, 40 }
                            };
                            int[] wv = new int[list1_.Length];
                            {
                                for (int i = 0; i < wv.Length; i++)
                                {
                                    int r = main.AppData.Random(wv.Length);
                                    // The draw is repeated until it lands on a slot still at 0, so
                                    // each share goes to a different slot.
                                    for (; wv[r] != 0; )
                                    {
                                        r = main.AppData.Random(wv.Length);
                                    }
                                    wv[r] = auraWait * waitParam[c.useAuraLevel_][i] / 100;
                                }
                            }
                            for (int i = 0; i < list1_.Length; i++)
                            {
                                // The status is halved and then compressed above 30 and again
                                // above 60. For example, status 200 gives 100, then 30 + 70 / 2 =
                                // 65, then 60 + 5 / 2 = 62.
                                int value = d.status_[statusTbl[i]] / 2;
                                if (value > 30)
                                {
                                    value = 30 + (value - 30) / 2;
                                }
                                if (value > 60)
                                {
                                    value = 60 + (value - 60) / 2;
                                }
                                // The lower bound is value × (80 + force) / 100 and the upper
                                // bound is value × 120 / 100. The lower bound is kept below the
                                // upper, and both are then raised by force / 3. Value 35 with
                                // force 10 gives 31 and 42, then 34 and 45. The span is always at
                                // least 1.
                                qlist1_[i][0] = (value * (80 + forceParam)) / 100;
                                qlist1_[i][1] = (value * 120) / 100;
                                if (qlist1_[i][0] >= qlist1_[i][1])
                                {
                                    qlist1_[i][0] = qlist1_[i][1] - 1;
                                }
                                qlist1_[i][0] += forceParam / 3;
                                qlist1_[i][1] += forceParam / 3;
                                list5_[i] = wv[i];
                            }
                            // The roll is repeated at most 100 times, and the last roll stands if
                            // no early exit comes. Each slot takes its lower bound plus a Random
                            // draw over its span.
                            for (int loop = 0; loop < 100; loop++)
                            {
                                for (int i = 0; i < list1_.Length; i++)
                                {
                                    list1_[i] = qlist1_[i][0] +
                                        main.AppData.Random(qlist1_[i][1] - qlist1_[i][0]);
                                }
                                // Each slot's score is its percent position within its range, and
                                // the average picks mode_: below 30 is 0, below 65 is 1, below 95
                                // is 2, otherwise 3. For example, 40 in the range 34 to 45 scores
                                // 6 × 100 / 11 = 54.
                                int maxSc = 0;
                                for (int i = 0; i < qlist1_.Length; i++)
                                {
                                    maxSc = maxSc +
                                        ((list1_[i] - qlist1_[i][0]) * 100 /
                                        (qlist1_[i][1] - qlist1_[i][0]));
                                }
                                maxSc = maxSc / qlist1_.Length;
                                if (maxSc < 30)
                                {
                                    mode_ = 0;
                                }
                                else if (maxSc < 65)
                                {
                                    mode_ = 1;
                                }
                                else if (maxSc < 95)
                                {
                                    mode_ = 2;
                                }
                                else
                                {
                                    mode_ = 3;
                                }
                                // Save int 35 counts consecutive mode-0 outcomes and resets on any
                                // better result. As in the first setup, a second bad outcome in a
                                // row is rolled again unless the driver is low on stamina.
                                if (mode_ == 0)
                                {
                                    apdat_.save_.ints[35]++;
                                }
                                else
                                {
                                    apdat_.save_.ints[35] = 0;
                                }
                                if (apdat_.save_.ints[35] <= 1 || c.stamina_ < 60)
                                {
                                    break;
                                }
                            }
                            // The car's drive bonuses are the rolled values plus the aura shares.
                            // The maximum rapid is then recalculated, and the preliminary result
                            // for circuit arg1_ and entry save int 25 is stored in result_.
                            mh.driveBonus_[0] = list1_[0] + list5_[0];
                            mh.driveBonus_[1] = list1_[1] + list5_[1];
                            mh.driveBonus_[2] = list1_[2] + list5_[2];
                            human_.baseMaxRapid_ = human_.GetMaxRapid(false);
                            result_ = apdat_.circuitData_[arg1_].GetPreliminary(e, 0, mh, true);
                            for (int i = 0; i < list4_.Length; i++)
                            {
                                list4_[i] = 0;
                            }
                        }
                    }
                }
                // The aura type is cleared at page 4, frame 20, which is also the earliest moment
                // the result can be confirmed.
                if (page_ == 4 && frame_ == 20)
                {
                    d.useAuraType_ = -1;
                }
                // Confirming keeps the best values seen, resets the corner speed and sets target
                // section 1 before the form closes.
                if (page_ == 4 && frame_ > 20 &&
                    apdat_.IsPushSoftLabel(20, main.Key.OK)
                    )
                {
                    for (int i = 0; i < list1_.Length; i++)
                    {
                        // Save ints from 42 onward keep the best value seen for each
                        // slot. A value is replaced only when the new one is higher.
                        if (apdat_.save_.ints[42 + i] < list1_[i])
                        {
                            apdat_.save_.ints[42 + i] = list1_[i];
                        }
                    }
                    human_.ResetCornerSpeed();
                    human_.SetTargetSection(1);
                    return Pop();
                }
                // Soft label 19 jumps straight to page 4 at frame 0, so confirming still has to
                // wait until frame 21.
                if (
                    apdat_.IsPushSoftLabel(19)
                    )
                {
                    page_ = 4;
                    frame_ = 0;
                }
            }
            // ******************************
            // * GET ITEM
            // ******************************
            else if (type_ == TYPE_GETITEM)
            {

                // This behaves like the event screen: input waits until frame_ reaches 17, which
                // the debug key forces, and then OK closes the form.
                if (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                {
                    frame_ = 17;
                }
                if (frame_ >= 17)
                {
                    apdat_.resCom_.seb[4].Frame();
                    if (
                        canvas_.CheckKeyPulse(main.Key.OK) ||
                        (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                        )
                    {
                        return Pop();
                    }
                }
            }
            //-------------------------------------------------------
            // Config
            else if (type_ == 9)
            {
                // frame_ loops over 0 to 19 as a blink counter. The cursor wraps over
                // CONFIG_NAMES. For languages other than ja-JP and en-US, the currency row is
                // skipped by stepping once more in the same direction.
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyRepeat(main.Key.UP))
                {
                    select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
                    if (Language.GetLanguageCode() != "ja-JP" &&
                        Language.GetLanguageCode() != "en-US")
                    {
                        if (select_ == CONFIG_CURRENCY)
                        {
                            select_--;
                        }
                    }
                }
                if (canvas_.CheckKeyRepeat(main.Key.DOWN))
                {
                    select_ = (select_ + 1) % CONFIG_NAMES.Length;
                    if (Language.GetLanguageCode() != "ja-JP" &&
                        Language.GetLanguageCode() != "en-US")
                    {
                        if (select_ == CONFIG_CURRENCY)
                        {
                            select_++;
                        }
                    }
                }

                // The stored value is converted to a position on screen. Reversed rows swap 0 and
                // 1, and on the orientation row a stored -1 shows as 0 and any other value shows
                // as 1.
                int t = GetTouchValue(CONFIG_VALUES[select_], 0);
                if (CONFIG_VALUE_REVERSE[select_])
                {
                    t = (t + 1) % 2;
                }
                if (select_ == CONFIG_ORIENTATION)
                {
                    if (t == -1)
                    {
                        t = 0;
                    }
                    else
                    {
                        t = 1;
                    }
                }
                int old = t;
                // The speed row can only be changed while system save int 11 is nonzero.
                if (select_ != CONFIG_SPEED || apdat_.sysSave_.ints[11] != 0)
                {
                    if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                    {
                        t = (t - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
                    }
                    if (canvas_.CheckKeyRepeat(main.Key.RIGHT))
                    {
                        t = (t + 1) % CONFIG_VALUE_MAX[select_];
                    }
                }

                // Only a changed value is written back, after undoing the conversion. Orientation
                // position 0 stores -1 and position 1 stores the current app orientation. For
                // example, a stored -1 shows as 0, and pressing right stores GetOrientation().
                if (old != t)
                {
                    if (CONFIG_VALUE_REVERSE[select_])
                    {
                        t = (t + 1) % 2;
                    }
                    if (select_ == CONFIG_ORIENTATION)
                    {
                        if (t == 0)
                        {
                            t = -1;
                        }
                        else
                        {
                            t = app_.GetOrientation();
                        }
                    }
                    SetTouchValue(CONFIG_VALUES[select_], t); //ここで↑の-1が入る
                }

                // Leaving the screen saves the system settings. A failure is only logged, when
                // Config.PRINT is on, and the form still closes.
                if (
                    apdat_.IsPushSoftLabel(3)
                    )
                {
                    try
                    {
                        apdat_.SaveSystem();
                    }
                    catch (System.Exception e)
                    {
                        if (Config.PRINT)
                        {
                            Log.Info(e);
                        }
                    }
                    return Pop();
                }
            }
            //-------------------------------------------------------
            // Help
            else if (type_ == 10)
            {
                // frame2_ wraps at int.MaxValue instead of overflowing. OK or right moves to the
                // next manual page and left to the previous one, both wrapping.
                frame_ = (frame_ + 1) % 20;
                frame2_ = (frame2_ + 1) % int.MaxValue;
                int oldPage = page_;
                if (canvas_.CheckKeyPulse(main.Key.OK) || canvas_.CheckKeyRepeat(main.Key.RIGHT))
                {
                    page_ = (page_ + 1) % apdat_.manualTexts_.Length;
                }
                if (canvas_.CheckKeyRepeat(main.Key.LEFT))
                {
                    page_ = (page_ - 1 + apdat_.manualTexts_.Length) %
                                        apdat_.manualTexts_.Length;
                }
                // When the page changes, the new text is flushed so it appears in full at once
                // instead of being typed out.
                if (oldPage != page_)
                {
                    textLay_.SetText(apdat_.manualTexts_[page_]);
                    textLay_.Flush();
                }
                if (
                    apdat_.IsPushSoftLabel(3, main.Key.OK)
                    )
                {
                    return Pop();
                }
            }
            //-------------------------------------------------------
            // Save
            else if (type_ == 11)
            {
                // Saving spans several frames: state 0 only moves to 1, state 1 saves once and
                // sets the message, and state 2 waits for soft label 3 or OK to close. The save
                // therefore runs on the second frame, not the first.
                if (saveState_ == 0)
                {
                    saveState_ = 1;
                }
                else if (saveState_ == 1)
                {
                    try
                    {
                        apdat_.SaveGame(false);
                        text_ = "ゲームセーブ完了";

                    }
                    catch (System.Exception e)
                    {
                        if (Config.PRINT)
                        {
                            Log.Info(e);
                        }
                        // The failure message includes saveLine_ through the <0> marker, followed
                        // by the exception text.
                        text_ = LT("セーブに失敗しました【<0>】", apdat_.saveLine_) + e;
                    }
                    saveState_ = 2;
                }
                else if (
                    saveState_ == 2 &&
                    apdat_.IsPushSoftLabel(3, main.Key.OK)
                    )
                {
                    return Pop();
                }
            }
            else
            {
                //[INFO] otherwise
                return UpdateGarageRace();
            }
            // Every branch that did not return earlier ends here and reports true with the form
            // still open.
            return true;
        }
    }
}

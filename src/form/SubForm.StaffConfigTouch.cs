/*
 * Hires and dismisses characters, draws the settings window, and reads and writes this form's
 * touch values. Employ and Layoff each write the character id to save slot 8. Each then runs the
 * character's own script or a fixed event, and finally calls ResetRoomObjects for the group
 * involved. DrawConfig registers touch areas whose type sits in the upper 16 bits and whose row or
 * value sits in the lower bits. GetTouchValue and SetTouchValue dispatch on that masked type and
 * fall back to the base class for any other type. SetTouchValue's 0x150000 case opens a web page
 * and starts a thread that runs OnClick to send a click report over HTTP.
 */
namespace form
{
    using data;
    using bririlin.unity.io;
    using bririlin.unity.surface;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using System;

    public partial class SubForm : MyFormBase
    {
        public void Employ(int group, Character chara)
        {
            // The sign of cost chooses the money path. A negative cost adds -cost through AddMoney
            // and reports with first argument 0. A zero or positive cost goes through SubMoney and
            // reports with first argument 1. In both paths Check(4) chooses 2 or 3 as the report's
            // second argument.
            int cost = chara.cost_;
            // Save slot 8 is written before the script or event below runs, and it stays set
            // afterwards.
            apdat_.save_.ints[8] = chara.id_;
            if (cost < 0)
            {
                apdat_.AddMoney(-cost);
                if (chara.Check(4))
                {
                    apdat_.AddReport(0, 2, -cost);
                }
                else
                {
                    apdat_.AddReport(0, 3, -cost);
                }
            }
            else
            {
                apdat_.SubMoney(cost);
                if (chara.Check(4))
                {
                    apdat_.AddReport(1, 2, cost);
                }
                else
                {
                    apdat_.AddReport(1, 3, cost);
                }
            }
            // The event is chosen in order. A non-empty employScript_ wins over everything else.
            // Otherwise Check(8) characters use the thresholds 300 and 600, so a negative cost
            // also lands on 0xb7. Other characters split at below 0, 1200 (0x4b0) and 2500
            // (0x9c4). For example, cost 1500 with no script and no flag 8 reaches event 0xb5.
            if (chara.employScript_.Length > 0)
            {
                apdat_.ExecuteScript(chara.employScript_, true, null, null, 0);
            }
            else if (chara.Check(8))
            {
                if (cost <= 300)
                {
                    apdat_.ExecEvent(0xb7, null, null);
                }
                else if (cost <= 600)
                {
                    apdat_.ExecEvent(0xb8, null, null);
                }
                else
                {
                    apdat_.ExecEvent(0xb9, null, null);
                }
            }
            else if (cost < 0)
            {
                apdat_.ExecEvent(0xb3, null, null);
            }
            else if (cost <= 0x4b0)
            {
                apdat_.ExecEvent(180, null, null);
            }
            else if (cost <= 0x9c4)
            {
                apdat_.ExecEvent(0xb5, null, null);
            }
            else
            {
                apdat_.ExecEvent(0xb6, null, null);
            }
            // The group change and the room reset come only after the money, the report and the
            // script or event.
            apdat_.groups_[group].Emproy(chara);
            apdat_.ResetRoomObjects(group);
        }

        private void DrawConfig(Graphics g)
        {
            int hiddenHeight = 0;
            // For languages other than ja-JP and en-US the currency row is skipped, so the window
            // is made 0x18 (24) px shorter, which is exactly one row step.
            if ((Language.GetLanguageCode() != "ja-JP") && (Language.GetLanguageCode() != "en-US"))
            {
                hiddenHeight = 0x18;
            }
            // English gets 45 px more window height than other languages (10 against -35).
            int langHeight = -35;
            if (Language.English())
            {
                langHeight = 10;
            }
            // Height is 210 + langHeight + 11 - hiddenHeight. For example, English text with the
            // currency row shown gives 210 + 10 + 11 - 0 = 231.
            int[] wnd = base.DrawWindow(g, 210, (210 + langHeight) + 11 - hiddenHeight, LT("設定"), 4, 4, 0x27, 80, WNDFLAG_BOX);
            // Labels start 10 px inside the box. Option values span from 65 px right of the label
            // to 15 px short of the box's right edge.
            int labelX = wnd[WNDRET_BOX_LEFT] + 10;
            int y = wnd[WNDRET_BOX_TOP] + 10;
            int valueLeft = labelX + 65;
            int valueRight = wnd[WNDRET_BOX_RIGHT] - 15;
            int row = 0;
            while (row < CONFIG_NAMES.Length)
            {
                // A skipped row subtracts 24 here, and the y += 0x18 at the loop's end adds it
                // back, so the next row takes the skipped row's place.
                if (((Language.GetLanguageCode() != "ja-JP") && (Language.GetLanguageCode() != "en-US")) && (row == CONFIG_CURRENCY))
                {
                    y -= 0x18;
                }
                else
                {
                    // Japanese highlight widths are 36 px by default, 54 px for the volume rows
                    // and 48 px for currency and orientation. Other languages always use a fixed
                    // 56 px.
                    int highlightW = 0x24;
                    if ((row == CONFIG_BGM) || (row == CONFIG_SE))
                    {
                        highlightW = 0x36;
                    }
                    else if ((row == CONFIG_CURRENCY) || (row == CONFIG_ORIENTATION))
                    {
                        highlightW = 0x30;
                    }
                    if (this.select_ == row)
                    {
                        g.SetColor(0x9f, 0xbd, 0xff);
                        if (MyFormBase.Jp())
                        {
                            g.FillRect((float)(labelX - 1), (float)(y - 1), (float)(highlightW + 2), 14f);
                        }
                        else
                        {
                            g.FillRect((float)(labelX - 1), (float)(y - 1), 56f, 14f);
                        }
                    }
                    int labelRight = labelX + 30;
                    // This touch spans from x = -120 to labelRight, is 24 px tall and centred on
                    // the row, and carries type 0x20000. SetTouchValue handles that type by
                    // storing into select_.
                    surface.GameView.AddTouch(g, 6, -120, y - 6, labelRight + 120, 0x18, 0x20000 | row);
                    g.SetColor(30, 30, 30);
                    g.DrawString(CONFIG_NAMES[row], (float)labelX, (float)y);
                    // GetTouchValue is called with the row's CONFIG_VALUES entry as the type.
                    // Reverse rows swap 0 and 1 through (value + 1) % 2, so a stored 0 is shown as
                    // option 1.
                    int value = this.GetTouchValue(CONFIG_VALUES[row], 0);
                    if (CONFIG_VALUE_REVERSE[row])
                    {
                        value = (value + 1) % 2;
                    }
                    if ((row == CONFIG_BGM) || (row == CONFIG_SE))
                    {
                        g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString((long) value, (float)(valueLeft - 12), (float)y, 4);
                        surface.GameView.AddTouch(g, 21, labelRight, y - 6, (valueLeft + 20) - labelRight, 0x18, 0x20000 | row, TouchOption.Create().ExtendValues(0x10010));
                        surface.GameView.AddTouch(g, 20, valueRight - 20, y - 6, 240, 0x18, 0x20000 | row, TouchOption.Create().ExtendValues(0x10012));
                        // Dragging along a track (valueRight - valueLeft - 50) px wide writes the
                        // volume directly to the row's value, and also selects the row.
                        surface.GameView.AddTouch(g, 19, valueLeft + 0x19, y - 6, ((valueRight - valueLeft) - 50), 0x18, CONFIG_VALUES[row], TouchOption.Drag(((g.GetOriginX() + valueLeft) + 0x19), g.GetOriginY(), ((valueRight - valueLeft) - 50), 0, 6, 0).Flag(4).ExtendValues(0x20000 | row));
                    }
                    else
                    {
                        int option = 0;
                        while (option < CONFIG_VALUE_NAMES[row].Length)
                        {
                            // The value span is split into cells by GetEvenlyDivisionArea. cell[0]
                            // and cell[1] are a cell's left and right edges, and the label and
                            // highlight are centred on their midpoint. The 54 px highlight starts
                            // at midpoint - 27, so it reaches to midpoint + 27.
                            int[] cell = this.apdat_.GetEvenlyDivisionArea(valueLeft, valueRight, 2, option, 2);
                            bool chosen = false;
                            // For orientation, a stored -1 marks option 0 as chosen and any other
                            // stored value marks option 1. For other rows, option i is chosen when
                            // the value equals i.
                            if (row == CONFIG_ORIENTATION)
                            {
                                if ((option == 0) && (value == -1))
                                {
                                    chosen = true;
                                }
                                if ((option == 1) && (value != -1))
                                {
                                    chosen = true;
                                }
                            }
                            else if (value == option)
                            {
                                chosen = true;
                            }
                            if (chosen)
                            {
                                g.SetColor(0x9f, 0xbd, 0xff);
                                g.FillRect((float)(((cell[0] + ((cell[1] - cell[0]) / 2)) - 0x1a) - 1), (float)(y - 1), 54f, 14f);
                            }
                            g.SetColor(30, 30, 30);
                            // Speed option 0 is greyed out while sysSave_.ints[11] is 0. The same
                            // condition further down skips its touch, so that option cannot be
                            // picked.
                            if (((row == CONFIG_SPEED) && (option == 0)) && (this.apdat_.sysSave_.ints[11] == 0))
                            {
                                g.SetColor(0x80, 0x80, 0x80);
                            }
                            // In the AdMob trial build, orientation option 0 is only greyed out.
                            // It still gets a touch area below.
                            if (((row == CONFIG_ORIENTATION) && (option == 0)) && (GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION))
                            {
                                g.SetColor(0x80, 0x80, 0x80);
                            }
                            g.DrawString(CONFIG_VALUE_NAMES[row][option], (float)(cell[0] + ((cell[1] - cell[0]) / 2)), (float)y, 2);
                            if ((row != CONFIG_SPEED) || (option != 0) || (this.apdat_.sysSave_.ints[11] != 0))
                            {
                                int storedValue;
                                // The stored value is the inverse of how the value was read above.
                                // Orientation option 0 stores -1 and option 1 stores the current
                                // app_.GetOrientation(). Other rows store the option index,
                                // swapped again for reverse rows, so tapping option i reads back
                                // as option i.
                                if (row == CONFIG_ORIENTATION)
                                {
                                    if (option == 0)
                                    {
                                        storedValue = -1;
                                    }
                                    else
                                    {
                                        storedValue = app_.GetOrientation();
                                    }
                                }
                                else
                                {
                                    storedValue = option;
                                    if (CONFIG_VALUE_REVERSE[row])
                                    {
                                        storedValue = (storedValue + 1) % 2;
                                    }
                                }
                                // The first option's touch starts at labelRight, so it also covers
                                // the gap after the label. Later options start 2 px left of their
                                // cell.
                                if (option == 0)
                                {
                                    surface.GameView.AddTouch(g, 6, labelRight, y - 6, ((cell[1] + 2) - labelRight), 0x18, this.Tv(CONFIG_VALUES[row], storedValue), TouchOption.Create().ExtendValues(0x20000 | row));
                                }
                                else
                                {
                                    surface.GameView.AddTouch(g, 6, cell[0] - 2, y - 6, 240, 0x18, this.Tv(CONFIG_VALUES[row], storedValue), TouchOption.Create().ExtendValues(0x20000 | row));
                                }
                            }
                            option++;
                        }
                        // Arrows are drawn on both sides of the values. Their offset of
                        // (loopCounter_ % 20) / 5 steps through 0 to 3 px away from the values and
                        // repeats every 20 counts of loopCounter_.
                        base.apdat_.resCom_.DrawSeb(g, (float) ((valueLeft - 7) - ((loopCounter_ % 20) / 5)), (float) (y + 4), 5, 3);
                        base.apdat_.resCom_.DrawSeb(g, (float) (valueRight + ((loopCounter_ % 20) / 5)), (float) (y + 4), 5, 1);
                    }
                }
                row++;
                y += 0x18;
            }
            // The help text below depends on select_. At most one branch runs, and a row missing
            // from this chain, or a select_ that matches no row, shows no text.
            y = GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
            if (this.select_ == CONFIG_QUALITY)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("速度優先にすると一部の演出や", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) y, 0x11);
                g.DrawString("表示が削除されます", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) (y + 0x12), 0x11);
            }
            else if (this.select_ == CONFIG_SPEED)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("ゲームの動作速度を変更します", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) y, 0x11);
                g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) (y + 0x12));
            }
            else if ((this.select_ == CONFIG_BGM) || (this.select_ == CONFIG_SE))
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("ゲーム中のボリュームを", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) y, 0x11);
                g.DrawString("設定します", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) (y + 0x12), 0x11);
            }
            else if (this.select_ == CONFIG_CURRENCY)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("お金の表記を変更できます", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) y, 0x11);
                g.DrawString("\\100 = $1というレートです", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) (y + 0x12), 0x11);
            }
            else if (this.select_ == CONFIG_ORIENTATION)
            {
                // The trial build with AdMob enabled shows a red notice in Japanese or English,
                // chosen by En(), instead of the usual orientation help.
                if (GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION)
                {
                    g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                    g.DrawString(!MyFormBase.En() ? "横画面モードは" : "Landscape mode available", (float)(wnd[WNDRET_BOX_LEFT] + 15), (float)y, 0x11);
                    g.DrawString(!MyFormBase.En() ? "正式版でご利用頂けます!!" : "in the Full Version!", (float)(wnd[WNDRET_BOX_LEFT] + 15), (float)(y + 0x12), 0x11);
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("本体の向きに合わせて", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) y, 0x11);
                    g.DrawString("画面を回転するか設定します", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) (y + 0x12), 0x11);
                }
            }
            else if (this.select_ == CONFIG_CHANGE_SPEED)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("レース中の速度表記を", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) y, 0x11);
                g.DrawString("mph、km/hに変更します", (float) (wnd[WNDRET_BOX_LEFT] + 15), (float) (y + 0x12), 0x11);
            }
        }

        public void Layoff(Character chara)
        {
            // A group of -1 makes the whole call do nothing: no layoff, no save write, no script
            // or event, and no room reset.
            int group = chara.GetGroup();
            if (group != -1)
            {
                // Unlike Employ, the group is changed first, before save slot 8 is written and
                // before the script or event runs.
                base.apdat_.groups_[group].Layoff(chara);
                base.apdat_.save_.ints[8] = chara.id_;
                if (chara.layoffScript_.Length > 0)
                {
                    base.apdat_.ExecuteScript(chara.layoffScript_, true, null, null, 0);
                }
                else
                {
                    // Characters without a layoff script fall back to the fixed event 0x7c.
                    base.apdat_.ExecEvent(0x7c, null, null);
                }
                base.apdat_.ResetRoomObjects(group);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override int GetTouchValue(int type, int index)
        {
            // Only the upper 16 bits are kept for dispatch, so a touch type such as 0x20003 is
            // handled as 0x20000. The index is used only by the base class.
            type = (int) (type & 0xffff0000L);
            switch (type)
            {
                case 0x20000:
                    return this.select_;

                case 0x40000:
                    return this.scrollValue_;

                case 0xc0000:
                    return this.list1_[0];

                case 0xd0000:
                    return this.list1_[1];

                case 0xe0000:
                    return this.value3_;

                // The value returned is the entry of list3_ for the current page_.
                case 0x110000:
                    return this.list3_[this.page_];
            }
            return base.GetTouchValue(type, index);
        }

        /// <summary>
        /// The click report, on its own thread. isClick was read on the main thread.
        /// </summary>
        private void OnClick(int isClick)
        {
            try
            {
                // Builds the report query from the channel id, game id, player id, a button id
                // that is always 0, and isClick. Any exception is logged as a warning and not
                // rethrown, so the thread simply ends.
                string channelParam = "&channel=" + ThirdPartyPlatform.ChannelId;
                string pidParam = "&pid=" + GameDefines.GAME_ID;
                string roleIdParam = "&roleid=" + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                string buttonIdParam = "&buttonid=" + 0;
                string isClickParam = "&isclick=" + isClick;
                Http.Connect(cfg.MyConfig.URL_SITECLICK + pidParam + channelParam + roleIdParam + buttonIdParam + isClickParam, null, false);
            }
            catch (System.Exception exception)
            {
                UnityEngine.Debug.LogWarning(new object[] { exception });
            }
        }

        public override void SetTouchValue(int type, int value)
        {
            // Dispatch uses the same upper-16-bit mask as GetTouchValue, so both methods agree on
            // which field each type maps to.
            type = (int) (type & 0xffff0000L);
            switch (type)
            {
                case 0x20000:
                {
                    this.select_ = value;
                    // In member and offer lists whose first entry is -10 or lower, with at least
                    // two entries, row 0 cannot be selected. Selection moves to row 1, and if
                    // ScrollUpdate then leaves scrollValue_ at 1, it is reset to 0.
                    if ((this.type_ == TYPE_MEMBERLIST) || (this.type_ == TYPE_OFFERLIST))
                    {
                        if (((1 < this.list1_.Length) && (this.list1_[0] <= -10)) && (this.select_ == 0))
                        {
                            this.select_ = 1;
                            this.ScrollUpdate(this.list1_.Length, 7);
                            if ((this.scrollValue_ == 1) && (this.select_ == 1))
                            {
                                this.scrollValue_ = 0;
                            }
                        }
                    }
                    break;
                }
                case 0x40000:
                    this.scrollValue_ = value;
                    break;

                case 0xc0000:
                    // Form type 20 packs two bytes: the high byte goes to list1_[0] and the low
                    // byte to list1_[1]. For example, 0x0305 gives 3 and 5. This case returns at
                    // once instead of breaking.
                    if (this.type_ == 20)
                    {
                        this.list1_[0] = (value & 0xff00) >> 8;
                        this.list1_[1] = value & 0xff;
                        return;
                    }
                    this.list1_[0] = value;
                    break;

                case 0xd0000:
                    this.list1_[1] = value;
                    break;

                case 0xe0000:
                    this.value3_ = value;
                    break;

                case 0xf0000:
                {
                    // Here the high byte is the index into list1_ and the low byte is the value
                    // stored there. For example, 0x0207 sets list1_[2] to 7.
                    int listIndex = (value & 0xff00) >> 8;
                    int listValue = value & 0xff;
                    this.list1_[listIndex] = listValue;
                    break;
                }
                case 0x110000:
                    // The raw value is stored first. For form types 32 and TYPE_TAKEPARTS it is
                    // then passed through ScrollControl with the page's qlist1_ length and 5, and
                    // for type 0x23 with 6.
                    this.list3_[this.page_] = value;
                    if (this.type_ == 32)
                    {
                        this.list3_[this.page_] = this.ScrollControl(this.qlist1_[this.page_].Length, 5, this.list3_[this.page_]);
                        break;
                    }
                    if (this.type_ == TYPE_TAKEPARTS)
                    {
                        this.list3_[this.page_] = this.ScrollControl(this.qlist1_[this.page_].Length, 5, this.list3_[this.page_]);
                        break;
                    }
                    if (this.type_ == 0x23)
                    {
                        this.list3_[this.page_] = this.ScrollControl(this.qlist1_[this.page_].Length, 6, this.list3_[this.page_]);
                    }
                    break;

                case 0x140000:
                {
                    main.Main.QRCode = true;
                    GameDefines.canclickbutton = true;
                    // A non-zero orientation is saved to GameDefines.nowScreen before orientation
                    // 0 is forced. An orientation that is already 0 leaves nowScreen unchanged.
                    if (app_.GetOrientation() != 0)
                    {
                        GameDefines.nowScreen = app_.GetOrientation();
                        app_.SetOrientation(0);
                    }
                    break;
                }
                case 0x150000:
                {
                    // isclick is 0 on the first report on this device, and 1 from then on, once the
                    // PlayerPrefs key exists. PlayerPrefs answers on the main thread only, so it is
                    // read here.
                    int isClick;
                    if (UnityEngine.PlayerPrefs.HasKey("isclick"))
                    {
                        isClick = 1;
                    }
                    else
                    {
                        UnityEngine.PlayerPrefs.SetInt("isclick", 1);
                        isClick = 0;
                    }
                    // The new thread captures the local isClick, which is not changed after this
                    // point. OpenURL runs right away on this thread and does not wait for the
                    // report to finish.
                    java.lang.JThread thread = new java.lang.JThread(new System.Threading.ThreadStart(delegate { this.OnClick(isClick); }));
                    thread.Start();
                    UnityEngine.Application.OpenURL(GameDefines.ButtonsURL_SeltSite);
                    break;
                }
                default:
                    // Unknown types reach the base class with the masked type, not the original
                    // value passed in.
                    base.SetTouchValue(type, value);
                    break;
            }
        }
    }
}

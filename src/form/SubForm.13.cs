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
        /// <summary>
        /// Charges or credits the cost, writes one report, runs either the character's employ
        /// script or a banded event, then adds the character to the group. A negative cost_ credits
        /// money instead of charging it.
        /// </summary>
        public void Employ(int group, Character chara)
        {
            int pt = chara.cost_;
            // Set before any script or event runs, so slot 8 holds this character's id while they
            // execute.
            apdat_.save_.ints[8] = chara.id_;
            if (pt < 0)
            {
                apdat_.AddMoney(-pt);
                if (chara.Check(4))
                {
                    apdat_.AddReport(0, 2, -pt);
                }
                else
                {
                    apdat_.AddReport(0, 3, -pt);
                }
            }
            else
            {
                apdat_.SubMoney(pt);
                if (chara.Check(4))
                {
                    apdat_.AddReport(1, 2, pt);
                }
                else
                {
                    apdat_.AddReport(1, 3, pt);
                }
            }
            // A non-empty employ script replaces the banded events entirely.
            if (chara.employScript_.Length > 0)
            {
                apdat_.ExecuteScript(chara.employScript_, true, null, null, 0);
            }
            else if (chara.Check(8))
            {
                // With flag 8 the bands are cost ≤ 300, ≤ 600 and above. These are checked before
                // the negative case, so a negative cost here falls into the first band.
                if (pt <= 300)
                {
                    apdat_.ExecEvent(0xb7, null, null);
                }
                else if (pt <= 600)
                {
                    apdat_.ExecEvent(0xb8, null, null);
                }
                else
                {
                    apdat_.ExecEvent(0xb9, null, null);
                }
            }
            else if (pt < 0)
            {
                apdat_.ExecEvent(0xb3, null, null);
            }
            else if (pt <= 0x4b0)
            {
                apdat_.ExecEvent(180, null, null);
            }
            else if (pt <= 0x9c4)
            {
                apdat_.ExecEvent(0xb5, null, null);
            }
            else
            {
                apdat_.ExecEvent(0xb6, null, null);
            }
            // Group membership changes only after the script or event has run, and room objects
            // are rebuilt from the new membership.
            apdat_.groups_[group].Emproy(chara);
            apdat_.ResetRoomObjects(group);
        }

        private void DrawConfig(Graphics g)
        {
            int num = 0;
            // Outside ja-JP and en-US the currency row is hidden, so the window is made 24 px
            // shorter.
            if ((Language.GetLanguageCode() != "ja-JP") && (Language.GetLanguageCode() != "en-US"))
            {
                num = 0x18;
            }
            int num2 = -35;
            if (Language.English())
            {
                num2 = 10;
            }
            // Height is 210 + num2 + 11 - num. For example, English text with the currency row
            // shown gives 210 + 10 + 11 - 0 = 231.
            int[] numArray = base.DrawWindow(g, 210, (210 + num2) + 11 - num, LT("設定"), 4, 4, 0x27, 80, WNDFLAG_BOX);
            int num3 = numArray[WNDRET_BOX_LEFT] + 10;
            int num4 = numArray[WNDRET_BOX_TOP] + 10;
            int num5 = num3 + 65;
            int num6 = numArray[WNDRET_BOX_RIGHT] - 15;
            int num7 = 0;
            while (num7 < CONFIG_NAMES.Length)
            {
                // The skipped currency row subtracts 24 here, and the loop end adds 24 back, so
                // the next row takes its place without a gap.
                if (((Language.GetLanguageCode() != "ja-JP") && (Language.GetLanguageCode() != "en-US")) && (num7 == CONFIG_CURRENCY))
                {
                    num4 -= 0x18;
                }
                else
                {
                    // Width of the selection highlight in Japanese: 36, 54 for the volume rows and
                    // 48 for currency and orientation. Other languages always use 56.
                    int num8 = 0x24;
                    if ((num7 == CONFIG_BGM) || (num7 == CONFIG_SE))
                    {
                        num8 = 0x36;
                    }
                    else if ((num7 == CONFIG_CURRENCY) || (num7 == CONFIG_ORIENTATION))
                    {
                        num8 = 0x30;
                    }
                    if (this.select_ == num7)
                    {
                        g.SetColor(0x9f, 0xbd, 0xff);
                        if (MyFormBase.Jp())
                        {
                            g.FillRect((float)(num3 - 1), (float)(num4 - 1), (float)(num8 + 2), 14f);
                        }
                        else
                        {
                            g.FillRect((float)(num3 - 1), (float)(num4 - 1), 56f, 14f);
                        }
                    }
                    int num9 = num3 + 30;
                    // A touch on the row label selects the row. The low 16 bits carry the row
                    // index, which GetTouchValue and SetTouchValue mask off.
                    surface.GameView.AddTouch(g, 6, -120, num4 - 6, num9 + 120, 0x18, 0x20000 | num7);
                    g.SetColor(30, 30, 30);
                    g.DrawString(CONFIG_NAMES[num7], (float)num3, (float)num4);
                    int num10 = this.GetTouchValue(CONFIG_VALUES[num7], 0);
                    // For reversed rows, (v + 1) % 2 swaps 0 and 1, so the stored value and the
                    // shown option are in opposite order.
                    if (CONFIG_VALUE_REVERSE[num7])
                    {
                        num10 = (num10 + 1) % 2;
                    }
                    if ((num7 == CONFIG_BGM) || (num7 == CONFIG_SE))
                    {
                        g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString((long) num10, (float)(num5 - 12), (float)num4, 4);
                        surface.GameView.AddTouch(g, 21, num9, num4 - 6, (num5 + 20) - num9, 0x18, 0x20000 | num7, TouchOption.Create().ExtendValues(0x10010));
                        surface.GameView.AddTouch(g, 20, num6 - 20, num4 - 6, 240, 0x18, 0x20000 | num7, TouchOption.Create().ExtendValues(0x10012));
                        // Dragging along a track that is (num6 - num5 - 50) px wide writes the
                        // volume directly to the row's value, and also selects the row.
                        surface.GameView.AddTouch(g, 19, num5 + 0x19, num4 - 6, ((num6 - num5) - 50), 0x18, CONFIG_VALUES[num7], TouchOption.Drag(((g.GetOriginX() + num5) + 0x19), g.GetOriginY(), ((num6 - num5) - 50), 0, 6, 0).Flag(4).ExtendValues(0x20000 | num7));
                    }
                    else
                    {
                        int num11 = 0;
                        while (num11 < CONFIG_VALUE_NAMES[num7].Length)
                        {
                            // The result is used as [left, right] of this option's cell. The
                            // centre is left + (right - left) / 2, and the 54 px highlight starts
                            // 27 px before it.
                            int[] numArray2 = this.apdat_.GetEvenlyDivisionArea(num5, num6, 2, num11, 2);
                            bool flag = false;
                            // Orientation has two options: option 0 is shown as chosen when the
                            // value is -1, and option 1 for any other value.
                            if (num7 == CONFIG_ORIENTATION)
                            {
                                if ((num11 == 0) && (num10 == -1))
                                {
                                    flag = true;
                                }
                                if ((num11 == 1) && (num10 != -1))
                                {
                                    flag = true;
                                }
                            }
                            else if (num10 == num11)
                            {
                                flag = true;
                            }
                            if (flag)
                            {
                                g.SetColor(0x9f, 0xbd, 0xff);
                                g.FillRect((float)(((numArray2[0] + ((numArray2[1] - numArray2[0]) / 2)) - 0x1a) - 1), (float)(num4 - 1), 54f, 14f);
                            }
                            g.SetColor(30, 30, 30);
                            // When sysSave_ int 11 is 0, option 0 of the speed row is greyed and
                            // gets no touch area below.
                            if (((num7 == CONFIG_SPEED) && (num11 == 0)) && (this.apdat_.sysSave_.ints[11] == 0))
                            {
                                g.SetColor(0x80, 0x80, 0x80);
                            }
                            // In this case option 0 is greyed, but it still gets a touch area.
                            if (((num7 == CONFIG_ORIENTATION) && (num11 == 0)) && (GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION))
                            {
                                g.SetColor(0x80, 0x80, 0x80);
                            }
                            g.DrawString(CONFIG_VALUE_NAMES[num7][num11], (float)(numArray2[0] + ((numArray2[1] - numArray2[0]) / 2)), (float)num4, 2);
                            if ((num7 != CONFIG_SPEED) || (num11 != 0) || (this.apdat_.sysSave_.ints[11] != 0))
                            {
                                int num12;
                                if (num7 == CONFIG_ORIENTATION)
                                {
                                    if (num11 == 0)
                                    {
                                        num12 = -1;
                                    }
                                    else
                                    {
                                        // Choosing option 1 stores whatever orientation the app
                                        // currently reports, not a fixed value.
                                        num12 = app_.GetOrientation();
                                    }
                                }
                                else
                                {
                                    num12 = num11;
                                    if (CONFIG_VALUE_REVERSE[num7])
                                    {
                                        num12 = (num12 + 1) % 2;
                                    }
                                }
                                // The first option's touch starts at num9, so it also covers the
                                // gap after the label. Later options start 2 px left of their
                                // cell.
                                if (num11 == 0)
                                {
                                    surface.GameView.AddTouch(g, 6, num9, num4 - 6, ((numArray2[1] + 2) - num9), 0x18, this.Tv(CONFIG_VALUES[num7], num12), TouchOption.Create().ExtendValues(0x20000 | num7));
                                }
                                else
                                {
                                    surface.GameView.AddTouch(g, 6, numArray2[0] - 2, num4 - 6, 240, 0x18, this.Tv(CONFIG_VALUES[num7], num12), TouchOption.Create().ExtendValues(0x20000 | num7));
                                }
                            }
                            num11++;
                        }
                        // loopCounter_ % 20 / 5 cycles 0 to 3, nudging both arrows outward by up
                        // to 3 px.
                        base.apdat_.resCom_.DrawSeb(g, (float) ((num5 - 7) - ((loopCounter_ % 20) / 5)), (float) (num4 + 4), 5, 3);
                        base.apdat_.resCom_.DrawSeb(g, (float) (num6 + ((loopCounter_ % 20) / 5)), (float) (num4 + 4), 5, 1);
                    }
                }
                num7++;
                num4 += 0x18;
            }
            // The help text under the box follows the selected row only. Rows without a branch
            // here show none.
            num4 = GetBoxFooterY(numArray[WNDRET_BOX_BOTTOM]);
            if (this.select_ == CONFIG_QUALITY)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("速度優先にすると一部の演出や", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) num4, 0x11);
                g.DrawString("表示が削除されます", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) (num4 + 0x12), 0x11);
            }
            else if (this.select_ == CONFIG_SPEED)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("ゲームの動作速度を変更します", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) num4, 0x11);
                g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) (num4 + 0x12));
            }
            else if ((this.select_ == CONFIG_BGM) || (this.select_ == CONFIG_SE))
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("ゲーム中のボリュームを", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) num4, 0x11);
                g.DrawString("設定します", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) (num4 + 0x12), 0x11);
            }
            else if (this.select_ == CONFIG_CURRENCY)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("お金の表記を変更できます", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) num4, 0x11);
                g.DrawString("\\100 = $1というレートです", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) (num4 + 0x12), 0x11);
            }
            else if (this.select_ == CONFIG_ORIENTATION)
            {
                if (GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION)
                {
                    g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
                    g.DrawString(!MyFormBase.En() ? "横画面モードは" : "Landscape mode available", (float)(numArray[WNDRET_BOX_LEFT] + 15), (float)num4, 0x11);
                    g.DrawString(!MyFormBase.En() ? "正式版でご利用頂けます!!" : "in the Full Version!", (float)(numArray[WNDRET_BOX_LEFT] + 15), (float)(num4 + 0x12), 0x11);
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("本体の向きに合わせて", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) num4, 0x11);
                    g.DrawString("画面を回転するか設定します", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) (num4 + 0x12), 0x11);
                }
            }
            else if (this.select_ == CONFIG_CHANGE_SPEED)
            {
                g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString("レース中の速度表記を", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) num4, 0x11);
                g.DrawString("mph、km/hに変更します", (float) (numArray[WNDRET_BOX_LEFT] + 15), (float) (num4 + 0x12), 0x11);
            }
        }

        /// <summary>
        /// A character whose group is -1 is left alone. Unlike Employ, the character leaves the
        /// group before the script or event runs.
        /// </summary>
        public void Layoff(Character chara)
        {
            int group = chara.GetGroup();
            if (group != -1)
            {
                base.apdat_.groups_[group].Layoff(chara);
                base.apdat_.save_.ints[8] = chara.id_;
                if (chara.layoffScript_.Length > 0)
                {
                    base.apdat_.ExecuteScript(chara.layoffScript_, true, null, null, 0);
                }
                else
                {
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
            // Only the upper 16 bits pick the field. For example, 0x20003 reads as 0x20000. The
            // long mask keeps the constant positive before the cast.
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

                case 0x110000:
                    return this.list3_[this.page_];
            }
            return base.GetTouchValue(type, index);
        }

        /// <summary>
        /// The click report, on its own thread. num is isclick, read on the main thread.
        /// </summary>
        private void OnClick(int num)
        {
            try
            {
                string str = "&channel=" + ThirdPartyPlatform.ChannelId;
                string str2 = "&pid=" + GameDefines.GAME_ID;
                string str3 = "&roleid=" + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                string str4 = "&buttonid=" + 0;
                string str5 = "&isclick=" + num;
                // The parameters are appended in a fixed order: pid, channel, roleid, buttonid,
                // isclick.
                Http.Connect(cfg.MyConfig.URL_SITECLICK + str2 + str + str3 + str4 + str5, null, false);
            }
            catch (System.Exception exception)
            {
                // Any failure is only logged, so the click on the site link still goes ahead.
                UnityEngine.Debug.LogWarning(new object[] { exception });
            }
        }

        public override void SetTouchValue(int type, int value)
        {
            type = (int) (type & 0xffff0000L);
            switch (type)
            {
                case 0x20000:
                {
                    this.select_ = value;
                    // For form types 0x39 and 60, row 0 cannot be selected when list1_[0] ≤ -10
                    // and there is more than one entry. Selection moves to row 1 and the scroll is
                    // corrected.
                    if ((this.type_ == 0x39) || (this.type_ == 60))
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
                    // For type 20 the value packs two bytes. For example, 0x0305 sets list1_[0] =
                    // 3 and list1_[1] = 5.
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
                    // High byte is the index, low byte the value. For example, 0x0207 sets
                    // list1_[2] = 7.
                    int num3 = (value & 0xff00) >> 8;
                    int num4 = value & 0xff;
                    this.list1_[num3] = num4;
                    break;
                }
                case 0x110000:
                    this.list3_[this.page_] = value;
                    // The page's value is passed through ScrollControl with the page's list
                    // length, using 5 for types 32 and 0x4f and 6 for type 0x23. Other types keep
                    // the raw value.
                    if (this.type_ == 32)
                    {
                        this.list3_[this.page_] = this.ScrollControl(this.qlist1_[this.page_].Length, 5, this.list3_[this.page_]);
                        break;
                    }
                    if (this.type_ == 0x4f)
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
                    // The current orientation is saved in nowScreen before it is forced to 0, so
                    // it can be restored later.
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
                    int num;
                    if (UnityEngine.PlayerPrefs.HasKey("isclick"))
                    {
                        num = 1;
                    }
                    else
                    {
                        UnityEngine.PlayerPrefs.SetInt("isclick", 1);
                        num = 0;
                    }
                    // The HTTP report runs on its own thread, so opening the site is not held up
                    // by the request.
                    java.lang.JThread thread = new java.lang.JThread(new System.Threading.ThreadStart(delegate { this.OnClick(num); }));
                    thread.Start();
                    UnityEngine.Application.OpenURL(GameDefines.ButtonsURL_SeltSite);
                    break;
                }
                default:
                    base.SetTouchValue(type, value);
                    break;
            }
        }
    }
}

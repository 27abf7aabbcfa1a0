/*
 * Shows a two-page high-score screen: page 0 shows the best clear points and page 1 the best
 * earnings, each under the saved name for that page. Init first picks a random car and driver for
 * myCar_ from saved data, then loads the event sprite resources, then enters the single top state,
 * which also sets the soft labels. Update moves between the two pages with left and right and pops
 * the form on soft label 3. Draw centres a 240-pixel area and renders the window, arrows,
 * stickers, name and score, plus the car and speech bubble only when the name was changed. Finish
 * disposes the sprite resources loaded in Init.
 */
using data;
using game;
using bririlin.unity.ui;
using main;
using surface;

namespace form
{
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    //  RankForm: Displays the ranking form.
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public class RankForm : MyFormBase
    {
        public RankForm() : base(AppData.FORMID_RANK)
        {
        }

        /// <summary>
        /// Indexed by state_; the row for STATE_TOP picks entries 0 and 3 of AppData.softLabels_ as
        /// the left and right labels.
        /// </summary>
        private static readonly int[][] softLabels_ = new int[][] {
            new int[] { 0, 3 },
        };

        private const int STATE_TOP = 0;

        /// <summary>
        /// Sprite indices into resEvent_ passed to DrawSeb.
        /// </summary>
        private const int RESEVENT_SEB_BG = 0;
        private const int RESEVENT_SEB_CHARA = 1;
        private const int RESEVENT_SEB_BOX = 1;
        private const int RESEVENT_SEB_MINIHAPPY = 2;

        /// <summary>
        /// frame_ is advanced in Update and drives the arrow bob and car animation; frame2_ is
        /// advanced in Draw and wraps at the sprite's frame count.
        /// </summary>
        private int frame_;
        private int frame2_;
        /// <summary>
        /// Current page, kept to 0 or 1 by Update.
        /// </summary>
        private int page_;

        /// <summary>
        /// When nonzero, InitMyCar takes the colour from team 0 and the driver from group 0 instead
        /// of the saved values.
        /// </summary>
        public static int CALL_FORM = 0;

        public game.Human myCar_;

        public override string ToString()
        {
            return "RankForm:" + state_;
        }

        public override bool Init()
        {
            base.Init();

            //----------------------------------------------------------------
            noCar_ = false;

            // The car is chosen before resources are loaded, and ChangeState runs last so the soft
            // labels match the entered state.
            InitMyCar(null);

            // resEvent_ belongs to this form and is released in Finish.
            resEvent_ = new bririlin.unity.ui.ResourceManager("img2.inf", "seb2.inf", null, null, null, null, null);
            resEvent_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 3), 3);

            //----------------------------------------------------------------
            ChangeState(STATE_TOP);

            return true;
        }

        /// <summary>
        /// Collects candidate drivers (nonzero bins[0] entry and failing Check(16)) and candidate
        /// cars (takeCars_ entry flagged 1), picks one of each at random, and falls back to
        /// sysSave_ ints 12 and 13 when a list is empty.
        /// </summary>
        private void InitMyCar(Graphics g)
        {
            //pick up driver
            java.util.Vector<java.lang.JInteger> vDriToken = new java.util.Vector<java.lang.JInteger>();
            // The same index i reads bins[0] and characters_, so characters_ must be at least as
            // long as bins[0].
            for (int i = 0; i < apdat_.sysSave_.bins[0].Length; i++) {
                if (apdat_.sysSave_.bins[0][i] <= 0) continue;

                if (!apdat_.characters_[i].Check(16)) {
                    vDriToken.AddElement(new java.lang.JInteger(i));
                }
            }

            //pick up car
            java.util.Vector<java.lang.JInteger> vCarToken = new java.util.Vector<java.lang.JInteger>();
            for (int i = 0; i < apdat_.carData_.Length; i++) {
                // takeCars_ is indexed by carData_'s length, so it must hold at least that many
                // entries.
                int[] saveParam = apdat_.takeCars_[i];
                if (saveParam[0] != 1) continue; //なし -> 不在

                vCarToken.AddElement(new java.lang.JInteger(i));
            }

            //決定
            int car = apdat_.sysSave_.ints[12]; //default
            if (0 < vCarToken.Size()) {
                // The random result is used as a list index, so it must lie in 0 to size-1.
                car = vCarToken.ElementAt(AppData.Random(vCarToken.Size())).IntValue();
            }

            int driver = apdat_.sysSave_.ints[13]; //default
            if (0 < vDriToken.Size()) {
                driver = vDriToken.ElementAt(AppData.Random(vDriToken.Size())).IntValue();
            }

            myCar_ = new game.Human(1, car);
            myCar_.color_ = apdat_.sysSave_.ints[14];
            myCar_.driver_ = driver;

            if (CALL_FORM != 0) {
                myCar_.color_ = apdat_.teamData_[0].color_;
                myCar_.driver_ = apdat_.groups_[0].driver_;
                // A negative group driver means none, so the driver picked above is kept.
                if (myCar_.driver_ < 0) myCar_.driver_ = driver; //none
            }
        }

        public override bool Update()
        {
            //----------------------------------------------------------------
            frame_ = (frame_ + 1) % int.MaxValue;

            //----------------------------------------------------------------
            if (state_ == STATE_TOP) {
                if (canvas_.CheckKeyRepeat(Key.LEFT)) {
                    // Adding 2 before the modulo keeps the page non-negative: from page 0, (0 - 1
                    // + 2) % 2 = 1.
                    page_ = (page_ - 1 + 2) % 2;
                } else if (canvas_.CheckKeyRepeat(Key.RIGHT)) {
                    page_ = (page_ + 1) % 2;
                } else if (apdat_.IsPushSoftLabel(3)) {
                    return formMan_.Pop();
                }
            }

            return true;
        }

        public override void Draw(Graphics g)
        {
            int overX = 0;
            int overY = 13;

            // Centres the 240-pixel layout: with a game width of 320, overX = (320 - 240) / 2 =
            // 40.
            overX += ((view_.GetGameWidth() - 240) / 2);
            overY += ((view_.GetGameHeight() - 240) / 2);

            g.SetOrigin(overX, overY);
            // The finally block restores the origin even if drawing throws.
            try {
                _draw(g);
            }
            finally {
                g.SetOrigin(0, 0);
            }
        }
        private void _draw(Graphics g)
        {
            Font font = g.GetFont(null);
            long netScore = apdat_.GetNetHighScore();
            long score = apdat_.GetHighScore();
            // Page 1 swaps both scores for the money scores.
            if (page_ == 1) {
                netScore = apdat_.GettMoneyNetHighScore();
                score = apdat_.GetMoneyHighScore();
            }

            if (state_ == STATE_TOP) {
                apdat_.DrawWindow(g, 200, 170, 0, "ハイスコア " + (page_ + 1) + "/" + 2);
                // (frame_ % 20) / 5 steps 0 to 3, so each 20 frames the left arrow moves from x 44
                // out to 41 and the right from 193 out to 196.
                GameView.AddTouch(g, 1, 44 - (frame_ % 20) / 5, 42, apdat_.resCom_.seb[5], 3, 16);
                GameView.AddTouch(g, 1, 193 + (frame_ % 20) / 5, 42, apdat_.resCom_.seb[5], 1, 18);

                string title = "最高クリアポイント";
                if (page_ == 1) {
                    title = LT("最高収益", 13L);
                }

                int ofsLY = -9;
                g.SetColor(Graphics.GetColorOfRGB(0x3C, 0x64, 0xC8));
                g.DrawString(title, 120 - (font.StringWidthF(title) / 2f), 68 + ofsLY);

                //sticker
                ofsLY = 72 + 4;
                resEvent_.DrawSeb(g, 29, ofsLY + 2, RESEVENT_SEB_BG);

                resEvent_.DrawSeb(g, 52, ofsLY + 2 + 80 - 2, RESEVENT_SEB_MINIHAPPY, frame2_);
                resEvent_.DrawSeb(g, 186, ofsLY + 2 + 80 - 2, RESEVENT_SEB_MINIHAPPY, frame2_);
                frame2_ = (frame2_ + 1) % resEvent_.seb[RESEVENT_SEB_MINIHAPPY].GetMaxFrame();

                // The car and speech bubble appear only when the page's saved name differs from
                // its default.
                string name = apdat_.sysSave_.strs[page_];
                if (!name.Equals(AppData.defSysSaveS_[page_])) {
                    //リネーム済み
                    Human mycar = myCar_;
                    CarData carData = mycar.GetCarData();

                    // mycar is myCar_, so the x difference is zero and the car is centred at x
                    // 120.
                    int ofsX = 120 + AppData.RoundFloat(mycar.x_ - myCar_.x_);
                    int ofsY = 180 + AppData.RoundFloat(mycar.y_) - 20 - 8;
                    try {
                        if (!noCar_) apdat_.DrawCar(g, ofsX, ofsY, carData, 4, mycar.color_, mycar.driver_, frame_, carData.tireResource_);
                    }
                    catch (System.Exception) {
                        //人材不足
                        InitMyCar(g);
                    }

                    apdat_.DrawFukidashi(g, 120, ofsLY + 81 - 30, 0, frame_);
                }

                ofsLY = 72;
                g.SetColor(Graphics.GetColorOfRGB(0, 0x00, 0x3C));
                g.DrawString(name, 120 - (font.StringWidthF(name) / 2f), 94 + ofsLY);

                ofsLY = 68;
                g.SetColor(Graphics.GetColorOfRGB(0x3C, 0x64, 0xC8));
                g.DrawString("ﾊｲｽｺｱ", 58, 118 + ofsLY);

                string sscr = "";
                // Page 0 formats the score as points and page 1 as a yen amount; any other page
                // leaves the string empty.
                if (page_ == 0) {
                    sscr = MyFormBase.UNI("P", score);
                }
                else if (page_ == 1) {
                    sscr = MyFormBase.YEN("万円", score);
                }
                g.SetColor(Graphics.GetColorOfRGB(200, 100, 0x3C));
                // Right-aligned so the score ends at x 186.
                g.DrawString(sscr, 186 - font.StringWidth(sscr), 118 + ofsLY);
            }
        }

        public override bool Resume()
        {
            return true;
        }

        public override bool Finish()
        {
            // The null check and reset let Finish run more than once without disposing twice.
            if (resEvent_ != null) resEvent_.Dispose();
            resEvent_ = null;

            return true;
        }

        private void ChangeState(int state)
        {
            state_ = state;
            SetSoftLabel();
        }

        private void SetSoftLabel()
        {
            // Only a row for STATE_TOP exists, so state_ must be 0 here; a null row leaves the
            // labels unchanged.
            int[] param = softLabels_[state_];
            if (param == null) return;

            int left = param[0];
            int right = param[1];
            SetSoftLabel(AppData.softLabels_[left], AppData.softLabels_[right], null, null);
        }

        private int state_;
        private bool noCar_;

        private bririlin.unity.ui.ResourceManager resEvent_;

        /// <summary>
        /// Touch input is not used by this form; it always reports 0 and ignores values set.
        /// </summary>
        public override int GetTouchValue(int type, int index)
        {
            return 0;
        }

        public override void SetTouchValue(int type, int value)
        {
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

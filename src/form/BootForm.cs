/*
 * Runs the boot screen: Init restores or creates the system save, loads the boot graphics and
 * starts a worker thread that runs Run. Run moves state_ through registration, download and
 * resource loading, or to the error state, while Update and Draw on the main thread read the state
 * and progress fields it writes. On success Update switches to the title form, and a further
 * thread fetches site info. Load fills the shared AppData with resource managers, images, map
 * data, sounds and parsed text tables read from record store 1.
 */
using Assets.Scripts.data;
using Assets.Scripts.data.DbExchange;
using Assets.Scripts.data.service;
using cfg;
using ext.lib;
using java.lang;
using java.util;
using bririlin.common.cfg;
using bririlin.csharp.util;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using Belmelor.DBManager;
using Belmelor.ThirdParty;
using System.Linq;
using System.Text;

namespace form
{
    /// <summary>
    /// Form that is also the JRunnable its own worker thread runs; Init passes this instance to
    /// JThread, so Run executes off the main thread and shares every field with Update and Draw.
    /// </summary>
    public class BootForm : MyFormBase, JRunnable
    {
        /// <summary>
        /// Animation tick kept in 0..15 by Update and reset to 0 by ChangeState; Draw derives the
        /// number of trailing dots from it.
        /// </summary>
        private int frame_;
        /// <summary>
        /// Counter advanced once per LoadBox call; it drives the scrolling x offset and the
        /// blinking of the third boot sprite.
        /// </summary>
        private int loop_;
        /// <summary>
        /// Countdown in 50 ms steps run at the end of Run; while above zero the dots are hidden and
        /// LoadBox draws the third sprite in a fixed frame.
        /// </summary>
        private int bowWait_;
        /// <summary>
        /// Progress total and current count written by Download and Load and read by Draw to size
        /// the progress bar; a total of 0 hides the bar.
        /// </summary>
        private int loadMax_;
        private int loadCnt_;
        /// <summary>
        /// Raw reply from CgiRegist, kept so Run can read a number from its second line when
        /// deciding the closing wait; it stays null when no registration took place.
        /// </summary>
        private byte[] regist_;
        /// <summary>
        /// Message shown in the error dialog once state_ becomes 4; Run sets it right before
        /// switching state.
        /// </summary>
        private string error_;
        /// <summary>
        /// Worker started in Init; Run clears it in its finally block when it ends, returning
        /// normally or not.
        /// </summary>
        private JThread th_;
        /// <summary>
        /// Exception behind the current error, passed to SendSaveData when the error dialog is
        /// closed with the matching key.
        /// </summary>
        private System.Exception e_;
        /// <summary>
        /// Graphics for the boot screen itself, read from "load.dat"; Update, Draw and LoadBox use
        /// it until Finish disposes it.
        /// </summary>
        private ResourceManager resLoad_;

        private const int WAIT = 4;
        private const int RESLOAD_SEB_LOAD = 0;
        private const int RESLOAD_SEB_CHECKER = 1;
        private const int RESLOAD_SEB_CAR = 2;
        /// <summary>
        /// One row per state value 0 to 6; ChangeState uses the two entries of the row as indices
        /// into AppData.softLabels_ for the two soft labels.
        /// </summary>
        private static readonly int[][] softLabels_ = new int[7][]
        {
            new int[2],
            new int[2],
            new int[2],
            new int[2],
            new int[2],
            new int[2],
            new int[2]
        };
        /// <summary>
        /// Current phase, one of the STATE_ values below; Run and Update compare it against the
        /// matching numeric literals, so the numbers must stay in step with these constants.
        /// </summary>
        private int state_;
        private const int STATE_BOOT = 0;
        private const int STATE_DOWNLOAD = 1;
        private const int STATE_LOAD = 2;
        private const int STATE_REGIST = 3;
        private const int STATE_ERROR = 4;
        private const int STATE_FINISH = 5;
        private const int STATE_VERSIONUP = 6;

        /// <summary>
        /// Debug text that includes the numeric state.
        /// </summary>
        public override string ToString()
        {
            return "BootForm:" + this.state_;
        }

        /// <summary>
        /// Registers the form under the boot form id from AppData.
        /// </summary>
        public BootForm()
          : base(main.AppData.FORMID_BOOT)
        {
        }

        /// <summary>
        /// Order matters: the system save must be loaded or created before RestorationData and
        /// before ints[19] picks linear filtering, and the worker thread starts last so that Run
        /// sees state_ 0 and a loaded resLoad_.
        /// </summary>
        public override bool Init()
        {
            base.Init();
            // LoadSystem returning false means no usable system save exists yet, so InitApp
            // creates the record store and a default save first.
            if (!this.apdat_.LoadSystem())
                this.InitApp();
            this.apdat_.RestorationData();
            this.canvas_.SetLinearFilterEnable(this.apdat_.sysSave_.ints[19] != 0);
            this.canvas_.DecideKeyState();
            this.canvas_.SetKeyRepeatInterval(10);
            this.canvas_.SetKeyDoubleInterval(4);
            this.resLoad_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            // Boot graphics come from storage area 3; the same load mode 3 is used for every
            // ResourceManager this form builds.
            this.resLoad_.Load(Storage.Read(3, false, "load.dat"), 3);
            this.loop_ = 0;
            this.bowWait_ = 0;
            Graphics.SetAutoTextLayout(true);
            // State 0 sends Run into its first branch, which picks registration or loading.
            this.ChangeState(0);
            this.error_ = (string)null;
            this.regist_ = (byte[])null;
            this.th_ = new JThread((JRunnable)this);
            this.th_.Start();
            return true;
        }

        /// <summary>
        /// Called each frame on the main thread; it animates the boot sprite, reacts to the state
        /// Run has reached and then sleeps 50 ms, which caps the loop at about 20 updates a second.
        /// </summary>
        public override bool Update()
        {
            base.Update();
            if (this.resLoad_ != null)
                this.resLoad_.seb[0].Frame();
            // Key 2 toggles the debug overlay at any point during boot.
            if (this.canvas_.CheckKeyPulse(2))
                Config.SHOW_DEBUG = !Config.SHOW_DEBUG;
            // Wraps at 16, so frame_ runs 0 to 15 and the dot count in Draw cycles from zero up to
            // three.
            this.frame_ = (this.frame_ + 1) % 16;
            // Error state: the first pass builds and shows a dialog, a later pass, once dialog_ is
            // set, tears all forms down.
            if (this.state_ == 4)
            {
                if (this.dialog_ != null)
                {
                    // Bit 2048 of the keypad state triggers sending the save data together with
                    // the stored exception before the forms are removed.
                    if ((this.canvas_.GetKeypadState() & 2048) != 0)
                        this.apdat_.SendSaveData("ERR[" + (object)this.e_ + "]", true, this.e_);
                    return this.formMan_.RemoveAllForms();
                }
                // SubForm dialogs need the common resources, so the native Dialog is used when
                // Load failed before resCom_ was built or loaded.
                if (this.apdat_.resCom_ != null && this.apdat_.resCom_.seb.Length > 0)
                {
                    this.dialog_ = SubForm.MakeDialog(this.error_);
                    return this.formMan_.Push((FormBase)this.dialog_);
                }
                // Fallback dialog built without the form resources; after it is shown all forms
                // are removed at once instead of waiting for another pass.
                Dialog dialog = new Dialog(0, "ｴﾗｰ");
                dialog.SetText(this.error_);
                dialog.Show();
                this.formMan_.RemoveAllForms();
                return true;
            }
            // Version-up state hands control to the platform with the configured URL and closes
            // all forms.
            if (this.state_ == 6)
            {
                Canvas.VersionUp(Config.URL_VERSIONUP);
                return this.formMan_.RemoveAllForms();
            }
            // Finished state replaces this form with the title form built earlier in AppData.
            if (this.state_ == 5)
                this.formMan_.ChangeCurrentForm((FormBase)this.apdat_.frmTitle_, false);
            JThread.Sleep(50L);

            // Runs the third-party call once per form instance, only when IsForeign is 1; isSend
            // keeps later frames from repeating it.
            if (GameDefines.IsForeign == 1 && !isSend)
            {
                TalkingDataGA.DoCallAD("");
                isSend = true;
            }
            return true;
        }
        private bool isSend = false;

        /// <summary>
        /// Paints the background, then the message, progress bar and sprites for the current state;
        /// state 0 shows only the background.
        /// </summary>
        public override void Draw(Graphics g)
        {
            base.Draw(g);
            this.SmartBeginPaint(g);
            if (this.state_ == 0)
            {
            }
            else if (this.state_ == 1)
            {
                // Dot count from frame_: frames 0 to 4 give none, 5 to 8 one, 9 to 12 two and 13
                // to 15 three, since the loop starts at 4 and steps by 4 while below frame_.
                string str = MyFormBase.LT("初回起動中");
                for (int index = 4; index < this.frame_; index += 4)
                    str += ".";
                this.LoadBox(g, str, this.loadCnt_, this.loadMax_);
            }
            else if (this.state_ == 2)
            {
                string str = MyFormBase.LT("ｱﾌﾟﾘ起動中");
                // Same dot rule, but no dots while bowWait_ is above zero, so the text stops
                // animating during the closing wait.
                for (int index = 4; index < this.frame_ && this.bowWait_ == 0; index += 4)
                    str += ".";
                this.LoadBox(g, str, this.loadCnt_, this.loadMax_);
            }
            else if (this.state_ == 3)
            {
                string str = MyFormBase.LT("認証中");
                for (int index = 4; index < this.frame_ && this.bowWait_ == 0; index += 4)
                    str += ".";
                // Passing 0 for both counts makes LoadBox skip the progress bar during
                // registration.
                this.LoadBox(g, str, 0, 0);
            }
            // Resets the origin moved by SmartBeginPaint so later drawing is not shifted.
            g.SetOrigin(0, 0);
        }

        /// <summary>
        /// Fills the whole game area with one color and moves the origin so a 240 by 240 area sits
        /// in the middle; for a 480 by 800 game area the origin becomes (120, 280).
        /// </summary>
        public void SmartBeginPaint(Graphics g)
        {
            g.SetColor(Graphics.GetColorOfRGB(0, 153, 255));
            g.FillRect(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
            g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
        }

        public override bool Resume()
        {
            return base.Resume();
        }

        /// <summary>
        /// Releases the boot graphics; the null check and the reset let Finish run more than once.
        /// </summary>
        public override bool Finish()
        {
            base.Finish();
            if (this.resLoad_ != null)
                this.resLoad_.Dispose();
            this.resLoad_ = (ResourceManager)null;
            return true;
        }

        /// <summary>
        /// Draws the boot sprites, an optional progress bar and the message; Draw must already have
        /// moved the origin, since all positions here are relative to the centred 240 by 240 area.
        /// </summary>
        public void LoadBox(Graphics g, string str, int cnt, int num)
        {
            // Modulo int.MaxValue keeps the counter from going negative when it would overflow.
            this.loop_ = (this.loop_ + 1) % int.MaxValue;
            // The x offset loop_ % 24 repeats 0 to 23, giving a sprite that slides and jumps back
            // every 24 calls.
            this.resLoad_.DrawSeb(g, (float)(this.loop_ % 24), 72f, 1, 0);
            this.resLoad_.DrawSeb(g, 0.0f, 0.0f, 0, 0);
            // Guards the division below; callers pass num 0 when there is no count to show.
            if (num > 0)
            {
                // Bar starts 62 pixels left of half the configured screen width.
                int barX = cfg.MyConfig.SCREEN_WIDTH / 2 - 36 - 8 - 18;
                int barY = 129;
                // Width scales to at most 70 pixels when cnt equals num, for example cnt 16 of num
                // 32 gives 35 pixels.
                int barWidth = cnt * 70 / num;
                g.SetColor(Graphics.GetColorOfRGB(47, 7, 5));
                // A 4-pixel darker base is drawn first, then one-pixel rows from barY to barY + 3
                // paint the shading over it.
                g.FillRect((float)barX, (float)(barY + 1), (float)barWidth, 4f);
                g.SetColor(Graphics.GetColorOfRGB(byte.MaxValue, (byte)0, (byte)0));
                g.FillRect((float)barX, (float)barY, (float)barWidth, 1f);
                g.SetColor(Graphics.GetColorOfRGB(byte.MaxValue, (byte)38, (byte)28));
                g.FillRect((float)barX, (float)(barY + 1), (float)barWidth, 1f);
                g.SetColor(Graphics.GetColorOfRGB(byte.MaxValue, (byte)86, (byte)63));
                g.FillRect((float)barX, (float)(barY + 2), (float)barWidth, 1f);
                g.SetColor(Graphics.GetColorOfRGB(byte.MaxValue, (byte)120, (byte)83));
                g.FillRect((float)barX, (float)(barY + 3), (float)barWidth, 1f);
            }
            // Text is drawn twice one pixel apart vertically, the lighter copy underneath, to give
            // it an edge.
            g.SetColor(Graphics.GetColorOfRGB((byte)183, (byte)236, byte.MaxValue));
            g.DrawString(str, 58f, 110f);
            g.SetColor(Graphics.GetColorOfRGB((byte)49, (byte)72, byte.MaxValue));
            g.DrawString(str, 58f, 109f);
            // During the closing wait the third sprite holds frame 2; otherwise it flips between
            // frames 0 and 1 every 8 calls.
            if (this.bowWait_ > 0)
                this.resLoad_.DrawSeb(g, 0.0f, 0.0f, 2, 2);
            else
                this.resLoad_.DrawSeb(g, 0.0f, 0.0f, 2, this.loop_ / 8 % 2);
        }

        /// <summary>
        /// Sets the soft labels from the state's row, stores the new state and restarts the dot
        /// animation; Run calls it from the worker thread.
        /// </summary>
        private void ChangeState(int state)
        {
            int[] softLabels = BootForm.softLabels_[state];
            this.SetSoftLabel(main.AppData.softLabels_[softLabels[0]], main.AppData.softLabels_[softLabels[1]], (Image)null, (Image)null);
            this.state_ = state;
            this.frame_ = 0;
        }

        /// <summary>
        /// First-run setup: creates the record store, reserves record store 0 with one 4096-byte
        /// record and four 102400-byte records, then writes a fresh system save.
        /// </summary>
        private void InitApp()
        {
            RecordStore.CreateRecordStore();
            // Sets the flag read elsewhere to tell whether record store creation succeeded.
            MonkeyForBanhao.IsCreateRecordStoreOK = true;
            RecordStore recordStore = (RecordStore)null;
            try
            {
                recordStore = RecordStore.OpenRecordStore(0);
                recordStore.AddRecord(4096);
                int length = 102400;
                recordStore.AddRecord(length);
                recordStore.AddRecord(length);
                recordStore.AddRecord(length);
                recordStore.AddRecord(length);
            }
            finally
            {
                if (recordStore != null)
                    recordStore.CloseRecordStore();
                recordStore = (RecordStore)null;
            }
            // System save defaults are written only after the record store layout exists.
            this.apdat_.InitSystemSaveData();
            this.apdat_.SaveSystem();
        }

        /// <summary>
        /// Worker body: each phase checks state_ in turn, so one pass can run registration and then
        /// loading; any failure records the error, switches to state 4 and returns, which skips
        /// both the closing wait and the site request.
        /// </summary>
        public void Run()
        {
            this.loadMax_ = 0;
            this.loadCnt_ = 0;
            try
            {
                if (this.state_ == 0)
                {
                    try
                    {
                        // Raises ints[0] to at least 220 and saves, so older saves are brought up
                        // to that value before anything else.
                        if (this.apdat_.sysSave_.ints[0] < 220)
                        {
                            this.apdat_.sysSave_.ints[0] = 220;
                            this.apdat_.SaveSystem();
                        }
                        // ints[5] counts down on every boot; when it reaches zero or below and
                        // registration is enabled, this boot registers, otherwise it goes straight
                        // to loading.
                        --this.apdat_.sysSave_.ints[5];
                        this.apdat_.SaveSystem();
                        if (this.apdat_.sysSave_.ints[5] <= 0 && Config.REGIST_ENABLE)
                            this.ChangeState(3);
                        else
                            this.ChangeState(2);
                    }
                    catch (System.Exception ex)
                    {
                        if (Config.PRINT)
                            Log.Info(ex);
                        this.e_ = ex;
                        // Debug builds append the exception text to the message shown to the
                        // player.
                        this.error_ = "読み込みに失敗しました。" + (!Config.DEBUG ? "" : "\n" + (object)ex);
                        this.ChangeState(4);
                        return;
                    }
                }
                if (this.state_ == 1)
                {
                    try
                    {
                        // Download leaves state_ unchanged on failure, and its progress is saved
                        // per file, so a later run can continue from where it stopped.
                        this.Download();
                        this.ChangeState(2);
                    }
                    catch (System.Exception ex)
                    {
                        if (Config.PRINT)
                            Log.Info(ex);
                        this.e_ = ex;
                        // Network phases show the HTTP error text from AppData instead of the
                        // generic load message.
                        this.error_ = this.apdat_.GetHttpErrorText();
                        this.ChangeState(4);
                        return;
                    }
                }
                if (this.state_ == 3)
                {
                    try
                    {
                        // After a successful registration ints[5] is reset to 30, so the next
                        // registration comes after that many further boots.
                        this.regist_ = this.apdat_.CgiRegist("-1", "0");
                        this.apdat_.sysSave_.ints[5] = 30;
                        this.apdat_.SaveSystem();
                        this.ChangeState(2);
                    }
                    catch (System.Exception ex)
                    {
                        if (Config.PRINT)
                            Log.Info(ex);
                        this.e_ = ex;
                        this.error_ = this.apdat_.GetHttpErrorText();
                        this.ChangeState(4);
                        return;
                    }
                }
                if (this.state_ == 2)
                {
                    try
                    {
                        // Load replaces the shared resources in AppData; the system save is
                        // written only after every step succeeded.
                        this.Load();
                        this.apdat_.SaveSystem();
                    }
                    catch (System.Exception ex)
                    {
                        if (Config.PRINT)
                            Log.Info(ex);
                        this.e_ = ex;
                        Log.Info("" + (object)this.e_);
                        this.error_ = "読み込みに失敗しました。" + (!Config.DEBUG ? "" : "\n" + (object)ex);
                        // A load failure asks AppData to fetch the resources again; errors from
                        // that request are only logged so the original error is still shown.
                        try
                        {
                            this.apdat_.ResourceReDownload();
                        }
                        catch (System.Exception ex2)
                        {
                            if (Config.PRINT)
                                Log.Info(ex2);
                        }
                        this.ChangeState(4);
                        return;
                    }
                }
                // Closing wait of 5 steps of 50 ms, about a quarter second, unless the
                // registration reply cancels it.
                this.bowWait_ = 5;
                try
                {
                    if (this.regist_ != null)
                    {
                        // The reply is read as lines; a value above 220 on the second line cancels
                        // the wait, and a short reply or a non-numeric value also ends with no
                        // wait, through the catch.
                        string[] strArray = StringUtil.Split(JString.New(this.regist_), "\n");
                        if (JInteger.ParseInt(strArray[1]) > 220)
                            this.bowWait_ = 0;
                    }
                }
                catch (System.Exception)
                {
                    this.bowWait_ = 0;
                }
                // Each step sleeps 50 ms and counts down; the OK key ends the wait at once.
                while (this.bowWait_ > 0)
                {
                    try
                    {
                        JThread.Sleep(50L);
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                    }
                    --this.bowWait_;
                    if (this.canvas_.CheckKeyPulse(Key.OK))
                        this.bowWait_ = 0;
                }
                // State 5 makes the next Update switch to the title form.
                this.ChangeState(5);
            }
            finally
            {
                this.th_ = (JThread)null;
            }
            // Reached only when Run did not return early, so the site request runs only after a
            // successful boot, on a thread of its own.
            new JThread(new System.Threading.ThreadStart(this.getSelfSite)).Start();
        }

        /// <summary>
        /// Requests site info for this game id and channel and passes each entry to getInfo; a null
        /// reply ends quietly and every exception is logged as a warning, so a failure never
        /// affects the boot.
        /// </summary>
        public void getSelfSite()
        {
            int gameId = GameDefines.GAME_ID;
            try
            {
                string channelParam = "&channel=" + ThirdPartyPlatform.ChannelId;
                byte[] outData = Http.Connect(cfg.MyConfig.URL_GETSELFSITE + "pid=" + (object)gameId + channelParam, (byte[])null, false);
                if (outData == null)
                    return;
                string info = Encoding.UTF8.GetString(outData);
                // Several entries arrive separated by '@'; a single entry is processed only when
                // it contains '~', otherwise the reply is ignored.
                if (info.Contains('@'))
                {
                    foreach (string entry in info.Split('@'))
                        this.getInfo(entry);
                }
                else
                {
                    if (!info.Contains('~'))
                        return;
                    this.getInfo(info);
                }
            }
            catch (System.Exception ex ) { UnityEngine.Debug.LogWarning(ex); }
        }

        /// <summary>
        /// Splits an entry on '~' and stores the fields in GameDefines.siteArr, so with several
        /// entries the last one processed stays there. When field 1 is "1", field 2 becomes the
        /// site button URL.
        /// </summary>
        private void getInfo(string info)
        {
            GameDefines.siteArr = info.Split('~');
            // A first field that is not an integer makes int.Parse throw, which ends processing in
            // the catch of getSelfSite.
            int.Parse(GameDefines.siteArr[0]);
            if (GameDefines.siteArr[1] == "1")
                GameDefines.ButtonsURL_SeltSite = GameDefines.siteArr[2];
        }

        /// <summary>
        /// Downloads every resource file not yet stored, appending its records to record store 1;
        /// sysSave_.ints[2] counts finished files, so a run resumes after the last file that
        /// completed.
        /// </summary>
        public void Download()
        {
            string[] resFilenames = main.AppData.strDatFileName_;
            RecordStore recordStore = RecordStore.OpenRecordStore(1);
            // dateFileHead_ maps the finished-file count to the number of records those files
            // occupy; records beyond it belong to a file whose download was cut off.
            int expectedRecords = main.AppData.dateFileHead_[(int)this.apdat_.sysSave_.ints[2]];
            int extraRecords = recordStore.GetNumRecords() - expectedRecords;
            // Debug builds always clear the store and restart from the first file.
            if (Config.DEBUG)
            {
                recordStore.RemoveAllRecord();
                this.apdat_.sysSave_.ints[2] = (short)0;
            }
            else
            {
                // Trims the extra records, for example 23 records when 20 are expected removes the
                // last 3, so the interrupted file is downloaded again from its start.
                for (int index = 0; index < extraRecords; ++index)
                    recordStore.RemoveLastRecord();
            }
            // Progress total counts two steps per file plus 26; the current count resumes at two
            // per finished file plus the records already stored.
            this.loadMax_ = resFilenames.Length * 2 + 26;
            this.loadCnt_ = (int)this.apdat_.sysSave_.ints[2] * 2 + recordStore.GetNumRecords();
            try
            {
                for (int index = (int)this.apdat_.sysSave_.ints[2]; index < resFilenames.Length; ++index)
                {
                    // Each file arrives as an array of records, added in order to the store.
                    byte[][] records = this.apdat_.PhpDlFile((byte[])null, resFilenames[index]);
                    ++this.loadCnt_;
                    for (int i = 0; i < records.Length; ++i)
                    {
                        recordStore.AddRecord(records[i]);
                        ++this.loadCnt_;
                    }
                    ++this.loadCnt_;
                    // The finished-file count is saved after each file, so a failure in a later
                    // file keeps the files before it.
                    this.apdat_.sysSave_.ints[2]++;
                    this.apdat_.SaveSystem();
                }
            }
            finally
            {
                // Closed also when a download or a record write throws.
                recordStore.CloseRecordStore();
            }
            // Sets flag 1 in ints[1] through BitUtil.On once all files are stored, then saves it.
            this.apdat_.sysSave_.ints[1] = BitUtil.On(this.apdat_.sysSave_.ints[1], 1);
            this.apdat_.SaveSystem();
            JThread.Sleep(100L);
        }

        /// <summary>
        /// Builds all shared resources from record store 1 into AppData, disposing any previous
        /// manager first so a repeated Load does not keep the old ones; loadCnt_ is bumped after
        /// each step against a total of 32.
        /// </summary>
        public void Load()
        {
            this.loadMax_ = 32;
            this.loadCnt_ = 0;
            if (Config.DEBUG)
                Log.Error("com");
            if (this.apdat_.resCom_ != null)
                this.apdat_.resCom_.Dispose();
            this.apdat_.resCom_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            this.apdat_.resCom_.Load(RecordStore.ReadRecord(1, 1), 3);
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("room");
            if (this.apdat_.resRoom_ != null)
                this.apdat_.resRoom_.Dispose();
            this.apdat_.resRoom_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            this.apdat_.resRoom_.Load(RecordStore.ReadRecord(1, 18), 3);
            ++this.loadCnt_;
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("chip 1");
            if (this.apdat_.resChip_[0] != null)
                this.apdat_.resChip_[0].Dispose();
            this.apdat_.resChip_[0] = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            // The chip manager for slot 0 loads two records into the same ResourceManager, 7 and
            // then 22.
            this.apdat_.resChip_[0].Load(RecordStore.ReadRecord(1, 7), 3);
            if (Config.DEBUG)
                Log.Error("chip 2");
            this.apdat_.resChip_[0].Load(RecordStore.ReadRecord(1, 22), 3);
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("road");
            if (this.apdat_.resChip_[1] != null)
                this.apdat_.resChip_[1].Dispose();
            // Some managers use the constructor with empty strings rather than nulls; both forms
            // are followed by Load from a record.
            this.apdat_.resChip_[1] = new ResourceManager("", (byte[][])null, "", "", "", "", "");
            this.apdat_.resChip_[1].Load(RecordStore.ReadRecord(1, 21), 3);
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("tchip");
            if (this.apdat_.resChip_[2] != null)
                this.apdat_.resChip_[2].Dispose();
            this.apdat_.resChip_[2] = new ResourceManager("", (byte[][])null, "", "", "", "", "");
            this.apdat_.resChip_[2].Load(RecordStore.ReadRecord(1, 20), 3);
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("body");
            if (this.apdat_.resBody_ != null)
                this.apdat_.resBody_.Dispose();
            this.apdat_.resBody_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            this.apdat_.resBody_.Load(RecordStore.ReadRecord(1, 16), 3);
            // One height per body sprite set, taken from frame 0: for each sprite whose field 1 is
            // 0 the negated field 7 is stored, so the last such sprite wins and sets with none
            // keep 0.
            this.apdat_.bodyHeadHeight_ = new int[this.apdat_.resBody_.seb.Length];
            for (int index1 = 0; index1 < this.apdat_.bodyHeadHeight_.Length; ++index1)
            {
                int[][] sprites = this.apdat_.resBody_.seb[index1].GetSprites(0);
                for (int index2 = 0; index2 < sprites.Length; ++index2)
                {
                    if (sprites[index2][1] == 0)
                        this.apdat_.bodyHeadHeight_[index1] = -sprites[index2][7];
                }
            }
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("head");
            if (this.apdat_.resHead_ != null)
                this.apdat_.resHead_.Dispose();
            this.apdat_.resHead_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            this.apdat_.resHead_.Load(RecordStore.ReadRecord(1, 17), 3);
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("caps");
            if (this.apdat_.resCaps_ != null)
                this.apdat_.resCaps_.Dispose();
            this.apdat_.resCaps_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            this.apdat_.resCaps_.Load(RecordStore.ReadRecord(1, 23), 3);
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("resident");
            if (this.apdat_.resResident_ != null)
                this.apdat_.resResident_.Dispose();
            this.apdat_.resResident_ = new ResourceManager("", (byte[][])null, "", "", "", "", "");
            this.apdat_.resResident_.Load(RecordStore.ReadRecord(1, 5), 3);
            RecordStore recordStore = (RecordStore)null;
            JarInflater jarInflater = (JarInflater)null;
            try
            {
                recordStore = RecordStore.OpenRecordStore(1);
                // Record 5 is an archive whose "img.inf" lists one image per line as an id and a
                // file name separated by a tab.
                jarInflater = new JarInflater(recordStore.ReadRecord(5));
                string[] lines = StringUtil.Split(JString.New(jarInflater.GetData("img.inf")), "\n");
                string[] names = new string[lines.Length];
                int[] ids = new int[lines.Length];
                ByteImage[] images = new ByteImage[lines.Length];
                int maxId = int.MinValue;
                for (int index = 0; index < lines.Length; ++index)
                {
                    string[] fields = StringUtil.Split(lines[index], "\t");
                    ids[index] = JInteger.ParseInt(fields[0]);
                    names[index] = fields[1];
                    images[index] = ByteImage.Load(jarInflater, names[index]);
                    if (maxId < ids[index])
                        maxId = ids[index];
                }
                // The array is sized by the largest id, not by the line count; ids 0, 2 and 5 give
                // length 6 with slots 1, 3 and 4 left null.
                int length = maxId + 1;
                this.apdat_.bImgResident_ = new ByteImage[length];
                for (int index = 0; index < lines.Length; ++index)
                    this.apdat_.bImgResident_[ids[index]] = images[index];
            }
            finally
            {
                if (jarInflater != null)
                    jarInflater.Close();
                jarInflater = (JarInflater)null;
                if (recordStore != null)
                    recordStore.CloseRecordStore();
                recordStore = (RecordStore)null;
            }
            // Inflater and store are closed in finally, including when an image fails to load.
            ++this.loadCnt_;
            if (Config.DEBUG)
                Log.Error("vehicle");
            if (this.apdat_.resVehicle_ != null)
                this.apdat_.resVehicle_.Dispose();
            this.apdat_.resVehicle_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            this.apdat_.resVehicle_.Load(RecordStore.ReadRecord(1, 24), 3);
            ++this.loadCnt_;
            RecordStore mapStore = null;
            JarInflater archive = null;
            try
            {
                mapStore = RecordStore.OpenRecordStore(1);
                // Record 15 holds the map archive; LoadChartMapInfo reads "info.csv", and one
                // image is read per mapInfo_ entry.
                archive = new JarInflater(mapStore.ReadRecord(15));
                this.apdat_.LoadChartMapInfo(JString.New(archive.GetData("info.csv")));
                this.apdat_.mapImageSource_ = new byte[this.apdat_.mapInfo_.Length][];
                for (int index = 0; index < this.apdat_.mapImageSource_.Length; ++index)
                    this.apdat_.mapImageSource_[index] = archive.GetData("course" + StringUtil.FormatString(JString.ValueOf(index), 2, '0') + ".gif");
            }
            finally
            {
                if (archive != null)
                    archive.Close();
                archive = null;
                if (mapStore != null)
                    mapStore.CloseRecordStore();
                mapStore = null;
            }
            ++this.loadCnt_;
            if (this.apdat_.resSound_ != null)
                this.apdat_.resSound_.Dispose();
            this.apdat_.resSound_ = (ResourceManager)null;
            this.apdat_.resSound_ = new ResourceManager((byte[][])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null, (byte[])null);
            // Sounds load from a fixed entry of RSFILENAMESS instead of the record store.
            this.apdat_.resSound_.Load(main.AppData.RSFILENAMESS[1][4], 3);
            for (int index = 0; index < main.AppData.BGM.Length; ++index)
            {
                // Every BGM index gets loop value -1 and sound type 0, every SE index type 1; an
                // index outside the sound array throws and fails the whole Load.
                this.apdat_.resSound_.sound[main.AppData.BGM[index]].SetLoop(-1);
                this.apdat_.resSound_.sound[main.AppData.BGM[index]].SetSoundType(0);
            }
            for (int index = 0; index < main.AppData.SE.Length; ++index)
                this.apdat_.resSound_.sound[main.AppData.SE[index]].SetSoundType(1);
            ++this.loadCnt_;
            // Record 0 is the text archive; every text table below is read from it, and the single
            // inner finally closes it for every step.
            byte[] textArchive = RecordStore.ReadRecord(1, 0);
            ++this.loadCnt_;
            try
            {
                archive = new JarInflater(textArchive);
                string[] strArray;
                try
                {
                    java.io.InputStream inputStream = (java.io.InputStream)null;
                    try
                    {
                        inputStream = archive.GetInputStream("manual.txt");
                        // Manual pages are stored in one text split on '|'.
                        this.apdat_.manualTexts_ = StringUtil.Split(JString.New(StreamUtil.Read(inputStream)), "|");
                    }
                    finally
                    {
                        if (inputStream != null)
                            inputStream.Close();
                        inputStream = (java.io.InputStream)null;
                    }
                    ++this.loadCnt_;
                    java.io.InputStream talkStream = null;
                    try
                    {
                        talkStream = archive.GetInputStream("talk.txt");
                        byte[] bytes = StreamUtil.Read(talkStream);
                        main.AppData.talks_ = StringUtil.Split(JString.New(bytes), "|");
                    }
                    finally
                    {
                        if (talkStream != null)
                            talkStream.Close();
                        talkStream = null;
                    }
                    ++this.loadCnt_;
                    java.io.InputStream newsStream = null;
                    try
                    {
                        newsStream = archive.GetInputStream("news.txt");
                        byte[] bytes = StreamUtil.Read(newsStream);
                        // Each news entry, split on '|', holds type, title and body separated by
                        // tabs; an entry with fewer than three fields throws and fails Load.
                        string[] entries = StringUtil.Split(JString.New(bytes), "|");
                        this.apdat_.newsTypes_ = new int[entries.Length];
                        this.apdat_.newsTitles_ = new string[entries.Length];
                        this.apdat_.newsTexts_ = new string[entries.Length];
                        for (int index = 0; index < entries.Length; ++index)
                        {
                            string[] fields = StringUtil.Split(entries[index], "\t");
                            this.apdat_.newsTypes_[index] = JInteger.ParseInt(fields[0]);
                            this.apdat_.newsTitles_[index] = fields[1];
                            this.apdat_.newsTexts_[index] = fields[2];
                        }
                    }
                    finally
                    {
                        if (newsStream != null)
                            newsStream.Close();
                        newsStream = null;
                    }
                    ++this.loadCnt_;
                    Vector vector = new Vector();
                    strArray = StringUtil.LoadStringArray(archive, "events.txt");
                    this.apdat_.eventData_ = new data.EventData[strArray.Length];
                    for (int index = 0; index < strArray.Length; ++index)
                    {
                        this.apdat_.eventData_[index] = new data.EventData(strArray[index]);
                        // An event goes into the update list when it has no terms script or its
                        // first terms entry does not start with 0.
                        if (this.apdat_.eventData_[index].termsScript_.Length == 0 || this.apdat_.eventData_[index].termsScript_.Length == 0 || this.apdat_.eventData_[index].termsScript_[0][0] != (short)0)
                            vector.AddElement((object)this.apdat_.eventData_[index]);
                    }
                    // AdjustDataList with kind 2 may replace the event array; the update list
                    // built above keeps the objects created before that call.
                    this.apdat_.eventData_ = (data.EventData[])this.apdat_.AdjustDataList((IDatable[])this.apdat_.eventData_, 2);
                    this.apdat_.updateEventData_ = new data.EventData[vector.Size()];
                    for (int index = 0; index < this.apdat_.updateEventData_.Length; ++index)
                        this.apdat_.updateEventData_[index] = (data.EventData)vector.ElementAt(index);
                    ++this.loadCnt_;
                    java.io.InputStream messageStream = null;
                    try
                    {
                        messageStream = archive.GetInputStream("evtmsgs.txt");
                        byte[] bytes = StreamUtil.Read(messageStream);
                        this.apdat_.eventMsgs_ = StringUtil.Split(JString.New(bytes), "|");
                    }
                    finally
                    {
                        if (messageStream != null)
                            messageStream.Close();
                        messageStream = null;
                    }
                    ++this.loadCnt_;
                    java.io.InputStream tableStream = null;
                    try
                    {
                        tableStream = archive.GetInputStream("strtbl.txt");
                        byte[] bytes = StreamUtil.Read(tableStream);
                        // The string table is stored in static EventData state rather than in
                        // AppData.
                        data.EventData.LoadStringTable(JString.New(bytes));
                    }
                    finally
                    {
                        if (tableStream != null)
                            tableStream.Close();
                        tableStream = null;
                    }
                    ++this.loadCnt_;
                    this.apdat_.characterSource_ = StringUtil.LoadStringArray(archive, "charas.txt");
                    this.apdat_.characters_ = new data.Character[this.apdat_.characterSource_.Length];
                    for (int index = 0; index < this.apdat_.characterSource_.Length; ++index)
                        this.apdat_.characters_[index] = new data.Character(index, this.apdat_.characterSource_[index]);
                    // Characters, chips, circuits, entries, sponsors and teams pass through
                    // AdjustDataList with kinds 0, 1, 3, 4, 5 and 6; the tables after them are
                    // stored as parsed.
                    this.apdat_.characters_ = (data.Character[])this.apdat_.AdjustDataList((IDatable[])this.apdat_.characters_, 0);
                    strArray = StringUtil.LoadStringArray(archive, "chips.txt");
                    this.apdat_.chipModels_ = new data.ChipModel[strArray.Length];
                    for (int index = 0; index < this.apdat_.chipModels_.Length; ++index)
                        this.apdat_.chipModels_[index] = new data.ChipModel(index, strArray[index]);
                    this.apdat_.chipModels_ = (data.ChipModel[])this.apdat_.AdjustDataList((IDatable[])this.apdat_.chipModels_, 1);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "circuits.txt");
                    this.apdat_.circuitData_ = new data.CircuitData[strArray.Length];
                    for (int index = 0; index < this.apdat_.circuitData_.Length; ++index)
                        this.apdat_.circuitData_[index] = new data.CircuitData(index, strArray[index]);
                    this.apdat_.circuitData_ = (data.CircuitData[])this.apdat_.AdjustDataList((IDatable[])this.apdat_.circuitData_, 3);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "entries.txt");
                    this.apdat_.entryData_ = new data.EntryData[strArray.Length];
                    for (int index = 0; index < this.apdat_.entryData_.Length; ++index)
                        this.apdat_.entryData_[index] = new data.EntryData(index, strArray[index]);
                    this.apdat_.entryData_ = (data.EntryData[])this.apdat_.AdjustDataList((IDatable[])this.apdat_.entryData_, 4);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "sponsors.txt");
                    this.apdat_.sponsorData_ = new data.SponsorData[strArray.Length];
                    for (int index = 0; index < this.apdat_.sponsorData_.Length; ++index)
                        this.apdat_.sponsorData_[index] = new data.SponsorData(index, strArray[index]);
                    this.apdat_.sponsorData_ = (data.SponsorData[])this.apdat_.AdjustDataList((IDatable[])this.apdat_.sponsorData_, 5);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "teams.txt");
                    this.apdat_.teamData_ = new data.TeamData[strArray.Length];
                    for (int index = 0; index < this.apdat_.teamData_.Length; ++index)
                        this.apdat_.teamData_[index] = new data.TeamData(index, strArray[index]);
                    this.apdat_.teamData_ = (data.TeamData[])this.apdat_.AdjustDataList((IDatable[])this.apdat_.teamData_, 6);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "carBodies.txt");
                    this.apdat_.carData_ = new data.CarData[strArray.Length];
                    for (int index = 0; index < this.apdat_.carData_.Length; ++index)
                        this.apdat_.carData_[index] = new data.CarData(index, strArray[index]);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "drives.txt");
                    this.apdat_.driveData_ = new data.DriveData[strArray.Length];
                    for (int index = 0; index < this.apdat_.driveData_.Length; ++index)
                        this.apdat_.driveData_[index] = new data.DriveData(index, strArray[index]);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "items.txt");
                    this.apdat_.itemData_ = new data.ItemData[strArray.Length];
                    for (int index = 0; index < this.apdat_.itemData_.Length; ++index)
                        this.apdat_.itemData_[index] = new data.ItemData(index, strArray[index]);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "trainings.txt");
                    this.apdat_.trainingData_ = new data.TrainingData[strArray.Length];
                    for (int index = 0; index < this.apdat_.trainingData_.Length; ++index)
                        this.apdat_.trainingData_[index] = new data.TrainingData(index, strArray[index]);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "parts.txt");
                    this.apdat_.partsData_ = new data.PartsData[strArray.Length];
                    for (int index = 0; index < this.apdat_.partsData_.Length; ++index)
                        this.apdat_.partsData_[index] = new data.PartsData(index, strArray[index]);
                    ++this.loadCnt_;
                    strArray = StringUtil.LoadStringArray(archive, "partsType.txt");
                    this.apdat_.partsTypeData_ = new data.PartsTypeData[strArray.Length];
                    for (int index = 0; index < this.apdat_.partsTypeData_.Length; ++index)
                        this.apdat_.partsTypeData_[index] = new data.PartsTypeData(index, strArray[index]);
                    ++this.loadCnt_;
                }
                finally
                {
                    if (archive != null)
                        archive.Close();
                    archive = null;
                }
            }
            catch (System.Exception ex)
            {
                if (Config.PRINT)
                    Log.Info("読み込み=" + (object)this.loadCnt_);
                throw ex;
            }
            main.AppData.Gc();
            ++this.loadCnt_;
            // An empty bins[0] gets one byte per loaded character, so its length follows
            // characters_ and the character table must be loaded first.
            if (this.apdat_.sysSave_.bins[0].Length == 0)
                this.apdat_.sysSave_.bins[0] = new byte[this.apdat_.characters_.Length];
            this.apdat_.LoadTakeData();
        }

        /// <summary>
        /// Reads two previous scores from the server and stores them in the system save; only
        /// fields 0 and 1 of the second reply line are used.
        /// </summary>
        public void UpdateScoreFromNetwork()
        {
            byte[] inData = this.apdat_.CgiGetScore("0,1");
            string line = StringUtil.Split(JString.New(inData), "\n")[1];
            // Empty fields are turned into "0" at the start, at the end and between commas; ",,5,"
            // becomes "0,0,5,0". A field left empty after this is handled by the length check
            // below.
            if (line.StartsWith(","))
                line = "0" + line;
            if (line.EndsWith(","))
                line = line + '0';
            if (line.IndexOf(",,") != -1)
            {
                line = StringUtil.Replace(line, ",,", ",0,");
            }
            string[] scores = StringUtil.Split(line, ",");
            for (int index = 0; index < scores.Length; ++index)
            {
                // An empty or zero score clears both longs of its slot but leaves the label string
                // as it was.
                if (StringEx.Length(scores[index]) == 0 || JLong.ParseLong(scores[index]) == 0L)
                {
                    if (index == 0)
                    {
                        this.apdat_.sysSave_.lngs[0] = 0L;
                        this.apdat_.sysSave_.lngs[1] = 0L;
                    }
                    else if (index == 1)
                    {
                        this.apdat_.sysSave_.lngs[2] = 0L;
                        this.apdat_.sysSave_.lngs[3] = 0L;
                    }
                }
                else
                {
                    // A non-zero score is written to both longs of its slot, and the slot's label
                    // string is set as well.
                    long lng = JLong.ParseLong(scores[index]);
                    if (index == 0)
                    {
                        this.apdat_.sysSave_.lngs[0] = lng;
                        this.apdat_.sysSave_.lngs[1] = lng;
                        this.apdat_.sysSave_.strs[0] = "[以前のスコア]";
                    }
                    else if (index == 1)
                    {
                        this.apdat_.sysSave_.lngs[2] = lng;
                        this.apdat_.sysSave_.lngs[3] = lng;
                        this.apdat_.sysSave_.strs[1] = "[以前のスコア]";
                    }
                }
            }
            // Changes are persisted only once both fields are processed; a parse error throws
            // before saving anything.
            this.apdat_.SaveSystem();
        }

        /// <summary>
        /// Defers to the base hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

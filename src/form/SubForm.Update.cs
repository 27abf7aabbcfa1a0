/*
 * Handles teardown and the per-frame update of the sub screen. Finish disposes event resources and
 * circuit images, trims resources for the paint and type-10 screens, then runs any delayed script.
 * Update counts down a redraw-only wait, then filters conflicting direction keys, advances the
 * loop counter, plays a queued jingle once, steps both seb entries, and hands off to UpdateMenus
 * and SetSoftlabel.
 */
using UnityEngine;
using UnityEngine.UI;
using bririlin.unity.ui;
using Image = bririlin.unity.ui.Image;

namespace form
{
    /*サブ画面*/
    public partial class SubForm : MyFormBase
    {
        // 終了時処理
        public override bool Finish()
        {
            // The base result is ignored, and Finish always returns true.
            base.Finish();

            // イベント解放
            if (null != resEvents_)
            {
                for (int i = resEvents_.Length - 1; i >= 0; i--)
                {
                    if (null != resEvents_[i])
                    {
                        resEvents_[i].Dispose();
                    }
                    resEvents_[i] = null;
                }
                resEvents_ = null;
            }

            // 回路メモリ解放
            if (null != imgCircuits_)
            {
                // When refImgCircuits_ is true, the images are not disposed here; only this array
                // reference is dropped.
                if (false == refImgCircuits_)
                {
                    for (int i = imgCircuits_.Length - 1; i >= 0; i--)
                    {
                        if (null != imgCircuits_[i])
                        {
                            imgCircuits_[i].Dispose();
                        }
                        imgCircuits_[i] = null;
                    }
                }
                imgCircuits_ = null;
            }
            if (TYPE_PAINT == type_)
            {
                // vec gathers the room default resources plus every entry of allHumans_, and the
                // full list is then handed to UpdateResource.
                java.util.Vector vec = new java.util.Vector();
                apdat_.AddRoomDefaultResource(vec);  // ルームデフォルト素材を全消去しない
                for (int k = 0; k < apdat_.allHumans_.Size(); k++)
                {
                    vec.AddElement(apdat_.allHumans_.ElementAt(k));  // 人物素材を捨てないようにする
                }
                apdat_.UpdateResource(vec);
            }
            if (10 == type_)
            {
                if (null != ary3_)
                {
                    apdat_.UpdateResource(ary3_);  // イベント強制終了ならイベントを捨てる
                }
            }

            // 遅延イベントを実行
            if (null != delayEvent_)
            {
                 // The talk character slot is written before ExecuteScript runs the delayed
                 // script.
                 apdat_.save_.ints[main.AppData.SAVEI_TALK_CHARA] = delayEvent_.rideChara_;
                 apdat_.ExecuteScript(apdat_.GetDelayScript(delayEvent_.delayId_), true, delayEvent_.args_, delayEvent_.argi_, delayEvent_.line_);
            }
            return true;
        }

        // 開始処理
        public override bool Resume()
        {
            return base.Resume();
        }

        // 定期処理
        public override bool Update()
        {
            base.Update();

            FormManager fm = FormManager.GetInstance();

            // 問答無用で看板を下げるフラグのクリア
            untilActiveHide_ = false;

            // ウェイト
            if (wait_ > 0)
            {
                formMan_.DrawAllForms();
                // With wait_ at 2, this frame draws, drops wait_ to 1 and returns. The next frame
                // draws, drops it to 0 and carries on, so N means N-1 skipped frames.
                wait_--;
                if (wait_ > 0)
                {
                    return true;  // 席を譲る
                }
            }

            // 上下同時や左右同時があったらキーバッファを捨てる
            int heldDirections = 0;
            if (canvas_.CheckKeyState(main.Key.UP)) heldDirections++;
            if (canvas_.CheckKeyState(main.Key.DOWN)) heldDirections++;
            if (canvas_.CheckKeyState(main.Key.LEFT)) heldDirections++;
            if (canvas_.CheckKeyState(main.Key.RIGHT)) heldDirections++;
            // Holding UP and LEFT gives a count of 2 and clears the buffer, while a single
            // direction leaves it intact.
            if (heldDirections > 1)
            {
                canvas_.ClearKeyBuffer();
            }

            // ループカウンタのインクリメント
            loopCounter_++;
            // Wraps to 0 at int.MaxValue so the counter never goes negative.
            if (int.MaxValue == loopCounter_)
            {
                loopCounter_ = 0;
            }

            // ジングル演奏
            if (-1 != jingle_)
            {
                apdat_.PlayJingle(jingle_);
            }
            // Resetting to -1 means a queued jingle plays only on the frame after it was set.
            jingle_ = -1;

            // BLOCKのアイデル
            apdat_.resCom_.seb[0].Frame();
            apdat_.resCom_.seb[1].Frame();

            // サブフォームごとの処理
            bool result = UpdateMenus();

            // ソフトラベル更新
            SetSoftlabel();

            // UpdateMenus' result is returned only after the soft labels are refreshed.
            return result;
        }
    }
}

/*
 * Paces frames for the form stack: each Updated call waits until the frame budget has passed,
 * measures the elapsed time, refreshes the once-a-second frame count and steps the vibration
 * state, then calls the base class. GetInstance creates one shared instance on its first call.
 * PreUpdate tracks the top form across calls and sets wait_ = 5 on a type 0 SubForm when its
 * character index changes between calls.
 */
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using java.util;
using bririlin.unity.surface;
using bririlin.unity.sound;
using main;

using UnityEngine;
using Canvas = bririlin.unity.ui.Canvas;

namespace form
{
	public class FormManager : FormManagerBase
	{
		private static FormManager instance_;
		
		internal FormManager()
		{
			// The -1 starting values for the last form id and type mean the first PreUpdate can
			// never match a previous form.
			this.oldTime_ = JSystem.CurrentTimeMillis();
			this.SetTargetFps(20);
			this.fps_ = 1;
			this.lastTopFormId_ = -1;
			this.lastTopFormType_ = -1;
		}
		
		public static FormManager GetInstance()
		{
			if (FormManager.instance_ == null)
			{
				FormManager.instance_ = new FormManager();
			}
			return FormManager.instance_;
		}
		
		public override void Resume()
		{
			base.Resume();
		}
		
		protected override void PreUpdate()
		{
			base.PreUpdate();
			FormBase topForm = this.GetTopForm();
			if (topForm.GetId() == AppData.FORMID_SUB)
			{
				SubForm subForm = (SubForm)topForm;
				// This fires only when a SubForm was also on top at the previous call with type 0,
				// and humanCharaIndex_ has changed since; the type and character are recorded only
				// while a SubForm is on top.
				if (topForm.GetId() == this.lastTopFormId_ && subForm.type_ == 0 && subForm.type_ == this.lastTopFormType_ && subForm.humanCharaIndex_ != this.lastTopFormChara_)
				{
					subForm.wait_ = 5;
				}
				this.lastTopFormType_ = subForm.type_;
				this.lastTopFormChara_ = subForm.humanCharaIndex_;
			}
			this.lastTopFormId_ = topForm.GetId();
		}
		
		protected override void Updated()
		{
			AppData appData = AppData.GetInstance();
			int targetFps = this.targetFps_;
			if (Config.DEBUG_SLOW && Canvas.GetInstance().CheckKeyState(1024L))
			{
				targetFps = 1;
			}
			// SetTargetFps stores fps + 1, so the default of 20 gives 1000 / 21 = 47 ms; with
			// DEBUG_SLOW set and key 1024 held, the budget becomes 1000 ms.
			int frameBudget = 1000 / targetFps;
			if (!this.fpsUnlimited_)
			{
				try
				{
					SurfaceManagerBase surfaceManager = Canvas.GetInstance().GetSurfaceManager();
					// Spins with zero-length sleeps until the budget has passed; the 0 <= test
					// ends the wait at once if the clock has gone backward, and any exception is
					// swallowed so the frame still goes ahead.
					while (0L <= JSystem.CurrentTimeMillis() - this.oldTime_ && JSystem.CurrentTimeMillis() - this.oldTime_ < frameBudget)
					{
						JThread.Sleep(0L);
						surfaceManager.CheckScreenRotation();
					}
				}
				catch (System.Exception)
				{
				}
			}
			long elapsed = JSystem.CurrentTimeMillis() - this.oldTime_;
			this.oldTime_ = JSystem.CurrentTimeMillis();
			// A negative elapsed time is replaced with the frame budget, so the vibration
			// countdown never gains time.
			if (elapsed < 0L)
			{
				elapsed = frameBudget;
			}
			// After 1000 ms, fps_ takes the number of frames counted since the last reset, with a
			// minimum of 1; the frame that does the reset is not counted.
			if (JSystem.CurrentTimeMillis() - this.fpsTime_ >= 1000L)
			{
				this.fps_ = this.frameCount_;
				if (this.fps_ <= 0)
				{
					this.fps_ = 1;
				}
				this.frameCount_ = 0;
				this.fpsTime_ = JSystem.CurrentTimeMillis();
			}
			else
			{
				this.frameCount_++;
			}
			int vibeFlag = this.vibeFlag_;
			// Flag 1 calls Canvas.Vibrator once and moves to 2; in state 2, vibeTime_ drops by
			// each frame's elapsed time until it reaches 0, so 200 ms at 47 ms per frame clears
			// after five frames.
			if (vibeFlag != 1)
			{
				if (vibeFlag == 2)
				{
					this.vibeTime_ -= (int)elapsed;
					if (this.vibeTime_ <= 0)
					{
						this.vibeFlag_ = 0;
						this.vibeTime_ = 0;
					}
				}
			}
			else
			{
				Canvas.Vibrator(50L);
				this.vibeFlag_ = 2;
			}
			this.loopCounter_ = (this.loopCounter_ + 1) % int.MaxValue;
			base.Updated();
		}
		
		protected override void PreDraw()
		{
			base.PreDraw();
		}
		
		protected override void Drawn()
		{
			base.Drawn();
		}
		
		public int GetFps()
		{
			return this.fps_;
		}
		
		public void StartVibrator(int ms)
		{
			this.vibeFlag_ = 1;
			this.vibeTime_ = ms;
		}
		
		public void StopVibrator()
		{
			this.vibeFlag_ = 0;
		}
		
		/// <summary>
		/// Stores one more than requested and GetTargetFps subtracts it back, so a request of 0
		/// stores 1 and the division in Updated stays defined.
		/// </summary>
		public void SetTargetFps(int fps)
		{
			this.targetFps_ = fps + 1;
		}
		
		public int GetTargetFps()
		{
			return this.targetFps_ - 1;
		}
		
		private long oldTime_;
		
		private long fpsTime_;
		
		private bool fpsUnlimited_;
		
		private int targetFps_;
		
		private int fps_;
		
		private int frameCount_;
		
		private int vibeTime_;
		
		private int vibeFlag_;
		
		private int lastTopFormId_;
		
		private int lastTopFormType_;
		
		private int lastTopFormChara_;
		
		public int loopCounter_;

		protected override bool DoTerminationDialog()
		{
			Debug.LogWarning("DoTerminationDialog");
			// When the SDK quit flag is set, the SDK quit call is made and false is returned
			// without running the base dialog.
			if (GameDefines.B_NeedCallSDKQuit)
			{
				TalkingDataGA.DoSDKCallQuit();
				return false;
			}
			return base.DoTerminationDialog();
		}
	}
}

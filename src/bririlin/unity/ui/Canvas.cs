using System;
using System.Collections.Generic;
using bririlin.unity.surface;

namespace bririlin.unity.ui
{
	/// <summary>
	/// The screen and the keypad. Keys come from the engine input stand-in (HostInput) and are
	/// latched once per frame by DecideKeyState; masks are DoJa 1 &lt;&lt; KEY_*.
	/// </summary>
	public class Canvas
	{
		public const int WIDTH = 240;
		public const int HEIGHT = 240;

		/// <summary>The pixels (ARGB, 240x240) of the last presented frame, for the host's shot.</summary>
		public static int[] lastFrame_;
		/// <summary>The texts drawn in the last presented frame, for the host's text.</summary>
		public static List<Graphics.DrawnText> lastTexts_ = new List<Graphics.DrawnText>();

		/// <summary>Left and right soft-key labels as last set.</summary>
		public string[] softLabels_ = { string.Empty, string.Empty };

		private static Canvas instance_;
		private readonly Image screen_ = Image.CreateImage(WIDTH, HEIGHT);
		private readonly SurfaceManagerBase surfaceMan_ = new SurfaceManagerBase();
		private int background_;
		private bool linearFilter_;

		// Latched key state: raw_ the bits down this frame, state_ what CheckKeyState reports
		// (cleared by ClearKeyBuffer), pulse_ newly down, repeat_ pulse plus auto-repeat.
		private long raw_;
		private long state_;
		private long pulse_;
		private long repeat_;
		private readonly int[] held_ = new int[64];
		private int repeatInterval_ = 10;
		// Frames within which a second press counts as a double press; no caller reads double
		// presses, so it is only kept.
		private int doubleInterval_ = 4;

		public static Canvas GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new Canvas();
			}
			return instance_;
		}

		/// <summary>
		/// Latches this frame's keys: lets the input stand-in take one step, reads the bits it holds,
		/// then hands a tap to the surface manager, whose touch areas may add key presses.
		/// </summary>
		public void DecideKeyState()
		{
			UnityEngine.HostInput.Step();
			long last = raw_;
			raw_ = UnityEngine.HostInput.KeyBits;
			int[] tap = UnityEngine.HostInput.TakeTap();
			if (tap != null)
			{
				surfaceMan_.Tap(tap[0], tap[1]);
			}
			state_ = raw_;
			pulse_ = raw_ & ~last;
			repeat_ = 0;
			for (int i = 0; i < held_.Length; i++)
			{
				held_[i] = (raw_ >> i & 1) != 0 ? held_[i] + 1 : 0;
				// Fires on the press, then every frame once the key has been held the interval.
				if (held_[i] == 1 || held_[i] > repeatInterval_)
				{
					repeat_ |= 1L << i;
				}
			}
		}

		/// <summary>Adds a key press to this frame's latch (touch areas that act as keys).</summary>
		public void PressKey(long mask)
		{
			raw_ |= mask;
		}

		public bool CheckKeyPulse(long mask)
		{
			return (pulse_ & mask) != 0;
		}

		public bool CheckKeyRepeat(long mask)
		{
			return (repeat_ & mask) != 0;
		}

		public bool CheckKeyState(long mask)
		{
			return (state_ & mask) != 0;
		}

		public int GetKeypadState()
		{
			return (int)state_;
		}

		/// <summary>Drops this frame's keys; keys still held do not pulse again.</summary>
		public void ClearKeyBuffer()
		{
			state_ = 0;
			pulse_ = 0;
			repeat_ = 0;
		}

		public void SetKeyRepeatInterval(int frames)
		{
			repeatInterval_ = frames;
		}

		public void SetKeyDoubleInterval(int frames)
		{
			doubleInterval_ = frames;
		}

		public void SetSoftLabel(int index, string label)
		{
			softLabels_[index] = label;
		}

		/// <summary>The images are the device's soft-key art; only the texts are kept.</summary>
		public void SetSoftLabel(string left, string right, Image leftImage, Image rightImage)
		{
			softLabels_[0] = left;
			softLabels_[1] = right;
		}

		/// <summary>The labels are shown as set; redrawing the device's soft keys is the engine's part.</summary>
		public void UpdateSoftLabel()
		{
		}

		/// <summary>Starts a frame: clears the screen to the background colour and the frame's text list.</summary>
		public Graphics BeginPaint()
		{
			Array.Fill(screen_.pixels_, unchecked((int)0xFF000000) | background_);
			Graphics.drawnTexts_.Clear();
			return new Graphics(screen_);
		}

		/// <summary>Presents the frame: keeps its pixels and texts for the host.</summary>
		public void EndPaint()
		{
			lastFrame_ = (int[])screen_.pixels_.Clone();
			lastTexts_ = new List<Graphics.DrawnText>(Graphics.drawnTexts_);
		}

		/// <summary>Texture filtering of the presented screen; presenting is the engine's part.</summary>
		public void SetLinearFilterEnable(bool enable)
		{
			linearFilter_ = enable;
		}

		public void SetBackground(int rgb)
		{
			background_ = rgb & 0xFFFFFF;
		}

		public SurfaceManagerBase GetSurfaceManager()
		{
			return surfaceMan_;
		}

		/// <summary>The device's blocking input box, shown so the text can be copied; the stand-in logs it.</summary>
		public void ImeOnBlock(string text, int displayMode, int inputMode)
		{
			UnityEngine.Debug.Log("ImeOnBlock: " + text);
		}

		public static void OpenBrowser(string url)
		{
			UnityEngine.Application.OpenURL(url);
		}

		/// <summary>Opens the version-up page; the caller then removes all forms.</summary>
		public static void VersionUp(string url)
		{
			UnityEngine.Application.OpenURL(url);
		}

		/// <summary>The vibrator is a device; nothing is felt.</summary>
		public static void Vibrator(long ms)
		{
		}
	}
}

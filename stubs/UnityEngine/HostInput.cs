// Stands in for the Unity engine's input: the host's command queue, read once per key latch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Commands the host queues (one per line): key NAME, hold NAME N, wait N, tap X Y, type TEXT,
	/// answer yes|no, shot FILE, text, quit. Blank lines and lines starting with # are skipped.
	/// key, hold, wait and tap take frames; the others apply at once. Called from the engine thread only.
	/// </summary>
	public static class HostInput
	{
		/// <summary>The host's handler for shot, text and quit lines, called when the line comes up.</summary>
		public static Action<string> OnHostCommand;

		/// <summary>The key bits held now (one-frame press plus hold).</summary>
		public static long KeyBits
		{
			get { return press_ | hold_; }
		}

		private static readonly Queue<string> queue_ = new Queue<string>();
		private static long press_;
		private static long hold_;
		private static int busy_;
		private static int[] tap_;
		private static string typed_;
		private static int answer_ = -1;

		public static void Enqueue(string line)
		{
			line = line.Trim();
			if (line.Length > 0 && line[0] != '#')
			{
				queue_.Enqueue(line);
			}
		}

		public static bool HasPending()
		{
			return queue_.Count > 0 || busy_ > 0;
		}

		/// <summary>
		/// One key latch: ends last step's one-frame press and tap, counts down a hold or wait, then
		/// applies queued commands until one that takes a frame.
		/// </summary>
		public static void Step()
		{
			press_ = 0;
			tap_ = null;
			if (busy_ > 0)
			{
				busy_--;
				return;
			}
			hold_ = 0;
			while (queue_.Count > 0)
			{
				string line = queue_.Dequeue();
				string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
				string arg = w.Length > 1 ? w[1].Trim() : "";
				switch (w[0])
				{
				case "key":
					press_ = Mask(arg);
					return;
				case "hold":
					string[] h = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					hold_ = Mask(h[0]);
					busy_ = Math.Max(0, int.Parse(h[1]) - 1);
					return;
				case "wait":
					busy_ = Math.Max(0, int.Parse(arg) - 1);
					return;
				case "tap":
					string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					tap_ = new int[] { int.Parse(xy[0]), int.Parse(xy[1]) };
					return;
				case "type":
					typed_ = w.Length > 1 ? w[1] : "";
					break;
				case "answer":
					answer_ = arg == "yes" ? 1 : 0;
					break;
				case "shot":
				case "text":
				case "quit":
					if (OnHostCommand != null)
					{
						OnHostCommand(line);
					}
					break;
				default:
					Debug.LogWarning("unknown host command: " + line);
					break;
				}
			}
		}

		/// <summary>{x, y} of the tap applied at this step, or null; taken once.</summary>
		public static int[] TakeTap()
		{
			int[] tap = tap_;
			tap_ = null;
			return tap;
		}

		/// <summary>The text of a pending type command or of one at the head of the queue, consumed; null if none (cancel).</summary>
		public static string TakeTypedText()
		{
			if (typed_ == null && queue_.Count > 0 && queue_.Peek().StartsWith("type ", StringComparison.Ordinal))
			{
				typed_ = queue_.Dequeue().Substring(5);
			}
			string text = typed_;
			typed_ = null;
			return text;
		}

		/// <summary>1 yes, 0 no, -1 none: a pending answer or one at the head of the queue, consumed.</summary>
		public static int TakeDialogAnswer()
		{
			if (answer_ < 0 && queue_.Count > 0 && queue_.Peek().StartsWith("answer ", StringComparison.Ordinal))
			{
				answer_ = queue_.Dequeue().Substring(7).Trim() == "yes" ? 1 : 0;
			}
			int answer = answer_;
			answer_ = -1;
			return answer;
		}

		/// <summary>DoJa mask 1 &lt;&lt; KEY_*: 0-9 are 0-9, star 10, pound 11, left 16, up 17, right 18, down 19, ok 20, soft1 21, soft2 22.</summary>
		private static long Mask(string name)
		{
			switch (name)
			{
			case "star": return 1L << 10;
			case "pound": return 1L << 11;
			case "left": return 1L << 16;
			case "up": return 1L << 17;
			case "right": return 1L << 18;
			case "down": return 1L << 19;
			case "ok": return 1L << 20;
			case "soft1": return 1L << 21;
			case "soft2": return 1L << 22;
			}
			if (name.Length == 1 && name[0] >= '0' && name[0] <= '9')
			{
				return 1L << (name[0] - '0');
			}
			Debug.LogWarning("unknown key: " + name);
			return 0;
		}
	}
}

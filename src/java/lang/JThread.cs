using System.Threading;

namespace java.lang
{
	/// <summary>
	/// Java's Thread over a background System.Threading.Thread, so it never keeps the process
	/// alive.
	/// </summary>
	public class JThread
	{
		private readonly Thread thread_;

		public JThread(JRunnable runnable)
			: this(new ThreadStart(runnable.Run))
		{
		}

		public JThread(ThreadStart start)
		{
			thread_ = new Thread(start);
			thread_.IsBackground = true;
		}

		public void Start()
		{
			thread_.Start();
		}

		public static void Sleep(long ms)
		{
			Thread.Sleep((int)ms);
		}
	}
}

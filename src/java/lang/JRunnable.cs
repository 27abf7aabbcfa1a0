namespace java.lang
{
	/// <summary>
	/// Java's Runnable: the body a JThread runs.
	/// </summary>
	public interface JRunnable
	{
		void Run();
	}
}

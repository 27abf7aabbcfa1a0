using System;

namespace java.lang
{
	/// <summary>
	/// Java's System statics.
	/// </summary>
	public static class JSystem
	{
		/// <summary>
		/// Copies len elements between arrays of any element type; overlapping ranges are safe.
		/// </summary>
		public static void Arraycopy(object src, int srcPos, object dst, int dstPos, int len)
		{
			Array.Copy((Array)src, srcPos, (Array)dst, dstPos, len);
		}

		/// <summary>
		/// Milliseconds since the Unix epoch.
		/// </summary>
		public static long CurrentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		public static void Gc()
		{
			GC.Collect();
		}
	}
}

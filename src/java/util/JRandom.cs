using System;

namespace java.util
{
	/// <summary>
	/// Java's Random: the same 48-bit linear congruential generator, so a seed gives Java's
	/// sequence.
	/// </summary>
	public class JRandom
	{
		private const long MULTIPLIER = 0x5DEECE66DL;
		private const long MASK = (1L << 48) - 1;

		private long seed_;

		public JRandom()
			: this(DateTime.UtcNow.Ticks)
		{
		}

		public JRandom(long seed)
		{
			SetSeed(seed);
		}

		public void SetSeed(long seed)
		{
			seed_ = (seed ^ MULTIPLIER) & MASK;
		}

		/// <summary>
		/// Any int, negative ones included.
		/// </summary>
		public int NextInt()
		{
			unchecked
			{
				seed_ = (seed_ * MULTIPLIER + 0xBL) & MASK;
				return (int)(seed_ >> 16);
			}
		}
	}
}

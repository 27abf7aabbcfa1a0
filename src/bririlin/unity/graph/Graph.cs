namespace bririlin.unity.graph {
	/// <summary>
	/// Tweening between two values over a number of frames.
	/// </summary>
	public static class Graph {
		/// <summary>
		/// Curve 0: straight line.
		/// </summary>
		public const int EASING_NONE = 0;

		/// <summary>
		/// The value at step t (clamped to 0..duration) on the way from from to to. curve is a
		/// strength in percent: positive starts fast and slows down (ease out), negative starts
		/// slow and speeds up (ease in), 0 is linear. The fraction is r + curve/100 * r * (1 - r).
		/// </summary>
		public static int Easing( int from, int to, int duration, int t, int curve ) {
			if( t < 0 ) {
				t = 0;
			}
			if( t >= duration ) {
				return to;
			}
			long d = duration;
			return from + (int)((to - from) * (100L * t * d + (long)curve * t * (d - t)) / (100L * d * d));
		}
	}
}

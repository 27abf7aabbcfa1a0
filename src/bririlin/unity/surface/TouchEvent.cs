namespace bririlin.unity.surface
{
	/// <summary>A tap, in screen coordinates.</summary>
	public class TouchEvent
	{
		public readonly int x_;
		public readonly int y_;

		public TouchEvent(int x, int y)
		{
			x_ = x;
			y_ = y;
		}
	}
}

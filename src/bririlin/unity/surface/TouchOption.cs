namespace bririlin.unity.surface
{
	/// <summary>Extras of a touch area, built by chaining: flags, data, a drag track, margins, an extra value.</summary>
	public class TouchOption
	{
		/// <summary>Flag 16: a tap on the row already selected confirms it.</summary>
		internal int flags_;
		/// <summary>Scroll bar data {rows, rows shown, touch kind of the selection}.</summary>
		internal int[] data_;
		/// <summary>Drag track {x, y, w, h, steps across} in screen coordinates.</summary>
		internal int[] drag_;
		/// <summary>Area growth {left, right, top, bottom}.</summary>
		internal int[] margin_;
		/// <summary>A second value handed on with the area's own (0 = none); kind 0x10000 is a DoJa key code.</summary>
		internal int extend_;

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int flags)
		{
			TouchOption option = new TouchOption();
			option.flags_ = flags;
			return option;
		}

		public static TouchOption Create(int[] data)
		{
			TouchOption option = new TouchOption();
			option.data_ = data;
			return option;
		}

		/// <summary>A track w x h at (x, y) split into stepsX steps across (and stepsY down, unused: the tracks are flat).</summary>
		public static TouchOption Drag(int x, int y, int w, int h, int stepsX, int stepsY)
		{
			TouchOption option = new TouchOption();
			option.drag_ = new int[] { x, y, w, h, stepsX };
			return option;
		}

		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			margin_ = new int[] { left, right, top, bottom };
			return this;
		}

		public TouchOption Flag(int flag)
		{
			flags_ |= flag;
			return this;
		}

		public TouchOption ExtendValues(int value)
		{
			extend_ = value;
			return this;
		}
	}
}

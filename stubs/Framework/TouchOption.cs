// Stand-in for bririlin.unity.ui.TouchOption: the options of a touch area (read by surface.GameView).
namespace bririlin.unity.ui
{
	public class TouchOption
	{
		public int flag_;
		public int[] values_;					// Create(int[])
		public int[] margin_;					// Margin(left, right, top, bottom)
		public int[] extendValues_ = new int[0];
		public int[] drag_;					// Drag(x, y, w, h, steps, ?)

		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create(int flag) { return new TouchOption { flag_ = flag }; }
		public static TouchOption Create(int[] values) { return new TouchOption { values_ = values }; }
		public static TouchOption Drag(int x, int y, int w, int h, int steps, int arg) { return new TouchOption { drag_ = new int[] { x, y, w, h, steps, arg } }; }

		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			margin_ = new int[] { left, right, top, bottom };
			return this;
		}

		public TouchOption ExtendValues(params int[] values)
		{
			var v = new int[extendValues_.Length + values.Length];
			extendValues_.CopyTo(v, 0);
			values.CopyTo(v, extendValues_.Length);
			extendValues_ = v;
			return this;
		}

		public TouchOption Flag(int flag)
		{
			flag_ |= flag;
			return this;
		}
	}
}

// Stand-in for bririlin.unity.graph.Graph: the framework's easing curve (start -> end over `time` steps).
using System;

namespace bririlin.unity.graph
{
	public static class Graph
	{
		// power 0 = linear, > 0 eases out (fast start), < 0 eases in (slow start); |power| is a percentage of the curve.
		public static float Easing(float start, float end, float time, float now, float power)
		{
			double r = time <= 0 ? 1 : Math.Clamp(now / (double)time, 0, 1);
			double p = Math.Clamp(Math.Abs(power) / 100.0, 0, 1);
			double curve = power > 0 ? 1 - (1 - r) * (1 - r) : r * r;
			r = r * (1 - p) + curve * p;
			return (float)(start + (end - start) * r);
		}

		public static int Easing(int start, int end, int time, int now, int power)
		{
			return (int)Math.Round(Easing((float)start, (float)end, (float)time, (float)now, (float)power));
		}
	}
}

// Stand-in for bririlin.unity.math.BririlinMath (integer maths of the framework).
namespace bririlin.unity.math
{
	public static class BririlinMath
	{
		public static int Pow(int b, int e) { int r = 1; for (int i = 0; i < e; i++) r *= b; return r; }
	}
}

using System;
using java.lang;
using java.util;

namespace main
{
	/// <summary>
	/// 汎用の小物（配列操作・乱数・イージング）
	/// </summary>
	public static class Util {
		private static System.Random random_ = new System.Random();

		/// <summary>
		/// 0 以上 n 未満の乱数（n が 0 以下なら 0）
		/// </summary>
		public static int Random(int n) {
			if (n <= 0) {
				return 0;
			}
			return random_.Next(n);
		}

		/// <summary>
		/// 四捨五入して整数に
		/// </summary>
		public static int Around(double v) {
			return (int)System.Math.Round(v, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// 往復のイージング：start から end へ frames/2 で進み（減速）、残りで start へ戻る（加速）。
		/// type は減速の強さ（0:直線 〜 100:最大）。frames を過ぎたら start。
		/// </summary>
		public static int Easing2(int start, int end, int frames, int frame, int type) {
			if (frames <= 0 || frame <= 0 || frame >= frames) {
				return start;
			}
			float half = frames / 2f;
			float t = (frame <= half) ? frame / half : (frames - frame) / (frames - half);
			float k = System.Math.Max(0, System.Math.Min(100, type)) / 100f;
			t = t + k * t * (1f - t);
			return start + Around((end - start) * t);
		}

		/// <summary>
		/// 配列の要素 i と j を入れ替える
		/// </summary>
		public static void ArrayChange<T>(T[] ary, int i, int j) {
			T tmp = ary[i];
			ary[i] = ary[j];
			ary[j] = tmp;
		}

		/// <summary>
		/// Vector の要素 i と j を入れ替える
		/// </summary>
		public static void ArrayChange(Vector vec, int i, int j) {
			object[] elements = new object[vec.Size()];
			for (int n = 0; n < elements.Length; n++) {
				elements[n] = vec.ElementAt(n);
			}
			ArrayChange(elements, i, j);
			vec.RemoveAllElements();
			for (int n = 0; n < elements.Length; n++) {
				vec.AddElement(elements[n]);
			}
		}

		/// <summary>
		/// 配列の複製
		/// </summary>
		public static int[] ArrayCopy(int[] ary) {
			if (ary == null) {
				return null;
			}
			return (int[])ary.Clone();
		}

		/// <summary>
		/// 配列を値で埋める
		/// </summary>
		public static void ArrayInit(int[] ary, int value) {
			for (int i = 0; i < ary.Length; i++) {
				ary[i] = value;
			}
		}

		/// <summary>
		/// 二次元配列を値で埋める
		/// </summary>
		public static void ArrayInit(int[][] ary, int value) {
			for (int i = 0; i < ary.Length; i++) {
				ArrayInit(ary[i], value);
			}
		}

		/// <summary>
		/// index の要素を除いた配列を返す
		/// </summary>
		public static int[] ArrayRemove(int[] ary, int index) {
			int[] result = new int[ary.Length - 1];
			Array.Copy(ary, 0, result, 0, index);
			Array.Copy(ary, index + 1, result, index, ary.Length - index - 1);
			return result;
		}

		/// <summary>
		/// 履歴をずらして値を入れる。toBack が true なら後ろへずらして先頭に、false なら前へずらして末尾に。
		/// </summary>
		public static void ArrayShift(int[] ary, bool toBack, int value) {
			if (ary.Length == 0) {
				return;
			}
			if (toBack) {
				Array.Copy(ary, 0, ary, 1, ary.Length - 1);
				ary[0] = value;
			} else {
				Array.Copy(ary, 1, ary, 0, ary.Length - 1);
				ary[ary.Length - 1] = value;
			}
		}

		/// <summary>
		/// JInteger の Vector を int 配列に
		/// </summary>
		public static int[] IntegerVectorToIntAry(Vector vec) {
			int[] result = new int[vec.Size()];
			for (int i = 0; i < result.Length; i++) {
				result[i] = ((JInteger)vec.ElementAt(i)).IntValue();
			}
			return result;
		}

		/// <summary>
		/// 値の位置（なければ -1）
		/// </summary>
		public static int Search(int[] ary, int value) {
			for (int i = 0; i < ary.Length; i++) {
				if (ary[i] == value) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 合計
		/// </summary>
		public static int Sum(int[] ary) {
			int sum = 0;
			for (int i = 0; i < ary.Length; i++) {
				sum += ary[i];
			}
			return sum;
		}
	}
}

// Stand-in for the small helpers of bririlin.unity.util: Language, Log, StringUtil, BitUtil, DisplayMetrics, FastMath, MapChip.
using System;

namespace bririlin.unity.util
{
	public static class Language
	{
		public static string code_ = "ja-JP";

		public static string GetLanguageCode() { return code_; }
		public static bool Japanese() { return code_.StartsWith("ja"); }
	}

	// Log goes to standard error so the host's standard output stays the game's.
	public static class Log
	{
		public static void Info(object message) { Console.Error.WriteLine("LOG " + message); }
		public static void Info(string message, object arg) { Console.Error.WriteLine("LOG " + message + (arg == null ? "" : " " + arg)); }
	}

	public static class StringUtil
	{
		public static string Replace(string s, string from, string to) { return s.Replace(from, to); }
		public static string[] Split(string s, string separator) { return s.Split(separator); }
	}

	public static class BitUtil
	{
		public static bool Check(int value, int bits) { return (value & bits) != 0; }
		public static int Off(int value, int bits) { return value & ~bits; }
	}

	// The device's display: the host is a phone-sized 4-inch screen.
	public class DisplayMetrics
	{
		public static int HeightPixels = 1280;
		public static float YDPI = 320f;
	}

	public static class FastMath
	{
		public static float Sin(int degree) { return (float)Math.Sin(degree * Math.PI / 180.0); }
	}

	// One cell of the office map (16x8 px on the map plane).
	public class MapChip
	{
		public int xi_, yi_, drawX_, drawY_, type_;

		public MapChip(int xi, int yi) { xi_ = xi; yi_ = yi; }
		public int[] GetCenter() { return new int[] { drawX_ + 8, drawY_ + 4 }; }
	}
}

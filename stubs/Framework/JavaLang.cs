// Stand-in for the framework's java.lang helpers (Java-style Runnable, Object, Integer, Math, String and System calls).
using System;

namespace java.lang
{
	public interface JRunnable
	{
		void Run();
	}

	public class Object
	{
	}

	public class JInteger
	{
		int value_;

		public JInteger(int value) { value_ = value; }
		public int IntValue() { return value_; }
		public static int ParseInt(string s) { return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
		public override bool Equals(object o) { return o is JInteger && ((JInteger)o).value_ == value_; }
		public override int GetHashCode() { return value_; }
		public override string ToString() { return value_.ToString(); }
	}

	public static class JMath
	{
		public static int Abs(int v) { return v < 0 ? -v : v; }
		public static long Abs(long v) { return v < 0 ? -v : v; }
	}

	public static class JString
	{
		public static string ValueOf(object o) { return o == null ? "null" : o.ToString(); }
		public static string ValueOf(char c) { return c.ToString(); }
		public static string ValueOf(int v) { return v.ToString(); }
		public static string ValueOf(long v) { return v.ToString(); }
		public static string ValueOf(bool v) { return v ? "true" : "false"; }
	}

	public static class StringEx
	{
		public static int Length(string s) { return s == null ? 0 : s.Length; }
		public static char CharAt(string s, int i) { return s[i]; }
	}

	public static class JSystem
	{
		public static void Arraycopy(Array src, int srcPos, Array dst, int dstPos, int length) { Array.Copy(src, srcPos, dst, dstPos, length); }
		public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	}
}

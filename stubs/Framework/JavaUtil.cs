// Stand-in for the framework's java.util helpers: a java.util.Vector-like list of objects and JTool.MakeArray (Java's new T[a][b]).
using System;
using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		List<object> list_ = new List<object>();

		public void AddElement(object o) { list_.Add(o); }
		public object ElementAt(int i) { return list_[i]; }
		public object FirstElement() { return list_[0]; }
		public object LastElement() { return list_[list_.Count - 1]; }
		public void RemoveAllElements() { list_.Clear(); }
		public void RemoveElementAt(int i) { list_.RemoveAt(i); }
		public bool RemoveElement(object o) { int i = IndexOf(o); if (i < 0) return false; list_.RemoveAt(i); return true; }
		public int IndexOf(object o) { for (int i = 0; i < list_.Count; i++) if (Equals(list_[i], o)) return i; return -1; }
		public int Size() { return list_.Count; }
	}

	public static class JTool
	{
		// MakeArray<int[][]>(new int[] { a, b }) = Java's new int[a][b]
		public static T MakeArray<T>(int[] dims) { return (T)(object)Make(typeof(T), dims, 0); }

		static Array Make(Type type, int[] dims, int d)
		{
			Type elem = type.GetElementType();
			Array a = Array.CreateInstance(elem, dims[d]);
			if (d + 1 < dims.Length && elem.IsArray) {
				for (int i = 0; i < dims[d]; i++) a.SetValue(Make(elem, dims, d + 1), i);
			}
			return a;
		}
	}
}

// Stand-in for the framework's storage (bririlin.unity.util RecordStore, Property, JarInflater): records are files in RecordStore.Directory,
// a Property is a text file there, JarInflater opens a zip archive with System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace bririlin.unity.util
{
	public static class RecordStore
	{
		public static string Directory = "save";

		static string PathOf(int store, int id) { return Path.Combine(Directory, "rs" + store + "_" + id + ".dat"); }

		public static byte[] ReadRecord(int store, int id)
		{
			string path = PathOf(store, id);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		public static void WriteRecord(int store, int id, byte[] data)
		{
			System.IO.Directory.CreateDirectory(Directory);
			File.WriteAllBytes(PathOf(store, id), data);
		}

		public static void DeleteRecord(int store, int id) { File.Delete(PathOf(store, id)); }
	}

	public class Property
	{
		public int[] ints;
		public long[] lngs;
		public string[] strs;

		public Property(int intsNum, int lngsNum, int strsNum)
		{
			ints = new int[intsNum];
			lngs = new long[lngsNum];
			strs = new string[strsNum];
		}

		static string PathOf(string name) { return Path.Combine(RecordStore.Directory, name + ".prop"); }

		public static bool Exists(string name) { return File.Exists(PathOf(name)); }

		// line 1: ints, line 2: lngs (comma separated), then one escaped string per line
		public void Save(string name)
		{
			var sb = new StringBuilder();
			sb.Append(string.Join(",", ints)).Append('\n');
			sb.Append(string.Join(",", lngs)).Append('\n');
			foreach (string s in strs) sb.Append(s == null ? "\\N" : s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r")).Append('\n');
			System.IO.Directory.CreateDirectory(RecordStore.Directory);
			File.WriteAllText(PathOf(name), sb.ToString(), Encoding.UTF8);
		}

		public bool Load(string name)
		{
			if (!Exists(name)) return false;
			string[] lines = File.ReadAllText(PathOf(name), Encoding.UTF8).Split('\n');
			string[] iv = lines[0].Length == 0 ? new string[0] : lines[0].Split(',');
			string[] lv = lines[1].Length == 0 ? new string[0] : lines[1].Split(',');
			for (int i = 0; i < ints.Length && i < iv.Length; i++) ints[i] = int.Parse(iv[i]);
			for (int i = 0; i < lngs.Length && i < lv.Length; i++) lngs[i] = long.Parse(lv[i]);
			for (int i = 0; i < strs.Length && i + 2 < lines.Length; i++) strs[i] = Unescape(lines[i + 2]);
			return true;
		}

		static string Unescape(string s)
		{
			if (s == "\\N") return null;
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public class JarInflater : IDisposable
	{
		ZipArchive zip_;

		// data: the bytes of a zip archive (a missing record gives an empty archive)
		public JarInflater(byte[] data)
		{
			if (data != null) zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
		}

		public byte[] GetEntry(string name)
		{
			ZipArchiveEntry e = zip_ == null || name == null ? null : zip_.GetEntry(name);
			if (e == null) return null;
			using (Stream s = e.Open()) using (var m = new MemoryStream()) {
				s.CopyTo(m);
				return m.ToArray();
			}
		}

		public void Close()
		{
			if (zip_ != null) zip_.Dispose();
			zip_ = null;
		}

		public void Dispose() { Close(); }
	}
}

// Stand-in for the framework's storage (bririlin.unity.util RecordStore, Property, JarInflater): records are files in
// RecordStore.Directory, a Property holds the save values, JarInflater opens a zip archive with System.IO.Compression.
using System.IO;
using System.IO.Compression;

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
	}

	public class JarInflater
	{
		ZipArchive zip_;

		// data: the bytes of a zip archive (a missing record gives an empty archive)
		public JarInflater(byte[] data)
		{
			if (data != null) zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
		}

		public void Close()
		{
			if (zip_ != null) zip_.Dispose();
			zip_ = null;
		}
	}
}

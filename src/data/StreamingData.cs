/*
 * Lazily builds one shared ban-word list from a text file under the application folder and checks
 * names against it by substring, after both sides go through the same normalization. If the file
 * is missing, the list is empty and every check returns false.
 */
using System;
using System.IO;

namespace data
{
	/// <summary>
	/// 入力された名前の禁止語チェック。禁止語は res/banwords.txt（１行１語、# はコメント）。
	/// </summary>
	public class StreamingData
	{
		private static StreamingData instance_;
		private String[] banWords_;

		public static StreamingData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new StreamingData();
			}
			return instance_;
		}

		private StreamingData()
		{
			java.util.Vector words = new java.util.Vector();
			String path = Path.Combine(AppContext.BaseDirectory, "res", "banwords.txt");
			if (File.Exists(path))
			{
				foreach (String line in File.ReadAllLines(path))
				{
					String word = line.Trim();
					if (word.Length > 0 && !word.StartsWith("#"))
					{
						words.AddElement(Normalize(word));
					}
				}
			}
			banWords_ = new String[words.Size()];
			for (int i = 0; i < banWords_.Length; i++)
			{
				banWords_[i] = (String)words.ElementAt(i);
			}
		}

		// 全角・半角、大文字・小文字、ひらがな・カタカナの違いを無視して比べる
		private static String Normalize(String text)
		{
			// NFKC folds full-width letters and half-width katakana into one form before
			// lowercasing.
			String s = text.Normalize(System.Text.NormalizationForm.FormKC).ToLowerInvariant();
			char[] chars = s.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] >= 'ァ' && chars[i] <= 'ヶ')
				{
					// Full-width katakana in this range are moved onto the matching hiragana by a
					// fixed offset, so both scripts compare equal.
					chars[i] = (char)(chars[i] - 'ァ' + 'ぁ');
				}
			}
			// Half-width and full-width spaces are removed, so spaces typed inside a word still
			// match.
			return new String(chars).Replace(" ", "").Replace("　", "");
		}

		// 名前に禁止語が含まれているか
		public bool CheckIfHaveBanWord(String name)
		{
			// A null name is treated as containing no banned word.
			if (name == null)
			{
				return false;
			}
			String s = Normalize(name);
			for (int i = 0; i < banWords_.Length; i++)
			{
				if (s.Contains(banWords_[i]))
				{
					return true;
				}
			}
			return false;
		}
	}
}

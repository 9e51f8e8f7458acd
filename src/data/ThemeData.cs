/*
 * Holds a feature theme's cost, popularity and affinities with areas and keywords, and derives
 * experience from popularity the same way KeywordData does. Setup sizes the affinity arrays to the
 * loaded area and keyword tables with Fit, padding with 0 or truncating, and starts every
 * discovery flag as false. The static GetPopularity is shared with keywords: the base popularity
 * minus how often the id appears in the first three log entries, clamped to the range of the name
 * table.
 */
using System;
using main;

namespace data
{
	/// <summary>
	/// 特集テーマ。areaBonus_/keywordBonus_ はエリア・サブテーマとの相性（負:悪い 正:良い）、
	/// 一度組み合わせると findAreaBonus_/findKeywordBonus_ が立って相性が見えるようになる。
	/// 人気は元の人気 popular_ から、最近の号で続けて使った回数だけ下がる。
	/// </summary>
	public class ThemeData : LevelData
	{
		public static readonly String[] POPULARITY_NAMES = { "飽きられ", "普通", "人気", "大人気" };
		public static readonly int[] POPULARITY_COLORS = {
			bririlin.unity.ui.Graphics.GetColorOfRGB(128, 128, 128),
			bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30),
			bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 255),
			bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0)
		};
		public static readonly String[] BONUS_NAMES = { "相性×", "相性○", "相性◎" };

		public int icon_;								// アイコン
		public int cost_;								// 費用
		public int count_;								// 使った回数
		public int popular_ = 1;						// 元の人気（POPULARITY_NAMES の添字）
		public int[] areaBonus_;						// エリアとの相性
		public bool[] findAreaBonus_;					// エリアとの相性が分かったか
		public int[] keywordBonus_;						// サブテーマとの相性
		public bool[] findKeywordBonus_;				// サブテーマとの相性が分かったか

		public override void Setup()
		{
			areaBonus_ = Fit(areaBonus_, app_.areaData_.Length);
			keywordBonus_ = Fit(keywordBonus_, app_.keywordData_.Length);
			findAreaBonus_ = new bool[app_.areaData_.Length];
			findKeywordBonus_ = new bool[app_.keywordData_.Length];
		}

		public static int[] Fit(int[] src, int length)
		{
			int[] dst = new int[length];
			if (src != null)
			{
				// A null source gives all zeros, and source entries beyond length are dropped.
				Array.Copy(src, dst, Math.Min(src.Length, length));
			}
			return dst;
		}

		// 人気（最近３号で続けて使うほど下がる）
		public int GetPopularity()
		{
			return GetPopularity(popular_, app_.magazineThemeLog_, id_);
		}

		public static int GetPopularity(int popular, int[] log, int id)
		{
			int used = 0;
			// Only log[0] to log[2] are counted, and a null log counts as no uses.
			for (int i = 0; log != null && i < log.Length && i < 3; i++)
			{
				if (log[i] == id)
				{
					used++;
				}
			}
			// Example: base 3 used twice gives 1, and base 1 used three times clamps to 0.
			return AppData.Clamp(popular - used, 0, POPULARITY_NAMES.Length - 1);
		}

		// 発行ごとの経験値：人気があるほど多い
		public int GetExpUp()
		{
			// With popularity 0..3 this gives 10 to 40 experience.
			return 10 + 10 * GetPopularity();
		}

		public override void LevelUp()
		{
			base.LevelUp();
			app_.AddPopupMessage(0, form.MyFormBase.LT("ﾃｰﾏ『<co=60,100,200><0></co>』がLv<1>になりました", name_.Trim() + "\t" + level_));
		}

		public String GetAreaBonusName(int areaId)
		{
			return BonusName(areaBonus_[areaId]);
		}

		public String GetKeywordBonusName(int keywordId)
		{
			return BonusName(keywordBonus_[keywordId]);
		}

		public static String BonusName(int bonus)
		{
			// Any negative affinity maps to the first name, zero to the second and any positive
			// value to the third.
			return BONUS_NAMES[bonus < 0 ? 0 : (bonus == 0 ? 1 : 2)];
		}
	}
}

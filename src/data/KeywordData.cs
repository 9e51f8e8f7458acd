/*
 * Keyword row whose popularity is its base value minus recent uses in the magazine keyword log,
 * using the rule shared with ThemeData, and whose experience per use grows with that popularity.
 */
using System;
using main;

namespace data
{
	/// <summary>
	/// サブテーマ（切り口）。人気・経験値の決まりはテーマと同じ。
	/// </summary>
	public class KeywordData : LevelData
	{
		public int icon_;								// アイコン
		public int cost_;								// 費用
		public int count_;								// 使った回数
		public int popular_ = 1;						// 元の人気

		public int GetPopularity()
		{
			return ThemeData.GetPopularity(popular_, app_.magazineKeywordLog_, id_);
		}

		public int GetExpUp()
		{
			// Popularity is clamped to 0..3, so this yields 10 to 40.
			return 10 + 10 * GetPopularity();
		}

		public override void LevelUp()
		{
			base.LevelUp();
			app_.AddPopupMessage(0, form.MyFormBase.LT("ｻﾌﾞﾃｰﾏ『<co=60,100,200><0></co>』がLv<1>になりました", name_.Trim() + "\t" + level_));
		}
	}
}

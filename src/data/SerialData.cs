using System;
using main;

namespace data
{
	/// <summary>
	/// 連載。effect_ = {効果, 量}（効果 0:読者 1:人気 2:品質 3:文章 4:デザイン、2..4 は雑誌の
	/// パラメータ 0..2 を上げる）、量はレベルごとに半分ずつ増える。
	/// contract_ は契約金、cost_ は１号ごとの原稿料（レベルで上がる）。
	/// </summary>
	public class SerialData : LevelData
	{
		public static readonly String[] EFFNAMES = { "読者", "人気", "品質", "文章", "ﾃﾞｻﾞｲﾝ" };

		public int chara_;								// 作者
		public String explain_ = "";					// 説明
		public int contract_;							// 契約金
		public int cost_;								// 原稿料の基準
		public int[] effect_ = new int[0];				// 効果
		public int[] tendency_ = new int[2];			// 読者傾向 {性別, 年齢}
		public int[][] contractScript_ = new int[0][];	// 契約時のスクリプト

		// 効果 {効果, 量}（量はレベルで増える）
		public int[] GetEffect()
		{
			if (effect_.Length < 2)
			{
				return new int[0];
			}
			return new int[] { effect_[0], effect_[1] * (1 + level_) / 2 };
		}

		public String GetEffectText()
		{
			int[] effect = GetEffect();
			if (effect.Length == 0)
			{
				return "";
			}
			return (effect[1] >= 0 ? "+" : "") + effect[1];
		}

		// 原稿料：レベルごとに１割増し
		public int GetCost()
		{
			return cost_ * (100 + 10 * (level_ - 1)) / 100;
		}

		// 掲載ごとの経験値
		public int GetExpUp()
		{
			return 20 + 5 * level_;
		}

		public override void LevelUp()
		{
			base.LevelUp();
			app_.AddPopupMessage(0, form.MyFormBase.LT("連載『<co=60,100,200><0></co>』がLv<1>になりました", name_ + "\t" + level_));
		}
	}
}

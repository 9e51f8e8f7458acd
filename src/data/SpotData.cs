/*
 * Holds a shop's fixed data and derives its advertising pay, expected quality, experience gain,
 * culture and tax ranks and eviction terms from the level inherited from LevelData. Setup has to
 * run after the culture table is loaded: it resizes cultures_ to that table's length and allocates
 * one completion flag per level script. Level-ups go through LevelData and then post a popup
 * naming the shop and its new level.
 */
using System;
using main;

namespace data
{
	/// <summary>
	/// お店（区の施設で雑誌の広告主）。state_ 0:未発見 1:発見済み。
	/// フラグ 8:空き地に誘致できる 16:立ち退かせられる。
	/// 広告のレベル・経験値は LevelData、広告料 pay_ と期待品質 expect_ はレベルで上がる。
	/// cultures_[文化] と tax_ は区への貢献の基準で、ランクはレベルで上がる（0 なら貢献なし）。
	/// tendency_ = {性別（負:男性 正:女性）, 年齢（負:若者 正:大人）}。
	/// </summary>
	public class SpotData : LevelData
	{
		public static readonly String[] SUBGEN_NAMES = { "男性", "女性" };
		public static readonly int[] SUBGEN_COLORS = {
			bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 220),
			bririlin.unity.ui.Graphics.GetColorOfRGB(230, 80, 120)
		};
		public static readonly String[] SUBAGE_NAMES = { "若者", "大人" };
		public static readonly int[] SUBAGE_COLORS = {
			bririlin.unity.ui.Graphics.GetColorOfRGB(80, 180, 60),
			bririlin.unity.ui.Graphics.GetColorOfRGB(150, 100, 50)
		};
		public const int RANK_MAX = 5;

		public int icon_;								// アイコン
		public String short_ = "";						// 短い名前
		public String omit_ = "";						// 略称
		public String summary_ = "";					// 概要
		public String explain_ = "";					// 説明
		public int chara_;								// 店主
		public int contract_;							// 広告契約の費用
		public int[][] contractScript_ = new int[0][];	// 広告契約時のスクリプト
		public int pay_;								// 広告料の基準（0 なら広告を出さない）
		public int expect_;								// 期待品質の基準
		public int[] tendency_ = new int[2];			// 読者傾向
		public int[] cultures_ = new int[0];			// 文化への貢献
		public int tax_;								// 税の基準
		public int buildCost_;							// 誘致費用（区の予算）
		public int buildLand_ = 1;						// 使う土地
		public int buildWeek_ = 1;						// 工事の週
		public int[][][] lvupScripts_ = new int[0][][];	// レベルごとのスクリプト
		public bool[] completeLvupScripts_;				// レベルのスクリプトを済ませたか

		public override void Setup()
		{
			cultures_ = ThemeData.Fit(cultures_, app_.cultureData_.Length);
			completeLvupScripts_ = new bool[lvupScripts_.Length];
		}

		// 広告を出せるお店か
		public bool CheckAdvertise()
		{
			return pay_ > 0;
		}

		// 広告料：レベルごとに２割増し
		public int GetPay()
		{
			// Integer arithmetic: pay_ 150 at level 3 gives 150×140/100 = 210.
			return pay_ * (100 + 20 * (level_ - 1)) / 100;
		}

		// 期待品質：レベルごとに 10 上がる
		public int GetExpect()
		{
			return expect_ + 10 * (level_ - 1);
		}

		// 記事の品質に応じた上乗せ：期待品質で広告料の半分まで
		public int GetPayBonus(int quality)
		{
			// Expect is kept at least 1 so the division is defined, and quality is clamped to
			// 0..expect, so the bonus runs from 0 to half the pay. Example: pay 200, expect 40,
			// quality 20 gives 200×20/40/2 = 50.
			int expect = AppData.ClampMin(GetExpect(), 1);
			return GetPay() * AppData.Clamp(quality, 0, expect) / expect / 2;
		}

		// 広告で得る経験値：品質が高いほど多い
		public int GetExpUp(int quality)
		{
			return 10 + AppData.ClampMin(quality, 0) / 5;
		}

		// 文化のランク（貢献なしは -1）
		public int GetCultureRank(int culture)
		{
			// Culture ids past the fitted array, or a base value of 0 or less, mean no
			// contribution.
			if (culture >= cultures_.Length || cultures_[culture] <= 0)
			{
				return -1;
			}
			return Rank(cultures_[culture]);
		}

		// 税のランク（税なしは -1）
		public int GetTax()
		{
			if (tax_ <= 0)
			{
				return -1;
			}
			return Rank(tax_);
		}

		private int Rank(int value)
		{
			// A base value v maps to rank v-1, and every two levels above 1 add one rank, capped
			// at RANK_MAX; for example, value 2 at level 5 gives 1+2 = 3.
			return AppData.Clamp(value - 1 + (level_ - 1) / 2, 0, RANK_MAX);
		}

		// 立ち退きの費用と工事の週：誘致の半分
		public int GetEvictionCost()
		{
			return buildCost_ / 2;
		}

		public int GetEvictionWeek()
		{
			// Halves the build weeks but keeps at least one week, so a 1-week build also takes 1
			// week to evict.
			return AppData.ClampMin(buildWeek_ / 2, 1);
		}

		public override void LevelUp()
		{
			base.LevelUp();
			app_.AddPopupMessage(0, form.MyFormBase.LT("<co=60,100,200><0></co>の集客がLv<1>になりました", name_ + "\t" + level_));
		}
	}
}

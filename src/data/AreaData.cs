/*
 * Holds one exploration area's per-stage tables and the player's progress in them. The stage count
 * is the length of exploreLength_. Setup sizes the per-stage progress arrays to that count, so it
 * must run after the table is loaded and before any per-stage getter. Difficulty, cost and explore
 * ratio are derived from the static tables combined with the recorded visit counts and best
 * distances.
 */
using System;
using main;

namespace data
{
	/// <summary>
	/// エリア（取材先）。探検のステージごとに名前・長さ・難易度・費用を持つ。
	/// state_ 0:未発見 1:発見済み。level_ は一番奥のステージを踏破するたびに上がる（最大 3）。
	/// </summary>
	public class AreaData : BaseData
	{
		public const int LEVEL_MAX = 3;

		public int image_;								// 背景画像
		public int cost_;								// 特集に使う費用
		public int count_;								// 特集に使った回数
		public int level_ = 1;							// レベル
		public int exploreBg_;							// 探検の背景
		public int exploreRoad_;						// 探検の道
		public String[] stageNames_ = new String[0];	// ステージ名
		public int[] exploreLength_ = new int[0];		// ステージの長さ
		public int[] exploreDifficulty_ = new int[0];	// ステージの難易度（0..100）
		public int[] exploreCost_ = new int[0];			// ステージの探検費用
		public int giftMoney_ = 10;						// 宝箱のお金の基準
		public int arrivalStage_;						// 行けるようになった一番奥のステージ
		public int[] exploreCount_;						// ステージごとの探検回数
		public bool[] exploreNew_;						// ステージの NEW
		public bool[] exploreNewErase_;					// NEW を消す予約
		public int[] exploreStageMileage_;				// ステージで進んだ最長距離
		public int[] exploreStageRatio_;				// 前回までの探検率

		public override void Setup()
		{
			int n = GetStageNum();
			exploreCount_ = new int[n];
			exploreNew_ = new bool[n];
			exploreNewErase_ = new bool[n];
			exploreStageMileage_ = new int[n];
			exploreStageRatio_ = new int[n];
		}

		public override void Find()
		{
			base.Find();
			if (GetStageNum() > 0)
			{
				// Besides the base NEW mark, discovery marks only the first stage as NEW.
				exploreNew_[0] = true;
			}
		}

		public int GetStageNum()
		{
			return exploreLength_.Length;
		}

		public String GetName(int stage)
		{
			if (stage < 0 || stage >= stageNames_.Length)
			{
				// Stages without their own name, or out of range, show the area's name.
				return name_;
			}
			return stageNames_[stage];
		}

		public int GetExploreLength(int stage)
		{
			return exploreLength_[stage];
		}

		// 難易度：同じステージを探検するほど慣れて易しくなる（５回で約３分の２）
		public int GetDifficulty(int stage)
		{
			// Visits are capped at 5, so difficulty stops easing after five: base 60 with 5 visits
			// gives 60*100/150 = 40.
			int count = AppData.ClampMax(exploreCount_[stage], 5);
			return exploreDifficulty_[stage] * 100 / (100 + 10 * count);
		}

		// 難易度の星の数（半分の星を 1 と数えて 0..10）
		public static int GetDifficultStar(int difficulty)
		{
			// Rounds up to tenths, e.g. 41 gives 50/10 = 5 half-stars; values above 100 cap at 10.
			return AppData.Clamp((difficulty + 9) / 10, 0, 10);
		}

		// 探検費用：探検し尽くしたステージは半額
		public int GetExploreCost(int stage)
		{
			int cost = exploreCost_[stage];
			// Uses the better of the stored and current ratios, so a stage once fully explored
			// stays half price.
			if (GetExploreRatio(stage) >= 100)
			{
				cost /= 2;
			}
			return cost;
		}

		// 今の記録での探検率（進んだ距離の割合）
		public int CalcExploreStageRatio(int stage)
		{
			// Example: mileage 150 on length 200 gives 75. A length of 0 is divided as 1, and
			// mileage past the end caps at 100.
			return AppData.Clamp(exploreStageMileage_[stage] * 100 / AppData.ClampMin(exploreLength_[stage], 1), 0, 100);
		}

		// エリア全体の探検率（ステージの平均）
		public int GetExploreRatio()
		{
			int n = GetStageNum();
			if (n == 0)
			{
				return 0;
			}
			int sum = 0;
			for (int i = 0; i < n; i++)
			{
				sum += GetExploreRatio(i);
			}
			// Integer average, rounded down.
			return sum / n;
		}

		public int GetExploreRatio(int stage)
		{
			// exploreStageRatio_ keeps the earlier record, so the ratio never falls below it.
			return Math.Max(exploreStageRatio_[stage], CalcExploreStageRatio(stage));
		}

		// 宝箱のお金 {金額, ランク}：ランクと難易度が高いほど多い
		public int[] GetExploreGiftMoney(int rank)
		{
			// The stage comes from app_.exploreStage_, clamped to this area's stages.
			int stage = AppData.Clamp(app_.exploreStage_, 0, GetStageNum() - 1);
			// Example: giftMoney_ 10, rank 2, difficulty 40 gives 10*3*140/100 = 42.
			int money = giftMoney_ * (rank + 1) * (100 + GetDifficulty(stage)) / 100;
			return new int[] { money, rank };
		}
	}
}

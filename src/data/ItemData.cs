/*
 * Handles an item or a research row. Stock changes through AddStock, which floors at zero and
 * marks the item found on the first gain. ChangeState handles research: entering state 2 resets
 * progress, and 2→3 with a labType_ increments the shared per-type count in save data. GetLabCost
 * reads that count, so each finished research raises later costs of that type.
 */
using System;
using main;

namespace data
{
	/// <summary>
	/// 道具（category_ 0）と研究（category_ 1）。
	/// state_ 0:未発見 1:使える・研究できる 2:研究中 3:研究済み。
	/// フラグ 1:何個でも買える 2:道具メニューで使える 4:業者が売る 8:使っても減らない
	/// 16:記者に使う 32:雑誌制作中だけ使える 64:特集担当にだけ使える 256:探検中の人には使えない。
	/// labType_ は研究の種類（SAVEI_LAB_THEME_COUNT からの並び、-1:なし）、研究するたび費用が上がる。
	/// </summary>
	public class ItemData : BaseData
	{
		public const int FLAG_BUY_INFINITY = 1;
		public const int FLAG_USE_INFINITY = 8;

		public int itemId_;								// 道具の種類
		public int category_;							// 0:道具 1:研究
		public int image_;								// 画像
		public String explain_ = "";					// 説明
		public int price_;								// 値段
		public int stock_;								// 所有数
		public int points_;								// 使うのに要る知識ﾃﾞｰﾀ
		public int labType_ = -1;						// 研究の種類
		public int labCost_;							// 研究費用の基準
		public int labCostType_;						// 0:お金 1:知識ﾃﾞｰﾀ
		public int researchTime_;						// 研究の経過
		public int researchTimeMax_ = 1;				// 研究にかかる時間
		public int researchWait_;						// 研究完了のお知らせ待ち
		public int[][] purchaseScript_ = new int[0][];	// 手に入れた時のスクリプト
		public int[][] execsScript_ = new int[0][];		// 使った・研究し終えた時のスクリプト

		public int GetStock()
		{
			return stock_;
		}

		public void AddStock(int count)
		{
			// Stock never goes below 0, and any gain while undiscovered also calls Find.
			stock_ = AppData.ClampMin(stock_ + count, 0);
			if (count > 0 && state_ == 0)
			{
				Find();
			}
		}

		public bool CheckBuyInfinity()
		{
			return Check(FLAG_BUY_INFINITY);
		}

		// 使っても減らない道具を持っているか
		public bool CheckUseInfinity()
		{
			// Needs both the flag and at least one held.
			return Check(FLAG_USE_INFINITY) && stock_ > 0;
		}

		// 値段：何個でも買える物は持っている数だけ１割ずつ高くなる
		public int GetPrice()
		{
			if (CheckBuyInfinity())
			{
				// Example: price 100 with 3 held gives 130.
				return price_ + price_ * stock_ / 10;
			}
			return price_;
		}

		public int GetLabCostType()
		{
			return labCostType_;
		}

		// 研究費用：同じ種類の研究をするたびに２５％ずつ上がる
		public int GetLabCost()
		{
			int count = 0;
			if (labType_ >= 0)
			{
				count = app_.save_.ints[AppData.SAVEI_LAB_THEME_COUNT + labType_];
			}
			// Example: base 200 after 2 researches of the type gives 300.
			return labCost_ * (100 + 25 * count) / 100;
		}

		public override void ChangeState(int state)
		{
			// Resets progress only on entering state 2, not when state 2 is set again.
			if (state == 2 && state_ != 2)
			{
				researchTime_ = 0;
				researchWait_ = 0;
			}
			// Only the research-to-done step counts, so jumping to 3 from another state does not
			// raise costs.
			if (state == 3 && state_ == 2 && labType_ >= 0)
			{
				app_.save_.ints[AppData.SAVEI_LAB_THEME_COUNT + labType_]++;
			}
			base.ChangeState(state);
		}

		// 研究スクリプトが扱うお店（命令 NEW 3 n の n）
		public SpotData GetScriptSpot()
		{
			// The exec script is searched before the purchase script, and the first matching row
			// wins.
			int[][][] scripts = { execsScript_, purchaseScript_ };
			for (int s = 0; s < scripts.Length; s++)
			{
				for (int i = 0; i < scripts[s].Length; i++)
				{
					int[] row = scripts[s][i];
					if (row.Length >= 3 && row[0] == AppData.SCRIPT_NEW && row[1] == AppData.DATAKIND_SPOT)
					{
						// row[2] is used directly as an index into spotData_.
						return app_.spotData_[row[2]];
					}
				}
			}
			return null;
		}
	}
}

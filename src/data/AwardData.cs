using System;
using main;

namespace data
{
	/// <summary>
	/// 全国ﾀｳﾝ誌ｶｯﾌﾟの賞。state_ 0:未発見 1:募集中 2:廃止。毎年 month_ 月に、その前の１年に
	/// 発行した号から kind_ の基準（0:売上部数 1..:雑誌パラメータ kind_-1）で一番の号が
	/// border_ 以上なら受賞。bonus_ = {0, 知識ﾃﾞｰﾀ} か {1, 道具, 個数} の副賞。
	/// フラグ 2 は一度受賞すると廃止される賞。
	/// </summary>
	public class AwardData : BaseData
	{
		public const int PRIZE_LOG = 5;

		public int sponsor_;							// 主催の人物
		public String explain_ = "";					// 説明
		public int trophy_;								// トロフィーの画像
		public int month_;								// 発表の月
		public int kind_;								// 審査の基準
		public int border_;								// 受賞の下限
		public int[] bonus_ = new int[0];				// 副賞
		public bool bonusGet_;							// 副賞を受け取ったか
		public int[][] finishScript_ = new int[0][];	// 受賞後のスクリプト
		public bool noticeAbolition_;					// 廃止のお知らせ
		public int prizeCount_;							// 受賞回数
		public String[] prizeName_ = new String[PRIZE_LOG];	// 受賞した特集名（新しい順）
		public int[] prizeYear_ = { -1, -1, -1, -1, -1 };	// 受賞した年

		// この号の審査の値
		private int GetScore(game.Magazine magazine)
		{
			if (kind_ == 0)
			{
				return magazine.sales_;
			}
			return magazine.params_[kind_ - 1];
		}

		// 審査：date からの１年に発売した号で一番の号の magazines_ での位置（受賞なしは -1）
		public int Judge(int date)
		{
			int best = -1;
			int bestScore = border_ - 1;
			for (int i = 0; i < app_.magazines_.Size(); i++)
			{
				game.Magazine magazine = (game.Magazine)app_.magazines_.ElementAt(i);
				if (magazine == null || magazine.date_ < date || magazine.date_ >= date + 1000)
				{
					continue;
				}
				int score = GetScore(magazine);
				if (score > bestScore)
				{
					best = i;
					bestScore = score;
				}
			}
			return best;
		}
	}
}

using System;
using main;

namespace data
{
	/// <summary>
	/// レベルと経験値を持つ行（テーマ・サブテーマ・お店・連載）の共通部分。
	/// level_ は 1 から levelMax_ まで、次のレベルまでの経験値は expBase_ × 今のレベル。
	/// </summary>
	public class LevelData : BaseData
	{
		public int level_ = 1;							// レベル
		public int exp_;								// 経験値
		public int levelMax_ = 5;						// 最大レベル
		public int expBase_ = 100;						// 経験値の基準

		public bool CheckLevelMax()
		{
			return level_ >= levelMax_;
		}

		// 次のレベルに必要な経験値（最大なら -1）
		public int GetNextExp()
		{
			if (CheckLevelMax())
			{
				return -1;
			}
			return expBase_ * level_;
		}

		// レベルアップ：余った経験値は持ち越す
		public virtual void LevelUp()
		{
			int next = GetNextExp();
			if (next == -1)
			{
				return;
			}
			exp_ = AppData.ClampMin(exp_ - next, 0);
			level_++;
			if (CheckLevelMax())
			{
				exp_ = 0;
			}
		}
	}
}

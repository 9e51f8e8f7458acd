using System;
using main;

namespace data
{
	/// <summary>
	/// 事務所の家具・建物のモデル。seb_ は resChip_ のスプライト、向き（0..3）ごとに
	/// 上に乗る物の高さ onHeights_ と机の道具の位置 deskTools_ を持つ。
	/// </summary>
	public class ChipModel : BaseData
	{
		public int seb_;								// スプライト
		public int type_;								// 種類（Map の modelTypeTable_ の添字）
		public int[] onHeights_ = { 0, 0, 0, 0 };		// 向きごとの乗る高さ
		public int[][] deskTools_ = new int[0][];		// 向きごとの机の道具の位置 {x, y}

		public int GetOnHeight(int dir)
		{
			return onHeights_[dir % onHeights_.Length];
		}

		public int[] GetDeskToolPosition(int dir)
		{
			if (deskTools_.Length == 0)
			{
				return new int[] { 0, 0 };
			}
			return deskTools_[dir % deskTools_.Length];
		}
	}
}

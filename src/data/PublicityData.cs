using System;
using main;

namespace data
{
	/// <summary>
	/// 宣伝戦術。cost_ 費用、effect_[層] = {増減, 上限}、notability_[0] 注目度。
	/// </summary>
	public class PublicityData : BaseData
	{
		public int cost_;								// 費用
		public int[][] effect_ = new int[0][];			// 購読者層ごとの効果 {増減, 上限}
		public int[] notability_ = { 0 };				// 注目度（[0] が発行済み雑誌の宣伝ボーナス）
	}
}

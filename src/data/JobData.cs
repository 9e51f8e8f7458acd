using System;
using main;

namespace data
{
	/// <summary>
	/// 職業。lvupStatus_[レベル-1][ステータス] がレベルアップで伸びる量、
	/// statusRate_ はステータスへの補正（％）、needJob_ が needLevel_ に達すると就ける。
	/// </summary>
	public class JobData : BaseData
	{
		public int[][] lvupStatus_ = new int[0][];		// レベルアップでの伸び
		public int[] statusRate_ = { 100, 100, 100, 100, 100 };	// ステータス補正
		public int needJob_ = -1;						// 就くのに必要な職業
		public int needLevel_;							// その職業のレベル
	}
}

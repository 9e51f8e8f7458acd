using System;
using main;

namespace data
{
	/// <summary>
	/// 求人広告。cost_ 費用、entryNum_ 応募者数、entryRank_ 応募者の格、explain_ 説明、
	/// weeks_ 募集期間（週）。
	/// </summary>
	public class RecruitData : BaseData
	{
		public int cost_;								// 費用
		public int entryNum_;							// 応募者数
		public int entryRank_;							// 応募者の格
		public String explain_ = "";					// 説明
		public int weeks_ = 2;							// 募集期間（週）

		// 募集期間（フレーム）：１週は TIME_WEEK / FRAME_TIME フレーム
		public int GetTimeMax()
		{
			return weeks_ * AppData.TIME_WEEK / AppData.FRAME_TIME;
		}
	}
}

using System;
using main;

namespace data
{
	/// <summary>
	/// 教育（記者の研修）。effect_[i] = {伸び, 上限} が EFFIDSTATUS[i] のステータスに効く。
	/// cost_ が負なら研修で逆にお金がもらえる。energy_ は使う体力。
	/// </summary>
	public class TrainingData : BaseData
	{
		public static readonly int[] EFFIDSTATUS = { 1, 2, 3, 4 };

		public int cost_;								// 費用
		public int energy_;								// 使う体力
		public int[][] effect_ = new int[0][];			// 効果 {伸び, 上限}
		public int bonusRatio_;							// 大化けする確率（％）
		public int animation_;							// 研修中の体の動き（0:正面）
		public String execName_ = "";					// 研修中の表示

		// ステータスの増減を示す印 {リソース, フレーム}（変化しないなら null）
		public int[] GetEffectSebFrameStatus(int status)
		{
			for (int i = 0; i < effect_.Length && i < EFFIDSTATUS.Length; i++)
			{
				if (EFFIDSTATUS[i] != status || effect_[i][0] == 0)
				{
					continue;
				}
				return new int[] { AppData.RESCOM_PARAM_UP_DOWN, effect_[i][0] > 0 ? 0 : 1 };
			}
			return null;
		}
	}
}

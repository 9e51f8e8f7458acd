namespace main
{
	/// <summary>
	/// 探検のモード（apdat_.exploreMode_ に int で入る。値は AppData.EXPLOREMODE_* と同じ）
	/// </summary>
	public enum ExploreMode
	{
		NON = 0,			// 取材なし
		START = 1,			// メンバーが事務所を出るのを待つ
		OPEN = 2,			// 開始演出
		MOVE = 3,			// 移動中
		EVENT_START = 4,	// イベント発生
		CLOSE = 5,			// ゴール
		EVENT_BREAK = 6,	// 壁を壊す
		OUT = 7,			// 逃げ帰る
		BANK_BREAK = 8,		// 事務所（銀行）
	}
}

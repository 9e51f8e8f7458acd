namespace main
{
	/// <summary>
	/// 探検のお金・知識・テーマ箱の状態（[6]。AppData.EGIFTSTATE_GET と同じ）
	/// </summary>
	public enum ExploreGiftBoxState
	{
		CLOSED = 0,			// 未取得
		OPENING = 1,		// 取得済み（開く演出中）
	}
}

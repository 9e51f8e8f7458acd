namespace main
{
	/// <summary>
	/// 探検中の取材員の状態（CHARA オブジェクトの [6]）。
	/// 5,6,7 は GameForm.4.cs が数値で使う（壁への助走・突撃・跳ね返り）
	/// </summary>
	public enum ExploreCharaState
	{
		IDLE = 0,			// 立ち
		MOVE = 1,			// 歩き
		WIN = 2,			// 喜び（ゴール）
		EVENT_END = 3,		// 建物に入った（隊から抜ける）
		EVENT_WAIT = 4,		// 調べている
		APPEAR = 8,			// 登場（待機反応）
		EVENT_START = 9,	// 発見（知識データ獲得）
	}
}

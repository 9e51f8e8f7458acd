namespace main
{
	/// <summary>
	/// 探検中の取材員の状態（CHARA オブジェクトの [6]。値は AppData.ECHARASTATE_* と同じ）。
	/// 壁では 5 で助走して突撃し、壊せば 6（EVENT_START：知識データを得て隊が進む）、
	/// 壊せなければ 7（EVENT_END：力を使い果たして隊を抜け、次の人が突撃する）
	/// </summary>
	public enum ExploreCharaState
	{
		IDLE = 0,			// 立ち
		MOVE = 1,			// 歩き
		WIN = 2,			// 喜び（ゴール）
		EVENT_WAIT = 4,		// 調べている
		EVENT_START = 6,	// 壁を壊した（ATTACK_S）
		EVENT_END = 7,		// 跳ね返された（ATTACK_F）→ 隊を抜ける
		APPEAR = 8,			// 登場（待機反応）
	}
}

namespace main
{
	/// <summary>
	/// 探検オブジェクト int[14] の添字（AppData.EOBJP_* と同じ）
	/// </summary>
	public enum ExploreObjectIndex
	{
		EVENT_X = 2,		// Ｘ座標
		EVENT_Y = 3,		// Ｙ座標
		FRAME = 5,			// 遷移開始フレーム
		MOVING_X = 10,		// 隊が止まる／拾うＸ座標（トリガー）
		EMOTION_X = 12,		// 吹き出しＩＤ
		EMOTION_Y = 13,		// 吹き出し表示時間
	}
}

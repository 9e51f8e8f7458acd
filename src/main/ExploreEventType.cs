namespace main
{
	/// <summary>
	/// 探検イベントの種類（data.ExploreEventData.type_）
	/// </summary>
	public enum ExploreEventType
	{
		LOG = 0,			// 記録するだけ（自動で成功）
		WALL = 1,			// 壊す壁
		HIDDEN = 2,			// なぞ（調査ダイアログ）
	}
}

namespace main
{
	/// <summary>
	/// 探検オブジェクトの種類（exploreObjects_ の int[] の [0]。値は AppData.EOBJTYPE_* と同じ）
	/// </summary>
	public enum ExploreObject
	{
		EVENT = 0,			// イベント
		WALL = 1,			// 静止画（壁の絵）。フレームは進まない
		CHARA = 3,			// 取材員
		EFFECT = 4,			// エフェクト
		MONEY = 5,			// お金
		POINT = 6,			// 知識
		THEME = 7,			// テーマ
		BANK = 8,			// 事務所（銀行）
	}
}

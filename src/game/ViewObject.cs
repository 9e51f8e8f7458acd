namespace game
{
	/// <summary>
	/// 小さなビュー（企画会議など）に置く描画物。SubForm が InsertGameObject で Ｚソートに入れる。
	/// </summary>
	public class ViewObject
	{
		public int type_;			// GOBJTYPE_*（2 = 人物）
		public int id_;				// キャラＩＤ（人物）／チップＩＤ
		public int x_;				// ビュー内Ｘ
		public int y_;				// ビュー内Ｙ（足元）
		public int h_;				// 高さ（椅子に座ると座面の高さ）
		public int dir_;			// 向き 0上 1右 2下 3左
		public int seb_;			// 体の型（RESBODY_*）またはスプライト
		public int frame_;			// フレーム
		public Building on_;		// 乗っている建物（椅子）。Ｚ順はこの後
		public object[] comment_;	// 発言 { int[] {キャラ, 左右, 発声カウント, 吹き出し}, TextLayout }

		public ViewObject(int type, int id, int x, int y, int dir, int seb)
		{
			type_ = type;
			id_ = id;
			x_ = x;
			y_ = y;
			dir_ = dir;
			seb_ = seb;
		}
	}
}

using System;
using main;

namespace data
{
	/// <summary>
	/// 探検中に出会うイベント（壁・謎・記録など、type_ は ExploreEventType）。
	/// state_ 0:未発見 1:発見 2:解決済み。findsScript_ は見つけた時、execsScript_ は解決した時に
	/// 実行される（先頭の命令 0/32 がお金）。project_ の事業が終わるまでは立ち寄れない。
	/// </summary>
	public class ExploreEventData : BaseData
	{
		public int type_;								// 種類（ExploreEventType）
		public int chara_;								// 担当の人物
		public int area_;								// 出るエリア
		public int stage_;								// 出るステージ
		public int pos_;								// 出る位置（ステージの始めからの距離）
		public int durability_;							// 壁の耐久力（0 なら難易度から）
		public int difficultyRatio_ = 100;				// 難しさの倍率（％）
		public int project_ = -1;						// 必要な事業（-1:なし）
		public int[][] findsScript_ = new int[0][];		// 発見時のスクリプト
		public int[][] execsScript_ = new int[0][];		// 解決時のスクリプト

		// 必要な事業がまだ終わっていないか（true なら立ち寄れない）
		public bool CheckProject()
		{
			if (project_ < 0)
			{
				return false;
			}
			ProjectData project = app_.projectData_[project_];
			return project.state_ != 3 && project.state_ != 4;
		}
	}
}

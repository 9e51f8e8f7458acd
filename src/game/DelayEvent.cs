namespace game
{
	/// <summary>
	/// 後で実行するスクリプト。GameForm が毎フレーム wait_ を減らし、0 になったら
	/// save_.ints[SAVEI_TALK_CHARA] = chara_ にして script_ を line_ から実行する。
	/// hour_ が -1 でなければ、その時刻になるまで待ち始めない。
	/// </summary>
	public class DelayEvent
	{
		public int[][] script_;	// スクリプト（コマンドの列）
		public int line_;			// 開始位置
		public int wait_;			// 待ちフレーム
		public int hour_;			// 待ち始める時刻（-1 ですぐ）
		public int chara_;			// 会話相手
		public string args_;		// 文字列引数（タブ区切り）
		public int[] argi_;			// 整数引数

		public DelayEvent(int[][] script, int line, int wait, int hour, int chara, string args, int[] argi)
		{
			script_ = script;
			line_ = line;
			wait_ = wait;
			hour_ = hour;
			chara_ = chara;
			args_ = args;
			argi_ = argi;
		}
	}
}

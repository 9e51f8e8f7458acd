using System;
using main;

namespace data
{
	/// <summary>
	/// ゲーム画面イベント。eventData_ はイベント ID で引き、script_ を ExecEvent が実行する。
	/// </summary>
	public class EventData : BaseData
	{
		public int[][] script_ = new int[0][];			// スクリプト
	}
}

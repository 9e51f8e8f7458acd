namespace main
{
	/// <summary>
	/// ビルドごとの定義
	/// </summary>
	public static class GameDefines {
		// 正式版の案内ページ（体験版の終了・システムメニューから開く）
		public const string URL_SITE = "http://game-site.example/android/";
		// 終了時に SDK の終了処理を呼ぶか（呼ばない：確認ダイアログで終了）
		public static bool B_NeedCallSDKQuit = false;
		// メインメニュー右のショートカットボタンを出すか
		public static bool isshowbutton = false;
	}
}

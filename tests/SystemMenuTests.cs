/*
 * Drives the system and information menus by counting rows up from the bottom of the game menu,
 * then checks window types, screen text and save data. Two tests call Restart and read back what
 * was stored. The game save must survive a restart for continuing, and the system save for
 * settings.
 */
using bririlin.unity.ui;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The system menu (save, settings, manual, high score, quit, back to the title), continuing from
	/// the title, and the information menu (office info, back numbers).
	/// </summary>
	public class SystemMenuTests
	{
		// ゲームメニュー：下から up 行目（システム 1、情報 2。町の行があってもずれない）の sub 行目
		static void Menu(GameDriver game, int up, int sub)
		{
			// With up 0 the cursor stays on the first row, the magazine menu, which
			// InformationShowsBackNumberAndAccounts uses.
			game.Key(Canvas.KEY_SOFT1);
			for (int i = 0; i < up; i++) game.Key(Canvas.KEY_UP, 2);
			game.Key(Canvas.KEY_ENTER);
			for (int i = 0; i < sub; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER);
		}

		static GameDriver Start() => GameDriver.Start("ひかり通信");

		[Fact]
		public void SavedGameContinuesFromTitle()
		{
			GameDriver game = Start();
			game.Frames(200);
			game.CloseTalks();
			// These three save ints are compared as the date; with money and the names, they must
			// come back unchanged after Restart and continuing.
			int[] date = { game.Apdat.save_.ints[0], game.Apdat.save_.ints[1], game.Apdat.save_.ints[2] };
			long money = game.Apdat.save_.lngs[AppData.SAVEL_MONEY];
			game.Key(Canvas.KEY_SOFT1);			// メニュー
			// The second Soft1 saves at once and shows the completion window, type 13.
			game.Key(Canvas.KEY_SOFT1, 10);		// セーブ
			Assert.Equal(13, game.TopType);
			Assert.Contains("ゲームセーブ完了", game.Strings);
			game.Key(Canvas.KEY_ENTER);

			game.Restart();
			game.Frames(60);
			game.Key(Canvas.KEY_ENTER);			// つづきから
			Assert.Equal(8, game.TopType);
			// Loading the autosave warns that the save will be overwritten. Answering no leaves
			// the continue window, type 8, open and loads nothing.
			game.Key(Canvas.KEY_DOWN);			// オートセーブから：上書きの確認に「いいえ」
			game.Key(Canvas.KEY_ENTER);
			Assert.Contains("上書きされます", game.Strings);
			game.Key(Canvas.KEY_ENTER);
			Assert.Equal(8, game.TopType);
			game.Key(Canvas.KEY_UP);
			game.Key(Canvas.KEY_ENTER, 10);		// つづきから（セーブ）
			Assert.IsType<form.GameForm>(FormManager.GetInstance().GetForm(0));
			Assert.Equal(date, new[] { game.Apdat.save_.ints[0], game.Apdat.save_.ints[1], game.Apdat.save_.ints[2] });
			Assert.Equal(money, game.Apdat.save_.lngs[AppData.SAVEL_MONEY]);
			Assert.Equal("ひかり通信", game.Apdat.save_.strs[AppData.SAVES_NAME]);
			Assert.Equal("みどり町", game.Apdat.save_.strs[AppData.SAVES_TNAME]);
		}

		[Fact]
		public void SettingSurvivesRestart()
		{
			GameDriver game = Start();
			int bgm = game.Apdat.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL];
			Menu(game, 1, 1);					// システム -> 設定
			Assert.Equal(11, game.TopType);
			// The BGM level is in sysSave_ and survives Restart. Game speed is in save_ and stays
			// 0, because it is locked until the game is cleared.
			game.Key(Canvas.KEY_RIGHT);			// BGM +1
			for (int i = 0; i < 3; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_LEFT);			// 速度：クリアするまで変えられない
			Assert.Equal(0, game.Apdat.save_.ints[AppData.SAVEI_GAME_SPEED]);
			Assert.Contains("ｹﾞｰﾑをｸﾘｱすると変更できます", game.Strings);
			game.Key(Canvas.KEY_SOFT2);			// 戻る（システムセーブ）

			game.Restart();
			game.Frames(60);
			Assert.Equal(bgm + 1, game.Apdat.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL]);
		}

		// 決定（画面のタップ）でページが進み、最後はクレジット
		[Fact]
		public void ManualPagesToCredits()
		{
			GameDriver game = Start();
			Menu(game, 1, 2);					// システム -> 遊び方
			Assert.Equal(12, game.TopType);
			// The manual opens on page 1, so pages - 1 Enters reach the last page: 10 pages need
			// 9. That page must show pages/pages and the credits.
			int pages = game.Apdat.manualTexts_.Length;
			for (int i = 1; i < pages; i++) game.Key(Canvas.KEY_ENTER);
			Assert.Equal(12, game.TopType);
			Assert.Contains("遊び方 " + pages + "/" + pages, game.Strings);
			Assert.Contains("このゲームについて", game.Strings);
			Assert.Contains(game.Strings, s => s.EndsWith(" Lite版"));
			game.Key(Canvas.KEY_SOFT2);
			Assert.IsType<form.GameForm>(game.Top);
		}

		[Fact]
		public void HighScoreIsForFullVersion()
		{
			GameDriver game = Start();
			Menu(game, 1, 3);					// システム -> ハイスコア
			// Type 0 is a talk, not the ranking; no RankForm may be anywhere in the stack.
			Assert.Equal(0, game.TopType);
			game.Frames(60);
			Assert.Contains("ハイスコアは正式版でご利用頂けます!!", string.Concat(game.Strings));
			for (int i = 0; i < FormManager.GetInstance().GetFormsNum(); i++) {
				Assert.IsNotType<form.RankForm>(FormManager.GetInstance().GetForm(i));
			}
		}

		// 終了は確認してから。タイトルへ戻る（id 9）は保存しない
		[Fact]
		public void QuitAndBackToTitleAskFirst()
		{
			GameDriver game = Start();
			Menu(game, 1, 4);					// システム -> ゲーム終了
			Assert.Contains("ゲームを終了します", game.Strings);
			game.Key(Canvas.KEY_ENTER);			// いいえ
			// Answering no returns to the system menu, type 7, with the game still running.
			Assert.Equal(7, game.TopType);
			Assert.False(game.Ended);

			// Down moves to the back-to-title row; Left switches the prompt to yes before
			// confirming.
			game.Key(Canvas.KEY_DOWN);
			game.Key(Canvas.KEY_ENTER);
			Assert.Contains("タイトルへ戻りますか？", game.Strings);
			game.Key(Canvas.KEY_LEFT);			// はい
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.IsType<form.TitleForm>(game.Top);
			Assert.Equal(1, FormManager.GetInstance().GetFormsNum());
			// No continue row appears, since nothing was saved, and the title music is playing
			// again.
			Assert.DoesNotContain("つづきから", game.Strings);
			Assert.Equal(AppData.RESSOUND_TITLE_MAE, bririlin.unity.sound.Sound.bgm_);

			// A new game starts from this title; quitting with yes then sets Ended.
			game.NewGame("あおば町", "あおば通信");
			game.CloseTalks();
			Assert.Equal("あおば通信", game.Apdat.save_.strs[AppData.SAVES_NAME]);
			Menu(game, 1, 4);
			game.Key(Canvas.KEY_LEFT);			// はい
			game.Key(Canvas.KEY_ENTER);
			Assert.True(game.Ended);
		}

		// 発行を終えた号がバックナンバーに載り、その売上額が出版情報の年間収支に出る
		[Fact]
		public void InformationShowsBackNumberAndAccounts()
		{
			GameDriver game = Start();
			Menu(game, 2, 3);					// 情報 -> バックナンバー（まだない）
			Assert.Contains("雑誌はありません", game.Strings);
			game.CloseTalks();
			game.Key(Canvas.KEY_SOFT2);
			game.Key(Canvas.KEY_SOFT2);

			// 記者を二人入れて、最初の取材先・テーマ・切り口のまま制作開始
			game.Apdat.characters_[4].ChangeState(2);
			game.Apdat.characters_[5].ChangeState(2);
			game.Frames(100);
			Menu(game, 0, 0);					// 雑誌 -> 雑誌を作る
			game.CloseTalks();
			for (int i = 0; i < 4; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER);
			game.Key(Canvas.KEY_ENTER);			// この内容で作成します：はい
			// Waits until the first issue exists and CheckBacknumber reports it, at most 300
			// rounds of 20 frames. Enter is pressed on any window so each step goes on.
			for (int i = 0; i < 300 && !(game.Apdat.magazines_.Size() > 0 && ((global::game.Magazine)game.Apdat.magazines_.ElementAt(0)).CheckBacknumber()); i++) {
				game.Frames(20);
				game.CloseTalks();
				if (game.TopType != -1) game.Key(Canvas.KEY_ENTER, 10);
			}
			global::game.Magazine magazine = (global::game.Magazine)game.Apdat.magazines_.ElementAt(0);
			Assert.True(magazine.CheckBacknumber());
			game.CloseTalks();

			Menu(game, 2, 3);
			Assert.Equal(form.SubForm.TYPE_BACKNUMBER, game.TopType);
			Assert.Contains("ひかり通信 1号", game.Strings);
			game.Key(Canvas.KEY_ENTER);
			Assert.Equal(form.SubForm.TYPE_BACKNUMBER_INFO, game.TopType);
			Assert.Contains(magazine.featureName_, game.Strings);
			// Both amounts use YEN in 10000-yen units. profit_ is in yen, so it is divided first:
			// 1234567 shows as 123.
			string cost = form.MyFormBase.YEN(magazine.cost_, "万円");
			string sales = form.MyFormBase.YEN(magazine.profit_ / 10000, "万円");
			Assert.Contains(cost, game.Strings);
			Assert.Contains(sales, game.Strings);
			game.Key(Canvas.KEY_SOFT2);
			game.Key(Canvas.KEY_SOFT2);

			Menu(game, 2, 1);					// 情報 -> 出版情報：概要、購読者、収支
			Assert.Equal(form.SubForm.TYPE_OFFICE_INFO, game.TopType);
			Assert.Contains("ひかり通信", game.Strings);
			// Right moves through the info pages; Down then shows the yearly accounts, where the
			// magazine income must equal the same sales amount.
			game.Key(Canvas.KEY_RIGHT);
			Assert.Contains("合計", game.Strings);
			game.Key(Canvas.KEY_RIGHT);
			game.Key(Canvas.KEY_DOWN);			// 年間収支：雑誌の収入はこの号の売上額
			Assert.Contains("年間収支", game.Strings);
			Assert.Contains(sales, game.Strings);
		}
	}
}

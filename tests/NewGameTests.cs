/*
 * Plays from a fresh GameDriver through the title and the name input, then checks the play screen,
 * the opening talk, the office view and the game menu. Key presses change which form is on top of
 * FormManager's stack. Tests check either the top form's type number or the text on screen. Tests
 * that only care about later behaviour call NewGame to skip the title.
 */
using System.Linq;
using bririlin.unity.ui;
using Xunit;

namespace Tests
{
	/// <summary>
	/// New game: title -> name input (town, magazine, banned word refused) -> play screen, opening talk, game menu.
	/// </summary>
	public class NewGameTests
	{
		/// <summary>
		/// Refusal text for a banned name, compared with the screen strings exactly as written.
		/// </summary>
		const string BANNED_MESSAGE = "不可使用禁用词，请重试";

		[Fact]
		public void NewGameFromTitleToPlayScreen()
		{
			GameDriver game = new GameDriver();
			game.Frames(60);
			Assert.Contains("はじめから", game.Strings);
			game.Key(Canvas.KEY_ENTER);
			Assert.Equal(form.SubForm.TYPE_NEWGAME, game.TopType);
			form.SubForm names = (form.SubForm)game.Top;

			// Row 0 is the town and row 1 the magazine; textAry_[1] below holds the magazine name.
			game.Key(Canvas.KEY_ENTER, 1);		// あなたの町
			game.Type("みどり町");
			game.Frames(5);
			game.Key(Canvas.KEY_DOWN);
			game.Key(Canvas.KEY_ENTER, 1);		// 雑誌の名前：禁止語は断られ、名前は元のまま
			game.Type("バカ新聞");
			game.Frames(5);
			// The refusal shows as window type 1. さくら通信 is the default magazine name, kept because
			// the banned entry was refused. Closing the talk must return to the same names form,
			// not a new one.
			Assert.Equal(1, game.TopType);
			Assert.Contains(BANNED_MESSAGE, game.Strings);
			Assert.Equal("さくら通信", names.textAry_[1]);
			game.CloseTalks();
			Assert.Same(names, game.Top);
			game.Key(Canvas.KEY_ENTER, 1);
			game.Type("みどり通信");
			game.Frames(5);
			Assert.Contains("みどり通信", game.Strings);
			game.Key(Canvas.KEY_DOWN);
			game.Key(Canvas.KEY_ENTER, 30);		// ゲームをスタートする

			// 遊ぶ画面と、最初の会話
			Assert.IsType<form.GameForm>(FormManager.GetInstance().GetForm(0));
			Assert.Equal(0, game.TopType);
			Assert.Contains("みな子", game.Strings);
			game.CloseTalks();
			Assert.IsType<form.GameForm>(game.Top);
			Assert.Equal("みどり町", game.Apdat.save_.strs[main.AppData.SAVES_TNAME]);
			// The play screen starts at year 1, month 4, with 2000 in 10000-yen units.
			Assert.Contains(game.Strings, s => s.StartsWith("1年4月"));
			Assert.Contains("みどり通信", game.Strings);
			Assert.Contains("2,000万円", game.Strings);

			// ゲームメニューを開いて閉じる
			game.Key(Canvas.KEY_SOFT1);
			Assert.Equal(2, game.TopType);
			game.Key(Canvas.KEY_SOFT2);
			Assert.IsType<form.GameForm>(game.Top);
		}

		[Fact]
		public void OpeningTalkRunsOnce()
		{
			GameDriver game = new GameDriver();
			game.NewGame("みどり町", "みどり通信");
			Assert.Equal(0, game.TopType);
			game.CloseTalks();
			game.Frames(300);
			Assert.IsType<form.GameForm>(game.Top);
			// eventNum_ counts runs of the opening event; after 300 more frames it must still be
			// 1.
			Assert.Equal(1, game.Apdat.eventNum_[main.AppData.EVENT_NEWGAME]);
		}

		// 家具と人は事務所の表示（トップバーとお知らせバーの間）に描かれ、人は動く
		[Fact]
		public void PeopleMoveInsideTheOfficeView()
		{
			GameDriver game = new GameDriver();
			game.NewGame("みどり町", "みどり通信");
			game.CloseTalks();
			game.Frames(2);
			Assert.True(game.Apdat.allHumans_.Size() >= 2);
			// Positions are sampled twice, 200 frames apart; the test passes if any human changed
			// x or y.
			int[][] before = Positions(game);
			game.Frames(200);
			int[][] after = Positions(game);
			Assert.Contains(Enumerable.Range(0, before.Length), i => before[i][0] != after[i][0] || before[i][1] != after[i][1]);
			int top = form.GameForm.VIEW_Y;
			int bottom = main.GameMain.SCREEN_H - form.GameForm.BOTTOM_INFO_BAR;
			for (int i = 0; i < game.Apdat.allHumans_.Size(); i++) {
				game.Human h = (game.Human)game.Apdat.allHumans_.ElementAt(i);
				Assert.InRange(h.drawX_, 0, main.GameMain.SCREEN_W);
				// drawY_ less the figure's height must lie between VIEW_Y and the top of the
				// bottom info bar.
				Assert.InRange(h.drawY_ - h.GetHeight(), top, bottom);
			}
			form.GameForm gf = game.Apdat.frmGame_;
			for (int i = 0; i < game.Apdat.map_.buildings_.Size(); i++) {
				game.Building b = (game.Building)game.Apdat.map_.buildings_.ElementAt(i);
				// A building's y is turned into screen space by adding VIEW_Y and subtracting the
				// camera offset camY_.
				Assert.InRange(b.mapchip_.drawY_ + form.GameForm.VIEW_Y - gf.camY_, top, bottom);
			}
		}

		/// <summary>
		/// Snapshot of each human's map x and y in allHumans_ order, so two snapshots compare by
		/// index.
		/// </summary>
		static int[][] Positions(GameDriver game)
		{
			return Enumerable.Range(0, game.Apdat.allHumans_.Size())
				.Select(i => (game.Human)game.Apdat.allHumans_.ElementAt(i))
				.Select(h => new int[] { h.x_, h.y_ }).ToArray();
		}

		// ゲームメニューの下のメニュー（雑誌 3・記者 4・経営 6・情報 5・システム 7）は開いて、戻るで閉じる
		[Fact]
		public void GameMenuSubMenusOpenAndClose()
		{
			GameDriver game = new GameDriver();
			game.NewGame("みどり町", "みどり通信");
			game.CloseTalks();
			game.Key(Canvas.KEY_SOFT1);
			// items are menu rows, and types are the window each row opens. at is not reset,
			// because Back returns to the game menu with the cursor left on the same row. Only the
			// remaining Downs are pressed: going from row 1 to row 3 takes two.
			int[] items = { 0, 1, 3, 4, 5 };
			int[] types = { 3, 4, 6, 5, 7 };
			int at = 0;
			for (int i = 0; i < items.Length; i++) {
				for (; at < items[i]; at++) {
					game.Key(Canvas.KEY_DOWN);
				}
				game.Key(Canvas.KEY_ENTER);
				Assert.Equal(types[i], game.TopType);
				game.Key(Canvas.KEY_SOFT2);
				Assert.Equal(2, game.TopType);
			}
			game.Key(Canvas.KEY_SOFT2);
			Assert.IsType<form.GameForm>(game.Top);
		}

		// 名前入力の「戻る」はタイトルへ：ゲームは始まらない
		[Fact]
		public void BackFromNameInputReturnsToTitle()
		{
			GameDriver game = new GameDriver();
			game.Frames(60);
			game.Key(Canvas.KEY_ENTER);
			Assert.Equal(form.SubForm.TYPE_NEWGAME, game.TopType);
			game.Key(Canvas.KEY_SOFT2);
			Assert.IsType<form.TitleForm>(game.Top);
			// Only the title form remains in the stack, so the name window was removed, not hidden
			// under it.
			Assert.Equal(1, FormManager.GetInstance().GetFormsNum());
			game.Frames(5);
			Assert.Contains("はじめから", game.Strings);
		}
	}
}

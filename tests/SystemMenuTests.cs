using bririlin.unity.ui;
using main;
using Xunit;

namespace Tests
{
	public class SystemMenuTests
	{
		[Fact]
		public void SavedGameContinuesFromTitle()
		{
			GameDriver game = new GameDriver();
			game.NewGame("みどり町", "ひかり通信");
			game.CloseTalks();
			game.Frames(200);
			game.CloseTalks();
			int[] date = { game.Apdat.save_.ints[0], game.Apdat.save_.ints[1], game.Apdat.save_.ints[2] };
			long money = game.Apdat.save_.lngs[AppData.SAVEL_MONEY];
			game.Key(Canvas.KEY_SOFT1);			// メニュー
			game.Key(Canvas.KEY_SOFT1, 10);		// セーブ
			Assert.Equal(13, game.TopType);
			game.Key(Canvas.KEY_ENTER);

			game.Restart();
			game.Frames(60);
			game.Key(Canvas.KEY_ENTER);			// つづきから
			Assert.Equal(8, game.TopType);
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
			GameDriver game = new GameDriver();
			game.NewGame("みどり町", "ひかり通信");
			game.CloseTalks();
			int bgm = game.Apdat.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL];
			game.Key(Canvas.KEY_SOFT1);			// メニュー
			game.Key(Canvas.KEY_UP);			// システム（最後の行）
			game.Key(Canvas.KEY_ENTER);
			game.Key(Canvas.KEY_DOWN);			// 設定
			game.Key(Canvas.KEY_ENTER);
			Assert.Equal(11, game.TopType);
			game.Key(Canvas.KEY_RIGHT);			// BGM +1
			game.Key(Canvas.KEY_SOFT2);			// 戻る（システムセーブ）

			game.Restart();
			game.Frames(60);
			Assert.Equal(bgm + 1, game.Apdat.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL]);
		}
	}
}

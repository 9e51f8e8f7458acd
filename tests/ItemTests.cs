using System.Linq;
using bririlin.unity.ui;
using data;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Items, the merchant's visit (shop), research, the bank and the reporters' challenges:
	/// buy, use on a reporter, research to a new item, borrow and repay; the money and knowledge rules they rest on.
	/// </summary>
	public class ItemTests
	{
		const int YAMADA = 4;				// characters.txt：記者
		const int WEEK_FRAMES = AppData.TIME_WEEK / AppData.FRAME_TIME;

		static GameDriver Start()
		{
			GameDriver game = new GameDriver();
			game.NewGame("みどり町", "みどり通信");
			game.CloseTalks();
			return game;
		}

		// ゲームメニュー（種類 2）の row 番目、その下のメニューの sub 番目を選ぶ
		static void Menu(GameDriver game, int row, int sub)
		{
			game.Key(Canvas.KEY_SOFT1, 10);
			for (int i = 0; i < row; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			for (int i = 0; i < sub; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
		}

		static long Money(GameDriver game)
		{
			return game.Apdat.save_.lngs[AppData.SAVEL_MONEY];
		}

		static string Screen(GameDriver game)
		{
			return string.Join("|", game.Strings);
		}

		// 会話を読みながら閉じる（全部の頁の文字）
		static string ReadTalks(GameDriver game)
		{
			string text = "";
			for (int i = 0; i < 30 && (game.TopType == 0 || game.TopType == 1); i++) {
				game.Frames(40);
				text += string.Join("", game.Strings) + "|";
				game.Key(Canvas.KEY_ENTER);
			}
			return text;
		}

		// 雇ったことにして（雇用の手順は ReporterTests が通す）席に着くまで進める
		static Character Employ(GameDriver game, int id)
		{
			Character chara = game.Apdat.characters_[id];
			chara.ChangeState(2);
			game.Frames(200);
			game.CloseTalks();
			return chara;
		}

		static ItemData Item(GameDriver game, string name)
		{
			return game.Apdat.itemData_.First(it => it.name_ == name);
		}

		// 一覧（店・道具）のページを item に合わせる
		static void PageTo(GameDriver game, ItemData item)
		{
			for (int i = 0; i < 20 && ((form.SubForm)game.Top).list1_[((form.SubForm)game.Top).page_] != item.id_; i++) {
				game.Key(Canvas.KEY_RIGHT, 2);
			}
			Assert.Equal(item.id_, ((form.SubForm)game.Top).list1_[((form.SubForm)game.Top).page_]);
		}

		// 業者は前に来てから３か月目の月初めに来る：２か月たったことにして、月の変わり目まで進める
		static void WaitForMerchant(GameDriver game)
		{
			int[] ints = game.Apdat.save_.ints;
			ints[AppData.SAVEI_PROGRESS_MONTH] += 2;
			ints[AppData.SAVEI_WEEK] = 3;
			ints[AppData.SAVEI_TIME] = AppData.TIME_WEEK - AppData.FRAME_TIME * 2;
			game.Frames(5);
		}

		[Fact]
		public void BuyFromTheMerchant()
		{
			GameDriver game = Start();
			WaitForMerchant(game);
			Assert.Equal(0, game.TopType);
			string talk = ReadTalks(game);
			Assert.Contains("出入りの業者です", talk);
			Assert.Equal(form.SubForm.TYPE_SHOP, game.TopType);
			Assert.Contains("アイテム一覧", game.Strings);

			ItemData protein = Item(game, "プロテイン");
			PageTo(game, protein);
			Assert.Contains("50万円", game.Strings);
			Assert.Contains("購入", game.Strings);
			long money = Money(game);
			game.Key(Canvas.KEY_ENTER, 10);					// 購入
			Assert.Equal(money - 50, Money(game));
			Assert.Equal(1, protein.GetStock());
			talk = ReadTalks(game);
			Assert.Contains("プロテイン、お買い上げありがとうございます！", talk);
			Assert.Equal(form.SubForm.TYPE_SHOP, game.TopType);
			Assert.Contains("55万円", game.Strings);			// 持っている数だけ１割ずつ高くなる

			game.Key(Canvas.KEY_SOFT2, 10);					// 戻る：業者は帰る
			Assert.Contains("またのご利用を", ReadTalks(game));
			Assert.IsType<form.GameForm>(game.Top);
		}
	}
}

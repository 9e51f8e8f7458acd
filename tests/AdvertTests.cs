using System.Linq;
using bririlin.unity.ui;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Adverts, serials, the magazine's name and readership, publicity: the page layout window (type 36)
	/// with its advert and serial lists, the advertising result after an issue, the publicity campaigns
	/// and the subscriber windows; the money checks and the fee rules they rest on.
	/// </summary>
	public class AdvertTests
	{
		const int YAMADA = 4;				// characters.txt：記者
		const int BAKERY = 0;				// spotData.txt：パン屋（契約 50万円、広告料 20万円、期待品質 30、傾向 1,-1）
		const int GOURMET = 0;				// serialData.txt：町のグルメ日記（契約 100万円、原稿料 10万円、品質 +4、傾向 1,-1）

		static GameDriver Start() => GameDriver.Start("ひかり通信");

		// 雑誌 -> 誌面の構成（種類 36）
		static void Layout(GameDriver game)
		{
			game.Menu(0, 1);
			game.CloseTalks();
			Assert.Equal(36, game.TopType);
		}

		// 紙面構成を「完了」で閉じ、読者層の変更の窓（あれば）と会話を閉じる
		static void FinishLayout(GameDriver game)
		{
			// SOFT2 presses 完了. The loop then closes what opens until no window is on top. It is
			// bounded so that a window that never closes fails the assert instead of hanging.
			game.Key(Canvas.KEY_SOFT2, 10);
			for (int i = 0; i < 20 && game.TopType != -1; i++) {
				game.Key(Canvas.KEY_ENTER, 20);
			}
			Assert.IsType<form.GameForm>(game.Top);
		}

		// 雑誌を作る（種類 49）で「制作開始」→「はい」、作り始めた号
		static global::game.Magazine StartIssue(GameDriver game)
		{
			for (int i = 0; i < 4; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);						// はい
			return game.Apdat.magazine_;
		}

		[Fact]
		public void AdvertContractedAndMagazineRenamed()
		{
			GameDriver game = Start();
			Layout(game);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);						// 掲載広告を選ぶ
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_ADVERT_LIST, game.TopType);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_ADVERTISE_SELECT, game.TopType);
			Assert.Contains("期待品質", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("広告の契約を結びます", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);						// はい
			// game.Money counts 万円, while mag.profit_ counts yen: 30 in one is 30 * 10000 in the
			// other.
			Assert.Equal(money - 50, game.Money);
			game.CloseTalks();
			Assert.Equal(36, game.TopType);
			Assert.Contains("パン屋", game.Strings);

			// 名前の行（一番下）で名前を変える：上と決定を同じフレームで押す
			game.Key(Canvas.KEY_UP, 0);
			game.Key(Canvas.KEY_ENTER, 1);
			game.Type("あおぞら通信");
			game.Frames(5);
			// strs[0] of the save holds the magazine's name.
			Assert.Equal("あおぞら通信", game.Apdat.save_.strs[0]);
			Assert.Contains("あおぞら通信 紙面構成", game.Strings);
			game.Key(Canvas.KEY_SOFT1, 5);						// 名前の行では「外す」は何もしない
			Assert.Equal(36, game.TopType);

			// 完了：広告が誌面に入り、読者層が広告主の傾向へ動く
			game.Key(Canvas.KEY_SOFT2, 10);
			Assert.Equal(form.SubForm.TYPE_CHANGE_TENDENCY, game.TopType);
			FinishLayout(game);
			Assert.Equal(BAKERY, game.Apdat.magazineAdvertisements_[0]);
			Assert.Equal(new[] { 4, 2 }, game.Apdat.magazineTendency_);
		}

		[Fact]
		public void CancelledAdvertIsNotCharged()
		{
			GameDriver game = Start();
			// The contract is set directly, so no charge was taken. The money check below then
			// measures only the cancel path.
			game.Apdat.magazineAdvertisements_[0] = BAKERY;		// 契約済み（契約の手順は上のテスト）
			Layout(game);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			game.Key(Canvas.KEY_ENTER, 10);						// 契約中のお店
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("契約を解除します", game.Strings);
			game.Key(Canvas.KEY_LEFT, 2);						// 「いいえ」が選ばれている
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(36, game.TopType);
			Assert.Contains("掲載広告を選ぶ", game.Strings);
			Assert.DoesNotContain("パン屋", game.Strings);
			// Cancelling neither charges nor refunds.
			Assert.Equal(money, game.Money);
			FinishLayout(game);
			// -1 marks an empty advert slot.
			Assert.Equal(-1, game.Apdat.magazineAdvertisements_[0]);
		}

		[Fact]
		public void AdFeeIsPaidAfterTheIssue()
		{
			GameDriver game = Start();
			game.Apdat.magazineAdvertisements_[0] = BAKERY;
			data.SpotData bakery = game.Apdat.spotData_[BAKERY];
			// 品質 250 の号：上乗せは期待品質 30 まで（広告料 20 + 20 * 30 / 30 / 2 = 30万円）、
			// お店の経験値は 10 + 250 / 5 = 60 で Lv2 に届く
			global::game.Magazine mag = new global::game.Magazine().Init();
			mag.StartDevelop(0, 0, 0);
			mag.ParamUp(global::game.Magazine.PARAM_QUALITY, 250);
			long money = game.Money;
			mag.ChangeState(0);									// 売り切り
			game.Frames(5);
			Assert.Equal(form.SubForm.TYPE_ADVERTISE_RESULT, game.TopType);
			game.Frames(60);
			Assert.Contains("合計 30万円 受け取りました!!", game.Strings);
			// The fee is shown first and paid only when the window is confirmed.
			Assert.Equal(money, game.Money);
			game.Key(Canvas.KEY_ENTER, 120);
			Assert.Equal(money + 30, game.Money);
			Assert.Equal(30 * 10000, mag.profit_);
			Assert.Contains("お店の広告料がアップしました!!", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			Assert.Equal(2, bakery.level_);
			// Reaching Lv2 sets the shop's experience back to 0. The fee rises from 20 to 24.
			Assert.Equal(0, bakery.exp_);
			Assert.Equal(24, bakery.GetPay());
		}

		[Fact]
		public void FinishedIssueShowsAdvertAtCurrentQuality()
		{
			GameDriver game = Start();
			game.Employ(YAMADA);
			game.Apdat.magazineAdvertisements_[0] = BAKERY;
			game.Menu(0, 0);
			game.CloseTalks();
			global::game.Magazine mag = StartIssue(game);
			// 誤植なし（校正の ParamUp が走らない）で、執筆結果が品質を直接上げる
			for (int i = 0; i < 400 && game.TopType != form.SubForm.TYPE_MAGAZINE_FINISH; i++) {
				mag.params_[global::game.Magazine.PARAM_TYPO] = 0;
				game.Frames(15);
				if (game.TopType != -1 && game.TopType != form.SubForm.TYPE_MAGAZINE_FINISH) game.Key(Canvas.KEY_ENTER, 3);
			}
			Assert.Equal(form.SubForm.TYPE_MAGAZINE_FINISH, game.TopType);
			Assert.True(mag.params_[0] > 0);
			// The advert entry keeps the quality the issue had when it was finished.
			Assert.Equal(mag.params_[0], mag.advertiseArticle_[0][1]);
		}

		[Fact]
		public void SerialContractedAndRuns()
		{
			GameDriver game = Start();
			game.Apdat.characters_[YAMADA].ChangeState(2);		// 雇ったことにする
			game.Frames(200);
			game.CloseTalks();
			data.SerialData serial = game.Apdat.serialData_[GOURMET];
			Layout(game);
			// Three presses move the cursor to the serial row.
			for (int i = 0; i < 3; i++) game.Key(Canvas.KEY_DOWN, 2);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);						// 連載記事を掲載する
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_SERIAL_LIST, game.TopType);
			Assert.Contains("品質", game.Strings);				// 効果 2 は雑誌の品質（パラメータ 0）を上げる
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("連載を開始します", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);						// はい
			Assert.Equal(money - 100, game.Money);
			game.CloseTalks();
			FinishLayout(game);

			// 号を作る：費用に原稿料 10万円が入り、連載が届くと経験値と品質が上がる
			game.Menu(0, 0);
			game.CloseTalks();								// 初めての雑誌づくりの話
			Assert.Contains("60万円", game.Strings);			// 50 + 原稿料 10
			global::game.Magazine mag = StartIssue(game);
			Assert.Equal(GOURMET, mag.serials_[0]);
			int quality = 0;
			// The loop runs until the serial has arrived and every parameter rise is delivered.
			// quality keeps the value from the last pass before the serial's rises began.
			for (int i = 0; i < 300 && !(mag.serialWait_[0] == 0 && mag.CheckSerialParamEmpty()); i++) {
				game.Frames(15);
				quality = mag.serialParamUp_[0][0] == -1 ? mag.params_[0] : quality;
				if (game.TopType != -1) game.Key(Canvas.KEY_ENTER, 3);
			}
			Assert.True(mag.CheckTransportSerial(0));
			Assert.Equal(25, serial.exp_);						// 届いた時（Lv1）の経験値 20 + 5
			Assert.Equal(new[] { 0, 0 }, mag.serialParamUp_[0]);	// 効果：品質 +4、全部入った
			// This is >= because writing can raise quality during the same passes.
			Assert.True(mag.params_[0] >= quality + 4);
		}

		[Fact]
		public void PublicityChangesSubscribers()
		{
			GameDriver game = Start();
			game.Menu(3, 0);									// 経営 -> 宣伝
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_PUBLICITY_SELECT, game.TopType);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);						// ビラ配り 30万円
			Assert.Equal(money - 30, game.Money);
			game.CloseTalks();
			Assert.Equal(35, game.TopType);
			int[] change = ((form.SubForm)game.Top).list1_.ToArray();
			Assert.True(change.Sum() > 0);
			game.Frames(80);
			Assert.Contains("定期購読者層の変化", game.Strings);
			Assert.Contains("合計", game.Strings);
			// The subscribers change only when the result window is confirmed.
			Assert.Equal(0, game.Apdat.subscribers_.Sum());
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(change, game.Apdat.subscribers_);
			// 購読者の窓（出版情報の２頁目）に人数が出る
			Assert.Equal(form.SubForm.TYPE_PUBLICITY_SELECT, game.TopType);
			game.Key(Canvas.KEY_SOFT1, 20);
			Assert.Equal(form.SubForm.TYPE_OFFICE_INFO, game.TopType);
			Assert.Contains(change.Sum() + "人", game.Strings);
		}

		[Fact]
		public void PublicityRefusedWithoutMoney()
		{
			GameDriver game = Start();
			game.Menu(3, 0);
			game.CloseTalks();
			// 29 is one below the 30 that the leaflet campaign costs.
			game.Apdat.save_.lngs[AppData.SAVEL_MONEY] = 29;
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("お金が足りません", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_PUBLICITY_SELECT, game.TopType);
			Assert.Equal(29, game.Money);
			Assert.Equal(0, game.Apdat.subscribers_.Sum());
		}
	}
}

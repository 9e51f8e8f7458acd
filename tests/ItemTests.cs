/*
 * Drives items, the merchant's shop, research, bank loans, reporter challenges, technique use and
 * the committee request through GameDriver key presses. After each step the tests check money,
 * stock and save counters; money counts in the 万円 units the screen shows. Item finds an item by
 * name. PageTo turns list pages until the wanted item is showing. WaitForMerchant makes months
 * pass and runs to the month boundary. MakeMagazineUntil hires a reporter, starts an issue and
 * presses Enter on any window until a condition holds. Some tests skip earlier steps by setting
 * stock or points directly, and the comments name the test that runs those steps.
 */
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

		static GameDriver Start() => GameDriver.Start("みどり通信");

		static ItemData Item(GameDriver game, string name)
		{
			// First throws if no item has that name, so a renamed item fails here.
			return game.Apdat.itemData_.First(it => it.name_ == name);
		}

		// 一覧（店・道具）のページを item に合わせる
		static void PageTo(GameDriver game, ItemData item)
		{
			// list1_ holds one item id per page and page_ is the page shown. The loop stops after
			// 20 presses, so the assertion below fails on a missing item instead of looping
			// forever.
			for (int i = 0; i < 20 && ((form.SubForm)game.Top).list1_[((form.SubForm)game.Top).page_] != item.id_; i++) {
				game.Key(Canvas.KEY_RIGHT, 2);
			}
			Assert.Equal(item.id_, ((form.SubForm)game.Top).list1_[((form.SubForm)game.Top).page_]);
		}

		// 業者は前に来てから６か月目の月初めに来る：５か月たったことにして、月の変わり目まで進める
		static void WaitForMerchant(GameDriver game)
		{
			int[] ints = game.Apdat.save_.ints;
			// Five months are added to the count, and the time is set two frames before the end of
			// week 3, so the 5 frames cross into the new month.
			ints[AppData.SAVEI_PROGRESS_MONTH] += 5;
			ints[AppData.SAVEI_WEEK] = 3;
			ints[AppData.SAVEI_TIME] = AppData.TIME_WEEK - AppData.FRAME_TIME * 2;
			game.Frames(5);
		}

		[Fact]
		public void BuyFromTheMerchant()
		{
			GameDriver game = Start();
			WaitForMerchant(game);
			// Type 0 is the talk window that opens the visit.
			Assert.Equal(0, game.TopType);
			string talk = game.ReadTalks();
			Assert.Contains("出入りの業者です", talk);
			Assert.Equal(form.SubForm.TYPE_SHOP, game.TopType);
			Assert.Contains("アイテム一覧", game.Strings);

			ItemData protein = Item(game, "プロテイン");
			PageTo(game, protein);
			Assert.Contains("50万円", game.Strings);
			Assert.Contains("購入", game.Strings);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);					// 購入
			Assert.Equal(money - 50, game.Money);
			Assert.Equal(1, protein.GetStock());
			talk = game.ReadTalks();
			Assert.Contains("プロテイン、お買い上げありがとうございます！", talk);
			Assert.Equal(form.SubForm.TYPE_SHOP, game.TopType);
			// One owned raises the price by a tenth: 50 + 5 = 55.
			Assert.Contains("55万円", game.Strings);			// 持っている数だけ１割ずつ高くなる

			game.Key(Canvas.KEY_SOFT2, 10);					// 戻る：業者は帰る
			Assert.Contains("またのご利用を", game.ReadTalks());
			Assert.IsType<form.GameForm>(game.Top);
		}

		[Fact]
		public void UseItemOnReporter()
		{
			GameDriver game = Start();
			Character yamada = game.Employ(YAMADA);
			ItemData protein = Item(game, "プロテイン");
			// Added stock stands in for the purchase in BuyFromTheMerchant.
			protein.AddStock(1);							// 業者から買った（BuyFromTheMerchant）
			int max = yamada.GetStatus(0);

			// Row 3 of the game menu, then row 1 of its submenu.
			game.Menu(3, 1);								// 経営 -> アイテム
			Assert.Equal(form.SubForm.TYPE_USE_ITEM_SELECT, game.TopType);
			PageTo(game, protein);
			Assert.Contains("1個", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);					// 使う
			Assert.Equal(form.SubForm.TYPE_ITEM_CHARA_SELECT, game.TopType);
			Assert.Contains("プロテインを使う人を選択", game.Strings);
			Assert.Contains(yamada.name_, game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(max + 2, yamada.GetStatus(0));
			Assert.Equal(0, protein.GetStock());
			Assert.Contains(yamada.name_ + "さんの体力の最大値が2上がりました！", game.ReadTalks());
			Assert.IsType<form.GameForm>(game.Top);			// 道具の一覧もメニューも閉じる
		}

		[Fact]
		public void ResearchFinishesAndGivesItsItem()
		{
			GameDriver game = Start();
			ItemData lab = Item(game, "ﾃｸﾆｯｸ研究「名文の心得」");
			ItemData technique = Item(game, "ﾃｸﾆｯｸ「名文の心得」");
			Assert.Equal(0, technique.state_);

			game.Menu(3, 2);								// 経営 -> 研究
			Assert.Equal(form.SubForm.TYPE_RESEARCH, game.TopType);
			Assert.Contains(lab.name_, game.Strings);
			Assert.Contains("100万円", game.Strings);
			// Moves down until the selected row holds the research's id, so the order of the list
			// does not matter.
			for (int i = 0; i < 10 && ((form.SubForm)game.Top).list1_[((form.SubForm)game.Top).select_] != lab.id_; i++) {
				game.Key(Canvas.KEY_DOWN, 2);
			}
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("研究を開始します", game.Screen);
			game.Key(Canvas.KEY_ENTER, 10);					// はい
			Assert.Equal(money - 100, game.Money);
			// The research is at state 2 while it runs and state 3 once it is finished.
			Assert.Equal(2, lab.state_);
			Assert.Contains("0%", game.Strings);
			// Up to five presses of soft key 2 back out until no SubForm is on top.
			for (int i = 0; i < 5 && game.TopType != -1; i++) game.Key(Canvas.KEY_SOFT2, 5);

			// １週で研究完了、ﾃｸﾆｯｸが手に入る
			bool popup = false;
			for (int i = 0; i < 40 && game.TopType != form.SubForm.TYPE_GIFT; i++) {
				game.Frames(10);
				// The notice is recorded on any pass, because the loop ends only when the gift
				// window appears.
				popup |= game.Strings.Any(s => s.Contains("の研究完了"));
			}
			Assert.True(popup);
			Assert.Equal(form.SubForm.TYPE_GIFT, game.TopType);
			Assert.Equal(3, lab.state_);
			Assert.Equal(1, technique.GetStock());
			game.Frames(20);
			Assert.Contains("贈り物|" + technique.name_ + "を|貰いました!!", game.Screen);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.IsType<form.GameForm>(game.Top);

			// 研究済みは一覧から消え、ﾃｸﾆｯｸは道具の一覧に載る
			game.Menu(3, 1);
			Assert.Equal(form.SubForm.TYPE_USE_ITEM_SELECT, game.TopType);
			PageTo(game, technique);
			Assert.Contains("済み", game.Strings);
		}

		[Fact]
		public void BorrowAndRepay()
		{
			GameDriver game = Start();
			BankData bank = game.Apdat.bankData_[0];
			game.Menu(3, 3);								// 経営 -> 銀行
			Assert.Contains("ここは銀行です", game.ReadTalks());
			Assert.Equal(form.SubForm.TYPE_BANK, game.TopType);
			Assert.Contains(bank.name_, game.Strings);
			Assert.Contains("5%", game.Strings);
			Assert.Contains("1年間", game.Strings);

			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("融資を受けます", game.Screen);
			game.Key(Canvas.KEY_ENTER, 10);					// はい
			Assert.Equal(money + 500, game.Money);
			game.ReadTalks();
			Assert.Contains("2年4月", game.Strings);		// 期限：１年後の同じ月
			// The due date is the same month a year later, and 500 with 5% interest is 525.
			Assert.Contains("525万円", game.Strings);		// 利息 5%

			game.Key(Canvas.KEY_ENTER, 10);					// 返す
			Assert.Contains("借金を返済します", game.Screen);
			game.Key(Canvas.KEY_ENTER, 10);
			// Borrowing 500 and repaying 525 leaves the money 25 below where it started.
			Assert.Equal(money - 25, game.Money);
			// A repaid loan sets repayDate_ to -1.
			Assert.Equal(-1, bank.repayDate_);
			game.ReadTalks();
			Assert.Contains("借りる", game.Strings);
		}

		// 記者を雇って雑誌を作り始め、窓を決定で進めながら until まで進める
		static void MakeMagazineUntil(GameDriver game, System.Func<bool> until)
		{
			game.Employ(YAMADA);
			game.Key(Canvas.KEY_SOFT1, 10);					// 雑誌 -> 雑誌を作る
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();								// 初めての雑誌づくりの話
			Assert.Equal(form.SubForm.TYPE_MAKE_MAGAZINE, game.TopType);
			for (int i = 0; i < 4; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);					// 制作開始
			game.Key(Canvas.KEY_ENTER, 10);					// はい
			Assert.NotNull(game.Apdat.magazine_);
			for (int i = 0; i < 400 && !until(); i++) {
				game.Frames(5);
				// until is checked again before pressing, so the wanted window is never dismissed
				// by this Enter.
				if (!until() && game.TopType != -1) {
					game.Key(Canvas.KEY_ENTER, 3);
				}
			}
			Assert.True(until());
		}

		[Fact]
		public void ReporterChallengesToRaiseAParameter()
		{
			GameDriver game = Start();
			// Three points, so the challenge spends all of them: 853 expects 0 left.
			game.Apdat.AddPoint(3);
			MakeMagazineUntil(game, () => game.TopType == form.SubForm.TYPE_CHALLENGE);
			global::game.Magazine mag = game.Apdat.magazine_;
			form.SubForm challenge = (form.SubForm)game.Top;
			Character yamada = game.Apdat.characters_[YAMADA];
			Assert.Same(yamada, challenge.chara_);
			Assert.Equal(1, game.Apdat.eventNum_[AppData.EVENT_CHALLENGE_REQUEST]);
			string param = global::game.Magazine.PARAMNAMES[challenge.value1_];
			Assert.Contains(param + "アップに挑戦", game.Strings);
			int cost = yamada.GetChallengeCost();
			long money = game.Money;
			int before = mag.params_[challenge.value1_];
			int typos = mag.params_[3];

			game.Key(Canvas.KEY_ENTER, 10);					// はい
			Assert.Equal(1, challenge.mode_);
			// value3_ starts at the points held (3), which is below the cap of 5.
			Assert.Equal(3, challenge.value3_);				// 使う知識ﾃﾞｰﾀ（最大 5、持っている分）
			game.Key(Canvas.KEY_ENTER, 10);					// 挑戦スタート
			Assert.Equal(money - cost, game.Money);
			Assert.Equal(0, game.Apdat.save_.ints[AppData.SAVEI_POINT]);
			// Enter is pressed until mode_ reaches 3, and then until the challenge window leaves
			// the top.
			for (int i = 0; i < 60 && challenge.mode_ != 3; i++) game.Key(Canvas.KEY_ENTER, 5);
			for (int i = 0; i < 60 && game.TopType == form.SubForm.TYPE_CHALLENGE; i++) game.Key(Canvas.KEY_ENTER, 5);
			string talk = game.ReadTalks();

			int result = challenge.challangeResult_[0];
			Assert.Equal(1, game.Apdat.save_.ints[AppData.SAVEI_CHALLENGE_COUNT]);
			// Every challenge counts once, and only a failure also raises the failed count.
			Assert.Equal(result == 1 ? 0 : 1, game.Apdat.save_.ints[AppData.SAVEI_CHALLENGE_FAILED_COUNT]);
			// The issue's challenge log records the same result in its last entry.
			Assert.Equal(result, ((int[])mag.challengeLog_.LastElement())[1]);
			if (result == 1) {
				Assert.Equal(before + challenge.challangeResult_[3], mag.params_[challenge.value1_]);
				Assert.Contains("うまくいきました！", talk);
			} else {
				// On failure, params_[3] rises by challangeResult_[3] instead of the chosen
				// parameter.
				Assert.Equal(typos + challenge.challangeResult_[3], mag.params_[3]);
				Assert.Contains("うまくいきませんでした…", talk);
			}
		}

		// ﾃｸﾆｯｸは制作中の雑誌に使い、使うたびに知識ﾃﾞｰﾀが要る（足りなければ断られる）。ﾃｸﾆｯｸ自体は減らない
		[Fact]
		public void TechniqueNeedsKnowledgeDataAndRaisesTheIssue()
		{
			GameDriver game = Start();
			ItemData technique = Item(game, "ﾃｸﾆｯｸ「名文の心得」");
			technique.AddStock(1);							// 研究で手に入れた（ResearchFinishesAndGivesItsItem）
			// Runs until no SubForm is on top, so the issue is in production with the play screen
			// showing.
			MakeMagazineUntil(game, () => game.TopType == -1);
			global::game.Magazine mag = game.Apdat.magazine_;

			game.Menu(3, 1);								// 経営 -> アイテム
			PageTo(game, technique);
			Assert.Contains("使う知識", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_ITEM_CHARA_SELECT, game.TopType);
			Assert.Contains("ﾃｸﾆｯｸを使う人を選択", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			// No points have been added yet, so using the technique is refused and the person list
			// stays open.
			Assert.Contains("知識ﾃﾞｰﾀが不足しています", game.Screen);
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_ITEM_CHARA_SELECT, game.TopType);

			// One point more than the cost: after the use, 902 expects exactly 1 left.
			game.Apdat.AddPoint(technique.points_ + 1);
			int text = mag.params_[1];
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_USE_TECHNOROGY, game.TopType);
			form.SubForm use = (form.SubForm)game.Top;
			Assert.Contains(technique.name_ + "使用中", game.Strings);
			for (int i = 0; i < 100 && game.TopType == form.SubForm.TYPE_USE_TECHNOROGY; i++) game.Key(Canvas.KEY_ENTER, 5);
			Assert.True(use.challangeResult_[3] > 0);
			Assert.Equal(text + use.challangeResult_[3], mag.params_[1]);
			// Every use is counted on the issue per item id, and the technique's own stock stays
			// 1.
			Assert.Equal(1, mag.useItemNum_[technique.id_]);
			Assert.Equal(1, game.Apdat.save_.ints[AppData.SAVEI_POINT]);
			Assert.Equal(1, technique.GetStock());
		}

		// お金が足りなければ買えない。業者の店から銀行へ行ける
		[Fact]
		public void BuyingWithoutMoneyIsRefused()
		{
			GameDriver game = Start();
			// Leaves exactly 10, below the 30 the drink costs.
			game.Apdat.SubMoney(game.Money - 10, AppData.REPORT_ETC);
			WaitForMerchant(game);
			game.ReadTalks();
			Assert.Equal(form.SubForm.TYPE_SHOP, game.TopType);
			ItemData drink = Item(game, "元気ドリンク");
			PageTo(game, drink);
			game.Key(Canvas.KEY_ENTER, 10);					// 購入（30万円）
			// The refusal is a message window (type 1), and no money or stock changes.
			Assert.Equal(1, game.TopType);
			Assert.Contains("お金が足りません", game.Strings);
			Assert.Equal(10, game.Money);
			Assert.Equal(0, drink.GetStock());
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_SHOP, game.TopType);

			// Soft key 1 in the shop leads to the bank.
			game.Key(Canvas.KEY_SOFT1, 10);					// 銀行
			game.ReadTalks();
			Assert.Equal(form.SubForm.TYPE_BANK, game.TopType);
			Assert.Contains("利用する銀行を選びましょう", game.Strings);
		}

		// 借りるたびに利率が１％上がり、返済額は年数分の利息込み
		[Fact]
		public void EachLoanRaisesTheRate()
		{
			GameDriver game = Start();
			BankData bank = game.Apdat.bankData_[0];
			game.Menu(3, 3);
			game.ReadTalks();
			// Two loans, each repaid at once. Each loan raises the rate by 1, so the third offer
			// reads 7%.
			for (int loan = 0; loan < 2; loan++) {
				game.Key(Canvas.KEY_ENTER, 10);				// 借りる
				game.Key(Canvas.KEY_ENTER, 10);
				game.ReadTalks();
				game.Key(Canvas.KEY_ENTER, 10);				// 返す
				game.Key(Canvas.KEY_ENTER, 10);
				game.ReadTalks();
			}
			Assert.True(game.Strings.Contains("7%"), game.Screen);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.ReadTalks();
			Assert.Equal(3, bank.debtCount_);
			// The third loan is counted in debtCount_, and 500 plus 7% is 535.
			Assert.Equal(535, bank.repay_);
			Assert.Contains("535万円", game.Strings);
			Assert.Equal(money + 500, game.Money);
			// The date is stored as year index times 100 plus month index: year 1 and month 3 give
			// 103, shown as 2年4月.
			Assert.Equal(1 * 100 + 3, bank.repayDate_);		// ２年目の４月（年は 0 から）
		}

		// 青年会議所の依頼（３号目の販売が終わるとイベント 218）：断るたびに返事が窓の上に出て、引き受けるとお店が増える
		[Fact]
		public void CommitteeRequestAnswersEachRefusal()
		{
			GameDriver game = Start();
			// This shop stays at state 0 until the request is accepted.
			SpotData shop = game.Apdat.spotData_[1];
			Assert.Equal(0, shop.state_);
			game.Apdat.ExecEvent(AppData.EVENT_COMMITTEE_REQUEST);
			Assert.Contains("お店の紹介をお願い", game.ReadTalks());
			Assert.Equal(form.SubForm.TYPE_COMMITTEE_DIALOG, game.TopType);
			// Right moves to いいえ and left moves back to はい.
			game.Key(Canvas.KEY_RIGHT, 3);
			game.Key(Canvas.KEY_ENTER, 10);					// いいえ
			Assert.Contains("また考えておいてください", game.ReadTalks());
			Assert.Equal(form.SubForm.TYPE_COMMITTEE_DIALOG, game.TopType);
			Assert.Equal(0, shop.state_);
			game.Key(Canvas.KEY_LEFT, 3);
			game.Key(Canvas.KEY_ENTER, 10);					// はい
			game.ReadTalks();
			Assert.Equal(form.SubForm.TYPE_NEW_SPOT, game.TopType);
			// After acceptance the new-spot window opens and the shop's state becomes 1.
			Assert.Equal(1, shop.state_);
		}
	}
}

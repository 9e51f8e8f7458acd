/*
 * Tests of the town that drive the game only through GameDriver: key presses, touches and frame
 * steps, then asserts on the town's money, land map, spots and tax, on GameForm.state_ and on
 * which window is on top. Start runs the time until the town is unlocked and leaves the play
 * screen free. OpenTown, OpenAttract, InviteBakery and LeaveTown each begin where the previous one
 * ends, so they must be called in that order. Every wait is a bounded loop, so a game that never
 * reaches the expected state fails on the following assert instead of hanging.
 */
using bririlin.unity.ui;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The town: the town view from the game menu, inviting a shop on empty land (paid from the town's
	/// money, built over the weeks, then taxed), evicting it, starting a project and an exchange with
	/// a neighbour town; the refusal without the town's money.
	/// </summary>
	public class TownTests
	{
		// 新しいゲームを始め、区の窓が開く（最初の事業が現れて FLAG_CITY、区長の話）まで時間を進める
		static GameDriver Start()
		{
			GameDriver game = GameDriver.Start("みどり通信");
			// Polls in 20-frame steps at most 50 times (1000 frames); if FLAG_CITY never comes,
			// the assert below fails.
			for (int i = 0; i < 50 && !game.Apdat.Check(AppData.FLAG_CITY); i++) {
				game.Frames(20);
			}
			Assert.True(game.Apdat.Check(AppData.FLAG_CITY));
			Assert.Equal(0, game.TopType);
			Assert.Contains("区長", game.Strings);
			// The town chief's talk must be closed before returning, or the callers' keys would go
			// to the talk and not to the play screen.
			game.CloseTalks();
			return game;
		}

		// ゲームメニューの「町」（id 31）：区の全画面（GameForm の状態 3）
		static form.GameForm OpenTown(GameDriver game)
		{
			game.Key(Canvas.KEY_SOFT1, 10);
			Assert.Contains("町", game.Strings);
			// From the first menu entry, four DOWN presses reach the town entry; a change in the
			// menu's order breaks this count.
			for (int i = 0; i < 4; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			form.GameForm gf = game.Apdat.frmGame_;
			Assert.Same(gf, game.Top);
			Assert.Equal(3, gf.state_);
			return gf;
		}

		// 全画面の土地のマスをタッチ（10 列 x 4 行、左上のマス (0,0) は x 8..30, y 130..149）
		static void TouchLand(GameDriver game, int column, int row)
		{
			// Aims at each cell's centre; column 0, row 0 gives (19, 135), inside 8..30 x
			// 130..149, and column 9, row 3 gives (217, 192).
			game.Touch(19 + 22 * column, 135 + 19 * row, 5);
		}

		// 空き地 (column, 0) にパン屋（誘致費用 300万円）を誘致する。誘致の窓（種類 58）まで
		static void OpenAttract(GameDriver game, int column)
		{
			// The first touch only selects the cell (state 4, with the prompt); the second touch
			// on the same cell opens the shop list.
			TouchLand(game, column, 0);
			Assert.Equal(4, game.Apdat.frmGame_.state_);
			Assert.Contains("空き地にお店を誘致します", game.Strings);
			TouchLand(game, column, 0);
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_ATTRACT_LIST, game.TopType);
			Assert.Contains("パン屋", game.Strings);
			// ENTER takes the first entry of the list, which must be the bakery.
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_ATTRACT_SELECT, game.TopType);
		}

		/// <summary>
		/// Always builds on column 0, row 0, so the spot is landMap_[0]; the town's money falls
		/// from 500 to 200.
		/// </summary>
		static game.TownSpot InviteBakery(GameDriver game)
		{
			OpenAttract(game, 0);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("誘致を提案します", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_CONSTRUCT_START, game.TopType);
			Assert.Contains("パン屋の建設", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Same(game.Apdat.frmGame_, game.Top);
			// The spot is returned so that tests can follow its state_ and time_ as frames pass.
			return game.Apdat.town_.landMap_[0];
		}

		// 全画面から遊ぶ画面へ（状態 4 -> 3 -> 0）
		static void LeaveTown(GameDriver game)
		{
			// From state 4 two SOFT2 presses are needed (4 -> 3 -> 0); the loop stops as soon as
			// state 0 is reached.
			for (int i = 0; i < 3 && game.Apdat.frmGame_.state_ != 0; i++) {
				game.Key(Canvas.KEY_SOFT2, 5);
			}
			Assert.Equal(0, game.Apdat.frmGame_.state_);
		}

		// 時間を進める（会話と報告は閉じる）
		static void Wait(GameDriver game, int frames)
		{
			// Runs whole 20-frame chunks, so the count is rounded up: Wait(game, 30) runs 40
			// frames.
			for (; frames > 0; frames -= 20) {
				game.Frames(20);
				game.CloseTalks();
			}
		}

		[Fact]
		public void InviteShopOnEmptyLand()
		{
			GameDriver game = Start();
			OpenTown(game);
			Assert.Contains("タッチでお店を誘致", game.Strings);
			Assert.Contains("500万円", game.Strings);
			game.TownSpot spot = InviteBakery(game);
			Assert.Equal("パン屋", spot.GetName());
			Assert.Equal(1, spot.state_);
			// The 500 shown before the invitation minus the bakery's 300 gives 200.
			Assert.Equal(200, game.Apdat.town_.money_);
			Assert.Equal(1, game.Apdat.town_.buildLand_);
			Assert.Equal(4, game.Apdat.frmGame_.state_);
			Assert.Contains("誘致中", game.Strings);
			Assert.Contains("-300万円", game.Strings);			// 今年の収支
		}

		// 区の窓（状態 1、初めての説明）から全画面の概要へ、「事業を推進する」で事業を始める
		[Fact]
		public void StartProject()
		{
			GameDriver game = Start();
			form.GameForm gf = game.Apdat.frmGame_;
			// LEFT on the play screen opens the town window in state 1; the first opening also
			// counts the explanation event.
			game.Key(Canvas.KEY_LEFT, 10);
			Assert.Equal(1, gf.state_);
			Assert.Equal(0, game.TopType);
			Assert.Contains("区長", game.Strings);
			game.CloseTalks();
			Assert.Equal(1, game.Apdat.eventNum_[AppData.EVENT_CITYINFO_EXPL]);
			Assert.Contains("8,000人", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(3, gf.state_);
			Assert.Contains("事業を推進する", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_PROJECT_LIST, game.TopType);
			Assert.Contains("商店街のお祭り", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_PROJECT_SELECT, game.TopType);
			Assert.Contains("事業を始める", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("実施を提案します", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			game.CloseTalks();
			data.ProjectData festival = game.Apdat.projectData_[0];
			Assert.Equal(2, festival.state_);
			// 500 minus the festival's 200 gives 300, the same -200 that the finance page shows
			// below.
			Assert.Equal(300, game.Apdat.town_.money_);
			Assert.Equal(form.SubForm.TYPE_PROJECT_LIST, game.TopType);
			Assert.Contains("これ以上の事業は始められません", game.Strings);

			// 区の窓の財政のページ：予算と今年の収支
			game.Key(Canvas.KEY_SOFT2, 5);
			// SOFT2 closes the project list back to the town window; DOWN then turns to its
			// finance page.
			game.Key(Canvas.KEY_DOWN, 5);
			Assert.Same(gf, game.Top);
			Assert.Contains("300万円", game.Strings);
			Assert.Contains("-200万円", game.Strings);
		}

		// 土地が足りていても、区の予算が足りなければ誘致は断られ、お金も土地も動かない
		[Fact]
		public void InviteRefusedWithoutTownMoney()
		{
			GameDriver game = Start();
			OpenTown(game);
			InviteBakery(game);
			Assert.Equal(200, game.Apdat.town_.money_);
			// A second bakery on column 1 costs 300 but only 200 is left, so it must be refused.
			OpenAttract(game, 1);
			game.Key(Canvas.KEY_ENTER, 10);
			// Window type 1 carries the refusal; ENTER returns to the selection window without any
			// change.
			Assert.Equal(1, game.TopType);
			Assert.Contains("予算が不足しています", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_ATTRACT_SELECT, game.TopType);
			Assert.Equal(200, game.Apdat.town_.money_);
			// Only the first spot exists and column 1 stays empty, so nothing was booked for the
			// refused invitation.
			Assert.Equal(1, game.Apdat.town_.spots_.Size());
			Assert.Null(game.Apdat.town_.landMap_[1]);
		}

		// 工事は週を追って進み（2 週）、完成すると法人税（月 20万円）が付き、月が変わると区の予算に入る
		[Fact]
		public void ConstructionCompletesAndEarnsTax()
		{
			GameDriver game = Start();
			OpenTown(game);
			game.TownSpot spot = InviteBakery(game);
			LeaveTown(game);
			Wait(game, 200);
			Assert.Equal(1, spot.state_);
			// After about 200 frames the construction must have made progress but not be finished;
			// the upper bound is one below timeMax_.
			Assert.InRange(spot.time_, 150, spot.timeMax_ - 1);
			// Up to 200 more frames in 10-frame steps until the spot leaves state 1.
			for (int i = 0; i < 20 && spot.state_ == 1; i++) {
				game.Frames(10);
			}
			Assert.Equal(0, spot.state_);
			Assert.Contains(game.Strings, s => s.Contains("パン屋が完成!!"));
			game.Town town = game.Apdat.town_;
			Assert.Equal(1, town.GetFacilityNum());
			Assert.Equal(20, town.tax_);
			long before = town.money_;
			int month = game.Apdat.save_.ints[AppData.SAVEI_MONTH];
			// Waits for the month in the save to change, at most 60 x 20 frames.
			for (int i = 0; i < 60 && game.Apdat.save_.ints[AppData.SAVEI_MONTH] == month; i++) {
				Wait(game, 20);
			}
			// Exactly one month's tax of 20 must have arrived, no more.
			Assert.Equal(before + 20, town.money_);
		}

		// 立ち退かせると立退き料が区の予算から出て、１週後に土地が空く
		[Fact]
		public void EvictionFreesTheLand()
		{
			GameDriver game = Start();
			form.GameForm gf = OpenTown(game);
			game.TownSpot spot = InviteBakery(game);
			LeaveTown(game);
			// Up to 40 x 20 frames for the construction to finish before the eviction can be
			// offered.
			for (int i = 0; i < 40 && spot.state_ != 0; i++) {
				Wait(game, 20);
			}
			Assert.Equal(0, spot.state_);
			OpenTown(game);
			// On a built spot the first touch shows the detail prompt and the second opens the
			// spot's window, not the shop list.
			TouchLand(game, 0, 0);
			Assert.Contains("タッチで詳しい情報を見る", game.Strings);
			TouchLand(game, 0, 0);
			Assert.Equal(form.SubForm.TYPE_TOWNSPOT_SELECT, game.TopType);
			long before = game.Apdat.town_.money_;
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("立退きを提案します", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			game.CloseTalks();
			Assert.Contains("パン屋の撤去", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Same(gf, game.Top);
			Assert.Equal(2, spot.state_);
			// The eviction fee of 150 is paid from the town's money at once, while the spot stays
			// in state 2.
			Assert.Equal(before - 150, game.Apdat.town_.money_);
			LeaveTown(game);
			// Polls up to 200 frames for the land to be freed.
			for (int i = 0; i < 20 && game.Apdat.town_.landMap_[0] != null; i++) {
				game.Frames(10);
			}
			Assert.Null(game.Apdat.town_.landMap_[0]);
			Assert.Contains(game.Strings, s => s.Contains("パン屋が立ち退きました"));
			// The used land, the spot list and the tax are all back to zero, as before the
			// invitation.
			Assert.Equal(0, game.Apdat.town_.buildLand_);
			Assert.Equal(0, game.Apdat.town_.spots_.Size());
			Assert.Equal(0, game.Apdat.town_.tax_);
		}

		// 全画面の概要 -> 事業を推進する -> 隣区との交流 -> みどり区と交流を始める（交流先の窓の維持費 200万円）
		static data.ProjectData StartExchange(GameDriver game)
		{
			OpenTown(game);
			// The UP and DOWN presses depend on the order of the entries; the assert on 隣区との交流
			// confirms the cursor before ENTER.
			game.Key(Canvas.KEY_UP, 5);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_DOWN, 2);
			Assert.Contains("隣区との交流", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_PROJECT_SELECT, game.TopType);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_EXCHANGE_SELECT, game.TopType);
			Assert.Contains("みどり区", game.Strings);
			Assert.Contains("200万円", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("交流を始めます", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			game.CloseTalks();
			LeaveTown(game);
			// The tests poll the returned project's state_ as it goes from 2 (preparing) to 3
			// (running).
			return game.Apdat.exchangeProject_;
		}

		// 隣の区との交流：費用は区の予算から、準備が済むと実施中になり、四半期の調査報告で友好度が上がる
		[Fact]
		public void ExchangeWithNeighbourTownRaisesFriendship()
		{
			GameDriver game = Start();
			data.ProjectData exchange = StartExchange(game);
			data.CityData city = game.Apdat.cityData_[0];
			Assert.Equal(2, exchange.state_);
			Assert.Equal(city.id_, exchange.target_);
			// 500 minus the exchange's 200 gives 300.
			Assert.Equal(300, game.Apdat.town_.money_);

			// 7 月の調査報告まで
			form.SubForm report = null;
			// Any window other than the accounts report (TopType -1 means none) is dismissed with
			// ENTER; the report is kept as soon as it appears.
			for (int i = 0; i < 120 && report == null; i++) {
				game.Frames(20);
				if (game.TopType == form.SubForm.TYPE_TOWN_ACCOUNTS) {
					report = (form.SubForm)game.Top;
				} else if (game.TopType != -1) {
					game.Key(Canvas.KEY_ENTER, 10);		// 会話、交流券の贈り物、町の変化
				}
			}
			Assert.NotNull(report);
			Assert.Equal(3, exchange.state_);
			Assert.True(city.votesWeek_ > 0);
			Assert.Contains(game.Strings, s => s.Contains("調査報告"));
			// The report is paged with ENTER until FormManager no longer holds it; friendship is
			// checked only after it is closed, and by then votesWeek_ is back to 0.
			for (int i = 0; i < 40 && FormManager.GetInstance().IndexOf(report) != -1; i++) {
				game.Key(Canvas.KEY_ENTER, 20);
				game.CloseTalks();
			}
			Assert.Equal(-1, FormManager.GetInstance().IndexOf(report));
			Assert.True(city.friendship_ > 0);
			Assert.Equal(0, city.votesWeek_);
		}

		// 実施中の交流は、交流先の窓に出た維持費を毎月区の予算から払い、区の窓の財政にも出る
		[Fact]
		public void RunningExchangeCostsItsUpkeepEachMonth()
		{
			GameDriver game = Start();
			data.ProjectData exchange = StartExchange(game);
			game.Town town = game.Apdat.town_;
			int[] ints = game.Apdat.save_.ints;
			// First waits until the exchange is running, then, from that month's money, for the
			// next month change.
			for (int i = 0; i < 120 && exchange.state_ != 3; i++) {
				game.Frames(20);
				if (game.TopType != -1) game.Key(Canvas.KEY_ENTER, 10);
			}
			Assert.Equal(3, exchange.state_);
			long before = town.money_;
			int month = ints[AppData.SAVEI_MONTH];
			for (int i = 0; i < 120 && ints[AppData.SAVEI_MONTH] == month; i++) {
				game.Frames(20);
				if (game.TopType != -1) game.Key(Canvas.KEY_ENTER, 10);
			}
			Assert.Equal(before - 200, town.money_);
			// Leftover windows must be closed, because OpenTown starts from the play screen.
			for (int i = 0; i < 10 && game.TopType != -1; i++) {
				game.Key(Canvas.KEY_ENTER, 10);
			}
			OpenTown(game);
			game.Key(Canvas.KEY_DOWN, 5);				// 財政のページ
			Assert.Contains("維持費", game.Strings);
			Assert.Contains("200万円", game.Strings);
		}

		// 事務所移転（中）の研究が済むと移転が決まり、暗転（GameForm の状態 6）の間に事務所が広くなる
		[Fact]
		public void OfficeMovesAfterResearch()
		{
			// This test needs no town, so it starts the game directly.
			GameDriver game = GameDriver.Start("みどり通信");
			game.Key(Canvas.KEY_SOFT1, 10);
			for (int i = 0; i < 3; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);				// 経営
			game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);				// 研究
			Assert.Equal(form.SubForm.TYPE_RESEARCH, game.TopType);
			Assert.Contains("事務所移転（中）", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			game.CloseTalks();
			// Backs out of the research window and the menus until no subwindow is left (TopType
			// -1).
			for (int i = 0; i < 3 && game.TopType != -1; i++) {
				game.Key(Canvas.KEY_SOFT2, 5);
			}
			form.GameForm gf = game.Apdat.frmGame_;
			// Polls up to 600 frames for the blackout; the floor level is still 0 when it starts,
			// so the move happens during the blackout.
			for (int i = 0; i < 60 && gf.state_ != 6; i++) {
				game.Frames(10);
			}
			Assert.Equal(6, gf.state_);
			Assert.Equal(0, game.Apdat.save_.ints[AppData.SAVEI_FLOORLEVEL]);
			// Talks that come up during the blackout are closed, or the state would not return to
			// 0.
			for (int i = 0; i < 60 && gf.state_ == 6; i++) {
				game.Frames(5);
				game.CloseTalks();
			}
			Assert.Equal(0, gf.state_);
			Assert.Equal(1, game.Apdat.save_.ints[AppData.SAVEI_FLOORLEVEL]);
			Assert.Equal(1, game.Apdat.eventNum_[AppData.EVENT_REMOVE_OFFICE_AFTER]);
		}
	}
}

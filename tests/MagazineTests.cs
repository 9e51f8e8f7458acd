/*
 * Drives a new game through the magazine menus with key presses and frame steps, then checks the
 * game data directly. The checks cover the planning text and cost, the money taken on confirming,
 * the issue's state while it is produced and sold, and how its profit reaches money and the yearly
 * report. Each test starts its own game through Start. Planning needs an employed reporter: with
 * none, a refusal talk opens instead of the planning menu. One test builds two issues without the
 * menus to compare how compatibility changes chart sales.
 */
using System.Collections.Generic;
using bririlin.unity.ui;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Producing an issue: planning (area, theme, angle, cost), the planning meeting, reporting, writing,
	/// publishing, the sales chart and its profit; the rules of the planning menu and of the sales.
	/// </summary>
	public class MagazineTests
	{
		/// <summary>
		/// Passed to Employ so that the planning menu opens instead of the refusal that
		/// PlanningWithoutReporterIsRefused checks.
		/// </summary>
		const int YAMADA = 4;				// characters.txt：記者

		static GameDriver Start() => GameDriver.Start("ひかり通信");

		// メニュー -> 雑誌 -> 先頭の行（雑誌を作る／制作状況）
		static void MagazineMenu(GameDriver game)
		{
			game.Key(Canvas.KEY_SOFT1, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
		}

		[Fact]
		public void IssueFromPlanningToSales()
		{
			GameDriver game = Start();
			game.Employ(YAMADA);
			MagazineMenu(game);
			game.ReadTalks();									// 初めての雑誌づくりの話
			Assert.Equal(form.SubForm.TYPE_MAKE_MAGAZINE, game.TopType);

			// 取材先・テーマ・切り口をそれぞれ２番目に替える
			for (int row = 0; row < 3; row++) {
				game.Key(Canvas.KEY_ENTER, 10);
				game.Key(Canvas.KEY_DOWN, 2);
				game.Key(Canvas.KEY_ENTER, 10);
				game.Key(Canvas.KEY_DOWN, 2);
			}
			string plan = game.Screen;
			Assert.Contains("川沿いの住宅街", plan);
			Assert.Contains("ファッション", plan);
			Assert.Contains("話題の新店", plan);
			// The same 75 is taken from money when the plan is confirmed, so the shown total and
			// the charge must agree.
			Assert.Contains("75万円", plan);					// 30 + 30 + 15
			// The loop's three Downs plus this one reach row 4, the same row the deficit test
			// reaches with four Downs from the top.
			game.Key(Canvas.KEY_DOWN, 2);						// 制作開始
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("この内容で作成します", game.Strings);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);					// はい
			Assert.Equal(money - 75, game.Money);
			// The issue being made is held in magazine_ until it is published; the same object
			// then moves into magazines_, which Assert.Same checks.
			global::game.Magazine mag = game.Apdat.magazine_;
			Assert.Equal(new[] { 1, 1, 1 }, new[] { mag.area_, mag.theme_, mag.keyword_ });

			// 会議、取材（30 -> 32）、執筆（31 -> 33）、完成（50 発行する）
			HashSet<int> seen = new HashSet<int>();
			// Stops once the first issue enters magazines_, or after 400 rounds of 15 frames, so a
			// stalled flow fails the Superset check instead of hanging. Enter is pressed only when
			// TopType is not -1, to answer each talk or step.
			for (int i = 0; i < 400 && game.Apdat.magazines_.Size() == 0; i++) {
				game.Frames(15);
				seen.Add(game.TopType);
				if (game.TopType != -1) {
					game.Key(Canvas.KEY_ENTER, 3);
				}
			}
			// seen gathers every window type met in the loop; Superset only needs these to have
			// appeared, in any order and alongside others.
			Assert.Superset(new HashSet<int> { 29, 30, 32, 31, 33, form.SubForm.TYPE_MAGAZINE_FINISH }, seen);
			Assert.Same(mag, game.Apdat.magazines_.ElementAt(0));
			Assert.Null(game.Apdat.magazine_);
			Assert.Equal(3, mag.state_);						// 印刷中
			Assert.True(mag.params_[0] + mag.params_[1] + mag.params_[2] > 0);

			// 発売、売上チャートの８期間、バックナンバー
			money = game.Money;
			// carry is the yen remainder kept in the save before this sale. Profit is added to it,
			// and only whole 10000-yen units reach money. Example: carry 4000 and profit 1234567
			// give (4000 + 1234567) / 10000 = 123, so money and the yearly magazine income both
			// rise by 123.
			int carry = game.Apdat.save_.ints[AppData.SAVEI_MAGAZINE_POFIT_DECIMAL];
			long[] report = game.Apdat.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_IN];
			long income = report[AppData.REPORT_MAGAZINE];
			string notice = null;
			// state_ goes from 3 after publishing to 0 once selling ends; the loop waits for 0, at
			// most 400 rounds of 5 frames.
			for (int i = 0; i < 400 && mag.state_ != 0; i++) {
				game.Frames(5);
				// Keeps the last sales notice seen; the ?? keeps a later frame without one from
				// clearing the notice already found.
				notice = game.Strings.Find(s => s.StartsWith("売上は")) ?? notice;
				if (game.TopType != -1) {
					game.Key(Canvas.KEY_ENTER, 3);
				}
			}
			Assert.Equal(0, mag.state_);
			Assert.True(mag.sales_ > 0);
			int sum = 0;
			foreach (int s in mag.chartSale_) sum += s;
			// The total sales must equal the sum of the per-period chart sales.
			Assert.Equal(mag.sales_, sum);
			Assert.NotNull(notice);
			Assert.Contains(form.MyFormBase.Comma(mag.sales_) + "部", notice);
			// 利益（円）は１万円ごとに所持金（万円）に入る
			long gained = game.Apdat.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_IN][AppData.REPORT_MAGAZINE] - income;
			Assert.True(gained > 0);
			Assert.Equal((carry + mag.profit_) / 10000, gained);
			Assert.Equal(money + gained, game.Money);
			// The first issue sets both records, so the saved top sales and best ranking come from
			// it.
			Assert.Equal(mag.sales_, game.Apdat.save_.ints[AppData.INTS_TOPSALES]);
			Assert.Equal(mag.bestChartRanking_, game.Apdat.save_.ints[AppData.INTS_POPULAR]);
		}

		[Fact]
		public void PlanningWithoutReporterIsRefused()
		{
			GameDriver game = Start();
			MagazineMenu(game);
			Assert.Equal(0, game.TopType);						// EVENT_NGMAKE_EMPTY (241) のトーク
			Assert.Contains("記者がいないと雑誌は作れません。", game.ReadTalks());
			Assert.NotEqual(form.SubForm.TYPE_MAKE_MAGAZINE, game.TopType);
			Assert.Null(game.Apdat.magazine_);
		}

		[Fact]
		public void PlanningBeyondTheMoneyRunsIntoDeficit()
		{
			GameDriver game = Start();
			game.Employ(YAMADA);
			// Money is in 10000-yen units. 30 is less than the 50 the default plan costs, so
			// confirming leaves -20, and the issue is still made.
			game.Apdat.save_.lngs[AppData.SAVEL_MONEY] = 30;
			MagazineMenu(game);
			game.ReadTalks();
			Assert.Contains("50万円", game.Strings);			// 駅前商店街 20 + グルメ 20 + 安くておいしい 10
			// Four Downs from the top reach the start row without changing any choice.
			for (int i = 0; i < 4; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);					// はい
			Assert.Equal(-20, game.Money);
			// 払って赤字になった時のトーク（EVENT_DEFICIT_BUDGET 254）
			Assert.Contains("20万円の赤字", game.ReadTalks());
			Assert.NotNull(game.Apdat.magazine_);
		}

		[Fact]
		public void CompatibilityIsRevealedAndSells()
		{
			GameDriver game = Start();
			// The find flags start false and are set by StartDevelop for the area and angle it is
			// given; area 1 was never used, so its flag stays false.
			data.ThemeData gourmet = game.Apdat.themeData_[0];	// 相性：エリア 1,0,-1、切り口 1,0,1
			Assert.False(gourmet.findAreaBonus_[0]);
			global::game.Magazine good = new global::game.Magazine().Init();
			good.StartDevelop(0, 0, 0);
			global::game.Magazine poor = new global::game.Magazine().Init();
			poor.StartDevelop(2, 0, 1);
			// 取材・執筆の窓は 3,4 を好相性、0,1 を悪い相性として読む（2 が普通）
			Assert.Equal(4, good.bonusRank_);
			Assert.Equal(1, poor.bonusRank_);
			Assert.True(gourmet.findAreaBonus_[0] && gourmet.findKeywordBonus_[0]);
			Assert.True(gourmet.findAreaBonus_[2] && gourmet.findKeywordBonus_[1]);
			Assert.False(gourmet.findAreaBonus_[1]);

			long goodSales = 0, poorSales = 0;
			// Sums twenty calls of DecideChartSale for each issue, so the comparison rests on
			// totals rather than one call. Good must beat poor by more than 30 percent: a poor
			// total of 1000 needs more than 1300. Both totals appear in the failure message.
			for (int i = 0; i < 20; i++) {
				good.DecideChartSale();
				poor.DecideChartSale();
				foreach (int s in good.chartSaleMax_) goodSales += s;
				foreach (int s in poor.chartSaleMax_) poorSales += s;
			}
			Assert.True(goodSales > poorSales * 13 / 10, goodSales + " / " + poorSales);
		}
	}
}

using System;
using System.IO;
using System.Linq;
using bririlin.unity.ui;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Time on the play screen: one frame is 540 s, a week 160 frames, four weeks a month, twelve months a year;
	/// the yearly staff cost at the end of March, loans due, popups and the TM通信 news, the trial's end.
	/// Long stretches are skipped by setting the date in save_.ints[0..3] (year, month, week, seconds).
	/// </summary>
	public class TimeTests
	{
		const int WEEK_FRAMES = AppData.TIME_WEEK / AppData.FRAME_TIME;

		static GameDriver StartGame()
		{
			GameDriver game = GameDriver.Start("みどり通信");
			Assert.IsType<form.GameForm>(game.Top);
			return game;
		}

		// closes what time brought up (talks, a visitor's window) until the play screen is on top again
		static void Settle(GameDriver game)
		{
			for (int i = 0; i < 40 && !(game.Top is form.GameForm); i++) {
				game.CloseTalks();
				FormBase top = game.Top;
				if (top is form.GameForm) {
					break;
				}
				game.Key(Canvas.KEY_SOFT2, 25);
				if (game.Top == top) {
					game.Key(Canvas.KEY_ENTER, 25);			// a report that pages on ENTER
				}
			}
			Assert.IsType<form.GameForm>(game.Top);
		}

		// reporters on the payroll (what hiring does to them); their yearly salaries
		static int Employ(GameDriver game, params int[] charas)
		{
			int upkeep = 0;
			foreach (int c in charas) {
				game.Apdat.characters_[c].ChangeState(2);
				upkeep += game.Apdat.characters_[c].cost_;
			}
			return upkeep;
		}

		[Fact]
		public void WeekPassesAndYearlyStaffCostIsPaid()
		{
			GameDriver game = StartGame();
			Assert.Contains("1年目 4月 1週", game.Strings);
			game.Frames(WEEK_FRAMES);
			Assert.Contains("1年目 4月 2週", game.Strings);
			Assert.Equal(2000, game.Money);

			int upkeep = Employ(game, 4, 5);
			Assert.True(upkeep > 0);
			game.SetDate(1, 2, 3, 3);				// the last week of the fiscal year (March)
			game.Frames(3);
			Assert.Equal(2000 - upkeep, game.Money);
			Assert.Equal(0, game.TopType);
			game.Frames(30);
			Assert.Contains(game.Strings, s => s.Contains("人件費" + upkeep + "万円"));
			game.CloseTalks();
			game.Frames(1);
			Assert.Contains("2年目 4月 1週", game.Strings);
			Assert.Equal(2000 - upkeep, game.Money);
		}

		[Fact]
		public void DecemberRollsOverIntoJanuaryOfTheNextYear()
		{
			GameDriver game = StartGame();
			int[] ints = game.Apdat.save_.ints;
			int months = ints[AppData.SAVEI_PROGRESS_MONTH];
			game.SetDate(0, 11, 3, 1);
			game.Frames(1);
			Assert.Equal(new[] { 1, 0, 0, 0 }, ints.Take(4).ToArray());
			Assert.Equal(months + 1, ints[AppData.SAVEI_PROGRESS_MONTH]);
			Assert.Contains("2年目 1月 1週", game.Strings);
		}

		[Fact]
		public void StaffCostIsBookedOnceAYear()
		{
			GameDriver game = StartGame();
			int upkeep = Employ(game, 4);
			game.SetDate(1, 2, 3, 2);
			game.Frames(2);
			Assert.Equal(2000 - upkeep, game.Money);
			Assert.Equal(upkeep, game.Apdat.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_OUT][AppData.REPORT_STAFF]);
			Settle(game);
			// the same week end again in the same year: nothing more
			game.SetDate(1, 2, 3, 2);
			game.Frames(2);
			Settle(game);
			Assert.Equal(2000 - upkeep, game.Money);
		}

		[Fact]
		public void LoanFallsDueWithPopupAndNews()
		{
			GameDriver game = StartGame();
			data.BankData bank = game.Apdat.bankData_[0];
			game.Apdat.AddMoney(bank.debt_, AppData.REPORT_ETC);
			bank.repayDate_ = bank.GetRepayDate();	// next April
			long repay = bank.repay_;
			Assert.True(repay > bank.debt_);
			long before = game.Money;
			game.SetDate(1, 2, 3, 1);
			game.Frames(1);
			Settle(game);							// the yearly staff cost (none)
			game.Frames(1);
			Settle(game);							// and what the new month brings
			game.Frames(10);
			Assert.Equal(before - repay, game.Money);
			Assert.Equal(-1, bank.repayDate_);
			string notice = bank.name_ + "に" + MyFormBaseYen(repay) + "を返済しました";
			Assert.Equal(2, game.Strings.Count(s => s.Contains(notice)));		// popup and ticker
			game.Frames(AppData.POPUP_FRAMES);
			Assert.Single(game.Strings, s => s.Contains(notice));				// the ticker keeps it
			game.Key(Canvas.KEY_ENTER);
			Assert.Equal(14, game.TopType);
			Assert.Contains(game.Strings, s => s.StartsWith("2年4月1週 ブリリン"));
			game.Key(Canvas.KEY_ENTER);
			Assert.IsType<form.GameForm>(game.Top);
			game.Touch(main.GameMain.SCREEN_W / 2, main.GameMain.SCREEN_H - 5);	// tapping the ticker
			Assert.Equal(14, game.TopType);
		}

		static string MyFormBaseYen(long money)
		{
			return form.MyFormBase.YEN(money, "万円");
		}

		[Fact]
		public void TrialEndsAtYear2Month2Week3AndStaysEnded()
		{
			GameDriver game = StartGame();
			game.SetDate(2, 1, 3, 1);				// the last frame of February: an autosave at March
			string output = RunToTrialEnd(game);
			Assert.Contains("OPEN BROWSER " + GameDefines.URL_SITE, output);
			Assert.True(game.Ended);

			// the program again: continue from the autosave -> the end comes again
			game.Restart();
			game.Frames(60);
			Assert.Contains("つづきから", game.Strings);
			game.Key(Canvas.KEY_ENTER);				// つづきから
			game.Key(Canvas.KEY_DOWN);
			game.Key(Canvas.KEY_ENTER);				// オートセーブから
			game.Key(Canvas.KEY_LEFT);
			game.Key(Canvas.KEY_ENTER, 30);			// はい
			game.CloseTalks();
			Assert.IsType<form.GameForm>(game.Top);
			Assert.Equal(new[] { 2, 2, 0 }, game.Apdat.save_.ints.Take(3).ToArray());
			output = RunToTrialEnd(game);
			Assert.Contains("OPEN BROWSER " + GameDefines.URL_SITE, output);
			Assert.True(game.Ended);
		}

		// runs to the trial's end: its four talks in order, then the site (what was printed)
		static string RunToTrialEnd(GameDriver game)
		{
			string[] talks = { "おつかれさまでした。", "なお製品版では", "このあと正式版のサイト", "それではまた会いましょ" };
			int[] ints = game.Apdat.save_.ints;
			for (int i = 0; i < 5 * WEEK_FRAMES && !(ints[0] == 2 && ints[1] == 2 && ints[2] == 3 && ints[3] + AppData.FRAME_TIME >= AppData.TIME_WEEK); i++) {
				game.Frames(1);
				if (!(game.Top is form.GameForm) && ints[3] + AppData.FRAME_TIME < AppData.TIME_WEEK) {
					Settle(game);
				}
			}
			Assert.Equal(new[] { 2, 2, 3 }, ints.Take(3).ToArray());
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try {
				foreach (string talk in talks) {
					Assert.Equal(0, game.TopType);
					Assert.DoesNotContain("OPEN BROWSER", printed.ToString());
					game.Frames(60);
					Assert.Contains(game.Strings, s => s.StartsWith(talk));
					game.Key(Canvas.KEY_ENTER, 15);
				}
				game.Frames(5);
			} finally {
				Console.SetOut(console);
			}
			Assert.Equal(new[] { 2, 2, 3 }, ints.Take(3).ToArray());
			return printed.ToString();
		}
	}
}

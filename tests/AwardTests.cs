using System.Collections.Generic;
using bririlin.unity.ui;
using data;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The yearly award (全国ﾀｳﾝ誌ｶｯﾌﾟ): at the start of an award's month (awardData.txt: February) the ceremony
	/// (GameForm state 5) judges the issues released in the past year; a winner gets its bonus (knowledge
	/// points or an item) once, the sponsor's talk, its trophy in the list (情報 -> 受賞トロフィー), and a
	/// once-only award (flag 2) is not held again. Long stretches are skipped by setting the date.
	/// </summary>
	public class AwardTests
	{
		const int YAMADA = 4;				// characters.txt：記者
		const int NEWCOMER = 0, DESIGN = 2;	// awardData.txt：新人賞（一度きり）、デザイン賞（最初の受賞で新設）

		static GameDriver Start() => GameDriver.Start("ひかり通信");

		static form.GameForm Play(GameDriver game)
		{
			return game.Apdat.frmGame_;
		}

		// runs the ceremony through (to the end of January first); the strings it showed
		static string Ceremony(GameDriver game, int year)
		{
			game.SetDate(year, 0, 3, 2);
			return Hold(game);
		}

		// waits for the ceremony and runs it through; the strings it showed
		static string Hold(GameDriver game)
		{
			for (int i = 0; i < 20 && Play(game).state_ != 5; i++) {
				game.Frames(1);
			}
			Assert.Equal(5, Play(game).state_);
			string shown = "";
			for (int i = 0; i < 200 && Play(game).state_ == 5; i++) {
				game.Frames(5);
				shown += string.Join("|", game.Strings) + "|";
			}
			Assert.Equal(0, Play(game).state_);
			return shown;
		}

		// what comes after: talks (read when typed out), windows (closed), until the play screen stays on top
		static string After(GameDriver game, int rounds = 30)
		{
			string shown = "";
			for (int i = 0; i < rounds || (!(game.Top is form.GameForm) && i < rounds + 20); i++) {
				game.Frames(40);
				shown += string.Join("", game.Strings) + "|";
				if (game.TopType == 14) {
					game.Key(Canvas.KEY_SOFT2, 5);
				} else if (game.TopType != -1) {
					game.Key(Canvas.KEY_ENTER, 5);
				}
			}
			Assert.IsType<form.GameForm>(game.Top);
			return shown;
		}

		// メニュー -> 情報: its rows
		static List<string> InfoMenu(GameDriver game)
		{
			game.Key(Canvas.KEY_SOFT1, 10);
			for (int i = 0; i < 5; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			List<string> shown = game.Strings;
			return shown.GetRange(shown.IndexOf("記者の一覧"), shown.Count - shown.IndexOf("記者の一覧"));
		}

		// メニュー -> 情報 -> 受賞トロフィー, page (a row of list1_); the strings shown
		static string TrophyList(GameDriver game, int award)
		{
			int row = InfoMenu(game).IndexOf("受賞トロフィー");
			Assert.True(row > 0);
			for (int i = 0; i < row; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_AWARD_INFO, game.TopType);
			form.SubForm list = (form.SubForm)game.Top;
			for (int i = 0; i < 5 && list.list1_[list.page_] != award; i++) game.Key(Canvas.KEY_RIGHT, 5);
			string shown = string.Join("|", game.Strings);
			for (int i = 0; i < 3 && !(game.Top is form.GameForm); i++) game.Key(Canvas.KEY_SOFT2, 10);
			return shown;
		}

		// an issue as the production leaves it (state 0: sold, a back number; 4: printed, waiting for its release date)
		static global::game.Magazine Issue(GameDriver game, int sales, int param, int date, int state)
		{
			global::game.Magazine mag = new global::game.Magazine().Init();
			mag.StartDevelop(0, 0, 0);
			mag.featureName_ = "駅前商店街のグルメ特集";
			mag.params_[0] = mag.params_[1] = mag.params_[2] = param;
			mag.sales_ = sales;
			mag.date_ = date;
			mag.state_ = state;
			game.Apdat.magazines_.AddElement(mag);
			return mag;
		}

		[Fact]
		public void PublishedIssueWinsAtTheCeremony()
		{
			GameDriver game = Start();
			game.Apdat.characters_[YAMADA].ChangeState(2);
			game.Frames(200);
			game.CloseTalks();
			// 雑誌 -> 雑誌を作る：駅前商店街・グルメ・安くておいしい、制作開始、はい
			game.Key(Canvas.KEY_SOFT1, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			for (int i = 0; i < 4; i++) game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			global::game.Magazine mag = game.Apdat.magazine_;
			Assert.NotNull(mag);
			// 会議・取材・執筆・発行、そして発売されて売れるまで
			for (int i = 0; i < 600 && mag.sales_ == 0; i++) {
				game.Frames(15);
				if (game.TopType != -1) {
					game.Key(Canvas.KEY_ENTER, 3);
				}
			}
			Assert.Same(mag, game.Apdat.magazines_.ElementAt(0));
			Assert.True(mag.sales_ > 0);
			After(game, 3);

			int[] ints = game.Apdat.save_.ints;
			int points = ints[AppData.SAVEI_POINT];
			ItemData horn = game.Apdat.itemData_[3];			// 編集賞の副賞（品質 10 以上）
			int horns = horn.stock_;
			bool editing = mag.params_[0] >= 10;
			string ceremony = Ceremony(game, 1);
			Assert.Contains("2年目の表彰式を始めます", ceremony);
			Assert.Contains("『新人賞』", ceremony);
			Assert.Contains("審査中", ceremony);
			Assert.Contains("受賞|ひかり通信 第1号|「駅前商店街のグルメ特集」|副賞 知識ﾃﾞｰﾀ20ﾎﾟｲﾝﾄ", ceremony);
			Assert.Contains("『編集賞』", ceremony);
			Assert.Contains("表彰式を終わります", ceremony);
			Assert.Equal(1, ints[AppData.SAVEI_AWARD_COUNT] - (editing ? 1 : 0));

			string after = After(game);
			Assert.Contains("やりました！全国ﾀｳﾝ誌ｶｯﾌﾟで受賞です！", after);
			Assert.Contains("『駅前商店街のグルメ特集』の受賞、おめでとうございます！", after);	// the sponsor's finish script
			Assert.Contains("新たにデザイン賞が新設されました!!", after);		// found once an award is won
			Assert.Equal(points + 20, ints[AppData.SAVEI_POINT]);
			Assert.Equal(horns + (editing ? 1 : 0), horn.stock_);
			AwardData newcomer = game.Apdat.awardData_[NEWCOMER];
			Assert.Equal(1, newcomer.prizeCount_);
			Assert.True(newcomer.bonusGet_);

			string trophy = TrophyList(game, NEWCOMER);
			Assert.Contains("全国ﾀｳﾝ誌ｶｯﾌﾟ 新人賞", trophy);
			Assert.Contains("駅前商店街のグルメ特集|2年目", trophy);
			Assert.Contains("過去に 1回受賞しました", trophy);
			Assert.Contains("まだ受賞していません", TrophyList(game, DESIGN));

			// a year on: the once-only award is not held again, last year's issue is not judged again
			ceremony = Ceremony(game, 2);
			Assert.DoesNotContain("『新人賞』", ceremony);
			Assert.Contains("『デザイン賞』", ceremony);
			Assert.Contains("該当なし", ceremony);
			Assert.DoesNotContain("受賞|", ceremony);
			Assert.Contains("今年は受賞できませんでした…。", After(game, 4));
			Assert.Equal(1, newcomer.prizeCount_);
		}

		// the month's autosave is written before the ceremony: continued from it, the ceremony is held
		[Fact]
		public void CeremonyHeldAfterContinuingFromTheAutosave()
		{
			GameDriver game = Start();
			Issue(game, 5000, 50, 50, 0);						// 1年目 6月
			game.SetDate(1, 0, 3, 2);
			for (int i = 0; i < 20 && Play(game).state_ != 5; i++) {
				game.Frames(1);
			}
			Assert.Equal(5, Play(game).state_);
			game.Restart();
			game.Frames(60);
			game.Key(Canvas.KEY_ENTER);						// つづきから
			game.Key(Canvas.KEY_ENTER, 10);					// （セーブがなければオートセーブ）
			Assert.Equal(1, game.Apdat.save_.ints[AppData.SAVEI_MONTH]);
			string ceremony = Hold(game);
			Assert.Contains("2年目の表彰式を始めます", ceremony);
			Assert.Contains("受賞|ひかり通信 第0号|「駅前商店街のグルメ特集」|副賞 知識ﾃﾞｰﾀ20ﾎﾟｲﾝﾄ", ceremony);
		}

		[Fact]
		public void NoCeremonyWithoutAnIssue()
		{
			GameDriver game = Start();
			game.SetDate(1, 0, 3, 2);
			for (int i = 0; i < 200; i++) {
				game.Frames(1);
				Assert.NotEqual(5, Play(game).state_);
			}
			Assert.Equal(1, game.Apdat.save_.ints[AppData.SAVEI_MONTH]);
			Assert.DoesNotContain("今年は受賞できませんでした…。", After(game, 4));
			Assert.Equal(0, Play(game).state_);
			foreach (AwardData award in game.Apdat.awardData_) {
				Assert.Equal(0, award.prizeCount_);
			}
		}

		[Fact]
		public void IssuesBelowTheBordersOrNotYetOutWinNothing()
		{
			GameDriver game = Start();
			Issue(game, 0, 9, 50, 0);							// 1年目 6月：unsold, quality below the 編集賞's 10
			Issue(game, 5000, 50, 1012, 4);						// 2年目 2月 3週 on sale: not yet out at the ceremony
			int[] ints = game.Apdat.save_.ints;
			int points = ints[AppData.SAVEI_POINT];
			int horns = game.Apdat.itemData_[3].stock_;
			string ceremony = Ceremony(game, 1);
			Assert.Contains("『新人賞』", ceremony);
			Assert.Contains("『編集賞』", ceremony);
			Assert.Contains("該当なし", ceremony);
			Assert.DoesNotContain("受賞|", ceremony);
			Assert.Contains("今年は受賞できませんでした…。", After(game, 4));
			Assert.Equal(points, ints[AppData.SAVEI_POINT]);
			Assert.Equal(horns, game.Apdat.itemData_[3].stock_);
			Assert.Equal(0, ints[AppData.SAVEI_AWARD_COUNT]);
			foreach (AwardData award in game.Apdat.awardData_) {
				Assert.Equal(0, award.prizeCount_);
				Assert.False(award.bonusGet_);
			}
			Assert.Equal(0, game.Apdat.awardData_[DESIGN].state_);
			Assert.DoesNotContain("受賞トロフィー", InfoMenu(game));		// the list comes with the first prize
		}
	}
}

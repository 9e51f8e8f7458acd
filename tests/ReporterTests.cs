/*
 * Covers the reporter menus. Most tests start a game and mark characters as employed directly
 * instead of hiring through the menus. They then drive the menus with keys and check money,
 * character state, staff counts and the people in the office. Recruit is shared by the hiring
 * tests. It pays for an ad, runs frames until the applicant window exists, and returns that
 * window. Money is read from SAVEL_MONEY in 10000-yen units.
 */
using System.Linq;
using bririlin.unity.ui;
using data;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Reporters: hire (recruitment -> candidates -> hire), fire, train, level up, job change, work teams;
	/// the money, staff and energy rules they rest on.
	/// </summary>
	public class ReporterTests
	{
		// 求人広告に応募する人（characters.txt の行）
		const int YAMADA = 4, SATO = 5, SUZUKI = 6, TAKAHASHI = 7, TANAKA = 10, ITO = 11;

		// 新しいゲームを始めて、最初の会話を閉じる
		static GameDriver Start() => GameDriver.Start("みどり通信");

		// 雇ったことにする（雇用の手順は HireFromRecruitment が通す）
		static Character Employ(GameDriver game, int id)
		{
			// Hiring sets state 2 and firing sets 1, as the tests below check, so ChangeState(2)
			// makes the character count as employed.
			Character chara = game.Apdat.characters_[id];
			chara.ChangeState(2);
			return chara;
		}

		/// <summary>
		/// Scans the form stack from the top down and returns the highest SubForm of the given
		/// type, or null. It finds the window even under a talk; Recruit closes the talks
		/// afterwards.
		/// </summary>
		static form.SubForm Find(int type)
		{
			FormManager fm = FormManager.GetInstance();
			for (int i = fm.GetFormsNum() - 1; i >= 0; i--) {
				if (fm.GetForm(i) is form.SubForm f && f.type_ == type) return f;
			}
			return null;
		}

		// 区報の求人欄（費用 50万円）で募集し、応募者の窓（種類 21）が開くまで時間を進める
		static form.SubForm Recruit(GameDriver game)
		{
			game.Menu(1, 2);							// 記者 -> 記者を雇う
			Assert.Equal(form.SubForm.TYPE_RECRUIT_SELECT, game.TopType);
			Assert.Contains("区報の求人欄", game.Strings);
			// The ad costs 50. save_.ints[41] is not -1 while the ad runs and is -1 again once the
			// applicants arrive.
			long before = game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY];
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("記者を募集します", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			Assert.Equal(before - 50, game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY]);
			Assert.NotEqual(-1, game.Apdat.save_.ints[41]);
			game.CloseTalks();
			// Waits at most 100 rounds of 20 frames, closing any talks each round.
			for (int i = 0; i < 100 && Find(21) == null; i++) {
				game.Frames(20);
				game.CloseTalks();
			}
			game.CloseTalks();
			Assert.Equal(21, game.TopType);
			Assert.Equal(-1, game.Apdat.save_.ints[41]);
			return (form.SubForm)game.Top;
		}

		[Fact]
		public void HireFromRecruitment()
		{
			GameDriver game = Start();
			form.SubForm hire = Recruit(game);
			// The ad brings two applicants. list1_ holds their character ids, and page_ selects
			// the one shown.
			Assert.Equal(2, hire.list1_.Length);
			Character chara = game.Apdat.characters_[hire.list1_[hire.page_]];
			Assert.Contains(chara.name_, game.Strings);
			long money = game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY];

			game.Key(Canvas.KEY_ENTER, 10);				// 雇用する
			Assert.Equal(2, chara.state_);
			// Hiring charges half of cost_: a cost_ of 60 takes 30. The hired applicant then
			// leaves list1_, so one remains.
			Assert.Equal(money - chara.cost_ / 2, game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY]);
			Assert.Single(hire.list1_);
			game.CloseTalks();
			// Back asks to end hiring; Enter confirms and returns to the play screen.
			game.Key(Canvas.KEY_SOFT2, 10);				// 中止 -> 雇用を終了します
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.IsType<form.GameForm>(game.Top);

			// 記者の一覧に載り、事務所の机に着く
			game.Menu(4, 0);							// 情報 -> 記者の一覧
			Assert.Equal(23, game.TopType);
			Assert.Contains(chara.name_, game.Strings);
			game.Key(Canvas.KEY_SOFT2, 10);
			// After the frames, the new reporter must have a Human sitting in the seat the
			// character reports as its own.
			game.Frames(200);
			global::game.Human human = game.Apdat.SearchHuman(chara.id_);
			Assert.NotNull(human);
			Assert.NotNull(human.seat_);
			Assert.Same(chara.GetSeat(), human.seat_);
		}

		[Fact]
		public void FireReporter()
		{
			GameDriver game = Start();
			Character yamada = Employ(game, YAMADA);
			Employ(game, SATO);
			// Gives both employed reporters time to appear as humans before firing.
			game.Frames(200);
			Assert.NotNull(game.Apdat.SearchHuman(YAMADA));

			game.Menu(1, 3);							// 記者 -> 記者の解雇
			Assert.Equal(22, game.TopType);
			Assert.Contains(yamada.name_, game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// 解雇する
			Assert.Contains(yamada.name_ + "さんを解雇します", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			// Firing sets state 1 and leaves one reporter. The fire window stays open, listing
			// only the other reporter.
			Assert.Equal(1, yamada.state_);
			Assert.Equal(1, game.Apdat.GetReporterNum());
			game.CloseTalks();
			Assert.Equal(22, game.TopType);				// 残りの記者だけになる
			Assert.DoesNotContain(yamada.name_, game.Strings);
			game.Key(Canvas.KEY_SOFT2, 10);

			// 出口から帰っていく
			for (int i = 0; i < 60 && game.Apdat.SearchHuman(YAMADA) != null; i++) {
				game.Frames(20);
				game.CloseTalks();
			}
			Assert.Null(game.Apdat.SearchHuman(YAMADA));
			Assert.NotNull(game.Apdat.SearchHuman(SATO));
		}

		[Fact]
		public void TrainReporter()
		{
			GameDriver game = Start();
			Character yamada = Employ(game, YAMADA);
			// Index 1 of status_ is the stat the course raises; the gain is also kept in
			// trainingStatus_[1].
			int writing = yamada.status_[1];
			int energy = yamada.energy_;
			long money = game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY];

			game.Menu(1, 0);							// 記者 -> 記者の教育
			game.CloseTalks();							// 最初だけの説明
			Assert.Equal(24, game.TopType);
			game.Key(Canvas.KEY_ENTER, 10);				// 教育する
			Assert.Equal(25, game.TopType);
			Assert.Contains("文章講座", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// 文章講座：30万円、体力 4、文章 +6
			Assert.Equal(26, game.TopType);
			Assert.Equal(money - 30, game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY]);
			Assert.Equal(energy - 4, yamada.energy_);
			game.Frames(150);
			// The gain can exceed 6, so the stat is checked with at least +6, and the exact gain
			// must match trainingStatus_[1].
			Assert.Contains(game.Strings, t => t.StartsWith("能力が"));	// 大幅アップもある（Init で決まる）
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(25, game.TopType);
			Assert.True(yamada.status_[1] >= writing + 6);
			Assert.Equal(yamada.status_[1] - writing, yamada.trainingStatus_[1]);
		}

		[Fact]
		public void LevelUpSpendsKnowledgeData()
		{
			GameDriver game = Start();
			Character sato = Employ(game, SATO);
			// Points are set to 33 so the level-up can be paid. The cost is read before the menu
			// so the exact spend can be checked.
			game.Apdat.save_.ints[main.AppData.SAVEI_POINT] = 33;
			int cost = sato.GetLevelUpCost();
			int salary = sato.cost_;
			int writing = sato.GetStatus(1);

			game.Menu(1, 1);							// 記者 -> レベルアップ
			Assert.Equal(27, game.TopType);
			Assert.Contains("ﾚﾍﾞﾙｱｯﾌﾟ", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(28, game.TopType);
			Assert.Equal(33 - cost, game.Apdat.save_.ints[main.AppData.SAVEI_POINT]);
			Assert.Contains(sato.GetJob().name_ + " Lv.2 になります", game.Strings);
			game.Frames(150);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(27, game.TopType);
			Assert.Equal(2, sato.GetJobLevel());
			// Level 2 raises both the stat and cost_.
			Assert.True(sato.GetStatus(1) > writing);
			Assert.True(sato.cost_ > salary);
			Assert.Contains("Lv2", game.Strings);
		}

		// 職業は道具「転職の書」で変わり、記者の一覧に出る
		[Fact]
		public void ChangeJobWithItem()
		{
			GameDriver game = Start();
			Character yamada = Employ(game, YAMADA);
			ItemData book = game.Apdat.itemData_.First(it => it.itemId_ == 6);
			// One copy is added; using it must bring the stock back to 0.
			book.AddStock(1);
			int oldJob = yamada.job_;

			game.Menu(3, 1);							// 経営 -> 道具
			Assert.Equal(form.SubForm.TYPE_USE_ITEM_SELECT, game.TopType);
			// Right pages through the items until the book's id is shown, with at most 20 presses;
			// otherwise the window-type check after Enter fails.
			for (int i = 0; i < 20 && ((form.SubForm)game.Top).list1_[((form.SubForm)game.Top).page_] != book.id_; i++) game.Key(Canvas.KEY_RIGHT, 2);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_ITEM_CHARA_SELECT, game.TopType);
			Assert.Contains("転職する人を選びます", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_JOB_SELECT, game.TopType);
			form.SubForm jobs = (form.SubForm)game.Top;
			// The first job offered must differ from the current one. After confirming, the
			// reporter holds that job at level 1.
			JobData job = game.Apdat.jobData_[jobs.list1_[0]];
			Assert.NotEqual(oldJob, job.id_);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("転職します", string.Join("", game.Strings));
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			Assert.Equal(job.id_, yamada.job_);
			Assert.Equal(1, yamada.jobLevels_[job.id_]);
			Assert.Equal(0, book.GetStock());
			game.CloseTalks();
			// Backs out of up to five windows until TopType is -1.
			for (int i = 0; i < 5 && game.TopType != -1; i++) game.Key(Canvas.KEY_SOFT2, 5);

			game.Menu(4, 0);							// 情報 -> 記者の一覧、職業の欄
			// Right switches the reporter list to the page that shows the job.
			game.Key(Canvas.KEY_RIGHT, 5);
			Assert.Contains(job.name_, game.Strings);
		}

		// 作業班：特集班の記者を広告班へ移す
		[Fact]
		public void MoveReporterToAnotherWorkTeam()
		{
			GameDriver game = Start();
			Character yamada = Employ(game, YAMADA);
			Character sato = Employ(game, SATO);
			// Charge 0 is the feature team, where both reporters start.
			Assert.Equal(0, yamada.charge_);
			Assert.Equal(0, sato.charge_);

			game.Menu(0, 2);							// 雑誌 -> 作業班
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_CHARGE_EDIT, game.TopType);
			// Enter picks up the first member, Down moves to the advertising team's free slot, and
			// Enter places him; afterwards each team has one reporter.
			game.Key(Canvas.KEY_ENTER, 5);				// 特集班の１人目をつかんで
			game.Key(Canvas.KEY_DOWN, 5);
			game.Key(Canvas.KEY_ENTER, 5);				// 広告班の空きへ
			game.Key(Canvas.KEY_SOFT2, 10);
			Assert.IsType<form.GameForm>(game.Top);
			Assert.Single(game.Apdat.GetAdvertiseChargers());
			Assert.Single(game.Apdat.GetFeatureChargers());

			Character moved = game.Apdat.characters_[game.Apdat.GetAdvertiseChargers()[0]];
			game.Menu(0, 2);
			// Reopening the window lists the moved reporter one row down, in the advertising team.
			game.Key(Canvas.KEY_DOWN, 5);				// 開き直すと広告班にいる
			Assert.Contains(moved.name_, game.Strings);
		}

		// お金が契約金に足りなければ雇えない
		[Fact]
		public void HireRefusedWithoutMoney()
		{
			GameDriver game = Start();
			form.SubForm hire = Recruit(game);
			Character chara = game.Apdat.characters_[hire.list1_[hire.page_]];
			// One less than the contract cost is enough to be refused; money stays the same and
			// the applicant is not hired.
			game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY] = chara.GetContractCost() - 1;

			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(1, game.TopType);
			Assert.Contains("お金が足りません", game.Strings);
			Assert.NotEqual(2, chara.state_);
			Assert.Equal(chara.GetContractCost() - 1, game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY]);
		}

		// 記者が一杯なら、まず解雇の窓が開き、１人辞めると応募者が雇われる
		[Fact]
		public void FullStaffOpensFireWindowFirst()
		{
			GameDriver game = Start();
			form.SubForm hire = Recruit(game);
			// Fills the staff up to GetReporterMax with reporters who are not applicants. The
			// maximum must not exceed the count of others.
			int[] others = new[] { YAMADA, SATO, SUZUKI, TAKAHASHI, TANAKA, ITO }.Where(id => !hire.list1_.Contains(id)).ToArray();
			for (int i = 0; i < game.Apdat.GetReporterMax(); i++) Employ(game, others[i]);
			Character chara = game.Apdat.characters_[hire.list1_[hire.page_]];

			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();							// 「これ以上記者を雇えません」
			Assert.Equal(22, game.TopType);
			// arg1_ of 1 marks the fire window as opened from hiring. After one reporter is fired,
			// the waiting applicant is hired, so the count stays at the maximum.
			Assert.Equal(1, ((form.SubForm)game.Top).arg1_);
			Assert.NotEqual(2, chara.state_);
			Character fired = game.Apdat.characters_[((form.SubForm)game.Top).list1_[0]];
			game.Key(Canvas.KEY_ENTER, 10);				// 解雇する
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			game.CloseTalks();
			Assert.Equal(1, fired.state_);
			Assert.Equal(2, chara.state_);
			Assert.Equal(game.Apdat.GetReporterMax(), game.Apdat.GetReporterNum());
		}

		// お金がもらえる研修（アルバイト -20万円）は、もらう額が一度だけ入る
		[Fact]
		public void PaidTrainingPaysOnce()
		{
			GameDriver game = Start();
			Employ(game, YAMADA);
			long money = game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY];

			game.Menu(1, 0);
			game.CloseTalks();
			game.Key(Canvas.KEY_ENTER, 10);
			// Three Downs reach the part-time course. The check after closing its result shows the
			// 20 was added only once.
			for (int i = 0; i < 3; i++) game.Key(Canvas.KEY_DOWN, 2);
			Assert.Contains("アルバイト", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Frames(150);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(25, game.TopType);
			Assert.Equal(money + 20, game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY]);
		}
	}
}

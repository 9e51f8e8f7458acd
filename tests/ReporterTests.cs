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
		const int YAMADA = 4, SATO = 5, SUZUKI = 6, TAKAHASHI = 7, ITO = 11;

		// 新しいゲームを始めて、最初の会話を閉じる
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

		// 雇ったことにする（雇用の手順は HireFromRecruitment が通す）
		static Character Employ(GameDriver game, int id)
		{
			Character chara = game.Apdat.characters_[id];
			chara.ChangeState(2);
			return chara;
		}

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
			Menu(game, 1, 2);							// 記者 -> 記者を雇う
			Assert.Equal(form.SubForm.TYPE_RECRUIT_SELECT, game.TopType);
			Assert.Contains("区報の求人欄", game.Strings);
			long before = game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY];
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Contains("記者を募集します", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			Assert.Equal(before - 50, game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY]);
			Assert.NotEqual(-1, game.Apdat.save_.ints[41]);
			game.CloseTalks();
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
			Assert.Equal(2, hire.list1_.Length);
			Character chara = game.Apdat.characters_[hire.list1_[hire.page_]];
			Assert.Contains(chara.name_, game.Strings);
			long money = game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY];

			game.Key(Canvas.KEY_ENTER, 10);				// 雇用する
			Assert.Equal(2, chara.state_);
			Assert.Equal(money - chara.cost_ / 2, game.Apdat.save_.lngs[main.AppData.SAVEL_MONEY]);
			Assert.Equal(1, hire.list1_.Length);
			game.CloseTalks();
			game.Key(Canvas.KEY_SOFT2, 10);				// 中止 -> 雇用を終了します
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.IsType<form.GameForm>(game.Top);

			// 記者の一覧に載り、事務所の机に着く
			Menu(game, 4, 0);							// 情報 -> 記者の一覧
			Assert.Equal(23, game.TopType);
			Assert.Contains(chara.name_, game.Strings);
			game.Key(Canvas.KEY_SOFT2, 10);
			game.Frames(200);
			global::game.Human human = game.Apdat.SearchHuman(chara.id_);
			Assert.NotNull(human);
			Assert.NotNull(human.seat_);
			Assert.Same(chara.GetSeat(), human.seat_);
		}
	}
}

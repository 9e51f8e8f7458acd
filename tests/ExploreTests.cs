/*
 * Drives expeditions through GameDriver key presses and frames, then checks the money, save
 * counters, area levels and event states they leave. Each test starts its own game from the title.
 * Start hires reporter 4 by setting his state. OpenExplore walks the game menu. RunToResult
 * advances frames, closing talks and handing any investigation window to a callback, until the
 * result window is up. Two tests skip the menu by calling StartExplore directly. One of them also
 * rewrites the course's objects with Box entries, so the exact gains are known.
 */
using System.Linq;
using bririlin.unity.ui;
using data;
using main;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Expeditions: game menu 探検 -> area list -> set-up -> party -> paid start; the party walks, breaks the wall,
	/// investigates the hidden find, the result and the next course; the rules behind them.
	/// </summary>
	public class ExploreTests
	{
		// 山田 一郎（characters.txt の行 4）：行動 26、探検力 28。駅前通りの壁（耐久 25）は壊せ、川沿いのフェンス（45）は壊せない
		const int YAMADA = 4;
		// areaData.txt：駅前商店街（駅前通り 800 / 商店街の裏通り 1200）、川沿いの住宅街
		const int STATION = 0, RIVER = 1;

		// 新しいゲームで山田さんを雇ったところから（雇う手順は ReporterTests が通す）
		static GameDriver Start()
		{
			GameDriver game = GameDriver.Start("みどり通信");
			// State 2 is set directly instead of running the hiring steps, and the 100 frames let
			// the game act on it before any key is pressed.
			game.Apdat.characters_[YAMADA].ChangeState(2);
			game.Frames(100);
			return game;
		}

		/// <summary>
		/// Reads save integer 15 directly; the tests only compare it before and after an action.
		/// </summary>
		static int Points(GameDriver game) => game.Apdat.save_.ints[15];

		// ゲームメニューの 3 段目「探検」
		static void OpenExplore(GameDriver game)
		{
			// Soft key 1 opens the game menu and two presses down reach its third row; the
			// 10-frame waits let each window open before the next key.
			game.Key(Canvas.KEY_SOFT1, 10);
			game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_DOWN, 2);
			game.Key(Canvas.KEY_ENTER, 10);
		}

		// 探検が結果の窓（75）になるまで進める。調査の窓（74）は investigate に任せる
		static form.SubForm RunToResult(GameDriver game, System.Action investigate)
		{
			// Up to 300 passes of 10 frames. Talks are closed on every pass so they cannot stall
			// the walk. The callback must close the investigation window itself, or it is called
			// again on the next pass.
			for (int i = 0; i < 300 && game.TopType != form.SubForm.TYPE_EXPLORE_RESULT; i++) {
				game.Frames(10);
				game.CloseTalks();
				if (game.TopType == form.SubForm.TYPE_EXPLORE_EVENT) {
					investigate();
				}
			}
			Assert.Equal(form.SubForm.TYPE_EXPLORE_RESULT, game.TopType);
			game.Frames(100);							// 探検率・取得金額・取得ﾃﾞｰﾀが順に出る
			return (form.SubForm)game.Top;
		}

		[Fact]
		public void ExpeditionFromMenuToNextCourse()
		{
			GameDriver game = Start();
			AreaData station = game.Apdat.areaData_[STATION];
			OpenExplore(game);
			game.CloseTalks();							// 初めての探検の説明
			Assert.Equal(form.SubForm.TYPE_EXPLORE_AREA, game.TopType);
			Assert.Contains("駅前通り", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(form.SubForm.TYPE_EXPLORE_EDIT, game.TopType);
			// The set-up starts with the only hired reporter already in the party.
			Assert.Equal(new[] { YAMADA }, ((form.SubForm)game.Top).list2_);
			game.Key(Canvas.KEY_DOWN, 5);
			game.Key(Canvas.KEY_ENTER, 10);				// 探検を開始する
			Assert.Contains("35万円を支払い", game.Strings);	// 道 30万円 + 山田さん 5万円
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);				// はい
			// 30 for the road plus 5 for the reporter make 35, and Money drops by exactly 35, so
			// Money counts in the 万円 units the screen shows.
			Assert.Equal(money - 35, game.Money);
			Assert.NotEqual((int)ExploreMode.NON, game.Apdat.exploreMode_);
			money = game.Money;

			bool found = false;
			form.SubForm result = RunToResult(game, () => {
				found = true;
				form.SubForm ev = (form.SubForm)game.Top;
				Assert.Contains("駅前通りの調査", game.Strings);
				Assert.Equal(6, game.Apdat.SearchHuman(YAMADA).state_);		// 事務所を出ている
				int before = Points(game);
				int tries = game.Apdat.save_.ints[AppData.SAVEI_MYSTERY_TRY_COUNT];
				// Fifteen presses right raise the amount until the window shows 100%; value3_ then
				// holds what will be spent.
				for (int r = 0; r < 15; r++) game.Key(Canvas.KEY_RIGHT, 2);		// 知識ﾃﾞｰﾀを多めに使う
				Assert.Contains("100%", game.Strings);
				int spend = ev.value3_;
				Assert.True(spend > 0);
				game.Key(Canvas.KEY_DOWN, 5);
				game.Key(Canvas.KEY_ENTER, 200);		// 実行する
				Assert.Contains("調査成功!!", game.Strings);
				Assert.Equal(before - spend, Points(game));
				Assert.Equal(tries + 1, game.Apdat.save_.ints[AppData.SAVEI_MYSTERY_TRY_COUNT]);	// 一度だけ調査した
				game.Key(Canvas.KEY_ENTER, 10);
			});
			Assert.True(found);
			// 0 means the party reached the goal; the test with the fence sees 1 when the party
			// turns back.
			Assert.Equal(0, game.Apdat.exploreFinishInfo_[0]);
			Assert.Contains("ゴールに到着しました!!", game.Strings);
			// list1_[0] is the money gained, and Money must rise by exactly that amount.
			Assert.True(result.list1_[0] >= 30);			// 宝箱と謎のお金（MONEY 30）
			Assert.Contains(result.list1_[0] + "万円", game.Strings);
			Assert.Equal(money + result.list1_[0], game.Money);
			Assert.Equal(2, game.Apdat.exploreEventData_[0].state_);	// 壁は壊れた
			Assert.Equal(2, game.Apdat.exploreEventData_[1].state_);	// 謎は解けた

			// 踏破：レベルが上がり、次のコースが見つかる
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_NEXT_STAGE, game.TopType);
			Assert.Contains("『 商店街の裏通り 』", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.IsType<form.GameForm>(game.Top);
			// Reaching the goal opens the second course (arrivalStage_ 1) and raises level_ to 2.
			Assert.Equal(1, station.arrivalStage_);
			Assert.Equal(2, station.level_);
			Assert.Equal((int)ExploreMode.NON, game.Apdat.exploreMode_);

			// 準備中は探検を選べない
			Assert.True(game.Apdat.save_.ints[AppData.SAVEI_REEXPLORE_WAIT] > 0);
			OpenExplore(game);
			game.Frames(30);
			// While the wait counter is above 0, choosing 探検 shows a talk window (type 0) instead
			// of the area list; closing it leaves the game menu (type 2).
			Assert.Equal(0, game.TopType);
			Assert.Contains(game.Strings, s => s.StartsWith("探検の道具を"));
			game.CloseTalks();
			Assert.Equal(2, game.TopType);

			// 隊員は事務所に戻ってくる（探検中は状態 6）
			game.Key(Canvas.KEY_SOFT2, 100);
			Assert.NotEqual(6, game.Apdat.SearchHuman(YAMADA).state_);
		}

		[Fact]
		public void StartWithoutPartyIsRefused()
		{
			GameDriver game = Start();
			OpenExplore(game);
			game.CloseTalks();
			// The first Enter picks the first area; the second opens the party row of the set-up.
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);				// 参加者
			Assert.Equal(form.SubForm.TYPE_EXPLORE_CHARA, game.TopType);
			game.Key(Canvas.KEY_ENTER, 5);				// 山田さんを外す
			game.Key(Canvas.KEY_SOFT2, 10);
			Assert.Contains("0/3人", game.Strings);
			long money = game.Money;
			game.Key(Canvas.KEY_ENTER, 10);				// 探検を開始する
			Assert.Contains("参加者が設定されていません", game.Strings);
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_EXPLORE_EDIT, game.TopType);
			// A refused start charges nothing and leaves the mode at NON.
			Assert.Equal(money, game.Money);
			Assert.Equal((int)ExploreMode.NON, game.Apdat.exploreMode_);
		}

		// 途中で引き返しても、開けた宝箱の分だけお金と知識ﾃﾞｰﾀが増え、結果に同じ額が出る（壊せなかった壁は何もくれない）
		[Fact]
		public void ResultShowsExactlyTheMoneyAndDataGained()
		{
			GameDriver game = Start();
			game.Apdat.StartExplore(RIVER, 0, new[] { YAMADA });
			java.util.Vector objs = game.Apdat.exploreObjects_;
			// Walks backwards, so that removing an element never shifts one not yet checked; only
			// CHARA and EVENT entries stay.
			for (int i = objs.Size() - 1; i >= 0; i--) {
				int type = ((int[])objs.ElementAt(i))[AppData.EOBJP_TYPE];
				if (type != (int)ExploreObject.CHARA && type != (int)ExploreObject.EVENT) objs.RemoveElementAt(i);
			}
			objs.AddElement(Box(ExploreObject.MONEY, 150, 12));
			objs.AddElement(Box(ExploreObject.POINT, 250, 9));
			long money = game.Money;
			int points = Points(game);

			form.SubForm result = RunToResult(game, () => Assert.Fail("no hidden find on this course"));
			Assert.Equal(1, game.Apdat.exploreFinishInfo_[0]);		// フェンスに跳ね返されて帰った
			Assert.Contains(game.Strings, s => s.EndsWith("%まで進みました"));
			// Both boxes are opened before the party turns back, so list1_ is exactly their
			// values, money first: 12, then 9.
			Assert.Equal(new[] { 12, 9 }, result.list1_);
			Assert.Contains("12万円", game.Strings);
			Assert.Equal(money + 12, game.Money);
			Assert.Equal(points + 9, Points(game));
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			Assert.Equal(0, game.Apdat.areaData_[RIVER].arrivalStage_);
		}

		static int[] Box(ExploreObject type, int x, int value)
		{
			int[] obj = new int[AppData.EOBJP_END];
			obj[AppData.EOBJP_TYPE] = (int)type;
			obj[AppData.EOBJP_X] = x;
			// The trigger point sits 16 before x.
			obj[AppData.EOBJP_TRIGGER] = x - 16;
			obj[AppData.EOBJP_VALUE] = value;
			obj[AppData.EOBJP_FUKI_ID] = -1;
			return obj;
		}

		// 一番奥のコースを踏破すると次のコースの代わりに参加者の能力が上がる（調査は「先へ進む」で飛ばせる）
		[Fact]
		public void LastCourseGivesBonusInsteadOfNextCourse()
		{
			GameDriver game = Start();
			AreaData station = game.Apdat.areaData_[STATION];
			// Opens the second course, which is the area's last, so StartExplore can run course 1.
			station.arrivalStage_ = 1;
			Character yamada = game.Apdat.characters_[YAMADA];
			// Cloned so the final comparison sees the values from before the bonus.
			int[] status = (int[])yamada.status_.Clone();
			game.Apdat.StartExplore(STATION, 1, new[] { YAMADA });
			long money = game.Money;
			bool skipped = false;
			form.SubForm result = RunToResult(game, () => {
				skipped = true;
				game.Key(Canvas.KEY_SOFT2, 10);			// 先へ進む
			});
			Assert.True(skipped);
			Assert.Equal(0, game.Apdat.exploreFinishInfo_[0]);
			Assert.NotEqual(2, game.Apdat.exploreEventData_[2].state_);	// 飛ばした謎は残る
			Assert.Equal(money + result.list1_[0], game.Money);
			game.Key(Canvas.KEY_ENTER, 10);
			game.Key(Canvas.KEY_ENTER, 10);
			game.CloseTalks();
			Assert.Equal(form.SubForm.TYPE_EXPLORE_BONUS, game.TopType);
			Assert.Contains("踏破完了", game.Strings);
			game.Key(Canvas.KEY_ENTER, 10);
			Assert.Equal(1, station.arrivalStage_);
			Assert.Equal(2, station.level_);
			// The bonus adds 3 to the first status value and 5 to each of the next four.
			Assert.Equal(new[] { status[0] + 3, status[1] + 5, status[2] + 5, status[3] + 5, status[4] + 5 }, yamada.status_);
			Assert.Equal(1, yamada.exploreBonusCount_);
		}
	}
}

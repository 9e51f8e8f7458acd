/*
 * Runs the main game screen: per-frame update, input handling by state_, in-game time, the award
 * ceremony, and the parts of the office drawing. Update moves the fades forward and then calls
 * _update once or twice. Key and UpdateAward read keys and the touch ids registered by drawing,
 * and move state_ through ChangeState, which also resets frame_ and the soft labels. ProgressTime
 * rolls time into week, month and year counters in save_.ints and can set awardStart_. StartAward
 * builds awardTable_, which UpdateAward and DrawAward then step through by frame_.
 * UpdateOffscreen, MakeZObjects and UpdateOffscreenTopBar build each office frame and capture it.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using java.util;
using game;
using data;
using main;

namespace form
{
	/// <summary>
	/// ゲーム画面：フィールド・定数・初期化・毎フレームの更新・入力・状態・時間経過・表彰式。
	/// state_ 0 事務所 1 区の窓を開いた事務所 2 窓の中で土地選択 3 区の全画面 4 全画面で土地選択
	/// 5 表彰式 6 事務所の移転
	/// </summary>
	public partial class GameForm : MyFormBase, java.lang.JRunnable
	{
		// 値（使われている所の数値と同じ）
		public const int DLGID_TESTLIMIT = 100;			// 体験版終了のダイアログ
		public const int DLGID_RACE_READY = 101;			// エンディング開始のイベント
		public const int TOWNLAND_XNUM = 10;				// 区の土地の横の数
		public const int TOWNLAND_XSTEP = 17;				// 土地の横の間隔（小さい窓）
		public const int TOWNLAND_YSTEP = 19;				// 土地の縦の間隔
		public const int TOWNLAND_W = 18;					// 土地の幅
		public const int TOWNLAND_H = 20;					// 土地の高さ
		public const int TOWNLAND_NUM = 40;				// 土地の数（10 x 4）
		public const int AWARDAUDIENCE_INTERVAL = 50;		// 表彰式の観客の間隔
		public const int COMMENT_LINE_HEIGHT = 15;			// コメントの行の高さ
		public const int BOTTOM_INFO_BAR = 14;				// 下のお知らせバーの高さ
		public const int VIEW_X = 0;						// 事務所の表示の左
		public const int VIEW_Y = 22;						// 事務所の表示の上（トップバーの下）
		/// <summary>
		/// Set only in Init from the game size. It is static, so every GameForm instance shares it.
		/// </summary>
		public static int VIEW_W;							// 事務所の表示の幅（毎フレーム）
		public static int VIEW_H;							// 事務所の表示の高さ（毎フレーム）

		// お知らせバーの内容
		private const int INFO_NEWS = 0;					// 日付とニュース
		private const int INFO_MAGAZINE = 1;				// 制作中の雑誌
		private const int INFO_SALES = 2;					// 販売中の雑誌
		private const int INFO_EXPLORE = 3;				// 探検
		private const int INFO_RESEARCH = 4;				// 研究
		private const int INFO_RECRUIT = 5;				// 求人

		private const int EXPLORE_PANEL_H = 64;			// 探検の様子の高さ
		private const int AWARD_TITLE_FRAMES = 60;			// 表彰式の開会
		private const int AWARD_FRAMES = 150;				// 賞ごとの発表
		private const int AWARD_CLOSE_FRAMES = 40;			// 閉会

		// 状態
		public int state_;									// 状態
		public int errLine_;								// 処理中の行（エラー報告用）
		public int errFunc_ = -1;							// 処理中の関数（2 描画）
		public int removalLevel_;							// 移転先のフロアレベル

		// 表彰式
		public bool awardStart_;							// 表彰式を始める
		public bool awardResult_;							// 表彰式の結果を反映する
		/// <summary>
		/// Starts empty so GetAwardIndex and UpdateAward have valid bounds before any ceremony, and
		/// StartAward replaces it. A second element of 1000 or more means a winner, and subtracting
		/// 1000 gives the magazines_ index.
		/// </summary>
		public int[][] awardTable_ = new int[0][];			// { 賞の添字, 1000 + 受賞した号の添字（なし -1）}

		// 画面
		public int pointEffectFrame_;						// 知識データの数字が跳ねる
		public int pointEffectWait_;						// 跳ねるまでの待ち
		public Magazine saleNoticeMagazine_;				// 売上のお知らせ
		public int saleNoticeFrame_;
		public int townInfoEnter_;							// 区の窓の出具合 0..3
		public int townScroll_;							// 区の窓のページ 0 概要 1 財政と土地
		public int[] townLandCursor_ = new int[2];			// 土地のカーソル { 列, 行 }
		public Vector fishes_ = new Vector();				// 金魚 { 種類, y, z, x, 速さ, 年齢 }
		/// <summary>
		/// Measured in hundredths of the bar width, 100 per item. DrawInfo shifts item i by (i *
		/// 100 - scrollPosition_) * width / 100.
		/// </summary>
		public int scrollPosition_;						// お知らせバーの位置（1 件 100）
		public int camX_;									// カメラ
		public int camY_;
		public int fadeType_ = -1;							// フェード -1 なし 1 暗く 0 明るく
		public int fadeFrame_;
		public bool bonusFade_;							// 一瞬暗くする
		public int bonusFadeFrame_;
		public OffScreen offGameScreen_;					// 最後に描いた画面
		public int[] frontClips_ = new int[4];				// 事務所の表示範囲
		public int[] nowProjectList_ = new int[2];			// 準備中の事業
		public int[] nowSpotList_ = new int[3];			// 工事中のお店
		public int popAvg_;								// 人口グラフの中心
		public int popRange_ = 1;							// 人口グラフの幅
		public int exploreJumpFrame_;						// 探検の目印が跳ねる
		public int exploreFukidashiNum_;					// 探検の吹き出しの数
		/// <summary>
		/// MakeZObjects fills this array from slot 0 up to exploreFukidashiNum_, so at most eight
		/// bubbles are recorded per frame.
		/// </summary>
		public int[][] exploreFukidashiList_ = new int[8][];	// { x, y, 種類 }
		public int[] exploreWallDamage_;					// 壁へのダメージ表示 { ダメージ, フレーム }
		public bool project_none;							// 全画面で最初の土地が空き地

		/// <summary>
		/// 画面の写し（状態 0/1 で描いた最後の画面。他の状態ではこれを表示する）
		/// </summary>
		public class OffScreen
		{
			/// <summary>
			/// The constructor fills the image with black, so showing it before the first Capture
			/// gives a black screen.
			/// </summary>
			public Image Image;

			public OffScreen(int width, int height)
			{
				Image = new Image(width, height);
				Graphics g = Image.GetGraphics();
				g.SetColor(0, 0, 0);
				g.FillRect(0, 0, width, height);
			}

			// g にここまで描いた内容を写す
			public void Capture(Graphics g)
			{
				// Capture keeps the old image until the snapshot has replaced it, and then
				// disposes the old one. Only the latest capture stays alive.
				Image old = Image;
				Image = g.GetSnapshot();
				if (old != null)
				{
					old.Dispose();
				}
			}
		}

		public GameForm() : base(AppData.FORMID_GAME)
		{
		}

		//---------------------------------------------------------------- フォーム

		public override bool Init()
		{
			base.Init();
			state_ = 0;
			frame_ = 0;
			loopCounter_ = 0;
			fadeType_ = -1;
			fadeFrame_ = 0;
			bonusFade_ = false;
			// The pending-ceremony flag is restored from the save, so a ceremony set up before
			// saving still starts after loading.
			awardStart_ = apdat_.save_.ints[AppData.SAVEI_AWARD_START] != 0;
			awardResult_ = false;
			fishes_ = new Vector();
			townInfoEnter_ = 0;
			townScroll_ = 0;
			townLandCursor_ = new int[2];
			// The save stores an item index, and multiplying by 100 converts it into the per-item
			// units that DrawInfo uses.
			scrollPosition_ = apdat_.save_.ints[AppData.SAVEI_INFOSCROLL] * 100;
			// VIEW_W must be set before camY_ and UpdateCamera, which both read it. For example, a
			// width of 240 gives VIEW_W = 240 and camY_ = 240 / 4 + 28 = 88.
			VIEW_W = view_.GetGameWidth() - VIEW_X;
			VIEW_H = view_.GetGameHeight() - VIEW_Y;
			camY_ = VIEW_W / 4 + 28;
			UpdateCamera();
			UpdatePopulationGraph();
			ResetOffscreen();
			SetGameSoftLabel();
			PlayGameBgm();
			return true;
		}

		public override bool Resume()
		{
			base.Resume();
			SetGameSoftLabel();
			return true;
		}

		/// <summary>
		/// 毎フレーム：速度の分だけ _update を回す（高速は解禁後、設定で）
		/// </summary>
		public override bool Update()
		{
			base.Update();
			// Because of the modulo, the counter goes back to 0 when it would reach int.MaxValue.
			// It never holds int.MaxValue, so the + 1 never overflows.
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			if (fadeType_ != -1)
			{
				// A normal fade ends 20 frames after fadeFrame_ is reset, and the bonus flash ends
				// after 40 frames.
				if ((fadeFrame_ += 1) >= 20)
				{
					fadeType_ = -1;
				}
			}
			if (bonusFade_)
			{
				if ((bonusFadeFrame_ += 1) >= 30 + 10)
				{
					bonusFade_ = false;
				}
			}
			// The unlock flag allows a second pass. The saved speed is clamped to 0..1, so speed
			// is always 1 or 2.
			int speed = 1;
			if (apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] != 0)
			{
				speed += AppData.Clamp(apdat_.save_.ints[AppData.SAVEI_GAME_SPEED], 0, 1);
			}
			for (int i = 0; i < speed; i++)
			{
				// A false result from _update skips any remaining pass in this frame.
				if (!_update(i))
				{
					break;
				}
			}
			// Runs once per frame whatever the speed.
			UpdateVisit();
			if (Active())
			{
				SetGameSoftLabel();
			}
			return true;
		}

		// java.lang.JRunnable：画面の写しを作り直す
		public void Run()
		{
			ResetOffscreen();
		}

		// 事務所の曲（フロアレベルごと）
		private void PlayGameBgm()
		{
			// The floor level is clamped to 0..2, so levels above 2 keep the last of the three
			// tracks.
			apdat_.PlayBgm(AppData.RESSOUND_MAIN1 + AppData.Clamp(apdat_.save_.ints[AppData.SAVEI_FLOORLEVEL], 0, 2));
		}

		// 事務所の地図が画面の中央に来るように
		private void UpdateCamera()
		{
			if (apdat_.map_ != null)
			{
				// Centres the map horizontally. For example, with viewX_ 100, viewW_ 200 and
				// VIEW_W 240, camX_ = 100 + 100 - 120 = 80.
				camX_ = apdat_.map_.viewX_ + apdat_.map_.viewW_ / 2 - VIEW_W / 2;
			}
		}

		// 状態に合わせたソフトキー（左 メニュー、区の全画面と土地選択は右 戻る）
		private void SetGameSoftLabel()
		{
			int left = AppData.SOFT_MENU;
			int right = AppData.SOFT_NONE;
			if (state_ == 2 || state_ == 3 || state_ == 4)
			{
				left = AppData.SOFT_NONE;
				right = AppData.SOFT_MODORU;
			}
			else if (state_ == 5 || state_ == 6)
			{
				left = AppData.SOFT_NONE;
			}
			// SubForm.softLabels_ and the canvas labels are written together so that the stored
			// ids and the shown text stay the same.
			SubForm.softLabels_[0] = left;
			SubForm.softLabels_[1] = right;
			canvas_.SetSoftLabel(0, LT(SubForm.SOFT_NAMES[left]));
			canvas_.SetSoftLabel(1, LT(SubForm.SOFT_NAMES[right]));
		}

		//---------------------------------------------------------------- 状態

		public void ChangeState(int state)
		{
			int before = state_;
			state_ = state;
			frame_ = 0;
			// Opening the land page applies to state 2 and to a direct jump from 0 to 3. Coming
			// from state 1 through EnterTown keeps the page the player was on.
			if (state == 2 || (state == 3 && before == 0))
			{
				// 土地を選ぶ時は地図のページ
				townScroll_ = 1;
			}
			// After a relocation (state 6), camX_ is worked out again from the current map.
			if (state == 0 && before == 6)
			{
				UpdateCamera();
			}
			SetGameSoftLabel();
		}

		//---------------------------------------------------------------- 入力

		/// <summary>
		/// 入力：ソフトキー・方向キー・決定と、_draw が登録したタッチ
		/// （7 事務所全体 = メニュー、23 区の窓のつまみ、4 区の窓、12 区の窓のページ、28 土地、2 事業を推進する、14 お知らせバー）
		/// </summary>
		private bool Key()
		{
			// When the form is not active, no input is read, and the form still reports success.
			if (!Active())
			{
				return true;
			}
			int touchId = view_.GetTouchId();
			int touchValue = view_.GetTouchValue();
			bool city = apdat_.Check(AppData.FLAG_CITY);
			// The bar registers value 0 for the left arrow, 1 for the right arrow and 2 for the
			// whole bar. The check comes before the state branches, so it applies wherever the
			// touches were registered.
			if (touchId == 14)
			{
				// お知らせバーの左右、まん中はＴＭ通信
				if (touchValue == 2)
				{
					return OpenNews();
				}
				ScrollInfo(touchValue == 0 ? -1 : 1);
				return true;
			}
			if (state_ == 0 || state_ == 1)
			{
				// In state 0, a touch opens the town window. In state 1, value 20 goes to full
				// screen, and any other value closes the window.
				if (touchId == 23 || touchId == 4)
				{
					if (state_ == 0)
					{
						ChangeState(1);
					}
					else if (touchValue == 20)
					{
						EnterTown();
					}
					else
					{
						ChangeState(0);
					}
					return true;
				}
				if (touchId == 12 && state_ == 1)
				{
					// Only the low 16 bits carry the page, clamped to 0 or 1.
					townScroll_ = AppData.Clamp(touchValue & 0xFFFF, 0, 1);
					return true;
				}
				if (touchId == 7 || apdat_.IsPushSoftLabel(AppData.SOFT_MENU))
				{
					return OpenMenu();
				}
				if (state_ == 0)
				{
					// The left key opens the town window only after FLAG_CITY is set.
					if (city && canvas_.CheckKeyPulse(Canvas.KEY_LEFT))
					{
						ChangeState(1);
						return true;
					}
				}
				else
				{
					if (canvas_.CheckKeyPulse(Canvas.KEY_RIGHT))
					{
						ChangeState(0);
						return true;
					}
					if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER))
					{
						EnterTown();
						return true;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						townScroll_ = 0;
						return true;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						townScroll_ = 1;
						return true;
					}
				}
				if (state_ == 0)
				{
					// Enter opens the news only while the bar shows the date and news item.
					// Otherwise, up and down move the bar.
					if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) && GetFocusContents() == INFO_NEWS)
					{
						return OpenNews();
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						ScrollInfo(-1);
					}
					else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						ScrollInfo(1);
					}
				}
				return true;
			}
			if (state_ == 2 || state_ == 3 || state_ == 4)
			{
				// 戻る
				if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU) || (touchId == 23 && state_ == 2))
				{
					if (state_ == 4)
					{
						ChangeState(3);
					}
					else if (state_ == 3)
					{
						ChangeState(0);
					}
					else
					{
						ChangeState(1);
					}
					return true;
				}
				if (touchId == 28)
				{
					// The touch value packs the column into bits 8 to 15 and the row into bits 0
					// to 7. For example, 0x0302 gives column 3, row 2.
					int column = (touchValue >> 8) & 0xFF;
					int row = touchValue & 0xFF;
					// In states 2 and 4, tapping the cell that is already selected opens it. In
					// state 3, a tap only selects the cell and moves to state 4.
					if (state_ != 3 && column == townLandCursor_[0] && row == townLandCursor_[1])
					{
						return OpenLand();
					}
					townLandCursor_[0] = column;
					townLandCursor_[1] = row;
					if (state_ == 3)
					{
						ChangeState(4);
					}
					return true;
				}
				if (state_ == 3)
				{
					if (touchId == 2)
					{
						return Push(new SubForm(SubForm.TYPE_PROJECT_LIST));
					}
					if (touchId == 12)
					{
						townScroll_ = AppData.Clamp(touchValue & 0xFFFF, 0, 1);
						return true;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						townScroll_ = 0;
					}
					else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						townScroll_ = 1;
					}
					else if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER))
					{
						// Enter on the summary page opens the project list, and on the land page
						// it starts cell selection.
						if (townScroll_ == 0)
						{
							return Push(new SubForm(SubForm.TYPE_PROJECT_LIST));
						}
						ChangeState(4);
					}
					return true;
				}
				// 2, 4：カーソルを動かして決定
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					// Adding the count before the modulo makes the cursor wrap. Left from column 0
					// goes to 9, and up adds 3 modulo 4, so row 0 goes to 3.
					townLandCursor_[0] = (townLandCursor_[0] + TOWNLAND_XNUM - 1) % TOWNLAND_XNUM;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					townLandCursor_[0] = (townLandCursor_[0] + 1) % TOWNLAND_XNUM;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					townLandCursor_[1] = (townLandCursor_[1] + 3) % 4;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					townLandCursor_[1] = (townLandCursor_[1] + 1) % 4;
				}
				else if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER))
				{
					return OpenLand();
				}
				return true;
			}
			if (state_ == 5)
			{
				// 表彰式は決定で次の発表へ
				if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER) || touchId == 7)
				{
					SkipAward();
				}
			}
			return true;
		}

		// ＴＭ通信（お知らせがあれば）
		private bool OpenNews()
		{
			// With no news texts, the press is taken but nothing opens.
			if (apdat_.newsTexts_.Length == 0)
			{
				return true;
			}
			return Push(apdat_.MakeNewsForm());
		}

		// ゲームメニュー
		private bool OpenMenu()
		{
			return Push(new SubForm(2));
		}

		// 区の窓から全画面へ（今のページのまま。小さい窓の地図は 17 ドット間隔で、土地のタッチとカーソルは全画面の 22 ドット間隔）
		private void EnterTown()
		{
			ChangeState(3);
		}

		// カーソルの土地：お店なら詳しい情報（閉じた時カーソルをそのお店へ）、空き地ならお店の誘致
		private bool OpenLand()
		{
			Town town = apdat_.town_;
			// Cells are numbered row by row. For example, row 2, column 3 gives 2 * 10 + 3 = 23.
			// Cells past the end of landMap_ are ignored.
			int cell = townLandCursor_[1] * TOWNLAND_XNUM + townLandCursor_[0];
			if (cell >= town.landMap_.Length)
			{
				return true;
			}
			TownSpot spot = town.landMap_[cell];
			if (spot == null)
			{
				// 誘致が決まったら一覧も閉じる（arg1_ 1、頼んだ人なし arg2_ -1）
				SubForm attract = new SubForm(SubForm.TYPE_ATTRACT_LIST);
				attract.arg1_ = 1;
				attract.arg2_ = -1;
				return Push(attract);
			}
			// The dialog gets every spot index, and page is set to the position of the chosen
			// spot, found by comparing references. If no match is found, page stays 0.
			int[] list = new int[town.spots_.Size()];
			int page = 0;
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = i;
				if (town.spots_.ElementAt(i) == spot)
				{
					page = i;
				}
			}
			dialog_ = new SubForm(SubForm.TYPE_TOWNSPOT_SELECT);
			dialog_.list1_ = list;
			dialog_.page_ = page;
			return Push(dialog_);
		}

		// お知らせバーの送り
		private void ScrollInfo(int add)
		{
			int num = GetInfoContents().Length;
			// Adding num before the modulo keeps the index non-negative. For example, with 3
			// items, 0 + (-1) + 3 = 2 wraps to the last item. num is never 0, because
			// GetInfoContents always includes INFO_NEWS.
			apdat_.save_.ints[AppData.SAVEI_INFOSCROLL] = (apdat_.save_.ints[AppData.SAVEI_INFOSCROLL] + add + num) % num;
		}

		//---------------------------------------------------------------- 時間

		/// <summary>
		/// 時間を進める（1 フレーム 540 秒）。週・月・年の変わり目の処理
		/// </summary>
		public void ProgressTime(int time, int frameCount)
		{
			int[] ints = apdat_.save_.ints;
			// 再出現を待っている事業
			for (int i = 0; i < apdat_.projectData_.Length; i++)
			{
				ProjectData project = apdat_.projectData_[i];
				if (project.state_ == 4 && project.reAppearWait_ > 0)
				{
					if ((project.reAppearWait_ -= 1) <= 0)
					{
						project.appearCount_++;
						project.Find();
					}
				}
			}
			// Time builds up until it reaches TIME_WEEK. After that, one week is subtracted and
			// the week, month and year counters carry over at 4 weeks and 12 months.
			ints[AppData.SAVEI_TIME] += time;
			if (ints[AppData.SAVEI_TIME] < AppData.TIME_WEEK)
			{
				return;
			}
			// 週が変わる
			ints[AppData.SAVEI_TIME] -= AppData.TIME_WEEK;
			ints[AppData.SAVEI_WEEK]++;
			bool month = false;
			if (ints[AppData.SAVEI_WEEK] >= 4)
			{
				ints[AppData.SAVEI_WEEK] = 0;
				ints[AppData.SAVEI_MONTH]++;
				ints[AppData.SAVEI_PROGRESS_MONTH]++;
				month = true;
				if (ints[AppData.SAVEI_MONTH] >= 12)
				{
					ints[AppData.SAVEI_MONTH] = 0;
					ints[AppData.SAVEI_YEAR]++;
				}
			}
			apdat_.town_.UpdateWeek();
			// 交流中の区から週ごとに票が入る（相手の区で盛んな文化ほど、町のその文化が高いほど多い）
			CityData exchangeCity = apdat_.town_.GetExchangeCity();
			if (exchangeCity != null && apdat_.exchangeProject_.state_ == 3)
			{
				for (int c = 0; c < exchangeCity.votesCulture_.Length; c++)
				{
					// For example, a partner culture of 30 with a town culture of 10 gives 30 * 20
					// / 20 = 30 votes. A town culture of 0 gives 15.
					int votes = exchangeCity.cultures_[c][0] * (10 + apdat_.town_.culture_[c]) / 20;
					exchangeCity.votesCulture_[c] += votes;
					exchangeCity.votesWeek_ += votes;
				}
			}
			if (!month)
			{
				return;
			}
			// 月が変わる
			apdat_.town_.UpdateTax();
			apdat_.town_.UpdateMonth();
			UpdatePopulationGraph();
			// The report opens in months whose index is divisible by 3 (0, 3, 6 and 9), and only
			// after FLAG_CITY is set.
			if (ints[AppData.SAVEI_MONTH] % 3 == 0 && apdat_.Check(AppData.FLAG_CITY))
			{
				// 四半期ごとの調査報告（人口の記録と交流の結果）
				Push(new SubForm(SubForm.TYPE_TOWN_ACCOUNTS));
			}
			apdat_.ClearReport(AppData.REPORTTERM_MONTH);
			if (ints[AppData.SAVEI_MONTH] == 3)
			{
				// 年度が変わる（4 月）
				apdat_.ClearReport(AppData.REPORTTERM_YEAR);
			}
			RepayDebts();
			// 表彰式：この月に発表する賞（一度きりの賞は受賞で廃止）があり、雑誌を発行していれば
			if (apdat_.magazines_.Size() > 0)
			{
				for (int i = 0; i < apdat_.awardData_.Length; i++)
				{
					AwardData award = apdat_.awardData_[i];
					if (award.state_ == 1 && !award.noticeAbolition_ && award.month_ == ints[AppData.SAVEI_MONTH])
					{
						awardStart_ = true;
						ints[AppData.SAVEI_AWARD_START] = 1;
						break;
					}
				}
			}
			// Saving comes last, so the monthly rollover, debt payments and the award flag are all
			// stored.
			apdat_.AutoSave();
		}

		// 返済の期日が来た借金を返す
		private void RepayDebts()
		{
			// Dates are encoded as year * 100 + month. For example, year 2, month 5 gives 205, and
			// repayDate_ is compared in the same form. A value of -1 means there is no payment
			// due.
			int today = apdat_.save_.ints[AppData.SAVEI_YEAR] * 100 + apdat_.save_.ints[AppData.SAVEI_MONTH];
			for (int i = 0; i < apdat_.bankData_.Length; i++)
			{
				BankData bank = apdat_.bankData_[i];
				if (bank.Check(2) || bank.repayDate_ == -1 || bank.repayDate_ > today)
				{
					continue;
				}
				long repay = bank.repay_;
				apdat_.SubMoney(repay, AppData.REPORT_ETC);
				// Clearing repayDate_ after paying stops the same loan from being charged again
				// next month.
				bank.repayDate_ = -1;
				apdat_.AddPopupMessage(0, LT("<co=60,100,200><0></co>に<1>を返済しました", bank.name_ + "\t" + YEN(repay)));
			}
		}

		//---------------------------------------------------------------- 表彰式

		/// <summary>
		/// 表彰式を始める：この月に発表する賞を、この１年に発行した号で審査する
		/// </summary>
		public void StartAward()
		{
			awardStart_ = false;
			apdat_.save_.ints[AppData.SAVEI_AWARD_START] = 0;
			int[] ints = apdat_.save_.ints;
			// Gives the start of the judging window in a year * 1000 + month * 10 + week encoding,
			// one year before now. For example, year 3, month 5, week 0 gives 2050.
			int since = (ints[AppData.SAVEI_YEAR] - 1) * 1000 + ints[AppData.SAVEI_MONTH] * 10 + ints[AppData.SAVEI_WEEK];
			Vector table = new Vector();
			for (int i = 0; i < apdat_.awardData_.Length; i++)
			{
				AwardData award = apdat_.awardData_[i];
				// Uses the same filter as ProgressTime, so every award that triggered the ceremony
				// gets a row, whether or not it is won.
				if (award.state_ != 1 || award.noticeAbolition_ || award.month_ != ints[AppData.SAVEI_MONTH])
				{
					continue;
				}
				int best = award.Judge(since);
				table.AddElement(new int[] { i, best == -1 ? -1 : 1000 + best });
			}
			awardTable_ = new int[table.Size()][];
			for (int i = 0; i < awardTable_.Length; i++)
			{
				awardTable_[i] = (int[])table.ElementAt(i);
			}
			ChangeState(5);
			apdat_.PlayBgm(AppData.RESSOUND_AWARD_MAE);
		}

		/// <summary>
		/// 表彰式の進行：開会、賞ごとに発表（賞の名前、審査、受賞）、閉会。終わると結果を反映する
		/// </summary>
		public bool UpdateAward()
		{
			// Total length: 60 opening frames, 150 frames per award, then 40 closing frames. For
			// example, two awards end at frame 400.
			int end = AWARD_TITLE_FRAMES + awardTable_.Length * AWARD_FRAMES + AWARD_CLOSE_FRAMES;
			int index = GetAwardIndex();
			// inAward is the frame offset inside the current award's 150-frame part. At frame 285,
			// index is 1 and inAward is 75, the frame of the reveal.
			int inAward = frame_ - AWARD_TITLE_FRAMES - index * AWARD_FRAMES;
			if (index >= 0 && index < awardTable_.Length && inAward == 0)
			{
				apdat_.PlaySe(AppData.RESSOUND_DRUMROLL);
			}
			if (index >= 0 && index < awardTable_.Length && inAward == AWARD_FRAMES / 2)
			{
				// 受賞の発表
				int target = awardTable_[index][1];
				// A win raises the award count, sets FLAG_AWARD and starts the 40-frame bonus
				// flash. A row with -1 is announced silently.
				if (target >= 1000)
				{
					apdat_.PlaySe(AppData.RESSOUND_JAJAN);
					apdat_.save_.ints[AppData.SAVEI_AWARD_COUNT]++;
					apdat_.save_.ints[AppData.SAVEI_FLAG] |= AppData.FLAG_AWARD;
					bonusFade_ = true;
					bonusFadeFrame_ = 0;
				}
			}
			// ChangeState(0) also resets frame_. awardResult_ is left set for later processing.
			// The grand prix event runs only once per save, while the event for no win runs after
			// every empty ceremony.
			if (frame_ >= end)
			{
				bool won = false;
				for (int i = 0; i < awardTable_.Length; i++)
				{
					if (awardTable_[i][1] >= 1000)
					{
						won = true;
					}
				}
				ChangeState(0);
				PlayGameBgm();
				awardResult_ = true;
				if (won)
				{
					if (!apdat_.CheckAlreadyEvent(AppData.EVENT_AWARD_GRANDPRIX))
					{
						apdat_.ExecEvent(AppData.EVENT_AWARD_GRANDPRIX);
					}
				}
				else
				{
					apdat_.ExecEvent(AppData.EVENT_AWARD_NOTHING);
				}
				return false;
			}
			// Until the end, input goes to Key, which handles skipping in state 5.
			return Key();
		}

		// いま発表している賞（開会中は -1）
		private int GetAwardIndex()
		{
			if (frame_ < AWARD_TITLE_FRAMES)
			{
				return -1;
			}
			// Frames 60 to 209 give index 0, and so on. An index equal to awardTable_.Length is
			// the closing part.
			return (frame_ - AWARD_TITLE_FRAMES) / AWARD_FRAMES;
		}

		// 決定：次の区切りまで進める
		private void SkipAward()
		{
			int index = GetAwardIndex();
			if (index < 0)
			{
				// During the opening, frame_ is left one frame short of the end of the title.
				frame_ = AWARD_TITLE_FRAMES - 1;
				return;
			}
			int start = AWARD_TITLE_FRAMES + index * AWARD_FRAMES;
			// In the first half of an award, frame_ moves to just before the reveal, and otherwise
			// to just before the next part. In the closing part, the index equals
			// awardTable_.Length, so frame_ goes past end and the next UpdateAward finishes the
			// ceremony.
			if (index < awardTable_.Length && frame_ < start + AWARD_FRAMES / 2)
			{
				frame_ = start + AWARD_FRAMES / 2 - 1;
			}
			else
			{
				frame_ = start + AWARD_FRAMES - 1;
			}
		}

		/// <summary>
		/// 表彰式の画面：舞台・審査員・司会と、賞の名前、主催、受賞した号
		/// </summary>
		public void DrawAward(Graphics g)
		{
			int width = view_.GetGameWidth();
			// Centres a stage 240 pixels tall vertically. For example, a height of 320 gives top =
			// 40.
			int top = (view_.GetGameHeight() - 240) / 2;
			ResourceManager res = apdat_.resAward_;
			if (Active())
			{
				// タッチで次の発表へ
				surface.GameView.AddTouch(7, 22);
			}
			res.DrawSeb(g, 0, top, AppData.RESAWARD_BG, 0);
			res.DrawSeb(g, 0, top + 150, AppData.RESAWARD_SEAT, 0);
			for (int i = 0; i < 5; i++)
			{
				// Each audience sprite moves up and down by 0 or 2 pixels every 8 frames. Sprites
				// next to each other are out of step because i is added.
				res.DrawSeb(g, 10 + i * AWARDAUDIENCE_INTERVAL, top + 190 - (loopCounter_ / 8 + i) % 2 * 2, AppData.RESAWARD_AUDIENCE, i % 3);
			}
			res.DrawSeb(g, 150, top + 60, AppData.RESAWARD_JUDGE_DESK, 0);
			res.DrawSeb(g, 20, top + 60, AppData.RESAWARD_MASTER_DESK, 0);
			g.SetColor(255, 255, 255);
			g.DrawStringBold(LT(AppData.AWARD_NAME), width / 2, top + 10, Graphics.GetColorOfRGB(160, 40, 40), 2);
			int index = GetAwardIndex();
			if (index < 0)
			{
				g.SetColor(255, 255, 255);
				// The year is stored from 0, so it is shown plus one.
				g.DrawString(LT("<0>年目の表彰式を始めます", apdat_.save_.ints[AppData.SAVEI_YEAR] + 1), width / 2, top + 120, 2);
				return;
			}
			if (index >= awardTable_.Length)
			{
				g.SetColor(255, 255, 255);
				g.DrawString(LT("表彰式を終わります"), width / 2, top + 120, 2);
				return;
			}
			AwardData award = apdat_.awardData_[awardTable_[index][0]];
			int target = awardTable_[index][1];
			int inAward = frame_ - AWARD_TITLE_FRAMES - index * AWARD_FRAMES;
			res.DrawSeb(g, 84, top + 30, AppData.RESAWARD_SCREEN, 0);
			apdat_.DrawTrophy(g, award, width / 2, top + 80, loopCounter_);
			g.SetColor(255, 255, 255);
			g.DrawString(LT("『<0>』", award.name_), width / 2, top + 88, 2);
			// The sponsor line is drawn only when the sponsor index falls inside characters_.
			if (award.sponsor_ >= 0 && award.sponsor_ < apdat_.characters_.Length)
			{
				g.DrawString(LT("主催 <0>", apdat_.characters_[award.sponsor_].name_), width / 2, top + 104, 2);
			}
			if (inAward < AWARD_FRAMES / 2)
			{
				// 審査中（ドラムロール）
				res.DrawSeb(g, 150, top + 40, AppData.RESAWARD_JUDGE00 + loopCounter_ / 10 % 3, 0);
				g.DrawString(LT("審査中") + new string('.', loopCounter_ / 8 % 4), width / 2, top + 124, 2);
				return;
			}
			res.DrawSeb(g, 100, top, AppData.RESAWARD_SPOTLIGHT, 0);
			if (target >= 1000)
			{
				Magazine magazine = (Magazine)apdat_.magazines_.ElementAt(target - 1000);
				g.SetColor(255, 230, 80);
				g.DrawString(LT("受賞"), width / 2, top + 124, 2);
				g.SetColor(255, 255, 255);
				g.DrawString(magazine.GetName(), width / 2, top + 140, 2);
				g.DrawString(LT("「<0>」", magazine.featureName_), width / 2, top + 156, 2);
				if (award.bonus_.Length > 0 && !award.bonusGet_)
				{
					// bonus_[0] equal to 0 means knowledge points, with the amount in bonus_[1].
					// Any other value makes bonus_[1] an index into itemData_. The line is shown
					// only until bonusGet_ is set.
					string bonus = award.bonus_[0] == 0 ? LT("知識ﾃﾞｰﾀ<0>ﾎﾟｲﾝﾄ", award.bonus_[1]) : apdat_.itemData_[award.bonus_[1]].name_;
					g.DrawString(LT("副賞 <0>", bonus), width / 2, top + 172, 2);
				}
			}
			else
			{
				g.SetColor(200, 200, 200);
				g.DrawString(LT("該当なし"), width / 2, top + 124, 2);
			}
		}

		//---------------------------------------------------------------- 画面

		// 点数の数字を跳ねさせる
		public void StartPointEffect()
		{
			pointEffectFrame_ = 1;
		}

		public void StartPointEffect(int wait)
		{
			pointEffectWait_ = wait;
		}

		public void SetExploreMode(ExploreMode mode)
		{
			apdat_.exploreMode_ = (int)mode;
			// Resetting exploreFrame_ makes the new mode start its timing from zero.
			apdat_.exploreFrame_ = 0;
		}

		// 探検隊の全員の状態
		public void SetExploreCharaState(ExploreCharaState state)
		{
			for (int i = 0; i < apdat_.exploreObjects_.Size(); i++)
			{
				int[] obj = (int[])apdat_.exploreObjects_.ElementAt(i);
				// Only character objects change. Their animation frame goes back to 0 so the new
				// state's animation starts from the beginning.
				if (obj[AppData.EOBJP_TYPE] != (int)ExploreObject.CHARA)
				{
					continue;
				}
				obj[AppData.EOBJP_STATE] = (int)state;
				obj[AppData.EOBJP_FRAME] = 0;
			}
		}

		// お知らせバーに出す内容の並び
		public int[] GetInfoContents()
		{
			Vector list = new Vector();
			// INFO_NEWS is always first, so the list is never empty. SAVEI_INFOSCROLL is an index
			// into this list, so an item appearing or disappearing changes what that index points
			// to.
			list.AddElement(new JInteger(INFO_NEWS));
			if (apdat_.CheckMakingMagazine())
			{
				list.AddElement(new JInteger(INFO_MAGAZINE));
			}
			if (GetSaleMagazine() != null)
			{
				list.AddElement(new JInteger(INFO_SALES));
			}
			if (apdat_.exploreMode_ != (int)ExploreMode.NON)
			{
				list.AddElement(new JInteger(INFO_EXPLORE));
			}
			if (GetResearchItem() != null)
			{
				list.AddElement(new JInteger(INFO_RESEARCH));
			}
			if (apdat_.save_.ints[AppData.SAVEI_RECRUIT_ID] != -1)
			{
				list.AddElement(new JInteger(INFO_RECRUIT));
			}
			return main.Util.IntegerVectorToIntAry(list);
		}

		// お知らせバーで選んでいる内容
		public int GetFocusContents()
		{
			int[] contents = GetInfoContents();
			// The clamp keeps a saved index valid after the list has shrunk.
			return contents[AppData.Clamp(apdat_.save_.ints[AppData.SAVEI_INFOSCROLL], 0, contents.Length - 1)];
		}

		// お知らせバーを content に合わせる
		public void FocusInfo(int content)
		{
			int[] contents = GetInfoContents();
			// If content is not in the list now, the bar keeps its current position.
			int index = main.Util.Search(contents, content);
			if (index != -1)
			{
				apdat_.save_.ints[AppData.SAVEI_INFOSCROLL] = index;
			}
		}

		private Magazine GetSaleMagazine()
		{
			// Only the first three magazines are checked, and the first one in state 5 or 6 is
			// returned.
			for (int i = 0; i < apdat_.magazines_.Size() && i < 3; i++)
			{
				Magazine magazine = (Magazine)apdat_.magazines_.ElementAt(i);
				if (magazine != null && (magazine.state_ == 5 || magazine.state_ == 6))
				{
					return magazine;
				}
			}
			return null;
		}

		private ItemData GetResearchItem()
		{
			for (int i = 0; i < apdat_.itemData_.Length; i++)
			{
				if (apdat_.itemData_[i].state_ == 2)
				{
					return apdat_.itemData_[i];
				}
			}
			return null;
		}

		/// <summary>
		/// 下のお知らせバー。内容を横に並べ scrollPosition_ の所を見せる
		/// </summary>
		public void DrawInfo(Graphics g, bool touch)
		{
			int width = view_.GetGameWidth();
			int y = view_.GetGameHeight() - BOTTOM_INFO_BAR;
			int[] contents = GetInfoContents();
			g.SetColor(40, 40, 60);
			g.FillRect(0, y, width, BOTTOM_INFO_BAR);
			g.SetClip(0, y, width, BOTTOM_INFO_BAR);
			for (int i = 0; i < contents.Length; i++)
			{
				// For example, with width 240 and scrollPosition_ 100, item 0 lands at -240 and is
				// skipped, item 1 at 0, and item 2 at 240 and is skipped. Only items less than one
				// width away are drawn.
				int x = (i * 100 - scrollPosition_) * width / 100;
				if (x <= -width || x >= width)
				{
					continue;
				}
				g.SetColor(255, 255, 255);
				g.DrawString(GetInfoText(contents[i]), x + 14, y + 1);
			}
			g.ClearClip();
			if (touch && Active() && state_ == 0)
			{
				// The whole-bar touch (value 2) is registered only in state 0. The 40-pixel arrow
				// areas (values 0 and 1) are registered only when there is more than one item.
				surface.GameView.AddTouch(g, 14, 0, y, width, BOTTOM_INFO_BAR, 2);
			}
			if (contents.Length > 1)
			{
				g.SetColor(255, 220, 120);
				g.DrawString("<", 2, y + 1);
				g.DrawString(">", width - 2, y + 1, 4);
				if (touch && Active() && (state_ == 0 || state_ == 1))
				{
					surface.GameView.AddTouch(g, 14, 0, y, 40, BOTTOM_INFO_BAR, 0);
					surface.GameView.AddTouch(g, 14, width - 40, y, 40, BOTTOM_INFO_BAR, 1);
				}
			}
		}

		// お知らせバーの一件の文
		private string GetInfoText(int content)
		{
			int[] ints = apdat_.save_.ints;
			if (content == INFO_MAGAZINE)
			{
				Magazine magazine = apdat_.magazine_;
				// Each percentage returns 0 when its maximum is not positive, which avoids a
				// division by zero.
				int percent = magazine.featureTimeMax_ > 0 ? magazine.featureTime_ * 100 / magazine.featureTimeMax_ : 0;
				return LT("制作中 <0> <1>%", magazine.GetName() + "\t" + percent);
			}
			if (content == INFO_SALES)
			{
				Magazine magazine = GetSaleMagazine();
				return LT("<0> 販売中 <1>部", magazine.GetName() + "\t" + Comma(magazine.sales_));
			}
			if (content == INFO_EXPLORE)
			{
				AreaData area = apdat_.areaData_[apdat_.exploreArea_];
				int length = area.GetExploreLength(apdat_.exploreStage_);
				// The clamp keeps the exploring percentage within 0 to 100 even if explorePos_
				// goes past the stage length.
				int percent = length > 0 ? AppData.Clamp(apdat_.explorePos_ * 100 / length, 0, 100) : 0;
				return LT("探検中 <0> <1>%", area.GetName(apdat_.exploreStage_) + "\t" + percent);
			}
			if (content == INFO_RESEARCH)
			{
				ItemData item = GetResearchItem();
				int percent = item.researchTimeMax_ > 0 ? item.researchTime_ * 100 / item.researchTimeMax_ : 0;
				return LT("研究中 <0> <1>%", item.name_ + "\t" + percent);
			}
			if (content == INFO_RECRUIT)
			{
				RecruitData recruit = apdat_.recruitData_[ints[AppData.SAVEI_RECRUIT_ID]];
				int percent = ints[AppData.SAVEI_RECRUIT_TIMEMAX] > 0 ? ints[AppData.SAVEI_RECRUIT_TIME] * 100 / ints[AppData.SAVEI_RECRUIT_TIMEMAX] : 0;
				return LT("求人中 <0> <1>%", recruit.name_ + "\t" + percent);
			}
			string text = LT("<0>年目 <1>月 <2>週", (ints[AppData.SAVEI_YEAR] + 1) + "\t" + (ints[AppData.SAVEI_MONTH] + 1) + "\t" + (ints[AppData.SAVEI_WEEK] + 1));
			if (apdat_.newsTitles_ != null)
			{
				// The date item adds only the latest non-empty news title, searching from the end
				// of the array.
				for (int i = apdat_.newsTitles_.Length - 1; i >= 0; i--)
				{
					if (apdat_.newsTitles_[i] != null && apdat_.newsTitles_[i].Length > 0)
					{
						text += " " + apdat_.newsTitles_[i];
						break;
					}
				}
			}
			return text;
		}

		// 区の窓の枠と地
		public void DrawTownWindow(Graphics g, int x, int y, int w, int h)
		{
			g.SetColor(0, 0, 0);
			// A blended black rectangle offset by 2 pixels forms the shadow. Then come a 2-pixel
			// brown border, the pale fill, and the corner sprites at the top and bottom.
			g.SetRenderMode(1, 80, 175);
			g.FillRect(x + 2, y + 2, w, h);
			g.SetRenderMode();
			g.SetColor(120, 90, 60);
			g.FillRect(x, y, w, h);
			g.SetColor(250, 245, 232);
			g.FillRect(x + 2, y + 2, w - 4, h - 4);
			apdat_.resGame_.DrawSeb(g, x, y, AppData.RESGAME_TOWNWND_CORNER, 0);
			apdat_.resGame_.DrawSeb(g, x, y + h - 4, AppData.RESGAME_TOWNWND_CORNER, 1);
		}

		// 人口グラフの中心と幅（最近 25 か月）
		public void UpdatePopulationGraph()
		{
			Vector log = apdat_.town_.populationLogMonth_;
			// Uses only the last 25 entries, with element 1 as the population. For example, 100,
			// 120 and 110 give popAvg_ 110 and popRange_ 10. An empty log falls back to the
			// current population.
			int start = AppData.ClampMin(log.Size() - 25, 0);
			long sum = 0;
			int num = 0;
			for (int i = start; i < log.Size(); i++)
			{
				sum += ((int[])log.ElementAt(i))[1];
				num++;
			}
			popAvg_ = num > 0 ? (int)(sum / num) : apdat_.town_.population_;
			// Starting from 1 keeps popRange_ above zero even when every entry equals the average.
			int range = 1;
			for (int i = start; i < log.Size(); i++)
			{
				range = Math.Max(range, Math.Abs(((int[])log.ElementAt(i))[1] - popAvg_));
			}
			popRange_ = range;
		}

		/// <summary>
		/// 土地ごとに、そこのお店の何マス目か（0 が最初のマス、空き地も 0）
		/// </summary>
		public int[] GetLandMap()
		{
			TownSpot[] land = apdat_.town_.landMap_;
			// The result has at least 40 entries. A cell that holds the same spot as the cell
			// before it counts one higher. For example, A, A, A, empty, B gives 0, 1, 2, 0, 0.
			int[] parts = new int[Math.Max(land.Length, TOWNLAND_NUM)];
			for (int i = 1; i < land.Length; i++)
			{
				if (land[i] != null && land[i] == land[i - 1])
				{
					parts[i] = parts[i - 1] + 1;
				}
			}
			return parts;
		}

		// 画面の写しを作り直す
		public void ResetOffscreen()
		{
			offGameScreen_ = new OffScreen(view_.GetGameWidth(), view_.GetGameHeight());
		}

		/// <summary>
		/// 事務所の動かない部分（トップバーの地・床・壁・探検の背景）を描き、
		/// Ｚリスト 1.. のクリップ範囲 { x, y, w, h } を返す（探検中でお知らせが探検なら 1 つ）
		/// </summary>
		public int[][] UpdateOffscreen(Graphics g)
		{
			int width = view_.GetGameWidth();
			int height = view_.GetGameHeight();
			g.SetColor(0, 0, 0);
			g.FillRect(0, 0, width, height);
			g.SetColor(60, 50, 40);
			g.FillRect(0, 0, width, VIEW_Y);
			game.Map map = apdat_.map_;
			int offsetX = VIEW_X - camX_;
			int offsetY = VIEW_Y - camY_;
			// The clip leaves out the bottom bar, so the floor never draws over it.
			g.SetClip(VIEW_X, VIEW_Y, VIEW_W, height - VIEW_Y - BOTTOM_INFO_BAR);
			g.SetColor(90, 110, 80);
			g.FillRect(VIEW_X, VIEW_Y, VIEW_W, height - VIEW_Y);
			// From 19:00 to 4:59, every tile colour is darkened by 40.
			int night = apdat_.GetHour() >= 19 || apdat_.GetHour() < 5 ? 40 : 0;
			for (int yi = 0; yi < map.height_; yi++)
			{
				for (int xi = 0; xi < map.width_; xi++)
				{
					MapChip chip = map.mapchips_[yi][xi];
					int x = chip.drawX_ + offsetX;
					int y = chip.drawY_ + offsetY;
					if (chip.type_ == game.Map.CHIPKIND_FLOOR)
					{
						g.SetColor(230 - night, 214 - night, 180 - night);
					}
					else if (chip.type_ == game.Map.CHIPKIND_WALL)
					{
						g.SetColor(170 - night, 150 - night, 130 - night);
					}
					else if (chip.type_ == game.Map.CHIPKIND_DOOR)
					{
						g.SetColor(140 - night, 100 - night, 70 - night);
					}
					else
					{
						continue;
					}
					g.FillRect(x, y, game.Map.CHIP_W, game.Map.CHIP_H);
					// A wall chip with floor below it gets a face three chips tall, drawn upward
					// from the chip.
					if (chip.type_ == game.Map.CHIPKIND_WALL && yi + 1 < map.height_ && map.mapchips_[yi + 1][xi].type_ == game.Map.CHIPKIND_FLOOR)
					{
						// 奥の壁（手前が床）は高さを付ける
						g.SetColor(120 - night, 100 - night, 90 - night);
						g.FillRect(x, y - game.Map.CHIP_H * 3, game.Map.CHIP_W, game.Map.CHIP_H * 3);
					}
				}
			}
			g.ClearClip();
			// Returns null unless the state is 0, an exploration is running and the bar shows the
			// exploring item. MakeZObjects then leaves out the exploring layer.
			if (apdat_.exploreMode_ == (int)ExploreMode.NON || GetFocusContents() != INFO_EXPLORE || state_ != 0)
			{
				return null;
			}
			// 探検の様子（お知らせバーの上）
			int[] clip = new int[] { VIEW_X, height - BOTTOM_INFO_BAR - EXPLORE_PANEL_H, VIEW_W, EXPLORE_PANEL_H };
			AreaData area = apdat_.areaData_[apdat_.exploreArea_];
			g.SetClip(clip[0], clip[1], clip[2], clip[3]);
			// Element 4 of the sprite data is used as the tile step, with a minimum of 1 so the
			// modulo can never divide by zero. Tiles start at -(explorePos_ % step), so the
			// scenery repeats as explorePos_ grows.
			int bgWidth = Math.Max(1, apdat_.resExplore_.seb[AppData.RESEXPLORE_BG].GetSprite(area.exploreBg_, 0)[4]);
			int cam = apdat_.explorePos_ % bgWidth;
			for (int x = -cam; x < clip[2]; x += bgWidth)
			{
				apdat_.resExplore_.DrawSeb(g, clip[0] + x, clip[1], AppData.RESEXPLORE_BG, area.exploreBg_);
			}
			int roadWidth = Math.Max(1, apdat_.resExplore_.seb[AppData.RESEXPLORE_ROAD].GetSprite(area.exploreRoad_, 0)[4]);
			cam = apdat_.explorePos_ % roadWidth;
			for (int x = -cam; x < clip[2]; x += roadWidth)
			{
				apdat_.resExplore_.DrawSeb(g, clip[0] + x, clip[1] + EXPLORE_PANEL_H - 12, AppData.RESEXPLORE_ROAD, area.exploreRoad_);
			}
			g.ClearClip();
			return new int[][] { clip };
		}

		/// <summary>
		/// Ｚリストに入れる：0 事務所の家具・人・金魚・吹き出し、1 探検の様子（clips[0] の中）
		/// </summary>
		public void MakeZObjects(int[] front, int[][] clips)
		{
			game.Map map = apdat_.map_;
			int offsetX = VIEW_X - camX_;
			int offsetY = VIEW_Y - camY_;
			int night = apdat_.GetHour() >= 19 || apdat_.GetHour() < 5 ? AppData.GOBJPFLAG_NIGHT : 0;
			// 家具
			for (int i = 0; i < map.buildings_.Size(); i++)
			{
				Building building = (Building)map.buildings_.ElementAt(i);
				MapChip first = building.mapchips_[0][0];
				// A building's depth is bottom * ZSCALE - 1, one less than a human standing on
				// that bottom row gets.
				int bottom = building.mapchip_.drawY_ + game.Map.CHIP_H;
				int frame = building.dir_;
				if (building.type_ == 5 || building.type_ == 7)
				{
					// For desk types 5 and 7, the frame follows the opening progress: 0 or 1 while
					// opening, and 2 when deskOpenFrame_ reaches DESK_OPEN_FRAME.
					frame = building.deskOpenFrame_ * 2 / Building.DESK_OPEN_FRAME;
				}
				building.zobjId_ = apdat_.InsertGameObject(0, AppData.GOBJTYPE_MAPCHIP, i, bottom * AppData.ZSCALE - 1, building.model_.seb_, frame, first.drawX_ + offsetX, bottom + offsetY, night);
			}
			// 人と吹き出し
			for (int i = 0; i < apdat_.allHumans_.Size(); i++)
			{
				Human human = (Human)apdat_.allHumans_.ElementAt(i);
				if (!human.draw_)
				{
					continue;
				}
				int depth = (human.drawY_ - offsetY) * AppData.ZSCALE;
				apdat_.InsertGameObject(0, AppData.GOBJTYPE_HUMAN, i, depth, human.body_, human.bodyFrame_, human.drawX_, human.drawY_ - human.GetHeight(), human.bodyFlag_ | night);
				if (human.fukidashiNo_ >= 0 && human.fukidashiWait_ == 0)
				{
					// depth + 1 places the bubble next to its speaker in the Z order, and it is
					// shown only once its wait has run out.
					apdat_.InsertGameObject(0, AppData.GOBJTYPE_FUKIDASHI, human.fukidashiNo_, depth + 1, 0, loopCounter_, human.headCenterX_, human.headTopY_);
				}
			}
			// 金魚（２階の水槽）
			if (fishes_.Size() > 0)
			{
				int tankX = map.viewX_ + map.viewW_ / 2 + offsetX;
				int tankY = map.viewY_ + game.Map.CHIP_H * 6 + offsetY;
				for (int i = 0; i < fishes_.Size(); i++)
				{
					int[] fish = (int[])fishes_.ElementAt(i);
					// The frame is the fish type * 2, plus 1 when the speed fish[4] is not
					// positive. The z value adds to the depth and lifts the fish by z / 3 pixels.
					int frame = fish[0] * 2 + (fish[4] > 0 ? 0 : 1);
					apdat_.InsertGameObject(0, AppData.GOBJTYPE_GAME, i, (tankY - offsetY) * AppData.ZSCALE + fish[2], AppData.RESGAME_FISH, frame, tankX + fish[3], tankY + fish[1] - fish[2] / 3);
				}
			}
			// 探検
			exploreFukidashiNum_ = 0;
			if (clips == null || clips.Length == 0)
			{
				return;
			}
			int[] clip = clips[0];
			// Objects are placed three quarters of the way across the panel, minus explorePos_, so
			// they move left as the party moves forward.
			int baseX = clip[0] + clip[2] * 3 / 4 - apdat_.explorePos_;
			int baseY = clip[1] + clip[3] - 10;
			for (int i = 0; i < apdat_.exploreObjects_.Size(); i++)
			{
				int[] obj = (int[])apdat_.exploreObjects_.ElementAt(i);
				int x = baseX + obj[AppData.EOBJP_X];
				int y = baseY + obj[AppData.EOBJP_Y];
				int depth = i;
				int type = obj[AppData.EOBJP_TYPE];
				if (type == (int)ExploreObject.CHARA)
				{
					int body = GetExploreBody(obj);
					int charaId = obj[AppData.EOBJP_ID];
					apdat_.InsertGameObject(1, AppData.GOBJTYPE_CHARA, charaId, 100 + depth, body, apdat_.GetBodyFrame(body, obj[AppData.EOBJP_FRAME]), x, y);
					if (obj[AppData.EOBJP_FUKI_TIME] > 0 && obj[AppData.EOBJP_FUKI_ID] >= 0 && exploreFukidashiNum_ < exploreFukidashiList_.Length)
					{
						exploreFukidashiList_[exploreFukidashiNum_++] = new int[] { x, y - 32, obj[AppData.EOBJP_FUKI_ID] };
					}
				}
				else if (type == (int)ExploreObject.EVENT)
				{
					ExploreEventData evd = apdat_.exploreEventData_[obj[AppData.EOBJP_ID]];
					// A destroyed wall stays hidden unless its object is in state 2.
					if (evd.type_ == (int)ExploreEventType.WALL && evd.state_ == 2 && obj[AppData.EOBJP_STATE] != 2)
					{
						// 壊した後の壁は描かない
						continue;
					}
					// The wall sprite follows the object's damage state, clamped to 0 to 3.
					int seb = evd.type_ == (int)ExploreEventType.WALL ? AppData.RESEXPLORE_WALL00 + AppData.Clamp(obj[AppData.EOBJP_STATE], 0, 3) : AppData.RESEXPLORE_MYSTERY;
					int objType = evd.type_ == (int)ExploreEventType.WALL && obj[AppData.EOBJP_STATE] == 1 ? AppData.GOBJTYPE_DAMAGE_WALL1 : AppData.GOBJTYPE_EXPLORE;
					apdat_.InsertGameObject(1, objType, obj[AppData.EOBJP_ID], depth, seb, obj[AppData.EOBJP_FRAME] / 4, x, y - 24);
				}
				else if (type == (int)ExploreObject.BANK)
				{
					apdat_.InsertGameObject(1, AppData.GOBJTYPE_EXPLORE_SOFCO, obj[AppData.EOBJP_ID], depth, AppData.RESEXPLORE_FLAG, 0, x, y - 24);
				}
				else if (type == (int)ExploreObject.MONEY || type == (int)ExploreObject.POINT || type == (int)ExploreObject.THEME)
				{
					int frame = obj[AppData.EOBJP_STATE] == (int)ExploreGiftBoxState.OPENING ? 1 : 0;
					apdat_.InsertGameObject(1, AppData.GOBJTYPE_EXPLORE_GIFT, obj[AppData.EOBJP_ID], depth, AppData.RESEXPLORE_MOLE, frame, x, y - 12);
				}
				else if (type == (int)ExploreObject.EFFECT)
				{
					// Effects use depth 200 and above, which puts them after characters at 100 and
					// above and other objects at 0 and above.
					apdat_.InsertGameObject(1, AppData.GOBJTYPE_EXPLORE, obj[AppData.EOBJP_ID], 100 * 2 + depth, obj[AppData.EOBJP_ID], obj[AppData.EOBJP_FRAME], x, y);
				}
				else
				{
					apdat_.InsertGameObject(1, AppData.GOBJTYPE_EXPLORE, obj[AppData.EOBJP_ID], depth, AppData.RESEXPLORE_STAGE_BOARD, 0, x, y - 24);
				}
			}
			if (exploreWallDamage_ != null)
			{
				// The damage number moves up one pixel every four calls and is shown for 40 calls.
				// The counter goes up here, so it advances once per MakeZObjects call.
				exploreWallDamage_[1]++;
				if (exploreWallDamage_[1] < 40)
				{
					apdat_.InsertGameObject(1, AppData.GOBJTYPE_ADVERTISEUP, exploreWallDamage_[0], 100 * 3, 0, 0, clip[0] + clip[2] / 2, clip[1] + 4 - exploreWallDamage_[1] / 4);
				}
			}
		}

		// 探検隊の人の体（5 は壁への助走）
		private int GetExploreBody(int[] obj)
		{
			int state = obj[AppData.EOBJP_STATE];
			if (state == (int)ExploreCharaState.MOVE)
			{
				return AppData.RESBODY_WALK_R;
			}
			if (state == (int)ExploreCharaState.WIN)
			{
				return AppData.RESBODY_HAPPY;
			}
			if (state == AppData.ECHARASTATE_ATTACK)
			{
				return AppData.RESBODY_RUN_R;
			}
			if (state == (int)ExploreCharaState.EVENT_START)
			{
				return AppData.RESBODY_JUMP;
			}
			if (state == (int)ExploreCharaState.EVENT_END)
			{
				return AppData.RESBODY_SHOCK;
			}
			if (state == (int)ExploreCharaState.EVENT_WAIT)
			{
				return AppData.RESBODY_PHOTO_R;
			}
			// Any other state, including the wall approach, uses the standing body.
			return AppData.RESBODY_STAND_R;
		}

		/// <summary>
		/// トップバーの日付と雑誌の名前を描き、出来上がった画面を写しにとる
		/// </summary>
		public void UpdateOffscreenTopBar(Graphics g)
		{
			int[] ints = apdat_.save_.ints;
			apdat_.resGame_.DrawSeb(g, 2, 2, AppData.RESGAME_CALENDER, ints[AppData.SAVEI_MONTH]);
			g.SetColor(255, 255, 255);
			g.DrawString(LT("<0>年<1>月<2>週", (ints[AppData.SAVEI_YEAR] + 1) + "\t" + (ints[AppData.SAVEI_MONTH] + 1) + "\t" + (ints[AppData.SAVEI_WEEK] + 1)), 4, 5);
			g.DrawString(apdat_.save_.strs[AppData.SAVES_NAME], 72, 5);
			// Capture comes last, so the snapshot holds everything drawn to g before it, top bar
			// included.
			offGameScreen_.Capture(g);
		}
	}
}

/*
 * Holds the shared state of a sub-window form: numeric window-type codes, the settings and
 * clear-point tables, menu and soft-key label names, and the many fields that each window type
 * fills in. The constructor stores the type and position and prepares dialog text for a few types.
 * Menus are built with AddMenu, run each frame by FrameMenu and painted by DrawMenu, which
 * registers one touch area per row. Taps enter through UpdateTouch, which either presses a key or
 * hands a packed key/value pair to SetTouchValue, and GetTouchValue reads the same keys back.
 * SetSoftlabel picks the left and right soft labels from type_ and records them in the static
 * softLabels_, which every instance shares.
 */
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using data;

namespace form
{
	//*********************************************************
	//サブフォーム：フィールド、定数、生成、メニュー、ソフトラベル、ダイアログ
	//*********************************************************
	public partial class SubForm : MyFormBase
	{
		//--- ウィンドウの種類 (0..36 は数字のまま使われる) -------------------
		public const int TYPE_NEWGAME = 37;				// はじめから
		/// <summary>
		/// TYPE_NEW_SPOT through TYPE_GIFT (38..47) form one contiguous range that SetSoftlabel
		/// tests with &gt;= and &lt;=, so a type placed inside that range loses its back label.
		/// </summary>
		public const int TYPE_NEW_SPOT = 38;				// 新しい建物
		public const int TYPE_NEW_AREA = 39;				// 新しい取材先
		public const int TYPE_NEW_THEME = 40;				// 新しいテーマ
		public const int TYPE_NEW_KEYWORD = 41;			// 新しい切り口
		public const int TYPE_NEW_BANK = 42;				// 新しい銀行
		public const int TYPE_NEW_SERIAL = 43;			// 新しい連載作品
		public const int TYPE_NEW_CITY = 44;				// 新しい町
		public const int TYPE_NEW_AWARD = 45;				// 新しい賞
		public const int TYPE_NEW_PROJECT = 46;			// 新しい事業
		public const int TYPE_GIFT = 47;					// 贈り物
		public const int TYPE_TOWN_ACCOUNTS = 48;			// 調査報告
		public const int TYPE_MAKE_MAGAZINE = 49;			// 雑誌発行記事の設定
		public const int TYPE_MAGAZINE_FINISH = 50;		// 雑誌の完成
		public const int TYPE_MAGAZINE_INFO = 51;			// 制作中の雑誌情報
		public const int TYPE_PRODUCE_AREA = 52;			// 取材先の選択
		public const int TYPE_THEME_SELECT = 53;			// 特集テーマ選択
		public const int TYPE_KEYWORD_SELECT = 54;		// 切り口の選択
		public const int TYPE_PUBLICITY_SELECT = 55;		// 宣伝方法
		public const int TYPE_CITY_PLANNING = 56;			// (空)
		public const int TYPE_ATTRACT_LIST = 57;			// 誘致可能なお店の一覧
		public const int TYPE_ATTRACT_SELECT = 58;		// お店の誘致
		public const int TYPE_TOWNSPOT_LIST = 59;			// お店の一覧
		public const int TYPE_TOWNSPOT_SELECT = 60;		// お店の選択
		public const int TYPE_CONSTRUCT_START = 61;		// 建設／撤去の開始
		public const int TYPE_PROJECT_LIST = 62;			// 事業計画
		public const int TYPE_PROJECT_SELECT = 63;		// 事業の選択
		public const int TYPE_TOWN_CHANGE = 64;			// 町に変化が訪れる
		public const int TYPE_EXCHANGE_SELECT = 65;		// 交流先の選択
		public const int TYPE_MERGER_SELECT = 66;			// 合併先の選択
		public const int TYPE_ADVERT_LIST = 67;			// 掲載広告の一覧
		public const int TYPE_SERIAL_LIST = 68;			// 連載記事の一覧
		public const int TYPE_BANK = 69;					// 銀行
		public const int TYPE_ADVERTISE_RESULT = 70;		// 広告効果
		public const int TYPE_EXPLORE_AREA = 71;			// 探検地域の一覧
		public const int TYPE_EXPLORE_CHARA = 72;			// 参加者の選択
		public const int TYPE_EXPLORE_EDIT = 73;			// 探検の実施
		public const int TYPE_EXPLORE_EVENT = 74;			// 探検中の調査
		public const int TYPE_EXPLORE_RESULT = 75;		// 探検結果
		public const int TYPE_CHARGE_EDIT = 76;			// 作業班の変更
		public const int TYPE_CHANGE_TENDENCY = 77;		// 読者層の変更
		public const int TYPE_CHALLENGE = 78;				// パラメータアップに挑戦
		public const int TYPE_RECRUIT_SELECT = 79;		// 募集方法
		public const int TYPE_SHOP = 80;					// アイテム購入
		public const int TYPE_USE_ITEM_SELECT = 81;		// アイテム使用
		public const int TYPE_RESEARCH = 82;				// 研究室
		public const int TYPE_ITEM_CHARA_SELECT = 83;		// 誰が使いますか
		public const int TYPE_JOB_SELECT = 84;			// 転職
		public const int TYPE_USE_TECHNOROGY = 85;		// テクニック使用
		public const int TYPE_OFFICE_INFO = 86;			// 出版情報
		public const int TYPE_AWARD_INFO = 87;			// 受賞トロフィー
		public const int TYPE_ADVERTISE_SELECT = 88;		// 広告の選択
		public const int TYPE_EMPLOY_MENU = 89;			// 雇用画面のメニュー
		public const int TYPE_NEXT_STAGE = 90;			// 次のコースへ
		public const int TYPE_EXPLORE_BONUS = 91;			// 踏破完了
		public const int TYPE_BACKNUMBER = 92;			// バックナンバー
		public const int TYPE_CITY_INFO = 93;				// 隣町の情報
		public const int TYPE_BACKNUMBER_INFO = 94;		// 雑誌情報
		public const int TYPE_COMMITTEE_DIALOG = 95;		// 委員会からの依頼

		//--- 画面・リソース --------------------------------------------------
		public const float WIDTH = 240f;					// 画面の基準幅
		public const int RES_KEYWORD = 54;				// resCom: 教養アイコン (RESCOM_ICON_CULTURE)
		public const int RES_EXPLORE_CHARA = 72;			// resCom: ランク (RESCOM_RANK)
		/// <summary>
		/// InitDialog splits this at the tab into two buttons with はい at index 0, which is why
		/// callers treat result_ 0 as yes.
		/// </summary>
		public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";

		//--- 設定画面 (type 11) ----------------------------------------------
		public const int CONFIG_BGM = 0;
		/// <summary>
		/// These indices address the five parallel tables below (CONFIG_NAMES, CONFIG_VALUES,
		/// CONFIG_VALUE_NAMES, CONFIG_VALUE_REVERSE, CONFIG_VALUE_MAX), which keep their entries in
		/// the same order.
		/// </summary>
		public const int CONFIG_SE = 1;
		public const int CONFIG_QUALITY = 2;
		public const int CONFIG_SPEED = 3;
		public const int CONFIG_ORIENTATION = 4;
		public static readonly string[] CONFIG_NAMES = { "BGM", "効果音", "画質", "速度", "画面" };
		// タッチ値のキー (GetTouchValue / SetTouchValue / Tv)
		public const int TOUCHKEY_SELECT = 0x20000;		// select_
		public const int TOUCHKEY_SCROLL = 0x40000;		// scrollValue_
		public const int TOUCHKEY_SELECT2 = 0xD0000;		// select2_
		/// <summary>
		/// Example: cell x 3, y 5 packs to 0x0305, and Tv gives 0x100305. SetTouchValue then writes
		/// 0x0305 &gt;&gt; 8 = 3 into selects_[0] and 0x0305 &amp; 0xFF = 5 into selects_[1].
		/// </summary>
		public const int TOUCHKEY_CELL = 0x100000;		// selects_ (x << 8 | y)
		/// <summary>
		/// GetTouchValue and SetTouchValue map these five keys straight to save slots instead of
		/// the touchValues_ dictionary.
		/// </summary>
		public static readonly int[] CONFIG_VALUES = { 0x50000, 0x60000, 0x70000, 0x80000, 0x90000 };
		public static readonly string[][] CONFIG_VALUE_NAMES = {
			new string[] { "0", "1", "2", "3", "4", "5" },
			new string[] { "0", "1", "2", "3", "4", "5" },
			new string[] { "画質優先", "速度優先" },
			new string[] { "高速", "通常" },
			new string[] { "自動", "固定" },
		};
		// 画質 (save_.ints[8] 1:画質優先) と速度 (save_.ints[9] 1:高速) は左が 1
		public static readonly bool[] CONFIG_VALUE_REVERSE = { false, false, true, true, false };
		/// <summary>
		/// Number of choices per setting. SetTouchValue clamps BGM and SE to 0..MAX-1, which is
		/// 0..5 and matches the six names. Quality and speed are clamped to 0..1 directly.
		/// </summary>
		public static readonly int[] CONFIG_VALUE_MAX = { 6, 6, 2, 2, 2 };

		//--- クリアポイント (type 16) ----------------------------------------
		public static readonly string[] POINT_STR = {
			"経営資金 <0>", "借金 <0>", "知識ﾃﾞｰﾀ <0>", "定期購読者 <0>人", "受賞トロフィー <0>個", "小計",
			"最高売上部数 <0>部", "テーマ <0>個", "取材先 <0>ヶ所", "町の人口 <0>人", "お店のレベル合計 <0>", "合計",
		};
		/// <summary>
		/// POINT_MUL, POINT_ADD and POINT_LINES hold one entry for each POINT_STR item, in the same
		/// order. Index 10 (お店のレベル合計) is the only item given 2 lines. POINT_PAGE's 6 and 12 fall
		/// right after 小計 (index 5) and 合計 (index 11).
		/// </summary>
		public static readonly double[] POINT_MUL = { 0.001, -0.001, 1.0, 10.0, 1000.0, 1.0, 1.0, 100.0, 100.0, 0.1, 50.0, 1.0 };
		public static readonly long[] POINT_ADD = { 97, 97, 13, 53, 101, 997, 37, 23, 23, 71, 37, 997 };
		public static readonly int[] POINT_LINES = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 1 };
		public static readonly int[] POINT_PAGE = { 6, 12 };

		//--- 記事パラメータ上昇の演出 (y のずれ) --------------------------------
		public static readonly int[] ARTICLE_PARAM_ANIM = { -2, -5, -7, -8, -7, -5, -2, 0 };

		//--- メニュー項目 (AddMenu の id -> 表示名) -------------------------------
		public static readonly string[] MENU_NAMES = {
			"システム",			// 0  -> type 7
			"セーブ",			// 1  -> type 13
			"設定",				// 2  -> type 11
			"遊び方",			// 3  -> type 12
			"ハイスコア",		// 4  -> RankForm
			"ゲーム終了",		// 5  -> 終了の確認
			"つづきから",		// 6  -> result 0
			"オートセーブから",	// 7  -> result 1 (上書きの確認)
			"はじめから",		// 8  -> result 2 (消去の確認)
			"タイトルへ",		// 9  -> 保存せずタイトルへ
			"記者",				// 10 -> type 4
			"記者を雇う",		// 11 -> TYPE_RECRUIT_SELECT
			"記者の解雇",		// 12 -> type 22
			"バックナンバー",	// 13 -> TYPE_BACKNUMBER
			"情報",				// 14 -> type 5
			"雑誌を作る",		// 15 -> TYPE_MAKE_MAGAZINE
			"記者の教育",		// 16 -> type 24
			"レベルアップ",		// 17 -> type 27
			"雑誌",				// 18 -> type 3
			"はい",				// 19 -> result 0
			"いいえ",			// 20 -> result 1
			"経営",				// 21 -> type 6
			"銀行",				// 22 -> TYPE_BANK
			"宣伝",				// 23 -> TYPE_PUBLICITY_SELECT
			"誌面の構成",		// 24 -> type 36
			"探検",				// 25 -> TYPE_EXPLORE_AREA
			"作業班",			// 26 -> TYPE_CHARGE_EDIT
			"アイテム",			// 27 -> TYPE_USE_ITEM_SELECT
			"研究",				// 28 -> TYPE_RESEARCH
			"記者の一覧",		// 29 -> type 23
			"出版情報",			// 30 -> TYPE_OFFICE_INFO
			"町",				// 31 -> 町の画面
			"制作状況",			// 32 -> TYPE_MAGAZINE_INFO
			"受賞トロフィー",	// 33 -> TYPE_AWARD_INFO
			"自社の記者",		// 34 -> type 20 (arg1_ 1)
			"記者を解雇",		// 35 -> type 22 (arg1_ 1)
			"隣町の情報",		// 36 -> TYPE_CITY_INFO
		};

		//--- ソフトラベル (AppData.SOFT_* -> 表示名) ----------------------------
		public static readonly string[] SOFT_NAMES = {
			"", "決定", "終了", "戻る", "はい", "いいえ", "確認", "セーブ", "メニュー", "マイ",
			"ハイスコア", "サイト", "補足", "解除", "詳細", "外す", "改名", "サーキット", "リタイア", "スキップ",
			"オーラ", "回転", "切替", "レース", "作戦", "中止", "ソート", "診断", "ボツ", "完了",
			"調整", "銀行", "自社", "誌面", "先へ進む", "購読者", "次へ", "一覧", "相手",
		};
		// いまソフトキーに出ている SOFT_* ([0] 左 SOFT1, [1] 右 SOFT2)。AppData.IsPushSoftLabel が見る
		public static int[] softLabels_ = new int[2];

		//--- フィールド --------------------------------------------------------
		public int type_;									// ウィンドウの種類
		public int x_;										// 位置
		public int y_;
		public int result_ = -1;							// 結果 (-1:キャンセル)
		public int dialogId_;								// ダイアログの識別
		public int arg1_;									// 引数
		public int arg2_;
		/// <summary>
		/// SetEvent resets this together with frame_ so that an event picture's animation restarts.
		/// </summary>
		public int frame2_;								// frame_ と loopCounter_ は MyFormBase
		public int wait_;									// 表示待ち
		public bool untilActiveHide_;						// アクティブになるまで隠す
		public bool invalidKey_;							// キー入力の無効
		public bool skipLock_;								// 早送りのロック
		public long touchInvalidTime_;						// タッチ無効の開始時刻
		public int jingle_ = -1;							// 開始時のジングル
		public int mode_;
		public int select_;								// 選択
		public int select2_;
		/// <summary>
		/// TOUCHKEY_CELL writes elements 0 and 1, so the array needs at least two entries. While it
		/// is null, cell taps are ignored.
		/// </summary>
		public int[] selects_;
		public bool[] selectList_;
		public string[] selectButtons_;					// ダイアログのボタン
		public int page_;
		public int pagesNum_;
		public int tab_;
		public int[] tabs_;
		/// <summary>
		/// First visible row. ScrollUpdate keeps it between 0 and num - visible.
		/// </summary>
		public int scrollValue_;							// スクロール位置
		public int value1_;
		public int value2_;
		public int value3_;
		public bool switch1_;
		public int saveState_;								// セーブ中の状態
		public int pressFrame_;							// 長押しフレーム
		public int inputFig_;								// 入力桁
		public bool inputMode_;							// 数値入力中
		public int[] list1_;
		public int[] list2_;
		public int[] list3_;
		public int[] list5_;
		public int[][] qlist1_;
		public int[][] qlist2_;
		public int[][][] clist1_;
		public int[] confirm_;
		public bool[] newFlag_;							// New の消去
		public bool[][] jobNewErase_;
		public Vector ary1_;
		public Vector ary2_;
		/// <summary>
		/// AddMenu grows this array one row at a time, so the order of the AddMenu calls is the
		/// display order.
		/// </summary>
		public int[][] menus_;								// メニュー {id, 有効}
		/// <summary>
		/// DrawMenu steps rows by menuHeight_ - 1, so the default is 25 pixels per row.
		/// </summary>
		public int menuHeight_ = 26;						// メニュー 1 行の高さ + 1

		// 会話 (type 0)
		public int humanCharaIndex_ = -1;					// 話し手
		public int talkType_;
		public int talkOpt_;
		public string talkArg_;
		public int nextIndex_ = -1;						// 続きの話し (AppData.talks_)
		/// <summary>
		/// Set to two empty strings by the constructor for TYPE_NEWGAME; MakeTalkForm sets a single
		/// page.
		/// </summary>
		public string[] textAry_;							// ページ
		public int textIdx_;
		public TextLayout textLay_;
		public string text_;								// ダイアログの本文

		// イベント絵 (type 10, 12, TYPE_NEW_*)
		public ResourceManager[] resEvents_;
		/// <summary>
		/// Maps a page to an event picture id. resEvents_ is indexed by that id, not by the page,
		/// and SetEvent fills it lazily.
		/// </summary>
		public int[] eventIds_;
		public string[] eventTexts_;
		/// <summary>
		/// Per-frame offsets built by SetEvent for titles 0 and 1, falling by 4 each frame (0, -4,
		/// -8, ...).
		/// </summary>
		public int[] eventAnim_;
		public Image imgTmp_;

		// 対象
		public Character chara_;
		public game.Human human_;
		public AreaData area_;
		public ThemeData theme_;
		public KeywordData keyword_;
		public SpotData spot_;
		public SerialData serial_;
		public BankData bank_;
		public CityData city_;
		public AwardData award_;
		public ItemData item_;
		public ProjectData project_;
		public TrainingData training_;
		public ExploreEventData exploreEvent_;
		public game.TownSpot townSpot_;
		public game.Magazine magazine_;
		public game.MeetingManager meetingMan_;
		public game.DelayEvent delayEvent_;				// 閉じたときに続けるスクリプト
		public int[] object_;								// 探検のオブジェクト
		public object notes_;

		// 教育・探検・挑戦
		public int trainingBg_;
		public bool trainingBigBonus_;
		public int explorePoint_;
		public int[] challangeResult_;

		// クリアポイント
		public string[] edItems_;
		public long[] edPoints_;
		public long[] edEffectPoints_;

		// 設定画面の向き (GetOrientation)
		public Canvas app_;

		// その他のタッチ値
		private System.Collections.Generic.Dictionary<int, int> touchValues_ = new System.Collections.Generic.Dictionary<int, int>();

		//--- 生成 --------------------------------------------------------------
		public SubForm(int type) : this(type, 0, 0)
		{
		}

		/// <summary>
		/// The base form gets AppData.FORMID_SUB, whatever the window type.
		/// </summary>
		public SubForm(int type, int x, int y) : base(AppData.FORMID_SUB)
		{
			type_ = type;
			x_ = x;
			y_ = y;
			app_ = Canvas.GetInstance();
			// Only four kinds of window are set up here. Every other type keeps its field defaults
			// until the caller fills them in, as MakeDialog and MakeTalkForm do after
			// construction.
			if (type_ == TYPE_NEWGAME) {
				textAry_ = new string[] { string.Empty, string.Empty };
			}
			else if (type_ == TYPE_COMMITTEE_DIALOG) {
				// 断り続けると 2 つ目のボタンが「喜んで」に変わる (Update)
				InitDialog(LT("取材の依頼を\n引き受けますか？"), BUTTONSTR_HAI_IIE);
			}
			else if (type_ == 18) {
				InitDialog(LT("ライセンス情報を\n表示しますか？"), BUTTONSTR_HAI_IIE);
			}
			else if (type_ == 1 || type_ == 13) {
				// With empty buttons, InitDialog gives the single OK button. MakeDialog later
				// calls InitDialog again with the real text.
				InitDialog(string.Empty, string.Empty);
			}
		}

		//--- 描画 --------------------------------------------------------------
		public override void Draw(Graphics g)
		{
			_draw(g);
		}

		// 結果を返して閉じる
		public bool Pop(int result)
		{
			// result_ is stored before closing so the opener can read it from this form
			// afterwards, as _update2 does with dialog_.result_. A bare Pop() leaves result_ at
			// whatever it holds, -1 unless set.
			result_ = result;
			return Pop();
		}

		// 町の予算を使うウィンドウか (GameForm が町の予算を表示する)
		public bool IsTownWindow()
		{
			// GameForm uses this list to decide whether to show the town budget, so a new town
			// window type must be added here.
			return type_ == TYPE_ATTRACT_LIST || type_ == TYPE_ATTRACT_SELECT || type_ == TYPE_TOWNSPOT_LIST
				|| type_ == TYPE_TOWNSPOT_SELECT || type_ == TYPE_CONSTRUCT_START || type_ == TYPE_PROJECT_LIST
				|| type_ == TYPE_PROJECT_SELECT || type_ == TYPE_EXCHANGE_SELECT || type_ == TYPE_MERGER_SELECT
				|| type_ == TYPE_TOWN_ACCOUNTS || type_ == TYPE_CITY_PLANNING;
		}

		//--- メニュー ----------------------------------------------------------
		public bool IsMenu()
		{
			// Menu windows are types 2..9 inclusive plus TYPE_EMPLOY_MENU.
			return (type_ >= 2 && type_ <= 9) || type_ == TYPE_EMPLOY_MENU;
		}

		// メニュー項目を足す (enabled 0:選べるが説明だけ 1:有効)
		public void AddMenu(int id, int enabled)
		{
			// A null menus_ counts as empty, so the first call creates a one-row array. Existing
			// rows are copied into an array one longer. Duplicate ids are kept and show twice.
			int n = menus_ == null ? 0 : menus_.Length;
			int[][] menus = new int[n + 1][];
			for (int i = 0; i < n; i++) {
				menus[i] = menus_[i];
			}
			menus[n] = new int[] { id, enabled };
			menus_ = menus;
		}

		// メニューのキー操作。決定で {id, 有効} を返す。戻るで閉じる
		public int[] FrameMenu()
		{
			// With no items there is nothing to select, and only the back key does anything.
			if (menus_ == null || menus_.Length == 0) {
				if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU)) {
					Pop();
				}
				return null;
			}
			int n = menus_.Length;
			// Up and down wrap around. With 4 items, up from 0 gives (0 - 1 + 4) % 4 = 3, and down
			// from 3 gives 0.
			if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) {
				select_ = (select_ - 1 + n) % n;
			}
			else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) {
				select_ = (select_ + 1) % n;
			}
			// The clamp catches a select_ left over from a longer list or set by touch beyond the
			// end.
			select_ = AppData.Clamp(select_, 0, n - 1);
			if (canvas_.CheckKeyPulse(Canvas.KEY_ENTER)) {
				// Returns a copy of the row, so callers cannot alter menus_. Disabled rows
				// (enabled 0) are returned too, and the caller decides what to do with them. Enter
				// is tested before back, so Enter wins when both arrive in the same frame.
				return new int[] { menus_[select_][0], menus_[select_][1] };
			}
			if (apdat_.IsPushSoftLabel(AppData.SOFT_MODORU)) {
				Pop();
			}
			return null;
		}

		// 親メニューの横に開くサブメニュー
		public SubForm MakeSubMenu(int type, int x, int y, int parentSelect)
		{
			// Only position and the parent's selection are set; the caller still adds the items
			// with AddMenu.
			SubForm form = new SubForm(type, x, y);
			form.arg1_ = parentSelect;
			return form;
		}

		public void DrawMenu(Graphics g, int style)
		{
			DrawMenu(g, style, true);
		}

		// style 0:ゲームメニュー 1:サブメニュー 2:画面下のメニュー
		public void DrawMenu(Graphics g, int style, bool cursor)
		{
			if (menus_ == null) {
				return;
			}
			int pitch = menuHeight_ - 1;
			// Width is 78 for the game menu and 96 for submenus; style 2 widens it to 140 and
			// centres it horizontally below.
			int w = style == 0 ? 78 : 96;
			int x = x_;
			int y = y_;
			// Height is rows × pitch + 3. For example, 5 rows × 25 + 3 = 128.
			int h = menus_.Length * pitch + 3;
			int gameHeight = view_.GetGameHeight();
			if (style == 2) {
				w = 140;
				x = (view_.GetGameWidth() - w) / 2;
			}
			// 画面からはみ出すときは上へずらす
			if (y + h > gameHeight - 14) {
				// Example: gameHeight 320, y 250, h 128 gives 378 > 306, so y becomes 320 - 14 -
				// 128 = 178. A menu taller than the screen is pinned at 0.
				y = AppData.ClampMin(gameHeight - 14 - h, 0);
			}
			g.SetColor(Graphics.GetColorOfRGB(61, 35, 8));
			// The dark fill one pixel down and right is painted first, so the body drawn over it
			// leaves a shadow on two edges.
			g.FillRect(x + 1, y + 1, w, h);
			g.SetColor(Graphics.GetColorOfRGB(250, 246, 232));
			g.FillRect(x, y, w, h);
			g.SetColor(Graphics.GetColorOfRGB(201, 197, 187));
			g.DrawRect2(x, y, w, h);
			for (int i = 0; i < menus_.Length; i++) {
				int ry = y + 2 + i * pitch;
				int id = menus_[i][0];
				bool sel = i == select_;
				if (sel) {
					g.SetColor(AppData.COLOR_SELECT_BG);
					g.FillRect(x + 3, ry, w - 6, pitch - 2);
				}
				int color = AppData.COLOR_FONT_BLACK;
				// Disabled rows stay grey even when selected; the selected-text colour applies
				// only to enabled rows.
				if (menus_[i][1] == 0) {
					color = Graphics.GetColorOfRGB(150, 150, 150);
				}
				else if (sel) {
					color = AppData.COLOR_SELECT_TEXT;
				}
				g.SetColor(color);
				// An id outside MENU_NAMES draws an empty label, but the row still takes space and
				// can be selected.
				string name = id >= 0 && id < MENU_NAMES.Length ? LT(MENU_NAMES[id]) : string.Empty;
				g.DrawString(name, x + 14, ry + 5);
				// The finger cursor is drawn only on the selected row, only when the cursor
				// argument is true and only while this form is active.
				if (sel && cursor && Active()) {
					apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, x + 4, ry + 11, apdat_.resCom_.img, -1);
				}
				// Tapping row i sends TOUCHKEY_SELECT | i, and SetTouchValue turns that into
				// select_ = i. With touch id 2, UpdateTouch then presses Enter, so FrameMenu
				// confirms that row on the same tap.
				GameView.AddTouch(g, 2, x, ry, w, pitch - 1, TOUCHKEY_SELECT | i);
			}
		}

		//--- ソフトラベル -------------------------------------------------------
		// ソフトキーの表示を直接書き換える (null は変更しない。ソフトキーは 2 つなので label3, label4 は使わない)
		public void SetSoftLabel(string label1, string label2, string label3, string label4)
		{
			if (label1 != null) {
				canvas_.SetSoftLabel(0, label1);
				// The recorded code is set to 0, the empty entry of SOFT_NAMES, so IsPushSoftLabel
				// no longer matches the label shown before on that key.
				softLabels_[0] = 0;
			}
			if (label2 != null) {
				canvas_.SetSoftLabel(1, label2);
				softLabels_[1] = 0;
			}
		}

		// いまの type_ と状態に合ったソフトラベルを出す
		public void SetSoftlabel()
		{
			// Both keys start empty. Each branch below sets only the sides that its window uses.
			int left = AppData.SOFT_NONE;
			int right = AppData.SOFT_NONE;
			int t = type_;
			if (t == 2) {
				left = AppData.SOFT_SAVE;
				right = AppData.SOFT_MODORU;
			}
			else if (t == 7) {
				left = AppData.SOFT_SITE;
				right = AppData.SOFT_MODORU;
			}
			else if (t == 13) {
				// The save window shows back only when saveState_ is 2.
				right = saveState_ == 2 ? AppData.SOFT_MODORU : AppData.SOFT_NONE;
			}
			else if (t == 21) {
				left = AppData.SOFT_MENU;
				right = AppData.SOFT_STOP;
			}
			else if (t == 25) {
				left = AppData.SOFT_NEXT;
				right = AppData.SOFT_MODORU;
			}
			else if (t == 30 || t == 31 || t == TYPE_MAGAZINE_INFO) {
				left = AppData.SOFT_STOP;
				right = AppData.SOFT_MODORU;
			}
			else if (t == TYPE_MAGAZINE_FINISH) {
				left = AppData.SOFT_STOP;
			}
			else if (t == 36) {
				left = AppData.SOFT_HAZUSU;
				right = AppData.SOFT_KANRYOU;
			}
			else if (t == TYPE_MAKE_MAGAZINE) {
				left = AppData.SOFT_REVISION;
				right = AppData.SOFT_MODORU;
			}
			else if (t == TYPE_PUBLICITY_SELECT) {
				left = AppData.SOFT_SUBSCR;
				right = AppData.SOFT_MODORU;
			}
			else if (t == TYPE_ATTRACT_LIST || t == TYPE_TOWNSPOT_LIST) {
				left = AppData.SOFT_KIRIKAE;
				right = AppData.SOFT_MODORU;
			}
			else if (t == TYPE_SHOP) {
				left = AppData.SOFT_BANK;
				right = AppData.SOFT_MODORU;
			}
			else if (t == TYPE_USE_ITEM_SELECT) {
				// The left label appears only when the town has an exchange city.
				if (apdat_.town_ != null && apdat_.town_.GetExchangeCity() != null) {
					left = AppData.SOFT_AITE;
				}
				right = AppData.SOFT_MODORU;
			}
			else if (t == TYPE_EXPLORE_EVENT) {
				// Explore events offer the right key only in mode 0; challenge and technique
				// windows offer back only in mode 1.
				right = mode_ == 0 ? AppData.SOFT_THROUGH : AppData.SOFT_NONE;
			}
			else if (t == TYPE_CHALLENGE || t == TYPE_USE_TECHNOROGY) {
				right = mode_ == 1 ? AppData.SOFT_MODORU : AppData.SOFT_NONE;
			}
			else if (t == 0 || t == 10 || t == 15 || t == 16 || t == 26 || t == 28 || t == 29 || t == 32 || t == 33
				|| t == 35 || t == TYPE_TOWN_CHANGE || t == TYPE_TOWN_ACCOUNTS || t == TYPE_CONSTRUCT_START
				|| t == TYPE_ADVERTISE_RESULT || t == TYPE_EXPLORE_RESULT || t == TYPE_CHANGE_TENDENCY
				|| t == TYPE_NEXT_STAGE || t == TYPE_EXPLORE_BONUS
				|| (t >= TYPE_NEW_SPOT && t <= TYPE_GIFT)) {
				// 決定キーで進むだけ
			}
			else {
				// Any type not listed above gets only back.
				right = AppData.SOFT_MODORU;
			}
			// The codes are recorded before the text is set, so AppData.IsPushSoftLabel compares
			// against what is now on screen. left and right must be valid SOFT_NAMES indices.
			softLabels_[0] = left;
			softLabels_[1] = right;
			canvas_.SetSoftLabel(0, LT(SOFT_NAMES[left]));
			canvas_.SetSoftLabel(1, LT(SOFT_NAMES[right]));
			canvas_.UpdateSoftLabel();
		}

		//--- ダイアログ ---------------------------------------------------------
		// メッセージ／はい・いいえ (type 1)。buttons は "\t" 区切り、空なら OK だけ
		public static SubForm MakeDialog(string text, string buttons, int select)
		{
			// Creates a type 1 window; the constructor sets up nothing for type 1 that InitDialog
			// does not replace.
			SubForm form = new SubForm(1);
			form.InitDialog(text, buttons);
			// Example: select 1 with "はい\tいいえ" starts on いいえ. With empty buttons there is only OK,
			// so any select clamps to 0.
			form.select_ = AppData.Clamp(select, 0, form.selectButtons_.Length - 1);
			return form;
		}

		public static SubForm MakeDialog(string text, string buttons)
		{
			return MakeDialog(text, buttons, 0);
		}

		public void InitDialog(string text, string buttons)
		{
			text_ = text;
			// A null or empty string gives a single OK button; otherwise there is one button per
			// tab-separated part.
			if (buttons == null || buttons.Length == 0) {
				selectButtons_ = new string[] { "OK" };
			}
			else {
				selectButtons_ = StringUtil.Split(buttons, "\t");
			}
			// Resets the cursor to the first button, so a dialog set up again does not keep an old
			// selection.
			select_ = 0;
		}

		// 補足の説明を開く
		public SubForm MakeNotes(string title, string text)
		{
			// A non-empty title goes on its own line above the text; a null or empty title shows
			// the text alone. The result is a plain OK dialog.
			return MakeDialog(title == null || title.Length == 0 ? text : title + "\n" + text, string.Empty, 0);
		}

		// いまのウィンドウの補足 {見出し, 本文, 付随データ}。補足を持つウィンドウはない
		public object[] GetNotes()
		{
			return null;
		}

		//--- 会話 ---------------------------------------------------------------
		// 会話ウィンドウ (type 0)。chara が話し、talkArg は "\t" 区切りで <0>.. を埋める
		public static SubForm MakeTalkForm(int chara, string text, string talkArg)
		{
			SubForm form = new SubForm(0);
			form.humanCharaIndex_ = chara;
			form.talkType_ = 0;
			form.talkOpt_ = 0;
			form.nextIndex_ = -1;
			form.talkArg_ = talkArg;
			if (talkArg != null) {
				// The <0>.. placeholders are filled before layout, so the layout measures the
				// final text. A null talkArg leaves the text unchanged.
				text = form.apdat_.Replace(text, talkArg);
			}
			form.textAry_ = new string[] { text };
			form.textIdx_ = 0;
			form.textLay_ = new TextLayout();
			// Text wraps inside a 146×60 box with 6 pixels between lines.
			form.textLay_.SetSize(146f, 60f);
			form.textLay_.SetLineSpace(6);
			form.textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			form.textLay_.SetText(form.textAry_[0]);
			return form;
		}

		//--- イベント絵 ---------------------------------------------------------
		// eventIds_[page] の絵を読み込んで最初から見せる
		public void SetEvent(int page)
		{
			int id = eventIds_[page];
			// Each picture is loaded once and then reused from resEvents_[id] on later pages or
			// calls.
			if (resEvents_[id] == null) {
				JarInflater inflater = null;
				try {
					// The finally block closes the archive even if Load throws; the exception
					// still propagates and resEvents_[id] keeps the manager object.
					inflater = new JarInflater(RecordStore.ReadRecord(1, 2));
					// File names are built from the id; for example, id 3 uses img3.inf and
					// seb3.inf.
					resEvents_[id] = new ResourceManager("img" + id + ".inf", "seb" + id + ".inf", null, null, null, null, null);
					resEvents_[id].Load(inflater, 3);
				}
				finally {
					if (inflater != null) {
						inflater.Close();
					}
					inflater = null;
				}
			}
			// Resetting the counters restarts the picture's animation from its first frame.
			frame_ = 0;
			frame2_ = 0;
			eventAnim_ = null;
			// 0, 1 はタイトルの文字を 1 文字ずつ跳ねさせる
			if ((id == 0 || id == 1) && resEvents_[id].seb.Length > 1) {
				// One offset per frame of sprite 1. For 5 frames this gives {0, -4, -8, -12, -16}.
				eventAnim_ = new int[resEvents_[id].seb[1].GetMaxFrame()];
				for (int i = 0; i < eventAnim_.Length; i++) {
					eventAnim_[i] = -i * 4;
				}
			}
		}

		//--- スクロール ---------------------------------------------------------
		// 上下キーで select_ を動かし、見える範囲に scrollValue_ を合わせる
		public void ScrollControl(int num, int visible)
		{
			// An empty list resets both cursor and scroll and ignores the keys.
			if (num <= 0) {
				select_ = 0;
				scrollValue_ = 0;
				return;
			}
			if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) {
				// Wraps like FrameMenu. Example: with num 10, down from 9 goes to 0.
				select_ = (select_ - 1 + num) % num;
			}
			else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) {
				select_ = (select_ + 1) % num;
			}
			ScrollUpdate(num, visible);
		}

		public void ScrollUpdate(int num, int visible)
		{
			if (num <= 0) {
				select_ = 0;
				scrollValue_ = 0;
				return;
			}
			// ScrollUpdate is kept separate so that code which sets select_ by touch can move the
			// view without key handling. Example: num 10, visible 6, select 7, scroll 0; since 7
			// >= 0 + 6, scroll becomes 7 - 6 + 1 = 2, showing rows 2..7.
			select_ = AppData.Clamp(select_, 0, num - 1);
			if (select_ < scrollValue_) {
				scrollValue_ = select_;
			}
			if (select_ >= scrollValue_ + visible) {
				scrollValue_ = select_ - visible + 1;
			}
			// The upper bound is num - visible, floored at 0, so a list shorter than the window
			// always scrolls to 0.
			scrollValue_ = AppData.Clamp(scrollValue_, 0, AppData.ClampMin(num - visible, 0));
		}

		// ウィンドウ右端のスクロールバー。タップした位置の行を touchBase | 行 で返す
		public void DrawScroll(Graphics g, int[] window, int num, int visible, int offset, int touchBase)
		{
			// No bar is drawn when every row fits.
			if (num <= visible) {
				return;
			}
			int x = window[WNDRET_BOX_RIGHT] - 6 + offset;
			int top = window[WNDRET_BOX_TOP] + 3;
			int h = window[WNDRET_BOX_BOTTOM] - window[WNDRET_BOX_TOP] - 6;
			// The bar is proportional to the visible share, at least 6 pixels. Example: h 90,
			// visible 6, num 20 gives 90 × 6 / 20 = 27.
			int barH = AppData.ClampMin(h * visible / num, 6);
			// Continuing the example: scroll 7 of a maximum 14 gives top + (90 - 27) × 7 / 14 =
			// top + 31.
			int barY = top + (h - barH) * AppData.Clamp(scrollValue_, 0, num - visible) / AppData.ClampMin(num - visible, 1);
			g.SetColor(Graphics.GetColorOfRGB(230, 226, 212));
			g.FillRect(x, top, 3, h);
			g.SetColor(Graphics.GetColorOfRGB(130, 100, 200));
			g.FillRect(x, barY, 3, barH);
			// The touch strip is 7 pixels wide around the 3-pixel bar, and num, visible and
			// touchBase are passed along with the area as its option.
			GameView.AddTouch(g, 12, x - 2, top, 7, h, touchBase, TouchOption.Create(new int[] { num, visible, touchBase }));
		}

		//--- タッチ値 -----------------------------------------------------------
		// このフレームのタップをキー入力とタッチ値にする (MyFormBase.Update から)
		protected override void UpdateTouch()
		{
			// -1 means no touch this frame.
			int id = view_.GetTouchId();
			if (id == -1) {
				return;
			}
			bool key = false;
			int[] extend = view_.GetTouchExtendValues();
			// Every extra value is fired as well, and key records whether any of them pressed a
			// key.
			for (int i = 0; i < extend.Length; i++) {
				key |= FireTouchValue(extend[i]);
			}
			int value = view_.GetTouchValue();
			int drag = view_.GetTouchDrag();
			if (drag >= 0) {
				// While dragging, the drag amount becomes the value. The mask keeps only the key
				// bits and clears the sign bit.
				SetTouchValue(value & 0x7FFF0000, drag);
			}
			else {
				key |= FireTouchValue(value);
			}
			// ボタン・コマンド・マスは押しただけで決定
			if (!key && (id == 2 || id == 3 || id == 28)) {
				// The Enter press is skipped when a key was already pressed, so one tap never
				// sends two keys.
				canvas_.PressKey(Canvas.KEY_ENTER);
			}
		}

		// 小さい値はキー、0x10000|k もキー k、それより上はタッチ値。キーを押したら true
		private bool FireTouchValue(int v)
		{
			// Values from 1 to 0xFFFF are key codes. 0 and negative values do nothing here.
			if (v > 0 && v < 0x10000) {
				canvas_.PressKey(v);
				return true;
			}
			// A high half of exactly 1 means the low half is a key code. For example, 0x10000 | k
			// presses k.
			if ((v >> 16) == 1) {
				canvas_.PressKey(v & 0xFFFF);
				return true;
			}
			if (v >= 0x20000) {
				// The short cast makes low halves from 0x8000 upward negative. For example,
				// Tv(TOUCHKEY_SELECT, 3) = 0x20003 gives select 3, and key | 0xFFFF gives -1.
				SetTouchValue(v & 0x7FFF0000, (short)(v & 0xFFFF));
			}
			return false;
		}

		public static int Tv(int key, int value)
		{
			// Only the low 16 bits of value survive, so -1 becomes 0xFFFF; FireTouchValue reads it
			// back as -1 through its short cast.
			return key | (value & 0xFFFF);
		}

		public int GetTouchValue(int key)
		{
			return GetTouchValue(key, 0);
		}

		public int GetTouchValue(int key, int def)
		{
			// The first three keys are views of fields and the config keys are views of save
			// slots. Any other key is looked up in touchValues_ and falls back to def when absent.
			if (key == TOUCHKEY_SELECT) {
				return select_;
			}
			if (key == TOUCHKEY_SCROLL) {
				return scrollValue_;
			}
			if (key == TOUCHKEY_SELECT2) {
				return select2_;
			}
			if (key == CONFIG_VALUES[CONFIG_BGM]) {
				return apdat_.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL];
			}
			if (key == CONFIG_VALUES[CONFIG_SE]) {
				return apdat_.sysSave_.ints[AppData.SYSSAVEI_SE_LEVEL];
			}
			if (key == CONFIG_VALUES[CONFIG_QUALITY]) {
				return apdat_.save_.ints[AppData.SAVEI_QUALITY];
			}
			if (key == CONFIG_VALUES[CONFIG_SPEED]) {
				return apdat_.save_.ints[AppData.SAVEI_GAME_SPEED];
			}
			if (key == CONFIG_VALUES[CONFIG_ORIENTATION]) {
				return apdat_.sysSave_.ints[AppData.SYSSAVEI_SCREEN_ORIENTATION];
			}
			int v;
			return touchValues_.TryGetValue(key, out v) ? v : def;
		}

		// タッチ (またはキー) で選ばれた値を反映する
		public void SetTouchValue(int key, int value)
		{
			if (key == TOUCHKEY_SELECT) {
				// 一覧の行は、選択中の行をもう一度タップすると決定
				int id = view_.GetTouchId();
				// The comparison has to come before the assignment below; after it, select_ would
				// always equal value.
				if ((id == 10 || id == 11) && select_ == value) {
					canvas_.PressKey(Canvas.KEY_ENTER);
				}
				select_ = value;
			}
			else if (key == TOUCHKEY_SCROLL) {
				scrollValue_ = value;
			}
			else if (key == TOUCHKEY_SELECT2) {
				select2_ = value;
			}
			else if (key == TOUCHKEY_CELL) {
				// value >> 8 goes to selects_[0] and value & 0xFF to selects_[1]; see
				// TOUCHKEY_CELL.
				if (selects_ != null) {
					selects_[0] = value >> 8;
					selects_[1] = value & 0xFF;
				}
			}
			else if (key == CONFIG_VALUES[CONFIG_BGM]) {
				// BGM and SE are clamped to 0..5, matching the six names in CONFIG_VALUE_NAMES.
				apdat_.sysSave_.ints[AppData.SYSSAVEI_BGM_LEVEL] = AppData.Clamp(value, 0, CONFIG_VALUE_MAX[CONFIG_BGM] - 1);
			}
			else if (key == CONFIG_VALUES[CONFIG_SE]) {
				apdat_.sysSave_.ints[AppData.SYSSAVEI_SE_LEVEL] = AppData.Clamp(value, 0, CONFIG_VALUE_MAX[CONFIG_SE] - 1);
			}
			else if (key == CONFIG_VALUES[CONFIG_QUALITY]) {
				apdat_.save_.ints[AppData.SAVEI_QUALITY] = AppData.Clamp(value, 0, 1);
			}
			else if (key == CONFIG_VALUES[CONFIG_SPEED]) {
				// 高速はゲームをクリアするまで選べない
				if (apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] != 0) {
					// Until that flag is set, a tap on speed is ignored and the saved speed stays
					// as it is.
					apdat_.save_.ints[AppData.SAVEI_GAME_SPEED] = AppData.Clamp(value, 0, 1);
				}
			}
			else if (key == CONFIG_VALUES[CONFIG_ORIENTATION]) {
				apdat_.sysSave_.ints[AppData.SYSSAVEI_SCREEN_ORIENTATION] = value;
			}
			else {
				// Unrecognised keys are stored as given; GetTouchValue returns them later.
				touchValues_[key] = value;
			}
		}
	}
}

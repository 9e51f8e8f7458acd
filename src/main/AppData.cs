/*
 * Gathers the whole application's shared vocabulary and state into one class. Hundreds of integer
 * constants serve as array indices, resource and save ids, bit flags, event ids, time units and
 * window sizes. Public and private fields hold the forms, resource managers, save properties,
 * loaded data tables, editing and exploration state, and scratch buffers. Most id groups end with
 * an _END constant one past their highest named id, which callers can use as an array length or
 * loop bound; SAVEI_END is the exception at 90. Apart from alphaRectPossible_, which starts true,
 * every field starts at its type's default of null, zero or false.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.util;
using surface;
using form;
using data;
using game;

namespace main
{
	public partial class AppData {
		// 登录等待
		public const int REGIST_WAIT = 30;
		// フォームＩＤ
		public const int FORMID_BOOT = 0;						// ブート
		/// <summary>
		/// Form ids run from 0 (boot) to 6 (print) with no gaps, so an array indexed by form id
		/// needs seven entries. Only three of the forms get their own field further down: boot,
		/// title and game.
		/// </summary>
		public const int FORMID_TITLE = 1;					// タイトル
		public const int FORMID_GAME = 2;					// ゲーム
		public const int FORMID_RANK = 3;					// ランキング
		public const int FORMID_SUB = 4;						// サブメニュー
		public const int FORMID_DEBUG = 5;					// デバッグメニュー
		public const int FORMID_PRINT = 6;					// 印刷メニュー
		// リソースファイルＩＤ
		public const int RES_XLS = 0;						// ＸＬＳ
		/// <summary>
		/// Resource file ids run from 0 to 17 with no gaps and mark which kind of asset a file
		/// holds. Their order differs from the RSRES_ ids further down, so a RES_ value cannot be
		/// used directly as an RSRES_ value.
		/// </summary>
		public const int RES_COM = 1;						// 汎用
		public const int RES_EVENT = 2;						// イベント
		public const int RES_SOUND = 3;						// 効果音
		public const int RES_RESIDENT = 4;					// やじうま人物
		public const int RES_SPOT = 5;						// スポット
		public const int RES_AWARD = 6;						// 表彰式
		public const int RES_BODY = 7;						// 体
		public const int RES_HEAD = 8;						// 頭
		public const int RES_GAME = 9;						// ゲーム
		public const int RES_FLOOR = 10;						// 光彩基礎
		public const int RES_MAP = 11;						// マップ
		public const int RES_CHIP = 12;						// チップ
		public const int RES_SCENE = 13;						// 光彩背景（ゲーム）
		public const int RES_FLOORBG = 14;					// 光彩背景（基礎）
		public const int RES_BOOK = 15;						// 本画像
		public const int RES_EXPLORE = 16;					// 取材
		public const int RES_TITLE = 17;						// タイトル
		/// <summary>
		/// RES_END is one past RES_TITLE (17), so it equals the number of resource file kinds, 18,
		/// and fits as an array length or loop bound. A new resource kind needs an id below it, and
		/// RES_END must then rise by one.
		/// </summary>
		public const int RES_END = 18;
		// セーブファイルＩＤ
		public const int RS_SYSTEM = 0;						// システム系
		/// <summary>
		/// The two save-file groups: 0 for system-level data and 1 for resource data. The RSSYS_
		/// ids below number entries in the system group, and the RSRES_ ids number entries in the
		/// resource group.
		/// </summary>
		public const int RS_RESOURCE = 1;					// リソース系
		// シーブファイルⅠＤ（システム）
		public const int RSSYS_SYSSAVE = 0;
		/// <summary>
		/// Slot 0 is the system save, slots 1 and 2 are manual saves, and slots 3 and 4 are
		/// automatic saves. The per-slot summaries in the system record use the same order (save 1,
		/// save 2, auto 1, auto 2), so a slot's date index is SYSSAVEI_SAVE1_DATE plus the slot
		/// number minus 1. For example, RSSYS_AUTO1 (3) gives 6 + 3 - 1 = 8, which is
		/// SYSSAVEI_AUTO1_DATE.
		/// </summary>
		public const int RSSYS_SAVE1 = 1;
		public const int RSSYS_SAVE2 = 2;
		public const int RSSYS_AUTO1 = 3;
		public const int RSSYS_AUTO2 = 4;
		// セーブファイルＩＤ（リソース）
		public const int RSRES_XLS = 0;						// ＸＬＳ
		/// <summary>
		/// This mapping is not a fixed offset from the RES_ ids. XLS, COM, EVENT and SOUND share
		/// the values 0 to 3, and TITLE is 17 in both groups. SPOT through EXPLORE sit one lower
		/// here (RES_SPOT 5 becomes RSRES_SPOT 4), and RESIDENT moves from 4 to 16. Any conversion
		/// between the two groups has to be done name by name.
		/// </summary>
		public const int RSRES_COM = 1;						// 汎用
		public const int RSRES_EVENT = 2;					// イベント
		public const int RSRES_SOUND = 3;					// 効果音
		public const int RSRES_SPOT = 4;						// スポット
		public const int RSRES_AWARD = 5;					// 表彰式
		public const int RSRES_BODY = 6;						// 体
		public const int RSRES_HEAD = 7;						// 頭
		public const int RSRES_GAME = 8;						// ゲーム
		public const int RSRES_FLOOR = 9;					// 光彩基礎
		public const int RSRES_MAP = 10;						// マップ
		public const int RSRES_CHIP = 11;					// チップ
		public const int RSRES_SCENE = 12;					// 光彩背景（ゲーム）
		public const int RSRES_FLOORBG = 13;					// 光彩背景（基礎）
		public const int RSRES_BOOK = 14;					// 本画像
		public const int RSRES_EXPLORE = 15;					// 取材
		public const int RSRES_RESIDENT = 16;				// やじうま人物
		public const int RSRES_TITLE = 17;					// タイトル
		// ＵＩ系コマンド
		public const int RESCOM_BARW = 0;
		/// <summary>
		/// Common-resource image ids are sparse. No constant here names 22, 24, 26, 30, 31, 45, or
		/// 74 to 76, and the highest name is RESCOM_BUTTONEFFECT at 103. The highest value
		/// therefore does not equal the number of named images, and a loop over 0 to 103 visits ids
		/// that have no name here.
		/// </summary>
		public const int RESCOM_BEST = 1;
		public const int RESCOM_FINGER_D = 2;
		public const int RESCOM_FINGER_L = 3;
		public const int RESCOM_FINGER_R = 4;
		public const int RESCOM_FOCUS = 5;
		public const int RESCOM_FUKIDASHI_BASE = 6;
		public const int RESCOM_FUKIDASHI = 7;
		public const int RESCOM_FUKIBOX = 8;
		public const int RESCOM_FULL = 9;
		public const int RESCOM_GAUGE = 10;
		public const int RESCOM_GET = 11;
		public const int RESCOM_FUKITAIL = 12;
		public const int RESCOM_ICON = 13;
		public const int RESCOM_LEVEL = 14;
		public const int RESCOM_LEVELUP = 15;
		public const int RESCOM_MAX = 16;
		public const int RESCOM_MENU = 17;
		public const int RESCOM_MINI_ARW = 18;
		public const int RESCOM_NEW = 19;
		public const int RESCOM_NEWS = 20;
		public const int RESCOM_NOTICE = 21;
		/// <summary>
		/// The number inside a RESCOM_NUM name is not the id value. NUM3 is 23, NUM7 is 53 and NUM2
		/// is 94, and the numbered names are not in value order. Look these ids up by name, never
		/// by arithmetic on the suffix.
		/// </summary>
		public const int RESCOM_NUM3 = 23;
		public const int RESCOM_NUM5 = 25;
		public const int RESCOM_NUM6 = 27;
		public const int RESCOM_NUM8 = 28;
		public const int RESCOM_NUM9 = 29;
		public const int RESCOM_NUM12 = 32;
		public const int RESCOM_NUM15 = 33;
		public const int RESCOM_NUM17 = 34;
		public const int RESCOM_NUM18 = 35;
		public const int RESCOM_NUM19 = 36;
		public const int RESCOM_NUM22 = 37;
		public const int RESCOM_NUM24 = 38;
		public const int RESCOM_NUM30 = 39;
		public const int RESCOM_PUSH = 40;
		public const int RESCOM_SAVELOAD = 41;
		public const int RESCOM_SCROLL_ARROW = 42;
		public const int RESCOM_SCROLL_UI = 43;
		public const int RESCOM_TITLEBAR = 44;
		public const int RESCOM_RANK_ARW = 46;
		public const int RESCOM_EFFECT_BOMB = 47;
		public const int RESCOM_CHECK = 48;
		public const int RESCOM_SIDE_FUKIDASHI = 49;
		public const int RESCOM_PROOF = 50;
		public const int RESCOM_PARAM_UP_DOWN = 51;
		public const int RESCOM_SOLVED = 52;
		public const int RESCOM_NUM7 = 53;
		/// <summary>
		/// The culture icon (54) and the tax icon (95) are far apart, so icon variants cannot be
		/// reached by stepping from RESCOM_ICON (13).
		/// </summary>
		public const int RESCOM_ICON_CULTURE = 54;			// 教養
		public const int RESCOM_NUM_BLACK = 55;
		public const int RESCOM_NUM_RED = 56;
		public const int RESCOM_NUM_BOLD = 57;
		public const int RESCOM_PROOF_STR = 58;
		public const int RESCOM_SMOKE = 59;
		public const int RESCOM_WNDTEX = 60;					// ウィンドウ装飾
		public const int RESCOM_WNDBOX = 61;
		public const int RESCOM_NOTERING = 62;
		public const int RESCOM_MAN = 63;
		public const int RESCOM_NUM13 = 64;
		public const int RESCOM_NUM13S = 65;
		public const int RESCOM_NUM14 = 66;
		public const int RESCOM_NUM14S = 67;
		public const int RESCOM_STAR = 68;
		public const int RESCOM_GAUGE_LIGHT = 69;
		public const int RESCOM_FIREWORKS = 70;
		public const int RESCOM_NUM25 = 71;
		public const int RESCOM_RANK = 72;
		public const int RESCOM_UP_DOWN = 73;
		public const int RESCOM_RANKING = 77;
		public const int RESCOM_JOIN = 78;
		public const int RESCOM_DATA = 79;
		public const int RESCOM_DATA_BG = 80;
		public const int RESCOM_BAR = 81;
		public const int RESCOM_MONEY = 82;
		/// <summary>
		/// The two shuttle-case images are 83 and 91, not adjacent, so the shadowed variant cannot
		/// be found by adding 1 to RESCOM_CASKET0.
		/// </summary>
		public const int RESCOM_CASKET0 = 83;				// シャトルケース0
		public const int RESCOM_FINGER_CATCH = 84;
		public const int RESCOM_NUM20 = 85;
		public const int RESCOM_ITEM = 86;
		public const int RESCOM_STATUS_CHANGE_ARROW = 87;
		public const int RESCOM_POWER_STR = 88;
		public const int RESCOM_POWER_GAUGE = 89;
		public const int RESCOM_POWUP_EFFECT = 90;
		public const int RESCOM_CASKET1 = 91;				// シャトルケース1（影付き）
		public const int RESCOM_ADVERTISE_STR = 92;
		public const int RESCOM_ADVERTISE_BOX = 93;
		public const int RESCOM_NUM2 = 94;
		public const int RESCOM_ICON_TAX = 95;				// 財政
		public const int RESCOM_KIRAN = 96;
		public const int RESCOM_SURPRISE = 97;
		public const int RESCOM_GENDER = 98;
		public const int RESCOM_BOOK_SMALL = 99;
		public const int RESCOM_FEATURE_STR = 100;
		public const int RESCOM_SERIAL_STR = 101;
		public const int RESCOM_PARAM_STR = 102;
		public const int RESCOM_BUTTONEFFECT = 103;			// 選択エフェクト
		// マウスカーソルモード
		public const int CURSOR_NORMAL = 0;					// 通常
		/// <summary>
		/// The two cursor modes are 0 for the normal cursor and 1 for the refusal cursor. Any other
		/// value has no name here.
		/// </summary>
		public const int CURSOR_NO = 1;						// ダメ絶対
		// タイトル画面リソースＩＤ
		public const int RESTITLE_BG_LONG = 0;				// タイトル背景（長）
		/// <summary>
		/// Title-screen resource ids run from 0 to 7 with no gaps. The four backgrounds come first
		/// (long, middle 1, middle 2, short), followed by the logo, door, menu and balloon images.
		/// </summary>
		public const int RESTITLE_BG_MIDDLE1 = 1;			// タイトル背景（中１）
		public const int RESTITLE_BG_MIDDLE2 = 2;			// タイトル背景（中２）
		public const int RESTITLE_BG_SHORT = 3;				// タイトル背景（短）
		public const int RESTITLE_LOGO = 4;					// タイトルロゴ
		public const int RESTITLE_DOOR = 5;					// ドア
		public const int RESTITLE_MENU = 6;					// タイトルメニュー
		public const int RESTITLE_BALOON = 7;				// 吹き出し
		// 体型（＝計１２枚）
		public const int RESBODY_HEAD = 0;
		/// <summary>
		/// Body pose ids run from 0 to 34 with no gaps. Four-direction groups are ordered up,
		/// right, down, left: STAND is 2 to 5, WALK 6 to 9, CARRY_STAND 16 to 19 and CARRY_WALK 20
		/// to 23. An offset from a group's _U entry therefore means the same direction in each of
		/// these groups; for example, RESBODY_WALK_U + 2 = 8 = RESBODY_WALK_D.
		/// </summary>
		public const int RESBODY_BUSTUP = 1;
		public const int RESBODY_STAND_U = 2;
		public const int RESBODY_STAND_R = 3;
		public const int RESBODY_STAND_D = 4;
		public const int RESBODY_STAND_L = 5;
		public const int RESBODY_WALK_U = 6;
		public const int RESBODY_WALK_R = 7;
		public const int RESBODY_WALK_D = 8;
		public const int RESBODY_WALK_L = 9;
		/// <summary>
		/// The sit group breaks the four-direction pattern. Its fourth entry, SIT_UNDER (13), takes
		/// the place a left-facing pose has in the other groups. PHOTO and FLASH have only down and
		/// right entries, so offsets of 2 or 3 from them land on unrelated poses.
		/// </summary>
		public const int RESBODY_SIT_U = 10;
		public const int RESBODY_SIT_R = 11;
		public const int RESBODY_SIT_D = 12;
		public const int RESBODY_SIT_UNDER = 13;
		public const int RESBODY_PHOTO_D = 14;
		public const int RESBODY_PHOTO_R = 15;
		public const int RESBODY_CARRY_STAND_U = 16;
		public const int RESBODY_CARRY_STAND_R = 17;
		public const int RESBODY_CARRY_STAND_D = 18;
		public const int RESBODY_CARRY_STAND_L = 19;
		public const int RESBODY_CARRY_WALK_U = 20;
		public const int RESBODY_CARRY_WALK_R = 21;
		public const int RESBODY_CARRY_WALK_D = 22;
		public const int RESBODY_CARRY_WALK_L = 23;
		public const int RESBODY_FRONT = 24;
		public const int RESBODY_HAPPY = 25;
		public const int RESBODY_BICYCLE_L = 26;
		public const int RESBODY_BICYCLE_R = 27;
		public const int RESBODY_RUN_R = 28;
		public const int RESBODY_RUN_L = 29;
		public const int RESBODY_JUMP = 30;
		public const int RESBODY_SAD = 31;
		public const int RESBODY_SHOCK = 32;
		public const int RESBODY_FLASH_D = 33;
		public const int RESBODY_FLASH_R = 34;
		// 体の型セットＩＤ
		public const int BODYSET_STAND = 0;
		/// <summary>
		/// Body pose set ids run from 0 to 6 with no gaps: stand, walk, sit, photo, flash,
		/// carry-stand and carry-walk. A set id is a separate number from the RESBODY_ pose ids
		/// above; BODYSET_SIT is 2 while RESBODY_SIT_U is 10.
		/// </summary>
		public const int BODYSET_WALK = 1;
		public const int BODYSET_SIT = 2;
		public const int BODYSET_PHOTO = 3;
		public const int BODYSET_FLASH = 4;
		public const int BODYSET_CARRY_STAND = 5;
		public const int BODYSET_CARRY_WALK = 6;
		// 体型情報
		public const int BODYPARAM_FIX = 0;
		/// <summary>
		/// Body parameter positions run from 0 to 5 with no gaps, so storage indexed by them needs
		/// six entries. No _END constant is declared for this group.
		/// </summary>
		public const int BODYPARAM_SPEED = 1;
		public const int BODYPARAM_SET = 2;
		public const int BODYPARAM_HEIGHT = 3;
		public const int BODYPARAM_BODY = 4;
		public const int BODYPARAM_UNDER = 5;
		// 座っている体型
		public const int SIT_NORMAL = 0;
		/// <summary>
		/// Sitting pose ids run from 0 to 19 with no gaps. The writing, operating and P-writing
		/// variants come in numbered runs of three (1 to 3, 6 to 8, 13 to 15), so the first entry
		/// of a run plus 0, 1 or 2 picks a frame. For example, SIT_OPERATE1 + 2 = 8 = SIT_OPERATE3.
		/// </summary>
		public const int SIT_WRITE1 = 1;
		public const int SIT_WRITE2 = 2;
		public const int SIT_WRITE3 = 3;
		public const int SIT_YAWN = 4;
		public const int SIT_HAPPY = 5;
		public const int SIT_OPERATE1 = 6;
		public const int SIT_OPERATE2 = 7;
		public const int SIT_OPERATE3 = 8;
		public const int SIT_TAKE_PAPER = 9;
		public const int SIT_RAISE = 10;
		public const int SIT_CALL1 = 11;
		public const int SIT_CALL2 = 12;
		public const int SIT_PWRITE1 = 13;
		public const int SIT_PWRITE2 = 14;
		public const int SIT_PWRITE3 = 15;
		public const int SIT_NORMAL_R = 16;
		public const int SIT_NORMAL_L = 17;
		public const int SIT_OPERATE_R = 18;
		public const int SIT_OPERATE_L = 19;
		// やじうま人物リソースＩＤ
		public const int RESRESIDENT_TALK = 0;				// やじうま人物頭（喋り）
		/// <summary>
		/// Resident image ids are 0 for the talking head, 1 for the bust-up and 2 for the
		/// right-facing talking head.
		/// </summary>
		public const int RESRESIDENT_BUSTUP = 1;				// やじうま人物バストアップ
		public const int RESRESIDENT_TALK_R = 2;				// やじうま人物頭（喋り右）
		// ゲーム画面リソースＩＤ
		public const int RESGAME_CALENDER = 0;				// ゲーム画面共通カレンダー
		/// <summary>
		/// Game-screen resource ids are sparse. No constant here names 19, 37, 40, 41 or 43, so do
		/// not size or loop over this group by its highest value (66). RESGAME_FISH (42) and
		/// RESGAME_KUMAX (44) are distinct ids even though their trailing comments read the same.
		/// </summary>
		public const int RESGAME_TOP_BAR = 1;				// トップバー
		public const int RESGAME_MENUPRGBAR = 2;				// メニュー進捗
		public const int RESGAME_SEASON = 3;					// 季節
		public const int RESGAME_PC = 4;						// Ｐｃ
		public const int RESGAME_PC_SCREEN = 5;				// Ｐｃスクリーン
		public const int RESGAME_INTERFACE = 6;				// インターフェイス
		public const int RESGAME_CURSOR = 7;					// カーソル
		public const int RESGAME_PAPER = 8;					// 紙
		public const int RESGAME_SERIAL_BG = 9;				// 連載背景
		public const int RESGAME_TRAIN_BG = 10;				// 取材旅行背景
		public const int RESGAME_WATCH = 11;					// 時計
		public const int RESGAME_TOWN = 12;					// 区ｉｎｆｏ
		public const int RESGAME_ITEM_USE_SUCCESS = 13;		// 効果演出用ミニ本
		/// <summary>
		/// The address-book image is split into an upper part (14) and a lower part (15). The proof
		/// display follows the same upper/lower pairing at 35 and 36.
		/// </summary>
		public const int RESGAME_ADDRESS_U = 14;				// 住所録
		public const int RESGAME_ADDRESS_D = 15;				// 住所録
		public const int RESGAME_PHONE = 16;					// 受話器
		public const int RESGAME_CONFETTI = 17;				// 紙吹雪
		public const int RESGAME_CARDBOARD = 18;				// 未完成ダンボール
		public const int RESGAME_MAKE_BG = 20;				// 制作背景
		public const int RESGAME_TEAM = 21;					// チーム編成
		public const int RESGAME_ESTIMATE = 22;				// 見積キャンセル
		public const int RESGAME_SHADOW = 23;				// トップランキングバーの影
		public const int RESGAME_MONITOR = 24;				// 企画用モニター
		public const int RESGAME_FIRE = 25;					// 火災
		public const int RESGAME_TROPHY = 26;				// トロフィー
		public const int RESGAME_CONSTRUCTION = 27;			// 工事
		public const int RESGAME_CARPENTER = 28;				// 大工
		public const int RESGAME_TOWNWND_CORNER = 29;		// ウィンドウ装飾（角）
		public const int RESGAME_TOWNWND_TEX = 30;			// ウィンドウ装飾（テクスチャ）
		public const int RESGAME_TOWNWND_CAP = 31;			// ウィンドウ装飾（キャプション）
		public const int RESGAME_TOWNWND_BAR = 32;			// ウィンドウ装飾（上下バー）
		public const int RESGAME_BANK_BAR = 33;				// 預金・負債バー
		public const int RESGAME_BANK_BG = 34;				// 預金・負債背景
		public const int RESGAME_PROOF_U = 35;				// 校正中表示
		public const int RESGAME_PROOF_D = 36;				// 校正中モザイク
		public const int RESGAME_EVICTION_BG = 38;			// 人事コマンド選択背景
		public const int RESGAME_ATTRACT_BG = 39;			// 吸収合併コマンド選択背景
		public const int RESGAME_FISH = 42;					// 金魚
		public const int RESGAME_KUMAX = 44;					// 金魚
		public const int RESGAME_PRINT_BG = 45;				// 印刷背景と時計
		public const int RESGAME_PRINT = 46;					// 本印刷
		/// <summary>
		/// The desk layout backgrounds are eight consecutive ids, 47 to 54. RESGAME_DESK_LAY00 + n
		/// selects layout n for n from 0 to 7; for example, 47 + 5 = 52 = RESGAME_DESK_LAY05. An n
		/// of 8 would reach RESGAME_CHARGE_NAME (55) instead.
		/// </summary>
		public const int RESGAME_DESK_LAY00 = 47;			// デスク別背景
		public const int RESGAME_DESK_LAY01 = 48;
		public const int RESGAME_DESK_LAY02 = 49;
		public const int RESGAME_DESK_LAY03 = 50;
		public const int RESGAME_DESK_LAY04 = 51;
		public const int RESGAME_DESK_LAY05 = 52;
		public const int RESGAME_DESK_LAY06 = 53;
		public const int RESGAME_DESK_LAY07 = 54;
		public const int RESGAME_CHARGE_NAME = 55;			// 担当ウィンドウ名前表示
		public const int RESGAME_CHARGE_BG = 56;				// 担当ウィンドウ背景
		public const int RESGAME_TOPBAR_TOWN = 57;			// トップバーの都市情報
		public const int RESGAME_TENDENCY_GRID = 58;			// 方針変更のグリッド
		public const int RESGAME_TENDENCY_MARKER = 59;		// 方針変更の現在地
		public const int RESGAME_PROJECT_EXECUTE = 60;		// 区下請け企画実行アイコン
		public const int RESGAME_PROJECT_LEVEL = 61;			// 企画ランクアップイメージ
		public const int RESGAME_CONSTRUCTOR1 = 62;			// 建築家１
		public const int RESGAME_CONSTRUCTOR2 = 63;			// 建築家２
		public const int RESGAME_METER_SMALL = 64;			// 小メーター
		public const int RESGAME_SHOP_BOX = 65;				// お店箱
		public const int RESGAME_PROJECT_BOX = 66;			// 企画箱
		// 表彰式リソースＩＤ
		public const int RESAWARD_BG = 0;					// 表彰式-背景
		/// <summary>
		/// Award-ceremony resource ids run from 0 to 13 with no gaps. The three judge images are
		/// consecutive (4, 5, 6), so RESAWARD_JUDGE00 + n picks judge n for n from 0 to 2.
		/// </summary>
		public const int RESAWARD_AUDIENCE = 1;				// 表彰式-観客
		public const int RESAWARD_TALK = 2;					// 表彰式-報道人
		public const int RESAWARD_JUDGE_DESK = 3;			// 表彰式-審査員
		public const int RESAWARD_JUDGE00 = 4;				// 表彰式-審査員 0
		public const int RESAWARD_JUDGE01 = 5;				// 表彰式-審査員 1
		public const int RESAWARD_JUDGE02 = 6;				// 表彰式-審査員 2
		public const int RESAWARD_MASTER = 7;				// 表彰式-司会者（KAIROランド）
		public const int RESAWARD_MASTER_DESK = 8;			// 表彰式-司会者（KAIROランド）
		public const int RESAWARD_SCREEN = 9;				// 表彰式-スクリーン
		public const int RESAWARD_SEAT = 10;					// 表彰式-座席
		public const int RESAWARD_SPOTLIGHT = 11;			// 表彰式-スポットライト
		public const int RESAWARD_WINDOW = 12;				// 表彰式-窓
		public const int RESAWARD_MASTER_TALK = 13;			// 表彰式-司会者（汎用）
		// スポットリソースＩＤ
		public const int RESSPOT_LAND = 0;
		/// <summary>
		/// Spot resource ids run from 0 to 3: land, bar, spot and cursor.
		/// </summary>
		public const int RESSPOT_BAR = 1;
		public const int RESSPOT_SPOT = 2;
		public const int RESSPOT_CURSOR = 3;
		// 光彩基礎リソースＩＤ
		public const int RESFLOOR_FLOOR = 0;
		// 光彩背景（基礎）リソースＩＤ
		public const int RESFLOORBG_BG = 0;
		// 光彩背景（ゲーム）リソースＩＤ
		public const int RESSCENE_BG = 0;
		// 本動画リソースＩＤ
		public const int RESBOOK_BG = 0;
		/// <summary>
		/// Book resource ids are 0 for the background, 1 for the book and 2 for the spot.
		/// Single-image groups above use only id 0.
		/// </summary>
		public const int RESBOOK_BOOK = 1;
		public const int RESBOOK_SPOT = 2;
		// 取材リソースＩＤ
		public const int RESEXPLORE_BG = 0;					// 取材背景（光彩）
		/// <summary>
		/// Exploration resource ids are sparse. Only 0 to 3, 10 to 16, 19 and 30 to 33 are named,
		/// so the gaps must not be filled by guessing. Every trailing comment in this group carries
		/// the same text, so each id's meaning comes from its name.
		/// </summary>
		public const int RESEXPLORE_ROAD = 1;				// 取材背景（光彩）
		public const int RESEXPLORE_METER = 2;				// 取材背景（光彩）
		public const int RESEXPLORE_EXPLORER = 3;			// 取材背景（光彩）
		public const int RESEXPLORE_MOLE = 10;				// 取材背景（光彩）
		public const int RESEXPLORE_FLAG = 11;				// 取材背景（光彩）
		public const int RESEXPLORE_MYSTERY = 12;			// 取材背景（光彩）
		public const int RESEXPLORE_EFF_DAMAGE = 13;			// 取材背景（光彩）
		public const int RESEXPLORE_EFF_EXPLOSION = 14;		// 取材背景（光彩）
		public const int RESEXPLORE_EFF_DORON = 15;			// 取材背景（光彩）
		public const int RESEXPLORE_STAGE_BOARD = 16;		// 取材背景（光彩）
		public const int RESEXPLORE_MYSTERY_SHADOW = 19;		// 取材背景（光彩）
		/// <summary>
		/// The four wall images are consecutive, 30 to 33. RESEXPLORE_WALL00 + n selects wall n for
		/// n from 0 to 3; for example, 30 + 2 = 32 = RESEXPLORE_WALL02.
		/// </summary>
		public const int RESEXPLORE_WALL00 = 30;				// 取材背景（光彩）
		public const int RESEXPLORE_WALL01 = 31;				// 取材背景（光彩）
		public const int RESEXPLORE_WALL02 = 32;				// 取材背景（光彩）
		public const int RESEXPLORE_WALL03 = 33;				// 取材背景（光彩）
		// 音リソースＩＤ
		public const int RESSOUND_TITLE_MAE = 0;				// タイトル
		/// <summary>
		/// Sound ids run from 0 to 26 with no gaps. The title, award and main tracks form adjacent
		/// runs, the SE entries follow from 10, and RESSOUND_END (27) closes the group.
		/// </summary>
		public const int RESSOUND_TITLE_USHIRO = 1;
		public const int RESSOUND_AWARD_MAE = 2;				// 表彰式
		public const int RESSOUND_AWARD_USHIRO = 3;
		public const int RESSOUND_MEETING = 4;				// 会議
		public const int RESSOUND_MAIN1 = 5;					// 光彩
		public const int RESSOUND_MAIN2 = 6;
		public const int RESSOUND_MAIN3 = 7;
		public const int RESSOUND_HAPPY = 8;					// エンディング
		public const int RESSOUND_SAD = 9;
		public const int RESSOUND_SE01 = 10;					// ＳＥ
		public const int RESSOUND_SE02 = 11;
		public const int RESSOUND_ZAWAZAWA = 12;				// 通常通信
		public const int RESSOUND_SETUP = 13;				// 採用スタッフ
		public const int RESSOUND_DESTRUCT = 14;				// ペットボトル
		public const int RESSOUND_DOOR = 15;					// 脱出
		public const int RESSOUND_NYUKIN = 16;				// 入金
		public const int RESSOUND_SHUKKIN = 17;				// 出金
		public const int RESSOUND_CONSTRUCTION = 18;			// 工具箱
		public const int RESSOUND_WORK = 19;					// 作業
		public const int RESSOUND_DRUMROLL = 20;				// ドラムロール
		public const int RESSOUND_JAJAN = 21;					// ジャジャン
		public const int RESSOUND_SMOKE = 22;					// 風花
		public const int RESSOUND_DAMAGE = 23;				// ひび割れ
		public const int RESSOUND_SE03 = 24;					// ＳＥ追加
		public const int RESSOUND_SLIDE = 25;				// スライダー
		public const int RESSOUND_HORAGAI = 26;				// ゼリーホラガイ
		/// <summary>
		/// RESSOUND_END is one past RESSOUND_HORAGAI (26), so it equals the number of sounds, 27,
		/// and fits as an array length or loop bound. A new sound id belongs before it, and
		/// RESSOUND_END must then rise by one.
		/// </summary>
		public const int RESSOUND_END = 27;

		// ソフトキーラベル
		public const int SOFT_NONE = 0;
		/// <summary>
		/// Soft-key label ids run from 0 to 38 with no gaps. SOFT_NONE (0) stands for no label, so
		/// real labels start at 1. No _END constant is declared for this group.
		/// </summary>
		public const int SOFT_KETTEI = 1;
		public const int SOFT_SYURYOU = 2;
		public const int SOFT_MODORU = 3;
		public const int SOFT_HAI = 4;
		public const int SOFT_IIE = 5;
		public const int SOFT_KAKUNIN = 6;
		public const int SOFT_SAVE = 7;
		public const int SOFT_MENU = 8;
		public const int SOFT_MY = 9;
		public const int SOFT_HIGH_RANK = 10;
		public const int SOFT_SITE = 11;
		public const int SOFT_HOSOKU = 12;
		public const int SOFT_KAIZYO = 13;
		public const int SOFT_SYOUSAI = 14;
		public const int SOFT_HAZUSU = 15;
		public const int SOFT_KAIMEI = 16;
		public const int SOFT_CIRCUIT = 17;
		public const int SOFT_RETIRE = 18;
		public const int SOFT_SKIP = 19;
		public const int SOFT_AURA = 20;
		public const int SOFT_ROTATE = 21;
		public const int SOFT_KIRIKAE = 22;
		public const int SOFT_RACE = 23;
		public const int SOFT_SAKUSEN = 24;
		public const int SOFT_STOP = 25;
		public const int SOFT_SORT = 26;
		public const int SOFT_DIAGNOSIS = 27;
		public const int SOFT_BOTSU = 28;
		public const int SOFT_KANRYOU = 29;
		public const int SOFT_ADJUST = 30;
		public const int SOFT_BANK = 31;
		public const int SOFT_ZISYA = 32;
		public const int SOFT_REVISION = 33;
		public const int SOFT_THROUGH = 34;
		public const int SOFT_SUBSCR = 35;
		public const int SOFT_NEXT = 36;
		public const int SOFT_LIST = 37;
		public const int SOFT_AITE = 38;

		// システム記録文字列ＩＤ
		public const int SYSSAVEP_END = 0;

		// システム記録整数ＩＤ
		public const int SYSSAVEI_VER = 0;					// バージョン
		/// <summary>
		/// Integer slots in the system record run from 0 to 15 with no gaps, and SYSSAVEI_END (16)
		/// is their count. The four slot dates at 6 to 9 follow the RSSYS_ slot order, shifted by
		/// 5.
		/// </summary>
		public const int SYSSAVEI_FLAG = 1;					// フラグ
		public const int SYSSAVEI_DLCNT = 2;					// DL回数
		public const int SYSSAVEI_BGM_LEVEL = 3;				// BGM送出レベル
		public const int SYSSAVEI_SE_LEVEL = 4;				// SE送出レベル
		public const int SYSSAVEI_REGIST_WAIT = 5;			// 登録ウェイト
		public const int SYSSAVEI_SAVE1_DATE = 6;			// セーブ１日付
		public const int SYSSAVEI_SAVE2_DATE = 7;			// セーブ２日付
		public const int SYSSAVEI_AUTO1_DATE = 8;			// オート１日付
		public const int SYSSAVEI_AUTO2_DATE = 9;			// オート２日付
		public const int SYSSAVEI_CURRENT_SAVE = 10;			// 最後にセーブをしたスロット番号
		public const int SYSSAVEI_OPEN_HIGHSPEED = 11;		// 高速モードを解禁したか
		public const int SYSSAVEI_KUMAX = 12;				// クマックス
		public const int SYSSAVEI_SCREEN_ORIENTATION = 13;	// 画面の向き
		public const int SYSSAVEI_CURRENCY = 14;				// 通貨
		public const int SYSSAVEI_PADMODE = 15;				// パッド操作モード
		/// <summary>
		/// SYSSAVEI_END equals the number of system integer slots, 16. A new slot needs an id below
		/// it, and SYSSAVEI_END must then rise by one.
		/// </summary>
		public const int SYSSAVEI_END = 16;

		// システム記録長整数ＩＤ
		public const int SYSSAVEL_HIGHSCORE = 0;				// ハイスコア
		/// <summary>
		/// Long slots in the system record run from 0 to 3. They hold high scores, kept as long
		/// rather than int, and SYSSAVEL_END (4) is their count.
		/// </summary>
		public const int SYSSAVEL_NET_HIGHSCORE = 1;			// ハイスコア
		public const int SYSSAVEL_MONEY_HIGHSCORE = 2;		// 最大経営資金額
		public const int SYSSAVEL_MONEY_NET_HIGHSCORE = 3;	// 最大経営資金額
		public const int SYSSAVEL_END = 4;

		// リソースＤＬフラグ
		public const int SYSSAVE_FLAG_RES_DOWNLOADED = 1;		// リソースはDLされた

		// システム記録文字列ＩＤ
		public const int SYSSAVES_HIGHSCORE_NAME = 0;
		/// <summary>
		/// String slots in the system record run from 0 to 10 with no gaps, and SYSSAVES_END (11)
		/// is their count. The slot names and money strings follow the order save 1, save 2, auto
		/// 1, auto 2, in the same way as the integer date slots.
		/// </summary>
		public const int SYSSAVES_MONEY_HIGHSCORE_NAME = 1;
		public const int SYSSAVES_SAVE1_NAME = 2;
		public const int SYSSAVES_SAVE2_NAME = 3;
		public const int SYSSAVES_SAVE1_MONEY = 4;
		public const int SYSSAVES_SAVE2_MONEY = 5;
		public const int SYSSAVES_AUTO1_NAME = 6;
		public const int SYSSAVES_AUTO2_NAME = 7;
		public const int SYSSAVES_AUTO1_MONEY = 8;
		public const int SYSSAVES_AUTO2_MONEY = 9;
		public const int SYSSAVES_ERROR = 10;
		public const int SYSSAVES_END = 11;

		// システム記録バイナリＩＤ
		public const int SYSSAVEB_CHARAS = 0;				// 出身区＋取材データ
		/// <summary>
		/// The system record has two binary slots, 0 and 1, and SYSSAVEB_END (2) is their count.
		/// </summary>
		public const int SYSSAVEB_TAKEDATA = 1;				// 取材データデータ
		public const int SYSSAVEB_END = 2;

		// スポットＩＤ群
		public const int DATA_CHARA = 0;
		/// <summary>
		/// The four data group ids run from 0 to 3: chara, chip, event and award.
		/// </summary>
		public const int DATA_CHIP = 1;
		public const int DATA_EVENT = 2;
		public const int DATA_AWARD = 3;

		// 記録文字列ＩＤ
		public const int SAVEP_EVENT_NUM = 0;
		/// <summary>
		/// The game save has a single string slot, at index 0, so SAVEP_END is 1. SYSSAVEP_END is
		/// 0, meaning the system record declares no slots of that kind.
		/// </summary>
		public const int SAVEP_END = 1;

		// フラグＩＤ
		public const int SAVEI_YEAR = 0;						// 年月
		/// <summary>
		/// Game-save integer slots run from 0 to 88 with no gaps. SAVEI_END is 90, so index 89 lies
		/// inside the range without a name, and storage sized by SAVEI_END has 90 entries.
		/// </summary>
		public const int SAVEI_MONTH = 1;
		public const int SAVEI_WEEK = 2;						// 週
		public const int SAVEI_TIME = 3;						// 日時
		public const int SAVEI_FLAG = 4;						// フラグ
		public const int SAVEI_UPDATEITEM_WAIT = 5;			// アイテム更新ウェイト
		public const int SAVEI_TALK_CHARA = 6;				// 会議トーク相手
		public const int SAVEI_TALK_OPTION = 7;				// 会議トークオプション
		public const int SAVEI_QUALITY = 8;					// 画質
		public const int SAVEI_GAME_SPEED = 9;				// ゲーム速度
		public const int SAVEI_ENDING = 10;					// Bad ending
		public const int SAVEI_HUMAN_COUNT = 11;				// Bad ending
		public const int SAVEI_SAVEDATA_VERSION = 12;		// セーブデータバージョン
		public const int SAVEI_PROGRESS_MONTH = 13;			// 経過月
		public const int SAVEI_TIMEZONE_EFFECT = 14;			// タイムゾーンエフェクト
		public const int SAVEI_POINT = 15;					// 知識データ
		public const int SAVEI_SCRIPT_HOUR_WAIT = 16;		// スクリプトの時間ウェイト
		public const int SAVEI_SCRIPT_WEEK_WAIT = 17;		// スクリプトの週間ウェイト
		public const int SAVEI_SCRIPT_MONTH_WAIT = 18;		// スクリプトの月間ウェイト
		public const int SAVEI_SCRIPT_3MONTH_WAIT = 19;		// スクリプトの四半期ウェイト
		public const int SAVEI_INIT = 20;					// 初期化済み
		public const int SAVEI_ARRIVAL_MAX = 21;				// 移動限界量
		public const int SAVEI_ARRIVAL_SPEED = 22;			// 移動速度
		public const int SAVEI_FLOORLEVEL = 23;				// フロアレベル
		public const int SAVEI_MAGAZINE_NUMBER = 24;			// 発行番号
		public const int SAVEI_DUMMY = 25;					// 発行番号
		public const int SAVEI_INFOSCROLL = 26;				// お知らせスクロール
		public const int SAVEI_MAGAZINE_POFIT_DECIMAL = 27;	// 発行で得た小数部分
		public const int SAVEI_LASTYEAR_SUBSCRIBERS = 28;	// 昨年度の購読者数
		public const int SAVEI_TRAINING_COUNT = 29;			// 取材旅行回数
		public const int SAVEI_TRAINING_NORMAL_COUNT = 30;	// 通常取材回数
		public const int SAVEI_AWARD_COUNT = 31;				// 大賞受賞回数
		public const int SAVEI_LAST_MAGAZINE_AREA = 32;		// 最後に発行した紙面のエリア
		public const int SAVEI_LAST_MAGAZINE_THEME = 33;		// 最後に発行した紙面のジャンル
		public const int SAVEI_LAST_MAGAZINE_KEYWORD = 34;	// 最後に発行した紙面のテーマ
		public const int SAVEI_LAST_MYSTERY_DATA = 35;		// 最後に発行したミステリーデータ
		public const int SAVEI_MYSTERY_TRY_COUNT = 36;		// ミステリー調査挑戦回数
		public const int SAVEI_MYSTERY_FAILED_COUNT = 37;	// ミステリー調査失敗回数
		public const int SAVEI_FIND_EXPLORE_AREA_COUNT = 38;	// 特別取材エリアを見つけた回数
		public const int SAVEI_CHALLENGE_COUNT = 39;			// 挑戦者への挑戦受けた回数
		public const int SAVEI_CHALLENGE_FAILED_COUNT = 40;	// 挑戦者への挑戦失敗回数
		public const int SAVEI_RECRUIT_ID = 41;				// 求人ID
		public const int SAVEI_RECRUIT_TIME = 42;			// 求人経過時間
		public const int SAVEI_RECRUIT_TIMEMAX = 43;			// 求人終了時間
		public const int SAVEI_RESEARCH_COUNT = 44;			// 雑誌調査取材使用回数
		public const int SAVEI_LASTYEAR_STAFF_COST = 45;		// 昨年度の人員費用
		public const int SAVEI_SOFCO_WAIT = 46;				// 事務所取材出現ウェイト
		public const int SAVEI_LVUPSCRIPT_WAIT = 47;			// 特定施設レベルアップ機会ウェイト
		public const int SAVEI_LVUPSCRIPT_SPOT = 48;			// 特定施設レベルアップ機会スポット
		public const int SAVEI_LVUPSCRIPT_LEVEL = 49;			// 特定施設レベルアップ機会レベル
		public const int SAVEI_LAB_THEME_COUNT = 50;			// テーマ研究回数
		public const int SAVEI_LAB_SHOP_COUNT = 51;			// 集客向上研究回数
		public const int SAVEI_LAB_SERIAL_COUNT = 52;		// 連載向上研究回数
		public const int SAVEI_LAB_KEYWORD_COUNT = 53;		// サブテーマ研究回数
		public const int SAVEI_LAB_TRAINING_COUNT = 54;		// 旅行取材向上研究回数
		public const int SAVEI_LAB_PROJECT_COUNT = 55;		// 企画制作力向上研究回数
		public const int SAVEI_LAB_PUBLICITY_COUNT = 56;		// 宣伝力向上研究回数
		public const int SAVEI_LAB_REQUEST_COUNT = 57;		// 依頼書向上研究回数
		public const int SAVEI_LAB_AREA_COUNT = 58;			// 注目向上研究回数
		public const int SAVEI_MAGAZINE_BEST_RANK = 59;		// 最大発行部数の時のランキング
		public const int SAVEI_MAGAZINE_BEST_SALES = 60;		// 最大発行部数
		public const int SAVEI_DANGER_BUDGET = 61;			// 危険な取材資金
		public const int SAVEI_NOMINATE_COUNT = 62;			// 大賞提案回数
		public const int SAVEI_BEST_QUALITY = 63;			// 最大雑誌到達品質
		public const int SAVEI_BEST_TEXT = 64;				// 最大雑誌到達文章
		public const int SAVEI_BEST_DESIGN = 65;				// 最大雑誌到達デザイン
		public const int SAVEI_REEXPLORE_WAIT = 66;			// 再取材可能までのウェイト
		public const int SAVEI_EXPLORE_MAX = 67;				// 最大取材有効度
		public const int SAVEI_POPULATION = 68;				// 明日の区民
		public const int SAVEI_FIRST_SIT = 69;				// 初めて本気シート埋め
		public const int SAVEI_LAST_COVER = 70;				// 最後に企画したカバーストーリー
		public const int SAVEI_LAST_WRITER = 71;				// 最後に企画で使った文筆家
		public const int SAVEI_PROJECT_NOEXEC = 72;			// 下請け不発回数
		public const int SAVEI_MAGAZINE_BEST_NUMBER = 73;		// 最高実売部数の号
		public const int SAVEI_YEAR_COST_EVENT = 74;			// 年間費用変動イベントが起こったか
		public const int SAVEI_HORAGAI = 75;					// ゼリーホラガイ
		public const int SAVEI_BRIRILIN_GROWTH_MONTH = 76;		// KAIRO成長期間
		/// <summary>
		/// The explore challenge count (77), the wall attack count (78) and the wall balloon marker
		/// (79) are adjacent slots inside the same game-save integer range.
		/// </summary>
		public const int SAVEI_EXPLORE_COUNT = 77;			// 取材挑戦回数
		public const int SAVEI_WALL_ATTACK_COUNT = 78;		// 壁攻撃回数
		public const int SAVEI_WALL_ATTACK_FUKIDASHI = 79;	// 壁攻撃の吹き出しを出したか
		public const int SAVEI_NOT_MAKING_TIME = 80;			// 不発行年数
		public const int SAVEI_REVISION_AFTER = 81;			// 校正発行の結果
		public const int SAVEI_SOFCO_LAST_WAIT = 82;			// 事務所取材出現ウェイト
		public const int SAVEI_CHALLENGE_HELP = 83;			// 挑戦者チュートリアルが終わったか
		public const int SAVEI_FIRSTMAGAZINE_DATE = 84;		// 初めて発行した時の年月
		public const int SAVEI_AVOLIT_GROUMET = 85;			// 取材対象戦術歴（グルメ洗脳）
		public const int SAVEI_AVOLIT_BEAUTY = 86;			// 取材対象戦術歴（ビューティ洗脳）
		public const int SAVEI_AVOLIT_SPORTS = 87;			// 取材対象戦術歴（スポーツ洗脳）
		public const int SAVEI_CAREER = 88;					// 経歴
		/// <summary>
		/// SAVEI_END is 90, two more than the highest named slot, SAVEI_CAREER (88). A new slot can
		/// use 89 without raising SAVEI_END; anything beyond that needs SAVEI_END raised to match.
		/// </summary>
		public const int SAVEI_END = 90;

		// フラグ
		public const int FLAG_SHOP = 1;						// お店を取ったか
		/// <summary>
		/// These flags are distinct powers of two, so several can be combined in one int with
		/// bitwise OR and tested with AND. For example, FLAG_SHOP | FLAG_CITY is 1 + 4 = 5, and 5
		/// &amp; FLAG_POINT is 0. The bits for 16, 32, 64 and 128 carry no name here.
		/// </summary>
		public const int FLAG_POINT = 2;						// 知識データを取ったか
		public const int FLAG_CITY = 4;						// 区を取ったか
		public const int FLAG_AWARD = 8;						// 表彰式を取ったか
		public const int FLAG_EXPL_BUILD = 256;				// 建設手伝い取材
		public const int FLAG_EXPL_BUILD_ROAD = 512;			// 道整備計画特別取材
		public const int FLAG_EXPL_CUSTOMER_FOLLOW = 1024;	// お客さまフォロー取材
		public const int FLAG_EXPL_GUIDEBOOK = 2048;			// ガイドブック取材

		// 記録長整数ＩＤ
		public const int SAVEL_MONEY = 0;
		/// <summary>
		/// Game-save long slots run from 0 to 5 with no gaps: money, seed, prize, yearly profit,
		/// yearly sales and total sales. SAVEL_END (6) is their count.
		/// </summary>
		public const int SAVEL_SEED = 1;
		public const int SAVEL_PRIZE = 2;
		public const int SAVEL_YEAR_PROFIT = 3;
		public const int SAVEL_YEAR_SALES = 4;
		public const int SAVEL_TOTAL_SALES = 5;
		public const int SAVEL_END = 6;

		// 文字列ＩＤ
		public const int SAVES_NAME = 0;						// プレイヤー名
		/// <summary>
		/// Game-save string slots run from 0 to 2 with no gaps, and SAVES_END (3) is their count.
		/// </summary>
		public const int SAVES_TNAME = 1;					// 都市名
		public const int SAVES_BEST_NAME = 2;				// 最高発行部数時のプレイヤー名
		public const int SAVES_END = 3;

		// バイナリＩＤ
		public const int SAVEB_DELAY_EVENTS = 0;
		/// <summary>
		/// Game-save binary slots run from 0 to 33 with no gaps, and SAVEB_END (34) is their count.
		/// A new binary slot belongs at 34, and SAVEB_END must then move to 35.
		/// </summary>
		public const int SAVEB_HUMANS = 1;
		public const int SAVEB_CHARAS = 2;
		public const int SAVEB_POPUP_BUFFER = 3;
		public const int SAVEB_ITEMS = 4;
		public const int SAVEB_SPOTS = 5;
		public const int SAVEB_AREAS = 6;
		public const int SAVEB_RECORD = 7;
		public const int SAVEB_CHIP_MODELS = 8;
		public const int SAVEB_MAP = 9;
		public const int SAVEB_MAGAZINES = 10;
		public const int SAVEB_THEMES = 11;
		public const int SAVEB_KEYWORDS = 12;
		public const int SAVEB_GOSSIP = 13;
		public const int SAVEB_ARTICLES = 14;
		public const int SAVEB_SERIALS = 15;
		public const int SAVEB_TRAININGS = 16;
		public const int SAVEB_TOWN = 17;
		public const int SAVEB_IDEAS = 18;
		public const int SAVEB_AWARD = 19;
		public const int SAVEB_RACKS = 20;
		public const int SAVEB_CONCEPTS = 21;
		public const int SAVEB_PUBLICITY = 22;
		public const int SAVEB_CITY = 23;
		public const int SAVEB_PROJECTS = 24;
		public const int SAVEB_BANKS = 25;
		public const int SAVEB_EXPLORE_EVENTS = 26;
		public const int SAVEB_EXPLORER = 27;
		public const int SAVEB_JOBS = 28;
		public const int SAVEB_RECRUITS = 29;
		public const int SAVEB_EFFECTS = 30;
		public const int SAVEB_FUKIDASHI = 31;
		public const int SAVEB_STRTBLE = 32;
		public const int SAVEB_CHECKSCRIPT = 33;
		public const int SAVEB_END = 34;

		// 時間定数
		public const int ONE_DAY_WEEK = 4;				// １日は何週間か
		/// <summary>
		/// DAY_SECOND (32) and FRAME_TIME (540) are separate scale values from the TIME_ units
		/// below. Neither one can be derived from the others here.
		/// </summary>
		public const int DAY_SECOND = 32;				// 一日は何秒か
		public const int FRAME_TIME = 540;				// ゲーム内の時間に変換する数
		/// <summary>
		/// ENDING_YEAR is 19. Expressed in TIME_ units this is 19 × 4147200 = 78,796,800, well
		/// inside the range of an int.
		/// </summary>
		public const int ENDING_YEAR = 19;				// BAD ENDING になる年
		public const int TIME_MINUTE = 60;				// 分
		/// <summary>
		/// The TIME_ units build on each other. TIME_HOUR is 60 × 60 = 3600, TIME_WEEK is 24 × 3600
		/// = 86400, TIME_MONTH is 4 × 86400 = 345600, and TIME_YEAR is 12 × 345600 = 4,147,200.
		/// Because these are ints, a time value overflows past 517 years: 517 × 4147200 =
		/// 2,144,102,400 still fits in an int, but 518 years does not.
		/// </summary>
		public const int TIME_HOUR = 3600;				// 時間
		public const int TIME_WEEK = 86400;				// 週間
		public const int TIME_MONTH = 345600;			// 月間
		public const int TIME_YEAR = 4147200;			// 年間

		// ポップアップ種類
		public const int POPUP_ASSIST = 0;				// アシスタント
		/// <summary>
		/// Popup kinds run from 0 to 3: assistant, merchant, event character and prize announcer.
		/// </summary>
		public const int POPUP_MERCHANT = 1;				// 商人
		public const int POPUP_CHARA = 2;				// イベントキャラ
		public const int POPUP_PRIZE = 3;				// 大賞発表キャラ

		// ポップアップ文字速度
		public const int POPSPEED = 8;
		// ポップアップ１行最大バイト数
		public const int POPLENGTH = 44;

		// ポップアップメッセージ要素
		public const int PMSG_LAYOUT = 0;					// 表示方法
		/// <summary>
		/// Positions in a popup message run from 0 to 2: layout, integer array and extra argument.
		/// PMSG_END (3) is the element count.
		/// </summary>
		public const int PMSG_INTARY = 1;					// 整数情報配列
		public const int PMSG_ARG = 2;						// その他の情報
		public const int PMSG_END = 3;

		// ポップアップメッセージ整数情報
		public const int PMSGINT_START = 0;					// 開始位置
		/// <summary>
		/// Positions in the popup message's integer array run from 0 to 6 with no gaps, and
		/// PMSGINT_END (7) is its length.
		/// </summary>
		public const int PMSGINT_ID = 1;						// ＩＤ
		public const int PMSGINT_LENGTH = 2;					// 全文長さ
		public const int PMSGINT_KEY = 3;					// キー
		public const int PMSGINT_WAIT = 4;					// ウェイト
		public const int PMSGINT_IS_ANIMATION = 5;			// アニメーションするか
		public const int PMSGINT_CHARACTER = 6;				// 使うキャラ
		public const int PMSGINT_END = 7;

		// マップチップの種類
		public const int CHIP_EMPTY = 0;						// 空地
		/// <summary>
		/// Map chip ids are sparse, and they are not declared in value order. CHIP_ENTRANCE_DOOR1
		/// (12) follows 13 and 14, and CHIP_CHIEF_CHAIR1 (37) sits between 36 and 38. Nothing
		/// between 4 and 11 is named here.
		/// </summary>
		public const int CHIP_WAY_INSIDE = 1;				// 内部歩道
		public const int CHIP_WAY_OUTSIDE = 2;				// 外部歩道
		public const int CHIP_ENTER = 3;						// エンターマーク
		public const int CHIP_OUT_WALL1_H = 13;				// 外壁１（横）
		public const int CHIP_OUT_WALL1_V = 14;				// 外壁１（縦）
		public const int CHIP_ENTRANCE_DOOR1 = 12;			// エントランスドア１
		public const int CHIP_CHIEF_DESK1 = 36;				// 社長机１
		public const int CHIP_MINAKO_DESK1 = 38;				// みな子机１
		public const int CHIP_CHIEF_CHAIR1 = 37;				// 社長椅子１

		// マップチップの種類
		public const int CHIPTYPE_CHIP = 0;					// ゲーム用チップ
		/// <summary>
		/// The two chip type ids (0 and 1) carry the same trailing comment, and CHIPTYPE_END (2) is
		/// their count.
		/// </summary>
		public const int CHIPTYPE_SEASON_CHIP = 1;			// ゲーム用チップ
		public const int CHIPTYPE_END = 2;

		// エフェクトの種類
		public const int EFF_SURPLUS = 0;					// 余剰金エフェクト
		/// <summary>
		/// The two effect kinds are 0 for the surplus-money effect and 1 for the knowledge-data
		/// effect.
		/// </summary>
		public const int EFF_POINT = 1;						// 知識獲得エフェクト

		// ≪エフェクト管理≫
		// エフェクト用情報
		public const int EFFP_TYPE = 0;						// 種類
		/// <summary>
		/// Positions in a plain effect record run from 0 to 4: type, x, y, frame and argument. No
		/// _END constant is declared for this group.
		/// </summary>
		public const int EFFP_X = 1;							// Ｘ座標
		public const int EFFP_Y = 2;							// Ｙ座標
		public const int EFFP_FRAME = 3;						// フレーム
		public const int EFFP_ARG = 4;						// エフェクト個別情報

		// ゲーム画面エフェクト
		public const int EFF3D_BOMB = 0;						// 爆発
		/// <summary>
		/// The two game-screen effect ids are 0 for the explosion and 1 for proof.
		/// </summary>
		public const int EFF3D_PROOF = 1;					// プルーフ付与
		// ゲーム画面エフェクト情報
		public const int EFF3DP_ID = 0;						// スクリプト上のＩＤ
		/// <summary>
		/// Positions in a game-screen effect record run from 0 to 5. Unlike the plain effect
		/// record, it has an extra height entry at 3, which moves the frame to 4 and the argument
		/// to 5.
		/// </summary>
		public const int EFF3DP_X = 1;						// Ｘ座標
		public const int EFF3DP_Y = 2;						// Ｙ座標
		public const int EFF3DP_H = 3;						// Ｙ座標高さ
		public const int EFF3DP_FRAME = 4;					// ゲーム画面イベント
		public const int EFF3DP_ARG = 5;						// ゲーム画面エフェクト個別情報

		// ゲーム画面イベント
		public const int EVENT_NEWGAME = 100;				// 新コンテンツの発表
		/// <summary>
		/// Event ids start at 100 and reach 419. Many values inside that range have no name, so an
		/// array indexed directly by event id needs 420 entries, most of them unused. Several
		/// numbered runs are consecutive, which lets the first entry plus an offset select a
		/// variant.
		/// </summary>
		public const int EVENT_ED_START = 101;				// 区がコラボ向上
		public const int EVENT_ED_HIGHSCORE = 102;			// 純利が昨年分上回った
		public const int EVENT_ED_LOWSCORE = 103;			// 純利が赤字だった
		public const int EVENT_SECRET_MONEY1 = 104;			// 隠し予算を見つけた
		public const int EVENT_ED_FIN = 106;					// エンディング
		public const int EVENT_EMPLOY_MAX = 107;				// 雇用者が限界
		public const int EVENT_EMPLOY_CONTINUE = 108;		// みな子トーク継続
		public const int EVENT_INVESTIGATE_SPOT = 109;		// みな子調査トーク
		public const int EVENT_START_INVESTIGATE = 110;		// 調査開始トーク
		public const int EVENT_PRODUCE_TEAM_SELECT = 111;	// みな子が制作チーム編成
		public const int EVENT_PRODUCE_THEME_SELECT = 112;	// みな子が企画制作テーマ編成
		public const int EVENT_PRODUCE_START = 113;			// みな子が企画制作開始トーク
		public const int EVENT_PLANNING_FIN = 114;			// 企画制作が終わった
		public const int EVENT_PLANNING_SELECT = 115;		// みな子が企画編成
		public const int EVENT_RACK_BUDGET = 116;			// 中止トーク経費があわれ
		public const int EVENT_PLANNER_SEELCT = 117;			// みな子が企画者選択
		public const int EVENT_COVER_SEELCT = 118;			// みな子がカバーストーリー選択
		public const int EVENT_WRITE_SELECT = 119;			// みな子が文筆家選択
		public const int EVENT_STOP_PROJECT = 122;			// みな子が企画中止トーク
		public const int EVENT_ARTICLE_FINISH = 123;			// みな子が記事修正確認
		public const int EVENT_ARTICLE_SAVE = 124;			// みな子が記事データ保存
		public const int EVENT_ARTICLE_ERASE = 125;			// みな子が記事データ削除確認
		public const int EVENT_PUBLISH_GUIDE = 126;			// みな子が発行確認
		public const int EVENT_PUBLISH_START = 127;			// みな子が発行直前
		public const int EVENT_PROOF_START = 128;			// みな子が校正発行直前
		public const int EVENT_SUBSCRIBERS_CHANGE = 129;		// みな子購読者増減
		public const int EVENT_RACK_ENERGY = 130;			// 枪手使用回数終了
		public const int EVENT_MAGAZINE_REVISION_END = 131;	// 回収回覧終了から起こす
		public const int EVENT_MAGAZINE_REVISION = 132;		// 回収回覧
		public const int EVENT_BUILD_START = 133;			// グランド建設開始
		public const int EVENT_TOWN_REPORT = 134;			// 区内報告
		public const int EVENT_AWARD_NOMINATE_NOTHING = 135;	// 大賞技術提案候補状態
		public const int EVENT_AWARD_NOMINATE = 136;			// 大賞技術提案
		public const int EVENT_BANK_ENTER_FIRST = 137;		// 初めて金融機関建物に入った
		public const int EVENT_BANK_ENTER = 138;				// 金融機関建物に入った
		public const int EVENT_BANK_UP = 139;				// 金融機関ランクアップ
		public const int EVENT_BANK_BORROW = 140;			// 融資実行
		public const int EVENT_BANK_PAYMENT = 141;			// KAIRO返済
		public const int EVENT_ATTRACT_TEAM = 142;			// 吸収合併チーム選択
		public const int EVENT_ATTRACT_START = 143;			// 吸収合併開始トーク
		public const int EVENT_CALLING_FINISH = 144;			// 虚勢取材電話終了
		public const int EVENT_ADVERTISE_DECIDE = 145;		// 宣伝担当決定
		public const int EVENT_RACK_SELECT_FIRST = 146;		// 初めて枪手選択（程度）
		public const int EVENT_RACK_SELECT = 147;			// 枪手選択（程度）
		public const int EVENT_RACK_FAILURE = 148;			// 校正失敗
		public const int EVENT_RACK_SUCCESS = 149;			// 校正成功
		public const int EVENT_PLANNER_DECIDE = 150;			// 企画担当決定
		public const int EVENT_PUBLICITY_EXEC = 151;			// 宣伝開始
		public const int EVENT_PROJECT_START = 152;			// 大型企画開始
		public const int EVENT_PROJECT_STOP = 153;			// 大型企画中止
		public const int EVENT_ATTRACTING = 154;				// 吸収合併投げかけ中
		public const int EVENT_EVACUATION = 155;				// 出店出人事
		public const int EVENT_MERGER_SELECT = 156;			// 出店出人事
		public const int EVENT_PROJECT_LEVEL_UP = 157;		// 企画レベルが上昇した
		public const int EVENT_PROJECT_LEVEL_DOWN = 158;		// 企画レベルが下降した
		public const int EVENT_EXCHANGE_SELECT = 159;		// コラボ強化候補選択
		public const int EVENT_EXCHANGE_START_EXPL = 160;	// コラボ強化取材開始説明
		public const int EVENT_FRIENDSHIP_MAX_FIRST = 161;	// コラボ強化が取材による向上可能上限に達した
		public const int EVENT_EMPTY_ADVERTISE = 162;		// 議員掲載枠が空いた
		public const int EVENT_UNFINISHED = 163;				// 取材未完了
		public const int EVENT_REPAYMENT = 164;				// KAIRO返済
		public const int EVENT_ESTIMATE_COMBI1 = 165;		// 見積コンビ強化１夜ちょん
		public const int EVENT_ESTIMATE_COMBI2 = 166;		// 見積コンビ強化２調コン
		public const int EVENT_ESTIMATE_COMBI3 = 167;		// 見積コンビ強化３調ポメ
		public const int EVENT_ESTIMATE_COMBI4 = 168;		// 見積コンビ強化４缶ビュ
		public const int EVENT_ESTIMATE_COMBI5 = 169;		// 見積コンビ強化５カロ
		public const int EVENT_ESTIMATE_COMBI6 = 170;		// 見積コンビ強化６プラ
		public const int EVENT_EXPLORE_START = 171;			// 取材パート開始
		public const int EVENT_EXPLORE_FIND_WALL = 172;		// 壁損傷データ
		public const int EVENT_EXPLORE_FIND_MYSTERY = 173;	// ミステリー発見データ
		public const int EVENT_MYSTERY_EXPL = 174;			// ミステリー説明
		public const int EVENT_EXPLORE_LEVELUP = 176;		// 取材で施設レベルアップ
		public const int EVENT_REVISION_FINISH = 178;		// 回収回覧完了
		public const int EVENT_CHANGE_TENDENCY = 179;		// 出店出人事
		public const int EVENT_TRANSPORT_SERIAL = 180;		// 代理店に連載を搬送
		public const int EVENT_CHALLENGE_REQUEST = 181;		// 勝負を挑む
		public const int EVENT_MERCHANT_ENTER_FIRST = 182;	// 初めて業者建物に入った
		public const int EVENT_MERCHANT_ENTER = 183;			// 業者建物に入った
		public const int EVENT_MERCHANT_EXIT = 184;			// 業者建物から出た
		public const int EVENT_MERCHANT_TIMELIMIT = 185;		// 業者ランダムのあと時間経過
		public const int EVENT_MERCHANT_PURCHASE = 186;		// 購入決定
		public const int EVENT_MERCHANT_CONTINUE = 187;		// 購入しないと言われた
		public const int EVENT_RESEARCH_NOW = 188;			// 調査開始
		public const int EVENT_RECRUIT_NOW = 189;			// 求人広告出した
		public const int EVENT_RECRUIT_OK = 190;				// 求人成功
		public const int EVENT_RECRUIT_NG = 191;				// 求人失敗
		public const int EVENT_NEAR_END_YEAR = 192;			// 期末が迫った
		public const int EVENT_PAY_STAFF_COST = 193;			// 人員費用を払った
		public const int EVENT_DRINK = 194;					// ジュースのんだ
		public const int EVENT_MAKING_NOTHING = 195;			// 発行しなかった
		public const int EVENT_JOB_CHANGED = 196;			// 手配情報変更（校正への変更）
		public const int EVENT_NOTCHANGE_MAGAPARAM = 197;	// 校正時の雑誌が変わった
		public const int EVENT_AMEND_TYPO = 198;				// 誤字脱字修正
		public const int EVENT_FIRE_TECHNOROGY_OK = 199;		// 消防技術ゲット
		public const int EVENT_FIRE_TECHNOROGY_NG = 200;		// 消防技術なしないない
		public const int EVENT_REMOVE_OFFICE_BEFORE = 203;	// 移転決定
		public const int EVENT_REMOVE_OFFICE_AFTER = 204;	// 移転完了
		/// <summary>
		/// The cover story variants (205 to 209) and the writer variants (210 to 214) use the same
		/// five-entry layout: normal 1 to 3, bad, then good. EVENT_WRITE_NORMAL1 −
		/// EVENT_COVER_NORMAL1 is therefore 5 for every matching pair; for example, 208 + 5 = 213
		/// matches bad to bad.
		/// </summary>
		public const int EVENT_COVER_NORMAL1 = 205;			// カバーストーリー（通常均衡１）
		public const int EVENT_COVER_NORMAL2 = 206;			// カバーストーリー（通常均衡２）
		public const int EVENT_COVER_NORMAL3 = 207;			// カバーストーリー（通常均衡３）
		public const int EVENT_COVER_BAD = 208;				// カバーストーリー（悪い）
		public const int EVENT_COVER_GOOD = 209;				// カバーストーリー（良い）
		public const int EVENT_WRITE_NORMAL1 = 210;			// 文筆家（通常均衡１）
		public const int EVENT_WRITE_NORMAL2 = 211;			// 文筆家（通常均衡２）
		public const int EVENT_WRITE_NORMAL3 = 212;			// 文筆家（通常均衡３）
		public const int EVENT_WRITE_BAD = 213;				// 文筆家（悪い）
		public const int EVENT_WRITE_GOOD = 214;				// 文筆家（良い）
		public const int EVENT_BANK_TUTO = 215;				// KAIROランド関連チュートリアル
		public const int EVENT_APPEAR_BANK2 = 216;			// 銀行建物②出現
		public const int EVENT_COMMITTEE_REQUEST = 218;		// 青年会議所への紹介依頼
		public const int EVENT_COMMITTEE_REQUEST_NG = 219;	// 紹介されませんでした
		public const int EVENT_COMMITTEE_REQUEST_OK = 220;	// 紹介されました
		public const int EVENT_COMMITTEE_ATTEND = 221;		// 出席通知
		public const int EVENT_CITYINFO_EXPL = 222;			// 区 Info 説明
		public const int EVENT_PROJECT_EXPL = 223;			// 企画説明
		public const int EVENT_ATTRACT_EXPL = 224;			// 吸収合併説明
		public const int EVENT_SOFCO_APPEAR_FIRST = 225;		// 事務所取材登場
		public const int EVENT_SOFCO_APPEAR = 226;			// 事務所取材登場
		public const int EVENT_SOFCO_DEBT_UP = 227;			// 事務所取材借金額アップ
		public const int EVENT_SOFCO_PAY = 228;				// 事務所取材支払い
		public const int EVENT_SOFCO_PAYEND = 229;			// 事務所取材完済した
		public const int EVENT_SOFCO_DEBT_SELF = 230;		// 事務所取材、個人借金額アップ
		public const int EVENT_SOFCO_PAY_SELF = 231;			// 事務所取材、個人支払い
		public const int EVENT_SOFCO_DEBT_SELF_2 = 232;		// 事務所取材、個人借金額アップ(※取材終了)
		public const int EVENT_THEME_LEVELUP = 235;			// テーマ研究へ促す
		public const int EVENT_KEYWORD_LEVELUP = 236;		// サブテーマ研究へ促す
		public const int EVENT_SERIAL_LEVELUP = 237;			// 連載研究へ促す
		public const int EVENT_LAB_START = 238;				// 研究指示
		public const int EVENT_LAB_EMPTY_FIRST = 239;		// 残りテーマはない
		public const int EVENT_LAB_EMPTY = 240;				// 残りテーマはない
		public const int EVENT_NGMAKE_EMPTY = 241;			// 記事がない
		public const int EVENT_NGMAKE_EXPLORE = 242;			// 取材テーマで使うと台無し
		public const int EVENT_NGITEM_EMPTY = 243;			// アイテムがない
		public const int EVENT_NGITEM_EXPLORE = 244;			// 取材テーマで使うと台無し
		public const int EVENT_NGITEM_NOMAKE = 245;			// 発行テーマで使うと台無し
		public const int EVENT_EXCHANGE_OPEN = 246;			// コラボステータスあける
		public const int EVENT_EXCHANGE_RESULT = 247;		// コラボステータスあける結果
		public const int EVENT_MERGER_EXPLAIN = 248;			// 事業売却の説明
		public const int EVENT_FRIENDSHIP_MAX = 249;			// コラボ強化がMAXになった
		public const int EVENT_MERGER_NEWAREA1 = 250;		// 隣区出店発見表示１
		public const int EVENT_MERGER_NEWAREA2 = 251;		// 隣区出店発見表示２
		public const int EVENT_DANGER_BUDGET_FIRST = 252;	// 初めて危険な取材資金にいった
		public const int EVENT_DANGER_BUDGET = 253;			// 危険な取材資金にいった
		public const int EVENT_DEFICIT_BUDGET = 254;			// 赤字の取材資金
		public const int EVENT_AWARD_GRANDPRIX = 255;		// グランプリ効果表示
		public const int EVENT_AWARD_TYPO = 256;				// 金のペン効果表示
		public const int EVENT_AWARD_TROPHY = 257;			// 発行部数１位記録効果表示
		public const int EVENT_AWARD_NOTHING = 258;			// 何もできなかった
		public const int EVENT_APPEAR_GROUMET = 259;			// グルメ広場登場
		public const int EVENT_APPEAR_BEAUTY = 260;			// 美容院登場
		public const int EVENT_APPEAR_SPORTS = 261;			// スポーツ施設登場
		public const int EVENT_EXPLORE_EXPL = 263;			// 取材説明
		public const int EVENT_EXPLORE_MAINTE = 264;			// 取材で施設の保守情報を入手
		public const int EVENT_EXPLORING = 265;				// 取材挑戦中
		public const int EVENT_REVISION_ADVERISE_EXPL = 266;	// 校正広告価値説明
		public const int EVENT_REVISION_SERIAL_EXPL = 267;	// 校正連載価値説明
		public const int EVENT_FIRST_GET_SERIAL = 268;		// 始めて改訂された連載を入手した
		public const int EVENT_EXPLORE_GETTHEME1 = 269;		// テーマ入手
		public const int EVENT_EXPLORE_GETTHEME2 = 270;		// サブテーマ入手
		public const int EVENT_GIFT_MONEY = 271;				// 取材プレゼント（随意金）
		public const int EVENT_GIFT_DATA = 272;				// 取材プレゼント（知識データ）
		public const int EVENT_EXPLORE_PROJECT = 276;		// 取材完了で開放される企画
		public const int EVENT_NEW_TRAINING = 277;			// 取材旅行が開放
		public const int EVENT_NEW_PUBLICITY = 278;			// 宣伝戦術が開放
		public const int EVENT_NEW_RECRUIT = 279;			// チームメンバー求人
		public const int EVENT_EXPLORE_KEYWORD = 280;		// 取材でサブテーマに火がついた
		public const int EVENT_EXPLORE_ITEM = 281;			// 取材でアイテム発見
		public const int EVENT_EXPLORE_MONEY = 282;			// 取材で随意金発見
		public const int EVENT_EXPLORE_DATA = 283;			// 取材で知識データ発見
		public const int EVENT_RESIDENCE_TAX = 284;			// 区への貢献度が上がってきたら
		public const int EVENT_SALE_FIRST_MAGAZINE = 285;	// 初めて発行した雑誌を売った
		public const int EVENT_SALE_CHART_OUT = 286;			// 人気チャートの外だ
		public const int EVENT_SALE_CHART_IN = 287;			// 人気チャートに入った
		public const int EVENT_CHART_TOP10 = 288;			// 人気ランキングTOP10
		public const int EVENT_CHART_TOP3 = 289;				// 人気ランキングTOP3
		public const int EVENT_CHART_TOP1 = 290;				// 人気ランキング1位
		public const int EVENT_ADVERTISE_RESULT_EXPL = 291;	// 宣伝価値説明
		public const int EVENT_EMPLOY_SELF = 292;			// チームメンバーが自薦で応募
		public const int EVENT_EXECUTED_PROJECT = 293;		// 大型企画執行
		public const int EVENT_CONTINUOUS = 296;				// 連投状態
		public const int EVENT_TYPO_HIT = 297;				// 金のペンヒット
		public const int EVENT_SERIAL_EMPTY = 298;			// 連載なし
		public const int EVENT_FIRST_SALED_A = 299;			// 最初の雑誌バカ売れ報告
		public const int EVENT_FIRST_SALED_B = 300;			// 最初の雑誌バカ売れじゃなかった報告
		public const int EVENT_TRAINING_TUTO = 301;			// 華やか
		public const int EVENT_SALARY_BONUS = 302;			// ストレス０
		public const int EVENT_PROOF_START_FIRST = 303;		// 校正 ready 説明
		public const int EVENT_REVISION_NG = 304;			// 校正不発
		public const int EVENT_CHARGER_EXPL = 305;			// 取材担当説明
		public const int EVENT_COMMITTEE_REQUEST_NG2 = 306;	// 取材対象の取材を完了済み
		public const int EVENT_COMMITTEE_REQUEST_NG3 = 307;	// 取材対象外のエリア
		public const int EVENT_COMMITTEE_REQUEST_NG4 = 308;	// 青年会議所での取材気になる
		public const int EVENT_COMMITTEE_REQUEST_NG5 = 309;	// 潰した区
		public const int EVENT_COMMITTEE_REQUEST_NG6 = 310;	// 紹介されている区
		public const int EVENT_PROJECT_START_EXPL = 311;		// 企画説明
		public const int EVENT_PROJECT_INVITE = 312;			// 応援区役場から企画依頼
		public const int EVENT_TOWNINFO_ADD_EXPL = 313;		// 区 Info 説明
		public const int EVENT_EXPLORE_NG_PROJECT = 314;		// 失敗している
		public const int EVENT_PROPOSE_PROJECT = 315;		// 企画提案完了
		public const int EVENT_PROPOSE_ATTRACT = 316;		// 吸収合併提案完了
		public const int EVENT_PROPOSE_EVACUATION = 317;		// 出店出人事提案完了
		public const int EVENT_NEWS_TROPHY = 321;			// トロフィー
		public const int EVENT_NEWS_GRANDPRIX = 322;			// グランプリ
		public const int EVENT_NEWS_EXCHANGE = 323;			// コラボ強化完了
		public const int EVENT_NEWS_MERGER = 324;			// 出店出人事完了
		public const int EVENT_NEWS_SALE = 325;				// 書影
		public const int EVENT_CHART_TOP = 326;				// 人気チャート入電
		public const int EVENT_GIFT_SHELL_DEBT = 328;		// 区役場さまからかぞくへの贈与（金）
		public const int EVENT_GIFT_SHELL = 329;				// 区役場さまからかぞくへの贈与（知識）
		public const int EVENT_BRIRILIN_RECRUIT = 330;			// KAIROランドからの求人広告
		public const int EVENT_BRIRILIN_RECRUIT_CANCEL = 331;	// 求人広告不要
		public const int EVENT_ENERGY_DRINK = 332;			// 元気ドリンク飲んだ
		public const int EVENT_REVISION_EXPL = 334;			// 校正説明
		public const int EVENT_REVISION_AFTER_MAKING = 335;	// 校正発行後
		public const int EVENT_MAKE_FIRST_MAGAZINE = 336;	// 初めて発行
		public const int EVENT_EXPLORE_RETIRE = 337;			// 取材途中で帰ろうとしたら
		public const int EVENT_SHOP_LEVELMAX = 338;			// 集客向上が MAX レベルになった
		public const int EVENT_3MONTH_NOMAKE = 339;			// 発行２回連続空欄
		public const int EVENT_SALE100 = 340;				// 販売実績 100 超えたくらいで誉める
		public const int EVENT_USE_KAIROLAND = 341;			// KAIROランド使用
		public const int EVENT_FIRST_FIND_RESEARCH = 351;	// 雑誌調査取材発見
		public const int EVENT_EXPLORE_COVER_ONE = 352;		// 取材専任で「パーフェクト」
		public const int EVENT_EXPLORE_TUTO = 353;			// 取材専任で伝えずにでかける
		public const int EVENT_POPULATION_RESULT = 354;		// 明日の区民を引いた
		public const int EVENT_PUBLICITY_NOCHANGE = 355;		// 宣伝戦術なし
		public const int EVENT_MAGAIZNE_10YEAR = 356;		// 発行10周年
		public const int EVENT_SALE1000 = 357;				// 1000部超え
		public const int EVENT_EMPLOY_TUTO = 358;			// 応募順番
		public const int EVENT_ATTRACT_TUTO = 359;			// 吸収合併の前に取材を促す
		/// <summary>
		/// The challenge success events are consecutive from 380 to 384, and the failure events
		/// from 390 to 394. EVENT_CHALLENGE_S1 + (n − 1) picks success n; for example, 380 + 2 =
		/// 382 = EVENT_CHALLENGE_S3. Adding 10 moves from a success id to the failure id with the
		/// same number.
		/// </summary>
		public const int EVENT_CHALLENGE_S1 = 380;			// 挑戦者への挑戦成功１
		public const int EVENT_CHALLENGE_S2 = 381;			// 挑戦者への挑戦成功２
		public const int EVENT_CHALLENGE_S3 = 382;			// 挑戦者への挑戦成功３
		public const int EVENT_CHALLENGE_S4 = 383;			// 挑戦者への挑戦成功４
		public const int EVENT_CHALLENGE_S5 = 384;			// 挑戦者への挑戦成功５
		public const int EVENT_CHALLENGE_F1 = 390;			// 挑戦者への挑戦失敗1
		public const int EVENT_CHALLENGE_F2 = 391;			// 挑戦者への挑戦失敗2
		public const int EVENT_CHALLENGE_F3 = 392;			// 挑戦者への挑戦失敗3
		public const int EVENT_CHALLENGE_F4 = 393;			// 挑戦者への挑戦失敗4
		public const int EVENT_CHALLENGE_F5 = 394;			// 挑戦者への挑戦失敗5
		/// <summary>
		/// The employ events run from 400 to 409, and the layoff events continue at 410 to 419.
		/// EVENT_EMPLOY1 + (n − 1) gives employ event n; for example, 400 + 4 = 404 =
		/// EVENT_EMPLOY5. An offset of 10 or more runs into the layoff events.
		/// </summary>
		public const int EVENT_EMPLOY1 = 400;				// 雇用エフェクト１
		public const int EVENT_EMPLOY2 = 401;				// 雇用エフェクト２
		public const int EVENT_EMPLOY3 = 402;				// 雇用エフェクト３
		public const int EVENT_EMPLOY4 = 403;				// 雇用エフェクト４
		public const int EVENT_EMPLOY5 = 404;				// 雇用エフェクト５
		public const int EVENT_EMPLOY6 = 405;				// 雇用エフェクト６
		public const int EVENT_EMPLOY7 = 406;				// 雇用エフェクト７
		public const int EVENT_EMPLOY8 = 407;				// 雇用エフェクト８
		public const int EVENT_EMPLOY9 = 408;				// 雇用エフェクト９
		public const int EVENT_EMPLOY10 = 409;				// 雇用エフェクト10
		/// <summary>
		/// EVENT_LAYOFF1 + (n − 1) gives layoff event n for n from 1 to 10; for example, 410 + 9 =
		/// 419 = EVENT_LAYOFF10. Adding 10 to an employ id gives the layoff id with the same
		/// number.
		/// </summary>
		public const int EVENT_LAYOFF1 = 410;				// 解雇エフェクト１
		public const int EVENT_LAYOFF2 = 411;				// 解雇エフェクト２
		public const int EVENT_LAYOFF3 = 412;				// 解雇エフェクト３
		public const int EVENT_LAYOFF4 = 413;				// 解雇エフェクト４
		public const int EVENT_LAYOFF5 = 414;				// 解雇エフェクト５
		public const int EVENT_LAYOFF6 = 415;				// 解雇エフェクト６
		public const int EVENT_LAYOFF7 = 416;				// 解雇エフェクト７
		public const int EVENT_LAYOFF8 = 417;				// 解雇エフェクト８
		public const int EVENT_LAYOFF9 = 418;				// 解雇エフェクト９
		public const int EVENT_LAYOFF10 = 419;				// 解雇エフェクト10

		// キャラ
		public const int CHARA_MINAKO = 0;
		/// <summary>
		/// Character ids are 0 to 3, then 8 and 9. Values 4 to 7 have no name here, so an array
		/// indexed by these ids needs at least ten entries.
		/// </summary>
		public const int CHARA_CHEIF = 1;
		public const int CHARA_MAYOR = 2;
		public const int CHARA_MERCHANT = 3;
		public const int CHARA_SOCIETY = 8;
		public const int CHARA_TOWNMAIL = 9;

		// 大賞名
		public const String AWARD_NAME = "全国ﾀｳﾝ誌ｶｯﾌﾟ";

		// 取材で使う定数
		public const int EXPLOREMODE_NONE = 0;			// 取材なし
		/// <summary>
		/// Explore mode ids run from 0 (no exploration) to 8 with no gaps. The mode names follow
		/// the steps of an exploration, from part selection through execution, interruption, goal,
		/// wall and finish wait.
		/// </summary>
		public const int EXPLOREMODE_WAIT = 1;			// 取材（パート選択）
		public const int EXPLOREMODE_READY = 2;			// 取材（施設決め）
		public const int EXPLOREMODE_EXEC = 3;			// 取材実行
		public const int EXPLOREMODE_EVENT = 4;			// 取材中断
		public const int EXPLOREMODE_GOAL = 5;			// 取材の終わりへ
		public const int EXPLOREMODE_WALL = 6;			// 壁
		public const int EXPLOREMODE_FINISH = 7;			// 取材終了ＷＡＩＴ
		public const int EXPLOREMODE_SOFCO = 8;			// 事務所取材

		/// <summary>
		/// The two finish kinds are 0 for a normal finish at the goal and 1 for running back after
		/// an event.
		/// </summary>
		public const int EXPLOREFINISH_GOAL = 0;			// 正常終了
		public const int EXPLOREFINISH_EVENT = 1;		// 逃げ帰る

		// ≪取材管理≫
		// オブジェクトの種類
		public const int EOBJTYPE_EVENT = 0;				// イベント
		/// <summary>
		/// Explore object kinds run from 0 to 8 with no gaps. The three gift kinds (money, point
		/// and theme) are consecutive at 5 to 7.
		/// </summary>
		public const int EOBJTYPE_IMAGE = 1;				// 静止画
		public const int EOBJTYPE_ANIMATION = 2;				// アニメーション
		public const int EOBJTYPE_EXPLORER = 3;				// 取材員
		public const int EOBJTYPE_EFFECT = 4;				// エフェクト
		public const int EOBJTYPE_GIFT_MONEY = 5;			// お金
		public const int EOBJTYPE_GIFT_POINT = 6;			// 知識
		public const int EOBJTYPE_GIFT_THEME = 7;			// テーマ
		public const int EOBJTYPE_SOFCO = 8;					// 事務所（奥から感じる
		// オブジェクト情報
		public const int EOBJP_TYPE = 0;						// オブジェクトの種類
		/// <summary>
		/// Positions in an explore object record run from 0 to 13 with no gaps, and EOBJP_END (14)
		/// is the record length. The durability entry (7) and its maximum (8) sit next to each
		/// other.
		/// </summary>
		public const int EOBJP_ID = 1;						// ＩＤ
		public const int EOBJP_X = 2;						// Ｘ座標
		public const int EOBJP_Y = 3;						// Ｙ座標
		public const int EOBJP_H = 4;						// 高さ
		public const int EOBJP_FRAME = 5;					// 遷移開始フレーム
		public const int EOBJP_STATE = 6;					// ＳＴＡＴＥ
		public const int EOBJP_DURABIL = 7;					// 耐久力
		public const int EOBJP_DURABIL_MAX = 8;				// 耐久力上限
		public const int EOBJP_VALUE = 9;					// 価値
		public const int EOBJP_TRIGGER = 10;					// トリガー
		public const int EOBJP_RANK = 11;					// ランク
		public const int EOBJP_FUKI_ID = 12;					// 吹き出しＩＤ
		public const int EOBJP_FUKI_TIME = 13;				// 吹き出し表示時間
		/// <summary>
		/// EOBJP_END is the length of one explore object record, 14. Adding a position at 14 means
		/// raising EOBJP_END to 15.
		/// </summary>
		public const int EOBJP_END = 14;						// さいず

		// ≪取材管理≫
		// キャラオブジェクトの状態
		public const int ECHARASTATE_STAND = 0;				// 立ち
		/// <summary>
		/// Character state ids in exploration run from 0 to 8 with no gaps. The three attack states
		/// are consecutive: 5 for the plain attack, then 6 and 7 for the S and F variants.
		/// </summary>
		public const int ECHARASTATE_WALK = 1;				// 歩き
		public const int ECHARASTATE_HAPPY = 2;				// 喜び
		public const int ECHARASTATE_ENTER = 3;				// 建物に入った
		public const int ECHARASTATE_CHECK = 4;				// 調べている
		public const int ECHARASTATE_ATTACK = 5;				// 調べている
		public const int ECHARASTATE_ATTACK_S = 6;			// 調べている
		public const int ECHARASTATE_ATTACK_F = 7;			// 調べている
		public const int ECHARASTATE_IDLE = 8;				// 待機反応

		// ≪取材管理≫
		// 壁オブジェクトの状態
		public const int EWALLSTATE_DAMAGE = 1;				// ダメージ中
		public const int EWALLSTATE_DESTROY = 2;				// 破壊中

		// ≪取材管理≫
		// イベントの状態
		public const int EEVENTSTATE_MOVEBACK = 1;			// 戻り中

		// ≪取材管理≫
		// お金オブジェクトの状態
		public const int EGIFTSTATE_GET = 1;					// 取得済み

		// ≪取材管理≫
		public const int EXPLORESPEED = 4;					// むふー

		// 画像の数
		public const int BOOK_IMAGE_MAX = 10;				// 雑誌の埋め込み画像

		// ウィンドウ１サイズ
		public const int WINDOW1_WIDTH = 194;				// 分類選択
		/// <summary>
		/// The window size constants come in width/height pairs, numbered 1 to 80 with no WINDOW3
		/// pair. The units are not stated in these declarations. The first window is 194 by 146.
		/// </summary>
		public const int WINDOW1_HEIGHT = 146;				// 分類選択
		// ウィンドウ２サイズ
		public const int WINDOW2_WIDTH = 228;				// メニュー
		/// <summary>
		/// Many windows share the same size of 218 by 186, but each number keeps its own pair, so
		/// changing one constant resizes only that window.
		/// </summary>
		public const int WINDOW2_HEIGHT = 172;				// メニュー
		// ウィンドウ４サイズ
		public const int WINDOW4_WIDTH = 218;				// 移動
		public const int WINDOW4_HEIGHT = 186;				// 移動
		// ウィンドウ５サイズ
		public const int WINDOW5_WIDTH = 218;				// チーム編成
		public const int WINDOW5_HEIGHT = 186;				// チーム編成
		// ウィンドウ６サイズ
		public const int WINDOW6_WIDTH = 218;				// 企画選択
		public const int WINDOW6_HEIGHT = 186;				// 企画選択
		// ウィンドウ７サイズ
		public const int WINDOW7_WIDTH = 218;				// 使用テーマ
		public const int WINDOW7_HEIGHT = 186;				// 使用テーマ
		// ウィンドウ８サイズ
		public const int WINDOW8_WIDTH = 218;				// 追加取材
		public const int WINDOW8_HEIGHT = 186;				// 追加取材
		// ウィンドウ９サイズ
		public const int WINDOW9_WIDTH = 218;				// カバーストーリー選択
		/// <summary>
		/// Window 9 keeps the common width of 218 but has a shorter height of 170, and window 10 is
		/// 218 by 179.
		/// </summary>
		public const int WINDOW9_HEIGHT = 170;				// カバーストーリー選択
		// ウィンドウ１０サイズ
		public const int WINDOW10_WIDTH = 218;				// 文筆家選択
		public const int WINDOW10_HEIGHT = 179;				// 文筆家選択
		// ウィンドウ１１サイズ
		public const int WINDOW11_WIDTH = 218;				// 編集記事パート選択
		public const int WINDOW11_HEIGHT = 186;				// 編集記事パート選択
		// ウィンドウ１２サイズ
		public const int WINDOW12_WIDTH = 198;				// 場所選択
		public const int WINDOW12_HEIGHT = 156;				// 場所選択
		// ウィンドウ１３サイズ
		public const int WINDOW13_WIDTH = 218;				// 選択取材旅行
		public const int WINDOW13_HEIGHT = 186;				// 選択取材旅行
		// ウィンドウ１４サイズ
		public const int WINDOW14_WIDTH = 218;				// 確認（企画メイン）
		public const int WINDOW14_HEIGHT = 170;				// 確認（企画メイン）
		// ウィンドウ１５サイズ
		public const int WINDOW15_WIDTH = 218;				// 取材実行
		public const int WINDOW15_HEIGHT = 186;				// 取材実行
		// ウィンドウ１６サイズ
		public const int WINDOW16_WIDTH = 218;				// 追加宣伝
		public const int WINDOW16_HEIGHT = 186;				// 追加宣伝
		// ウィンドウ１７サイズ
		public const int WINDOW17_WIDTH = 218;				// 確認（取材メイン）
		/// <summary>
		/// Window 17 is among the smallest at 218 by 126, the same height as window 32.
		/// </summary>
		public const int WINDOW17_HEIGHT = 126;				// 確認（取材メイン）
		// ウィンドウ１８サイズ
		public const int WINDOW18_WIDTH = 230;				// 総評
		/// <summary>
		/// Window 18 is the largest declared here, at 230 by 206.
		/// </summary>
		public const int WINDOW18_HEIGHT = 206;				// 総評
		// ウィンドウ１９サイズ
		public const int WINDOW19_WIDTH = 218;				// 人事
		public const int WINDOW19_HEIGHT = 196;				// 人事
		// ウィンドウ２０サイズ
		public const int WINDOW20_WIDTH = 223;				// 詳細表示
		public const int WINDOW20_HEIGHT = 176;				// 詳細表示
		// ウィンドウ２１サイズ
		public const int WINDOW21_WIDTH = 218;				// 企画説明
		public const int WINDOW21_HEIGHT = 186;				// 企画説明
		// ウィンドウ２２サイズ
		public const int WINDOW22_WIDTH = 218;				// 組織・企画進行メイン
		public const int WINDOW22_HEIGHT = 162;				// 組織・企画進行メイン
		// ウィンドウ２３サイズ
		public const int WINDOW23_WIDTH = 218;				// 仕事内容
		public const int WINDOW23_HEIGHT = 181;				// 仕事内容
		// ウィンドウ２４サイズ
		public const int WINDOW24_WIDTH = 218;				// 確認（編集記事）
		public const int WINDOW24_HEIGHT = 162;				// 確認（編集記事）
		// ウィンドウ２５サイズ
		public const int WINDOW25_WIDTH = 218;				// 確認（配布）
		public const int WINDOW25_HEIGHT = 162;				// 確認（配布）
		// ウィンドウ２６サイズ
		public const int WINDOW26_WIDTH = 218;				// 宣伝説明
		public const int WINDOW26_HEIGHT = 186;				// 宣伝説明
		// ウィンドウ２７サイズ
		public const int WINDOW27_WIDTH = 218;				// 取材・発行進行メイン
		public const int WINDOW27_HEIGHT = 186;				// 取材・発行進行メイン
		// ウィンドウ２８サイズ
		public const int WINDOW28_WIDTH = 218;				// 編集記事進行メイン
		public const int WINDOW28_HEIGHT = 154;				// 編集記事進行メイン
		// ウィンドウ２９サイズ
		public const int WINDOW29_WIDTH = 218;				// 確認（キャンセル）
		public const int WINDOW29_HEIGHT = 166;				// 確認（キャンセル）
		// ウィンドウ３０サイズ
		public const int WINDOW30_WIDTH = 218;				// 以下の編集記事を制作しました
		public const int WINDOW30_HEIGHT = 166;				// 以下の編集記事を制作しました
		// ウィンドウ３１サイズ
		public const int WINDOW31_WIDTH = 218;				// スタッフ事業売却過去人物
		public const int WINDOW31_HEIGHT = 186;				// スタッフ事業売却過去人物
		// ウィンドウ３２サイズ
		public const int WINDOW32_WIDTH = 202;				// スタッフ事業売却大賞人物
		public const int WINDOW32_HEIGHT = 126;				// スタッフ事業売却大賞人物
		// ウィンドウ３３サイズ
		public const int WINDOW33_WIDTH = 218;				// 大賞技術
		public const int WINDOW33_HEIGHT = 186;				// 大賞技術
		// ウィンドウ３４サイズ
		public const int WINDOW34_WIDTH = 198;				// MAX 使用テーマ
		public const int WINDOW34_HEIGHT = 166;				// MAX 使用テーマ
		// ウィンドウ３５サイズ
		public const int WINDOW35_WIDTH = 218;				// 発行失敗
		public const int WINDOW35_HEIGHT = 162;				// 発行失敗
		// ウィンドウ３６サイズ
		public const int WINDOW36_WIDTH = 218;				// 提出失敗
		public const int WINDOW36_HEIGHT = 186;				// 提出失敗
		// ウィンドウ３７サイズ
		public const int WINDOW37_WIDTH = 218;				// 回収回覧メイン
		public const int WINDOW37_HEIGHT = 186;				// 回収回覧メイン
		// ウィンドウ３８サイズ
		public const int WINDOW38_WIDTH = 218;				// 品質チェック
		public const int WINDOW38_HEIGHT = 202;				// 品質チェック
		// ウィンドウ３９サイズ
		public const int WINDOW39_WIDTH = 218;				// 回収回覧詳細
		public const int WINDOW39_HEIGHT = 186;				// 回収回覧詳細
		// ウィンドウ４０サイズ
		public const int WINDOW40_WIDTH = 228;				// 羅針盤・最短経路探索ゲーム
		/// <summary>
		/// Window 40 is wider than the usual 218 (228) and shorter (152). Window 2 shares its width
		/// of 228.
		/// </summary>
		public const int WINDOW40_HEIGHT = 152;				// 羅針盤・最短経路探索ゲーム
		// ウィンドウ４１サイズ
		public const int WINDOW41_WIDTH = 218;				// KAIROランド
		public const int WINDOW41_HEIGHT = 186;				// KAIROランド
		// ウィンドウ４２サイズ
		public const int WINDOW42_WIDTH = 224;				// 求人広告メイン
		public const int WINDOW42_HEIGHT = 174;				// 求人広告メイン
		// ウィンドウ４３サイズ
		public const int WINDOW43_WIDTH = 218;				// 求人結果表示
		public const int WINDOW43_HEIGHT = 186;				// 求人結果表示
		// ウィンドウ４４サイズ
		public const int WINDOW44_WIDTH = 218;				// 銀行選択
		public const int WINDOW44_HEIGHT = 166;				// 銀行選択
		// ウィンドウ４５サイズ
		public const int WINDOW45_WIDTH = 218;				// その他の建物のシーン内メニュー
		public const int WINDOW45_HEIGHT = 186;				// その他の建物のシーン内メニュー
		// ウィンドウ４６サイズ
		public const int WINDOW46_WIDTH = 218;				// 拇指鑑定
		public const int WINDOW46_HEIGHT = 199;				// 拇指鑑定
		// ウィンドウ４７サイズ
		public const int WINDOW47_WIDTH = 218;				// 何円に見えますか？
		public const int WINDOW47_HEIGHT = 186;				// 何円に見えますか？
		// ウィンドウ４８サイズ
		public const int WINDOW48_WIDTH = 200;				// お金パレット
		public const int WINDOW48_HEIGHT = 186;				// お金パレット
		// ウィンドウ４９サイズ
		public const int WINDOW49_WIDTH = 218;				// 会議質疑応答
		public const int WINDOW49_HEIGHT = 186;				// 会議質疑応答
		// ウィンドウ５０サイズ
		public const int WINDOW50_WIDTH = 218;				// 配布取材 配布計画
		public const int WINDOW50_HEIGHT = 186;				// 配布取材 配布計画
		// ウィンドウ５１サイズ
		public const int WINDOW51_WIDTH = 218;				// 配布取材 進行メイン
		public const int WINDOW51_HEIGHT = 186;				// 配布取材 進行メイン
		// ウィンドウ５２サイズ
		public const int WINDOW52_WIDTH = 195;				// 配布取材 テーマ品質
		public const int WINDOW52_HEIGHT = 186;				// 配布取材 テーマ品質
		// ウィンドウ５３サイズ
		public const int WINDOW53_WIDTH = 218;				// 配布取材 テーマ購読者フィット率
		public const int WINDOW53_HEIGHT = 186;				// 配布取材 テーマ購読者フィット率
		// ウィンドウ５４サイズ
		public const int WINDOW54_WIDTH = 192;				// 配布取材 クライアント紹介
		public const int WINDOW54_HEIGHT = 171;				// 配布取材 クライアント紹介
		// ウィンドウ５５サイズ
		public const int WINDOW55_WIDTH = 218;				// 配布取材 人事
		public const int WINDOW55_HEIGHT = 186;				// 配布取材 人事
		// ウィンドウ５６サイズ
		public const int WINDOW56_WIDTH = 200;				// 配布取材 宣伝放送説明
		public const int WINDOW56_HEIGHT = 176;				// 配布取材 宣伝放送説明
		// ウィンドウ５７サイズ
		public const int WINDOW57_WIDTH = 188;				// 配布取材 宣伝放送メニュー
		/// <summary>
		/// Window 57 is narrower than the common size but taller, at 188 by 194.
		/// </summary>
		public const int WINDOW57_HEIGHT = 194;				// 配布取材 宣伝放送メニュー
		// ウィンドウ５８サイズ
		public const int WINDOW58_WIDTH = 218;				// 配布取材 金融機関一覧
		public const int WINDOW58_HEIGHT = 170;				// 配布取材 金融機関一覧
		// ウィンドウ５９サイズ
		public const int WINDOW59_WIDTH = 198;				// 配布取材 現在の部数
		public const int WINDOW59_HEIGHT = 146;				// 配布取材 現在の部数
		// ウィンドウ６０サイズ
		public const int WINDOW60_WIDTH = 218;				// 配布取材 宣伝戦術説明
		public const int WINDOW60_HEIGHT = 186;				// 配布取材 宣伝戦術説明
		// ウィンドウ６１サイズ
		public const int WINDOW61_WIDTH = 218;				// 配布取材 本テーマ
		public const int WINDOW61_HEIGHT = 186;				// 配布取材 本テーマ
		// ウィンドウ６２サイズ
		public const int WINDOW62_WIDTH = 218;				// 配布取材 品質チェック
		public const int WINDOW62_HEIGHT = 186;				// 配布取材 品質チェック
		// ウィンドウ６３サイズ
		public const int WINDOW63_WIDTH = 218;				// 配布取材 試験広告説明
		public const int WINDOW63_HEIGHT = 186;				// 配布取材 試験広告説明
		// ウィンドウ６４サイズ
		public const int WINDOW64_WIDTH = 218;				// 配布取材 広告一覧
		public const int WINDOW64_HEIGHT = 186;				// 配布取材 広告一覧
		// ウィンドウ６５サイズ
		public const int WINDOW65_WIDTH = 218;				// 配布取材 広告詳細
		public const int WINDOW65_HEIGHT = 168;				// 配布取材 広告詳細
		// ウィンドウ６６サイズ
		public const int WINDOW66_WIDTH = 198;				// 配布取材 各付け広告
		public const int WINDOW66_HEIGHT = 166;				// 配布取材 各付け広告
		// ウィンドウ６７サイズ
		public const int WINDOW67_WIDTH = 218;				// 配布取材 何部配布説明
		public const int WINDOW67_HEIGHT = 186;				// 配布取材 何部配布説明
		// ウィンドウ６８サイズ
		public const int WINDOW68_WIDTH = 218;				// 配布取材 何部配布メニュー
		public const int WINDOW68_HEIGHT = 186;				// 配布取材 何部配布メニュー
		// ウィンドウ６９サイズ
		public const int WINDOW69_WIDTH = 218;				// 配布取材 読い部数計算
		public const int WINDOW69_HEIGHT = 166;				// 配布取材 読い部数計算
		// ウィンドウ７０サイズ
		public const int WINDOW70_WIDTH = 218;				// 配布取材 割増
		public const int WINDOW70_HEIGHT = 156;				// 配布取材 割増
		// ウィンドウ７１サイズ
		public const int WINDOW71_WIDTH = 198;				// 配布取材 KAIROランドからのアドバイス
		/// <summary>
		/// Window 71 is 198 by 132.
		/// </summary>
		public const int WINDOW71_HEIGHT = 132;				// 配布取材 KAIROランドからのアドバイス
		// ウィンドウ７２サイズ
		public const int WINDOW72_WIDTH = 218;				// 配布取材 終了時メニュー
		public const int WINDOW72_HEIGHT = 186;				// 配布取材 終了時メニュー
		// ウィンドウ７３サイズ
		public const int WINDOW73_WIDTH = 218;				// 配布取材 人事選択
		public const int WINDOW73_HEIGHT = 186;				// 配布取材 人事選択
		// ウィンドウ７４サイズ
		public const int WINDOW74_WIDTH = 218;				// 配布取材進行メイン
		public const int WINDOW74_HEIGHT = 186;				// 配布取材進行メイン
		// ウィンドウ７５サイズ
		public const int WINDOW75_WIDTH = 218;				// 総合チャートからの広告配信
		public const int WINDOW75_HEIGHT = 186;				// 総合チャートからの広告配信
		// ウィンドウ７６サイズ
		public const int WINDOW76_WIDTH = 218;				// ライバル雑誌の状況
		public const int WINDOW76_HEIGHT = 186;				// ライバル雑誌の状況
		// ウィンドウ７７サイズ
		public const int WINDOW77_WIDTH = 218;				// 配布取材 テーマ
		public const int WINDOW77_HEIGHT = 162;				// 配布取材 テーマ
		// ウィンドウ７８サイズ
		public const int WINDOW78_WIDTH = 198;				// 配布取材 媒体説明
		public const int WINDOW78_HEIGHT = 150;				// 配布取材 媒体説明
		// ウィンドウ７９サイズ
		public const int WINDOW79_WIDTH = 218;				// 配布取材 延長メニュー
		public const int WINDOW79_HEIGHT = 186;				// 配布取材 延長メニュー
		// ウィンドウ８０サイズ
		public const int WINDOW80_WIDTH = 218;				// 配布取材 結果発表
		/// <summary>
		/// Window 80 closes the numbered series.
		/// </summary>
		public const int WINDOW80_HEIGHT = 186;				// 配布取材 結果発表
		// 分類選択での縦の板間の距離
		public const int QUEUE_DISTANCE = 2;				// 分類選択で用いる切り長方形間隔距離
		// 表示金額の丸め下限（表示金額上限は丸めません）
		public const int MONEY_MINIMUM_FIG = 1;				// 上三桁の値を 1000s にする
		// 人気ランキング TOP10 回数増加までのウェイト
		public const int ERASE_NEW_WAIT = 40;

		// 報告書集計ターム
		public const int REPORTTERM_MONTH = 0;				// 取引月で集計
		/// <summary>
		/// Report terms are 0 for monthly totals and 1 for yearly totals, and REPORTTERM_END (2) is
		/// their count.
		/// </summary>
		public const int REPORTTERM_YEAR = 1;				// 取引年度で集計
		public const int REPORTTERM_END = 2;

		// 報告書集計種類
		public const int REPORTTYPE_IN = 0;					// 収益
		/// <summary>
		/// Report types are 0 for income and 1 for costs, and REPORTTYPE_END (2) is their count.
		/// </summary>
		public const int REPORTTYPE_OUT = 1;					// 費用
		public const int REPORTTYPE_END = 2;

		// 報告書集計カテゴリ
		public const int REPORT_PRIZE = 0;					// 大賞受賞関係
		/// <summary>
		/// Report categories run from 0 to 6 with no gaps, and REPORT_END (7) is their count.
		/// REPORT_ETC (6) is the last named category.
		/// </summary>
		public const int REPORT_MAGAZINE = 1;				// 雑誌関係
		public const int REPORT_EXPLORE = 2;					// 取材関係
		public const int REPORT_RESEARCH = 3;				// 雑誌調査取材関係
		public const int REPORT_STAFF = 4;					// 人員関係
		public const int REPORT_PUBLICITY = 5;				// 宣伝戦術関係
		public const int REPORT_ETC = 6;
		public const int REPORT_END = 7;

		// 報告書集計フラグ
		public const int REPORTFLAG_IN = 1;					// 出力の算入
		/// <summary>
		/// The report flags are distinct bits, 1 and 2, so both can be set together as 3 and each
		/// tested with bitwise AND.
		/// </summary>
		public const int REPORTFLAG_OUT = 2;					// 出力の算入

		// 索引笠
		public const int GOBJTYPE_FUKIDASHI = 0;				// 吹き出し
		/// <summary>
		/// Graphic object types run from 0 to 16 with no gaps. That makes 17 types.
		/// </summary>
		public const int GOBJTYPE_HUMAN = 1;					// ゲーム内人物
		public const int GOBJTYPE_CHARA = 2;					// 汎用キャラ
		public const int GOBJTYPE_GAME = 3;					// ゲーム画面
		public const int GOBJTYPE_COM = 4;					// 雑多
		public const int GOBJTYPE_FLOOR = 5;					// 光彩
		public const int GOBJTYPE_MAPCHIP = 6;				// ゲーム画面
		public const int GOBJTYPE_RESCHIP = 7;				// ゲーム画面
		public const int GOBJTYPE_PARAMUP = 8;				// ウインドウ
		public const int GOBJTYPE_PROOF = 9;					// 校正
		public const int GOBJTYPE_ADVERTISEUP = 10;			// 何部配布
		public const int GOBJTYPE_EXPLORE = 11;				// 取材
		public const int GOBJTYPE_DAMAGE_WALL1 = 12;			// 取材
		public const int GOBJTYPE_DAMAGE_WALL2 = 13;			// 取材
		public const int GOBJTYPE_EXPLORE_GIFT = 14;			// 取材施設ギフト
		public const int GOBJTYPE_RESIDENT = 15;				// やじうま人物
		public const int GOBJTYPE_EXPLORE_SOFCO = 16;		// 取材施設ギフト
		/// <summary>
		/// GOBJTYPEBITS_ALL is 0xffff (65535), with the low 16 bits set. GOBJTYPEBITS_2D is 0x0001,
		/// with only the lowest bit set.
		/// </summary>
		public const int GOBJTYPEBITS_ALL = 0xffff;			// 全部
		public const int GOBJTYPEBITS_2D = 0x0001;			// 平面

		// 索引笠要素数
		public const int GOBJP_TYPE = 0;						// 種類
		/// <summary>
		/// Positions in a graphic object record run from 0 to 8 with no gaps, and GOBJP_END (9) is
		/// the record length. A new position belongs at 9, and GOBJP_END must then become 10.
		/// </summary>
		public const int GOBJP_ID = 1;						// サブＩＤ
		public const int GOBJP_DEPTH = 2;					// 深度変化量（haxe::Int32）
		public const int GOBJP_SEB = 3;						// 確率的存在のバイツ値
		public const int GOBJP_FRAME = 4;					// フレーム（遷移開始時間）
		public const int GOBJP_X = 5;						// Ｘ座標
		public const int GOBJP_Y = 6;						// Ｙ座標
		public const int GOBJP_FLAG = 7;						// グラフィックフラグ
		public const int GOBJP_LAYER = 8;					// レイヤー
		public const int GOBJP_END = 9;						// 要素の長さ

		// 索引笠フラグ
		public const int GOBJPFLAG_NIGHT = 1;				// 夜間カラー
		/// <summary>
		/// These graphic flags are distinct bits, so one int can carry several. For example,
		/// GOBJPFLAG_NIGHT | GOBJPFLAG_EYE_SMILE | GOBJPFLAG_MOUTH_OPEN is 1 + 64 + 512 = 577. The
		/// value 8 is left unnamed; the eye flags use 16 to 128 and the mouth flags 256 and 512.
		/// </summary>
		public const int GOBJPFLAG_NOTRANS = 2;				// 透過なし
		public const int GOBJPFLAG_USEAURA_HIDE = 4;			// オーラ非表示
		public const int GOBJPFLAG_EYE_NORMAL = 16;			// まぶた普通
		public const int GOBJPFLAG_EYE_NARROW = 32;			// まぶた閉じ
		public const int GOBJPFLAG_EYE_SMILE = 64;			// まぶた細め
		public const int GOBJPFLAG_EYE_SURPRISE = 128;		// まぶた開き
		public const int GOBJPFLAG_MOUTH_CLOSE = 256;		// 口閉じ
		public const int GOBJPFLAG_MOUTH_OPEN = 512;			// 口開き

		// 奥行き倍数
		public const int ZSCALE = 100;						// 描画時の深度値を 100 倍する

		// zentai.ZList の種類
		public const int ZLIST_NORMAL = 0;					// 光彩・グラフィック
		/// <summary>
		/// Z-list ids run from 0 to 3 with no gaps, and ZLIST_END (4) is their count.
		/// </summary>
		public const int ZLIST_OFFSCREEN1 = 1;				// 光彩・オフスクリーンＧＲＡ上
		public const int ZLIST_OFFSCREEN2 = 2;				// 光彩・オフスクリーンＧＲＡ下
		public const int ZLIST_TMP = 3;						// 光彩・計算用
		public const int ZLIST_END = 4;

		// 占位相当方
		public const int RECT_LEFT = 0;						// ＸＹＷＨの点占位へ配列換取
		/// <summary>
		/// Positions in a rectangle array run from 0 to 3 in the order left, top, right, bottom,
		/// and RECT_END (4) is the array length.
		/// </summary>
		public const int RECT_TOP = 1;						// ＸＹＷＨの点占位へ配列換取
		public const int RECT_RIGHT = 2;						// ＸＹＷＨの点占位へ配列換取
		public const int RECT_BOTTOM = 3;					// ＸＹＷＨの点占位へ配列換取
		public const int RECT_END = 4;						// ＸＹＷＨの点占位へ配列換取

		// ナイトアルファ値
		public const int NIGHT_ALPHA = 96;					// 光彩長さ方式ナイトアルファ値

		// 知識データ改名版
		public const String NEWS_NAME = "TM通信";
		/// <summary>
		/// NEWS_NAME, POINT_NAME and AWARD_NAME are const strings, so the C# compiler copies their
		/// text into every place that uses them. A change here reaches code in another assembly
		/// only after that assembly is rebuilt.
		/// </summary>
		public const String POINT_NAME = "知識ﾃﾞｰﾀ";
		// ローカルで使用
		public const int LOW_MONEY = 500;

		// 経過時間描画タイミング引数
		public const int TIMING_NONE = 0;					// 毎フレーム
		/// <summary>
		/// Timing ids run from 0 to 4 with no gaps, ordered from finest to coarsest: every frame,
		/// frame step, week, month and quarter. TIMING_END (5) is their count.
		/// </summary>
		public const int TIMING_FRAME = 1;					// ゲーム内１０分補正
		public const int TIMING_WEEK = 2;					// 週繰り
		public const int TIMING_MONTH = 3;					// 月繰り
		public const int TIMING_3MONTH = 4;					// 四半期（３ヶ月）繰り
		public const int TIMING_END = 5;

		// 吹き出し四択
		public const int FUKIDASHI_YATTA = 0;
		/// <summary>
		/// Balloon ids from 0 to 12 and the resident balloon ids from 13 to 27 share one continuous
		/// numbering. FUKIDASHI_END (28) therefore counts both groups together.
		/// </summary>
		public const int FUKIDASHI_KANRYOU = 1;
		public const int FUKIDASHI_YOROSIKU = 2;
		public const int FUKIDASHI_ITTEKIMASU = 3;
		public const int FUKIDASHI_ORYAA = 4;
		public const int FUKIDASHI_ACHAA = 5;
		public const int FUKIDASHI_YOKUDEKITA = 6;
		public const int FUKIDASHI_SYONBORI = 7;
		public const int FUKIDASHI_NENE = 8;
		public const int FUKIDASHI_HUUN = 9;
		public const int FUKIDASHI_NARUHODO = 10;
		public const int FUKIDASHI_NANTO = 11;
		public const int FUKIDASHI_NT_DOKIDOKI = 12;

		// やじうま吹き出し
		public const int FUKIDASHI_DOUZO = 13;				// どうぞ
		public const int FUKIDASHI_GANBARUZO = 14;			// がんばるぞ
		public const int FUKIDASHI_ATOSUKOSI = 15;			// あとすこし
		public const int FUKIDASHI_TSUKARETA = 16;			// つかれた
		public const int FUKIDASHI_BYEBYE = 17;				// はーい、バイバイ
		public const int FUKIDASHI_OHAYOU = 18;				// おはよう
		public const int FUKIDASHI_KONNICHIWA = 19;			// こんにちわ
		public const int FUKIDASHI_NANDESYOU = 20;			// なんでしょう
		public const int FUKIDASHI_IKUZO = 21;				// いくぞ
		public const int FUKIDASHI_KATAINA = 22;				// かたいな
		public const int FUKIDASHI_MITERO = 23;				// 見てろよ
		public const int FUKIDASHI_DEBANKA = 24;				// でばんか
		public const int FUKIDASHI_TODOME = 25;				// とどめ！
		public const int FUKIDASHI_MAZUHA = 26;				// まずは～
		public const int FUKIDASHI_GOAL = 27;				// あとすこしでゴール!
		/// <summary>
		/// FUKIDASHI_END is one past FUKIDASHI_GOAL (27). A new balloon id belongs at 28, and
		/// FUKIDASHI_END must then move to 29.
		/// </summary>
		public const int FUKIDASHI_END = 28;					// 終わり

		// 吹き出しパラメータ
		public const int FUKIDASHIPARAM_TYPE = 0;			// 種類
		/// <summary>
		/// Balloon parameter positions run from 0 to 2: type, warning and tail. FUKIDASHIPARAM_END
		/// (3) is their count.
		/// </summary>
		public const int FUKIDASHIPARAM_WARN = 1;			// 数値警告
		public const int FUKIDASHIPARAM_TAIL = 2;			// 吹き出しの尻尾
		public const int FUKIDASHIPARAM_END = 3;				// 終わり

		// 画質
		public const int QUALITY_LOW = 0;					// 低
		/// <summary>
		/// The two quality levels are 0 for low and 1 for high.
		/// </summary>
		public const int QUALITY_HIGH = 1;					// 高

		// 取材で使用
		public const int FILL_MARGIN_W = 4;					// 取材時にマーカー塗る時のマージン（Ｗ）マーカーマージン
		/// <summary>
		/// The marker margins differ by axis, 4 horizontally and 1 vertically.
		/// </summary>
		public const int FILL_MARGIN_H = 1;					// 取材時にマーカー塗る時のマージン（Ｈ）

		// フォーム
		public form.BootForm frmBoot_;												// ブート画面
		/// <summary>
		/// The form fields are public and start as null, like the other reference fields here,
		/// until code assigns them.
		/// </summary>
		public form.TitleForm frmTitle_;												// タイトル画面
		public form.GameForm frmGame_;												// ゲーム画面
		/// <summary>
		/// The view is held separately from the three form references above.
		/// </summary>
		public surface.GameView view_;												// ビュー
		// リソース
		public ResourceManager resCom_;												// 汎用画像リソース
		/// <summary>
		/// The resource managers are public fields. Each one starts as null until a manager is
		/// assigned to it.
		/// </summary>
		public ResourceManager resTitle_;												// タイトル
		public ResourceManager resBody_;												// 体
		/// <summary>
		/// This int array sits between the body and head resource managers. It starts as null, and
		/// its length is not fixed here.
		/// </summary>
		public int[] bodyHeadHeight_;													// 体
		public ResourceManager resHead_;												// 頭
		public ResourceManager resResident_;											// 住人
		public ResourceManager resGame_;												// ゲーム
		public ResourceManager resAward_;												// 表彰式
		public ResourceManager resSpot_;												// ゲーム
		public ResourceManager resFloor_;												// ゲーム
		public ResourceManager resFloorBg_;											// ゲーム
		public ResourceManager resScene_;												// ゲーム
		public ResourceManager resBook_;												// 本画像
		public ResourceManager resExplore_;											// 取材
		public ResourceManager resSound_;												// 音
		/// <summary>
		/// playSeCount_ is a plain instance counter that starts at zero.
		/// </summary>
		public int playSeCount_;														// ＳＥ送り回数
		// PROPERTYデータ
		public Property sysSave_;														// システムＡＰＰセーブ
		/// <summary>
		/// The system save and the game save are two separate Property objects, matching the two
		/// families of SYSSAVE and SAVE slot ids above.
		/// </summary>
		public Property save_;															// ＡＰＰセーブ
		/// <summary>
		/// Because currentSaveSlot_ is static, one value is shared by every AppData instance and
		/// lasts for the life of the process. Creating a new AppData does not reset it.
		/// </summary>
		public static int currentSaveSlot_;											// セーブ上のスロット
		// PROPERTYなしデータ
		public Vector popupScriptBuffer_;												// ウインドウマネージャ
		// 会議
		public static String[] talks_;													// 話し
		// ＴＭ通信
		public int[] newsTypes_;														// ニュースの種類
		public String[] newsTitles_;													// ニュースのタイトル
		public String[] newsTexts_;													// ニュースの本文
		// 区
		public Town town_;																// 区
		// マップ（ゲーム画面）
		public game.Map map_;																// マップ
		// 住人情報
		public Vector[] humans_;														// 住人情報
		// チップファイル
		public String[] resChipFiles_;
		// やり方マニュアル
		public String[] manualTexts_;
		// その他
		public data.EventData[] eventData_;											// ゲーム画面イベントデータ
		public int[] eventNum_;														// ゲーム画面イベントデータセット数
		/// <summary>
		/// delayEvents_ is a Vector, not a fixed array, so its length can change at run time.
		/// </summary>
		public Vector delayEvents_;
		public data.EventData[] updateEventData_;										// 事象ウィンドウ更新のイベント
		public String[] eventMsgs_;													// 事象ウィンドウのメッセージ
		public data.Character[] characters_;											// 会議キャラ
		/// <summary>
		/// charaBririlin_ is a plain int that starts at zero.
		/// </summary>
		public int charaBririlin_;
		public String[] characterSource_;												// 会議キャラのソース
		public data.ItemData[] itemData_;												// 道具箱
		public data.ItemData[] itemTable_;												// ゲームで使う道具箱
		public data.RecruitData[] recruitData_;										// 求人広告
		public data.BankData[] bankData_;												// 銀行データ
		/// <summary>
		/// The explore bank entry is a single object kept apart from the bankData_ array.
		/// </summary>
		public data.BankData sofcoBank_;												// 事務所取材用銀行データ
		public data.SpotData[] spotData_;												// ゲーム画面スポットデータ
		public data.SerialData[] serialData_;											// 連載
		public data.ArticleData[] articleData_;										// 記事
		public data.AreaData[] areaData_;												// エリアデータ
		public data.ThemeData[] themeData_;											// サブテーマ
		public data.KeywordData[] keywordData_;										// テーマ
		public data.AwardData[] awardData_;											// 賞情報
		public data.CultureData[] cultureData_;										// 教養等の情報
		public data.PublicityData[] publicityData_;									// 宣伝データ
		public data.CityData[] cityData_;												// 区
		public data.JobData[] jobData_;												// 業務データ
		public data.ExploreEventData[] exploreEventData_;								// ゲーム画面イベントデータ
		/// <summary>
		/// The merger project and the exchange project are single objects kept apart from the
		/// projectData_ array.
		/// </summary>
		public data.ProjectData mergerProject_;										// 事業売却用の企画
		public data.ProjectData exchangeProject_;										// コラボ強化用の企画
		public data.ProjectData[] projectData_;										// 企画

		// 雑誌
		public Vector magazines_;														// バックナンバー一覧
		/// <summary>
		/// The magazine history fields are separate int arrays, each null until assigned. The
		/// Vector magazines_ can grow, but these arrays have a fixed length once created.
		/// </summary>
		public int[] magazineAdvertisements_;											// 発行時広告
		public int[] magazineSerials_;													// 発行時連載
		public int[] magazineTendency_;												// 発行時方針
		public int[] magazineCoverLog_;												// カバーストーリー変遷
		public int[] magazineWriteLog_;												// 文筆家変遷
		public int[] magazineThemeLog_;												// テーマ変遷
		public int[] magazineKeywordLog_;												// サブテーマ変遷
		public int[] magazineAreaLog_;													// エリア変遷
		public int[] subscribers_;														// 購読者数
		/// <summary>
		/// The magazine under edit is a single object, kept separately from the magazines_ Vector
		/// above.
		/// </summary>
		public game.Magazine magazine_;												// 編集中
		// 取材系
		public int exploreMode_;														// モード
		/// <summary>
		/// exploreMembers_ is a jagged array. Each row is allocated on its own, so rows can differ
		/// in length or still be null after the outer array exists.
		/// </summary>
		public int[][] exploreMembers_;												// 取材チーム
		public int[] exploreLastMembers_;												// 最終取材チーム	
		public int exploreArea_;														// エリア
		public int exploreStage_;														// 道
		public int exploreFrame_;														// 毎フレーム
		public int exploreBegin_;														// 開始位置
		public int explorePos_;														// 位置
		public data.ExploreEventData exploreEvent_;									// 取材イベント	
		public int[] exploreEventObject_;												// オブジェクト
		public int[] exploreEventChara_;												// キャラ
		public int exploreEventResult_;												// 担当者の達成度
		public Vector exploreObjects_;													// 取材オブジェクト
		public Vector exploreObjectLog_;												// どれをどこまで取得したか
		/// <summary>
		/// exploreFinishInfo_ starts as null like the other array fields.
		/// </summary>
		public int[] exploreFinishInfo_;												// 取材データ
		// 旅行
		public data.TrainingData[] trainingData_;
		/// <summary>
		/// platform_ starts as null, which the trailing comment lists as one of the expected
		/// values.
		/// </summary>
		public String platform_;														// プラットフォームＩＤ ios|android|null
		/// <summary>
		/// alphaRectPossible_ is the only field here with an initializer. It begins true for each
		/// new AppData and stays true until code sets it to false.
		/// </summary>
		public Boolean alphaRectPossible_ = true;										// AlphaRect が使用できるか
		// データベース
		public int scriptArgEstimation_;												// 見込数
		/// <summary>
		/// recordReports_ is a three-level jagged long array. Each level is allocated separately,
		/// so inner arrays can be null or of differing lengths.
		/// </summary>
		public long[][][] recordReports_;												// 過去大賞レコード
		public Vector strTable_;														// テーブル型文字列配列
		// データチェック
		public int checkScriptWait_;													// ウェイト
		public int[] checkScriptIndex_;												// スクリプトの現在位置
		/// <summary>
		/// checkScriptData_ is a jagged array of BaseData. The inner arrays are allocated on their
		/// own.
		/// </summary>
		public BaseData[][] checkScriptData_;											// チェック用スクリプトデータ
		// 結果発表
		public Boolean takeEnding_;													// 結果発表の情報を容れる
		public int[] takeThemeLevel_;													// テーマレベル
		public int[] takeThemeCount_;													// テーマ出現回数
		public int[] takeKeywordLevel_;												// サブテーマレベル
		public int[] takeKeywordCount_;												// サブテーマ出現回数
		/// <summary>
		/// Both of these are jagged Boolean arrays. Each inner row starts as null until allocated,
		/// and allocated entries start false.
		/// </summary>
		public Boolean[][] takeFindThemeKeyword_;										// テーマ・サブテーマを発見した取材先を　エリア id x ３で保存
		public Boolean[][] takeFindThemeArea_;											// テーマ・サブテーマを発見した取材先を　エリア id x ３で保存
		public Boolean[] takeEmploy_;													// 当年の雇用記録を持つ
		public int[] takeShopLevel_;													// 集客向上レベル
		public Boolean[] takeGetItems_;												// 所有していたアイテム
		// その他
		public Boolean shellSofcoDebug_;												// 取材用袴産出器
		/// <summary>
		/// saveLine_ is an int counter that starts at zero.
		/// </summary>
		public int saveLine_;															// テキスト出力
		// 文字列から何か返すための配列用バッファ
		public String scriptArgStrings_;
		/// <summary>
		/// scriptArgStrings_ is a single string, while scriptArgInts_ is an int array. Both start
		/// as null.
		/// </summary>
		public int[] scriptArgInts_;

		// BGM停機定数
		private int[] playSeFinal_table;				// 静止テーブル
		// 取材でつかう
		private Image imgOutline1_;					// ワークフォーム
		/// <summary>
		/// The outline images and graphics are private pairs: Outline1, Outline2 and Temporary each
		/// keep an Image next to a Graphics.
		/// </summary>
		private Graphics graOutline1_;					// ウォークフォーム
		private Image imgOutline2_;					// ワークフォーム
		private Graphics graOutline2_;					// ウォークフォーム
		private Image imgTemporary_;					// 一時的な転載器
		private Graphics graTemporary_;				// 一時的な転載器
		/// <summary>
		/// bakTemporary_ is a third private Graphics held next to the temporary image pair.
		/// </summary>
		private Graphics bakTemporary_;				// バックアップ
		// 作業用バッファ
		private static int[][] drawLayout_result;
		/// <summary>
		/// These work buffers are static, so one copy is shared by every AppData instance, and
		/// whatever one call leaves in them is still there at the next call.
		/// </summary>
		private static int[][] getBookImage_pixels1;
		private static int[][] getBookImage_pixels2;
		private static Boolean[][] getBookImage_trans;
		private static Image getBookImage_img;
		private static Graphics getBookImage_gra;
		/// <summary>
		/// Unlike the surrounding work buffers, beginWatchTownChange_param is an instance field, so
		/// each AppData holds its own copy.
		/// </summary>
		private int[][] beginWatchTownChange_param;
		/// <summary>
		/// The two explore-power buffers are static. They are shared across instances and keep
		/// their contents between uses.
		/// </summary>
		private static int[][] getExplorePower_tmp;
		private static int[] getExplorePower_tmp2;
	}
}

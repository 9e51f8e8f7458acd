/*
 * Runs the non-drawing side of the single AppData object: start-up, resetting for a new game,
 * money and report totals, knowledge points, time and season, event scripts, popups and sound. An
 * event runs through ExecEvent, then ExecuteScript, then RunScript. RunScript reads int[][]
 * command rows and resolves placeholder arguments through ScriptArg. A TALK or WAIT row stops the
 * run and saves the rest as a DelayEvent, either on the talk window or in delayEvents_. Windows
 * opened by scripts go through PushForm, which uses pushedForms_ and pushBelow_ so that windows
 * opened together, or opened by a resumed talk, appear in the order they were opened. NewGame must
 * reload the tables before ResetGameObjects sizes eventNum_ from eventData_.
 */
using System;
using java.lang;
using java.util;
using bririlin.unity.util;
using bririlin.unity.ui;
using bririlin.common.cfg;
using form;
using data;
using game;

namespace main
{
	/// <summary>
	/// AppData の描画以外の処理：生成・新規ゲーム・フラグ・お金と知識データ・
	/// イベントとスクリプト・ポップアップ・時刻と季節・サウンド。
	/// （人物・取材・担当・記録などは AppData.Staff.cs、セーブは AppData.Save.cs）
	/// </summary>
	public partial class AppData {
		// ≪スクリプト≫
		// スクリプトは int[][]：一行が一命令 { 命令, 引数... }。
		// 引数が SCRIPT_ARG - k（k = 0..99）のときは整数引数 argi[k] に置き換える。
		public const int SCRIPT_ARG = -999000;
		/// <summary>
		/// RunScript has a case only for the opcodes listed here; a row whose opcode matches no
		/// case is passed over with no effect.
		/// </summary>
		public const int SCRIPT_MONEY = 0;					// お金 金額 [報告書区分]
		public const int SCRIPT_TALK = 1;					// 会話 talks_ 番号（閉じるまで中断）
		public const int SCRIPT_WAIT = 2;					// 待ち フレーム数（残りは DelayEvent へ）
		public const int SCRIPT_FLAG = 3;					// フラグを立てる
		public const int SCRIPT_SETINT = 4;					// save_.ints[slot] = value
		public const int SCRIPT_ADDINT = 5;					// save_.ints[slot] += value
		public const int SCRIPT_NEW = 6;					// 表の行を使えるようにする 種類 ID
		public const int SCRIPT_EVENT = 7;					// イベント実行
		public const int SCRIPT_WINDOW = 8;					// ウィンドウを開く
		public const int SCRIPT_OFFICE = 9;					// 事務所移転
		public const int SCRIPT_SE = 10;					// 効果音
		public const int SCRIPT_CHARA = 11;					// 会話相手
		public const int SCRIPT_STATUS = 12;				// 記者の能力 種類 増減
		public const int SCRIPT_ENERGY = 13;				// 記者の体力 増減
		public const int SCRIPT_PARAM = 14;					// 制作中の雑誌の値 種類 増減
		public const int SCRIPT_EVENTNUM = 15;				// イベント回数を設定
		public const int SCRIPT_TOWNMONEY = 16;				// 区のお金
		public const int SCRIPT_POPUP = 17;					// ポップアップ 種類 talks_ 番号
		public const int SCRIPT_POINT = 19;					// 知識データ
		public const int SCRIPT_ITEM = 24;					// アイテム ID 個数
		public const int SCRIPT_GIFT = 32;					// 取材のお金（ポップアップ付き）

		// 表の種類（SCRIPT_NEW）と「新しい…」のお知らせ
		public const int DATAKIND_AREA = 0;
		public const int DATAKIND_THEME = 1;
		public const int DATAKIND_KEYWORD = 2;
		public const int DATAKIND_SPOT = 3;
		public const int DATAKIND_SERIAL = 4;
		public const int DATAKIND_PROJECT = 5;
		public const int DATAKIND_BANK = 9;
		public const int DATAKIND_CITY = 10;
		/// <summary>
		/// FindData has no case for DATAKIND_ITEM, so an item row is still marked found but no
		/// notice window opens for it.
		/// </summary>
		public const int DATAKIND_ITEM = 11;
		public const int DATAKIND_AWARD = 13;

		// 開始時の所持金（万円）
		public const int START_MONEY = 2000;
		// 知識データの上限
		public const int POINT_MAX = 999;

		// 唯一のインスタンス
		private static AppData instance_;

		// 表示待ちポップアップ（全人物 allHumans_・吹き出し fukidashiHideFrame_ は AppData.Draw.cs）
		public Vector popupMessages_;
		// スクリプト引数（GameForm が毎フレーム -1 に戻す）
		public int scriptArgCharacter_ = -1;											// 対象キャラ
		public int scriptArgVisitMoney_ = -1;											// 来訪者の所持金
		public int scriptArgVisitSatisfaction_ = -1;									// 来訪者の満足度
		// AppData が開いたウィンドウ（同じフレームで開いたものを開いた順に見せる）
		private Vector pushedForms_ = new Vector();
		// 続きのスクリプトが開くウィンドウを入れる位置（このフォームのすぐ下）
		private FormBase pushBelow_;

		/// <summary>
		/// 生成：ゲームに依存しない入れ物を作り、システムセーブを読む。
		/// 表（LoadTables）はブートで、ゲームの状態は NewGame / LoadGame で作る。
		/// </summary>
		public AppData()
		{
			// instance_ is set before anything else, so GetInstance already returns this object
			// while the rest of the constructor runs; a second AppData would replace it.
			instance_ = this;
			BaseData.app_ = this;
			sysSave_ = new Property(SYSSAVEI_END, SYSSAVEL_END, SYSSAVES_END);
			save_ = new Property(SAVEI_END, SAVEL_END, SAVES_END);
			popupScriptBuffer_ = new Vector();
			popupMessages_ = new Vector();
			delayEvents_ = new Vector();
			magazines_ = new Vector();
			humans_ = new Vector[] { new Vector(), new Vector() };
			allHumans_ = new Vector();
			exploreObjects_ = new Vector();
			exploreObjectLog_ = new Vector();
			exploreFinishInfo_ = new int[1];
			exploreMembers_ = new int[0][];
			exploreLastMembers_ = new int[0];
			fukidashiHideFrame_ = new int[FUKIDASHI_END];
			Util.ArrayInit(fukidashiHideFrame_, 10000);
			checkScriptIndex_ = new int[8];
			beginWatchTownChange_param = null;
			// Defaults are written before LoadSystem, so a load that throws leaves the defaults in
			// place for anything it did not write; the exception is only logged, and only when
			// Config.PRINT is true.
			InitSystem();
			try {
				LoadSystem();
			} catch (Exception e) {
				if (Config.PRINT) {
					bririlin.unity.util.Log.Info(e);
				}
			}
		}

		// インスタンス
		public static AppData GetInstance()
		{
			return instance_;
		}

		// システムセーブの初期値
		private void InitSystem()
		{
			sysSave_.ints[SYSSAVEI_VER] = 1;
			// Sound levels start at 1; PlaySe, PlayBgm and PlayJingle treat level 0 as muted.
			sysSave_.ints[SYSSAVEI_BGM_LEVEL] = 1;
			sysSave_.ints[SYSSAVEI_SE_LEVEL] = 1;
			sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = -1;
			sysSave_.ints[SYSSAVEI_SCREEN_ORIENTATION] = -1;
			// Every system string starts as an empty string, so none is null.
			for (int i = 0; i < sysSave_.strs.Length; i++) {
				sysSave_.strs[i] = "";
			}
		}

		/// <summary>
		/// 新規ゲーム：表を読み直し、日付・お金・各スロット・区・事務所・スタッフを最初の状態にする。
		/// </summary>
		public void NewGame(string townName, string magazineName)
		{
			// Tables are reloaded first because ResetGameObjects sizes eventNum_ from
			// eventData_.Length.
			LoadTables();
			save_ = new Property(SAVEI_END, SAVEL_END, SAVES_END);
			int[] ints = save_.ints;
			// 4月第1週から（年度末は3月＝月2）
			ints[SAVEI_YEAR] = 0;
			// Months count from 0 for January, so 3 is April; GetSeason gives (3 + 10) % 12 / 3 =
			// 0, which is spring.
			ints[SAVEI_MONTH] = 3;
			ints[SAVEI_WEEK] = 0;
			ints[SAVEI_TIME] = 0;
			ints[SAVEI_FLAG] = 0;
			ints[SAVEI_TALK_CHARA] = -1;
			ints[SAVEI_TALK_OPTION] = -1;
			ints[SAVEI_SAVEDATA_VERSION] = 1;
			ints[SAVEI_INIT] = 1;
			ints[SAVEI_FLOORLEVEL] = 0;
			ints[SAVEI_LAST_MAGAZINE_AREA] = -1;
			ints[SAVEI_LAST_MAGAZINE_THEME] = -1;
			ints[SAVEI_LAST_MAGAZINE_KEYWORD] = -1;
			ints[SAVEI_LAST_MYSTERY_DATA] = -1;
			ints[SAVEI_RECRUIT_ID] = -1;
			ints[SAVEI_LASTYEAR_STAFF_COST] = -1;
			ints[SAVEI_SOFCO_WAIT] = 3;
			ints[SAVEI_LVUPSCRIPT_SPOT] = -1;
			ints[SAVEI_LVUPSCRIPT_LEVEL] = -1;
			ints[SAVEI_MAGAZINE_BEST_RANK] = 100;		// 圏外（GameForm は順位がこれより上がると更新する）
			ints[SAVEI_FIRST_SIT] = 1;
			ints[SAVEI_LAST_COVER] = -1;
			ints[SAVEI_LAST_WRITER] = -1;
			ints[SAVEI_MAGAZINE_BEST_NUMBER] = -1;
			ints[SAVEI_HORAGAI] = -1;
			ints[SAVEI_WALL_ATTACK_FUKIDASHI] = -1;
			ints[SAVEI_FIRSTMAGAZINE_DATE] = -1;
			ints[SAVEI_POPULATION] = 0;
			// START_MONEY is in units of 万円, the same unit YEN uses for display.
			save_.lngs[SAVEL_MONEY] = START_MONEY;
			// The seed comes from the current time in milliseconds, so each new game gets its own
			// seed.
			save_.lngs[SAVEL_SEED] = JSystem.CurrentTimeMillis();
			save_.strs[SAVES_NAME] = magazineName;
			save_.strs[SAVES_TNAME] = townName;
			save_.strs[SAVES_BEST_NAME] = "";

			// The per-game containers are emptied before the town, office level 0 and magazine
			// tendency are set up.
			ResetGameObjects();
			town_ = new Town(townName);
			ChangeOfficeLevel(0);
			UpdateMagazineTendency();
			// A new game always targets the first save slot.
			currentSaveSlot_ = RSSYS_SAVE1;
		}

		// ゲームごとの入れ物を空にする（新規・ロード共通）
		private void ResetGameObjects()
		{
			// eventNum_ has at least EVENT_LAYOFF10 + 1 entries even when eventData_ is null. An
			// existing array that is long enough is kept and only zeroed; for example, with 200
			// event rows and an old array of 250, the 250-entry array is reused.
			int eventMax = Math.Max(eventData_ != null ? eventData_.Length : 0, EVENT_LAYOFF10 + 1);
			if (eventNum_ == null || eventNum_.Length < eventMax) {
				eventNum_ = new int[eventMax];
			}
			Util.ArrayInit(eventNum_, 0);
			popupScriptBuffer_.RemoveAllElements();
			popupMessages_.RemoveAllElements();
			delayEvents_.RemoveAllElements();
			magazines_.RemoveAllElements();
			// Forgetting the old pushedForms_ stops PushForm from treating windows left over from
			// the previous game as its own.
			pushedForms_.RemoveAllElements();
			magazine_ = null;
			magazineAdvertisements_ = new int[3];
			magazineSerials_ = new int[2];
			Util.ArrayInit(magazineAdvertisements_, -1);
			Util.ArrayInit(magazineSerials_, -1);
			magazineTendency_ = new int[] { 3, 3 };
			magazineCoverLog_ = new int[3];
			magazineWriteLog_ = new int[3];
			magazineThemeLog_ = new int[10];
			magazineKeywordLog_ = new int[10];
			magazineAreaLog_ = new int[10];
			Util.ArrayInit(magazineCoverLog_, -1);
			Util.ArrayInit(magazineWriteLog_, -1);
			Util.ArrayInit(magazineThemeLog_, -1);
			Util.ArrayInit(magazineKeywordLog_, -1);
			Util.ArrayInit(magazineAreaLog_, -1);
			subscribers_ = new int[10];
			newsTypes_ = new int[0];
			newsTitles_ = new String[0];
			newsTexts_ = new String[0];
			// recordReports_ is indexed [term][in/out type][report category]. AddReport adds to
			// every term at once, and ClearReport zeroes a single term.
			recordReports_ = new long[REPORTTERM_END][][];
			for (int t = 0; t < REPORTTERM_END; t++) {
				recordReports_[t] = new long[REPORTTYPE_END][];
				for (int k = 0; k < REPORTTYPE_END; k++) {
					recordReports_[t][k] = new long[REPORT_END];
				}
			}
			exploreMode_ = EXPLOREMODE_NONE;
			exploreFrame_ = 0;
			exploreObjects_.RemoveAllElements();
			exploreObjectLog_.RemoveAllElements();
			exploreMembers_ = new int[0][];
			exploreLastMembers_ = new int[0];
			exploreFinishInfo_ = new int[1];
			exploreEvent_ = null;
			exploreEventObject_ = null;
			exploreEventChara_ = null;
			checkScriptWait_ = 0;
			Util.ArrayInit(checkScriptIndex_, 0);
			takeEnding_ = false;
			takeThemeLevel_ = null;
			// With the character argument at -1, SCRIPT_STATUS and SCRIPT_ENERGY do nothing until
			// a caller sets it.
			scriptArgCharacter_ = -1;
			scriptArgVisitMoney_ = -1;
			scriptArgVisitSatisfaction_ = -1;
			RemoveAllHumans();
		}

		// フラグ判定（save_.ints[SAVEI_FLAG] の FLAG_*）
		public bool Check(int flag)
		{
			// This is true when any bit of flag is set. For example, a mask 0b101 against a stored
			// value of 0b100 gives true.
			return (save_.ints[SAVEI_FLAG] & flag) != 0;
		}

		// ≪お金≫
		// 入金：報告書の区分（REPORT_*）に収入として記録
		public void AddMoney(long money, int report)
		{
			// A negative deposit becomes an expense of the same size: AddMoney(-30, r) calls
			// SubMoney(30, r) and records the 30 under REPORTTYPE_OUT.
			if (money < 0) {
				SubMoney(-money, report);
				return;
			}
			save_.lngs[SAVEL_MONEY] += money;
			save_.lngs[SAVEL_YEAR_PROFIT] += money;
			AddReport(REPORTTYPE_IN, report, money);
		}

		// 出金：報告書の区分（REPORT_*）に支出として記録。危険水域と赤字でイベント
		public void SubMoney(long money, int report)
		{
			if (money < 0) {
				// 負の費用（アルバイトなど）は払わない。受け取るのは呼び出し側の AddMoney（SubForm 26）
				return;
			}
			long before = save_.lngs[SAVEL_MONEY];
			save_.lngs[SAVEL_MONEY] -= money;
			save_.lngs[SAVEL_YEAR_PROFIT] -= money;
			AddReport(REPORTTYPE_OUT, report, money);
			long after = save_.lngs[SAVEL_MONEY];
			// Only a payment that crosses a threshold raises an event. If one payment takes the
			// balance from 0 or above to below 0, only the deficit event fires, because the two
			// checks are an else-if pair. A balance that is already negative raises nothing more.
			if (before >= 0 && after < 0) {
				ExecEvent(EVENT_DEFICIT_BUDGET, YEN(-after));
			} else if (before >= LOW_MONEY && after < LOW_MONEY) {
				save_.ints[SAVEI_DANGER_BUDGET]++;
				// ExecEvent counts the event through EndEvent, so the _FIRST variant runs once and
				// later crossings use EVENT_DANGER_BUDGET. The formatted amount is passed as args
				// and fills <0> in the talk text.
				ExecEvent(CheckAlreadyEvent(EVENT_DANGER_BUDGET_FIRST) ? EVENT_DANGER_BUDGET : EVENT_DANGER_BUDGET_FIRST, YEN(after));
			}
		}

		// 報告書（月間・年間）に記録
		private void AddReport(int type, int report, long money)
		{
			// Any category outside 0..REPORT_END-1 is booked as REPORT_ETC instead.
			if (report < 0 || report >= REPORT_END) {
				report = REPORT_ETC;
			}
			for (int t = 0; t < REPORTTERM_END; t++) {
				// Every term gets the same amount, so the monthly and yearly totals grow together
				// until ClearReport resets one of them.
				recordReports_[t][type][report] += money;
			}
		}

		// 月間（REPORTTERM_MONTH）または年間の報告書を締める
		public void ClearReport(int term)
		{
			for (int k = 0; k < REPORTTYPE_END; k++) {
				// Only the given term is zeroed; totals for the other terms are kept.
				Array.Clear(recordReports_[term][k], 0, recordReports_[term][k].Length);
			}
		}

		// 足りるか
		public bool CheckMoney(long money)
		{
			// An exact balance counts as enough.
			return save_.lngs[SAVEL_MONEY] >= money;
		}

		// ≪区のお金≫
		public bool CheckTownMoney(long money)
		{
			return town_.money_ >= money;
		}

		// 区の支出（区の収支表の今年 [1] に記録）
		public void SubTownMoney(long money)
		{
			// Town money has no lower limit here and can go below zero.
			town_.money_ -= money;
			town_.balanceSheet_[1][REPORTTYPE_OUT] += money;
		}

		// 区の収入
		public void AddTownMoney(long money)
		{
			town_.money_ += money;
			town_.balanceSheet_[1][REPORTTYPE_IN] += money;
		}

		// ≪知識データ≫
		public void AddPoint(int point)
		{
			// The result stays between 0 and POINT_MAX. For example, 990 + 20 gives 999, and 5 -
			// 10 gives 0.
			save_.ints[SAVEI_POINT] = Clamp(save_.ints[SAVEI_POINT] + point, 0, POINT_MAX);
		}

		public void SubPoint(int point)
		{
			// Only the lower bound of 0 is applied here; RunScript calls this with the positive
			// size of a negative point value.
			save_.ints[SAVEI_POINT] = ClampMin(save_.ints[SAVEI_POINT] - point, 0);
		}

		// ≪時刻≫
		// 時（0..23）：一週間がゲームの一日
		public int GetHour()
		{
			// The hour is counted in TIME_HOUR units and wraps at 24; a time of 25 * TIME_HOUR
			// gives hour 1.
			return save_.ints[SAVEI_TIME] / TIME_HOUR % 24;
		}

		// 季節（0 春 3..5月, 1 夏 6..8月, 2 秋 9..11月, 3 冬 12..2月；月 0 = 1月）
		public int GetSeason()
		{
			// Adding 10 moves March (month 2) to 0. December (11) gives 21 % 12 / 3 = 3, winter,
			// and February (1) gives 11 / 3 = 3, also winter.
			return (save_.ints[SAVEI_MONTH] + 10) % 12 / 3;
		}

		// 雑誌を制作中か
		public bool CheckMakingMagazine()
		{
			return magazine_ != null;
		}

		// 社長（KAIRO）が事務所に話しに来られるか：探検中と、ゲーム画面の上に窓が開いている間は来ない
		public bool CheckTalkChiefPossible()
		{
			if (exploreMode_ != EXPLOREMODE_NONE) {
				return false;
			}
			// The chief can come only when the game form exists and is the top form in
			// FormManager.
			return frmGame_ != null && FormManager.GetInstance().GetTopForm() == frmGame_;
		}

		// ≪イベント≫
		// 既に起こったか
		public bool CheckAlreadyEvent(int id)
		{
			// Ids outside eventNum_, or a missing eventNum_, count as not yet happened.
			return eventNum_ != null && id >= 0 && id < eventNum_.Length && eventNum_[id] > 0;
		}

		// 起こさずに済んだことにする
		public void EndEvent(int id)
		{
			if (eventNum_ != null && id >= 0 && id < eventNum_.Length) {
				// The count goes up by one on each call. ExecEvent also calls this, so every
				// executed id counts, even one with no script.
				eventNum_[id]++;
			}
		}

		public void ExecEvent(int id)
		{
			ExecEvent(id, null, null);
		}

		public void ExecEvent(int id, string args)
		{
			ExecEvent(id, args, null);
		}

		/// <summary>
		/// イベント実行：回数を数え、表のスクリプトを args（タブ区切りの文字列引数 &lt;0&gt;..）と
		/// argi（整数引数 ARG0..）で走らせる。
		/// </summary>
		public void ExecEvent(int id, string args, int[] argi)
		{
			// The count is raised before the checks, so an id with no data or no script still
			// counts as happened.
			EndEvent(id);
			if (eventData_ == null || id < 0 || id >= eventData_.Length) {
				return;
			}
			EventData ev = eventData_[id];
			if (ev == null || ev.script_ == null || ev.script_.Length == 0) {
				return;
			}
			// Event scripts always show notices and start at row 0.
			ExecuteScript(ev.script_, true, args, argi, 0);
		}

		// 一行だけのスクリプト（ポップアップ用バッファ）
		public void ExecuteScript(int[] command, bool notice, string args, int[] argi)
		{
			if (command == null || command.Length == 0) {
				return;
			}
			// The command is wrapped as a one-row script. A TALK or WAIT in it leaves no
			// continuation, because pos + 1 equals the length.
			ExecuteScript(new int[][] { command }, notice, args, argi, 0);
		}

		/// <summary>
		/// スクリプト実行。line 行目から順に実行し、会話（TALK）と待ち（WAIT）で中断する。
		/// 続きは会話ウィンドウの delayEvent_ か delayEvents_ に game.DelayEvent として渡す。
		/// notice が true なら「新しい…」「贈り物」のお知らせを出す。
		/// </summary>
		public void ExecuteScript(int[][] script, bool notice, string args, int[] argi, int line)
		{
			if (script == null) {
				return;
			}
			// 会話ウィンドウが閉じて続きを実行しているなら、ここで開くものはそのすぐ後に見せる
			FormBase saved = pushBelow_;
			// A resumed continuation matches a talk window whose saved DelayEvent has the same
			// script array and line. Windows opened by the rest of the script then go in relative
			// to that talk window.
			SubForm parent = FindContinuationParent(script, line);
			if (parent != null) {
				pushBelow_ = parent;
			}
			try {
				RunScript(script, notice, args, argi, line);
			} finally {
				pushBelow_ = saved;
			}
		}

		// 続き（delayEvent_）が script の line 行目である、閉じかけの会話ウィンドウ
		private SubForm FindContinuationParent(int[][] script, int line)
		{
			FormManager fm = FormManager.GetInstance();
			for (int i = 0; i < pushedForms_.Size(); i++) {
				SubForm f = pushedForms_.ElementAt(i) as SubForm;
				// The script is compared by reference, not by content. The window must also still
				// be registered in FormManager.
				if (f != null && f.delayEvent_ != null && f.delayEvent_.script_ == script && f.delayEvent_.line_ == line && fm.IndexOf(f) != -1) {
					return f;
				}
			}
			return null;
		}

		private void RunScript(int[][] script, bool notice, string args, int[] argi, int line)
		{
			// Null or empty rows are skipped without stopping the run.
			for (int pos = line; pos < script.Length; pos++) {
				int[] command = script[pos];
				if (command == null || command.Length == 0) {
					continue;
				}
				int op = command[0];
				// An argument missing from the row reads as 0.
				int arg1 = ScriptArg(command, 1, argi);
				int arg2 = ScriptArg(command, 2, argi);
				switch (op) {
				case SCRIPT_MONEY:
					// Because a missing arg2 reads as 0, the row length decides whether a report
					// category was given; without one it falls back to REPORT_ETC.
					AddMoney(arg1, command.Length > 2 ? arg2 : REPORT_ETC);
					break;
				case SCRIPT_GIFT:
					// A gift is always booked as REPORT_EXPLORE, whatever the row holds.
					AddMoney(arg1, REPORT_EXPLORE);
					if (notice) {
						AddPopupMessage(0, form.MyFormBase.LT("<co=60,100,200><0></co>を獲得", YEN(arg1)));
					}
					break;
				case SCRIPT_TALK: {
						DelayEvent next = null;
						if (pos + 1 < script.Length) {
							// The continuation records the next row, the current talk character,
							// args and argi. A TALK on the last row has nothing to resume.
							next = new DelayEvent(script, pos + 1, 0, -1, save_.ints[SAVEI_TALK_CHARA], args, argi);
						}
						// If the talk row is missing or has fewer than 5 fields, no window opens
						// and the run carries on with the next row.
						if (OpenTalk(arg1, args, next)) {
							return;
						}
					}
					break;
				case SCRIPT_WAIT:
					if (pos + 1 < script.Length) {
						// arg1 is the number of frames to wait. WAIT always ends this run; on the
						// last row nothing is queued.
						delayEvents_.AddElement(new DelayEvent(script, pos + 1, arg1, -1, save_.ints[SAVEI_TALK_CHARA], args, argi));
					}
					return;
				case SCRIPT_FLAG:
					// OR only sets bits; no script command here clears them.
					save_.ints[SAVEI_FLAG] |= arg1;
					break;
				case SCRIPT_SETINT:
					save_.ints[arg1] = arg2;
					break;
				case SCRIPT_ADDINT:
					save_.ints[arg1] += arg2;
					break;
				case SCRIPT_NEW:
					FindData(arg1, arg2, notice);
					break;
				case SCRIPT_EVENT:
					// A nested event that stops on its own TALK or WAIT returns here, and this
					// script then goes on with its next row.
					ExecEvent(arg1, args, argi);
					break;
				case SCRIPT_WINDOW:
					PushForm(new SubForm(arg1));
					break;
				case SCRIPT_OFFICE:
					// When a game form exists, the move is handed to it through removalLevel_ and
					// state 6. Otherwise the office level changes at once.
					if (frmGame_ != null) {
						frmGame_.removalLevel_ = arg1;
						frmGame_.ChangeState(6);
					} else {
						ChangeOfficeLevel(arg1);
					}
					break;
				case SCRIPT_SE:
					PlaySe(arg1);
					break;
				case SCRIPT_CHARA:
					save_.ints[SAVEI_TALK_CHARA] = arg1;
					break;
				case SCRIPT_STATUS:
					// STATUS and ENERGY apply only when scriptArgCharacter_ has been set to
					// something other than -1.
					if (scriptArgCharacter_ != -1) {
						characters_[scriptArgCharacter_].AddStatus(arg1, arg2);
					}
					break;
				case SCRIPT_ENERGY:
					if (scriptArgCharacter_ != -1) {
						Character ch = characters_[scriptArgCharacter_];
						// Energy stays between 0 and the character's status 0.
						ch.energy_ = Clamp(ch.energy_ + arg1, 0, ch.GetStatus(0));
					}
					break;
				case SCRIPT_PARAM:
					if (magazine_ != null) {
						magazine_.ParamUp(arg1, arg2);
					}
					break;
				case SCRIPT_EVENTNUM:
					// This overwrites the count. Setting it to 0 makes CheckAlreadyEvent report
					// the event as not yet happened.
					eventNum_[arg1] = arg2;
					break;
				case SCRIPT_TOWNMONEY:
					// The sign of arg1 chooses between income and expense, and each is booked in
					// the town balance sheet.
					if (arg1 >= 0) {
						AddTownMoney(arg1);
					} else {
						SubTownMoney(-arg1);
					}
					break;
				case SCRIPT_POPUP: {
						// Here arg1 is the popup type and arg2 the talks_ row. Only the first page
						// (field 4) is shown.
						string[] fields = GetTalkPages(arg2, args);
						if (fields != null && fields.Length > 4) {
							AddPopupMessage(arg1, fields[4], -1, -1, 0, 0, false, save_.ints[SAVEI_TALK_CHARA]);
						}
					}
					break;
				case SCRIPT_POINT:
					if (arg1 >= 0) {
						AddPoint(arg1);
					} else {
						SubPoint(-arg1);
					}
					break;
				case SCRIPT_ITEM: {
						ItemData item = itemData_[arg1];
						// With no count given, one item is added. The gift window carries the
						// current talk character when one is set.
						item.AddStock(command.Length > 2 ? arg2 : 1);
						if (notice) {
							SubForm gift = new SubForm(SubForm.TYPE_GIFT);
							gift.item_ = item;
							if (save_.ints[SAVEI_TALK_CHARA] >= 0) {
								gift.chara_ = characters_[save_.ints[SAVEI_TALK_CHARA]];
							}
							PushForm(gift);
						}
					}
					break;
				}
			}
		}

		// 引数（ARGk は argi[k]）
		private static int ScriptArg(int[] command, int index, int[] argi)
		{
			// Positions past the end of the row read as 0.
			if (index >= command.Length) {
				return 0;
			}
			int v = command[index];
			// Values from SCRIPT_ARG down to SCRIPT_ARG - 99 are placeholders. For example,
			// -999003 gives k = 3 and reads argi[3]; a null or shorter argi gives 0.
			if (v <= SCRIPT_ARG && v > SCRIPT_ARG - 100) {
				int k = SCRIPT_ARG - v;
				return (argi != null && k < argi.Length) ? argi[k] : 0;
			}
			return v;
		}

		// talks_ の一行を引数で埋めて分ける："話し手\tオプション\t会話種類\t次\t1頁\t2頁.."
		private string[] GetTalkPages(int index, string args)
		{
			// A null talks_, an out-of-range index or a null row gives null, and callers treat
			// that as nothing to show.
			if (talks_ == null || index < 0 || index >= talks_.Length || talks_[index] == null) {
				return null;
			}
			string str = talks_[index];
			if (args != null) {
				// Placeholders are filled before the row is split on tabs.
				str = Replace(str, args);
			}
			return bririlin.unity.util.StringUtil.Split(str, "\t");
		}

		/// <summary>
		/// 会話ウィンドウを talks_[index] から開く。next は閉じた後に続けるスクリプト。
		/// </summary>
		private bool OpenTalk(int index, string args, DelayEvent next)
		{
			string[] fields = GetTalkPages(index, args);
			// A row needs at least speaker, option, type, next and one page.
			if (fields == null || fields.Length < 5) {
				return false;
			}
			int chr = JInteger.ParseInt(fields[0]);
			int opt = JInteger.ParseInt(fields[1]);
			// -1 falls back to the saved talk value, and then to 0 if that is -1 as well.
			if (chr == -1) {
				chr = save_.ints[SAVEI_TALK_CHARA];
			}
			if (chr == -1) {
				chr = 0;
			}
			if (opt == -1) {
				opt = save_.ints[SAVEI_TALK_OPTION];
			}
			if (opt == -1) {
				opt = 0;
			}
			// Every field from index 4 on is a page, so a row with 7 fields gives 3 pages.
			string[] pages = new string[fields.Length - 4];
			Array.Copy(fields, 4, pages, 0, pages.Length);
			SubForm talk = SubForm.MakeTalkForm(chr, pages[0], args);
			talk.humanCharaIndex_ = chr;
			talk.talkOpt_ = opt;
			talk.talkType_ = JInteger.ParseInt(fields[2]);
			talk.nextIndex_ = JInteger.ParseInt(fields[3]);
			talk.textAry_ = pages;
			talk.textIdx_ = 0;
			talk.talkArg_ = args;
			talk.delayEvent_ = next;
			// Returning true makes RunScript stop; the rest of the script now waits in the
			// window's delayEvent_.
			PushForm(talk);
			return true;
		}

		// 文字列の <0>,<1>.. をタブ区切りの引数で埋める（<co=..> などの書式はそのまま）
		public string Replace(string str, string args)
		{
			if (str == null || args == null) {
				return str;
			}
			string[] values = bririlin.unity.util.StringUtil.Split(args, "\t");
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int i = 0;
			// Only "<" followed by one or more digits and then ">" is replaced. For example,
			// "A<1>B" with args "x\ty" becomes "AyB".
			while (i < str.Length) {
				char ch = str[i];
				if (ch == '<') {
					int j = i + 1;
					while (j < str.Length && str[j] >= '0' && str[j] <= '9') {
						j++;
					}
					// "<>" and tags such as "<co=...>" fail the digit test and are copied
					// unchanged. A number with no matching value, such as "<5>" with 3 values, is
					// dropped.
					if (j > i + 1 && j < str.Length && str[j] == '>') {
						int n = int.Parse(str.Substring(i + 1, j - i - 1));
						if (n < values.Length) {
							sb.Append(values[n]);
						}
						i = j + 1;
						continue;
					}
				}
				sb.Append(ch);
				i++;
			}
			return sb.ToString();
		}

		/// <summary>
		/// 表の行を使えるようにし、notice なら「新しい…」のお知らせを開く。
		/// </summary>
		private void FindData(int kind, int id, bool notice)
		{
			BaseData[] table = GetDataTable(kind);
			if (table == null || id < 0 || id >= table.Length || table[id] == null) {
				return;
			}
			BaseData row = table[id];
			// Only rows whose state_ is 0 are found, so finding a row again does nothing and shows
			// no second notice.
			if (row.state_ != 0) {
				return;
			}
			row.Find();
			if (!notice) {
				return;
			}
			SubForm f = null;
			switch (kind) {
			case DATAKIND_AREA:
				f = new SubForm(SubForm.TYPE_NEW_AREA);
				f.area_ = (AreaData)row;
				break;
			case DATAKIND_THEME:
				f = new SubForm(SubForm.TYPE_NEW_THEME);
				f.theme_ = (ThemeData)row;
				break;
			case DATAKIND_KEYWORD:
				f = new SubForm(SubForm.TYPE_NEW_KEYWORD);
				f.keyword_ = (KeywordData)row;
				break;
			case DATAKIND_SPOT:
				f = new SubForm(SubForm.TYPE_NEW_SPOT);
				f.spot_ = (SpotData)row;
				break;
			case DATAKIND_SERIAL:
				f = new SubForm(SubForm.TYPE_NEW_SERIAL);
				f.serial_ = (SerialData)row;
				break;
			case DATAKIND_PROJECT:
				f = new SubForm(SubForm.TYPE_NEW_PROJECT);
				f.project_ = (ProjectData)row;
				break;
			case DATAKIND_BANK:
				f = new SubForm(SubForm.TYPE_NEW_BANK);
				f.bank_ = (BankData)row;
				break;
			case DATAKIND_CITY:
				f = new SubForm(SubForm.TYPE_NEW_CITY);
				f.city_ = (CityData)row;
				break;
			case DATAKIND_AWARD:
				f = new SubForm(SubForm.TYPE_NEW_AWARD);
				f.award_ = (AwardData)row;
				break;
			}
			if (f != null) {
				// Award notices never carry a talk character.
				if (kind != DATAKIND_AWARD && save_.ints[SAVEI_TALK_CHARA] >= 0) {
					f.chara_ = characters_[save_.ints[SAVEI_TALK_CHARA]];
				}
				PushForm(f);
			}
		}

		/// <summary>
		/// AppData からウィンドウを開く。自分が開いてまだ見せていないもの（loopCounter_ 0）より下、
		/// いちばん上の他のフォームの上に差し込むので、続けて開いたものは開いた順に表示される。
		/// </summary>
		public void PushForm(FormBase f)
		{
			FormManager fm = FormManager.GetInstance();
			// While a resumed script is running, each new window takes the index of the one before
			// it, and becomes the new reference point.
			if (pushBelow_ != null && fm.IndexOf(pushBelow_) != -1) {
				pushedForms_.AddElement(f);
				fm.Insert(f, fm.IndexOf(pushBelow_));
				pushBelow_ = f;
				return;
			}
			// Windows that have since closed are dropped from the list of own windows.
			for (int i = pushedForms_.Size() - 1; i >= 0; i--) {
				if (fm.IndexOf((FormBase)pushedForms_.ElementAt(i)) == -1) {
					pushedForms_.RemoveElementAt(i);
				}
			}
			int index = fm.GetFormsNum();
			// The scan goes down from the top and stops at the first form that is not ours or has
			// already been shown. For example, with [game, A shown, B unshown], B gives index 2,
			// then A stops the scan with index 2.
			for (int i = fm.GetFormsNum() - 1; i >= 0; i--) {
				if (pushedForms_.IndexOf(fm.GetForm(i)) == -1 || ((MyFormBase)fm.GetForm(i)).loopCounter_ > 0) {
					index = i + 1;
					break;
				}
				index = i;
			}
			pushedForms_.AddElement(f);
			fm.Insert(f, index);
		}

		// ≪ポップアップ≫
		// スクリプトを後でポップアップと一緒に実行する { script, 種類, 文, {引数, 待ち} }
		public void AddPopupScriptBuffer(int[] script, int type, string message)
		{
			// The last array holds the talk character at the time of buffering and a counter that
			// starts at 0.
			popupScriptBuffer_.AddElement(new object[] { script, new JInteger(type), message, new int[] { save_.ints[SAVEI_TALK_CHARA], 0 } });
		}

		public void AddPopupMessage(int type, string message)
		{
			AddPopupMessage(type, message, -1, -1, 0, 0, false, 0);
		}

		// ポップアップ追加：{ 種類, フレーム, x, y, 下余白, フラグ, bool, 引数 } と文
		public void AddPopupMessage(int type, string message, int x, int y, int bottom, int flag, bool b, int arg)
		{
			// The frame counter starts at 0, and the bool is stored as 1 or 0. Each message is
			// also passed to AddNews.
			popupMessages_.AddElement(new object[] { new int[] { type, 0, x, y, bottom, flag, b ? 1 : 0, arg }, message });
			AddNews(type, message);
		}

		// 先頭のポップアップだけ時間を進め、出し終わったら消す
		public void UpdatePopupMessage()
		{
			if (popupMessages_.Size() == 0) {
				return;
			}
			// Only the front message advances, so popups show one at a time. Each is removed after
			// POPUP_FRAMES updates.
			object[] msg = (object[])popupMessages_.FirstElement();
			int[] p = (int[])msg[0];
			p[1]++;
			if (p[1] >= POPUP_FRAMES) {
				popupMessages_.RemoveElementAt(0);
			}
		}

		// ≪サウンド≫（フレームワークの代役に渡す。音量 0 なら鳴らさない）
		public void PlaySe(int id)
		{
			// The count goes up even when sound effects are muted.
			playSeCount_++;
			if (sysSave_.ints[SYSSAVEI_SE_LEVEL] == 0) {
				return;
			}
			bririlin.unity.sound.Sound.PlaySe(id);
		}

		public void PlayBgm(int id)
		{
			// -1 stops the music whatever the volume setting.
			if (id == -1) {
				bririlin.unity.sound.Sound.StopBgm();
				return;
			}
			if (sysSave_.ints[SYSSAVEI_BGM_LEVEL] == 0) {
				return;
			}
			bririlin.unity.sound.Sound.PlayBgm(id);
		}

		// ジングル（-1 で止める）
		public void PlayJingle(int id)
		{
			// A stop request (-1) always goes through; a play request is dropped at level 0.
			if (id != -1 && sysSave_.ints[SYSSAVEI_BGM_LEVEL] == 0) {
				return;
			}
			bririlin.unity.sound.Sound.PlayJingle(id);
		}

		private static string YEN(long money)
		{
			// Amounts are shown in 万円, matching START_MONEY's unit.
			return form.MyFormBase.YEN(money, "万円");
		}
	}
}

/*
 * Builds the game tables from tab-separated text files under res. ReadRows splits a file into
 * trimmed cells, ReadTable maps header names onto the row type's public fields by reflection, and
 * ParseValue, ParseInt and ParseScript convert each cell to its field's type. LoadTables reads
 * every table first, then calls Setup on each row, then derives lookups: events by id, the
 * condition-check list, category 0 items, and the flagged bank, projects and character. It then
 * loads talks and the manual. A malformed table throws an exception naming the table, row and
 * column.
 */
using System;
using System.IO;
using System.Reflection;
using java.util;
using data;

namespace main
{
	/// <summary>
	/// 表の読み込み（ブートと新規ゲーム・ロードの最初に LoadTables）。
	///
	/// 表は res/*.txt：タブ区切りで１行１件、# で始まる行はコメント、最初の行は列の名前
	/// （フィールド名から末尾の _ を除いたもの。id 列がなければ行の順番が id）。
	/// 値の書き方：数（int/long）、真偽（1/0）、文字列（\n で改行）、
	/// int[] は「1,2,3」、int[][] は「1,2/3,4」、String[] は「a|b」、空欄は既定値のまま。
	/// 数の代わりに AppData・SubForm の定数名（SAVEI_FLAG、TYPE_SHOP など）も書ける。
	///
	/// スクリプト（名前に script を含む列、int[][]）は「命令 引数 引数; 命令 引数」、
	/// 一行が一命令 { 命令, 引数.. } になる。lvupScripts（int[][][]）はレベルごとに | で区切る。
	/// 命令（AppData.Events.cs の SCRIPT_*）：
	///   MONEY 金額 [報告書区分] / TALK talks_番号 / WAIT フレーム / FLAG ビット /
	///   SETINT 添字 値 / ADDINT 添字 値 / NEW 表の種類 ID / EVENT イベントID / WINDOW SubForm種類 /
	///   OFFICE 事務所レベル / SE 効果音 / CHARA 人物 / STATUS 能力 増減 / ENERGY 増減 /
	///   PARAM 雑誌の値 増減 / EVENTNUM イベントID 回数 / TOWNMONEY 金額 / POPUP 種類 talks_番号 /
	///   POINT 知識ﾃﾞｰﾀ(19) / ITEM 道具 個数(24) / GIFT 金額(32)
	///   引数 ARG0, ARG1.. はイベントの整数引数（SCRIPT_ARG - k として読む）。
	/// 表の種類（NEW）：0 エリア 1 テーマ 2 サブテーマ 3 お店 4 連載 5 事業 6 教育 7 宣伝 8 求人
	///   9 銀行 10 区 11 道具 12 職業 13 賞。
	/// 会話 talks_（talks.txt）：「番号 話し手 オプション 会話種類 次の番号 1頁 2頁..」
	/// （話し手 -1 は save_.ints[SAVEI_TALK_CHARA]、次 -1 で終わり、頁の &lt;0&gt;.. は引数）。
	/// </summary>
	public partial class AppData {
		// 命令の名前（添字が命令の番号）
		private static readonly String[] SCRIPT_NAMES = {
			"MONEY", "TALK", "WAIT", "FLAG", "SETINT", "ADDINT", "NEW", "EVENT", "WINDOW", "OFFICE",
			"SE", "CHARA", "STATUS", "ENERGY", "PARAM", "EVENTNUM", "TOWNMONEY", "POPUP", "", "POINT",
			"", "", "", "", "ITEM", "", "", "", "", "", "", "", "GIFT"
		};
		// イベント ID の上限（eventData_ と eventNum_ の長さ）
		public const int EVENT_MAX = 420;

		/// <summary>
		/// res の表を全部読み、AppData の表の配列と文字列配列を作り直す。
		/// </summary>
		public void LoadTables()
		{
			// Set before any row is created or set up, so row code can reach this AppData.
			BaseData.app_ = this;
			cultureData_ = ReadTable<CultureData>("cultureData");
			jobData_ = ReadTable<JobData>("jobData");
			characters_ = ReadTable<Character>("characters");
			itemData_ = ReadTable<ItemData>("itemData");
			recruitData_ = ReadTable<RecruitData>("recruitData");
			bankData_ = ReadTable<BankData>("bankData");
			spotData_ = ReadTable<SpotData>("spotData");
			serialData_ = ReadTable<SerialData>("serialData");
			articleData_ = ReadTable<ArticleData>("articleData");
			areaData_ = ReadTable<AreaData>("areaData");
			themeData_ = ReadTable<ThemeData>("themeData");
			keywordData_ = ReadTable<KeywordData>("keywordData");
			awardData_ = ReadTable<AwardData>("awardData");
			publicityData_ = ReadTable<PublicityData>("publicityData");
			cityData_ = ReadTable<CityData>("cityData");
			exploreEventData_ = ReadTable<ExploreEventData>("exploreEventData");
			projectData_ = ReadTable<ProjectData>("projectData");
			trainingData_ = ReadTable<TrainingData>("trainingData");
			// イベントは ID で引く
			EventData[] events = ReadTable<EventData>("eventData");
			// Events are stored by id rather than row order. An id of EVENT_MAX or more throws, a
			// repeated id keeps the later row, and unused slots stay null.
			eventData_ = new EventData[EVENT_MAX];
			for (int i = 0; i < events.Length; i++) {
				eventData_[events[i].id_] = events[i];
			}
			// Event counters start from zero on every load.
			eventNum_ = new int[EVENT_MAX];

			// Setup runs only after every table is read. eventData_ is not in GetTables, so event
			// rows are neither set up here nor added to the condition list.
			BaseData[][] tables = GetTables();
			Vector terms = new Vector();
			for (int t = 0; t < tables.Length; t++) {
				for (int i = 0; i < tables[t].Length; i++) {
					tables[t][i].Setup();
					if (tables[t][i].term_.Length > 0) {
						terms.AddElement(tables[t][i]);
					}
				}
			}
			// 出現条件のある行（毎フレーム先頭から調べ直す組 1 に入れる）
			BaseData[] checks = new BaseData[terms.Size()];
			for (int i = 0; i < checks.Length; i++) {
				checks[i] = (BaseData)terms.ElementAt(i);
			}
			// Group 0 is empty, and group 1 holds every row with a non-empty term_ in GetTables
			// order.
			checkScriptData_ = new BaseData[][] { new BaseData[0], checks };
			checkScriptIndex_ = new int[checkScriptData_.Length];
			checkScriptWait_ = 0;

			Vector items = new Vector();
			for (int i = 0; i < itemData_.Length; i++) {
				// itemTable_ keeps only category 0 items, in table order.
				if (itemData_[i].category_ == 0) {
					items.AddElement(itemData_[i]);
				}
			}
			itemTable_ = new ItemData[items.Size()];
			for (int i = 0; i < itemTable_.Length; i++) {
				itemTable_[i] = (ItemData)items.ElementAt(i);
			}
			sofcoBank_ = null;
			for (int i = 0; i < bankData_.Length; i++) {
				// There is no break, so if several banks carry flag 2 the last one wins, and if
				// none does sofcoBank_ stays null.
				if (bankData_[i].Check(2)) {
					sofcoBank_ = bankData_[i];
				}
			}
			mergerProject_ = null;
			exchangeProject_ = null;
			for (int i = 0; i < projectData_.Length; i++) {
				// Takes the first project with flag 4 and the first with flag 8, and one row can
				// fill both.
				if (projectData_[i].Check(4) && mergerProject_ == null) {
					mergerProject_ = projectData_[i];
				}
				if (projectData_[i].Check(8) && exchangeProject_ == null) {
					exchangeProject_ = projectData_[i];
				}
			}
			// Defaults to 0 when no character has FLAG_BRIRILIN, and if several do, the last one
			// wins.
			charaBririlin_ = 0;
			characterSource_ = new String[characters_.Length];
			for (int i = 0; i < characters_.Length; i++) {
				if (characters_[i].Check(Character.FLAG_BRIRILIN)) {
					charaBririlin_ = i;
				}
				characterSource_[i] = characters_[i].source_;
			}

			// 会話
			String[][] rows = ReadRows("talks");
			int talkNum = 0;
			for (int i = 1; i < rows.Length; i++) {
				// Row 0 is the header, so the scan starts at 1. The array is sized by the largest
				// talk number plus one, so gaps in the numbering stay null.
				talkNum = Math.Max(talkNum, ParseInt(rows[i][0]) + 1);
			}
			talks_ = new String[talkNum];
			for (int i = 1; i < rows.Length; i++) {
				String[] cols = new String[rows[i].Length - 1];
				Array.Copy(rows[i], 1, cols, 0, cols.Length);
				// Every column after the number is joined back with tabs into one string.
				talks_[ParseInt(rows[i][0])] = String.Join("\t", cols);
			}
			// 遊び方（１行１頁）
			rows = ReadRows("manual");
			// The manual's first row is also a header, and each later row's first cell is one
			// page.
			manualTexts_ = new String[rows.Length - 1];
			for (int i = 1; i < rows.Length; i++) {
				manualTexts_[i - 1] = rows[i][0];
			}
		}

		// 表の種類（SCRIPT_NEW の種類）ごとの配列
		public BaseData[] GetDataTable(int kind)
		{
			// Kinds without a named constant are written as numbers, and an unknown kind returns
			// null.
			switch (kind) {
			case DATAKIND_AREA: return areaData_;
			case DATAKIND_THEME: return themeData_;
			case DATAKIND_KEYWORD: return keywordData_;
			case DATAKIND_SPOT: return spotData_;
			case DATAKIND_SERIAL: return serialData_;
			case DATAKIND_PROJECT: return projectData_;
			case 6: return trainingData_;
			case 7: return publicityData_;
			case 8: return recruitData_;
			case DATAKIND_BANK: return bankData_;
			case DATAKIND_CITY: return cityData_;
			case DATAKIND_ITEM: return itemData_;
			case 12: return jobData_;
			case DATAKIND_AWARD: return awardData_;
			}
			return null;
		}

		private BaseData[][] GetTables()
		{
			// This order decides the order of the Setup calls and of the condition list.
			return new BaseData[][] {
				cultureData_, jobData_, characters_, itemData_, recruitData_, bankData_, spotData_,
				serialData_, articleData_, areaData_, themeData_, keywordData_, awardData_,
				publicityData_, cityData_, exploreEventData_, projectData_, trainingData_
			};
		}

		// 表の読み込み：列の名前のフィールドに値を入れる
		private static T[] ReadTable<T>(String name) where T : BaseData, new()
		{
			String[][] rows = ReadRows(name);
			String[] header = rows[0];
			FieldInfo[] fields = new FieldInfo[header.Length];
			for (int c = 0; c < header.Length; c++) {
				// A column named foo maps to the public field foo_, and a column without such a
				// field throws before any row is read.
				fields[c] = typeof(T).GetField(header[c] + "_");
				if (fields[c] == null) {
					throw new Exception(name + ": unknown column " + header[c]);
				}
			}
			T[] table = new T[rows.Length - 1];
			for (int r = 1; r < rows.Length; r++) {
				T row = new T();
				// id_ starts as the row position, and a table with an id column overwrites it when
				// that cell is parsed.
				row.id_ = r - 1;
				// Rows shorter than the header leave the remaining fields at their defaults, and
				// cells beyond the header are ignored.
				for (int c = 0; c < header.Length && c < rows[r].Length; c++) {
					if (rows[r][c].Length == 0) {
						continue;
					}
					try {
						fields[c].SetValue(row, ParseValue(fields[c], rows[r][c]));
					} catch (Exception e) {
						// The row number counts data rows from 1, after comment and blank lines
						// have been dropped.
						throw new Exception(name + " row " + r + " column " + header[c] + ": " + e.Message);
					}
				}
				table[r - 1] = row;
			}
			return table;
		}

		// 行と列（# の行と空行は除く、[0] が列の名前）
		private static String[][] ReadRows(String name)
		{
			String path = Path.Combine(AppContext.BaseDirectory, "res", name + ".txt");
			Vector rows = new Vector();
			foreach (String line in File.ReadAllLines(path)) {
				// Only lines whose very first character is # are comments, so an indented # line
				// is kept.
				if (line.Trim().Length == 0 || line.StartsWith("#")) {
					continue;
				}
				String[] cols = line.Split('\t');
				for (int c = 0; c < cols.Length; c++) {
					// Each cell is trimmed first, then a literal backslash-n becomes a newline.
					cols[c] = cols[c].Trim().Replace("\\n", "\n");
				}
				rows.AddElement(cols);
			}
			String[][] result = new String[rows.Size()][];
			for (int i = 0; i < result.Length; i++) {
				result[i] = (String[])rows.ElementAt(i);
			}
			return result;
		}

		private static object ParseValue(FieldInfo field, String text)
		{
			Type t = field.FieldType;
			// Checked before the plain int[][] case, so script columns are parsed as commands
			// rather than comma lists.
			if (t == typeof(int[][]) && field.Name.ToLower().Contains("script")) {
				return ParseScript(text);
			}
			if (t == typeof(int[][][])) {
				String[] levels = text.Split('|');
				int[][][] scripts = new int[levels.Length][][];
				for (int i = 0; i < levels.Length; i++) {
					scripts[i] = ParseScript(levels[i]);
				}
				return scripts;
			}
			if (t == typeof(int)) {
				return ParseInt(text);
			}
			if (t == typeof(long)) {
				// Long columns go through ParseInt, so they accept only int-range values.
				return (long)ParseInt(text);
			}
			if (t == typeof(bool)) {
				// Only 1 or true gives true, and any other non-empty text gives false.
				return text == "1" || text == "true";
			}
			if (t == typeof(String)) {
				return text;
			}
			if (t == typeof(String[])) {
				return text.Split('|');
			}
			if (t == typeof(int[])) {
				return ParseInts(text);
			}
			if (t == typeof(int[][])) {
				// For example, 1,2/3,4 becomes { {1,2}, {3,4} }.
				String[] groups = text.Split('/');
				int[][] result = new int[groups.Length][];
				for (int i = 0; i < groups.Length; i++) {
					result[i] = ParseInts(groups[i]);
				}
				return result;
			}
			throw new Exception("unsupported field type " + t);
		}

		private static int[] ParseInts(String text)
		{
			// Blank text gives an empty array, not { 0 }.
			if (text.Trim().Length == 0) {
				return new int[0];
			}
			String[] parts = text.Split(',');
			int[] result = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				result[i] = ParseInt(parts[i]);
			}
			return result;
		}

		// 数、ARGk、AppData・SubForm の定数名
		private static int ParseInt(String text)
		{
			String s = text.Trim();
			int value;
			// Plain decimal is tried first, then 0x hex, then ARGk, then a named constant.
			if (int.TryParse(s, out value)) {
				return value;
			}
			if (s.StartsWith("0x")) {
				return Convert.ToInt32(s.Substring(2), 16);
			}
			if (s.StartsWith("ARG")) {
				// ARG2 becomes SCRIPT_ARG - 2, and ARG0 is SCRIPT_ARG itself.
				return SCRIPT_ARG - int.Parse(s.Substring(3));
			}
			Type[] owners = { typeof(AppData), typeof(form.SubForm) };
			for (int i = 0; i < owners.Length; i++) {
				// Looks for a public static int field on AppData, then on SubForm, including
				// inherited ones, and skips fields of other types.
				FieldInfo f = owners[i].GetField(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
				if (f != null && f.FieldType == typeof(int)) {
					return (int)f.GetValue(null);
				}
			}
			throw new Exception("bad number " + s);
		}

		/// <summary>
		/// スクリプトの文字列「命令 引数..; 命令 引数..」を int[][] にする。
		/// </summary>
		private static int[][] ParseScript(String text)
		{
			Vector rows = new Vector();
			foreach (String command in text.Split(';')) {
				// Tokens are split on spaces, and repeated spaces or empty commands between
				// semicolons are ignored.
				String[] tokens = command.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length == 0) {
					continue;
				}
				int[] row = new int[tokens.Length];
				// A command name maps to its SCRIPT_NAMES index, and an unknown name is parsed as
				// a number or constant, so 19 acts like POINT. For example, MONEY 100; WAIT 30
				// gives { {0,100}, {2,30} }.
				row[0] = Array.IndexOf(SCRIPT_NAMES, tokens[0]);
				if (row[0] < 0 || tokens[0].Length == 0) {
					row[0] = ParseInt(tokens[0]);
				}
				for (int i = 1; i < tokens.Length; i++) {
					row[i] = ParseInt(tokens[i]);
				}
				rows.AddElement(row);
			}
			int[][] result = new int[rows.Size()][];
			for (int i = 0; i < result.Length; i++) {
				result[i] = (int[])rows.ElementAt(i);
			}
			return result;
		}
	}
}

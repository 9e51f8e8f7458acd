/*
 * Writes system and game state as binary records in the record store, and reads them back. Each
 * record starts with a magic string; a game record then holds the save_ Property, named AppData
 * fields, an exploration flag and every row of each public BaseData[] table. Fields are written as
 * "DeclaringType.Name" keys with type-tagged values, and loading matches them against the current
 * classes, so keys it cannot match are skipped. Within one save, saveObjects_ turns repeated
 * object references into index back-references; table rows are written as table name plus index.
 * Loading first reloads the tables and then overlays the saved values. After that it rebuilds the
 * office from the floor level and, if needed, restarts exploration.
 */
using System;
using System.IO;
using System.Reflection;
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
	/// AppData：セーブとロード（レコードストアの RS_SYSTEM に、RSSYS_SYSSAVE はシステム、
	/// RSSYS_SAVE1/SAVE2/AUTO1/AUTO2 はゲーム）。
	/// ゲームのセーブは save_、表の各行の状態、区、雑誌、遅延イベントなどを
	/// 「名前・型・値」の並びで書くので、クラスの項目が増減しても読める。
	/// 事務所のマップと人物は保存せず、ロード後に事務所の大きさから作り直す。
	/// </summary>
	public partial class AppData {
		private const string SAVE_MAGIC = "TMSAVE";
		/// <summary>
		/// Written after the magic in game records only; LoadGame reads it and does not check it.
		/// </summary>
		private const int SAVE_VERSION = 1;
		public const int SAVEI_AWARD_START = 89;			// 表彰式を始める（月初めのオートセーブから続けても開く）

		// AppData 自身の保存項目
		private static readonly string[] SAVE_FIELDS = {
			"eventNum_", "recordReports_", "subscribers_",
			"magazineAdvertisements_", "magazineSerials_", "magazineTendency_",
			"magazineCoverLog_", "magazineWriteLog_", "magazineThemeLog_", "magazineKeywordLog_", "magazineAreaLog_",
			"magazines_", "magazine_", "delayEvents_", "popupScriptBuffer_", "town_",
			"exploreLastMembers_", "checkScriptWait_", "checkScriptIndex_",
			"takeEnding_", "takeThemeLevel_", "takeThemeCount_", "takeKeywordLevel_", "takeKeywordCount_",
			"takeFindThemeKeyword_", "takeFindThemeArea_", "takeEmploy_", "takeShopLevel_", "takeGetItems_",
			"sofcoBank_", "mergerProject_", "exchangeProject_",
			"newsTypes_", "newsTitles_", "newsTexts_",
		};
		// 探検中なら、ロード後に同じ隊で出直す
		private static readonly string[] SAVE_EXPLORE_FIELDS = {
			"exploreMode_", "exploreArea_", "exploreStage_",
		};
		// 保存しない（作り直す）クラス
		private static readonly string[] SAVE_SKIP_TYPES = { "Human", "Map", "Building", "MeetingManager", "ViewObject" };

		// 書き出し・読み込み中の参照表
		private Vector saveObjects_;

		// ≪システム≫
		public void SaveSystem()
		{
			// The system record holds only the magic and sysSave_, with no version. SaveGame
			// rewrites it after every game save so the slot dates, names and money stay in step
			// with the slots.
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms, System.Text.Encoding.UTF8);
			w.Write(SAVE_MAGIC);
			WriteProperty(w, sysSave_);
			w.Flush();
			RecordStore.WriteRecord(RS_SYSTEM, RSSYS_SYSSAVE, ms.ToArray());
		}

		// システムセーブを読む（なければ初期値のまま）
		public void LoadSystem()
		{
			// A missing record or a wrong magic leaves sysSave_ at its current values;
			// ReadProperty fills only the indexes that exist both in the data and in sysSave_.
			byte[] bytes = RecordStore.ReadRecord(RS_SYSTEM, RSSYS_SYSSAVE);
			if (bytes == null) {
				return;
			}
			BinaryReader r = new BinaryReader(new MemoryStream(bytes), System.Text.Encoding.UTF8);
			if (r.ReadString() != SAVE_MAGIC) {
				return;
			}
			ReadProperty(r, sysSave_);
		}

		// ≪ゲーム≫
		/// <summary>
		/// 今のスロット（currentSaveSlot_）にゲームをセーブし、システムセーブにスロットの
		/// 日付・名前・所持金を残す。
		/// </summary>
		public void SaveGame()
		{
			// A slot outside SAVE1..AUTO2 (for example 0 before any save) falls back to SAVE1.
			int slot = currentSaveSlot_;
			if (slot < RSSYS_SAVE1 || slot > RSSYS_AUTO2) {
				slot = RSSYS_SAVE1;
			}
			SaveGame(slot, true);
		}

		/// <summary>
		/// オートセーブ：AUTO1 と AUTO2 の古い方に書く（今のスロットは変えない）。
		/// </summary>
		public void AutoSave()
		{
			// Overwrites AUTO1 when its date is not newer than AUTO2 and AUTO2 exists; otherwise
			// it overwrites AUTO2. A missing AUTO1 is always filled first. For example, AUTO1 at
			// 1023 and AUTO2 at 1031 means AUTO1 is overwritten. Passing false leaves
			// currentSaveSlot_ unchanged.
			int slot = sysSave_.ints[SYSSAVEI_AUTO1_DATE] <= sysSave_.ints[SYSSAVEI_AUTO2_DATE] && HasSaveData(RSSYS_AUTO2) ? RSSYS_AUTO1 : RSSYS_AUTO2;
			if (!HasSaveData(RSSYS_AUTO1)) {
				slot = RSSYS_AUTO1;
			}
			SaveGame(slot, false);
		}

		// slot に書く。current なら今のスロットにする
		private void SaveGame(int slot, bool current)
		{
			// saveLine_ is advanced from 0 to 6 as each stage of the save completes.
			saveLine_ = 0;
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms, System.Text.Encoding.UTF8);
			// A fresh reference list is used for each save. The 'P' indexes are positions in this
			// list, so the reader must add objects in exactly the same order.
			saveObjects_ = new Vector();
			w.Write(SAVE_MAGIC);
			w.Write(SAVE_VERSION);
			saveLine_ = 1;
			WriteProperty(w, save_);
			saveLine_ = 2;
			// The two field groups are read back by two consecutive ReadFields calls in LoadGame,
			// in this order.
			WriteFields(w, this, SAVE_FIELDS);
			WriteFields(w, this, SAVE_EXPLORE_FIELDS);
			// The member count is written only while exploring; LoadGame restarts exploration only
			// when this value is above 0.
			w.Write(exploreMode_ != EXPLOREMODE_NONE ? exploreLastMembers_.Length : 0);
			saveLine_ = 3;
			// Tables come out sorted by name. Each one writes its name and row count, and a false
			// flag stands in for each null row, so row indexes stay aligned on load.
			FieldInfo[] tables = GetTableFields();
			w.Write(tables.Length);
			for (int t = 0; t < tables.Length; t++) {
				BaseData[] rows = (BaseData[])tables[t].GetValue(this);
				w.Write(tables[t].Name);
				w.Write(rows == null ? 0 : rows.Length);
				for (int i = 0; rows != null && i < rows.Length; i++) {
					if (rows[i] == null) {
						w.Write(false);
						continue;
					}
					w.Write(true);
					WriteFields(w, rows[i], null);
				}
			}
			saveLine_ = 4;
			w.Flush();
			saveObjects_ = null;
			RecordStore.WriteRecord(RS_SYSTEM, slot, ms.ToArray());
			saveLine_ = 5;

			int n = GetSlotNumber(slot);
			// Date key = year * 1000 + month * 10 + week; e.g. year 2, month 5, week 3 gives 2053.
			// AutoSave and LoadGame compare these keys numerically to find the newer autosave.
			sysSave_.ints[SYSSAVEI_SAVE1_DATE + n] = save_.ints[SAVEI_YEAR] * 1000 + save_.ints[SAVEI_MONTH] * 10 + save_.ints[SAVEI_WEEK];
			sysSave_.strs[SYSSAVE_NAMES[n]] = save_.strs[SAVES_NAME];
			sysSave_.strs[SYSSAVE_MONEYS[n]] = JString.ValueOf(save_.lngs[SAVEL_MONEY]);
			if (current) {
				sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = slot;
				currentSaveSlot_ = slot;
			}
			SaveSystem();
			saveLine_ = 6;
		}

		/// <summary>
		/// These arrays are ordered SAVE1, SAVE2, AUTO1, AUTO2 to match GetSlotNumber.
		/// </summary>
		private static readonly int[] SYSSAVE_NAMES = { SYSSAVES_SAVE1_NAME, SYSSAVES_SAVE2_NAME, SYSSAVES_AUTO1_NAME, SYSSAVES_AUTO2_NAME };
		private static readonly int[] SYSSAVE_MONEYS = { SYSSAVES_SAVE1_MONEY, SYSSAVES_SAVE2_MONEY, SYSSAVES_AUTO1_MONEY, SYSSAVES_AUTO2_MONEY };

		// スロット（RSSYS_SAVE1..AUTO2）の 0 からの番号
		private static int GetSlotNumber(int slot)
		{
			// Slots are treated as consecutive numbers from RSSYS_SAVE1, as the slot loops also
			// assume; e.g. the third slot gives 2.
			return slot - RSSYS_SAVE1;
		}

		// セーブがあるか
		public bool HasSaveData(int slot)
		{
			// Reads the whole record just to test whether it exists.
			return RecordStore.ReadRecord(RS_SYSTEM, slot) != null;
		}

		// どれかのスロットにセーブがあるか
		public bool ExistSaveData()
		{
			for (int slot = RSSYS_SAVE1; slot <= RSSYS_AUTO2; slot++) {
				if (HasSaveData(slot)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// タイトルの「つづき」：auto でなければ最後にセーブしたスロット、auto なら新しい方の
		/// オートセーブを読む。オートセーブを読んだときも次のセーブは今のスロットに書く。
		/// </summary>
		public bool LoadGame(bool auto)
		{
			// The recorded slot is used if it is in range and has data; otherwise the first manual
			// slot with data is used, or -1 if there is none.
			int current = sysSave_.ints[SYSSAVEI_CURRENT_SAVE];
			if (current < RSSYS_SAVE1 || current > RSSYS_AUTO2 || !HasSaveData(current)) {
				current = -1;
				for (int slot = RSSYS_SAVE1; slot <= RSSYS_SAVE2 && current == -1; slot++) {
					if (HasSaveData(slot)) {
						current = slot;
					}
				}
			}
			int load = current;
			// When auto is set, or when no manual save exists, this picks the autosave with the
			// larger date key. Because the comparison is strict, a tie keeps AUTO1.
			if (auto || load == -1) {
				load = -1;
				for (int slot = RSSYS_AUTO1; slot <= RSSYS_AUTO2; slot++) {
					if (HasSaveData(slot) && (load == -1 || sysSave_.ints[SYSSAVEI_SAVE1_DATE + GetSlotNumber(slot)] > sysSave_.ints[SYSSAVEI_SAVE1_DATE + GetSlotNumber(load)])) {
						load = slot;
					}
				}
			}
			if (load == -1 || !LoadGame(load)) {
				return false;
			}
			// LoadGame(int) has set currentSaveSlot_ to the loaded slot. After an autosave load,
			// this points it back at the manual slot, or at SAVE1 if there is none, so that the
			// next SaveGame does not write into an autosave slot.
			if (current != -1 && current != load) {
				currentSaveSlot_ = current;
			} else if (load >= RSSYS_AUTO1) {
				currentSaveSlot_ = RSSYS_SAVE1;
			}
			return true;
		}

		/// <summary>
		/// セーブしたゲームを読み込む：表を読み直してから保存した状態を重ね、
		/// 事務所と人物を作り直す。セーブがなければ false。
		/// </summary>
		public bool LoadGame(int slot)
		{
			byte[] bytes = RecordStore.ReadRecord(RS_SYSTEM, slot);
			if (bytes == null) {
				return false;
			}
			BinaryReader r = new BinaryReader(new MemoryStream(bytes), System.Text.Encoding.UTF8);
			if (r.ReadString() != SAVE_MAGIC) {
				return false;
			}
			// Version, read and discarded.
			r.ReadInt32();
			// The tables and game objects must be fresh before the overlay, so that row fields and
			// 'R' references land in the newly loaded rows.
			LoadTables();
			ResetGameObjects();
			saveObjects_ = new Vector();
			// The Property is sized by the current END constants. Saved entries beyond them are
			// dropped, and entries the save lacks keep their defaults.
			save_ = new Property(SAVEI_END, SAVEL_END, SAVES_END);
			ReadProperty(r, save_);
			ReadFields(r, this);
			ReadFields(r, this);
			int exploring = r.ReadInt32();
			int tableNum = r.ReadInt32();
			for (int t = 0; t < tableNum; t++) {
				string name = r.ReadString();
				int num = r.ReadInt32();
				// A table name that is not found, or a row index past the current length, still
				// calls ReadFields with null; that call consumes the bytes so the stream stays
				// aligned.
				FieldInfo f = typeof(AppData).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				BaseData[] rows = f != null ? (BaseData[])f.GetValue(this) : null;
				for (int i = 0; i < num; i++) {
					if (!r.ReadBoolean()) {
						continue;
					}
					object row = (rows != null && i < rows.Length) ? rows[i] : null;
					ReadFields(r, row);
				}
			}
			saveObjects_ = null;
			// Grows eventNum_ to at least max(number of events, EVENT_LAYOFF10 + 1) and keeps the
			// saved counts; e.g. a saved length of 40 with 55 events gives 55 entries, the first
			// 40 copied.
			int eventMax = Math.Max(eventData_ != null ? eventData_.Length : 0, EVENT_LAYOFF10 + 1);
			if (eventNum_ == null) {
				eventNum_ = new int[eventMax];
			} else if (eventNum_.Length < eventMax) {
				int[] eventNum = new int[eventMax];
				Array.Copy(eventNum_, eventNum, eventNum_.Length);
				eventNum_ = eventNum;
			}
			currentSaveSlot_ = slot;
			ChangeOfficeLevel(save_.ints[SAVEI_FLOORLEVEL]);
			// exploreMode_ is cleared first, so unless exploration is restarted with the saved
			// area, stage and members, the game loads outside exploration.
			int mode = exploreMode_;
			exploreMode_ = EXPLOREMODE_NONE;
			if (mode != EXPLOREMODE_NONE && exploring > 0) {
				StartExplore(exploreArea_, exploreStage_, exploreLastMembers_);
			}
			return true;
		}

		// Property：ints / lngs / strs
		private static void WriteProperty(BinaryWriter w, Property p)
		{
			// Each of the three arrays is written as a count followed by its values. Every string
			// is preceded by a presence flag so that nulls survive.
			w.Write(p.ints.Length);
			for (int i = 0; i < p.ints.Length; i++) {
				w.Write(p.ints[i]);
			}
			w.Write(p.lngs.Length);
			for (int i = 0; i < p.lngs.Length; i++) {
				w.Write(p.lngs[i]);
			}
			w.Write(p.strs.Length);
			for (int i = 0; i < p.strs.Length; i++) {
				w.Write(p.strs[i] != null);
				if (p.strs[i] != null) {
					w.Write(p.strs[i]);
				}
			}
		}

		private static void ReadProperty(BinaryReader r, Property p)
		{
			// Every written value is read to keep the stream position, but only those that fit the
			// target's arrays are stored.
			int n = r.ReadInt32();
			for (int i = 0; i < n; i++) {
				int v = r.ReadInt32();
				if (i < p.ints.Length) {
					p.ints[i] = v;
				}
			}
			n = r.ReadInt32();
			for (int i = 0; i < n; i++) {
				long v = r.ReadInt64();
				if (i < p.lngs.Length) {
					p.lngs[i] = v;
				}
			}
			n = r.ReadInt32();
			for (int i = 0; i < n; i++) {
				string v = r.ReadBoolean() ? r.ReadString() : null;
				if (i < p.strs.Length) {
					p.strs[i] = v;
				}
			}
		}

		// 表（BaseData の配列）の項目
		private FieldInfo[] GetTableFields()
		{
			Vector v = new Vector();
			// Only public instance fields that are one-dimensional arrays of BaseData types count
			// as tables. Sorting by ordinal name gives the writer a fixed table order.
			FieldInfo[] fields = typeof(AppData).GetFields(BindingFlags.Public | BindingFlags.Instance);
			Array.Sort(fields, (a, b) => string.CompareOrdinal(a.Name, b.Name));
			for (int i = 0; i < fields.Length; i++) {
				Type t = fields[i].FieldType;
				if (t.IsArray && t.GetArrayRank() == 1 && typeof(BaseData).IsAssignableFrom(t.GetElementType())) {
					v.AddElement(fields[i]);
				}
			}
			FieldInfo[] ret = new FieldInfo[v.Size()];
			for (int i = 0; i < ret.Length; i++) {
				ret[i] = (FieldInfo)v.ElementAt(i);
			}
			return ret;
		}

		// 表の行なら { 表の名前, 添字 }
		private object[] FindTableRow(object o)
		{
			// Searches all tables by reference and returns the first match as { name, index }, or
			// null if the object is not a row.
			FieldInfo[] tables = GetTableFields();
			for (int t = 0; t < tables.Length; t++) {
				BaseData[] rows = (BaseData[])tables[t].GetValue(this);
				if (rows == null) {
					continue;
				}
				for (int i = 0; i < rows.Length; i++) {
					if (ReferenceEquals(rows[i], o)) {
						return new object[] { tables[t].Name, i };
					}
				}
			}
			return null;
		}

		// インスタンスの全項目（基底クラスも、static 以外）を名前順に
		private static FieldInfo[] GetInstanceFields(Type type)
		{
			// Walks from the type up to object and collects each level's declared instance fields,
			// so private base-class fields are included. Sorting uses the same
			// "DeclaringType.Name" key that is written, so a base and a subclass field with the
			// same name stay distinct.
			Vector v = new Vector();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				FieldInfo[] fs = t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				for (int i = 0; i < fs.Length; i++) {
					v.AddElement(fs[i]);
				}
			}
			FieldInfo[] ret = new FieldInfo[v.Size()];
			for (int i = 0; i < ret.Length; i++) {
				ret[i] = (FieldInfo)v.ElementAt(i);
			}
			Array.Sort(ret, (a, b) => string.CompareOrdinal(a.DeclaringType.Name + "." + a.Name, b.DeclaringType.Name + "." + b.Name));
			return ret;
		}

		// 項目を「名前 値」で書く（names が null なら全部）
		private void WriteFields(BinaryWriter w, object o, string[] names)
		{
			FieldInfo[] fields;
			if (names != null) {
				// Names that are not found give null and are skipped; the count written first
				// includes only the fields found, so the reader knows how many pairs follow.
				fields = new FieldInfo[names.Length];
				for (int i = 0; i < names.Length; i++) {
					fields[i] = o.GetType().GetField(names[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				}
			} else {
				fields = GetInstanceFields(o.GetType());
			}
			int count = 0;
			for (int i = 0; i < fields.Length; i++) {
				if (fields[i] != null) {
					count++;
				}
			}
			w.Write(count);
			for (int i = 0; i < fields.Length; i++) {
				if (fields[i] == null) {
					continue;
				}
				// Key example: "AppData.eventNum_".
				w.Write(fields[i].DeclaringType.Name + "." + fields[i].Name);
				WriteValue(w, fields[i].GetValue(o));
			}
		}

		private void ReadFields(BinaryReader r, object o)
		{
			int count = r.ReadInt32();
			// With a null target, the values are still read so the stream advances. A value is set
			// only on a name match and a type fit: null only into reference-type fields, otherwise
			// the value must be an instance of the field type. Unmatched names are ignored.
			FieldInfo[] fields = o != null ? GetInstanceFields(o.GetType()) : new FieldInfo[0];
			for (int n = 0; n < count; n++) {
				string name = r.ReadString();
				bool ok;
				object value = ReadValue(r, out ok);
				if (!ok || o == null) {
					continue;
				}
				for (int i = 0; i < fields.Length; i++) {
					if (fields[i].DeclaringType.Name + "." + fields[i].Name != name) {
						continue;
					}
					if (value == null ? !fields[i].FieldType.IsValueType : fields[i].FieldType.IsInstanceOfType(value)) {
						fields[i].SetValue(o, value);
					}
					break;
				}
			}
		}

		// 値を型の印つきで書く
		private void WriteValue(BinaryWriter w, object v)
		{
			// Each value is one tag character followed by its payload; ReadValue switches on the
			// same tags.
			if (v == null) {
				w.Write('N');
			} else if (v is int) {
				w.Write('i');
				w.Write((int)v);
			} else if (v is long) {
				w.Write('l');
				w.Write((long)v);
			} else if (v is bool) {
				w.Write('b');
				w.Write((bool)v);
			} else if (v is float) {
				w.Write('f');
				w.Write((float)v);
			} else if (v is double) {
				w.Write('d');
				w.Write((double)v);
			} else if (v is char) {
				w.Write('c');
				w.Write((char)v);
			} else if (v is string) {
				w.Write('s');
				w.Write((string)v);
			} else if (v is JInteger) {
				w.Write('j');
				w.Write(((JInteger)v).IntValue());
			} else if (v is Array) {
				Array a = (Array)v;
				Type et = v.GetType().GetElementType();
				// A multi-dimensional array, or one with an element type that cannot be saved, is
				// written as 'X'. The reader treats it as not ok, so the field keeps its freshly
				// loaded value.
				if (a.Rank != 1 || !CheckSaveType(et)) {
					w.Write('X');
					return;
				}
				w.Write('A');
				w.Write(et.FullName);
				w.Write(a.Length);
				// int arrays are written raw with no per-element tags; all other element types are
				// tagged one by one, recursively.
				if (et == typeof(int)) {
					int[] ia = (int[])v;
					for (int i = 0; i < ia.Length; i++) {
						w.Write(ia[i]);
					}
				} else {
					for (int i = 0; i < a.Length; i++) {
						WriteValue(w, a.GetValue(i));
					}
				}
			} else if (v is Vector) {
				Vector vec = (Vector)v;
				w.Write('V');
				w.Write(vec.Size());
				for (int i = 0; i < vec.Size(); i++) {
					WriteValue(w, vec.ElementAt(i));
				}
			} else if (v is BaseData && FindTableRow(v) != null) {
				object[] row = FindTableRow(v);
				w.Write('R');
				w.Write((string)row[0]);
				w.Write((int)row[1]);
			} else if (!v.GetType().IsPrimitive && CheckSaveType(v.GetType())) {
				// On its first occurrence an object is written as 'O' with its type name and all
				// its fields. It is added to the list before its fields are written, so a cycle
				// back to it becomes a 'P' index.
				int id = saveObjects_.IndexOf(v);
				if (id != -1) {
					w.Write('P');
					w.Write(id);
					return;
				}
				saveObjects_.AddElement(v);
				w.Write('O');
				w.Write(v.GetType().FullName);
				WriteFields(w, v, null);
			} else {
				w.Write('X');
			}
		}

		// 保存できるクラスか（基本型・配列・Vector と、data / game の物。作り直すものは除く）
		private static bool CheckSaveType(Type t)
		{
			// Primitives, string, object, JInteger and Vector are saveable; arrays follow their
			// element type. Other types count only if they are in the game or data namespace and
			// not named in SAVE_SKIP_TYPES, so game.Human is rejected.
			if (t.IsPrimitive || t == typeof(string) || t == typeof(object) || t == typeof(JInteger) || t == typeof(Vector)) {
				return true;
			}
			if (t.IsArray) {
				return CheckSaveType(t.GetElementType());
			}
			if (t.Namespace != "game" && t.Namespace != "data") {
				return false;
			}
			for (int i = 0; i < SAVE_SKIP_TYPES.Length; i++) {
				if (t.Name == SAVE_SKIP_TYPES[i]) {
					return false;
				}
			}
			return true;
		}

		private static Type FindType(string name)
		{
			// Type.GetType with a bare full name searches only the calling assembly and mscorlib,
			// so the lookup falls back to AppData's assembly.
			Type t = Type.GetType(name);
			if (t == null) {
				t = typeof(AppData).Assembly.GetType(name);
			}
			return t;
		}

		// 値を読む（ok が false なら保存できなかった値）
		private object ReadValue(BinaryReader r, out bool ok)
		{
			ok = true;
			// ok becomes false for 'X', unknown tags, unresolved rows, and arrays or objects whose
			// type cannot be found; callers then skip the value.
			char tag = r.ReadChar();
			switch (tag) {
			case 'N':
				return null;
			case 'i':
				return r.ReadInt32();
			case 'l':
				return r.ReadInt64();
			case 'b':
				return r.ReadBoolean();
			case 'f':
				return r.ReadSingle();
			case 'd':
				return r.ReadDouble();
			case 'c':
				return r.ReadChar();
			case 's':
				return r.ReadString();
			case 'j':
				return new JInteger(r.ReadInt32());
			case 'A': {
					Type et = FindType(r.ReadString());
					int len = r.ReadInt32();
					// If the element type cannot be found, the array is null but its elements are
					// still read to keep the position. Elements that do not fit stay at their
					// default.
					Array a = et != null ? Array.CreateInstance(et, len) : null;
					if (et == typeof(int)) {
						for (int i = 0; i < len; i++) {
							a.SetValue(r.ReadInt32(), i);
						}
						return a;
					}
					for (int i = 0; i < len; i++) {
						bool eok;
						object e = ReadValue(r, out eok);
						if (a != null && eok && (e == null ? !et.IsValueType : et.IsInstanceOfType(e))) {
							a.SetValue(e, i);
						}
					}
					ok = a != null;
					return a;
				}
			case 'V': {
					int len = r.ReadInt32();
					Vector vec = new Vector();
					for (int i = 0; i < len; i++) {
						bool eok;
						object e = ReadValue(r, out eok);
						// Elements that fail to read are dropped, so the Vector can come back
						// shorter than it was saved.
						if (eok) {
							vec.AddElement(e);
						}
					}
					return vec;
				}
			case 'R': {
					string table = r.ReadString();
					int index = r.ReadInt32();
					// Resolved against the tables already reloaded by LoadTables; an index past
					// their current end is not ok.
					FieldInfo f = typeof(AppData).GetField(table, BindingFlags.Public | BindingFlags.Instance);
					BaseData[] rows = f != null ? (BaseData[])f.GetValue(this) : null;
					if (rows == null || index >= rows.Length) {
						ok = false;
						return null;
					}
					return rows[index];
				}
			case 'P':
				// Indexes into saveObjects_, which is filled in the same order as the writer
				// filled it.
				return saveObjects_.ElementAt(r.ReadInt32());
			case 'O': {
					Type t = FindType(r.ReadString());
					object o = null;
					if (t != null) {
						// Uses a parameterless constructor, even a non-public one; if that throws,
						// the object is created without running any constructor. It is registered
						// before its fields are read, matching the writer, and a null is
						// registered for an unknown type so later indexes still line up.
						try {
							o = Activator.CreateInstance(t, true);
						} catch (Exception) {
							o = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
						}
					}
					saveObjects_.AddElement(o);
					ReadFields(r, o);
					ok = o != null;
					return o;
				}
			default:
				ok = false;
				return null;
			}
		}
	}
}

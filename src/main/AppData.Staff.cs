/*
 * Helpers on the shared AppData state for people in the office, hired reporters and their
 * assignments, recruiting, research, expeditions, subscriber and readership changes, town-change
 * windows, moving office, and the high-score and ending records. Most limits look up the office
 * size in save_.ints[SAVEI_FLOORLEVEL] through a clamped index into a per-level table, so
 * ChangeOfficeLevel changes all of them at once. StartExplore fills exploreObjects_ with member,
 * event, gift and bank objects and sets the mode to START, and EndExplore clears that list and
 * starts the re-explore wait. BeginWatchTownChange must run before EndWatchTownChange, which uses
 * up the snapshot.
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
	/// AppData：人物・記者と担当・求人・研究・取材（探検）・購読者と読者層・区の変化・
	/// 事務所移転・記録（ハイスコア、結果発表のデータ）・レイアウト計算。
	/// </summary>
	public partial class AppData {
		// 事務所の大きさ（SAVEI_FLOORLEVEL）ごとの上限
		private static readonly int[] REPORTER_MAX = { 4, 6, 8 };			// 雇える記者
		/// <summary>
		/// These per-level tables are indexed by floor level 0..2, and out-of-range levels are
		/// clamped to the ends, so level 5 reads the last entry.
		/// </summary>
		private static readonly int[] EXPLORER_MAX = { 3, 4, 5 };			// 探検に出られる人数
		private static readonly int[] RESEARCH_MAX = { 1, 2, 3 };			// 同時に研究できる数
		// 探検から戻って次に出られるまで（フレーム：ひと月）
		public const int REEXPLORE_WAIT = 160 * 4;
		// 探検の宝箱の間隔（探検の距離）
		private const int EXPLORE_GIFT_STEP = 200;

		// ≪人物≫
		// 事務所に人を出す（type 0:スタッフ 1:みな子・社長などの常駐）
		public Human CreateHuman(int type, int chara)
		{
			// The new human goes into both its type list and allHumans_, so humans_[type] must
			// already exist.
			Human human = new Human(type, chara);
			humans_[type].AddElement(human);
			allHumans_.AddElement(human);
			return human;
		}

		// キャラの人物（いなければ null）
		public Human SearchHuman(int chara)
		{
			// Linear search in insertion order, so if two humans share a character, the one added
			// first is returned.
			for (int i = 0; i < allHumans_.Size(); i++) {
				Human human = (Human)allHumans_.ElementAt(i);
				if (human.characterIndex_ == chara) {
					return human;
				}
			}
			return null;
		}

		// 事務所から消す
		public void RemoveHuman(Human human)
		{
			// Removes the human from every type list, so the caller need not know its type.
			for (int i = 0; i < humans_.Length; i++) {
				humans_[i].RemoveElement(human);
			}
			allHumans_.RemoveElement(human);
		}

		// 全員消す（次のフレームで GameForm が入口から出し直す）
		private void RemoveAllHumans()
		{
			for (int i = 0; i < humans_.Length; i++) {
				humans_[i].RemoveAllElements();
			}
			allHumans_.RemoveAllElements();
		}

		// ≪記者≫
		// 担当（0:特集 1:広告）の雇用中キャラＩＤ
		public int[] GetChargers(int charge)
		{
			// State 2 counts as hired, and ids come back in character-table order.
			Vector ids = new Vector();
			for (int i = 0; i < characters_.Length; i++) {
				Character c = characters_[i];
				if (c.state_ == 2 && c.charge_ == charge) {
					ids.AddElement(new JInteger(c.id_));
				}
			}
			return Util.IntegerVectorToIntAry(ids);
		}

		public int[] GetFeatureChargers()
		{
			return GetChargers(0);
		}

		public int[] GetAdvertiseChargers()
		{
			return GetChargers(1);
		}

		// 一つの担当に入れる人数：雇える記者全員
		public int GetChargeMax()
		{
			// A single assignment can therefore hold every reporter the office can hire, for
			// example 6 at floor level 1.
			return GetReporterMax();
		}

		// 雇える記者の数（事務所の大きさで決まる）
		public int GetReporterMax()
		{
			// Clamp guards the index: a floor level of -1 reads 4, and one of 7 reads 8.
			return REPORTER_MAX[Clamp(save_.ints[SAVEI_FLOORLEVEL], 0, REPORTER_MAX.Length - 1)];
		}

		// 雇用中の記者の数
		public int GetReporterNum()
		{
			int num = 0;
			for (int i = 0; i < characters_.Length; i++) {
				if (characters_[i].state_ == 2) {
					num++;
				}
			}
			return num;
		}

		// 雇用中の記者の年俸の合計（万円）
		public int GetReportersUpkeep()
		{
			int upkeep = 0;
			for (int i = 0; i < characters_.Length; i++) {
				if (characters_[i].state_ == 2) {
					upkeep += characters_[i].cost_;
				}
			}
			return upkeep;
		}

		/// <summary>
		/// 求人の応募者：雇われていない人の中から格が rank 以下の人を最大 num 人、無作為に。
		/// みな子・社長・町の顔ぶれ・ほら貝の人は応募しない。
		/// </summary>
		public Vector GetRecruitList(int rank, int num)
		{
			Vector candidates = new Vector();
			for (int i = 0; i < characters_.Length; i++) {
				Character c = characters_[i];
				// The fixed characters and the row at charaBririlin_ are never candidates.
				if (c.id_ == CHARA_MINAKO || c.id_ == CHARA_CHEIF || i == charaBririlin_) {
					continue;
				}
				// Also skipped are hired characters, anyone with a pending talk_, and rows flagged
				// common or FLAG_BRIRILIN.
				if (c.state_ == 2 || c.talk_ != -1 || c.Check(Character.FLAG_COMMON) || c.Check(Character.FLAG_BRIRILIN)) {
					continue;
				}
				if (c.rank_ > rank) {
					continue;
				}
				candidates.AddElement(new JInteger(c.id_));
			}
			Vector list = new Vector();
			// Draws without replacement: each pick is removed from candidates, so no id repeats.
			// With fewer than num candidates the list is shorter, and num of 0 or less gives an
			// empty list.
			while (list.Size() < num && candidates.Size() > 0) {
				int r = Util.Random(candidates.Size());
				JInteger id = (JInteger)candidates.ElementAt(r);
				candidates.RemoveElementAt(r);
				Character c = characters_[id.IntValue()];
				// A state 0 character is marked found by Find() as soon as it is offered, before
				// the player chooses.
				if (c.state_ == 0) {
					c.Find();
				}
				list.AddElement(id);
			}
			return list;
		}

		// ≪研究≫
		// { 研究できる数, 研究中の数, 研究中でいちばん進んでいるアイテム（-1 なし） }
		public int[] GetResearchInfo()
		{
			int ready = 0;
			int running = 0;
			int index = -1;
			int best = -1;
			for (int i = 0; i < itemData_.Length; i++) {
				ItemData item = itemData_[i];
				// An item in state 1 counts as researchable only if it has a research time, and
				// items in state 2 count as running.
				if (item.state_ == 1 && item.researchTimeMax_ > 0) {
					ready++;
				} else if (item.state_ == 2) {
					running++;
					// Progress is an integer percentage, so 45 of 60 frames gives 75. A running
					// item with no maximum counts as 0, which still beats the starting -1.
					int progress = item.researchTimeMax_ > 0 ? item.researchTime_ * 100 / item.researchTimeMax_ : 0;
					// The strict comparison keeps the earlier item when two are tied.
					if (progress > best) {
						best = progress;
						index = i;
					}
				}
			}
			return new int[] { ready, running, index };
		}

		// 同時に研究できる数
		public int GetResearchMax()
		{
			return RESEARCH_MAX[Clamp(save_.ints[SAVEI_FLOORLEVEL], 0, RESEARCH_MAX.Length - 1)];
		}

		// ≪探検≫
		public int GetExplorerMax()
		{
			return EXPLORER_MAX[Clamp(save_.ints[SAVEI_FLOORLEVEL], 0, EXPLORER_MAX.Length - 1)];
		}

		// 探検の費用：道の費用＋参加者の日当
		public int GetExploreCost(AreaData area, int stage, int[] members)
		{
			// The area's per-stage road cost comes first. If members is null, only that cost is
			// returned.
			int cost = area.GetExploreCost(stage);
			if (members != null) {
				for (int i = 0; i < members.Length; i++) {
					cost += characters_[members[i]].GetExploreCost();
				}
			}
			return cost;
		}

		/// <summary>
		/// 探検開始：隊員・道のイベント・宝箱（たまに事務所）を並べ、隊員が集まるのを待つ（START）。
		/// 前回たどり着いた所から歩き出す（道の終わりまで行っていれば最初から）。
		/// </summary>
		public void StartExplore(int areaId, int stage, int[] members)
		{
			AreaData area = areaData_[areaId];
			int length = area.GetExploreLength(stage);
			exploreArea_ = areaId;
			exploreStage_ = stage;
			// Each member is stored as { character id, 1 }, and exploreLastMembers_ keeps a
			// separate copy of the ids.
			exploreMembers_ = new int[members.Length][];
			for (int i = 0; i < members.Length; i++) {
				exploreMembers_[i] = new int[] { members[i], 1 };
			}
			exploreLastMembers_ = Util.ArrayCopy(members);
			// Resumes from the mileage reached last time on this stage, and starts over from 0 if
			// that mileage reached or passed the road length.
			exploreBegin_ = area.exploreStageMileage_[stage];
			if (exploreBegin_ >= length) {
				exploreBegin_ = 0;
			}
			explorePos_ = exploreBegin_;
			exploreFrame_ = 0;
			exploreEvent_ = null;
			exploreEventObject_ = null;
			exploreEventChara_ = null;
			exploreEventResult_ = -1;
			exploreFinishInfo_ = new int[1];
			exploreObjects_.RemoveAllElements();
			exploreObjectLog_.RemoveAllElements();
			save_.ints[SAVEI_EXPLORE_COUNT]++;

			// 隊員：先頭から TOWNLAND_W(18) ずつ後ろ
			for (int i = 0; i < members.Length; i++) {
				Character c = characters_[members[i]];
				int[] obj = new int[EOBJP_END];
				obj[EOBJP_TYPE] = EOBJTYPE_EXPLORER;
				obj[EOBJP_ID] = c.id_;
				// Members line up behind the start, 18 apart: with exploreBegin_ 50 the third
				// member stands at 14, and positions can go negative.
				obj[EOBJP_X] = exploreBegin_ - i * 18;
				obj[EOBJP_STATE] = (int)ExploreCharaState.APPEAR;
				obj[EOBJP_DURABIL] = c.GetStatus(4);
				obj[EOBJP_DURABIL_MAX] = c.GetStatus(4);
				obj[EOBJP_FUKI_ID] = -1;
				exploreObjects_.AddElement(obj);
			}

			// 道のイベント（調べ終わったものは出ない）
			int difficulty = area.GetDifficulty(stage);
			for (int i = 0; i < exploreEventData_.Length; i++) {
				ExploreEventData ev = exploreEventData_[i];
				// Placed events must belong to this area and stage, must not be in state 2, and
				// must lie strictly after the start and before the road's end.
				if (ev.area_ != areaId || ev.stage_ != stage || ev.state_ == 2 || ev.pos_ <= exploreBegin_ || ev.pos_ >= length) {
					continue;
				}
				int[] obj = new int[EOBJP_END];
				obj[EOBJP_TYPE] = EOBJTYPE_EVENT;
				obj[EOBJP_ID] = ev.id_;
				obj[EOBJP_X] = ev.pos_;
				// Events without their own durability get 5 + 2 × difficulty, for example 11 at
				// difficulty 3.
				int durability = ev.durability_ > 0 ? ev.durability_ : 5 + difficulty * 2;
				obj[EOBJP_DURABIL] = durability;
				obj[EOBJP_DURABIL_MAX] = durability;
				// Objects trigger 16 units before their position, and gifts and the bank use the
				// same offset.
				obj[EOBJP_TRIGGER] = ev.pos_ - 16;
				obj[EOBJP_FUKI_ID] = -1;
				exploreObjects_.AddElement(obj);
			}

			// 宝箱：お金・知識データ・テーマの知識
			for (int pos = exploreBegin_ + EXPLORE_GIFT_STEP / 2 + Util.Random(EXPLORE_GIFT_STEP / 2); pos < length - 40; pos += EXPLORE_GIFT_STEP + Util.Random(EXPLORE_GIFT_STEP / 2)) {
				int[] obj = new int[EOBJP_END];
				int rank = Util.Random(3);
				int kind = Util.Random(10);
				// A kind of 8 or 9 asks for a theme box. When no theme qualifies, theme is -1 and
				// the box becomes a knowledge-point box, since kind is also ≥ 5. Kinds below 5
				// give money.
				int theme = kind >= 8 ? GetExploreTheme() : -1;
				if (theme != -1) {
					obj[EOBJP_TYPE] = EOBJTYPE_GIFT_THEME;
					obj[EOBJP_ID] = theme;
					obj[EOBJP_VALUE] = 20 + 10 * rank + Util.Random(20);
				} else if (kind >= 5) {
					obj[EOBJP_TYPE] = EOBJTYPE_GIFT_POINT;
					// Points grow with difficulty and rank: difficulty 2 and rank 1 give 5+4+5 =
					// 14 plus a random bonus.
					obj[EOBJP_VALUE] = 5 + difficulty * 2 + rank * 5 + Util.Random(5);
				} else {
					int[] money = area.GetExploreGiftMoney(rank);
					obj[EOBJP_TYPE] = EOBJTYPE_GIFT_MONEY;
					obj[EOBJP_VALUE] = money[0];
					// Money boxes take their rank from the area's answer, which replaces the
					// random rank stored below.
					rank = money[1];
				}
				obj[EOBJP_X] = pos;
				obj[EOBJP_RANK] = rank;
				obj[EOBJP_TRIGGER] = pos - 16;
				obj[EOBJP_FUKI_ID] = -1;
				exploreObjects_.AddElement(obj);
			}

			// 事務所（区役場さまの銀行）：何回かに一度、道の途中に
			if (sofcoBank_ != null && (save_.ints[SAVEI_SOFCO_WAIT] -= 1) <= 0 && length - exploreBegin_ > 120) {
				// Once the bank is placed, the counter restarts at 3 plus a random extra.
				save_.ints[SAVEI_SOFCO_WAIT] = 3 + Util.Random(3);
				int[] obj = new int[EOBJP_END];
				// Placed 8 past the midpoint of the remaining road, so begin 0 and length 400 put
				// it at 208.
				int pos = exploreBegin_ + (length - exploreBegin_) / 2 + 8;
				obj[EOBJP_TYPE] = EOBJTYPE_SOFCO;
				obj[EOBJP_ID] = sofcoBank_.id_;
				obj[EOBJP_X] = pos;
				obj[EOBJP_TRIGGER] = pos - 16;
				obj[EOBJP_FUKI_ID] = -1;
				exploreObjects_.AddElement(obj);
			}

			// Set last, after every object is in place.
			exploreMode_ = (int)ExploreMode.START;
		}

		// 宝箱のテーマ：見つかっていて最大レベルでないもの（なければ -1）
		private int GetExploreTheme()
		{
			Vector themes = new Vector();
			for (int i = 0; i < themeData_.Length; i++) {
				// Themes in state 0 and themes already at their maximum level are excluded.
				if (themeData_[i].state_ != 0 && !themeData_[i].CheckLevelMax()) {
					themes.AddElement(new JInteger(i));
				}
			}
			if (themes.Size() == 0) {
				return -1;
			}
			return ((JInteger)themes.ElementAt(Util.Random(themes.Size()))).IntValue();
		}

		/// <summary>
		/// 探検終了：隊員は事務所に戻り、次に出られるまで待つ。
		/// </summary>
		public void EndExplore()
		{
			// 探検率を確定（結果ウィンドウで上がった分を一度だけ見せる）
			AreaData area = areaData_[exploreArea_];
			area.exploreStageRatio_[exploreStage_] = area.CalcExploreStageRatio(exploreStage_);
			// 隊員の人物（Human.STATE_AWAY）は CheckExplorer() が false になると自分で戻ってくる
			exploreMode_ = (int)ExploreMode.NON;
			exploreFrame_ = 0;
			exploreObjects_.RemoveAllElements();
			exploreObjectLog_.RemoveAllElements();
			// Members become an empty array rather than null, so loops over it need no null check.
			exploreMembers_ = new int[0][];
			exploreEvent_ = null;
			exploreEventObject_ = null;
			exploreEventChara_ = null;
			save_.ints[SAVEI_REEXPLORE_WAIT] = REEXPLORE_WAIT;
		}

		/// <summary>
		/// 区間 [left, right] を num 等分（間に margin）した index 番目の { 左, 右, 中央 }。
		/// </summary>
		public int[] GetEvenlyDivisionArea(int left, int right, int margin, int index, int num)
		{
			// A num of 0 or less is treated as 1, which avoids dividing by zero.
			if (num <= 0) {
				num = 1;
			}
			// Slot width after removing the gaps, with integer division dropping the remainder.
			// For example, left 0, right 100, margin 10 and num 3 give w 26, and index 1 returns {
			// 36, 62, 49 }.
			int w = (right - left - margin * (num - 1)) / num;
			int x1 = left + index * (w + margin);
			int x2 = x1 + w;
			return new int[] { x1, x2, (x1 + x2) / 2 };
		}

		// ≪購読者≫
		/// <summary>
		/// 購読者の増減（level 1 あたり各層 1..3 人、全層のおよそ半分に）。変化があれば
		/// 増減を見せるウィンドウ（種類 35、閉じると反映）を返す。なければ null。
		/// </summary>
		public SubForm ChangeSubscribers(int level)
		{
			if (level == 0) {
				return null;
			}
			int[] diff = new int[subscribers_.Length];
			bool changed = false;
			int size = JMath.Abs(level);
			for (int i = 0; i < diff.Length; i++) {
				// Each layer is skipped at even odds, so about half of them change.
				if (Util.Random(2) != 0) {
					continue;
				}
				// The amount grows with |level|. For level -2, size is 2 and d is 2 plus a random
				// part, then negated.
				int d = size + Util.Random(size * 2 + 1);
				if (level < 0) {
					d = -d;
				}
				// Clamped so the layer stays within 0..999: a layer at 998 gaining 3 gets 1, and
				// one at 2 losing 5 gets -2.
				diff[i] = Clamp(d, -subscribers_[i], 999 - subscribers_[i]);
				if (diff[i] != 0) {
					changed = true;
				}
			}
			if (!changed) {
				return null;
			}
			SubForm f = new SubForm(35);
			f.list1_ = diff;
			return f;
		}

		/// <summary>
		/// 読者層（性別・年齢の 7x7 の升、中央 3,3）を広告主と連載の傾向から計算し直す。
		/// 戻り値は計算前の読者層。
		/// </summary>
		public int[] UpdateMagazineTendency()
		{
			// Copied before any change, so the caller receives the old values.
			int[] before = Util.ArrayCopy(magazineTendency_);
			int[] sum = new int[2];
			for (int i = 0; i < magazineAdvertisements_.Length; i++) {
				if (magazineAdvertisements_[i] == -1) {
					continue;
				}
				SpotData spot = spotData_[magazineAdvertisements_[i]];
				// Only the first two entries of each tendency count, and a shorter array adds what
				// it has. Empty slots hold -1 and are skipped.
				for (int k = 0; k < 2 && k < spot.tendency_.Length; k++) {
					sum[k] += spot.tendency_[k];
				}
			}
			for (int i = 0; i < magazineSerials_.Length; i++) {
				if (magazineSerials_[i] == -1) {
					continue;
				}
				SerialData serial = serialData_[magazineSerials_[i]];
				for (int k = 0; k < 2 && k < serial.tendency_.Length; k++) {
					sum[k] += serial.tendency_[k];
				}
			}
			for (int k = 0; k < 2; k++) {
				// Each axis is 3 plus the summed tendencies, clamped to 0..6: a sum of -5 gives 0,
				// and a sum of 2 gives 5.
				magazineTendency_[k] = Clamp(3 + sum[k], 0, 6);
			}
			return before;
		}

		// ≪区の変化≫
		// 変化の前の人口・土地・教養などを覚える
		public void BeginWatchTownChange()
		{
			beginWatchTownChange_param = GetTownParams();
		}

		// { 人口, 土地, 教養.. }
		private int[][] GetTownParams()
		{
			// Each value sits in its own one-element row: row 0 is population, row 1 is land, then
			// one row per culture.
			int[][] p = new int[2 + cultureData_.Length][];
			p[0] = new int[] { town_.population_ };
			p[1] = new int[] { town_.totalLand_ };
			for (int i = 0; i < cultureData_.Length; i++) {
				p[2 + i] = new int[] { town_.culture_[i] };
			}
			return p;
		}

		/// <summary>
		/// 変化を見せるウィンドウ（TYPE_TOWN_CHANGE、行ごとに { 前, 後, 差 }、題 title）。
		/// 何も変わらなければ null。
		/// </summary>
		public SubForm EndWatchTownChange(string title)
		{
			if (beginWatchTownChange_param == null) {
				return null;
			}
			// The row count follows the current cultureData_, so that table must keep its length
			// between Begin and End.
			int[][] after = GetTownParams();
			int[][] rows = new int[after.Length][];
			bool changed = false;
			for (int i = 0; i < after.Length; i++) {
				int b = beginWatchTownChange_param[i][0];
				int a = after[i][0];
				// For example, population 1200 before and 1250 after gives { 1200, 1250, 50 }.
				rows[i] = new int[] { b, a, a - b };
				if (a != b) {
					changed = true;
				}
			}
			// The snapshot is cleared before the no-change check, so calling End again without a
			// new Begin returns null.
			beginWatchTownChange_param = null;
			if (!changed) {
				return null;
			}
			SubForm f = new SubForm(SubForm.TYPE_TOWN_CHANGE);
			f.qlist1_ = rows;
			f.text_ = title;
			return f;
		}

		// ≪事務所≫
		/// <summary>
		/// 事務所の大きさを変える（移転）。マップを作り直し、人は入口から出し直して
		/// そのまま席に着かせる。
		/// </summary>
		public void ChangeOfficeLevel(int level)
		{
			// The floor level is written first because the new Map and every per-level maximum
			// read it.
			save_.ints[SAVEI_FLOORLEVEL] = level;
			map_ = new Map(level);
			RemoveAllHumans();
			save_.ints[SAVEI_FIRST_SIT] = 1;
		}

		// ≪記録≫
		public long GetHighScore()
		{
			return sysSave_.lngs[SYSSAVEL_HIGHSCORE];
		}

		public void SetHighScore(long score)
		{
			sysSave_.lngs[SYSSAVEL_HIGHSCORE] = score;
			// The system save is written immediately on every set.
			SaveSystem();
		}

		/// <summary>
		/// 結果発表用の記録：テーマ・サブテーマのレベルと出現回数、雇った人、お店のレベル、
		/// 持っていたアイテムの最大を取り続ける。ending なら確定してシステムセーブに残す。
		/// </summary>
		public void UpdateTakeData(bool ending)
		{
			// The record arrays are rebuilt whenever the theme count differs, for example on the
			// first call, and rebuilding resets every record.
			if (takeThemeLevel_ == null || takeThemeLevel_.Length != themeData_.Length) {
				takeThemeLevel_ = new int[themeData_.Length];
				takeThemeCount_ = new int[themeData_.Length];
				takeKeywordLevel_ = new int[keywordData_.Length];
				takeKeywordCount_ = new int[keywordData_.Length];
				takeFindThemeKeyword_ = new bool[areaData_.Length][];
				takeFindThemeArea_ = new bool[areaData_.Length][];
				for (int i = 0; i < areaData_.Length; i++) {
					takeFindThemeKeyword_[i] = new bool[3];
					takeFindThemeArea_[i] = new bool[3];
				}
				takeEmploy_ = new bool[characters_.Length];
				takeShopLevel_ = new int[spotData_.Length];
				takeGetItems_ = new bool[itemData_.Length];
			}
			for (int i = 0; i < themeData_.Length; i++) {
				// Records only rise: each keeps the highest level and count seen so far.
				takeThemeLevel_[i] = Math.Max(takeThemeLevel_[i], themeData_[i].level_);
				takeThemeCount_[i] = Math.Max(takeThemeCount_[i], themeData_[i].count_);
			}
			for (int i = 0; i < keywordData_.Length; i++) {
				takeKeywordLevel_[i] = Math.Max(takeKeywordLevel_[i], keywordData_[i].level_);
				takeKeywordCount_[i] = Math.Max(takeKeywordCount_[i], keywordData_[i].count_);
			}
			for (int i = 0; i < characters_.Length; i++) {
				// Employment and item ownership are sticky OR flags: once true, they stay true.
				takeEmploy_[i] |= characters_[i].state_ == 2;
			}
			for (int i = 0; i < spotData_.Length; i++) {
				// Spots in state 0 are skipped, so their level does not enter the record.
				if (spotData_[i].state_ != 0) {
					takeShopLevel_[i] = Math.Max(takeShopLevel_[i], spotData_[i].level_);
				}
			}
			for (int i = 0; i < itemData_.Length; i++) {
				takeGetItems_[i] |= itemData_[i].GetStock() > 0;
			}
			if (ending) {
				takeEnding_ = true;
				SaveSystem();
			}
		}
	}
}

/*
 * Holds one magazine issue from planning to back number. StartDevelop copies the current ad slots,
 * serials and reader tendency, and it sets the feature length. ParamUp and the process setters
 * keep each filled ad slot's quality equal to the issue quality. Publish puts the issue at the
 * front of the issue list and starts printing, and DecideChartSale later fixes per-period sales
 * targets that GetSaleProfit and GetSaleRanking turn into money and rank. Init must run first,
 * because the other methods index the arrays it creates.
 */
using java.util;
using main;

namespace game
{
	/// <summary>
	/// 雑誌の一号。
	/// state_ : 0 発売終了（バックナンバー）、1 制作中、3 印刷中、4 発売待ち、5 発売中、6 売り切り
	/// 制作中は featureProcess_ 1 で特集を作り（featureTime_ が featureTimeMax_ へ）、
	/// 40%/80%/100% で取材・執筆・校正の段階（phaseResearve_）を GameForm が開く。
	/// featureProcess_ 2 は校正（誤植 params_[3] を直す）。発行すると印刷、発売、売上チャート（８期間）と進む。
	/// </summary>
	public class Magazine
	{
		// パラメータ
		public const int PARAM_QUALITY = 0;		// 品質
		public const int PARAM_TEXT = 1;		// 文章
		public const int PARAM_DESIGN = 2;		// デザイン
		public const int PARAM_TYPO = 3;		// 誤植
		public const int PARAM_NUM = 4;
		public const int PARAM_MAX = 999;

		/// <summary>
		/// These are the three parameters that raise sales in DecideChartSale and are saved as best
		/// records on publishing; the typo count is kept out of this list.
		/// </summary>
		public static readonly int[] MAIN_PARAMS = { PARAM_QUALITY, PARAM_TEXT, PARAM_DESIGN };
		public static readonly int[] PARAMICONS = { 0, 1, 2, 3 };				// resCom_ 13 のフレーム
		public static readonly string[] PARAMNAMES = { "品質", "文章", "デザイン", "誤植" };

		public const int ADVERTISE_MAX = 4;		// 広告の枠
		public const int SERIAL_MAX = 3;		// 連載の枠
		public const int CHART_NUM = 8;			// 売上チャートの期間の数
		public const int CHART_TIME = 43200;	// １期間の長さ（ゲーム内の秒、80 フレーム）
		public const int PRINT_FRAME = 120;		// 印刷のフレーム
		public const int PRICE = 400;			// 定価（円）
		public const int TOP_SALES = 60000;		// チャート１位の雑誌の１期間の部数
		// 期間ごとの売れ方（％）
		private static readonly int[] CHART_SHAPE = { 10, 22, 20, 15, 12, 9, 7, 5 };

		public int state_;						// 状態
		public int number_;						// 号数
		public int area_;						// エリア
		public int theme_;						// テーマ
		public int keyword_;					// 切り口（サブテーマ）
		public string featureName_ = "";		// 特集名
		public int[] tendency_ = new int[2];	// 読者層 {性別, 年齢}
		public int cost_;						// 制作費（万円）
		public long profit_;					// 売上（円）
		public int sales_;						// 売上部数
		public int date_;						// 発売日 年*1000+月*10+週
		public int bonusRank_;					// 相性のランク 0..4（2 普通）
		public int popularity_;					// 企画した時のテーマと切り口の人気の和
		public int[] params_ = new int[PARAM_NUM];			// パラメータ
		public int[][] paramEff_;				// パラメータの点滅 [パラメータ][0]
		public int[][] advertiseArticle_;		// 広告 {スポットＩＤ, 記事の品質（広告料と広告主の経験値が上がる）}
		public int[] serials_;					// 連載ＩＤ（-1 なし）
		public int[] serialLevel_;				// 届いた時の連載のレベル
		public int[] serialRecv_;				// 連載が届く進み具合（％）
		public int[] serialWait_;				// 連載が届いてから効くまで（-1 まだ届かない）
		public int[][] serialParamUp_;			// 連載の効果 {パラメータ, 残り}
		public int[] serialParamFrame_;			// 効果のアニメ
		public int featureProcess_;				// 特集の作業 0 なし 1 制作 2 校正
		public int advertiseProcess_;			// 広告の作業 0 なし 1 営業 2 校正
		public int featureTime_;				// 特集の進み
		public int featureTimeMax_;				// 特集の完成
		public int phaseResearve_ = -1;			// 予約された段階 0 取材 1 執筆 2 校正 3 完成
		public int phaseResearveFrame_;			// 段階を待ったフレーム
		public Vector experienceTask_;			// 経験値を得る進み具合 int[] {％, 0 テーマ 1 サブテーマ}
		public int challengeFrame_;				// 挑戦者が来るまでのフレーム
		public Vector challengeLog_;			// 挑戦 int[] {キャラ, 結果}
		public int[] useItemNum_;				// 技術アイテムを使った回数
		public int typoFall_;					// 誤植で減る購読者（負）
		public int time_;						// 状態のフレーム
		public int timeMax_;					// 状態の長さ
		public Vector objects_;					// 印刷・販売の絵 int[9] {種類, サブ, x, y, 体, フレーム, 向き, 戻り, カウンタ}
		public int[] chartSale_;				// 期間ごとの売上
		public int[] chartSaleMax_;				// 期間ごとの見込み（-1 なし）
		public int[] publicityChartSaleBonus_;	// 宣伝で増えた分
		public int chartIndex_;					// 今の期間
		public int chartTime_;					// 期間の経過（秒）
		public int chartUpdate_;				// 期間の更新回数
		public int chartRanking_;				// 今の期間の順位（1..99、100 圏外）
		public int bestChartRanking_ = -1;		// 最高順位（-1 なし）
		public int publicityBonus_;				// 宣伝効果（0..20）
		public int publicityDecreaseFrame_;		// 宣伝効果が減るまで

		private static AppData App()
		{
			return AppData.GetInstance();
		}

		/// <summary>空の雑誌を作る</summary>
		public Magazine Init()
		{
			AppData apdat = App();
			state_ = 0;
			params_ = new int[PARAM_NUM];
			paramEff_ = new int[PARAM_NUM][];
			for (int i = 0; i < PARAM_NUM; i++)
			{
				paramEff_[i] = new int[1];
			}
			advertiseArticle_ = new int[ADVERTISE_MAX][];
			for (int i = 0; i < ADVERTISE_MAX; i++)
			{
				// Each ad slot starts empty (-1) with quality 0.
				advertiseArticle_[i] = new int[] { -1, 0 };
			}
			serials_ = new int[SERIAL_MAX];
			serialLevel_ = new int[SERIAL_MAX];
			serialRecv_ = new int[SERIAL_MAX];
			serialWait_ = new int[SERIAL_MAX];
			serialParamUp_ = new int[SERIAL_MAX][];
			serialParamFrame_ = new int[SERIAL_MAX];
			for (int i = 0; i < SERIAL_MAX; i++)
			{
				// The value -1 marks both a slot with no serial and a manuscript that has not
				// arrived yet.
				serials_[i] = -1;
				serialWait_[i] = -1;
				serialParamUp_[i] = new int[] { -1, 0 };
			}
			experienceTask_ = new Vector();
			challengeLog_ = new Vector();
			// Holds one use counter per item definition, and stays empty when item data is not
			// loaded.
			useItemNum_ = new int[apdat.itemData_ == null ? 0 : apdat.itemData_.Length];
			objects_ = new Vector();
			chartSale_ = new int[CHART_NUM];
			chartSaleMax_ = new int[CHART_NUM];
			publicityChartSaleBonus_ = new int[CHART_NUM];
			phaseResearve_ = -1;
			bestChartRanking_ = -1;
			return this;
		}

		/// <summary>
		/// 制作を始める。広告・連載・読者層は今の紙面構成から写し、特集の長さと
		/// 連載の届く時期、テーマ・サブテーマの経験値の時期を決める
		/// </summary>
		public void StartDevelop(int area, int theme, int keyword)
		{
			AppData apdat = App();
			area_ = area;
			theme_ = theme;
			keyword_ = keyword;
			// State 1 is set first; ChangeState has side effects only for state 0.
			ChangeState(1);
			featureName_ = LT("<0>の<1>特集", apdat.areaData_[area].name_ + "\t" + apdat.themeData_[theme].name_);
			tendency_ = new int[] { apdat.magazineTendency_[0], apdat.magazineTendency_[1] };
			// 相性のランク 0..4（2 が普通）：テーマとエリア、テーマと切り口の相性の和。組み合わせると相性が分かる
			data.ThemeData themeData = apdat.themeData_[theme];
			// Example: an area bonus of 1 and a keyword bonus of 1 give 4, while bonuses of -2 and
			// -1 give -1, which is clamped to 0.
			bonusRank_ = AppData.Clamp(2 + themeData.areaBonus_[area] + themeData.keywordBonus_[keyword], 0, 4);
			// Both pairings are recorded as found once they have been used.
			themeData.findAreaBonus_[area] = themeData.findKeywordBonus_[keyword] = true;
			// 人気は選んだ時のもの（この号はまだ最近の号の記録に入っていない）
			popularity_ = themeData.GetPopularity() + apdat.keywordData_[keyword].GetPopularity();
			for (int i = 0; i < ADVERTISE_MAX; i++)
			{
				// Slots past the end of the current layout's array, or slots with no layout at
				// all, stay empty.
				int spot = apdat.magazineAdvertisements_ != null && i < apdat.magazineAdvertisements_.Length ? apdat.magazineAdvertisements_[i] : -1;
				advertiseArticle_[i] = new int[] { spot, 0 };
			}
			for (int i = 0; i < SERIAL_MAX; i++)
			{
				serials_[i] = apdat.magazineSerials_ != null && i < apdat.magazineSerials_.Length ? apdat.magazineSerials_[i] : -1;
				serialWait_[i] = -1;
				// Sets the progress point at which this serial's manuscript arrives: 20 plus a
				// random offset.
				serialRecv_[i] = 20 + Util.Random(60);
				serialParamUp_[i] = new int[] { -1, 0 };
				serialLevel_[i] = 0;
			}
			// 難しいエリア・テーマほど時間がかかる
			featureTimeMax_ = 3000 + 400 * (apdat.areaData_[area].level_ + apdat.themeData_[theme].level_);
			featureTime_ = 0;
			experienceTask_.RemoveAllElements();
			// Theme experience is granted at 50% progress and subtheme experience at 70%.
			experienceTask_.AddElement(new int[] { 50, 0 });
			experienceTask_.AddElement(new int[] { 70, 1 });
			SetFeatureProcess(0);
			SetAdvertiseProcess(0);
			phaseResearve_ = -1;
			phaseResearveFrame_ = 0;
			challengeFrame_ = 0;
		}

		// 広告の記事の品質は号の品質（広告結果で期待品質と比べる）
		private void SetAdvertiseQuality()
		{
			for (int i = 0; i < advertiseArticle_.Length; i++)
			{
				if (advertiseArticle_[i][0] != -1)
				{
					// Empty slots keep their stored quality untouched.
					advertiseArticle_[i][1] = params_[PARAM_QUALITY];
				}
			}
		}

		private static string LT(string text, string args)
		{
			return form.MyFormBase.LT(text, args);
		}

		public void ChangeState(int state)
		{
			state_ = state;
			if (state == 0)
			{
				// 発売が終わったら広告の効果を見せる
				for (int i = 0; i < advertiseArticle_.Length; i++)
				{
					if (advertiseArticle_[i][0] != -1)
					{
						form.SubForm result = new form.SubForm(form.SubForm.TYPE_ADVERTISE_RESULT);
						result.magazine_ = this;
						App().frmGame_.Push(result);
						break;
					}
				}
			}
		}

		public void SetFeatureProcess(int process)
		{
			featureProcess_ = process;
		}

		public void SetAdvertiseProcess(int process)
		{
			advertiseProcess_ = process;
			SetAdvertiseQuality();			// 執筆結果やチャレンジは params_ を直接上げるので、工程が変わる時に合わせる
		}

		/// <summary>パラメータ param に value を足した時に 0..999 に収まる増減</summary>
		public int GetClampParam(int param, int value)
		{
			// Returns the change that is actually applied. Example: at 990, adding 20 clamps to
			// 999 and returns 9; at 5, adding -20 returns -5.
			return AppData.Clamp(params_[param] + value, 0, PARAM_MAX) - params_[param];
		}

		/// <summary>パラメータを上げ下げして点滅させる</summary>
		public void ParamUp(int param, int value)
		{
			params_[param] += GetClampParam(param, value);
			// Sets the blink flag, then SetAdvertiseQuality brings the ads in line with any
			// quality change.
			paramEff_[param][0] = 1;
			SetAdvertiseQuality();
		}

		/// <summary>連載の効果がすべて反映されたか</summary>
		public bool CheckSerialParamEmpty()
		{
			for (int i = 0; i < serialParamUp_.Length; i++)
			{
				// A slot counts as pending only when it has a parameter and a nonzero remainder.
				if (serialParamUp_[i][0] != -1 && serialParamUp_[i][1] != 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>連載 index の原稿が届いたか</summary>
		public bool CheckTransportSerial(int index)
		{
			// serialWait_ stays -1 until the manuscript arrives.
			return serialWait_[index] != -1;
		}

		/// <summary>バックナンバー（発売が終わった号）か</summary>
		public bool CheckBacknumber()
		{
			return state_ == 0;
		}

		public static string GetName(int number)
		{
			return LT("<0> 第<1>号", App().save_.strs[AppData.SAVES_NAME] + "\t" + number);
		}

		public string GetName()
		{
			return GetName(number_);
		}

		/// <summary>長い名前を縮めた名前</summary>
		public string GetNameOmit()
		{
			string name = App().save_.strs[AppData.SAVES_NAME];
			// Names of 7 or more characters become their first 5 characters plus an ellipsis, 6 in
			// all; names of 6 or fewer stay whole.
			if (name.Length > 6)
			{
				name = name.Substring(0, 5) + "…";
			}
			return LT("<0> <1>号", name + "\t" + number_);
		}

		/// <summary>読者層 {性別, 年齢}（升 0..6）の表紙デザイン：偏りの区分（寄り・なし・寄り）3x3 ごとに一つ</summary>
		public static int GetBookDesign(int gen, int age)
		{
			// Each axis maps values below 3, equal to 3 and above 3 to 0, 1 and 2, giving 0..8.
			// Example: gen 1, age 5 gives 0 * 3 + 2 = 2; gen 3, age 3 gives 4.
			return (System.Math.Sign(gen - 3) + 1) * 3 + System.Math.Sign(age - 3) + 1;
		}

		public int GetBookDesign()
		{
			return GetBookDesign(tendency_[0], tendency_[1]);
		}

		/// <summary>読者層（7x7 の升、中央 3 は偏りなし）の文字（例：「女性若者向け」「全般向け」）</summary>
		public static string GetTendText(int gen, int age)
		{
			// The gender prefix comes first and the age prefix second, and each is empty at the
			// centre value 3; when both are empty, the general label is used.
			string text = (gen < 3 ? data.SpotData.SUBGEN_NAMES[0] : gen > 3 ? data.SpotData.SUBGEN_NAMES[1] : "")
				+ (age < 3 ? data.SpotData.SUBAGE_NAMES[0] : age > 3 ? data.SpotData.SUBAGE_NAMES[1] : "");
			return LT("<0>向け", text.Length == 0 ? "全般" : text);
		}

		/// <summary>広告の枠 ads の広告料の合計（連載の枠は広告料を生まない）</summary>
		public static int GetAdvertisePay(int[] ads, int[] serials)
		{
			AppData apdat = App();
			int pay = 0;
			// A null ads array yields 0, and each filled slot adds its spot's pay.
			for (int i = 0; ads != null && i < ads.Length; i++)
			{
				if (ads[i] != -1)
				{
					pay += apdat.spotData_[ads[i]].GetPay();
				}
			}
			return pay;
		}

		// ---------------------------------------------------------------- 発行

		/// <summary>
		/// 発行する：制作中から外し、バックナンバーの先頭に入れて印刷を始める。
		/// 発売は１週間後。誤植が残っていると購読者が減る
		/// </summary>
		public void Publish()
		{
			// Leaving production first means the issue is no longer the one in progress, and its
			// work processes are stopped before it is recorded.
			AppData apdat = LeaveProduction();
			apdat.save_.ints[AppData.SAVEI_MAGAZINE_NUMBER] = number_;
			if (apdat.save_.ints[AppData.SAVEI_FIRSTMAGAZINE_DATE] == 0)
			{
				// Stored as 1 + months since year 0, so even the first month is nonzero and 0
				// still means not set.
				apdat.save_.ints[AppData.SAVEI_FIRSTMAGAZINE_DATE] = 1 + apdat.save_.ints[AppData.SAVEI_YEAR] * 12 + apdat.save_.ints[AppData.SAVEI_MONTH];
			}
			// Each best record is floored at this issue's value, so it only ever rises.
			apdat.save_.ints[AppData.SAVEI_BEST_QUALITY] = AppData.ClampMin(apdat.save_.ints[AppData.SAVEI_BEST_QUALITY], params_[PARAM_QUALITY]);
			apdat.save_.ints[AppData.SAVEI_BEST_TEXT] = AppData.ClampMin(apdat.save_.ints[AppData.SAVEI_BEST_TEXT], params_[PARAM_TEXT]);
			apdat.save_.ints[AppData.SAVEI_BEST_DESIGN] = AppData.ClampMin(apdat.save_.ints[AppData.SAVEI_BEST_DESIGN], params_[PARAM_DESIGN]);
			SetAdvertiseQuality();
			// Example: 25 typos give -(1 + 2) = -3, 5 typos give -1, 40 typos give 5 clamped to 3,
			// and no typos give 0.
			typoFall_ = params_[PARAM_TYPO] > 0 ? -AppData.Clamp(1 + params_[PARAM_TYPO] / 10, 1, 3) : 0;
			// 発売日は１週間後
			int week = (apdat.save_.ints[AppData.SAVEI_YEAR] * 12 + apdat.save_.ints[AppData.SAVEI_MONTH]) * 4 + apdat.save_.ints[AppData.SAVEI_WEEK] + 1;
			// Decoding carries over month and year ends. Example: year 0, month 11, week 3 gives
			// week 48, so date_ is 1000 (year 1, month 0, week 0).
			date_ = week / 48 * 1000 + week / 4 % 12 * 10 + week % 4;
			// Rebuilds the list newest first: this issue, then the existing issues in their
			// current order.
			Vector magazines = new Vector();
			magazines.AddElement(this);
			for (int i = 0; i < apdat.magazines_.Size(); i++)
			{
				magazines.AddElement(apdat.magazines_.ElementAt(i));
			}
			apdat.magazines_ = magazines;
			// 印刷：運ぶ人（種類 0）が印刷機（種類 2）まで歩いて刷る
			objects_ = new Vector();
			// Adds the printer (type 2) at x 20, then the carrier (type 0) at x 40 in the walking
			// body; index 6 holds its facing.
			AddObject(2, 0, 20, 0, 0, 0);
			int[] walker = AddObject(0, 0, 40, 0, AppData.RESBODY_WALK_L, 0);
			walker[6] = 3;
			// State 3 then runs for PRINT_FRAME frames, counted in time_.
			time_ = 0;
			timeMax_ = PRINT_FRAME;
			ChangeState(3);
		}

		// 制作中から外し、特集と広告の作業を止める
		private AppData LeaveProduction()
		{
			AppData apdat = App();
			// Clears the in-progress reference only if it still points at this issue.
			if (apdat.magazine_ == this)
			{
				apdat.magazine_ = null;
			}
			SetFeatureProcess(0);
			SetAdvertiseProcess(0);
			phaseResearve_ = -1;
			return apdat;
		}

		/// <summary>制作をやめる（費用は戻らない）</summary>
		public void Cancel()
		{
			AppData apdat = LeaveProduction();
			// Sets state_ directly instead of through ChangeState, so no ad result form is pushed.
			state_ = 0;
			for (int i = 0; i < apdat.allHumans_.Size(); i++)
			{
				Human human = (Human)apdat.allHumans_.ElementAt(i);
				// Drops the current script of anyone in a low-priority action or with a report
				// script queued.
				if (human.CheckLowPriorityAction() || human.SearchScript(Human.SCRIPT_REPORT) != -1)
				{
					human.ClearScript();
				}
			}
		}

		/// <summary>印刷・販売の絵を足す</summary>
		public int[] AddObject(int type, int sub, int x, int y, int body, int frame)
		{
			// Entries 6 to 8 start at 0 for the caller to fill, as Publish does with the facing.
			int[] obj = new int[9];
			obj[0] = type;
			obj[1] = sub;
			obj[2] = x;
			obj[3] = y;
			obj[4] = body;
			obj[5] = frame;
			objects_.AddElement(obj);
			return obj;
		}

		/// <summary>種類 type の最初の絵</summary>
		public int[] GetObject(int type)
		{
			// Returns the earliest added match in insertion order, or null if there is none.
			for (int i = 0; i < objects_.Size(); i++)
			{
				int[] obj = (int[])objects_.ElementAt(i);
				if (obj[0] == type)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>種類 type でサブ sub の絵</summary>
		public int[] GetObject(int type, int sub)
		{
			for (int i = 0; i < objects_.Size(); i++)
			{
				int[] obj = (int[])objects_.ElementAt(i);
				if (obj[0] == type && obj[1] == sub)
				{
					return obj;
				}
			}
			return null;
		}

		// ---------------------------------------------------------------- 売上

		/// <summary>１期間の長さ（ゲーム内の秒）</summary>
		public int GetChartTime()
		{
			return CHART_TIME;
		}

		/// <summary>
		/// 売上の見込みを決める：定期購読者、品質・文章・デザイン、テーマと切り口の人気、
		/// エリア・テーマ・切り口のレベル、テーマとエリアの相性。見込みを８期間に分ける
		/// </summary>
		public void DecideChartSale()
		{
			AppData apdat = App();
			// With no subscriber list, the base is just 1000.
			int subscribers = apdat.subscribers_ == null ? 0 : Util.Sum(apdat.subscribers_);
			// Example: 500 subscribers and 100 in each main parameter give 1000 + 1500 + 9000 =
			// 11500 before the multipliers.
			long total = 1000 + subscribers * 3L;
			for (int i = 0; i < MAIN_PARAMS.Length; i++)
			{
				total += params_[MAIN_PARAMS[i]] * 30L;
			}
			data.ThemeData theme = apdat.themeData_[theme_];
			data.KeywordData keyword = apdat.keywordData_[keyword_];
			data.AreaData area = apdat.areaData_[area_];
			// Continuing the example: popularity 2 gives 14950, a level sum of 3 gives 17192,
			// bonus rank 3 gives 18911, and then a factor of 90 plus a random percent is applied.
			total = total * (100 + 15 * popularity_) / 100;
			total = total * (100 + 5 * (theme.level_ + keyword.level_ + area.level_)) / 100;
			total = total * (100 + 10 * (bonusRank_ - 2)) / 100;
			total = total * (90 + Util.Random(21)) / 100;
			// A negative factor could make the product negative, so the total is floored at 0.
			if (total < 0)
			{
				total = 0;
			}
			for (int i = 0; i < CHART_NUM; i++)
			{
				// Each period's target is truncated separately, so the targets can sum to slightly
				// less than the total.
				chartSaleMax_[i] = (int)(total * CHART_SHAPE[i] / 100);
				chartSale_[i] = 0;
			}
			// Restarts the chart from the first period.
			chartIndex_ = 0;
			chartTime_ = 0;
			chartUpdate_ = 0;
		}

		/// <summary>
		/// gain 部売れた時の利益（円）。sales 部まで売れた後の分。
		/// 定価 400 円、１部の原価は 1 万部まで 300 円、5 万部まで 250 円、それより先は 200 円
		/// </summary>
		public int GetSaleProfit(int gain, int sales)
		{
			long profit = 0;
			int from = sales;
			int to = sales + gain;
			int[] limits = { 10000, 50000, int.MaxValue };
			int[] costs = { 300, 250, 200 };
			int start = 0;
			// Intersects the range [from, to) with each tier in turn; start holds the current
			// tier's lower bound.
			for (int i = 0; i < limits.Length; i++)
			{
				int lo = System.Math.Max(from, start);
				int hi = System.Math.Min(to, limits[i]);
				if (hi > lo)
				{
					// Example: sales 8000 and gain 5000 give 2000 * 100 in the first tier plus
					// 3000 * 150 in the second, 650000 in all.
					profit += (long)(hi - lo) * (PRICE - costs[i]);
				}
				start = limits[i];
			}
			return (int)profit;
		}

		/// <summary>
		/// １期間に sales 部売れた時の全国チャートの順位。１位の雑誌は TOP_SALES 部、
		/// 順位が一つ下がるごとに 9 割の部数。99 位より下は圏外（100）
		/// </summary>
		public int GetSaleRanking(int sales)
		{
			double other = TOP_SALES;
			// Example: 60000 sales rank 1, and 54000 meets the second threshold for rank 2. The
			// threshold stays positive, so 0 sales fall through to 100.
			for (int rank = 1; rank < 100; rank++)
			{
				if (sales >= other)
				{
					return rank;
				}
				other *= 0.9;
			}
			return 100;
		}
	}
}

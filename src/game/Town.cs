/*
 * Models the town economy: shops placed on a 40-cell land grid, corporate tax, culture, a
 * population that drifts toward a target, and a yearly income and expense ledger. Derived values
 * are recomputed in full when something changes. UpdateCulture rebuilds culture and then land and
 * tax. UpdateTargetPopulation reads culture_, so it must run after UpdateCulture. Project effects
 * enter each of these through GetProjectEffect over AppData.projectData_. UpdateWeek and
 * UpdateMonth are the clock-driven steps that move population toward the target and settle money
 * and logs.
 */
using java.util;
using main;

namespace game
{
	/// <summary>
	/// 町。人口、文化（教養等）、土地とお店（TownSpot）、町の予算と収支、人口の記録。
	/// 土地は 10 列 x 4 行（landMap_）、使えるのは先頭から totalLand_ マス。
	/// </summary>
	public class Town
	{
		public const int LAND_XNUM = 10;			// 土地の列数
		public const int LAND_MAX = 40;				// 土地のマス数
		public const int START_LAND = 20;			// 最初の土地
		public const int START_POPULATION = 8000;	// 最初の人口
		public const long START_MONEY = 500L;		// 最初の町の予算（万円）
		public const int LOG_MONTH_MAX = 100;		// 月ごとの人口記録の数
		// お店の税のランク（SpotData.GetTax）ごとの法人税（万円／月、区の窓で維持費と並ぶ）
		public static readonly int[] TAX_TABLE = { 20, 40, 70, 110, 160, 220 };
		// お店の文化のランク（SpotData.GetCultureRank）ごとの文化への貢献
		public static readonly int[] CULTURE_TABLE = { 5, 10, 20, 35, 55, 80 };
		// 事業の効果（data.ProjectData.GetVisibleEffect の効果ＩＤ）
		public const int EFFECT_POPULATION = 0;		// 人口
		public const int EFFECT_LAND = 1;			// 土地
		public const int EFFECT_TAX = 2;			// 税収（万円／月）
		public const int EFFECT_BUDGET = 3;			// 予算（万円／年）
		/// <summary>
		/// Culture effects use one ID per culture index; culture 2 is effect 1002.
		/// </summary>
		public const int EFFECT_CULTURE = 1000;		// 1000+n 文化 n

		public string name_;						// 町の名前
		public int population_;						// 人口
		public int[] culture_;						// 文化（cultureData_ ごと）
		public TownSpot[] landMap_;					// 土地（マスごとのお店）
		public Vector spots_;						// お店
		public int buildLand_;						// 使っている土地
		public int totalLand_;						// 使える土地
		/// <summary>
		/// baseLand_ grows only through ExpandLand, and totalLand_ is rebuilt from it in
		/// UpdateLand.
		/// </summary>
		public int baseLand_;						// 事業の効果を除いた土地
		public long money_;							// 町の予算（万円）
		public long tax_;							// 法人税（万円／月）
		public long[][] balanceSheet_;				// 収支 [0 昨年 1 今年][0 収入 1 支出]
		/// <summary>
		/// Dates are packed as year*100 + month, so year 3 month 11 is 311.
		/// </summary>
		public Vector populationLog_;				// 調査報告ごとの人口 int[] { 年*100+月, 人口 }
		public Vector populationLogMonth_;			// 月ごとの人口 int[] { 年*100+月, 人口 }

		public Town(string name)
		{
			AppData apdat = AppData.GetInstance();
			name_ = name;
			population_ = START_POPULATION;
			culture_ = new int[apdat.cultureData_.Length];
			landMap_ = new TownSpot[LAND_MAX];
			spots_ = new Vector();
			baseLand_ = START_LAND;
			totalLand_ = START_LAND;
			money_ = START_MONEY;
			balanceSheet_ = new long[][] { new long[2], new long[2] };
			populationLog_ = new Vector();
			populationLogMonth_ = new Vector();
			// The constructor already logs the starting population, reading year and month from
			// the save data.
			AddPopulationLog();
		}

		public int GetPopulation()
		{
			return population_;
		}

		// ---------------------------------------------------------------- お店

		/// <summary>
		/// スポット spotId のお店を空き地に誘致する（chara は紹介したキャラ、-1 なし）。
		/// time フレームで完成する。土地は同じ行の続いた空きマスを buildLand_ 分使う。
		/// </summary>
		public TownSpot AttractSpot(int spotId, int chara, int time)
		{
			TownSpot spot = new TownSpot(spotId, chara);
			// A shop gets at least one cell even if its data says 0.
			int size = AppData.ClampMin(spot.GetData().buildLand_, 1);
			int[] cells = SearchFreeLand(size);
			// When no land fits, nothing has been changed and null is returned.
			if (cells == null)
			{
				return null;
			}
			for (int i = 0; i < size; i++)
			{
				landMap_[cells[i]] = spot;
			}
			buildLand_ += size;
			spots_.AddElement(spot);
			// State 1 with time frames is construction. The tax, culture and population refresh
			// happens only when the shop later switches to state 0.
			spot.ChangeState(1, time);
			return spot;
		}

		/// <summary>
		/// size マスの空き地。同じ行で続いたマスを探し、なければ行をまたいで続いたマス、
		/// それもなければ空いているマスを前から。足りなければ null
		/// </summary>
		private int[] SearchFreeLand(int size)
		{
			// Pass 0 rejects runs that cross from one 10-cell row into the next, and pass 1
			// accepts them. With size 3, start 8 covers cells 8 to 10 across rows 0 and 1, so it
			// is tried only in pass 1.
			for (int pass = 0; pass < 2; pass++)
			{
				for (int start = 0; start + size <= totalLand_; start++)
				{
					if (pass == 0 && start / LAND_XNUM != (start + size - 1) / LAND_XNUM)
					{
						continue;
					}
					bool free = true;
					for (int i = 0; i < size && free; i++)
					{
						free = landMap_[start + i] == null;
					}
					if (free)
					{
						int[] run = new int[size];
						for (int i = 0; i < size; i++)
						{
							run[i] = start + i;
						}
						return run;
					}
				}
			}
			// As a last resort, the first free cells anywhere in the usable range are taken,
			// adjacent or not.
			int[] cells = new int[size];
			int found = 0;
			for (int i = 0; i < totalLand_ && found < size; i++)
			{
				if (landMap_[i] == null)
				{
					cells[found++] = i;
				}
			}
			return found < size ? null : cells;
		}

		/// <summary>お店の立ち退きを始める（time フレームで立ち退く）</summary>
		public void EvictionSpot(TownSpot spot, int time)
		{
			// Tax stops counting the shop at once, because UpdateTax sums only state 0 shops.
			// Culture and population follow when the shop is removed.
			spot.ChangeState(2, time);
			UpdateTax();
		}

		/// <summary>お店を町から除く（立ち退き完了）</summary>
		public void EvictionSpot(TownSpot spot)
		{
			for (int i = 0; i < landMap_.Length; i++)
			{
				if (landMap_[i] == spot)
				{
					landMap_[i] = null;
					// buildLand_ drops by one per freed cell, matching the size added in
					// AttractSpot.
					buildLand_--;
				}
			}
			spots_.RemoveElement(spot);
			UpdateTax();
			UpdateCulture();
			UpdateTargetPopulation();
		}

		/// <summary>土地を land マス広げる（合併）</summary>
		public void ExpandLand(int land)
		{
			baseLand_ += land;
			UpdateLand();
		}

		/// <summary>使える土地 = もとの土地 + 事業の効果（最大 LAND_MAX）</summary>
		private void UpdateLand()
		{
			// Usable land never falls below the land already built on, even with a negative
			// project effect. Base 20, effect -5 and 18 cells built gives 18.
			totalLand_ = AppData.Clamp(baseLand_ + GetProjectEffect(EFFECT_LAND), buildLand_, LAND_MAX);
		}

		/// <summary>営業しているお店の数</summary>
		public int GetFacilityNum()
		{
			int num = 0;
			for (int i = 0; i < spots_.Size(); i++)
			{
				if (((TownSpot)spots_.ElementAt(i)).state_ == 0)
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>工事中（誘致・立ち退き）のお店の数</summary>
		public int GetWorkingSpot()
		{
			// Every shop not in state 0 counts as work in progress, whether it is being built or
			// evicted.
			return spots_.Size() - GetFacilityNum();
		}

		/// <summary>同時に工事できる数。人口 20000 人ごとに１つ増え、最大３</summary>
		public int GetWorkingMax()
		{
			// 8000 people allow 1 job at a time; 45000 allow 1 + 2 = 3.
			return AppData.Clamp(1 + population_ / 20000, 1, 3);
		}

		/// <summary>スポット spotId のお店の数</summary>
		public int GetSpotNum(int spotId)
		{
			int num = 0;
			for (int i = 0; i < spots_.Size(); i++)
			{
				if (((TownSpot)spots_.ElementAt(i)).id_ == spotId)
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>法人税を営業中のお店から集め直す（お店の税はレベルで変わる）</summary>
		public void UpdateTax()
		{
			long tax = 0;
			for (int i = 0; i < spots_.Size(); i++)
			{
				TownSpot spot = (TownSpot)spots_.ElementAt(i);
				if (spot.state_ == 0)
				{
					int rank = spot.GetData().GetTax();
					// Negative ranks pay nothing, and ranks past the table use its last entry, so
					// rank 7 pays 220. Each open shop's tax_ is rewritten along the way.
					spot.tax_ = rank < 0 ? 0 : TAX_TABLE[System.Math.Min(rank, TAX_TABLE.Length - 1)];
					tax += spot.tax_;
				}
			}
			// Project tax effects are added on top of the shop sum.
			tax_ = tax + GetProjectEffect(EFFECT_TAX);
		}

		// ---------------------------------------------------------------- 事業

		/// <summary>準備中（state 2）の事業の数</summary>
		public int GetReadyProjectNum()
		{
			int num = 0;
			data.ProjectData[] projects = AppData.GetInstance().projectData_;
			for (int i = 0; i < projects.Length; i++)
			{
				if (projects[i].state_ == 2)
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>同時に準備できる事業の数。人口 30000 人ごとに１つ増え、最大２</summary>
		public int GetReadyProjectMax()
		{
			// 65000 people give 1 + 2 = 3, which the clamp cuts to 2.
			return AppData.Clamp(1 + population_ / 30000, 1, 2);
		}

		/// <summary>準備できる事業が一杯か</summary>
		public bool CheckReadyProjectMax()
		{
			return GetReadyProjectNum() >= GetReadyProjectMax();
		}

		/// <summary>実施中（state 3、続けて効果がある）の事業の数</summary>
		public int GetRunningProject()
		{
			int num = 0;
			data.ProjectData[] projects = AppData.GetInstance().projectData_;
			for (int i = 0; i < projects.Length; i++)
			{
				if (projects[i].state_ == 3)
				{
					num++;
				}
			}
			return num;
		}

		/// <summary>実施中の事業の維持費の合計（万円／月）</summary>
		public long GetRunningCost()
		{
			long cost = 0;
			data.ProjectData[] projects = AppData.GetInstance().projectData_;
			for (int i = 0; i < projects.Length; i++)
			{
				if (projects[i].state_ == 3)
				{
					cost += projects[i].GetRunningCost();
				}
			}
			return cost;
		}

		/// <summary>交流中の町（交流事業の相手）。なければ null</summary>
		public data.CityData GetExchangeCity()
		{
			AppData apdat = AppData.GetInstance();
			data.ProjectData exchange = apdat.exchangeProject_;
			// An exchange counts only while its project is preparing (2) or running (3) and has a
			// target city.
			if (exchange == null || exchange.target_ < 0 || (exchange.state_ != 2 && exchange.state_ != 3))
			{
				return null;
			}
			return apdat.cityData_[exchange.target_];
		}

		// ---------------------------------------------------------------- 文化・人口

		/// <summary>
		/// 文化を計算し直す：営業中のお店の文化（ランクはレベルで上がる）と、交流している町の文化
		/// （友好度の割合）の合計
		/// </summary>
		public void UpdateCulture()
		{
			AppData apdat = AppData.GetInstance();
			for (int c = 0; c < culture_.Length; c++)
			{
				// Every culture value is cleared first, so each call rebuilds them from scratch.
				culture_[c] = 0;
			}
			for (int i = 0; i < spots_.Size(); i++)
			{
				TownSpot spot = (TownSpot)spots_.ElementAt(i);
				if (spot.state_ != 0)
				{
					continue;
				}
				data.SpotData spotData = spot.GetData();
				for (int c = 0; c < culture_.Length; c++)
				{
					int rank = spotData.GetCultureRank(c);
					if (rank >= 0)
					{
						culture_[c] += CULTURE_TABLE[System.Math.Min(rank, CULTURE_TABLE.Length - 1)];
					}
				}
			}
			for (int i = 0; i < apdat.cityData_.Length; i++)
			{
				data.CityData city = apdat.cityData_[i];
				if (city.friendship_ <= 0)
				{
					continue;
				}
				for (int c = 0; c < culture_.Length && c < city.cultures_.Length; c++)
				{
					// Integer math: a city culture of 40 at friendship 75 adds 40*75/100 = 30.
					// Cities with friendship 0 or less add nothing.
					culture_[c] += city.cultures_[c][1] * city.friendship_ / 100;
				}
			}
			for (int c = 0; c < culture_.Length; c++)
			{
				culture_[c] += GetProjectEffect(EFFECT_CULTURE + c);
			}
			// Land and tax are refreshed here as well, because project effects feed both.
			UpdateLand();
			UpdateTax();
		}

		/// <summary>
		/// 実施中（state 3、実施規模で）と実施済み（state 4、規模 1）の事業の効果 effect の合計
		/// </summary>
		public int GetProjectEffect(int effect)
		{
			data.ProjectData[] projects = AppData.GetInstance().projectData_;
			int sum = 0;
			for (int i = 0; projects != null && i < projects.Length; i++)
			{
				data.ProjectData project = projects[i];
				if (project.state_ != 3 && project.state_ != 4)
				{
					continue;
				}
				// Running projects count at their enforce level, and finished ones at level 1.
				int[][] effects = project.GetVisibleEffect(project.state_ == 3 ? project.enforceLevel_ : 1);
				for (int e = 0; e < effects.Length; e++)
				{
					if (effects[e][0] == effect)
					{
						sum += effects[e][1];
					}
				}
			}
			return sum;
		}

		/// <summary>
		/// 目標の人口（save_.ints[SAVEI_POPULATION]）を決める：もとの人口と合併した町、
		/// お店１軒につき 300 人、文化１につき 20 人、事業の人口効果
		/// </summary>
		public void UpdateTargetPopulation()
		{
			AppData apdat = AppData.GetInstance();
			int target = START_POPULATION;
			for (int i = 0; i < apdat.cityData_.Length; i++)
			{
				if (apdat.cityData_[i].state_ == 2)
				{
					target += apdat.cityData_[i].population_;
				}
			}
			// Two open shops and a culture total of 50 give 8000 + 600 + 1000 = 9600, plus any
			// merged cities (state 2) and project effects.
			target += GetFacilityNum() * 300;
			target += GetProjectEffect(EFFECT_POPULATION);
			for (int c = 0; c < culture_.Length; c++)
			{
				target += culture_[c] * 20;
			}
			// The target lives in the save data, not in this object, so UpdateWeek reads it back
			// from there.
			apdat.save_.ints[AppData.SAVEI_POPULATION] = target;
		}

		/// <summary>調査報告の人口の記録に今の人口を足す（同じ月なら置き換える）</summary>
		public void AddPopulationLog()
		{
			AddLog(populationLog_, int.MaxValue);
		}

		private void AddLog(Vector log, int max)
		{
			AppData apdat = AppData.GetInstance();
			int date = apdat.save_.ints[AppData.SAVEI_YEAR] * 100 + apdat.save_.ints[AppData.SAVEI_MONTH];
			// A second entry for the same month replaces the last one instead of adding another.
			if (log.Size() > 0 && ((int[])log.LastElement())[0] == date)
			{
				log.RemoveElementAt(log.Size() - 1);
			}
			log.AddElement(new int[] { date, population_ });
			// Oldest entries are trimmed from the front. populationLog_ passes int.MaxValue, so it
			// is never trimmed.
			while (log.Size() > max)
			{
				log.RemoveElementAt(0);
			}
		}

		/// <summary>
		/// 週が変わった時：人口が目標へ 1/8 ずつ近づく
		/// </summary>
		public void UpdateWeek()
		{
			int target = AppData.GetInstance().save_.ints[AppData.SAVEI_POPULATION];
			// A target of 0 or less is treated as not yet computed and is worked out before use.
			if (target <= 0)
			{
				UpdateTargetPopulation();
				target = AppData.GetInstance().save_.ints[AppData.SAVEI_POPULATION];
			}
			int diff = target - population_;
			// Division truncates toward zero, so the step is forced to at least one person while
			// any gap remains. From 8000 toward 9600 the first week adds 200; with 5 left it adds
			// 1.
			int step = diff / 8;
			if (step == 0 && diff != 0)
			{
				step = diff > 0 ? 1 : -1;
			}
			population_ += step;
		}

		/// <summary>
		/// 月が変わった時：法人税（月）と事業の予算効果の 1/12 が入り、事業の維持費（月）が出る。人口を記録する。
		/// 年度が変わる月（4月 = month 3）には今年の収支を昨年へ移す
		/// </summary>
		public void UpdateMonth()
		{
			AppData apdat = AppData.GetInstance();
			// Month index 3 opens a new fiscal year. The ledger rolls over before this month is
			// booked, so this month's figures land in the new year.
			if (apdat.save_.ints[AppData.SAVEI_MONTH] == 3)
			{
				balanceSheet_[0][0] = balanceSheet_[1][0];
				balanceSheet_[0][1] = balanceSheet_[1][1];
				balanceSheet_[1][0] = 0;
				balanceSheet_[1][1] = 0;
			}
			// The yearly budget effect is divided by 12 in integer math, so 100 gives 8 per month.
			long income = tax_ + GetProjectEffect(EFFECT_BUDGET) / 12;
			long cost = GetRunningCost();
			money_ += income - cost;
			balanceSheet_[1][0] += income;
			balanceSheet_[1][1] += cost;
			// The monthly log keeps at most LOG_MONTH_MAX (100) entries.
			AddLog(populationLogMonth_, LOG_MONTH_MAX);
		}
	}
}

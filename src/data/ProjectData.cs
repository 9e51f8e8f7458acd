/*
 * Describes a ward project and derives its costs and effects for a chosen scale from its state,
 * its flags and, for merger or exchange projects, the candidate wards in app_.cityData_.
 * ChangeState clears the chosen scale and partner when a project falls back to the startable
 * state, and the two-argument overload also restarts the preparation timer. Cost queries return
 * {min, max} pairs so a range can be shown before a partner ward is picked. Once state_ is 3, the
 * start cost charges only for added scale.
 */
using System;
using main;

namespace data
{
	/// <summary>
	/// 区の事業。state_ 0:未発見 1:開始できる 2:準備中（time_/timeMax_） 3:実施中（継続事業）
	/// 4:終わった（単発事業、reAppearInterval_ 週ごとに reAppearCountMax_ 回まで再び現れる）。
	/// フラグ 2:継続事業 4:合併 8:交流（4|8 は target_ の区が相手）。
	/// effect_[i] = {効果ID, 規模１あたりの量}（効果ID 1000+n は文化 n）。
	/// </summary>
	public class ProjectData : BaseData
	{
		public static readonly String[] EFFNAMES = { "人口", "土地", "税収", "予算" };

		public int icon_;								// アイコン
		public String explain_ = "";					// 説明
		public int initialCost_;						// 規模１あたりの開始費用
		public int runningCost_;						// 規模１あたりの維持費（月）
		public int enforceLevel_;						// 実施規模
		public int enforceLevelMax_ = 1;				// 最大規模
		public int[][] effect_ = new int[0][];			// 効果
		public int readyWeeks_ = 1;						// 準備にかかる週
		public int time_;								// 準備の経過
		public int timeMax_ = 1;						// 準備の長さ
		public int target_ = -1;						// 相手の区
		public int appearCount_;						// 再び現れた回数
		public int reAppearCountMax_;					// 再び現れる最大回数
		public int reAppearInterval_;					// 再び現れるまでの週
		public int reAppearWait_;						// 再び現れるまでの残り（GameForm.ProgressTime が数える）
		public int[][] execsScript_ = new int[0][];		// 実施時のスクリプト

		public void ChangeState(int state, int timeMax)
		{
			ChangeState(state);
			time_ = 0;
			// A timeMax below 1 is raised to 1, so timeMax_ stays positive.
			timeMax_ = AppData.ClampMin(timeMax, 1);
		}

		public override void ChangeState(int state)
		{
			// The chosen scale and partner are cleared only when dropping from preparing, running
			// or finished back to startable; going from undiscovered to startable keeps them.
			if (state == 1 && state_ >= 2)
			{
				enforceLevel_ = 0;
				target_ = -1;
			}
			base.ChangeState(state);
		}

		// 規模を選べるか
		public bool CheckEnforceLevel()
		{
			return enforceLevelMax_ > 1;
		}

		// 開始費用（実施中の規模変更は増やす分だけ）
		public int GetInitialCost(int level)
		{
			if (state_ == 3)
			{
				// Example: running at scale 2 with initialCost_ 300, asking for scale 3 costs
				// 1×300 = 300, and asking for scale 1 or 2 costs 0.
				return AppData.ClampMin(level - enforceLevel_, 0) * initialCost_;
			}
			return initialCost_ * level;
		}

		// 開始費用の幅 {最小, 最大}（交流・合併は相手の区で変わる）
		public int[] GetInitialCostRange(int level)
		{
			if (Check(4) || Check(8))
			{
				return GetCityCostRange(false, level);
			}
			int c = GetInitialCost(level);
			return new int[] { c, c };
		}

		// 相手になれる区ごとの費用の幅 {最小, 最大}（running なら交流の維持費）
		private int[] GetCityCostRange(bool running, int level)
		{
			// min starts at int.MaxValue so the first eligible ward sets it; if no ward qualifies
			// it is reset to 0 and the result is {0, 0}.
			int min = int.MaxValue;
			int max = 0;
			for (int i = 0; i < app_.cityData_.Length; i++)
			{
				CityData city = app_.cityData_[i];
				if (Check(4) ? city.CheckMerger() : city.CheckExchange())
				{
					// Mergers use each ward's flat mergerCost_ whatever the level; exchanges use
					// the ward's initial exchange cost, or exchangeCost_ × level when running is
					// set.
					int cost = running ? city.exchangeCost_ * level : Check(4) ? city.mergerCost_ : city.GetExchangeInitialCost();
					min = Math.Min(min, cost);
					max = Math.Max(max, cost);
				}
			}
			if (min == int.MaxValue)
			{
				min = 0;
			}
			return new int[] { min, max };
		}

		// 維持費（実施中の規模で）
		public int GetRunningCost()
		{
			if (state_ != 3)
			{
				return 0;
			}
			// Once a partner is set or there is no exchange flag, the range holds one value twice,
			// so element 0 is the cost.
			return GetRunningCostRange(enforceLevel_)[0];
		}

		// 維持費の幅 {最小, 最大}（交流は相手の区の維持費で、決まるまでは区で変わる）
		public int[] GetRunningCostRange(int level)
		{
			// Until an exchange has a partner, target_ is -1 and cannot index cityData_, so the
			// range over candidate wards is returned instead.
			if (Check(8) && target_ < 0)
			{
				return GetCityCostRange(true, level);
			}
			int c = (Check(8) ? app_.cityData_[target_].exchangeCost_ : runningCost_) * level;
			return new int[] { c, c };
		}

		// 規模に応じた効果 {効果ID, 量}（量が 0 のものは除く）
		public int[][] GetVisibleEffect(int level)
		{
			java.util.Vector list = new java.util.Vector();
			for (int i = 0; i < effect_.Length; i++)
			{
				// Level is raised to at least 1, so previewing scale 0 still shows the per-unit
				// amount; for example {2, 5} at level 3 becomes {2, 15}.
				int amount = effect_[i][1] * AppData.ClampMin(level, 1);
				if (amount != 0)
				{
					list.AddElement(new int[] { effect_[i][0], amount });
				}
			}
			int[][] result = new int[list.Size()][];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (int[])list.ElementAt(i);
			}
			return result;
		}
	}
}

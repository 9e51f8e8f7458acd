/*
 * Represents a staff member whose base stats are raised by level-ups and scaled by the current
 * job's percentage rates, and whose fees are fractions of the annual salary. Setup needs
 * app_.jobData_ loaded: it sizes the per-job arrays, unlocks jobs with no prerequisite plus the
 * starting job, pads status_ to five entries and fills energy. Hiring through ChangeState(2)
 * refills energy and joins the first team with room; any other state clears the team.
 */
using System;
using java.lang;
using java.util;
using main;

namespace data
{
	/// <summary>
	/// 人物（記者・町の人）。state_ 0:未登場 1:登場（未雇用） 2:雇用中。
	/// ステータス 0:体力（最大体力） 1:文章 2:取材 3:発想 4:行動。
	/// </summary>
	public class Character : BaseData
	{
		public const int STATUS_NUM = 5;
		public static readonly String[] STATUSNAME = { "体力", "文章", "取材", "発想", "行動" };
		/// <summary>
		/// The four stats other than energy.
		/// </summary>
		public static readonly int[] MAIN_STATUS = { 1, 2, 3, 4 };
		public static readonly String[] CHARGENAMES = { "特集", "広告" };
		public const int STATUS_MAX = 999;

		// フラグ（ほかに 8:雇わずに依頼できる 16:交流先へ出かける 0x80:探検で体力が伸びやすい）
		public const int FLAG_COMMON = 2;				// 町の顔ぶれ
		public const int FLAG_BRIRILIN = 0x1000;		// ほら貝で呼ばれる人

		public int[] status_ = new int[STATUS_NUM];				// 素のステータス
		public int[] jobBonus_ = new int[STATUS_NUM];			// レベルアップで得た分
		public int[] trainingStatus_ = new int[STATUS_NUM];		// 教育で伸ばした分
		public int energy_;									// 体力（現在値）
		public int energyDecimal_;								// 体力の小数部（0..99）
		public int cost_;										// 年俸
		public int job_;										// 職業
		public int[] jobLevels_;								// 職業ごとのレベル（0 は未経験）
		public bool[] jobFind_;								// 就ける職業
		public bool[] jobNew_;									// 新しく就けるようになった職業
		public int charge_ = -1;								// 担当（-1:なし 0:特集 1:広告）
		public int rank_;										// 格（求人広告の entryRank_ 以下の人が応募する）
		public int speed_;										// 作業の速さ
		public int promising_;									// 教育で大化けする残り回数
		public int exploreBonusCount_;							// 探検ボーナスを受けた回数
		public bool reserveFire_;								// 解雇予約
		public int reserveFireWait_;							// 解雇予約の待ち
		public int pointBonusTime_;							// 知識ﾃﾞｰﾀボーナスの残り時間
		public int talk_ = -1;									// やじうま画像（-1:なし）
		public String employComment_ = "";						// 雇用時の一言
		public String layoffComment_ = "";						// 解雇時の一言
		public int[][] employScript_ = new int[0][];			// 雇用時のスクリプト
		public int[][] layoffScript_ = new int[0][];			// 解雇時のスクリプト
		public String source_ = "";							// 画像のソース（characterSource_）

		public override void Setup()
		{
			int jobs = app_.jobData_.Length;
			jobLevels_ = new int[jobs];
			jobFind_ = new bool[jobs];
			jobNew_ = new bool[jobs];
			jobLevels_[job_] = 1;
			for (int i = 0; i < jobs; i++)
			{
				// Jobs whose needJob_ is negative are open from the start.
				jobFind_[i] = app_.jobData_[i].needJob_ < 0;
			}
			jobFind_[job_] = true;
			// Zero-pads a short status_ so that indexes 0..4 are always valid.
			if (status_.Length < STATUS_NUM)
			{
				int[] status = new int[STATUS_NUM];
				Array.Copy(status_, status, status_.Length);
				status_ = status;
			}
			energy_ = GetStatus(0);
		}

		public override void ChangeState(int state)
		{
			// Runs only on the change into state 2, so setting 2 again does not refill energy.
			if (state == 2 && state_ != 2)
			{
				energy_ = GetStatus(0);
				energyDecimal_ = 0;
				reserveFire_ = false;
				reserveFireWait_ = 0;
				// 雇ったら空きのある班に入る（特集班が先）
				charge_ = -1;
				// The loop stops at the first team with room, checking the feature team before the
				// ad team; if both are full, charge_ stays -1.
				for (int charge = 0; charge < CHARGENAMES.Length && charge_ == -1; charge++)
				{
					if (app_.GetChargers(charge).Length < app_.GetChargeMax())
					{
						charge_ = charge;
					}
				}
			}
			else if (state != 2)
			{
				charge_ = -1;
			}
			state_ = state;
		}

		// ステータス（素の値＋レベルアップ分を職業の得手不得手で補正）
		public int GetStatus(int status)
		{
			// Example: base 200 plus bonus 50 at a job rate of 120 gives 300, then clamped to
			// 0..999.
			int value = status_[status] + jobBonus_[status];
			JobData job = GetJob();
			if (job != null && status < job.statusRate_.Length)
			{
				value = value * job.statusRate_[status] / 100;
			}
			return AppData.Clamp(value, 0, STATUS_MAX);
		}

		// ステータスを増減（道具など）。最大体力が上がれば今の体力も同じだけ上がる
		public void AddStatus(int status, int amount)
		{
			// before is the job-scaled value, so energy moves by the change in effective maximum:
			// a max going 100 to 120 lifts energy 80 to 100, capped at the new max.
			int before = GetStatus(status);
			status_[status] = AppData.Clamp(status_[status] + amount, 0, STATUS_MAX);
			if (status == 0)
			{
				energy_ = AppData.Clamp(energy_ + GetStatus(0) - before, 0, GetStatus(0));
			}
		}

		// ステータスのアイコン（RESCOM_ICON のフレーム、体力は -1）
		public static int GetStatusIcon(int status)
		{
			// Status 1 maps to frame 0, and so on.
			return status == 0 ? -1 : status - 1;
		}

		public JobData GetJob()
		{
			return app_.jobData_[job_];
		}

		public int GetJobLevel()
		{
			return jobLevels_[job_];
		}

		// 雑誌パラメータへの力（0:文章 1:取材 2:デザイン）。主に 8 割、副に 2 割
		public int GetMagazineParamPower(int param)
		{
			if (param == 0)
			{
				// Example: writing 100 and ideas 50 give (8000 + 1000)/100 = 90.
				return (GetStatus(1) * 80 + GetStatus(3) * 20) / 100;
			}
			if (param == 1)
			{
				return (GetStatus(2) * 80 + GetStatus(4) * 20) / 100;
			}
			// Any param other than 0 or 1 is treated as design.
			return (GetStatus(3) * 80 + GetStatus(1) * 20) / 100;
		}

		// 取材チームに入っているか
		public bool CheckExplorer()
		{
			if (app_.exploreMode_ == AppData.EXPLOREMODE_NONE || app_.exploreMembers_ == null)
			{
				return false;
			}
			for (int i = 0; i < app_.exploreMembers_.Length; i++)
			{
				// Each member entry holds the character id first; null or empty entries are
				// skipped.
				if (app_.exploreMembers_[i] != null && app_.exploreMembers_[i].Length > 0 && app_.exploreMembers_[i][0] == id_)
				{
					return true;
				}
			}
			return false;
		}

		// 契約金：年俸の半年分
		public int GetContractCost()
		{
			// With salary 1200: contract 600, order 100, explore 50, challenge 120. The last three
			// never go below 1.
			return cost_ / 2;
		}

		// 単発の依頼料：年俸のひと月分
		public int GetOrderCost()
		{
			return AppData.ClampMin(cost_ / 12, 1);
		}

		// 探検の日当：年俸の半月分
		public int GetExploreCost()
		{
			return AppData.ClampMin(cost_ / 24, 1);
		}

		// 挑戦を受ける費用：年俸の１割
		public int GetChallengeCost()
		{
			return AppData.ClampMin(cost_ / 10, 1);
		}

		// レベルアップに使う知識ﾃﾞｰﾀ（最大レベルなら -1）
		public int GetLevelUpCost()
		{
			int level = GetJobLevel();
			// Levels beyond the number of lvupStatus_ entries cannot rise and return -1.
			if (level > GetJob().lvupStatus_.Length)
			{
				return -1;
			}
			// Level 1 costs 10, level 2 costs 25, level 3 costs 50.
			return 10 * level + 5 * (level - 1) * (level - 1);
		}

		// レベルアップ後の年俸の割合（％）：レベルが上がるほど上がり幅が大きい
		public int GetSalaryUpRatio()
		{
			// Level 1 gives 110% and level 3 gives 120%.
			return 110 + 5 * (GetJobLevel() - 1);
		}

		// 条件を満たした職業を就けるようにし、その ID を返す
		public int[] UpdateFindJobs()
		{
			Vector found = new Vector();
			for (int i = 0; i < app_.jobData_.Length; i++)
			{
				JobData job = app_.jobData_[i];
				if (jobFind_[i])
				{
					continue;
				}
				// A job opens when the level in its prerequisite job reaches needLevel_. Jobs
				// already open are skipped, so each id is returned only once.
				if (job.needJob_ >= 0 && jobLevels_[job.needJob_] >= job.needLevel_)
				{
					jobFind_[i] = true;
					jobNew_[i] = true;
					found.AddElement(new JInteger(i));
				}
			}
			return main.Util.IntegerVectorToIntAry(found);
		}

		// 座る椅子（空いている席を Map が割り当てて覚えておく、なければ null）
		public game.Building GetSeat()
		{
			return app_.map_.GetStaffSeat(id_);
		}
	}
}

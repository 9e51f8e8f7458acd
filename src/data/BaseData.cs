/*
 * Base for every table row: id, name, state, NEW mark and flag bits, plus the appearance check.
 * term_ is read as kind/value pairs tested against save data through the static app_. CheckTerm
 * requires every pair to hold, then either runs the find script or calls Find directly. Subclasses
 * override Setup to size arrays after loading, and ChangeState or Find to add their own side
 * effects.
 */
using System;
using java.lang;
using java.util;
using main;

namespace data
{
	/// <summary>
	/// 表の一行の基底：ID・名前・状態・NEW 表示・フラグと、出現条件（term_）。
	/// state_ 0 は未発見、Find() で 1（発見済み）になる。
	/// </summary>
	public class BaseData
	{
		// 出現条件の種類（term_ は「種類 値」の組の並び。全部を満たすと発見）
		public const int TERM_DATE = 1;					// 始めてからの経過月が値以上
		public const int TERM_MAGAZINE = 2;				// 発行号数が値以上
		public const int TERM_FLAG = 3;					// save_.ints[SAVEI_FLAG] のビット
		public const int TERM_EVENT = 4;				// イベント値が発生済み
		public const int TERM_MONEY = 5;				// 所持金が値以上
		public const int TERM_POPULATION = 6;			// 区の人口が値以上
		public const int TERM_SALES = 7;				// 最高発行部数が値以上

		/// <summary>
		/// Shared by every row; it must be set before Setup or CheckTerm runs.
		/// </summary>
		public static AppData app_;						// 表を読み込んだ AppData

		public int id_;									// ＩＤ（配列の添字）
		public String name_ = "";						// 名前
		public int state_;								// 状態
		public bool new_;								// NEW 表示
		public int flag_;								// フラグ（Check）
		public int[] term_ = new int[0];				// 出現条件
		public int[][] findScript_ = new int[0][];		// 発見時のスクリプト（空なら Find のみ）

		// 表から読んだ直後に呼ばれる（配列の大きさ合わせなど）
		public virtual void Setup()
		{
		}

		// フラグ判定
		public bool Check(int flag)
		{
			// True if any bit of flag is set: flag_ 6 passes Check(2) and Check(4).
			return (flag_ & flag) != 0;
		}

		// 状態変更
		public virtual void ChangeState(int state)
		{
			state_ = state;
		}

		// 発見：使えるようになり NEW が付く
		public virtual void Find()
		{
			ChangeState(1);
			new_ = true;
		}

		// まだ見つかっていないか
		public bool CheckNotFind()
		{
			// Rows with no conditions are never reported as undiscovered.
			return state_ == 0 && term_.Length > 0;
		}

		// 出現条件を満たしていれば発見させて true
		public bool CheckTerm()
		{
			// Reads pairs; a trailing odd value is ignored, and an empty term_ passes at once.
			for (int i = 0; i + 1 < term_.Length; i += 2)
			{
				if (!CheckTermOne(term_[i], term_[i + 1]))
				{
					return false;
				}
			}
			if (findScript_.Length > 0)
			{
				app_.ExecuteScript(findScript_, true, name_, null, 0);
				// The script may already have changed state_; Find is called only if it did not,
				// so a state the script set is not overwritten.
				if (state_ == 0)
				{
					Find();
				}
			}
			else
			{
				Find();
			}
			return true;
		}

		private bool CheckTermOne(int kind, int value)
		{
			int[] ints = app_.save_.ints;
			switch (kind)
			{
			case TERM_DATE:
				return ints[AppData.SAVEI_PROGRESS_MONTH] >= value;
			case TERM_MAGAZINE:
				return ints[AppData.SAVEI_MAGAZINE_NUMBER] >= value;
			case TERM_FLAG:
				// Passes if any bit of value is set in the saved flags.
				return (ints[AppData.SAVEI_FLAG] & value) != 0;
			case TERM_EVENT:
				return app_.eventNum_[value] > 0;
			case TERM_MONEY:
				return app_.save_.lngs[AppData.SAVEL_MONEY] >= value;
			case TERM_POPULATION:
				return app_.town_ != null && app_.town_.population_ >= value;
			case TERM_SALES:
				return ints[AppData.SAVEI_MAGAZINE_BEST_SALES] >= value;
			}
			// An unknown kind fails the whole condition.
			return false;
		}
	}
}

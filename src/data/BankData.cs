using System;
using main;

namespace data
{
	/// <summary>
	/// 銀行。debt_ を year_ 年の約束で借り、期日 repayDate_（年*100+月、年は 0 始まり、
	/// -1 は借りていない）に利息込みの repay_ を返す。利率は借りた回数だけ上がる。
	/// フラグ 2 は事務所取材の貸し手（sofcoDebt_ 借金、sofcoSuppleDebt_ 追加で貸せる額）。
	/// </summary>
	public class BankData : BaseData
	{
		public int chara_;								// 銀行員
		public long debt_;								// 貸してくれる額
		public int year_ = 1;							// 返済までの年数
		public int rate_ = 5;							// 基本の利率（％）
		public int debtCount_;							// 借りた回数
		public int repayDate_ = -1;						// 返済の期日
		public long sofcoDebt_;							// 事務所取材の借金
		public long sofcoSuppleDebt_;					// 事務所取材の追加融資

		// 返す額：元金に年数分の利息
		public long repay_
		{
			get { return debt_ * (100 + GetRate() * year_) / 100; }
		}

		// 利率（％）：借りるたびに１％、最大５％上がる（借りている間はその借金の利率）
		public int GetRate()
		{
			return rate_ + AppData.ClampMax(AppData.ClampMin(debtCount_ - (CheckDebt() ? 1 : 0), 0), 5);
		}

		// 借金があるか
		public bool CheckDebt()
		{
			if (Check(2))
			{
				return sofcoDebt_ > 0 || sofcoSuppleDebt_ > 0;
			}
			return repayDate_ != -1;
		}

		// 今借りた時の返済期日（year_ 年後の同じ月）
		public int GetRepayDate()
		{
			int year = app_.save_.ints[AppData.SAVEI_YEAR] + year_;
			return year * 100 + app_.save_.ints[AppData.SAVEI_MONTH];
		}
	}
}

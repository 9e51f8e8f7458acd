/*
 * Represents a neighbouring ward. Setup runs after cityData_ and cultureData_ are loaded: it turns
 * the neighbors_ list into a lookup table indexed by city id, and pads cultures_ so every culture
 * has a two-value pair. The exchange and merger checks read state_ and friendship_; the exchange
 * check also consults app_.exchangeProject_.
 */
using System;
using main;

namespace data
{
	/// <summary>
	/// 隣の区。state_ 0:未発見 1:隣区 2:合併済み。friendship_ は 0..100 の友好度で、
	/// 100 になると合併できる。cultures_[文化] = {その区の文化の高さ, 友好度 100 で区にもたらす量}。
	/// </summary>
	public class CityData : BaseData
	{
		public int chara_;								// 区長
		public int population_;							// 人口
		public int land_;								// 土地
		public int[] areas_ = new int[0];				// 合併で加わるエリア（-1:なし）
		public int[][] cultures_ = new int[0][];		// 文化
		public int friendship_;							// 友好度
		public int friendshipBonus_;					// 次の交流で上乗せする友好度（％）
		public int exchangeCost_;						// 交流の費用の基準
		public int mergerCost_;							// 合併の費用
		public bool[] neighborTable_;					// 合併すると隣になる区
		public int[] neighbors_ = new int[0];			// 表に書く隣の区
		public int votesWeek_;							// 今週の交流票
		public int[] votesCulture_;						// 今週の文化ごとの票
		public String explain_ = "";					// 説明
		public int imageId_;							// 画像
		public int imageOffset_;						// 画像の位置

		public override void Setup()
		{
			neighborTable_ = new bool[app_.cityData_.Length];
			for (int i = 0; i < neighbors_.Length; i++)
			{
				// Each listed id is marked true; ids must lie within cityData_.
				neighborTable_[neighbors_[i]] = true;
			}
			votesCulture_ = new int[app_.cultureData_.Length];
			int[][] cultures = new int[app_.cultureData_.Length][];
			for (int i = 0; i < cultures.Length; i++)
			{
				// Cultures missing from the table get {0, 0}.
				cultures[i] = i < cultures_.Length ? cultures_[i] : new int[2];
			}
			cultures_ = cultures;
		}

		// 交流できるか：隣区でまだ友好度が満ちておらず、交流中でない
		public bool CheckExchange()
		{
			if (state_ != 1 || friendship_ >= 100)
			{
				return false;
			}
			ProjectData exchange = app_.exchangeProject_;
			// Blocked only when the exchange project has state 2 or higher and targets this ward.
			return exchange == null || exchange.state_ < 2 || exchange.target_ != id_;
		}

		// 合併できるか：隣区で友好度が満ちている
		public bool CheckMerger()
		{
			return state_ == 1 && friendship_ >= 100;
		}

		// 今週の交流で上がる友好度（票に上乗せ分を掛け、100 を超えない）
		public int GetExchangeFriendship()
		{
			// Example: 20 votes with a 50% bonus give 30, but at friendship 90 this is cut to 10.
			int up = votesWeek_ * (100 + friendshipBonus_) / 100;
			return AppData.Clamp(up, 0, 100 - friendship_);
		}

		// 交流を始める費用：友好度が高いほど高い
		public int GetExchangeInitialCost()
		{
			// Example: base 100 at friendship 40 gives 140.
			return exchangeCost_ * (100 + friendship_) / 100;
		}
	}
}

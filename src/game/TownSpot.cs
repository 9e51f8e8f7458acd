using main;

namespace game
{
	/// <summary>
	/// 町の土地に建つお店。state_ 1 = 誘致（建設）中、0 = 営業中、2 = 立ち退き中。
	/// time_ が timeMax_ に届くと GameForm が完成／立ち退きを行う。
	/// </summary>
	public class TownSpot
	{
		public int id_;				// スポットデータＩＤ
		public int chara_;			// 誘致したキャラ（-1 なし）
		public int state_;			// 状態
		public int time_;			// 経過フレーム
		public int timeMax_;		// 完了フレーム
		public long tax_;			// 法人税（万円／年）

		public TownSpot(int id, int chara)
		{
			id_ = id;
			chara_ = chara;
		}

		public data.SpotData GetData()
		{
			return AppData.GetInstance().spotData_[id_];
		}

		public string GetName()
		{
			return GetData().name_;
		}

		/// <summary>状態を変える。営業を始めたら税収が決まる</summary>
		public void ChangeState(int state)
		{
			ChangeState(state, 0);
		}

		public void ChangeState(int state, int timeMax)
		{
			state_ = state;
			time_ = 0;
			timeMax_ = timeMax;
			if (state == 0)
			{
				Town town = AppData.GetInstance().town_;
				if (town == null)
				{
					return;
				}
				town.UpdateTax();
				town.UpdateCulture();
				town.UpdateTargetPopulation();
			}
		}
	}
}

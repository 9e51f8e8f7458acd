using bririlin.unity.util;
using main;

namespace game
{
	/// <summary>
	/// 事務所に置かれた家具（机・椅子・会議テーブル・出入口など）。
	/// mapchip_ は右下のチップ、mapchips_ は占めるチップ [y][x]。
	/// 机は deskState_ が 1 になると deskOpenFrame_ が 0→20 と進んで開く（座った人の作業中）。
	/// </summary>
	public class Building
	{
		public const int DESK_OPEN_FRAME = 20;	// 机が開ききるフレーム

		public int type_;				// モデル種類（Map.modelTypeTable_ の添字）
		public data.ChipModel model_;	// モデル
		public MapChip mapchip_;		// 基準チップ（右下）
		public MapChip[][] mapchips_;	// 占めるチップ [y][x]
		public int dir_;				// 向き 0上 1右 2下 3左
		public int zobjId_ = -1;		// Ｚソートに入れた時のＩＤ
		public int deskState_;			// 机 0 閉 1 開
		public int deskOpenFrame_;		// 机の開きフレーム
		public Building desk_;			// 椅子と組の机

		public Building(int type, MapChip[][] chips, int dir)
		{
			type_ = type;
			model_ = MakeModel(type);
			mapchips_ = chips;
			mapchip_ = chips[chips.Length - 1][chips[0].Length - 1];
			dir_ = dir;
		}

		/// <summary>
		/// 種類ごとのモデル。椅子は座面の高さ 6、机は向きごとの道具の位置を持つ。
		/// スプライトは resChip_[0] の種類番号のもの
		/// </summary>
		private static data.ChipModel MakeModel(int type)
		{
			data.ChipModel model = new data.ChipModel();
			model.id_ = type;
			model.type_ = type;
			model.seb_ = type;
			if (type == 4 || type == 6 || type == 8)
			{
				model.onHeights_ = new int[] { 6, 6, 6, 6 };
			}
			else if (type == 5 || type == 7)
			{
				model.onHeights_ = new int[] { 10, 10, 10, 10 };
				model.deskTools_ = new int[][] { new int[] { 8, -2 }, new int[] { 10, 2 }, new int[] { 8, 4 }, new int[] { 6, 2 } };
			}
			return model;
		}

		public int GetWidthNum()
		{
			return mapchips_[0].Length;
		}

		public int GetHeightNum()
		{
			return mapchips_.Length;
		}

		public int GetRotateDirect()
		{
			return dir_;
		}

		/// <summary>座る位置 {x, y}（椅子のチップの中心）。index 番目の席</summary>
		public int[] GetChairPosition(int index)
		{
			MapChip chip = mapchips_[(index / GetWidthNum()) % GetHeightNum()][index % GetWidthNum()];
			return chip.GetCenter();
		}

		public Building GetDesk()
		{
			return desk_;
		}

		/// <summary>毎フレーム。机の開閉を進める</summary>
		public void Update()
		{
			if (deskState_ == 1)
			{
				deskOpenFrame_ = AppData.ClampMax(deskOpenFrame_ + 1, DESK_OPEN_FRAME);
			}
			else
			{
				deskOpenFrame_ = AppData.ClampMin(deskOpenFrame_ - 1, 0);
			}
		}

		/// <summary>チップ (xi, yi) を占めているか</summary>
		public bool Contains(int xi, int yi)
		{
			int x0 = mapchips_[0][0].xi_;
			int y0 = mapchips_[0][0].yi_;
			return xi >= x0 && xi <= mapchip_.xi_ && yi >= y0 && yi <= mapchip_.yi_;
		}
	}
}

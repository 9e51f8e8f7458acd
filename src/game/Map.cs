/*
 * Builds the office floor from a text layout for the clamped floor level, turning each character
 * into a wall, door, floor or outside chip placed in map-surface pixels. Furniture is then created
 * from the level's model records and filed in three lists: all pieces, pieces by category and
 * pieces by model type. After placement, each chair is paired with the piece one step in its
 * facing. Walkability combines the chip kind with any furniture on the chip and drives the
 * breadth-first route search. Reporter chairs are handed out on demand and released once their
 * character leaves state 2.
 */
using System.Collections.Generic;
using bririlin.unity.util;
using java.util;
using main;

namespace game
{
	/// <summary>
	/// 事務所のマップ。チップ（16x8 ピクセル）の格子と家具（Building）。
	/// modelTable_ は分類（map.MapData.Type）ごと、modelTypeTable_ はモデル種類ごとの家具の一覧。
	/// 人の位置（Human.x_, y_）はこの地図面のピクセル。
	/// </summary>
	public class Map
	{
		public const int CHIP_W = 16;			// チップ幅
		public const int CHIP_H = 8;			// チップ高さ
		public const int MODELTYPE_MAX = 16;	// モデル種類の数

		// チップの種類（MapChip.type_）
		public const int CHIPKIND_OUTSIDE = 0;
		public const int CHIPKIND_FLOOR = 1;
		public const int CHIPKIND_WALL = 2;
		public const int CHIPKIND_DOOR = 3;

		public int level_;						// フロアレベル
		public int width_;						// チップ数（横）
		public int height_;						// チップ数（縦）
		public MapChip[][] mapchips_;			// [y][x]
		public Vector buildings_;				// 全ての家具
		public Vector[] modelTable_;			// 分類ごとの家具
		public Vector[] modelTypeTable_;		// モデル種類ごとの家具
		public Vector updateBuildings_;			// 毎フレーム更新する家具（机）
		public bool update_ = true;				// 家具の更新中は false
		public int viewX_;						// 表示できる範囲
		public int viewY_;
		public int viewW_;
		public int viewH_;
		/// <summary>
		/// Entries for characters no longer in state 2 are removed at the start of each
		/// GetStaffSeat call.
		/// </summary>
		private Dictionary<int, Building> staffSeats_ = new Dictionary<int, Building>();	// キャラＩＤ → 椅子

		public Map(int level)
		{
			// Out-of-range levels fall back to the nearest valid layout.
			level_ = AppData.Clamp(level, 0, map.MapData.LAYOUTS.Length - 1);
			string[] layout = map.MapData.LAYOUTS[level_];
			height_ = layout.Length;
			// The width comes from the first row, and every row is read up to this width.
			width_ = layout[0].Length;
			mapchips_ = new MapChip[height_][];
			// １行目：GameForm のカメラの上（camY_ = 表示幅 / 4 + 28）から壁の高さ分下
			int top = surface.GameView.GetInstance().GetGameWidth() / 4 + 28 + CHIP_H * 4;
			for (int y = 0; y < height_; y++)
			{
				mapchips_[y] = new MapChip[width_];
				for (int x = 0; x < width_; x++)
				{
					MapChip chip = new MapChip(x, y);
					chip.drawX_ = x * CHIP_W;
					chip.drawY_ = top + y * CHIP_H;
					char c = layout[y][x];
					// '#' is wall, 'D' is door and '.' is floor; any other character is outside.
					chip.type_ = c == '#' ? CHIPKIND_WALL : c == 'D' ? CHIPKIND_DOOR : c == '.' ? CHIPKIND_FLOOR : CHIPKIND_OUTSIDE;
					mapchips_[y][x] = chip;
				}
			}
			viewX_ = 0;
			// The view starts four chip rows above the first row so the wall height shows, and
			// viewH_ adds the same four rows.
			viewY_ = top - CHIP_H * 4;
			viewW_ = width_ * CHIP_W;
			viewH_ = height_ * CHIP_H + CHIP_H * 4;

			buildings_ = new Vector();
			modelTable_ = new Vector[4];
			for (int i = 0; i < modelTable_.Length; i++)
			{
				modelTable_[i] = new Vector();
			}
			modelTypeTable_ = new Vector[MODELTYPE_MAX];
			for (int i = 0; i < modelTypeTable_.Length; i++)
			{
				modelTypeTable_[i] = new Vector();
			}
			updateBuildings_ = new Vector();
			int[][] models = map.MapData.MODELS[level_];
			for (int i = 0; i < models.Length; i++)
			{
				int[] m = models[i];
				// Each model record holds [0] model type, [1] x, [2] y, [3] width and [4] height
				// in chips; [5] goes to the Building constructor.
				MapChip[][] chips = new MapChip[m[4]][];
				for (int y = 0; y < m[4]; y++)
				{
					chips[y] = new MapChip[m[3]];
					for (int x = 0; x < m[3]; x++)
					{
						// The piece refers to the map's own chip objects.
						chips[y][x] = mapchips_[m[2] + y][m[1] + x];
					}
				}
				Building building = new Building(m[0], chips, m[5]);
				buildings_.AddElement(building);
				modelTypeTable_[m[0]].AddElement(building);
				modelTable_[GetCategory(m[0])].AddElement(building);
				// Types 5 and 7, the desk category, are updated every frame.
				if (building.type_ == 5 || building.type_ == 7)
				{
					updateBuildings_.AddElement(building);
				}
			}
			// 椅子と、その向きの先の机を組にする
			for (int i = 0; i < buildings_.Size(); i++)
			{
				Building chair = (Building)buildings_.ElementAt(i);
				if (!IsChair(chair))
				{
					continue;
				}
				// Example: a chair facing 1 at chip (4, 6) looks at (5, 6), and its desk_ is null
				// when nothing is there.
				int[] d = DIRS[chair.dir_];
				chair.desk_ = GetBuilding(chair.mapchip_.xi_ + d[0], chair.mapchip_.yi_ + d[1]);
			}
		}

		// 向きごとのチップの進み {dx, dy}
		public static readonly int[][] DIRS = new int[][] { new int[] { 0, -1 }, new int[] { 1, 0 }, new int[] { 0, 1 }, new int[] { -1, 0 } };

		/// <summary>モデル種類の分類（modelTable_ の添字）0 床の物 1 椅子 2 机 3 出入口</summary>
		private static int GetCategory(int type)
		{
			// modelTable_ has four lists, so this category value has to index within them.
			if (type == 3)
			{
				return (int)map.MapData.Type.BUILDING;
			}
			if (type == 4 || type == 6 || type == 8)
			{
				return 1;
			}
			if (type == 5 || type == 7)
			{
				return 2;
			}
			return 0;
		}

		public static bool IsChair(Building building)
		{
			return building.type_ == 4 || building.type_ == 6 || building.type_ == 8;
		}

		/// <summary>チップ (xi, yi) にある家具。なければ null</summary>
		public Building GetBuilding(int xi, int yi)
		{
			for (int i = 0; i < buildings_.Size(); i++)
			{
				Building building = (Building)buildings_.ElementAt(i);
				if (building.Contains(xi, yi))
				{
					return building;
				}
			}
			return null;
		}

		/// <summary>人が通れるか（床か扉で、椅子以外の家具がない）</summary>
		public bool IsWalkable(int xi, int yi)
		{
			if (xi < 0 || yi < 0 || xi >= width_ || yi >= height_)
			{
				return false;
			}
			int kind = mapchips_[yi][xi].type_;
			if (kind != CHIPKIND_FLOOR && kind != CHIPKIND_DOOR)
			{
				return false;
			}
			Building building = GetBuilding(xi, yi);
			// Chairs and type 3 pieces let people through; any other furniture blocks the chip.
			return building == null || IsChair(building) || building.type_ == 3;
		}

		/// <summary>地図面ピクセルからチップ {xi, yi}</summary>
		public int[] GetChipIndex(int x, int y)
		{
			// There is no x offset because drawX_ starts at 0, while y is measured from the first
			// row's drawY_. Points off the map clamp to the edge chip. Example: x 37 gives column
			// 2.
			int xi = AppData.Clamp(x / CHIP_W, 0, width_ - 1);
			int yi = AppData.Clamp((y - mapchips_[0][0].drawY_) / CHIP_H, 0, height_ - 1);
			return new int[] { xi, yi };
		}

		/// <summary>
		/// (sx, sy) から (tx, ty) までの道順（地図面ピクセルの点の列、最後が目的地）。
		/// 通れるチップを幅優先で探す。見つからなければ目的地へ直行。
		/// </summary>
		public int[][] SearchRoute(int sx, int sy, int tx, int ty)
		{
			int[] s = GetChipIndex(sx, sy);
			int[] t = GetChipIndex(tx, ty);
			// from[] holds each chip index's predecessor: -2 means unvisited and -1 marks the
			// start.
			int n = width_ * height_;
			int[] from = new int[n];
			for (int i = 0; i < n; i++)
			{
				from[i] = -2;
			}
			int start = s[1] * width_ + s[0];
			int goal = t[1] * width_ + t[0];
			Queue<int> queue = new Queue<int>();
			queue.Enqueue(start);
			from[start] = -1;
			while (queue.Count > 0)
			{
				int cur = queue.Dequeue();
				if (cur == goal)
				{
					break;
				}
				int cx = cur % width_;
				int cy = cur / width_;
				for (int d = 0; d < 4; d++)
				{
					int nx = cx + DIRS[d][0];
					int ny = cy + DIRS[d][1];
					if (nx < 0 || ny < 0 || nx >= width_ || ny >= height_)
					{
						continue;
					}
					int next = ny * width_ + nx;
					if (from[next] != -2)
					{
						continue;
					}
					// The goal is entered even when it is not walkable, so furniture can be a
					// destination; the start chip itself is never checked.
					if (next != goal && !IsWalkable(nx, ny))
					{
						continue;
					}
					from[next] = cur;
					queue.Enqueue(next);
				}
			}
			List<int[]> points = new List<int[]>();
			// Points are collected backwards: the exact target first, then predecessor chip
			// centres, stopping before the start chip.
			points.Add(new int[] { tx, ty });
			if (from[goal] != -2)
			{
				int cur = from[goal];
				while (cur >= 0 && cur != start)
				{
					points.Add(mapchips_[cur / width_][cur % width_].GetCenter());
					cur = from[cur];
				}
			}
			// Example: the path A to B to goal C gives [target, centre of B], which is reversed to
			// [centre of B, target]. An unreachable goal or a goal on the start chip yields only
			// the target.
			points.Reverse();
			return points.ToArray();
		}

		/// <summary>
		/// 記者 charaId の椅子。まだなければ空いている記者用の椅子（種類 8）を割り当てる。
		/// 雇われていないキャラの割り当ては外す。空きがなければ null。
		/// </summary>
		public Building GetStaffSeat(int charaId)
		{
			AppData apdat = AppData.GetInstance();
			List<int> released = new List<int>();
			// Released ids are collected first because a Dictionary cannot be changed while it is
			// being enumerated.
			foreach (KeyValuePair<int, Building> pair in staffSeats_)
			{
				if (apdat.characters_[pair.Key].state_ != 2)
				{
					released.Add(pair.Key);
				}
			}
			foreach (int id in released)
			{
				staffSeats_.Remove(id);
			}
			Building seat;
			if (staffSeats_.TryGetValue(charaId, out seat))
			{
				return seat;
			}
			if (apdat.characters_[charaId].state_ != 2)
			{
				return null;
			}
			// Hands out the first type 8 chair, in list order, that is not already assigned.
			for (int i = 0; i < modelTypeTable_[8].Size(); i++)
			{
				Building chair = (Building)modelTypeTable_[8].ElementAt(i);
				if (!staffSeats_.ContainsValue(chair))
				{
					staffSeats_[charaId] = chair;
					return chair;
				}
			}
			return null;
		}

		/// <summary>扉の内側のチップの中心（出入りの時に通る所）</summary>
		public int[] GetEntranceInside()
		{
			// Uses the first piece in the door category; the chip one step in its facing is the
			// inside chip.
			Building door = (Building)modelTable_[(int)map.MapData.Type.BUILDING].ElementAt(0);
			int[] d = DIRS[door.dir_];
			return mapchips_[door.mapchip_.yi_ + d[1]][door.mapchip_.xi_ + d[0]].GetCenter();
		}
	}
}

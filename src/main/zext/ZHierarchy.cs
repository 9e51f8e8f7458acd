/*
 * Keeps a child-to-parent map for each layer and uses it to reorder an already sorted draw list so
 * that each registered child comes right after its parent. Add fills the map and Clear drops a
 * layer. Order walks the ids that have no present parent in sorted order, and Append adds each one
 * followed by its children.
 */
using System.Collections.Generic;

namespace main.zext
{
	/// <summary>
	/// Ｚソートの親子関係。子オブジェクトは親（建物など）の直後に描かれる。
	/// 例：椅子に座った人は椅子の後、机の前に並ぶ。
	/// </summary>
	public static class ZHierarchy
	{
		// レイヤー → (子 → 親)
		private static readonly Dictionary<int, Dictionary<int, int>> parents_ = new Dictionary<int, Dictionary<int, int>>();

		/// <summary>child を parent の直後に描くよう登録する（どちらも InsertGameObject の戻り値）</summary>
		public static void Add(int layer, int parent, int child)
		{
			// Negative ids, and a child registered as its own parent, are dropped without any
			// effect.
			if (parent < 0 || child < 0 || parent == child)
			{
				return;
			}
			Dictionary<int, int> map;
			if (!parents_.TryGetValue(layer, out map))
			{
				map = new Dictionary<int, int>();
				parents_[layer] = map;
			}
			// A child has one parent per layer, so adding it again replaces the earlier parent.
			map[child] = parent;
		}

		/// <summary>レイヤーの登録を消す（Ｚリストを空にする時）</summary>
		public static void Clear(int layer)
		{
			parents_.Remove(layer);
		}

		/// <summary>child の親。なければ -1</summary>
		public static int GetParent(int layer, int child)
		{
			Dictionary<int, int> map;
			int parent;
			if (parents_.TryGetValue(layer, out map) && map.TryGetValue(child, out parent))
			{
				return parent;
			}
			return -1;
		}

		/// <summary>
		/// ソート済みの並び sortedIds を、子が親の直後に来るよう並べ替えて返す。
		/// 子どうしは元の順を保つ。親が並びにない子は元の位置のまま。
		/// </summary>
		public static int[] Order(int layer, int[] sortedIds)
		{
			Dictionary<int, int> map;
			if (!parents_.TryGetValue(layer, out map) || map.Count == 0)
			{
				return sortedIds;
			}
			HashSet<int> present = new HashSet<int>(sortedIds);
			Dictionary<int, List<int>> children = new Dictionary<int, List<int>>();
			// Children are grouped under their parent in sorted order, so siblings keep their
			// original order relative to each other.
			foreach (int id in sortedIds)
			{
				int parent;
				if (map.TryGetValue(id, out parent) && present.Contains(parent))
				{
					List<int> list;
					if (!children.TryGetValue(parent, out list))
					{
						list = new List<int>();
						children[parent] = list;
					}
					list.Add(id);
				}
			}
			// For example, sorted [A, C, B] where B's parent is A becomes [A, B, C].
			List<int> result = new List<int>(sortedIds.Length);
			HashSet<int> done = new HashSet<int>();
			foreach (int id in sortedIds)
			{
				int parent;
				if (map.TryGetValue(id, out parent) && present.Contains(parent))
				{
					// A child whose parent is present is skipped here, because Append emits it
					// directly after that parent.
					continue;
				}
				Append(id, children, result, done);
			}
			return result.ToArray();
		}

		private static void Append(int id, Dictionary<int, List<int>> children, List<int> result, HashSet<int> done)
		{
			// done keeps each id to a single place, so an id listed twice in sortedIds appears
			// only at its first position.
			if (!done.Add(id))
			{
				return;
			}
			result.Add(id);
			List<int> list;
			if (children.TryGetValue(id, out list))
			{
				foreach (int child in list)
				{
					Append(child, children, result, done);
				}
			}
		}
	}
}

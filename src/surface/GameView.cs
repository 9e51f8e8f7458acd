// SubForm.DrawTeamsChallengeItems.cs は using surface; なしで GameView と書く
global using GameView = surface.GameView;
using System.Collections.Generic;
using bririlin.unity.ui;

namespace surface
{
	/// <summary>
	/// ゲーム画面のビュー：画面の大きさと、フォームが描画中に登録するタッチ領域。
	/// フレーム N の描画で登録された領域を、フレーム N+1 の始めにホストのタップと照合する。
	/// 当たった領域はそのフレームの Update と Draw の間ずっと読める。
	/// </summary>
	public class GameView {
		/// <summary>
		/// The latest constructor call sets this instance, which every static AddTouch and
		/// GetInstance use.
		/// </summary>
		private static GameView instance_;

		private int width_;
		private int height_;

		// タッチ領域
		private class TouchArea {
			public int id_;
			public bool full_;				// 画面全体
			public int x_, y_, w_, h_;		// 画面座標
			public int value_;
			public TouchOption option_;
		}
		/// <summary>
		/// Filled during Draw and emptied by BeginFrame after matching, so it holds the areas of
		/// only one frame's drawing.
		/// </summary>
		private List<TouchArea> touches_ = new List<TouchArea>();	// 今のフレームで登録された領域
		private TouchArea touch_;										// 今のフレームで触れた領域
		/// <summary>
		/// The value and drag step computed for touch_; touchDrag_ is -1 when there is none.
		/// </summary>
		private int touchValue_;
		private int touchDrag_;

		public GameView(int width, int height) {
			width_ = width;
			height_ = height;
			instance_ = this;
		}

		public static GameView GetInstance() {
			return instance_;
		}

		public int GetGameWidth() {
			return width_;
		}

		public int GetGameHeight() {
			return height_;
		}

		//---------------------------------------------------------------- 登録

		/// <summary>画面全体のタッチ</summary>
		public static void AddTouch(int id) {
			AddTouch(id, 0, null);
		}

		public static void AddTouch(int id, int value) {
			AddTouch(id, value, null);
		}

		public static void AddTouch(int id, TouchOption option) {
			AddTouch(id, 0, option);
		}

		public static void AddTouch(int id, int value, TouchOption option) {
			TouchArea a = new TouchArea();
			a.id_ = id;
			a.full_ = true;
			a.value_ = value;
			a.option_ = option;
			instance_.touches_.Add(a);
		}

		/// <summary>矩形のタッチ（g の原点からの座標）</summary>
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h) {
			AddTouch(g, id, x, y, w, h, 0, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value) {
			AddTouch(g, id, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option) {
			TouchArea a = new TouchArea();
			a.id_ = id;
			// The origin is added at registration time, so the area stays in screen coordinates
			// even if the Graphics origin moves later.
			a.x_ = g.GetOriginX() + x;
			a.y_ = g.GetOriginY() + y;
			a.w_ = w;
			a.h_ = h;
			a.value_ = value;
			a.option_ = option;
			instance_.touches_.Add(a);
		}

		/// <summary>スプライトの１コマを覆うタッチ</summary>
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value) {
			AddTouch(g, id, x, y, seb, frame, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value, TouchOption option) {
			int[] r = seb.GetFrameRect(frame);
			AddTouch(g, id, x + r[0], y + r[1], r[2], r[3], value, option);
		}

		//---------------------------------------------------------------- 判定

		/// <summary>
		/// フレームの始め（フォームの Update の前）に呼ぶ：前のフレームの領域とタップを照合して、領域を空にする
		/// </summary>
		public void BeginFrame(bool touched, int tx, int ty) {
			// Reset first, so a frame with no tap or a missed tap reports id -1, value 0 and drag
			// -1.
			touch_ = null;
			touchValue_ = 0;
			touchDrag_ = -1;
			if (touched) {
				touch_ = Hit(tx, ty);
				if (touch_ != null) {
					touchValue_ = CalcValue(touch_, tx, ty);
					touchDrag_ = CalcDrag(touch_, tx, ty);
				}
			}
			// Cleared only after matching, because the forms register this frame's areas again in
			// their Draw.
			touches_.Clear();
		}

		// 後に登録されたものが上。画面全体の領域はそれより前を隠す。
		// フラグ 2 の領域（メニュー外のタップ）は、その前の画面全体の領域より後に登録された全ての領域に負ける。
		private TouchArea Hit(int tx, int ty) {
			TouchArea fallback = null;
			// Scans from the newest area back. For example, with [full A, rect B, back-flagged C
			// under the tap], C becomes the fallback, B misses and A returns C. A tap inside B
			// returns B instead.
			for (int i = touches_.Count - 1; i >= 0; i--) {
				TouchArea a = touches_[i];
				bool back = a.option_ != null && (a.option_.flag_ & 2) != 0;
				if (a.full_ && !back) {
					return (fallback != null) ? fallback : a;
				}
				if (!a.full_ && !Inside(a, tx, ty)) {
					continue;
				}
				if (back) {
					if (fallback == null) {
						fallback = a;
					}
					continue;
				}
				return a;
			}
			return fallback;
		}

		private static bool Inside(TouchArea a, int tx, int ty) {
			int l = a.x_, t = a.y_, r = a.x_ + a.w_, b = a.y_ + a.h_;
			// The margin widens the box: [0] left, [1] right, [2] top, [3] bottom. The right and
			// bottom edges are exclusive.
			if (a.option_ != null && a.option_.margin_ != null) {
				l -= a.option_.margin_[0];
				r += a.option_.margin_[1];
				t -= a.option_.margin_[2];
				b += a.option_.margin_[3];
			}
			return tx >= l && tx < r && ty >= t && ty < b;
		}

		// Create(int[]{ 数, 表示数, 基本値 }) の領域（スクロールバー等）はタップした位置の番号を基本値に足す
		private static int CalcValue(TouchArea a, int tx, int ty) {
			int[] v = (a.option_ != null) ? a.option_.values_ : null;
			if (v == null || v.Length < 3 || a.full_ || v[0] <= 0) {
				return a.value_;
			}
			int index;
			// The longer side chooses the axis. For example, h 100 with v[0] 5 and a tap 30 pixels
			// below the top gives index 30*5/100 = 1.
			if (a.h_ >= a.w_) {
				index = (ty - a.y_) * v[0] / System.Math.Max(1, a.h_);
			} else {
				index = (tx - a.x_) * v[0] / System.Math.Max(1, a.w_);
			}
			// The clamped index is combined with v[2] by bitwise OR.
			return v[2] | System.Math.Max(0, System.Math.Min(v[0] - 1, index));
		}

		// Drag(x, y, w, h, 段数, ..) の領域はタップした位置の段（0..段数-1）
		private static int CalcDrag(TouchArea a, int tx, int ty) {
			int[] d = (a.option_ != null) ? a.option_.drag_ : null;
			if (d == null || d.Length < 5 || d[4] <= 1) {
				return -1;
			}
			int steps = d[4];
			int step;
			// d is {x, y, w, h, steps}, and a positive width measures along x. For example, w 90
			// with 4 steps and a tap 60 pixels right of x gives round(60*3/90) = 2.
			if (d[2] > 0) {
				step = (int)System.Math.Round((tx - d[0]) * (steps - 1) / (double)d[2]);
			} else {
				step = (int)System.Math.Round((ty - d[1]) * (steps - 1) / (double)System.Math.Max(1, d[3]));
			}
			return System.Math.Max(0, System.Math.Min(steps - 1, step));
		}

		/// <summary>このフレームのタップが id の領域に当たったか</summary>
		public bool CheckTouch(int id) {
			return touch_ != null && touch_.id_ == id;
		}

		/// <summary>このフレームのタップが id・value の領域に当たったか</summary>
		public bool CheckTouch(int id, int value) {
			// Both the id and the computed value must match, so an index area is checked one slot
			// at a time.
			return CheckTouch(id) && touchValue_ == value;
		}

		/// <summary>当たった領域の id（なければ -1）</summary>
		public int GetTouchId() {
			return (touch_ != null) ? touch_.id_ : -1;
		}

		/// <summary>当たった領域の値</summary>
		public int GetTouchValue() {
			return touchValue_;
		}

		/// <summary>当たった領域の追加値（なければ空）</summary>
		public int[] GetTouchExtendValues() {
			// Returns an empty array rather than null when there is no hit, so callers can read
			// Length directly.
			if (touch_ == null || touch_.option_ == null || touch_.option_.extendValues_ == null) {
				return new int[0];
			}
			return touch_.option_.extendValues_;
		}

		/// <summary>当たった Drag 領域の段（なければ -1）</summary>
		public int GetTouchDrag() {
			return touchDrag_;
		}

		/// <summary>このフレームのタップを無かったことに</summary>
		public void ClearTouchComponent() {
			// Later CheckTouch calls in this frame then see no hit, until the next BeginFrame
			// matches again.
			touch_ = null;
			touchValue_ = 0;
			touchDrag_ = -1;
		}
	}
}

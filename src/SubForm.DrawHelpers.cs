/*
 * Drawing parts and calculations for SubForm. There are command buttons and selection fields that
 * can switch font, a blinking digit-input field, and a scrollable character list with touch areas
 * per row. There are speech bubbles, subscriber bars animated over frames_, and a clipped view of
 * the office built from a Z-sort list that InitView fills and DrawView sorts and draws. There are
 * project page lists and the success-rate formulas for challenges and exploration. Several of
 * these read SubForm state: scrollValue_, select_, inputFig_, mode_, frame_, list1_, chara_,
 * value1_ and magazine_.
 */
using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using data;

namespace form
{
	//*********************************************************
	//サブフォーム：描画の部品と計算
	//*********************************************************
	public partial class SubForm : MyFormBase
	{
		// 購読者の層 (subscribers_ の添字 = 性別 * 5 + 年代)
		public static readonly string[] SUBSCRIBER_AGES = { "10代", "20代", "30代", "40代", "50代～" };

		//--- コマンドボタン ---------------------------------------------------
		public int[] DrawCommand(Graphics g, string text, int x, int y, int anchor, bool select, int margin, bool cursor)
		{
			return apdat_.DrawCommand(g, text, x, y, anchor, select, margin, cursor, this, loopCounter_);
		}

		public int[] DrawCommand(Graphics g, string text, int x, int y, int anchor, bool select, bool cursor)
		{
			return DrawCommand(g, text, x, y, anchor, select, 10, cursor);
		}

		public int[] DrawCommand(Font font, Graphics g, string text, int x, int y, int anchor, bool select, int margin, bool cursor)
		{
			if (font != null) {
				// The font size is pushed only for the call and popped right after, so the
				// caller's font is back in place afterwards.
				g.PushFont(font.size_);
			}
			int[] ret = DrawCommand(g, text, x, y, anchor, select, margin, cursor);
			if (font != null) {
				g.PopFont();
			}
			return ret;
		}

		public int[] DrawCommand(Font font, Graphics g, string text, int x, int y, int anchor, bool select, bool cursor)
		{
			return DrawCommand(font, g, text, x, y, anchor, select, 10, cursor);
		}

		//--- 幅 w の選択欄 -----------------------------------------------------
		public void DrawSelect(Graphics g, string text, int x, int y, int w, int anchor, bool select, bool cursor)
		{
			if (select) {
				g.SetColor(AppData.COLOR_SELECT_BG);
				g.FillRect(x - 1, y - 1, w + 2, 14);
			}
			g.SetColor(select ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK);
			int tx = x;
			// Anchor 2 centres the text in width w, and anchor 4 aligns it to the right edge; any
			// other anchor draws from x.
			if (anchor == 2) {
				tx = x + w / 2;
			}
			else if (anchor == 4) {
				tx = x + w;
			}
			g.DrawString(text, tx, y, anchor);
			// The pointing finger is drawn only when this form is on top, so forms underneath show
			// no cursor.
			if (cursor && apdat_.IsTopForm(this)) {
				apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, x - 10, y + 6, apdat_.resCom_.img, -1);
			}
		}

		public void DrawSelect(Font font, Graphics g, string text, int x, int y, int w, int anchor, bool select, bool cursor)
		{
			if (font != null) {
				g.PushFont(font.size_);
			}
			DrawSelect(g, text, x, y, w, anchor, select, cursor);
			if (font != null) {
				g.PopFont();
			}
		}

		//--- 数値の入力欄 (右端 x、digits 桁、inputFig_ 桁目が入力中) -----------
		public void DrawInputValue(Graphics g, int x, int y, int value, bool active, bool cursor, int digits)
		{
			int fw = 8;
			int v = value;
			for (int d = 0; d < digits; d++) {
				// Digits are drawn right to left from x, each 8 px wide. Example: value 305 with 4
				// digits shows 0305, with 5 at x-8.
				int dx = x - (d + 1) * fw;
				// The digit at inputFig_ blinks: it is highlighted for 8 frames and plain for 8.
				if (active && cursor && d == inputFig_ && loopCounter_ / 8 % 2 == 0) {
					g.SetColor(AppData.COLOR_SELECT_BG);
					g.FillRect(dx - 1, y - 1, fw, 14);
				}
				g.SetColor(active ? Graphics.GetColorOfRGB(30, 30, 30) : Graphics.GetColorOfRGB(128, 128, 128));
				g.DrawString(JString.ValueOf(v % 10), dx + fw / 2 - 1, y, 2);
				v /= 10;
			}
		}

		//--- 人物の一覧 (記者の一覧、探検の参加者) ------------------------------
		// tab 0:レベルと年俸 1:体力と職業 2:探検力と費用。selected の人に印
		public void DrawCharaList(Graphics g, int[] window, int tab, int[] list, int visible)
		{
			DrawCharaList(g, window, tab, list, visible, null);
		}

		public void DrawCharaList(Graphics g, int[] window, int tab, int[] list, int visible, bool[] selected)
		{
			int left = window[WNDRET_BOX_LEFT] + 5;
			int right = window[WNDRET_BOX_RIGHT];
			int top = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
			DrawScroll(g, window, list.Length, visible, 0, TOUCHKEY_SELECT);
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString(LT("名前"), left + 20, top);
			if (tab == 0) {
				g.DrawString(LT("Lv"), right - 65, top, 4);
				g.DrawString(LT("年俸"), right - 10, top, 4);
			}
			else if (tab == 2) {
				g.DrawString(LT("探検力"), right - 65, top, 4);
				g.DrawString(LT("費用"), right - 10, top, 4);
			}
			else {
				g.DrawString(LT("体力"), right - 65, top, 4);
				g.DrawString(LT("職業"), right - 10, top, 4);
			}
			int y = window[WNDRET_BOX_TOP] + 9;
			// Rows run from scrollValue_ for at most visible entries; list holds character
			// indices, while select_ and selected are indexed by row position in list.
			for (int i = scrollValue_; i < scrollValue_ + visible && i < list.Length; i++) {
				Character chara = apdat_.characters_[list[i]];
				if (select_ == i) {
					g.SetColor(AppData.COLOR_SELECT_BG);
					g.FillRect(left + 18, y - 1, right - 10 - (left + 18) + 1, 14);
				}
				if (selected != null && selected[i]) {
					apdat_.resCom_.DrawSeb(g, left + 2, y - 2, AppData.RESCOM_CHECK, 0);
				}
				g.SetColor(select_ == i ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK);
				g.DrawString(chara.name_, left + 20, y);
				if (tab == 0) {
					g.DrawString(JString.ValueOf(chara.GetJobLevel()), right - 65, y, 4);
					g.DrawString(YEN(chara.cost_), right - 10, y, 4);
				}
				else if (tab == 2) {
					g.DrawString(JString.ValueOf(chara.GetStatus(4)), right - 65, y, 4);
					g.DrawString(YEN(chara.GetExploreCost()), right - 10, y, 4);
				}
				else {
					g.DrawString(chara.energy_ + "/" + chara.GetStatus(0), right - 65, y, 4);
					g.DrawString(chara.GetJob().name_, right - 10, y, 4);
				}
				if (select_ == i && apdat_.IsTopForm(this)) {
					apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, left + 8, y + 6, apdat_.resCom_.img, -1);
				}
				// The row's list position is ORed into TOUCHKEY_SELECT so a tap identifies the
				// row.
				GameView.AddTouch(g, 11, left + 18, y - 2, right - 10 - (left + 18) + 3, 16, TOUCHKEY_SELECT | i);
				y += 19;
			}
		}

		//--- 横向きの吹き出し (dir 1:左に話し手 0:右に話し手 -1:なし) ------------
		public void DrawSideFukidashi(Graphics g, int x, int y, int w, int h, int dir)
		{
			g.SetColor(255, 255, 255);
			g.FillRect(x, y, w, h);
			g.SetColor(Graphics.GetColorOfRGB(61, 35, 8));
			g.DrawRect2(x, y, w, h);
			int cy = y + h / 2;
			if (dir == 1) {
				g.SetColor(255, 255, 255);
				// A 1 px white strip erases the border where the tail joins, so the bubble and
				// tail read as one outline.
				g.FillRect(x, cy - 2, 1, 5);
				g.SetColor(Graphics.GetColorOfRGB(61, 35, 8));
				g.DrawLine(x, cy - 3, x - 5, cy, 1);
				g.DrawLine(x - 5, cy, x, cy + 3, 1);
			}
			else if (dir == 0) {
				g.SetColor(255, 255, 255);
				g.FillRect(x + w, cy - 2, 1, 5);
				g.SetColor(Graphics.GetColorOfRGB(61, 35, 8));
				g.DrawLine(x + w, cy - 3, x + w + 5, cy, 1);
				g.DrawLine(x + w + 5, cy, x + w, cy + 3, 1);
			}
		}

		//--- 定期購読者の層 -----------------------------------------------------
		// change:増減 (list1_) を見せる (種類 35)。mode_ 0 今の数 1 増減中 2 増減後
		public void DrawSubscribersWindow(Graphics g, int[] window, bool change)
		{
			int left = window[WNDRET_BOX_LEFT] + 10;
			int right = window[WNDRET_BOX_RIGHT] - 10;
			int top = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
			int colW = (right - left - 40) / 2;
			int[] colX = { left + 40, left + 40 + colW };
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawString(LT("年代"), left, top);
			for (int s = 0; s < 2; s++) {
				g.SetColor(SpotData.SUBGEN_COLORS[s]);
				g.DrawString(LT(SpotData.SUBGEN_NAMES[s]), colX[s] + colW / 2, top, 2);
			}
			int y = window[WNDRET_BOX_TOP] + 10;
			int total = 0;
			int totalDiff = 0;
			for (int age = 0; age < SUBSCRIBER_AGES.Length; age++) {
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(LT(SUBSCRIBER_AGES[age]), left, y);
				for (int s = 0; s < 2; s++) {
					// Index = gender * 5 + age bracket; indices beyond subscribers_ are skipped.
					int i = s * SUBSCRIBER_AGES.Length + age;
					if (i >= apdat_.subscribers_.Length) {
						continue;
					}
					int now = apdat_.subscribers_[i];
					int diff = change && list1_ != null && i < list1_.Length ? list1_[i] : 0;
					int shown = now;
					if (change) {
						if (mode_ == 1) {
							// In mode 1 the change grows over 13 frames. Example: diff 26 at frame
							// 5 shows now + 10.
							shown = now + diff * AppData.ClampMax(frame_, 13) / 13;
						}
						else if (mode_ == 2) {
							shown = now + diff;
						}
					}
					// Totals add the current counts, not the animated ones; the footer adds
					// totalDiff only in mode 2.
					total += now;
					totalDiff += diff;
					// The bar scales a count clamped to 0..999 into the column width, and is at
					// least 1 px wide, so zero still shows a mark.
					int barW = (colW - 6) * AppData.Clamp(shown, 0, 999) / 999;
					g.SetColor(SpotData.SUBGEN_COLORS[s]);
					g.FillRect(colX[s] + 2, y + 8, AppData.ClampMin(barW, 1), 3);
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(JString.ValueOf(shown), colX[s] + colW - 4, y - 2, 4);
					if (change && mode_ == 2 && diff != 0) {
						g.SetColor(diff > 0 ? Graphics.GetColorOfRGB(0, 0, 255) : Graphics.GetColorOfRGB(255, 0, 0));
						g.DrawString((diff > 0 ? "+" : "") + diff, colX[s] + 2, y - 2);
					}
				}
				y += 22;
			}
			y = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(LT("合計"), left, y);
			string sum = LT("<0>人", Comma(change && mode_ == 2 ? total + totalDiff : total));
			if (change && mode_ == 2 && totalDiff != 0) {
				sum += " (" + (totalDiff > 0 ? "+" : "") + totalDiff + ")";
			}
			g.DrawString(sum, right, y, 4);
			if (change) {
				// A screen-wide touch is added only when changes are shown, so any tap can move
				// the animation on.
				GameView.AddTouch(2);
			}
		}

		// 対象読者 (広告主または連載の読者傾向)
		public void DrawTargetSubscriber(Graphics g, int left, int cx, int y, SpotData spot, SerialData serial)
		{
			g.DrawString(LT("対象読者"), left + 10, y);
			// An advertiser spot takes priority over a serial; with neither, "---" is shown.
			int[] tendency = null;
			if (spot != null) {
				tendency = spot.tendency_;
			}
			else if (serial != null) {
				tendency = serial.tendency_;
			}
			string text = "---";
			if (tendency != null) {
				text = string.Empty;
				if (tendency.Length > 0 && tendency[0] != 0) {
					// Only the sign counts: a negative value picks the first gender name and a
					// positive one the second; zero adds nothing. The age name follows the same
					// rule.
					text += LT(SpotData.SUBGEN_NAMES[tendency[0] < 0 ? 0 : 1]);
				}
				if (tendency.Length > 1 && tendency[1] != 0) {
					text += LT(SpotData.SUBAGE_NAMES[tendency[1] < 0 ? 0 : 1]);
				}
				if (text.Length == 0) {
					text = LT("全般");
				}
			}
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(text, cx + 5, y, 4);
		}

		//--- 事務所の一部を窓に映す (企画会議) ----------------------------------
		// 窓 (tx, ty) に事務所の (minx, miny)-(maxx, maxy) を映す。家具を Z リスト 3 に入れる
		public void InitView(int tx, int ty, int minx, int miny, int maxx, int maxy)
		{
			// The Z list is rebuilt from scratch; this must run before DrawView, which draws list
			// 3.
			apdat_.ClearZSortObjects();
			game.Map map = apdat_.map_;
			int ox = tx - minx;
			int oy = ty - miny;
			for (int i = 0; i < map.buildings_.Size(); i++) {
				game.Building bd = (game.Building)map.buildings_.ElementAt(i);
				// Buildings outside the window keep zobjId_ -1.
				bd.zobjId_ = -1;
				int x = bd.mapchips_[0][0].drawX_;
				int y = bd.mapchips_[0][0].drawY_;
				int bottom = bd.mapchip_.drawY_ + game.Map.CHIP_H;
				// The top test allows 40 px, so tall furniture whose foot is just below the area
				// is still included.
				if (bd.mapchip_.drawX_ + game.Map.CHIP_W < minx || x > maxx || bottom < miny || y - 40 > maxy) {
					continue;
				}
				// 家具は足元の y で並べる (人物より少し奥)
				bd.zobjId_ = apdat_.InsertGameObject(3, AppData.GOBJTYPE_MAPCHIP, i, (oy + bottom) * 100 - 1, bd.model_.seb_, bd.GetRotateDirect(), ox + x, oy + bottom);
			}
		}

		public void DrawView(Graphics g, int tx, int ty, int minx, int miny, int maxx, int maxy)
		{
			game.Map map = apdat_.map_;
			int ox = tx - minx;
			int oy = ty - miny;
			// Clipping keeps the floor and furniture inside the window rectangle.
			g.SetClip(tx, ty, maxx - minx, maxy - miny);
			// 床と壁
			for (int yi = 0; yi < map.height_; yi++) {
				for (int xi = 0; xi < map.width_; xi++) {
					MapChip chip = map.mapchips_[yi][xi];
					if (chip.type_ == game.Map.CHIPKIND_OUTSIDE) {
						continue;
					}
					if (chip.drawX_ + game.Map.CHIP_W < minx || chip.drawX_ > maxx || chip.drawY_ + game.Map.CHIP_H < miny || chip.drawY_ > maxy) {
						continue;
					}
					if (chip.type_ == game.Map.CHIPKIND_WALL) {
						g.SetColor(Graphics.GetColorOfRGB(200, 190, 170));
					}
					else {
						g.SetColor(Graphics.GetColorOfRGB(235, 222, 190));
					}
					g.FillRect(ox + chip.drawX_, oy + chip.drawY_, game.Map.CHIP_W, game.Map.CHIP_H);
				}
			}
			// List 3 is sorted only here, after InitView has filled it.
			apdat_.Zsort(3, 0);
			apdat_.DrawZSortObjects(g, 3, AppData.GOBJTYPEBITS_ALL);
			g.ClearClip();
		}

		//--- 事業計画の一覧 -----------------------------------------------------
		// 0 ページ：始められる事業と準備中の事業 1 ページ：実行中の事業
		public void MakeProjectList()
		{
			Vector start = new Vector();
			Vector running = new Vector();
			for (int i = 0; i < apdat_.projectData_.Length; i++) {
				// Page 0 lists state-2 projects first, then state-1 projects; state 3 goes on page
				// 1.
				if (apdat_.projectData_[i].state_ == 2) {
					start.AddElement(new JInteger(i));
				}
			}
			for (int i = 0; i < apdat_.projectData_.Length; i++) {
				ProjectData project = apdat_.projectData_[i];
				if (project.state_ == 1) {
					start.AddElement(new JInteger(i));
				}
				else if (project.state_ == 3) {
					running.AddElement(new JInteger(i));
				}
			}
			qlist1_ = new int[2][];
			qlist1_[0] = Util.IntegerVectorToIntAry(start);
			qlist1_[1] = Util.IntegerVectorToIntAry(running);
			// page_ is kept within the two pages after each rebuild.
			page_ = AppData.Clamp(page_, 0, qlist1_.Length - 1);
		}

		//--- 判定と計算 ---------------------------------------------------------
		// 取材に出られる記者 (探検に出ていない) がいるか
		public bool CheckMakePossibleMagaze()
		{
			for (int i = 0; i < apdat_.characters_.Length; i++) {
				Character chara = apdat_.characters_[i];
				if (chara.state_ == 2 && !chara.CheckExplorer()) {
					return true;
				}
			}
			return false;
		}

		// 挑戦する記者の、上げるパラメータへの力
		public int GetChallengePower()
		{
			return chara_.GetMagazineParamPower(value1_);
		}

		// 挑戦の成功率 {表示, 判定, 色 (-1 低い 0 普通 1 高い)}。知識ﾃﾞｰﾀを使うほど上がる
		public int[] GetChallengeRatio(int points)
		{
			// Example: power 100, 2 points and param 200 give 20 + 20 + 10 - 10 = 40, shown in the
			// normal colour.
			int ratio = 20 + GetChallengePower() / 5 + points * 5;
			if (magazine_ != null && value1_ < magazine_.params_.Length) {
				ratio -= magazine_.params_[value1_] / 20;
			}
			// Clamping keeps at least a 5% chance; display and judge are the same value.
			ratio = AppData.Clamp(ratio, 5, 100);
			return new int[] { ratio, ratio, RatioColor(ratio) };
		}

		// 探検中の調査の成功率 {表示, 判定, 色}。続けて失敗すると判定だけ上がる
		public int[] GetExploreRatio(ExploreEventData exploreEvent, int points)
		{
			int power = 0;
			int num = 0;
			if (apdat_.exploreMembers_ != null) {
				for (int i = 0; i < apdat_.exploreMembers_.Length; i++) {
					int id = apdat_.exploreMembers_[i][0];
					// Empty member slots hold -1 and are left out of the average.
					if (id == -1) {
						continue;
					}
					power += apdat_.characters_[id].GetStatus(4);
					num++;
				}
			}
			if (num > 0) {
				// Without members the power stays 0 rather than dividing by zero.
				power /= num;
			}
			AreaData area = apdat_.areaData_[apdat_.exploreArea_];
			int difficulty = area.GetDifficulty(apdat_.exploreStage_);
			if (exploreEvent != null) {
				difficulty = difficulty * exploreEvent.difficultyRatio_ / 100;
			}
			// Example: average 80, difficulty 60, 1 point give 30 + 20 - 30 + 8 = 28, shown as
			// low.
			int ratio = AppData.Clamp(30 + power / 4 - difficulty / 2 + points * 8, 0, 100);
			// Each recorded failure adds 5 to the judge only; with 2 failures the 28 above is
			// judged as 38.
			int judge = AppData.Clamp(ratio + apdat_.save_.ints[AppData.SAVEI_MYSTERY_FAILED_COUNT] * 5, 0, 100);
			return new int[] { ratio, judge, RatioColor(ratio) };
		}

		private static int RatioColor(int ratio)
		{
			// Below 30 is shown as low and 80 or more as high.
			if (ratio < 30) {
				return -1;
			}
			if (ratio >= 80) {
				return 1;
			}
			return 0;
		}

		// 桁数をそろえた数字 (足りない桁は空白)
		public static string Format(int value, int digits)
		{
			string s = JString.ValueOf(value);
			// Spaces are added on the left until the width is reached; longer numbers are returned
			// uncut.
			while (s.Length < digits) {
				s = " " + s;
			}
			return s;
		}
	}
}

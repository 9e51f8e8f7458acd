/*
 * Draws the body of a sub-window for one of several screen types, chosen by type_: a paged project
 * list, a single project's details, a town-change report, a neighbouring-city card, an advert list
 * and a serial list. Any other type_ is passed on to _draw6. Each branch calls DrawWindow first
 * and takes its box edges from the returned array. It then lays out rows from the form's shared
 * state (page_, select_, scrollValue_, list1_, list3_, qlist1_, tabs_, frame_, mode_) and
 * registers touch areas with surface.GameView.AddTouch as it draws. Visible items whose new_ flag
 * is set are recorded in newFlag_ by id.
 */
namespace form
{

public partial class SubForm : MyFormBase {
			/// <summary>
			/// Each branch computes a vertical cursor (ay, j or outer_y) from the box edges and
			/// moves it down by fixed pixel steps. Changing one row's height therefore shifts every
			/// element below it in that branch.
			/// </summary>
			private void _draw5(bririlin.unity.ui.Graphics g) {

			// --- 事業一覧
			if(type_ == TYPE_PROJECT_LIST) {
				// page_ selects which qlist1_ array is listed, and qlist1_.Length is passed as the
				// page count. Every page_ used below must be a valid index into qlist1_.
				int[] outer = DrawWindow(g, (int)WIDTH - 22, 186, apdat_.save_.strs[1] + LT(" 事業計画"), 8, 24, 21, WNDFLAG_BOX, page_, qlist1_.Length);
				int ax = outer[WNDRET_BOX_LEFT] + 10;
				int ay = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				// projects holds indices into apdat_.projectData_. An entry of -1 is an empty row:
				// it can still be selected and touched, but no project text is drawn for it.
				int[] projects = qlist1_[page_];
				// スクロールバー
				DrawScroll(g, outer, projects.Length, 6, 0, TOUCHKEY_SELECT);
				ay = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				g.SetColor(60, 100, 200);
				// The column headers depend on the page: page 0 shows the project and its cost,
				// page 1 shows the running cost. Any other page_ draws no header.
				if(page_ == 0) {
					g.DrawString(LT("開始する事業"), outer[WNDRET_BOX_LEFT] + 5, ay);
					g.DrawString(LT("費用"), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
				} else if(page_ == 1) {
					apdat_.resGame_.DrawSebAnchor(g, outer[WNDRET_BOX_LEFT] + 5 + 36 - 2.0f, ay - 3.0f, 60, 0, 2);
					apdat_.resGame_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 80, ay - 1.0f, 61, 0, 2);
					g.DrawString(LT("維持費"), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
				}
				// Rows begin 9 pixels below the box top and are 19 pixels apart. Six of them fit
				// between the header and footer.
				ay = outer[WNDRET_BOX_TOP] + 9;
				// At most six rows are drawn, starting at scrollValue_. For example, with
				// scrollValue_ 4 and seven projects, rows 4, 5 and 6 are drawn and the loop breaks
				// at 7.
				for(int i = scrollValue_; i < scrollValue_ + 6; i++) {
					if(i >= projects.Length) {
						break;
					}
					int projectId = projects[i];
					// The selection highlight starts 20 pixels further right when
					// project.Check(12) is true, which is the same condition that draws an icon at
					// ax. The highlight then begins after the icon.
					if(select_ == i) {
						int px = ax;
						if(projectId != -1 && apdat_.projectData_[projectId].Check(12)) {
							px += 20;
						}
						g.SetColor(main.AppData.COLOR_SELECT_BG);
						g.FillRectPoint(px - 1, ay - 1, outer[WNDRET_BOX_RIGHT] - 10 + 1, ay + 12 + 1);
					}
					// The row index is OR-ed into TOUCHKEY_SELECT, so a touch reports which row
					// was hit. The touch area always starts at ax + 20, whether or not the row has
					// an icon.
					surface.GameView.AddTouch(g, 11, ax + 20 - 2, ay - 2, outer[WNDRET_BOX_RIGHT] - 10 - (ax + 20 - 1) + 3, 16, TOUCHKEY_SELECT | i);
					// The text colour is chosen once per row and set again after each icon draw,
					// because those draws may change the current colour.
					int color = select_ == i ? main.AppData.COLOR_SELECT_TEXT : main.AppData.COLOR_FONT_BLACK;
					g.SetColor(color);
					if(projectId != -1) {
						data.ProjectData project = apdat_.projectData_[projectId];
						int x2 = ax;
						if(project.Check(12)) {
							x2 += 20;
						}
						if(page_ == 0) {
							// 実行中は進行度を表示
							if(project.state_ == 2) {
								// The progress bar spans the row just under the text, from one
								// pixel left of ax to 8 pixels short of the box's right edge.
								int barLeft = ax - 1;
								int barWidth = outer[WNDRET_BOX_RIGHT] - 10 - barLeft + 2;
								apdat_.DrawProjectBar(g, barLeft, ay + 13, barWidth, 3, project);
							}
							if(project.Check(12)) {
								apdat_.resCom_.DrawSeb(g, ax, ay - 1, main.AppData.RESCOM_ICON, project.icon_);
							}
							g.SetColor(color);
							g.DrawString(LF("11,,"), project.name_, x2, ay);
							if(project.state_ == 2) {
								// The percentage uses integer division, so it rounds down. For
								// example, time_ 30 of timeMax_ 120 gives 3000 / 120 = 25%.
								g.DrawString(LF("11,,"), project.time_ * 100 / project.timeMax_ + "%", outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
							} else {
								// The range is computed at level 1. Only its lower bound,
								// pjRange[0], decides the red colour. When the town cannot afford
								// even the minimum, the cost is drawn in red.
								int[] pjRange = project.GetInitialCostRange(1);
								if(!apdat_.CheckTownMoney(pjRange[0])) {
									g.SetColor(255, 0, 0);
								}
								// A single figure is drawn when both ends of the range are equal.
								// Otherwise the lower bound is drawn followed by "〜". The two Jp()
								// branches differ only in using YEN or YENU.
								if(pjRange[0] == pjRange[1]) {
									if(!Jp()) {
										g.DrawString(LF("11,,"), YEN(pjRange[0]), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
									} else {
										g.DrawString(LF("11,,"), YENU(pjRange[0]), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
									}
								} else {
									if(!Jp()) {
										g.DrawString(LF("11,,"), YEN(pjRange[0]) + "〜", outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
									} else {
										g.DrawString(LF("11,,"), YENU(pjRange[0]) + "〜", outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
									}
								}
							}
						} else if(page_ == 1) {
							// 事業の維持費
							if(project.Check(12)) {
								apdat_.resCom_.DrawSeb(g, ax, ay - 1, main.AppData.RESCOM_ICON, project.icon_);
							}
							g.SetColor(color);
							g.DrawString(LF("10,,+1"), project.name_, x2, ay);
							apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 80, ay + 1, main.AppData.RESCOM_NUM3, project.enforceLevel_, 2);
							int cost = project.GetRunningCost();
							if(cost > 0) {
								if(!Jp()) {
									g.DrawString(LF("11,,"), YEN(cost), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
								} else {
									g.DrawString(LF("11,,"), YENU(cost), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
								}
							}
						}
						// Marking newFlag_ here records only the new projects that actually came
						// into view during this scroll position.
						if(project.new_) {
							apdat_.resCom_.DrawSeb(g, ax - 6, ay - 2, main.AppData.RESCOM_NEW);
							newFlag_[project.id_] = true;
						}
					}
					// アニメキャラ
					if(apdat_.IsTopForm(this) && select_ == i) {
						// The pointing-finger cursor is drawn only when this form is on top, so
						// stacked forms underneath show no cursor.
						apdat_.resCom_.seb[main.AppData.RESCOM_FINGER_R].Draw(g, ax - 12, ay + 6, apdat_.resCom_.img, -1);
					}
					ay += 19;
				}
				// The footer on page 0 shows how many more projects can be started. Any other page
				// shows the project count and the town's total running cost.
				ay = GetBoxFooterY(outer[WNDRET_BOX_BOTTOM]);
				if(page_ == 0) {
					// The remaining count is pjnMax - pjnNow. For example, a maximum of 5 with 3
					// ready gives "2". When pjnNow reaches pjnMax, a message says no more can be
					// started.
					int pjnMax = apdat_.town_.GetReadyProjectMax();
					int pjnNow = apdat_.town_.GetReadyProjectNum();
					g.SetColor(60, 100, 200);
					if(pjnNow < pjnMax) {
						g.DrawString2(LF("11,,"), LT("あと <co=0,0,0><0>件</co> 事業を開始可能です", pjnMax - pjnNow), (int)WIDTH / 2, ay, 2);
					} else {
						g.DrawString2(LF("11,,"), LT("これ以上の事業は始められません"), (int)WIDTH / 2, ay, 2);
					}
				} else {
					// 事業の維持費(総額)
					g.SetColor(60, 100, 200);
					g.DrawString(LF("11,,"), LT("事業の維持費"), outer[WNDRET_BOX_LEFT] + 10, ay);
					g.SetColor(30, 30, 30);
					// The count drawn is the length of the page's id array, so any -1 placeholder
					// rows are counted too.
					g.DrawString(LF("11,,"), LT("<0>件", projects.Length), outer[WNDRET_BOX_LEFT] + 5 + 120, ay, 4);
					if(!Jp()) {
						g.DrawString(LF("11,,"), YEN(apdat_.town_.GetRunningCost()), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
					} else {
						g.DrawString(LF("11,,"), YENU(apdat_.town_.GetRunningCost(), false), outer[WNDRET_BOX_RIGHT] - 10, ay, 4);
					}
				}
			// --- 事業確認
			} else if(type_ == TYPE_PROJECT_SELECT) {
				// page_ indexes both list1_ (the project index) and list3_ (pjnNow, the level
				// shown and adjusted with the + and − buttons). The two arrays must have matching
				// lengths.
				data.ProjectData project = apdat_.projectData_[list1_[page_]];
				string caption = string.Empty;
				if(project.state_ == 3) {
					caption = LT("実行中の事業");
				} else {
					caption = LT("開始する事業");
				}
				// pjnNow is the level whose effects and costs are previewed below. It can differ
				// from the project's current enforceLevel_, and the comparison at the footer
				// decides which button appears.
				int pjnNow = list3_[page_];
				int WINDOW_WIDTH = 200;
				int WINDOW_BOTTOM = 8;
				// When state_ is 3, the window is 16 pixels taller and gets a 24-pixel bottom
				// margin, making room for the extra header hint line.
				int WINDOW_HEIGHT = 188 + 6;
				if(project.state_ == 3) {
					WINDOW_HEIGHT += 16;
					WINDOW_BOTTOM = 24;
				}
				int[] outer = DrawWindow(g, WINDOW_WIDTH, WINDOW_HEIGHT, caption, 8, WINDOW_BOTTOM, 21, WNDFLAG_BOX, page_, list1_.Length);
				int ax = outer[WNDRET_BOX_LEFT] + 10;
				int ay = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				// 「実行中の事業」
				if(project.state_ == 3) {
					apdat_.resGame_.DrawSeb(g, outer[WNDRET_BOX_LEFT], ay - 3, 60);
					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,-8,+1"), LT("上下キーで規模を変更"), outer[WNDRET_BOX_LEFT] + 60, ay);
				}
				ay = outer[WNDRET_BOX_TOP] + 7 + 6;
				// 事業名
				if(project.new_) {
					apdat_.resCom_.DrawSeb(g, ax - 5, ay + 2 - 10, main.AppData.RESCOM_NEW);
				}
				g.SetColor(255, 255, 255);
				// The name is centred on the full form width, not the box, and drawn in bold with
				// a green outline colour.
				g.DrawStringBold("『" + project.name_ + "』", (int)WIDTH / 2, ay - 3, bririlin.unity.ui.Graphics.GetColorOfRGB(0, 160, 0), 2);
				ay += 20;
				// 事業に必要な条件
				if(project.CheckEnforceLevel()) {
					// levelX is the x position for the level number. The + and − button effects
					// are placed 15 pixels left of it.
					int levelX = 120 + 18;
					// The + button is offered only below enforceLevelMax_, and the − button only
					// above 1, so pjnNow stays between 1 and enforceLevelMax_ through these
					// controls.
					if(pjnNow < project.enforceLevelMax_) {
						surface.GameView.AddTouch(g, 4, 90, ay - 25, 60, 45, 17); // （＋）ボタン
						// CheckTouch(4, 17) picks the pressed frame (2) or the normal frame (0).
						// The y offset alternates between 0 and 1 as loopCounter_ / 10 % 2 flips
						// every ten counts: counts 0–9 give 0 and counts 10–19 give 1. This makes
						// the button bob.
						if(view_.CheckTouch(4, 17)) {
							apdat_.resCom_.DrawSebAnchor(g, levelX - 15, ay - 1 + 3 - loopCounter_ / 10 % 2, main.AppData.RESCOM_BUTTONEFFECT, 2, 66);
						} else {
							apdat_.resCom_.DrawSebAnchor(g, levelX - 15, ay - 1 + 3 - loopCounter_ / 10 % 2, main.AppData.RESCOM_BUTTONEFFECT, 0, 66);
						}
					}
					// The − button uses touch id 19 in the same group 4 as the + button's id 17.
					// Frames 3 and 1 are its pressed and normal forms, and it bobs in the opposite
					// direction.
					if(pjnNow > 1) {
						surface.GameView.AddTouch(g, 4, 90, ay + 20, 60, 45, 19); // （−）ボタン
						if(view_.CheckTouch(4, 19)) {
							apdat_.resCom_.DrawSebAnchor(g, levelX - 15, ay + 12 + 2 + 15 + loopCounter_ / 10 % 2, main.AppData.RESCOM_BUTTONEFFECT, 3, 18);
						} else {
							apdat_.resCom_.DrawSebAnchor(g, levelX - 15, ay + 12 + 2 + 15 + loopCounter_ / 10 % 2, main.AppData.RESCOM_BUTTONEFFECT, 1, 18);
						}
					}
					g.SetColor(247, 221, 177);
					g.DrawRect2(90, ay - 6 + 10, 60, 23);
					apdat_.resGame_.DrawSeb(g, 97, ay - 1 + 10, 61, 0);
					apdat_.resCom_.DrawSebAnchor(g, levelX + 1, ay + 1 + 10, main.AppData.RESCOM_NUM3, pjnNow, 2);
					// For state 3, an up marker shows when pjnNow is above the current
					// enforceLevel_, and a down marker when it is below. No marker shows when they
					// are equal.
					if(project.state_ == 3) {
						if(project.enforceLevel_ < pjnNow) {
							apdat_.resCom_.DrawSebAnchor(g, levelX + 25, ay - 1 - 2, main.AppData.RESCOM_UP_DOWN, 0, 2);
						}
						if(project.enforceLevel_ > pjnNow) {
							apdat_.resCom_.DrawSebAnchor(g, levelX + 25, ay - 1 + 5, main.AppData.RESCOM_UP_DOWN, 1, 2);
						}
					}
				} else if(project.Check(12)) {
					// アイコン
					apdat_.resCom_.DrawSebAnchor(g, 120, ay - 1, main.AppData.RESCOM_ICON, project.icon_, 2);
				}
				ay += 25;
				// Visible effects are fetched for the previewed level pjnNow. Each entry is an
				// {effectId, amount} pair.
				int[][] effectArray = project.GetVisibleEffect(pjnNow);
				int h2 = 12;
				// With no effects to list, the explanation text area grows from 12 to 28 pixels
				// tall, taking the space the effect row would have used.
				if(effectArray.Length == 0) {
					h2 += 16;
				}
				// explain_ is copied into a local, so the merger text appended below changes only
				// what is drawn this frame, not the project's stored text.
				string explain = project.explain_;
				// ・合併中
				if(project.Check(4)) {
					// When state_ is 3, the merger target is read from cityData_ by target_.
					// Otherwise every city is scanned and those passing CheckMerger are counted.
					if(project.state_ == 3) {
						data.CityData city = apdat_.cityData_[project.target_];
						explain += LT("\n<co=60,100,200><0></co>と合併中", city.name_);
					} else {
						// 合併可能
						int mergerCount = 0;
						int k = 0;
						for(; k < apdat_.cityData_.Length; k++) {
							data.CityData city2 = apdat_.cityData_[k];
							if(city2.CheckMerger()) {
								mergerCount++;
							}
						}
						explain += LT("", mergerCount);
					}
				}
				ay += 16;
				if(!Jp()) {
					bririlin.unity.ui.TextLayout.Draw(g, explain, outer[WNDRET_BOX_LEFT] + 5, ay, outer[WNDRET_BOX_WIDTH] - 10, h2, bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 4, 2);
				} else {
					bririlin.unity.ui.TextLayout.Draw(g, explain, outer[WNDRET_BOX_LEFT] + 5, ay, outer[WNDRET_BOX_WIDTH] - 10, h2, bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 4, 0);
				}
				ay += 16;
				// 事業の効果
				for(int j = 0; j < effectArray.Length; j++) {
					// Each effect gets an equal horizontal cell between 20 pixels inside each box
					// edge. The name is drawn ending 2 pixels left of cell[2], and the signed
					// amount starts at cell[2].
					int[] cell = apdat_.GetEvenlyDivisionArea(outer[WNDRET_BOX_LEFT] + 20, outer[WNDRET_BOX_RIGHT] - 20, 0, j, effectArray.Length);
					int effectId = effectArray[j][0];
					int amount = effectArray[j][1];
					string effectName = string.Empty;
					// Effect ids of 1000 to 1999 refer to cultures: for example, 1003 gives
					// cultureData_[3]. Any other id indexes data.ProjectData.EFFNAMES directly.
					if(effectId / 1000 == 1) {
						effectName = apdat_.cultureData_[effectId % 1000].name_;
					} else {
						effectName = data.ProjectData.EFFNAMES[effectId];
					}
					g.SetColor(60, 100, 200);
					g.DrawString(effectName, cell[2] - 2, ay, 4);
					// Zero counts as negative for colour but not for sign. An amount of 0 is drawn
					// as "+0" in red.
					if(amount > 0) {
						g.SetColor(30, 30, 30);
					} else {
						g.SetColor(255, 0, 0);
					}
					// Only non-negative amounts get a "+" prefix; negative numbers carry their own
					// "-".
					g.DrawString((amount >= 0 ? "+" : string.Empty) + amount, cell[2], ay);
				}
				// 費用表示部分
				ay = outer[WNDRET_BOX_BOTTOM] - 32 - 2;
				// margin is the inset of both the label column and the right-aligned value column
				// for the two cost rows.
				int margin = 35;
				// The running cost is shown only when its lower bound is positive. A "〜" suffix is
				// drawn when the range's two ends differ.
				int[] pjCost = project.GetRunningCostRange(pjnNow);
				if(pjCost[0] > 0) {
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LT("維持費"), outer[WNDRET_BOX_LEFT] + margin, ay);
					g.SetColor(30, 30, 30);
					if(!Jp()) {
						g.DrawString(YEN(pjCost[0]), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
					} else {
						g.DrawString(YENU(pjCost[0]), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
					}
					if(pjCost[0] != pjCost[1]) {
						g.DrawString("〜", outer[WNDRET_BOX_RIGHT] - margin, ay);
					}
				}
				ay += 16;
				// 開始費用 -or- 交流先
				if(project.state_ == 3 && project.Check(8)) {
					// A state 3 project with Check(8) true shows its partner city's name instead
					// of a cost.
					g.SetColor(60, 100, 200);
					g.DrawString(LT("交流先"), outer[WNDRET_BOX_LEFT] + margin, ay);
					g.SetColor(30, 30, 30);
					g.DrawString(apdat_.cityData_[project.target_].name_, outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
				} else {
					g.SetColor(60, 100, 200);
					g.DrawString(LT("費用"), outer[WNDRET_BOX_LEFT] + margin, ay);
					// When state_ is 2, the cost row shows dashes. When state_ is 3, it shows the
					// initial cost of moving to pjnNow, or dashes if that cost is 0. Any other
					// state shows the initial cost range at pjnNow.
					if(project.state_ == 2) {
						g.SetColor(128, 128, 128);
						g.DrawString("------", outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
					} else if(project.state_ == 3) {
						// For state 3, the figure is the cost at the previewed level and turns red
						// when the town cannot afford it.
						int cost = project.GetInitialCost(pjnNow);
						if(cost == 0) {
							g.SetColor(128, 128, 128);
							g.DrawString("------", outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
						} else {
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
							if(!apdat_.CheckTownMoney(cost)) {
								g.SetColor(255, 0, 0);
							}
							if(!Jp()) {
								g.DrawString(YEN(cost), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
							} else {
								g.DrawString(YENU(cost), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
							}
						}
					} else {
						// Only the range's lower bound is checked against town money, matching the
						// list view.
						int[] range = project.GetInitialCostRange(pjnNow);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						if(!apdat_.CheckTownMoney(range[0])) {
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
						}
						if(range[0] == range[1]) {
							if(!Jp()) {
								g.DrawString(YEN(range[0]), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
							} else {
								g.DrawString(YENU(range[0]), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
							}
						} else {
							if(!Jp()) {
								g.DrawString(YEN(range[0]), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
							} else {
								g.DrawString(YENU(range[0]), outer[WNDRET_BOX_RIGHT] - margin, ay, 4);
							}
							g.DrawString("〜", outer[WNDRET_BOX_RIGHT] - margin, ay);
						}
					}
				}
				// 始めるボタン
				ay = GetBoxFooterY(outer[WNDRET_BOX_BOTTOM]);
				// The footer command depends on state_. Each command's rectangle from DrawCommand
				// is registered as touch group 2, including greyed ones: the grey colour changes
				// only how the button looks.
				g.SetColor(0, 0, 0);
				if(project.state_ == 3) {
					int[] t;
					// Leaving the level unchanged turns the command into stopping the project,
					// drawn in red. Any other level offers a scale change, greyed when its initial
					// cost cannot be afforded.
					if(project.enforceLevel_ == pjnNow) {
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
						t = DrawCommand(g, LT("事業を中止する"), (int)WIDTH / 2, ay, 2, true, 10, true);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
					} else {
						g.SetColor(0, 0, 0);
						int cost = project.GetInitialCost(pjnNow);
						if(!apdat_.CheckTownMoney(cost)) {
							g.SetColor(128, 128, 128);
						}
						t = DrawCommand(g, LT("実施規模を変更する"), (int)WIDTH / 2, ay, 2, true, 10, true);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
					}
				} else {
					// 事業の最大実行数
					bool pjnOver = apdat_.town_.CheckReadyProjectMax();
					// 合併事業
					if(project.Check(4) && project.state_ == 1) {
						// Both the merger choice and the exchange choice are greyed when the
						// ready-project limit is reached.
						if(pjnOver) {
							g.SetColor(128, 128, 128);
						}
						int[] t = DrawCommand(g, LT("合併先を選ぶ"), (int)WIDTH / 2, ay, 2, true, 10, true);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
					// 交流事業
					} else if(project.Check(8) && project.state_ == 1) {
						if(pjnOver) {
							g.SetColor(128, 128, 128);
						}
						int[] t = DrawCommand(g, LT("交流先を選ぶ"), (int)WIDTH / 2, ay, 2, true, 10, true);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
					// 開始可能状態
					} else if(project.state_ == 1) {
						// The plain start command is greyed if either the cost is unaffordable or
						// the ready-project limit is reached. The second check simply sets the
						// same grey again.
						int cost = project.GetInitialCost(pjnNow);
						if(!apdat_.CheckTownMoney(cost)) {
							g.SetColor(128, 128, 128);
						}
						if(pjnOver) {
							g.SetColor(128, 128, 128);
						}
						int[] t = DrawCommand(g, LT("事業を始める"), (int)WIDTH / 2, ay, 2, true, 10, true);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
					// 開始後
					} else if(project.state_ == 2) {
						// When state_ is 2, a progress label with the rounded-down percentage is
						// shown, left-aligned at the box's left edge, with a 6-pixel bar filling
						// the rest of the footer width.
						g.SetColor(60, 100, 200);
						int[] t = DrawCommand(LF("11,-5,"), g, LT("準備中...<0>%", Format(project.time_ * 100 / project.timeMax_, 3)), outer[WNDRET_BOX_LEFT], ay, 1, false, 10, false);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
						int barLeft = outer[WNDRET_BOX_LEFT] + 78 + 5;
						apdat_.DrawProjectBar(g, barLeft, ay + 4, outer[WNDRET_BOX_RIGHT] - barLeft, 6, project);
					}
				}
			// --- 町の変化
			} else if(type_ == TYPE_TOWN_CHANGE) {
				// text_ overrides the default caption when it is not null.
				int[] outer = DrawWindow(g, 188, 194, text_ != null ? text_ : LT("町に変化が訪れる"), 8, 8, 21, WNDFLAG_BOX);
				int labelX = outer[WNDRET_BOX_LEFT] + 10;
				int j = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				j = outer[WNDRET_BOX_TOP] + 3;
				int x = outer[WNDRET_BOX_LEFT] + 3;
				int y = j;
				int w = outer[WNDRET_BOX_WIDTH] - 6;
				int h = 18;
				// The header strip is clipped to an 18-pixel band, so only part of the image
				// shows. A ruled line is drawn under it.
				g.SetClip(x, y, w, h);
				apdat_.resGame_.DrawSeb(g, (0xf0 - w) / 2, y + (h - 50) / 2, 12, 0);
				g.ClearClip();
				g.SetColor(217, 206, 190);
				g.DrawLine(outer[WNDRET_BOX_LEFT] + 2, y + h, outer[WNDRET_BOX_RIGHT] - 2, y + h, 1);
				j = y + h + 7;
				// qlist1_ rows have a fixed meaning by index: row 0 is population, row 1 is land,
				// and row i from 2 on is culture i - 2. Each row holds {bar value, current value,
				// change}.
				for(int i = 0; i < qlist1_.Length; i++) {
					// The value column sits 70 pixels right of the label for culture rows. For
					// rows 0 and 1, it is right-aligned 10 pixels inside the box edge instead.
					int bx = labelX + 70;
					if(i == 0) {
						bx = outer[WNDRET_BOX_RIGHT] - 10;
					}
					if(i == 1) {
						bx = outer[WNDRET_BOX_RIGHT] - 10;
					}
					g.SetColor(60, 100, 200);
					if(i == 0) {
						g.DrawString(LF("11,,"), LT("総人口"), labelX, j);
					} else if(i == 1) {
						g.DrawString(LF("11,,"), LT("土地"), labelX, j);
					} else {
						data.CultureData culture = apdat_.cultureData_[i - 2];
						apdat_.resCom_.DrawSeb(g, labelX - (Jp() ? 0 : 5), j - 2, main.AppData.RESCOM_ICON_CULTURE, culture.icon_);
						g.DrawString(LF("10,-6,+2"), culture.name_, labelX + 20, j);
					}
					// In mode 0, only the change column [2] is drawn, and only while frame_ is
					// 8–18 or 28–48. This makes the change blink twice; zero changes are never
					// drawn.
					int value = qlist1_[i][2];
					// 増減数字を表示
					if(mode_ == 0) {
						if(value != 0) {
							if((8 <= frame_ && frame_ <= 18) || (28 <= frame_ && frame_ <= 48)) {
								string str = java.lang.JString.ValueOf(value);
								if(value > 0) {
									str = "+" + str;
								}
								if(value > 0) {
									g.SetColor(0, 0, 255);
								} else {
									g.SetColor(255, 0, 0);
								}
								g.DrawString(LF("11,,"), str, bx, j, 4);
							}
						}
					} else if(mode_ == 1 || mode_ == 2) {
						// In modes 1 and 2, the current value [1] is drawn, coloured by the sign
						// of the change: blue for gain, red for loss, dark grey for none.
						if(value > 0) {
							g.SetColor(0, 0, 255);
						} else if(value < 0) {
							g.SetColor(255, 0, 0);
						} else {
							g.SetColor(30, 30, 30);
						}
						// In mode 1, the value starts 12 - ClampMax(frame_, 12) pixels below its
						// row. The 12-pixel clip around the row hides whatever falls below the
						// line.
						int py = j;
						if(mode_ == 1) {
							py += 12 - main.AppData.ClampMax(frame_, 12);
						}
						string str = java.lang.JString.ValueOf(qlist1_[i][1]);
						if(i == 0) {
							str = LT("<0>人", Comma(qlist1_[i][1]));
						}
						if(i == 1) {
							str = LT("<0>ﾏｽ", qlist1_[i][1]);
						}
						// The clip is as wide as the form and covers only this row's 12 pixels.
						g.SetClip(0, j, (int)WIDTH, 12);
						g.DrawString(LF("11,,+1"), str, bx, py, 4);
						g.ClearClip();
					}
					// Population (row 0) has no bar. Other rows draw a bar from bar value [0], or
					// from the current value [1] in mode 2, and only when that value is positive.
					if(i > 0) {
						bx += 2;
						int barValue = qlist1_[i][0];
						if(mode_ == 2) {
							barValue = qlist1_[i][1];
						}
						// 図表の増加量
						if(barValue > 0) {
							// The bar length comes from bririlin.unity.graph.Graph.Easing with 999
							// as its limit argument and the space left of the box edge as its
							// range. A black 10-pixel bar is drawn first, then a blue bar one
							// pixel shorter and lower, which leaves a dark outline.
							int bm = bririlin.unity.graph.Graph.Easing(1, outer[WNDRET_BOX_RIGHT] - 10 - bx, 999, barValue, 0);
							g.SetColor(0, 0, 0);
							g.FillRect(bx, j + 1, bm, 10);
							bm--;
							if(bm > 0) {
								g.SetColor(60, 100, 200);
								g.FillRect(bx, j + 1, bm, 9);
							}
						}
					}
					// 1行進める
					if(i == 0) {
						// The rows have uneven spacing: 18 pixels after population, 23 after land
						// and 20 after each culture row.
						j += 18;
					} else if(i == 1) {
						j += 23;
					} else {
						j += 20;
					}
				}
				// The confirm command appears only when switch1_ is set. Until then, the window
				// has no touch area to close it.
				j = GetBoxFooterY(outer[WNDRET_BOX_BOTTOM]);
				if(switch1_) {
					g.SetColor(0, 0, 0);
					int[] t = DrawCommand(g, LT("了解"), (int)WIDTH / 2, j, 2, true, 10, true);
					surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
				}
			// --- 合併/交流リスト(合併先の選択)
			} else if(type_ == TYPE_EXCHANGE_SELECT || type_ == TYPE_MERGER_SELECT || type_ == TYPE_CITY_INFO) {
				// These three types share one card layout. type_ decides the caption, the third
				// stat row and the footer.
				string caption = LT("合併先の選択");
				if(type_ == TYPE_EXCHANGE_SELECT) {
					caption = LT("交流先の選択");
				}
				if(type_ == TYPE_CITY_INFO) {
					caption = LT("隣町の情報");
				}
				// page_ pages through list1_, whose entries are indices into apdat_.cityData_.
				int[] outer = DrawWindow(g, 218, 170, caption, 4, 8, 21, WNDFLAG_BOX, page_, list1_.Length);
				int ax = outer[WNDRET_BOX_LEFT] + 10;
				int ay = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				// A left column from ax to column (120) holds the image and stats, and the area
				// right of column holds the culture ratings.
				data.CityData city = apdat_.cityData_[list1_[page_]];
				ay = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				int top = outer[WNDRET_BOX_TOP] + 15;
				int h2 = 18;
				int column = 120;
				ax = outer[WNDRET_BOX_LEFT] + 10;
				ay = top;
				int imageY = ay - 2;
				int imageW = column - ax;
				// The city image is clipped to the left column's width. The source x comes from
				// Easing over the sprite's spare width (spriteWidth - imageW) using
				// city.imageOffset_, so different offsets show different slices of a wider image.
				g.SetClip(ax, imageY - 3, imageW, 18);
				int[] seb = apdat_.resGame_.seb[12].GetSprite(city.imageId_, 0);
				int spriteWidth = seb[4];
				int srcX = bririlin.unity.graph.Graph.Easing(0, spriteWidth - imageW, 2, city.imageOffset_, 0);
				g.DrawImage(apdat_.resGame_.img[seb[1]], ax, imageY, srcX, seb[3], imageW, seb[5]);
				g.ClearClip();
				// When save_.ints[8] is 1, the name is drawn in bold directly over the image.
				// Otherwise, a half-strength white strip is blended over the image first and the
				// name is drawn in plain black.
				if(apdat_.save_.ints[8] == 1) {
					g.SetColor(255, 255, 255);
					g.DrawStringBold(LF("11,,"), city.name_, ax + (column - ax) / 2, imageY + 2, bririlin.unity.ui.Graphics.GetColorOfRGB(30, 60, 100), 2);
				} else {
					g.SetRenderMode(1, 128, 128);
					g.SetColor(255, 255, 255);
					g.FillRect(ax, imageY, imageW, seb[5]);
					g.SetRenderMode();
					g.SetColor(0, 0, 0);
					g.DrawString(LF("11,,"), city.name_, ax + (column - ax) / 2, imageY + 2, 2);
				}
				if(city.new_) {
					apdat_.resCom_.DrawSeb(g, ax - 6, imageY - 5, main.AppData.RESCOM_NEW);
					newFlag_[city.id_] = true;
				}
				ay += h2;
				g.SetColor(60, 100, 200);
				g.DrawString(LF("10,-7,+1"), LT("人口"), ax, ay);
				g.SetColor(30, 30, 30);
				g.DrawString(LF("10,+6,+1"), LT("<0>人", Comma(city.population_)), column, ay, 4);
				ay += h2;
				// In city info view, a city with state_ 2 shows a boxed label in place of the
				// friendship gauge.
				if(type_ == TYPE_CITY_INFO && city.state_ == 2) {
					g.SetColor(200, 100, 60);
					g.DrawString(LF("10,,+1"), LT("合併済み"), ax + (column - ax) / 2, ay, 2);
					g.DrawRect2(ax + (column - ax) / 2 - 24 - 3, ay - 2, 54, 16);
				} else {
					g.SetColor(60, 100, 200);
					g.DrawString(LF("9,-7,+1"), LT("親交"), ax, ay);
					int gaugeX = ax + 24 + 5;
					int gaugeW = column - 18 - 6 - gaugeX;
					apdat_.DrawGauge(g, gaugeX + (Jp() ? 0 : 6), ay, gaugeW, city.friendship_, 100, 0);
					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,+6,+1"), (city.friendship_ * 100) / 100 + "%", column, ay, 4);
				}
				ay += h2;
				// Only the exchange selection shows the exchange running cost. The merger
				// selection and city info show the city's land instead.
				if(type_ == TYPE_EXCHANGE_SELECT) {
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,-7,+1"), LT("維持費"), ax, ay);
					g.SetColor(30, 30, 30);
					if(!Jp()) {
						g.DrawString(LF("10,,+1"), YEN(city.exchangeCost_), column, ay, 4);
					} else {
						g.DrawString(YENU(city.exchangeCost_), column, ay, 4);
					}
				} else {
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,-7,+1"), LT("土地"), ax, ay);
					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,+6,+1"), LT("<0>ﾏｽ", city.land_), column, ay, 4);
				}
				// The culture ratings restart at the top of the card, in the right-hand column,
				// one row per entry in city.cultures_.
				ay = top;
				ax = column + 10;
				// city.cultures_[j] is paired with apdat_.cultureData_[j] by position, so both
				// arrays must list cultures in the same order.
				for(int j = 0; j < city.cultures_.Length; j++) {
					data.CultureData culture = apdat_.cultureData_[j];
					apdat_.resCom_.DrawSeb(g, ax, ay - 2, main.AppData.RESCOM_ICON_CULTURE, culture.icon_);
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,-3,+1"), culture.name_, ax + 20, ay);
					int step = 12;
					g.SetColor(30, 30, 30);
					// Three star slots are drawn right-aligned 12 pixels apart, ending 6 pixels
					// inside the box edge. Filled stars overlay the first cultures_[j][0] slots:
					// for example, a value of 2 fills slots 0 and 1 and leaves slot 2 empty.
					for(int i = 0; i < 3; i++) {
						int starX = outer[WNDRET_BOX_RIGHT] - 6 - (2 - i) * step;
						apdat_.resCom_.DrawSebAnchor(g, starX + (Jp() ? 0 : 3), ay - 1, main.AppData.RESCOM_STAR, 0, 4);
						if(i < city.cultures_[j][0]) {
							apdat_.resCom_.DrawSebAnchor(g, starX + (Jp() ? 0 : 3), ay - 1, main.AppData.RESCOM_STAR, 2, 4);
						}
					}
					ay += h2;
				}
				// The city's explanation sits in a 28-pixel text block 35 pixels above the box
				// bottom.
				ay = outer[WNDRET_BOX_BOTTOM] - 35;
				bririlin.unity.ui.TextLayout.Draw(LF("11,,"), g, city.explain_, outer[WNDRET_BOX_LEFT] + 5, ay, outer[WNDRET_BOX_WIDTH] - 10, 28, bririlin.unity.ui.Graphics.GetColorOfRGB(60, 100, 200), 4, 34);
				ay = GetBoxFooterY(outer[WNDRET_BOX_BOTTOM]);
				if(type_ == TYPE_CITY_INFO) {
					// d_count counts every city in list1_ with state_ 2, not just the one on the
					// current page.
					int d_count = 0;
					for(int i = 0; i < list1_.Length; i++) {
						data.CityData other = apdat_.cityData_[list1_[i]];
						if(other.state_ == 2) {
							d_count++;
						}
					}
					// The footer message is checked in order: being the town's exchange city comes
					// first, then zero counted cities, and otherwise the count.
					if(city == apdat_.town_.GetExchangeCity()) {
						g.SetColor(30, 30, 30);
						g.DrawString(LT("この町と文化交流をしています"), (int)WIDTH / 2, ay, 2);
					} else if(d_count == 0) {
						g.SetColor(60, 100, 200);
						g.DrawString(LT("交流事業で親交を深めましょう"), (int)WIDTH / 2, ay, 2);
					} else {
						g.SetColor(30, 30, 30);
						g.DrawString(LT("<0>件の事業で交流しています", d_count), (int)WIDTH / 2, ay, 2);
					}
				} else {
					g.SetColor(60, 100, 200);
					g.DrawString(LF("11,,"), LT("実施費用"), outer[WNDRET_BOX_LEFT] + 5, ay);
					// The exchange selection's initial cost is used by default, and the merger
					// selection replaces it with mergerCost_. The figure turns red when the town
					// cannot afford it.
					int cost = city.GetExchangeInitialCost();
					if(type_ == TYPE_MERGER_SELECT) {
						cost = city.mergerCost_;
					}
					g.SetColor(30, 30, 30);
					if(!apdat_.CheckTownMoney(cost)) {
						g.SetColor(255, 0, 0);
					}
					if(!Jp()) {
						g.DrawString(LF("11,-20,"), YEN(cost), 140, ay, 4);
					} else {
						g.DrawString(YENU(cost), 140, ay, 4);
					}
					g.SetColor(0, 0, 0);
					if(type_ == TYPE_EXCHANGE_SELECT) {
						int[] t = DrawCommand(LF("11,,"), g, LT("交流開始"), outer[WNDRET_BOX_RIGHT] - 15, ay, 4, true, 5, true);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
					} else {
						int[] t = DrawCommand(LF("11,,"), g, LT("合併する"), outer[WNDRET_BOX_RIGHT] - 15, ay, 4, true, 5, true);
						surface.GameView.AddTouch(g, 2, t[0], t[1], t[2], t[3]);
					}
				}
			} else if(type_ == TYPE_ADVERT_LIST) {
				// For the advert list, page_ selects a tab through tabs_, and the tab decides the
				// header columns, row contents and footer. Every page scrolls through the same
				// list1_.
				int[] outer = DrawWindow(g, 218, 186, LT("掲載広告の一覧"), 8, 24, 21, WNDFLAG_BOX, page_, tabs_.Length);
				int outer_x = outer[WNDRET_BOX_LEFT] + 10;
				int outer_y = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				int columnStep = 21;
				// Tabs 0 and 1 show a level column and a price column. Tab 2 shows one rank column
				// per culture plus a tax column.
				int tab = tabs_[page_];
				DrawScroll(g, outer, list1_.Length, 6, 0, TOUCHKEY_SELECT);
				outer_y = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				g.SetColor(60, 100, 200);
				g.DrawString(LF("10,,+1"), LT("掲載可能な広告"), outer[WNDRET_BOX_LEFT], outer_y);
				if(tab == 0) {
					int iconFrame = 3;
					// The level header icon uses frame 0 when the language code is "zh-CN" and
					// frame 3 otherwise.
					if(bririlin.unity.util.Language.GetLanguageCode() == "zh-CN") {
						iconFrame = 0;
					}
					apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 65, outer_y, main.AppData.RESCOM_LEVEL, iconFrame, 4);
					g.DrawString(LF("10,,+1"), LT("費用"), outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
				} else if(tab == 1) {
					int iconFrame = 3;
					if(bririlin.unity.util.Language.GetLanguageCode() == "zh-CN") {
						iconFrame = 0;
					}
					apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 65, outer_y, main.AppData.RESCOM_LEVEL, iconFrame, 4);
					g.DrawString(LF("10,,+1"), LT("広告料"), outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
				} else if(tab == 2) {
					// Cultures are drawn from last to first so that column i sits i * 21 pixels
					// left of a fixed right column. For example, i = 0 is the last culture at
					// RIGHT - 35 and i = 1 is at RIGHT - 56. Odd columns are shaded to keep them
					// apart.
					for(int i = 0; i < apdat_.cultureData_.Length; i++) {
						data.CultureData culture = apdat_.cultureData_[apdat_.cultureData_.Length - 1 - i];
						int bx = outer[WNDRET_BOX_RIGHT] - 35 - i * columnStep;
						apdat_.resCom_.DrawSebAnchor(g, bx, outer_y - 2, main.AppData.RESCOM_ICON_CULTURE, culture.icon_, 4);
						if(i % 2 == 1) {
							g.SetColor(230, 250, 255);
							g.FillRectPoint(bx - 15 - 4, outer[WNDRET_BOX_TOP] + 1, bx + 4, outer[WNDRET_BOX_BOTTOM]);
						}
					}
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,-5,+1"), LT("税収 "), outer[WNDRET_BOX_RIGHT] - 1, outer_y, 4);
				}
				// int.MaxValue marks "no selected row visible". The finger is drawn after the
				// loop, only when the selected row was on screen, so it appears above every row.
				int cursorX = int.MaxValue;
				int cursorY = int.MaxValue;
				outer_y = outer[WNDRET_BOX_TOP] + 9;
				for(int i = scrollValue_; i < scrollValue_ + 6; i++) {
					if(i >= list1_.Length) {
						break;
					}
					// A list1_ entry of -99 is the remove row and maps to a null spot. Any other
					// entry indexes apdat_.spotData_.
					data.SpotData spot = (list1_[i] == -99) ? null : apdat_.spotData_[list1_[i]];
					// 現状
					if(spot_ != null && spot_ == spot) {
						// The spot currently in use (spot_) gets an orange fill, a green frame and
						// a check mark. These are drawn before the selection highlight, so a
						// selected current row shows the selection colour on top.
						int tx = outer_x + 20;
						g.SetColor(255, 178, 40);
						g.FillRect(tx - 2, outer_y - 2, outer[WNDRET_BOX_RIGHT] - 10 - (tx - 1) + 3, 16);
						g.SetColor(0, 255, 128);
						g.DrawRect2(tx - 2, outer_y - 2, outer[WNDRET_BOX_RIGHT] - 10 - (tx - 1) + 3, 16);
						apdat_.resCom_.DrawSeb(g, outer[WNDRET_BOX_RIGHT] - 8, outer_y, main.AppData.RESCOM_CHECK);
					}
					// 選択中
					if(select_ == i) {
						int tx = outer_x;
						if(spot != null) {
							tx += 20;
						}
						cursorX = outer_x;
						cursorY = outer_y;
						g.SetColor(main.AppData.COLOR_SELECT_BG);
						g.FillRectPoint(tx - 1, outer_y - 1, outer[WNDRET_BOX_RIGHT] - 10 + 1, outer_y + 12 + 1);
					}
					// The touch area has the same shape as the list view's: it starts 20 pixels
					// right of outer_x and carries TOUCHKEY_SELECT OR-ed with the row index.
					surface.GameView.AddTouch(g, 11, outer_x + 20 - 2, outer_y - 2, outer[WNDRET_BOX_RIGHT] - 10 - (outer_x + 20 - 1) + 3, 16, TOUCHKEY_SELECT | i);
					int color = select_ == i ? main.AppData.COLOR_SELECT_TEXT : main.AppData.COLOR_FONT_BLACK;
					if(spot == null) {
						g.SetColor(color);
						g.DrawString(LF("10,,+1"), LT("[広告を外す]"), (int)WIDTH / 2, outer_y, 2);
					} else {
						// ジャンルアイコン
						if(tab == 0) {
							// Tab 0 shows the contract cost, red when unaffordable, or dashes for
							// the spot already in use.
							apdat_.DrawSpotIcon(g, outer_x, outer_y - 1, spot);
							g.SetColor(color);
							g.DrawString(LF("10,,+1"), spot.name_, outer_x + 20, outer_y);
							apdat_.DrawSpotLevel(g, outer[WNDRET_BOX_RIGHT] - 75, outer_y, spot.level_, 2);
							// 切替中
							if(spot_ != spot) {
								if(!apdat_.CheckMoney(spot.contract_)) {
									g.SetColor(255, 0, 0);
								}
								g.DrawString(LF("10,,+1"), YEN(spot.contract_), outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
							} else {
								g.DrawString("----", outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
							}
						} else if(tab == 1) { // 広告料
							// Tab 1 shows the short name, the level and, below the maximum level,
							// an experience gauge toward GetNextExp(). When the level is at its
							// maximum, the gauge is dropped and the level shifts 10 pixels right.
							apdat_.DrawSpotIcon(g, outer_x, outer_y - 1, spot);
							g.SetColor(color);
							g.DrawString(LF("10,-2,+1"), spot.omit_, outer_x + 20, outer_y);
							apdat_.DrawSpotLevel(g, outer[WNDRET_BOX_RIGHT] - 128 + (spot.CheckLevelMax() ? 10 : 0), outer_y, spot.level_, 2);
							if(!spot.CheckLevelMax()) {
								int gaugeX = outer[WNDRET_BOX_RIGHT] - 128 + 8;
								apdat_.DrawGauge(g, gaugeX, outer_y, outer[WNDRET_BOX_RIGHT] - 65 - gaugeX, spot.exp_, spot.GetNextExp(), 3);
							}
							g.SetColor(0, 0, 255);
							g.DrawString(LF("10,,+1"), "+" + YEN(spot.GetPay()), outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
						} else if(tab == 2) { // 税収
							// In tab 2, cultures are walked in the same reversed order as the
							// header, so each rank lands under its icon. A rank of -1 skips that
							// cell, and a tax of -1 skips the tax column.
							apdat_.DrawSpotIcon(g, outer_x, outer_y - 1, spot, true);
							for(int j = 0; j < apdat_.cultureData_.Length; j++) {
								data.CultureData culture = apdat_.cultureData_[apdat_.cultureData_.Length - 1 - j];
								if(spot.GetCultureRank(culture.id_) == -1) {
									continue;
								}
								int bx = outer[WNDRET_BOX_RIGHT] - 35 - j * columnStep;
								apdat_.resCom_.DrawSebAnchor(g, bx, outer_y, main.AppData.RESCOM_RANK, spot.GetCultureRank(culture.id_), 4);
							}
							if(spot.GetTax() != -1) {
								apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 5, outer_y, main.AppData.RESCOM_RANK, spot.GetTax(), 4);
							}
						}
						if(spot.new_) {
							apdat_.resCom_.DrawSeb(g, outer_x - 6, outer_y - 2, main.AppData.RESCOM_NEW);
							newFlag_[spot.id_] = true;
						}
					}
					outer_y += 19;
				}
				data.SpotData selected = null;
				// The selected spot is resolved again from list1_[select_]. Negative entries such
				// as -99 leave it null, which suppresses the price figures below. select_ must be
				// a valid list1_ index even when its row is scrolled out of view.
				if(list1_[select_] >= 0) {
					selected = apdat_.spotData_[list1_[select_]];
				}
				// A vertical rule separates the tax column in tab 2. It runs only down to the last
				// drawn row.
				if(tab == 2) {
					g.SetColor(main.AppData.COLOR_RULED_LINE);
					g.DrawLine(outer[WNDRET_BOX_RIGHT] - 28, outer[WNDRET_BOX_TOP] + 1, outer[WNDRET_BOX_RIGHT] - 28, outer_y - 1, 1);
				}
				if(cursorX != int.MaxValue) {
					apdat_.resCom_.seb[main.AppData.RESCOM_FINGER_R].Draw(g, cursorX - 12, cursorY + 6, apdat_.resCom_.img, -1);
				}
				// 値段
				outer_y = GetBoxFooterY(outer[WNDRET_BOX_BOTTOM]);
				g.SetColor(60, 100, 200);
				// The target subscriber line is drawn for the selected spot, or for null when the
				// remove row is selected.
				DrawTargetSubscriber(g, outer[WNDRET_BOX_LEFT], (int)WIDTH / 2, outer_y, selected, null);
				if(tab == 0) {
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,,+1"), LT("広告料"), outer[WNDRET_BOX_RIGHT] - 50, outer_y, 4);
					if(selected != null) {
						g.SetColor(0, 0, 255);
						g.DrawString(LF("10,,+1"), "+" + YEN(selected.GetPay()), outer[WNDRET_BOX_RIGHT], outer_y, 4);
					}
				} else if(tab != 0 && spot_ != selected) {
					// On tabs other than 0, the footer shows a contract cost only when the
					// selection differs from the spot in use. For the remove row, only the label
					// appears.
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,,+1"), LT("費用"), outer[WNDRET_BOX_RIGHT] - 50, outer_y, 4);
					if(selected != null) {
						g.SetColor(30, 30, 30);
						if(!apdat_.CheckMoney(selected.contract_)) {
							g.SetColor(255, 0, 0);
						}
						g.DrawString(LF("10,,+1"), YEN(selected.contract_), outer[WNDRET_BOX_RIGHT], outer_y, 4);
					}
				}
			} else if(type_ == TYPE_SERIAL_LIST) {
				// The serial list mirrors the advert list but with five rows, so a separator and
				// an explanation line fit above the footer.
				int[] outer = DrawWindow(g, 218, 186, LT("連載記事の一覧"), 8, 24, 21, WNDFLAG_BOX, page_, tabs_.Length);
				int outer_x = outer[WNDRET_BOX_LEFT] + 10;
				int outer_y = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				int tab = tabs_[page_];
				// The scroll bar is told that five rows are visible, matching the loop limit
				// below.
				DrawScroll(g, outer, list1_.Length, 5, 0, TOUCHKEY_SELECT);
				outer_y = GetBoxHeaderY(outer[WNDRET_BOX_TOP]);
				g.SetColor(60, 100, 200);
				g.DrawString(LF("11,,"), LT("掲載可能な連載"), outer[WNDRET_BOX_LEFT], outer_y);
				if(tab == 0) {
					apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 63, outer_y + 4, main.AppData.RESCOM_LEVEL, 4, 2);
					g.DrawString(LF("10,,+1"), LT("費用"), outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
				} else if(tab == 1) {
					int textOffset = 0;
					// Only for "en-US" is the fee header moved 11 pixels right.
					if(bririlin.unity.util.Language.GetLanguageCode() == "en-US") {
						textOffset = 11;
					}
					apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 63, outer_y + 4, main.AppData.RESCOM_LEVEL, 4, 2);
					g.DrawString(LF("10,,+1"), LT("原稿料"), outer[WNDRET_BOX_RIGHT] - 10 + textOffset, outer_y, 4);
				}
				int cursorX = int.MaxValue;
				int cursorY = int.MaxValue;
				outer_y = outer[WNDRET_BOX_TOP] + 9;
				// Rows are 19 pixels apart starting at the box top + 9, so five rows end above the
				// separator at the bottom - 20.
				for(int i = scrollValue_; i < scrollValue_ + 5; i++) {
					if(i >= list1_.Length) {
						break;
					}
					// -99 again stands for the remove row. Other entries index apdat_.serialData_.
					data.SerialData serial = (list1_[i] == -99) ? null : apdat_.serialData_[list1_[i]];
					// 現状
					if(serial_ != null && serial_ == serial) {
						// The serial in use (serial_) gets the same orange-and-green marking and
						// check mark as the spot in use in the advert list.
						int tx = outer_x + 20;
						g.SetColor(255, 178, 40);
						g.FillRect(tx - 2, outer_y - 2, outer[WNDRET_BOX_RIGHT] - 10 - (tx - 1) + 3, 16);
						g.SetColor(0, 255, 128);
						g.DrawRect2(tx - 2, outer_y - 2, outer[WNDRET_BOX_RIGHT] - 10 - (tx - 1) + 3, 16);
						apdat_.resCom_.DrawSeb(g, outer[WNDRET_BOX_RIGHT] - 8, outer_y, main.AppData.RESCOM_CHECK);
					}
					// 選択中
					if(select_ == i) {
						int tx = outer_x;
						if(serial != null) {
							tx += 20;
						}
						cursorX = outer_x;
						cursorY = outer_y;
						g.SetColor(main.AppData.COLOR_SELECT_BG);
						g.FillRectPoint(tx - 1, outer_y - 1, outer[WNDRET_BOX_RIGHT] - 10 + 1, outer_y + 12 + 1);
					}
					surface.GameView.AddTouch(g, 11, outer_x + 20 - 2, outer_y - 2, outer[WNDRET_BOX_RIGHT] - 10 - (outer_x + 20 - 1) + 3, 16, TOUCHKEY_SELECT | i);
					int color = select_ == i ? main.AppData.COLOR_SELECT_TEXT : main.AppData.COLOR_FONT_BLACK;
					if(serial == null) {
						g.SetColor(color);
						g.DrawString(LF("10,,+1"), LT("[連載を外す]"), (int)WIDTH / 2, outer_y, 2);
					} else {
						// Unlike adverts, every serial row draws its icon and name whatever the
						// tab. The tab only changes the right-hand figure.
						apdat_.DrawSerialIcon(g, outer_x, outer_y - 1, serial.id_);
						g.SetColor(color);
						g.DrawString(LF("10,,+1"), serial.name_, outer_x + 20, outer_y);
						if(tab == 0) {
							// 連載スキル
							apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 63, outer_y, main.AppData.RESCOM_NUM3, serial.level_, 2);
							// 切替中
							if(serial_ != serial) {
								// Tab 0 shows the contract cost, red when unaffordable, or dashes
								// for the serial already in use.
								if(!apdat_.CheckMoney(serial.contract_)) {
									g.SetColor(255, 0, 0);
								}
								g.DrawString(LF("10,,+1"), YEN(serial.contract_), outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
							} else {
								g.DrawString("----", outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
							}
						} else if(tab == 1) {
							// 連載スキル
							apdat_.resCom_.DrawSebAnchor(g, outer[WNDRET_BOX_RIGHT] - 63, outer_y, main.AppData.RESCOM_NUM3, serial.level_, 2);
							// Tab 1 shows GetCost() with no affordability colouring.
							g.DrawString(LF("10,,+1"), YEN(serial.GetCost()), outer[WNDRET_BOX_RIGHT] - 10, outer_y, 4);
						}
						// Visible new serials are recorded in newFlag_ by id, in the same array
						// the other lists use.
						if(serial.new_) {
							apdat_.resCom_.DrawSeb(g, outer_x - 6, outer_y - 2, main.AppData.RESCOM_NEW);
							newFlag_[serial.id_] = true;
						}
					}
					outer_y += 19;
				}
				// The selected serial is resolved from list1_[select_]. A negative entry leaves it
				// null, which hides the explanation and effect text.
				data.SerialData selected = null;
				if(list1_[select_] >= 0) {
					selected = apdat_.serialData_[list1_[select_]];
				}
				outer_y = outer[WNDRET_BOX_BOTTOM] - 20;
				g.SetColor(main.AppData.COLOR_RULED_LINE);
				g.DrawLine(outer[WNDRET_BOX_LEFT], outer_y, outer[WNDRET_BOX_RIGHT] - 1, outer_y, 1);
				outer_y += 4;
				// 説明文
				if(selected != null) {
					// The explanation is centred on the form width in a single DrawString2 call,
					// not wrapped by TextLayout.
					g.SetColor(60, 100, 200);
					g.DrawString2(LF("11,,"), selected.explain_, (int)WIDTH / 2, outer_y, 2);
				}
				if(cursorX != int.MaxValue) {
					apdat_.resCom_.seb[main.AppData.RESCOM_FINGER_R].Draw(g, cursorX - 12, cursorY + 6, apdat_.resCom_.img, -1);
				}
				// 値段
				outer_y = GetBoxFooterY(outer[WNDRET_BOX_BOTTOM]);
				g.SetColor(60, 100, 200);
				// The target subscriber line gets the selected serial and a null spot, the
				// opposite of the advert list's call.
				DrawTargetSubscriber(g, outer[WNDRET_BOX_LEFT], (int)WIDTH / 2, outer_y, null, selected);
				if(selected != null) {
					// Only the first effect is named, using data.SerialData.EFFNAMES[effect[0]].
					// GetEffectText() supplies the value drawn at the right edge, and a serial
					// with no effects shows neither.
					int[] effect = selected.GetEffect();
					if(effect.Length > 0) {
						g.SetColor(60, 100, 200);
						g.DrawString(LF("11,,"), data.SerialData.EFFNAMES[effect[0]], outer[WNDRET_BOX_RIGHT] - 30, outer_y, 4);
						g.SetColor(30, 30, 30);
						g.DrawString(LF("11,,"), selected.GetEffectText(), outer[WNDRET_BOX_RIGHT], outer_y, 4);
					}
				}
			} else {
				// Any type_ not matched above is drawn by _draw6, so each new screen type must be
				// handled in one of the two methods.
				_draw6(g);
			}
		}
}
}


/*
 * Draws the sub-window for one of several selection and information screens. A single
 * partial-class method tests type_ in turn and returns after the branch that matches. Each branch
 * calls DrawWindow first and places everything as offsets from the box edges it returns, reading
 * list1_, qlist1_, page_, select_ and scrollValue_ as prepared elsewhere. List rows register touch
 * values that OR the row index onto 131072, and animations are timed from loopCounter_. Drawing
 * also writes some state: new-marker flags in newFlag_ and jobNewErase_, the cached random area_,
 * preview statuses in qlist1_[1], a temporary job switch that is restored, and a frame advance of
 * the finger sprite.
 */
using bririlin.unity.ui;
using bririlin.unity.graph;
using bririlin.unity.util;

using java.util;

using data;
using main;
using game;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Draws one frame of the current sub-window; a type_ matching no branch draws nothing. The
		/// fields each branch reads must already be set up for that type, because they are indexed
		/// directly.
		/// </summary>
		private void _draw8(Graphics g)
		{
			if (type_ == TYPE_RECRUIT_SELECT)
			{
				// DrawWindow returns an int array of window and box edges, read through the
				// WNDRET_ indices.
				int[] infos = DrawWindow(g, 218, 186,
						LT("何で探しますか"),
						8,
						24, 21, WNDFLAG_BOX);
				
				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				// Scroll bar for list1_.Length entries with six visible, which matches the six-row
				// loop below.
				DrawScroll(g, infos, list1_.Length, 6, 0, 131072);

				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);
				// The clip limits the animated figure to a 33 px strip starting 20 px above the
				// header, and ClearClip right after keeps later text uncut. The frame alternates
				// every 8 ticks: loopCounter_ 0–7 gives 11 and 8–15 gives 12.
				g.SetClip(0, top - 20, 240, 33);
				apdat_.DrawHuman(g, infos[WNDRET_BOX_LEFT] + 15, top + 18, 11,  loopCounter_ / 8 % 2 == 0 ? 11 : 12, 1);
				g.ClearClip();

				g.SetColor(130, 100, 200);
				g.DrawString(LT("募集方法"), infos[WNDRET_BOX_LEFT] + 10, top);
				g.DrawString(LT("費用"),  infos[WNDRET_BOX_RIGHT] - 10, top, 4);

				top = infos[WNDRET_BOX_TOP] + 10;

				// Only six rows from scrollValue_ are drawn, and the break stops early on the last
				// page; for example, 8 entries scrolled to 4 draws rows 4–7.
				for (int i = scrollValue_; i < scrollValue_ + 6; i++)
				{
					if (i >= list1_.Length)
						break;

					// list1_ holds indices into recruitData_, while select_ and the touch values
					// use the list position i.
					RecruitData recruit = apdat_.recruitData_[list1_[i]];

					int tc = select_ == i ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK;

					if (select_ == i)
					{
						g.SetColor(AppData.COLOR_SELECT_BG);
						g.FillRect(left - 1, top - 1,
								infos[WNDRET_BOX_RIGHT] - 10 - (left) + 1,
								14);
					}

					g.SetColor(tc);
					g.DrawString(recruit.name_, left, top);

					// The name is already drawn in tc, so only the cost turns red when CheckMoney
					// rejects it.
					if (!apdat_.CheckMoney(recruit.cost_))
						g.SetColor(255, 0, 0);
					g.DrawString(YEN(recruit.cost_),  infos[WNDRET_BOX_RIGHT] - 10, top, 4);
					if (recruit.new_)
					{
						// The new marker sits left of and above the row, and newFlag_ records the
						// recruit id; this code only ever sets the flag to true.
						apdat_.resCom_.DrawSeb(g, left - 6, top - 2, AppData.RESCOM_NEW);
						newFlag_[recruit.id_] = true;
					}
					if (select_ == i)
					{
						apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, left - 10, top + 6, apdat_.resCom_.img, -1);
					}


					//タッチ
					GameView.AddTouch(g, 11,
							left,
							top - 2,
							infos[WNDRET_BOX_RIGHT] - (left + 15 - 1) + 3,
							16,
							131072 | i,
							TouchOption.Create(16));

					// Rows step 18 px while each touch area is 16 px tall from 2 px above the
					// text. Its value ORs i onto 131072, so the index stays separable while i is
					// below 131072.
					top += 18;
				}

				top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);

				g.SetColor(130, 100, 200);
				// The footer explains the selected entry, centred at x 120, whichever rows are
				// scrolled into view.
				g.DrawString2(apdat_.recruitData_[list1_[select_]].explain_, 120, top, 2);

				return;
			}
			if (type_ == TYPE_JOB_SELECT)
			{
				int[] infos = DrawWindow(g, 218, 186,
						LT("<0>さん 転職", chara_.name_),
						8,
						24, 8, 0);
				
				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				// The current job and level are read before the preview below switches
				// chara_.job_; oldJob's id is what restores it.
				JobData oldJob = chara_.GetJob();
				int oldLevel = chara_.GetJobLevel();

				g.SetColor(30, 30, 30);
				g.DrawString(LT("<0> Lv.<1>から", 
							oldJob.name_ + "\t" + oldLevel),
						120, top - 16, 2);


				int right = 125;

				//職業欄
				left = infos[WNDRET_BOX_LEFT];
				
				// right1 is the job column's right edge (125 - 8 = 117); later in the branch, left
				// and right1 are reassigned for the status column.
				int right1 = right - 8;
				
				left = infos[WNDRET_BOX_LEFT] + 10;
				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);					

				apdat_.DrawBox(g, left - 10,
						infos[WNDRET_BOX_TOP],
						right1,
						infos[WNDRET_BOX_BOTTOM]);

				// Touch strip just right of the job column, spanning the box height less 2 px. Its
				// option carries the list length, six visible rows and the row base value.
				GameView.AddTouch(g, 12, right1 + 3, infos[WNDRET_BOX_TOP] + 1,
						3, infos[WNDRET_BOX_BOTTOM] - infos[WNDRET_BOX_TOP] - 2, 
						262144,
						TouchOption.Create(new int[]{list1_.Length, 6, 131072}));
				
				g.SetColor(130, 100, 200);
				
				g.DrawString(LF("11,,"), LT("転職職業"), left, top);
				
				apdat_.resCom_.DrawSebAnchor(g, right1 - 10, top + 4, AppData.RESCOM_LEVEL, 4, 4);
				
				top = infos[WNDRET_BOX_TOP] + 10;

				for (int i = scrollValue_; i < scrollValue_ + 6; i++)
				{
					if (i >= list1_.Length)
						break;
					
					int tc = select_ == i ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK;

					// Every visible row gets the highlight, a margin-padded touch area and the
					// finger even when its list1_ entry is -1, so empty slots stay selectable.
					if (select_ == i)
					{
						g.SetColor(AppData.COLOR_SELECT_BG);
						g.FillRect(left - 1, top - 1,
								right1 - 10 - (left) + 1 + 6,
								14);
					}

					//タッチ
					GameView.AddTouch(g, 11,
							left,
							top - 1,
							right1 - left - 5,
							13,
							131072 | i,
							TouchOption.Create(16).Margin(20, 10, 10, 8));

					if (list1_[i] != -1)
					{
						JobData job = apdat_.jobData_[list1_[i]];

						g.SetColor(tc);
						g.DrawString(LF("10,,"), job.name_, left, top);
						// A job level of 0 shows a red first-time label instead of a number; any
						// other level is drawn by DrawJobLevel, right-aligned at right1 - 10.
						if (chara_.jobLevels_[job.id_] == 0)
						{
							g.SetColor(255, 0, 0);
							g.DrawString(LF("10,,"), LT("初"),
									right1 - 10, top, 4);
						}
						else
						{
							apdat_.DrawJobLevel(g, right1 - 10, top,
									chara_.jobLevels_[job.id_], 4);
						}

						
						if (chara_.jobNew_[job.id_])
						{
							apdat_.resCom_.DrawSeb(g, left - 5, top - 4, AppData.RESCOM_NEW);
							
							// jobNewErase_ is keyed by character id and list position i, not job
							// id, so it records which rows showed the new marker for this
							// character.
							jobNewErase_
								[chara_.id_]
								[i] = true;
						}
					}
					if (select_ == i)
					{
						apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, left - 10, top + 6, apdat_.resCom_.img, -1);
					}

					top += 18;
				}
				
				// The status column starts at 143 (125 + 8 + 10) and reaches the box's right edge.
				// Its box stops 35 px short of the bottom, leaving room for the figure and speech
				// bubble.
				left = right + 8;
				right1 = infos[WNDRET_BOX_RIGHT];
				
				left += 10;
				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);	
					
				apdat_.DrawBox(g, left - 10,
						infos[WNDRET_BOX_TOP],
						right1,
						infos[WNDRET_BOX_BOTTOM] - 35);
				
				g.SetColor(130, 100, 200);
				g.DrawString(LF("11,,"), LT("能力変化"), left - 10 + (right1 - (left - 10)) / 2, top, 2);
				

				// next is null when the selected entry is -1; then only current values are drawn,
				// without a preview number or change mark.
				JobData next = list1_[select_] != -1 ? apdat_.jobData_[list1_[select_]] : null;

				if (next != null)
				{
					// Preview by switching chara_.job_ to the selected job, reading statuses 0–4
					// into qlist1_[1], then restoring the old id; without the restore, moving the
					// cursor would change the character's job. The values are read back by the ids
					// in Character.MAIN_STATUS, so those ids must lie in 0–4.
					chara_.job_ = next.id_;

					for (int i = 0; i < 5; i++)
					{
						qlist1_[1][i] = chara_.GetStatus(i);
					}

					chara_.job_ = oldJob.id_;
				}

				top = infos[WNDRET_BOX_TOP] + 10;

				for (int i = 0; i < Character.MAIN_STATUS.Length; i++)
				{
					int status = Character.MAIN_STATUS[i];

					int icon = Character.GetStatusIcon(status);

					apdat_.resCom_.DrawSeb(g, left - 3, top - 2, AppData.RESCOM_ICON, icon);

					int idx = 17;

					g.SetColor(30, 30, 30);
					// qlist1_[0] supplies the current value and is only read here; it sits 17 px
					// in from the right edge, and the preview sits at 7 px.
					g.DrawString(qlist1_[0][status], right1 - idx, top, 4);

					if (next != null)
					{
						g.SetColor(30, 30, 30);

						g.DrawString(qlist1_[1][status], right1 - 7, top, 4);
						
						// mark picks a frame of sprite set 133: 2 when the preview is higher, 0
						// when lower, 1 when equal. For example, current 12 and preview 15 gives
						// 2.
						int mark = 1;

						//プラス/マイナス
						if (qlist1_[0][status] < qlist1_[1][status])
						{
							mark = 2;
						}
						else if (qlist1_[0][status] > qlist1_[1][status])
						{
							mark = 0;
						}
						apdat_.resCom_.DrawSeb(g, right1 - idx + 2, top, 133, mark);
					}

					top += 18;
				}
				
				apdat_.DrawHuman(g, right1 - 5,
						infos[WNDRET_BOX_BOTTOM],
							4,
							apdat_.GetBodyFrame(4, loopCounter_),
							chara_.id_);

				apdat_.DrawFukidashi(g, right1 - 30, infos[WNDRET_BOX_BOTTOM] - 8,
						12, loopCounter_);
				
				return;
			}
			if (type_ == TYPE_OFFICE_INFO)
			{
				// Three pages: page_ 0 draws the animated summary, 1 hands off to
				// DrawSubscribersWindow, and 2 draws the income and expense table.
				int[] infos = DrawWindow(g, 218, 186,
						LT("出版情報"),
						8,
						24, 21, WNDFLAG_BOX, page_, 3);

				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				if (page_ == 0)
				{
					int right1 = 120;
					int lineHeight = 19;

					// area_ caches one random area with state_ 1, picked on the first frame and
					// kept so the backdrop stays the same between frames; at least one such area
					// must exist.
					if (area_ == null)
					{
						Vector result = new Vector();
					
						for (int i = 0; i < apdat_.areaData_.Length; i++)
						{
							if (apdat_.areaData_[i].state_ == 1)
							{
								result.AddElement(apdat_.areaData_[i]);
							}
						}
						
						area_ = (AreaData)result.ElementAt(Util.Random(result.Size()));
					}

					g.SetColor(30, 30, 30);
					g.DrawString(apdat_.save_.strs[0],
							120, top, 2);

					top = infos[WNDRET_BOX_TOP] + 10;

					// The scene rectangle lies one pixel inside the box and is 100 px tall; the
					// road strip is drawn at its bottom, ey + eh.
					int ex = infos[WNDRET_BOX_LEFT] + 1;
					int ey = infos[WNDRET_BOX_TOP] + 1;
					int ew = infos[WNDRET_BOX_WIDTH] - 2;
					int eh = 120-20;

					g.SetClip(ex, ey, ew, eh);

					AreaData area = area_;
					// Element 4 of the sprite record is used as the tile width. cam =
					// (loopCounter_ + 10 * tileWidth) % tileWidth gives an offset in
					// 0..tileWidth-1. With width 64 and loopCounter_ 100, cam is 740 % 64 = 36, so
					// tiles start at ex - 36.
					int tileWidth = apdat_.resExplore_.seb[0].GetSprite(area.exploreBg_, 0)[4];
					
					int cam = (loopCounter_ + tileWidth * 10) % tileWidth;
					
					// Tiling out to ew + tileWidth covers the right edge even when the first tile
					// is shifted left by up to tileWidth - 1 px.
					for (int i = 0; i < ew + tileWidth; i += tileWidth)
					{
						apdat_.resExplore_.DrawSeb(g, i + ex - cam, ey,
							0, area.exploreBg_);
					}

					tileWidth = apdat_.resExplore_.seb[1].GetSprite(area.exploreRoad_, 0)[4];

					cam = (loopCounter_ + tileWidth * 10) % tileWidth;

					for (int i = 0; i < ew + tileWidth; i += tileWidth)
					{
						apdat_.resExplore_.DrawSeb(g, i + ex - cam, ey + eh,
								1, area.exploreRoad_);
					}
					
					// Figures fan out from right1 - 7: move is 0 for n 0, then +17, -17, +34, -34
					// for n 1–4, alternating sides. list1_ holds character ids here.
					for (int n = 0; n < list1_.Length; n++)
					{
						int move = 0;
						
						if (n > 0)
						{
							move += ((n+1)/2) * 17;
						}
						
						if (n % 2 == 0)
							move = 0 - move;
						
						apdat_.DrawHuman(g, right1 - 7 + move, 
								ey + eh - 7, 7, apdat_.GetBodyFrame(7, loopCounter_), 
								list1_[n]);
					}
					
					g.ClearClip();




					//探索進度
					top += 110;
					
					g.SetColor(130, 100, 200);
					g.DrawString(LF("10,,+1"),
							LT("探検達成率"),
							left, top);

					// Each area adds 100 to all and its GetExploreRatio to count. Two areas at 50
					// and 100 give 150 of 200; the percent truncates, so 199 of 300 shows 66%.
					int all = 0;
					int count = 0;

					for (int i = 0; i < apdat_.areaData_.Length; i++)
					{
						area = apdat_.areaData_[i];

						all += 100;
						count += area.GetExploreRatio();
					}


					int tx = left + 100;
					int ty = top + 4;
					int width = apdat_.resExplore_.seb[2].GetSprite(0, 0)[4];

					apdat_.resExplore_.DrawSeb(g, tx, ty, 2);
					
					// The marker is placed by Graph.Easing between tx + 7 and tx + width - 8,
					// given all and count.
					int dl = Graph.Easing(tx + 7, tx + width - 8,
							all, count, 0);

					apdat_.resExplore_.DrawSeb(g, dl, ty + 5, 3);
						
					
					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,,+1"),
							count * 100 / all + "%",
							infos[WNDRET_BOX_RIGHT] - 10,
							top,
							4);

					top += lineHeight;
					g.SetColor(130, 100, 200);
					g.DrawString(LF("10,,+1"),
							LT("雑誌人気"),
							left, top);
					
					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,,+1"), apdat_.save_.ints[AppData.INTS_POPULAR],
							right1 - 10,
							top,
							4);

					// The icon is always that of themeData_[0], while the number beside it counts
					// themes with state_ 1.
					apdat_.resCom_.DrawSeb(g, right1 + 5, top - 2, AppData.RESCOM_ICON,
							apdat_.themeData_[0].icon_);

					g.SetColor(130, 100, 200);
					g.DrawString(LF("10,,+1"),
							LT("テーマ "),
							right1 + 26, top);
					
					// all is reused as a plain counter here, then again below for areas with
					// state_ 1.
					all = 0;
					
					for (int i = 0; i < apdat_.themeData_.Length; i++)
					{
						if (apdat_.themeData_[i].state_ == 1)
							all++;
					}
					


					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,,+1"), all,
							infos[WNDRET_BOX_RIGHT] - 10,
							top,
							4);

					top += lineHeight;
					g.SetColor(130, 100, 200);
					g.DrawString(LF("10,,+1"),
							LT("年俸"),
							infos[WNDRET_BOX_LEFT] + 10, top);

					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,,+1"),
							YEN(apdat_.GetReportersUpkeep()),
							right1 - 10,
							top,
							4);

					apdat_.DrawAreaIcon(g,
							right1 + 5,
							top - 2,
							area_.id_);

					g.SetColor(130, 100, 200);
					g.DrawString(LF("10,,+1"),
							LT("取材先"),
							right1 + 26, top);

					all = 0;
					
					for (int i = 0; i < apdat_.areaData_.Length; i++)
					{
						if (apdat_.areaData_[i].state_ == 1)
							all++;
					}
					
					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,,+1"), all,
							infos[WNDRET_BOX_RIGHT] - 10,
							top,
							4);


					top += lineHeight;
					g.SetColor(130, 100, 200);
					g.DrawString(LF("10,,+1"),
							LT("最高売上部数"),
							left, top);

					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,,+1"),
							LT("<0>部", Comma(apdat_.save_.ints[AppData.INTS_TOPSALES])),
							infos[WNDRET_BOX_RIGHT] - 10,
							top,
							4);

					top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);

					// Counts awards won at least once; zero selects the no-trophy message.
					int awardedCount = 0;

					for (int i = 0; i < apdat_.awardData_.Length; i++)
					{
						if (apdat_.awardData_[i].prizeCount_ > 0)
							awardedCount++;
					}

					g.SetColor(130, 100, 200);
					
					if (awardedCount == 0)
						g.DrawString(LT("受賞トロフィーはありません"),
							120, top, 2);
					else
						g.DrawString(LT("", awardedCount),
							120, top, 2);
				}
				else if (page_ == 1)
				{
					DrawSubscribersWindow(g, infos, false);
				}
				else if (page_ == 2)
				{
					// A two-entry scroll with one visible: scrollValue_ 0 or 1 picks both the term
					// heading and the recordReports_ entry.
					DrawScroll(g, infos, 2, 1, 0, 131072);
					
					string[] termNames = new string[]{ LT("月間収支"), LT("年間収支")};

					g.SetColor(Graphics.GetColorOfRGB(130, 100, 200));
					g.DrawString(LF("11,-10,"), termNames[scrollValue_],
							left, top, 17);
					
					g.DrawString(LF("11,+5,"), LT("収入"),
							left + 140 + 6, top, 17);
					
					g.DrawString(LF("11,-10,"), LT("支出"),
							left + 156, top, 17);


					
					left = infos[WNDRET_BOX_LEFT] - 5;
					top = infos[WNDRET_BOX_TOP];

					long incomeTotal = 0, expenseTotal = 0;

					// recordReport[0] holds income and [1] holds expense per row, read for rows
					// 0–6.
					long[][] recordReport = apdat_.recordReports_[scrollValue_];

					for (int i = 0; i <= 6; i++)
					{
						// Seven rows at 16 px steps from top + 9 (row 6 at top + 105), each with a
						// faint rule 12 px below.
						int ty = top + 9 + i * 16;

						string reportName = AppData.REPORTTEXT[i];
						long income = recordReport[0][i];
						long expense = recordReport[1][i];

						// Totals include every row, even rows whose REPORTFLAGS hide the amount.
						incomeTotal += income;
						expenseTotal += expense;
						
						g.SetColor(Graphics.GetColorOfRGB(130, 100, 200));
						g.DrawString(LF("11,+8,"), reportName,
							left + 120 + 6, ty, 4);
						
						// Bit 1 of the row's flags shows income in blue and bit 2 shows expense in
						// red; a row may show either, both or neither.
						if (BitUtil.Check(AppData.REPORTFLAGS[i], 1))
						{
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 230));
							g.DrawString(LF("11,+3,"), YEN(income),
								left + 119 + 6, ty, 4);
						}
						
						if (BitUtil.Check(AppData.REPORTFLAGS[i], 2))
						{
							g.SetColor(Graphics.GetColorOfRGB(230, 30, 30));
							g.DrawString(LF("11,+3,"), YEN(expense), 
								left + 197, ty, 4);
						}
							
						g.SetColor(Graphics.GetColorOfRGB(240, 240, 255));
						g.DrawLine(left + 24,
								ty + 12,
								infos[WNDRET_BOX_RIGHT] - 6,
								ty + 12, 1);
					}
					
					top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);
					
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LT("合計"), left + 120, top,
							4);
					
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 230));
					g.DrawString(LF(",+3,"), YEN(incomeTotal),
							left + 119 + 6, top, 4);
					
					g.SetColor(Graphics.GetColorOfRGB(230, 30, 30));
					g.DrawString(LF(",+3,"), YEN(expenseTotal),
							left + 197, top, 4);
				}
				return;
			}
			if (type_ == TYPE_ADVERTISE_SELECT)
			{
				int[] infos = DrawWindow(g, 218, 186,
						LT("広告の選択"),
						8,
						8, 21, WNDFLAG_BOX, page_, list1_.Length);

				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				// One page per list1_ entry, each a spot from spotData_.
				SpotData spot = apdat_.spotData_[list1_[page_]];

				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);


				top = infos[WNDRET_BOX_TOP] + 10;

				int lineHeight = 18;

				// topBack keeps the first row's y, so the right column can restart at the same
				// height.
				int topBack = top;

				int right = infos[WNDRET_BOX_RIGHT] - 75;

				top = topBack;
				apdat_.DrawSpotIcon(g, left + 3,
						top, spot);


				if (spot.new_)
				{
					apdat_.resCom_.DrawSeb(g, left + 3 - 6, top - 2, AppData.RESCOM_NEW);
				}

				int left1 = left + 20;

				g.SetColor(30, 30, 30);
				g.DrawString(LF("11,,"), spot.name_,
						left1 + (right - left1) / 2, top,
						2);

				top += lineHeight;

				//レベル
				apdat_.resCom_.DrawSebAnchor(g, left, top,
						AppData.RESCOM_LEVEL,
						0);
				
				// At max level, the number shifts 2 px right, the gauge is drawn full (100 of 100,
				// style 2), and the text reads dashes instead of exp over next exp.
				apdat_.DrawSpotLevel(g, 
						left + 20 + (spot.CheckLevelMax() ? 2 : 0), 
						top + 2, spot.level_, 4);
				
				int cx = left + 50;
				int cw = right - cx - 50;
				if (spot.CheckLevelMax())
				{
					apdat_.DrawGauge(g, cx, top, 
							cw, 100, 100, 2);
				}
				else
				{
					apdat_.DrawGauge(g, cx, top, 
							cw, spot.exp_, spot.GetNextExp(), 3);
				}
				
				
				g.SetColor(30, 30, 30);
				
				if (spot.CheckLevelMax())
				{
					g.DrawString(LF("11,,"), "---", right, top, 4);
				}
				else
				{
					g.DrawString(LF("11,,"), spot.exp_ + "/" + spot.GetNextExp(),
						right, top, 4);
				}


				top += lineHeight;
				
				g.SetColor(130, 100, 200);
				g.DrawString(LF("10,,+1"), LT("広告料"), left,
						top);
				
				g.SetColor(0, 0, 0xFF);
				g.DrawString(LF("10,,+1"), "+" + YEN(spot.GetPay(), false), 
					right, 
						top,
						4);

				top += lineHeight;

				g.SetColor(130, 100, 200);
				g.DrawString(LF("10,,+1"), LT("期待品質"), left,
						top);
				g.SetColor(30, 30, 30);
				g.DrawString(LF("10,,+1"), spot.GetExpect(),
					right,
						top,
						4);


				top += lineHeight;

				g.SetColor(130, 100, 200);
				g.DrawString(LF("10,,+1"), LT("読者傾向"), left,
						top);				

				for (int i = 0; i < 2; i++)
				{
					// The span left + 84..right is split into two slots: i 0 uses slot 1 and i 1
					// uses slot 0, with element 1 of the result as the right-aligned x. Tendency 0
					// draws nothing, a negative tendency picks name 0 and a positive one picks
					// name 1.
					int[] area = apdat_.GetEvenlyDivisionArea(
							left + 84, right, 0, 1 - i, 2);
				
					if (spot.tendency_[i] != 0)
					{
						g.SetColor(30, 30, 30);
						int red = spot.tendency_[i] < 0 ? 0 : 1;
						
						if (i == 0)
						{
							g.DrawString(LF("10,,+1"), SpotData.SUBGEN_NAMES[red],
									area[1], top, 4);
						}
						else
						{
							g.DrawString(LF("10,,+1"), SpotData.SUBAGE_NAMES[red],
									area[1], top, 4);
						}
					}
				}
				
				top += lineHeight;

				// The second column restarts at the first row, 20 px right of the first column's
				// edge.
				top = topBack;

				right = infos[WNDRET_BOX_RIGHT] - 75 + 20;

				
				// One row per culture plus a final tax row; a rank or tax of -1 leaves the value
				// blank. Icons are taken from cultureData_ by row position i.
				for (int i = 0; i < spot.cultures_.Length + 1; i++)
				{
					if (i < spot.cultures_.Length)
					{
						CultureData culture = apdat_.cultureData_[i];

						apdat_.resCom_.DrawSeb(
							g, right, top - 2, RES_KEYWORD, culture.icon_);
						
						
						if (spot.GetCultureRank(i)  != -1)
						{
							apdat_.resCom_.DrawSebAnchor(g, 
										infos[WNDRET_BOX_RIGHT] - 10, top + 1, 
										RES_EXPLORE_CHARA, spot.GetCultureRank(i),
										4);
						}

					}
					else
					{
						g.SetColor(130, 100, 200);
						g.DrawString(LT("税"), right, top);
						
						if (spot.GetTax() != -1)
						{
							apdat_.resCom_.DrawSebAnchor(g, 
								infos[WNDRET_BOX_RIGHT] - 10, top + 1, 
								RES_EXPLORE_CHARA,
								spot.GetTax(),
								4);
						}
					}

					top += lineHeight;
				}
				
				// The explanation sits 35 px above the box bottom, with a rule 6 px above it and a
				// divider at right - 10 separating the columns.
				top = infos[WNDRET_BOX_BOTTOM] - 35;

				TextLayout.Draw(LF("11,,"), g, spot.explain_,
						infos[WNDRET_BOX_LEFT] + 5 - 3,
						top + 1,
						infos[WNDRET_BOX_RIGHT] - infos[WNDRET_BOX_LEFT] - 10,
						28,
						Graphics.GetColorOfRGB(130, 100, 200),
						4, 0);

				g.SetColor(AppData.COLOR_RULED_LINE);
				g.DrawLine(infos[WNDRET_BOX_LEFT],
						top - 6,
						infos[WNDRET_BOX_RIGHT] - 1,
						top - 6,
						1);

				g.DrawLine(right - 10,
						infos[WNDRET_BOX_TOP],
						right - 10,
						top - 6,
						1);


				// The resident's frame steps every 10 ticks through the frames of set 0; for
				// example, 6 frames and loopCounter_ 75 gives 7 % 6 = 1.
				apdat_.DrawResident(g, infos[WNDRET_BOX_RIGHT] - 2,
					infos[WNDRET_BOX_BOTTOM] + 1,
					0,
					loopCounter_ / 10 % apdat_.resResident_.seb[0].GetMaxFrame(),
						apdat_.characters_[spot.chara_].talk_);

				g.SetColor(130, 100, 200);
				
				top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);
				g.DrawString(LF("10,,+1"), LT("契約費用"),
						infos[WNDRET_BOX_LEFT], top);
				
				int cost = spot.contract_;
				
				g.SetColor(30, 30, 30);

				// spot_ is compared by reference. The contracted spot shows dashes and the cancel
				// command, while others show the cost and the contract command; both register
				// touch value 2 on DrawCommand's rectangle.
				if (spot_ == spot)
				{
					g.DrawString(LF("10,-15,+1"), "----",
							130,
							top,
							4);
					
					g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
					
					int[] touchSize = DrawCommand(LF("11,,"), g, LT("契約解除"),
							infos[WNDRET_BOX_RIGHT] - 10 - 5,
							top,
							4,
						true, 5, true);
					
					GameView.AddTouch(g, 2, touchSize[0], touchSize[1], touchSize[2], touchSize[3]);
				}
				else
				{
					// An unaffordable cost is red and the command text is grey, but the touch area
					// is registered either way.
					if (!apdat_.CheckMoney(cost))
						g.SetColor(255, 0, 0);
					
					g.DrawString(LF("10,-5,+1"), YEN(cost, "万円"),
							130, 
							top,
							4);

					g.SetColor(0, 0, 0);
					if (!apdat_.CheckMoney(cost))
						g.SetColor(128, 128, 128);
						
					int[] touchSize = DrawCommand(LF("11,,"), g, LT("契約を結ぶ"),
							infos[WNDRET_BOX_RIGHT] - 10 - 5,
							top,
							4, true, 5, true);
					
					GameView.AddTouch(g, 2, touchSize[0], touchSize[1], touchSize[2], touchSize[3]);
				}
				
				return;
			}
			if (type_ == TYPE_AWARD_INFO)
			{
				int[] infos = DrawWindow(g, 218, 162,
						LT("受賞トロフィー"),
						8,
						24, 21, WNDFLAG_BOX, page_, list1_.Length);

				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				AwardData award = apdat_.awardData_[list1_[page_]];

				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);
				
				g.SetColor(130, 100, 200);
				g.DrawString(LF("11,,"),
						LT("<0> <1>", "全国ﾀｳﾝ誌ｶｯﾌﾟ" + "\t" + award.name_),
						120, top, 2);
				
				top = infos[WNDRET_BOX_TOP] + 8;
				
				int lineHeight = 18;

				// Records the award id in newFlag_, as the recruit rows do.
				if (award.new_)
				{
					apdat_.resCom_.DrawSeb(g, left - 4, top - 2, AppData.RESCOM_NEW);
					newFlag_[award.id_] = true;
				}

				if (award.prizeCount_ == 0)
				{
					// With no prizes, the explanation starts 14 px above the box's vertical middle
					// in place of a prize list.
					int middle = infos[WNDRET_BOX_TOP] +
						(infos[WNDRET_BOX_BOTTOM] - infos[WNDRET_BOX_TOP])/2;
					
					TextLayout.Draw(g, award.explain_,
							infos[WNDRET_BOX_LEFT] + 5,
							middle - 7 * 2,
							infos[WNDRET_BOX_WIDTH] - 10,
							28,
							Graphics.GetColorOfRGB(130, 100, 200),
							4, 2 * 17);
				}
				else
				{

					// Five prize slots of 18 px each; a year of -1 leaves a slot blank but still
					// advances. Years are stored from 0 and shown +1. Non-Japanese names wrap at
					// 120 px, while Japanese names draw on one line.
					for (int i = 0; i < 5; i++)
					{
						string prizeName = award.prizeName_[i];
						int prizeYear = award.prizeYear_[i];

						if (prizeYear != -1)
						{
							if (!Language.Japanese())
							{
								TextLayout.Draw(LF("10,,"), g,
										prizeName,
										left + 25,
										top - 1,
										120,
										16,
										Graphics.GetColorOfRGB(30, 30, 30),
										0, 34);
							}
							else
							{
								g.SetColor(30, 30, 30);
								g.DrawString(prizeName, left + 25, top);
							}

							g.DrawString(LF("11,,"), LT("<0>年目", prizeYear + 1),
									infos[WNDRET_BOX_RIGHT] - 5,
									top,
									4);
						}

						top += lineHeight;
					}

					apdat_.DrawTrophy(g, award, left + 8,
							infos[WNDRET_BOX_BOTTOM] - 6,
							loopCounter_);
					
				}

				top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);	
				
				g.SetColor(30, 30, 30);
				if (award.prizeCount_ == 0)
				{
					g.DrawString(LT("まだ受賞していません"), 120, top, 2);
				}
				else
				{
					g.DrawString(LT("過去に <0>回受賞しました",
						award.prizeCount_), 120, top, 2);
				}

				return;
			}
			if (type_ == TYPE_NEXT_STAGE ||
					type_ == TYPE_EXPLORE_BONUS)
			{
				// Both types share this window and differ only in title, figure placement and
				// text.
				AreaData area = area_;
				string title = LT("次のコースへ");

				if (type_ == TYPE_EXPLORE_BONUS)
				{
					title = LT("踏破完了");
				}

				int[] infos = DrawWindow(g, 198, 150, title,
							4, 8, 8,
							WNDFLAG_BOX);

				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);
		
				
				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);
				
				int ex = infos[WNDRET_BOX_LEFT] + 5;
				int ey = infos[WNDRET_BOX_TOP] + 5;
				int ew = infos[WNDRET_BOX_WIDTH] - 10;
				int eh = 120 - 60;
				int by = ey + eh;
				// val is fixed at 0, so cam below is 0 and the scene is drawn unscrolled.
				int val = 0;

				g.SetClip(ex, ey, ew, eh);

				int tileWidth = apdat_.resExplore_.seb[0].GetSprite(area.exploreBg_, 0)[4];

				int cam = (val + tileWidth * 10) % tileWidth;

				for (int i = 0; i < ew + tileWidth; i += tileWidth)
				{
					apdat_.resExplore_.DrawSeb(g, i  + ex - cam, ey,
						0, area.exploreBg_);
				}

				tileWidth = apdat_.resExplore_.seb[1].GetSprite(area.exploreRoad_, 0)[4];

				cam = (val + tileWidth * 10) % tileWidth;

				for (int i = 0; i < ew + tileWidth; i += tileWidth)
				{
					apdat_.resExplore_.DrawSeb(g, i + ex - cam, by, 1, area.exploreRoad_);
				}

				int dx = 120;
				
				if (type_ == TYPE_NEXT_STAGE)
				{
					// value1_ - 1 picks the frame, so value1_ counts from 1; the same value names
					// the course through area.GetName.
					apdat_.resExplore_.DrawSeb(g, dx, by - 14, 16, value1_ - 1);
				}
				else
				{
					apdat_.resExplore_.DrawSeb(g, ex + ew - 30, by - 9, 11, loopCounter_ % apdat_.resExplore_.seb[11].GetMaxFrame());
				}

				for (int n = 0; n < list1_.Length; n++)
				{
					Character chara = apdat_.characters_[list1_[n]];
					
					//キャラ表示
					if (type_ == TYPE_NEXT_STAGE)
					{
						// Members line up leftward from dx - 20 in 20 px steps (100, 80, 60 for
						// three) with a two-frame cycle every 11 ticks.
						int pos = dx - 20 - n * 20;
						
						apdat_.DrawHuman(g, 
								pos, 
							ey + eh - 7, 15, 
							1 + loopCounter_ / 11 % 2, chara.id_);

					}
					else
					{
						
						// Members are centred on x 120 at 24 px spacing using
						// exploreMembers_.Length; three members give 96, 120, 144. The effect
						// frame counts down from 4 to 0, one step every 3 ticks.
						int p = 120 - (apdat_.exploreMembers_.Length - 1) * 24 / 2 + n * 24;
						apdat_.DrawHuman(g, 
								p, 
							ey + eh - 7, 25, apdat_.GetBodyFrame(25, loopCounter_), chara.id_);
						
						int ex1 = 4 - loopCounter_ / 3 % 5;
						
						apdat_.resCom_.DrawSeb(g, p, ey + eh - 7,
								17, ex1);
					}

				}
				
				g.ClearClip();

				// The border is drawn one pixel outside the scene after ClearClip, so the clip
				// cannot cut it.
				g.SetColor(201, 197, 187);
				g.DrawRect2(ex - 1, ey - 1, ew + 2, eh + 2);
				
				top = ey + eh + 12;

				if (type_ == TYPE_NEXT_STAGE)
				{
					g.SetColor(130, 100, 200);
					g.DrawString(LT("『 <0> 』", area.GetName(value1_)),
							120, top, 2);
					
					top += 20;
					
					g.SetColor(30, 30, 30);
					TextLayout.Draw(g, LT("新しいコースを\n発見しました。"),
							infos[WNDRET_BOX_LEFT] + 5,
							top,
							infos[WNDRET_BOX_WIDTH] - 10,
							28,
							Graphics.GetColorOfRGB(61, 35, 8),
							4, 2*17);
				}
				else
				{
					g.SetColor(30, 30, 30);
					TextLayout.Draw(g, LT("さらに、\n参加者達が自信を付け、\n能力がアップしました!!"),
							infos[WNDRET_BOX_LEFT] + 5,
							top + 2,
							infos[WNDRET_BOX_WIDTH] - 10,
							44,
							Graphics.GetColorOfRGB(61, 35, 8),
							4, 2*17);
				}

				top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);

				// The finger is anchored to the window bottom, not the box. Frame() advances its
				// animation once per draw, and AddTouch(2) registers value 2 with no rectangle.
				apdat_.resCom_.DrawSeb(g,
							infos[WNDRET_BOX_RIGHT] - 5,
							infos[WNDRET_BOTTOM] - 3,
							 AppData.RESCOM_FINGER_R);
				apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Frame();
				
				GameView.AddTouch(2);

				return;
			}
			if (type_ == TYPE_BACKNUMBER)
			{
				int[] infos = DrawWindow(g, 218, 186,
						LT("バックナンバー"),
						8,
						24, 21, WNDFLAG_BOX, page_, qlist1_.Length);

				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);


				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				g.SetColor(130, 100, 200);
				g.DrawString(LT("タイトル"),
						infos[WNDRET_BOX_LEFT] + 10, top);

				g.DrawString(LT("販売部数"),
						infos[WNDRET_BOX_RIGHT] - 10,
						top, 4);

				top = infos[WNDRET_BOX_TOP] + 9;

				// Each qlist1_ page is an array of magazine indices, with -1 marking an empty
				// slot.
				int[] back = qlist1_[page_];

				int cx = 0, cy = 0;

				for (int i = 0; i < back.Length; i++)
				{
					int devel  = back[i];

					// The selected row is filled by corner coordinates, and its position is kept
					// in cx and cy for the finger; if select_ matches no row, both stay 0. Every
					// row, empty or not, registers a touch value of 131072 ORed with i.
					if (i == select_)
					{
						g.SetColor(AppData.COLOR_SELECT_BG);
						g.FillRectPoint(infos[WNDRET_BOX_LEFT] + 10 - 1,
										top - 1,
										infos[WNDRET_BOX_RIGHT] - 10 + 1,
										top + 12);
						
						cx = infos[WNDRET_BOX_RIGHT] - 15;
						cy = top;
					}

				
					//タッチ
					GameView.AddTouch(g, 10, left + 15, top,
							infos[WNDRET_BOX_RIGHT] - 25, 10,
							131072 | i);

					if (devel != -1)
					{
						Magazine magazine = (Magazine)apdat_.magazines_.ElementAt(devel);

						apdat_.DrawAreaIcon(g, left,
								top - 2,
								magazine.area_);

						g.SetColor(30, 30, 30);
						g.DrawString(magazine.GetNameOmit(),
								left + 20,
								top);

						g.DrawString(LT("<0>部", Comma(magazine.sales_)),
								infos[WNDRET_BOX_RIGHT] - 10,
								top, 4);

					}

					top += 19;
				}
				
				// The finger is drawn only while this form is the top form.
				if (apdat_.IsTopForm(this))
				{
					apdat_.resCom_.seb[AppData.RESCOM_FINGER_L].Draw(g, cx + 20, cy - 2 + 6,
							apdat_.resCom_.img, -1);

				}

				top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);
				
				g.SetColor(130, 100, 200);
				g.DrawString(LT("過去 32作品まで記録されます"), 120, top, 2);

				return;
			}
			if (type_ == TYPE_BACKNUMBER_INFO)
			{
				int[] infos = DrawWindow(g, 218, 186,
						LT("雑誌情報"),
						8,
						24, 21, WNDFLAG_BOX, page_, list1_.Length);

				int left = infos[WNDRET_BOX_LEFT] + 10;
				int top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				Magazine magazine = (Magazine)apdat_.magazines_.ElementAt(list1_[page_]);

				top = GetBoxHeaderY(infos[WNDRET_BOX_TOP]);

				g.SetColor(30, 30, 30);
				g.DrawString(magazine.GetNameOmit(), 
						infos[WNDRET_BOX_LEFT] + 10,
						top);
				g.DrawString(LT("<0>部", Comma(magazine.sales_)), 
						infos[WNDRET_BOX_RIGHT] - 10,
						top, 4);

				top = infos[WNDRET_BOX_TOP] + 10;

				AreaData area = apdat_.areaData_[magazine.area_];
				ThemeData theme = apdat_.themeData_[magazine.theme_];
				KeywordData keyword = apdat_.keywordData_[magazine.keyword_];

				if (!Language.Japanese())
				{
					TextLayout.Draw(g, magazine.featureName_,
							infos[WNDRET_BOX_LEFT] + 5,
							top - 2,
							infos[WNDRET_BOX_WIDTH] - 10,
							16,
							Graphics.GetColorOfRGB(130, 100, 200),
							0,
							34);
				}
				else
				{
					g.SetColor(130, 100, 200);
					g.DrawString(magazine.featureName_, 
							120, top, 2);
				}
				
				apdat_.DrawBook(g,
						infos[WNDRET_BOX_LEFT] + 22,
						infos[WNDRET_BOX_TOP] + 33,
						magazine.GetBookDesign(), area.image_, true);

				int left2 = left + 56;
				// right2 starts at left + 56, beside the book cover, for the area, theme and
				// keyword rows.
				int right2 = left2;

				int tp = top + 20;
				
				//取材先
				apdat_.DrawAreaIcon(g, right2, tp - 2, area.id_);
				
				g.SetColor(30, 30, 30);
				g.DrawString(area.name_,
						right2 + 20,
						tp);

				tp += 18;

				apdat_.resCom_.DrawSeb(g, right2, tp - 2,
						AppData.RESCOM_ICON,
						theme.icon_);

				g.SetColor(30, 30, 30);
				g.DrawString(theme.name_,
						right2 + 20,
						tp);

				tp += 18;

				apdat_.resCom_.DrawSeb(g, right2, tp - 2,
						AppData.RESCOM_ICON,
						keyword.icon_);

				g.SetColor(30, 30, 30);
				g.DrawString(keyword.name_,
						right2 + 20,
						tp);

				tp += 18;

				int lineHeight = 19;

				// The cost and sales rows start 38 px above the box bottom, 19 px apart. Sales is
				// profit_ divided by 10000 before formatting, so 52000000 becomes 5200.
				top = infos[WNDRET_BOX_BOTTOM] - 50 + 12;

				g.SetColor(130, 100, 200);
				g.DrawString(LT("制作費"), right2, top);

				g.SetColor(30, 30, 30);
				g.DrawString(YEN(magazine.cost_),
							infos[WNDRET_BOX_RIGHT] - 10,
							top, 4);
				
				top += lineHeight;
				
				g.SetColor(130, 100, 200);
				g.DrawString(LT("売上額"), right2, top);

				g.SetColor(30, 30, 30);
				g.DrawString(YEN(magazine.profit_/10000),
						infos[WNDRET_BOX_RIGHT] - 10,
						top, 4);

				// Moving top back one row and right2 to left places the ad and serial rows in the
				// left column, level with cost and sales.
				right2 = left;
				top -= lineHeight;
				
				g.SetColor(130, 100, 200);
				g.DrawString(LT("広告"), right2, top);
				
				Vector icons = new Vector();
				
				for (int i = 0; i < magazine.advertiseArticle_.Length; i++)
				{
					if (magazine.advertiseArticle_[i][0] != -1)
					{
						icons.AddElement(apdat_.spotData_[magazine.advertiseArticle_[i][0]]);
					}
				}

				// Icons go right to left from left2 - 26 in 17 px steps, taken from the Vector's
				// end. With three spots, element 2 lands at left2 - 26, element 1 at left2 - 43
				// and element 0 at left2 - 60, keeping the collected order.
				for (int n = 0; n < icons.Size(); n++)
				{
					SpotData spot = (SpotData)icons.ElementAt(icons.Size() - 1 -n);

					apdat_.DrawSpotIcon(g, left2 - 10 - 16 - 17 * n,
							top, spot, false, false);
				}
				

				top += lineHeight;
				
				g.SetColor(130, 100, 200);
				g.DrawString(LT("連載"), right2, top);

				// The same Vector is emptied and reused for serials, which are laid out the same
				// way one pixel further left and up.
				icons.RemoveAllElements();
			
				for (int i = 0; i < magazine.serials_.Length; i++)
				{
					if (magazine.serials_[i] != -1)
					{
						icons.AddElement(apdat_.serialData_[magazine.serials_[i]]);
					}
				}

				for (int n = 0; n < icons.Size(); n++)
				{
					SerialData serial = (SerialData)icons.ElementAt(icons.Size() - 1 -n);

					apdat_.DrawSerialIcon(g, left2 - 10 - 16 - 17 * n - 1,
							top - 1,
							serial.id_);
				}

				top = GetBoxFooterY(infos[WNDRET_BOX_BOTTOM]);
				
				// date_ packs the year in thousands, the month in tens and the week in units: 2053
				// gives year 2, month 5, week 3, shown one-based as 3, 6 and 4.
				int year = magazine.date_ / 1000;
				int month = magazine.date_ % 1000 / 10;
				int week = magazine.date_ % 10;
				
				g.SetColor(130, 100, 200);
				g.DrawString(LT("発売 <0>年 <1>月 <2>週",
							Format(year + 1, 2) + "\t" + Format(month + 1, 2) + "\t" + Format(week + 1, 1)),
							infos[WNDRET_BOX_LEFT] + 10,
							top);

				g.DrawString(LT("最高"),
							infos[WNDRET_BOX_RIGHT] - 10 - 30,
							top, 4);

				g.SetColor(30, 30, 30);
				// A ranking of 0 or below shows dashes, exactly 100 shows a separate label, and
				// anything else shows the number.
				if (magazine.bestChartRanking_ <= 0)
				{
					g.DrawString(LT(" --位"),
							infos[WNDRET_BOX_RIGHT] - 10,
							top, 4);
				}
				else if (magazine.bestChartRanking_ == 100)
				{
					g.DrawString(LT("圏外"),
							infos[WNDRET_BOX_RIGHT] - 10,
							top, 4);
				}
				else
				{
					g.DrawString(LT("<0>位", magazine.bestChartRanking_),
							infos[WNDRET_BOX_RIGHT] - 10,
							top, 4);
				}
				return;
			}
		}
	}
}

/*
 * Draws one frame of a sub-screen dialog, and type_ chooses which one: a team-assignment grid, a
 * reader-tendency change, a challenge or technology-use scene, an item shop or item-use page, or a
 * research list. Any other type is passed on to _draw8. Each branch calls DrawWindow first and
 * takes every later coordinate from the WNDRET_* slots of the array it returns. Cursors, lists,
 * modes and timers come from fields set elsewhere (selects_, qlist1_, list1_, list2_, mode_,
 * frame_, loopCounter_, switch1_). Touch regions are registered with GameView.AddTouch at the same
 * moment their graphics are drawn, and some branches also update counters while drawing.
 */
using main;
using data;
using game;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using Object = java.lang.Object;

namespace form
{
	/** サブ画面クラス。 */
	public partial class SubForm : MyFormBase {

		/** サブ画面の描画を行います。 */
		private void _draw7(Graphics g) {
			// Charge-edit branch. A 60-pixel strip at the top shows the character under the cursor
			// with its name, job and main status values. Below it is a grid with one row per
			// qlist1_ entry, and each cell shows a character seated at a desk.
			if (type_ == TYPE_CHARGE_EDIT) {
				int[] window = DrawWindow(g, 218, 186, LT("作業班の変更"), 8, 8, 8, 0);
				int cx = window[WNDRET_BOX_LEFT]+10;
				int cy = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
				int charaHeight = 60;
				apdat_.DrawBox(g, window[WNDRET_BOX_LEFT], window[WNDRET_BOX_TOP],
					window[WNDRET_BOX_RIGHT], window[WNDRET_BOX_TOP]+charaHeight);
				// charaTop and charaWrapTop are the top and bottom edges of the portrait strip.
				// The portrait is anchored to the bottom edge.
				int charaTop = window[WNDRET_BOX_TOP];
				int charaWrapTop = window[WNDRET_BOX_TOP]+charaHeight;
				int charaWidth = 40;
				// The clip keeps the portrait sprites inside the 40-pixel left cell, one pixel in
				// from the box border. ClearClip below releases it before the divider line is
				// drawn.
				g.SetClip(window[WNDRET_BOX_LEFT]+1, window[WNDRET_BOX_TOP]+1,
					charaWidth-1, charaHeight-1);
				apdat_.resGame_.DrawSebAnchor(g,
					window[WNDRET_BOX_LEFT]+charaWidth/2, charaWrapTop+1,
					10, 0, 66);
				// qlist1_ is indexed [row][column], and selects_[1] is the row and selects_[0] the
				// column. A value of -1 marks an empty slot. In that case chara stays null and the
				// name, job and numbers are skipped, but the status labels are still drawn.
				int charaId = qlist1_[selects_[1]][selects_[0]];
				data.Character chara = null;
				if (charaId != -1) {
					chara = apdat_.characters_[charaId];
					// GetBodyFrame(7, loopCounter_) derives the body frame from the global loop
					// counter, so the portrait animates across redraws without any state of its
					// own.
					apdat_.DrawHuman(g,
						window[WNDRET_BOX_LEFT]+charaWidth/2, charaWrapTop-4,
						7, apdat_.GetBodyFrame(7, loopCounter_),
						chara.id_);
				}
				g.ClearClip();
				g.SetColor(AppData.COLOR_RULED_LINE);
				g.DrawLine(window[WNDRET_BOX_LEFT]+charaWidth, charaTop,
					window[WNDRET_BOX_LEFT]+charaWidth, charaWrapTop-1, 1);
				int infoX = window[WNDRET_BOX_LEFT]+charaWidth+10;
				// From here cy is measured from the box top, 7 pixels down, so the header position
				// read above is not used for this layout.
				cy = window[WNDRET_BOX_TOP]+7;
				g.SetColor(30, 30, 30);
				if (chara != null) {
					g.DrawString(LF("10,-3,+1"), chara.name_,
						infoX, cy);
					data.JobData job = chara.GetJob();
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,-10,+1"), job.name_,
						window[WNDRET_BOX_RIGHT]-80, cy);
					apdat_.resCom_.DrawSebAnchor(g,
						window[WNDRET_BOX_RIGHT]-10-12, cy+4,
						AppData.RESCOM_LEVEL, 4, 4);
					apdat_.DrawJobLevel(g,
						window[WNDRET_BOX_RIGHT]-10, cy,
						chara.GetJobLevel(), 4);
				}
				cy += 19;
				int sel = selects_[1];
				// The status entries are laid out two per row. i%2 picks the left or right half
				// from GetEvenlyDivisionArea and i/2 picks the row, 17 pixels apart. For example,
				// i=3 lands in the right half of the second row at cy+17.
				for (int i = 0; i < data.Character.MAIN_STATUS.Length; i++) {
					int status = data.Character.MAIN_STATUS[i];
					// When Jp() is false the divided span is widened by 4 pixels on the left and 6
					// on the right. The value column further down is shifted 3 pixels to match.
					int[] pos = apdat_.GetEvenlyDivisionArea(
						infoX-(!Jp()?4:0), window[WNDRET_BOX_RIGHT]-10+(!Jp()?6:0), 9, i%2, 2);
					int by = cy+(i/2)*17;
					// The outline is drawn for statuses 1 and 2 in every case, and for status 3
					// only while the cursor is on row 0.
					if ((sel == 0 && status == 3) || status == 1 || status == 2) {
						g.SetColor(0, 255, 128);
						g.DrawRect2(pos[0]-4, by-2, pos[1]-pos[0]+8, 16);
					}
					int icon = data.Character.GetStatusIcon(status);
					if (icon != -1) {
						apdat_.resCom_.DrawSeb(g, pos[0]-1, by-2, AppData.RESCOM_ICON, icon);
					}
					g.SetColor(60, 100, 200);
					g.DrawString(LF("9,-3,+1"), data.Character.STATUSNAME[status],
						pos[0]+20-3, by);
					if (chara != null) {
						apdat_.DrawNumImage(g, 34,
							chara.GetStatus(status), pos[1]+(!Jp()?3:0), by+1,
							0, 4);
					}
				}
				// The second box begins 2 pixels below the portrait strip and reaches the window's
				// box bottom. It holds the assignment grid.
				apdat_.DrawBox(g, window[WNDRET_BOX_LEFT], window[WNDRET_BOX_TOP]+charaHeight+2,
					window[WNDRET_BOX_RIGHT], window[WNDRET_BOX_BOTTOM]);
				int tableLeft = window[WNDRET_BOX_LEFT]+30;
				int tableRight = window[WNDRET_BOX_RIGHT]-5;
				int cols = 6;
				int bw = 2;
				cy = window[WNDRET_BOX_TOP]+charaHeight+7;
				// Cell width is the table span minus five 2-pixel gaps, divided by 6 with integer
				// division. A 180-pixel span gives (180-10)/6 = 28, with 2 pixels left over. cols
				// only sizes the cells; the number of cells drawn in each row comes from
				// qlist1_[y].Length.
				charaWidth = (tableRight-tableLeft-bw*(cols-1))/cols;
				charaHeight = 40;
				// int.MaxValue is a sentinel meaning "no focused cell yet". The pointer arrow
				// after the loop is drawn only if a focused cell overwrote it.
				int arrowX = int.MaxValue;
				int arrowY = int.MaxValue;
				int hammerX = int.MaxValue;
				int sprayX = int.MaxValue;
				// Both models default to the first building in modelTypeTable_ entries 8 and 7, so
				// each of those tables needs at least one building. The two loops below then
				// switch to the first building whose rotate direction is 2, if one exists.
				data.ChipModel bigHammerModel = ((game.Building)apdat_.map_.modelTypeTable_[8].FirstElement()).model_;
				data.ChipModel desk3dModel = ((game.Building)apdat_.map_.modelTypeTable_[7].FirstElement()).model_;
				for (int i = 0; i < apdat_.map_.modelTypeTable_[7].Size(); i++) {
					game.Building build = (game.Building)apdat_.map_.modelTypeTable_[7].ElementAt(i);
					if (build.GetRotateDirect() == 2) {
						desk3dModel = build.model_;
						break;
					}
				}
				for (int i = 0; i < apdat_.map_.modelTypeTable_[8].Size(); i++) {
					game.Building build = (game.Building)apdat_.map_.modelTypeTable_[8].ElementAt(i);
					if (build.GetRotateDirect() == 2) {
						bigHammerModel = build.model_;
						break;
					}
				}
				for (int y = 0; y < qlist1_.Length; y++) {
					string charge = data.Character.CHARGENAMES[y];
					// The row label is centred in the 30-pixel margin left of the table and drawn
					// as frame y of RESGAME_CHARGE_NAME.
					int labelX = window[WNDRET_BOX_LEFT]+(tableLeft-window[WNDRET_BOX_LEFT])/2+2;
					int labelY = cy+2;
					apdat_.resGame_.DrawSeb(g, labelX-10, labelY-2, AppData.RESGAME_CHARGE_NAME, y);
					cx = tableLeft;
					for (int x = 0; x < qlist1_[y].Length; x++) {
						// A cell is focused when it matches the selects_ cursor. It then gets
						// background frame 1 and records where the pointer arrow goes, just right
						// of the cell.
						bool focus = selects_[1] == y && selects_[0] == x;
						apdat_.resGame_.DrawSeb(g, cx, cy, AppData.RESGAME_CHARGE_BG, focus?1:0);
						g.SetClip(cx+1, cy+1, charaWidth-2, charaHeight-2);
						if (focus) {
							arrowX = cx+charaWidth+3;
							arrowY = cy+10;
						}
						// The touch code packs the column into bits 8 and up, the row into the low
						// bits, and sets the 0x100000 flag. For example, column 2 of row 1 gives
						// 0x100201.
						GameView.AddTouch(g, 28, cx+1, cy+1, charaWidth-2, charaHeight-2,
						                  0x100000|(x << 8)|y);
						int charaBaseX = cx+charaWidth/2;
						int charaBaseY = cy+38;
						chara = null;
						if (qlist1_[y][x] != -1) {
							chara = apdat_.characters_[qlist1_[y][x]];
						}
						// The character base is shifted 4 pixels right and 3 down. labelX and
						// labelY are then reused as the chip origin, 8 pixels left of and 4 pixels
						// above that base.
						charaBaseX += 4;
						charaBaseY += 3;
						labelX = charaBaseX-8;
						labelY = charaBaseY-4;
						// charaOn (2) is used as the chip frame and as the argument to GetOnHeight
						// and GetDeskToolPosition, so the chair, desk and tool offsets all stay
						// consistent.
						int charaOn = 2;
						apdat_.resChip_[0].DrawSeb(g,
							labelX, labelY,
							bigHammerModel.seb_, charaOn);
						// This cell matches the second cursor (selects_[3] row, selects_[2]
						// column) while mode_ is 1. Only a shadow stays on the chair. The clip is
						// lifted so the finger-catch sprite and the raised character can extend
						// beyond the cell, and it is restored afterwards for the desk.
						if (mode_ == 1 && selects_[3] == y && selects_[2] == x) {
							if (chara != null) {
								apdat_.resGame_.DrawSeb(g, charaBaseX, charaBaseY,
									AppData.RESGAME_SHADOW);
							}
							g.ClearClip();
							int heightOffset = -5;
							hammerX = charaBaseX-1;
							// loopCounter_/2%2 alternates between 0 and 1 every two ticks, so the
							// finger sprite and the character bob by one pixel. Counters 0–1 give
							// 0 and 2–3 give 1.
							sprayX = charaBaseY-28+loopCounter_/2%2;
							apdat_.resCom_.DrawSeb(g,
								hammerX, sprayX+heightOffset,
								AppData.RESCOM_FINGER_CATCH);
							if (chara != null) {
								apdat_.DrawHuman(g,
									charaBaseX-1, charaBaseY-3+loopCounter_/2%2+heightOffset,
									30, 2, chara.id_);
							}
							g.SetClip(cx+1, cy+1, charaWidth-2, charaHeight-2);
						} else if (chara != null) {
							apdat_.DrawHuman(g,
								charaBaseX, charaBaseY-bigHammerModel.GetOnHeight(charaOn),
								13, 6, chara.id_);
						}
						// The desk chip sits 16 pixels below the chair chip, and the desk tool
						// offsets are relative to it.
						labelY += 16;
						apdat_.resChip_[0].DrawSeb(g,
							labelX, labelY,
							desk3dModel.seb_, charaOn);
						int[] desktool_pos = desk3dModel.GetDeskToolPosition(charaOn);
						// On row 0, RESGAME_PC frame 1 is drawn before the character and frame 3
						// after it, at the check further down, so the character ends up between
						// the two layers. Other rows draw RESGAME_ADDRESS_D, using frame 3 when
						// the cell is occupied and frame 0 when it is empty.
						if (y == 0) {
						apdat_.resGame_.DrawSeb(g,
							labelX+desktool_pos[0], labelY+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn),
							AppData.RESGAME_PC, charaOn, 1);
						}else{
							apdat_.resGame_.DrawSeb(g,
							labelX+desktool_pos[0], labelY+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn),
							AppData.RESGAME_ADDRESS_D, chara==null?0:3);
						}
						if (chara != null) {
							// A cell picked by the second cursor has already drawn its character
							// lifted, so no seated working pose is added for it here.
							if (mode_ == 1 && selects_[3] == y && selects_[2] == x) {
								// none
							}else if (y == 0) {
								// speed sets the number of ticks per animation step: below 30
								// gives 6, below 50 gives 5, below 70 gives 4, and anything else
								// gives 3. For example, speed 45 gives an interval of 5.
								int speed = chara.speed_;
								int interval = 3;
								if (speed < 30) {
									interval = 6;
								} else if (speed < 50) {
									interval = 5;
								} else if (speed < 70) {
									interval = 4;
								} else {
									interval = 3;
								}
								int frame = 6;
								// On row 0, each cycle lasts interval*8 ticks. The first half
								// alternates frames 6 and 7 and the second half alternates frames
								// 6 and 8. With interval 5, ticks 0–19 toggle between 6 and 7
								// every 5 ticks, and ticks 20–39 toggle between 6 and 8.
								if (loopCounter_%(interval*8) < interval*4) {
									frame += loopCounter_/interval%2;
								} else {
									frame += loopCounter_/interval%2*2;
								}
								apdat_.DrawHuman(g, charaBaseX,
									charaBaseY-bigHammerModel.GetOnHeight(charaOn),
									12, frame, chara.id_);
							} else if (y == 1) {
								int speed = chara.speed_;
								int interval = 3;
								if (speed < 30) {
									interval = 6;
								} else if (speed < 50) {
									interval = 5;
								} else if (speed < 70) {
									interval = 4;
								} else {
									interval = 3;
								}
								int frame;
								// On row 1, frames 12 and 11 alternate, each held for interval
								// ticks.
								if (loopCounter_%(interval*2) < interval) {
									frame = 12;
								} else {
									frame = 11;
								}
								// Option bit 512 follows a 45-tick cycle. During the first 30
								// ticks it is on for 3 ticks and off for 3, and for the last 15
								// ticks it stays off. So len 0–2 is on, 3–5 is off, and 30–44 is
								// off.
								int len = loopCounter_%45;
								int option = 0;
								if (len < 30 && len/3%2 == 0) {
									option |= 512;
								}
								apdat_.DrawHuman(g,
									charaBaseX, charaBaseY-bigHammerModel.GetOnHeight(charaOn),
									12, frame, chara.id_, option);
							}
						}
						if (y == 0) {
						apdat_.resGame_.DrawSeb(g,
							labelX+desktool_pos[0], labelY+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn),
							AppData.RESGAME_PC, charaOn, 3);
						}
						// The phone sprite is drawn only on row 1, offset 12 right and 6 down from
						// the desk tool position, using frame charaOn*2.
						int shadow_x = 12;
						int shadow_y = 6;
						if (y == 1) {
							apdat_.resGame_.DrawSeb(g,
									labelX+desktool_pos[0]+shadow_x, labelY+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn)+shadow_y,
									AppData.RESGAME_PHONE, charaOn*2);
						}
						// The clip is cleared after every cell, and cx advances by one cell width
						// plus the 2-pixel gap.
						g.ClearClip();
						cx += bw+charaWidth;
					}
					cy += charaHeight+3;
				}
				// The arrow is drawn after the whole grid, with no clip, so it can overlap the
				// neighbouring cell. Its frame cycles loopCounter_ modulo the sprite's frame
				// count.
				if (arrowX != int.MaxValue) {
					apdat_.resCom_.DrawSeb(g,
						arrowX, arrowY,
						AppData.RESCOM_FINGER_L, loopCounter_%apdat_.resCom_.seb[AppData.RESCOM_FINGER_L].GetMaxFrame());
				}
			} else if (type_ == TYPE_CHANGE_TENDENCY) {
				// Tendency branch. A 7×7 grid shows a marker at the position in list1_, a book
				// preview sits on the left, and a text line names the target readership.
				int[] window = DrawWindow(g, 218, 166, LT("読者層の変更"), 8, 8, 21);
				int cx = window[WNDRET_BOX_LEFT]+10;
				int cy = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
				cy = window[WNDRET_BOX_TOP]+10;
				int tw = 10;
				int th = 10;
				// The inner step is one pixel less than a cell, so neighbouring cells share their
				// border line. The table measures 9*6+10 = 64 pixels on each side.
				int tiw = tw-1;
				int tih = th-1;
				int nums = 7;
				int tableWidth = tiw*(nums-1)+tw;
				int tableHeight = tih*(nums-1)+th;
				// The grid is centred in the box and then moved 40 pixels right, which leaves the
				// left side for the book preview.
				int tx = window[WNDRET_BOX_LEFT]+(window[WNDRET_BOX_WIDTH]-tableWidth)/2+40;
				int ty = window[WNDRET_BOX_TOP]+30;
				apdat_.resGame_.DrawSebAnchor(g,
					tx, ty,
					AppData.RESGAME_TENDENCY_GRID, 0);
				// list1_ values are hundredths of a grid step. For example, list1_[0] = 300 gives
				// 300*9/100 = 27, plus 5 for half a cell, which is the centre of the fourth
				// column.
				int conx = tx+list1_[0]*tiw/100+tw/2;
				int cony = ty+list1_[1]*tih/100+th/2;
				if (mode_ == 0) {
					// In mode 0 the marker blinks during the first 30 frames. It uses frame 1
					// while frame_/6 is even, so frames 0–5 show 1 and frames 6–11 show 0. From
					// frame 30 on it stays at frame 0.
					if (frame_ < 30 && frame_/6%2 == 0) {
						apdat_.resGame_.DrawSeb(g,
							conx, cony,
							AppData.RESGAME_TENDENCY_MARKER, 1);
					} else {
						apdat_.resGame_.DrawSeb(g,
							conx, cony,
							AppData.RESGAME_TENDENCY_MARKER, 0);
					}
				} else {
					apdat_.resGame_.DrawSeb(g,
						conx, cony, AppData.RESGAME_TENDENCY_MARKER, 0);
				}
				// For en-US the four axis labels are drawn at fixed screen coordinates. Other
				// languages lay the SpotData names around the grid one character at a time.
				if (Language.GetLanguageCode() == "en-US") {
					// 男性
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
					g.DrawString(LF(",+4,"), LT("男性 "), 113, 116, 2);
					g.DrawString(LF("10,-2,+1"), LT("若者"), 161, 76, 2);
					// 女性
					g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
					g.DrawString(LF(",-12,"), LT("女性 "), 213, 116, 2);
					g.DrawString(LF("10,-3,+1"), LT("中年"), 163, 160, 2);
				} else {
					// Gender names run vertically at 12 pixels per character, left of the grid,
					// except index 1, which goes on the right. They are centred on the table
					// height; a two-character name starts (64-24)/2 = 20 pixels below ty.
					for (int i = 0; i < data.SpotData.SUBGEN_NAMES.Length; i++) {
						string name = LT(data.SpotData.SUBGEN_NAMES[i]);
						g.SetColor(data.SpotData.SUBGEN_COLORS[i]);
						int nx = tx-12-5;
						int ny = ty+(tableHeight-12*java.lang.StringEx.Length(name))/2;
						if (i == 1) {
							nx = tx+tableWidth+5;
						}
						for (int s = 0; s < java.lang.StringEx.Length(name); s++) {
							g.DrawString(JString.ValueOf(java.lang.StringEx.CharAt(name, s)), nx, ny);
							ny += 12;
						}
					}
					// Age names run horizontally at 12 pixels per character and are centred using
					// the font's measured width. Index 0 goes above the grid and index 1 below it.
					for (int i = 0; i < data.SpotData.SUBAGE_COLORS.Length; i++) {
						string name = LT(data.SpotData.SUBAGE_NAMES[i]);
						g.SetColor(data.SpotData.SUBAGE_COLORS[i]);
						int nx = tx+(tableWidth-g.GetFont(null).StringWidth(name))/2;
						int ny = ty-12-3;
						if (i == 1) {
							ny = ty+tableHeight+3;
						}
						for (int s = 0; s < java.lang.StringEx.Length(name); s++) {
							g.DrawString(JString.ValueOf(java.lang.StringEx.CharAt(name, s)), nx, ny);
							nx += 12;
						}
					}
				}
				// list2_ and qlist1_ each hold two entries, [0] and [1]. Mode 2 shows entry [1];
				// the other modes start from entry [0].
				int updatedChar = list2_[0];
				int[] tend = qlist1_[0];
				if (mode_ == 2) {
					updatedChar = list2_[1];
					tend = qlist1_[1];
				}
				int msgX = window[WNDRET_BOX_LEFT]+(tx-15-window[WNDRET_BOX_LEFT])/2;
				int msgY = ty;
				apdat_.DrawBook(g, msgX, msgY, -1, -1, true, 2);
				int updateCharY = msgY+3;
				// In mode 1 the books slide over 15 frames. len grows 3 pixels per frame up to 45.
				// The first book moves right out of view while the list2_[1] book starts 45 pixels
				// to the left and reaches msgX. The 53×40 clip hides everything outside the
				// preview area.
				if (mode_ == 1) {
					g.SetClip(msgX-27+1, msgY+1, 53, 40);
					int len = AppData.ClampMax(frame_*3, 45);
					apdat_.DrawBook(g, msgX+len, updateCharY, updatedChar, apdat_.GetSampleBookArea().image_,
						false, 2);
					apdat_.DrawBook(g, msgX+len-45, updateCharY, list2_[1], apdat_.GetSampleBookArea().image_,
						false, 2);
					g.ClearClip();
				} else {
					apdat_.DrawBook(g, msgX, updateCharY, updatedChar,
						apdat_.GetSampleBookArea().image_, false, 2);
				}
				msgY += 52;
				g.SetColor(60, 100, 200);
				g.DrawString(LF("10,+5,+1"), LT("対象読者"), msgX, msgY, 2);
				msgY += 15;
				g.SetColor(30, 30, 30);
				// In mode 1 the text scrolls up by one pixel per frame, up to 13. The first line
				// leaves the 13-pixel clip while the qlist1_[1] line rises into its place.
				if (mode_ == 1) {
					g.SetClip(0, msgY, 240, 13);
					int len = AppData.ClampMax(frame_*1, 13);
					g.DrawString(LF("10,+5,+1"), game.Magazine.GetTendText(tend[0], tend[1]), msgX, msgY-len, 2);
					g.DrawString(LF("10,+5,+1"), game.Magazine.GetTendText(qlist1_[1][0], qlist1_[1][1]), msgX, msgY-len+13, 2);
					g.ClearClip();
				} else {
					string s = game.Magazine.GetTendText(tend[0], tend[1]);
					g.DrawString(LF("10,+5,+1"), s, msgX, msgY, 2);
				}
				cy = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
				g.SetColor(30, 30, 30);
				if (mode_ == 2) {
					string s = string.Empty;
					// A change in list2_ gives a fixed message. Otherwise the text is built from
					// the signs of the differences [1]-[0]. Index 0 is the gender axis, where
					// positive picks the female words and negative the male words. Index 1 is the
					// age axis, where positive picks middle-aged and negative picks young. When
					// both differences are zero, s stays empty.
					if (list2_[0] != list2_[1]) {
						s = LT("雑誌の対象読者が変化しました");
					} else {
						int genderShift = qlist1_[1][0] - qlist1_[0][0];
						int ageShift = qlist1_[1][1] - qlist1_[0][1];
						if (genderShift == 0) {
							if (ageShift > 0) {
								s += LT("中年");
							} else if (ageShift < 0) {
								s += LT("若者");
							}
						} else if (genderShift > 0) {
							if (ageShift > 0) {
								s += LT("中年女性");
							} else if (ageShift < 0) {
								s += LT("若い女性");
							} else if (ageShift == 0) {
								s += LT("女性");
							}
						} else if (genderShift < 0) {
							if (ageShift > 0) {
								s += LT("中年男性");
							} else if (ageShift < 0) {
								s += LT("若い男性");
							} else if (ageShift == 0) {
								s += LT("男性");
							}
						}
						s = LT("", s);
					}
					g.DrawString2(s, AppData.MAIN_WIDTH/2, cy, 2);
				}
				// Calling Frame() on the push sprite advances its animation as part of drawing, so
				// it only animates while switch1_ keeps the prompt visible.
				if (switch1_) {
					apdat_.resCom_.DrawSeb(g,
						window[WNDRET_BOX_RIGHT]-5, window[WNDRET_BOTTOM]-3,
						AppData.RESCOM_PUSH);
					apdat_.resCom_.seb[AppData.RESCOM_PUSH].Frame();
				}
				GameView.AddTouch(2);
			} else if (type_ == TYPE_CHALLENGE || type_ == TYPE_USE_TECHNOROGY) {
				// Challenge and technology-use branch. Modes 2 and 3 play the attempt and show its
				// result. The other modes show the cost and either the status list (mode 0) or the
				// amount to spend (mode 1).
				int[] window = DrawWindow(g, 218, 156,
					LT("<0>さん", chara_.name_), 8, 26, 21);
				int cx = window[WNDRET_BOX_LEFT]+10;
				int cy = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
				string name = string.Empty;
				if (type_ == TYPE_CHALLENGE) {
					name = LT("<0>アップに挑戦", game.Magazine.PARAMNAMES[value1_]);
				}
				if (type_ == TYPE_USE_TECHNOROGY) {
					name = LT("<0>使用中", item_.name_);
				}
				
				int nameWidth = g.GetFont(null).StringWidth(name);
				g.SetColor(60, 100, 200);
				g.DrawString(name,AppData.MAIN_WIDTH/2, cy, 2);
				// The parameter icon is placed left of the centred heading: screen centre minus
				// half the text width minus 5 pixels. It is skipped when value1_ is -1.
				if (value1_ != -1) {
					apdat_.resCom_.DrawSebAnchor(g,
						AppData.MAIN_WIDTH/2-nameWidth/2-5, cy-3,
						AppData.RESCOM_ICON, game.Magazine.PARAMICONS[value1_], 4);
				}
				cy = window[WNDRET_BOX_TOP]+15;
				int headerY = cy;
				if (mode_ == 2 || mode_ == 3) {
					game.Human human = apdat_.SearchHuman(chara_.id_);
					data.ChipModel bigHammerModel = ((game.Building)apdat_.map_.modelTypeTable_[8].FirstElement()).model_;
					data.ChipModel desk3dModel = ((game.Building)apdat_.map_.modelTypeTable_[7].FirstElement()).model_;
					for (int i = 0; i < apdat_.map_.modelTypeTable_[7].Size(); i++) {
						game.Building build = (game.Building)apdat_.map_.modelTypeTable_[7].ElementAt(i);
						if (build.GetRotateDirect() == 2) {
							desk3dModel = build.model_;
							break;
						}
					}
					for (int i = 0; i < apdat_.map_.modelTypeTable_[8].Size(); i++) {
						game.Building build = (game.Building)apdat_.map_.modelTypeTable_[8].ElementAt(i);
						if (build.GetRotateDirect() == 2) {
							bigHammerModel = build.model_;
							break;
						}
					}
					// Up to frame 60 of mode 2 the gauge fills and the working pose flickers.
					// Frame 80 is the reference point for the failure effect and for the success
					// bubble, which starts at frame 90.
					int arrowShowFrame = 60;
					int challengeFrame = 80;
					cy = window[WNDRET_BOX_TOP]+12;
					int cw = 72;
					int ch = 62;
					int deskX = window[WNDRET_BOX_LEFT]+10;
					int deskBaseY = window[WNDRET_BOX_BOTTOM]-30+10-ch;
					int charaFrame = 0;
					int charaX = 0;
					int charaWrapY = 0;
					// The base pose frame is 1 when value1_ is 3 and 6 otherwise. Before frame 60
					// of mode 2, frame_%4 < 2 adds one to it, so the pose alternates every two
					// frames.
					int charaId = value1_ == 3 ? 1 : 6;
					charaFrame = charaId;
					if (mode_ == 2 && frame_ < arrowShowFrame && frame_%4 < 2) {
						charaFrame++;
					}
					charaX = deskX+cw/2+5;
					charaWrapY = deskBaseY+ch-2-5;
					int imgx = charaX-8;
					int imgy = charaWrapY-4;
					int charaOn = 2;
					// Sprite 25 of resGame_ plays at half speed behind the character, and only
					// during the first 60 frames of mode 2.
					if (mode_ == 2 && frame_ < arrowShowFrame) {
						apdat_.resGame_.DrawSeb(g, charaX, charaWrapY, 25,
							(frame_/2)%apdat_.resGame_.seb[25].GetMaxFrame());
					}
					apdat_.resChip_[0].DrawSeb(g,
						imgx, imgy,
						bigHammerModel.seb_, 2);
					apdat_.DrawHuman(g, charaX,
						charaWrapY-bigHammerModel.GetOnHeight(charaOn),
						13, 6, chara_.id_);
					int fuki_ey = charaWrapY-35;
					// Bubble 4 shows for the first 40 frames of mode 2. A successful challenge
					// adds bubble 0 from frame 90 on. Mode 3 shows bubble 5 after a failure and
					// bubble 6 otherwise.
					if (mode_ == 2) {
						if (frame_ < 40) {
							apdat_.DrawFukidashi(g, charaX, fuki_ey, 4, frame_);
						}
						if (type_ == TYPE_CHALLENGE && challangeResult_[0] == 1 && frame_ >= challengeFrame+10) {
							apdat_.DrawFukidashi(g, charaX, fuki_ey, 0, frame_);
						}
					} else if (challangeResult_[0] == 0) {
						apdat_.DrawFukidashi(g, charaX, charaWrapY-35, 5, frame_);
					} else {
						apdat_.DrawFukidashi(g, charaX, charaWrapY-35, 6, frame_);
					}
					imgy += 16;
					apdat_.resChip_[0].DrawSeb(g,
						imgx, imgy,
						desk3dModel.seb_, charaOn);
					int[] desktool_pos = desk3dModel.GetDeskToolPosition(charaOn);
					// challangeResult_[0] is -1 while pending, 0 on failure and 1 on success, as
					// the branches below and the result texts show. The desk tool is left out on
					// failure: paper for value1_ 3, otherwise PC frame 1, with PC frame 3 laid
					// over the character later.
					if (challangeResult_[0] != 0) {
						if (value1_ == 3) {
					apdat_.resGame_.DrawSeb(g,
						imgx+desktool_pos[0], imgy+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn),
						AppData.RESGAME_PAPER, charaOn);
						}else{
					apdat_.resGame_.DrawSeb(g,
						imgx+desktool_pos[0], imgy+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn),
						AppData.RESGAME_PC, charaOn, 1);
						}
					}
					if (challangeResult_[0] == -1) {
						apdat_.DrawHuman(g, charaX,
							charaWrapY-bigHammerModel.GetOnHeight(charaOn),
							12, charaFrame, chara_.id_);
					} else if (challangeResult_[0] == 0) {
						if (mode_ == 2) {
							apdat_.DrawHuman(g, charaX,
								charaWrapY-bigHammerModel.GetOnHeight(charaOn),
								12, 4, chara_.id_, 640);
						}else{
							apdat_.DrawHuman(g, charaX,
								charaWrapY-bigHammerModel.GetOnHeight(charaOn),
								12, 0, chara_.id_, 544);
						}
					} else if (challangeResult_[0] == 1) {
						if (mode_ == 2) {
							// On a mode 2 success, the pose switches between the base frame and
							// frame 5 every 10 counts of challangeResult_[1]. Technology use keeps
							// the base frame.
							if (challangeResult_[1]%20 < 10) {
								charaFrame = charaId;
							} else {
								charaFrame = 5;
							}
							if (type_ == TYPE_USE_TECHNOROGY) {
								charaFrame = charaId;
							}
							apdat_.DrawHuman(g, charaX,
								charaWrapY-bigHammerModel.GetOnHeight(charaOn),
								12, charaFrame, chara_.id_, 576);
						}else{
							apdat_.DrawHuman(g, charaX,
								charaWrapY-bigHammerModel.GetOnHeight(charaOn),
								12, charaId, chara_.id_, 320);
						}
					}
					if (challangeResult_[0] != 0) {
						if (value1_ != 3) {
					apdat_.resGame_.DrawSeb(g,
						imgx+desktool_pos[0], imgy+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn),
						AppData.RESGAME_PC, charaOn, 3);
						}
					}
					
					// On a mode 2 failure, effect sprite 14 plays with frame frame_-80, and it is
					// drawn only while that value is below the sprite's frame count.
					if (mode_ == 2 && challangeResult_[0] == 0) {
						charaFrame = frame_-challengeFrame;
						if (charaFrame < apdat_.resExplore_.seb[14].GetMaxFrame()) {
							apdat_.resExplore_.DrawSeb(g,
								imgx+desktool_pos[0]+10, imgy+desktool_pos[1]-desk3dModel.GetOnHeight(charaOn)-20,
								14, charaFrame);
						}
					}
					GameView.AddTouch(3, 20);
					// The gauge shows frame_ out of 60. Beneath it, failure text appears in red;
					// success text appears in blue and uses a different word for technology use.
					if (mode_ == 2) {
						apdat_.DrawGauge(g,
							window[WNDRET_BOX_RIGHT]-100, window[WNDRET_BOX_TOP]+30,
							80, frame_, arrowShowFrame, 0);
						int tx = window[WNDRET_BOX_RIGHT]-100+40;
						int ty = window[WNDRET_BOX_TOP]+30+18;
						if (type_ == TYPE_CHALLENGE) {
							if (challangeResult_[0] == 0) {
								g.SetColor(255, 0, 0);
								g.DrawString(LT("失敗…"), tx, ty, 2);
							} else if (challangeResult_[0] == 1) {
								g.SetColor(0, 0, 255);
								g.DrawString(LT("成功!!"), tx, ty, 2);
							}
						} else {
							if (challangeResult_[0] == 0) {
								g.SetColor(255, 0, 0);
								g.DrawString(LT("失敗…"), tx, ty, 2);
							} else if (challangeResult_[0] == 1) {
								g.SetColor(0, 0, 255);
								g.DrawString(LT("完了!!"), tx, ty, 2);
							}
						}
					} else if (mode_ == 3) {
						// In mode 3, icon 3 replaces value1_ after a failure and also selects the
						// NUM14 digit set instead of NUM13. The main icon bobs through Easing2
						// driven by list1_[1], and the value shown is list1_[0].
						int icon = value1_;
						if (challangeResult_[0] == 0) {
							icon = 3;
						}
						int stx = window[WNDRET_BOX_RIGHT]-100+40;
						int sty = window[WNDRET_BOX_BOTTOM]-50;
						apdat_.resCom_.DrawSebAnchor(g,
							stx, sty+main.Util.Easing2(0, 2, 5, list1_[1], 80),
							AppData.RESCOM_ICON, game.Magazine.PARAMICONS[icon], 2);
						apdat_.DrawArticleNum(g,
							icon == 3 ? AppData.RESCOM_NUM14 : AppData.RESCOM_NUM13,
							list1_[0],
							stx, sty+23, 2);
						g.SetClip(0, window[WNDRET_BOX_TOP]+1,
							240, 240);
						// Each ary1_ element is an int[] whose [0] is a vertical offset for an
						// extra copy of the icon. They are clipped to the area below the box top.
						for (int i = 0; i < ary1_.Size(); i++) {
							int[] article = (int[])ary1_.ElementAt(i);
							apdat_.resCom_.DrawSebAnchor(g,
								stx, sty+article[0],
								AppData.RESCOM_ICON, game.Magazine.PARAMICONS[icon], 2);
						}
						g.ClearClip();
					}
					cx = window[WNDRET_BOX_LEFT]+5;
					cy = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
					if (mode_ == 2) {
						if (type_ == TYPE_CHALLENGE && challangeResult_[0] == -1) {
							g.SetColor(60, 100, 200);
							g.DrawString(LT("挑戦中…"), AppData.MAIN_WIDTH/2, cy, 2);
						}
					} else if (mode_ == 3) {
						// Once switch1_ is set, the result line is drawn with the count in
						// challangeResult_[3]. On success, the parameter name and the count are
						// passed as one argument joined by a tab.
						if (switch1_) {
							if (challangeResult_[0] == 0) {
								g.SetColor(255, 0, 0);
								g.DrawString(LT("誤植が <0>増えました…",
									challangeResult_[3]), AppData.MAIN_WIDTH/2, cy, 2);
							} else {
								
								g.SetColor(0, 0, 255);
								g.DrawString(LT("<0>が <1>ｱｯﾌﾟしました!!",
									game.Magazine.PARAMNAMES[value1_]+"\t"+challangeResult_[3]),
									AppData.MAIN_WIDTH/2, cy, 2);
							}
							GameView.AddTouch(2);
						}
					}
				} else {
					int rx = window[WNDRET_BOX_RIGHT]-100;
					int charaHeight = 18;
					g.SetColor(60, 100, 200);
					g.DrawString(LF("11,-5,"),LT("費用"), window[WNDRET_BOX_LEFT]+10, headerY);
					g.SetColor(30, 30, 30);
					// The cost turns red when CheckMoney(value2_) fails. The same check is used
					// for the shop price and the research costs below.
					if (!apdat_.CheckMoney(value2_)) {
						g.SetColor(255, 0, 0);
					}
					g.DrawString(LF("11,-5,"),YEN(value2_),
						rx-10, headerY, 4);
					int charaX = window[WNDRET_BOX_LEFT]+5+(rx-(window[WNDRET_BOX_LEFT]+10))/2-10;
					int charaWrapY = window[WNDRET_BOX_BOTTOM]-20;
					charaX += 10;
					apdat_.DrawHuman(g, charaX, charaWrapY,
						4, apdat_.GetBodyFrame(4, loopCounter_),
						chara_.id_);
					if (mode_ == 0) {
						headerY = cy;
						int i = 0;
						// Mode 0 lists every MAIN_STATUS entry in the right column, 18 pixels
						// apart, with its icon, name and right-aligned value.
						while (i < data.Character.MAIN_STATUS.Length) {
							int status = data.Character.MAIN_STATUS[i];
							int icon = data.Character.GetStatusIcon(status);
							if (icon != -1) {
								apdat_.resCom_.DrawSeb(g, rx+5, headerY-2, AppData.RESCOM_ICON, icon);
							}
							g.SetColor(60, 100, 200);
							g.DrawString(LF("10,,+1"), data.Character.STATUSNAME[status],
								rx+5+20, headerY);
							apdat_.DrawNumImage(g, 34,
								chara_.GetStatus(status), window[WNDRET_BOX_RIGHT]-10, headerY+1,
								0, 4);
							i++;
							headerY += charaHeight;
						}
					} else if (mode_ == 1) {
						headerY = cy;
						rx += 10;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-22,+1"),LT("使う<0>", "知識ﾃﾞｰﾀ"), rx+5, headerY);
						headerY += charaHeight+10;
						// The minus and plus arrows move outward by one pixel every 10 ticks. They
						// are registered as touch codes 16 and 18 with wide margins, so they are
						// easy to hit.
						GameView.AddTouch(g, 23,
							window[WNDRET_BOX_RIGHT]-93-loopCounter_/10%2,
							headerY+4, apdat_.resCom_.seb[0], 3, 16, TouchOption.Create().Margin(30, 30, 25, 25)); // -
						GameView.AddTouch(g, 23,
							window[WNDRET_BOX_RIGHT]-10+loopCounter_/10%2,
							headerY+4, apdat_.resCom_.seb[0], 1, 18, TouchOption.Create().Margin(30, 30, 25, 25)); // +
						g.SetColor(247, 221, 177);
						g.DrawRect2(rx+10, headerY-6, 60, 23);
						apdat_.resCom_.DrawSeb(g, rx+13, headerY-4, AppData.RESCOM_DATA, 0);
						DrawInputValue(g,
							window[WNDRET_BOX_RIGHT]-25, headerY,
							value3_, true, true, 3);
						headerY = cy+charaHeight*3;
						// GetChallengeRatio(value3_) supplies the success percentage in [0] and a
						// colour hint in [2]: -1 draws red, 1 draws blue, and anything else draws
						// dark grey.
						int[] ratio = GetChallengeRatio(value3_);
						g.SetColor(60, 100, 200);
						g.DrawString(LF("11,-18,+1"), LT("成功率"), rx, headerY);
						g.SetColor(30, 30, 30);
						if (ratio[2] == -1) {
							g.SetColor(255, 0, 0);
						} else if (ratio[2] == 1) {
							g.SetColor(0, 0, 255);
						}
						g.DrawString(LF("11,+3,"), ratio[0]+"%",
							window[WNDRET_BOX_RIGHT]-10, headerY, 4);
					}
					cx = window[WNDRET_BOX_LEFT]+5;
					cy = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
					// The two confirm buttons report 0x20000 and 0x20001. select_ decides which
					// one is highlighted.
					if (mode_ == 0) {
						g.SetColor(0, 0, 0);
						int[] touchSize = DrawCommand(g, LT("はい"), 80, cy, 2,
							select_ == 0, 5, select_ == 0);
						GameView.AddTouch(g, 10, touchSize[0], touchSize[1], touchSize[2], touchSize[3],
							0x20000, TouchOption.Create().Margin(20, 20, 20, 20));

						g.SetColor(0, 0, 0);
						touchSize = DrawCommand(g, LT("いいえ"), 160, cy, 2,
							select_ == 1, 5, select_ == 1);
						GameView.AddTouch(g, 10, touchSize[0], touchSize[1], touchSize[2], touchSize[3],
							0x20001, TouchOption.Create().Margin(20, 20, 20, 20));
					} else if (mode_ == 1) {
						g.SetColor(30, 30, 30);
						int[] touchSize = DrawCommand(g, LT("挑戦スタート"), AppData.MAIN_WIDTH/2, cy, 2,
							true, 5, true);
						GameView.AddTouch(g, 2, touchSize[0], touchSize[1], touchSize[2], touchSize[3]);
					}
				}
				if (switch1_) {
					apdat_.resCom_.DrawSeb(g,
						window[WNDRET_BOX_RIGHT]-5, window[WNDRET_BOTTOM]-3,
						AppData.RESCOM_PUSH);
					apdat_.resCom_.seb[AppData.RESCOM_PUSH].Frame();
				}
			} else if (type_ == TYPE_SHOP || type_ == TYPE_USE_ITEM_SELECT) {
				// Shop and item-use branch. It shows one item per page: page_ indexes list1_,
				// which in turn indexes itemData_. DrawWindow receives page_ and the list length
				// for its paging display.
				int[] window = DrawWindow(g, 198, 132, LT("アイテム一覧"), 8, 24, 21,
					MyFormBase.WNDFLAG_BOX, page_, list1_.Length);
				int mx = window[WNDRET_BOX_LEFT]+10;
				int my = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
				data.ItemData item = apdat_.itemData_[list1_[page_]];
				my = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
				g.SetColor(30, 30, 30);
				g.DrawString(item.name_, AppData.MAIN_WIDTH/2, my, 2);
				my = window[WNDRET_BOX_TOP]+8;
				int itemX = window[WNDRET_BOX_LEFT]+7;
				int itemY = window[WNDRET_BOX_TOP]+7;
				int iw = 46;
				apdat_.resCom_.DrawSeb(g,
					itemX, itemY,
					AppData.RESCOM_ITEM, item.image_);
				if (item.new_) {
					apdat_.resCom_.DrawSeb(g,
						itemX-6, itemY-2,
						AppData.RESCOM_NEW);
					// Drawing an item that has new_ set records newFlag_[item.id_] = true, so
					// opening a page changes that state.
					newFlag_[item.id_] = true;
				}
				int tx = itemX+iw+10;
				TextLayout.Draw(LF("11,,"), g, item.explain_,
					tx, itemY+8, window[WNDRET_BOX_RIGHT]-8-tx, 28,
					Graphics.GetColorOfRGB(60, 100, 200), 4, 34);
				int mess_bottom = window[WNDRET_BOX_BOTTOM]-17;
				if (type_ == TYPE_SHOP) {
					g.SetColor(60, 100, 200);
					g.DrawString(LF("11,-2,"), LT("所有"), itemX-1, mess_bottom);
					g.SetColor(30, 30, 30);
					// Stock shows a fixed word when it is 0 and a formatted count otherwise. The
					// price turns red when it cannot be afforded.
					g.DrawString(LF("11,+5,"),
						item.GetStock() == 0?LT("なし"):LT("<0>個", item.GetStock()),
						itemX+iw+2, mess_bottom, 4);
					g.SetColor(30, 30, 30);
					g.DrawString(LF("11,,"), LT("代金"), tx+10, mess_bottom);
					int itemPrice = item.GetPrice();
					g.SetColor(30, 30, 30);
					if (!apdat_.CheckMoney(itemPrice)) {
						g.SetColor(255, 0, 0);
					}
					g.DrawString(LF("11,,"),
						YEN(itemPrice, "万円"),
						window[WNDRET_BOX_RIGHT]-8-10, mess_bottom, 4);
					my = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
					g.SetColor(0, 0, 0);
					int[] touchSize = DrawCommand(g, LT("購入"), AppData.MAIN_WIDTH/2, my, 2,
						true, 10, true);
					GameView.AddTouch(g, 2, touchSize[0], touchSize[1], touchSize[2], touchSize[3]);
				} else {
					g.SetColor(60, 100, 200);
					g.DrawString(LF("11,-2,"), LT("所有"), itemX-1, mess_bottom);
					g.SetColor(30, 30, 30);
					// For items that CheckUseInfinity reports, a fixed word replaces the stock
					// count.
					g.DrawString(LF("11,-1,"),
						item.CheckUseInfinity()?LT("済み"):LT("<0>個", item.GetStock()),
						itemX+iw+2, mess_bottom, 4);
					// Item 9 shows a fixed notice. Items with points_ of 0 or less show a notice
					// about using up stock. Any other item shows its knowledge-point cost, in
					// digit set 32 when it is within the saved points and 33 when it is not.
					if (item.itemId_ == 9) {
						g.SetColor(255, 63, 171);
						g.DrawString(LF("11,,"), LT("ずっと使えます"),
							tx+(window[WNDRET_BOX_RIGHT]-8-tx)/2, mess_bottom, 2);
					} else if (item.points_ <= 0) {
						g.SetColor(255, 63, 171);
						g.DrawString(LF("11,,"), LT("使うと数が減ります"),
							tx+(window[WNDRET_BOX_RIGHT]-8-tx)/2, mess_bottom, 2);
					} else {
						apdat_.resCom_.DrawSeb(g,
							tx-(!Jp()?3:0), mess_bottom-4,
							AppData.RESCOM_DATA);
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,-7,+1"), LT("使う知識"),
							tx+25, mess_bottom);
						apdat_.DrawNumImage(g,
							item.points_ <= apdat_.save_.ints[AppData.SAVEI_POINT]?32:33,
							item.points_, window[WNDRET_BOX_RIGHT]-8, mess_bottom,
							0, 4);
					}
					my = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
					// Item 11 offers its button only while apdat_.town_ returns an exchange city.
					// Otherwise a hint is drawn and no touch region is added.
					if (item.itemId_ == 11) {
						data.CityData city = apdat_.town_.GetExchangeCity();
						if (city != null) {
							g.SetColor(0, 0, 0);
							int[] touchSize = DrawCommand(g, LT("<0>民を招待", city.name_), AppData.MAIN_WIDTH/2, my, 2,
								true, 10, true);
							GameView.AddTouch(g, 2, touchSize[0], touchSize[1], touchSize[2], touchSize[3]);
						}else{
							g.SetColor(60, 100, 200);
							g.DrawString(LT("隣町と交流中に使用可能"), AppData.MAIN_WIDTH/2, my, 2);
						}
					} else {
						g.SetColor(60, 100, 200);
						int[] touchSize = DrawCommand(g, LT("使う"), AppData.MAIN_WIDTH/2, my, 2,
							true, 10, true);
						GameView.AddTouch(g, 2, touchSize[0], touchSize[1], touchSize[2], touchSize[3]);
					}
				}
			} else if (type_ == TYPE_RESEARCH) {
				// Research branch. It shows a scrolling list of five rows, then details of the
				// selected entry, then the number of free research slots.
				int[] window = DrawWindow(g, 218, 186, LT("研究室"), 8, 24, 21);
				int mx = window[WNDRET_BOX_LEFT]+10;
				int my = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
				DrawScroll(g, window, list1_.Length, 5, 0, 131072);
				my = GetBoxHeaderY(window[WNDRET_BOX_TOP]);
				g.SetColor(60, 100, 200);
				g.DrawString(LT("全"), window[WNDRET_BOX_LEFT]+10, my);
				g.DrawString(LT("<0>種", list1_.Length), window[WNDRET_BOX_LEFT]+10+42, my, 4);
				g.SetColor(60, 100, 200);
				g.DrawString(LT("費用"), window[WNDRET_BOX_RIGHT]-10, my, 4);
				my = window[WNDRET_BOX_TOP]+9;
				int i;
				// Rows run from scrollValue_ for at most five entries and stop at the end of
				// list1_. Each row is 19 pixels tall.
				for (i = scrollValue_; i < scrollValue_+5; i++) {
					if (i >= list1_.Length) {
						break;
					}
					data.ItemData item = apdat_.itemData_[list1_[i]];
					if (select_ == i) {
						g.SetColor(AppData.COLOR_SELECT_BG);
						g.FillRect(mx+20-1, my-1, window[WNDRET_BOX_RIGHT]-10-(mx+20)+1, 14);
					}
					apdat_.DrawItemIcon(g, mx, my-2, item);
					g.SetColor(30, 30, 30);
					g.DrawString(LF("10,,+1"), item.name_, mx+20, my);
					if (item.state_ == 2) {
						// An entry in state 2 shows its progress. For example, researchTime_ 30 of
						// researchTimeMax_ 120 gives 25%, and a bar is drawn below the row.
						int percents = item.researchTime_*100/item.researchTimeMax_;
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,,+1"), percents+"%", window[WNDRET_BOX_RIGHT]-10, my, 4);
						int x = mx-1;
						int width = window[WNDRET_BOX_RIGHT]-10-x+2;
						apdat_.DrawResearchBar(g, x, my+13, width, 3, item);
					}else if (item.GetLabCostType() == 0) {
						int itemPrice = item.GetLabCost();
						g.SetColor(30, 30, 30);
						if (!apdat_.CheckMoney(itemPrice)) {
							g.SetColor(255, 0, 0);
						}
						g.DrawString(LF("10,,+1"),
							YEN(itemPrice), window[WNDRET_BOX_RIGHT]-10, my, 4);
					} else {
						int itemPrice = item.GetLabCost();
						apdat_.resCom_.DrawSebAnchor(g,
							window[WNDRET_BOX_RIGHT]-50, my-4,
							AppData.RESCOM_DATA, 0, 4);
						int fc = 32;
						if (itemPrice > apdat_.save_.ints[AppData.SAVEI_POINT]) {
							fc = 33;
						}
						apdat_.DrawNumImage(g, fc,
							itemPrice, window[WNDRET_BOX_RIGHT]-10, my,
							0, 4);
					}
					if (item.new_) {
						apdat_.resCom_.DrawSeb(g,
							mx-6, my-2,
							AppData.RESCOM_NEW);
						// Each frame in which a new entry is visible increments list2_[item.id_],
						// so the counter grows with every redraw.
						list2_[item.id_]++;
					}
					if (select_ == i) {
						apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g,
							mx-10, my+6, apdat_.resCom_.img);
					}
					// The touch code is 0x20000 OR'd with the absolute list index i, not the row's
					// position on screen.
					GameView.AddTouch(g, 11, mx+20-2, my-2, window[WNDRET_BOX_RIGHT]-10-(mx+20-1)+3, 16,
						0x20000|i);
					my += 19;
				}
				my = window[WNDRET_BOX_BOTTOM]-16-7;
				g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
				g.DrawLine(window[WNDRET_BOX_LEFT]+2, my, window[WNDRET_BOX_RIGHT]-3, my, 1);
				my += 5;
				data.ItemData folder = null;
				if (select_ < list1_.Length) {
					folder = apdat_.itemData_[list1_[select_]];
				}
				if (folder != null) {
					// Entries with labType_ 1 split the width into cultures_.Length+1 equal
					// columns. Each culture column shows its icon and, unless the rank is -1, its
					// rank. The last column shows the tax label and rank.
					if (folder.labType_ == 1) {
						data.SpotData spot = folder.GetScriptSpot();
						g.SetColor(60, 100, 200);
						for (i = 0; i < spot.cultures_.Length+1; i++) {
							int[] pos = apdat_.GetEvenlyDivisionArea(
								window[WNDRET_BOX_LEFT]+5, window[WNDRET_BOX_RIGHT]-5, 3,
								i, spot.cultures_.Length+1);
							if (i < spot.cultures_.Length) {
								apdat_.resCom_.DrawSeb(g,
									pos[0], my-2,
									AppData.RESCOM_ICON_CULTURE, apdat_.cultureData_[i].icon_);
								if (spot.GetCultureRank(i) != -1) {
									apdat_.resCom_.DrawSebAnchor(g, pos[1], my+1,
										AppData.RESCOM_RANK,
										spot.GetCultureRank(i), 4);
								}
							} else {
								g.SetColor(60, 100, 200);
								g.DrawString(LF("11,-2,"), LT("税"), pos[0], my);
								if (spot.GetTax() != -1) {
									apdat_.resCom_.DrawSebAnchor(g, pos[1], my+1,
										AppData.RESCOM_RANK,
										spot.GetTax(), 4);
								}
							}
						}
					} else {
						TextLayout.Draw(LF("11,,"), g, folder.explain_,
							window[WNDRET_BOX_LEFT]+5, my,
							window[WNDRET_BOX_RIGHT]-5-(window[WNDRET_BOX_LEFT]+5), 12,
							Graphics.GetColorOfRGB(30, 30, 30), 4, 2);
					}
				}
				my = GetBoxFooterY(window[WNDRET_BOX_BOTTOM]);
				int[] researches = apdat_.GetResearchInfo();
				// The free slots are GetResearchMax() minus researches[1]. At zero, a fixed
				// message replaces the count.
				int remains = apdat_.GetResearchMax()-researches[1];
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				if (remains == 0) {
					g.DrawString(LF("11,,"), LT("これ以上は同時に研究出来ません"),
						AppData.MAIN_WIDTH/2, my, 2);
				} else {
					g.DrawString2(LF("11,,"), LT("", remains),
						AppData.MAIN_WIDTH/2, my, 2);
				}
			} else {
				// Types not handled above are drawn by _draw8.
				_draw8(g);
			}
		}
	} //SubForm
} //form

/*
 * Draws one frame of a sub-form, choosing what to paint from type_. The kinds are: message dialogs
 * with centred choice buttons, a main menu that lays progress bars over its research, item,
 * exploration and project rows, several plain menus, a conversation window with speaker sprites,
 * an animated event page, the settings panel, manual pages, a news page and a clear-point tally.
 * Nothing is drawn while the form waits, while it is hidden until active, or while a form other
 * than a menu sub-form covers it. Each branch registers its touch regions through
 * surface.GameView.AddTouch with the same coordinates it paints, so hit areas are rebuilt each
 * frame. Some branches also advance animation counters as they draw, and types not handled here
 * fall through to _draw1.
 */
namespace form {
	using java.lang;
	using java.util;
	using bririlin.common.cfg;
	using main;
	using bririlin.unity.ui;
	using bririlin.unity.graph;
	using bririlin.unity.util;
	using data;

	//*********************************************************
	//サブフォーム
	//*********************************************************
	public partial class SubForm : MyFormBase {
		/// <summary>
		/// Every early return below skips the rest of the method, so this form also registers no
		/// touch regions for that frame.
		/// </summary>
		private void _draw(Graphics g) {
			if (untilActiveHide_ || wait_ > 0) {
				return;
			}
			// A non-menu form that is not on top still draws when the top form is a sub-form
			// (FORMID_SUB) that is a menu or has the same type_. Every form stacked between this one and the
			// top must also be a menu sub-form, otherwise this form is hidden.
			if (!IsMenu() && apdat_.IsTopForm(this) == false) {
				// Only a top form whose id is FORMID_SUB can let a covered non-menu form show
				// through.
				FormBase f = formMan_.GetTopForm();
				if (f.GetId() != AppData.FORMID_SUB) {
					return;
				}
				// The cast relies on every FORMID_SUB form being a SubForm instance; any other
				// object would throw here.
				SubForm sf = (SubForm)f;
				if (!sf.IsMenu() && sf.type_ != type_) {
					return;
				}
				// Walks down from the second-to-last form until it meets this form. Example: with
				// forms [A, this, M1, M2] and M2 on top, M1 at index 2 is checked, then the loop
				// breaks at index 1. If this form is never met, every lower form is checked.
				for (int i = formMan_.GetFormsNum() - 2; i >= 0; i--) {
					f = formMan_.GetForm(i);
					if (f == this) {
						break;
					}
					if (f.GetId() != AppData.FORMID_SUB || ((SubForm)f).IsMenu() == false) {
						return;
					}
				}
			}

			// Menus other than type 2 draw only while active. The type 2 menu keeps drawing its
			// rows when inactive, but its progress bars need Active() as well.
			if (IsMenu() && type_ != 2 && Active() == false) {
				return;
			}
			// The default font is kept for measuring button labels below.
			Font fnt = g.GetFont(null);
			if (
				type_ == 1 ||
				type_ == 13 ||
				type_ == 18 ||
				type_ == TYPE_COMMITTEE_DIALOG
			) {
				// Types 1, 13, 18 and TYPE_COMMITTEE_DIALOG share one fixed-size message window,
				// with text_ laid out inside the box.
				apdat_.DrawWindow(g, 210, 110, 0, LT("メッセージ"));
				apdat_.DrawBox(g, 26, 90, 213, 158 -10);
				TextLayout.Draw(g, text_, 26, 88 + 17, 187, 32, Graphics.GetColorOfRGB(6, 6, 6), 6, 34);

				// Type 13 shows its buttons only once saveState_ is 2; the other message types
				// always show them.
				if (type_ != 13 || saveState_ == 2) {
					// Every button is given the width of the widest label plus 2, so all
					// highlights and touch boxes are the same size.
					int maxSw = 0;
					for (int i = 0; i < selectButtons_.Length; i++) {
						int sw = fnt.StringWidth(selectButtons_[i]);
						if (maxSw < sw) {
							maxSw = sw;
						}
					}
					maxSw += 2;
					int space = 65;
					for (int i = 0; i < selectButtons_.Length; i++) {
						// Buttons are centred around x=120 at 65-pixel spacing. With three
						// buttons, (3-1)*65/2 is 65, so sx is 55, 120 and 185. With two, integer
						// division gives 32, so sx is 88 and 153.
						int sx = 120 - (selectButtons_.Length - 1) * space / 2 + i * space;
						if (i == select_) {
							g.SetColor(AppData.COLOR_COMMAND_BG);
							// The highlight is 4 pixels wider on each side than the touch box
							// registered below (maxSw+18 against maxSw+10).
							g.FillRect(sx - maxSw / 2 - 5 - 4, 153, maxSw + 10 + 8, 16);
						}
						g.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
						if (i == select_) {
							g.SetColor(AppData.COLOR_COMMAND_TEXT);
						}
						g.DrawString(selectButtons_[i], sx, 155, 2);
						// A single button registers a whole-screen touch, so any tap confirms it.
						// With several buttons, each gets its own rectangle, tagged TOUCHKEY_SELECT |
						// index.
						if (selectButtons_.Length == 1) {
							//ok
							surface.GameView.AddTouch(2);
						}
						else {
							// The tag carries the button index in its low bits, so the handler can
							// tell which button was hit.
							surface.GameView.AddTouch(g, 2, sx - maxSw / 2 - 5, 154, maxSw + 10, 14, TOUCHKEY_SELECT | i);
						}
					}
				}
			}
			else if (type_ == 2) {
				// Each index stays -1 when no menus_ row starts with its code, and that bar is
				// then skipped.
				if (Active()) {
					int researchMenu = -1;
					int itemMenu = -1;
					int explorMenu = -1;
					int projectMenu = -1;
					// If a code appears in more than one row, the last matching row wins.
					for (int i = 0; i < menus_.Length; i++) {
						if (menus_[i][0] == 21) { itemMenu = i; }
						if (menus_[i][0] == 10) { researchMenu = i; }
						if (menus_[i][0] == 25) { explorMenu = i; }
						if (menus_[i][0] == 31) { projectMenu = i; }
					}
					// Bars start at x=85, or at 90 on screens wider than 240. The width comes from
					// 161 and the space left after mx and an 8-pixel right margin.
					int mx = 85;
					if (view_.GetGameWidth() > 240) {
						mx += 5;
					}
					int mw = AppData.ClampMax(161, view_.GetGameWidth() - mx - 8);
					// A bar's text sits at y = 8 + row index * (menuHeight_ - 1), and the bar
					// itself is drawn 4 pixels higher.
					int my = menuHeight_ - 1;

					// Recruit progress shows only while SAVEI_RECRUIT_ID is not -1. The percentage
					// is integer time*100/timemax, so 7 of 20 shows 35%.
					if (researchMenu != -1 && apdat_.save_.ints[AppData.SAVEI_RECRUIT_ID] != -1) {
						int m_v = 8 + my * researchMenu;
						RecruitData data = apdat_.recruitData_[apdat_.save_.ints[AppData.SAVEI_RECRUIT_ID]];
						apdat_.DrawSebScale(g, mx, m_v - 4, apdat_.resGame_.seb[2], 0, mw);
						g.SetColor(255, 255, 255);
						// Non-Japanese text goes through TextLayout.Draw in a 140-wide box at
						// x=90, while Japanese is drawn as one string at x=151. Every bar below
						// repeats the same split.
						if (!Language.Japanese()) {
							TextLayout.Draw(LF("10,,+1"), g, data.name_ + " " + (apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIME] * 100 / apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIMEMAX]) + "%", 90, m_v, 140, 11, Graphics.GetColorOfRGB(255, 255, 255), 0, 34);
						} else {
							g.DrawString(LF("10,,+1"), data.name_ + " " + (apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIME] * 100 / apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIMEMAX]) + "%", 151, m_v, 2);
						}
					}
					if (itemMenu != -1) {
						int m_v = 8 + my * itemMenu;
						// As used here, info[1] is a count of items and info[2] an index into
						// itemData_. The bar appears only when the count is positive.
						int[] info = apdat_.GetResearchInfo();
						int count = 0;
						if (info[1] > 0) {
							count++;
						}
						if (count > 1) {
							m_v -= (count - 1) * 20;
						}
						if (info[1] > 0) {
							apdat_.DrawSebScale(g, mx, m_v - 4, apdat_.resGame_.seb[2], 0, mw);
							g.SetColor(255, 255, 255);
							ItemData item = apdat_.itemData_[info[2]];
							// A single item shows its name and percentage. Several items use a
							// localized template filled with tab-separated name, percentage and
							// count.
							if (info[1] == 1) {
								if (!Language.Japanese()) {
									TextLayout.Draw(LF("10,,+1"), g, item.name_ + " " + (item.researchTime_ * 100 / item.researchTimeMax_) + "%", 90, m_v, 140, 11, Graphics.GetColorOfRGB(255, 255, 255), 0, 34);
								} else {
									g.DrawString(LF("10,,+1"), item.name_ + " " + (item.researchTime_ * 100 / item.researchTimeMax_) + "%", 151, m_v, 2);
								}
							}
							else {
								if (!Language.Japanese()) {
									TextLayout.Draw(LF("10,,+1"), g, LT("<0> <1>% <2>件", item.name_ + "\t" + (item.researchTime_ * 100 / item.researchTimeMax_) + "\t" + info[1]), 90, m_v, 140, 11, Graphics.GetColorOfRGB(255, 255, 255), 0, 34);
								} else {
									g.DrawString(LF("10,,+1"), LT("<0> <1>% <2>件", item.name_ + "\t" + (item.researchTime_ * 100 / item.researchTimeMax_) + "\t" + info[1]), 151, m_v, 2);
								}
							}
						}
					}
					// The exploration bar needs a nonzero exploreMode_. Its percentage is
					// explorePos_ over the length of the current exploreStage_ in exploreArea_.
					if (explorMenu != -1 && apdat_.exploreMode_ != 0) {
						int m_v = 8 + my * explorMenu;
						AreaData data = apdat_.areaData_[apdat_.exploreArea_];
						apdat_.DrawSebScale(g, mx, m_v - 4, apdat_.resGame_.seb[2], 0, mw);
						g.SetColor(255, 255, 255);
						if (!Language.Japanese()) {
							TextLayout.Draw(LF("10,,+1"), g, data.name_ + " " + (apdat_.explorePos_ * 100 / data.GetExploreLength(apdat_.exploreStage_)) + "%", 90, m_v, 140, 11, Graphics.GetColorOfRGB(255, 255, 255), 0, 34);
						} else {
							g.DrawString(LF("10,,+1"), data.name_ + " " + (apdat_.explorePos_ * 100 / data.GetExploreLength(apdat_.exploreStage_)) + "%", 151, m_v, 2);
						}
					}
					if (projectMenu != -1) {
						int m_v = 8 + my * projectMenu;
						int pn = 0;
						long cp = -1;
						ProjectData pd = null;
						// Among projects with state_ 2, keeps the one with the highest integer
						// percentage and counts all of them in pn. Because cp starts at -1, the
						// first such project is always taken, and the strict comparison keeps the
						// earlier project on ties. Example: projects at 40% and 70% give pd the
						// 70% one and pn 2.
						for (int i = 0; i < apdat_.projectData_.Length; i++) {
							ProjectData p1 = apdat_.projectData_[i];
							if (p1.state_ != 2) {
								continue;
							}
							long tm = p1.time_ * 100 / p1.timeMax_;
							if (tm > cp) {
								pd = p1;
								cp = tm;
							}
							pn++;
						}
						if (pn > 0) {
							apdat_.DrawSebScale(g, mx, m_v - 4, apdat_.resGame_.seb[2], 0, mw);
							g.SetColor(255, 255, 255);
							if (pn == 1) {
								if (!Language.Japanese()) {
									TextLayout.Draw(LF("10,,+1"), g, pd.name_ + " " + cp + "%", 90, m_v, 140, 11, Graphics.GetColorOfRGB(255, 255, 255), 0, 34);
								} else {
									g.DrawString(LF("10,,+1"), pd.name_ + " " + cp + "%", 151, m_v, 2);
								}
							}
							else {
								if (!Language.Japanese()) {
									TextLayout.Draw(LF("10,,+1"), g, LT("<0> <1>% <2>件", pd.name_ + "\t" + cp + "\t" + pn), 90, m_v, 140, 11, Graphics.GetColorOfRGB(255, 255, 255), 0, 34);
								} else {
									g.DrawString(LF("10,,+1"), LT("<0> <1>% <2>件", pd.name_ + "\t" + cp + "\t" + pn), 151, m_v, 2);
								}
							}
						}
					}
				}
				// The menu rows are drawn whether or not the form is active. The last argument is
				// true only in mode_ 0.
				DrawMenu(g, 0, mode_ == 0);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
				Image img;
				// Both button images are 215-pixel sources drawn at 0.2 scale, which is 43 pixels,
				// so their 43x43 touch boxes match the drawn size. They are stacked at y=50 and
				// y=100, 50 pixels in from the right edge.
				int sx = view_.GetGameWidth() - 50;
				img = apdat_.resCom_.img[114];
				if (GameDefines.isshowbutton) {
					g.DrawScaledImage(img, sx, 50, 215 * 0.2f, 215 * 0.2f, 0, 0, 215, 215);
					surface.GameView.AddTouch(g, 4, sx, 50, 43, 43, 0x130000);
				}
				img = apdat_.resCom_.img[113];
				if (GameDefines.isshowbutton) {
					g.DrawScaledImage(img, sx, 100, 215 * 0.2f, 215 * 0.2f, 0, 0, 215, 215);
					surface.GameView.AddTouch(g, 4, sx, 100, 43, 43, 0x110000);
				}
			}
			else if (type_ == 3) {
				// Types 3 to 9 are handled the same way here: menu drawn with argument 1 and the
				// same screen touch.
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 4) {
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 6) {
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 5) {
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 7) {
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 8) {
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 9) {
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == TYPE_EMPLOY_MENU) {
				// The employ menu differs from the plain menus only in passing 2 to DrawMenu.
				DrawMenu(g, 2);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 0) {
				// c stays null when humanCharaIndex_ is -1. Talk types 0 and 1 read c's fields, so
				// they need a speaker index.
				Character c = null;
				if (humanCharaIndex_ != -1) {
					c = apdat_.characters_[humanCharaIndex_];
				}
				apdat_.DrawWindow(g, 204, 132, 0, LT("会話ウィンドウ"));
				apdat_.DrawBox(g, 26, 81, 213, 158);
				int w = 0;
				int[] chrs = null;
				// chrs collects the character ids drawn side by side as the speaking group. Talk
				// types 0, 6, 7 and 8 leave it null.
				if (talkType_ == 1)
					chrs = apdat_.GetChargers(c.charge_);
				else if (talkType_ == 3)
					chrs = apdat_.GetChargers(0);
				else if (talkType_ == 4)
					chrs = apdat_.GetChargers(1);
				else if (talkType_ == 2) {
					// Empty expedition slots (-1) are skipped.
					Vector v = new Vector();
					// The group is built from the first field of each non-empty slot, in slot
					// order.
					for (int i = 0; i < apdat_.exploreMembers_.Length; i++) {
						if (apdat_.exploreMembers_[i][0] != -1) {
							v.AddElement(new JInteger(apdat_.exploreMembers_[i][0]));
						}
					}
					chrs = main.Util.IntegerVectorToIntAry(v);
				}
				else if (talkType_ == 9) {
					Vector v = new Vector();
					// This array only supplies the loop bound and is replaced at the end. Members
					// whose second field is 1 are preferred, and if none qualify, every non-empty
					// slot is used.
					chrs = new int[apdat_.exploreMembers_.Length];
					for (int i = 0; i < chrs.Length; i++) {
						if (apdat_.exploreMembers_[i][0] != -1 && apdat_.exploreMembers_[i][1] == 1) {
							v.AddElement(new JInteger(apdat_.exploreMembers_[i][0]));
						}
					}
					if (v.Size() == 0) {
						for (int i = 0; i < chrs.Length; i++) {
							if (apdat_.exploreMembers_[i][0] != -1) {
								v.AddElement(new JInteger(apdat_.exploreMembers_[i][0]));
							}
						}
					}
					chrs = main.Util.IntegerVectorToIntAry(v);
				}
				else if (talkType_ == 5) {
					// Group 0 chargers come first, followed by group 1.
					int[] es = apdat_.GetChargers(0);
					int[] ms = apdat_.GetChargers(1);
					chrs = new int[es.Length + ms.Length];
					JSystem.Arraycopy(es, 0, chrs, 0, es.Length);
					JSystem.Arraycopy(ms, 0, chrs, es.Length, ms.Length);
				}
				if (chrs != null && chrs.Length > 0) {
					// The group moves 15 pixels left per extra member, and the speech tail moves
					// with it. Example: 4 members give w = -45, so the tail is drawn at x=117.
					w = (chrs.Length - 1) * -15;
				}
				apdat_.resCom_.seb[AppData.RESCOM_FUKITAIL].Draw(g, 122 + 40 + w, 158, apdat_.resCom_.img);

				textLay_.Draw(g, 36, 88 + 2);
				// The push marker appears only once the text has fully shown and mode_ is 0.
				if (textLay_.IsEnd() && mode_ == 0) {
					apdat_.resCom_.seb[AppData.RESCOM_PUSH].Draw(g, 201, 151, apdat_.resCom_.img);
				}
				// The title falls back to the speaker's name. Talk type 5 with 7 or more members
				// gets no title, and talk types 6 to 8 shift the plate a further 60 pixels left
				// through w.
				string title = string.Empty;
				if (talkType_ == 2 || talkType_ == 9) {
					title = LT("<0> 探検隊", apdat_.areaData_[apdat_.exploreArea_].name_);
				}
				else if (talkType_ == 3 || (talkType_ == 1 && c.charge_ == 0)) {
					title = LT("特集班");
				}
				else if (talkType_ == 4 || (talkType_ == 1 && c.charge_ == 1)) {
					title = LT("広告班");
				}
				else if (talkType_ == 5 && chrs.Length < 7) {
					title = LT("編集部員一同 ");
				}
				else if (talkType_ == 5 && chrs.Length > 6) {
					title = string.Empty;
				}
				else if (talkType_ == 6 || talkType_ == 7 || talkType_ == 8) {
					title = LT("ｸﾏｯｸｽ工務店");
					w -= 60;
				}
				else if (c != null) {
					title = c.name_;
				}
				// The plate x is 104 + w/2, kept at least 30, then pushed right so the title's
				// left edge is at x=18 or beyond. Example: w=-45 gives 82, and a 140-wide title
				// would start at 12, so noW becomes 88.
				int noW = 104 + w / 2;
				if (noW < 30) {
					noW = 30;
				}
				int tw = g.GetFont(null).StringWidth(title);
				if (noW - tw / 2 < 18) {
					noW = 18 + tw / 2;
				}
				g.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
				// Exploration titles use an LF spec that differs for area 3 from the other areas.
				if (talkType_ == 2 || talkType_ == 9) {
					if (apdat_.exploreArea_ == 3) {
						g.DrawString(LF("10,-10,+1"), title, noW, 166, 2);
					}
					else {
						g.DrawString(LF("10,-6,+1"), title, noW, 166, 2);
					}
				}
				else {
					g.DrawString(title, noW, 166, 2);
				}
				int no = 4;
				// Poses come from loopCounter_, and state / 11 % 2 alternates between 0 and 1
				// every 11 ticks.
				int state = loopCounter_;
				if (talkType_ == 0) {
					// A talk_ of -1 draws the character's human sprite by id; otherwise the
					// resident sprite chosen by talk_ is drawn.
					if (c.talk_ == -1) {
						apdat_.DrawHuman(g, 122 + 64, 179, no, state / 11 % 2, c.id_);
					}
					else {
						apdat_.DrawResident(g, 122 + 64, 179, 0, state / 11 % 2, c.talk_);
					}
				}
				else if (talkType_ == 2 || talkType_ == 9) {
					for (int i = 0; i < chrs.Length; i++) {
						apdat_.DrawHuman(g, w + 122 + 64 + i * 15, 182, 7 * 2, 1 + state / 11 % 2, chrs[i]);
					}

				}
				else if (talkType_ == 6 || talkType_ == 7 || talkType_ == 8) {
					// Type 6 stays at x=204, while types 7 and 8 ease in or out over frame_ and
					// frame2_. The clip keeps the sprite inside a 204-wide band centred on x=120,
					// from 18 to 222.
					int maskH = 204;
					int x = 204;
					if (talkType_ == 7) {
						x += Graph.Easing(-220, 0, 12, frame_, 80);
					}
					else if (talkType_ == 8) {
						x += Graph.Easing(0, 220, 12, frame2_, -80);
					}
					g.SetClip(120 - maskH / 2, 0, maskH, 240);
					apdat_.resGame_.DrawSeb(g, x, 179, 44, state / 3 % apdat_.resGame_.seb[44].GetMaxFrame());
					g.ClearClip();
				}
				else if (chrs != null) {
					int cs = 0;
					no = 4;
					// Type 5 replaces the body frame with a pose cycling through 2 to 5, changing
					// every 2 ticks, and passes flag 640.
					state = apdat_.GetBodyFrame(no, state);
					if (talkType_ == 5) {
						cs |= 640;
						no = 2 + loopCounter_ / 2 % 4;
						state = 0;
					}
					// Entries of -1 are skipped but still keep their 15-pixel slot.
					for (int i = 0; i < chrs.Length; i++) {
						if (chrs[i] != -1) {
							apdat_.DrawHuman(g, w + 122 + 64 + i * 15, 182, no, state, chrs[i], cs);
						}
					}
				}
				// Registers the same whole-screen touch that a single-button dialog uses.
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 10) {
				// The event page draws only while this form is on top.
				if (!apdat_.IsTopForm(this)) {
					return;
				}
				apdat_.DrawWindow(g, 200, 170, 0, LT("イベント"));
				apdat_.DrawBox(g, 26, 54, 212, 199);
				// eventIds_ and eventTexts_ are both indexed by page_. Event 3 freezes the picture
				// at frame 0, event 7 switches between frames 0 and 1 every 10 ticks, and the
				// others play frame2_.
				int eventId = eventIds_[page_];
				int sy = 56;
				int ox = 29;
				int oy = sy + 2;
				int frame = frame2_;
				if (eventId == 3) {
					frame = 0;
				}
				if (eventId == 7) {
					frame = loopCounter_ / 10 % 2;
				}
				resEvents_[eventId].seb[0].DrawFrame(g, ox, oy, resEvents_[eventId].img, frame);
				if (eventId == 5) {
					// Event 5 builds a composite scene clipped to the picture's bounding
					// rectangle, shrunk by 1 pixel on each side.
					int[] rect = resEvents_[eventId].seb[0].GetBoundingRect();
					//クリッピング
					g.SetClip(ox + rect[0] + 1, oy + rect[1] + 1, rect[2] - 2, rect[3] - 2);
					int state = 0;
					if (frame_ >= 20) {
						state = 1;
					}
					resEvents_[eventId].DrawSeb(g, ox + 92, oy + 17, 3, state);

					// The four sprites, 25 pixels apart, use frame ix*10 + phase. The phase is 0
					// before frame_ 20 and 1 until 30, then follows a 44-tick cycle. Example:
					// frame_ 50 gives s = 20, so the phase is 4 and sprite 2 draws frame 24.
					for (int ix = 0; ix < 4; ix++) {
						state = ix * 10;
						if (frame_ < 20) {
							state += 0;
						}
						else if (frame_ < 30) {
							state += 1;
						}
						else {
							int s = (frame_ - 30) % 44;
							if (s < 10) {
								state += 2;
							}
							else if (s < 20) {
								state += 3;
							}
							else if (s < 22) {
								state += 4;
							}
							else if (s < 34) {
								state += 5;
							}
							else {
								state += 2;
							}
						}
						resEvents_[eventId].DrawSeb(g, ox + 54 + 25 * ix, oy + 60, 1, state);
					}
					// Each piece is an int[] of x offset, y offset and frame for resGame_ sprite
					// 17.
					if (ary1_ != null) {
						for (int j = 0; j < ary1_.Size(); j++) {
							int[] piece = (int[])ary1_.ElementAt(j);
							apdat_.resGame_.DrawSeb(g, ox + piece[0], oy + piece[1], 17, piece[2]);
						}
					}

					state = 2;
					if (frame_ < 20) {
						state = 0;
					}
					else if (frame_ < 30) {
						state = 1;
					}
					resEvents_[eventId].DrawSeb(g, ox, oy, 4, state);

					// gap repeats every 44 ticks starting at frame_ 62, and adj lifts the sprite
					// by one pixel while gap is 4 to 13. Before frame_ 62 the C# remainder is
					// negative, so the gap < 2 branch applies.
					int gap = (frame_ - 62) % 44;
					int adj = 0;
					state = 0;
					if (gap < 2) {
						state += 1;
					}
					else if (gap < 4) {
						state += 1;
					}
					else if (gap < 14) {
						state += 1;
						adj = -1;
					}
					resEvents_[eventId].DrawSeb(g, ox + 8, oy + 86 + adj, 2, state);

					gap = (frame_ - 62) % 44;
					state = 2;
					if (gap < 2) {
						state = 2;
					}
					else if (gap < 4) {
						state += 1;
					}
					else if (gap < 14) {
						state += 1;
					}
					resEvents_[eventId].DrawSeb(g, ox, oy + 86 + 4, 2, state);
					g.ClearClip();
				}

				// frame2_ wraps at the picture's frame count, while frame_ keeps growing and
				// drives the timings above and the text reveal below.
				frame2_++;
				frame2_ %= resEvents_[eventId].seb[0].GetMaxFrame();
				frame_++;
				// The event text is revealed by a clip that grows 3 pixels per frame, capped at
				// 49. At frame_ 17 it reaches 51, is capped, and the push marker appears.
				int x = frame_ * 3;
				if (x >= 49) {
					x = 49;
				}
				g.SetClip(28, sy + 90, 182, x);
				TextLayout.Draw(g, eventTexts_[page_], 28, sy + 90, 182, 44, Graphics.GetColorOfRGB(37, 35, 54), 4, 34);

				//文字の描画
				g.SetClip(30, oy + 1, 178, 79);
				// Events 0 and 1 bounce the title glyphs, drawn 54 pixels apart from x=66. Each
				// offset is read from rest at eventAnim_[x]/2, so each table step lasts two ticks.
				// Negative counters use rest[0], and counters past the end hold the last value.
				int eventTextX = 54;
				if (eventId == 0 || eventId == 1) {
					int[] rest;
					if (eventId == 0) {
						rest = new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 0 };
					}
					else {
						rest = new int[] { 0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 1, 1, 2, 3 };
					}
					x = 0;
					for (; x < eventAnim_.Length; x++) {
						int restY = rest[0];
						if (eventAnim_[x] >= 0) {
							if (rest.Length > eventAnim_[x] / 2) {
								restY = rest[eventAnim_[x] / 2];
							}
							else {
								restY = rest[rest.Length - 1];
							}
						}
						resEvents_[eventId].seb[1].DrawFrame(g, 120 - eventTextX + x * eventTextX, sy + 82 + restY, resEvents_[eventId].img, x);
						// The counter advances after drawing, so each glyph starts from its own
						// current value.
						eventAnim_[x]++;
					}
				}
				g.ClearClip();

				if (frame_ >= 17) {
					apdat_.resCom_.seb[AppData.RESCOM_PUSH].Draw(g, 203, sy + 138, apdat_.resCom_.img);
				}
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 11) {
				//ウィンドウ
				int[] ws = DrawWindow(g, 210, 163, LT("設定"), 4, 4, 39, 80, WNDFLAG_BOX);
				// Rows are laid out from inside the box and are 24 pixels apart. Value columns
				// span from x1 to x2.
				int left = ws[WNDRET_BOX_LEFT] + 10;
				int top = ws[WNDRET_BOX_TOP] + 10;
				int ry = 24;
				int x1 = left + 65;
				int x2 = ws[WNDRET_BOX_RIGHT] - 15;

				// BGM and SE rows show a number with step touches and a drag slider. Every other
				// row spreads its named choices across x1 to x2.
				for (int i = 0; i < CONFIG_NAMES.Length; i++) {
					int width = 36;
					if (i == CONFIG_BGM || i == CONFIG_SE) {
						width = 54;
					}
					// In Japanese the highlight is 36 wide, or 54 for the volume rows; otherwise
					// it is a fixed 56.
					if (select_ == i) {
						g.SetColor(159, 189, 255);
						if (Jp()) {
							g.FillRect(left - 1, top - 1, width + 2, 14);
						}
						else {
							g.FillRect(left - 1, top - 1, 56, 14);
						}
					}
					int nameright = left + 30;
					// This touch starts 120 pixels left of the origin, so the row can be hit from
					// the screen edge up to the end of the name.
					surface.GameView.AddTouch(g, 6, -120, top - 6, 120 + nameright, ry, TOUCHKEY_SELECT | i);
					g.SetColor(30, 30, 30);
					g.DrawString(CONFIG_NAMES[i], left, top);
					// For reversed rows the stored value is flipped between 0 and 1 before
					// display, and touch values are flipped back below.
					int v = GetTouchValue(CONFIG_VALUES[i]);
					if (CONFIG_VALUE_REVERSE[i]) {
						v = (v + 1) % 2;
					}
					if (i == CONFIG_BGM || i == CONFIG_SE) {
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(v, x1 - 12, top, 4);
						// The left step spans from the name edge to x1+20. The right step starts
						// 20 pixels left of x2 and is 240 wide, so it runs past the right edge.
						surface.GameView.AddTouch(g, 21, nameright, top - 6, x1 + 20 - nameright, ry, TOUCHKEY_SELECT | i, TouchOption.Create().ExtendValues(0x10010));
						surface.GameView.AddTouch(g, 20, x2 - 20, top - 6, 240, ry, TOUCHKEY_SELECT | i, TouchOption.Create().ExtendValues(0x10012));

						// The slider's drag range runs from x1 + 25 over the track width, and the
						// drag is reported with the row's TOUCHKEY_SELECT | i tag.
						surface.GameView.AddTouch(g, 19, x1 + 25, top - 6, x2 - x1 - 50, ry, CONFIG_VALUES[i], TouchOption.Drag(g.GetOriginX() + x1 + 25, g.GetOriginY(), x2 - x1 - 50, 0, 6, 0).Flag(4).ExtendValues(TOUCHKEY_SELECT | i));
					}
					else {
						for (int j = 0; j < CONFIG_VALUE_NAMES[i].Length; j++) {
							int[] xs = apdat_.GetEvenlyDivisionArea(x1, x2, 2, j, AppData.ClampMin(CONFIG_VALUE_NAMES[i].Length, 2));
							bool sel = false;
							// For orientation, choice 0 matches a stored -1 and choice 1 matches
							// any other value. Touching choice 1 stores app_.GetOrientation().
							if (i == CONFIG_ORIENTATION) {
								if (j == 0 && v == -1) {
									sel = true;
								}
								if (j == 1 && v != -1) {
									sel = true;
								}
							}
							else {
								if (v == j) {
									sel = true;
								}
							}
							if (sel) {
								int width2 = 48;
								// The selection highlight is 48 wide, or 24 when a row has three
								// choices.
								if (CONFIG_VALUE_NAMES[i].Length == 3) {
									width2 = 24;
								}
								g.SetColor(159, 189, 255);
								g.FillRect(xs[0] + ((xs[1] - xs[0]) / 2) - ((width2 + 4) / 2) - 1, top - 1, width2 + 4 + 2, 14);
							}
							g.SetColor(30, 30, 30);
							if (i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[11] == 0) {
								g.SetColor(128, 128, 128);//ゲームをクリア前は選択不可
							}
							g.DrawString(CONFIG_VALUE_NAMES[i][j], xs[0] + (xs[1] - xs[0]) / 2, top, 2);
							// The greyed speed choice still shows, but the continue skips its
							// touch, so it cannot be picked until sysSave_.ints[11] is nonzero.
							if (i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[11] == 0) {
								continue;
							}
							int touchVal;
							if (i == CONFIG_ORIENTATION) {
								if (j == 0) {
									touchVal = -1;
								}
								else {
									touchVal = app_.GetOrientation();
								}
							}
							else {
								touchVal = j;
								if (CONFIG_VALUE_REVERSE[i]) {
									touchVal = (touchVal + 1) % 2;
								}
							}
							// The first choice reaches back to the name edge and the last runs 240
							// pixels right, so the whole row width is tappable. Middle choices
							// cover only their cell plus 2 pixels on each side.
							if (j == 0) {
								surface.GameView.AddTouch(g, 6, nameright, top - 6, xs[1] + 2 - nameright, ry, Tv(CONFIG_VALUES[i], touchVal), TouchOption.Create().ExtendValues(TOUCHKEY_SELECT | i));
							}
							else if (j == CONFIG_VALUE_NAMES[i].Length - 1) {
								surface.GameView.AddTouch(g, 6, xs[0] - 2, top - 6, 240, ry, Tv(CONFIG_VALUES[i], touchVal), TouchOption.Create().ExtendValues(TOUCHKEY_SELECT | i));
							}
							else {
								surface.GameView.AddTouch(g, 6, xs[0] - 2, top - 6, xs[1] - xs[0] + 4, ry, Tv(CONFIG_VALUES[i], touchVal), TouchOption.Create().ExtendValues(TOUCHKEY_SELECT | i));
							}
						}
						// The arrows move outward by loopCounter_ % 20 / 5, which is 0 to 3
						// pixels.
						apdat_.resCom_.DrawSeb(g, x1 - 7 - (loopCounter_ % 20 / 5), top + 4, AppData.RESCOM_BARW, 3);
						apdat_.resCom_.DrawSeb(g, x2 + 0 + (loopCounter_ % 20 / 5), top + 4, AppData.RESCOM_BARW, 1);
					}
					top += ry;
				}

				int bty = GetBoxFooterY(ws[WNDRET_BOX_BOTTOM]);

				// The footer shows help text only for the quality, speed and volume rows.
				if (select_ == CONFIG_QUALITY) {
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LT("速度優先にすると一部の演出や"), ws[WNDRET_BOX_LEFT] + 15, bty, 17);
					g.DrawString(LT("表示が削除されます"), ws[WNDRET_BOX_LEFT] + 15, bty + 18, 17);
				}
				else if (select_ == CONFIG_SPEED) {
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LT("ゲームの動作速度を変更します"), ws[WNDRET_BOX_LEFT] + 15, bty, 17);
					g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
					g.DrawString(LT("ｹﾞｰﾑをｸﾘｱすると変更できます"), ws[WNDRET_BOX_LEFT] + 15, bty + 18);
				}
				else if (select_ == CONFIG_BGM || select_ == CONFIG_SE) {
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LT("ゲーム中のボリュームを"), ws[WNDRET_BOX_LEFT] + 15, bty, 17);
					g.DrawString(LT("設定します"), ws[WNDRET_BOX_LEFT] + 15, bty + 18, 17);
				}
			}
			else if (type_ == 12) {
				// Outside Japanese the window is 40 wider, so the arrows and box move 20 pixels
				// outward on each side.
				int off = 0;
				if (!Jp()) {
					off = 40;
				}
				apdat_.DrawWindow(g, 180 + off, 180, 0, LT("遊び方 <0>/<1>", (page_ + 1) + "\t" + apdat_.manualTexts_.Length));
				// The page arrows move with frame_ and are registered as touches with keys 16 and
				// 18.
				surface.GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5 - off / 2, 37, apdat_.resCom_.seb[AppData.RESCOM_BARW], 3, 16);
				surface.GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5 + off / 2, 37, apdat_.resCom_.seb[AppData.RESCOM_BARW], 1, 18);
				apdat_.DrawBox(g, 37 - (Jp() ? 0 : off / 2), 55, 203 + (Jp() ? 0 : off / 2), 202);
				// The last manual page shows a clipped credits scene; every other page draws
				// textLay_.
				if (page_ == apdat_.manualTexts_.Length - 1) {
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LT("このゲームについて"), 120, 70, 2);
					int x = 47;
					int y = 103;
					int w = 146;
					int h = 42;
					g.SetColor(68, 19, 21);
					g.DrawRect2(x - 1, y - 1, w + 2, h + 2);
					ResourceManager res = resEvents_[7];
					g.SetClip(x, y, w, h);
					res.DrawSebAnchor(g, x + w / 2, y + h + 10, 0, 0, 0, 66);
					apdat_.DrawHuman(g, 90, 136, 25, apdat_.GetBodyFrame(25, loopCounter_), 13);
					apdat_.DrawHuman(g, 120, 136, 25, apdat_.GetBodyFrame(25, loopCounter_), 19);
					apdat_.DrawHuman(g, 150, 136, 25, apdat_.GetBodyFrame(25, loopCounter_), 26);
					apdat_.DrawHuman(g, 120 - 16, 120 + 24, 29, apdat_.GetBodyFrame(29, loopCounter_), 1, 640);
					apdat_.DrawHuman(g, 136, 120 + 24, 26, 1 + loopCounter_ / 3 % 3, 0, 512);
					g.ClearClip();
					g.DrawString(LT("ふれあい出版局") + (Config.TRIAL_VERSION ? LT(" Lite版") : string.Empty), 120, 162, 2);
					g.DrawString(LT("(C)カイロソフト"), 120, 178, 2);
				}
				else {
					textLay_.Draw(g, 48 - (Jp() ? 0 : off / 2), 70);
				}
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == 14) {
				int[] ws = DrawWindow(g, 183, 180, LT("TM通信"), 8, 37, 8, WNDFLAG_BOX, page_, pagesNum_);
				int y = GetBoxHeaderY(ws[WNDRET_BOX_TOP]);
				apdat_.resCom_.DrawSeb(g, 29, y + 16, AppData.RESCOM_NEWS);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				// Month and week are stored zero-based and shown one-based.
				string text = LT("<0>月 <1>週", (apdat_.save_.ints[1] + 1) + "\t" + (apdat_.save_.ints[2] + 1));
				g.DrawString(text, 180, y + 3, 4);
				// The layout is offset by page_ * 108 (18 * 6) for each page.
				textLay_.Draw(g, 47, ws[WNDRET_BOX_TOP] + 9, page_ * 18 * 6);
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == 16) {
				int[] ws = DrawWindow(g, 228, 172, LT("クリアポイント"), 0 + 8, 6 + 18, 21, WNDFLAG_BOX);
				int my = 0;
				int x1 = ws[WNDRET_BOX_LEFT] + 10;
				int x2 = ws[WNDRET_BOX_RIGHT] - 10;
				my = GetBoxHeaderY(ws[WNDRET_BOX_TOP]);
				g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				g.DrawString(LT("ｸﾘｱﾎﾟｲﾝﾄの計算 <0>", TYPE_EXCHANGE_SELECT + page_), 120, my, 2);
				my = ws[WNDRET_BOX_TOP] + 10;

				int h = 16;
				int n = 0;
				// Page p covers entries from POINT_PAGE[p-1] up to POINT_PAGE[p]-1, and only
				// entries up to select_ are drawn, so raising select_ reveals one more line. The
				// page's last entry goes to the footer and ends the loop.
				int start = 0;
				if (page_ > 0) {
					start = POINT_PAGE[page_ - 1];
				}
				for (; start <= select_ && start < POINT_PAGE[page_]; start++) {
					if (start == POINT_PAGE[page_] - 1) {
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(edItems_[start], 120, GetBoxFooterY(ws[WNDRET_BOX_BOTTOM]), 2);
						break;
					}
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(edItems_[start], x1, my + n * h);
					// When POINT_LINES is 2, the points are drawn on the line below the entry.
					if (POINT_LINES[start] == 2) {
						n++;
					}
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
					string param = "0,0,60";
					// Negative points are coloured red and shown as "-" followed by the absolute
					// value.
					if (edEffectPoints_[start] < 0) {
						param = "255,0,0";
					}
					g.DrawString2("= <co=" + param + ">" + (edEffectPoints_[start] >= 0 ? "+" : "-") + " " + Comma(JMath.Abs(edEffectPoints_[start])) + "P</co>", x2, my + n * h, 4);
					n++;
				}
				my = GetBoxFooterY(ws[WNDRET_BOX_BOTTOM]);
				// "Next" and its screen touch appear only once select_ is one past the page's last
				// entry.
				if (select_ == POINT_PAGE[page_]) {
					g.SetColor(0, 0, 0);
					DrawCommand(g, LT("次へ"), ws[WNDRET_BOX_RIGHT] - 1, my, 4, true, 1, false);
					surface.GameView.AddTouch(2);
				}
			}
			else if (type_ != 15 && type_ != 17) {
				_draw1(g);
			}
		}
	}
}

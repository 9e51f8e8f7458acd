/*
 * Renders one frame of the game screen. First it refreshes each human's paint state. Then it draws
 * the scene through z-sorted layers into an offscreen image, which is copied scaled to the screen.
 * The money figures go on top, and, when FLAG_CITY is set, a sliding town information window. That
 * window has two pages chosen by townScroll_: a summary with a population graph, project and shop
 * slots and culture values, and a finance page with a land map and cursor. Much depends on state_:
 * only states 0 and 1 redraw the scene, states 3 and 4 use the wide town view, and state 5 dims
 * the screen and draws the award.
 */
using System;

using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.graph;

using bririlin.common.cfg;


using game;
using data;

using main;

namespace form
{
	public partial class GameForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// Draws one full frame onto g. It also registers touch areas through
		/// surface.GameView.AddTouch, so the touch layout for the frame depends on which branches
		/// run here. It returns early in two cases: when the town window is open in state 0 or 2
		/// while the form is inactive, and after the award in state 5.
		/// </summary>
		public void _draw(Graphics g)
		{
			// Each errLine_ assignment marks how far this method has progressed. After an
			// exception its value shows the last stage reached.
			this.errLine_ = 1;
			Town town = this.apdat_.town_;
			this.errLine_ = 2;
			bool forceRender = false;
			// A game width of 240 gives 240 * 100 / 60 + 1 = 401. The value is replaced by right -
			// left when the town window is laid out.
			int windowWidth = this.view_.GetGameWidth() * 100 / 60 + 1;
			if (!this.Active() || this.state_ != 0)
			{
				// Whenever the form is inactive or not in state 0, the scroll position is reloaded
				// from the saved value, multiplied by 100.
				this.scrollPosition_ = this.apdat_.save_.ints[AppData.SAVEI_INFOSCROLL] * 100;
			}
			// While inactive, the window entry counter is reset: to 0 in states 0 and 5, and to 3
			// in states 1 to 4. This makes the window appear without its slide-in.
			if (!this.Active())
			{
				if (this.state_ == 0)
				{
					this.townInfoEnter_ = 0;
				}
				else if (this.state_ == 1)
				{
					this.townInfoEnter_ = 0 + 3;
				}
				else if (this.state_ == 3)
				{
					this.townInfoEnter_ = 0 + 3;
				}
				else if (this.state_ == 5)
				{
					this.townInfoEnter_ = 0;
				}
				else if (this.state_ == 2)
				{
					this.townInfoEnter_ = 0 + 3;
				}
				else if (this.state_ == 4)
				{
					this.townInfoEnter_ = 0 + 3;
				}
			}
			// States 3 and 4 use the wide town view, which changes many of the offsets below.
			bool townView = this.state_ == 3 || this.state_ == 4;
			bool active = this.Active();
			// These offsets turn world coordinates into screen coordinates for the view rectangle
			// at VIEW_X, VIEW_Y.
			int offsetX = VIEW_X - this.camX_;
			int offsetY = VIEW_Y - this.camY_;
			this.errLine_ = 3;
			// human is declared outside the try so that the catch can log which human was being
			// processed when the exception was thrown.
			Human human = null;
			try
			{
				for (int i = 0; i < this.apdat_.allHumans_.Size(); i++)
				{
					Human current = human = (Human)this.apdat_.allHumans_.ElementAt(i);
					current.draw_ = false;
					// The head position is stored for every human, visible or not. Only visible
					// ones get draw_ set and their paint info updated.
					current.headCenterX_ = current.drawX_;
					current.headTopY_ = current.drawY_ - current.GetHeight() - current.GetBodyHeight();
					if (current.Visible())
					{
						current.draw_ = true;
						current.UpdatePaintInfo(offsetX, offsetY);
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is swallowed, so the frame still draws. It is logged only when
				// Config.PRINT is set.
				if (Config.PRINT)
				{
					Log.Info(ex);
					Log.Info(string.Empty + human.type_ + ":" + human.GetCharacter().name_, null);
				}
			}
			this.errLine_ = 5;
			// The current origin is saved so that it can be restored after the scene has been
			// drawn with a vertically shifted origin.
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			int gameWidth = this.view_.GetGameWidth();
			int gameHeight = this.view_.GetGameHeight();
			this.errLine_ = 6;
			// forceRender is always false here, so only states 0 and 1 redraw the scene. Every
			// other state reuses the last offscreen image.
			if (!forceRender && this.state_ != 0 && this.state_ != 1)
			{
				g.DrawScaledImage(this.offGameScreen_.Image, 0f, 0f, (float)gameWidth, (float)gameHeight, 0, 0, gameWidth, gameHeight);
			}
			else
			{
				// The finally block copies the offscreen image to the screen even if scene drawing
				// throws part way.
				try
				{
					// The z-sort lists must be emptied before UpdateOffscreen and MakeZObjects
					// refill them. Otherwise objects from the previous frame would be drawn again.
					this.apdat_.ClearZSortObjects();
					int[][] clips = this.UpdateOffscreen(g);
					// frontClips_ holds the view rectangle as x, y, width, height.
					this.frontClips_[0] = VIEW_X;
					this.frontClips_[1] = VIEW_Y;
					this.frontClips_[2] = VIEW_W;
					this.frontClips_[3] = VIEW_H;
					this.MakeZObjects(this.frontClips_, clips);
					// Each of the four layers is sorted using offsetY scaled by 100.
					for (int layer = 0; layer < 4; layer++)
					{
						this.apdat_.Zsort(layer, offsetY * 100);
					}
					// The watch sprite's y is 3 + 3 * (time / 14400 % 6). For time 30000: 30000 /
					// 14400 = 2, then 2 % 6 = 2, so y = 9. The y cycles through 3, 6, 9, 12, 15
					// and 18.
					this.apdat_.resGame_.DrawSeb(g, 130f, (float)(3 + 3 * (this.apdat_.save_.ints[AppData.SAVEI_TIME] / 14400 % 6)), AppData.RESGAME_WATCH);
					// Both the Graphics clip and the Seb clip are limited to the view area above
					// the bottom info bar.
					g.SetClip(VIEW_X, VIEW_Y, VIEW_W, this.view_.GetGameHeight() - VIEW_Y - BOTTOM_INFO_BAR);
					Seb.SetClip(VIEW_X, VIEW_Y, VIEW_W, this.view_.GetGameHeight() - VIEW_Y - BOTTOM_INFO_BAR);
					surface.GameView.AddTouch(7, 22);
					// The origin centres a 240-pixel-high area vertically. For a game height of
					// 320 it is (320 - 240) / 2 = 40.
					g.SetOrigin(0, (this.view_.GetGameHeight() - 240) / 2);
					if (clips != null)
					{
						// Clip rectangle i draws only z-object group 1 + i, inside that rectangle.
						// Group 0 is drawn afterwards without a clip.
						for (int clipIndex = 0; clipIndex < clips.Length; clipIndex++)
						{
							g.SetClip(clips[clipIndex][0], clips[clipIndex][1], clips[clipIndex][2], clips[clipIndex][3]);
							this.apdat_.DrawZSortObjects(g, 1 + clipIndex, BitUtil.Off(65535, 1));
							g.ClearClip();
						}
					}
					// Group 0 is drawn first with the mask BitUtil.Off(65535, 1), then with mask 1
					// only while the form is active.
					this.apdat_.DrawZSortObjects(g, 0, BitUtil.Off(65535, 1));
					this.errLine_ = 20;
					if (active)
					{
						this.apdat_.DrawZSortObjects(g, 0, 1);
					}
					this.errLine_ = 26;
					if (active)
					{
						this.apdat_.DrawEffect(g, -offsetX, -offsetY);
					}
					this.errLine_ = 31;
					// The origin and both clips are restored so that the HUD below is drawn in
					// plain screen coordinates.
					g.SetOrigin(originX, originY);
					Seb.ClearClip();
					g.ClearClip();
					// With FLAG_CITY set, the point box moves 4 pixels left, so the number lands
					// at 181 + 50 = 231 instead of 235.
					int pointX = 185;
					if (this.apdat_.Check(AppData.FLAG_CITY))
					{
						pointX -= 4;
					}
					this.apdat_.resCom_.DrawSeb(g, (float)pointX, (float)(VIEW_Y + 2), AppData.RESCOM_DATA_BG, 0);
					this.apdat_.resCom_.DrawSeb(g, (float)(pointX + 5), (float)(VIEW_Y + 2 + 4), AppData.RESCOM_DATA);
					pointX += 50;
					int pointY = VIEW_Y + 2 + 6;
					// While pointEffectFrame_ is positive, the number bounces by a sine of the
					// frame times 60, scaled by an easing from 2 down to 0 over 10 frames.
					if (this.pointEffectFrame_ > 0)
					{
						pointY -= main.Util.Around(FastMath.Sin(this.pointEffectFrame_ * 60) * Graph.Easing(2f, 0f, 10f, (float)this.pointEffectFrame_, 0f));
					}
					this.apdat_.DrawNumImage(g, AppData.RESCOM_NUM12, this.apdat_.save_.ints[AppData.SAVEI_POINT], pointX, pointY, 0, 4);
					// The explore meter is drawn only for modes other than NON and START.
					if (this.apdat_.exploreMode_ != (int)ExploreMode.NON && this.apdat_.exploreMode_ != (int)ExploreMode.START)
					{
						int exploreMode = this.apdat_.exploreMode_;
						// The jump counter runs only in EVENT_START, EVENT_BREAK and CLOSE. In any
						// other mode it is held at 0.
						if (exploreMode == (int)ExploreMode.EVENT_START || exploreMode == (int)ExploreMode.EVENT_BREAK || exploreMode == (int)ExploreMode.CLOSE)
						{
							this.exploreJumpFrame_++;
						}
						else
						{
							this.exploreJumpFrame_ = 0;
						}
						if (this.GetFocusContents() != INFO_EXPLORE)
						{
							AreaData area = this.apdat_.areaData_[this.apdat_.exploreArea_];
							int barY = VIEW_Y + 33;
							// Sprite arrays are used here as index 1 for the image, indices 2 and
							// 3 for the source x and y, index 4 for the width and index 5 for the
							// height. The meter width comes from index 4.
							int barWidth = this.apdat_.resGame_.seb[AppData.RESGAME_METER_SMALL].GetSprite(0, 0)[4];
							// The meter is right-aligned to x 240.
							int barX = 240 - barWidth;
							this.apdat_.resGame_.DrawSeb(g, (float)barX, (float)barY, AppData.RESGAME_METER_SMALL);
							// The marker moves from barX + 7 to barX + barWidth - 8 as explorePos_
							// goes from 0 to the stage's explore length.
							int markerX = Graph.Easing(barX + 7, barX + barWidth - 8, area.GetExploreLength(this.apdat_.exploreStage_), this.apdat_.explorePos_, 0);
							int markerY = barY + 5;
							// In each 12-frame cycle, the first 8 frames lift the marker by up to
							// 4 pixels. Frames 8 to 11 leave it at rest.
							if (this.exploreJumpFrame_ > 0 && this.exploreJumpFrame_ % 12 < 8)
							{
								markerY -= main.Util.Easing2(0, 4, 8, this.exploreJumpFrame_ % 12, 80);
							}
							// In event modes a surprise sprite takes the place of the explorer
							// sprite.
							if (this.apdat_.exploreMode_ == (int)ExploreMode.EVENT_START || this.apdat_.exploreMode_ == (int)ExploreMode.EVENT_BREAK)
							{
								this.apdat_.resCom_.DrawSebAnchor(g, (float)(markerX + 1), (float)(markerY + 2), AppData.RESCOM_SURPRISE, 0, 66);
							}
							else
							{
								this.apdat_.resExplore_.DrawSeb(g, (float)markerX, (float)markerY, AppData.RESEXPLORE_EXPLORER);
							}
						}
					}
					else
					{
						this.exploreJumpFrame_ = 0;
					}
					// The top bar is drawn last, while still inside the try, so it is part of the
					// image the finally block copies.
					this.UpdateOffscreenTopBar(g);
				}
				finally
				{
					g.DrawScaledImage(this.offGameScreen_.Image, 0f, 0f, (float)gameWidth, (float)gameHeight, 0, 0, gameWidth, gameHeight);
				}
			}
			// The player's money is drawn in black when zero or more, and in red when negative.
			if (this.apdat_.save_.lngs[AppData.SAVEL_MONEY] >= 0L)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			}
			else
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
			}
			g.DrawString(MyFormBase.YEN(this.apdat_.save_.lngs[AppData.SAVEL_MONEY], "万円"), 231f, 6f, 4);
			this.DrawInfo(g, true);
			bool showTownMoney = false;
			// While inactive, the open forms are scanned for a SubForm showing a town window. The
			// first one found switches the top bar to town money.
			if (!this.Active())
			{
				for (int formCount = this.formMan_.GetFormsNum(), formIndex = 0; formIndex < formCount; formIndex++)
				{
					FormBase openForm = this.formMan_.GetForm(formIndex);
					if (openForm.GetId() != AppData.FORMID_SUB)
					{
						continue;
					}
					SubForm subForm = (SubForm)openForm;
					if (subForm.IsTownWindow())
					{
						showTownMoney = true;
						break;
					}
				}
			}
			// State 2 and the town view always show town money.
			if (this.state_ == 2 || townView)
			{
				showTownMoney = true;
			}
			if (showTownMoney)
			{
				// The town top bar covers the player figure. Town money is drawn at the same point
				// (231, 6), in white when zero or more and red when negative.
				this.apdat_.resGame_.DrawSeb(g, 0f, 0f, AppData.RESGAME_TOPBAR_TOWN);
				if (this.apdat_.town_.money_ >= 0L)
				{
					g.SetColor(255, 255, 255);
				}
				else
				{
					g.SetColor(255, 0, 0);
				}
				if (!MyFormBase.Jp())
				{
					g.DrawString(MyFormBase.YEN(this.apdat_.town_.money_, "万円"), 231f, 6f, 4);
				}
				else
				{
					g.DrawString(MyFormBase.YENU(this.apdat_.town_.money_, "万円", false), 231f, 6f, 4);
				}
			}
			// Default window geometry for a game size of 240 × 240: left 50, right 239, top
			// VIEW_Y, bottom above the info bar.
			if (this.apdat_.Check(AppData.FLAG_CITY))
			{
				int left = 50;
				int right = this.view_.GetGameWidth() - 1;
				int top = VIEW_Y + (this.view_.GetGameHeight() - 240);
				int bottom = this.view_.GetGameHeight() - BOTTOM_INFO_BAR - 1;
				// In states 3 and 4 the window spans the full width and rises 22 pixels. With a
				// width of 240, right becomes 240 and windowWidth becomes 240, against 189 in the
				// normal layout.
				if (this.state_ == 3 || this.state_ == 4)
				{
					left = 0;
					right = 240 + (this.view_.GetGameWidth() - 240);
					top -= 22;
				}
				windowWidth = right - left;
				// The horizontal slide is interpolated between windowWidth - 5 and 0, with
				// townInfoEnter_ as the step out of 3. It shifts both edges equally.
				int slide = Graph.Easing(windowWidth - 5, 0, 3, this.townInfoEnter_, 80);
				right += slide;
				left += slide;
				this.DrawTownWindow(g, left, top, right - left + 1, bottom - top + 1);
				// In states 0 and 2 an inactive form stops here. Everything below is skipped: the
				// window contents, the bubbles, the popups, the award and the final errLine_.
				if (this.state_ == 0 || this.state_ == 2)
				{
					if (!this.Active())
					{
						return;
					}
					// The left-edge arrow bobs 1 pixel left every other 10 loop ticks, because
					// loopCounter_ / 10 % 2 alternates between 0 and 1.
					surface.GameView.AddTouch(g, 23, left - this.loopCounter_ / 10 % 2, top + (bottom - top) / 2 + 2, this.apdat_.resCom_.seb[0], 3, 16, TouchOption.Create().Margin(15, 30, 25, 25));
				}
				if (this.state_ == 1)
				{
					// In state 1 the arrow uses sprite frame 1 and bobs to the right instead.
					surface.GameView.AddTouch(g, 23, left + this.loopCounter_ / 10 % 2, top + (bottom - top) / 2 + 2, this.apdat_.resCom_.seb[0], 1, 18, TouchOption.Create().Margin(15, 30, 25, 25));
				}
				if (this.state_ == 0)
				{
					// In state 0 the whole window, extended 20 pixels to the left, is one touch
					// area.
					surface.GameView.AddTouch(g, 4, left - 20, top, right - left + 11, bottom - top + 1, 18, TouchOption.Create(32));
				}
				// Contents are drawn only once townInfoEnter_ is above 0, so a fully hidden window
				// skips all of its text and graphics.
				if (this.townInfoEnter_ > 0)
				{
					int innerX = left + 3;
					int innerY = top + 3;
					int innerWidth = windowWidth - 4;
					int titleHeight = 18;
					int[] sprite = this.apdat_.resGame_.seb[AppData.RESGAME_TOWNWND_CAP].GetSprite(0, 0);
					// The caption is tiled across the inner width, each piece clamped to the
					// sprite width. An inner width of 185 with a 64-wide sprite gives pieces of
					// 64, 64 and 57.
					int titleDrawn = 0;
					while (titleDrawn < innerWidth)
					{
						int piece = AppData.ClampMax(innerWidth - titleDrawn, sprite[4]);
						g.DrawImage(this.apdat_.resGame_.img[sprite[1]], (float)(innerX + titleDrawn), (float)innerY, sprite[2], sprite[3], piece, sprite[5]);
						titleDrawn += piece;
					}
					// Quality 1 draws the town name bold with a dark outline colour. Otherwise it
					// draws plain text.
					if (this.apdat_.save_.ints[AppData.SAVEI_QUALITY] == 1)
					{
						g.SetColor(255, 255, 255);
						g.DrawStringBold(this.apdat_.save_.strs[AppData.SAVES_TNAME], (float)(innerX + innerWidth / 2), (float)(innerY + titleHeight - 3), Graphics.GetColorOfRGB(30, 30, 30), 66);
					}
					else
					{
						g.SetColor(255, 255, 255);
						g.DrawString(this.apdat_.save_.strs[AppData.SAVES_TNAME], (float)(innerX + innerWidth / 2), (float)(innerY + titleHeight - 3), 66);
					}
					g.SetColor(217, 206, 190);
					g.DrawLine(left + 2, innerY + titleHeight, right - 1, innerY + titleHeight, 1f);
					int contentTop = innerY + titleHeight + 3;
					// The scroll strip at the right edge is registered in states 1 and 3 while
					// active. The two extra touch areas need !townView and a state other than 3,
					// so they are added only in state 1.
					if (this.state_ == 1 || this.state_ == 3)
					{
						if (this.Active())
						{
							surface.GameView.AddTouch(g, 12, right - 7, contentTop + 1, 3, bottom - contentTop - 4, 983040, TouchOption.Create(new int[] { 2, 1, 983040 }));
							if (!townView && this.state_ != 3)
							{
								surface.GameView.AddTouch(g, 4, innerX - 20, contentTop + 1, 40, bottom - contentTop - 4, 16);
								surface.GameView.AddTouch(g, 4, innerX + 20, contentTop + 1, right - 90, bottom - contentTop - 4, 20);
							}
						}
					}
					// Contents stop 8 pixels short of the right edge, leaving the scroll strip
					// clear.
					right -= 8;
					int textX = left + 10;
					int textY = innerY + titleHeight + 6;
					// Page 0 is the summary page.
					if (this.townScroll_ == 0)
					{
						// The graph shows the last 25 monthly population entries at most. Each bar
						// is 5 pixels apart, with the baseline at graphBottom.
						int graphCount = 25;
						int graphBottom = textY + 16 + 12 + 25;
						if (this.apdat_.town_.populationLogMonth_.Size() > 0)
						{
							// With 40 log entries, graphStart is 40 - 25 = 15, so entries 15 to 39
							// are shown. With fewer than 25 entries it starts at 0.
							int graphStart = AppData.ClampMin(this.apdat_.town_.populationLogMonth_.Size() - graphCount, 0);
							// Bar height is 12 + (population - popAvg_) * 12 / popRange_. With an
							// average of 1000, a range of 200 and a population of 1100, it is 12 +
							// 100 * 12 / 200 = 18. If any bar would exceed 25,
							// UpdatePopulationGraph is called once and the check stops.
							for (int checkIndex = 0; checkIndex < graphCount; checkIndex++)
							{
								int logIndex = graphStart + checkIndex;
								if (logIndex >= this.apdat_.town_.populationLogMonth_.Size())
								{
									break;
								}
								int[] log = (int[])this.apdat_.town_.populationLogMonth_.ElementAt(logIndex);
								int height = 12 + (log[1] - this.popAvg_) * 12 / this.popRange_;
								if (height > 25)
								{
									this.UpdatePopulationGraph();
									break;
								}
							}
							// This second pass draws the bars with popAvg_ and popRange_ as they
							// stand after any update.
							for (int barIndex = 0; barIndex < graphCount; barIndex++)
							{
								int logIndex = graphStart + barIndex;
								if (logIndex >= this.apdat_.town_.populationLogMonth_.Size())
								{
									break;
								}
								int[] log = (int[])this.apdat_.town_.populationLogMonth_.ElementAt(logIndex);
								int barHeight = 12 + (log[1] - this.popAvg_) * 12 / this.popRange_;
								// Bars that compute to zero or less are drawn 1 pixel high, so
								// every entry stays visible.
								if (barHeight <= 0)
								{
									barHeight = 1;
								}
								// Each bar is 3 pixels wide: a red body with a lighter left column
								// and a darker right column.
								int barX = textX + barIndex * 5;
								g.SetColor(255, 60, 20);
								g.FillRect(barX, graphBottom - barHeight, 3f, barHeight);
								g.SetColor(255, 160, 60);
								g.FillRect(barX, graphBottom - barHeight, 1f, barHeight);
								g.SetColor(190, 0, 0);
								g.FillRect(barX + 3 - 1, graphBottom - barHeight, 1f, barHeight);
							}
						}
						// The frame is built from a left cap (frame 2), a right cap (frame 4), and
						// frame 3 tiled between them.
						int frameLeft = textX - 4;
						int frameRight = right - 5 + 4;
						this.apdat_.resGame_.DrawSeb(g, (float)frameLeft, (float)(textY - 2), AppData.RESGAME_TOWNWND_BAR, 2);
						this.apdat_.resGame_.DrawSeb(g, (float)(frameRight - 4), (float)(textY - 2), AppData.RESGAME_TOWNWND_BAR, 4);
						frameLeft += 4;
						frameRight -= 4;
						sprite = this.apdat_.resGame_.seb[AppData.RESGAME_TOWNWND_BAR].GetSprite(3, 0);
						int frameWidth = frameRight - frameLeft;
						int frameDrawn = 0;
						while (frameDrawn < frameWidth)
						{
							int piece = AppData.ClampMax(frameWidth - frameDrawn, sprite[4]);
							g.DrawImage(this.apdat_.resGame_.img[sprite[1]], (float)(frameLeft + frameDrawn), (float)(textY - 2), sprite[2], sprite[3], piece, sprite[5]);
							frameDrawn += piece;
						}
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("事業予算"), (float)textX, (float)textY);
						g.SetColor(30, 30, 30);
						if (!MyFormBase.Jp())
						{
							g.DrawString(this.LF("11,,"), MyFormBase.YEN(this.apdat_.town_.money_), (float)(right - 5), (float)textY, 4);
						}
						else
						{
							g.DrawString(MyFormBase.YENU(this.apdat_.town_.money_, false), (float)(right - 5), (float)textY, 4);
						}
						textY += 17;
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("総人口"), (float)textX, (float)textY);
						g.SetColor(30, 30, 30);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("<0>人", MyFormBase.Comma(this.apdat_.town_.GetPopulation())), (float)(right - 5), (float)textY, 4);
						g.SetColor(217, 206, 190);
						g.DrawLine(left + 2, graphBottom, right - 3, graphBottom, 1f);
						// The lower area has two columns. The left one ends at right - 95, and the
						// right one starts 8 pixels after that.
						int columnRight = right - 95;
						top = graphBottom + 5 + 4;
						int rowHeight = 21;
						textX = left + 10;
						textY = top;
						int barStartX = textX + 62;
						int columnWidth = columnRight;
						int valueX = textX + 72;
						// The town view narrows the left column by 5 pixels and moves the counts
						// 20 pixels right.
						if (townView)
						{
							columnWidth -= 5;
							valueX += 20;
						}
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("事業"), (float)textX, (float)textY);
						g.SetColor(30, 30, 30);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("<0> 件", this.apdat_.town_.GetRunningProject()), (float)valueX, (float)textY, 4);
						textY += rowHeight;
						int count = 0;
						// The list is cleared to -1. Then the indices of projects with state_ 2
						// are appended in order, and only the first two are shown.
						main.Util.ArrayInit(this.nowProjectList_, -1);
						for (int projectIndex = 0; projectIndex < this.apdat_.projectData_.Length; projectIndex++)
						{
							ProjectData runningProject = this.apdat_.projectData_[projectIndex];
							if (runningProject.state_ == 2)
							{
								this.nowProjectList_[count++] = projectIndex;
							}
						}
						for (int slot = 0; slot < 2; slot++)
						{
							// A slot with -1 shows an empty project box. The progress bar is drawn
							// in every slot, with a null project when empty.
							ProjectData project = this.nowProjectList_[slot] == -1 ? null : this.apdat_.projectData_[this.nowProjectList_[slot]];
							int[] area = this.apdat_.GetEvenlyDivisionArea(textX, columnWidth, 1, slot, 2);
							if (project == null)
							{
								this.apdat_.resGame_.DrawSeb(g, (float)area[0], (float)textY, AppData.RESGAME_PROJECT_BOX);
							}
							else
							{
								this.apdat_.resCom_.DrawSeb(g, (float)area[0], (float)textY, AppData.RESCOM_ICON, project.icon_);
							}
							barStartX = area[0] + 14;
							this.apdat_.DrawProjectBar(g, barStartX, textY + 8, area[1] - barStartX, 6, project);
						}
						textY += rowHeight;
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("土地"), (float)textX, (float)textY);
						g.SetColor(30, 30, 30);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("<0>/<1> ﾏｽ", this.apdat_.town_.buildLand_ + "\t" + this.apdat_.town_.totalLand_), (float)valueX, (float)textY, 4);
						textY += rowHeight;
						count = 0;
						// The same is done for spots with state_ other than 0, and the first three
						// fill the shop slots.
						main.Util.ArrayInit(this.nowSpotList_, -1);
						for (int spotIndex = 0; spotIndex < this.apdat_.town_.spots_.Size(); spotIndex++)
						{
							TownSpot townSpot = (TownSpot)this.apdat_.town_.spots_.ElementAt(spotIndex);
							if (townSpot.state_ != 0)
							{
								this.nowSpotList_[count++] = spotIndex;
							}
						}
						for (int slot = 0; slot < 3; slot++)
						{
							TownSpot spot = this.nowSpotList_[slot] == -1 ? null : (TownSpot)this.apdat_.town_.spots_.ElementAt(this.nowSpotList_[slot]);
							SpotData spotData = spot != null ? spot.GetData() : null;
							// Outside the town view the shop slots start 5 pixels further left.
							int[] area = this.apdat_.GetEvenlyDivisionArea(textX - (!townView ? 5 : 0), columnWidth, 1, slot, 3);
							barStartX = area[0] + 17;
							this.apdat_.DrawConstructBar(g, barStartX, textY + 8, area[1] - barStartX, 6, spot);
							if (spot == null)
							{
								this.apdat_.resGame_.DrawSeb(g, (float)area[0], (float)(textY - 6), AppData.RESGAME_SHOP_BOX);
							}
							else
							{
								this.apdat_.DrawSpotIcon(g, area[0] + 3, textY - 1, spotData);
							}
						}
						textY += rowHeight;
						textX = columnRight + 8;
						textY = top;
						columnRight = right - 5;
						// The right column lists four culture values, one every 21 pixels, each
						// right-aligned at columnRight.
						for (int cultureIndex = 0; cultureIndex < 4; cultureIndex++)
						{
							CultureData culture = this.apdat_.cultureData_[cultureIndex];
							this.apdat_.resGame_.DrawSebAnchor(g, (float)(textX + (columnRight - textX) / 2), (float)(textY - 5), AppData.RESGAME_TOWNWND_BAR, 1, 2);
							this.apdat_.resCom_.DrawSeb(g, (float)textX, (float)(textY - 2), AppData.RESCOM_ICON_CULTURE, culture.icon_);
							g.SetColor(60, 100, 200);
							g.DrawString(this.LF("10,-3,+1"), culture.name_, (float)(textX + 20), (float)textY);
							g.SetColor(30, 30, 30);
							this.apdat_.DrawNumImage(g, AppData.RESCOM_NUM22, town.culture_[cultureIndex], columnRight, textY, 0, 4);
							textY += rowHeight;
						}
						// The town view adds a command button whose returned rectangle becomes
						// touch area 2.
						if (townView)
						{
							textY = bottom - 18;
							g.SetColor(60, 100, 200);
							int[] commandRect = this.apdat_.DrawCommand(g, MyFormBase.LT("事業を推進する"), (float)(left + (right - left) / 2), (float)textY, 2, this.Active(), 10, this.Active(), this, this.loopCounter_);
							surface.GameView.AddTouch(g, 2, commandRect[0], commandRect[1], commandRect[2], commandRect[3]);
							bool hasNewProject = false;
							// A NEW badge appears if some project has state_ 1 and new_ set. If it
							// has flag 4, at least one city must pass CheckMerger. If it has flag
							// 8, at least one city must pass CheckExchange. Otherwise that project
							// is skipped. The search ends at the first project that qualifies.
							for (int projectIndex = 0; projectIndex < this.apdat_.projectData_.Length; projectIndex++)
							{
								ProjectData project = this.apdat_.projectData_[projectIndex];
								if (project.state_ == 1 && project.new_)
								{
									if (project.Check(4))
									{
										int mergerCount = 0;
										for (int cityIndex = 0; cityIndex < this.apdat_.cityData_.Length; cityIndex++)
										{
											CityData city = this.apdat_.cityData_[cityIndex];
											if (city.CheckMerger())
											{
												mergerCount++;
											}
										}
										if (mergerCount == 0)
										{
											continue;
										}
									}
									if (project.Check(8))
									{
										int exchangeCount = 0;
										for (int cityIndex = 0; cityIndex < this.apdat_.cityData_.Length; cityIndex++)
										{
											CityData city = this.apdat_.cityData_[cityIndex];
											if (city.CheckExchange())
											{
												exchangeCount++;
											}
										}
										if (exchangeCount == 0)
										{
											continue;
										}
									}
									hasNewProject = true;
									break;
								}
							}
							if (hasNewProject)
							{
								// Outside Japanese text the badge sits 20 pixels further right.
								this.apdat_.resCom_.DrawSeb(g, (float)(left + (right - left) / 2 - 76 + (!MyFormBase.Jp() ? 20 : 0)), (float)(textY + 3), AppData.RESCOM_NEW);
							}
						}
					}
					else if (this.townScroll_ == 1)
					{
						// Page 1 is the finance page, with a 17-pixel line height.
						int lineHeight = 17;
						int frameLeft = textX - 4;
						int frameRight = right - 5 + 4;
						this.apdat_.resGame_.DrawSeb(g, (float)frameLeft, (float)(textY - 2), AppData.RESGAME_TOWNWND_BAR, 2);
						this.apdat_.resGame_.DrawSeb(g, (float)(frameRight - 4), (float)(textY - 2), AppData.RESGAME_TOWNWND_BAR, 4);
						frameLeft += 4;
						frameRight -= 4;
						sprite = this.apdat_.resGame_.seb[AppData.RESGAME_TOWNWND_BAR].GetSprite(3, 0);
						int frameWidth = frameRight - frameLeft;
						int frameDrawn = 0;
						while (frameDrawn < frameWidth)
						{
							int piece = AppData.ClampMax(frameWidth - frameDrawn, sprite[4]);
							g.DrawImage(this.apdat_.resGame_.img[sprite[1]], (float)(frameLeft + frameDrawn), (float)(textY - 2), sprite[2], sprite[3], piece, sprite[5]);
							frameDrawn += piece;
						}
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("事業予算"), (float)textX, (float)textY);
						g.SetColor(30, 30, 30);
						if (!MyFormBase.Jp())
						{
							g.DrawString(this.LF("11,,"), MyFormBase.YEN(this.apdat_.town_.money_), (float)(right - 5), (float)textY, 4);
						}
						else
						{
							g.DrawString(MyFormBase.YENU(this.apdat_.town_.money_, false), (float)(right - 5), (float)textY, 4);
						}
						textY += lineHeight;
						int x = 0;
						int y = 0;
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("今年の収支"), (float)textX, (float)textY);
						// This year's balance is balanceSheet_[1][0] minus balanceSheet_[1][1]. It
						// is drawn blue when positive, red when negative and dark when zero. Only
						// a positive balance gets an explicit "+".
						long balance = this.apdat_.town_.balanceSheet_[1][0] - this.apdat_.town_.balanceSheet_[1][1];
						if (balance > 0L)
						{
							g.SetColor(0, 0, 200);
						}
						else if (balance < 0L)
						{
							g.SetColor(255, 0, 0);
						}
						else
						{
							g.SetColor(30, 30, 30);
						}
						if (!MyFormBase.Jp())
						{
							g.DrawString(this.LF("11,,"), (balance > 0L ? "+" : string.Empty) + MyFormBase.YEN(balance), (float)(right - 5), (float)textY, 4);
						}
						else
						{
							g.DrawString((balance > 0L ? "+" : string.Empty) + MyFormBase.YENU(balance, false), (float)(right - 5), (float)textY, 4);
						}
						textY += lineHeight;
						// Counts sit at textX + 52, or 20 pixels further right in the town view.
						// The arrow and the tax or upkeep label follow them.
						int valueX = textX + 52;
						if (townView)
						{
							valueX += 20;
						}
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("お店"), (float)textX, (float)textY);
						g.SetColor(30, 30, 30);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("<0>件", town.GetFacilityNum()), (float)valueX, (float)textY, 4);
						this.apdat_.resCom_.DrawSeb(g, (float)(valueX + 4), (float)(textY + 5), AppData.RESCOM_SCROLL_ARROW, 1);
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("法人税"), (float)(valueX + 15), (float)textY);
						g.SetColor(30, 30, 30);
						if (!MyFormBase.Jp())
						{
							g.DrawString(this.LF("11,,"), MyFormBase.YEN(town.tax_), (float)(right - 4), (float)textY, 4);
						}
						else
						{
							g.DrawString(MyFormBase.YENU(town.tax_, false), (float)(right - 4), (float)textY, 4);
						}
						textY += lineHeight;
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("事業"), (float)textX, (float)textY);
						g.SetColor(30, 30, 30);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("<0>件", town.GetRunningProject()), (float)valueX, (float)textY, 4);
						this.apdat_.resCom_.DrawSeb(g, (float)(valueX + 4), (float)(textY + 4), AppData.RESCOM_SCROLL_ARROW, 1);
						g.SetColor(60, 100, 200);
						g.DrawString(this.LF("11,,"), MyFormBase.LT("維持費"), (float)(valueX + 15), (float)textY);
						g.SetColor(30, 30, 30);
						if (!MyFormBase.Jp())
						{
							g.DrawString(this.LF("11,,"), MyFormBase.YEN(town.GetRunningCost()), (float)(right - 5), (float)textY, 4);
						}
						else
						{
							g.DrawString(MyFormBase.YENU(town.GetRunningCost(), false), (float)(right - 5), (float)textY, 4);
						}
						// textY goes back to the top. The 171 × 77 land map is centred
						// horizontally and ends 3 pixels above the window bottom.
						textY = top;
						int[] landParts = this.GetLandMap();
						int mapWidth = 171;
						int mapHeight = 77;
						int mapX = textX + (right - 5 - textX) / 2 - mapWidth / 2;
						int mapY = bottom - 3 - mapHeight;
						textY = mapY - 14;
						// The cursor cell index is row * TOWNLAND_XNUM + column.
						int cell = this.townLandCursor_[1] * TOWNLAND_XNUM + this.townLandCursor_[0];
						// In states 2 and 4, an occupied cursor cell gets a detail box. It is 79
						// pixels tall and ends 3 pixels above the map, or 22 pixels higher in the
						// town view.
						if (this.state_ == 2 || this.state_ == 4)
						{
							if (cell < town.landMap_.Length && town.landMap_[cell] != null)
							{
								TownSpot spot = this.apdat_.town_.landMap_[cell];
								SpotData spotData = spot.GetData();
								int boxLeft = left + 10;
								int boxRight = right;
								int boxBottom = mapY - 3;
								if (townView)
								{
									boxBottom -= 22;
								}
								int boxTop = boxBottom - 79;
								int dividerX = boxRight - 60;
								this.apdat_.DrawBox(g, boxLeft, boxTop, boxRight, boxBottom);
								x = boxLeft + 20;
								y = boxTop + 7;
								this.apdat_.DrawSpotIcon(g, x, y, spotData);
								this.apdat_.resCom_.DrawSebAnchor(g, (float)(dividerX - 30), (float)y, AppData.RESCOM_LEVEL, 4);
								// At maximum level the level figure is drawn 10 pixels further
								// right.
								this.apdat_.DrawSpotLevel(g, dividerX - 10 + (spotData.CheckLevelMax() ? 10 : 0), y + 1, spotData.level_, 4);
								y += 18;
								g.SetColor(30, 30, 30);
								g.DrawString(spot.GetName(), (float)(x + (dividerX - 10 - x) / 2), (float)y, 2);
								y += 18;
								g.SetColor(60, 100, 200);
								g.DrawString(MyFormBase.LT("税収"), (float)x, (float)y);
								int tax = spotData.GetTax();
								// GetTax returning -1 shows a grey "none" label. Any other result
								// shows the spot's own tax_ value.
								if (tax == -1)
								{
									g.SetColor(128, 128, 128);
									g.DrawString(MyFormBase.LT("なし"), (float)(dividerX - 10), (float)y, 4);
								}
								else
								{
									g.SetColor(30, 30, 30);
									if (!MyFormBase.Jp())
									{
										g.DrawString(MyFormBase.YEN(spot.tax_), (float)(dividerX - 10), (float)y, 4);
									}
									else
									{
										g.DrawString(MyFormBase.YENU(spot.tax_), (float)(dividerX - 10), (float)y, 4);
									}
								}
								y += 18;
								// State 0 shows the eviction cost, in red when CheckTownMoney
								// refuses it. States 1 and 2 show time_ * 100 / timeMax_ as a
								// percentage: 30 of 120 gives 25%.
								if (spot.state_ == 0)
								{
									g.SetColor(60, 100, 200);
									g.DrawString(MyFormBase.LT("立退"), (float)x, (float)y);
									int evictionCost = spotData.GetEvictionCost();
									g.SetColor(30, 30, 30);
									if (!this.apdat_.CheckTownMoney(evictionCost))
									{
										g.SetColor(255, 0, 0);
									}
									if (!MyFormBase.Jp())
									{
										g.DrawString(MyFormBase.YEN(evictionCost), (float)(dividerX - 10), (float)y, 4);
									}
									else
									{
										g.DrawString(MyFormBase.YENU(evictionCost), (float)(dividerX - 10), (float)y, 4);
									}
								}
								else if (spot.state_ == 1)
								{
									g.SetColor(60, 100, 200);
									g.DrawString(MyFormBase.LT("誘致中"), (float)x, (float)y);
									g.SetColor(30, 30, 30);
									g.DrawString(spot.time_ * 100 / spot.timeMax_ + "%", (float)(dividerX - 10), (float)y, 4);
								}
								else if (spot.state_ == 2)
								{
									g.SetColor(60, 100, 200);
									g.DrawString(MyFormBase.LT("立退き"), (float)x, (float)y);
									g.SetColor(30, 30, 30);
									g.DrawString(spot.time_ * 100 / spot.timeMax_ + "%", (float)(dividerX - 10), (float)y, 4);
								}
								g.SetColor(200, 200, 200);
								g.DrawLine(dividerX + 4, boxTop + 5, dividerX + 4, boxBottom - 5, 1f);
								// Each culture entry of the spot gets an icon row 18 pixels apart.
								// A rank icon is added when the rank is not -1.
								for (int cultureIndex = 0; cultureIndex < spotData.cultures_.Length; cultureIndex++)
								{
									CultureData culture = this.apdat_.cultureData_[cultureIndex];
									int iconX = dividerX + 10;
									int iconY = boxTop + 7 + cultureIndex * 18;
									this.apdat_.resCom_.DrawSeb(g, (float)iconX, (float)(iconY - 2), AppData.RESCOM_ICON_CULTURE, culture.icon_);
									int rank = spotData.GetCultureRank(cultureIndex);
									if (rank != -1)
									{
										this.apdat_.resCom_.DrawSebAnchor(g, (float)(boxRight - 10), (float)(iconY + 1), AppData.RESCOM_RANK, rank, 4);
									}
								}
							}
						}
						// In the town view the map moves up 20 pixels, aligns to textX and becomes
						// 45 pixels wider.
						if (townView)
						{
							mapY -= 20;
						}
						if (townView)
						{
							mapX = textX;
							mapWidth += 45;
						}
						// The map is a dark fill with three nested outlines in steps of lighter to
						// darker grey.
						g.SetColor(48, 48, 48);
						g.FillRect(mapX, mapY, mapWidth, mapHeight);
						g.SetColor(128, 128, 128);
						g.DrawRect2(mapX, mapY, mapWidth, mapHeight);
						g.SetColor(96, 96, 96);
						g.DrawRect2(mapX + 1, mapY + 1, mapWidth - 2, mapHeight - 2);
						g.SetColor(64, 64, 64);
						g.DrawRect2(mapX + 2, mapY + 2, mapWidth - 4, mapHeight - 4);
						// The first pass draws ground frame 0 for every cell that exists in
						// landMap_. The second pass overlays frame 1 on the occupied cells. The
						// column step is 22 pixels in the town view.
						for (int groundIndex = 0; groundIndex < TOWNLAND_NUM; groundIndex++)
						{
							x = mapX + groundIndex % TOWNLAND_XNUM * (townView ? 22 : TOWNLAND_XSTEP);
							y = mapY + groundIndex / TOWNLAND_XNUM * TOWNLAND_YSTEP;
							if (groundIndex < town.landMap_.Length)
							{
								this.apdat_.resSpot_.DrawSeb(g, (float)x, (float)y, 0, 0);
							}
						}
						for (int usedIndex = 0; usedIndex < TOWNLAND_NUM; usedIndex++)
						{
							x = mapX + usedIndex % TOWNLAND_XNUM * (townView ? 22 : TOWNLAND_XSTEP);
							y = mapY + usedIndex / TOWNLAND_XNUM * TOWNLAND_YSTEP;
							if (usedIndex < town.landMap_.Length && town.landMap_[usedIndex] != null)
							{
								this.apdat_.resSpot_.DrawSeb(g, (float)x, (float)y, 0, 1);
							}
						}
						// The third pass walks the occupied cells. The code treats landParts as
						// each cell's position within its spot: 0 for the first cell and
						// buildLand_ - 1 for the last. Consecutive continuation cells in the same
						// row are merged into one segment.
						cell = 0;
						int cellCount = TOWNLAND_NUM;
						int iconOffset = 0;
						int barOffset = 0;
						project_none = (this.state_ == 3 || this.state_ == 4) && town.landMap_[cell] == null;
						while (cell < cellCount)
						{
							int column = cell % TOWNLAND_XNUM;
							int row = cell / TOWNLAND_XNUM;
							if (cell >= town.landMap_.Length || town.landMap_[cell] == null)
							{
								cell++;
							}
							else
							{
								TownSpot landSpot = town.landMap_[cell];
								SpotData landData = landSpot.GetData();
								if (landParts[cell] == 0)
								{
									iconOffset = 0;
									barOffset = 0;
								}
								int next = cell + 1;
								// next stops at an empty cell, at a cell with part 0 (a new spot)
								// or at the start of a row. For a 3-cell spot in cells 4 to 6 of
								// one row, next is 7 and the width is 2 * step + TOWNLAND_W.
								while (next < town.landMap_.Length && town.landMap_[next] != null && landParts[next] != 0 && next % TOWNLAND_XNUM != 0)
								{
									next++;
								}
								x = mapX + column * (townView ? 22 : TOWNLAND_XSTEP);
								y = mapY + row * TOWNLAND_YSTEP;
								int width = (next - cell - 1) * (townView ? 22 : TOWNLAND_XSTEP) + TOWNLAND_W;
								int height = TOWNLAND_H;
								int outlineX = x;
								int outlineY = y;
								int outlineWidth = width;
								int outlineHeight = height;
								// A segment that does not end on the spot's last part grows 1
								// pixel. One that does not start on part 0 grows 1 pixel to the
								// left. The black outline still uses the unadjusted rectangle.
								if (landParts[next - 1] < landData.buildLand_ - 1)
								{
									width++;
								}
								if (landParts[cell] != 0)
								{
									x--;
									width++;
								}
								g.SetColor(255, 255, 255);
								g.DrawRect2(x + 1, y + 1, width - 2, height - 4);
								g.SetColor(29, 29, 70);
								g.FillRect(x + 1, y + height - 3, width - 2, 2f);
								sprite = this.apdat_.resSpot_.seb[2].GetSprite(landData.icon_, 0);
								// Spots in states other than 0 are drawn with SetRenderMode(0,
								// 128, 0), which is reset after the icon.
								if (landSpot.state_ != 0)
								{
									g.SetRenderMode(0, 128, 0);
								}
								int drawY = y + 2;
								int drawX = x + 2;
								int drawEnd = drawX + width - 4;
								// The icon is tiled with iconOffset carried between segments,
								// wrapping at the sprite width. With a 20-wide sprite and 30
								// pixels to fill, it draws 20 and then 10, leaving the offset at
								// 10 for the next row.
								while (drawX < drawEnd)
								{
									int piece = AppData.ClampMax(drawEnd - drawX, sprite[4] - iconOffset);
									g.DrawImage(this.apdat_.resSpot_.img[sprite[1]], (float)drawX, (float)drawY, iconOffset, sprite[2], piece, sprite[5]);
									drawX += piece;
									iconOffset = (iconOffset + piece) % sprite[4];
								}
								if (landSpot.state_ != 0)
								{
									g.SetRenderMode();
								}
								sprite = this.apdat_.resSpot_.seb[1].GetSprite(landData.buildLand_ - 1, 0);
								drawY = y + height - 3;
								drawX = x + 1;
								drawEnd = drawX + width - 2;
								// elapsed is time_ in state 1 and timeMax_ - time_ in state 2.
								// Progress is measured in hundredths of a cell relative to the
								// segment's first part. With buildLand_ 3, timeMax_ 300 and time_
								// 150, it is 150 against a range of 300, so half the bar. A
								// segment starting at part 2 gets -50, and no bar is drawn.
								if (landSpot.state_ != 0)
								{
									int elapsed = landSpot.state_ == 1 ? landSpot.time_ : landSpot.timeMax_ - landSpot.time_;
									int progress = elapsed * (landData.buildLand_ * 100) / landSpot.timeMax_ - landParts[cell] * 100;
									int range = (landParts[next - 1] + 1) * 100 - landParts[cell] * 100;
									// In state 2 the bar length rounds up by adding 0.999 before
									// truncation. In state 1 it truncates.
									float roundUp = landSpot.state_ == 1 ? 0f : 0.999f;
									int barLength = drawEnd - drawX;
									barLength = AppData.ClampMax((int)((float)barLength * (float)progress / range + roundUp), barLength);
									drawEnd = drawX + barLength;
								}
								while (drawX < drawEnd)
								{
									int piece = AppData.ClampMax(drawEnd - drawX, sprite[4] - barOffset);
									g.DrawImage(this.apdat_.resSpot_.img[sprite[1]], (float)drawX, (float)drawY, barOffset, sprite[2], piece, sprite[5]);
									drawX += piece;
									// Unlike the icon, the bar offset is clamped to the sprite
									// width minus 1 rather than wrapped.
									barOffset = AppData.ClampMax(barOffset + piece, sprite[4] - 1);
								}
								g.SetColor(0, 0, 0);
								g.DrawRect2(outlineX, outlineY, outlineWidth, outlineHeight);
								cell = next;
							}
						}
						// The cursor is shown in states 2, 3 and 4. Its frame set steps 0, 3, 6,
						// 3, changing every 2 loop ticks.
						if (this.state_ == 3 || this.state_ == 2 || this.state_ == 4)
						{
							cell = this.townLandCursor_[1] * TOWNLAND_XNUM + this.townLandCursor_[0];
							int blink = this.loopCounter_ / 2 % 4;
							int frame = 0;
							if (blink == 0)
							{
								frame = 0;
							}
							else if (blink == 1)
							{
								frame = 3;
							}
							else if (blink == 2)
							{
								frame = 6;
							}
							else if (blink == 3)
							{
								frame = 3;
							}
							// On an occupied cell, the cursor first backs up to the spot's part-0
							// cell. It then outlines every segment covering buildLand_ cells, with
							// a left cap only on the first part and a right cap only on the last.
							if (cell < town.landMap_.Length && town.landMap_[cell] != null)
							{
								while (landParts[cell] != 0)
								{
									cell--;
								}
								TownSpot selectedSpot = town.landMap_[cell];
								SpotData selectedData = selectedSpot.GetData();
								int start = cell;
								int segmentEnd;
								for (; cell < start + selectedData.buildLand_; cell = segmentEnd)
								{
									segmentEnd = cell + 1;
									while (segmentEnd < town.landMap_.Length && town.landMap_[segmentEnd] != null && landParts[segmentEnd] != 0 && segmentEnd % TOWNLAND_XNUM != 0)
									{
										segmentEnd++;
									}
									x = mapX + cell % TOWNLAND_XNUM * (townView ? 22 : TOWNLAND_XSTEP) - 1;
									y = mapY + cell / TOWNLAND_XNUM * TOWNLAND_YSTEP - 1;
									int width = (segmentEnd - cell - 1) * (townView ? 22 : TOWNLAND_XSTEP) + TOWNLAND_W + 2;
									// These adjustments mirror the ones at the land drawing with
									// the opposite sign, because the highlight starts 1 pixel left
									// and is 2 pixels wider.
									if (landParts[segmentEnd - 1] < selectedData.buildLand_ - 1)
									{
										width--;
									}
									if (landParts[cell] != 0)
									{
										x++;
										width--;
									}
									if (landParts[cell] == 0)
									{
										this.apdat_.resSpot_.DrawSeb(g, (float)x, (float)y, 3, frame);
										x += 4;
										width -= 4;
									}
									if (landParts[segmentEnd - 1] == selectedData.buildLand_ - 1)
									{
										this.apdat_.resSpot_.DrawSeb(g, (float)(x + width - 4), (float)y, 3, frame + 2);
										width -= 4;
									}
									this.apdat_.DrawSebRepeat(g, this.apdat_.resSpot_, x, y, 3, frame + 1, width);
								}
							}
							else
							{
								x = mapX + this.townLandCursor_[0] * (townView ? 22 : TOWNLAND_XSTEP) - 1;
								y = mapY + this.townLandCursor_[1] * TOWNLAND_YSTEP - 1;
								this.apdat_.resSpot_.DrawSeb(g, (float)x, (float)y, 3, frame);
								this.apdat_.resSpot_.DrawSeb(g, (float)(x + 4), (float)y, 3, frame + 1);
								this.apdat_.resSpot_.DrawSeb(g, (float)(x + 16), (float)y, 3, frame + 2);
							}
						}
						new DisplayMetrics();
						// The screen height in inches (pixels over DPI) moves the touch rows: 3.7
						// inches gives +7 and 6.0 inches gives -7. Values at or beyond ±8 become
						// ±7. For example, 4.85 inches gives 7 - 14 * 1.15 / 2.3 = 0.
						float inchY = DisplayMetrics.HeightPixels / DisplayMetrics.YDPI;
						float inchDiff = (float)(inchY - 3.7);
						float inchRange = 2.3f;
						float touchOffset = 7f - 14f * inchDiff / inchRange;
						if (touchOffset <= -8f)
						{
							touchOffset = -7f;
						}
						else if (touchOffset >= 8f)
						{
							touchOffset = 7f;
						}
						if (this.state_ == 3 || this.state_ == 2 || this.state_ == 4)
						{
							// A 4-row grid of touch cells is registered. Each tag ORs the column
							// shifted left by 8 and the row into the constant.
							for (int touchRow = 0; touchRow < 4; touchRow++)
							{
								for (int touchColumn = 0; touchColumn < TOWNLAND_XNUM; touchColumn++)
								{
									int touchY = mapY + touchRow % 4 * TOWNLAND_YSTEP;
									int touchX = mapX + touchColumn % TOWNLAND_XNUM * (townView ? 22 : TOWNLAND_XSTEP);
									surface.GameView.AddTouch(g, 28, touchX - 2, touchY + (int)touchOffset, (townView ? 22 : TOWNLAND_XSTEP), 33, 786432 | (touchColumn << 8 | touchRow));
								}
							}
						}
						g.SetColor(255, 255, 255);
						// The used and total land counts are drawn at the map's bottom-right
						// corner.
						g.DrawString(this.LF("10,,+1"), MyFormBase.LT("<0>/<1> マス", this.apdat_.town_.buildLand_ + "\t" + this.apdat_.town_.totalLand_), (float)(mapX + mapWidth - 2), (float)(mapY + mapHeight - 2 - 12), 4);
						// In the town view a hint line at the bottom depends on the state and on
						// whether the cursor cell is occupied.
						if (townView)
						{
							textY = bottom - 18;
							if (this.state_ == 4 || this.state_ == 2)
							{
								cell = this.townLandCursor_[1] * TOWNLAND_XNUM + this.townLandCursor_[0];
								g.SetColor(60, 100, 200);
								if (cell < town.landMap_.Length)
								{
									if (town.landMap_[cell] != null)
									{
										g.DrawString(MyFormBase.LT("タッチで詳しい情報を見る"), (float)(left + (right - left) / 2), (float)textY, 2);
									}
									else
									{
										g.DrawString(MyFormBase.LT("空き地にお店を誘致します"), (float)(left + (right - left) / 2), (float)textY, 2);
									}
								}
							}
							else
							{
								g.SetColor(60, 100, 200);
								g.DrawString(MyFormBase.LT("タッチでお店を誘致"), (float)(left + (right - left) / 2), (float)textY, 2);
							}
						}
					}
				}
			}
			// The remaining overlays are drawn only outside the town view.
			if (!townView)
			{
				// Bubbles need all of these: top form, active, state 0, at least one bubble, and
				// explore info in focus. Quality 0 also hides them while popup messages are
				// pending.
				bool showFukidashi = this.apdat_.IsTopForm(this) && active && this.state_ == 0 && this.exploreFukidashiNum_ > 0;
				if (this.apdat_.save_.ints[AppData.SAVEI_QUALITY] == 0 && this.apdat_.popupMessages_.Size() > 0)
				{
					showFukidashi = false;
				}
				if (this.GetFocusContents() != INFO_EXPLORE)
				{
					showFukidashi = false;
				}
				if (showFukidashi)
				{
					for (int bubbleIndex = 0; bubbleIndex < this.exploreFukidashiNum_; bubbleIndex++)
					{
						int[] bubble = this.exploreFukidashiList_[bubbleIndex];
						this.apdat_.DrawFukidashi(g, bubble[0], bubble[1], bubble[2], 0);
					}
				}
				// Popup messages are drawn only in states 0 and 1, clipped to the area above the
				// bottom info bar.
				if (this.apdat_.IsTopForm(this) && active)
				{
					if (this.state_ == 0 || this.state_ == 1)
					{
						int bottomY = this.view_.GetGameHeight() - BOTTOM_INFO_BAR;
						g.SetClip(VIEW_X, VIEW_Y, VIEW_W, bottomY - VIEW_Y);
						this.apdat_.DrawPopupMessage(g, bottomY);
						g.ClearClip();
					}
				}
				// The sale notice is two lines, each on a backing rectangle of the text width plus
				// 4, 14 pixels high.
				if (this.saleNoticeMagazine_ != null && this.state_ == 0)
				{
					string magazineName = this.saleNoticeMagazine_.GetName();
					int noticeY = VIEW_Y + 2;
					int noticeX = 2;
					Font font = g.GetFont(null);
					string text = MyFormBase.LT("", magazineName);
					int textWidth = font.StringWidth(text);
					g.SetColor(255, 255, 255);
					g.SetRenderMode(1, 155, 100);
					g.FillRect(noticeX, noticeY - 1, textWidth + 4, 14f);
					g.SetRenderMode();
					if (!MyFormBase.Jp())
					{
						TextLayout.Draw(g, text, (float)(noticeX + 2), (float)noticeY, 238f, 16f, Graphics.GetColorOfRGB(30, 30, 30), 0, 33);
					}
					else
					{
						g.SetColor(30, 30, 30);
						g.DrawString(text, (float)(noticeX + 2), (float)noticeY);
					}
					noticeY += COMMENT_LINE_HEIGHT;
					text = MyFormBase.LT("売上は     <0>部でした", MyFormBase.Comma(this.saleNoticeMagazine_.sales_));
					textWidth = font.StringWidth(text);
					g.SetColor(255, 255, 255);
					g.SetRenderMode(1, 155, 100);
					g.FillRect(noticeX, noticeY - 1, textWidth + 4, 14f);
					g.SetRenderMode();
					g.SetColor(30, 30, 30);
					g.DrawString(text, (float)(noticeX + 2), (float)noticeY);
				}
				// At quality 1 the bubbles are drawn a second time with SetRenderMode(1, 55, 200),
				// after the sale notice, so they end up above it.
				if (showFukidashi && this.apdat_.save_.ints[AppData.SAVEI_QUALITY] == 1)
				{
					g.SetRenderMode(1, 55, 200);
					for (int bubbleIndex = 0; bubbleIndex < this.exploreFukidashiNum_; bubbleIndex++)
					{
						int[] bubble = this.exploreFukidashiList_[bubbleIndex];
						this.apdat_.DrawFukidashi(g, bubble[0], bubble[1], bubble[2], 0);
					}
					g.SetRenderMode();
				}
				// State 5 dims the whole screen, then draws the award and returns before errLine_
				// reaches 33.
				if (this.state_ == 5)
				{
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					g.SetRenderMode(1, 128, 127);
					g.FillRect(0f, 0f, this.view_.GetGameWidth(), this.view_.GetGameHeight());
					g.SetRenderMode(0, 255, 0);
				}
				if (this.state_ == 5)
				{
					this.DrawAward(g);
					return;
				}
			}
			// This point is reached only when neither early return was taken.
			this.errLine_ = 33;
		}
	}
}

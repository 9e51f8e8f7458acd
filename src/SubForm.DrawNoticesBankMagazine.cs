/*
 * Draws one frame of a sub-window, choosing the layout from type_. The layouts are an unlock or
 * gift notice, a town report with a population graph or exchange results, a bank selection list,
 * the magazine setup screen and the finished or in-progress magazine summary, and any other type
 * goes to _draw4. Each branch reads state that the form's logic prepares beforehand, such as
 * page_, select_, mode_, frame_, the list fields and the chosen data objects. The notice and
 * report branches also advance animation counters while drawing. Touch areas are registered during
 * drawing with GameView.AddTouch, so they follow the layout that was actually drawn.
 */
using game;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using data;
using bririlin.unity.graph;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		private void _draw3(Graphics g)
		{
			// All ten notice types share one layout (window, event art, subject art, two side
			// sprites, a message revealed from the top, then a push prompt), and only the subject
			// art and message text vary with type_.
			if (type_ == TYPE_NEW_SPOT || type_ == TYPE_NEW_THEME || type_ == TYPE_NEW_AREA || type_ == TYPE_NEW_KEYWORD || type_ == TYPE_NEW_BANK || type_ == TYPE_NEW_AWARD || type_ == TYPE_GIFT || type_ == TYPE_NEW_CITY || type_ == TYPE_NEW_SERIAL || type_ == TYPE_NEW_PROJECT)
			{
				// Returns before frame_ is incremented, so a notice that another form covers does
				// not advance its reveal animation until it is on top again.
				if (!apdat_.IsTopForm(this))
				{
					return;
				}
				// If type_ somehow matched none of the branches below, the window would simply be
				// drawn with an empty title.
				string title = string.Empty;
				if (type_ == TYPE_NEW_SPOT)
				{
					title = LT("新しい建物");
				}
				else if (type_ == TYPE_NEW_THEME)
				{
					title = LT("新しいテーマ");
				}
				else if (type_ == TYPE_NEW_AREA)
				{
					title = LT("新しい取材先");
				}
				else if (type_ == TYPE_NEW_KEYWORD)
				{
					title = LT("新しい切り口");
				}
				else if (type_ == TYPE_NEW_BANK)
				{
					title = LT("新しい銀行");
				}
				else if (type_ == TYPE_NEW_CITY)
				{
					title = LT("新しい町");
				}
				else if (type_ == TYPE_NEW_AWARD)
				{
					title = LT("新しい賞");
				}
				else if (type_ == TYPE_GIFT)
				{
					title = LT("贈り物");
				}
				else if (type_ == TYPE_NEW_SERIAL)
				{
					title = LT("新しい連載作品");
				}
				else if (type_ == TYPE_NEW_PROJECT)
				{
					title = LT("新しい事業");
				}
				apdat_.DrawWindow(g, 200, 170, 0, title);
				apdat_.DrawBox(g, 26, 54, 212, 199);
				// eventIds_ is indexed by page_, so each page of a multi-page notice can use
				// different event art from resEvents_.
				int eventId = eventIds_[page_];
				int baseY = 56;
				resEvents_[eventId].seb[0].DrawFrame(g, 29f, baseY + 2, resEvents_[eventId].img, 0, -1);
				// frame_ is advanced on every draw, so the reveal speed depends on the draw rate
				// and not on elapsed time.
				frame_++;
				// The message clip grows 3 pixels per frame up to 49, for example 48 at frame 16
				// and capped at 49 from frame 17 (51 before capping), which is the frame when the
				// push prompt below starts to appear.
				int clipHeight = frame_ * 3;
				if (clipHeight >= 49)
				{
					clipHeight = 49;
				}
				if (type_ == TYPE_NEW_SPOT)
				{
					resEvents_[eventId].DrawSeb(g, 120f, baseY + 42, 2);
					// Centres the spot icon on x=120 using a width of 13 pixels per buildLand_
					// unit; for example buildLand_ 2 gives (26+1)/2 = 13, so the icon starts at
					// x=107.
					apdat_.DrawSpotIcon(g, 120 - (spot_.buildLand_ * 13 + 1) / 2, baseY + 42 - 12 - 1, spot_);
					g.SetColor(0, 0, 0);
					// The name is drawn twice, first in black one pixel lower and then in white,
					// which gives it a drop shadow.
					g.DrawString(LF("10,,+1"), spot_.name_, 120f, baseY + 42 + 5 + 1, 2);
					g.SetColor(255, 255, 255);
					g.DrawString(LF("10,,+1"), spot_.name_, 120f, baseY + 42 + 5, 2);
				}
				else if (type_ == TYPE_NEW_THEME)
				{
					resEvents_[eventId].DrawSeb(g, 120f, baseY + 42, 2);
					apdat_.resCom_.DrawSebAnchor(g, 120f, baseY + 42, AppData.RESCOM_ICON, theme_.icon_, 66);
					g.SetColor(0, 0, 0);
					g.DrawString(LF("10,,+1"), theme_.name_, 120f, baseY + 42 + 5 + 1, 2);
					g.SetColor(255, 255, 255);
					g.DrawString(LF("10,,+1"), theme_.name_, 120f, baseY + 42 + 5, 2);
				}
				else if (type_ == TYPE_NEW_KEYWORD)
				{
					resEvents_[eventId].DrawSeb(g, 120f, baseY + 42, 2);
					apdat_.resCom_.DrawSebAnchor(g, 120f, baseY + 42, AppData.RESCOM_ICON, keyword_.icon_, 66);
					g.SetColor(0, 0, 0);
					g.DrawString(LF("10,,+1"), keyword_.name_, 120f, baseY + 42 + 5 + 1, 2);
					g.SetColor(255, 255, 255);
					g.DrawString(LF("10,,+1"), keyword_.name_, 120f, baseY + 42 + 5, 2);
				}
				else if (type_ == TYPE_NEW_AREA)
				{
					resEvents_[eventId].DrawSeb(g, 120f, baseY + 42, 2);
					// GetSprite returns an int array, and entries 4 and 5 are used as the scene's
					// width and height so that the scene can be centred on x=120; a width of 100
					// would place it at x=70.
					int[] sprite = apdat_.resScene_.seb[0].GetSprite(area_.image_, 0);
					int sceneWidth = sprite[4];
					int sceneHeight = sprite[5];
					apdat_.DrawScene(g, 120 - sceneWidth / 2, baseY + 10, sceneHeight, area_.image_);
				}
				else if (type_ == TYPE_NEW_BANK)
				{
					resEvents_[eventId].DrawSeb(g, 120f, baseY + 42, 2);
					int bankWidth = 49;
					int bankHeight = 58;
					int bankX = 120 - bankWidth / 2;
					int bankY = baseY + 13;
					apdat_.resGame_.DrawSeb(g, bankX, bankY, 34, bank_.id_);
					// The bank's resident character is drawn only when Check(2) is false, which
					// matches the bank list further down.
					if (!bank_.Check(2))
					{
						// loopCounter_ / 10 % 2 switches between two animation frames every ten
						// ticks.
						apdat_.DrawResident(g, bankX + bankWidth / 2 - 10, bankY + bankHeight - 4, 2, loopCounter_ / 10 % 2, apdat_.characters_[bank_.chara_].talk_);
					}
					g.SetColor(192, 209, 216);
					g.DrawRect2(bankX - 1, bankY - 1, bankWidth + 2, bankHeight + 2);
				}
				else if (type_ == TYPE_GIFT)
				{
					// Gift, city, award, serial and project notices place a character 24 pixels
					// below the event sprite with a speech bubble 30 pixels above that point.
					int giftY = baseY + 42;
					resEvents_[eventId].DrawSeb(g, 120f, giftY, 2);
					giftY += 24;
					// A gift without a giver (chara_ null) shows only the item icon, and the
					// message further down uses the shorter text with no giver name.
					if (chara_ != null)
					{
						int charaX = 129;
						// The frame index wraps by the resident sprite's GetMaxFrame, so the
						// animation loops whatever number of frames the sprite has.
						apdat_.DrawResident(g, charaX, giftY + 1, 0, loopCounter_ / 10 % apdat_.resResident_.seb[0].GetMaxFrame(), chara_.talk_);
						apdat_.DrawFukidashi(g, charaX, giftY - 30, 13, 0);
					}
					apdat_.DrawItemIcon(g, 103, giftY - 15, item_);
				}
				else if (type_ == TYPE_NEW_CITY)
				{
					int cityY = baseY + 42;
					resEvents_[eventId].DrawSeb(g, 120f, cityY, 2);
					cityY += 24;
					if (chara_ != null)
					{
						int centerX = 120;
						// The city notice always shows character 2 on the left facing chara_ on
						// the right, 15 pixels either side of the centre.
						apdat_.DrawResident(g, centerX - 15, cityY + 1, 2, loopCounter_ / 10 % apdat_.resResident_.seb[2].GetMaxFrame(), apdat_.characters_[2].talk_);
						apdat_.DrawResident(g, centerX + 15, cityY + 1, 0, loopCounter_ / 10 % apdat_.resResident_.seb[0].GetMaxFrame(), chara_.talk_);
						apdat_.DrawFukidashi(g, centerX, cityY - 30, 2, 0);
					}
				}
				else if (type_ == TYPE_NEW_AWARD)
				{
					int awardY = baseY + 42;
					resEvents_[eventId].DrawSeb(g, 120f, awardY, 2);
					awardY += 24;
					Character sponsor = apdat_.characters_[award_.sponsor_];
					int sponsorX = 129;
					// SetRenderMode(0, 0, 0) applies only to the trophy sprite, and the call with
					// no arguments that follows returns to the default mode before the sponsor is
					// drawn.
					g.SetRenderMode(0, 0, 0);
					apdat_.resGame_.DrawSeb(g, 107f, awardY - 1, 26, award_.trophy_);
					g.SetRenderMode();
					apdat_.DrawResident(g, sponsorX, awardY + 1, 0, loopCounter_ / 10 % apdat_.resResident_.seb[0].GetMaxFrame(), sponsor.talk_);
					apdat_.DrawFukidashi(g, sponsorX - 3, awardY - 30, 2, 0);
				}
				else if (type_ == TYPE_NEW_SERIAL)
				{
					int serialY = baseY + 42;
					resEvents_[eventId].DrawSeb(g, 120f, serialY, 2);
					serialY += 24;
					// Unlike the gift and project branches, the serial and award branches have no
					// null check and index characters_ directly by the data's character field.
					Character author = apdat_.characters_[serial_.chara_];
					int authorX = 120;
					apdat_.DrawResident(g, authorX, serialY, 0, loopCounter_ / 10 % apdat_.resResident_.seb[0].GetMaxFrame(), author.talk_);
					apdat_.DrawFukidashi(g, authorX, serialY - 30, 2, 0);
				}
				else if (type_ == TYPE_NEW_PROJECT)
				{
					int projectY = baseY + 42;
					resEvents_[eventId].DrawSeb(g, 120f, projectY, 2);
					projectY += 24;
					if (chara_ != null)
					{
						int charaX = 129;
						apdat_.DrawResident(g, charaX, projectY + 1, 0, loopCounter_ / 10 % apdat_.resResident_.seb[0].GetMaxFrame(), chara_.talk_);
						apdat_.DrawFukidashi(g, charaX, projectY - 30, 2, 0);
					}
					apdat_.resCom_.DrawSeb(g, 103f, projectY - 15, AppData.RESCOM_ICON, project_.icon_);
				}
				// The city notice leaves out the two side sprites (event sprites 3 and 4), which
				// animate from loopCounter_ wrapped by their own frame counts.
				if (type_ != TYPE_NEW_CITY)
				{
					resEvents_[eventId].DrawSeb(g, 60f, baseY + 80, 3, loopCounter_ % resEvents_[eventId].seb[3].GetMaxFrame());
					resEvents_[eventId].DrawSeb(g, 180f, baseY + 80, 4, loopCounter_ % resEvents_[eventId].seb[4].GetMaxFrame());
				}
				// The clip set here, together with the growing clipHeight, reveals the message
				// progressively from the top; the ClearClip after TextLayout.Draw removes the clip
				// again for the drawing that follows.
				g.SetClip(28f, baseY + 90, 182f, clipHeight);
				string message = null;
				if (type_ == TYPE_NEW_SPOT)
				{
					message = LT("新たに<co=3c64c8><0></co>が\n誘致出来るようになりました!!", spot_.name_);
				}
				if (type_ == TYPE_NEW_THEME)
				{
					message = LT("新たに<co=3c64c8><0></co>を\nテーマに記事が書けます!!", theme_.name_);
				}
				if (type_ == TYPE_NEW_AREA)
				{
					message = LT("新たに<co=3c64c8><0></co>を\n取材可能になりました!!", area_.name_);
				}
				if (type_ == TYPE_NEW_KEYWORD)
				{
					message = LT("新たに<co=3c64c8><0></co>を\n切り口に記事が書けます!!", keyword_.name_);
				}
				if (type_ == TYPE_NEW_BANK)
				{
					message = LT("新たに<co=3c64c8><0></co>から\n融資を受けられます!!", bank_.name_);
				}
				if (type_ == TYPE_NEW_CITY)
				{
					message = LT("新たに<co=3c64c8><0></co>と\n交流事業を開始出来ます!!", city_.name_);
				}
				if (type_ == TYPE_NEW_AWARD)
				{
					message = LT("新たに<co=3c64c8><0></co>が\n新設されました!!", award_.name_);
				}
				if (type_ == TYPE_NEW_SERIAL)
				{
					message = LT("新たに<co=3c64c8><0></co>を\n連載可能になりました!!", serial_.name_);
				}
				if (type_ == TYPE_NEW_PROJECT)
				{
					message = LT("新たに<co=3c64c8><0></co>が\n実施可能になりました!!", project_.name_);
				}
				if (type_ == TYPE_GIFT)
				{
					if (chara_ == null)
					{
						message = LT("<co=3c64c8><0></co>を\n貰いました!!", item_.name_);
					}
					else
					{
						// LT fills its numbered placeholders from a single tab-separated string,
						// so the giver's name goes into the first placeholder and the item's name
						// into the second.
						message = LT("<0>さんから\n<co=3c64c8><1></co>を\n貰いました!!", chara_.name_ + "\t" + item_.name_);
					}
				}
				TextLayout.Draw(g, message, 28f, baseY + 90, 182f, 44f, Graphics.GetColorOfRGB(37, 35, 54), 4, 34);
				g.ClearClip();
				// The push prompt appears from frame 17, the same frame at which clipHeight
				// reaches its 49-pixel cap.
				if (frame_ >= 17)
				{
					apdat_.resCom_.seb[AppData.RESCOM_PUSH].Draw(g, 203f, baseY + 138, apdat_.resCom_.img, -1);
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TOWN_ACCOUNTS)
			{
				// The town report has two tabs chosen per page through tabs_: tab 0 draws the
				// population graph, and tab 1 draws the results of the exchange with one city
				// taken from clist1_.
				string title = LT("<0> 調査報告", apdat_.save_.strs[1]);
				Town town = apdat_.town_;
				int tab = tabs_[page_];
				int[][] cityList = clist1_[page_];
				int[] box = DrawWindow(g, 218, 186, title, 8, 24, 21, WNDFLAG_BOX);
				int graphLeft = box[WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				if (tab == 0)
				{
					apdat_.DrawResident(g, box[WNDRET_BOX_LEFT] + 15, y + 16, 1, 1, apdat_.characters_[2].talk_);
					g.SetColor(60, 100, 200);
					g.DrawString(LF("11,,"), LT("<0>の人口推移", apdat_.town_.name_), box[WNDRET_BOX_LEFT] + 30, y);
					// This y is not read again in tab 0; the graph uses baseLine and graphHeight
					// derived from the box edges.
					y = box[WNDRET_BOX_TOP] + 11;
					int baseLine = box[WNDRET_BOX_BOTTOM] - 20;
					int graphHeight = baseLine - (box[WNDRET_BOX_TOP] + 3 + 10);
					int barWidth = 10;
					int barPitch = 19;
					g.SetColor(AppData.COLOR_RULED_LINE);
					g.DrawLine(box[WNDRET_BOX_LEFT] + 2, baseLine, box[WNDRET_BOX_RIGHT] - 3, baseLine, 1f);
					int maxPopulation = value2_;
					// The bar scale comes from Graph.Easing between one fifth of graphHeight and
					// the full graphHeight, with value2_ and 1000000 as its other inputs, and
					// value2_ is also the divisor for every bar height below.
					int maxBarHeight = Graph.Easing(graphHeight / 5, graphHeight, 1000000, maxPopulation, 80);
					int prevX = 0;
					int prevY = 0;
					// Shows up to ten log entries starting at value1_, and stops early when the
					// log runs out.
					for (int i = 0; i < 10; i++)
					{
						int logIndex = value1_ + i;
						if (logIndex >= town.populationLog_.Size())
						{
							break;
						}
						int[] entry = (int[])town.populationLog_.ElementAt(logIndex);
						int barX = graphLeft + i * barPitch;
						int population = entry[1];
						// Bars after select_ are drawn at zero height, and all bars are zero while
						// mode_ is 0. The bar at select_ grows over five frames; for example, at
						// frame_ 2 it shows 2/5 of its value.
						if (select_ < i || mode_ == 0)
						{
							population = 0;
						}
						else if (select_ == i)
						{
							population = entry[1] * frame_ / 5;
						}
						// Heights scale linearly; for example, a population of 5000 with
						// maxBarHeight 80 and maxPopulation 10000 gives a bar 40 pixels high.
						int barHeight = population * maxBarHeight / maxPopulation;
						int barLeft = barX;
						// The most recent log entry is drawn in blue shades and the older ones in
						// green, each in three passes: an outer fill, an inner fill offset by one
						// pixel, and a darker one-pixel right edge.
						bool latest = logIndex == town.populationLog_.Size() - 1;
						if (latest)
						{
							g.SetColor(50, 100, 243);
						}
						else
						{
							g.SetColor(50, 243, 100);
						}
						if (barHeight >= 1)
						{
							g.FillRect(barLeft, baseLine - barHeight, barWidth, barHeight);
						}
						if (latest)
						{
							g.SetColor(33, 66, 212);
						}
						else
						{
							g.SetColor(33, 212, 66);
						}
						if (barHeight >= 2)
						{
							g.FillRect(barLeft + 1, baseLine - barHeight + 1, barWidth - 1, barHeight - 1);
						}
						if (latest)
						{
							g.SetColor(19, 36, 134);
						}
						else
						{
							g.SetColor(19, 134, 36);
						}
						if (barHeight >= 1)
						{
							g.FillRect(barLeft + (barWidth - 1), baseLine - barHeight, 1f, barHeight);
						}
						// Only even-indexed bars get a year label, which keeps the labels from
						// overlapping at a 19-pixel pitch. entry[0] / 100 + 1 turns the stored
						// value into a year, so 305 is labelled year 4.
						if (i % 2 == 0)
						{
							g.SetColor(30, 30, 30);
							g.DrawString(LT("<0>年", entry[0] / 100 + 1), barX + (barPitch + barWidth) / 2, box[WNDRET_BOX_BOTTOM] - 16, 2);
						}
						// The number is printed only above the newest bar, and only once that bar
						// has started to grow.
						if (population > 0 && logIndex == town.populationLog_.Size() - 1)
						{
							apdat_.DrawNumImage(g, AppData.RESCOM_NUM6, population, barX + barWidth / 2, baseLine - barHeight - 2, 0, 66);
						}
						// A point joins the orange line only once its bar has reached its full
						// value, so the line extends bar by bar behind the growth animation; prevX
						// and prevY carry the previous point, and no segment is drawn for the
						// first bar.
						if (population >= entry[1])
						{
							int pointX = barX + barWidth / 2;
							// ClampMax with baseLine as the bound keeps a zero-height bar's point
							// on the base line instead of one pixel below it.
							int pointY = AppData.ClampMax(baseLine - barHeight + 1, baseLine);
							g.SetColor(255, 128, 0);
							if (i > 0)
							{
								g.DrawLine(prevX, prevY, pointX, pointY, 1f);
							}
							prevX = pointX;
							prevY = pointY;
						}
					}
					y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
					if (mode_ == 2)
					{
						// Mode 2 shows the change between the last two log entries, so the log
						// needs at least two entries at this point; the clip is 5 pixels taller
						// when not in Japanese.
						g.SetClip(0f, y, 240f, 12 + ((!Jp()) ? 5 : 0));
						int[] latestEntry = (int[])town.populationLog_.ElementAt(town.populationLog_.Size() - 1);
						int[] prevEntry = (int[])town.populationLog_.ElementAt(town.populationLog_.Size() - 2);
						int diff = latestEntry[1] - prevEntry[1];
						string diffText = string.Empty + JMath.Abs(diff);
						string message = string.Empty;
						if (diff > 0)
						{
							message = LT("", diffText);
						}
						else if (diff < 0)
						{
							message = LT("", diffText);
						}
						else
						{
							message = LT("前回調査から増減はありませんでした");
						}
						g.SetColor(30, 30, 30);
						// The y offset is -20 + frame_ bounded at 0, so the text starts 20 pixels
						// above its place and slides down one pixel per frame into the clipped
						// strip.
						g.DrawString2(message, 120f, y + AppData.ClampMax(-20 + frame_, 0), 2);
						g.ClearClip();
					}
				}
				else if (tab == 1)
				{
					// In cityList, row 0 holds the city (index 0), its friendship gain (index 1)
					// and a result value (index 2); rows from 1 on hold a culture entry and its
					// gain.
					CityData cityData = apdat_.cityData_[cityList[0][0]];
					apdat_.DrawResident(g, box[WNDRET_BOX_LEFT] + 15, y + 16, 1, 1, apdat_.characters_[2].talk_);
					apdat_.DrawResident(g, box[WNDRET_BOX_RIGHT] - 15, y + 16, 1, 0, apdat_.characters_[cityData.chara_].talk_);
					g.SetColor(60, 100, 200);
					g.DrawString(LT("交流事業の結果"), box[WNDRET_BOX_LEFT] + 30, y);
					y = box[WNDRET_BOX_TOP] + 5;
					int topHeight = 40;
					int bottomHeight = 60;
					int frameLeft = box[WNDRET_BOX_LEFT] + 20;
					int frameRight = box[WNDRET_BOX_RIGHT] - 20;
					g.SetClip(frameLeft, y, frameRight - frameLeft, 16f);
					apdat_.resGame_.DrawSebAnchor(g, 120f, y + 8, 12, cityData.imageId_, 34);
					g.ClearClip();
					g.SetColor(AppData.COLOR_RULED_LINE);
					g.DrawRect2(frameLeft, y, frameRight - frameLeft, topHeight);
					g.DrawLine(frameLeft, y + 16, frameRight - 1, y + 16, 1f);
					// The save flag ints[8] selects between a bold outlined white name and a plain
					// black one; the same choice is made for the town name and for the loan label
					// in the bank list.
					if (apdat_.save_.ints[8] == 1)
					{
						g.SetColor(255, 255, 255);
						g.DrawStringBold(cityData.name_, 120f, y + 3, Graphics.GetColorOfRGB(0, 0, 0), 2);
					}
					else
					{
						g.SetColor(0, 0, 0);
						g.DrawString(cityData.name_, 120f, y + 3, 2);
					}
					y += 22;
					g.SetColor(60, 100, 200);
					g.DrawString(LF("11,-5,"), LT("親交"), frameLeft + 10, y);
					int valueX = frameRight - 10 - 18;
					g.SetColor(30, 30, 30);
					g.DrawString(cityData.friendship_, valueX - 2, y, 1);
					int gaugeX = frameLeft + 10 + 24 + 5;
					apdat_.DrawGauge(g, gaugeX + ((!Jp()) ? 20 : 0), y, valueX - 2 - 18 - 5 - gaugeX, cityData.friendship_, 100, 0);
					// After the intro, the friendship gain is shown only when it is nonzero.
					// During mode 0 it appears after frame 5 whatever its value, easing from 10
					// pixels left of valueX to valueX.
					if ((mode_ != 0 && cityList[0][1] != 0) || (mode_ == 0 && frame_ > 5))
					{
						int plusX = valueX;
						if (mode_ == 0)
						{
							plusX = Graph.Easing(plusX - 10, plusX, 5, frame_ - 5, 80);
						}
						g.SetColor(0, 0, 255);
						g.DrawString(LF(",+20,"), "+" + cityList[0][1], plusX, y);
					}
					y = box[WNDRET_BOX_BOTTOM] - 5 - bottomHeight;
					g.SetClip(frameLeft, y, frameRight - frameLeft, 16f);
					apdat_.resGame_.DrawSebAnchor(g, 120f, y + 8, 12, 0, 34);
					g.ClearClip();
					g.SetColor(AppData.COLOR_RULED_LINE);
					g.DrawRect2(frameLeft, y, frameRight - frameLeft, bottomHeight);
					g.DrawLine(frameLeft, y + 16, frameRight - 1, y + 16, 1f);
					if (apdat_.save_.ints[8] == 1)
					{
						g.SetColor(255, 255, 255);
						g.DrawStringBold(town.name_, 120f, y + 3, Graphics.GetColorOfRGB(0, 0, 0), 2);
					}
					else
					{
						g.SetColor(0, 0, 0);
						g.DrawString(town.name_, 120f, y + 3, 2);
					}
					y += 22;
					// Culture rows form a two-column grid, 20 pixels per grid row; for example, j
					// = 4 gives cellIndex 3, which goes in the right column of the second grid
					// row.
					for (int j = 1; j < cityList.Length; j++)
					{
						int cellIndex = j - 1;
						int[] cellArea = apdat_.GetEvenlyDivisionArea(frameLeft + 10, frameRight - 10, 10, cellIndex % 2, 2);
						int cellY = y + cellIndex / 2 * 20;
						// Only the culture id modulo 100 is used to look up the culture data and
						// the town's current culture value.
						int cultureId = cityList[j][0] % 100;
						int gain = cityList[j][1];
						valueX = box[WNDRET_BOX_RIGHT] - 10 - 20;
						CultureData cultureData = apdat_.cultureData_[cultureId];
						apdat_.resCom_.DrawSeb(g, cellArea[0], cellY - 2, AppData.RESCOM_ICON_CULTURE, cultureData.icon_);
						valueX = cellArea[1] - 18;
						apdat_.DrawNumImage(g, AppData.RESCOM_NUM22, town.culture_[cultureId], valueX - 2, cellY, 0, 4);
						if (gain != 0)
						{
							g.SetColor(0, 0, 255);
							g.DrawString("+" + gain, valueX, cellY);
						}
					}
					apdat_.resCom_.DrawSebAnchor(g, 120f, box[WNDRET_BOX_TOP] + 5 + topHeight + 3, AppData.RESCOM_PARAM_UP_DOWN, 16, 18);
					y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
					if (mode_ == 2)
					{
						string message = string.Empty;
						int result = cityList[0][2];
						// A friendship of 100 or more takes priority over the result thresholds
						// (below 10, below 50, otherwise), whatever the result value is.
						if (cityData.friendship_ >= 100)
						{
							message = LT("<0>と合併可能になりました!!", cityData.name_);
						}
						else if (result < 10)
						{
							message = LT("<0>と仲良くなりました", cityData.name_);
						}
						else if (result < 50)
						{
							message = LT("親交が深まりました!!");
						}
						else
						{
							message = LT("<0>と親密になりました!!", cityData.name_);
						}
						g.SetClip(0f, y, 240f, 12f);
						g.SetColor(30, 30, 30);
						g.DrawString2(message, 120f, y + AppData.ClampMax(-20 + frame_, 0), 2);
						g.ClearClip();
					}
				}
				// switch1_ shows the push prompt, and Frame() advances that sprite's animation
				// once per draw.
				if (switch1_)
				{
					apdat_.resCom_.DrawSeb(g, box[WNDRET_BOX_RIGHT] - 5, box[WNDRET_BOTTOM] - 3, AppData.RESCOM_PUSH);
					apdat_.resCom_.seb[AppData.RESCOM_PUSH].Frame();
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_BANK)
			{
				// The window grows by 63 pixels for each bank beyond two, less 9 when there are
				// exactly three; for example, two banks give 152, three give 206 and four give
				// 278.
				int windowHeight = 152 + (list1_.Length - 2) * 63;
				if (list1_.Length == 3)
				{
					windowHeight -= 9;
				}
				int[] box = DrawWindow(g, 228, windowHeight, LT("利用する銀行を選びましょう"), 8, 2, 2, 0);
				int rowY = box[WNDRET_BOX_TOP] + 5;
				int rowHeight = 60;
				int rowPitch = rowHeight + 3;
				// With three rows, the pitch shrinks to 61 and the first row moves up 2 pixels so
				// that the rows fit the shortened window.
				if (list1_.Length == 3)
				{
					rowPitch = rowHeight + 1;
					rowY -= 2;
				}
				for (int k = 0; k < list1_.Length; k++)
				{
					BankData bankData = apdat_.bankData_[list1_[k]];
					apdat_.DrawBox(g, box[WNDRET_BOX_LEFT], rowY, box[WNDRET_BOX_RIGHT] - 1, rowY + rowHeight - 1, 0, false);
					int width = 50;
					int labelLeft = box[WNDRET_BOX_LEFT] + width;
					// The clip keeps the bank image and resident inside the 50-pixel picture cell
					// on the left of the row.
					g.SetClip(box[WNDRET_BOX_LEFT] + 1, rowY + 1, width, rowHeight - 2);
					apdat_.resGame_.DrawSeb(g, box[WNDRET_BOX_LEFT], rowY, 34, bankData.id_);
					if (!bankData.Check(2))
					{
						apdat_.DrawResident(g, box[WNDRET_BOX_LEFT] + width / 2 - 10, rowY + rowHeight - 4, 2, loopCounter_ / 10 % 2, apdat_.characters_[bankData.chara_].talk_);
					}
					if (bankData.new_)
					{
						apdat_.resCom_.DrawSeb(g, box[WNDRET_BOX_LEFT] + 3, rowY + 2, AppData.RESCOM_NEW);
						// Drawing the NEW badge also records the bank id in newFlag_, so the form
						// can tell which banks have had the badge shown.
						newFlag_[bankData.id_] = true;
					}
					g.ClearClip();
					g.SetColor(AppData.COLOR_RULED_LINE);
					g.DrawLine(box[WNDRET_BOX_LEFT] + width, rowY + 1, box[WNDRET_BOX_LEFT] + width, rowY + rowHeight - 2, 1f);
					apdat_.DrawBoxRing(g, box[WNDRET_BOX_LEFT], rowY, rowY + rowHeight - 1);
					int plateX = labelLeft + 2;
					int plateY = rowY + 2;
					int plateWidth = box[WNDRET_BOX_RIGHT] - 2 - plateX;
					// The name plate is built from a middle tile repeated across the width less 6
					// pixels, then a left cap (sprite 1) and a right cap (sprite 3) drawn over its
					// ends.
					apdat_.DrawSebRepeat(g, apdat_.resGame_, plateX + 3, plateY, 33, 2, plateWidth - 6);
					apdat_.resGame_.DrawSeb(g, plateX, plateY, 33, 1);
					apdat_.resGame_.DrawSeb(g, plateX + plateWidth - 3, plateY, 33, 3);
					g.SetColor(255, 255, 255);
					g.DrawString(bankData.name_, plateX + plateWidth / 2, plateY + 3, 2);
					int textLeft = box[WNDRET_BOX_LEFT] + width + 10;
					width = box[WNDRET_BOX_RIGHT] - 10 - textLeft;
					int midX = box[WNDRET_BOX_RIGHT] - 70;
					bool inDebt = bankData.CheckDebt();
					// Each row takes one of three layouts: Check(2) with debt and a positive
					// supplementary debt shows the remaining amount, the rate and a borrow button;
					// other debt shows the deadline and a repay button; and no debt shows the
					// term, the rate, the loan amount and a borrow button.
					if (bankData.Check(2) && inDebt && bankData.sofcoSuppleDebt_ > 0L)
					{
						int textY = rowY + 26;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,,+1"), LT("残り"), textLeft, textY);
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,,+1"), YEN(bankData.sofcoDebt_), midX - 5, textY, 4);
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-6,+1"), LT("金利"), midX + 5, textY);
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,+6,+1"), bankData.GetRate() + "%", box[WNDRET_BOX_RIGHT] - 10, textY, 4);
						textY += 17;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,,+1"), LT("借入"), textLeft, textY);
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,,+1"), YEN(bankData.sofcoSuppleDebt_), midX - 5, textY, 4);
						g.SetColor(30, 30, 30);
						DrawSelect(g, LT("借りる"), midX + 5, textY, box[WNDRET_BOX_RIGHT] - 10 - (midX + 5), 2, select_ == k, select_ == k);
					}
					else if (inDebt)
					{
						int textY = rowY + 26;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-6,+1"), LT("期限"), textLeft, textY);
						int repayDate = bankData.repayDate_;
						g.SetColor(30, 30, 30);
						if (bankData.Check(2))
						{
							g.DrawString(LF("10,,+1"), "--------", midX - 5, textY, 4);
						}
						else
						{
							// repayDate is read as year times 100 plus month, both from zero, so
							// 305 is shown as year 4, month 6.
							g.DrawString(LF("10,,+1"), LT("<0>年<1>月", repayDate / 100 + 1 + "\t" + (repayDate % 100 + 1)), midX - 5, textY, 4);
						}
						if (bankData.CheckDebt())
						{
							if (apdat_.save_.ints[8] == 1)
							{
								g.SetColor(255, 255, 0);
								g.DrawStringBold(LF("10,,+1"), LT("融資中"), midX + 5 + (box[WNDRET_BOX_RIGHT] - 10 - (midX + 5)) / 2, textY, Graphics.GetColorOfRGB(60, 60, 0), 2);
							}
							else
							{
								g.SetColor(60, 60, 0);
								g.DrawString(LF("10,,+1"), LT("融資中"), midX + 5 + (box[WNDRET_BOX_RIGHT] - 10 - (midX + 5)) / 2, textY, 2);
							}
						}
						textY += 17;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-6,+1"), LT("返済"), textLeft, textY);
						// The repay amount is drawn in red when CheckMoney says current funds
						// cannot cover it.
						long repayAmount = bankData.Check(2) ? bankData.sofcoDebt_ : bankData.repay_;
						g.SetColor(30, 30, 30);
						if (!apdat_.CheckMoney(repayAmount))
						{
							g.SetColor(255, 0, 0);
						}
						g.DrawString(LF("10,,+1"), YEN(repayAmount), midX - 5, textY, 4);
						g.SetColor(30, 30, 30);
						DrawSelect(LF("11,,"), g, LT("返す"), midX + 5, textY, box[WNDRET_BOX_RIGHT] - 10 - (midX + 5), 2, select_ == k, select_ == k);
					}
					else
					{
						int textY = rowY + 26;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-6,+1"), LT("期限"), textLeft, textY);
						g.SetColor(30, 30, 30);
						if (bankData.Check(2))
						{
							g.DrawString(LF("10,,+1"), "--------", midX - 5, textY, 4);
						}
						else
						{
							g.DrawString(LF("10,,+1"), LT("<0>年間", bankData.year_), midX - 5, textY, 4);
						}
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-6,+1"), LT("金利"), midX + 5, textY);
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,+6,+1"), bankData.GetRate() + "%", box[WNDRET_BOX_RIGHT] - 10, textY, 4);
						textY += 17;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-6,+1"), LT("借入"), textLeft, textY);
						long loanAmount = bankData.Check(2) ? bankData.sofcoSuppleDebt_ : bankData.debt_;
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,,+1"), YEN(loanAmount), midX - 5, textY, 4);
						g.SetColor(30, 30, 30);
						DrawSelect(LF("11,,"), g, LT("借りる"), midX + 5, textY, box[WNDRET_BOX_RIGHT] - 10 - (midX + 5), 2, select_ == k, select_ == k);
					}
					rowY += rowPitch;
					// The touch key combines TOUCHKEY_SELECT with the row index k, so each bank
					// row's button can be told apart.
					GameView.AddTouch(g, 2, midX + 5, rowY, box[WNDRET_BOX_RIGHT] - 10 - (midX + 5), 2, TOUCHKEY_SELECT | k, TouchOption.Create(256).Margin(20, 10, 40, 0));
				}
				rowY = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
			}
			else if (type_ == TYPE_MAKE_MAGAZINE)
			{
				// The magazine name comes from save_.ints[24] + 1.
				string name = Magazine.GetName(apdat_.save_.ints[24] + 1);
				int[] box = DrawWindow(g, 218, 186, LT("雑誌発行記事の設定", name), 8, 8, 21, WNDFLAG_BOX);
				int edgeX = box[WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				y = box[WNDRET_BOX_TOP] + 8;
				// DrawScene returns the drawn scene's size: index 0 is used as its width to place
				// the info column, and index 1 as its height to place the setting rows.
				int[] scene = apdat_.DrawScene(g, box[WNDRET_BOX_LEFT] + 10, box[WNDRET_BOX_TOP] + 5, 50, area_.image_);
				int x = box[WNDRET_BOX_LEFT] + 10 + scene[0];
				int infoY = box[WNDRET_BOX_TOP] + 5 + 3;
				g.SetColor(60, 100, 200);
				g.DrawString(LF("10,-7,+1"), LT("読者層 "), x + 10, infoY);
				string tendText = Magazine.GetTendText(apdat_.magazineTendency_[0], apdat_.magazineTendency_[1]);
				int tendWidth = g.GetFont(null).StringWidth(tendText);
				g.SetColor(30, 30, 30);
				if (!Jp())
				{
					g.DrawString(LF("10,,+1"), tendText, box[WNDRET_BOX_RIGHT] - 3, infoY, 4);
				}
				else
				{
					g.DrawString(tendText, box[WNDRET_BOX_RIGHT] - 10 - tendWidth, infoY);
				}
				infoY += 17;
				for (int l = 0; l < 2; l++)
				{
					int[] area = apdat_.GetEvenlyDivisionArea(x + 10, box[WNDRET_BOX_RIGHT] - 10, 5, l, 2);
					if (l == 0)
					{
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-7,+1"), LT("広告"), area[0], infoY);
						int adCount = 0;
						// Advertisement and serial slots holding -1 are empty and are not counted.
						for (int m = 0; m < apdat_.magazineAdvertisements_.Length; m++)
						{
							if (apdat_.magazineAdvertisements_[m] != -1)
							{
								adCount++;
							}
						}
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,-7,+1"), LT("<0>枠", adCount), area[1], infoY, 4);
					}
					else
					{
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,,+1"), LT("連載"), area[0], infoY);
						int serialCount = 0;
						for (int n = 0; n < apdat_.magazineSerials_.Length; n++)
						{
							if (apdat_.magazineSerials_[n] != -1)
							{
								serialCount++;
							}
						}
						g.SetColor(30, 30, 30);
						g.DrawString(LF("10,+7,+1"), LT("<0>枠", serialCount), area[1], infoY, 4);
					}
				}
				infoY += 17;
				// The displayed cost is the sum of the area, theme and keyword costs plus GetCost
				// of each filled serial slot, and it is drawn in red when CheckMoney fails.
				int cost = area_.cost_ + theme_.cost_ + keyword_.cost_;
				for (int index = 0; index < apdat_.magazineSerials_.Length; index++)
				{
					if (apdat_.magazineSerials_[index] != -1)
					{
						cost += apdat_.serialData_[apdat_.magazineSerials_[index]].GetCost();
					}
				}
				g.SetColor(60, 100, 200);
				g.DrawString(LF("10,-7,+1"), LT("費用"), x + 10, infoY);
				if (apdat_.CheckMoney(cost))
				{
					g.SetColor(30, 30, 30);
				}
				else
				{
					g.SetColor(255, 0, 0);
				}
				g.DrawString(LF("10,+7,+1"), YEN(cost), box[WNDRET_BOX_RIGHT] - 10, infoY, 4);
				// int.MaxValue marks that no setting row is selected, and the finger cursor is
				// drawn only if a row set the position.
				int cursorX = int.MaxValue;
				int cursorY = int.MaxValue;
				x = box[WNDRET_BOX_LEFT] + 15;
				edgeX = box[WNDRET_BOX_RIGHT] - 11;
				int rowHeight = 18;
				int rowGap = 2;
				y = box[WNDRET_BOX_TOP] + 5 + scene[1] + 8;
				for (int row = 0; row < 4; row++)
				{
					g.SetColor(60, 100, 200);
					if (row == 0)
					{
						g.DrawString(LF("10,-2,+1"), LT("取材先 "), x, y);
					}
					else if (row == 1)
					{
						g.DrawString(LF("10,-2,+1"), LT("テーマ"), x, y);
					}
					else if (row == 2)
					{
						g.DrawString(LF("10,-2,+1"), LT("切り口"), x, y);
					}
					else if (row == 3)
					{
						g.DrawString(LF("10,-2,+1"), LT("担当班"), x, y);
					}
					g.SetColor(200, 200, 180);
					g.DrawRect2(x - 5, y - 3, edgeX + 2 - (x - 5), 18f);
					g.DrawRect2(x - 5, y - 3, 46f, 18f);
					int iconX = x + 36 + 5 + 5;
					int textColor = Graphics.GetColorOfRGB(30, 30, 30);
					if (select_ == row)
					{
						g.SetColor(AppData.COLOR_SELECT_BG);
						// The highlight is filled only over the value part of the selected row, to
						// the right of its 46-pixel label cell.
						g.FillRectPoint(x + 36 + 5 + 1, y - 2 + 1, edgeX + 1 - 1, y + 12 + 2 - 1);
						textColor = AppData.COLOR_SELECT_TEXT;
						cursorX = edgeX;
						cursorY = y;
					}
					GameView.AddTouch(g, 2, iconX - 4, y - 2 + 1, edgeX + 2 - (x - 5) - 46 - 3, 14, TOUCHKEY_SELECT | row, TouchOption.Create(256).Margin(5, 20, 3, 4));
					if (row == 0)
					{
						apdat_.DrawAreaIcon(g, iconX, y - 2, area_.id_);
						g.SetColor(textColor);
						g.DrawString(LF("11,,"), area_.name_, iconX + 20, y);
					}
					else if (row == 1)
					{
						apdat_.resCom_.DrawSeb(g, iconX, y - 2, AppData.RESCOM_ICON, theme_.icon_);
						g.SetColor(textColor);
						g.DrawString(LF("11,,"), theme_.name_, iconX + 20, y);
					}
					else if (row == 2)
					{
						apdat_.resCom_.DrawSeb(g, iconX, y - 2, AppData.RESCOM_ICON, keyword_.icon_);
						g.SetColor(textColor);
						g.DrawString(LF("11,,"), keyword_.name_, iconX + 20, y);
					}
					else if (row == 3)
					{
						int featureTeams = 0;
						int adTeams = 0;
						// Only characters with state_ 2 are counted, split by charge_ into feature
						// teams (0) and advertising teams (1); other charge_ values are not
						// counted.
						for (int index = 0; index < apdat_.characters_.Length; index++)
						{
							Character member = apdat_.characters_[index];
							if (member.state_ != 2)
							{
								continue;
							}
							if (member.charge_ == 0)
							{
								featureTeams++;
							}
							if (member.charge_ == 1)
							{
								adTeams++;
							}
						}
						int[] area = apdat_.GetEvenlyDivisionArea(iconX + 10, edgeX - 10, 10, 0, 2);
						g.SetColor(textColor);
						g.DrawString(LF("11,-5,"), LT("特集"), area[0], y);
						g.DrawString(LF("11,,"), LT("<0>班", featureTeams), area[1], y, 4);
						area = apdat_.GetEvenlyDivisionArea(iconX + 10, edgeX - 10, 10, 1, 2);
						g.SetColor(AppData.COLOR_RULED_LINE);
						g.DrawLine(area[0] - 6, y, area[0] - 6, y + 11, 1f);
						g.SetColor(textColor);
						g.DrawString(LF("11,,"), LT("広告"), area[0], y);
						g.DrawString(LF("11,,"), LT("<0>班", adTeams), area[1], y, 4);
					}
					y += rowHeight + rowGap;
				}
				if (cursorX != int.MaxValue)
				{
					apdat_.resCom_.DrawSeb(g, cursorX + 7, cursorY + 6, AppData.RESCOM_FINGER_L);
				}
				y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				// select_ 4 refers to the start command below the four setting rows (0 to 3).
				bool selected = select_ == 4;
				if (selected)
				{
					g.SetColor(60, 100, 200);
				}
				else
				{
					g.SetColor(0, 0, 0);
				}
				int[] command = DrawCommand(g, LT("制作開始"), 120, y, 2, selected, selected);
				GameView.AddTouch(g, 3, command[0], command[1], command[2], command[3], 131076, TouchOption.Create(256).Margin(50, 50, 5, 20));
			}
			else if (type_ == TYPE_MAGAZINE_FINISH || type_ == TYPE_MAGAZINE_INFO)
			{
				string title = LT("雑誌の完成");
				if (type_ == TYPE_MAGAZINE_INFO)
				{
					title = LT("制作中の雑誌情報");
				}
				int[] box = DrawWindow(g, 218, 181, title, 8, 4, 21, WNDFLAG_BOX);
				int left = box[WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				int columnLeft = box[WNDRET_BOX_LEFT] + 70;
				// The article list scrolls with four visible lines out of qlist1_.Length, and
				// scrollValue_ is the index of the first visible item.
				DrawScroll(g, box, qlist1_.Length, 4, 0, TOUCHKEY_SELECT);
				y = box[WNDRET_BOX_TOP] + 10;
				int bookX = left;
				int bookY = y;
				apdat_.resCom_.DrawSeb(g, bookX, bookY, AppData.RESCOM_BOOK_SMALL);
				apdat_.DrawBook(g, bookX + 8, bookY + 3, magazine_.GetBookDesign(), apdat_.areaData_[magazine_.area_].image_, false);
				int itemX = columnLeft;
				int itemY = bookY;
				// Each main parameter is drawn with an icon, a label and a number, 44 pixels
				// apart.
				for (int index = 0; index < Magazine.MAIN_PARAMS.Length; index++)
				{
					int param = Magazine.MAIN_PARAMS[index];
					apdat_.resCom_.DrawSeb(g, itemX, itemY, AppData.RESCOM_ICON, Magazine.PARAMICONS[param]);
					apdat_.resCom_.DrawSeb(g, itemX + 1, itemY + 19, AppData.RESCOM_PARAM_STR, param);
					apdat_.DrawArticleNum(g, AppData.RESCOM_NUM13, magazine_.params_[param], itemX + 36, itemY + 30, 4);
					itemX += 44;
				}
				itemX = columnLeft;
				itemY = bookY + 48;
				// Each qlist1_ item holds a kind (0 feature, 1 advertisement, 2 serial), an index
				// into the magazine's list for that kind, and a flag; a zero flag starts a new
				// group.
				for (int line = 0; line < 4; line++, itemY += 21)
				{
					int itemIndex = scrollValue_ + line;
					if (itemIndex >= qlist1_.Length)
					{
						// An index past the end is skipped, but the for step still advances itemY.
						continue;
					}
					int[] item = qlist1_[itemIndex];
					// The separator line and category label are drawn at the first visible line
					// and at each group start, so a group cut by scrolling still shows its label.
					if (line == 0 || item[2] == 0)
					{
						g.SetColor(161, 216, 244);
						g.DrawLine(box[WNDRET_BOX_LEFT] + 1, itemY, box[WNDRET_BOX_RIGHT] - 2, itemY, 1f);
					}
					int articleIndex = item[1];
					if (line != 0 && item[2] != 0)
					{
						// A group continuation is drawn 2 pixels higher, and because itemY keeps
						// this change, every later line also moves up; one continuation line sits
						// 19 pixels below the previous line instead of 21.
						itemY -= 2;
					}
					int textY = itemY + 5;
					if (item[0] == 0)
					{
						if (line == 0 || item[2] == 0)
						{
							apdat_.resCom_.DrawSeb(g, left - ((!Jp()) ? 6 : 0), textY - 2, AppData.RESCOM_FEATURE_STR);
						}
						apdat_.DrawAreaIcon(g, itemX - 12 - ((!Jp()) ? 6 : 0), textY - 2, magazine_.area_);
						g.SetColor(30, 30, 30);
						if (!Language.Japanese())
						{
							// Text that is not Japanese goes through TextLayout in a 130 by 20
							// box, presumably so that longer feature names can wrap.
							TextLayout.Draw(g, magazine_.featureName_, itemX - 12 + 20 - 8, textY - 4, 130f, 20f, Graphics.GetColorOfRGB(30, 30, 30), 1, 34);
						}
						else
						{
							g.DrawString(LF("10,-8,+1"), magazine_.featureName_, itemX - 12 + 20, textY);
						}
					}
					else if (item[0] == 1)
					{
						if (line == 0 || item[2] == 0)
						{
							apdat_.resCom_.DrawSeb(g, left - ((!Jp()) ? 6 : 0), textY - 2, AppData.RESCOM_ADVERTISE_STR);
						}
						int[] ad = magazine_.advertiseArticle_[articleIndex];
						SpotData spot = apdat_.spotData_[ad[0]];
						apdat_.DrawSpotIcon(g, itemX + 2 - ((!Jp()) ? 15 : 0), textY, spot, false, false);
						g.SetColor(0, 152, 230);
						g.DrawString(LF("10,-16,+1"), spot.short_, itemX + 20, textY);
						apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 10 - 26, textY + 1, AppData.RESCOM_PARAM_STR, 3, 4);
						apdat_.DrawNumImage(g, AppData.RESCOM_NUM20, ad[1], box[WNDRET_BOX_RIGHT] - 10, textY, 0, 4);
					}
					else if (item[0] == 2)
					{
						if (line == 0 || item[2] == 0)
						{
							apdat_.resCom_.DrawSeb(g, left - ((!Jp()) ? 6 : 0), textY - 2, AppData.RESCOM_SERIAL_STR);
						}
						SerialData serial = apdat_.serialData_[magazine_.serials_[articleIndex]];
						apdat_.DrawSerialIcon(g, itemX + 1 - ((!Jp()) ? 15 : 0), textY - 1, serial.id_);
						g.SetColor(30, 30, 30);
						// A serial is drawn in grey when CheckTransportSerial returns false for
						// its slot.
						if (!magazine_.CheckTransportSerial(articleIndex))
						{
							g.SetColor(128, 128, 128);
						}
						g.DrawString(LF("10,-16,+1"), serial.name_, itemX + 20, textY);
					}
				}
				y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				// Parameter 3 is shown in the footer with its own icon and a red label, separate
				// from the main parameter row.
				apdat_.resCom_.DrawSeb(g, box[WNDRET_BOX_LEFT] + 13, y - 3, AppData.RESCOM_ICON, Magazine.PARAMICONS[3]);
				g.SetColor(255, 0, 0);
				g.DrawString(LT("誤植"), box[WNDRET_BOX_LEFT] + 35, y);
				apdat_.DrawArticleNum(g, AppData.RESCOM_NUM13, magazine_.params_[3], box[WNDRET_BOX_LEFT] + 90, y, 4);
				itemX = box[WNDRET_BOX_LEFT] + 90 + 10;
				g.SetColor(60, 100, 200);
				int[] command = DrawCommand(g, LT("発行する"), itemX + (box[WNDRET_BOX_RIGHT] - itemX) / 2, y, 2, true, 10, true);
				GameView.AddTouch(g, 2, command[0], command[1], command[2], command[3]);
			}
			else
			{
				// Every type not handled above is drawn by _draw4.
				_draw4(g);
			}
		}
	}
}

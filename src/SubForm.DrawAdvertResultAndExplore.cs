/*
 * Draws one sub-form window each frame, choosing the layout from type_: the advertising result
 * (page 0 shows ad fees with gauges, page 1 shows spot levels and experience), the explore-area
 * list, member selection, the exploration setup sheet, the animated exploration event, and the
 * exploration result; any other type is passed on to _draw7. Layout comes from the box rectangle
 * returned by DrawWindow, and the content comes from fields that other code fills, such as
 * clist1_, qlist1_, list1_, list2_, list5_, object_ and the apdat_ exploration state. Animation is
 * driven by the counters frame_, frame2_ and loopCounter_ together with mode_. Drawing is not free
 * of side effects: it registers touch regions through GameView.AddTouch, writes inputMode_,
 * select2_, switch1_ and exploreNewErase_, and advances the push-indicator animation.
 */
using main;
using surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.graph;

namespace form
{
public partial class SubForm : MyFormBase
{

/// <summary>
/// Each branch first calls DrawWindow and then positions everything from the returned wnd array,
/// using the WNDRET_* indices for the box edges. The result of one draw therefore depends only on
/// the current fields and counters, not on an earlier draw.
/// </summary>
private void _draw6(Graphics g) {
    if(type_ == TYPE_ADVERTISE_RESULT) {
        // The row count comes from page 0's list even when page 1 is shown, so the window keeps
        // the same height on both pages; the row lookup below guards against page 1 having fewer
        // entries.
        int size = clist1_[0].Length;
        // Every missing row below three takes 44 px off the window, the same pitch the row loop
        // uses. For example, size 2 gives 199 - 44 = 155 and size 3 gives the full 199.
        int height = 199 - (3 - size) * 44;
        int[] wnd = DrawWindow(g, 218, height, LT("<0> 広告効果", magazine_.GetName()), 8, 24, 21, WNDFLAG_BOX);
        int st_x = wnd[WNDRET_BOX_LEFT] + 10;
        int y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        // This recomputes the value set just above, so y is unchanged.
        y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        apdat_.resCom_.DrawSeb(g, wnd[WNDRET_BOX_LEFT], y - 2, AppData.RESCOM_ADVERTISE_STR);
        int x = wnd[WNDRET_BOX_LEFT] + 46;
        g.SetColor(60, 100, 200);
        if(page_ == 0) {
            // Non-Japanese text goes through TextLayout.Draw with a width limit so the longer
            // translation fits. Japanese text is centred between x and the box's right edge.
            if(!Language.Japanese()) {
                TextLayout.Draw(g, LT("記事の品質で広告料ｱｯﾌﾟ"), x, y - 2, 218 - (st_x + 25), 16, Graphics.GetColorOfRGB(60, 100, 200), 0, 34);
            }
            else {
                g.DrawString(LT("記事の品質で広告料ｱｯﾌﾟ"), x + (wnd[WNDRET_BOX_RIGHT] - x) / 2, y, 2);
            }
        }
        else {
            g.DrawString(LF("10,,+1"), LT("お店の知名度がｱｯﾌﾟ"), x + (wnd[WNDRET_BOX_RIGHT] - x) / 2, y, 2);
        }
        st_x = wnd[WNDRET_BOX_LEFT] + 10;
        y = wnd[WNDRET_BOX_TOP] + 12;
        // Each pass draws one spot row at a 44 px pitch; rows past the current page's list are
        // left blank but still get a separator line.
        for(int q = 0; q < size; ++q) {
            int lineY = y;
            // From the reads below, a row holds the spot index in [0], the current value in [1],
            // the gain to show as "+n" in [2], the fee in [3], and animation counters in [7] and
            // [9].
            int[] row = (q < clist1_[page_].Length) ? clist1_[page_][q] : null;
            if(row != null) {
                int x1 = st_x + 20;
                // x2 - x1 is 20 + 72 + 10 = 102, which becomes the gauge width w1.
                int x2 = x1 + 20 + 72 + 10;
                data.SpotData spot = apdat_.spotData_[row[0]];
                apdat_.DrawSpotIcon(g, x1 + 2, y - 1, spot, false, false);
                g.SetColor(30, 30, 30);
                g.DrawString(spot.name_, x1 + 24, y);
                if(page_ == 0) {
                    g.SetColor(60, 100, 200);
                    g.DrawString(LT("広告料"), wnd[WNDRET_BOX_RIGHT] - 20, lineY, 4);
                    lineY += 17;
                    g.SetColor(30, 30, 30);
                    // The fee turns blue once the value has reached the spot's expected amount.
                    if(row[1] >= spot.GetExpect()) {
                        g.SetColor(0, 0, 255);
                    }
                    g.DrawString(YEN(row[3], false), wnd[WNDRET_BOX_RIGHT] - 20, lineY, 4);
                    int gaugeX = x1;
                    int ty = lineY - 2;
                    int w1 = x2 - x1;
                    // The gauge frame is built from a left cap (frame 2), a middle repeated over
                    // w1 - 4 px (frame 3), and a right cap (frame 4).
                    apdat_.resCom_.DrawSeb(g, gaugeX, ty, AppData.RESCOM_POWER_GAUGE, 2);
                    apdat_.DrawSebRepeat(g, apdat_.resCom_, gaugeX + 3, ty, AppData.RESCOM_POWER_GAUGE, 3, w1 - (2 + 2));
                    apdat_.resCom_.DrawSeb(g, gaugeX + w1 - 1, ty, AppData.RESCOM_POWER_GAUGE, 4);
                    // Fill width is proportional to the value over the expected amount across the
                    // inner w1 - 2 px. With w1 = 102, row[1] = 30 and an expectation of 60, the
                    // fill is 30 * 100 / 60 = 50 px.
                    int dig = row[1] * (w1 - 2) / spot.GetExpect();
                    if(dig > 0) {
                        // The first part of the fill comes from sprite frame 5: one 1-px source
                        // column at the gauge's left edge, then up to x3 more columns taken from
                        // the next source column onward.
                        int[] sprite = apdat_.resCom_.seb[AppData.RESCOM_POWER_GAUGE].GetSprite(5, 0);
                        g.DrawImage(apdat_.resCom_.img[sprite[1]], gaugeX, ty, sprite[2], sprite[3], 1, sprite[5]);
                        // x3 is dig passed through ClampMax against the sprite width minus one, so
                        // this sprite covers only the start of the fill; whatever is left in dig
                        // goes to the repeated frame 6 below.
                        int x3 = AppData.ClampMax(dig, sprite[4] - 1);
                        if(x3 > 0) {
                            g.DrawImage(apdat_.resCom_.img[sprite[1]], gaugeX + 1, ty, sprite[2] + 1, sprite[3], x3, sprite[5]);
                        }
                        dig -= x3;
                    }
                    if(dig > 0) {
                        apdat_.DrawSebRepeat(g, apdat_.resCom_, gaugeX + 3, ty, AppData.RESCOM_POWER_GAUGE, 6, dig);
                    }
                    // When the value reaches the expectation, frame 7 is drawn over the right cap.
                    if(row[1] >= spot.GetExpect()) {
                        apdat_.resCom_.DrawSeb(g, gaugeX + w1 - 1, ty, AppData.RESCOM_POWER_GAUGE, 7);
                    }
                    apdat_.DrawNumImage(g, AppData.RESCOM_NUM20, row[1], gaugeX + w1 - 26, ty + 3, 0, 4);
                    int f = row[2];
                    // The "+n" gain appears only after frame_ passes 5, and its x offset comes
                    // from Graph.Easing with -10 and 0 as the start and end values over 5 frames.
                    if(f != 0 && frame_ > 5) {
                        int plusX = gaugeX + w1 - 26 + 3 + Graph.Easing(-10, 0, 5, frame_ - 5, 80);
                        g.SetColor(0, 0, 255);
                        g.DrawString("+" + f, plusX, ty + 3);
                    }
                    // This is the percentage of the expectation. For example, 45 of 60 gives 75.
                    // It is drawn only when positive and only when no gain is being shown in
                    // row[2].
                    int ratio = row[1] * 100 / spot.GetExpect();
                    if((ratio > 0) && (row[2] == 0)) {
                        x1 = wnd[WNDRET_BOX_RIGHT] - 10;
                        // row[9] feeds the easing that offsets the percentage vertically, so it
                        // moves into place as that counter advances.
                        lineY = y + 17 + 4 + Graph.Easing(3, 0, 2, row[9], 0);
                        apdat_.DrawNumImage(g, AppData.RESCOM_NUM2, string.Empty, ratio, ":", x1, lineY, 0, 2);
                        apdat_.resCom_.DrawSebAnchor(g, x1, lineY - 9, AppData.RESCOM_PARAM_UP_DOWN, 0, 2);
                    }
                    // loopCounter_ / 10 % 2 switches between 0 and 1 every 10 ticks and gives the
                    // resident's talk animation two steps.
                    apdat_.DrawResident(g, st_x + 4, y + 34, 2, loopCounter_ / 10 % 2, apdat_.characters_[spot.chara_].talk_);
                    // While mode_ is 1, a coin animation runs for the first 14 values of frame2_,
                    // stepping one sprite frame every 2 ticks and wrapping at the sprite's frame
                    // count.
                    if((mode_ == 1) && (frame2_ < 14)) {
                        apdat_.resCom_.DrawSebAnchor(g, (st_x + 4) - 1, (y + 3) + main.Util.Easing2(16, -6, 17, frame2_, 80), AppData.RESCOM_MONEY, frame2_ / 2 % apdat_.resCom_.seb[AppData.RESCOM_MONEY].GetMaxFrame(), 66);
                    }
                }
                else if(page_ == 1) {
                    // The level label uses sprite frame 0 for the zh-CN language code and frame 3
                    // for every other language.
                    int unit = (Language.GetLanguageCode() == "zh-CN") ? 0 : 3;
                    apdat_.resCom_.DrawSebAnchor(g, wnd[WNDRET_BOX_RIGHT] - 33, lineY, AppData.RESCOM_LEVEL, unit, 4);
                    // At max level the number shifts 2 px left. When row[9] is non-zero, it is
                    // lifted by an easing driven by row[9] - 1.
                    apdat_.DrawSpotLevel(g, wnd[WNDRET_BOX_RIGHT] - 33 + 5 - (spot.CheckLevelMax() ? 2 : 0), lineY + 1 - ((row[9] == 0) ? 0 : main.Util.Easing2(0, 8, 8, row[9] - 1, 80)), spot.level_);
                    // The fireworks play while row[9] - 1 still indexes a frame of the fireworks
                    // sprite, so they stop by themselves after one pass.
                    if((row[9] != 0) && (row[9] - 1 < apdat_.resCom_.seb[AppData.RESCOM_FIREWORKS].GetMaxFrame())) {
                        apdat_.resCom_.DrawSeb(g, wnd[WNDRET_BOX_RIGHT] - 33 + 10, lineY + 5, AppData.RESCOM_FIREWORKS, row[9] - 1);
                    }
                    lineY += 17;
                    int rx = wnd[WNDRET_BOX_RIGHT] - 5 - 24 - 2;
                    g.SetColor(30, 30, 30);
                    // The "current/next" experience text is left out at max level.
                    if(!spot.CheckLevelMax()) {
                        g.DrawString((row[1] + "/") + spot.GetNextExp(), rx, lineY, 4);
                    }
                    int f = row[(2)];
                    if((f != 0) && (frame_ > 5)) {
                        int plusX = rx + 2 + Graph.Easing(-10, 0, 5, frame_ - 5, 80);
                        g.SetColor(0, 0, 255);
                        g.DrawString("+" + f, plusX, lineY);
                    }
                    // If GetNextExp reports -1, 100 is used as the gauge maximum instead; at max
                    // level the gauge is drawn full as 100/100 either way.
                    int next = spot.GetNextExp();
                    if(next == -1) {
                        next = 100;
                    }
                    if(spot.CheckLevelMax()) {
                        apdat_.DrawGauge(g, x1 - 2, lineY, rx - 48 - x1 + 2, 100, 100, 2);
                    }
                    else {
                        apdat_.DrawGauge(g, x1 - 2, lineY, rx - 48 - x1 + 2, row[1], next, 3);
                    }
                    apdat_.DrawResident(g, st_x + 4, y + 34, 2, loopCounter_ / 10 % 2, apdat_.characters_[spot.chara_].talk_);
                    // A positive row[7] adds a sprite above the resident's head, eased in by
                    // row[7] - 1.
                    if(row[(7)] > 0) {
                        apdat_.resGame_.DrawSeb(g, st_x + 4 - 1, (y + 34 - 28) + Graph.Easing(3, 0, 2, row[7] - 1, 0), 22, 2);
                    }
                }
            }
            // A separator is drawn under every row except the last, 35 px below the row's top.
            if(q < size - 1) {
                g.SetColor(AppData.COLOR_RULED_LINE);
                g.DrawLine(wnd[WNDRET_BOX_LEFT] + 2, y + 35, wnd[WNDRET_BOX_RIGHT] - 3, y + 35, 1f);
            }
            y += 44;
        }
        y = MyFormBase.GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
        // While mode_ is 1, the summary slides up inside a 14-px clip strip. py = y + 12 -
        // min(frame2_, 12), so at frame2_ = 4 the text sits 8 px down, and from frame 12 on it
        // rests at y.
        if((page_ == 0) && (mode_ == 1)) {
            g.SetClip(0, y - 1, 240, 14);
            int py = y + 12 - AppData.ClampMax(frame2_, 12);
            g.SetColor(30, 30, 30);
            // value1_ is the total fee received, formatted in the man-yen unit.
            g.DrawString2(LT("合計 <co=60,100,200><0></co> 受け取りました!!", YEN(value1_, "万円")), 120, py, 2);
            g.ClearClip();
            GameView.AddTouch(2);
        }
        else if((page_ == 1) && (mode_ == 1)) {
            g.SetClip(0, y - 1, 240, 14);
            int py = y + 12 - AppData.ClampMax(frame2_, 12);
            g.SetColor(30, 30, 30);
            // The two flags in list1_ pick one of four messages; which extra effects went up
            // depends on whether list1_[0], list1_[1], both or neither are positive.
            if(list1_ != null) {
                if((list1_[0] > 0) && (list1_[1] > 0)) {
                    g.DrawString2(LT("税収と文化度がアップしました!!"), 120, py, 2);
                }
                else if(list1_[0] > 0) {
                    g.DrawString2(LT("税収と広告料がアップしました!!"), 120, py, 2);
                }
                else if(list1_[1] > 0) {
                    g.DrawString2(LT("文化度と広告料がアップしました!!"), 120, py, 2);
                }
                else {
                    g.DrawString2(LT("お店の広告料がアップしました!!"), 120, py, 2);
                }
            }
            else if(value2_ > 0) {
                g.DrawString2(LT("お店の知名度がアップしました!!"), 120, py, 2);
            }
            else {
                g.DrawString2(LT("知名度に影響はありませんでした…"), 120, py, 2);
            }
            g.ClearClip();
            GameView.AddTouch(2);
        }
        // Each draw advances the push indicator's animation by one frame, so its speed is tied to
        // how often this method runs.
        if(switch1_) {
            apdat_.resCom_.DrawSeb(g, wnd[WNDRET_BOX_RIGHT], wnd[WNDRET_BOTTOM] - 3, AppData.RESCOM_PUSH);
            apdat_.resCom_.seb[AppData.RESCOM_PUSH].Frame();
        }
        GameView.AddTouch(2);
    }
    else if(type_ == TYPE_EXPLORE_AREA) {
        // page_ is the active tab, and tabs_.Length tells DrawWindow how many tabs to show.
        int[] wnd = DrawWindow(g, 218, 186, LT("探検地域の一覧"), 8, 24, 21, WNDFLAG_BOX, page_, tabs_.Length);
        int st_x = wnd[WNDRET_BOX_LEFT] + 10;
        int y = MyFormBase.GetBoxHeaderY(wnd[MyFormBase.WNDRET_BOX_TOP]);
        int tabnum = page_;
        // DrawScroll is given 6 visible rows, the same count the row loop below draws starting
        // from scrollValue_.
        DrawScroll(g, wnd, qlist1_.Length, 6, 0, TOUCHKEY_SELECT);
        y = MyFormBase.GetBoxHeaderY(wnd[MyFormBase.WNDRET_BOX_TOP]);
        g.SetColor(60, 100, 200);
        // Tab 0 labels the columns ratio and cost, while tab 1 labels them count and difficulty.
        if(tabnum == 0) {
            g.DrawString(LF(",+15,"), LT("探検率"), wnd[WNDRET_BOX_RIGHT] - 80 + 6, y, 4);
            g.DrawString(LT("費用"), wnd[WNDRET_BOX_RIGHT] - 10, y, 4);
        }
        else {
            g.DrawString(LF(",-5,"), LT("探検回数"), wnd[WNDRET_BOX_RIGHT] - 80 + 12, y, 4);
            g.DrawString(LT("難易度"), wnd[WNDRET_BOX_RIGHT] - 10, y, 4);
        }
        y = wnd[WNDRET_BOX_TOP] + 9;
        // At most six entries are drawn from scrollValue_, and the loop stops early at the end of
        // qlist1_.
        for(int index = scrollValue_; index < scrollValue_ + 6; ++index) {
            if(index >= qlist1_.Length) {
                break;
            }
            // Each qlist1_ entry is a pair: the area index into apdat_.areaData_, then the stage
            // within that area.
            int areaId = qlist1_[index][0];
            int stage = qlist1_[index][1];
            if(select_ == index) {
                g.SetColor(AppData.COLOR_SELECT_BG);
                g.FillRectPoint(st_x + 20 - 1, y - 1, wnd[WNDRET_BOX_RIGHT] - 10 + 1, y + 12 + 1);
            }
            // The touch key ORs the list index into TOUCHKEY_SELECT, so the handler can tell which
            // row was touched.
            GameView.AddTouch(g, 11, st_x + 20 - 2, y - 2, wnd[WNDRET_BOX_RIGHT] - 10 - (st_x + 20 - 1) + 3, 8 * 2, TOUCHKEY_SELECT | index);
            int clr = AppData.COLOR_FONT_BLACK;
            if(select_ == index) {
                clr = AppData.COLOR_SELECT_TEXT;
            }
            g.SetColor(clr);
            data.AreaData area = apdat_.areaData_[areaId];
            apdat_.DrawAreaIcon(g, st_x, y - 2, area.id_);
            g.DrawString(LF("10,,+1"), area.GetName(stage), st_x + 20, y);
            if(tabnum == 0) {
                int exploreRatio = area.GetExploreRatio(stage);
                // A fully explored stage, at 100% or more, shows the solved stamp instead of a
                // percentage.
                if(exploreRatio >= 100) {
                    apdat_.resCom_.DrawSebAnchor(g, wnd[WNDRET_BOX_RIGHT] - 80, y - 2, AppData.RESCOM_SOLVED, 4);
                }
                else {
                    // In non-Japanese layouts the percentage moves 15 px right.
                    g.DrawString(LF("11,,"), area.GetExploreRatio(stage) + "%", wnd[WNDRET_BOX_RIGHT] - 80 + (!MyFormBase.Jp() ? 15 : 0), y, 4);
                }
                int cost = area.GetExploreCost(stage);
                // The cost is shown in red when CheckMoney reports it cannot be paid.
                if(!apdat_.CheckMoney(cost)) {
                    g.SetColor(255, 0, 0);
                }
                g.DrawString(LF("11,,"), YEN(cost), wnd[WNDRET_BOX_RIGHT] - 10, y, 4);
            }
            else if(tabnum == 1) {
                // A stage that has never been explored shows the "first time" label in red instead
                // of a count.
                if(area.exploreCount_[stage] == 0) {
                    g.SetColor(255, 0, 0);
                    g.DrawString(LF("11,,"), LT("初"), wnd[WNDRET_BOX_RIGHT] - 80, y, 4);
                }
                else {
                    g.SetColor(30, 30, 30);
                    g.DrawString(LF("11,,"), LT("<0>回", area.exploreCount_[stage]), wnd[WNDRET_BOX_RIGHT] - 80, y, 4);
                }
                g.SetColor(clr);
                int diff = area.GetDifficulty(stage);
                // num counts half stars. Each of the five slots draws an empty star, then a half
                // star if one half is left or a full star if two or more are left, and then uses
                // up 2. For example, num = 7 gives full, full, full, half, empty.
                int num = data.AreaData.GetDifficultStar(diff);
                for(int j = 0; j < 5; ++j) {
                    int x3 = wnd[WNDRET_BOX_RIGHT] - 10 - 60 + j * 12;
                    apdat_.resCom_.DrawSeb(g, x3, y - 1, AppData.RESCOM_STAR, 0);
                    if(num == 1) {
                        apdat_.resCom_.DrawSeb(g, x3, y - 1, AppData.RESCOM_STAR, 1);
                    }
                    else if(num >= 2) {
                        apdat_.resCom_.DrawSeb(g, x3, y - 1, AppData.RESCOM_STAR, 2);
                    }
                    num -= 2;
                }
            }
            // A row with the new flag gets a badge and is marked in exploreNewErase_. Only rows
            // that actually scroll into view get marked.
            if(area.exploreNew_[stage]) {
                apdat_.resCom_.DrawSeb(g, st_x - 6, y - 2, AppData.RESCOM_NEW);
                area.exploreNewErase_[stage] = true;
            }
            // The pointing finger is drawn only while this form is the top form.
            if(apdat_.IsTopForm(this) && (select_ == index)) {
                apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, st_x - 12, y + 6, apdat_.resCom_.img, -1);
            }
            y += 19;
        }
        y = MyFormBase.GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
        // The footer reads qlist1_[select_] without a range check, so select_ must index a valid
        // entry whenever this type is drawn.
        data.AreaData selectedArea = apdat_.areaData_[qlist1_[select_][0]];
        int selectedStage = qlist1_[select_][1];
        // The footer shows the two values the active tab's columns leave out: difficulty and count
        // on tab 0, ratio and cost on tab 1.
        if(tabnum == 0) {
            g.SetColor(60, 100, 200);
            g.DrawString(LT("難易度"), wnd[WNDRET_BOX_LEFT], y);
            int diff = selectedArea.GetDifficulty(selectedStage);
            int num = data.AreaData.GetDifficultStar(diff);
            for(int j = 0; j < 5; ++j) {
                int x1 = wnd[WNDRET_BOX_LEFT] + 40 + j * 13;
                // Non-Japanese layouts shift the stars 18 px right to make room for the longer
                // label.
                apdat_.resCom_.DrawSeb(g, x1 + (!MyFormBase.Jp() ? 18 : 0), y - 1, AppData.RESCOM_STAR, 0);
                if(num == 1) {
                    apdat_.resCom_.DrawSeb(g, x1 + (!MyFormBase.Jp() ? 18 : 0), y - 1, AppData.RESCOM_STAR, 1);
                }
                else if(num >= 2) {
                    apdat_.resCom_.DrawSeb(g, x1 + (!MyFormBase.Jp() ? 18 : 0), y - 1, AppData.RESCOM_STAR, 2);
                }
                num -= 2;
            }
            g.SetColor(60, 100, 200);
            g.DrawString(LT("探検回数"), wnd[WNDRET_BOX_RIGHT] - 30, y, 4);
            if(selectedArea.exploreCount_[selectedStage] == 0) {
                g.SetColor(255, 0, 0);
                g.DrawString(LT("初"), wnd[WNDRET_BOX_RIGHT], y, 4);
            }
            else {
                g.SetColor(30, 30, 30);
                g.DrawString(LT("<0>回", selectedArea.exploreCount_[selectedStage]), wnd[WNDRET_BOX_RIGHT], y, 4);
            }
        }
        else if(tabnum == 1) {
            g.SetColor(60, 100, 200);
            g.DrawString(LT("探検率"), wnd[MyFormBase.WNDRET_BOX_LEFT], y);
            int rt = selectedArea.GetExploreRatio(selectedStage);
            g.SetColor(30, 30, 30);
            if(rt < 100) {
                g.DrawString(LF(",+15,"), rt + "%", wnd[WNDRET_BOX_LEFT] + 70, y, 4);
            }
            else {
                apdat_.resCom_.DrawSebAnchor(g, wnd[WNDRET_BOX_LEFT] + 70, y - 2, AppData.RESCOM_SOLVED, 4);
            }
            g.SetColor(60, 100, 200);
            g.DrawString(LT("探検費用"), wnd[WNDRET_BOX_RIGHT] - 30 - 24, y, 4);
            g.SetColor(30, 30, 30);
            int cost = selectedArea.GetExploreCost(selectedStage);
            if(!apdat_.CheckMoney(cost)) {
                g.SetColor(255, 0, 0);
            }
            g.DrawString(YEN(cost), wnd[WNDRET_BOX_RIGHT], y, 4);
        }
    }
    else if(type_ == TYPE_EXPLORE_CHARA) {
        int[] wnd = DrawWindow(g, 218, 186, LT("参加者の選択"), 8, 24, 21, WNDFLAG_BOX, page_, tabs_.Length);
        int y = MyFormBase.GetBoxHeaderY(wnd[MyFormBase.WNDRET_BOX_TOP]);
        // The member list on the current tab is drawn by DrawCharaList, with selectList_ marking
        // which entries of list1_ are chosen.
        DrawCharaList(g, wnd, tabs_[page_], list1_, 6, selectList_);
        int max = apdat_.GetExplorerMax();
        int st_x = wnd[WNDRET_BOX_LEFT] + 5;
        y = wnd[WNDRET_BOX_BOTTOM] - 19;
        int cost = 0;
        int ba = 0;
        int total1 = 0;
        // selectList_ runs parallel to list1_. For the selected entries, this sums their explore
        // cost, their status 4 into total1, and counts them in ba.
        for(int c = 0; c < selectList_.Length; ++c) {
            if(!selectList_[c]) {
                continue;
            }
            cost = cost + apdat_.characters_[list1_[c]].GetExploreCost();
            total1 += apdat_.characters_[list1_[c]].GetStatus(4);
            ba++;
        }
        g.SetColor(AppData.COLOR_RULED_LINE);
        g.DrawLine(wnd[WNDRET_BOX_LEFT] + 1, y, wnd[WNDRET_BOX_RIGHT] - 2, y, 1f);
        y += 3;
        g.SetColor(60, 100, 200);
        g.DrawString(LF("10,+2,+1"), LT("計"), st_x + 1, y, 17);
        g.SetColor(AppData.COLOR_RULED_LINE);
        g.DrawLine(st_x + 14 + (!MyFormBase.Jp() ? 20 : 0), y - 3, st_x + 14 + (!MyFormBase.Jp() ? 20 : 0), (y - 4) + 19, 1f);
        g.DrawLine(st_x + 90, y - 3, st_x + 90, (y - 4) + 19, 1f);
        g.DrawLine(wnd[WNDRET_BOX_RIGHT] - 60, y - 3, wnd[WNDRET_BOX_RIGHT] - 60, (y - 4) + 19, 1f);
        int shiftX = 0;
        int shiftY = 0;
        // English pushes a smaller font and shifts the count, and the matching PopFont below must
        // stay under the same condition.
        if(MyFormBase.En()) {
            g.PushFont(10);
            shiftX = 20;
            shiftY = 1;
        }
        g.SetColor(30, 30, 30);
        // The selected count turns red when it exceeds GetExplorerMax.
        if(ba > max) {
            g.SetColor(200, 0, 0);
        }
        g.DrawString(ba, st_x + 40 + shiftX, y + shiftY, 4);
        g.SetColor(30, 30, 30);
        g.DrawString(LT("", max), st_x + 40 + shiftX, y + shiftY, 1);
        if(MyFormBase.En()) {
            g.PopFont();
        }
        g.DrawString(LF("10,,+1"), total1, wnd[WNDRET_BOX_RIGHT] - 65, y, 4);
        // The area's own explore cost for stage value1_ is added to the members' costs, and the
        // sum is red if unaffordable.
        cost = cost + area_.GetExploreCost(value1_);
        g.SetColor(30, 30, 30);
        if(!apdat_.CheckMoney(cost)) {
            g.SetColor(200, 0, 0);
        }
        g.DrawString(LF("10,,+1"), YEN(cost), wnd[WNDRET_BOX_RIGHT] - 10, y, 4);
        y = MyFormBase.GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
        g.SetColor(60, 100, 200);
        g.DrawString(LT("参加する人を選択してください"), 120, y, 2);
    }
    else if(type_ == TYPE_EXPLORE_EDIT) {
        // The page count passed is qlist1_.Length, so each page is one area/stage pair and page_
        // indexes qlist1_.
        int[] wnd = DrawWindow(g, 218, 186, LT("探検の実施"), 8, 8, 21, WNDFLAG_BOX, page_, qlist1_.Length);
        int y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        int px;
        int py;
        data.AreaData area = apdat_.areaData_[qlist1_[page_][0]];
        int stage = qlist1_[page_][1];
        y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        // Only this last assignment is used; the header position computed above is overwritten.
        y = wnd[WNDRET_BOX_TOP] + 8;
        int iconSize = 16;
        // The background sprite's entries [4] and [5] give its width and height. These size the
        // clip that keeps the stage marker inside a 1-px border.
        int[] bgSprite = apdat_.resScene_.seb[0].GetSprite(area.image_, 0);
        px = wnd[WNDRET_BOX_LEFT] + 5;
        py = y;
        int isW = bgSprite[4];
        int isH = bgSprite[5];
        apdat_.resScene_.DrawSeb(g, px, py, 0, area.image_);
        g.SetClip(px + 1, py + 1, isW - 2, isH - 2);
        // The stage marker moves 16 px per stage past stage 1, starting from the middle of the
        // image's bottom edge.
        apdat_.resExplore_.DrawSeb(g, (px + isW / 2 - 1) + (stage - 1) * 16, py + isH, 16, stage);
        g.ClearClip();
        if(area.exploreCount_[stage] == 0) {
            apdat_.resCom_.DrawSeb(g, px - 2, py - 2, AppData.RESCOM_NEW);
        }
        px = wnd[WNDRET_BOX_LEFT] + 5 + 85;
        py = y + 1;
        // mx is the centre of the value column: 36 px in from px plus half the space left to the
        // box's right edge.
        int mx = px + 36 + (wnd[WNDRET_BOX_RIGHT] - (px + 36)) / 2;
        g.SetColor(30, 30, 30);
        g.DrawString(area.GetName(stage), px + (wnd[WNDRET_BOX_RIGHT] - px) / 2, py, 2);
        py += iconSize + 2;
        g.SetColor(60, 100, 200);
        g.DrawString(LF(",-10,"), LT("探検率"), px, py);
        int exploreRatio = area.GetExploreRatio(stage);
        g.SetColor(30, 30, 30);
        if(exploreRatio < 100) {
            g.DrawString(area.GetExploreRatio(stage) + "%", mx, py, 2);
        }
        else {
            apdat_.resCom_.DrawSebAnchor(g, mx, py - 2, AppData.RESCOM_SOLVED, 2);
        }
        py += iconSize;
        g.SetColor(60, 100, 200);
        g.DrawString(LF(",-10,"), LT("難易度"), px, py);
        int diff = area.GetDifficulty(stage);
        int num = data.AreaData.GetDifficultStar(diff);
        // This uses the same half-star rule as the area list. Testing for a full star before a
        // half star gives the same result.
        for(int j = 0; j < 5; ++j) {
            int x1 = mx - 24 + j * 12;
            apdat_.resCom_.DrawSebAnchor(g, x1, py - 1, AppData.RESCOM_STAR, 0, 2);
            if(num >= 2) {
                apdat_.resCom_.DrawSebAnchor(g, x1, py - 1, AppData.RESCOM_STAR, 2, 2);
            }
            else if(num == 1) {
                apdat_.resCom_.DrawSebAnchor(g, x1, py - 1, AppData.RESCOM_STAR, 1, 2);
            }
            num -= 2;
        }
        py += iconSize;
        g.SetColor(60, 100, 200);
        g.DrawString(LF(",-10,"), LT("探検回数"), px, py);
        if(area.exploreCount_[stage] == 0) {
            g.SetColor(255, 0, 0);
            g.DrawString(LT("初"), mx, py, 2);
        }
        else {
            g.SetColor(30, 30, 30);
            g.DrawString(LT("<0>回", area.exploreCount_[stage]), mx, py, 2);
        }
        py = wnd[WNDRET_BOX_TOP] + 78;
        g.SetColor(AppData.COLOR_RULED_LINE);
        g.DrawLine(wnd[WNDRET_BOX_LEFT] + 1, py, wnd[WNDRET_BOX_RIGHT] - 1, py, 1f);
        py += 5;
        int max = apdat_.GetExplorerMax();
        // Explorer slots are 20 px apart up to GetExplorerMax; filled slots draw a member from
        // list2_ and the rest draw sprite 23.
        for(int i = 0; i < max; ++i) {
            int x = wnd[WNDRET_BOX_LEFT] + 15 + i * 20;
            int y1 = py + 30;
            if(i < list2_.Length) {
                data.Character member = apdat_.characters_[list2_[i]];
                apdat_.DrawHuman(g, x, y1, 3, apdat_.GetBodyFrame(3, loopCounter_), member.id_);
            }
            else {
                apdat_.resGame_.DrawSeb(g, x, y1, 23);
            }
        }
        px = wnd[WNDRET_BOX_LEFT] + 100;
        py += 2;
        g.SetColor(60, 100, 200);
        g.DrawString(LF(",-20,"), LT("参加者 "), px, py);
        g.SetColor(30, 30, 30);
        // DrawCommand returns the command's rectangle as x, y, width and height. That rectangle
        // becomes the touch area for select 0, which picks participants.
        int[] pos = DrawCommand(g, LT("<0>/<1>人", list2_.Length + "\t" + apdat_.GetExplorerMax()), wnd[WNDRET_BOX_RIGHT] - 10, py, 4, select_ == 0, 2, select_ == 0);
        GameView.AddTouch(g, 2, pos[0], pos[1], pos[2], pos[3], TOUCHKEY_SELECT, TouchOption.Create(0x100));
        py += 16;
        g.SetColor(60, 100, 200);
        g.DrawString(LF(",-20,"), LT("探検力"), px, py);
        // Explore power is the sum of status 4 over the chosen members, the same figure the
        // member-selection screen totals.
        int total = 0;
        for(int c = 0; c < list2_.Length; ++c) {
            total = total + apdat_.characters_[list2_[c]].GetStatus(4);
        }
        g.SetColor(30, 30, 30);
        g.DrawString(total, wnd[WNDRET_BOX_RIGHT] - 10, py, 4);
        py = wnd[WNDRET_BOX_BOTTOM] - 21;
        g.SetColor(AppData.COLOR_RULED_LINE);
        g.DrawLine(wnd[WNDRET_BOX_LEFT] + 1, py, wnd[WNDRET_BOX_RIGHT] - 1, py, 1f);
        py += 5;
        g.SetColor(60, 100, 200);
        g.DrawString(LT("合計費用"), wnd[WNDRET_BOX_LEFT] + 40, py);
        // The total cost comes from GetExploreCost over the area, stage and members, and it turns
        // red when unaffordable.
        int cost = apdat_.GetExploreCost(area, stage, list2_);
        g.SetColor(30, 30, 30);
        if(!apdat_.CheckMoney(cost)) {
            g.SetColor(255, 0, 0);
        }
        g.DrawString(YEN(cost), wnd[WNDRET_BOX_RIGHT] - 40, py, 4);
        y = MyFormBase.GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
        if(select_ == 1) {
            g.SetColor(60, 100, 200);
        }
        else {
            g.SetColor(0, 0, 0);
        }
        // The start command is select 1, and its touch uses its own fixed key instead of
        // TOUCHKEY_SELECT.
        int[] exec_pos = DrawCommand(g, LT("探検を開始する"), 120, y, 2, select_ == 1, 10, select_ == 1);
        GameView.AddTouch(g, 2, exec_pos[0], exec_pos[1], exec_pos[2], exec_pos[3], 0x20001, TouchOption.Create(0x100));
    }
    else if(type_ == TYPE_EXPLORE_EVENT) {
        int[] wnd = DrawWindow(g, 218, 186, LT("<0>の調査", area_.GetName(apdat_.exploreStage_)), 8, 8, 21, WNDFLAG_BOX);
        int y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        data.AreaData area = area_;
        data.ExploreEventData exploreEvent = exploreEvent_;
        y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        y = wnd[WNDRET_BOX_TOP] + 8;
        int roadX = wnd[WNDRET_BOX_LEFT] + 10;
        int roadY = wnd[WNDRET_BOX_TOP] + 10 + 20;
        int roadW = wnd[WNDRET_BOX_WIDTH] - 20;
        int roadH = 42;
        int roadBottom = roadY + roadH;
        // object_ must hold an int[] here. field[2] is the spot's position along the road, and
        // field[3] is its vertical offset from the road's bottom.
        int[] field = (int[])object_;
        // The view scrolls so that field[2] is centred: roadX + field[2] - sx always equals roadX
        // + roadW / 2.
        int sx = field[2] - roadW / 2;
        g.SetClip(roadX, roadY, roadW, roadH);
        int pat_width = apdat_.resExplore_.seb[0].GetSprite(area.exploreBg_, 0)[4];
        // Adding ten pattern widths keeps the left operand non-negative for modest negative
        // scrolls, because C# % keeps the sign of the dividend. For example, with width 64 and sx
        // = -20, (620) % 64 = 44.
        int shiftX = (sx + pat_width * 10) % pat_width;
        // The tiles start shiftX px left of roadX and cover roadW plus one extra tile, so no gap
        // shows at either edge.
        for(int q = 0; q < roadW + pat_width; q += pat_width) {
            apdat_.resExplore_.DrawSeb(g, roadX + q - shiftX, roadY, 0, area.exploreBg_);
        }
        pat_width = apdat_.resExplore_.seb[1].GetSprite(area.exploreRoad_, 0)[4];
        shiftX = (sx + pat_width * 10) % pat_width;
        for(int q = 0; q < roadW + pat_width; q += pat_width) {
            apdat_.resExplore_.DrawSeb(g, roadX + q - shiftX, roadY + roadH, 1, area.exploreRoad_);
        }
        // The spot marker is shown through mode_ 2 and hidden for the outcome modes 3 and 4.
        if(mode_ <= 2) {
            int x = roadX + field[2] - sx;
            int y1 = roadBottom + field[3];
            apdat_.resGame_.DrawSeb(g, x, y1, 23);
        }
        bool flash = false;
        int n = 0;
        // Members whose [1] is 0 are skipped, and n counts only the drawn ones, so the placement
        // stays packed.
        for(int q = 0; q < apdat_.exploreMembers_.Length; ++q) {
            if(apdat_.exploreMembers_[q][1] == 0) {
                continue;
            }
            data.Character member = apdat_.characters_[apdat_.exploreMembers_[q][0]];
            int x = roadX + roadW / 2;
            int y1 = roadBottom - 11;
            int drct = 1;
            // Members alternate sides and spread out in pairs. Even n goes left and odd n goes
            // right, at 18 + (n / 2) * 12 px, and each pair sits 6 px lower: n = 0 gives -18, n =
            // 1 gives +18, n = 2 gives -30 and 6 px down.
            x = x + ((n % 2 * 2) - 1) * (18 + n / 2 * 12);
            y1 = y1 + (n / 2 * 6);
            if(n % 2 == 1) {
                drct = 2;
            }
            int body = 2;
            int pose = 0;
            if(mode_ == 0) {
                body = 3;
                pose = apdat_.GetBodyFrame(body, loopCounter_);
            }
            else if(mode_ == 1) {
                // In mode 1 the members go through a set of poses: pose 0 until frame 5, pose 1
                // until frame 20, a loop through 2 to 5 until frame 58, then pose 1 again.
                if(frame_ < 5) {
                    body = 15;
                    pose = 0;
                }
                else if(frame_ < 20) {
                    body = 15;
                    pose = 1;
                }
                else if(frame_ < 58) {
                    // (frame_ - 20) % 10 % 4 gives the loop step. For example, frame_ 21 gives
                    // pose 3, which also sets flash, and frame_ 33 gives pose 5. A pose past the
                    // body's last frame falls back to 2.
                    int remainder = (frame_ - 20) % 10;
                    body = 15;
                    pose = 2 + remainder % 4;
                    if(pose >= apdat_.resBody_.seb[body].GetMaxFrame()) {
                        pose = 2;
                    }
                    if(pose == 3) {
                        flash = true;
                    }
                }
                else {
                    body = 15;
                    pose = 1;
                }
            }
            else if(mode_ == 2) {
                if(frame_ < 10) {
                    body = 15;
                    pose = 1;
                }
                else if(frame_ < 15) {
                    body = 15;
                    pose = 0;
                }
                else {
                    body = 3;
                    pose = 0;
                }
            }
            else if(mode_ == 3) {
                // In mode 3 the members keep their default pose for the first 10 frames, then play
                // body 25 counted from frame 10.
                if(frame_ > 10) {
                    body = 25;
                    pose = apdat_.GetBodyFrame(body, frame_ - 10);
                }
            }
            else if(mode_ == 4) {
                // In mode 4 the members fly apart along a parabola. x moves ±20 px per frame, and
                // y changes by frame_² - 20·frame_, which is -75 at frame 5 and reaches -100 at
                // frame 10 before falling back.
                x = x + ((n % 2 * 2) - 1) * 20 * frame_;
                y1 = y1 + ((-20 * frame_) + frame_ * frame_);
            }
            body = apdat_.GetRotateBody(body, drct);
            apdat_.DrawHuman(g, x, y1, body, pose, member.id_);
            n++;
        }
        int spotX = roadX + field[2] - sx;
        int spotY = roadBottom + field[3] - 10;
        // If list5_ is present, its [0] replaces the default spot height of 10 px above the
        // ground.
        if(list5_ != null) {
            spotY = roadBottom + field[3] - list5_[0];
        }
        if(mode_ == 0) {
            apdat_.resExplore_.DrawSeb(g, spotX, roadBottom + field[3], 19, 0);
            // The spot bobs with a small sine of loopCounter_ * 20, rounded through
            // main.Util.Around.
            apdat_.resExplore_.DrawSeb(g, spotX, spotY + main.Util.Around(FastMath.Sin(loopCounter_ * 20) * 1f), 12, 0);
        }
        else if(mode_ == 1) {
            apdat_.resExplore_.DrawSeb(g, spotX, roadBottom + field[3], 19, 0);
            // The investigation flash from pose 3 also switches the spot to frame 1 and nudges it
            // 1 px down.
            apdat_.resExplore_.DrawSeb(g, spotX, spotY + (flash ? 1 : 0), 12, flash ? 1 : 0);
        }
        else if(mode_ == 2) {
            int spotFrame = 0;
            // Mode 2 reads list5_[3] without a null check, so list5_ must be set before mode 2 is
            // drawn. A positive value switches to the opened frames.
            if(list5_[3] > 0) {
                spotFrame = 2;
            }
            apdat_.resExplore_.DrawSeb(g, spotX, roadBottom + field[3], 19, (spotFrame == 2) ? 1 : 0);
            apdat_.resExplore_.DrawSeb(g, spotX, spotY, 12, spotFrame);
        }
        if(mode_ == 3) {
            apdat_.DrawExploreEvent(g, spotX, spotY, frame_, exploreEvent);
            // The overlay effect plays only while frame_ is within sprite 15's frame count.
            if(frame_ < apdat_.resExplore_.seb[15].GetMaxFrame()) {
                apdat_.resExplore_.DrawSeb(g, spotX, spotY, 15, frame_);
            }
        }
        if((mode_ == 4) && (frame_ < apdat_.resExplore_.seb[14].GetMaxFrame())) {
            apdat_.resExplore_.DrawSeb(g, spotX, spotY - 20, 14, frame_);
        }
        // The clip is cleared before the border so that the 1-px frame drawn just outside the road
        // area shows.
        g.ClearClip();
        g.SetColor(83, 62, 47);
        g.DrawRect2(roadX - 1, roadY - 1, roadW + 2, roadH + 2);
        // The speech bubble appears only in mode 3, when the event has a character, and only for
        // frames 12 to 71.
        if(((mode_ == 3) && (exploreEvent.chara_ != -1)) && ((12 <= frame_) && (frame_ < 72))) {
            apdat_.DrawFukidashi(g, spotX, spotY - 30, 19, 20);
        }
        if(mode_ == 0) {
            int BG_COLOR = 0;
            int TEXT_COLOR = 1;
            int ry = roadY - 6;
            apdat_.DrawFukidashiWindow(g, 120, ry, 65 + (!MyFormBase.Jp() ? 38 : 0));
            ry -= 15;
            // GetExploreRatio turns the event and the data amount value3_ into the rate in [0] and
            // a flag in [2], which colours it red for -1, blue for 1 or dark otherwise.
            int[] exploreRatioDat = GetExploreRatio(exploreEvent_, value3_);
            g.SetColor(60, 100, 200);
            g.DrawString(LF("11,+15,"), LT("成功率"), 125, ry, 4);
            g.SetColor(30, 30, 30);
            if(exploreRatioDat[2] == -1) {
                g.SetColor(255, 0, 0);
            }
            else if(exploreRatioDat[2] == 1) {
                g.SetColor(0, 0, 255);
            }
            g.DrawString(LF("11,+15,"), exploreRatioDat[0] + "%", 155, ry, 4);
            y = wnd[WNDRET_BOX_BOTTOM] - 18 - 24;
            // Selecting the data box (select_ 2) forces select2_ to the value held in BG_COLOR,
            // which is 0.
            if(select_ == 2) {
                select2_ = BG_COLOR;
            }
            int X = 77, X2 = 160;
            // When select2_ is 0, the box is highlighted and two arrow touch areas are added. They
            // use frames 3 and 1 of the bar sprite and swing 1 px in opposite directions every 10
            // ticks.
            if(select2_ == BG_COLOR) {
                inputMode_ = true;
                g.SetColor(AppData.COLOR_SELECT_BG);
                g.FillRect(131, y - 6 - 15 + 1, 58, 21);
                GameView.AddTouch(g, 23, X + 40 - loopCounter_ / 10 % 2, y + 5 - 15, apdat_.resCom_.seb[AppData.RESCOM_BARW], 3, 16, TouchOption.Create().Margin(30, 30, 25, 25));
                GameView.AddTouch(g, 23, X2 + 40 + loopCounter_ / 10 % 2, y + 5 - 15, apdat_.resCom_.seb[AppData.RESCOM_BARW], 1, 18, TouchOption.Create().Margin(30, 30, 25, 25));
            }
            g.SetColor(60, 100, 200);
            g.DrawString(LF("11,,"), LT("消費データ"), 70, y - 15, 2);
            y += 20;
            for(int q = 0; q < 3; ++q) {
                if(q == 0) {
                    inputMode_ = false;
                    g.SetColor(30, 30, 30);
                    int[] pos = DrawCommand(g, LT("実行する"), 125 + (wnd[WNDRET_BOX_RIGHT] - 125) / 2, y, 2, select_ == 0 && select2_ == TEXT_COLOR, select_ == 0 && select2_ == TEXT_COLOR);
                    // Besides its select key, the execute touch carries TOUCHKEY_SELECT2 |
                    // TEXT_COLOR as an extra value. Its highlight needs select_ 0 together with
                    // select2_ equal to TEXT_COLOR.
                    GameView.AddTouch(g, 10, pos[0], pos[1], pos[2], pos[3], TOUCHKEY_SELECT | 0, TouchOption.Create(16).ExtendValues(TOUCHKEY_SELECT2 | TEXT_COLOR).Margin(20, 20, 0, 25));
                }
                else if(q == 1) {
                    inputMode_ = false;
                    g.SetColor(30, 30, 30);
                    int[] pos = DrawCommand(g, LT("先へ進む"), 115 + (wnd[WNDRET_BOX_LEFT] - 115) / 2, y, 2, select_ == 1 && select2_ == TEXT_COLOR, select_ == 1 && select2_ == TEXT_COLOR);
                    GameView.AddTouch(g, 10, pos[0], pos[1], pos[2], pos[3], TOUCHKEY_SELECT | 1, TouchOption.Create(16).ExtendValues(TOUCHKEY_SELECT2 | TEXT_COLOR).Margin(20, 20, 0, 25));
                }
                else if(q == 2) {
                    // Item 2 is an invisible five-space command placed 35 px higher, over the data
                    // box, so the box can be selected and touched like the other commands.
                    int[] pos = DrawCommand(g, "     ", 120 + (wnd[WNDRET_BOX_RIGHT] - 120) / 2, y - 35, 2, select_ == 2, false);
                    GameView.AddTouch(g, 10, pos[0], pos[1], pos[2], pos[3], TOUCHKEY_SELECT | 2, TouchOption.Create().Margin(0, 0, 5, 5));
                }
            }
            g.SetColor(247, 221, 177);
            g.DrawRect2(130, y - 6 - 15 - 20, 60, 23);
            apdat_.resCom_.DrawSeb(g, 134, y - 4 - 15 - 20, AppData.RESCOM_DATA, 0);
            // value3_ is the amount of data to spend, drawn right-aligned inside the box framed
            // just above.
            DrawInputValue(g, 185, y - 15 - 20, value3_, inputMode_, inputMode_, 3);
            y = MyFormBase.GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
            g.SetColor(60, 100, 200);
            if(select_ == 0) {
                g.DrawString(LT("タッチで調査を開始します"), 120, y, 2);
            }
            else if(select_ == 1) {
                g.DrawString(LT("今回は調査せずに先へ進みます"), 120, y, 2);
            }
            else if(select_ == 2) {
                g.DrawString(LT("たくさん使うと成功率アップ！"), 120, y, 2);
            }
        }
        else if(mode_ == 1) {
            y = wnd[WNDRET_BOX_BOTTOM] - 18 - 24 + 3;
            g.SetColor(30, 30, 30);
            g.DrawString(LT("調査中"), 120, y, 2);
            y += 18;
            int x = 120;
            // Progress is in thousandths over 60 frames. For example, frame_ 30 gives 500, half of
            // the 1000 maximum passed to DrawSeb.
            int width = frame_ * 1000 / 60;
            apdat_.resCom_.DrawSeb(g, x - 40, y, AppData.RESCOM_BAR, 0);
            apdat_.DrawSeb(g, x - 40, y, apdat_.resCom_.seb[AppData.RESCOM_BAR], apdat_.resCom_.img, 1, width, 1000);
        }
        else if(mode_ == 2) {
            y = wnd[WNDRET_BOX_BOTTOM] - 18 - 24 + 3;
            // The report line is shown only between frames 26 and 59 of mode 2.
            if((25 < frame_) && (frame_ < 60)) {
                g.SetColor(30, 30, 30);
                g.DrawString(LT("結果報告です.."), 120, y, 2);
            }
        }
        else if(mode_ == 3) {
            y = wnd[WNDRET_BOX_BOTTOM] - 18 - 24 + 3;
            g.SetColor(0, 0, 255);
            g.DrawString2(LT("調査成功!!"), 120, y, 2);
            // The found character's name and the touch to continue appear only after frame 25.
            if(25 < frame_) {
                g.SetColor(30, 30, 30);
                g.DrawString2(LT("<0>さんを発見しました", apdat_.characters_[exploreEvent.chara_].name_), 120, y + 16, 2);
                GameView.AddTouch(2);
            }
        }
        else if(mode_ == 4) {
            y = wnd[WNDRET_BOX_BOTTOM] - 18 - 24 + 3;
            g.SetColor(255, 0, 0);
            g.DrawString2(LT("調査失敗…"), 120, y, 2);
            if(25 < frame_) {
                g.SetColor(30, 30, 30);
                g.DrawString(LT("何も見つかりませんでした"), 120, y + 16, 2);
                GameView.AddTouch(2);
            }
        }
        if(switch1_) {
            apdat_.resCom_.DrawSeb(g, wnd[WNDRET_BOX_RIGHT] - 5, wnd[WNDRET_BOTTOM] - 3, AppData.RESCOM_PUSH);
            apdat_.resCom_.seb[AppData.RESCOM_PUSH].Frame();
        }
    }
    else if(type_ == TYPE_EXPLORE_RESULT) {
        data.AreaData area = apdat_.areaData_[apdat_.exploreArea_];
        int stage = apdat_.exploreStage_;
        int[] wnd = DrawWindow(g, 198, 166, LT("<0>の探検結果", area.GetName(stage)), 8, 24, 8, 0);
        int y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        y = MyFormBase.GetBoxHeaderY(wnd[WNDRET_BOX_TOP]);
        // A value of 0 in exploreFinishInfo_[0] means the goal was reached. Otherwise, progress is
        // explorePos_ as a percentage of the stage length; for example, 30 of 120 gives 25%.
        if(apdat_.exploreFinishInfo_[0] == 0) {
            g.SetColor(0, 0, 255);
            g.DrawString(LT("ゴールに到着しました!!"), 120, y, 2);
        }
        else {
            int ratio = apdat_.explorePos_ * 100 / area.GetExploreLength(stage);
            g.SetColor(0, 0, 0);
            g.DrawString(LT("<0>%まで進みました", ratio), 120, y, 2);
        }
        int roadX = wnd[WNDRET_BOX_LEFT];
        int roadY = wnd[WNDRET_BOX_TOP] + 5;
        int roadW = wnd[WNDRET_BOX_WIDTH];
        int roadH = 42;
        // With sx fixed at 0, shiftX works out to 0, so the tiles start exactly at roadX.
        int sx = 0;
        g.SetClip(roadX, roadY, roadW, roadH);
        int patWidth = apdat_.resExplore_.seb[0].GetSprite(area.exploreBg_, 0)[4];
        int shiftX = (sx + patWidth * 10) % patWidth;
        for(int q = 0; q < roadW + patWidth; q += patWidth) {
            apdat_.resExplore_.DrawSeb(g, roadX + q - shiftX, roadY, 0, area.exploreBg_);
        }
        patWidth = apdat_.resExplore_.seb[1].GetSprite(area.exploreRoad_, 0)[4];
        shiftX = (sx + patWidth * 10) % patWidth;
        for(int q = 0; q < roadW + patWidth; q += patWidth) {
            apdat_.resExplore_.DrawSeb(g, roadX + q - shiftX, roadY + roadH, 1, area.exploreRoad_);
        }
        for(int q = 0; q < apdat_.exploreMembers_.Length; ++q) {
            data.Character member = apdat_.characters_[apdat_.exploreMembers_[q][0]];
            // Members are centred on x = 120 at 24-px spacing; three members land at 96, 120 and
            // 144.
            int x = 120 - (apdat_.exploreMembers_.Length - 1) * 24 / 2 + q * 24;
            int[] info = apdat_.exploreFinishInfo_;
            int body = 24;
            int pose = 0;
            // The celebrating body 25 is used on reaching the goal or when info[0] is 1 and
            // info[2] is 1; otherwise body 31 plays.
            if((info[0] == 0) || ((info[0] == 1) && (info[2] == 1))) {
                body = 25;
                pose = apdat_.GetBodyFrame(body, frame_);
            }
            else {
                body = 31;
                pose = apdat_.GetBodyFrame(body, frame_);
            }
            apdat_.DrawHuman(g, x, roadY + roadH - 7, body, pose, member.id_);
        }
        g.ClearClip();
        g.SetColor(83, 62, 47);
        g.DrawRect2(roadX - 1, roadY - 1, roadW + 2, roadH + 2);
        y = roadY + roadH + 12;
        int max = 3;
        // Three result rows are revealed one at a time by select_. Each pass compares i with
        // push++, so row 0 shows the explore ratio, row 1 the money and row 2 the data.
        for(int i = 0; i < max; ++i) {
            int st_x0 = wnd[WNDRET_BOX_LEFT] + 10;
            int valueRight = wnd[WNDRET_BOX_RIGHT] - 10;
            int push = 0;
            int ix = wnd[WNDRET_BOX_LEFT];
            int iy = y - 3;
            int w1 = wnd[WNDRET_BOX_WIDTH];
            int h1 = 18;
            g.SetColor(0, 0, 0);
            g.DrawRect2(ix - 1, iy - 1, w1 + 2, h1 + 2);
            g.SetColor(251, 251, 252);
            g.FillRect(ix, iy, w1, h1);
            // ClipRect here must be paired with the PopClip at the end of each pass, or later
            // drawing stays clipped to this row.
            g.ClipRect(ix, iy, w1, h1, true);
            int py = y;
            if(i == (push++)) {
                apdat_.DrawAreaIcon(g, st_x0, py - 2, area.id_);
                g.SetColor(60, 100, 200);
                g.DrawString(LT("探検率"), st_x0 + 25, py);
                int prevRatio = area.exploreStageRatio_[stage];
                int ratio = area.CalcExploreStageRatio(stage);
                // The ratio turns blue when CalcExploreStageRatio exceeds the stored
                // exploreStageRatio_, meaning this trip raised it.
                if(prevRatio < ratio) {
                    g.SetColor(0, 0, 255);
                }
                else {
                    g.SetColor(30, 30, 30);
                }
                g.DrawString(ratio + "%", valueRight, py, 4);
            }
            if(i == (push++)) {
                apdat_.resCom_.DrawSebAnchor(g, st_x0 + 3, py + 11, AppData.RESCOM_MONEY, loopCounter_ / 2 % apdat_.resCom_.seb[AppData.RESCOM_MONEY].GetMaxFrame(), 64);
                g.SetColor(60, 100, 200);
                g.DrawString(LT("取得金額"), st_x0 + 25, py);
                g.SetColor(30, 30, 30);
                g.DrawString(YEN(list1_[0]), valueRight, py, 4);
            }
            if(i == (push++)) {
                apdat_.resCom_.DrawSebAnchor(g, st_x0, py + 11 + 4, AppData.RESCOM_DATA, 0, 64);
                g.SetColor(60, 100, 200);
                g.DrawString(LT("取得ﾃﾞｰﾀ"), st_x0 + 25, py);
                apdat_.DrawNumImage(g, AppData.RESCOM_NUM12, list1_[1], valueRight, py, 0, 4);
            }
            g.SetColor(64, 64, 64);
            // The row being revealed has 4-px stripes whose height eases from 4 to 0 once frame2_
            // passes 5. Rows after select_ stay fully covered, and rows before it are left clear.
            if(select_ == i) {
                int stripe = 4;
                int height = Graph.Easing(stripe, 0, 5, frame2_ - 5, 0);
                // The loop reuses py as the stripe offset, which is safe only because the row's
                // text has already been drawn.
                for(py = 0; py < h1; py += stripe) {
                    g.FillRect(ix, iy + py, w1, height);
                }
            }
            else if(select_ < i) {
                g.FillRect(ix, iy, w1, h1);
            }
            g.PopClip();
            y += 22;
        }
        y = MyFormBase.GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
        // Once select_ reaches 3, all rows have been revealed and the push indicator is turned on.
        // This code never turns switch1_ back off.
        if(select_ == (max)) {
            switch1_ = true;
        }
        if(switch1_) {
            apdat_.resCom_.DrawSeb(g, wnd[WNDRET_BOX_RIGHT] - 5, wnd[WNDRET_BOTTOM] - 3, AppData.RESCOM_PUSH);
            apdat_.resCom_.seb[AppData.RESCOM_PUSH].Frame();
        }
        GameView.AddTouch(2);
    }
    else {
        // Every other type_ value is drawn by _draw7.
        _draw7(g);
    }
}

}

}

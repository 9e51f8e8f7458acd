/*
 * Draws the body of one sub-window per frame, choosing a branch by type_: area, theme, keyword and
 * publicity pick lists, two town-spot lists with four column tabs, two one-spot detail pages, and
 * an animated construction notice. Any other type is passed on to _draw5. The list branches share
 * one pattern. DrawWindow returns the box edges, the current page of qlist1_ (or a scroll window
 * of list1_) supplies the row values, rows are laid out 19 pixels apart, the select_ row gets a
 * highlight, a pointer and a touch key, and the footer describes the selected row. Drawing also
 * changes state: it sets newFlag_ entries for items shown with the new badge, and the construction
 * view advances frame_.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using surface;
using main;
using java.lang;

namespace form {
    public partial class SubForm : MyFormBase {

        /// <summary>
        /// Each branch registers its touch regions while it draws. List rows use TOUCHKEY_SELECT
        /// OR'd with the row's position on the current page or list, not with the data index behind
        /// it. Command buttons use key 2.
        /// </summary>
        private void _draw4(Graphics g) {
            if (type_ == TYPE_PRODUCE_AREA) {
                // DrawWindow returns an int array indexed by the WNDRET_BOX_* constants, giving
                // the edges of the inner box. All coordinates below are offsets from these edges.
                // page_ and qlist1_.Length are passed in alongside the window geometry.
                int[] box = DrawWindow(g, 218, 186, LT("取材先を選びましょう"), 8, 40, 21, WNDFLAG_BOX, page_, qlist1_.Length);
                int x = box[WNDRET_BOX_LEFT] + 10;
                int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                // rows holds indices into apdat_.areaData_ for the current page, and -1 marks an
                // empty slot. Every rows[select_] read in this branch needs select_ to be below
                // rows.Length.
                int[] rows = qlist1_[page_];
                y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                // info is null when the selected slot is empty. In that case sprite frame 0 is
                // used and the picture is grayed out below.
                data.AreaData info = (rows[select_] == -1) ? null : apdat_.areaData_[rows[select_]];

                // Of the returned sprite array, element 1 picks the image in resScene_.img,
                // element 4 is used as the drawn width and element 5 as the source height.
                // menuWidth therefore follows the picture's width.
                int[] spr = apdat_.resScene_.seb[0].GetSprite((info == null) ? 0 : info.image_, 0);
                int menuWidth = spr[4];

                // The picture is drawn above the box in two strips. The first is the top 2 source
                // rows at box top − 37. The second is the bottom 35 source rows placed just
                // beneath it, so 37 pixels are always filled whatever the source height. For
                // example, with spr[5] = 80 the second strip reads rows 45 to 79.
                int menuTop = box[WNDRET_BOX_TOP] - 37;
                g.DrawImage(apdat_.resScene_.img[spr[1]], box[WNDRET_BOX_LEFT], menuTop, spr[2], 0,
                    spr[4], 2);

                menuTop += 2;
                int menuHeight = 37 - 2;
                g.DrawImage(apdat_.resScene_.img[spr[1]], box[WNDRET_BOX_LEFT], menuTop, spr[2], spr[5] - menuHeight,
                    spr[4], menuHeight);

                // An empty selection still shows sprite 0, but covered by a light gray rectangle
                // inset by 2 pixels on the left.
                if (info == null) {
                    g.SetColor(230, 230, 230);
                    g.FillRect(box[WNDRET_BOX_LEFT] + 2, menuTop, spr[4] - 3, menuHeight - 1);
                }

                // The heading is centred on the midpoint between the picture's right side (plus 5)
                // and the box's right edge, 16 pixels above the header row.
                int areaX = box[WNDRET_BOX_LEFT] + menuWidth + 5;

                g.SetColor(30, 30, 30);
                g.DrawString(LF("11,,"), LT("取材先を選びましょう"),
                    areaX + (box[WNDRET_BOX_RIGHT] - areaX) / 2, y - 16, 2);

                // Only the en-US language code moves the first column header 10 pixels to the
                // right. Every other code leaves it at 0.
                int langMarginX = 0;
                if (Language.GetLanguageCode() == "en-US") {
                    langMarginX = 10;
                }

                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,,"), LT("ﾉｳﾊｳ"), box[WNDRET_BOX_RIGHT] - 70 - 3 + langMarginX, y, 4);
                g.DrawString(LF("11,,"), LT("費用"), box[WNDRET_BOX_RIGHT] - 10, y, 4);

                // Rows start 9 pixels below the box top and step 19 pixels each, so row 0 sits at
                // top+9 and row 2 at top+47.
                y = box[WNDRET_BOX_TOP] + 9;
                for (int index = 0; index < rows.Length; index++) {
                    int areaIndex = rows[index];
                    if (select_ == index) {
                        g.SetColor(AppData.COLOR_SELECT_BG);
                        // FillRectPoint is given corner coordinates; the bottom is y+12+1 rather
                        // than a height. A filled row starts its highlight 20 pixels further right
                        // so the area icon stays outside it. An empty row highlights from x.
                        if (areaIndex != -1) {
                            g.FillRectPoint(x + 20 - 1, y - 1, box[WNDRET_BOX_RIGHT] - 10 + 1, y + 12 + 1);
                        } else {
                            g.FillRectPoint(x - 1, y - 1, box[WNDRET_BOX_RIGHT] - 10 + 1, y + 12 + 1);
                        }
                    }

                    // The touch region is registered for every row, including empty ones, so
                    // selecting an empty slot is possible. The callers then see rows[select_] ==
                    // -1.
                    GameView.AddTouch(g, 10, x + 15, y + 2, box[WNDRET_BOX_RIGHT] - 25, 10, TOUCHKEY_SELECT | index);
                    int col = (select_ == index) ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK;
                    g.SetColor(col);
                    if (areaIndex != -1) {
                        info = apdat_.areaData_[areaIndex];
                        apdat_.DrawAreaIcon(g, x, y - 2, info.id_);
                        g.SetColor(col);
                        g.DrawString(LF("11,,"), info.name_, x + 20, y);

                        // The level cell has three cases. count_ of 0 shows a red text marker.
                        // level_ of 3 or more shows the RESCOM_MAX sprite. Anything else shows the
                        // level sprite 12 pixels to the left, followed by the level number. Areas
                        // cap at 3 here, while themes and keywords below cap at 5.
                        if (info.count_ == 0) {
                            g.SetColor(255, 0, 0);
                            g.DrawString(LF("11,,"), LT("初"), box[WNDRET_BOX_RIGHT] - 70, y, 4);
                        } else if (info.level_ >= 3) {
                            apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 70, y + 1, AppData.RESCOM_MAX, 0, 4);
                        } else {
                            apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 70 - 12, y + 1, AppData.RESCOM_LEVEL, 2, 4);
                            apdat_.DrawNumImage(g, AppData.RESCOM_NUM3, info.level_, box[WNDRET_BOX_RIGHT] - 70, y + 1, 0, 4);
                        }

                        g.SetColor(col);
                        // The colour is reset to col before the money check, so an affordable cost
                        // keeps the row's normal or selected text colour. Only a cost that fails
                        // CheckMoney turns red.
                        if (!apdat_.CheckMoney(info.cost_)) {
                            g.SetColor(255, 0, 0);
                        }
                        g.DrawString(LF("11,,"), YEN(info.cost_), (box[WNDRET_BOX_RIGHT] - 10), y, 4);

                        if (info.new_) {
                            // The new badge is raised 2 more pixels when Jp() is false. newFlag_
                            // is indexed by the item's id_, so it must be at least as long as the
                            // largest id shown. It is only set for rows on pages that have
                            // actually been drawn.
                            apdat_.resCom_.DrawSeb(g, x - 6, y - 2 - (Jp() ? 0 : 2), AppData.RESCOM_NEW);
                            newFlag_[info.id_] = true;
                        }
                    }

                    // The pointer sprite appears only while apdat_.IsTopForm(this) holds, so it is
                    // hidden when another form is on top.
                    if (apdat_.IsTopForm(this) && select_ == index) {
                        apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, x - 12, y + 6, apdat_.resCom_.img);
                    }

                    y += 19;
                }

                y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
                g.SetColor(60, 100, 200);
                g.DrawString(LF("10,,+1"), LT("<0>と組合せ =", theme_.name_), box[WNDRET_BOX_LEFT] + 5, y);

                // The selection is re-read because the row loop reused info for every row.
                info = (rows[select_] == -1) ? null : apdat_.areaData_[rows[select_]];
                if (info != null) {
                    // When findAreaBonus_ is false for this area, a gray placeholder is shown
                    // instead of the bonus. Otherwise the bonus name's colour follows the sign of
                    // areaBonus_: negative is red, positive is blue, and zero stays dark gray.
                    if (theme_.findAreaBonus_[info.id_]) {
                        g.SetColor(30, 30, 30);
                        if (theme_.areaBonus_[info.id_] < 0) {
                            g.SetColor(255, 0, 0);
                        } else if (theme_.areaBonus_[info.id_] > 0) {
                            g.SetColor(0, 0, 255);
                        }
                        g.DrawString(LF("10,,+1"), theme_.GetAreaBonusName(info.id_), box[WNDRET_BOX_RIGHT] - 5, y, 4);
                    } else {
                        g.SetColor(128, 128, 128);
                        g.DrawString(LF("10,,+1"), LT("初挑戦"), box[WNDRET_BOX_RIGHT] - 5, y, 4);
                    }
                }
            } else if (type_ == TYPE_THEME_SELECT) {
                // This branch has the same row layout as the area list but no picture. The header
                // icon always uses themeData_[0].icon_.
                int[] box = DrawWindow(g, 218, 186, LT("特集テーマ選択"), 8, 24, 21, WNDFLAG_BOX, page_, qlist1_.Length);
                int x = box[WNDRET_BOX_LEFT] + 10;
                int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                int[] rows = qlist1_[page_];
                y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                apdat_.resCom_.DrawSeb(g, box[WNDRET_BOX_LEFT] + 10, y - 1, AppData.RESCOM_ICON, apdat_.themeData_[0].icon_);

                int langMarginX = 0;
                if (Language.GetLanguageCode() == "en-US") {
                    langMarginX = 13;
                }

                g.SetColor(60, 100, 200);
                g.DrawString(LF("10,,+1"), LT("費用"), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                // The en-US margin here is 13 pixels and applies to the middle header only.
                g.DrawString(LF("10,,+1"), LT("人気"), box[WNDRET_BOX_RIGHT] - 58 + 6 + langMarginX, y, 4);
                g.DrawString(LF("10,,+1"), LT("ﾉｳﾊｳ"), box[WNDRET_BOX_RIGHT] - 90 - 3, y, 4);

                y = box[WNDRET_BOX_TOP] + 9;
                g.SetColor(60, 100, 200);
                for (int index = 0; index < rows.Length; index++) {
                    int themeIndex = rows[index];
                    if (select_ == index) {
                        g.SetColor(AppData.COLOR_SELECT_BG);
                        g.FillRectPoint(x - 1, y - 1, box[WNDRET_BOX_RIGHT] - 10 + 1, y + 12 + 1);
                    }

                    GameView.AddTouch(g, 10, x + 15, y + 2, box[WNDRET_BOX_RIGHT] - 25, 10, TOUCHKEY_SELECT | index);
                    int col = (select_ == index) ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK;
                    g.SetColor(col);
                    if (themeIndex != -1) {
                        // Row values may carry a multiple of 1000 on top of the theme index, and %
                        // 1000 strips it for the lookup. For example, 1003 and 3 both read
                        // themeData_[3].
                        data.ThemeData info = apdat_.themeData_[themeIndex % 1000];
                        g.DrawString(LF("10,-5,+1"), info.name_, box[WNDRET_BOX_LEFT] + 15, y);
                        if (info.count_ == 0) {
                            g.SetColor(255, 0, 0);
                            g.DrawString(LF("11,,"), LT("初"), box[WNDRET_BOX_RIGHT] - 90, y, 4);
                        } else if (info.level_ >= 5) {
                            apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 90, y + 1, AppData.RESCOM_MAX, 0, 4);
                        } else {
                            apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 90 - 12, y + 1, AppData.RESCOM_LEVEL, 2, 4);
                            apdat_.DrawNumImage(g, AppData.RESCOM_NUM3, info.level_, box[WNDRET_BOX_RIGHT] - 90, y + 1, 0, 4);
                        }

                        // GetPopularity() indexes both POPULARITY_COLORS and POPULARITY_NAMES, so
                        // its result must be a valid index into both arrays.
                        g.SetColor(data.ThemeData.POPULARITY_COLORS[info.GetPopularity()]);
                        g.DrawString(LF("11,,"), data.ThemeData.POPULARITY_NAMES[info.GetPopularity()], box[WNDRET_BOX_RIGHT] - 58, y, 4);
                        g.SetColor(col);
                        g.DrawString(LF("11,,"), YEN(info.cost_), (box[WNDRET_BOX_RIGHT] - 10), y, 4);

                        if (info.new_) {
                            apdat_.resCom_.DrawSeb(g, x - 6, y - 2 - (Jp() ? 0 : 2), AppData.RESCOM_NEW);
                            newFlag_[info.id_] = true;
                        }
                    }

                    if (apdat_.IsTopForm(this) && select_ == index) {
                        apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, x - 12, y + 6, apdat_.resCom_.img);
                    }

                    y += 19;
                }

                y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
                g.SetColor(60, 100, 200);
                g.DrawString(LF("10,,+1"), LT("<0>と組合せ =", area_.name_), box[WNDRET_BOX_LEFT] + 5, y);

                // The bonus footer is drawn only when the row value divided by 1000 is 0. A value
                // such as 1003 shows the label but no bonus, even though the row itself is listed.
                if (rows[select_] != -1 && rows[select_] / 1000 == 0) {
                    data.ThemeData info = apdat_.themeData_[rows[select_] % 1000];
                    // Here the bonus tables belong to the selected theme and are indexed by the
                    // fixed area_.id_. The area list does the reverse, using theme_'s tables
                    // indexed by the area id.
                    if (info.findAreaBonus_[area_.id_]) {
                        g.SetColor(30, 30, 30);
                        if (info.areaBonus_[area_.id_] < 0) {
                            g.SetColor(255, 0, 0);
                        } else if (info.areaBonus_[area_.id_] > 0) {
                            g.SetColor(0, 0, 255);
                        }
                        g.DrawString(LF("10,,+1"), info.GetAreaBonusName(area_.id_), box[WNDRET_BOX_RIGHT] - 5, y, 4);
                    } else {
                        g.SetColor(128, 128, 128);
                        g.DrawString(LF("10,,+1"), LT("初挑戦"), box[WNDRET_BOX_RIGHT] - 5, y, 4);
                    }
                }
            } else if (type_ == TYPE_KEYWORD_SELECT) {
                // This branch has the same layout as the theme list, with apdat_.keywordData_ as
                // the source. The footer compares the selected keyword against theme_'s keyword
                // bonus tables.
                int[] box = DrawWindow(g, 218, 186, LT("特集テーマの切り口を選択"), 8, 24, 21, WNDFLAG_BOX, page_, qlist1_.Length);
                int x = box[WNDRET_BOX_LEFT] + 10;
                int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                int[] rows = qlist1_[page_];
                y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                apdat_.resCom_.DrawSeb(g, box[WNDRET_BOX_LEFT] + 10, y - 1, AppData.RESCOM_ICON, apdat_.keywordData_[0].icon_);

                int langMarginX = 0;
                if (Language.GetLanguageCode() == "en-US") {
                    langMarginX = 13;
                }

                g.SetColor(60, 100, 200);
                g.DrawString(LF("10,,+1"), LT("費用"), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                g.DrawString(LF("10,,+1"), LT("人気"), box[WNDRET_BOX_RIGHT] - 58 + 6 + langMarginX, y, 4);
                g.DrawString(LF("10,,+1"), LT("ﾉｳﾊｳ"), box[WNDRET_BOX_RIGHT] - 90 - 3, y, 4);

                y = box[WNDRET_BOX_TOP] + 9;
                g.SetColor(60, 100, 200);
                for (int index = 0; index < rows.Length; index++) {
                    int keyIndex = rows[index];
                    if (select_ == index) {
                        g.SetColor(AppData.COLOR_SELECT_BG);
                        g.FillRectPoint(x - 1, y - 1, box[WNDRET_BOX_RIGHT] - 10 + 1, y + 12 + 1);
                    }

                    GameView.AddTouch(g, 10, x + 15, y + 2, box[WNDRET_BOX_RIGHT] - 25, 10, TOUCHKEY_SELECT | index);
                    int col = (select_ == index) ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK;
                    g.SetColor(col);
                    if (keyIndex != -1) {
                        // % 1000 strips any multiple of 1000 from the row value before indexing
                        // keywordData_, just as in the theme list.
                        data.KeywordData info = apdat_.keywordData_[keyIndex % 1000];
                        g.DrawString(LF("10,-3,+1"), info.name_, box[WNDRET_BOX_LEFT] + 15, y);
                        if (info.count_ == 0) {
                            g.SetColor(255, 0, 0);
                            g.DrawString(LF("11,,"), LT("初"), box[WNDRET_BOX_RIGHT] - 90, y, 4);
                        } else if (info.level_ >= 5) {
                            apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 90, y + 1, AppData.RESCOM_MAX, 0, 4);
                        } else {
                            // The level sprite moves 2 pixels right when Jp() is false, which is a
                            // tweak only the keyword list applies.
                            apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 90 - 12 + (Jp() ? 0 : 2), y + 1, AppData.RESCOM_LEVEL, 2, 4);
                            apdat_.DrawNumImage(g, AppData.RESCOM_NUM3, info.level_, box[WNDRET_BOX_RIGHT] - 90, y + 1, 0, 4);
                        }

                        g.SetColor(data.ThemeData.POPULARITY_COLORS[info.GetPopularity()]);
                        g.DrawString(LF("11,,"), data.ThemeData.POPULARITY_NAMES[info.GetPopularity()], box[WNDRET_BOX_RIGHT] - 58, y, 4);

                        g.SetColor(col);
                        g.DrawString(LF("11,,"), YEN(info.cost_), (box[WNDRET_BOX_RIGHT] - 10), y, 4);

                        if (info.new_) {
                            apdat_.resCom_.DrawSeb(g, x - 6, y - 2 - (Jp() ? 0 : 2), AppData.RESCOM_NEW);
                            newFlag_[info.id_] = true;
                        }
                    }

                    if (apdat_.IsTopForm(this) && select_ == index) {
                        apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, x - 12, y + 6, apdat_.resCom_.img);
                    }

                    y += 19;
                }

                y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
                g.SetColor(60, 100, 200);
                g.DrawString(LF("10,,+1"), LT("<0>と組合せ =", theme_.name_), box[WNDRET_BOX_LEFT] + 5, y);

                if (rows[select_] != -1) {
                    // The bonus lookup goes into theme_ by the keyword's id_. The sign-based
                    // colouring is the same as in the area footer.
                    data.KeywordData info = apdat_.keywordData_[rows[select_]];
                    if (theme_.findKeywordBonus_[info.id_]) {
                        g.SetColor(30, 30, 30);
                        if (theme_.keywordBonus_[info.id_] < 0) {
                            g.SetColor(255, 0, 0);
                        } else if (theme_.keywordBonus_[info.id_] > 0) {
                            g.SetColor(0, 0, 255);
                        }
                        g.DrawString(LF("10,,+1"), theme_.GetKeywordBonusName(info.id_), box[WNDRET_BOX_RIGHT] - 5, y, 4);
                    } else {
                        g.SetColor(128, 128, 128);
                        g.DrawString(LF("10,,+1"), LT("初挑戦"), box[WNDRET_BOX_RIGHT] - 5, y, 4);
                    }
                }
            } else if (type_ == TYPE_PUBLICITY_SELECT) {
                // Unlike the paged lists, this view scrolls through list1_. select_ and the touch
                // keys are indices into the whole of list1_, not positions on a page.
                int boxFlag = WNDFLAG_BOX;
                int[] box = DrawWindow(g, 218, 186, LT("宣伝方法"), 8, 24, 21, WNDFLAG_BOX, boxFlag);
                int x = box[WNDRET_BOX_LEFT] + 10;
                int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);

                // DrawScroll is told the list length and a window of 6 rows. scrollValue_ is the
                // first visible index.
                DrawScroll(g, box, list1_.Length, 6, 0, TOUCHKEY_SELECT);
                y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                g.SetColor(60, 100, 200);
                g.DrawString(LT("宣伝方法"), box[WNDRET_BOX_LEFT] + 10, y);
                g.SetColor(60, 100, 200);
                g.DrawString(LT("費用"), box[WNDRET_BOX_RIGHT] - 10, y, 4);

                y = box[WNDRET_BOX_TOP] + 9;
                // At most 6 rows are drawn, stopping at the end of list1_. For example, with 8
                // entries and scrollValue_ 4, indices 4 to 7 are drawn.
                for (int index = scrollValue_; index < scrollValue_ + 6; index++) {
                    if (index >= list1_.Length) {
                        break;
                    }
                    int publicityIndex = list1_[index];
                    if (select_ == index) {
                        g.SetColor(AppData.COLOR_SELECT_BG);
                        g.FillRectPoint(x - 1, y - 1, box[WNDRET_BOX_RIGHT] - 10 + 1, y + 12 + 1);
                    }

                    int touchX = x;
                    // The touch rectangle spans from x−1 to the box's right edge minus 9, with a
                    // height of 14 pixels. It is wider than the 10-pixel regions used by the paged
                    // lists.
                    GameView.AddTouch(g, 11, touchX - 1, y - 1, box[WNDRET_BOX_RIGHT] - 10 - touchX + 2, 14, TOUCHKEY_SELECT | index, TouchOption.Create(16));

                    int col = select_ == index ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK;
                    g.SetColor(col);

                    if (publicityIndex != -1) {
                        data.PublicityData info = apdat_.publicityData_[publicityIndex];
                        g.DrawString(info.name_, x, y);

                        // The cost is coloured red when CheckMoney fails for this publicity item.
                        // Otherwise it stays in the row colour set just above.
                        if (!apdat_.CheckMoney(info.cost_)) {
                            g.SetColor(255, 0, 0);
                        }
                        g.DrawString(YEN(info.cost_), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                        if (info.new_) {
                            apdat_.resCom_.DrawSeb(g, x - 4, y - 2, AppData.RESCOM_NEW);
                            newFlag_[info.id_] = true;
                        }
                    }

                    // Here the pointer is drawn for the selected row without the IsTopForm check
                    // that the other lists use.
                    if (select_ == index) {
                        apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, x - 12, y + 6, apdat_.resCom_.img);
                    }

                    y += 19;
                }

                y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
                g.SetColor(60, 100, 200);
                g.DrawString(LT("定期購読者が変化します"), 120, y, 2);
            } else if (type_ == TYPE_CITY_PLANNING) {
            } else if (type_ == TYPE_TOWNSPOT_LIST || type_ == TYPE_ATTRACT_LIST) {
                // The two list types share everything except the meaning of rows. In
                // TYPE_TOWNSPOT_LIST, rows are positions in apdat_.town_.spots_, read with
                // ElementAt. In TYPE_ATTRACT_LIST, they are indices into apdat_.spotData_, and
                // spot stays null.
                string title = (type_ == TYPE_TOWNSPOT_LIST) ? LT("お店の一覧") : LT("誘致可能なお店の一覧");
                int[] box = DrawWindow(g, 218, 186, title, 8, 24, 21, WNDFLAG_BOX, page_, qlist1_.Length);
                int x = box[WNDRET_BOX_LEFT] + 10;
                int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                int[] rows = qlist1_[page_];

                // page is the value at tabs_[tab_]. It chooses one of four column layouts, 0 to 3,
                // for the header, the rows and the footer.
                int page = tabs_[tab_];

                y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                // lineMargin is the 21-pixel horizontal step between culture columns on tab 3.
                int lineMargin = 21;
                game.TownSpot spot = null;
                data.SpotData info = null;

                // The selection is resolved before the header because the free-land figure depends
                // on the selected spot's buildLand_.
                if (type_ == TYPE_TOWNSPOT_LIST) {
                    spot = (rows[select_] != -1) ? (game.TownSpot)apdat_.town_.spots_.ElementAt(rows[select_]) : null;
                    info = (spot != null) ? spot.GetData() : null;
                } else {
                    info = (rows[select_] != -1) ? apdat_.spotData_[rows[select_]] : null;
                }

                g.SetColor(60, 100, 200);
                g.DrawString(LT("空き地"), x - 10, y);

                if (type_ == TYPE_TOWNSPOT_LIST) {
                    g.SetColor(30, 30, 30);
                    // For town spots, free land (totalLand_ − buildLand_) is followed by a blue
                    // "+" with the selected spot's land.
                    g.DrawString(apdat_.town_.totalLand_ - apdat_.town_.buildLand_, x + 50, y, 4);
                    if (info != null) {
                        g.SetColor(0, 0, 255);
                        g.DrawString("+" + info.buildLand_, x + 50 + 5, y);
                    }
                } else {
                    g.SetColor(30, 30, 30);
                    // For the attract list, free land turns red if adding the selected spot would
                    // exceed totalLand_. It is then followed by a red "−". For example, with total
                    // 50, built 45 and a need of 8, 45 + 8 = 53 > 50, so the header shows 5 in red
                    // and −8.
                    if (info != null && apdat_.town_.buildLand_ + info.buildLand_ > apdat_.town_.totalLand_) {
                        g.SetColor(255, 0, 0);
                    }
                    g.DrawString(LF(",+10,"), apdat_.town_.totalLand_ - apdat_.town_.buildLand_, x + 50, y, 4);
                    if (info != null) {
                        g.SetColor(255, 0, 0);
                        g.DrawString(LF(",+10,"), "-" + info.buildLand_, x + 50 + 5, y);
                    }
                }

                if (page == 2) {
                    g.SetColor(60, 100, 200);
                    g.DrawString(LT("税収"), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                } else if (page == 0) {
                    g.SetColor(60, 100, 200);
                    g.DrawString(LT("建設"), box[WNDRET_BOX_RIGHT] - 80 + 6, y, 4);
                    g.DrawString(LT("費用"), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                } else if (page == 1) {
                    g.SetColor(60, 100, 200);
                    g.DrawString(LT("立退き料"), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                } else if (page == 3) {
                    // Culture icons are placed right to left while cultureData_ is read in
                    // reverse. With 4 cultures, i = 0 draws cultureData_[3] at right−35 and i = 1
                    // draws cultureData_[2] at right−56. Odd columns get a light blue band
                    // spanning the whole box height, and rows are drawn over it later.
                    for (int i = 0; i < apdat_.cultureData_.Length; i++) {
                        data.CultureData culture = apdat_.cultureData_[apdat_.cultureData_.Length - 1 - i];
                        int cx = box[WNDRET_BOX_RIGHT] - 35 - i * lineMargin;
                        apdat_.resCom_.DrawSebAnchor(g, cx, y - 2, AppData.RESCOM_ICON_CULTURE, culture.icon_, 4);
                        if (i % 2 == 1) {
                            g.SetColor(230, 250, 255);
                            g.FillRectPoint(cx - 15 - 4, box[WNDRET_BOX_TOP] + 1, cx + 4, box[WNDRET_BOX_BOTTOM]);
                        }
                    }
                    g.SetColor(60, 100, 200);
                    g.DrawString(LT("税収 "), box[WNDRET_BOX_RIGHT] - 1, y, 4);
                }

                y = box[WNDRET_BOX_TOP] + 9;
                for (int index = 0; index < rows.Length; index++) {
                    // spot and info are cleared each row so an empty row cannot show the previous
                    // row's data.
                    spot = null;
                    info = null;

                    if (type_ == TYPE_TOWNSPOT_LIST) {
                        spot = (rows[index] != -1) ? (game.TownSpot)apdat_.town_.spots_.ElementAt(rows[index]) : null;
                        info = (spot != null) ? spot.GetData() : null;
                    } else {
                        info = (rows[index] != -1) ? apdat_.spotData_[rows[index]] : null;
                    }

                    if (select_ == index) {
                        g.SetColor(AppData.COLOR_SELECT_BG);
                        g.FillRectPoint(x + 20 - 1, y - 1, box[WNDRET_BOX_RIGHT] - 10 + 1, y + 12 + 1);
                    }

                    GameView.AddTouch(g, 10, x + 15, y + 2, box[WNDRET_BOX_RIGHT] - 25, 10, TOUCHKEY_SELECT | index);
                    int col = (select_ == index) ? AppData.COLOR_SELECT_TEXT : AppData.COLOR_FONT_BLACK;
                    g.SetColor(col);

                    // A construction bar is drawn under the row only for a town spot whose state_
                    // is nonzero. The bar spans from the icon column to the box's right edge minus
                    // 8.
                    if (spot != null && spot.state_ != 0) {
                        int px = x + 20 - 2;
                        int pwidth = (box[WNDRET_BOX_RIGHT] - 10) - px + 2;
                        apdat_.DrawConstructBar(g, px, y + 12 + 1, pwidth, 3, spot);
                    }

                    if (info != null) {
                        if (page == 2) {
                            apdat_.DrawSpotIcon(g, x, y, info);

                            g.SetColor(col);
                            g.DrawString(LF("11,,"), spot.GetName(), x + 20, y);

                            // When GetTax() is −1, a gray placeholder is shown. Otherwise the
                            // spot's tax_ is shown: through YEN with a font setting when Jp() is
                            // false, or through YENU when it is true.
                            if (info.GetTax() == -1) {
                                g.SetColor(128, 128, 128);
                                g.DrawString("----", box[WNDRET_BOX_RIGHT] - 10, y, 4);
                            } else if (!Jp()) {
                                g.DrawString(LF("11,,"), YEN(spot.tax_), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                            } else {
                                g.DrawString(YENU(spot.tax_), box[WNDRET_BOX_RIGHT] - 10, y, 4);
                            }
                        } else if (page == 0) {
                            apdat_.DrawSpotIcon(g, x, y, info);

                            g.SetColor(col);
                            // The name turns red when building this spot would push buildLand_
                            // past totalLand_.
                            if (apdat_.town_.buildLand_ + info.buildLand_ > apdat_.town_.totalLand_) {
                                g.SetColor(255, 0, 0);
                            }
                            g.DrawString(LF("11,,"), info.name_, x + 20, y);

                            // The count of spots with this id already in the town appears only
                            // when it is above 0.
                            int speciesNum = apdat_.town_.GetSpotNum(info.id_);
                            if (speciesNum > 0) {
                                apdat_.DrawNumImage(g, AppData.RESCOM_NUM18, speciesNum, box[WNDRET_BOX_RIGHT] - 80, y + 1, 0, 4);
                            }

                            // The build cost is checked with CheckTownMoney, not CheckMoney, and
                            // turns red on failure.
                            int cost = info.buildCost_;
                            if (!apdat_.CheckTownMoney(cost)) {
                                g.SetColor(255, 0, 0);
                            }
                            if (!Jp()) {
                                g.DrawString(LF("11,,"), YEN(cost), (box[WNDRET_BOX_RIGHT] - 10), y, 4);
                            } else {
                                g.DrawString(YENU(cost), (box[WNDRET_BOX_RIGHT] - 10), y, 4);
                            }
                        } else if (page == 1) {
                            apdat_.DrawSpotIcon(g, x, y, info);
                            // When info.Check(16) is false, the name is grayed and the eviction
                            // cost is replaced by a placeholder.
                            if (!info.Check(16)) {
                                col = Graphics.GetColorOfRGB(128, 128, 128);
                            }
                            g.SetColor(col);
                            g.DrawString(LF("11,,"), spot.GetName(), x + 20, y);

                            if (info.Check(16)) {
                                int cost = info.GetEvictionCost();
                                if (!apdat_.CheckTownMoney(cost)) {
                                    g.SetColor(255, 0, 0);
                                }
                                if (!Jp()) {
                                    g.DrawString(LF("11,,"), YEN(cost), (box[WNDRET_BOX_RIGHT] - 10), y, 4);
                                } else {
                                    g.DrawString(YENU(cost), (box[WNDRET_BOX_RIGHT] - 10), y, 4);
                                }
                            } else {
                                g.DrawString("----", (box[WNDRET_BOX_RIGHT] - 10), y, 4);
                            }
                        } else if (page == 3) {
                            // On tab 3, rank sprites sit in the same reversed column positions as
                            // the header icons. Cultures without a rank (−1) leave their column
                            // blank. The tax rank goes at right−5, beyond the rule drawn at
                            // right−28.
                            apdat_.DrawSpotIcon(g, x, y, info, true);
                            for (int i = 0; i < apdat_.cultureData_.Length; i++) {
                                data.CultureData culture = apdat_.cultureData_[apdat_.cultureData_.Length - 1 - i];
                                if (info.GetCultureRank(culture.id_) == -1) {
                                    continue;
                                }
                                int cx = box[WNDRET_BOX_RIGHT] - 35 - i * lineMargin;
                                apdat_.resCom_.DrawSebAnchor(g, cx, y, AppData.RESCOM_RANK, info.GetCultureRank(culture.id_), 4);
                            }
                            if (info.GetTax() != -1) {
                                apdat_.resCom_.DrawSebAnchor(g, (box[WNDRET_BOX_RIGHT] - 5), y, AppData.RESCOM_RANK, info.GetTax(), 4);
                            }
                        }

                        if (info.new_) {
                            apdat_.resCom_.DrawSeb(g, x - 6, y - 2, AppData.RESCOM_NEW);
                            newFlag_[info.id_] = true;
                        }
                    }
                    if (apdat_.IsTopForm(this) && select_ == index) {
                        apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Draw(g, x - 12, y + 6, apdat_.resCom_.img);
                    }
                    y += 19;
                }

                // The vertical rule at right−28 separates the tax rank column on tab 3. It is
                // drawn after the rows, so it lies on top of them.
                if (page == 3) {
                    g.SetColor(AppData.COLOR_RULED_LINE);
                    g.DrawLine(box[WNDRET_BOX_RIGHT] - 28, box[WNDRET_BOX_TOP] + 1, box[WNDRET_BOX_RIGHT] - 28, box[WNDRET_BOX_BOTTOM] - 1, 1);
                }

                y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
                // spot and info are resolved again because the row loop left them holding the last
                // row's values.
                if (type_ == TYPE_TOWNSPOT_LIST) {
                    spot = (rows[select_] != -1) ? (game.TownSpot)apdat_.town_.spots_.ElementAt(rows[select_]) : null;
                    info = (spot != null) ? spot.GetData() : null;
                } else {
                    info = (rows[select_] != -1) ? apdat_.spotData_[rows[select_]] : null;
                }

                // On tab 2, only cultures with a rank are drawn, packed into 4 equal slots through
                // the col counter, so skipped cultures leave no gaps. The rank is centred between
                // the icon's end (cs[0] + 16) and the slot's right edge cs[1]. For example, a slot
                // from 10 to 60 puts the rank at 26 + 17 = 43.
                if (page == 2) {
                    int ly = y + 1;
                    if (info != null) {
                        int col = 0;
                        for (int i = 0; i < apdat_.cultureData_.Length; i++) {
                            if (info.GetCultureRank(i) == -1) {
                                continue;
                            }
                            int[] cs = apdat_.GetEvenlyDivisionArea(box[WNDRET_BOX_LEFT] + 5, box[WNDRET_BOX_RIGHT] - 5, 0, col, 4);
                            apdat_.resCom_.DrawSeb(g, cs[0], ly - 2, AppData.RESCOM_ICON_CULTURE, apdat_.cultureData_[i].icon_);
                            int sx = cs[0] + 16;
                            apdat_.resCom_.DrawSebAnchor(g, sx + (cs[1] - sx) / 2, ly + 1, AppData.RESCOM_RANK, info.GetCultureRank(i), 2);
                            col++;
                        }
                    }

                    g.SetColor(60, 100, 200);
                    g.DrawString(LT("立退き料"), box[WNDRET_BOX_RIGHT] - 55, y, 4);
                    g.SetColor(30, 30, 30);
                    // The eviction cost is shown only for a real town spot. If Check(16) is false,
                    // a placeholder is shown instead. The amount turns red when CheckTownMoney
                    // fails.
                    if (spot != null) {
                        if (!info.Check(16)) {
                            g.DrawString("----", box[WNDRET_BOX_RIGHT], y, 4);
                        } else {
                            int cost = info.GetEvictionCost();
                            if (!apdat_.CheckTownMoney(cost)) {
                                g.SetColor(255, 0, 0);
                            }
                            if (!Jp()) {
                                g.DrawString(YEN(cost), box[WNDRET_BOX_RIGHT], y, 4);
                            } else {
                                g.DrawString(YENU(cost), box[WNDRET_BOX_RIGHT], y, 4);
                            }
                        }
                    }
                } else if (page == 0 || page == 1) {
                    // On tabs 0 and 1, every culture gets an equal slot and an icon. The rank
                    // appears only when a spot is selected and has a rank for that culture.
                    y += 1;
                    for (int i = 0; i < apdat_.cultureData_.Length; i++) {
                        int[] cs = apdat_.GetEvenlyDivisionArea(box[WNDRET_BOX_LEFT] + 5, box[WNDRET_BOX_RIGHT] - 5, 0, i, apdat_.cultureData_.Length);
                        apdat_.resCom_.DrawSeb(g, cs[0], y - 2, AppData.RESCOM_ICON_CULTURE, apdat_.cultureData_[i].icon_);

                        if (info != null && info.GetCultureRank(i) != -1) {
                            int sx = cs[0] + 16;
                            apdat_.resCom_.DrawSebAnchor(g, sx + (cs[1] - sx) / 2, y + 1, AppData.RESCOM_RANK, info.GetCultureRank(i), 2);
                        }
                    }
                } else if (page == 3) {
                    // On tab 3, the footer name turns red on land overflow. It is followed by the
                    // eviction cost for town spots, or by the build cost checked with CheckMoney
                    // for the attract list.
                    g.SetColor(30, 30, 30);
                    if (info != null) {
                        if (apdat_.town_.buildLand_ + info.buildLand_ > apdat_.town_.totalLand_) {
                            g.SetColor(255, 0, 0);
                        }
                        g.DrawString(info.name_, box[WNDRET_BOX_LEFT] + 10, y);
                    }

                    if (type_ == TYPE_TOWNSPOT_LIST) {
                        g.SetColor(60, 100, 200);
                        g.DrawString(LT("立退き料"), box[WNDRET_BOX_RIGHT] - 55, y, 4);
                        g.SetColor(30, 30, 30);
                        if (spot != null) {
                            if (!info.Check(16)) {
                                g.DrawString("----", box[WNDRET_BOX_RIGHT], y, 4);
                            } else {
                                int cost = info.GetEvictionCost();
                                if (!apdat_.CheckTownMoney(cost)) {
                                    g.SetColor(255, 0, 0);
                                }
                                if (!Jp()) {
                                    g.DrawString(YEN(cost), box[WNDRET_BOX_RIGHT], y, 4);
                                } else {
                                    g.DrawString(YENU(cost), box[WNDRET_BOX_RIGHT], y, 4);
                                }
                            }
                        }
                    } else {
                        g.SetColor(60, 100, 200);
                        g.DrawString(LF(",-10,"), LT("費用"), box[WNDRET_BOX_RIGHT] - 55, y, 4);
                        g.SetColor(30, 30, 30);
                        if (info != null) {
                            if (!apdat_.CheckMoney(info.buildCost_)) {
                                g.SetColor(255, 0, 0);
                            }
                            g.DrawString(YEN(info.buildCost_), box[WNDRET_BOX_RIGHT], y, 4);
                        }
                    }
                }
            } else if (type_ == TYPE_ATTRACT_SELECT) {
                // Each page shows a single spot: list1_[page_] indexes apdat_.spotData_, and
                // list1_.Length serves as the page count.
                int[] box = DrawWindow(g, 192, 171, LT("お店の誘致"), 8, 24, 21, WNDFLAG_BOX, page_, list1_.Length);
                int x = box[WNDRET_BOX_LEFT] + 10;
                int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);

                data.SpotData info = apdat_.spotData_[list1_[page_]];

                y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                apdat_.DrawSpotIcon(g, box[WNDRET_BOX_LEFT] + 3, y, info);
                g.SetColor(30, 30, 30);
                g.DrawString(info.name_, 110, y, 2);

                // When CheckLevelMax() is true, the level sprite moves 15 pixels further left,
                // making room for the wider level drawing.
                apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 15 + (info.CheckLevelMax() ? -15 : 0), y + 0, AppData.RESCOM_LEVEL, 0, 4);
                apdat_.DrawSpotLevel(g, box[WNDRET_BOX_RIGHT], y + 1, info.level_, 4);

                // The left column stacks labelled rows 20 pixels apart from box top + 10. costX =
                // 120 is the divider x. Values are anchored at costX − 10, shifted 5 pixels right
                // when Jp() is false.
                y = box[WNDRET_BOX_TOP] + 10;
                int costY = y;
                int costX = 120;
                y = costY;
                if (info.new_) {
                    apdat_.resCom_.DrawSeb(g, x - 8, y - 9, AppData.RESCOM_NEW);
                }

                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("面積"), x, y);
                g.SetColor(30, 30, 30);
                apdat_.DrawNumImage(g, AppData.RESCOM_NUM15, info.buildLand_, costX - 10 + (Jp() ? 0 : 5), y + 0, 0, 4);

                y += 20;
                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("税収"), x, y);

                g.SetColor(30, 30, 30);
                apdat_.resCom_.DrawSebAnchor(g, costX - 10 + 2 + (Jp() ? 0 : 5), y + 0, AppData.RESCOM_RANK, info.GetTax(), 4);

                y += 20;
                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("期間"), x, y);
                // buildWeek_ is split into 4-week months and leftover weeks, joined by a connector
                // only when both parts are present. For example, 9 gives 2 months and 1 week, 8
                // gives months only, 3 gives weeks only, and 0 gives an empty string.
                string period = string.Empty;
                if (info.buildWeek_ / 4 > 0) {
                    period = LT("<0>ヶ月", info.buildWeek_ / 4);
                }
                if (info.buildWeek_ % 4 > 0) {
                    if (StringEx.Length(period) > 0) {
                        period += LT("と");
                    }
                    period += LT("<0>週間", info.buildWeek_ % 4);
                }
                g.SetColor(30, 30, 30);
                g.DrawString(LF("11,,"), period, costX - 10 + (Jp() ? 0 : 5), y, 4);
                y += 20;
                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("建設"), x, y);
                // If the town has no spot with this id, blue text is shown. Otherwise the count is
                // passed through LT with an empty format.
                int speciesNum = apdat_.town_.GetSpotNum(info.id_);
                if (speciesNum == 0) {
                    g.SetColor(0, 0, 255);
                    g.DrawString(LF("11,,"), LT("なし"), costX - 10 + (Jp() ? 0 : 5), y, 4);
                } else {
                    g.SetColor(30, 30, 30);
                    g.DrawString(LF("11,,"), LT("", speciesNum), costX - 10 + (Jp() ? 0 : 5), y, 4);
                }

                y = costY;
                // The culture rows reuse costY for the right column and read cultureData_[i] for
                // each i below info.cultures_.Length. cultureData_ must therefore be at least that
                // long. The final y sits just below the last culture row.
                for (int i = 0; i < info.cultures_.Length; i++) {
                    data.CultureData culture = apdat_.cultureData_[i];
                    apdat_.resCom_.DrawSeb(g, costX + 10 - (Jp() ? 0 : 5), y - 2, AppData.RESCOM_ICON_CULTURE, culture.icon_);
                    g.SetColor(60, 100, 200);
                    g.DrawString(LF("11,-5,"), culture.name_, costX + 10 + 20, y);
                    if (info.GetCultureRank(i) != -1) {
                        apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 10 + (Jp() ? 0 : 5), y + 1, AppData.RESCOM_RANK, info.GetCultureRank(i), 4);
                    }
                    y += 20;
                }

                // Both rules use the y reached after the culture loop. The vertical rule at costX
                // stops there, and the horizontal rule spans the box just above it.
                g.SetColor(AppData.COLOR_RULED_LINE);
                g.DrawLine(costX, box[WNDRET_BOX_TOP] + 1, costX, y - 2, 1);

                g.DrawLine(box[WNDRET_BOX_LEFT] + 1, y - 2, box[WNDRET_BOX_RIGHT] - 1, y - 2, 1);

                y = box[WNDRET_BOX_BOTTOM] - 16;
                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("誘致費用"), 115, y, 4);
                int cost = info.buildCost_;
                g.SetColor(30, 30, 30);
                if (!apdat_.CheckTownMoney(cost)) {
                    g.SetColor(255, 0, 0);
                }
                if (!Jp()) {
                    g.DrawString(LF("11,+15,"), YEN(info.buildCost_), 175, y, 4);
                } else {
                    g.DrawString(YENU(info.buildCost_), 175, y, 4);
                }

                y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
                // The command turns gray when the land would overflow, CheckTownMoney fails, or
                // GetWorkingSpot() has reached GetWorkingMax(). Graying only changes the colour,
                // because touch key 2 is registered in every case.
                bool disableFlag = (type_ == TYPE_ATTRACT_SELECT && apdat_.town_.buildLand_ + info.buildLand_ > apdat_.town_.totalLand_);
                g.SetColor(0, 0, 0);
                if (disableFlag || !apdat_.CheckTownMoney(cost)
                    || apdat_.town_.GetWorkingSpot() >= apdat_.town_.GetWorkingMax()) {
                    g.SetColor(128, 128, 128);
                }

                int[] p = DrawCommand(g, LT("誘致を開始する"), 120, y, 2, true, 10, true);
                GameView.AddTouch(g, 2, p[0], p[1], p[2], p[3]);
            } else if (type_ == TYPE_TOWNSPOT_SELECT) {
                int[] box = DrawWindow(g, 192, 171, LT("お店の選択"), 8, 24, 21, WNDFLAG_BOX, page_, list1_.Length);
                int x = box[WNDRET_BOX_LEFT] + 10;
                int y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);

                // Here list1_[page_] is a position in apdat_.town_.spots_, and the page shows that
                // one spot.
                game.TownSpot spot = (game.TownSpot)apdat_.town_.spots_.ElementAt(list1_[page_]);
                data.SpotData info = spot.GetData();

                y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
                apdat_.DrawSpotIcon(g, box[WNDRET_BOX_LEFT] + 3, y, info);
                g.SetColor(30, 30, 30);
                g.DrawString(spot.GetName(), 110, y, 2);
                apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 15 + (info.CheckLevelMax() ? -15 : 0), y + 0, AppData.RESCOM_LEVEL, 0, 4);
                apdat_.DrawSpotLevel(g, box[WNDRET_BOX_RIGHT], y + 1, info.level_, 4);

                y = box[WNDRET_BOX_TOP] + 10;
                int costY = y;
                int costX = 120;
                y = costY;

                if (info.new_) {
                    apdat_.resCom_.DrawSeb(g, x - 8, y - 9, AppData.RESCOM_NEW);
                }

                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("面積"), x, y);
                g.SetColor(30, 30, 30);
                apdat_.DrawNumImage(g, AppData.RESCOM_NUM15, info.buildLand_, costX - 10 + (Jp() ? 0 : 5), y + 0, 0, 4);

                y += 20;
                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("税収"), x, y);
                // When GetTax() is −1, both the tax rank row and the payment row show gray
                // placeholders instead of values.
                if (info.GetTax() == -1) {
                    g.SetColor(128, 128, 128);
                    g.DrawString(LF("11,,"), LT("なし"), costX - 10 + (Jp() ? 0 : 5), y, 4);
                } else {
                    g.SetColor(30, 30, 30);
                    apdat_.resCom_.DrawSebAnchor(g, costX - 10 + 2 + (Jp() ? 0 : 5), y + 0, AppData.RESCOM_RANK, info.GetTax(), 4);
                }

                y += 20;
                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("納税"), x, y);
                if (info.GetTax() == -1) {
                    g.SetColor(128, 128, 128);
                    g.DrawString("----", costX - 10 + (Jp() ? 0 : 5), y, 4);
                } else {
                    g.SetColor(30, 30, 30);
                    if (!Jp()) {
                        // The payment is spot.tax_ anchored at costX − 10, without the 5-pixel
                        // shift that the rows above apply when Jp() is false.
                        g.DrawString(YEN(spot.tax_), (costX - 10), y, 4);
                    } else {
                        g.DrawString(YENU(spot.tax_), (costX - 10), y, 4);
                    }
                }

                y += 20;
                g.SetColor(60, 100, 200);
                g.DrawString(LF("11,-5,"), LT("同種"), x, y);
                int speciesNum = apdat_.town_.GetSpotNum(info.id_);
                g.SetColor(30, 30, 30);
                g.DrawString(LF("11,+5,"), LT("", speciesNum), (costX - 10), y, 4);

                y = costY;
                for (int i = 0; i < info.cultures_.Length; i++) {
                    data.CultureData culture = apdat_.cultureData_[i];
                    apdat_.resCom_.DrawSeb(g, costX + 10 - (Jp() ? 0 : 5), y - 2, AppData.RESCOM_ICON_CULTURE, culture.icon_);
                    g.SetColor(60, 100, 200);
                    g.DrawString(LF("11,-5,"), culture.name_, costX + 10 + 20, y);
                    if (info.GetCultureRank(i) != -1) {
                        apdat_.resCom_.DrawSebAnchor(g, box[WNDRET_BOX_RIGHT] - 10 + (Jp() ? 0 : 5), y + 1, AppData.RESCOM_RANK, info.GetCultureRank(i), 4);
                    }
                    y += 20;
                }

                g.SetColor(AppData.COLOR_RULED_LINE);
                g.DrawLine(costX, box[WNDRET_BOX_TOP] + 1, costX, y - 2, 1);

                g.DrawLine(box[WNDRET_BOX_LEFT] + 1, y - 2, box[WNDRET_BOX_RIGHT] - 1, y - 2, 1);

                y = box[WNDRET_BOX_BOTTOM] - 16;
                // The eviction cost is computed in every case. It is displayed only when state_ is
                // 0 and Check(16) holds, and the footer reuses it.
                int cost = info.GetEvictionCost();
                if (spot.state_ == 0 && info.Check(16)) {
                    g.SetColor(60, 100, 200);
                    g.DrawString(LF("11,-5,"), LT("立退き料"), 115, y, 4);
                    g.SetColor(30, 30, 30);
                    if (!apdat_.CheckTownMoney(cost)) {
                        g.SetColor(255, 0, 0);
                    }
                    if (!Jp()) {
                        g.DrawString(LF("11,+15,"), YEN(cost), 175, y, 4);
                    } else {
                        g.DrawString(YENU(cost), 175, y, 4);
                    }
                }

                y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
                g.SetColor(0, 0, 0);
                // When state_ is 1 or 2, progress is shown as time_ * 100 / timeMax_ using integer
                // division; for example, 37 of 120 gives 30. A timeMax_ of 0 in these states would
                // throw a divide-by-zero.
                if (spot.state_ == 1) {
                    g.SetColor(30, 30, 30);
                    g.DrawString(LT("お店の誘致中...<0>%", spot.time_ * 100 / spot.timeMax_), 120, y, 2);
                } else if (spot.state_ == 2) {
                    g.SetColor(30, 30, 30);
                    g.DrawString(LT("立退き交渉中...<0>%", spot.time_ * 100 / spot.timeMax_), 120, y, 2);
                } else if (info.Check(16)) {
                    g.SetColor(60, 100, 200);
                    if (!apdat_.CheckTownMoney(cost) || apdat_.town_.GetWorkingSpot() >= apdat_.town_.GetWorkingMax()) {
                        g.SetColor(128, 128, 128);
                    }
                    int[] p = DrawCommand(g, LT("立退き開始する"), 120, y, 2, true, 10, true);
                    GameView.AddTouch(g, 2, p[0], p[1], p[2], p[3]);
                } else {
                    g.SetColor(60, 100, 200);
                    g.DrawString2(info.summary_, 120, y, 2);
                }
            } else if (type_ == TYPE_CONSTRUCT_START) {
                string title = string.Empty;
                // The title text depends on whether townSpot_.state_ is 1. The same test picks
                // animation sprite 39 or 38 below.
                if (townSpot_.state_ == 1) {
                    title = LT("<0>の建設", townSpot_.GetName());
                } else {
                    title = LT("<0>の撤去", townSpot_.GetName());
                }

                // Sprite 27 is centred on (120, 120) using elements 4 and 5 of GetSprite as width
                // and height. For example, a width of 160 gives sprX = 40.
                int[] spr = apdat_.resGame_.seb[27].GetSprite(0, 0);
                int sprWidth = spr[4];
                int sprHeight = spr[5];
                int sprX = 120 - sprWidth / 2;
                int sprY = 120 - sprHeight / 2;
                apdat_.resGame_.DrawSeb(g, sprX, sprY, 27, 0);

                int image = (townSpot_.state_ == 1) ? 39 : 38;
                // The animation advances one frame every 4 draws and wraps using the sprite's
                // GetMaxFrame().
                apdat_.resGame_.DrawSeb(g, sprX + 10, sprY + 29, image, frame_ / 4 % apdat_.resGame_.seb[image].GetMaxFrame());

                g.SetColor(255, 0, 51);
                g.DrawString(LF("11,,"), title, sprX + sprWidth / 2, sprY + 6, 2);

                // frame_ only increases here. motion is 0 below 10, 1 from 10 to 14, and 2 from 15
                // onward, so it stays 2 once reached.
                frame_++;
                int motion = 0;
                if (frame_ < 10) {
                    motion = 0;
                } else if (frame_ < 15) {
                    motion = 1;
                } else {
                    motion = 2;
                }
                apdat_.resGame_.DrawSeb(g, sprX + 20, sprY + sprHeight - 8, 28, motion);

                g.SetColor(60, 100, 200);
                // The week count comes from timeMax_ through integer arithmetic, so any remainder
                // is truncated.
                g.DrawString(LF("11,,"), LT("<0>週後に完了します", (townSpot_.timeMax_ * (30 * 18) / 86400)), sprX + sprWidth / 2 + 10, sprY + sprHeight - 8 - 12, 2);

                // Key 2 is registered through the one-argument AddTouch, with no rectangle given.
                GameView.AddTouch(2);

                // The push sprite is drawn at the bottom-right corner of the panel, and its
                // Frame() call advances its animation on every draw.
                apdat_.resCom_.DrawSeb(g, sprX + sprWidth - 11, sprY + sprHeight - 10, AppData.RESCOM_PUSH);
                apdat_.resCom_.seb[AppData.RESCOM_PUSH].Frame();
            } else {
                // Every type not matched above is drawn by _draw5 instead.
                _draw5(g);
            }
        }
    }
}


/*
 * Runs one update of a sub form. Shared work comes first: the wait countdown, clearing input when
 * several arrow keys are held, the notes shortcut, the queued jingle, the soft-label animations
 * and touch suppression. Then it branches on type_ to the handler for that kind of form, and types
 * not handled here are passed to _update2. Handlers read key pulses and repeats from canvas_,
 * change game state held in apdat_, and open child forms with Push or close themselves with Pop. A
 * child kept in dialog_ is checked at the top of its parent's handler on a later update, its
 * result_ acted on, and dialog_ cleared. Handlers that do not return early end by refreshing the
 * soft labels and returning true.
 */
using main;
using data;
using java.lang;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.ui;

namespace form
{
	public partial class SubForm : MyFormBase
	{
        /// <summary>
        /// A handler that ends early returns whatever its closing Push, Pop, RemoveAllMenuForms or
        /// form-manager call returns. A handler that finishes without such a call drops to the end,
        /// refreshes the soft labels and returns true. The one place that returns false directly is
        /// the system menu's SDK quit path.
        /// </summary>
        public override bool Update ()
        {
            // The base result is not used; this method computes its own return value.
            base.Update ();

            FormManager fm = FormManager.GetInstance ();

            // Reset at the top of every update, so it is true only during an update that sets it
            // again after this point.
            untilActiveHide_ = false;
            
            // While wait_ is positive the form only redraws the stack and skips all input. Worked
            // case: with wait_ = 3, the first update takes it to 2 and returns, the second takes
            // it to 1 and returns, and the third brings it to 0 and goes on into normal handling
            // on that same update.
            if (wait_ > 0) {
                formMan_.DrawAllForms ();
                
                wait_ --;
                if (wait_ > 0) {
                    return true;
                }
            }
            
            // 同時に複数キーを押したとき
            int keyNum = 0;
            // keyNum counts how many of the four arrow keys are held right now; each key is tested
            // on its own, so the total runs from 0 to 4.
            if (canvas_.CheckKeyState (Canvas.KEY_UP)) {
                keyNum ++;
            }
            
            if (canvas_.CheckKeyState (Canvas.KEY_DOWN)) {
                keyNum ++;
            }
            
            if (canvas_.CheckKeyState (Canvas.KEY_LEFT)) {
                keyNum ++;
            }
            
            if (canvas_.CheckKeyState (Canvas.KEY_RIGHT)) {
                keyNum ++;
            }
            
            // With two or more arrows held, the buffered key input is thrown away before any
            // handler reads it, so a combined press such as up and left together does not move a
            // cursor on two axes. A single held arrow leaves input untouched.
            if (keyNum > 1) {
                canvas_.ClearKeyBuffer ();
            }
            
            // Any form that has notes opens them on the select key before its own handler runs.
            // GetNotes supplies a three-element array: the first two entries are passed as strings
            // to MakeNotes, the third is copied unchanged into the new form's notes_, and the new
            // form's arg1_ is set to this form's type_. The new form is pushed and the update ends
            // there.
            if (GetNotes () != null && canvas_.CheckKeyPulse (Canvas.KEY_SELECT)) {
                object[] notes = GetNotes ();
                SubForm subform = MakeNotes ((string)notes [0], (string)notes [1]);
                subform.notes_ = notes [2];
                subform.arg1_ = type_;
                return Push (subform);
            }

            //フレームアップデート		
            loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
            
            // jingle_ of -1 means nothing is queued. A queued jingle is played and the slot is
            // reset right after, so each request sounds on one update only.
            if (jingle_ != -1) {
                apdat_.PlayJingle (jingle_);
            }
            jingle_ = -1;

            //ソフトラベルアニメ更新
            apdat_.resCom_.seb [AppData.RESCOM_FINGER_L].Frame ();
            apdat_.resCom_.seb [AppData.RESCOM_FINGER_R].Frame ();
            
            // touchInvalidTime_ is a millisecond timestamp and 0 turns the check off. For the 500
            // ms after that time the game view's touch components are cleared on every update.
            // Example: set at 10000, they are cleared on updates at 10000 to 10499 and no longer
            // at 10500.
            if (touchInvalidTime_ != 0 && JSystem.CurrentTimeMillis () - touchInvalidTime_ < 500) {
                surface.GameView.GetInstance ().ClearTouchComponent ();
            }
            
            //*** メニューメインの開始 *******************************************
            if (type_ == 1 || type_ == 18 || type_ == TYPE_COMMITTEE_DIALOG) {
                // Types 1 and 18 and the committee dialog are button dialogs. Left and right wrap
                // across selectButtons_: with three buttons, left from 0 gives (0 - 1 + 3) % 3 = 2
                // and right from 2 gives 0. Adding the length before the modulo keeps the index
                // non-negative.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    select_ = (select_ + 1) % selectButtons_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
                } else if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) || (Config.DEBUG_CMD && canvas_.CheckKeyState (64))) {
                    // For the committee dialog the first two buttons never reach the generic path:
                    // button 0 accepts at once, and button 1 counts refusals in value1_. Any later
                    // button index does fall through to the generic path.
                    if (type_ == TYPE_COMMITTEE_DIALOG) {
                        if (select_ == 0) {
                            // The dialog is popped before the acceptance event runs, and the
                            // update ends without setting result_.
                            fm.Pop ();
                            apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_OK);

                            return true;
                        } else if (select_ == 1) {
                            // value1_ counts presses of the second button. Presses 2, 4, 7, 8 and
                            // 9 each run a different refusal event, press 10 accepts exactly as
                            // button 0 does, and every other count runs the plain refusal event.
                            // Example: the first press gives 1 and runs the plain event; the
                            // second gives 2 and runs NG2.
                            value1_ ++;
                            if (value1_ == 2) {
                                apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_NG2);
                            } else if (value1_ == 4) {
                                apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_NG3);
                            } else if (value1_ == 7) {
                                apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_NG4);
                            } else if (value1_ == 8) {
                                // This refusal event receives a YEN-formatted amount and the same
                                // amount as an int array.
                                apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_NG5, YEN (1000), new int[] { 1000 });
                            } else if (value1_ == 9) {
                                apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_NG6);
                                // After the ninth press the second button is relabelled
                                // ("gladly"), so the next press of it, the tenth, takes the
                                // accepting branch just below.
                                selectButtons_ [1] = LT ("喜んで");
                            } else if (value1_ == 10) {
                                fm.Pop ();
                                apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_OK);

                                return true;
                            } else {
                                apdat_.ExecEvent (AppData.EVENT_COMMITTEE_REQUEST_NG);
                            }
                            
                            // Every refusal returns here without setting result_ or popping, so
                            // the dialog stays open for another answer.
                            return true;
                        }
                    }
                    
                    // Generic path: result_ becomes the index of the chosen button and the dialog
                    // closes. Forms that push a prompt read this value later, with 0 standing for
                    // the first button; TYPE_MAKE_MAGAZINE, for example, checks for a type 1
                    // dialog whose result_ is 0.
                    result_ = select_;
                    fm.Pop ();
                    // Type 18 opens its help page in the browser when the first button was chosen,
                    // in the Japanese or English version depending on Jp(). The dialog has already
                    // been popped by then.
                    if (type_ == 18 && result_ == 0) {
                        if (Jp ()) {
                            Canvas.OpenBrowser ("http://game-site.example/android/faq.html#licence");
                        } else {
                            Canvas.OpenBrowser ("http://game-site.example/android/en/faq.html#licence");
                        }
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    // The back soft label closes the dialog without assigning result_, so whoever
                    // reads it sees the value result_ already held.
                    fm.Pop ();
                }
            }
            //*** メニューメインの終了 *******************************************
            
            //*** ゲームメニューの開始 *******************************************
            else if (type_ == 2) {
                // Game menu. A dialog_ left from an earlier update is consumed first: a result_ of
                // -1 closes every menu form, any other value only clears the reference and the
                // menu carries on.
                if (dialog_ != null) {
                    int dialogResult = dialog_.result_;
                    dialog_ = null;
                    if (dialogResult == -1) {
                        return apdat_.RemoveAllMenuForms ();
                    }
                }
                
                // ww is the horizontal offset at which submenus open, to the right of this menu.
                // Rows are 25 units apart, so a submenu opened from row 2 appears at y_ + 50.
                int ww = 81;
                
                // FrameMenu returns null while nothing is chosen; otherwise element 0 is the id of
                // the chosen item and element 1 is 0 when that item is disabled. Every menu
                // handler below uses the same two-element result.
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    int enabled = result [1];
                    if (r == 18) {
                        return Push (new SubForm (3, x_ + ww, y_ + 25 * select_));
                    } else if (r == 10) {
                        return Push (new SubForm (4, x_ + ww, y_ + 25 * select_));
                    } else if (r == 21) {
                        return Push (new SubForm (6, x_ + ww, y_ + 25 * select_));
                    } else if (r == 25) {
                        // A disabled item 25 runs an explanatory event instead of opening
                        // anything: one event while SAVEI_REEXPLORE_WAIT is above 0, another
                        // otherwise. The menus stay open because this returns before
                        // RemoveAllMenuForms.
                        if (enabled == 0) {
                            if (apdat_.save_.ints [AppData.SAVEI_REEXPLORE_WAIT] > 0) {
                                apdat_.ExecEvent (AppData.EVENT_EXPLORE_MAINTE);
                            } else {
                                apdat_.ExecEvent (AppData.EVENT_EXPLORING);
                            }
                            
                            return true;
                        }
                        // Enabled, the explore-area form is pushed and execution falls through to
                        // RemoveAllMenuForms with the other items.
                        Push (new SubForm (TYPE_EXPLORE_AREA));
                    } else if (r == 31) {
                        // Puts the game form into state 3 and closes only this menu.
                        apdat_.frmGame_.ChangeState (3);
                        return Pop ();
                    } else if (r == 14) {
                        // Submenus built with MakeSubMenu open one unit lower than the SubForm
                        // submenus above and also receive select_.
                        return Push (MakeSubMenu (5, x_ + ww, y_ + 25 * select_ + 1, select_));
                    } else if (r == 0) {
                        return Push (MakeSubMenu (7, x_ + ww, y_ + 25 * select_ + 1, select_));
                    }

                    // Items without their own return, and ids not listed above, end by closing all
                    // menu forms.
                    return apdat_.RemoveAllMenuForms ();
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_SAVE)) {
                    // The save soft label pushes the type 13 save form and then closes the menu
                    // forms.
                    Push (new SubForm (13));
                    return apdat_.RemoveAllMenuForms ();
                }
            }
            //*** ゲームメニューの終了 *******************************************
            
            else if (type_ == 5) {
                // Information submenu: each listed choice opens its form, and the handler then
                // closes all menus.
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    int enabled = result [1];
                    if (r == 29) {
                        Push (new SubForm (23));
                    } else if (r == 30) {
                        Push (new SubForm (TYPE_OFFICE_INFO));
                    } else if (r == 36) {
                        Push (new SubForm (TYPE_CITY_INFO));
                    } else if (r == 33) {
                        Push (new SubForm (TYPE_AWARD_INFO));
                    } else if (r == 13) {
                        // A disabled back-number item shows a message (no magazines issued yet)
                        // and leaves the menus open.
                        if (enabled == 0) {
                            return Push (LT ("過去に発行済みの\n雑誌はありません"));
                        }
                        Push (new SubForm (TYPE_BACKNUMBER));
                    }
                    
                    return apdat_.RemoveAllMenuForms ();
                }
            }
            
            else if (type_ == 7) {
                // System menu. A dialog answered with its first button (result_ 0) acts by
                // dialogId_: 99 opens the site, 100 switches to the title form, and any other id
                // removes every form. Other answers, and the 99 case, only clear dialog_ and the
                // menu carries on.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        if (dialog_.dialogId_ == 99) {
                            dialog_ = null;
                            Canvas.OpenBrowser (GameDefines.URL_SITE);
                        } else {
                            if (dialog_.dialogId_ == 100) {
                                dialog_ = null;
                                return formMan_.ChangeCurrentForm (apdat_.frmTitle_, false);
                            }
                            return formMan_.RemoveAllForms ();
                        }
                    }
                    dialog_ = null;
                }
                
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    if (r == 1) {
                        Push (new SubForm (13));
                    } else if (r == 2) {
                        Push (new SubForm (11));
                    } else if (r == 3) {
                        Push (new SubForm (12));
                    } else if (r == 4) {
                        // In a trial build the high-score item shows a talk message instead of
                        // opening the ranking form.
                        if (Config.TRIAL_VERSION) {
                            return Push (MakeTalkForm (0, LT ("ハイスコアは正式版でご利用頂けます!!"), null));
                        } else {
                            Push (new RankForm ());
                        }
                    } else if (r == 5) {
                        // When the SDK quit flag is set, the SDK's quit call replaces the
                        // confirmation dialog and this update returns false.
                        if (GameDefines.B_NeedCallSDKQuit) {
                            TalkingDataGA.DoSDKCallQuit ();
                            
                            return false;
                        }
                        // The quit prompt gets no dialogId_ here; a yes answer to it is handled by
                        // the dialogId_ test at the top of this handler.
                        dialog_ = MakeDialog (LT ("ゲームを終了します"), BUTTONSTR_HAI_IIE, 1);
                        return Push (dialog_);
                    } else if (r == 9) {
                        // Return-to-title prompt. The English text is picked directly with En(),
                        // the Japanese one goes through LT. dialogId_ 100 makes a yes answer
                        // switch to the title form.
                        dialog_ = MakeDialog (En () ? "Return to the title screen without saving?" : "ゲームを保存せず\nタイトルへ戻りますか？", BUTTONSTR_HAI_IIE, 1);
                        dialog_.dialogId_ = 100;
                        return Push (dialog_);
                    }
                    
                    return apdat_.RemoveAllMenuForms ();
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_SITE)) {
                    Canvas.OpenBrowser (GameDefines.URL_SITE);
                    return true;
                }
            }
            
            else if (type_ == 4) {
                // Staff menu. A disabled item either runs the recruiting event (item 11) or shows
                // a message that no reporters are employed; in both cases the menus stay open.
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    int enabled = result [1];
                    if (enabled == 0) {
                        if (r == 11) {
                            apdat_.ExecEvent (AppData.EVENT_RECRUIT_NOW);
                            return true;
                        }
                        return Push (LT ("記者を雇っていません"));
                    }
                    
                    if (r == 16) {
                        // The explanation talk is shown only the first time: SAVEI_CAREER goes
                        // from 0 to 1 here and is never reset in this method. The type 24 form is
                        // pushed in both cases.
                        if (apdat_.save_.ints [AppData.SAVEI_CAREER] == 0) {
                            Push (MakeTalkForm (0, LT ("良い雑誌を制作するために記者を教育することができます。\nスクロールすると職務経歴書も確認できますよ。"), null));
                            apdat_.save_.ints [AppData.SAVEI_CAREER] = 1;
                        }
                        
                        Push (new SubForm (24));
                    } else if (r == 17) {
                        Push (new SubForm (27));
                    } else if (r == 11) {
                        Push (new SubForm (TYPE_RECRUIT_SELECT));
                    } else if (r == 12) {
                        Push (new SubForm (22));
                    } else if (r == 26) {
                        Push (new SubForm (TYPE_CHARGE_EDIT));
                    }
                    
                    return apdat_.RemoveAllMenuForms ();
                }
            }
            
            else if (type_ == 3) {
                // Magazine menu; enabled choices open their forms and then close all menus.
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    int enabled = result [1];
                    if (r == 15) {
                        // Item 15 disabled: with no reporters EVENT_NGMAKE_EMPTY runs, otherwise
                        // EVENT_NGMAKE_EXPLORE runs, and the menus stay open.
                        if (enabled == 0) {
                            if (apdat_.GetReporterNum () == 0) {
                                apdat_.ExecEvent (AppData.EVENT_NGMAKE_EMPTY);
                            } else {
                                apdat_.ExecEvent (AppData.EVENT_NGMAKE_EXPLORE);
                            }
                            
                            return true;
                        }
                        Push (new SubForm (TYPE_MAKE_MAGAZINE));
                    } else if (r == 26) {
                        Push (new SubForm (TYPE_CHARGE_EDIT));
                    } else if (r == 32) {
                        Push (new SubForm (TYPE_MAGAZINE_INFO));
                    } else if (r == 24) {
                        // Item 24 disabled: the refusal event receives the current magazine's
                        // name.
                        if (enabled == 0) {
                            apdat_.ExecEvent (AppData.EVENT_REVISION_NG, apdat_.magazine_.GetName ());
                            return true;
                        }
                        Push (new SubForm (36));
                    }
                    
                    return apdat_.RemoveAllMenuForms ();
                }
            }
            
            else if (type_ == 6) {
                // Office menu; enabled choices open their forms and then close all menus.
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    int enabled = result [1];
                    if (r == 22) {
                        Push (new SubForm (TYPE_BANK));
                    } else if (r == 23) {
                        Push (new SubForm (TYPE_PUBLICITY_SELECT));
                    } else if (r == 28) {
                        // Item 28 disabled: a SAVEI_RESEARCH_COUNT of 0 selects the first-time
                        // empty event, any other count the regular one.
                        if (enabled == 0) {
                            if (apdat_.save_.ints [AppData.SAVEI_RESEARCH_COUNT] == 0) {
                                apdat_.ExecEvent (AppData.EVENT_LAB_EMPTY_FIRST);
                            } else {
                                apdat_.ExecEvent (AppData.EVENT_LAB_EMPTY);
                            }
                            
                            return true;
                        }
                        
                        Push (new SubForm (TYPE_RESEARCH));
                    } else if (r == 27) {
                        if (enabled == 0) {
                            // Item 27 disabled shows a message that no items are owned.
                            return Push (LT ("アイテムを所有していません"));
                        }
                        
                        Push (new SubForm (TYPE_USE_ITEM_SELECT));
                    }
                    
                    return apdat_.RemoveAllMenuForms ();
                }
            }
            
            else if (type_ == 8) {
                // A yes answer to a prompt made below closes the form with the result_ already
                // chosen; any other answer clears dialog_ and keeps the form open.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        return Pop ();
                    }
                    
                    dialog_ = null;
                }
                
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    // Three-way choice answered through result_: item 6 closes at once with 0,
                    // while items 7 and 8 set 1 or 2 and then ask for confirmation (overwrite or
                    // lose the current save). After a no answer result_ still holds 1 or 2 while
                    // the form stays open.
                    if (r == 6) {
                        result_ = 0;
                        return Pop ();
                    } else if (r == 7) {
                        result_ = 1;
                        dialog_ = MakeDialog (LT ("今のセーブデータに\n上書きされます"), BUTTONSTR_HAI_IIE, 1);
                        return Push (dialog_);
                    } else if (r == 8) {
                        result_ = 2;
                        dialog_ = MakeDialog (LT ("今のセーブデータは\n消えてしまいます"), BUTTONSTR_HAI_IIE, 1);
                        return Push (dialog_);
                    }
                }
            }
            
            //*** 会話*********************************************************
            else if (type_ == 0) {
                Character chara = apdat_.characters_ [humanCharaIndex_];
                
                // Talk window. textLay_ and the push-key icon animate on every update and frame_
                // counts updates.
                textLay_.Frame ();
                apdat_.resCom_.seb [AppData.RESCOM_PUSH].Frame ();
                frame_ += 1;
                
                // mode_ 1 is a closing phase: frame2_ rises each update and the form pops once it
                // passes 10, with no input read meanwhile.
                if (mode_ == 1) {
                    frame2_ += 1;
                    if (frame2_ > 10) {
                        return Pop ();
                    }
                    
                    return true;
                }
                
                // Enter either completes the current page or, when the page is already fully shown
                // (IsEnd), moves on; Flush in the else branch shows the rest of the text at once.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) || (Config.DEBUG_CMD && canvas_.CheckKeyState (64))) {
                    if (textLay_.IsEnd ()) {
                        // Pages of textAry_ are shown in order; after the last one the talk either
                        // ends or continues with the line at nextIndex_.
                        textIdx_ += 1;
                        if (textIdx_ < textAry_.Length) {
                            textLay_.SetText (textAry_ [textIdx_]);
                        } else {
                            // nextIndex_ of -1 ends the conversation: talk type 8 switches to the
                            // closing phase above, any other type pops at once.
                            if (nextIndex_ == -1) {
                                if (talkType_ == 8) {
                                    mode_ = 1;
                                } else {
                                    return Pop ();
                                }
                            } else {
                                // A talk line is one tab-separated string: character index,
                                // option, talk type, next line index, then one or more text pages.
                                // When talkArg_ is set the line first passes through
                                // apdat_.Replace with it. Example: "-1\t2\t0\t-1\tHi\tBye" takes
                                // the character from SAVEI_TALK_CHARA, option 2, type 0, ends
                                // after this line and shows the pages Hi and Bye.
                                string str = AppData.talks_ [nextIndex_];
                                if (talkArg_ != null) {
                                    str = apdat_.Replace (str, talkArg_);
                                }
                                
                                //データをパラメータで指定されたキャラからとるように変更
                                string[] commands = bririlin.unity.util.StringUtil.Split (str, "\t");
                                int chr = JInteger.ParseInt (commands [0]);
                                int opt = JInteger.ParseInt (commands [1]);
                                // A character or option of -1 falls back to the value saved in
                                // SAVEI_TALK_CHARA or SAVEI_TALK_OPTION; if that is also -1, 0 is
                                // used.
                                if (chr == -1) {
                                    chr = apdat_.save_.ints [AppData.SAVEI_TALK_CHARA];
                                }
                                
                                if (chr == -1) {
                                    chr = 0;
                                }
                                
                                if (opt == -1) {
                                    opt = apdat_.save_.ints [AppData.SAVEI_TALK_OPTION];
                                }
                                
                                if (opt == -1) {
                                    opt = 0;
                                }
                                
                                Character talker = apdat_.characters_ [chr];
                                // humanCharaIndex_ and talkOpt_ now describe the new speaker, and
                                // the text state restarts at the first page of the new line.
                                humanCharaIndex_ = chr;
                                talkOpt_ = opt;
                                talkType_ = JInteger.ParseInt (commands [2]);
                                nextIndex_ = JInteger.ParseInt (commands [3]);
                                // The text array takes every field after the four header fields,
                                // so a line needs at least one text field for textAry_[0] to
                                // exist.
                                textAry_ = new string [commands.Length - 4];
                                JSystem.Arraycopy (commands, 4, textAry_, 0, commands.Length - 4);
                                textIdx_ = 0;
                                textLay_.SetText (textAry_ [textIdx_]);
                            }
                        }
                    } else {
                        textLay_.Flush ();
                    }
                }
            }
            //*** 会話*********************************************************
            
            //*** エンディング*************************************************
            else if (type_ == 10) {
                // Ending pages. Key state 64 under Config.DEBUG_CMD jumps frame_ to 17, the point
                // from which enter is accepted below.
                if (Config.DEBUG_CMD && canvas_.CheckKeyState (64)) {
                    frame_ = 17;
                }
                
                // Page event 5 adds a drifting particle effect: the particles are created when
                // frame_ is 20 and then move on every update.
                int eventId = eventIds_ [page_];
                if (eventId == 5) {
                    if (frame_ == 20) {
                        // Particles are laid out in columns starting at x = -14 and stepping 6 to
                        // the left while x is at least -180, which gives 28 columns (-14 to -176).
                        // In a column, rows start at y = 10 and stop below 240; the row step
                        // starts at 4 and grows by 3 per column, so columns thin out to the left,
                        // and yOffset cycles 0, 8, 16, 4, 12 to stagger them. Each entry is {y, x,
                        // pattern from Util.Random(9), phase from Util.Random(20)}.
                        ary1_ = new Vector ();
                        int yOffset = 0;
                        int yStep = 4;
                        int bdx = -6;
                        int bx = -14;
                        while (bx >= -180) {
                            for (int by = 10; by < 240; by += yStep) {
                                int y = by + yOffset + Util.Random (6) - 3;
                                int x = bx + Util.Random (6) - 3;
                                ary1_.AddElement (new int[] { y, x, Util.Random (9), Util.Random (20) });
                            }
                            
                            yOffset = (yOffset + 8) % 20;
                            yStep += 3;
                            bx += bdx;
                        }
                    }
                    
                    if (ary1_ != null) {
                        // Walks backwards so that RemoveElementAt does not shift an unvisited
                        // entry into the current index.
                        for (int i = ary1_.Size () - 1; i >= 0; i--) {
                            int[] a = (int[])ary1_.ElementAt (i);
                            // x moves right by 1 plus Util.Random(2), less 1 when the phase modulo
                            // 30 is below 4 or above 26.
                            a [1] += 1 + Util.Random (2);
                            if (a [3] % 30 < 4 || 26 < a [3] % 30) {
                                a [1] -= 1;
                            }
                            
                            // The phase advances by 1 plus Util.Random(5) and wraps at 60. In the
                            // first half of the cycle element 2 is made even and in the second
                            // half odd, by clearing or setting its lowest bit; y grows by 1 for
                            // phases 11 to 19 and shrinks by 1 for phases 31 to 49. Example:
                            // pattern 5 at phase 12 becomes 4 and y grows by 1.
                            a [3] = (a [3] + 1 + Util.Random (5)) % 60;
                            if (a [3] < 30) {
                                a [2] = a [2] / 2 * 2;
                            }
                            if (a [3] >= 30) {
                                a [2] = a [2] / 2 * 2 + 1;
                            }
                            if (10 < a [3] && a [3] < 20) {
                                a [0] += 1;
                            }
                            if (30 < a [3] && a [3] < 50) {
                                a [0] -= 1;
                            }
                            
                            // A particle is dropped once its x passes 152.
                            if (a [1] > 152) {
                                ary1_.RemoveElementAt (i);
                            }
                        }
                    }
                }
                
                // Enter turns a page only from frame_ 17 on. A SetEvent failure is logged when
                // Config.PRINT is set and closes the form, as does stepping past the last entry of
                // eventIds_.
                if (frame_ >= 17) {
                    apdat_.resCom_.seb [AppData.RESCOM_PUSH].Frame ();
                    if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) || (Config.DEBUG_CMD && canvas_.CheckKeyState (64))) {
                        page_ += 1;
                        if (page_ < eventIds_.Length) {
                            try {
                                SetEvent (page_);
                            } catch (System.Exception ex) {
                                if (Config.PRINT) {
                                    bririlin.unity.util.Log.Info (ex);
                                }
                                
                                return Pop ();
                            }
                        } else {
                            return Pop ();
                        }
                    }
                }
            }
            //*** エンディング*************************************************
            
            //*** コンフィグ***************************************************
            else if (type_ == 11) {
                // Config screen. frame_ cycles 0 to 19, and up and down wrap the row over
                // CONFIG_NAMES.
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
                } 
                if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1) % CONFIG_NAMES.Length;
                }
                
                // The stored value is turned into a displayed index: rows with
                // CONFIG_VALUE_REVERSE swap 0 and 1, and the orientation row shows 0 for a stored
                // -1 and 1 for any other stored value. Example: a reversed row stored as 1 is
                // shown as 0.
                int value = GetTouchValue (CONFIG_VALUES [select_], 0);
                
                if (CONFIG_VALUE_REVERSE [select_]) {
                    value = (value + 1) % 2;
                }
                
                if (select_ == CONFIG_ORIENTATION) {
                    if (value == -1) {
                        value = 0;
                    } else {
                        value = 1;
                    }
                }
                
                // Left and right cycle the displayed index within CONFIG_VALUE_MAX for the row.
                // The CONFIG_SPEED row can only be changed while apdat_.sysSave_.ints[11] is
                // non-zero.
                int beforeValue = value;
                if (select_ != CONFIG_SPEED || apdat_.sysSave_.ints [11] != 0) {
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                        value = (value - 1 + CONFIG_VALUE_MAX [select_]) % CONFIG_VALUE_MAX [select_];
                    }
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                        value = (value + 1) % CONFIG_VALUE_MAX [select_];
                    }
                }
                
                // Only a changed index is written back, converted the other way: reversed rows
                // swap 0 and 1 again, and orientation stores -1 for 0 or the app's current
                // orientation for 1. Example: a reversed row shown as 0 and pressed right becomes
                // 1 and is stored as 0.
                if (beforeValue != value) {
                    if (CONFIG_VALUE_REVERSE [select_]) {
                        value = (value + 1) % 2;
                    }
                    
                    if (select_ == CONFIG_ORIENTATION) {
                        if (value == 0) {
                            value = -1;
                        } else {
                            value = app_.GetOrientation ();
                        }
                    }
                    
                    SetTouchValue (CONFIG_VALUES [select_], value);
                }
                
                // Back saves the system data; a failure is logged when Config.PRINT is set and the
                // form closes anyway.
                if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    try {
                        apdat_.SaveSystem ();
                    } catch (System.Exception e) {
                        if (Config.PRINT) {
                            bririlin.unity.util.Log.Info (e);
                        }
                    } 
                    
                    return Pop ();
                }
            }
            //*** コンフィグ***************************************************
            
            // *** マニュアル***************************************************
            else if (type_ == 12) {
                // Manual. frame_ cycles 0 to 19 and frame2_ counts up, wrapping to 0 before
                // int.MaxValue. Enter or right goes to the next page and left to the previous one,
                // both wrapping over manualTexts_; with 5 pages, left from page 0 gives page 4.
                frame_ = (frame_ + 1) % 20;
                frame2_ = (frame2_ + 1) % int.MaxValue;
                int beforePage = page_;
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) || canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1) % apdat_.manualTexts_.Length;
                }
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
                }
                
                // The text is replaced only on a page change, and flushed so the new page appears
                // complete at once.
                if (beforePage != page_) {
                    textLay_.SetText (apdat_.manualTexts_ [page_]);
                    textLay_.Flush ();
                }
                
                if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            // *** マニュアル***************************************************
            
            // *** セーブ中***************************************************
            else if (type_ == 13) {
                // Saving is a three-step state machine. State 0 only moves to 1, so the first
                // update of this form saves nothing; state 1 calls SaveGame once and sets the
                // message; state 2 waits for back or enter.
                if (saveState_ == 0) {
                    saveState_ = 1;
                } else if (saveState_ == 1) {
                    try {
                        apdat_.SaveGame ();
                        text_ = LT ("ゲームセーブ完了");
                    } catch (System.Exception ex) {
                        if (Config.PRINT) {
                            bririlin.unity.util.Log.Info (ex);
                        }
                        // On failure the message carries apdat_.saveLine_ and the exception text.
                        // Either way the state moves to 2, so one save attempt is made per form.
                        text_ = "セーブに失敗しました【" + apdat_.saveLine_ + "】" + ex;
                    }
                    
                    saveState_ = 2;
                } else if (saveState_ == 2) {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU, Canvas.KEY_ENTER)) {
                        return Pop ();
                    }
                }
            }
            // *** セーブ中***************************************************
            
            else if (type_ == 14) {
                // Paged viewer with pagesNum_ pages: left and right wrap, enter moves forward and
                // closes the form when it passes the last page, and back closes it at any time.
                // Example: with 3 pages, enter on page 2 makes page_ 3 and pops.
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + pagesNum_) % pagesNum_;
                }
                if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + pagesNum_) % pagesNum_;
                }
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) || (Config.DEBUG_CMD && canvas_.CheckKeyState (64))) {
                    page_ += 1;
                    if (page_ >= pagesNum_) {
                        return Pop ();
                    } 
                }
                
                if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }                                                                  
            }
            
            else if (type_ == 15) {
                // Timed form: value1_ falls by one per update and the form closes at 0 or below,
                // so a starting value of 30 closes on the 30th update and a value of 0 or less
                // closes on the first.
                value1_ -= 1;
                if (value1_ <= 0) {
                    return Pop ();
                }
            }
            
            else if (type_ == 16) {
                // Score tally. Rows below POINT_PAGE[page_] are counted up one at a time:
                // edEffectPoints_[select_] grows by POINT_ADD[select_] per update, capped at its
                // target in edPoints_, and the next row starts when the target is reached or enter
                // jumps to it. Example: a step of 50 toward 120 shows 50, 100, 120, then moves on.
                if (select_ < POINT_PAGE [page_]) {
                    edEffectPoints_ [select_] = AppData.ClampMax (edEffectPoints_ [select_] + POINT_ADD [select_], edPoints_ [select_]);
                    if (edEffectPoints_ [select_] >= edPoints_ [select_] || canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                        edEffectPoints_ [select_] = edPoints_ [select_];
                        select_++;
                    }
                } else {
                    // With every row of the page counted, enter turns the page; after the second
                    // page the results are finalised and the form closes.
                    if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                        page_ += 1;
                        if (page_ >= 2) {
                            // edPoints_[11] is the total compared with the high score. A new
                            // record stores it, copies save_.strs[0] (the magazine name edited
                            // elsewhere in this method) into the system save, and picks event 102
                            // over 103. The event text is that name and the comma-separated score
                            // joined by a tab.
                            int eventId = 103;
                            if (apdat_.GetHighScore () < edPoints_ [11]) {
                                apdat_.SetHighScore (edPoints_ [11]);
                                apdat_.sysSave_.strs [0] = apdat_.save_.strs [0];
                                eventId = 102;
                            }
                            apdat_.ExecEvent (eventId, apdat_.save_.strs [0] + "\t" + AppData.CommaSeparate (edPoints_ [11]), null);
                            apdat_.ExecEvent (AppData.EVENT_ED_FIN, null, null);
                            apdat_.UpdateTakeData (true);
                            return Pop ();
                        }
                    }
                }
            }
            
            else if (type_ == 20) {
                // Reporter browser: up and down move scrollValue_ between 0 and tabs_.Length - 1
                // without wrapping, left and right wrap page_ over list1_, and enter is ignored.
                if (tabs_ != null) {
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                        scrollValue_ = AppData.ClampMin (scrollValue_ - 1, 0);
                    } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                        scrollValue_ = AppData.ClampMax (scrollValue_ + 1, tabs_.Length - 1);
                    }
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    // When arg1_ is 1 the back key also runs EVENT_EMPLOY_CONTINUE before closing.
                    if (arg1_ == 1) {
                        apdat_.ExecEvent (AppData.EVENT_EMPLOY_CONTINUE);
                    }
                    return Pop ();
                }
            }

            // *** 雇用***************************************************
            else if (type_ == 21) {
                // Hiring screen. dialogId_ 100 marks the stop-hiring prompt, whose yes answer
                // closes the form. The other dialog kept here is the type 22 layoff list opened at
                // the staff limit; it pops with result 0 after a layoff, and the candidate on
                // page_ is then hired by the same steps as a direct hire below.
                if (dialog_ != null) {
                    if (dialog_.dialogId_ == 100) {
                        if (dialog_.result_ == 0) {
                            return Pop ();
                        }
                    } else {
                        if (dialog_.result_ == 0) {
                            Character chara = apdat_.characters_ [list1_ [page_]];
                            // SAVEI_TALK_CHARA names the speaker for the event or script that
                            // follows.
                            apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = chara.id_;
                            
                            // 特殊な条件で雇用したときのスクリプト
                            if (chara.employScript_.Length > 0) {
                                // A character with its own employ script runs it; otherwise one of
                                // ten employ events is chosen by the last digit of the id, e.g. id
                                // 23 runs EVENT_EMPLOY1 + 3.
                                apdat_.ExecuteScript (chara.employScript_, true, null, null, 0);
                            } else {
                                apdat_.ExecEvent (AppData.EVENT_EMPLOY1 + chara.id_ % 10);
                            }
                            
                            // State 2 is the value the other handlers in this method test when
                            // they look for employed characters. The matching human, if one
                            // exists, is set to state 0 and its script cleared before the contract
                            // cost is charged.
                            chara.ChangeState (2);
                            
                            var human = apdat_.SearchHuman (chara.id_);
                            if (human != null) {
                                human.ChangeState (0);
                                human.ClearScript ();
                            }
                            
                            apdat_.SubMoney (chara.GetContractCost (), AppData.REPORT_STAFF);
                            
                            // The hired id is removed by copying every other entry. Example:
                            // list1_ {4, 7, 9} with page_ 2 becomes {4, 7} and page_ is clamped to
                            // 1; when nothing is left the form closes.
                            Vector remaining = new Vector ();
                            for (int i = 0; i < list1_.Length; i++) {
                                if (page_ != i) {
                                    remaining.AddElement (new JInteger (list1_ [i]));
                                }
                            }
                            
                            list1_ = Util.IntegerVectorToIntAry (remaining);
                            if (list1_.Length == 0) {
                                return Pop ();
                            }
                            page_ = AppData.ClampMax (page_, list1_.Length - 1);
                        }
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (tabs_ != null) {
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                        scrollValue_ = AppData.ClampMin (scrollValue_ - 1, 0);
                    } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                        scrollValue_ = AppData.ClampMax (scrollValue_ + 1, tabs_.Length - 1);
                    }
                }

                // Direct hire: the contract cost must be affordable. At the reporter limit the
                // hire is deferred: EVENT_EMPLOY_MAX runs and the layoff list opens with arg1_ 1,
                // so a layoff there completes this hire through the dialog branch above.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    Character chara = apdat_.characters_ [list1_ [page_]];
                    int cost = chara.GetContractCost ();
                    
                    if (!apdat_.CheckMoney (cost)) {
                        return Push (LT ("お金が足りません"));
                    }
                    
                    if (apdat_.GetReporterMax () <= apdat_.GetReporterNum ()) {
                        apdat_.ExecEvent (AppData.EVENT_EMPLOY_MAX, chara.name_);
                        dialog_ = new SubForm (22);
                        dialog_.arg1_ = 1;
                        return Push (dialog_);
                    }
                    
                    apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = chara.id_;
                    //特殊な条件で雇用したときのスクリプト
                    if (chara.employScript_.Length > 0) {
                        apdat_.ExecuteScript (chara.employScript_, true, null, null, 0);
                    } else {
                        apdat_.ExecEvent (AppData.EVENT_EMPLOY1 + chara.id_ % 10);
                    }
                    
                    chara.ChangeState (2);
                    
                    var human = apdat_.SearchHuman (chara.id_);
                    if (human != null) {
                        human.ChangeState (0);
                        human.ClearScript ();
                    }
                    
                    apdat_.SubMoney (chara.GetContractCost (), AppData.REPORT_STAFF);
                    
                    Vector remaining = new Vector ();
                    for (int i = 0; i < list1_.Length; i++) {
                        if (page_ != i) {
                            remaining.AddElement (new JInteger (list1_ [i]));
                        }
                    }
                    
                    list1_ = Util.IntegerVectorToIntAry (remaining);
                    if (list1_.Length == 0) {
                        return Pop ();
                    }
                    page_ = AppData.ClampMax (page_, list1_.Length - 1);
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_STOP)) {
                    dialog_ = MakeDialog (LT ("雇用を終了します"), LT ("はい\tいいえ"));
                    dialog_.dialogId_ = 100;
                    return Push (dialog_);
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MENU)) {
                    var menu = new SubForm (TYPE_EMPLOY_MENU);
                    return Push (menu);
                }
            }
            // *** 雇用***************************************************
            
            // *** 解雇***************************************************
            else if (type_ == 22) {
                // Layoff list. A yes answer lays off the character on page_: its layoff script
                // runs, or one of ten events chosen by the last digit of its id; it goes to state
                // 1, and its human, if any, loses its seat and script.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        Character chara = apdat_.characters_ [list1_ [page_]];
                        apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = chara.id_;
                        
                        // 特殊な条件で解雇したときのスクリプト
                        if (chara.layoffScript_.Length > 0) {
                            apdat_.ExecuteScript (chara.layoffScript_, true, null, null, 0);
                        } else {
                            apdat_.ExecEvent (AppData.EVENT_LAYOFF1 + chara.id_ % 10);
                        }
                        
                        chara.ChangeState (1);
                        game.Human human = apdat_.SearchHuman (chara.id_);
                        if (human != null) {
                            human.SetSeat (null);
                            human.ClearScript ();
                        }
                        
                        // When opened from hiring with arg1_ 1, the form closes right away with
                        // result 0, which the hiring form reads as the go-ahead to hire. Otherwise
                        // the character is removed from the list the same way hiring removes a
                        // candidate.
                        if (arg1_ == 1) {
                            return Pop (0);
                        }
                        
                        Vector remaining = new Vector ();
                        for (int i = 0; i < list1_.Length; i++) {
                            if (page_ != i) {
                                remaining.AddElement (new JInteger (list1_ [i]));
                            }
                        }
                        
                        list1_ = Util.IntegerVectorToIntAry (remaining);
                        if (list1_.Length == 0) {
                            return Pop ();
                        }
                        page_ = AppData.ClampMax (page_, list1_.Length - 1);
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (tabs_ != null) {
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                        scrollValue_ = AppData.ClampMin (scrollValue_ - 1, 0);
                    } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                        scrollValue_ = AppData.ClampMax (scrollValue_ + 1, tabs_.Length - 1);
                    }
                }
                
                // Enter asks to confirm the layoff only when CheckExplorer is false for the
                // character; otherwise the key does nothing.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    Character chara = apdat_.characters_ [list1_ [page_]];
                    if (!chara.CheckExplorer ()) {
                        return Push (LT ("<0>さんを解雇します", chara.name_), LT ("はい\tいいえ"));
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    // When opened from hiring, backing out runs EVENT_EMPLOY_CONTINUE before
                    // closing.
                    if (arg1_ == 1) {
                        apdat_.ExecEvent (AppData.EVENT_EMPLOY_CONTINUE);
                    }
                    return Pop ();
                }
            }
            // *** 解雇***************************************************
            
            else if (type_ == 23) {
                // Tabbed list: left and right wrap tab_, and ScrollControl moves select_ over
                // list1_ with 7 visible rows. Enter on an existing row replaces this form with a
                // type 27 form given the same list and the row as its page; a select_ at or past
                // the list length is ignored.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    tab_ = (tab_ - 1 + tabs_.Length) % tabs_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    tab_ = (tab_ + 1 + tabs_.Length) % tabs_.Length;
                }
                
                ScrollControl (list1_.Length, 7);
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (select_ < list1_.Length) {
                        SubForm subForm = new SubForm (27);
                        subForm.list1_ = list1_;
                        subForm.page_ = select_;
                        Push (subForm);
                        return Pop ();
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == 29) {
                if (dialog_ != null) {
                    // Meeting. meetingMan_ decides what a finished dialog means: true closes the
                    // form, false lets the meeting go on.
                    var state = meetingMan_.DialogResult (dialog_);
                    if (state) {
                        return Pop ();
                    }

                    dialog_ = null;
                }
                
                // Holding enter runs up to three meeting steps per update. Once invalidKey_ is set
                // it holds the speed at one step until an update sees enter released.
                int sp = 1;
                if (canvas_.CheckKeyState (Canvas.KEY_ENTER)) {
                    sp = 3;
                } else {
                    invalidKey_ = false;
                }
                
                if (invalidKey_) {
                    sp = 1;
                }
                
                // Stepping stops as soon as a step produces a dialog, which is pushed; otherwise
                // the form closes once meetingMan_.fin_ is set.
                for (int i = 0; i < sp; i++) {
                    dialog_ = meetingMan_.Update ();
                    if (dialog_ != null) {
                        break;
                    }
                }
                
                if (dialog_ != null) {
                    return Push (dialog_);
                }
                
                if (meetingMan_.fin_) {
                    return Pop ();
                }
            }
            
            else if (type_ == 30 || type_ == 31) {
                // The one prompt answered here is the stop-project confirmation; yes cancels the
                // magazine and closes the form.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        magazine_.Cancel ();
                        return Pop ();
                    }
                    
                    dialog_ = null;
                }
                
                if (tabs_ != null) {
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                        scrollValue_ = AppData.ClampMin (scrollValue_ - 1, 0);
                    } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                        scrollValue_ = AppData.ClampMax (scrollValue_ + 1, tabs_.Length - 1);
                    }
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                }
                if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                // Characters for which Check(8) is true charge an order fee, which must be
                // affordable. Then the writing form opens with the magazine and the character
                // (type 32 from type 30, type 33 from type 31), arg1_ is charged as a further
                // magazine cost, the character is saved as last cover or writer, and this form
                // closes with result 1.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    Character chara = apdat_.characters_ [list1_ [page_]];
                    if (chara.Check (8)) {
                        int cost = chara.GetOrderCost ();
                        if (!apdat_.CheckMoney (cost)) {
                            return Push (LT ("お金が足りません"));
                        }
                        
                        apdat_.SubMoney (cost, AppData.REPORT_MAGAZINE);
                    }
                    
                    SubForm subf = null;
                    if (type_ == 30) {
                        subf = new SubForm (32);
                    } else if (type_ == 31) {
                        subf = new SubForm (33);
                    }
                    
                    subf.magazine_ = magazine_;
                    subf.chara_ = chara;
                    Push (subf);
                    apdat_.SubMoney (arg1_, AppData.REPORT_MAGAZINE);
                    if (type_ == 30) {
                        apdat_.save_.ints [AppData.SAVEI_LAST_COVER] = chara.id_;
                    } else if (type_ == 31) {
                        apdat_.save_.ints [AppData.SAVEI_LAST_WRITER] = chara.id_;
                    }
                    
                    return Pop (1);
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_STOP)) {
                    return Push (LT ("プロジェクトを中止します"), LT ("はい\tいいえ"), 1);
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == 32 || type_ == 33) {
                // Writing animation shared by types 32 and 33; ad is true for type 32 and picks
                // the other set of lines. Holding enter runs three steps per update.
                bool ad = type_ == 32;
                int steps = 1;
                if (canvas_.CheckKeyState (Canvas.KEY_ENTER)) {
                    steps = 3;
                }
                
                for (int s = 0; s < steps; s++) {
                    // The background music is reissued on every step: id 6 once switch1_ marks the
                    // writing finished, 19 before.
                    int jingle = -1;
                    if (switch1_) {
                        jingle = 6;
                    } else {
                        jingle = 19;
                    }
                    apdat_.PlayBgm (jingle);
                    
                    // A negative frame_ is a start delay: each update raises it by one and returns
                    // at once, even during a triple-step update, skipping the soft-label refresh.
                    if (frame_ < 0) {
                        frame_ += 1;
                        return true;
                    }
                    
                    // Type 32 ages its sparkles in ary2_ (each lives three steps) and drives the
                    // pose in list2_: element 0 is the pose, element 1 its timer. Pose 0 turns
                    // into 1 after 10 steps. Pose 2 is entered with the timer at -5 and gains two
                    // per step here, so -3, -1, 1 returns it to pose 1 after three steps.
                    if (type_ == 32) {
                        for (int i = ary2_.Size () - 1; i >= 0; i--) {
                            int[] a = (int[])ary2_.ElementAt (i);
                            a [2] += 1;
                            if (a [2] > 2) {
                                ary2_.RemoveElementAt (i);
                            }
                        }
                        
                        list2_ [1] += 1;
                        if (list2_ [0] == 0) {
                            if (list2_ [1] >= 10) {
                                list2_ [0] = 1;
                                list2_ [1] = 0;
                            }
                        } else if (list2_ [0] == 2) {
                            if ((list2_ [1] += 1) >= 0) {
                                list2_ [0] = 1;
                                list2_ [1] = 0;
                            }
                        }
                        
                        // Ten steps before the next line is due, a type 32 pose is reset to 0 with
                        // a fresh timer.
                        if (list1_ [3] == 10 && list1_ [1] == 0) {
                            list2_ [0] = 0;
                            list2_ [1] = 0;
                        }
                    } else {
                        // Type 33: pose 0 lasts 10 steps and pose 2 lasts half the item interval
                        // in list1_[6], e.g. 2 steps for an interval of 4.
                        list2_ [1] += 1;
                        if (list2_ [0] == 0) {
                            if (list2_ [1] >= 10) {
                                list2_ [0] = 1;
                                list2_ [1] = 0;
                            }
                        } else if (list2_ [0] == 2) {
                            if (list2_ [1] >= list1_ [6] / 2) {
                                list2_ [0] = 1;
                                list2_ [1] = 0;
                            }
                        }
                    }
                    
                    // list1_ is the writing state: [0] lines said so far, [1] 1 once the last line
                    // has been chosen, [2] the value read as exp, [3] countdown to the next line,
                    // [4] grade of the last line (1 to 3), [5] items still to send, [6] steps
                    // between items, [7] countdown to the next item. The text is cleared ten steps
                    // before a new line.
                    if (list1_ [3] == 10 && list1_ [1] == 0) {
                        text_ = "";
                    }
                    // A new line is chosen when the countdown is 0 and the pose is 1; once [1] is
                    // set no further lines come.
                    if (list1_ [3] == 0 && list2_ [0] == 1) {
                        int exp = list1_ [2];
                        string th = apdat_.themeData_ [magazine_.theme_].name_;
                        string to = apdat_.keywordData_ [magazine_.keyword_].name_;
                        string ts = apdat_.areaData_ [magazine_.area_].name_;
                        if (list1_ [1] == 1) {
                        } else {
                            // bu is the magazine's bonusRank_, which helps select the second line.
                            int bu = magazine_.bonusRank_;
                            list1_ [0] += 1;
                            if (list1_ [0] == 1) {
                                if (ad) {
                                    text_ = LT ("記事の足しになればいいな、よし、<0>な記事にしておこう", th);
                                } else {
                                    text_ = LT ("<0>を中心に記事にするか", th);
                                }
                                list1_ [4] = 1;
                            }
                            if (list1_ [0] == 2) {
                                if (exp <= 16 && Util.Random (2) <= 0) {
                                    if (Util.Random (2) == 0) {
                                        if (ad) {
                                            text_ = LT ("いいネタがあるかなぁ");
                                        } else {
                                            text_ = LT ("うーん、なかなか難しい…");
                                        }
                                        list1_ [4] = 1;
                                    } else {
                                        if (ad) {
                                            text_ = LT ("こいつぁ楽しそうだ");
                                        } else {
                                            text_ = LT ("よし、この書き出しでいこう");
                                        }
                                        list1_ [4] = 2;
                                    }
                                    
                                    list1_ [1] = 1;
                                } else if (Util.Random (2) == 0) {
                                    if (ad) {
                                        text_ = LT ("<0>のデータもとっておくか", ts);
                                    } else {
                                        text_ = LT ("記事に<0>キーワードも加えるか", to);
                                    }
                                    
                                    list1_ [4] = 1;
                                } else if (bu == 3 || bu == 4) {
                                    if (ad) {
                                        text_ = LT ("<0>のデータを足しておこう", ts);
                                    } else {
                                        text_ = LT ("<0>も記事にしちゃおう", to);
                                    }
                                    
                                    list1_ [4] = 3;
                                } else if (bu == 1 || bu == 0) {
                                    if (ad) {
                                        text_ = LT ("<0>のライフスタイルのコーナーを入れるか", ts);
                                    } else {
                                        text_ = LT ("<0>情報を組み込んでっと", to);
                                    }
                                    
                                    list1_ [4] = 2;
                                    list1_ [1] = 1;
                                } else {
                                    if (ad) {
                                        text_ = LT ("<0>なライフスタイルを紹介しよう", ts);
                                    } else {
                                        text_ = LT ("<0>情報を入れていこう", to);
                                    }
                                    
                                    list1_ [4] = 2;
                                }
                            }
                            if (list1_ [0] >= 3) {
                                if (list1_ [0] == 3) {
                                    if (exp <= 50 && Util.Random (3) <= 1 || Util.Random (9) == 0) {
                                        if (Util.Random (2) == 0) {
                                            if (ad) {
                                                text_ = LT ("お腹が減ってきたな…");
                                            } else {
                                                text_ = LT ("よし、最後に写真を追加して…");
                                            }
                                            
                                            list1_ [1] = 1;
                                            list1_ [4] = 1;
                                        } else {
                                            if (ad) {
                                                text_ = LT ("むむ、まさかこれは…");
                                            } else {
                                                text_ = LT ("じゃあここで写真を掲載すると");
                                            }
                                            
                                            list1_ [1] = 1;
                                            list1_ [4] = 2;
                                        }
                                    } else {
                                        if (Util.Random (2) == 0) {
                                            if (ad) {
                                                text_ = LT ("いいね、乗ってきましたよ!!");
                                            } else {
                                                text_ = LT ("よし、最後に写真を追加して…");
                                            }
                                            
                                            list1_ [4] = 2;
                                        } else {
                                            if (ad) {
                                                text_ = LT ("ほほー!!大発見だ");
                                            } else {
                                                text_ = LT ("ならば読みやすく、わかりやすく");
                                            }
                                            
                                            list1_ [4] = 3;
                                        }
                                    }
                                } else if (list1_ [0] == 4) {
                                    if (exp <= 120 || Util.Random (12) == 0) {
                                        if (ad) {
                                            text_ = LT ("だいぶいいネタが貯まったな");
                                        } else {
                                            text_ = LT ("いい感じにまとまってきたぞ");
                                        }
                                        
                                        list1_ [1] = 1;
                                        list1_ [4] = 2;
                                    } else if (Util.Random (2) == 0) {
                                        if (ad) {
                                            text_ = LT ("だいぶいいネタが貯まったな");
                                        } else {
                                            text_ = LT ("いい感じにまとまってきたぞ");
                                        }
                                        
                                        list1_ [4] = 2;
                                    } else {
                                        if (ad) {
                                            text_ = LT ("更に良いネタを求めて…");
                                        } else {
                                            text_ = LT ("あ、もしかして…こんな記事に!?");
                                        }
                                        
                                        list1_ [4] = 3;
                                    }
                                } else if (list1_ [0] == 5) {
                                    if (Util.Random (2) == 0) {
                                        if (ad) {
                                            text_ = LT ("おお、まさにスクープだ!!");
                                        } else {
                                            text_ = LT ("ふむふむ、筆が走りますな");
                                        }
                                        
                                        list1_ [4] = 2;
                                        list1_ [1] = 1;
                                    } else {
                                        if (ad) {
                                            text_ = LT ("連写モード、パシャシャシャ!!");
                                        } else {
                                            text_ = LT ("すらりすらすらスラリンコ♪");
                                        }
                                        
                                        list1_ [4] = 3;
                                        list1_ [1] = 1;
                                    }
                                }
                            }
                            
                            // The grade sets how many items fly and how far apart: grade 1 gives 3
                            // + Util.Random(2) items at interval 6 or 4 + Util.Random(2) at
                            // interval 5, grade 2 gives more at interval 4 or 3, and grade 3 at
                            // exp 100 or more grows with exp. Example: grade 3 with exp 150 gives
                            // 10 + Util.Random(6) + 6 items; with exp 470, 22 + Util.Random(6) +
                            // 240 * 25 / 600 = 32 + Util.Random(6).
                            if (list1_ [4] == 1) {
                                if (exp <= 30 || Util.Random (3) <= 1) {
                                    list1_ [6] = 6;
                                    list1_ [5] = 3 + Util.Random (2);
                                } else {
                                    list1_ [6] = 5;
                                    list1_ [5] = 4 + Util.Random (2);
                                }
                            }
                            if (list1_ [4] == 2) {
                                if (exp <= 60 || Util.Random (3) <= 1) {
                                    list1_ [6] = 4;
                                    list1_ [5] = 5 + Util.Random (3);
                                } else if (exp > 100) {
                                    list1_ [6] = 4;
                                    list1_ [5] = 6 + Util.Random (4);
                                } else {
                                    list1_ [6] = 3;
                                    list1_ [5] = 8 + Util.Random (8);
                                }
                            }
                            if (list1_ [4] == 3) {
                                if (exp < 100) {
                                    list1_ [6] = 3;
                                    list1_ [5] = 9 + Util.Random (6);
                                } else {
                                    list1_ [6] = 3;
                                    if (exp < 230) {
                                        list1_ [5] = 10 + Util.Random (6) + exp / 25;
                                    } else {
                                        list1_ [5] = 22 + Util.Random (6) + (exp - 230) * 25 / 600;
                                    }
                                }
                            }
                            list1_ [3] = list1_ [5] * list1_ [6] + 20 + list1_ [0] * 5;
                        }
                    } else {
                        // Between lines the countdown falls by one per step and stops at 0.
                        if (list1_ [3] > 0) {
                            list1_ [3] -= 1;
                        }
                    }
                    
                    // wwi, www, wwm and wwu are the element indices used for each entry of ary1_.
                    int wwi = 0;
                    int www = 1;
                    int wwm = 2;
                    int wwu = 3;
                    
                    // While items remain, one is launched whenever the countdown in [7] is 0. Its
                    // target row comes from Util.Random(7): type 32 sends values up to 5 to row 1
                    // and 6 to row 2, type 33 sends them to row 0 and row 2.
                    if (list1_ [5] > 0) {
                        if (list1_ [7] == 0) {
                            int dy = 0;
                            int rd = Util.Random (7);
                            if (type_ == 32) {
                                if (rd <= 5) {
                                    dy = 1;
                                } else if (rd == 6) {
                                    dy = 2;
                                }
                            } else if (type_ == 33) {
                                if (rd <= 5) {
                                    dy = 0;
                                } else if (rd == 6) {
                                    dy = 2;
                                }
                            }
                            
                            // The countdown is reloaded only while more items remain. Type 32 adds
                            // a sparkle per item and starts pose 2 with timer -5 after the last
                            // one; type 33 switches pose 1 to pose 2 on each launch with its timer
                            // at 0.
                            list1_ [5] -= 1;
                            if (list1_ [5] > 0) {
                                list1_ [7] = list1_ [6];
                            }
                            ary1_.AddElement (new int[] { dy, 0, 0, 1 });
                            if (type_ == 32) {
                                ary2_.AddElement (new int[] { Util.Random (3) - 1, Util.Random (3) - 1, 0 });
                                if (list1_ [5] == 0) {
                                    list2_ [0] = 2;
                                    list2_ [1] = -5;
                                }
                            } else if (list2_ [0] == 1) {
                                list2_ [0] = 2;
                                list2_ [1] = 0;
                            }
                        } else {
                            list1_ [7] -= 1;
                        }
                    }
                    
                    // Each item changes a[www] by 3 per step: down while a[wwu] is 1, and once it
                    // is below -55 a[wwu] becomes 2 and it climbs back. Starting at 0 it turns at
                    // -57 after 19 steps and passes 0 twenty steps later. Then it is removed and
                    // credited to row a[wwi] of qlist1_, whose [0] is the count gained and [1] its
                    // bump frame (0 idle). A landing during bump frames 1 to 3 adds the unit that
                    // bump would add at frame 4, then restarts the bump at 1.
                    for (int i = ary1_.Size () - 1; i >= 0; i--) {
                        int[] a = (int[])ary1_.ElementAt (i);
                        if (a [wwu] == 1) {
                            a [wwm] += 1;
                            a [www] -= 3;
                        } else {
                            a [wwm] -= 1;
                            a [www] += 3;
                        }
                        if (a [wwu] == 1 && a [www] < -55) {
                            a [wwu] = 2;
                        }
                        if (a [wwu] == 2 && a [www] > 0) {
                            ary1_.RemoveElementAt (i);
                            int abs = a [wwi];
                            if (qlist1_ [abs] [1] >= 1 && qlist1_ [abs] [1] <= 3) {
                                qlist1_ [abs] [0] += 1;
                            }
                            qlist1_ [abs] [1] = 1;
                        }
                    }
                    
                    // Finishing needs the last line chosen, no item in flight and no bump running.
                    // Then switch1_ is set once, a closing line is picked by how many lines were
                    // said, the pose becomes 99 with its timer reset, and list2_[2] is set to 32,
                    // 16 or 64 for two or fewer, three, or four lines; after five it stays 0.
                    if (list1_ [1] == 1) {
                        bool add = true;
                        if (ary1_.Size () > 0) {
                            add = false;
                        }
                        
                        for (int i = 0; i < qlist1_.Length; i++) {
                            if (qlist1_ [i] [1] > 0) {
                                add = false;
                            }
                        }
                        
                        if (add && !switch1_) {
                            switch1_ = true;
                            if (list1_ [0] <= 2) {
                                if (ad) {
                                    if (Util.Random (2) == 0) {
                                        text_ = LT ("まあこんなところでしょうな");
                                    } else {
                                        text_ = LT ("さて、そろそろ帰ろう");
                                    }
                                } else {
                                    if (Util.Random (2) == 0) {
                                        text_ = LT ("ふー終わった。疲れたなぁ");
                                    } else {
                                        text_ = LT ("だいたいこんな感じでしょうね");
                                    }
                                }
                            } else if (list1_ [0] == 3) {
                                if (ad) {
                                    if (Util.Random (2) == 0) {
                                        text_ = LT ("いい手ごたえを感じます");
                                    } else {
                                        text_ = LT ("楽しい記事になりそうです");
                                    }
                                } else {
                                    if (Util.Random (2) == 0) {
                                        text_ = LT ("うん、面白そうに仕上がったぞ");
                                    } else {
                                        text_ = LT ("予想以上にステキな感じです");
                                    }
                                }
                            } else if (list1_ [0] >= 4) {
                                if (ad) {
                                    text_ = LT ("これは完成が楽しみですな");
                                } else {
                                    text_ = LT ("我ながら感動しました");
                                }
                            }
                            list2_ [0] = 99;
                            list2_ [1] = 0;
                            list2_ [2] = 0;
                            if (list1_ [0] <= 2) {
                                list2_ [2] = 32;
                            }
                            if (list1_ [0] == 3) {
                                list2_ [2] = 16;
                            }
                            if (list1_ [0] == 4) {
                                list2_ [2] = 64;
                            }
                        }
                    }
                    
                    // Each running bump advances one frame per step, adds one to its row's count
                    // on frame 4, and returns to idle after ARTICLE_PARAM_ANIM.Length frames.
                    for (int i = 0; i < qlist1_.Length; i++) {
                        if (qlist1_ [i] [1] == 0) {
                            continue;
                        }

                        qlist1_ [i] [1] += 1;
                        if (qlist1_ [i] [1] == 4) {
                            qlist1_ [i] [0] += 1;
                        }
                        if (qlist1_ [i] [1] > ARTICLE_PARAM_ANIM.Length) {
                            qlist1_ [i] [1] = 0;
                        }
                    }
                    
                    // After finishing, enter adds each row's count to the matching entry of
                    // magazine_.params_ and closes the form.
                    if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                        for (int i = 0; i < qlist1_.Length; i++) {
                            magazine_.params_ [i] += qlist1_ [i] [0];
                        }
                        
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == 35) {
                // Subscriber result. mode_ 0 lasts until frame_ passes 50, with a sound at frame
                // 8; mode_ 1 lasts 13 more updates; mode_ 2 sets switch1_.
                frame_ += 1;
                if (mode_ == 0) {
                    if (frame_ == 8) {
                        apdat_.PlaySe (AppData.RESSOUND_SE01);
                    }
                    
                    if (frame_ > 50) {
                        mode_ = 1;
                        frame_ = 0;
                    }
                } else if (mode_ == 1) {
                    if (frame_ >= 13) {
                        mode_ = 2;
                        frame_ = 0;
                        switch1_ = true;
                    }
                }
                
                // Once switch1_ is set, enter adds each list1_[i] to apdat_.subscribers_[i] and
                // closes. Earlier, enter jumps to mode 2, first playing the sound if mode 0 had
                // not reached frame 8, so the sound is heard once either way.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (switch1_) {
                        for (int i = 0; i < list1_.Length; i++) {
                            apdat_.subscribers_ [i] += list1_ [i];
                        }
                        return Pop ();
                    } else {
                        if (mode_ == 0 && frame_ < 8) {
                            apdat_.PlaySe (AppData.RESSOUND_SE01);
                        }
                        mode_ = 2;
                        frame_ = 0;
                        switch1_ = true;
                    }
                }
            }
            
            else if (type_ == TYPE_TOWN_CHANGE) {
                // Same timing as the subscriber result, without the sound and without applying
                // anything; enter skips ahead, then closes.
                frame_ += 1;
                if (mode_ == 0) {
                    if (frame_ > 50) {
                        mode_ = 1;
                        frame_ = 0;
                    }
                } else if (mode_ == 1) {
                    if (frame_ >= 13) {
                        mode_ = 2;
                        frame_ = 0;
                        switch1_ = true;
                    }
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (switch1_) {
                        return Pop ();
                    } else {
                        mode_ = 2;
                        frame_ = 0;
                        switch1_ = true;
                    }
                }
            }
            
            else if (type_ == 24) {
                // Training list. The type 25 form opened below can move to another character with
                // its next soft label; its tab_ is copied back so this list shows the same
                // character.
                if (dialog_ != null) {
                    page_ = dialog_.tab_;
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (tabs_ != null) {
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                        scrollValue_ = AppData.ClampMin (scrollValue_ - 1, 0);
                    } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                        scrollValue_ = AppData.ClampMax (scrollValue_ + 1, tabs_.Length - 1);
                    }
                }
                
                // Enter opens course selection for the character on page_, handing over the whole
                // list as tabs_ and the position as tab_.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    dialog_ = new SubForm (25);
                    dialog_.chara_ = apdat_.characters_ [list1_ [page_]];
                    dialog_.tabs_ = list1_;
                    dialog_.tab_ = page_;
                    return Push (dialog_);
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == 25) {
                // Course selection: each page of qlist1_ holds course ids, with -1 for an empty
                // slot that enter ignores.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                int[] courses = qlist1_ [page_];
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + courses.Length) % courses.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + courses.Length) % courses.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (courses [select_] != -1) {
                        TrainingData training = apdat_.trainingData_ [courses [select_]];
                        // Energy is checked before money. Lacking energy runs EVENT_RACK_ENERGY
                        // with the character as speaker and keeps the form open. When both
                        // suffice, the course energy and cost are deducted at once and the type 26
                        // result form opens.
                        if (chara_.energy_ < training.energy_) {
                            apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = chara_.id_;
                            apdat_.ExecEvent (AppData.EVENT_RACK_ENERGY);
                            return true;
                        }
                        
                        if (!apdat_.CheckMoney (training.cost_)) {
                            return Push (LT ("お金が足りません"));
                        }
                        
                        chara_.energy_ -= training.energy_;
                        apdat_.SubMoney (training.cost_, AppData.REPORT_STAFF);
                        SubForm subf = new SubForm (26);
                        subf.chara_ = chara_;
                        subf.training_ = training;
                        return Push (subf);
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_NEXT)) {
                        // The next soft label steps tab_ through the ids passed in tabs_,
                        // wrapping, and switches chara_; page_ and select_ keep their values.
                        tab_ = (tab_ + 1) % tabs_.Length;
                        chara_ = apdat_.characters_ [tabs_ [tab_]];
                    }
                }
            }
            
            else if (type_ == 27) {
                // Level-up list. Enter acts only while scrollValue_ is 0, and does nothing when
                // GetLevelUpCost returns -1.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (tabs_ != null) {
                    if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                        scrollValue_ = AppData.ClampMin (scrollValue_ - 1, 0);
                    } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                        scrollValue_ = AppData.ClampMax (scrollValue_ + 1, tabs_.Length - 1);
                    }
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    Character ch = apdat_.characters_ [list1_ [page_]];
                    if (scrollValue_ == 0) {
                        int cost = ch.GetLevelUpCost ();
                        if (cost != -1) {
                            // The cost is paid from SAVEI_POINT, the knowledge data the message
                            // names; it is deducted before the type 28 result form opens.
                            if (apdat_.save_.ints [AppData.SAVEI_POINT] < cost) {
                                return Push (LT ("<0>が不足しています", "知識ﾃﾞｰﾀ"));
                            }
                            
                            apdat_.SubPoint (cost);
                            SubForm subf = new SubForm (28);
                            subf.chara_ = apdat_.characters_ [list1_ [page_]];
                            return Push (subf);
                        }
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }

            else if (type_ == 26) {
                // Training result, three steps per update while enter is held. Each qlist1_ row is
                // one stat: [0] shown value, [1] amount still to add, [3] bonus applied on exit.
                // mode_ 0 waits 28 steps and mode_ 1 18 steps.
                int sp = 1;
                if (canvas_.CheckKeyState (Canvas.KEY_ENTER)) {
                    sp = 3;
                }
                
                for (int s = 0; s < sp; s++) {
                    int baseIdx = 0;
                    int addIdx = 1;
                    int bonusIdx = 3;
                    frame2_ += 1;
                    frame_ += 1;
                    if (mode_ == 0) {
                        int waitFrame = 28;
                        if (frame_ >= waitFrame) {
                            mode_ = 1;
                            frame_ = 0;
                        }
                    } else if (mode_ == 1) {
                        if (frame_ >= 18) {
                            mode_ = 2;
                            frame_ = 0;
                        }
                    } else if (mode_ == 2) {
                        // On step 7 of mode 2 a sound plays when value2_ is positive or the course
                        // cost is negative.
                        if (frame_ == 7) {
                            if (value2_ > 0 || training_.cost_ < 0) {
                                apdat_.PlaySe (AppData.RESSOUND_SE01);
                            }
                        }
                        
                        // From step 40 each pending amount moves into the shown value by a fifth
                        // of what remains, at least one in its direction. Example: 12 pending
                        // moves by 2, 2, 1, 1 and so on until 0. Integer division rounds toward
                        // zero, so -3 / 5 = 0 and the step becomes -1. Rows already at 0 are
                        // skipped.
                        bool done = true;
                        for (int i = 0; i < qlist1_.Length; i++) {
                            if (qlist1_ [i] [addIdx] == 0) {
                                continue;
                            }
                            
                            int step = qlist1_ [i] [addIdx] / 5;
                            if (step == 0) {
                                if (qlist1_ [i] [addIdx] > 0) {
                                    step = 1;
                                } else {
                                    step = -1;
                                }
                            }
                            
                            if (frame_ >= 40) {
                                qlist1_ [i] [addIdx] -= step;
                                qlist1_ [i] [baseIdx] += step;
                            }
                            done = false;
                        }
                        
                        // When nothing is pending, mode 3 starts, and a course with a negative
                        // cost pays that amount back as money.
                        if (done) {
                            mode_ = 3;
                            frame_ = 0;
                            if (training_ != null && training_.cost_ < 0) {
                                apdat_.AddMoney (-training_.cost_, AppData.REPORT_STAFF);
                            }
                        }
                    } else if (mode_ == 3) {
                        if (frame_ >= 12) {
                            switch1_ = true;
                        }
                        
                        // After 12 steps of mode 3, enter adds each row's [3] to both status_ and
                        // trainingStatus_ of the character, at the slot TrainingData.EFFIDSTATUS
                        // gives for the row, and closes.
                        if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            for (int i = 0; i < qlist1_.Length; i++) {
                                chara_.status_ [TrainingData.EFFIDSTATUS [i]] += qlist1_ [i] [bonusIdx];
                                chara_.trainingStatus_ [TrainingData.EFFIDSTATUS [i]] += qlist1_ [i] [bonusIdx];
                            }
                            
                            return Pop ();
                        }
                    }
                }
            }

            else if (type_ == 28) {
                // Level-up result, three steps per update while enter is held. mode_ 0 waits until
                // frame_ passes 24.
                int sp = 1;
                if (canvas_.CheckKeyState (Canvas.KEY_ENTER)) {
                    sp = 3;
                }
                
                for (int s = 0; s < sp; s++) {
                    int baseColor = 0;
                    int colorPtn = 1;
                    int value = 3;
                    frame2_ += 1;
                    frame_ += 1;
                    if (mode_ == 0) {
                        if (frame_ > 24) {
                            mode_ = 1;
                            frame_ = 0;
                        }
                    } else if (mode_ == 1) {
                        // mode_ 1 takes one MAIN_STATUS row per 20 steps, adding the row's [1] to
                        // its [0] with a sound on step 4. One more period follows the last row;
                        // then mode 2 starts, each row's [3] is added to jobBonus_, the current
                        // job's level rises by one and list5_ receives what UpdateFindJobs
                        // returns.
                        int be = 20;
                        if (select_ < Character.MAIN_STATUS.Length && frame_ == 4) {
                            qlist1_ [select_] [baseColor] += qlist1_ [select_] [colorPtn];
                            apdat_.PlaySe (AppData.RESSOUND_SE01);
                        }
                        
                        if (frame_ >= be) {
                            frame_ = 0;
                            select_ += 1;
                            if (select_ >= Character.MAIN_STATUS.Length + 1) {
                                frame_ = 0;
                                mode_ = 2;
                                for (int i = 0; i < Character.MAIN_STATUS.Length; i++) {
                                    int stKey = Character.MAIN_STATUS [i];
                                    chara_.jobBonus_ [stKey] += qlist1_ [i] [value];
                                }
                                
                                //職業レベル
                                chara_.jobLevels_ [chara_.job_] += 1;
                                list5_ = chara_.UpdateFindJobs ();
                            }
                        }
                    } else if (mode_ == 2) {
                        // Enter sets the character's cost_ to value3_. With list5_ empty the form
                        // closes; otherwise mode 3 shows those jobs and accepts enter after 7 more
                        // steps.
                        if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            chara_.cost_ = value3_;
                            if (list5_.Length == 0) {
                                return Pop ();
                            }

                            mode_ = 3;
                            frame_ = 0;
                        }
                    } else if (mode_ == 3) {
                        if (frame_ > 7) {
                            switch1_ = true;
                        }
                        
                        if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) && switch1_) {
                            return Pop ();
                        }
                    }
                }
            }

            else if (type_ == 36) {
                // Revision screen. Each list1_ entry encodes a cell of qlist1_ as row * 100 +
                // column, e.g. 102 is qlist1_[1][2]; row 0 holds advertisement spot ids, row 1
                // serial ids, and -1 marks an empty cell.
                if (dialog_ != null) {
                    int mx = list1_ [select_] / 100;
                    int my = list1_ [select_] % 100;
                    if (dialog_.type_ == TYPE_ADVERT_LIST || dialog_.type_ == TYPE_SERIAL_LIST) {
                        // A list form answers -1 for no choice, which leaves the cell alone, -99
                        // to remove the current entry (stored as -1), or an id. A new id charges
                        // its contract, names its character as speaker and runs its contract
                        // script before it is stored.
                        if (dialog_.result_ != -1) {
                            int chosenId = dialog_.result_ == -99 ? -1 : dialog_.result_;
                            if (chosenId != -1) {
                                if (dialog_.type_ == TYPE_ADVERT_LIST) {
                                    SpotData spot = apdat_.spotData_ [chosenId];
                                    apdat_.SubMoney (spot.contract_, AppData.REPORT_ETC);
                                    apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = spot.chara_;
                                    apdat_.ExecuteScript (spot.contractScript_, true, spot.name_ + "\t" + apdat_.characters_ [spot.chara_].name_, null, 0);
                                } else if (dialog_.type_ == TYPE_SERIAL_LIST) {
                                    SerialData spot = apdat_.serialData_ [chosenId];
                                    apdat_.SubMoney (spot.contract_, AppData.REPORT_ETC);
                                    apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = spot.chara_;
                                    apdat_.ExecuteScript (spot.contractScript_, true, spot.name_, null, 0);
                                }
                            }
                            
                            qlist1_ [mx] [my] = chosenId;
                        }
                    } else {
                        // Any other dialog is the removal confirmation; yes empties the cell.
                        if (dialog_.result_ == 0) {
                            qlist1_ [mx] [my] = -1;
                        }
                    }
                    
                    dialog_ = null;
                }
                
                // Up and down move freely; going below 0 or past the last entry lands on 5, the
                // row that edits the magazine name.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ -= 1;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ += 1;
                }
                
                if (select_ < 0) {
                    select_ = 5;
                }
                
                if (select_ >= list1_.Length) {
                    select_ = 5;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    // The name row clears the soft labels and opens a text panel limited to 14
                    // characters, prefilled with the current name. The callback ignores a null
                    // name, and a name with a banned word shows a retry message and keeps the old
                    // one. The finally block restores the soft labels as soon as Show returns; the
                    // name is written only from the callback.
                    if (select_ == 5) {
                        SetSoftLabel (string.Empty, string.Empty, null, null);
                        canvas_.UpdateSoftLabel ();
                        int le = 14;
                        try {
                            var panel = new kfw.panel.MainPanel(LT ("雑誌の名前"), apdat_.save_.strs[0], le);
                            panel.Show(canvas_, (name) => {
                                if(name != null) {
                                    var instance = data.StreamingData.GetInstance();
                                    if (instance.CheckIfHaveBanWord(name)){
                                        Push("不可使用禁用词，请重试");
                                        return;
                                    }

                                    apdat_.save_.strs[0] = name;
                                }
                            });

                            return true;
                        } finally {
                            SetSoftlabel ();
                        }
                    }
                    
                    // cx picks the row and cy the column. Candidates are entries in state 1
                    // (advertisements must also pass CheckAdvertise) that are either already in
                    // this cell or absent from the whole row, so one id cannot fill two cells of a
                    // row.
                    int cx = list1_ [select_] / 100;
                    int cy = list1_ [select_] % 100;
                    int as_ = qlist1_ [cx] [cy];
                    Vector newVector = new Vector ();
                    if (cx == 0) {
                        for (int i = 0; i < apdat_.spotData_.Length; i++) {
                            SpotData spot = apdat_.spotData_ [i];
                            if (spot.state_ != 1 || !spot.CheckAdvertise ()) {
                                continue;
                            }

                            if (as_ == i || Util.Search (qlist1_ [cx], i) == -1) {
                                newVector.AddElement (new JInteger (i));
                            }
                        }
                        
                        // No advertisement candidate shows a message; no serial candidate runs an
                        // event instead.
                        if (newVector.Size () == 0) {
                            return Push (LT ("掲載出来る広告がありません"));
                        }
                        
                        dialog_ = new SubForm (TYPE_ADVERT_LIST);
                        if (as_ != -1) {
                            dialog_.spot_ = apdat_.spotData_ [as_];
                        }
                        
                        dialog_.list1_ = Util.IntegerVectorToIntAry (newVector);
                        
                        return Push (dialog_);
                    } else if (cx == 1) {
                        for (int i = 0; i < apdat_.serialData_.Length; i++) {
                            SerialData spot = apdat_.serialData_ [i];
                            if (spot.state_ != 1) {
                                continue;
                            }

                            if (as_ == i || Util.Search (qlist1_ [cx], i) == -1) {
                                newVector.AddElement (new JInteger (i));
                            }
                        }
                        
                        if (newVector.Size () == 0) {
                            apdat_.ExecEvent (AppData.EVENT_SERIAL_EMPTY);
                            return true;
                        }
                        
                        dialog_ = new SubForm (TYPE_SERIAL_LIST);
                        if (as_ != -1) {
                            dialog_.serial_ = apdat_.serialData_ [as_];
                        }
                        
                        dialog_.list1_ = Util.IntegerVectorToIntAry (newVector);
                        
                        return Push (dialog_);
                    }
                } else {
                    // The remove soft label asks for confirmation only on a filled cell, never on
                    // the name row.
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_HAZUSU)) {
                        if (select_ != 5) {
                            int cx = list1_ [select_] / 100;
                            int cy = list1_ [select_] % 100;
                            int as_ = qlist1_ [cx] [cy];
                            if (cx == 0 && as_ != -1) {
                                return Push (LT ("<co=60,100,200><0></co>との\n契約を解除します", apdat_.spotData_ [as_].name_), LT ("はい\tいいえ"), 1);
                            } else if (cx == 1 && as_ != -1) {
                                return Push (LT ("<co=60,100,200><0></co>の\n連載を中止します", apdat_.serialData_ [as_].name_), LT ("はい\tいいえ"), 1);
                            }
                        }
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_KANRYOU)) {
                        // Completion writes both rows back into apdat_ and closes. If
                        // UpdateMagazineTendency returns a tendency that differs from
                        // apdat_.magazineTendency_, the change form is pushed with {new, stored}
                        // in qlist1_, EVENT_REVISION_FINISH runs the first time, and
                        // SAVEI_REVISION_AFTER is set to 1.
                        JSystem.Arraycopy (qlist1_ [0], 0, apdat_.magazineAdvertisements_, 0, qlist1_ [0].Length);
                        JSystem.Arraycopy (qlist1_ [1], 0, apdat_.magazineSerials_, 0, qlist1_ [1].Length);
                        Pop ();
                        int[] tend = apdat_.UpdateMagazineTendency ();
                        if (tend [0] != apdat_.magazineTendency_ [0] || tend [1] != apdat_.magazineTendency_ [1]) {
                            if (!apdat_.CheckAlreadyEvent (AppData.EVENT_REVISION_FINISH)) {
                                apdat_.ExecEvent (AppData.EVENT_REVISION_FINISH);
                            }
                            
                            SubForm subform = new SubForm (TYPE_CHANGE_TENDENCY);
                            subform.qlist1_ = new int[][] { tend, apdat_.magazineTendency_ };
                            Push (subform);
                            apdat_.save_.ints [AppData.SAVEI_REVISION_AFTER] = 1;
                        }
                        
                        return true;
                    }
                }
            }
            
            else if (type_ == 9) {
                // Two-choice menu: item 19 closes with result 0, item 20 with result 1, anything
                // else closes all menus.
                int[] result = FrameMenu ();
                if (result != null) {
                    int r = result [0];
                    if (r == 19) {
                        return Pop (0);
                    } else if (r == 20) {
                        return Pop (1);
                    }
                    
                    return apdat_.RemoveAllMenuForms ();
                }
            }
            
            else if (type_ == TYPE_NEWGAME) {
                // New-game setup with three rows: town name, magazine name, start. The two names
                // are kept in textAry_[0] and textAry_[1].
                int townIdx = 0;
                int nameIdx = 1;
                int startIdx = 2;
                int itemNum = 3;
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + itemNum) % itemNum;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + itemNum) % itemNum;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    // Name rows open the same text panel as the revision screen and write into
                    // textAry_[n]; n is set before the lambda is created, so the callback writes
                    // to the chosen row.
                    if (select_ == townIdx || select_ == nameIdx) {
                        SetSoftLabel (string.Empty, string.Empty, null, null);
                        canvas_.UpdateSoftLabel ();
                        int le = 14;
                        int n = 0;
                        string title = LT ("あなたの町");
                        if (select_ == nameIdx) {
                            n = 1;
                            title = LT ("雑誌の名前");
                        }
                        
                        try {
                            var panel = new kfw.panel.MainPanel(title, textAry_[n], le);
                            panel.Show(canvas_, (name) => {
                                if(name != null) {
                                    var instance = data.StreamingData.GetInstance();
                                    if (instance.CheckIfHaveBanWord(name)){
                                        Push("不可使用禁用词，请重试");
                                        return;
                                    }

                                    textAry_[n] = name;
                                }
                            });

                            return true;
                        } finally {
                            SetSoftlabel ();
                        }
                    }
                    
                    if (select_ == startIdx) {
                        return Pop (1);
                    }
                }
                
                // Every update also runs the title form's Update and redraws all forms.
                apdat_.frmTitle_.Update ();
                formMan_.DrawAllForms ();
                
                if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }

            else if (type_ == TYPE_NEW_SPOT || type_ == TYPE_NEW_THEME || type_ == TYPE_NEW_AREA || type_ == TYPE_NEW_KEYWORD || type_ == TYPE_NEW_BANK || type_ == TYPE_GIFT || type_ == TYPE_NEW_CITY || type_ == TYPE_NEW_AWARD || type_ == TYPE_NEW_SERIAL || type_ == TYPE_NEW_PROJECT) {
                // Announcement forms share this handler: from frame_ 17, which key state 64 under
                // Config.DEBUG_CMD jumps to, the push icon animates and enter closes the form.
                if (Config.DEBUG_CMD && canvas_.CheckKeyState (64)) {
                    frame_ = 17;
                }
                if (frame_ >= 17) {
                    apdat_.resCom_.seb [AppData.RESCOM_PUSH].Frame ();
                    if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) || (Config.DEBUG_CMD && canvas_.CheckKeyState (64))) {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == TYPE_TOWN_ACCOUNTS) {
                // Town accounts, one page per entry of tabs_: tab 0 shows population, tab 1 a
                // city's friendship. clist1_[page_] holds the page's data, and the counters are
                // reset whenever page_ changes.
                game.Town town = apdat_.town_;
                int tab = tabs_ [page_];
                int[][] accounts = clist1_ [page_];
                int beforePage = page_;
                frame_ += 1;
                if (tab == 0) {
                    // Population: after a short wait one entry of populationLog_ is revealed every
                    // 5 updates. In mode 2 frame_ gains two per update, so switch1_ comes after
                    // ten updates and enter then turns the page.
                    if (mode_ == 0) {
                        if (frame_ > 5) {
                            mode_ = 1;
                            frame_ = 0;
                        }
                    } else if (mode_ == 1) {
                        if (frame_ == 5) {
                            select_ += 1;
                            frame_ = 0;
                            if (select_ >= town.populationLog_.Size ()) {
                                mode_ = 2;
                            }
                        }
                    } else if (mode_ == 2) {
                        frame_ += 1;
                        if (frame_ >= 20) {
                            switch1_ = true;
                        }
                        if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            page_ += 1;
                        }
                    }
                    
                    // Enter before switch1_ reveals everything at once, runs
                    // EVENT_POPULATION_RESULT the first time, and lets the next enter turn the
                    // page.
                    if (!switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                        select_ = town.populationLog_.Size ();
                        mode_ = 2;
                        frame_ = 20;
                        switch1_ = true;
                        if (!apdat_.CheckAlreadyEvent (AppData.EVENT_POPULATION_RESULT)) {
                            apdat_.ExecEvent (AppData.EVENT_POPULATION_RESULT);
                        }
                    }
                } else if (tab == 1) {
                    // Friendship: accounts[0] is {city id, remaining change}. mode 0 waits 30
                    // updates (enter skips the wait), then mode 1 applies the change bit by bit.
                    if (mode_ == 0) {
                        if (frame_ < 30 && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            frame_ = 30;
                        }
                        if (frame_ >= 30) {
                            mode_ = 1;
                            frame_ = 0;
                        }
                    } else if (mode_ == 1) {
                        // The normal step depends on the remaining amount: above 30 moves 3, above
                        // 20 moves 2, otherwise 1; enter moves the whole remainder at once.
                        // Example: remaining 25 moves 2, leaving 23.
                        bool skip = canvas_.CheckKeyPulse (Canvas.KEY_ENTER);
                        int step = JMath.Abs (accounts [0] [1]);
                        if (!skip) {
                            if (step > 30) {
                                step = 3;
                            } else if (step > 20) {
                                step = 2;
                            } else {
                                step = 1;
                            }
                        }
                        
                        int add = accounts [0] [1] > 0 ? step : -step;
                        CityData city = apdat_.cityData_ [accounts [0] [0]];
                        int oldFriendship = city.friendship_;
                        // Friendship stays within 0 to 100. Reaching 100 on this update names the
                        // city's character as speaker, runs the first-time or repeat max event
                        // with the city and character names, and runs the merger explanation the
                        // first time.
                        city.friendship_ = AppData.Clamp (city.friendship_ + add, 0, 100);
                        if (oldFriendship != city.friendship_ && city.friendship_ >= 100) {
                            apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = city.chara_;
                            if (!apdat_.CheckAlreadyEvent (AppData.EVENT_FRIENDSHIP_MAX_FIRST)) {
                                apdat_.ExecEvent (AppData.EVENT_FRIENDSHIP_MAX_FIRST, city.name_ + "\t" + apdat_.characters_ [city.chara_].name_);
                            } else {
                                apdat_.ExecEvent (AppData.EVENT_FRIENDSHIP_MAX, city.name_ + "\t" + apdat_.characters_ [city.chara_].name_);
                            }
                            
                            if (!apdat_.CheckAlreadyEvent (AppData.EVENT_MERGER_EXPLAIN)) {
                                apdat_.ExecEvent (AppData.EVENT_MERGER_EXPLAIN);
                            }
                        }
                        
                        // Each culture grants cultures_[i][1] * friendship / 100, so the page row
                        // and the town total change by the difference. Example: 50 at friendship
                        // 40 gives 20 and at 43 gives 21, adding 1.
                        if (city.friendship_ != oldFriendship) {
                            for (int i = 0; i < apdat_.cultureData_.Length; i++) {
                                int before = city.cultures_ [i] [1] * oldFriendship / 100;
                                int after = city.cultures_ [i] [1] * city.friendship_ / 100;
                                int diff = after - before;
                                accounts [1 + i] [1] += diff;
                                town.culture_ [i] += diff;
                            }
                        }
                        
                        // The remainder falls by the step even when clamping absorbed part of it,
                        // so it reaches 0 and mode 2 starts.
                        accounts [0] [1] -= add;
                        if (accounts [0] [1] == 0) {
                            mode_ = 2;
                            frame_ = 0;
                        }
                    } else if (mode_ == 2) {
                        frame_ += 1;
                        if (frame_ >= 20) {
                            switch1_ = true;
                        }
                        // Leaving the page resets the city's weekly votes and culture votes.
                        if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            CityData city = apdat_.cityData_ [accounts [0] [0]];
                            city.votesWeek_ = 0;
                            Util.ArrayInit (city.votesCulture_, 0);
                            page_ += 1;
                        }
                    }
                }
                
                // After the last page: an exchange project in state 3 whose target city has
                // friendship 100 is put back to state 1 without a target, and the merger project
                // is found if its state is 0.
                if (tabs_.Length <= page_) {
                    ProjectData exchange = apdat_.exchangeProject_;
                    if (exchange.state_ == 3 && apdat_.cityData_ [exchange.target_].friendship_ >= 100) {
                        exchange.target_ = -1;
                        exchange.ChangeState (1);
                        if (apdat_.mergerProject_.state_ == 0) {
                            apdat_.mergerProject_.Find ();
                        }
                    }
                    
                    // The exchange result event runs once while a target remains, naming the
                    // culture with the highest cultures_[i][0]; ties keep the lower index.
                    if (!apdat_.CheckAlreadyEvent (AppData.EVENT_EXCHANGE_RESULT) && exchange.target_ != -1) {
                        CityData target = apdat_.cityData_ [exchange.target_];
                        int top = 0;
                        for (int i = 1; i < target.cultures_.Length; i++) {
                            if (target.cultures_ [i] [0] > target.cultures_ [top] [0]) {
                                top = i;
                            }
                        }
                        
                        apdat_.ExecEvent (AppData.EVENT_EXCHANGE_RESULT, target.name_ + "\t" + apdat_.cultureData_ [top].name_);
                    }
                    
                    return Pop ();
                }
                
                if (beforePage != page_) {
                    frame_ = 0;
                    select_ = 0;
                    mode_ = 0;
                    switch1_ = false;
                }
            }
            
            else if (type_ == TYPE_BANK) {
                // A yes answer repays or borrows. A bank with a debt repays, except that a bank
                // with flag 2 does not repay while a supplementary loan (sofcoSuppleDebt_) is
                // pending.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        BankData bank = apdat_.bankData_ [list1_ [select_]];
                        bool repay = bank.CheckDebt ();
                        if (bank.Check (2) && bank.sofcoSuppleDebt_ > 0) {
                            repay = false;
                        }
                        
                        if (repay) {
                            // Flag 2 repays sofcoDebt_, resets it and drops the bank from list1_,
                            // moving select_ up one but not below 0; other banks repay repay_ and
                            // set repayDate_ to -1.
                            long amount = bank.Check (2) ? bank.sofcoDebt_ : bank.repay_;
                            apdat_.PlaySe (AppData.RESSOUND_SHUKKIN);
                            apdat_.SubMoney (amount, AppData.REPORT_ETC);
                            if (bank.Check (2)) {
                                bank.sofcoDebt_ = 0;
                                apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = bank.chara_;
                                apdat_.ExecEvent (AppData.EVENT_SOFCO_PAY_SELF);
                                list1_ = Util.ArrayRemove (list1_, select_);
                                select_ = AppData.ClampMin (select_ - 1, 0);
                            } else {
                                bank.repayDate_ = -1;
                                apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = bank.chara_;
                                apdat_.ExecEvent (AppData.EVENT_BANK_PAYMENT);
                            }
                            
                            dialog_ = null;
                            return true;
                        }
                        
                        // Borrowing raises debtCount_. A flag 2 bank pays out the supplementary
                        // loan and adds interest of loan * rate / 100 to sofcoDebt_, e.g. 100000
                        // at rate 10 adds 10000; event 232 is used when a debt already exists, 230
                        // otherwise. Other banks pay out debt_ and set a repay date.
                        apdat_.PlaySe (AppData.RESSOUND_NYUKIN);
                        bank.debtCount_ += 1;
                        if (bank.Check (2)) {
                            long interest = bank.sofcoSuppleDebt_ * bank.GetRate () / 100;
                            int eventId = bank.sofcoDebt_ > 0 ? 232 : 230;
                            apdat_.AddMoney (bank.sofcoSuppleDebt_, AppData.REPORT_ETC);
                            bank.sofcoDebt_ += interest;
                            bank.sofcoSuppleDebt_ = 0;
                            apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = bank.chara_;
                            // repayDate_ is split into hundreds and remainder, each shown plus
                            // one: 305 becomes "4\t6".
                            apdat_.ExecEvent (eventId, (bank.repayDate_ / 100 + 1) + "\t" + (bank.repayDate_ % 100 + 1) + "\t" + YEN (bank.sofcoDebt_));
                        } else {
                            apdat_.AddMoney (bank.debt_, AppData.REPORT_ETC);
                            bank.repayDate_ = bank.GetRepayDate ();
                            apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = bank.chara_;
                            apdat_.ExecEvent (AppData.EVENT_BANK_BORROW, (bank.repayDate_ / 100 + 1) + "\t" + (bank.repayDate_ % 100 + 1) + "\t" + YEN (bank.repay_));
                        }
                        
                        dialog_ = null;
                        return true;
                    }
                    
                    dialog_ = null;
                }
                
                // Up and down wrap over list1_. Enter checks money only for a repayment; borrowing
                // goes straight to the prompt.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + list1_.Length) % list1_.Length;
                }
                if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    BankData bank = apdat_.bankData_ [list1_ [select_]];
                    bool repay = bank.CheckDebt ();
                    if (bank.Check (2) && bank.sofcoSuppleDebt_ > 0) {
                        repay = false;
                    }
                    
                    if (repay) {
                        long amount = bank.Check (2) ? bank.sofcoDebt_ : bank.repay_;
                        if (!apdat_.CheckMoney (amount)) {
                            return Push (LT ("お金が足りません"));
                        }
                        
                        return Push (LT ("<0>の\n借金を返済します", bank.name_), LT ("はい\tいいえ"));
                    }
                    
                    return Push (LT ("<0>から\n融資を受けます", bank.name_), LT ("はい\tいいえ"));
                }
                
                if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_MAKE_MAGAZINE) {
                // Production setup. Each selection form returns an id, with -1 meaning no change;
                // the type 1 prompt is the final confirmation.
                if (dialog_ != null) {
                    if (dialog_.type_ == TYPE_PRODUCE_AREA && dialog_.result_ != -1) {
                        area_ = apdat_.areaData_ [dialog_.result_];
                    } else if (dialog_.type_ == TYPE_THEME_SELECT && dialog_.result_ != -1) {
                        theme_ = apdat_.themeData_ [dialog_.result_];
                    } else if (dialog_.type_ == TYPE_KEYWORD_SELECT && dialog_.result_ != -1) {
                        keyword_ = apdat_.keywordData_ [dialog_.result_];
                    } else if (dialog_.type_ == 1 && dialog_.result_ == 0) {
                        // The cost is area + theme + keyword plus the cost of each serial placed
                        // in the magazine. It is charged and stored on the new magazine, whose
                        // number is one past SAVEI_MAGAZINE_NUMBER.
                        int cost = area_.cost_ + theme_.cost_ + keyword_.cost_;
                        for (int i = 0; i < apdat_.magazineSerials_.Length; i++) {
                            if (apdat_.magazineSerials_ [i] != -1) {
                                cost += apdat_.serialData_ [apdat_.magazineSerials_ [i]].GetCost ();
                            }
                        }
                        
                        apdat_.SubMoney (cost, AppData.REPORT_MAGAZINE);
                        apdat_.ExecEvent (AppData.EVENT_PRODUCE_START);
                        apdat_.magazine_ = new game.Magazine ().Init ();
                        apdat_.magazine_.number_ = apdat_.save_.ints [AppData.SAVEI_MAGAZINE_NUMBER] + 1;
                        apdat_.magazine_.StartDevelop (area_.id_, theme_.id_, keyword_.id_);
                        apdat_.magazine_.cost_ = cost;
                        apdat_.save_.ints [AppData.SAVEI_LAST_MAGAZINE_THEME] = apdat_.magazine_.theme_;
                        apdat_.save_.ints [AppData.SAVEI_LAST_MAGAZINE_KEYWORD] = apdat_.magazine_.keyword_;
                        apdat_.save_.ints [AppData.SAVEI_LAST_MAGAZINE_AREA] = apdat_.magazine_.area_;
                        // Usage counts rise by one, capped at 100, and the logs receive the new
                        // ids through Util.ArrayShift.
                        apdat_.themeData_ [apdat_.magazine_.theme_].count_ = AppData.ClampMax (apdat_.themeData_ [apdat_.magazine_.theme_].count_ + 1, 100);
                        apdat_.keywordData_ [apdat_.magazine_.keyword_].count_ = AppData.ClampMax (apdat_.keywordData_ [apdat_.magazine_.keyword_].count_ + 1, 100);
                        apdat_.areaData_ [apdat_.magazine_.area_].count_ = AppData.ClampMax (apdat_.areaData_ [apdat_.magazine_.area_].count_ + 1, 100);
                        Util.ArrayShift (apdat_.magazineThemeLog_, true, theme_.id_);
                        Util.ArrayShift (apdat_.magazineKeywordLog_, true, keyword_.id_);
                        Util.ArrayShift (apdat_.magazineAreaLog_, true, area_.id_);
                        SubForm subf = new SubForm (29);
                        subf.magazine_ = apdat_.magazine_;
                        Push (subf);
                        
                        // Until the training tutorial has run, from the second magazine on it runs
                        // with an employed character as speaker, picked at random among those
                        // whose human is in state 1, or among all employed ones when none is.
                        if (!apdat_.CheckAlreadyEvent (AppData.EVENT_TRAINING_TUTO) && apdat_.magazine_.number_ >= 2) {
                            Vector vec = new Vector ();
                            Vector all = new Vector ();
                            for (int i = 0; i < apdat_.characters_.Length; i++) {
                                if (apdat_.characters_ [i].state_ != 2) {
                                    continue;
                                }
                                
                                var human = apdat_.SearchHuman (i);
                                if (human != null && human.state_ == 1) {
                                    vec.AddElement (new JInteger (i));
                                }
                                all.AddElement (new JInteger (i));
                            }
                            
                            if (vec.Size () == 0) {
                                vec = all;
                            }
                            
                            if (vec.Size () > 0) {
                                int charaId = ((JInteger)vec.ElementAt (Util.Random (vec.Size ()))).IntValue ();
                                apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = charaId;
                                apdat_.ExecEvent (AppData.EVENT_TRAINING_TUTO, apdat_.characters_ [charaId].name_);
                            }
                        }
                        
                        // The employ tutorial checks the saved magazine number, not the new
                        // magazine's number.
                        if (apdat_.save_.ints [AppData.SAVEI_MAGAZINE_NUMBER] >= 2) {
                            if (!apdat_.CheckAlreadyEvent (AppData.EVENT_EMPLOY_TUTO)) {
                                apdat_.ExecEvent (AppData.EVENT_EMPLOY_TUTO);
                            }
                        }
                        
                        return Pop ();
                    }
                    
                    dialog_ = null;
                }
                
                // Five rows: area, theme, keyword, staff charge editing, create. Each selection
                // form receives the current three choices.
                int len = 5;
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + len) % len;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + len) % len;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (select_ == 0) {
                        dialog_ = new SubForm (TYPE_PRODUCE_AREA);
                        dialog_.area_ = area_;
                        dialog_.theme_ = theme_;
                        dialog_.keyword_ = keyword_;
                        return Push (dialog_);
                    } else if (select_ == 1) {
                        dialog_ = new SubForm (TYPE_THEME_SELECT);
                        dialog_.area_ = area_;
                        dialog_.theme_ = theme_;
                        dialog_.keyword_ = keyword_;
                        return Push (dialog_);
                    } else if (select_ == 2) {
                        dialog_ = new SubForm (TYPE_KEYWORD_SELECT);
                        dialog_.area_ = area_;
                        dialog_.theme_ = theme_;
                        dialog_.keyword_ = keyword_;
                        return Push (dialog_);
                    } else if (select_ == 3) {
                        return Push (new SubForm (TYPE_CHARGE_EDIT));
                    } else if (select_ == 4) {
                        return Push (LT ("この内容で作成します"), LT ("はい\tいいえ"));
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                    
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_REVISION)) {
                        return Push (new SubForm (36));
                    }
                }
            }
            
            else if (type_ == TYPE_MAGAZINE_FINISH) {
                // The stop prompt's yes cancels the magazine and closes.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        magazine_.Cancel ();
                        return Pop ();
                    }
                    
                    dialog_ = null;
                }
                
                // With more than 4 rows, up or down toggles the view between top and bottom:
                // scrollValue_ 0 and rows - 4, e.g. 6 rows give 2. The single | evaluates both key
                // checks.
                int visible = 4;
                if (visible < qlist1_.Length && ( (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) | (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)))) {
                    if (scrollValue_ == 0) {
                        scrollValue_ = qlist1_.Length - visible;
                    } else {
                        scrollValue_ = 0;
                    }
                }
                
                // Enter publishes the magazine and closes.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    magazine_.Publish ();
                        
                    return Pop ();
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_STOP)) {
                    return Push (LT ("プロジェクトを中止します"), LT ("はい\tいいえ"), 1);
                }
            }
            
            else if (type_ == TYPE_MAGAZINE_INFO) {
                // dialogId_ 100 is the publish prompt and its yes publishes; the stop prompt's yes
                // cancels. Both close the form.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        if (dialog_.dialogId_ == 100) {
                            magazine_.Publish ();
                        } else {
                            magazine_.Cancel ();
                        }
                        
                        return Pop ();
                    }
                    
                    dialog_ = null;
                }
                
                int visible = 4;
                if (visible < qlist1_.Length && ( (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) | (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)))) {
                    if (scrollValue_ == 0) {
                        scrollValue_ = qlist1_.Length - visible;
                    } else {
                        scrollValue_ = 0;
                    }
                }
                // Publishing opens once featureProcess_ is 2. With params_[3] at 0 it publishes
                // directly; otherwise it asks first, since the prompt says typos remain. Earlier,
                // EVENT_UNFINISHED runs instead.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (magazine_.featureProcess_ == 2) {
                        if (magazine_.params_ [3] == 0) {
                            magazine_.Publish ();
                            return Pop ();
                        } else {
                            dialog_ = MakeDialog (LT ("まだ誤植がありますが\n発行しますか？"), LT ("はい\tいいえ"), 1);
                            dialog_.dialogId_ = 100;
                            return Push (dialog_);
                        }
                    } else {
                        apdat_.ExecEvent (AppData.EVENT_UNFINISHED);
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_STOP)) {
                        return Push (LT ("プロジェクトを中止します"), LT ("はい\tいいえ"), 1);
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                }
            }

            else if (type_ == TYPE_PRODUCE_AREA) {
                // Paged grid of area ids: left and right wrap the page, up and down wrap within
                // its rows, and enter on an id other than -1 closes with that id as the result.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                int rowCount = qlist1_ [page_].Length;
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + rowCount) % rowCount;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + rowCount) % rowCount;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    int areaId = qlist1_ [page_] [select_];
                    
                    if (areaId != -1) {
                        return Pop (areaId);
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_THEME_SELECT) {
                // Same paged grid as the area form, for theme ids.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                int[] themes = qlist1_ [page_];
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + themes.Length) % themes.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + themes.Length) % themes.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (themes [select_] != -1) {
                        return Pop (themes [select_]);
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_KEYWORD_SELECT) {
                // Same paged grid as the area form, for keyword ids.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                int[] keywords = qlist1_ [page_];
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + keywords.Length) % keywords.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + keywords.Length) % keywords.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (keywords [select_] != -1) {
                        return Pop (keywords [select_]);
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }

            else if (type_ == TYPE_PUBLICITY_SELECT) {
                // Enter pays for the campaign. Among the first three entries of apdat_.magazines_,
                // each non-null one in states 2 to 5 gains notability_[0] publicity, capped at 20,
                // with its decrease timer reset.
                ScrollControl (list1_.Length, 6);
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    PublicityData pd = apdat_.publicityData_ [list1_ [select_]];
                    if (!apdat_.CheckMoney (pd.cost_)) {
                        return Push (LT ("お金が足りません"));
                    }
                    
                    apdat_.SubMoney (pd.cost_, AppData.REPORT_PUBLICITY);
                    for (int i = 0; i < apdat_.magazines_.Size () && i < 3; i++) {
                        game.Magazine ma = (game.Magazine)apdat_.magazines_.ElementAt (i);
                        if (ma != null) {
                            if (ma.state_ == 2 || ma.state_ == 3 || ma.state_ == 4 || ma.state_ == 5) {
                                ma.publicityBonus_ = AppData.ClampMax (ma.publicityBonus_ + pd.notability_ [0], 20);
                                ma.publicityDecreaseFrame_ = 0;
                            }
                        }
                    }
                    
                    bool changed = false;
                    int[] changes = new int[10];
                    // Each subscriber group i gets a randomised change from effect_[i][0]:
                    // magnitudes up to 3 add Util.Random(2), up to 8 Util.Random(v / 2), larger
                    // ones Util.Random(v / 4), pushed away from zero for losses as well.
                    for (int i = 0; i < pd.effect_.Length; i++) {
                        int value = pd.effect_ [i] [0];
                        if (value > 0) {
                            if (value <= 3) {
                                value += Util.Random (2);
                            } else if (value <= 8) {
                                value += Util.Random (value / 2);
                            } else {
                                value += Util.Random (value / 4);
                            }
                        } else if (value < 0) {
                            int loss = JMath.Abs (value);
                            if (loss <= 3) {
                                value -= Util.Random (2);
                            } else if (loss <= 8) {
                                value -= Util.Random (loss / 2);
                            } else {
                                value -= Util.Random (loss / 4);
                            }
                        }
                        
                        // Gains shrink near the group's cap effect_[i][1]: dr is current
                        // subscribers as a percentage of it. 100 or more cancels the gain, 75 or
                        // more halves it, 50 or more halves it on a coin flip. Example: 60 of 100
                        // subscribers gives dr 60.
                        if (value > 0) {
                            int dr = apdat_.subscribers_ [i] * 100 / pd.effect_ [i] [1];
                            if (dr >= 100) {
                                value = 0;
                            }
                            
                            if (dr >= 75) {
                                value /= 2;
                            } else {
                                if (dr >= 50) {
                                    if (Util.Random (2) == 0) {
                                        value /= 2;
                                    }
                                }
                            }
                        }

                        // The change is clamped so subscribers stay between 0 and 999; changes has
                        // room for 10 groups.
                        changes [i] = AppData.Clamp (value, -apdat_.subscribers_ [i], 999 - apdat_.subscribers_ [i]);
                        if (changes [i] != 0) {
                            changed = true;
                        }
                    }
                    
                    // Any non-zero change runs the campaign event and shows the type 35 result,
                    // which applies the changes; otherwise the no-change event runs and this form
                    // stays.
                    if (changed) {
                        apdat_.ExecEvent (AppData.EVENT_PUBLICITY_EXEC, pd.name_);
                        SubForm ssf = new SubForm (35);
                        ssf.list1_ = changes;
                        return Push (ssf);
                    } else {
                        apdat_.ExecEvent (AppData.EVENT_PUBLICITY_NOCHANGE, pd.name_);
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_SUBSCR)) {
                        // The subscriber soft label opens office info at page 1 with arg1_ 1.
                        SubForm sf = new SubForm (TYPE_OFFICE_INFO);
                        sf.arg1_ = 1;
                        sf.page_ = 1;
                        return Push (sf);
                    }
                }
            }
            
            else if (type_ == TYPE_CITY_PLANNING) {
            } 
            
            else if (type_ == TYPE_ATTRACT_LIST) {
                // Returning from the selection form moves the cursor to the grid cell holding the
                // spot it last showed. With arg1_ 1, a result of 1 from that form closes this list
                // as well.
                if (dialog_ != null) {
                    SpotData spot = apdat_.spotData_ [dialog_.list1_ [dialog_.page_]];
                    bool found = false;
                    for (int i = 0; i < qlist1_.Length && !found; i++) {
                        for (int j = 0; j < qlist1_ [i].Length && !found; j++) {
                            if (spot.id_ == qlist1_ [i] [j]) {
                                page_ = i;
                                select_ = j;
                                found = true;
                            }
                        }
                    }
                    
                    if (dialog_.result_ == 1 && arg1_ == 1) {
                        return Pop ();
                    } else {
                        dialog_ = null;
                    }
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                int[] pageSpots = qlist1_ [page_];
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + pageSpots.Length) % pageSpots.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + pageSpots.Length) % pageSpots.Length;
                }
                
                // Enter flattens every id other than -1 in qlist1_ into one list, page by page,
                // and records where the cursor's cell lands, so the selection form can page
                // through all spots from the chosen one. Example: pages {3, -1} and {8, 9} with
                // the cursor on 9 give {3, 8, 9} and index 2.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (pageSpots [select_] != -1) {
                        int selectedIndex = 0;
                        Vector spotIds = new Vector ();
                        for (int n = 0; n < qlist1_.Length; n++) {
                            for (int i = 0; i < qlist1_ [n].Length; i++) {
                                if (qlist1_ [n] [i] == -1) {
                                    continue;
                                }
                                
                                spotIds.AddElement (new JInteger (qlist1_ [n] [i]));
                                if (page_ == n && select_ == i) {
                                    selectedIndex = spotIds.Size () - 1;
                                }
                            }
                        }
                        
                        dialog_ = new SubForm (TYPE_ATTRACT_SELECT);
                        dialog_.list1_ = Util.IntegerVectorToIntAry (spotIds);
                        dialog_.page_ = selectedIndex;
                        dialog_.arg1_ = arg1_;
                        dialog_.arg2_ = arg2_;
                        return Push (dialog_);
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_KIRIKAE)) {
                        // The switch soft label cycles tab_.
                        tab_ = (tab_ + 1) % tabs_.Length;
                    }
                }
            }
            
            else if (type_ == TYPE_TOWNSPOT_LIST) {
                // Same flow as the attract list for spots already in town; the ids index
                // apdat_.town_.spots_, and arg1_ and arg2_ are not passed on.
                if (dialog_ != null) {
                    int spotId = dialog_.list1_ [dialog_.page_];
                    bool found = false;
                    for (int i = 0; i < qlist1_.Length && !found; i++) {
                        for (int j = 0; j < qlist1_ [i].Length && !found; j++) {
                            if (spotId == qlist1_ [i] [j]) {
                                page_ = i;
                                select_ = j;
                                found = true;
                            }
                        }
                    }
                    
                    if (dialog_.result_ == 1 && arg1_ == 1) {
                        return Pop ();
                    } else {
                        dialog_ = null;
                    }
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                int[] pageSpots = qlist1_ [page_];
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + pageSpots.Length) % pageSpots.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + pageSpots.Length) % pageSpots.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (pageSpots [select_] != -1) {
                        int selectedIndex = 0;
                        Vector spotIds = new Vector ();
                        for (int n = 0; n < qlist1_.Length; n++) {
                            for (int i = 0; i < qlist1_ [n].Length; i++) {
                                if (qlist1_ [n] [i] == -1) {
                                    continue;
                                }
                                
                                spotIds.AddElement (new JInteger (qlist1_ [n] [i]));
                                if (page_ == n && select_ == i) {
                                    selectedIndex = spotIds.Size () - 1;
                                }
                            }
                        }
                        
                        dialog_ = new SubForm (TYPE_TOWNSPOT_SELECT);
                        dialog_.list1_ = Util.IntegerVectorToIntAry (spotIds);
                        dialog_.page_ = selectedIndex;
                        return Push (dialog_);
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_KIRIKAE)) {
                        tab_ = (tab_ + 1) % tabs_.Length;
                    }
                }
            }
            
            else if (type_ == TYPE_ATTRACT_SELECT) {
                // Yes builds the spot: with arg1_ 1 the character in arg2_ is attached, otherwise
                // -1. The duration is buildWeek_ * 24 * 60 * 60 / 540, which is 160 per week, plus
                // 80 per construction already running; 2 weeks with 1 running gives 320 + 80 =
                // 400. The construction notice is pushed and this form closes with result 1.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        SpotData spot = apdat_.spotData_ [list1_ [page_]];
                        int cost = spot.buildCost_;
                        int charaId = -1;
                        if (arg1_ == 1) {
                            charaId = arg2_;
                        }

                        if (!apdat_.CheckAlreadyEvent (AppData.EVENT_PROPOSE_ATTRACT)) {
                            apdat_.ExecEvent (AppData.EVENT_PROPOSE_ATTRACT, spot.name_);
                        }
                        
                        apdat_.SubTownMoney (cost);
                        game.TownSpot townSpot = apdat_.town_.AttractSpot (spot.id_, charaId, spot.buildWeek_ * 24 * 60 * 60 / 540 + apdat_.town_.GetWorkingSpot () * 80);
                        
                        SubForm subFrom = new SubForm (TYPE_CONSTRUCT_START);
                        subFrom.townSpot_ = townSpot;
                        Push (subFrom);
                        return Pop (1);
                    } else {
                        dialog_ = null;
                    }
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                // Enter checks land, town budget and the limit on simultaneous constructions, in
                // that order, before asking.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    SpotData spot = apdat_.spotData_ [list1_ [page_]];
                    int cost = spot.buildCost_;
                    
                    //土地制限判定
                    if (apdat_.town_.buildLand_ + spot.buildLand_ > apdat_.town_.totalLand_) {
                        return Push (LT ("土地が不足しています"));
                    }
                    
                    if (!apdat_.CheckTownMoney (cost)) {
                        return Push (LT ("予算が不足しています"));
                    }
                    
                    //スロット最大判定
                    if (apdat_.town_.GetWorkingMax () <= apdat_.town_.GetWorkingSpot ()) {
                        return Push (LT ("同時に工事出来るのは\n最大<0>件までです", apdat_.town_.GetWorkingMax ()));
                    }
                    return Push (LT ("<0>の\n誘致を提案します", spot.name_), LT ("はい\tいいえ"));
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_TOWNSPOT_SELECT) {
                // Yes evicts the spot, charging its eviction cost to the town budget, with the
                // same duration rule applied to GetEvictionWeek.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        game.TownSpot townSpot = (game.TownSpot)apdat_.town_.spots_.ElementAt (list1_ [page_]);
                        SpotData spot = townSpot.GetData ();
                        int cost = spot.GetEvictionCost ();

                        if (!apdat_.CheckAlreadyEvent (AppData.EVENT_PROPOSE_EVACUATION)) {
                            apdat_.ExecEvent (AppData.EVENT_PROPOSE_EVACUATION, townSpot.GetName ());
                        }
                        
                        apdat_.SubTownMoney (cost);
                        apdat_.town_.EvictionSpot (townSpot, spot.GetEvictionWeek () * 24 * 60 * 60 / 540 + apdat_.town_.GetWorkingSpot () * 80);
                        
                        SubForm subFrom = new SubForm (TYPE_CONSTRUCT_START);
                        subFrom.townSpot_ = townSpot;
                        Push (subFrom);
                        return Pop (1);
                    } else {
                        dialog_ = null;
                    }
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    game.TownSpot townSpot = (game.TownSpot)apdat_.town_.spots_.ElementAt (list1_ [page_]);
                    SpotData spot = townSpot.GetData ();
                    // Only spots with flag 16 whose town spot is in state 0 can be evicted; for
                    // others enter does nothing.
                    if (spot.Check (16) && townSpot.state_ == 0) {
                        int cost = spot.GetEvictionCost ();
                        
                        if (!apdat_.CheckTownMoney (cost)) {
                            return Push (LT ("予算が不足しています"));
                        }
                        
                        if (apdat_.town_.GetWorkingSpot () >= apdat_.town_.GetWorkingMax ()) {
                            return Push (LT ("同時に工事出来るのは\n最大<0>件までです", apdat_.town_.GetWorkingMax ()));
                        }
                        
                        return Push (LT ("<0>の\n立退きを提案します", townSpot.GetName ()), LT ("はい\tいいえ"));
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
                
            else if (type_ == TYPE_CONSTRUCT_START) {
                // Notice only; enter closes it.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_PROJECT_LIST) {
                // Project states may have changed in the selection form, so the list is rebuilt
                // and the cursor follows the project it last showed, falling back to row 0.
                if (dialog_ != null) {
                    int mProject = dialog_.list1_ [dialog_.page_];
                    MakeProjectList ();
                    select_ = Util.Search (qlist1_ [page_], mProject);
                    if (select_ == -1) {
                        select_ = 0;
                    }
                    
                    ScrollUpdate (qlist1_ [page_].Length, 6);
                    dialog_ = null;
                }
                
                int beforePage = page_;
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                // Changing page resets the cursor and scroll; ScrollControl shows 6 rows.
                if (beforePage != page_) {
                    select_ = 0;
                    scrollValue_ = 0;
                }
                
                ScrollControl (qlist1_ [page_].Length, 6);
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (select_ < qlist1_ [page_].Length) {
                        dialog_ = new SubForm (TYPE_PROJECT_SELECT);
                        dialog_.list1_ = qlist1_ [page_];
                        dialog_.page_ = select_;
                        return Push (dialog_);
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }

            else if (type_ == TYPE_PROJECT_SELECT) {
                // list3_ keeps one chosen level per page. A merger or exchange form that started a
                // project returns 1, which closes this form with 1 as well.
                if (dialog_ != null) {
                    ProjectData project = apdat_.projectData_ [list1_ [page_]];
                    int dialogLevel = list3_ [page_];
                    if (dialog_.type_ == TYPE_MERGER_SELECT || dialog_.type_ == TYPE_EXCHANGE_SELECT) {
                        if (dialog_.result_ == 1) {
                            return Pop (1);
                        }
                    } else if (dialog_.type_ == 1 && dialog_.result_ == 0) {
                        // Yes on a state 1 project starts it: SAVEI_PROJECT_NOEXEC becomes -1, the
                        // cost at the chosen level is paid, and the project goes to state 2 with a
                        // delay of readyWeeks_ * 160 plus 80 per project already ready, counted
                        // before the change.
                        int cost = project.GetInitialCost (dialogLevel);
                        if (project.state_ == 1) {
                            int oldWorking = apdat_.town_.GetReadyProjectNum ();
                            apdat_.save_.ints [AppData.SAVEI_PROJECT_NOEXEC] = -1;
                            if (!apdat_.CheckAlreadyEvent (AppData.EVENT_PROPOSE_PROJECT)) {
                                apdat_.ExecEvent (AppData.EVENT_PROPOSE_PROJECT, project.name_);
                            }
                            apdat_.SubTownMoney (cost);
                            project.enforceLevel_ = dialogLevel;
                            project.ChangeState (2, project.readyWeeks_ * 24 * 60 * 60 / 540 + oldWorking * 80);
                            apdat_.ExecEvent (AppData.EVENT_PROJECT_START, project.name_);
                            return Pop (1);
                        } else if (project.state_ == 3) {
                            if (project.enforceLevel_ == dialogLevel) {
                                apdat_.BeginWatchTownChange ();
                                project.ChangeState (1);
                                apdat_.ExecEvent (AppData.EVENT_PROJECT_STOP, project.name_);
                                apdat_.town_.UpdateCulture ();
                                SubForm subFrom = apdat_.EndWatchTownChange (LT ("<0>の中止", project.name_));
                                if (subFrom != null) {
                                    Push (subFrom);
                                }
                            } else {
                                if (project.enforceLevel_ < dialogLevel) {
                                    apdat_.ExecEvent (AppData.EVENT_PROJECT_LEVEL_UP, project.name_);
                                } else {
                                    apdat_.ExecEvent (AppData.EVENT_PROJECT_LEVEL_DOWN, project.name_);
                                }

                                apdat_.BeginWatchTownChange ();
                                if (cost > 0) {
                                    apdat_.SubTownMoney (cost);
                                }

                                project.enforceLevel_ = dialogLevel;
                                apdat_.town_.UpdateCulture ();
                                SubForm subFrom = apdat_.EndWatchTownChange (LT ("<0>の変更", project.name_));
                                if (subFrom != null) {
                                    Push (subFrom);
                                }
                            }
                            
                            return Pop (1);
                        }
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                ProjectData current = apdat_.projectData_ [list1_ [page_]];
                // Levels change only for projects with CheckEnforceLevel true in state 1 or 3:
                // down lowers to no less than 1, up raises to no more than enforceLevelMax_.
                if (current.CheckEnforceLevel ()) {
                    if (current.state_ == 1 || current.state_ == 3) {
                        if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                            list3_ [page_] = AppData.ClampMin (list3_ [page_] - 1, 1);
                        } else if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                            list3_ [page_] = AppData.ClampMax (list3_ [page_] + 1, current.enforceLevelMax_);
                        }
                    }
                }
                
                int level = list3_ [page_];
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    ProjectData pdata = apdat_.projectData_ [list1_ [page_]];
                    // A new project is refused at the ready limit. Flag 4 opens the merger
                    // selection, flag 8 the exchange selection, and others check the budget at the
                    // chosen level before asking.
                    if (pdata.state_ == 1 && apdat_.town_.CheckReadyProjectMax ()) {
                        return Push (LT ("これ以上同時に\n開始出来ません"));
                    }
                    
                    if (pdata.state_ == 1) {
                        if (pdata.Check (4)) {
                            dialog_ = new SubForm (TYPE_MERGER_SELECT);
                            dialog_.project_ = pdata;
                            return Push (dialog_);
                        } else if (pdata.Check (8)) {
                            dialog_ = new SubForm (TYPE_EXCHANGE_SELECT);
                            dialog_.project_ = pdata;
                            return Push (dialog_);
                        } else {
                            if (!apdat_.CheckTownMoney (pdata.GetInitialCost (level))) {
                                return Push (LT ("予算が不足しています"));
                            } else {
                                return Push (LT ("<co=60,100,200><0></co>の\n実施を提案します", pdata.name_), LT ("はい\tいいえ"));
                            }
                        }
                    } else if (pdata.state_ == 3) {
                        // For a running project the budget is checked at the chosen level even
                        // when the choice is to stop.
                        int cost = pdata.GetInitialCost (level);
                        if (!apdat_.CheckTownMoney (cost)) {
                            return Push (LT ("予算が不足しています"));
                        } else {
                            if (pdata.enforceLevel_ == level) {
                                return Push (LT ("<co=60,100,200><0></co>の\n中止を提案します", pdata.name_), LT ("はい\tいいえ"), 1);
                            } else {
                                return Push (LT ("<co=60,100,200><0></co>の\n実施規模を変更します", pdata.name_), LT ("はい\tいいえ"));
                            }
                        }
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_EXCHANGE_SELECT) {
                // Yes charges the city's exchange cost, starts the project with the same delay
                // rule, targets the city at level 1, and closes with 1.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        CityData city = apdat_.cityData_ [list1_ [page_]];
                        apdat_.SubTownMoney (city.GetExchangeInitialCost ());

                        project_.ChangeState (2, project_.readyWeeks_ * 24 * 60 * 60 / 540 + apdat_.town_.GetReadyProjectNum () * 80);
                        project_.target_ = city.id_;
                        project_.enforceLevel_ = 1;
                        apdat_.ExecEvent (AppData.EVENT_PROJECT_START, project_.name_);
                        return Pop (1);
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    CityData mdata = apdat_.cityData_ [list1_ [page_]];
                    if (apdat_.town_.CheckReadyProjectMax ()) {
                        return Push (LT ("これ以上同時に\n開始出来ません"));
                    } else {
                        if (!apdat_.CheckTownMoney (mdata.GetExchangeInitialCost ())) {
                            return Push (LT ("予算が不足しています"));
                        } else {
                            return Push (LT ("<co=60,100,200><0></co>と\n交流を始めます", mdata.name_), LT ("はい\tいいえ"));
                        }
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == TYPE_MERGER_SELECT) {
                // Same as the exchange selection, with the city's merger cost and no level set.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        CityData city = apdat_.cityData_ [list1_ [page_]];
                        apdat_.SubTownMoney (city.mergerCost_);
                        project_.ChangeState (2, project_.readyWeeks_ * 24 * 60 * 60 / 540 + apdat_.town_.GetReadyProjectNum () * 80);
                        project_.target_ = city.id_;
                        apdat_.ExecEvent (AppData.EVENT_PROJECT_START, project_.name_);
                        return Pop (1);
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    CityData mdata = apdat_.cityData_ [list1_ [page_]];
                    if (apdat_.town_.CheckReadyProjectMax ()) {
                        return Push (LT ("これ以上同時に\n開始出来ません"));
                    } else {
                        if (!apdat_.CheckTownMoney (mdata.mergerCost_)) {
                            return Push (LT ("予算が不足しています"));
                        } else {
                            return Push (LT ("<co=60,100,200><0></co>と\n合併を行います", mdata.name_), LT ("はい\tいいえ"));
                        }
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == TYPE_CITY_INFO) {
                // City pages; enter or back closes.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    return Pop ();
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == TYPE_ADVERT_LIST) {
                // Returning from the detail form: a result other than -1 closes this list with
                // that result; otherwise the cursor follows the spot last shown there. A
                // confirmation answered yes closes with the id under the cursor.
                if (dialog_ != null) {
                    if (dialog_.type_ == TYPE_ADVERTISE_SELECT) {
                        if (dialog_.result_ != -1) {
                            return Pop (dialog_.result_);
                        } else {
                            int spotId = dialog_.list1_ [dialog_.page_];
                            select_ = Util.Search (list1_, spotId);
                            ScrollUpdate (list1_.Length, 6);
                        }
                    } else {
                        if (dialog_.result_ == 0) {
                            return Pop (list1_ [select_]);
                        }
                    }
                    
                    dialog_ = null;
                }
                
                ScrollControl (list1_.Length, 6);
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + tabs_.Length) % tabs_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + tabs_.Length) % tabs_.Length;
                }
                
                // Enter opens the detail form on a copy of list1_; the local cost holds the index
                // of select_ in that copy.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    int cost = 0;
                    Vector newVec = new Vector ();
                    for (int i = 0; i < list1_.Length; i++) {
                        newVec.AddElement (new JInteger (list1_ [i]));
                        if (select_ == i) {
                            cost = newVec.Size () - 1;
                        }
                    }
                    
                    dialog_ = new SubForm (TYPE_ADVERTISE_SELECT);
                    dialog_.spot_ = spot_;
                    dialog_.list1_ = Util.IntegerVectorToIntAry (newVec);
                    dialog_.page_ = cost;
                    return Push (dialog_);
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == TYPE_SERIAL_LIST) {
                // A yes answer closes with the chosen id, or with -99 when it is the serial
                // already in the cell, which the revision form treats as removal. Enter on the
                // current serial asks to stop it; on another it asks to start it once its contract
                // is affordable.
                if (dialog_ != null) {
                    if (dialog_.result_ == 0) {
                        if (serial_ != null && serial_.id_ == list1_ [select_]) {
                            return Pop (-99);
                        } else {
                            return Pop (list1_ [select_]);
                        }
                    } else {
                        dialog_ = null;
                    }
                }
                
                ScrollControl (list1_.Length, 5);
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + tabs_.Length) % tabs_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + tabs_.Length) % tabs_.Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    int serialId = list1_ [select_];
                    if (serial_ != null && serial_.id_ == serialId) {
                        return Push (LT ("<co=60,100,200><0></co>の\n連載を中止します", serial_.name_), LT ("はい\tいいえ"), 1);
                    } else {
                        if (!apdat_.CheckMoney (apdat_.serialData_ [serialId].contract_)) {
                            return Push (LT ("お金が足りません"));
                        } else {
                            return Push (LT ("<co=60,100,200><0></co>の\n連載を開始します", apdat_.serialData_ [serialId].name_), LT ("はい\tいいえ"));
                        }
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == TYPE_ADVERTISE_RESULT) {
                // Two-page result. rows is clist1_[page_]; each row starts {spot id, amount
                // reached, amount still to count, pay}, and [7], [8] and [9] serve as animation
                // counters. skip is an enter press made before switch1_ is set.
                frame_ += 1;
                int[][] rows = clist1_ [page_];
                bool finished = false;
                bool skip = !switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER);
                
                if (page_ == 0) {
                    if (skip && frame_ < 21) {
                        frame_ = 21;
                    }
                    
                    // After 20 updates each row counts its remainder into [1]: a fifth per update,
                    // kept within 5 to 100, once [1] has reached the spot's expectation, and a
                    // twentieth within 1 to 5 before; skip moves it all. Example: 300 left below
                    // the expectation moves 5. [1] is capped at the expectation and pay is
                    // recomputed with its bonus.
                    if (frame_ > 20) {
                        for (int i = 0; i < rows.Length; i++) {
                            int[] row = rows [i];
                            if (row [2] == 0) {
                                row [9] += 1;
                            } else {
                                SpotData spot = apdat_.spotData_ [row [0]];
                                int amount = row [2];
                                int speed = 1;
                                if (row [1] >= spot.GetExpect ()) {
                                    speed = AppData.Clamp (amount / 5, 5, 100);
                                } else {
                                    speed = AppData.Clamp (amount / 20, 1, 5);
                                }
                                
                                if (skip) {
                                    speed = amount;
                                }
                                
                                amount = AppData.ClampMax (speed, amount);
                                row [1] = AppData.ClampMax (row [1] + amount, spot.GetExpect ());
                                row [2] -= amount;
                                row [3] = spot.GetPay () + spot.GetPayBonus (row [1]);
                            }
                        }
                    }
                    
                    // When all rows are counted, value1_ becomes the total pay and mode 1 starts.
                    // After 12 updates, or at once on skip, enter pays value1_ as money, adds
                    // value1_ * 10000 to the magazine's profit, and either finishes or turns to
                    // page 1 when clist1_[1] has rows.
                    if (mode_ == 0) {
                        bool allDone = true;
                        for (int i = 0; i < rows.Length; i++) {
                            if (rows [i] [2] != 0) {
                                allDone = false;
                            }
                        }
                        
                        if (allDone) {
                            mode_ = 1;
                            frame2_ = 0;
                            value1_ = 0;
                            for (int i = 0; i < rows.Length; i++) {
                                value1_ += rows [i] [3];
                            }
                            
                            if (skip) {
                                frame2_ = 12;
                            }
                            
                            apdat_.PlaySe (AppData.RESSOUND_NYUKIN);
                        }
                    } else if (mode_ == 1) {
                        frame2_ += 1;
                        if (skip && frame2_ < 12) {
                            frame2_ = 12;
                        }
                        if (frame2_ >= 12) {
                            switch1_ = true;
                        }
                        if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            apdat_.AddMoney (value1_, AppData.REPORT_MAGAZINE);
                            magazine_.profit_ += value1_ * 10000;
                            if (clist1_ [1].Length == 0) {
                                finished = true;
                            } else {
                                page_ = 1;
                                mode_ = 0;
                                frame_ = 0;
                                frame2_ = 0;
                                switch1_ = false;
                            }
                        }
                    }
                } else if (page_ == 1) {
                    if (skip && frame_ < 21) {
                        frame_ = 21;
                    }
                    // Page 1 counts experience. A running flash in [9] cycles up to 19 and stops
                    // at 0, and [7] counts while the row has levelled up ([8] above 0).
                    for (int i = 0; i < rows.Length; i++) {
                        int[] row = rows [i];
                        if (row [9] != 0) {
                            row [9] = (row [9] + 1) % 20;
                        }
                        if (row [8] > 0) {
                            row [7] += 1;
                        }
                    }
                    
                    // Speed follows the same rule with the level cap in place of the expectation,
                    // and value2_ totals what was counted. Experience rolls over through
                    // level-ups: each keeps the remainder modulo the requirement, counts the level
                    // in [8], and flags in list1_ whether tax ([0]) or any culture rank ([1])
                    // changed. At max level the experience becomes 0.
                    if (frame_ > 20) {
                        for (int i = 0; i < rows.Length; i++) {
                            int[] row = rows [i];
                            if (row [2] == 0) {
                                continue;
                            }

                            SpotData spot = apdat_.spotData_ [row [0]];
                            int amount = row [2];
                            int speed = 1;
                            if (spot.CheckLevelMax ()) {
                                speed = AppData.Clamp (amount / 5, 5, 100);
                            } else {
                                speed = AppData.Clamp (amount / 20, 1, 5);
                            }
                            
                            if (skip) {
                                speed = amount;
                            }
                            
                            amount = AppData.ClampMax (speed, amount);
                            if (!spot.CheckLevelMax ()) {
                                row [1] += amount;
                            }
                            row [2] -= amount;
                            
                            value2_ += amount;
                            while (!spot.CheckLevelMax () && row [1] >= spot.GetNextExp ()) {
                                row [1] %= spot.GetNextExp ();
                                int oldTax = spot.GetTax ();
                                int[] cultureRanks = new int[apdat_.cultureData_.Length];
                                for (int k = 0; k < cultureRanks.Length; k++) {
                                    cultureRanks [k] = spot.GetCultureRank (k);
                                }
                                
                                spot.LevelUp ();
                                row [8] += 1;
                                row [9] = 1;
                                if (list1_ == null) {
                                    list1_ = new int[2];
                                }
                                if (oldTax != spot.GetTax ()) {
                                    list1_ [0] = 1;
                                }
                                for (int k = 0; k < cultureRanks.Length; k++) {
                                    if (cultureRanks [k] != spot.GetCultureRank (k)) {
                                        list1_ [1] = 1;
                                    }
                                }
                                
                                if (spot.CheckLevelMax ()) {
                                    row [1] = 0;
                                }
                            }
                        }
                    }
                    
                    if (mode_ == 0) {
                        bool allDone = true;
                        for (int i = 0; i < rows.Length; i++) {
                            if (rows [i] [2] != 0) {
                                allDone = false;
                            }
                        }
                        
                        if (allDone) {
                            mode_ = 1;
                            frame2_ = 0;
                            if (skip) {
                                frame2_ = 12;
                            }
                            
                            apdat_.PlaySe (AppData.RESSOUND_SE01);
                        }
                    } else if (mode_ == 1) {
                        frame2_ += 1;
                        if (frame2_ >= 12) {
                            switch1_ = true;
                        }
                        // Enter writes the counted experience back to each spot, runs the shop
                        // level-max event the first time a spot is at max, and updates the town
                        // culture.
                        if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            for (int i = 0; i < rows.Length; i++) {
                                int[] row = rows [i];
                                SpotData spot = apdat_.spotData_ [row [0]];
                                spot.exp_ = row [1];
                                if (spot.CheckLevelMax () && !apdat_.CheckAlreadyEvent (AppData.EVENT_SHOP_LEVELMAX)) {
                                    apdat_.ExecEvent (AppData.EVENT_SHOP_LEVELMAX, spot.name_);
                                }
                            }
                            
                            apdat_.town_.UpdateCulture ();
                            finished = true;
                        }
                    }
                }
                
                // Closing runs the explanation event once, with the total pay.
                if (finished) {
                    if (!apdat_.CheckAlreadyEvent (AppData.EVENT_ADVERTISE_RESULT_EXPL)) {
                        apdat_.ExecEvent (AppData.EVENT_ADVERTISE_RESULT_EXPL, YEN (value1_));
                    }
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_EXPLORE_AREA) {
                // The edit form returns -1 when backed out, and the cursor follows the area it
                // showed; any other result means exploring started, and this form closes.
                if (dialog_ != null) {
                    if (dialog_.result_ == -1) {
                        select_ = dialog_.page_;
                        ScrollUpdate (qlist1_.Length, 6);
                    } else {
                        return Pop ();
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + tabs_.Length) % tabs_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + tabs_.Length) % tabs_.Length;
                }
                
                ScrollControl (qlist1_.Length, 6);
                // Enter opens the edit form on the whole qlist1_ at the cursor row.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    dialog_ = new SubForm (TYPE_EXPLORE_EDIT);
                    dialog_.qlist1_ = qlist1_;
                    dialog_.page_ = select_;
                    return Push (dialog_);
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_EXPLORE_CHARA) {
                // Enter toggles the member under the cursor; back is refused while more members
                // are selected than GetExplorerMax allows.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + tabs_.Length) % tabs_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + tabs_.Length) % tabs_.Length;
                }
                
                ScrollControl (list1_.Length, 6);
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    selectList_ [select_] = !selectList_ [select_];
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    int max = apdat_.GetExplorerMax ();
                    int count = 0;
                    for (int i = 0; i < selectList_.Length; i++) {
                        if (selectList_ [i]) {
                            count++;
                        }
                    }
                    
                    if (count > max) {
                        return Push (LT ("参加出来る最大人数を\n超えています"));
                    } else {
                        return Pop ();
                    }
                }
            }
            
            else if (type_ == TYPE_EXPLORE_EDIT) {
                // From the member form, the checked ids become list2_ and the cursor moves to row
                // 1, the start row. A yes on the start prompt pays the cost, starts exploring and
                // closes with 0.
                if (dialog_ != null) {
                    if (dialog_.type_ == TYPE_EXPLORE_CHARA) {
                        Vector newVec = new Vector ();
                        for (int i = 0; i < dialog_.list1_.Length; i++) {
                            if (dialog_.selectList_ [i]) {
                                newVec.AddElement (new JInteger (dialog_.list1_ [i]));
                            }
                        }

                        list2_ = Util.IntegerVectorToIntAry (newVec);
                        
                        select_ = 1;
                    } else {
                        if (dialog_.result_ == 0) {
                            AreaData exploreArea = apdat_.areaData_ [qlist1_ [page_] [0]];
                            int stage = qlist1_ [page_] [1];
                            int cost = apdat_.GetExploreCost (exploreArea, stage, list2_);
                            
                            apdat_.SubMoney (cost, AppData.REPORT_EXPLORE);
                            apdat_.StartExplore (exploreArea.id_, stage, list2_);
                            apdat_.ExecEvent (AppData.EVENT_EXPLORE_START, exploreArea.name_);
                            
                            return Pop (0);
                        }
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
                }
                
                // Two rows: members and start. Start needs at least one member and enough money;
                // the prompt text carries the cost and area name joined by a tab.
                int selMax = 2;
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    select_ = (select_ - 1 + selMax) % selMax;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    select_ = (select_ + 1 + selMax) % selMax;
                }
                
                AreaData area = apdat_.areaData_ [qlist1_ [page_] [0]];
                int stageOrder = qlist1_ [page_] [1];
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (select_ == 0) {
                        dialog_ = new SubForm (TYPE_EXPLORE_CHARA);
                        dialog_.area_ = area;
                        dialog_.list2_ = list2_;
                        dialog_.value1_ = stageOrder;
                        
                        return Push (dialog_);
                    }  else if (select_ == 1) {
                        int cost = apdat_.GetExploreCost (area, stageOrder, list2_);
                        if (list2_.Length == 0) {
                            return Push (LT ("参加者が設定されていません"));
                        }
                        
                        if (!apdat_.CheckMoney (cost)) {
                            return Push (LT ("お金が足りません"));
                        }
                        
                        return Push (LT ("<0>を支払い\n<1>を探検します", YEN (cost) + "\t" + area.name_), LT ("はい\tいいえ"));
                    }
                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                    return Pop ();
                }
            }
            
            else if (type_ == TYPE_EXPLORE_EVENT) {
                // Point-spending event. In mode_ 0, select2_ 0 is the point row and 1 the button
                // row. Holding enter doubles the steps in the later modes.
                int sp = 1;
                if (mode_ != 0 && canvas_.CheckKeyState (Canvas.KEY_ENTER)) {
                    sp = 2;
                }
                
                for (int s = 0; s < sp; s++) {
                    frame_++;
                    if (mode_ == 0) {
                        int inputRow = 0;
                        int buttonRow = 1;
                        int goButton = 0;
                        int cancelButton = 1;
                        int inputSelect = 2;
                        
                        // The through soft label closes the form in mode 0 without spending
                        // anything.
                        if (apdat_.IsPushSoftLabel (AppData.SOFT_THROUGH)) {
                            return Pop ();
                        }
                        
                        // On the point row select_ is forced to 2, and left and right change
                        // value3_ within 0 and the saved points. pressFrame_ counts consecutive
                        // updates with a repeat; past 10 the step is 2, past 60 it is 5. Example:
                        // the 11th repeat in a row adds 2.
                        if (select2_ == inputRow) {
                            int minus = 0;
                            inputMode_ = true;
                            select_ = inputSelect;
                            if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                                minus = 1;
                            } else if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                                minus = -1;
                            }
                            
                            if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                                // select_ was just set to 2, so both expressions give 0 here: (2 -
                                // 1 + 1) % 2 and (2 + 1 + 1) % 2.
                                select_ = (select_ - 1 + 1) % 2;
                                inputMode_ = false;
                            } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                                select_ = (select_ + 1 + 1) % 2;
                                inputMode_ = false;
                            }
                            
                            if (minus == 0) {
                                pressFrame_ = 0;
                            } else {
                                pressFrame_++;
                                if (pressFrame_ > 60) {
                                    minus *= 5;
                                } else if (pressFrame_ > 10) {
                                    minus *= 2;
                                }
                            }
                            
                            if (minus != 0) {
                                value3_ = AppData.Clamp (value3_ + minus, 0, apdat_.save_.ints [AppData.SAVEI_POINT]);
                            }
                        } else if (select2_ == buttonRow) {
                            inputMode_ = false;
                            if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                                select_ = (select_ - 1 + 2) % 2;
                            } else if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                                select_ = (select_ + 1 + 2) % 2;
                            }
                            
                            if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                                select_ = (select_ - 1 + 2) % 2;
                            } else if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                                select_ = (select_ + 1 + 2) % 2;
                            }
                            
                            // Go: value1_ becomes 1 when Util.Random(100) is below ratios[1] from
                            // GetExploreRatio. The chosen points are spent, the try count rises,
                            // and the failure streak grows or resets.
                            if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                                if (select_ == goButton) {
                                    frame_ = 0;
                                    int[] ratios = GetExploreRatio (exploreEvent_, value3_);
                                    mode_ = 1;
                                    frame_ = 0;
                                    value1_ = 0;
                                    if (Util.Random (100) < ratios [1]) {
                                        value1_ = 1;
                                    }
                                    
                                    explorePoint_ = value3_;
                                    apdat_.SubPoint (explorePoint_);
                                    value3_ = 0;
                                    apdat_.save_.ints [AppData.SAVEI_MYSTERY_TRY_COUNT] += 1;
                                    if (value1_ == 0) {
                                        apdat_.save_.ints [AppData.SAVEI_MYSTERY_FAILED_COUNT] += 1;
                                    } else {
                                        apdat_.save_.ints [AppData.SAVEI_MYSTERY_FAILED_COUNT] = 0;
                                    }
                                } else if (select_ == cancelButton) {
                                    return Pop ();
                                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_THROUGH)) {
                                    return Pop ();
                                }
                            }
                        }
                        
                        if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                            select2_ = (select2_ - 1 + 2) % 2;
                            if (select2_ == inputRow || select_ == inputSelect) {
                                inputMode_ = true;
                            } else {
                                inputMode_ = false;
                            }
                        } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                            select2_ = (select2_ + 1 + 2) % 2;
                            if (select2_ == inputRow || select_ == inputSelect) {
                                inputMode_ = true;
                            } else {
                                inputMode_ = false;
                            }
                        }
                        
                        if (!inputMode_ && mode_ == 0) {
                            if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                                select_ = (select_ - 1 + 2) % 2;
                            } else if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                                select_ = (select_ + 1 + 2) % 2;
                            }
                            
                            if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                                if (select_ == goButton) {
                                    frame_ = 0;
                                    int[] ratios = GetExploreRatio (exploreEvent_, value3_);
                                    mode_ = 1;
                                    frame_ = 0;
                                    value1_ = 0;
                                    if (Util.Random (100) < ratios [1]) {
                                        value1_ = 1;
                                    }
                                    
                                    explorePoint_ = value3_;
                                    apdat_.SubPoint (explorePoint_);
                                    value3_ = 0;
                                    apdat_.save_.ints [AppData.SAVEI_MYSTERY_TRY_COUNT] += 1;
                                    if (value1_ == 0) {
                                        apdat_.save_.ints [AppData.SAVEI_MYSTERY_FAILED_COUNT] += 1;
                                    } else {
                                        apdat_.save_.ints [AppData.SAVEI_MYSTERY_FAILED_COUNT] = 0;
                                    }
                                } else if (apdat_.IsPushSoftLabel (AppData.SOFT_THROUGH)) {
                                    return Pop ();
                                }
                            }
                        }
                    } else if (mode_ == 1) {
                        // mode 1 starts the fall at step 56 with list5_ = {10, 16, 0, 0} and ends
                        // at 58; mode 2 waits 80 steps and then goes to 3 on success or 4 on
                        // failure.
                        if (frame_ == 56) {
                            list5_ = new int[] { 10, 16, 0, 0 };
                        }
                        
                        if (frame_ >= 58) {
                            mode_ = 2;
                            frame_ = 0;
                        }
                    } else if (mode_ == 2) {
                        if (frame_ >= 80) {
                            frame_ = 0;
                            if (value1_ == 1) {
                                mode_ = 3;
                            } else {
                                mode_ = 4;
                            }
                        }
                    } else if (mode_ == 3) {
                        // Success plays jingles at steps 1 and 25 and accepts enter after the
                        // second, closing with 1; failure plays one and closes with 0 on enter.
                        if (frame_ == 1) {
                            apdat_.PlayJingle (22);
                        }
                        if (frame_ == 25) {
                            apdat_.PlayJingle (8);
                            switch1_ = true;
                        }
                        if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            return Pop (1);
                        }
                    } else if (mode_ == 4) {
                        if (frame_ == 1) {
                            apdat_.PlayJingle (14);
                        }
                        
                        if (frame_ == 1) {
                            switch1_ = true;
                        }
                        if (switch1_ && canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            return Pop (0);
                        }
                    }
                    
                    // 落ちモーション
                    if (list5_ != null) {
                        // list5_ is {height, velocity, step count, bounces}. Height gains velocity
                        // and velocity loses 2 per step; when height goes below 0 both are
                        // reflected at a fifth of their size, and after two bounces both stay 0.
                        // Example: 10 and 16 become 26 and 14, then 40 and 12.
                        list5_ [0] += list5_ [1];
                        if (list5_ [0] < 0) {
                            list5_ [0] = -list5_ [0] / 5;
                            list5_ [1] = -list5_ [1] / 5;
                            list5_ [3] += 1;
                        }
                        list5_ [1] -= 2;
                        if (list5_ [3] >= 2) {
                            list5_ [0] = 0;
                            list5_ [1] = 0;
                        }
                        list5_ [2] += 1;
                    }
                }
            }
            
            else if (type_ == TYPE_EXPLORE_RESULT) {
                // After 5 updates a new result line appears every 20 updates, up to 3. The first
                // enter reveals all of them; the next closes the result.
                AreaData area = apdat_.areaData_ [apdat_.exploreArea_];
                int stage = apdat_.exploreStage_;
                frame_++;
                if (frame_ > 5) {
                    if ((frame2_ += 1) > 20 && select_ < 3) {
                        select_++;
                        frame2_ = 0;
                    }
                }
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (switch1_) {
                        // Reaching the area's arrival stage without retiring
                        // (exploreFinishInfo_[0] of 0) raises the area level and opens the
                        // next-stage form, or the bonus form when no stage follows, with the
                        // member ids and the next stage in value1_.
                        if (stage == area.arrivalStage_ && apdat_.exploreFinishInfo_ [0] == 0) {
                            area.level_++;
                            apdat_.ExecEvent (AppData.EVENT_EXPLORE_LEVELUP, area.name_ + "\t" + area.level_);
                            
                            SubForm subForm = null;
                            if (area.arrivalStage_ + 1 < area.GetStageNum ()) {
                                subForm = new SubForm (TYPE_NEXT_STAGE);
                            } else {
                                subForm = new SubForm (TYPE_EXPLORE_BONUS);
                            }
                            
                            subForm.area_ = area;
                            subForm.value1_ = stage + 1;
                            subForm.list1_ = new int[apdat_.exploreMembers_.Length];
                            for (int i = 0; i < subForm.list1_.Length; i++) {
                                subForm.list1_ [i] = apdat_.exploreMembers_ [i] [0];
                            }
                            
                            Push (subForm);
                        }
                        
                        // A retirement runs its event the first time. EndExplore is called before
                        // closing in every case.
                        if (apdat_.exploreFinishInfo_ [0] == 1 && !apdat_.CheckAlreadyEvent (AppData.EVENT_EXPLORE_RETIRE)) {
                            apdat_.ExecEvent (AppData.EVENT_EXPLORE_RETIRE, area.name_);
                        }
                        
                        apdat_.EndExplore ();
                        return Pop ();
                    } else {
                        select_ = 3;
                        frame2_ = 20;
                        switch1_ = true;
                    }
                }
            }
            
            else if (type_ == TYPE_CHARGE_EDIT) {
                // Two rows of staff slots. selects_[0] is the column, [1] the row, [2] and [3] the
                // picked cell. In mode 0 enter picks a filled cell; in mode 1 enter swaps the
                // picked cell with the cursor cell, which may be empty (-1).
                if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
                    selects_ [1] = (selects_ [1] - 1 + 2) % 2;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
                    selects_ [1] = (selects_ [1] + 1 + 2) % 2;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    selects_ [0] = (selects_ [0] - 1 + qlist1_ [selects_ [1]].Length) % qlist1_ [selects_ [1]].Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    selects_ [0] = (selects_ [0] + 1 + qlist1_ [selects_ [1]].Length) % qlist1_ [selects_ [1]].Length;
                }
                
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (mode_ == 0) {
                        int id = qlist1_ [selects_ [1]] [selects_ [0]];
                        if (id != -1) {
                            selects_ [2] = selects_ [0];
                            selects_ [3] = selects_ [1];
                            mode_ = 1;
                        }
                    } else {
                        int vl = qlist1_ [selects_ [3]] [selects_ [2]];
                        qlist1_ [selects_ [3]] [selects_ [2]] = qlist1_ [selects_ [1]] [selects_ [0]];
                        qlist1_ [selects_ [1]] [selects_ [0]] = vl;
                        mode_ = 0;
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        // Back in mode 0 writes each placed character's charge_ as its row index
                        // and closes; back in mode 1 only drops the pick. Example: after swapping
                        // id 5 from row 0 into an empty cell of row 1, character 5 gets charge_ 1.
                        if (mode_ == 0) {
                            for (int i = 0; i < qlist1_.Length; i++) {
                                for (int j = 0; j < qlist1_ [i].Length; j++) {
                                    if (qlist1_ [i] [j] == -1) {
                                        continue;
                                    }
                                    Character chara = apdat_.characters_ [qlist1_ [i] [j]];
                                    chara.charge_ = i;
                                }
                            }
                            
                            return Pop ();
                        } else {
                            mode_ = 0;
                        }
                    }
                }
            }
            
            else if (type_ == TYPE_CHANGE_TENDENCY) {
                // list1_ holds the marker in hundredths and, after 40 updates, moves it toward
                // qlist1_[1] * 100 by up to 10 per axis per update. The shorter axis is slowed so
                // both arrive together: a rest of (40, 20) gives steps 10 and 10 * 2 / 4 = 5, four
                // updates each.
                frame_++;
                if (mode_ == 0) {
                    if (frame_ >= 40) {
                        int restX = qlist1_ [1] [0] * 100 - list1_ [0];
                        int restY = qlist1_ [1] [1] * 100 - list1_ [1];
                        int v = 10;
                        int stepX = 0;
                        int stepY = 0;
                        if (restX > 0) {
                            stepX = AppData.ClampMax (v, restX);
                        }
                        
                        if (restX < 0) {
                            stepX = AppData.ClampMin (-v, restX);
                        }
                        
                        if (restY > 0) {
                            stepY = AppData.ClampMax (v, restY);
                        }
                        
                        if (restY < 0) {
                            stepY = AppData.ClampMin (-v, restY);
                        }
                        
                        if (stepX != 0 && stepY != 0) {
                            int stepsX = JMath.Abs (restX / stepX);
                            int stepsY = JMath.Abs (restY / stepY);
                            if (stepsX > stepsY) {
                                stepY = stepY * stepsY / stepsX;
                            } else if (stepsX < stepsY) {
                                stepX = stepX * stepsX / stepsY;
                            }
                        }
                        
                        list1_ [0] += stepX;
                        list1_ [1] += stepY;
                        // On arrival the marker pauses 20 updates, or goes straight to the end
                        // when list2_[0] equals list2_[1].
                        if (stepX == 0 && stepY == 0) {
                            mode_ = 1;
                            frame_ = 0;
                            if (list2_ [0] == list2_ [1]) {
                                mode_ = 2;
                            }
                        }
                    }
                } else if (mode_ == 1) {
                    if (frame_ >= 20) {
                        mode_ = 2;
                        frame_ = 0;
                    }
                } else if (mode_ == 2) {
                    switch1_ = true;
                }
                // Enter before the end jumps the marker to its target; after it, enter runs the
                // tendency event the first time and closes.
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    if (switch1_) {
                        if (!apdat_.CheckAlreadyEvent (AppData.EVENT_CHANGE_TENDENCY)) {
                            apdat_.ExecEvent (AppData.EVENT_CHANGE_TENDENCY);
                        }
                        
                        return Pop ();
                    } else {
                        list1_ [0] = qlist1_ [1] [0] * 100;
                        list1_ [1] = qlist1_ [1] [1] * 100;
                        mode_ = 2;
                        switch1_ = true;
                    }
                }
            }
                
            else if (type_ == TYPE_CHALLENGE || type_ == TYPE_USE_TECHNOROGY) {
                // challangeResult_ holds {result: -1 pending, 0 failed, 1 succeeded; updates since
                // the result; units shown; change}. From mode 2 on, holding enter runs three
                // steps, but skipLock_ keeps one step until enter is released after each
                // confirming press.
                int sp = 1;
                if (mode_ >= 2) {
                    if (skipLock_ && !canvas_.CheckKeyState (Canvas.KEY_ENTER)) {
                        skipLock_ = false;
                    }
                    
                    if (!skipLock_ && canvas_.CheckKeyState (Canvas.KEY_ENTER)) {
                        sp = 3;
                    }
                }
                
                for (int s = 0; s < sp; s++) {
                    // Once a result exists, its age grows on every step.
                    if (challangeResult_ [0] != -1) {
                        challangeResult_ [1] += 1;
                    }
                    
                    if (mode_ == 0) {
                        int sel = 2;
                        if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                            select_ = (select_ - 1 + sel) % sel;
                        } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                            select_ = (select_ + 1 + sel) % sel;
                        }
                        
                        // mode 0: the first button needs value2_ in money and prefills value3_
                        // with the smaller of 5 and the saved points; the second shows a bubble
                        // over the character's human and closes.
                        if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            if (select_ == 0) {
                                if (!apdat_.CheckMoney (value2_)) {
                                    return Push (LT ("お金が足りません"));
                                }
                                value3_ = AppData.ClampMax (5, apdat_.save_.ints [AppData.SAVEI_POINT]);
                                mode_ = 1;
                            } else if (select_ == 1) {
                                game.Human human = apdat_.SearchHuman (chara_.id_);
                                human.SetFukidashi (7, 20);
                                return Pop ();
                            }
                        }
                    } else if (mode_ == 1) {
                        // mode 1 changes value3_ by 10 to the power inputFig_, within 0 and the
                        // saved points. Enter pays value2_ in money and value3_ in points and
                        // starts mode 2; back returns to mode 0.
                        int vl = 0;
                        if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                            vl = bririlin.unity.math.BririlinMath.Pow (10, inputFig_);
                        } else if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                            vl = -bririlin.unity.math.BririlinMath.Pow (10, inputFig_);
                        }
                        
                        if (vl != 0) {
                            value3_ = AppData.Clamp (value3_ + vl, 0, apdat_.save_.ints [AppData.SAVEI_POINT]);
                        }
                        
                        if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                            apdat_.SubMoney (value2_, AppData.REPORT_MAGAZINE);
                            apdat_.SubPoint (value3_);
                            mode_ = 2;
                            frame_ = 0;
                            skipLock_ = true;
                        } else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                            mode_ = 0;
                        }
                    } else if (mode_ == 2) {
                        frame_ += 1;
                        // The outcome is settled once, at step 80. param is the magazine parameter
                        // named by value1_, replaced by 3 on failure.
                        if (frame_ == 80) {
                            int param = value1_;
                            int change = 0;
                            if (type_ == TYPE_CHALLENGE) {
                                // A challenge succeeds when Util.Random(100) is below ratios[1]. A
                                // failure at a ratio of 80 or more sets SAVEI_CHALLENGE_HELP, and
                                // the next such failure becomes a success and clears it; any other
                                // outcome clears the flag.
                                int[] ratios = GetChallengeRatio (value3_);
                                if (Util.Random (100) < ratios [1]) {
                                    challangeResult_ [0] = 1;
                                } else {
                                    challangeResult_ [0] = 0;
                                }
                                
                                if (challangeResult_ [0] == 0 && ratios [1] >= 80) {
                                    if (apdat_.save_.ints [AppData.SAVEI_CHALLENGE_HELP] == 1) {
                                        challangeResult_ [0] = 1;
                                        apdat_.save_.ints [AppData.SAVEI_CHALLENGE_HELP] = 0;
                                    } else {
                                        apdat_.save_.ints [AppData.SAVEI_CHALLENGE_HELP] = 1;
                                    }
                                } else {
                                    apdat_.save_.ints [AppData.SAVEI_CHALLENGE_HELP] = 0;
                                }
                                
                                // change = min(power / 5, 20) + params_[param] / 10 + min(points /
                                // 2, 20) - 5 + Util.Random(11). Example: power 60, parameter 45
                                // and 10 points give 12 + 4 + 5 - 5 = 16 plus the random part.
                                // Below 12 it is redrawn as 11 + Util.Random(6), and a failure at
                                // 18 or more as 18 + Util.Random(5).
                                int power = GetChallengePower ();
                                change = AppData.ClampMax (power / 5, 20);
                                change += magazine_.params_ [param] / 10;
                                change += AppData.ClampMax (value3_ / 2, 20);
                                change += -5 + Util.Random (11);
                                if (change < 12) {
                                    change = 11 + Util.Random (6);
                                }
                                
                                if (challangeResult_ [0] == 0 && change >= 18) {
                                    change = 18 + Util.Random (5);
                                }
                            } else if (type_ == TYPE_USE_TECHNOROGY) {
                                int useNum = magazine_.useItemNum_ [item_.id_];
                                
                                // Item 4 picks 2, 1 + Util.Random(2) or Util.Random(2) characters
                                // for its first, second and later uses in this magazine. Employed
                                // characters are grouped: 3 for this form's character, 2 for those
                                // whose human is in state 1, 1 for the rest, 0 for those already
                                // reserved or exploring. Groups are drained at random from 3 down
                                // to 0, and the change is the number marked.
                                if (item_.itemId_ == 4) {
                                    if (useNum == 0) {
                                        change = 2;
                                    } else if (useNum == 1) {
                                        change = 1 + Util.Random (2);
                                    } else {
                                        change = Util.Random (2);
                                    }

                                    Vector[] allList = new Vector[4];
                                    for (int k = 0; k < allList.Length; k++) {
                                        allList [k] = new Vector ();
                                    }
                                    
                                    for (int i = 0; i < apdat_.characters_.Length; i++) {
                                        Character mch = apdat_.characters_ [i];
                                        if (mch.state_ != 2) {
                                            continue;
                                        }
                                        
                                        int type = 1;
                                        if (chara_ == mch) {
                                            type = 3;
                                        } else if (mch.reserveFire_) {
                                            type = 0;
                                        } else {
                                            var human = apdat_.SearchHuman (mch.id_);
                                            if (human != null && human.state_ == 1) {
                                                type = 2;
                                            }
                                            
                                            if (mch.CheckExplorer ()) {
                                                type = 0;
                                            }
                                        }
                                        
                                        allList [type].AddElement (new JInteger (mch.id_));
                                    }
                                    
                                    int value = change;
                                    Vector chosen = new Vector ();
                                    for (int i = allList.Length - 1; i >= 0; i--) {
                                        Vector group = allList [i];
                                        while (group.Size () > 0 && chosen.Size () < value) {
                                            int pick = Util.Random (group.Size ());
                                            chosen.AddElement (group.ElementAt (pick));
                                            group.RemoveElementAt (pick);
                                        }
                                    }
                                    
                                    for (int i = 0; i < chosen.Size (); i++) {
                                        int charaId = ((JInteger)chosen.ElementAt (i)).IntValue ();
                                        Character target = apdat_.characters_ [charaId];
                                        target.reserveFire_ = true;
                                        target.reserveFireWait_ = 10;
                                        // While the magazine is at feature process 1, a marked
                                        // character's low-priority action is cleared.
                                        if (apdat_.CheckMakingMagazine () && apdat_.magazine_.featureProcess_ == 1) {
                                            var human = apdat_.SearchHuman (target.id_);
                                            if (human != null && human.CheckLowPriorityAction ()) {
                                                human.ClearScript ();
                                            }
                                        }
                                    }

                                    change = chosen.Size ();
                                } else if (value1_ == 3) {
                                    // value1_ 3 reduces typos: params_[3] / 3 + Util.Random(5) on
                                    // first use, params_[3] / 6 + Util.Random(3) on the second, 2
                                    // + Util.Random(3) after. Jobs 3 and 7 scale it by 150% and
                                    // 180%, and the result is negated. Example: 12 typos, first
                                    // use, random 0, job 7: 4 * 180 / 100 = 7, so -7.
                                    if (useNum == 0) {
                                        change = magazine_.params_[3] / 3 + Util.Random(5);
                                    } else if (useNum == 1) {
                                        change = magazine_.params_[3] / 6 + Util.Random(3);
                                    } else {
                                        change = 2 + Util.Random(3);
                                    }
                                    
                                    int jobRatio = 100;
                                    if (value1_ == 3) {
                                        if (chara_.job_ == 3) {
                                            jobRatio = 150;
                                        }
                                        
                                        if (chara_.job_ == 7) {
                                            jobRatio = 180;
                                        }
                                    }
                                    
                                    change = -(change * jobRatio / 100);
                                } else {
                                    // Other parameters grow by 12 + Util.Random(4), 6 +
                                    // Util.Random(3), 3 + Util.Random(3) or Util.Random(3) for the
                                    // first, second, third and later uses, scaled by 150% or 180%
                                    // for the two jobs tied to each parameter. Item use always
                                    // counts as success and raises the use count.
                                    if (useNum == 0) {
                                        change = 12 + Util.Random (4);
                                    } else if (useNum == 1) {
                                        change = 6 + Util.Random (3);
                                    } else if (useNum == 2) {
                                        change = 3 + Util.Random (3);
                                    } else {
                                        change = Util.Random (3);
                                    }
                                    
                                    int jobRatio = 100;
                                    if (value1_ == 2) {
                                        if (chara_.job_ == 0) {
                                            jobRatio = 150;
                                        }
                                        
                                        if (chara_.job_ == 4) {
                                            jobRatio = 180;
                                        }
                                    }
                                    
                                    if (value1_ == 0) {
                                        if (chara_.job_ == 1) {
                                            jobRatio = 150;
                                        }
                                        
                                        if (chara_.job_ == 5) {
                                            jobRatio = 180;
                                        }
                                    }
                                    
                                    if (value1_ == 1) {
                                        if (chara_.job_ == 2) {
                                            jobRatio = 150;
                                        }
                                        
                                        if (chara_.job_ == 6) {
                                            jobRatio = 180;
                                        }
                                    }
                                    
                                    change = change * jobRatio / 100;
                                }

                                challangeResult_ [0] = 1;
                                magazine_.useItemNum_ [item_.id_]++;
                            }
                            
                            // A failed challenge moves the change to parameter 3; GetClampParam
                            // then limits it for that parameter.
                            if (challangeResult_ [0] == 0) {
                                param = 3;
                            }
                            if (param != -1) {
                                change = magazine_.GetClampParam (param, change);
                            }
                            
                            challangeResult_ [2] = 0;
                            challangeResult_ [3] = change;
                        }
                        if (frame_ == 90) {
                            switch1_ = true;
                        }
                        
                        // Enter after step 90 starts the counting mode and records the challenge:
                        // counters change and the last challengeLog_ entry gets the result. Item 4
                        // ends here with its event; a zero change ends with the no-change event; a
                        // typo item applies its negative change at once and reports the count
                        // removed.
                        if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) && switch1_) {
                            mode_ = 3;
                            frame_ = 0;
                            ary1_ = new Vector ();
                            switch1_ = false;
                            list1_ = new int[2];
                            skipLock_ = true;
                            if (type_ == TYPE_CHALLENGE) {
                                apdat_.save_.ints [AppData.SAVEI_CHALLENGE_COUNT]++;
                                if (challangeResult_ [0] == 1) {
                                    apdat_.save_.ints [AppData.SAVEI_CHALLENGE_FAILED_COUNT] = 0;
                                } else {
                                    apdat_.save_.ints [AppData.SAVEI_CHALLENGE_FAILED_COUNT]++;
                                }
                                
                                int[] last = (int[])magazine_.challengeLog_.LastElement ();
                                last [1] = challangeResult_ [0];
                            }
                            
                            if (type_ == TYPE_USE_TECHNOROGY && item_.itemId_ == 4) {
                                if (challangeResult_ [3] > 0) {
                                    apdat_.ExecEvent (AppData.EVENT_FIRE_TECHNOROGY_OK, JString.ValueOf (challangeResult_ [3]));
                                } else {
                                    apdat_.ExecEvent (AppData.EVENT_FIRE_TECHNOROGY_NG);
                                }
                                
                                return Pop (1);
                            }
                            
                            if (challangeResult_ [3] == 0) {
                                string p = game.Magazine.PARAMNAMES [value1_];
                                if (value1_ == 3) {
                                    p += LT ("数");
                                }
                                
                                apdat_.ExecEvent (AppData.EVENT_NOTCHANGE_MAGAPARAM, p);
                                return Pop (1);
                            }
                            
                            if (type_ == TYPE_USE_TECHNOROGY && value1_ == 3) {
                                magazine_.params_ [3] += challangeResult_ [3];
                                apdat_.ExecEvent (AppData.EVENT_AMEND_TYPO, JString.ValueOf (-challangeResult_ [3]));
                                return Pop (1);
                            }
                        }
                    } else if (mode_ == 3) {
                        // mode 3 counts the change out: every sixth step one unit starts at -55
                        // and rises by 3 per step, passing 0 after 19 steps; each arrival adds to
                        // list1_[0] and flashes list1_[1] through 1 to 4. switch1_ comes once all
                        // units have arrived and the flash has ended.
                        if (list1_ [1] != 0) {
                            list1_ [1] = (list1_ [1] + 1) % 5;
                        }
                        
                        for (int i = ary1_.Size () - 1; i >= 0; i--) {
                            int[] a = (int[])ary1_.ElementAt (i);
                            a [0] += 3;
                            if (0 <= a [0]) {
                                ary1_.RemoveElementAt (i);
                                list1_ [0]++;
                                list1_ [1] = 1;
                            }
                        }

                        frame_ = (frame_ + 1) % 6;
                        if (frame_ == 1 && challangeResult_ [2] < challangeResult_ [3]) {
                            challangeResult_ [2] += 1;
                            ary1_.AddElement (new int[] { -55 });
                        }
                        
                        if (challangeResult_ [2] >= challangeResult_ [3] && ary1_.Size () == 0 && list1_ [1] == 0) {
                            switch1_ = true;
                        }
                        
                        if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER) && switch1_) {
                            // Enter applies the change: a success to value1_'s parameter and a
                            // failure to parameter 3, each with one of five random events and a
                            // reaction on the character's human; an item adds to its parameter.
                            if (type_ == TYPE_CHALLENGE) {
                                apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = chara_.id_;
                                if (challangeResult_ [0] == 1) {
                                    magazine_.params_ [value1_] += challangeResult_ [3];
                                    apdat_.ExecEvent (AppData.EVENT_CHALLENGE_S1 + Util.Random (5));
                                } else {
                                    magazine_.params_ [3] += challangeResult_ [3];
                                    apdat_.ExecEvent (AppData.EVENT_CHALLENGE_F1 + Util.Random (5));
                                }
                                
                                game.Human human = apdat_.SearchHuman (chara_.id_);
                                if (challangeResult_ [0] == 1) {
                                    human.SetFukidashi (0, 20);
                                } else {
                                    human.AddCommandWait (10);
                                }
                            } else if (type_ == TYPE_USE_TECHNOROGY) {
                                magazine_.params_ [value1_] += challangeResult_ [3];
                            }
                            
                            return Pop (1);
                        }
                    }
                }
            }
            
            else if (type_ == TYPE_SHOP) {
                // Enter buys the item under the cursor. Items without CheckBuyInfinity leave the
                // list after one purchase, and the purchase script runs with exceptions ignored.
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                ItemData item = apdat_.itemData_ [list1_ [page_]];
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    int cost = item.GetPrice ();
                    if (!apdat_.CheckMoney (cost)) {
                        return Push (LT ("お金が足りません"));
                    }
                    
                    apdat_.SubMoney (cost, AppData.REPORT_ETC);
                    item.AddStock (1);
                    if (!item.CheckBuyInfinity ()) {
                        list1_ = Util.ArrayRemove (list1_, page_);
                        page_ = AppData.ClampMax (page_, list1_.Length - 1);
                    }
                    
                    apdat_.ExecEvent (AppData.EVENT_MERCHANT_PURCHASE, item.name_);
                    try {
                        apdat_.ExecuteScript (item.purchaseScript_, true, null, null, 0);
                    } catch (System.Exception) {
                    }
                    
                    // value1_ counts purchases: after the third, or when nothing is left, the
                    // time-limit event runs and the shop closes.
                    value1_ += 1;
                    if (value1_ < 3 && list1_.Length > 0) {
                        apdat_.ExecEvent (AppData.EVENT_MERCHANT_CONTINUE);
                    } else {
                        apdat_.ExecEvent (AppData.EVENT_MERCHANT_TIMELIMIT);
                        return Pop ();
                    }
                } else {
                    // Back runs the exit event; the bank soft label opens the bank.
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        apdat_.ExecEvent (AppData.EVENT_MERCHANT_EXIT);
                        return Pop ();
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_BANK)) {
                        return Push (new SubForm (TYPE_BANK));
                    }
                }
            }
            
            else if (type_ == TYPE_USE_ITEM_SELECT) {
                // The character selection form returns a result other than -1 when the item was
                // used, which closes this form with 1. Otherwise an item whose stock is 0 leaves
                // the list, and an empty list closes the form.
                if (dialog_ != null) {
                    if (dialog_.result_ != -1) {
                        return Pop (1);
                    } else {
                        ItemData selected = apdat_.itemData_ [list1_ [page_]];
                        if (selected.GetStock () <= 0) {
                            list1_ = Util.ArrayRemove (list1_, page_);
                            page_ = AppData.ClampMax (page_, list1_.Length - 1);
                            if (list1_.Length == 0) {
                                return Pop (1);
                            }
                        }
                    }
                    
                    dialog_ = null;
                }
                
                if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                } else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
                    page_ = (page_ + 1 + list1_.Length) % list1_.Length;
                }
                
                ItemData item = apdat_.itemData_ [list1_ [page_]];
                if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
                    // Flag 32 items need a magazine in production. Flag 16 items target a
                    // character: they need reporters, and with flag 256 at least one employed
                    // character who is not exploring.
                    if (item.Check (32) && !apdat_.CheckMakingMagazine ()) {
                        apdat_.ExecEvent (AppData.EVENT_NGITEM_NOMAKE);
                        return true;
                    }
                    
                    if (item.Check (16)) {
                        if (apdat_.GetReporterNum () == 0) {
                            apdat_.ExecEvent (AppData.EVENT_NGITEM_EMPTY);
                            return true;
                        }

                        if (item.Check (256)) {
                            int available = 0;
                            for (int i = 0; i < apdat_.characters_.Length; i++) {
                                Character mch = apdat_.characters_ [i];

                                if (mch.state_ == 2 && !mch.CheckExplorer ()) {
                                    available++;
                                }
                            }

                            if (available == 0) {
                                apdat_.ExecEvent (AppData.EVENT_NGITEM_EXPLORE);
                                return true;
                            }
                        }

                        dialog_ = new SubForm (TYPE_ITEM_CHARA_SELECT);
                        dialog_.item_ = item;
                        return Push (dialog_);
                    } else if (item.itemId_ == 9) {
                        apdat_.PlaySe (AppData.RESSOUND_HORAGAI);
                        apdat_.save_.ints [AppData.SAVEI_HORAGAI] = 60;
                        return Pop (1);
                    } else if (item.itemId_ == 11) {
                        //交流都市が存在してない場合でも正常に動くように
                        CityData city = apdat_.town_.GetExchangeCity ();
                        // Item 11 acts only while an exchange city exists: a random character with
                        // Check(16) speaks, stock drops by one and the city's friendship bonus
                        // rises by 70.
                        if (city != null) {
                            Vector candidates = new Vector ();
                            for (int l = 0; l < apdat_.characters_.Length; l++) {
                                if (apdat_.characters_ [l].Check (16)) {
                                    candidates.AddElement (new JInteger (l));
                                }
                            }
                            
                            int pick = Util.Random (candidates.Size ());
                            apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = ((JInteger)candidates.ElementAt (pick)).IntValue ();
                            apdat_.ExecEvent (AppData.EVENT_USE_KAIROLAND, city.name_);
                            item.AddStock (-1);
                            city.friendshipBonus_ += 70;
                            return Pop (1);
                        }
                    } else {
                        // Other items run their exec script; item 5 also refills each employed
                        // character's energy to status 0, sets energyDecimal_ to 99 and
                        // pointBonusTime_ to 600, and uses up one.
                        apdat_.ExecuteScript (item.execsScript_, true, null, null, 0);
                        if (item.itemId_ == 5) {
                            for (int l = 0; l < apdat_.characters_.Length; l++) {
                                Character reporter = apdat_.characters_ [l];
                                if (reporter.state_ == 2) {
                                    reporter.energy_ = reporter.GetStatus (0);
                                    reporter.energyDecimal_ = 99;
                                    reporter.pointBonusTime_ = 600;
                                }
                            }
                            
                            item.AddStock (-1);
                            apdat_.ExecEvent (AppData.EVENT_DRINK);
                            return Pop (1);
                        }
                    }
                } else {
                    if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
                        return Pop ();
                    } else if (apdat_.IsPushSoftLabel (AppData.SOFT_AITE)) {
                        // The partner soft label shows the exchange city's info page when there is
                        // one.
                        CityData city = apdat_.town_.GetExchangeCity ();
                        if (city != null) {
                            SubForm sfsub = new SubForm (TYPE_CITY_INFO);
                            sfsub.list1_ = new int[] { city.id_ };
                            return Push (sfsub);
                        }
                    }
                }
            }
            else {
                // Types not handled in this method are updated by _update2, whose result is
                // returned without the soft-label refresh below.
                return _update2 ();
            }
            
            //*** ソフトラベルの表示************************** 
            SetSoftlabel ();
            
            // Reached only by handlers that did not return; the soft labels were refreshed just
            // before this.
            return true;
        }
	}
}

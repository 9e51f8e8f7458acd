/*
 * Runs one frame of input for the selection and info windows that _update2 covers, with one branch
 * per type_. Most branches share a pattern: first read a child dialog_ left by an earlier push,
 * where result_ 0 is the first button, and clear it; then move the cursor or page with the keys;
 * then on Enter push a confirmation or message, or on back call Pop. A branch returns as soon as
 * it pushes or pops. Otherwise SetSoftlabel refreshes the keys and the method returns true.
 * UseItem spends one item and its knowledge points once a use has gone through.
 */
using bririlin.unity.ui;
using main;
using data;

namespace form
{
	//*********************************************************
	//サブフォーム：Update が受け持たないウィンドウの操作
	//*********************************************************
	public partial class SubForm : MyFormBase
	{
		private bool _update2()
		{
			//*** 募集方法の選択 *******************************************
			if (type_ == TYPE_RECRUIT_SELECT) {
				if (dialog_ != null) {
					// Only result 0 (はい) starts recruiting; any other result just clears dialog_
					// below so it is handled once.
					if (dialog_.result_ == 0) {
						// 募集を始める。期間が来ると GameForm が応募者を連れてくる
						RecruitData recruit = apdat_.recruitData_ [list1_ [select_]];
						// The id marks a recruitment in progress, with elapsed time reset to 0 and
						// the length taken from the recruit data. A value of -1 in the id slot
						// means none is running, which the Enter check below relies on.
						apdat_.save_.ints [AppData.SAVEI_RECRUIT_ID] = recruit.id_;
						apdat_.save_.ints [AppData.SAVEI_RECRUIT_TIME] = 0;
						apdat_.save_.ints [AppData.SAVEI_RECRUIT_TIMEMAX] = recruit.GetTimeMax ();
						// The cost is paid when recruiting starts, not when applicants arrive.
						apdat_.SubMoney (recruit.cost_, AppData.REPORT_STAFF);
						apdat_.ExecEvent (AppData.EVENT_RECRUIT_NOW, recruit.name_);
						return Pop (1);
					}
					
					dialog_ = null;
				}
				
				ScrollControl (list1_.Length, 6);
				if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					if (select_ < list1_.Length) {
						RecruitData recruit = apdat_.recruitData_ [list1_ [select_]];
						// A recruitment already running blocks a new one and only fires the notice
						// event.
						if (apdat_.save_.ints [AppData.SAVEI_RECRUIT_ID] != -1) {
							apdat_.ExecEvent (AppData.EVENT_RECRUIT_NOW);
							return true;
						}
						
						if (!apdat_.CheckMoney (recruit.cost_)) {
							return Push (LT ("お金が足りません"));
						}
						
						return Push (LT ("<co=60,100,200><0></co>で\n記者を募集します", recruit.name_), LT ("はい\tいいえ"));
					}
				} else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** アイテムを使う人の選択 ***********************************
			else if (type_ == TYPE_ITEM_CHARA_SELECT) {
				// With nobody in the list, a message is pushed and this window closes at once.
				if (list1_.Length == 0) {
					Push (LT ("使える記者がいません"));
					return Pop ();
				}
				
				if (dialog_ != null) {
					if (dialog_.type_ == TYPE_JOB_SELECT || dialog_.type_ == TYPE_USE_TECHNOROGY) {
						// Any result other than -1 counts as success. The job window pops the job
						// id, which can be 0, so testing for 0 would miss a real choice.
						if (dialog_.result_ != -1) {
							// 転職した、テクニックを使った
							UseItem ();
							return Pop (1);
						}
					}
					
					dialog_ = null;
				}
				
				if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
					// Left and right wrap across the reporters. Example: with 3, left from 0 gives
					// 2.
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				} else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				page_ = AppData.Clamp (page_, 0, list1_.Length - 1);
				
				if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					Character chara = apdat_.characters_ [list1_ [page_]];
					// Knowledge points are checked before any kind of item is used.
					if (apdat_.save_.ints [AppData.SAVEI_POINT] < item_.points_) {
						return Push (LT ("知識ﾃﾞｰﾀが不足しています"));
					}
					if (item_.itemId_ == 6) {
						// 転職
						bool other = false;
						for (int i = 0; i < apdat_.jobData_.Length; i++) {
							// A job change needs at least one job that has been found and is not
							// the current one.
							if (chara.jobFind_ [i] && apdat_.jobData_ [i].id_ != chara.job_) {
								other = true;
							}
						}
						
						if (!other) {
							return Push (LT ("<0>さんが\n転職できる職業はありません", chara.name_));
						}
						
						// The child gets the character and item; its result comes back through the
						// dialog_ check above.
						dialog_ = new SubForm (TYPE_JOB_SELECT);
						dialog_.chara_ = chara;
						dialog_.item_ = item_;
						return Push (dialog_);
					} else if (item_.Check (8)) {
						// テクニックは制作中の雑誌に使う
						dialog_ = new SubForm (TYPE_USE_TECHNOROGY);
						dialog_.chara_ = chara;
						dialog_.item_ = item_;
						dialog_.magazine_ = apdat_.magazine_;
						return Push (dialog_);
					} else {
						// For item 10, Enter does nothing when status 0 is already 30 or more: no
						// message is shown and the item is not spent.
						if (item_.itemId_ == 10 && chara.GetStatus (0) >= 30) {
							return true;
						}
						
						// The talk character and script argument are set before the script runs,
						// and the script gets "name\titem" for <0> and <1>.
						apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = chara.id_;
						apdat_.scriptArgCharacter_ = chara.id_;
						apdat_.ExecuteScript (item_.execsScript_, true, chara.name_ + "\t" + item_.name_, null, 0);
						UseItem ();
						return Pop (1);
					}
				} else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** 転職先の選択 *********************************************
			else if (type_ == TYPE_JOB_SELECT) {
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						JobData job = apdat_.jobData_ [list1_ [select_]];
						chara_.job_ = job.id_;
						// The first time a job is taken it starts at level 1; a job already
						// levelled keeps its level.
						if (chara_.jobLevels_ [job.id_] == 0) {
							chara_.jobLevels_ [job.id_] = 1;
						}
						chara_.jobNew_ [job.id_] = false;
						// Energy is capped at the new status 0. For example, energy 50 with status
						// 40 becomes 40.
						chara_.energy_ = AppData.ClampMax (chara_.energy_, chara_.GetStatus (0));
						apdat_.save_.ints [AppData.SAVEI_TALK_CHARA] = chara_.id_;
						apdat_.PlaySe (AppData.RESSOUND_SE01);
						// Pops the job id so the opener can see a job was chosen.
						return Pop (job.id_);
					}
					
					dialog_ = null;
				}
				
				ScrollControl (list1_.Length, 6);
				if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					// Entries of -1 in list1_ cannot be chosen.
					if (list1_ [select_] != -1) {
						JobData job = apdat_.jobData_ [list1_ [select_]];
						return Push (LT ("<co=60,100,200><0></co>に\n転職します", job.name_), LT ("はい\tいいえ"));
					}
				} else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** 広告の選択 ***********************************************
			else if (type_ == TYPE_ADVERTISE_SELECT) {
				SpotData spot = apdat_.spotData_ [list1_ [page_]];
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						// Confirming on the spot already under contract means cancel. -99 stays
						// apart from spot ids and from -1 (cancel).
						if (spot_ == spot) {
							// 契約解除
							return Pop (-99);
						}
						
						return Pop (spot.id_);
					}
					
					dialog_ = null;
				}
				
				if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				} else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				// Read again after the page change so Enter below acts on the spot now shown.
				spot = apdat_.spotData_ [list1_ [page_]];
				
				if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					if (spot_ == spot) {
						return Push (LT ("<co=60,100,200><0></co>との\n契約を解除します", spot.name_), LT ("はい\tいいえ"), 1);
					}
					
					if (!apdat_.CheckMoney (spot.contract_)) {
						return Push (LT ("お金が足りません"));
					}
					
					return Push (LT ("<co=60,100,200><0></co>と\n広告の契約を結びます", spot.name_), LT ("はい\tいいえ"));
				} else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** 次のコースへ / 踏破完了 ***********************************
			else if (type_ == TYPE_NEXT_STAGE || type_ == TYPE_EXPLORE_BONUS) {
				if (!switch1_) {
					// switch1_ makes the rewards apply once, on the first frame, even though the
					// window stays open.
					switch1_ = true;
					if (type_ == TYPE_NEXT_STAGE) {
						// 新しいコースに行けるようになる
						if (area_.arrivalStage_ < value1_) {
							area_.arrivalStage_ = value1_;
						}
						if (area_.exploreNew_ != null && value1_ < area_.exploreNew_.Length) {
							area_.exploreNew_ [value1_] = true;
						}
					} else {
						// 参加者の能力アップ
						for (int i = 0; i < list1_.Length; i++) {
							// Empty participant slots are -1 and skipped.
							if (list1_ [i] == -1) {
								continue;
							}
							Character chara = apdat_.characters_ [list1_ [i]];
							for (int j = 0; j < qlist1_ [i].Length; j++) {
								// qlist1_[i] holds the gains for participant i, one per status,
								// clamped to 0..999. For example, 995 + 10 gives 999.
								chara.status_ [j] = AppData.Clamp (chara.status_ [j] + qlist1_ [i] [j], 0, 999);
							}
							chara.exploreBonusCount_++;
						}
					}
				}
				
				// frame_ is advanced here by hand for this window's animation.
				frame_++;
				if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					return Pop ();
				}
			}
			
			//*** 受賞トロフィー *******************************************
			else if (type_ == TYPE_AWARD_INFO) {
				if (list1_.Length == 0) {
					Push (LT ("受賞トロフィーはありません"));
					return Pop ();
				}
				
				if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				} else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT) || canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				
				if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** バックナンバー *******************************************
			else if (type_ == TYPE_BACKNUMBER) {
				if (dialog_ != null) {
					// 見ていた号のページへ
					int index = dialog_.page_;
					page_ = index / 6;
					select_ = index % 6;
					dialog_ = null;
				}
				
				// The previous page is remembered so that a page change can reset the row below.
				int beforePage = page_;
				if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
					page_ = (page_ - 1 + qlist1_.Length) % qlist1_.Length;
				} else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
					page_ = (page_ + 1 + qlist1_.Length) % qlist1_.Length;
				}
				
				int[] back = qlist1_ [page_];
				int num = 0;
				// Counts entries that are not -1; the cursor wraps only over that many rows.
				for (int i = 0; i < back.Length; i++) {
					if (back [i] != -1) {
						num++;
					}
				}
				if (beforePage != page_) {
					select_ = 0;
				}
				
				if (canvas_.CheckKeyRepeat (Canvas.KEY_UP)) {
					select_ = (select_ - 1 + num) % num;
				} else if (canvas_.CheckKeyRepeat (Canvas.KEY_DOWN)) {
					select_ = (select_ + 1) % num;
				}
				select_ = AppData.Clamp (select_, 0, num - 1);
				
				if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					if (back [select_] != -1) {
						dialog_ = new SubForm (TYPE_BACKNUMBER_INFO);
						dialog_.list1_ = list1_;
						// The info window gets the whole list1_ and this flat index, and its left
						// and right keys step through list1_ from there.
						dialog_.page_ = page_ * 6 + select_;
						return Push (dialog_);
					}
				} else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** バックナンバーの雑誌情報 *********************************
			else if (type_ == TYPE_BACKNUMBER_INFO) {
				if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
					page_ = (page_ - 1 + list1_.Length) % list1_.Length;
				} else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT)) {
					page_ = (page_ + 1 + list1_.Length) % list1_.Length;
				}
				
				// In the info window, Enter closes as well as back.
				if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU, Canvas.KEY_ENTER)) {
					return Pop ();
				}
			}
			
			//*** 出版情報 *************************************************
			else if (type_ == TYPE_OFFICE_INFO) {
				int pages = 3;
				int beforePage = page_;
				if (canvas_.CheckKeyRepeat (Canvas.KEY_LEFT)) {
					page_ = (page_ - 1 + pages) % pages;
				} else if (canvas_.CheckKeyRepeat (Canvas.KEY_RIGHT) || canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					page_ = (page_ + 1) % pages;
				}
				
				// Changing page resets the cursor and scroll so the new page starts at the top.
				if (beforePage != page_) {
					select_ = 0;
					scrollValue_ = 0;
				}
				
				// 収支のページは月間と年間を上下で切り替える
				if (page_ == 2) {
					// With 2 items and 1 visible, select_ acts as a 0/1 switch between the two
					// views.
					ScrollControl (2, 1);
				}
				
				if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** 研究室 ***************************************************
			else if (type_ == TYPE_RESEARCH) {
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						ItemData item = apdat_.itemData_ [list1_ [select_]];
						int cost = item.GetLabCost ();
						// Cost type 0 is paid in money and anything else in knowledge points;
						// either is charged only after the confirmation.
						if (item.GetLabCostType () == 0) {
							apdat_.SubMoney (cost, AppData.REPORT_RESEARCH);
						} else {
							apdat_.SubPoint (cost);
						}
						
						// State 2 is what the Enter check below reports as being researched.
						item.ChangeState (2);
						apdat_.PlaySe (AppData.RESSOUND_SE01);
					}
					
					dialog_ = null;
				}
				
				ScrollControl (list1_.Length, 5);
				if (canvas_.CheckKeyPulse (Canvas.KEY_ENTER)) {
					if (select_ < list1_.Length) {
						ItemData item = apdat_.itemData_ [list1_ [select_]];
						if (item.state_ == 2) {
							return Push (LT ("<co=60,100,200><0></co>は\n研究中です", item.name_));
						}
						
						int[] researches = apdat_.GetResearchInfo ();
						// researches[1] is compared against GetResearchMax; Enter is refused when
						// no slot is left.
						if (apdat_.GetResearchMax () - researches [1] <= 0) {
							return Push (LT ("これ以上は同時に\n研究出来ません"));
						}
						
						int cost = item.GetLabCost ();
						if (item.GetLabCostType () == 0) {
							if (!apdat_.CheckMoney (cost)) {
								return Push (LT ("お金が足りません"));
							}
						} else {
							if (apdat_.save_.ints [AppData.SAVEI_POINT] < cost) {
								return Push (LT ("<0>が不足しています", "知識ﾃﾞｰﾀ"));
							}
						}
						
						return Push (LT ("<co=60,100,200><0></co>の\n研究を開始します", item.name_), LT ("はい\tいいえ"));
					}
				} else if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU)) {
					return Pop ();
				}
			}
			
			//*** 雇用画面のメニュー ***************************************
			else if (type_ == TYPE_EMPLOY_MENU) {
				int[] result = FrameMenu ();
				if (result != null) {
					int r = result [0];
					// Both reporter choices need at least one reporter; otherwise a message is
					// shown instead.
					if ((r == 34 || r == 35) && apdat_.GetReporterNum () == 0) {
						Push (LT ("記者を雇っていません"));
					} else if (r == 34) {
						// 自社の記者を見る
						SubForm subForm = new SubForm (20);
						subForm.arg1_ = 1;
						Push (subForm);
					} else if (r == 35) {
						// 枠を空けるために解雇する
						SubForm subForm = new SubForm (22);
						subForm.arg1_ = 1;
						Push (subForm);
					}
					
					// The menu closes after any choice, and the child window or message is pushed
					// before this Pop.
					return Pop ();
				}
			}
			
			//*** どこからも開かれない種類 *********************************
			else {
				// Types with no branch above close on back or Enter.
				if (apdat_.IsPushSoftLabel (AppData.SOFT_MODORU, Canvas.KEY_ENTER)) {
					return Pop ();
				}
			}
			
			// Reached only on frames where no branch returned, so the labels follow changes in
			// mode_ or saveState_.
			SetSoftlabel ();
			return true;
		}
		
		// アイテムを 1 つ使う
		private void UseItem ()
		{
			// Items with infinite use keep their stock, but their knowledge points are still
			// subtracted.
			if (!item_.CheckUseInfinity ()) {
				item_.AddStock (-1);
			}
			apdat_.SubPoint (item_.points_);
		}
	}
}

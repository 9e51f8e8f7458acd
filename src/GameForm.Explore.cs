/*
 * Advances the exploration mini-game by one frame. UpdateExplore first ticks every object in
 * apdat_.exploreObjects_ (events and walls, characters, effects, gift boxes, banks), each an int
 * array indexed by AppData.EOBJP_* and ExploreObjectIndex, and then runs the branch for the
 * current apdat_.exploreMode_. The modes hand off to each other: START gathers the members at the
 * entrance building, OPEN plays the intro, MOVE scrolls apdat_.explorePos_ and stops at events,
 * gift boxes and banks, EVENT_START and EVENT_BREAK resolve an event or a wall, and CLOSE or OUT
 * push the result SubForm. Object ticking always comes before the mode logic, so a per-object
 * counter changed here is seen by the mode branch in the same call. The branches share state
 * through apdat_.exploreFrame_, exploreEvent_, exploreEventObject_, exploreEventChara_,
 * exploreEventResult_ (read here as -1, 0, 1 or -99) and the field exploreWallDamage_.
 */
using System;
using java.util;
using main;

namespace form
{
	public partial class GameForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// Runs once per frame. The NON check is the only early exit, so every other mode ticks
		/// objects and then its own branch.
		/// </summary>
		private void UpdateExplore()
		{
			// ゲームをしていない状態なので動かさない
			if (apdat_.exploreMode_ == (int)ExploreMode.NON)
			{
				return;
			}

			// 探検モードのフレーム数はここでカウントするフレーム数に連動しているため、
			// フレーム経過時間が変更されると対象オフセットの値も調整が必要となる。
			int befFrame = apdat_.exploreFrame_;
			apdat_.exploreFrame_++;
			if (apdat_.exploreMode_ == (int)ExploreMode.OPEN)
			{
				// When save_.ints[AppData.SAVEI_EXPLORE_COUNT] is 4 or more the opening runs three times as fast, so later
				// checks in OPEN use >= or a crossing test rather than equality.
				if (apdat_.save_.ints[AppData.SAVEI_EXPLORE_COUNT] >= 4)
				{
					// With the extra 2 the counter gains 3 per call, so OPEN's frame-100 exit
					// comes after about 34 calls instead of 100.
					apdat_.exploreFrame_ += 2;
				}
			}

			// オブジェクトを動かす
			for (int i = apdat_.exploreObjects_.Size() - 1; i >= 0; i--)
			{
				int[] obj = (int[])apdat_.exploreObjects_.ElementAt(i);
				// オブジェクトの蓄積時間をカウント
				if (obj[AppData.EOBJP_TYPE] != (int)ExploreObject.WALL)
				{
					// Walls keep a frozen frame counter; every other type counts up by one per
					// call, and the per-type thresholds below read that count.
					obj[AppData.EOBJP_FRAME]++;
				}

				if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.EVENT)
				{
					// Event objects find their data by using EOBJP_ID as an index into
					// apdat_.exploreEventData_.
					data.ExploreEventData evd = apdat_.exploreEventData_[obj[AppData.EOBJP_ID]];
					if (evd.type_ == (int)ExploreEventType.WALL)
					{
						// In state 1 the wall shows a hit, and it returns to state 0 after
						// 10 frames. In state 2 it is broken and is removed once
						// 40 frames have passed.
						if (obj[AppData.EOBJP_STATE] == AppData.EWALLSTATE_DAMAGE)
						{
							if (obj[AppData.EOBJP_FRAME] >= 10)
							{
								obj[AppData.EOBJP_STATE] = 0;
								obj[AppData.EOBJP_FRAME] = 0;
							}
						}
						else if (obj[AppData.EOBJP_STATE] == AppData.EWALLSTATE_DESTROY)
						{
							if (obj[AppData.EOBJP_FRAME] >= 40)
							{
								apdat_.exploreObjects_.RemoveElementAt(i);
							}
						}
					}

					// An event with a character (chara_ not -1) in state 1 moves up 1 in EOBJP_Y
					// per call until Y reaches -15, then returns to state 0; from Y 0 that takes
					// 15 calls. State 1 is set on frame 5 of a successful EVENT_START result.
					if (evd.chara_ != -1)
					{
						if (obj[AppData.EOBJP_STATE] == 1)
						{
							if ((obj[AppData.EOBJP_Y] -= 1) <= -15)
							{
								obj[AppData.EOBJP_STATE] = 0;
								obj[AppData.EOBJP_FRAME] = 0;
							}
						}
					}
				}
				else if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.CHARA)
				{
					// The bubble timer counts down to 0 and stops there; it is set to 20 below and
					// to 10 when a wall attacker is chosen.
					if (obj[AppData.EOBJP_FUKI_TIME] > 0)
					{
						obj[AppData.EOBJP_FUKI_TIME]--;
					}

					// A character enters EVENT_START after breaking a wall in EVENT_BREAK. Points
					// and the bubble come on frame 10, and frame 46 hands control back to MOVE.
					if (obj[AppData.EOBJP_STATE] == (int)ExploreCharaState.EVENT_START)
					{
						// The equality fires exactly once, on the frame the counter reaches
						// 10. Example: difficulty 10 and difficultyRatio_ 150 give ap =
						// 1200, diffiz = 200, and 1200*200/100/100 = 24 points.
						if (obj[AppData.EOBJP_FRAME] == 10)
						{
							data.AreaData area = apdat_.areaData_[apdat_.exploreArea_];
							int diffi = area.GetDifficulty(apdat_.exploreStage_);
							int ap = 500 + (diffi * 70);
							// diffiz doubles how far difficultyRatio_ is from 100, so 100 stays
							// 100 and 80 gives 60. Both divisions truncate: difficulty 0 with
							// ratio 100 gives 500*100/100/100 = 5 points.
							int diffiz = 100 + (apdat_.exploreEvent_.difficultyRatio_ - 100) * 2;
							ap = ap * diffiz / 100 / 100;
							apdat_.AddPoint(ap);
							StartPointEffect();
						}

						if (obj[AppData.EOBJP_FRAME] == 10)
						{
							// Bubble 0 is shown for 20 calls; the countdown above clears it.
							obj[AppData.EOBJP_FUKI_ID] = 0;
							obj[AppData.EOBJP_FUKI_TIME] = 20;
						}

						if (obj[AppData.EOBJP_FRAME] >= 46)
						{
							SetExploreCharaState(ExploreCharaState.IDLE);
							SetExploreMode(ExploreMode.MOVE);
						}
					}
					else if (obj[AppData.EOBJP_STATE] == (int)ExploreCharaState.EVENT_END)
					{
						// EVENT_END is set when a wall hit does not break the wall. After 20
						// frames the attacker leaves: its member row gets 0 in column 1, its
						// object is removed and the run either continues or ends.
						if (obj[AppData.EOBJP_FRAME] >= 20)
						{
							for (int m = 0; m < apdat_.exploreMembers_.Length; m++)
							{
								if (apdat_.exploreMembers_[m][0] == obj[AppData.EOBJP_ID])
								{
									apdat_.exploreMembers_[m][1] = 0;
								}
							}

							apdat_.exploreObjects_.RemoveElementAt(i);
							// Resetting to -10 restarts EVENT_BREAK's timing: the counter climbs
							// -9, -8, ... and equals 5 again on the 15th call, when the next
							// attacker is picked.
							apdat_.exploreFrame_ = -10;

							// Counted after the removal, so 0 means the last character has just
							// left and the run ends through OUT with finish info {1, event id, 0}.
							int restCharaNum = 0;
							for (int ac = 0; ac < apdat_.exploreObjects_.Size(); ac++)
							{
								int[] objs = (int[])apdat_.exploreObjects_.ElementAt(ac);
								if (objs[AppData.EOBJP_TYPE] == (int)ExploreObject.CHARA)
								{
									restCharaNum++;
								}
							}

							if (restCharaNum <= 0)
							{
								apdat_.exploreFinishInfo_ = new int[] { 1, apdat_.exploreEvent_.id_, 0 };
								SetExploreMode(ExploreMode.OUT);
								
							}
						}
					}
				}
				else if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.EFFECT)
				{
					// An effect lives until its frame reaches the max frame of sprite
					// resExplore_.seb[EOBJP_ID].
					if (obj[AppData.EOBJP_FRAME] >= apdat_.resExplore_.seb[obj[AppData.EOBJP_ID]].GetMaxFrame())
					{
						apdat_.exploreObjects_.RemoveElementAt(i);
					}
				}
				else if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.MONEY
					|| obj[AppData.EOBJP_TYPE] == (int)ExploreObject.POINT
					|| obj[AppData.EOBJP_TYPE] == (int)ExploreObject.THEME)
				{
					// Boxes enter OPENING with frame 0 when MOVE reaches them, and the equality
					// with 5 pays the reward exactly once.
					if (obj[AppData.EOBJP_STATE] == (int)ExploreGiftBoxState.OPENING)
					{
						if (obj[AppData.EOBJP_FRAME] == 5)
						{
							if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.MONEY)
							{
								apdat_.AddMoney(obj[AppData.EOBJP_VALUE], 2);
							}
							else if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.POINT)
							{
								apdat_.AddPoint(obj[AppData.EOBJP_VALUE]);
								StartPointEffect(10);
							}
							else if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.THEME)
							{
								data.ThemeData td = apdat_.themeData_[obj[AppData.EOBJP_ID]];
								int nextExp = td.GetNextExp();
								if (nextExp != -1)
								{
									// Theme experience is capped at what the next level needs;
									// nextExp -1 skips it. Example: exp_ 80, nextExp 100, box
									// value 50 gives up 20, exp_ 100 and LevelUp; a value of 10
									// gives exp_ 90 and a popup instead.
									int up = AppData.ClampMax(obj[AppData.EOBJP_VALUE], nextExp - td.exp_);
									if (up > 0)
									{
										td.exp_ += up;
										if (td.exp_ >= nextExp)
										{
											td.LevelUp();
										}
										else
										{
											apdat_.AddPopupMessage(0, MyFormBase.LT("ﾃｰﾏ『<co=60,100,200><0></co>』の知識が上昇", td.name_.Trim()));
										}
									}
								}
							}
						}
					}
				}
				else if (obj[AppData.EOBJP_TYPE] == (int)ExploreObject.BANK)
				{
					// State 1 is set when MOVE reaches the bank. Nothing happens in the BANK_BREAK
					// branch, so this frame counter alone runs the bank sequence.
					if (obj[AppData.EOBJP_STATE] == 1)
					{
						// The bank event is chosen on frame 20. Event 328 runs when the
						// last bank entry has debt, otherwise 329.
						if (obj[AppData.EOBJP_FRAME] == 20)
						{
							// Only the last entry of apdat_.bankData_ is checked for debt.
							data.BankData bd = apdat_.bankData_[apdat_.bankData_.Length - 1];
							if (bd.CheckDebt())
							{
								apdat_.ExecEvent(328);
							}
							else
							{
								apdat_.ExecEvent(329);
							}
						}

						if (obj[AppData.EOBJP_FRAME] == 40)
						{
							SetExploreCharaState(ExploreCharaState.IDLE);
							SetExploreMode(ExploreMode.MOVE);
						}
					}
				}
			}

			// START waits until every member exists and is in STATE_AWAY. Members not yet there are
			// sent once to the entrance and put into STATE_AWAY, unless their SCRIPT_STATE already
			// targets STATE_AWAY.
			if (apdat_.exploreMode_ == (int)ExploreMode.START)
			{
				// allArrived turns false for a member that is missing or not yet in STATE_AWAY.
				bool allArrived = true;
				for (int n = 0; n < apdat_.exploreMembers_.Length; n++)
				{
					int humanId = apdat_.exploreMembers_[n][0];
					game.Human human = apdat_.SearchHuman(humanId);
					if (human == null || human.state_ != game.Human.STATE_AWAY)
					{
						allArrived = false;
					}

					if (human != null && human.state_ != game.Human.STATE_AWAY)
					{
						int[] currentScript = human.GetScript(game.Human.SCRIPT_STATE);
						if (currentScript == null || currentScript[1] != game.Human.STATE_AWAY)
						{
							// The entrance is the first BUILDING model in the map's model table.
							// The member walks there at twice its move speed and then switches to
							// STATE_AWAY.
							game.Building entrance = (game.Building)apdat_.map_.modelTable_[(int)map.MapData.Type.BUILDING].ElementAt(0);
							human.ClearScript();
							human.ChangeState(game.Human.STATE_FREE);
							human.AddCommandMoveRoute(entrance.mapchip_.GetCenter(), (int)(human.GetMoveSpeed() * 2f), 0);
							human.AddCommandState(game.Human.STATE_AWAY);

							// Bubble type 14 has a 1-in-2 chance of showing, and only while
							// fukidashiHideFrame_[14] is above 200.
							int sleepFukidashiType = 14;
							if (main.Util.Random(2) == 0 && apdat_.fukidashiHideFrame_[sleepFukidashiType] > 200)
							{
								human.SetFukidashi(sleepFukidashiType, 20, 3);
							}
						}
					}
				}

				if (allArrived)
				{
					// With a positive start, explorePos_ starts 4 before exploreBegin_. MOVE
					// triggers need explorePos_ < MOVING_X, so an object placed exactly at
					// exploreBegin_ can still be reached on the first step.
					apdat_.explorePos_ = apdat_.exploreBegin_;
					if (apdat_.exploreBegin_ > 0)
					{
						apdat_.explorePos_ -= 4;
					}

					data.AreaData ad = apdat_.areaData_[apdat_.exploreArea_];
					// The stage's exploreCount_ rises once per run, when the party has gathered.
					ad.exploreCount_[apdat_.exploreStage_]++;
					SetExploreMode(ExploreMode.OPEN);
					SetExploreCharaState(ExploreCharaState.APPEAR);
					FocusInfo(INFO_EXPLORE);
				}
			}
			else if (apdat_.exploreMode_ == (int)ExploreMode.OPEN)
			{
				// The IDLE switch fires once, on the call where the counter passes 90. MOVE starts
				// at 100.
				int fr = 90;
				if (befFrame < fr && fr <= apdat_.exploreFrame_)
				{
					SetExploreCharaState(ExploreCharaState.IDLE);
				}

				if (apdat_.exploreFrame_ >= 100)
				{
					SetExploreMode(ExploreMode.MOVE);
				}
			}
			else if (apdat_.exploreMode_ == (int)ExploreMode.MOVE)
			{
				data.AreaData area = apdat_.areaData_[apdat_.exploreArea_];
				// The target is the X of the first CHARA in the list. With no character, mpos
				// equals explorePos_ and the gap is 0.
				int mpos = apdat_.explorePos_;
				for (int o = 0; o < apdat_.exploreObjects_.Size(); o++)
				{
					int[] charaObj = (int[])apdat_.exploreObjects_.ElementAt(o);
					if (charaObj[AppData.EOBJP_TYPE] == (int)ExploreObject.CHARA)
					{
						mpos = charaObj[AppData.EOBJP_X];
						break;
					}
				}

				// The step is half the gap between the lead character and the scroll position,
				// passed through ClampMin with 4. With the lead at 120 and explorePos_ at 100 the
				// half gap is 10.
				int step = main.AppData.ClampMin((mpos - apdat_.explorePos_) / 2, 4);
				int npos = apdat_.explorePos_ + step;
				if (step > 0)
				{
					// movedObj ends up as the nearest qualifying event whose MOVING_X lies in
					// (explorePos_, npos].
					int[] movedObj = null;

					// まず各イベントを探す
					for (int p = 0; p < apdat_.exploreObjects_.Size(); p++)
					{
						int[] eventObj = (int[])apdat_.exploreObjects_.ElementAt(p);
						// Only events in state 0 with a nonzero MOVING_X are candidates. MOVING_X
						// 0 means the object has no stopping point.
						if (eventObj[AppData.EOBJP_STATE] != 0 || eventObj[(int)ExploreObjectIndex.MOVING_X] == 0 || eventObj[AppData.EOBJP_TYPE] != (int)ExploreObject.EVENT)
						{
							continue;
						}
						
						data.ExploreEventData eved = apdat_.exploreEventData_[eventObj[AppData.EOBJP_ID]];
						
						if (eved.state_ == 2)
						{
							// 完了済みの採掘場だったら通らない
							continue;
						}
						if (apdat_.explorePos_ < eventObj[(int)ExploreObjectIndex.MOVING_X] && eventObj[(int)ExploreObjectIndex.MOVING_X] <= npos)
						{
							// 街以降で、移動開始座標より採掘場がホント少し手前に出てきてたら、制限をかける
							if (movedObj == null || eventObj[(int)ExploreObjectIndex.MOVING_X] < movedObj[(int)ExploreObjectIndex.MOVING_X])
							{
								// When neither the FLAG_CITY check nor the event's project condition holds,
								// the party does not stop there and event 314 plays once.
								// Otherwise the nearest qualifying event inside the step becomes
								// the stopping point.
								if (!(apdat_.Check(AppData.FLAG_CITY) || !eved.CheckProject()))
								{
									if (!apdat_.CheckAlreadyEvent(314))
									{
										apdat_.ExecEvent(314);
									}
								}
								else
								{
									movedObj = eventObj;
								}
							}
						}
					}

					// オブジェクトを探してここで移動させる
					if (movedObj != null)
					{
						// Cutting npos to the event's MOVING_X makes the scroll stop exactly
						// there, and the second pass then only sees objects up to that point.
						npos = movedObj[(int)ExploreObjectIndex.MOVING_X];
					}

					// The second pass triggers each state-0 object whose MOVING_X lies in the
					// stepped range. Every branch moves the object out of state 0, so it is not
					// triggered again.
					for (int q = 0; q < apdat_.exploreObjects_.Size(); q++)
					{
						int[] reachedObj = (int[])apdat_.exploreObjects_.ElementAt(q);
						if (reachedObj[AppData.EOBJP_STATE] != 0 || reachedObj[(int)ExploreObjectIndex.MOVING_X] == 0)
						{
							continue;
						}

						if (apdat_.explorePos_ < reachedObj[(int)ExploreObjectIndex.MOVING_X] && reachedObj[(int)ExploreObjectIndex.MOVING_X] <= npos)
						{
							if (reachedObj[AppData.EOBJP_TYPE] == (int)ExploreObject.EVENT)
							{
								data.ExploreEventData evd = apdat_.exploreEventData_[reachedObj[AppData.EOBJP_ID]];
								if( evd.state_ == 2 ){
									continue;
								}
								if (!(apdat_.Check(AppData.FLAG_CITY) || !evd.CheckProject()))
								{
									continue;
								}
								SetExploreMode(ExploreMode.EVENT_START);
								apdat_.exploreEvent_ = evd;
								// A result of -1 keeps EVENT_START in its first half, which waits
								// until frame 10.
								apdat_.exploreEventResult_ = -1;
								SetExploreCharaState(ExploreCharaState.EVENT_WAIT);
								apdat_.exploreEventObject_ = reachedObj;
								apdat_.exploreEventChara_ = null;
								apdat_.PlaySe(AppData.RESSOUND_SE03);
							}
							else if (reachedObj[AppData.EOBJP_TYPE] == (int)ExploreObject.MONEY)
							{
								reachedObj[AppData.EOBJP_STATE] = (int)ExploreGiftBoxState.OPENING;
								reachedObj[(int)ExploreObjectIndex.FRAME] = 0;
								// The opened box is recorded in exploreObjectLog_ through
								// main.Util.ArrayCopy, alongside completed events.
								apdat_.exploreObjectLog_.AddElement(main.Util.ArrayCopy(reachedObj));
								apdat_.PlaySe(AppData.RESSOUND_SE01);
							}
							else if (reachedObj[AppData.EOBJP_TYPE] == (int)ExploreObject.POINT)
							{
								// Point boxes are capped so save_.ints[AppData.SAVEI_POINT] plus
								// the gain stays within 999. A box with nothing left to give
								// becomes a money box (type 5) with the area's gift money.
								int px = AppData.ClampMax(reachedObj[AppData.EOBJP_VALUE], 999 - apdat_.save_.ints[AppData.SAVEI_POINT]);
								if (px <= 0)
								{
									int[] pdata = area.GetExploreGiftMoney(reachedObj[AppData.EOBJP_RANK]);
									reachedObj[AppData.EOBJP_TYPE] = (int)ExploreObject.MONEY;
									reachedObj[AppData.EOBJP_VALUE] = pdata[0];
								}
								else
								{
									// Example: with 995 points saved and a box value of 10, px is
									// 4 and the box pays 4.
									reachedObj[AppData.EOBJP_VALUE] = px;
								}

								reachedObj[AppData.EOBJP_STATE] = (int)ExploreGiftBoxState.OPENING;
								reachedObj[(int)ExploreObjectIndex.FRAME] = 0;
								apdat_.exploreObjectLog_.AddElement(main.Util.ArrayCopy(reachedObj));
								apdat_.PlaySe(AppData.RESSOUND_SE01);
							}
							else if (reachedObj[AppData.EOBJP_TYPE] == (int)ExploreObject.THEME)
							{
								data.ThemeData td = apdat_.themeData_[reachedObj[AppData.EOBJP_ID]];
								// A theme already at max level turns into a money box worth the
								// area's gift money for the box's rank.
								if (td.CheckLevelMax())
								{
									int[] pdata = area.GetExploreGiftMoney(reachedObj[AppData.EOBJP_RANK]);
									reachedObj[AppData.EOBJP_TYPE] = (int)ExploreObject.MONEY;
									reachedObj[AppData.EOBJP_VALUE] = pdata[0];
								}

								reachedObj[AppData.EOBJP_STATE] = (int)ExploreGiftBoxState.OPENING;
								reachedObj[(int)ExploreObjectIndex.FRAME] = 0;
								apdat_.exploreObjectLog_.AddElement(main.Util.ArrayCopy(reachedObj));
								apdat_.PlaySe(AppData.RESSOUND_SE01);
							}
							else if (reachedObj[AppData.EOBJP_TYPE] == (int)ExploreObject.BANK)
							{
								reachedObj[AppData.EOBJP_STATE] = 1;
								reachedObj[AppData.EOBJP_FRAME] = 0;
								SetExploreMode(ExploreMode.BANK_BREAK);
								SetExploreCharaState(ExploreCharaState.IDLE);
								apdat_.exploreEventObject_ = reachedObj;
								apdat_.exploreEventChara_ = null;
								apdat_.PlaySe(AppData.RESSOUND_SE01);
								// npos goes back to explorePos_, so the scroll does not advance on
								// the call where a bank is reached.
								npos = apdat_.explorePos_;
							}
						}
					}
				}

				apdat_.explorePos_ = npos;

				// bikeCnt is the character's place in list order, so the first CHARA is the lead.
				// With explorePos_ 200 the slots are 200, 182 and 164.
				int bikeCnt = 0;
				for (int r = 0; r < apdat_.exploreObjects_.Size(); r++)
				{
					int[] charaObj = (int[])apdat_.exploreObjects_.ElementAt(r);
					if (charaObj[AppData.EOBJP_TYPE] != (int)ExploreObject.CHARA)
					{
						continue;
					}

					// Each following character trails 18 further behind and moves at most
					// 8 per frame, never overshooting its slot.
					mpos = apdat_.explorePos_ - bikeCnt * 18;
					int prevx = charaObj[AppData.EOBJP_X];
					if (charaObj[AppData.EOBJP_X] < mpos)
					{
						charaObj[AppData.EOBJP_X] = main.AppData.ClampMax(charaObj[AppData.EOBJP_X] + 8, mpos);
					}
					if (prevx != charaObj[AppData.EOBJP_X] && charaObj[AppData.EOBJP_STATE] == (int)ExploreCharaState.IDLE)
					{
						charaObj[AppData.EOBJP_STATE] = (int)ExploreCharaState.MOVE;
						// A character that moved this call goes from IDLE to MOVE, and its frame
						// is set to BODY_PARAMS[7][1].
						charaObj[(int)ExploreObjectIndex.FRAME] = main.AppData.BODY_PARAMS[7][1];
					}

					// A character that did not move this call drops from MOVE back to IDLE with
					// frame 0.
					if (prevx == charaObj[AppData.EOBJP_X] && charaObj[AppData.EOBJP_STATE] == (int)ExploreCharaState.MOVE)
					{
						charaObj[AppData.EOBJP_STATE] = (int)ExploreCharaState.IDLE;
						charaObj[AppData.EOBJP_FRAME] = 0;
					}

					bikeCnt++;
				}

				// Reaching the stage length ends the run through CLOSE with a one-element finish
				// info holding 0. Only the first character gets the emotion offsets 27 and 20.
				if (apdat_.explorePos_ >= area.GetExploreLength(apdat_.exploreStage_))
				{
					apdat_.exploreFinishInfo_ = new int[1];
					SetExploreMode(ExploreMode.CLOSE);
					SetExploreCharaState(ExploreCharaState.WIN);
					for (int s = 0; s < apdat_.exploreObjects_.Size(); s++)
					{
						int[] charaObj = (int[])apdat_.exploreObjects_.ElementAt(s);
						if (charaObj[AppData.EOBJP_TYPE] == (int)ExploreObject.CHARA)
						{
							charaObj[(int)ExploreObjectIndex.EMOTION_X] = 27;
							charaObj[(int)ExploreObjectIndex.EMOTION_Y] = 20;
							break;
						}
					}
				}
			}
			else if (apdat_.exploreMode_ == (int)ExploreMode.EVENT_START)
			{
				// 行けるイベント
				data.AreaData ad = apdat_.areaData_[apdat_.exploreArea_];
				data.ExploreEventData eved = apdat_.exploreEvent_;
				// First half: ten frames after the stop, the event's finds script runs and the
				// event type picks the next step. HIDDEN pushes a dialog, WALL switches to
				// EVENT_BREAK, and LOG sets the result itself.
				if (apdat_.exploreEventResult_ == -1)
				{
					if (apdat_.exploreFrame_ >= 10)
					{
						if (eved.state_ == 0)
						{
							// Only an unseen event (state 0) is moved to state 1; a revisited one
							// keeps its state.
							eved.ChangeState(1);
						}

						if (eved.type_ == (int)ExploreEventType.WALL)
						{
							if (!apdat_.CheckAlreadyEvent(172))
							{
								apdat_.ExecEvent(172);
							}
						}

						if (eved.type_ == (int)ExploreEventType.HIDDEN)
						{
							if (!apdat_.CheckAlreadyEvent(173))
							{
								apdat_.ExecEvent(173);
							}
						}

						apdat_.ExecuteScript(eved.findsScript_, true, ad.GetName(apdat_.exploreStage_), null, 0);
						if (eved.type_ == (int)ExploreEventType.HIDDEN)
						{
							dialog_ = new SubForm(SubForm.TYPE_EXPLORE_EVENT);
							dialog_.object_ = apdat_.exploreEventObject_;
							dialog_.area_ = ad;
							dialog_.exploreEvent_ = eved;
							Push(dialog_);
						}
						else if (eved.type_ == (int)ExploreEventType.WALL)
						{
							SetExploreMode(ExploreMode.EVENT_BREAK);
							exploreWallDamage_ = null;
							// Clearing the attack count and setting the last bubble to -1 gives
							// the weighted pick in EVENT_BREAK a fresh start, with no bubble
							// excluded on the first attack.
							apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_COUNT] = 0;
							apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_FUKIDASHI] = -1;
						}
						else if(eved.type_ == (int)ExploreEventType.LOG)
						{
							bririlin.unity.util.Log.Info("代入", null);
							apdat_.exploreEventResult_ = 1;
							// Resetting the frame with result 1 set means the next call sees frame
							// 1 in the second half.
							apdat_.exploreFrame_ = 0;
						}
					}
				}
				else
				{
					bririlin.unity.util.Log.Info("後半", null);
					// Second half: steps are keyed to frames 1, 5, 6 and 8 counted from the reset.
					// Result 1 marks the event done (state 2) and logs its object, 0 ends the run
					// through OUT, and -99 goes back to MOVE.
					if (apdat_.exploreFrame_ == 1)
					{
						bririlin.unity.util.Log.Info("ろぐ", null);
						int[] evob = apdat_.exploreEventObject_;
						if (apdat_.exploreEventResult_ == 1)
						{
							bririlin.unity.util.Log.Info("成功", null);
							eved.ChangeState(2);

							if (eved.type_ != (int)ExploreEventType.LOG)
							{
								SetExploreCharaState(ExploreCharaState.IDLE);
							}

							apdat_.exploreObjectLog_.AddElement(main.Util.ArrayCopy(evob));
						}
						else if (apdat_.exploreEventResult_ == 0)
						{
							bririlin.unity.util.Log.Info("失敗", null);
							apdat_.exploreFinishInfo_ = new int[] { 1, apdat_.exploreEvent_.id_, 0 };
							SetExploreMode(ExploreMode.OUT);
							SetExploreCharaState(ExploreCharaState.IDLE);
						}
						else if (apdat_.exploreEventResult_ == -99)
						{
							// For -99 every BANK object becomes a money box with rank-1 gift money
							// and that rank, and its stop point is placed 16 before its X.
							SetExploreMode(ExploreMode.MOVE);
							SetExploreCharaState(ExploreCharaState.MOVE);

							// 銀行イベント発動の場合はここでイベント終了
							for (int u = 0; u < apdat_.exploreObjects_.Size(); u++)
							{
								int[] fobj = (int[])apdat_.exploreObjects_.ElementAt(u);
								if (fobj[AppData.EOBJP_TYPE] == (int)ExploreObject.BANK)
								{
									int[] pdata = ad.GetExploreGiftMoney(1);
									fobj[AppData.EOBJP_TYPE] = (int)ExploreObject.MONEY;
									fobj[AppData.EOBJP_VALUE] = pdata[0];
									fobj[AppData.EOBJP_RANK] = pdata[1];
									fobj[(int)ExploreObjectIndex.MOVING_X] = fobj[AppData.EOBJP_X] - 16;
								}
							}
						}
					}

					if (apdat_.exploreFrame_ == 5)
					{
						if (apdat_.exploreEventResult_ == 1)
						{
							int[] evob = apdat_.exploreEventObject_;
							evob[AppData.EOBJP_STATE] = 1;
							evob[AppData.EOBJP_FRAME] = 0;
							// SAVEI_TALK_CHARA is set before execsScript_ runs with that
							// character's name. Setting the event object to state 1 starts its
							// rise in the object tick.
							apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = eved.chara_;
							apdat_.ExecuteScript(eved.execsScript_, true, apdat_.characters_[eved.chara_].name_, null, 0);
						}
					}

					if (apdat_.exploreFrame_ == 6)
					{
						if (apdat_.exploreEventResult_ == 1)
						{
							if (eved.type_ == (int)ExploreEventType.LOG)
							{
								SetExploreCharaState(ExploreCharaState.IDLE);
							}
						}
					}

					// Frame 8 ends a successful event: the wall damage display is cleared and
					// scrolling resumes.
					if (apdat_.exploreFrame_ == 8)
					{
						if (apdat_.exploreEventResult_ == 1)
						{
							exploreWallDamage_ = null;
							SetExploreMode(ExploreMode.MOVE);
						}
					}
				}
			}
			else if (apdat_.exploreMode_ == (int)ExploreMode.EVENT_BREAK)
			{
				if (apdat_.exploreFrame_ == 5)
				{
					// charaNum counts every remaining character; it decides whether the party-wide
					// and single-character options join the table.
					int charaNum = 0;
					for (int t = 0; t < apdat_.exploreObjects_.Size(); t++)
					{
						int[] charaObj = (int[])apdat_.exploreObjects_.ElementAt(t);
						if (charaObj[AppData.EOBJP_TYPE] == (int)ExploreObject.CHARA)
						{
							charaNum++;
						}
					}
			
					for (int v = 0; v < apdat_.exploreObjects_.Size(); v++)
					{
						int[] charaObj = (int[])apdat_.exploreObjects_.ElementAt(v);
						if (charaObj[AppData.EOBJP_TYPE] == (int)ExploreObject.CHARA)
						{
							// Only the first CHARA in the list attacks; the break at the end of
							// this block stops the loop after it.
							apdat_.exploreEventChara_ = charaObj;
							charaObj[AppData.EOBJP_STATE] = AppData.ECHARASTATE_ATTACK;
							charaObj[AppData.EOBJP_FRAME] = 0;
							Vector ibreakList = new Vector();
							
							const int BREAK_SUCCESS = 22;
							const int BREAK_MISS_SELF = 24;
							const int BREAK_MISS_FRIEND = 25;
							const int BREAK_MISS_OTHERS = 26;
							
							// gauge is the wall's remaining durability in percent; 30 left of 120
							// gives 25.
							int gauge = apdat_.exploreEventObject_[AppData.EOBJP_DURABIL] * 100 / apdat_.exploreEventObject_[AppData.EOBJP_DURABIL_MAX];

							if (apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_COUNT] == 0 && charaNum > 1)
							{
								ibreakList.AddElement(new int[] { BREAK_MISS_OTHERS, 50 });
							}

							if (apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_COUNT] > 0 && charaNum == 1)
							{
								// 後ろだけ
								ibreakList.AddElement(new int[] { BREAK_MISS_FRIEND, 100 });
							}

							if (apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_COUNT] >= 1)
							{
								if (gauge > 80)
								{
									ibreakList.AddElement(new int[] { BREAK_SUCCESS, 30 });
								}
							}

							if (gauge < 30)
							{
								ibreakList.AddElement(new int[] { 15, 50 });
							}

							if (apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_COUNT] > 0)
							{
								ibreakList.AddElement(new int[] { BREAK_MISS_SELF, 20 });
							}

							// 普通の
							ibreakList.AddElement(new int[] { 14, 10 });
							ibreakList.AddElement(new int[] { 21, 10 });
							ibreakList.AddElement(new int[] { 23, 10 });
							// Entries equal to the last chosen bubble get weight 0, so the same
							// bubble never comes twice in a row.
							int total = 0;
							for (int u = 0; u < ibreakList.Size(); u++)
							{
								int[] breakData = (int[])ibreakList.ElementAt(u);
								if (breakData[0] == apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_FUKIDASHI])
								{
									breakData[1] = 0;
								}
								total += breakData[1];
							}

							// Weighted pick over cumulative weights. First attack, two characters,
							// full wall: the table is 26:50, 14:10, 21:10, 23:10 with total 80,
							// and a dice of 55 passes 50 and stops at 60, choosing 14.
							int dice = main.Util.Random(total);
							int runningTotal = 0;
							for (int w = 0; w < ibreakList.Size(); w++)
							{
								int[] breakData = (int[])ibreakList.ElementAt(w);
								runningTotal += breakData[1];
								if (dice < runningTotal)
								{
									charaObj[AppData.EOBJP_FUKI_ID] = breakData[0];
									apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_FUKIDASHI] = breakData[0];
									break;
								}
							}

						    charaObj[AppData.EOBJP_FUKI_TIME] = 10;

							// The count rises once per chosen attacker and feeds the table
							// conditions on the next attack.
							apdat_.save_.ints[AppData.SAVEI_WALL_ATTACK_COUNT]++;
							break;
						}
					}
				}
				
				if (apdat_.exploreEventChara_ != null)
				{
					// The attacker moves back 1 per frame for frames 0 to 6, waits until 15, then
					// speeds up by 2, 3, 4, 8 and 15. The hit resolves on the first frame its X
					// reaches the wall's X.
					int[] attacker = apdat_.exploreEventChara_;
					if (attacker[AppData.EOBJP_STATE] == (int)ExploreCharaState.EVENT_START)
					{
						// ぼっこーん移動中
						int add = 0;
						if (attacker[AppData.EOBJP_FRAME] < 1)
						{
							add = 8;
						}
						else if (attacker[AppData.EOBJP_FRAME] < 2)
						{
							add = 3;
						}

						attacker[AppData.EOBJP_X] += add;
					}
					else if (attacker[AppData.EOBJP_STATE] == AppData.ECHARASTATE_ATTACK)
					{
						// 準備中
						int add = 0;
						if (attacker[AppData.EOBJP_FRAME] < 7)
						{
							add = -1;
						}
						else if (attacker[AppData.EOBJP_FRAME] < 15)
						{
							add = 0;
						}
						else if (attacker[AppData.EOBJP_FRAME] < 16)
						{
							add = 2;
						}
						else if (attacker[AppData.EOBJP_FRAME] < 17)
						{
							add = 3;
						}
						else if (attacker[AppData.EOBJP_FRAME] < 18)
						{
							add = 4;
						}
						else if (attacker[AppData.EOBJP_FRAME] < 19)
						{
							add = 8;
						}
						else
						{
							add = 15;
						}

						attacker[AppData.EOBJP_X] += add;
						if (attacker[AppData.EOBJP_X] >= apdat_.exploreEventObject_[AppData.EOBJP_X])
						{
							// Damage is the attacker's durability capped at the wall's. Attacker
							// 30 against wall 20 gives 20 and destroys the wall; against wall 50
							// the wall keeps 20 and the attacker drops to 0.
							int dmg = AppData.ClampMax(attacker[AppData.EOBJP_DURABIL], apdat_.exploreEventObject_[AppData.EOBJP_DURABIL]);
							exploreWallDamage_ = new int[] { dmg, 0 };
							apdat_.exploreEventObject_[AppData.EOBJP_DURABIL] -= dmg;
							if (apdat_.exploreEventObject_[AppData.EOBJP_DURABIL] <= 0)
							{
								apdat_.exploreEventObject_[AppData.EOBJP_STATE] = AppData.EWALLSTATE_DESTROY;
								apdat_.exploreEventObject_[AppData.EOBJP_FRAME] = 0;
								// The damage is also stored at index 9 of the wall object.
								apdat_.exploreEventObject_[9] = dmg;
								apdat_.PlaySe(AppData.RESSOUND_DESTRUCT);
								apdat_.exploreEvent_.ChangeState(2);
								// The attacker goes to EVENT_START, where the object tick awards
								// points and returns to MOVE at frame 46.
								attacker[AppData.EOBJP_STATE] = (int)ExploreCharaState.EVENT_START;
								attacker[AppData.EOBJP_FRAME] = 0;
								// 爆発エフェクト
								int[] effectObj = new int[14];
								effectObj[AppData.EOBJP_TYPE] = (int)ExploreObject.EFFECT;
								effectObj[AppData.EOBJP_ID] = 14;
								effectObj[(int)ExploreObjectIndex.EVENT_X] = apdat_.exploreEventObject_[AppData.EOBJP_X];
								effectObj[(int)ExploreObjectIndex.EVENT_Y] = apdat_.exploreEventObject_[AppData.EOBJP_Y];
								effectObj[4] = 22;
								apdat_.exploreObjects_.AddElement(effectObj);
							}
							else
							{
								apdat_.exploreEventObject_[AppData.EOBJP_STATE] = AppData.EWALLSTATE_DAMAGE;
								apdat_.exploreEventObject_[AppData.EOBJP_FRAME] = 0;
								apdat_.exploreEventObject_[9] = dmg;
								apdat_.PlaySe(AppData.RESSOUND_DAMAGE);
								attacker[AppData.EOBJP_DURABIL] -= dmg;
								attacker[AppData.EOBJP_STATE] = (int)ExploreCharaState.EVENT_END;
								attacker[AppData.EOBJP_FRAME] = 0;
								// On a failed hit the attacker is placed at the wall's X before
								// EVENT_END. The object tick removes it 20 frames later and resets
								// exploreFrame_ to -10 for the next attacker.
								attacker[AppData.EOBJP_X] = apdat_.exploreEventObject_[AppData.EOBJP_X];
								// ボロボロエフェクト
								int[] effectObj = new int[14];
								effectObj[AppData.EOBJP_TYPE] = (int)ExploreObject.EFFECT;
								effectObj[AppData.EOBJP_ID] = 13;
								effectObj[(int)ExploreObjectIndex.EVENT_X] = attacker[AppData.EOBJP_X];
								effectObj[(int)ExploreObjectIndex.EVENT_Y] = attacker[AppData.EOBJP_Y];
								effectObj[4] = 10;
								apdat_.exploreObjects_.AddElement(effectObj);
							}
						}
					}
				}
			}
			else if (apdat_.exploreMode_ == (int)ExploreMode.CLOSE)
			{
				// CLOSE waits 54 frames after the win before pushing the result form.
				if (apdat_.exploreFrame_ >= 54)
				{
					// 動けないので、探検終了画面をポップ
					Push(new SubForm(SubForm.TYPE_EXPLORE_RESULT));
				}
			}
			else if (apdat_.exploreMode_ == (int)ExploreMode.OUT)
			{
				// OUT waits 30 frames before pushing the same result form.
				if (apdat_.exploreFrame_ >= 30)
				{
					// 脱出完了
					Push(new SubForm(SubForm.TYPE_EXPLORE_RESULT));
				}
			}
			else if (apdat_.exploreMode_ == (int)ExploreMode.BANK_BREAK)
			{
			}
		}
	}
}

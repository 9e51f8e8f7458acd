/*
 * Runs one update tick of the office screen. A pending dialog_ is resolved first. In states 0 and
 * 1 the tick then advances the shared apdat_ game data: effects, decorative fish, spot level-up
 * scripts, town spots, projects, queued popup and delayed scripts, staff and NPC humans,
 * buildings, the magazine in production, the sales charts of published magazines, research and
 * recruiting. In-game time moves by 540 seconds per call through ProgressTime, and most countdowns
 * below count these calls. Anything that needs the player is queued with Push as a SubForm or
 * started with ExecEvent, and several branches return early so the rest waits for a later call.
 * Input is read through Key only when frameCount is 0, and the info-panel scroll eases toward its
 * saved target at the end of every call that gets that far.
 */
using bririlin.unity.util;
using main;
using System;
using form;
using java.lang;
using bririlin.unity.graph;
using bririlin.common.cfg;

namespace form
{
	public partial class GameForm : MyFormBase, java.lang.JRunnable
	{
		private bool _update(int frameCount)
		{
			// errLine_ is overwritten at checkpoints all through the method, so after an exception
			// it holds the marker of the last checkpoint reached; the values are plain markers
			// with no other use here.
			errLine_ = 1;
			// These script argument slots are reset to -1 at the start of each call, so any script
			// run later in this call sees -1 unless something sets them again first.
			apdat_.scriptArgCharacter_ = -1;
			apdat_.scriptArgVisitMoney_ = -1;
			apdat_.scriptArgVisitSatisfaction_ = -1;
			errLine_ = 2;
			// A pending dialog_ is resolved only on a call with frameCount 0; calls with a
			// positive frameCount return true at once and leave it untouched for a later call.
			if (dialog_ != null)
			{
				if (frameCount > 0)
				{
					return true;
				}
				// The finally block clears dialog_ whether the branch below returns, throws or
				// finishes normally, so each dialog result is acted on at most once.
				try
				{
					// The test-limit dialog is the one built further down when
					// Config.TRIAL_VERSION reaches its cutoff; closing it opens
					// GameDefines.URL_SITE and removes every form, and the call ends there.
					if (dialog_.dialogId_ == DLGID_TESTLIMIT)
					{
						bririlin.unity.ui.Canvas.OpenBrowser(GameDefines.URL_SITE);
						formMan_.RemoveAllForms();
						return true;
					}
					else
					{
						if (dialog_.type_ == SubForm.TYPE_TOWNSPOT_SELECT)
						{
							// For a town-spot selection, page_ indexes list1_, and the value found
							// there indexes apdat_.town_.spots_. The loop then finds the first
							// landMap_ cell holding that spot and moves the cursor to it.
							game.TownSpot spot = (game.TownSpot)apdat_.town_.spots_.ElementAt(dialog_.list1_[dialog_.page_]);
							for (int landIndex = 0; landIndex < apdat_.town_.landMap_.Length; landIndex++)
							{
								if (apdat_.town_.landMap_[landIndex] == spot)
								{
									// The flat land index is split into column and row. For
									// example, if TOWNLAND_XNUM were 10, index 23 would give
									// cursor (3, 2). If no cell holds the spot, the cursor is left
									// unchanged.
									townLandCursor_[0] = landIndex % TOWNLAND_XNUM;
									townLandCursor_[1] = landIndex / TOWNLAND_XNUM;
									break;
								}
							}
						}
						else if (dialog_.type_ == SubForm.TYPE_EXPLORE_EVENT)
						{
							Log.Info("★dialog_.result_ : " + dialog_.result_, null);
							// A result of -1 is stored as -99 and any other result is copied as
							// is. Resetting exploreFrame_ to 0 restarts the explore frame count
							// for the new result.
							apdat_.exploreEventResult_ = (dialog_.result_ == -1 ? -99 : dialog_.result_);
							Log.Info("△dialog_.result_ : " + apdat_.exploreEventResult_, null);
							apdat_.exploreFrame_ = 0;
						}
					}
				}
				finally
				{
					dialog_ = null;
				}
			}
			errLine_ = 3;
			if (dialog_ != null)
			{
				return true;
			}
			// On calls with a positive frameCount, the whole update is skipped and false is
			// returned when another form is on top. With frameCount 0 the update runs even under
			// other forms, and checks such as IsTopForm further down decide per step.
			if (frameCount > 0 && formMan_.GetTopForm() != this)
			{
				return false;
			}
			// frame_ wraps before it can overflow: at int.MaxValue - 1 the sum is int.MaxValue,
			// and the modulo turns that into 0.
			frame_ = (frame_ + 1) % int.MaxValue;
			// The hour is read once here, before ProgressTime moves the clock, so the
			// delayed-event hour checks below compare against the hour at the start of this call.
			int hour = apdat_.GetHour();
			errLine_ = 4;
			// In states 0 and 1, event 100 runs once, with the save name as its argument, and the
			// call returns false straight away. Nothing else is simulated on that call.
			if (!apdat_.CheckAlreadyEvent(100))
			{
				if (state_ == 0 || state_ == 1)
				{
					apdat_.ExecEvent(100, apdat_.save_.strs[AppData.SAVES_NAME], null);
					return false;
				}
			}
			if (state_ == 0 || state_ == 1)
			{
				// A requested award start takes over the call: StartAward runs and false is
				// returned before any other simulation in this tick.
				if (awardStart_)
				{
					StartAward();
					return false;
				}
			}
			// Award results are applied in one pass and awardResult_ is cleared at the end, so a
			// single set of results drives the bonuses, the prize history and one staff reaction.
			if (awardResult_)
			{
				int reaction = 0;
				int scriptCount = 0;
				// Each awardTable_ row holds an index into awardData_ and a target. Only targets
				// of 1000 or more are handled, and target minus 1000 indexes magazines_; for
				// example, 1002 selects the magazine at index 2.
				for (int awardIndex = 0; awardIndex < awardTable_.Length; awardIndex++)
				{
					data.AwardData award = apdat_.awardData_[awardTable_[awardIndex][0]];
					int target = awardTable_[awardIndex][1];
					if (target < 1000)
					{
						continue;
					}
					game.Magazine magazine = (game.Magazine)apdat_.magazines_.ElementAt(target - 1000);
					// The reaction keeps the strongest result seen across all rows. Award id 7
					// sets 2 and nothing overrides it; id 6 sets -1 unless 2 is already set, so it
					// beats 1; any other id sets 1 only while the reaction is still 0.
					if (award.id_ == 7)
					{
						reaction = 2;
					}
					else if (award.id_ == 6)
					{
						if (reaction != 2)
						{
							reaction = -1;
						}
					}
					else
					{
						if (reaction == 0)
						{
							reaction = 1;
						}
					}
					// noticeAbolition_ is raised for awards that pass Check(2) while their state_
					// is not 2; what reads the flag is outside this method.
					if (award.Check(2) && award.state_ != 2)
					{
						award.noticeAbolition_ = true;
					}
					// bonusGet_ guards the bonus and the finish script, so a repeat win still
					// counts toward prizeCount_ and the history but does not pay them a second
					// time.
					if (!award.bonusGet_)
					{
						award.bonusGet_ = true;
						if (award.bonus_.Length > 0)
						{
							int[] bonus = award.bonus_;
							// A bonus whose first value is 0 queues popup script {19, bonus[1]}
							// with bonus[1] shown in the text. Any other first value treats
							// bonus[1] as an itemData_ index and bonus[2] as a count, raised to at
							// least 1, and queues script {24, item id, count}.
							if (bonus[0] == 0)
							{
								apdat_.AddPopupScriptBuffer(new int[]{19,bonus[1]}, 3, LT("副賞『<co=0000C8><0></co>』<1>ﾎﾟｲﾝﾄ獲得", "知識ﾃﾞｰﾀ\t" + bonus[1]));
							}
							else
							{
								data.ItemData item = apdat_.itemData_[bonus[1]];
								int count = (bonus[2] > 1 ? bonus[2] : 1);
								string text = LT("副賞『<co=0000C8><0></co>』", item.name_);
								if (count > 1)
								{
									text = text + LT("", count);
								}
								apdat_.AddPopupScriptBuffer(new int[]{24,item.id_,count}, 3, LT("", text));
							}
						}
						if (award.finishScript_.Length > 0)
						{
							// Each finish script becomes a DelayEvent whose wait grows by 40 per
							// script already queued in this pass. The first waits 40 calls, the
							// second 80, and so on, so they run one after another. The sponsor is
							// the talking character, and the feature and sponsor names are passed
							// tab-separated.
							game.DelayEvent delayEvent = new game.DelayEvent(award.finishScript_, 0, 40 + scriptCount * 40, -1, award.sponsor_, magazine.featureName_ + "\t" + apdat_.characters_[award.sponsor_].name_, null);
							apdat_.delayEvents_.AddElement(delayEvent);
							scriptCount++;
						}
					}
					award.prizeCount_++;
					// The prize history shifts down by one slot and drops the oldest entry. With
					// three slots, names [A, B, C] become [new, A, B]; the year slots move in
					// step.
					for (int prizeIndex = award.prizeName_.Length - 1; prizeIndex >= 1; prizeIndex--)
					{
						award.prizeName_[prizeIndex] = award.prizeName_[prizeIndex - 1];
						award.prizeYear_[prizeIndex] = award.prizeYear_[prizeIndex - 1];
					}
					award.prizeName_[0] = magazine.featureName_;
					award.prizeYear_[0] = apdat_.save_.ints[AppData.SAVEI_YEAR];
				}
				// Staff members doing only low-priority actions are gathered as candidates to
				// react to the award results.
				java.util.Vector idleHumans = new java.util.Vector();
				for (int humanIndex = 0; humanIndex < apdat_.humans_[game.Human.TYPE_STAFF].Size(); humanIndex++)
				{
					game.Human human = (game.Human)apdat_.humans_[game.Human.TYPE_STAFF].ElementAt(humanIndex);
					if (human.CheckLowPriorityAction())
					{
						idleHumans.AddElement(human);
					}
				}
				if (reaction > 0)
				{
					// For a positive reaction, each idle member who still passes
					// CheckLowPriorityAction drops their current script. With reaction 2, a 1-in-4
					// random chance makes them jump; otherwise they get AddCommandHappy(3). A
					// reaction of -1 skips this loop and only shows a speech balloon below.
					for (int idleIndex = 0; idleIndex < idleHumans.Size(); idleIndex++)
					{
						game.Human idleHuman = (game.Human)idleHumans.ElementAt(idleIndex);
						if (idleHuman.CheckLowPriorityAction())
						{
							idleHuman.ClearScript();
							if (reaction == 2 && main.Util.Random(4) == 0)
							{
								idleHuman.jumpType_ = 1;
								idleHuman.jump_ = 1;
							}
							else
							{
								idleHuman.AddCommandHappy(3);
							}
						}
					}
				}
				if (reaction != 0)
				{
					// If no one was idle, the speaker pool falls back to seated staff who have no
					// happy script queued.
					if (idleHumans.Size() == 0)
					{
						for (int workerIndex = 0; workerIndex < apdat_.humans_[game.Human.TYPE_STAFF].Size(); workerIndex++)
						{
							game.Human worker = (game.Human)apdat_.humans_[game.Human.TYPE_STAFF].ElementAt(workerIndex);
							if (worker.state_ == game.Human.STATE_SIT && worker.SearchScript(game.Human.SCRIPT_HAPPY) == -1)
							{
								idleHumans.AddElement(worker);
							}
						}
					}
					if (idleHumans.Size() > 0)
					{
						// One random member of the pool shows a balloon. A jumping member after
						// reaction 2 uses balloon 0 with shorter timing, reaction -1 uses balloon
						// 7, and every other case uses balloon 0.
						game.Human speaker = (game.Human)idleHumans.ElementAt(main.Util.Random(idleHumans.Size()));
						if (reaction == 2 && speaker.jump_ > 0)
						{
							speaker.SetFukidashi(0, 16, 2);
						}
						else
						{
							if (reaction < 0)
							{
								speaker.SetFukidashi(7, 20, 5);
							}
							else
							{
								speaker.SetFukidashi(0, 20, 5);
							}
						}
					}
				}
				awardResult_ = false;
			}
			if (state_ == 0 || state_ == 1)
			{
				apdat_.UpdateEffect();
				apdat_.UpdateEffect3D();
				// Once started, pointEffectFrame_ steps 1, 2, ... 9 and then wraps to 0, where it
				// stops advancing. pointEffectWait_ delays the start: a wait of 3 sets the frame
				// to 1 on the third call after that.
				if (pointEffectFrame_ > 0)
				{
					pointEffectFrame_ = (pointEffectFrame_ + 1) % 10;
				}
				if (pointEffectWait_ > 0)
				{
					pointEffectWait_--;
					if (pointEffectWait_ == 0)
					{
						pointEffectFrame_ = 1;
					}
				}
				if (saleNoticeMagazine_ != null)
				{
					// The sale notice set when a magazine finishes its chart stays up for 160
					// calls, then saleNoticeMagazine_ is cleared.
					if ((saleNoticeFrame_ += 1) >= 160)
					{
						saleNoticeMagazine_ = null;
					}
				}
				for (int hideIndex = 0; hideIndex < apdat_.fukidashiHideFrame_.Length; hideIndex++)
				{
					// Each balloon hide counter is capped at 10000 here.
					apdat_.fukidashiHideFrame_[hideIndex] = AppData.ClampMax(apdat_.fukidashiHideFrame_[hideIndex], 10000);
				}
			}
			// townInfoEnter_ is a 0 to 3 slide position. State 0 moves it one step per call toward
			// 0 and state 1 one step toward 3. States 2, 3 and 4 jump straight to 3, and state 5
			// jumps straight to 0.
			if (state_ == 0)
			{
				if (townInfoEnter_ > 0)
				{
					townInfoEnter_--;
				}
			}
			else
			{
				if (state_ == 1)
				{
					if (townInfoEnter_ < 3)
					{
						townInfoEnter_++;
					}
				}
				else
				{
					if (state_ == 3)
					{
						townInfoEnter_ = 3;
					}
					else
					{
						if (state_ == 5)
						{
							townInfoEnter_ = 0;
						}
						else
						{
							if (state_ == 2)
							{
								townInfoEnter_ = 3;
							}
							else
							{
								if (state_ == 4)
								{
									townInfoEnter_ = 3;
								}
							}
						}
					}
				}
			}
			if (state_ == 5)
			{
				// State 5 hands the rest of the call to UpdateAward and returns its result, so no
				// simulation below runs in that state.
				return UpdateAward();
			}
			if (state_ == 6)
			{
				// State 6 follows a timeline keyed on frame_: a construction sound at 20,
				// ChangeOfficeLevel(removalLevel_) at 30, event 204 at 60, and at 70 it sets
				// SYSSAVEI_KUMAX to 1 and goes back to state 0. Other frames simply fall through.
				if (frame_ == 20)
				{
					apdat_.PlaySe(AppData.RESSOUND_CONSTRUCTION);
				}
				if (frame_ == 30)
				{
					apdat_.ChangeOfficeLevel(removalLevel_);
				}
				if (frame_ == 60)
				{
					apdat_.ExecEvent(204);
					return true;
				}
				else
				{
					if (frame_ == 70)
					{
						apdat_.sysSave_.ints[AppData.SYSSAVEI_KUMAX] = 1;
						ChangeState(0);
						return true;
					}
				}
			}
			// The main simulation below runs only in states 0 and 1; the other states go straight
			// to input and scrolling.
			if (state_ == 0 || state_ == 1)
			{
				errLine_ = 12;
				if (state_ == 3 || (state_ == 1 && townInfoEnter_ >= 3))
				{
					if (!apdat_.CheckAlreadyEvent(222))
					{
						apdat_.ExecEvent(222);
						apdat_.eventNum_[313] = 1;
					}
				}
				// Each fish is an int[6]: [0] kind, [1] Y, [2] Z, [3] X, [4] X speed and [5] age.
				// The list is walked backwards so RemoveElementAt does not skip the next fish. A
				// fish is dropped once it passes 60 in its direction of travel.
				for (int fishIndex = fishes_.Size() - 1; fishIndex >= 0; fishIndex--)
				{
					int[] fish = (int[])fishes_.ElementAt(fishIndex);
					fish[5]++;
					fish[3] += fish[4];
					int limit = 60;
					if (fish[4] > 0 && fish[3] > limit || fish[4] < 0 && fish[3] < -limit)
					{
						fishes_.RemoveElementAt(fishIndex);
					}
				}
				// On floor level 2, a 1-in-5 chance each call tries to add a fish with Y in
				// -19..0, Z of at least 0, speed ±1 (doubled with a 1-in-8 chance), and X starting
				// at -40 when moving right or +40 when moving left.
				if (apdat_.save_.ints[AppData.SAVEI_FLOORLEVEL] == 2 && main.Util.Random(5) == 0)
				{
					int fishY = -main.Util.Random(20);
					int fishZ = AppData.ClampMin(-5 + main.Util.Random(25), 0);
					int fishSpeed = main.Util.Random(2) * 2 - 1;
					if (main.Util.Random(8) == 0)
					{
						fishSpeed *= 2;
					}
					int fishX = 40;
					if (fishSpeed > 0)
					{
						fishX *= -1;
					}
					// Only fish within 6 in Y and 13 in Z can block a new one. Such a fish blocks
					// it if both move the same way and their X values are under 20 apart, or if
					// they move toward each other and the new fish is not at least 10 short of it.
					bool canAdd = true;
					for (int otherIndex = 0; otherIndex < fishes_.Size() && canAdd; otherIndex++)
					{
						int[] other = (int[])fishes_.ElementAt(otherIndex);
						int diffY = Math.Abs(fishY - other[1]);
						if (diffY > 6)
						{
							continue;
						}
						
						int diffZ = Math.Abs(fishZ - other[2]);
						if (diffZ > 13)
						{
							continue;
						}
						
						int diffX = Math.Abs(fishX - other[3]);
						if (fishSpeed * other[4] > 0 && diffX < 20)
						{
							canAdd = false;
						}
						if (fishSpeed > 0 && other[4] < 0 && fishX - 10 < other[3])
						{
							canAdd = false;
						}
						if (fishSpeed < 0 && other[4] > 0 && fishX + 10 > other[3])
						{
							canAdd = false;
						}
					}
					if (canAdd)
					{
						int[] newFish = new int[6];
						newFish[0] = main.Util.Random(5);
						newFish[1] = fishY;
						newFish[2] = fishZ;
						newFish[3] = fishX;
						newFish[4] = fishSpeed;
						fishes_.AddElement(newFish);
					}
				}
				apdat_.town_.UpdateCulture();
				for (int charaIndex = 0; charaIndex < apdat_.characters_.Length; charaIndex++)
				{
					data.Character chara = apdat_.characters_[charaIndex];
					// Each character's pointBonusTime_ counts down by one per call and stops at 0.
					chara.pointBonusTime_ = AppData.ClampMin(chara.pointBonusTime_ - 1, 0);
				}
				// When no spot level-up script is scheduled, the first spot in state 1 with an
				// unplayed level from 0 up to its current level gets scheduled. Levels with empty
				// scripts are marked done along the way. The spot id, the level and a wait of 40
				// to 79 calls are stored in the save, and at most one script is scheduled per
				// call.
				if (apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_SPOT] == -1)
				{
					bool scheduled = false;
					for (int spotDataIndex = 0; spotDataIndex < apdat_.spotData_.Length && !scheduled; spotDataIndex++)
					{
						data.SpotData spotData = apdat_.spotData_[spotDataIndex];
						if (spotData.state_ != 1)
						{
							continue;
						}
						for (int level = 0; level <= spotData.level_ && level < spotData.completeLvupScripts_.Length; level++)
						{
							if (spotData.completeLvupScripts_[level])
							{
								continue;
							}
							spotData.completeLvupScripts_[level] = true;
							if (spotData.lvupScripts_[level].Length > 0)
							{
								apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_SPOT] = spotData.id_;
								apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_LEVEL] = level;
								apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_WAIT] = 40 + main.Util.Random(40);
								scheduled = true;
								break;
							}
						}
					}
				}
				else
				{
					// When the wait runs out, the saved spot id indexes spotData_ directly, the
					// spot's chara_ becomes the talking character, its script for the saved level
					// runs, and the slot goes back to -1 so the next one can be scheduled.
					if ((apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_WAIT] -= 1) <= 0)
					{
						data.SpotData lvupSpot = apdat_.spotData_[apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_SPOT]];
						int lvupLevel = apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_LEVEL];
						apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = lvupSpot.chara_;
						apdat_.ExecuteScript(lvupSpot.lvupScripts_[lvupLevel], true, null, null, 0);
						apdat_.save_.ints[AppData.SAVEI_LVUPSCRIPT_SPOT] = -1;
					}
				}
				java.util.Vector models = apdat_.map_.modelTable_[(int)map.MapData.Type.BUILDING];
				// The first building model is used as the entrance. Every human spawned below
				// appears at its map-chip center and starts in STATE_ENTER.
				game.Building entrance = (game.Building)models.ElementAt(0);
				// Humans 0 and 1 are recreated whenever they are missing; they get the first
				// building of model types 6 and 4 as their seats.
				if (apdat_.SearchHuman(1) == null)
				{
					int[] entrancePos = entrance.mapchip_.GetCenter();
					game.Human npc1 = apdat_.CreateHuman(game.Human.TYPE_NPC, 1);
					npc1.SetPosition(entrancePos[0], entrancePos[1], 0);
					npc1.ChangeState(game.Human.STATE_ENTER);
					npc1.AddCommandState(game.Human.STATE_FREE);
					npc1.SetSeat((game.Building)apdat_.map_.modelTypeTable_[4].FirstElement());
				}
				if (apdat_.SearchHuman(0) == null)
				{
					int[] npc0Center = entrance.mapchip_.GetCenter();
					game.Human npc0 = apdat_.CreateHuman(game.Human.TYPE_NPC, 0);
					npc0.SetPosition(npc0Center[0], npc0Center[1], 0);
					npc0.ChangeState(game.Human.STATE_ENTER);
					npc0.AddCommandState(game.Human.STATE_FREE);
					npc0.SetSeat((game.Building)apdat_.map_.modelTypeTable_[6].FirstElement());
					// When SAVEI_FIRST_SIT is 1, the walk-in script is discarded and the human is
					// placed straight on chair 0 of their seat, facing the seat's direction,
					// already sitting.
					if (apdat_.save_.ints[AppData.SAVEI_FIRST_SIT] == 1)
					{
						npc0.ClearScript();
						npc0.visit_ = npc0.seat_;
						int[] npc0Chair = npc0.seat_.GetChairPosition(0);
						npc0.SetPosition(npc0Chair[0], npc0Chair[1], npc0.seat_.GetRotateDirect());
						npc0.ChangeState(game.Human.STATE_SIT);
					}
				}
				for (int staffIndex = 0; staffIndex < apdat_.characters_.Length; staffIndex++)
				{
					data.Character staffChara = apdat_.characters_[staffIndex];
					// Every character in state 2 without a human on the map gets one, with the
					// seat from GetSeat. On the first-sit pass their desk is also opened at once,
					// with deskState_ 1 and deskOpenFrame_ 20.
					if (staffChara.state_ != 2 || apdat_.SearchHuman(staffChara.id_) != null)
					{
						continue;
					}
					int[] staffCenter = entrance.mapchip_.GetCenter();
					game.Human staffHuman = apdat_.CreateHuman(game.Human.TYPE_STAFF, staffChara.id_);
					staffHuman.SetPosition(staffCenter[0], staffCenter[1], 0);
					staffHuman.ChangeState(game.Human.STATE_ENTER);
					staffHuman.SetSeat(staffChara.GetSeat());
					staffHuman.AddCommandState(game.Human.STATE_FREE);
					if (apdat_.save_.ints[AppData.SAVEI_FIRST_SIT] == 1)
					{
						staffHuman.ClearScript();
						staffHuman.visit_ = staffHuman.seat_;
						int[] staffChair = staffHuman.seat_.GetChairPosition(0);
						staffHuman.SetPosition(staffChair[0], staffChair[1], staffHuman.seat_.GetRotateDirect());
						staffHuman.ChangeState(game.Human.STATE_SIT);
						game.Building desk = staffHuman.visit_.GetDesk();
						desk.deskState_ = 1;
						desk.deskOpenFrame_ = 20;
					}
				}
				// SAVEI_FIRST_SIT is cleared after a single spawn pass, so only humans spawned on
				// that call are placed directly in their chairs.
				apdat_.save_.ints[AppData.SAVEI_FIRST_SIT] = 0;
				UpdateExplore();
				// Town spots in a state other than 0 count time_ up to timeMax_. At that point,
				// state 1 shows a completion popup and switches to state 0, and state 2 shows a
				// popup and is evicted through EvictionSpot.
				for (int spotIndex = 0; spotIndex < apdat_.town_.spots_.Size(); spotIndex++)
				{
					game.TownSpot townSpot = (game.TownSpot)apdat_.town_.spots_.ElementAt(spotIndex);
					if (townSpot.state_ == 0)
					{
						continue;
					}
					townSpot.time_++;
					if (townSpot.time_ < townSpot.timeMax_)
					{
						continue;
					}
					if (townSpot.state_ == 1)
					{
						apdat_.AddPopupMessage(0, LT("<co=60,100,200><0></co>が完成!!", townSpot.GetName()));
						townSpot.ChangeState(0);
					}
					else
					{
						if (townSpot.state_ == 2)
						{
							apdat_.AddPopupMessage(0, LT("<co=60,100,200><0></co>が立ち退きました", townSpot.GetName()));
							apdat_.town_.EvictionSpot(townSpot);
						}
					}
				}
				// Projects in state 2 count time_ toward timeMax_. When one finishes, its script
				// runs with the project name, plus the city and leader names when Check(12) is
				// set. The town change is bracketed by BeginWatchTownChange and EndWatchTownChange
				// so the difference can be shown in a form.
				for (int projectIndex = 0; projectIndex < apdat_.projectData_.Length; projectIndex++)
				{
					data.ProjectData project = apdat_.projectData_[projectIndex];
					if (project.state_ != 2)
					{
						continue;
					}
					if ((project.time_ += 1) < project.timeMax_)
					{
						continue;
					}
					apdat_.BeginWatchTownChange();
					data.CityData city = null;
					string projectArgs = project.name_;
					if (project.Check(12))
					{
						city = apdat_.cityData_[project.target_];
						projectArgs = projectArgs + "\t" + city.name_ + "\t" + apdat_.characters_[city.chara_].name_;
					}
					// For Check(4) projects, the target city's leader becomes the talking
					// character before the project script runs.
					if (project.Check(4))
					{
						apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = apdat_.cityData_[project.target_].chara_;
					}
					apdat_.ExecuteScript(project.execsScript_, true, projectArgs, null, 0);
					if (project.Check(8) && !apdat_.CheckAlreadyEvent(160))
					{
						apdat_.ExecEvent(160, apdat_.cityData_[project.target_].name_);
					}
					if (project.Check(8) && !apdat_.CheckAlreadyEvent(323))
					{
						apdat_.ExecEvent(323, apdat_.cityData_[project.target_].name_);
					}
					if (project.Check(4) && !apdat_.CheckAlreadyEvent(324))
					{
						apdat_.ExecEvent(324, apdat_.cityData_[project.target_].name_);
					}
					// A Check(4) project marks itself state 1 and the city state 2. The city's
					// population and land are added to the town, its areas still in state 0 are
					// opened to state 1, and neighboring cities still in state 0 are found. This
					// path uses the city looked up under Check(12).
					if (project.Check(4))
					{
						project.ChangeState(1);
						city.ChangeState(2);
						apdat_.town_.population_ += city.population_;
						apdat_.town_.ExpandLand(city.land_);
						for (int areaIndex = city.areas_.Length - 1; areaIndex >= 0; areaIndex--)
						{
							if (city.areas_[areaIndex] == -1)
							{
								continue;
							}
							data.AreaData area = apdat_.areaData_[city.areas_[areaIndex]];
							if (area.state_ == 0)
							{
								area.ChangeState(1);
							}
						}
						for (int neighborIndex = 0; neighborIndex < city.neighborTable_.Length; neighborIndex++)
						{
							if (!city.neighborTable_[neighborIndex])
							{
								continue;
							}
							data.CityData neighbor = apdat_.cityData_[neighborIndex];
							if (neighbor.state_ == 0)
							{
								neighbor.Find();
							}
						}
					}
					else
					{
						// Other finished projects go to state 3 when Check(2) is set. Otherwise
						// they go to state 4, and a re-appear wait is set while appearCount_ is
						// below reAppearCountMax_.
						if (project.Check(2))
						{
							project.ChangeState(3);
						}
						else
						{
							project.ChangeState(4);
							if (project.appearCount_ < project.reAppearCountMax_)
							{
								// The interval is in days and is turned into calls: a day is 86400
								// seconds and each call advances 540, so an interval of 1 gives
								// 160 calls and 2 gives 320.
								project.reAppearWait_ = project.reAppearInterval_ * 24 * 60 * 60 / 540;
							}
						}
					}
					apdat_.town_.UpdateTargetPopulation();
					apdat_.town_.UpdateCulture();
					// The change form from EndWatchTownChange, if any, is pushed before the
					// per-area forms below, so it appears first in push order.
					SubForm changeForm = apdat_.EndWatchTownChange(LT("<0>を実施", project.name_));
					if (changeForm != null)
					{
						Push(changeForm);
					}
					if (project.Check(4))
					{
						apdat_.ExecEvent(250, city.name_ + "\t" + apdat_.characters_[city.chara_].name_);
						// Each valid area of the merged city is found, and a TYPE_NEW_AREA form is
						// pushed for it, between events 250 and 251.
						for (int newAreaIndex = 0; newAreaIndex < city.areas_.Length; newAreaIndex++)
						{
							if (city.areas_[newAreaIndex] == -1)
							{
								continue;
							}
							data.AreaData newArea = apdat_.areaData_[city.areas_[newAreaIndex]];
							newArea.Find();
							SubForm areaForm = new SubForm(SubForm.TYPE_NEW_AREA);
							areaForm.area_ = newArea;
							Push(areaForm);
						}
						apdat_.ExecEvent(251, city.name_ + "\t" + apdat_.characters_[city.chara_].name_);
					}
					if (project.Check(2) && !apdat_.CheckAlreadyEvent(293))
					{
						apdat_.ExecEvent(293, project.name_);
					}
					// Only one project completes per call, and projects after it in the array are
					// not advanced on this call.
					break;
				}
				int readyIndex = -1;
				// Entries in popupScriptBuffer_ are object[4]: [0] the script, [1] the popup type
				// as a JInteger, [2] the message, and [3] an int[] whose [1] counts down. Every
				// countdown ticks, and the first entry that reaches 0 is remembered.
				for (int bufferIndex = 0; bufferIndex < apdat_.popupScriptBuffer_.Size(); bufferIndex++)
				{
					object[] entry = (object[])apdat_.popupScriptBuffer_.ElementAt(bufferIndex);
					int[] entryInfo = (int[])entry[3];
					if (entryInfo[1] > 0)
					{
						entryInfo[1]--;
					}
					if (readyIndex == -1 && entryInfo[1] <= 0)
					{
						readyIndex = bufferIndex;
					}
				}
				// A ready entry is taken only while no popup message is showing, so buffered
				// scripts come out one at a time, in buffer order.
				if (apdat_.popupMessages_.Size() == 0 && readyIndex != -1)
				{
					object[] readyEntry = (object[])apdat_.popupScriptBuffer_.ElementAt(readyIndex);
					apdat_.popupScriptBuffer_.RemoveElementAt(readyIndex);
					string message = (string)readyEntry[2];
					// The script's second argument is true only when the entry has no message; a
					// message is then shown as a popup. Type 2 shows at BOTTOM_INFO_BAR with
					// info[0] as its last argument, and other types use the short AddPopupMessage.
					apdat_.ExecuteScript((int[])readyEntry[0], java.lang.StringEx.Length(message) == 0, null, null);
					if (java.lang.StringEx.Length(message) > 0)
					{
						int popupType = ((JInteger)readyEntry[1]).IntValue();
						int[] info = (int[])readyEntry[3];
						if (popupType == 2)
						{
							apdat_.AddPopupMessage(popupType, message, -1, -1, BOTTOM_INFO_BAR, 0, true, info[0]);
						}
						else
						{
							apdat_.AddPopupMessage(popupType, message);
						}
					}
				}
				// A delayed event with hour_ set waits without counting until the current hour
				// matches, then clears hour_ to -1 and counts wait_ down from then on. When wait_
				// reaches 0, it runs with its own talking character and args and no talk option.
				for (int eventCount = apdat_.delayEvents_.Size(), eventIndex = 0; eventIndex < eventCount; eventIndex++)
				{
					game.DelayEvent delayed = (game.DelayEvent)apdat_.delayEvents_.ElementAt(eventIndex);
					if (delayed.hour_ != -1)
					{
						if (hour == delayed.hour_)
						{
							delayed.hour_ = -1;
						}
						else
						{
							continue;
						}
					}
					delayed.wait_--;
					if (delayed.wait_ <= 0)
					{
						// The index and the cached count are both decreased after removal, so the
						// next event, which moved into this slot, is not skipped.
						apdat_.delayEvents_.RemoveElementAt(eventIndex);
						eventIndex--;
						eventCount--;
						apdat_.save_.ints[AppData.SAVEI_TALK_CHARA] = delayed.chara_;
						apdat_.save_.ints[AppData.SAVEI_TALK_OPTION] = -1;
						apdat_.ExecuteScript(delayed.script_, true, delayed.args_, delayed.argi_, delayed.line_);
					}
				}
				errLine_ = 13;
				if (frameCount == 0)
				{
					// The finger animations advance and the debug money key is checked only when
					// frameCount is 0.
					apdat_.resCom_.seb[AppData.RESCOM_FINGER_L].Frame();
					apdat_.resCom_.seb[AppData.RESCOM_FINGER_R].Frame();
					if (Config.DEBUG_MONEYUP && canvas_.CheckKeyRepeat(2048))
					{
						apdat_.save_.lngs[AppData.SAVEL_MONEY] += 100000L;
					}
				}
				// Type 1's scan position is reset to 0 on every call, so it is rescanned from its
				// start, while the other types keep their positions between calls.
				apdat_.checkScriptIndex_[1] = 0;
				if (apdat_.checkScriptWait_ > 0)
				{
					apdat_.checkScriptWait_--;
				}
				else
				{
					// After each wait, the types are scanned in order from 1, skipping entries
					// that are already found or whose terms fail. The first entry passing both
					// checks sets a new wait of 40 to 79 calls and stops the scan; its index is
					// not advanced.
					bool found = false;
					int[] checkIndex = apdat_.checkScriptIndex_;
					for (int checkType = 1; checkType < apdat_.checkScriptData_.Length && !found; checkType++)
					{
						data.BaseData[] checkData = apdat_.checkScriptData_[checkType];
						while (checkIndex[checkType] < checkData.Length)
						{
							data.BaseData checkItem = checkData[checkIndex[checkType]];
							if (checkItem.CheckNotFind() && checkItem.CheckTerm())
							{
								apdat_.checkScriptWait_ = 40 + main.Util.Random(40);
								found = true;
								break;
							}
							else
							{
								checkIndex[checkType]++;
							}
						}
					}
				}
				int timeStep = 540;
				// ProgressTime moves the in-game clock by 540 seconds per call.
				ProgressTime(timeStep, frameCount);
				errLine_ = 14;
				// The save layout read below is year in [0], month in [1], week in [2] and seconds
				// in [3]. This flag in [74] is set when [45] differs from the year and this step
				// crosses the end of the day in month 2, week 3.
				if (apdat_.save_.ints[45] != apdat_.save_.ints[0] && apdat_.save_.ints[1] == 2 && apdat_.save_.ints[2] == 3 && apdat_.save_.ints[3] + 540 >= 86400)
				{
					apdat_.save_.ints[74] = 1;
				}
				if (Config.TRIAL_VERSION)
				{
					int year = apdat_.save_.ints[0];
					int month = apdat_.save_.ints[1];
					int week = apdat_.save_.ints[2];
					int seconds = apdat_.save_.ints[3];
					// The trial ends at the first step past year 2, month 2, week 3. For example,
					// seconds at 86000 plus 540 gives 86540, which reaches 86400, so the cutoff
					// triggers. Three talk forms are pushed, and the last one is kept in dialog_
					// so a later call takes the test-limit branch above.
					if (year > 2 || (year == 2 && month > 2) || (year == 2 && month == 2 && week == 3 && seconds + timeStep >= 86400))
					{
						Push(SubForm.MakeTalkForm(0, LT("おつかれさまでした。\nここでLite版は終了となります"), null));
						Push(SubForm.MakeTalkForm(0, LT("なお製品版では年数制限なく心ゆくまでゲームが遊べ、隣町との合併も可能です。"), null));
						Push(SubForm.MakeTalkForm(0, LT("このあと正式版のサイトにアクセスすることが出来ます。"), null));
						dialog_ = SubForm.MakeTalkForm(0, LT("それではまた会いましょう。"), null);
						dialog_.dialogId_ = DLGID_TESTLIMIT;
						return Push(dialog_);
					}
				}
				// The same end-of-week check with save index TOWNLAND_XNUM still 0 and the year at
				// TOWNLAND_YSTEP runs once: it sets that index to 1, saves the system data, starts
				// the event and returns the result of pushing SubForm 16.
				if (apdat_.save_.ints[TOWNLAND_XNUM] == 0 && apdat_.save_.ints[0] == TOWNLAND_YSTEP && apdat_.save_.ints[1] == 2 && apdat_.save_.ints[2] == 3 && apdat_.save_.ints[3] + timeStep >= 86400)
				{
					if (apdat_.save_.ints[74] > 0)
					{
						apdat_.save_.ints[74] = TOWNLAND_H;
					}
					apdat_.save_.ints[TOWNLAND_XNUM] = 1;
					apdat_.sysSave_.ints[11] = 1;
					apdat_.SaveSystem();
					apdat_.ExecEvent(DLGID_RACE_READY, apdat_.save_.strs[0] + "\t" + TOWNLAND_H, null);
					return Push(new SubForm(16));
				}
				// While save_.ints[74] is positive, the yearly cost countdown runs. When it
				// reaches 0, the reporters' upkeep is charged through event 193 with the negative
				// amount, and the year of that charge is stored.
				if (apdat_.save_.ints[74] > 0)
				{
					if ((apdat_.save_.ints[AppData.SAVEI_YEAR_COST_EVENT] -= 1) <= 0)
					{
						int upkeep = apdat_.GetReportersUpkeep();
						apdat_.ExecEvent(193, YEN(upkeep, "万円"), new int[]{-upkeep});
						apdat_.save_.ints[AppData.SAVEI_LASTYEAR_STAFF_COST] = apdat_.save_.ints[AppData.SAVEI_YEAR];
						if (!apdat_.CheckAlreadyEvent(302))
						{
							apdat_.ExecEvent(302, YEN(upkeep, "万円"), new int[]{upkeep});
						}
					}
				}
				errLine_ = 15;
				// When the form is not active, the call returns true here and skips the rest of
				// the simulation, the input read and the scroll.
				if (!Active())
				{
					return true;
				}
				errLine_ = 133;
				// While SAVEI_PROJECT_NOEXEC is not -1 and the city flag is set, it counts calls.
				// At 3600 it runs event 312 and is set to -1, which stops the count.
				if (apdat_.save_.ints[AppData.SAVEI_PROJECT_NOEXEC] != -1 && apdat_.Check(AppData.FLAG_CITY))
				{
					apdat_.save_.ints[AppData.SAVEI_PROJECT_NOEXEC]++;
					if (apdat_.save_.ints[AppData.SAVEI_PROJECT_NOEXEC] >= 3600)
					{
						apdat_.ExecEvent(312);
						apdat_.save_.ints[AppData.SAVEI_PROJECT_NOEXEC] = -1;
					}
				}
				// SAVEI_HORAGAI counts down while it is 0 or more. The chief is called when the
				// counter hits 0 with no human on the map, or hits 20 with one present, so a chief
				// already on the map is handled earlier in the countdown.
				if (apdat_.save_.ints[AppData.SAVEI_HORAGAI] >= 0)
				{
					apdat_.save_.ints[AppData.SAVEI_HORAGAI]--;
					data.Character chief = apdat_.characters_[apdat_.charaBririlin_];
					game.Human chiefHuman = apdat_.SearchHuman(chief.id_);
					if ((chiefHuman == null && apdat_.save_.ints[AppData.SAVEI_HORAGAI] == 0) || (chiefHuman != null && apdat_.save_.ints[AppData.SAVEI_HORAGAI] == 20))
					{
						if (chief.state_ == 0)
						{
							chief.ChangeState(1);
						}
						game.Building office = (game.Building)apdat_.map_.modelTypeTable_[3].FirstElement();
						int direction = office.GetRotateDirect();
						int chipX;
						int chipY;
						// The target chip is one step outside the office along its facing. With
						// direction 2 it is one row below, in the middle column; for width 3 that
						// is xi_ - 1. Other directions use one column right, in the middle row.
						// Facing (direction + 2) % 4 turns the chief to the opposite side from the
						// office's rotation.
						if (direction == 2)
						{
							chipX = office.mapchip_.xi_ - (office.GetWidthNum() - 1) / 2;
							chipY = office.mapchip_.yi_ + 1;
						}
						else
						{
							chipX = office.mapchip_.xi_ + 1;
							chipY = office.mapchip_.yi_ - (office.GetHeightNum() - 1) / 2;
						}
						MapChip chip = apdat_.map_.mapchips_[chipY][chipX];
						// A chief not in state 2 is created at the entrance if needed and sent to
						// the chip to run the employ command, unless that script is already
						// queued. A chief in state 2 with a human present is sent to run the talk
						// command instead. Both need CheckTalkChiefPossible.
						if (chief.state_ != 2)
						{
							if (apdat_.CheckTalkChiefPossible())
							{
								if (chiefHuman == null)
								{
									chiefHuman = apdat_.CreateHuman(game.Human.TYPE_STAFF, chief.id_);
									game.Building entranceBuilding = (game.Building)apdat_.map_.modelTable_[(int)map.MapData.Type.BUILDING].FirstElement();
									int[] entranceCenter = entranceBuilding.mapchip_.GetCenter();
									chiefHuman.SetPosition(entranceCenter[0], entranceCenter[1], 0);
								}
								chiefHuman.ChangeState(game.Human.STATE_FREE);
								chiefHuman.SetSeat(null);
								if (chiefHuman.SearchScript(game.Human.SCRIPT_EMPLOY) == -1)
								{
									chiefHuman.ClearScript();
									chiefHuman.AddCommandMoveRoute(chip.GetCenter());
									chiefHuman.AddCommandRotate((direction + 2) % 4);
									chiefHuman.AddCommandEmploy();
								}
							}
						}
						else
						{
							if (apdat_.CheckTalkChiefPossible() && chiefHuman != null)
							{
								chiefHuman.ClearScript();
								chiefHuman.ChangeState(game.Human.STATE_FREE);
								chiefHuman.AddCommandMoveRoute(chip.GetCenter());
								chiefHuman.AddCommandRotate((direction + 2) % 4);
								chiefHuman.AddCommandBririlinTalk();
							}
						}
					}
				}
				game.Human currentHuman = null;
				int humanPos = -1;
				// Humans are controlled from last to first. On an exception, the failing index and
				// character are logged when Config.PRINT is set, and the exception is thrown
				// again.
				try
				{
					humanPos = apdat_.allHumans_.Size() - 1;
					for (; humanPos >= 0; humanPos--)
					{
						game.Human controlled = (game.Human)apdat_.allHumans_.ElementAt(humanPos);
						currentHuman = controlled;
						controlled.Control(-1, 1f);
					}
				}
				catch (System.Exception ex)
				{
					if (Config.PRINT)
					{
						Log.Info(ex);
						Log.Info("human.control[" + humanPos + "]でｴﾗｰが発生", null);
						Log.Info(string.Empty + currentHuman.characterIndex_ + ":" + ((currentHuman.GetCharacter() == null) ? "null" : currentHuman.GetCharacter().name_), null);
					}
					throw ex;
				}
				errLine_ = 134;
				// Each human's Update reports whether it stays. Humans that report false are
				// collected and removed only after the loop, and the others record their
				// positions.
				java.util.Vector removed = null;
				try
				{
					humanPos = apdat_.allHumans_.Size() - 1;
					for (; humanPos >= 0; humanPos--)
					{
						game.Human updated = (game.Human)apdat_.allHumans_.ElementAt(humanPos);
						currentHuman = updated;
						bool alive = updated.Update(-1);
						if (!alive)
						{
							if (removed == null)
							{
								removed = new java.util.Vector();
							}
							removed.AddElement(updated);
						}
						else
						{
							updated.RecordPosition();
						}
					}
				}
				catch (System.Exception ex)
				{
					if (Config.PRINT)
					{
						Log.Info(ex);
						Log.Info("human.update[" + humanPos + "]でｴﾗｰが発生", null);
						Log.Info(string.Empty + currentHuman.characterIndex_ + ":" + ((currentHuman.GetCharacter() == null) ? "null" : currentHuman.GetCharacter().name_), null);
					}
					throw ex;
				}
				errLine_ = 135;
				if (removed != null)
				{
					for (int removeIndex = 0; removeIndex < removed.Size(); removeIndex++)
					{
						// A failure while removing one human is swallowed so the rest are still
						// removed.
						try
						{
							apdat_.RemoveHuman((game.Human)removed.ElementAt(removeIndex));
						}
						catch (System.Exception)
						{
						}
					}
				}
				// map_.update_ is false while buildings update and true again afterwards. A
				// building whose Update throws is dropped from updateBuildings_, and the index
				// steps back so the next building is not skipped.
				apdat_.map_.update_ = false;
				for (int buildingIndex = 0; buildingIndex < apdat_.map_.updateBuildings_.Size(); buildingIndex++)
				{
					try
					{
						game.Building building = (game.Building)apdat_.map_.updateBuildings_.ElementAt(buildingIndex);
						building.Update();
					}
					catch (System.Exception)
					{
						apdat_.map_.updateBuildings_.RemoveElementAt(buildingIndex);
						buildingIndex--;
					}
				}
				apdat_.map_.update_ = true;
				// The magazine in production, state 1, is advanced below: effect counters, serial
				// parameter gains, work progress and phase triggers.
				if (apdat_.magazine_ != null && apdat_.magazine_.state_ == 1)
				{
					game.Magazine making = apdat_.magazine_;
					for (int effIndex = 0; effIndex < making.paramEff_.Length; effIndex++)
					{
						for (int effSub = 0; effSub < making.paramEff_[effIndex].Length; effSub++)
						{
							// Like pointEffectFrame_, each nonzero effect counter runs up to 9 and
							// wraps to 0, where it rests until set again.
							if (making.paramEff_[effIndex][effSub] != 0)
							{
								making.paramEff_[effIndex][effSub] = (making.paramEff_[effIndex][effSub] + 1) % 10;
							}
						}
					}
					// A serial parameter gain is spread over calls. Every second call moves it by
					// a step sized to what remains: 5 above 50, 4 above 40, 3 above 30, 2 above
					// 20, else 1, never more than remains. For example, -57 applies -5 and leaves
					// -52. Slots with type -1 or nothing left are skipped.
					for (int serialIndex = 0; serialIndex < making.serialParamUp_.Length; serialIndex++)
					{
						if (making.serialParamUp_[serialIndex][0] == -1 || making.serialParamUp_[serialIndex][1] == 0)
						{
							continue;
						}
						int[] paramUp = making.serialParamUp_[serialIndex];
						making.serialParamFrame_[serialIndex]++;
						if (making.serialParamFrame_[serialIndex] % 2 == 0)
						{
							int remaining = Math.Abs(paramUp[1]);
							int step = 1;
							if (remaining > 50)
							{
								step = 5;
							}
							else
							{
								if (remaining > 40)
								{
									step = 4;
								}
								else
								{
									if (remaining > 30)
									{
										step = 3;
									}
									else
									{
										if (remaining > 20)
										{
											step = 2;
										}
										else
										{
											step = 1;
										}
									}
								}
							}
							step = AppData.ClampMax(step, remaining);
							if (paramUp[1] < 0)
							{
								step = -step;
							}
							paramUp[1] -= step;
							making.ParamUp(paramUp[0], step);
						}
					}
					// Only feature and advertising chargers who are sitting count as workers, and
					// the same person counts twice if listed in both.
					int featureWorkers = 0;
					int advertiseWorkers = 0;
					int[] featureChargers = apdat_.GetFeatureChargers();
					for (int featureIndex = 0; featureIndex < featureChargers.Length; featureIndex++)
					{
						game.Human featureHuman = apdat_.SearchHuman(featureChargers[featureIndex]);
						if (featureHuman != null && featureHuman.state_ == game.Human.STATE_SIT)
						{
							featureWorkers++;
						}
					}
					int[] advertiseChargers = apdat_.GetAdvertiseChargers();
					for (int advertiseIndex = 0; advertiseIndex < advertiseChargers.Length; advertiseIndex++)
					{
						game.Human advertiseHuman = apdat_.SearchHuman(advertiseChargers[advertiseIndex]);
						if (advertiseHuman != null && advertiseHuman.state_ == game.Human.STATE_SIT)
						{
							advertiseWorkers++;
						}
					}
					int workers = featureWorkers + advertiseWorkers;
					// Progress per call follows the number of workers: 0 gives 0, 1 to 2 give 10,
					// 3 to 4 give 15, 5 to 6 give 20, and more give 25. A pending phase sets it to
					// 0, so work pauses until the phase is handled.
					if (making.featureProcess_ == 1)
					{
						int progress = 0;
						if (workers <= 0)
						{
							progress = 0;
						}
						else
						{
							if (workers <= 2)
							{
								progress = 10;
							}
							else
							{
								if (workers <= 4)
								{
									progress = 15;
								}
								else
								{
									if (workers <= 6)
									{
										progress = 20;
									}
									else
									{
										progress = 25;
									}
								}
							}
						}
						if (making.phaseResearve_ != -1)
						{
							progress = 0;
						}
						// Each active serial wait counts down. At 1, event 180 runs once with the
						// serial name. At 0, the serial's level is stored, and effect types 2, 3
						// and 4 queue a gain to parameters 0, 1 and 2 with effect[1] as the
						// amount.
						for (int serialSlot = 0; serialSlot < making.serialWait_.Length; serialSlot++)
						{
							if (making.serials_[serialSlot] == -1 || making.serialWait_[serialSlot] == -1 || making.serialWait_[serialSlot] == 0)
							{
								continue;
							}
							data.SerialData serial = apdat_.serialData_[making.serials_[serialSlot]];
							making.serialWait_[serialSlot]--;
							if (making.serialWait_[serialSlot] == 1 && !apdat_.CheckAlreadyEvent(180))
							{
								apdat_.ExecEvent(180, serial.name_);
							}
							if (making.serialWait_[serialSlot] == 0)
							{
								making.serialLevel_[serialSlot] = serial.level_;
								int[] effect = serial.GetEffect();
								int effectType = effect[0];
								if (effectType == 2 || effectType == 3 || effectType == 4)
								{
									int paramType = 0;
									if (effectType == 2)
									{
										paramType = 0;
									}
									if (effectType == 3)
									{
										paramType = 1;
									}
									if (effectType == 4)
									{
										paramType = 2;
									}
									making.serialParamUp_[serialSlot][0] = paramType;
									making.serialParamUp_[serialSlot][1] = effect[1];
									making.serialParamFrame_[serialSlot] = 0;
								}
							}
						}
						if (progress > 0)
						{
							// Only on the first progress call of a feature, one random advertising
							// charger in state 1 with energy above 4 may show balloon 14. That
							// happens when its hide counter is over 10000 or on a 1-in-3 chance.
							if (making.featureTime_ == 0)
							{
								java.util.Vector talkers = new java.util.Vector();
								for (int talkerIndex = 0; talkerIndex < advertiseChargers.Length; talkerIndex++)
								{
									game.Human talker = apdat_.SearchHuman(advertiseChargers[talkerIndex]);
									if (talker != null && talker.state_ == 1 && apdat_.characters_[advertiseChargers[talkerIndex]].energy_ > 4)
									{
										talkers.AddElement(talker);
									}
								}
								if (talkers.Size() > 0)
								{
									if (apdat_.fukidashiHideFrame_[14] > 10000 || main.Util.Random(3) == 0)
									{
										game.Human chosenTalker = (game.Human)talkers.ElementAt(main.Util.Random(talkers.Size()));
										chosenTalker.SetFukidashi(14, 20, 2 + main.Util.Random(10));
									}
								}
							}
							int prevTime = making.featureTime_;
							// featureTime_ is capped at featureTimeMax_, and percentages are taken
							// with integer division. For example, with a max of 1000, going from
							// 390 to 405 moves the percent from 39 to 40.
							making.featureTime_ = AppData.ClampMax(making.featureTime_ + progress, making.featureTimeMax_);
							if (prevTime != making.featureTime_)
							{
								int prevPercent = prevTime * 100 / making.featureTimeMax_;
								int percent = making.featureTime_ * 100 / making.featureTimeMax_;
								for (int recvIndex = 0; recvIndex < making.serials_.Length; recvIndex++)
								{
									if (making.serials_[recvIndex] == -1)
									{
										continue;
									}
									data.SerialData recvSerial = apdat_.serialData_[making.serials_[recvIndex]];
									// A serial is delivered when its percent in serialRecv_ is
									// crossed on this call. It gains experience unless it is at
									// max level, and its wait is set to 10 so the countdown above
									// applies its effect.
									if (prevPercent < making.serialRecv_[recvIndex] && making.serialRecv_[recvIndex] <= percent)
									{
										if (!recvSerial.CheckLevelMax())
										{
											recvSerial.exp_ += recvSerial.GetExpUp();
											if (recvSerial.exp_ >= recvSerial.GetNextExp())
											{
												recvSerial.LevelUp();
											}
										}
										apdat_.AddPopupMessage(0, LT("<co=60,100,200><0></co>が届きました", recvSerial.name_));
										making.serialWait_[recvIndex] = 10;
									}
								}
								// Tasks are walked backwards so removal is safe. A crossed task is
								// removed first, then gives experience to the theme (type 0) or
								// keyword (type 1) unless it is at max level.
								for (int taskIndex = making.experienceTask_.Size() - 1; taskIndex >= 0; taskIndex--)
								{
									int[] task = (int[])making.experienceTask_.ElementAt(taskIndex);
									if (prevPercent < task[0] && task[0] <= percent)
									{
										making.experienceTask_.RemoveElementAt(taskIndex);
										if (task[1] == 0)
										{
											data.ThemeData theme = apdat_.themeData_[making.theme_];
											if (theme.CheckLevelMax())
											{
												continue;
											}
											theme.exp_ += theme.GetExpUp();
											if (theme.exp_ >= theme.GetNextExp())
											{
												theme.LevelUp();
											}
										}
										else
										{
											if (task[1] == 1)
											{
												data.KeywordData keyword = apdat_.keywordData_[making.keyword_];
												if (keyword.CheckLevelMax())
												{
													continue;
												}
												keyword.exp_ += keyword.GetExpUp();
												if (keyword.exp_ >= keyword.GetNextExp())
												{
													keyword.LevelUp();
												}
											}
										}
									}
								}
								// Phase 0 is set on crossing 40 percent and phase 1 on crossing
								// 80; phase 2 is set when the feature reaches its max. The chain
								// is exclusive, so a step crossing several marks sets only the
								// first, and the next mark waits for a later progress step.
								if (prevPercent < 40 && 40 <= percent)
								{
									making.phaseResearve_ = 0;
									making.phaseResearveFrame_ = 0;
								}
								else
								{
									if (prevPercent < 80 && 80 <= percent)
									{
										making.phaseResearve_ = 1;
										making.phaseResearveFrame_ = 0;
									}
									else
									{
										if (making.featureTime_ >= making.featureTimeMax_)
										{
											making.phaseResearve_ = 2;
											making.phaseResearveFrame_ = 0;
										}
									}
								}
							}
						}
					}
					// When the feature process is 2, params_[3] is 0 or less and no phase is
					// pending, sitting staff in state 1 with empty scripts celebrate. One of them
					// speaks, and phase 3 is set.
					if (making.featureProcess_ == 2 && making.params_[3] <= 0 && making.phaseResearve_ == -1)
					{
						java.util.Vector present = new java.util.Vector();
						for (int presentIndex = 0; presentIndex < apdat_.characters_.Length; presentIndex++)
						{
							data.Character presentChara = apdat_.characters_[presentIndex];
							if (presentChara.state_ != 2)
							{
								continue;
							}
							game.Human presentHuman = apdat_.SearchHuman(presentChara.id_);
							if (presentHuman != null && presentHuman.state_ == game.Human.STATE_SIT && present.IndexOf(presentHuman) == -1)
							{
								present.AddElement(presentHuman);
							}
						}
						java.util.Vector happy = new java.util.Vector();
						for (int happyIndex = 0; happyIndex < present.Size(); happyIndex++)
						{
							game.Human member = (game.Human)present.ElementAt(happyIndex);
							if (member.CheckLowPriorityAction() || member.SearchScript(16) != -1)
							{
								member.ClearScript();
							}
							if (member.state_ == 1 && member.script_.Size() == 0)
							{
								member.AddCommandHappy();
								happy.AddElement(member);
								member.fukidashiNo_ = -1;
							}
						}
						if (happy.Size() > 0)
						{
							game.Human happySpeaker = (game.Human)happy.ElementAt(main.Util.Random(happy.Size()));
							happySpeaker.SetFukidashi(0, 20);
						}
						making.phaseResearve_ = 3;
						making.phaseResearveFrame_ = 0;
					}
					making.challengeFrame_++;
				}
				// A pending phase waits for the office to be ready. Staff with a report script,
				// staff that CheckFire with a writing, phone or operate script, and staff whose
				// first script is talk or happy keep it not ready. Other work scripts are cleared.
				// Seated humans 0 and 1 have their scripts cleared, and serial gains must be
				// finished.
				if (apdat_.CheckMakingMagazine() && apdat_.magazine_.phaseResearve_ != -1)
				{
					game.Magazine phaseMagazine = apdat_.magazine_;
					bool ready = true;
					for (int staffPos = 0; staffPos < apdat_.humans_[game.Human.TYPE_STAFF].Size(); staffPos++)
					{
						game.Human staff = (game.Human)apdat_.humans_[game.Human.TYPE_STAFF].ElementAt(staffPos);
						if (staff.state_ != game.Human.STATE_FREE && staff.state_ != game.Human.STATE_SIT)
						{
							continue;
						}
						if (staff.state_ == game.Human.STATE_SIT && staff.CheckLowPriorityAction())
						{
							staff.ClearScript();
						}
						int reportScript = staff.SearchScript(game.Human.SCRIPT_REPORT);
						if (reportScript != -1)
						{
							ready = false;
						}
						else
						{
							int[] script = staff.GetScript(game.Human.SCRIPT_WRITE);
							if (script == null)
							{
								script = staff.GetScript(game.Human.SCRIPT_PHONE);
							}
							if (script == null)
							{
								script = staff.GetScript(game.Human.SCRIPT_OPERATE);
							}
							if (script != null)
							{
								if (staff.CheckFire())
								{
									ready = false;
									continue;
								}
								staff.ClearScript();
							}
							int firstScript = staff.GetFirstScriptId();
							if (firstScript == game.Human.SCRIPT_TALK || firstScript == game.Human.SCRIPT_HAPPY)
							{
								ready = false;
							}
						}
					}
					game.Human npc1Human = apdat_.SearchHuman(1);
					if (npc1Human != null && npc1Human.state_ == game.Human.STATE_SIT)
					{
						npc1Human.ClearScript();
					}
					game.Human npc0Human = apdat_.SearchHuman(0);
					if (npc0Human != null && npc0Human.state_ == game.Human.STATE_SIT)
					{
						npc0Human.ClearScript();
					}
					if (!phaseMagazine.CheckSerialParamEmpty())
					{
						ready = false;
					}
					// The phase runs only after 30 calls in a row in which everything was ready;
					// any not-ready call resets the count to 0.
					if (ready)
					{
						phaseMagazine.phaseResearveFrame_++;
					}
					else
					{
						phaseMagazine.phaseResearveFrame_ = 0;
					}
					if (phaseMagazine.phaseResearveFrame_ >= 30)
					{
						// Characters count as available when in state 1 with Check(8), or in state
						// 2 and not exploring. Without any, phases 0 and 1 stay pending with the
						// count still at 30 or more, so they are retried on each later ready call.
						bool waiting = false;
						int available = 0;
						for (int availIndex = 0; availIndex < apdat_.characters_.Length; availIndex++)
						{
							data.Character availChara = apdat_.characters_[availIndex];
							if ((availChara.state_ == 1 && availChara.Check(8)) || (availChara.state_ == 2 && !availChara.CheckExplorer()))
							{
								available++;
							}
						}
						java.util.Vector candidates = null;
						int explorers = 0;
						if (phaseMagazine.phaseResearve_ == 0 || phaseMagazine.phaseResearve_ == 1)
						{
							candidates = new java.util.Vector();
							for (int candidateIndex = 0; candidateIndex < apdat_.characters_.Length; candidateIndex++)
							{
								data.Character candidate = apdat_.characters_[candidateIndex];
								if (candidate.state_ == 2)
								{
									if (candidate.CheckExplorer())
									{
										explorers++;
									}
									else
									{
										candidates.AddElement(candidate);
									}
								}
							}
						}
						if (phaseMagazine.phaseResearve_ == 0)
						{
							if (available <= 0)
							{
								waiting = true;
							}
							else
							{
								// If exactly one non-explorer is present while someone is
								// exploring, that character is picked directly with form 32 or 33,
								// and arg1_ 1, and saved as the last cover or writer. Otherwise
								// selection form 30 or 31 is pushed.
								if (candidates.Size() == 1 && explorers > 0)
								{
									data.Character researcher = (data.Character)candidates.FirstElement();
									SubForm researchForm = new SubForm(32);
									researchForm.magazine_ = apdat_.magazine_;
									researchForm.chara_ = researcher;
									researchForm.arg1_ = 1;
									Push(researchForm);
									apdat_.save_.ints[AppData.SAVEI_LAST_COVER] = researcher.id_;
								}
								else
								{
									SubForm selectForm = new SubForm(30);
									selectForm.magazine_ = phaseMagazine;
									Push(selectForm);
								}
							}
						}
						else
						{
							if (phaseMagazine.phaseResearve_ == 1)
							{
								if (available <= 0)
								{
									waiting = true;
								}
								else
								{
									if (candidates.Size() == 1 && explorers > 0)
									{
										data.Character reviewer = (data.Character)candidates.FirstElement();
										SubForm reviewForm = new SubForm(33);
										reviewForm.magazine_ = apdat_.magazine_;
										reviewForm.chara_ = reviewer;
										reviewForm.arg1_ = 1;
										Push(reviewForm);
										apdat_.save_.ints[AppData.SAVEI_LAST_WRITER] = reviewer.id_;
									}
									else
									{
										SubForm reviewSelectForm = new SubForm(31);
										reviewSelectForm.magazine_ = phaseMagazine;
										Push(reviewSelectForm);
									}
								}
							}
							else
							{
								// Phase 2 moves the feature and advertising processes to 2. If
								// params_[3] is still positive, event 303 runs the first time and
								// event 128 on later times.
								if (phaseMagazine.phaseResearve_ == 2)
								{
									phaseMagazine.SetFeatureProcess(2);
									phaseMagazine.SetAdvertiseProcess(2);
									if (phaseMagazine.params_[3] > 0)
									{
										if (!apdat_.CheckAlreadyEvent(303))
										{
											apdat_.ExecEvent(303);
										}
										else
										{
											apdat_.ExecEvent(128);
										}
									}
								}
								else
								{
									// Phase 3 completes the magazine. apdat_.magazine_ is cleared,
									// both processes are reset to 0, and a TYPE_MAGAZINE_FINISH
									// form is pushed for it.
									if (phaseMagazine.phaseResearve_ == 3)
									{
										apdat_.ExecEvent(123, phaseMagazine.GetName());
										phaseMagazine = apdat_.magazine_;
										apdat_.magazine_ = null;
										phaseMagazine.SetFeatureProcess(0);
										phaseMagazine.SetAdvertiseProcess(0);
										SubForm finishForm = new SubForm(SubForm.TYPE_MAGAZINE_FINISH);
										finishForm.magazine_ = phaseMagazine;
										Push(finishForm);
									}
								}
							}
						}
						// Any handled phase is cleared with its counter. A waiting phase keeps
						// both.
						if (!waiting)
						{
							phaseMagazine.phaseResearve_ = -1;
							phaseMagazine.phaseResearveFrame_ = 0;
						}
					}
				}
				// Only the first three magazines advance. They pass through states 3, 4, 5 and 6
				// and then back to 0.
				for (int magIndex = 0; magIndex < apdat_.magazines_.Size() && magIndex < 3; magIndex++)
				{
					game.Magazine mag = (game.Magazine)apdat_.magazines_.ElementAt(magIndex);
					int magState = (mag == null ? -1 : mag.state_);
					if (magState == 3)
					{
						// State 3 animates printing objects. Each is an int[] with [0] kind, [1]
						// subkind, [2] X, [4] pose, [5] frame and [8] age. Kind 0 walks in until
						// the X of GetObject(2), poses from time 10 to 24, loops pose 26 until
						// endTime, then reverses and walks out.
						int startTime = 25;
						int endTime = mag.timeMax_ - 45;
						for (int objIndex = mag.objects_.Size() - 1; objIndex >= 0; objIndex--)
						{
							int[] obj = (int[])mag.objects_.ElementAt(objIndex);
							if (obj[0] == 0)
							{
								if (mag.time_ < startTime - 15)
								{
									int[] stopObj = mag.GetObject(2);
									obj[2] -= 2;
									obj[4] = 8;
									obj[5] = apdat_.GetBodyFrame(obj[4], obj[8]);
									if (obj[2] < stopObj[2])
									{
										obj[2] = stopObj[2];
										obj[4] = 4;
										obj[5] = 0;
									}
								}
								else
								{
									if (mag.time_ < startTime - 10)
									{
										obj[4] = 4;
										obj[5] = 0;
									}
									else
									{
										if (mag.time_ < startTime - 5)
										{
											obj[4] = 5;
											obj[5] = 0;
										}
										else
										{
											if (mag.time_ < startTime)
											{
												obj[4] = 26;
												obj[5] = 1;
											}
											else
											{
												if (mag.time_ < endTime)
												{
													obj[4] = 26;
													// The looping frame cycles 1, 2, 3, changing every
													// two calls of obj[8].
													obj[5] = 1 + obj[8] / 2 % 3;
												}
												else
												{
													if (mag.time_ < endTime + 5)
													{
														obj[4] = 5;
														obj[5] = 0;
													}
													else
													{
														if (mag.time_ < endTime + 10)
														{
															obj[4] = 4;
															obj[5] = 0;
														}
														else
														{
															obj[2] -= 2;
															obj[4] = 8;
															obj[5] = apdat_.GetBodyFrame(obj[4], obj[8]);
														}
													}
												}
											}
										}
									}
								}
								bool spawn = true;
								// After endTime, the object added at start + 1 is removed at end +
								// 1 and the one from start + 3 at end + 3; from end + 5 on,
								// spawning stops.
								if (mag.time_ >= endTime)
								{
									int elapsedEnd = mag.time_ - endTime;
									if (elapsedEnd == 1)
									{
										mag.objects_.RemoveElement(mag.GetObject(1, 0));
									}
									else
									{
										if (elapsedEnd == 3)
										{
											mag.objects_.RemoveElement(mag.GetObject(1, 1));
										}
										else
										{
											if (elapsedEnd >= 5)
											{
												spawn = false;
											}
										}
									}
								}
								if (mag.time_ < endTime && spawn)
								{
									// Before endTime, subkind 0 is added at start + 1 and subkind
									// 1 at start + 3, and from start + 5 a subkind 2 is added
									// every 3 calls: 5, 8, 11 and so on.
									int elapsedStart = mag.time_ - startTime;
									if (elapsedStart == 1)
									{
										mag.AddObject(1, 0, 0, 0, 46, 0);
									}
									else
									{
										if (elapsedStart == 3)
										{
											mag.AddObject(1, 1, 0, 0, 46, 3);
										}
										else
										{
											if (elapsedStart >= 5 && (elapsedStart - 5) % 3 == 0)
											{
												mag.AddObject(1, 2, 0, 0, 46, 6);
											}
										}
									}
								}
							}
							else
							{
								if (obj[0] == 1)
								{
									// Subkind 0 loops frames 0 to 2, and subkind 1 loops frames 3
									// to 5. Other kind-1 objects slide left by 3 and are removed
									// below -60.
									if (obj[1] == 0)
									{
										obj[5]++;
										if (obj[5] >= 3)
										{
											obj[5] = 0;
										}
									}
									else
									{
										if (obj[1] == 1)
										{
											obj[5]++;
											if (obj[5] >= 6)
											{
												obj[5] = 3;
											}
										}
										else
										{
											obj[2] -= 3;
											if (obj[2] < -60)
											{
												mag.objects_.RemoveElementAt(objIndex);
											}
										}
									}
								}
							}
							obj[8]++;
						}
						if ((mag.time_ += 1) >= mag.timeMax_)
						{
							// When printing ends, the release time is set in calls. Both times are
							// in seconds from ((year*12 + month)*4 + week) days. date_ packs
							// year*1000 + month*10 + week, so 2013 is year 2, month 1, week 3. The
							// gap divided by 540 becomes timeMax_ for state 4.
							int now = ((apdat_.save_.ints[AppData.SAVEI_YEAR] * 12 + apdat_.save_.ints[AppData.SAVEI_MONTH]) * 4 + apdat_.save_.ints[AppData.SAVEI_WEEK]) * 24 * 60 * 60 + apdat_.save_.ints[AppData.SAVEI_TIME];
							int release = ((mag.date_ / 1000 * 12 + mag.date_ % 1000 / 10) * 4 + mag.date_ % 10) * 24 * 60 * 60;
							int frames = (release - now) / 540;
							mag.time_ = 0;
							mag.timeMax_ = frames;
							mag.ChangeState(4);
							mag.objects_ = new java.util.Vector();
						}
					}
					else
					{
						if (magState == 4)
						{
							// State 4 waits until today's packed date reaches date_. It then sets
							// up eight empty chart slots, decides the sales, and enters state 5.
							int today = apdat_.save_.ints[AppData.SAVEI_YEAR] * 1000 + apdat_.save_.ints[AppData.SAVEI_MONTH] * 10 + apdat_.save_.ints[AppData.SAVEI_WEEK];
							if (today >= mag.date_)
							{
								mag.time_ = 0;
								mag.timeMax_ = 640;
								mag.chartSale_ = new int[8];
								mag.chartSaleMax_ = new int[8];
								mag.publicityChartSaleBonus_ = new int[8];
								mag.DecideChartSale();
								mag.ChangeState(5);
							}
						}
						else
						{
							if (magState == 5 || magState == 6)
							{
								if (magState == 5)
								{
									// State 5 fills chart slots one by one while the slot index is
									// in range and its max is not -1. Each call adds 540 to the
									// slot time, and event 285 shows a fixed ten-value chart once
									// the time reaches 21600.
									if (mag.chartIndex_ < mag.chartSaleMax_.Length && mag.chartSaleMax_[mag.chartIndex_] != -1)
									{
										mag.chartTime_ += 540;
										if (!apdat_.CheckAlreadyEvent(285) && mag.chartTime_ >= 21600)
										{
											apdat_.ExecEvent(285);
											int[] chart = new int[10];
											chart[1] = 3;
											chart[0] = 5;
											chart[3] = 9;
											chart[2] = 9;
											chart[5] = 8;
											chart[4] = 10;
											chart[7] = 8;
											chart[6] = 8;
											chart[9] = 6;
											chart[8] = 4;
											SubForm chartForm = new SubForm(35);
											chartForm.list1_ = chart;
											Push(chartForm);
										}
										// publicityBonus_ drops by 1 every 20 calls while it is
										// positive.
										if (mag.publicityBonus_ > 0)
										{
											if ((mag.publicityDecreaseFrame_ += 1) >= 20)
											{
												mag.publicityBonus_--;
												mag.publicityDecreaseFrame_ = 0;
											}
										}
										int chartFrames = mag.chartTime_ / 540;
										// At 120 calls into the first slot, a negative typoFall_
										// changes subscribers by that amount and divides the later
										// slot maxima by 5. Otherwise, a run of same theme,
										// keyword and area magazines is checked.
										if (mag.chartIndex_ == 0 && chartFrames == 120)
										{
											if (mag.typoFall_ < 0)
											{
												apdat_.ExecEvent(297);
												SubForm typoForm = apdat_.ChangeSubscribers(mag.typoFall_);
												if (typoForm != null)
												{
													Push(typoForm);
												}
												for (int typoIndex = mag.chartIndex_ + 1; typoIndex < mag.chartSaleMax_.Length; typoIndex++)
												{
													mag.chartSaleMax_[typoIndex] /= 5;
												}
											}
											else
											{
												// sameCount starts at 1 and counts magazines from
												// index 1 onward that match this one, stopping at
												// the first mismatch. At 3 or more, subscribers
												// change by 2 - sameCount, for example -1 at 3, and
												// later slot maxima are divided by 2, 3, 4 or 5 for
												// runs of 3, 4, 5, or more.
												int sameCount = 1;
												for (int otherMagIndex = 1; otherMagIndex < apdat_.magazines_.Size(); otherMagIndex++)
												{
													game.Magazine otherMag = (game.Magazine)apdat_.magazines_.ElementAt(otherMagIndex);
													if (otherMag.theme_ == mag.theme_ && otherMag.keyword_ == mag.keyword_ && otherMag.area_ == mag.area_)
													{
														sameCount++;
														continue;
													}
													else
													{
														break;
													}
												}
												if (sameCount >= 3)
												{
													apdat_.ExecEvent(296);
													SubForm sameForm = apdat_.ChangeSubscribers(2 - sameCount);
													if (sameForm != null)
													{
														Push(sameForm);
													}
													for (int sameIndex = mag.chartIndex_ + 1; sameIndex < mag.chartSaleMax_.Length; sameIndex++)
													{
														if (sameCount == 3)
														{
															mag.chartSaleMax_[sameIndex] /= 2;
														}
														else
														{
															if (sameCount == 4)
															{
																mag.chartSaleMax_[sameIndex] /= 3;
															}
															else
															{
																if (sameCount == 5)
																{
																	mag.chartSaleMax_[sameIndex] /= 4;
																}
																else
																{
																	mag.chartSaleMax_[sameIndex] /= 5;
																}
															}
														}
													}
												}
											}
										}
										if (mag.chartTime_ > mag.GetChartTime() || (mag.chartUpdate_ += 1) % 1 == 0)
										{
											// The gain is the eased sales target for this slot's
											// time plus publicity already credited, minus sales
											// already counted. The publicity bonus maps through
											// Easing to a percent of that gain and is added on
											// top. Only a positive gain is booked.
											int gain = mag.publicityChartSaleBonus_[mag.chartIndex_] + Graph.Easing(0, mag.chartSaleMax_[mag.chartIndex_], mag.GetChartTime(), mag.chartTime_, 25);
											gain -= mag.chartSale_[mag.chartIndex_];
											int publicityGain = Graph.Easing(0, 10, 20, mag.publicityBonus_, 0);
											publicityGain = gain * publicityGain / 100;
											gain += publicityGain;
											if (gain > 0)
											{
												mag.chartSale_[mag.chartIndex_] += gain;
												mag.publicityChartSaleBonus_[mag.chartIndex_] += publicityGain;
												int profit = mag.GetSaleProfit(gain, mag.sales_);
												mag.profit_ += profit;
												mag.sales_ += gain;
												apdat_.save_.lngs[AppData.SAVEL_YEAR_SALES] += gain;
												apdat_.save_.lngs[AppData.SAVEL_TOTAL_SALES] += gain;
												// Profit piles up in SAVEI_MAGAZINE_POFIT_DECIMAL,
												// and every full 10000 is moved into money. For
												// example, 9500 plus 1200 is 10700, which adds 1 and
												// keeps 700.
												apdat_.save_.ints[AppData.SAVEI_MAGAZINE_POFIT_DECIMAL] += profit;
												int money = apdat_.save_.ints[AppData.SAVEI_MAGAZINE_POFIT_DECIMAL] / 10000;
												apdat_.save_.ints[AppData.SAVEI_MAGAZINE_POFIT_DECIMAL] %= 10000;
												apdat_.AddMoney(money, 1);
												// A new best sales total replaces the saved record.
												// The popup shows only when a different magazine
												// held it before.
												if (mag.sales_ > apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_SALES])
												{
													if (apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_NUMBER] != -1 && apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_NUMBER] != mag.number_)
													{
														apdat_.AddPopupMessage(0, LT("最高売り上げ部数を更新しました!!"));
													}
													apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_NUMBER] = mag.number_;
													apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_SALES] = mag.sales_;
													apdat_.save_.strs[AppData.SAVES_BEST_NAME] = mag.GetName();
												}
											}
											// When the slot time passes GetChartTime, the slot
											// closes. The ranking is recorded, the best is kept as
											// the lowest value, and the index moves on. After the
											// last slot the magazine enters state 6 for 80 calls
											// and becomes the sale notice.
											if (mag.chartTime_ > mag.GetChartTime())
											{
												mag.chartTime_ = 0;
												mag.chartUpdate_ = 0;
												mag.chartRanking_ = mag.GetSaleRanking(mag.chartSale_[mag.chartIndex_]);
												if (mag.bestChartRanking_ == -1 || mag.bestChartRanking_ > mag.chartRanking_)
												{
													mag.bestChartRanking_ = mag.chartRanking_;
												}
												if (mag.chartRanking_ == 0 && !apdat_.CheckAlreadyEvent(326))
												{
													apdat_.ExecEvent(326, mag.GetName());
												}
												mag.chartIndex_++;
												if (mag.chartIndex_ >= mag.chartSale_.Length)
												{
													mag.time_ = 0;
													mag.timeMax_ = 80;
													mag.ChangeState(6);
													saleNoticeMagazine_ = mag;
													saleNoticeFrame_ = 0;
												}
												if (!apdat_.CheckAlreadyEvent(287))
												{
													if (mag.chartIndex_ == 100)
													{
														apdat_.ExecEvent(286, mag.GetName() + "\t" + MyFormBase.Comma(mag.sales_));
													}
													else
													{
														apdat_.ExecEvent(287, mag.GetName() + "\t" + MyFormBase.Comma(mag.sales_) + "\t" + mag.chartRanking_);
													}
													apdat_.eventNum_[287] = apdat_.eventNum_[286] = 1;
												}
												// A better best rank triggers events for reaching
												// rank 1, top 3 and top 10. Setting eventNum_ marks
												// the lower tiers as already seen, so a single jump
												// plays only the highest tier reached.
												if (mag.chartRanking_ < apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_RANK])
												{
													apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_RANK] = mag.chartRanking_;
													if (apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_RANK] == 1 && !apdat_.CheckAlreadyEvent(290))
													{
														apdat_.ExecEvent(290, mag.GetName());
														apdat_.eventNum_[289] = apdat_.eventNum_[288] = 1;
													}
													if (apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_RANK] <= 3 && !apdat_.CheckAlreadyEvent(289))
													{
														apdat_.ExecEvent(289, mag.GetName());
														apdat_.eventNum_[288] = 1;
													}
													if (apdat_.save_.ints[AppData.SAVEI_MAGAZINE_BEST_RANK] <= 10 && !apdat_.CheckAlreadyEvent(288))
													{
														apdat_.ExecEvent(288, mag.GetName());
													}
												}
											}
										}
									}
								}
								else
								{
									if (magState == 6)
									{
										// State 6 runs the profit and sales milestone events at
										// time 20. After timeMax_, it returns to state 0 with the
										// closing events.
										if (mag.time_ == 20)
										{
											if (!apdat_.CheckAlreadyEvent(299))
											{
												if (!apdat_.CheckMakingMagazine())
												{
													apdat_.ExecEvent(299, YEN(mag.profit_ / 10000L));
												}
												else
												{
													apdat_.ExecEvent(300, YEN(mag.profit_ / 10000L));
												}
												apdat_.eventNum_[299] = apdat_.eventNum_[300] = 1;
											}
											if (!apdat_.CheckAlreadyEvent(340) && mag.sales_ >= 1000000)
											{
												apdat_.ExecEvent(340, mag.GetName() + "\t" + MyFormBase.Comma(mag.sales_));
											}
											if (!apdat_.CheckAlreadyEvent(357) && mag.sales_ >= 10000000)
											{
												apdat_.ExecEvent(357, mag.GetName() + "\t" + MyFormBase.Comma(mag.sales_));
											}
										}
										if ((mag.time_ += 1) >= mag.timeMax_)
										{
											mag.ChangeState(0);
											if (!apdat_.CheckAlreadyEvent(325))
											{
												apdat_.ExecEvent(325, mag.GetName() + "\t" + MyFormBase.Comma(mag.sales_));
											}
											if (apdat_.magazines_.Size() >= 3 && !apdat_.CheckAlreadyEvent(218))
											{
												apdat_.ExecEvent(218);
											}
										}
									}
								}
								// In states 5 and 6, kind-0 objects walk out and are removed past
								// -30 or 100. Subkind 0 always walks left; others walk only when
								// [6] is 0, right when [7] is 0 and left otherwise.
								for (int saleObjIndex = mag.objects_.Size() - 1; saleObjIndex >= 0; saleObjIndex--)
								{
									int[] saleObj = (int[])mag.objects_.ElementAt(saleObjIndex);
									if (saleObj[0] == 0)
									{
										if (saleObj[1] == 0)
										{
											saleObj[2] -= 2;
											saleObj[4] = 8;
											saleObj[5] = apdat_.GetBodyFrame(saleObj[4], saleObj[8]);
											if (saleObj[2] < -30)
											{
												mag.objects_.RemoveElementAt(saleObjIndex);
											}
										}
										else
										{
											if (saleObj[6] == 0)
											{
												if (saleObj[7] == 0)
												{
													saleObj[2] += 3;
													saleObj[4] = 7;
													if (saleObj[2] > 100)
													{
														mag.objects_.RemoveElementAt(saleObjIndex);
													}
												}
												else
												{
													saleObj[2] -= 3;
													saleObj[4] = 8;
													if (saleObj[2] < -30)
													{
														mag.objects_.RemoveElementAt(saleObjIndex);
													}
												}
											}
											saleObj[5] = apdat_.GetBodyFrame(saleObj[4], saleObj[8]);
										}
									}
									saleObj[8]++;
								}
							}
						}
					}
				}
				errLine_ = 22;
				// Items in state 2 are being researched; their time counts up to the max. At
				// completion, a popup shows and researchWait_ is set to 20, which counts down only
				// on calls where this form is on top. When it is done, the item enters state 3 and
				// runs its exec script, or its purchase script if the exec script is empty.
				for (int researchIndex = 0; researchIndex < apdat_.itemData_.Length; researchIndex++)
				{
					data.ItemData research = apdat_.itemData_[researchIndex];
					if (research.state_ != 2)
					{
						continue;
					}
					research.researchTime_ = AppData.ClampMax(research.researchTime_ + 1, research.researchTimeMax_);
					if (research.researchTime_ >= research.researchTimeMax_)
					{
						if (research.researchWait_ == 0)
						{
							apdat_.AddPopupMessage(0, LT("<co=0,0,200><0></co>の研究完了", research.name_));
							research.researchWait_ = 20;
						}
						else
						{
							if (apdat_.IsTopForm(this))
							{
								research.researchWait_--;
							}
							if (research.researchWait_ <= 0)
							{
								research.ChangeState(3);
								if (research.execsScript_.Length == 0 && research.purchaseScript_.Length > 0)
								{
									apdat_.ExecuteScript(research.purchaseScript_, true, null, null, 0);
								}
								else
								{
									apdat_.ExecuteScript(research.execsScript_, true, null, null, 0);
								}
								// Finished items 7 and 8 start event 203 with office type 1 or 2
								// and end the call, so the rest waits for a later call.
								if (research.itemId_ == 7 || research.itemId_ == 8)
								{
									int officeType = (research.itemId_ == 7 ? 1 : 2);
									apdat_.ExecEvent(203, null, new int[]{officeType});
									return true;
								}
							}
						}
					}
				}
				// Recruiting counts up to its max. The result is handled only while this form is
				// on top: the recruit slot is cleared first, then event 191 runs with no
				// applicants, or event 190 runs and form 21 lists them.
				if (apdat_.save_.ints[AppData.SAVEI_RECRUIT_ID] != -1)
				{
					apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIME] = AppData.ClampMax(apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIME] + 1, apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIMEMAX]);
					if (apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIME] >= apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIMEMAX] && apdat_.IsTopForm(this))
					{
						data.RecruitData recruit = apdat_.recruitData_[apdat_.save_.ints[AppData.SAVEI_RECRUIT_ID]];
						apdat_.save_.ints[AppData.SAVEI_RECRUIT_ID] = -1;
						apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIME] = 0;
						apdat_.save_.ints[AppData.SAVEI_RECRUIT_TIMEMAX] = 0;
						int[] applicants = main.Util.IntegerVectorToIntAry(apdat_.GetRecruitList(recruit.entryRank_, recruit.entryNum_));
						if (applicants.Length == 0)
						{
							apdat_.ExecEvent(191, recruit.name_);
						}
						else
						{
							apdat_.ExecEvent(190, recruit.name_ + "\t" + applicants.Length);
							SubForm recruitForm = new SubForm(21);
							recruitForm.list1_ = applicants;
							Push(recruitForm);
						}
					}
				}
				// When the re-explore wait ends while popups are busy, it is set back to 1, so the
				// ready message is retried on the next call.
				if (apdat_.save_.ints[AppData.SAVEI_REEXPLORE_WAIT] > 0)
				{
					if ((apdat_.save_.ints[AppData.SAVEI_REEXPLORE_WAIT] -= 1) <= 0)
					{
						if (apdat_.popupMessages_.Size() == 0 && apdat_.popupScriptBuffer_.Size() == 0)
						{
							apdat_.AddPopupMessage(0, LT("探検の準備が整いました"));
						}
						else
						{
							apdat_.save_.ints[AppData.SAVEI_REEXPLORE_WAIT] = 1;
						}
					}
				}
				apdat_.UpdatePopupMessage();
			}
			bool result = true;
			errLine_ = 10000;
			if (frameCount == 0)
			{
				// Input is read only on calls with frameCount 0, and its result becomes the return
				// value; other calls return true from here on.
				result = Key();
			}
			int[] contents = GetInfoContents();
			// The scroll moves toward its saved target at 100 per step. The speed is 25, bounded
			// by 5 and half the remaining distance, and the min and max clamps stop it at the
			// target. For example, going from 0 to 300 moves 25 per call.
			int targetScroll = apdat_.save_.ints[AppData.SAVEI_INFOSCROLL] * 100;
			if (scrollPosition_ != targetScroll)
			{
				int speed = 25;
				speed = AppData.Clamp(speed, 5, Math.Abs(scrollPosition_ - targetScroll) / 2);
				if (scrollPosition_ < targetScroll)
				{
					scrollPosition_ = AppData.ClampMax(scrollPosition_ + speed, targetScroll);
				}
				if (scrollPosition_ > targetScroll)
				{
					scrollPosition_ = AppData.ClampMin(scrollPosition_ - speed, targetScroll);
				}
				// The position is kept within the content rows, 100 per row.
				scrollPosition_ = AppData.Clamp(scrollPosition_, 0, (contents.Length - 1) * 100);
			}
			errLine_ = 10001;
			apdat_.UpdateTakeData(false);
			return result;
		}
	}
}

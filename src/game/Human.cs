/*
 * Simulates one person in the office frame by frame. Control walks toward the target of the first
 * queued command along a route from the map, and Update advances timers, then runs the head
 * command or, when the queue is empty, picks the next action from state_. Commands are int arrays
 * in script_: most remove themselves when their counter runs out, and move commands are removed by
 * Control on arrival. Sitting links the person to a chair and opens its paired desk, and standing
 * up closes it. For staff, Update also drains or restores the character's energy and counts down
 * the fire effect.
 */
using java.util;
using bririlin.unity.util;
using main;

namespace game
{
	/// <summary>
	/// 事務所の人物。コマンドの列（script_）を先頭から実行し、なければ状態（state_）に応じて
	/// 自分で次の行動を決める。位置 x_, y_ は地図面のピクセル（Map 参照）。
	/// state_ : 0 自由（席があれば席へ、なければ出口へ／うろうろ）、1 席で作業中、
	///          2 入ってきたところ、6 外出中（探検など、見えない）、7 退出済み（消える）
	/// コマンドは int[] { ＩＤ, 引数... }。
	/// </summary>
	public class Human
	{
		// 人物の種類
		public const int TYPE_STAFF = 0;		// 記者（雇ったキャラ）
		public const int TYPE_NPC = 1;			// 事務所の常駐キャラ（みな子・編集長）

		// 状態
		public const int STATE_FREE = 0;
		public const int STATE_SIT = 1;
		public const int STATE_ENTER = 2;
		public const int STATE_AWAY = 6;		// StateSleepFree
		public const int STATE_LEAVE = 7;

		// コマンドＩＤ
		public const int SCRIPT_MOVE = 0;		// { 0, x, y, 速さ, 種類(0 普通 1 書類を運ぶ 2 うろうろ) }
		public const int SCRIPT_ROTATE = 2;		// { 2, 向き }
		public const int SCRIPT_WAIT = 3;		// { 3, フレーム }
		public const int SCRIPT_STATE = 4;		// { 4, 状態 }
		public const int SCRIPT_SIT = 5;		// { 5 } 席に座る
		public const int SCRIPT_REST = 14;		// { 14, フレーム, ポーズ } 席でひと休み
		public const int SCRIPT_WRITE = 15;		// { 15, フレーム } 書く
		public const int SCRIPT_PHONE = 16;		// { 16, フレーム } 電話
		public const int SCRIPT_OPERATE = 17;	// { 17, フレーム } パソコン
		public const int SCRIPT_REPORT = 23;	// { 23, 段階 } 編集長の机へ原稿を届けて戻る
		public const int SCRIPT_TALK = 24;		// { 24 } 社長（KAIRO）の話
		public const int SCRIPT_HAPPY = 25;		// { 25, フレーム } 喜ぶ
		public const int SCRIPT_EMPLOY = 27;	// { 27, 段階 } 自薦で雇用を申し出る

		public const int MIRROR_FLAG = 8;		// 左右反転（GOBJPFLAG_* の空きビット）
		public const int HAPPY_FRAME = 16;		// 喜び１回のフレーム
		public const int JUMP_FRAME = 12;		// ジャンプ１回のフレーム

		public int type_;						// 種類
		public int characterIndex_;				// キャラＩＤ
		public int state_;						// 状態
		public int x_;							// 地図面Ｘ
		public int y_;							// 地図面Ｙ
		public int dir_;						// 向き 0上 1右 2下 3左
		public int prevX_;						// 前のフレームの位置
		public int prevY_;
		/// <summary>
		/// The head element is the running command, and ExecScript and Control change that array in
		/// place to count down frames and advance stages.
		/// </summary>
		public Vector script_ = new Vector();	// コマンドの列
		public Building seat_;					// 自分の席（椅子）
		public Building visit_;					// 今いる家具（座っている椅子）
		public int frame_;						// 状態・コマンドのフレーム
		public int walkFrame_;					// 歩きアニメのフレーム
		public bool walking_;					// このフレーム移動したか
		public bool carry_;						// 書類を持っている
		public int jump_;						// ジャンプ中のフレーム（0 なし）
		public int jumpType_;					// ジャンプの種類 0 小 1 大
		public int fukidashiNo_ = -1;			// 吹き出し（FUKIDASHI_*、-1 なし）
		public int fukidashiTime_;				// 吹き出しの残りフレーム
		public int fukidashiWait_;				// 吹き出しが出るまでのフレーム
		public int workFrame_;					// 作業したフレーム（元気の消費）
		// 描画情報（UpdatePaintInfo で作る）
		public bool draw_;						// 描くか
		public int drawX_;						// 画面Ｘ（足元）
		public int drawY_;						// 画面Ｙ（足元、高さを引く前）
		public int headCenterX_;				// 頭の中心（吹き出しの位置）
		public int headTopY_;					// 頭の上
		public int body_;						// 体の型（RESBODY_*）
		public int bodyFrame_;					// 体のフレーム
		public int bodyFlag_;					// 描画フラグ（MIRROR_FLAG 左右反転）

		/// <summary>
		/// Pixel waypoints from Map.SearchRoute; cleared whenever the position or queue is reset,
		/// so the next Control searches again.
		/// </summary>
		private int[][] route_;					// 移動中の道順
		private int routeIndex_;

		public Human(int type, int characterIndex)
		{
			type_ = type;
			characterIndex_ = characterIndex;
			// New people start as entering and facing down, and their first Think turns them free.
			state_ = STATE_ENTER;
			dir_ = 2;
		}

		private static AppData App()
		{
			return AppData.GetInstance();
		}

		public data.Character GetCharacter()
		{
			AppData apdat = App();
			// Out-of-range indexes give null, and callers such as GetMoveSpeed and CheckFire then
			// fall back to defaults.
			if (characterIndex_ < 0 || characterIndex_ >= apdat.characters_.Length)
			{
				return null;
			}
			return apdat.characters_[characterIndex_];
		}

		// ---------------------------------------------------------------- 位置・状態

		public void SetPosition(int x, int y, int dir)
		{
			x_ = x;
			y_ = y;
			prevX_ = x;
			prevY_ = y;
			dir_ = dir;
			// Dropping the route makes the next move search from the new position.
			route_ = null;
		}

		public void ChangeState(int state)
		{
			// Leaving the sitting state goes through StandUp, so the desk closes and the person is
			// moved off the chair.
			if (state_ == STATE_SIT && state != STATE_SIT)
			{
				StandUp();
			}
			state_ = state;
			frame_ = 0;
			// Opens the desk paired with the current chair; Building.Update then animates it.
			if (state == STATE_SIT && visit_ != null)
			{
				Building desk = visit_.GetDesk();
				if (desk != null)
				{
					desk.deskState_ = 1;
				}
			}
		}

		/// <summary>席を決める。座っている席と違えば立ち上がる</summary>
		public void SetSeat(Building seat)
		{
			// Switching seats while seated stands up first and drops to free, so Think will walk
			// to the new seat.
			if (state_ == STATE_SIT && visit_ != null && visit_ != seat)
			{
				StandUp();
				state_ = STATE_FREE;
				frame_ = 0;
			}
			seat_ = seat;
		}

		private void StandUp()
		{
			if (visit_ != null)
			{
				Building desk = visit_.GetDesk();
				if (desk != null)
				{
					desk.deskState_ = 0;
				}
				// 椅子の前のチップへ出る
				int[] d = Map.DIRS[(visit_.GetRotateDirect() + 2) % 4];
				Map map = App().map_;
				int xi = visit_.mapchip_.xi_ + d[0];
				int yi = visit_.mapchip_.yi_ + d[1];
				if (map.IsWalkable(xi, yi))
				{
					int[] pos = map.mapchips_[yi][xi].GetCenter();
					x_ = pos[0];
					y_ = pos[1];
				}
			}
			visit_ = null;
		}

		public bool Visible()
		{
			return state_ != STATE_AWAY && state_ != STATE_LEAVE;
		}

		/// <summary>移動の速さ（ピクセル／フレーム）。キャラのスピードで速くなる</summary>
		public float GetMoveSpeed()
		{
			data.Character chara = GetCharacter();
			int speed = chara == null ? 50 : chara.speed_;
			// Speed is clamped to 0..100, giving 1.5 to 3.5 pixels per frame; a missing character
			// counts as 50, which gives 2.5.
			return 1.5f + AppData.Clamp(speed, 0, 100) / 50f;
		}

		/// <summary>足元からの高さ（椅子の座面、ジャンプ）</summary>
		public int GetHeight()
		{
			int h = 0;
			if (state_ == STATE_SIT && visit_ != null)
			{
				h += visit_.model_.GetOnHeight(visit_.GetRotateDirect());
			}
			if (jump_ > 0)
			{
				// t runs 0..11 within each arc, and 4·top·t·(12−t)/144 peaks at top when t is 6;
				// for example, a small jump (top 8) at t 3 gives 8·4·3·9/144 = 6. A big jump lasts
				// two arcs.
				int t = jump_ % JUMP_FRAME;
				int top = jumpType_ == 1 ? 16 : 8;
				h += top * 4 * t * (JUMP_FRAME - t) / (JUMP_FRAME * JUMP_FRAME);
			}
			return h;
		}

		/// <summary>体の高さ（頭の上まで）</summary>
		public int GetBodyHeight()
		{
			int body = body_;
			// Unknown body types fall back to the standing-down height.
			if (body < 0 || body >= AppData.BODY_PARAMS.Length)
			{
				body = AppData.RESBODY_STAND_D;
			}
			return AppData.BODY_PARAMS[body][AppData.BODYPARAM_HEIGHT];
		}

		// ---------------------------------------------------------------- 吹き出し

		public void SetFukidashi(int no, int time)
		{
			SetFukidashi(no, time, 0);
		}

		/// <summary>吹き出し no を wait フレーム後に time フレーム出す</summary>
		public void SetFukidashi(int no, int time, int wait)
		{
			fukidashiNo_ = no;
			fukidashiTime_ = time;
			fukidashiWait_ = wait;
			// Resets the shared hide counter for this balloon type; numbers outside the table,
			// including -1, skip that.
			if (no >= 0 && no < App().fukidashiHideFrame_.Length)
			{
				App().fukidashiHideFrame_[no] = 0;
			}
		}

		// ---------------------------------------------------------------- コマンド

		public void ClearScript()
		{
			// Also drops the route and the carried papers, so no old walk or carry pose stays
			// behind.
			script_.RemoveAllElements();
			route_ = null;
			carry_ = false;
		}

		/// <summary>
		/// Linear search by command ID; returns the first match, or -1 if there is none.
		/// </summary>
		public int SearchScript(int id)
		{
			for (int i = 0; i < script_.Size(); i++)
			{
				if (((int[])script_.ElementAt(i))[0] == id)
				{
					return i;
				}
			}
			return -1;
		}

		public int[] GetScript(int id)
		{
			int index = SearchScript(id);
			return index == -1 ? null : (int[])script_.ElementAt(index);
		}

		public int GetFirstScriptId()
		{
			return script_.Size() == 0 ? -1 : ((int[])script_.FirstElement())[0];
		}

		public void AddCommandMoveRoute(int[] pos)
		{
			AddCommandMoveRoute(pos, 0, 0);
		}

		/// <summary>pos まで歩く。speed 0 で普段の速さ。kind 1 は書類を運ぶ、2 はうろうろ</summary>
		public void AddCommandMoveRoute(int[] pos, int speed, int kind)
		{
			script_.AddElement(new int[] { SCRIPT_MOVE, pos[0], pos[1], speed, kind });
		}

		public void AddCommandRotate(int dir)
		{
			script_.AddElement(new int[] { SCRIPT_ROTATE, dir });
		}

		public void AddCommandWait(int frame)
		{
			script_.AddElement(new int[] { SCRIPT_WAIT, frame });
		}

		public void AddCommandState(int state)
		{
			script_.AddElement(new int[] { SCRIPT_STATE, state });
		}

		public void AddCommandHappy()
		{
			AddCommandHappy(1);
		}

		/// <summary>count 回喜ぶ</summary>
		public void AddCommandHappy(int count)
		{
			script_.AddElement(new int[] { SCRIPT_HAPPY, count * HAPPY_FRAME });
		}

		public void AddCommandEmploy()
		{
			script_.AddElement(new int[] { SCRIPT_EMPLOY, 0 });
		}

		public void AddCommandBririlinTalk()
		{
			script_.AddElement(new int[] { SCRIPT_TALK });
		}

		/// <summary>後回しにしてよい行動だけをしているか（何もしていない、席での雑務、うろうろ）</summary>
		public bool CheckLowPriorityAction()
		{
			// Only free or seated people who are not jumping qualify; any queued command other
			// than desk chores, wandering moves and waits makes this false, and an empty queue
			// counts as low priority.
			if (state_ != STATE_FREE && state_ != STATE_SIT)
			{
				return false;
			}
			if (jump_ > 0)
			{
				return false;
			}
			for (int i = 0; i < script_.Size(); i++)
			{
				int[] script = (int[])script_.ElementAt(i);
				int id = script[0];
				if (id == SCRIPT_REST || id == SCRIPT_WRITE || id == SCRIPT_PHONE || id == SCRIPT_OPERATE)
				{
					continue;
				}
				if (id == SCRIPT_MOVE && script[4] == 2)
				{
					continue;
				}
				if (id == SCRIPT_WAIT)
				{
					continue;
				}
				return false;
			}
			return true;
		}

		/// <summary>燃えている（熱血アイテム）記者か。作業を止めない</summary>
		public bool CheckFire()
		{
			data.Character chara = GetCharacter();
			return chara != null && chara.reserveFire_;
		}

		// ---------------------------------------------------------------- 毎フレーム

		/// <summary>移動。key は操作キー（-1 なし）、speed は速さの倍率</summary>
		public void Control(int key, float speed)
		{
			walking_ = false;
			// There is nothing to walk to with an empty queue or while away or gone.
			if (script_.Size() == 0 || !Visible())
			{
				return;
			}
			int[] script = (int[])script_.FirstElement();
			int[] target = null;
			if (script[0] == SCRIPT_MOVE)
			{
				target = new int[] { script[1], script[2] };
			}
			else if (script[0] == SCRIPT_REPORT && (script[1] == 0 || script[1] == 2))
			{
				// Report stage 0 targets the editor's desk and stage 2 the person's own chair; the
				// other stages have no target and clear the route below.
				target = script[1] == 0 ? GetReportPosition() : (seat_ != null ? seat_.GetChairPosition(0) : null);
			}
			if (target == null)
			{
				route_ = null;
				return;
			}
			// Walking requires leaving the chair first.
			if (state_ == STATE_SIT)
			{
				ChangeState(STATE_FREE);
			}
			if (route_ == null)
			{
				route_ = App().map_.SearchRoute(x_, y_, target[0], target[1]);
				routeIndex_ = 0;
			}
			// A move command's own nonzero speed overrides the character's speed; either one is
			// scaled by speed, and at least one pixel is moved per frame.
			float step = (script[0] == SCRIPT_MOVE && script[3] > 0 ? script[3] : GetMoveSpeed()) * speed;
			int move = System.Math.Max(1, (int)step);
			while (move > 0 && routeIndex_ < route_.Length)
			{
				int[] p = route_[routeIndex_];
				int dx = p[0] - x_;
				int dy = p[1] - y_;
				if (dx == 0 && dy == 0)
				{
					// Reached waypoints are skipped without spending movement.
					routeIndex_++;
					continue;
				}
				// 横に進んでから縦に進む。縦は半分の縮尺なので縦１ピクセルは横２ピクセル分の歩き
				dir_ = dx != 0 ? (dx > 0 ? 1 : 3) : (dy > 0 ? 2 : 0);
				if (dx != 0)
				{
					int mx = System.Math.Min(System.Math.Abs(dx), move);
					x_ += System.Math.Sign(dx) * mx;
					move -= mx;
				}
				else
				{
					// Vertical pixels cost two units each; with move 5 and dy 10, the first step
					// moves 2 (costing 4), then Max(1, …) still allows 1 more, so y advances 3.
					int my = System.Math.Min(System.Math.Abs(dy), System.Math.Max(1, move / 2));
					y_ += System.Math.Sign(dy) * my;
					move -= my * 2;
				}
				walking_ = true;
			}
			if (routeIndex_ >= route_.Length)
			{
				route_ = null;
				// On arrival a move command is removed, while a report command advances its stage
				// from 0 to 1 or from 2 to 3.
				if (script[0] == SCRIPT_MOVE)
				{
					script_.RemoveElementAt(0);
				}
				else
				{
					script[1]++;
				}
			}
		}

		/// <summary>編集長の机の前（原稿を届ける所）</summary>
		private int[] GetReportPosition()
		{
			Map map = App().map_;
			// The first model in type slot 4 is taken as the editor's chair; without it or its
			// desk, the spot inside the entrance is used.
			Building chair = map.modelTypeTable_[4].Size() > 0 ? (Building)map.modelTypeTable_[4].FirstElement() : null;
			Building desk = chair == null ? null : chair.GetDesk();
			if (desk == null)
			{
				return map.GetEntranceInside();
			}
			// Steps one chip from the desk in the chair's facing direction.
			int[] d = Map.DIRS[chair.GetRotateDirect()];
			int xi = desk.mapchip_.xi_ + d[0];
			int yi = desk.mapchip_.yi_ + d[1];
			if (!map.IsWalkable(xi, yi))
			{
				return map.GetEntranceInside();
			}
			return map.mapchips_[yi][xi].GetCenter();
		}

		/// <summary>行動を１フレーム進める。false を返すと事務所から消える</summary>
		public bool Update(int key)
		{
			AppData apdat = App();
			frame_++;
			if (jump_ > 0)
			{
				jump_++;
				// Small jumps last JUMP_FRAME frames and big ones twice that.
				if (jump_ >= JUMP_FRAME * (jumpType_ == 1 ? 2 : 1))
				{
					jump_ = 0;
				}
			}
			if (fukidashiNo_ != -1)
			{
				// A balloon first waits, then counts down its display time and clears itself.
				if (fukidashiWait_ > 0)
				{
					fukidashiWait_--;
				}
				else if (--fukidashiTime_ <= 0)
				{
					fukidashiNo_ = -1;
				}
			}
			if (walking_)
			{
				walkFrame_++;
			}
			// A person who is leaving returns false at once, without running commands.
			if (state_ == STATE_LEAVE)
			{
				return false;
			}
			if (script_.Size() > 0)
			{
				ExecScript(apdat);
			}
			else
			{
				Think(apdat);
			}
			UpdateWork(apdat);
			// Also false when this frame's command switched the state to leaving.
			return state_ != STATE_LEAVE;
		}

		/// <summary>先頭のコマンドを１フレーム実行する（移動は Control）</summary>
		private void ExecScript(AppData apdat)
		{
			int[] script = (int[])script_.FirstElement();
			switch (script[0])
			{
				// Moves advance only in Control.
				case SCRIPT_MOVE:
					break;
				case SCRIPT_ROTATE:
					dir_ = script[1];
					script_.RemoveElementAt(0);
					break;
				case SCRIPT_WAIT:
				case SCRIPT_REST:
				case SCRIPT_HAPPY:
					// Decrements the counter inside the head array; the command ends when it
					// reaches zero.
					if (--script[1] <= 0)
					{
						script_.RemoveElementAt(0);
					}
					break;
				case SCRIPT_WRITE:
				case SCRIPT_PHONE:
				case SCRIPT_OPERATE:
					if (--script[1] <= 0)
					{
						script_.RemoveElementAt(0);
						// Each finished desk chore may fix one typo.
						Proofread(apdat);
					}
					break;
				case SCRIPT_STATE:
					script_.RemoveElementAt(0);
					ChangeState(script[1]);
					break;
				case SCRIPT_SIT:
					script_.RemoveElementAt(0);
					SitDown();
					break;
				case SCRIPT_REPORT:
					// 0 届けに行く（Control）→ 1 渡す → 2 戻る（Control）→ 3 座る
					carry_ = script[1] == 0;
					if (script[1] == 1)
					{
						dir_ = 0;
						// Stage 1 faces up and moves on to stage 2 when frame_ reaches a multiple
						// of 20.
						if (frame_ % 20 == 0)
						{
							script[1] = 2;
						}
					}
					else if (script[1] >= 3)
					{
						script_.RemoveElementAt(0);
						SitDown();
					}
					break;
				case SCRIPT_TALK:
					script_.RemoveElementAt(0);
					apdat.save_.ints[AppData.SAVEI_TALK_CHARA] = characterIndex_;
					apdat.ExecEvent(AppData.EVENT_BRIRILIN_RECRUIT, GetCharacter().name_);
					break;
				case SCRIPT_EMPLOY:
					if (script[1] == 0)
					{
						// 自薦で応募：雇用画面を開く
						script[1] = 1;
						apdat.save_.ints[AppData.SAVEI_TALK_CHARA] = characterIndex_;
						apdat.ExecEvent(AppData.EVENT_EMPLOY_SELF, GetCharacter().name_);
						form.SubForm employForm = new form.SubForm(21);
						employForm.list1_ = new int[] { characterIndex_ };
						apdat.frmGame_.Push(employForm);
					}
					else if (apdat.IsTopForm(apdat.frmGame_))
					{
						// 画面が閉じたら終わり。雇われていれば席へ、でなければ帰る
						script_.RemoveElementAt(0);
					}
					break;
				default:
					// Unknown IDs are discarded so they cannot stall the queue.
					script_.RemoveElementAt(0);
					break;
			}
		}

		/// <summary>校正中（featureProcess_ 2）の担当は、ひと仕事ごとに誤植を１つ直す</summary>
		private void Proofread(AppData apdat)
		{
			Magazine making = apdat.magazine_;
			// Applies only while a magazine is in state 1 and feature process 2, the person is
			// seated, and the typo count is above 0.
			if (making == null || making.state_ != 1 || making.featureProcess_ != 2 || state_ != STATE_SIT)
			{
				return;
			}
			if (making.params_[Magazine.PARAM_TYPO] > 0)
			{
				making.ParamUp(Magazine.PARAM_TYPO, -1);
			}
		}

		/// <summary>自分の席に座る</summary>
		private void SitDown()
		{
			carry_ = false;
			// Without a seat, nothing happens beyond dropping the papers.
			if (seat_ == null)
			{
				return;
			}
			visit_ = seat_;
			int[] pos = seat_.GetChairPosition(0);
			SetPosition(pos[0], pos[1], seat_.GetRotateDirect());
			ChangeState(STATE_SIT);
		}

		/// <summary>コマンドがない時、状態に応じて次の行動を決める</summary>
		private void Think(AppData apdat)
		{
			data.Character chara = GetCharacter();
			if (state_ == STATE_AWAY)
			{
				// 探検から戻ったら入口から入ってくる
				if (type_ == TYPE_STAFF && chara != null && chara.state_ == 2 && !chara.CheckExplorer())
				{
					Building door = (Building)apdat.map_.modelTable_[(int)map.MapData.Type.BUILDING].FirstElement();
					int[] pos = door.mapchip_.GetCenter();
					SetPosition(pos[0], pos[1], door.GetRotateDirect());
					ChangeState(STATE_FREE);
				}
				return;
			}
			if (state_ == STATE_ENTER)
			{
				ChangeState(STATE_FREE);
				return;
			}
			if (state_ == STATE_FREE)
			{
				// Staff whose character is in state 2 and who have no seat yet take the
				// character's seat.
				if (type_ == TYPE_STAFF && seat_ == null && chara != null && chara.state_ == 2)
				{
					SetSeat(chara.GetSeat());
				}
				if (seat_ != null)
				{
					AddCommandMoveRoute(seat_.GetChairPosition(0));
					// Walk first, then sit; SCRIPT_SIT snaps the person to the chair position and
					// direction.
					script_.AddElement(new int[] { SCRIPT_SIT });
				}
				else if (type_ == TYPE_STAFF && (chara == null || chara.state_ != 2))
				{
					// 雇われていない人は出口から帰る
					Building door = (Building)apdat.map_.modelTable_[(int)map.MapData.Type.BUILDING].FirstElement();
					AddCommandMoveRoute(door.mapchip_.GetCenter());
					AddCommandState(STATE_LEAVE);
				}
				else
				{
					Wander(apdat);
				}
				return;
			}
			if (state_ == STATE_SIT)
			{
				SitAction(apdat, chara);
			}
		}

		/// <summary>席のない常駐キャラは事務所をうろうろする</summary>
		private void Wander(AppData apdat)
		{
			Map map = apdat.map_;
			int xi = 1 + Util.Random(map.width_ - 2);
			int yi = 1 + Util.Random(map.height_ - 2);
			// If the random chip is blocked or holds furniture, only the wait is queued.
			if (map.IsWalkable(xi, yi) && map.GetBuilding(xi, yi) == null)
			{
				AddCommandMoveRoute(map.mapchips_[yi][xi].GetCenter(), 0, 2);
			}
			AddCommandWait(40 + Util.Random(80));
		}

		/// <summary>席での行動。雑誌の担当なら作業、そうでなければ休憩</summary>
		private void SitAction(AppData apdat, data.Character chara)
		{
			Magazine making = apdat.magazine_;
			bool feature = Contains(apdat.GetFeatureChargers(), characterIndex_);
			bool advertise = Contains(apdat.GetAdvertiseChargers(), characterIndex_);
			if (making != null && making.state_ == 1 && type_ == TYPE_STAFF && (feature || advertise))
			{
				// Fired-up staff work in 20-frame chunks instead of 40.
				int length = CheckFire() ? 20 : 40;
				// A report trip starts only during feature process 1 with no reserved phase, and
				// only when Util.Random(12) returns 0.
				if (feature && making.featureProcess_ == 1 && making.phaseResearve_ == -1 && Util.Random(12) == 0 && GetReportPosition() != null)
				{
					// 原稿を編集長に届ける
					script_.AddElement(new int[] { SCRIPT_REPORT, 0 });
					return;
				}
				if (advertise)
				{
					// Advertising staff phone or write, and feature staff write or use the
					// computer.
					script_.AddElement(new int[] { Util.Random(2) == 0 ? SCRIPT_PHONE : SCRIPT_WRITE, length });
				}
				else
				{
					script_.AddElement(new int[] { Util.Random(3) == 0 ? SCRIPT_WRITE : SCRIPT_OPERATE, length });
				}
				return;
			}
			// People who are seated but not working rest for 40 frames plus Util.Random(80),
			// yawning when Util.Random(4) is 0.
			script_.AddElement(new int[] { SCRIPT_REST, 40 + Util.Random(80), Util.Random(4) == 0 ? AppData.SIT_YAWN : AppData.SIT_NORMAL });
		}

		private static bool Contains(int[] list, int value)
		{
			if (list == null)
			{
				return false;
			}
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] == value)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>作業で元気が減り、休むと戻る。燃えている間は週ごとに残りが減る</summary>
		private void UpdateWork(AppData apdat)
		{
			data.Character chara = GetCharacter();
			if (chara == null || type_ != TYPE_STAFF)
			{
				return;
			}
			int id = GetFirstScriptId();
			// Working means a desk chore while seated or any report stage; by operator precedence
			// the report case applies in any state.
			bool working = state_ == STATE_SIT && (id == SCRIPT_WRITE || id == SCRIPT_PHONE || id == SCRIPT_OPERATE) || id == SCRIPT_REPORT;
			workFrame_++;
			// The energy logic runs only on every second frame.
			if (workFrame_ % 2 != 0)
			{
				return;
			}
			if (working)
			{
				// energyDecimal_ holds hundredths: each working tick takes 1, and a borrow takes
				// one point of energy, floored at 0, so about 200 frames of work cost one energy.
				chara.energyDecimal_--;
				if (chara.energyDecimal_ < 0)
				{
					chara.energyDecimal_ += 100;
					chara.energy_ = AppData.ClampMin(chara.energy_ - 1, 0);
				}
			}
			else if (state_ == STATE_SIT)
			{
				// Resting in the seat adds one hundredth every fourth frame, up to GetStatus(0),
				// so one energy returns per 400 frames.
				if (workFrame_ % 4 == 0 && chara.energy_ < chara.GetStatus(0))
				{
					chara.energyDecimal_++;
					if (chara.energyDecimal_ >= 100)
					{
						chara.energyDecimal_ -= 100;
						chara.energy_ = AppData.ClampMax(chara.energy_ + 1, chara.GetStatus(0));
					}
				}
			}
			// The fire effect ticks once per week's worth of this person's frames and ends when
			// reserveFireWait_ reaches 0.
			if (chara.reserveFire_ && workFrame_ % (AppData.TIME_WEEK / AppData.FRAME_TIME) == 0)
			{
				chara.reserveFireWait_--;
				if (chara.reserveFireWait_ <= 0)
				{
					chara.reserveFire_ = false;
				}
			}
		}

		/// <summary>今の位置を前の位置として覚える</summary>
		public void RecordPosition()
		{
			prevX_ = x_;
			prevY_ = y_;
		}

		/// <summary>画面上の位置と体の型・フレームを決める</summary>
		public void UpdatePaintInfo(int offsetX, int offsetY)
		{
			drawX_ = x_ + offsetX;
			drawY_ = y_ + offsetY;
			bodyFlag_ = 0;
			int id = GetFirstScriptId();
			int[] script = script_.Size() > 0 ? (int[])script_.FirstElement() : null;
			if (jump_ > 0)
			{
				body_ = AppData.RESBODY_JUMP;
				bodyFrame_ = 0;
			}
			else if (id == SCRIPT_HAPPY)
			{
				body_ = AppData.RESBODY_HAPPY;
				// Alternates between two frames every four ticks of the remaining counter.
				bodyFrame_ = script[1] / 4 % 2;
			}
			else if (state_ == STATE_SIT)
			{
				int dir = visit_ == null ? dir_ : visit_.GetRotateDirect();
				body_ = dir == 0 ? AppData.RESBODY_SIT_U : dir == 2 ? AppData.RESBODY_SIT_D : AppData.RESBODY_SIT_R;
				// Left-facing seats reuse the right-facing sprite, mirrored.
				bodyFlag_ = dir == 3 ? MIRROR_FLAG : 0;
				bodyFrame_ = AppData.SIT_NORMAL;
				// Fired-up staff animate desk work twice as fast.
				int speed = CheckFire() ? 2 : 4;
				if (id == SCRIPT_WRITE)
				{
					bodyFrame_ = (CheckFire() ? AppData.SIT_PWRITE1 : AppData.SIT_WRITE1) + frame_ / speed % 3;
				}
				else if (id == SCRIPT_OPERATE)
				{
					bodyFrame_ = AppData.SIT_OPERATE1 + frame_ / speed % 3;
				}
				else if (id == SCRIPT_PHONE)
				{
					bodyFrame_ = AppData.SIT_CALL1 + frame_ / 8 % 2;
				}
				else if (id == SCRIPT_REST)
				{
					bodyFrame_ = script[2];
				}
			}
			else
			{
				bool moving = walking_ || (script != null && script[0] == SCRIPT_MOVE);
				if (carry_)
				{
					// Adding dir_ to the up-facing body ID selects the facing of the walk or stand
					// pose.
					body_ = (moving ? AppData.RESBODY_CARRY_WALK_U : AppData.RESBODY_CARRY_STAND_U) + dir_;
				}
				else
				{
					body_ = (moving ? AppData.RESBODY_WALK_U : AppData.RESBODY_STAND_U) + dir_;
				}
				bodyFrame_ = moving ? App().GetBodyFrame(body_, walkFrame_) : 0;
			}
			headCenterX_ = drawX_;
			// The head top is the foot position minus the seat or jump height and the body height.
			headTopY_ = drawY_ - GetHeight() - GetBodyHeight();
		}
	}
}

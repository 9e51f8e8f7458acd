/*
 * Draws one frame of several SubForm windows, picked by type_: a paged training list, a training
 * run, a level-up sequence, a magazine layout screen and a new-game setup screen, while any other
 * type goes to _draw3. Each branch opens its window with DrawWindow and lays out text, sprites and
 * gauges inside the rect it returns. It reads state set up elsewhere, mainly qlist1_, list1_,
 * select_, mode_, frame_, frame2_ and loopCounter_, and qlist1_ has a different shape in each
 * branch. It also writes a few fields (newFlag_, trainingBg_, value1_, and select_ when it is -1
 * on the layout screen), and it registers touch areas while drawing, so only what was drawn this
 * frame can be tapped.
 */
using bririlin.unity.graph;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using main;
using surface;

using java.lang;
using java.util;

namespace form {
	public partial class SubForm : form.MyFormBase
	{
		/// <summary>
		/// Picks one layout by comparing type_ against fixed ids, checked in order, with _draw3 as
		/// the fallback.
		/// </summary>
		private void _draw2(Graphics g)
		{
			// Here qlist1_[page_] is the list of training indices for the visible page, one per
			// row, with -1 marking an empty row.
			if (type_ == 25) {
				int[] rect = DrawWindow (g, 218, 154, LT ("教育内容の選択"), 8, 24, 21, 0, page_, qlist1_.Length);
				int x = rect [WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);
				int subRight = rect [WNDRET_BOX_RIGHT] - 70;

				// プレビュー用の能力ボーナス
				TrainingData preview = null;
				// The selected row drives the preview shown in the status column and the energy
				// readout. An empty row leaves preview null, so both show no change.
				if (qlist1_ [page_] [select_] != -1) {
					preview = apdat_.trainingData_ [qlist1_ [page_] [select_]];
				}

				// 教育内容
				x = rect [WNDRET_BOX_LEFT] + 10;
				y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);
				g.SetColor (60, 100, 200);
				// The header shows tab_ plus one, so a tab_ of 0 is shown as 1.
				g.DrawString (LT ("記者<0>", tab_ + 1), rect [WNDRET_BOX_LEFT] + 10, y);
				g.SetColor (30, 30, 30);
				g.DrawString (chara_.name_, 135, y, 2);

				// The list box stops 70 px short of the window's right edge. That space is the
				// status column drawn after the loop.
				apdat_.DrawBox (g, rect [WNDRET_BOX_LEFT], rect [WNDRET_BOX_TOP], subRight, rect [WNDRET_BOX_BOTTOM]);
				int[] typeList = qlist1_ [page_];
				y = rect [WNDRET_BOX_TOP] + 9;
				int selY = 0;
				int selH = 0;
				for (int i = 0; i < typeList.Length; i++) {
					int idx = typeList [i];
					// The selected row uses the selection text colour, but the energy check below
					// can still turn it grey. A row the character can't pay for in energy stays
					// grey even when selected.
					int fontCol = (i == select_) ? AppData.COLOR_SELECT_TEXT : Graphics.GetColorOfRGB (30, 30, 30);
					if (i == select_) {
						g.SetColor (AppData.COLOR_SELECT_BG);
						// selH and selY record where the selected row sits, so the finger pointer
						// can be drawn there after both boxes.
						g.FillRectPoint (rect [WNDRET_BOX_LEFT] + 10 - 1, y - 1, subRight - 10 + 1, y + 12 + 1);
						selH = subRight - 15;
						selY = y;
					}
					// The touch id is TOUCHKEY_SELECT with the row index in its low bits, so the input side
					// can tell which row was tapped. Empty rows get a touch area too.
					GameView.AddTouch (g, 11, x, y - 1, subRight - 40, 13, TOUCHKEY_SELECT | i, TouchOption.Create (16).Margin (20, 20, 5, 5));

					if (idx != -1) {
						TrainingData td = apdat_.trainingData_ [idx];

						// EPが足りない場合
						if (chara_.energy_ - td.energy_ < 0) {
							fontCol = Graphics.GetColorOfRGB (128, 128, 128);
						}

						g.SetColor (fontCol);
						g.DrawString (LF ("10,,+1"), td.name_, rect [WNDRET_BOX_LEFT] + 10, y);

						// 費用部分の文字は、足りない場合赤で表示する
						if (!apdat_.CheckMoney (td.cost_)) {
							g.SetColor (255, 0, 0);
						}
						g.DrawString (LF ("10,,+1"), YEN (td.cost_), subRight - 10, y, 4);

						// いちよ。新規のものにはNEWアイコンをつける
						if (td.new_) {
							apdat_.resCom_.DrawSeb (g, rect [WNDRET_BOX_LEFT] + 10 - 6, y - 2, AppData.RESCOM_NEW);
							// newFlag_ is keyed by the training's id_, not by the row index, and
							// it is set each time the NEW icon is drawn.
							newFlag_ [td.id_] = true;
						}
					}
					y += 16;
				}

				// This 5 px step leaves a gap between the list box and the status box.
				subRight += 5;
				apdat_.DrawBox (g, subRight, rect [WNDRET_BOX_TOP], rect [WNDRET_BOX_RIGHT], rect [WNDRET_BOX_BOTTOM]);

				// ステータス
				y = rect [WNDRET_BOX_TOP] + 9;
				// Four status rows come from TrainingData.EFFIDSTATUS. Each shows the character's
				// current value and, when a row is selected, the sprite that
				// GetEffectSebFrameStatus returns as a set and frame pair.
				for (int i = 0; i < 4; i++) {
					int s = TrainingData.EFFIDSTATUS [i];
					int icon = Character.GetStatusIcon (s);
					if (icon != -1) {
						apdat_.resCom_.DrawSeb (g, subRight + 8 - 1, y - 1, AppData.RESCOM_ICON, icon);
					}
					apdat_.DrawNumImage (g, AppData.RESCOM_NUM17, chara_.GetStatus (s), rect [WNDRET_BOX_RIGHT] - 14, y + 1, 0, 4);
					int[] ef = null;
					if (preview != null) ef = preview.GetEffectSebFrameStatus (s);
					if (ef != null) {
						apdat_.resCom_.DrawSeb (g, rect [WNDRET_BOX_RIGHT] - 11, y, ef [0], ef [1]);
					}
					y += 16;
				}

				// The finger is only drawn when this form is on top, so it doesn't show under
				// another window.
				if (apdat_.IsTopForm (this)) {
					apdat_.resCom_.seb [AppData.RESCOM_FINGER_L].Draw (g, selH + 20, selY - 2 + 6, apdat_.resCom_.img, -1);
				}

				// 所持Ｐ
				x = rect [WNDRET_BOX_LEFT] + 3;
				y = GetBoxFooterY (rect [WNDRET_BOX_BOTTOM]);
				apdat_.resCom_.DrawSeb (g, x - 3, y + 6, AppData.RESCOM_POWER_STR);
				apdat_.DrawPowerGauge (g, x - 3 + 28, y + 6, chara_.energy_, chara_.GetStatus (0));
				x += 100;

				g.SetColor (30, 30, 30);
				// The energy number turns red when the previewed training would take energy below
				// zero. For example, energy 5 and a cost of 8 give -3.
				if (preview != null && chara_.energy_ - preview.energy_ < 0) {
					g.SetColor (255, 0, 0);
				}
				g.DrawString (LF ("11,+5,+1"), chara_.energy_, x, y, 4);
				x += 5;
				if (preview != null) {
					// The cost is negated before it is drawn, so an energy_ of 8 appears as -8
					// next to the current energy.
					int energyLoss = -preview.energy_;
					g.SetColor (255, 0, 0);
					g.DrawString (energyLoss, x, y);
				}

				// 同僚
				apdat_.DrawHuman (g, subRight + (rect [WNDRET_BOX_RIGHT] - subRight) * 75 / 100, y + 12, 4, apdat_.GetBodyFrame (4, loopCounter_), chara_.id_);

			}else if (type_ == 26) {
				// ======================================
				// 教育実行
				// ======================================
				int[] rect = DrawWindow (g, 218, 166, LT ("教育中"), 8, 24, 21, WNDFLAG_BOX);
				// In this branch qlist1_ has one row per status, and these are the column
				// positions read from each row.
				int idxBefore = 0;
				int idxVar = 1;
				int idxAfter = 2;
				int idxMax = 3;
				int idxExecMax = 4;

				int x = rect [WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);

				// ================
				// 教育風景
				// ================
				x = rect [WNDRET_BOX_LEFT] + 10;
				y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);
				g.SetColor (30, 30, 30);
				g.DrawString (chara_.name_, 120, y, 2);
				// picT is used as the x coordinate of the picture and picL as its y, as the
				// DrawSeb and DrawHuman calls below show.
				int picT = rect [WNDRET_BOX_LEFT] + 10;
				int picL = rect [WNDRET_BOX_TOP] + 10;
				int picW = 48;
				int picH = 66;
				int bodyAni = 4;
				int bodyFrame = apdat_.GetBodyFrame (bodyAni, loopCounter_);
				// The training's animation_ value picks both the background frame and whether the
				// character uses animation 4 or 24. A null training_ counts as 0.
				int trainAni = (training_ != null) ? training_.animation_ : 0;
				if (trainAni == 0) bodyAni = 24;
				if (mode_ == 0) bodyFrame = apdat_.GetBodyFrame (bodyAni, frame_);
				if (mode_ == 1) bodyFrame = 0;
				// From mode_ 2 the pose is still until frame_ 4. Then a big bonus switches to
				// animation 25, and a failure (value2_ at most 0 with a non-negative cost)
				// switches to 31. The failure check comes second, so it wins if both hold.
				if (mode_ >= 2) {
					bodyFrame = 0;
					if (trainingBigBonus_ && frame_ >= 4) {
						bodyAni = 25;
						bodyFrame = apdat_.GetBodyFrame (bodyAni, frame_ - 4);
					}
					if (training_ != null && value2_ <= 0 && training_.cost_ >= 0 && frame_ >= 4) {
						bodyAni = 31;
						bodyFrame = apdat_.GetBodyFrame (bodyAni, frame_ - 4);
					}
				}
				trainingBg_ = trainAni;
				apdat_.resGame_.DrawSeb (g, picT, picL, 10, trainingBg_);
				int flop = 0;
				int bodyX = picT + picW / 2;
				int bodyY = picL + picH - 8;
				apdat_.DrawHuman (g, bodyX, bodyY, bodyAni, bodyFrame, chara_.id_, flop);

				// その他教育関連効果表現
				int frame = -1;
				// The effect sprite advances one frame every 3 ticks and cycles through 5 frames.
				// It is shown only while frame2_ is between 0 and 45.
				if (0 <= frame2_ && frame2_ < 45) frame = (frame2_ / 3) % 5;
				if (frame != -1) {
					apdat_.resCom_.DrawSeb (g, bodyX, bodyY, AppData.RESCOM_POWUP_EFFECT, frame);
				}

				// The speech bubble only comes with a big bonus, once the result stage (mode_ 2 or
				// later) is reached.
				if (mode_ >= 2 && trainingBigBonus_) {
					apdat_.DrawFukidashi (g, bodyX, bodyY - 35, 0, frame_);
				}

				// ================
				// ステータス
				// ================
				x = picT + picW + 20;
				y = rect [WNDRET_BOX_TOP] + 10;
				for (int i = 0; i < 4; i++) {
					int s = TrainingData.EFFIDSTATUS [i];
					int icon = Character.GetStatusIcon (s);
					if (icon != -1) {
						apdat_.resCom_.DrawSeb (g, x - (Jp () ? 0 : 5), y - 1, AppData.RESCOM_ICON, icon);
					}
					g.SetColor (60, 100, 200);
					g.DrawString (LF ("11,-5,"), Character.STATUSNAME [s], x + 20, y);
					bodyFrame = 34;
					// bodyFrame is reused here as the number sprite set. It is 34 when the before
					// value equals the exec-max column and 35 or 36 when it is above or below it.
					if (qlist1_ [i] [idxBefore] > qlist1_ [i] [idxExecMax]) {
						bodyFrame = 35;
					} else if (qlist1_ [i] [idxBefore] < qlist1_ [i] [idxExecMax]) {
						bodyFrame = 36;
					}
					apdat_.DrawNumImage (g, bodyFrame, qlist1_ [i] [idxBefore], x + 75 + (Jp () ? 0 : 13), y + 1, 0, 4);
					// In mode_ 2 the change is shown from frame_ 12. Its sign picks sprite set 35
					// or 36 and its size is drawn without the sign, moved sideways by Graph.Easing
					// from frame_ - 12.
					if (mode_ == 2 && qlist1_ [i] [idxVar] != 0 && frame_ >= 12) {
						apdat_.DrawNumImage (g, qlist1_ [i] [idxVar] > 0 ? 35 : 36, ";", JMath.Abs (qlist1_ [i] [idxVar]), string.Empty, x + 75 + 5 + (Jp () ? 0 : 13) + Graph.Easing (0, 5, 3, frame_ - 12, 80), y + 1, 0);
					}
					y += 18;
				}

				// ================
				// 演出部分
				// ================
				y = rect [WNDRET_BOX_BOTTOM] - 18;
				// The in-progress caption stays for the first 10 frames of mode_ 1 too, and the
				// gauge is held at 40 then. execName_ is used when it is set, and otherwise the
				// training name is put into a fallback label.
				if (mode_ == 0 || (mode_ == 1 && frame_ < 10)) {
					g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
					string text = training_.execName_;
					if (text == null || StringEx.Length (text) == 0) {
						text = LT ("<0>中", training_.name_);
					}
					g.DrawString (text, 120, y, 2);
					int f = frame_;
					if (mode_ == 1) f = 40;
					apdat_.DrawGauge (g, picT, picL, 48, f, 28, 3);
					GameView.AddTouch (5, 20);
				} else if (mode_ == 2) {
					if (type_ == 26) {
						// With ClampMax capping frame_ at 12, the text starts 12 px low and
						// outside the 12 px clip, then slides up one pixel per frame until it
						// rests at y from frame_ 12.
						int yy = y + 12 - AppData.ClampMax (frame_, 12);
						g.SetClip (0, y, 240, 12);
						// The result text is chosen in order: a negative cost shows the reward
						// value3_, then big bonus, then failure, then plain completion.
						if (training_.cost_ < 0) {
							g.SetColor (Graphics.GetColorOfRGB (30, 30, 30));
							g.DrawString (LT ("報酬 <0>", YEN (value3_)), 120, yy, 2);
						} else if (trainingBigBonus_) {
							g.SetColor (Graphics.GetColorOfRGB (0, 0, 255));
							g.DrawString (LT ("大成功!!"), 120, yy, 2);
						} else if (value2_ <= 0 && training_.cost_ >= 0) {
							g.SetColor (Graphics.GetColorOfRGB (30, 30, 30));
							g.DrawString (LT ("失敗…"), 120, yy, 2);
						} else {
							g.SetColor (Graphics.GetColorOfRGB (30, 30, 30));
							g.DrawString (LT ("完了"), 120, yy, 2);
						}
						g.ClearClip ();
					}
				} else if (mode_ == 3) {
					// Mode 3 uses the same slide-up but with a 14 px clip starting one pixel
					// higher.
					g.SetClip (0, y - 1, 240, 14);
					int yy = y + 12 - AppData.ClampMax (frame_, 12);
					g.SetColor (60, 100, 200);
					if (trainingBigBonus_) {
						g.SetColor (Graphics.GetColorOfRGB (0, 0, 255));
						g.DrawString (LT ("能力が大幅アップしました!!"), 120, yy, 2);
					} else if (value2_ <= 0 && training_.cost_ >= 0) {
						g.SetColor (Graphics.GetColorOfRGB (30, 30, 30));
						g.DrawString (LT ("失敗…"), 120, yy, 2);
					} else {
						g.SetColor (Graphics.GetColorOfRGB (30, 30, 30));
						g.DrawString (LT ("能力がアップしました"), 120, yy, 2);
					}
					g.ClearClip ();
				}

				// ================
				// 共通
				// ================
				y = GetBoxFooterY (rect [WNDRET_BOX_BOTTOM]);
				// switch1_ gates the OK command and its touch id 2, so the player can't dismiss
				// the window until it is set.
				if (switch1_) {
					g.SetColor (0, 0, 0);
					DrawCommand (g, LT ("了解"), 120, y, 2, true, 10, true);
					GameView.AddTouch (2);
				}
			} else if (type_ == 28) {
				// ======================================
				// 進級
				// ======================================
				int[] rect = DrawWindow (g, 218, 166, LT ("レベルアップ中"), 8, 24, 21, WNDFLAG_BOX);
				// As in the training branch, qlist1_ holds one row per status, here taken in the
				// order of Character.MAIN_STATUS.
				int idxBefore = 0;
				int idxVar = 1;
				int idxAfter = 2;
				int idxMax = 3;
				int idxExecMax = 4;

				int x = rect [WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);

				// ================
				// 印象部分
				// ================
				x = rect [WNDRET_BOX_LEFT] + 10;
				y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);
				g.SetColor (30, 30, 30);
				g.DrawString (chara_.name_, 120, y, 2);
				int picT = rect [WNDRET_BOX_LEFT] + 10;
				int picL = rect [WNDRET_BOX_TOP] + 10;
				int picW = 48;
				int picH = 66;
				// The character loops animation 24 on loopCounter_ until mode_ 2, then plays 25
				// from frame_ so the celebration starts at its first frame.
				int bodyAni = 24;
				int bodyFrame = apdat_.GetBodyFrame (bodyAni, loopCounter_);
				if (mode_ >= 2) {
					bodyAni = 25;
					bodyFrame = apdat_.GetBodyFrame (bodyAni, frame_);
				}
				trainingBg_ = 0;
				apdat_.resGame_.DrawSeb (g, picT, picL, 10, trainingBg_);
				int flop = 4;
				int bodyX = picT + picW / 2;
				int bodyY = picL + picH - 8;
				apdat_.DrawHuman (g, bodyX, bodyY, bodyAni, bodyFrame, chara_.id_, flop);

				// その他教育関連効果表現
				int frame = -1;
				// The power-up effect runs longer here than in training: 120 ticks, or 40 steps,
				// cycling through 5 frames.
				if (0 <= frame2_ && frame2_ < 120) frame = (frame2_ / 3) % 5;
				if (frame != -1) {
					apdat_.resCom_.DrawSeb (g, bodyX, bodyY, AppData.RESCOM_POWUP_EFFECT, frame);
				}

				if (mode_ >= 2) {
					apdat_.DrawFukidashi (g, bodyX, bodyY - 35, 0, frame_);
				}

				// 証画像
				if (mode_ < 2) {
					int clipY = bodyY - 55;
					if (mode_ == 0) {
						g.SetClip (0, clipY - frame_ * 2, 240, frame_ * 4);
					}
					apdat_.resCom_.DrawSebAnchor (g, bodyX, clipY, AppData.RESCOM_LEVELUP, 0, 2);
					if (mode_ == 0) {
						g.ClearClip ();
					}
				}

				// ================
				// ステータス
				// ================
				x = picT + picW + 20;
				y = rect [WNDRET_BOX_TOP] + 10;
				for (int i = 0; i < Character.MAIN_STATUS.Length; i++) {
					int s = Character.MAIN_STATUS [i];
					int icon = Character.GetStatusIcon (s);
					if (icon != -1) {
						apdat_.resCom_.DrawSeb (g, x - (Jp () ? 0 : 5), y - 1, AppData.RESCOM_ICON, icon);
					}
					g.SetColor (60, 100, 200);
					g.DrawString (LF ("11,-5,"), Character.STATUSNAME [s], x + 20, y);
					apdat_.DrawNumImage (g, AppData.RESCOM_NUM17, qlist1_ [i] [idxBefore], x + 75 + (Jp () ? 0 : 13), y + 1, 0, 4);
					// In mode_ 1 the gains appear one row at a time as select_ moves forward, and
					// from mode_ 2 on all rows show them.
					if (mode_ > 1 || (mode_ == 1 && i <= select_)) {
						int yy = y + 1;
						// The row being revealed drops in from above: the offset is -12 at frame_
						// 0, rises 2 px per frame, and reaches 0 at frame_ 6 inside the 12 px
						// clip.
						if (mode_ == 1 && select_ == i) {
							yy += AppData.ClampMax (-12 + (frame_ * 2), 0);
						}
						g.SetClip (0, y, 240, 12);
						apdat_.DrawNumImage (g, AppData.RESCOM_NUM18, ";", qlist1_ [i] [idxVar], string.Empty, x + 75 + 5 + (Jp () ? 0 : 13), yy, 0);
						g.ClearClip ();
					}
					y += 18;
				}

				// ================
				// 演出部分
				// ================
				y = rect [WNDRET_BOX_BOTTOM] - 18;
				// Both text lines are drawn 14 px apart, with only a 12 px window showing. yyy
				// starts 14 px above y, so the first line begins hidden above the clip.
				g.SetClip (0, y, 240, 12);
				int yyy = y - 14;
				// LT takes its arguments as one tab-separated string. GetSalaryUpRatio is treated
				// as a percentage, so 110 is shown as a 10% raise from cost_ to value3_.
				string salaryText = LT ("年俸 <0>%ｱｯﾌﾟ <1> → <2>", ((chara_.GetSalaryUpRatio() - 100) + "\t" + YEN (chara_.cost_) + "\t" + YEN (value3_)));
				// The level shown is the current job level plus one, which is the level being
				// reached.
				string levelText = LT ("<0> Lv.<1> になります", chara_.GetJob ().name_ + "\t" + (chara_.GetJobLevel () + 1));
				if (mode_ == 3) {
					// In mode_ 3 the job notice slides down 2 px per frame and lands at y by
					// frame_ 7. The salary line follows 14 px below, outside the clip.
					yyy += AppData.ClampMax (frame_ * 2, 14);
					g.SetColor (30, 30, 30);
					g.DrawString (LT ("転職可能な職業が増えました!!"), 120, yyy, 2);
					yyy += 14;
					g.SetColor (60, 100, 200);
					g.DrawString (salaryText, 120, yyy, 2);
				} else {
					// Once select_ passes the last status, the salary line scrolls up into the 12
					// px clip. In mode_ 2 it stays one line lower, so only salaryText can be seen.
					if (mode_ == 1 && select_ >= Character.MAIN_STATUS.Length) {
						yyy += AppData.ClampMax (frame_ * 2, 14);
					} else if (mode_ == 2) {
						yyy += 14;
					}
					g.SetColor (30, 30, 30);
					g.DrawString (salaryText, 120, yyy, 2);
					yyy += 14;
					g.SetColor (60, 100, 200);
					g.DrawString (levelText, 120, yyy, 2);
				}
				g.ClearClip ();

				// ================
				// 後片付け部分
				// ================
				y = GetBoxFooterY (rect [WNDRET_BOX_BOTTOM]);
				// In mode_ 2 a non-empty list5_ shows a more-to-come prompt with an animated push
				// icon instead of OK. Its touch id 2 is added without a rect.
				if (mode_ == 2) {
					g.SetColor (0, 0, 0);
					if (list5_ == null || list5_.Length == 0) {
						int[] sel = DrawCommand (g, LT ("了解"), 120, y, 2, true, 10, true);
						GameView.AddTouch (g, 2, sel [0], sel [1], sel [2], sel [3]);
					} else {
						g.DrawString (LT ("さらに…"), 120, y, 2);
						apdat_.resCom_.DrawSeb (g, rect [WNDRET_BOX_RIGHT] - 5, rect [WNDRET_BOTTOM] - 3, AppData.RESCOM_PUSH);
						apdat_.resCom_.seb [AppData.RESCOM_PUSH].Frame ();
						GameView.AddTouch (2);
					}
				}
				// The final OK only shows in mode_ 3 once switch1_ is set, and it uses the rect
				// returned by DrawCommand as its touch area.
				if (mode_ == 3 && switch1_) {
					g.SetColor (0, 0, 0);
					int[] sel = DrawCommand (g, LT ("了解"), 120, y, 2, true, 10, true);
					GameView.AddTouch (g, 2, sel [0], sel [1], sel [2], sel [3]);
				}
			} else if (type_ == 36) {
				// ======================================
				// 紙面構成
				// ======================================
				int kh = 166 + 13 + (list1_.Length - 3) * 20;
				int[] rect = DrawWindow (g, 218, kh, LT ("<0> 紙面構成", apdat_.save_.strs [0]), 8, 24, 21, WNDFLAG_BOX);
				int x = rect [WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);

				// 修正
				if (select_ == -1) {
					select_ = 5;
				}
				if (select_ == 5) {
					g.SetColor (60, 100, 200);
				} else {
					g.SetColor (0, 0, 0);
				}
				int[] sel = DrawCommand (g, apdat_.save_.strs [0], 120, y, 2, select_ == 5, 10, select_ == 5);
				y = rect [WNDRET_BOX_TOP] + 10;
				int x1 = x + 65;
				int x2 = x + 48 + 10 + (rect [WNDRET_BOX_RIGHT] - (x + 48 + 10)) / 2;
				int lineH = 17;

				// 誌面全体
				int tendency = apdat_.save_.ints [32];
				if (tendency == -1) {
					// そもそも登場していないキャラがプレイヤーになっている場合に対応
					for (int i = 0; i < apdat_.areaData_.Length; i++) {
						if (apdat_.areaData_ [i].state_ == 1) {
							tendency = i;
							break;
						}
					}
				}
				apdat_.DrawBook (g, x, y + 2, game.Magazine.GetBookDesign (apdat_.magazineTendency_ [0], apdat_.magazineTendency_ [1]), apdat_.areaData_ [tendency].image_, true);
				g.SetColor (60, 100, 200);
				g.DrawString (LF ("10,,+1"), LT ("読者層"), x1, y);
				string st = game.Magazine.GetTendText (apdat_.magazineTendency_ [0], apdat_.magazineTendency_ [1]);
				g.SetColor (30, 30, 30);
				g.DrawString (LF ("10,,+1"), st, rect [WNDRET_BOX_RIGHT] - 10, y, 4);
				y += lineH;

				g.SetColor (60, 100, 200);
				g.DrawString (LF ("10,,+1"), LT ("広告料"), x1, y);
				// In this branch qlist1_[0] holds chosen spot indices and qlist1_[1] chosen serial
				// indices, with -1 for an empty slot.
				int adPay = game.Magazine.GetAdvertisePay (qlist1_ [0], qlist1_ [1]);
				g.SetColor (0, 0, 255);
				g.DrawString (LF ("10,,+1"), "+" + YEN (adPay), rect [WNDRET_BOX_RIGHT] - 10, y, 4);
				y += lineH;

				g.SetColor (60, 100, 200);
				g.DrawString (LF ("10,,+1"), LT ("原稿料"), x1, y);
				int loss = 0;
				// The fee total adds GetCost for each filled serial slot and skips empty ones.
				for (int i = 0; i < qlist1_ [1].Length; i++) {
					if (qlist1_ [1] [i] != -1) {
						loss += apdat_.serialData_ [qlist1_ [1] [i]].GetCost ();
					}
				}
				g.SetColor (255, 0, 0);
				g.DrawString (LF ("10,,+1"), "-" + YEN (loss), rect [WNDRET_BOX_RIGHT] - 10, y, 4);
				y = rect [WNDRET_BOX_TOP] + 65;

				// 掲載記事たち
				int selX = int.MaxValue;
				int selY = int.MaxValue;
				x1 = x + 20;
				for (int i = 0; i < list1_.Length; i++) {
					// Each list1_ entry packs a kind and a slot as kind * 100 + slot. For example,
					// 102 means kind 1, slot 2, so it reads qlist1_[1][2].
					int sbType = list1_ [i] / 100;
					int sbIdx = list1_ [i] % 100;
					int ty = qlist1_ [sbType] [sbIdx];
					g.SetColor (AppData.COLOR_RULED_LINE);
					g.DrawLine (rect [WNDRET_BOX_LEFT] + 2, y - 4, rect [WNDRET_BOX_RIGHT] - 1, y - 4, 1);
					if (sbType == 0) {
						g.SetColor (40, 66, 133);
						apdat_.FillArcRect (g, x - 2, y - 2, 16, 16, 2);
						g.SetColor (60, 100, 200);
						apdat_.FillArcRect (g, x - 1, y - 1, 14, 14, 2);
						g.SetColor (255, 255, 255);
						g.DrawString (LF ("10,,+1"), LT ("広"), x, y);
					} else if (sbType == 1) {
						g.SetColor (133, 66, 40);
						apdat_.FillArcRect (g, x - 2, y - 2, 16, 16, 2);
						g.SetColor (200, 100, 60);
						apdat_.FillArcRect (g, x - 1, y - 1, 14, 14, 2);
						int fontXh = 0;
						// The serial badge letter is moved 2 px left when the language code is
						// en-US.
						if (Language.GetLanguageCode () == "en-US") {
							fontXh = -2;
						}
						g.SetColor (255, 255, 255);
						g.DrawString (LF ("10,,+1"), LT ("連"), x + fontXh, y);
					}
					int col = Graphics.GetColorOfRGB (30, 30, 30);
					if (ty == -1) {
						col = Graphics.GetColorOfRGB (60, 100, 200);
					}
					if (select_ == i) {
						// Filled rows start their highlight 18 px further right to leave room for
						// the icon, and the touch area below uses the same left edge.
						int x1w = (ty == -1) ? x1 : x1 + 18;
						g.SetColor (AppData.COLOR_SELECT_BG);
						g.FillRect (x1w - 1, y - 1, rect [WNDRET_BOX_RIGHT] - 10 - x1w + 2, 14);
						selX = rect [WNDRET_BOX_RIGHT] - 10;
						selY = y;
						col = AppData.COLOR_SELECT_TEXT;
					}
					if (sbType == 0) {
						if (ty != -1) {
							apdat_.DrawSpotIcon (g, x1 + 1, y, apdat_.spotData_ [ty], false, false);
							g.SetColor (col);
							g.DrawString (LF ("10,,+1"), apdat_.spotData_ [ty].name_, x1 + 18, y);
							// 広告料
							g.SetColor (0, 0, 255);
							g.DrawString (LF ("10,,+1"), "+" + YEN (apdat_.spotData_ [ty].GetPay ()), rect [WNDRET_BOX_RIGHT] - 10, y, 4);
						} else {
							g.SetColor (col);
							g.DrawString (LT ("掲載広告を選ぶ"), x1 + 18, y);
						}
					} else if (sbType == 1) {
						if (ty != -1) {
							apdat_.DrawSerialIcon (g, x1, y - 1, ty);
							g.SetColor (col);
							g.DrawString (LF ("10,,+1"), apdat_.serialData_ [ty].name_, x1 + 18, y);
							// 原稿料
							g.SetColor (255, 0, 0);
							g.DrawString (LF ("10,,+1"), "-" + YEN (apdat_.serialData_ [ty].GetCost ()), rect [WNDRET_BOX_RIGHT] - 10, y, 4);
						} else {
							g.SetColor (col);
							g.DrawString (LF ("10,,+1"), LT ("連載記事を掲載する"), x1 + 18, y);
						}
					}
					// Each row's touch id carries its row index, matching the highlight rect, so a
					// tap selects that entry.
					GameView.AddTouch (g, 10, ((ty == -1) ? x1 : x1 + 18) - 1, y - 1, rect [WNDRET_BOX_RIGHT] - 10 - ((ty == -1) ? x1 : x1 + 18) + 2, 14, TOUCHKEY_SELECT | i, TouchOption.Create (256));
					y += 19;
				}
				GameView.AddTouch (g, 3, sel [0], sel [1], sel [2], sel [3], 131077, TouchOption.Create (256));

				// selX stays at int.MaxValue when no entry row is selected, for example on the
				// title command, and then no finger is drawn.
				if (selX != int.MaxValue) {
					apdat_.resCom_.DrawSeb (g, selX + 7, selY + 6, AppData.RESCOM_FINGER_L);
				}

				// 下部
				y = GetBoxFooterY (rect [WNDRET_BOX_BOTTOM]);
				// The footer shows a rename hint for the title command. Otherwise it shows details
				// of the selected entry, where sd and se stay null for an empty slot.
				if (select_ == 5) {
					g.SetColor (60, 100, 200);
					g.DrawString (LT ("タッチで名前を変更します"), 120, y, 2);
				} else {
					int sb_type = list1_ [select_] / 100;
					int sb_idx = list1_ [select_] % 100;
					int t_index = qlist1_ [sb_type] [sb_idx];
					SpotData sd = null;
					SerialData se = null;
					int[] req = null;
					if (sb_type == 0 && t_index != -1) sd = apdat_.spotData_ [t_index];
					if (sb_type == 1 && t_index != -1) se = apdat_.serialData_ [t_index];

					// 対象読者
					x1 = rect [WNDRET_BOX_LEFT];
					g.SetColor (60, 100, 200);
					DrawTargetSubscriber (g, rect [WNDRET_BOX_LEFT], 120, y, sd, se);

					// Lvと連載位置
					x1 = 135;
					if (sb_type == 0) {
						apdat_.resCom_.DrawSeb (g, x1, y, AppData.RESCOM_LEVEL, 0);
						x1 += 30;
						if (sd != null) {
							apdat_.DrawSpotLevel (g, x1 + (sd.CheckLevelMax () ? 15 : 0), y + 1, sd.level_, 4);
						}
						// A spot at max level is shown only as its level number, moved 15 px
						// right, with no gauge. An empty slot gets an empty gauge, and other spots
						// show exp_ out of GetNextExp.
						if (sd == null || !sd.CheckLevelMax ()) {
							x1 += 5;
							if (sd == null) {
								apdat_.DrawGauge (g, x1, y + 1, rect [WNDRET_BOX_RIGHT] - x1, 0, 100, 3);
							} else if (sd.CheckLevelMax ()) {
								apdat_.DrawGauge (g, x1, y + 1, rect [WNDRET_BOX_RIGHT] - x1, 100, 100, 2);
							} else {
								apdat_.DrawGauge (g, x1, y + 1, rect [WNDRET_BOX_RIGHT] - x1, sd.exp_, sd.GetNextExp (), 3);
							}
						}
					} else if (sb_type == 1 && se != null) {
						// Only the first effect id from GetEffect is named, next to the text from
						// GetEffectText.
						int[] data = se.GetEffect ();
						if (data.Length > 0) {
							g.SetColor (60, 100, 200);
							g.DrawString (LF ("10,,+1"), SerialData.EFFNAMES [data [0]], rect [WNDRET_BOX_RIGHT] - 30, y, 4);
							g.SetColor (30, 30, 30);
							g.DrawString (LF ("10,,+1"), se.GetEffectText (), rect [WNDRET_BOX_RIGHT], y, 4);
						}
					}
				}


			} else if (type_ == TYPE_NEWGAME) {
				// ======================================
				// 名前入力
				// ======================================
				int kw = 198;
				int kh = 166;
				int[] rect = DrawWindow (g, kw, kh, LT ("はじめから"), 8, 24, 21, WNDFLAG_BOX);
				int x = rect [WNDRET_BOX_LEFT] + 10;
				int y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);
				// The rows are numbered 0 for the town name, 1 for the magazine name and 2 for the
				// start command. select_ and the touch ids use the same numbers.
				int boxY = 0;
				int boxY1 = 1;
				int boxY2 = 2;
				int boxY3 = 3;

				// ================
				// 高さはとりあえず固定で
				// ================
				y = GetBoxHeaderY (rect [WNDRET_BOX_TOP]);
				string str = LT ("↑↓で移動 ");
				if (select_ == boxY) {
					str += LT ("タッチで変更"); 
				} else if (select_ == boxY1) {
					str += LT ("タッチで変更"); 
				} else if (select_ == boxY2) {
					str += LT ("タッチでｽﾀｰﾄ");
				}
				g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
				g.DrawString (str, 120, y, 2);
				// 入力努力アニメ
				int resEvntIdx = (select_ == boxY) ? 1 : 0;
				int[] sp = resEvents_ [resEvntIdx].seb [0].GetSprite (0, 0);
				int frameX = rect [WNDRET_BOX_LEFT] + 5;
				int frameY = rect [WNDRET_BOX_TOP] + 5;
				int frameW = rect [WNDRET_BOX_WIDTH] - 10;
				int frameH = 58;
				g.SetColor (68, 19, 21);
				g.DrawRect2 (frameX - 1, frameY - 1, frameW + 2, frameH + 2);
				// The clip keeps the characters walking in from outside the frame hidden until
				// they cross its edge.
				g.SetClip (frameX, frameY, frameW, frameH);

				Vector v = new Vector ();
				int comCount = 0;
				// comAry lists the characters for which Check(2) passes. The scenes below read
				// comAry[0] and comAry[2], so at least three must pass.
				for (int i = 0; i < apdat_.characters_.Length; i++) {
					if (apdat_.characters_ [i] != null && apdat_.characters_ [i].Check (2))
						v.AddElement (new JInteger (i));
				}
				int[] comAry = Util.IntegerVectorToIntAry (v); 
				ResourceManager rm = resEvents_ [resEvntIdx];
				if (resEvntIdx == 0) {
					// --- 広告用
					rm.DrawSebAnchor (g, frameX + frameW / 2, frameY + frameH, 0, 0, 0, 66);
					apdat_.DrawHuman (g, frameX + 25, frameY + frameH + 1, 3, apdat_.GetBodyFrame (3, loopCounter_), 0);
					// The walker enters from the right and stops at frameX + 50,
					// where it changes to standing animation 3.
					int ax = AppData.ClampMin (frameX + frameW + 40 - loopCounter_, frameX + 50);
					if (ax == frameX + 50) {
						apdat_.DrawHuman (g, ax, frameY + frameH + 1, 3, apdat_.GetBodyFrame (3, loopCounter_ + 10), 1);
					} else {
						apdat_.DrawHuman (g, ax, frameY + frameH + 1, 8, apdat_.GetBodyFrame (8, loopCounter_ + 10), 1);
					}
					// After tick 160 two more characters slide in from the right. They stop after
					// moving 60 px, then switch to animation 4.
					if (loopCounter_ > 160) {
						int mv = AppData.ClampMax (loopCounter_ - 160, 60);
						ax = frameX + frameW + 20 - mv;
						int bn = (mv == 60) ? 4 : 8;
						apdat_.DrawHuman (g, ax, frameY + frameH + 1, bn, apdat_.GetBodyFrame (bn, loopCounter_ + 30), comAry [2]);
						apdat_.DrawHuman (g, ax + 20, frameY + frameH + 1, bn, apdat_.GetBodyFrame (bn, loopCounter_ + 20), comAry [0]);
					}
				} else {
					// --- 雑誌用
					rm.DrawSebAnchor (g, frameX + frameW / 2, frameY + frameH + 10, 0, 0, 0, 66);
					rm.DrawSeb (g, frameX + 20, frameY + frameH - 10, 1, 0 + (loopCounter_ / 10) % 2);
					rm.DrawSeb (g, frameX + 40, frameY + frameH - 15, 1, 2 + (loopCounter_ / 10) % 2);
					rm.DrawSeb (g, frameX + frameW - 40, frameY + frameH - 12, 1, 4 + (loopCounter_ / 10) % 2);
					int cx = 0;
					// The runner's cycle is 400 ticks. For the first 200 it moves right to left at
					// 6 px per tick with animation 26, and after that left to right with animation
					// 27; at cTime 100 it is 600 px left of its start.
					int cTime = loopCounter_ % 400;
					if (cTime < 200) {
						cx = frameX + frameW + 40 - cTime * 6;
					} else {
						cx = (frameX - 40) + (cTime - 200) * 6; // 念の為
					}
					int dx = frameX + frameW / 2 + 10;
					int ef = 1 + ((cTime / 11) % 2);
					// Once the runner comes within 65 px of dx, value1_ steps 1, 2, 3, 0 on
					// successive frames, giving laugh frames 3, 4, 5, 2. A nonzero value1_ keeps
					// the laugh going until it wraps to 0, even after the runner has passed.
					if (JMath.Abs (dx - cx) < 65 || (value1_ > 0)) {
						// 笑い声
						value1_ = (value1_ + 1) % 4;
						ef = 2 + value1_;
					}
					// Each onlooker picks its facing animation by whether the runner is to its
					// right.
					apdat_.DrawHuman (g, dx-20, frameY + frameH - 8, (dx-20 < cx) ? 3 : 4, apdat_.GetBodyFrame (3, loopCounter_ + 20), 1);
					apdat_.DrawHuman (g, dx, frameY + frameH - 6, (dx < cx) ? 15 : 14, ef, comAry [2]);
					if (cTime < 200) {
						apdat_.DrawHuman (g, cx, frameY + frameH - 2, 26, 1 + (cTime / 3) % 3, 0);
					} else {
						apdat_.DrawHuman (g, cx, frameY + frameH - 2, 27, 1 + (cTime / 3) % 3, 0);
					}
				}
				g.ClearClip ();

				// ================
				// 入力ボックスに相当する部分
				// ================
				y = rect [WNDRET_BOX_BOTTOM] - 18 - 17;
				// Only the two text rows are drawn in this loop, and the start command follows
				// separately. The touch margins differ so the areas of neighbouring rows don't
				// overlap.
				for (int i = 0; i < 2; i++) {
					int yy = y + i * 17;
					if (i == boxY) {
						g.SetColor (60, 100, 200);
						g.DrawString (LF ("10,-1,+1"), LT ("あなたの町"), rect [WNDRET_BOX_LEFT] + 10 - (Jp () ? 0 : 5), yy);
						g.SetColor (0, 0, 0);
						int[] sel = DrawCommand (LF ("10,,+1"), g, textAry_ [i], rect [WNDRET_BOX_RIGHT] - 10, yy, 4, select_ == boxY, select_ == boxY);
						GameView.AddTouch (g, 2, sel [0], sel [1], sel [2], sel [3], TOUCHKEY_SELECT | boxY, TouchOption.Create (256).Margin (20, 20, 20, 20));
					} else if (i == boxY1) {
						g.SetColor (60, 100, 200);
						g.DrawString (LF ("10,-1,+1"), LT ("雑誌の名前"), rect [WNDRET_BOX_LEFT] + 10 - (Jp () ? 0 : 5), yy);
						g.SetColor (0, 0, 0);
						int[] sel = DrawCommand (LF ("10,,+1"), g, textAry_ [i], rect [WNDRET_BOX_RIGHT] - 10, yy, 4, select_ == boxY1, select_ == boxY1);
						GameView.AddTouch (g, 2, sel [0], sel [1], sel [2], sel [3], TOUCHKEY_SELECT | boxY1, TouchOption.Create (256).Margin (20, 20, 20, 5));
					}
				}


				y = GetBoxFooterY (rect [WNDRET_BOX_BOTTOM]);
				if (select_ == boxY2) {
					g.SetColor (60, 100, 200);
				} else {
					g.SetColor (0, 0, 0);
				}
				// The start command's touch id carries row 2, the same id the keyboard path uses
				// through select_.
				int[] sel2 = DrawCommand (g, LT ("ｹﾞｰﾑをｽﾀｰﾄする"), 120, y, 2, select_ == boxY2, 1, select_ == boxY2);
				GameView.AddTouch (g, 2, sel2 [0], sel2 [1], sel2 [2], sel2 [3], TOUCHKEY_SELECT | boxY2, TouchOption.Create (256).Margin (20, 20, 5, 20));
			} else {
				_draw3 (g);
			}
		}
	}
}

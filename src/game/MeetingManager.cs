/*
 * Runs the planning meeting scene frame by frame. Init seats the chief and eligible staff around
 * the first table model on the map and scripts a list of speech steps. Update then plays one step
 * at a time, and DialogResult applies or cancels the plan. Each staff step adds a parameter ball,
 * and UpdateBalls adds its value to featureParam_ when it lands; UpdateBalls never moves a ball
 * out of state -1, so something outside this class has to start its flight. A step waits until its
 * text has finished, COMMENT_WAIT frames have passed, and no ball or title swap is pending. Update
 * returns the confirm dialog at most once, and its result must come back through DialogResult.
 */
using bririlin.unity.ui;
using java.lang;
using java.util;
using main;

namespace game
{
	/// <summary>
	/// 企画会議（SubForm 29）。会議テーブル（modelTypeTable_[11]）のまわりに編集長と担当班が立ち、
	/// 順に発言する。記者の発言ごとにパラメータの玉が飛んで featureParam_ が上がり、最後に
	/// 編集長が特集名を決める。制作を始めるか確かめ、はいなら雑誌にパラメータと特集名を入れて
	/// 特集の作業を始める（いいえなら制作をやめる）。
	/// mode_ : 0 開始（暗転から 10 フレーム）、1 会議、2 終わり（暗転）
	/// </summary>
	public class MeetingManager
	{
		public const int COMMENT_WIDTH = 150;		// 発言の幅
		public const int COMMENT_WAIT = 20;			// 発言し終えてから次までのフレーム
		public const int NAME_CHANGE = 13;			// 特集名が入れ替わる高さ
		public const int BALL_SPEED = 4;			// 玉の速さ

		public int mode_;							// モード
		public int frame_;							// モードのフレーム
		public bool fin_;							// 終わった
		public Vector objects_;						// ビューに置く物（ViewObject）
		/// <summary>
		/// Each row holds seven ints. Slot 1 is the member's index in the seating order, and
		/// StartStep uses that index's parity to choose the side of the comment.
		/// </summary>
		public int[][] members_;					// 出席者 {キャラ, 場所, 向き, 体, フレーム, x, y}
		public Vector comments_;					// 発言 object[] { int[] {キャラ, 0 左 1 右, 発声カウント, 吹き出し}, TextLayout }
		public int commentHeight_;					// 発言の高さの合計
		public int commentScroll_;					// 発言のスクロール
		/// <summary>
		/// A ball in state -1 is never advanced here, so a new ball holds back the next speech step
		/// until its state is changed from outside.
		/// </summary>
		public Vector balls_;						// パラメータの玉 int[] {パラメータ, x, y, 値, 状態(-1 出る前 0 飛ぶ 1 落ちる), キャラ}
		/// <summary>
		/// Indexed by the parameter ID a ball carries. Slot 1 counts up from 1 while the bounce
		/// animation plays and returns to 0 when it ends.
		/// </summary>
		public int[][] featureParam_;				// 会議で決まったパラメータ [パラメータ] {値, 弾みアニメ}
		public string featureName_;					// 特集名
		public string featureNewName_;				// 入れ替わる特集名（null なし）
		public int featureNameChange_;				// 入れ替わりの進み
		public int featureScroll_;					// 長い特集名のスクロール
		public string paramHeaderText_;				// パラメータ欄の見出し

		private Magazine magazine_;					// 作る雑誌
		private Vector steps_;						// 発言の予定 object[] { JInteger キャラ, string 文, int[] {パラメータ, 値} }
		private int stepIndex_;						// 次の発言
		private object[] current_;					// 今の発言
		private int wait_;							// 次の発言までの待ち
		private form.SubForm dialog_;				// 確認の画面
		private bool confirmed_;					// 確認した

		private static AppData App()
		{
			return AppData.GetInstance();
		}

		/// <summary>会議の準備。出席者をテーブルのまわりに立たせ、発言の予定を作る</summary>
		public void Init(form.SubForm subForm)
		{
			AppData apdat = App();
			// The sub form's magazine wins, and the app's current magazine is the fallback.
			magazine_ = subForm.magazine_ != null ? subForm.magazine_ : apdat.magazine_;
			mode_ = 0;
			frame_ = 0;
			fin_ = false;
			objects_ = new Vector();
			comments_ = new Vector();
			balls_ = new Vector();
			featureParam_ = new int[Magazine.MAIN_PARAMS.Length][];
			for (int i = 0; i < featureParam_.Length; i++)
			{
				featureParam_[i] = new int[2];
			}
			featureName_ = form.MyFormBase.LT("（特集名 未定）");
			featureNewName_ = null;
			paramHeaderText_ = form.MyFormBase.LT("会議の成果");

			// 出席者：編集長と、特集班・広告班の記者（探検中でない人）
			Vector ids = new Vector();
			// The chief is always added first, so the chief takes places[0], the first place
			// GetPlaces returns.
			ids.AddElement(new JInteger(AppData.CHARA_CHEIF));
			AddMembers(ids, apdat.GetFeatureChargers());
			AddMembers(ids, apdat.GetAdvertiseChargers());

			Map map = apdat.map_;
			// Only the first building listed under model type 11 is used. With none, table stays
			// null and GetPlaces returns one place, so count below becomes 1 and only the chief
			// attends.
			Building table = map.modelTypeTable_[11].Size() > 0 ? (Building)map.modelTypeTable_[11].FirstElement() : null;
			int[][] places = GetPlaces(map, table);
			// Attendees beyond the available places are dropped. For example, five attendees
			// around a table with four walkable cells leave out the last one added.
			int count = System.Math.Min(ids.Size(), places.Length);
			members_ = new int[count][];
			for (int i = 0; i < count; i++)
			{
				int chara = ((JInteger)ids.ElementAt(i)).IntValue();
				int[] place = places[i];
				// Adding the facing to RESBODY_STAND_U picks STAND_U, STAND_R, STAND_D or STAND_L,
				// because BODY_PARAMS lists those four in direction order 0 up, 1 right, 2 down, 3
				// left.
				int body = AppData.RESBODY_STAND_U + place[2];
				members_[i] = new int[] { chara, i, place[2], body, 0, place[0], place[1] };
				ViewObject vo = new ViewObject(AppData.GOBJTYPE_CHARA, chara, place[0], place[1], place[2], body);
				vo.on_ = table;
				objects_.AddElement(vo);
			}
			MakeSteps(apdat);
		}

		private void AddMembers(Vector ids, int[] charas)
		{
			AppData apdat = App();
			for (int i = 0; charas != null && i < charas.Length; i++)
			{
				data.Character chara = apdat.characters_[charas[i]];
				// Only characters in state 2 who are not exploring attend. The id check below
				// keeps someone listed in both the feature and advertising teams from being seated
				// twice.
				if (chara.state_ != 2 || chara.CheckExplorer())
				{
					continue;
				}
				bool found = false;
				for (int j = 0; j < ids.Size() && !found; j++)
				{
					found = ((JInteger)ids.ElementAt(j)).IntValue() == chara.id_;
				}
				if (!found)
				{
					ids.AddElement(new JInteger(chara.id_));
				}
			}
		}

		/// <summary>テーブルのまわりの立つ場所 {x, y, 向き}。上の辺（編集長）、下、左、右の順</summary>
		private static int[][] GetPlaces(Map map, Building table)
		{
			Vector places = new Vector();
			// Without a table, a single place at the entrance facing down is returned.
			if (table == null)
			{
				int[] c = map.GetEntranceInside();
				places.AddElement(new int[] { c[0], c[1], 2 });
			}
			else
			{
				// The table spans its first map chip (x0, y0) to mapchip_ (x1, y1), inclusive.
				// Cells are tried in this order: the row above facing down, the row below facing
				// up, then the left and right columns alternating per row. A 2x1 table at
				// (5,4)-(6,4) gives (5,3), (6,3), (5,5), (6,5), (4,4), (7,4) when all of them are
				// walkable.
				int x0 = table.mapchips_[0][0].xi_;
				int y0 = table.mapchips_[0][0].yi_;
				int x1 = table.mapchip_.xi_;
				int y1 = table.mapchip_.yi_;
				for (int x = x0; x <= x1; x++)
				{
					AddPlace(map, places, x, y0 - 1, 2);
				}
				for (int x = x0; x <= x1; x++)
				{
					AddPlace(map, places, x, y1 + 1, 0);
				}
				for (int y = y0; y <= y1; y++)
				{
					AddPlace(map, places, x0 - 1, y, 1);
					AddPlace(map, places, x1 + 1, y, 3);
				}
			}
			int[][] result = new int[places.Size()][];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (int[])places.ElementAt(i);
			}
			return result;
		}

		private static void AddPlace(Map map, Vector places, int xi, int yi, int dir)
		{
			if (map.IsWalkable(xi, yi))
			{
				int[] c = map.mapchips_[yi][xi].GetCenter();
				places.AddElement(new int[] { c[0], c[1], dir });
			}
		}

		/// <summary>発言の予定を作る</summary>
		private void MakeSteps(AppData apdat)
		{
			steps_ = new Vector();
			// Area, theme and keyword names are read once here and baked into the step texts.
			string area = apdat.areaData_[magazine_.area_].name_;
			string theme = apdat.themeData_[magazine_.theme_].name_;
			string keyword = apdat.keywordData_[magazine_.keyword_].name_;
			// Speaker -1 matches no member, so this opening line gets no bubble owner and stays on
			// side 0.
			AddStep(-1, form.MyFormBase.LT("企画会議を始めます"), null);
			// The LT parameters go in as one tab-separated string that fills <0>, <1> and <2> in
			// order.
			AddStep(AppData.CHARA_CHEIF, form.MyFormBase.LT("今回は<0>で<1>、切り口は<2>だ。アイデアを頼む！", area + "\t" + theme + "\t" + keyword), null);
			for (int i = 0; i < members_.Length; i++)
			{
				int id = members_[i][0];
				if (id == AppData.CHARA_CHEIF)
				{
					continue;
				}
				data.Character chara = apdat.characters_[id];
				// 一番得意なパラメータで提案する
				int best = 0;
				// power starts at -1 and the comparison is strict, so the earliest parameter in
				// MAIN_PARAMS wins a tie.
				int power = -1;
				for (int p = 0; p < Magazine.MAIN_PARAMS.Length; p++)
				{
					int paramPower = chara.GetMagazineParamPower(Magazine.MAIN_PARAMS[p]);
					if (paramPower > power)
					{
						power = paramPower;
						best = Magazine.MAIN_PARAMS[p];
					}
				}
				// A power of 87 gives 17 plus Util.Random(5), clamped into 1..50. A low power
				// still contributes at least 1.
				int value = AppData.Clamp(power / 5 + Util.Random(5), 1, 50);
				string text;
				if (best == Magazine.PARAM_QUALITY)
				{
					text = form.MyFormBase.LT("<0>の人に話を聞いてきます！", area);
				}
				else if (best == Magazine.PARAM_TEXT)
				{
					text = form.MyFormBase.LT("<0>を<1>の目線で書いてみます", theme + "\t" + keyword);
				}
				else
				{
					text = form.MyFormBase.LT("写真をたくさん使って見やすくしましょう");
				}
				AddStep(id, text, new int[] { best, value });
			}
			// Parameter -1 marks the final step as the name announcement, so StartStep starts a
			// title swap instead of a ball.
			AddStep(AppData.CHARA_CHEIF, form.MyFormBase.LT("よし、特集名は『<0>』でいこう！", magazine_.featureName_), new int[] { -1, 0 });
		}

		private void AddStep(int chara, string text, int[] param)
		{
			steps_.AddElement(new object[] { new JInteger(chara), text, param });
		}

		/// <summary>
		/// 確認の画面の結果。いいえなら制作をやめて true（会議の画面を閉じる）
		/// </summary>
		public bool DialogResult(form.SubForm dialog)
		{
			// Results for any other dialog return false and change nothing.
			if (dialog != dialog_)
			{
				return false;
			}
			dialog_ = null;
			// Result 0 is the first button (はい). Any other result cancels the magazine and ends
			// the meeting at once, without the fade-out mode.
			if (dialog.result_ != 0)
			{
				magazine_.Cancel();
				fin_ = true;
				return true;
			}
			// 決まった内容を雑誌に入れて制作を始める
			for (int p = 0; p < featureParam_.Length; p++)
			{
				// Meeting values are applied with ParamUp per index before the name and both work
				// processes are set. Mode 2 then fades out over 12 frames.
				magazine_.ParamUp(p, featureParam_[p][0]);
			}
			magazine_.featureName_ = featureName_;
			magazine_.SetFeatureProcess(1);
			magazine_.SetAdvertiseProcess(1);
			mode_ = 2;
			frame_ = 0;
			return false;
		}

		/// <summary>１フレーム進める。確認の画面を出す時はそれを返す</summary>
		public form.SubForm Update()
		{
			// Balls and the title swap advance every frame in every mode, so they keep moving
			// during the fade-in and fade-out too.
			frame_++;
			UpdateBalls();
			UpdateName();
			if (mode_ == 0)
			{
				if (frame_ >= 10)
				{
					mode_ = 1;
					frame_ = 0;
				}
				return null;
			}
			if (mode_ == 2)
			{
				if (frame_ >= 12)
				{
					fin_ = true;
				}
				return null;
			}
			// 会議
			if (current_ != null)
			{
				TextLayout tl = (TextLayout)current_[1];
				if (!tl.IsEnd())
				{
					tl.Frame();
					return null;
				}
				// After the text ends, COMMENT_WAIT (20) frames pass before the bubble is taken
				// off the speaker.
				if (++wait_ < COMMENT_WAIT)
				{
					return null;
				}
				SetSpeaker(current_, false);
				current_ = null;
			}
			// The next step waits for every ball to land and for any title swap to finish.
			if (balls_.Size() > 0 || featureNewName_ != null)
			{
				return null;
			}
			if (stepIndex_ < steps_.Size())
			{
				StartStep((object[])steps_.ElementAt(stepIndex_++));
				return null;
			}
			// confirmed_ stops the dialog from being made again on later frames, whether it is
			// still open or already closed.
			if (!confirmed_)
			{
				confirmed_ = true;
				dialog_ = form.SubForm.MakeDialog(form.MyFormBase.LT("この企画で制作を始めますか？"), form.MyFormBase.LT("はい\tいいえ"));
				return dialog_;
			}
			return null;
		}

		/// <summary>発言を始める。パラメータがあれば玉を出し、特集名なら入れ替える</summary>
		private void StartStep(object[] step)
		{
			int chara = ((JInteger)step[0]).IntValue();
			string text = (string)step[1];
			int[] param = (int[])step[2];
			// Side is the parity of the member index. A speaker not in members_, such as -1, keeps
			// side 0.
			int side = 0;
			for (int i = 0; i < members_.Length; i++)
			{
				if (members_[i][0] == chara)
				{
					side = i % 2;
				}
			}
			TextLayout tl = new TextLayout();
			tl.SetSize(COMMENT_WIDTH, 100);
			tl.SetText(text);
			object[] comment = new object[] { new int[] { chara, side, 0, -1 }, tl };
			comments_.AddElement(comment);
			// Total height is rebuilt over every comment, each adding max(height, 12) + 7. Layouts
			// 10 and 30 high give 19 + 37 = 56.
			commentHeight_ = 0;
			for (int i = 0; i < comments_.Size(); i++)
			{
				TextLayout layout = (TextLayout)((object[])comments_.ElementAt(i))[1];
				commentHeight_ += System.Math.Max(layout.GetHeight(), 12) + 5 + 2;
			}
			current_ = comment;
			wait_ = 0;
			SetSpeaker(comment, true);
			if (param != null)
			{
				if (param[0] == -1)
				{
					featureNewName_ = magazine_.featureName_;
					featureNameChange_ = 0;
				}
				else
				{
					// The ball starts at (0, 0) in state -1 and carries {parameter, value,
					// speaker}; it is not positioned here.
					balls_.AddElement(new int[] { param[0], 0, 0, param[1], -1, chara });
				}
			}
		}

		/// <summary>話している人の吹き出しを付け外しする</summary>
		private void SetSpeaker(object[] comment, bool on)
		{
			int chara = ((int[])comment[0])[0];
			for (int i = 0; i < objects_.Size(); i++)
			{
				ViewObject vo = (ViewObject)objects_.ElementAt(i);
				if (vo.id_ == chara)
				{
					vo.comment_ = on ? comment : null;
				}
			}
		}

		/// <summary>玉：0 は上へ飛ぶ（上端で画面が 1 にする）、1 はパラメータ欄へ落ちて値を足す</summary>
		private void UpdateBalls()
		{
			// Walks backward so that RemoveElementAt does not skip the following ball.
			for (int i = balls_.Size() - 1; i >= 0; i--)
			{
				int[] ball = (int[])balls_.ElementAt(i);
				if (ball[4] == 0)
				{
					ball[2] -= BALL_SPEED;
				}
				else if (ball[4] == 1)
				{
					// Falling is one pixel per frame faster than rising. The ball lands once y
					// reaches 0, adds its value capped at Magazine.PARAM_MAX, and starts the
					// bounce counter.
					ball[2] += BALL_SPEED + 1;
					if (ball[2] >= 0)
					{
						featureParam_[ball[0]][0] = AppData.ClampMax(featureParam_[ball[0]][0] + ball[3], Magazine.PARAM_MAX);
						featureParam_[ball[0]][1] = 1;
						balls_.RemoveElementAt(i);
						App().PlaySe(AppData.RESSOUND_SE02);
					}
				}
			}
			for (int p = 0; p < featureParam_.Length; p++)
			{
				if (featureParam_[p][1] != 0)
				{
					featureParam_[p][1]++;
					// On later frames the bounce counter runs up to ARTICLE_PARAM_ANIM.Length,
					// then resets to 0.
					if (featureParam_[p][1] > form.SubForm.ARTICLE_PARAM_ANIM.Length)
					{
						featureParam_[p][1] = 0;
					}
				}
			}
		}

		/// <summary>特集名を下から入れ替える</summary>
		private void UpdateName()
		{
			if (featureNewName_ == null)
			{
				return;
			}
			featureNameChange_++;
			// After NAME_CHANGE (13) frames the new title replaces the old one, and scrolling of
			// long titles restarts from 0.
			if (featureNameChange_ >= NAME_CHANGE)
			{
				featureName_ = featureNewName_;
				featureNewName_ = null;
				featureNameChange_ = 0;
				featureScroll_ = 0;
			}
		}
	}
}

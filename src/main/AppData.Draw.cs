/*
 * Collects AppData's drawing helpers and small utilities: clamps and number formatting,
 * compositing characters from body, head and face parts, a per-layer Z-sort list, short-lived map
 * effects, and the windows, boxes, gauges, icons and number text of the UI. Callers fill the
 * Z-sort list with InsertGameObject and draw it with DrawZSortObjects. Its state is kept in
 * zObjects_ and zOrder_: inserting clears a layer's order, and drawing sorts the layer again on
 * demand. Effects are added and aged in UpdateEffect3D and drawn by DrawEffect with the current
 * scroll. Many routines draw a sprite from the loaded resources and then paint flat shapes and
 * text with the current Graphics color.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.util;
using form;
using data;
using game;

namespace main
{
	// AppData の描画まわりと小さな共通処理
	public partial class AppData {
		// 画面の基本幅
		public const int MAIN_WIDTH = 240;

		// セーブ値の位置（save_.ints）
		public const int INTS_POPULAR = 59;					// 雑誌人気（最高順位）
		public const int INTS_TOPSALES = 60;					// 最高売上部数

		// 色
		public static readonly int COLOR_FONT_BLACK = Graphics.GetColorOfRGB(30, 30, 30);
		public static readonly int COLOR_SELECT_BG = Graphics.GetColorOfRGB(159, 189, 255);
		public static readonly int COLOR_SELECT_TEXT = Graphics.GetColorOfRGB(20, 40, 150);
		public static readonly int COLOR_RULED_LINE = Graphics.GetColorOfRGB(161, 216, 244);
		public static readonly int COLOR_COMMAND_BG = Graphics.GetColorOfRGB(60, 100, 200);
		public static readonly int COLOR_COMMAND_TEXT = Graphics.GetColorOfRGB(255, 255, 255);

		// 報告書の項目名と集計フラグ（REPORT_* 順）
		public static readonly String[] REPORTTEXT = { "賞金", "雑誌", "探検", "調査・研究", "人件費", "宣伝", "その他" };
		/// <summary>
		/// One flag word per REPORTTEXT entry, in the same order, telling whether that line carries
		/// income, expense or both.
		/// </summary>
		public static readonly int[] REPORTFLAGS = {
			REPORTFLAG_IN,						// 賞金
			REPORTFLAG_IN | REPORTFLAG_OUT,		// 雑誌（売上・制作費）
			REPORTFLAG_IN | REPORTFLAG_OUT,		// 探検（お宝・費用）
			REPORTFLAG_OUT,						// 調査・研究
			REPORTFLAG_OUT,						// 人件費
			REPORTFLAG_OUT,						// 宣伝
			REPORTFLAG_IN | REPORTFLAG_OUT,		// その他
		};

		// 体型情報 { FIX 固定コマ, SPEED コマ送り間隔, SET 型セット, HEIGHT 首の高さ, BODY 向き(0上1右2下3左), UNDER 椅子の下絵 }
		public static readonly int[][] BODY_PARAMS = {
			new int[] { 1,  0, -1,                  0, 2, 0 },	// HEAD
			new int[] { 1,  0, -1,                 14, 2, 0 },	// BUSTUP
			new int[] { 0, 20, BODYSET_STAND,      16, 0, 0 },	// STAND_U
			new int[] { 0, 20, BODYSET_STAND,      16, 1, 0 },	// STAND_R
			new int[] { 0, 20, BODYSET_STAND,      16, 2, 0 },	// STAND_D
			new int[] { 0, 20, BODYSET_STAND,      16, 3, 0 },	// STAND_L
			new int[] { 0,  6, BODYSET_WALK,       16, 0, 0 },	// WALK_U
			new int[] { 0,  6, BODYSET_WALK,       16, 1, 0 },	// WALK_R
			new int[] { 0,  6, BODYSET_WALK,       16, 2, 0 },	// WALK_D
			new int[] { 0,  6, BODYSET_WALK,       16, 3, 0 },	// WALK_L
			new int[] { 1,  0, BODYSET_SIT,        12, 0, 1 },	// SIT_U
			new int[] { 1,  0, BODYSET_SIT,        12, 1, 1 },	// SIT_R
			new int[] { 1,  0, BODYSET_SIT,        12, 2, 1 },	// SIT_D
			new int[] { 1,  0, -1,                  0, 2, 0 },	// SIT_UNDER
			new int[] { 0,  8, BODYSET_PHOTO,      16, 2, 0 },	// PHOTO_D
			new int[] { 0,  8, BODYSET_PHOTO,      16, 1, 0 },	// PHOTO_R
			new int[] { 0, 20, BODYSET_CARRY_STAND, 16, 0, 0 },	// CARRY_STAND_U
			new int[] { 0, 20, BODYSET_CARRY_STAND, 16, 1, 0 },	// CARRY_STAND_R
			new int[] { 0, 20, BODYSET_CARRY_STAND, 16, 2, 0 },	// CARRY_STAND_D
			new int[] { 0, 20, BODYSET_CARRY_STAND, 16, 3, 0 },	// CARRY_STAND_L
			new int[] { 0,  6, BODYSET_CARRY_WALK, 16, 0, 0 },	// CARRY_WALK_U
			new int[] { 0,  6, BODYSET_CARRY_WALK, 16, 1, 0 },	// CARRY_WALK_R
			new int[] { 0,  6, BODYSET_CARRY_WALK, 16, 2, 0 },	// CARRY_WALK_D
			new int[] { 0,  6, BODYSET_CARRY_WALK, 16, 3, 0 },	// CARRY_WALK_L
			new int[] { 1,  0, -1,                 16, 2, 0 },	// FRONT
			new int[] { 0,  6, -1,                 16, 2, 0 },	// HAPPY
			new int[] { 0,  4, -1,                 18, 3, 0 },	// BICYCLE_L
			new int[] { 0,  4, -1,                 18, 1, 0 },	// BICYCLE_R
			new int[] { 0,  4, -1,                 16, 1, 0 },	// RUN_R
			new int[] { 0,  4, -1,                 16, 3, 0 },	// RUN_L
			new int[] { 0,  4, -1,                 16, 2, 0 },	// JUMP
			new int[] { 0, 10, -1,                 14, 2, 0 },	// SAD
			new int[] { 0,  4, -1,                 16, 2, 0 },	// SHOCK
			new int[] { 0,  4, BODYSET_FLASH,      16, 2, 0 },	// FLASH_D
			new int[] { 0,  4, BODYSET_FLASH,      16, 1, 0 },	// FLASH_R
		};

		// 吹き出しの言葉（FUKIDASHI_* 順）
		private static readonly String[] FUKIDASHI_TEXTS = {
			"やった!", "完了!", "よろしく", "いってきます", "おりゃー!", "あちゃー", "よくできた", "しょんぼり",
			"ねえねえ", "ふーん", "なるほど", "なんと!", "ドキドキ", "どうぞ", "がんばるぞ", "あとすこし",
			"つかれた", "はーい、バイバイ", "おはよう", "こんにちわ", "なんでしょう", "いくぞ!", "かたいな",
			"見てろよ", "でばんか", "とどめ!", "まずは～", "あとすこしでゴール!",
		};

		// 描画位置の基準
		private const int ANCHOR_HCENTER = Graphics.HCENTER;
		private const int ANCHOR_RIGHT = Graphics.RIGHT;
		private const int ANCHOR_BOTTOM = Graphics.BOTTOM;
		// 人物の描画フラグ：左向き（右向きの絵を反転）。GOBJPFLAG_* の空きビット
		private const int FLAG_MIRROR = 8;

		// ポップアップメッセージの表示フレーム数（入り 8、出 10 を含む）
		public const int POPUP_FRAMES = 150;

		// 人物・吹き出し
		public Vector allHumans_ = new Vector();							// 事務所にいる全人物（game.Human）
		/// <summary>
		/// Indexed by FUKIDASHI_*, in the same order as FUKIDASHI_TEXTS.
		/// </summary>
		public int[] fukidashiHideFrame_ = new int[FUKIDASHI_END];			// 吹き出しごとの非表示フレーム数
		// 季節チップ
		public ResourceManager[] resChip_ = new ResourceManager[1];		// 季節ごとのマップチップ
		/// <summary>
		/// -1 matches no season, so nothing counts as loaded until LoadSeasonResource has
		/// succeeded.
		/// </summary>
		public int loadedChipResourceSeason_ = -1;						// 読み込み済みの季節

		// Ｚソートリスト（ZLIST_* ごと、要素は int[GOBJP_END]）
		private Vector[] zObjects_;
		/// <summary>
		/// A null entry means that layer's order is stale. Zsort fills it, and InsertGameObject and
		/// ClearZSortObjects set it back to null.
		/// </summary>
		private int[][] zOrder_ = new int[ZLIST_END][];
		// 地図上のエフェクト { リソース, スプライト, フレーム, 地図x, 地図y, 総フレーム }（UpdateEffect3D で進む）
		private Vector effects_ = new Vector();

		//----------------------------------------------------------------
		// 小さな共通処理
		//----------------------------------------------------------------
		public static int Clamp(int value, int min, int max)
		{
			// min is tested first, so when min exceeds max the result is min. DrawFukidashi uses
			// this to keep a bubble's left edge on screen.
			return value < min ? min : (value > max ? max : value);
		}

		public static int ClampMax(int value, int max)
		{
			return value > max ? max : value;
		}

		public static long ClampMax(long value, long max)
		{
			return value > max ? max : value;
		}

		public static int ClampMin(int value, int min)
		{
			return value < min ? min : value;
		}

		// 3 桁区切り（例：1234567 → "1,234,567"）
		public static String CommaSeparate(long value)
		{
			// A comma goes before each digit whose count of remaining digits is a multiple of 3.
			// For 1234567 the 7 digits get commas before indexes 1 and 4, giving 1,234,567. The
			// sign is added back at the end.
			String digits = Math.Abs(value).ToString();
			String result = "";
			for (int i = 0; i < digits.Length; i++)
			{
				if (i > 0 && (digits.Length - i) % 3 == 0)
				{
					result += ",";
				}
				result += digits[i];
			}
			return value < 0 ? "-" + result : result;
		}

		// 表紙見本に使うエリア（最新号のエリア、なければ最初に見つかったエリア）
		public data.AreaData GetSampleBookArea()
		{
			if (magazines_ != null && magazines_.Size() > 0)
			{
				// Element 0 of magazines_ is taken as the latest issue.
				Magazine last = (Magazine)magazines_.ElementAt(0);
				return areaData_[last.area_];
			}
			// With no magazine, the first area whose state_ is not 0 is used, and area 0 if there
			// is none.
			for (int i = 0; i < areaData_.Length; i++)
			{
				if (areaData_[i].state_ != 0)
				{
					return areaData_[i];
				}
			}
			return areaData_[0];
		}

		//----------------------------------------------------------------
		// フォーム
		//----------------------------------------------------------------
		public bool IsTopForm(FormBase form)
		{
			return FormManager.GetInstance().GetTopForm() == form;
		}

		// メニュー（ゲームメニューとそのサブメニュー）を全部閉じる。上に積んだ窓は残す
		public bool RemoveAllMenuForms()
		{
			FormManager fm = FormManager.GetInstance();
			// Walks from the top of the stack downward so that removing a form does not shift the
			// ones still to check. The result is always true.
			for (int i = fm.GetFormsNum() - 1; i >= 0; i--)
			{
				SubForm sub = fm.GetForm(i) as SubForm;
				if (sub != null && sub.IsMenu())
				{
					fm.Remove(sub);
				}
			}
			return true;
		}

		// ソフトキーのラベル label が押されたか（key を渡すとそのキーでも可）
		public bool IsPushSoftLabel(int label)
		{
			return IsPushSoftLabel(label, -1);
		}

		public bool IsPushSoftLabel(int label, int key)
		{
			Canvas canvas = Canvas.GetInstance();
			// Label 0 never matches. Each soft key counts only when its slot in
			// SubForm.softLabels_ currently shows label.
			if (label != 0 && canvas.CheckKeyPulse(Canvas.KEY_SOFT1) && SubForm.softLabels_[0] == label)
			{
				return true;
			}
			if (label != 0 && canvas.CheckKeyPulse(Canvas.KEY_SOFT2) && SubForm.softLabels_[1] == label)
			{
				return true;
			}
			// key -1 turns the extra key check off.
			return key != -1 && canvas.CheckKeyPulse(key);
		}

		//----------------------------------------------------------------
		// 季節リソース
		//----------------------------------------------------------------
		public void LoadSeasonResource()
		{
			int season = GetSeason();
			JarInflater inflater = null;
			try
			{
				// The inflater is closed in finally even if loading throws. The season is recorded
				// only after the chip set has been stored.
				inflater = new JarInflater(RecordStore.ReadRecord(RS_RESOURCE, RSRES_CHIP));
				String file = resChipFiles_[season];
				// The image and sprite tables are named from the season's entry in resChipFiles_,
				// with img and seb prefixes.
				ResourceManager chip = new ResourceManager("img" + file + ".inf", "seb" + file + ".inf", null, null, null, null, null);
				chip.Load(inflater, 3);
				// A single slot holds one season's chip set, and loading replaces the previous
				// one.
				resChip_[0] = chip;
			}
			finally
			{
				if (inflater != null)
				{
					inflater.Close();
				}
			}
			loadedChipResourceSeason_ = season;
		}

		//----------------------------------------------------------------
		// 体
		//----------------------------------------------------------------
		// 体型 body のカウンタ counter でのコマ
		public int GetBodyFrame(int body, int counter)
		{
			int[] param = BODY_PARAMS[body];
			int max = resBody_.seb[body].GetMaxFrame();
			// Fixed bodies and one-frame sprites always show frame 0. Every BODY_PARAMS row with
			// speed 0 is also fixed, so the division below never runs with a zero speed from the
			// table.
			if (param[BODYPARAM_FIX] == 1 || max <= 1)
			{
				return 0;
			}
			// STAND has speed 20. If its sprite has 4 frames, counter 70 gives 70/20 = 3, which is
			// frame 3. Counter -30 gives -1, which is corrected to 3.
			int frame = counter / param[BODYPARAM_SPEED] % max;
			return frame < 0 ? frame + max : frame;
		}

		// 同じ型セットで向き dir（0上 1右 2下 3左）の体型。なければそのまま
		public int GetRotateBody(int body, int dir)
		{
			// Bodies without a set (-1) never rotate. Otherwise the first row with the same set
			// and the wanted direction is used, so STAND_D with dir 3 gives STAND_L. SIT has no
			// left-facing row, so a SIT body asked for dir 3 stays as it is.
			int set = BODY_PARAMS[body][BODYPARAM_SET];
			if (set == -1)
			{
				return body;
			}
			for (int i = 0; i < BODY_PARAMS.Length; i++)
			{
				if (BODY_PARAMS[i][BODYPARAM_SET] == set && BODY_PARAMS[i][BODYPARAM_BODY] == dir)
				{
					return i;
				}
			}
			return body;
		}

		// 人物：足元 (x, y) に体、その上に頭（キャラ charaId）。flag は GOBJPFLAG_*（目・口）
		public void DrawHuman(Graphics g, int x, int y, int body, int frame, int charaId)
		{
			DrawHuman(g, x, y, body, frame, charaId, 0);
		}

		public void DrawHuman(Graphics g, int x, int y, int body, int frame, int charaId, int flag)
		{
			// The mirror flag forces the left-facing head, whatever direction the body itself has.
			int dir = (flag & FLAG_MIRROR) != 0 ? 3 : BODY_PARAMS[body][BODYPARAM_BODY];
			int headY = y - BODY_PARAMS[body][BODYPARAM_HEIGHT];
			// Draw order is figure, body sprite, head, then face parts, so later layers cover
			// earlier ones. SIT_UNDER or a negative charaId draws the body sprite only.
			if (body != RESBODY_SIT_UNDER && charaId >= 0)
			{
				DrawFigure(g, x, y, headY, dir, frame, charaId);
			}
			resBody_.DrawSebAnchor(g, x, y, body, frame, ANCHOR_HCENTER | ANCHOR_BOTTOM);
			if (body == RESBODY_SIT_UNDER || charaId < 0)
			{
				return;
			}
			resHead_.DrawSebAnchor(g, x, headY, dir, charaId, ANCHOR_HCENTER | ANCHOR_BOTTOM);
			// Direction 0 shows the back of the head, so no face parts are drawn.
			if (dir == 0)
			{
				return;
			}
			// 顔のパーツ（目：4、口：5）
			int eye = -1;
			// Later flags override earlier ones, so with both NORMAL and SURPRISE set the
			// surprised eyes are drawn.
			if ((flag & GOBJPFLAG_EYE_NORMAL) != 0) eye = 0;
			if ((flag & GOBJPFLAG_EYE_NARROW) != 0) eye = 1;
			if ((flag & GOBJPFLAG_EYE_SMILE) != 0) eye = 2;
			if ((flag & GOBJPFLAG_EYE_SURPRISE) != 0) eye = 3;
			if (eye != -1)
			{
				resHead_.DrawSebAnchor(g, x, headY - 6, 4, eye, ANCHOR_HCENTER | ANCHOR_BOTTOM);
			}
			if ((flag & (GOBJPFLAG_MOUTH_CLOSE | GOBJPFLAG_MOUTH_OPEN)) != 0)
			{
				// An open mouth wins when both mouth flags are set.
				resHead_.DrawSebAnchor(g, x, headY - 2, 5, (flag & GOBJPFLAG_MOUTH_OPEN) != 0 ? 1 : 0, ANCHOR_HCENTER | ANCHOR_BOTTOM);
			}
		}

		// 絵の下に描く簡単な人形（服の色は id から）。足元 y、首 neckY
		private void DrawFigure(Graphics g, int x, int y, int neckY, int dir, int frame, int id)
		{
			// Clothing color is derived from id by modular arithmetic; id 3 gives (229, 201, 163).
			g.SetColor(70 + id * 53 % 160, 70 + id * 97 % 160, 70 + id * 31 % 160);
			g.FillRect(x - 4, neckY, 8, Math.Max(y - neckY - 3, 0));
			g.SetColor(50, 50, 70);
			// The two legs shift one pixel apart on odd frames, which makes a simple walking step.
			g.FillRect(x - 3 + (frame % 2), y - 3, 2, 3);
			g.FillRect(x + 1 - (frame % 2), y - 3, 2, 3);
			g.SetColor(250, 220, 190);
			g.FillRect(x - 4, neckY - 9, 9, 9);
			g.SetColor(60, 40, 30);
			// From behind (dir 0) the hair covers the whole head, and otherwise only the top three
			// rows. Side views add a strip on the back side of the head.
			g.FillRect(x - 4, neckY - 9, 9, dir == 0 ? 9 : 3);
			if (dir == 1 || dir == 3)
			{
				g.FillRect(dir == 1 ? x - 4 : x + 2, neckY - 9, 3, 6);
			}
		}

		// やじうま人物：type は RESRESIDENT_*、talk は人物の番号（1 人 3 スプライト）
		public void DrawResident(Graphics g, int x, int y, int type, int frame, int talk)
		{
			// A resident's figure colors use id talk + 7. Its sprite index is talk * 3 + type,
			// giving three sprites per resident.
			DrawFigure(g, x, y, y - 14, type == RESRESIDENT_TALK_R ? 1 : 2, frame, talk + 7);
			resResident_.DrawSebAnchor(g, x, y, talk * 3 + type, frame, ANCHOR_HCENTER | ANCHOR_BOTTOM);
		}

		//----------------------------------------------------------------
		// Ｚソート
		//----------------------------------------------------------------
		public void ClearZSortObjects()
		{
			zObjects_ = new Vector[ZLIST_END];
			for (int layer = 0; layer < ZLIST_END; layer++)
			{
				zObjects_[layer] = new Vector();
				zOrder_[layer] = null;
				// ZHierarchy.Clear is called for each layer as its list is rebuilt.
				main.zext.ZHierarchy.Clear(layer);
			}
		}

		// Ｚリスト layer に 1 つ加え、その番号を返す
		public int InsertGameObject(int layer, int type, int id, int depth, int seb, int frame, int x, int y)
		{
			return InsertGameObject(layer, type, id, depth, seb, frame, x, y, 0);
		}

		public int InsertGameObject(int layer, int type, int id, int depth, int seb, int frame, int x, int y, int flag)
		{
			// Lists are created on first use, so inserting before any clear still works.
			if (zObjects_ == null)
			{
				ClearZSortObjects();
			}
			int[] obj = new int[GOBJP_END];
			obj[GOBJP_TYPE] = type;
			obj[GOBJP_ID] = id;
			obj[GOBJP_DEPTH] = depth;
			obj[GOBJP_SEB] = seb;
			obj[GOBJP_FRAME] = frame;
			obj[GOBJP_X] = x;
			obj[GOBJP_Y] = y;
			obj[GOBJP_FLAG] = flag;
			obj[GOBJP_LAYER] = layer;
			zObjects_[layer].AddElement(obj);
			// Any insert makes the layer's order stale. The returned index is the object's
			// position in zObjects_[layer], which is what zOrder_ refers to.
			zOrder_[layer] = null;
			return zObjects_[layer].Size() - 1;
		}

		// 深度に offset を足して奥から順に並べる（同じ深度は入れた順）。子は親の直後へ
		public void Zsort(int layer, int offset)
		{
			if (zObjects_ == null)
			{
				ClearZSortObjects();
			}
			Vector list = zObjects_[layer];
			int num = list.Size();
			int[] ids = new int[num];
			long[] keys = new long[num];
			for (int i = 0; i < num; i++)
			{
				int[] obj = (int[])list.ElementAt(i);
				// offset is added to the stored depth itself, so calling Zsort twice with a
				// nonzero offset shifts the depths twice.
				obj[GOBJP_DEPTH] += offset;
				ids[i] = i;
				// The key packs depth above the insertion index: depth 5 at index 2 gives 5*65536
				// + 2 = 327682. Smaller depths come first, and equal depths keep insertion order
				// while a layer holds fewer than 65536 objects.
				keys[i] = (long)obj[GOBJP_DEPTH] * 0x10000 + i;
			}
			// Array.Sort with a keys array reorders ids together with the keys.
			Array.Sort(keys, ids);
			zOrder_[layer] = main.zext.ZHierarchy.Order(layer, ids);
		}

		// Ｚリスト layer のうち、種類ビット(1 << GOBJTYPE_*) が typeBits にあるものを描く
		public void DrawZSortObjects(Graphics g, int layer, int typeBits)
		{
			if (zObjects_ == null)
			{
				return;
			}
			Vector list = zObjects_[layer];
			if (zOrder_[layer] == null)
			{
				// A layer without an order is sorted with offset 0 just before drawing.
				Zsort(layer, 0);
			}
			int[] order = zOrder_[layer];
			for (int i = 0; i < order.Length; i++)
			{
				int[] obj = (int[])list.ElementAt(order[i]);
				// typeBits is a mask of 1 << type. Passing 1 << GOBJTYPE_CHARA draws only
				// characters, and types outside the mask are skipped.
				if ((typeBits & (1 << obj[GOBJP_TYPE])) == 0)
				{
					continue;
				}
				DrawGameObject(g, obj);
			}
		}

		private void DrawGameObject(Graphics g, int[] obj)
		{
			int x = obj[GOBJP_X];
			int y = obj[GOBJP_Y];
			int seb = obj[GOBJP_SEB];
			int frame = obj[GOBJP_FRAME];
			int id = obj[GOBJP_ID];
			// Night objects are drawn with reduced alpha, and the render mode is reset after the
			// switch.
			bool night = (obj[GOBJP_FLAG] & GOBJPFLAG_NIGHT) != 0;
			if (night)
			{
				g.SetRenderMode(1, 255 - NIGHT_ALPHA, 255);
			}
			switch (obj[GOBJP_TYPE])
			{
			case GOBJTYPE_FUKIDASHI:
				DrawFukidashi(g, x, y, id, frame);
				break;
			case GOBJTYPE_HUMAN:
				{
					// For HUMAN the id indexes allHumans_, while for CHARA the id is the character
					// index itself.
					Human human = (Human)allHumans_.ElementAt(id);
					DrawHuman(g, x, y, seb, frame, human.characterIndex_, obj[GOBJP_FLAG]);
				}
				break;
			case GOBJTYPE_CHARA:
				DrawHuman(g, x, y, seb, frame, id, obj[GOBJP_FLAG]);
				break;
			case GOBJTYPE_GAME:
			case GOBJTYPE_PROOF:
				resGame_.DrawSeb(g, x, y, seb, frame);
				break;
			case GOBJTYPE_COM:
				resCom_.DrawSeb(g, x, y, seb, frame);
				break;
			case GOBJTYPE_FLOOR:
				resFloor_.DrawSeb(g, x, y, seb, frame);
				break;
			case GOBJTYPE_MAPCHIP:
				// 家具（id は map_.buildings_ の番号、y は下端）
				DrawFurniture(g, (Building)map_.buildings_.ElementAt(id), x, y);
				resChip_[0].DrawSebAnchor(g, x, y, seb, frame, ANCHOR_BOTTOM);
				break;
			case GOBJTYPE_RESCHIP:
				// 家具（y は上端）
				{
					Building building = (Building)map_.buildings_.ElementAt(id);
					// RESCHIP passes the top edge, so the furniture box's bottom is found by
					// adding its depth in chips times CHIP_H.
					DrawFurniture(g, building, x, y + building.GetHeightNum() * game.Map.CHIP_H);
					resChip_[0].DrawSeb(g, x, y, seb, frame);
				}
				break;
			case GOBJTYPE_PARAMUP:
				// 上がった能力のアイコンと上昇値
				resCom_.DrawSeb(g, x, y, seb, frame);
				g.SetColor(60, 100, 200);
				// The id field carries the number shown, so id 3 draws +3.
				g.DrawString("+" + id, x + 16, y);
				break;
			case GOBJTYPE_ADVERTISEUP:
				// 飛び出す数値（配布部数・与えたダメージなど）
				g.DrawStringBold(CommaSeparate(id), x, y, Graphics.GetColorOfRGB(200, 60, 60), ANCHOR_HCENTER);
				break;
			case GOBJTYPE_RESIDENT:
				DrawResident(g, x, y, seb, frame, id);
				break;
			default:
				// 探検まわり（EXPLORE, DAMAGE_WALL1/2, EXPLORE_GIFT, EXPLORE_SOFCO）
				resExplore_.DrawSeb(g, x, y, seb, frame);
				break;
			}
			if (night)
			{
				g.SetRenderMode();
			}
		}

		// 絵の下に描く家具の箱：床の広さ（チップ数）と乗る高さから。bottom は下端
		private void DrawFurniture(Graphics g, Building building, int x, int bottom)
		{
			int w = building.GetWidthNum() * game.Map.CHIP_W;
			int d = building.GetHeightNum() * game.Map.CHIP_H;
			// Box height is the sitting height for the current rotation, at least 4 pixels. The
			// top face is drawn above it and is as tall as the building's depth in chips.
			int h = Math.Max(building.model_.GetOnHeight(building.GetRotateDirect()), 4);
			g.SetColor(150, 110, 70);
			g.FillRect(x, bottom - h, w, h);
			g.SetColor(200, 160, 110);
			g.FillRect(x, bottom - h - d, w, d);
			g.SetColor(110, 80, 50);
			g.DrawRect2(x, bottom - h - d, w, h + d);
		}

		//----------------------------------------------------------------
		// エフェクト
		//----------------------------------------------------------------
		// 毎フレーム：吹き出しの非表示時間を数える（出した時に game.Human が 0 にする）
		public void UpdateEffect()
		{
			for (int i = 0; i < fukidashiHideFrame_.Length; i++)
			{
				fukidashiHideFrame_[i]++;
			}
		}

		// 毎フレーム：跳ねた人に光を出し、地図上のエフェクトを進め、終わったものを消す
		public void UpdateEffect3D()
		{
			for (int i = 0; i < allHumans_.Size(); i++)
			{
				Human human = (Human)allHumans_.ElementAt(i);
				// Only a jump_ of exactly 1 adds a sparkle, 24 pixels above the person, with a
				// total of 12 updates.
				if (human.jump_ == 1)
				{
					effects_.AddElement(new int[] { RES_COM, RESCOM_KIRAN, 0, human.x_, human.y_ - 24, 12 });
				}
			}
			// The loop runs backward so removal keeps later indexes valid. A new effect is aged in
			// the same call, so it is removed on the update where its counter reaches the total,
			// counting this one.
			for (int i = effects_.Size() - 1; i >= 0; i--)
			{
				int[] eff = (int[])effects_.ElementAt(i);
				if (++eff[2] >= eff[5])
				{
					effects_.RemoveElementAt(i);
				}
			}
		}

		// 地図上のエフェクトを描く（scrollX, scrollY は画面左上の地図座標）
		public void DrawEffect(Graphics g, int scrollX, int scrollY)
		{
			for (int i = 0; i < effects_.Size(); i++)
			{
				int[] eff = (int[])effects_.ElementAt(i);
				// Effects not from RES_GAME are drawn from resCom_.
				ResourceManager res = eff[0] == RES_GAME ? resGame_ : resCom_;
				int x = eff[3] - scrollX;
				// The effect rises one pixel for each frame it has lived.
				int y = eff[4] - scrollY - eff[2];
				res.DrawSebAnchor(g, x, y, eff[1], eff[2] % res.seb[eff[1]].GetMaxFrame(), ANCHOR_HCENTER | ANCHOR_BOTTOM);
				g.SetColor(255, 220, 60);
				g.FillRect(x - 1, y - 4, 2, 7);
				g.FillRect(x - 3, y - 1, 7, 2);
			}
		}

		//----------------------------------------------------------------
		// 吹き出し・ポップアップ
		//----------------------------------------------------------------
		// 吹き出し：(x, y) が尻尾の先。frame 0..3 で弾んで出る
		public void DrawFukidashi(Graphics g, int x, int y, int type, int frame)
		{
			String text = FUKIDASHI_TEXTS[type];
			// Bubble width is the text width plus 10, and the height is fixed at 18.
			int w = g.GetFont(null).StringWidth(text) + 10;
			int h = 18;
			// The box sits 5 pixels above the tail tip. It starts 8 pixels lower at frame 0 and
			// rises 2 pixels per frame until frame 4.
			int by = y - 5 - h;
			if (frame < 4)
			{
				by += (4 - frame) * 2;
			}
			// The box is kept inside the 240-pixel screen width, while the tail stays at x.
			int bx = Clamp(x - w / 2, 0, MAIN_WIDTH - w);
			resCom_.DrawSeb(g, bx, by, RESCOM_FUKIDASHI, type);
			g.SetColor(80, 80, 80);
			FillArcRect(g, bx - 1, by - 1, w + 2, h + 2, 3);
			g.SetColor(255, 255, 255);
			FillArcRect(g, bx, by, w, h, 3);
			g.FillRect(x - 2, by + h, 4, 3);
			g.FillRect(x - 1, by + h + 3, 2, 2);
			g.SetColor(30, 30, 30);
			g.DrawString(text, bx + w / 2, by + 3, ANCHOR_HCENTER);
		}

		// 吹き出し型の窓：中央 x、下端 y、幅 width（中の文字は呼び元が描く）
		public void DrawFukidashiWindow(Graphics g, int x, int y, int width)
		{
			// Height is fixed at 20, and x is the centre of both the window and its tail.
			int h = 20;
			int left = x - width / 2;
			int top = y - h;
			DrawSebRepeat(g, resCom_, left, top, RESCOM_FUKIBOX, 0, width);
			g.SetColor(80, 80, 80);
			FillArcRect(g, left - 1, top - 1, width + 2, h + 2, 3);
			g.SetColor(255, 255, 255);
			FillArcRect(g, left, top, width, h, 3);
			g.FillRect(x - 3, y, 6, 3);
			g.FillRect(x - 1, y + 3, 2, 2);
		}

		// 先頭のポップアップメッセージを下端 bottomY の上に出す
		public void DrawPopupMessage(Graphics g, int bottomY)
		{
			if (popupMessages_ == null || popupMessages_.Size() == 0)
			{
				return;
			}
			// Only the first queued message is drawn.
			object[] entry = (object[])popupMessages_.FirstElement();
			int[] p = (int[])entry[0];
			String text = (String)entry[1];
			int frame = p[1];
			int w = MAIN_WIDTH - 8;
			int h = 20;
			// A negative x or y in the entry selects automatic placement: centred horizontally, or
			// above bottomY and raised by p[4].
			int x = p[2] >= 0 ? p[2] : (MAIN_WIDTH - w) / 2;
			int y = p[3] >= 0 ? p[3] : bottomY - 4 - p[4] - h;
			// The message slides up over its first 8 frames, starting 24 pixels low at frame 0.
			if (frame < 8)
			{
				y += (8 - frame) * 3;
			}
			int alpha = 255;
			// It fades over the last 10 frames: frame 145 gives alpha 125, and frame 150 gives 0.
			if (frame > POPUP_FRAMES - 10)
			{
				alpha = Clamp((POPUP_FRAMES - frame) * 25, 0, 255);
			}
			g.SetRenderMode(1, alpha, 255 - alpha);
			g.SetColor(60, 100, 200);
			FillArcRect(g, x - 1, y - 1, w + 2, h + 2, 3);
			g.SetColor(255, 255, 255);
			FillArcRect(g, x, y, w, h, 3);
			int textX = x + w / 2;
			// Character popups show a bust of p[7] and move the text 10 pixels right. Other kinds
			// draw notice icon p[0].
			if (p[0] == POPUP_CHARA)
			{
				// 人物つき
				DrawHuman(g, x + 12, y + h - 1, RESBODY_BUSTUP, 0, p[7]);
				textX += 10;
			}
			else
			{
				resCom_.DrawSeb(g, x + 3, y + 2, RESCOM_NOTICE, p[0]);
			}
			g.SetColor(30, 30, 30);
			g.DrawString2(text, textX, y + 4, ANCHOR_HCENTER);
			g.SetRenderMode();
		}

		//----------------------------------------------------------------
		// 窓・箱
		//----------------------------------------------------------------
		// 角の丸い塗りつぶし（現在の色）
		public void FillArcRect(Graphics g, int x, int y, int w, int h, int r)
		{
			// Two overlapping bars form a cross. With r of 2 or more, a third rectangle fills
			// everything except the outermost pixel row and column of each r-by-r corner.
			g.FillRect(x + r, y, w - r * 2, h);
			g.FillRect(x, y + r, w, h - r * 2);
			if (r >= 2)
			{
				g.FillRect(x + 1, y + 1, w - 2, h - 2);
			}
		}

		// 画面中央の窓。戻り値は外枠 { 左, 上, 右, 下 }（RECT_*）
		public int[] DrawWindow(Graphics g, int width, int height, int flag, String title)
		{
			// The window is centred on a square 240-by-240 area, since MAIN_WIDTH is used for both
			// axes. A 200-by-100 window gets left 20 and top 70.
			int left = MAIN_WIDTH / 2 - width / 2;
			int top = MAIN_WIDTH / 2 - height / 2;
			g.SetColor(0, 0, 0);
			g.SetRenderMode(1, 80, 175);
			// The shadow is offset 3 pixels down and right and blended in before the window body.
			g.FillRect(left + 3, top + 3, width, height);
			g.SetRenderMode();
			g.SetColor(60, 100, 200);
			FillArcRect(g, left, top, width, height, 3);
			g.SetColor(236, 244, 255);
			// The client area starts 18 pixels down, below the title bar.
			g.FillRect(left + 3, top + 18, width - 6, height - 21);
			resCom_.DrawSeb(g, left, top, RESCOM_WNDTEX, 0);
			resCom_.DrawSeb(g, left, top, RESCOM_TITLEBAR, 0);
			g.SetColor(255, 255, 255);
			g.DrawString(title, MAIN_WIDTH / 2, top + 3, ANCHOR_HCENTER);
			return new int[] { left, top, left + width, top + height };
		}

		// 白い紙の箱（右・下を含む座標）。ring で左にリングを付ける
		public void DrawBox(Graphics g, int left, int top, int right, int bottom)
		{
			DrawBox(g, left, top, right, bottom, 0, true);
		}

		/// <summary>
		/// right and bottom are inclusive, so left 10 and right 19 give a width of 10.
		/// </summary>
		public void DrawBox(Graphics g, int left, int top, int right, int bottom, int shadow, bool ring)
		{
			if (shadow > 0)
			{
				g.SetColor(150, 150, 150);
				g.FillRect(left + shadow, top + shadow, right - left + 1, bottom - top + 1);
			}
			resCom_.DrawSeb(g, left, top, RESCOM_WNDBOX, 0);
			g.SetColor(255, 255, 255);
			g.FillRect(left, top, right - left + 1, bottom - top + 1);
			g.SetColor(120, 160, 210);
			g.DrawRect2(left, top, right - left + 1, bottom - top + 1);
			if (ring)
			{
				DrawBoxRing(g, left, top, bottom);
			}
		}

		// 箱の左辺のリング（12 ドット毎）
		public void DrawBoxRing(Graphics g, int left, int top, int bottom)
		{
			// Rings start 6 pixels below the top and repeat every 12. They stop once a ring would
			// come within 4 pixels of the bottom.
			for (int y = top + 6; y + 4 < bottom; y += 12)
			{
				resCom_.DrawSebAnchor(g, left, y, RESCOM_NOTERING, 0, ANCHOR_HCENTER);
				g.SetColor(130, 130, 130);
				g.FillRect(left - 3, y, 6, 3);
				g.SetColor(255, 255, 255);
				g.FillRect(left - 2, y + 1, 4, 1);
			}
		}

		// ボタン：文字は呼び元が決めた色（選ぶと反転）。margin は左右の余白。戻り値はタッチ範囲 { x, y, w, h }
		public int[] DrawCommand(Graphics g, String text, float x, float y, int anchor, bool select, int margin, bool cursor, FormBase form, int loop)
		{
			int tw = g.GetFont(null).StringWidth(text);
			// Width is the text width plus margin on both sides. HCENTER or RIGHT in anchor shifts
			// the left edge to match, and the box starts 2 pixels above y.
			int w = tw + margin * 2;
			int h = 16;
			int left = (int)x;
			if ((anchor & ANCHOR_HCENTER) != 0)
			{
				left -= w / 2;
			}
			else if ((anchor & ANCHOR_RIGHT) != 0)
			{
				left -= w;
			}
			int top = (int)y - 2;
			if (select)
			{
				g.SetColor(COLOR_COMMAND_BG);
				FillArcRect(g, left, top, w, h, 2);
				// The highlight texture alternates every 4 frames of loop.
				DrawSebRepeat(g, resCom_, left, top, RESCOM_BUTTONEFFECT, loop / 4 % 2, w);
				g.SetColor(COLOR_COMMAND_TEXT);
			}
			g.DrawString(text, left + w / 2, (int)y, ANCHOR_HCENTER);
			// The pointing finger shows only while form is the top form, and it bobs 2 pixels in
			// step with the highlight.
			if (cursor && IsTopForm(form))
			{
				resCom_.DrawSeb(g, left - 12 - loop / 4 % 2 * 2, top + 2, RESCOM_FINGER_R, 0);
			}
			return new int[] { left, top, w, h };
		}

		//----------------------------------------------------------------
		// ゲージ・バー
		//----------------------------------------------------------------
		private void DrawBar(Graphics g, int x, int y, int width, int height, long value, long max, int r, int gr, int b)
		{
			g.SetColor(90, 90, 90);
			g.FillRect(x, y, width, height);
			g.SetColor(230, 230, 230);
			g.FillRect(x + 1, y + 1, width - 2, height - 2);
			// value is clamped to 0..max and scaled to the inner width. With width 62, value 30
			// and max 120 the fill is 60*30/120 = 15. A max of 0 or less draws an empty bar.
			int fill = max <= 0 ? 0 : (int)((width - 2) * Math.Min(Math.Max(value, 0), max) / max);
			g.SetColor(r, gr, b);
			g.FillRect(x + 1, y + 1, fill, height - 2);
		}

		// 汎用ゲージ（type 0 友好度、2 満タン、3 経験値、他 標準）
		public void DrawGauge(Graphics g, int x, int y, int width, long value, long max, int type)
		{
			resCom_.DrawSeb(g, x, y, RESCOM_GAUGE, type);
			switch (type)
			{
			case 0: DrawBar(g, x, y, width, 6, value, max, 250, 110, 160); break;
			case 2: DrawBar(g, x, y, width, 6, value, max, 255, 190, 40); break;
			case 3: DrawBar(g, x, y, width, 6, value, max, 60, 170, 250); break;
			default: DrawBar(g, x, y, width, 6, value, max, 90, 200, 90); break;
			}
		}

		// 体力ゲージ
		public void DrawPowerGauge(Graphics g, int x, int y, int energy, int max)
		{
			resCom_.DrawSeb(g, x, y, RESCOM_POWER_GAUGE, 0);
			// The bar turns red below a quarter: max 100 with energy 24 gives 96 < 100.
			int r = energy * 4 < max ? 230 : 90;
			DrawBar(g, x, y + 2, 60, 7, energy, max, r, r == 230 ? 60 : 200, 60);
		}

		// 区の事業の進み具合。project が null なら空のバー
		public void DrawProjectBar(Graphics g, int x, int y, int width, int height, data.ProjectData project)
		{
			resGame_.DrawSeb(g, x, y, RESGAME_METER_SMALL, 0);
			// A null project draws 0 of 1, which is an empty bar.
			DrawBar(g, x, y, width, height, project == null ? 0 : project.time_, project == null ? 1 : project.timeMax_, 250, 160, 40);
		}

		// お店の建設（立ち退き）の進み具合。spot が null なら空のバー
		public void DrawConstructBar(Graphics g, int x, int y, int width, int height, TownSpot spot)
		{
			resGame_.DrawSeb(g, x, y, RESGAME_METER_SMALL, 1);
			if (spot == null)
			{
				DrawBar(g, x, y, width, height, 0, 1, 0, 0, 0);
				return;
			}
			// Eviction (state 2) shows red progress, and any other state shows green.
			if (spot.state_ == 2)
			{
				DrawBar(g, x, y, width, height, spot.time_, spot.timeMax_, 200, 80, 80);
			}
			else
			{
				DrawBar(g, x, y, width, height, spot.time_, spot.timeMax_, 90, 200, 90);
			}
		}

		// アイテムの研究の進み具合
		public void DrawResearchBar(Graphics g, int x, int y, int width, int height, data.ItemData item)
		{
			DrawBar(g, x, y, width, height, item.researchTime_, item.researchTimeMax_, 60, 170, 250);
		}

		//----------------------------------------------------------------
		// 数字
		//----------------------------------------------------------------
		// 数字フォント font（RESCOM_NUM*）で value を描く。digits 桁まで 0 で埋める
		public void DrawNumImage(Graphics g, int font, long value, int x, int y, int digits, int anchor)
		{
			DrawNumImage(g, font, String.Empty, value, String.Empty, x, y, digits, anchor);
		}

		public void DrawNumImage(Graphics g, int font, String head, long value, String tail, int x, int y, int digits)
		{
			DrawNumImage(g, font, head, value, tail, x, y, digits, 0);
		}

		// head, tail は数字フォントの記号（':' は %、';' は増減の印）
		public void DrawNumImage(Graphics g, int font, String head, long value, String tail, int x, int y, int digits, int anchor)
		{
			// In head or tail, ';' becomes '-' for RESCOM_NUM19 and '+' for other fonts, and ':'
			// becomes '%'.
			String sign = font == RESCOM_NUM19 ? "-" : "+";
			// digits pads with zeros after the minus sign, so value -5 with 3 digits gives -005. A
			// digits of 0 adds no padding.
			String num = Math.Abs(value).ToString().PadLeft(digits, '0');
			String text = head + (value < 0 ? "-" : "") + num + tail;
			text = text.Replace(":", "%").Replace(";", sign);
			switch (font)
			{
			case RESCOM_NUM15:
			case RESCOM_NUM19:
			case RESCOM_NUM_RED:
				g.SetColor(220, 30, 30);
				break;
			case RESCOM_NUM22:
				g.SetColor(60, 100, 200);
				break;
			case RESCOM_NUM18:
				g.SetColor(0, 130, 60);
				break;
			default:
				g.SetColor(30, 30, 30);
				break;
			}
			// The bold font ignores the color chosen above and uses COLOR_FONT_BLACK.
			if (font == RESCOM_NUM_BOLD)
			{
				g.DrawStringBold(text, x, y, COLOR_FONT_BLACK, anchor);
			}
			else
			{
				g.DrawString(text, x, y, anchor);
			}
		}

		// 記事の能力値（枠付き数字）
		public void DrawArticleNum(Graphics g, int font, long value, int x, int y, int anchor)
		{
			// The white backing is 6 pixels per character plus 4, including any minus sign. It
			// follows the same anchor rules as the number.
			int w = value.ToString().Length * 6 + 4;
			int left = (anchor & ANCHOR_HCENTER) != 0 ? x - w / 2 : ((anchor & ANCHOR_RIGHT) != 0 ? x - w : x);
			g.SetColor(255, 255, 255);
			g.FillRect(left, y, w, 13);
			DrawNumImage(g, font, value, x, y, 0, anchor);
		}

		// 職業レベル
		public void DrawJobLevel(Graphics g, int x, int y, int level, int anchor)
		{
			resCom_.DrawSebAnchor(g, x, y, RESCOM_LEVEL, 0, anchor);
			g.SetColor(60, 100, 200);
			g.DrawString("Lv" + level, x, y, anchor);
		}

		// お店のレベル
		public void DrawSpotLevel(Graphics g, int x, int y, int level)
		{
			// Without an anchor, the level is aligned right.
			DrawSpotLevel(g, x, y, level, ANCHOR_RIGHT);
		}

		public void DrawSpotLevel(Graphics g, int x, int y, int level, int anchor)
		{
			resCom_.DrawSebAnchor(g, x, y, RESCOM_LEVEL, 1, anchor);
			g.SetColor(200, 100, 60);
			g.DrawString("Lv" + level, x, y, anchor);
		}

		//----------------------------------------------------------------
		// アイコン
		//----------------------------------------------------------------
		public void DrawAreaIcon(Graphics g, int x, int y, int areaId)
		{
			resExplore_.DrawSeb(g, x, y, RESEXPLORE_BG, areaData_[areaId].exploreBg_);
			g.SetColor(60, 140, 90);
			g.DrawRect2(x, y, 16, 16);
		}

		public void DrawItemIcon(Graphics g, int x, int y, data.ItemData item)
		{
			resCom_.DrawSeb(g, x, y, RESCOM_ITEM, item.image_);
			g.SetColor(200, 160, 60);
			g.DrawRect2(x, y, 16, 16);
		}

		public void DrawSerialIcon(Graphics g, int x, int y, int serialId)
		{
			resCom_.DrawSeb(g, x, y, RESCOM_SERIAL_STR, serialId);
			g.SetColor(130, 100, 200);
			g.DrawRect2(x, y, 16, 16);
		}

		// お店のアイコン。tax で税収マーク、newMark で NEW を付ける
		public void DrawSpotIcon(Graphics g, int x, int y, data.SpotData spot)
		{
			DrawSpotIcon(g, x, y, spot, false, true);
		}

		public void DrawSpotIcon(Graphics g, int x, int y, data.SpotData spot, bool tax)
		{
			DrawSpotIcon(g, x, y, spot, tax, true);
		}

		public void DrawSpotIcon(Graphics g, int x, int y, data.SpotData spot, bool tax, bool newMark)
		{
			resCom_.DrawSeb(g, x, y, RESCOM_ICON, spot.icon_);
			g.SetColor(0, 152, 230);
			g.DrawRect2(x, y, 16, 16);
			if (tax)
			{
				resCom_.DrawSeb(g, x + 9, y + 9, RESCOM_ICON_TAX, 0);
			}
			// NEW is drawn only when the caller allows it and the spot data has new_ set. The tax
			// mark sits 9 pixels into the icon.
			if (newMark && spot.new_)
			{
				resCom_.DrawSeb(g, x - 2, y - 4, RESCOM_NEW, 0);
			}
		}

		// トロフィー（下端 y）。受賞済みなら光る
		public void DrawTrophy(Graphics g, data.AwardData award, int x, int y, int loop)
		{
			resGame_.DrawSebAnchor(g, x, y, RESGAME_TROPHY, award.id_, ANCHOR_BOTTOM);
			if (award.prizeCount_ > 0)
			{
				int max = resCom_.seb[RESCOM_KIRAN].GetMaxFrame();
				// Math.Max keeps the modulo defined when the sparkle sprite reports no frames. The
				// sparkle advances one frame every 4 loops.
				resCom_.DrawSeb(g, x + 4, y - 24, RESCOM_KIRAN, loop / 4 % Math.Max(max, 1));
			}
		}

		// 探検の調査先に出る出来事（人がいれば跳ねて出る）
		public void DrawExploreEvent(Graphics g, int x, int y, int frame, data.ExploreEventData exploreEvent)
		{
			// Events without a person (chara_ -1) draw sprite 16, with the event type as the
			// frame.
			if (exploreEvent.chara_ == -1)
			{
				resExplore_.DrawSebAnchor(g, x, y, 16, exploreEvent.type_, ANCHOR_HCENTER | ANCHOR_BOTTOM);
				return;
			}
			// A person starts 10 pixels low and rises one pixel per frame over the first 10
			// frames, and animates one frame every 10.
			int up = frame < 10 ? (10 - frame) : 0;
			int max = resResident_.seb[0].GetMaxFrame();
			DrawResident(g, x, y + up, RESRESIDENT_TALK, frame / 10 % Math.Max(max, 1), characters_[exploreEvent.chara_].talk_);
		}

		//----------------------------------------------------------------
		// 絵
		//----------------------------------------------------------------
		// エリアの風景（高さ height まで）。戻り値 { 幅, 高さ }
		public int[] DrawScene(Graphics g, int x, int y, int height, int image)
		{
			int[] sprite = resScene_.seb[0].GetSprite(image, 0);
			int w = sprite[4];
			// Only the height is clipped; the full sprite width is drawn and returned.
			int h = Math.Min(sprite[5], height);
			g.DrawImage(resScene_.img[sprite[1]], x, y, sprite[2], sprite[3], w, h);
			g.SetColor(120, 160, 210);
			g.DrawRect2(x, y, w, h);
			return new int[] { w, h };
		}

		// 雑誌の表紙：design 表紙、image エリアの絵（-1 で無し）、frame 枠と影、anchor 位置基準
		public void DrawBook(Graphics g, int x, int y, int design, int image, bool frame)
		{
			DrawBook(g, x, y, design, image, frame, 0);
		}

		public void DrawBook(Graphics g, int x, int y, int design, int image, bool frame, int anchor)
		{
			int w = 32;
			int h = 40;
			if ((anchor & ANCHOR_HCENTER) != 0)
			{
				// HCENTER moves x left by half the 32-pixel cover width.
				x -= w / 2;
			}
			if (frame)
			{
				g.SetColor(150, 150, 150);
				g.FillRect(x + 2, y + 2, w, h);
				g.SetColor(90, 90, 90);
				g.DrawRect2(x - 1, y - 1, w + 2, h + 2);
			}
			if (design >= 0)
			{
				resBook_.DrawSeb(g, x, y, 0, design);
				g.SetColor(255, 250, 240);
				g.FillRect(x, y, w, h);
				// The header band color is derived from design; design 1 gives (100, 100, 170).
				g.SetColor(60 + design * 40 % 180, 100, 200 - design * 30 % 150);
				g.FillRect(x, y, w, 8);
			}
			if (image >= 0)
			{
				// The area picture sits 2 pixels in and 10 down, inside a border 4 pixels narrower
				// and 14 shorter than the cover.
				resBook_.DrawSeb(g, x + 2, y + 10, 1, image);
				g.SetColor(120, 160, 210);
				g.DrawRect2(x + 2, y + 10, w - 4, h - 14);
			}
		}

		//----------------------------------------------------------------
		// スプライトの加工
		//----------------------------------------------------------------
		// seb のコマ frame を幅の value/max だけ描く（横に伸びるバー）
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int value, int max)
		{
			int[] sprite = seb.GetSprite(frame, 0);
			// Drawn width scales with value clamped to 0..max, so a 60-pixel sprite at 30 of 120
			// draws 15 pixels.
			int w = sprite[4] * Clamp(value, 0, max) / max;
			g.SetColor(60, 100, 200);
			g.FillRect(x, y, w, sprite[5]);
			g.DrawImage(img[sprite[1]], x, y, sprite[2], sprite[3], w, sprite[5]);
		}

		// res のスプライト sebIndex のコマ frame を横に並べて width を埋める
		public void DrawSebRepeat(Graphics g, ResourceManager res, int x, int y, int sebIndex, int frame, int width)
		{
			int[] sprite = res.seb[sebIndex].GetSprite(frame, 0);
			// A step of at least 1 keeps the loop advancing. The last tile is cut to the remaining
			// width, so width 50 with 16-pixel tiles draws 16, 16, 16 and 2.
			int sw = Math.Max(sprite[4], 1);
			for (int dx = 0; dx < width; dx += sw)
			{
				g.DrawImage(res.img[sprite[1]], x + dx, y, sprite[2], sprite[3], Math.Min(sw, width - dx), sprite[5]);
			}
		}

		// ゲーム画面のスプライト seb のコマ frame を幅 width に伸ばす
		public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int width)
		{
			int[] sprite = seb.GetSprite(frame, 0);
			g.SetColor(60, 100, 200);
			g.FillRect(x, y, width, sprite[5]);
			// The whole source sprite is stretched horizontally to width and kept at its own
			// height.
			g.DrawScaledImage(resGame_.img[sprite[1]], x, y, width, sprite[5], sprite[2], sprite[3], sprite[4], sprite[5]);
		}
	}
}

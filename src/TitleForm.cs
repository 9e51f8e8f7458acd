/*
 * Runs the title screen: Init checks for a save and preselects "continue" when one exists, Update
 * moves the cursor by keys or touch and opens either a name-entry or a save-selection SubForm, and
 * Closed acts on that SubForm's result. dialog_ holds the pushed SubForm; while it is open
 * Active() is false, so Update and Draw only animate. On the next active frame Update hands the
 * SubForm to Closed once. Draw paints a background picked by screen height, a bobbing logo and the
 * menu, and registers touch areas whose values Update reads back.
 */
using bririlin.common.cfg;
using bririlin.unity.ui;
using main;

namespace form
{
	/// <summary>
	/// タイトル画面：「はじめから」は名前入力（SubForm TYPE_NEWGAME）、
	/// 「つづきから」はセーブがあるときだけ、セーブの選択（SubForm 8）へ。
	/// </summary>
	public class TitleForm : MyFormBase {
		private const int MENU_NEWGAME = 0;				// はじめから
		private const int MENU_CONTINUE = 1;			// つづきから
		private const int MENU_Y = 170;					// メニュー１行目
		private const int MENU_H = 20;					// メニューの行の高さ

		/// <summary>
		/// Index of the highlighted menu row: 0 is new game and 1 is continue, which is offered
		/// only when a save was found.
		/// </summary>
		private int select_;
		private bool existSave_;						// セーブがある

		public TitleForm() : base(AppData.FORMID_TITLE) {
		}

		public override bool Init() {
			base.Init();
			select_ = MENU_NEWGAME;
			dialog_ = null;
			// Read once per Init, so the menu's row count stays fixed until the title is
			// initialised again.
			existSave_ = apdat_.ExistSaveData();
			if (existSave_) {
				select_ = MENU_CONTINUE;
			}
			apdat_.PlayBgm(AppData.RESSOUND_TITLE_MAE);
			return true;
		}

		public override bool Update() {
			// Counted even while a dialog is open, so the logo keeps bobbing behind it.
			loopCounter_++;
			// 名前入力の間も毎フレーム呼ばれる（そのときは動きだけ）
			if (!Active()) {
				return true;
			}
			base.Update();
			// A non-null dialog_ on an active frame means the pushed SubForm has closed. It is
			// cleared before Closed so the result is handled once and Closed can open another
			// dialog.
			if (dialog_ != null) {
				SubForm f = dialog_;
				dialog_ = null;
				return Closed(f);
			}
			int items = existSave_ ? 2 : 1;
			if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) {
				// Wraps within the row count: with two rows, up from 0 gives (0 - 1 + 2) % 2 = 1.
				// With one row both keys leave 0.
				select_ = (select_ - 1 + items) % items;
			} else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) {
				select_ = (select_ + 1) % items;
			}
			bool enter = canvas_.CheckKeyPulse(Canvas.KEY_ENTER);
			if (view_.CheckTouch(2)) {
				// Draw tags each row with 0x20000 | i, and the mask keeps only the row index, so
				// 0x20001 gives 1.
				select_ = view_.GetTouchValue() & 0xFFFF;
				enter = true;
			}
			if (!enter) {
				return true;
			}
			apdat_.PlaySe(AppData.RESSOUND_SE01);
			if (select_ == MENU_CONTINUE) {
				return Open(new SubForm(8, 72, 120));
			}
			return OpenNewGame();
		}

		/// <summary>
		/// The SubForm is recorded before it is pushed so that Update can route it to Closed once
		/// it is gone.
		/// </summary>
		private bool Open(SubForm f) {
			dialog_ = f;
			return Push(f);
		}

		// 名前入力
		private bool OpenNewGame() {
			SubForm f = new SubForm(SubForm.TYPE_NEWGAME);
			// These two default texts are what NewGame receives if the player confirms without
			// editing them.
			f.textAry_ = new string[] { LT("さくら町"), LT("さくら通信") };
			return Open(f);
		}

		// 開いたウィンドウが閉じた
		private bool Closed(SubForm f) {
			if (f.type_ == SubForm.TYPE_NEWGAME) {
				// Only result 1 starts a game; any other result leaves the title menu showing.
				if (f.result_ == 1) {
					apdat_.NewGame(f.textAry_[0], f.textAry_[1]);
					return StartGame();
				}
			} else if (f.type_ == 8) {
				if (f.result_ == 0 || f.result_ == 1) {
					// 0: 最後にセーブしたデータのつづき 1: 新しい方のオートセーブ（今のセーブデータに上書きしていく）
					if (!apdat_.LoadGame(f.result_ == 1)) {
						return Push(LT("セーブデータを読み込めませんでした"));
					}
					return StartGame();
				} else if (f.result_ == 2) {
					// Result 2 from the save selection switches to name entry instead of loading.
					return OpenNewGame();
				}
			}
			return true;
		}

		private bool StartGame() {
			// The new GameForm is kept in apdat_.frmGame_ and then made the current form.
			apdat_.frmGame_ = new GameForm();
			return formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
		}

		public override void Draw(Graphics g) {
			base.Draw(g);
			int w = view_.GetGameWidth();
			int h = view_.GetGameHeight();
			g.SetColor(255, 255, 255);
			g.FillRect(0, 0, w, h);
			// 背景は画面の高さに合うもの
			int bg = AppData.RESTITLE_BG_SHORT;
			// Picks the tallest background that fits, e.g. height 360 gives MIDDLE1; 240 or less
			// keeps SHORT.
			if (h > 400) {
				bg = AppData.RESTITLE_BG_LONG;
			} else if (h > 320) {
				bg = AppData.RESTITLE_BG_MIDDLE1;
			} else if (h > 240) {
				bg = AppData.RESTITLE_BG_MIDDLE2;
			}
			apdat_.resTitle_.DrawSeb(g, 0, 0, bg);
			// The logo's y alternates between 20 and 21, changing every 20 frames.
			apdat_.resTitle_.DrawSeb(g, w / 2, 20 + loopCounter_ / 20 % 2, AppData.RESTITLE_LOGO);
			if (Config.TRIAL_VERSION) {
				g.SetColor(200, 60, 60);
				g.DrawString(LT("体験版"), w / 2, 110, 2);
			}
			// メニュー（名前入力などを開いている間は出さない）
			if (!Active()) {
				return;
			}
			string[] items = existSave_ ? new string[] { LT("はじめから"), LT("つづきから") } : new string[] { LT("はじめから") };
			for (int i = 0; i < items.Length; i++) {
				int y = MENU_Y + i * MENU_H;
				if (i == select_) {
					g.SetColor(AppData.COLOR_COMMAND_BG);
					g.FillRect(w / 2 - 50, y - 2, 100, 16);
					g.SetColor(AppData.COLOR_COMMAND_TEXT);
				} else {
					g.SetColor(30, 30, 30);
				}
				g.DrawString(items[i], w / 2, y, 2);
				// The touch area is the same rectangle as the highlight bar.
				surface.GameView.AddTouch(g, 2, w / 2 - 50, y - 2, 100, 16, 0x20000 | i);
			}
		}
	}
}

/*
 * Loads the game's resources one per Update call while drawing a progress bar, then switches to a
 * new TitleForm. Init sets step_ to AppData.RES_XLS, and each Update passes step_ to Load and then
 * increments it until it reaches AppData.RES_END. Load stores each result in the matching AppData
 * field. Draw reads the same counter, so the bar fills in step with loading.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	/// <summary>
	/// ブート画面：リソースを１フレームに１つずつ読み込み、表を読んでタイトルへ
	/// </summary>
	public class BootForm : MyFormBase {
		private int step_;									// 次に読むリソース（AppData.RES_*）

		public BootForm() : base(AppData.FORMID_BOOT) {
		}

		public override bool Init() {
			base.Init();
			step_ = AppData.RES_XLS;
			return true;
		}

		public override bool Update() {
			base.Update();
			// One resource per frame keeps each frame short and lets Draw show progress between
			// loads. An index with no case in Load still uses up a frame and moves the bar.
			if (step_ < AppData.RES_END) {
				Load(step_);
				step_++;
				return true;
			}
			// The title form is stored in apdat_ before the switch, and the result of
			// ChangeCurrentForm becomes this frame's result.
			apdat_.frmTitle_ = new TitleForm();
			return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
		}

		// リソースを１つ読む
		private void Load(int res) {
			switch (res) {
			case AppData.RES_XLS:
				apdat_.LoadTables();
				break;
			case AppData.RES_COM:
				apdat_.resCom_ = LoadResource(AppData.RSRES_COM);
				break;
			case AppData.RES_SOUND:
				apdat_.resSound_ = LoadResource(AppData.RSRES_SOUND);
				break;
			case AppData.RES_RESIDENT:
				apdat_.resResident_ = LoadResource(AppData.RSRES_RESIDENT);
				break;
			case AppData.RES_SPOT:
				apdat_.resSpot_ = LoadResource(AppData.RSRES_SPOT);
				break;
			case AppData.RES_AWARD:
				apdat_.resAward_ = LoadResource(AppData.RSRES_AWARD);
				break;
			case AppData.RES_BODY:
				apdat_.resBody_ = LoadResource(AppData.RSRES_BODY);
				break;
			case AppData.RES_HEAD:
				apdat_.resHead_ = LoadResource(AppData.RSRES_HEAD);
				break;
			case AppData.RES_GAME:
				apdat_.resGame_ = LoadResource(AppData.RSRES_GAME);
				break;
			case AppData.RES_FLOOR:
				apdat_.resFloor_ = LoadResource(AppData.RSRES_FLOOR);
				break;
			case AppData.RES_CHIP:
				// 季節ごとのチップは LoadSeasonResource が resChipFiles_ の名前で読む
				apdat_.resChipFiles_ = new string[] { "0", "1", "2", "3" };
				// The single slot of this array is left null here.
				apdat_.resChip_ = new ResourceManager[1];
				break;
			case AppData.RES_SCENE:
				// エリアの風景：絵は無いが、画面の割り付けは 72x62 の大きさを使う（取材中の窓、記事の設定）
				apdat_.resScene_ = new ResourceManager(ResourceManager.BLANK_NUM, 72, 62);
				break;
			case AppData.RES_FLOORBG:
				apdat_.resFloorBg_ = LoadResource(AppData.RSRES_FLOORBG);
				break;
			case AppData.RES_BOOK:
				apdat_.resBook_ = LoadResource(AppData.RSRES_BOOK);
				break;
			case AppData.RES_EXPLORE:
				apdat_.resExplore_ = LoadResource(AppData.RSRES_EXPLORE);
				break;
			case AppData.RES_TITLE:
				apdat_.resTitle_ = LoadResource(AppData.RSRES_TITLE);
				break;
			default:
				// RES_EVENT はイベントのウィンドウが、RES_MAP は事務所の地図が自分で読む
				break;
			}
		}

		// リソース記録（RecordStore 1）の圧縮ファイルから画像とスプライトを読む
		private static ResourceManager LoadResource(int rsres) {
			// inflater starts as null so that finally closes it only if the constructor succeeded.
			// If ReadRecord, the constructor or res.Load throws, the exception goes out to Update,
			// and a created inflater is still closed.
			JarInflater inflater = null;
			try {
				inflater = new JarInflater(RecordStore.ReadRecord(1, rsres));
				ResourceManager res = new ResourceManager("img.inf", "seb.inf", null, null, null, null, null);
				res.Load(inflater, 3);
				return res;
			} finally {
				if (inflater != null) {
					inflater.Close();
				}
			}
		}

		public override void Draw(Graphics g) {
			base.Draw(g);
			int w = view_.GetGameWidth();
			int h = view_.GetGameHeight();
			g.SetColor(0, 0, 0);
			g.FillRect(0, 0, w, h);
			// 読み込みの進み具合
			g.SetColor(255, 255, 255);
			g.DrawString("Now Loading...", w / 2, h / 2 - 16, 2);
			g.DrawRect2(w / 2 - 50, h / 2 + 4, 100, 6);
			// The fill multiplies before dividing to keep integer precision. For example, when
			// step_ is half of RES_END, the fill is 50 of the 100-pixel outline.
			g.FillRect(w / 2 - 50, h / 2 + 4, 100 * step_ / AppData.RES_END, 6);
		}
	}
}

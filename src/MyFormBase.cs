/*
 * Base form that every game screen shares. It holds the shared AppData and view, and gives each
 * form a per-frame touch hook. It can push or pop forms relative to itself in the form manager. It
 * draws the centred window frame and returns its inner-box geometry as an int array indexed by the
 * WNDRET constants. It also carries static text helpers: placeholder filling, thousands
 * separators, and yen amounts in units of ten thousand.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	/// <summary>
	/// ゲームのフォームの共通部分（GameForm・SubForm・BootForm・TitleForm・RankForm）。
	/// AppData とビューはコンストラクタで共有のインスタンスから受け取る。
	/// </summary>
	public class MyFormBase : FormBase
	{
		// DrawWindow の戻り値の添字
		public const int WNDRET_LEFT = 0;					// ウィンドウ左
		public const int WNDRET_TOP = 1;					// ウィンドウ上
		public const int WNDRET_RIGHT = 2;					// ウィンドウ右
		public const int WNDRET_BOTTOM = 3;				// ウィンドウ下
		public const int WNDRET_BOX_LEFT = 4;				// 内枠左
		public const int WNDRET_BOX_TOP = 5;				// 内枠上
		public const int WNDRET_BOX_RIGHT = 6;				// 内枠右
		public const int WNDRET_BOX_BOTTOM = 7;			// 内枠下
		public const int WNDRET_BOX_WIDTH = 8;				// 内枠幅
		public const int WNDRET_END = 9;

		// DrawWindow のフラグ
		public const int WNDFLAG_BOX = 16;					// 内枠を描く

		// ウィンドウの寸法
		private const int WND_CAPTION_HEIGHT = 18;			// タイトル部分の高さ
		private const int BOX_HEADER_OFFSET = 13;			// 内枠の上の見出し行（内枠上端から）
		private const int BOX_FOOTER_OFFSET = 5;			// 内枠の下の行（内枠下端から）

		/// <summary>
		/// Shared singleton; every form sees the same game state.
		/// </summary>
		public AppData apdat_;								// アプリデータ
		public surface.GameView view_;						// ビュー
		/// <summary>
		/// Set only by the two- and three-argument Push overloads; the one-button Push leaves any
		/// earlier value in place.
		/// </summary>
		public SubForm dialog_;							// 結果を待っている子ウィンドウ
		public int frame_;									// 状態・ウィンドウのフレーム
		public int loopCounter_;							// 表示用カウンタ

		public MyFormBase(int id) : base(id)
		{
			apdat_ = AppData.GetInstance();
			view_ = surface.GameView.GetInstance();
		}

		//---------------------------------------------------------------- フォーム操作

		public override bool Update()
		{
			// Touch input is read before the base update so the form's logic sees this frame's
			// taps.
			UpdateTouch();
			return base.Update();
		}

		// このフレームのタップを入力にする（フォームの種類ごとに上書き）
		protected virtual void UpdateTouch()
		{
		}

		// 一番上のフォームか
		public bool Active()
		{
			return formMan_.GetTopForm() == this;
		}

		/// <summary>
		/// フォームを開く。このフォームのすぐ上に差し込むので、続けて開いたものは開いた順に表示される。
		/// </summary>
		public bool Push(FormBase form)
		{
			// The new form goes into the slot right after this form's index, not necessarily at
			// the top of the stack.
			int index = formMan_.IndexOf(this);
			if (index == -1)
			{
				// When this form is not in the manager, count minus one plus one puts the new form
				// at the end of the list.
				index = formMan_.GetFormsNum() - 1;
			}
			formMan_.Insert(form, index + 1);
			return true;
		}

		// メッセージ（ボタン１つ）。結果は待たない
		public bool Push(string text)
		{
			return Push(SubForm.MakeDialog(text, LT("OK")));
		}

		// 選択肢つきメッセージ。閉じた後 dialog_.result_ で結果を見る
		public bool Push(string text, string buttons)
		{
			// The dialog is kept so the caller can read result_ once it closes.
			dialog_ = SubForm.MakeDialog(text, buttons);
			return Push(dialog_);
		}

		public bool Push(string text, string buttons, int select)
		{
			dialog_ = SubForm.MakeDialog(text, buttons, select);
			return Push(dialog_);
		}

		// このフォームを閉じる
		public bool Pop()
		{
			formMan_.Remove(this);
			return true;
		}

		//---------------------------------------------------------------- ウィンドウ

		public int[] DrawWindow(Graphics g, int width, int height, string title, int margin, int header, int footer)
		{
			return DrawWindow(g, width, height, title, margin, header, footer, 0, 0, 0);
		}

		public int[] DrawWindow(Graphics g, int width, int height, string title, int margin, int header, int footer, int flag)
		{
			return DrawWindow(g, width, height, title, margin, header, footer, flag, 0, 0);
		}

		public int[] DrawWindow(Graphics g, int width, int height, string title, int margin, int header, int footer, int flag, int extraFlag)
		{
			return DrawWindow(g, width, height, title, margin, header, footer, flag | extraFlag, 0, 0);
		}

		/// <summary>
		/// 画面中央にタイトルつきウィンドウを描き、内枠の位置を返す。
		/// margin：内枠の左右の余白、header：タイトルと内枠の間（見出し行）、footer：内枠の下（説明行）。
		/// pages が 2 以上ならページ表示と左右の矢印を出す。
		/// </summary>
		public int[] DrawWindow(Graphics g, int width, int height, string title, int margin, int header, int footer, int flag, int page, int pages)
		{
			int[] ret = new int[WNDRET_END];
			// AppData draws the frame; this method only converts its rectangle into the WNDRET
			// layout.
			int[] rect = apdat_.DrawWindow(g, width, height, 0, title);
			ret[WNDRET_LEFT] = rect[AppData.RECT_LEFT];
			ret[WNDRET_TOP] = rect[AppData.RECT_TOP];
			// Right and bottom are made inclusive by subtracting 1, which is why the box width
			// below adds 1 back.
			ret[WNDRET_RIGHT] = rect[AppData.RECT_RIGHT] - 1;
			ret[WNDRET_BOTTOM] = rect[AppData.RECT_BOTTOM] - 1;
			ret[WNDRET_BOX_LEFT] = ret[WNDRET_LEFT] + margin;
			// Example: top 40 and header 12 put the box top at 40 + 18 + 12 = 70.
			ret[WNDRET_BOX_TOP] = ret[WNDRET_TOP] + WND_CAPTION_HEIGHT + header;
			ret[WNDRET_BOX_RIGHT] = ret[WNDRET_RIGHT] - margin;
			ret[WNDRET_BOX_BOTTOM] = ret[WNDRET_BOTTOM] - footer;
			// Example: left 20, inclusive right 219, margin 10 give a box of 30..209, width 180.
			ret[WNDRET_BOX_WIDTH] = ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT] + 1;
			if ((flag & WNDFLAG_BOX) != 0)
			{
				apdat_.DrawBox(g, ret[WNDRET_BOX_LEFT], ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_RIGHT], ret[WNDRET_BOX_BOTTOM]);
			}
			if (pages > 1)
			{
				// ページ番号（タイトル右）と左右の矢印
				int py = ret[WNDRET_TOP] + 4;
				g.SetColor(255, 255, 255);
				g.DrawString((page + 1) + "/" + pages, ret[WNDRET_RIGHT] - 8, py, 4);
				int ay = ret[WNDRET_TOP] + height / 2;
				// loopCounter_ / 10 % 2 moves each arrow 1 px outward for 10 frames and back for
				// 10, so the arrows bob.
				int ax = ret[WNDRET_LEFT] - 2 - loopCounter_ / 10 % 2;
				apdat_.resCom_.DrawSeb(g, ax, ay, 0, 3);
				// The two touch areas use different keys, 16 for the left arrow and 18 for the
				// right, so a page step can tell which way to go.
				surface.GameView.AddTouch(g, 4, ax - 8, ay - 12, 18, 24, 16);
				ax = ret[WNDRET_RIGHT] + 2 + loopCounter_ / 10 % 2;
				apdat_.resCom_.DrawSeb(g, ax, ay, 0, 1);
				surface.GameView.AddTouch(g, 4, ax - 10, ay - 12, 18, 24, 18);
			}
			return ret;
		}

		// 内枠の上の見出し行の y
		public static int GetBoxHeaderY(int boxTop)
		{
			return boxTop - BOX_HEADER_OFFSET;
		}

		// 内枠の下の行の y
		public static int GetBoxFooterY(int boxBottom)
		{
			return boxBottom + BOX_FOOTER_OFFSET;
		}

		//---------------------------------------------------------------- 文字列

		// テキスト（<0>, <1>.. は無し）
		public static string LT(string text)
		{
			return text;
		}

		/// <summary>
		/// テキストの &lt;0&gt;, &lt;1&gt;.. を引数で埋める。文字列の引数はタブで区切って複数渡せる。
		/// </summary>
		public static string LT(string text, object args)
		{
			// A null text stays null; a null argument returns the text unchanged.
			if (text == null)
			{
				return null;
			}
			if (args == null)
			{
				return text;
			}
			string[] values;
			if (args is string)
			{
				// A string argument is split on tabs, so "A\tB" fills <0> with A and <1> with B;
				// any other object fills only <0>.
				values = ((string)args).Split('\t');
			}
			else
			{
				values = new string[] { args.ToString() };
			}
			for (int i = 0; i < values.Length; i++)
			{
				// Placeholders with no matching value are left as they are. Example: LT("<0>人",
				// "1,234") gives "1,234人".
				text = text.Replace("<" + i + ">", values[i]);
			}
			return text;
		}

		/// <summary>
		/// フォント指定「大きさ,横,縦」（空は標準の大きさ・ずらし無し）のフォント
		/// </summary>
		public Font LF(string spec)
		{
			return Font.GetFont(spec);
		}

		// 3 桁ごとのカンマ
		public static string Comma(long value)
		{
			string digits = Math.Abs(value).ToString();
			string text = string.Empty;
			for (int i = 0; i < digits.Length; i++)
			{
				// A comma goes before each digit that has a multiple of three digits from it to
				// the end. Example: 1234567 gets commas before the 2 and the 5, giving 1,234,567.
				if (i > 0 && (digits.Length - i) % 3 == 0)
				{
					text += ",";
				}
				text += digits[i];
			}
			// The sign is added after grouping, so -1234 becomes -1,234.
			return (value < 0 ? "-" : string.Empty) + text;
		}

		// 数字（comma が false ならカンマ無し）
		private static string Number(long value, bool comma)
		{
			return comma ? Comma(value) : value.ToString();
		}

		// 金額（単位は万円）
		public static string YEN(long money)
		{
			return YEN(money, LT("万円"), true);
		}

		public static string YEN(long money, bool comma)
		{
			return YEN(money, LT("万円"), comma);
		}

		public static string YEN(long money, string unit)
		{
			return YEN(money, unit, true);
		}

		public static string YEN(long money, string unit, bool comma)
		{
			return Number(money, comma) + unit;
		}

		/// <summary>
		/// 億の単位を使った金額（money は万円単位）。例 123456 → 12億3456万円
		/// </summary>
		public static string YENU(long money)
		{
			return YENU(money, LT("万円"), true);
		}

		public static string YENU(long money, bool comma)
		{
			return YENU(money, LT("万円"), comma);
		}

		public static string YENU(long money, string unit)
		{
			return YENU(money, unit, true);
		}

		public static string YENU(long money, string unit, bool comma)
		{
			long abs = Math.Abs(money);
			string sign = money < 0 ? "-" : string.Empty;
			// Below 10000, that is under one oku, the amount is shown plainly with the given unit.
			if (abs < 10000L)
			{
				return sign + Number(abs, comma) + unit;
			}
			long oku = abs / 10000L;
			long man = abs % 10000L;
			// An exact multiple of 10000 drops the remainder, so 10000 becomes 1億円.
			if (man == 0)
			{
				return sign + Number(oku, comma) + LT("億円");
			}
			// The remainder is not comma-formatted or zero-padded, so 120005 becomes 12億5万円.
			return sign + Number(oku, comma) + LT("億") + man + unit;
		}

		// 日本語か
		public static bool Jp()
		{
			return Language.Japanese();
		}

		// 英語か
		public static bool En()
		{
			string code = Language.GetLanguageCode();
			// Any language code that starts with "en" counts as English, whatever the region
			// suffix.
			return code != null && code.StartsWith("en");
		}
	}
}

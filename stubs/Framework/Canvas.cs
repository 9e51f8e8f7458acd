// Stand-in for bririlin.unity.ui.Canvas: the input of this frame as the host gives it (keys by key code, one tap, typed text),
// the soft-key labels, the browser call and the screen orientation.
using System;
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		public const int KEY_LEFT = 16;
		public const int KEY_UP = 17;
		public const int KEY_RIGHT = 18;
		public const int KEY_DOWN = 19;
		public const int KEY_ENTER = 20;
		public const int KEY_SOFT1 = 21;
		public const int KEY_SOFT2 = 22;
		public const int KEY_SELECT = 23;
		const int REPEAT_DELAY = 15;
		const int REPEAT_INTERVAL = 3;

		static Canvas instance_;

		HashSet<int> keys_ = new HashSet<int>();		// effective this frame
		HashSet<int> held_ = new HashSet<int>();		// given by the host this frame
		HashSet<int> prevHeld_ = new HashSet<int>();
		Dictionary<int, int> hold_ = new Dictionary<int, int>();
		bool touched_;
		int touchX_, touchY_;
		Queue<string> texts_ = new Queue<string>();
		Action<string> asking_;
		public string[] softLabel_ = { "", "" };
		public string[] shownSoftLabel_ = { "", "" };
		int[][] softRects_ = new int[2][];			// where the labels were drawn {x, y, w, h}
		public int orientation_ = 1;

		public static Canvas GetInstance()
		{
			if (instance_ == null) instance_ = new Canvas();
			return instance_;
		}

		// host: the keys held and the tap of the frame that starts now
		public void BeginFrame(IEnumerable<int> keys, bool touched, int x, int y)
		{
			prevHeld_ = held_;
			held_ = new HashSet<int>(keys);
			keys_ = new HashSet<int>(held_);
			var hold = new Dictionary<int, int>();
			foreach (int k in held_) hold[k] = prevHeld_.Contains(k) && hold_.ContainsKey(k) ? hold_[k] + 1 : 1;
			hold_ = hold;
			touched_ = touched;
			touchX_ = x;
			touchY_ = y;
			// a tap on a soft-key label is that soft key (the label is a button above the game)
			for (int i = 0; i < 2 && touched_; i++) {
				int[] r = softRects_[i];
				if (r != null && x >= r[0] && x < r[0] + r[2] && y >= r[1] && y < r[1] + r[3]) {
					PressKey(i == 0 ? KEY_SOFT1 : KEY_SOFT2);
					touched_ = false;
				}
			}
		}

		// the key counts as newly pressed in the current frame
		public void PressKey(int key)
		{
			keys_.Add(key);
			if (!held_.Contains(key)) hold_[key] = 1;
		}

		public bool CheckKeyState(int key) { return keys_.Contains(key); }

		public bool CheckKeyPulse(int key) { return keys_.Contains(key) && (!hold_.ContainsKey(key) || hold_[key] == 1); }

		public bool CheckKeyRepeat(int key)
		{
			if (!keys_.Contains(key)) return false;
			int h = hold_.ContainsKey(key) ? hold_[key] : 1;
			return h == 1 || (h > REPEAT_DELAY && (h - REPEAT_DELAY) % REPEAT_INTERVAL == 0);
		}

		public void ClearKeyBuffer() { keys_.Clear(); }

		public bool IsTouched() { return touched_; }
		public int GetTouchX() { return touchX_; }
		public int GetTouchY() { return touchY_; }

		public void SetSoftLabel(int index, string text) { softLabel_[index] = text ?? ""; }

		public void UpdateSoftLabel()
		{
			shownSoftLabel_[0] = softLabel_[0];
			shownSoftLabel_[1] = softLabel_[1];
		}

		// the soft keys sit at the bottom corners of the screen; the labels set are published every frame here
		public void DrawSoftLabels(Graphics g, int width, int height)
		{
			UpdateSoftLabel();
			Font f = Font.GetFont(10);
			for (int i = 0; i < 2; i++) {
				string s = shownSoftLabel_[i];
				softRects_[i] = null;
				if (s.Length == 0) continue;
				int w = f.StringWidth(s) + 6;
				int x = i == 0 ? 0 : width - w;
				softRects_[i] = new int[] { x, height - 14, w, 14 };
				g.SetColor(Graphics.GetColorOfRGB(40, 40, 40));
				g.FillRect(x, height - 14, w, 14);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(f, s, x + 3, height - 13);
			}
		}

		public int GetOrientation() { return orientation_; }

		public static void OpenBrowser(string url) { Console.WriteLine("OPEN BROWSER " + url); }

		// host: the answer for the next text-input panel (null = cancelled)
		public void TypeText(string text)
		{
			if (asking_ != null) {
				Action<string> a = asking_;
				asking_ = null;
				a(text);
			}
			else texts_.Enqueue(text);
		}

		// a text-input panel asks: answered at once if the host already typed, else at the host's next `type`
		public void AskText(Action<string> answer)
		{
			if (texts_.Count > 0) answer(texts_.Dequeue());
			else asking_ = answer;
		}
	}
}

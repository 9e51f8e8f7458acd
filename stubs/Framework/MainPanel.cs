// Stand-in for kfw.panel.MainPanel, the platform's text-input panel: the answer is the host's `type TEXT` line (via Canvas).
using System;
using bririlin.unity.ui;

namespace kfw.panel
{
	public class MainPanel
	{
		string title_;
		string text_;
		int maxLength_;

		public MainPanel(string title, string text, int maxLength)
		{
			title_ = title;
			text_ = text;
			maxLength_ = maxLength;
		}

		public void Show(Canvas canvas, Action<string> callback)
		{
			canvas.AskText(s => callback(s == null || s.Length <= maxLength_ ? s : s.Substring(0, maxLength_)));
		}
	}
}

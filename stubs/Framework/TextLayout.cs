// Stand-in for bririlin.unity.ui.TextLayout: text wrapped to a width by measuring, with line breaks and colour markup
// <co=r,g,b>..</co> / <co=RRGGBB>..</co>; shows its characters one per Frame() (typewriter) until Flush()/IsEnd(),
// and draws scrolled by a pixel offset inside its size. The static Draw places a wrapped text in a box by anchor.
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class TextLayout
	{
		public struct Glyph
		{
			public char c_;
			public int color_;
		}

		float width_ = 240;
		float height_;
		int lineSpace_ = 6;
		int fontSize_ = Font.DEFAULT_SIZE;
		int checkSize_;
		int color_ = Graphics.GetColorOfRGB(0, 0, 0);
		string text_ = "";
		string plain_ = "";
		List<List<Glyph>> lines_ = new List<List<Glyph>>();
		int shown_;
		int total_;

		public void SetSize(float width, float height)
		{
			width_ = width;
			height_ = height;
			Layout();
		}

		public void SetLineSpace(int space) { lineSpace_ = space; }

		public void SetFontSize(int size)
		{
			fontSize_ = size;
			Layout();
		}

		public void SetTextCheckSize(int size) { checkSize_ = size; }

		public void SetColor(int color)
		{
			color_ = color;
			Layout();
		}

		public void SetText(string text)
		{
			text_ = text ?? "";
			Layout();
			shown_ = 0;
		}

		public string GetText() { return plain_; }

		public void Frame() { if (shown_ < total_) shown_++; }
		public void Flush() { shown_ = total_; }
		public bool IsEnd() { return shown_ >= total_; }

		public int GetHeight() { return lines_.Count == 0 ? 0 : lines_.Count * (fontSize_ + lineSpace_) - lineSpace_; }

		public int GetTextWidth()
		{
			Font f = Font.GetFont(fontSize_);
			int w = 0;
			foreach (List<Glyph> line in lines_) w = System.Math.Max(w, Width(f, line, line.Count));
			return w;
		}

		public int GetRenderingWidth() { return (int)width_; }

		public void Draw(Graphics g, float x, float y) { Draw(g, x, y, 0); }

		// scroll = pixels of text scrolled up; drawn inside (x, y, width, height) when a height is set
		public void Draw(Graphics g, float x, float y, int scroll)
		{
			Font f = Font.GetFont(fontSize_);
			if (height_ > 0) g.ClipRect((int)x, (int)y, (int)width_, (int)height_, true);
			int left = shown_;
			float top = y - scroll;
			foreach (List<Glyph> line in lines_) {
				if (left <= 0) break;
				int n = System.Math.Min(left, line.Count);
				g.DrawGlyphs(f, line, n, x, top, false);
				left -= line.Count;
				top += fontSize_ + lineSpace_;
			}
			if (height_ > 0) g.PopClip();
		}

		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor)
		{
			Draw(null, g, text, x, y, w, h, color, lineSpace, anchor);
		}

		public static void Draw(Font font, Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor)
		{
			Font f = font ?? g.GetFont();
			var tl = new TextLayout { fontSize_ = f.size_, width_ = w, lineSpace_ = lineSpace, color_ = color };
			tl.SetText(text);
			int height = tl.GetHeight();
			float top = y + f.dy_ + ((anchor & Graphics.VCENTER) != 0 ? (h - height) / 2 : (anchor & Graphics.BOTTOM) != 0 ? h - height : 0);
			foreach (List<Glyph> line in tl.lines_) {
				int lw = Width(f, line, line.Count);
				float left = x + f.dx_ + ((anchor & Graphics.HCENTER) != 0 ? (w - lw) / 2 : (anchor & Graphics.RIGHT) != 0 ? w - lw : 0);
				g.DrawGlyphs(f, line, line.Count, left, top, false);
				top += f.size_ + lineSpace;
			}
		}

		void Layout()
		{
			Font f = Font.GetFont(fontSize_);
			List<Glyph> glyphs = Parse(text_, color_);
			var sb = new System.Text.StringBuilder();
			foreach (Glyph gl in glyphs) sb.Append(gl.c_);
			plain_ = sb.ToString();
			lines_ = new List<List<Glyph>>();
			total_ = 0;
			foreach (List<Glyph> para in SplitLines(glyphs)) {
				var line = new List<Glyph>();
				int w = 0;
				foreach (Glyph gl in para) {
					int cw = f.CharWidth(gl.c_);
					if (w + cw > width_ && line.Count > 0) {
						// an English word that does not fit goes to the next line whole
						int sp = gl.c_ == ' ' || gl.c_ >= 0x80 ? -1 : line.FindLastIndex(x => x.c_ == ' ');
						var rest = sp > 0 ? line.GetRange(sp + 1, line.Count - sp - 1) : new List<Glyph>();
						if (sp > 0) line.RemoveRange(sp, line.Count - sp);
						lines_.Add(line);
						total_ += line.Count;
						line = rest;
						w = Width(f, line, line.Count);
						if (gl.c_ == ' ') continue;
					}
					line.Add(gl);
					w += cw;
				}
				lines_.Add(line);
				total_ += line.Count;
			}
			if (plain_.Length == 0) lines_.Clear();
			if (shown_ > total_) shown_ = total_;
		}

		internal static int Width(Font f, List<Glyph> line, int n)
		{
			int w = 0;
			for (int i = 0; i < n; i++) w += f.CharWidth(line[i].c_);
			return w;
		}

		// the characters of a text with their colours; markup removed, '\n' kept
		internal static List<Glyph> Parse(string text, int color)
		{
			var list = new List<Glyph>();
			var colors = new Stack<int>();
			int cur = color;
			int i = 0;
			while (i < text.Length) {
				if (text[i] == '\r') { i++; continue; }
				if (string.CompareOrdinal(text, i, "<co=", 0, 4) == 0) {
					int end = text.IndexOf('>', i);
					if (end > 0) {
						colors.Push(cur);
						cur = ParseColor(text.Substring(i + 4, end - i - 4), cur);
						i = end + 1;
						continue;
					}
				}
				if (string.CompareOrdinal(text, i, "</co>", 0, 5) == 0) {
					if (colors.Count > 0) cur = colors.Pop();
					i += 5;
					continue;
				}
				list.Add(new Glyph { c_ = text[i], color_ = cur });
				i++;
			}
			return list;
		}

		static int ParseColor(string s, int fallback)
		{
			string[] p = s.Split(',');
			int r, g, b, v;
			if (p.Length == 3 && int.TryParse(p[0], out r) && int.TryParse(p[1], out g) && int.TryParse(p[2], out b)) return Graphics.GetColorOfRGB(r, g, b);
			if (p.Length == 1 && int.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out v)) return Graphics.GetColorOfRGB(v >> 16 & 255, v >> 8 & 255, v & 255);
			return fallback;
		}

		internal static List<List<Glyph>> SplitLines(List<Glyph> glyphs)
		{
			var lines = new List<List<Glyph>>();
			var line = new List<Glyph>();
			foreach (Glyph gl in glyphs) {
				if (gl.c_ == '\n') {
					lines.Add(line);
					line = new List<Glyph>();
				}
				else line.Add(gl);
			}
			lines.Add(line);
			return lines;
		}
	}
}

// Stand-in for bririlin.unity.ui.Graphics: the framework's 2D drawing context, drawing through SkiaSharp onto an Image.
// Coordinates are moved by the origin; anchors: LEFT 1, HCENTER 2, RIGHT 4, TOP 16, VCENTER 32, BOTTOM 64 (0 = left/top).
// Every string drawn is recorded in Graphics.drawn_ (screen position and size) for the host's `screen` command.
using System;
using System.Collections.Generic;
using SkiaSharp;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		public const int LEFT = 1;
		public const int HCENTER = 2;
		public const int RIGHT = 4;
		public const int TOP = 16;
		public const int VCENTER = 32;
		public const int BOTTOM = 64;
		const int BLACK = unchecked((int)0xFF000000);

		public class DrawnString
		{
			public string text_;
			public int x_, y_, w_, h_;
		}

		public static readonly List<DrawnString> drawn_ = new List<DrawnString>();

		public static void ClearDrawn() { drawn_.Clear(); }

		Image image_;
		SKCanvas canvas_;
		int color_ = BLACK;
		int alpha_ = 255;
		int ox_, oy_;
		SKRectI clip_;
		Stack<SKRectI> clips_ = new Stack<SKRectI>();
		Font font_ = Font.GetFont(Font.DEFAULT_SIZE);
		Stack<Font> fonts_ = new Stack<Font>();

		public Graphics(Image image)
		{
			image_ = image;
			canvas_ = new SKCanvas(image.bitmap_);
			clip_ = Full();
		}

		public int GetWidth() { return image_.GetWidth(); }
		public int GetHeight() { return image_.GetHeight(); }

		// a new Image holding everything drawn on this Graphics' image so far
		public Image GetSnapshot()
		{
			canvas_.Flush();
			return image_.Copy();
		}

		SKRectI Full() { return new SKRectI(0, 0, image_.GetWidth(), image_.GetHeight()); }

		// back to the state of a new Graphics (origin 0, no clip, default font, black, opaque)
		public void Reset()
		{
			ox_ = oy_ = 0;
			clip_ = Full();
			clips_.Clear();
			fonts_.Clear();
			font_ = Font.GetFont(Font.DEFAULT_SIZE);
			color_ = BLACK;
			alpha_ = 255;
		}

		public void Clear(int color) { canvas_.Clear(ToSk(color, 255)); }

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return BLACK | (Math.Clamp(r, 0, 255) << 16) | (Math.Clamp(g, 0, 255) << 8) | Math.Clamp(b, 0, 255);
		}

		public void SetColor(int color) { color_ = color; }
		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }

		// mode 0 / 1 with the source weight `src` (0..255): drawing is blended with that alpha; () = opaque again
		public void SetRenderMode(int mode, int src, int dst) { alpha_ = Math.Clamp(src, 0, 255); }
		public void SetRenderMode() { alpha_ = 255; }

		// an int colour without alpha bits (0xRRGGBB) is opaque
		static SKColor ToSk(int color, int alpha)
		{
			uint c = (uint)color;
			int a = (c >> 24) == 0 ? 255 : (int)(c >> 24);
			return new SKColor((byte)(c >> 16), (byte)(c >> 8), (byte)c, (byte)(a * alpha / 255));
		}

		SKPaint Paint() { return new SKPaint { Color = ToSk(color_, alpha_), IsAntialias = false }; }

		public Font GetFont() { return font_; }
		public Font GetFont(string spec) { return spec == null ? font_ : Font.GetFont(spec); }

		public void PushFont(int size)
		{
			fonts_.Push(font_);
			font_ = Font.GetFont(size);
		}

		public void PopFont() { font_ = fonts_.Pop(); }

		public void SetOrigin(int x, int y)
		{
			ox_ = x;
			oy_ = y;
		}

		public int GetOriginX() { return ox_; }
		public int GetOriginY() { return oy_; }

		public void SetClip(float x, float y, float w, float h)
		{
			clip_ = SKRectI.Intersect(Full(), Rect(x, y, w, h));
		}

		SKRectI Rect(float x, float y, float w, float h)
		{
			int l = (int)(x + ox_), t = (int)(y + oy_);
			return new SKRectI(l, t, l + (int)w, t + (int)h);
		}

		public void ClearClip() { clip_ = Full(); }

		// push = keep the current clip for PopClip; the new clip is the intersection with it
		public void ClipRect(float x, float y, float w, float h, bool push)
		{
			if (push) clips_.Push(clip_);
			clip_ = SKRectI.Intersect(clip_, Rect(x, y, w, h));
		}

		internal void PushScreenClip(int x, int y, int w, int h)
		{
			clips_.Push(clip_);
			clip_ = SKRectI.Intersect(clip_, new SKRectI(x, y, x + w, y + h));
		}

		public void PopClip() { clip_ = clips_.Count > 0 ? clips_.Pop() : Full(); }

		void Begin()
		{
			canvas_.Save();
			canvas_.ClipRect(new SKRect(clip_.Left, clip_.Top, clip_.Right, clip_.Bottom));
		}

		void End() { canvas_.Restore(); }

		public void FillRect(float x, float y, float w, float h)
		{
			Begin();
			using (SKPaint p = Paint()) canvas_.DrawRect(SKRect.Create(x + ox_, y + oy_, w, h), p);
			End();
		}

		// the rectangle between two corners
		public void FillRectPoint(float x1, float y1, float x2, float y2)
		{
			FillRect(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
		}

		// a 1-pixel frame whose outer size is w x h
		public void DrawRect2(float x, float y, float w, float h)
		{
			Begin();
			using (SKPaint p = Paint()) {
				p.Style = SKPaintStyle.Stroke;
				p.StrokeWidth = 1;
				canvas_.DrawRect(new SKRect(x + ox_ + 0.5f, y + oy_ + 0.5f, x + ox_ + w - 0.5f, y + oy_ + h - 0.5f), p);
			}
			End();
		}

		public void DrawLine(float x1, float y1, float x2, float y2, float width)
		{
			Begin();
			using (SKPaint p = Paint()) {
				p.StrokeWidth = width;
				canvas_.DrawLine(x1 + ox_ + 0.5f, y1 + oy_ + 0.5f, x2 + ox_ + 0.5f, y2 + oy_ + 0.5f, p);
			}
			End();
		}

		// the part (sx, sy, w, h) of img at (x, y)
		public void DrawImage(Image img, float x, float y, int sx, int sy, int w, int h)
		{
			DrawScaledImage(img, x, y, w, h, sx, sy, w, h);
		}

		public void DrawScaledImage(Image img, float dx, float dy, float dw, float dh, int sx, int sy, int sw, int sh)
		{
			if (img == null || img.bitmap_ == null) return;
			Begin();
			using (SKPaint p = new SKPaint { Color = new SKColor(255, 255, 255, (byte)alpha_) }) {
				canvas_.DrawBitmap(img.bitmap_, SKRect.Create(sx, sy, sw, sh), SKRect.Create(dx + ox_, dy + oy_, dw, dh), p);
			}
			End();
		}

		public void DrawString(object text, float x, float y) { DrawText(null, text, x, y, 0, color_, false); }
		public void DrawString(object text, float x, float y, int anchor) { DrawText(null, text, x, y, anchor, color_, false); }
		public void DrawString(Font font, object text, float x, float y) { DrawText(font, text, x, y, 0, color_, false); }
		public void DrawString(Font font, object text, float x, float y, int anchor) { DrawText(font, text, x, y, anchor, color_, false); }

		// text with lines and colour markup <co=r,g,b>..</co> (also <co=RRGGBB>)
		public void DrawString2(object text, float x, float y, int anchor) { DrawText(null, text, x, y, anchor, color_, false); }
		public void DrawString2(Font font, object text, float x, float y, int anchor) { DrawText(font, text, x, y, anchor, color_, false); }

		public void DrawStringBold(object text, float x, float y, int color, int anchor) { DrawText(null, text, x, y, anchor, color, true); }
		public void DrawStringBold(Font font, object text, float x, float y, int color, int anchor) { DrawText(font, text, x, y, anchor, color, true); }

		void DrawText(Font font, object text, float x, float y, int anchor, int color, bool bold)
		{
			Font f = font ?? font_;
			List<List<TextLayout.Glyph>> lines = TextLayout.SplitLines(TextLayout.Parse(Convert.ToString(text) ?? "", color));
			int lh = f.size_ + 4;
			int height = lines.Count * lh - 4;
			float top = y + f.dy_ - ((anchor & VCENTER) != 0 ? height / 2 : (anchor & BOTTOM) != 0 ? height : 0);
			foreach (List<TextLayout.Glyph> line in lines) {
				int w = TextLayout.Width(f, line, line.Count);
				float left = x + f.dx_ - ((anchor & HCENTER) != 0 ? w / 2 : (anchor & RIGHT) != 0 ? w : 0);
				DrawGlyphs(f, line, line.Count, left, top, bold);
				top += lh;
			}
		}

		// draws the first n glyphs of a line with its top-left at (left, top) (origin not yet applied) and records them
		internal void DrawGlyphs(Font f, List<TextLayout.Glyph> line, int n, float left, float top, bool bold)
		{
			if (n <= 0) return;
			float x = left + ox_;
			float y = top + oy_;
			var sb = new System.Text.StringBuilder();
			Begin();
			using (SKPaint p = new SKPaint { IsAntialias = true }) {
				for (int i = 0; i < n; i++) {
					TextLayout.Glyph gl = line[i];
					p.Color = ToSk(gl.color_, alpha_);
					string s = gl.c_.ToString();
					canvas_.DrawText(s, x, y + f.ascent_, SKTextAlign.Left, f.sk_, p);
					if (bold) canvas_.DrawText(s, x + 1, y + f.ascent_, SKTextAlign.Left, f.sk_, p);
					x += f.CharWidth(gl.c_);
					sb.Append(gl.c_);
				}
			}
			End();
			int w = (int)(x - left - ox_);
			var r = new SKRectI((int)(left + ox_), (int)y, (int)(left + ox_) + w, (int)y + f.size_);
			if (r.IntersectsWith(clip_) && r.IntersectsWith(Full()) && sb.ToString().Trim().Length > 0) {
				drawn_.Add(new DrawnString { text_ = sb.ToString(), x_ = r.Left, y_ = r.Top, w_ = w, h_ = f.size_ });
			}
		}
	}
}

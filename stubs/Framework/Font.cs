// Stand-in for bririlin.unity.ui.Font: a pixel font of a size (SkiaSharp: an installed typeface with Japanese glyphs if there
// is one, else the default). Glyphs the typeface lacks draw as boxes but measure as full width (half width for halfwidth
// kana) so that layouts stay sane.
using System.Collections.Generic;
using SkiaSharp;

namespace bririlin.unity.ui
{
	public class Font
	{
		public const int DEFAULT_SIZE = 12;

		static Dictionary<string, Font> cache_ = new Dictionary<string, Font>();
		static SKTypeface typeface_ = SKFontManager.Default.MatchCharacter('あ') ?? FindJapaneseTypeface() ?? SKTypeface.Default;

		// The NoDependencies build of SkiaSharp has no fontconfig: look for an installed Japanese font file.
		static SKTypeface FindJapaneseTypeface()
		{
			if (!System.IO.Directory.Exists("/usr/share/fonts")) return null;
			foreach (string f in System.IO.Directory.EnumerateFiles("/usr/share/fonts", "*.*", System.IO.SearchOption.AllDirectories)) {
				if (!f.EndsWith(".ttf") && !f.EndsWith(".otf") && !f.EndsWith(".ttc")) continue;
				SKTypeface t = SKTypeface.FromFile(f);
				if (t != null && t.ContainsGlyph('あ')) return t;
			}
			return null;
		}

		public int size_;
		public int dx_, dy_;			// offsets of a font spec "size,dx,dy"
		internal SKFont sk_;
		internal float ascent_;
		Dictionary<char, int> widths_ = new Dictionary<char, int>();

		public Font(int size)
		{
			size_ = size;
			sk_ = new SKFont(typeface_, size);
			ascent_ = -sk_.Metrics.Ascent;
		}

		public static Font GetFont(int size) { return GetFont(size.ToString()); }

		// spec "size,dx,dy" as the forms' LF() gives it, e.g. "10,,+1" (empty = default size / 0)
		public static Font GetFont(string spec)
		{
			if (spec == null) spec = "";
			Font f;
			if (cache_.TryGetValue(spec, out f)) return f;
			string[] p = spec.Split(',');
			f = new Font(p[0].Trim().Length == 0 ? DEFAULT_SIZE : int.Parse(p[0]));
			if (p.Length > 1 && p[1].Trim().Length > 0) f.dx_ = int.Parse(p[1]);
			if (p.Length > 2 && p[2].Trim().Length > 0) f.dy_ = int.Parse(p[2]);
			cache_[spec] = f;
			return f;
		}

		public int CharWidth(char c)
		{
			int w;
			if (widths_.TryGetValue(c, out w)) return w;
			string s = c.ToString();
			if (sk_.GetGlyphs(s)[0] != 0) w = (int)System.Math.Round(sk_.MeasureText(s));
			else w = (c >= '\uFF61' && c <= '\uFF9F') ? size_ / 2 : size_;
			widths_[c] = w;
			return w;
		}

		public int StringWidth(string s)
		{
			int w = 0;
			if (s != null) foreach (char c in s) w += CharWidth(c);
			return w;
		}
	}
}

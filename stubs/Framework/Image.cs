// Stand-in for bririlin.unity.ui.Image: an SKBitmap (transparent when new) that a Graphics can draw on.
using System;
using System.IO;
using SkiaSharp;

namespace bririlin.unity.ui
{
	public class Image : IDisposable
	{
		public SKBitmap bitmap_;

		public Image(int width, int height)
		{
			bitmap_ = new SKBitmap(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul));
			bitmap_.Erase(SKColors.Transparent);
		}

		// a copy of everything drawn on this image so far
		public Image Copy()
		{
			var img = new Image(GetWidth(), GetHeight());
			bitmap_.CopyTo(img.bitmap_);
			return img;
		}

		public int GetWidth() { return bitmap_.Width; }
		public int GetHeight() { return bitmap_.Height; }

		public Graphics GetGraphics() { return new Graphics(this); }

		public void SavePng(string path)
		{
			using (SKImage img = SKImage.FromBitmap(bitmap_))
			using (SKData data = img.Encode(SKEncodedImageFormat.Png, 100))
			using (FileStream f = File.Create(path)) {
				data.SaveTo(f);
			}
		}

		public void Dispose()
		{
			if (bitmap_ != null) bitmap_.Dispose();
			bitmap_ = null;
		}
	}
}

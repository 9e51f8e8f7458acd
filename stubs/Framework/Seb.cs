// Stand-in for bririlin.unity.ui.Seb, a sprite sheet: frames made of parts cut from the images of a ResourceManager.
// The art is missing, so a Seb is a blank placeholder: every frame and part is one w x h cut at (0,0) of image 0.
// Sprites are drawn with their top-left at the draw point; Seb.SetClip adds a screen clip for all sprite drawing.
namespace bririlin.unity.ui
{
	public class Seb
	{
		static bool clipOn_;
		static int clipX_, clipY_, clipW_, clipH_;

		int w_, h_;
		int frames_;
		int frame_;			// animation frame, advanced by Frame()

		public Seb(int w, int h, int frames)
		{
			w_ = w;
			h_ = h;
			frames_ = frames;
		}

		public static void SetClip(int x, int y, int w, int h)
		{
			clipOn_ = true;
			clipX_ = x;
			clipY_ = y;
			clipW_ = w;
			clipH_ = h;
		}

		public static void ClearClip() { clipOn_ = false; }

		// { flags, image index, source x, source y, width, height }
		public int[] GetSprite(int frame, int part) { return new int[] { 0, 0, 0, 0, w_, h_ }; }

		// the rectangle of a frame relative to the draw point { x, y, w, h }
		public int[] GetFrameRect(int frame) { return new int[] { 0, 0, w_, h_ }; }
		public int[] GetBoundingRect() { return GetFrameRect(frame_); }

		public int GetMaxFrame() { return frames_; }

		public void Frame() { frame_ = (frame_ + 1) % frames_; }

		public void Draw(Graphics g, float x, float y, Image[] imgs) { DrawFrame(g, x, y, imgs, frame_, -1); }
		public void Draw(Graphics g, float x, float y, Image[] imgs, int part) { DrawFrame(g, x, y, imgs, frame_, part); }
		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame) { DrawFrame(g, x, y, imgs, frame, -1); }

		// part -1 = every part of the frame
		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame, int part)
		{
			int[] s = GetSprite(frame, part < 0 ? 0 : part);
			if (clipOn_) g.PushScreenClip(clipX_, clipY_, clipW_, clipH_);
			g.DrawImage(imgs[s[1]], x, y, s[2], s[3], s[4], s[5]);
			if (clipOn_) g.PopClip();
		}
	}
}

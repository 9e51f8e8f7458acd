// Stand-in for bririlin.unity.util.ResourceManager: the images (img) and sprite sheets (seb) of one resource file.
// The art is missing: every image and sprite is a blank (transparent) placeholder.
using System;
using bririlin.unity.ui;

namespace bririlin.unity.util
{
	public class ResourceManager : IDisposable
	{
		public const int BLANK_NUM = 256;	// placeholders made by Load (the code indexes up to ~140)
		public const int BLANK_W = 16;
		public const int BLANK_H = 16;

		public Image[] img = new Image[0];
		public Seb[] seb = new Seb[0];
		string imgName_;
		string sebName_;

		// num blank images and num one-frame sprites
		public ResourceManager(int num) { MakeBlank(num, BLANK_W, BLANK_H); }
		// num blank images and sprites of w x h (art whose size the code relies on)
		public ResourceManager(int num, int w, int h) { MakeBlank(num, w, h); }

		// the names of the image and sprite entries in the archive given to Load (the others are unused here)
		public ResourceManager(string imgName, string sebName, string name3, string name4, string name5, string name6, string name7)
		{
			imgName_ = imgName;
			sebName_ = sebName;
		}

		// kinds: 1 images, 2 sprites; the archive holds no art, so both become placeholders
		public void Load(JarInflater inflater, int kinds)
		{
			MakeBlank(BLANK_NUM, BLANK_W, BLANK_H);
		}

		void MakeBlank(int num, int w, int h)
		{
			img = new Image[num];
			seb = new Seb[num];
			for (int i = 0; i < num; i++) {
				img[i] = new Image(w, h);
				seb[i] = new Seb(w, h, 1);
			}
		}

		public void DrawSeb(Graphics g, float x, float y, int s) { seb[s].DrawFrame(g, x, y, img, 0, -1); }
		public void DrawSeb(Graphics g, float x, float y, int s, int frame) { seb[s].DrawFrame(g, x, y, img, frame, -1); }
		public void DrawSeb(Graphics g, float x, float y, int s, int frame, int part) { seb[s].DrawFrame(g, x, y, img, frame, part); }

		public void DrawSebAnchor(Graphics g, float x, float y, int s, int anchor) { DrawSebAnchor(g, x, y, s, 0, -1, anchor); }
		public void DrawSebAnchor(Graphics g, float x, float y, int s, int frame, int anchor) { DrawSebAnchor(g, x, y, s, frame, -1, anchor); }

		// anchor: Graphics.LEFT/HCENTER/RIGHT + TOP/VCENTER/BOTTOM against the frame's rectangle
		public void DrawSebAnchor(Graphics g, float x, float y, int s, int frame, int part, int anchor)
		{
			int[] r = seb[s].GetFrameRect(frame);
			if ((anchor & Graphics.HCENTER) != 0) x -= r[0] + r[2] / 2;
			else if ((anchor & Graphics.RIGHT) != 0) x -= r[0] + r[2];
			if ((anchor & Graphics.VCENTER) != 0) y -= r[1] + r[3] / 2;
			else if ((anchor & Graphics.BOTTOM) != 0) y -= r[1] + r[3];
			seb[s].DrawFrame(g, x, y, img, frame, part);
		}

		public void Dispose()
		{
			foreach (Image i in img) if (i != null) i.Dispose();
		}
	}
}

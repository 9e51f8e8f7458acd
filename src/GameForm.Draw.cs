/*
 * Draw refreshes the view size and camera offset, reloads season resources when the loaded season
 * is out of date, then delegates the scene to _draw, logging errLine_ before rethrowing any
 * failure. After the scene, it can lay up to three black full-screen overlays: a general fade
 * driven by fadeType_ and fadeFrame_, a timed blackout for state 6, and a bonus fade. errFunc_ is
 * 2 while drawing and becomes -1 only on a normal return.
 */
using System;
using bririlin.unity.ui;
using bririlin.common.cfg;

namespace form
{
	public partial class GameForm : MyFormBase, java.lang.JRunnable
	{
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			VIEW_W = view_.GetGameWidth() - VIEW_X;
			VIEW_H = view_.GetGameHeight() - VIEW_Y;
			errFunc_ = 2;
			errLine_ = 0;
			// Camera Y is a quarter of the view width plus 28; for example, a width of 400 gives
			// 128.
			int cy = VIEW_W / 4;
			cy += 28;
			if (cy != camY_)
			{
				camY_ = cy;
			}
			if (apdat_.loadedChipResourceSeason_ != apdat_.GetSeason())
			{
				apdat_.LoadSeasonResource();
				// The offscreen state is reset immediately after the season resources change.
				ResetOffscreen();
			}
			try
			{
				_draw(g);
			}
			catch (System.Exception e)
			{
				if (Config.PRINT)
				{
					bririlin.unity.util.Log.Info("errLine=" + errLine_, null);
				}
				throw e;
			}
			if (fadeType_ != -1)
			{
				int alpha = 0;
				// fadeType_ 1 eases alpha from 0 to 255 over 20 frames; any other value except -1
				// eases it from 255 to 0.
				if (fadeType_ == 1)
				{
					alpha = bririlin.unity.graph.Graph.Easing(0, 255, 20, fadeFrame_, 0);
				}
				else
				{
					alpha = bririlin.unity.graph.Graph.Easing(255, 0, 20, fadeFrame_, 0);
				}
				if (alpha != 0)
				{
					// The black rectangle is blended with weights alpha and 255 - alpha, and mode
					// 0 is restored afterward so later drawing is unaffected.
					g.SetRenderMode(1, alpha, 255 - alpha);
					g.SetColor(0, 0, 0);
					g.FillRect(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
					g.SetRenderMode(0, 255, 0);
				}
			}
			if (state_ == 6)
			{
				int alpha = 0;
				// State 6 fades to black over 20 frames, holds full black until
				// frame 40, then fades back.
				if (frame_ < 20)
				{
					alpha = bririlin.unity.graph.Graph.Easing(0, 255, 20, frame_, 0);
				}
				else
				{
					if (frame_ < 40)
					{
						alpha = 255;
					}
					else
					{
						alpha = bririlin.unity.graph.Graph.Easing(255, 0, 20, frame_ - 40, 0);
					}
				}
				g.SetRenderMode(1, alpha, 255 - alpha);
				g.SetColor(0, 0, 0);
				g.FillRect(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
				g.SetRenderMode(0, 255, 0);
			}
			if (bonusFade_)
			{
				// Starting at 255 keeps frames 10 through 29 fully black, because neither easing
				// branch runs for them.
				int alpha = 255;
				if (bonusFadeFrame_ < 10)
				{
					alpha = bririlin.unity.graph.Graph.Easing(0, 255, 10, bonusFadeFrame_, 0);
				}
				else
				{
					// Bonus fade holds full black from frame 10 until frame 30, then eases
					// out.
					if (bonusFadeFrame_ >= 30)
					{
						alpha = bririlin.unity.graph.Graph.Easing(255, 0, 10, bonusFadeFrame_ - 30, 0);
					}
				}
				if (alpha != 0)
				{
					g.SetRenderMode(1, alpha, 255 - alpha);
					g.SetColor(0, 0, 0);
					g.FillRect(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
					g.SetRenderMode(0, 255, 0);
				}
			}
			// If _draw throws, this line is skipped and errFunc_ stays at 2.
			errFunc_ = -1;
		}
	}
}

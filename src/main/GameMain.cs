/*
 * Runs one frame of the game. If the form stack is empty, it builds the 240x240 view, the app data
 * and the boot form. It then matches the host's tap, updates the top form and draws every form.
 */
using bririlin.unity.ui;
using form;

namespace main
{
	/// <summary>
	/// 始まり：Unity（代役は stubs/UnityHost）が毎フレーム Frame を呼ぶ
	/// </summary>
	public static class GameMain {
		public const int SCREEN_W = 240, SCREEN_H = 240;

		// フォームが１つもなければ（最初と、全フォームを閉じた後）始めから
		public static void Frame(Graphics g) {
			FormManager fm = FormManager.GetInstance();
			if (fm.GetFormsNum() == 0) {
				surface.GameView view = new surface.GameView(SCREEN_W, SCREEN_H);
				AppData apdat = new AppData();
				apdat.view_ = view;
				apdat.frmBoot_ = new BootForm();
				fm.ChangeCurrentForm(apdat.frmBoot_, false);
			}
			Canvas canvas = Canvas.GetInstance();
			// This must run before fm.Update, so that forms test the tap against the areas
			// registered by the previous frame's draw.
			surface.GameView.GetInstance().BeginFrame(canvas.IsTouched(), canvas.GetTouchX(), canvas.GetTouchY());
			fm.Update();
			fm.DrawAllForms(g);
		}
	}
}

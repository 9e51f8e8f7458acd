// Stand-in for the framework's forms (bririlin.unity.ui FormBase, FormManager): a stack of screens; each frame the top form
// is updated and every form is drawn from the bottom up.
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class FormBase
	{
		public Canvas canvas_ = Canvas.GetInstance();
		public FormManager formMan_ = FormManager.GetInstance();
		int id_;

		protected FormBase(int id) { id_ = id; }

		public int GetId() { return id_; }

		public virtual bool Init() { return true; }
		public virtual bool Update() { return true; }
		public virtual void Draw(Graphics g) { }
		public virtual bool Finish() { return true; }
		public virtual bool Resume() { return true; }
	}

	public class FormManager
	{
		static FormManager instance_;

		List<FormBase> forms_ = new List<FormBase>();	// 0 = bottom
		Graphics g_;

		public static FormManager GetInstance()
		{
			if (instance_ == null) instance_ = new FormManager();
			return instance_;
		}

		public int GetFormsNum() { return forms_.Count; }
		public FormBase GetForm(int i) { return forms_[i]; }
		public FormBase GetTopForm() { return forms_.Count == 0 ? null : forms_[forms_.Count - 1]; }
		public int IndexOf(FormBase f) { return forms_.IndexOf(f); }

		// f.Init(), then f goes in at index (0 = bottom, GetFormsNum() = top)
		public bool Insert(FormBase f, int index)
		{
			f.Init();
			forms_.Insert(index, f);
			return true;
		}

		public bool Push(FormBase f) { return Insert(f, forms_.Count); }

		// f.Finish() and out; when it was the top, the new top resumes
		public bool Remove(FormBase f)
		{
			int i = forms_.IndexOf(f);
			if (i < 0) return false;
			bool top = i == forms_.Count - 1;
			f.Finish();
			forms_.Remove(f);
			if (top && forms_.Count > 0) GetTopForm().Resume();
			return true;
		}

		public bool Pop() { return Remove(GetTopForm()); }

		public bool RemoveAllForms()
		{
			while (forms_.Count > 0) {
				FormBase f = GetTopForm();
				f.Finish();
				forms_.Remove(f);
			}
			return true;
		}

		// keepStack false: every form goes and f is the only one; true: f replaces the top form
		public bool ChangeCurrentForm(FormBase f, bool keepStack = false)
		{
			if (keepStack) {
				if (forms_.Count > 0) {
					FormBase top = GetTopForm();
					top.Finish();
					forms_.Remove(top);
				}
			}
			else RemoveAllForms();
			return Push(f);
		}

		// the frame's update: the top form only
		public bool Update()
		{
			FormBase top = GetTopForm();
			return top == null || top.Update();
		}

		public void DrawAllForms(Graphics g)
		{
			g_ = g;
			DrawAllForms();
		}

		// the whole screen again: cleared, every form bottom -> top, then the soft-key labels
		public void DrawAllForms()
		{
			if (g_ == null) return;
			g_.Reset();
			g_.Clear(Graphics.GetColorOfRGB(0, 0, 0));
			Graphics.ClearDrawn();
			for (int i = 0; i < forms_.Count; i++) {
				g_.Reset();
				forms_[i].Draw(g_);
			}
			g_.Reset();
			Canvas.GetInstance().DrawSoftLabels(g_, g_.GetWidth(), g_.GetHeight());
		}
	}
}

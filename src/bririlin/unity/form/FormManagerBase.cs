using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	/// <summary>
	/// The form stack and the frame: only the top form is updated, every form is drawn bottom to
	/// top. The start class calls Frame once per engine Update.
	/// </summary>
	public class FormManagerBase
	{
		/// <summary>The manager made last (the game makes one), for the surface manager.</summary>
		internal static FormManagerBase manager_;

		private readonly List<FormBase> forms_ = new List<FormBase>();
		// The form whose Update is running, if any.
		private FormBase current_;

		protected FormManagerBase()
		{
			manager_ = this;
		}

		/// <summary>
		/// One frame: hooks, key latch, the top form's Update, then drawing. Does nothing once all
		/// forms are removed.
		/// </summary>
		public void Frame()
		{
			if (forms_.Count == 0)
			{
				return;
			}
			PreUpdate();
			Canvas.GetInstance().DecideKeyState();
			current_ = GetTopForm();
			current_.Update();
			current_ = null;
			Updated();
			PreDraw();
			DrawAllForms();
			Drawn();
		}

		/// <summary>Paints a frame now: every form bottom to top, each registering its own touch areas.</summary>
		public void DrawAllForms()
		{
			Canvas canvas = Canvas.GetInstance();
			Graphics g = canvas.BeginPaint();
			foreach (FormBase form in forms_.ToArray())
			{
				// Only the last drawn (top) form's touch areas stay.
				canvas.GetSurfaceManager().ClearTouches();
				g.SetOrigin(0, 0);
				form.Draw(g);
			}
			canvas.EndPaint();
		}

		/// <summary>The application comes back to the foreground.</summary>
		public virtual void Resume()
		{
			if (forms_.Count > 0)
			{
				GetTopForm().Resume();
			}
		}

		protected virtual void PreUpdate()
		{
		}

		protected virtual void Updated()
		{
		}

		protected virtual void PreDraw()
		{
		}

		protected virtual void Drawn()
		{
		}

		/// <summary>A quit request such as a back key: asks, and removes all forms on yes. False means no dialog was shown.</summary>
		protected virtual bool DoTerminationDialog()
		{
			Dialog dialog = new Dialog(3, "終了");
			dialog.SetText("アプリを終了しますか？");
			if (dialog.Show() == 4)
			{
				RemoveAllForms();
			}
			return true;
		}

		public FormBase GetTopForm()
		{
			return forms_.Count > 0 ? forms_[forms_.Count - 1] : null;
		}

		/// <summary>The form whose Update is running, else the top form.</summary>
		public FormBase GetCurrentForm()
		{
			return current_ ?? GetTopForm();
		}

		public FormBase GetForm(int index)
		{
			return forms_[index];
		}

		public int GetFormIndex(FormBase form)
		{
			return forms_.IndexOf(form);
		}

		public int GetFormsNum()
		{
			return forms_.Count;
		}

		public bool Push(FormBase form)
		{
			forms_.Add(form);
			InitForm(form);
			return true;
		}

		/// <summary>
		/// While a form's Init runs it is the current form, so what its Init pushes comes up over it.
		/// </summary>
		private void InitForm(FormBase form)
		{
			FormBase running = current_;
			current_ = form;
			form.Init();
			if (current_ == form)
			{
				current_ = running;
			}
		}

		/// <summary>
		/// Puts form directly above over (on top if over is not on the stack), so forms pushed in
		/// turn over the same form come up in the order they were pushed.
		/// </summary>
		public bool Push(FormBase over, FormBase form)
		{
			int index = forms_.IndexOf(over);
			forms_.Insert(index < 0 ? forms_.Count : index + 1, form);
			InitForm(form);
			return true;
		}

		public bool Pop()
		{
			return forms_.Count > 0 && Pop(GetTopForm());
		}

		/// <summary>Removes form and finishes it; the form below resumes if it becomes the top.</summary>
		public bool Pop(FormBase form)
		{
			int index = forms_.IndexOf(form);
			if (index < 0)
			{
				return false;
			}
			forms_.RemoveAt(index);
			// A form that pops itself in its Update hands "current" to the form below, so forms
			// that its Finish pushes through GetCurrentForm go where it was, in order.
			if (current_ == form)
			{
				current_ = index > 0 ? forms_[index - 1] : null;
			}
			form.Finish();
			// Finish may have pushed another form, which then is the top and was just initialised.
			if (index > 0 && index == forms_.Count)
			{
				forms_[index - 1].Resume();
			}
			return true;
		}

		/// <summary>
		/// Switches screens: every form is removed (the top first) and form is pushed alone. The
		/// flag is false at every call in the game and changes nothing.
		/// </summary>
		public bool ChangeCurrentForm(FormBase form, bool flag)
		{
			RemoveForms();
			return Push(form);
		}

		/// <summary>Removes every form and ends the program (Application.Quit, which the host reads).</summary>
		public bool RemoveAllForms()
		{
			RemoveForms();
			UnityEngine.Application.Quit();
			return true;
		}

		/// <summary>Whether a screen capture is being drawn; the host's shot copies the last frame, so never.</summary>
		public bool IsCapturing()
		{
			return false;
		}

		private void RemoveForms()
		{
			while (forms_.Count > 0)
			{
				FormBase form = forms_[forms_.Count - 1];
				forms_.RemoveAt(forms_.Count - 1);
				form.Finish();
			}
		}
	}
}

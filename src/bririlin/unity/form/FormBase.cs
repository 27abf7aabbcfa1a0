using bririlin.unity.surface;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	/// <summary>
	/// A screen on the form stack. The manager calls Init when the form is pushed, Update once a
	/// frame while it is on top, Draw every frame, Resume when it becomes the top again and Finish
	/// when it is removed.
	/// </summary>
	public class FormBase
	{
		private readonly int id_;

		public FormBase(int id)
		{
			id_ = id;
		}

		/// <summary>The form id (AppData.FORMID_*).</summary>
		public int GetId()
		{
			return id_;
		}

		public virtual bool Init()
		{
			return true;
		}

		public virtual bool Update()
		{
			return true;
		}

		public virtual void Draw(Graphics g)
		{
		}

		public virtual bool Resume()
		{
			return true;
		}

		public virtual bool Finish()
		{
			return true;
		}

		/// <summary>Whether this is a main window rather than a sub window over one.</summary>
		public virtual bool CheckMainWindow()
		{
			return true;
		}

		/// <summary>The value a touch kind (upper 16 bits of type) now has; touch areas compare it with their own.</summary>
		public virtual int GetTouchValue(int type, int index)
		{
			return 0;
		}

		/// <summary>A touched area's value: type is the whole value (kind in the upper 16 bits), value its low part.</summary>
		public virtual void SetTouchValue(int type, int value)
		{
		}

		/// <summary>A tap before the touch areas see it; true when the form has handled it.</summary>
		public virtual bool OnTouchEvent(TouchEvent e)
		{
			return false;
		}
	}
}

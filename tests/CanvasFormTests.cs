using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Key latch, touch dispatch and form stack; one class because they share the input and the canvas.</summary>
	[Collection("game")]
	public class CanvasFormTests
	{
		private const long OK = 1L << 20;
		private const long UP = 1L << 17;

		private class Form : FormBase
		{
			public readonly List<string> log_;
			public readonly string name_;
			public int select_;
			public System.Action update_, finish_;

			public Form(string name, List<string> log) : base(5)
			{
				name_ = name;
				log_ = log;
			}

			public override bool Init() { log_.Add(name_ + ".Init"); return true; }
			public override bool Update() { log_.Add(name_ + ".Update"); update_?.Invoke(); return true; }
			public override void Draw(Graphics g) { log_.Add(name_ + ".Draw"); }
			public override bool Resume() { log_.Add(name_ + ".Resume"); return true; }
			public override bool Finish() { log_.Add(name_ + ".Finish"); finish_?.Invoke(); return true; }
			public override int GetTouchValue(int type, int index) { return select_; }
			public override void SetTouchValue(int type, int value) { select_ = value; }
		}

		private class Manager : FormManagerBase
		{
		}

		private static Canvas Latch()
		{
			Canvas canvas = Canvas.GetInstance();
			canvas.DecideKeyState();
			return canvas;
		}

		private static void Drain()
		{
			while (HostInput.HasPending())
			{
				Latch();
			}
			Latch();
		}

		[Fact]
		public void KeysPulseOnPressRepeatAfterIntervalAndStayHeld()
		{
			Drain();
			Canvas.GetInstance().SetKeyRepeatInterval(10);
			HostInput.Enqueue("hold up 12");
			Canvas c = Latch();
			Assert.True(c.CheckKeyPulse(UP) && c.CheckKeyRepeat(UP) && c.CheckKeyState(UP));
			for (int frame = 2; frame <= 10; frame++)
			{
				c = Latch();
				Assert.False(c.CheckKeyPulse(UP) || c.CheckKeyRepeat(UP));
				Assert.True(c.CheckKeyState(UP));
			}
			c = Latch();
			Assert.True(c.CheckKeyRepeat(UP) && !c.CheckKeyPulse(UP));
			Latch();
			c = Latch();
			Assert.False(c.CheckKeyState(UP) || c.CheckKeyRepeat(UP));

			// A one-frame press is down for exactly one latch; a cleared buffer reports nothing.
			HostInput.Enqueue("key ok");
			c = Latch();
			Assert.True(c.CheckKeyPulse(OK) && (c.GetKeypadState() & OK) != 0);
			c.ClearKeyBuffer();
			Assert.False(c.CheckKeyPulse(OK) || c.CheckKeyState(OK));
			Assert.False(Latch().CheckKeyState(OK));
		}

		[Fact]
		public void FormStackInitsFinishesAndResumesInOrder()
		{
			List<string> log = new List<string>();
			Form a = new Form("A", log), b = new Form("B", log), c = new Form("C", log), d = new Form("D", log);
			Manager m = new Manager();
			m.Push(a);
			m.Push(b);
			m.Push(a, c);
			Assert.Equal(new FormBase[] { a, c, b }, new FormBase[] { m.GetForm(0), m.GetForm(1), m.GetForm(2) });
			Assert.Same(b, m.GetTopForm());

			Drain();
			log.Clear();
			m.Frame();
			Assert.Equal(new[] { "B.Update", "A.Draw", "C.Draw", "B.Draw" }, log);

			log.Clear();
			m.Pop();
			m.Pop(a);
			Assert.Equal(new[] { "B.Finish", "C.Resume", "A.Finish" }, log);
			Assert.Equal(1, m.GetFormsNum());

			log.Clear();
			m.ChangeCurrentForm(d, false);
			Assert.Equal(new[] { "C.Finish", "D.Init" }, log);

			// A form popping itself in Update: what its Finish pushes over the current form comes up in push order.
			Form e = new Form("E", log), x = new Form("X", log), y = new Form("Y", log);
			e.update_ = () => m.Pop(e);
			e.finish_ = () => { m.Push(m.GetCurrentForm(), x); m.Push(m.GetCurrentForm(), y); };
			m.Push(e);
			log.Clear();
			m.Frame();
			Assert.Equal(new FormBase[] { d, y, x }, new FormBase[] { m.GetForm(0), m.GetForm(1), m.GetForm(2) });
			Assert.Equal(new[] { "E.Update", "E.Finish", "X.Init", "Y.Init", "D.Draw", "Y.Draw", "X.Draw" }, log);

			Application.quitRequested_ = false;
			m.RemoveAllForms();
			Assert.True(Application.quitRequested_ && m.GetFormsNum() == 0);
			Application.quitRequested_ = false;
		}

		[Fact]
		public void TapOnListRowSelectsThenConfirms()
		{
			List<string> log = new List<string>();
			Form f = new Form("F", log);
			Manager m = new Manager();
			m.Push(f);
			Drain();
			SurfaceManagerBase s = Canvas.GetInstance().GetSurfaceManager();
			s.ClearTouches();
			s.AddTouch(11, 10, 10, 50, 14, 0x20000 | 3, TouchOption.Create(16));

			HostInput.Enqueue("tap 20 15");
			Assert.False(Latch().CheckKeyPulse(OK));
			Assert.Equal(3, f.select_);
			HostInput.Enqueue("tap 20 15");
			Assert.True(Latch().CheckKeyPulse(OK));
			HostInput.Enqueue("tap 5 5");
			Assert.False(Latch().CheckKeyPulse(OK));
			m.RemoveAllForms();
			Application.quitRequested_ = false;
		}
	}
}

using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _2dGrph.Tests
{
	/// <summary>
	/// Drives the program's own controls: private members by reflection, protected On... methods
	/// so that the wired handlers run, and a timer that answers the next modal dialog.
	/// </summary>
	static class Ui
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, All).GetValue(o);
		}

		public static void Raise(object o, string method, params object[] args)
		{
			Type t = o.GetType();
			MethodInfo m = null;
			while (m == null) { m = t.GetMethod(method, All | BindingFlags.DeclaredOnly); t = t.BaseType; }
			m.Invoke(o, args);
		}

		public static WinForm Start()
		{
			WinForm w = new WinForm();
			w.Show();
			return w;
		}

		/// <summary>Clicks a menu item of the main window and returns its active child.</summary>
		public static Form Menu(WinForm w, string item)
		{
			Get<MenuItem>(w, item).PerformClick();
			return w.ActiveMdiChild;
		}

		public static void Tool(Form f, string tag)
		{
			ToolBar bar = Get<ToolBar>(f, "toolBar1");
			foreach (ToolBarButton b in bar.Buttons)
				if (b.Tag.Equals(tag))
					Raise(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(b));
		}

		public static void Mode(WinForm w, Action a)
		{
			Tool(w, ((int)a).ToString());
		}

		public static void Drag(Control c, int x1, int y1, int x2, int y2, MouseButtons b = MouseButtons.Left)
		{
			Raise(c, "OnMouseDown", new MouseEventArgs(b, 1, x1, y1, 0));
			Raise(c, "OnMouseMove", new MouseEventArgs(b, 0, x2, y2, 0));
			Raise(c, "OnMouseUp", new MouseEventArgs(b, 1, x2, y2, 0));
		}

		public static void Click(Control c, int x, int y)
		{
			Drag(c, x, y, x, y);
		}

		static Timer armed;
		static bool came, pressed;

		/// <summary>
		/// Answers the next modal dialog, the topmost: act runs on its window, then its OK, Open or
		/// Save button is clicked, unless act pressed a button itself.
		/// </summary>
		public static void Answer(System.Action<Form> act)
		{
			Disarm();
			armed = new Timer();
			armed.Interval = 100;
			armed.Tick += delegate
			{
				Form f = null;
				foreach (Form o in Application.OpenForms)
					if (o.Modal)
						f = o;
				if (f == null)
					return;
				Disarm();
				came = true;
				pressed = false;
				act(f);
				if (!pressed)
					Press(f, "OK", "Open", "Save");
			};
			armed.Start();
		}

		/// <summary>Clicks the first button of the dialog whose text is one of texts.</summary>
		public static void Press(Form f, params string[] texts)
		{
			foreach (Control k in f.Controls)
				if (k is Button && Array.IndexOf(texts, k.Text) >= 0)
				{
					pressed = true;
					((Button)k).PerformClick();
					return;
				}
		}

		/// <summary>Stops the answer still waiting and tells whether a dialog came since it was set.</summary>
		public static bool Disarm()
		{
			if (armed != null)
				armed.Stop();
			armed = null;
			bool c = came;
			came = false;
			return c;
		}

		/// <summary>Answers the next file dialog with path, and the dialog that follows it with then.</summary>
		public static void AnswerFile(string path, System.Action<Form> then = null)
		{
			Answer(delegate(Form f)
			{
				foreach (Control k in f.Controls)
					if (k.GetType() == typeof(ComboBox) && ((ComboBox)k).DropDownStyle == ComboBoxStyle.DropDown)
						k.Text = path;
				if (then != null)
					Answer(then);
			});
		}

		public static string Temp(string ext)
		{
			return System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ext);
		}

		/// <summary>A new file with extension ext that holds o, written as the editors' Savers write.</summary>
		public static string Write(string ext, object o)
		{
			string path = Temp(ext);
			using (System.IO.FileStream s = System.IO.File.Create(path))
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(s, o);
			return path;
		}

		/// <summary>How much the process grows while the mouse moves 300 times over c.</summary>
		public static long Growth(Control c)
		{
			System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
			long before = p.WorkingSet64;
			for (int i = 0; i < 300; i++)
				Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, i, 20, 0));
			p.Refresh();
			return p.WorkingSet64 - before;
		}

		public static void Wait(int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end)
				Application.DoEvents();
		}

		public static PointF[] Points(GrpObj o)
		{
			return (PointF[])o.pointList.ToArray(typeof(PointF));
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.Util;
using Xunit;
using Xunit.Sdk;

// The program's windows and its AppRoot are single instances: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: FilmTool.Tests.InvariantCulture]

namespace FilmTool.Tests
{
	/// <summary>Each test starts and leaves the thread in the invariant culture the program's CultureBase sets at
	/// start, whatever the machine's culture or the test before.</summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class InvariantCultureAttribute : BeforeAfterTestAttribute
	{
		public override void Before(MethodInfo test) { Set(); }
		public override void After(MethodInfo test) { Set(); }
		static void Set() { Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture; }
	}

	/// <summary>Starts the program as FTAppRoot.RunApp does, up to the message pump, and shuts it down again;
	/// drives it as a user does.</summary>
	public static class AppStart
	{
		// The settings file the program reads at start and RunApp writes at exit.
		public static readonly string Config = System.IO.Path.Combine(AppRoot.FigureAppDir(), "SFS_config.xml");

		// Each started program's watch over dialogs nobody expected.
		static readonly Dictionary<FTAppRoot, Answerer> _guards = new Dictionary<FTAppRoot, Answerer>();

		public static FTAppRoot Start(params string[] args)
		{
			Answerer guard = Answer(null);
			FTAppRoot app = new FTAppRoot(typeof(FTAppRoot).Assembly);
			_guards[app] = guard;
			app.Init(args);
			app.Winapp.Show();
			Application.DoEvents();
			return app;
		}

		// Disposes the main window without going through its closing prompt; fails for a dialog left open.
		public static void Stop(FTAppRoot app)
		{
			app.Winapp.Dispose();
			Application.DoEvents();
			Answerer guard;
			if (_guards.TryGetValue(app, out guard)) { _guards.Remove(app); guard.Dispose(); }
		}

		// Answers the modal dialogs the program opens until disposed: answer (null: none expected) gets the
		// topmost one and gives the result that closes it (None leaves it open for now).
		public static Answerer Answer(Func<Form, DialogResult> answer) { return new Answerer(answer); }

		public sealed class Answerer : IDisposable
		{
			static readonly TimeSpan Patience = TimeSpan.FromSeconds(20);
			readonly Func<Form, DialogResult> _answer;
			readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
			readonly Dictionary<Form, DateTime> _shown = new Dictionary<Form, DateTime>();
			Exception _fault;

			internal Answerer(Func<Form, DialogResult> answer)
			{
				_answer = answer;
				_timer.Interval = 50;
				_timer.Tick += delegate { Tick(); };
				_timer.Start();
			}

			void Tick()
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible && f.DialogResult == DialogResult.None)
						top = f;
				if (top == null)
					return;
				if (!_shown.ContainsKey(top))
				{
					_shown[top] = DateTime.Now;
					// Mono keeps the last result when the same dialog is shown again; .NET starts it at None.
					Form f = top;
					f.VisibleChanged += delegate { if (f.Visible) { f.DialogResult = DialogResult.None; _shown[f] = DateTime.Now; } };
				}
				// An answer that throws, or a dialog left open too long, cancels the dialog and fails the test
				// when the answerer is disposed, instead of hanging it.
				DialogResult r = DialogResult.None;
				try { if (_answer != null) r = _answer(top); }
				catch (Exception e) { _fault = _fault ?? e; r = DialogResult.Cancel; }
				if (r == DialogResult.None && DateTime.Now - _shown[top] > Patience)
				{
					_fault = _fault ?? new TimeoutException(top.GetType().Name + " left unanswered: " + top.Text);
					r = DialogResult.Cancel;
				}
				if (r != DialogResult.None)
					top.DialogResult = r;
			}

			public void Dispose()
			{
				_timer.Dispose();
				if (_fault != null)
					ExceptionDispatchInfo.Capture(_fault).Throw();
			}
		}

		// The menu item (submenus searched) the layout builds for the resource key, or shown with that text.
		public static MenuItem FindMenu(Menu menu, string keyOrText)
		{
			foreach (MenuItem mi in menu.MenuItems)
			{
				IRoutedUI r = mi as IRoutedUI;
				if (r != null && r.Router != null && r.Router._INFO != null && r.Router._INFO.ResText == keyOrText || mi.Visible && mi.Text == keyOrText)
					return mi;
				MenuItem sub = FindMenu(mi, keyOrText);
				if (sub != null)
					return sub;
			}
			return null;
		}

		// Clicks the main-menu item for the resource key (or text).
		public static void Click(FTAppRoot app, string keyOrText)
		{
			MenuItem mi = FindMenu(app.Winapp.Menu, keyOrText);
			Assert.NotNull(mi);
			mi.PerformClick();
			Application.DoEvents();
		}

		// The program's first view pane of type T.
		public static T Pane<T>(FTAppRoot app) where T : class
		{
			ViewMgrBase mgr = app.Winapp.ViewMgr;
			long[] ids = mgr.GetPanesByType(typeof(T));
			Assert.NotEmpty(ids);
			return mgr.GetViewPane(ids[0]) as T;
		}

		// The first control of type T (that matches) in c and its children.
		public static T Find<T>(Control c, Func<T, bool> match = null) where T : Control
		{
			T t = c as T;
			if (t != null && (match == null || match(t)))
				return t;
			foreach (Control k in c.Controls)
			{
				t = Find(k, match);
				if (t != null)
					return t;
			}
			return null;
		}

		// Raises a control event as Windows Forms does (focus leaving, click, drop) through its On method.
		public static void Raise(Control c, string on, EventArgs e)
		{
			c.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null).Invoke(c, new object[] { e });
			Application.DoEvents();
		}

		// Types into a box as a user does: focus it, change the text, then leave it so the binding writes on
		// validation.
		public static void Enter(Control c, string text)
		{
			c.Focus();
			c.Text = text;
			Raise(c, "OnValidating", new System.ComponentModel.CancelEventArgs());
		}

		// Drops the items on a control as a drag from a list does.
		public static void Drop(Control c, string ddkey, params Item[] items)
		{
			string[] guids = new string[items.Length];
			for (int n = 0; n < items.Length; n++)
				guids[n] = items[n].GUID;
			DataObject d = UtilUI.MakeDropObj(ddkey, UtilMisc.ArrToCommaString(guids));
			Raise(c, "OnDragDrop", new DragEventArgs(d, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
		}
	}
}

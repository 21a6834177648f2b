using System;
using System.IO;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.Util;
using Xunit;

namespace FilmTool.Tests
{
	public class StartTests
	{
		static T Find<T>(Control c) where T : Control
		{
			if (c is T) return (T)c;
			foreach (Control cc in c.Controls) { T t = Find<T>(cc); if (t != null) return t; }
			return null;
		}

		static MenuItem FindItem(Menu m, string text)
		{
			foreach (MenuItem mi in m.MenuItems) { if (mi.Text == text) return mi; MenuItem sub = FindItem(mi, text); if (sub != null) return sub; }
			return null;
		}

		// The start path (Init, App_ui load) logs nothing thrown and builds menus, toolbar, status bar and both sections
		// around the new show; an untouched show stays clean when its bound controls are validated, as Mono does on close.
		[Fact]
		public void StartShowsMenusToolbarAndBothSectionsOfTheNewShow()
		{
			TextWriter saved = Diag.ConsoleOut;
			StringWriter log = new StringWriter();
			Diag.ConsoleOut = log;
			FTAppRoot app;
			try { app = AppStart.Start(); }
			finally { Diag.ConsoleOut = saved; }
			try
			{
				Assert.DoesNotContain("Exception:", log.ToString());
				Form form = app.Winapp;
				Assert.True(form.Menu.MenuItems.Count >= 8);
				foreach (MenuItem mi in form.Menu.MenuItems)
					Assert.False(mi.Text.Length < 1 || mi.Text.StartsWith("ts_") || mi.Text.StartsWith("fts_"), mi.Text);
				Assert.NotNull(FindItem(form.Menu, app.ResStr("ts_menu_fileexit")));
				ToolBar tb = Find<ToolBarEx>(form);
				Assert.Equal(8, tb.Buttons.Count);
				Assert.NotNull(Find<MainStatusBar>(form));

				ViewMgrBase mgr = app.Winapp.ViewMgr;
				SkedTab sked = (SkedTab)mgr.GetViewPane(mgr.GetPanesByType(typeof(SkedTab))[0]);
				Assert.True(sked.Dockable.Ctrl.Visible);
				Assert.Equal(app.ResStr("fts_schedule_defname"), sked.DesCtrl._TB_SCHEDNAME.Text);
				Assert.NotNull(sked.GetNavStep().Image);

				GridListTabBase list = mgr.GridListTab;
				Assert.True(list.Dockable.Ctrl.Visible);
				Assert.Equal(app.ResStr("fts_gridlist_schedules"), list.Title);
				Assert.Equal(1, list.DesCtrl._GRID.Rows.Count);
				Assert.Equal(app.ResStr("fts_schedule_defname"), list.DesCtrl._GRID.Rows[0].Cells["ft_schedule_10_name"].Text);

				Application.DoEvents();
				form.ValidateChildren();
				Assert.False(app.DocMgr.UserDoc.Dirty);
			}
			finally { AppStart.Stop(app); }
		}

		// As README's start: Main runs to the message pump; File > Exit closes the untouched show without a prompt, RunApp
		// writes SFS_config.xml (a missing one fell back to the resource layouts) and the next start reads it.
		[Fact]
		public void FileExitWritesTheConfigAndTheNextStartReadsIt()
		{
			string config = Path.Combine(AppRoot.FigureAppDir(), "SFS_config.xml");
			File.Delete(config);
			string failed = null;
			EventHandler idle = null;
			idle = delegate {
				foreach (Form f in Application.OpenForms)
				{
					App_ui ui = f as App_ui;
					if (ui == null || !ui.Visible) continue;
					Application.Idle -= idle;
					try
					{
						AppRoot root = ui.ViewMgr.Root;
						root.Settings.Set("ftset_mru1", "/tmp/Round Trip.bfs");
						ui.ValidateChildren();
						// a changed show would ask to be saved: no prompt may open here
						if (root.DocMgr.UserDoc.Dirty) { failed = "show reads as changed"; ui.Dispose(); return; }
						FindItem(ui.Menu, root.ResStr("ts_menu_fileexit")).PerformClick();
					}
					catch (Exception e) { failed = e.ToString(); ui.Dispose(); }
					return;
				}
			};
			Application.Idle += idle;
			FTAppRoot.Main(new string[0]);
			Application.Idle -= idle;
			Assert.Null(failed);
			Assert.Contains("ftset_mru1", File.ReadAllText(config));

			FTAppRoot app = AppStart.Start();
			try
			{
				Assert.Equal("/tmp/Round Trip.bfs", app.Settings.Get("ftset_mru1"));
				Assert.NotNull(FindItem(app.Winapp.Menu, string.Format(app.ResStr("ts_menu_mru_1"), "Round Trip")));
			}
			finally { AppStart.Stop(app); File.Delete(config); }
		}
	}
}

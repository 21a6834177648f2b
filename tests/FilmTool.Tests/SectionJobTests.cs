using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.Util;
using Galdero.Util.Win32;
using Infragistics.Win.UltraWinListBar;
using Xunit;

namespace FilmTool.Tests
{
	// Jobs 74-79: the docked sections, run from the program's start as Slabs (SlabsBase) and each Dockable's NavHistory join them.
	public class SectionJobTests
	{
		FTAppRoot _app;
		StringWriter _log = new StringWriter();
		ViewMgrBase Mgr { get { return _app.Winapp.ViewMgr; } }

		// Starts the program and runs the job with its log captured: nothing the job does may log an exception.
		void Run(Action<Slabs, Tab, Tab> job)
		{
			_app = AppStart.Start();
			TextWriter saved = Diag.ConsoleOut;
			Diag.ConsoleOut = _log;
			try
			{
				SkedTab sked = AppStart.Pane<SkedTab>(_app);
				job((Slabs)sked.DockMgr, sked, (Tab)Mgr.GridListTab);
				Application.DoEvents();
				Assert.DoesNotContain("Exception", _log.ToString());
			}
			finally { Diag.ConsoleOut = saved; AppStart.Stop(_app); }
		}

		void Fire(Tab from, string cmd, string param = null)
		{
			if (param == null) Mgr.Events.FireEvent(from.ViewPaneInfo, cmd);
			else Mgr.Events.FireEvent(Mgr.UI_Dispatch.ViewPaneInfo, cmd, param, true);
			Application.DoEvents();
		}

		static Dockable Section(Tab t) { return (Dockable)t.Dockable; }
		static Tab Active(Dockable d) { return (Tab)((UltraTabEx)d.DesSection.TABCTRL.ActiveTab)._ITFTab; }

		[Fact]
		public void Job74_ActivatingASectionByCommandMakesItsTabOnDemandInTheEditorSection()
		{
			Run((slabs, sked, list) => {
				Assert.Null(slabs.AllTabs.SafeGetObj(typeof(FTLocationTab).ToString()));
				Fire(sked, "ft_section_activate", "ft_activate_location");
				FTLocationTab loc = (FTLocationTab)slabs.AllTabs.SafeGetObj(typeof(FTLocationTab).ToString());
				Assert.Same(sked.Dockable, loc.Dockable);
				Assert.Same(loc, Active(Section(sked)));
				Assert.Equal(loc.Title, Section(sked).Title);
				// again: the same tab is brought forward, no second one made
				Fire(sked, "ft_section_activate", "ft_activate_schedule");
				Fire(sked, "ft_section_activate", "ft_activate_location");
				Assert.Same(loc, Active(Section(sked)));
				Assert.Equal(2, Section(sked).TabCount);
			});
		}

		[Fact]
		public void Job75_AStepPickedInTheHeaderPopupSwitchesListAndSection()
		{
			Run((slabs, sked, list) => {
				foreach (Tab t in new[] { list, sked })
				{
					Dockable d = Section(t);
					d.DesSection.HEADER._DDBTN.PerformClick();
					Application.DoEvents();
					UltraListBar bar = (UltraListBar)((NavPopupBase)d.NavPopup).PopupControl;
					Assert.Equal(7, bar.Groups[0].Items.Cast<object>().Count());
					// the user's click on the fifth row (22 pixels a row, as the popup sizes itself)
					AppStart.Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 4 * 22 + 11, 0));
				}
				Assert.Equal(_app.ResStr("fts_gridlist_bd_items"), list.Title);
				Assert.IsType<BDIInfoTab>(Active(Section(sked)));
			});
		}

		[Fact]
		public void Job76_BackReturnsToThePreviousSectionInTheHistory()
		{
			Run((slabs, sked, list) => {
				Dockable d = Section(sked);
				Assert.False(d.DesSection.HEADER._ULTRABTN_BACK.Enabled);
				Fire(sked, "ft_section_activate", "ft_activate_showinfo");
				Fire(sked, "ft_section_activate", "ft_activate_contact");
				Assert.True(d.NavHistory.CanStepBack());
				d.DesSection.HEADER._ULTRABTN_BACK.PerformClick();
				Application.DoEvents();
				Assert.IsType<ShowInfoTab>(Active(d));
				// and once more, to the section's first tab
				d.DesSection.HEADER._ULTRABTN_BACK.PerformClick();
				Application.DoEvents();
				Assert.Same(sked, Active(d));
				Assert.False(d.NavHistory.CanStepBack());
				Assert.False(d.DesSection.HEADER._ULTRABTN_BACK.Enabled);
			});
		}

		[Fact]
		public void Job77_UndockIntoItsOwnWindowAndDockBack()
		{
			Run((slabs, sked, list) => {
				Dockable d = Section(sked);
				Size docked = d.Ctrl.Size;
				Fire(sked, "ft_section_undock");
				Assert.Equal(DockState.undocked, d.State);
				ModelessForm mf = (ModelessForm)d.Ctrl.Parent;
				Assert.True(mf.Visible);
				Assert.Equal(docked.Width, mf.ClientSize.Width);
				Assert.InRange(mf.ClientSize.Height, docked.Height - 10, docked.Height);
				Assert.Equal(d.Title, mf.Text);
				Assert.True(slabs.Undocked.Contains(d.ViewPaneInfo.ID));

				// the header's dock button docks it back and closes the window; the context menu undocks it again
				d.TBClick(null, new ToolBarButtonClickEventArgs(d._dock));
				Assert.Equal(DockState.docked, d.State);
				Assert.True(mf.IsDisposed);
				Assert.Same(_app.Winapp, d.Ctrl.FindForm());
				Fire(sked, "ft_section_undock");
				Assert.IsType<ModelessForm>(d.Ctrl.Parent);
				Fire(sked, "ft_section_dock");
				Assert.Same(_app.Winapp, d.Ctrl.FindForm());
			});
		}

		// A dragged window docks where it is dropped inside an area (any of its top, centre or bottom regions), not elsewhere;
		// Control held (read from WinForms off Windows) keeps it floating.
		[Fact]
		public void Job77_ADraggedWindowDocksOverAnAreaUnlessControlIsHeld()
		{
			Run((slabs, sked, list) => {
				Rectangle r = Section(list).Ctrl.RectangleToScreen(Section(list).Ctrl.ClientRectangle);
				Func<Point, int> dropAt = p => { Cursor.Position = p; return slabs.DockableAreaIdx(Cursor.Position); };
				int left = dropAt(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
				Assert.True(left >= 0);
				Assert.Equal(left, dropAt(new Point(r.X + r.Width / 2, r.Y + 30)));
				Assert.Equal(left, dropAt(new Point(r.X + r.Width / 2, r.Bottom - 30)));
				Assert.Equal(-1, dropAt(_app.Winapp.PointToScreen(new Point(5, 5))));
				Assert.False(WinWrap.GetAsyncKeyState(WinVK.VK_CONTROL));
			});
		}

		[Fact]
		public void Job78_MoveASectionUpOrDownInItsArea()
		{
			Run((slabs, sked, list) => {
				// the list, undocked and docked again, goes to the head of the editor area
				Fire(list, "ft_section_undock");
				Fire(list, "ft_section_dock");
				Assert.Same(sked.Dockable, ((Slab)slabs.FindPreferredArea(DockHint.Right)).GetDockableByIdx(1));
				list.CMEnable();
				Assert.True(list.ViewPaneInfo.Attrs.SafeGetBool(PropTests.ui_requires_canmovedown.ToString()));
				Assert.False(list.ViewPaneInfo.Attrs.SafeGetBool(PropTests.ui_requires_canmoveup.ToString()));

				Fire(list, "ft_section_movedown");
				IDockArea right = slabs.FindPreferredArea(DockHint.Right);
				Assert.Same(sked.Dockable, right.GetDockableByIdx(0));
				Assert.Same(list.Dockable, right.GetDockableByIdx(1));
				// and back with the header's up arrow
				Section(list).TBClick(null, new ToolBarButtonClickEventArgs(Section(list)._up));
				Assert.Same(list.Dockable, right.GetDockableByIdx(0));
			});
		}

		[Fact]
		public void Job79_CloseHidesASectionUntilItIsActivatedAgain()
		{
			Run((slabs, sked, list) => {
				IDockArea right = slabs.FindPreferredArea(DockHint.Right);
				Fire(sked, "ft_section_activate", "ft_activate_location");
				Fire(sked, "ft_section_activate", "ft_activate_schedule");
				Fire(sked, "ft_section_close");
				Assert.Equal(0, right.DockedCount);
				Assert.Null(sked.Dockable.Ctrl.FindForm());
				// it comes back showing the tab asked for, not the one it was closed on
				Fire(sked, "ft_section_activate", "ft_activate_location");
				Assert.Same(sked.Dockable, right.GetDockableByIdx(0));
				Assert.Same(_app.Winapp, sked.Dockable.Ctrl.FindForm());
				Assert.IsType<FTLocationTab>(Active(Section(sked)));
			});
		}
	}
}

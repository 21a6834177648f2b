/*
 * Drives the list pane and the Edit commands through a running application: each test gets its own
 * app from AppStart.Start, clicks menus by resource name, and checks the grid's behaviour, its
 * visible rows and the item store. The helper properties read the view manager's current list,
 * grid and store on each access, so they follow the pane switches the clicks make. Tests that act
 * on a selection call FocusList first, so the list is the active pane when the Edit command runs.
 * Shown and Guids give the two views the asserts compare: the rows on screen and every record of a
 * table.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.Util;
using Galdero.Util.Layout;
using Infragistics.Win.UltraWinGrid;
using ListBar = Infragistics.Win.UltraWinListBar.UltraListBar;
using Xunit;

namespace FilmTool.Tests
{
	// The list section and the Edit commands, driven through the program's own menus, list bar and
	// grid list as FTAppRoot joins them (jobs 19-34, 55).
	public class ListJobTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts from a freshly started
		/// app, which Dispose stops.
		/// </summary>
		readonly FTAppRoot _app = AppStart.Start();
		/// <summary>
		/// These are getters rather than fields, so after a view switch they return the grid and
		/// list now shown, not the ones at construction.
		/// </summary>
		ViewMgrBase Mgr { get { return _app.Winapp.ViewMgr; } }
		GridListTabBase List { get { return Mgr.GridListTab; } }
		UltraGridEx Grid { get { return List.DesCtrl._GRID; } }
		IDataStore Items { get { return Mgr.UserItems; } }

		public void Dispose() { AppStart.Stop(_app); }

		// The user clicks into the list: it takes the focus and becomes the active pane.
		void FocusList()
		{
			_app.Winapp.Activate();
			List.Focus();
			// Lets the queued focus messages run before the active pane is checked.
			Application.DoEvents();
			Assert.Same(List, Mgr.GetActiveViewPane());
		}

		/// <summary>
		/// Every record key of the table in the store, whether or not the grid shows it.
		/// </summary>
		string[] Guids(string table) { return Items.FindItems_ByTable(table).Cast<string>().ToArray(); }

		Item[] Shown()
		{
			// Rows hidden by a filter have no visible index, so this yields only what the user
			// sees, in grid order.
			return Enumerable.Range(0, Grid.Rows.VisibleRowCount).Select(i => Grid.ItemFromRow(Grid.Rows.GetRowAtVisibleIndex(i))).ToArray();
		}

		// The text the behaviour's draw filter paints in a cell.
		string CellText(UltraGridCell cell)
		{
			// CellDisp is non-public, so it is reached by reflection on the grid's current
			// behaviour; a behaviour not derived from GridListBehaviorBase would make Invoke
			// throw.
			MethodInfo m = typeof(GridListBehaviorBase).GetMethod("CellDisp", BindingFlags.NonPublic | BindingFlags.Instance);
			return (string)m.Invoke(Grid.Behavior, new object[] { cell });
		}

		[Fact]
		public void ViewMenuSwitchesEachListAndItsRowsReadAsText()
		{
			// Each entry is the menu to click, the behaviour name it must select, and a cell text
			// that must appear; null skips the text checks.
			string[][] views = {
				new[] { "fts_menu_viewschedules", "fts_gridlist_schedules", "New Schedule" },
				new[] { "fts_menu_viewsheets", "fts_gridlist_bd_sheets", "(New Set)" },
				new[] { "fts_menu_viewbdis", "fts_gridlist_bd_items", null },
				new[] { "fts_menu_bd_categories", "fts_gridlist_bd_categories", "Cast" },
				new[] { "fts_menu_viewshowinfo", "ts_gridlist_metakeys", "Title" },
				new[] { "ts_menu_viewcontacts", "ts_gridlist_contacts", null },
				new[] { "fts_menu_viewlocations", "ts_gridlist_locations", null },
				new[] { "ts_menu_viewreports", "ts_gridlist_reports", "Contact List" },
			};
			foreach (string[] v in views) {
				AppStart.Click(_app, v[0]);
				IGridListBehavior b = Grid.Behavior;
				Assert.Equal(v[1], b.Name);
				// Every visible row must belong to the list's own table and be displayable.
				Assert.All(Shown(), i => Assert.True(i.ItemType == b.BindingTableResStr && i.DisplayableHint));
				if (v[2] == null) continue;
				Assert.True(Grid.Rows.VisibleRowCount > 0);
				string[] texts = Enumerable.Range(0, Grid.Rows.VisibleRowCount)
					.SelectMany(i => Grid.Rows.GetRowAtVisibleIndex(i).Cells.Cast<UltraGridCell>().Where(c => !c.Column.Hidden))
					.Select(CellText).ToArray();
				Assert.Contains(v[2], texts);
				// No visible cell may show a raw resource key, judged by its prefix.
				Assert.DoesNotContain(texts, t => t.StartsWith("ft_") || t.StartsWith("fts_") || t.StartsWith("ts_") || t.StartsWith("t_"));
			}
		}

		// Job 27: the side list bar, clicked from top to bottom, walks through its six lists.
		[Fact]
		public void ListBarItemsSwitchTheList()
		{
			ListBar bar = AppStart.Find<ListBar>(_app.Winapp);
			bar.Refresh();
			// The bar must not overlap the grid, or the clicks could land on the grid.
			Assert.False(bar.RectangleToScreen(bar.ClientRectangle).IntersectsWith(Grid.RectangleToScreen(Grid.ClientRectangle)));
			var seen = new System.Collections.Generic.List<string>();
			// Steps down the bar 4 pixels at a time and records a list name only when it changes,
			// so repeated hits on one item count once.
			for (int y = 1; y < bar.ClientSize.Height; y += 4) {
				AppStart.Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, bar.Width / 2, y, 0));
				string name = Grid.Behavior.Name;
				if (seen.Count == 0 || seen[seen.Count - 1] != name) seen.Add(name);
			}
			// SkipWhile drops whatever list was shown before the first item was reached.
			Assert.Equal(new[] { "ts_gridlist_metakeys", "fts_gridlist_schedules", "fts_gridlist_bd_sheets",
				"fts_gridlist_bd_items", "ts_gridlist_contacts", "ts_gridlist_reports" }, seen.SkipWhile(n => n != "ts_gridlist_metakeys"));
		}

		// Job 28: typing in the header's find box filters the rows; Quick Find puts the caret there.
		[Fact]
		public void QuickFindFiltersRowsByTypedText()
		{
			AppStart.Click(_app, "fts_menu_bd_categories");
			int all = Grid.Rows.VisibleRowCount;
			// "special" matches two category keys, so exactly two rows remain.
			List.Dockable.FindTextBox.Text = "special";
			Application.DoEvents();
			Assert.Equal(new[] { "ft_cat_fx", "ft_cat_specialequip" },
				Shown().Select(i => i.GetStringAttr("ft_bdcat_10", "ft_bdcat_10_category")).OrderBy(k => k));
			AppStart.Click(_app, "ts_menu_quickfind");
			// Quick Find selects the whole typed text: "special" has 7 characters.
			Assert.Equal(7, List.Dockable.FindTextBox.SelectionLength);
			List.Dockable.FindTextBox.Text = "";
			Assert.Equal(all, Grid.Rows.VisibleRowCount);
		}

		// Job 29: Edit > Modify opens the selected row in its editor section.
		[Fact]
		public void ModifyOpensTheSelectedRowInItsEditor()
		{
			AppStart.Click(_app, "fts_menu_viewsheets");
			FocusList();
			Item sheet = Items.GetItem(Guids("ft_bdsheet_10")[0]);
			Grid.SelectItem(sheet);
			// Both the selection and the active row are set before Modify runs.
			Grid.ActiveRow = Grid.RowFromItem(sheet);
			AppStart.Click(_app, "ts_menu_editmodify");
			// Single fails unless exactly one breakdown sheet editor pane is open.
			EditTab editor = Mgr.GetPanesByType(typeof(BreakdownSheetTab)).Select(id => Mgr.GetViewPane(id)).OfType<EditTab>().Single();
			Assert.Same(sheet, editor.CurEditItem);
		}

		// Job 31: each New item adds a record of its kind, shows its list with the row selected.
		[Fact]
		public void NewItemAddsARecordToEachList()
		{
			string[][] news = {
				new[] { "fts_menu_new_schedule", "ft_schedule_10" },
				new[] { "fts_menu_new_bdsheet", "ft_bdsheet_10" },
				new[] { "fts_menu_new_bdi_cast", "ft_bdi_10" },
				new[] { "fts_menu_new_showinfo", "t_metakeys_10" },
				new[] { "ts_menu_contact_addnew", "t_contact_10" },
				new[] { "fts_menu_new_location", "t_location_10" },
			};
			foreach (string[] n in news) {
				string[] before = Guids(n[1]);
				AppStart.Click(_app, n[0]);
				// The set difference before and after the click must hold exactly one new record.
				Item added = Guids(n[1]).Except(before).Select(Items.GetItem).Single();
				Assert.Equal(n[1], Grid.Behavior.BindingTableResStr);
				Assert.Equal(new[] { added.GUID }, Grid.GetSelectedItemGuids());
			}
			Item cast = Items.GetItem(Guids("ft_bdi_10").Single());
			// The cast item's parent category link points at the cast category.
			Assert.Equal("ft_cat_cast", cast.GetLink("ft_bdi_10", "guid_bdi_10_parentcat").GetStringAttr("ft_bdcat_10", "ft_bdcat_10_category"));

			// Edit > New follows the list shown
			AppStart.Click(_app, "fts_menu_viewsheets");
			string text;
			Assert.True(List.CanAddNew(out text));
			Assert.Equal("New Breakdown Sheet", text);
		}

		// Jobs 32, 33: copy and paste duplicates a schedule; cut hides it and paste brings it back.
		[Fact]
		public void CopyPasteDuplicatesAndCutPasteRestores()
		{
			AppStart.Click(_app, "fts_menu_viewschedules");
			FocusList();
			Item sked = Items.GetItem(Guids("ft_schedule_10").Single());
			Grid.SelectItem(sked);
			AppStart.Click(_app, "ts_menu_editcopy");
			AppStart.Click(_app, "ts_menu_editpaste");
			// The pasted copy is the only schedule besides the original, and its name gets " (2)".
			Item copy = Guids("ft_schedule_10").Where(g => g != sked.GUID).Select(Items.GetItem).Single();
			Assert.Equal("New Schedule (2)", copy.GetStringAttr("ft_schedule_10", "ft_schedule_10_name"));

			Grid.SelectItem(copy);
			AppStart.Click(_app, "ts_menu_editcut");
			// Cut only flags the item as removed and hides its row; the same object comes back on
			// paste.
			Assert.True(copy.Removed);
			Assert.DoesNotContain(copy, Shown());
			AppStart.Click(_app, "ts_menu_editpaste");
			Assert.False(copy.Removed);
			Assert.Contains(copy, Shown());
		}

		// Job 34: delete with nothing selected does nothing; delete removes the selected rows;
		// select all and clear clipboard.
		[Fact]
		public void DeleteSelectAllAndClearClipboard()
		{
			AppStart.Click(_app, "fts_menu_viewshowinfo");
			FocusList();
			// With the selection cleared, Delete must leave the row count unchanged.
			Grid.Selected.Rows.Clear();
			int rows = Grid.Rows.VisibleRowCount;
			AppStart.Click(_app, "ts_menu_editdelete");
			Assert.Equal(rows, Grid.Rows.VisibleRowCount);

			Item entry = Shown().Last();
			Grid.SelectItem(entry);
			AppStart.Click(_app, "ts_menu_editdelete");
			Assert.DoesNotContain(entry, Shown());
			// Unlike cut, delete takes the record out of the store.
			Assert.Null(Items.GetItem(entry.GUID));

			AppStart.Click(_app, "ts_menu_editselectall");
			// Select all now selects one row fewer, since one entry was deleted.
			Assert.Equal(rows - 1, Grid.GetSelectedItemGuids().Length);
			AppStart.Click(_app, "ts_menu_editcopy");
			string text;
			Assert.True(List.CanPaste(out text));
			AppStart.Click(_app, "ts_menu_editclearclipboard");
			Assert.False(List.CanPaste(out text));
		}

		// Job 55: default categories refuse cut, copy and delete; a custom one in use refuses cut and
		// delete but copies, and its unused copy allows all three and deletes without asking; reports
		// refuse all edits.
		[Fact]
		public void CategoriesAndReportsRefuseWhatTheCodeRefuses()
		{
			AppStart.Click(_app, "fts_menu_new_bdi_bdcat");
			Item cat = BDCat.GetCustomCategories(Items).Cast<Item>().Single();
			AppStart.Click(_app, "fts_menu_new_bdi_custom");
			// Adds an item through the first entry of the custom submenu, after the category was
			// created.
			AppStart.FindMenu(_app.Winapp.Menu, "fts_menu_new_bdi_custom").MenuItems[0].PerformClick();

			AppStart.Click(_app, "fts_menu_bd_categories");
			FocusList();
			string text;
			Item cast = BDCat.BdcatItemFromKey(Items, "ft_cat_cast");
			Grid.SelectItem(cast);
			// The default cast category refuses cut, copy and delete, and the Delete click leaves
			// it in place.
			Assert.False(List.CanCut(out text) || List.CanCopy(out text) || List.CanDelete(out text));
			AppStart.Click(_app, "ts_menu_editdelete");
			Assert.False(cast.Removed);

			Grid.SelectItem(cat);
			Assert.False(List.CanCut(out text) || List.CanDelete(out text));
			AppStart.Click(_app, "ts_menu_editcopy");
			AppStart.Click(_app, "ts_menu_editpaste");
			// Single with c != cat proves the paste made exactly one further custom category.
			Item copy = BDCat.GetCustomCategories(Items).Cast<Item>().Single(c => c != cat);
			Assert.Equal("New Category (2)", copy.GetStringAttr("ft_bdcat_10", "ft_bdcat_10_category"));
			Grid.SelectItem(copy);
			Assert.True(List.CanCut(out text) && List.CanCopy(out text) && List.CanDelete(out text));
			AppStart.Click(_app, "ts_menu_editdelete");
			Assert.Null(Items.GetItem(copy.GUID));

			AppStart.Click(_app, "ts_menu_editadd");
			// After the copy is deleted, Edit > Add leaves the custom category count at 1.
			Assert.Equal(1, BDCat.CustomBDCatCount(Items));

			AppStart.Click(_app, "ts_menu_viewreports");
			Grid.SelectItem(Shown()[0]);
			// On the reports list every one of the five edit checks answers false.
			Assert.False(List.CanAddNew(out text) || List.CanCut(out text) || List.CanCopy(out text) || List.CanPaste(out text) || List.CanDelete(out text));
		}
	}
}

/*
 * Each test starts its own copy of the program through the field initializer, drives it by
 * clicking menu entries named by resource keys, and fetches the open editor or list with
 * AppStart.Pane. Every change made through a control is then checked in the document's item store,
 * and usually also in the grid or box that shows it. NewItem and NewSheetAfterCastAndProp depend
 * on a menu command leaving its new item open in an editor pane. Cat reads category items straight
 * from the store, so tests can compare category GUIDs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.Util;
using Galdero.Util.Layout;
using Xunit;

namespace FilmTool.Tests
{
	// Jobs 46-54, 56, 57: breakdown sheets, items, categories and show info, driven from the program's start
	// through its menus, editors and lists.
	public class SheetItemJobTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets a freshly started program
		/// and its own new document.
		/// </summary>
		readonly FTAppRoot app = AppStart.Start();

		/// <summary>
		/// xUnit calls this after each test, even a failing one, so the program started by the
		/// field initializer is always stopped.
		/// </summary>
		public void Dispose() { AppStart.Stop(app); }

		#region helpers
		/// <summary>
		/// Returns the item the item editor holds after the click, so the menu entry must open its
		/// new item in BDIInfoTab.
		/// </summary>
		Item NewItem(string resText)
		{
			AppStart.Click(app, resText);
			return AppStart.Pane<BDIInfoTab>(app).CurEditItem;
		}

		/// <summary>
		/// Looks up a category item in the document's items by its key, such as "ft_cat_cast".
		/// </summary>
		Item Cat(string key)
		{
			return BDCat.BdcatItemFromKey(app.DocMgr.UserDoc.Items, key);
		}

		// A cast item and a props item, then a new sheet open in the sheet editor.
		BreakdownSheetTab NewSheetAfterCastAndProp(out Item cast, out Item prop)
		{
			// The items are made before the sheet, so the last command leaves the sheet editor
			// open and Pane returns it with the new sheet.
			cast = NewItem("fts_menu_new_bdi_cast");
			prop = NewItem("fts_menu_new_bdi_prop");
			AppStart.Click(app, "fts_menu_new_bdsheet");
			return AppStart.Pane<BreakdownSheetTab>(app);
		}

		/// <summary>
		/// Reads the name field that the item editor's name box writes; after typing "Joe" into
		/// TB_DISPNAME, this returns "Joe".
		/// </summary>
		static string Name(Item bdi)
		{
			return bdi.GetStringAttr("ft_bdi_10", "ft_bdi_10_name");
		}
		#endregion

		[Fact]
		public void NewSheetGoesIntoTheListAndTheEditor()
		{
			IDataStore items = app.DocMgr.UserDoc.Items;
			AppStart.Click(app, "fts_menu_new_bdsheet");
			Item sheet = AppStart.Pane<BreakdownSheetTab>(app).CurEditItem;
			Assert.Equal("ft_bdsheet_10", sheet.ItemType);
			// The new document holds sheet 1, so this one is numbered 2 in id and scenes.
			Assert.Equal(2, items.TableCount("ft_bdsheet_10"));
			Assert.Equal("2", sheet.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_sheet_id"));
			Assert.Equal("2", AppStart.Pane<BreakdownSheetTab>(app).DesSheet._SET._SCENES_TEXTBOX.Text);
			// Two visible rows: the document's starting sheet plus the one just made, matching the
			// table count above.
			Assert.Equal(2, AppStart.Pane<GridListTab>(app).DesCtrl._GRID.Rows.VisibleRowCount);
		}

		// The new document's sheet, opened from the sheets list as a double-click does: opening it and
		// validating its boxes (as Mono does when focus moves) leaves the show unchanged; typing changes it.
		[Fact]
		public void HeaderFieldsGoIntoTheSheetAndTheList()
		{
			AppStart.Click(app, "fts_menu_viewsheets");
			UltraGridEx grid = AppStart.Pane<GridListTab>(app).DesCtrl._GRID;
			// Making row 0 active and calling DoEdit follows the same path as a double-click on
			// the document's only sheet.
			grid.ActiveRow = grid.Rows[0];
			grid.Behavior.DoEdit(grid.ActiveItem);
			BreakdownSheetTab tab = AppStart.Pane<BreakdownSheetTab>(app);
			Item sheet = tab.CurEditItem;
			Assert.Same(grid.ActiveItem, sheet);
			// Validating every box before anything is typed must not mark the document dirty, so
			// an unchanged box must write nothing.
			app.Winapp.ValidateChildren();
			Assert.False(app.DocMgr.UserDoc.Dirty);
			Galdero.FilmTool.Designer.designer_sheet_set set = tab.DesSheet._SET;
			// The first typed value is enough to make the document dirty.
			AppStart.Enter(set._SHOOTID_TEXTBOX, "12A");
			Assert.True(app.DocMgr.UserDoc.Dirty);
			AppStart.Enter(set._SCENES_TEXTBOX, "12, 13");
			AppStart.Enter(set._SET_TEXTBOX, "Kitchen");
			AppStart.Enter(set._SYNOPSIS_TEXTBOX, "Joe eats");
			AppStart.Enter(set._PAGES_TEXTBOX, "2");
			AppStart.Enter(set._TEXTBOX_EIGHTHS, "3");
			AppStart.Enter(set._TEXTBOX_SCRIPTPAGE, "41");
			AppStart.Enter(set._TEXTBOX_SCRIPTDAY, "Day 2");
			// The keys and values are paired by index, and each key completes the attribute name
			// after "ft_bdsheet_10_".
			string[] keys = { "sheet_id", "scenes", "set", "synopsis", "pages", "pages_eighths", "script_page", "script_day" };
			string[] vals = { "12A", "12, 13", "Kitchen", "Joe eats", "2", "3", "41", "Day 2" };
			for (int n = 0; n < keys.Length; n++)
				Assert.Equal(vals[n], sheet.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_" + keys[n]));
			// Two pages plus three eighths: 2 + 3/8 = 2.375.
			Assert.Equal(2.375m, SheetUtil.PageCountAsDecimal(sheet));
			// The expected slug is built from the scenes ("12, 13") and the set ("Kitchen")
			// entered above.
			Assert.Equal("12, 13 INT. Kitchen - DAY", SheetUtil.SlugText(sheet, app, app.Winapp.ViewMgr.SchemaDisp));

			// The harmless mistakes: eighths take only the keys 0-7, a non-number in pages fails
			// the field check, and an empty sheet id is listed under the fallback name.
			KeyEventArgs nine = new KeyEventArgs(Keys.D9);
			AppStart.Raise(set._TEXTBOX_EIGHTHS, "OnKeyDown", nine);
			// With both Handled and SuppressKeyPress set, the keystroke for 9 never reaches the
			// box's text.
			Assert.True(nine.Handled);
			Assert.True(nine.SuppressKeyPress);
			KeyEventArgs back = new KeyEventArgs(Keys.Back);
			AppStart.Raise(set._TEXTBOX_EIGHTHS, "OnKeyDown", back);
			// Backspace is let through, so a digit already in the box can still be deleted.
			Assert.False(back.SuppressKeyPress);
			// The text is set directly rather than with Enter, and only the field check is run on
			// it; that check rejects "x2".
			set._PAGES_TEXTBOX.Text = "x2";
			Assert.False(TextBoxEx.TextBoxValidating(set._PAGES_TEXTBOX));
			// Once the sheet id is emptied, Display falls back to the resource name.
			AppStart.Enter(set._SHOOTID_TEXTBOX, "");
			Assert.Equal(app.ResStr("fts_sheet_displayfallback"), sheet.Display(app, app.Winapp.ViewMgr.SchemaDisp));
		}

		[Fact]
		public void ItemsJoinTheSheetByDragAndPaste()
		{
			Item cast, prop;
			BreakdownSheetTab tab = NewSheetAfterCastAndProp(out cast, out prop);
			// The drop carries the item-list drag key, and afterwards the sheet lists exactly the
			// cast item's GUID.
			AppStart.Drop(tab.DesSheet._SHEET_ITEMS._GRID, "fts_ddkey_gridlist_bdi", cast);
			Assert.Equal(new object[] { cast.GUID }, SheetUtil.ItemsInSheet(tab.CurEditItem).ToArray());

			// Copy in the item list puts the guids on the clipboard; the sheet pastes them.
			ClipboardHelper.SetDataObject(ItemClip.Item2DataObj(prop));
			string menutext;
			// The paste command must be offered for this clipboard content before Paste is called.
			Assert.True(tab.CanPaste(out menutext));
			tab.Paste(null);
			ArrayList onsheet = SheetUtil.ItemsInSheet(tab.CurEditItem);
			// Paste adds to the item already on the sheet, leaving two; their order is not
			// checked, hence Contains.
			Assert.Equal(2, onsheet.Count);
			Assert.True(onsheet.Contains(prop.GUID));
			Assert.Equal(2, tab.DesSheet._SHEET_ITEMS._GRID.Rows.VisibleRowCount);
		}

		[Fact]
		public void ContextMenuTicksItemsOfTheChosenCategory()
		{
			Item cast, prop;
			BreakdownSheetTab tab = NewSheetAfterCastAndProp(out cast, out prop);
			// The category is chosen in the categories list, then the sheet's menu pops up.
			AppStart.Click(app, "fts_menu_bd_categories");
			// Broadcasting the Cast category stands in for selecting it in the categories list.
			AppStart.Pane<GridListTab>(app).BroadcastSel(Cat("ft_cat_cast"));
			tab.CMPopup(tab.Ctrl.ContextMenu, EventArgs.Empty);
			// The first menu entry creates a new item, and the second is a submenu of the chosen
			// category's items.
			MenuItem newitem = tab.Ctrl.ContextMenu.MenuItems[0], onsheet = tab.Ctrl.ContextMenu.MenuItems[1];
			// Only the cast item belongs to Cast; the props item does not appear.
			Assert.Single(onsheet.MenuItems);
			Assert.Equal(Name(cast), onsheet.MenuItems[0].Text);
			Assert.False(onsheet.MenuItems[0].Checked);

			// Clicking an unticked entry puts its item on the sheet.
			onsheet.MenuItems[0].PerformClick();
			Assert.Equal(new object[] { cast.GUID }, SheetUtil.ItemsInSheet(tab.CurEditItem).ToArray());
			Assert.Equal(1, tab.DesSheet._SHEET_ITEMS._GRID.Rows.VisibleRowCount);
			// The menu is popped up again so its ticks reflect the sheet; clicking the ticked
			// entry then takes the item off.
			tab.CMPopup(tab.Ctrl.ContextMenu, EventArgs.Empty);
			Assert.True(onsheet.MenuItems[0].Checked);
			onsheet.MenuItems[0].PerformClick();
			Assert.Empty(SheetUtil.ItemsInSheet(tab.CurEditItem));
			Assert.Equal(0, tab.DesSheet._SHEET_ITEMS._GRID.Rows.VisibleRowCount);

			// A new item there lands in the chosen category.
			Assert.True(newitem.Enabled);
			newitem.PerformClick();
			Application.DoEvents();
			// Two items are in Cast: the one from the helper and the one just made from the menu.
			Assert.Equal(2, app.DocMgr.UserDoc.Items.AttrKeyValCount("ft_bdi_10", "guid_bdi_10_parentcat", Cat("ft_cat_cast").GUID));
		}

		[Fact]
		public void SelectedItemsAreRemovedFromTheSheet()
		{
			Item cast, prop;
			BreakdownSheetTab tab = NewSheetAfterCastAndProp(out cast, out prop);
			tab.AddToList(new string[] { cast.GUID, prop.GUID }, false);
			UltraGridEx grid = tab.DesSheet._SHEET_ITEMS._GRID;
			grid.SelectGuids(new string[] { cast.GUID });
			// Delete returns the removed GUIDs as a data object, which DataObj2Arr turns back into
			// an array.
			IDataObject removed = tab.Delete();
			Assert.Equal(new string[] { cast.GUID }, ItemClip.DataObj2Arr(removed));
			Assert.Equal(new object[] { prop.GUID }, SheetUtil.ItemsInSheet(tab.CurEditItem).ToArray());
			Assert.Equal(1, grid.Rows.VisibleRowCount);
			// The item itself stays in the document.
			Assert.NotNull(app.DocMgr.UserDoc.Items.GetItem(cast.GUID));
		}

		[Fact]
		public void LocationDroppedOnTheSheetIsLinkedAndFollowed()
		{
			AppStart.Click(app, "fts_menu_new_location");
			Item loc = AppStart.Pane<FTLocationTab>(app).CurEditItem;
			AppStart.Click(app, "fts_menu_new_bdsheet");
			BreakdownSheetTab tab = AppStart.Pane<BreakdownSheetTab>(app);
			TextBox box = tab.DesSheet._SET._TEXTBOX_LOCATION;
			// A location is dropped with the grid's default drag key, not the item-list key used
			// for items on the sheet.
			AppStart.Drop(box, "ts_ddkey_grid_default", loc);
			Assert.Equal(loc.GUID, tab.CurEditItem.GetStringAttr("ft_bdsheet_10", "guid_bdsheet_10_location"));
			Assert.Equal(loc.Display(app, app.Winapp.ViewMgr.SchemaDisp), box.Text);

			// A second location replaces the one in the location editor, so the click below shows
			// the box leading back to the linked one.
			AppStart.Click(app, "fts_menu_new_location");
			Assert.NotEqual(loc.GUID, AppStart.Pane<FTLocationTab>(app).CurEditItem.GUID);
			AppStart.Raise(box, "OnClick", EventArgs.Empty);
			Assert.Equal(loc.GUID, AppStart.Pane<FTLocationTab>(app).CurEditItem.GUID);

			// The list is switched to sheets first, so clicking the label visibly changes it to
			// the locations list.
			AppStart.Click(app, "fts_menu_viewsheets");
			AppStart.Raise(tab.DesSheet._SET._LABEL_LOCATION, "OnClick", EventArgs.Empty);
			Assert.Equal("ts_gridlist_locations", AppStart.Pane<GridListTab>(app).DesCtrl._GRID.Behavior.Name);
		}

		[Fact]
		public void NewItemInAStandardCategoryIsNumbered()
		{
			Item first = NewItem("fts_menu_new_bdi_vehicle");
			Item second = NewItem("fts_menu_new_bdi_vehicle");
			Assert.NotEqual(first.GUID, second.GUID);
			Assert.Equal(Cat("ft_cat_vehicles").GUID, second.GetStringAttr("ft_bdi_10", "guid_bdi_10_parentcat"));
			// The second vehicle gets number 2 in its default name, and the item numbers count up
			// from 1.
			Assert.Equal(UtilMisc.ComposeNumberedStr(app.ResStr("fts_bdi_defname_newvehicle"), 2), Name(second));
			Assert.Equal("1", first.GetStringAttr("ft_bdi_10", "ft_bdi_10_usertag"));
			Assert.Equal("2", second.GetStringAttr("ft_bdi_10", "ft_bdi_10_usertag"));

			// A new item from the item section's own command goes in as uncategorized.
			app.Winapp.ViewMgr.Events.FireEvent(app.Winapp.ViewMgr.ViewPaneInfo, "ft_bd_newbdi");
			// Only this command's item is uncategorized; the vehicles above sit in their own
			// category.
			Assert.Equal(1, app.DocMgr.UserDoc.Items.AttrKeyValCount("ft_bdi_10", "guid_bdi_10_parentcat", Cat("ft_cat_uncategorized").GUID));
		}

		[Fact]
		public void NewItemInACustomCategory()
		{
			IDataStore items = app.DocMgr.UserDoc.Items;
			NewItem("fts_menu_new_bdi_cast");
			// The first custom category gets the numbered default name "New Category (1)".
			AppStart.Click(app, "fts_menu_new_bdi_bdcat");
			Item cat = (Item)Assert.Single(BDCat.GetCustomCategories(items));
			Assert.Equal("New Category (1)", cat.GetStringAttr("ft_bdcat_10", "ft_bdcat_10_category"));
			// The custom-category submenu holds one entry for the one custom category made.
			MenuItem custom = AppStart.FindMenu(app.Winapp.Menu, "fts_menu_new_bdi_custom");
			Assert.Single(custom.MenuItems);
			Assert.Equal("New Category (1)", custom.MenuItems[0].Text);

			// Clicking the entry creates an item in that category and switches the list to
			// breakdown items.
			custom.MenuItems[0].PerformClick();
			Application.DoEvents();
			Item bdi = AppStart.Pane<BDIInfoTab>(app).CurEditItem;
			Assert.Equal(cat.GUID, bdi.GetStringAttr("ft_bdi_10", "guid_bdi_10_parentcat"));
			Assert.Equal("fts_gridlist_bd_items", AppStart.Pane<GridListTab>(app).DesCtrl._GRID.Behavior.Name);
			Assert.Equal(UtilMisc.ComposeNumberedStr(app.ResStr("fts_bdi_defname_newcustom"), 1), Name(bdi));
			// The item editor offers the category made after it was opened, and shows it.
			ComboBox combo = ((Galdero.FilmTool.Designer.designer_bdi)AppStart.Pane<BDIInfoTab>(app).Ctrl)._COMBO_CATEGORY;
			Assert.Equal(custom.MenuItems[0].Text, combo.Text);
		}

		[Fact]
		public void ItemEditorWritesEachFieldIntoItsOwnItem()
		{
			AppStart.Click(app, "ts_menu_contact_addnew");
			Item contact = AppStart.Pane<FTContactTab>(app).CurEditItem;
			Item cast = NewItem("fts_menu_new_bdi_cast");
			BDIInfoTab tab = AppStart.Pane<BDIInfoTab>(app);
			Galdero.FilmTool.Designer.designer_bdi des = (Galdero.FilmTool.Designer.designer_bdi)tab.Ctrl;
			// As designed, the notes box reaches down to the rate row's captions at any editor height.
			foreach (int h in new int[] { 900, 600 }) {
				// The window is 1000 pixels wide at heights of 900 and then 600, and the gap to
				// the rate caption must stay 8 pixels at both.
				app.Winapp.ClientSize = new System.Drawing.Size(1000, h);
				Application.DoEvents();
				Assert.Equal(des._LABEL_RATE.Top - 8, des.TB_NOTES.Bottom);
			}
			AppStart.Enter(des.TB_DISPNAME, "Joe");
			// The item-id box is reached through Controls by its name.
			AppStart.Enter(des.Controls["TB_BDI_ID"], "7");
			AppStart.Enter(des.TB_NOTES, "Lead");
			AppStart.Enter(des._TB_RATE, "150");
			AppStart.Enter(des._TB_CUR, "USD");
			des._CB_ALLOW_HELD.Checked = false;
			// After the box is unchecked, a validating event is raised, as happens when focus
			// leaves it.
			AppStart.Raise(des._CB_ALLOW_HELD, "OnValidating", new System.ComponentModel.CancelEventArgs());
			AppStart.Drop(des.TB_CONTACT, "ts_ddkey_grid_default", contact);
			// The props category is picked by matching each entry's text to the category's
			// resource text.
			foreach (object o in des._COMBO_CATEGORY.Items)
				if (((KeyedString)o).ToString() == app.ResStr("ft_cat_props")) des._COMBO_CATEGORY.SelectedItem = o;

			Assert.Equal("Joe", Name(cast));
			Assert.Equal("7", cast.GetStringAttr("ft_bdi_10", "ft_bdi_10_usertag"));
			Assert.Equal("Lead", cast.GetStringAttr("ft_bdi_10", "ft_bdi_10_usernotes"));
			Assert.Equal(contact.GUID, cast.GetStringAttr("ft_bdi_10", "guid_bdi_10_primarycontact"));
			Assert.Equal(Cat("ft_cat_props").GUID, cast.GetStringAttr("ft_bdi_10", "guid_bdi_10_parentcat"));
			ItemProps p = cast.Props;
			Assert.Equal("150", p.FindProp("t_budgetopts_rate_string").GetValue(null));
			Assert.Equal("USD", p.FindProp("t_budgetopts_currency_string").GetValue(null));
			// The per-unit box and the pickup option are not touched above, so these check their
			// starting values.
			Assert.Equal(app.ResStr("fts_budget_day"), des._DD_PER.Text);
			Assert.Equal(false, p.FindProp("ft_skedopts_allowhelddays_bool").GetValue(null));
			Assert.Equal(true, p.FindProp("ft_skedopts_droppickup_bool").GetValue(null));

			// The next item gets the boxes; what is typed there leaves the first item alone.
			Item prop = NewItem("fts_menu_new_bdi_prop");
			AppStart.Enter(des.TB_DISPNAME, "Gun");
			Assert.Equal("Gun", Name(prop));
			Assert.Equal("Joe", Name(cast));
			Assert.Equal("Lead", cast.GetStringAttr("ft_bdi_10", "ft_bdi_10_usernotes"));
		}

		// Job 54: the item editor links the sheets that list the item, one link per sheet's scenes, and a link opens its sheet.
		[Fact]
		public void ItemEditorLinksTheSheetsUsingItAndOpensOne()
		{
			Item cast = NewItem("fts_menu_new_bdi_cast");
			BreakdownSheetTab sheettab = null;
			Item[] sheets = new Item[2];
			string[] scenes = { "12, 13", "3" };
			// Each of the two sheets gets its own scenes and lists the cast item.
			for (int i = 0; i < 2; i++) {
				AppStart.Click(app, "fts_menu_new_bdsheet");
				sheettab = AppStart.Pane<BreakdownSheetTab>(app);
				sheets[i] = sheettab.CurEditItem;
				AppStart.Enter(sheettab.DesSheet._SET._SCENES_TEXTBOX, scenes[i]);
				sheettab.AddToList(new string[] { cast.GUID }, false);
			}

			BDIInfoTab tab = AppStart.Pane<BDIInfoTab>(app);
			BackLinkList links = ((Galdero.FilmTool.Designer.designer_bdi)tab.Ctrl)._BACKLINKS;
			Assert.Same(cast, tab.CurEditItem);
			// The sheets come in the back-mapping's order; each link covers its own sheet's scenes and opens it.
			string pre = app.ResStr("fts_bdi_backlinks_pre");
			// Either sheet order is accepted, because the order follows the back-mapping.
			Assert.Contains(links.Text, new string[] { pre + "12, 13, 3", pre + "3, 12, 13" });
			Assert.Equal(2, links.Links.Count);
			foreach (LinkLabel.Link l in links.Links) {
				// Each link's LinkData is its sheet item, so IndexOf finds which scenes the link
				// should cover.
				int i = Array.IndexOf(sheets, l.LinkData);
				Assert.Equal(scenes[i], links.Text.Substring(l.Start, l.Length));
				AppStart.Raise(links, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(l));
				// Clicking a link opens its sheet in the sheet editor.
				Assert.Same(sheets[i], sheettab.CurEditItem);
			}

			foreach (Item sheet in sheets)
				SheetUtil.RemoveFromSheet(sheet, cast);
			// Once the item is on no sheet, the label shows the no-links text and has no links.
			Assert.Equal(app.ResStr("fts_bdi_backlinks_none"), links.Text);
			Assert.Empty(links.Links);
			// Moving the mouse over the label after its links are gone must not log an exception.
			AppStart.Raise(links, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 2, 2, 0));
		}

		[Fact]
		public void ShowInfoEntriesAreAddedEditedAndDeleted()
		{
			IDataStore items = app.DocMgr.UserDoc.Items;
			// The table's GUIDs are taken before the entry is made, so the difference below
			// identifies the new one.
			ArrayList before = items.FindItems_ByTable("t_metakeys_10");
			AppStart.Click(app, "fts_menu_new_showinfo");
			ArrayList after = items.FindItems_ByTable("t_metakeys_10");
			Assert.Equal(before.Count + 1, after.Count);
			// Removing every earlier GUID leaves only the new entry, at index 0.
			foreach (string g in before) after.Remove(g);
			Item entry = items.GetItem((string)after[0]);
			ShowInfoTab tab = AppStart.Pane<ShowInfoTab>(app);
			Assert.False(tab.DesCtrl._TB_KEY.ReadOnly);
			AppStart.Enter(tab.DesCtrl._TB_KEY, "Director");
			AppStart.Enter(tab.DesCtrl._TB_VAL, "Ann");
			Assert.Equal("Director", entry.GetStringAttr("t_metakeys_10", "t_metakeys_10_key"));
			Assert.Equal("Ann", entry.GetStringAttr("t_metakeys_10", "t_metakeys_10_value"));

			// A reserved key shows its text and stays read-only; its value is editable.
			GridListTab list = AppStart.Pane<GridListTab>(app);
			// The reserved title entry is found by its unique key value.
			Item title = items.GetItem(items.FindItemGuid_ByUniqueAttrKeyVal("t_metakeys_10", "t_metakeys_10_key", "ft_10_show_title"));
			list.BroadcastSel(title);
			// A reserved key is read-only and shows its resource text rather than the raw key.
			Assert.True(tab.DesCtrl._TB_KEY.ReadOnly);
			Assert.Equal(app.ResStr("ft_10_show_title"), tab.DesCtrl._TB_KEY.Text);
			AppStart.Enter(tab.DesCtrl._TB_VAL, "My Film");
			// The edited value is readable through the document's meta lookup for the show title.
			Assert.Equal("My Film", items.GetMetaString("ft_10_show_title", "ft_showinfo_10"));

			list.DesCtrl._GRID.SelectGuids(new string[] { entry.GUID });
			// Deleting from the list removes the entry from the store and returns the table count
			// to what it was before.
			list.Delete();
			Assert.Null(items.GetItem(entry.GUID));
			Assert.Equal(before.Count, items.FindItems_ByTable("t_metakeys_10").Count);
		}
	}
}

/*
 * Edits one breakdown sheet. The SheetSet helpers fill, clear and enable the sheet's field panel,
 * while the tab's grid, driven by a behavior built on first use, shows the sheet's list of
 * breakdown items. A selection from a listened tab is turned into a sheet by FigureEditItem, and
 * UpdateEditItem then loads its fields and refreshes the grid. Adding and removing items rewrite
 * the whole list through a StringBag, with grid refresh held off until a finally block turns it
 * back on. Init must run first, since Grid, Set and LabelHint all read through DesSheet.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Galdero.FilmTool.Designer;
using Galdero.Util;

namespace Galdero.FilmTool
{
// for sharing code
public class SheetSet
{
	protected SheetSet()
	{
	}

	/// <summary>
	/// Enables the set to match itemprops, then applies the fixed language options to its controls.
	/// With null props the set stays disabled.
	/// </summary>
	public static void ResetLang(AppRoot Root, designer_sheet_set Set, ItemProps itemprops)
	{
	try{
		Enable(Set, itemprops);
	
		const SnarfOpts NESETLANG = SnarfOpts.SetButtonProps | SnarfOpts.SetEditProps | SnarfOpts.SetCheckBoxProps | SnarfOpts.SetComboProps | SnarfOpts.SetGridColLabels 
		| SnarfOpts.SetGridFieldNames | SnarfOpts.SetHighLevelLabels | SnarfOpts.SetSearchClauseProps 
		| SnarfOpts.SetSearchTypeWidgets;

		Snarfer.SnarfControl(Root, itemprops, Set, NESETLANG);

	} catch (Exception e) {
	Diag.LogException(e);
	}
	}
	
	/// <summary>
	/// Disables the set and empties its fields. Refresh does nothing more than this.
	/// </summary>
	public static void ClearData(AppRoot Root, designer_sheet_set Set)
	{
	try{
		Enable(Set, null);
		
		Snarfer.SnarfControl(Root , null , Set, SnarfOpts.ClearData);

	} catch (Exception e) {
	Diag.LogException(e);
	}
	}
	
	public static void Refresh(AppRoot Root, designer_sheet_set Set)
	{
	try{
		ClearData(Root, Set);
	
	} catch (Exception e) {
	Diag.LogException(e);
	}
	}
	
	/// <summary>
	/// The set is enabled only when the props exist and point to an item. A null Set is ignored.
	/// </summary>
	public static void Enable(designer_sheet_set Set, ItemProps itemprops)
	{
	try{
		if (Set == null) {
			return;
		}
		if (itemprops == null || itemprops.Item == null) {
			Set.Enabled = false;
		} else {
			Set.Enabled = true;
		}

	} catch (Exception e) {
	Diag.LogException(e);
	}
	}
	
	/// <summary>
	/// HighLevelControlDefaults loads the sheet's values into the set's fields once the enabled
	/// state has been set.
	/// </summary>
	public static void ChangeSheet(AppRoot root, designer_sheet_set Set, ItemProps itemprops)
	{
		try {
		Enable(Set, itemprops);

		SnarfOpts opts = SnarfOpts.HighLevelControlDefaults;

		Snarfer.SnarfControl(root, itemprops , Set, opts );

		} catch (Exception e) {
		Diag.LogException(e);
		}
	}
}

public class BreakdownSheetTab : EditTabWithList
{
	public designer_sheet_general	DesSheet;

	/// <summary>
	/// Stays null until Behavior is first read, which creates it and binds it to the grid.
	/// </summary>
	protected FTBDSheetItemsBehavior _behavior = null;
	
	public BreakdownSheetTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr)
	{
	}
	// --------------------------
	// IGridListProvider

	protected override IGridListBehavior Behavior {
		get {
			try {
			if (_behavior == null) {
				_behavior = new FTBDSheetItemsBehavior();
				_behavior.Init(this, Grid);
			}
			return _behavior;		
			
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}
	}

	/// <summary>
	/// A sheet maps to itself. A schedule entry maps to its attached item, but only when that item
	/// is a sheet. Any other type, or an entry with nothing attached, gives null.
	/// </summary>
	protected override Item FigureEditItem(Item item)
	{
		try {
		// edit item gets re-written to item passed in
		if (item == null) {
			return null;
		}

		// type of edit item must match 
		switch (item.ItemType) {
			case "ft_bdsheet_10":
				return item;

		case "ft_schedule_entry_10":
			Item thing = SkedEntryUtil.GetAttachedItem(item);
			if (thing == null) {
				return null;
			}
			if (thing.ItemType.Equals("ft_bdsheet_10")) {
				return thing;
			}
			return null;

		}
		
		return null;
		
		} catch (Exception e) {
			Diag.LogException(e);
			return null;
		}
	}

	protected override string EditType {
		get {
			return "ft_bdsheet_10";
		}
	}
	/// <summary>
	/// The attribute on the sheet that holds the guids of its listed items.
	/// </summary>
	protected override string ListRel {
		get { // which links do we show?
			return "ft_bdsheet_10_list_sheet_10_itembag";
		}
	}
	protected override string ListItemType {
		get { // which types do we allow/accept - sequence implicit
			return "ft_bdi_10";
			}
	}
	
	#region Preset Controls
	// for behavior
	protected override UltraGridEx Grid
	{
		// Returns null until Init has created DesSheet or if the designer has no items panel.
		get {
			if (DesSheet == null) {
				return null;
			}
			if (DesSheet._SHEET_ITEMS == null) {
				return null;
			}
			return DesSheet._SHEET_ITEMS._GRID;
		}
	}

	protected designer_sheet_set Set
	{
		get {
		if (DesSheet == null) {
			return null;
		}
		return DesSheet._SET;
		}
	}
	#endregion

	// overriden b/c Sets and GridList are two diff widgets, so no single Snarf will do
	public override void ResetLang()
	{
		try {
		SetLabelKey("fts_bdsheet_label");
		SetImg("bdsheet.bmp");
		SetContextMenu("fts_cm_breakdown_sheet");
		
		// With nothing being edited the set gets null props, so SheetSet.ResetLang leaves it
		// disabled.
		ItemProps itemprops = null;
		if (CurEditItem != null) {
			itemprops = CurEditItem.Props;
		}
		SheetSet.ResetLang(Root, Set, itemprops);

		// Grid Lang
		//
		const SnarfOpts NESETLANG = SnarfOpts.SetButtonProps | SnarfOpts.SetEditProps | SnarfOpts.SetCheckBoxProps | SnarfOpts.SetComboProps | SnarfOpts.SetGridColLabels 
		| SnarfOpts.SetGridFieldNames | SnarfOpts.SetHighLevelLabels | SnarfOpts.SetSearchClauseProps 
		| SnarfOpts.SetSearchTypeWidgets;
		
		// The items panel gets no item props, because only its labels and grid columns are
		// localized here.
		Snarfer.SnarfControl(Root , null, DesSheet._SHEET_ITEMS, NESETLANG);

		Behavior.Refresh();
		
		// The grid caption is the localized text of the behavior's name key.
		Grid.Text = Root.ResStr(Behavior.Name );

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	public override void Init()
	{
		try {
		designer_sheet_general des = new designer_sheet_general();
		DesSheet = des;
		SetControl(des);

		const SnarfOpts NESETLANG = SnarfOpts.SetButtonProps | SnarfOpts.SetEditProps | SnarfOpts.SetCheckBoxProps | SnarfOpts.SetComboProps | SnarfOpts.SetGridColLabels 
		| SnarfOpts.SetGridFieldNames | SnarfOpts.SetHighLevelLabels | SnarfOpts.SetSearchClauseProps 
		| SnarfOpts.SetSearchTypeWidgets;
		
		// Language options go first, over the whole designer. The FOR_INIT pass follows.
		Snarfer.SnarfControl(Root , null, des, NESETLANG);		
		// field checks (pages, eighths) and key handling, once
		Snarfer.SnarfControl(Root , null, des, SnarfOpts.FOR_INIT);

		// Runs after both passes so that the tab label, image, context menu, set labels and grid
		// caption are all set.
		ResetLang();

		// these will trigger context updates
		ListenForSelByType(typeof(SkedTab));
		ListenForSelByType(typeof(GridListTab));
		ListenForSelByType(typeof(MenuBreakdown));
		ListenForSelByType(typeof(BDIInfoTab));
		
		// GridListItemsSelected handles items chosen as a linked selection in the grid list.
		ViewEvents.Subscribe("ft_gridlist_linkedsel_chosen", new CmdEvents.UI_handler(GridListItemsSelected));

		// something not clearing grid on this tab...
		Grid.Text = "";

		// -- 
		LabelHint.Click += new System.EventHandler(LabelHintClick);
		// The hint label shows the item image. A click on it switches the grid list to the
		// breakdown items behavior.
		UtilUI.SetLabelImg(Root, LabelHint, "bdi.bmp");

		// List the location as well as sheet
		PrepLinkedTextBox(DesSheet._SET._TEXTBOX_LOCATION, "t_location_10", "ts_location_link_tooltip", DesSheet._SET._LABEL_LOCATION, 
			"ts_gridlist_locations", "ft_activate_location", "location.bmp");
		
		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	protected Label LabelHint {
		get {
			return DesSheet._SHEET_ITEMS._LABEL_HINT;
		}
	}
	
	protected override void DefaultEditState ()
		{
		try{
			// an aid to user , make fields easily replaceable
			//
			DesSheet._SET._SCENES_TEXTBOX.SelectAll();

		} catch(Exception e) {
			Diag.LogException(e);
		}
		}
	public override void UpdateEditItem(Item edititem)
	{
	try{
		if (edititem == null) {
			return;
		}
		// Props are assured before ChangeSheet reads them. A null item leaves the current display
		// unchanged.
		edititem.AssureProps(Root, ViewMgr.SchemaDisp);

		SheetSet.ChangeSheet(Root, Set, edititem.Props);

		Behavior.Refresh();

		this.Enable();


	} catch (Exception e) {
	Diag.LogException(e);
	}
	}
	
	protected override void HandleEditItemChanged(Item edit_item)
	{
	try{
		if (edit_item == null) {
			return;
		}

		// pass item to fields
		Snarfer.SnarfControl(Root, edit_item.Props, DesSheet._SET, SnarfOpts.SetDataOnly);

	} catch (Exception ex) {
	Diag.LogException(ex);
	}
	}

	// the sheet's item list changed from elsewhere (ticked on or off in the context menu)
	protected override void HandleAttrChange(Item item, string key, string val)
	{
	try{
		// The base handling runs first. The grid is refreshed only when the changed key is the
		// list relation of the sheet being edited.
		base.HandleAttrChange(item, key, val);

		if (item == null || CurEditItem == null || !CurEditItem.GUID.Equals(item.GUID)) {
			return;
		}
		if (ListRel.Equals(key)) {
			Behavior.Refresh();
		}

	} catch (Exception ex) {
	Diag.LogException(ex);
	}
	}
	
	// Impl of BaseController - actually, this diff b/c we handle two controls
	public override void ClearData(object o, CmdEventArgs cmd)
	{
		try {
		// Only the set is cleared and disabled here. The items grid is not touched.
		CurEditItem = null;
		
		SheetSet.ClearData(Root, Set);

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	protected override void DefaultFocusedControl ()
	{
	try {
		if (DesSheet == null) {
			return;
		}
		DesSheet._SET._SCENES_TEXTBOX.Focus();

	} catch (Exception e) {
	Diag.LogException(e);
	}
	}
	#region Context Menu

	public override void CMUpdate()
		{
		try {
		// Asks the context menu to rebuild its new-item and sheet-items entries for this sheet.
		ViewMgr.Events.FireEvent(ViewPaneInfo, "ft_cm_update_sheet_newitem");
		ViewMgr.Events.FireEvent(ViewPaneInfo, "ft_cm_update_sheet_items");
		
		} catch (Exception e) {
		Diag.LogException(e);
		}
		}

	#endregion

	#region editing list
	// *Must* override b/c grid sel changed
	public override void AddToList(string[] sel_guids, bool scroll_to_sel)
	{
	try {
		if (CurEditItem == null) {
			return;
		}
		
		// Dropped guids are validated first. If none are left, nothing changes and no focus moves.
		sel_guids = ValidateDroppedGuids(sel_guids);
		
		if (sel_guids == null || sel_guids.Length < 1) {
			return;
		}

		Focus();

		// put into a bag to avoid duplicates
		StringBag bag = new StringBag();

		if (sel_guids == null || sel_guids.Length < 1) {
			return;
		}
		bag.Put(sel_guids);

		ArrayList arr = CurEditItem.GetList(EditType, ListRel );
		if (arr != null && arr.Count > 0) {
			bag.Put(arr);
		}

		string[] combined = bag.GetValues();

		// Refresh is held off between clearing the list and re-adding it, so the grid is not
		// refreshed in between.
		Behavior.DisableRefresh = true;

		// The list is replaced wholesale: it is cleared, then refilled with the merged guids.
		CurEditItem.ClearList(EditType, ListRel);
		if (combined != null && combined.Length > 0) {
			CurEditItem.AddToList(EditType, ListRel, combined);
		}

	} catch (Exception ex) {
		Diag.LogException(ex);
	} finally {
		// The finally block also runs on the early returns, so the grid is always refreshed. When
		// something was added, the dropped guids are passed along as the ones to select.
		if (Behavior != null) {
		Behavior.DisableRefresh = false;
		Behavior.Refresh( sel_guids, true);
		}
	}
	}
	// -------
	public override string[] RemoveSelectedItems()
	{
		// Declared outside the try so that the finally block can select this row after the grid
		// refresh.
		UltraGridRow next_unselected = null;
		
		try {
		// Stops with null when Sanity fails, the sheet is read-only or its list is already empty.
		if (!Sanity) {
			return null;
		}

		if (CurEditItem.Readonly) {
			return null;
		}

		ArrayList list = CurEditItem.GetList(EditType, ListRel);
		if (list == null || list.Count < 1) {
			return null;
		}
		
		bool can_remove, can_copy;
		// Besides the selected guids, the grid reports whether they may be removed and which
		// unselected row to select afterwards.
		string[] sel_guids = Grid.GetSelectedItemGuids(out can_remove, out can_copy, out next_unselected);

		if (sel_guids == null || sel_guids.Length < 1) {
			return null;
		}

		if (! can_remove ) {
			return null;
		}

		// The current list minus the selection becomes the new list. For example, A,B,C with B
		// selected leaves A and C.
		StringBag bag = new StringBag();
		bag.Put(list);
		bag.Remove(sel_guids);
		string[] combined = bag.GetValues();

		Behavior.DisableRefresh = true;

		CurEditItem.ClearList(EditType, ListRel);
		if (combined != null && combined.Length > 0) {
			CurEditItem.AddToList(EditType, ListRel, combined);
		}

		// Returns the removed guids. Each early stop or exception returns null instead.
		return sel_guids;

		} catch (Exception ex) {
		Diag.LogException(ex);
		return null;
		} finally {

		// Refresh is turned back on and the grid is reloaded before the next row is selected, so
		// that selection lands on the rebuilt grid.
		if (Behavior != null) {
		Behavior.DisableRefresh = false;
		Behavior.Refresh();
		}
		
		if (next_unselected != null) {
			next_unselected.Selected = true;
		}

		}
	}

	#endregion

	public override CmdEventArgs GetNavCmd()
	{
		try {
		CmdEventArgs cmd = CmdEventArgs.Create(ViewPaneInfo, "ft_section_activate", "ft_activate_bdsheet", true);
		return cmd;	
		
		} catch (Exception e) {
			Diag.LogException(e);
			return null;
		}
	}

	protected void LabelHintClick(object sender, EventArgs ea)
	{
		try{
		// Switches the shared grid list to the breakdown items behavior.
		ViewEvents.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior", "fts_gridlist_bd_items");

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	protected Item CurSheetLocation
	{
		get {
			if (CurEditItem == null) {
				return null;
			}
			// The current sheet's linked location, or null when no sheet is being edited.
			Item contact = CurEditItem.GetLink("ft_bdsheet_10", "guid_bdsheet_10_location");
			return contact;
		}
	}

	#region Excel Export
	/// <summary>
	/// Export is offered whenever the items grid exists.
	/// </summary>
	public override bool CanExportXls()
	{
		try {

		if (Grid == null) {
			return false;
		}
		return true;
		
		} catch (Exception e) {
		Diag.LogException(e);
		return false;
		}
	}
	public override void ExportXls()
	{
		try {
			if (Root == null) {
				return ;
			}
			if (ViewMgr == null) {
				return;
			}

			if (Behavior == null) {
				return ;
			}

			// The grid is exported with the behavior's data store and the view manager's schema.
			// If the root, view manager or behavior is missing, the export silently does nothing.
			Util.Layout.SchemaDisp sd = ViewMgr.SchemaDisp;
			
			IDataStore ds = Behavior.DataStore;
			
			ExportUltraGridXls.Go(Root, ds, sd, Grid);
		
		} catch (Exception e) {
			Diag.LogException(e);
		}
	}
	#endregion
}

}

/*
 * Extends the Infragistics UltraGrid so that each row stands for an Item, found through the guid
 * in its guid_common_10_fkey cell, and hands editing, selection broadcast, drag-and-drop and drop
 * handling to a pluggable IGridListBehavior. As the grid initializes rows they are registered in a
 * guid-to-row hash, and lookups in both directions (RowFromGuid, ItemFromRow, SelectGuids) rely on
 * that hash together with Behavior.FindItem. Mouse enter/leave handlers keep a hover item and a
 * scrollbar flag, which the click, double-click and drag handlers then read. Filter dropdown texts
 * are rewritten from schema layout info reached through Behavior.Tab.ViewMgr, and an optional find
 * filter applies a Like pattern to an extra ts_concat_col column holding each row's joined display
 * text. Most members catch exceptions, pass them to Diag.LogException and return a null or false
 * default.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Win.UltraWinGrid;

using Galdero.Util.Layout;
using Galdero.Util.Win32;

namespace Galdero.Util
{
	public class UltraGridEx : Infragistics.Win.UltraWinGrid.UltraGrid
	{
		protected const int _databand_idx = 0;
		/// <summary>
		/// Supplies item lookup, edit actions, drag-drop validation and the owning tab; most
		/// handlers return early or fail into their catch block while it is null.
		/// </summary>
		protected IGridListBehavior _behavior = null;
		/// <summary>
		/// Maps a row's guid string to its UltraGridRow. It is filled by SetUIMapping from
		/// OnInitializeRow, so a row the grid has not yet initialized cannot be found by guid.
		/// </summary>
		protected Hash _item2ui = null;
		/// <summary>
		/// Item under the mouse (or under a drag), set on entering a row element or during
		/// drag-over and cleared on leaving a row element; null means the pointer is not over a
		/// resolvable row.
		/// </summary>
		protected Item _hover_item = null;
		/// <summary>
		/// True while the pointer is on a scrollbar element, so OnClick does not treat scrollbar
		/// clicks as clicks on empty space.
		/// </summary>
		protected bool _on_scrollbars = false;
		/// <summary>
		/// Distance in client pixels from the top or bottom edge inside which a drag counts as near
		/// the edge and scrolls the grid.
		/// </summary>
		protected int _mouse_near_tolerance = 25;
		/// <summary>
		/// Gates every find-filter member; while false, SetFindFilter, AssureConcatCol and the
		/// UpdateConcatRow overloads do nothing.
		/// </summary>
		protected bool _enable_find_filter = false;
		
		public UltraGridEx()
        {
			// WinForms raises DragEnter/DragDrop on a control only when AllowDrop is set, so the
			// drag handlers below depend on this.
			this.AllowDrop = true;
		}
		
		public IGridListBehavior Behavior { 
		    get { 
		        return _behavior; 
		    } 
		    set { 
		        _behavior = value; 
		    } 
		}
		
		public virtual UltraGridBand DataBand { 
		    get { 
		        try {
		            // The data rows live in the first band; with no layout or no bands, callers
		            // get null instead of an index exception.
		            if (this.DisplayLayout == null) return null;
		            if (this.DisplayLayout.Bands.Count < 1) return null;
		            return this.DisplayLayout.Bands[0]; 
		        } catch (Exception ex) { 
		            Diag.LogException(ex); 
		            return null; 
		        } 
		    } 
		}
		
		// ------------------------------------------------------------- //
		// Special behavior for filtering
		// ------------------------------------------------------------- //

		protected Layout.Info FindColInfo(string tablekey, string colkey)
		{
		    // Two-level search of the schema layout: first a table entry whose ResText equals
		    // tablekey, then a column entry under it whose ResText equals colkey. The first match
		    // wins, and null means no schema, no tables or no match.
		    try {
		        if (this.SchemaDisp == null) return null;
		        Layout.Info root = this.SchemaDisp.Info;
		        if (root.Items == null || root.Items.Length < 1) return null;
		        foreach (Layout.Info tab in root.Items) {
		            // Tables without child items are skipped rather than failing, so a later table
		            // with the same ResText can still match.
		            if (tablekey.Equals(tab.ResText) && tab.Items != null && tab.Items.Length >= 1) {
		                foreach (Layout.Info col in tab.Items) {
		                    if (colkey.Equals(col.ResText)) {
		                        return col;
		                    }
		                }
		            }
		        }
		        return null;
		    } catch (Exception ex) { 
		        Diag.LogException(ex); 
		        return null; 
		    } 
		}

        protected string FigurePropType(Layout.Info colinfo)
        {
            if (colinfo == null) return null;
            // Returns the value of the first attribute keyed t_proptype; that value selects how
            // TweakFilterText rewrites dropdown entries.
            foreach (StringAttr sattr in colinfo.Attrs) {
                if (sattr.Key.Equals("t_proptype")) return sattr.Val;
            }
            return null;
        }

		protected void TweakFilterText(Layout.Info colinfo, string proptype, Infragistics.Win.ValueListItem vli)
		{
		    // Replaces a filter dropdown entry's display text with a readable form of its raw
		    // value, chosen by the column's property type. Any missing input leaves the entry
		    // unchanged.
		    try {
		        if (this.Behavior == null) return;
		        if (this.Root == null) return;
		        if (colinfo == null) return;
		        if (proptype == null || proptype.Length < 1) return;
		        if (vli == null) return;
		        string tag = vli.DataValue.ToString();
		        if (tag == null || tag.Length < 1) return;
		        string found_text = null;
		        // Example: for t_reskey with tag "abc", the text becomes Root.ResStr("abc"); for
		        // t_linked, the tag is looked up as an item guid and the item's Display text is
		        // used. Unknown types log a warning and keep the tag.
		        switch (proptype) {
		            case "t_reskey":
		                found_text = this.Root.ResStr(tag);
		                break;
		            case "t_linked":
		                Item item = this.Behavior.FindItem(tag);
		                if (item == null) break;
		                found_text = item.Display(this.Root, this.ViewMgr.SchemaDisp);
		                break;
		            case "t_dynresenum_list":
		                found_text = this.Root.ResStr(tag);
		                break;
		            default:
		                Diag.LogWarning("Filter dropdown:  No tweak for " + proptype);
		                break;
		        }
		        // Whenever a lookup yields null or empty text, including an unknown type or a
		        // missing linked item, the raw value stays visible so the entry never goes blank.
		        if (found_text == null || found_text.Length < 1) found_text = tag;
		        vli.DisplayText = found_text;
		    } catch (Exception ex) { 
		        Diag.LogException(ex); 
		    } 
		}

        protected override void OnBeforeRowFilterDropDown(BeforeRowFilterDropDownEventArgs ddea)
        {
		    try {
		        // Base runs first so Infragistics has already filled ddea.ValueList before the
		        // entries are pruned and relabeled.
		        base.OnBeforeRowFilterDropDown(ddea);
		        if (ddea == null) return;
		        
		        if (this.Behavior == null) return;
		        
		        string ckey = ddea.Column.Key;
		        string tkey = this.Behavior.BindingTableResStr;
                Layout.Info colinfo = this.FindColInfo(tkey, ckey);
                // Columns with no layout info keep the dropdown exactly as Infragistics built it.
                if (colinfo == null) return;
                    
                string proptype = this.FigurePropType(colinfo);
                
                // Three removals at index 1 drop what were originally entries 1, 2 and 3, because
                // each removal shifts the rest down, and entry 0 is kept. With fewer than four
                // entries RemoveAt throws, the exception is logged and no text is rewritten.
                ddea.ValueList.ValueListItems.RemoveAt(1);
                ddea.ValueList.ValueListItems.RemoveAt(1);
                ddea.ValueList.ValueListItems.RemoveAt(1);
                        
		        foreach (Infragistics.Win.ValueListItem vli in ddea.ValueList.ValueListItems) {
		            this.TweakFilterText(colinfo, proptype, vli);
		        }
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }
        
        protected override void OnInitializeRow(InitializeRowEventArgs irea)
        {
		    try {
		        // The guid mapping is recorded before the Behavior check, so rows are registered
		        // even when no behavior is attached yet.
		        base.OnInitializeRow(irea);
		        if (irea == null) return;
		        if (irea.Row == null) return;
		        this.SetUIMapping(irea.Row);
		        if (this.Behavior == null) return;
		        Item item = this.ItemFromRow(irea.Row);
		        if (item == null) return;
		        // Lets the behavior style or fill the row once its item is known; rows whose guid
		        // does not resolve to an item are skipped.
		        this.Behavior.InitRow(item, irea.Row);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
	    }
	    
	    // ------------------------------------------------------------- //
		// Handle (row) selection
		// ------------------------------------------------------------- //
	    
        public ItemSel FigureCurSel()
        {
            try {
                // Produces an ItemSel holding the guids of the selected rows that resolve to
                // items. It returns null when the grid has no rows or no selection, and an empty
                // selection when none of the selected rows resolve.
                if (this.Rows.Count < 1) return null;
                if (this.Selected.Rows.Count < 1) return null;
                ItemSel sel = new ItemSel(this.Behavior.DataStore);
                // Starts from an empty selection so only the rows added below end up in it.
                sel.SelNone();
                foreach (UltraGridRow row in this.Selected.Rows) {
                    Item item = this.ItemFromRow(row);
                    if (item == null) continue;
                    sel.AddToSel(item.GUID);
                }
                return sel;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
        }

        public void SelectItem(Item item)
        {
            try {
                if (item == null) return;
                this.SelectGuid(item.GUID);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }

        public void SelectGuid(string guid)
        {
            try {
                if (guid == null || guid.Length < 1) return;
                UltraGridRow row = this.RowFromGuid(guid);
                if (row == null) return;
                UltraGridRow[] rs = new UltraGridRow[1];
                rs[0] = row;
                // Replaces the whole selection with the single row; ActiveRow is not changed,
                // unlike in SelectGuids.
                this.Selected.Rows.Clear();
                this.Selected.Rows.AddRange(rs);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }
        
        public void SelectGuids(string[] guids)
        {
            try {
                // The selection is cleared before any checks, so a null or empty guid array
                // deselects everything.
                this.Selected.Rows.Clear();
                if (guids == null || guids.Length < 1) return;
                ArrayList ara = new ArrayList();
                foreach (string guid in guids) {
                    UltraGridRow row = this.RowFromGuid(guid);
                    if (row == null) continue;
                    // Hidden rows are never selected, which keeps GetSelectedItemGuids from
                    // meeting rows with no valid visible index.
                    if (row.Hidden) continue;
                    ara.Add(row);
                }
                if (ara.Count < 1) return;
                UltraGridRow[] rs = ara.ToArray(typeof(UltraGridRow)) as UltraGridRow[];
                this.Selected.Rows.AddRange(rs);
                // The first matched guid in the caller's array order becomes the active row.
                this.ActiveRow = rs[0];
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }

        // ------------------------------------------------------------- //
		// Maintain "admin" layout to glean Item from UGE
		// ------------------------------------------------------------- //
        
		protected Hash ItemToUI { 
		    get { 
		        // Created lazily on first access, so the mapping members never see a null hash.
		        if (_item2ui == null) _item2ui = new Hash(); 
		        return _item2ui; 
		    } 
		}
		
		public void ClearUIMappings()
		{
		    try {
		        this.ItemToUI.Clear();
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
        
		public string SetUIMapping(UltraGridRow row)
		{
		    try {
		        if (row == null) return null;
		        // A row with an empty or non-string guid cell is not registered; the method
		        // returns the guid it stored so callers can tell.
		        string guid = row.Cells["guid_common_10_fkey"].Value as string;
		        if (guid == null || guid.Length < 1) return null;
		        // Re-initializing a row with the same guid stores it under the same key, so later
		        // lookups find the latest row object for that guid.
		        this.ItemToUI.SafeSetObj(guid, row);
		        return guid;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
		}
		
		public void ClearUIMapping(UltraGridRow row)
		{
		    try {
		        if (row == null) return;
		        string guid = row.Cells["guid_common_10_fkey"].Value as string;
		        if (guid == null || guid.Length < 1) return;
		        this.ItemToUI.SafeRemove(guid);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
		
		public UltraGridRow RowFromItem(Item item)
		{
		    try {
		        if (item == null) return null;
                return this.RowFromGuid(item.GUID);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
		}
		
		public UltraGridRow RowFromGuid(string guid)
		{
		    try {
		        if (guid == null || guid.Length < 1) return null;
		        // Only finds rows previously registered by SetUIMapping; the as-cast yields null
		        // if the stored object is not a row.
		        UltraGridRow row = this.ItemToUI.SafeGetObj(guid) as UltraGridRow;
		        return row;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
		}
		
		public string GuidFromRow(UltraGridRow row)
		{
		    try {
		        if (row == null) return null;
                // Unlike SetUIMapping, this reads the cell on every call and does not touch the
                // hash, so it works for rows that were never registered.
                UltraGridCell gcell = row.Cells["guid_common_10_fkey"];
                if (gcell == null) return null;
                return gcell.Value as string;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
		}
		
		public Item ItemFromRow(UltraGridRow row)
		{
		    try {
		        if (row == null) return null;
		        string guid = this.GuidFromRow(row);
		        if (guid == null || guid.Length < 1) return null;
		        // Resolution goes row to guid cell to Behavior.FindItem, so the item comes from
		        // the behavior's store and not from the row's data.
		        Item item = this.Behavior.FindItem(guid);
                return item;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
		}
		
        public Item ActiveItem {
            get {
                try {
                    // ActiveRow may be null; ItemFromRow turns that into a null item.
                    Item item = this.ItemFromRow(this.ActiveRow);
                    return item;
                } catch (Exception ex) { 
                    Diag.LogException(ex); 
                    return null; 
                } 
            } 
        }
		
        public void UpdateColumnCaptions(AppRoot root, UltraGridBand b)
        {
            try {
                if (root == null) return;
                if (b == null) return;
                // Each column header shows the resource string keyed by the column key, for
                // example key "name" shows root.ResStr("name"); columns with empty keys keep their
                // caption.
                for (int jj = 0; jj < b.Columns.Count; jj ++) {
                    UltraGridColumn col = b.Columns[jj];
                    if (col == null) continue;
                    string key = col.Key;
                    if (key == null || key.Length < 1) continue;
                    col.Header.Caption = root.ResStr(key);
                }		    
		    } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }

        public bool HaveEditableItem {
            get {
                try {
                    // Editing needs an active item that is writable and flagged displayable;
                    // HaveDeleteableItem adds CanRemove to the same checks.
                    Item item = this.ActiveItem;
                    if (item == null) return false;
                    if (item.Readonly) return false;
                    if (! item.DisplayableHint) return false;
                    return true;
                } catch (Exception ex) { 
                    Diag.LogException(ex); 
                    return false; 
                } 
            } 
        }
        
        public bool HaveDeleteableItem {
            get {
                try {
                    Item item = this.ActiveItem;
                    if (item == null) return false;
                    if (item.Readonly) return false;
                    if (! item.DisplayableHint) return false;
                    if (! item.CanRemove) return false;
                    return true;
                } catch (Exception ex) { 
                    Diag.LogException(ex); 
                    return false; 
                } 
            } 
        }
		
        protected override void OnKeyPress(KeyPressEventArgs kpea)
        {
            try {
                base.OnKeyPress(kpea);
                if (kpea == null) return;
                if (this.ActiveRow == null) return;
                char ch = kpea.KeyChar;
		        // Enter on an active row opens the behavior's editor for the active item.
		        if (ch == '\r') { // 0d => 13 => \r
		            this.Behavior.DoEdit(this.ActiveItem);
		        }
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }

        protected override void OnDoubleClick(EventArgs ea)
        {
            try {
                base.OnDoubleClick(ea);
                if (this.ActiveRow == null) return;
                // Only double-clicks made while the pointer is over a resolved row open the
                // editor; double-clicks on headers, scrollbars or empty space are ignored even
                // when a row is active.
                if (this.HaveHoverItem) {
                    this.Behavior.DoEdit(this.ActiveItem);
                }
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}

        /// <summary>
        /// Takes screen coordinates, converts them to client coordinates, finds the deepest UI
        /// element at that point and walks up its parents to the enclosing RowUIElement. Points
        /// over a cell or text inside a row therefore still resolve to that row, and points outside
        /// any row give null.
        /// </summary>
        public UltraGridRow RowFromPoint(Point p_screen)
        {
            try {
                if (this.DisplayLayout == null) return null;
                if (this.DisplayLayout.UIElement == null) return null;
                Point p_client = this.PointToClient(p_screen);
                Infragistics.Win.UIElement el_iter = this.DisplayLayout.UIElement.ElementFromPoint(p_client);
                if (el_iter == null) return null;
                while (el_iter != null && ! (el_iter is Infragistics.Win.UltraWinGrid.RowUIElement)) {
                    el_iter = el_iter.Parent;
                }
                if (el_iter == null) return null;
                Infragistics.Win.UltraWinGrid.RowUIElement row_element = el_iter as Infragistics.Win.UltraWinGrid.RowUIElement;
                if (row_element == null) return null;
                return row_element.Row;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
        }
        
        /// <summary>
        /// Expects screen coordinates, as Cursor.Position and DragEventArgs.X/Y supply.
        /// </summary>
        public Item ItemFromPoint(Point p)
        {
            try {
                UltraGridRow row = this.RowFromPoint(p);
                if (row == null) return null;
                Item item = this.ItemFromRow(row);
                return item;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
        }
        
        /// <summary>
        /// Returns the hover item if one exists; otherwise it probes points on a widening spiral
        /// around the cursor until one lands on a row with an item.
        /// </summary>
        public virtual Item NearestItem(out double degrees) 
        {
            // Stays 0 when the hover item is returned directly.
            degrees = 0;
            try {
                if (this.HaveHoverItem) return this.HoverItem;
                if (this.Behavior == null) return null;
                Point p_cur = Cursor.Position;
                Point p_iter = p_cur;
                double radius = 0;
                double rad_step = 2.5;
                double deg_step = 45;
                Item item = null;
                // Each pass probes at the current radius and angle, then turns 45 degrees and
                // grows the radius 2.5 pixels. Pass 1 probes the cursor itself at radius 0; pass 2
                // probes at 45 degrees and radius 2.5, which rounds to (+2, +2). Passes stop once
                // an item is found or after 23 probes, the last at radius 55.
                do {
                    double rad = degrees * Math.PI / 180;
                    double deltax = radius * Math.Cos(rad);
                    double deltay = radius * Math.Sin(rad);
                    p_iter.X = p_cur.X + Convert.ToInt32(deltax);
                    p_iter.Y = p_cur.Y + Convert.ToInt32(deltay);
                    // The angle advances before the probe result is checked, so the degrees handed
                    // back are 45 more than the angle of the probe that hit (45 if the cursor
                    // point itself hit). Values stay within 0 to 360, and 360 itself is kept.
                    degrees += deg_step;
                    while (degrees > 360) degrees -= 360;
                    radius += rad_step;
                    item = this.ItemFromPoint(p_iter);
                } while (item == null && radius <= 55);
                return item;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
        }
        
        // ------------------------------------------------------------- //
		// Handle "hover" to fake out edit controls that land somewhere
		// else.
		// ------------------------------------------------------------- //
		
		public virtual bool HaveHoverItem { get { return _hover_item != null; } }
		public virtual Item HoverItem { get { return _hover_item; } }
		
		protected override void OnMouseEnterElement(Infragistics.Win.UIElementEventArgs eea)
		{
			// Reset on every element entered, so the flag stays true only while the most recently
			// entered element is a scrollbar element.
			_on_scrollbars = false;
		    try {
				base.OnMouseEnterElement(eea);
				if (eea == null) return;
				Infragistics.Win.UIElement ele = eea.Element;
				if (ele == null) return;
				string ele_type_name = ele.GetType().ToString();
				// Elements are classified by type name; an entered row whose guid does not resolve
				// sets the hover item to null.
				if (ele_type_name.IndexOf("RowUIElement") >= 0) {
	                Infragistics.Win.UltraWinGrid.RowUIElement row_element 
	                    = ele as Infragistics.Win.UltraWinGrid.RowUIElement;
				    if (row_element == null) return;
				    Infragistics.Win.UltraWinGrid.UltraGridRow gridrow 
				        = row_element.Row;
				    if (gridrow == null) return;
				    Item item = this.ItemFromRow(gridrow);
				    _hover_item = item;
				} else if (ele_type_name.IndexOf("ScrollBar") >= 0) {
				    _on_scrollbars = true;
				}
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
		
		protected override void OnMouseLeaveElement(Infragistics.Win.UIElementEventArgs eea)
		{
		    try {
				base.OnMouseLeaveElement(eea);
				if (eea == null) return;
				// Leaving a row element clears the hover item, so OnClick and OnDoubleClick see no
				// row under the pointer until another row is entered.
				if (eea.Element is Infragistics.Win.UltraWinGrid.RowUIElement) {
				    _hover_item = null;
				} else if (eea.Element is Infragistics.Win.ScrollButtonUIElement) {
				    _on_scrollbars = false;
				}
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
		
		// ------------------------------------------------------------- //
		// Calculation helpers
		// ------------------------------------------------------------- //
		
		protected ITab Tab { 
		    get { 
		        // Each link in Tab, ViewMgr, Root and SchemaDisp returns null when the link before
		        // it is null, so a grid without a behavior sees nulls rather than exceptions from
		        // these properties.
		        if (this.Behavior == null) return null;
		        return this.Behavior.Tab; 
		    } 
		}
		
		protected ViewMgrBase ViewMgr { 
		    get { 
		        if (this.Tab == null) return null;
		        return this.Tab.ViewMgr; 
		    } 
		}
		
		protected AppRoot Root { 
		    get { 
		        if (this.Tab == null) return null;
		        return this.Tab.Root; 
		    } 
		}
		
		protected Layout.SchemaDisp SchemaDisp { 
		    get { 
		        if (this.ViewMgr == null) return null;
		        return this.ViewMgr.SchemaDisp; 
		    } 
		}
		
		protected override void OnClick(EventArgs ea)
		{
		    try {
		        base.OnClick(ea);
		        // Clicks on scrollbars keep the selection as it is.
		        if (_on_scrollbars) return;
		        // A click with no row under the pointer clears the selection, so clicking empty
		        // grid space deselects all rows.
		        if (! this.HaveHoverItem) {
		            this.Selected.Rows.Clear();
		        }
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
		
		protected override void OnAfterSelectChange(AfterSelectChangeEventArgs ascea)
        {
		    try {
		        base.OnAfterSelectChange(ascea);
		        if (ascea == null) return;
		        // Only row selection changes are broadcast; cell or column selection changes are
		        // ignored.
		        if (! ascea.Type.Equals(typeof(UltraGridRow))) return;
		        ItemSel iuse = this.FigureCurSel();
		        if (iuse == null) return;
		        // An empty selection is not broadcast, so clearing the selection sends nothing to
		        // the tab.
		        if (iuse.HasNoSel) return;
		        this.Tab.BroadcastSel(iuse);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }
        
		protected override void OnSelectionDrag(CancelEventArgs cea)
		{
		    try {
		        base.OnSelectionDrag(cea);
		        // Runs after base so the drag is set up from the selection as it stands when the
		        // drag starts.
		        this.SetupDragDrop();
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
		
		protected virtual void SetupDragDrop()
		{
		    try {
		        string[] guids = this.GetSelectedItemGuids();
		        if (guids == null || guids.Length < 1) return;
		        // The drag payload is the selected guids, in on-screen order, joined into one
		        // comma-separated string tagged with the behavior's DragDropKey.
		        string dropwl = UtilMisc.ArrToCommaString(guids);
		        if (dropwl == null || dropwl.Length < 1) return;
		        UtilUI.SetupDragDrop(this, this.Behavior.DragDropKey, dropwl);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
	    
		protected override void OnDragOver(DragEventArgs dea)
		{
		    try {
				base.OnDragOver(dea);
				// DragEventArgs.X/Y are screen coordinates, which matches what ItemFromPoint
				// expects.
				Point pscreen = new Point(dea.X, dea.Y);
		        Item item = this.ItemFromPoint(pscreen);
		        // Tracking the row under the drag keeps HoverItem current while dragging, because
		        // mouse enter/leave element events do not report it during a drag.
		        this._hover_item = item;
		        // Auto-scrolling happens only while the drop is accepted and the behavior asks for
		        // scroll bumping.
		        if (dea.Effect == DragDropEffects.None) return;
                if (this.Behavior == null) return;
                if (! this.Behavior.ScrollBumping) return;
	            // Top is checked first; a bottom scroll is tried only when the pointer is not near
	            // the top.
	            if (this.ScrollUpIfAtTop()) return;
	            this.ScrollDownIfAtBottom();
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}
		
		protected bool ScrollUpIfAtTop()
        {
            try {
                if (! this.MouseNearTop()) return false;
                this.ScrollBump(RowScrollAction.LineUp);
                return true;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return false; 
            } 
        }
        
		protected bool ScrollDownIfAtBottom()
        {
            try {
                if (! this.MouseNearBottom()) return false;
                this.ScrollBump(RowScrollAction.LineDown);
                return true;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return false; 
            } 
        }
        
		protected Point CurMouseClient { 
		    get { 
		        // Cursor.Position is in screen coordinates; this converts it into the grid's
		        // client coordinates for the edge tests.
		        return this.PointToClient(System.Windows.Forms.Cursor.Position); 
		    } 
		}
        
        protected bool MouseNearTop() { 
		    try {
                int y = this.CurMouseClient.Y;
		        int tol = _mouse_near_tolerance;
		        // With the 25-pixel tolerance, client y from 25 upward (including negatives above
		        // the grid) counts as near the top.
		        bool b = (y <= tol);
		        return b;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return false; 
            } 
		}
        
        protected bool MouseNearBottom() {
		    try {
                int y = this.CurMouseClient.Y;
		        // Example: a 400-pixel-high grid gives a threshold of 375, so y from 375 down
		        // counts as near the bottom.
		        int tol = this.Bounds.Height - _mouse_near_tolerance;
		        bool b = (y >= tol);
		        return b;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return false; 
            } 
        }
		
        protected void ScrollBump(RowScrollAction action) 
        {
		    try {
		        // With more than 15 visible rows a status hint is shown before each bump.
		        if (this.Rows.VisibleRowCount > 15) {
				    this.ViewMgr.Winapp.StatusMessage("ts_status_scroll_fast_hint");
				}
               	// Holding Shift during the drag scrolls by pages instead of single lines.
               	bool shift = WinWrap.GetAsyncKeyState(WinVK.VK_SHIFT);
                // Only LineUp and LineDown are acted on; any other action does nothing.
                switch (action) {
        			case RowScrollAction.LineUp:
				        this.ActiveRowScrollRegion.Scroll(shift 
				            ? RowScrollAction.PageUp
				            : RowScrollAction.LineUp
				            );
        				break;
        			case RowScrollAction.LineDown: 
				        this.ActiveRowScrollRegion.Scroll(shift 
				            ? RowScrollAction.PageDown
				            : RowScrollAction.LineDown
				            );
        				break;
        	    }
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
		}

        // ------------------------------------------------------------- //
		// Drag and drop related
		// ------------------------------------------------------------- //
		
		protected override void OnDragEnter(DragEventArgs dea)
		{
		    try {
				base.OnDragEnter(dea);
				// The grid takes focus when a drag enters so it is the active control when the
				// drop arrives.
				this.Select();
				string list = null;
				// The behavior decides whether the payload is acceptable; accepted drags show
				// Move, and rejected ones show None, which also stops auto-scroll in OnDragOver.
				if (! this.Behavior.ValidDea(dea, out list)) {
				    dea.Effect = DragDropEffects.None;
				} else {
				    dea.Effect = DragDropEffects.Move;
				}
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
	    }
	    
		protected override void OnDragDrop(DragEventArgs dea)
		{
		    try {
				base.OnDragDrop(dea);
				string list = null;
				// The payload is validated again at drop time, and the list that ValidDea extracts
				// is what goes to HandleDroppedGuids.
				if (! this.Behavior.ValidDea(dea, out list)) return;
				this.Behavior.HandleDroppedGuids(dea, list);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
	    }

        // ------------------------------------------------------------- //
		// Selected items
		// ------------------------------------------------------------- //
		
        public string[] GetSelectedItemGuids()
        {
            try {
                UltraGridRow next_unselected;
                bool ignore1, ignore2;
                // Same guids as the three-output overload; the permission flags and next-row hint
                // are discarded.
                return this.GetSelectedItemGuids(out ignore1, out ignore2, out next_unselected);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
        }
        
        public string[] GetSelectedItemGuids(out bool canremove, out bool cancopy)
        {
            canremove = false;
            cancopy = false;
        
            try {
                UltraGridRow next_unselected;
                string[] guids = this.GetSelectedItemGuids(out canremove, out cancopy, out next_unselected);
                return guids;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
        }
        
        public string[] GetSelectedItemGuids(
            out bool canremove, 
            out bool cancopy, 
            out UltraGridRow next_unselected
            )
        {
            // Returns the selected items' guids in visible order and reports whether all of them
            // allow remove and copy. It also returns the row just past the selection, or failing
            // that just before it, which callers can use as the next row to select.
            next_unselected = null;
            
            canremove = false;
            cancopy = false;

            try {
		        SelectedRowsCollection selrows = this.Selected.Rows;
		        if (selrows != null && selrows.Count >= 1) {
        		    // Keys are visible indexes, so the guids come out in on-screen order rather
        		    // than the order the rows were selected.
        		    SortedList visidx_selitem_map = new SortedList();
    		        canremove = true;
    		        cancopy = true;
    		        int fake_idx_last = -1;
    		        int fake_idx_next = Int32.MaxValue;
        		    foreach (UltraGridRow row in selrows) {
        		        if (row == null) {
        		            canremove = false;
        		            cancopy = false;
        		            // A null row, or a row whose item cannot be resolved, makes the whole
        		            // result null with both flags false; no partial list is returned.
        		            return null;
        		        }
        		        Item item = this.ItemFromRow(row);
        		        if (item == null) {
        		            canremove = false;
        		            cancopy = false;
        		            return null;
        		        }
        		        // Flags start true and any single selected item can turn them false, so
        		        // they hold only when every resolved selected item allows the action.
        		        if (! item.CanRemove) canremove = false;
        		        if (! item.CanCopy) cancopy = false;
        		        int visidx = row.VisibleIndex;
        		        // Rows with a negative or repeated visible index are skipped from the guid
        		        // list, but their items have already affected canremove and cancopy.
        		        if (
        		            visidx < 0 
        		            || visidx_selitem_map.Contains(visidx)
        		            ) {
        		            Diag.LogWarning("GetSelectedItemGuids:  VisibleIndex < 0 or is duplicate:  " + visidx
        		                + ", make sure hidden rows get unselected."
        		                );
        		            continue;
        		        }
        		        visidx_selitem_map.Add(visidx, item);
		            }
		            if (visidx_selitem_map.Count >= 1) {
		                string[] guids = new string[visidx_selitem_map.Count];
		                IList iact = visidx_selitem_map.GetValueList();
		                IList inum = visidx_selitem_map.GetKeyList();
		                for (int ii = 0; ii < visidx_selitem_map.Count; ii ++) {
		                    int num = (int) inum[ii]; // visidx
		                    // Tracks the largest and smallest selected visible indexes, which
		                    // become the neighbour candidates after the loop.
		                    if (fake_idx_last < num) fake_idx_last = num;
		                    if (fake_idx_next > num) fake_idx_next = num;
		                    Item item = iact[ii] as Item;
		                    if (item == null) {
		                        canremove = false;
		                        cancopy = false;
		                        return null;
		                    }
			                guids[ii] = item.GUID;
		                }
		                // Example: selected visible indexes 3, 4 and 7 with 10 visible rows give
		                // candidates 8 and 2, and 8 wins. If only 8 rows are visible, 8 is out of
		                // range and row 2 is returned. Neither candidate can be a selected row,
		                // since each lies outside the selected range.
		                fake_idx_last ++;
		                fake_idx_next --;
		                int winner = -1;
		                if (this.Rows.VisibleRowCount < 1) {
		                    winner = -1;
		                } else if (fake_idx_last >= 0 && fake_idx_last < this.Rows.VisibleRowCount) {
		                    winner = fake_idx_last;
		                } else if (fake_idx_next >= 0 && fake_idx_next < this.Rows.VisibleRowCount) {
		                    winner = fake_idx_next;
		                }
		                if (winner >= 0) {
		                    next_unselected = this.Rows.GetRowAtVisibleIndex(winner);
		                }
                        return guids;
		            }
		        }
                // Reached when nothing is selected or every selected row was skipped; both flags
                // end false.
                canremove = false;
                cancopy = false;
                return null;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
                return null; 
            } 
        }
        
        // ------------------------------------------------------------- //
		// Find filter behaviors
		// ------------------------------------------------------------- //

        public bool EnableFindFilter {
            get {
                return _enable_find_filter;
            }
            set {
                _enable_find_filter = value;
            }
        }
        
        public void SetFindFilter(string text)
        {
            try {
                if (! this.EnableFindFilter) return;
                // Filters and selection are cleared first, so passing null or blank text removes
                // the find filter.
                this.DataBand.ColumnFilters.ClearAllFilters();
                this.Selected.Rows.Clear();
                if (text == null) text = "";
                text = text.Trim();
                if (text == null || text.Length < 1) return;
                // Wrapping in asterisks makes the Like condition a substring match; for example
                // "abc" becomes "*abc*", which matches any concatenated text containing abc.
                text = "*" + text + "*";
                if (! this.DataBand.Columns.Exists("ts_concat_col")) return;
                this.AssureConcatCol();
                UltraGridColumn col = this.DataBand.Columns["ts_concat_col"];
                if (col == null) return;
                // The condition is placed on the concatenated column, so a single pattern is
                // tested against the text of all visible columns together.
                this.DataBand.ColumnFilters[col].FilterConditions.Add(FilterComparisionOperator.Like, text);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } finally {
                // Runs in finally so the find box colours are refreshed on every exit path,
                // including early returns and exceptions.
                this.UpdateFilterHint();
            } 
        }
        
        public void UpdateFilterHint()
        {
            try {
                if (! this.EnableFindFilter) return;
                Color backwell = SystemColors.Window;
                Color forewell = SystemColors.WindowText;
                string text = this.Tab.Dockable.FindTextBox.Text;
                // Red on white means search text is present and rows exist but none pass the
                // filter; yellow on black means at least one row passes. Without search text or
                // without rows, the system window colours are restored.
                if (
                    this.Rows.FilteredInRowCount < 1 
                    && text != null && text.Length > 0
                    && this.Rows.Count > 0
                    ) {
                    backwell = Color.Red;
                    forewell = Color.White;
                } else if (
                    this.Rows.FilteredInRowCount >= 1 
                    && text != null && text.Length > 0
                    && this.Rows.Count > 0
                    ) {
                    backwell = Color.Yellow;
                    forewell = Color.Black;
                }
                this.Tab.Dockable.FindTextBox.BackColor = backwell;
                this.Tab.Dockable.FindTextBox.ForeColor = forewell;
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }

        public void AssureConcatCol()
        {
            try {
                if (! this.EnableFindFilter) return;
                // Adding the column only when missing keeps repeated calls from creating a
                // duplicate key.
                if (this.DataBand.Columns.Exists("ts_concat_col")) return;
                this.DataBand.Columns.Add("ts_concat_col");
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }
        
        public void UpdateConcatRow(UltraGridRow row)
        {
            try {
                if (! this.EnableFindFilter) return;
                // Resolves the row's item through its guid cell; UpdateConcatRow(item, row) does
                // nothing if the item or row is null.
                Item item = this.ItemFromRow(row);
                this.UpdateConcatRow(item, row);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }
        
        public void UpdateConcatRow(Item item)
        {
            try {
                if (! this.EnableFindFilter) return;
                // Uses the guid hash, so an item whose row has not been initialized yet is
                // skipped.
                UltraGridRow row = this.RowFromItem(item);
                this.UpdateConcatRow(item, row);
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }
        
        public void UpdateConcatRow(Item item, UltraGridRow row)
        {
            try {
                if (! this.EnableFindFilter) return;
                if (item == null) return;
                if (row == null) return;
                // Joins the display text of every visible column except the concatenated column
                // itself, each followed by a space. For example, cells "Alpha" and "42" give
                // "Alpha 42 ", so a filter like "*pha 4*" can match across the boundary between
                // columns.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (UltraGridCell cell in row.Cells) {
                    if (cell.Column.Hidden) continue;
                    if (cell.Column.Key.Equals("ts_concat_col")) continue;
                    // Uses the formatted display text, not the raw cell value, so searches match
                    // what the user sees.
                    string cell_text = UtilUI.FigureCellDisplayText(
                        this.Root, item.Container, this.ViewMgr.SchemaDisp, cell
                        );
                    if (cell_text == null) cell_text = "";
                    sb.Append(cell_text);
                    sb.Append(" ");
                }
                this.AssureConcatCol();
                row.Cells["ts_concat_col"].Value = sb.ToString();
                // Refreshes the find box colours because the changed text may move the row into or
                // out of the current filter.
                this.UpdateFilterHint();
            } catch (Exception ex) { 
                Diag.LogException(ex); 
            } 
        }
	}
}

/*
 * Drives an Infragistics UltraGrid list view for one tab. Init registers this object with the grid
 * as both its behavior and its draw filter. Refresh binds the grid to the DataSet table named by
 * BindingTableResStr and applies the layout. It then shows or hides each row by its item and
 * reselects and scrolls to the requested guids. Most getters chain through the tab and view
 * manager and return null when any link is missing, and Sanity gates the methods that touch data.
 * Most methods catch and log their own exceptions instead of throwing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Galdero.Util;

namespace Galdero.Util
{
/// <summary>
/// Implements IUIElementDrawFilter, so once Init sets Grid.DrawFilter the grid calls
/// GetPhasesToFilter and DrawElement while painting.
/// </summary>
public abstract class GridListBehaviorBase : IUIElementDrawFilter
	{
	#region AbstractsVirtuals
	/// <summary>
	/// Names both the DataSet table that BindingTable returns and the item type DoEdit accepts; a
	/// null or empty value makes DoEdit return null.
	/// </summary>
	public abstract string BindingTableResStr { get; }
	#endregion

	#region Properties
	public ITab Tab { get { return _tab; } }
	public UltraGridEx Grid { get { return _grid; } }
	/// <summary>
	/// Root and ViewMgr come from the tab, so both stay null until Init has stored a tab.
	/// </summary>
	protected AppRoot Root { get { if (_tab == null) return null; else return _tab.Root; } }
	protected ViewMgrBase ViewMgr { get { if (_tab == null) return null; else return _tab.ViewMgr; } }
	/// <summary>
	/// UserItems is the default source for DataStore, DS and FindItem; overriding it redirects all
	/// three.
	/// </summary>
	protected virtual IDataStore UserItems { get { if (ViewMgr == null) return null; else return ViewMgr.UserItems; } }
	protected virtual IDataStore ConfigItems { get { if (ViewMgr == null) return null; else return ViewMgr.ConfigItems; } }
	protected UltraGridLayout Layout { get { if (Grid == null) return null; else return Grid.DisplayLayout; } }
	protected virtual DataSet DS { get { if (UserItems == null) return null; else return UserItems.RawDS; } }
	public virtual IDataStore DataStore { get { return UserItems; } }
	/// <summary>
	/// Any exception the grid throws while fetching its band is logged and turned into null.
	/// </summary>
	public virtual UltraGridBand DataBand { get { try { if (Grid == null) return null; return Grid.DataBand; } catch (Exception e) { Diag.LogException(e); return null; } } }
	#endregion

	#region OverridesVirtuals
	/// <summary>
	/// Stores the tab and grid only when both are non-null; otherwise it returns and leaves any
	/// earlier state in place. The "as" cast sets Behavior to null when the derived class does not
	/// implement IGridListBehavior.
	/// </summary>
	public virtual void Init(ITab tab, UltraGridEx grid)
		{
		try
			{
			if (tab == null) return;
			if (grid == null) return;
			_tab = tab;
			_grid = grid;
			Grid.Behavior = this as IGridListBehavior;
			Grid.DrawFilter = this;
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Per-row setup for visible rows, called from UpdateRowVisible. Without an ItemBagCache (the
	/// base default) it returns before either step, so the concat row is then not updated here
	/// either.
	/// </summary>
	public virtual void InitRow(Item item, UltraGridRow row)
		{
		try
			{
			if (ItemBagCache == null) return;
			ItemBagCache.HandleRow(item, row);
			if (!Grid.EnableFindFilter) return;
			Grid.UpdateConcatRow(item, row);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// True only when root, view manager, tab, dataset and data store all exist and the document
	/// manager reports a user document; any exception counts as false. Refresh uses it to choose
	/// between binding BindingTable and clearing the data source.
	/// </summary>
	protected virtual bool Sanity
		{
		get
			{
			try
				{
				if (Root == null) return false;
				if (ViewMgr == null) return false;
				if (Tab == null) return false;
				if (DS == null) return false;
				if (DataStore == null) return false;
				if (!Root.DocMgr.HasUserDoc) return false;
				return true;
				}
			catch (Exception e) { Diag.LogException(e); return false; }
			}
		}
	/// <summary>
	/// Refresh calls this after every rebinding; the base does nothing, so column setup such as
	/// DefaultLayout_Pre and FormatColumn calls belongs in overrides.
	/// </summary>
	public virtual void DefaultLayout()
		{
		}
	/// <summary>
	/// Applies the grid-wide look. When Sanity fails, or the band is missing or has no columns, it
	/// returns early, and the later color, alpha and scroll settings are skipped as well.
	/// </summary>
	protected virtual void DefaultLayout_Appearance()
		{
		try
			{
			if (!Sanity) return;
			Layout.AutoFitColumns = true;
			Layout.Appearance.FontData.SizeInPoints = 8f;
			Layout.ViewStyle = ViewStyle.SingleBand;
			Layout.Appearance.TextHAlign = HAlign.Left;

			if (DataBand == null) return;
			if (DataBand.Columns.Count < 1) return;
			DataBand.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
			DataBand.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.Horizontal;
			DataBand.Override.CellClickAction = CellClickAction.RowSelect;
			DataBand.Override.RowSelectors = DefaultableBoolean.False;
			DataBand.Override.HeaderClickAction = HeaderClickAction.SortMulti;
			DataBand.Override.AllowRowFiltering = DefaultableBoolean.False;
			DataBand.Override.TipStyleCell = TipStyle.Hide;
			DataBand.Override.TipStyleScroll = TipStyle.Hide;
			DataBand.Override.TipStyleRowConnector = TipStyle.Hide;
			DataBand.UseRowLayout = false;
			DataBand.Override.RowSpacingAfter = 0;
			DataBand.Override.RowSpacingBefore = 0;

			Layout.Appearance.BackColor = Color.White;
			Layout.Appearance.BackColorAlpha = Alpha.UseAlphaLevel;
			// Alpha level 30 applies to every appearance set to UseAlphaLevel, which keeps those
			// parts mostly see-through so the background image shows behind the rows.
			Layout.Appearance.AlphaLevel = 30;
			Layout.Override.RowAppearance.AlphaLevel = 30;
			// The image is fetched once and cached in _bgimg; later layouts reuse it.
			if (_bgimg == null) _bgimg = GetBackgroundImage();
			Layout.Appearance.ImageBackground = _bgimg;
			Layout.Appearance.ImageBackgroundAlpha = Alpha.Opaque;
			Layout.Appearance.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
			Layout.Override.RowAppearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			Layout.Override.RowAppearance.BackColorAlpha = Alpha.Opaque;
			Layout.Override.RowAppearance.BorderColor = Color.White;
			Layout.Override.RowAppearance.BorderAlpha = Alpha.Opaque;
			Layout.Override.CellAppearance.BorderAlpha = Alpha.Opaque;
			Layout.Override.SelectedRowAppearance.BackColorAlpha = Alpha.UseAlphaLevel;
			Layout.Override.SelectedRowAppearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			Layout.Override.SelectedCellAppearance.BorderAlpha = Alpha.Transparent;
			Layout.Override.HeaderAppearance.BackColorAlpha = Alpha.UseAlphaLevel;
			Layout.Override.HeaderAppearance.BorderAlpha = Alpha.UseAlphaLevel;
			Layout.Override.HeaderAppearance.ThemedElementAlpha = Alpha.UseAlphaLevel;
			Layout.Override.HeaderAppearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			Layout.Override.HeaderAppearance.BackColor = Color.FromArgb(212, 208, 200);
			Layout.ScrollBarLook.Appearance.BackColorAlpha = Alpha.UseAlphaLevel;
			Layout.ScrollBarLook.Appearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			Layout.CaptionAppearance.BackColorAlpha = Alpha.UseAlphaLevel;
			Layout.CaptionAppearance.ForegroundAlpha = Alpha.UseAlphaLevel;
			Layout.ScrollStyle = ScrollStyle.Immediate;
			Layout.Scrollbars = Scrollbars.Vertical;
			Layout.ScrollBarLook.ScrollBarArrowStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle.OneAtEachEnd;
			Layout.ScrollBarLook.MinMaxButtonsVisible = true;
			// Level 255 keeps the scroll bars fully opaque even though their appearance uses the
			// alpha level.
			Layout.ScrollBarLook.Appearance.AlphaLevel = 255;

			Layout.PriorityScrolling = true;
			// A single row scroll region is the one MakeVisible reaches through
			// ActiveRowScrollRegion.
			Layout.MaxRowScrollRegions = 1;

			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Without an ItemBagCache the huge variant of the image is used, and with one the large
	/// variant; both are keyed by Name. Returns null on error, which leaves the grid without a
	/// background image.
	/// </summary>
	protected virtual Image GetBackgroundImage()
		{
		try
			{
			if (ItemBagCache == null) return UtilUI.GridListHugeImage(this.Root, Name);
			else return UtilUI.GridListLargeImage(this.Root, Name);
			}
		catch (Exception e) { Diag.LogException(e); return null; }
		}
	/// <summary>
	/// Created on first use and then shared by every column. It reads ViewMgr.SchemaDisp, so
	/// ViewMgr must exist by then; DefaultLayout_Pre only reaches it after Sanity has passed.
	/// </summary>
	protected virtual IComparer CellComparer
		{
		get
			{
			if (_cellcomparer == null)
				_cellcomparer = new CellComparerBase(Root, DataStore, ViewMgr.SchemaDisp);
			return _cellcomparer;
			}
		}
	/// <summary>
	/// The order matters here. The concat column is ensured first so that it is among the band's
	/// columns when captions are set. Hiding every column comes next, so overrides must unhide each
	/// column they want through FormatColumn or FormatRowLayout. Last, every column gets the shared
	/// sort comparer.
	/// </summary>
	protected virtual void DefaultLayout_Pre()
		{
		try
			{
			if (!Sanity) return;
			Grid.AssureConcatCol();
			DefaultLayout_Appearance();
			Grid.UpdateColumnCaptions(Root, DataBand);
			HideColumns();
			foreach (UltraGridColumn column in DataBand.Columns)
				column.SortComparer = CellComparer;
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Hides every column of the data band; does nothing when Sanity fails.
	/// </summary>
	protected void HideColumns()
		{
		try
			{
			if (!Sanity) return;
			foreach (UltraGridColumn column in DataBand.Columns)
				column.Hidden = true;
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// An empty key is ignored, and any error from the column lookup is logged. For example,
	/// FormatColumn("name", false, 0, 120) shows that column in the first position with width 120.
	/// </summary>
	protected void FormatColumn(string str_column_key, bool hidden, int visible_position, int width)
		{
		try
			{
			if ((str_column_key == null) || (str_column_key.Length < 1)) return;
			UltraGridColumn col = DataBand.Columns[str_column_key];
			if (col == null) return;
			col.Hidden = hidden;
			col.Header.VisiblePosition = visible_position;
			col.Width = width;
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Always unhides the column and sets its origin and spans. A negative label_span, weight_x or
	/// weight_y leaves that setting unchanged. For example, (col, -1, 0, 1, 2, 1, 1, -1) places col
	/// at x 0, y 1, two cells wide, with weight_x 1, and keeps its label span and weight_y.
	/// </summary>
	protected virtual void FormatRowLayout(UltraGridColumn col, int label_span, int origin_x, int origin_y, int span_x, int span_y, int weight_x, int weight_y)
		{
		try
			{
			if (col == null) return;
			col.Hidden = false;
			col.RowLayoutColumnInfo.OriginX = origin_x;
			col.RowLayoutColumnInfo.OriginY = origin_y;
			col.RowLayoutColumnInfo.SpanX = span_x;
			col.RowLayoutColumnInfo.SpanY = span_y;
			if (label_span >= 0) col.RowLayoutColumnInfo.LabelSpan = label_span;
			if (weight_x >= 0) col.RowLayoutColumnInfo.WeightX = weight_x;
			if (weight_y >= 0) col.RowLayoutColumnInfo.WeightY = weight_y;
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Writes band and column counts to the diagnostic log, then the caption and key of each column
	/// whose index is below the bound column count.
	/// </summary>
	protected void DebugInfo()
		{
		try
			{
			Diag.LogLine("# of bands:  " + Layout.Bands.Count);
			Diag.LogLine("# of columns:  " + DataBand.Columns.Count);
			Diag.LogLine("bound # of columns:  " + DataBand.Columns.BoundColumnsCount);
			Diag.LogLine("unbound # of columns:  " + DataBand.Columns.UnboundColumnsCount);
			for (int i = 0; i < DataBand.Columns.BoundColumnsCount; i += 1)
				{
				UltraGridColumn column = DataBand.Columns[i];
				Diag.LogLine("Column " + i + "Caption:  " + column.Header.Caption + "   Key:  " + column.Key);
				}
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// While true, the main Refresh overload returns at once; Remove sets it so a batch of removals
	/// ends in a single refresh.
	/// </summary>
	public virtual bool DisableRefresh { get { return _disable_refresh; } set { _disable_refresh = value; } }
	public virtual void Refresh(int millisecs)
		{
		try { Refresh(null, millisecs, false); }
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Below 1 ms the refresh runs at once. Otherwise a Forms timer is started, and further calls
	/// are ignored while it is pending, so the first caller's selection and scroll flag win. For
	/// example, Refresh(a, 200, true) followed by Refresh(b, 200, false) within 200 ms refreshes
	/// once, selecting a and scrolling to it.
	/// </summary>
	public virtual void Refresh(string[] sel_guids, int millisecs, bool scroll_to_sel)
		{
		try
			{
			if (millisecs < 1) { Refresh(sel_guids, scroll_to_sel); return; }
			if (_timer != null) return;
			_refresh_sel_guids = sel_guids;
			_refresh_scroll_to_sel = scroll_to_sel;
			_timer = new Timer();
			_timer.Interval = millisecs;
			_timer.Tick += new EventHandler(TriggerRefresh);
			_timer.Start();
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// A Forms timer keeps ticking until stopped, so disposing it makes the refresh one-shot.
	/// Clearing the field lets a later delayed Refresh start a new timer. The saved arguments are
	/// cleared after use.
	/// </summary>
	protected void TriggerRefresh(object sender, EventArgs ea)
		{
		try
			{
			_timer.Dispose();
			_timer = null;
			Refresh(_refresh_sel_guids, _refresh_scroll_to_sel);
			_refresh_sel_guids = null;
			_refresh_scroll_to_sel = false;
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	public virtual void Refresh()
		{
		try { Refresh(null, false); }
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// The cursor is saved so that finally can restore it on every path. The item cache is marked
	/// dirty before the grid checks, even if nothing else runs. Without Sanity the data source is
	/// set to null, which empties the grid, for example when no user document is open. Layout, row
	/// visibility and selection then follow in that order.
	/// </summary>
	public virtual void Refresh(string[] sel_guids, bool scroll_to_sel)
		{
		Cursor cursor = Cursor.Current;
		try
			{
			if (DisableRefresh) return;
			Cursor.Current = Cursors.WaitCursor;

			if (ItemBagCache != null)
				ItemBagCache.Dirty = true;
			if (Grid == null) return;
			if (Root == null) return;
			if (Root.DocMgr == null) return;
			if (Sanity)
				Grid.DataSource = BindingTable;
			else
				Grid.DataSource = null;
			DefaultLayout();
			UpdateRowsVisible();
			SelectAndScroll(sel_guids, scroll_to_sel);
			}
		catch (Exception e) { Diag.LogException(e); }
		finally { Cursor.Current = cursor; }
		}
	/// <summary>
	/// Does nothing for a null or empty list. Scrolls only when asked, and the elapsed time is
	/// logged only on that path.
	/// </summary>
	protected void SelectAndScroll(string[] sel_guids, bool scroll_to_sel)
		{
		try
			{
			DateTime d0 = DateTime.Now;
			if ((sel_guids == null) || (sel_guids.Length < 1)) return;
			Grid.SelectGuids(sel_guids);
			if (!scroll_to_sel) return;
			MakeVisible(sel_guids);
			Diag.LogTimeElapsed(d0, "SelectAndScroll");
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Rebuilds the grid's row-to-guid mapping from scratch. Rows whose mapping yields no guid are
	/// skipped. When FindItem returns null, UpdateRowVisible returns without changing that row's
	/// hidden state.
	/// </summary>
	public void UpdateRowsVisible()
		{
		Cursor cursor = Cursor.Current;
		try
			{
			Cursor.Current = Cursors.WaitCursor;

			Grid.ClearUIMappings();
			for (int idx = 0; idx < Grid.Rows.Count; idx += 1)
				{
				UltraGridRow row = Grid.Rows[idx];
				string guid = Grid.SetUIMapping(row);
				if ((guid != null) && (guid.Length >= 1))
					{
					Item pp = FindItem(guid);
					UpdateRowVisible(pp, row);
					Grid.UpdateConcatRow(row);
					}
				}
			}
		catch (Exception e) { Diag.LogException(e); }
		finally { Cursor.Current = cursor; }
		}
	/// <summary>
	/// Resolves the row's item through the grid and then applies the same visibility rule as the
	/// two-argument overload.
	/// </summary>
	public void UpdateRowVisible(UltraGridRow row)
		{
		try
			{
			if (row == null) return;
			Item item = Grid.ItemFromRow(row);
			UpdateRowVisible(item, row);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// A row is hidden when its item's DisplayableHint is false, and a hidden row is also
	/// deselected so it does not stay in the selection. Visible rows go through InitRow.
	/// </summary>
	public void UpdateRowVisible(Item item, UltraGridRow row)
		{
		try
			{
			if (item == null) return;
			if (row == null) return;
			bool hide = !item.DisplayableHint;
			row.Hidden = hide;
			if (hide) { if (row.Selected) row.Selected = false; }
			else InitRow(item, row);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	#endregion

	#region DragDrop
	/// <summary>
	/// Data format key that UtilUI.ValidDea checks on incoming drags.
	/// </summary>
	public virtual string DragDropKey { get { return "ts_ddkey_grid_default"; } }
	/// <summary>
	/// While this stays false, ValidDea rejects every drop; a pane must return true to accept
	/// drops.
	/// </summary>
	public virtual bool TargetPane { get { return false; } }
	public virtual bool ScrollBumping { get { return false; } }
	/// <summary>
	/// list stays null unless the drag is accepted. AllowedEffect must equal Move or Copy exactly,
	/// so a combined Move|Copy value matches neither comparison and is rejected.
	/// </summary>
	public virtual bool ValidDea(DragEventArgs dea, out string list)
		{
		list = null;
		try
			{
			if (dea == null) return false;
			if (!TargetPane) return false;
			if ((dea.AllowedEffect != DragDropEffects.Move) && (dea.AllowedEffect != DragDropEffects.Copy)) return false;
			return UtilUI.ValidDea(dea, DragDropKey, out list);
			}
		catch (Exception e) { Diag.LogException(e); return false; }
		}
	/// <summary>
	/// Acts only when the tab is an EditTabWithList. The list is a comma-separated string of guids,
	/// trimmed and split before being added to the tab's list.
	/// </summary>
	public virtual void HandleDroppedGuids(DragEventArgs dea, string list)
		{
		try
			{
			EditTabWithList tab_e = this.Tab as EditTabWithList;
			if (tab_e == null) return;
			if (dea == null) return;
			if ((list == null) || (list.Length < 1)) return;
			string[] guids = UtilMisc.TrimAndSplitComma(list);
			if ((guids == null) || (guids.Length < 1)) return;

			tab_e.AddToList(guids, false);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	#endregion

	#region SelectAllEtc
	/// <summary>
	/// Requires at least one row and at least one visible row.
	/// </summary>
	public virtual bool CanSelectAll()
		{
		try
			{
			if (Grid == null) return false;
			if (Grid.Rows.Count < 1) return false;
			if (Grid.Rows.VisibleRowCount < 1) return false;
			return true;
			}
		catch (Exception e) { Diag.LogException(e); return false; }
		}
	/// <summary>
	/// Walks rows by visible index, so hidden rows are never selected. The wait cursor is shown
	/// before the check and restored in finally.
	/// </summary>
	public virtual void SelectAll()
		{
		Cursor cursor = Cursor.Current;
		try
			{
			Cursor.Current = Cursors.WaitCursor;
			if (!CanSelectAll()) return;
			for (int idx = 0; idx < Grid.Rows.VisibleRowCount; idx += 1)
				{
				UltraGridRow row = Grid.Rows.GetRowAtVisibleIndex(idx);
				if (row != null) row.Selected = true;
				}
			}
		catch (Exception e) { Diag.LogException(e); }
		finally { Cursor.Current = cursor; }
		}
	public virtual void DoPaste(string[] guids)
		{
		try
			{
			PasteHelper.PasteGridMultiSel(Root, this as IGridListBehavior, guids);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Works only when a subclass supplies both NonModalEditCmd and BindingTableResStr. The item
	/// comes from the hint, or else from the grid's active item. Its ItemType must equal the table
	/// name, so that name also serves as the item type. The section-activate event is fired before
	/// the selection is broadcast to the tab.
	/// </summary>
	public virtual object DoEdit(object hint)
		{
		try
			{
			if (NonModalEditCmd == null || NonModalEditCmd.Length < 1) return null;
			if (BindingTableResStr == null || BindingTableResStr.Length < 1) return null;
			Item item = hint as Item;
			if (item == null) item = Grid.ActiveItem;
			if (item == null) return null;
			if (!item.ItemType.Equals(BindingTableResStr)) return null;
			ViewMgr.Events.FireEvent(Tab.ViewPaneInfo, "ft_section_activate", NonModalEditCmd, true);
			Tab.BroadcastSel(item);
			return item;
			}
		catch (Exception e) { Diag.LogException(e); return null; }
		}
	#endregion

	#region Filters
	/// <summary>
	/// Returns one string per filter condition on the column, for example an array of two for two
	/// conditions. Returns null when the column, its filter or any conditions are missing, and a
	/// null condition leaves a null slot in the array.
	/// </summary>
	public virtual string[] GetFilters(string str_col)
		{
		try
			{
			if (str_col == null || str_col.Length < 1) return null;
			if (!DataBand.Columns.Exists(str_col)) return null;
			if (!DataBand.ColumnFilters.Exists(str_col)) return null;
			ColumnFilter filter = DataBand.ColumnFilters[str_col];
			if (filter == null) return null;
			FilterConditionsCollection fcc = filter.FilterConditions;
			if (fcc == null) return null;
			if (fcc.Count < 1) return null;
			string[] ret = new string[fcc.Count];
			for (int i = 0; i < fcc.Count; i++)
				if (fcc[i] != null)
					ret[i] = fcc[i].ToString();
			return ret;
			}
		catch (Exception e) { Diag.LogException(e); return null; }
		}
	#endregion

	#region Custom_Drawing
	/// <summary>
	/// The ControlText brush is looked up once and cached.
	/// </summary>
	protected Brush CachedBrush
		{
		get
			{
			if (_cachedbrush == null) _cachedbrush = ArtFactory.FindBrush(SystemColors.ControlText);
			return _cachedbrush;
			}
		}

	/// <summary>
	/// Only row and text elements are routed to phase hooks; every other element gets no phases, so
	/// DrawElement is never called for it.
	/// </summary>
	public virtual DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
		try
			{
			if (drawParams.Element is RowUIElement) return GetPhasesForRow(ref drawParams);
			if (drawParams.Element is TextUIElement) return GetPhasesForText(ref drawParams);
			return DrawPhase.None;
			}
		catch (Exception e) { Diag.LogException(e); return DrawPhase.None; }
		}
	/// <summary>
	/// Filters text only when it sits in an EditorWithTextUIElement whose parent is a
	/// CellUIElement. It requests BeforeDrawChildElements, the phase that WillDrawCellText
	/// requires.
	/// </summary>
	protected virtual DrawPhase GetPhasesForText(ref UIElementDrawParams drawParams)
		{
		try
			{
			if (drawParams.Element.Parent == null) return DrawPhase.None;
			if (!(drawParams.Element.Parent is EditorWithTextUIElement)) return DrawPhase.None;
			if (drawParams.Element.Parent.Parent == null) return DrawPhase.None;
			if (drawParams.Element.Parent.Parent is CellUIElement) return DrawPhase.BeforeDrawChildElements;
			return DrawPhase.None;
			}
		catch (Exception e) { Diag.LogException(e); return DrawPhase.None; }
		}
	/// <summary>
	/// The base filters no row phases, so row drawing is left to the grid.
	/// </summary>
	protected virtual DrawPhase GetPhasesForRow(ref UIElementDrawParams drawParams)
		{
		return DrawPhase.None;
		}
	#endregion

	#region GridRowStuff
	/// <summary>
	/// Looks the guid up in UserItems; any failure, including a missing UserItems, is logged and
	/// returns null.
	/// </summary>
	public virtual Item FindItem(string guid)
		{
		try { return UserItems.GetItem(guid); }
		catch (Exception e) { Diag.LogException(e); return null; }
		}
	/// <summary>
	/// Caches the Item on row.Tag and the property on cell.Tag so later paints skip the lookups.
	/// Without a tag, the item is found through the row's "guid_common_10_fkey" cell, and its props
	/// are assured before it is cached. That key column itself never gets a property. On an early
	/// return, only the outputs found so far are set.
	/// </summary>
	protected virtual void AssureItemPropTags(UltraGridCell cell, out Item item, out PropDescBase prop)
		{
		item = null;
		prop = null;
		try
			{
			item = cell.Row.Tag as Item;
			if (item == null)
				{
				string guid_item = cell.Row.Cells["guid_common_10_fkey"].Value as string;
				if (guid_item == null || guid_item.Length < 1) return;
				item = FindItem(guid_item);
				if (item == null) return;
				item.AssureProps(Root, ViewMgr.SchemaDisp);
				cell.Row.Tag = item;
				}
			prop = cell.Tag as PropDescBase;
			if (prop == null)
				{
				string str_key = cell.Column.Key;
				if ((str_key == null) || (str_key.Length < 1)) return;
				if (str_key.Equals("guid_common_10_fkey")) return;
				prop = item.Props.FindProp(str_key) as PropDescBase;
				if (prop == null) return;
				cell.Tag = prop;
				}
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Falls back to the grid's own cell text when no property resolves; otherwise uses the
	/// property's DisplayableString. Never returns null.
	/// </summary>
	protected virtual string CellDisp(UltraGridCell cell)
		{
		try
			{
			if (cell == null) return "";
			string str_disp = cell.Text;
			if (str_disp == null) str_disp = "";
			PropDescBase prop = null;
			Item item = null;
			AssureItemPropTags(cell, out item, out prop);
			if (prop == null) return str_disp;
			str_disp = prop.DisplayableString;
			if (str_disp == null) str_disp = "";
			return str_disp;
			}
		catch (Exception e) { Diag.LogException(e); return ""; }
		}
	/// <summary>
	/// True only in the BeforeDrawChildElements phase, for text inside a cell, when the display
	/// string differs from the cell value's text. For example, value "3" with display "3" returns
	/// false and the grid draws as usual, while display "High" returns true. A null value always
	/// yields true.
	/// </summary>
	protected virtual bool WillDrawCellText(DrawPhase drawPhase, ref UIElementDrawParams drawParams, out UltraGridCell cell, out string disp)
		{
		cell = null;
		disp = null;
		try
			{
			if (drawParams.Element == null) return false;
			if (drawPhase != DrawPhase.BeforeDrawChildElements) return false;
			if (!(drawParams.Element is TextUIElement)) return false;
			if (drawParams.Element.Parent == null) return false;
			if (drawParams.Element.Parent.Parent == null) return false;
			if (!(drawParams.Element.Parent.Parent is CellUIElement)) return false;
			cell = (drawParams.Element.Parent.Parent as CellUIElement).Cell;
			if (cell == null) return false;
			disp = CellDisp(cell);
			if (disp == null) disp = "";
			if (cell.Value != null && disp.Equals(cell.Value.ToString())) return false;
			return true;
			}
		catch (Exception e) { Diag.LogException(e); return false; }
		}
	/// <summary>
	/// Draws the display string into the text element's rectangle and returns true to report the
	/// phase as handled.
	/// </summary>
	protected virtual bool DrawCellText(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
		try
			{
			UltraGridCell cell = null;
			string disp = null;
			if (!WillDrawCellText(drawPhase, ref drawParams, out cell, out disp)) return false;
			if (cell == null) return false;
			if (disp == null) disp = "";
			Rectangle rect = drawParams.Element.Rect;
			drawParams.DrawString(rect, disp, false, false);
			return true;
			}
		catch (Exception e) { Diag.LogException(e); return false; }
		}
	/// <summary>
	/// Base hooks that draw nothing; DrawElement falls through to them after cell text.
	/// </summary>
	protected virtual bool WillDrawRow(DrawPhase drawPhase, ref UIElementDrawParams drawParams, out UltraGridRow row, out Item item)
		{
		row = null;
		item = null;
		return false;
		}
	protected virtual bool DrawRow(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
		return false;
		}
	/// <summary>
	/// Logs a warning when the grid's registered behavior is a different type from this filter. It
	/// then tries cell text first and row drawing second.
	/// </summary>
	public virtual bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
		try
			{
			if (GetType() != Grid.Behavior.GetType()) Diag.LogWarning("Wrong behavior being excecuted:  " + GetType().ToString() + " != " + Grid.Behavior.GetType());
			if (DrawCellText(drawPhase, ref drawParams)) return true;
			if (DrawRow(drawPhase, ref drawParams)) return true;
			return false;
			}
		catch (Exception e) { Diag.LogException(e); return false; }
		}
	#endregion

	#region Binding
	/// <summary>
	/// Null when Sanity fails or the DataSet has no table of that name.
	/// </summary>
	public virtual DataTable BindingTable
		{
		get
			{
			try
				{
				if (!Sanity) return null;
				if (!DS.Tables.Contains(BindingTableResStr)) return null;
				return DS.Tables[BindingTableResStr];
				}
			catch (Exception e) { Diag.LogException(e); return null; }
			}
		}
	/// <summary>
	/// Keys the background image and the layout file and resource names; with the null default
	/// those names are just ".bin".
	/// </summary>
	public virtual string Name { get { return null; } }
	/// <summary>
	/// True exactly when no non-modal edit command is supplied.
	/// </summary>
	public virtual bool HasModalEditor
		{
		get
			{
			if (NonModalEditCmd == null || NonModalEditCmd.Length < 1) return true;
			return false;
			}
		}
	public virtual string NonModalEditCmd { get { return null; } }
	#endregion

	#region Persistence
	/// <summary>
	/// Null by default, which skips InitRow's work and picks the huge background image.
	/// </summary>
	public virtual ItemBagCache ItemBagCache { get { return null; } }
	/// <summary>
	/// Writes to a fixed temp-folder file named Name plus ".bin".
	/// </summary>
	public virtual void SaveLayout()
		{
		try
			{
			string fname = "c:\\temp\\" + Name + ".bin";
			Layout.Save(fname);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	public virtual void SaveLayout(string fname)
		{
		try
			{
			Layout.Save(fname);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Reads the layout from the resource keyed by Name plus ".bin", the same name SaveLayout()
	/// uses for its file.
	/// </summary>
	public virtual void ReadLayout()
		{
		try
			{
			string fname = Name + ".bin";
			ReadLayoutFromRes(fname);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// Does nothing when the file is missing. The file is loaded into a separate layout, and all of
	/// its property categories are then copied into the grid's layout.
	/// </summary>
	public virtual void ReadLayoutFromFile(string fname)
		{
		try
			{
			if (!File.Exists(fname)) return;
			UltraGridLayout src = new UltraGridLayout();
			src.Load(fname, PropertyCategories.All);
			Layout.Load(src, PropertyCategories.All);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	/// <summary>
	/// The resource string holds a base64 form of a saved layout; a null or empty string leaves the
	/// layout unchanged. The decoded bytes are read through a read-only stream.
	/// </summary>
	public virtual void ReadLayoutFromRes(string res)
		{
		try
			{
			string str = Root.ResStr(res);
			if (str == null) return;
			if (str.Length < 1) return;
			byte[] data = UtilIO.FromBase64(str);
			MemoryStream stream = new MemoryStream(data, 0, data.Length, false);
			if (stream == null) return;
			UltraGridLayout src = new UltraGridLayout();
			src.Load(stream, PropertyCategories.All);
			Layout.Load(src, PropertyCategories.All);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	#endregion

	#region CutPasteCopyDelete
	/// <summary>
	/// Only No cancels a delete in RemoveSelectedGuids, so the default Yes, and any other result,
	/// proceeds.
	/// </summary>
	public virtual DialogResult ThrowDeleteWarning()
		{
		return DialogResult.Yes;
		}
	/// <summary>
	/// The grid reports the selected guids, whether they can be removed, and the row to select
	/// afterwards. The selection is cleared before Remove so removed rows do not stay selected. The
	/// guids are returned as a data object in both the delete and the cut case.
	/// </summary>
	public IDataObject RemoveSelectedGuids(bool deleting, bool select_next)
		{
		try
			{
			if (Grid == null) return null;
			UltraGridRow gr_select_next = null;
			bool can_remove;
			bool can_copy;
			string[] guids = Grid.GetSelectedItemGuids(out can_remove, out can_copy, out gr_select_next);
			if (!can_remove) return null;
			if (guids == null || guids.Length < 1) return null;
			DialogResult result;
			if (deleting)
				{
				result = ThrowDeleteWarning();
				if (result == DialogResult.No) return null;
				}
			Grid.Selected.Rows.Clear();
			Remove(guids, deleting);
			if (select_next && (gr_select_next != null))
				{
				gr_select_next.Selected = true;
				gr_select_next.Activate();
				}
			IDataObject ido = ItemClip.Arr2DataObj(guids);
			return ido;
			}
		catch (Exception e) { Diag.LogException(e); return null; }
		}
	/// <summary>
	/// Marks each found item Removed and purges it too when purge is set; unknown guids are
	/// skipped. Refresh is suppressed during the loop and run once in finally, even after an
	/// exception, while the grid's layout stays suspended until then.
	/// </summary>
	public virtual void Remove(string[] guids, bool purge)
		{
		try
			{
			if (Grid == null) return;
			Grid.SuspendLayout();
			DisableRefresh = true;
			foreach (string guid in guids)
				{
				Item item = FindItem(guid);
				if (item != null)
					{
					item.Removed = true;
					if (purge) item.Purge();
					}
				}
			}
		catch (Exception e)
			{ Diag.LogException(e); }
		finally
			{
			DisableRefresh = false;
			this.Refresh();
			Grid.ResumeLayout(true);
			}
		}
	#endregion

	#region GridListColors
	/// <summary>
	/// Cell borders take the row's back color and alpha so that cell lines blend into the row.
	/// </summary>
	public virtual void SetRowColors(UltraGridRow row, Color text, Color bg, Color unused, Color border)
		{
		try
			{
			row.Appearance.BackColor = bg;
			row.Appearance.ForeColor = text;
			row.Appearance.BorderColor = border;
			foreach (UltraGridCell cell in row.Cells)
				{
				cell.Appearance.BorderColor = row.Appearance.BackColor;
				cell.Appearance.BorderAlpha = row.Appearance.BackColorAlpha;
				}
			}
		catch (Exception e)
			{ Diag.LogException(e); }
		}
	#endregion

	#region IdleProcessing
	/// <summary>
	/// Empty hook; the base does no idle work.
	/// </summary>
	public virtual void HandleIdleEvent()
		{
		}
	#endregion

	#region FindFilter
	protected string _findfilter = "";
	/// <summary>
	/// A null value becomes "", and every set pushes the filter to the grid, even when it is
	/// unchanged.
	/// </summary>
	public string FindFilter { get { return _findfilter; } set { _findfilter = value; if (_findfilter == null) _findfilter = ""; FindFilterChanged(); } }
	public void FindFilterChanged()
		{
		try
			{
			if (Grid == null) return;
			Grid.SetFindFilter(FindFilter);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	#endregion

	#region SelectAndMakeVisible
	/// <summary>
	/// Ranks rows for MakeVisible by their grid index; -1 for a null row excludes it.
	/// </summary>
	protected virtual int RowIdx(string guid, UltraGridRow row)
		{
		try
			{
			if (row == null) return -1;
			return row.Index;
			}
		catch (Exception e) { Diag.LogException(e); return -1; }
		}
	/// <summary>
	/// Scrolls to the visible row with the lowest rank, that is the top-most one. For example,
	/// ranks 12, 5 and 9 scroll row 5 into view. On a tie the first row found is kept, and hidden
	/// or unknown rows are skipped.
	/// </summary>
	public void MakeVisible(string[] guids)
		{
		try
			{
			if (guids == null || guids.Length < 1) return;
			UltraGridRow highest_row = null;
			int highest_idx = int.MaxValue;
			foreach (string guid in guids)
				{
				if (guid == null || guid.Length < 1) continue;
				UltraGridRow row = Grid.RowFromGuid(guid);
				if (row == null) continue;
				if (row.Hidden) continue;
				int iidx = RowIdx(guid, row);
				if (iidx < 0) continue;
				if (iidx >= highest_idx) continue;
				highest_row = row;
				highest_idx = iidx;
				}
			if (highest_row == null) return;
			Grid.ActiveRowScrollRegion.ScrollRowIntoView(highest_row);
			}
		catch (Exception e) { Diag.LogException(e); }
		}
	#endregion

	public virtual string CanFindRefResStr { get { return "ts_menu_editfindref"; } }

	#region Members
	/// <summary>
	/// _tab and _grid are set only by Init. _timer is non-null while a delayed refresh is pending,
	/// and the two _refresh fields hold that refresh's arguments.
	/// </summary>
	protected ITab _tab = null;
	protected UltraGridEx _grid = null;
	protected System.Drawing.Image _bgimg = null;
	protected IComparer _cellcomparer = null;
	public  bool _disable_refresh = false;
	protected Timer _timer = null;
	protected string[] _refresh_sel_guids = null;
	protected bool _refresh_scroll_to_sel = false;
	protected Brush _cachedbrush = null;
	#endregion
	}
}

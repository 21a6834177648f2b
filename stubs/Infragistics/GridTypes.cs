// Stand-in for the vendor WinForms grid (the layout, band, column, row, cell, filter and selection
// objects), written from the project's callers only. The grid control itself is in GridData.cs/GridView.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public class LayoutsCollection
	{
		readonly List<UltraGridLayout> _list = new List<UltraGridLayout>();
		public void Add(UltraGridLayout l) { _list.Add(l); }
	}

	public class Selected { internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); } public SelectedRowsCollection Rows { get; private set; } }

	public class RowScrollRegion
	{
		readonly UltraGrid _grid;
		internal RowScrollRegion(UltraGrid grid) { _grid = grid; }
		public void Scroll(RowScrollAction a)
		{
			int page = _grid.RowsPerPage;
			switch (a) {
				case RowScrollAction.LineUp: _grid.ScrollTo(_grid.TopIndex - 1); break;
				case RowScrollAction.LineDown: _grid.ScrollTo(_grid.TopIndex + 1); break;
				case RowScrollAction.PageUp: _grid.ScrollTo(_grid.TopIndex - page); break;
				case RowScrollAction.PageDown: _grid.ScrollTo(_grid.TopIndex + page); break;
			}
		}
		public void ScrollRowIntoView(UltraGridRow r)
		{
			int vi = r == null ? -1 : r.VisibleIndex;
			if (vi < 0) return;
			if (vi < _grid.TopIndex) _grid.ScrollTo(vi);
			else if (vi >= _grid.TopIndex + _grid.RowsPerPage) _grid.ScrollTo(vi - _grid.RowsPerPage + 1);
		}
	}

	/// <summary>All rows of the band in display order, hidden and filtered-out ones included.</summary>
	public class RowsCollection
	{
		readonly UltraGrid _grid;
		internal RowsCollection(UltraGrid grid) { _grid = grid; }
		public int Count { get { return _grid.SortedRows.Count; } }
		public int VisibleRowCount { get { return _grid.VisibleRows.Count; } }
		public int FilteredInRowCount { get { _grid.EnsureVisible(); return _grid.FilteredIn; } }
		public UltraGridRow this[int i] { get { return _grid.SortedRows[i]; } }
		public UltraGridRow GetRowAtVisibleIndex(int i)
		{
			List<UltraGridRow> vis = _grid.VisibleRows;
			return i >= 0 && i < vis.Count ? vis[i] : null;
		}
	}

	public class UltraGridLayout
	{
		internal readonly UltraGrid Grid;
		readonly BandsCollection _bands = new BandsCollection();
		readonly UltraGridOverride _override = new UltraGridOverride();
		readonly ScrollBarLook _sbl = new ScrollBarLook();
		Appearance _app, _caption;
		UIElement _root;

		public UltraGridLayout() { }
		internal UltraGridLayout(UltraGrid grid) { Grid = grid; }

		public Appearance Appearance { get { return _app ?? (_app = new Appearance()); } set { _app = value; } }
		public Appearance CaptionAppearance { get { return _caption ?? (_caption = new Appearance()); } set { _caption = value; } }
		public bool AutoFitColumns { get; set; }
		public BandsCollection Bands { get { return _bands; } }
		public UltraGridOverride Override { get { return _override; } }
		public ScrollBarLook ScrollBarLook { get { return _sbl; } }
		// Layout files are not kept by this stand-in: loading and saving leave everything as it is.
		public void Load(UltraGridLayout l, PropertyCategories c) { }
		public void Load(System.IO.Stream s, PropertyCategories c) { }
		public void Load(string f, PropertyCategories c) { }
		public void Save(string f) { }
		public int MaxRowScrollRegions { get; set; }
		public bool PriorityScrolling { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public Scrollbars Scrollbars { get; set; }
		public ViewStyle ViewStyle { get; set; }
		// The element tree of the grid's client area, rebuilt from the current rows on each use.
		public UIElement UIElement { get { return _root ?? (_root = Grid == null ? new UIElement() : new GridUIElement(Grid)); } }
	}

	internal class GridUIElement : UIElement
	{
		readonly UltraGrid _grid;
		internal GridUIElement(UltraGrid grid) { _grid = grid; }
		internal override void VerifyChildren() { _grid.BuildElements(this); }
	}

	internal class HeaderUIElement : UIElement { internal readonly UltraGridColumn Column; internal HeaderUIElement(UltraGridColumn col) { Column = col; } }

	public class ScrollBarLook
	{
		Appearance _app;
		public Appearance Appearance { get { return _app ?? (_app = new Appearance()); } set { _app = value; } }
		public bool MinMaxButtonsVisible { get; set; } public Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle ScrollBarArrowStyle { get; set; }
	}

	public class UltraGridOverride
	{
		Appearance _cell, _header, _row, _selCell, _selRow;
		public AllowColSwapping AllowColSwapping { get; set; }
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public RowLayoutSizing AllowRowLayoutCellSizing { get; set; }
		public RowLayoutSizing AllowRowLayoutLabelSizing { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public int RowSpacingAfter { get; set; }
		public int RowSpacingBefore { get; set; }
		public Appearance CellAppearance { get { return _cell ?? (_cell = new Appearance()); } set { _cell = value; } }
		public Appearance HeaderAppearance { get { return _header ?? (_header = new Appearance()); } set { _header = value; } }
		public Appearance RowAppearance { get { return _row ?? (_row = new Appearance()); } set { _row = value; } }
		public Appearance SelectedCellAppearance { get { return _selCell ?? (_selCell = new Appearance()); } set { _selCell = value; } }
		public Appearance SelectedRowAppearance { get { return _selRow ?? (_selRow = new Appearance()); } set { _selRow = value; } }
		public TipStyle TipStyleCell { get; set; }
		public TipStyle TipStyleRowConnector { get; set; }
		public TipStyle TipStyleScroll { get; set; }
	}

	public class BandsCollection
	{
		internal readonly List<UltraGridBand> List = new List<UltraGridBand>();
		public int Count { get { return List.Count; } }
		public UltraGridBand this[int i] { get { return List[i]; } }
	}

	public class UltraGridBand
	{
		internal readonly UltraGridLayout OwnerLayout;
		readonly BandHeader _header = new BandHeader();
		readonly UltraGridOverride _override = new UltraGridOverride();
		bool _useRowLayout;

		internal UltraGridBand(UltraGridLayout layout)
		{
			OwnerLayout = layout;
			ColHeadersVisible = true;
			Columns = new ColumnsCollection(this);
			ColumnFilters = new ColumnFiltersCollection(this);
			SortedColumns = new SortedColumnsCollection(this);
		}
		internal UltraGrid Grid { get { return OwnerLayout.Grid; } }

		public bool ColHeadersVisible { get; set; }
		public bool HeaderVisible { get; set; }
		public BandHeader Header { get { return _header; } }
		public ColumnFiltersCollection ColumnFilters { get; private set; }
		public ColumnsCollection Columns { get; private set; }
		public UltraGridLayout Layout { get { return OwnerLayout; } }
		public UltraGridOverride Override { get { return _override; } }
		public LabelPosition RowLayoutLabelPosition { get; set; }
		public SortedColumnsCollection SortedColumns { get; private set; }
		public bool UseRowLayout { get { return _useRowLayout; } set { _useRowLayout = value; Grid.Invalidate(); } }

		// Shown columns in reading order: by row-layout origin, or by header position in a flat layout.
		internal List<UltraGridColumn> ShownColumns()
		{
			IEnumerable<UltraGridColumn> cols = Columns.List.Where(c => !c.Hidden);
			if (UseRowLayout) return cols.OrderBy(c => Math.Max(0, c.RowLayoutColumnInfo.OriginY)).ThenBy(c => c.RowLayoutColumnInfo.OriginX < 0 ? int.MaxValue : c.RowLayoutColumnInfo.OriginX).ToList();
			return cols.OrderBy(c => c.Header.VisiblePosition).ToList();
		}
	}

	public class BandHeader { public string Caption { get; set; } }

	public class SortedColumnsCollection
	{
		readonly UltraGridBand _band;
		internal readonly List<UltraGridColumn> List = new List<UltraGridColumn>();
		internal SortedColumnsCollection(UltraGridBand band) { _band = band; }

		public void Add(string key, bool descending)
		{
			UltraGridColumn col = _band.Columns[key];
			if (col != null) col.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
		}
		public void Clear()
		{
			foreach (UltraGridColumn c in List) c.SetSort(SortIndicator.None);
			List.Clear();
			_band.Grid.DataChanged(true);
		}
		internal void Sync(UltraGridColumn c)
		{
			if (c.SortIndicator == SortIndicator.None) List.Remove(c);
			else if (!List.Contains(c)) List.Add(c);
			_band.Grid.DataChanged(true);
		}
	}

	public class ColumnFiltersCollection
	{
		readonly UltraGridBand _band;
		internal readonly Dictionary<string, ColumnFilter> Map = new Dictionary<string, ColumnFilter>();
		internal ColumnFiltersCollection(UltraGridBand band) { _band = band; }

		public void ClearAllFilters()
		{
			foreach (ColumnFilter f in Map.Values) f.FilterConditions.List.Clear();
			_band.Grid.DataChanged(false);
		}
		public bool Exists(string key) { return key != null && Map.ContainsKey(key); }
		public ColumnFilter this[UltraGridColumn c] { get { return c == null ? null : this[c.Key]; } }
		public ColumnFilter this[string key]
		{
			get {
				ColumnFilter f = null;
				if (key == null || Map.TryGetValue(key, out f)) return f;
				if (!_band.Columns.Exists(key)) return null;
				return Map[key] = new ColumnFilter(_band.Grid);
			}
		}
	}

	public class ColumnHeader { public string Caption { get; set; } public int VisiblePosition { get; set; } }

	public class RowLayoutColumnInfo
	{
		public RowLayoutColumnInfo() { OriginX = -1; OriginY = -1; SpanX = 2; SpanY = 2; }
		public int LabelSpan { get; set; }
		public int OriginX { get; set; }
		public int OriginY { get; set; }
		public int SpanX { get; set; }
		public int SpanY { get; set; }
		public int WeightX { get; set; }
		public int WeightY { get; set; }
	}

	public class UltraGridColumn
	{
		internal readonly UltraGridBand Band;
		internal DataColumn DataColumn;   // null for an unbound column
		readonly ColumnHeader _header = new ColumnHeader();
		readonly RowLayoutColumnInfo _rli = new RowLayoutColumnInfo();
		SortIndicator _sort;
		IComparer _comparer;
		bool _hidden;

		internal UltraGridColumn(UltraGridBand band, string key, int position)
		{
			Band = band;
			Key = key;
			_header.Caption = key;
			_header.VisiblePosition = position;
			Width = 100;
		}

		public ColumnHeader Header { get { return _header; } }
		public bool Hidden { get { return _hidden; } set { _hidden = value; Band.Grid.DataChanged(false); } }
		public string Key { get; set; }
		public RowLayoutColumnInfo RowLayoutColumnInfo { get { return _rli; } }
		public IComparer SortComparer { get { return _comparer; } set { _comparer = value; if (_sort != SortIndicator.None) Band.Grid.DataChanged(true); } }
		public SortIndicator SortIndicator { get { return _sort; } set { _sort = value; Band.SortedColumns.Sync(this); } }
		public int Width { get; set; }
		public Activation CellActivation { get; set; }

		internal void SetSort(SortIndicator s) { _sort = s; }
	}

	public class ColumnsCollection : IEnumerable
	{
		readonly UltraGridBand _band;
		internal List<UltraGridColumn> List = new List<UltraGridColumn>();
		internal ColumnsCollection(UltraGridBand band) { _band = band; }

		public int Count { get { return List.Count; } }
		public int BoundColumnsCount { get { return List.Count(c => c.DataColumn != null); } }
		public int UnboundColumnsCount { get { return List.Count(c => c.DataColumn == null); } }
		public UltraGridColumn this[int i] { get { return List[i]; } }
		/// <summary>
		/// A key that is not in the collection gives null in this stub, while the Infragistics
		/// columns collection throws for an unknown key.
		/// </summary>
		public UltraGridColumn this[string key] { get { return List.FirstOrDefault(c => c.Key == key); } }
		public bool Exists(string key) { return this[key] != null; }
		public UltraGridColumn Add(string key) { return Add(key, key); }
		/// <summary>
		/// A key that is already present is added again as a second column in this stub, and the
		/// string indexer then finds only the first one; the Infragistics collection rejects a
		/// duplicate key with an exception.
		/// </summary>
		public UltraGridColumn Add(string key, string caption)
		{
			UltraGridColumn col = new UltraGridColumn(_band, key, List.Count);
			col.Header.Caption = caption;
			List.Add(col);
			_band.Grid.DataChanged(false);
			return col;
		}
		public IEnumerator GetEnumerator() { return List.ToArray().GetEnumerator(); }

		// Bound columns follow the table's columns (keeping the settings of those already known); unbound ones stay after them.
		internal void Bind(DataTable table)
		{
			List<UltraGridColumn> cols = new List<UltraGridColumn>();
			foreach (DataColumn dc in table.Columns) {
				UltraGridColumn col = List.FirstOrDefault(c => c.DataColumn != null && c.Key == dc.ColumnName)
					?? new UltraGridColumn(_band, dc.ColumnName, cols.Count);
				col.DataColumn = dc;
				cols.Add(col);
			}
			cols.AddRange(List.Where(c => c.DataColumn == null));
			foreach (UltraGridColumn gone in List.Except(cols)) { _band.SortedColumns.List.Remove(gone); _band.ColumnFilters.Map.Remove(gone.Key); }
			List = cols;
		}
	}

	public class CellsCollection : IEnumerable
	{
		readonly UltraGridRow _row;
		internal CellsCollection(UltraGridRow row) { _row = row; }
		public UltraGridCell this[string key] { get { return this[_row.Band.Columns[key]]; } }
		public UltraGridCell this[UltraGridColumn col] { get { return col == null ? null : _row.GetCell(col); } }
		public IEnumerator GetEnumerator() { return _row.Band.Columns.List.Select(c => _row.GetCell(c)).ToArray().GetEnumerator(); }
	}

	public class UltraGridRow
	{
		internal readonly UltraGrid Grid;
		internal readonly UltraGridBand Band;
		internal readonly DataRow DataRow;
		internal readonly Dictionary<UltraGridColumn, object> Unbound = new Dictionary<UltraGridColumn, object>();
		readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();
		internal bool IsSelected;
		internal int SortedIndex, VisIndex = -1;
		bool _hidden;
		Appearance _app;
		CellsCollection _cellsColl;

		internal UltraGridRow(UltraGrid grid, UltraGridBand band, DataRow dr) { Grid = grid; Band = band; DataRow = dr; }

		internal UltraGridCell GetCell(UltraGridColumn col)
		{
			UltraGridCell c;
			if (!_cells.TryGetValue(col, out c)) _cells[col] = c = new UltraGridCell(this, col);
			return c;
		}

		public void Activate() { Grid.ActiveRow = this; }
		public Appearance Appearance { get { return _app ?? (_app = new Appearance()); } set { _app = value; Grid.Invalidate(); } }
		public CellsCollection Cells { get { return _cellsColl ?? (_cellsColl = new CellsCollection(this)); } }
		public bool Hidden { get { return _hidden; } set { if (_hidden == value) return; _hidden = value; Grid.DataChanged(false); } }
		public int Index { get { Grid.EnsureSorted(); return SortedIndex; } }
		public bool Selected
		{
			get { return IsSelected; }
			set { if (value) Grid.Selected.Rows.AddRow(this); else Grid.Selected.Rows.RemoveRow(this); }
		}
		public int VisibleIndex { get { Grid.EnsureVisible(); return VisIndex; } }
		public object Tag { get; set; }
	}

	public class UltraGridCell
	{
		Appearance _app;
		internal UltraGridCell(UltraGridRow row, UltraGridColumn col) { Row = row; Column = col; }

		public Appearance Appearance { get { return _app ?? (_app = new Appearance()); } set { _app = value; } }
		public UltraGridColumn Column { get; private set; }
		public UltraGridRow Row { get; private set; }
		public object Tag { get; set; }
		public string Text { get { object v = Value; return v == null ? "" : v.ToString(); } }
		public object Value
		{
			get {
				if (Column.DataColumn != null) return Row.DataRow[Column.DataColumn];
				object v;
				return Row.Unbound.TryGetValue(Column, out v) ? v : null;
			}
			set {
				if (Column.DataColumn != null) Row.DataRow[Column.DataColumn] = value ?? DBNull.Value;
				else Row.Unbound[Column] = value;
				Row.Grid.DataChanged(Column.SortIndicator != SortIndicator.None);
			}
		}
	}

	public class SelectedRowsCollection : IEnumerable
	{
		readonly UltraGrid _grid;
		readonly List<UltraGridRow> _list = new List<UltraGridRow>();
		internal SelectedRowsCollection(UltraGrid grid) { _grid = grid; }

		public int Count { get { return _list.Count; } }
		public void Clear()
		{
			foreach (UltraGridRow r in _list) r.IsSelected = false;
			_list.Clear();
			_grid.Invalidate();
		}
		public void AddRange(UltraGridRow[] rows) { foreach (UltraGridRow r in rows) AddRow(r); }
		public IEnumerator GetEnumerator() { return _list.ToArray().GetEnumerator(); }

		internal void AddRow(UltraGridRow r)
		{
			if (r.IsSelected) return;
			r.IsSelected = true;
			_list.Add(r);
			_grid.Invalidate();
		}
		internal void RemoveRow(UltraGridRow r)
		{
			if (!r.IsSelected) return;
			r.IsSelected = false;
			_list.Remove(r);
			_grid.Invalidate();
		}
		internal UltraGridRow[] Snapshot() { return _list.ToArray(); }
	}

	public class ColumnFilter { internal ColumnFilter(UltraGrid grid) { FilterConditions = new FilterConditionsCollection(grid); } public FilterConditionsCollection FilterConditions { get; private set; } }

	public class FilterCondition
	{
		readonly FilterComparisionOperator _op;
		readonly object _value;
		readonly Regex _like;

		internal FilterCondition(FilterComparisionOperator op, object value)
		{
			_op = op;
			_value = value;
			// Like: '*' is any run of characters, '?' one character, the rest literal; case does not matter.
			string pattern = Regex.Escape(value == null ? "" : value.ToString()).Replace("\\*", ".*").Replace("\\?", ".");
			_like = new Regex("^" + pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}
		internal bool Matches(string text) { return _like.IsMatch(text ?? ""); }
		public override string ToString() { return _op + " " + _value; }
	}

	public class FilterConditionsCollection
	{
		readonly UltraGrid _grid;
		internal readonly List<FilterCondition> List = new List<FilterCondition>();
		internal FilterConditionsCollection(UltraGrid grid) { _grid = grid; }

		public int Count { get { return List.Count; } }
		public FilterCondition this[int i] { get { return List[i]; } }
		public object Add(FilterComparisionOperator op, object val)
		{
			FilterCondition fc = new FilterCondition(op, val);
			List.Add(fc);
			_grid.DataChanged(false);
			return fc;
		}
	}

	public class RowUIElement : UIElement { internal RowUIElement(UltraGridRow row) { Row = row; } public UltraGridRow Row { get; private set; } }
	public class CellUIElement : UIElement { internal CellUIElement(UltraGridCell cell) { Cell = cell; } public UltraGridCell Cell { get; private set; } }
	public class InitializeRowEventArgs : EventArgs { internal InitializeRowEventArgs(UltraGridRow row) { Row = row; } public UltraGridRow Row { get; private set; } }
	public class AfterSelectChangeEventArgs : EventArgs { internal AfterSelectChangeEventArgs(Type type) { Type = type; } public Type Type { get; private set; } }

	// The header filter drop-down is not offered by this stand-in, so this is never raised.
	public class BeforeRowFilterDropDownEventArgs : EventArgs { public UltraGridColumn Column { get; } public ValueList ValueList { get; } }

	public enum RowScrollAction { LineUp, LineDown, PageUp, PageDown }
	public enum FilterComparisionOperator { Like }
	public enum SortIndicator { None, Ascending, Descending }
	public enum HeaderClickAction { Select, SortMulti }
	public enum TipStyle { Hide } public enum PropertyCategories { All } public enum RowLayoutSizing { None, Horizontal } public enum ViewStyle { SingleBand }
	public enum ScrollStyle { Immediate } public enum Scrollbars { Vertical } public enum LabelPosition { None } public enum CellClickAction { RowSelect }
	public enum AllowColSwapping { NotAllowed } public enum Activation { NoEdit }
}

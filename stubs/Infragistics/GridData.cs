// Stand-in for the vendor WinForms grid (binding, row order, sorting, filtering and selection of
// UltraGrid), written from the project's callers only. Painting and input are in GridView.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGrid : Control, ISupportInitialize
	{
		readonly UltraGridLayout _layout;
		readonly RowsCollection _rows;
		readonly Selected _selected;
		readonly RowScrollRegion _scrollRegion;
		readonly LayoutsCollection _layouts = new LayoutsCollection();
		object _dataSource;
		DataView _view;
		List<UltraGridRow> _base = new List<UltraGridRow>();                 // rows in the data's order
		readonly Dictionary<DataRow, UltraGridRow> _byData = new Dictionary<DataRow, UltraGridRow>();
		List<UltraGridRow> _sorted = new List<UltraGridRow>();               // rows in display order
		List<UltraGridRow> _visible = new List<UltraGridRow>();              // shown rows in display order
		bool _sortDirty, _visDirty;
		UltraGridRow _active;
		IUIElementDrawFilter _drawFilter;
		internal int FilteredIn;

		public UltraGrid()
		{
			_layout = new UltraGridLayout(this);
			_rows = new RowsCollection(this);
			_selected = new Selected(this);
			_scrollRegion = new RowScrollRegion(this);
			InitView();
		}

		public UltraGridLayout DisplayLayout { get { return _layout; } }
		public RowsCollection Rows { get { return _rows; } }
		public Selected Selected { get { return _selected; } }
		public RowScrollRegion ActiveRowScrollRegion { get { return _scrollRegion; } }
		public LayoutsCollection Layouts { get { return _layouts; } }
		public IUIElementDrawFilter DrawFilter { get { return _drawFilter; } set { _drawFilter = value; Invalidate(); } }
		public event EventHandler AfterRowActivate;

		public UltraGridRow ActiveRow
		{
			get { return _active; }
			set {
				if (_active == value) return;
				_active = value;
				Invalidate();
				if (AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
			}
		}

		/// <summary>A DataTable shown as band 0, or null. Each assignment rebuilds the rows.</summary>
		public object DataSource
		{
			get { return _dataSource; }
			set {
				if (_view != null) { _view.ListChanged -= ViewListChanged; _view.Dispose(); _view = null; }
				_dataSource = value;
				// Only a DataTable is bound. Any other source, such as a DataSet, DataView or
				// list, leaves the grid with no rows. The real grid binds any IList or IListSource
				// and shows related tables as child bands.
				DataTable table = value as DataTable;
				if (table != null) _view = new DataView(table);
				_selected.Rows.Clear();
				_active = null;
				_base = new List<UltraGridRow>();
				_byData.Clear();
				TopIndex = 0;
				if (_view != null) {
					Band0(true).Columns.Bind(_view.Table);
					_view.ListChanged += ViewListChanged;
					Reconcile();
				}
				DataChanged(true);
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		/// <summary>
		/// These hooks have empty bodies and the grid declares no matching InitializeRow,
		/// BeforeRowFilterDropDown, AfterSelectChange or SelectionDrag events. Only a subclass that
		/// overrides them sees these moments. In the real grid, these methods raise the public
		/// events of the same names.
		/// </summary>
		protected virtual void OnInitializeRow(InitializeRowEventArgs e) { }
		protected virtual void OnBeforeRowFilterDropDown(BeforeRowFilterDropDownEventArgs e) { }
		protected virtual void OnAfterSelectChange(AfterSelectChangeEventArgs e) { }
		protected virtual void OnSelectionDrag(CancelEventArgs e) { }

		internal UltraGridBand Band0(bool create)
		{
			if (_layout.Bands.Count < 1) {
				if (!create) return null;
				_layout.Bands.List.Add(new UltraGridBand(_layout));
			}
			return _layout.Bands[0];
		}

		// Follows the bound view: rows added, deleted or reset; edited rows are initialised again.
		void ViewListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType) {
				case ListChangedType.ItemChanged:
					if (e.NewIndex >= 0 && e.NewIndex < _view.Count) {
						UltraGridRow row;
						if (_byData.TryGetValue(_view[e.NewIndex].Row, out row)) OnInitializeRow(new InitializeRowEventArgs(row));
					}
					break;
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorDeleted:
				case ListChangedType.PropertyDescriptorChanged:
					Band0(true).Columns.Bind(_view.Table);
					break;
				default:
					Reconcile();
					break;
			}
			DataChanged(true);
		}

		// Makes the rows match the view: drops rows that left it, adds (and initialises) new ones.
		void Reconcile()
		{
			List<DataRow> present = new List<DataRow>(_view.Count);
			foreach (DataRowView drv in _view) present.Add(drv.Row);
			HashSet<DataRow> set = new HashSet<DataRow>(present);
			foreach (UltraGridRow r in _base) {
				if (set.Contains(r.DataRow)) continue;
				_byData.Remove(r.DataRow);
				_selected.Rows.RemoveRow(r);
				if (_active == r) _active = null;
			}
			List<UltraGridRow> fresh = new List<UltraGridRow>();
			UltraGridBand band = Band0(true);
			foreach (DataRow dr in present) {
				if (_byData.ContainsKey(dr)) continue;
				UltraGridRow row = new UltraGridRow(this, band, dr);
				_byData[dr] = row;
				fresh.Add(row);
			}
			_base = present.Select(dr => _byData[dr]).ToList();
			_sortDirty = true;
			foreach (UltraGridRow row in fresh) OnInitializeRow(new InitializeRowEventArgs(row));
		}

		internal void DataChanged(bool resort)
		{
			if (resort) _sortDirty = true;
			_visDirty = true;
			Invalidate();
		}

		internal List<UltraGridRow> SortedRows { get { EnsureSorted(); return _sorted; } }
		internal List<UltraGridRow> VisibleRows { get { EnsureVisible(); return _visible; } }

		// Orders the rows by the band's sorted columns (stable), using each column's SortComparer on cells when set.
		internal void EnsureSorted()
		{
			if (!_sortDirty) return;
			_sortDirty = false;
			UltraGridBand band = Band0(false);
			List<UltraGridRow> list = band == null || band.SortedColumns.List.Count == 0
				? new List<UltraGridRow>(_base)
				: _base.OrderBy(r => r, new RowComparer(band.SortedColumns.List.ToArray())).ToList();
			for (int i = 0; i < list.Count; i++) list[i].SortedIndex = i;
			_sorted = list;
			_visDirty = true;
		}

		// A row shows when it is not hidden and passes every column filter.
		internal void EnsureVisible()
		{
			EnsureSorted();
			if (!_visDirty) return;
			_visDirty = false;
			List<KeyValuePair<UltraGridColumn, List<FilterCondition>>> filters = new List<KeyValuePair<UltraGridColumn, List<FilterCondition>>>();
			UltraGridBand band = Band0(false);
			if (band != null)
				foreach (KeyValuePair<string, ColumnFilter> kv in band.ColumnFilters.Map) {
					UltraGridColumn col = band.Columns[kv.Key];
					if (col != null && kv.Value.FilterConditions.Count > 0) filters.Add(new KeyValuePair<UltraGridColumn, List<FilterCondition>>(col, kv.Value.FilterConditions.List));
				}
			List<UltraGridRow> vis = new List<UltraGridRow>();
			int passed = 0;
			foreach (UltraGridRow r in _sorted) {
				bool pass = filters.All(f => f.Value.All(c => c.Matches(r.GetCell(f.Key).Text)));
				if (pass) passed++;
				r.VisIndex = pass && !r.Hidden ? vis.Count : -1;
				if (r.VisIndex >= 0) vis.Add(r);
			}
			_visible = vis;
			FilteredIn = passed;
		}

		class RowComparer : IComparer<UltraGridRow>
		{
			readonly UltraGridColumn[] _cols;
			internal RowComparer(UltraGridColumn[] cols) { _cols = cols; }
			public int Compare(UltraGridRow a, UltraGridRow b)
			{
				foreach (UltraGridColumn col in _cols) {
					UltraGridCell ca = a.GetCell(col), cb = b.GetCell(col);
					int r = col.SortComparer != null ? col.SortComparer.Compare(ca, cb) : CompareValues(ca.Value, cb.Value);
					if (col.SortIndicator == SortIndicator.Descending) r = -r;
					if (r != 0) return r;
				}
				return 0;
			}
			static int CompareValues(object a, object b)
			{
				bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
				if (na || nb) return na == nb ? 0 : (na ? -1 : 1);
				if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
				return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
			}
		}

		// Selection made by the user: replace, toggle (Ctrl) or extend from the anchor (Shift), then tell the subclass.
		internal void UserSelect(UltraGridRow row, Keys mods, bool keepIfSelected)
		{
			UltraGridRow[] before = _selected.Rows.Snapshot();
			if ((mods & Keys.Control) != 0) {
				row.Selected = !row.Selected;
				_anchor = row;
			} else if ((mods & Keys.Shift) != 0 && _anchor != null && _anchor.VisibleIndex >= 0) {
				int a = _anchor.VisibleIndex, b = row.VisibleIndex;
				_selected.Rows.Clear();
				for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) VisibleRows[i].Selected = true;
			} else if (!(keepIfSelected && row.Selected)) {
				_selected.Rows.Clear();
				row.Selected = true;
				_anchor = row;
			}
			ActiveRow = row;
			if (!before.SequenceEqual(_selected.Rows.Snapshot())) OnAfterSelectChange(new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
		}
	}
}

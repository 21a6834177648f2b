// Stand-in for the vendor WinForms grid (how UltraGrid lays out, paints and takes mouse and keyboard
// input), written from the project's callers only. The grid draws itself and receives the input, so a
// subclass can override the Control handlers; each cell and row goes through the draw filter.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGrid
	{
		readonly VScrollBar _vbar = new VScrollBar();
		List<UIElement> _hoverChain = new List<UIElement>();
		UltraGridRow _anchor, _dragRow, _pendingSingle;
		Point _dragStart;
		Font _font;
		internal int TopIndex;

		void InitView()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			_vbar.Dock = DockStyle.Right;
			_vbar.Visible = false;
			_vbar.Scroll += delegate { TopIndex = _vbar.Value; Invalidate(); };
			_vbar.MouseEnter += delegate { HoverTo(null); };
			Controls.Add(_vbar);
		}

		#region Geometry

		Font GridFont
		{
			get {
				float size = _layout.Appearance.FontData.SizeInPoints;
				if (size <= 0) return Font;
				if (_font == null || _font.SizeInPoints != size) _font = new Font(Font.FontFamily, size);
				return _font;
			}
		}

		int LineHeight { get { return GridFont.Height + 6; } }
		int ViewWidth { get { return ClientSize.Width - (_vbar.Visible ? _vbar.Width : 0); } }

		class Geometry
		{
			internal readonly List<KeyValuePair<UltraGridColumn, Rectangle>> Cells = new List<KeyValuePair<UltraGridColumn, Rectangle>>();
			internal int RecordHeight, HeaderHeight, Before, Pitch;
		}

		// Where each shown column sits inside a record: a flat row of columns, or the row-layout unit grid
		// (origins and spans; a span of 2 units is one text line high).
		Geometry Measure()
		{
			Geometry g = new Geometry();
			UltraGridBand band = Band0(false);
			g.RecordHeight = LineHeight;
			if (band == null) return g;
			List<UltraGridColumn> cols = band.ShownColumns();
			int width = Math.Max(1, ViewWidth);
			if (band.UseRowLayout) {
				int autoX = cols.Select(c => c.RowLayoutColumnInfo).Where(i => i.OriginX >= 0).Select(i => i.OriginX + Math.Max(1, i.SpanX)).DefaultIfEmpty(0).Max();
				List<Rectangle> units = new List<Rectangle>();
				foreach (UltraGridColumn c in cols) {
					RowLayoutColumnInfo i = c.RowLayoutColumnInfo;
					int sx = Math.Max(1, i.SpanX), ox = i.OriginX;
					if (ox < 0) { ox = autoX; autoX += sx; }
					units.Add(new Rectangle(ox, Math.Max(0, i.OriginY), sx, Math.Max(1, i.SpanY)));
				}
				int maxX = units.Select(u => u.Right).DefaultIfEmpty(1).Max(), maxY = units.Select(u => u.Bottom).DefaultIfEmpty(2).Max();
				float uw = (float)width / maxX, uh = LineHeight / 2f;
				for (int k = 0; k < cols.Count; k++) {
					Rectangle u = units[k];
					g.Cells.Add(new KeyValuePair<UltraGridColumn, Rectangle>(cols[k], Rectangle.FromLTRB(
						(int)(u.Left * uw), (int)(u.Top * uh), (int)(u.Right * uw), (int)(u.Bottom * uh))));
				}
				g.RecordHeight = (int)(maxY * uh);
			} else {
				int total = cols.Sum(c => Math.Max(1, c.Width));
				float scale = _layout.AutoFitColumns && total > 0 ? (float)width / total : 1f;
				float x = 0;
				foreach (UltraGridColumn c in cols) {
					float w = Math.Max(1, c.Width) * scale;
					g.Cells.Add(new KeyValuePair<UltraGridColumn, Rectangle>(c, new Rectangle((int)x, 0, (int)(x + w) - (int)x, g.RecordHeight)));
					x += w;
				}
			}
			g.HeaderHeight = band.ColHeadersVisible ? g.RecordHeight : 0;
			g.Before = band.Override.RowSpacingBefore;
			g.Pitch = g.Before + g.RecordHeight + band.Override.RowSpacingAfter;
			return g;
		}

		internal int RowsPerPage
		{
			get { Geometry g = Measure(); return Math.Max(1, (ClientSize.Height - g.HeaderHeight) / Math.Max(1, g.Pitch)); }
		}

		internal void ScrollTo(int top)
		{
			TopIndex = Math.Max(0, Math.Min(top, VisibleRows.Count - RowsPerPage));
			UpdateScrollBar();
			Invalidate();
		}

		void UpdateScrollBar()
		{
			int count = VisibleRows.Count, page = RowsPerPage;
			bool need = count > page;
			if (_vbar.Visible != need) _vbar.Visible = need;
			TopIndex = Math.Max(0, Math.Min(TopIndex, count - page));
			if (!need) return;
			_vbar.Maximum = count - 1;
			_vbar.LargeChange = page;
			_vbar.SmallChange = 1;
			_vbar.Value = TopIndex;
		}

		// Rebuilds the element tree: column headers, then one RowUIElement per shown row, each holding
		// CellUIElement -> EditorWithTextUIElement -> TextUIElement per column.
		internal void BuildElements(UIElement root)
		{
			root.Children.Clear();
			root.Rect = new Rectangle(0, 0, ViewWidth, ClientSize.Height);
			Geometry g = Measure();
			if (g.HeaderHeight > 0)
				foreach (KeyValuePair<UltraGridColumn, Rectangle> kv in g.Cells)
					root.Add(new HeaderUIElement(kv.Key) { Rect = kv.Value });
			List<UltraGridRow> vis = VisibleRows;
			int y = g.HeaderHeight;
			for (int vi = TopIndex; vi < vis.Count && y < ClientSize.Height; vi++, y += g.Pitch) {
				UltraGridRow row = vis[vi];
				Rectangle rr = new Rectangle(0, y + g.Before, root.Rect.Width, g.RecordHeight);
				RowUIElement re = root.Add(new RowUIElement(row) { Rect = rr });
				foreach (KeyValuePair<UltraGridColumn, Rectangle> kv in g.Cells) {
					Rectangle cr = kv.Value;
					cr.Offset(rr.Location);
					UIElement editor = re.Add(new CellUIElement(row.GetCell(kv.Key)) { Rect = cr })
						.Add(new EditorWithTextUIElement { Rect = Rectangle.Inflate(cr, -1, -1) });
					editor.Add(new TextUIElement { Rect = Rectangle.Inflate(cr, -3, -1) });
				}
			}
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			UpdateScrollBar();
			Graphics gr = e.Graphics;
			Appearance app = _layout.Appearance;
			using (Brush bg = new SolidBrush(app.BackColor.IsEmpty ? BackColor : app.BackColor)) gr.FillRectangle(bg, ClientRectangle);
			Image img = app.ImageBackground;
			if (img != null) gr.DrawImage(img, (ViewWidth - img.Width) / 2, (ClientSize.Height - img.Height) / 2, img.Width, img.Height);
			UIElement root = _layout.UIElement;
			BuildElements(root);
			foreach (UIElement el in root.Children) {
				HeaderUIElement h = el as HeaderUIElement;
				if (h != null) DrawHeader(gr, h);
				else DrawTree(gr, el, SystemColors.WindowText);
			}
		}

		void DrawHeader(Graphics gr, HeaderUIElement h)
		{
			Color back = _layout.Override.HeaderAppearance.BackColor;
			if (back.IsEmpty) back = Band0(true).Override.HeaderAppearance.BackColor;
			using (Brush b = new SolidBrush(back.IsEmpty ? SystemColors.Control : back)) gr.FillRectangle(b, h.Rect);
			ControlPaint.DrawBorder3D(gr, h.Rect, Border3DStyle.RaisedInner);
			Rectangle tr = Rectangle.Inflate(h.Rect, -3, 0);
			UIElementDrawParams dp = new UIElementDrawParams { Element = h, Graphics = gr, Font = GridFont, ForeColor = SystemColors.ControlText };
			dp.DrawString(tr, h.Column.Header.Caption, false, false);
			if (h.Column.SortIndicator == SortIndicator.None) return;
			int cx = h.Rect.Right - 8, cy = h.Rect.Top + h.Rect.Height / 2, d = h.Column.SortIndicator == SortIndicator.Ascending ? -1 : 1;
			gr.FillPolygon(SystemBrushes.ControlDark, new[] { new Point(cx - 4, cy - 2 * d), new Point(cx + 4, cy - 2 * d), new Point(cx, cy + 2 * d) });
		}

		// Draws one element through the draw filter: BeforeDrawElement may take over the whole element,
		// BeforeDrawChildElements what is inside it (for a TextUIElement, the text).
		void DrawTree(Graphics gr, UIElement el, Color fore)
		{
			RowUIElement re = el as RowUIElement;
			if (re != null) {
				Appearance ra = re.Row.Appearance;
				fore = re.Row.IsSelected ? SystemColors.HighlightText : ra.ForeColor.IsEmpty ? fore : ra.ForeColor;
			}
			UIElementDrawParams dp = new UIElementDrawParams { Element = el, Graphics = gr, Font = GridFont, ForeColor = fore };
			DrawPhase phases = _drawFilter == null ? DrawPhase.None : _drawFilter.GetPhasesToFilter(ref dp);
			if ((phases & DrawPhase.BeforeDrawElement) != 0 && _drawFilter.DrawElement(DrawPhase.BeforeDrawElement, ref dp)) return;
			if (re != null) {
				Appearance ra = re.Row.Appearance;
				Color back = re.Row.IsSelected ? SystemColors.Highlight : ra.BackColor;
				if (!back.IsEmpty) using (Brush b = new SolidBrush(back)) gr.FillRectangle(b, el.Rect);
				if (!ra.BorderColor.IsEmpty) using (Pen p = new Pen(ra.BorderColor)) gr.DrawRectangle(p, el.Rect.X, el.Rect.Y, el.Rect.Width - 1, el.Rect.Height - 1);
				if (re.Row == _active && Focused) ControlPaint.DrawFocusRectangle(gr, el.Rect);
			}
			CellUIElement ce = el as CellUIElement;
			if (ce != null) {
				Color line = ce.Cell.Appearance.BorderColor.IsEmpty ? SystemColors.ControlLight : ce.Cell.Appearance.BorderColor;
				using (Pen p = new Pen(line)) {
					gr.DrawLine(p, el.Rect.Right - 1, el.Rect.Top, el.Rect.Right - 1, el.Rect.Bottom - 1);
					gr.DrawLine(p, el.Rect.Left, el.Rect.Bottom - 1, el.Rect.Right - 1, el.Rect.Bottom - 1);
				}
			}
			if ((phases & DrawPhase.BeforeDrawChildElements) != 0 && _drawFilter.DrawElement(DrawPhase.BeforeDrawChildElements, ref dp)) return;
			if (el is TextUIElement) {
				CellUIElement cell = el.Parent.Parent as CellUIElement;
				if (cell != null) dp.DrawString(el.Rect, cell.Cell.Text, false, false);
			}
			foreach (UIElement child in el.Children) DrawTree(gr, child, fore);
		}

		#endregion

		#region Input

		/// <summary>
		/// These do nothing in this stub, so only a subclass override sees elements being entered
		/// and left; in Infragistics they also raise the grid's MouseEnterElement and
		/// MouseLeaveElement events.
		/// </summary>
		protected virtual void OnMouseEnterElement(UIElementEventArgs e) { }
		protected virtual void OnMouseLeaveElement(UIElementEventArgs e) { }

		// Raises leave for the elements no longer under the pointer (innermost first), then enter for the new ones (outermost first).
		void HoverTo(UIElement deepest)
		{
			List<UIElement> chain = new List<UIElement>();
			for (UIElement e = deepest; e != null; e = e.Parent) chain.Insert(0, e);
			int k = 0;
			while (k < chain.Count && k < _hoverChain.Count && SameElement(chain[k], _hoverChain[k])) k++;
			List<UIElement> old = _hoverChain;
			_hoverChain = chain;
			for (int i = old.Count - 1; i >= k; i--) OnMouseLeaveElement(new UIElementEventArgs { Element = old[i] });
			for (int i = k; i < chain.Count; i++) OnMouseEnterElement(new UIElementEventArgs { Element = chain[i] });
		}

		static bool SameElement(UIElement a, UIElement b)
		{
			return a.GetType() == b.GetType() && a.Rect == b.Rect && RowOf(a) == RowOf(b);
		}

		static UltraGridRow RowOf(UIElement e)
		{
			for (; e != null; e = e.Parent) if (e is RowUIElement) return ((RowUIElement)e).Row;
			return null;
		}

		UIElement HitTest(Point p) { return _layout.UIElement.ElementFromPoint(p); }

		protected override void OnMouseMove(MouseEventArgs e)
		{
			HoverTo(HitTest(e.Location));
			base.OnMouseMove(e);
			if (_dragRow == null || (e.Button & MouseButtons.Left) == 0) return;
			Size ds = SystemInformation.DragSize;
			if (Math.Abs(e.X - _dragStart.X) <= ds.Width / 2 && Math.Abs(e.Y - _dragStart.Y) <= ds.Height / 2) return;
			_dragRow = null;
			_pendingSingle = null;
			OnSelectionDrag(new CancelEventArgs());
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			UIElement hit = HitTest(e.Location);
			HoverTo(hit);
			if (CanFocus) Focus();
			base.OnMouseDown(e);
			_dragRow = _pendingSingle = null;
			if (e.Button != MouseButtons.Left || hit == null) return;
			HeaderUIElement h = hit as HeaderUIElement;
			if (h != null) { HeaderClick(h.Column); return; }
			UltraGridRow row = RowOf(hit);
			if (row == null) return;
			// A plain click on a row of a multi-row selection waits for mouse-up, so the selection can be dragged.
			bool keep = ModifierKeys == Keys.None && row.IsSelected && _selected.Rows.Count > 1;
			UserSelect(row, ModifierKeys, keep);
			if (keep) _pendingSingle = row;
			_dragRow = row;
			_dragStart = e.Location;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (_pendingSingle != null) UserSelect(_pendingSingle, Keys.None, false);
			_dragRow = _pendingSingle = null;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			HoverTo(null);
			base.OnMouseLeave(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			ScrollTo(TopIndex - e.Delta / 40);
		}

		void HeaderClick(UltraGridColumn col)
		{
			UltraGridBand band = col.Band;
			HeaderClickAction action = band.Override.HeaderClickAction == HeaderClickAction.SortMulti ? HeaderClickAction.SortMulti : _layout.Override.HeaderClickAction;
			if (action != HeaderClickAction.SortMulti) return;
			SortIndicator next = col.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
			if ((ModifierKeys & Keys.Control) == 0) band.SortedColumns.Clear();
			col.SortIndicator = next;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode) {
				case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown:
				case Keys.Home: case Keys.End: case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			List<UltraGridRow> vis = VisibleRows;
			if (e.Handled || vis.Count == 0) return;
			int cur = _active == null ? -1 : _active.VisibleIndex, page = RowsPerPage, target;
			switch (e.KeyCode) {
				case Keys.Up: target = cur - 1; break;
				case Keys.Down: target = cur + 1; break;
				case Keys.PageUp: target = cur - page; break;
				case Keys.PageDown: target = cur + page; break;
				case Keys.Home: target = 0; break;
				case Keys.End: target = vis.Count - 1; break;
				default: return;
			}
			UltraGridRow row = vis[Math.Max(0, Math.Min(vis.Count - 1, target))];
			UserSelect(row, e.Modifiers & Keys.Shift, false);
			_scrollRegion.ScrollRowIntoView(row);
			e.Handled = true;
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing) DataSource = null;
			base.Dispose(disposing);
		}

		#endregion
	}
}

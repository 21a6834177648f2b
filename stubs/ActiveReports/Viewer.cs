// Plain stand-in for the report engine, written from the project's callers (not the vendor's code).
// The viewer control paints the pages of its Document one under another at ReportViewer.Zoom
// (1 = 100%; zero or less fits the page width) and repaints as the run adds pages. The designer
// control and the settings objects only keep what the project's designer files set.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Doc = DataDynamics.ActiveReports.Document.Document;

namespace DataDynamics.ActiveReports.Viewer {
	public class Viewer : ScrollableControl {
		const int _gap = 10;
		Doc _document;
		readonly ReportViewerSettings _report_viewer;
		readonly TableOfContentsSettings _toc = new TableOfContentsSettings();
		readonly ViewerToolbar _toolbar = new ViewerToolbar();

		public Viewer() {
			_report_viewer = new ReportViewerSettings(this);
			AutoScroll = true;
			DoubleBuffered = true;
			ResizeRedraw = true;
			BackColor = SystemColors.ControlDark;
		}

		public Doc Document {
			get { return _document; }
			set {
				if (null != _document) _document.PagesChanged -= OnPagesChanged;
				_document = value;
				if (null != _document) _document.PagesChanged += OnPagesChanged;
				OnPagesChanged(this, EventArgs.Empty);
			}
		}
		public ReportViewerSettings ReportViewer { get { return _report_viewer; } }
		public TableOfContentsSettings TableOfContents { get { return _toc; } }
		public ViewerToolbar Toolbar { get { return _toolbar; } }

		internal void OnPagesChanged(object sender, EventArgs ea) {
			float s = PixelsPerInch(out float pw, out float ph);
			int n = null == _document ? 0 : _document.Pages.Count;
			AutoScrollMinSize = new Size((int)(pw * s) + 2 * _gap, n * ((int)(ph * s) + _gap) + _gap);
			Invalidate();
		}

		/// <summary>Pixels per inch at the current zoom; out: the size of the widest/tallest page in inches.</summary>
		float PixelsPerInch(out float pw, out float ph) {
			pw = 8.5F; ph = 11F;
			if (null != _document && _document.Pages.Count > 0) { pw = _document.Pages[0].Width; ph = _document.Pages[0].Height; }
			float zoom = _report_viewer.Zoom;
			if (zoom <= 0) return Math.Max(1, ClientSize.Width - 2 * _gap - SystemInformation.VerticalScrollBarWidth) / pw;
			return zoom * 96F;
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			if (_report_viewer.Zoom <= 0) OnPagesChanged(this, e);
		}

		protected override void OnPaint(PaintEventArgs pe) {
			base.OnPaint(pe);
			if (null == _document) return;
			Graphics g = pe.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			float s = PixelsPerInch(out float pw, out float ph);
			float top = _gap + AutoScrollPosition.Y;
			foreach (Page p in _document.Pages) {
				RectangleF pr = new RectangleF(_gap + AutoScrollPosition.X, top, p.Width * s, p.Height * s);
				top += pr.Height + _gap;
				if (!pr.IntersectsWith(pe.ClipRectangle)) continue;
				g.FillRectangle(Brushes.White, pr);
				g.DrawRectangle(Pens.Gray, pr.X, pr.Y, pr.Width, pr.Height);
				foreach (PageItem it in p.Items) Paint(g, it, pr.X, pr.Y, s);
			}
		}

		static void Paint(Graphics g, PageItem it, float ox, float oy, float s) {
			RectangleF r = new RectangleF(ox + it.X * s, oy + it.Y * s, it.W * s, it.H * s);
			// Lines, rectangles and ellipses are drawn with a thin black pen whatever their style,
			// and shapes are never filled. The real viewer uses each control's own line colour,
			// weight and fill.
			switch (it.Kind) {
				case ItemKind.Line: g.DrawLine(Pens.Black, r.X, r.Y, r.Right, r.Bottom); break;
				case ItemKind.Rect: g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height); break;
				case ItemKind.Ellipse: g.DrawEllipse(Pens.Black, r); break;
				case ItemKind.Text:
					TextStyle ts = it.Style;
					FontStyle fs = (ts.Bold ? FontStyle.Bold : FontStyle.Regular) | (ts.Italic ? FontStyle.Italic : FontStyle.Regular);
					using (Font font = new Font(ts.FontName, Math.Max(1F, ts.Size / 72F * s), fs, GraphicsUnit.Pixel))
					using (Brush brush = new SolidBrush(ts.Color))
					using (StringFormat sf = new StringFormat { Alignment = ts.Align, Trimming = StringTrimming.Character })
						g.DrawString(it.Text, font, brush, r, sf);
					break;
			}
		}
	}

	public class ReportViewerSettings {
		readonly Viewer _viewer;
		float _zoom = 1F;
		internal ReportViewerSettings(Viewer viewer) { _viewer = viewer; }
		public int CurrentPage { get; set; }
		public int MultiplePageCols { get; set; }
		public int MultiplePageRows { get; set; }
		public bool RulerVisible { get; set; }
		/// <summary>1 = 100%; zero or less fits the page width.</summary>
		public float Zoom {
			get { return _zoom; }
			set { _zoom = value; _viewer.OnPagesChanged(this, EventArgs.Empty); }
		}
	}

	public class TableOfContentsSettings {
		public bool Enabled { get; set; }
		public string Text { get; set; }
		public int Width { get; set; }
	}

	public class ViewerToolbar {
		public Font Font { get; set; }
		public bool Wrappable { get; set; }
	}
}

namespace DataDynamics.ActiveReports.Design {
	public class Designer : Control {
		public MeasurementUnits DesignUnits { get; set; }
		public bool DrawGrid { get; set; }
		public int GridX { get; set; }
		public int GridY { get; set; }
		public bool IsDirty { get; set; }
		public bool LockControls { get; set; }
		public bool ShowDataSourceIcon { get; set; }
		public bool SnapGrid { get; set; }
		public object ToolBoxItem { get; set; }
	}
	public enum MeasurementUnits { Inch }
}

// Namespaces the project names only in 'using' lines.
namespace DataDynamics.ActiveReports.Toolbar { public sealed class ToolbarPlaceholder { } }
namespace ActiveReports { public sealed class ActiveReportsPlaceholder { } }
namespace ActiveReports.Viewer { public sealed class ViewerPlaceholder { } }

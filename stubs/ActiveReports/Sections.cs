// Plain stand-in for the report engine, written from the project's callers (not the vendor's code).
// Sections and the controls on them, as read from the RPX layout. Geometry is in inches.
// Each control puts its display items into the band being formatted (Emit); a SubReport runs its
// Report and stacks its detail rows inside its own rectangle.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DataDynamics.ActiveReports {
	internal enum SectionKind { PageHeader, Detail, PageFooter, Other }

	public class SectionCollection {
		readonly List<Section> _list = new List<Section>();
		public int Count { get { return _list.Count; } }
		public Section this[int i] { get { return _list[i]; } }
		internal void Add(Section s) { _list.Add(s); }
		internal void Clear() { _list.Clear(); }
	}

	public class ControlCollection {
		readonly List<ARControl> _list = new List<ARControl>();
		public int Count { get { return _list.Count; } }
		public ARControl this[int i] { get { return _list[i]; } }
		internal void Add(ARControl c) { _list.Add(c); }
	}

	public class Section {
		readonly ControlCollection _controls = new ControlCollection();
		public ControlCollection Controls { get { return _controls; } }
		/// <summary>Raised before each band of this section is laid out; sender is the section.</summary>
		public event EventHandler Format;
		public bool CanShrink { get; set; }
		public float Height { get; set; }

		internal SectionKind Kind = SectionKind.Detail;
		internal bool CanGrow = true;

		internal void RaiseFormat() { Format?.Invoke(this, EventArgs.Empty); }
	}

	public class Detail : Section { }

	public class ARControl {
		RectangleF _bounds;
		public string Name { get; set; }
		public object Tag { get; set; }
		public string DataField { get; set; }
		public bool Visible { get; set; } = true;
		public RectangleF GetBounds() { return _bounds; }
		public void SetBounds(RectangleF inches) { _bounds = inches; }

		internal TextStyle Style = new TextStyle();

		/// <summary>Adds what the control shows to the band; returns the bottom it reaches (inches).</summary>
		internal virtual float Emit(ActiveReport report, Band band) { return _bounds.Bottom; }

		internal void EmitText(Band band, string text) {
			if (string.IsNullOrEmpty(text)) return;
			band.Items.Add(new PageItem { Kind = ItemKind.Text, X = _bounds.X, Y = _bounds.Y, W = _bounds.Width, H = _bounds.Height, Text = text, Style = Style });
		}
	}

	public class Label : ARControl {
		public string Text { get; set; }
		internal override float Emit(ActiveReport report, Band band) {
			EmitText(band, Text);
			return GetBounds().Bottom;
		}
	}

	public class SubReport : ARControl {
		public ActiveReport Report { get; set; }
		internal override float Emit(ActiveReport report, Band band) {
			RectangleF r = GetBounds();
			if (null == Report) return r.Bottom;
			float y = r.Y;
			foreach (Band row in Report.RunRows(report.PageNumber)) {
				foreach (PageItem it in row.Items) band.Items.Add(it.Offset(r.X, y));
				y += row.Height;
			}
			return Math.Max(r.Bottom, y);
		}
	}

	/// <summary>Text box, check box or rich text: shows Fields[DataField].Value, else its own text.</summary>
	internal sealed class TextControl : ARControl {
		internal string Text;
		internal override float Emit(ActiveReport report, Band band) {
			string text = Text;
			Field f = string.IsNullOrEmpty(DataField) ? null : report.Fields.Find(DataField);
			if (null != f) text = null == f.Value ? "" : f.Value.ToString();
			EmitText(band, text);
			return GetBounds().Bottom;
		}
	}

	/// <summary>Line; its end points are offsets from the control's position.</summary>
	internal sealed class LineControl : ARControl {
		internal PointF P1, P2;
		internal override float Emit(ActiveReport report, Band band) {
			RectangleF r = GetBounds();
			band.Items.Add(new PageItem { Kind = ItemKind.Line, X = r.X + P1.X, Y = r.Y + P1.Y, W = P2.X - P1.X, H = P2.Y - P1.Y, Style = Style });
			return Math.Max(r.Bottom, r.Y + Math.Max(P1.Y, P2.Y));
		}
	}

	internal sealed class ShapeControl : ARControl {
		internal int Shape;   // 0 rectangle, 1 ellipse, 2 rounded rectangle
		internal override float Emit(ActiveReport report, Band band) {
			RectangleF r = GetBounds();
			band.Items.Add(new PageItem { Kind = 1 == Shape ? ItemKind.Ellipse : ItemKind.Rect, X = r.X, Y = r.Y, W = r.Width, H = r.Height, Style = Style });
			return r.Bottom;
		}
	}
}

// Plain stand-in for the report engine, written from the project's callers (not the vendor's code).
// Reading the RPX layout (element and attribute names as the project's own RPX reader documents
// them in Galdero.Util.Report str_rpx_*.cs; geometry in twips, kept in inches), formatting a
// section into a band of display items, and placing bands on pages with page header and footer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace DataDynamics.ActiveReports {
	internal static class RpxReader {
		const float _twips_per_inch = 1440F;

		internal static void Read(ActiveReport report, Stream rpx) {
			// The project passes the layout text as UTF-16 without a byte order mark (UtilMisc.StringToByteArr),
			// whatever encoding the XML declaration names; so the text is decoded here, not by the parser.
			MemoryStream mem = new MemoryStream();
			rpx.CopyTo(mem);
			byte[] b = mem.ToArray();
			Encoding enc = b.Length > 1 && 0 == b[1] ? Encoding.Unicode : b.Length > 1 && 0 == b[0] ? Encoding.BigEndianUnicode : Encoding.UTF8;
			XmlDocument doc = new XmlDocument();
			using (StreamReader sr = new StreamReader(new MemoryStream(b), enc, true)) doc.LoadXml(sr.ReadToEnd());
			report.Sections.Clear();
			XmlElement root = doc.DocumentElement;
			if (null == root || "ActiveReportsLayout" != root.Name) throw new XmlException("Not an RPX layout: " + (null == root ? "" : root.Name));
			foreach (XmlNode n in root.ChildNodes) {
				if ("Sections" != n.Name) continue;
				foreach (XmlNode sn in n.ChildNodes)
					if ("Section" == sn.Name) report.Sections.Add(ReadSection(sn));
			}
		}

		static Section ReadSection(XmlNode n) {
			string type = Attr(n, "Type");
			Section s = "Detail" == type ? new Detail() : new Section();
			switch (type) {
				case "PageHeader": s.Kind = SectionKind.PageHeader; break;
				case "Detail": s.Kind = SectionKind.Detail; break;
				case "PageFooter": s.Kind = SectionKind.PageFooter; break;
				default: s.Kind = SectionKind.Other; break;
			}
			s.Height = Inches(Attr(n, "Height"));
			s.CanGrow = Bool(Attr(n, "CanGrow"), true);
			s.CanShrink = Bool(Attr(n, "CanShrink"), false);
			foreach (XmlNode cn in n.ChildNodes) {
				if ("Control" != cn.Name) continue;
				ARControl c = ReadControl(cn);
				if (null != c) s.Controls.Add(c);
			}
			return s;
		}

		static ARControl ReadControl(XmlNode n) {
			ARControl c;
			string text = Attr(n, "Caption") ?? Attr(n, "Text");
			switch (Attr(n, "Type")) {
				case "AR.Label": c = new Label { Text = text }; break;
				case "AR.Field":
				case "AR.CheckBox":
				case "AR.RTF": c = new TextControl { Text = text }; break;
				case "AR.Line":
					c = new LineControl {
						P1 = new PointF(Inches(Attr(n, "X1")), Inches(Attr(n, "Y1"))),
						P2 = new PointF(Inches(Attr(n, "X2")), Inches(Attr(n, "Y2")))
					};
					break;
				case "AR.Shape":
					int.TryParse(Attr(n, "Shape"), out int shape);
					c = new ShapeControl { Shape = shape };
					break;
				case "AR.SubReport": c = new SubReport(); break;
				default: return null;
			}
			c.Name = Attr(n, "Name");
			c.DataField = Attr(n, "DataField");
			c.Tag = Attr(n, "Tag");
			c.SetBounds(new RectangleF(Inches(Attr(n, "Left")), Inches(Attr(n, "Top")), Inches(Attr(n, "Width")), Inches(Attr(n, "Height"))));
			c.Style = TextStyle.FromCss(Attr(n, "Style"));
			return c;
		}

		/// <summary>The attribute's value, or null when it is missing or empty.</summary>
		static string Attr(XmlNode n, string name) {
			XmlAttribute a = null == n.Attributes ? null : n.Attributes[name];
			return null == a || a.Value.Length < 1 ? null : a.Value;
		}

		static float Inches(string twips) {
			double d;
			if (null == twips || !double.TryParse(twips, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return 0;
			return (float)(d / _twips_per_inch);
		}

		static bool Bool(string val, bool dflt) {
			if (null == val) return dflt;
			return "1" == val || string.Equals(val, "true", StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>One formatted section: display items relative to its top-left corner.</summary>
	internal sealed class Band {
		internal float Height;
		internal readonly List<PageItem> Items = new List<PageItem>();

		internal static Band Format(ActiveReport report, Section sect) {
			sect.RaiseFormat();
			Band band = new Band();
			float bottom = 0;
			for (int i = 0; i < sect.Controls.Count; i++) {
				ARControl c = sect.Controls[i];
				if (null == c || !c.Visible) continue;
				bottom = Math.Max(bottom, c.Emit(report, band));
			}
			band.Height = sect.Height;
			if (sect.CanGrow && bottom > band.Height) band.Height = bottom;
			if (sect.CanShrink && bottom < band.Height) band.Height = bottom;
			return band;
		}
	}

	/// <summary>Places bands on pages: page header when the page gets its first band, footer at its end.</summary>
	internal sealed class Pager {
		readonly ActiveReport _report;
		Page _page;
		float _left, _y, _bottom;
		bool _header_done, _has_details;
		object[] _last_values;   // the fields as the page's last band saw them

		internal Pager(ActiveReport report) { _report = report; }

		internal void NewPage() {
			PageSettings ps = _report.PageSettings;
			_report.PageNumber++;
			_page = new Page(ps.PaperWidth, ps.PaperHeight);
			_left = ps.Margins.Left + ps.Gutter;
			_y = ps.Margins.Top;
			_bottom = ps.PaperHeight - ps.Margins.Bottom - Heights(SectionKind.PageFooter);
			_header_done = _has_details = false;
		}

		/// <summary>Called before a fetch, so the fetched record sees the page it will print on.</summary>
		internal void MakeRoom(float height) {
			if (_has_details && _y + height > _bottom) { EndPage(); NewPage(); }
		}

		internal void Place(Band band) {
			Bands(SectionKind.PageHeader);
			if (_has_details && _y + band.Height > _bottom) { EndPage(); NewPage(); Bands(SectionKind.PageHeader); }
			Put(band);
			_has_details = true;
			_last_values = Values(null);
		}

		/// <summary>Ends the run; a page begun for the fetch that found the end of data is dropped, unless it is the only one.</summary>
		internal void Finish() {
			if (_has_details || 0 == _report.Document.Pages.Count) EndPage();
			else _report.PageNumber--;
		}

		internal void EndPage() {
			Bands(SectionKind.PageHeader);
			_y = _bottom;
			// The footer shows the page's last record, not the fetch that found the end of data.
			object[] now = Values(_last_values);
			Bands(SectionKind.PageFooter);
			Values(now);
			_report.Document.AddPage(_page);
		}

		/// <summary>Returns the fields' values; when given values, puts them into the fields first.</summary>
		object[] Values(object[] set) {
			FieldCollection fields = _report.Fields;
			object[] vals = new object[fields.Count];
			for (int i = 0; i < vals.Length; i++) {
				vals[i] = fields[i].Value;
				if (null != set && i < set.Length) fields[i].Value = set[i];
			}
			return vals;
		}

		void Bands(SectionKind kind) {
			if (SectionKind.PageHeader == kind) {
				if (_header_done) return;
				_header_done = true;
			}
			for (int i = 0; i < _report.Sections.Count; i++)
				if (kind == _report.Sections[i].Kind) Put(Band.Format(_report, _report.Sections[i]));
		}

		void Put(Band band) {
			foreach (PageItem it in band.Items) _page.Items.Add(it.Offset(_left, _y));
			_y += band.Height;
		}

		float Heights(SectionKind kind) {
			float h = 0;
			for (int i = 0; i < _report.Sections.Count; i++)
				if (kind == _report.Sections[i].Kind) h += _report.Sections[i].Height;
			return h;
		}
	}
}

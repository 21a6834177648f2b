// Plain stand-in for the report engine, written from the project's callers (not the vendor's code).
// The exporters write the report's pages as laid out: PDF (hand-written, text operators with the
// standard Helvetica fonts, Courier for Courier text, lines and rectangles), HTML (absolutely placed
// text per page, spaces kept), RTF (the text in reading order, a line per row, tabs between items,
// Courier text in Courier) and XLS (the same rows, tab-separated).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Doc = DataDynamics.ActiveReports.Document.Document;

namespace DataDynamics.ActiveReports {
	internal static class PdfWriter {
		internal static void Write(Doc doc, string file) {
			// Objects: 1 catalog, 2 page tree, 3-10 fonts, then a page and its content per page.
			List<string> objs = new List<string>();
			StringBuilder kids = new StringBuilder();
			for (int i = 0; i < doc.Pages.Count; i++) kids.Append(11 + 2 * i).Append(" 0 R ");
			objs.Add("<< /Type /Catalog /Pages 2 0 R >>");
			objs.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + doc.Pages.Count + " >>");
			// Only the standard Type1 fonts are listed and none is embedded, so any family but
			// Courier prints in Helvetica. ActiveReports instead renders the font the control
			// names.
			foreach (string f in new[] { "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique", "Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique" })
				objs.Add("<< /Type /Font /Subtype /Type1 /BaseFont /" + f + " /Encoding /WinAnsiEncoding >>");
			for (int i = 0; i < doc.Pages.Count; i++) {
				Page p = doc.Pages[i];
				string content = Content(p);
				objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + N(p.Width * 72) + " " + N(p.Height * 72) + "] /Resources << /Font << /F1 3 0 R /F2 4 0 R /F3 5 0 R /F4 6 0 R /F5 7 0 R /F6 8 0 R /F7 9 0 R /F8 10 0 R >> >> /Contents " + (12 + 2 * i) + " 0 R >>");
				objs.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
			}
			StringBuilder sb = new StringBuilder("%PDF-1.4\n");
			List<int> offsets = new List<int>();
			for (int i = 0; i < objs.Count; i++) {
				offsets.Add(sb.Length);
				sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
			}
			int xref = sb.Length;
			sb.Append("xref\n0 ").Append(objs.Count + 1).Append("\n0000000000 65535 f \n");
			foreach (int off in offsets) sb.Append(off.ToString("D10")).Append(" 00000 n \n");
			sb.Append("trailer\n<< /Size ").Append(objs.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			byte[] bytes = new byte[sb.Length];
			// Characters above 255 are written as '?', unlike ActiveReports, which prints them.
			for (int i = 0; i < sb.Length; i++) bytes[i] = sb[i] < 256 ? (byte)sb[i] : (byte)'?';
			File.WriteAllBytes(file, bytes);
		}

		static string Content(Page p) {
			StringBuilder sb = new StringBuilder("0 0 0 RG 0.5 w\n");
			float ph = p.Height * 72;
			foreach (PageItem it in p.Items) {
				float x = it.X * 72, y = ph - it.Y * 72, w = it.W * 72, h = it.H * 72;
				switch (it.Kind) {
					case ItemKind.Line:
						sb.Append(N(x)).Append(' ').Append(N(y)).Append(" m ").Append(N(x + w)).Append(' ').Append(N(y - h)).Append(" l S\n");
						break;
					case ItemKind.Rect:
					case ItemKind.Ellipse:
						// An ellipse is stroked as its bounding rectangle here, whereas
						// ActiveReports draws the ellipse itself.
						sb.Append(N(x)).Append(' ').Append(N(y - h)).Append(' ').Append(N(w)).Append(' ').Append(N(h)).Append(" re S\n");
						break;
					case ItemKind.Text:
						float size = it.Style.Size;
						int font = 1 + (it.Style.Bold ? 1 : 0) + (it.Style.Italic ? 2 : 0) + (it.Style.Mono ? 4 : 0);
						Color c = it.Style.Color;
						sb.Append(N(c.R / 255F)).Append(' ').Append(N(c.G / 255F)).Append(' ').Append(N(c.B / 255F)).Append(" rg\n");
						float line_y = y - size;
						foreach (string line in it.Lines()) {
							float tw = line.Length * size * it.Style.GlyphWidth, tx = x;
							if (StringAlignment.Far == it.Style.Align) tx = x + w - tw;
							else if (StringAlignment.Center == it.Style.Align) tx = x + (w - tw) / 2;
							sb.Append("BT /F").Append(font).Append(' ').Append(N(size)).Append(" Tf ").Append(N(tx)).Append(' ').Append(N(line_y))
								.Append(" Td (").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj ET\n");
							line_y -= size * 1.2F;
						}
						break;
				}
			}
			return sb.ToString();
		}

		static string N(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
	}

	internal static class TextRows {
		/// <summary>The page's text items in reading order, grouped into rows that start at about the same height.</summary>
		internal static List<List<PageItem>> Of(Page p) {
			List<PageItem> text = p.Items.FindAll(it => ItemKind.Text == it.Kind);
			text.Sort((a, b) => a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X));
			List<List<PageItem>> rows = new List<List<PageItem>>();
			foreach (PageItem it in text) {
				if (0 == rows.Count || it.Y - rows[rows.Count - 1][0].Y > 0.05F) rows.Add(new List<PageItem>());
				rows[rows.Count - 1].Add(it);
			}
			foreach (List<PageItem> row in rows) row.Sort((a, b) => a.X.CompareTo(b.X));
			return rows;
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Pdf {
	public class PdfExport : IDisposable {
		public void Export(Doc document, string file) { PdfWriter.Write(document, file); }
		public void Dispose() { }
	}
}

namespace DataDynamics.ActiveReports.Export.Html {
	public class HtmlExport : IDisposable {
		public void Export(Doc document, string file) {
			StringBuilder sb = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>");
			sb.Append(WebUtility.HtmlEncode(document.Name ?? "")).Append("</title></head>\n<body style=\"background:#ccc\">\n");
			foreach (Page p in document.Pages) {
				sb.AppendFormat(CultureInfo.InvariantCulture, "<div style=\"position:relative;width:{0}in;height:{1}in;margin:8px;background:#fff\">\n", p.Width, p.Height);
				foreach (PageItem it in p.Items) {
					string box = string.Format(CultureInfo.InvariantCulture, "position:absolute;left:{0:0.###}in;top:{1:0.###}in;width:{2:0.###}in;height:{3:0.###}in", Math.Min(it.X, it.X + it.W), Math.Min(it.Y, it.Y + it.H), Math.Abs(it.W), Math.Abs(it.H));
					if (ItemKind.Text == it.Kind) {
						TextStyle s = it.Style;
						sb.AppendFormat(CultureInfo.InvariantCulture, "<div style=\"{0};overflow:hidden;white-space:pre-wrap;font-family:{1};font-size:{2}pt;font-weight:{3};font-style:{4};text-align:{5};color:{6}\">{7}</div>\n",
							box, s.FontName, s.Size, s.Bold ? "bold" : "normal", s.Italic ? "italic" : "normal",
							StringAlignment.Far == s.Align ? "right" : StringAlignment.Center == s.Align ? "center" : "left",
							ColorTranslator.ToHtml(s.Color), WebUtility.HtmlEncode(it.Text.Replace("\r", "")).Replace("\n", "<br>"));
					}
					else if (ItemKind.Line == it.Kind && 0 != it.W && 0 != it.H) {
						sb.AppendFormat(CultureInfo.InvariantCulture, "<svg style=\"{0};overflow:visible\"><line x1=\"{1}in\" y1=\"{2}in\" x2=\"{3}in\" y2=\"{4}in\" stroke=\"black\"/></svg>\n",
							box, it.W < 0 ? -it.W : 0, it.H < 0 ? -it.H : 0, it.W < 0 ? 0 : it.W, it.H < 0 ? 0 : it.H);
					}
					else {
						sb.Append("<div style=\"").Append(box).Append(ItemKind.Line == it.Kind ? ";border-top:1px solid black;border-left:1px solid black" : ";border:1px solid black")
							.Append(ItemKind.Ellipse == it.Kind ? ";border-radius:50%" : "").Append("\"></div>\n");
					}
				}
				sb.Append("</div>\n");
			}
			sb.Append("</body></html>\n");
			File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
		}
		public void Dispose() { }
	}
}

namespace DataDynamics.ActiveReports.Export.Rtf {
	public class RtfExport : IDisposable {
		public void Export(Doc document, string file) {
			StringBuilder sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}{\\f1 Courier New;}}\\fs20\n");
			for (int i = 0; i < document.Pages.Count; i++) {
				if (i > 0) sb.Append("\\page\n");
				foreach (List<PageItem> row in TextRows.Of(document.Pages[i])) {
					for (int j = 0; j < row.Count; j++) {
						if (j > 0) sb.Append("\\tab ");
						if (row[j].Style.Mono) sb.Append("{\\f1 ");
						if (row[j].Style.Bold) sb.Append("{\\b ");
						foreach (char c in row[j].Text) {
							if ('\\' == c || '{' == c || '}' == c) sb.Append('\\').Append(c);
							else if ('\n' == c) sb.Append("\\line ");
							else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
							else if ('\r' != c) sb.Append(c);
						}
						if (row[j].Style.Bold) sb.Append('}');
						if (row[j].Style.Mono) sb.Append('}');
					}
					sb.Append("\\par\n");
				}
			}
			sb.Append("}\n");
			File.WriteAllText(file, sb.ToString(), Encoding.ASCII);
		}
		public void Dispose() { }
	}
}

namespace DataDynamics.ActiveReports.Export.Xls {
	public class XlsExport : IDisposable {
		/// <summary>
		/// This writes UTF-8 tab-separated text rows, one per text row of a page, not the Excel
		/// workbook that ActiveReports' XlsExport produces.
		/// </summary>
		public void Export(Doc document, string file) {
			StringBuilder sb = new StringBuilder();
			foreach (Page p in document.Pages)
				foreach (List<PageItem> row in TextRows.Of(p))
					sb.Append(string.Join("\t", row.ConvertAll(it => it.Text.Replace('\t', ' ').Replace("\r", "").Replace('\n', ' ')))).Append("\r\n");
			File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
		}
		public void Dispose() { }
	}
}

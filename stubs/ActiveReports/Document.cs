// Plain stand-in for the report engine, written from the project's callers (not the vendor's code).
// The run's result: a Document of pages, each a simple display list (text, lines, rectangles,
// ellipses) in inches from the page's top-left corner.
// Print() is the printer's plain stand-in: there is no printer here, so it writes the pages as the
// PDF exporter does into the folder named by the environment variable FILMTOOL_PRINT_DIR, one file
// per print (<document name>_<time>.pdf). When the variable is unset or empty it does nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace DataDynamics.ActiveReports.Document {
	public class Margins {
		internal readonly float Left, Right, Top, Bottom;
		/// <summary>Inches, in the order of the project's option string: left, right, top, bottom.</summary>
		public Margins(float left, float right, float top, float bottom) {
			Left = left; Right = right; Top = top; Bottom = bottom;
		}
	}

	public class Document : IDisposable {
		internal const string PrintDirVariable = "FILMTOOL_PRINT_DIR";
		internal readonly List<Page> Pages = new List<Page>();
		/// <summary>Raised when pages are added or dropped, so a viewer shows them as they arrive.</summary>
		internal event EventHandler PagesChanged;

		public string Name { get; set; }

		public void Print() {
			string dir = Environment.GetEnvironmentVariable(PrintDirVariable);
			if (string.IsNullOrEmpty(dir)) return;
			Directory.CreateDirectory(dir);
			string name = string.IsNullOrEmpty(Name) ? "report" : Name;
			foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
			string file = Path.Combine(dir, name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".pdf");
			PdfWriter.Write(this, file);
		}

		public void Dispose() { ClearPages(); }

		internal void AddPage(Page page) {
			Pages.Add(page);
			PagesChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void ClearPages() {
			Pages.Clear();
			PagesChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace DataDynamics.ActiveReports {
	internal sealed class Page {
		internal readonly float Width, Height;
		internal readonly List<PageItem> Items = new List<PageItem>();
		internal Page(float width, float height) { Width = width; Height = height; }
	}

	internal enum ItemKind { Text, Line, Rect, Ellipse }

	/// <summary>One display item; a line runs from (X, Y) to (X + W, Y + H).</summary>
	internal sealed class PageItem {
		internal ItemKind Kind;
		internal float X, Y, W, H;
		internal string Text;
		internal TextStyle Style;

		internal PageItem Offset(float dx, float dy) {
			PageItem it = (PageItem)MemberwiseClone();
			it.X += dx;
			it.Y += dy;
			return it;
		}

		/// <summary>The text broken into lines that fit the item's width (average glyph width as its style says).</summary>
		internal List<string> Lines() {
			List<string> lines = new List<string>();
			int max = Math.Max(1, (int)(W * 72 / (Style.Size * Style.GlyphWidth)));
			foreach (string para in Text.Replace("\r\n", "\n").Split('\n')) {
				// Spaces are kept as they are (leading ones too: the Day-Out-Of-Days columns are spaced out).
				string line = null;
				foreach (string word in para.Split(' ')) {
					if (null != line && line.Length > 0 && line.Length + 1 + word.Length > max) { lines.Add(line); line = word; }
					else line = null == line ? word : line + " " + word;
				}
				lines.Add(line);
			}
			return lines;
		}
	}

	/// <summary>Text look from a control's CSS-like Style attribute (font-family/-size/-weight/-style, text-align, color).</summary>
	internal sealed class TextStyle {
		internal string FontName = "Arial";
		internal float Size = 10F;   // points
		internal bool Bold, Italic;
		internal StringAlignment Align = StringAlignment.Near;
		internal Color Color = Color.Black;

		/// <summary>Courier text is fixed-pitch (0.6 em a glyph); other text averages half an em.</summary>
		internal bool Mono { get { return FontName.StartsWith("Courier", StringComparison.OrdinalIgnoreCase); } }
		internal float GlyphWidth { get { return Mono ? 0.6F : 0.5F; } }

		internal static TextStyle FromCss(string css) {
			TextStyle ts = new TextStyle();
			if (null == css) return ts;
			foreach (string decl in css.Split(';')) {
				int colon = decl.IndexOf(':');
				if (colon < 1) continue;
				string key = decl.Substring(0, colon).Trim().ToLowerInvariant();
				string val = decl.Substring(colon + 1).Trim();
				string low = val.ToLowerInvariant();
				switch (key) {
					case "font-family": ts.FontName = val.Split(',')[0].Trim().Trim('\'', '"'); break;
					case "font-size":
						float f;
						string num = low.Replace("pt", "").Replace("px", "").Trim();
						if (float.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out f) && f > 0)
							ts.Size = low.EndsWith("px") ? f * 0.75F : f;
						break;
					case "font-weight": ts.Bold = "bold" == low || "bolder" == low || (int.TryParse(low, out int w) && w >= 600); break;
					case "font-style": ts.Italic = "italic" == low || "oblique" == low; break;
					case "text-align":
						ts.Align = "right" == low ? StringAlignment.Far : "center" == low ? StringAlignment.Center : StringAlignment.Near;
						break;
					case "color":
						try { ts.Color = ColorTranslator.FromHtml(val); } catch (Exception) { }
						break;
				}
			}
			return ts;
		}
	}
}

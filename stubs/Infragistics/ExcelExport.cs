// Stand-in for the vendor grid-to-spreadsheet exporter, written from the project's callers only: one
// header row plus one row per shown grid row, a CellExported event per cell so the handler can rewrite
// the value, and the workbook written as SpreadsheetML (XML that spreadsheet programs open).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	public class UltraGridExcelExporter : Component
	{
		public event CellExportedEventHandler CellExported;

		public object Export(UltraGrid grid, string fileName)
		{
			Workbook book = new Workbook();
			WorksheetRows rows = book.ActiveWorksheet.Rows;
			// Only band 0 is written, so child bands and their rows are left out. The real
			// exporter also writes child rows beneath their parent rows.
			UltraGridBand band = grid.DisplayLayout.Bands.Count > 0 ? grid.DisplayLayout.Bands[0] : null;
			List<UltraGridColumn> cols = band == null ? new List<UltraGridColumn>() : band.ShownColumns();
			for (int c = 0; c < cols.Count; c++) rows[0].Cells[c].Value = cols[c].Header.Caption;
			for (int r = 0; r < grid.Rows.VisibleRowCount; r++) {
				UltraGridRow row = grid.Rows.GetRowAtVisibleIndex(r);
				for (int c = 0; c < cols.Count; c++) {
					rows[r + 1].Cells[c].Value = row.Cells[cols[c]].Value;
					if (CellExported != null) CellExported(this, new CellExportedEventArgs(book, r + 1, c, row, cols[c]));
				}
			}
			book.Save(fileName);
			return book;
		}
	}

	public class CellExportedEventArgs : EventArgs
	{
		internal CellExportedEventArgs(Workbook book, int row, int col, UltraGridRow gridRow, UltraGridColumn gridCol)
		{
			Workbook = book; CurrentRowIndex = row; CurrentColumnIndex = col; GridRow = gridRow; GridColumn = gridCol;
		}
		public int CurrentColumnIndex { get; private set; }
		public int CurrentRowIndex { get; private set; }
		public UltraGridColumn GridColumn { get; private set; }
		public UltraGridRow GridRow { get; private set; }
		public Workbook Workbook { get; private set; }
	}

	public delegate void CellExportedEventHandler(object sender, CellExportedEventArgs e);

	public class Workbook
	{
		readonly Worksheet _sheet = new Worksheet();
		public Worksheet ActiveWorksheet { get { return _sheet; } }

		internal void Save(string fileName)
		{
			XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
			const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
			using (XmlWriter w = XmlWriter.Create(fileName, settings)) {
				w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				w.WriteStartElement("Workbook", ss);
				w.WriteAttributeString("xmlns", "ss", null, ss);
				w.WriteStartElement("Worksheet", ss);
				w.WriteAttributeString("Name", ss, "Sheet1");
				w.WriteStartElement("Table", ss);
				foreach (KeyValuePair<int, WorksheetRow> row in _sheet.Rows.Map.OrderBy(kv => kv.Key)) {
					w.WriteStartElement("Row", ss);
					w.WriteAttributeString("Index", ss, (row.Key + 1).ToString());
					foreach (KeyValuePair<int, WorksheetCell> cell in row.Value.Cells.Map.OrderBy(kv => kv.Key)) {
						w.WriteStartElement("Cell", ss);
						w.WriteAttributeString("Index", ss, (cell.Key + 1).ToString());
						w.WriteStartElement("Data", ss);
						// Every cell is written with the String type, so numbers and dates open as
						// text, whatever the file name's extension. The real exporter keeps the
						// cell value types in a genuine Excel workbook.
						w.WriteAttributeString("Type", ss, "String");
						w.WriteString(Convert.ToString(cell.Value.Value));
						w.WriteEndElement();
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
		}
	}

	public class Worksheet
	{
		readonly WorksheetRows _rows = new WorksheetRows();
		public WorksheetRows Rows { get { return _rows; } }
	}

	public class WorksheetRows
	{
		internal readonly Dictionary<int, WorksheetRow> Map = new Dictionary<int, WorksheetRow>();
		public WorksheetRow this[int i] { get { WorksheetRow r; if (!Map.TryGetValue(i, out r)) Map[i] = r = new WorksheetRow(); return r; } }
	}

	public class WorksheetRow
	{
		readonly WorksheetCells _cells = new WorksheetCells();
		public WorksheetCells Cells { get { return _cells; } }
	}

	public class WorksheetCells
	{
		internal readonly Dictionary<int, WorksheetCell> Map = new Dictionary<int, WorksheetCell>();
		public WorksheetCell this[int i] { get { WorksheetCell c; if (!Map.TryGetValue(i, out c)) Map[i] = c = new WorksheetCell(); return c; } }
	}

	public class WorksheetCell { public object Value { get; set; } }
}

/*
 * Saves an Infragistics grid to an Excel file and then opens the result with the shell.
 * ProcessFile calls DoExport. DoExport flattens any row layout into a single row of columns, runs
 * the exporter, and afterwards puts the grid back to its default layout. During the export,
 * CellExported replaces each written cell's value with the display text worked out from the data
 * store and schema display, so the sheet shows grid text rather than raw values.
 */
using System;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using Galdero.Compress;
using Galdero.Util.Layout;

namespace Galdero.Util
{
  public class ExportGridXlsDlg : SaveFileBaseDialog
  {
    /// <summary>
    /// Items and SchemaDisp are only passed on to the display-text helper in CellExported.
    /// </summary>
    protected UltraGridEx Grid = null;
    protected IDataStore  Items = null;
    protected SchemaDisp  SchemaDisp = null;

    public ExportGridXlsDlg(AppRoot root, IDataStore items, Galdero.Util.Layout.SchemaDisp sd, UltraGridEx grid)
      :base(root)
    {
      Root = root;
      Items = items;
      SchemaDisp = sd;
      Grid = grid;
    }

    public ExportGridXlsDlg(AppRoot root, Hash dlgparams, IDataStore items, Galdero.Util.Layout.SchemaDisp sd, UltraGridEx grid)
      :base(root, dlgparams)
    {
      Root = root;
      Items = items;
      SchemaDisp = sd;
      Grid = grid;
    }

    protected override void Defaults()
    {
      try {
        base.Defaults();
        this.Dlg.Title  = Root.ResStr("fts_file_xls_export_dlg_title");
        this.Dlg.Filter = Root.ResStr("fts_export_xls_filter");
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Returns null on success and an error Hash otherwise; a null grid or an empty file name fails
    /// without exporting.
    /// </summary>
    protected Hash DoExport(string fname)
    {
      Hash ret = null;
      System.Windows.Forms.Cursor old = System.Windows.Forms.Cursor.Current;
      try {
        if ((null != Grid) && (null != fname) && (fname.Length >= 1)) {
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
          UltraGridExcelExporter e = new UltraGridExcelExporter();
          // The handler is attached before Export so it fires for every cell written.
          e.CellExported += new CellExportedEventHandler(CellExported);
          FlattenLayout();
          e.Export((UltraGrid) Grid, fname);
        }
        else {
          ret = FileHelper.Err("ts_filestatus_export_err");
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
        ret = FileHelper.Err("ts_filestatus_export_err", e.Message);
      }
      finally {
        // Runs on success and failure alike, restoring the default layout and the cursor saved on
        // entry.
        RestoreLayout();
        System.Windows.Forms.Cursor.Current = old;
      }
      return ret;
    }

    protected override Hash ProcessFile(string fname)
    {
      Hash result = null;
      try {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        Diag.LogLine("Export XLS file:  Processing " + fname);

        result = DoExport(fname);
        // The file is opened only when the export reported no error.
        if (result != null) {
          return result;
        }

        UtilIO.ShellOpenFile(fname);

        return result;
      }
      catch (Exception e) {
        Diag.LogException(e);
        result = FileHelper.Err("ts_filestatus_export_err", e.Message);
        return result;
      }
    }

    protected void CellExported(object sender, CellExportedEventArgs ceea)
    {
      try {
        if (ceea == null) {
          return;
        }
        // Finds the grid cell behind the exported row and column so its display text can be
        // computed.
        UltraGridCell cell = ceea.GridRow.Cells[ceea.GridColumn];
        if (cell == null) {
          return;
        }

        string tmp = UtilUI.FigureCellDisplayText(Root, Items, SchemaDisp, cell);

        ceea.Workbook.ActiveWorksheet.Rows[ceea.CurrentRowIndex].Cells[ceea.CurrentColumnIndex].Value = tmp;

      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    protected void RestoreLayout()
    {
      try {
        Grid.Behavior.DefaultLayout();
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    protected void FlattenLayout()
    {
      try {
        // Without row layout the columns already sit in one row, so nothing is changed.
        if (! Grid.DataBand.UseRowLayout) { return; }

        UltraGridLayout layout = Grid.DataBand.Layout;
        if (null == layout) { return; }

        ColumnsCollection cols = Grid.DataBand.Columns;
        if ((null == cols) || (cols.Count < 1)) { return; }

        int index = 0;
        System.Collections.ArrayList hidden = new System.Collections.ArrayList();

        // Visible columns get positions 0, 1, 2 and so on in collection order, and hidden ones
        // follow them. With A, hidden B and C this gives A=0, C=1, B=2.
        foreach(UltraGridColumn col in cols) {
          if (col.Hidden) {
            hidden.Add(col);
            continue;
          }
          FlattenColumn(col, index++);
        }

        if ((hidden == null) || (hidden.Count < 1)) {
          return;
        }

        foreach (UltraGridColumn h in hidden) {
          FlattenColumn(h, index++);
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Puts a column at (orig_x, 0) with a span of one cell each way.
    /// </summary>
    protected void FlattenColumn(UltraGridColumn col, int orig_x)
    {
      try {
        col.RowLayoutColumnInfo.OriginX = orig_x;
        col.RowLayoutColumnInfo.OriginY = 0;
        col.RowLayoutColumnInfo.SpanX = 1;
        col.RowLayoutColumnInfo.SpanY = 1;
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }
  }
}

/*
 * Base save dialog for report exports: it sets a shared title and a format-specific filter, and
 * when the user confirms a file, writes the report through the subclass's ExportReport and then
 * opens the result with the shell. Any failure comes back as an error Hash, which FileOk shows
 * while keeping the dialog open.
 */
using System;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using Galdero.Util;

namespace Galdero.Util.Report {
  public abstract class ReportExportDlg : SaveFileBaseDialog  {

    //---- Ctor ---------------------------------------------------------------

    public ReportExportDlg(AppRoot root, ReportBase report) : base(root) {
      _report = report;
    }

    public ReportExportDlg(AppRoot root, Hash dlgparams, ReportBase report) : base(root, dlgparams) {
      _report = report;
    }

    //---- Misc ---------------------------------------------------------------

    protected override void Defaults() {
      // Runs after the shared defaults and replaces their title and filter; the filter's resource
      // key comes from the subclass.
      try {
        base.Defaults();
        Dlg.Title = Root.ResStr("fts_report_export_dlg_title");
        Dlg.Filter = Root.ResStr(FilterKey);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    protected abstract string FilterKey { get; }

    /// <summary>
    /// The previous cursor is restored in finally on every path. A null result from ExportReport
    /// means success and the file is then opened with the shell; a report without a document gives
    /// an error Hash, and any exception is turned into one through ExportError.
    /// </summary>
    protected override Hash ProcessFile(string fname) {
      Cursor curs = Cursor.Current;
      Hash report;
      try {
        Cursor.Current = Cursors.WaitCursor;
        Diag.LogLine("Export report:  Processing " + fname);
        if (null != Report && null != Report.Document) {
          Root.Winapp.StatusMessage("ts_status_exporting");
          report = ExportReport(fname);
          if (null != report) return report;
          UtilIO.ShellOpenFile(fname);
        }
        else {
          report = FileHelper.Err("ts_filestatus_export_err");
          return report;
        }
        return null;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return ExportError(e);
      }
      finally {
        Cursor.Current = curs;
      }
    }

    /// <summary>
    /// A null exception, or an empty message in the string overload, gives null, which FileOk
    /// treats as success.
    /// </summary>
    protected Hash ExportError(Exception e) {
      if (null == e) return null;
      return ExportError(e.Message);
    }

    protected Hash ExportError(string msg) {
      if (null == msg || msg.Length < 1) return null;
      Hash report = FileHelper.Err("ts_filestatus_export_err");
      report.SafeSetStr("ts_filestatus_sysmsg", msg);
      return report;
    }


    /// <summary>
    /// Writes the report to fname and returns null on success, or an error Hash.
    /// </summary>
    protected abstract Hash ExportReport(string fname);

    //---- Props --------------------------------------------------------------

    public ReportBase Report {
      get { return _report; }
    }

    //---- Data ---------------------------------------------------------------

    protected ReportBase _report = null;

  }
}

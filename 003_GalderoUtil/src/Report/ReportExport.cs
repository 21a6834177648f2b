/*
 * Static entry points that export a report in one format each, by building the matching save
 * dialog and showing it through RunDlg. The file is actually written in the dialog's FileOk
 * handling, so these methods only start the dialog and log any failure.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Galdero.Util;


namespace Galdero.Util.Report {
  public class ReportExport {

    //---- Ctor ---------------------------------------------------------------

    protected ReportExport() {}

    //-------------------------------------------------------------------------

    public static void PdfExportDlg(AppRoot root, ReportBase report) {
      try {
        ReportExportPdfDlg dlg = new ReportExportPdfDlg(root, report);
        RunDlg(root, report, dlg);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    public static void HtmlExportDlg(AppRoot root, ReportBase report) {
      try {
        ReportExportHtmlDlg dlg = new ReportExportHtmlDlg(root, report);
        RunDlg(root, report, dlg);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    public static void XlsExportDlg(AppRoot root, ReportBase report) {
      try {
        ReportExportXlsDlg dlg = new ReportExportXlsDlg(root, report);
        RunDlg(root, report, dlg);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    public static void RtfExportDlg(AppRoot root, ReportBase report) {
      try {
        ReportExportRtfDlg dlg = new ReportExportRtfDlg(root, report);
        RunDlg(root, report, dlg);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Returns without showing anything if any argument is null. The dialog result is not otherwise
    /// used, because the export already happened while the dialog was open.
    /// </summary>
    protected static void RunDlg(AppRoot root, ReportBase report, ReportExportDlg dlg) {
      try {
        if (null == root) return;
        if (null == report) return;
        if (null == dlg) return;
        DialogResult dr = dlg.Go();
        if (dr != DialogResult.OK) return;
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }
  }
}

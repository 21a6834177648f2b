/*
 * Export dialog variant that writes the report's document as XLS through the ActiveReports XLS
 * exporter. FilterKey names the resource for the file filter, and ExportReport returns null on
 * success or, after logging a failure, the hash from ExportError.
 */
using System;
using DataDynamics.ActiveReports.Export.Xls;

namespace Galdero.Util.Report
{
	public class ReportExportXlsDlg : ReportExportDlg
	{
		public ReportExportXlsDlg(AppRoot root,ReportBase report) : 
			base(root,report)
		{}

		public ReportExportXlsDlg(AppRoot root,
			Hash dlgparams,
			ReportBase report) : base(root,dlgparams,report)
		{}

		protected override string FilterKey
		{
			get{return "fts_export_xls_filter";}
		}

		protected override Hash ExportReport(string fname)
		{		
			try
			{
				XlsExport export = new XlsExport();
				export.Export(Report.Document,fname); 
				export.Dispose();
				return null;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return ExportError(ex);
			}
		}
	}
}

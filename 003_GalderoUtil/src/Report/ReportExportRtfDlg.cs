/*
 * Export dialog variant that writes the report's document as RTF through the ActiveReports RTF
 * exporter. FilterKey names the resource for the file filter, and ExportReport returns null on
 * success or, after logging a failure, the hash from ExportError.
 */
using System;
using DataDynamics.ActiveReports.Export.Rtf;

namespace Galdero.Util.Report
{
	public class ReportExportRtfDlg : ReportExportDlg
	{
		public ReportExportRtfDlg(AppRoot root,ReportBase report) : 
			base(root,report)
		{}

		public ReportExportRtfDlg(AppRoot root,
			Hash dlgparams,
			ReportBase report) : base(root,dlgparams,report)
		{}

		protected override string FilterKey
		{
			get{return "fts_export_rtf_filter";}
		}

		protected override Hash ExportReport(string fname)
		{		
			try
			{
				RtfExport export = new RtfExport();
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

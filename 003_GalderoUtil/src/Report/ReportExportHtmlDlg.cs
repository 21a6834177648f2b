/*
 * Export dialog variant that writes the report's document as HTML through the ActiveReports HTML
 * exporter. FilterKey names the resource for the file filter, and ExportReport returns null on
 * success or, after logging a failure, the hash from ExportError.
 */
using System;

using DataDynamics.ActiveReports.Export.Html;

namespace Galdero.Util.Report
{
	public class ReportExportHtmlDlg : ReportExportDlg
	{
		public ReportExportHtmlDlg(AppRoot root,ReportBase report) : 
			base(root,report)
		{}

		public ReportExportHtmlDlg(AppRoot root,
			Hash dlgparams,
			ReportBase report) : base(root,dlgparams,report)
		{}

		protected override string FilterKey
		{
			get{return "fts_export_html_filter";}
		}

		protected override Hash ExportReport(string fname)
		{		
			try
			{
				HtmlExport export = new HtmlExport();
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

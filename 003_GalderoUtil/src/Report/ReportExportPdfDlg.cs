/*
 * Export dialog variant that writes the report's document as PDF through the ActiveReports PDF
 * exporter. FilterKey names the resource for the file filter, and ExportReport returns null on
 * success or, after logging a failure, the hash from ExportError.
 */
using System;

using DataDynamics.ActiveReports.Export.Pdf;

namespace Galdero.Util.Report
{
	public class ReportExportPdfDlg : ReportExportDlg
	{
		public ReportExportPdfDlg(AppRoot root,ReportBase report) : 
			base(root,report)
		{}

		public ReportExportPdfDlg(AppRoot root,
			Hash dlgparams,
			ReportBase report) : base(root,dlgparams,report)
		{}

		protected override string FilterKey
		{
			get{return "fts_export_pdf_filter";}
		}

		protected override Hash ExportReport(string fname)
		{		
			try
			{
				PdfExport export = new PdfExport();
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

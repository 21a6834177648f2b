namespace Galdero.Util.Designer {
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for designer_report_auxtoolbar.
	/// </summary>
	public class designer_report_auxtoolbar : System.Windows.Forms.UserControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Button _BTN_MAKE_REPORT;
		public System.Windows.Forms.Button _BTN_PDF_EXPORT;
		public System.Windows.Forms.Button _BTN_HTML_EXPORT;
		public System.Windows.Forms.Button _BTN_XLS_EXPORT;
		public System.Windows.Forms.Button _BTN_RTF_EXPORT;

		public designer_report_auxtoolbar() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._BTN_MAKE_REPORT = new System.Windows.Forms.Button();
			this._BTN_PDF_EXPORT = new System.Windows.Forms.Button();
			this._BTN_HTML_EXPORT = new System.Windows.Forms.Button();
			this._BTN_XLS_EXPORT = new System.Windows.Forms.Button();
			this._BTN_RTF_EXPORT = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _BTN_MAKE_REPORT
			// 
			this._BTN_MAKE_REPORT.BackColor = System.Drawing.SystemColors.Control;
			this._BTN_MAKE_REPORT.ForeColor = System.Drawing.SystemColors.Control;
			this._BTN_MAKE_REPORT.Location = new System.Drawing.Point(8, 0);
			this._BTN_MAKE_REPORT.Name = "_BTN_MAKE_REPORT";
			this._BTN_MAKE_REPORT.Size = new System.Drawing.Size(40, 40);
			this._BTN_MAKE_REPORT.TabIndex = 0;
			this._BTN_MAKE_REPORT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _BTN_PDF_EXPORT
			// 
			this._BTN_PDF_EXPORT.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._BTN_PDF_EXPORT.BackColor = System.Drawing.SystemColors.Control;
			this._BTN_PDF_EXPORT.ForeColor = System.Drawing.SystemColors.Control;
			this._BTN_PDF_EXPORT.Location = new System.Drawing.Point(208, 0);
			this._BTN_PDF_EXPORT.Name = "_BTN_PDF_EXPORT";
			this._BTN_PDF_EXPORT.Size = new System.Drawing.Size(40, 40);
			this._BTN_PDF_EXPORT.TabIndex = 1;
			this._BTN_PDF_EXPORT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _BTN_HTML_EXPORT
			// 
			this._BTN_HTML_EXPORT.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._BTN_HTML_EXPORT.BackColor = System.Drawing.SystemColors.Control;
			this._BTN_HTML_EXPORT.ForeColor = System.Drawing.SystemColors.Control;
			this._BTN_HTML_EXPORT.Location = new System.Drawing.Point(256, 0);
			this._BTN_HTML_EXPORT.Name = "_BTN_HTML_EXPORT";
			this._BTN_HTML_EXPORT.Size = new System.Drawing.Size(40, 40);
			this._BTN_HTML_EXPORT.TabIndex = 2;
			this._BTN_HTML_EXPORT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _BTN_XLS_EXPORT
			// 
			this._BTN_XLS_EXPORT.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._BTN_XLS_EXPORT.BackColor = System.Drawing.SystemColors.Control;
			this._BTN_XLS_EXPORT.ForeColor = System.Drawing.SystemColors.Control;
			this._BTN_XLS_EXPORT.Location = new System.Drawing.Point(112, 0);
			this._BTN_XLS_EXPORT.Name = "_BTN_XLS_EXPORT";
			this._BTN_XLS_EXPORT.Size = new System.Drawing.Size(40, 40);
			this._BTN_XLS_EXPORT.TabIndex = 3;
			this._BTN_XLS_EXPORT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _BTN_RTF_EXPORT
			// 
			this._BTN_RTF_EXPORT.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._BTN_RTF_EXPORT.BackColor = System.Drawing.SystemColors.Control;
			this._BTN_RTF_EXPORT.ForeColor = System.Drawing.SystemColors.Control;
			this._BTN_RTF_EXPORT.Location = new System.Drawing.Point(160, 0);
			this._BTN_RTF_EXPORT.Name = "_BTN_RTF_EXPORT";
			this._BTN_RTF_EXPORT.Size = new System.Drawing.Size(40, 40);
			this._BTN_RTF_EXPORT.TabIndex = 4;
			this._BTN_RTF_EXPORT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// designer_report_auxtoolbar
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._BTN_MAKE_REPORT,
																		  this._BTN_RTF_EXPORT,
																		  this._BTN_XLS_EXPORT,
																		  this._BTN_HTML_EXPORT,
																		  this._BTN_PDF_EXPORT});
			this.Name = "designer_report_auxtoolbar";
			this.Size = new System.Drawing.Size(296, 40);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

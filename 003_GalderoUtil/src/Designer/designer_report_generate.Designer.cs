namespace Galdero.Util.Designer {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for designer_report_generate.
	/// </summary>
	public class designer_report_generate : System.Windows.Forms.UserControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Panel _PANEL_VIEWER;
		public DataDynamics.ActiveReports.Viewer.Viewer _VIEWER;
		private System.Windows.Forms.Splitter _SPLITTER;
		public designer_report_auxtoolbar _AUXTOOLBAR;

		public designer_report_generate() {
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
			this._PANEL_VIEWER = new System.Windows.Forms.Panel();
			this._VIEWER = new DataDynamics.ActiveReports.Viewer.Viewer();
			this._SPLITTER = new System.Windows.Forms.Splitter();
			this._AUXTOOLBAR = new Galdero.Util.Designer.designer_report_auxtoolbar();
			this._PANEL_VIEWER.SuspendLayout();
			this.SuspendLayout();
			// 
			// _PANEL_VIEWER
			// 
			this._PANEL_VIEWER.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this._VIEWER});
			this._PANEL_VIEWER.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PANEL_VIEWER.Location = new System.Drawing.Point(0, 40);
			this._PANEL_VIEWER.Name = "_PANEL_VIEWER";
			this._PANEL_VIEWER.Size = new System.Drawing.Size(528, 200);
			this._PANEL_VIEWER.TabIndex = 4;
			// 
			// _VIEWER
			// 
			this._VIEWER.BackColor = System.Drawing.SystemColors.Control;
			this._VIEWER.Dock = System.Windows.Forms.DockStyle.Fill;
			this._VIEWER.Location = new System.Drawing.Point(0, 0);
			this._VIEWER.Name = "_VIEWER";
			this._VIEWER.ReportViewer.CurrentPage = 0;
			this._VIEWER.ReportViewer.MultiplePageCols = 3;
			this._VIEWER.ReportViewer.MultiplePageRows = 2;
			this._VIEWER.ReportViewer.RulerVisible = false;
			this._VIEWER.Size = new System.Drawing.Size(528, 200);
			this._VIEWER.TabIndex = 0;
			this._VIEWER.TableOfContents.Enabled = false;
			this._VIEWER.TableOfContents.Text = "Contents";
			this._VIEWER.TableOfContents.Width = 200;
			this._VIEWER.Toolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this._VIEWER.Toolbar.Wrappable = false;
			// 
			// _SPLITTER
			// 
			this._SPLITTER.Location = new System.Drawing.Point(0, 40);
			this._SPLITTER.Name = "_SPLITTER";
			this._SPLITTER.Size = new System.Drawing.Size(3, 200);
			this._SPLITTER.TabIndex = 5;
			this._SPLITTER.TabStop = false;
			this._SPLITTER.Visible = false;
			// 
			// _AUXTOOLBAR
			// 
			this._AUXTOOLBAR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this._AUXTOOLBAR.Location = new System.Drawing.Point(0, 0);
			this._AUXTOOLBAR.Name = "_AUXTOOLBAR";
			this._AUXTOOLBAR.Size = new System.Drawing.Size(528, 40);
			this._AUXTOOLBAR.TabIndex = 6;
			// 
			// designer_report_generate
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._AUXTOOLBAR,
																		  this._SPLITTER,
																		  this._PANEL_VIEWER});
			this.DockPadding.Top = 40;
			this.Name = "designer_report_generate";
			this.Size = new System.Drawing.Size(528, 240);
			this._PANEL_VIEWER.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

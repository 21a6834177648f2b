namespace Galdero.Util.Designer {
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for designer_report_design.
	/// </summary>
	public class designer_report_design : System.Windows.Forms.UserControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Panel _PANEL_MAIN;
		public DataDynamics.ActiveReports.Design.Designer _AR_DESIGNER;

		public designer_report_design() {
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
			this._PANEL_MAIN = new System.Windows.Forms.Panel();
			this._AR_DESIGNER = new DataDynamics.ActiveReports.Design.Designer();
			this._PANEL_MAIN.SuspendLayout();
			this.SuspendLayout();
			// 
			// _PANEL_MAIN
			// 
			this._PANEL_MAIN.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this._AR_DESIGNER});
			this._PANEL_MAIN.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PANEL_MAIN.Location = new System.Drawing.Point(0, 0);
			this._PANEL_MAIN.Name = "_PANEL_MAIN";
			this._PANEL_MAIN.Size = new System.Drawing.Size(392, 504);
			this._PANEL_MAIN.TabIndex = 0;
			// 
			// _AR_DESIGNER
			// 
			this._AR_DESIGNER.DesignUnits = DataDynamics.ActiveReports.Design.MeasurementUnits.Inch;
			this._AR_DESIGNER.Dock = System.Windows.Forms.DockStyle.Fill;
			this._AR_DESIGNER.DrawGrid = false;
			this._AR_DESIGNER.GridX = 16;
			this._AR_DESIGNER.GridY = 16;
			this._AR_DESIGNER.IsDirty = false;
			this._AR_DESIGNER.Location = new System.Drawing.Point(0, 0);
			this._AR_DESIGNER.LockControls = false;
			this._AR_DESIGNER.Name = "_AR_DESIGNER";
			this._AR_DESIGNER.ShowDataSourceIcon = true;
			this._AR_DESIGNER.Size = new System.Drawing.Size(392, 504);
			this._AR_DESIGNER.SnapGrid = true;
			this._AR_DESIGNER.TabIndex = 0;
			this._AR_DESIGNER.ToolBoxItem = null;
			// 
			// designer_report_design
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._PANEL_MAIN});
			this.Name = "designer_report_design";
			this.Size = new System.Drawing.Size(392, 504);
			this._PANEL_MAIN.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

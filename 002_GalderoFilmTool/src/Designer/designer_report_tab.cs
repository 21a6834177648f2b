/*
 * A two-tab Infragistics NotePage control that fills this panel. The first tab, Print/View, hosts
 * the report viewer, and the second, Options, hosts designer_report_options. Each child fills its
 * own page. All parts are public fields so a host can reach both panels directly.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Infragistics.Win.UltraWinTabControl;

namespace Galdero.FilmTool.Designer
{
	/// <summary>
	/// Summary description for designer_report_tab.
	/// </summary>
	public class designer_report_tab : System.Windows.Forms.UserControl
	{
		public Infragistics.Win.UltraWinTabControl.UltraTabControl _TABCTRL;
		public Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage _SHARED;
		public Infragistics.Win.UltraWinTabControl.UltraTabPageControl _TAB_OPTIONS;
		public Infragistics.Win.UltraWinTabControl.UltraTabPageControl _TAB_GENERATE;
		/// <summary>
		/// The options panel, docked to fill the Options page, whose 406 by 451 size replaces its
		/// own 304 by 288 default.
		/// </summary>
		public designer_report_options _OPTIONS;
		/// <summary>
		/// Docked to fill the Print/View page. DockPadding.Top of 40 keeps anything docked inside
		/// it 40 pixels below the top edge.
		/// </summary>
		public Galdero.Util.Designer.designer_report_generate _REPORT_VIEWER;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_report_tab()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this._TAB_GENERATE = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._REPORT_VIEWER = new Galdero.Util.Designer.designer_report_generate();
			this._TAB_OPTIONS = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._OPTIONS = new Galdero.FilmTool.Designer.designer_report_options();
			this._TABCTRL = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this._SHARED = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this._TAB_GENERATE.SuspendLayout();
			this._TAB_OPTIONS.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._TABCTRL)).BeginInit();
			this._TABCTRL.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TAB_GENERATE
			// 
			this._TAB_GENERATE.Controls.Add(this._REPORT_VIEWER);
			this._TAB_GENERATE.Location = new System.Drawing.Point(-10000, -10000);
			this._TAB_GENERATE.Name = "_TAB_GENERATE";
			this._TAB_GENERATE.Size = new System.Drawing.Size(406, 451);
			// 
			// _REPORT_VIEWER
			// 
			this._REPORT_VIEWER.Dock = System.Windows.Forms.DockStyle.Fill;
			this._REPORT_VIEWER.DockPadding.Top = 40;
			this._REPORT_VIEWER.Location = new System.Drawing.Point(0, 0);
			this._REPORT_VIEWER.Name = "_REPORT_VIEWER";
			this._REPORT_VIEWER.Size = new System.Drawing.Size(406, 451);
			this._REPORT_VIEWER.TabIndex = 0;
			// 
			// _TAB_OPTIONS
			// 
			this._TAB_OPTIONS.Controls.Add(this._OPTIONS);
			this._TAB_OPTIONS.Location = new System.Drawing.Point(1, 20);
			this._TAB_OPTIONS.Name = "_TAB_OPTIONS";
			this._TAB_OPTIONS.Size = new System.Drawing.Size(406, 451);
			// 
			// _OPTIONS
			// 
			this._OPTIONS.Dock = System.Windows.Forms.DockStyle.Fill;
			this._OPTIONS.Location = new System.Drawing.Point(0, 0);
			this._OPTIONS.Name = "_OPTIONS";
			this._OPTIONS.Size = new System.Drawing.Size(406, 451);
			this._OPTIONS.TabIndex = 0;
			// 
			// _TABCTRL
			// 
			this._TABCTRL.Controls.Add(this._SHARED);
			this._TABCTRL.Controls.Add(this._TAB_GENERATE);
			this._TABCTRL.Controls.Add(this._TAB_OPTIONS);
			this._TABCTRL.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TABCTRL.Location = new System.Drawing.Point(0, 0);
			this._TABCTRL.Name = "_TABCTRL";
			this._TABCTRL.SharedControlsPage = this._SHARED;
			this._TABCTRL.Size = new System.Drawing.Size(408, 472);
			this._TABCTRL.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.NotePage;
			this._TABCTRL.TabIndex = 0;
			ultraTab1.TabPage = this._TAB_GENERATE;
			ultraTab1.Tag = "fts_report_tab_label_printview";
			ultraTab1.Text = "*Print/View";
			ultraTab2.TabPage = this._TAB_OPTIONS;
			ultraTab2.Tag = "fts_report_tab_label_options";
			ultraTab2.Text = "*Options";
			this._TABCTRL.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																								ultraTab1,
																								ultraTab2});
			// 
			// _SHARED
			// 
			this._SHARED.Location = new System.Drawing.Point(-10000, -10000);
			this._SHARED.Name = "_SHARED";
			this._SHARED.Size = new System.Drawing.Size(406, 451);
			// 
			// designer_report_tab
			// 
			this.Controls.Add(this._TABCTRL);
			this.Name = "designer_report_tab";
			this.Size = new System.Drawing.Size(408, 472);
			this._TAB_GENERATE.ResumeLayout(false);
			this._TAB_OPTIONS.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._TABCTRL)).EndInit();
			this._TABCTRL.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

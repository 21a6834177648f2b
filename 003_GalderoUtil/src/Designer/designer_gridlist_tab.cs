/*
 * Lays out a grid above a selection bar. A fill panel holds three docked children: a top panel
 * with the grid, a disabled splitter, and a bottom panel holding a designer_gridlist_select.
 * Docking gives the bottom-docked items their height first, and the Fill top panel takes what
 * remains.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
  public class designer_gridlist_tab : System.Windows.Forms.UserControl
  {
    public designer_gridlist_tab()
    {
      InitializeComponent();
      
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
        if (components != null)
        {
          components.Dispose();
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
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout1 = new Infragistics.Win.UltraWinGrid.UltraGridLayout();
			this._GRID = new UltraGridEx();
			this._PANEL_LEFT = new System.Windows.Forms.Panel();
			this._PANEL_TOP = new System.Windows.Forms.Panel();
			this._SPLITTER = new System.Windows.Forms.Splitter();
			this._PANEL_BOTTOM = new System.Windows.Forms.Panel();
			this._GRID_SELECT = new designer_gridlist_select();
			((System.ComponentModel.ISupportInitialize)(this._GRID)).BeginInit();
			this._PANEL_LEFT.SuspendLayout();
			this._PANEL_TOP.SuspendLayout();
			this._PANEL_BOTTOM.SuspendLayout();
			this.SuspendLayout();
			// 
			// _GRID
			// 
			this._GRID.AllowDrop = true;
			this._GRID.Behavior = null;
			this._GRID.Dock = System.Windows.Forms.DockStyle.Fill;
			this._GRID.Layouts.Add(ultraGridLayout1);
			this._GRID.Location = new System.Drawing.Point(0, 0);
			this._GRID.Name = "_GRID";
			this._GRID.Size = new System.Drawing.Size(552, 301);
			this._GRID.TabIndex = 0;
			this._GRID.Tag = "ts_gridlist_contacts";
			this._GRID.Text = "*Lists";
			// 
			// _PANEL_LEFT
			// 
			this._PANEL_LEFT.Controls.Add(this._PANEL_TOP);
			this._PANEL_LEFT.Controls.Add(this._SPLITTER);
			this._PANEL_LEFT.Controls.Add(this._PANEL_BOTTOM);
			this._PANEL_LEFT.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PANEL_LEFT.Location = new System.Drawing.Point(0, 0);
			this._PANEL_LEFT.Name = "_PANEL_LEFT";
			this._PANEL_LEFT.Size = new System.Drawing.Size(552, 360);
			this._PANEL_LEFT.TabIndex = 6;
			// 
			// _PANEL_TOP
			// 
			this._PANEL_TOP.Controls.Add(this._GRID);
			this._PANEL_TOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PANEL_TOP.Location = new System.Drawing.Point(0, 0);
			this._PANEL_TOP.Name = "_PANEL_TOP";
			this._PANEL_TOP.Size = new System.Drawing.Size(552, 301);
			this._PANEL_TOP.TabIndex = 2;
			// 
			// _SPLITTER
			// 
			this._SPLITTER.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._SPLITTER.Enabled = false;
			this._SPLITTER.Location = new System.Drawing.Point(0, 301);
			this._SPLITTER.Name = "_SPLITTER";
			this._SPLITTER.Size = new System.Drawing.Size(552, 3);
			this._SPLITTER.TabIndex = 1;
			this._SPLITTER.TabStop = false;
			// 
			// _PANEL_BOTTOM
			// 
			this._PANEL_BOTTOM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._PANEL_BOTTOM.Controls.Add(this._GRID_SELECT);
			this._PANEL_BOTTOM.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._PANEL_BOTTOM.Location = new System.Drawing.Point(0, 304);
			this._PANEL_BOTTOM.Name = "_PANEL_BOTTOM";
			this._PANEL_BOTTOM.Size = new System.Drawing.Size(552, 56);
			this._PANEL_BOTTOM.TabIndex = 0;
			// 
			// _GRID_SELECT
			// 
			this._GRID_SELECT.BackColor = System.Drawing.SystemColors.ControlDark;
			this._GRID_SELECT.Dock = System.Windows.Forms.DockStyle.Fill;
			this._GRID_SELECT.Location = new System.Drawing.Point(0, 0);
			this._GRID_SELECT.Name = "_GRID_SELECT";
			this._GRID_SELECT.Size = new System.Drawing.Size(548, 52);
			this._GRID_SELECT.TabIndex = 0;
			// 
			// designer_gridlist_tab
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this._PANEL_LEFT);
			this.Name = "designer_gridlist_tab";
			this.Size = new System.Drawing.Size(552, 360);
			((System.ComponentModel.ISupportInitialize)(this._GRID)).EndInit();
			this._PANEL_LEFT.ResumeLayout(false);
			this._PANEL_TOP.ResumeLayout(false);
			this._PANEL_BOTTOM.ResumeLayout(false);
			this.ResumeLayout(false);

    }
		#endregion
		/// <summary>
		/// Public, so outside code reaches the embedded bar's buttons through _GRID_SELECT._BTN_OK
		/// and _GRID_SELECT._BTN_CANCEL.
		/// </summary>
		new public Galdero.Util.Designer.designer_gridlist_select _GRID_SELECT;
		/// <summary>
		/// The splitter is disabled, so the bottom bar cannot be dragged. Heights add up as grid
		/// 301 + splitter 3 + bar 56 = 360.
		/// </summary>
		new public System.Windows.Forms.Splitter _SPLITTER;
		new public System.Windows.Forms.Panel _PANEL_BOTTOM;
		new public System.Windows.Forms.Panel _PANEL_LEFT;
		new public System.Windows.Forms.Panel _PANEL_TOP;
		new public UltraGridEx _GRID;
		private System.ComponentModel.Container components = null;
  }
}

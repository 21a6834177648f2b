/*
 * Stacks a 24-pixel header, a disabled one-pixel splitter acting as a divider line, and a filling
 * panel holding a tab control whose tabs sit bottom-left and can be dragged to reorder. The panel
 * is added first and the header last; docking lays out from the end of the collection, so header
 * and splitter take the top before the panel fills what remains.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
	//
	// designer_dockable
	//
	// UserControl implementing a regional dockable window in the UI designer.
	//
	public class designer_dockable : System.Windows.Forms.UserControl
	{
		public UltraTabCtrlEx TABCTRL;
		public PanelEx PANEL;
		public System.Windows.Forms.Splitter SPLITTER;
		public designer_section_header HEADER;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_dockable()
		{
			InitializeComponent();
			// Together these paint only during the paint message and into an off-screen buffer,
			// which cuts flicker on redraw.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs pea)
		{	// base does all drawing
			base.OnPaint(pea);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.HEADER = new Galdero.Util.Designer.designer_section_header();
			this.SPLITTER = new System.Windows.Forms.Splitter();
			this.PANEL = new Galdero.Util.PanelEx();
			this.TABCTRL = new Galdero.Util.Designer.UltraTabCtrlEx();
			this.PANEL.SuspendLayout();
			this.SuspendLayout();
			// 
			// HEADER
			// 
			this.HEADER.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.HEADER.Dock = System.Windows.Forms.DockStyle.Top;
			this.HEADER.DockPadding.All = 1;
			this.HEADER.Name = "HEADER";
			this.HEADER.Size = new System.Drawing.Size(248, 24);
			this.HEADER.TabIndex = 0;
			this.HEADER.Load += new System.EventHandler(this.designer_section_header1_Load);
			// 
			// SPLITTER
			// 
			this.SPLITTER.Dock = System.Windows.Forms.DockStyle.Top;
			this.SPLITTER.Enabled = false;
			this.SPLITTER.Location = new System.Drawing.Point(0, 24);
			this.SPLITTER.Name = "SPLITTER";
			this.SPLITTER.Size = new System.Drawing.Size(248, 1);
			this.SPLITTER.TabIndex = 1;
			this.SPLITTER.TabStop = false;
			// 
			// PANEL
			// 
			this.PANEL.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.TABCTRL});
			this.PANEL.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PANEL.Location = new System.Drawing.Point(0, 25);
			this.PANEL.Name = "PANEL";
			this.PANEL.Size = new System.Drawing.Size(248, 111);
			this.PANEL.TabIndex = 2;
			// 
			// TABCTRL
			// 
			this.TABCTRL.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft;
			this.TABCTRL.AllowTabMoving = true;
			this.TABCTRL.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Standard;
			this.TABCTRL.ScrollButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPButton;
			this.TABCTRL.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TABCTRL.Name = "TABCTRL";
			this.TABCTRL.Size = new System.Drawing.Size(248, 111);
			this.TABCTRL.TabIndex = 0;
			// 
			// designer_dockable
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.PANEL, this.SPLITTER, this.HEADER});
			this.Name = "designer_dockable";
			this.Size = new System.Drawing.Size(248, 136);
			this.PANEL.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Wired to HEADER.Load in InitializeComponent; its body is empty.
		/// </summary>
		private void designer_section_header1_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}

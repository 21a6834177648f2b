/*
 * Combines the general, address and notes panels into one tabbed view: each panel is docked to
 * fill its own tab page, and the three pages are attached to an UltraTabControl as the tabs
 * General, Address and Other. While tabs and pages are wired, layout is suspended on each page and
 * the tab control is bracketed by BeginInit and EndInit, so the control settles only once
 * everything is attached.
 */
#region -   Using Directives  -

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_location_tab.
    /// </summary>
    public class designer_location_tab : System.Windows.Forms.UserControl {
        public Infragistics.Win.UltraWinTabControl.UltraTabControl PropPages;
        public Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage SharedTabControls;
        public Infragistics.Win.UltraWinTabControl.UltraTabPageControl GeneralTabPage;
        public Infragistics.Win.UltraWinTabControl.UltraTabPageControl AddressTabPage;
        public Infragistics.Win.UltraWinTabControl.UltraTabPageControl NotesTabPage;
        public designer_location_general GeneralCtrl;
        public designer_location_address AddressCtrl;
        /// <summary>
        /// Public, like the other panels, so callers reach inner fields such as
        /// NotesCtrl.TextBoxNotes through this control.
        /// </summary>
        public designer_location_notes NotesCtrl;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_location_tab() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.GeneralTabPage  =  new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.GeneralCtrl  =  new Galdero.Util.Designer.designer_location_general();
            this.AddressTabPage  =  new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.AddressCtrl  =  new Galdero.Util.Designer.designer_location_address();
            this.NotesTabPage  =  new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.NotesCtrl  =  new Galdero.Util.Designer.designer_location_notes();
            this.PropPages  =  new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.SharedTabControls  =  new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.GeneralTabPage.SuspendLayout();
            this.AddressTabPage.SuspendLayout();
            this.NotesTabPage.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)(this.PropPages) ).BeginInit();
            this.PropPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // GeneralTabPage
            // 
            this.GeneralTabPage.Controls.Add(this.GeneralCtrl);
            this.GeneralTabPage.Location  =  new System.Drawing.Point(1, 20);
            this.GeneralTabPage.Name  =  "GeneralTabPage";
            this.GeneralTabPage.Size  =  new System.Drawing.Size(278, 355);
            // 
            // GeneralCtrl
            // 
            this.GeneralCtrl.Dock  =  System.Windows.Forms.DockStyle.Fill;
            this.GeneralCtrl.Location  =  new System.Drawing.Point(0, 0);
            this.GeneralCtrl.Name  =  "GeneralCtrl";
            this.GeneralCtrl.Size  =  new System.Drawing.Size(278, 355);
            this.GeneralCtrl.TabIndex  =  0;
            // 
            // AddressTabPage
            // 
            this.AddressTabPage.Controls.Add(this.AddressCtrl);
            this.AddressTabPage.Location  =  new System.Drawing.Point(-10000, -10000);
            this.AddressTabPage.Name  =  "AddressTabPage";
            this.AddressTabPage.Size  =  new System.Drawing.Size(278, 355);
            // 
            // AddressCtrl
            // 
            this.AddressCtrl.Dock  =  System.Windows.Forms.DockStyle.Fill;
            this.AddressCtrl.Location  =  new System.Drawing.Point(0, 0);
            this.AddressCtrl.Name  =  "AddressCtrl";
            this.AddressCtrl.Size  =  new System.Drawing.Size(278, 355);
            this.AddressCtrl.TabIndex  =  0;
            // 
            // NotesTabPage
            // 
            this.NotesTabPage.Controls.Add(this.NotesCtrl);
            this.NotesTabPage.Location  =  new System.Drawing.Point(-10000, -10000);
            this.NotesTabPage.Name  =  "NotesTabPage";
            this.NotesTabPage.Size  =  new System.Drawing.Size(278, 355);
            // 
            // NotesCtrl
            // 
            this.NotesCtrl.Dock  =  System.Windows.Forms.DockStyle.Fill;
            this.NotesCtrl.DockPadding.Top  =  25;
            this.NotesCtrl.Location  =  new System.Drawing.Point(0, 0);
            this.NotesCtrl.Name  =  "NotesCtrl";
            this.NotesCtrl.Size  =  new System.Drawing.Size(278, 355);
            this.NotesCtrl.TabIndex  =  0;
            // 
            // PropPages
            // 
            this.PropPages.Controls.Add(this.SharedTabControls);
            this.PropPages.Controls.Add(this.GeneralTabPage);
            this.PropPages.Controls.Add(this.AddressTabPage);
            this.PropPages.Controls.Add(this.NotesTabPage);
            this.PropPages.Dock  =  System.Windows.Forms.DockStyle.Fill;
            this.PropPages.Location  =  new System.Drawing.Point(0, 0);
            this.PropPages.Name  =  "PropPages";
            this.PropPages.SharedControlsPage  =  this.SharedTabControls;
            this.PropPages.Size  =  new System.Drawing.Size(280, 376);
            this.PropPages.Style  =  Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2003;
            this.PropPages.TabIndex  =  1;
            ultraTab1.TabPage  =  this.GeneralTabPage;
            ultraTab1.Tag  =  "ts_location_tab_general";
            ultraTab1.Text  =  "*General";
            ultraTab2.TabPage  =  this.AddressTabPage;
            ultraTab2.Tag  =  "ts_location_tab_address";
            ultraTab2.Text  =  "*Address";
            ultraTab3.TabPage  =  this.NotesTabPage;
            ultraTab3.Tag  =  "ts_location_tab_notes";
            ultraTab3.Text  =  "*Other";
            this.PropPages.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
                                                                                                ultraTab1,
                                                                                                ultraTab2,
                                                                                                ultraTab3});
            // 
            // SharedTabControls
            // 
            this.SharedTabControls.Location  =  new System.Drawing.Point(-10000, -10000);
            this.SharedTabControls.Name  =  "SharedTabControls";
            this.SharedTabControls.Size  =  new System.Drawing.Size(278, 355);
            // 
            // Designer_location_tab
            // 
            this.Controls.Add(this.PropPages);
            this.Name  =  "designer_location_tab";
            this.Size  =  new System.Drawing.Size(280, 376);
            this.GeneralTabPage.ResumeLayout(false);
            this.AddressTabPage.ResumeLayout(false);
            this.NotesTabPage.ResumeLayout(false);
            ( (System.ComponentModel.ISupportInitialize)(this.PropPages) ).EndInit();
            this.PropPages.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

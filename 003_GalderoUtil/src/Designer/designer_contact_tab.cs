/*
 * Hosts the contact panes in one tab control filling the whole control, with pages in the order
 * General, Home, Business, Other as added. The Home, Business and Other panes fill their pages.
 * Only General has AutoScroll, and its pane is docked to the top at a fixed 464 height, so that
 * page can scroll once it is made smaller.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
	//
	// designer_contact_tab
	//
	// Usercontrol implementing contact tab panel using contact
	// tabpanes.
	//
	public class designer_contact_tab : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.TabControl _TABCTRL;
		public System.Windows.Forms.TabPage _GENERAL;
		public designer_contact_general _GEN_CTRL;
		public System.Windows.Forms.TabPage _BUSINESS;
		public desginer_contact_business _BIZ_CTRL;
		public System.Windows.Forms.TabPage _HOME;
		public designer_contact_home _HOME_CTRL;
		public System.Windows.Forms.TabPage _OTHER;
		/// <summary>
		/// Unlike the other three panes, this one is private and has no accessor here.
		/// </summary>
		private designer_contact_other designer_contact_other1;
		private System.ComponentModel.Container components = null;
		
		public designer_contact_tab()
		{
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._TABCTRL = new System.Windows.Forms.TabControl();
			this._GENERAL = new System.Windows.Forms.TabPage();
			this._GEN_CTRL = new Galdero.Util.Designer.designer_contact_general();
			this._HOME = new System.Windows.Forms.TabPage();
			this._HOME_CTRL = new Galdero.Util.Designer.designer_contact_home();
			this._BUSINESS = new System.Windows.Forms.TabPage();
			this._BIZ_CTRL = new Galdero.Util.Designer.desginer_contact_business();
			this._OTHER = new System.Windows.Forms.TabPage();
			this.designer_contact_other1 = new Galdero.Util.Designer.designer_contact_other();
			this._TABCTRL.SuspendLayout();
			this._GENERAL.SuspendLayout();
			this._HOME.SuspendLayout();
			this._BUSINESS.SuspendLayout();
			this._OTHER.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TABCTRL
			// 
			this._TABCTRL.Controls.Add(this._GENERAL);
			this._TABCTRL.Controls.Add(this._HOME);
			this._TABCTRL.Controls.Add(this._BUSINESS);
			this._TABCTRL.Controls.Add(this._OTHER);
			this._TABCTRL.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TABCTRL.Location = new System.Drawing.Point(0, 0);
			this._TABCTRL.Name = "_TABCTRL";
			this._TABCTRL.SelectedIndex = 0;
			this._TABCTRL.Size = new System.Drawing.Size(400, 496);
			this._TABCTRL.TabIndex = 3;
			// 
			// _GENERAL
			// 
			this._GENERAL.AutoScroll = true;
			this._GENERAL.Controls.Add(this._GEN_CTRL);
			this._GENERAL.Location = new System.Drawing.Point(4, 22);
			this._GENERAL.Name = "_GENERAL";
			this._GENERAL.Size = new System.Drawing.Size(392, 470);
			this._GENERAL.TabIndex = 0;
			this._GENERAL.Tag = "fts_contacts_general";
			this._GENERAL.Text = "*General";
			// 
			// _GEN_CTRL
			// 
			this._GEN_CTRL.Dock = System.Windows.Forms.DockStyle.Top;
			this._GEN_CTRL.Location = new System.Drawing.Point(0, 0);
			this._GEN_CTRL.Name = "_GEN_CTRL";
			this._GEN_CTRL.Size = new System.Drawing.Size(392, 464);
			this._GEN_CTRL.TabIndex = 0;
			// 
			// _HOME
			// 
			this._HOME.Controls.Add(this._HOME_CTRL);
			this._HOME.Location = new System.Drawing.Point(4, 22);
			this._HOME.Name = "_HOME";
			this._HOME.Size = new System.Drawing.Size(392, 446);
			this._HOME.TabIndex = 2;
			this._HOME.Tag = "fts_contacts_home";
			this._HOME.Text = "*Home";
			this._HOME.Visible = false;
			// 
			// _HOME_CTRL
			// 
			this._HOME_CTRL.Dock = System.Windows.Forms.DockStyle.Fill;
			this._HOME_CTRL.Location = new System.Drawing.Point(0, 0);
			this._HOME_CTRL.Name = "_HOME_CTRL";
			this._HOME_CTRL.Size = new System.Drawing.Size(392, 446);
			this._HOME_CTRL.TabIndex = 0;
			// 
			// _BUSINESS
			// 
			this._BUSINESS.Controls.Add(this._BIZ_CTRL);
			this._BUSINESS.Location = new System.Drawing.Point(4, 22);
			this._BUSINESS.Name = "_BUSINESS";
			this._BUSINESS.Size = new System.Drawing.Size(392, 446);
			this._BUSINESS.TabIndex = 3;
			this._BUSINESS.Tag = "fts_contacts_business";
			this._BUSINESS.Text = "*Business";
			this._BUSINESS.Visible = false;
			// 
			// _BIZ_CTRL
			// 
			this._BIZ_CTRL.Dock = System.Windows.Forms.DockStyle.Fill;
			this._BIZ_CTRL.Location = new System.Drawing.Point(0, 0);
			this._BIZ_CTRL.Name = "_BIZ_CTRL";
			this._BIZ_CTRL.Size = new System.Drawing.Size(392, 446);
			this._BIZ_CTRL.TabIndex = 0;
			// 
			// _OTHER
			// 
			this._OTHER.Controls.Add(this.designer_contact_other1);
			this._OTHER.Location = new System.Drawing.Point(4, 22);
			this._OTHER.Name = "_OTHER";
			this._OTHER.Size = new System.Drawing.Size(392, 446);
			this._OTHER.TabIndex = 4;
			this._OTHER.Tag = "fts_contacts_other";
			this._OTHER.Text = "*Other";
			this._OTHER.Visible = false;
			// 
			// designer_contact_other1
			// 
			this.designer_contact_other1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.designer_contact_other1.Location = new System.Drawing.Point(0, 0);
			this.designer_contact_other1.Name = "designer_contact_other1";
			this.designer_contact_other1.Size = new System.Drawing.Size(392, 446);
			this.designer_contact_other1.TabIndex = 0;
			// 
			// designer_contact_tab
			// 
			this.Controls.Add(this._TABCTRL);
			this.Name = "designer_contact_tab";
			this.Size = new System.Drawing.Size(400, 496);
			this._TABCTRL.ResumeLayout(false);
			this._GENERAL.ResumeLayout(false);
			this._HOME.ResumeLayout(false);
			this._BUSINESS.ResumeLayout(false);
			this._OTHER.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

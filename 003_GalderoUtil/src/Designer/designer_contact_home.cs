/*
 * Lays out a 272 by 304 home address pane of five public text boxes (address, city, state or
 * province, post code, country), each beside a label. Each box and label carries a Tag key string,
 * and tab order runs top to bottom from the address box at 1 to country at 5.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
	//
	// designer_contact_home
	//
	// UserControl implementing Home tab for designer contact tab panel.
	//
	public class designer_contact_home : UserControl
	{
		public System.Windows.Forms.TextBox _TB_COUNTRY;
		private System.Windows.Forms.Label label14;
		public System.Windows.Forms.TextBox _TB_POSTCODE;
		public System.Windows.Forms.TextBox _TB_STATE;
		public System.Windows.Forms.TextBox _TB_CITY;
		/// <summary>
		/// Multiline with AcceptsReturn, so Enter adds a line break here instead of pressing a
		/// form's accept button.
		/// </summary>
		public System.Windows.Forms.TextBox _TB_ADDR;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.ComponentModel.Container components = null;
		
		public designer_contact_home()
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
			this._TB_COUNTRY = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this._TB_POSTCODE = new System.Windows.Forms.TextBox();
			this._TB_STATE = new System.Windows.Forms.TextBox();
			this._TB_CITY = new System.Windows.Forms.TextBox();
			this._TB_ADDR = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _TB_COUNTRY
			// 
			this._TB_COUNTRY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_COUNTRY.Location = new System.Drawing.Point(88, 192);
			this._TB_COUNTRY.Name = "_TB_COUNTRY";
			this._TB_COUNTRY.Size = new System.Drawing.Size(176, 20);
			this._TB_COUNTRY.TabIndex = 5;
			this._TB_COUNTRY.Tag = "t_contact_10_homecountry";
			this._TB_COUNTRY.Text = "";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 192);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(72, 32);
			this.label14.TabIndex = 42;
			this.label14.Tag = "fts_condlg_homecountry";
			this.label14.Text = "*Country";
			// 
			// _TB_POSTCODE
			// 
			this._TB_POSTCODE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_POSTCODE.Location = new System.Drawing.Point(88, 160);
			this._TB_POSTCODE.Name = "_TB_POSTCODE";
			this._TB_POSTCODE.Size = new System.Drawing.Size(176, 20);
			this._TB_POSTCODE.TabIndex = 4;
			this._TB_POSTCODE.Tag = "t_contact_10_homepostcode";
			this._TB_POSTCODE.Text = "";
			// 
			// _TB_STATE
			// 
			this._TB_STATE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_STATE.Location = new System.Drawing.Point(88, 128);
			this._TB_STATE.Name = "_TB_STATE";
			this._TB_STATE.Size = new System.Drawing.Size(176, 20);
			this._TB_STATE.TabIndex = 3;
			this._TB_STATE.Tag = "t_contact_10_homestateprov";
			this._TB_STATE.Text = "";
			// 
			// _TB_CITY
			// 
			this._TB_CITY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_CITY.Location = new System.Drawing.Point(88, 88);
			this._TB_CITY.Name = "_TB_CITY";
			this._TB_CITY.Size = new System.Drawing.Size(176, 20);
			this._TB_CITY.TabIndex = 2;
			this._TB_CITY.Tag = "t_contact_10_homecity";
			this._TB_CITY.Text = "";
			// 
			// _TB_ADDR
			// 
			this._TB_ADDR.AcceptsReturn = true;
			this._TB_ADDR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_ADDR.Location = new System.Drawing.Point(88, 24);
			this._TB_ADDR.Multiline = true;
			this._TB_ADDR.Name = "_TB_ADDR";
			this._TB_ADDR.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._TB_ADDR.Size = new System.Drawing.Size(176, 56);
			this._TB_ADDR.TabIndex = 1;
			this._TB_ADDR.Tag = "t_contact_10_homeaddr";
			this._TB_ADDR.Text = "";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 168);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(72, 16);
			this.label11.TabIndex = 41;
			this.label11.Tag = "fts_condlg_homepostcode";
			this.label11.Text = "*Post Code";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 128);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(88, 32);
			this.label10.TabIndex = 40;
			this.label10.Tag = "fts_condlg_homestateprov";
			this.label10.Text = "*State or Province";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 96);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 16);
			this.label9.TabIndex = 39;
			this.label9.Tag = "fts_condlg_homecity";
			this.label9.Text = "*City";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 40);
			this.label8.TabIndex = 38;
			this.label8.Tag = "fts_condlg_homeaddr";
			this.label8.Text = "*Address";
			// 
			// designer_contact_home
			// 
			this.Controls.Add(this._TB_COUNTRY);
			this.Controls.Add(this.label14);
			this.Controls.Add(this._TB_POSTCODE);
			this.Controls.Add(this._TB_STATE);
			this.Controls.Add(this._TB_CITY);
			this.Controls.Add(this._TB_ADDR);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Name = "designer_contact_home";
			this.Size = new System.Drawing.Size(272, 304);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

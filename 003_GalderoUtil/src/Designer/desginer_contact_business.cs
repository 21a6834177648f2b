/*
 * A fixed-layout panel for a contact's business company, address, city, state or province, post
 * code and country. Each field is a text box with a label to its left. The boxes are public so the
 * owning code can read and fill them; this class neither loads nor saves values.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
	//
	// desginer_contact_business
	//
	// UserControl implementing Business tab for designer contact tab panel.
	//
	public class desginer_contact_business : UserControl
	{
		/// <summary>
		/// As on the Home tab, each text box's Tag carries its column name and each label's Tag an
		/// fts_ key.
		/// </summary>
		public System.Windows.Forms.TextBox _TB_COMPANY;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// This box is multiline with AcceptsReturn set, so Enter adds a new line. It is 56 pixels
		/// tall, so the City row below starts at y 124.
		/// </summary>
		public System.Windows.Forms.TextBox _TB_ADDR;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox _TB_CITY;
		private System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox _TB_STATE;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.TextBox _TB_POSTCODE;
		private System.Windows.Forms.Label label5;
		public System.Windows.Forms.TextBox _TB_COUNTRY;
		private System.Windows.Forms.Label label6;
		private System.ComponentModel.Container components = null;
		
		public desginer_contact_business()
		{
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent here never creates components, so it stays null and only the
			// base disposal runs.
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
			this._TB_COMPANY = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._TB_ADDR = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._TB_CITY = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this._TB_STATE = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._TB_POSTCODE = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this._TB_COUNTRY = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _TB_COMPANY
			// 
			this._TB_COMPANY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_COMPANY.Location = new System.Drawing.Point(88, 24);
			this._TB_COMPANY.Name = "_TB_COMPANY";
			this._TB_COMPANY.Size = new System.Drawing.Size(176, 20);
			this._TB_COMPANY.TabIndex = 1;
			this._TB_COMPANY.Tag = "t_contact_10_bizcompany";
			this._TB_COMPANY.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 41;
			this.label1.Tag = "fts_condlg_bizcompany";
			this.label1.Text = "*Company";
			// 
			// _TB_ADDR
			// 
			this._TB_ADDR.AcceptsReturn = true;
			this._TB_ADDR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_ADDR.Location = new System.Drawing.Point(88, 56);
			this._TB_ADDR.Multiline = true;
			this._TB_ADDR.Name = "_TB_ADDR";
			this._TB_ADDR.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._TB_ADDR.Size = new System.Drawing.Size(176, 56);
			this._TB_ADDR.TabIndex = 2;
			this._TB_ADDR.Tag = "t_contact_10_bizaddr";
			this._TB_ADDR.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 42;
			this.label2.Tag = "fts_condlg_bizaddr";
			this.label2.Text = "*Address";
			// 
			// _TB_CITY
			// 
			this._TB_CITY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_CITY.Location = new System.Drawing.Point(88, 124);
			this._TB_CITY.Name = "_TB_CITY";
			this._TB_CITY.Size = new System.Drawing.Size(176, 20);
			this._TB_CITY.TabIndex = 3;
			this._TB_CITY.Tag = "t_contact_10_bizcity";
			this._TB_CITY.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 124);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 43;
			this.label3.Tag = "fts_condlg_bizcity";
			this.label3.Text = "*City";
			// 
			// _TB_STATE
			// 
			this._TB_STATE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_STATE.Location = new System.Drawing.Point(88, 156);
			this._TB_STATE.Name = "_TB_STATE";
			this._TB_STATE.Size = new System.Drawing.Size(176, 20);
			this._TB_STATE.TabIndex = 4;
			this._TB_STATE.Tag = "t_contact_10_bizstateprov";
			this._TB_STATE.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 156);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 32);
			this.label4.TabIndex = 44;
			this.label4.Tag = "fts_condlg_bizstateprov";
			this.label4.Text = "*State or Province";
			// 
			// _TB_POSTCODE
			// 
			this._TB_POSTCODE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_POSTCODE.Location = new System.Drawing.Point(88, 188);
			this._TB_POSTCODE.Name = "_TB_POSTCODE";
			this._TB_POSTCODE.Size = new System.Drawing.Size(176, 20);
			this._TB_POSTCODE.TabIndex = 5;
			this._TB_POSTCODE.Tag = "t_contact_10_bizpostcode";
			this._TB_POSTCODE.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 188);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 45;
			this.label5.Tag = "fts_condlg_bizpostcode";
			this.label5.Text = "*Post Code";
			// 
			// _TB_COUNTRY
			// 
			this._TB_COUNTRY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_COUNTRY.Location = new System.Drawing.Point(88, 220);
			this._TB_COUNTRY.Name = "_TB_COUNTRY";
			this._TB_COUNTRY.Size = new System.Drawing.Size(176, 20);
			this._TB_COUNTRY.TabIndex = 6;
			this._TB_COUNTRY.Tag = "t_contact_10_bizcountry";
			this._TB_COUNTRY.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 220);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 46;
			this.label6.Tag = "fts_condlg_bizcountry";
			this.label6.Text = "*Country";
			// 
			// desginer_contact_business
			// 
			this.Controls.Add(this._TB_COMPANY);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._TB_ADDR);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._TB_CITY);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._TB_STATE);
			this.Controls.Add(this.label4);
			this.Controls.Add(this._TB_POSTCODE);
			this.Controls.Add(this.label5);
			this.Controls.Add(this._TB_COUNTRY);
			this.Controls.Add(this.label6);
			this.Name = "desginer_contact_business";
			this.Size = new System.Drawing.Size(272, 320);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

/*
 * Builds a 280x240 postal address form with label and text-box pairs for address, city, state or
 * province, post code and country, plus a hidden Map button. The rows are 48 pixels apart, and
 * state/province and post code share one row. The text boxes are public and carry Tag strings;
 * nothing here handles input or clicks.
 */
using Galdero.Compress;

namespace Galdero.Util.Designer
{
	public class designer_location_address : System.Windows.Forms.UserControl
	{
  	public designer_location_address()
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
			this.LabelAddress = new System.Windows.Forms.Label();
			this.TextBoxAddress = new System.Windows.Forms.TextBox();
			this.TextBoxCity = new System.Windows.Forms.TextBox();
			this.LabelCity = new System.Windows.Forms.Label();
			this.TextBoxStateProvince = new System.Windows.Forms.TextBox();
			this.LabelStateProvince = new System.Windows.Forms.Label();
			this.TextBoxPostCode = new System.Windows.Forms.TextBox();
			this.LabelPostCode = new System.Windows.Forms.Label();
			this.TextBoxCountry = new System.Windows.Forms.TextBox();
			this.LabelCountry = new System.Windows.Forms.Label();
			this.BtnMap = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LabelAddress
			// 
			this.LabelAddress.Location = new System.Drawing.Point(8, 8);
			this.LabelAddress.Name = "LabelAddress";
			this.LabelAddress.Size = new System.Drawing.Size(100, 16);
			this.LabelAddress.TabIndex = 0;
			this.LabelAddress.Tag = "ts_loc_label_addr";
			this.LabelAddress.Text = "*Address";
			// 
			// TextBoxAddress
			// 
			this.TextBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Left);
			this.TextBoxAddress.Location = new System.Drawing.Point(8, 24);
			this.TextBoxAddress.Name = "TextBoxAddress";
			this.TextBoxAddress.Size = new System.Drawing.Size(264, 20);
			this.TextBoxAddress.TabIndex = 1;
			this.TextBoxAddress.Tag = "t_location_10_addr";
			this.TextBoxAddress.Text = "";
			// 
			// TextBoxCity
			// 
			this.TextBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Left);
			this.TextBoxCity.Location = new System.Drawing.Point(8, 72);
			this.TextBoxCity.Name = "TextBoxCity";
			this.TextBoxCity.Size = new System.Drawing.Size(264, 20);
			this.TextBoxCity.TabIndex = 3;
			this.TextBoxCity.Tag = "t_location_10_city";
			this.TextBoxCity.Text = "";
			// 
			// LabelCity
			// 
			this.LabelCity.Location = new System.Drawing.Point(8, 56);
			this.LabelCity.Name = "LabelCity";
			this.LabelCity.Size = new System.Drawing.Size(100, 16);
			this.LabelCity.TabIndex = 2;
			this.LabelCity.Tag = "ts_loc_label_city";
			this.LabelCity.Text = "*City";
			// 
			// TextBoxStateProvince
			// 
			this.TextBoxStateProvince.Location = new System.Drawing.Point(8, 120);
			this.TextBoxStateProvince.Name = "TextBoxStateProvince";
			this.TextBoxStateProvince.Size = new System.Drawing.Size(200, 20);
			this.TextBoxStateProvince.TabIndex = 5;
			this.TextBoxStateProvince.Tag = "t_location_10_stateprov";
			this.TextBoxStateProvince.Text = "";
			// 
			// LabelStateProvince
			// 
			this.LabelStateProvince.Location = new System.Drawing.Point(8, 104);
			this.LabelStateProvince.Name = "LabelStateProvince";
			this.LabelStateProvince.Size = new System.Drawing.Size(96, 16);
			this.LabelStateProvince.TabIndex = 4;
			this.LabelStateProvince.Tag = "ts_loc_label_stateprov";
			this.LabelStateProvince.Text = "*State/Province";
			// 
			// TextBoxPostCode
			// 
			this.TextBoxPostCode.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Left);
			this.TextBoxPostCode.Location = new System.Drawing.Point(216, 120);
			this.TextBoxPostCode.Name = "TextBoxPostCode";
			this.TextBoxPostCode.Size = new System.Drawing.Size(56, 20);
			this.TextBoxPostCode.TabIndex = 7;
			this.TextBoxPostCode.Tag = "t_location_10_postcode";
			this.TextBoxPostCode.Text = "";
			// 
			// LabelPostCode
			// 
			this.LabelPostCode.Location = new System.Drawing.Point(208, 104);
			this.LabelPostCode.Name = "LabelPostCode";
			this.LabelPostCode.Size = new System.Drawing.Size(80, 16);
			this.LabelPostCode.TabIndex = 6;
			this.LabelPostCode.Tag = "ts_loc_label_postcode";
			this.LabelPostCode.Text = "*Post Code";
			// 
			// TextBoxCountry
			// 
			this.TextBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Left);
			this.TextBoxCountry.Location = new System.Drawing.Point(8, 168);
			this.TextBoxCountry.Name = "TextBoxCountry";
			this.TextBoxCountry.Size = new System.Drawing.Size(264, 20);
			this.TextBoxCountry.TabIndex = 9;
			this.TextBoxCountry.Tag = "t_location_10_country";
			this.TextBoxCountry.Text = "";
			// 
			// LabelCountry
			// 
			this.LabelCountry.Location = new System.Drawing.Point(8, 152);
			this.LabelCountry.Name = "LabelCountry";
			this.LabelCountry.Size = new System.Drawing.Size(104, 16);
			this.LabelCountry.TabIndex = 8;
			this.LabelCountry.Tag = "ts_loc_label_country";
			this.LabelCountry.Text = "*Country/Region";
			// 
			// BtnMap
			// 
			this.BtnMap.Location = new System.Drawing.Point(8, 200);
			this.BtnMap.Name = "BtnMap";
			this.BtnMap.TabIndex = 10;
			this.BtnMap.Tag = "ts_loc_btn_map";
			this.BtnMap.Text = "*Map...";
			this.BtnMap.Visible = false;
			// 
			// designer_location_address
			// 
			this.Controls.Add(this.BtnMap);
			this.Controls.Add(this.TextBoxCountry);
			this.Controls.Add(this.LabelCountry);
			this.Controls.Add(this.TextBoxPostCode);
			this.Controls.Add(this.LabelPostCode);
			this.Controls.Add(this.TextBoxStateProvince);
			this.Controls.Add(this.LabelStateProvince);
			this.Controls.Add(this.TextBoxCity);
			this.Controls.Add(this.LabelCity);
			this.Controls.Add(this.TextBoxAddress);
			this.Controls.Add(this.LabelAddress);
			this.Name = "designer_location_address";
			this.Size = new System.Drawing.Size(280, 240);
			this.ResumeLayout(false);

		}
		#endregion
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Label LabelAddress;
		public System.Windows.Forms.TextBox TextBoxAddress;
		public System.Windows.Forms.TextBox TextBoxCity;
		public System.Windows.Forms.Label LabelCity;
		public System.Windows.Forms.Label LabelStateProvince;
		/// <summary>
		/// The post code box sits at x 216, beside the 200-wide state box (8 + 200 = 208, which
		/// leaves an 8-pixel gap). It is anchored left and right, so it widens with the control,
		/// while the state box keeps its default anchor.
		/// </summary>
		public System.Windows.Forms.TextBox TextBoxPostCode;
		public System.Windows.Forms.Label LabelPostCode;
		public System.Windows.Forms.Label LabelCountry;
		private System.Windows.Forms.Button BtnMap;
		new public System.Windows.Forms.TextBox TextBoxCountry;
		new public System.Windows.Forms.TextBox TextBoxStateProvince;
	}

}

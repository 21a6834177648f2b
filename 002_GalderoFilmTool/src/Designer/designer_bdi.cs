/*
 * Builds the panel for editing one item: a category list, an ID box, a display name, a read-only
 * contact box, a notes box and, along the bottom, rate, per, currency, two option checkboxes and
 * the back-link list. All but the ID box are public fields, so code outside the control can fill
 * and read them. The constructor calls InitializeComponent once to create and place every control.
 * Anchors let the name, contact and notes boxes stretch with the control, and the notes box also
 * grows in height, while the rate row, checkboxes and back-link list stay pinned to the bottom
 * edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

//design_only
using System.Xml.Xsl;
using System.Windows.Forms.Design;
//end_design_only

namespace Galdero.FilmTool.Designer
{
	public class designer_bdi : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.TextBox TB_CONTACT;
		public System.Windows.Forms.Label LABEL_CONTACT;
		public System.Windows.Forms.Label LABEL_CATEGORY;
		public System.Windows.Forms.Label LABEL_DISPNAME;
		public System.Windows.Forms.Label LABEL_ID;
		public System.Windows.Forms.TextBox TB_DISPNAME;
		public System.Windows.Forms.TextBox TB_NOTES;
		public System.Windows.Forms.Label LABEL_NOTES;
		/// <summary>
		/// Unlike the other inputs, the ID box is private, so outside code has no field through
		/// which to reach it.
		/// </summary>
		private System.Windows.Forms.TextBox TB_BDI_ID;
		public System.Windows.Forms.TextBox _TB_RATE;
		public System.Windows.Forms.ComboBox _DD_PER;
		public System.Windows.Forms.Label _LABEL_RATE;
		public System.Windows.Forms.Label _LABEL_PER;
		public System.Windows.Forms.CheckBox _CB_ALLOW_HELD;
		public System.Windows.Forms.CheckBox _CB_DROP_PICKUP;
		public System.Windows.Forms.TextBox _TB_CUR;
		public System.Windows.Forms.Label _LABEL_CURR;
		public System.Windows.Forms.ComboBox _COMBO_CATEGORY;
		/// <summary>
		/// The sheets that list the item, as links; BDIInfoTab fills it and answers its clicks.
		/// </summary>
		public Galdero.Util.BackLinkList _BACKLINKS;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_bdi()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only on an explicit dispose; when called from a finalizer,
			// managed objects are left alone.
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
			this.LABEL_DISPNAME = new System.Windows.Forms.Label();
			this.LABEL_CATEGORY = new System.Windows.Forms.Label();
			this.TB_DISPNAME = new System.Windows.Forms.TextBox();
			this.LABEL_ID = new System.Windows.Forms.Label();
			this.TB_BDI_ID = new System.Windows.Forms.TextBox();
			this.LABEL_NOTES = new System.Windows.Forms.Label();
			this.TB_NOTES = new System.Windows.Forms.TextBox();
			this.LABEL_CONTACT = new System.Windows.Forms.Label();
			this.TB_CONTACT = new System.Windows.Forms.TextBox();
			this._COMBO_CATEGORY = new System.Windows.Forms.ComboBox();
			this._LABEL_RATE = new System.Windows.Forms.Label();
			this._TB_RATE = new System.Windows.Forms.TextBox();
			this._LABEL_PER = new System.Windows.Forms.Label();
			this._DD_PER = new System.Windows.Forms.ComboBox();
			this._CB_ALLOW_HELD = new System.Windows.Forms.CheckBox();
			this._CB_DROP_PICKUP = new System.Windows.Forms.CheckBox();
			this._TB_CUR = new System.Windows.Forms.TextBox();
			this._LABEL_CURR = new System.Windows.Forms.Label();
			this._BACKLINKS = new Galdero.Util.BackLinkList();
			this.SuspendLayout();
			// 
			// LABEL_DISPNAME
			// 
			this.LABEL_DISPNAME.Location = new System.Drawing.Point(8, 56);
			this.LABEL_DISPNAME.Name = "LABEL_DISPNAME";
			this.LABEL_DISPNAME.Size = new System.Drawing.Size(104, 16);
			this.LABEL_DISPNAME.TabIndex = 3;
			this.LABEL_DISPNAME.Tag = "fts_bdi_ui_display";
			this.LABEL_DISPNAME.Text = "*&Display Name";
			// 
			// LABEL_CATEGORY
			// 
			this.LABEL_CATEGORY.Location = new System.Drawing.Point(8, 8);
			this.LABEL_CATEGORY.Name = "LABEL_CATEGORY";
			this.LABEL_CATEGORY.Size = new System.Drawing.Size(72, 16);
			this.LABEL_CATEGORY.TabIndex = 1;
			this.LABEL_CATEGORY.Tag = "fts_bdi_ui_bdcat";
			this.LABEL_CATEGORY.Text = "*&Category";
			// 
			// TB_DISPNAME
			// 
			this.TB_DISPNAME.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right);
			this.TB_DISPNAME.Location = new System.Drawing.Point(8, 72);
			this.TB_DISPNAME.Name = "TB_DISPNAME";
			this.TB_DISPNAME.Size = new System.Drawing.Size(280, 20);
			this.TB_DISPNAME.TabIndex = 4;
			this.TB_DISPNAME.Tag = "ft_bdi_10_name";
			this.TB_DISPNAME.Text = "";
			// 
			// LABEL_ID
			// 
			this.LABEL_ID.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.LABEL_ID.Location = new System.Drawing.Point(248, 8);
			this.LABEL_ID.Name = "LABEL_ID";
			this.LABEL_ID.Size = new System.Drawing.Size(32, 16);
			this.LABEL_ID.TabIndex = 5;
			this.LABEL_ID.Tag = "fts_bdi_ui_id";
			this.LABEL_ID.Text = "*&ID";
			// 
			// TB_BDI_ID
			// 
			this.TB_BDI_ID.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.TB_BDI_ID.Location = new System.Drawing.Point(248, 24);
			this.TB_BDI_ID.Name = "TB_BDI_ID";
			this.TB_BDI_ID.Size = new System.Drawing.Size(40, 20);
			this.TB_BDI_ID.TabIndex = 6;
			this.TB_BDI_ID.Tag = "ft_bdi_10_usertag";
			this.TB_BDI_ID.Text = "";
			// 
			// LABEL_NOTES
			// 
			this.LABEL_NOTES.Location = new System.Drawing.Point(8, 144);
			this.LABEL_NOTES.Name = "LABEL_NOTES";
			this.LABEL_NOTES.Size = new System.Drawing.Size(64, 16);
			this.LABEL_NOTES.TabIndex = 11;
			this.LABEL_NOTES.Tag = "fts_bdi_ui_notes";
			this.LABEL_NOTES.Text = "*Notes";
			// 
			// TB_NOTES
			// 
			this.TB_NOTES.AcceptsReturn = true;
			this.TB_NOTES.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));
			this.TB_NOTES.Location = new System.Drawing.Point(8, 168);
			this.TB_NOTES.Multiline = true;
			this.TB_NOTES.Name = "TB_NOTES";
			this.TB_NOTES.Size = new System.Drawing.Size(280, 144);
			this.TB_NOTES.TabIndex = 12;
			this.TB_NOTES.Tag = "ft_bdi_10_usernotes";
			this.TB_NOTES.Text = "";
			// 
			// LABEL_CONTACT
			// 
			this.LABEL_CONTACT.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right);
			this.LABEL_CONTACT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, ((Byte)(0)));
			this.LABEL_CONTACT.ForeColor = System.Drawing.Color.Blue;
			this.LABEL_CONTACT.Location = new System.Drawing.Point(8, 104);
			this.LABEL_CONTACT.Name = "LABEL_CONTACT";
			this.LABEL_CONTACT.Size = new System.Drawing.Size(280, 16);
			this.LABEL_CONTACT.TabIndex = 7;
			this.LABEL_CONTACT.Tag = "fts_contact_link_label";
			this.LABEL_CONTACT.Text = "*Contact (Drag to Text Box Below)";
			// 
			// TB_CONTACT
			// 
			this.TB_CONTACT.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right);
			this.TB_CONTACT.BackColor = System.Drawing.SystemColors.Control;
			this.TB_CONTACT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Underline, GraphicsUnit.Point, ((Byte)(0)));
			this.TB_CONTACT.ForeColor = System.Drawing.Color.Blue;
			this.TB_CONTACT.Location = new System.Drawing.Point(8, 120);
			this.TB_CONTACT.Name = "TB_CONTACT";
			this.TB_CONTACT.ReadOnly = true;
			this.TB_CONTACT.Size = new System.Drawing.Size(280, 20);
			this.TB_CONTACT.TabIndex = 8;
			this.TB_CONTACT.Tag = "guid_bdi_10_primarycontact_display_text";
			this.TB_CONTACT.Text = "";
			// 
			// _COMBO_CATEGORY
			// 
			this._COMBO_CATEGORY.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right);
			this._COMBO_CATEGORY.DropDownStyle = ComboBoxStyle.DropDownList;
			this._COMBO_CATEGORY.Location = new System.Drawing.Point(8, 24);
			this._COMBO_CATEGORY.MaxDropDownItems = 30;
			this._COMBO_CATEGORY.Name = "_COMBO_CATEGORY";
			this._COMBO_CATEGORY.Size = new System.Drawing.Size(232, 21);
			this._COMBO_CATEGORY.TabIndex = 13;
			this._COMBO_CATEGORY.Tag = "";
			// 
			// _LABEL_RATE
			// 
			this._LABEL_RATE.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
			this._LABEL_RATE.Location = new System.Drawing.Point(8, 320);
			this._LABEL_RATE.Name = "_LABEL_RATE";
			this._LABEL_RATE.Size = new System.Drawing.Size(40, 16);
			this._LABEL_RATE.TabIndex = 14;
			this._LABEL_RATE.Tag = "t_budgetopts_rate_string";
			this._LABEL_RATE.Text = "*Rate";
			// 
			// _TB_RATE
			// 
			this._TB_RATE.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)
				| AnchorStyles.Right));
			this._TB_RATE.Location = new System.Drawing.Point(8, 336);
			this._TB_RATE.Name = "_TB_RATE";
			this._TB_RATE.Size = new System.Drawing.Size(160, 20);
			this._TB_RATE.TabIndex = 15;
			this._TB_RATE.Tag = "t_budgetopts_rate_string";
			this._TB_RATE.Text = "";
			this._TB_RATE.TextAlign = HorizontalAlignment.Right;
			// 
			// _LABEL_PER
			// 
			this._LABEL_PER.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._LABEL_PER.Location = new System.Drawing.Point(176, 320);
			this._LABEL_PER.Name = "_LABEL_PER";
			this._LABEL_PER.Size = new System.Drawing.Size(32, 16);
			this._LABEL_PER.TabIndex = 18;
			this._LABEL_PER.Tag = "t_budgetopts_per_string";
			this._LABEL_PER.Text = "*Per";
			// 
			// _DD_PER
			// 
			this._DD_PER.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._DD_PER.DropDownStyle = ComboBoxStyle.DropDownList;
			this._DD_PER.Location = new System.Drawing.Point(176, 336);
			this._DD_PER.Name = "_DD_PER";
			this._DD_PER.Size = new System.Drawing.Size(64, 21);
			this._DD_PER.TabIndex = 19;
			this._DD_PER.Tag = "t_budgetopts_per_string";
			// 
			// _CB_ALLOW_HELD
			// 
			this._CB_ALLOW_HELD.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._CB_ALLOW_HELD.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CB_ALLOW_HELD.Location = new System.Drawing.Point(48, 368);
			this._CB_ALLOW_HELD.Name = "_CB_ALLOW_HELD";
			this._CB_ALLOW_HELD.Size = new System.Drawing.Size(120, 24);
			this._CB_ALLOW_HELD.TabIndex = 20;
			this._CB_ALLOW_HELD.Tag = "ft_skedopts_allowhelddays_bool";
			this._CB_ALLOW_HELD.Text = "*Allow Held Days";
			// 
			// _CB_DROP_PICKUP
			// 
			this._CB_DROP_PICKUP.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._CB_DROP_PICKUP.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CB_DROP_PICKUP.Location = new System.Drawing.Point(192, 368);
			this._CB_DROP_PICKUP.Name = "_CB_DROP_PICKUP";
			this._CB_DROP_PICKUP.Size = new System.Drawing.Size(96, 24);
			this._CB_DROP_PICKUP.TabIndex = 21;
			this._CB_DROP_PICKUP.Tag = "ft_skedopts_droppickup_bool";
			this._CB_DROP_PICKUP.Text = "*Drop/Pickup";
			// 
			// _TB_CUR
			// 
			this._TB_CUR.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._TB_CUR.Location = new System.Drawing.Point(248, 336);
			this._TB_CUR.Name = "_TB_CUR";
			this._TB_CUR.Size = new System.Drawing.Size(40, 20);
			this._TB_CUR.TabIndex = 23;
			this._TB_CUR.Tag = "t_budgetopts_currency_string";
			this._TB_CUR.Text = "";
			// 
			// _LABEL_CURR
			// 
			this._LABEL_CURR.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this._LABEL_CURR.Location = new System.Drawing.Point(216, 320);
			this._LABEL_CURR.Name = "_LABEL_CURR";
			this._LABEL_CURR.Size = new System.Drawing.Size(72, 16);
			this._LABEL_CURR.TabIndex = 24;
			this._LABEL_CURR.Tag = "t_budgetopts_currency_string";
			this._LABEL_CURR.Text = "*Currency";
			this._LABEL_CURR.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _BACKLINKS
			// 
			this._BACKLINKS.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)
				| AnchorStyles.Right));
			this._BACKLINKS.Location = new System.Drawing.Point(8, 400);
			this._BACKLINKS.Name = "_BACKLINKS";
			this._BACKLINKS.Size = new System.Drawing.Size(280, 32);
			this._BACKLINKS.TabIndex = 25;
			// 
			// designer_bdi
			// 
			this.Controls.Add(this._BACKLINKS);
			this.Controls.Add(this._LABEL_CURR);
			this.Controls.Add(this._TB_RATE);
			this.Controls.Add(this.LABEL_NOTES);
			this.Controls.Add(this._TB_CUR);
			this.Controls.Add(this._CB_DROP_PICKUP);
			this.Controls.Add(this._CB_ALLOW_HELD);
			this.Controls.Add(this._DD_PER);
			this.Controls.Add(this._COMBO_CATEGORY);
			this.Controls.Add(this.TB_CONTACT);
			this.Controls.Add(this.LABEL_CONTACT);
			this.Controls.Add(this.TB_BDI_ID);
			this.Controls.Add(this.LABEL_ID);
			this.Controls.Add(this.TB_DISPNAME);
			this.Controls.Add(this.LABEL_CATEGORY);
			this.Controls.Add(this.LABEL_DISPNAME);
			this.Controls.Add(this.TB_NOTES);
			this.Controls.Add(this._LABEL_PER);
			this.Controls.Add(this._LABEL_RATE);
			this.Name = "designer_bdi";
			this.Size = new System.Drawing.Size(296, 440);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

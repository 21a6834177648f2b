/*
 * Builds a fixed-size panel of labeled fields for a location: single-line name and telephone
 * boxes, a read-only contact box, a multiline permit box and one button, all created and placed by
 * InitializeComponent from the constructor. The text boxes anchor left and right, so they widen
 * with the panel, while the button anchors top-right.
 */
#region -   Using Directives  -

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_location_general.
    /// </summary>
    public class designer_location_general : System.Windows.Forms.UserControl {
        public System.Windows.Forms.Label LabelName;
        public System.Windows.Forms.Label LabelTel;
        public System.Windows.Forms.TextBox TextBoxName;
        public System.Windows.Forms.TextBox TextBoxTel;
        public System.Windows.Forms.Label LabelContact;
        public System.Windows.Forms.TextBox TextBoxContact;
        public System.Windows.Forms.TextBox TextBoxPermit;
        public System.Windows.Forms.Label LabelPermit;
        /// <summary>
        /// Placed at x 240 with width 88, so its right edge at 328 lines up with the 320-wide text
        /// boxes that start at x 8.
        /// </summary>
        public System.Windows.Forms.Button _BTN_AVAIL;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_location_general() {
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
            this.LabelName  =  new System.Windows.Forms.Label();
            this.TextBoxName  =  new System.Windows.Forms.TextBox();
            this.TextBoxTel  =  new System.Windows.Forms.TextBox();
            this.LabelTel  =  new System.Windows.Forms.Label();
            this.LabelContact  =  new System.Windows.Forms.Label();
            this.TextBoxContact  =  new System.Windows.Forms.TextBox();
            this.TextBoxPermit  =  new System.Windows.Forms.TextBox();
            this.LabelPermit  =  new System.Windows.Forms.Label();
            this._BTN_AVAIL  =  new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelName
            // 
            this.LabelName.Location  =  new System.Drawing.Point(8, 8);
            this.LabelName.Name  =  "LabelName";
            this.LabelName.Size  =  new System.Drawing.Size(112, 16);
            this.LabelName.TabIndex  =  0;
            this.LabelName.Tag  =  "ts_loc_label_name";
            this.LabelName.Text  =  "*Name";
            // 
            // TextBoxName
            // 
            this.TextBoxName.Anchor  =  ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )  | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.TextBoxName.Location  =  new System.Drawing.Point(8, 24);
            this.TextBoxName.Name  =  "TextBoxName";
            this.TextBoxName.Size  =  new System.Drawing.Size(320, 20);
            this.TextBoxName.TabIndex  =  1;
            this.TextBoxName.Tag  =  "t_location_10_name";
            this.TextBoxName.Text  =  "";
            // 
            // TextBoxTel
            // 
            this.TextBoxTel.Anchor  =  ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )  | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.TextBoxTel.Location  =  new System.Drawing.Point(8, 104);
            this.TextBoxTel.Name  =  "TextBoxTel";
            this.TextBoxTel.Size  =  new System.Drawing.Size(320, 20);
            this.TextBoxTel.TabIndex  =  3;
            this.TextBoxTel.Tag  =  "t_location_10_tel";
            this.TextBoxTel.Text  =  "";
            // 
            // LabelTel
            // 
            this.LabelTel.Location  =  new System.Drawing.Point(8, 88);
            this.LabelTel.Name  =  "LabelTel";
            this.LabelTel.Size  =  new System.Drawing.Size(112, 16);
            this.LabelTel.TabIndex  =  2;
            this.LabelTel.Tag  =  "ts_loc_label_tel";
            this.LabelTel.Text  =  "*Telephone";
            // 
            // LabelContact
            // 
            this.LabelContact.Anchor  =  ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )  | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.LabelContact.Font  =  new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ( (System.Byte) (0) ));
            this.LabelContact.ForeColor  =  System.Drawing.Color.Blue;
            this.LabelContact.Location  =  new System.Drawing.Point(8, 136);
            this.LabelContact.Name  =  "LabelContact";
            this.LabelContact.Size  =  new System.Drawing.Size(320, 16);
            this.LabelContact.TabIndex  =  4;
            this.LabelContact.Tag  =  "fts_contact_link_label";
            this.LabelContact.Text  =  "*Contact";
            this.LabelContact.TextAlign  =  System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBoxContact
            // 
            this.TextBoxContact.Anchor  =  ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )  | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.TextBoxContact.BackColor  =  System.Drawing.SystemColors.Control;
            this.TextBoxContact.Font  =  new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ( (System.Byte) (0) ));
            this.TextBoxContact.ForeColor  =  System.Drawing.Color.Blue;
            this.TextBoxContact.Location  =  new System.Drawing.Point(8, 152);
            this.TextBoxContact.Name  =  "TextBoxContact";
            this.TextBoxContact.ReadOnly  =  true;
            this.TextBoxContact.Size  =  new System.Drawing.Size(320, 20);
            this.TextBoxContact.TabIndex  =  5;
            this.TextBoxContact.Tag  =  "guid_location_10_contact_display_text";
            this.TextBoxContact.Text  =  "";
            // 
            // TextBoxPermit
            // 
            this.TextBoxPermit.Anchor  =  ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )  | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.TextBoxPermit.Location  =  new System.Drawing.Point(8, 200);
            this.TextBoxPermit.Multiline  =  true;
            this.TextBoxPermit.Name  =  "TextBoxPermit";
            this.TextBoxPermit.Size  =  new System.Drawing.Size(320, 96);
            this.TextBoxPermit.TabIndex  =  9;
            this.TextBoxPermit.Tag  =  "t_location_10_permit";
            this.TextBoxPermit.Text  =  "";
            // 
            // LabelPermit
            // 
            this.LabelPermit.Location  =  new System.Drawing.Point(8, 184);
            this.LabelPermit.Name  =  "LabelPermit";
            this.LabelPermit.Size  =  new System.Drawing.Size(112, 16);
            this.LabelPermit.TabIndex  =  8;
            this.LabelPermit.Tag  =  "ts_loc_label_permit";
            this.LabelPermit.Text  =  "*Permit";
            // 
            // BTN_AVAIL
            // 
            this._BTN_AVAIL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._BTN_AVAIL.Location = new System.Drawing.Point(240, 56);
            this._BTN_AVAIL.Name = "_BTN_AVAIL";
            this._BTN_AVAIL.Size = new System.Drawing.Size(88, 23);
            this._BTN_AVAIL.TabIndex = 10;
            this._BTN_AVAIL.Tag = "fts_avail_btn";
            this._BTN_AVAIL.Text = "*Availability...";
            // 
            // Designer_location_general
            // 
            this.Controls.Add(this._BTN_AVAIL);
            this.Controls.Add(this.TextBoxPermit);
            this.Controls.Add(this.LabelPermit);
            this.Controls.Add(this.TextBoxContact);
            this.Controls.Add(this.LabelContact);
            this.Controls.Add(this.TextBoxTel);
            this.Controls.Add(this.LabelTel);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.LabelName);
            this.Name = "designer_location_general";
            this.Size = new System.Drawing.Size(336, 328);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Builds a fixed 304 by 232 data-entry panel of labels, text boxes with length limits and two
 * selection-only drop-down lists, all created and placed in InitializeComponent. Each control gets
 * a Tag string, no drop-down items are added here, and the location box is read-only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.FilmTool.Designer {
    public class designer_sheet_set : System.Windows.Forms.UserControl {
        /// <summary>
        /// Public so containing code can read and set values directly; these stay null until
        /// InitializeComponent runs.
        /// </summary>
        public Label _SHOOTID_LABEL;
        public Label _SET_LABEL;
        public TextBox _SHOOTID_TEXTBOX;
        public TextBox _SET_TEXTBOX;
        public TextBox _PAGES_TEXTBOX;
        public Label _PAGES_LABEL;
        public TextBox _SCENES_TEXTBOX;
        public Label _SCENES_LABEL;
        public TextBox _SYNOPSIS_TEXTBOX;
        public Label _SYNOPSIS_LABEL;
        public ComboBox _INTEXT_DROPDOWN;
        public ComboBox _DAYNIGHT_DROPDOWN;
        public Label _LABEL_EIGHTHS;
        public TextBox _TEXTBOX_EIGHTHS;
        public Label _LABEL_SCRIPTDAY;
        public TextBox _TEXTBOX_SCRIPTPAGE;
        public Label _LABEL_SCRIPTPAGE;
        public TextBox _TEXTBOX_SCRIPTDAY;
        public TextBox _TEXTBOX_LOCATION;
        public Label _LABEL_LOCATION;

        //Required by the Designer
        private System.ComponentModel.Container components = null;

        public designer_sheet_set()
        {
            //Required by Windows Form Designer
            InitializeComponent();
        }


        //Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Disposing is true only from an explicit Dispose call, so components is released then
            // and not during finalization.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base call runs in both cases so the control and its children are released.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent() {
            this._SHOOTID_LABEL = new System.Windows.Forms.Label();
            this._SET_LABEL = new System.Windows.Forms.Label();
            this._SHOOTID_TEXTBOX = new System.Windows.Forms.TextBox();
            this._SET_TEXTBOX = new System.Windows.Forms.TextBox();
            this._PAGES_TEXTBOX = new System.Windows.Forms.TextBox();
            this._PAGES_LABEL = new System.Windows.Forms.Label();
            this._SCENES_TEXTBOX = new System.Windows.Forms.TextBox();
            this._SCENES_LABEL = new System.Windows.Forms.Label();
            this._SYNOPSIS_TEXTBOX = new System.Windows.Forms.TextBox();
            this._SYNOPSIS_LABEL = new System.Windows.Forms.Label();
            this._INTEXT_DROPDOWN = new System.Windows.Forms.ComboBox();
            this._DAYNIGHT_DROPDOWN = new System.Windows.Forms.ComboBox();
            this._TEXTBOX_EIGHTHS = new System.Windows.Forms.TextBox();
            this._LABEL_EIGHTHS = new System.Windows.Forms.Label();
            this._TEXTBOX_SCRIPTPAGE = new System.Windows.Forms.TextBox();
            this._LABEL_SCRIPTDAY = new System.Windows.Forms.Label();
            this._LABEL_SCRIPTPAGE = new System.Windows.Forms.Label();
            this._TEXTBOX_SCRIPTDAY = new System.Windows.Forms.TextBox();
            this._TEXTBOX_LOCATION = new System.Windows.Forms.TextBox();
            this._LABEL_LOCATION = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _SHOOTID_LABEL
            // 
            this._SHOOTID_LABEL.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this._SHOOTID_LABEL.Location = new System.Drawing.Point(248, 8);
            this._SHOOTID_LABEL.Name = "_SHOOTID_LABEL";
            this._SHOOTID_LABEL.Size = new System.Drawing.Size(48, 16);
            this._SHOOTID_LABEL.TabIndex = 3;
            this._SHOOTID_LABEL.Tag = "fts_sheet_sheetid";
            this._SHOOTID_LABEL.Text = "Sheet #";
            // 
            // _SET_LABEL
            // 
            this._SET_LABEL.Location = new System.Drawing.Point(8, 72);
            this._SET_LABEL.Name = "_SET_LABEL";
            this._SET_LABEL.Size = new System.Drawing.Size(88, 16);
            this._SET_LABEL.TabIndex = 7;
            this._SET_LABEL.Tag = "fts_sheet_set";
            this._SET_LABEL.Text = "*Set";
            // 
            // _SHOOTID_TEXTBOX
            // 
            this._SHOOTID_TEXTBOX.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this._SHOOTID_TEXTBOX.Location = new System.Drawing.Point(248, 24);
            this._SHOOTID_TEXTBOX.MaxLength = 10;
            this._SHOOTID_TEXTBOX.Name = "_SHOOTID_TEXTBOX";
            this._SHOOTID_TEXTBOX.Size = new System.Drawing.Size(48, 20);
            this._SHOOTID_TEXTBOX.TabIndex = 4;
            this._SHOOTID_TEXTBOX.Tag = "ft_bdsheet_10_sheet_id";
            this._SHOOTID_TEXTBOX.Text = "";
            // 
            // _SET_TEXTBOX
            // 
            this._SET_TEXTBOX.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._SET_TEXTBOX.Location = new System.Drawing.Point(8, 88);
            this._SET_TEXTBOX.MaxLength = 1024;
            this._SET_TEXTBOX.Name = "_SET_TEXTBOX";
            this._SET_TEXTBOX.Size = new System.Drawing.Size(288, 20);
            this._SET_TEXTBOX.TabIndex = 8;
            this._SET_TEXTBOX.Tag = "ft_bdsheet_10_set";
            this._SET_TEXTBOX.Text = "";
            // 
            // _PAGES_TEXTBOX
            // 
            this._PAGES_TEXTBOX.Location = new System.Drawing.Point(48, 168);
            this._PAGES_TEXTBOX.MaxLength = 5;
            this._PAGES_TEXTBOX.Name = "_PAGES_TEXTBOX";
            this._PAGES_TEXTBOX.Size = new System.Drawing.Size(32, 20);
            this._PAGES_TEXTBOX.TabIndex = 16;
            this._PAGES_TEXTBOX.Tag = "ft_bdsheet_10_pages";
            this._PAGES_TEXTBOX.Text = "";
            // 
            // _PAGES_LABEL
            // 
            this._PAGES_LABEL.Location = new System.Drawing.Point(56, 152);
            this._PAGES_LABEL.Name = "_PAGES_LABEL";
            this._PAGES_LABEL.Size = new System.Drawing.Size(56, 16);
            this._PAGES_LABEL.TabIndex = 15;
            this._PAGES_LABEL.Tag = "fts_sheet_pages";
            this._PAGES_LABEL.Text = "# Pages";
            // 
            // _SCENES_TEXTBOX
            // 
            this._SCENES_TEXTBOX.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._SCENES_TEXTBOX.Location = new System.Drawing.Point(8, 24);
            this._SCENES_TEXTBOX.MaxLength = 1024;
            this._SCENES_TEXTBOX.Name = "_SCENES_TEXTBOX";
            this._SCENES_TEXTBOX.Size = new System.Drawing.Size(232, 20);
            this._SCENES_TEXTBOX.TabIndex = 2;
            this._SCENES_TEXTBOX.Tag = "ft_bdsheet_10_scenes";
            this._SCENES_TEXTBOX.Text = "";
            // 
            // _SCENES_LABEL
            // 
            this._SCENES_LABEL.Location = new System.Drawing.Point(8, 8);
            this._SCENES_LABEL.Name = "_SCENES_LABEL";
            this._SCENES_LABEL.Size = new System.Drawing.Size(96, 16);
            this._SCENES_LABEL.TabIndex = 1;
            this._SCENES_LABEL.Tag = "fts_sheet_scenes";
            this._SCENES_LABEL.Text = "*Scene #'s";
            // 
            // _SYNOPSIS_TEXTBOX
            // 
            this._SYNOPSIS_TEXTBOX.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._SYNOPSIS_TEXTBOX.Location = new System.Drawing.Point(8, 128);
            this._SYNOPSIS_TEXTBOX.MaxLength = 1024;
            this._SYNOPSIS_TEXTBOX.Name = "_SYNOPSIS_TEXTBOX";
            this._SYNOPSIS_TEXTBOX.Size = new System.Drawing.Size(288, 20);
            this._SYNOPSIS_TEXTBOX.TabIndex = 10;
            this._SYNOPSIS_TEXTBOX.Tag = "ft_bdsheet_10_synopsis";
            this._SYNOPSIS_TEXTBOX.Text = "";
            // 
            // _SYNOPSIS_LABEL
            // 
            this._SYNOPSIS_LABEL.Location = new System.Drawing.Point(8, 112);
            this._SYNOPSIS_LABEL.Name = "_SYNOPSIS_LABEL";
            this._SYNOPSIS_LABEL.Size = new System.Drawing.Size(112, 16);
            this._SYNOPSIS_LABEL.TabIndex = 9;
            this._SYNOPSIS_LABEL.Tag = "fts_sheet_synopsis";
            this._SYNOPSIS_LABEL.Text = "*Synopsis";
            // 
            // _INTEXT_DROPDOWN
            // 
            this._INTEXT_DROPDOWN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._INTEXT_DROPDOWN.Location = new System.Drawing.Point(8, 48);
            this._INTEXT_DROPDOWN.Name = "_INTEXT_DROPDOWN";
            this._INTEXT_DROPDOWN.Size = new System.Drawing.Size(64, 21);
            this._INTEXT_DROPDOWN.TabIndex = 5;
            this._INTEXT_DROPDOWN.Tag = "ft_bdsheet_10_int_ext";
            // 
            // _DAYNIGHT_DROPDOWN
            // 
            this._DAYNIGHT_DROPDOWN.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._DAYNIGHT_DROPDOWN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DAYNIGHT_DROPDOWN.Location = new System.Drawing.Point(72, 48);
            this._DAYNIGHT_DROPDOWN.Name = "_DAYNIGHT_DROPDOWN";
            this._DAYNIGHT_DROPDOWN.Size = new System.Drawing.Size(232, 21);
            this._DAYNIGHT_DROPDOWN.TabIndex = 6;
            this._DAYNIGHT_DROPDOWN.Tag = "ft_bdsheet_10_day_night";
            // 
            // _TEXTBOX_EIGHTHS
            // 
            this._TEXTBOX_EIGHTHS.Location = new System.Drawing.Point(80, 168);
            this._TEXTBOX_EIGHTHS.MaxLength = 1;
            this._TEXTBOX_EIGHTHS.Name = "_TEXTBOX_EIGHTHS";
            this._TEXTBOX_EIGHTHS.Size = new System.Drawing.Size(16, 20);
            this._TEXTBOX_EIGHTHS.TabIndex = 17;
            this._TEXTBOX_EIGHTHS.Tag = "ft_bdsheet_10_pages_eighths";
            this._TEXTBOX_EIGHTHS.Text = "";
            // 
            // _LABEL_EIGHTHS
            // 
            this._LABEL_EIGHTHS.Location = new System.Drawing.Point(96, 168);
            this._LABEL_EIGHTHS.Name = "_LABEL_EIGHTHS";
            this._LABEL_EIGHTHS.Size = new System.Drawing.Size(24, 16);
            this._LABEL_EIGHTHS.TabIndex = 21;
            this._LABEL_EIGHTHS.Tag = "fts_sheet_eighths";
            this._LABEL_EIGHTHS.Text = "*/8";
            // 
            // _TEXTBOX_SCRIPTPAGE
            // 
            this._TEXTBOX_SCRIPTPAGE.Location = new System.Drawing.Point(8, 168);
            this._TEXTBOX_SCRIPTPAGE.MaxLength = 8;
            this._TEXTBOX_SCRIPTPAGE.Name = "_TEXTBOX_SCRIPTPAGE";
            this._TEXTBOX_SCRIPTPAGE.Size = new System.Drawing.Size(32, 20);
            this._TEXTBOX_SCRIPTPAGE.TabIndex = 14;
            this._TEXTBOX_SCRIPTPAGE.Tag = "ft_bdsheet_10_script_page";
            this._TEXTBOX_SCRIPTPAGE.Text = "";
            // 
            // _LABEL_SCRIPTDAY
            // 
            this._LABEL_SCRIPTDAY.Location = new System.Drawing.Point(8, 152);
            this._LABEL_SCRIPTDAY.Name = "_LABEL_SCRIPTDAY";
            this._LABEL_SCRIPTDAY.Size = new System.Drawing.Size(40, 16);
            this._LABEL_SCRIPTDAY.TabIndex = 13;
            this._LABEL_SCRIPTDAY.Tag = "fts_sheet_scriptpage";
            this._LABEL_SCRIPTDAY.Text = "*Page";
            // 
            // _LABEL_SCRIPTPAGE
            // 
            this._LABEL_SCRIPTPAGE.Location = new System.Drawing.Point(136, 152);
            this._LABEL_SCRIPTPAGE.Name = "_LABEL_SCRIPTPAGE";
            this._LABEL_SCRIPTPAGE.Size = new System.Drawing.Size(88, 16);
            this._LABEL_SCRIPTPAGE.TabIndex = 22;
            this._LABEL_SCRIPTPAGE.Tag = "fts_sheet_scriptday";
            this._LABEL_SCRIPTPAGE.Text = "*Script Day";
            // 
            // _TEXTBOX_SCRIPTDAY
            // 
            this._TEXTBOX_SCRIPTDAY.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._TEXTBOX_SCRIPTDAY.Location = new System.Drawing.Point(136, 168);
            this._TEXTBOX_SCRIPTDAY.MaxLength = 64;
            this._TEXTBOX_SCRIPTDAY.Name = "_TEXTBOX_SCRIPTDAY";
            this._TEXTBOX_SCRIPTDAY.Size = new System.Drawing.Size(160, 20);
            this._TEXTBOX_SCRIPTDAY.TabIndex = 23;
            this._TEXTBOX_SCRIPTDAY.Tag = "ft_bdsheet_10_script_day";
            this._TEXTBOX_SCRIPTDAY.Text = "";
            // 
            // _TEXTBOX_LOCATION
            // 
            this._TEXTBOX_LOCATION.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._TEXTBOX_LOCATION.BackColor = System.Drawing.SystemColors.Control;
            this._TEXTBOX_LOCATION.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
            this._TEXTBOX_LOCATION.ForeColor = System.Drawing.Color.Blue;
            this._TEXTBOX_LOCATION.Location = new System.Drawing.Point(8, 208);
            this._TEXTBOX_LOCATION.MaxLength = 1024;
            this._TEXTBOX_LOCATION.Name = "_TEXTBOX_LOCATION";
            this._TEXTBOX_LOCATION.ReadOnly = true;
            this._TEXTBOX_LOCATION.Size = new System.Drawing.Size(288, 20);
            this._TEXTBOX_LOCATION.TabIndex = 25;
            this._TEXTBOX_LOCATION.Tag = "guid_bdsheet_10_location_display_text";
            this._TEXTBOX_LOCATION.Text = "";
            // 
            // _LABEL_LOCATION
            // 
            this._LABEL_LOCATION.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._LABEL_LOCATION.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
            this._LABEL_LOCATION.ForeColor = System.Drawing.Color.Blue;
            this._LABEL_LOCATION.Location = new System.Drawing.Point(8, 192);
            this._LABEL_LOCATION.Name = "_LABEL_LOCATION";
            this._LABEL_LOCATION.Size = new System.Drawing.Size(288, 16);
            this._LABEL_LOCATION.TabIndex = 24;
            this._LABEL_LOCATION.Tag = "ts_location_link_label";
            this._LABEL_LOCATION.Text = "*Location";
            this._LABEL_LOCATION.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // designer_sheet_set
            // 
            this.Controls.Add(this._TEXTBOX_LOCATION);
            this.Controls.Add(this._LABEL_LOCATION);
            this.Controls.Add(this._LABEL_SCRIPTPAGE);
            this.Controls.Add(this._TEXTBOX_SCRIPTDAY);
            this.Controls.Add(this._LABEL_SCRIPTDAY);
            this.Controls.Add(this._TEXTBOX_SCRIPTPAGE);
            this.Controls.Add(this._LABEL_EIGHTHS);
            this.Controls.Add(this._TEXTBOX_EIGHTHS);
            this.Controls.Add(this._DAYNIGHT_DROPDOWN);
            this.Controls.Add(this._INTEXT_DROPDOWN);
            this.Controls.Add(this._SYNOPSIS_LABEL);
            this.Controls.Add(this._SYNOPSIS_TEXTBOX);
            this.Controls.Add(this._SCENES_TEXTBOX);
            this.Controls.Add(this._SCENES_LABEL);
            this.Controls.Add(this._PAGES_TEXTBOX);
            this.Controls.Add(this._PAGES_LABEL);
            this.Controls.Add(this._SET_TEXTBOX);
            this.Controls.Add(this._SHOOTID_TEXTBOX);
            this.Controls.Add(this._SET_LABEL);
            this.Controls.Add(this._SHOOTID_LABEL);
            this.Name = "designer_sheet_set";
            this.Size = new System.Drawing.Size(304, 232);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
    public class designer_conflict_data : Form
    {
        public Button _BTN_CANCEL;
        public Button _BTN_OK;
        public Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti _MONTHS;
        public Button _BTN_DOW_MONDAY;
        public Button _BTN_DOW_SUNDAY;
        public Button _BTN_DOW_SATURDAY;
        public Button _BTN_DOW_FRIDAY;
        public Button _BTN_DOW_THURSDAY;
        public Button _BTN_DOW_WEDNESDAY;
        public Button _BTN_DOW_TUESDAY;
        public Label _LABEL_ADDITIONAL;
        public Label _LABEL_SELECT_DOW;
        public CheckBox _CB_UNAVAIL;
        public Button _BTN_EDITTIMES;
        private System.ComponentModel.IContainer components = null;

        public designer_conflict_data()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
            _BTN_CANCEL = new System.Windows.Forms.Button();
            _BTN_OK = new System.Windows.Forms.Button();
            _LABEL_ADDITIONAL = new System.Windows.Forms.Label();
            _MONTHS = new Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti();
            _BTN_DOW_MONDAY = new System.Windows.Forms.Button();
            _BTN_DOW_SUNDAY = new System.Windows.Forms.Button();
            _BTN_DOW_SATURDAY = new System.Windows.Forms.Button();
            _BTN_DOW_FRIDAY = new System.Windows.Forms.Button();
            _BTN_DOW_THURSDAY = new System.Windows.Forms.Button();
            _BTN_DOW_WEDNESDAY = new System.Windows.Forms.Button();
            _BTN_DOW_TUESDAY = new System.Windows.Forms.Button();
            _LABEL_SELECT_DOW = new System.Windows.Forms.Label();
            _CB_UNAVAIL = new System.Windows.Forms.CheckBox();
            _BTN_EDITTIMES = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)_MONTHS).BeginInit();
            this.SuspendLayout();
            // 
            // _BTN_CANCEL
            // 
            this._BTN_CANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._BTN_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._BTN_CANCEL.Location = new System.Drawing.Point(568, 336);
            this._BTN_CANCEL.Name = "_BTN_CANCEL";
            this._BTN_CANCEL.TabIndex = 14;
            this._BTN_CANCEL.Tag = "fts_btn_cancel";
            this._BTN_CANCEL.Text = "*&Cancel";
            // 
            // _BTN_OK
            // 
            this._BTN_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._BTN_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._BTN_OK.Location = new System.Drawing.Point(480, 336);
            this._BTN_OK.Name = "_BTN_OK";
            this._BTN_OK.TabIndex = 13;
            this._BTN_OK.Tag = "fts_btn_ok";
            this._BTN_OK.Text = "*&Ok";
            // 
            // _LABEL_ADDITIONAL
            // 
            this._LABEL_ADDITIONAL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this._LABEL_ADDITIONAL.BackColor = System.Drawing.SystemColors.Control;
            this._LABEL_ADDITIONAL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._LABEL_ADDITIONAL.ForeColor = System.Drawing.SystemColors.ControlText;
            this._LABEL_ADDITIONAL.Location = new System.Drawing.Point(8, 72);
            this._LABEL_ADDITIONAL.Name = "_LABEL_ADDITIONAL";
            this._LABEL_ADDITIONAL.Size = new System.Drawing.Size(640, 256);
            this._LABEL_ADDITIONAL.TabIndex = 11;
            this._LABEL_ADDITIONAL.Tag = "fts_avail_label_conflict_days_2";
            this._LABEL_ADDITIONAL.Text = "*2.  Select additional unavailable days.  Use SHIFT-click and CTRL-click to selec" +
    "t ranges of days.";
            // 
            // _MONTHS
            // 
            this._MONTHS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            Appearance1.FontData.SizeInPoints = 10F;
            this._MONTHS.Appearance = Appearance1;
            this._MONTHS.BackColor = System.Drawing.SystemColors.Window;
            this._MONTHS.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
            this._MONTHS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
            this._MONTHS.Location = new System.Drawing.Point(16, 104);
            this._MONTHS.MinimumDaySize = new System.Drawing.Size(25, 20);
            this._MONTHS.MonthDimensions = new System.Drawing.Size(3, 1);
            this._MONTHS.Name = "_MONTHS";
            this._MONTHS.ResizeMode = Infragistics.Win.UltraWinSchedule.ResizeMode.GrowAndShrink;
            this._MONTHS.Size = new System.Drawing.Size(624, 184);
            this._MONTHS.TabIndex = 12;
            // 
            // _BTN_DOW_MONDAY
            // 
            this._BTN_DOW_MONDAY.Location = new System.Drawing.Point(64, 32);
            this._BTN_DOW_MONDAY.Name = "_BTN_DOW_MONDAY";
            this._BTN_DOW_MONDAY.Size = new System.Drawing.Size(32, 23);
            this._BTN_DOW_MONDAY.TabIndex = 15;
            this._BTN_DOW_MONDAY.Tag = "fts_dow_mo";
            this._BTN_DOW_MONDAY.Text = "M";
            // 
            // _BTN_DOW_SUNDAY
            // 
            this._BTN_DOW_SUNDAY.Location = new System.Drawing.Point(32, 32);
            this._BTN_DOW_SUNDAY.Name = "_BTN_DOW_SUNDAY";
            this._BTN_DOW_SUNDAY.Size = new System.Drawing.Size(32, 23);
            this._BTN_DOW_SUNDAY.TabIndex = 17;
            this._BTN_DOW_SUNDAY.Tag = "fts_dow_su";
            this._BTN_DOW_SUNDAY.Text = "Su";
            // 
            // _BTN_DOW_SATURDAY
            // 
            this._BTN_DOW_SATURDAY.Location = new System.Drawing.Point(224, 32);
            this._BTN_DOW_SATURDAY.Name = "_BTN_DOW_SATURDAY";
            this._BTN_DOW_SATURDAY.Size = new System.Drawing.Size(32, 23);
            this._BTN_DOW_SATURDAY.TabIndex = 18;
            this._BTN_DOW_SATURDAY.Tag = "fts_dow_sa";
            this._BTN_DOW_SATURDAY.Text = "Sa";
            // 
            // _BTN_DOW_FRIDAY
            // 
            this._BTN_DOW_FRIDAY.Location = new System.Drawing.Point(192, 32);
            this._BTN_DOW_FRIDAY.Name = "_BTN_DOW_FRIDAY";
            this._BTN_DOW_FRIDAY.Size = new System.Drawing.Size(32, 23);
            this._BTN_DOW_FRIDAY.TabIndex = 19;
            this._BTN_DOW_FRIDAY.Tag = "fts_dow_fr";
            this._BTN_DOW_FRIDAY.Text = "F";
            // 
            // _BTN_DOW_THURSDAY
            // 
            this._BTN_DOW_THURSDAY.Location = new System.Drawing.Point(160, 32);
            this._BTN_DOW_THURSDAY.Name = "_BTN_DOW_THURSDAY";
            this._BTN_DOW_THURSDAY.Size = new System.Drawing.Size(32, 23);
            this._BTN_DOW_THURSDAY.TabIndex = 20;
            this._BTN_DOW_THURSDAY.Tag = "fts_dow_th";
            this._BTN_DOW_THURSDAY.Text = "Th";
            // 
            // _BTN_DOW_WEDNESDAY
            // 
            this._BTN_DOW_WEDNESDAY.Location = new System.Drawing.Point(128, 32);
            this._BTN_DOW_WEDNESDAY.Name = "_BTN_DOW_WEDNESDAY";
            this._BTN_DOW_WEDNESDAY.Size = new System.Drawing.Size(32, 23);
            this._BTN_DOW_WEDNESDAY.TabIndex = 21;
            this._BTN_DOW_WEDNESDAY.Tag = "fts_dow_we";
            this._BTN_DOW_WEDNESDAY.Text = "W";
            // 
            // _BTN_DOW_TUESDAY
            // 
            this._BTN_DOW_TUESDAY.Location = new System.Drawing.Point(96, 32);
            this._BTN_DOW_TUESDAY.Name = "_BTN_DOW_TUESDAY";
            this._BTN_DOW_TUESDAY.Size = new System.Drawing.Size(32, 23);
            this._BTN_DOW_TUESDAY.TabIndex = 22;
            this._BTN_DOW_TUESDAY.Tag = "fts_dow_tu";
            this._BTN_DOW_TUESDAY.Text = "Tu";
            // 
            // _LABEL_SELECT_DOW
            // 
            this._LABEL_SELECT_DOW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._LABEL_SELECT_DOW.BackColor = System.Drawing.SystemColors.Control;
            this._LABEL_SELECT_DOW.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._LABEL_SELECT_DOW.ForeColor = System.Drawing.SystemColors.ControlText;
            this._LABEL_SELECT_DOW.Location = new System.Drawing.Point(8, 8);
            this._LABEL_SELECT_DOW.Name = "_LABEL_SELECT_DOW";
            this._LABEL_SELECT_DOW.Size = new System.Drawing.Size(640, 56);
            this._LABEL_SELECT_DOW.TabIndex = 23;
            this._LABEL_SELECT_DOW.Tag = "fts_avail_label_conflict_days_1";
            this._LABEL_SELECT_DOW.Text = "*1.  Select unavailable days of week.";
            // 
            // _CB_UNAVAIL
            // 
            this._CB_UNAVAIL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CB_UNAVAIL.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CB_UNAVAIL.Location = new System.Drawing.Point(512, 296);
            this._CB_UNAVAIL.Name = "_CB_UNAVAIL";
            this._CB_UNAVAIL.Size = new System.Drawing.Size(120, 16);
            this._CB_UNAVAIL.TabIndex = 24;
            this._CB_UNAVAIL.Tag = "fts_unavail_checkbox";
            this._CB_UNAVAIL.Text = "*Unavailable";
            // 
            // _BTN_EDITTIMES
            // 
            this._BTN_EDITTIMES.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._BTN_EDITTIMES.Location = new System.Drawing.Point(16, 296);
            this._BTN_EDITTIMES.Name = "_BTN_EDITTIMES";
            this._BTN_EDITTIMES.TabIndex = 25;
            this._BTN_EDITTIMES.Tag = "fts_avail_times_btn";
            this._BTN_EDITTIMES.Text = "*Times...";
            // 
            // designer_conflict_data
            // 
            this.AcceptButton = this._BTN_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._BTN_CANCEL;
            this.ClientSize = new System.Drawing.Size(656, 366);
            this.ControlBox = false;
            this.Controls.Add(this._BTN_EDITTIMES);
            this.Controls.Add(this._CB_UNAVAIL);
            this.Controls.Add(this._BTN_DOW_TUESDAY);
            this.Controls.Add(this._BTN_DOW_WEDNESDAY);
            this.Controls.Add(this._BTN_DOW_THURSDAY);
            this.Controls.Add(this._BTN_DOW_FRIDAY);
            this.Controls.Add(this._BTN_DOW_SATURDAY);
            this.Controls.Add(this._BTN_DOW_SUNDAY);
            this.Controls.Add(this._BTN_DOW_MONDAY);
            this.Controls.Add(this._BTN_CANCEL);
            this.Controls.Add(this._BTN_OK);
            this.Controls.Add(this._MONTHS);
            this.Controls.Add(this._LABEL_SELECT_DOW);
            this.Controls.Add(this._LABEL_ADDITIONAL);
            this.Name = "designer_conflict_data";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Tag = "fts_avail_dlg_title";
            this.Text = "*Availability";
            ((System.ComponentModel.ISupportInitialize)_MONTHS).EndInit();
            this.ResumeLayout(false);

        }

	}
    
}

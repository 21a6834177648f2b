/*
 * Builds a schedule-entry panel: a name text box, a production-start calendar combo with a Today
 * button, a layout drop-down, four link labels across the top, a hint label, and a grid that
 * accepts drops. The grid is anchored on all four sides so it stretches with the panel, while the
 * date and layout controls follow the right edge. No event handlers are wired here; every control
 * is a public field for the owning code to read and hook.
 */
namespace Galdero.FilmTool.Designer
{
	// ****************************************************************

	using System;

	using System.ComponentModel;
	using System.Drawing;
	using System.Windows;
	using System.Windows.Forms;

	using Galdero.Util;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinGrid;


	public class designer_sked : System.Windows.Forms.UserControl
	{
		public Infragistics.Win.UltraWinSchedule.UltraCalendarCombo _CALCOMBO_PRODSTART;
		public Galdero.Util.UltraGridEx _SCHED_ENTRY_GRID;
		/// <summary>
		/// DropDownList style lets the user pick only from Items, and none are added here, so the
		/// list starts empty.
		/// </summary>
		public System.Windows.Forms.ComboBox _COMBO_LAYOUT;
		public System.Windows.Forms.Label _LABEL_PRODSTART;
		public System.Windows.Forms.Label _LABEL_SCHEDNAME;
		public System.Windows.Forms.TextBox _TB_SCHEDNAME;
		public System.Windows.Forms.LinkLabel _LINK_DAYS_OFF;
		public System.Windows.Forms.LinkLabel _LINK_ADDBANNER;
		public System.Windows.Forms.LinkLabel _LINK_ADDDAYBREAK;
		public System.Windows.Forms.LinkLabel _LINK_AUTODAYBREAKS;
		public System.Windows.Forms.Label _LABEL_INFO;
		public System.Windows.Forms.Label _LABEL_LAYOUT;

		// ****************************************************************

		private System.ComponentModel.Container components = null;

		// ****************************************************************

		public designer_sked()
		{
			InitializeComponent();
		}

		// ****************************************************************

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		// ****************************************************************

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton f_daybutton = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();

			this._CALCOMBO_PRODSTART = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
			this._LABEL_PRODSTART = new System.Windows.Forms.Label();
			this._LABEL_SCHEDNAME = new System.Windows.Forms.Label();
			this._TB_SCHEDNAME = new System.Windows.Forms.TextBox();
			this._LINK_DAYS_OFF = new System.Windows.Forms.LinkLabel();
			this._SCHED_ENTRY_GRID = new Galdero.Util.UltraGridEx();
			this._LABEL_INFO = new System.Windows.Forms.Label();
			this._LINK_ADDBANNER = new System.Windows.Forms.LinkLabel();
			this._LINK_ADDDAYBREAK = new System.Windows.Forms.LinkLabel();
			this._LINK_AUTODAYBREAKS = new System.Windows.Forms.LinkLabel();
			this._COMBO_LAYOUT = new System.Windows.Forms.ComboBox();
			this._LABEL_LAYOUT = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._CALCOMBO_PRODSTART)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._SCHED_ENTRY_GRID)).BeginInit();
			this.SuspendLayout();
			// 
			// _CALCOMBO_PRODSTART
			// 
			this._CALCOMBO_PRODSTART.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			f_daybutton.Caption = "Today";
			this._CALCOMBO_PRODSTART.DateButtons.Add(f_daybutton);
			this._CALCOMBO_PRODSTART.Format = "d-MMM-yyyy";
			this._CALCOMBO_PRODSTART.Location = new System.Drawing.Point(152, 40);
			this._CALCOMBO_PRODSTART.Name = "_CALCOMBO_PRODSTART";
			this._CALCOMBO_PRODSTART.NonAutoSizeHeight = 23;
			this._CALCOMBO_PRODSTART.Size = new System.Drawing.Size(104, 21);
			this._CALCOMBO_PRODSTART.TabIndex = 1;
			this._CALCOMBO_PRODSTART.Tag = "ft_schedule_10_start_date";
			// 
			// _LABEL_PRODSTART
			// 
			this._LABEL_PRODSTART.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._LABEL_PRODSTART.Location = new System.Drawing.Point(144, 24);
			this._LABEL_PRODSTART.Name = "_LABEL_PRODSTART";
			this._LABEL_PRODSTART.Size = new System.Drawing.Size(112, 16);
			this._LABEL_PRODSTART.TabIndex = 2;
			this._LABEL_PRODSTART.Tag = "fts_schedule_ui_label_start";
			this._LABEL_PRODSTART.Text = "*Start of Production";
			this._LABEL_PRODSTART.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _LABEL_SCHEDNAME
			// 
			this._LABEL_SCHEDNAME.Location = new System.Drawing.Point(8, 24);
			this._LABEL_SCHEDNAME.Name = "_LABEL_SCHEDNAME";
			this._LABEL_SCHEDNAME.Size = new System.Drawing.Size(72, 16);
			this._LABEL_SCHEDNAME.TabIndex = 3;
			this._LABEL_SCHEDNAME.Tag = "fts_schedule_ui_label_name";
			this._LABEL_SCHEDNAME.Text = "*Name";
			this._LABEL_SCHEDNAME.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _TB_SCHEDNAME
			// 
			this._TB_SCHEDNAME.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._TB_SCHEDNAME.Location = new System.Drawing.Point(8, 40);
			this._TB_SCHEDNAME.Name = "_TB_SCHEDNAME";
			this._TB_SCHEDNAME.Size = new System.Drawing.Size(136, 20);
			this._TB_SCHEDNAME.TabIndex = 4;
			this._TB_SCHEDNAME.Tag = "ft_schedule_10_name";
			this._TB_SCHEDNAME.Text = "";
			// 
			// _LINK_DAYS_OFF
			// 
			this._LINK_DAYS_OFF.BackColor = System.Drawing.SystemColors.Control;
			this._LINK_DAYS_OFF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LINK_DAYS_OFF.Location = new System.Drawing.Point(8, 0);
			this._LINK_DAYS_OFF.Name = "_LINK_DAYS_OFF";
			this._LINK_DAYS_OFF.Size = new System.Drawing.Size(72, 16);
			this._LINK_DAYS_OFF.TabIndex = 5;
			this._LINK_DAYS_OFF.TabStop = true;
			this._LINK_DAYS_OFF.Tag = "fts_schedule_ui_label_daysoff";
			this._LINK_DAYS_OFF.Text = "*Days Off...";
			// 
			// _SCHED_ENTRY_GRID
			// 
			this._SCHED_ENTRY_GRID.AllowDrop = true;
			this._SCHED_ENTRY_GRID.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._SCHED_ENTRY_GRID.Behavior = null;
			this._SCHED_ENTRY_GRID.EnableFindFilter = false;
			this._SCHED_ENTRY_GRID.Location = new System.Drawing.Point(8, 96);
			this._SCHED_ENTRY_GRID.Name = "_SCHED_ENTRY_GRID";
			this._SCHED_ENTRY_GRID.Size = new System.Drawing.Size(312, 384);
			this._SCHED_ENTRY_GRID.TabIndex = 6;
			// 
			// _LABEL_INFO
			// 
			this._LABEL_INFO.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._LABEL_INFO.BackColor = System.Drawing.SystemColors.Control;
			this._LABEL_INFO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._LABEL_INFO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LABEL_INFO.ForeColor = System.Drawing.Color.Blue;
			this._LABEL_INFO.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._LABEL_INFO.Location = new System.Drawing.Point(8, 64);
			this._LABEL_INFO.Name = "_LABEL_INFO";
			this._LABEL_INFO.Size = new System.Drawing.Size(312, 32);
			this._LABEL_INFO.TabIndex = 7;
			this._LABEL_INFO.Tag = "fts_schedule_ui_label_hint";
			this._LABEL_INFO.Text = "*Hint:  Drag Breakdown Sheets to the window below.";
			this._LABEL_INFO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _LINK_ADDBANNER
			// 
			this._LINK_ADDBANNER.BackColor = System.Drawing.SystemColors.Control;
			this._LINK_ADDBANNER.Location = new System.Drawing.Point(88, 0);
			this._LINK_ADDBANNER.Name = "_LINK_ADDBANNER";
			this._LINK_ADDBANNER.Size = new System.Drawing.Size(72, 16);
			this._LINK_ADDBANNER.TabIndex = 8;
			this._LINK_ADDBANNER.TabStop = true;
			this._LINK_ADDBANNER.Tag = "fts_schedule_ui_label_addbanner";
			this._LINK_ADDBANNER.Text = "*Add Banner";
			// 
			// _LINK_ADDDAYBREAK
			// 
			this._LINK_ADDDAYBREAK.Location = new System.Drawing.Point(168, 0);
			this._LINK_ADDDAYBREAK.Name = "_LINK_ADDDAYBREAK";
			this._LINK_ADDDAYBREAK.Size = new System.Drawing.Size(88, 16);
			this._LINK_ADDDAYBREAK.TabIndex = 9;
			this._LINK_ADDDAYBREAK.TabStop = true;
			this._LINK_ADDDAYBREAK.Tag = "fts_schedule_ui_label_adddaybreak";
			this._LINK_ADDDAYBREAK.Text = "*Add Daybreak";
			// 
			// _LINK_AUTODAYBREAKS
			// 
			this._LINK_AUTODAYBREAKS.Location = new System.Drawing.Point(256, 0);
			this._LINK_AUTODAYBREAKS.Name = "_LINK_AUTODAYBREAKS";
			this._LINK_AUTODAYBREAKS.Size = new System.Drawing.Size(104, 16);
			this._LINK_AUTODAYBREAKS.TabIndex = 10;
			this._LINK_AUTODAYBREAKS.TabStop = true;
			this._LINK_AUTODAYBREAKS.Tag = "fts_schedule_ui_label_autodaybreaks";
			this._LINK_AUTODAYBREAKS.Text = "*Auto Daybreaks...";
			// 
			// _COMBO_LAYOUT
			// 
			this._COMBO_LAYOUT.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._COMBO_LAYOUT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._COMBO_LAYOUT.Location = new System.Drawing.Point(256, 40);
			this._COMBO_LAYOUT.Name = "_COMBO_LAYOUT";
			this._COMBO_LAYOUT.Size = new System.Drawing.Size(64, 21);
			this._COMBO_LAYOUT.TabIndex = 11;
			this._COMBO_LAYOUT.Tag = "ft_skedopts_layout_string";
			// 
			// _LABEL_LAYOUT
			// 
			this._LABEL_LAYOUT.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._LABEL_LAYOUT.Location = new System.Drawing.Point(256, 24);
			this._LABEL_LAYOUT.Name = "_LABEL_LAYOUT";
			this._LABEL_LAYOUT.Size = new System.Drawing.Size(56, 16);
			this._LABEL_LAYOUT.TabIndex = 12;
			this._LABEL_LAYOUT.Tag = "fts_schedule_ui_label_layout";
			this._LABEL_LAYOUT.Text = "*Layout";
			this._LABEL_LAYOUT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// designer_sked
			// 
			this.Controls.Add(this._LABEL_LAYOUT);
			this.Controls.Add(this._COMBO_LAYOUT);
			this.Controls.Add(this._LINK_AUTODAYBREAKS);
			this.Controls.Add(this._LINK_ADDDAYBREAK);
			this.Controls.Add(this._LINK_ADDBANNER);
			this.Controls.Add(this._LABEL_PRODSTART);
			this.Controls.Add(this._LABEL_INFO);
			this.Controls.Add(this._SCHED_ENTRY_GRID);
			this.Controls.Add(this._LINK_DAYS_OFF);
			this.Controls.Add(this._TB_SCHEDNAME);
			this.Controls.Add(this._LABEL_SCHEDNAME);
			this.Controls.Add(this._CALCOMBO_PRODSTART);
			this.Name = "designer_sked";
			this.Size = new System.Drawing.Size(328, 488);
			((System.ComponentModel.ISupportInitialize)(this._CALCOMBO_PRODSTART)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._SCHED_ENTRY_GRID)).EndInit();
			this.ResumeLayout(false);

		}
	}
}

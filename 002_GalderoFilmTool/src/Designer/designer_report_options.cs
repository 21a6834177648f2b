/*
 * A report-options panel holding a read-only schedule box, a breakdown-category drop-down, a
 * read-only multiline range box, and All and Selected buttons. It wires no handlers to these
 * controls, so the public fields are how hosting code fills them and reacts to them. Text boxes,
 * the drop-down and the top label anchor Top, Left and Right and widen with the panel, while both
 * buttons anchor Top and Right and stay on the right edge.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Galdero.FilmTool.Designer
{
	/// <summary>
	/// Summary description for designer_report_options.
	/// </summary>
	public class designer_report_options : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.Label _LABEL_SELECT_SCHED;
		public System.Windows.Forms.TextBox _TB_SCHED;
		/// <summary>
		/// Sits 32 pixels below the All button, and both are 75 pixels wide to the right of the
		/// 208-pixel range box.
		/// </summary>
		public System.Windows.Forms.Button _BTN_SEL_DAYS;
		public System.Windows.Forms.Button _BTN_ALL_DAYS;
		public System.Windows.Forms.TextBox _TB_RANGE;
		public System.Windows.Forms.Label _LABEL_RANGE;
		/// <summary>
		/// DropDownList style accepts only items already in the list and shows up to 30 before
		/// scrolling.
		/// </summary>
		public System.Windows.Forms.ComboBox _COMBO_CATEGORY;
		public System.Windows.Forms.Label _LABEL_BDCAT;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_report_options()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this._LABEL_SELECT_SCHED = new System.Windows.Forms.Label();
			this._TB_SCHED = new System.Windows.Forms.TextBox();
			this._LABEL_BDCAT = new System.Windows.Forms.Label();
			this._COMBO_CATEGORY = new System.Windows.Forms.ComboBox();
			this._BTN_SEL_DAYS = new System.Windows.Forms.Button();
			this._BTN_ALL_DAYS = new System.Windows.Forms.Button();
			this._TB_RANGE = new System.Windows.Forms.TextBox();
			this._LABEL_RANGE = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _LABEL_SELECT_SCHED
			// 
			this._LABEL_SELECT_SCHED.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._LABEL_SELECT_SCHED.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LABEL_SELECT_SCHED.ForeColor = System.Drawing.Color.Blue;
			this._LABEL_SELECT_SCHED.Location = new System.Drawing.Point(8, 8);
			this._LABEL_SELECT_SCHED.Name = "_LABEL_SELECT_SCHED";
			this._LABEL_SELECT_SCHED.Size = new System.Drawing.Size(288, 16);
			this._LABEL_SELECT_SCHED.TabIndex = 0;
			this._LABEL_SELECT_SCHED.Tag = "fts_reports_ui_select_sked";
			this._LABEL_SELECT_SCHED.Text = "*Associated Schedule (Drag To Text Box Below)";
			// 
			// _TB_SCHED
			// 
			this._TB_SCHED.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_SCHED.BackColor = System.Drawing.SystemColors.Control;
			this._TB_SCHED.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._TB_SCHED.ForeColor = System.Drawing.Color.Blue;
			this._TB_SCHED.Location = new System.Drawing.Point(8, 24);
			this._TB_SCHED.Name = "_TB_SCHED";
			this._TB_SCHED.ReadOnly = true;
			this._TB_SCHED.Size = new System.Drawing.Size(288, 20);
			this._TB_SCHED.TabIndex = 1;
			this._TB_SCHED.Tag = "guid_report_10_linked_one_display_text";
			this._TB_SCHED.Text = "";
			// 
			// _LABEL_BDCAT
			// 
			this._LABEL_BDCAT.Location = new System.Drawing.Point(8, 56);
			this._LABEL_BDCAT.Name = "_LABEL_BDCAT";
			this._LABEL_BDCAT.Size = new System.Drawing.Size(208, 16);
			this._LABEL_BDCAT.TabIndex = 7;
			this._LABEL_BDCAT.Tag = "fts_reports_ui_bdcat_label";
			this._LABEL_BDCAT.Text = "*Associated Breakdown Category";
			// 
			// _COMBO_CATEGORY
			// 
			this._COMBO_CATEGORY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._COMBO_CATEGORY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._COMBO_CATEGORY.Location = new System.Drawing.Point(8, 72);
			this._COMBO_CATEGORY.MaxDropDownItems = 30;
			this._COMBO_CATEGORY.Name = "_COMBO_CATEGORY";
			this._COMBO_CATEGORY.Size = new System.Drawing.Size(288, 21);
			this._COMBO_CATEGORY.TabIndex = 14;
			this._COMBO_CATEGORY.Tag = "";
			// 
			// _BTN_SEL_DAYS
			// 
			this._BTN_SEL_DAYS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._BTN_SEL_DAYS.Location = new System.Drawing.Point(224, 152);
			this._BTN_SEL_DAYS.Name = "_BTN_SEL_DAYS";
			this._BTN_SEL_DAYS.Size = new System.Drawing.Size(75, 24);
			this._BTN_SEL_DAYS.TabIndex = 6;
			this._BTN_SEL_DAYS.Tag = "fts_reports_ui_range_sel";
			this._BTN_SEL_DAYS.Text = "*Selected...";
			this._BTN_SEL_DAYS.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _BTN_ALL_DAYS
			// 
			this._BTN_ALL_DAYS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._BTN_ALL_DAYS.Location = new System.Drawing.Point(224, 120);
			this._BTN_ALL_DAYS.Name = "_BTN_ALL_DAYS";
			this._BTN_ALL_DAYS.Size = new System.Drawing.Size(75, 24);
			this._BTN_ALL_DAYS.TabIndex = 5;
			this._BTN_ALL_DAYS.Tag = "fts_reports_ui_range_all";
			this._BTN_ALL_DAYS.Text = "*All";
			this._BTN_ALL_DAYS.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _TB_RANGE
			// 
			this._TB_RANGE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_RANGE.Location = new System.Drawing.Point(8, 120);
			this._TB_RANGE.Multiline = true;
			this._TB_RANGE.Name = "_TB_RANGE";
			this._TB_RANGE.ReadOnly = true;
			this._TB_RANGE.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._TB_RANGE.Size = new System.Drawing.Size(208, 152);
			this._TB_RANGE.TabIndex = 4;
			this._TB_RANGE.Text = "";
			// 
			// _LABEL_RANGE
			// 
			this._LABEL_RANGE.Location = new System.Drawing.Point(8, 104);
			this._LABEL_RANGE.Name = "_LABEL_RANGE";
			this._LABEL_RANGE.Size = new System.Drawing.Size(192, 16);
			this._LABEL_RANGE.TabIndex = 3;
			this._LABEL_RANGE.Tag = "fts_reports_ui_label_range";
			this._LABEL_RANGE.Text = "*Report Range";
			// 
			// designer_report_options
			// 
			this.Controls.Add(this._COMBO_CATEGORY);
			this.Controls.Add(this._LABEL_BDCAT);
			this.Controls.Add(this._BTN_SEL_DAYS);
			this.Controls.Add(this._BTN_ALL_DAYS);
			this.Controls.Add(this._TB_RANGE);
			this.Controls.Add(this._LABEL_RANGE);
			this.Controls.Add(this._TB_SCHED);
			this.Controls.Add(this._LABEL_SELECT_SCHED);
			this.Name = "designer_report_options";
			this.Size = new System.Drawing.Size(304, 288);
			this.Load += new System.EventHandler(this.designer_report_options_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void designer_report_options_Load(object sender, System.EventArgs e)
		{
		}
	}
}

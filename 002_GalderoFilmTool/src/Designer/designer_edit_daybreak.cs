/*
 * Defines a fixed-size modal dialog for a daybreak: a crew call time shown as "h:mm tt" and
 * changed with up/down arrows, a checkbox to set that time as the default, and a quote-of-the-day
 * line. Ok and Cancel each set a DialogResult, and as the form's AcceptButton and CancelButton
 * they also answer Enter and Escape. The public fields let whoever opens the dialog set and read
 * the values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;

namespace Galdero.FilmTool.Designer
{
	public class designer_edit_daybreak : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Button _BtnOk;
		public System.Windows.Forms.Button _BtnCancel;
		public System.Windows.Forms.Label _LabelCallTime;
		public System.Windows.Forms.DateTimePicker _TimePick;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox _TbQOTD;
		public System.Windows.Forms.CheckBox _CB_DEFAULT_CALLTIME;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public designer_edit_daybreak()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Dispose of resources
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components stays null unless container parts are added to it, hence the null check
			// before disposing.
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
			this._BtnOk = new System.Windows.Forms.Button();
			this._BtnCancel = new System.Windows.Forms.Button();
			this._LabelCallTime = new System.Windows.Forms.Label();
			this._TimePick = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this._TbQOTD = new System.Windows.Forms.TextBox();
			this._CB_DEFAULT_CALLTIME = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _BtnOk
			// 
			this._BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._BtnOk.Location = new System.Drawing.Point(152, 170);
			this._BtnOk.Name = "_BtnOk";
			this._BtnOk.TabIndex = 0;
			this._BtnOk.Tag = "fts_btn_ok";
			this._BtnOk.Text = "*Ok";
			// 
			// _BtnCancel
			// 
			this._BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._BtnCancel.Location = new System.Drawing.Point(240, 170);
			this._BtnCancel.Name = "_BtnCancel";
			this._BtnCancel.TabIndex = 1;
			this._BtnCancel.Tag = "fts_btn_cancel";
			this._BtnCancel.Text = "*Cancel";
			// 
			// _LabelCallTime
			// 
			this._LabelCallTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LabelCallTime.Location = new System.Drawing.Point(8, 16);
			this._LabelCallTime.Name = "_LabelCallTime";
			this._LabelCallTime.Size = new System.Drawing.Size(136, 16);
			this._LabelCallTime.TabIndex = 3;
			this._LabelCallTime.Tag = "fts_daybreak_dlg_crewcall_label";
			this._LabelCallTime.Text = "*General Crew Call";
			// 
			// _TimePick
			// 
			this._TimePick.CustomFormat = "h:mm tt";
			this._TimePick.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._TimePick.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._TimePick.Location = new System.Drawing.Point(168, 8);
			this._TimePick.Name = "_TimePick";
			this._TimePick.ShowUpDown = true;
			this._TimePick.Size = new System.Drawing.Size(144, 31);
			this._TimePick.TabIndex = 4;
			this._TimePick.Value = new System.DateTime(2002, 5, 11, 8, 0, 0, 0);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 16);
			this.label1.TabIndex = 5;
			this.label1.Tag = "fts_daybreak_dlg_qotd_label";
			this.label1.Text = "*Quote of the day";
			// 
			// _TbQOTD
			// 
			this._TbQOTD.Location = new System.Drawing.Point(8, 104);
			this._TbQOTD.Name = "_TbQOTD";
			this._TbQOTD.Size = new System.Drawing.Size(304, 20);
			this._TbQOTD.TabIndex = 6;
			this._TbQOTD.Tag = "ft_daybreak_10_qotd";
			this._TbQOTD.Text = "";
			// 
			// _CB_DEFAULT_CALLTIME
			// 
			this._CB_DEFAULT_CALLTIME.CheckAlign = System.Drawing.ContentAlignment.TopRight;
			this._CB_DEFAULT_CALLTIME.Location = new System.Drawing.Point(168, 48);
			this._CB_DEFAULT_CALLTIME.Name = "_CB_DEFAULT_CALLTIME";
			this._CB_DEFAULT_CALLTIME.Size = new System.Drawing.Size(144, 16);
			this._CB_DEFAULT_CALLTIME.TabIndex = 7;
			this._CB_DEFAULT_CALLTIME.Tag = "fts_daybreak_dlg_checkbox_default_calltime";
			this._CB_DEFAULT_CALLTIME.Text = "*Set as default";
			this._CB_DEFAULT_CALLTIME.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// designer_edit_daybreak
			// 
			this.AcceptButton = this._BtnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._BtnCancel;
			this.ClientSize = new System.Drawing.Size(322, 199);
			this.Controls.Add(this._CB_DEFAULT_CALLTIME);
			this.Controls.Add(this._TbQOTD);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._TimePick);
			this.Controls.Add(this._LabelCallTime);
			this.Controls.Add(this._BtnCancel);
			this.Controls.Add(this._BtnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "designer_edit_daybreak";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "fts_daybreak_caption_edit";
			this.Text = "*Edit Daybreak";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

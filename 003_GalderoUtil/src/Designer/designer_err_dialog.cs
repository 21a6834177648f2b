/*
 * Shows a fixed-size error dialog with no control box: an icon beside a scrolling multiline text
 * box that callers fill through the public _TEXTBOX. A single button is both AcceptButton and
 * CancelButton, so Enter and Escape both close it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
	//
	// designer_err_dialog
	//
	// Form for displaying requestor errors.
	//
	public class designer_err_dialog : Form
	{
		public System.Windows.Forms.TextBox _TEXTBOX;
		public System.Windows.Forms.Button _OK;
		public System.Windows.Forms.PictureBox _ICON;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_err_dialog()
		{
			InitializeComponent();
			SetIcon(SystemIcons.Error);
		}

		/// <summary>
		/// Sets the window icon first, then renders that same icon into _ICON. A null icon leaves
		/// both as they were, and any exception goes to Diag.LogException instead of propagating.
		/// </summary>
		public void SetIcon(Icon icon)
		{
			try
			{	// nothing to do without an icon
				if(icon == null) return;
				// set the window icon
				this.Icon = icon;
				// also set the _ICON picturebox
				_ICON.Image = this.Icon.ToBitmap();
			}	// ouch
			catch(Exception e)
			{
                Diag.LogException(e);
			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._OK = new System.Windows.Forms.Button();
			this._TEXTBOX = new System.Windows.Forms.TextBox();
			this._ICON = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// _OK
			// 
			this._OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._OK.Location = new System.Drawing.Point(320, 104);
			this._OK.Name = "_OK";
			this._OK.TabIndex = 0;
			this._OK.Text = "*OK";
			this._OK.Click += new System.EventHandler(this._OK_Click);
			// 
			// _TEXTBOX
			// 
			this._TEXTBOX.BackColor = System.Drawing.SystemColors.Control;
			this._TEXTBOX.Location = new System.Drawing.Point(64, 24);
			this._TEXTBOX.Multiline = true;
			this._TEXTBOX.Name = "_TEXTBOX";
			this._TEXTBOX.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._TEXTBOX.Size = new System.Drawing.Size(328, 64);
			this._TEXTBOX.TabIndex = 2;
			this._TEXTBOX.Text = "";
			// 
			// _ICON
			// 
			this._ICON.Location = new System.Drawing.Point(16, 32);
			this._ICON.Name = "_ICON";
			this._ICON.Size = new System.Drawing.Size(32, 32);
			this._ICON.TabIndex = 3;
			this._ICON.TabStop = false;
			// 
			// designer_err_dialog
			// 
			this.AcceptButton = this._OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._OK;
			this.ClientSize = new System.Drawing.Size(402, 136);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this._ICON, this._TEXTBOX, this._OK});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "designer_err_dialog";
			this.Text = "*Error";
			this.ResumeLayout(false);
		}
		#endregion

		private void _OK_Click(object sender, System.EventArgs e)
		{
			// The button applies its own Cancel result before this handler runs, so this overrides
			// it and a click or Escape ends with OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}

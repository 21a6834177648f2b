/*
 * A fixed placeholder dialog telling the user a feature is unavailable. The static Go builds a new
 * instance each time, can swap in a command-specific message, and shows it modally. Ok returns
 * DialogResult.Cancel and is both the accept and cancel button, so a click, Enter or Escape closes
 * it.
 */
namespace Galdero.FilmTool.Designer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Galdero.Util;

	/// <summary>
	/// Summary description for designer_notimpl.
	/// </summary>
	public class designer_notimpl : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label _MOREINFO;
		public System.Windows.Forms.Label _LABEL;
		private System.Windows.Forms.Button _OK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_notimpl()
		{
			//
			// Required for Windows Form Designer support
			//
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._LABEL = new System.Windows.Forms.Label();
			this._OK = new System.Windows.Forms.Button();
			this._MOREINFO = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _LABEL
			// 
			this._LABEL.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LABEL.Location = new System.Drawing.Point(48, 72);
			this._LABEL.Name = "_LABEL";
			this._LABEL.Size = new System.Drawing.Size(208, 32);
			this._LABEL.TabIndex = 0;
			this._LABEL.Text = "Not Implemented Yet";
			// 
			// _OK
			// 
			this._OK.BackColor = System.Drawing.SystemColors.Control;
			this._OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._OK.ForeColor = System.Drawing.SystemColors.ControlText;
			this._OK.Location = new System.Drawing.Point(208, 232);
			this._OK.Name = "_OK";
			this._OK.Size = new System.Drawing.Size(72, 24);
			this._OK.TabIndex = 1;
			this._OK.Text = "Ok";
			// 
			// _MOREINFO
			// 
			this._MOREINFO.Location = new System.Drawing.Point(48, 128);
			this._MOREINFO.Name = "_MOREINFO";
			this._MOREINFO.Size = new System.Drawing.Size(144, 40);
			this._MOREINFO.TabIndex = 2;
			this._MOREINFO.Text = "Sorry, this feature isn\'t implemented yet.";
			// 
			// designer_notimpl
			// 
			this.AcceptButton = this._OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.CancelButton = this._OK;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this._MOREINFO,
																		  this._OK,
																		  this._LABEL});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "designer_notimpl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Not Implemented Yet";
			this.ResumeLayout(false);

		}
		#endregion

		public static void Go(CmdEventArgs cmd, AppRoot root)
		{
			designer_notimpl notimpl;
			notimpl=new designer_notimpl();
			// A null cmd keeps the default "Sorry, this feature isn't implemented yet." text;
			// otherwise StrCmd replaces it.
			if (cmd!=null){notimpl._MOREINFO.Text=cmd.StrCmd;}
			// ShowDialog blocks until the dialog closes. root is read without a null check, so a
			// null root throws NullReferenceException.
			notimpl.ShowDialog(root.Winapp);
		}
	}
}

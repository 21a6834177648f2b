/*
 * An About dialog: a read-only, scrollable text box fills the top 200 pixels, a picture loaded
 * from the form's resources fills the 200 below it, and a version caption, a version value and a
 * Close button sit over the picture's lower area. Because the picture is added to Controls last,
 * it is lowest in z-order, so those three stay visible on top of it. The Load handler then resizes
 * the window's client area to end exactly at the picture.
 */
namespace Galdero.FilmTool.Designer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for designer_helpabout.
	/// </summary>
	public class designer_helpabout : System.Windows.Forms.Form
	{
		/// <summary>
		/// Close is both AcceptButton and CancelButton and returns DialogResult.Cancel, so a click,
		/// Enter or Escape all end a ShowDialog call.
		/// </summary>
		public System.Windows.Forms.Button _CLOSE;
		public System.Windows.Forms.TextBox _TEXTBOX;
		public System.Windows.Forms.Label _VERSION_LABEL;
		public System.Windows.Forms.Label _VERSION;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_helpabout()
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
				// InitializeComponent never assigns components, so it stays null here and only
				// base.Dispose releases the child controls.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(designer_helpabout));
			this._CLOSE = new System.Windows.Forms.Button();
			this._TEXTBOX = new System.Windows.Forms.TextBox();
			this._VERSION_LABEL = new System.Windows.Forms.Label();
			this._VERSION = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// _CLOSE
			// 
			this._CLOSE.BackColor = System.Drawing.SystemColors.Control;
			this._CLOSE.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CLOSE.Location = new System.Drawing.Point(312, 360);
			this._CLOSE.Name = "_CLOSE";
			this._CLOSE.Size = new System.Drawing.Size(75, 24);
			this._CLOSE.TabIndex = 0;
			this._CLOSE.Tag = "fts_btn_close";
			this._CLOSE.Text = "*Close";
			// 
			// _TEXTBOX
			// 
			this._TEXTBOX.BackColor = System.Drawing.Color.LightGray;
			this._TEXTBOX.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._TEXTBOX.Location = new System.Drawing.Point(0, 0);
			this._TEXTBOX.Multiline = true;
			this._TEXTBOX.Name = "_TEXTBOX";
			this._TEXTBOX.ReadOnly = true;
			this._TEXTBOX.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._TEXTBOX.Size = new System.Drawing.Size(400, 200);
			this._TEXTBOX.TabIndex = 1;
			this._TEXTBOX.Tag = "fts_helpabout_schpiel";
			this._TEXTBOX.Text = "*©Galdero Technologies LLC.  All rights reserved.";
			// 
			// _VERSION_LABEL
			// 
			this._VERSION_LABEL.Location = new System.Drawing.Point(192, 360);
			this._VERSION_LABEL.Name = "_VERSION_LABEL";
			this._VERSION_LABEL.Size = new System.Drawing.Size(104, 16);
			this._VERSION_LABEL.TabIndex = 4;
			this._VERSION_LABEL.Tag = "fts_helpabout_version_label";
			this._VERSION_LABEL.Text = "*Version";
			this._VERSION_LABEL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _VERSION
			// 
			this._VERSION.Location = new System.Drawing.Point(192, 376);
			this._VERSION.Name = "_VERSION";
			this._VERSION.Size = new System.Drawing.Size(105, 14);
			this._VERSION.TabIndex = 5;
			this._VERSION.Text = "*1.0";
			this._VERSION.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 200);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(400, 200);
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// designer_helpabout
			// 
			this.AcceptButton = this._CLOSE;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this._CLOSE;
			this.ClientSize = new System.Drawing.Size(400, 398);
			this.ControlBox = false;
			this.Controls.Add(this._VERSION);
			this.Controls.Add(this._VERSION_LABEL);
			this.Controls.Add(this._TEXTBOX);
			this.Controls.Add(this._CLOSE);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "designer_helpabout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "fts_helpabout_title";
			this.Text = "*About Galdero Film Scheduling...";
			this.Load += new System.EventHandler(designer_helpabout_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wired to Load in InitializeComponent. Mono keeps the outer height when the shown window
		/// gains its caption, so the box is made tall enough again to end with its picture.
		/// </summary>
		private void designer_helpabout_Load(object sender, System.EventArgs e)
		{
			// Width is kept and height becomes the picture's Bottom, 200 + 200 = 400, which
			// replaces the 398 set in InitializeComponent.
			this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.pictureBox1.Bottom);
		}

		private void _LABEL_TITLE_Click(object sender, System.EventArgs e)
		{
		}
	}
}

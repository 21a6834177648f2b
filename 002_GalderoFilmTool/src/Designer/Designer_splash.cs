/*
 * Defines a borderless splash form that opens centered and stays off the taskbar. A resource image
 * fills its 400 by 200 client area, with a loading label and a version label placed over the lower
 * right.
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


	public class designer_splash : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both labels are added to Controls before the picture box, so they sit above the image in
		/// z-order. Their white background matches the form and the image box.
		/// </summary>
		public System.Windows.Forms.Label _LABEL_RELEASE_TYPE;
		public System.Windows.Forms.PictureBox _PICTUREBOX;
		public System.Windows.Forms.Label _LABEL_VERSION;

		// ****************************************************************

		private System.ComponentModel.Container components = null;

		// ****************************************************************

		public designer_splash()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(designer_splash));
			this._LABEL_RELEASE_TYPE = new System.Windows.Forms.Label();
			this._PICTUREBOX = new System.Windows.Forms.PictureBox();
			this._LABEL_VERSION = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _LABEL_RELEASE_TYPE
			// 
			this._LABEL_RELEASE_TYPE.BackColor = System.Drawing.Color.White;
			this._LABEL_RELEASE_TYPE.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LABEL_RELEASE_TYPE.ForeColor = System.Drawing.Color.Black;
			this._LABEL_RELEASE_TYPE.Location = new System.Drawing.Point(192, 144);
			this._LABEL_RELEASE_TYPE.Name = "_LABEL_RELEASE_TYPE";
			this._LABEL_RELEASE_TYPE.Size = new System.Drawing.Size(200, 24);
			this._LABEL_RELEASE_TYPE.TabIndex = 3;
			this._LABEL_RELEASE_TYPE.Text = "Application Loading - Please Wait...";
			this._LABEL_RELEASE_TYPE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _PICTUREBOX
			// 
			this._PICTUREBOX.BackColor = System.Drawing.Color.White;
			this._PICTUREBOX.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PICTUREBOX.Image = ((System.Drawing.Image)(resources.GetObject("_PICTUREBOX.Image")));
			this._PICTUREBOX.Location = new System.Drawing.Point(0, 0);
			this._PICTUREBOX.Name = "_PICTUREBOX";
			this._PICTUREBOX.Size = new System.Drawing.Size(400, 200);
			this._PICTUREBOX.TabIndex = 5;
			this._PICTUREBOX.TabStop = false;
			// 
			// _LABEL_VERSION
			// 
			this._LABEL_VERSION.BackColor = System.Drawing.Color.White;
			this._LABEL_VERSION.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LABEL_VERSION.ForeColor = System.Drawing.Color.Black;
			this._LABEL_VERSION.Location = new System.Drawing.Point(192, 176);
			this._LABEL_VERSION.Name = "_LABEL_VERSION";
			this._LABEL_VERSION.Size = new System.Drawing.Size(128, 16);
			this._LABEL_VERSION.TabIndex = 6;
			this._LABEL_VERSION.Text = "*Unversioned";
			this._LABEL_VERSION.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// designer_splash
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(400, 200);
			this.Controls.Add(this._LABEL_RELEASE_TYPE);
			this.Controls.Add(this._LABEL_VERSION);
			this.Controls.Add(this._PICTUREBOX);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "designer_splash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}

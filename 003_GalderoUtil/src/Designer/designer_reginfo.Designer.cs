namespace Galdero.Util.Designer {
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for designer_reginfo.
	/// </summary>
	public class designer_reginfo : System.Windows.Forms.Form {
		public System.Windows.Forms.PictureBox _IMAGE;
		public System.Windows.Forms.TextBox _TB_USERINFO;
		public System.Windows.Forms.Button _BTN_REGISTER;
		public System.Windows.Forms.Button _BTN_DONE;
		public System.Windows.Forms.Button _BTN_PURCHASE;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public designer_reginfo() {
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._IMAGE = new System.Windows.Forms.PictureBox();
			this._BTN_REGISTER = new System.Windows.Forms.Button();
			this._BTN_DONE = new System.Windows.Forms.Button();
			this._TB_USERINFO = new System.Windows.Forms.TextBox();
			this._BTN_PURCHASE = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _IMAGE
			// 
			this._IMAGE.BackColor = System.Drawing.SystemColors.ControlDark;
			this._IMAGE.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._IMAGE.Location = new System.Drawing.Point(376, 16);
			this._IMAGE.Name = "_IMAGE";
			this._IMAGE.Size = new System.Drawing.Size(80, 80);
			this._IMAGE.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this._IMAGE.TabIndex = 1;
			this._IMAGE.TabStop = false;
			this._IMAGE.Tag = "79x77_ts_lock.png";
			// 
			// _BTN_REGISTER
			// 
			this._BTN_REGISTER.Location = new System.Drawing.Point(376, 192);
			this._BTN_REGISTER.Name = "_BTN_REGISTER";
			this._BTN_REGISTER.Size = new System.Drawing.Size(80, 23);
			this._BTN_REGISTER.TabIndex = 2;
			this._BTN_REGISTER.Tag = "ts_reg_btn_openkeyfile";
			this._BTN_REGISTER.Text = "*&Key File...";
			// 
			// _BTN_DONE
			// 
			this._BTN_DONE.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._BTN_DONE.Location = new System.Drawing.Point(376, 256);
			this._BTN_DONE.Name = "_BTN_DONE";
			this._BTN_DONE.Size = new System.Drawing.Size(80, 23);
			this._BTN_DONE.TabIndex = 3;
			this._BTN_DONE.Tag = "ts_reg_done";
			this._BTN_DONE.Text = "*&Done";
			// 
			// _TB_USERINFO
			// 
			this._TB_USERINFO.Location = new System.Drawing.Point(16, 16);
			this._TB_USERINFO.Multiline = true;
			this._TB_USERINFO.Name = "_TB_USERINFO";
			this._TB_USERINFO.ReadOnly = true;
			this._TB_USERINFO.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._TB_USERINFO.Size = new System.Drawing.Size(344, 264);
			this._TB_USERINFO.TabIndex = 4;
			this._TB_USERINFO.Text = "";
			// 
			// _BTN_PURCHASE
			// 
			this._BTN_PURCHASE.Location = new System.Drawing.Point(376, 224);
			this._BTN_PURCHASE.Name = "_BTN_PURCHASE";
			this._BTN_PURCHASE.Size = new System.Drawing.Size(80, 23);
			this._BTN_PURCHASE.TabIndex = 5;
			this._BTN_PURCHASE.Tag = "ts_reg_purchasebtn";
			this._BTN_PURCHASE.Text = "*&Purchase...";
			// 
			// designer_reginfo
			// 
			this.AcceptButton = this._BTN_DONE;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._BTN_DONE;
			this.ClientSize = new System.Drawing.Size(466, 295);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._BTN_PURCHASE,
																		  this._TB_USERINFO,
																		  this._BTN_DONE,
																		  this._BTN_REGISTER,
																		  this._IMAGE});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "designer_reginfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "ts_reg_status_title";
			this.Text = "*Registration Status";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

namespace Galdero.Util.Designer {
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for designer_pickitem.
	/// </summary>
	public class designer_pickitem : System.Windows.Forms.UserControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Label _ITEMS;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		public System.Windows.Forms.Button _BUTTON;

		public designer_pickitem() {
			// This call is required by the Windows.Forms Designer.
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
			this._ITEMS = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this._BUTTON = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ITEMS
			// 
			this._ITEMS.BackColor = System.Drawing.SystemColors.ControlDark;
			this._ITEMS.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ITEMS.Name = "_ITEMS";
			this._ITEMS.Size = new System.Drawing.Size(168, 106);
			this._ITEMS.TabIndex = 1;
			this._ITEMS.Text = "*Item1, *Item2, *Item3, *Item1, *Item2, *Item3, *Item1, *Item2, *Item3, *Item1, *" +
				"Item2, *Item3,*Item1, *Item2, *Item3, *Item1, *Item2, *Item3";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.DarkOliveGreen;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this._BUTTON});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(168, 22);
			this.panel1.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this._ITEMS});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 22);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(168, 106);
			this.panel2.TabIndex = 3;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 22);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(168, 1);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			this.splitter1.Visible = false;
			// 
			// _BUTTON
			// 
			this._BUTTON.Dock = System.Windows.Forms.DockStyle.Top;
			this._BUTTON.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._BUTTON.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._BUTTON.Name = "_BUTTON";
			this._BUTTON.Size = new System.Drawing.Size(168, 22);
			this._BUTTON.TabIndex = 2;
			this._BUTTON.Text = "*Category";
			this._BUTTON.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// designer_pickitem
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.splitter1,
																		  this.panel2,
																		  this.panel1});
			this.Name = "designer_pickitem";
			this.Size = new System.Drawing.Size(168, 128);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

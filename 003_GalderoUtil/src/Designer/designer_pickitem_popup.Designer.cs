namespace Galdero.Util.Designer {
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for designer_pickitem_popup.
	/// </summary>
	public class designer_pickitem_popup : System.Windows.Forms.UserControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Galdero.Util.Designer.designer_okcancel designer_okcancel1;
		public System.Windows.Forms.CheckedListBox _ITEMCHECKBOXES;
		public System.Windows.Forms.Button _NEWITEM;

		public designer_pickitem_popup() {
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
			this.designer_okcancel1 = new Galdero.Util.Designer.designer_okcancel();
			this._ITEMCHECKBOXES = new System.Windows.Forms.CheckedListBox();
			this._NEWITEM = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// designer_okcancel1
			// 
			this.designer_okcancel1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.designer_okcancel1.Location = new System.Drawing.Point(272, 181);
			this.designer_okcancel1.Name = "designer_okcancel1";
			this.designer_okcancel1.Size = new System.Drawing.Size(176, 24);
			this.designer_okcancel1.TabIndex = 1;
			// 
			// _ITEMCHECKBOXES
			// 
			this._ITEMCHECKBOXES.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ITEMCHECKBOXES.IntegralHeight = false;
			this._ITEMCHECKBOXES.Items.AddRange(new object[] {
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4",
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4",
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4",
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4",
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4",
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4",
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4",
																 "*Item1",
																 "*Item2",
																 "*Item3",
																 "*Item4"});
			this._ITEMCHECKBOXES.MultiColumn = true;
			this._ITEMCHECKBOXES.Name = "_ITEMCHECKBOXES";
			this._ITEMCHECKBOXES.Size = new System.Drawing.Size(446, 175);
			this._ITEMCHECKBOXES.TabIndex = 2;
			// 
			// _NEWITEM
			// 
			this._NEWITEM.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom);
			this._NEWITEM.Location = new System.Drawing.Point(6, 181);
			this._NEWITEM.Name = "_NEWITEM";
			this._NEWITEM.Size = new System.Drawing.Size(76, 23);
			this._NEWITEM.TabIndex = 3;
			this._NEWITEM.Text = "*New DisplayItem";
			// 
			// designer_pickitem_popup
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._NEWITEM,
																		  this._ITEMCHECKBOXES,
																		  this.designer_okcancel1});
			this.DockPadding.Bottom = 30;
			this.Name = "designer_pickitem_popup";
			this.Size = new System.Drawing.Size(446, 205);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * Builds a toolbar control whose ToolBar fills it and holds thirteen buttons in a fixed order,
 * four of them separators. Each button's Tag holds a bitmap file name or "sep". No ImageList or
 * Text is set here, so nothing in this code turns those tags into images. The click and Load
 * handlers are wired but have empty bodies.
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


	public class designer_toolbar_main : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// ButtonClick goes to toolBar1_ButtonClick, which does nothing, so a button press has no
		/// effect unless other code also subscribes.
		/// </summary>
		public System.Windows.Forms.ToolBar _TB;
		public System.Windows.Forms.ToolBarButton _newdoc;
		public System.Windows.Forms.ToolBarButton _open;
		public System.Windows.Forms.ToolBarButton _save;
		public System.Windows.Forms.ToolBarButton _sep1;
		public System.Windows.Forms.ToolBarButton _print;
		public System.Windows.Forms.ToolBarButton _sep2;
		public System.Windows.Forms.ToolBarButton _cut;
		public System.Windows.Forms.ToolBarButton _copy;
		public System.Windows.Forms.ToolBarButton _paste;
		public System.Windows.Forms.ToolBarButton _sep3;
		public System.Windows.Forms.ToolBarButton _help;
		/// <summary>
		/// Order on the bar comes from the AddRange array, not from these declarations: undo, then
		/// this separator, then help, so help is the last button.
		/// </summary>
		public System.Windows.Forms.ToolBarButton _sep4;
		public System.Windows.Forms.ToolBarButton _undo;

		// ****************************************************************

		private System.ComponentModel.Container components = null;

		// ****************************************************************

		public designer_toolbar_main()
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
			this._TB = new System.Windows.Forms.ToolBar();
			this._newdoc = new System.Windows.Forms.ToolBarButton();
			this._open = new System.Windows.Forms.ToolBarButton();
			this._save = new System.Windows.Forms.ToolBarButton();
			this._sep1 = new System.Windows.Forms.ToolBarButton();
			this._print = new System.Windows.Forms.ToolBarButton();
			this._sep2 = new System.Windows.Forms.ToolBarButton();
			this._cut = new System.Windows.Forms.ToolBarButton();
			this._copy = new System.Windows.Forms.ToolBarButton();
			this._paste = new System.Windows.Forms.ToolBarButton();
			this._sep3 = new System.Windows.Forms.ToolBarButton();
			this._help = new System.Windows.Forms.ToolBarButton();
			this._sep4 = new System.Windows.Forms.ToolBarButton();
			this._undo = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// _TB
			// 
			this._TB.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					this._newdoc,
																					this._open,
																					this._save,
																					this._sep1,
																					this._print,
																					this._sep2,
																					this._cut,
																					this._copy,
																					this._paste,
																					this._sep3,
																					this._undo,
																					this._sep4,
																					this._help});
			this._TB.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TB.DropDownArrows = true;
			this._TB.Name = "_TB";
			this._TB.ShowToolTips = true;
			this._TB.Size = new System.Drawing.Size(268, 25);
			this._TB.TabIndex = 0;
			this._TB.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// _newdoc
			// 
			this._newdoc.Tag = "newdoc.bmp";
			// 
			// _open
			// 
			this._open.Tag = "open.bmp";
			// 
			// _save
			// 
			this._save.Tag = "save.bmp";
			// 
			// _sep1
			// 
			this._sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this._sep1.Tag = "sep";
			// 
			// _print
			// 
			this._print.Tag = "print.bmp";
			// 
			// _sep2
			// 
			this._sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this._sep2.Tag = "sep";
			// 
			// _cut
			// 
			this._cut.Tag = "cut.bmp";
			// 
			// _copy
			// 
			this._copy.Tag = "copy.bmp";
			// 
			// _paste
			// 
			this._paste.Tag = "paste.bmp";
			// 
			// _sep3
			// 
			this._sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this._sep3.Tag = "sep";
			// 
			// _help
			// 
			this._help.Tag = "help.bmp";
			// 
			// _sep4
			// 
			this._sep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this._sep4.Tag = "sep";
			// 
			// _undo
			// 
			this._undo.Tag = "undo.bmp";
			// 
			// designer_toolbar_main
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._TB});
			this.Name = "designer_toolbar_main";
			this.Size = new System.Drawing.Size(268, 25);
			this.Load += new System.EventHandler(this.designer_toolbar_Load);
			this.ResumeLayout(false);
		}

		// ****************************************************************

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{

		}

		// ****************************************************************

		private void designer_toolbar_Load(object sender, System.EventArgs e)
		{

		}
	}
}

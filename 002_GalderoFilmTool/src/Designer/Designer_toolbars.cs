/*
 * Wraps a single designer_toolbar_main, sized 264 by 25, inside a 696 by 25 strip.
 */
namespace Galdero.FilmTool.Designer
{
	// ****************************************************************


	using System.ComponentModel;
	using System.Drawing;
	using System.Windows;
	using System.Windows.Forms;

	using Galdero.Util;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinGrid;


	public class designer_toolbars : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// No Dock or Location is set, so it sits at the strip's top-left at its own width and
		/// leaves the rest of the strip empty. It is public so owners can reach its _TB and
		/// buttons.
		/// </summary>
		public designer_toolbar_main _MAIN;

		// ****************************************************************

		private System.ComponentModel.Container components = null;

		// ****************************************************************

		public designer_toolbars()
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
			this._MAIN = new designer_toolbar_main();
			this.SuspendLayout();
			// 
			// _MAIN
			// 
			this._MAIN.Name = "_MAIN";
			this._MAIN.Size = new System.Drawing.Size(264, 25);
			this._MAIN.TabIndex = 0;
			// 
			// designer_toolbars
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._MAIN});
			this.Name = "designer_toolbars";
			this.Size = new System.Drawing.Size(696, 25);
			this.ResumeLayout(false);
		}
	}
}

/*
 * Designer-built strip holding one flat toolbar with three buttons, up, down and minmax, exposed
 * as public fields so owning code can handle their clicks. No image list is set here; each
 * button's Tag holds only the name of a bitmap file.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Galdero.Util.Designer
{
	/// <summary>
	/// Layout specs for a designer section (panel) header bar
	/// </summary>
	public class designer_section_header_btns : System.Windows.Forms.UserControl
	{
		public  System.Windows.Forms.ToolBar		_BTNS;
		public  System.Windows.Forms.ToolBarButton	up;
		public  System.Windows.Forms.ToolBarButton	down;
		public  System.Windows.Forms.ToolBarButton	minmax;

		private System.ComponentModel.Container components = null;

		public designer_section_header_btns()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this._BTNS = new System.Windows.Forms.ToolBar();
			this.up = new System.Windows.Forms.ToolBarButton();
			this.down = new System.Windows.Forms.ToolBarButton();
			this.minmax = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// _BTNS
			// 
			this._BTNS.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this._BTNS.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					  this.up,
																					  this.down,
																					  this.minmax});
			this._BTNS.ButtonSize = new System.Drawing.Size(9, 9);
			this._BTNS.DropDownArrows = true;
			this._BTNS.Location = new System.Drawing.Point(0, 0);
			this._BTNS.Name = "_BTNS";
			this._BTNS.ShowToolTips = true;
			this._BTNS.Size = new System.Drawing.Size(72, 28);
			this._BTNS.TabIndex = 0;
			// 
			// up
			// 
			this.up.Tag = "secheader_up.bmp";
			// 
			// down
			// 
			this.down.Tag = "secheader_down.bmp";
			// 
			// minmax
			// 
			this.minmax.Tag = "secheader_minmax.bmp";
			// 
			// designer_section_header_btns
			// 
			this.Controls.Add(this._BTNS);
			this.Name = "designer_section_header_btns";
			this.Size = new System.Drawing.Size(72, 27);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

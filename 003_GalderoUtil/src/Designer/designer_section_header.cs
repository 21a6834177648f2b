/*
 * Designer-built header bar for a designer section: a one-pixel dark border around a docked panel
 * that holds a back button, a drop-down button, a find label and a find text box, with the last
 * two hidden at start. The child controls are public fields and the panel is exposed through
 * PANEL, so owning code can wire events, fill the drop-down and show the find box.
 */
using System.Drawing;
using System.Windows.Forms; 
using System.ComponentModel;

namespace Galdero.Util.Designer
{
	/// <summary>
	/// Layout specs for a designer section (panel) header bar
	/// </summary>
	public class designer_section_header : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		public Infragistics.Win.Misc.UltraDropDownButton _DDBTN;
		public Infragistics.Win.Misc.UltraButton _ULTRABTN_BACK;
		public System.Windows.Forms.TextBox _TBFIND;
		public System.Windows.Forms.Label _LABEL_FIND;

		public System.Windows.Forms.Panel PANEL
		{
			get { return panel1; }
		}

		private System.ComponentModel.Container components = null;

		public designer_section_header()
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
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.panel1 = new System.Windows.Forms.Panel();
			this._LABEL_FIND = new System.Windows.Forms.Label();
			this._TBFIND = new System.Windows.Forms.TextBox();
			this._ULTRABTN_BACK = new Infragistics.Win.Misc.UltraButton();
			this._DDBTN = new Infragistics.Win.Misc.UltraDropDownButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._LABEL_FIND);
			this.panel1.Controls.Add(this._TBFIND);
			this.panel1.Controls.Add(this._ULTRABTN_BACK);
			this.panel1.Controls.Add(this._DDBTN);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(1, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(334, 25);
			this.panel1.TabIndex = 3;
			// 
			// _LABEL_FIND
			// 
			this._LABEL_FIND.Location = new System.Drawing.Point(169, -2);
			this._LABEL_FIND.Name = "_LABEL_FIND";
			this._LABEL_FIND.Size = new System.Drawing.Size(44, 25);
			this._LABEL_FIND.TabIndex = 2;
			this._LABEL_FIND.Tag = "ts_secheader_quickfind_label";
			this._LABEL_FIND.Text = "*&Find:";
			this._LABEL_FIND.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._LABEL_FIND.Visible = false;
			// 
			// _TBFIND
			// 
			this._TBFIND.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this._TBFIND.Location = new System.Drawing.Point(220, 1);
			this._TBFIND.Name = "_TBFIND";
			this._TBFIND.Size = new System.Drawing.Size(110, 20);
			this._TBFIND.TabIndex = 3;
			this._TBFIND.Text = "";
			this._TBFIND.Visible = false;
			// 
			// _ULTRABTN_BACK
			// 
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Right;
			this._ULTRABTN_BACK.Appearance = appearance1;
			this._ULTRABTN_BACK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this._ULTRABTN_BACK.Location = new System.Drawing.Point(0, -1);
			this._ULTRABTN_BACK.Name = "_ULTRABTN_BACK";
			this._ULTRABTN_BACK.ShowFocusRect = false;
			this._ULTRABTN_BACK.Size = new System.Drawing.Size(20, 25);
			this._ULTRABTN_BACK.SupportThemes = false;
			this._ULTRABTN_BACK.TabIndex = 0;
			this._ULTRABTN_BACK.Tag = "secheader_back.bmp";
			this._ULTRABTN_BACK.Text = "<";
			// 
			// _DDBTN
			// 
			appearance2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			appearance2.TextHAlign = Infragistics.Win.HAlign.Left;
			this._DDBTN.Appearance = appearance2;
			this._DDBTN.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this._DDBTN.Location = new System.Drawing.Point(20, 0);
			this._DDBTN.Name = "_DDBTN";
			this._DDBTN.PopupItemKey = null;
			this._DDBTN.PopupItemProvider = null;
			this._DDBTN.ShowFocusRect = false;
			this._DDBTN.Size = new System.Drawing.Size(143, 25);
			this._DDBTN.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
			this._DDBTN.SupportThemes = false;
			this._DDBTN.TabIndex = 1;
			// 
			// designer_section_header
			// 
			this.BackColor = System.Drawing.SystemColors.ControlDark;
			this.Controls.Add(this.panel1);
			this.DockPadding.All = 1;
			this.Name = "designer_section_header";
			this.Size = new System.Drawing.Size(336, 27);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}

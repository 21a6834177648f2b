/*
 * Builds the 464 by 280 Other pane: a Notes label over a multiline notes box, then a chaperone
 * check box, both public so code outside can reach their text and checked state.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
	//
	// designer_contact_other
	//
	// UserControl implementing Other tab for designer contact tab panel.
	//
	public class designer_contact_other : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Multiline but without AcceptsReturn, so Enter adds a line only when the form has no
		/// accept button; otherwise Ctrl+Enter is needed.
		/// </summary>
		public System.Windows.Forms.TextBox _TB_NOTES;
		public System.Windows.Forms.CheckBox _CHECKBOX_CHAPERONE;
		private System.ComponentModel.Container components = null;
		
		public designer_contact_other()
		{
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this._TB_NOTES = new System.Windows.Forms.TextBox();
			this._CHECKBOX_CHAPERONE = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 1;
			this.label1.Tag = "fts_condlg_other_notes";
			this.label1.Text = "*Notes";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _TB_NOTES
			// 
			this._TB_NOTES.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_NOTES.Location = new System.Drawing.Point(16, 40);
			this._TB_NOTES.Multiline = true;
			this._TB_NOTES.Name = "_TB_NOTES";
			this._TB_NOTES.Size = new System.Drawing.Size(432, 112);
			this._TB_NOTES.TabIndex = 2;
			this._TB_NOTES.Tag = "t_contact_10_notes";
			this._TB_NOTES.Text = "";
			// 
			// _CHECKBOX_CHAPERONE
			// 
			this._CHECKBOX_CHAPERONE.Location = new System.Drawing.Point(16, 176);
			this._CHECKBOX_CHAPERONE.Name = "_CHECKBOX_CHAPERONE";
			this._CHECKBOX_CHAPERONE.Size = new System.Drawing.Size(240, 24);
			this._CHECKBOX_CHAPERONE.TabIndex = 3;
			this._CHECKBOX_CHAPERONE.Tag = "t_contact_10_requires_chaperone";
			this._CHECKBOX_CHAPERONE.Text = "*Underage / Requires Chaperone";
			// 
			// designer_contact_other
			// 
			this.Controls.Add(this._CHECKBOX_CHAPERONE);
			this.Controls.Add(this._TB_NOTES);
			this.Controls.Add(this.label1);
			this.Name = "designer_contact_other";
			this.Size = new System.Drawing.Size(464, 280);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

/*
 * Provides a 232x208 editor for a key and value pair. A single-line key box and a multiline value
 * box each sit under a label, and both stretch with the control's width. No handlers are attached;
 * outside code reads and sets the public text boxes.
 */
using Galdero.Util;
namespace Galdero.Util.Designer
{
  public class designer_keyval_edit : System.Windows.Forms.UserControl
  {
    public designer_keyval_edit()
    {
      InitializeComponent();
      
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Passing true disposes the components container when it exists. base.Dispose runs in every
      // case and also disposes the child controls.
      if( disposing )
        if (components != null)
        {
          components.Dispose();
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
      this._LABEL_KEY = new System.Windows.Forms.Label();
      this._LABEL_VAL = new System.Windows.Forms.Label();
      this._TB_VAL = new System.Windows.Forms.TextBox();
      this._TB_KEY = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // _LABEL_KEY
      // 
      this._LABEL_KEY.Location = new System.Drawing.Point(8, 8);
      this._LABEL_KEY.Name = "_LABEL_KEY";
      this._LABEL_KEY.Size = new System.Drawing.Size(100, 16);
      this._LABEL_KEY.TabIndex = 1;
      this._LABEL_KEY.Tag = "ts_header_column_key";
      this._LABEL_KEY.Text = "*Name";
      // 
      // _LABEL_VAL
      // 
      this._LABEL_VAL.Location = new System.Drawing.Point(8, 64);
      this._LABEL_VAL.Name = "_LABEL_VAL";
      this._LABEL_VAL.Size = new System.Drawing.Size(100, 16);
      this._LABEL_VAL.TabIndex = 3;
      this._LABEL_VAL.Tag = "ts_header_column_val";
      this._LABEL_VAL.Text = "*Value";
      // 
      // _TB_VAL
      // 
      this._TB_VAL.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
            | System.Windows.Forms.AnchorStyles.Left;
      this._TB_VAL.Location = new System.Drawing.Point(8, 80);
      this._TB_VAL.Multiline = true;
      this._TB_VAL.Name = "_TB_VAL";
      this._TB_VAL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this._TB_VAL.Size = new System.Drawing.Size(216, 112);
      this._TB_VAL.TabIndex = 4;
      this._TB_VAL.Tag = "";
      this._TB_VAL.Text = "";
      // 
      // _TB_KEY
      // 
      this._TB_KEY.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
            | System.Windows.Forms.AnchorStyles.Left;
      this._TB_KEY.Location = new System.Drawing.Point(8, 32);
      this._TB_KEY.Name = "_TB_KEY";
      this._TB_KEY.Size = new System.Drawing.Size(216, 20);
      this._TB_KEY.TabIndex = 2;
      this._TB_KEY.Tag = "";
      this._TB_KEY.Text = "";
      // 
      // designer_keyval_edit
      // 
      this.Controls.Add(this._TB_KEY);
      this.Controls.Add(this._TB_VAL);
      this.Controls.Add(this._LABEL_VAL);
      this.Controls.Add(this._LABEL_KEY);
      this.Name = "designer_keyval_edit";
      this.Size = new System.Drawing.Size(232, 208);
      this.ResumeLayout(false);

    }
		#endregion
    
    new public System.Windows.Forms.Label _LABEL_KEY;
    new public System.Windows.Forms.Label _LABEL_VAL;
    /// <summary>
    /// The value box is multiline with a vertical scrollbar and is 112 pixels high. Long values
    /// wrap and scroll instead of widening the control.
    /// </summary>
    new public System.Windows.Forms.TextBox _TB_VAL;
    new public System.Windows.Forms.TextBox _TB_KEY;
    private System.ComponentModel.Container components = null;
  }
}

/*
 * Builds a 392x48 bar with a hint label docked across the top and OK and Cancel buttons anchored
 * top-right below it. The controls are public fields, and no event handlers are attached in this
 * class.
 */
using System.Windows.Forms;
namespace Galdero.Util.Designer
{
  public class designer_gridlist_select : System.Windows.Forms.UserControl
  {
    public designer_gridlist_select()
    {
      // Creates and places every child control; the public fields stay null until this has run.
      InitializeComponent();
      
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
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
      this._LABEL = new System.Windows.Forms.Label();
      this._BTN_OK = new System.Windows.Forms.Button();
      this._BTN_CANCEL = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // _LABEL
      // 
      this._LABEL.BackColor = System.Drawing.SystemColors.Info;
      this._LABEL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._LABEL.Dock = System.Windows.Forms.DockStyle.Top;
      this._LABEL.Location = new System.Drawing.Point(0, 0);
      this._LABEL.Name = "_LABEL";
      this._LABEL.Size = new System.Drawing.Size(392, 16);
      this._LABEL.TabIndex = 0;
      this._LABEL.Tag = "ts_grid_select_hint";
      this._LABEL.Text = "*Select item(s) above.  When finished, press \"OK\", or \"Cancel\" to abort.";
      this._LABEL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // _BTN_OK
      // 
      this._BTN_OK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this._BTN_OK.BackColor = System.Drawing.SystemColors.Control;
      this._BTN_OK.Location = new System.Drawing.Point(224, 24);
      this._BTN_OK.Name = "_BTN_OK";
      this._BTN_OK.TabIndex = 1;
      this._BTN_OK.Tag = "fts_btn_ok";
      this._BTN_OK.Text = "*&OK";
      // 
      // _BTN_CANCEL
      // 
      this._BTN_CANCEL.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this._BTN_CANCEL.BackColor = System.Drawing.SystemColors.Control;
      this._BTN_CANCEL.Location = new System.Drawing.Point(312, 24);
      this._BTN_CANCEL.Name = "_BTN_CANCEL";
      this._BTN_CANCEL.TabIndex = 2;
      this._BTN_CANCEL.Tag = "fts_btn_cancel";
      this._BTN_CANCEL.Text = "*&Cancel";
      this.BackColor = System.Drawing.SystemColors.ControlDark;
      // 
      // designer_gridlist_select
      // 
      this.Controls.Add(this._BTN_CANCEL);
      this.Controls.Add(this._BTN_OK);
      this.Controls.Add(this._LABEL);
      this.Name = "designer_gridlist_select";
      this.Size = new System.Drawing.Size(392, 48);
      this.ResumeLayout(false);

    }
		#endregion
    
    /// <summary>
    /// Both buttons are anchored top and right, so they keep their distance from the right edge
    /// when the bar is widened. OK sits at x 224 and Cancel at x 312.
    /// </summary>
    new public System.Windows.Forms.Button _BTN_OK;
    new public System.Windows.Forms.Button _BTN_CANCEL;
    new public System.Windows.Forms.Label _LABEL;
    private System.ComponentModel.Container components = null;
  }
}

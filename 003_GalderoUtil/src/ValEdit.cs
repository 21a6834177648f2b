/*
 * Shows one labelled text box with an OK/Cancel pair. The caller calls ResetLang to set the label,
 * caption and starting text, then shows the dialog and, on an OK result, reads DispVal, which
 * OKClicked has already trimmed.
 */
namespace Galdero.Util
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Galdero.Util.Designer;

  /// <summary>
  /// Dialog for editing one value; the one-field sibling of KeyValEdit. OK trims the value and
  /// writes it back before closing with an OK result.
  /// </summary>
  public class ValEdit : System.Windows.Forms.Form
  {
    public designer_okcancel _OK_CANCEL;
    public TextBox _TB_VAL;
    public Label _LABEL_VAL;

    private System.ComponentModel.Container components = null;

    public ValEdit()
    {
      InitializeComponent();

      // Enter presses OK and Escape presses Cancel, so OKClicked also runs from the keyboard.
      AcceptButton = _OK_CANCEL._OK;
      CancelButton = _OK_CANCEL._CANCEL;
      _OK_CANCEL._OK.Click += new EventHandler(OKClicked);
    }

    protected void OKClicked(object o, EventArgs ea)
    {
      // This goes through the DispVal setter, so the text box itself now holds the trimmed text
      // that the caller reads.
      DispVal = _TB_VAL.Text.Trim();

      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Does nothing with a null root. The caption is the resource for captionkey; a null value
    /// shows as empty.
    /// </summary>
    public void ResetLang(AppRoot root, string captionkey, string dispval)
    {
      if (root == null)
        return;

      _OK_CANCEL.ResetLang(root);

      string lab = root.ResStr("fts_label_value");
      // A missing or empty resource falls back to a built-in label, so the label is never blank.
      if (lab == null || lab.Length < 1)
        lab = "*&Value:";
      _LABEL_VAL.Text = lab;

      if (dispval == null)
        dispval = "";
      _TB_VAL.Text = dispval;

      Text = root.ResStr(captionkey);
    }

    // Interface to the caller:
    public string DispVal
    {
      // This reads the text box live, so before OK is pressed the value is not trimmed.
      get {return _TB_VAL.Text;}
      set {_TB_VAL.Text = value;}
    }

    // Clean up any resources being used.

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

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this._OK_CANCEL = new designer_okcancel();
      this._LABEL_VAL = new Label();
      this._TB_VAL = new TextBox();
      this.SuspendLayout();
      this._OK_CANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._OK_CANCEL.Location = new System.Drawing.Point(192, 40);
      this._OK_CANCEL.Name = "_OK_CANCEL";
      this._OK_CANCEL.Size = new System.Drawing.Size(176, 24);
      this._OK_CANCEL.TabIndex = 0;
      this._LABEL_VAL.Location = new System.Drawing.Point(8, 8);
      this._LABEL_VAL.Name = "_LABEL_VAL";
      this._LABEL_VAL.Size = new System.Drawing.Size(72, 16);
      this._LABEL_VAL.TabIndex = 1;
      this._LABEL_VAL.Text = "*Value:";
      this._LABEL_VAL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._TB_VAL.Location = new System.Drawing.Point(88, 8);
      this._TB_VAL.Name = "_TB_VAL";
      this._TB_VAL.Size = new System.Drawing.Size(272, 20);
      this._TB_VAL.TabIndex = 2;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(370, 72);
      this.ControlBox = false;
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this._TB_VAL,
                                                                  this._LABEL_VAL,
                                                                  this._OK_CANCEL});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ValEdit";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "*Edit";
      this.ResumeLayout(false);
    }
    #endregion
  }
}

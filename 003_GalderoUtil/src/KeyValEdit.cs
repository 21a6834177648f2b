/*
 * Modal dialog for entering or editing one name/value pair. The caller constructs it, then calls
 * ResetLang to set the labels, the initial text and the mode, and shows it. After OK, the caller
 * reads DispKey and DispVal, which OKClicked has already trimmed. In edit mode the name box is
 * read-only, so only the value can change.
 */
namespace Galdero.Util
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Galdero.Util.Designer;

  public class KeyValEdit : System.Windows.Forms.Form
  {
    public designer_okcancel _OK_CANCEL;
    public TextBox _TB_VAL;
    public TextBox _TB_NAME;
    public Label _LABEL_NAME;
    public Label _LABEL_VAL;

    private System.ComponentModel.Container components = null;
    private bool _createmode = false;

    public KeyValEdit()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Enter presses OK and Escape presses Cancel; only OK gets a handler here.
      AcceptButton = _OK_CANCEL._OK;
      CancelButton = _OK_CANCEL._CANCEL;
      _OK_CANCEL._OK.Click += new EventHandler(OKClicked);
    }

    protected void OKClicked(object o, EventArgs ea)
    {
      // Trimming writes back into the text boxes through the properties, so the caller later reads
      // the trimmed strings.
      DispKey = _TB_NAME.Text.Trim();
      DispVal = _TB_VAL.Text.Trim();

      DialogResult = DialogResult.OK;
      Close();
    }

    public void ResetLang(AppRoot root, bool createmode, string dispkey, string dispval)
    {
      // With no root, nothing is set and the designer placeholder texts stay in the boxes.
      if (root == null)
        return;

      _createmode = createmode;
      
      // handles the language setting for the OK and CANCEL buttons
      _OK_CANCEL.ResetLang(root);

      string lab = root.ResStr("fts_label_name");
      // An empty or missing resource falls back to the built-in English label.
      if (lab == null || lab.Length < 1)
        lab = "*&Name:";
      _LABEL_NAME.Text = lab;
      lab = root.ResStr("fts_label_value");
      if (lab == null || lab.Length < 1)
        lab = "*&Value:";
      _LABEL_VAL.Text = lab;

      // Null inputs become empty so the text boxes never receive null.
      if (dispkey == null)
        dispkey = "";
      if (dispval == null)
        dispval = "";
      _TB_NAME.Text = dispkey;
      _TB_VAL.Text = dispval;
      
      // Create mode leaves the name box as the designer made it, editable.
      if (_createmode)
      {
        Text = root.ResStr("fts_caption_new");
      }

      else
      {
				// Freeze the key so the user doesn't change ties to their interpreter:
        Text = root.ResStr("fts_caption_edit");
        _TB_NAME.ReadOnly = true;
        // The control colour makes the frozen name box look disabled while still letting its text
        // be selected.
        _TB_NAME.BackColor = SystemColors.Control;
      }
    }

    // Interface to the caller:
    public string DispKey
    {
      // Both properties read and write the text boxes directly; there is no separate stored copy.
      get {return _TB_NAME.Text;}
      set {_TB_NAME.Text = value;}
    }

    public string DispVal
    {
      get
      {
        return _TB_VAL.Text;
      }
      set {_TB_VAL.Text = value;}
    }

    // Clean up any resources being used.

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          // Releases designer-created components before the base form disposes itself.
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this._OK_CANCEL = new designer_okcancel();
      this._LABEL_NAME = new Label();
      this._LABEL_VAL = new Label();
      this._TB_NAME = new TextBox();
      this._TB_VAL = new TextBox();
      this.SuspendLayout();
      this._OK_CANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._OK_CANCEL.Location = new System.Drawing.Point(192, 64);
      this._OK_CANCEL.Name = "_OK_CANCEL";
      this._OK_CANCEL.Size = new System.Drawing.Size(176, 24);
      this._OK_CANCEL.TabIndex = 0;
      this._LABEL_NAME.Location = new System.Drawing.Point(8, 8);
      this._LABEL_NAME.Name = "_LABEL_NAME";
      this._LABEL_NAME.Size = new System.Drawing.Size(72, 16);
      this._LABEL_NAME.TabIndex = 1;
      this._LABEL_NAME.Text = "*Name:";
      this._LABEL_NAME.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._LABEL_VAL.Location = new System.Drawing.Point(8, 32);
      this._LABEL_VAL.Name = "_LABEL_VAL";
      this._LABEL_VAL.Size = new System.Drawing.Size(72, 16);
      this._LABEL_VAL.TabIndex = 2;
      this._LABEL_VAL.Text = "*Value:";
      this._LABEL_VAL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._TB_NAME.Location = new System.Drawing.Point(88, 8);
      this._TB_NAME.Name = "_TB_NAME";
      this._TB_NAME.Size = new System.Drawing.Size(272, 20);
      this._TB_NAME.TabIndex = 3;
      this._TB_NAME.Text = "textBox1";
      this._TB_VAL.Location = new System.Drawing.Point(88, 32);
      this._TB_VAL.Name = "_TB_VAL";
      this._TB_VAL.Size = new System.Drawing.Size(272, 20);
      this._TB_VAL.TabIndex = 4;
      this._TB_VAL.Text = "textBox2";
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(370, 96);
      this.ControlBox = false;
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this._TB_VAL,
                                                                  this._TB_NAME,
                                                                  this._LABEL_VAL,
                                                                  this._LABEL_NAME,
                                                                  this._OK_CANCEL});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "KeyValEdit";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "*Edit";
      this.ResumeLayout(false);
    }
    #endregion
  }
}

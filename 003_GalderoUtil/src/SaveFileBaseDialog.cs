/*
 * Sets up a WinForms SaveFileDialog for FileDialogHelper, prompting before overwriting an existing
 * file but not before creating a new one.
 */
using System;
using System.Windows.Forms;
using Galdero.Util;

namespace Galdero.Util {
  public abstract class SaveFileBaseDialog : FileDialogHelper  {

    public SaveFileBaseDialog(AppRoot root) : base(root) {}
    public SaveFileBaseDialog(AppRoot root, Hash dlgparams) : base(root, dlgparams) {}

    /// <summary>
    /// The casts are valid because CreateDialog always creates a SaveFileDialog before Defaults
    /// runs.
    /// </summary>
    protected override void Defaults() {
      try {
        base.Defaults();
        ((SaveFileDialog) Dlg).OverwritePrompt = true;
        ((SaveFileDialog) Dlg).CreatePrompt = false;
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Runs first during construction, so Dlg and DlgMode are set before Defaults and HandleParams.
    /// </summary>
    protected override void CreateDialog() {
      Dlg =  new SaveFileDialog();
      DlgMode = Mode.Save;
    }
  }
}

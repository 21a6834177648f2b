/*
 * Wraps a WinForms file dialog that a subclass creates, configures it from defaults and an
 * optional Hash of named settings, shows it modally and turns the user's choice into a processed
 * result. Construction runs CreateDialog, Defaults and HandleParams in that order, so a subclass
 * must set Dlg and DlgMode before anything else touches them. When the user confirms, FileOk
 * checks the name, hands it to the subclass's ProcessFile and keeps the dialog open with an error
 * dialog whenever ProcessFile returns a non-empty Hash. The last such result stays readable
 * through Status.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Galdero.Util;

namespace Galdero.Util {
  public abstract class FileDialogHelper  {

    /// <summary>
    /// Says which concrete dialog CreateDialog made; HandleParams uses it to ignore options that
    /// only exist on the other dialog type.
    /// </summary>
    protected enum Mode {
      Open = 0,
      Save = 1
    }

    private const String Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

    //---- Ctors --------------------------------------------------------------

    public FileDialogHelper(AppRoot root) {
      // Any exception is logged and swallowed, so the object can exist with a partly initialised
      // dialog.
      try {
        Ctor(root, null);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    public FileDialogHelper(AppRoot root, Hash dlgparams) {
      try {
        Ctor(root, dlgparams);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    //---- Ctor ---------------------------------------------------------------

    protected void Ctor(AppRoot root, Hash dlgparams) {
      // The order matters: Defaults writes to Dlg, so CreateDialog must run first, and
      // HandleParams runs last so supplied settings override the defaults. These virtual calls run
      // from the base constructor, before any subclass constructor body, so subclass fields are
      // still unset while overrides execute.
      try {
        Root = root;
        DlgParams = dlgparams;
        CreateDialog();
        Defaults();
        HandleParams();
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    //---- Misc ---------------------------------------------------------------

    public virtual String FileNameFromDoc {
      get {
        try {
          Uri u = Root.DocMgr.UserDoc.URI;
          if (!u.IsFile) return "";
          string nm = Path.GetFileName(u.LocalPath);
          return nm;
        }
        catch (Exception e) {
          Diag.LogException(e);
          return "";
        }
      }
    }

    /// <summary>
    /// Full local path of the user document, passed through UtilMisc.WhackLoopBack; non-file URIs
    /// and failures give "".
    /// </summary>
    public virtual String FileAbsPathFromDoc {
      get {
        try {
          Uri u = Root.DocMgr.UserDoc.URI;
          if (!u.IsFile) return "";
          return UtilMisc.WhackLoopBack(u.LocalPath);
        }
        catch (Exception e) {
          Diag.LogException(e);
          return "";
        }
      }
    }

    /// <summary>
    /// Directory part of the user document's local path; Defaults uses it as the dialog's starting
    /// folder. A null or non-file URI gives "".
    /// </summary>
    public virtual String FilePathFromDoc {
      get {
        try {
          Uri u = Root.DocMgr.UserDoc.URI;
          if (null == u) return "";
          if (!u.IsFile) return "";
          string str = u.LocalPath;
          return UtilMisc.WhackLoopBack(Path.GetDirectoryName(str));
        }
        catch (Exception e) {
          Diag.LogException(e);
          return "";
        }
      }
    }

    public virtual DialogResult Go() {
      return Go(null);
    }

    /// <summary>
    /// A null owner falls back to the application window; an exception is reported as Cancel, so
    /// callers cannot tell a failure from the user cancelling.
    /// </summary>
    public virtual DialogResult Go(Control owner) {
      try {
        if (null == owner) owner = Root.Winapp;
        DialogResult dr = Dlg.ShowDialog(owner);
        return dr;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return DialogResult.Cancel;
      }
    }

    /// <summary>
    /// Each entry's key and value are cast to string and dispatched one at a time to the
    /// two-argument overload.
    /// </summary>
    protected virtual void HandleParams() {
      if (null == DlgParams) return;
      IDictionaryEnumerator ide = DlgParams.GetDictEnumerator();
      while (ide.MoveNext()) {
        string member = (string) ide.Entry.Key;
        string sval = (string)ide.Value;
        HandleParams(member, sval);
      }
    }

    /// <summary>
    /// Baseline settings applied before any parameters: the filter comes from a resource key, and
    /// the FileOk and HelpRequest handlers are attached here. InitialDirectory is only set when the
    /// document has a non-empty folder; otherwise the method returns early and the dialog keeps its
    /// own default.
    /// </summary>
    protected virtual void Defaults() {
      try {
        Dlg.AddExtension = true;
        Dlg.CheckPathExists = true;
        Dlg.DefaultExt = "";
        Dlg.DereferenceLinks = true;
        Dlg.Filter = Root.ResStr("fts_default_file_filter");
        Dlg.FilterIndex = 0;
        Dlg.RestoreDirectory = true;
        Dlg.ShowHelp = false;
        Dlg.ValidateNames = true;
        Dlg.FileOk += new System.ComponentModel.CancelEventHandler(this.FileOk);
        Dlg.HelpRequest += new EventHandler(HelpRequest);
        string str = this.FilePathFromDoc;
        if (null == str || str.Length < 1) return;
        Dlg.InitialDirectory = str;
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Empty names or values are ignored, so a parameter can never clear a setting. Open-only and
    /// Save-only options are skipped when DlgMode does not match. Filter and Title values are
    /// resource keys resolved through Root.ResStr; the rest are used raw. Convert.ToBoolean accepts
    /// "true"/"False" in any case; other text throws, is logged, and leaves that setting unchanged.
    /// </summary>
    protected virtual void HandleParams(string member, string val) {
      try {
        if (null == member || member.Length < 1) return;
        if (null == val || val.Length < 1) return;
        switch (member) {
        case "MultiSelect":
          if (Mode.Open != DlgMode) return;
          OpenFileDialog odlg = Dlg as OpenFileDialog;
          odlg.Multiselect = Convert.ToBoolean(val);
          break;
        case "ReadOnlyChecked":
          if (Mode.Open != DlgMode) return;
          OpenFileDialog odlg1 = Dlg as OpenFileDialog;
          odlg1.ReadOnlyChecked = Convert.ToBoolean(val);
          break;
        case "ShowReadOnly":
          if (Mode.Open != DlgMode) return;
          OpenFileDialog odlg2 = Dlg as OpenFileDialog;
          odlg2.ShowReadOnly = Convert.ToBoolean(val);
          break;
        case "CreatePrompt":
          if (Mode.Save != DlgMode) return;
          SaveFileDialog sdlg = Dlg as SaveFileDialog;
          sdlg.CreatePrompt = Convert.ToBoolean(val);
          break;
        case "OverwritePrompt":
          if (Mode.Save != DlgMode) return;
          SaveFileDialog sdlg1 = Dlg as SaveFileDialog;
          sdlg1.OverwritePrompt = Convert.ToBoolean(val);
          break;
        case "AddExtension":
          Dlg.AddExtension = Convert.ToBoolean(val);
          break;
        case "CheckFileExists":
          Dlg.CheckFileExists = Convert.ToBoolean(val);
          break;
        case "CheckPathExists":
          Dlg.CheckPathExists = Convert.ToBoolean(val);
          break;
        case "DefaultExt":
          Dlg.DefaultExt = val;
          break;
        case "DereferenceLinks":
          Dlg.DereferenceLinks = Convert.ToBoolean(val);
          break;
        case "FileName":
          Dlg.FileName = val;
          break;
        case "Filter":
          Dlg.Filter = Root.ResStr(val);
          break;
        case "FilterIndex":
          // Negative results are dropped and leave the default index in place.
          int n = UtilMisc.StringToPositiveInt(val);
          if (n < 0) return;
          Dlg.FilterIndex = n;
          break;
        case "InitialDirectory":
          Dlg.InitialDirectory = val;
          break;
        case "RestoreDirectory":
          Dlg.RestoreDirectory = Convert.ToBoolean(val);
          break;
        case "ShowHelp":
          Dlg.ShowHelp = Convert.ToBoolean(val);
          break;
        case "Title":
          Dlg.Title = Root.ResStr(val);
          break;
        case "ValidateNames":
          Dlg.ValidateNames = Convert.ToBoolean(val);
          break;
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Only rejects a null or empty name, showing a generic message from a resource key; subclasses
    /// may tighten this.
    /// </summary>
    protected virtual bool ValidFile(string fname) {
      try {
        if (null == fname || fname.Length < 1) {
          MessageBoxEx.Show(Root, "fts_invalidfile_generic");
          return false;
        }
        return true;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

    public Hash Status { get { return _status; } }

    /// <summary>
    /// Setting cea.Cancel keeps the dialog open. A null or empty Hash from ProcessFile means
    /// success and lets the dialog close; a non-empty one cancels the close and shows its contents
    /// through ErrorDialog.FileErr, so the user can pick another file.
    /// </summary>
    public virtual void FileOk(object o, System.ComponentModel.CancelEventArgs cea) {
      try {
        string fname = Dlg.FileName;
        if (!ValidFile(fname)) { cea.Cancel = true; return; }
        _status = ProcessFile(fname);
        if (null == _status || _status.Count < 1) return;
        cea.Cancel = true;
        ErrorDialog errdlg = new ErrorDialog(Root);
        errdlg.FileErr(_status);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    protected virtual void HelpRequest(object o, EventArgs ea) {}


    /// <summary>
    /// Must assign both Dlg and DlgMode; every later step depends on them.
    /// </summary>
    protected abstract void CreateDialog();
    /// <summary>
    /// Returns null or an empty Hash on success, or a Hash describing the error, which FileOk then
    /// shows.
    /// </summary>
    protected abstract Hash ProcessFile(string fname);


    protected Mode DlgMode;
    protected AppRoot Root;
    protected System.Windows.Forms.FileDialog Dlg;
    protected Hash DlgParams;

    /// <summary>
    /// Result of the most recent ProcessFile call; still null if none has run.
    /// </summary>
    protected Hash _status = null;
  }
}

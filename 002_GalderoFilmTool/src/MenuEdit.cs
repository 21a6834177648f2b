/*
 * Turns the standard edit commands into calls on whichever view pane the view manager reports as
 * active. Each handler first asks the pane's matching Can method and does nothing if the pane
 * refuses. Cut and copy put the pane's returned data object on the clipboard, and paste hands the
 * clipboard's data object to the pane. Clearing the clipboard is done by writing an empty string.
 */
using System;
using System.Windows.Forms;
using Galdero.Util;

namespace Galdero.FilmTool {
  public class MenuEdit : ViewPane {
    /// <summary>
    /// The command bus captured at the end of Prep; it stays null if any Subscribe call throws
    /// before that point.
    /// </summary>
    CmdEvents        _viewev;

    public MenuEdit(ViewMgrBase mgr) : base(mgr)
    {
    }

    public CmdEvents ViewEvents { get { return ViewMgr==null? null: ViewMgr.Events; } }

    public void Prep ()
    {
      try {
        ViewEvents.Subscribe("ft_edit_findref",           new CmdEvents.UI_handler(EditFindRef));
        ViewEvents.Subscribe("ft_edit_modify",            new CmdEvents.UI_handler(EditModify));
        ViewEvents.Subscribe("ft_edit_cut",               new CmdEvents.UI_handler(EditCut));
        ViewEvents.Subscribe("ft_edit_copy",              new CmdEvents.UI_handler(EditCopy));
        ViewEvents.Subscribe("ft_edit_paste",             new CmdEvents.UI_handler(EditPaste));
        ViewEvents.Subscribe("ft_edit_delete",            new CmdEvents.UI_handler(EditDelete));
        ViewEvents.Subscribe("ft_edit_clearclipboard",    new CmdEvents.UI_handler(EditClearClipboard));
        ViewEvents.Subscribe("ft_edit_selectall",         new CmdEvents.UI_handler(EditSelectAll));
        _viewev    = ViewEvents;
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void Init ()
    {
      Ctrl = null;
    }

    protected bool ClearClipboard ()
    {
      try {
        // Returns false only when writing to the clipboard throws; the exception is logged here
        // rather than passed up.
        ClipboardHelper.SetDataObject("", false);
        return true;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public void EditFindRef (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        if (ViewMgr==null) return;
        IViewPane vp  = ViewMgr.GetActiveViewPane();
        if (vp==null) return;
        string menutext;
        // The menu text that CanFindRef returns is ignored; only its yes or no gates the call, and
        // the command args reach the pane unchanged.
        if (!vp.CanFindRef(out menutext)) return;
        vp.FindRef(cmd);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void EditModify (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        if (ViewMgr==null) return;
        IViewPane vp  = ViewMgr.GetActiveViewPane();
        if (vp==null) return;
        string menutext;
        if (!vp.CanModify(out menutext)) return;
        vp.Modify(cmd);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void EditCut (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        // The clipboard is cleared before any check, so a cut with no active pane, a refusing pane
        // or a null data object still leaves the clipboard empty.
        ClearClipboard();
        if (ViewMgr==null) return;
        IViewPane vp  = ViewMgr.GetActiveViewPane();
        if (vp==null) return;
        string menutext;
        if (!vp.CanCut(out menutext)) return;
        IDataObject dobj  = vp.Cut();
        if (dobj==null) return;
        ClipboardHelper.SetDataObject(dobj, false);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void EditCopy (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        // As in EditCut, a copy that fails any later check still empties the clipboard.
        ClearClipboard();
        if (ViewMgr==null) return;
        IViewPane vp  = ViewMgr.GetActiveViewPane();
        if (vp==null) return;
        string menutext;
        if (!vp.CanCopy(out menutext)) return;
        IDataObject dobj  = vp.Copy();
        if (dobj==null) return;
        ClipboardHelper.SetDataObject(dobj, false);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void EditPaste (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        if (ViewMgr==null) return;
        IViewPane vp  = ViewMgr.GetActiveViewPane();
        if (vp==null) return;
        string menutext;
        if (!vp.CanPaste(out menutext)) return;
        // CanPaste is asked before the clipboard is read, and a null clipboard object skips the
        // paste entirely.
        IDataObject dobj = ClipboardHelper.GetDataObject();
        if (dobj==null) return;
        vp.Paste(dobj);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void EditDelete (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        if (ViewMgr==null) return;
        IViewPane vp  = ViewMgr.GetActiveViewPane();
        if (vp==null) return;
        string menutext;
        if (!vp.CanDelete(out menutext)) return;
        // The data object that Delete returns is ignored, unlike Cut's, so deleted content does
        // not reach the clipboard.
        vp.Delete();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void EditClearClipboard (object o, CmdEventArgs cmd)
    {
      try {
        // Unlike the other handlers, this one runs even when cmd is null.
        ClearClipboard();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void EditSelectAll (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        if (ViewMgr==null) return;
        IViewPane vp  = ViewMgr.GetActiveViewPane();
        if (vp==null) return;
        // CanSelectAll takes no menu text argument, unlike the other capability checks.
        if (!vp.CanSelectAll()) return;
        vp.SelectAll();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }
  }
}

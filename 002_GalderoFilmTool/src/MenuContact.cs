/*
 * Routes the contact import and export menu commands. Each handler needs an open user document,
 * fires an event that switches the grid list to contacts, and then runs the matching file dialog
 * against the root object.
 */
using System;
using Galdero.Util;

namespace Galdero.FilmTool {
  public class MenuContact : ViewPane {

    public MenuContact(ViewMgrBase mgr) : base(mgr) {
    }

    public CmdEvents ViewEvents { get { return ViewMgr==null? null: ViewMgr.Events; } }

    public void Prep ()
    {
      try {
        ViewEvents.Subscribe("ft_contact_import",   new CmdEvents.UI_handler(ContactImport));
        ViewEvents.Subscribe("ft_contact_export",   new CmdEvents.UI_handler(ContactExport));
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void Init ()
    {
      Ctrl = null;
    }

    public void DoImport ()
    {
      try {
        // Any error from the dialog is logged and swallowed, so the calling handler cannot tell
        // whether the import ran.
        new ImportContactsFileDialog(Root).Go();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void DoExport ()
    {
      try {
        new ExportContactsFileDialog(Root).Go();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    protected void GridListToContacts()
    {
      try {
        // Make sure UI is showing the contacts grid
        ViewEvents.FireEvent
          (ViewPaneInfo, "ft_gridlist_setbehavior", "ts_gridlist_contacts");
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void ContactImport (object o, CmdEventArgs cmd)
    {
      try {
        // With no user document open, the command is dropped silently, with no grid switch and no
        // dialog.
        if (!HaveUserDoc) { return; }
        GridListToContacts();
        DoImport();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void ContactExport (object o, CmdEventArgs cmd)
    {
      try {
        if (!HaveUserDoc) { return; }
        GridListToContacts();
        DoExport();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }
  }
}

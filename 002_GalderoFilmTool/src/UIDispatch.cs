/*
 * A central view pane that creates the seven menu handlers and forwards Prep to them. It adds its
 * own subscriptions for selection, language, bulk update and grid behavior events, plus load and
 * save hooks on the user document store. A bulk-update flag is set by the pre-bulk-update event or
 * by a document pre-load, and cleared by post-bulk-update or finished-loading, which then refresh
 * the view manager and apply defaults unless the loaded store is empty. It also tracks the ID of
 * the most recently activated pane and answers false to every edit capability query.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Galdero.FilmTool.Schemas;
using Galdero.Util;
using Galdero.Util.Doc;

namespace Galdero.FilmTool {

  public class UIDispatch : ViewPaneWithEvents, IViewPaneDispatch {

    /// <summary>
    /// Created on first read and reused after that; IdleEvent reads it, so the first idle callback
    /// creates it.
    /// </summary>
    public  IRoutedUITests UITests {
      get {
        if (_ui_tests==null) _ui_tests = new RoutedUITests(ViewMgr);
        return _ui_tests;
      }
    }

    const string Z     = "EEEA5171-E084-417f-8F3B-61413E9CF858";
    const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

    private RoutedUITests   _ui_tests;

    private MenuFile      _ui_file;
    private MenuEdit      _ui_edit;
    private MenuView      _ui_view;
    private MenuBreakdown _ui_bd;
    private MenuContact   _ui_contact;
    private MenuHelp      _ui_help;
    private MenuDebug     _ui_debug;

    /// <summary>
    /// Every menu handler is built from the same manager. A static counter logs a warning when a
    /// second dispatcher is constructed, but construction still goes ahead.
    /// </summary>
    public UIDispatch(ViewMgrBase mgr) : base(mgr)
    {
      try {
        _ui_file = new MenuFile(mgr);
        _ui_edit = new MenuEdit(mgr);
        _ui_view = new MenuView(mgr);
        _ui_bd   = new MenuBreakdown(mgr);
        _ui_contact = new MenuContact(mgr);
        _ui_help = new MenuHelp(mgr);
        _ui_debug= new MenuDebug(mgr);
        _instances++;
        if (_instances>1)
          Diag.LogWarning("More than one instance of UIDispatch created");
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public override void Prep ()
    {
      try {
        _ui_file.Prep();
        _ui_edit.Prep();
        _ui_view.Prep();
        _ui_bd.Prep();
        _ui_contact.Prep();
        _ui_help.Prep();
        _ui_debug.Prep();
        // Menu handlers subscribe first, then this pane's own events. Root.DocMgr.UserDoc must
        // already exist because its store events are hooked below, and an exception anywhere skips
        // the remaining subscriptions, leaving only a log entry.
        base.ViewEvents.Subscribe("ft_changesel",             new CmdEvents.UI_handler(this.ChangeSel));
        PrepForTrackSel(base.ViewEvents);
        base.ViewEvents.Subscribe("ft_resetlang",             new CmdEvents.UI_handler(this.ResetLang));
        base.ViewEvents.Subscribe("ft_pre_bulkupdate",        new CmdEvents.UI_handler(PreBulkUpdate));
        base.ViewEvents.Subscribe("ft_post_bulkupdate",       new CmdEvents.UI_handler(PostBulkUpdate));
        base.ViewEvents.Subscribe("ft_gridlist_setbehavior",  new CmdEvents.UI_handler(GridlistSetBehavior));
        base.Root.DocMgr.UserDoc.StoreEvents.OnPreLoad            += PreLoad;
        base.Root.DocMgr.UserDoc.StoreEvents.OnPostLoad           += PostLoad;
        base.Root.DocMgr.UserDoc.StoreEvents.OnFinishedLoading    += FinishedLoading;
        base.Root.DocMgr.UserDoc.StoreEvents.OnPreSave            += PreSave;
        base.Root.DocMgr.UserDoc.StoreEvents.OnPostSave           += PostSave;

      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    /// <summary>
    /// Any change of grid list behavior, including those fired by the breakdown and contact menus,
    /// also activates the grid list section.
    /// </summary>
    protected void GridlistSetBehavior (object o, CmdEventArgs cmd)
    {
      try {
        base.ViewEvents.FireEvent(base.ViewPaneInfo, "ft_section_activate", "ft_activate_gridlist");
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    /// <summary>
    /// True from a pre-bulk-update event or a document pre-load until the matching post-bulk-update
    /// or finished-loading event.
    /// </summary>
    protected bool _in_bulk_update = false;
    public bool InBulkUpdate { get { return _in_bulk_update; } }

    public void PreBulkUpdate (object o, CmdEventArgs cmd)
    { _in_bulk_update = true; }

    public void PostBulkUpdate (object o, CmdEventArgs cmd)
    {
      try {
        _in_bulk_update = false;
        // The flag is cleared before refreshing, so anything that reads InBulkUpdate during the
        // refresh sees the update as finished.
        base.ViewMgr.Refresh();
        base.ViewMgr.Defaults();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void PreLoad (object o, DocEventArgs dea)
    { _in_bulk_update = true; }

    protected void PreSave (object o, DocEventArgs dea)
    {
      try {
        if (dea==null) return;
        DocStore ds  = dea.DocStore;
        // Dead schedule entries are cleaned only from user documents before saving; other document
        // types are saved as they are.
        if (ds.DocType != DocType.User) return;
        SkedUtil.CleanDeadEntries(Root, base.UserItems);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void PostSave (object o, DocEventArgs dea)
    {
      try {
        if (dea==null) return;
        DocStore ds  = dea.DocStore;
        if (ds==null) return;
        // The local path goes through WhackLoopBack before the backup check. Saving to an
        // auto-backup file skips both the recently-used settings update and the menu reload event,
        // so a backup save leaves both as they were.
        string target = UtilMisc.WhackLoopBack(ds.URI.LocalPath);
        if (AutoBackup.IsBackupFile(Root, target)) return;
        else MruUtil.UpdateMruSettings(Root, ds);
        base.ViewEvents.FireEvent(base.ViewPaneInfo, "ft_menus_reload");
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void PostLoad (object o, DocEventArgs dea)
    {
      try {
        if (dea==null) return;
        DocStore ds  = dea.DocStore;
        // Unlike PostSave, there is no backup check and no menu reload here; a loaded user
        // document updates the recently-used settings and then has its dead schedule entries
        // removed.
        if (ds.DocType != DocType.User) return;
        MruUtil.UpdateMruSettings(Root, ds);
        SkedUtil.CleanDeadEntries(Root, base.UserItems);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void FinishedLoading (object o, DocEventArgs dea)
    {
      try {
        // Cleared first so the flag does not stay set when one of the later checks returns early.
        _in_bulk_update = false;
        if (base.ViewMgr==null) return;
        if (ViewEvents==null) return;
        IDataStore raw = UserItems;
        // A missing or empty store fires ft_clear_data and skips the refresh. Otherwise the
        // document gets default categories if it has none, and the view manager refreshes and
        // applies defaults.
        if (raw==null || raw.Empty) {
          ViewEvents.FireEvent(ViewPaneInfo, "ft_clear_data");
          return;
        } else
          AssureUsableDocument();
        base.ViewMgr.Refresh();
        base.ViewMgr.Defaults();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void AssureUsableDocument ()
    {
      try {
        // Only the existence of at least one ft_bdcat_10 row is checked; a document with even a
        // single category is left untouched.
        ArrayList bdcats = UserItems.FindItems_ByTable("ft_bdcat_10");
        if (bdcats==null || bdcats.Count< 1) {
          Diag.LogWarning("Document doesn't contain any categories! Creating default set.. ");
          BDCat.DefaultItems(UserItems, Root);
        }
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void Init ()
    {
      try {
        _ui_file.Init();
        _ui_edit.Init();
        _ui_view.Init();
        _ui_bd.Init();
        _ui_contact.Init();
        _ui_help.Init();
        Ctrl = null;
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    protected void IdleEvent (object o, EventArgs ea)
    {
      try {
        // Called on each idle callback registered in PrepForTrackSel, so the UI test state is
        // recomputed whenever the command bus reports idle time.
        UITests.UpdateState();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public override void ResetLang (object o, CmdEventArgs cmd)
    {
      try {
        if (ViewMgr==null) return;
        if (UserItems==null) return;
        // Language is reapplied to the user items against the view manager's schema display, and
        // then the window caption and the tooltips are refreshed.
        UserItems.ResetLang(Root, ViewMgr.SchemaDisp);
        ViewMgr.Winapp.UpdateCaption("ts_appname");
        ViewMgr.ToolTip.ResetLang();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    /// <summary>
    /// Only resets the window caption, and only when UserItems exists; Refresh delegates here, so
    /// refreshing this pane does nothing more.
    /// </summary>
    public override void ClearData (object o, CmdEventArgs cmd)
    {
      try {
        if (UserItems==null) return;
        ViewMgr.Winapp.UpdateCaption("ts_appname");
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public override void Refresh (object o, CmdEventArgs cmd)
    {
      try {
        ClearData(o, cmd);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    /// <summary>
    /// Every capability query below returns false, and the matching actions return null or do
    /// nothing, so MenuEdit takes no action while this pane is the active one.
    /// </summary>
    public override bool CanSelectAll()
    { return false; }

    public override bool CanAddNew(out string menutext)
    {
      menutext = null;
      try {
      return false;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public override bool CanFindRef(out string menutext)
    {
      menutext = null;
      try {
      return false;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public override bool CanModify(out string menutext)
    {
      menutext = null;
      try {
      return false;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public override bool CanCut(out string menutext)
    {
      menutext = null;
      try {
      return false;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public override bool CanCopy(out string menutext)
    {
      menutext = null;
      try {
      return false;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public override bool CanPaste(out string menutext)
    {
      menutext = null;
      try {
      return false;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public override bool CanDelete(out string menutext)
    {
      menutext = null;
      try {
      return false;
      }
      catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public override object AddNew(object hint)
    {
      return null;
    }
    public override object FindRef(object hint)
    {
      return null;
    }
    public override object Modify(object hint)
    {
      return null;
    }
    public override IDataObject Cut()
    {
      try {
      return null;
      }
      catch (Exception ex) { Diag.LogException(ex); return null; }
    }
    public override IDataObject Copy()
    {
      try {
      return null;
      }
      catch (Exception ex) { Diag.LogException(ex); return null; }
    }
    public override void Paste(IDataObject obj)
    {
    }
    public override IDataObject Delete()
    {
      try {
      return null;
      }
      catch (Exception ex) { Diag.LogException(ex); return null; }
    }

    // ====================   PANE TRACKING ======================

    protected static int _instances     = 0;
    /// <summary>
    /// A value of -1 means no pane is tracked; it is set from the pane info of each activation
    /// event.
    /// </summary>
    private   long       _activepaneid  = -1;

    public long ActivePaneID { get { return _activepaneid; } }

    protected void PrepForTrackSel (CmdEvents viewev)
    {
      try {
        if (viewev==null) return;
        viewev.Subscribe("ft_internal_activate",  new CmdEvents.UI_handler(PaneActivated));
        viewev.Subscribe("ft_deactivate",         new CmdEvents.UI_handler(PaneDeactivated));
        // The idle callback is registered here too, so UI test state updates begin only once Prep
        // has run.
        viewev.AddIdleEvent(new EventHandler(this.IdleEvent));
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    /// <summary>
    /// Selection changes reach this pane but are ignored.
    /// </summary>
    protected override void ChangeSel(ItemSel sel)
    {
    }

    public void PaneActivated  (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        if (cmd.ViewPaneInfo==null) return;
        _activepaneid = cmd.ViewPaneInfo.ID;
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void PaneDeactivated  (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        if (cmd.ViewPaneInfo==null) return;
        long paneid = cmd.ViewPaneInfo.ID;
        // Only a deactivation of the tracked pane resets the ID. For example, activating 5, then
        // activating 7, then deactivating 5 leaves the ID at 7.
        if (_activepaneid==paneid)
          _activepaneid= -1;
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }
  }
}

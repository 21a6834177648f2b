/*
 * Decides whether commands such as menu items and toolbar buttons are enabled. UpdateState
 * evaluates every PropTests value against the active view pane and the document manager and
 * records the results in CurState. A command's router attributes are turned once into a
 * CachedState of required flags. Test then compares those flags with CurState bit by bit, reusing
 * the last result while neither side is marked dirty.
 */
using System;
using System.Collections;

namespace Galdero.Util
{
  ///<summary>
  ///Used for evaulating whether or not cmds (mainmenu items, toolbars, etc.)
  ///should be enabled or disabled in the GUI.
  ///</summary>
  public class RoutedUITests : IRoutedUITests
  {
    private ViewMgrBase ViewMgr = null;
    /// <summary>
    /// All PropTests values, read once here and walked by UpdateState.
    /// </summary>
    private System.Array _enumarr = null;
    private State _curstate = null;
    public State CurState
    {
      get {
        if (_curstate == null) {
          _curstate = new State();
        }
        return _curstate;
      }
    }

    private ViewPaneInfo _vpinfo = null;
    /// <summary>
    /// Fetched from the view manager on the first read after Reset and kept until the next Reset; a
    /// null answer is not kept, so it is asked for again.
    /// </summary>
    public ViewPaneInfo CachedVPInfo {
      get {
        if ((_vpinfo == null) && (ViewMgr != null)) {
          _vpinfo = ViewMgr.GetActiveViewPaneInfo();
        }
        return _vpinfo;
      }
    }

    public RoutedUITests(ViewMgrBase mgr)
    {
      this._enumarr = System.Enum.GetValues(typeof(PropTests));
      this._curstate = null;
      this.ViewMgr = mgr;
      Reset();
    }
    public void Reset() {
      _vpinfo = null;
    }

    public bool Test(CachedState t, bool usecache)
    {
      // No conditions means the command is enabled.
      if (t == null) { return true; }
      if (usecache) {
        // The cached result is reused only when neither the current state nor these conditions
        // have changed since the last evaluation; usecache false always recomputes.
        if ((CurState.Dirty == false) &&
            (t.Dirty == false)) {
          return t.CachedResult;
        }
      }

      ulong tmast = t.AsUlong;
      ulong ntast = ~ tmast;
      ulong curs = CurState.AsUlong;
      // ~tmast has a 0 exactly where a condition is required, so OR-ing in the current state gives
      // all ones only if every required bit is set in curs. With 4 bits, required 0101 and current
      // 0100 give 1010|0100 = 1110, which is not all ones, so the result is false.
      ulong tob = ntast | curs;
      bool ret = false;
      if (tob == System.UInt64.MaxValue) {
        ret = true;
      }
      else {
        ret = false;
      }
      // The result is stored on the conditions object and its dirty flag cleared so the next
      // cached call can reuse it.
      t.CachedResult = ret;
      t.Dirty = false;
      return ret;
    }

    public bool Test(IRoutedUI ui)
    {
      return Test(ui, true);
    }

    #region // UI Test Cmds ...
    public void UpdateState() {
      // Reset comes first so the pane-based tests read the pane that is active now.
      Reset();
      foreach (PropTests t in this._enumarr) {
        UpdateState(CurState, t);
      }
    }

    public bool Test(CachedState c)
    {
      return Test(c, true);
    }

    public bool Test(IRoutedUI ui, bool usecache)
    {
      // A missing ui, router or attribute table counts as enabled.
      if (ui == null) { return true; }
      EventRouter r = ui.Router;
      if (r == null) { return true; }
      if (r._ATTRS == null) { return true; }

      if (r._CONDITIONS == null) {
        // Built once and stored on the router; later calls reuse it without rereading the
        // attributes.
        r._CONDITIONS = Attr2StateCached(r._ATTRS);
      }

      bool ret = Test(r._CONDITIONS, usecache);
      return ret;
    }

    public static CachedState Attr2StateCached(Hash attrs)
    {
      if (attrs == null) { return null; }
      if (attrs.Count < 1) { return null; }
      CachedState ret = new CachedState();

      IEnumerator enm = attrs.GetEnumerator();
      while (enm.MoveNext()) {
        DictionaryEntry entry = (DictionaryEntry) enm.Current;
        // Keys are cast to string, so a non-string key throws. Keys that are not PropTests names
        // are skipped.
        string k = (string) entry.Key;
        if (System.Enum.IsDefined(typeof(PropTests), k)) {
          PropTests p = (PropTests) System.Enum.Parse(typeof(PropTests), k);
          bool val = false;
          // Only a value equal to bool.TrueString, "True", sets the flag. Any other value,
          // including "true", leaves it false.
          if ((entry.Value as string) == bool.TrueString) {
            val = true;
          }
          ret.Set(p, val);
        }
      }
      return ret;
    }


    ///<summary>
    ///Specific checks for BV ops, checking various menu's states,
    ///what nodes are selected, and such.
    ///</summary>
    public void UpdateState(State state, PropTests t)
    {
      try {

        if (ViewMgr == null) { return; }
        if (state == null) { return; }

        // Starts true, so a PropTests value not handled below is recorded as met.
        bool result = true;
        switch (t)
        {
          case PropTests.ui_requires_canselectall: result = CanSelectAll(); break;
          case PropTests.ui_requires_doc: result = HasDoc(); break;
          case PropTests.ui_requires_candock: result = CanDock(); break;
          case PropTests.ui_requires_canundock: result = CanUndock(); break;
          case PropTests.ui_requires_canmoveup: result = CanMoveup(); break;
          case PropTests.ui_requires_canmovedown: result = CanMovedown(); break;
          case PropTests.ui_always_disabled: result = false; break;
          case PropTests.ui_requires_can_export_xls: result = CanExportXls(); break;
          default: break;
        }
        state.Set(t, result);
      }
      catch (Exception t_iex) {
        Diag.LogException(t_iex);
      }
    }

    private bool CanSelectAll()
    {
      try {
        IViewPane view = this.ViewMgr.GetActiveViewPane();
        return view.CanSelectAll();
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

    private bool HasDoc()
    {
      try {
        return ViewMgr.Root.DocMgr.HasUserDoc;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

    private bool CanDock()
    {
      try {
        if (CachedVPInfo == null) { return false; }
        if (CachedVPInfo.Attrs == null) { return false; }
        // Each of these helpers reads the pane-info attribute stored under its own PropTests key.
        // Each returns false when the pane info or its attributes are missing.
        bool ret = CachedVPInfo.Attrs.SafeGetBool(PropTests.ui_requires_candock);
        return ret;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

    private bool CanUndock()
    {
      try {
        if (CachedVPInfo == null) { return false; }
        if (CachedVPInfo.Attrs == null) { return false; }
        bool ret = CachedVPInfo.Attrs.SafeGetBool(PropTests.ui_requires_canundock);
        return ret;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

    private bool CanMoveup()
    {
      try {
        if (CachedVPInfo == null) { return false; }
        if (CachedVPInfo.Attrs == null) { return false; }
        bool ret = CachedVPInfo.Attrs.SafeGetBool(PropTests.ui_requires_canmoveup);

        return ret;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

    private bool CanMovedown()
    {
      try {
        if (CachedVPInfo == null) { return false; }
        if (CachedVPInfo.Attrs == null) { return false; }
        bool ret = CachedVPInfo.Attrs.SafeGetBool(PropTests.ui_requires_canmovedown);
        return ret;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

    private bool CanExportXls()
    {
      try {
        if (this.ViewMgr == null) { return false; }
        IViewPane view = this.ViewMgr.GetActiveViewPane();
        if (view == null) { return false; }
        return view.CanExportXls();
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }
    #endregion
  }

}

/*
 * View pane that hosts toolbars built from a layout description and keeps their buttons enabled
 * correctly. Init must supply the layout before AddTB is used, because AddTB asks it to create
 * each toolbar by name. AddTB records each toolbar in TBArr and wraps it in a top-left anchored
 * PanelEx. Prep registers an idle handler, and on every idle pass each recorded toolbar's buttons
 * are re-enabled or disabled. Most buttons use the view manager's UI tests. A button marked for
 * custom idle calls, by reflection, a public method of this class named by its command, such as
 * the ft_edit_* methods.
 */
namespace Galdero.Util
{
  using System;
  using System.Drawing;
  using System.Collections;
  using System.Reflection; 
  using System.Windows.Forms;
  using Infragistics.Win.UltraWinTabControl;
  using Galdero.Util.Layout;

  public class ToolbarsBase : ViewPaneWithEvents
  {
    public const int TB_X_BUF = 3;

    protected ToolbarLayoutToUI _layout2ui = null;

    /// <summary>
    /// TBArr holds the toolbars checked on each idle pass; only AddTB adds to it.
    /// </summary>
    protected ArrayList TBArr;

    public ToolbarsBase(ViewMgrBase mgr)
      : base(mgr)
    {
      TBArr = new ArrayList();
    }

    public virtual void Init(ToolbarLayoutToUI layout2ui)
    {
      // A null layout is ignored and any layout set earlier is kept.
      if (layout2ui == null)
        return;
      _layout2ui = layout2ui;
    }

    protected override void ChangeSel(ItemSel sel)
    {
    }

    public override void Prep()
    {
      try
      {
        base.Prep();
        // Runs after base preparation, so button states start being refreshed once the pane is
        // prepared.
        ViewEvents.AddIdleEvent(new EventHandler(IdleEvent));
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    protected ToolBarEx AddTB(string strtb, PanelEx panelin, Point loc, Size size)
    {
      if (panelin == null)
        return null;

      if (strtb == null || strtb.Length < 1)
        return null;

      if (ViewMgr == null)
        return null;

      if (ViewMgr.ViewPaneInfo == null)
        return null;
      
      // Uses the layout from Init, so calling this before Init throws; a null toolbar makes AddTB
      // return null and nothing is recorded.
      ToolBarEx tb = _layout2ui.CreateToolbar(ViewMgr.ViewPaneInfo, strtb);
      if (tb == null)
        return null;

      // Adding toolbar to array is automatic in here:
      AddTB(tb, panelin, loc, size);
      return tb;
    }

    private void AddTB(ToolBarEx tb, PanelEx panelin, Point loc, Size size)
    {
      if (panelin == null)
        return;
      if (tb == null)
        return;

      // Add it to output array
      TBArr.Add(tb);

      // Turns off the divider line drawn on the toolbar's edge.
      tb.Divider = false;

      PanelEx panelext = NewTBPanel(tb, loc, size);
      panelin.Controls.Add(panelext);
    }

    protected PanelEx NewTBPanel(ToolBarEx tb, Point loc, Size size)
    {
      // The wrapper panel takes the requested location and size and stays anchored top-left when
      // the parent resizes.
      PanelEx panelext = new PanelEx();

      // The panel is anchored to the left and top.
      panelext.SetBounds(loc.X, loc.Y, size.Width, size.Height);
      panelext.Anchor = AnchorStyles.Top | AnchorStyles.Left;

      // The toolbar needs the size of the panel to display correctly:
      panelext.Controls.Add(tb);
      return panelext;
    }

    protected void ToolBarEnable(ToolBar tb, bool enable)
    {
      if (tb == null)
        return;

      // Sets every button on the toolbar to the same state, with no checks.
      foreach (ToolBarButton tbb in tb.Buttons)
        tbb.Enabled = enable;
    }

    protected void IdleEvent(object o, EventArgs e)
    {
      EnableUpdate();
    }

    protected void EnableUpdate()
    {
      foreach (ToolBarEx tbx in TBArr)
        EnableUpdate(tbx);
    }

    public void EnableUpdate(ToolBarEx tb)
    {
      try
      {
        if (tb == null)
          return;
      
        IRoutedUITests tests = ViewMgr.UITests;
        if (tests == null)
          return;

        ToolBar.ToolBarButtonCollection tbbcoll = tb.Buttons;
        // Each button is cast to ToolBarButtonEx; a plain ToolBarButton throws, which is logged
        // and skips the rest of that toolbar.
        foreach (ToolBarButtonEx tbbx in tbbcoll)
          EnableUpdate(tbbx, tests);
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }  

    public void EnableUpdate(ToolBarButtonEx tbi, IRoutedUITests tests)
    {
      try
      {
        if (tbi == null)
          return;
      
        if (tests == null)
          return;

        if (tbi._ROUTER == null)
          return;

        if (tbi._ROUTER._INFO == null)
          return;
      
        string strcustom = tbi._ROUTER._INFO.IsCustomIdle;
        // The comparison with bool.TrueString is exact and case-sensitive, so only "True" selects
        // the custom path.
        if (strcustom != null && strcustom.Equals(bool.TrueString))
          CustomIdleUpdate(tbi);
        else
          UtilUI.EnableUpdate(tbi, tests);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public void CustomIdleUpdate(ToolBarButtonEx tbi)
    {
      try
      {
        string strmeth = tbi._ROUTER._INFO.Cmd;
        if (strmeth == null || strmeth.Length < 1)
          return;

        Type type = this.GetType();
        // GetMethod uses the runtime type and finds only a public method with exactly this name.
        // An overloaded name throws and is logged.
        MethodInfo mi = type.GetMethod(strmeth);
        if (mi == null)
        {
          Diag.LogWarning("Could not find custom idle method info for " + strmeth);
          return;
        }

        object[] arrparam = {tbi};
        // The button is passed as the only argument, so each custom idle method must take a single
        // ToolBarButtonEx.
        mi.Invoke(this, arrparam);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    // NEW/ADD BUTTON ON TOOLBAR
    public void ft_edit_addnew(ToolBarButtonEx tbi)
    {
      try
      {
        if (tbi == null)
          return;

        // Starts disabled, so the button stays off when there is no view manager or grid tab.
        bool bstate = false;
        string strerr = null;
      
        ViewMgrBase mgr = tbi._ROUTER._VPINFO.ViewPaneITF.ViewMgr;
        if (mgr != null)
        {
          GridListTabBase tb = mgr.GridListTab;
          if (tb != null)
            bstate = tb.CanAddNew(out strerr);
        }

        tbi.Enable(bstate);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public void ft_edit_findref(ToolBarButtonEx tbi)
    {
      try
      {
        if (tbi == null)
          return;

        string strerr;
        // Each ft_edit_* method asks the active view pane whether the action is allowed and drops
        // the reason string.
        bool bs = tbi._ROUTER._VPINFO.ViewPaneITF.ViewMgr.GetActiveViewPane().CanFindRef(out strerr);
        tbi.Enable(bs);
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
  
    // MODIFY
    public void ft_edit_modify(ToolBarButtonEx tbi)
    {
      try
      {
        if (tbi == null)
          return;

        string strerr;
        bool bs = tbi._ROUTER._VPINFO.ViewPaneITF.ViewMgr.GetActiveViewPane().CanModify(out strerr);
        tbi.Enable(bs);
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
  
    // CUT
    public void ft_edit_cut(ToolBarButtonEx tbi)
    {
      try
      {
        if (tbi == null)
          return;

        string strerr;
        bool bs = tbi._ROUTER._VPINFO.ViewPaneITF.ViewMgr.GetActiveViewPane().CanCut(out strerr);
        tbi.Enable(bs);
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }  
    }
  
    // COPY
    public void ft_edit_copy(ToolBarButtonEx tbi)
    {
      try
      {
        if (tbi == null)
          return;

        string strerr;
        bool bs = tbi._ROUTER._VPINFO.ViewPaneITF.ViewMgr.GetActiveViewPane().CanCopy(out strerr);
        tbi.Enable(bs);
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }  
    }
      
    // PASTE
    public void ft_edit_paste(ToolBarButtonEx tbi)
    {
      try
      {
        if (tbi == null)
          return;

        string strerr;
        bool bs = tbi._ROUTER._VPINFO.ViewPaneITF.ViewMgr.GetActiveViewPane().CanPaste(out strerr);
        tbi.Enable(bs);
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
    
    // DELETE
    public void ft_edit_delete(ToolBarButtonEx tbi)
    {
      try
      {
        if (tbi == null)
          return;

        string strerr;
        bool bs = tbi._ROUTER._VPINFO.ViewPaneITF.ViewMgr.GetActiveViewPane().CanDelete(out strerr);
        tbi.Enable(bs);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
    public void Reload()
    {
      // In this class Init only stores the layout, so this sets the same reference again; the
      // toolbars already in TBArr are not rebuilt here.
      Init(_layout2ui);
    }

    public override void ResetLang(object o, CmdEventArgs cmd)
    {
      Reload();
    }

    /// <summary>
    /// Nothing to clear or refresh here; button states are recomputed on every idle pass.
    /// </summary>
    public override void ClearData(object o, CmdEventArgs cmd) 
    {
    }
    
    public override void Refresh(object o, CmdEventArgs cmd) 
    {
    }

  }
}

/*
 * Registers handlers for the two breakdown menu commands on the view manager's command bus. A new
 * item is made indirectly, by firing events that the grid and editor act on. A new category is
 * built directly in the user document and then announced.
 */
using System;
using System.Windows.Forms;
using Galdero.Util;

namespace Galdero.FilmTool {
  /// <summary>
  /// Breakdown menu commands: a new breakdown item and a new custom category.
  /// </summary>
  public class MenuBreakdown : ViewPane {

    public MenuBreakdown(ViewMgrBase mgr) : base(mgr) {
    }

    /// <summary>
    /// Null when no view manager is attached, so the Subscribe calls in Prep throw and the catch
    /// only logs it.
    /// </summary>
    public CmdEvents ViewEvents { get { return ViewMgr==null? null: ViewMgr.Events; } }

    public void Prep ()
    {
      try {
        ViewEvents.Subscribe("ft_bd_newbdi",    new CmdEvents.UI_handler(NewBDI));
        ViewEvents.Subscribe("ft_bd_newbdcat",  new CmdEvents.UI_handler(NewBDCat));
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void Init ()
    {
      Ctrl = null;
    }

    // Create a new empty breakdown item

    public void NewBDI (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        // The order matters: the grid must show breakdown items and its section must be active
        // before the add-new request goes out, which passes cmd.Obj through as its payload.
        ViewMgr.Events.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior",  "fts_gridlist_bd_items");
        ViewMgr.Events.FireEvent(ViewPaneInfo, "ft_section_activate",      "ft_activate_bdi", true);
        ViewMgr.Events.FireEvent(ViewPaneInfo, "ft_edit_addnew",            "fts_gridlist_bd_items", cmd.Obj);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    // Create a new empty breakdown category

    public void NewBDCat (object o, CmdEventArgs cmd)
    {
      try {
        if (cmd==null) return;
        // A null hash or a null item stops here, so the update event fires only after a category
        // item was really added.
        DeepHash dh  = BDCat.NewCustomBDCat(Root, UserItems);
        if (dh==null) { Diag.LogWarning("Problem making new BD category"); return; }
        Item i = UserItems.NewItemFromDeepHash(dh);
        if (i==null) return;
        ViewMgr.Events.FireEvent(ViewPaneInfo, "ft_bd_update_categories");
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }
  }
}

/*
 * Keeps menu contents in step with the document by relaying view events and attribute changes to
 * layout-to-UI objects held by the base Menus class. Prep subscribes three events: one rebuilds
 * the custom backdrop category menu through _main_layout2ui, and two refresh sheet entries through
 * _cm_layout2ui. Both layouts are cast to FTMenuLayoutToUI before use, and a null layout turns the
 * update into a no-op. Idle-time UI updates are sent by reflection to a public method of the main
 * layout, named by the UI's resource text.
 */
using System;
using System.Windows.Forms;

namespace Galdero.FilmTool
{
	/// <summary>
	/// ViewPaneMenus routeUI's menus based on the current viewpane
	/// </summary>
	public class FTViewPaneMenus : Galdero.Util.Menus
	{
		public FTViewPaneMenus(Galdero.Util.ViewMgrBase mgr) : base(mgr)
		{
		}

		public override void Prep()
		{
			try
			{
				// Base subscriptions are set up before the three below are added.
				base.Prep();

				// Backdrop
				ViewEvents.Subscribe("ft_bd_update_categories", new Galdero.Util.CmdEvents.UI_handler(UpdateCategories));

				// MyCues
				ViewEvents.Subscribe("ft_cm_update_sheet_newitem", new Galdero.Util.CmdEvents.UI_handler(UpdateCMSheetNewItem));
				// Each event name maps to one handler, and each handler forwards to the matching
				// FTMenuLayoutToUI method.
				ViewEvents.Subscribe("ft_cm_update_sheet_items", new Galdero.Util.CmdEvents.UI_handler(UpdateCMSheetItems));
			}
			catch(System.Exception e)
			{
				Galdero.Util.Diag.LogException(e);
			}
		}

		/// <summary>
		/// Event wrapper: the sender and command arguments are ignored.
		/// </summary>
		public void UpdateCMSheetItems(object o, Galdero.Util.CmdEventArgs cmd)
		{
			try
			{
				UpdateCMSheetItems();
				return;
			}
			catch(System.Exception e)
			{
				Galdero.Util.Diag.LogException(e);
			}
		}
		
		protected void UpdateCMSheetItems()
		{
			try
			{
                // If the layout is not an FTMenuLayoutToUI, the cast throws and the exception is
                // logged below instead of being raised.
                if(_cm_layout2ui == null) return;
                ((FTMenuLayoutToUI)_cm_layout2ui).UpdateCMSheetItems(ViewPaneInfo);
				return;
			}
			catch(System.Exception e)
			{
				Galdero.Util.Diag.LogException(e);
			}
		}

		public void UpdateCMSheetNewItem(object o, Galdero.Util.CmdEventArgs cmd)
		{
			// No try block is needed here because the called method catches and logs its own
			// exceptions.
			UpdateCMSheetNewItem();
		}

		protected void UpdateCMSheetNewItem()
		{
			try
			{
                if(_cm_layout2ui == null) return;
                ((FTMenuLayoutToUI)_cm_layout2ui).UpdateCMSheetNewItem(ViewPaneInfo);
				return;
			}
			catch(System.Exception e)
			{
                Galdero.Util.Diag.LogException(e);
			}
		}

		public void UpdateCategories(object o, Galdero.Util.CmdEventArgs cmd)
		{
			UpdateCategories();
		}
		
		protected void UpdateCategories()
		{
			try
			{
                // Same null guard and cast as the sheet updates, but on the main layout.
                if(_main_layout2ui == null) return;
                ((FTMenuLayoutToUI)_main_layout2ui).UpdateCustomBDCatMenu(ViewPaneInfo);
				return;
			}
			catch(System.Exception e)
			{
				Galdero.Util.Diag.LogException(e);
			}
		}

        protected override void HandleAttrChange(Galdero.Util.Item item, string key, string val)
        {
            try
            {
                // Base handling always runs first; after that, only items of type "ft_bdcat_10"
                // matter.
                base.HandleAttrChange(item, key, val);
                if(item == null) return;
                if(!String.Equals(item.ItemType,"ft_bdcat_10")) return;
                // If the attribute is missing or true, nothing happens; if it is false, the
                // category menu is rebuilt. A value that is not a bool makes the cast throw, and
                // that exception is logged.
                object o = item.GetAttr("ft_bdcat_10", "ft_bdcat_10_is_default_category");
                if(o == null) return;
                bool is_default = (bool)o;
                if(is_default==true) return;
                UpdateCategories();
            }
            catch(System.Exception e)
            {
                Galdero.Util.Diag.LogException(e);
            }
            return;
        }

        protected override void HandleCustomIdleUI(Galdero.Util.IRoutedUI ui)
        {
            try
            {
                if(_main_layout2ui == null) return;
                if(ui==null) return;
                if(ui.Router==null) return;
                if(ui.Router._INFO==null) return;
                // The router's ResText is used as a method name. For example, a ResText of "X"
                // calls the public method X(_VPINFO, _INFO) on the main layout.
                string s = ui.Router._INFO.ResText;
                if(s==null || s.Length < 1) return;
                Type t = _main_layout2ui.GetType();
                // Type.GetMethod(string) finds public methods only and throws if the name is
                // overloaded; that exception is caught and logged below.
                System.Reflection.MethodInfo mi = t.GetMethod(s);
                if(mi==null)
                {
                    // A name with no matching method only logs a warning and skips the update.
                    Galdero.Util.Diag.LogWarning("Could not find custom idle method info for " + s);
                    return;
                }
                object[] p = new object[2]{
                    ui.Router._VPINFO,
                    ui.Router._INFO
                };
                // A method whose parameters do not accept these two arguments makes Invoke throw,
                // which is logged below.
                mi.Invoke(_main_layout2ui,p);
            }
            catch(System.Exception e)
            {
                Galdero.Util.Diag.LogException(e);
            }
            return;
        }
    } // end class
} // end ns

/*
 * Builds the application's main menu from a layout description, attaches it to the host form, and
 * keeps each item's enabled state current as menus open. Init stores the two layout converters and
 * the parent control, creates the menu, assigns it to the form and hooks Popup on each top-level
 * item. When an item pops up, EnableUpdate walks that item and all of its submenus, asking the
 * view manager's UI tests to update each one. A reload command, a language reset, clear-data and
 * refresh all rebuild the menu by rerunning Init with the stored arguments, so they do nothing
 * useful until Init has stored them once.
 */
using System;
using System.Windows.Forms;

using Galdero.Util.Layout;

namespace Galdero.Util {
    /// <summary>
    /// A fake ViewPane that handles the xml driven menus in the app.
    /// Hooks into the ViewPaneWithEvents infrastructure
    ///
    ///
    /// Utility
    /// </summary>

    public class Menus : ViewPaneWithEvents {

        ///////////////
        // Constructor
        public Menus (ViewMgrBase mgr) : base (mgr) { }

        //////////////////////////////////////////
        // IMPORTANT API REQUIRED BY ANCESTORS

        public MainMenuEx MainMenu {
            get {
                // Null until Init has built a menu; it is replaced on every successful reload.
                return _mainmenu;
            }
        }

        /////////////////////////////
        // Init

        protected MenuLayoutToUI _cm_layout2ui = null;
        /// <summary>
        /// Kept so ReloadMenus can rerun Init with the same inputs.
        /// </summary>
        protected MenuLayoutToUI _main_layout2ui = null;
        protected MainMenuEx _mainmenu = null;
        /// <summary>
        /// Set only after a menu has been built. The menu is attached only when this control is a
        /// Form.
        /// </summary>
        protected System.Windows.Forms.Control _parent = null;

        public void Init (MenuLayoutToUI main_layout2ui, MenuLayoutToUI cm_layout2ui, System.Windows.Forms.Control c) {
            try {
                Ctrl = null; // don't need to call null, but just in case

                // Each missing input makes Init return silently, leaving the previously stored
                // converters, menu and parent untouched.
                if (ViewMgr == null)
                    return;

                if (ViewMgr.ViewPaneInfo == null)
                    return;

                if (main_layout2ui == null)
                    return;

                if (cm_layout2ui == null)
                    return;

                if (c == null)
                    return;

                // Both converters are stored before the menu is built; the parent is stored only
                // after a menu exists.
                _cm_layout2ui = cm_layout2ui;
                _main_layout2ui = main_layout2ui;

                string confName = Root.Winapp.BaseUserInterface;

                // Builds the menu from the view pane info and the name of the configured base user
                // interface.
                _mainmenu = main_layout2ui.CreateBaseMenu (ViewMgr.ViewPaneInfo, confName);

                if (_mainmenu == null) {
                    // Falls back to a fixed English message when the resource is missing or empty.
                    // The exception thrown next is caught by this method's own handler and only
                    // logged.
                    string s = Root.ResStr ("ts_menu_loaderr");
                    if ((s == null) || (s.Length < 1))
                        s = "There was a problem loading the menus.";
                    throw new Exception (s);
                }

                _parent = c;
                Form frm = _parent as Form;

                if (frm == null)
                    return;

                // Assigning replaces any menu the form already had.
                frm.Menu = _mainmenu;

                // Only top-level items get Popup handlers. Their submenus are refreshed by the
                // recursive walk that MenuItem_Popup starts.
                InitPopupHandlers (_mainmenu);


            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        protected void InitPopupHandler (MenuItemEx mie) {
            try {
                if (mie == null)
                    return;

                mie.Popup += new EventHandler (MenuItem_Popup);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        protected void InitPopupHandlers (MainMenuEx menu) {
            try {
                if (menu == null)
                    return;

                Menu.MenuItemCollection mics = menu.MenuItems;

                if ((mics == null) || (mics.Count < 1))
                    return;

                // The foreach casts every item to MenuItemEx. An item of another type throws, and
                // the exception is logged, ending the loop at that item.
                foreach (MenuItemEx c in mics) {
                    InitPopupHandler (c);
                }
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        ////////////////////////////////////////////////////////
        // This is a stub-class for the API required by ViewMgrBase

        protected override void ChangeSel (ItemSel sel) {
        }

        ////////////////////////////////////////////////////////
        // Event Handlers

        public override void Prep () {
            try {
                base.Prep ();
                // Lets the ft_menus_reload command rebuild the menus through the handler below.
                ViewEvents.Subscribe ("ft_menus_reload", new CmdEvents.UI_handler (ReloadMenus));
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        protected void ReloadMenus (object o, CmdEventArgs cea) {
            try {
                ReloadMenus ();
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public void ReloadMenus () {
            try {
                // Reuses the stored arguments. If they were never stored, Init clears Ctrl and
                // then returns at its first null check.
                Init (_main_layout2ui, _cm_layout2ui, _parent);
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public override void ResetLang (object o, CmdEventArgs cmd) {
            try {
                ReloadMenus (); // handles menus that have already popped
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public override void ClearData (object o, CmdEventArgs cmd) {
            try {
                ReloadMenus (); // handles menus that have already popped
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public override void Refresh (object o, CmdEventArgs cmd) {
            try {
                ReloadMenus (); // handles menus that have already popped
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        ////////////////////////
        // Menu Processing

        protected void EnableUpdate () {
            try {
                // Starts at the main menu and walks every item below it.
                EnableUpdate (MainMenu); // just once
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        // @note - don't context-ify
        public void EnableUpdate (Menu m) {
            try {
                if (m == null)
                    return;

                // Without UI tests there is nothing to judge items against, so the menu is left as
                // it is.
                IRoutedUITests tests = ViewMgr.UITests;
                if (tests == null)
                    return;

                Menu.MenuItemCollection mics = m.MenuItems;
                foreach (MenuItemEx c in mics) {
                    EnableUpdateRecurse (c, tests);
                }
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        protected void EnableUpdateRecurse (MenuItemEx ui, IRoutedUITests tests) {
            try {
                if (ui == null)
                    return;

                if (tests == null)
                    return;

                // An item with no router or router info is skipped together with its whole
                // submenu.
                if (ui._ROUTER == null)
                    return;

                if (ui._ROUTER._INFO == null)
                    return;

                string isCust = ui._ROUTER._INFO.IsCustomIdle;
                // Only the exact string "True" (bool.TrueString, compared case-sensitively) sends
                // the item to the custom hook. Any other value, including null, goes through
                // UtilUI.EnableUpdate.
                if((isCust != null) && (isCust.Equals (bool.TrueString))) {
                    HandleCustomIdleUI (ui);
                } else {
                    UtilUI.EnableUpdate(ui, tests);
                }

                // Children are updated after their parent item.
                Menu.MenuItemCollection mics = ((Menu)ui).MenuItems;

                if ((mics == null) || (mics.Count < 1))
                    return;

                foreach (MenuItemEx c in mics) {
                    EnableUpdateRecurse (c, tests);
                }

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        /// <summary>
        /// Empty by default. Subclasses override it to update items flagged as custom idle.
        /// </summary>
        protected virtual void HandleCustomIdleUI (IRoutedUI ui) {
        }

        protected virtual void MenuItem_Popup (object sender, System.EventArgs ea) {
            try {
                MenuItemEx mie = sender as MenuItemEx;
                // The popped item is treated as a menu root, so its children are updated. A sender
                // that is not a MenuItemEx becomes null, and EnableUpdate then returns at once.
                EnableUpdate (mie);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

    }
}

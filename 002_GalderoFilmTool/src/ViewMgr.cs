using System;
using System.Windows.Forms;

using Galdero.Util;
using Galdero.Util.Doc;
using Galdero.Util.Layout;

namespace Galdero.FilmTool
{
    /// <summary>
    /// Summary description for ViewMgr.
    /// </summary>
    public class ViewMgr : ViewMgrBase
    {
        public override IViewPaneDispatch UI_Dispatch
        {
            get
            {
                return _ui_dispatch;
            }
        }

        public override long ActivePaneID
        {
            get
            {
                // These overrides forward to the dispatcher, so they need CreateUIDispatch to have
                // succeeded first.
                return UI_Dispatch.ActivePaneID;
            }
        }

        public override ViewPaneInfo ViewPaneInfo
        {
            get
            {
                return UI_Dispatch.ViewPaneInfo;
            }
        }

        public override IRoutedUITests UITests
        {
            get
            {
                return UI_Dispatch.UITests;
            }
        }

        protected UIDispatch _ui_dispatch = null;

        public ViewMgr(AppRoot root, AppBase winapp)
            : base(root, winapp)
        {
        }

        public override void Init(
            IDataStore items,
            IDataStore config_items,
            InfoSetLayout main_menu_layout,
            InfoSetLayout context_menu_layout,
            InfoSetLayout toolbar_layout,
            InfoSetLayout schemadisp_layout)
        {
            try
            {
                Diag.LogLine("Entered ViewMgr.Init()");

                // With any input missing it returns quietly, building no UI at all.
                if (items == null ||
                    config_items == null ||
                    main_menu_layout == null ||
                    context_menu_layout == null ||
                    toolbar_layout == null ||
                    schemadisp_layout == null)
                    return;

                // The event hub is created before any UI part, because menus, toolbars and panes
                // subscribe to it while they are being built.
                _view_ev = new CmdEvents(this);

                _schemadisp_layout = schemadisp_layout;

                _user_items = items;
                _user_item_ev = items.Events;

                _config_items = config_items;
                _config_item_ev = config_items.Events;

                // Dispatcher first, then menus, toolbars, status bar and the view container. Each
                // later step takes the panel returned by the one before, so every part takes the
                // remaining space.
                CreateUIDispatch();
                CreateMenus(Winapp, main_menu_layout, context_menu_layout);

                // note: we can get status messages out of toolbars.  why
                // not status bar OK: let toolbars create as normal, but
                // then put status bar at the bottom (using attached method,
                // as opposed to virtual method)
                Util.PanelEx pex_toolbar = CreateToolBars(Winapp, toolbar_layout);
                // A null return from a failed step above is passed on unchecked, and the next
                // part's errors are only logged.
                Util.PanelEx pex_statusbar = CreateStatusBar(pex_toolbar);

                // the list bar takes the left edge; the sections fill the rest
                Util.PanelEx pex_viewbar = CreateViewBar(pex_statusbar);

                CreateViewContainer(pex_viewbar);

                // set up one time combo handler
                Combo.InitComboHideHandler();

                Diag.LogLine("Exiting ViewMgr.Init()");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        // add a view bar to wrap around a client control.
        // DOES NOT ALSO create a frame -- you might also call CreateViewContainer
        protected Galdero.Util.PanelEx CreateViewBar(Galdero.Util.PanelEx panelin)
        {
            try
            {
                // add an all file bar down on the left side of the client panel
                FTListBar sc = new FTListBar(this);
                sc.Prep();
                sc.Init();
                sc.Attach(panelin);
                sc.Ctrl.Dock = System.Windows.Forms.DockStyle.Left;

                // Splits the panel and returns the remaining client panel for the next part to
                // fill.
                Galdero.Util.PanelEx pnlret =
                    UtilUI.AddAndSplit(sc.Ctrl, panelin, true
                    /*use orig location as possible*/);

                return pnlret;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }

            return null;
        }

        // note that this method does not currently split the panel
        // (it is not the convention, now that we have two tabbed
        // UI controls)
        protected void CreateViewContainer(Galdero.Util.PanelEx panelin)
        {
            try
            {
                Slabs frm = new Slabs(this);
                frm.Prep();
                frm.Init();
                frm.Attach(panelin);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        // we require layout manager because it can help us assign
        // tokens to menu items
        public void CreateMenus
            (Control c,
            InfoSetLayout menu_layout,
            InfoSetLayout context_menu_layout
            )
        {
            try
            {
                // create the main menu_layout object with the FilmTool-specific
                // event subscriber class.  
                FTMenuLayoutToUI lm1 = new FTMenuLayoutToUI(_root, menu_layout, Events);

                // NOTE:  don't call Init right away, because caller will probably
                // call AddNonPersistedChildren(), which will in turn call the
                // Init() method.

                // create the context menu layout object with the
                // FilmTool-specific event subscriber class.  
                // NOTE:  apparently, IG messes around with context menus
                // that also appear as a menu item, as well.
                _contextmenu_ui = new FTMenuLayoutToUI(_root, context_menu_layout, Events);

                FTViewPaneMenus cm = new FTViewPaneMenus(this);
                cm.Prep();
                // Init on the main menu layout is deferred to this call, which adds the children.
                cm.Init(lm1, _contextmenu_ui, c);

                _viewpane_menus = cm;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        private PanelEx CreateStatusBar(PanelEx panelin)
        {
            try
            {
                Status sc = new Status(this);
                sc.Prep();
                sc.Init();
                sc.Attach(panelin);

                PanelEx pnlret =
                    UtilUI.AddAndSplit(sc.Ctrl, panelin, false
                    /*don't use orig location: use bottom    
                    if possible*/);
                return pnlret;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }

            return null;
        }

        protected PanelEx CreateToolBars(Control addtome, InfoSetLayout toolbar_layout)
        {
            try
            {
                ToolbarLayoutToUI lm = new ToolbarLayoutToUI(_root, toolbar_layout, Events);

                // The toolbar layout is built for the main window's interface choice.
                string res_intf = base.Root.Winapp.BaseUserInterface;

                // toolbars will init, add their children, and ensure their viability
                lm.Init(res_intf);

                Toolbars tb = new Toolbars(this);
                tb.Prep();

                // we made basic assumption that the docking style
                // of *all* toolbar areas are to go at the top
                tb.Init(lm);
                // Every toolbar area is docked at the top.
                tb.Ctrl.Dock = System.Windows.Forms.DockStyle.Top;

                PanelEx pnlret =
                    UtilUI.AddAndSplit(tb.Ctrl, addtome, false
                    /*don't use orig location: use top*/);
                return pnlret;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }

            return null;
        }

        private void CreateUIDispatch()
        {
            try
            {
                UIDispatch ptr = new UIDispatch(this);
                ptr.Prep();
                ptr.Init();

                _ui_dispatch = ptr;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }        

        public override void Defaults()
        {
            try
            {
                base.Defaults();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
}

/*
 * Builds the film tool's main view from two docking slabs: a fixed-width slab on the right split
 * off from the container, and a fill slab on the left that hosts the panel returned by that split.
 * Section activation commands arrive through the view's event hub, are mapped from command keys to
 * tab types and opened. The grid-list tab is docked left and gets its own kind of navigation
 * popup. Prep subscribes the handler, and Init builds the panels and opens the schedule and
 * grid-list tabs.
 */
using System;
using System.Windows.Forms;

using Galdero.Util;

namespace Galdero.FilmTool
{
	public class Slabs : SlabsBase
	{     
        /// <summary>
        /// Width given to the right-hand slab when CreateRight builds it.
        /// </summary>
        public const int _right_width = 350;

        public Slabs(ViewMgrBase mgr) :base(mgr) {}

        /// <summary>
        /// Null when there is no view manager.
        /// </summary>
        public CmdEvents ViewEvents
		{
			get
			{
				if (ViewMgr == null)
					return null;


				return ViewMgr.Events;
			}
		}

        public override void Prep()
        {
            try
            {
                ViewEvents.Subscribe("ft_section_activate",new CmdEvents.UI_handler(ActivateTab));
            } catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// CreateRight runs first because AddAndSplit returns the panel that the left slab
        /// attaches; the schedule and grid-list tabs are then opened with bnew false.
        /// </summary>
        public override void Init()
        {
            try
            {
                PanelEx container_panel = new PanelEx();
                container_panel.UpdateStyle(ControlStyles.AllPaintingInWmPaint,true);
                container_panel.UpdateStyle(ControlStyles.UserPaint,true);

                Ctrl = container_panel;
                Ctrl.Dock = DockStyle.Fill;
                                              
                PanelEx content_panel = CreateRight();
                CreateLeft(content_panel );

                ActivateTab(typeof(SkedTab) , false);
                ActivateTab(typeof(GridListTab) , false);

            } catch (Exception ex) { Diag.LogException(ex); }
        }              

        /// <summary>
        /// The section key comes from cmd.Param, or else from the command's extra UI parameters; an
        /// empty or unknown key stops here. A new tab is asked for only when cmd.Obj's string form
        /// equals Boolean.TrueString ("True") exactly, so "true" does not count.
        /// </summary>
        public void ActivateTab (object o, CmdEventArgs cmd)
        {
            try
            {
               
                string ui_key,ui_param;
                string sectionkey = cmd.Param;
                if( sectionkey == null || sectionkey.Length < 1)
                {
                    Galdero.Util.Layout.LayoutToUI.GetExtraUIParams(cmd,out ui_key,out sectionkey,out ui_param);
                    if( sectionkey == null || sectionkey.Length < 1)
                        return;
                }
                
                Type t = Key2Type(sectionkey);
                if( t == null)
                    return;

                bool bnew = false;
                if( cmd.Obj != null && cmd.Obj.ToString().Equals(Boolean.TrueString))
                    bnew = true;

                // Tabs are activated by the type's full name, the same string FigureDockHint and
                // CreateNavPopup compare against.
                ActivateTab(t.ToString() , bnew );
            } 
            catch (Exception ex) { Diag.LogException(ex); }
        }

        
        /// <summary>
        /// Maps each "ft_activate_*" command key to its tab type; a null, empty or unknown key logs
        /// a warning and gives null.
        /// </summary>
        public Type Key2Type(string key)
        {
            try
            {
                
                if( key == null || key.Length < 1)
                {
                    Diag.LogWarning("Null or empty key passed to Key2Type");
                        return null;
                }

                switch(key)
                {
                    case "ft_activate_showinfo":
                        return typeof(ShowInfoTab);
                    case "ft_activate_schedule":
                        return typeof(SkedTab);
                    case "ft_activate_bdsheet":
                        return typeof(BreakdownSheetTab);
                    case "ft_activate_gridlist":
                        return typeof(GridListTab);
                    case "ft_activate_bdi":
                        return typeof(BDIInfoTab);
                    case "ft_activate_report":
                        return typeof(FTReportTab);   
                    case "ft_activate_contact":
                        return typeof(FTContactTab);   
                    case "ft_activate_location":
                        return typeof(FTLocationTab);   
                }
                
                Diag.LogWarning("Cannot find section for " + key);
                return null;
            }
            catch (Exception ex) { Diag.LogException(ex); return null; }
        }


        protected PanelEx CreateRight()
        {
            try
            {
                IDockArea info_slab = NewSlab(out _idx_right);
                info_slab.Ctrl.Dock = DockStyle.Right;
                info_slab.Ctrl.Width = _right_width;
                PanelEx container_panel = Galdero.Util.UtilUI.AddAndSplit(info_slab.Ctrl, Ctrl, true);
                return container_panel;
            }
            catch (Exception ex) { Diag.LogException(ex); return null; }
        }

        protected void CreateLeft( PanelEx panelin)
        {
            try
            {
                IDockArea slab = NewSlab(out _idx_left);
                slab.Ctrl.Dock = DockStyle.Fill;
                slab.Attach(panelin);

            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// idx stays -1 when creating or initialising the slab throws; otherwise it is the slab's
        /// position in DockAreas.
        /// </summary>
        protected IDockArea NewSlab(out int idx)
        {
            idx = -1;
            try
            {
                Slab slab = new Slab(this, ViewMgr);
                slab.Init();
                idx = DockAreas.Add(slab);
                return slab;
            }
            catch (Exception ex) { Diag.LogException(ex); return null; }
        }
        
		/// <summary>
		/// Only the grid-list tab gets a fixed side (left); other types and empty names dock
		/// anywhere, and an exception answers NotFound.
		/// </summary>
		protected override  DockHint FigureDockHint(string str_tab_type)
		{
			try
			{
				if( str_tab_type == null || str_tab_type.Length < 1)
					return DockHint.WhereEver;

                if( str_tab_type.Equals(typeof(GridListTab).ToString()))
                    return DockHint.Left;

                return DockHint.WhereEver;
			}
			catch (Exception ex) { Diag.LogException(ex); return DockHint.NotFound; }
        }


        /// <summary>
        /// Grid-list tabs get a grid-list popup and all other tab types an item-edit popup, both
        /// wired to the view's events and the given navigation history.
        /// </summary>
        protected override NavPopupBase CreateNavPopup(string str_tab_type, NavHistory nh)
        {
            try
            {
                NavPopupBase popup = null;

                if (str_tab_type.Equals(typeof(GridListTab).ToString()))
                    popup = new NavPopupGridList(Root, ViewMgr.Events,nh,-1);
                else
                    popup = new NavPopupItemEdit(Root, ViewMgr.Events,nh,-1);
                return popup;
            }
            catch (Exception ex) { Diag.LogException(ex); return null; }
        }



    } // End of Slabs class
} // End of namespace

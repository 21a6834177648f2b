/*
 * Keeps a window's docking layout: an ordered list of dock areas ("slabs"), one tab per type-name
 * string in AllTabs, and floating dockables keyed by view-pane ID in Undocked, each hosted in its
 * own modeless form. ActivateTab is the main entry: it looks up or creates the tab, finds or makes
 * its dockable, and then focuses it in its floating form, in the dock area that holds it, or after
 * re-docking or floating it again. New tabs are built by TabFactory through reflection, using a
 * constructor that takes the dock manager and the view manager. Undock hides a dockable in its
 * area and wraps it in a new modeless form, and closing that form removes the Undocked entry
 * through ModelessClosing and HideUndocked. Nearly every method catches and logs its own
 * exceptions and then returns null, -1, false or nothing, so callers see failure only through
 * those values.
 */
#define NEW_DOCK_HINT
#define ONESLAB

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Galdero.Util 
{
    /// <summary>
    /// Base for a pane that owns dock areas; a subclass must supply CreateNavPopup and may override
    /// FigureDockHint and the empty Prep and Init hooks.
    /// </summary>
    public abstract class SlabsBase  : ViewPane, IDockManager
    {
        /// <summary>
        /// Called by MakeFreshDockable once for each new dockable, with the tab type that caused it
        /// and that dockable's NavHistory; the result is passed to the dockable's Init.
        /// </summary>
        protected abstract NavPopupBase CreateNavPopup(string str_tab_type, NavHistory nh);

        /*
         *  new tabs referred to by their type, as returned
         *  by tab.getType().ToString();  (e.g. "XXXXEV" )
        */

        private Hash     _tabs;
        /// <summary>
        /// Created on first use. Keys are type strings of the form Type.ToString(), the same form
        /// FindHomeForTab and FreshDockable build from tab.GetType(). ActivateTab reads this map to
        /// decide whether a tab type must be created first.
        /// </summary>
        public Hash AllTabs 
        { 
            get 
            {
                if ( _tabs == null )
                {
                    _tabs = new Hash();
                }
                return _tabs;
            } 
        }


        /*
         *  _vs is deprecated, switching over to hash base description
         *  of all dockareas
        */

        protected ArrayList _vs;
        /// <summary>
        /// Position in this list is the slab index used by FindSlab(int), _idx_left, _idx_right and
        /// DockableAreaIdx, so reordering the list changes what those indexes point at.
        /// </summary>
        protected ArrayList DockAreas
        {
            get
            {
                if ( null == _vs )
                {
                    _vs = new ArrayList();
                }
                return _vs;
            }
        }

        /// <summary>
        /// Slab index used for DockHint.Left; an index outside DockAreas makes FindSlab return
        /// null, and FindPreferredArea then falls back to area 0.
        /// </summary>
        protected int _idx_left;
        /// <summary>
        /// Slab index used for DockHint.Right, the default hint, with the same fallback to area 0
        /// when out of range.
        /// </summary>
        protected int _idx_right;
 
        /*
         *  Undocked has key == viewpane id (long), value = DockEntry
         */
        
        private Hash _undocked;
        /// <summary>
        /// Created on first use. A key present here means the dockable is floating: Undock checks
        /// it so that it never builds a second form for the same pane, and ActivateTab checks it to
        /// focus the form instead of searching the areas.
        /// </summary>
        public Hash Undocked
        {
            get
            {
                if ( null == _undocked )
                {
                    _undocked = new Hash();
                }
                return _undocked;
            }
        }


        /// <summary>
        /// All collections start null and are created lazily by their properties, so nothing else
        /// needs setting up here.
        /// </summary>
        public SlabsBase(ViewMgrBase mgr) : base(mgr)
        {
        }

        /// <summary>
        /// Empty hook for subclasses; nothing in this class calls it.
        /// </summary>
        public virtual void Prep()
        {   
        }

        /// <summary>
        /// Empty hook for subclasses; nothing in this class calls it.
        /// </summary>
        public virtual void Init()
        {
        }
        

        #region DockArea manipulation, indexes
       
        /// <summary>
        /// Asks each area to lay itself out again, in list order; if one area throws, the areas
        /// after it are skipped and the exception is logged.
        /// </summary>
        public void HammerLayout()
        {
            try
            {
                foreach ( IDockArea area in DockAreas )
                {
                    area.HammerLayout();
                }
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Creates the tab of this type inside a suitable dockable. If no dockable can be found or
        /// made, no tab is created and AllTabs stays unchanged, which ActivateTab reports as a
        /// failure.
        /// </summary>
        public void HandleFreshTab(string str_tab_type)
        {
            try
            {
                FigureDockHint(str_tab_type);

                IDockable dockable = null;
                IDockArea area = null;

                // This can already build and dock or float a new dockable before the tab exists.
                FindHomeForFreshTab(str_tab_type, out area, out dockable);

                if ( null == dockable )
                {
                    return;
                }

                HandleFreshTab(str_tab_type,dockable);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }
        
        /// <summary>
        /// Builds the tab and puts it in the given dockable. The tab is stored in AllTabs before
        /// AddTab and Init, so if either of those throws, the tab stays registered without a
        /// working page. A null from CreateTab leaves nothing registered.
        /// </summary>
        public void HandleFreshTab(string str_tab_type, IDockable dockable)
        {
            try
            {
                ITab tab = CreateTab(str_tab_type);
                if ( null == tab )
                {
                    return;
                }

                // ActivateTab reads AllTabs again right after HandleFreshTab, so this store is how
                // it learns that creation worked.
                AllTabs.SafeSetObj( str_tab_type , tab );
                dockable.AddTab( tab );
                // Init runs before InitTabPage and after the tab already sits in its dockable.
                tab.Init();
                tab.InitTabPage();
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }
        
        /// <summary>
        /// Picks the dockable for a new tab of this type. Example: hint Right with _idx_right 1 and
        /// two dockables in area 1 gives dockable 0 of area 1. If area 1 is empty, a new dockable
        /// is made and docked there. For hint Undocked, area stays null and the new dockable
        /// floats. Both outputs are null for an empty type string or on error.
        /// </summary>
        public void FindHomeForFreshTab(string str_tab_type, out IDockArea area, out IDockable dockable)
        {
            area = null;
            dockable = null;
            
            try
            {
                // The hint is worked out before the empty-string check, so an override of
                // FigureDockHint also sees empty or null strings.
                DockHint dh = FigureDockHint(str_tab_type);
                
                if ( null == str_tab_type || str_tab_type.Length < 1 )
                {
                    return;
                }
                
                // FindPreferredArea would return area 0 for Undocked, so the lookup is skipped to
                // keep such tabs floating.
                if ( dh != DockHint.Undocked )
                {
                    area = FindPreferredArea(dh);   
                    // An area with no dockables cannot lend one, so the code falls through and
                    // makes a new dockable that docks into that area.
                    if ( null != area && 0 < area.DockedCount )
                    {
                        dockable = area.GetDockableByIdx(0);
                    }
                }
                
                if ( null != dockable )
                {
                    return;
                }
                /*
                 *  If we haven't found a preferred area, or if that area
                 *  is empty, create a fresh dockable panel
                */
                dockable = MakeFreshDockable(str_tab_type,area);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }
        
        /// <summary>
        /// Places an existing tab that has no dockable, keying by its runtime type name just as a
        /// new tab would be keyed. Unlike HandleFreshTab, nothing is created or registered in
        /// AllTabs.
        /// </summary>
        public void FindHomeForTab(ITab tab)
        {
            try
            {
                if ( null == tab )
                {
                    return;
                }

                IDockable dockable = null;
        
                string str_tab_type = tab.GetType().ToString();
                IDockArea area= null;
                FindHomeForFreshTab(str_tab_type, out area, out dockable);
                if ( null == dockable )
                {
                    Diag.LogWarning("Could not make fresh dockable");
                    return;
                }
                dockable.AddTab(tab);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }


        /// <summary>
        /// Gives the tab its own new dockable with no target area, so MakeFreshDockable floats it
        /// in a modeless form.
        /// </summary>
        public void FreshDockable(ITab tab)
        {
            try
            {
                FreshDockable(tab, null);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }



        /// <summary>
        /// Always makes a new dockable rather than reusing one; with a null area the dockable ends
        /// up undocked. The dockable takes the tab's title.
        /// </summary>
        public void FreshDockable(ITab tab, IDockArea area)
        {
            try
            {
                if ( null == tab )
                {
                    return;
                }
                string str_tab_type = tab.GetType().ToString();
                IDockable dockable = MakeFreshDockable(str_tab_type,area);
                if ( null == dockable )
                {
                    return;
                }

                dockable.AddTab(tab);
                dockable.Title = tab.Title;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }

        }

        /// <summary>
        /// Builds and places a new dockable in this order: Prep, then the nav popup built from its
        /// NavHistory, then Init with that popup. It docks into the area only when an area is given
        /// and the new dockable reports the docked state; in every other case Undock floats it.
        /// Returns null if any step throws.
        /// </summary>
        public IDockable MakeFreshDockable(string str_tab_type, IDockArea area)
        {
            try
            {
                Dockable dock_me = new Dockable(this,ViewMgr);
                dock_me.Prep();
                NavPopupBase nav = CreateNavPopup(str_tab_type,dock_me.NavHistory);
                dock_me.Init(nav);

                if ( null != area && DockState.docked == dock_me.State )
                {
                    Dock(area, dock_me);
                }
                else
                {
                    Undock(dock_me);
                }

                return dock_me;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }
        
        /// <summary>
        /// The hint drives FindHomeForFreshTab; returning DockHint.Undocked from an override makes
        /// new tabs of that type open floating.
        /// </summary>
        protected virtual DockHint FigureDockHint(string str_tab_type)
        {   //  default implemenation: all tabs prefer right dock area
            return DockHint.Right;
        }

        // level 0
        public IDockArea FindPreferredArea(DockHint hint)
        {
            try
            {
                if ( 0 >= DockAreas.Count )
                {
                    return null;
                }
                IDockArea rv = null;
                // Undocked leaves rv null, so it also ends at area 0 below; callers that want
                // floating tabs must avoid this method.
                switch ( hint )
                {
                    case DockHint.Left :
                        rv = FindSlab(_idx_left);
                        break;
                    case DockHint.Right :
                        rv = FindSlab(_idx_right);
                        break;
                    case DockHint.Undocked :
                        break;
                }
                if ( null == rv )
                {   
                    // just return slab 0, might be null too
                    rv = (IDockArea)DockAreas[0];
                }
                return rv;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }

        // level 1
        public void Dock(int idx, IDockable dockme)
        {
            try
            {
                IDockArea area = FindSlab(idx);
                if ( null == area )
                {
                    Diag.LogWarning("Can't find passed slab index " + idx.ToString());
                    area = FindPreferredArea(DockHint.Right);
                    if ( null == area )
                    {
                        Diag.LogWarning("Can't find area to dock in");
                        return;
                    }
                }
                Dock(area,dockme);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);

            }
        }

        // level 1        
        public void Dock(IDockArea area, IDockable dockme)
        {
            try
            {
                area.Dock(dockme);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        // level 1
        public void Dock(IDockable dockme)
        {
            try
            {
                IDockArea area = FindPreferredArea(DockHint.Right);
                if ( null == area )
                {
                    return;
                }
                Dock(area,dockme);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        
        /*
         *  Note: To active the specific tab, we assume that the tab can
         *  be located by its type.  And, we make some decisions based on 
         *  two integers:
         *
         *      int idx_in_area - defines which dockable area the tab is in, if any
         *      int tabidx      - tells us which tab number of the specific type 
         *                        the tab is
        */

        // level 1
        public void ActivateTab(Type t)
        {
            try
            {
                ActivateTab( t.ToString() , false );
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }

        }
        
        /// <summary>
        /// Same as the string overload with doselect, using the type's full name as the key.
        /// </summary>
        public void ActivateTab(Type t, bool doselect)
        {
            try
            {
                ActivateTab( t.ToString() , doselect );
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }

        }

        // level 1
        public void ActivateTab(string str_tab_type)
        {
            try
            {
                ActivateTab(str_tab_type,false);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }
        
        // level 0
        public void ActivateTab(string str_tab_type, bool doselect)
        {
            try
            {
                if ( null == str_tab_type || str_tab_type.Length < 1 )
                {
                    return;
                }

                // A null result is treated as no tab of this type yet.
                ITab tab = (ITab)AllTabs.SafeGetObj(str_tab_type);
                if ( null == tab )
                {
                    // no tab of this type yet
                    HandleFreshTab(str_tab_type);
                    tab = (ITab)AllTabs.SafeGetObj(str_tab_type);
                    if ( null == tab )
                    {
                        Diag.LogWarning("Trouble making tab " + str_tab_type );
                        return;
                    }
                }

                // A tab can exist without a dockable; FindHomeForTab places it, after which
                // Dockable is read again.
                IDockable dockable = tab.Dockable;
                if ( null == dockable )
                {
                    FindHomeForTab(tab);
                    dockable = tab.Dockable;
                    if ( null == dockable )
                    {
                        Diag.LogWarning("Trouble finding IDockable for " + str_tab_type );
                        return;
                    }
                }


                long viewpane_key = dockable.ViewPaneInfo.ID;
                DockEntry de = null;
                
                // Floating dockables are not in any area, so they are focused through their form;
                // an entry whose form is already gone ends the call without focusing.
                if ( Undocked.Contains(viewpane_key) )  // undocked
                {
                    de = (DockEntry)Undocked.SafeGetObj(viewpane_key);

                    if ( null == de )
                    {
                        return;
                    }

                    if ( null == de.MODELESS )
                    {
                        return;
                    }
                    de.MODELESS.Focus();
                    de.DOCKABLE.FocusTab(str_tab_type,doselect);
                    
                    return; // ie we're done!
                }               

                /*
                 *  if we get here, the dockable is docked, but where? and
                *  maybe on a hidden tab?
                */

                int idx_in_area;
                int tabidx;
                // The areas are searched by the tab's StrViewPaneType, not by the type string used
                // above. On success the dockable's position in the area and the tab's index in it
                // come back together.
                IDockArea area = FindSlab(tab, out idx_in_area, out tabidx);

                // An area is trusted only with a valid dockable index; tabidx may still be -1,
                // which FocusDockable-style calls treat as focus the dockable.
                if ( null != area && -1 != idx_in_area )
                {
                    area.FocusDockable( idx_in_area, tabidx, doselect );
                    return;
                }

                // if we get here, the tab is in a dockable, but not in a visible
                // dockarea

                ActivateDockable(dockable);
                
                // No area held the dockable, so no tab index was found; the tab is found by its type.
                dockable.FocusTab(str_tab_type,doselect);

            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        // level 1
        public void ActivateDockable(IDockable dockable)
        {
            try
            {
                if ( null == dockable )
                {
                    return;
                }

                if ( DockState.docked == dockable.State )
                {
                    Dock(dockable);
                }
                else
                {
                    Undock(dockable);
                }
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        // level 1
        protected IDockArea FindSlab(int dockarea_idx)
        {
            try
            {
                if ( dockarea_idx >= DockAreas.Count )
                {
                    return null;
                }
                if ( dockarea_idx < 0 )
                {
                    return null;
                }
                return (IDockArea)DockAreas[dockarea_idx];
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }

        // level 1
        protected IDockArea FindSlab(IDockable dockable)
        {
            try
            {
                int temp = 0;
                return FindSlab( dockable , out temp );
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }
          
        // level 0
        protected IDockArea FindSlab(IDockable dockable , out int idx_in_area)
        {
            idx_in_area = -1;
            try
            {
                foreach ( IDockArea area in DockAreas )
                {
                    idx_in_area = area.DockedIdx(dockable.ViewPaneInfo.ID) ;
                    if (  idx_in_area != -1 )
                    {
                        return area;
                    }
                }
                return null;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }

        /*
         *  FindSlab can turn up two indexes 
         *  idx_in_area is the index of the Dockable in the specified DockArea
         *  tabidx - the TabIndex of the specified tab in the specivied dockable,
         *
         *      - Both indexes default to -1 if not assigned
        */

        // level 1
        protected IDockArea FindSlab(ITab tab)
        {
            // Searches by the tab's StrViewPaneType, discarding both indexes.
            try
            {
                if ( null == tab )
                {
                    return null;
                }
                return FindSlab(tab.ViewPaneInfo.StrViewPaneType);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }

        // level 1
        protected IDockArea FindSlab(ITab tab, out int idx_in_area, out int tabidx)
        {
            idx_in_area = -1;
            tabidx = -1;
            try
            {
                if ( null == tab )
                {
                    return null;
                }
                return FindSlab(tab.ViewPaneInfo.StrViewPaneType, out idx_in_area, out tabidx);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }

        // level 1
        protected IDockArea FindSlab(ITab tab, out int idx_in_area)
        {
            idx_in_area = -1;
            try
            {
                int TEMP = -1;
                return FindSlab( tab , out idx_in_area, out TEMP );
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }


        // level 1
        protected IDockArea FindSlab(string str_tab_type)
        {   
            try
            {
                if ( null == str_tab_type || str_tab_type.Length < 1 )
                {   // trouble, return
                    return null;
                }
                
                int temp1;
                int temp2;
                return FindSlab(str_tab_type,out temp1,out temp2 );
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }        
        

        // level 1
        protected IDockArea FindSlab(string str_tab_type, out int idx_in_area, out int tabidx)
        {
            tabidx = -1;
            idx_in_area = -1;
            try
            {
                if ( null == str_tab_type || str_tab_type.Length < 1 )
                {   // trouble, return
                    return null;
                }

                foreach ( IDockArea area in DockAreas ) // for each area
                {
                    int tryme = FindIdxInSlab(area, str_tab_type, out tabidx);
                    if ( tryme >= 0 )
                    {   // found it!
                        idx_in_area = tryme;
                        return area;
                    }               
                }  
                return null;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }        

        // level 0
        public int FindIdxInSlab(IDockArea dockarea, string str_tab_type, out int tabidx)
        {
            tabidx = -1;
            
            try
            {
                if ( null == dockarea )
                {
                    return -1;
                }

                if ( null == str_tab_type || str_tab_type.Length < 1 )
                {
                    return -1;
                }

                int dockedidx = dockarea.DockedTabIdx(str_tab_type, out tabidx);

                return dockedidx;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return -1;
            }
        }        

        #endregion DockArea manipulation, indexes
        
        #region MoveUp/Move Down:  manage IDockables in their DockAreas

        // level 2

        public void MoveUp(IDockable movemeup)
        {
            try
            {
                int dked_idx;
                IDockArea area = FindSlab(movemeup, out dked_idx);

                if ( null == area || dked_idx < 0 )
                {
                    Diag.LogWarning("Can't find IDockable with viewpane ID " + movemeup.ViewPaneInfo.ID);
                    return;
                }
                area.MoveUpByDockedIdx(dked_idx);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        // level 2
        public void MoveDown(IDockable movemedown)
        {
            try
            {
                int dked_idx;
                IDockArea area = FindSlab(movemedown, out dked_idx);

                if ( null == area || dked_idx < 0 )
                {
                    Diag.LogWarning("Can't find IDockable with viewpane ID " + movemedown.ViewPaneInfo.ID);
                    return;
                }
                area.MoveDownByDockedIdx(dked_idx);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        #endregion

        #region Docking

        // level 2
        public void Undock( IDockable dockable )
        {
            if ( null == dockable )
            {
                return;
            }
            if ( null == dockable.Ctrl )
            {
                return; // yikes
            }
            
            try
            {
                ViewMgr.Winapp.SuspendLayout();
                dockable.Ctrl.Visible = false;

                if ( null == dockable )
                {
                    return;
                }
                // A docked dockable that forbids state changes stays where it is.
                if ( DockState.docked == dockable.State && false == dockable.AllowStateChange )
                {
                    return;
                }
                
                
                // handle case where it's already undocked
                
                if ( Undocked.Contains( dockable.ViewPaneInfo.ID) )
                {
                    FocusDockable(dockable);
                    return;
                }
                
                
                // if we get here, we have to hide some tab in the tabbed dockarea 
                // that holds this dockable, then we create a new undocked section
                // to host it
                

                // where is this dockable in the world?

                int dked_idx;
                
                // A docked dockable must be hidden in its area before its control moves into the
                // new form; if no area holds it, nothing needs hiding.
                IDockArea area = FindSlab( dockable, out dked_idx );
                if ( null != area )
                {
                    if ( dked_idx >= 0 )
                    {
                        area.HideDockable(dked_idx);
                    }
                }
                
                // finally, we make a new Dockentry to contain this
                DockEntry de = MakeUndockedSectionEntry( dockable );


                // note: section comes with layout, so there's no need to reorder it
                Undocked.SafeSetObj( dockable.ViewPaneInfo.ID, de );
                


            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
            finally
            {
                ViewMgr.Winapp.ResumeLayout();
                dockable.Ctrl.Visible = true;
                FocusDockable(dockable);
            }
        }

       
        // level 2
        public void Nuke(IDockable dockable)
        {
            try
            {
                if ( null == dockable )
                {
                    return;
                }
                if ( dockable.TabCount > 0 )
                {
                    Diag.LogWarning("Attempt to nuke IDockable with existing tab pages");
                    return;
                }
                Hide(dockable);
                ViewMgr.UntrackPane(dockable);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        // level 2
        public void Hide(IDockable hideme)
        {
            try
            {
                if ( null == hideme )
                {
                    return;
                }
                if ( DockState.docked == hideme.State )
                {
                    IDockArea area = FindSlab(hideme);
                    if ( null == area )
                    {
                        return;
                    }

                    area.HideDockable(hideme);
                    area.FocusDockable(0);
                }
                else
                {
                    HideUndocked(hideme,true);
                }
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }
        
        // level 2
        public void HideUndocked( IDockable hide, bool nukeform )  // leaves it a live, though it's empty
        {
            try
            {
                if ( null == hide )
                {
                    return;
                }
                
                DockEntry de = (DockEntry)Undocked.SafeGetObj( hide.ViewPaneInfo.ID );
                if ( null == de )
                {
                    return;
                }
                
                HideUndocked(de,nukeform);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }        

        /// <summary>
        /// Detaches the dockable's control from its form and drops the Undocked entry. With
        /// nukeform the form is also released from the main window, hidden and disposed; without
        /// it, the form is left to its caller, as when ModelessClosing runs while the form is
        /// already closing. The two workaround calls bracket all of the form changes.
        /// </summary>
        public void HideUndocked( DockEntry de, bool nukeform )
        {
            try
            {
                if ( null == de )
                {
                    return;
                }

                // we have to clean it up before removing it from the
                // modeless form, otherwise we'll get a call to ModelessLayout
                // from the Remove, via OurSection.Layout

                LinkLabel tempdock = UtilUI.WorkaroundFormsCloseBug_Pre(_root);

                de.MODELESS.Controls.Clear();
                if ( nukeform )
                {
                    _root.Winapp.RemoveOwnedForm(de.MODELESS);
                    de.MODELESS.Visible = false;
                    de.MODELESS.Dispose();
                }
                // The entry forgets the form in both cases, so ActivateTab's null MODELESS check
                // stops it from focusing a stale form.
                de.MODELESS = null;
                Undocked.SafeRemove( de.DOCKABLE.ViewPaneInfo.ID );

                UtilUI.WorkaroundFormsCloseBug_Post(tempdock);

            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }   
        }        


        // level 2

        protected DockEntry MakeUndockedSectionEntry(IDockable undockme)
        {
            try
            {
                if ( null == undockme )
                {
                    return null;
                }
                if ( DockState.docked == undockme.State && false == undockme.AllowStateChange )
                {
                    return null;
                }
                
                ModelessForm mf = new ModelessForm(undockme,ViewMgr.Events);
              
                // Only the width and height of this rectangle are used; the position comes from
                // the cursor.
                Rectangle r = FigureUndockedRect(undockme);

                // Centres the window horizontally under the cursor, with the cursor halfway down
                // the caption. Example: cursor (500,300), width 400, caption height 16 gives a
                // top-left corner of (300,292).
                Point p = System.Windows.Forms.Cursor.Position;
                p.X -= (r.Width) / 2;
                p.Y -= SystemInformation.ToolWindowCaptionHeight / 2;

                mf.SetBounds(p.X,p.Y,r.Width,r.Height);
                 
                // The control fills the form, so the form's size set above decides the pane's
                // size.
                undockme.Ctrl.Dock = DockStyle.Fill;
                 
                // Closing through the caption box runs ModelessClosing, which removes the Undocked
                // entry without disposing the form.
                mf.Closing += new CancelEventHandler(ModelessClosing);

                _root.Winapp.AddOwnedForm(mf);
                mf.Show();
                // Added once the window exists: Mono leaves a control that already has a window
                // outside a parent that has none yet.
                mf.Controls.Add(undockme.Ctrl);

                DockEntry de = DockEntry.MakeDockEntry(this,undockme);
                de.MODELESS = mf;
                
                // adjustments in undocked state
                undockme.State = DockState.undocked;
                undockme.Enable( DockableToolbarEnable.dock );

                return de;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }
        
        /// <summary>
        /// True when the screen point falls in any inside region of the area; a null area or an
        /// error gives false.
        /// </summary>
        public bool ModelessCanDock( IDockArea dockarea, Point screen_source )
        {
            try
            {
                if ( null == dockarea )
                {
                    return false;
                }
                DockRegion r = dockarea.GetDockingRegion(screen_source);
                // GetDockingRegion returns flags; inside is the mask of the top, bottom and centre
                // regions, and a point in any one of them can dock.
                if ( 0 != ( r & DockRegion.inside ) )
                {
                    return true;
                }
                return false;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Returns the index of the first area, in list order, that would accept a dock at this
        /// screen point, or -1. Example: if areas 1 and 2 both accept the point, 1 is returned.
        /// </summary>
        public int DockableAreaIdx( Point screen_source )
        {
            try
            {
                for ( int i = 0; i < DockAreas.Count; i++ )
                {
                    IDockArea area = (IDockArea)DockAreas[i];
                    if ( ModelessCanDock( area, screen_source ) )
                    {
                        return i;
                    }
                }
                return -1;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return -1;
            }
        }        

        #endregion
        
        #region cruft

        /*
         *  This section redefines closing behavior
         *  for our modeless section containers 
         *  It is stupid that this is what it takes
         *  to get the desired behavior.
        */

        public void ModelessClosing(object o, CancelEventArgs cancel)
        {
            try
            {
                // The handler is attached only to ModelessForm instances in
                // MakeUndockedSectionEntry, which is what makes this cast hold.
                ModelessForm mf = (ModelessForm)o;
        
                // The form's Tag is mapped back to its entry; a form with no entry is left to
                // close normally.
                DockEntry de = DockEntry.EntryFromUndockedTag(this,mf.Tag);
                if ( null == de )
                {
                    return;
                }
                // The form is already closing, so it is not disposed here; the close is not
                // cancelled, so it goes ahead.
                HideUndocked(de,false);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        #endregion

        #region Focus Stuff
        
        /// <summary>
        /// Focuses the dockable itself, without choosing a tab.
        /// </summary>
        public void FocusDockable(IDockable focusme)
        {
            try
            {
                FocusDockable(focusme,-1);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Focuses the given tab index without selecting it; a negative index focuses the dockable.
        /// </summary>
        public void FocusDockable(IDockable focusme, int tabidx)
        {
            try
            {
                FocusDockable(focusme,tabidx,false);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }
        
        /// <summary>
        /// The control always gets focus first. A negative tabidx then focuses the dockable as a
        /// whole, while 0 or more focuses that tab and selects it when doselect is set.
        /// </summary>
        public void FocusDockable(IDockable focusme, int tabidx, bool doselect)
        {
            try
            {
                if ( null == focusme )
                {
                    return;
                }
                focusme.Ctrl.Focus();
                
                if ( tabidx < 0 )
                {
                    focusme.Focus();
                    return;
                }

                focusme.FocusTab(tabidx,doselect);

            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }
        }

        #endregion Focus Stuff


        #region Helpers
        
        /// <summary>
        /// Outer size for a floating window: the client size plus a caption and a frame. Example: a
        /// default of 300x200, a 16-pixel caption and a 4x4 frame border give 308x220, since the
        /// width gains two borders and the height gains one border plus the caption. On error a
        /// 100x100 rectangle is used.
        /// </summary>
        protected Rectangle FigureUndockedRect( IDockable s )
        {
            try
            {
                // The default size is refreshed and, when a tab gives one, replaces the control's
                // current size; otherwise the window keeps the size the section had when docked.
                s.UpdateDefaultRect();
                Rectangle bounds = s.Ctrl.Bounds;

                // A zero default height means no default was given, so the docked control's size
                // is kept.
                if ( s.DefaultRect.Height > 0 )
                {
                    bounds.Width = s.DefaultRect.Width;
                    bounds.Height = s.DefaultRect.Height;
                }
                bounds.Height += SystemInformation.ToolWindowCaptionHeight; 
                bounds.Height += SystemInformation.FrameBorderSize.Height;
                bounds.Width += SystemInformation.FrameBorderSize.Width * 2;
    
                return bounds;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return new Rectangle(0,0,100,100);
            }            
        }


        #endregion 
          

        #region Untab
        
        /// <summary>
        /// Moves a tab out of its dockable into a new floating dockable of its own. A tab with no
        /// dockable is left alone.
        /// </summary>
        public void Untab(ITab tab)
        {
            try
            {
                if ( null == tab )
                {
                    return;
                }

                //  pluck it from its present container
                
                if ( null == tab.Dockable )
                {
                    return;
                }
                tab.Dockable.RemoveTab(tab);
                
                // No area is passed, so the new dockable always floats.
                FreshDockable(tab);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
            }

        }
    
        #endregion 


        #region TabFactory wrappers

        //  technically, these two probably belong in the Factory class itself

        public ITab CreateTab( Type tab_type )
        {   
            try
            {
                return TabFactory.CreateTab(tab_type,this, ViewMgr);    
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
         }

        /// <summary>
        /// Builds a tab from its type-name string; the name is turned into a type by the view
        /// manager's root, so an unknown name gives null.
        /// </summary>
        public ITab CreateTab( string str_tab_type )
        {
            try
            {
                return TabFactory.CreateTab(this, ViewMgr, str_tab_type);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }

        
        #endregion

    } // eoc


    /// <summary>
    /// Builds tabs through reflection. Every tab type needs a public constructor taking
    /// (IDockManager, ViewMgrBase); types without one give null and a warning.
    /// </summary>
    public class TabFactory 
    {
        /// <summary>
        /// Cached constructor signature shared by every CreateTab call; it is built once on first
        /// use.
        /// </summary>
        protected static Type[] _tab_ctor;

        protected static Type[] TabCtor
        {
            get
            {
                if ( null == _tab_ctor )
                {
                    _tab_ctor = new Type[2];
                    _tab_ctor[0] = typeof(IDockManager);
                    _tab_ctor[1] = typeof(ViewMgrBase);
                }
                return _tab_ctor;
            }
        }
        
        /// <summary>
        /// Protected so that the static methods are used rather than instances.
        /// </summary>
        protected TabFactory()
        {
        }

        /// <summary>
        /// Turns the type string into a Type through viewmgr.Root. A null view manager, a null root
        /// or an unresolved name all lead to the same warning and a null result.
        /// </summary>
        public static ITab CreateTab( IDockManager dockmgr,
                                      ViewMgrBase viewmgr,
                                      string typestring )
        {            
            try
            {
                Type t = null;
                if ( null != viewmgr && null != viewmgr.Root )
                {
                    t = viewmgr.Root.StringToType(typestring);
                }
                if ( null == t )
                {
                    Diag.LogWarning("Trouble making new instance of " + typestring);
                    return null;
                }
                return CreateTab(t,dockmgr,viewmgr);
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Looks up the public instance constructor matching TabCtor and calls it with the dock
        /// manager and view manager in that order. A missing constructor gives a warning and null.
        /// An exception thrown by the constructor surfaces from Invoke, is logged, and also gives
        /// null.
        /// </summary>
        public static ITab CreateTab(Type t, IDockManager dockmgr , ViewMgrBase viewmgr)
        {
            try
            {
                if ( null == t )
                {
                    Diag.LogWarning("Null type passed to CreateTab()");
                    return null;
                }
                
                ConstructorInfo ctorinfo = t.GetConstructor(TabCtor);
                
                if ( null != ctorinfo )
                {
                    object[] args = new object[2];
                    args[0] = dockmgr;
                    args[1] = viewmgr;
                    ITab rv = (ITab)ctorinfo.Invoke(args);
                    if ( null != rv )
                    {                          
                        return rv;
                    }
                }
                Diag.LogWarning("Trouble making new instance of " + t.ToString());
                return null;
            }
            catch ( Exception e )
            {
                Diag.LogException(e);
                return null;
            }
        }



    } // eoc
    
 
}

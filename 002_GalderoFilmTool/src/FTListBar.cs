/*
 * Wraps a designer-built list bar as a view pane, labels its groups and items from resource
 * strings, and turns an item selection into a view event. Init must run first: it installs the
 * designer control as the pane's Ctrl and fills in the labels. Prep then hooks ItemSelected on the
 * inner list bar. When an item is picked, its Key is sent as the payload of
 * "ft_gridlist_setbehavior". That same key is also used as the item's resource key and image key.
 * Each handler logs its exceptions instead of rethrowing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinListBar;
using Galdero.Util;
using Galdero.FilmTool.Designer;

namespace Galdero.FilmTool
{
    public class FTListBar : ViewPaneWithEvents
    {
        private designer_viewbar _desctrl = null;
        /// <summary>
        /// Created on first access, so every later caller gets the same designer control and this
        /// getter never returns null.
        /// </summary>
        private designer_viewbar DesCtrl
        {
            get {
                if(_desctrl == null)
                    {_desctrl = new designer_viewbar();}
                return _desctrl;
            }
        }

        /// <summary>
        /// The designer's inner list bar; every group, item and selection event used here comes
        /// through it.
        /// </summary>
        private Infragistics.Win.UltraWinListBar.UltraListBar ListBar
        {
            get {
                if(DesCtrl == null) return null;
                return DesCtrl._LISTBAR;
            }
        }

        public FTListBar(ViewMgrBase mgr) : base(mgr)
        {
        }

        public void Init()
        {
            // Installs the designer control as the pane's control before sizing it and filling in
            // its labels and images.
            Ctrl  = DesCtrl;
            DesCtrl.Width = 75;
            ResetLang();
        }

        /// <summary>
        /// Selection changes sent to this pane are ignored; it only sends selections and never
        /// follows them.
        /// </summary>
        protected override void ChangeSel(ItemSel sel)
        {
        }

        public override void Prep()
        {
            try
            {
                base.Prep();
                // Runs after base.Prep. Each call adds another handler, so calling Prep twice
                // would fire every selection twice.
                ListBar.ItemSelected += new ItemEventHandler(ListBar_ItemSelected);
            }
            catch(System.Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void ResetLang()
        {
            try
            {
                if(ListBar==null) return;
                if(ListBar.Groups==null) return;
                // A missing or empty group collection leaves the bar untouched.
                if(ListBar.Groups.Count < 1) return;

                foreach(Infragistics.Win.UltraWinListBar.Group g in ListBar.Groups)
                {
                    if(g != null)
                    {
                        // Each group's Key is looked up as a resource string, so labels follow the
                        // current language. Items get both their text and their large image by
                        // their own key.
                        g.Text = Root.ResStr(g.Key);
                        foreach(Infragistics.Win.UltraWinListBar.Item i in g.Items)
                        {
                            if(i != null)
                            {
                                i.Text = Root.ResStr(i.Key);
                                i.Appearance.Image = UtilUI.GridListLargeImage(Root, i.Key);
                            }
                        }
                    }
                }
            }
            catch(System.Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Routed language-change command; its arguments are ignored and the whole bar is
        /// relabelled.
        /// </summary>
        public override void ResetLang(object o, CmdEventArgs cmd)
        {
            try
            {
                ResetLang();
            }
            catch(System.Exception e)
            {
                Diag.LogException(e);
            }
        }

        public override void ClearData(object o, CmdEventArgs cmd)
        {
        }

        public override void Refresh(object o, CmdEventArgs cmd)
        {
        }

        /// <summary>
        /// Sends out a cmd based on this Pane's key
        /// </summary>
        protected void FireCommandFromKey(string key)
        {
            try
            {
                // A null or empty key sends nothing.
                if(key==null || key.Length < 1) return;
                // For example, picking an item whose Key is "k" fires "ft_gridlist_setbehavior"
                // with "k" as the payload, tagged with this pane's ViewPaneInfo.
                ViewEvents.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior", key);
            }
            catch(System.Exception e)
            {
                Diag.LogException(e);
            }
        }

        protected void ListBar_ItemSelected(object sender, ItemEventArgs iea)
        {
            try
            {
                // An event with no item is dropped.
                if(iea==null) return;
                if(iea.Item==null) return;
                string key = iea.Item.Key;

                FireCommandFromKey(key);

            }
            catch(System.Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
} // end ns

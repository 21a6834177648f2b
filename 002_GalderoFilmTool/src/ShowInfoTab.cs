/*
 * Edits a single key/value item of type "t_metakeys_10" in a designer_keyval_edit control, with
 * one box for the key and one for the value. GridListTab selections reach SingleSel, which stores
 * the item in _curitem and snarfs it into the control; when nothing is selected, Defaults loads
 * the meta item for "ft_10_show_title" from UserItems. Snarf binds both boxes to the item's props.
 * If the key is null or has non-empty resource text, it then unbinds the key box, shows that text
 * and makes the box read-only. Init must run first, because DesCtrl is created there; all edit
 * menu actions are off.
 */
#region

using System;
using System.Windows.Forms;
using System.IO;
using Galdero.Util;
using SnarfOpts = Galdero.Util.SnarfOpts;
using ItemProps = Galdero.Util.ItemProps;
using ItemSel = Galdero.Util.ItemSel;
using Galdero.Util.Designer;

#endregion

namespace Galdero.FilmTool
{
    public class ShowInfoTab : Tab
    {
        /// <summary>
        /// Created in Init and exposed through DesCtrl; null before Init.
        /// </summary>
        protected designer_keyval_edit _desctrl = null;
        /// <summary>
        /// The selected metakey item; null until SingleSel or Defaults picks one, and reset to null
        /// by ClearData.
        /// </summary>
        protected Item _curitem = null;

        public ShowInfoTab(IDockManager dockmgr, ViewMgrBase mgr) :
            base(dockmgr, mgr) { }

        #region tabbed ctrl
        /// <summary>
        /// Ends with Refresh, which goes through ClearData, so a language change also drops the
        /// current item and disables the control.
        /// </summary>
        public void ResetLang()
        {
            try
            {
                SetLabelKey("ts_metakeys_label");
                SetImg("metakeys.bmp");
                SetContextMenu("fts_cm_showinfo");
                Snarf(SnarfOpts.ALL_WIDGETS);
                Refresh();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Forgets the item and forces the bindings to reset; because _curitem is null, Enable
        /// inside Snarf disables the control.
        /// </summary>
        public void ClearData()
        {
            try
            {
                _curitem = null;
                Snarf(SnarfOpts.RESET_BINDINGS_FORCED);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// A key counts as reserved when Root.ResStr returns non-empty text for it; that text is
        /// returned in disp. For an empty result, or if ResStr throws, the method returns false,
        /// and disp is null on a throw.
        /// </summary>
        protected bool IsReservedMetaKey(string key, out string disp)
        {
            disp = null;

            try
            {
                disp = Root.ResStr(key);
                if (disp == null || disp.Length < 1)
                    return false;

                return true;
            }
            catch (Exception x)
            {
                Diag.LogException(x);
                return false;
            }
        }

        public void Snarf(SnarfOpts opts)
        {
            try
            {
                Enable();

                ItemProps p = null;
                string key = null;
                
                if (_curitem != null)
                {
                    _curitem.AssureProps(Root, ViewMgr.SchemaDisp);
                    p = _curitem.Props;
                    key = _curitem.GetStringAttr
                        ("t_metakeys_10", "t_metakeys_10_key");
                }
    
                // The tag and ReadOnly are restored on every pass, because a previous reserved key
                // cleared the tag and locked the box; without this, a later ordinary key would
                // stay unbound and read-only.
                DesCtrl._TB_KEY.Tag = "t_metakeys_10_key";
                DesCtrl._TB_KEY.ReadOnly = false;
                
                // always clears..
                Snarfer.SnarfControl(Root, p, DesCtrl, opts | (SnarfOpts)(
                    SnarfOpts.DELAY_LIST_STUFF_FOR_UNBOUND_CONTROLS));
                
                // ..so this is after the snarf!
                string disp = null;
                // With no key, disp stays null, so the box is emptied and locked. With a reserved
                // key, the box shows the resource text instead of the raw key.
                if (key == null || IsReservedMetaKey(key, out disp))
                {
                    // Dropping the binding and the tag keeps the displayed text from being treated
                    // as the key attribute's value.
                    Snarfer.ClearBinding(DesCtrl._TB_KEY);
                    DesCtrl._TB_KEY.Tag = null;
                    DesCtrl._TB_KEY.Text = disp;
                    DesCtrl._TB_KEY.ReadOnly = true;
                }

            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Refreshing means clearing: the tab stays empty until the next selection or Defaults.
        /// </summary>
        public void Refresh()
        {
            try
            {
                ClearData();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Puts the cursor in the value box with its text selected, so typing replaces the value;
        /// does nothing before Init.
        /// </summary>
        public override void Focus()
        {
            try
            {
                if (DesCtrl == null)
                    return;
                DesCtrl._TB_VAL.Focus();
                DesCtrl._TB_VAL.SelectAll();
            }
            catch (Exception x) { Diag.LogException(x); }
        }
        #endregion tabbed ctrl

        #region editui
        /// <summary>
        /// The tags are set before the FOR_INIT snarf because they name the attributes each box is
        /// bound to. Defaults runs after the selection listener is registered, so a default item
        /// can be loaded at once, and Enable runs last to match the result.
        /// </summary>
        public override void Init()
        {
            try
            {
                // snarf this one specially
                _desctrl = new designer_keyval_edit();
                _desctrl._TB_KEY.Tag = "t_metakeys_10_key";
                _desctrl._TB_VAL.Tag = "t_metakeys_10_value";
                SetControl(_desctrl);
                Snarfer.SnarfControl(Root, null, _desctrl, 
                    SnarfOpts.FOR_INIT);
                ResetLang();
                ListenForSelByType(typeof(GridListTab));
                Defaults();
                Enable();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        public override void ResetLang(object o, CmdEventArgs cmd)
        {
            try
            {
                ResetLang();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        public override void ClearData(object o, CmdEventArgs cmd)
        {
            try
            {
                ClearData();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        public override void Refresh(object o, CmdEventArgs cmd)
        {
            try
            {
                Refresh();
            }
            catch (Exception x) { Diag.LogException(x); }
        }
        #endregion editui

        public void UpdateMetaKey()
        {
            try
            {
                Snarf(SnarfOpts.FOR_DISPLAY);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected void HandleMetaKeyChange()
        {
            try
            {
                Snarf(SnarfOpts.REFRESH_VALUES);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Only attribute changes on the item being shown, matched by GUID, refresh the boxes;
        /// changes to other items are ignored.
        /// </summary>
        protected override void HandleAttrChange(Item item, string key, string val)
        {
            try
            {
                if (item == null)
                    return;
                if (_curitem == null)
                    return;
                bool selected = false;
                if (_curitem.GUID.Equals(item.GUID))
                    selected = true;
                if (!selected)
                    return;
                HandleMetaKeyChange();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        public designer_keyval_edit DesCtrl
        {
            get { return _desctrl; }
        }

        #region item sel/enable

        protected override void ChangeSel(ItemSel sel)
        {
            try
            {
                FilterSingleSel(sel);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Acts only with a user document and no current item, so an existing selection is never
        /// replaced. The item goes through SingleSel, so it is used only if its type is
        /// "t_metakeys_10".
        /// </summary>
        protected void Defaults()
        {
            try
            {
                if (!HaveUserDoc)
                    return;

                if (_curitem != null)
                    return;
                Item i = UserItems.GetMetaAsItem(
                    "ft_10_show_title",
                    "ft_showinfo_10");
                if (i == null)
                    return;

                SingleSel(i);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected override void Defaults(object o, CmdEventArgs cmd)
        {
            try
            {
                Defaults();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Other item types and null are ignored and the current item is kept. After the display
        /// snarf, the value text is selected for quick overwrite.
        /// </summary>
        protected override void SingleSel(Item item)
        {
            try
            {
                if (item == null)
                    return;
                if (!item.ItemType.Equals("t_metakeys_10"))
                    return;
                _curitem = item;
                UpdateMetaKey();
                DesCtrl._TB_VAL.SelectAll();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Unlike the other methods this has no exception guard, and it assumes Ctrl was set by
        /// Init.
        /// </summary>
        public override void Enable()
        {
            if (_curitem == null)
            {
                Ctrl.Enabled = false;
                return;
            }
            Ctrl.Enabled = true;
        }
        #endregion item sel/enable

        #region Edit menu FTToolForm clipb stuff (most not implemented)
        /// <summary>
        /// No edit menu actions are offered: the Can methods report false with null menu text, and
        /// the action methods return null or do nothing.
        /// </summary>
        public override bool CanSelectAll()
        {
            return false;
        }

        public override bool CanAddNew(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanFindRef(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanModify(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanCut(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanCopy(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanPaste(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanDelete(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override Object AddNew(Object hint)
        {
            return null;
        }

        public override Object FindRef(Object hint)
        {
            return null;
        }

        public override Object Modify(Object hint)
        {
            return null;
        }

        public override IDataObject Cut()
        {
            try
            {
                return null;
            }
            catch (Exception x) { Diag.LogException(x); return null; }
        }

        public override IDataObject Copy()
        {
            try
            {
                return null;
            }
            catch (Exception x) { Diag.LogException(x); return null; }
        }

        public override void Paste(IDataObject obj)
        {
            ;
        }

        public override IDataObject Delete()
        {
            try
            {
                return null;
            }
            catch (Exception x) { Diag.LogException(x); return null; }
        }
        #endregion 

        /// <summary>
        /// Builds the command that reactivates the show info section when navigating back to this
        /// tab; logs and returns null if creation fails.
        /// </summary>
        public override CmdEventArgs GetNavCmd()
        {
            try
            {
                CmdEventArgs e = CmdEventArgs.Create(ViewPaneInfo,
                    "ft_section_activate",
                    "ft_activate_showinfo", true);

                return e;
            }
            catch (Exception x)
            {
                Diag.LogException(x);
                return null;
            }
        }
    }
}

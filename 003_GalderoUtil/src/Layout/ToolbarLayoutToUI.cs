/*
 * Builds Windows Forms toolbars from layout Info trees. Init indexes the children of one named
 * base Info by their ResText. CreateToolbar looks a toolbar up in that index, builds it with the
 * inherited Recurse_UI_item, then adds images through UtilUI.AddToolBarImagesFromResImg. The
 * CreateItem and PropToUI overrides choose by RecurseDepth: depth 0 is the toolbar and depth 1 its
 * buttons, while deeper levels create nothing and set no properties.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util.Layout
{
    public class ToolbarLayoutToUI : LayoutToUI
    {
        private Hash _str2tb = null; // string to toolbar info

        public ToolbarLayoutToUI(AppRoot root, InfoSetLayout l, CmdEvents ui_ev) : base(root, l, ui_ev)
        {
        }

        /// <summary>
        /// Must run before CreateToolbar, which returns null while _str2tb is unset. If the base
        /// info is not found, Init returns early and keeps any map built earlier; otherwise the map
        /// is rebuilt from scratch.
        /// </summary>
        public void Init(string baseinfo)
        {
            // set up the base info
            Info b = _layout.GetBaseInfo(baseinfo);
            if (null == b) {
                return;
            }
            _str2tb = new Hash();
            foreach (Info info in b.Items) {
                _str2tb.SafeSetObj(info.ResText, info);
            }
        }
        /// <summary>
        /// Returns null for a missing argument, an unknown toolbar name or a null built item. The
        /// cast relies on the depth-0 item being the ToolBarEx that CreateItem makes.
        /// </summary>
        public ToolBarEx CreateToolbar(ViewPaneInfo vpinfo, string strtb)
        {
            if (null == vpinfo) {
                return null;
            }
            if (null == strtb || strtb.Length < 1) {
                return null;
            }
            if (null == _str2tb) {
                return null;
            }
            Info info = (Info) _str2tb.SafeGetObj(strtb);
            if (null == info) {
                return null;
            }

            ToolBarEx ni = (ToolBarEx)Recurse_UI_item(vpinfo, info);

            if (null == ni) {
                return null;
            }

            UtilUI.AddToolBarImagesFromResImg(_root, ni);

            return ni;
        }

        protected override IRoutedUI CreateItem()
        {
            // abstract override
            switch (RecurseDepth) {
                case 0:
                    return new ToolBarEx();
                case 1:
                    return new ToolBarButtonEx();
                default:
                    return null;
            }
        }
        protected override void PropToUI(string key, string val, IRoutedUI ui)
        {
            // abstract override
            if (false == PropToUIValidArgs(key, val, ui)) {
                return;
            }

            switch (RecurseDepth) {
                case 0:
                    PropToTBUI(key, val, (ToolBarEx)ui);
                    break;
                case 1:
                    PropToTBBUTTONUI(key, val, (ToolBarButtonEx)ui);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Keys go to PropToControlUI first, and processing stops here when it reports them
        /// handled. Any other key must exactly name a ToolbarProps member. Unknown keys, and enum
        /// values that are not defined names, are ignored. Boolean values go through
        /// Convert.ToBoolean, which accepts True or False in any letter case and throws on other
        /// text.
        /// </summary>
        protected void PropToTBUI(string key, string val, ToolBarEx ui)
        {
            if (false == PropToUIValidArgs(key, val, ui)) {
                return;
            }

            // base attributes
            if (PropToControlUI(key, val, ui)) {
                return;
            }

            if (false == Enum.IsDefined(typeof(ToolbarProps), key)) {
                return;
            }
            ToolbarProps tp = (ToolbarProps)Enum.Parse(typeof(ToolbarProps), key);

            switch (tp) {
                case ToolbarProps.Appearance:
                    if (Enum.IsDefined(typeof(ToolBarAppearance), val)) {
                        ui.Appearance = (ToolBarAppearance) Enum.Parse(typeof(ToolBarAppearance), val);
                    }
                    break;
                case ToolbarProps.AutoSize:
                    ui.AutoSize = Convert.ToBoolean(val);
                    break;
                case ToolbarProps.BorderStyle:
                    if (Enum.IsDefined(typeof(BorderStyle), val)) {
                        ui.BorderStyle = (BorderStyle) Enum.Parse(typeof(BorderStyle), val);
                    }
                    break;
                case ToolbarProps.ButtonSize:
                    ui.ButtonSize = UtilUI.StringToSize(val);
                    break;
                case ToolbarProps.Divider:
                    ui.Divider = Convert.ToBoolean(val);
                    break;
                case ToolbarProps.DropDownArrows:
                    ui.DropDownArrows = Convert.ToBoolean(val);
                    break;
                case ToolbarProps.ShowToolTips:
                    ui.ShowToolTips = Convert.ToBoolean(val);
                    break;
                case ToolbarProps.TextAlign:
                    if (Enum.IsDefined(typeof(ToolBarTextAlign), val)) {
                        ui.TextAlign = (ToolBarTextAlign) Enum.Parse(typeof(ToolBarTextAlign), val);
                    }
                    break;
                case ToolbarProps.Wrappable:
                    ui.Wrappable = Convert.ToBoolean(val);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Unlike the toolbar path, button keys are matched against ToolbarButtonProps directly,
        /// without PropToControlUI. ToolTipText passes the value through _root.ResStr, while Tag
        /// stores the raw string. DropDownMenu is accepted as a key but has no effect.
        /// </summary>
        protected void PropToTBBUTTONUI(string key, string val, ToolBarButtonEx ui)
        {
            if (false == Enum.IsDefined(typeof(ToolbarButtonProps), key)) {
                return;
            }
            ToolbarButtonProps tbp = (ToolbarButtonProps)Enum.Parse(typeof(ToolbarButtonProps), key);

            switch (tbp) {
                case ToolbarButtonProps.Enabled:
                    ui.Enabled = Convert.ToBoolean(val);
                    break;
                case ToolbarButtonProps.PartialPush:
                    ui.PartialPush = Convert.ToBoolean(val);
                    break;
                case ToolbarButtonProps.Pushed:
                    ui.Pushed = Convert.ToBoolean(val);
                    break;
                case ToolbarButtonProps.Style:
                    if (Enum.IsDefined(typeof(ToolBarButtonStyle), val)) {
                        ui.Style = (ToolBarButtonStyle)Enum.Parse(typeof(ToolBarButtonStyle), val);
                    }
                    break;
                case ToolbarButtonProps.Tag:
                    ui.Tag = val;
                    break;
                case ToolbarButtonProps.ToolTipText:
                    ui.ToolTipText = _root.ResStr(val);
                    break;
                case ToolbarButtonProps.Visible:
                    ui.Visible = Convert.ToBoolean(val);
                    break;
                case ToolbarButtonProps.DropDownMenu:
                default:
                    break;
            }
        }
    }
}

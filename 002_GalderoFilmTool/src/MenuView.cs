/*
 * Handles the View menu's language command. It switches the root's culture to the chosen language
 * code, then fires ft_resetlang with that code through the view manager's event hub.
 */
using System;
using System.Windows.Forms;

using Galdero.Util;
using Galdero.Util.Layout;
using Galdero.Util.Doc;


namespace Galdero.FilmTool
{
    /// <summary>
    /// Summary description for MenuView.
    /// </summary>
    public class MenuView : ViewPane
    {
        public CmdEvents ViewEvents
        {
            get
            {
                if (ViewMgr == null)
                    return null;

                return ViewMgr.Events;
            }
        }

        public MenuView(ViewMgrBase mgr)
            : base(mgr)
        {
        }

        public void Prep()
        {
            try
            {
                ViewEvents.Subscribe("ft_view_language", new CmdEvents.UI_handler(this.ViewLanguage));
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void Init()
        {
            Ctrl = null;
        }

        public void ViewLanguage(Object o, CmdEventArgs cmd)
        {
            try
            {
                if (cmd == null)
                    return;

                string ignore1 = null;
                string xd1 = null;
                string langcode = null;
                // The language code is the second extra parameter of the command.
                LayoutToUI.GetExtraUIParams(cmd, out ignore1, out langcode, out xd1);

                // Both a missing code and "neutral" become the empty string, which is then passed
                // to both the culture switch and the reset event.
                if (langcode == null)
                    langcode = "";
                if (String.Equals(langcode, "neutral"))
                    langcode = "";

                if (Root == null || Root.Culture == null)
                    return;

                // The culture is switched before the reset event fires, so handlers of
                // ft_resetlang run under the new culture.
                Root.Culture.SafeSwitchCulture(langcode);

                if (ViewEvents == null)
                    return;

                ViewEvents.FireEvent(ViewPaneInfo, "ft_resetlang", langcode);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
}

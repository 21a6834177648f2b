/*
 * Handles the Help menu commands: the about box, the help contents and registration. Prep binds
 * the three command names on the view manager's event hub to their handlers. Like the other menu
 * panes, it owns no control of its own.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Galdero.Util;
using Galdero.Util.Layout;
using Galdero.Util.Doc;

namespace Galdero.FilmTool
{
    /// <summary>
    /// Summary description for MenuHelp.
    /// </summary>
    public class MenuHelp : ViewPane
    {
        public MenuHelp(ViewMgrBase mgr)
            : base(mgr)
        {
        }

        public CmdEvents ViewEvents
        {
            get
            {
                if (ViewMgr == null)
                    return null;

                return ViewMgr.Events;
            }
        }

        public void Prep()
        {
            try
            {
                ViewEvents.Subscribe("ft_help_about", new CmdEvents.UI_handler(this.HelpAbout));
                ViewEvents.Subscribe("ft_help_contents", new CmdEvents.UI_handler(this.HelpContents));
                ViewEvents.Subscribe("ft_help_register", new CmdEvents.UI_handler(this.HelpRegister));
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

        public void HelpAbout(Object o, CmdEventArgs cmd)
        {
            try
            {
                // The version label is filled from the root before Snarfer.SnarfForm processes the
                // form. The dialog is then shown modally, owned by the main window.
                Designer.designer_helpabout ha = new Galdero.FilmTool.Designer.designer_helpabout
                    ();
                ha._VERSION.Text = Root.GetVersionString();
                ha._VERSION.Tag = null;
                Snarfer.SnarfForm(Root, null, ha, (SnarfOpts)37593472);

                ha.ShowDialog(_root.Winapp);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void NoHelpFile()
        {
            try
            {
                ErrorDialog ed = new ErrorDialog(Root);

                string es = Root.ResStr("ts_no_help_file");
                // Falls back to a built-in message when the resource is missing; in either text,
                // {0} receives Root.HelpPath.
                if (es == null || es.Length < 1)
                    es = "*Cannot find help file.  Please ensure that the help file ({0}) exists.";

                string s = String.Format(es, Root.HelpPath);
                ed.Go(s);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void HelpContents(Object o, CmdEventArgs cmd)
        {
            try
            {
                string help = Root.HelpPath;

                // The file is checked first, so a missing help file produces an explanatory error
                // instead of a call to Help.ShowHelp.
                if (!File.Exists(help))
                {
                    NoHelpFile();
                    return;
                }

                Help.ShowHelp(Root.Winapp, help);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void HelpRegister(Object o, CmdEventArgs cmd)
        {
            try
            {
                // This opens the same registration dialog that MenuFile's save paths fall back to
                // when registration fails.
                RegApp ra = new RegApp(Root);
                ra.Go();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
}

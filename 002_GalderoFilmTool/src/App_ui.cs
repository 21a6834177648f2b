/*
 * Hosts the main application window. On load it hides the form and suspends layout, applies size
 * and icon, and prepares the user document. It then builds the menus, toolbars and panes through
 * ViewMgr and installs reports. Finally it shows the window and closes the splash screen. The
 * first document is either a new blank one or the boot file named by the root; a missing boot
 * file, or a load that reports errors, ends in a new blank document. Most methods catch and log
 * their own exceptions rather than letting them propagate.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinListBar;

using Galdero.Util;
using Galdero.Util.Report;

namespace Galdero.FilmTool
{
    public class App_ui : AppBase
    {
        /// <summary>
        /// Container for designer-created components; Dispose releases it only when it has been
        /// assigned.
        /// </summary>
        protected System.ComponentModel.IContainer components = null;

        public App_ui(AppRoot root)
        {
            try
            {
                _root = root;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Opens the first document. A boot file that no longer exists on disk is treated as no
        /// file, so the user gets a blank document instead of a load error.
        /// </summary>
        protected void FirstUserDoc()
        {
            try
            {
                Diag.LogLine("Entered FirstUserDoc...");

                string file = null;

                if (_root.HaveBootDoc)
                {
                    file = _root.BootDoc;
                    if (!File.Exists(file))
                        file = null;
                }

                if (file == null || file.Length < 1)
                {
                    // if the command-line didn't specify a file, then
                    // we will create a new blank document

                    LoadHelper.NewDocument(_root);
                }
                else
                {
                    // LoadWithErrDialog returns null on success. A non-null Hash holds the load
                    // errors, which are shown before falling back to a blank document, so a
                    // document is still in place after a failed load.
                    Hash h = LoadHelper.LoadWithErrDialog(_root, file, true);

                    if (h != null)
                    {
                        ErrorDialog ed = new ErrorDialog(_root);
                        ed.FileErr(h);

                        LoadHelper.NewDocument(_root);
                    }
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
            finally
            {
                Diag.LogLine("Exiting FirstUserDoc...");
            }
        }



        // we don't want to do app-wide initialization
        // until we are in onLoad...
        protected override void OnLoad(EventArgs ea)
        {
            try
            {
                base.OnLoad(ea);

                Diag.LogLine("Entered App_ui.OnLoad()");

                // With the form hidden and layout suspended, Defaults, SetIcon and ViewMgr can
                // build it up without a repaint at each step.
                Visible = false;
                SuspendLayout();

                Defaults();
                SetIcon();

                // This must run before ViewMgr.Init, which reads UserDoc.Items and UserDoc's
                // config counterpart.
                _root.DocMgr.InitUserDoc();

                _ui_intf = "t_standard";

                ViewMgr = new ViewMgr(_root, this);
                ViewMgr.Init
                    (
                    _root.DocMgr.UserDoc.Items,
                    _root.DocMgr.ConfigDoc.Items,
                    _menu_layout,
                    _contextmenu_layout,
                    _toolbar_layout,
                    _schemadisp_layout);

                // this can create a default report if need be
                InstalledReports.CreateFromInstalled(_root.DocMgr.ConfigDoc.Items, _root);
                
                // Without a boot file, the blank document is created while layout is still
                // suspended, so it is part of the first display. A boot file is instead loaded at
                // the very end, after the window is visible and the splash is closed.
                if (!_root.HaveBootDoc)
                {
                    // WinForms wants us to create a new document, which
                    // involves, initially, putting something on the display
                    // in layout...
                    FirstUserDoc();
                }

                Diag.LogLine("Calling ResumeLayout()");
                ResumeLayout(true);
                // DoEvents pumps pending window messages so the resumed layout is painted before
                // the form is made visible.
                System.Windows.Forms.Application.DoEvents();
                Diag.LogLine("Done calling ResumeLayout()");

                Diag.LogLine("Setting app visible");
                Visible = true;
                System.Windows.Forms.Application.DoEvents();
                Diag.LogLine("Done setting app visible");

                // The splash is closed only once the main window has been shown.
                Splash.Hide();
                System.Windows.Forms.Application.DoEvents();

                if (_root.HaveBootDoc)
                    FirstUserDoc();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
            finally
            {
                Diag.LogLine("Exiting App_ui.OnLoad()");
                // Runs in finally, so the elapsed time is logged whether loading finished or
                // threw.
                Diag.LogLineElapsed(_root, "...");
            }
        }

        public void UpdateCaption()
        {
            try
            {
                // The caption is built by the base class from the application-name resource key.
                base.UpdateCaption("ts_appname");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void Defaults()
        {
            try
            {
                // Base font scaling size and the initial client area of 760 by 457 pixels, applied
                // while the form is still hidden.
                AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                ClientSize = new System.Drawing.Size(760, 457);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        protected void SetIcon()
        {
            try
            {
                if (_root == null)
                    return;

                string rescode = "t_app.ico";
                // The icon comes from the culture's resources. If the key is missing or the object
                // is not an Icon, the form keeps its current icon.
                Icon ret = _root.Culture.GetObj(rescode) as Icon;
                if (ret == null)
                    return;

                Icon = ret;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose; with disposing false, control
            // goes straight to the base class.
            if (disposing)
                if (components != null)
                    components.Dispose();
            // call the Dispose on the parent 
            base.Dispose(disposing);
        }
    }
}

/*
 * Drives the main window's status bar. Text arrives through the ft_status command and from the
 * language-reset, clear-data and refresh events. Every idle event replaces the text with a cached
 * "ready" message, so any message stays only until the next idle. Init must create the bar before
 * any text is shown, because DoStatusText writes through SBAR, which is a cast of Ctrl.
 */
using System;
using System.Windows.Forms;


namespace Galdero.Util {
    /// <summary>
    /// A fake ViewPane that handles the status bar in the main window.
    ///
    /// It shows the status messages it is sent, and sets itself to ready
    /// when those messages are clear.
    ///
    /// Utility
    /// </summary>

    public class Status : ViewPaneWithEvents {

        /// <summary>
        /// The "ready" text, read from resources on the first empty message and cached. ResetLang
        /// clears it.
        /// </summary>
        private string _readymsg = null;

        public MainStatusBar SBAR {
            get {
                // Null if Init has not run. The cast throws if Ctrl holds a different control
                // type.
                return (MainStatusBar)Ctrl;
            }
        }

        public Status (ViewMgrBase mgr) : base (mgr) { }

        public override void Prep () {
            try {
                // All four subscriptions and the idle hook are registered here, so the pane reacts
                // only after Prep has been called.
                ViewEvents.Subscribe ("ft_status"     , new CmdEvents.UI_handler (HandleStatus));
                ViewEvents.Subscribe ("ft_resetlang"  , new CmdEvents.UI_handler (ResetLang));
                ViewEvents.Subscribe ("ft_clear_data" , new CmdEvents.UI_handler (ClearData));
                ViewEvents.Subscribe ("ft_refresh"    , new CmdEvents.UI_handler (Refresh));

                ViewEvents.AddIdleEvent (new EventHandler (IdleEvent));

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public void Init () {
            try {
                // Creates the bar only once; later calls keep the existing one.
                if (Ctrl == null) {
                    MainStatusBar sbar = new MainStatusBar ();
                    Ctrl = sbar;
                }
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        ////////////////////////////////////////////////////////
        // This is a stub-class for the API required by ViewMgrBase

        protected override void ChangeSel (ItemSel sel) {
        }

        public override void ResetLang (object o, CmdEventArgs cmd) {
            try {
                // Clearing the cache makes the next empty message reload the ready text in the
                // newly selected language.
                _readymsg = null;
                string s = Root.ResStr ("ts_status_resetlang");
                DoStatusText (s);
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public override void ClearData (object o, CmdEventArgs cmd) {
            try {
                string s = Root.ResStr ("ts_status_clearing");
                DoStatusText (s);
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public override void Refresh (object o, CmdEventArgs cmd) {
            try {
                string s = Root.ResStr ("ts_status_refresh");
                DoStatusText (s);
            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public void HandleStatus (object o, CmdEventArgs cmd) {
            try {
                if (cmd == null)
                    return;

                // The command parameter is the text to display. A null or empty parameter shows
                // the ready message.
                string s = cmd.Param;

                DoStatusText (s);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public void IdleEvent (object o, EventArgs ea) {
            try {
                // For example, after HandleStatus shows a message, the next idle passes null here
                // and the bar returns to the ready text.
                DoStatusText (null);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        protected void DoStatusText (string s) {
            try {
                if ((s == null) || (s.Length < 1)) {

                    // cache this
                    if (_readymsg == null) {
                        // Read once and then reused until ResetLang clears the cache.
                        _readymsg = _root.ResStr ("ts_status_ready");
                    }

                    s = _readymsg;
                }

                // Every path ends here. An exception from a missing or mistyped bar is logged, and
                // the text is not shown.
                SBAR.UpdateText (s);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }


    }

}

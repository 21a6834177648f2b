/*
 * Bottom-docked status bar with one sunken panel that stretches over the free width. The
 * StatusBarEx base paints that panel's text.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
    public class MainStatusBar : Galdero.Util.StatusBarEx
    {
        public MainStatusBar() : base()
        {
            Dock = DockStyle.Bottom;

            _report_text = new StatusBarPanelEx();
            _report_text.BorderStyle = StatusBarPanelBorderStyle.Sunken;
            _report_text.AutoSize = StatusBarPanelAutoSize.Spring;
            // StatusBarEx draws the text itself; the panel must not draw it a second time.
            _report_text.Style = StatusBarPanelStyle.OwnerDraw;

            ShowPanels = true;

            Panels.Add( _report_text );
        }

        public void UpdateText( string t )
        {
            // Text equal to the current panel text is not reassigned.
            if (string.Equals( t, _report_text.Text )) return;
            _report_text.Text = t;
        }

        protected StatusBarPanelEx _report_text;
    }
}

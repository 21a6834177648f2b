/*
 * Status bar panel subclass with no behavior beyond StatusBarPanel.
 */
using System.Windows.Forms;

namespace Galdero.Util
{
    public class StatusBarPanelEx : StatusBarPanel
    {
        public StatusBarPanelEx() : base()
        {
        }
    }
}

/*
 * MainMenu and ContextMenu subclasses with default constructors and no added behavior.
 */
using System.Windows.Forms;

namespace Galdero.Util
{
    using Galdero.Util.Win32;

    public class MainMenuEx : MainMenu
    {
        public MainMenuEx()
        {}
    }

    public class ContextMenuEx : ContextMenu
    {
        public ContextMenuEx()
        {
        }
    }
}

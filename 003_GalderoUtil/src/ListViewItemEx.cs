/*
 * Base list row carrying an associated Item and a removable flag, which CanDeleteHint checks. Its
 * ResetLang does nothing and is overridden by subclasses.
 */
using System.Windows.Forms;

namespace Galdero.Util
{
    public class ListViewItemEx : ListViewItem
    {
        public virtual void ResetLang()
        {}

        public bool IsRemovable
        {
            get { return _removable; }
            set { _removable = value; }
        }

        public Item AssocItem
        {
            get { return _assoc_item; }
            set { _assoc_item = value; }
        }

        protected bool     _removable    = true;
        protected Item      _assoc_item  = null;
    }
}

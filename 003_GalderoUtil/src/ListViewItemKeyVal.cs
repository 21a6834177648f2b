/*
 * List row holding a key in its main text and a value in one added subitem. The key is kept as a
 * resource key and shown as its localized text through the parent list's AppRoot, so ResetLang can
 * re-resolve it after a language change. Until the item has a parent with a Root, the accessors
 * return empty strings and ignore writes.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
    public class ListViewItemKeyVal : ListViewItemEx
    {
        public ListViewItemKeyVal( ListViewKeyVal parent, Item assoc_item )
        {
            Ctor( parent, assoc_item, "", "" );
        }

        public ListViewItemKeyVal( ListViewKeyVal parent, Item assoc_item, string key, string val )
        {
            Ctor( parent, assoc_item, key, val );
        }

        protected void Ctor( ListViewKeyVal parent, Item assoc_item, string key, string val )
        {
            // The parent and the value subitem must exist before Key and Val are assigned, because
            // ValidState checks both. With no parent or no Root, those setters do nothing.
            _parent         = parent;

            _subitem_val    = SubItems.Add( "" );

            Key             = key;
            Val             = val;

            AssocItem       = assoc_item;
        }

        protected bool ValidState
        {
            get
            {
                if (Root == null)           return false;
                if (Text == null)           return false;
                if (_subitem_val == null)        return false;
                if (_subitem_val.Text == null)  return false;
                return true;
            }
        }

        /// <summary>
        /// Returns the key.
        /// </summary>
        public string Key
        {
            get 
            {
                if (!ValidState) return "";
                // Returns the displayed, localized text; ResKey holds what was assigned.
                return Text;
            }
            set 
            {
                if (!ValidState) return;
                _reskey = value;

                // ResStrOrLiteral gives the localized text of a resource key, or the value
                // unchanged. A key that resolves to different text makes the row unremovable,
                // while a literal such as "abc" leaves the flag as it was. This setter never sets
                // the flag back to true.
                Text = Root.ResStrOrLiteral( value );

                if (!string.Equals(_reskey, Text))
                {
                    IsRemovable = false;   // Should probably not remove the header record, right?
                }
            }
        }

        public string ResKey
        {
            get { return _reskey; }
            // Assigning ResKey goes through Key, so the key is resolved and the removable flag
            // updated the same way.
            set { Key = value; }
        }

        /// <summary>
        /// Returns the value.
        /// </summary>
        public string Val
        {
            get 
            { 
                if (!ValidState) return "";
                return _subitem_val.Text;
            }
            set 
            {
                if (!ValidState) return;
                string v = value;
                // A null value is stored as an empty string.
                if (v == null) v = "";
                _subitem_val.Text = v; 
            }
        }

        // -----------------------------------------------------------
        protected ListViewKeyVal Parent
        {
            get { return _parent; }
        }

        // -----------------------------------------------------------
        protected AppRoot Root
        {
            get 
            { 
                if (_parent == null)       return null;
                return _parent.Root;
            }
        }

        public override void ResetLang()
        {
            try
            {
                if (Root == null) return;
                // Assigning the stored resource key again re-resolves it in the current language.
                Key = _reskey;
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        // -----------------------------------------------------------
        public string ComposeDisplayKeyValString()
        {
            return ComposeDisplayKeyValString( null );
        }

        public string ComposeDisplayKeyValString( string sep )
        {
            if (!ValidState) return "";
            return UtilMisc.ComposeKeyValOrEmpty( Key, Val, sep );
        }

        // -----------------------------------------------------------
        public string ComposeResKeyValString()
        {
            // Returns null instead of empty when the item has no parent Root; the default
            // separator is '='.
            if (!ValidState) return null;
            return ComposeResKeyValString( '=' );
        }

        public string ComposeResKeyValString( char sep )
        {
            if (!ValidState) return null;
            // Uses the stored resource key, not the displayed text that ComposeDisplayKeyValString
            // uses.
            return UtilMisc.ComposeKeyValString( _reskey, Val, sep );
        }

        // Data:
        protected ListViewKeyVal _parent;

        protected ListViewSubItem _subitem_val = null;

        protected string _reskey = null;
    }
}

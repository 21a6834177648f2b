namespace Galdero.Util
{
using System;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Helper class defines a Invoke method for a paste operation
/// with what semantics we don't know.  They are defined by the 
/// client method.  Do what you want, but make sure the 
/// attributes and external data are copied.
/// </summary>
public class PasteHelper
    {
    // Don't make one
    protected PasteHelper()
        {
        }

    /// <summary>
    /// Paste base for meta keys.<br/>
    /// Implementation.
    /// </summary>
    /// <param name="root">Application root object.</param>
    /// <param name="items">IDataStore object.</param>
    /// <param name="orig_item">The item to copy.</param>
    /// <param name="deep">DeepHash object.</param>
    public static bool t_metakeys_10_base(AppRoot root, IDataStore items
        , Item orig_item, DeepHash deep)
        {
        try {
            if (!CheckParams(root, items, orig_item, deep))
                {
                return (false);
                }
            return (true);
        } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (false);
        } // end catch
        }

    /// <summary>
    /// Paste base for contacts (also, i.e., senior and animal contacts).<br/>
    /// Implementation.
    /// </summary>
    /// <param name="root">Application root object.</param>
    /// <param name="items">IDataStore object.</param>
    /// <param name="orig_item">The item to copy.</param>
    /// <param name="deep">DeepHash object.</param>
    public static bool t_contact_10_base(AppRoot root, IDataStore items
        , Item orig_item, DeepHash deep)
        {
        try {
            if (!CheckParams(root, items, orig_item, deep))
                {
                return (false);
                }
            return (true);
        } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (false);
        } // end catch
        }

    // Sanity
    protected static bool CheckParams(AppRoot root, IDataStore items
        , Item orig_item, DeepHash deep)
        {
        try {
            if (root == null) {
                return (false);
            }
            if (items == null) {
                return (false);
            }
            if (orig_item == null) {
                return (false);
            }
            if (deep == null) {
                return (false);
            }
            return (true);
            } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (false);
            } // end catch
        } // end CheckParams

    /// PasteBase helper class
    protected static Type HelperClass = null;
    /// <summary>
    /// Set the helper class, which must have a public static bool 
    /// member to call, with the same name as the dynamic name 
    /// for an item type.<br/>
    /// Note that this object does not take ownership of the type.
    /// </summary>
    /// <param name="t">The helper class.</param>
    public static void SetHelperClass (Type t) 
        {
        HelperClass = t;
        }

    /// <summary>
    /// Primary invoker for all item types.<br/>
    /// Determine on a class member of the same name as a calculated 
    /// item type, if it is OK to paste.
    /// </summary>
    /// <param name="root">The application root object.</param>
    /// <param name="items">IDataStore object.  Which will probably 
    /// be the datastore that orig_item is a member of.</param>
    /// <param name="orig_item">Item to copy.  Will be found in 
    /// the indicated data store.</param>
    /// <param name="deep">DeepHash of the orig_item returned 
    /// by orig_item.CopyAttrs.</param>
    public static bool Invoke(AppRoot root, IDataStore items
        , Item orig_item, DeepHash deep)
        {
        try {
            // Init
            if (root == null) {
                return false;
            }
            if (items == null) {
                return false;
            }
            if (orig_item == null) {
                return false;
            }
            if (deep == null) {
                return false;
            }
            // A null HelperClass makes the inner Invoke refuse the paste.
            return (Invoke(HelperClass, root, items, orig_item, deep));
        } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (false);
        } // end catch
        } // end Invoke

    // Internal implementation
    protected static bool Invoke(Type t, AppRoot root, IDataStore items
        , Item orig_item, DeepHash deep)
        {
        try {
            // Init
            if (t == null) {
                return (false);
            }
            // The method name comes from the copied attributes, not from the item, so it reflects
            // the type recorded in the deep hash.
            string method = (string)deep.Get("t_common_10", "t_common_10_item_type");
            if (method == null || method.Length < 1) {
                Diag.LogWarning("Paste helper invoker:  Cannot determine item type for passed item");
                // An unknown item type or a helper with no matching method lets the paste go
                // ahead.
                return (true);
            }
            // Make method name
            MethodInfo m = t.GetMethod(method);
            if (m == null) {
                return (true);
            }
            object[] parms = new object[4];
            parms[0] = (object)root;
            parms[1] = (object)items;
            parms[2] = (object)orig_item;
            parms[3] = (object)deep;
            // Target methods must be public static, take (AppRoot, IDataStore, Item, DeepHash) and
            // return bool, or the call fails and the paste is refused.
            object o = m.Invoke(null, parms);
            bool ret = (bool)o;
            return (ret);
        } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (false);
        } // end catch
        } // end Invoke

    /// <summary>
    /// Paste multiple items in a grid, which may be a list 
    /// behavior object in a main view..<br/>
    /// Helper method.  Makes copies of selected item guids, using 
    /// Invoke, then tells the data store to make new items from 
    /// item elements in that collection of Invoke returns.  Then 
    /// it tells the grid to refresh using all the item guids 
    /// that were passed.
    /// </summary>
    /// <param name="root">The application root object.</param>
    /// <param name="behavior">The grid behavior object.  All 
    /// the guids are assumed to be coming from whatever the 
    /// item store maintainted by this object.</param>
    /// <param name="guids">Guids to refresh on completion.</param>
    public static bool PasteGridMultiSel(AppRoot root
        , IGridListBehavior behavior, string[] guids)
        {
        try 
            {
            // Some sanity
            if (root == null) {
                return (false);
            }
            if (behavior == null) {
                return (false);
            }
            if (guids == null || guids.Length < 1) {
                return (false);
            }
            // This is the list of guids to refresh
            string[] refresh = new string[guids.Length];
            // Get guids, etc.
            int i;
            for (i = 0; i < guids.Length; i++) {
                // Get it
                string guid = (string)guids[i];
                // Stuff it in
                refresh[i] = guid;
                // Get the item associated with that guid
                Item orig_item = behavior.FindItem(guid);
                // Bang out, continue to next, if bad
                if (orig_item == null) {
                    continue;
                }
                // If the item is removed, unremove it and go to next
                if (orig_item.Removed) {
                    orig_item.Removed = false;
                    // Next
                    continue;
                }
                // Get a deep hash of the contents
                DeepHash deep = orig_item.CopyAttrs();
                // Call evaluation func
                bool ok = PasteHelper.Invoke(root, behavior.DataStore, orig_item
                    , deep);
                if (!ok) {
                    continue;
                }
                // Okay, get a new item
                Item new_item = (Item)behavior.DataStore.NewItemFromDeepHash(deep);
                // Put it in the refresh grid
                if (new_item != null) {
                    // Replaces the original GUID with the copy's, so the refresh shows the new
                    // item in its place.
                    refresh[i] = new_item.GUID;
                }
            } // end for i

            // Refresh
            behavior.Refresh(refresh, true);
    	
            return (true);
            } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (false);
            } // end catch
        } // end PasteGridMultiSel


    } // end class PasteHelper
} // end namespace Util

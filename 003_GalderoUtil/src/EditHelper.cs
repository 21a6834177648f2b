namespace Galdero.Util
{
using System;
using System.Reflection;

/// <summary>
/// Helper class defines a Invoke method for item edit with
/// a bool return type, which may decide if it is OK to edit
/// an item.
/// </summary>
public class EditHelper
    {
    /// <summary>
    /// Calls a public static method of t named after the item's type, passing the item, and returns
    /// its bool. A missing type name or missing method means allowed (true); a null argument or any
    /// failure, including a non-bool return, means refused (false).
    /// </summary>
    public static bool Invoke (Type t, Item item)
        {
        try {
            if (t == null) {
                Diag.LogWarning("Null class type passed to EditHelper");
                return (false);
            }
            if (item == null) {
                Diag.LogWarning("Null item passed to EditHelper");
                return (false);
            }
            // Figure the item type
            string itype = item.ItemType;
            // If null or zero-length, item type, return true
            if (itype == null || itype.Length < 1) {
                return (true);
            }
            // Make method name
            MethodInfo m = t.GetMethod(itype);
            if (m == null) {
                return (true);
            }
            object[] parms = new object[1];
            parms[0] = (object)item;
            object o = m.Invoke(null, parms);
            bool ret = (bool)o;
            return (ret);
        } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (false);
        } // end catch
        }
    }
} // end namespace Util

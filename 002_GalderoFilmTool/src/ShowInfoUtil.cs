/*
 * Writes default show-info metadata into a data store under the "ft_showinfo_10" table. Parallel
 * arrays from str_ft_showinfo_ui give the keys and the resource keys, and each value is resolved
 * through AppRoot.ResStr and stored with SetMeta. A default currency code from the system's
 * current region is then added. Both methods return quietly on null input and log exceptions
 * through Diag.
 */
using System;
using System.Globalization;

using Galdero.Util;

namespace Galdero.FilmTool
{
    public class ShowInfoUtil
    {
        #region constructor
        // static only
        protected ShowInfoUtil()
        {
        }
        #endregion
        #region atrributes
        #endregion
        #region methods

        #region meta defaults
        public static void DefaultItems(IDataStore items, AppRoot root)
        {
            try
            {
                if (  items == null )
                    return;

                if (  root == null )
                    return;

                string[] default_keys = str_ft_showinfo_ui.ft_default_showinfo_keys;
                if ( default_keys == null || default_keys.Length < 1 )
                    return;

                string[] default_vals = str_ft_showinfo_ui.ft_default_showinfo_vals;
                if ( default_vals == null || default_vals.Length < 1 )
                    return;

                // Keys and values are paired by index, so arrays of different lengths would pair
                // the wrong entries; in that case nothing is written.
                if( default_keys.Length != default_vals.Length )
                {
                    Diag.LogWarning("Cannot create default show info metakeys, default key/vals are not synced");
                    return;
                }
                for (int i = 0; i < default_keys.Length; i++)
                {
                    string key = default_keys[i];
                    string val_key = default_vals[i];
                    string val = root.ResStr(val_key);
                    // A null resource lookup skips that key, but an empty string is still stored.
                    if ( key != null && key.Length >= 1 && val != null )
                    {
                        items.SetMeta(key, val, 
                            "ft_showinfo_10");
                    }
                }
                SetDefaultCurrency(items, root);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
            }
        }

        public static void SetDefaultCurrency(IDataStore items, AppRoot root)
        {
            try
            {
                if (  items == null )
                    return;

                if (  root == null )
                    return;
                // RegionInfo.CurrentRegion follows the machine's regional settings, such as "USD"
                // for the United States; the code is stored only if UtilCurrency.IsCode accepts
                // it.
                string default_currency = RegionInfo.CurrentRegion.ISOCurrencySymbol;
                if ( !UtilCurrency.IsCode(default_currency) )
                    return;

                items.SetMeta("ft_10_default_currency",
                    default_currency, "ft_showinfo_10");
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
            }
        }
        #endregion

        #endregion
    }
}

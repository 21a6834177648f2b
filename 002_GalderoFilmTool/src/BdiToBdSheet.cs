/*
 * Builds once, caches and queries a reverse index from breakdown items to the breakdown sheets
 * that hold them. AssureBdiToBdSheetMapping computes the index with BackMapping.CalcBackList and
 * leaves it in the caller's cache hash under a fixed key; later calls see the key and return at
 * once. The getters read the index back as a DeepHash and take the sub-hash for one item's GUID,
 * whose keys the rest of the class uses as sheet GUIDs. The upper helpers turn those GUIDs into
 * arrays, sorted packed attribute strings or location names. Each method catches exceptions, logs
 * them through Diag and returns null or nothing instead.
 */
using System;
using System.Collections;

using Galdero.Util;

namespace Galdero.FilmTool
{
	/// <summary>
	/// A reverse mapping from BDIs to their container BDSHEETs
	/// </summary>
    public class BdiToBdSheet : BackMapping
    {
        protected BdiToBdSheet()
        {
            // protects default ctor
        }

        /// <summary>
        /// Cache key shared by the Assure and Get methods, so both must be given the same cache
        /// hash for a lookup to find what was built.
        /// </summary>
        protected const string BdiToBdSheetKey = "BdiToBdSheetKey";
        
        public static void AssureBdiToBdSheetMapping(Galdero.Util.Hash cache, Galdero.Util.IDataStore items)
        {
            try
            {
                if (null == cache)
                {
                    return;
                }
                if (null == items)
                {
                    return;
                }

                // Once the key is present the mapping is never rebuilt here, so item changes made
                // after the first call are not seen unless the key is taken out of the cache.
                if (cache.Contains(BdiToBdSheetKey))
                {
                    return;
                }

                // Hands CalcBackList the sheet table and its item-bag attribute as the forward
                // links to invert. The getters then expect the result in the cache under
                // BdiToBdSheetKey.
                BackMapping.CalcBackList(cache, items, BdiToBdSheetKey, "ft_bdsheet_10", "ft_bdsheet_10_list_sheet_10_itembag");
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return;
            }
        }

        public static Galdero.Util.DeepHash GetBdiToBdSheetMapping(Galdero.Util.Hash cache, Galdero.Util.IDataStore items)
        {
            try
            {
                if (null == cache)
                {
                    return null;
                }

                AssureBdiToBdSheetMapping(cache, items);

                // The 'as' cast gives null if nothing was stored, for example when items was null
                // and Assure returned early, or if the stored object is not a DeepHash.
                return cache.SafeGetObj(BdiToBdSheetKey) as Galdero.Util.DeepHash;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static Galdero.Util.Hash GetBdiToBdSheetMapping(Galdero.Util.Hash cache, Galdero.Util.IDataStore items, Galdero.Util.Item bdi)
        {
            try
            {
                if (null == bdi)
                {
                    return null;
                }

                Galdero.Util.DeepHash full = GetBdiToBdSheetMapping(cache, items);
                if (null == full)
                {
                    return null;
                }

                // The sub-hash for this item's GUID holds one key per containing sheet.
                Galdero.Util.Hash backRefs = full.GetSubKeys(bdi.GUID);
                return backRefs;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string[] BdsheetsContainingBdi(Galdero.Util.Hash cache, Galdero.Util.IDataStore items, Galdero.Util.Item bdi)
        {
            try
            {
                if (null == cache)
                {
                    return null;
                }
                if (null == items)
                {
                    return null;
                }

                Galdero.Util.Hash backRefs = GetBdiToBdSheetMapping(cache, items, bdi);
                if (null == backRefs)
                {
                    return null;
                }

                // An empty sub-hash is reported as null, the same as a missing mapping, so callers
                // need only one test.
                if (backRefs.Count < 1)
                {
                    return null;
                }

                // The array is sized to the hash's count and filled with its string keys, in
                // whatever order the hash yields them.
                string[] sheets = new string[backRefs.Count];
                backRefs.CopyStringKeysTo(sheets, 0);
                return sheets;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string BdsheetsContainingBdi_ValsSortedPacked(Galdero.Util.Hash cache, Galdero.Util.IDataStore items, Galdero.Util.Item bdi, string str_table, string str_attrkey)
        {
            try
            {
                // Overload that uses the default comparer for the sort.
                IComparer comparer = UtilMisc.DefaultComparer();
                return BdsheetsContainingBdi_ValsSortedPacked(cache, items, bdi, str_table, str_attrkey, comparer);
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }


        public static string BdsheetsContainingBdi_ValsSortedPacked(Galdero.Util.Hash cache, Galdero.Util.IDataStore items, Galdero.Util.Item bdi, string str_table, string str_attrkey, IComparer comparer)
        {
            try
            {
                string[] vals = BdsheetsContainingBdi_StringAttrVals(cache, items, bdi, str_table, str_attrkey);
                // No sheets or no values gives an empty string rather than null, so a null return
                // from this method comes only from the catch path or from ExplodeSortPack.
                if (null == vals || vals.Length < 1)
                {
                    return "";
                }
                string packed = UtilMisc.ExplodeSortPack(vals, comparer);
                return packed;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string[] BdsheetsContainingBdi_StringAttrVals(Galdero.Util.Hash cache, Galdero.Util.IDataStore items, Galdero.Util.Item bdi, string str_table, string str_attrkey)
        {
            try
            {
                if (null == cache)
                {
                    return null;
                }
                if (null == items)
                {
                    return null;
                }
                if (null == bdi)
                {
                    return null;
                }

                string[] sheets = BdsheetsContainingBdi(cache, items, bdi);
                if (null == sheets || sheets.Length < 1)
                {
                    return null;
                }

                // Reads the str_attrkey attribute of table str_table from each sheet GUID, giving
                // one value list for all containing sheets.
                string[] vals = items.StringAttrValsFromGuids(
                                sheets,
                                str_table,
                                str_attrkey);

                return vals;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string LocationList(Galdero.Util.Hash cache, Galdero.Util.IDataStore items, Galdero.Util.Item bdi)
        {
            try
            {
                StringBag locs = LocationListAsBag(cache, items, bdi);
                if (null == locs || locs.Count < 1)
                {
                    return null;
                }
                // The names are joined in sorted order with commas; an item in no sheet, or with
                // no named locations, yields null instead.
                string locstr = locs.ToSortedCommaString();
                return locstr;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static Galdero.Util.StringBag LocationListAsBag(Galdero.Util.Hash cache, Galdero.Util.IDataStore items, Galdero.Util.Item bdi)
        {
            try
            {
                if (null == cache)
                {
                    return null;
                }

                if (null == items)
                {
                    return null;
                }

                if (null == bdi)
                {
                    return null;
                }

                // Each sheet GUID is followed through its location link, and only non-empty
                // location names are added to the bag.
                string[] bdsheetguids = BdsheetsContainingBdi(cache, items, bdi);
                if (null == bdsheetguids || bdsheetguids.Length < 1)
                {
                    return null;
                }

                StringBag locs = new StringBag();
                foreach (string sheetguid in bdsheetguids)
                {
                    Item sheet = items.GetItem(sheetguid);
                    Item loc = sheet.GetLink("ft_bdsheet_10", "guid_bdsheet_10_location");
                    if (null != loc)
                    {
                        string locname = loc.GetStringAttr("t_location_10", "t_location_10_name");
                        if (null != locname && locname.Length >= 1)
                        {
                            locs.Put(locname);
                        }
                    }
                }

                return locs;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }
    }
}

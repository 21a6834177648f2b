using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Galdero.Util;

namespace Galdero.FilmTool
{
	/// <summary>
	/// This is a static class that manages our BD Cat items
	/// </summary>
	public class BDCat
	{
		//===========================================
		//  boilerplate and construction section
		//===========================================
		
		/// <summary>
		/// The protected constructor prevents instantiation of this class
		/// </summary>
		protected BDCat()
		{
			// The try block is empty; the constructor exists only to block outside instantiation.
			// Every member is static.
			try
			{
			}
            catch (Exception e) { Diag.LogException(e); }
		}
		
		//===========================================
		//  actual class member code begins here
		//===========================================

        /// <summary>
        /// This retrieves the built-in categories in the default
        /// order to be used. The collection should match the available
        /// resource strings defined in the resource manager
        /// used by the AppRoot
        /// </summary>
        public static string[] DefaultBDCategories(AppRoot root)
        {
            try
            {
                // first try the setting for the list
                string[] k = UtilMisc.GetStrArrSetting("ftset_defaultbdcatlist", root);
                if (k == null || k.Length < 1)
                {
                    // if there's no setting for that any more, just use our
                    // little built-in list.
                    Diag.LogLine("BDCat:  Couldn't find default BD categories!");
                    // This is a fallback used when the setting is missing or empty. Its keys must
                    // match resource strings, and "ft_cat_cast" must stay in it for
                    // FindCastCategory to work. The order here is the order in which categories
                    // are seeded.
                    String list = "ft_cat_cast,ft_cat_extras,ft_cat_stunts,ft_cat_vehicles,ft_cat_props,ft_cat_fx,ft_cat_costumes" +
                        ",ft_cat_makeup,ft_cat_animals,ft_cat_music,ft_cat_sound,ft_cat_setdressing,ft_cat_greenery" +
                        ",ft_cat_specialequip,ft_cat_security,ft_cat_labor,ft_cat_shot,ft_cat_opticalfx,ft_cat_mechfx" +
                        ",ft_cat_compfx,ft_cat_misc,ft_cat_notes,ft_cat_uncategorized";
                    // Extra spacing around the commas does not produce keys with stray whitespace.
                    k = UtilMisc.TrimAndSplitComma(list);
                }
                return k;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Prepopulates a list of cats into the datastore items list
        /// </summary>
        public static void DefaultItems(IDataStore items, AppRoot root)
        {
            try
            {
                // Seeding is skipped silently, with nothing logged, when any input is missing.
                if (items == null || root == null || root.Culture == null)
                {
                    return;
                }
                // The utility culture has to be set before seeding, since the default list and
                // display strings come from culture-dependent settings and resources.
                UtilMisc.Init(root.Culture);
                BDCat.SetupBDCat(items, root);
            }
            catch (Exception e) { Diag.LogException(e); }
        }

        /// <summary>
        /// Called from DefaultItems to seed the datastore with
        /// one item for each of the default categories.
        /// </summary>
        public static void SetupBDCat(IDataStore items, AppRoot root)
        {
            try
            {
                string[] cats = BDCat.DefaultBDCategories(root);
                // If DefaultBDCategories fails it returns null; the foreach then throws, and the
                // exception is logged, so nothing is seeded. Each category is seeded once per
                // call, so calling this twice seeds duplicates.
                foreach (string one_cat in cats)
                {
                    NewDefaultBDCatItem(items, one_cat, root);
                }
            }
            catch (Exception e) { Diag.LogException(e); }
        }

        public static Item NewDefaultBDCatItem(IDataStore items, string cat, AppRoot root)
        {
            try
            {
                DeepHash output = NewDefaultBDCatHash(root, cat);
                Item one = items.NewItemFromDeepHash(output);
                return one;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        public static DeepHash NewDefaultBDCatHash(AppRoot root, string bdcat)
        {
            try
            {
                // check for null input; nothing to do
                if (bdcat == null || bdcat.Length < 1)
                    return null;

                DeepHash output = new DeepHash();
                output.Set("t_common_10", "t_common_10_item_type", "ft_bdcat_10");
                // This datastore is only tested for null and is not used further. The hash is
                // built without touching it, and the caller decides which store receives the hash.
                // If it is null, only the item type is set.
                IDataStore items = root.DocMgr.UserDoc.Items;
                if (items == null)
                    return output;
                // The display text is only checked for existence here; the stored category is the
                // resource key itself. This keeps lookups by key, such as BdcatItemFromKey,
                // independent of the UI language.
                string display_string = root.ResStr(bdcat);
                if (display_string == null || display_string.Length < 1)
                {
                    Diag.LogWarning("Can't find display text for default bd category");
                    display_string = bdcat;
                }
                output.Set("ft_bdcat_10", "ft_bdcat_10_category", bdcat);
                // Default categories are flagged true and made read-only, so the custom-category
                // queries (which search for false) never count them.
                output.Set("ft_bdcat_10", "ft_bdcat_10_is_default_category", true);
                output.Set("t_common_10", "t_common_10_isreadonly", true);

                // ok, tweak the standard fields for special default cats
                if (bdcat.Equals("ft_cat_cast"))
                {
                    // ok, set cast to these default options:
                    string opts = BDCat.ActorDropPickupDefaultOpts(root);
                    output.Set("t_common_10", "t_common_10_opts", opts);
                }
                return output;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// This returns a string containing actor opts that are the "default"
        /// on new PC's:  tracking on the day-out-of-days, showing held days,
        /// and using drop/pickup logic
        /// </summary>
        public static string ActorDropPickupDefaultOpts(AppRoot root)
        {
            try
            {
                StringBuilder fo = new StringBuilder();
                // Each option is appended as its bool's ToString, so the stored text is "True".
                Opts.Append(fo, "ft_skedopts_trackonboard_bool", true.ToString());
                Opts.Append(fo, "ft_skedopts_allowhelddays_bool", true.ToString());
                Opts.Append(fo, "ft_skedopts_droppickup_bool", true.ToString());
                return fo.ToString();
            }
            catch (Exception e) { Diag.LogException(e); return ""; }
        }

        /// <summary>
        /// Tries to create and return a custom cat hash, using the default
        /// resource ("Custom") and an optional ordinal appended to the value for uniqueness
        /// </summary>
        /// <returns>A hash suitable for passing to items.NewItemFromDeepHash(), so
        /// that it gets filled in and posted to the datastore</returns>
        public static DeepHash NewCustomBDCat(AppRoot root, IDataStore items)
        {
            try
            {
                if (root == null)
                    return null;
                if (items == null)
                    return null;
                string basename = root.ResStr("fts_cat_defname");
                if (basename == null || basename.Length < 1)
                    basename = "Custom";
                // The number is one more than the current count of custom categories. With 2
                // custom categories stored, the new one is named from basename with 3. Because it
                // is derived from a count, deleting a category can make a later name repeat an
                // existing one.
                int numbering = CustomBDCatCount(items);
                ++numbering;
                // numbering is always at least 1 here, unless the count somehow wraps around at
                // int.MaxValue.
                if (numbering > 0)
                    basename = UtilMisc.ComposeNumberedStr(basename, numbering);
                DeepHash output = new DeepHash();
                output.Set("t_common_10", "t_common_10_item_type", "ft_bdcat_10");
                output.Set("ft_bdcat_10", "ft_bdcat_10_category", basename);
                // Storing false is what makes CustomBDCatCount and GetCustomCategories find this
                // item. Those two search for exactly this key and value.
                output.Set("ft_bdcat_10", "ft_bdcat_10_is_default_category", false);
                return output;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Returns the count of non-default (custom) categories stored
        /// </summary>
        public static int CustomBDCatCount(IDataStore items)
        {
            try
            {
                if (items == null)
                    return 0;
                ArrayList qualifying_items = items.FindItems_ByAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_is_default_category", false);
                if (qualifying_items == null)
                    return 0;
                return qualifying_items.Count;
            }
            catch (Exception e) { Diag.LogException(e); return 0; }
        }

        /// <summary>
        /// Returns an array of Items that are user-defined custom categories
        /// </summary>
        public static ArrayList GetCustomCategories(IDataStore items)
        {
            try
            {
                // Iterate through the attribute values
                if (items == null)
                    return null;
                ArrayList qualifying_items = items.FindItems_ByAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_is_default_category", false);
                if (qualifying_items == null)
                    return null;
                // An empty match gives null, not an empty list, so callers must test for null
                // only.
                if (qualifying_items.Count < 1)
                    return null;
                ArrayList output = new ArrayList();
                // The search returns guids rather than Items, so each guid is resolved here. Empty
                // or stale guids are dropped, which means the result can be shorter than
                // CustomBDCatCount.
                foreach (string one in qualifying_items)
                {
                    if (one == null || one.Length < 1)
                        continue;
                    Item t = items.GetItem(one);
                    if (t != null)
                        output.Add(t);
                }
                return output;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Returns true if one of our custom category Items has at least
        /// one BDI Item that's displayable
        /// </summary>
        public static bool HasDisplayableItems(Item item)
        {
            try
            {
                if (item == null)
                    return false;
                if (! string.Equals(item.ItemType, "ft_bdcat_10"))
                    return false;
                IDataStore items = item.Container;
                // Children are found by their parent-category guid attribute. The search stops at
                // the first displayable child.
                ArrayList chld = items.FindItems_ByAttrKeyVal("ft_bdi_10", "guid_bdi_10_parentcat", item.GUID);
                if (chld == null)
                    return false;
                if (chld.Count < 1)
                    return false;
                foreach (string one in chld)
                {
                    Item offspring = items.GetItem(one);
                    if (offspring != null && offspring.DisplayableHint)
                        return true;
                }
                return false;
            }
            catch (Exception e) { Diag.LogException(e); return false; }
        }

        /// <summary>
        /// From a BD Category string like "ft_cat_cast", it finds the cat item
        /// we set up in the DefaultItems code above.  Hitting this straight from
        /// pure resource strings is wobbly due to language issues, so we promote
        /// the strings from language-variable resource strings into in-app strings
        /// that are intended not to be re-translated.
        /// </summary>
        public static Item BdcatItemFromKey(IDataStore items, string bdcat_key)
        {
            try
            {
                if (items == null)
                    return null;
                if (bdcat_key == null || bdcat_key.Length < 1)
                    return null;
                // The category key must be unique among category items for this lookup to resolve
                // to one guid.
                string guid = items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_category", bdcat_key);
                return items.GetItem(guid);
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Given a known key for a cat, this finds all our child items
        /// </summary>
        public static ArrayList BdiGuidsFromBdcatKey(IDataStore items, string bdcat_key)
        {
            try
            {
                if (items == null)
                    return null;
                Item bdcat_item = BdcatItemFromKey(items, bdcat_key);
                if (bdcat_item == null)
                    return null;
                return BdiGuidsFromBdcatGuid(items, bdcat_item.GUID);
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Given a known guid for the cat item, this finds all our child items
        /// </summary>
        public static ArrayList BdiGuidsFromBdcatGuid(IDataStore items, string bdcat_item_guid)
        {
            try
            {
                if (items == null)
                    return null;
                if (bdcat_item_guid == null || bdcat_item_guid.Length < 1)
                    return null;
                ArrayList guids = items.FindItems_ByAttrKeyVal("ft_bdi_10", "guid_bdi_10_parentcat", bdcat_item_guid);
                return guids;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary> 
        /// Given a list of items (such as thos returned by BdiGuidsFromBdcatGuid),
        /// this function returns an ArrayList containing only those items that have
        /// the same parent category as the one specified. Pass onlydisplayable as true
        /// if you only want displayable items returned.
        /// </summary>
        public static ArrayList FilterByBdcat(ArrayList bdis, Item bdcat_item, bool onlydisplayable)
        {
            try
            {
                if (bdis == null || bdis.Count < 1)
                    return null;
                if (bdcat_item == null)
                    return null;
                string guid = bdcat_item.GUID;
                IDataStore items = bdcat_item.Container;
                if (items == null)
                    return null;
                ArrayList output = new ArrayList();
                foreach (string s in bdis)
                {
                    Item one = items.GetItem(s);
                    if (one != null && string.Equals(one.ItemType, "ft_bdi_10"))
                    {
                        string item_guid = one.GetStringAttr(
                            "ft_bdi_10", "guid_bdi_10_parentcat");
                        // item_guid is not checked for null. A bdi with no parent attribute would
                        // throw here and make the whole call return null.
                        if (item_guid.Equals(guid))
                        {
                            if (onlydisplayable == false || one.DisplayableHint)
                                output.Add(s);
                        }
                    }
                }
                // An empty result is returned as null, not as an empty list.
                if (output.Count < 1)
                    return null;
                return output;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Given a list of items (or a string bag of guids of items),
        /// this organizes the result into a nested structure: for each
        /// BD Category (as a parent node), there is a list of BDI GUIDs.
        /// It returns that structure as a Hash.
        /// </summary>
        public static DeepHash Partition(IDataStore items, StringBag bdis)
        {
            try
            {
                if (items == null)
                    return null;
                if (bdis == null || bdis.Count < 1)
                    return null;
                // Delegates to the array overload, so both entry points share the same rules for
                // empty input and unlinked items.
                return Partition(items, bdis.GetValues());
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Given a list of items (or a string bag of guids of items),
        /// this organizes the result into a nested structure: for each
        /// BD Category (as a parent node), there is a list of BDI GUIDs.
        /// It returns that structure as a Hash.
        /// </summary>
        public static DeepHash Partition(IDataStore items, string[] bdis)
        {
            try
            {
                if (items == null)
                    return null;
                if (bdis == null || bdis.Length < 1)
                    return null;
                DeepHash partition = new DeepHash();
                foreach (string s in bdis)
                {
                    Item one = items.GetItem(s);
                    if (one != null)
                    {
                        // find "bd cat" item for this item
                        Item bdcat_item = one.GetLink("ft_bdi_10", "guid_bdi_10_parentcat");
                        if (bdcat_item != null)
                        {
                            // The nested hash maps each category guid to a set of bdi guids, each
                            // set to true. A duplicate guid in the input just sets the same entry
                            // again. Items that are missing, or that have no linked category, are
                            // left out.
                            partition.Set(bdcat_item.GUID, s, true);
                        }
                    }
                }
                return partition;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Given a hash from a BD Category to a set of BDIs for that category, this returns a string
        /// which artifacts that partition in a user-friendly way.  The display value for
        /// each category becomes the left-hand-side (when comparer is null, these are alphabetized),
        /// and the sorted items in that category become the right-hand-side, where they are
        /// sorted by their normal display strings, (so actors are sorted by number, not name).
        /// </summary>
        public static string ExplodeSortPack(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo,
            IDataStore items, DeepHash partition)
        {
            try
            {
                if (root == null)
                    return null;
                if (dispinfo == null)
                    return null;
                if (items == null)
                    return null;
                if (partition == null)
                    return null;

                // two different sortings to do here.  The topmost list is pairs of strings -- "category-name: sorted list of items in that category, separated by commas"
                // These are sorted by the category-name part.  The contents of the second list are sorted within themselves.
                System.Collections.IDictionaryEnumerator e = partition.GetDictEnumerator();
                // A null enumerator yields null, matching the other failure returns.
                if (e == null)
                    return null;
                // first, iterate thru the set of categories
                ArrayList ar2 = new ArrayList();
                while (e.MoveNext())
                {
                    string guid = e.Key as string;
                    if (guid == null || guid.Length < 1)
                        continue;
                    // note that this check doesn't actually ensure that the guid is an existing category item or not...
                    Hash h = e.Value as Hash;
                    if (h == null)
                        continue;
                    if (h.Count < 1)
                        continue;
                    // now, iterate thru the item guids that make up this category:
                    string[] bdis = h.HashKeysAsStrings();
                    if (bdis == null || bdis.Length < 1)
                        continue;
                    string[] disp_strs = new string[bdis.Length];
                    for (int i = 0; i < bdis.Length; ++i)
                    {
                        // Missing or blank items stay "" rather than null, so the array handed to
                        // the sorter never has null entries.
                        disp_strs[i] = "";
                        Item bdi = items.GetItem(bdis[i]);
                        if (bdi == null)
                            continue;
                        string s = bdi.Display(root, dispinfo);
                        if (s == null || s.Length < 1)
                            continue;
                        disp_strs[i] = s;
                    }
                    // Categories whose items all fail to display yield nothing and are skipped, so
                    // no "Name: " line appears with an empty list.
                    string sorted_bdis = UtilMisc.ExplodeSortPack(disp_strs);
                    if (sorted_bdis == null || sorted_bdis.Length < 1)
                        continue;
                    // ok, they're sorted; look up the category item for a display string:
                    Item bdcat = items.GetItem(guid);
                    if (bdcat == null)
                        continue;
                    string cat_disp_str = bdcat.Display(root, dispinfo);
                    if (cat_disp_str == null || cat_disp_str.Length < 1)
                        continue;
                    // now, we have a sorted list of the items, plus the category name.
                    // we'll "pack" the category name plus the ordered list into a single
                    // string which we'll use as the first element of the two-element lists
                    // we'll give to the sorting function:
                    string l = cat_disp_str + ": " + sorted_bdis;
                    ar2.Add(l);
                }
                // now, sort that topmost list of category-name-and-item-list combos:
                string[] f = (string[])ar2.ToArray(typeof(string));
                // The delimiter is a carriage return even though the variable is named
                // space_delim. Display strings containing '\r' would therefore be split apart.
                char[] space_delim = new char[] { '\r' };
                // Lines are joined with CRLF, giving one category per line.
                string output = UtilMisc.ExplodeSortPack(f, space_delim, UtilMisc.DefaultComparer(), UtilMisc.CRLF, UtilMisc.CRLF);
                if (output == null || output.Length < 1)
                    return null;
                return output;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>
        /// Static and shared across every datastore; it holds only a guid, and HaveCastCategory
        /// validates it before use.
        /// </summary>
        protected static string _cached_cast_guid = null;

        /// <summary>
        /// Returns true if we have a cached cast guid that we can use
        /// </summary>
        protected static bool HaveCastCategory(IDataStore items, out Item bdcat)
        {
            bdcat = null;
            try
            {
                // The cached guid is re-checked on every call: the item must still exist in this
                // datastore and still carry the "ft_cat_cast" key. This means a guid left over
                // from another document or a renamed category is never returned.
                if (items != null && _cached_cast_guid != null && _cached_cast_guid.Length >= 1)
                {
                    bdcat = items.GetItem(_cached_cast_guid);
                    if (bdcat != null)
                    {
                        string k = bdcat.GetStringAttr(
                            "ft_bdcat_10", "ft_bdcat_10_category");
                        if ("ft_cat_cast".Equals(k))
                            return true;
                    }
                }
                // ok, didn't succeed so clear cached guid:
                _cached_cast_guid = null;
                return false;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                _cached_cast_guid = null;
                return false;
            }
        }

        /// <summary>
        /// Sets our cached cast GUID
        /// </summary>
        protected static void SetCastCategory(IDataStore items)
        {
            try
            {
                Item cast_item = BDCat.BdcatItemFromKey(items, "ft_cat_cast");
                if (cast_item == null)
                    return;
                // The cache is left unchanged when no cast item is found. HaveCastCategory has
                // already cleared it on that path.
                _cached_cast_guid = cast_item.GUID;
            }
            catch (Exception e) { Diag.LogException(e); }
        }

        /// <summary>
        /// This finds the actual "cast" category in our current BD Category list; either
        /// retrieving it from the cache we've got, or seeking it from the datastore.
        /// </summary>
        public static Item FindCastCategory(IDataStore items)
        {
            try
            {
                // first, try the cached cast guid
                Item cast_item = null;
                // The cache is checked first, then refilled from a datastore lookup and checked
                // again. The second check re-validates the fresh guid, so null comes back only
                // when no item with the category "ft_cat_cast" exists.
                bool found_cat = HaveCastCategory(items, out cast_item);
                if (! found_cat)
                {
                    SetCastCategory(items);
                    found_cat = HaveCastCategory(items, out cast_item);
                    if (! found_cat)
                        return null;
                }
                return cast_item;
            }
            catch (Exception e) { Diag.LogException(e); return null; }
        }
    }
}

/*
 * Static helpers for breakdown items: choosing a category and a default name for a new item from a
 * UI command, building its starting field values, sorting lists of item GUIDs, reading contact
 * details through the item's primary-contact link, resolving its option hash, and choosing which
 * items of a sheet to show for a category. Creation runs from NewBDIHashFromCmd through
 * FigureDefaultBDIStrings, then DefaultVals and SetDefaultOpts, which fill a DeepHash of table,
 * attribute and value entries that is returned to the caller without writing to the store.
 * FigureDisplayableBDIItems narrows a sheet's item GUIDs to one category, and FigureIDList joins
 * the user tags of those items. Errors are caught, logged through Diag and turned into null, empty
 * strings or unchanged outputs.
 */
using System;
using System.Collections;
using System.Xml.XPath;

using Galdero.Util;
using Galdero.Util.Layout;

using Infragistics.Win.UltraWinTabControl;

namespace Galdero.FilmTool
{
	/// <summary>
    /// utility class for functions over a Breakdown Item (of individual prop/setting, etc)
	/// </summary>
	
	public class BreakdownItem
	{
        /// <summary>
        /// Private constructor: the class holds only static members.
        /// </summary>
        private BreakdownItem()
        {
        }

        public static void FigureDefaultBDIStrings(AppRoot Root, IDataStore items, CmdEventArgs cmd, out string bdcat, out string parentcatguid, out string defname, out string dispbdcat, out string dispdefname)
        {
            // All out values are set first, so the catch path, which returns without assigning
            // them, still leaves the caller with nulls.
            bdcat = null;
            parentcatguid = null;
            defname = null;
            dispbdcat = null;
            dispdefname = null;

            try
            {
                Galdero.Util.Item bdcat_item = null;
                // The command supplies a default-name key, a category key and a parent-category
                // GUID, any of which may be missing.
                LayoutToUI.GetExtraUIParams(cmd, out defname, out bdcat, out parentcatguid);
                // A parent GUID that resolves to an item wins: that item's stored category value
                // replaces the key taken from the command.
                if ((null != parentcatguid) && (parentcatguid.Length > 0))
                {
                    bdcat_item = items.GetItem(parentcatguid);
                    if (null != bdcat_item)
                    {
                        bdcat = bdcat_item.GetStringAttr("ft_bdcat_10", "ft_bdcat_10_category");
                    }
                }

                // With no category at all, the item falls back to uncategorized; clearing the item
                // and GUID forces the lookup below to find that category's GUID.
                if ((null == bdcat) || (bdcat.Length < 1))
                {
                    bdcat = "ft_cat_uncategorized";
                    bdcat_item = null;
                    parentcatguid = "";
                }

                // A category key with no GUID is looked up by its unique category value; a key
                // that matches no category item is replaced by uncategorized and looked up again.
                if ((null == bdcat_item) || (null == parentcatguid) || (parentcatguid.Length < 1))
                {
                    parentcatguid = items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_category", bdcat);
                    if ((null == parentcatguid) || (parentcatguid.Length < 1))
                    {
                        bdcat = "ft_cat_uncategorized";
                        parentcatguid = items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_category", bdcat);
                    }
                }

                // When even the uncategorized lookup gives a null GUID, every output gets a
                // hard-coded fallback and the resource lookups below are skipped.
                if ((null == bdcat) || (bdcat.Length < 1) || (null == parentcatguid) || (parentcatguid.Length < 0))
                {
                    Diag.LogWarning("Trouble determining breakdown category for new item");
                    parentcatguid = "";
                    bdcat = "ft_cat_uncategorized";

                    defname = "fts_bdi_defname_default";
                    dispbdcat = "Uncategorized";
                    dispdefname = "* New Item";

                    return;
                }

                if ((null == defname) || (defname.Length < 1)) 
                {
                    defname = "fts_bdi_defname_default";
                }

                // ResStr turns the category key into display text; when it gives nothing, the raw
                // key is shown.
                dispbdcat = Root.ResStr(bdcat);
                if ((null == dispbdcat) || (dispbdcat.Length < 1))
                {
                    dispbdcat = bdcat;
                }

                // The display name falls back in two steps: the text for defname, then the text
                // for the default-name key, then a literal.
                dispdefname = Root.ResStr(defname);
                if ((null == dispdefname) || (dispdefname.Length < 1))
                {
                    dispdefname = Root.ResStr("fts_bdi_defname_default");
                    if ((null == dispdefname) || (dispdefname.Length < 1))
                    {
                        dispdefname = "* New Item";
                    }
                }
            }
            catch (Exception err)
            {
                Diag.LogException(err);
            }
        }

        public static DeepHash NewBDIHashFromCmd(AppRoot root, IDataStore items, CmdEventArgs cmd)
        {
            try
            {
                if (null == root)
                {
                    return null;
                }
                if (null == cmd)
                {
                    return null;
                }
                if (null == items)
                {
                    return null;
                }

                string bdcat, parentcatguid, defname, dispbdcat, dispdefname;
                FigureDefaultBDIStrings(root, items, cmd, out bdcat, out parentcatguid, out defname, out dispbdcat, out dispdefname);

                // An empty GUID can come back from the fallback branch above (or null from its
                // catch path), so the category is looked up once more before giving up.
                if ((null == parentcatguid) || (parentcatguid.Length < 1))
                {
                    parentcatguid = items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_category", bdcat);
                    if ((null == parentcatguid) || (parentcatguid.Length < 1))
                    {
                        Diag.LogWarning("Can't find GUID for category ", bdcat);
                        return null;
                    }
                }

                // Counts items whose parent-category link holds this GUID, then adds one for the
                // item being made. Example: 3 existing items give 4, which both numbers the
                // display name and becomes the user tag "4".
                int existingBdisInCat = items.AttrKeyValCount("ft_bdi_10", "guid_bdi_10_parentcat", parentcatguid);
                existingBdisInCat++; // how many should exist once we've added this one
                dispdefname = UtilMisc.ComposeNumberedStr(dispdefname, existingBdisInCat);
                string usertag = existingBdisInCat.ToString();

                // The category item itself is needed by DefaultVals for its GUID and its options.
                Item bdcat_item = items.GetItem(parentcatguid);
                if (null == bdcat_item)
                {
                    return null;
                }

                DeepHash vals = DefaultVals(items, bdcat_item, dispdefname, usertag);

                return vals;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

		/// <summary>
		/// Builds the starting values for a new item; an empty display name is refused with null.
		/// </summary>
		public static DeepHash DefaultVals(IDataStore items, Item bdcat, string dispname, string usertag)
		{
            try
            {
                if (null == items)
                {
                    return null;
                }
                if (null == bdcat)
                {
                    return null;
                }
                if (null == dispname || dispname.Length < 1)
                {
                    return null;
                }

                DeepHash deep = new DeepHash();

	            deep.Set("t_common_10", "t_common_10_item_type", "ft_bdi_10");
	            deep.Set("ft_bdi_10", "ft_bdi_10_name", dispname);
                deep.Set("ft_bdi_10", "guid_bdi_10_parentcat", bdcat.GUID);

                // The user tag is written only when one is given, so DefaultVals called with null
                // or "" leaves the attribute unset.
                if (null != usertag && usertag.Length > 0)
                {
                    deep.Set("ft_bdi_10", "ft_bdi_10_usertag", usertag);
                }

                // Options are added last and their failure is only logged, so the hash is still
                // returned without them.
                SetDefaultOpts(items, bdcat, deep);

                return deep;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
		}

        /// <summary>
        /// Starting options come from the category item; the show's default currency is layered on
        /// only when, once normalized, it is a valid currency code.
        /// </summary>
        public static void SetDefaultOpts(IDataStore items, Item bdcat_item, DeepHash deep)
        {
            try
            {
                if (null == items)
                {
                    return;
                }
                if (null == bdcat_item)
                {
                    return;
                }
                if (null == deep)
                {
                    return;
                }

                Hash opts = bdcat_item.GetOpts();
                string currency = items.GetMetaString("ft_10_default_currency", "ft_showinfo_10");
                currency = UtilCurrency.Normalize(currency);
                if (UtilCurrency.IsCode(currency))
                {
                    // A category with no options still gets a hash here, so a valid currency alone
                    // is enough to write the options string.
                    if (null == opts)
                    {
                        opts = new Hash();
                    }
                    Opts.SetOpt(opts, "t_budgetopts_currency_string", currency);
                }
                // With no category options and no valid currency, the opts attribute is not
                // written at all.
                if (null != opts)
                {
                    string optstr = Opts.OptsToString(opts);
                    deep.Set("t_common_10", "t_common_10_opts", optstr);
                }
            }
            catch (Exception err)
            {
                Diag.LogException(err);
            }
        }

        // ----------

        public static void SortBdiGuidsByAlpha(IDataStore items, ArrayList bdi_guids)
        {
            try
            {
                if (null == items)
                {
                    return;
                }
                if (null == bdi_guids || bdi_guids.Count < 1)
                {
                    return;
                }

	            // Sorts the list in place by each item's name attribute; lists that are null or
	            // empty are left as they are.
	            ItemGuidAlphaComparer alpha = new ItemGuidAlphaComparer(items, "ft_bdi_10", "ft_bdi_10_name");
	            bdi_guids.Sort(alpha);
            }
            catch (Exception err)
            {
                Diag.LogException(err);
            }
        }

        public static void SortBdiGuidsByID(IDataStore items, ArrayList bdi_guids)
        {
            try
            {
                if (null == items)
                {
                    return;
                }
                if (null == bdi_guids || bdi_guids.Count < 1)
                {
                    return;
                }

	            // Sorts in place with BDItemGuidIDComparer, which is built on the user-tag and
	            // name attributes of the item table.
	            BDItemGuidIDComparer bdi_comparer = new BDItemGuidIDComparer(items);
	            bdi_guids.Sort(bdi_comparer);
            }
            catch (Exception err)
            {
                Diag.LogException(err);
            }
        }

    #region Contact info functions

        /// <summary>
        /// Each contact helper in this region follows the item's primary-contact link and hands the
        /// linked item, possibly null when no contact is set, straight to ContactsUtil; root is
        /// passed through without a check here.
        /// </summary>
        public static string ContactStringFromBdi_FormattedFromSettingKey(
            AppRoot root, Item bdi, 
            string attr, 
            string setting)
        {
            try
            {
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.ContactStringFormattedFromSettingKey(
                    root,
                    contactitem,
                    attr,
                    setting);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string ContactAllTelsFromBdi(AppRoot root, Item bdi)
        {
            try
            {
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.ContactAllTels(root, contactitem);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string ContactStringFromBdiFormatted(Item bdi, 
                                                           string attr,
                                                           string fmt)
        {
            try
            {
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.ContactStringFormatted(contactitem, attr, fmt);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string ContactAttrStringFromBdi(Item bdi, 
                                                      string attr)
        {
            try
            {
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.ContactAttrString(contactitem, attr);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        /// <summary>
        /// This helper and the ones after it also return null for a null root before following the
        /// link.
        /// </summary>
        public static string ContactNameFromBdi(AppRoot root, Item bdi)
        {
            try
            {
                if (null == root)
                {
                    return null;
                }
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.FigureName(root, contactitem);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string ContactNameAndAllTelsFromBdi(AppRoot root, Item bdi)
        {
            try
            {
                if (null == root)
                {
                    return null;
                }
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.ContactNameAndAllTels(root, contactitem);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string FullHomeAddressFromBdi(AppRoot root, Item bdi)
        {
            try
            {
                if (null == root)
                {
                    return null;
                }
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.FullHomeAddress(root, contactitem);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static string FullBizAddressFromBdi(AppRoot root, Item bdi)
        {
            try
            {
                if (null == root)
                {
                    return null;
                }
                if (null == bdi)
                {
                    return null;
                }

                Item contactitem = bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
                string str = ContactsUtil.FullBizAddress(root, contactitem);
                return str;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

    #endregion

        /// <summary>
        /// Gives null for a null item or one whose type is not a breakdown item, so options from
        /// other item types are never resolved here.
        /// </summary>
        public static Hash ResolveBDIOpts(Item bdi)
        {
            try
            {
                Hash opts = null;

                if (null == bdi)
                {
                    return null;
                }
                if (!bdi.ItemType.Equals("ft_bdi_10"))
                {
                    return null;
                }

                // With a parent category, FigureOverride combines the category's options with the
                // item's; without one only the item's own options are used, and a warning is
                // logged.
                Item bdcat = bdi.GetLink("ft_bdi_10", "guid_bdi_10_parentcat");
                if (null == bdcat)
                {
                    Diag.LogWarning("Could not determine bdcat for bdi in ResolveBDIOpts()");
                    opts = bdi.GetOpts();
                }
                else
                {
                    opts = Opts.FigureOverride(bdcat, bdi);
                }

                // An empty hash replaces null so the primary-contact override always has a hash to
                // write into.
                if (null == opts)
                {
                    opts = new Hash();
                }

                // The contact's options are applied last, after the category and item layers.
                Opts.OverrideOpts(opts, bdi.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact"));

                return opts;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static ArrayList FigureDisplayableBDIItems(IDataStore items, Item sheet_item, Item bdcat_item, bool option_all, bool option_remaining)
        {
            try
            {
                if (null == items)
                {
                    return null;
                }

                if (null == bdcat_item)
                {
                    return null;
                }

                if (null == sheet_item)
                {
                    return null;
                }

                if (!"ft_bdsheet_10".Equals(sheet_item.ItemType))
                {
                    return null;
                }

                // Every item GUID in the sheet is gathered first; a sheet with none gives null
                // whatever the options.
                ArrayList allbdiguids = SheetUtil.ItemsInSheet(sheet_item);
                if (null == allbdiguids || allbdiguids.Count < 1)
                {
                    return null;
                }

                // option_all returns the whole list without any category filter, ignoring
                // bdcat_item apart from its null check.
                if (option_all)
                {
                    return allbdiguids;
                }

                if (option_remaining)
                {
                    return null;
                }

                // Keeps only the items that belong to the given category; an empty result is
                // reported as null.
                ArrayList filtered = BDCat.FilterByBdcat(allbdiguids, bdcat_item, true);
                if (null == filtered || filtered.Count < 1)
                {
                    return null;
                }

                return filtered;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        public static ArrayList FigureDisplayableBDIItems(IDataStore items, Item sheet_item, string bdcat, bool option_all, bool option_remaining)
        {
            try
            {
                if (null == items)
                {
                    return null;
                }
                if (null == bdcat || bdcat.Length < 1)
                {
                    return null;
                }

                // Resolves the category key to its item by the unique category value; an unknown
                // key gives null.
                string bdcatguid = items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_category", bdcat);
                if ((null == bdcatguid) || (bdcatguid.Length < 1))
                {
                    return null;
                }

                // A null item from GetItem is passed on, and the other overload then returns null.
                Item bdcat_item = items.GetItem(bdcatguid);

                return FigureDisplayableBDIItems(items, sheet_item, bdcat_item, option_all, option_remaining);
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }

        /// <summary>
        /// Returns "" for missing input or on an exception, but null when the store has no cast
        /// category.
        /// </summary>
        public static object CastIDListDisplay(AppRoot root, Item sheet_item)
        {
            try
            {
                if (null == root)
                {
                    return "";
                }
                if (null == sheet_item)
                {
                    return "";
                }
                // The store is taken from the sheet's own container rather than passed in.
                IDataStore items = sheet_item.Container;
                if (null == items)
                {
                    return "";
                }

                Item cast_cat = BDCat.FindCastCategory(items);
                if (null == cast_cat)
                {
                    return null;
                }

                string idlist = FigureIDList(root, items, sheet_item, cast_cat);
                return idlist;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return "";
            }
        }

        public static string FigureIDList(AppRoot root, IDataStore items, Item sheet_item, Item bdcat_item)
        {
            try
            {
                if (null == root)
                {
                    return null;
                }
                if (null == items)
                {
                    return null;
                }
                if (null == sheet_item)
                {
                    return null;
                }

                // Neither option is set, so only items in the given category are kept; a null
                // bdcat_item makes the call return null, which becomes "".
                ArrayList filtered = BreakdownItem.FigureDisplayableBDIItems(items, sheet_item, bdcat_item, false, false);
                if (null == filtered || filtered.Count < 1)
                {
                    return "";
                }

                StringBag ids = new StringBag();
                foreach (string bdi_guid in filtered)
                {
                    // Items with no user tag are skipped, so the list may hold fewer entries than
                    // the filtered items.
                    string id = items.GetStringAttr(bdi_guid, "ft_bdi_10", "ft_bdi_10_usertag");

                    if (null != id && id.Length >= 1)
                    {
                        ids.Put(id);
                    }
                }

                // SceneComparer sets the order of the tags before they are joined with commas, and
                // a null join becomes "".
                SceneComparer sc = new SceneComparer();

                string idlist = ids.ToSortedCommaString(sc);
                if (null == idlist)
                {
                    idlist = "";
                }

                return idlist;
            }
            catch (Exception err)
            {
                Diag.LogException(err);
                return null;
            }
        }
	}
}

/*
 * Builds and reads schedule entries: items that carry an integer index and link, by GUID, one
 * breakdown sheet, banner or day break item. The New* factories get or create the item to attach,
 * then call NewEntry, which builds a DeepHash through NewEntryHash and hands it to the data store.
 * The readers get an entry's index or attached item, and the two comparers order entries by that
 * index, either as Item objects or as GUID strings looked up in a data store. Methods that do work
 * catch exceptions, log them through Diag and return null, false, -1 or 0, or draw nothing.
 */
using System;
using System.Collections;

using Galdero.Util;

using Infragistics.Win;

namespace Galdero.FilmTool
{
    public class SkedEntryUtil
    {
        /// <summary>
        /// Protected, so only subclasses can create instances; every helper here is static.
        /// </summary>
        protected SkedEntryUtil() {}

        /// <summary>
        /// Accepts only the three attachable item types. A null item, any other type, or an
        /// exception while reading ItemType gives false. NewEntryHash uses this as its gate.
        /// </summary>
        public static bool ValidAttachedItem(Item attach_item)
        {
            try
            {
                if  (attach_item == null) return false;
                switch (attach_item.ItemType)
                {
                    case "ft_bdsheet_10" : return true;
                    case "ft_banner_10" : return true;
                    case "ft_daybreak_10" : return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Attaches the default breakdown sheet from SheetUtil. If there is none, no entry is made
        /// and null comes back; idx is passed through unchanged.
        /// </summary>
        public static Item NewBreakdownSheetEntry(IDataStore items, AppRoot root, int idx)
        {
            try
            {
                Item default_bd_sheet = SheetUtil.DefaultItem(items, root);
                if (default_bd_sheet == null) return null;
                Item res = SkedEntryUtil.NewEntry(items, root, default_bd_sheet, idx);
                return res;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// Same path as NewBreakdownSheetEntry, but the default item comes from DayBreakUtil.
        /// </summary>
        public static Item NewDayBreakEntry(IDataStore items, AppRoot root, int one_based_idx)
        {
            try
            {
                Item default_db_sheet = DayBreakUtil.DefaultItem(items, root);
                if (default_db_sheet == null) return null;
                Item res = SkedEntryUtil.NewEntry(items, root, default_db_sheet, one_based_idx);
                return res;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Delegates to NewBannerEntryFromResKey with a fixed resource key.
        /// </summary>
        public static Item NewBannerEntry(IDataStore items, AppRoot root, int one_based_idx)
        {
            try
            {
                return NewBannerEntryFromResKey(items, root, "fts_banner_displayfallback", one_based_idx);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// A null banner from BannerUtil stops entry creation before anything is added to the
        /// store.
        /// </summary>
        public static Item NewBannerEntryFromResKey(IDataStore items, AppRoot root, string reskey, int one_based_idx)
        {
            try
            {
                Item bannerItem = BannerUtil.NewBannerFromResKey(items, root, reskey);
                if (bannerItem == null) return null;
                Item res = SkedEntryUtil.NewEntry(items, root, bannerItem, one_based_idx);
                return res;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Applies the same three-type test as ValidAttachedItem, with the same false results for
        /// null or unknown types.
        /// </summary>
        public static bool CanAttachToSchedEntry(Item attach_item)
        {
            try
            {
                if  (attach_item == null) return false;
                switch (attach_item.ItemType)
                {
                    case "ft_bdsheet_10" : return true;
                    case "ft_banner_10" : return true;
                    case "ft_daybreak_10" : return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Works in two steps: NewEntryHash describes the entry, then the data store builds the
        /// Item from it. A null from the first step, including a rejected attachment, returns null
        /// without calling the store.
        /// </summary>
        public static Item NewEntry(IDataStore items, AppRoot root, Item attach_item, int idx)
        {
            try
            {
                DeepHash dh = NewEntryHash(items, root, attach_item, idx);
                if (dh == null) return null;
                Item res = items.NewItemFromDeepHash(dh);
                return res;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        public static DeepHash NewEntryHash(IDataStore items, AppRoot root, Item attach_item, int idx)
        {
            try
            {
                // A missing store, a missing root or an unsupported attachment each gives null;
                // root is only checked here and not read otherwise.
                if (items == null) return null;
                if (root == null) return null;
                if (! ValidAttachedItem(attach_item)) return null;

                
                DeepHash dh = new DeepHash();
                // The entry refers to its attachment by GUID, not by object, so readers resolve it
                // again through GetLink. idx is stored as given, with no range check.
                dh.Set("t_common_10", "t_common_10_item_type", "ft_schedule_entry_10");
                dh.Set("ft_schedule_entry_10", "guid_schedule_entry_10_attached_item", attach_item.GUID);
                dh.Set("ft_schedule_entry_10", "ft_schedule_entry_10_index", idx);
                return dh;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        public static int GetEntryIdx(Item entry)
        {
            try
            {
                if (entry == null) return -1;
                // The cast needs the stored attribute to be a boxed int. A missing or differently
                // typed value throws, is logged and gives -1, the same result as a null entry. For
                // example, an entry stored with index 4 returns 4.
                int res = (int) entry.GetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_index");
                return res;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return -1;
            }
        }

        public static string GetAttachedGuid(Item entry)
        {
            // this returns a reference to an ft_bdsheet_10 , ft_banner_10 , ft_daybreak_10
            try
            {
                // Goes through the resolved item, so a link that does not resolve gives null
                // rather than the stored GUID string.
                Item res = GetAttachedItem(entry);
                if (res == null) return null;
                return res.GUID;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        public static Item GetAttachedItem(Item entry)
        {
            // this returns a reference to an ft_bdsheet_10 , ft_banner_10 , ft_daybreak_10
            try
            {
                if (entry == null) return null;
                // Resolves the stored attached-item GUID back into its Item.
                Item res = entry.GetLink("ft_schedule_entry_10", "guid_schedule_entry_10_attached_item");
                return res;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        public static void DrawLargeText(AppRoot root,  ref UIElementDrawParams drawParams, bool selected, 
                    string disp,  string colorkey)
        {
            try
            {
                System.Drawing.Brush text_br = null;
                System.Drawing.Brush bg_br = null;
                // Selection overrides the caller's color key, so a selected cell always uses the
                // highlight colors.
                if (selected) colorkey = "ftset_board_color_hilite";
                SBBrushes.GetBrushes(root.Settings, out text_br, out bg_br, colorkey);
                // Missing brushes fall back to white text on a black background so the cell is
                // still drawn.
                if (text_br == null) text_br = System.Drawing.Brushes.White;
                if (bg_br == null) bg_br = System.Drawing.Brushes.Black;

                // If root is null, reading its Settings throws earlier; the exception is caught
                // and nothing is drawn.
                UtilUI.DrawCenteredGridText(ref drawParams, selected, disp, 
                                            text_br, bg_br, ArtFactory.MediumFont);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }


        public static ArrayList GetAllBDI(IDataStore items, string entry_guid)
        {
            // for a given entry return a list of breakdown items in the sheet.
            // if it is not an ft_bdsheet_10 then return null.

            try
            {
                if (items == null) return null;
                // entry_guid names the schedule entry, not the sheet. It is resolved here and then
                // handled by the Item overload.
                Item entry = items.GetItem(entry_guid);
                if (entry == null) return null;
                return GetAllBDI(entry);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }


        public static ArrayList GetAllBDI(Item entry)
        {
            // for a given entry return a list of breakdown items in the sheet.
            // if it is not an ft_bdsheet_10 then return null.

            try
            {
                if (entry == null) return null;
                Item bd_sheet = GetAttachedItem(entry);
                if (bd_sheet == null) return null;
                // Banners and day breaks have no breakdown items, so they give null rather than an
                // empty list.
                if (bd_sheet.ItemType != "ft_bdsheet_10") return null;
                ArrayList list = SheetUtil.ItemsInSheet(bd_sheet);
                return list;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }
    }

    public class SkedEntryGuidComparer : IComparer
    {
        /// <summary>
        /// The store used to turn GUID strings into entries. Until Init sets it, Compare reports
        /// every pair as equal.
        /// </summary>
        protected IDataStore _items;

        public void Init(IDataStore items)
        {
            _items = items;
        }

        public int Compare(object objA, object objB)
        {
            try
            {
                if (_items == null) return 0;

                // sorting by GUID, so these should be guids
                string a = objA as string;
                // Arguments that are not strings become null here.
                string b = objB as string;

                Item itemA = _items.GetItem(a);
                Item itemB = _items.GetItem(b);

                // If the store gives null for a GUID, that entry sorts first, following the null
                // ordering in CompareItems.
                return SkedEntryItemComparer.CompareItems(itemA, itemB); 
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return 0;
            }
        }
    }

    public class SkedEntryItemComparer : IComparer
    {
        public static int CompareItems(Item entryA, Item entryB)
        {
            try
            {
                // Nulls sort before any entry. Otherwise entries are ordered by index: indices 2
                // and 7 give 2.CompareTo(7), a negative number, so the first entry sorts earlier.
                // An entry whose index can't be read counts as -1 and sorts before index 0 and up.
                if (entryA == null && entryB == null) return 0;
                if (entryA == null) return -1;
                if (entryB == null) return 1;
                int idxA = SkedEntryUtil.GetEntryIdx(entryA);
                int idxB = SkedEntryUtil.GetEntryIdx(entryB);
                return idxA.CompareTo(idxB);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return 0;
            }
        }

        public int Compare(object objA, object objB)
        {
            try
            {
                // Arguments that are not Items become null and fall into the null ordering of
                // CompareItems.
                return CompareItems(objA as Item, objB as Item); 
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return 0;
            }
        }
    }
}

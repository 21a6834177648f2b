/*
 * Static helpers for "ft_bdsheet_10" sheet items. They build a default sheet whose number comes
 * from the table's row count, and they read and edit the GUID list in the sheet's
 * "ft_bdsheet_10_list_sheet_10_itembag" attribute. They also format slug text and page counts.
 * DefaultItem gets its values from NewSheetHash, which asks FigureNextSheetNumber for the ID. The
 * page helpers read the whole-page and eighths strings separately and turn them into either a
 * decimal or display text. Every method catches exceptions, logs them through Diag and returns a
 * fallback value (null, false, 0 or an empty string) instead of throwing.
 */
using System;
using System.Text;
using System.Collections;

using Galdero.Util;
using Galdero.Util.Conflicts;
using Galdero.Util.Layout;

namespace Galdero.FilmTool
{
    /// <summary>
    /// Has only static members; the protected constructor allows no instances outside derived
    /// classes.
    /// </summary>
    public class SheetUtil
    {
        #region constructor
        // static only
        protected SheetUtil()
        {
        }
        #endregion
        #region atrributes
        #endregion
        #region methods
        #region make new hash, item
        /// <summary>
        /// Returns null when either argument is null or when NewSheetHash fails; otherwise the
        /// store turns the default hash into a new Item.
        /// </summary>
        public static Item DefaultItem(IDataStore items, AppRoot root)
        {
            try
            {
                if (  items == null)
                    return null;
                if (  root == null)
                    return null;

                DeepHash deep = NewSheetHash(items, root);
                if (  deep == null)
                    return null;

                Item item = items.NewItemFromDeepHash(deep);
                return item;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
        }
        #endregion
        #region description and others from database or defaults : sheet numbering

        /// <summary>
        /// Takes the current row count of "ft_bdsheet_10" plus one, as text: 4 existing sheets give
        /// "5", none gives "1".
        /// </summary>
        public static string FigureNextSheetNumber(IDataStore items)
        {
            try
            {
                if (  items == null)
                    return null;
                int t = items.TableCount("ft_bdsheet_10");
                t++;
                // Covers a negative count from the store and the wrap-around to a negative value
                // when the count is int.MaxValue, so the result is never below "1".
                if (  t <= 0 )
                    t = 1;
                string s = t.ToString();
                return s;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
        }

        /// <summary>
        /// Fills a DeepHash keyed by table and then attribute with the starting values of a new
        /// sheet. These are the item type, resource keys for int_ext and day_night, one page with
        /// zero eighths, the next sheet number, and synopsis and set text taken from resources with
        /// literal fallbacks. Returns null for a null store or root, or after a logged exception.
        /// </summary>
        public static DeepHash NewSheetHash(IDataStore items, AppRoot root)
        {
            try
            {
                if (  root == null) return null;
                if (  items == null) return null;

                DeepHash deep = new DeepHash();

                string strNew = root.ResStr("fts_newset");
                string strNewSheet = root.ResStr("fts_newsheet");

                deep.Set("t_common_10", "t_common_10_item_type", 
                    "ft_bdsheet_10");

                // Int_ext and day_night hold the resource keys themselves, not display text.
                // SkedEntryColors uses these raw values as lookup keys for colors, while SlugText
                // shows them through Display.
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_int_ext",
                    "fts_sheet_int");
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_day_night",
                    "fts_sheet_day");
                // Pages and eighths are stored as separate strings; "1" and "0" make
                // PageCountAsDecimal give exactly 1 for a fresh sheet.
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_pages",
                    "1");
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_pages_eighths",
                    "0");

                // The same number is used for both the sheet ID and the scenes field. If
                // FigureNextSheetNumber logged a failure, both are given null.
                string sheetId = SheetUtil.FigureNextSheetNumber(items);
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_sheet_id",
                    sheetId);
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_scenes",
                    sheetId);

                string def_synopsis = root.ResStr("fts_sheet_default_synopsis");
                // A missing or empty resource falls back to the literal text.
                if ( def_synopsis == null || def_synopsis.Length < 1 )
                    def_synopsis = "* (New Sheet Description)";
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_synopsis",
                    def_synopsis);

                string def_set = root.ResStr("fts_sheet_default_set");
                if ( def_set == null || def_set.Length < 1 )
                    def_set = "* (New Set)";
                deep.Set("ft_bdsheet_10", "ft_bdsheet_10_set",
                    def_set);

                return deep;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
        }
        #endregion
        #region stuff from Container to give details about an Item.ItemType.equals("ft_bdsheet_10")

        /// <summary>
        /// Resolves the sheet by GUID and hands it to the Item overload; a null store gives false.
        /// </summary>
        public static bool ItemInSheet(IDataStore items,
            string bdi_guid, string sheet_guid)
        {
            try
            {
                if (  items == null)
                    return false;
                Item sheet_item = items.GetItem(sheet_guid);
                return ItemInSheet(items, bdi_guid, sheet_item);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return false;
            }
        }

        public static bool ItemInSheet(IDataStore items,
            string bdi_guid, Item sheet_item)
        {
            try
            {
                if (  items == null)
                    return false;
                if (  bdi_guid == null || bdi_guid.Length < 1 )
                    return false;
                if (  sheet_item == null )
                    return false;
                return false;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return false;
            }
        }

        /// <summary>
        /// Resolves the sheet by GUID and returns its item-bag list through the Item overload; a
        /// null store gives null.
        /// </summary>
        public static ArrayList ItemsInSheet(IDataStore items, string sheet_guid)
        {
            try
            {
                if (  items == null)
                    return null;
                Item sheet_item = items.GetItem(sheet_guid);
                return ItemsInSheet(sheet_item);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
        }

        #region items names bag
        /// <summary>
        /// Returns the list of GUIDs that AddToSheet stores in the sheet's item-bag attribute, or
        /// null for a null sheet.
        /// </summary>
        public static ArrayList ItemsInSheet(Item sheet_item)
        {
            try
            {
                if (  sheet_item == null )
                    return null;

                ArrayList gl = sheet_item.GetList("ft_bdsheet_10",
                    "ft_bdsheet_10_list_sheet_10_itembag");
                return gl;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
        }
        #endregion
        #region BDI stuff
        /// <summary>
        ///  return hash getting either the bdi object, or false
        /// </summary>
        /// <param name="sheet_item"></param>
        /// <param name="bdcat_item"></param>
        /// <returns></returns>
        public static Hash ItemsInSheetByBdCat(Item bdcat_item, Item sheet_item)
        {
            try
            {
                if (  bdcat_item == null )
                    return null;
                if (  sheet_item == null )
                    return null;
                IDataStore items = bdcat_item.Container;
                if (  items == null )
                    return null;

                // Searches the category's own container for "ft_bdi_10" items whose
                // parent-category attribute equals the category's GUID. It passes "False" (from
                // false.ToString()) as the marker value. The loop below treats the result as keyed
                // by item GUID.
                string input_key = "guid_bdi_10_parentcat";
                string input_val = bdcat_item.GUID;
                string return_val = false.ToString();
                Hash found = items.FindItems_ByAttrKeyVal_HashMarker("ft_bdi_10",
                    input_key, input_val, return_val);

                if (  found == null )
                    return null;

                // A sheet with no list or an empty list returns the category's items with none
                // marked as in the sheet.
                ArrayList list = ItemsInSheet(sheet_item);
                if (  list == null ) return found;
                if (  list.Count < 1 ) return found;

                // Only GUIDs already in found are set to true, so sheet members from other
                // categories are never added. Example: category items A, B and C with a sheet list
                // of B and D give A and C with the initial marker, B set to true, and D ignored.
                foreach (string guid_bdi in list)
                {
                    if ( found.Contains(guid_bdi) )
                        found.SafeSetBool(guid_bdi, true);
                }
                return found;
            }
            catch (Exception exc) { 
                Diag.LogException(exc); return null; 
            }
        }

        #endregion
        #endregion

        #region stuff to add/remove a "ft_bdi_10" item to/from this table
        /// <summary>
        /// Puts the item's GUID into the sheet's item-bag list, the same list read by ItemsInSheet
        /// and BdiNamesToBag; a null sheet or item does nothing.
        /// </summary>
        public static void AddToSheet(Item sheet_item, Item bdi_item)
        {
            try
            {
                if ( sheet_item == null )
                    return;
                if ( bdi_item == null )
                    return;

                sheet_item.AddToList("ft_bdsheet_10", 
                    "ft_bdsheet_10_list_sheet_10_itembag",
                    bdi_item.GUID, true);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
            }
        }

        /// <summary>
        /// Takes the item's GUID out of the sheet's item-bag list; a null sheet or item does
        /// nothing.
        /// </summary>
        public static void RemoveFromSheet(Item sheet_item, Item bdi_item)
        {
            try
            {
                if ( sheet_item == null )
                    return;
                if ( bdi_item == null )
                    return;

                sheet_item.RemoveFromList("ft_bdsheet_10", 
                    "ft_bdsheet_10_list_sheet_10_itembag",
                    bdi_item.GUID, true);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
            }
        }
        #endregion
 
        /// <summary>
        /// Joins the display text of four attributes, skipping empty parts and adding a separator
        /// only when something comes before it. Example: "12", "INT", "Kitchen" and "DAY" give "12
        /// INT. Kitchen - DAY"; set and day_night alone give "Kitchen - DAY". A null or non-sheet
        /// item, or an exception, gives "", but four empty parts give null.
        /// </summary>
        public static string SlugText(Item sheet_item, AppRoot root,
            SchemaDisp schemadisp)
        {
            try
            {
                if ( sheet_item == null )
                    return "";
                // string.Equals with a null ItemType is false, so such items also give "".
                if (  !string.Equals(sheet_item.ItemType, "ft_bdsheet_10") ) return "";

                // format will be:   [scenes] [int_ext]. [set] - [day_night]

                string scenes = sheet_item.Display("ft_bdsheet_10_scenes", root, schemadisp);
                string int_ext = sheet_item.Display("ft_bdsheet_10_int_ext", root, schemadisp);
                string set = sheet_item.Display("ft_bdsheet_10_set", root, schemadisp);
                string dn = sheet_item.Display("ft_bdsheet_10_day_night", root, schemadisp);

                StringBuilder sb = new StringBuilder();

                if( scenes != null && scenes.Length >= 1 ) sb.Append(scenes);
                if( int_ext != null && int_ext.Length >= 1 ) 
                { 
                    if( sb.Length > 0 ) sb.Append(" "); 
                    sb.Append(int_ext);
                    sb.Append("."); 
                }
                if( set != null && set.Length >= 1 ) 
                {
                    if( sb.Length > 0 ) sb.Append(" "); 
                    sb.Append(set); 
                }
                if( dn != null && dn.Length >= 1 )
                {
                    if( sb.Length > 0 ) sb.Append(" - "); 
                    sb.Append(dn); 
                }
                if ( sb.Length < 1 )
                    return null;

                return sb.ToString();
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return "";
            }
        }
        #region Pages
        /// <summary>
        /// Combines the whole-page and eighths strings through UtilMisc.StringAndEighthsToDecimal;
        /// a null item or an exception gives 0. FigureNextPages in SkedEntryAccumVals adds this
        /// value to its running total.
        /// </summary>
        public static decimal PageCountAsDecimal(Item item)
        {
            try
            {
                if (  item == null )
                    return 0;

                string pages = item.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_pages");
                string eighths = item.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_pages_eighths");

                decimal pgs = UtilMisc.StringAndEighthsToDecimal(pages, eighths);
                return pgs;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return 0;
            }
        }

        #region PDisp methods

        /// <summary>
        /// Boxes the decimal into an object with the (AppRoot, Item) parameters shared by this
        /// region's methods; root is passed in but not needed for the count.
        /// </summary>
        public static object PageCountAsDecimal(AppRoot root, Item item) 
        {
            try
            {
                return PageCountAsDecimal(item);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return 0m;
            }
        }

        /// <summary>
        /// Display form in the same shape, fixed to the sheet table's attributes and always adding
        /// the page suffix resource.
        /// </summary>
        public static object PageCountDisplay(AppRoot root, Item item)
        {
            try
            {
                return FigurePageCountDisplay(root, item, "ft_bdsheet_10", "ft_bdsheet_10_pages",
                    "ft_bdsheet_10_pages_eighths", true);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return "";
            }
        }
        #endregion
        #region count figurer
        /// <summary>
        /// Fills in the sheet table and attribute names for the six-argument overload and returns
        /// its text as an object.
        /// </summary>
        public static object FigurePageCountDisplay(AppRoot root, Item item, bool add_pgs_string)
        {
            try
            {
                return FigurePageCountDisplay(root, item, "ft_bdsheet_10", "ft_bdsheet_10_pages",
                    "ft_bdsheet_10_pages_eighths", add_pgs_string);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return "";
            }
        }

        /// <summary>
        /// Writes the pages, then the eighths followed by the "fts_sheet_eighths" resource (or
        /// "/8"), then optionally a space and the "fts_schedule_pgs" resource. Values appear as
        /// stored: pages "2" and eighths "3" give "2 3/8", and pages "1" with eighths "0" give "1
        /// 0/8", before any suffix. A null root or item gives "". Two empty parts give null before
        /// the suffix is considered.
        /// </summary>
        public static string FigurePageCountDisplay(AppRoot root, Item item, 
            string table, string keypages, string keyeighths, bool add_pgs_string)
        {
            try
            {
                if (  root == null )
                    return "";
                if (  item == null )
                    return "";
                string pages = item.GetStringAttr(table, keypages);
                string eighths = item.GetStringAttr(table, keyeighths);

                string eigthstring = root.ResStr("fts_sheet_eighths");
                if ( eigthstring == null || eigthstring.Length < 1 )
                    eigthstring = "/8";

                StringBuilder sb = new StringBuilder();

                if( pages != null && pages.Length >= 1 ) sb.Append(pages);
                if( eighths != null && eighths.Length >= 1 ) 
                { 
                    if( sb.Length > 0 ) sb.Append(" "); 
                    sb.Append(eighths);
                    sb.Append(eigthstring); 
                }
                if ( sb.Length < 1 )
                    return null;

                if( add_pgs_string ) 
                {
                    sb.Append(" ");
                    sb.Append(root.ResStr("fts_schedule_pgs"));
                }
                return sb.ToString();
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return "";
            }
        }
        #endregion
        #endregion

        #region get bdi names as sorted, comma delimited string of ALL bd items
        /// <summary>
        /// Sorts the names from BdiNamesAsBag with UtilMisc.DefaultComparer and joins them with
        /// UtilMisc.ArrayListToCommaString. No names gives null rather than an empty string.
        /// </summary>
        public static string BdiNamesAsCommaString(Item sheet, Item bdcat)
        {
            try
            {
                StringBag sb = BdiNamesAsBag(sheet, bdcat);
                if ( sb == null )
                    return null;
                else if (  sb.Count < 1 )
                    return null;

                IComparer comp = UtilMisc.DefaultComparer();

                ArrayList sorted = new ArrayList(sb.GetValues());
                sorted.Sort(comp);

                string ret = UtilMisc.ArrayListToCommaString(sorted);

                return ret;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
   
        }

        /// <summary>
        /// Fills a new StringBag through BdiNamesToBag. A null sheet or category gives null, while
        /// a sheet with no matching names gives an empty bag.
        /// </summary>
        public static StringBag BdiNamesAsBag(Item sheet, Item bdcat)
        {
            try
            {
                if (  sheet == null )
                    return null;

                if (  bdcat == null )
                    return null;

                StringBag sb = new StringBag();
                 
                BdiNamesToBag(sb, sheet, bdcat);
                return sb;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
        }

        /// <summary>
        /// Adds to an existing bag the non-empty "ft_bdi_10_name" of each item in the sheet's item
        /// bag that BDCat.FilterByBdcat keeps for the category. GUIDs that no longer resolve to an
        /// item are skipped, and names from earlier calls stay in the bag.
        /// </summary>
        public static void BdiNamesToBag(StringBag bag, Item sheet, Item bdcat)
        {
            try
            {
                if (  bag == null )
                    return;

                if (  sheet == null )
                    return;
                if (  bdcat == null )
                    return;

                ArrayList guid_list = sheet.GetList("ft_bdsheet_10",
                    "ft_bdsheet_10_list_sheet_10_itembag" );

                if (  guid_list == null || guid_list.Count < 1 ) return;

                ArrayList filtered = BDCat.FilterByBdcat(guid_list, bdcat, true);

                foreach (string guid_bdi in filtered)
                {
                    // Items are resolved through the sheet's own container. A sheet without one
                    // fails here, the exception is logged, and the bag keeps only the names added
                    // so far.
                    Item bdi = sheet.Container.GetItem(guid_bdi);
                    if ( bdi == null )
                        continue;

                    string bdi_name = bdi.GetStringAttr("ft_bdi_10", "ft_bdi_10_name");
                    if( bdi_name == null || bdi_name.Length < 1 ) 
                        continue;

                    bag.Put(bdi_name);
                }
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

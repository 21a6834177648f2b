/*
 * Provides the grid-list behaviour for breakdown items bound to the ft_bdi_10 table. The layout
 * shows name, parent-category and user-tag columns, turns on row filtering and sorts by parent
 * category. DoCreateNew builds new items from a CmdEventArgs hint. When no usable hint is passed,
 * CreateDefaultHint builds one from FigureDefaultCategoryGuid. That method takes the first filter
 * on the parent-category column, and otherwise the key of the first category row. Deletes are
 * confirmed through a Yes/No warning box, and the remaining members return fixed resource keys for
 * names, images, drag-drop and command texts.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Galdero.Util;

namespace Galdero.FilmTool {

    public class FTBDItemBehavior : GridListBehaviorBase, IGridListBehavior {

        /// <summary>
        /// The three columns are placed at positions 0, 1 and 2, and filtering is enabled on the
        /// whole band. The sort indicator is set last because it needs the parent-category column.
        /// </summary>
        public override void DefaultLayout() {
            try {
                if (!Sanity) {
                    return;
                }
                DefaultLayout_Pre();
                FormatColumn("ft_bdi_10_name", false, 0, 200);
                FormatColumn("guid_bdi_10_parentcat", false, 1, 150);
                FormatColumn("ft_bdi_10_usertag", false, 2, 60);
                DataBand.Override.AllowRowFiltering = DefaultableBoolean.True;
                // If the band has no parent-category column, the method returns here, leaving the
                // rows unsorted but the rest of the layout applied.
                if (!DataBand.Columns.Exists("guid_bdi_10_parentcat")) {
                    return;
                }
                DataBand.Columns["guid_bdi_10_parentcat"].
                    SortIndicator = SortIndicator.Ascending;

            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // DefaultLayout

        /// <summary> Currently serves as default guid.  Returns
        /// the guid of the first category </summary>
        public string FigureDefaultCategoryGuid() {
            // An active filter on the parent-category column takes priority over the table
            // fallback. Example: filters {"abc"} give "abc" no matter what the category table
            // holds. With no filter, the guid_common_10_fkey value of row 0 of ft_bdcat_10 is
            // returned.
            try {
                string[] filters = GetFilters("guid_bdi_10_parentcat");
                if (filters == null || filters.Length < 1) {
                    DataTable table = UserItems.RawDS.Tables["ft_bdcat_10"];
                    // A missing category table or an empty one yields null. DoCreateNew then works
                    // from a command carrying a null guid.
                    if (table == null) { return null; }
                    if (table.Rows.Count < 1) { return null; }
                    // The as-cast gives null instead of throwing when the cell holds DBNull or a
                    // non-string value.
                    string res = table.Rows[0]["guid_common_10_fkey"] as string;
                    return res;
                } else {
                    return filters[0].ToString();
                }
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // FigureDefaultCategoryGuid

        /// <summary>
        /// The category item and its name are looked up only for the log line. The returned command
        /// carries the guid whether or not the item or its name was found. Null is returned only
        /// when an exception is caught.
        /// </summary>
        public CmdEventArgs CreateDefaultHint() {
            try {
                string guid = FigureDefaultCategoryGuid();
                Item item = UserItems.GetItem(guid);
                string filter = null;
                if (item != null) {
                    filter = item.GetStringAttr("ft_bdcat_10", "ft_bdcat_10_category");
                }
                if (item == null || filter == null || filter.Length < 1) {
                    Diag.LogLine("couldn't find filter for category column");
                } else {
                    Diag.LogLine("found filter " + filter);
                }
                // The explicit cast to IViewPane throws if Tab does not implement it. The catch
                // then returns null, and DoCreateNew gives up.
                CmdEventArgs cmd = CmdEventArgs.Create(((IViewPane)Tab).ViewPaneInfo,
                    "ft_edit_addnew", "fts_gridlist_bd_items", guid);
                return cmd;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // CreateDefaultHint

        // Assigns the bdi to the current default category.
        //
        // Hint can be a CmdEventArgs specifying the parent category.  If
        // it is not, we call CreateDefaultHint to determine a sensible
        // parent category.
        public object DoCreateNew(object hint) {
            try {
                if (!Sanity) {
                    return null;
                }
                // Any hint that is not a CmdEventArgs, null included, is treated as missing and
                // replaced by the default hint.
                CmdEventArgs cmd = hint as CmdEventArgs;
                if (cmd == null) {
                    cmd = CreateDefaultHint();
                    if (cmd == null) {
                        // couldn't get any semblence of useful default out of it
                        return null;
                    }
                }
                // NewBDIHashFromCmd turns the command into the attribute hash for the new item. A
                // null hash stops here with a warning, before NewItemFromDeepHash is called.
                DeepHash h = BreakdownItem.NewBDIHashFromCmd(Root, UserItems, cmd);
                if (h == null) {
                    Diag.LogWarning("Problem making new BDI");
                    return null;
                }
                Item item = UserItems.NewItemFromDeepHash(h);                
                return item;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // DoCreateNew

        /// <summary> Don't do anything in this function, don't show anything, 
        /// because we don't have specs for previewing a bdi</summary>
        /// <param name="item"> The sel item we will work on </param>
        /// <returns> If we return null, the caller will show nothing</returns>
        public Item ItemFromSelEvent(Item item)  {
            return null;
        }
        public override string DragDropKey {
            get {
                return "fts_ddkey_gridlist_bdi";
            }
        }

        /// <summary>
        /// Returns the user's own Yes/No choice from a warning box built from resource keys. If
        /// Sanity fails or showing the box throws, the answer is No.
        /// </summary>
        public override DialogResult ThrowDeleteWarning() {
            try {
                if (!Sanity) {
                    return DialogResult.No;
                }
                DialogResult dr = MessageBoxEx.ShowYesNo(Root,
                    "fts_bdi_ui_delete_formatspec", "fts_bdi_ui_delete_confirm",
                    "ts_appname", "warning");
                return dr;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return DialogResult.No;
            }
        } // ThrowDeleteWarning

        public override string Name {
            get {
                return "fts_gridlist_bd_items";
            }
        } // Name

        public virtual string ImgKey {
            get {
                return "bdi.bmp";
            }
        } // ImgKey

        public override string BindingTableResStr {
            get {
                return "ft_bdi_10";
            }
        } // BindingTableResStr

        public virtual string CanAddNewResStr {
            get {
                return "fts_bdi_ui_addnew";
            }
        } // CanAddNewResStr

        public virtual string CanModifyResStr {
            get {
                return "fts_bdi_ui_modify";
            }
        } // CanModifyResStr

        public virtual string CanCutResStr {
            get {
                return "fts_bdi_ui_cut";
            }
        } // CanCutResStr

        public virtual string CanCopyResStr {
            get {
                return "fts_bdi_ui_copy";
            }
        } // CanCopyResStr

        public virtual string CanPasteResStr {
            get {
                return "fts_bdi_ui_paste";
            }
        } // CanPasteResStr

        public virtual string CanDeleteResStr {
            get {
                return "fts_bdi_ui_delete";
            }
        } // CanDeleteResStr

        /// <summary>
        /// Unlike the category list, items name a non-modal edit command.
        /// </summary>
        public override string NonModalEditCmd {
            get {
                return "ft_activate_bdi";
            }
        } // NonModalEditCmd
    } // class FTBDItemBehavior

} // namespace Galdero.FilmTool

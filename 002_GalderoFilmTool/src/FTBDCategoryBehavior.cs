/*
 * Provides the grid-list behaviour for breakdown category rows, bound to the ft_bdcat_10 table.
 * The layout shows one formatted category column. The other members return fixed resource keys for
 * the list name, image and command texts. The list cannot create or preview categories:
 * DoCreateNew and ItemFromSelEvent both return null. Deletion is answered Yes without a prompt.
 * The methods that have try blocks log any exception through Diag and return a refusing value
 * instead of throwing.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Galdero.Util;

namespace Galdero.FilmTool {

    public class FTBDCategoryBehavior : GridListBehaviorBase, IGridListBehavior {

        /// <summary>
        /// When Sanity is false, layout is skipped. Otherwise DefaultLayout_Pre runs before the
        /// single category column is formatted at position 0. An exception is logged rather than
        /// passed to the caller.
        /// </summary>
        public override void DefaultLayout() {
            try {
                if (!Sanity) {
                    return;
                }
                DefaultLayout_Pre();
                FormatColumn("ft_bdcat_10_category", false, 0, 300);
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // DefaultLayout

        /// <summary>
        /// Returns null on every path, whatever hint is given, so this list never yields a new
        /// category item.
        /// </summary>
        public object DoCreateNew(object hint) {
            try {
                if (!Sanity) {
                    return null;
                }
                return null;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // DoCreateNew

        /// <summary> Don't do anything in this function, don't show anything, 
        /// because we don't have specs for previewing a bdcategory</summary>
        /// <param name="item"> The sel item we will work on </param>
        /// <returns> If we return null, the caller will show nothing</returns>
        public Item ItemFromSelEvent(Item item) {
            return null;
        }

        /// <summary>
        /// Answers Yes with no message box whenever Sanity holds. It answers No when Sanity fails
        /// or an exception is caught.
        /// </summary>
        public override DialogResult ThrowDeleteWarning() {
            try {
                if (!Sanity) {
                    return DialogResult.No;
                }
                return DialogResult.Yes;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return DialogResult.No;
            }
        } // ThrowDeleteWarning

        public override string Name {
            get {
                return "fts_gridlist_bd_categories";
            }
        } // Name

        public virtual string ImgKey {
            get {
                return "bdi.bmp";
            }
        } // ImgKey

        /// <summary>
        /// Names the table the grid binds to. FTBDItemBehavior.FigureDefaultCategoryGuid reads the
        /// first row of this same table.
        /// </summary>
        public override string BindingTableResStr {
            get {
                return "ft_bdcat_10";
            }
        } // BindingTableResStr

        public virtual string CanAddNewResStr {
            get {
                return "fts_bdcat_ui_addnew";
            }
        } // CanAddNewResStr

        public virtual string CanModifyResStr {
            get {
                return "fts_bdcat_ui_modify";
            }
        } // CanModifyResStr

        public virtual string CanCutResStr {
            get {
                return "fts_bdcat_ui_cut";
            }
        } // CanCutResStr

        public virtual string CanCopyResStr {
            get {
                return "fts_bdcat_ui_copy";
            }
        } // CanCopyResStr

        public virtual string CanPasteResStr {
            get {
                return "fts_bdcat_ui_paste";
            }
        } // CanPasteResStr

        public virtual string CanDeleteResStr {
            get {
                return "fts_bdcat_ui_delete";
            }
        } // CanDeleteResStr

        /// <summary>
        /// Null means categories offer no non-modal edit command. The item list returns
        /// ft_activate_bdi here instead.
        /// </summary>
        public override string NonModalEditCmd {
            get {
                return null;
            }
        } // NonModalEditCmd
    } // class FTBDCategoryBehavior

} // namespace Galdero.FilmTool

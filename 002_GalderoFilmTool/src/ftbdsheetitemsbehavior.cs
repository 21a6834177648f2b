/*
 * Configures the grid pane that lists the items inside a breakdown sheet. It marks itself as a
 * pane target, lays out the parent category, user tag and name columns, supplies list-specific
 * resource keys and exposes the edit tab's current item. Its item bag cache is created on first
 * access and is tied to the ft_bdsheet_10 owner table and its item-bag auxiliary table.
 */
using System;
using System.Windows.Forms;

using Galdero.Util;
using SchemaDisp = Galdero.Util.Layout.SchemaDisp;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;

namespace Galdero.FilmTool {
    /// <summary>
    /// Items within Breakdown Sheet (pane, not tab).
    /// </summary>
    public class FTBDSheetItemsBehavior : FTBDItemBehavior, IGridListBehavior
    {
        /// <summary>
        /// Stays null until ItemBagCache is first read, and holds the cache after that.
        /// </summary>
        protected ItemBagCache _itembagcache ;

        public override bool TargetPane
        {
            get
            {
                // Always true, which marks this behavior for the sheet's pane rather than for a
                // tab of its own.
                return true;
            }
        }

        public override void DefaultLayout()
        {
            try
            {
                if(!Sanity) {
                    return ;
                }

                // The three columns are formatted after DefaultLayout_Pre, in display positions 0,
                // 1 and 2.
                DefaultLayout_Pre() ;

                FormatColumn("guid_bdi_10_parentcat", false, 0, 120);
                FormatColumn("ft_bdi_10_usertag", false, 1, 40);
                FormatColumn("ft_bdi_10_name", false, 2, 100);

                DataBand.Override.AllowRowFiltering = DefaultableBoolean.True;
            } catch(Exception ex)
            {
                Diag.LogException(ex) ;
            }
        }

        protected Item CurEditItem
        {
            get { 
                EditTabWithList tab = Tab as EditTabWithList ;
                // Returns null when the owning tab is not an EditTabWithList, so callers must
                // handle a missing item.
                if(tab == null) {
                    return null; 
                }
                return tab.CurEditItem ;
            }
        }

        #region IGridListBehavior Members

        public override string CanAddNewResStr { get { return "fts_bdilist_addnew";}}
        public override string CanModifyResStr { get { return "fts_bdilist_modify";}}
        public override string CanCutResStr    { get { return "fts_bdilist_cut"; }}
        public override string CanCopyResStr   { get { return "fts_bdilist_copy"; }}
        public override string CanPasteResStr  { get { return "fts_bdilist_paste"; }}
        public override string CanDeleteResStr { get { return "fts_bdilist_delete"; }}

        public override ItemBagCache ItemBagCache
        {
            get
            {
                if(_itembagcache == null) {
                    EditTabWithList tab = Tab as EditTabWithList ;
                    // Built once, using whatever Tab is set at first access. If that tab is not an
                    // EditTabWithList, null is passed to the cache.
                    _itembagcache = new ItemBagCache(tab,
                        "ft_bdsheet_10",                 // owner table
                        "ft_bdsheet_10_list_sheet_10_itembag"); // aux table
                }
                return _itembagcache ;
            }
        }

        #endregion

    }
}

/*
 * Drives the breakdown-sheet grid list. It supplies a page-aware cell comparer, adds two
 * calculated display columns, arranges each sheet over a multi-row cell layout, creates new
 * sheets, asks before deletion and colors each row from its sheet. DefaultLayout is the layout
 * entry point and must add the calculated columns before CreateLayout, because CreateLayout looks
 * those columns up by key. The comparer is built once, on first request, and kept in the inherited
 * _cellcomparer field. Each method logs its exceptions through Diag rather than letting them reach
 * the grid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Galdero.Util;
using SchemaDisp = Galdero.Util.Layout.SchemaDisp;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;

namespace Galdero.FilmTool {
    public class FTBDSheetBehavior : GridListBehaviorBase, IGridListBehavior
    {
        protected override IComparer CellComparer
        {
            get
            {
                // Built lazily from the current Root, DataStore and SchemaDisp; the cached
                // comparer does not pick up later changes to those.
                if(_cellcomparer == null) {
                    _cellcomparer = new BDSheetCellComparer(
                        Root,
                        DataStore,
                        ViewMgr.SchemaDisp) ;
                }
                return _cellcomparer ;
            }
        }


        public override void DefaultLayout() {
            try {
                // When Sanity is false the method returns before touching the grid, and the layout
                // stays as it was.
                if(!Sanity) {
                    return ;
                }

                // Must run first, because CreateLayout indexes the two calculated columns by key
                // and expects both to exist.
                AddUnboundColumns();
                DefaultLayout_Pre();
               
                CreateLayout();
            } catch(Exception ex) {
                Diag.LogException(ex) ;
            }
        }

        /// <summary>
        /// Add '(calc columns)' to be displayeed.
        /// </summary>
        public virtual void AddUnboundColumns()
        {
            try {
                // Only the page-count column is checked, so its presence is taken to mean both
                // calculated columns are there. This keeps repeated DefaultLayout calls from
                // adding duplicate columns.
                if(DataBand.Columns.Exists("ft_bdsheet_10_calc_pagecount_display"))
                    return ;
                DataBand.Columns.Add(
                    "ft_bdsheet_10_calc_pagecount_display",
                    Root.ResStr("ft_bdsheet_10_calc_pagecount_display"));
                DataBand.Columns.Add(
                    "ft_bdsheet_10_calc_cast_id_list_display",
                    Root.ResStr("ft_bdsheet_10_calc_cast_id_list_display"));
            } catch(Exception ex) {
                Diag.LogException(ex) ;
            }
        }

        /// <summary>
        /// Layout the grid to have 3 or so rows per item, with columns with 
        /// room to display the synopsis
        /// </summary>
        public virtual void CreateLayout()
        {
            try {
                Layout.Override.RowAppearance.AlphaLevel = 
                    (short) 60 ; // Allow alt row appearance insted of using unbound col
                Layout.Override.RowAppearance.BorderAlpha = Alpha.Transparent;

                // Row-layout mode has to be switched on for the FormatRowLayout placements below
                // to apply.
                DataBand.UseRowLayout = true ;

                ColumnsCollection c = DataBand.Columns ;

                // Easier to set a for each then single elements, for left/top/width/height 
                // Columns in each cell -1=at end, others=absolute position

                FormatRowLayout(c["ft_bdsheet_10_scenes"]                    , -1, 0,0 , 2,2,2, -1);
                FormatRowLayout(c["ft_bdsheet_10_int_ext"]                   , -1, 2,0 , 1,2,2, -1);
                FormatRowLayout(c["ft_bdsheet_10_set"]                       , -1, 3,0 , 4,2,3, -1);
                FormatRowLayout(c["ft_bdsheet_10_day_night"]                 , -1, 7,0 , 2,2,2, -1);
                FormatRowLayout(c["ft_bdsheet_10_sheet_id"]                  , -1, 9,0 , 1,2,1, -1);
                
                FormatRowLayout(c["ft_bdsheet_10_synopsis"]                  , -1, 0,2 , 7,2,2, -1);
                FormatRowLayout(c["ft_bdsheet_10_calc_pagecount_display"]    , -1, 9,2 , 1,2,1, -1);
                FormatRowLayout(c["ft_bdsheet_10_calc_cast_id_list_display"] , -1, 7,2 , 2,2,1, -1);

                // Spacing is added only after each sheet's row, which separates one sheet's
                // multi-row block from the next.
                DataBand.Override.RowSpacingAfter  = 2 ;
                DataBand.Override.RowSpacingBefore = 0 ;
                DataBand.Override.AllowRowFiltering  = DefaultableBoolean.True ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
            }
        }


        public override string DragDropKey {
            get { return "fts_ddkey_gridlist_skedentries" ; }
        }


        #region IGridListBehavior methods

        public object DoCreateNew(object hint) { 
            try {
                if(!Sanity) {
                    return null ;
                }
                // Create a new breakdown sheet
                DeepHash hash = SheetUtil.NewSheetHash(UserItems, Root) ;
                // A null hash from SheetUtil.NewSheetHash means no sheet was prepared. Null is
                // returned and no item is created.
                if(hash == null) { 
                    return null ;
                }
                // The new sheet is created in UserItems from the hash and returned. If an
                // exception occurs, null is returned, so the caller sees the same result as a
                // refused create.
                Item newsheet = UserItems.NewItemFromDeepHash(hash);
                return newsheet ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return null ;
            }
        }
        public Item ItemFromSelEvent(Item item)
        {
            // Sheets are not derived from selection events in other lists, so this always returns
            // null.
            return null ;
        }

        #endregion

        public override DialogResult ThrowDeleteWarning() { 
            try {
                // Returns No when Sanity fails or when showing the prompt throws, so a failure is
                // never taken as confirmation.
                if(!Sanity) {
                    return DialogResult.No;
                }
                DialogResult r = MessageBoxEx.ShowYesNo(
                    Root, 
                    "fts_sheet_ui_delete_formatspec",
                    "fts_sheet_ui_delete_confirm",
                    "ts_appname",
                    "");
                return r ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return DialogResult.No ;
            }
        }


        public override void InitRow(Item sheet, UltraGridRow row) {
            try {
                // The base initialization runs first, so the per-sheet colors set below are
                // applied after whatever the base does to the row.
                base.InitRow(sheet, row) ;
                Color c_text, c_bg, c_unused, c_border ;
                // Four colors come back through out parameters, and all four are passed on to
                // SetRowColors.
                SkedEntryColors.FigureColorsFromSheet(Root, sheet,
                    out c_text, out c_bg, out c_unused, out c_border) ;
                    SetRowColors(row, c_text, c_bg, c_unused, c_border) ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
            }
        }


        #region IGridListBehavior Members
        public override string Name
        {
            get
            {
                return "fts_gridlist_bd_sheets";
            }
        }

        public virtual string ImgKey
        {
            get
            {
                return "bdsheet.bmp" ;
            }
        }

        public override string BindingTableResStr
        {
            get
            {
                return "ft_bdsheet_10";
            }
        }
        /// <summary>
        /// Resource keys for the sheet list's add, modify, cut, copy, paste and delete actions, all
        /// sharing the fts_sheet_ prefix.
        /// </summary>
        public virtual string CanAddNewResStr { get {  return "fts_sheet_addnew";}}
        public virtual string CanModifyResStr { get {  return "fts_sheet_modify";}}
        public virtual string CanCutResStr    { get {  return "fts_sheet_cut";}}
        public virtual string CanCopyResStr   { get {  return "fts_sheet_copy";}}
        public virtual string CanPasteResStr  { get {  return "fts_sheet_paste";}}
        public virtual string CanDeleteResStr { get {  return "fts_sheet_delete";}}

        public override string NonModalEditCmd
        {
            get
            {
                return "ft_activate_bdsheet";
            }
        }
        #endregion

    }
}

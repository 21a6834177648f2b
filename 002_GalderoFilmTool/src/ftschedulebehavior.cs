/*
 * Runs the schedule grid list. It lays out the name and start-date columns with the start date
 * read-only, creates schedules from a hash prepared by SkedUtil, asks for confirmation before
 * deletion, and provides the schedule list's resource keys and edit command. Each action catches
 * and logs its own exceptions, then returns null or No, so a failure looks like a cancelled
 * action.
 */
using System;
using System.Windows.Forms ;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using Galdero.Util;

using SchemaDisp = Galdero.Util.Layout.SchemaDisp;


namespace Galdero.FilmTool
{
    /// <summary>
    /// Schedule behavior.
    /// </summary> 
    public class FTScheduleBehavior : GridListBehaviorBase, IGridListBehavior
    {
        public override void Init(ITab tab, UltraGridEx grid)
        {
            // Adds nothing beyond the base initialization.
            base.Init(tab, grid); 
        }

        public override void DefaultLayout()
        {
            try {
                if(!Sanity) {
                    return ;
                }

                DefaultLayout_Pre() ;

                FormatColumn("ft_schedule_10_name",       false, 0, 200);
                FormatColumn("ft_schedule_10_start_date", false,  1, 200);


                // The read-only step is skipped when the band has no start-date column, so the
                // indexer below only runs for a key that exists.
                if(!DataBand.Columns.Exists("ft_schedule_10_start_date")) {
                    return ;
                }
                // Start dates are shown in the grid but cannot be edited there.
                DataBand.Columns["ft_schedule_10_start_date"].CellActivation = 
                    Activation.NoEdit ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
            }
        }


        #region IGridListBehavior methods

        public object DoCreateNew(object hint) { 
            try {
                if(!Sanity) {
                    return null ;
                }
                // Create a new, schedule
                DeepHash hash = SkedUtil.NewSkedHash(UserItems, Root) ;
                // A null hash means SkedUtil produced no schedule data. Null is returned and no
                // item is created.
                if(hash == null) { 
                    return null ;
                }
                Item schedule = UserItems.NewItemFromDeepHash(hash);
                return schedule ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return null ;
            }
        }
        public Item ItemFromSelEvent(Item item)
        {
            // Schedules are not derived from other lists' selection events, so this always returns
            // null.
            return null ;
        }
        #endregion


        public override DialogResult ThrowDeleteWarning() { 
            try {
                // Returns No when Sanity fails or when showing the prompt throws, so a failure is
                // never taken as a Yes.
                if(!Sanity) {
                    return DialogResult.No;
                }
                DialogResult r = MessageBoxEx.ShowYesNo(
                    Root, 
                    "fts_schedule_ui_delete_formatspec",
                    "fts_schedule_ui_delete_confirm",
                    "ts_appname",
                    "");
                return r ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return DialogResult.No ;
            }
        }

        #region IGridListBehavior Members
        public override string Name
        {
            get
            {
                return "fts_gridlist_schedules";
            }
        }

        public virtual string ImgKey
        {
            get
            {
                return "schedule.bmp" ;
            }
        }

        public override string BindingTableResStr
        {
            get
            {
                return "ft_schedule_10";
            }
        }

        
        /// <summary>
        /// Resource keys for add, modify, cut, copy, paste and delete on the schedule list, all
        /// sharing the fts_schedule_ prefix.
        /// </summary>
        public virtual string CanAddNewResStr { get {  return "fts_schedule_addnew";}}
        public virtual string CanModifyResStr { get {  return "fts_schedule_modify";}}
        public virtual string CanCutResStr    { get {  return "fts_schedule_cut";}}
        public virtual string CanCopyResStr   { get {  return "fts_schedule_copy";}}
        public virtual string CanPasteResStr  { get {  return "fts_schedule_paste";}}
        public virtual string CanDeleteResStr { get {  return "fts_schedule_delete";}}

        public override string NonModalEditCmd
        {
            get
            {
                return "ft_activate_schedule";
            }
        }
        #endregion

    }
}

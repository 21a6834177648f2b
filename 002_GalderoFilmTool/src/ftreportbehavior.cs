using System;

using Galdero.Util;

namespace Galdero.FilmTool
{
    /// <summary>
    ///Behavior for reports - focused on Film/TV reporting needs.
    /// </summary>
    public class FTReportBehavior : ReportBehavior, IGridListBehavior
    {

        /// <summary>
        /// Look for t_report_10_category value and right now 
        /// soft code to not display a couple of reports for FilmTool.
        /// </summary>
        public override void InitRow(Item item, Infragistics.Win.UltraWinGrid.UltraGridRow row)
        {
            try {
                base.InitRow(item, row);
                // The base setup always runs, even when item or row is null.
                if(item == null) {
                    return ;
                }
                if(row == null) {
                    return ;
                }
                string category = item.GetStringAttr(
                    "t_report_10",
                    "t_report_10_category");

                // Reports with no category stay visible.
                if(category == null || category.Length < 1) {
                    return ; // keep going as usual
                }
                switch(category) {
                    case "fts_repcat_callsheet_schedule":
                    case "fts_repcat_callsheet_talent":
                        // hide this guy
                        row.Hidden = true ;
                        // The row is also deselected, so a hidden report cannot stay selected and
                        // be acted on unseen.
                        row.Selected = false ;
                        break ;
                }
            } catch(Exception ex) {
                Diag.LogException(ex) ;
            }
        }

    }
}

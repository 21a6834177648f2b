using System;
using System.Windows.Forms;

using Galdero.Util;

using Infragistics.Win.UltraWinGrid ;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;

namespace Galdero.FilmTool {
	/// <summary>
	/// FLocation behavior for film tool app - responds to changes in 
	/// location selections.
	/// </summary>
	public class FTLocationBehavior : LocationBehavior
	{
        public override void Init(ITab tab, UltraGridEx grid)
        {
            try { 
                base.Init(tab, grid);
                GridListTab gtab = Tab as GridListTab ;
                if(gtab == null) {
                    return ;
                }
                // The location list follows selections made in the breakdown sheet tab.
                gtab.ListenForSelByType(typeof(BreakdownSheetTab));
            } catch(Exception ex) { 
                Diag.LogException(ex) ;
            }
        }

        /// <summary>
        /// Attempt to derive the selected item from the sel_x_event item.
        /// </summary>
        public override Item ItemFromSelEvent(Item item)
        {
            try {
                if(item == null) {
                    return null ;
                }
                // can't do anything with this
                if(!item.ItemType.Equals("ft_bdsheet_10")) { 
                    return null ;
                }
                Item selitem =  item.GetLink("ft_bdsheet_10",
                    "guid_bdsheet_10_location");
                return selitem ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return null ;
            }
        }
    }
}

using System;
using System.Windows.Forms;

using Galdero.Util;
using SchemaDisp = Galdero.Util.Layout.SchemaDisp;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;

namespace Galdero.FilmTool {
    /// <summary>
    /// Contact behavior for film tool app - responds to changes in 
    /// contact selections.
    /// </summary>
    public class FTContactBehavior : ContactBehavior
    {
        public override void Init(ITab tab, UltraGridEx grid)
        {
            try { 
                base.Init(tab, grid);
                GridListTab gtab = Tab as GridListTab ;
                if(gtab == null) {
                    return ;
                }
                // The contact list follows selections made in the breakdown sheet tab.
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
                // Only breakdown items carry a primary contact link. Any other type, or a missing
                // link, gives null.
                if(item == null) {
                    return null ;
                }
                // can't do anything with this
                if(!item.ItemType.Equals("ft_bdi_10")) { 
                    return null ;
                }
                Item primarycontact = item.GetLink(
                    "ft_bdi_10",
                    "guid_bdi_10_primarycontact") ;
                return primarycontact ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return null ;
            }
        }

    }


}

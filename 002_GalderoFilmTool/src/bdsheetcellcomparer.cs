/*
 * Sorts breakdown-sheet grid cells column by column. Scene and sheet id cells go through a
 * SceneComparer, the page-count cell compares decimals read from each row's Item, and any other
 * column falls back to CellComparerBase. Arguments that are not grid cells are ordered by
 * UtilMisc.CompareNulls. Any exception is logged and reported as 0, so a failing comparison leaves
 * the pair treated as equal instead of stopping the sort.
 */
using System;

using Galdero.Util;
using Galdero.Util.Layout ;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Galdero.FilmTool
{
    /// <summary>
    /// Compare 2 grid cells, to sort by pages.
    /// </summary>
	public class BDSheetCellComparer : CellComparerBase
    {
        protected SceneComparer _scene_comparer = null ;

        public BDSheetCellComparer(
            AppRoot root,
            IDataStore items,
            SchemaDisp sd) : base(root, items, sd)
        { 
        }

        protected SceneComparer SceneComparer 
        {
            get 
            { 
                // Created on first use and then reused for every later comparison made by this
                // instance.
                if(_scene_comparer == null) {
                    _scene_comparer = new SceneComparer() ;
                }
                return _scene_comparer ; 
            }
        }

        public override int Compare(object a, object b)
        {
            UltraGridCell ao, bo ;
            int r ;
            try {
                ao = a as UltraGridCell ;
                bo = b as UltraGridCell ;

                if(ao == null || bo == null) {
                    r = UtilMisc.CompareNulls(a, b) ;
                } else {
                    switch(ao.Column.Key) {
                        case "ft_bdsheet_10_scenes":
                            r = SceneComparer.Compare(ao.Value, bo.Value);
                            break ;
                        case "ft_bdsheet_10_sheet_id":
                            r = SceneComparer.Compare(ao.Value, bo.Value);
                            break ;
                        case "ft_bdsheet_10_calc_pagecount_display":
                            // Page counts come from the Item in each row's Tag, not from this
                            // cell's value; this column is one that AddUnboundColumns adds outside
                            // the bound data. A row whose Tag is not an Item gives null and is
                            // ordered by CompareNulls.
                            r = ComparePageCounts(ao.Row.Tag as Item, bo.Row.Tag as Item) ;
                            break ;
                        default:
                            r = base.Compare(a, b);
                            break;
                    }
                }
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                r = 0 ;
            }
            return r ;
        }

        /// <summary>
        /// Compare by Page count values, which are nullable decimals.
        /// </summary>
        protected int ComparePageCounts(Item a, Item b)
        { 
            try {
                if(a == null || b == null) {
                    return UtilMisc.CompareNulls(a, b) ;
                }

                decimal ad = SheetUtil.PageCountAsDecimal(a) ;
                decimal bd = SheetUtil.PageCountAsDecimal(b) ;
                // Example: counts of 1.5 and 2 give a negative result, so in ascending order the
                // 1.5-page sheet comes first.
                return ad.CompareTo(bd) ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return 0 ;
            }
        }
    }
}

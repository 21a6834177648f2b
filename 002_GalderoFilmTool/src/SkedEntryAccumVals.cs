/*
 * Computes the running values each schedule entry carries from the values stored on the entry
 * before it. These are its one-based position, date, shoot day and page total. FigureNext reads
 * the previous entry with CreateFromEntry and figures each field with its own method. Because
 * every step reads the previous entry's stored attributes, entries chain correctly only when each
 * result is written back with TransferToEntry before the next entry is figured. A daybreak
 * attached to the previous entry advances the shoot day and date and resets the page total.
 */
using System;

using Galdero.Util;
using Galdero.Util.Conflicts;
using Galdero.Util.Layout;

namespace Galdero.FilmTool
{
    /// <summary>
    /// Value type, so assignments and returns copy all four fields.
    /// </summary>
    public struct SkedEntryAccumVals
    {
        #region atrributes

        public int OneBasedIdx;
        public DateTime Date;
        public int ShootDay;
        public decimal Pages;
        #endregion
        #region initializers
        /// <summary>
        /// Starting state: index 1, shoot day 1, zero pages, and DateTime.MinValue as a date that
        /// has not been figured. Each access builds a new instance.
        /// </summary>
        public static SkedEntryAccumVals Empty
        { 
            get
            {
                SkedEntryAccumVals sav = new SkedEntryAccumVals();
                sav.OneBasedIdx = 1;
                sav.Date = DateTime.MinValue;
                sav.ShootDay = 1;
                sav.Pages = 0;
                return sav;
            }
        }
        /// <summary>
        /// Reads the four values back from an entry's attributes, taking pages from the whole and
        /// eighths strings. A null entry gives Empty. A missing attribute or one of another type
        /// makes a cast throw, and then the whole result becomes Empty, not just that field.
        /// </summary>
        public static SkedEntryAccumVals CreateFromEntry(Item entry)
        { 
            try
            {
                SkedEntryAccumVals r = SkedEntryAccumVals.Empty;
                if ( entry == null )
                    return r;

                r.OneBasedIdx = (int)entry.GetAttr(
                    "ft_schedule_entry_10", "ft_schedule_entry_10_index");

                r.Date = (DateTime)entry.GetAttr(
                    "ft_schedule_entry_10", "ft_schedule_entry_10_current_date");

                r.ShootDay = (int)entry.GetAttr(
                    "ft_schedule_entry_10", "ft_schedule_entry_10_current_shoot_day_num");

                string st_total_pgs = (string)entry.GetAttr(
                    "ft_schedule_entry_10", "ft_schedule_entry_10_running_total_pgs");
                string st_total_pgs_eighths = (string)entry.GetAttr(
                    "ft_schedule_entry_10", "ft_schedule_entry_10_running_total_pgs_eighths");

                r.Pages = UtilMisc.StringAndEighthsToDecimal(st_total_pgs, st_total_pgs_eighths);

                return r;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return SkedEntryAccumVals.Empty;
            }
        }

        #endregion
        #region methods
        #region building/unbuiling Items
        /// <summary>
        /// Reverses CreateFromEntry: splits Pages into whole and eighths strings with
        /// UtilMisc.ToEighths, storing null or empty parts as empty strings, and writes them with
        /// the date, shoot day and index.
        /// </summary>
        public void TransferToEntry(Item entry)
        {
            try
            {
                if ( entry == null )
                    return;
                string whole, eighths;
                UtilMisc.ToEighths(this.Pages, out whole, out eighths);
                if ( whole == null || whole.Length < 1 )
	                whole = "";
                if ( eighths == null || eighths.Length < 1 )
	                eighths = "";
                entry.SetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_current_date", this.Date);
                entry.SetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_current_shoot_day_num", this.ShootDay);
                entry.SetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_running_total_pgs", whole);
                entry.SetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_running_total_pgs_eighths", eighths);
                entry.SetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_index", OneBasedIdx);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
            }
        }
        #endregion
        public override string ToString()
        {
            try
            {
                string ret_str = "Idx:  " +OneBasedIdx +" Date: " +Date.ToShortDateString() +
                    " ShootDay: " +ShootDay + " Pgs: " +Pages;
                return ret_str;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return "";
            }
        }

        #region do the next calculations
        /// <summary>
        /// Keeps the previous entry's shoot day unless the item attached to that entry is a
        /// daybreak, which adds one: day 3 followed by a daybreak gives 4. No previous entry, or
        /// one with no attached item, restarts at 1. A previous value below 1 is first raised to 1.
        /// </summary>
        public static int FigureNextShootDay(Item schedule, Item entry_prev, Item entry, int shootday_prev)
        {
            if ( shootday_prev < 1 ) 
                shootday_prev = 1;
            try
            {
                if ( schedule == null )
                    return shootday_prev;
                if ( entry == null )
                    return shootday_prev;
                if (  entry_prev == null ) // one based
                    return 1;

                Item prev_item = SkedEntryUtil.GetAttachedItem(entry_prev);
                if ( prev_item == null )
                    return 1;

                string str_prev_tablename = prev_item.ItemType;
                if ( str_prev_tablename == "ft_daybreak_10" ) // inc shoot day only after a daybreak
                {
                    int next = shootday_prev + 1;
                    return next;
                }
                return shootday_prev;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return shootday_prev;
            }
        }

        /// <summary>
        /// A daybreak on the previous entry resets the carried total to 0; then the current entry's
        /// pages are added if its attached item is a sheet. Example: a total of 2.5 and a current
        /// sheet of 1 3/8 give 3.875, or 1.375 after a daybreak. Entries with other items or none
        /// keep the total; a negative total is first set to 0.
        /// </summary>
        public static decimal FigureNextPages(Item schedule, Item entry_prev, Item entry, decimal prev_pgs)
        {
            if ( prev_pgs < 0 ) 
                prev_pgs = 0;
            try
            {
                if ( schedule == null )
                    return prev_pgs;
                if ( entry == null )
                    return prev_pgs;

                Item prev_item = SkedEntryUtil.GetAttachedItem(entry_prev);
                if( prev_item != null && prev_item.ItemType.Equals("ft_daybreak_10") )
                {
                    prev_pgs = 0;
                }

    
                Item item = SkedEntryUtil.GetAttachedItem(entry);
                if ( item == null ) // entry may or may not have an item attached
                    return prev_pgs;

                string table = item.ItemType;

                if ( 0 == String.CompareOrdinal(table,"ft_bdsheet_10") )
                {
                    decimal sheet_pgs = SheetUtil.PageCountAsDecimal(item);
                    decimal next = prev_pgs + sheet_pgs;
                    return next;
                }
                return prev_pgs;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return prev_pgs;
            }
        }

        /// <summary>
        /// If the previous entry has an attached item, the date stays the same unless that item is
        /// a daybreak. A daybreak makes SkedUtil.FigureNextDate pick the following date with
        /// days_off in mind. No previous entry, or no attached item, resets the date to
        /// SkedUtil.GetProductionStartDate.
        /// </summary>
        public static DateTime FigureNextDate(AppRoot root, Item schedule, Item entry_prev, Item entry, DateTime date_prev, int shoot_day_prev, ConflictData days_off)
        {
            try
            {
                if ( schedule == null )
                    return date_prev;
                if ( entry == null )
                    return date_prev;
                
                if( entry_prev != null && null != SkedEntryUtil.GetAttachedItem(entry_prev) )
                {
                    Item prev_item = SkedEntryUtil.GetAttachedItem(entry_prev);
                    if ( prev_item == null )
                        return date_prev;
                    string str_prev_tablename = prev_item.ItemType;
                    if ( str_prev_tablename == "ft_daybreak_10" ) 
                    {
                        DateTime next;
                        SkedUtil.FigureNextDate(days_off, date_prev, out next);
                        return next; 
                    }
                    return date_prev;
                }
                else
                {
                    return SkedUtil.GetProductionStartDate(root, schedule, days_off);
                }
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return date_prev;
            }
        }

        /// <summary>
        /// The first entry, with no previous entry, is 1; every later entry is the previous index
        /// plus one.
        /// </summary>
        public static int FigureNextIdx(Item schedule, Item entry_prev, Item entry, int prev_one_based_idx)
        {
            try
            {
                if ( entry_prev == null )
                    return 1;

                return prev_one_based_idx + 1;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return 1;
            }
        }

        /// <summary>
        /// FigureNext
        /// </summary>
        /// <param name="root"></param>
        /// <param name="schedule"></param>
        /// <param name="entry_prev"></param>
        /// <param name="entry"></param>
        /// <param name="days_off"></param>
        /// <returns></returns>
        public static SkedEntryAccumVals FigureNext(AppRoot root, Item schedule, 
            Item entry_prev, Item entry, 
            ConflictData days_off) 
        {
            try
            {
                SkedEntryAccumVals current = SkedEntryAccumVals.Empty;

                // A null entry returns Empty without reading the previous entry.
                if ( entry == null )
	                return current;

                // Without a previous entry the values stay at Empty, so the first entry gets index
                // 1, shoot day 1, only its own sheet pages and the production start date.
                SkedEntryAccumVals prev = SkedEntryAccumVals.Empty;

                if(  entry_prev != null)
                    prev = SkedEntryAccumVals.CreateFromEntry(entry_prev);

                // Each field is figured only from the previous entry's values, not from the other
                // current fields, so the order of these calls does not change the result.
                current.OneBasedIdx = SkedEntryAccumVals.FigureNextIdx(schedule, entry_prev, entry, prev.OneBasedIdx);

                current.Date = SkedEntryAccumVals.FigureNextDate(root, schedule, entry_prev, entry, 
                    prev.Date, prev.ShootDay, days_off);

                current.ShootDay = SkedEntryAccumVals.FigureNextShootDay(schedule, entry_prev, entry, prev.ShootDay);

                current.Pages = SkedEntryAccumVals.FigureNextPages(schedule, entry_prev, entry, prev.Pages);
                return current;
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return SkedEntryAccumVals.Empty;
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Builds a per-shoot-day code array for one breakdown item and answers questions about such
 * arrays. Build calls BuildFirstPass to mark each working shoot day Work or Hold, depending on
 * whether the item is scheduled that day. It then reads two options from the item and calls
 * BuildSecondPass. That pass blanks the days outside the first-to-last work span and sets start
 * and finish codes. It can also turn the longest held gap of at least the calendar's drop-pickup
 * days into drop and pickup codes. Arrays are 1-based: index 0 is unused and every search starts
 * at 1.
 */
namespace Galdero.FilmTool
{
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Drawing2D;
using Galdero.Util;

using imagelist = System.Windows.Forms.ImageList;
using canvas    = System.Windows.Forms.PictureBox;



public class DODCodeUtil
{
    protected DODCodeUtil() { }

    // static IsPaidCode, IsStartCode, IsWorkCode, IsHoldCode, IsFinishCode

    public static int FindFirstWorkDay(DODCode[] codes)
    {
        return FindFirstDay(codes, DODCode.Work, 1, false);
    }

    // this currently does NOT mark the holidays because people
    // can override holidays so that the workers can work on
    // that day; the holidays need to stay as 'work', even if
    // there is no call to work on that day.
    //
    public static int FindFirstWorkDayMarkBlanks(DODCode[] codes)
    {
        return FindFirstDay(codes, DODCode.Work, 1, true);
    }

    public static int FindFirstWorkDay(DODCode[] codes, int start_day)
    {
        return FindFirstDay(codes, DODCode.Work, start_day, false);
    }

    public static int FindFirstDay(DODCode[] codes, DODCode spec, int start_day)
    {
        return FindFirstDay(codes, spec, start_day, false);
    }

    /// <summary>
    /// Returns the first index at or after start_day whose code equals spec, or -1. With
    /// mark_blanks, every day passed over before the match is set to Empty. For example, with codes
    /// [_, Hold, Hold, Work] and start 1, indices 1 and 2 become Empty and 3 is returned.
    /// </summary>
    public static int FindFirstDay(DODCode[] codes, DODCode spec, int start_day, bool mark_blanks)
    {
        try {
        if (codes == null || codes.Length < 2) return -1;
        // Arrays shorter than 2 and start days outside 1..Length-1 are rejected, because day 0 is
        // never a real day.
        if (start_day < 1 || start_day >= codes.Length) return -1;
        for (int i = start_day; i < codes.Length; i++) {
            if (codes[i] == spec) return i;
            if (mark_blanks) codes[i] = DODCode.Empty;
        }
        } catch (Exception ex) { Diag.LogException(ex); }
        return -1;
    }

    public static int FindDayReverse(DODCode[] codes, DODCode spec, int start_day, bool mark_blanks)
    {
        try {
        if (codes == null || codes.Length < 2) return -1;
        if (start_day < 1 || start_day >= codes.Length) return -1;
        // Walks from start_day down to day 1, mirroring FindFirstDay, and blanks the skipped days
        // when asked.
        for (int i = start_day; i >= 1; i--) {
            if (codes[i] == spec) return i;
            if (mark_blanks) codes[i] = DODCode.Empty;
        }
        } catch (Exception ex) { Diag.LogException(ex); }
        return -1;
    }

    public static int FindLastWorkDay(DODCode[] codes)
    {
        if (codes == null) return -1;
        // Searches backward from the last index, so this finds the last Work day.
        return FindDayReverse(codes, DODCode.Work, codes.Length-1, false);
    }

    // this currently does NOT mark the holidays because people
    // can override holidays so that the workers can work on
    // that day; the holidays need to stay as 'work', even if
    // there is no call to work on that day.
    //
    public static int FindLastWorkDayMarkBlanks(DODCode[] codes)
    {
        if (codes == null) return -1;
        return FindDayReverse(codes, DODCode.Work, codes.Length-1, true);
    }

    public static bool FindLongestHeldDays(DODCode[] codes, int dbdp, int start_work_idx, int finish_work_idx, out int best_drop_idx, out int best_pickup_idx)
    {
        best_drop_idx = -1;
        best_pickup_idx = -1;
        DODCode code_now = DODCode.Empty;
        DODCode code_prev = DODCode.Empty;
        try {
        // A non-positive minimum gap falls back to ShootCalendar.DefaultDBDP.
        if (dbdp < 1) dbdp = ShootCalendar.DefaultDBDP;
        if (codes == null || codes.Length < 2) return false;
        if (start_work_idx < 1) return false;
        if (finish_work_idx < 1) return false;
        if (start_work_idx >= finish_work_idx) return false;
        int cur_drop_idx = -1;
        int cur_pickup_idx = -1;
        // Only Work and Hold codes update code_prev, so other codes in between, such as blanks, do
        // not break a Work-to-Hold or Hold-to-Work transition.
        for (int i = start_work_idx; i <= finish_work_idx; i++) {
            code_now = codes[i];
            // start holding?
            if (code_prev == DODCode.Work && code_now == DODCode.Hold) {
                // The days before i may not be Work, so the drop day is found by walking back to
                // the last actual Work day.
                cur_drop_idx = FindDayReverse(codes, DODCode.Work, i-1, false);
            }
            // finished holding?
            else if (code_prev == DODCode.Hold && code_now == DODCode.Work) {
                cur_pickup_idx = i;
                // The gap is pickup minus drop. For example, Work at 2, Hold at 3 to 6 and Work at
                // 7 give 7 - 2 = 5, which is kept when dbdp is 3 or less. The best gap starts at
                // -1 - -1 = 0, so the first qualifying gap always wins. Ties keep the earlier gap,
                // since the new one must be strictly longer.
                int new_held_days = cur_pickup_idx - cur_drop_idx;
                int best_held_days = best_pickup_idx - best_drop_idx;
                if (new_held_days >= dbdp && new_held_days > best_held_days) {
                    best_drop_idx = cur_drop_idx;
                    best_pickup_idx = cur_pickup_idx;
                }
            }
            if (code_now == DODCode.Work || code_now == DODCode.Hold)
                code_prev = code_now;
        }        
        if (best_drop_idx < 0 || best_pickup_idx < 0)
            return false;
        return true;
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public static bool MarkStartDropPickupFinish(
    DODCode[] codes, 
    int start_work_idx, int finish_work_idx,
    int drop_idx, int pickup_idx)
    {
        try {
        if (codes == null || codes.Length < 2
        ||  start_work_idx < 1
        ||  finish_work_idx < 1
        ||  drop_idx < 1
        ||  pickup_idx < 1
        ||  start_work_idx >= finish_work_idx
        ||  drop_idx >= pickup_idx)
            return false;

        // If start and drop fall on the same day, that day gets the combined SWD code; otherwise
        // it gets Start and the drop day gets WD. Finish and pickup are combined as PWF in the
        // same way, or split into PW and WF. The days strictly between drop and pickup are then
        // blanked.
        if (start_work_idx == drop_idx)
            codes[start_work_idx] = DODCode.SWD;
        else {
            codes[start_work_idx] = DODCode.Start;
            codes[drop_idx] = DODCode.WD;
        }
        if (finish_work_idx == pickup_idx)
            codes[finish_work_idx] = DODCode.PWF;
        else {
            codes[pickup_idx] = DODCode.PW;
            codes[finish_work_idx] = DODCode.WF;
        }

        // blank out non-first non-last hold days
        //
        for (int i = drop_idx+1; i < pickup_idx; i++)
            codes[i] = DODCode.Empty;
        return true;
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public static bool Build(
    ShootCalendar  cal,
    Item           item,
    out DODCode[]  codes,
    out DateTime[] dts
    )
    {
        codes = null;
        dts = null;

        try {
        if (item == null) return false;
        if (!BuildFirstPass(cal, item.GUID, out codes, out dts))
            return false;
        bool allow_held_days;
        bool use_drop_pickup;
        FindOpts(item, out allow_held_days, out use_drop_pickup);
        // cal is non-null here, because BuildFirstPass returns false for a null calendar.
        int dbdp = cal.DaysBetweenDropPickup;
        if (!BuildSecondPass(codes, allow_held_days, use_drop_pickup, dbdp))
            return false;
        return true;
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    protected static void FindOpts(
    Item item, out bool allow_held_days, out bool use_drop_pickup
    )
    {
        allow_held_days = false;
        use_drop_pickup = false;
        try {
        if (item == null) return;
        Hash options = item.GetOpts();
        if (options == null) return;
        allow_held_days = Opts.GetBoolOpt(options, "ft_skedopts_allowhelddays_bool");
        use_drop_pickup = Opts.GetBoolOpt(options, "ft_skedopts_droppickup_bool");
        } catch (Exception ex) { Diag.LogException(ex); }
    }
    
    protected static bool BuildFirstPass(
    ShootCalendar cal,
    string bdi_guid,
    out DODCode[]  codes,
    out DateTime[] dts
    )
    {
        codes = null;
        dts = null;

        try {
        if (cal == null) return false;
        if (bdi_guid == null || bdi_guid.Length < 1)
            return false;
        // Arrays get one extra slot so that shoot day n sits at index n. For example, 10 shoot
        // days give length 11, using indices 1 to 10.
        int total_shootdays = cal.TotalShootDays;

        // for ease of iterating, we'll start day counting at [1]
        // and leave day [0] empty.
        //
        codes = new DODCode[total_shootdays+1];
        dts   = new DateTime[total_shootdays+1];
        codes[0] = DODCode.Empty;
        dts[0] = DateTime.MinValue;

        for (int i = 1; i <= total_shootdays; i++) {
            ShootDay sd = cal.ShootDayFromNum(i);
            // Null shoot days and days off keep the enum's default code and a default DateTime.
            if (sd == null) continue;
            // no work on days off.
            if (sd.IsDayOff) continue;
            DODCode dodcode = sd.HasBDI(bdi_guid) ? DODCode.Work : DODCode.Hold;
            codes[i] = dodcode;
            dts[i] = sd.Date;
        }
        return true;
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    protected static bool BuildSecondPass(
    DODCode[] codes, 
    bool allow_held_days, 
    bool use_drop_pickup,
    int dbdp
    )
    {
        try {
        if (codes == null || codes.Length < 2) return false;

        // find the first working day and last working day need to do this anyway
        // so we can do the blank-marking while we do it.
        //
        int start_idx = FindFirstWorkDayMarkBlanks(codes);

        // no work days at all?
        if (start_idx < 0) return true;

        // This reverse pass blanks every day after the last Work day. Together with the forward
        // pass, only the span from the first to the last work day keeps Work and Hold codes.
        int finish_idx = FindLastWorkDayMarkBlanks(codes);
        if (finish_idx < 0) return false;

        // one work day?
        //
        if (start_idx == finish_idx) {
            // A single work day gets the combined start-work-finish code.
            codes[start_idx] = DODCode.SWF;
            return true;
        }

        // no opts set? very-simple blank filling case.
        //
        if (!allow_held_days) {
            // Without held days, Hold days inside the span become Empty, so Work, Hold, Work turns
            // into Start, Empty, WF.
            codes[start_idx] = DODCode.Start;
            codes[finish_idx] = DODCode.WF;
            for (int i = start_idx+1; i < finish_idx; i++) {
                if (codes[i] == DODCode.Hold)
                    codes[i] = DODCode.Empty;
            }
            return true;
        }

        // now is when held days come into play

        int best_drop_idx = -1;
        int best_pickup_idx = -1;
        // The drop-pickup option is only considered when held days are allowed.
        bool have_drop_pickup = use_drop_pickup
            ? FindLongestHeldDays(
              codes, dbdp, start_idx, finish_idx,
              out best_drop_idx, out best_pickup_idx)
            : false;

        // no long enough held days? then blank filling again.
        //
        if (!have_drop_pickup) {
            // With no qualifying gap, the Hold days inside the span stay Hold, so they still count
            // as paid.
            codes[start_idx] = DODCode.Start;
            codes[finish_idx] = DODCode.WF;
            return true;
        }

        // start_idx is below finish_idx here and the search only returns drop below pickup, so the
        // call's checks pass.
        MarkStartDropPickupFinish(codes, start_idx,  finish_idx, best_drop_idx,  best_pickup_idx);
        return true;
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public static bool IsPaidCode(DODCode code)
    {
        // Empty and Holiday are unpaid. Hold, Travel, CoTravel and every work variant are paid,
        // and any other value is unpaid.
        try {
        switch (code) {
        case DODCode.Empty:      return false;
        case DODCode.Start:      return true;
        case DODCode.Work:       return true;
        case DODCode.Hold:       return true;
        case DODCode.WD:         return true;
        case DODCode.PW:         return true;
        case DODCode.PWF:        return true;
        case DODCode.WF:         return true;
        case DODCode.SWD:        return true;
        case DODCode.SWF:        return true;
        case DODCode.Holiday:    return false;
        case DODCode.Travel:     return true;
        case DODCode.CoTravel:   return true;
        default:                 return false;
        }
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    /// <summary>
    /// Only Start, and the combined SWD and SWF codes, begin a span.
    /// </summary>
    public static bool IsStartCode(DODCode code)
    {
        try {
        switch (code) {
        case DODCode.Empty:      return false;
        case DODCode.Start:      return true;
        case DODCode.Work:       return false;
        case DODCode.Hold:       return false;
        case DODCode.WD:         return false;
        case DODCode.PW:         return false;
        case DODCode.PWF:        return false;
        case DODCode.WF:         return false;
        case DODCode.SWD:        return true;
        case DODCode.SWF:        return true;
        case DODCode.Holiday:    return false;
        case DODCode.Travel:     return false;
        case DODCode.CoTravel:   return false;
        default:                 return false;
        }
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    public static bool IsHoldCode(DODCode code)
    {
        return code.Equals(DODCode.Hold);
    }

    /// <summary>
    /// Only WF, PWF and SWF end a span.
    /// </summary>
    public static bool IsFinishCode(DODCode code)
    {
        try {
        switch (code) {
        case DODCode.Empty:      return false;
        case DODCode.Start:      return false;
        case DODCode.Work:       return false;
        case DODCode.Hold:       return false;
        case DODCode.WD:         return false;
        case DODCode.PW:         return false;
        case DODCode.PWF:        return true;
        case DODCode.WF:         return true;
        case DODCode.SWD:        return false;
        case DODCode.SWF:        return true;
        case DODCode.Holiday:    return false;
        case DODCode.Travel:     return false;
        case DODCode.CoTravel:   return false;
        default:                 return false;
        }
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    /// <summary>
    /// Every code that marks a worked day counts, including the combined ones. Hold, Holiday,
    /// Travel and CoTravel do not.
    /// </summary>
    public static bool IsWorkCode(DODCode code)
    {
        try {
        switch (code) {
        case DODCode.Empty:      return false;
        case DODCode.Start:      return true;
        case DODCode.Work:       return true;
        case DODCode.Hold:       return false;
        case DODCode.WD:         return true;
        case DODCode.PW:         return true;
        case DODCode.PWF:        return true;
        case DODCode.WF:         return true;
        case DODCode.SWD:        return true;
        case DODCode.SWF:        return true;
        case DODCode.Holiday:    return false;
        case DODCode.Travel:     return false;
        case DODCode.CoTravel:   return false;
        default:                 return false;
        }
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    /// <summary>
    /// Tallies a 0-based list of boxed codes. idx_start and idx_finish end up at the last matching
    /// index. For example, [Start, Hold, WF] gives start 0, finish 2, work 2, hold 1 and total 3.
    /// The result is false when there are no work or paid codes.
    /// </summary>
    public static bool FindInfo(
    System.Collections.ArrayList codes,
    out int idx_start,
    out int idx_finish,
    out int work,
    out int hold,
    out int total
    )
    {
        idx_start = 0;
        idx_finish = 0;
        work = 0;
        hold = 0;
        total = 0;

        try {
        if (codes == null || codes.Count < 1) return false;
        for (int i = 0; i < codes.Count; i++) {
            // Each element must be a boxed DODCode. Any other element throws, and the method logs
            // it and returns false.
            DODCode c = (DODCode) codes[i];
            if (IsStartCode(c))  idx_start  = i;
            if (IsFinishCode(c)) idx_finish = i;
            if (IsWorkCode(c))   work++;
            if (IsHoldCode(c))   hold++;
            if (IsPaidCode(c))   total++;
        }
        if (idx_start < 0) return false;
        if (idx_finish < 0) return false;
        if (work < 1) return false;
        if (total < 1) return false;
        return true;
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }
}


} // Galdero.FilmTool

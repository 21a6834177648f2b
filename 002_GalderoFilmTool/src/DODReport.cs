using System;
using System.Collections;
using DataDynamics.ActiveReports;
using Galdero.Util;
using Galdero.Util.Report;
using Layout = Galdero.Util.Layout;

namespace Galdero.FilmTool
{

  /// <summary>
  /// Expands expanded records into half-month periods of day-of-month, weekday, shoot-day and
  /// per-item code strings; rows with a negative period are the totals pages.
  /// </summary>
  public class DODReport : ExpanderReport
  {
    protected DateTime _schedule_start;
    protected DateTime _schedule_end;
    protected DateTime _cached_period_start;
    protected DateTime _cached_period_end;

    /// <summary>
    /// -1 means periods not built yet; it stays -1 if the calendar has no first or last shoot date.
    /// </summary>
    protected int _num_periods = -1;
    protected ArrayList _periods = null;    
    protected ShootCalendar _shoot_calendar = null;
    protected int _cur_exp_idx = 0;
    protected DODExpander _dod_expander = null;

    // cached period data..........
    protected string _cached_dom = "";
    protected string _cached_dow = "";
    protected string _cached_sd  = "";
    protected ArrayList _cached_shoot_days = null;
    /// <summary>
    /// Starts at -1 so the first lookup counts as a period change and fills the cache.
    /// </summary>
    protected int _cached_period = -1;

    // This records our special columns (beginning, remainders, end, and subtotals)
    // and is good for processing once for this entire report.
    protected DODSpecialColumns _special_columns = null;


    public DODReport(AppRoot root, Item report_entry, IDataStore items, Layout.SchemaDisp schemadisp, Layout.Info info) 
      : base(root, report_entry, items, schemadisp, info)
    {
      // Leaves period start and end at DateTime.MinValue, which CurShootMonth treats as "no
      // period".
      ClearPeriodData();
    }

    protected override void FigureEnumerator()
    {
      try { base.FigureEnumerator(); }
      catch(Exception e) { Diag.LogException(e); }
    }



    // === ReportBase overridables for enumeration .......

    protected override ArrayList GetOrigGuids()
    {
      try
      {
        // We're an enumerator ourselves, but we also need to get
        // some enumerator info passed to us.
        if( !ReportOptions.HaveAnyOptions ) return null;
        // The enumerator key selects which breakdown category supplies the item guids; no key
        // means no rows.
        string bdcat_key = ReportOptions.EnumeratorKey;
        if( bdcat_key == null || bdcat_key.Length < 1 ) return null;

        ArrayList bdcat_guids = BDCat.BdiGuidsFromBdcatKey(UserItems, bdcat_key);
        // Sorting by ID fixes the row order of items on every period page.
        BreakdownItem.SortBdiGuidsByID(UserItems, bdcat_guids);
        return bdcat_guids;
      }
      catch(Exception e) { Diag.LogException(e); }
      return null;
    }


    // =============================================
    // Things take place in terms of periods.
    // Make it public so the DataSchemaDoc can get to it.

    public override int NumPeriods
    {
      get { BuildPeriodsIfNecessary(); return _num_periods; }
    }

    
    /// <summary>
    /// Builds the list of half-month start dates from the first to the last shoot date. Example:
    /// shooting Jan 20 to Feb 10 gives Jan 16 and Feb 1.
    /// </summary>
    protected void BuildPeriods()
    {
      try
      {
        if( !ShootCalendar.FirstShootDate(out _schedule_start) ) return;
        if( !ShootCalendar.LastShootDate(out _schedule_end) ) return;

        // A reversed range leaves _periods null and _num_periods at -1.
        if( _schedule_start > _schedule_end ) return;

        _periods = new ArrayList();

        DateTime cur_per = NormalizeToPeriod(_schedule_start);

        while( cur_per <= _schedule_end )
        {
          _periods.Add(cur_per);
          // Starts on the 1st move to the 16th; starts on the 16th move to the 1st of the next
          // month, so the period lengths vary with the month.
          if( cur_per.Day <= 15 ) 
            cur_per = new DateTime(cur_per.Year, cur_per.Month, 16);
          else
          {
            // Reset to the 1st before AddMonths so the day never overflows a short month.
            cur_per = new DateTime(cur_per.Year, cur_per.Month, 1);
            cur_per = cur_per.AddMonths(1);
          }
        }

        _num_periods = _periods.Count;
      }
      catch(Exception e) { Diag.LogException(e); }
    }


    protected void BuildPeriodsIfNecessary()
    {
      try
      {
        // Zero or -1 both rebuild, so a failed build is retried on every access.
        if( _num_periods > 0 ) return;
        BuildPeriods();
      }
      catch(Exception e) { Diag.LogException(e); }
    }


    protected DateTime NormalizeToPeriod(DateTime dt)
    {
      try
      {
        // Normalize the start day to a multiple of 16 (roughly !)
        DateTime normed = dt;
        // Day 1 to 15 maps to the 1st and day 16 to 31 maps to the 16th, matching the steps in
        // BuildPeriods.
        if( normed.Day >= 16 ) normed = new DateTime(dt.Year, dt.Month, 16);
        else normed = new DateTime(dt.Year, dt.Month, 1);
        return normed;
      }
      catch(Exception e) { Diag.LogException(e); }
      return DateTime.MinValue;
    }


    // A period runs from its start (the 1st or the 16th) to the 15th or to the month's last day,
    // both ends inclusive.
    protected bool StartEndFromPeriod(int period, out DateTime start, out DateTime end)
    {
      start = DateTime.MinValue;
      end = DateTime.MinValue;
      try
      {
        BuildPeriodsIfNecessary();
        if( _periods == null || period < 0 || period >= _periods.Count ) return false;
        start = (DateTime)_periods[period];
        if( start.Day <= 15 ) end = new DateTime(start.Year, start.Month, 15);
        else end = new DateTime(start.Year, start.Month, DateTime.DaysInMonth(start.Year, start.Month));
        return true;
      }
      catch(Exception e) { Diag.LogException(e); }
      return false;
    }

    

    public ShootCalendar ShootCalendar { get { return _shoot_calendar; } }




    // FigureCurPeriod does nothing but figure it out
    // So, any usage of it to get current period
    // better also record which exp it is so you can do
    // lazy period figuring later (from the exp row group definition).

    protected int FigureCurPeriod()
    {
      try
      {
        // Reads the row at CurExpIdx, which DoFetchData advances after each fetch.
        ExpandedRecord exp = ExpandedRecords.Rows[CurExpIdx];
        if( exp == null ) return -1;
        return exp.Period;
      }
      catch(Exception e) { Diag.LogException(e); }
      return -1;
    }


    // ============ ReportBase overridables for reporting .......

    public int CurExpIdx { get { return _cur_exp_idx; } }

    protected override void DoDataInitialize(object sender, EventArgs ea)
    {
      try
      {
        _cur_exp_idx = 0;
        if( ReportOptions == null ) return;

        // The calendar has to exist before base initialization, since period building and code
        // lookups read it.
        _shoot_calendar = new ShootCalendar(Root, UserItems, ReportOptions.AssociatedSchedule);

        base.DoDataInitialize(sender, ea);
      }
      catch(Exception e) { Diag.LogException(e); }
    }

    protected override void DoFetchData(object sender, ActiveReport.FetchEventArgs fea)
    {
      try
      {
        base.DoFetchData(sender, fea);
        // Incremented after the base fetch so field expansions during this fetch see the next
        // row's index.
        _cur_exp_idx++;
      }
      catch(Exception e) { Diag.LogException(e); }
    }


    // ======================= Stuff for report columns expansion =========


    // Accessors to get at the DOM, DOW, SD columns, etc.

    protected DODExpander DODExpander
    {
      get 
      {
        if( _dod_expander == null ) 
          _dod_expander = new DODExpander(Root);
        return _dod_expander;
      }
    }


    // = Period specific stuff

    // A period has been computed for this expanded row
    // But if it's not, then this is a "special row."
    // Special rows are the TOTALS pages.
    // These will have no Period, so we can check
    // that here to see if we're in a TOTALS kind of time period. 

    protected bool InSpecialPeriod { get { return _cached_period < 0; } }



    protected void ClearPeriodData()
    {
      _cached_dom = ""; _cached_dow = ""; _cached_sd = ""; 
      _cached_shoot_days = null;
      _cached_period_start = DateTime.MinValue;
      _cached_period_end = DateTime.MinValue;
    }
    

    
    protected void UpdatePeriodData(int period)
    {
      try
      {
        // A negative period marks a totals row; clearing the cache here is what makes the
        // expanders return empty strings.
        if( period < 0 )
        {
          ClearPeriodData();
          return;
        }

        // If start and end cannot be found, the earlier cached strings stay as they are.
        if( !StartEndFromPeriod(period, out _cached_period_start, out _cached_period_end) ) 
          return;

        _cached_dom = DODExpander.ExpandDaysOfMonth(_cached_period_start, _cached_period_end);
        _cached_dow = DODExpander.ExpandDow(_cached_period_start, _cached_period_end);
        // The shoot days are cached together with the SD string, so both always describe the same
        // period.
        _cached_sd = DODExpander.ExpandSD(ShootCalendar, _cached_period_start, _cached_period_end,
          out _cached_shoot_days);
      }
      catch(Exception e) { Diag.LogException(e); }
    }


    protected void UpdatePeriodDataIfNecessary()
    {
      try
      {
        BuildPeriodsIfNecessary();
        int period = FigureCurPeriod();
        // The strings are rebuilt only when the row's period differs from the cached one; rows in
        // the same period reuse the cache.
        bool period_changed = (period != _cached_period);
        _cached_period = period;
        if( !period_changed ) return;
        UpdatePeriodData(period);
      }
      catch(Exception e) { Diag.LogException(e); }
    }


   


    // === Called during reporting when CLIENT asks the data source
    //     to give it Stuff.
    // Therefore, no side-effects permitted anywhere 
    // from here until the function is done.

    public string CurShootMonth()
    {
      try
      {
        UpdatePeriodDataIfNecessary();

        // Special handling at the end of the list
        // We want to print out things like totals there ... 
        // ... sometimes.
        if( InSpecialPeriod ) return "";

        // Returns an empty string when the period could not be resolved, so no MinValue date is
        // formatted.
        if( _cached_period_start == DateTime.MinValue ) return "";
        return UtilMisc.MonthYearString(Root, _cached_period_start);
      }
      catch(Exception e) { Diag.LogException(e); }
      return "";
    }

    public string ExpandCurDOM()
    {
      try
      {
        UpdatePeriodDataIfNecessary();
        if( InSpecialPeriod ) return "";
        return _cached_dom;
      }
      catch(Exception e) { Diag.LogException(e); }
      return "";
    }

    public string ExpandCurDOW()
    {
      try
      {
        UpdatePeriodDataIfNecessary();
        if( Root == null ) return "";

        // Special handling at the end of the list
        // We want to print out things like totals there ... 
        // ... sometimes.
        if( InSpecialPeriod ) return Root.ResStr("fts_rpx_dod_special_header");

        return _cached_dow;
      }
      catch(Exception e) { Diag.LogException(e); }
      return "";
    }

    public string ExpandCurSD()
    {
      try
      {
        UpdatePeriodDataIfNecessary();
        if( InSpecialPeriod ) return "";
        return _cached_sd;
      }
      catch(Exception e) { Diag.LogException(e); }
      return "";
    }


    public string ExpandCurSWF()
    {
      try
      {
        if( CurExpIdx < 0 ) return "";
        UpdatePeriodDataIfNecessary();
        ExpandedRecord exp = ExpandedRecords.Rows[CurExpIdx];
        if( exp == null || exp.Blank ) return "";
        // Totals rows take their text from the special columns, not from per-day codes.
        if( InSpecialPeriod ) return ExpandTotals(exp);

        // else ...
        string sguid = exp.GUID;        
        // Codes cover only the cached period's dates for this row's item.
        ArrayList codes = ShootCalendar.GetDODCodes(sguid, _cached_period_start, _cached_period_end);
        if( codes == null || codes.Count < 1 ) return "";

        ArrayList disps = DODExpander.CodeToDisp(codes);
        if( disps == null || disps.Count < 1 ) return "";

        string swf = DODExpander.ExpandLiterals(disps);
        if( swf == null ) swf = "";
        return swf;
      }
      catch(Exception e) { Diag.LogException(e); }
      return "";
    }


    // In this report context, Page is ZERO-based, so adjust
    // up by one for display.  Since we're only going to look
    // at the CurrentPage at this point, we don't need to check
    // against NumGroups here.
    public int CurrentDODPage
    {
      get
      {
        try
        {
          if( _cur_exp_idx < 0 ) return -1;
          if( _cur_exp_idx >= ExpandedRecords.Rows.Length ) return -1;
          ExpandedRecord exp = ExpandedRecords.Rows[_cur_exp_idx];              
          if( exp == null ) return -1;
          // exp.Page is zero-based; example: Page 0 shows as 1.
          return exp.Page + 1;
        }
        catch(Exception e) { Diag.LogException(e); }
        return -1;
      }
    }



    // ============ TOTALS pages handling ..........

    protected DODSpecialColumns SpecialColumns
    {
      get
      {
        // Built once from the calendar and the maximum row width; the calendar has to exist by the
        // first access.
        if( _special_columns == null ) 
        {
          int max_row_width = DODExpander.MaxRowWidth;
          _special_columns = new DODSpecialColumns(Root, ShootCalendar, DODExpander.MaxRowWidth);
        }
        return _special_columns;
      }
    }
    

    public string ExpandTotals(ExpandedRecord exp)
    {
      try
      {
        if( exp == null ) return "";
        string spcol = SpecialColumns.GetString(exp);
        return spcol;
      }
      catch(Exception e) { Diag.LogException(e); }
      return "";
    }





  }
}

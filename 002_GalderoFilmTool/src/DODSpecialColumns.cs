/*
 * Builds one fixed-width text row of per-item summary columns for a DOD report: work count, hold
 * count, start date, finish date and total. Init reads a comma-separated list of column keys from
 * resources, then their display labels and a header string, and records where each label sits in
 * the header. Sanity becomes true only if every step succeeds. GetString reaches GetStringArray
 * and GetInfo for one record GUID. GetInfo summarizes the item's codes between the first and last
 * shoot dates through DODCodeUtil.FindInfo. The right-aligned values are then placed at their
 * header positions in a blank row of MaxRowWidth characters.
 */
using System;
using System.Collections;
using Galdero.Util;
using Galdero.FilmTool;

public class DODSpecialColumns
{
   public int      NumCols    { get { return _numcols;     } }
   public string[] KeyList    { get { return _keylist;     } }
   public string[] DispList   { get { return _displist;    } }
   public int[]    IdxList    { get { return _idxlist;     } }
   public string   Header     { get { return _header;      } }
   public bool     Sanity     { get { return _sanity;      } }
   public int      MaxRowWidth{ get { return _max_row_width;} }
   
   protected ShootCalendar ShootCalendar                  = null;
   protected AppRoot       Root                           = null;
   
   protected int       _numcols                           = 0;
   protected string[]  _keylist                           = null;
   protected string[]  _displist                          = null;
   protected int[]     _idxlist                           = null;
   protected string    _header                            = null;
   protected bool      _sanity                            = false;
   protected int       _max_row_width                     = 0;
   
   /// <summary>
   /// Field width for the work, hold and total counts.
   /// </summary>
   protected const int _int_width                         = 4;
   /// <summary>
   /// Field width for the start and finish dates.
   /// </summary>
   protected const int _date_width                        = 12;
   
   /// <summary>
   /// Filled by Init from the calendar. GetInfo refuses to run when either date is at or below
   /// DateTime.MinValue.
   /// </summary>
   protected DateTime  ProductionStartDate;
   protected DateTime  ProductionFinishDate;
   
   public DODSpecialColumns(AppRoot root, ShootCalendar cal, int max_row_width)
   {
      try
      {
         Init(root, cal, max_row_width);
      }
      catch (Exception e)
      {
         Diag.LogException(e);
      }
   }

   public void Init(AppRoot root, ShootCalendar cal, int max_row_width)
   {
      try
      {
         if (root==null) return;
         if (cal==null) return;
         // An early return leaves all fields at their defaults, so Sanity stays false and
         // GetString returns "".
         if (max_row_width<0) return;
         
         Root            = root;
         ShootCalendar   = cal;
         _max_row_width  = max_row_width;
         
         ShootCalendar.FirstShootDate(out ProductionStartDate);
         ShootCalendar.LastShootDate(out ProductionFinishDate);
         
         
         string colspec = root.ResStr("fts_rpx_dod_special_cols");
         _keylist       = UtilMisc.TrimAndSplitComma(colspec);
         if (_keylist==null || _keylist.Length < 1) return;
         
         _numcols       = _keylist.Length;
         
         _displist      = new string[_numcols];
         for (int n=0; n<_numcols; n++)
         {
            _displist[n]   = root.ResStr(_keylist[n]);
         }
         
         _header        = root.ResStr("fts_rpx_dod_special_header");
         // A missing header leaves _idxlist null and Sanity false.
         if (_header==null || _header.Length < 1) return;

         _idxlist       = new int[_numcols];
         int start = 0;
         // Each search starts at the previous match, so labels must appear in the header left to
         // right. For example, with header "Work  Hold" the labels Work and Hold give 0 and 6. The
         // start point is not moved past a match, so two identical labels would get the same
         // index.
         for (int n=0; n<_numcols; n++)
         {
            start=_header.IndexOf(_displist[n],start);
            if (start<0) return;
            _idxlist[n] = start;
         }
         
         _sanity = true;
         
      }
      catch (Exception e)
      {
         Diag.LogException(e);
      }
   }

   public string GetString(ExpandedRecord exp)
   {
      try
      {
         if (exp==null) return "";
         string[] sl = GetStringArray(exp.GUID);
         
         if (sl==null || sl.Length < 1) return "";
         
         // Blank row the columns are written into. Its length is the max_row_width passed to Init.
         string bstr = new string(' ', _max_row_width);
         char[] chararr = bstr.ToCharArray();
         
         for (int n=0; n<sl.Length; n++)
         {
            string str = sl[n];
            // IdxList, KeyList and the value array all have NumCols entries, so index n refers to
            // the same column in each.
            int    idx = IdxList[n];
            if (str!=null && str.Length >= 1 && idx >= 0)
            {
               // Empty values are skipped, which leaves blanks at columns whose key GetStringArray
               // did not recognize.
               UtilMisc.MarkChars(str, idx, chararr);
            }
         }
      
         string r = new string(chararr);
         return r;
      }
      catch (Exception e)
      {
         Diag.LogException(e);
         return "";
      }
   }

   /// <summary>
   /// All outputs are set first, so callers get defined values even when it returns false.
   /// </summary>
   protected bool GetInfo(string guid, 
   out DateTime start, out DateTime finish,
   out int work, out int hold, out int total)
   {
      start    = DateTime.MinValue;
      finish   = DateTime.MinValue;
      work     = 0;
      hold     = 0;
      total    = 0;
      
      try
      {
         if (guid==null || guid.Length < 1) return false;
         if (ProductionStartDate <= DateTime.MinValue) return false;
         if (ProductionFinishDate <= DateTime.MinValue) return false;
         
         
         ArrayList arr = ShootCalendar.GetDODCodes(guid, 
                                ProductionStartDate, ProductionFinishDate);               
         
         if (arr==null || arr.Count < 1) return false;
         
         int start_day, end_day;
         bool b = DODCodeUtil.FindInfo(arr, 
                            out start_day, out end_day, out work, out hold, out total);
         
         if (!b) return false;
         
         // FindInfo returns day offsets. For example, start_day 3 becomes ProductionStartDate plus
         // 3 days.
         start = ProductionStartDate.AddDays(start_day);
         finish= ProductionStartDate.AddDays(end_day);
         return true;
      }
      catch (Exception e)
      {
         Diag.LogException(e);
         return false;
      }
   }
   
   protected string FormatInt(int val)
   {
      return UtilMisc.AlignRight(val.ToString(), _int_width);
   }
   
   protected string FormatDate(DateTime dt)
   {
      return UtilMisc.AlignRight(UtilMisc.ShortDateString(Root, dt), _date_width);
   }

   protected string[] GetStringArray(string guid)
   {
      try
      {
         if (!Sanity) return null;
         if (guid==null || guid.Length < 1) return null;
         
         DateTime start, finish;
         int work, hold, total;
         
         bool has_stuff = GetInfo(guid, out start, out finish, out work, out hold, out total);
         if (!has_stuff) return null;
         
         // One entry per configured key. A key not listed in the switch keeps "".
         string[] val_arr = new string[NumCols];
         for (int n=0; n<NumCols; n++)
         {
            string str = ""; //  initialized explcitly for clarity
            
            switch (KeyList[n])
            {
            case "fts_dod_work":          
               str = FormatInt(work);
               break;
               
            case "fts_dod_hold":          
               str = FormatInt(hold);
               break;
               
            case "fts_rpx_label_start_day":
               str = FormatDate(start);
               break;
               
            case "fts_rpx_label_finish_day":
               str = FormatDate(finish);
               break;
               
            case "fts_dod_total":         
               str = FormatInt(total);
               break;
            }
            
            val_arr[n]  = str;
         }
         
         return val_arr;  
      }
      catch (Exception e)
      {
         Diag.LogException(e);
         return null;
      }
   }


}

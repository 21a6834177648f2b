/*
 * Turns DOD codes, enum values numbered 0 to 12, into localized display strings and into
 * fixed-width text cells for report rows. The display strings are cached in _code_display. The
 * CodeDisplay getter creates that cache on first use and fills it through ResetLang, which looks
 * up each code's resource key from CodeToKey. ExpandSD takes a window of codes from a
 * ShootCalendar and passes it to the inherited ExpandLiterals. ExpandCodes pads each code's text
 * into a cell. KeyToCode reverses the key mapping through a static table. Every method logs its
 * exceptions and falls back to "", DefaultEmptyDisp or DODCode.Empty instead of throwing.
 */
using System;
using System.Collections;
using System.Text;
using Galdero.Util;

namespace Galdero.FilmTool
{
   public class DODExpander : Expander
   {
      /// <summary>
      /// Matches the 13 keys in CodeToKey and KeyToCode. IntToCode and CodeToDisp(int) treat any
      /// value outside 0..12 as empty.
      /// </summary>
      public const int           NumCodes = 13;
      /// <summary>
      /// Returned for out-of-range codes and when display lookup throws, so a cell is never null.
      /// </summary>
      public const string DefaultEmptyDisp = " ";
      
      /// <summary>
      /// Indexed by integer code value. Stays null until CodeDisplay is first read.
      /// </summary>
      protected string[] _code_display = null;
   
      public DODExpander(AppRoot root) : base(root)
      {
      }

      /// <summary>
      /// Returns "" when start is after end, when the calendar is null, or when the window is
      /// empty. In the last case sd_list still receives the empty or null list from GetWindow.
      /// </summary>
      public string ExpandSD(ShootCalendar shoot_cal, DateTime start, DateTime end, out ArrayList sd_list)
      {
         sd_list = null;
         
         try
         {
            if (start > end) return "";
            if (shoot_cal==null) return "";
         
            sd_list = shoot_cal.GetWindow(start, end);
            if (sd_list==null || sd_list.Count < 1) return "";
         
            string str = ExpandLiterals(sd_list);
            return str;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return "";
         }
      }
      
      public string ExpandCodes(DODCode[] codes)
      {
         try
         {
            if (codes==null || codes.Length < 1) return "";
            
            // This is only a capacity hint. For example, with cell width 3, spacer length 1 and 5
            // codes it is (3+1)*5+2 = 22.
            int cap = (base.CellCharWidth + base.CellSpacerLen)*codes.Length + 2;
            StringBuilder sb = new StringBuilder(cap);
            for (int n=0; n<codes.Length; n++)
            {
               string disp = CodeToDisp(codes[n]);
	            disp = base.PadCell(disp);
	            sb.Append(disp);
	            // The spacer also follows the last cell, so the result always ends with a spacer.
	            sb.Append(base.CellSpacer);
            }
            
            return sb.ToString();
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return "";
         }
      }
      
      /// <summary>
      /// Allocation must come before ResetLang, because ResetLang does nothing while the array is
      /// null.
      /// </summary>
      protected string[] CodeDisplay
      {
         get
         {
            if (_code_display != null) return _code_display;
           
            _code_display = new string[NumCodes];
            ResetLang();
            return _code_display;
         }
      }
      
      public override void ResetLang()
      {
         try
         {
            // Until the cache exists there is nothing to refresh. The first CodeDisplay read fills
            // it in the current language.
            if (_code_display==null) return;
            
            for (int n=0; n<NumCodes; n++)
            {
               string key = CodeToKey(n);
               
               if (key==null || key.Length < 1)
               {
                  key = "ftset_dod_empty";
               }
               
               string str = _root.ResStr(key);
               // A missing resource is stored as "", so CodeToDisp then returns "" rather than
               // DefaultEmptyDisp.
               if (str==null) str="";
               
               _code_display[n] = str;
            }
         }
         catch (Exception e)
         {
            Diag.LogException(e);
         }
      }

      /// <summary>
      /// Each element must be a boxed int. A failed cast is logged and makes the whole result null,
      /// not just that entry.
      /// </summary>
      public ArrayList CodeToDisp(ArrayList codes)
      {
         try
         {
            if (codes==null || codes.Count < 1) return null;
            
            ArrayList arr = new ArrayList(codes.Count);
            for (int n=0; n<codes.Count; n++)
            {
               string str = CodeToDisp((int)codes[n]);
               arr.Add(str);
            }
            
            return arr;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return null;
         }
      }
      
      public string CodeToDisp(int code)
      {
         try
         {
            if (code < 0 || code >= NumCodes) return DefaultEmptyDisp;
            string str = CodeDisplay[code];
            return str;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return DefaultEmptyDisp;
         }
      }
      
      public string CodeToDisp(DODCode code)
      {
         try
         {
            // Goes through the int form so that an enum value outside 0..12 still yields
            // DefaultEmptyDisp.
            int i = CodeToInt(code);
            return CodeToDisp(i);
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return DefaultEmptyDisp;
         }
      }
      
      public string CodeToKey(int code)
      {
         try
         {
            // IntToCode maps out-of-range values to Empty, so for example 13 gives
            // "ftset_dod_empty".
            DODCode c = IntToCode(code);
            return CodeToKey(c);
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return "ftset_dod_empty";
         }
      }
            
      /// <summary>
      /// Resource key for each code. KeyToCode holds the inverse table, so the two must be changed
      /// together.
      /// </summary>
      public string CodeToKey(DODCode code)
      {
         try
         {
            switch (code)
            {
               case DODCode.Empty:        return "ftset_dod_empty";
               case DODCode.Start:        return "ftset_dod_start";
               case DODCode.Work:         return "ftset_dod_work";
               case DODCode.Hold:         return "ftset_dod_hold";

               case DODCode.WD:           return "ftset_dod_drop";
               case DODCode.PW:           return "ftset_dod_pickup";
               case DODCode.PWF:          return "ftset_dod_pwf";
               case DODCode.WF:           return "ftset_dod_finish";
               
               case DODCode.SWD:          return "ftset_dod_swd";
               case DODCode.SWF:          return "ftset_dod_swf";

               case DODCode.Holiday:      return "ftset_dod_holiday";
               
               case DODCode.Travel:       return "ftset_dod_travel";
               case DODCode.CoTravel:     return "ftset_dod_co_travel";
            
               default:                   return "ftset_dod_empty";
            }
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return "ftset_dod_empty";
         }
      }
      
      /// <summary>
      /// Shared by all instances and built by the first KeyToCode call. The boxed int values follow
      /// the 0..12 numbering of NumCodes.
      /// </summary>
      protected static Hashtable cf = null;
      public DODCode KeyToCode(string key)
      {
         //  the following creates a hastable which maps from string
         //  to object, where the object is an int, which maps to the DODCode enum
         if (cf==null)
         {
            cf = new Hashtable(28,0.5f);
            cf.Add("ftset_dod_empty", 0);
            cf.Add("ftset_dod_start", 1);
            cf.Add("ftset_dod_work",  2);
            cf.Add("ftset_dod_hold",  3);
            cf.Add("ftset_dod_drop",  4);
            cf.Add("ftset_dod_pickup",5);
            cf.Add("ftset_dod_pwf",   6);
            cf.Add("ftset_dod_finish",7);
            cf.Add("ftset_dod_swd",   8);
            cf.Add("ftset_dod_swf",   9);
            cf.Add("ftset_dod_holiday",  10);
            cf.Add("ftset_dod_travel",   11);
            cf.Add("ftset_dod_co_travel",12);
         }
         
         try
         {         
            if (key==null) return DODCode.Empty;
            object o = cf[key];
            // Unknown keys fall back to Empty. For example, "ftset_dod_pwf" finds 6 and returns
            // DODCode.PWF.
            if (o==null) return DODCode.Empty;
            
            switch ((int)o)
            {
            case 0:  return DODCode.Empty;
            case 1:  return DODCode.Start;
            case 2:  return DODCode.Work;
            case 3:  return DODCode.Hold;
            case 4:  return DODCode.WD;
            case 5:  return DODCode.PW;
            case 6:  return DODCode.PWF;
            case 7:  return DODCode.WF;
            case 8:  return DODCode.SWD;
            case 9:  return DODCode.SWF;
            case 10: return DODCode.Holiday;
            case 11: return DODCode.Travel;
            case 12: return DODCode.CoTravel;
            
            default: return DODCode.Empty;
            }
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return DODCode.Empty;
         }
      }
      
      public DODCode IntToCode(int val)
      {
         try
         {
            if (val < 0) return DODCode.Empty;
            if (val >= NumCodes) return DODCode.Empty;
            // A direct cast, so it relies on the enum's numeric values matching the 0..12 order
            // used in KeyToCode.
            return (DODCode)val;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return DODCode.Empty;
         }
      }
      
      public int CodeToInt(DODCode code)
      {
         try
         {
            return (int)code;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return 0;
         }
      }
      
   }
}

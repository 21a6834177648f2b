/*
 * Keeps the DOD codes of one Item over the shoot calendar and builds them lazily from
 * DODCodeUtil.Build on the first GetWindow call. Build stores the code array and the matching
 * shoot-date array, both used from index 1. It also fills a Hash keyed by each date's ddmmyyyy
 * string. Codes can then be read either by shoot-day number or by calendar date. Built is set only
 * after a successful build, so a failed build is tried again on the next GetWindow call.
 */
using System;
using System.Collections;
using Galdero.Util;

namespace Galdero.FilmTool
{
   public class DODStatus
   {
      protected Item _item = null;
      
      public DODCode[]  DODCodes  = null;
      public DateTime[] ShootDates= null;
      
      /// <summary>
      /// Maps date strings to boxed DODCode values. It is created on first use by the Hash
      /// property.
      /// </summary>
      protected    Hash _hash     = null;
      protected    bool _built    = false;
      
      public DODStatus(Item item)
      {
         _item = item;
      }
      
      public string GUID { get { if (_item==null) return ""; return _item.GUID; } }
      public Item   Item { get { return _item; } }
      
      
      protected Hash Hash
      {
         get
         {
            if (_hash==null)
            {
               _hash = new Hash();
            }
            
            return _hash;
         }
      }
      
      protected void SetCode(DateTime dt, DODCode code)
      {
         try
         {
	         string _ddmmyyyy = UtilMisc.DateTimeToDDMMYYYY(dt);
            Hash.SafeSetObj(_ddmmyyyy, code);
         }
         catch (Exception e)
         {
            Diag.LogException(e);
         }
      }
      
      public DODCode GetCode(DateTime dt)
      {
         try
         {
	         object o = Hash.SafeGetObj(UtilMisc.DateTimeToDDMMYYYY(dt));
	         if (o==null) return DODCode.Empty;
            return (DODCode)o;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return DODCode.Empty;
         }
      }


      public void Clear()
      {
         try
         {
            _item = null;
            if (_hash!=null)
            {
               _hash.Clear();
            }
         }
         catch (Exception e)
         {
            Diag.LogException(e);
         }
      }

      public bool Built { get { return _built; } }

      protected void Build(ShootCalendar cal)
      {
         try
         {
            if (cal==null) return;
            if (Item==null) return;
            
            DateTime[] arr       = null;
            DODCode[]  dods      = null;
            
            if (!DODCodeUtil.Build(cal, Item, out dods, out arr)) return;
            // Index 0 is unused, so fewer than 2 entries means there are no shoot days at all.
            if (dods==null || dods.Length < 2) return;
            if (arr==null || arr.Length < 2) return;
            if (dods.Length != arr.Length) return;
            
            // Starts at 1 to skip the unused slot. A date not in arr has no entry, so GetCode
            // gives Empty for it.
            for (int n=1; n<dods.Length; n++)
            {
               SetCode(arr[n], dods[n]);
            }
            
            DODCodes   = dods;
            ShootDates = arr;
            
            _built = true;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
         }
      }
      
      protected void BuildIfNecessary(ShootCalendar cal)
      {
         try
         {
            if (Built) return;
            Build(cal);
         }
         catch (Exception e)
         {
            Diag.LogException(e);
         }
      }

      //  note: 1-based array
      public ArrayList GetWindow(ShootCalendar cal, int start_day, int last_day)
      {
         try
         {
            if (cal==null) return null;
            
            // Shoot-day numbers are 1-based.
            if (start_day < 1 || last_day < 1) return null;
            
            BuildIfNecessary(cal);
            if (DODCodes==null) return null;
            
            ArrayList list = new ArrayList(last_day-start_day+1);
            
            if (start_day > last_day) return null;
            
            if (start_day > cal.TotalShootDays) return null;
            
            // The range is clamped to the calendar. For example, with 40 shoot days a request for
            // 35..50 returns days 35..40.
            if (last_day > cal.TotalShootDays) last_day = cal.TotalShootDays;
            
            for (int n=start_day; n<=last_day; n++)
            {
               // Indexes DODCodes directly, which assumes the built array has more than
               // TotalShootDays entries.
               list.Add(DODCodes[n]);
            }
            
            return list;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return null;
         }
      
      }
      
      public ArrayList GetWindow(ShootCalendar cal, DateTime start, DateTime end)
      {
         try
         {
            if (cal==null) return null;
            if (start > end) return null;
            
            BuildIfNecessary(cal);
            
            ArrayList arr = new ArrayList();
            
            // Walks every calendar day, both ends inclusive. Days that are not shoot days add
            // Empty.
            for (DateTime dt = start; dt <= end; dt = dt.AddDays(1.0f))
            {
               DODCode code = GetCode(dt);
               arr.Add(code);
            }
            
            return arr;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return null;
         }
      }
      
   }
}

/*
 * Turns a schedule into per-item totals: for every breakdown item on a sheet that a schedule entry
 * carries, it records pages, shoot days, start and finish dates and the sheets it appears on.
 * AssureInfo walks the entries in schedule order, and UpdateBDIs and UpdateBDI fan out to one
 * updater per total. All results live in the caller's Hash cache, which AssureInfo fills once and
 * then marks as done. The GetCalculated* readers and the Item* formatters call GetCalculatedVal,
 * which fills the cache on demand first and then reads one key for one item.
 */
using System;
using System.Collections;

using Galdero.Util;
using Galdero.Util.Layout;

using Galdero.FilmTool.Designer;

namespace Galdero.FilmTool
{
	///////////////////////////////////////////////////////////
	// BdiToSchedule class...
	///////////////////////////////////////////////////////////
	public class BdiToSchedule : BackMapping
	{
		/// <summary>
		/// Cache flag that says the schedule pass has already run for this cache; while it is set,
		/// later calls read the stored totals without rebuilding them.
		/// </summary>
		protected const string BdiToScheduleKey = "BdiToScheduleKey";

		/// <summary>
		/// Cache key whose value is an IntBag of shoot-day numbers; ItemTotalDays reports its
		/// Count.
		/// </summary>
		public const string ShootDays = "ShootDays";
		/// <summary>
		/// Cache key whose value is a StringBag of sheet GUIDs; ItemOccurrences reports its Count.
		/// </summary>
		public const string Occurrences = "Occurrences";

		protected BdiToSchedule(){}

		/// <summary>
		/// Builds the per-item cache for the whole schedule in one pass. An entry that cannot be
		/// found, or that has no attached item, is skipped and does not stop the pass.
		/// </summary>
		public static void AssureInfo(Hash cache, IDataStore items, Item schedule)
		{
			try
			{
				if(BadParams(cache,items,schedule)){ return; }
				// The running totals only add up, so a second pass over the same cache would
				// double them; this flag check keeps the pass to once per cache.
				if(cache.Contains(BdiToScheduleKey)){ return; }

				BdiToBdSheet.AssureBdiToBdSheetMapping(cache,items);
				ArrayList entries = SkedUtil.GetEntries(schedule);
				if(entries == null || entries.Count < 1){ return; }
				foreach(string guid in entries)
				{
					Item entry = schedule.Container.GetItem(guid);
					if(entry == null){ continue; }
					Item attached = SkedEntryUtil.GetAttachedItem(entry);
					if(attached == null){ continue; }
					UpdateBDIs(cache,items,schedule,entry,attached);
				}
				// Set only after the loop ends. If an exception cuts the pass short, the flag
				// stays unset and the next call runs the pass again.
				cache.SafeSetBool(BdiToScheduleKey,true);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		/// <summary>
		/// Only breakdown sheets (ft_bdsheet_10) add to the totals. Any other attached type, such
		/// as a day break, falls through to the default case and is ignored.
		/// </summary>
		public static void UpdateBDIs(Hash cache, IDataStore items, Item schedule, Item entry, Item attached)
		{
			try
			{
				if(BadParams(cache,items,schedule,entry,attached)){ return; }

				switch(attached.ItemType)
				{
					case "ft_bdsheet_10":
						ArrayList bdis = SheetUtil.ItemsInSheet(attached);
						if(bdis == null || bdis.Count < 1){ break; }
						foreach(string guid in bdis)
						{
							Item bdi = items.GetItem(guid);
							if(bdi == null){ continue; }
							UpdateBDI(cache,items,schedule,entry,attached,bdi);
						}
						break;
					default:
						break;
				}
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		/// <summary>
		/// Order matters for the dates: UpdateStartDate keeps the first date it stores, while
		/// UpdateFinishDate overwrites on every call, so the last entry visited wins.
		/// </summary>
		public static void UpdateBDI(Hash cache, IDataStore items, Item schedule, Item entry, Item sheet, 
		                             Item bdi)
		{
			try
			{
				if(BadParams(cache,items,schedule,entry,sheet,bdi)){ return; }

				UpdateTotalPages(cache,items,schedule,entry,sheet,bdi);
				UpdateShootDays(cache,items,schedule,entry,sheet,bdi);
				UpdateStartDate(cache,items,schedule,entry,sheet,bdi);
				UpdateFinishDate(cache,items,schedule,entry,sheet,bdi);
				UpdateOccurrences(cache,items,schedule,entry,sheet,bdi);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		protected static void UpdateTotalPages(Hash cache, IDataStore items, Item schedule, Item entry, Item sheet, 
		                                       Item bdi)
		{
			try
			{
				string guid = bdi.GUID;
				// Running sum over every sheet the item appears on. For example, an item on a
				// sheet of 1.25 pages and on another of 0.5 pages ends at 1.75.
				decimal glob_table_tot_pgs = GetDecimalVal(cache,guid,"ItemTotalPages");
				decimal pagecount = SheetUtil.PageCountAsDecimal(sheet);
				glob_table_tot_pgs += pagecount;
				SetVal(cache,guid,"ItemTotalPages",glob_table_tot_pgs);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		protected static void UpdateShootDays(Hash cache, IDataStore items, Item schedule, Item entry, Item sheet, 
		                                      Item bdi)
		{
			try
			{
				IntBag shootdays = GetVal(cache,bdi,ShootDays) as IntBag;
				// The bag is created and stored before the day check, so any item seen on a sheet
				// has a bag, even if its count is zero.
				if(shootdays == null){ shootdays = new IntBag(); SetVal(cache,bdi,ShootDays,shootdays); }
				int curday = (int)entry.GetAttr("ft_schedule_entry_10","ft_schedule_entry_10_current_shoot_day_num");
				// An entry with a shoot day below 1 is not added as a shoot day.
				if(curday < 1){ return; }
				shootdays.Put(curday);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		protected static void UpdateOccurrences(Hash cache, IDataStore items, Item schedule, Item entry, Item sheet, 
												Item bdi)
		{
			try
			{
				string guid = bdi.GUID;
				StringBag occurrences = GetVal(cache,bdi,Occurrences) as StringBag;
				if(occurrences == null){ occurrences = new StringBag(); SetVal(cache,bdi,Occurrences,occurrences); }
				string sheet_guid = sheet.GUID;
				// A sheet with no GUID is left out, and the occurrence count does not grow for it.
				if(sheet_guid == null || sheet_guid.Length < 1){ return; }
				occurrences.Put(sheet_guid);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		protected static bool GetEntryCurDay(Item entry, out DateTime dt)
		{
			dt = DateTime.MinValue;

			try
			{
				if(entry == null){ return false; }
				return entry.GetDateTimeAttr("ft_schedule_entry_10","ft_schedule_entry_10_current_date",out dt);
			}
			catch(Exception ex){ Diag.LogException(ex); return false; }
		}

		protected static void UpdateStartDate(Hash cache, IDataStore items, Item schedule, Item entry, Item sheet, 
		                                      Item bdi)
		{
			try
			{
				object obj = GetVal(cache,bdi,"ItemStartDate");
				// A DateTime is already stored, so an earlier entry has set the start date and
				// this one must not replace it.
				if(obj != null && obj is DateTime){ return; }

				DateTime dt;
				if(!GetEntryCurDay(entry,out dt)){ return; }

				SetVal(cache,bdi,"ItemStartDate",dt);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		protected static void UpdateFinishDate(Hash cache, IDataStore items, Item schedule, Item entry, Item sheet, 
		                                       Item bdi)
		{
			try
			{
				DateTime dt;
				// Overwritten on every call, so the finish date ends as the date of the last entry
				// in schedule order whose date could be read.
				if(!GetEntryCurDay(entry,out dt)){ return; }
                SetVal(cache,bdi,"ItemFinishDate",dt);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		public static string GetCalculatedDateTimeAsString(Hash cache, IDataStore items, Item schedule, Item bdi, 
		                                                   string key, string fmt)
		{
			try
			{
				DateTime dt;
				if(!GetCalculatedDateTimeVal(cache,items,schedule,bdi,key,out dt)){ return null; }
				return UtilMisc.DateTimeString(dt,fmt);
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		/// <summary>
		/// Returns false, with dt left at DateTime.MinValue, when the key is missing or holds
		/// something other than a DateTime.
		/// </summary>
		public static bool GetCalculatedDateTimeVal(Hash cache, IDataStore items, Item schedule, Item bdi, 
		                                            string key, out DateTime dt)
		{
			dt = DateTime.MinValue;

			try
			{
				object obj = GetCalculatedVal(cache,items,schedule,bdi,key);
				if(obj == null){ return false; }
				if(!(obj is DateTime)){ return false; }
				dt = (DateTime)obj;
				return true;
			}
			catch(Exception ex){ Diag.LogException(ex); return false; }
		}

		public static string GetCalculatedStringVal(Hash cache, IDataStore items, Item schedule, Item bdi, 
		                                            string key)
		{
			try
			{
				object obj = GetCalculatedVal(cache,items,schedule,bdi,key);
				if(obj == null){ return null; }
				if(obj is string){ return obj as string; }
				return obj.ToString();
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		public static int GetCalculatedIntVal(Hash cache, IDataStore items, Item schedule, Item bdi, 
                                              string key)
		{
			try
			{
				object obj = GetCalculatedVal(cache,items,schedule,bdi,key);
				if(obj == null){ return 0; }
				if(!(obj is int)){ return 0; }
				return ((int)obj);
			}
			catch(Exception ex){ Diag.LogException(ex); return 0; }
		}

		public static decimal GetCalculatedDecimalVal(Hash cache, IDataStore items, Item schedule, Item bdi, 
		                                              string key)
		{
			try
			{
				object obj = GetCalculatedVal(cache,items,schedule,bdi,key);
				if(obj == null){ return 0; }
				if(!(obj is decimal)){ return 0; }
				return ((decimal)obj);
			}
			catch(Exception ex){ Diag.LogException(ex); return 0; }
		}

		public static object GetCalculatedVal(Hash cache, IDataStore items, Item schedule, Item bdi, 
		                                      string key)
		{
			try
			{
				if(BadParams(cache,items,schedule,bdi)){ return null; }
				if(key == null || key.Length < 1){ return null; }
				
				// Fills the cache on first use, so callers never have to run AssureInfo first
				// themselves.
				AssureInfo(cache,items,schedule);
				object ret = GetVal(cache,bdi,key);
				
				return ret;
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		/// <summary>
		/// Returns 0 when the key is missing or its value is not a Bag. The callers clamp anything
		/// below zero to 0 as well.
		/// </summary>
		protected static long BagCount(Hash cache, IDataStore items, Item schedule, Item bdi, 
									   string bagkey)
		{
			try
			{
				object baginfo = GetCalculatedVal(cache,items,schedule,bdi,bagkey);
				if(baginfo == null){ return 0; }
				Bag bag = baginfo as Bag;
				if(bag == null){ return 0; }
				return bag.Count;
			}
			catch(Exception ex){ Diag.LogException(ex); return 0; }
		}

		public static string ItemTotalPages(Hash cache, IDataStore items, Item schedule, Item bdi)
		{
			try
			{
				// A missing total reads as 0 and is formatted in eighths of a page.
				decimal pgs = GetCalculatedDecimalVal(cache,items,schedule,bdi,"ItemTotalPages");
				return UtilMisc.DecimalToEighthsString(pgs);
			}
			catch(Exception ex){ Diag.LogException(ex); return ""; }
		}

		public static string ItemTotalDays(Hash cache, IDataStore items, Item schedule, Item bdi)
		{
			try
			{
				long cnt = BagCount(cache,items,schedule,bdi,ShootDays); if(cnt < 0){ cnt = 0; }
				return cnt.ToString();
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		public static string ItemOccurrences(Hash cache, IDataStore items, Item schedule, Item bdi)
		{
			try
			{
				long cnt = BagCount(cache,items,schedule,bdi,Occurrences); if(cnt < 0){ cnt = 0; }
				return cnt.ToString();
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		public static string ItemHoldDays(Hash cache, IDataStore items, Item schedule, Item bdi)
		{
			try
			{
				return "";
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		public static string ItemWorkDays(Hash cache, IDataStore items, Item schedule, Item bdi)
		{
			try
			{
				return "";
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}
	}

}

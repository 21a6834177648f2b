/*
 * Builds cached back-links from locations to the breakdown sheets that point at them, and
 * per-location schedule figures derived from those sheets. LocToBdSheet builds a DeepHash once per
 * cache under LocToBdSheetKey. Its readers turn a location's subkeys (sheet GUIDs) into attribute
 * strings or into the items listed on those sheets. LocToSchedule makes one pass over a schedule's
 * entries and, for each entry attached to a breakdown sheet with a location, adds page counts,
 * shoot day numbers, first and last dates and sheet GUIDs to the cache against that location. Its
 * readers all go through GetCalculatedVal, which runs that pass first. Each static method logs
 * exceptions through Diag and returns null, zero, false or an empty string instead of throwing.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using ActiveReports;
using ActiveReports.Viewer;

using Galdero.Util;
using Galdero.Util.Layout;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;

namespace Galdero.FilmTool
{
	 //==========================================================================
	/// <summary>
	/// From locations to breakdown sheets
	/// </summary>
	public class LocToBdSheet : BackMapping
	{

		//................	
		public const string LocToBdSheetKey = "LocToBdSheetKey";
	
  		/// <summary>
  		/// Protected, so outside code reaches this class through its static members or a subclass.
  		/// </summary>
  		protected LocToBdSheet()
  		{
  		}

		//................	
  		public static void AssureLocToBdSheetMapping(Hash cache,IDataStore items)
		{
			try //assureLocToBdSheetMapping
			{
				if (cache == null)
					return;
				if (items == null)
					return;
				// A present key means the map was already built in this cache, so later calls
				// reuse it without rescanning the items.
				if (cache.Contains(LocToBdSheetKey))
					return;

				// Passes the sheet table and its location link field. The readers below query the
				// result by a location's GUID and get the sheets that link to it.
				BackMapping.CalcBackLinks(cache, items,
					LocToBdSheetKey, "ft_bdsheet_10", "guid_bdsheet_10_location");
				return;
			}
			catch (Exception e)
			{
				// Failures are swallowed, so callers only see that the key is still missing from
				// the cache.
				Diag.LogException(e);
			}
		}

		//................	
  		public static DeepHash GetLocToBdSheetMapping(Hash cache,IDataStore items)
		{
			try //GetLocToBdSheetMapping
			{
				if (cache == null)
					return null;

				// Builds the map on first use. The as cast below gives null when nothing, or
				// something other than a DeepHash, is stored under the key.
				AssureLocToBdSheetMapping(cache,items);

				return cache.SafeGetObj(LocToBdSheetKey) as DeepHash;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static Hash GetLocToBdSheetMapping(Hash cache,IDataStore items, Item bdi)
		{
			try //GetLocToBdSheetMapping_bdi
			{
				// Callers pass a location here, and its GUID selects the subkeys.
				if (bdi == null)
					return null;

				DeepHash d = GetLocToBdSheetMapping(cache,items);
				if (d == null)
					return null;

				return d.GetSubKeys(bdi.GUID);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string[] BdsheetsContainingLoc(Hash cache,IDataStore items, Item bdi)
		{
			try //BdsheetsContainingLoc
			{
				if (cache == null)
					return null;
				if (items == null)
					return null;

				Hash loctosheets = GetLocToBdSheetMapping(cache,items,bdi);
				if (loctosheets == null)
					return null;
				// An empty set of sheets is returned as null rather than as an empty array.
				if (loctosheets.Count < 1)
					return null;

				// The array is sized from Count and filled with the subkeys, which are the GUIDs
				// of the linking sheets.
				string[] result = new string[loctosheets.Count];
				loctosheets.CopyStringKeysTo(result,0);
				return result;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string BdsheetsContainingLoc_ValsSortedPacked(Hash cache,IDataStore items, Item bdi,string str_table, string str_attrkey)
		{
			try //BdSheetsContainingLoc_ValsSortedPacked
			{
				// Convenience overload that supplies the default comparer and delegates to the
				// overload below.
				IComparer comp = UtilMisc.DefaultComparer();
				return BdsheetsContainingLoc_ValsSortedPacked(cache,items,bdi,
					str_table,str_attrkey,comp);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string BdsheetsContainingLoc_ValsSortedPacked(Hash cache,IDataStore items, Item bdi,string str_table, string str_attrkey, IComparer comparer)
		{
			try //BdsheetsContainingLoc_ValsSortedPacked
			{
				string[] sbv = BdsheetsContainingLoc_StringAttrVals(cache,items,bdi,str_table,str_attrkey);
				// No matching sheets gives an empty string, while an exception gives null, so
				// callers can tell no matches from a failure.
				if (sbv == null || sbv.Length < 1)
					return "";

				string result = UtilMisc.ExplodeSortPack(sbv,comparer);
				return result;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string[] BdsheetsContainingLoc_StringAttrVals(Hash cache,IDataStore items, Item loc,
				string str_table, string str_attrkey)
		{
			try //BdSheetsContainingLocation_StringAttrVals
			{
				if (cache == null)
					return null;
				if (items == null)
					return null;

				if (loc == null)
					return null;

				// First finds the sheets at the location, then reads str_attrkey from table
				// str_table for each sheet GUID.
				string[] loccontainers = BdsheetsContainingLoc(cache,items,loc);
				if (loccontainers == null || loccontainers.Length < 1)
					return null;

				string[] result = items.StringAttrValsFromGuids(loccontainers, str_table, str_attrkey);
				return result;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static StringBag BdisContainingLoc(Hash cache,IDataStore items, Item loc)
		{
			try //BdsContainingLoc
			{
				if (cache == null)
					return null;
				if (items == null)
					return null;
				if (loc == null)
					return null;

				string[] loccontainers = BdsheetsContainingLoc(cache,items,loc);
				if (loccontainers == null || loccontainers.Length < 1)
					return null;

				// Merges the item list of every sheet at the location into one StringBag. Sheets
				// whose list is null or empty add nothing.
				StringBag result = new StringBag();
				ArrayList al;
				foreach (string str_sheet in loccontainers)
				{
					al = items.GetList(str_sheet,"ft_bdsheet_10","ft_bdsheet_10_list_sheet_10_itembag");
					if (al != null && al.Count >= 1)
						result.Put(al);
				}
				return result;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string BdisContainingLoc_ValsSortedPacked(AppRoot root, SchemaDisp dispinfo, Hash cache, IDataStore items, Item loc)
		{
			try //BdisContainingLoc_ValsSortedPacked
			{
				// root is checked here because it is needed only by the final BDCat formatting
				// step.
				if (root == null)
					return null;

				StringBag bdi = BdisContainingLoc(cache,items,loc);
				if (bdi == null || bdi.Count < 1)
					return null;

				// The gathered items are partitioned by BDCat and then rendered as a single
				// sorted, packed string using root and dispinfo.
				DeepHash deeph = BDCat.Partition(items,bdi);
				if (deeph == null)
					return null;

				string result = BDCat.ExplodeSortPack(root,dispinfo,items,deeph);
				return result;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
	}

	 //==========================================================================
	/// <summary>
	/// When are locations scheduled
	/// </summary>
	public class LocToSchedule : BackMapping
	{
		//................	
		protected const string LocToScheduleKey = "LocToScheduleKey";

		//................	
		public const string ShootDays = "ShootDays";
		/// <summary>
		/// ShootDays and Occurrences are the per-location cache value names for the IntBag of shoot
		/// day numbers and the StringBag of sheet GUIDs.
		/// </summary>
		public const string Occurrences = "Occurrences";


		//................	
  		protected LocToSchedule()
  		{
  		}

		//................	
  		public static void AssureInfo(Hash cache,IDataStore items, Item schedule)
		{
			try //assureMapping
			{
				if (BadParams(cache,items,schedule))
					return;
				// The flag is not tied to a particular schedule, so one cache holds the figures of
				// the first schedule passed in. It is set only after the loop finishes, so a
				// schedule without entries is rechecked on every call.
				if (cache.Contains(LocToScheduleKey))
					return;

				// Builds the location-to-sheet map in the same cache, so both mappings are present
				// once the schedule figures are.
				LocToBdSheet.AssureLocToBdSheetMapping(cache,items);

				ArrayList entries = SkedUtil.GetEntries(schedule);
				if (entries == null || entries.Count < 1)
					return;

				Item entry;
				Item attached;
				foreach (string entryguid in entries)
				{
					// Entries are GUIDs resolved through the schedule's container. Unresolved
					// entries, and entries with no attached item, are skipped.
					entry = schedule.Container.GetItem(entryguid);
					if (entry == null)
						continue;

					attached = SkedEntryUtil.GetAttachedItem(entry);
					if (attached == null)
						continue;

					UpdateLocs(cache,items,schedule,entry,attached);
				}
				// Marks the pass complete so that later reads through GetCalculatedVal skip it.
				cache.SafeSetBool(LocToScheduleKey,true);
				return;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		public static void UpdateLocs(Hash cache,IDataStore items, Item schedule, Item entry, Item attached)
		{
			try //updateLocs
			{
				if (BadParams(cache,items,schedule,entry,attached))
					return;

				// Only entries attached to a breakdown sheet contribute; any other attached type
				// falls to default and is ignored.
				switch (attached.ItemType)
				{
					case "ft_bdsheet_10" :
						// The location comes from the same sheet link field that LocToBdSheet uses
						// for its back-links.
						Item loc = attached.GetLink("ft_bdsheet_10","guid_bdsheet_10_location");
						if (loc != null)
							UpdateLoc(cache,items,schedule,entry,attached,loc);
						break;

					default :
						break;
				}
				return;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		public static void UpdateLoc(Hash cache,IDataStore items, Item schedule, Item entry, Item sheet, Item loc)
		{
			try //updateLoc
			{
				if (BadParams(cache,items,schedule,entry,sheet,loc))
					return;

				// The figures accumulate, so running UpdateLoc twice for the same entry adds its
				// pages to the total twice.
				UpdateTotalPages(cache,items,schedule,entry,sheet,loc);
				UpdateShootDays(cache,items,schedule,entry,sheet,loc);
				UpdateStartDate(cache,items,schedule,entry,sheet,loc);
				UpdateFinishDate(cache,items,schedule,entry,sheet,loc);
				UpdateOccurrences(cache,items,schedule,entry,sheet,loc);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		protected static void UpdateTotalPages(Hash cache,IDataStore items, Item schedule, Item entry, Item sheet, Item loc)
		{
			try //updateTotalPages
			{
				string locguid = loc.GUID;

				// Running total per location. For example, sheets of 1.5 and 0.375 pages leave
				// 1.875, which LocTotalPages renders in eighths.
				decimal d_total = BackMapping.GetDecimalVal(cache,locguid,"LocTotalPages");

				decimal d_pages = SheetUtil.PageCountAsDecimal(sheet);
				d_total += d_pages;

				BackMapping.SetVal(cache,locguid,"LocTotalPages",d_total);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		protected static void UpdateShootDays(Hash cache,IDataStore items, Item schedule, Item entry, Item sheet, Item loc)
		{
			try //updateShootDays
			{
				IntBag bag = BackMapping.GetVal(cache,loc,ShootDays) as IntBag;
				if (bag == null)
				{
					// The empty bag is stored before the day check, so every location reached here
					// gets a ShootDays bag even if none of its entries has a day number.
					bag = new IntBag();
					BackMapping.SetVal(cache,loc,ShootDays,bag);
				}

				// A value that is not a boxed int makes the cast throw, which is logged and the
				// day is skipped. Day numbers below 1 are not counted.
				int daynum = (int) entry.GetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_current_shoot_day_num");
				if (daynum < 1)
					return;

				bag.Put(daynum);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		protected static void UpdateOccurrences(Hash cache,IDataStore items, Item schedule, Item entry, Item sheet, Item loc)
		{
			try //updateOccurrences
			{
				string locguid = loc.GUID;

				StringBag glossbag = BackMapping.GetVal(cache,loc,Occurrences) as StringBag;
				if (glossbag == null)
				{
					// Stored before the GUID check, for the same reason as the ShootDays bag.
					glossbag = new StringBag();
					BackMapping.SetVal(cache,loc,Occurrences,glossbag);
				}

				string sheetguid = sheet.GUID;
				if (sheetguid == null || sheetguid.Length < 1)
					return;

				// Records the sheet GUID, not the entry, as the occurrence.
				glossbag.Put(sheetguid);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		protected static bool GetEntryCurDay(Item entry, out DateTime dt)
		{
			// Assigned before the try so the out parameter is set on every path, including when an
			// exception is caught.
			dt = DateTime.MinValue;
			try //GetEntryCurDay
			{
				if (entry == null)
					return false;

				bool ok = entry.GetDateTimeAttr("ft_schedule_entry_10", "ft_schedule_entry_10_current_date",out dt);
				return ok;
			}
			catch (Exception ee)
			{
				Diag.LogException(ee);
				return false;
			}
		}


		//................	
  		protected static void UpdateStartDate(Hash cache,IDataStore items, Item schedule, Item entry, Item sheet, Item loc)
		{
			try //updateStartDate
			{
//First Assigned Date
				object oldval = BackMapping.GetVal(cache,loc,"LocStartDate");
				// Only the first entry with a date sets the start. It is the earliest date only if
				// GetEntries returns the entries in date order.
				if (oldval != null && oldval is DateTime)
					return;

				DateTime dt;
				if (! GetEntryCurDay(entry,out dt))
					return;

				BackMapping.SetVal(cache,loc,"LocStartDate",dt);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		protected static void UpdateFinishDate(Hash cache,IDataStore items, Item schedule, Item entry, Item sheet, Item loc)
		{
			try //updateFinishDate
			{
//Last Assigned Date
				DateTime dt;
				if (! GetEntryCurDay(entry,out dt))
					return;

				// Overwritten by each entry that has a date, so the stored value comes from the
				// last such entry processed.
				BackMapping.SetVal(cache,loc,"LocFinishDate",dt);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		//................	
  		public static string GetCalculatedDateTimeAsString(Hash cache,
				IDataStore items, Item schedule, Item loc, string key, string fmt)
		{
			try //GetCalculatedDateTimeAsString
			{
				DateTime dt;
				if (! GetCalculatedDateTimeVal(cache,items,schedule,loc,key, out dt))
					return null;

				return UtilMisc.DateTimeString(dt,fmt);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static bool GetCalculatedDateTimeVal(Hash cache,
				IDataStore items, Item schedule, Item loc, string key, out DateTime dt)
		{
			dt = DateTime.MinValue;
			try //GetCalculatedDateTimeVal
			{
				object objval = GetCalculatedVal(cache,items,schedule,loc,key);
				if (objval == null)
					return false;
				// A value of any other type reads as false, the same as a missing one.
				if (! (objval is DateTime))
					return false;

				dt = (DateTime) objval;
				return true;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		//................	
  		public static string GetCalculatedStringVal(Hash cache,
				IDataStore items, Item schedule, Item loc, string key)
		{
			try //GetCalculatedStringVal
			{
				object objval = GetCalculatedVal(cache,items,schedule,loc,key);
				if (objval == null)
					return null;
				if (objval is string)
					return objval as string;

				// Values that are not strings, such as the decimal page total, are formatted with
				// ToString.
				return objval.ToString();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static int GetCalculatedIntVal(Hash cache,
				IDataStore items, Item schedule, Item loc, string key)
		{
			try //GetCalculatedIntVal
			{
				object objval = GetCalculatedVal(cache,items,schedule,loc,key);
				if (objval == null)
					return 0;
				// Only a boxed int passes. A stored decimal or bag gives 0, so a missing value and
				// a zero look the same to callers.
				if (! (objval is int))
					return 0;

				return (int) objval;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return 0;
			}
		}

		//................	
  		public static decimal GetCalculatedDecimalVal(Hash cache,
				IDataStore items, Item schedule, Item loc, string key)
		{
			try //GetCalculatedDecimalVal
			{
				object objval = GetCalculatedVal(cache,items,schedule,loc,key);
				if (objval == null)
					return 0M;
				if (! (objval is Decimal))
					return 0M;

				return (decimal) objval;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return 0M;
			}
		}

		//................	
  		public static object GetCalculatedVal(Hash cache,
				IDataStore items, Item schedule, Item loc, string key)
		{
			try //GetCalculatedVal
			{
				if (BadParams(cache,items,schedule,loc))
					return null;
				if (key == null || key.Length < 1)
					return null;

				// Every read calls AssureInfo, which returns at once after the first completed
				// pass on this cache.
				AssureInfo(cache,items,schedule);
				object result =  BackMapping.GetVal(cache,loc,key);
				return result;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		protected static long BagCount(Hash cache,
				IDataStore items, Item schedule, Item loc, string bagkey)
		{
			try //BagCount
			{
				object objval = GetCalculatedVal(cache,items,schedule,loc, bagkey);
				if (objval == null)
					return 0L;

				// A value under the key that is not a Bag counts as 0.
				Bag bag = objval as Bag;
				if (bag == null)
					return 0L;

				return bag.Count;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return 0L;
			}
		}

		//................	
  		public static string LocTotalPages(Hash cache,IDataStore items, Item schedule, Item loc)
		{
			try //LocTotalPages
			{
				// A missing total reads as 0M before formatting.
				decimal num = GetCalculatedDecimalVal(cache,items,schedule,loc,"LocTotalPages");
				return UtilMisc.DecimalToEighthsString(num);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return "";
			}
		}

		//................	
  		public static string LocTotalDays(Hash cache,IDataStore items, Item schedule, Item loc)
		{
			try //LocTotalDays
			{
				long days = BagCount(cache,items,schedule,loc,ShootDays);
				// The count is clamped to at least 0 before being turned into text.
				if (days < 0)
					days = 0;

				return days.ToString();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string LocOccurrences(Hash cache,IDataStore items, Item schedule, Item loc)
		{
			try //locOccurrences
			{
				long occur = BagCount(cache,items,schedule,loc, Occurrences);
				if (occur < 0)
					occur = 0;

				return occur.ToString();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string LocHoldDays(Hash cache,IDataStore items, Item schedule, Item loc)
		{
			try //LocHoldDays
			{
				// Returns an empty string for every input without reading the schedule.
				return "";
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		//................	
  		public static string LocWorkDays(Hash cache,IDataStore items, Item schedule, Item loc)
		{
			try //LocWorkDays
			{
				return "";
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
	}
}

/*
 * Turns a schedule item into a calendar of numbered shoot days. Init gathers the schedule's
 * entries, day markers and days-off data. Build then walks the markers, creates a ShootDay for
 * each day whose first entry has a current date, and indexes it both by date string and by a
 * one-based number. Every query checks Built first, so missing or empty inputs give null or false.
 * GetWindow fills dates that have no shoot day with day-off objects, and GetDODCodes caches one
 * DODStatus per item GUID.
 */
using System;
using System.Collections;

namespace Galdero.FilmTool
{
	public class ShootCalendar
	{
		protected Galdero.Util.AppRoot _root = null;
		public Galdero.Util.AppRoot Root
		{
			get
			{
				return _root;
			}
		}

		protected Galdero.Util.IDataStore _items = null;
		public Galdero.Util.IDataStore UserItems
		{
			get
			{
				return _items;
			}
		}

		protected Galdero.Util.Item _schedule_item = null;
		/// <summary>
		/// Entry GUIDs come from the schedule item; Build compares each day marker against this
		/// list's count.
		/// </summary>
		protected ArrayList _entries = null;         // strings
		protected ArrayList _daymarkers = null;      // ints
		protected Galdero.Util.Conflicts.ConflictData _days_off = null;
		protected Galdero.Util.Conflicts.ConflictData DaysOff
		{
			get
			{
				return _days_off;
			}
		}

		/// <summary>
		/// The three indexes map a date string, a shoot-day number and an item GUID to a ShootDay,
		/// ShootDay and DODStatus respectively. Each is created on first use through its property.
		/// </summary>
		protected Galdero.Util.Hash _date_hash = null;
		protected Galdero.Util.Hash _shoot_day_num_hash = null;
		protected Galdero.Util.Hash _dod_hash = null;
		protected Galdero.Util.Hash DateHash
		{
			get
			{
				if(_date_hash==null) _date_hash = new Galdero.Util.Hash();
				return _date_hash;
			}
		}

		protected Galdero.Util.Hash ShootDayNumHash
		{
			get
			{
				if(_shoot_day_num_hash==null) _shoot_day_num_hash = new Galdero.Util.Hash();
				return _shoot_day_num_hash;
			}
		}

		protected Galdero.Util.Hash DODHash
		{
			get
			{
				if(_dod_hash==null) _dod_hash = new Galdero.Util.Hash();
				return _dod_hash;
			}
		}

		public const int DefaultDBDP = 10;

		/// <summary>
		/// A value of -1 means the setting has not been read yet. Once a Root is present, the
		/// setting is parsed on first access and kept for later calls.
		/// </summary>
		private int _days_between_drop_pickup = -1;
		public int DaysBetweenDropPickup
		{
			get
			{
				if(Root==null) return DefaultDBDP;  // there's no way around it.  We must have a Root to figure_out misc settings and such.
				if(_days_between_drop_pickup<0)
				{
					string dbdp_str = Root.Settings.Get("ftset_dod_default_days_between_drop_pickup");
					_days_between_drop_pickup = Galdero.Util.UtilMisc.StringToPositiveInt(dbdp_str);
				}
				return _days_between_drop_pickup;
			}
		}

		/// <summary>
		/// Exceptions from Init are logged rather than thrown. If one occurs before Build runs, the
		/// indexes stay null and Built reports false.
		/// </summary>
		public ShootCalendar(Galdero.Util.AppRoot root, Galdero.Util.IDataStore items, Galdero.Util.Item schedule)
		{
 			try
			{
				Init(root, items, schedule);
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		private int _total_shoot_days = 0;

		/// <summary>
		/// Order matters: day markers are computed from the entries, and Build needs all of these
		/// inputs in place to pass Sanity.
		/// </summary>
		public void Init(Galdero.Util.AppRoot root, Galdero.Util.IDataStore items, Galdero.Util.Item schedule)
		{
 			try
			{
				_root = root;
				_items = items;
				_schedule_item = schedule;
				_entries = SkedUtil.GetEntries(_schedule_item);
				_daymarkers = SkedUtil.GetDayMarkers(_items, _entries);
				_days_off = Galdero.Util.Conflicts.ConflictData.FromItem(_schedule_item, "ft_schedule_10", "ft_schedule_10_daysoff");
				Build();
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		/// <summary>
		/// True only when root, items and schedule are set and both the entry list and the
		/// day-marker list hold at least one element.
		/// </summary>
		protected bool Sanity
		{
			get
			{
				if(_root==null) return false;
				if(_items==null) return false;
				if(_schedule_item==null) return false;
				if(_entries==null || _entries.Count<1) return false;
				if(_daymarkers==null || _daymarkers.Count<1) return false;
			
				return true;
			}
		}

		/// <summary>
		/// Reports false and leaves dt at DateTime.MinValue when there is no first shoot day;
		/// LastShootDate and ShootDateFromNum follow the same pattern.
		/// </summary>
		public bool FirstShootDate(out DateTime dt)
		{
			dt = DateTime.MinValue;
			try
			{
				ShootDay sd = FirstShootDay;
				if(sd==null || sd.IsDayOff) return false;
				else
				{
					dt = sd.Date;
					return true;
				}
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return false;
		    }
		}

		public ShootDay FirstShootDay
		{
			get
			{
				if(!Built) return null;
		
				// Looked up with a long key, the same type Build stores the numbers under.
				ShootDay sd = ShootDayNumHash.SafeGetObj((long)1) as ShootDay;
				return sd;
			}
		}

		public ShootDay LastShootDay
		{
			get
			{
				if(!Built) return null;
		
				// TotalShootDays is the last number Build assigned, since numbering has no gaps.
				ShootDay sd = ShootDayNumHash.SafeGetObj((long)(TotalShootDays)) as ShootDay;
				return sd;
			}
		}

		public bool LastShootDate(out DateTime dt)
		{
			dt = DateTime.MinValue;
			try
			{
				ShootDay sd = LastShootDay;
				if(sd==null || sd.IsDayOff) return false;
				else
				{
					dt = sd.Date;
					return true;
				}
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return false;
		    }
		}

		public bool ShootDateFromNum(int one_based_shoot_day, out DateTime dt)
		{
			dt = DateTime.MinValue;
			try
			{
				ShootDay sd = ShootDayFromNum(one_based_shoot_day);
				if(sd==null || sd.IsDayOff) return false;
				else
				{
					dt = sd.Date;
					return true;
				}
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return false;
		    }
		}

		public ShootDay ShootDayFromNum(int one_based_shoot_day)
		{	// 1 based to make for easier Hash lookup.
			try
			{
				// Range checks run before Built. Until Build has counted days the total is 0, so
				// every number is rejected with a warning.
				if(one_based_shoot_day<1){ Galdero.Util.Diag.LogWarning("ShootDayFromNum:  passed one_based_shoot_day < 1"); return null; }
				if(one_based_shoot_day>_total_shoot_days) { Galdero.Util.Diag.LogWarning("ShootDayFromNum:  passed one_based_shoot_day > _total_shoot_days"); return null; }		      
				if(!Built) return null;
				
				ShootDay sd = ShootDayNumHash.SafeGetObj((long)one_based_shoot_day) as ShootDay;
				return sd;
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return null;
		    }
		}

		public ShootDay ShootDayFromDate(DateTime dt)
		{
			try
			{
				if(!Built) return null;
				
				// Must use the same date-to-string conversion as Build, or lookups will miss.
				string str_dt = Galdero.Util.UtilMisc.DateTimeToDDMMYYYY(dt);
				ShootDay sd = DateHash.SafeGetObj(str_dt) as ShootDay;
				return sd;
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
		        return null;
			}
		}

		/// <summary>
		/// Days off are never indexed, so only dates to which Build assigned a shoot day return
		/// true.
		/// </summary>
		public bool IsShootDay(DateTime dt)
		{
			try
			{
				if(!Built) return false;
				ShootDay sd = ShootDayFromDate(dt);
				return (sd!=null);
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
		        return false;
			}
		}

		public int TotalShootDays
		{
			get
			{
				return _total_shoot_days;
			}
		}

		/// <summary>
		/// Empties both indexes but leaves the total and the DOD cache as they are; Build calls
		/// this before refilling.
		/// </summary>
		public void Reset()
		{
			try
			{
				DateHash.Clear();
				ShootDayNumHash.Clear();
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
		    }
		}

		/// <summary>
		/// Always covers days 1 to 15 inclusive, without consulting MonthBounds. An invalid year or
		/// month throws inside the try and yields null.
		/// </summary>
		public ArrayList GetMonthPartOne(int year, int month)
		{
			try
			{
				DateTime first = new DateTime(year, month, 1);
				DateTime last = new DateTime(year, month, 15);
				return GetWindow(first, last);
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return null;
			}
		}

		public ArrayList GetMonthPartTwo(int year, int month)
		{
			try
			{
				DateTime first, mid, last;
				// MonthBounds supplies the first, middle and last days. The window starts the day
				// after mid, so with mid on the 15th it covers the 16th through the last day.
				if(!Galdero.Util.UtilMisc.MonthBounds(_root, year, month, out first, out mid, out last)) return null;		// Because there's an overload in MonthBounds() for whether to skip these or not.
				mid = mid.AddDays(1);
				return GetWindow(mid, last);
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return null;
			}
		}

		public ArrayList GetMonth(int year, int month)
		{
			try
			{
				DateTime first, last;
				if(!Galdero.Util.UtilMisc.MonthBounds(_root, year, month, out first, out last)) return null;		// Because there's an overload in MonthBounds() for whether to skip these or not.
				return GetWindow(first, last);
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Inclusive on both ends, with one element per day: 1 to 3 March gives three ShootDay
		/// objects, each either an indexed day or a newly made day off.
		/// </summary>
		public ArrayList GetWindow(DateTime start, DateTime end)
		{
			try
			{
				if(start>end) return null;
				if(!Built) return null;  
				ArrayList window = new ArrayList();
				for(DateTime dt=start; dt<=end; dt=dt.AddDays(1))
				{
					ShootDay sd = ShootDayFromDate(dt);
					if(sd==null) sd=ShootDay.CreateDayOff(this, dt);			// Days without a shoot day are considered days off.
					window.Add(sd);
				}
				
				return window;
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return null;
			}
		}

		protected bool Built
		{
			get
			{
				if(!Sanity) return false;
				if(_date_hash==null) return false;
				if(_date_hash.Count<1) return false;
				if(_shoot_day_num_hash==null) return false;
				if(_shoot_day_num_hash.Count<1) return false;
				if(_total_shoot_days<1) return false;
				return true;
			}
		}

		public void Build()
		{
			try
			{
				// Without Sanity, the previous indexes and total are left untouched.
				if(!Sanity) return;
				Reset();
				
				int shootdaynum = 1;  // 1 based, to make FirstShootDay and LastShootDay easier
				foreach(int em in _daymarkers)
				{
					// Markers at or past the end of the entry list are skipped.
					if(em<_entries.Count)
					{
						ArrayList eitems = SkedUtil.FigureEntriesInDay(_items, em, _entries);
						if(eitems!=null && eitems.Count>=1)
						{
							Galdero.Util.Item ei = _items.GetItem(eitems[0] as string);
							if(ei!=null)
							{
								DateTime dt;
								// Only a day whose first entry has a current date gets a number,
								// and skipped days do not consume one. With three markers where
								// the second has no date, the days are numbered 1 and 2.
								if(ei.GetDateTimeAttr("ft_schedule_entry_10", "ft_schedule_entry_10_current_date", out dt))
								{
									ShootDay new_sd = new ShootDay(this, dt, shootdaynum, eitems);
									string dt_as_string = Galdero.Util.UtilMisc.DateTimeToDDMMYYYY(dt);
									DateHash.SafeSetObj(dt_as_string, new_sd);
									ShootDayNumHash.SafeSetObj((long)shootdaynum, new_sd);
									shootdaynum++;
								}
							}
						}
					}
				}
				
				shootdaynum--;					// It counts up one too many to know the _total!  Remember, this is 1 based.
				_total_shoot_days = shootdaynum;
			}
			catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		/// <summary>
		/// Returns null when the calendar is not built, or for an empty GUID, a reversed range or
		/// an unknown item. The DODStatus for a GUID is created once, then reused from DODHash on
		/// later calls.
		/// </summary>
		public ArrayList GetDODCodes(string guid, DateTime start, DateTime end)
		{
			try
			{
				if(!Built) return null;
				if(guid==null || guid.Length<1) return null;
				if(start>end) return null;
				
				DODStatus dodstat = null;
				if(DODHash.Contains(guid)) dodstat = DODHash.SafeGetObj(guid) as DODStatus;
				else
				{
					Galdero.Util.Item i = UserItems.GetItem(guid);
					if(i==null) return null;
					dodstat = new DODStatus(i);
					DODHash.SafeSetObj(guid, dodstat);
				}
				if(dodstat==null) return null;
				
				ArrayList codes = dodstat.GetWindow(this, start, end);
				return codes;
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return null;
			}
		}
	}
}

/*
 * Represents one calendar date as either a numbered shoot day holding its schedule entry GUIDs, or
 * a day off whose number is -1 and whose entries are null. Both constructors funnel into Init or
 * InitDayOff. The BDI bag is built lazily from the entries through SkedEntryUtil the first time it
 * is requested.
 */
using System;
using System.Collections;

namespace Galdero.FilmTool
{
	public class ShootDay
	{
		protected ShootCalendar _shoot_calendar = null;
		public ShootCalendar ShootCalendar
		{
			get
			{
				return _shoot_calendar;
			}
		}

		/// <summary>
		/// Reads through the owning calendar, so a ShootDay needs a non-null calendar before its
		/// BDI bag can be built.
		/// </summary>
		protected Galdero.Util.IDataStore UserItems
		{
			get
			{
				return _shoot_calendar.UserItems;
			}
		}

		protected bool _dayoff = false;
		public bool IsDayOff
		{
			get
			{
				return _dayoff;
			}
		}

		protected DateTime _date;
		public DateTime Date
		{
			get
			{
				return _date;
			}
		}

		protected int _onebased_daynum;
		public int OneBasedDayNum
		{
			get
			{
				return _onebased_daynum;
			}
		}

		protected ArrayList _entries;
		public ArrayList Entries
		{
			get
			{
				return _entries;
			}
		}

		// Constructors

		public ShootDay(ShootCalendar shoot_calendar, DateTime date, int onebased_daynum, ArrayList entries)
		{
			try
			{
				Init(shoot_calendar, date, onebased_daynum, entries);
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		/// <summary>
		/// When dayoff is true, onebased_daynum and entries are ignored.
		/// </summary>
		public ShootDay(ShootCalendar shoot_calendar, DateTime date, bool dayoff, int onebased_daynum, ArrayList entries)
		{
			try
			{
				if(dayoff) InitDayOff(shoot_calendar, date);
				else Init(shoot_calendar, date, onebased_daynum, entries);
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		public static ShootDay CreateDayOff(ShootCalendar shoot_calendar, DateTime date)
		{
			try
			{
				return new ShootDay(shoot_calendar, date, true, -1, null);
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return null;
			}
		}

		// Initialization & data integrity

		public void Init(ShootCalendar shoot_calendar, DateTime date, int onebased_daynum, ArrayList entries)
		{
			try
			{
				_shoot_calendar = shoot_calendar;
				_dayoff = false;
				_date = date;
				_onebased_daynum = onebased_daynum;
				_entries = entries;
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		public void InitDayOff(ShootCalendar shoot_calendar, DateTime date)
		{
			try
			{
				_shoot_calendar = shoot_calendar;
				_dayoff = true;
				_date = date;
				_onebased_daynum = -1;
				_entries = null;
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		protected Galdero.Util.StringBag _bdi_bag = null;
		public Galdero.Util.StringBag BDIBag
		{
			get
			{
				// A day off has no bag; otherwise the bag is built on first access and then
				// reused.
				if(IsDayOff) return null;
				if(_bdi_bag==null) BuildBDIBag();
				return _bdi_bag;
			}
		}

		/// <summary>
		/// An existing bag is cleared rather than replaced, so rebuilding never carries over GUIDs
		/// from earlier runs. With no entries, the bag stays empty.
		/// </summary>
		public void BuildBDIBag()
		{
			try
			{
				if(IsDayOff) return;
				if(_bdi_bag!=null){ _bdi_bag.Clear(); }
				else _bdi_bag = new Galdero.Util.StringBag();
				
				if(Entries==null) return;
				foreach(string eg in Entries)
				{
					ArrayList bdi_guids = SkedEntryUtil.GetAllBDI(UserItems, eg);
					_bdi_bag.Put(bdi_guids);
				}
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}

		/// <summary>
		/// Null or empty GUIDs and days off return false without building the bag.
		/// </summary>
		public bool HasBDI(string bdi_guid)
		{
			try
			{
				if(IsDayOff) return false;
				if(bdi_guid==null || bdi_guid.Length<1) return false;
				return (BDIBag.Contains(bdi_guid));
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// Days off and non-positive numbers print as an empty string; otherwise the day number is
		/// printed, so day 7 gives "7".
		/// </summary>
		public override string ToString()
		{
			try
			{
				if(IsDayOff) return "";
				if(_onebased_daynum<=0) return "";
				
				return _onebased_daynum.ToString();
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return "";
			}
		}
	}
}

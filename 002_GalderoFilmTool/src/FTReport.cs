/*
 * Report subclasses built on ReportBase. Each one chooses the sequence of item guids or indices a
 * report's Enumerator walks, formats each detail row, and optionally shifts detail controls for
 * strip layouts. A sub-report is made from a tag through ReportFactory and gets the parent through
 * CacheData before it is rebased. The call-sheet children read the parent ShootDayReport's
 * current-day entries, so they must be cached after the parent has advanced to a day. Failures are
 * logged through Diag.LogException and leave null, empty or default results, so the report prints
 * fewer rows instead of stopping.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Toolbar;

using Galdero.Util;
using Galdero.Util.Conflicts;
using Galdero.Util.Layout;
using Galdero.Util.Report;

namespace Galdero.FilmTool
{
	/// <summary>Summary description for FTReport.</summary>
	public class FTReport : ReportBase
	{
		/// <summary>
		/// Tolerance in inches, passed as the third argument to UtilMisc.IterateSubtract when
		/// StripsReport shifts control bounds.
		/// </summary>
		protected const float _rebase_tolerance_in = 0.05F;

		/// <summary>
		/// Set only after every Detail section has been rebased, so later calls do not shift the
		/// controls a second time. An exception part way through leaves it false, so a later call
		/// runs the rebase again.
		/// </summary>
		protected bool _rebased_controls = false;

		public FTReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		/// <summary>
		/// If FTReportOptions construction throws, RepOptionsBase is never assigned. If Parse
		/// throws, the options object stays assigned but is only partly filled.
		/// </summary>
		protected override void InitOptions(Info info, Item report_entry)
		{
			try
			{
				ReportOptions = new FTReportOptions(Root, report_entry, this);
				ReportOptions.Parse(info);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // InitOptions()

		protected override void InitParser()
		{
			try
			{
				FieldParser = new FieldParser(Root, this);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // InitParser()

		/// <summary>
		/// Hides the base property. The `as` cast returns null when RepOptionsBase holds anything
		/// other than FTReportOptions.
		/// </summary>
		public new FTReportOptions ReportOptions
		{
			get{ return RepOptionsBase as FTReportOptions;    }
			set { RepOptionsBase = value;  }
		} // ReportOptions

		public new FieldParser FieldParser
		{
			get{ return FieldParserBase as FieldParser;    }
			set { FieldParserBase = value;  }
		} // FieldParser

		/// <summary>
		/// Visibility is reset per row. A control hidden for one entry must be made visible again
		/// by RestoreArc for the next entry.
		/// </summary>
		protected void HideArc(ARControl arc)
		{
			try
			{
				if (arc == null)
					return;
				arc.Visible = false;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // HideArc()

		protected void RestoreArc(ARControl arc)
		{
			try
			{
				if (arc == null)
					return;
				arc.Visible = true;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // RestoreArc()

		/// <summary>
		/// Defaults to false, which makes both RebaseControls and SkedEntryReport.FormatDetail
		/// return at once. StripsReport overrides it to return true.
		/// </summary>
		public virtual bool WillRebase()
		{
			return false;
		} // WillRebase()

		/// <summary>
		/// Only sections that are Detail reach the per-section overload. Headers and footers keep
		/// their layout.
		/// </summary>
		public override void RebaseControls()
		{
			try
			{
				if (!WillRebase())
					return;
				if (_rebased_controls)
					return;

				if (Sections == null)
					return;
				if (Sections.Count < 1)
					return;
				for (int i = 0; i < Sections.Count; i++)
				{
					Section sec = Sections[i];
					if (sec is Detail)
						RebaseControls(sec as Detail);
				} // for i

				_rebased_controls = true;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // RebaseControls()

		protected virtual void RebaseControls(Detail detail)
		{
		} // RebaseControls()

		/// <summary>
		/// The order matters. CacheData hands the new report this parent while the parent's
		/// current-day state is set, so the child can build its enumerator. RebaseControls then
		/// adjusts the child's own layout. A null or empty tag, or a tag the factory cannot
		/// resolve, leaves sub.Report unchanged.
		/// </summary>
		protected override void InitSubReport(SubReport sub, string tag)
		{
			try
			{
				if (sub == null)
					return;
				if (tag == null)
					return;
				if (tag.Length < 1)
					return;
				
				ReportBase rpt = ReportFactory.Create(Root, tag);
				if (rpt == null)
					return;

				rpt.CacheData(this);
				sub.Report = rpt;
				rpt.RebaseControls();

			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} //  InitSubReport()

		/// <summary>
		/// Reads the date range stored on the report entry item as ConflictData. It returns null
		/// when options or the entry are missing.
		/// </summary>
		protected ConflictData GetDateRange()
		{
			try
			{
				if (ReportOptions == null)
					return null;
				if (ReportOptions.ReportEntry == null)
					return null;

				ConflictData cd = ConflictData.FromItem(
					ReportOptions.ReportEntry,
					"t_report_10",
					"t_report_10_range_data"
				);

				return cd;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		} // GetDateRange()

		protected ArrayList GetSkedEntries()
		{
			try
			{
				if (ReportOptions == null)
					return null;

				Item sked = ReportOptions.AssociatedSchedule;
				if (sked == null)
					return null;

				// A null date range is passed through to SkedUtil.GetEntries rather than stopping
				// here.
				ConflictData cd = GetDateRange();

				ArrayList arl = SkedUtil.GetEntries(sked, cd);

				return arl;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

	} // class FTReport

	/// <summary>Summary description for BDCatReport.</summary>
	public class BDCatReport : FTReport
	{
		public BDCatReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		/// <summary>
		/// Rows are breakdown-item guids in ID order. FigureBDCatEnumSortAlpha gives the same list
		/// in alphabetical order.
		/// </summary>
		protected override void FigureEnumerator()
		{
			try
			{
				Enumerator = FigureBDCatEnumSortID();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// The category key comes from ReportOptions.EnumeratorKey. Without options or a non-empty
		/// key there are no rows.
		/// </summary>
		protected ArrayList GetBdiGuids()
		{
			try
			{
				if (!ReportOptions.HaveAnyOptions)
					return null;

				string key = ReportOptions.EnumeratorKey;
				if (key == null) 
					return null;
				if (key.Length < 1) 
					return null;

				ArrayList arl = BDCat.BdiGuidsFromBdcatKey(
					UserItems,
					key
				);

				return arl;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		} // GetBdiGuids

		/// <summary>
		/// The guid list is sorted in place and then enumerated. An empty list returns null, so the
		/// report has no rows.
		/// </summary>
		protected IEnumerator FigureBDCatEnumSortAlpha()
		{
			try
			{
				ArrayList arl = GetBdiGuids();
				if (arl == null) 
					return null;
				if (arl.Count < 1) 
					return null;

				BreakdownItem.SortBdiGuidsByAlpha(UserItems, arl);
				
				return arl.GetEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		protected IEnumerator FigureBDCatEnumSortID()
		{
			try
			{
				ArrayList arl = GetBdiGuids();
				if (arl == null) 
					return null;
				if (arl.Count < 1) 
					return null;

				BreakdownItem.SortBdiGuidsByID(UserItems, arl);
				
				return arl.GetEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

	} // class BDCatReport

	/// <summary>Summary description for SkedEntryReport.</summary>
	public class SkedEntryReport : FTReport
	{
		/// <summary>
		/// Links an attached item's type (StripTypeFromItem) to a control's name prefix
		/// (FigureSkedEntryControlType), so FormatControl can compare the two.
		/// </summary>
		protected enum SkedEntryControlType
		{
			Daybreak,
			Banner,
			Sheet,
			Unknown
		}

		/// <summary>
		/// Type of the item attached to the row being formatted. FormatDetail sets it before any
		/// control is compared against it.
		/// </summary>
		protected SkedEntryControlType _current_entry_type = SkedEntryControlType.Unknown;

		public SkedEntryReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		/// <summary>
		/// Enumerator is cleared first, so an early return or an exception does not leave a stale
		/// enumerator from an earlier run.
		/// </summary>
		protected override void FigureEnumerator()
		{
			try
			{
				Enumerator = null;

				if (!ReportOptions.HaveAnyOptions)
					return;

				ArrayList arl = GetSkedEntries();
				if (arl == null)
					return;
				if (arl.Count < 1)
					return;

				Enumerator = arl.GetEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FigureEnumerator

		/// <summary>
		/// A null item gives a null type string. A C# switch on a null string goes to default,
		/// which gives Unknown.
		/// </summary>
		protected SkedEntryControlType StripTypeFromItem(Item attached)
		{
			try
			{
				string it = null;
				if (attached != null) 
					it = attached.ItemType;

				switch(it)
				{
					case "ft_bdsheet_10":
						return SkedEntryControlType.Sheet;
					
					case "ft_daybreak_10":
						return SkedEntryControlType.Daybreak;

					case "ft_banner_10":
						return SkedEntryControlType.Banner;

					default:
						return SkedEntryControlType.Unknown;
				}
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return SkedEntryControlType.Unknown;
			}
		} // StripTypeFromItem()

		/// <summary>
		/// Classified by name prefix, case-sensitive. For example "BANNER_TITLE" gives Banner,
		/// "DAYBREAK_CALL" gives Daybreak, any other non-empty name such as "txtScene" gives Sheet,
		/// and a null or empty name gives Unknown.
		/// </summary>
		protected SkedEntryControlType FigureSkedEntryControlType(ARControl arc)
		{
			try
			{
				if (arc != null)
				{
					string n = arc.Name;
					if (n != null)
					{
						if (n.Length >= 1)
						{
							if (n.StartsWith("BANNER"))
								return SkedEntryControlType.Banner;
							if (n.StartsWith("DAYBREAK"))
								return SkedEntryControlType.Daybreak;

							return SkedEntryControlType.Sheet;
						}
					}
				}

				return SkedEntryControlType.Unknown;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return SkedEntryControlType.Unknown;
			}
		} // FigureSkedEntryControlType()

		/// <summary>
		/// Runs only when WillRebase is true. For each row it finds the item attached to the
		/// current schedule entry and shows only the controls whose name-derived type matches. For
		/// example, an attached ft_daybreak_10 leaves DAYBREAK* controls visible and hides BANNER*
		/// and sheet controls. An unrecognised attachment gives Unknown, which matches only unnamed
		/// controls.
		/// </summary>
		protected override void FormatDetail(object sender, EventArgs ea)
		{
			try
			{
				if (!WillRebase())
					return;
				
				Detail det = sender as Detail;
				if (det == null)
					return;
				if (CurDataItem == null)
					return;

				Item attached = SkedEntryUtil.GetAttachedItem(CurDataItem);
				// This is set even when the section has no controls, so the type stays current for
				// the row.
				_current_entry_type = StripTypeFromItem(attached);
					

				if (det.Controls == null)
					return;
				if (det.Controls.Count < 1)
					return;
				for (int i = 0; i < det.Controls.Count; i++)
				{
					ARControl arc = det.Controls[i];
					FormatControl(
						det,
						CurDataItem,
						attached,
						arc
					);
				} // for i

			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FormatDetail()

		/// <summary>
		/// Here the outcome depends only on arc and _current_entry_type. Detail, entry and attached
		/// are passed so overrides can use them.
		/// </summary>
		protected virtual void FormatControl(
			Detail detail, 
			Item entry, 
			Item attached,
			ARControl arc
		)
		{
			try
			{
				if (arc == null)
					return;

				SkedEntryControlType thistype = FigureSkedEntryControlType(arc);
				if (thistype == _current_entry_type)
				{
					RestoreArc(arc);
				}
				else
				{
					HideArc(arc);
				}

			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FormatControl

	} // class SkedEntryReport

	/// <summary>Summary description for ShootDayReport.</summary>
	public class ShootDayReport : SkedEntryReport
	{
		/// <summary>
		/// _entries is the full schedule-entry guid list. _daymarkers holds the values the
		/// enumerator walks, used as indices into _entries. _curday_entries holds the guids of the
		/// day being printed and is exposed to sub-reports.
		/// </summary>
		protected ArrayList _entries = null;
		protected ArrayList _daymarkers = null;
		protected ArrayList _curday_entries = null;

		public ShootDayReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		public ArrayList CurDayEntries{ get{ return _curday_entries; }}

		/// <summary>
		/// Also computes day 0's entries, so CurDayEntries is filled before the first Advance.
		/// </summary>
		protected override void FigureEnumerator()
		{
			try
			{
				Enumerator = null;

				_entries = GetSkedEntries();
				_daymarkers = SkedUtil.GetDayMarkers(UserItems, _entries);
				// This runs before the marker check, so CurDayEntries is set even when there are
				// no markers.
				_curday_entries = SkedUtil.FigureEntriesInDay(UserItems, 0, _entries);

				if (_daymarkers == null)
					return;
				if (_daymarkers.Count < 1)
					return;

				Enumerator = _daymarkers.GetEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FigureEnumerator

		/// <summary>
		/// A return of true ends the data; false means item holds a row. Each marker picks a day,
		/// and the row item is that day's first entry.
		/// </summary>
		protected override bool Advance(out Item item)
		{
			item = null;
			try
			{
				if (Enumerator == null)
					return true;
				if (_entries == null)
					return true;
				if (_entries.Count < 1)
					return true;

				if (Enumerator.MoveNext() == false)
					return true;

				if (Enumerator.Current == null)
					return true;

				// Markers must be boxed ints. Any other type throws and is caught, which ends the
				// data. For example, with 12 entries an index of 5 passes the bound check while 12
				// ends the data.
				int idx = (int)Enumerator.Current;
				if (idx >= _entries.Count)
					return true;
			
				_curday_entries = SkedUtil.FigureEntriesInDay(UserItems, idx, _entries);
				if (_curday_entries == null)
					return true;
				if (_curday_entries.Count < 1)
					return true;

				// Only the first entry of the day becomes the row. The rest of the day is read by
				// sub-reports through CurDayEntries.
				item = UserItems.GetItem(_curday_entries[0] as string);

				return false;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return true;

			}
		} // Advance

		/// <summary>
		/// The day's last entry is the one that carries the day-level data read by the methods
		/// below.
		/// </summary>
		protected Item FigureBottomOfDayEntry()
		{
			try
			{
				if (Enumerator == null)
					return null;
				if (_curday_entries == null)
					return null;
				if (_curday_entries.Count < 1)
					return null;

				Item entry = UserItems.GetItem(_curday_entries[_curday_entries.Count-1] as string);

				return entry;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Returns the item attached to the day's last entry, but only when its type is
		/// ft_daybreak_10. Any other attachment gives null.
		/// </summary>
		protected Item FigureCurDayBreak()
		{
			try
			{
				Item bot = FigureBottomOfDayEntry();
				if (bot == null)
					return null;

				Item brk = SkedEntryUtil.GetAttachedItem(bot);
				if (brk == null)
					return null;

				if (!brk.ItemType.Equals("ft_daybreak_10"))
					return null;

				return brk;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		} // FigureCurDayBreak()

		/// <summary>
		/// There is no try block here. It returns null when there is no entry or no date attribute,
		/// and an empty string when the formatter gives nothing.
		/// </summary>
		public string CurShootDateAsString()
		{
			Item bot = FigureBottomOfDayEntry();
			if (bot == null)
				return null;

			DateTime d_dt;
			if (!bot.GetDateTimeAttr(
				"ft_schedule_entry_10",
				"ft_schedule_entry_10_current_date",
				out d_dt
			))
				return null;

			string dstr = UtilMisc.ShortDateString(Root, d_dt);
			// The formatter result is normalised to "", so a date that was found never yields
			// null.
			if (dstr == null)
				return "";
			if (dstr.Length < 1)
				return "";

			return dstr;
		}

		public string CurDayCallTimeAsString()
		{
			try
			{
				Item brk = FigureCurDayBreak();
				if (brk == null)
					return null;


				DateTime d_dt;
				if (!brk.GetDateTimeAttr(
					"ft_daybreak_10",
					"ft_daybreak_10_calltime",
					out d_dt
				))
					return null;
			
				string cstr = UtilMisc.ShortTimeString(Root, d_dt);
				return cstr;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public string CurDayQOTD()
		{
			try
			{
				Item brk = FigureCurDayBreak();
				if (brk == null)
					return null;

				return brk.GetStringAttr(
					"ft_daybreak_10",
					"ft_daybreak_10_qotd"
				);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

	} // class ShootDayReport

	/// <summary>Summary description for CallSheetReport.</summary>
	public class CallSheetReport : ShootDayReport
	{
		public CallSheetReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		/// <summary>
		/// Replaces the per-row visibility logic without calling base. Each detail row instead sets
		/// up its sub-reports, which then read this report's current-day entries set by Advance.
		/// </summary>
		protected override void FormatDetail(object sender, EventArgs ea)
		{
			try
			{
				InitSubReports();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FormatDetail()

	} // class CallSheetReport

	/// <summary>Summary description for CallSheetBDIS.</summary>
	public class CallSheetBDIS : FTReport
	{
		/// <summary>
		/// The parent report passed to CacheData. FigureEnumerator uses it only when it is a
		/// ShootDayReport.
		/// </summary>
		protected ReportBase _cached_parent = null;
		protected ArrayList _curbdis = null;

		/// <summary>
		/// Categories to collect, filled by the SetBdCats override. While it is null or empty,
		/// FigureEnumerator never sets an enumerator.
		/// </summary>
		protected string[] _bdcats = null;

		/// <summary>
		/// SetBdCats dispatches to the subclass override before that subclass's own constructor
		/// body runs.
		/// </summary>
		public CallSheetBDIS(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) 
		{
			SetBdCats();
			Enumerator = null;
			_curbdis = null;

		} // ctor

		/// <summary>
		/// Once Enumerator is set, later FigureEnumerator calls return at once, so each instance
		/// builds its list from the first suitable parent only.
		/// </summary>
		public override void CacheData(ReportBase parent)
		{
			try
			{
				_cached_parent = parent;
				FigureEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // CacheData()

		protected virtual void SetBdCats(){}
		
		/// <summary>
		/// Rows are the breakdown items used by the parent's current day, filtered to _bdcats.
		/// </summary>
		protected override void FigureEnumerator()
		{
			try
			{
				if (Enumerator != null)
					return;
				if (_bdcats == null)
					return;
				if (_bdcats.Length < 1)
					return;
				if (_cached_parent == null)
					return;

				ShootDayReport sdr = _cached_parent as ShootDayReport;
				if (sdr == null)
					return;

				ArrayList arl = sdr.CurDayEntries;
				if (arl == null)
					return;
				if (arl.Count < 1)
					return;

				ArrayList bdis = FigureBdis(arl, _bdcats);
				if (bdis == null)
					return;
				if (bdis.Count < 1)
					return;
				
				_curbdis = bdis;
				Enumerator = _curbdis.GetEnumerator();

			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FigureEnumerator

		/// <summary>
		/// Collects breakdown-item guids from every current-day entry whose attached item is an
		/// ft_bdsheet_10. It keeps items whose parent category's attribute is in bdcats, groups
		/// them by that value and removes duplicates across sheets. For example, with bdcats {cast,
		/// extras}, sheet A holding b1(cast) and b2(extras), and sheet B holding b1 and b3(cast),
		/// the groups are cast:[b1,b3] and extras:[b2]. The result is cast sorted by ID, then
		/// extras.
		/// </summary>
		protected ArrayList FigureBdis(ArrayList entries, string[] bdcats)
		{
			try
			{
				if (entries == null)
					return null;
				if (entries.Count < 1)
					return null;

				if (bdcats == null)
					return null;
				if (bdcats.Length < 1)
					return null;

				ArrayList ret = new ArrayList();
				StringBag cats = new StringBag(bdcats);
				StringBag bdi_guids = new StringBag();
				Hash by_cat = new Hash();

				Item entry, foobar;
				ArrayList bdis;
				for (int i = 0; i < entries.Count; i++)
				{
					entry = UserItems.GetItem(entries[i] as string);
					if (entry == null)
						continue;
					
					foobar = SkedEntryUtil.GetAttachedItem(entry);
					if (foobar == null)
						continue;

					if (!foobar.ItemType.Equals("ft_bdsheet_10"))
						continue;

					bdis = SheetUtil.ItemsInSheet(foobar);
					if (bdis == null)
						continue;
					if (bdis.Count < 1)
						continue;

					foreach(string bdi_guid in bdis)
					{
						Item bdi = UserItems.GetItem(bdi_guid);
						if (bdi == null)
							continue;

						Item bdcat = bdi.GetLink("ft_bdi_10", "guid_bdi_10_parentcat");
						if (bdcat == null)
							continue;

						string cat_guid = bdcat.GetStringAttr(
                            "ft_bdcat_10", 
                            "ft_bdcat_10_category"
                        );
						if (cat_guid == null) 
							continue;
						if (cat_guid.Length < 1) 
							continue;

						if (!cats.Contains(cat_guid))
							continue;
						// The first sheet that lists a guid decides its place. Repeats on later
						// sheets are skipped.
						if (bdi_guids.Contains(bdi_guid))
							continue;

						bdi_guids.Put(bdi_guid);
						
						ArrayList for_this_cat = null;
						if (!by_cat.Contains(cat_guid))
						{
							for_this_cat = new ArrayList();
							by_cat.SafeSetObj(cat_guid, for_this_cat);
						} else
						{
							for_this_cat = by_cat.SafeGetObj(cat_guid) as ArrayList;
						}

						for_this_cat.Add(bdi_guid);


					} // foreach bdi
				} // for i
				

				// The output follows the order of the bdcats array, not the order the categories
				// were found.
				foreach(string cat_guid in bdcats)
				{
					ArrayList for_this_cat = by_cat.SafeGetObj(cat_guid) as ArrayList;
					if (for_this_cat == null)
						continue;
					if (for_this_cat.Count < 1)
						continue;


					BreakdownItem.SortBdiGuidsByID(UserItems, for_this_cat);

					ret.AddRange(for_this_cat);
				} // foreach(cat)


				// An empty result becomes null, so FigureEnumerator leaves Enumerator unset.
				if (ret.Count < 1)
					return null;

				return ret;



			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		} // FigureBdis()

	} // class CallSheetBDIS

	/// <summary>Summary description for StripsReport.</summary>
	public class StripsReport : SkedEntryReport
	{
		public StripsReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		/// <summary>
		/// Turns on both control rebasing and the per-row show/hide in
		/// SkedEntryReport.FormatDetail.
		/// </summary>
		public override bool WillRebase()
		{
			return true;
		} // WillRebase()

		/// <summary>
		/// Strip sizes are converted from centimetres to inches, so 2.54 cm gives 1 inch. Vertical
		/// strips shift each control's X using the strip width. Horizontal strips shift Y using the
		/// strip height and then set the detail height to that height. CanShrink lets the section
		/// shrink when controls are hidden.
		/// </summary>
		protected override void RebaseControls(Detail detail)
		{
			try
			{
				if (detail == null)
					return;
				
				detail.CanShrink = true;

				bool vert = ReportOptions.HaveVerticalStrips;

				float hstrips = ReportOptions.HorizStripHeightCm;
				float hstrips_in = UtilMisc.CmToInches(hstrips);

				float vstrips = ReportOptions.VertStripWidthCm;
				float vstrips_in = UtilMisc.CmToInches(vstrips);

				for (int i = 0; i < detail.Controls.Count; i++)
				{
					ARControl arc = detail.Controls[i];
					if (arc == null)
						continue;

					RectangleF r = arc.GetBounds();
					if (vert)
					{
						// Only one axis changes per layout. The other coordinate and the size keep
						// their original values.
						r.X = UtilMisc.IterateSubtract(
							r.X,
							vstrips_in,
							_rebase_tolerance_in
						);
					} else
					{
						r.Y = UtilMisc.IterateSubtract(
							r.Y,
							hstrips_in,
							_rebase_tolerance_in
						);
					}
					arc.SetBounds(r);
				} // for i

				// For vertical strips the detail height is left as designed.
				if (!vert)
					detail.Height = hstrips_in;

			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // RebaseControls()

	}

	/// <summary>Summary description for CallSheetSchedule.</summary>
	public class CallSheetSchedule : StripsReport
	{
		protected ReportBase _cached_parent = null;
		
		/// <summary>
		/// The enumerator can only be built once a ShootDayReport parent is cached, which is why
		/// CacheData repeats this call.
		/// </summary>
		public CallSheetSchedule(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) 
		{
			Enumerator = null;
			FigureEnumerator();
		} // ctor

		public override void CacheData(ReportBase parent)
		{
			try
			{
				_cached_parent = parent;
				FigureEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // CacheData()

		/// <summary>
		/// Rows are the parent's current-day entry guids as they are, with no filtering.
		/// </summary>
		protected override void FigureEnumerator()
		{
			try
			{
				if (Enumerator != null)
					return;
				if (_cached_parent == null)
					return;

				ShootDayReport sdr = _cached_parent as ShootDayReport;
				if (sdr == null)
					return;

				ArrayList arl = sdr.CurDayEntries;
				if (arl == null)
					return;
				if (arl.Count < 1)
					return;

				Enumerator = arl.GetEnumerator();

			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FigureEnumerator

	} // class CallSheetSchedule

	/// <summary>Summary description for CallSheetTalent.</summary>
	public class CallSheetTalent : CallSheetBDIS
	{
		/// <summary>
		/// Call time copied from the parent in CacheData, so later formatting does not depend on
		/// the parent's state.
		/// </summary>
		protected string _calltime = null;
		
		public CallSheetTalent(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		protected override void SetBdCats()
		{
			_bdcats = new string[]
			{
				"ft_cat_cast",
				"ft_cat_extras"
			};
		}

		/// <summary>
		/// The base call stores the parent and builds the enumerator. The call time is then copied
		/// from the same parent.
		/// </summary>
		public override void CacheData(ReportBase parent)
		{
			try
			{
				base.CacheData(parent);

				if (_cached_parent == null)
					return;

				ShootDayReport sdr = _cached_parent as ShootDayReport;
				if (sdr == null)
					return;

				_calltime = sdr.CurDayCallTimeAsString();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // CacheData()

		/// <summary>
		/// Returns "" instead of null, so a missing call time prints as blank.
		/// </summary>
		public string CurDayCallTimeAsString()
		{
			if (_calltime == null)
				return "";
			if (_calltime.Length < 1)
				return "";

			return _calltime;
		}

	} // class CallSheetTalent

	/// <summary>Summary description for ContactReport.</summary>
	public class ContactReport : FTReport
	{
		public ContactReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		protected override void FigureEnumerator()
		{
			try
			{
				Enumerator = FigureContactEnumSortAlpha();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		protected IEnumerator FigureContactEnumSortAlpha()
		{
			try
			{
				ArrayList arl = ContactsUtil.GetAlphaSortedGuids(UserItems);
				if (arl == null) 
					return null;
				if (arl.Count < 1) 
					return null;

				return arl.GetEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

	} // class ContactReport

	/// <summary>Summary description for ExpanderReport.</summary>
	public class ExpanderReport : FTReport
	{
		protected ExpandedRecords _exp_records = null;

		public ExpanderReport(
			AppRoot root,
			Item report_entry,
			IDataStore items,
			SchemaDisp schemadisp,
			Info info
		) : base(root, report_entry, items, schemadisp, info) { }

		public ExpandedRecords ExpandedRecords { get{ return _exp_records; }}

		/// <summary>
		/// A subclass supplies the source guids through GetOrigGuids. ExpandedRecords turns them
		/// into rows using NumPeriods, and the report enumerates those rows. With the default null
		/// guids, Enumerator is left untouched.
		/// </summary>
		protected override void FigureEnumerator()
		{
			try
			{
				ArrayList orig_guids = GetOrigGuids();
				
				if (orig_guids == null)
					return;
				if (orig_guids.Count < 1)
					return;

				_exp_records = new ExpandedRecords(orig_guids, NumPeriods);
				_exp_records.BuildRows();
				if (_exp_records.Rows == null)
					return;

				Enumerator = _exp_records.Rows.GetEnumerator();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		} // FigureEnumerator

		/// <summary>
		/// The default gives no source guids, so this report produces no rows unless a subclass
		/// overrides it.
		/// </summary>
		protected virtual ArrayList GetOrigGuids()
		{
			return null;
		}

		/// <summary>
		/// Number of periods passed to ExpandedRecords. The default is 1.
		/// </summary>
		public virtual int NumPeriods
		{
			get
			{
				return 1;
			}
		}

	} // class ExpanderReport

} // namespace

/*
 * Supplies the value functions that a report template calls to fill its fields. Each public method
 * takes a format string, the field's tag text and the current item, and returns display text, or
 * null, "" or "0" when there is nothing to show. The methods fall into groups by the kind of item
 * they expect: show metadata, schedule strips (banners, day breaks and breakdown sheets, reached
 * directly or through a schedule entry), locations, breakdown items, contacts, and the state of
 * shoot-day and day-out-of-days reports. Several methods parse the tag into the shared FieldOpts
 * object, and later steps in the same evaluation read that parsed state back, so a Parse must come
 * before any read of it. Lookups that span items go through ReportCache.Cache and
 * Report.UserItems, and a nested parser and a scene comparer are built on first use and then
 * reused.
 */
namespace Galdero.FilmTool
{
	using System;
	using System.Collections;
	using Galdero.Util;
	using Galdero.Util.Report;

	/// <summary>
	/// Adds the film-tool fields to FieldParserBase. Members used here but not declared here, such
	/// as Root, Report, Sanity, MetaString and _fieldopts_base, come from that base class.
	/// </summary>
	public class FieldParser :
		FieldParserBase
	{
		/// <summary>
		/// Exposes the base options field typed as FTFieldOptions. Because the getter uses `as`, an
		/// options object of any other type reads back as null rather than throwing.
		/// </summary>
		public FTFieldOptions FieldOpts
		{
			// The cast is repeated on every read; nothing is cached.
			get { return _fieldopts_base as FTFieldOptions; }
			set { _fieldopts_base	= value; } 
		}

		/// <summary>
		/// Report options cast to the film-tool type. If Report itself is null, dereferencing it
		/// throws; the exception is logged and null is returned.
		/// </summary>
		protected FTReportOptions FTReportOptions
		{
			get
			{
				try
				{
					// `as` gives null when the report's options are some other options class.
					return Report.RepOptionsBase as FTReportOptions;
				}
				catch (Exception e)
				{
					Diag.LogException(e);					
					return null;
				}				
			}
		}
				
		/// <summary>
		/// Second parser used to evaluate field expressions on behalf of this one, such as
		/// ItemCustom's other field and the per-item values in list fields. It has its own
		/// FieldOpts, so the options it parses do not overwrite the ones this parser is using. It
		/// is created by NestedParser on first access.
		/// </summary>
		protected FieldParser _nested_parser = null;
		/// <summary>
		/// Scene-number comparer that sorts scene, sheet and sequence lists. SceneComparer creates
		/// it on first access and then reuses it.
		/// </summary>
		protected SceneComparer _scene_comparer = null;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="root"></param>
		/// <param name="report"></param>
		public FieldParser(
			AppRoot root,
			Galdero.Util.Report.ReportBase report
			)
			: base(root, report)
		{
			// A construction failure is only logged, so the parser is still built even when the
			// options object could not be created.
			try
			{
				// Each parser, the nested one included, gets its own options object. Tag parsing
				// in one parser therefore never changes another parser's separator, pad or filter.
				FieldOpts = new FTFieldOptions(
					root, report
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}


		/// <summary>
		/// Schedule attached to the current report's options. It yields null when either the report
		/// or its options are absent, and it is looked up again on every access.
		/// </summary>
		protected Item AssociatedSchedule
		{
			get
			{
				if (Report == null)
					return null;

				if (Report.RepOptionsBase == null)
					return null;

				// The schedule-level fields (ScheduleName, ScheduleStartDate, ScheduleTotalStrips)
				// read this value, and so do the location and breakdown-item date and total
				// fields.
				return Report.RepOptionsBase.AssociatedSchedule;
			}
		}

		/// <summary>
		/// Show-information fields: each reads one key from the ft_showinfo_10 metadata through
		/// MetaString and passes the tag along. The df and item arguments are not used. Unlike most
		/// methods in this class, these have no try/catch of their own.
		/// </summary>
		public string ShowPictureTitle(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_show_title", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_prod_num.
		/// </summary>
		public string ShowProdNo(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_prod_num", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_company.
		/// </summary>
		public string ShowCompany(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_company", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_script_dated; the value is whatever
		/// MetaString returns, with no date formatting applied here.
		/// </summary>
		public string ShowScriptDated(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_script_dated", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_prepared_by.
		/// </summary>
		public string ShowPreparedBy(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_prepared_by", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_show_timing.
		/// </summary>
		public string ShowTiming(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_show_timing", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_episode_num.
		/// </summary>
		public string ShowEpisodeNo(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_episode_num", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_block_num.
		/// </summary>
		public string ShowBlockNo(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_block_num", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_script_uri.
		/// </summary>
		public string ShowScriptURI(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_script_uri", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_script_uri_user.
		/// </summary>
		public string ShowScriptURI_User(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_script_uri_user", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Same pattern as ShowPictureTitle, reading key ft_10_script_uri_pw_enc. The string is
		/// returned exactly as MetaString gives it, with no processing here.
		/// </summary>
		public string ShowScriptURI_EncPW(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_script_uri_pw_enc", tag, "ft_showinfo_10"
				);
		}


		/// <summary>
		/// ShowMiscOne through ShowMiscFive read keys ft_10_misc_one to ft_10_misc_five of the same
		/// metadata group, each in the same way as ShowPictureTitle.
		/// </summary>
		public string ShowMiscOne(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_misc_one", tag, "ft_showinfo_10"
				);
		}

		public string ShowMiscTwo(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_misc_two", tag, "ft_showinfo_10"
				);
		}

		public string ShowMiscThree(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_misc_three", tag, "ft_showinfo_10"
				);
		}

		public string ShowMiscFour(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_misc_four", tag, "ft_showinfo_10"
				);
		}

		public string ShowMiscFive(string df, string tag, Item item)
		{
			return
				MetaString(
				"ft_10_misc_five", tag, "ft_showinfo_10"
				);
		}

		/// <summary>
		/// Text of a banner strip. The item may be the banner itself or a schedule entry whose
		/// attached item is a banner; anything else gives null.
		/// </summary>
		public string BannerText(string df, string tag, Item item)
		{
			try
			{
				item = BannerFromItem(item);
				if (item == null)
					return null;

				// The banner's info property is read through schema display formatting and then
				// treated as a resource key.
				string key = StringFromProp(
					item, "ft_banner_10_info"
					);

				// If the resource lookup gives nothing, the key text itself is shown. For example,
				// info text "Lunch" with no resource named "Lunch" prints "Lunch".
				string s = Root.ResStr(key);
				if (s == null || s.Length < 1)
					s = key;

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// DaybreakTextShort
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="entry"></param>
		/// <returns></returns>
		public string DaybreakTextShort(string df, string tag, Item entry)
		{
			try
			{			
				// A null entry is rejected before DaybreakFromItem; AttachedStripItem would also
				// return null for it.
				if (entry == null)
					return null;			

	            // Accepts a day-break item itself or a schedule entry with a day break attached.
	            Item daybreak = DaybreakFromItem(entry);

				if (daybreak == null)
					return null;


				// The resource text is itself passed on as the display format, rather than the
				// resource key name.
				string display_key = 
					Root.ResStr("fts_schedule_eod_format_short");

				// The entry and its day break are both passed in, so the display text can use data
				// from either one.
				string s = DayBreakUtil.DefaultDisplayText(
					Root, entry, daybreak, display_key
					);

				return s;

			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		
		/// <summary>
		/// DaybreakText
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="entry"></param>
		/// <returns></returns>
		public string DaybreakText(string df, string tag, Item entry)
		{
			try
			{			
				if (entry == null)
					return null;			

	            // Same resolution as DaybreakTextShort.
	            Item daybreak = DaybreakFromItem(entry);

				if (daybreak == null)
					return null;


				// Uses the overload without a format argument, so DayBreakUtil's default display
				// format applies.
				string s = DayBreakUtil.DefaultDisplayText(Root, entry, daybreak);

				return s;

			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SheetDayNight
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetDayNight(string df, string tag, Item item)
		{
			try
			{
				// SheetFromItem accepts a breakdown sheet, or a schedule entry whose attached item
				// is a sheet. Banners, day breaks and other items give null.
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// StringFromProp applies schema display formatting rather than returning the raw
				// stored value.
				return
					StringFromProp(
					item, "ft_bdsheet_10_day_night"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetIntExt
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetIntExt(string df, string tag, Item item)
		{
			try
			{
				// Same sheet resolution as SheetDayNight; the interior/exterior property is
				// formatted for display.
				item = SheetFromItem(item);
				if (item == null)
					return null;

				return
					StringFromProp(
					item, "ft_bdsheet_10_int_ext"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetPageCount
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetPageCount(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Page counts are shown with eighths except on call-sheet schedules, where the
				// flag is turned off.
				bool pg_eighths = true;
				// This reads the FTReportOptions property; if that is null, the exception is
				// caught below and "" is returned.
				if (FTReportOptions.IsCallSheetSchedule)
				{
					pg_eighths = false;
				}


				// The display helper works out the page text from the sheet and the eighths flag;
				// the result is converted with ToString.
				object o =
					SheetUtil.FigurePageCountDisplay(
					Root, item, pg_eighths				
					);

				// Unlike most sheet fields, this one returns "" rather than null when there is no
				// result or an error occurs.
				if (o == null)
					return "";

				return o.ToString();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return "";
			}
		}
		
		/// <summary>
		/// SheetScenes
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetScenes(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Reads the stored attribute directly with GetStringAttr, without the schema
				// display formatting that StringFromProp applies. The other plain sheet attributes
				// that follow do the same.
				return item.GetStringAttr(
					"ft_bdsheet_10",
					"ft_bdsheet_10_scenes"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetScriptDay
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetScriptDay(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Stored script-day value of the sheet, unformatted.
				return item.GetStringAttr(
					"ft_bdsheet_10",
					"ft_bdsheet_10_script_day"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetScriptPage
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetScriptPage(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Stored script-page value of the sheet, unformatted.
				return item.GetStringAttr(
					"ft_bdsheet_10",
					"ft_bdsheet_10_script_page"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetSequence
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetSequence(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Stored sequence value of the sheet, unformatted.
				return item.GetStringAttr(
					"ft_bdsheet_10",
					"ft_bdsheet_10_sequence"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetSet
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetSet(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Stored set value of the sheet, unformatted. SheetSlug instead reads the
				// formatted set and converts it to upper case.
				return item.GetStringAttr(
					"ft_bdsheet_10",
					"ft_bdsheet_10_set"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetSheetNumber
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetSheetNumber(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// The sheet-number field is the ft_bdsheet_10_sheet_id attribute; SheetBarCode
				// reuses this value.
				return item.GetStringAttr(
					"ft_bdsheet_10",
					"ft_bdsheet_10_sheet_id"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetSynopsis
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetSynopsis(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Stored synopsis text of the sheet, unformatted.
				return item.GetStringAttr(
					"ft_bdsheet_10",
					"ft_bdsheet_10_synopsis"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SheetBarCode
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetBarCode(string df, string tag, Item item)
		{
			try
			{
				// The bar-code field carries exactly the sheet number; any rendering as a bar code
				// is left to the layout.
				return SheetSheetNumber(df, tag, item);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public string SheetSheetDay(string df, string tag, Item schedule_entry)
		{
			try
			{
				// Null is returned for a missing item or one that is not a schedule entry. An
				// entry without a shoot-day number, or an error, gives "0".
				if (schedule_entry == null)
					return null;

				if (!schedule_entry.ItemType.Equals("ft_schedule_entry_10"))
					return null;

				// The shoot-day number is stored on the schedule entry itself, not on the attached
				// sheet.
				object o = schedule_entry.GetAttr(
					  "ft_schedule_entry_10",
					  "ft_schedule_entry_10_current_shoot_day_num"
					  );

				if (o == null) return "0";
				return o.ToString();

			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return "0";
			}
		}

		/// <summary>
		/// DayTotalPages
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="schedule_entry"></param>
		/// <returns></returns>
		public string DayTotalPages(string df, string tag, Item schedule_entry)
		{
			try
			{
				if (schedule_entry == null)
					return null;

				if (!schedule_entry.ItemType.Equals("ft_schedule_entry_10"))
					return null;

				// Reads the running page total stored on the schedule entry, using its separate
				// whole-page and eighths attributes, rather than the page count of the attached
				// sheet.
				string s = SheetUtil.FigurePageCountDisplay(
					Root, schedule_entry,

					"ft_schedule_entry_10",
					"ft_schedule_entry_10_running_total_pgs",
					"ft_schedule_entry_10_running_total_pgs_eighths",

					false
					);

				// A missing total, or an error, is shown as "0".
				if (s == null) s = "0";
				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return "0";
			}
		}

		/// <summary>
		/// DayShootDate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="schedule_entry"></param>
		/// <returns></returns>
		public string DayShootDate(string df, string tag, Item schedule_entry)
		{
			try
			{
				// Works only inside a ShootDayReport; in any other report the field is null. The
				// date comes from the report's current day, and schedule_entry is not used.
				ShootDayReport rpt = this.Report as ShootDayReport;
				if (rpt == null)
					return null;

				string s = rpt.CurShootDateAsString();
				// An empty date becomes "". Only non-empty values are written to the diagnostic
				// log.
				if (s == null || s.Length < 1)
					return "";

				Diag.LogLine("DayShootDate:  " + s);
				return s;

			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// DayCallTime
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="schedule_entry"></param>
		/// <returns></returns>
		public string DayCallTime(string df, string tag, Item schedule_entry)
		{
			try
			{
				// The call time is the report's current-day value, returned unchanged, including
				// null.
				ShootDayReport rpt = this.Report as ShootDayReport;
				if (rpt == null)
					return null;

				return rpt.CurDayCallTimeAsString();

			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// DayQOTD
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="schedule_entry"></param>
		/// <returns></returns>
		public string DayQOTD(string df, string tag, Item schedule_entry)
		{
			try
			{
				// Returns the current day's value from CurDayQOTD for a ShootDayReport; other
				// reports get null.
				ShootDayReport rpt = this.Report as ShootDayReport;
				if (rpt == null)
					return null;

				return rpt.CurDayQOTD();

			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SheetDate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="schedule_entry"></param>
		/// <returns></returns>
		public string SheetDate(string df, string tag, Item schedule_entry)
		{
			try
			{
				// Only schedule entries qualify; any other item gives null.
				if (schedule_entry == null)
					return null;

				if (!schedule_entry.ItemType.Equals("ft_schedule_entry_10"))
					return null;

				// The sheet is fetched only as a check: entries that carry a banner or a day break
				// instead of a sheet get null. The date itself comes from the entry.
				Item item = SheetFromItem(schedule_entry);
				if (item == null)
					return null;

				// The entry's current date is formatted as a short date according to Root.
				string s =
					schedule_entry.GetDateTimeAttrAsShortDateString(
						Root,
						"ft_schedule_entry_10",
						"ft_schedule_entry_10_current_date"
						);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetDOW
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="schedule_entry"></param>
		/// <returns></returns>
		public string SheetDOW(string df, string tag, Item schedule_entry)
		{
			try
			{
				if (schedule_entry == null)
					return null;

				if (!schedule_entry.ItemType.Equals("ft_schedule_entry_10"))
					return null;

				// As in SheetDate, an attached sheet is required, but the date is read from the
				// entry.
				Item item = SheetFromItem(schedule_entry);
				if (item == null)
					return null;

				DateTime dt;

				// GetDateTimeAttr returns false when the date is missing; that case gives null
				// instead of a default day.
				bool b = schedule_entry.GetDateTimeAttr(
					"ft_schedule_entry_10", 
					"ft_schedule_entry_10_current_date",
					out dt
					);
				if (!b)
					return null;

				// Only the weekday of the date is used, and it is rendered as text through
				// UtilMisc.DayOfWeekString with Root.
				return
					UtilMisc.DayOfWeekString(
					dt.DayOfWeek, Root
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}		

		/// <summary>
		/// SheetLocationString
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public string SheetLocationString(
			string df, string tag, Item item, string key)
		{
			// Shared helper for the sheet-location fields. The key names one attribute of the
			// linked location, and a null or empty key gives null.
			try
			{
				if (key == null || key.Length < 1)
					return null;

				item = SheetFromItem(item);
				if (item == null)
					return null;

				// Follows the chain sheet, then linked location, then attribute; each missing link
				// gives null.
				Item location = item.GetLink(
					"ft_bdsheet_10",
					"guid_bdsheet_10_location"
					);

				if (location == null)
					return null;

				return location.GetStringAttr(
					"t_location_10",
					key
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SheetLocationName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationName(string df, string tag, Item item)
		{
			try
			{
				// The SheetLocation* wrappers below differ only in the t_location_10 attribute key
				// they pass.
				return SheetLocationString(
					df, tag, item,
					"t_location_10_name"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationTel(string df, string tag, Item item)
		{
			try
			{
				// Location phone number of the sheet's linked location.
				return SheetLocationString(
					df, tag, item,
					"t_location_10_tel"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationPermit
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationPermit(string df, string tag, Item item)
		{
			try
			{
				// Location permit text of the sheet's linked location.
				return SheetLocationString(
					df, tag, item,
					"t_location_10_permit"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public string SheetLocationSlug(string df, string tag, Item item)
		{
			try
			{
				// Builds a one-line location summary for the sheet's linked location instead of
				// reading a single attribute.
				item = SheetFromItem(item);
				if (item == null)
					return null;

				Item location = item.GetLink(
					"ft_bdsheet_10",
					"guid_bdsheet_10_location"
					);

				if (location == null)
					return null;

				// These attribute keys are passed in this order to LocationsUtil.LocationSlug;
				// post code and country are not among them.
				string[] keys = new string[]
				{
					"t_location_10_name",
					"t_location_10_addr",
					"t_location_10_city",
					"t_location_10_stateprov"
				};


				return LocationsUtil.LocationSlug(Root,
					location, keys
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationAddress(string df, string tag, Item item)
		{
			// Street address of the sheet's linked location.
			try
			{
				return SheetLocationString(
					df, tag, item,
					"t_location_10_addr"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationCity
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationCity(string df, string tag, Item item)
		{
			// City of the sheet's linked location.
			try
			{
				return SheetLocationString(
					df, tag, item,
					"t_location_10_city"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationStateProvince
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationStateProvince(string df, string tag, Item item)
		{
			// State or province of the sheet's linked location.
			try
			{
				return SheetLocationString(
					df, tag, item,
					"t_location_10_stateprov"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationPostCode
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationPostCode(string df, string tag, Item item)
		{
			// Post code of the sheet's linked location.
			try
			{
				return SheetLocationString(
					df, tag, item,
					"t_location_10_postcode"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationCountry
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationCountry(string df, string tag, Item item)
		{
			// Country of the sheet's linked location.
			try
			{
				return SheetLocationString(
					df, tag, item,
					"t_location_10_country"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetLocationNotes
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationNotes(string df, string tag, Item item)
		{
			// Notes of the sheet's linked location.
			try
			{
				return SheetLocationString(
					df, tag, item,
					"t_location_10_notes"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Follows sheet, then location, then contact, stopping with null at the first missing
		/// link. The df and tag arguments are not used.
		/// </summary>
		protected Item LocationContactFromSheet(
			string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;
		
				item = SheetFromItem(item);
				if (item == null)
					return null;
		
				// First link: the sheet's location.
				item = item.GetLink(
					"ft_bdsheet_10",
					"guid_bdsheet_10_location");

				if (item == null)
					return null;

				// Second link: the location's contact.
				item = item.GetLink(
					"t_location_10",
					"guid_location_10_contact");

				if (item == null)
					return null;

				return item;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SheetLocationContactName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationContactName(string df, string tag, Item item)
		{
			try
			{
				// The contact may be null here; the call below receives it as is.
				item = LocationContactFromSheet(df, tag, item);
				return ContactsUtil.FigureName(Root, item);		
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		

		/// <summary>
		/// SheetLocationContactNameAndAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetLocationContactNameAndAllTels(
			string df, string tag, Item item)
		{
			try
			{
				// Same contact resolution; the name and every phone number are formatted by
				// ContactsUtil.ContactNameAndAllTels.
				item = LocationContactFromSheet(df, tag, item);
				return
					ContactsUtil.ContactNameAndAllTels(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SheetSlug
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetSlug(string df, string tag, Item item)
		{
			try
			{
				// Builds a scene heading from three formatted sheet properties.
				item = SheetFromItem(item);
				if (item == null)
					return null;

				string s_int_ext = StringFromProp(
					item, "ft_bdsheet_10_int_ext"
					);

				string s_set = StringFromProp(
					item, "ft_bdsheet_10_set"
					);

				// The set name is upper-cased using the current culture.
				s_set = s_set.ToUpper();
				
				string s_day_night = StringFromProp(
					item, "ft_bdsheet_10_day_night"
					);

				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				// The interior/exterior text is followed by a dot, e.g. "EXT.".
				if (s_int_ext != null && s_int_ext.Length >= 1)
				{
					sb.Append(s_int_ext);
					sb.Append(".");
				}

				if (s_set != null && s_set.Length >= 1)
				{
					// The set is separated from what comes before it by a space, only when
					// something precedes it.
					if (sb.Length > 0) sb.Append(" ");
					sb.Append(s_set);
				}

				if (s_day_night != null && s_day_night.Length >= 1)
				{
					// The day/night text goes after " - ". Example: "EXT", "Harbour" and "Night"
					// give "EXT. HARBOUR - Night"; only "Harbour" gives "HARBOUR"; only "Day"
					// gives "Day".
					if (sb.Length > 0) sb.Append(" - ");
					sb.Append(s_day_night);
				}

				// When all three parts are empty the field is null rather than "".
				if (sb.Length < 1)
					return null;

				return sb.ToString();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Counts the sheet's breakdown items that pass the category filter given in the tag.
		/// </summary>
		public string SheetElementSum(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				IDataStore items;
				string bdcat;
				bool option_all, option_remaining;


				// This call parses the tag into FieldOpts and turns its filter option into a
				// category key or the All/Remaining flags. A tag with no usable filter gives null.
				bool b = SetupCategoryFilterForSheet(
					tag, item,
					out items, out bdcat, out option_all, out option_remaining
					);

				if (!b)
					return null;

				// The displayable items are chosen from Report.UserItems for this sheet, using the
				// category and flags from the filter.
				ArrayList bdielements =
					BreakdownItem.FigureDisplayableBDIItems(
					Report.UserItems,
					item,
					bdcat,
					option_all,
					option_remaining
					);

				// A filter that matches nothing gives "0", not null.
				if (bdielements == null || bdielements.Count < 1)
					return "0";

				return bdielements.Count.ToString();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetCategoryList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetCategoryList(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				IDataStore items;
				string bdcat;
				bool option_all, option_remaining;


				// Same filter setup as SheetElementSum. It leaves FieldOpts parsed from this tag,
				// and the separator, pad and filter heading below rely on that.
				bool b = SetupCategoryFilterForSheet(
					tag, item,
					out items, out bdcat, out option_all, out option_remaining
					);

				if (!b)
					return null;

				ArrayList bdielements =
					BreakdownItem.FigureDisplayableBDIItems(
					Report.UserItems,
					item,
					bdcat,
					option_all,
					option_remaining
					);

				if (bdielements == null || bdielements.Count < 1)
					return null;


				string sep, pad;
				// Default layout is one item per line with no padding; the Sep and Pad options in
				// the tag override each of these separately.
				sep = UtilMisc.CRLF;
				pad = "";

				if (FieldOpts.HaveSepOverride) sep = FieldOpts.Sep;
				if (FieldOpts.HavePadOverride) pad = FieldOpts.Pad;

				// Each item is rendered through the ItemTagAndName field, and the values are
				// sorted with the scene comparer before being joined.
				string s = FigureListString(
					bdielements,
					"ItemTagAndName",
					this.SceneComparer,
					sep,
					pad
					);
				// A list that renders empty gives null, so no heading is printed without items.
				if (s == null || s.Length < 1)
					return null;

				// The filter's display name is placed in front of the list as a heading, joined
				// with the same separator and pad. For example, with the default layout, heading H
				// and list L give H + CRLF + L.
				string filter_string = GetFilterString();
				if (filter_string == null || filter_string.Length < 1)
				{
					return s;
				}

				return filter_string + sep + pad + s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}		
		
		
		/// <summary>
		/// SheetIDList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetIDList(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				IDataStore items;
				string bdcat;
				bool option_all, option_remaining;


				// Same filter setup as SheetCategoryList.
				bool b = SetupCategoryFilterForSheet(
					tag, item,
					out items, out bdcat, out option_all, out option_remaining
					);

				if (!b)
					return null;


				ArrayList bdielements =
					BreakdownItem.FigureDisplayableBDIItems(
					Report.UserItems,
					item,
					bdcat,
					option_all,
					option_remaining
					);

				if (bdielements == null || bdielements.Count < 1)
					return null;

				// Renders only the items' user tags. This overload takes the separator and pad
				// straight from FieldOpts, so there is no CRLF default and no filter heading.
				string s = FigureListString(
					bdielements,
					"ItemUserTag",
					SceneComparer
					
					);
				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetCustomList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetCustomList(string df, string tag, Item item)
		{
			try
			{
				// An item that is already a sheet passes through SheetFromItem unchanged, so the
				// second resolution inside SheetCategoryList is harmless.
				item = SheetFromItem(item);
				if (item == null)
					return null;

				// The custom list is produced exactly like the category list, from the same tag.
				return SheetCategoryList(df, tag, item);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// SheetStoryboard
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string SheetStoryboard(string df, string tag, Item item)
		{
			try
			{
				item = SheetFromItem(item);
				if (item == null)
					return null;

				return null;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		
		/// <summary>
		/// ScheduleName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ScheduleName(string df, string tag, Item item)
		{
			try
			{
				// The schedule comes from the report options, and the item argument is not used.
				if (AssociatedSchedule == null)
					return null;

				return StringFromProp(
						AssociatedSchedule, 
						"ft_schedule_10_name"
						);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ScheduleStartDate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ScheduleStartDate(string df, string tag, Item item)
		{
			try
			{
				if (AssociatedSchedule == null)
					return null;

				// Start date of the associated schedule, formatted as a short date according to
				// Root.
				string s= AssociatedSchedule.GetDateTimeAttrAsShortDateString(Root,
						"ft_schedule_10",
						"ft_schedule_10_start_date"
						);
				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ScheduleTotalStrips
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ScheduleTotalStrips(string df, string tag, Item item)
		{
			try
			{
				Item schedule = this.AssociatedSchedule;
				if (schedule != null)
				{
					// The number of entries in the associated schedule. With no schedule, no entry
					// list, or an error, the result is "0".
					ArrayList a = SkedUtil.GetEntries(schedule);
					if (a != null)
						return a.Count.ToString();
				}

				return "0";
			}
			catch(Exception e)
			{
				Diag.LogException(e);	
				return "0";
			}
		}

		/// <summary>
		/// LocName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocName(string df, string tag, Item item)
		{
			try
			{
				// Sanity is the base-class check that gates most location, item and contact
				// fields; when it is false they yield null.
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The location's name is its schema display text, not a single named attribute.
				return item.Display(Root, Report.SchemaDisp);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocPermit
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocPermit(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The Loc* fields expect the item to be a location itself, not a sheet or a
				// schedule entry.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_permit"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocTel(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored phone number of the location, unformatted.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_tel"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public string LocAddrCityStatePostCode(
			string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Address, city, state and post code are combined by LocationsUtil into one
				// string.
				return LocationsUtil.AddrCityStatePostCode(
					Root, item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocAddress(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored street address of the location.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_addr"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocCity
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocCity(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored city of the location.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_city"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocStateProv
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocStateProv(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored state or province of the location.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_stateprov"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocPostCode
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocPostCode(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored post code of the location.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_postcode"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocCountry
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocCountry(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored country of the location.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_country"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocNotes
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocNotes(string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;

				// Stored notes of the location.
				return item.GetStringAttr(
					"t_location_10",
					"t_location_10_notes"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// LocSceneList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocSceneList(string df, string tag, Item item)						
		{
			try
			{
				// Finds the sheets that use this location through the report cache, collects their
				// scene values, sorts them with the scene comparer and packs them into one string.
				string s =
					LocToBdSheet.BdsheetsContainingLoc_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_scenes",
					SceneComparer
					);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);	
				return null;
			}
		}

		/// <summary>
		/// LocSetList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocSetList(string df, string tag, Item item)
		{
			try
			{
				// No comparer is passed here, so the overload's own ordering applies to set names.
				string s =
					LocToBdSheet.BdsheetsContainingLoc_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_set"
					);
				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// LocSheetList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocSheetList(string df, string tag, Item item)
		{
			try
			{
				// Sheet numbers of the sheets that use this location, sorted with the scene
				// comparer.
				string s = 
					LocToBdSheet.BdsheetsContainingLoc_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_sheet_id",
					SceneComparer
					);


				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocBdiList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocBdiList(string df, string tag, Item item)
		{
			try
			{
				// The breakdown items on sheets that use this location, rendered with the schema
				// display. An empty result becomes null.
				string s = LocToBdSheet.BdisContainingLoc_ValsSortedPacked(
					Root, Report.SchemaDisp,
					ReportCache.Cache,
					Report.UserItems,
					item
					);
				
				if (s == null || s.Length < 1)
					return null;

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
			 
		/// <summary>
		/// LocStartDate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocStartDate(string df, string tag, Item item)
		{
			try
			{
				// The date format comes from Root's culture settings. The string "LocStartDate"
				// selects which calculation LocToSchedule performs.
				string fmt = Root.Culture.ShortDateFormat;

				return LocToSchedule.GetCalculatedDateTimeAsString(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item, 
					"LocStartDate", 
					fmt
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocFinishDate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocFinishDate(string df, string tag, Item item)
		{
			try
			{
				// Same as LocStartDate, with "LocFinishDate" as the selector.
				string fmt = Root.Culture.ShortDateFormat;

				return LocToSchedule.GetCalculatedDateTimeAsString(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item, 
					"LocFinishDate", 
					fmt
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocTotalDays
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocTotalDays(string df, string tag, Item item)
		{
			try
			{
				// The number of days is calculated by LocToSchedule against the associated
				// schedule; this class only passes the inputs along.
				return LocToSchedule.LocTotalDays(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;				
			}
		}

		/// <summary>
		/// LocOccurrences
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocOccurrences(string df, string tag, Item item)
		{
			try
			{
				// Occurrence count of the location, calculated by LocToSchedule against the
				// associated schedule.
				return LocToSchedule.LocOccurrences(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);			
				return null;
			}
		}
		
		/// <summary>
		/// LocTotalPages
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocTotalPages(string df, string tag, Item item)
		{
			try
			{
				// Page total of the location, calculated by LocToSchedule against the associated
				// schedule.
				return LocToSchedule.LocTotalPages(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocScriptDays
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocScriptDays(string df, string tag, Item item)
		{
			try
			{
				// Script days of the sheets that use this location, with the overload's default
				// ordering.
				string s = LocToBdSheet.BdsheetsContainingLoc_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_script_day"
					);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocSequenceList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocSequenceList(string df, string tag, Item item)
		{
			try
			{
				// Sequence values of those sheets, sorted with the scene comparer.
				string s =
					LocToBdSheet.BdsheetsContainingLoc_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_sequence",
					SceneComparer
					);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// LocContactName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactName(string df, string tag, Item item)
		{
			try
			{
				// Name of the location's contact, looked up by LocationsUtil.
				return LocationsUtil.ContactNameFromLoc(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocContactMobileTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactMobileTel(string df, string tag, Item item)
		{
			try
			{
				// The setting key names the format applied to the contact's mobile number.
				string s = LocationsUtil.ContactStringFromLoc_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_mobilephone",
					"ftset_contact_mobile_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocContactHomeTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactHomeTel(string df, string tag, Item item)
		{
			try
			{
				// Same formatting path as the mobile number, for the home phone.
				string s = LocationsUtil.ContactStringFromLoc_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_homephone",
					"ftset_contact_home_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocContactBizTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactBizTel(string df, string tag, Item item)
		{
			try
			{
				// Same formatting path, for the business phone.
				string s = LocationsUtil.ContactStringFromLoc_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_bizphone",
					"ftset_contact_biz_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocContactFaxTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactFaxTel(string df, string tag, Item item)
		{
			try
			{
				// Same formatting path, for the business fax.
				string s = LocationsUtil.ContactStringFromLoc_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_bizfax",
					"ftset_contact_fax_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocContactAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactAllTels(string df, string tag, Item item)
		{
			try
			{
				// Every phone number of the location's contact in one string.
				return LocationsUtil.ContactAllTelsFromLoc(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// LocContactNameAndAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactNameAndAllTels(string df, string tag, Item item)
		{
			try
			{
				// Name and all phone numbers of the location's contact.
				return LocationsUtil.ContactNameAndAllTelsFromLoc(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocContactFullHomeAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactFullHomeAddress(string df, string tag, Item item)
		{
			try
			{
				// Full home address of the location's contact.
				return LocationsUtil.FullHomeAddressFromLoc(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// LocContactFullBusinessAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string LocContactFullBusinessAddress(string df, string tag, Item item)
		{
			try
			{
				// Full business address of the location's contact.
				return LocationsUtil.FullBizAddressFromLoc(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemUserTag
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemUserTag(string df, string tag, Item item)
		{
			try
			{
				// Unlike ItemName, this field has no Sanity check, so the tag is available even
				// when Sanity is false.
				if (item == null)
					return null;

				return item.GetStringAttr(
					"ft_bdi_10",
					"ft_bdi_10_usertag"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemName(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The item's name is its schema display text.
				return item.Display(Root, Report.SchemaDisp);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemCategory
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemCategory(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The category is the item's linked parent category, shown with that category's
				// own display text.
				Item cat = item.GetLink("ft_bdi_10", "guid_bdi_10_parentcat");
				if (cat == null)
					return null;

				return cat.Display(Root, Report.SchemaDisp);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemTagAndName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemTagAndName(string df, string tag, Item item)
		{
			try
			{
				((Options)FieldOpts).Parse(tag);

				// The tag was parsed just above, so FieldOpts.Pad below reflects this field's
				// options.
				string item_user_tag = ItemUserTag(df, tag, item);
				string item_name = ItemName(df, tag, item);

				bool have_item_user_tag = true;
				bool have_item_name = true;

				if (item_user_tag == null || item_user_tag.Length < 1)
					have_item_user_tag = false;

				if (item_name == null || item_name.Length < 1)
					have_item_name = false;

				// Neither part present gives null; exactly one present returns that part alone.
				if (!have_item_user_tag && !have_item_name)
					return null;

				if (have_item_user_tag && !have_item_name)
					return item_user_tag;

				if (!have_item_user_tag)
					if (have_item_name)
						return item_name;


				// Both present: tag, dot, pad, name. Tag "12" and name "Red Car" with pad " " give
				// "12. Red Car"; with an empty pad they give "12.Red Car".
				return item_user_tag + "." + FieldOpts.Pad + item_name;				
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemNotes
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemNotes(string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;

				return item.GetStringAttr(
					"ft_bdi_10",
					"ft_bdi_10_usernotes"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemCustom
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemCustom(string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;

				// The custom field needs tag options; with no tag or no options, the result is
				// null.
				if (tag == null || tag.Length < 1)
					return null;

				((Options)FieldOpts).Parse(tag);


				if (!((Options)FieldOpts).HaveAnyOptions)
					return null;

				// The OtherField option holds the field expression to evaluate for this item.
				if (!FieldOpts.HaveOtherField)
					return null;

				string outval = FieldOpts.OtherField;
				if (outval == null || outval.Length < 1)
					return null;

				string value = null;

				// The expression is evaluated by the nested parser against the same item, so this
				// parser's own parsed options are left alone. A failed parse gives null.
				bool b = NestedParser.Parse(
					outval, null, item, out value
					);


				if (!b)
					return null;

				return value;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}			
		}
		
		/// <summary>
		/// ItemSceneList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemSceneList(string df, string tag, Item item)
		{
			try
			{
				// Scene values of the sheets that contain this breakdown item, found through the
				// report cache and sorted with the scene comparer.
				string s =
					BdiToBdSheet.BdsheetsContainingBdi_ValsSortedPacked(					
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_scenes",
					SceneComparer
					);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemSetList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemSetList(string df, string tag, Item item)
		{
			try
			{
				// Set names of those sheets, with the overload's default ordering.
				string s =
					BdiToBdSheet.BdsheetsContainingBdi_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_set" 
					);
	               
				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemSheetList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemSheetList(string df, string tag, Item item)
		{
			try
			{
				// Sheet numbers of those sheets, sorted with the scene comparer.
				string s =
					BdiToBdSheet.BdsheetsContainingBdi_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_sheet_id",
					SceneComparer
					);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemStartDate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemStartDate(string df, string tag, Item item)
		{
			try
			{
				string fmt = Root.Culture.ShortDateFormat;

				// As with LocStartDate, the culture's short date format and a selector string
				// ("ItemStartDate") are passed to BdiToSchedule.
				return BdiToSchedule.GetCalculatedDateTimeAsString(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item, 
					"ItemStartDate", 
					fmt
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemFinishDate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemFinishDate(string df, string tag, Item item)
		{
			try
			{
				string fmt = Root.Culture.ShortDateFormat;

				// Same calculation path as ItemStartDate, with "ItemFinishDate" as the selector.
				return BdiToSchedule.GetCalculatedDateTimeAsString(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item, 
					"ItemFinishDate", 
					fmt
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemTotalDays
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemTotalDays(string df, string tag, Item item)
		{
			try
			{
				// The number of days is calculated by BdiToSchedule against the associated
				// schedule.
				return BdiToSchedule.ItemTotalDays(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemOccurrences
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemOccurrences(string df, string tag, Item item)
		{
			try
			{
				// Occurrence count of the item, calculated by BdiToSchedule against the associated
				// schedule.
				return BdiToSchedule.ItemOccurrences(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemTotalPages
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemTotalPages(string df, string tag, Item item)
		{
			try
			{
				// Page total of the item, calculated by BdiToSchedule against the associated
				// schedule.
				return BdiToSchedule.ItemTotalPages(
					ReportCache.Cache,
					Report.UserItems,
					AssociatedSchedule, 
					item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemScriptDays
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemScriptDays(string df, string tag, Item item)
		{
			try
			{
				// Script days of the sheets that contain the item, with default ordering.
				string s =
					BdiToBdSheet.BdsheetsContainingBdi_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_script_day"
					);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemSequenceList
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemSequenceList(string df, string tag, Item item)
		{
			try
			{
				// Sequence values of those sheets, sorted with the scene comparer.
				string s =
					BdiToBdSheet.BdsheetsContainingBdi_ValsSortedPacked(
					ReportCache.Cache,
					Report.UserItems,
					item,
					"ft_bdsheet_10",
					"ft_bdsheet_10_sequence",
					SceneComparer
					);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemContactName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactName(string df, string tag, Item item)
		{
			try
			{
				// Name of the breakdown item's contact, resolved by BreakdownItem.
				return BreakdownItem.ContactNameFromBdi(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactMobileTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactMobileTel(string df, string tag, Item item)
		{
			try
			{
				// Contact phone of the breakdown item, formatted according to the named setting
				// key. The three methods that follow differ only in the attribute and setting
				// keys.
				string s = BreakdownItem.ContactStringFromBdi_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_mobilephone",
					"ftset_contact_mobile_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactHomeTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactHomeTel(string df, string tag, Item item)
		{
			try
			{
				string s = BreakdownItem.ContactStringFromBdi_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_homephone",
					"ftset_contact_home_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactBizTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactBizTel(string df, string tag, Item item)
		{
			try
			{
				string s = BreakdownItem.ContactStringFromBdi_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_bizphone",
					"ftset_contact_biz_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactFaxTel
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactFaxTel(string df, string tag, Item item)
		{
			try
			{
				string s = BreakdownItem.ContactStringFromBdi_FormattedFromSettingKey(
					Root, item, 
					"t_contact_10_bizfax",
					"ftset_contact_fax_tel_fmt"
					);

				return s;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactAllTels(string df, string tag, Item item)
		{
			try
			{
				// Every phone number of the item's contact in one string.
				return BreakdownItem.ContactAllTelsFromBdi(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactNameAndAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactNameAndAllTels(string df, string tag, Item item)
		{
			try
			{
				// Name and all phone numbers of the item's contact.
				return BreakdownItem.ContactNameAndAllTelsFromBdi(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactFullHomeAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactFullHomeAddress(string df, string tag, Item item)
		{
			try
			{
				// Full home address of the item's contact.
				return BreakdownItem.FullHomeAddressFromBdi(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ItemContactFullBusinessAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemContactFullBusinessAddress(string df, string tag, Item item)
		{
			try
			{
				// Full business address of the item's contact.
				return BreakdownItem.FullBizAddressFromBdi(Root, item);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public string ItemLocationList(string df, string tag, Item item)
		{
			try
			{
				// Locations of the sheets that contain this breakdown item, as one string built by
				// BdiToBdSheet.
				string s = BdiToBdSheet.LocationList(
					ReportCache.Cache,
					Report.UserItems,
					item
					);

				return s;
			}
			catch(Exception e)	
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemPaySlug
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemPaySlug(string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;

				// Pay details come from the item's option hash rather than from schema attributes;
				// with no options the result is null.
				Hash opts = item.GetOpts();
				if (opts == null)
					return null;


				bool b;
				string rate_string = Opts.GetStringOpt(opts, 
					"t_budgetopts_rate_string",
					out b
					);

				// Without a rate there is no pay slug at all, whatever the other options hold.
				if (rate_string == null || rate_string.Length < 1)
					return null;


				// The per-unit text goes through Root.ResStrOrLiteral; when that gives nothing,
				// the fts_budget_day resource is used.
				string per_string = Root.ResStrOrLiteral(
					Opts.GetStringOpt(opts, 
					"t_budgetopts_per_string",
					out b
					)
					);

				if (per_string == null || per_string.Length < 1)
				{
					per_string = Root.ResStr("fts_budget_day");
				}


				string currency_string = Opts.GetStringOpt(opts, 
					"t_budgetopts_currency_string",
					out b
					);
				// A missing currency becomes "", so no currency is appended.
				if (currency_string == null)
				{
					currency_string = "";
				}

				// Example: rate "150", per text "Week" and currency "EUR" give "150/Week EUR";
				// with no currency the result is "150/Week".
				if (per_string.Length > 0)
				{
					rate_string = rate_string + "/" + per_string;
				}

				if (currency_string.Length > 0)
				{
					rate_string = rate_string + " " + currency_string;
				}

				// Surrounding whitespace is trimmed from the whole result.
				return rate_string.Trim();
			}
			catch(Exception e)	
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemPayRate
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemPayRate(string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;

				bool b;

				// Raw rate string only, without the per-unit text or currency that ItemPaySlug
				// adds.
				return Opts.GetStringOpt(
					item.GetOpts(),
					"t_budgetopts_rate_string", 
					out b
					);
			}
			catch(Exception e)	
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemPayStyle
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemPayStyle(string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;

				bool b;

				// Same per-unit resolution and fts_budget_day fallback as ItemPaySlug.
				string per_string = Root.ResStrOrLiteral(
					Opts.GetStringOpt(item.GetOpts(),
					"t_budgetopts_per_string",
					out b
					)
					);

				if (per_string == null || per_string.Length < 1)
				{
					per_string = Root.ResStr("fts_budget_day");
				}

				return per_string;
			}
			catch(Exception e)	
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ItemPayCurrency
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ItemPayCurrency(string df, string tag, Item item)
		{
			try
			{
				if (item == null)
					return null;

				bool b;

				// Raw currency option with no fallback; a missing currency stays null.
				return Opts.GetStringOpt(
					item.GetOpts(),
					"t_budgetopts_currency_string",  
					out b
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}


		public string ItemAccount(string df, string tag, Item item)
		{
			return null;
		}

		public string ItemMinPay(string df, string tag, Item item)
		{
			return null;
		}

		/// <summary>
		/// ContactDisplayName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactDisplayName(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The Contact* fields expect the item to be a contact, and each reads one stored
				// t_contact_10 attribute with the same Sanity and null checks.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_dispname"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactLastName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactLastName(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored last name of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_lastname"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactFirstName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactFirstName(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored first name of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_firstname"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactMidName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactMidName(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored middle name of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_midname"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactEmailPrimary
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactEmailPrimary(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored primary email address of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_email_primary"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactEmailSecondary
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactEmailSecondary(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored secondary email address of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_email_secondary"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactEmailSMS
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactEmailSMS(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored SMS email address of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_email_sms"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactMobilePhone
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactMobilePhone(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Raw mobile number, without the formatting setting that the Loc and Item contact
				// fields apply.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_mobilephone"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactNotes
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactNotes(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored notes of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_notes"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactRequiresChaperone
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactRequiresChaperone(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The flag is turned into text: false gives "", true gives the resource whose key
				// is the attribute name itself.
				bool b = item.GetBoolAttr(
					"t_contact_10",
					"t_contact_10_requires_chaperone"
					);

				if (b == false)
					return "";

				return Root.ResStr("t_contact_10_requires_chaperone");
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactSchedulingOptions
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactSchedulingOptions(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				return null;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ContactJob
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactJob(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The job is rendered through the schema display of the job property.
				string s = 
					item.Display(
					"t_contact_10_job", 
					Root,
					Report.SchemaDisp
					);




				// The resource text stands for the catch-all job value; a job whose display equals
				// it is shown as blank.
				string other_uncat = Root.ResStr("fts_other_uncat");
				


				if (s.Equals(other_uncat))
					return "";

				return s;


				
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		
		/// <summary>
		/// ContactBizFax
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizFax(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business fax number of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizfax"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactBizCompany
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizCompany(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business company of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizcompany"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactBizPhone
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizPhone(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business phone number of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizphone"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactBizAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizAddress(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business street address of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizaddr"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactBizCity
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizCity(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business city of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizcity"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactBizStateProv
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizStateProv(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business state or province of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizstateprov"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactBizPostCode
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizPostCode(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business post code of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizpostcode"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ContactBizCountry
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactBizCountry(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored business country of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_bizcountry"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactHomePhone
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactHomePhone(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored home phone number of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_homephone"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactHomeAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactHomeAddress(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored home street address of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_homeaddr"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactHomeCity
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactHomeCity(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored home city of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_homecity"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactHomeStateProv
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactHomeStateProv(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;
		
				if (item == null)
					return null;

				// Stored home state or province of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_homestateprov"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactHomePostCode
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactHomePostCode(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored home post code of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_homepostcode"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactHomeCountry
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactHomeCountry(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Stored home country of the contact.
				return item.GetStringAttr(
					"t_contact_10",
					"t_contact_10_homecountry"
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactFullBizAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactFullBizAddress(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The business address parts are combined by ContactsUtil into one string.
				return
					ContactsUtil.FullBizAddress(Root, item);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// ContactFullHomeAddress
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactFullHomeAddress(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// The home address parts are combined by ContactsUtil into one string.
				return
					ContactsUtil.FullHomeAddress(Root, item);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		
		/// <summary>
		/// ContactNameAndAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactNameAndAllTels(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Name and every phone number of the contact, formatted by ContactsUtil.
				string s = ContactsUtil.ContactNameAndAllTels(Root, item);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		
		/// <summary>
		/// ContactAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactAllTels(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				string s =
					ContactsUtil.ContactAllTels(Root, item);

				// An empty phone list gives null before any trimming is done.
				if (s == null || s.Length < 1)
					return null;

				// Whitespace is trimmed first, then the one pair of brackets round the list. Example:
				// " (555 0100 (m)) " becomes "555 0100 (m)". Brackets inside the text are kept.
				s = s.Trim();
				if (s.StartsWith("(") && s.EndsWith(")"))
					s = s.Substring(1, s.Length - 2);

				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// ContactReferencedIn
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactReferencedIn(string df, string tag, Item item)		
		{
			try
			{
				if (Sanity == false)
					return null;

				if (item == null)
					return null;

				// Where the contact is referenced, rendered with the report's schema display.
				return
					ContactsUtil.ContactReferencedIn(
					Root, Report.SchemaDisp, item
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// FigureContactJobParams
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="items"></param>
		/// <param name="arr"></param>
		/// <returns></returns>
		protected bool FigureContactJobParams(
			string tag,
			out IDataStore items,
			out ArrayList arr
			)
		{
			// The outputs are cleared first, so every false return leaves both of them null.
			arr = null;
			items = null;

			if (tag == null || tag.Length < 1)
				return false;

			if (Report == null)				
				return false;

			// Contacts are looked up in the report's user items.
			items = Report.UserItems;

			if (items == null)
				return false;

			// The tag is used as the job to match. The returned list holds strings that are used
			// later as item ids in items.GetItem; an empty list counts as failure.
			arr = ContactsUtil.ContactsByJob(
					items,
					tag
					);

			if (arr == null || arr.Count < 1)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// ContactJobNameAllTels
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactJobNameAllTels(string df, string tag, Item item)
		{
			try
			{
				ArrayList arr;
				IDataStore items;

				// No tag, no report or no matching contacts gives "" rather than null.
				if (!FigureContactJobParams(tag, out items, out arr))
					return "";				


				System.Text.StringBuilder sb = 
					new System.Text.StringBuilder();



				int i;
				Item contact;
				string s;
				// Ids that no longer resolve to an item are skipped. Each remaining contact starts
				// on its own line.
				for (i = 0; i < arr.Count; i++)
				{
					contact = items.GetItem(arr[i] as string);
					if (contact == null)
						continue;

					AppendJobAndName(sb, contact);

					// Phone numbers are appended in brackets after the name. Since
					// AppendJobAndName ends with a space, the result looks like "Grip: N  (tels)"
					// with two spaces before the bracket.
					s = ContactsUtil.ContactAllTels(Root, contact);
					if (s != null)
					{
						sb.Append(" (");
						sb.Append(s);
						sb.Append(")");
					}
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
		/// ContactJobNameMobile
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactJobNameMobile(string df, string tag, Item item)
		{
			try
			{
				ArrayList arr;
				IDataStore items;

				// Same contact lookup as ContactJobNameAllTels.
				if (!FigureContactJobParams(tag, out items, out arr))
					return "";				


				System.Text.StringBuilder sb = 
					new System.Text.StringBuilder();



				int i;
				Item contact;
				string s;
				for (i = 0; i < arr.Count; i++)
				{
					contact = items.GetItem(arr[i] as string);
					if (contact == null)
						continue;

					AppendJobAndName(sb, contact);

					// Only the mobile number is added, formatted by the mobile setting key, in
					// brackets. A null result adds no brackets.
					s = ContactsUtil.ContactStringFormattedFromSettingKey(
						Root, contact, 
						"t_contact_10_mobilephone",
						"ftset_contact_mobile_tel_fmt"
						);

					if (s != null)
					{
						sb.Append(" (");
						sb.Append(s);
						sb.Append(")");
					}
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
		/// ContactJobName
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string ContactJobName(string df, string tag, Item item)
		{
			try
			{
				ArrayList arr;
				IDataStore items;

				// Same contact lookup, with the job and name only.
				if (!FigureContactJobParams(tag, out items, out arr))
					return "";				


				System.Text.StringBuilder sb = 
					new System.Text.StringBuilder();



				int i;
				Item contact;
				for (i = 0; i < arr.Count; i++)
				{
					contact = items.GetItem(arr[i] as string);
					if (contact == null)
						continue;

					AppendJobAndName(sb, contact);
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
		/// AppendJobAndName
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="contact"></param>
		protected void AppendJobAndName(System.Text.StringBuilder sb,
			Item contact
			)
		{
			try
			{
				// Shared by the three ContactJob* fields, which pass a builder that starts empty.
				if (sb == null)
					return;

				if (contact == null)
					return;



				// CRLF separates entries: it is written before every entry except when the builder
				// is still empty, so the first line has no leading break.
				if (sb.Length > 0) sb.Append(UtilMisc.CRLF);


				// The job's short name is followed by ": "; with no job name, that prefix is left
				// out.
				string s =	ContactsUtil.JobShortName(
					Root, contact
					);

				if (s != null)
				{
					sb.Append(s);
					sb.Append(':');
					sb.Append(' ');
				}

				// The name, written without a comma, is followed by a space. Callers that append
				// more rely on that space.
				s = ContactsUtil.FigureNameNoComma(Root, contact);

				if (s != null)
				{
					sb.Append(s);
					sb.Append(' ');
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);	
			}

		}

		/// <summary>
		/// CastCallTime
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string CastCallTime(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				// Works only inside a CallSheetTalent report; the call time is that report's
				// current-day value, and the item is not used.
				CallSheetTalent rpt = this.Report as CallSheetTalent;
				if (rpt == null)
					return null;

				return rpt.CurDayCallTimeAsString();

			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// DODCurPage
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string DODCurPage(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				// Outside a DODReport the result is "", not null, in this and the other DOD
				// fields.
				DODReport rpt = this.Report as DODReport;
				if (rpt == null)
					return "";


				// The page number comes from the report's current position; values below 1 give
				// "".
				int page = rpt.CurrentDODPage;

				if (page < 1)
					return "";

				string page_label = Root.ResStr(
					"fts_rpx_label_page"
					);
				if (page_label == null)
					page_label = "";

				// Example: label "Page" and page 3 give "Page 3"; a missing label gives " 3".
				string cur_page = page_label + " " + page.ToString();
				return cur_page;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// DODShootMonth
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string DODShootMonth(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				DODReport rpt = this.Report as DODReport;
				if (rpt == null)
					return "";

				// Current shoot month as given by the DOD report; the item is not used.
				return rpt.CurShootMonth();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// DODExpandDOM
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string DODExpandDOM(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				DODReport rpt = this.Report as DODReport;
				if (rpt == null)
					return "";

				// Expansion of the current DOM value, produced by the DOD report.
				return rpt.ExpandCurDOM();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// DODExpandDOW
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string DODExpandDOW(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				DODReport rpt = this.Report as DODReport;
				if (rpt == null)
					return "";

				// Expansion of the current DOW value, produced by the DOD report.
				return rpt.ExpandCurDOW();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// DODExpandSD
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string DODExpandSD(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				DODReport rpt = this.Report as DODReport;
				if (rpt == null)
					return "";

				// Expansion of the current SD value, produced by the DOD report.
				return rpt.ExpandCurSD();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// DODExpandSWF
		/// </summary>
		/// <param name="df"></param>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public string DODExpandSWF(string df, string tag, Item item)
		{
			try
			{
				if (Sanity == false)
					return null;

				DODReport rpt = this.Report as DODReport;
				if (rpt == null)
					return "";

				// Expansion of the current SWF value, produced by the DOD report.
				return rpt.ExpandCurSWF();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// AttachedStripItem
		/// </summary>
		/// <param name="item"></param>
		/// <param name="preferred_type"></param>
		/// <returns></returns>
		protected Item AttachedStripItem(Item item, string preferred_type)
		{
			try
			{
				if (item == null)
					return null;

				// An item that already has the wanted type is returned unchanged, so every
				// *FromItem helper accepts the strip item itself.
				if (item.ItemType.Equals(preferred_type))
					return item;

				// Apart from that case, only schedule entries are followed to their attached item.
				if (!item.ItemType.Equals("ft_schedule_entry_10"))
					return null;

				Item attached = SkedEntryUtil.GetAttachedItem(
					item
					);

				if (attached == null)
					return null;

				// The attached item must have the wanted type. For example, asking for
				// ft_bdsheet_10 from an entry that carries a banner gives null.
				if (!attached.ItemType.Equals(preferred_type))
					return null;

				return attached;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// BannerFromItem
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected Item BannerFromItem(Item item)
		{
			try
			{
				// Banner, whether given directly or attached to a schedule entry.
				return AttachedStripItem(item, "ft_banner_10");
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// DaybreakFromItem
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected Item DaybreakFromItem(Item item)
		{
			try
			{
				// Day break, whether given directly or attached to a schedule entry.
				return AttachedStripItem(
					item, "ft_daybreak_10"					
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SheetFromItem
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected Item SheetFromItem(Item item)
		{
			try
			{
				// Breakdown sheet, whether given directly or attached to a schedule entry.
				return AttachedStripItem(
					item, "ft_bdsheet_10"
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// SetupCategoryFilterForSheet
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="item"></param>
		/// <param name="items"></param>
		/// <param name="bdcat"></param>
		/// <param name="option_all"></param>
		/// <param name="option_remaining"></param>
		/// <returns></returns>
		protected bool SetupCategoryFilterForSheet(
			string tag,
			Item item,
			out IDataStore items,
			out string bdcat,
			out bool option_all,
			out bool option_remaining
			)
		{
			// The out values are set first, so every early return gives an empty category and both
			// flags false.
			items = null;
			bdcat = null;
			option_all = false;
			option_remaining = false;

			try
			{
				if (tag == null || tag.Length < 1)
					return false;

				if (item == null)
					return false;

				// The item must belong to a container; the container is returned as items.
				items = item.Container;

				if (items == null)
					return false;

				// Only breakdown sheets qualify. Callers resolve the sheet before calling, so
				// schedule entries have already been turned into sheets.
				if (!string.Equals(
					item.ItemType,
					"ft_bdsheet_10"
					))
					return false;

				((Options)FieldOpts).Parse(tag);

				// The tag is parsed before this check; from here on FieldOpts holds this tag's
				// options, including Sep, Pad and Filter.
				if (!((Options)FieldOpts).HaveAnyOptions)
					return false;

				bool b = HandleCategoryFilter(
					out bdcat, out option_all, out option_remaining);

				return b;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// HandleCategoryFilter
		/// </summary>
		/// <param name="bdcat"></param>
		/// <param name="option_all"></param>
		/// <param name="option_remaining"></param>
		/// <returns></returns>
		protected bool HandleCategoryFilter(
			out string bdcat, 
			out bool option_all, out bool option_remaining
			)
		{
			bdcat = null;
			option_all = false;
			option_remaining = false;

			try
			{
				// Reads the filter parsed by the preceding call to Options.Parse. If the tag had
				// no filter, the result is false.
				if (!((Options)FieldOpts).HaveFilter)
					return false;

				string filter = ((Options)FieldOpts).Filter;
				if (filter == null || filter.Length < 1)
					return false;

				// "All" and "Remaining" are matched exactly and case-sensitively, and each sets
				// one flag with no category.
				if (string.Equals(filter, "All"))
				{
					option_all = true;
					return true;
				}

				if (string.Equals(filter, "Remaining"))
				{
					option_remaining = true;
					return true;
				}

				// Any other filter is mapped to a category resource key; if there is no mapping,
				// the filter text itself is used as the category.
				bdcat = str_categorylist_filters.ToResKey(filter);
				if (bdcat == null || bdcat.Length < 1)
				{
					bdcat = filter;
				}
				// Each true return sets exactly one of the three outputs: the category, option_all
				// or option_remaining.
				return true;


			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// GetFilterString
		/// </summary>
		/// <returns></returns>
		public string GetFilterString()
		{
			try
			{
				// Depends on FieldOpts having been parsed from the current tag beforehand, as
				// SheetCategoryList does through SetupCategoryFilterForSheet.
				if (!((Options)FieldOpts).HaveFilter)
					return null;

				string filter = ((Options)FieldOpts).Filter;

				// Same mapping as HandleCategoryFilter, so the heading names the same category the
				// list was filtered by.
				string bdcat = str_categorylist_filters.ToResKey(filter);
				if (bdcat == null || bdcat.Length < 1)
				{
					bdcat = filter;
				}

				// The key is then resolved to display text. Example: filter "Props" with no
				// mapping and no resource is shown as "Props".
				string s = Root.ResStr(bdcat);
				if (s == null || s.Length < 1)
					return bdcat;

				return s;
			}			
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		protected FieldParser NestedParser
		{
			get
			{
				// Built once with the same Root and Report, so nested fields see the same data as
				// this parser.
				if (_nested_parser == null)
				{
					_nested_parser = new FieldParser(
						Root, Report
						);
				}

				return _nested_parser;
			}
		}

		/// <summary>
		/// FigureStrListVals
		/// </summary>
		/// <param name="guids"></param>
		/// <returns></returns>
		protected ArrayList FigureStrListVals(ArrayList guids)
		{
			try
			{
				// Without a field name, the base helper decides which value each item supplies.
				return FigureStrListVals(guids, null);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// FigureStrListVals
		/// </summary>
		/// <param name="guids"></param>
		/// <param name="strfield"></param>
		/// <returns></returns>
		protected ArrayList FigureStrListVals(ArrayList guids, 
			string strfield
			)
		{
			try
			{
				// Turns each guid into a string through FieldParserBase, using the nested parser
				// for the named field and the report's schema display.
				return FieldParserBase.FigureStrListVals(
					Root, 
					Report.UserItems,
					guids,
					strfield,
					NestedParser,
					Report.SchemaDisp
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// FigureListString
		/// </summary>
		/// <param name="bdis"></param>
		/// <returns></returns>
		protected string FigureListString(ArrayList bdis)
		{
			try
			{
				// Uses no field and no comparer, so the default comparer and the FieldOpts
				// separator and pad apply.
				return FigureListString(bdis, null, null);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// FigureListString
		/// </summary>
		/// <param name="bdis"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		protected string FigureListString(ArrayList bdis, 
			string field
			)
		{
			try
			{
				// Same as above, with a named field.
				return FigureListString(bdis, field, null);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		
		/// <summary>
		/// FigureListString
		/// </summary>
		/// <param name="bdis"></param>
		/// <param name="field"></param>
		/// <param name="comparer"></param>
		/// <returns></returns>
		protected string FigureListString(ArrayList bdis, 
			string field,
			IComparer comparer
			)
		{
			try
			{
				// The separator and pad come from the currently parsed FieldOpts, so the tag must
				// be parsed before this is called.
				return FigureListString(
					bdis, 
					field,
					comparer,	
					FieldOpts.Sep,
					FieldOpts.Pad
					);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		protected string FigureListString(ArrayList bdis, 
			string field,
			IComparer comparer,
			string sep,
			string pad
			)
		{
			try
			{
				if (comparer == null)
				{
					// Without a comparer the list falls back to UtilMisc's default ordering.
					comparer = UtilMisc.DefaultComparer();
				}

				ArrayList valslist = FigureStrListVals(
					bdis,
					field
					);

				// No values gives null rather than an empty string.
				if (valslist == null || valslist.Count < 1)
					return null;

				// Sorts the list in place before joining. Example: with the scene comparer, sheet
				// values are put in scene order rather than plain string order.
				valslist.Sort(comparer);

				// The sorted values are joined into one string by UtilMisc.ArrayListToString with
				// the separator and pad.
				string s = UtilMisc.ArrayListToString(
					valslist, sep, pad
					);

				return s;

			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}


		protected string StringFromProp(
			Item item,
			string prop
			)
		{
			try
			{
				// Every input is checked for null, and a missing report or schema display gives
				// null rather than an exception.
				if (item == null)
					return null;

				if (prop == null || prop.Length < 1)
					return null;

				if (Report == null)
					return null;

				if (Report.SchemaDisp == null)
					return null;


				// Formats the property through the report's schema display, which may differ from
				// the stored value that GetStringAttr returns.
				return item.Display(
					prop, Root, Report.SchemaDisp
					);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		
		protected SceneComparer SceneComparer
		{
			get
			{
				// Created on first use and shared by every sorted list field of this parser.
				if (_scene_comparer == null)
				{
					_scene_comparer = new SceneComparer();
				}

				return _scene_comparer;
			}
		}
		
	}
}

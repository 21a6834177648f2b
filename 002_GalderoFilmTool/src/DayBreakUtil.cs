/*
 * Handles day-break entries in a schedule: drawing them on the board, building their end-of-day
 * text, creating them with a default call time and editing them in a dialog. The end-of-day text
 * passes through three EndOfDay overloads, each turning one more argument into a string, down to a
 * single String.Format call. AutoDaybreaks strips the existing breaks and walks the entries in
 * order, inserting a break whenever the current day's pages go over a limit. NewDaybreakHash reads
 * the default call time from the ftset_default_calltime setting, and EditDayBreak can write a new
 * default back to it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Galdero.Util;
using Galdero.Util.Layout;
using Conflicts = Galdero.Util.Conflicts;

using Galdero.FilmTool.Designer;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabs;

namespace Galdero.FilmTool
{
	///////////////////////////////////////////////////////////
	// DayBreakUtil class...
	///////////////////////////////////////////////////////////
	public class DayBreakUtil
	{
		protected DayBreakUtil(){}

		/// <summary>
		/// Returns true only when the text was drawn. Any null guard, or an exception, returns
		/// false.
		/// </summary>
		public static bool DrawDayBreak(AppRoot root, DrawPhase drawPhase, 
                                        ref UIElementDrawParams drawParams, 
		                                UltraGridRow row, Item entry, Item daybreak,
		                                bool selected)
		{
			try
			{
				if(row == null){ return false; }
				if(daybreak == null){ return false; }
				if(root == null){ return false; }

				string s = DefaultDisplayText(root,entry,daybreak);
				SkedEntryUtil.DrawLargeText(root,ref drawParams,selected,s,"ftset_board_color_daybreak");
				return true;
			}
			catch(Exception ex){ Diag.LogException(ex); return false; }
		}

		public static string DefaultDisplayText(AppRoot root, Item entry, Item daybreak)
		{
			try
			{
				if(root == null){ return null; }
				string eod_format = root.ResStr("fts_schedule_eod_format");
				return DefaultDisplayText(root,entry,daybreak,eod_format);
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		public static string DefaultDisplayText(AppRoot root, Item entry, Item daybreak, string eod_format)
		{
			try
			{
				if(entry == null){ return null; }
				if(eod_format == null || eod_format.Length < 1){ return null; }
				SkedEntryAccumVals acc = SkedEntryAccumVals.CreateFromEntry(entry);

				DateTime calltime;
				// A day break with no readable call time is formatted from DateTime.MinValue.
				if(!daybreak.GetDateTimeAttr("ft_daybreak_10","ft_daybreak_10_calltime",out calltime))
				{ calltime = DateTime.MinValue; }
				string ret = EndOfDay(acc.ShootDay,acc.Date,root.Culture.ShortDateFormat,
				                      acc.Pages,calltime,eod_format,root,
				                      root.Winapp.ViewMgr.SchemaDisp);
				return ret;
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		public static Item DefaultItem(IDataStore items, AppRoot root)
		{
			try
			{
				if(items == null){ return null; }
				if(root == null){ return null; }
				DeepHash dh = NewDaybreakHash(items,root);
				Item ret = items.NewItemFromDeepHash(dh);
				return ret;
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		public static DeepHash NewDaybreakHash(IDataStore items, AppRoot root)
		{
			try
			{
				if(root == null){ return null; }
				if(items == null){ return null; }

				DeepHash dh = new DeepHash();

				dh.Set("t_common_10","t_common_10_item_type","ft_daybreak_10");

				string calltime_str = root.Settings.Get("ftset_default_calltime");
				// A missing setting falls back to the literal "0000". If the text does not parse
				// as HHMM, the call time becomes DateTime.Today.
				if(calltime_str == null){ calltime_str = "0000"; }
				DateTime calltime;
				if(!UtilMisc.MilitaryHHMMToDateTime(calltime_str,out calltime))
				{ calltime = DateTime.Today; }

				dh.Set("ft_daybreak_10","ft_daybreak_10_calltime",calltime);

				return dh;
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		/// <summary>
		/// Looks up the format resource, then goes through the DateTime overload, which in turn
		/// calls the string overload.
		/// </summary>
		public static string EndOfDay(int sheetday, DateTime date, string datepattern, decimal pagecount, DateTime calltime, 
									  AppRoot root, SchemaDisp schemadisp)
		{
			try
			{
				if(root == null){ return null; }
				string eod_format = root.ResStr("fts_schedule_eod_format");
				return EndOfDay(sheetday,date,datepattern,pagecount,calltime,eod_format,root,schemadisp);
			}
			catch(Exception ex){ Diag.LogException(ex); return ""; }
		}

		public static string EndOfDay(int sheetday, DateTime date, string datepattern, 
                                      decimal pagecount, DateTime calltime, string eod_format, 
									  AppRoot root, SchemaDisp schemadisp)
		{
			try
			{
				string datestr = date.ToString(datepattern);
                string calltime_str = UtilMisc.ShortTimeString(root,calltime);
				return EndOfDay(sheetday,datestr,pagecount,calltime_str,eod_format);
			}
			catch(Exception ex){ Diag.LogException(ex); return ""; }
		}

		/// <summary>
		/// The format gets these arguments: {0} is the shoot day, {1} the date text, {2} the pages
		/// in eighths and {3} the call time. Negative day or page values become 0 (for example, a
		/// sheetday of -2 prints 0). An empty format returns "".
		/// </summary>
		public static string EndOfDay(int sheetday, string date, decimal pagecount, string calltime, string dispformat)
		{
			try
			{
				if(sheetday < 0){ sheetday = 0; }
				if(pagecount < 0){ pagecount = 0m; }

				if(dispformat == null || dispformat.Length < 1){ return ""; }
				if(calltime == null){ calltime = ""; }

				string pages = UtilMisc.DecimalToEighthsString(pagecount);
				if(pages == null){ pages = ""; }
                string ret = String.Format(dispformat,sheetday,date,pages,calltime);
				return ret;
			}
			catch(Exception ex){ Diag.LogException(ex); return ""; }
		}

		static object[] _formatparam = new object[1];

		/// <summary>
		/// Places a new break at zero_based_idx, which moves the entry there one step down. If the
		/// index is at or past the end, the break is appended and its index is taken from Add's
		/// return value. Its values are then set from prev.
		/// </summary>
		protected static Item InsertAutoDaybreak(AppRoot root, IDataStore items, ArrayList entries, 
			                                     int zero_based_idx, Item schedule, Item prev, 
			                                     Conflicts.ConflictData days_off)
		{
			try
			{
				if(zero_based_idx < 0){ return null; }
				int one_based_idx = zero_based_idx+1;

				Item daybreak = SkedEntryUtil.NewDayBreakEntry(items,root,one_based_idx);
				if(daybreak == null){ return null; }

				if(zero_based_idx < entries.Count)
				{
					entries.Insert(zero_based_idx,daybreak.GUID);
				}
				else
				{
					zero_based_idx = entries.Add(daybreak.GUID);
					one_based_idx = zero_based_idx+1;
				}

				SkedUtil.UpdateEntry(root,schedule,prev,daybreak,one_based_idx,days_off);

				return daybreak;
			}
			catch(Exception ex){ Diag.LogException(ex); return null; }
		}

		/// <summary>
		/// A max_pgs of zero or below does nothing. Existing breaks are removed first so that only
		/// the new ones remain, and the entry list is written back to the schedule only if it had
		/// any entries.
		/// </summary>
		public static void AutoDaybreaks(AppRoot root, Item schedule, decimal max_pgs)
		{
			try
			{
				if(max_pgs <= new decimal(0)){ return; }
				if(schedule == null){ return; }
				IDataStore items = schedule.Container;
				if(items == null){ return; }
				SkedUtil.RemoveDaybreaks(root,schedule);

				Conflicts.ConflictData days_off = SkedUtil.FigureDaysOff(root,schedule);
			
				int tot_sheets = 0; int sheets_since_daybreak = 0;

				int idx = 0; int cur_one_based_idx = 1;
				Item prev_entry = null;
				Item cur_entry = null; Item cur_attached_item = null;

				ArrayList entries = SkedUtil.GetEntries(schedule);
				if(entries != null && entries.Count >= 1)
				{
					for(; idx < entries.Count; ++idx)
					{
						cur_one_based_idx = idx+1;
						prev_entry = cur_entry;
						cur_entry = items.GetItem(entries[idx] as string);
						if(cur_entry == null){ continue; }
						cur_attached_item = SkedEntryUtil.GetAttachedItem(cur_entry);
						if(cur_attached_item == null){ continue; }

						// Counts sheets for the whole schedule, used for the no-sheets message,
						// and for the current day, used for the limit check.
						if(cur_attached_item.ItemType.Equals("ft_bdsheet_10")){ ++tot_sheets; ++sheets_since_daybreak; }

						// Each entry's values are set from the entry before it, in schedule order,
						// before its page total is checked against the limit.
						SkedUtil.UpdateEntry(root,schedule,prev_entry,cur_entry,cur_one_based_idx,days_off);

						// Try Insert
						if(prev_entry != null)
						{
							Item prev_attached_item = SkedEntryUtil.GetAttachedItem(prev_entry);
							if(prev_attached_item != null)
							{
								// A break goes only in front of a day's second or later sheet, so a
								// single sheet over the limit makes its own day.
								if(!prev_attached_item.ItemType.Equals("ft_daybreak_10") && sheets_since_daybreak > 1)
								{
									SkedEntryAccumVals acc = SkedEntryAccumVals.CreateFromEntry(cur_entry);
									if(acc.Pages > max_pgs)
									{
										// Inserting into the list while walking it works because
										// entries.Count is read again on each pass, so the moved
										// sheet is still visited.
										cur_entry = InsertAutoDaybreak(root,items,entries,idx,schedule,prev_entry,days_off);
										if(cur_entry != null)
										{
											cur_attached_item = SkedEntryUtil.GetAttachedItem(cur_entry);
											// The moved sheet is counted again on the next
											// iteration, so the count of sheets for the new day
											// starts at 1 with it.
											sheets_since_daybreak = 0;
										}
									}
								}
							}
						}
					}

					// When the loop ends, idx equals entries.Count, so any sheets after the last
					// break get a closing break appended at the end.
					if(sheets_since_daybreak > 0)
					{
						InsertAutoDaybreak(root,items,entries,idx,schedule,prev_entry,days_off);
					}

					SkedUtil.SetEntries(root,schedule,entries,days_off);
				}
				if(tot_sheets < 1)
				{
					// Also shown when the schedule has no entries at all.
					MessageBoxEx.Show(root,"fts_autodaybreaks_no_sheets");
				}
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}

		public static DialogResult AutoDaybreaksDlg(Control parent, AppRoot root, Item schedule)
		{
			try
			{
				if(parent == null){ return DialogResult.Cancel; }
				if(root == null){ return DialogResult.Cancel; }
				if(schedule == null){ return DialogResult.Cancel; }
				if(schedule.Readonly){ return DialogResult.Cancel; }
				if(!schedule.ItemType.Equals("ft_schedule_10"))
				{ 
					return DialogResult.Cancel; 
				}

				// The dialog starts with this limit text. After an invalid entry, it shows the
				// text the user last typed.
				string cur_val = "3.0";

				string key = "fts_autodaybreaks_dlg_title";
				ValEdit dlg = new ValEdit();

				decimal dval = -1; DialogResult ret = DialogResult.Cancel;
				// The dialog is shown again until the parsed value is above zero. Cancel, or empty
				// text, leaves without changing the schedule.
				while(dval <= 0)
				{
					dlg.ResetLang(root,key,cur_val);
					ret = dlg.ShowDialog(parent);
					if(ret != DialogResult.OK){ return ret; }
					cur_val = dlg.DispVal;
					if(cur_val == null || cur_val.Length < 1){ return DialogResult.Cancel; }
					dval = UtilMisc.StringToPositiveDecimal(cur_val);
				}

				AutoDaybreaks(root,schedule,dval);

				return ret;
			}
			catch(Exception ex){ Diag.LogException(ex); return DialogResult.Cancel; }
		}

		/// <summary>
		/// Falls back to DateTime.Today when the break is null or its call time cannot be read.
		/// </summary>
		public static DateTime GetCallTime(Item daybreak)
		{
			try
			{
				DateTime ret;
				if(daybreak != null && daybreak.GetDateTimeAttr("ft_daybreak_10","ft_daybreak_10_calltime",out ret))
				{
					return ret;
				}
				else
				{
					return DateTime.Today;
				}
			}
			catch(Exception ex){ Diag.LogException(ex); return DateTime.Today; }
		}

		public static void EditDayBreak(Control parent, AppRoot root, SchemaDisp schemadisp, 
                                        Item daybreak, string captionkey)
		{
			try
			{
				if(parent == null){ return; }
				if(root == null){ return; }
				if(schemadisp == null){ return; }
				if(daybreak == null){ return; }
				if(daybreak.Readonly){ return; }
				if(!daybreak.ItemType.Equals("ft_daybreak_10")){ return; }

				if(captionkey == null || captionkey.Length < 1){ captionkey = "fts_daybreak_dlg_caption_edit"; }

				designer_edit_daybreak form = new designer_edit_daybreak();
				// The caption resource key travels to the form through its Tag.
				form.Tag = captionkey;
                daybreak.AssureProps(root,schemadisp);
				Snarfer.SnarfForm(root,daybreak.Props,form,SnarfOpts.ALL_SNARF);

				DateTime calltime = GetCallTime(daybreak);
				string timefmt = root.Culture.ShortTimeFormat;
				form._TimePick.CustomFormat = timefmt;
				form._TimePick.Value = calltime;

				DialogResult dr = form.ShowDialog(parent);
				if(dr != DialogResult.OK){ return; }

				calltime = form._TimePick.Value;
				string qotd = form._TbQOTD.Text; if(qotd == null){ qotd = ""; }

				daybreak.SetAttr("ft_daybreak_10","ft_daybreak_10_calltime",calltime);
				// The edited values are written only after OK. A null note text is stored as "".
				daybreak.SetAttr("ft_daybreak_10","ft_daybreak_10_qotd",qotd);

				// When the checkbox is ticked, the chosen time is saved as HHMM, and
				// NewDaybreakHash uses it for every new day break from then on.
				if(!form._CB_DEFAULT_CALLTIME.Checked){ return; }

				string calltime_default = UtilMisc.DateTimeToMilitaryHHMM(calltime);
				if(calltime_default == null || calltime_default.Length < 1){ return; }

				root.Settings.Set("ftset_default_calltime",calltime_default);
			}
			catch(Exception ex){ Diag.LogException(ex); }
		}
	} // End of DayBreakUtil
}

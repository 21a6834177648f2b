/*
 * Manages a film schedule's ordered list of entry guids, which is stored on the schedule item as
 * one list attribute and holds entries such as banners, breakdown sheets and day breaks. Each
 * entry also stores its own one-based number and running values, so almost every edit is done in
 * two steps. First the new guid order is worked out in an ArrayList, usually in a Figure* method.
 * Then the affected entries are renumbered from the first changed position, and SetEntries writes
 * the list back. A ConflictData of days off is passed through so the running values can skip
 * unavailable days. Removal and multi-entry moves first swap selected guids for an empty-guid
 * placeholder, then strip the placeholders in a second pass.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Galdero.Util;
using Galdero.Util.Conflicts;

namespace Galdero.FilmTool
{
	/// <summary>
	/// Static helpers only; every public method catches and logs its own exceptions and returns a
	/// fallback value (null, -1, false or no change), except MoveEntryIdxByDelta, InsertRangeAtIdx
	/// and InsertAtIdx, whose outer calls are not wrapped.
	/// </summary>
	public class SkedUtil
	{
		/// <summary>
		/// Protected so the class cannot be instantiated directly; all members are static.
		/// </summary>
		protected SkedUtil() { }

		/// <summary>
		/// Builds a brand-new schedule item: NewSkedHash supplies the name and start date,
		/// MakeDefaultSkedEntries adds three starter entries, and the store turns the hash into an
		/// Item. Returns null if either argument is null, if the hash cannot be built, or if
		/// anything throws.
		/// </summary>
		static public Item DefaultItem(IDataStore items, AppRoot root)
		{
			try
			{
				if((items == null))
				{
					return null;
				}	// if

				if((root == null))
				{
					return null;
				}	// if

				// Null here means NewSkedHash met a null argument or an exception; both were
				// checked above, so in practice only an exception leads here.
				DeepHash deep = NewSkedHash(items, root);

				if((deep == null))
				{
					return null;
				}	// if

				// Fills in the entry list of the hash before the item is created, so the new item
				// starts with its entries already attached.
				MakeDefaultSkedEntries(items, root, deep);
				Item item = items.NewItemFromDeepHash(deep);
				// The entries are made with their numbers only; the running values the next entry
				// is worked out from are stored here.
				RenumberEntries(root, item, null);
				return item;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// DefaultItem()


		/// <summary>
		/// Default start date for a new schedule: one calendar month after today, with no time
		/// part. AddMonths clamps the day to the target month's length, so the 31st of a month
		/// followed by a 30-day month gives the 30th.
		/// </summary>
		static public DateTime GenDefaultSkedStartDate()
		{
			try
			{
				DateTime thedate = DateTime.Today;
				// Today is used unchanged when an exception occurs, as the catch below shows.
				thedate = thedate.AddMonths(1);
				return thedate;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return DateTime.Today;
			}	// catch

		}	// GenDefaultSkedStartDate()


		/// <summary>
		/// Creates the attribute hash for a new schedule, holding the item type, a display name and
		/// a start date; entries are added later by MakeDefaultSkedEntries.
		/// </summary>
		static public DeepHash NewSkedHash(IDataStore items, AppRoot root)
		{
			try
			{
				if((items == null))
				{
					return null;
				}	// if

				if((root == null))
				{
					return null;
				}	// if

				string defname = root.ResStr("fts_schedule_defname");

				// The name comes from the resource table; a missing or empty resource falls back
				// to the literal default below.
				if((defname == null) || (defname.Length < 1))
				{
					defname = "*New Schedule";
				}	// if

				DateTime startdate = GenDefaultSkedStartDate();
				DeepHash deep = new DeepHash();
				// Each Set call takes a table key, an attribute key and a value; the first marks
				// the hash as a schedule item, and the next two fill the schedule's own table.
				deep.Set("t_common_10", "t_common_10_item_type", "ft_schedule_10");
				deep.Set("ft_schedule_10", "ft_schedule_10_name", defname);
				deep.Set("ft_schedule_10", "ft_schedule_10_start_date", startdate);
				return deep;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// NewSkedHash()


		/// <summary>
		/// Creates a banner, a breakdown sheet and a day break entry, numbered 1, 2 and 3, and
		/// stores their guids in order as the schedule's entry list inside the hash. If any of the
		/// three cannot be made, the method returns before writing the list, so the hash gets no
		/// entry list at all.
		/// </summary>
		static protected void MakeDefaultSkedEntries(IDataStore items, AppRoot root, DeepHash deep)
		{
			try
			{
				if((items == null))
				{
					return;
				}	// if

				if((root == null))
				{
					return;
				}	// if

				if((deep == null))
				{
					return;
				}	// if

				ArrayList all_entry_guids = new ArrayList();
				// The banner's text is looked up by resource key; the trailing number is the
				// entry's one-based position.
				Item banner = SkedEntryUtil.NewBannerEntryFromResKey(items, root, "fts_schedule_bos", 1);

				if((banner == null))
				{
					return;
				}	// if

				all_entry_guids.Add(banner.GUID);
				Item breakdown_sheet = SkedEntryUtil.NewBreakdownSheetEntry(items, root, 2);

				if((breakdown_sheet == null))
				{
					return;
				}	// if

				all_entry_guids.Add(breakdown_sheet.GUID);
				Item daybreak = SkedEntryUtil.NewDayBreakEntry(items, root, 3);

				if((daybreak == null))
				{
					return;
				}	// if

				all_entry_guids.Add(daybreak.GUID);
				// Written only after all three guids are in hand, so a partial list never reaches
				// the hash.
				deep.Set("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries", all_entry_guids);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// MakeDefaultSkedEntries()


		/// <summary>
		/// Checks and renumbers the whole list starting at position 1; returns the entry count, 0
		/// for a null schedule, or -1 on error.
		/// </summary>
		static public int RenumberIfNecessary(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				return RenumberIfNecessary(root, schedule, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberIfNecessary()


		/// <summary>
		/// Reads the schedule's own list and store. When the stored numbers already run correctly
		/// from the start position, it reports the current count without touching any entry;
		/// otherwise it renumbers from that position.
		/// </summary>
		static public int RenumberIfNecessary(AppRoot root, Item schedule, int one_based_start_idx, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return 0;
				}	// if

				// Skipping the rewrite when numbers already match avoids recomputing every entry's
				// running values on each save.
				if(IsRenumbered(root, schedule, one_based_start_idx, days_off))
				{
					return EntryCount(schedule);
				}	// if

				return RenumberEntries(root, schedule, one_based_start_idx, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberIfNecessary()


		/// <summary>
		/// Same as the overload below with start position 1, for a caller-supplied list that may
		/// not be saved on the schedule yet.
		/// </summary>
		static public int RenumberIfNecessary(AppRoot root, Item schedule, IDataStore items, ArrayList entries, ConflictData days_off)
		{
			try
			{
				return RenumberIfNecessary(root, schedule, items, entries, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberIfNecessary()


		/// <summary>
		/// Works on a caller-supplied list. Returns -1 for a null root or store and 0 for a null or
		/// empty list. The check starts at the given position, but when renumbering is needed the
		/// five-argument RenumberEntries is called, and it starts at position 1.
		/// </summary>
		static public int RenumberIfNecessary(AppRoot root, Item schedule, IDataStore items, ArrayList entries, int one_based_start_idx, ConflictData days_off)
		{
			try
			{
				if((root == null))
				{
					return -1;
				}	// if

				if((items == null))
				{
					return -1;
				}	// if

				if((entries == null))
				{
					return 0;
				}	// if

				if(entries.Count < 1)
				{
					return 0;
				}	// if

				if(IsRenumbered(root, schedule, items, entries, one_based_start_idx, days_off))
				{
					return entries.Count;
				}	// if

				return RenumberEntries(root, schedule, items, entries, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberIfNecessary()


		/// <summary>
		/// Checks the whole schedule list from position 1.
		/// </summary>
		static public bool IsRenumbered(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				return IsRenumbered(root, schedule, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return false;
			}	// catch

		}	// IsRenumbered()


		/// <summary>
		/// Loads the schedule's store and entry list and delegates; a null schedule counts as not
		/// renumbered.
		/// </summary>
		static public bool IsRenumbered(AppRoot root, Item schedule, int one_based_start_idx, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return false;
				}	// if

				// The schedule's Container is the store its entries are looked up in.
				IDataStore items = schedule.Container;
				ArrayList entries = GetEntries(schedule);
				return IsRenumbered(root, schedule, items, entries, one_based_start_idx, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return false;
			}	// catch

		}	// IsRenumbered()


		static public bool IsRenumbered(AppRoot root, Item schedule, IDataStore items, ArrayList entries, ConflictData days_off)
		{
			try
			{
				return IsRenumbered(root, schedule, items, entries, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return false;
			}	// catch

		}	// IsRenumbered()


		/// <summary>
		/// True when the entries from the start position onward carry stored numbers start,
		/// start+1, start+2… in list order. Example: start 3 on a five-entry list requires stored
		/// numbers 3, 4 and 5 at positions 3 to 5. A null or empty list counts as renumbered, a
		/// null store does not, and a start past the end returns false.
		/// </summary>
		static public bool IsRenumbered(AppRoot root, Item schedule, IDataStore items, ArrayList entries, int one_based_start_idx, ConflictData days_off)
		{
			try
			{
				if((items == null))
				{
					return false;
				}	// if

				// Nothing to number, so nothing can be out of order.
				if((entries == null))
				{
					return true;
				}	// if

				if(entries.Count < 1)
				{
					return true;
				}	// if

				// Positions are one-based; zero or negative values are treated as the first
				// position.
				if(one_based_start_idx < 1)
				{
					Diag.LogWarning(@"one_based_start_idx < 1, rebasing to 1.");
					one_based_start_idx = 1;
				}	// if

				int exp = one_based_start_idx;

				int zero_based_start_idx = one_based_start_idx - 1;

				// A start beyond the last entry cannot be checked, so it is reported as needing
				// work.
				if(zero_based_start_idx >= entries.Count)
				{
					Diag.LogWarning(@"zero_based_start_idx >= entries.Count");
					return false;
				}	// if

				int i = zero_based_start_idx;

				// Returns at the first mismatch. A guid that resolves to no item goes to
				// GetEntryIdx as null, and whatever that returns is compared like any other
				// number.
				for(; i < entries.Count; i++)
				{
					string entry_guid = entries[i] as string;
					Item entry = items.GetItem(entry_guid);
					int rec = SkedEntryUtil.GetEntryIdx(entry);

					if(rec != exp)
					{
						return false;
					}	// if

					exp++;
				}	// for

				return true;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return false;
			}	// catch

		}	// IsRenumbered()


		/// <summary>
		/// Renumbers the whole supplied list from position 1.
		/// </summary>
		static public int RenumberEntries(AppRoot root, Item schedule, IDataStore items, ArrayList entries, ConflictData days_off)
		{
			try
			{
				return RenumberEntries(root, schedule, items, entries, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberEntries()


		/// <summary>
		/// Gives each entry from the start position onward a new one-based number and recomputes
		/// its running values from the entry before it. Returns the list's full count, 0 for null
		/// or empty, -1 for a null store, and the count unchanged when the start lies past the end.
		/// </summary>
		static public int RenumberEntries(AppRoot root, Item schedule, IDataStore items, ArrayList entries, int one_based_start_idx, ConflictData days_off)
		{
			try
			{
				if((items == null))
				{
					return -1;
				}	// if

				if(one_based_start_idx < 1)
				{
					Diag.LogWarning(@"one_based_start_idx < 1, rebasing to 1.");
					one_based_start_idx = 1;
				}	// if

				if((entries == null))
				{
					return 0;
				}	// if

				if(entries.Count < 1)
				{
					return 0;
				}	// if

				int zero_based_start_idx = one_based_start_idx - 1;

				// Nothing to do past the end, but the count is still returned as for a success.
				if(zero_based_start_idx >= entries.Count)
				{
					Diag.LogWarning(@"zero_based_start_idx >= entries.Count");
					return entries.Count;
				}	// if

				if((items == null))
				{
					return -1;
				}	// if

				// The first number handed out equals the one-based start position.
				int new_start_idx = zero_based_start_idx + 1;
				Item entry_prev = null;

				// When starting mid-list, the entry just before the start seeds the running
				// values, so they continue from it rather than restarting. From position 1 there
				// is no predecessor, and null is passed.
				if(zero_based_start_idx > 0)
				{
					string prev_entry_guid = entries[zero_based_start_idx - 1] as string;
					entry_prev = items.GetItem(prev_entry_guid);
				}	// if

				for(int i = zero_based_start_idx; i < entries.Count; i++)
				{
					string entry_guid = entries[i] as string;

					// Blank guids and guids with no item, such as empty-guid placeholders, are
					// skipped. They use up no number and do not become the predecessor, so the
					// next real entry follows on from the last real one.
					if((entry_guid == null) || (entry_guid.Length < 1))
					{
						continue;
					}	// if

					Item entry = items.GetItem(entry_guid);

					if((entry == null))
					{
						continue;
					}	// if

					// The number and the predecessor advance only for entries that were actually
					// updated.
					UpdateEntry(root, schedule, entry_prev, entry, new_start_idx, days_off);
					entry_prev = entry;
					new_start_idx++;
				}	// for

				// This count includes any skipped slots, so it can exceed the number of entries
				// renumbered.
				return entries.Count;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberEntries()


		static public int RenumberEntries(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				return RenumberEntries(root, schedule, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberEntries()


		/// <summary>
		/// Loads the schedule's own list and store, then renumbers from the given position; -1 for
		/// a null schedule.
		/// </summary>
		static public int RenumberEntries(AppRoot root, Item schedule, int one_based_start_idx, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return -1;
				}	// if

				ArrayList entries = GetEntries(schedule);
				IDataStore items = schedule.Container;
				return RenumberEntries(root, schedule, items, entries, one_based_start_idx, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// RenumberEntries()


		/// <summary>
		/// First shooting day: the schedule's stored start date, moved forward day by day until the
		/// days-off data reports it as available. Returns DateTime.MinValue for a null schedule or
		/// on error.
		/// </summary>
		static public DateTime GetProductionStartDate(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return DateTime.MinValue;
				}	// if

				DateTime start_date;

				// A missing start date is filled in with today and written back to the schedule,
				// so this read can change the item.
				if(!schedule.GetDateTimeAttr("ft_schedule_10", "ft_schedule_10_start_date", out start_date))
				{
					start_date = DateTime.Today;
					schedule.SetAttr("ft_schedule_10", "ft_schedule_10_start_date", start_date);
				}	// if

				if((days_off == null))
				{
					return start_date;
				}	// if

				if(days_off.IsAvailable(start_date))
				{
					return start_date;
				}	// if

				// Example: a start on a Saturday, with Saturday and Sunday marked off, steps twice
				// and returns the Monday.
				while(!days_off.IsAvailable(start_date))
				{
					start_date = start_date.AddDays(1);
				}	// while

				return start_date;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return DateTime.MinValue;
			}	// catch

		}	// GetProductionStartDate()


		/// <summary>
		/// Rewrites one entry's number and running values. Its running values are derived from
		/// entry_prev, which may be null for the first entry, and the number is then overwritten
		/// with one_based_idx, raised to 1 if lower. A null schedule or entry leaves everything
		/// unchanged.
		/// </summary>
		static public void UpdateEntry(AppRoot root, Item schedule, Item entry_prev, Item entry, int one_based_idx, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				if((entry == null))
				{
					return;
				}	// if

				if(one_based_idx < 1)
				{
					one_based_idx = 1;
				}	// if

				// The number is set after FigureNext, so whatever index FigureNext produced is
				// replaced by the caller's position.
				SkedEntryAccumVals vals = SkedEntryAccumVals.FigureNext(root, schedule, entry_prev, entry, days_off);
				vals.OneBasedIdx = one_based_idx;
				vals.TransferToEntry(entry);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// UpdateEntry()


		/// <summary>
		/// Sorts, and by default renumbers, only when the stored numbers are found out of order.
		/// </summary>
		static public void SortIfNecessary(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				if(IsSorted(schedule))
				{
					return;
				}	// if

				SortSchedule(root, schedule, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// SortIfNecessary()


		/// <summary>
		/// Checks the schedule's own list; a null schedule counts as unsorted.
		/// </summary>
		static public bool IsSorted(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return false;
				}	// if

				IDataStore items = schedule.Container;
				ArrayList entries = GetEntries(schedule);
				return IsSorted(items, entries);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return false;
			}	// catch

		}	// IsSorted()


		/// <summary>
		/// True when the stored entry numbers never decrease along the list; equal neighbours pass.
		/// A null or empty list counts as sorted, and a null store does not.
		/// </summary>
		static public bool IsSorted(IDataStore items, ArrayList entries)
		{
			try
			{
				if((items == null))
				{
					return false;
				}	// if

				if((entries == null))
				{
					return true;
				}	// if

				if(entries.Count < 1)
				{
					return true;
				}	// if

				// Starting at the smallest int lets the first entry pass whatever its number.
				int last_idx = Int32.MinValue;

				foreach(string entry_guid in entries)
				{
					Item entry = items.GetItem(entry_guid);
					int idx = SkedEntryUtil.GetEntryIdx(entry);

					if(idx < last_idx)
					{
						return false;
					}	// if

					last_idx = idx;
				}	// foreach

				return true;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return false;
			}	// catch

		}	// IsSorted()


		static public void SortSchedule(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				SortSchedule(root, schedule, true, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// SortSchedule()


		/// <summary>
		/// Reorders the schedule's list with SkedEntryGuidComparer, optionally renumbers it in its
		/// new order, and replaces the stored list. Does nothing for a null root or schedule.
		/// </summary>
		static public void SortSchedule(AppRoot root, Item schedule, bool renumber, ConflictData days_off)
		{
			try
			{
				if((root == null))
				{
					return;
				}	// if

				if((schedule == null))
				{
					return;
				}	// if

				IDataStore items = schedule.Container;
				ArrayList entries = GetEntries(schedule);
				// Sorting happens in place on the ArrayList; renumbering must follow it, because
				// positions only mean something once the order is final.
				SortEntries(root, items, entries);

				if(renumber)
				{
					RenumberEntries(root, schedule, items, entries, days_off);
				}	// if

				// An empty list returns here, so the stored list is cleared only when there is
				// something to put back.
				string[] guids = entries.ToArray(typeof(string)) as string[];

				if((guids == null) || (guids.Length < 1))
				{
					return;
				}	// if

				// Just go ahead and replace the schedule's entry list.
				schedule.ClearList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries");
				schedule.AddToList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries", guids);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// SortSchedule()


		/// <summary>
		/// Sorts the guid list in place with SkedEntryGuidComparer; Init hands it the store so it
		/// can look items up. Null or empty input is left as is.
		/// </summary>
		static public void SortEntries(AppRoot root, IDataStore items, ArrayList entry_guids)
		{
			try
			{
				if((items == null))
				{
					return;
				}	// if

				if((entry_guids == null))
				{
					return;
				}	// if

				if(entry_guids.Count < 1)
				{
					return;
				}	// if

				SkedEntryGuidComparer cmp = new SkedEntryGuidComparer();
				cmp.Init(items);
				entry_guids.Sort(cmp);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// SortEntries()


		/// <summary>
		/// Stored number of the first entry in the list, or -1 for a null schedule or on error.
		/// </summary>
		static public int FirstEntryIdx(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return -1;
				}	// if

				Item first = FirstEntry(schedule);
				int idx = SkedEntryUtil.GetEntryIdx(first);
				return idx;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// FirstEntryIdx()


		/// <summary>
		/// Guid in the first list slot, or null for a missing or empty list.
		/// </summary>
		static public string FirstEntryGuid(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				ArrayList entries = schedule.GetList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries");

				if((entries == null))
				{
					return null;
				}	// if

				if(entries.Count < 1)
				{
					return null;
				}	// if

				return entries[0] as string;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FirstEntryGuid()


		/// <summary>
		/// Resolves the first guid through the schedule's store; null when there is no guid or no
		/// store.
		/// </summary>
		static public Item FirstEntry(Item schedule)
		{
			try
			{
				string guid = FirstEntryGuid(schedule);

				if((guid == null) || (guid.Length < 1))
				{
					return null;
				}	// if

				if((schedule.Container == null))
				{
					return null;
				}	// if

				Item first = schedule.Container.GetItem(guid);
				return first;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FirstEntry()


		/// <summary>
		/// Guid in the last list slot; an empty list gives idx -1 and returns null.
		/// </summary>
		static public string LastEntryGuid(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				ArrayList entries = schedule.GetList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries");

				if((entries == null))
				{
					return null;
				}	// if

				int idx = entries.Count - 1;

				if(idx < 0)
				{
					return null;
				}	// if

				return entries[idx] as string;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// LastEntryGuid()


		/// <summary>
		/// Resolves the last guid through the schedule's store; null when there is no guid or no
		/// store.
		/// </summary>
		static public Item LastEntry(Item schedule)
		{
			try
			{
				string guid = LastEntryGuid(schedule);

				if((guid == null) || (guid.Length < 1))
				{
					return null;
				}	// if

				if((schedule.Container == null))
				{
					return null;
				}	// if

				Item first = schedule.Container.GetItem(guid);
				return first;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// LastEntry()


		/// <summary>
		/// Stored number of the last entry, or -1 for a null schedule or on error.
		/// </summary>
		static public int LastEntryIdx(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return -1;
				}	// if

				Item last = LastEntry(schedule);
				int idx = SkedEntryUtil.GetEntryIdx(last);
				return idx;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// LastEntryIdx()


		/// <summary>
		/// Returns the schedule's list with each entry guid replaced by the guid of the item
		/// attached to that entry. An entry with no item, no attached item or an attached item
		/// without a guid keeps its own guid in that slot. Null for no schedule, store or entries.
		/// </summary>
		static public ArrayList GetAttachedItems(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				IDataStore items = schedule.Container;

				if((items == null))
				{
					return null;
				}	// if

				ArrayList entries = GetEntries(schedule);

				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				for(int i = 0; i < entries.Count; i++)
				{
					string entry_guid = entries[i] as string;
					Item entry = items.GetItem(entry_guid);

					if((entry == null))
					{
						continue;
					}	// if

					Item attached = SkedEntryUtil.GetAttachedItem(entry);

					if((attached == null))
					{
						continue;
					}	// if

					string attached_guid = attached.GUID;

					if((attached_guid == null) || (attached_guid.Length < 1))
					{
						continue;
					}	// if

					// The list object from GetEntries is overwritten slot by slot here, not copied
					// first.
					entries[i] = attached_guid;
				}	// for

				return entries;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// GetAttachedItems()


		/// <summary>
		/// Entry guids, in list order, whose attached item has exactly the given item type; null
		/// when the type is blank or nothing matches. The result holds entry guids, not the
		/// attached items' guids.
		/// </summary>
		static public ArrayList GetEntriesByType(Item schedule, string item_type)
		{
			try
			{
				if((item_type == null) || (item_type.Length < 1))
				{
					return null;
				}	// if

				ArrayList entries = GetEntries(schedule);

				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				ArrayList my_entries = new ArrayList();

				foreach(string entry_guid in entries)
				{
					Item entry = schedule.Container.GetItem(entry_guid);

					if((entry == null))
					{
						continue;
					}	// if

					Item attached = SkedEntryUtil.GetAttachedItem(entry);

					if((attached == null))
					{
						continue;
					}	// if

					if(attached.ItemType.Equals(item_type))
					{
						my_entries.Add(entry_guid);
					}	// if
				}	// foreach

				if(my_entries.Count < 1)
				{
					return null;
				}	// if

				return my_entries;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// GetEntriesByType()


		/// <summary>
		/// Zero-based list positions where a shooting day begins: position 0 and each position
		/// right after an entry attached to a day break. Example: banner, sheet, day break, sheet,
		/// day break gives [0, 3]. A final day break adds no marker because the loop ends there.
		/// </summary>
		static public ArrayList GetDayMarkers(IDataStore items, ArrayList entries)
		{
			try
			{
				if((items == null))
				{
					return null;
				}	// if

				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				ArrayList markers = new ArrayList();
				bool next_is_day_start = true;

				for(int i = 0; i < entries.Count; i++)
				{
					if(next_is_day_start)
					{
						markers.Add(i);
					}	// if

					next_is_day_start = false;

					string entry_guid = entries[i] as string;
					Item entry = items.GetItem(entry_guid);
					Item attached = SkedEntryUtil.GetAttachedItem(entry);

					// An entry with no attached item never ends a day.
					if((attached != null) && attached.ItemType.Equals(@"ft_daybreak_10"))
					{
						next_is_day_start = true;
					}	// if
				}	// for

				if(markers.Count < 1)
				{
					return null;
				}	// if

				return markers;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// GetDayMarkers()


		/// <summary>
		/// Without a range, returns the full entry list. With one, returns only the entries whose
		/// stored date the range reports as not available, or null when there are none.
		/// </summary>
		static public ArrayList GetEntries(Item schedule, ConflictData range)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				IDataStore items = schedule.Container;

				if((items == null))
				{
					return null;
				}	// if

				ArrayList entries = GetEntries(schedule);

				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				if((range == null))
				{
					return entries;
				}	// if

				ArrayList secs = new ArrayList();

				for(int i = 0; i < entries.Count; i++)
				{
					string entry_guid = entries[i] as string;
					Item entry = items.GetItem(entry_guid);

					if((entry == null))
					{
						continue;
					}	// if

					// The date is read back from the running values stored on the entry, so it
					// reflects the last renumbering.
					SkedEntryAccumVals vals = SkedEntryAccumVals.CreateFromEntry(entry);

					if(!range.IsAvailable(vals.Date))
					{
						secs.Add(entry_guid);
					}	// if
				}	// for

				if(secs.Count < 1)
				{
					return null;
				}	// if

				return secs;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// GetEntries()


		/// <summary>
		/// Returns the list attribute as the store gives it; callers in this class edit this
		/// ArrayList and then write it back through SetEntries.
		/// </summary>
		static public ArrayList GetEntries(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				ArrayList entries = schedule.GetList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries");

				return entries;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// GetEntries()


		/// <summary>
		/// Saves the list and renumbers it first when its numbers are out of order.
		/// </summary>
		static public void SetEntries(AppRoot root, Item schedule, ArrayList entries, ConflictData days_off)
		{
			try
			{
				SetEntries(root, schedule, entries, true, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// SetEntries()


		/// <summary>
		/// Empties the stored entry list; the entry items themselves are not touched here.
		/// </summary>
		static public void ClearEntries(Item schedule)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				schedule.ClearList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries");
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// ClearEntries()


		/// <summary>
		/// Writes a guid list back as the schedule's entry list. With renumber set, the entries are
		/// checked and renumbered first, so their stored numbers match the list being saved. A null
		/// or empty list clears the stored list instead.
		/// </summary>
		static public void SetEntries(AppRoot root, Item schedule, ArrayList entries, bool renumber, ConflictData days_off)
		{
			try
			{
				if((root == null))
				{
					return;
				}	// if

				if((schedule == null))
				{
					return;
				}	// if

				IDataStore items = schedule.Container;

				if((items == null))
				{
					return;
				}	// if

				// Renumbering runs before the empty check, but RenumberIfNecessary returns 0 for
				// an empty list without doing anything.
				if(renumber)
				{
					RenumberIfNecessary(root, schedule, items, entries, days_off);
				}	// if

				if((entries == null) || (entries.Count < 1))
				{
					ClearEntries(schedule);
					return;
				}	// if

				string[] guids = entries.ToArray(typeof(string)) as string[];
				schedule.SetList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries", guids, true);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// SetEntries()


		/// <summary>
		/// Converts the ArrayList to a string array; a null list does nothing.
		/// </summary>
		static public void LogEntries(string preamble, IDataStore items, ArrayList list)
		{
			try
			{
				if((list == null))
				{
					return;
				}	// if

				string[] guids = list.ToArray(typeof(string)) as string[];
				LogEntries(preamble, items, guids);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// LogEntries()


		/// <summary>
		/// Builds a one-line summary of the entries after the preamble, one token per entry: a
		/// breakdown sheet's scene text or "Empty Scene", "B" for a banner, "D" for a day break,
		/// the item type for anything else, and "(null)" when the entry or its attached item is
		/// missing.
		/// </summary>
		static public void LogEntries(string preamble, IDataStore items, string[] guids)
		{
			try
			{
				if((items == null))
				{
					return;
				}	// if

				if((guids == null) || (guids.Length < 1))
				{
					return;
				}	// if

				StringBuilder all = new StringBuilder();
				all.Append(preamble);
				all.Append(@": ");

				foreach(string entry_guid in guids)
				{
					all.Append(@" ");
					Item entry = items.GetItem(entry_guid);

					if((entry == null))
					{
						all.Append(@"(null)");
						continue;
					}	// if

					Item attached = SkedEntryUtil.GetAttachedItem(entry);

					if((attached == null))
					{
						all.Append(@"(null)");
						continue;
					}	// if

					// Breakdown sheets are checked before the switch because their token comes
					// from an attribute, not a fixed letter.
					if(attached.ItemType.Equals(@"ft_bdsheet_10"))
					{
						string scenes = attached.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_scenes");

						if((scenes == null) || (scenes.Length < 1))
						{
							all.Append(@"Empty Scene");
						}	// if
						else
						{
							all.Append(scenes);
						}	// else

						continue;
					}	// if

					switch(attached.ItemType)
					{
					case "ft_banner_10":
						all.Append(@"B");
						continue;

					case "ft_daybreak_10":
						all.Append(@"D");
						continue;

					default:
						all.Append(attached.ItemType);
						continue;
					}	// switch
				}	// foreach
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// LogEntries()


		/// <summary>
		/// Count of stored entries; 0 when there is no list (or no schedule), -1 on error.
		/// </summary>
		static public int EntryCount(Item schedule)
		{
			try
			{
				ArrayList entries = GetEntries(schedule);

				if((entries == null))
				{
					return 0;
				}	// if

				return entries.Count;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return -1;
			}	// catch

		}	// EntryCount()


		/// <summary>
		/// Position 1 goes through the inside-the-list insert path, so the whole list is
		/// renumbered.
		/// </summary>
		static public void AddEntryToStart(AppRoot root, Item schedule, Item entry, ConflictData days_off)
		{
			try
			{
				InsertAtIdx(root, schedule, entry, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// AddEntryToStart()


		static public void AddEntryToEnd(AppRoot root, Item schedule, Item entry, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				int num_entries = EntryCount(schedule);
				// One past the last position takes the append path of FigureInsertAtIdx, which
				// updates only the new entry.
				InsertAtIdx(root, schedule, entry, num_entries + 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// AddEntryToEnd()


		/// <summary>
		/// Inserts with renumbering on.
		/// </summary>
		static public void InsertRangeAtIdx(AppRoot root, Item schedule, string[] guids, int one_based_idx, ConflictData days_off)
		{
			InsertRangeAtIdx(root, schedule, guids, one_based_idx, true, days_off);

		}	// InsertRangeAtIdx()


		/// <summary>
		/// Works out the new order and numbering through FigureInsertRangeAtIdx, then saves without
		/// a second renumber check. An empty result, for example from an empty guid array, leaves
		/// the stored list untouched.
		/// </summary>
		static public void InsertRangeAtIdx(AppRoot root, Item schedule, string[] guids, int one_based_idx, bool renumber, ConflictData days_off)
		{
			try
			{
				ArrayList entries = GetEntries(schedule);
				entries = FigureInsertRangeAtIdx(root, schedule, entries, guids, one_based_idx, renumber, days_off);

				if((entries == null) || (entries.Count < 1))
				{
					return;
				}	// if

				SetEntries(root, schedule, entries, false, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// InsertRangeAtIdx()


		/// <summary>
		/// Inserts several guids at a one-based position in the given list and returns the
		/// resulting list. The input list object itself is changed when it is non-empty.
		/// </summary>
		static public ArrayList FigureInsertRangeAtIdx(AppRoot root, Item schedule, ArrayList entries, string[] guids, int one_based_idx, bool renumber, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				IDataStore items = schedule.Container;

				if((items == null))
				{
					return null;
				}	// if

				if((guids == null) || (guids.Length < 1))
				{
					return null;
				}	// if

				// A single guid goes through the one-entry path, which always updates an appended
				// entry whatever renumber says.
				if(guids.Length == 1)
				{
					Item insert1 = items.GetItem(guids[0]);

					if((insert1 == null))
					{
						return null;
					}	// if

					return FigureInsertAtIdx(root, schedule, entries, insert1, one_based_idx, renumber, days_off);
				}	// if

				// The inserted guids are first sorted among themselves by SkedEntryGuidComparer,
				// so they land in that order and not in the caller's order.
				ArrayList insert = new ArrayList(guids);
				SortEntries(root, items, insert);

				// Into an empty list the inserted guids become the whole list, numbered from 1
				// when renumber is set.
				if((entries == null) || (entries.Count < 1))
				{
					if(renumber)
					{
						RenumberEntries(root, schedule, items, insert, days_off);
					}	// if

					return insert;
				}	// if

				if(one_based_idx < 1)
				{
					Diag.LogWarning(@"one_based_idx < 1, rebasing to 1.");
					one_based_idx = 1;
				}	// if

				int num_entries = entries.Count;

				// Past the end, the block is appended and numbering starts at the first new entry.
				// Example: 5 entries and 2 new guids at position 9 end up at positions 6 and 7,
				// renumbered from 6.
				if(one_based_idx > num_entries)
				{
					entries.AddRange(insert);

					if(renumber)
					{
						RenumberEntries(root, schedule, items, entries, num_entries + 1, days_off);
					}	// if
				}	// if
				else
				{
					// Inside the list the block takes the given position and pushes the rest down,
					// so everything from that position onward is renumbered.
					int zero_based_idx = one_based_idx - 1;
					entries.InsertRange(zero_based_idx, insert);

					if(renumber)
					{
						RenumberEntries(root, schedule, items, entries, one_based_idx, days_off);
					}	// if
				}	// else

				return entries;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FigureInsertRangeAtIdx()


		static public void InsertAtIdx(AppRoot root, Item schedule, Item entry, int one_based_idx, ConflictData days_off)
		{
			InsertAtIdx(root, schedule, entry, one_based_idx, true, days_off);

		}	// InsertAtIdx()


		/// <summary>
		/// Works out the insert through FigureInsertAtIdx, then saves without a second renumber
		/// check.
		/// </summary>
		static public void InsertAtIdx(AppRoot root, Item schedule, Item entry, int one_based_idx, bool renumber, ConflictData days_off)
		{
			try
			{
				ArrayList entries = GetEntries(schedule);
				entries = FigureInsertAtIdx(root, schedule, entries, entry, one_based_idx, renumber, days_off);

				if((entries == null) || (entries.Count < 1))
				{
					return;
				}	// if

				SetEntries(root, schedule, entries, false, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// InsertAtIdx()


		/// <summary>
		/// Into an empty list the entry is returned alone, numbered as the first. Appending past the
		/// end always updates only the new entry, whatever renumber says, since entries before it
		/// do not move; inserting inside the list renumbers from the insert position.
		/// </summary>
		static public ArrayList FigureInsertAtIdx(AppRoot root, Item schedule, ArrayList entries, Item entry, int one_based_idx, bool renumber, ConflictData days_off)
		{
			try
			{
				if((root == null))
				{
					return null;
				}	// if

				if((schedule == null))
				{
					return null;
				}	// if

				IDataStore items = schedule.Container;

				if((items == null))
				{
					return null;
				}	// if

				if((entry == null))
				{
					return null;
				}	// if

				string entry_guid = entry.GUID;

				if((entry_guid == null) || (entry_guid.Length < 1))
				{
					return null;
				}	// if

				// An empty list becomes a new list holding only this entry, numbered 1 with no
				// predecessor.
				if((entries == null) || (entries.Count < 1))
				{
					entries = new ArrayList();
					entries.Add(entry_guid);
					UpdateEntry(root, schedule, null, entry, 1, days_off);
					return entries;
				}	// if

				if(one_based_idx < 1)
				{
					Diag.LogWarning(@"one_based_idx < 1, rebasing to 1.");
					one_based_idx = 1;
				}	// if

				Item last_entry = null;

				// Append case: the entry that was last becomes the predecessor, and the new
				// entry's number is the new count. Example: 4 entries gives number 5, with running
				// values following on from entry 4.
				if(one_based_idx > entries.Count)
				{
					string last_entry_guid = null;

					if(entries.Count > 0)
					{
						last_entry_guid = entries[entries.Count - 1] as string;
					}	// if

					entries.Add(entry_guid);
					last_entry = items.GetItem(last_entry_guid);
					UpdateEntry(root, schedule, last_entry, entry, entries.Count, days_off);
				}	// if
				else
				{
					// Example: inserting at position 2 of A B C gives A X B C; renumbering from 2
					// updates X, B and C, with A as the predecessor.
					int zero_based_idx = one_based_idx - 1;
					entries.Insert(zero_based_idx, entry_guid);

					if(renumber)
					{
						RenumberEntries(root, schedule, items, entries, one_based_idx, days_off);
					}	// if
				}	// else

				return entries;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FigureInsertAtIdx()


		/// <summary>
		/// Removes the entry at position 1 and returns its guid.
		/// </summary>
		static public string RemoveFirstEntry(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				return RemoveAtIdx(root, schedule, 1, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// RemoveFirstEntry()


		/// <summary>
		/// Removes the entry at the last position; for an empty list RemoveAtIdx returns null.
		/// </summary>
		static public string RemoveLastEntry(AppRoot root, Item schedule, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				int num_entries = EntryCount(schedule);
				return RemoveAtIdx(root, schedule, num_entries, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// RemoveLastEntry()


		/// <summary>
		/// Takes the entry at a one-based position out of the schedule's list and returns its guid.
		/// The entry item stays in the store; only the list changes. Out-of-range positions are
		/// clamped to the first or last entry.
		/// </summary>
		static public string RemoveAtIdx(AppRoot root, Item schedule, int one_based_idx, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return null;
				}	// if

				IDataStore items = schedule.Container;

				if((items == null))
				{
					return null;
				}	// if

				ArrayList entries = GetEntries(schedule);

				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				if(one_based_idx < 1)
				{
					Diag.LogWarning(@"one_based_idx < 1, rebasing to 1.");
					one_based_idx = 1;
				}	// if

				if(one_based_idx > entries.Count)
				{
					Diag.LogWarning(@"one_based_idx > entry_guids.Count, rebasing to entry_guids.Count");
					one_based_idx = entries.Count;
				}	// if

				int zero_based_idx = one_based_idx - 1;

				string entry_guid = entries[zero_based_idx] as string;

				int num_entries = entries.Count;
				entries.RemoveAt(zero_based_idx);

				// Only entries after the removed one change position. Example: removing position 2
				// of 4 renumbers from position 2, which now holds the old third entry. Removing
				// the last entry skips this step.
				if(one_based_idx < num_entries)
				{
					RenumberEntries(root, schedule, items, entries, one_based_idx, days_off);
				}	// if

				// Saved without a renumber check because the affected part was just renumbered.
				SetEntries(root, schedule, entries, false, days_off);
				return entry_guid;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// RemoveAtIdx()


		/// <summary>
		/// Moves the entry at a one-based position one place toward the start.
		/// </summary>
		static public void MoveEntryIdxUp(AppRoot root, Item schedule, int idx, ConflictData days_off)
		{
			MoveEntryIdxByDelta(root, schedule, idx, -1, days_off);

		}	// MoveEntryIdxUp()


		/// <summary>
		/// Moves the entry at a one-based position one place toward the end.
		/// </summary>
		static public void MoveEntryIdxDown(AppRoot root, Item schedule, int idx, ConflictData days_off)
		{
			MoveEntryIdxByDelta(root, schedule, idx, 1, days_off);

		}	// MoveEntryIdxDown()


		/// <summary>
		/// Moves the entry at a one-based position by delta places, clamping at either end, then
		/// renumbers from the first affected position and saves. Unlike most methods here it has no
		/// try/catch, so exceptions reach the caller.
		/// </summary>
		static public void MoveEntryIdxByDelta(AppRoot root, Item schedule, int one_based_idx, int delta, ConflictData days_off)
		{
			if((schedule == null))
			{
				return;
			}	// if

			if(delta == 0)
			{
				return;
			}	// if

			IDataStore items = schedule.Container;

			if((items == null))
			{
				return;
			}	// if

			if(one_based_idx < 1)
			{
				Diag.LogWarning(@"one_based_idx < 1, rebasing to 1.");
				one_based_idx = 1;
			}	// if

			ArrayList entries = GetEntries(schedule);

			if((entries == null))
			{
				return;
			}	// if

			if(entries.Count < 1)
			{
				return;
			}	// if

			if(one_based_idx > entries.Count)
			{
				Diag.LogWarning(@"one_based_idx > entry_guids.Count, rebasing to entry_guids.Count");
				one_based_idx = entries.Count;
			}	// if

			// Moving the first entry up or the last entry down is a no-op.
			if((one_based_idx == 1) && (delta < 0))
			{
				return;
			}	// if

			if((one_based_idx == entries.Count) && (delta > 0))
			{
				return;
			}	// if

			int zero_based_idx = one_based_idx - 1;
			int num_entries = entries.Count;

			string entry_guid = entries[zero_based_idx] as string;
			Item entry = items.GetItem(entry_guid);

			if((entry == null))
			{
				return;
			}	// if

			// After this removal, later positions shift down by one, which the insert positions
			// below rely on.
			entries.RemoveAt(zero_based_idx);

			// A target before the start puts the entry first, and all entries are renumbered.
			// MoveEntryTop always takes this branch.
			if((delta < 0) && ((one_based_idx + delta) < 1))
			{
				entries.Insert(0, entry_guid);
				RenumberEntries(root, schedule, items, entries, 1, days_off);
			}	// if
			else if((delta > 0) && ((one_based_idx + delta) >= num_entries))
			{
				// A target at or past the last position appends the entry. Example: moving 3 of 5
				// by +2 gives 1 2 4 5 3, renumbered from position 3.
				entries.Add(entry_guid);
				RenumberEntries(root, schedule, items, entries, one_based_idx, days_off);
			}	// else if
			else
			{
				// Example: moving 2 of 5 by +1 removes it, then inserts at index 2, giving 1 3 2 4
				// 5; moving 4 by -2 gives 1 4 2 3 5. Renumbering starts at the lower of the old
				// and new positions: 2 in both examples.
				entries.Insert(zero_based_idx + delta, entry_guid);
				int renumber_start_idx = 0;

				if(delta < 0)
				{
					renumber_start_idx = one_based_idx + delta;
				}	// if

				if(delta > 0)
				{
					renumber_start_idx = one_based_idx;
				}	// if

				RenumberEntries(root, schedule, items, entries, renumber_start_idx, days_off);
			}	// else

			// This overload saves with renumber on, which redoes the entries only if their stored
			// numbers still do not run 1, 2, 3….
			SetEntries(root, schedule, entries, days_off);
		}	// MoveEntryIdxByDelta()


		/// <summary>
		/// Uses the entry's stored number as its position, so numbers must be current; an entry
		/// numbered below 1 is not moved.
		/// </summary>
		static public void MoveEntryUp(AppRoot root, Item schedule, Item entry, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				if((entry == null))
				{
					return;
				}	// if

				int idx = SkedEntryUtil.GetEntryIdx(entry);

				if(idx < 1)
				{
					return;
				}	// if

				MoveEntryIdxUp(root, schedule, idx, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// MoveEntryUp()


		/// <summary>
		/// Same as MoveEntryUp, one place toward the end.
		/// </summary>
		static public void MoveEntryDown(AppRoot root, Item schedule, Item entry, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				if((entry == null))
				{
					return;
				}	// if

				int idx = SkedEntryUtil.GetEntryIdx(entry);

				if(idx < 1)
				{
					return;
				}	// if

				MoveEntryIdxDown(root, schedule, idx, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// MoveEntryDown()


		/// <summary>
		/// Same position lookup as MoveEntryUp, with a caller-chosen delta.
		/// </summary>
		static public void MoveEntryByDelta(AppRoot root, Item schedule, Item entry, int delta, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				if((entry == null))
				{
					return;
				}	// if

				int idx = SkedEntryUtil.GetEntryIdx(entry);

				if(idx < 1)
				{
					return;
				}	// if

				MoveEntryIdxByDelta(root, schedule, idx, delta, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// MoveEntryByDelta()


		/// <summary>
		/// Moves the entry to position 1.
		/// </summary>
		static public void MoveEntryTop(AppRoot root, Item schedule, Item entry, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				if((entry == null))
				{
					return;
				}	// if

				int idx = SkedEntryUtil.GetEntryIdx(entry);

				if(idx < 1)
				{
					return;
				}	// if

				// A delta of minus its own number makes the target 0, which selects the
				// move-to-front branch.
				MoveEntryIdxByDelta(root, schedule, idx, -1 * idx, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// MoveEntryTop()


		/// <summary>
		/// Moves the entry to the last position; nothing happens for lists of one entry or when it
		/// is already last by its stored number.
		/// </summary>
		static public void MoveEntryEnd(AppRoot root, Item schedule, Item entry, ConflictData days_off)
		{
			try
			{
				if((schedule == null))
				{
					return;
				}	// if

				if((entry == null))
				{
					return;
				}	// if

				int idx = SkedEntryUtil.GetEntryIdx(entry);

				if(idx < 1)
				{
					return;
				}	// if

				int num_entries = EntryCount(schedule);

				if(num_entries <= 1)
				{
					return;
				}	// if

				if(idx >= num_entries)
				{
					return;
				}	// if

				// The target equals the entry count, which selects the append branch.
				MoveEntryIdxByDelta(root, schedule, idx, num_entries - idx, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// MoveEntryEnd()


		/// <summary>
		/// Removes every entry whose attached item is a day break.
		/// </summary>
		static public void RemoveDaybreaks(AppRoot root, Item schedule)
		{
			try
			{
				RemoveEntriesByType(root, schedule, @"ft_daybreak_10");
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// RemoveDaybreaks()


		/// <summary>
		/// Collects the matching entry guids and removes them together in one pass.
		/// </summary>
		static public void RemoveEntriesByType(AppRoot root, Item schedule, string item_type)
		{
			try
			{
				ArrayList entries = GetEntriesByType(schedule, item_type);

				if((entries == null) || (entries.Count < 1))
				{
					return;
				}	// if

				string[] sel_guids = entries.ToArray(typeof(string)) as string[];
				RemoveEntries(root, schedule, sel_guids);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// RemoveEntriesByType()


		/// <summary>
		/// Removes the selected entries in two saves. WhackEntries replaces them with empty-guid
		/// placeholders and saves without renumbering, then CleanWhackedEntries strips the
		/// placeholders and saves with renumbering. The days-off data is read from the schedule
		/// itself.
		/// </summary>
		static public void RemoveEntries(AppRoot root, Item schedule, string[] sel_guids)
		{
			try
			{
				if((root == null))
				{
					return;
				}	// if

				if((schedule == null))
				{
					return;
				}	// if

				if((sel_guids == null) || (sel_guids.Length < 1))
				{
					return;
				}	// if

				ConflictData days_off = FigureDaysOff(root, schedule);
				WhackEntries(root, schedule, sel_guids, days_off);
				CleanWhackedEntries(root, schedule, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// RemoveEntries()


		/// <summary>
		/// Renders the entries erase-able from the outside, by giving them bogus Guids --
		/// the Guid of empty.  (Can't just erase them because they'd remain in the main
		/// data store and potentially confuse a user looking for them in the list from There.)
		/// This routine results in bogus Guids in the list, which should not be saved back
		/// to the DataStore.
		/// </summary>
		static public ArrayList FigureWhackEntries(ArrayList entries, string[] sel_guids, out bool anyhits)
		{
			// Set before the try, so callers see false even when an exception is caught.
			anyhits = false;

			try
			{
				// No selection returns the list unchanged; an empty list returns null.
				if((sel_guids == null) || (sel_guids.Length < 1))
				{
					return entries;
				}	// if

				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				// Maps each guid to its list position, so each selected guid is found without a
				// search of the list.
				Hash map = new Hash();

				for(int i = 0; i < entries.Count; i++)
				{
					string entry_guid = entries[i] as string;
					map.SafeSetObj(entry_guid, i);
				}	// for

				Guid guid = Guid.Empty;
				string empty = guid.ToString();

				foreach(string entry_guid in sel_guids)
				{
					// Selected guids that are not in the list are ignored; anyhits tells the
					// caller whether any slot changed.
					if(map.Contains(entry_guid))
					{
						int idx = (int) map.SafeGetObj(entry_guid);
						entries[idx] = empty;
						anyhits = true;
					}	// if
				}	// foreach

				return entries;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FigureWhackEntries()


		/// <summary>
		/// Replaces the selected entries' slots with the empty-guid placeholder and saves, without
		/// renumbering, only when at least one slot changed.
		/// </summary>
		static public void WhackEntries(AppRoot root, Item schedule, string[] sel_guids, ConflictData days_off)
		{
			try
			{
				ArrayList entries = GetEntries(schedule);
				bool anyhits;
				entries = FigureWhackEntries(entries, sel_guids, out anyhits);

				if(!anyhits)
				{
					return;
				}	// if

				if((entries == null) || (entries.Count < 1))
				{
					return;
				}	// if

				SetEntries(root, schedule, entries, false, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// WhackEntries()


		/// <summary>
		/// Strips placeholders and renumbers.
		/// </summary>
		static public void CleanWhackedEntries(AppRoot root, Item schedule, ConflictData days_off)
		{
			CleanWhackedEntries(root, schedule, true, days_off);

		}	// CleanWhackedEntries()


		/// <summary>
		/// Drops placeholder slots from the schedule's list and saves, renumbering by default.
		/// Nothing is saved when no placeholder was found or when nothing would remain.
		/// </summary>
		static public void CleanWhackedEntries(AppRoot root, Item schedule, bool renumber, ConflictData days_off)
		{
			try
			{
				bool found_empty = false;
				ArrayList entries = GetEntries(schedule);
				entries = FigureCleanWhackedEntries(entries, out found_empty);

				if(!found_empty)
				{
					return;
				}	// if

				if((entries == null) || (entries.Count < 1))
				{
					return;
				}	// if

				SetEntries(root, schedule, entries, renumber, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// CleanWhackedEntries()


		/// <summary>
		/// Returns a new list without the placeholder slots, or the original list object when there
		/// were none; found_empty tells the caller which.
		/// </summary>
		static public ArrayList FigureCleanWhackedEntries(ArrayList entries, out bool found_empty)
		{
			found_empty = false;

			try
			{
				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				ArrayList adjusted = new ArrayList(entries.Count);
				Guid guid = Guid.Empty;
				string empty = guid.ToString();

				for(int i = 0; i < entries.Count; i++)
				{
					string entry_guid = entries[i] as string;

					if(entry_guid.Equals(empty))
					{
						found_empty = true;
					}	// if
					else
					{
						adjusted.Add(entry_guid);
					}	// else
				}	// for

				if(!found_empty)
				{
					return entries;
				}	// if

				return adjusted;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FigureCleanWhackedEntries()


		/// <summary>
		/// Moves the selected entries as one block to a one-based position, reading days off from
		/// the schedule, and saves the result without a renumber check.
		/// </summary>
		static public void MoveEntries(AppRoot root, Item schedule, string[] sel_guids, int one_based_idx)
		{
			try
			{
				ConflictData days_off = FigureDaysOff(root, schedule);
				ArrayList entries = GetEntries(schedule);
				entries = FigureMoveEntries(root, schedule, entries, sel_guids, one_based_idx, days_off);

				if((entries == null) || (entries.Count < 1))
				{
					return;
				}	// if

				SetEntries(root, schedule, entries, false, days_off);
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch

		}	// MoveEntries()


		/// <summary>
		/// Three steps on the same list: blank the selected slots with placeholders, insert the
		/// selected guids at the target, then drop the placeholders. The placeholders still hold
		/// their slots during the insert, so the target position counts them. Example: A B C D with
		/// B moved to 4 becomes A _ C D, then A _ C B D, then A C B D.
		/// </summary>
		static public ArrayList FigureMoveEntries(AppRoot root, Item schedule, ArrayList entries, string[] sel_guids, int one_based_idx, ConflictData days_off)
		{
			try
			{
				if((root == null))
				{
					return null;
				}	// if

				if((schedule == null))
				{
					return null;
				}	// if

				bool anyhits;
				entries = FigureWhackEntries(entries, sel_guids, out anyhits);
				// Renumbering is turned off for this insert; the single-guid append path still
				// updates the appended entry.
				entries = FigureInsertRangeAtIdx(root, schedule, entries, sel_guids, one_based_idx, false, days_off);
				bool found_empty;
				entries = FigureCleanWhackedEntries(entries, out found_empty);
				return entries;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FigureMoveEntries()


		/// <summary>
		/// Schedule guid in the first slot of the store's result for the schedule table, or null
		/// when there is none.
		/// </summary>
		static public Item FindDefaultSked(IDataStore items)
		{
			try
			{
				if((items == null))
				{
					return null;
				}	// if

				ArrayList skeds = items.FindItems_ByTable("ft_schedule_10");

				if((skeds == null) || (skeds.Count < 1))
				{
					return null;
				}	// if

				string sked_guid = skeds[0] as string;

				if((sked_guid == null) || (sked_guid.Length < 1))
				{
					return null;
				}	// if

				Item sked = items.GetItem(sked_guid);
				return sked;
			}	// try
			catch(Exception X)
			{
				Diag.LogException(X);
				return null;
			}	// catch

		}	// FindDefaultSked()


		/// <summary>
		/// Builds days-off data from the schedule's days-off attribute; null on error, which the
		/// date helpers treat as no days off.
		/// </summary>
		static public ConflictData FigureDaysOff(AppRoot root, Item sked)
		{
			try
			{
				ConflictData days_off = ConflictData.FromItem(sked, @"ft_schedule_10", @"ft_schedule_10_daysoff");
				return days_off;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FigureDaysOff()


		/// <summary>
		/// Next working day strictly after curday. It moves forward one day, then keeps stepping
		/// while the days-off data reports the day as not available. Example: a Friday with the
		/// weekend off gives the Monday. With null days off it is simply the next day. Returns
		/// false only when an exception is caught.
		/// </summary>
		static public bool FigureNextDate(ConflictData days_off, DateTime curday, out DateTime nextday)
		{
			nextday = DateTime.MinValue;

			try
			{
				nextday = curday.AddDays(1);

				if((days_off == null))
				{
					return true;
				}	// if

				while(!days_off.IsAvailable(nextday))
				{
					nextday = nextday.AddDays(1);
				}	// while

				return true;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return false;
			}	// catch

		}	// FigureNextDate()


		/// <summary>
		/// Returns a list of entry guids, all within the same day.
		/// </summary>
		static public ArrayList FigureEntriesInDay(IDataStore items, int start_idx, ArrayList entries)
		{
			// Guids from start_idx up to and including the first entry attached to a day break, or
			// to the end of the list if none follows. Example: S1 S2 D S3 from 0 gives S1 S2 D,
			// and from 3 gives S3. Returns null if any entry or attached item in that run is
			// missing.
			try
			{
				if((items == null))
				{
					return null;
				}	// if

				if((entries == null) || (entries.Count < 1))
				{
					return null;
				}	// if

				if(start_idx < 0)
				{
					return null;
				}	// if

				if(start_idx >= entries.Count)
				{
					return null;
				}	// if

				int num_in_day = 0;

				for(int i = start_idx; i < entries.Count; i++)
				{
					num_in_day++;
					Item entry = items.GetItem(entries[i] as string);

					if((entry == null))
					{
						return null;
					}	// if

					Item attached = SkedEntryUtil.GetAttachedItem(entry);

					if((attached == null))
					{
						return null;
					}	// if

					if(attached.ItemType.Equals(@"ft_daybreak_10"))
					{
						break;
					}	// if
				}	// for

				if(num_in_day < 1)
				{
					return null;
				}	// if

				string[] day = new string[num_in_day];
				// The guids are copied into a new list, so the caller may change the result
				// without touching the input list.
				entries.CopyTo(start_idx, day, 0, num_in_day);
				ArrayList zresult = new ArrayList(day);
				return zresult;
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
				return null;
			}	// catch

		}	// FigureEntriesInDay()


		/// <summary>
		/// Any Sked Entries not listed in a Sked should be nuked.  They're Dead Men Walking.
		/// </summary>
		static public void CleanDeadEntries(AppRoot root, IDataStore items)
		{
			// Start time for the elapsed-time log written in the finally block, which runs on
			// every exit path.
			DateTime t1 = DateTime.Now;

			try
			{
				if((root == null))
				{
					return;
				}	// if

				if((items == null))
				{
					return;
				}	// if

				ArrayList skeds = items.FindItems_ByTable("ft_schedule_10");

				if((skeds == null) || (skeds.Count < 1))
				{
					return;
				}	// if

				// Starts from every entry item in the store and removes the guids that any
				// schedule lists; what is left is listed nowhere.
				StringBag bag = new StringBag();
				ArrayList entries = items.FindItems_ByTable("ft_schedule_entry_10");

				if((entries == null) || (entries.Count < 1))
				{
					return;
				}	// if

				bag.Put(entries);
				ArrayList sked_entries = null;

				foreach(string sked_guid in skeds)
				{
					Item sked = items.GetItem(sked_guid);
					sked_entries = sked.GetList("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries");
					bag.Remove(sked_entries);
				}	// foreach

				// Entries whose guids are on the clipboard are also spared.
				string[] clipped_guids = ItemClip.ArrFromClipboard();
				bag.Remove(clipped_guids);

				string[] dead_entries = bag.GetValues();

				if((dead_entries == null) || (dead_entries.Length < 1))
				{
					return;
				}	// if

				// Each remaining entry is marked removed before it is purged from the store.
				for(int i = 0; i < dead_entries.Length; i++)
				{
					Item dead_entry = items.GetItem(dead_entries[i]);

					if((dead_entry != null))
					{
						dead_entry.Removed = true;
						dead_entry.Purge();
					}	// if
				}	// for
			}	// try
			catch(Exception x)
			{
				Diag.LogException(x);
			}	// catch
			finally
			{
				Diag.LogTimeElapsed(t1, "CleanDeadEntries");
			}	// finally

		}	// CleanDeadEntries()

	}	// class SkedUtil

}	// namespace Galdero.FilmTool

/*
 * Holds the per-item-type rules for FilmTool operations. Each helper class derives from a
 * Galdero.Util base and adds static methods whose names match item type strings used in this code,
 * such as ft_bdcat_10. The Can* helpers decide whether copy, cut, paste, purge or remove is
 * allowed. FTPasteHelper methods take the original item and a DeepHash of attributes for the
 * duplicate, edit that hash in place, and return false to refuse. BackMapping asks the data store
 * for back-link and back-list tables and stores them in a cache Hash. It also gives subclasses
 * typed reads and writes on a two-level cache keyed first by item GUID and then by value key.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using Galdero.Util;

namespace Galdero.FilmTool
{
	/// <summary>
	/// Helpers for FilmTool
	/// </summary>
	public class FTCanCopyHelper : CanCopyHelper
	{
		protected FTCanCopyHelper()
		{
		}

		/// <summary>
		/// Only the default category is refused. There is no try block, so an exception from
		/// reading the attribute reaches the caller.
		/// </summary>
		public static bool ft_bdcat_10(Item item)
		{
			bool defcat;
			defcat = item.GetBoolAttr(
				"ft_bdcat_10",
				"ft_bdcat_10_is_default_category");

			if (defcat)
				return false;

			return true;
		}
	}


	public class FTCanCutHelper : CanCutHelper
	{
		protected FTCanCutHelper()
		{
		}

		/// <summary>
		/// Cut needs both a non-default category and no displayable items under it, as reported by
		/// BDCat.HasDisplayableItems.
		/// </summary>
		public static bool ft_bdcat_10(Item item)
		{
			bool defcat;
			defcat = item.GetBoolAttr(
				"ft_bdcat_10",
				"ft_bdcat_10_is_default_category");

			if (defcat)
				return false;

			if (BDCat.HasDisplayableItems(item))
				return false;

			return true;
		}
	}

	public class FTCanPasteHelper : CanPasteHelper
	{
		protected FTCanPasteHelper()
		{
		}

		/// <summary>
		/// Same rule as copy: everything except the default category may take a paste.
		/// </summary>
		public static bool ft_bdcat_10(Item item)
		{
			bool defcat;
			defcat = item.GetBoolAttr(
				"ft_bdcat_10",
				"ft_bdcat_10_is_default_category");

			if (defcat)
				return false;

			return true;
		}
	}

	public class FTCanPurgeHelper : CanPurgeHelper
	{
		protected FTCanPurgeHelper()
		{
		}

		/// <summary>
		/// Same rule as cut, but any exception is logged and answered with false, which refuses the
		/// purge.
		/// </summary>
		public static bool ft_bdcat_10(Item item)
		{
			try 
			{
				bool defcat;
				defcat = item.GetBoolAttr(
					"ft_bdcat_10",
					"ft_bdcat_10_is_default_category");

				if (defcat)
					return false;

				if (BDCat.HasDisplayableItems(item))
					return false;

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}
	}

	public class FTCanRemoveHelper : CanRemoveHelper
	{
		protected FTCanRemoveHelper()
		{
		}

		/// <summary>
		/// Same checks as cut, without exception handling.
		/// </summary>
		public static bool ft_bdcat_10(Item item)
		{
			bool defcat;
			defcat = item.GetBoolAttr(
				"ft_bdcat_10",
				"ft_bdcat_10_is_default_category");

			if (defcat)
				return false;

			if (BDCat.HasDisplayableItems(item))
				return false;

			return true;
		}
	}

	///////////////////////////////////

	public class FTDisplayableHelper : DisplayableHelper
	{
		/// <summary>
		/// Adds nothing to DisplayableHelper.
		/// </summary>
		protected FTDisplayableHelper()
		{
		}
	}

	///////////////////////////////////


	public class FTPasteHelper : PasteHelper
	{
		protected FTPasteHelper()
		{
		}

		/// <summary>
		/// Delegates to the base-class routine; an exception becomes false.
		/// </summary>
		public static bool t_metakeys_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				return t_metakeys_10_base(root, items, orig_item, deep);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Delegates to the base-class contact routine in the same way.
		/// </summary>
		public static bool t_contact_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				return t_contact_10_base(root, items, orig_item, deep);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public static bool ft_daybreak_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				if (!CheckParams(root, items, orig_item, deep))
					return false;

				// only params checking for now

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public static bool ft_banner_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				if (!CheckParams(root, items, orig_item, deep))
					return false;

				// only params checking for now

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Prepares a pasted schedule. BumpName rewrites the name in deep, and a false result
		/// aborts. The Id is then cleared, and the entry list is rebuilt with new entries. If the
		/// original has no entries, deep keeps whatever entry list it already had.
		/// </summary>
		public static bool ft_schedule_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				if (!CheckParams(root, items, orig_item, deep))
					return false;

				if (!UtilMisc.BumpName(items, deep, "ft_schedule_10", "ft_schedule_10_name"))
					return false;

				// Cleared so the duplicate's attributes do not carry the original's Id value.
				deep.Set("ft_schedule_10", "ft_schedule_10_Id", null);

				// clone embedded schedule entries

				ArrayList entries = SkedUtil.GetEntries(orig_item);
				if (entries == null || entries.Count < 1)
					return true;

				// Initial capacity only; entries that are skipped below make the new list shorter
				// than the original.
				ArrayList newents = new ArrayList(entries.Count);

				// Entries missing from the store or without an attached item are dropped. Each one
				// kept becomes a new entry that points at the same attached item and keeps its
				// original index.
				foreach (string guid in entries)
				{
					Item entry;
					entry = items.GetItem(guid);
					if (entry == null)
						continue;

					int idx;
					idx = SkedEntryUtil.GetEntryIdx(entry);

					Item attached;
					attached = SkedEntryUtil.GetAttachedItem(entry);
					if (attached == null)
						continue;

					// note that shallow vs deep clone of attached item will be
					// handled by the Object Mode selection, as expected
					
					// note that we set the object mode when we clone the sked,
					// if 'the cloned sked has the cloned items'

					Item newent;
					newent = SkedEntryUtil.NewEntry(
						items, 
						root, 
						attached, 
						idx);
					
					newents.Add(newent.GUID);
				}

				// Replaces the copied GUID list with the GUIDs of the new entries, so the original
				// and the duplicate do not share entry items.
				deep.Set("ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries", newents);

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Clears the Id and writes the original's itembag list into deep, so the copy lists the
		/// same linked items rather than new ones.
		/// </summary>
		public static bool ft_bdsheet_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				if (!CheckParams(root, items, orig_item, deep))
					return false;

				deep.Set("ft_bdsheet_10", "ft_bdsheet_10_Id", null);

				// clone embedded link list 

				ArrayList sheetitems;
				sheetitems = orig_item.GetList(
					"ft_bdsheet_10",
					"ft_bdsheet_10_list_sheet_10_itembag");

				if (sheetitems == null || sheetitems.Count < 1)
					return true;

				// note that shallow vs deep clone of attached item will be
				// handled by the Object Mode selection, as expected
				
				// note that we set the object mode when we clone the itembag,
				// if 'the cloned bdsheet has the cloned items'
				
				deep.Set("ft_bdsheet_10", "ft_bdsheet_10_list_sheet_10_itembag", sheetitems);
				
				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public static bool ft_schedule_entry_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				// Pasting a schedule entry on the grid breaks the schedule,
				// and pasting into an empty schedule breaks the program,
				// so schedule entries are never pasted.

				return false;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// A default category is refused with a logged warning; any other category has its
		/// ft_bdcat_10_category value bumped.
		/// </summary>
		public static bool ft_bdcat_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				if (!CheckParams(root, items, orig_item, deep))
					return false;

				if (orig_item.GetBoolAttr("ft_bdcat_10", "ft_bdcat_10_is_default_category"))
				{
					Diag.LogWarning("Attempt to duplicate default category");
					return false;
				}

				// get the name from the deephash of the user's input

				if (!UtilMisc.BumpName(items, deep, "ft_bdcat_10", "ft_bdcat_10_category"))
					return false;

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// After bumping the name, the usertag is replaced by UtilMisc.FindNextNumber, which is
		/// given the parent-category attribute and its value. A non-string usertag makes the cast
		/// throw, which is caught and returns false.
		/// </summary>
		public static bool ft_bdi_10(
			AppRoot root,
			IDataStore items,
			Item orig_item,
			DeepHash deep)
		{
			try 
			{
				if (!CheckParams(root, items, orig_item, deep))
					return false;

				if (!UtilMisc.BumpName(items, deep, "ft_bdi_10", "ft_bdi_10_name"))
					return false;

				// also make a convenience attempt to increment the usertag

				string usertag;
				usertag =(string) deep.Get(
					"ft_bdi_10", 
					"ft_bdi_10_usertag");

				object superguid;
				superguid = deep.Get(
					"ft_bdi_10", 
					"guid_bdi_10_parentcat");

				string newusertag;
				newusertag = UtilMisc.FindNextNumber(
					usertag, 
					items, 
					"ft_bdi_10", 
					"ft_bdi_10_usertag", 
					"guid_bdi_10_parentcat", 
					superguid);

				deep.Set("ft_bdi_10", "ft_bdi_10_usertag", newusertag);

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}


		/// <summary>
		/// Walks the selected GUIDs. Schedule entries are skipped. A bdsheet, daybreak or banner
		/// item flagged Removed is restored by clearing the flag instead of being duplicated. Other
		/// items of those types are duplicated: their attributes are copied, run through Invoke,
		/// and passed to NewItemFromDeepHash. It returns true once the loop ends, even if some
		/// items were skipped or failed.
		/// </summary>
		public static bool PasteScheduleEntrySel(
			ViewMgrBase viewmgr,
			ItemSel sel,
			int idx)
		{
			try 
			{
				// A negative idx is clamped to 0.
				if (idx < 0)
					idx = 0;

				if (viewmgr == null)
					return false;

				if (sel == null)
					return false;

				if (sel.HasNoSel)
					return false;

				string[] loclist;
				loclist = sel.CurSel();
				if (loclist == null || loclist.Length < 1)
					return false;

				foreach (string s in loclist)
				{
					// special handling needed for these types, as we deep clone
					// attached sked entries

					Item src;
					src = viewmgr.UserItems.GetItem(s);
					if (src == null)
						continue;

					switch (src.ItemType)
					{
						case "ft_schedule_entry_10":
						{
							break;
						}

						case "ft_bdsheet_10":
						case "ft_daybreak_10":
						case "ft_banner_10":
						{
							if (src.Removed)
							{
								src.Removed = false;
								break;
							}

							DeepHash dupparams;
							dupparams = src.CopyAttrs();

							bool success;
							// Invoke takes the same arguments as the per-type methods above; a
							// false result leaves this source without a duplicate.
							success = Invoke(viewmgr.Root, viewmgr.UserItems, src, dupparams);
							if (!success)
								break;

							src = viewmgr.UserItems.NewItemFromDeepHash(dupparams);

							break;
						}
					}
				}

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}
	}

	///////////////////////////////////

	public class BackMapping
	{
		protected BackMapping()
		{
		}

		/// <summary>
		/// Stores the data store's back-link table under cachekey. On a null reply nothing is
		/// written, so any earlier entry under that key stays.
		/// </summary>
		public static void CalcBackLinks(
			Hash cache,
			IDataStore items,
			string cachekey,
			string container_type,
			string str_link)
		{
			try 
			{
				if (cache == null)
					return;

				if (items == null)
					return;

				if (cachekey == null || cachekey.Length < 1)
					return;

				DeepHash replydeep;
				replydeep = items.CalcBackLinks(container_type, str_link);
				if (replydeep == null)
				{
					// error message should already be in DataCommand
					return;
				}

				cache.SafeSetObj(cachekey, replydeep);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Same as above, but container_guids are passed to the store along with the type.
		/// </summary>
		public static void CalcBackLinks(
			Hash cache,
			IDataStore items,
			string cachekey,
			string container_type,
			ArrayList container_guids,
			string str_link)
		{
			try 
			{
				if (cache == null)
					return;

				if (items == null)
					return;

				if (cachekey == null || cachekey.Length < 1)
					return;

				DeepHash replydeep;
				replydeep = items.CalcBackLinks(
					container_type, 
					container_guids,
					str_link);

				if (replydeep == null)
				{
					// error message should already be in DataCommand
					return;
				}

				cache.SafeSetObj(cachekey, replydeep);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Same caching pattern, using the store's back-list calculation for a list relation.
		/// </summary>
		public static void CalcBackList(
			Hash cache,
			IDataStore items,
			string cachekey,
			string container_type,
			string list_rel)
		{
			try 
			{
				if (cache == null)
					return;

				if (items == null)
					return;

				if (cachekey == null || cachekey.Length < 1)
					return;

				DeepHash replydeep;
				replydeep = items.CalcBackList(container_type, list_rel);
				if (replydeep == null)
					return;

				cache.SafeSetObj(cachekey, replydeep);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void CalcBackList(
			Hash cache,
			IDataStore items,
			string cachekey,
			string container_type,
			ArrayList container_guids,
			string list_rel)
		{
			try 
			{
				if (cache == null)
					return;

				if (items == null)
					return;

				if (cachekey == null || cachekey.Length < 1)
					return;

				DeepHash replydeep;
				replydeep = items.CalcBackList(
					container_type, 
					container_guids,
					list_rel);

				if (replydeep == null)
					return;

				cache.SafeSetObj(cachekey, replydeep);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// True means the cache or the store is null and the caller should not go on.
		/// </summary>
		public static bool BadParams(Hash cache, IDataStore items)
		{
			try 
			{
				if (cache == null)
					return true;

				if (items == null)
					return true;

				return false;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return true;
			}
		}

		/// <summary>
		/// The Item overloads read item.GUID; a null item throws, and that is caught and gives the
		/// same default as a missing value.
		/// </summary>
		protected static int GetIntVal(Hash cache, Item item, string key)
		{
			try 
			{
				return GetIntVal(cache, item.GUID, key);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return 0;
			}
		}

		/// <summary>
		/// Missing and non-int values both give 0, so a stored 0 cannot be told apart from no
		/// entry. A boxed long 5, for example, fails the int test and yields 0.
		/// </summary>
		protected static int GetIntVal(Hash cache, string guid, string key)
		{
			try 
			{
				object val;
				val = GetVal(cache, guid, key);
				if (val == null)
					return 0;

				if (!(val is int))
					return 0;

				return (int) val;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return 0;
			}
		}

		protected static decimal GetDecimalVal(Hash cache, Item item, string key)
		{
			try 
			{
				return GetDecimalVal(cache, item.GUID, key);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return new decimal(0);
			}
		}

		/// <summary>
		/// Same rule for decimal: a stored double 1.5 is not a decimal and yields 0.
		/// </summary>
		protected static decimal GetDecimalVal(Hash cache, string guid, string key)
		{
			try 
			{
				object val;
				val = GetVal(cache, guid, key);
				if (val == null)
					return new decimal(0);

				if (!(val is decimal))
					return new decimal(0);

				return (decimal) val;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return new decimal(0);
			}
		}

		protected static string GetStringVal(Hash cache, Item item, string key)
		{
			try 
			{
				return GetStringVal(cache, item.GUID, key);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// A value that is not a string yields null through the as cast.
		/// </summary>
		protected static string GetStringVal(Hash cache, string guid, string key)
		{
			try 
			{
				return GetVal(cache, guid, key) as string;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		protected static object GetVal(Hash cache, Item item, string key)
		{
			try 
			{
				return GetVal(cache, item.GUID, key);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Cache layout: cache[guid] holds an inner Hash, and inner[key] holds the value. A missing
		/// GUID or a non-Hash entry gives null.
		/// </summary>
		protected static object GetVal(Hash cache, string guid, string key)
		{
			try 
			{
				if (!cache.Contains(guid))
					return null;

				Hash u;
				u = cache.SafeGetObj(guid) as Hash;
				if (u == null)
					return null;

				return u.SafeGetObj(key);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		protected static void SetVal(Hash cache, Item item, string key, object val)
		{
			try 
			{
				// assume caller has validated everything

				SetVal(cache, item.GUID, key, val);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Creates the inner Hash the first time a GUID is written. If the GUID already maps to
		/// something that is not a Hash, a warning is logged and the write is dropped.
		/// </summary>
		protected static void SetVal(Hash cache, string guid, string key, object val)
		{
			try 
			{
				Hash u;
				u = null;
				if (!cache.Contains(guid)) 
				{
					u = new Hash();
					cache.SafeSetObj(guid, u);
				}
				else 
				{
					u = cache.SafeGetObj(guid) as Hash;
				}

				if (u == null) 
				{
					Diag.LogWarning("Expected non-null hash in BackMapping.SetVal");
					return;
				}
				
				u.SafeSetObj(key, val);
			}	
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// The BadParams overloads chain: each calls the next-shorter one, then checks its own
		/// extra item, and any null gives true.
		/// </summary>
		protected static bool BadParams(Hash cache, IDataStore items, Item item1)
		{
			try 
			{
				if (BadParams(cache, items))
					return true;

				if (item1 == null)
					return true;

				return false;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return true;
			}
		}

		protected static bool BadParams(Hash cache, IDataStore items, Item item1, Item item2)
		{
			try 
			{
				if (BadParams(cache, items, item1))
					return true;

				if (item2 == null)
					return true;

				return false;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return true;
			}
		}

		protected static bool BadParams(Hash cache, IDataStore items, Item item1, Item item2, Item item3)
		{
			try 
			{
				if (BadParams(cache, items, item1, item2))
					return true;

				if (item3 == null)
					return true;

				return false;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return true;
			}
		}

		protected static bool BadParams(Hash cache, IDataStore items, Item item1, Item item2, Item item3, Item item4)
		{
			try 
			{
				if (BadParams(cache, items, item1, item2, item3))
					return true;

				if (item4 == null)
					return true;

				return false;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return true;
			}
		}
	}
}

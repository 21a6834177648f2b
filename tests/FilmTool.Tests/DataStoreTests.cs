/*
 * Tests the program's item store through a fresh TestStore in each test: it makes items from
 * DeepHash tables, keeps ordered GUID lists on sheet items, maps lists and links back to the items
 * that use them, purges removed items, raises change events, files meta keys, and saves into a
 * DocStore for a second store to load. The small builders at the top make the contacts, linked
 * items and sheets the tests work on, so no two tests share a store. The purge helper class is the
 * only shared state; the purge test swaps it and puts it back. Saving and loading depend on call
 * order: Prep ties a store to a DocStore's events before NewDocument and PreSaveEvent run, and a
 * loading store is prepped before its XML is set and PostLoadEvent fires.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using Galdero.Util;
using Galdero.Util.Doc;
using Xunit;

namespace FilmTool.Tests
{
	public class DataStoreTests
	{
		/// <summary>
		/// The sheet table name and its item-bag list column, passed together to every list call
		/// below.
		/// </summary>
		const string Sheet = "ft_bdsheet_10", Bag = "ft_bdsheet_10_list_sheet_10_itembag";

		// A purge helper without a method for any item type lets every item go.
		class PurgeAnything : CanPurgeHelper
		{
			/// <summary>
			/// Reads the base class's HelperClass from inside a subclass, so the purge test can
			/// restore whatever class was in place.
			/// </summary>
			public static Type Current { get { return HelperClass; } }
		}

		/// <summary>
		/// Builds an ft_bdi_10 item with a name and a primary-contact link column; a null contact
		/// passes null for the link.
		/// </summary>
		static Item Bdi(IDataStore items, string name, Item contact)
		{
			DeepHash d = new DeepHash();
			d.Set("t_common_10", "t_common_10_item_type", "ft_bdi_10");
			d.Set("ft_bdi_10", "ft_bdi_10_name", name);
			d.Set("ft_bdi_10", "guid_bdi_10_primarycontact", contact == null ? null : contact.GUID);
			return items.NewItemFromDeepHash(d);
		}

		// A sheet whose item bag is given in the DeepHash, as BreakdownItem/Helpers build them (GUIDs or Items).
		static Item NewSheet(IDataStore items, string scenes, IList bag)
		{
			DeepHash d = new DeepHash();
			d.Set("t_common_10", "t_common_10_item_type", Sheet);
			d.Set(Sheet, "ft_bdsheet_10_scenes", scenes);
			d.Set(Sheet, "ft_bdsheet_10_Id", null);
			// The bag is set only when given, so a null bag leaves the sheet with an empty list.
			if (bag != null) d.Set(Sheet, Bag, bag);
			return items.NewItemFromDeepHash(d);
		}

		/// <summary>
		/// Returns the bag as a string array, so asserts can compare it with GUID arrays directly.
		/// </summary>
		static string[] L(Item sheet) { return (string[]) sheet.GetList(Sheet, Bag).ToArray(typeof(string)); }

		[Fact]
		public void NewItemFromDeepHashGivesAnItemWithItsRowsAttributesAndList()
		{
			TestStore items = TestStore.New();
			Item pat = TestStore.Contact(items, "Pat");
			Item lamp = Bdi(items, "Lamp", pat);
			// The bag mixes an Item and a GUID; L(sheet) below expects both back as GUIDs in the
			// given order, lamp first.
			Item sheet = NewSheet(items, "12", new ArrayList { lamp, pat.GUID });

			Assert.Equal(3, items.Count);
			Assert.Equal("ft_bdi_10", lamp.ItemType);
			Assert.True(lamp.HasTableEntry("ft_bdi_10"));
			Assert.False(lamp.HasTableEntry("t_contact_10"));
			Assert.Equal("Lamp", lamp.GetStringAttr("ft_bdi_10", "ft_bdi_10_name"));
			Assert.Same(pat, lamp.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact"));
			Assert.Same(lamp, items.GetItem(lamp.GUID));
			Assert.Equal(new[] { lamp.GUID, pat.GUID }, L(sheet));
			Assert.Equal(new ArrayList { sheet.GUID }, items.FindItems_ByTable(Sheet));
			// The link column can be searched by the contact's GUID; counting a name nobody has
			// gives 0.
			Assert.Equal(lamp.GUID, items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdi_10", "guid_bdi_10_primarycontact", pat.GUID));
			Assert.Equal(0, items.AttrKeyValCount("ft_bdi_10", "ft_bdi_10_name", "Lime"));
			Assert.Equal("ft_bdi_10", items.TableNameFromKeyCol("guid_bdi_10_primarycontact"));

			// An item type whose table the hash leaves out still gets its row there.
			DeepHash bare = new DeepHash();
			bare.Set("t_common_10", "t_common_10_item_type", "ft_schedule_10");
			Item sked = items.NewItemFromDeepHash(bare);
			Assert.Equal(new ArrayList { sked.GUID }, items.FindItems_ByTable("ft_schedule_10"));

			// Setting an attribute in a table the item has no row in yet gives it one; nulls are refused.
			pat.SetAttr("ft_bdi_10", "ft_bdi_10_name", "Pat's kit");
			Assert.Equal("Pat's kit", items.GetStringAttr(pat.GUID, "ft_bdi_10", "ft_bdi_10_name"));
			pat.SetAttr("t_contact_10", "t_contact_10_dispname", null);
			Assert.Equal("Pat", pat.GetStringAttr("t_contact_10", "t_contact_10_dispname"));
			// An unset bool attribute reads as false and also equals null.
			Assert.False(pat.GetBoolAttr("t_contact_10", "t_contact_10_requires_chaperone"));
			Assert.True(pat.AttrEquals("t_contact_10", "t_contact_10_requires_chaperone", null));
			pat.SetAttr("t_contact_10", "t_contact_10_requires_chaperone", true);
			Assert.True(pat.GetBoolAttr("t_contact_10", "t_contact_10_requires_chaperone"));
			Assert.Equal(typeof(bool), items.GetAttrType("t_contact_10", "t_contact_10_requires_chaperone"));

			// A copy (CopyAttrs then NewItemFromDeepHash, as pasting does) is a new item with the same attributes.
			Item copy = items.NewItemFromDeepHash(sheet.CopyAttrs());
			Assert.NotEqual(sheet.GUID, copy.GUID);
			Assert.Equal("12", copy.GetStringAttr(Sheet, "ft_bdsheet_10_scenes"));
			Assert.Empty(L(copy));
			Assert.Equal(2, L(sheet).Length);
		}

		[Fact]
		public void ListsKeepTheirOrderAndRefuseDuplicatesWhenAsked()
		{
			TestStore items = TestStore.New();
			string a = TestStore.Contact(items, "A").GUID, b = TestStore.Contact(items, "B").GUID, c = TestStore.Contact(items, "C").GUID;
			Item sheet = NewSheet(items, "1", null), other = NewSheet(items, "2", new[] { c });

			// Traced: [c, a], then a with the no-duplicates flag is skipped and b is appended,
			// giving [c, a, b].
			sheet.AddToList(Sheet, Bag, new[] { c, a });
			sheet.AddToList(Sheet, Bag, a, true);
			sheet.AddToList(Sheet, Bag, b, true);
			Assert.Equal(new[] { c, a, b }, L(sheet));
			Assert.True(sheet.ListContains(Sheet, Bag, b));
			Assert.False(other.ListContains(Sheet, Bag, b));

			sheet.AddToList(Sheet, Bag, c, false);
			Assert.Equal(new[] { c, a, b, c }, L(sheet));
			// With false only the first c goes: [c, a, b, c] becomes [a, b, c].
			sheet.RemoveFromList(Sheet, Bag, c, false);
			Assert.Equal(new[] { a, b, c }, L(sheet));
			sheet.AddToList(Sheet, Bag, a, false);
			sheet.AddToList(Sheet, Bag, b, false);
			Assert.Equal(new[] { a, b, c, a, b }, L(sheet));
			// ListCleanDupes keeps each GUID's first place: [a, b, c, a, b] becomes [a, b, c].
			items.ListCleanDupes(sheet.GUID, Sheet, Bag);
			Assert.Equal(new[] { a, b, c }, L(sheet));
			sheet.AddToList(Sheet, Bag, a, false);
			// With true every a goes: [a, b, c, a] becomes [b, c].
			sheet.RemoveFromList(Sheet, Bag, a, true);
			Assert.Equal(new[] { b, c }, L(sheet));

			sheet.SetList(Sheet, Bag, new[] { c, a, b }, true);
			Assert.Equal(new[] { c, a, b }, L(sheet));
			// Without the flag a list of the same members in another order leaves the stored order
			// [c, a, b] as it was.
			sheet.SetList(Sheet, Bag, new[] { b, a, c });
			Assert.Equal(new[] { c, a, b }, L(sheet));
			sheet.ClearList(Sheet, Bag);
			Assert.Empty(L(sheet));
			// Clearing one sheet's list leaves the other sheet's list untouched.
			Assert.Equal(new[] { c }, L(other));
		}

		[Fact]
		public void BackMappingsFollowLinksAndListsAndTheCacheFollowsChanges()
		{
			TestStore items = TestStore.New();
			Item pat = TestStore.Contact(items, "Pat");
			Item lamp = Bdi(items, "Lamp", pat), rope = Bdi(items, "Rope", pat);
			Item s1 = NewSheet(items, "1", new[] { lamp.GUID }), s2 = NewSheet(items, "2", new[] { lamp.GUID, rope.GUID });

			// Pat is linked from lamp and rope, so the back links under pat's GUID hold 2 entries.
			DeepHash links = items.CalcBackLinks("ft_bdi_10", "guid_bdi_10_primarycontact");
			Assert.Equal(2, links.GetSubKeys(pat.GUID).Count);
			// Limited to s2, so s1 never shows up under lamp even though it lists it.
			DeepHash some = items.CalcBackList(Sheet, new ArrayList { s2.GUID }, Bag);
			Assert.False(some.GetSubKeys(lamp.GUID).Contains(s1.GUID));
			Assert.True(some.GetSubKeys(rope.GUID).Contains(s2.GUID));

			string[] back = items.FindCachedBackMappings(lamp, Sheet, Bag);
			// The order of cached back mappings is not part of the contract, so both arrays are
			// sorted before comparing.
			Array.Sort(back);
			string[] both = { s1.GUID, s2.GUID };
			Array.Sort(both);
			Assert.Equal(both, back);
			s1.RemoveFromList(Sheet, Bag, lamp.GUID, true);
			Assert.Equal(new[] { s2.GUID }, items.FindCachedBackMappings(lamp, Sheet, Bag));
			// An item in no bag gives null, not an empty array.
			Assert.Null(items.FindCachedBackMappings(pat, Sheet, Bag));
			// Pat has no sheet row and yields nothing, so two GUIDs give the one value "2".
			Assert.Equal(new[] { "2" }, items.StringAttrValsFromGuids(new[] { s2.GUID, pat.GUID }, Sheet, "ft_bdsheet_10_scenes"));
		}

		[Fact]
		public void PurgeRemovesTheRemovedItemsRowsAndEveryReferenceToIt()
		{
			// The helper class is shared by every store: the one in place before is put back.
			Type before = PurgeAnything.Current;
			CanPurgeHelper.SetHelperClass(typeof(PurgeAnything));
			try
			{
				TestStore items = TestStore.New();
				Item pat = TestStore.Contact(items, "Pat");
				Item lamp = Bdi(items, "Lamp", pat);
				Item sheet = NewSheet(items, "1", new[] { pat.GUID, lamp.GUID, pat.GUID });
				// Held so the bag's rows can be counted after the sheet itself is purged.
				DataTable bag = items.RawDS.Tables["list_sheet_10_itembag"];

				// Purge leaves an item that is not marked Removed in place.
				pat.Purge();
				Assert.NotNull(items.GetItem(pat.GUID));

				pat.Removed = true;
				pat.Purge();
				Assert.Null(items.GetItem(pat.GUID));
				Assert.False(items.Exists(pat.GUID));
				Assert.Equal(0, items.TableCount("t_contact_10"));
				Assert.Null(lamp.GetAttr("ft_bdi_10", "guid_bdi_10_primarycontact"));
				// Both pat entries leave the bag [pat, lamp, pat], and lamp's link to pat is
				// cleared.
				Assert.Equal(new[] { lamp.GUID }, L(sheet));

				sheet.Removed = true;
				// Purging by table removes the sheet's row and all its bag rows, leaving lamp as
				// the only item.
				items.PurgeRemovedItems(Sheet);
				Assert.Equal(0, items.TableCount(Sheet));
				Assert.Equal(0, bag.Rows.Count);
				Assert.Equal(new[] { lamp.GUID }, items.GimmeAllTheGuidsAsArr());
			}
			finally { CanPurgeHelper.SetHelperClass(before); }
		}

		[Fact]
		public void ItemEventsFireOnChangesUnlessBlocked()
		{
			TestStore items = TestStore.New();
			ArrayList seen = new ArrayList();
			items.Events.ItemChanged += delegate(Item item, string key, string val) { seen.Add(item.GUID + " " + key + "=" + val); };
			Item pat = TestStore.Contact(items, "Pat");
			Item sheet = NewSheet(items, "1", null);
			// Making an item reports one event, for its item type.
			Assert.Equal(new ArrayList { pat.GUID + " t_common_10_item_type=t_contact_10", sheet.GUID + " t_common_10_item_type=" + Sheet }, seen);

			seen.Clear();
			pat.SetAttr("t_contact_10", "t_contact_10_dispname", "Pat B");
			pat.Removed = true;
			sheet.AddToList(Sheet, Bag, pat.GUID, true);
			sheet.AddToList(Sheet, Bag, pat.GUID, true);
			// Setting Removed reports isremoved=True; the first add reports the bag key with an
			// empty value, and the duplicate add reports nothing.
			Assert.Equal(new ArrayList { pat.GUID + " t_contact_10_dispname=Pat B", pat.GUID + " t_common_10_isremoved=True", sheet.GUID + " " + Bag + "=" }, seen);

			seen.Clear();
			items.BlockItemEvents = true;
			pat.SetAttr("t_contact_10", "t_contact_10_dispname", "Pat C");
			sheet.ClearList(Sheet, Bag);
			TestStore.Contact(items, "Lee");
			// While blocked, neither setting, clearing nor making an item reports anything.
			Assert.Empty(seen);
		}

		[Fact]
		public void MetaKeysAreItemsFoundByKeyAndRelatedTable()
		{
			TestStore items = TestStore.New();
			Item pat = TestStore.Contact(items, "Pat");
			items.SetMeta("ft_10_show_title", "Night Shoot", "ft_showinfo_10");
			// A second SetMeta on the same key replaces the value; the key is still listed once,
			// in the order keys were first set.
			items.SetMeta("ft_10_show_title", "Day Shoot", "ft_showinfo_10");
			items.SetMeta("ft_10_producer", pat.GUID, "ft_showinfo_10");
			items.SetMeta("t_10_meta_originator", "key", "t_common_10");

			Assert.Equal(new[] { "ft_10_show_title", "ft_10_producer" }, items.GetMetaKeys("ft_showinfo_10"));
			Assert.Equal("Day Shoot", items.GetMetaString("ft_10_show_title", "ft_showinfo_10"));
			Assert.Same(pat, items.GetMetaLink("ft_10_producer", "ft_showinfo_10"));
			Assert.Equal("t_metakeys_10", items.GetMetaAsItem("ft_10_show_title", "ft_showinfo_10").ItemType);
			// Meta keys are filed per related table, so the same key under t_common_10 is absent
			// and reads as null.
			Assert.False(items.HasMeta("ft_10_show_title", "t_common_10"));
			Assert.Null(items.GetMetaString("ft_10_show_title", "t_common_10"));
			Assert.Equal(2, items.GetMetasAsItems("ft_showinfo_10").Count);
		}

		[Fact]
		public void SavingIntoTheDocumentAndLoadingBackGivesTheSameItems()
		{
			TestStore items = TestStore.New();
			Item pat = TestStore.Contact(items, "Pat");
			pat.SetAttr("t_contact_10", "t_contact_10_requires_chaperone", true);
			Item lamp = Bdi(items, "Lamp", pat), rope = Bdi(items, "Rope", null);
			Item sheet = NewSheet(items, "12A", new[] { rope.GUID, lamp.GUID, rope.GUID });
			DateTime start = new DateTime(2024, 5, 6, 7, 30, 0);
			DeepHash d = new DeepHash();
			d.Set("t_common_10", "t_common_10_item_type", "ft_schedule_10");
			d.Set("ft_schedule_10", "ft_schedule_10_start_date", start);
			Item sked = items.NewItemFromDeepHash(d);
			lamp.Removed = true;
			items.SetMeta("ft_10_show_title", "Night Shoot", "ft_showinfo_10");

			DocStore saved = new DocStore(DocType.t_regular);
			DocStoreEvents saving = new DocStoreEvents(saved);
			// Prep must come before PreSaveEvent, or the items are not written into the document.
			items.Prep(saving);
			saved.NewDocument();
			saving.PreSaveEvent();
			// The whole store goes into a single items part.
			Assert.Equal(1, saved.FindParts(DocParts.t_items).Count);

			DocStore loaded = new DocStore(DocType.t_regular);
			DocStoreEvents loading = new DocStoreEvents(loaded);
			TestStore back = new TestStore();
			back.Prep(loading);
			loaded.XMLDoc = new XmlDocument();
			// The loading store reads the saved XML through a new XmlDocument, so the two stores
			// share no nodes.
			loaded.XMLDoc.LoadXml(saved.XMLDoc.OuterXml);
			loading.PostLoadEvent();

			Assert.Equal(items.Count, back.Count);
			Assert.Equal(items.GimmeAllTheGuidsAsArr(), back.GimmeAllTheGuidsAsArr());
			// Every column of every table is compared by value, so bools and DateTimes must come
			// back with their types, not as text.
			foreach (string guid in items.GimmeAllTheGuidsAsArr())
			{
				IDictionaryEnumerator tables = items.GetItemFull(guid).GetDictEnumerator();
				while (tables.MoveNext())
					foreach (DictionaryEntry col in (Hash) tables.Value)
						Assert.Equal(col.Value, back.GetAttr(guid, (string) tables.Key, (string) col.Key));
			}
			Item sheet2 = back.GetItem(sheet.GUID);
			// List order and duplicate entries survive the round trip.
			Assert.Equal(new[] { rope.GUID, lamp.GUID, rope.GUID }, L(sheet2));
			Assert.True(back.GetItem(lamp.GUID).Removed);
			Assert.False(back.GetItem(rope.GUID).Removed);
			DateTime got;
			Assert.True(back.GetDateTimeAttr(sked.GUID, "ft_schedule_10", "ft_schedule_10_start_date", out got));
			Assert.Equal(start, got);
			Assert.Equal("Night Shoot", back.GetMetaString("ft_10_show_title", "ft_showinfo_10"));
			Assert.Same(back.GetItem(pat.GUID), back.GetItem(lamp.GUID).GetLink("ft_bdi_10", "guid_bdi_10_primarycontact"));

			// The loaded store goes on working: its lists take new entries after the loaded ones.
			sheet2.AddToList(Sheet, Bag, pat.GUID, true);
			Assert.Equal(new[] { rope.GUID, lamp.GUID, rope.GUID, pat.GUID }, L(sheet2));

			// A load that fails keeps the items; a cleared store (the config document at exit) writes no items
			// part, and after a failed load it is an empty store that takes new items.
			loading.LoadFallbackEvent();
			// A fallback after a good load leaves the loaded items in place.
			Assert.Equal(items.Count, back.Count);
			back.ClearDS();
			Assert.True(back.Empty);
			loaded.NewDocument();
			loading.PreSaveEvent();
			// A cleared store writes no items part at all, rather than an empty one.
			Assert.Equal(0, loaded.FindParts(DocParts.t_items).Count);
			loading.LoadFallbackEvent();
			// After the fallback the empty store still takes a new item.
			Assert.NotNull(TestStore.Contact(back, "Lee"));
		}
	}
}

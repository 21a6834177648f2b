using System;
using System.Collections;
using System.Data;
using System.Xml;

using Galdero.Util.Doc;

namespace Galdero.Util {
	///<summary>
	///   The document's item store, kept in a DataSet that CreateDS makes (FTDataStore puts the
	///   typed schema there). An item is a GUID with a row in the common table, keyed by
	///   guid_common_10_primkey, and a row in each item-type table it belongs to, keyed by
	///   guid_common_10_fkey; its attributes are the columns of those rows. Row holds the
	///   per-row helpers.
	///</summary>
	///<remarks>
	///   A list of child GUIDs is the DataRelation named by the relation key (for example
	///   ft_bdsheet_10_list_sheet_10_itembag): it hangs off the owner's row in the owner's table,
	///   and its child table holds one row per listed GUID, in list order, in the child column
	///   whose name starts with "guid_". Meta keys are items of type t_metakeys_10.
	///</remarks>
	public class DataStore : IDataStore {
		public const string CommonTableName = "t_common_10";
		public const string CommonPrimKey = "guid_common_10_primkey";
		public const string CommonFKey = "guid_common_10_fkey";
		protected const string MetaTable = "t_metakeys_10";
		protected const string MetaKey = "t_metakeys_10_key";
		protected const string MetaValue = "t_metakeys_10_value";
		protected const string MetaRelated = "t_metakeys_10_related_table";

		private AppRoot _root;
		private DataSet _ds;
		private ItemEvents _events = new ItemEvents();
		private bool _blockevents;
		// Items handed out so far, by GUID, so each keeps its props between calls.
		private Hashtable _items = new Hashtable();
		// Back-list mappings by table and relation; any list change throws them away.
		private Hashtable _backcache = new Hashtable();

		public DataStore(AppRoot root) {
			_root = root;
		}

		public AppRoot Root {
			get { return _root; }
		}

		protected DataSet DS {
			get { return _ds; }
			set { _ds = value; }
		}

		protected DataTable CommonTable {
			get { return FindTable(CommonTableName); }
		}

		public DataSet RawDS {
			get { return DS; }
		}

		public ItemEvents Events {
			get { return _events; }
		}

		public bool BlockItemEvents {
			get { return _blockevents; }
			set { _blockevents = value; }
		}

		public int Count {
			get {
				DataTable common = CommonTable;
				if (common == null) return 0;
				return common.Rows.Count;
			}
		}

		public bool Empty {
			get { return DS == null || Count < 1; }
		}

		///<summary>
		///   Readies DS: a derived store has put its DataSet there already, otherwise an empty one
		///   is made. Each item table is joined to the common table by GUID and watched, so a
		///   changed attribute fires the item's event.
		///</summary>
		public virtual void CreateDS() {
			try {
				if (DS == null) DS = new DataSet();
				_items.Clear();
				_backcache.Clear();
				DataTable common = CommonTable;
				foreach (DataTable table in DS.Tables) {
					if (!IsItemTable(table)) continue;
					table.ColumnChanged += new DataColumnChangeEventHandler(this.ItemColumnChanged);
					if (common == null || table == common) continue;
					string name = CommonTableName + "_" + table.TableName;
					if (DS.Relations.Contains(name)) continue;
					DS.Relations.Add(new DataRelation(name, common.Columns[CommonPrimKey], table.Columns[CommonFKey], false));
				}
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void ClearDS() {
			DS = null;
			_items.Clear();
			_backcache.Clear();
		}

		///
		/// Tables and rows
		///

		public DataTable FindTable(string strtable) {
			try {
				if (DS == null) return null;
				if (strtable == null || strtable.Length < 1) return null;
				return DS.Tables[strtable];
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   The column holding the item's GUID: the primary key in the common table, the foreign
		///   key everywhere else.
		///</summary>
		public static string FindCommonGuidKey(DataTable table) {
			if (table != null && table.Columns.Contains(CommonPrimKey)) return CommonPrimKey;
			return CommonFKey;
		}

		protected static bool IsItemTable(DataTable table) {
			return table.Columns.Contains(CommonPrimKey) || table.Columns.Contains(CommonFKey);
		}

		///<summary>
		///   The item's common row, or null.
		///</summary>
		public DataRow GetItemRow(string guid) {
			try {
				DataTable common = CommonTable;
				if (common == null || guid == null) return null;
				DataRow row = common.Rows.Find(guid);
				if (Row.Unactive(row)) return null;
				return row;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		public DataRow GetItemRow(string guid, string strtable) {
			return GetItemRow(guid, FindTable(strtable));
		}

		///<summary>
		///   The item's row in the table, or null when it has none there.
		///</summary>
		public DataRow GetItemRow(string guid, DataTable table) {
			try {
				if (table == null) return null;
				if (table == CommonTable) return GetItemRow(guid);
				DataRelation rel = DS.Relations[CommonTableName + "_" + table.TableName];
				if (rel == null) return null;
				DataRow common = GetItemRow(guid);
				if (common == null) return null;
				DataRow[] rows = common.GetChildRows(rel);
				if (rows.Length < 1) return null;
				return rows[0];
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Gives the item a new, empty row in the table.
		///</summary>
		public DataRow LinkTableToCommon(string strtable, string guid) {
			try {
				DataTable table = FindTable(strtable);
				if (table == null) return null;
				if (table == CommonTable) return GetItemRow(guid);
				DataRow row = table.NewRow();
				row[CommonFKey] = guid;
				table.Rows.Add(row);
				return row;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///
		/// Items
		///

		public bool Exists(string guid) {
			return GetItemRow(guid) != null;
		}

		public Item GetItem(string guid) {
			try {
				DataRow row = GetItemRow(guid);
				if (row == null) {
					if (guid != null) _items.Remove(guid);
					return null;
				}
				DataStoreItem item = _items[guid] as DataStoreItem;
				if (item != null && item.CommonRow == row) return item;
				item = new DataStoreItem(this, guid, row);
				_items[guid] = item;
				return item;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		public string[] GimmeAllTheGuidsAsArr() {
			ArrayList guids = FindItems_ByTable(CommonTableName);
			if (guids == null) return null;
			return (string[]) guids.ToArray(typeof(string));
		}

		public bool HasTableEntry(string guid, string strtable) {
			return GetItemRow(guid, strtable) != null;
		}

		///<summary>
		///   Makes a new item from table -> column -> value. Null values are skipped; a value under
		///   a list relation's name (GUIDs or Items) becomes that list. The item always gets a row
		///   in the table named by its item type.
		///</summary>
		public Item NewItemFromDeepHash(DeepHash deep) {
			try {
				DataTable common = CommonTable;
				if (deep == null || common == null) return null;
				string guid = Guid.NewGuid().ToString();
				Hash lists = new Hash();
				DataRow commonrow = common.NewRow();
				commonrow[CommonPrimKey] = guid;
				FillRow(commonrow, deep.GetSubKeys(CommonTableName), lists);
				common.Rows.Add(commonrow);
				IDictionaryEnumerator tables = deep.GetDictEnumerator();
				while (tables.MoveNext()) {
					string strtable = tables.Key as string;
					if (strtable == CommonTableName) continue;
					DataTable table = FindTable(strtable);
					if (table == null) {
						Diag.LogWarning("No table {0} for a new item", strtable);
						continue;
					}
					DataRow row = table.NewRow();
					row[CommonFKey] = guid;
					FillRow(row, tables.Value as Hash, lists);
					table.Rows.Add(row);
				}
				string itemtype = Row.GetStringAttr(commonrow, "t_common_10_item_type");
				if (FindTable(itemtype) != null && !HasTableEntry(guid, itemtype)) LinkTableToCommon(itemtype, guid);
				IDictionaryEnumerator rels = lists.GetDictEnumerator();
				while (rels.MoveNext()) {
					string strrel = (string) rels.Key;
					DataRow parent = GetItemRow(guid, DS.Relations[strrel].ParentTable);
					AddListRows(parent, DS.Relations[strrel], ToGuids(rels.Value));
				}
				_backcache.Clear();
				Item item = GetItem(guid);
				FireItemEvent(item, "t_common_10_item_type", itemtype);
				return item;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		protected void FillRow(DataRow row, Hash vals, Hash lists) {
			if (vals == null) return;
			IDictionaryEnumerator cols = vals.GetDictEnumerator();
			while (cols.MoveNext()) {
				string key = cols.Key as string;
				object val = cols.Value;
				if (key == null || val == null) continue;
				if (DS.Relations.Contains(key)) {
					lists.SafeSetObj(key, val);
				} else if (!row.Table.Columns.Contains(key)) {
					Diag.LogWarning("Attempt to set val for nonexistent key {0}", key);
				} else {
					row[key] = val;
				}
			}
		}

		///<summary>
		///   Every attribute the item has, table -> column -> value; empty columns, the GUID keys
		///   and the lists' auto-numbered keys are left out. Lists are not included.
		///</summary>
		public DeepHash GetItemFull(string guid) {
			try {
				if (GetItemRow(guid) == null) return null;
				DeepHash deep = new DeepHash();
				foreach (DataTable table in DS.Tables) {
					if (!IsItemTable(table)) continue;
					DataRow row = GetItemRow(guid, table);
					if (row == null) continue;
					foreach (DataColumn col in table.Columns) {
						if (col.ColumnName == CommonPrimKey || col.ColumnName == CommonFKey || col.AutoIncrement) continue;
						object val = row[col];
						if (val == DBNull.Value) continue;
						deep.Set(table.TableName, col.ColumnName, val);
					}
				}
				return deep;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Removes the item's rows from every table, with the lists it owns.
		///</summary>
		public void PurgeItem(string guid) {
			try {
				DataRow common = GetItemRow(guid);
				if (common == null) return;
				foreach (DataTable table in DS.Tables) {
					if (table == common.Table || !IsItemTable(table)) continue;
					DataRow row = GetItemRow(guid, table);
					if (row == null) continue;
					foreach (DataRelation rel in table.ChildRelations) {
						foreach (DataRow child in row.GetChildRows(rel)) rel.ChildTable.Rows.Remove(child);
					}
					table.Rows.Remove(row);
				}
				common.Table.Rows.Remove(common);
				_items.Remove(guid);
				_backcache.Clear();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///<summary>
		///   Takes the GUID out of every list and clears every link column (guid_*) that holds it.
		///</summary>
		public void PurgeRefs(string guid) {
			try {
				if (DS == null || guid == null) return;
				foreach (DataRelation rel in DS.Relations) {
					DataColumn col = ListGuidCol(rel);
					if (col == null) continue;
					foreach (DataRow row in rel.ChildTable.Select()) {
						if (guid != row[col] as string) continue;
						DataRow parent = row.GetParentRow(rel);
						rel.ChildTable.Rows.Remove(row);
						if (parent != null) ListChanged(Row.GUID(parent), rel.RelationName);
					}
				}
				foreach (DataTable table in DS.Tables) {
					if (!IsItemTable(table)) continue;
					foreach (DataColumn col in table.Columns) {
						if (!col.ColumnName.StartsWith("guid_")) continue;
						if (col.ColumnName == CommonPrimKey || col.ColumnName == CommonFKey) continue;
						foreach (DataRow row in table.Select()) {
							if (guid == row[col] as string) row[col] = DBNull.Value;
						}
					}
				}
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void PurgeRemovedItems(string strtable) {
			try {
				ArrayList guids = FindItems_ByTable(strtable);
				if (guids == null) return;
				foreach (string guid in guids) {
					Item item = GetItem(guid);
					if (item == null || !item.Removed) continue;
					PurgeRefs(guid);
					PurgeItem(guid);
				}
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///
		/// Attributes
		///

		public void SetAttr(string guid, string strtable, string attrkey, object val) {
			Row.SetAttr(this, strtable, guid, attrkey, val);
		}

		///<summary>
		///   The attribute's value; null when the item, row or column is missing or the value is
		///   empty.
		///</summary>
		public object GetAttr(string guid, string strtable, string attrkey) {
			object o = Row.GetAttr(this, strtable, guid, attrkey);
			if (o == DBNull.Value) return null;
			return o;
		}

		public string GetStringAttr(string guid, string strtable, string subkey) {
			return Row.GetStringAttr(this, strtable, guid, subkey);
		}

		public bool GetBoolAttr(string guid, string strtable, string subkey) {
			object o = GetAttr(guid, strtable, subkey);
			if (!(o is bool)) return false;
			return (bool) o;
		}

		public bool GetDateTimeAttr(string guid, string strtable, string attrkey, out DateTime dt) {
			return Row.GetDateTimeAttr(this, strtable, guid, attrkey, out dt);
		}

		public string GetDateTimeAttrAsShortDateString(AppRoot root, string guid, string strtable, string subkey) {
			return Row.GetDateTimeAttrAsShortDateString(root, this, strtable, guid, subkey);
		}

		public string GetDateTimeAttrAsLongDateString(AppRoot root, string guid, string strtable, string subkey) {
			return Row.GetDateTimeAttrAsLongDateString(root, this, strtable, guid, subkey);
		}

		public Type GetAttrType(string strtable, string attrkey) {
			try {
				DataTable table = FindTable(strtable);
				if (table == null || attrkey == null || !table.Columns.Contains(attrkey)) return null;
				return table.Columns[attrkey].DataType;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		public StringBag GetColsAsStringBag(string strtable) {
			DataTable table = FindTable(strtable);
			if (table == null) return null;
			StringBag bag = new StringBag();
			foreach (DataColumn col in table.Columns) bag.Put(col.ColumnName);
			return bag;
		}

		///<summary>
		///   The first table with a column of that name.
		///</summary>
		public string TableNameFromKeyCol(string key) {
			if (DS == null || key == null) return null;
			foreach (DataTable table in DS.Tables) {
				if (table.Columns.Contains(key)) return table.TableName;
			}
			return null;
		}

		public string[] StringAttrValsFromGuids(string[] guids, string str_table, string str_attrkey) {
			if (guids == null) return null;
			ArrayList vals = new ArrayList();
			foreach (string guid in guids) {
				string val = GetStringAttr(guid, str_table, str_attrkey);
				if (val != null && val.Length > 0) vals.Add(val);
			}
			return (string[]) vals.ToArray(typeof(string));
		}

		public void ResetLang(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo) {
			foreach (DataStoreItem item in _items.Values) item.ResetLang(root, dispinfo);
		}

		///
		/// Finding
		///

		public ArrayList FindItems_ByTable(string strtable) {
			return Row.CommonGUIDListFromTable(FindTable(strtable));
		}

		public int TableCount(string strtable) {
			DataTable table = FindTable(strtable);
			if (table == null) return -1;
			return table.Rows.Count;
		}

		public ArrayList FindItems_ByAttrKey(string strtable, string attrkey) {
			return FindGuids(strtable, attrkey, null, true);
		}

		public ArrayList FindItems_ByAttrKeyVal(string strtable, string attrkey, object val) {
			return FindGuids(strtable, attrkey, val, false);
		}

		public int AttrKeyValCount(string strtable, string attrkey, object val) {
			ArrayList guids = FindItems_ByAttrKeyVal(strtable, attrkey, val);
			if (guids == null) return 0;
			return guids.Count;
		}

		///<summary>
		///   The matching GUIDs as keys of a Hash, each holding hash_default_value.
		///</summary>
		public Hash FindItems_ByAttrKeyVal_HashMarker(string strtable, string strcol, object attrval, object hash_default_value) {
			ArrayList guids = FindItems_ByAttrKeyVal(strtable, strcol, attrval);
			if (guids == null) return null;
			Hash found = new Hash();
			foreach (string guid in guids) found.SafeSetObj(guid, hash_default_value);
			return found;
		}

		///<summary>
		///   The first item whose attribute equals val, or null.
		///</summary>
		public string FindItemGuid_ByUniqueAttrKeyVal(string strtable, string attrkey, object val) {
			ArrayList guids = FindItems_ByAttrKeyVal(strtable, attrkey, val);
			if (guids == null || guids.Count < 1) return null;
			return (string) guids[0];
		}

		///<summary>
		///   GUIDs of the rows whose column equals val, or, with anyval, holds any value. Null when
		///   the table or column is missing.
		///</summary>
		protected ArrayList FindGuids(string strtable, string attrkey, object val, bool anyval) {
			try {
				DataTable table = FindTable(strtable);
				if (table == null || attrkey == null || !table.Columns.Contains(attrkey)) return null;
				DataColumn col = table.Columns[attrkey];
				ArrayList guids = new ArrayList();
				foreach (DataRow row in table.Rows) {
					if (Row.Unactive(row)) continue;
					object o = row[col];
					if (anyval ? o == DBNull.Value : !o.Equals(val)) continue;
					guids.Add(Row.GUID(row));
				}
				return guids;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///
		/// Meta keys
		///

		protected string FindMetaGuid(string key, string related_table) {
			DataTable table = FindTable(MetaTable);
			if (table == null) return null;
			foreach (DataRow row in table.Rows) {
				if (Row.Unactive(row)) continue;
				if (key == row[MetaKey] as string && related_table == row[MetaRelated] as string) return Row.GUID(row);
			}
			return null;
		}

		public bool HasMeta(string key, string related_table) {
			return FindMetaGuid(key, related_table) != null;
		}

		///<summary>
		///   Sets the meta key's value, making the meta item when there is none.
		///</summary>
		public void SetMeta(string key, object val, string related_table) {
			try {
				if (key == null || key.Length < 1 || val == null) return;
				string guid = FindMetaGuid(key, related_table);
				if (guid != null) {
					Row.SetAttr(this, MetaTable, guid, MetaValue, val);
					return;
				}
				DeepHash deep = new DeepHash();
				deep.Set(CommonTableName, "t_common_10_item_type", MetaTable);
				deep.Set(MetaTable, MetaKey, key);
				deep.Set(MetaTable, MetaValue, val);
				deep.Set(MetaTable, MetaRelated, related_table);
				NewItemFromDeepHash(deep);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public string GetMetaString(string key, string related_table) {
			return GetStringAttr(FindMetaGuid(key, related_table), MetaTable, MetaValue);
		}

		///<summary>
		///   The item whose GUID the meta key's value holds.
		///</summary>
		public Item GetMetaLink(string key, string related_table) {
			return GetItem(GetMetaString(key, related_table));
		}

		public Item GetMetaAsItem(string key, string related_table) {
			return GetItem(FindMetaGuid(key, related_table));
		}

		public ArrayList GetMetasAsItemGuids(string related_table) {
			return FindItems_ByAttrKeyVal(MetaTable, MetaRelated, related_table);
		}

		public ArrayList GetMetasAsItems(string related_table) {
			ArrayList guids = GetMetasAsItemGuids(related_table);
			if (guids == null) return null;
			ArrayList items = new ArrayList();
			foreach (string guid in guids) items.Add(GetItem(guid));
			return items;
		}

		public string[] GetMetaKeys(string related_table) {
			ArrayList guids = GetMetasAsItemGuids(related_table);
			if (guids == null) return null;
			string[] keys = new string[guids.Count];
			for (int i = 0; i < keys.Length; i++) keys[i] = GetStringAttr((string) guids[i], MetaTable, MetaKey);
			return keys;
		}

		///
		/// Lists
		///

		///<summary>
		///   The child column holding the listed GUIDs, or null when rel is no list relation.
		///</summary>
		protected DataColumn ListGuidCol(DataRelation rel) {
			if (rel == null || rel.ParentTable == CommonTable) return null;
			foreach (DataColumn col in rel.ChildTable.Columns) {
				if (col.ColumnName.StartsWith("guid_") && Array.IndexOf(rel.ChildColumns, col) < 0) return col;
			}
			return null;
		}

		///<summary>
		///   The list's rows in list order; null when the relation or the owner's row is missing.
		///</summary>
		protected DataRow[] ListRows(string parentguid, string strtable, string strrel, out DataRow parent, out DataRelation rel) {
			parent = null;
			rel = null;
			if (DS == null || strrel == null || !DS.Relations.Contains(strrel)) {
				Diag.LogWarning("No list relation {0}", strrel);
				return null;
			}
			rel = DS.Relations[strrel];
			parent = GetItemRow(parentguid, strtable);
			if (parent == null) return null;
			// Rows under one parent come back in the order they were added, which is the list's
			// order.
			return parent.GetChildRows(rel);
		}

		protected void AddListRows(DataRow parent, DataRelation rel, ICollection guids) {
			DataColumn col = ListGuidCol(rel);
			foreach (string guid in guids) {
				DataRow row = rel.ChildTable.NewRow();
				row[col] = guid;
				row.SetParentRow(parent, rel);
				rel.ChildTable.Rows.Add(row);
			}
		}

		///<summary>
		///   The GUIDs of a list value: GUID strings and Items, in order.
		///</summary>
		protected static ArrayList ToGuids(object val) {
			ArrayList guids = new ArrayList();
			IEnumerable vals = val as IEnumerable;
			if (val is string || vals == null) vals = new object[] { val };
			foreach (object o in vals) {
				Item item = o as Item;
				string guid = (item != null) ? item.GUID : o as string;
				if (guid != null && guid.Length > 0) guids.Add(guid);
			}
			return guids;
		}

		protected void ListChanged(string parentguid, string strrel) {
			_backcache.Clear();
			FireItemEvent(GetItem(parentguid), strrel, null);
		}

		public ArrayList GetList(string parentguid, string strtable, string strrel) {
			try {
				DataRow parent;
				DataRelation rel;
				DataRow[] rows = ListRows(parentguid, strtable, strrel, out parent, out rel);
				if (rows == null) return null;
				DataColumn col = ListGuidCol(rel);
				ArrayList guids = new ArrayList();
				foreach (DataRow row in rows) guids.Add(row[col] as string);
				return guids;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		public void SetList(string parentguid, string strtable, string strrel, string[] childguids) {
			SetList(parentguid, strtable, strrel, childguids, false);
		}

		///<summary>
		///   Replaces the list. Nothing changes when it already holds the same GUIDs, in the same
		///   order where order_matters.
		///</summary>
		public void SetList(string parentguid, string strtable, string strrel, string[] childguids, bool order_matters) {
			try {
				ArrayList cur = GetList(parentguid, strtable, strrel);
				if (cur == null) return;
				if (childguids == null) childguids = new string[0];
				bool same = cur.Count == childguids.Length;
				for (int i = 0; same && i < childguids.Length; i++) {
					same = order_matters ? childguids[i] == (string) cur[i] : cur.Contains(childguids[i]);
				}
				if (same) return;
				DataRow parent;
				DataRelation rel;
				foreach (DataRow row in ListRows(parentguid, strtable, strrel, out parent, out rel)) rel.ChildTable.Rows.Remove(row);
				AddListRows(parent, rel, ToGuids(childguids));
				ListChanged(parentguid, strrel);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void ClearList(string parentguid, string strtable, string strrel) {
			SetList(parentguid, strtable, strrel, null);
		}

		public void AddToList(string parentguid, string strtable, string strrel, string[] childguids) {
			try {
				DataRow parent;
				DataRelation rel;
				if (childguids == null || ListRows(parentguid, strtable, strrel, out parent, out rel) == null) return;
				AddListRows(parent, rel, ToGuids(childguids));
				ListChanged(parentguid, strrel);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///<summary>
		///   Appends the GUID; with checkdupes, not when the list holds it already.
		///</summary>
		public void AddToList(string parentguid, string strtable, string strrel, string guid, bool checkdupes) {
			if (checkdupes && ListContains(parentguid, strtable, strrel, guid)) return;
			AddToList(parentguid, strtable, strrel, new string[] { guid });
		}

		///<summary>
		///   Takes out the GUID's first entry; with checkdupes, every entry.
		///</summary>
		public void RemoveFromList(string parentguid, string strtable, string strrel, string guid, bool checkdupes) {
			try {
				DataRow parent;
				DataRelation rel;
				DataRow[] rows = ListRows(parentguid, strtable, strrel, out parent, out rel);
				if (rows == null) return;
				DataColumn col = ListGuidCol(rel);
				bool removed = false;
				foreach (DataRow row in rows) {
					if (guid != row[col] as string) continue;
					rel.ChildTable.Rows.Remove(row);
					removed = true;
					if (!checkdupes) break;
				}
				if (removed) ListChanged(parentguid, strrel);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public bool ListContains(string parentguid, string strtable, string strrel, string childguid) {
			ArrayList guids = GetList(parentguid, strtable, strrel);
			return guids != null && guids.Contains(childguid);
		}

		///<summary>
		///   Drops repeated entries, keeping each GUID's first.
		///</summary>
		public void ListCleanDupes(string parentguid, string strtable, string strrel) {
			try {
				DataRow parent;
				DataRelation rel;
				DataRow[] rows = ListRows(parentguid, strtable, strrel, out parent, out rel);
				if (rows == null) return;
				DataColumn col = ListGuidCol(rel);
				Hashtable seen = new Hashtable();
				bool removed = false;
				foreach (DataRow row in rows) {
					string guid = row[col] as string;
					if (guid != null && !seen.Contains(guid)) {
						seen[guid] = guid;
						continue;
					}
					rel.ChildTable.Rows.Remove(row);
					removed = true;
				}
				if (removed) ListChanged(parentguid, strrel);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///
		/// Back links
		///

		public DeepHash CalcBackLinks(string str_table, string str_link) {
			return CalcBackLinks(str_table, null, str_link);
		}

		///<summary>
		///   linked GUID -> GUIDs of the items in str_table (of container_guids, when given) whose
		///   str_link column holds it.
		///</summary>
		public DeepHash CalcBackLinks(string str_table, ArrayList container_guids, string str_link) {
			try {
				DataTable table = FindTable(str_table);
				if (table == null) return null;
				DeepHash deep = new DeepHash();
				foreach (DataRow row in table.Rows) {
					if (Row.Unactive(row)) continue;
					string container = Row.GUID(row);
					if (container_guids != null && !container_guids.Contains(container)) continue;
					string link = row[str_link] as string;
					if (link == null || link.Length < 1) continue;
					deep.Set(link, container, true);
				}
				return deep;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		public DeepHash CalcBackList(string str_table, string list_rel) {
			return CalcBackList(str_table, null, list_rel);
		}

		///<summary>
		///   listed GUID -> GUIDs of the items in str_table (of container_guids, when given) whose
		///   list_rel list holds it.
		///</summary>
		public DeepHash CalcBackList(string str_table, ArrayList container_guids, string list_rel) {
			try {
				if (DS == null || list_rel == null || !DS.Relations.Contains(list_rel)) return null;
				DataRelation rel = DS.Relations[list_rel];
				DataColumn col = ListGuidCol(rel);
				if (col == null || rel.ParentTable.TableName != str_table) return null;
				DeepHash deep = new DeepHash();
				foreach (DataRow row in rel.ChildTable.Rows) {
					if (Row.Unactive(row)) continue;
					string container = Row.GUID(row.GetParentRow(rel));
					if (container == null) continue;
					if (container_guids != null && !container_guids.Contains(container)) continue;
					string child = row[col] as string;
					if (child == null || child.Length < 1) continue;
					deep.Set(child, container, true);
				}
				return deep;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   GUIDs of the items in str_table whose list_rel list holds leaf, or null. The mapping is
		///   kept until a list changes.
		///</summary>
		public string[] FindCachedBackMappings(Item leaf, string str_table, string list_rel) {
			try {
				if (leaf == null) return null;
				string key = str_table + "/" + list_rel;
				DeepHash deep = _backcache[key] as DeepHash;
				if (deep == null) {
					deep = CalcBackList(str_table, list_rel);
					if (deep == null) return null;
					_backcache[key] = deep;
				}
				Hash back = deep.GetSubKeys(leaf.GUID);
				if (back == null || back.Count < 1) return null;
				string[] guids = new string[back.Count];
				back.CopyStringKeysTo(guids, 0);
				return guids;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///
		/// Events
		///

		protected void FireItemEvent(Item item, string param1, string param2) {
			if (BlockItemEvents || item == null) return;
			Events.FireEvent(item, param1, param2);
		}

		///<summary>
		///   A column changed in a row of an item table. Rows still being filled, before they join
		///   their table, fire nothing.
		///</summary>
		protected void ItemColumnChanged(object sender, DataColumnChangeEventArgs e) {
			try {
				if (BlockItemEvents || Row.Unactive(e.Row)) return;
				FireItemEvent(GetItem(Row.GUID(e.Row)), e.Column.ColumnName, Convert.ToString(e.ProposedValue));
			} catch (Exception ex) {
				Diag.LogException(ex);
			}
		}

		///
		/// The document
		///

		///<summary>
		///   The items as the DataSet's XML; null when there is no DataSet, or on an error, which
		///   status then describes.
		///</summary>
		public string ToXML(out Hash status) {
			status = null;
			try {
				if (DS == null) return null;
				return DS.GetXml();
			} catch (Exception e) {
				Diag.LogException(e);
				status = FileHelper.Err("fts_invalidfile_generic", e.Message);
				return null;
			}
		}

		///<summary>
		///   Replaces the store with the items in node's first child element, which ToXML wrote.
		///   A missing node gives an empty store. Returns null on success.
		///</summary>
		public Hash FromXML(XmlElement node) {
			bool block = BlockItemEvents;
			try {
				ClearDS();
				CreateDS();
				XmlElement data = null;
				if (node != null) {
					foreach (XmlNode child in node.ChildNodes) {
						data = child as XmlElement;
						if (data != null) break;
					}
				}
				if (data == null) return null;
				BlockItemEvents = true;
				DS.ReadXml(new XmlNodeReader(data), XmlReadMode.IgnoreSchema);
				return null;
			} catch (Exception e) {
				Diag.LogException(e);
				return FileHelper.Err("fts_invalidfile_generic", e.Message);
			} finally {
				BlockItemEvents = block;
			}
		}

		///<summary>
		///   Joins the store to its document: the items are written into the t_items part before a
		///   save and read back from it after a load.
		///</summary>
		public void Prep(DocStoreEvents StoreEvents) {
			try {
				if (StoreEvents == null) return;
				StoreEvents.OnPreSave += new DocStoreEvents.DocStoreHandler(this.PreSave);
				StoreEvents.OnPostLoad += new DocStoreEvents.DocStoreHandler(this.PostLoad);
				StoreEvents.OnLoadFallback += new DocStoreEvents.DocStoreHandler(this.LoadFallback);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		protected void PreSave(object o, DocEventArgs dea) {
			try {
				if (dea == null || dea.DocStore == null) return;
				Hash status;
				string xml = ToXML(out status);
				if (xml == null) return;
				XmlElement part = dea.DocStore.MakePart(DocParts.t_items);
				if (part == null) return;
				part.InnerXml = xml;
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		protected void PostLoad(object o, DocEventArgs dea) {
			try {
				if (dea == null || dea.DocStore == null) return;
				XmlNodeList parts = dea.DocStore.FindParts(DocParts.t_items);
				XmlElement part = null;
				if (parts != null && parts.Count > 0) part = parts[0] as XmlElement;
				if (FromXML(part) != null) Diag.LogWarning("Couldn't read the document's items");
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///<summary>
		///   A document that couldn't be read keeps the items it had; one that had none gets an
		///   empty store, so new items have somewhere to go.
		///</summary>
		protected void LoadFallback(object o, DocEventArgs dea) {
			if (DS == null) CreateDS();
		}
	}
}

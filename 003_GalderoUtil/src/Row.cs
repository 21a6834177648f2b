using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Galdero.Util {
	///<summary>
	///   While generic data is traditionally thought of as being stored in a DataSet,
	///   an entity is thought of as being stored in a DataRow. Consequently, 
	///   this class acts as a companion to the DataStore class. It has a bunch of
	///   static methods that assume that DataRows represent entities with attributes. 
	///   It's really just a matter of convention though.
	///</summary>
	///<remarks>
	///   Since we're using .NET DataSets, we can take advantage of versioning and all the 
	///   niceties that come with DataSets.
	///
	///   Assumes that our DataSets have at least one DataTable.
	///</remarks>
	public class Row {
		protected Row() {}

		///<summary>
		///   The attribute count of the row.
		///</summary>
		///<param name="row">
		///   The row who's attribute count is to be found.
		///</param>
		///<returns>
		///   The number of attributes in the row.
		///</returns>
		public static int AttrCount(DataRow row) {
			// Every failure, including a null, inactive or faulted row, reports -1, so callers
			// can't tell a missing row from an error.
			try {
				if (row == null) return -1;
				// Deleted or detached rows are skipped, because reading ItemArray on a deleted row
				// throws.
				if (Row.Unactive(row)) return -1;
				if (row.ItemArray == null) return -1;
				return row.ItemArray.Length;
			} catch (Exception e) {
				Diag.LogException(e);
				return -1;
			}
		}

		///<summary>
		///   The DataSet that contains this row.
		///</summary>
		///<param name="row">
		///   The row who's container will be sought.
		///</param>
		///<returns>
		///   The container for this row.
		///</returns>
		///<remarks>
		///   ONLY ASSUMES THAT DATAROW.TABLE IS AT SOME LEVEL POPULATED.
		///</remarks>
		public static DataSet Container(DataRow row) {
			try {
				// Returns null both when the row is unusable and when its table belongs to no
				// DataSet.
				if (null == row) return null;
				if (Row.Unactive(row)) return null;
				if (row.Table == null) return null;
				return row.Table.DataSet;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Copies the attributes from the row to the given array types.
		///</summary>
		///<paramref name="row">The data row to have it's values copied.</paramref>
		///<paramref name="arr">The array to be filled up.</paramref>
		///<paramref name="idx">The idx to start copying to in the array.</paramref>
		public static void CopyAttrs(DataRow row, Array arr, int idx) {
			try {
				if (row == null) return;
				if (Row.Unactive(row)) return;
				// The array must have room for every column from idx onward; otherwise CopyTo
				// throws and the exception is only logged, leaving arr partly or wholly unfilled.
				row.ItemArray.CopyTo(arr, idx);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///<summary>
		///   Copies the attributes to a newly allocated array.
		///</summary>
		///<paramref name="row">The data row to have it's values copied.</paramref>
		///<returns>
		///   The return may return null if this sucks!
		///</returns>
		public static object CopyAttrs(DataRow row) {
			try {
				if (row == null) return null;
				if (Row.Unactive(row)) return null;
				// Clone gives a shallow copy, so the caller gets a fresh object[] while the row
				// keeps its own values.
				return row.ItemArray.Clone();
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Retrieves the row's unique ID (guid).
		///</summary>
		///<paramref name="row">The row with the ID.</paramref>
		///<returns>May return null if trouble.</returns>
		public static string GUID(DataRow row) {
			try {
				if (row == null) return null;
				if (Row.Unactive(row)) return null;
				// The key column is looked up per call from the row's table, so rows from
				// different tables may use different GUID column names.
				string key = DataStore.FindCommonGuidKey(row.Table);
				// The "as" cast yields null when the value is DBNull or not a string, without
				// throwing.
				return row[key] as string;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Just grabs the ID from each item in the table.
		///</summary>
		///<param name="table">
		///   The table with the rows to cull ID's from.
		///</param>
		///<returns>An array list with the returned ID's.</returns>
		///
		///<remarks>
		///   In most situations, you can just check your IS11n class to see if the
		///   table has a GUID in it.
		///</remarks>
		public static ArrayList CommonGUIDListFromTable(DataTable table) {
			try {
				if (table == null) return null;
				// Select() with no filter returns every row currently in the table.
				DataRow[] rows = table.Select();
				if (rows == null) return null;
				ArrayList r = new ArrayList();
				foreach (DataRow row in rows) {
					// Inactive rows add no entry, but an active row whose GUID can't be read still
					// adds a null, so the list can contain nulls.
					if (Row.Unactive(row)) continue;
					string key = Row.GUID(row);
					r.Add(key);
				}
				return r;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///
		/// 6          OTHER ATTR FUNCS
		///

		///<summary>
		///   Ensures to perform basic checks on the parameters.
		///</summary>
		///<param name="ds">The DataStore to use.</param>
		///<param name="row">The DataRow to set the value.</param>
		///<param name="key">The attribute key.</param>
		///<param name="val">The attribute value.</param>
		///<param name="col">A valid DataColumn on success.</param>
		protected static bool SetAttrValidParams(DataStore ds, DataRow row, string key, object val, out DataColumn col) {
			// col is assigned before the try block so the out parameter is set on every return
			// path, including the catch.
			col = null;
			try {
				if (ds == null) return false;
				if (row == null) return false;
				if (Row.Unactive(row)) return false;
				if (key == null || key.Length < 1) return false;
				// A null value is rejected, so these setters can never clear an attribute;
				// clearing goes through RemoveAttr, which writes null on purpose.
				if (val == null) return false;
				// The Columns indexer returns null for an unknown name rather than throwing, which
				// is why the null check below is needed.
				col = row.Table.Columns[key];
				if (col == null) {
					Diag.LogWarning("Attempt to set val for nonexistent key {0}", key);
					return false;
				}
				return true;
			} catch(Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		///<summary>
		///   Sets a value for the key. Only changes the value if it differs from the old value.
		///</summary>
		///<param name="ds">The DataStore to use.</param>
		///<param name="row">The DataRow to set the value.</param>
		///<param name="key">The attribute key.</param>
		///<param name="val">The attribute value.</param>
		public static void SetAttrIfChanged(DataStore ds, DataRow row, string key, object val) {
			try {
				DataColumn col = null;
				if (!Row.SetAttrValidParams(ds, row, key, val, out col)) return;
				object o = row[col];
				// Equals is used here, not ==, so boxed values of the same type and value count as
				// unchanged. A DBNull old value never equals a real value, so a first assignment
				// always writes.
				if (o != null && o.Equals(val)) return;
				// Skipping equal values keeps an unchanged row out of the Modified state, so the
				// next update has nothing to send.
				row[col] = val;
			} catch(Exception e) {
				Diag.LogException(e);
			}			
		}

		///<summary>
		///   Sets a value for a key. Does not do any checks for the changing value, will
		///   always markup the row for the next DataStore.Update.
		///</summary>
		///<param name="ds">The DataStore to use.</param>
		///<param name="row">The DataRow to set the value.</param>
		///<param name="key">The attribute key.</param>
		///<param name="val">The attribute value.</param>
		///<remarks>
		///   Hey, if there were no changed to the row, the DataSet.Update won't do anything!
		///   Don't alwyas rely on the cleverness of the NET DS though, especially if your wanting
		///   a versioned insert statement.
		///</remarks>
		public static void SetAttr(DataStore ds, DataRow row, string key, object val) {
			try {
				DataColumn col = null;
				if (!Row.SetAttrValidParams(ds, row, key, val, out col)) return;
				row[col] = val;
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		///<summary>
		///   Suitable for a scenario where the DataRow of attribute information
		///   may not yet exist. If it doesn't exist, it is created, and linked up
		///   to the owning row, as well as the Common table.
		///</summary>
		public static void SetAttr(DataStore ds, string strtable, string guid, string attrkey, object val) {
			try {
				if (ds == null) return;
				if (val == null) return;
				// The fast path applies when the item already has a row in strtable: only a
				// changed value is written.
				DataRow desired = ds.GetItemRow(guid, strtable);
				if (desired != null) {
					Row.SetAttrIfChanged(ds, desired, attrkey, val);
					return;
				}
				// Else, handle linking up the relational tables.
				DataRow owner = ds.GetItemRow(guid);
				if (owner == null) {
					Diag.LogWarning("Attempt to set attr on nonexistent item {0}", guid);
					return;
				}
				// NOTE: I expect this table to exist though it may be completely bunk.
				desired = ds.LinkTableToCommon(strtable, guid);
				if (desired == null) {
					Diag.LogWarning(
						"Trouble linking to common table for table {0}", strtable
					);
					return;
				}
				// Don't bother setting changes here, we just made the guy a new row!!!
				Row.SetAttr(ds, desired, attrkey, val);
			} catch (Exception e) {
				Diag.LogException(e);
			}			
		}

		///<summary>
		///   Retrieves an attribute value from any table in the store.
		///</summary>
		///<param name="ds">This data store.</param>
		///<param name="strtable">The table to search.</param>
		///<param name="guid">The guid to use in the query.</param>
		///<param name="attrkey">The attribute/key.</param>
		///<returns>
		///   Null on error, otherwise an object referencing some attribute value for the key.
		///</returns>
		public static object GetAttr(DataStore ds, string strtable, string guid, string attrkey) {
			try {
				// ds is not checked for null here; a null store throws, is logged, and null is
				// returned.
				DataTable data_table = ds.FindTable(strtable);
				if (data_table == null) {
					Diag.LogWarning(
					"Couldn't find attrkey {0} in DataStoreLong.GetAttr", attrkey
					);
					return null;	// trouble
				}
				// A missing row returns null without a warning, unlike a missing table.
				DataRow row = ds.GetItemRow(guid, data_table);
				if (row == null) return null;
				return Row.GetAttr(row, attrkey);
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Retrieves the string value of an attr.
		///</summary>
		///<param name="ds">The data store object to work with.</param>
		///<param name="strtable">The string table. Should be 'common'.</param>
		///<param name="guid">The unique ID.</param>
		///<param name="attrkey">The attribute key.</param>
		///<returns>The string attr value for the key or null if trouble.</returns>
		///<remarks> You should call this if you expect the result to be a string.</remarks>
		public static string GetStringAttr(DataStore ds, string strtable, string guid, string attrkey) {
			try {
				// A value that exists but isn't a string comes back as null, the same as an error.
				return Row.GetAttr(ds, strtable, guid, attrkey) as string;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Retrieves the bool value of an attr.
		///</summary>
		///<param name="ds">The data store object to work with.</param>
		///<param name="strtable">The string table. Should be 'common'.</param>
		///<param name="guid">The unique ID.</param>
		///<param name="attrkey">The attribute key.</param>
		///<returns>The string bool value for the key or false if trouble.</returns>
		///<remarks>Call it only if you expect a bool val.</remarks>
		public static bool GetBoolAttr(DataStore ds, string strtable, string guid, string attrkey) {
			try {
				object o = Row.GetAttr(ds, strtable, guid, attrkey);
				if (o == null) return false;
				// The unboxing cast throws for a non-bool value such as DBNull; the catch turns
				// that into false and logs it.
				return (bool) o;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		///<summary>
		///   Determines if an attr is a DateTime attr, and returns it if true.
		///</summary>
		///<param name="ds">The data store object to work with.</param>
		///<param name="strtable">The string table. Should be 'common'.</param>
		///<param name="guid">The unique ID.</param>
		///<param name="attrkey">The attribute key.</param>
		///<param name="dt">If the attribute is a datetime value, it is assigned.</param>
		///<returns>True on success, false on error.</returns>
		public static bool GetDateTimeAttr(DataStore ds, string strtable, string guid, string attrkey, out DateTime dt) {
			// dt is MinValue on every false return, so callers must check the bool result and not
			// the date.
			dt = DateTime.MinValue;
			try {
				object o = Row.GetAttr(ds, strtable, guid, attrkey);
				if (o == null) return false;
				// A DBNull value fails this type test, so an empty date column reads as "not a
				// date".
				if (!(o is DateTime)) return false;
				dt = (DateTime) o;
				return true;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		// Can't convert these into GetAttr helper functions, since the type
		// returned if found in the row (DateTime) is gotten from the overloaded
		// funciton.

		///<summary>
		///   Safe to call on a DateTime attribute in a store to retrieve
		///   its short date string.
		///</summary>
		///<param name="ds">App.DataServe or AppRoot.DataStore</param>
		///<param name="strtable">The table name as retrieved from the appropriate IS11n.</param>
		///<param name="guid">The unique ID for the row as retrieved from the appropriate IS11n.</param>
		///<param name="attrkey">A valid key within the common table representing date.</param>
		///<returns>Null on error, empty string if not a date time attr, or something else.</returns>
		public static string GetDateTimeAttrAsShortDateString(AppRoot root, DataStore ds, string strtable, string guid, string attrkey) {
			try {
				DateTime dt;
				// An empty string means the value is missing or not a date; null means an
				// exception was logged.
				if (!Row.GetDateTimeAttr(ds, strtable, guid, attrkey, out dt)) {
					return "";	// not a datetime attr.
				}
				return UtilMisc.ShortDateString(root, dt);
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Safe call to seek for a datetime attribute and then return it as a long 
		///   date string.
		///</summary>
		///<param name="ds">App.DataServe or AppRoot.DataStore</param>
		///<param name="strtable">The table name as retrieved from the appropriate IS11n.</param>
		///<param name="guid">The unique ID for the row as retrieved from the appropriate IS11n.</param>
		///<param name="attrkey">A valid key within the common table representing date.</param>
		public static string GetDateTimeAttrAsLongDateString(AppRoot root, DataStore ds, string strtable, string guid, string attrkey) {
			try {
				DateTime dt;
				if (!Row.GetDateTimeAttr(ds, strtable, guid, attrkey, out dt)) {
					return "";	// not a datetime attr.
				}
				return UtilMisc.LongDateString(root, dt);
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///
		/// 7          Final Low-Level Support Functions
		///

		///<summary>
		///   Can't retrieve, set, or delete attrs if we don't check this.
		///</summary>
		///<paramref name="row">The row to check.</paramref>
		///<paramref name="_">True if the row is unactive, false if present.</paramref>
		public static bool Unactive(DataRow row) {
			try {
				if (row == null) return true;
				// Both Deleted and Detached rows fail here because their current values can't be
				// read or belong to no table.
				if (row.RowState == DataRowState.Deleted) return true;
				if (row.RowState == DataRowState.Detached) return true;
				if (row.Table == null) return true;
				return false;	// we have a row, has a table.
			} catch (Exception e) {
				Diag.LogException(e);
				return true;
			}
		}

		///<summary>
		///   True if the store has that key, false if store/key not found.
		///</summary>
		///<paramref name="row">The datastore object/datarow object.</paramref>
		///<paramref name="key">The key/attribute to seek.</paramref>
		public static bool ContainsAttr(DataRow row, string key) {
			try {
				if (row == null) return false;
				if (Row.Unactive(row)) return false;
				if (key == null || key.Length < 1) return false;
				if (!row.Table.Columns.Contains(key)) return false;
				object o = row[key];
				// The indexer returns DBNull, not null, for an empty column, so this check passes
				// for empty values and the attribute still counts as present.
				if (null == o) return false;
				return true;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		///<summary>
		///   Retrieves an object value of any kind for the key.
		///</summary>
		///<paramref name="row">The data store object/datarow object.</paramref>
		///<paramref name="key">The key/attribute to seek.</paramref>
		///<paramref name="_">An object of any kind.</paramref>
		public static object GetAttr(DataRow row, string key) {
			try {
				if (row == null) return null;
				if (Row.Unactive(row)) return null;
				if (key == null || key.Length < 1) return null;
				// Checking Contains first avoids the ArgumentException the string indexer throws
				// for an unknown column.
				if (!row.Table.Columns.Contains(key)) {
					return null;
				}
				return row[key];
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Retreives an attribute presumed to be a bool for the key.
		///</summary>
		///<paramref name="row">The data store object/datarow object.</paramref>
		///<paramref name="key">The key/attribute to seek.</paramref>
		///<paramref name="_">An attribute if a bool, else false.</paramref>
		public static bool GetBoolAttr(DataRow row, string key) {
			try {
				if (row == null) return false;
				if (Row.Unactive(row)) return false;
				if (key == null || key.Length < 1) return false;
				// The exact type must match, so a DBNull or a value of any other type reads as
				// false.
				object o = Row.GetTypedObj(row, key, typeof(bool));
				if (o == null) return false;
				return (bool) o;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}		
		}

		///<summary>
		///   Retreives an attribute presumed to be a string for the key.
		///</summary>
		///<paramref name="row">The data store object/datarow object.</paramref>
		///<paramref name="key">The key/attribute to seek.</paramref>
		///<paramref name="_">An attribute if a string, else empty string.</paramref>
		///<remarks>
		///   Returns null if the row or key is unusable. If the value for the key
		///   isn't a string, an empty string is returned.
		///</remarks>
		public static string GetStringAttr(DataRow row, string key) {
			try {
				if (row == null) return null;
				if (Row.Unactive(row)) return null;
				if (key == null || key.Length < 1) return null;
				object o = Row.GetTypedObj(row, key, typeof(string));
				// A missing or non-string value gives "" here, while an unusable row or key gives
				// null.
				if (o == null) return "";
				return (string) o;
			} catch (Exception e) {
				Diag.LogException(e);
				return "";
			}			
		}

		///<summary>
		///   Returns the attribute Type for the key.
		///</summary>
		///<paramref name="row">The data store object/datarow object.</paramref>
		///<paramref name="key">The key/attribute to seek.</paramref>
		///<paramref name="_">An attributes Type.</paramref>
		///<remarks>
		///   Returns null if the key is null or row contains no key.
		///</remarks>
		public static Type GetAttrType(DataRow row, string key) {
			try {
				if (row == null) return null;
				if (Row.Unactive(row)) return null;
				if (key == null || key.Length < 1) return null;
				if (!Row.ContainsAttr(row, key)) return null;
				object o = row[key];
				if (o == null) return null;
				return o.GetType();
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		} 

		///<summary>
		///   Retrieves an attribute value if it is of the given type.
		///</summary>
		///<paramref name="row">The data store object/datarow object.</paramref>
		///<paramref name="key">The key/attribute to seek.</paramref>
		///<paramref name="t">The expeced Type.</paramref>
		///<paramref name="_">An object reference to an attribute value.</paramref>
		public static object GetTypedObj(DataRow row, string key, Type t) {
			try {
				if (row == null) return null;
				if (key == null || key.Length < 1) return null;
				if (t == null) return null;
				if (!Row.ContainsAttr(row, key)) return null;
				object o = row[key];
				// The exact type is compared, so subclasses don't match. A DBNull value fails
				// unless t is typeof(DBNull).
				if (o.GetType() != t) return null;
				return o;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Removes the key/attribute from the data store.
		///</summary>
		///<paramref name="row">The data store object/datarow object.</paramref>
		///<paramref name="key">The key/attribute to remove.</paramref>
		///<paramref name="_">True on success.</paramref>
		public static bool RemoveAttr(DataRow row, string key) {
			try {
				if (row == null) return false;
				if (Row.Unactive(row)) return false;
				if (key == null || key.Length < 1) return false;
				if (!Row.ContainsAttr(row, key)) return false;
				DataColumn col = row.Table.Columns[key];
				// Writing null into a non-nullable column would throw, so this is refused and a
				// warning is logged.
				if (!col.AllowDBNull) {
					// Check your column value if this pops up!!!
					Diag.LogWarning("Attempt to remove attr when AllowDBNull is set to false for the key {0}", key);
					return false;
				}
				// Assigning null stores DBNull; the column stays and only the value is cleared.
				row[key] = null;
				return true;
			} catch(Exception e) {
				Diag.LogException(e);
				return false;
			}
		}
	}
}

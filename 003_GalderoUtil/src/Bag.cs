/*
 * Sets of distinct values kept in a Hashtable that uses each value as both key and value, so
 * adding a value that is already present does nothing. Bag owns the lazily created table and the
 * protected Put and Remove. DateTimeBag, IntBag, LongBag and StringBag add public typed overloads
 * that box each value and pass it down to Bag, plus array and ArrayList forms that loop over
 * single values. Most methods catch their own exceptions, log them through Diag and return
 * nothing, false or null instead of throwing. GetValues returns values in the table's own order,
 * and the ToSortedCommaString methods sort them before joining.
 */
using System;
using System.Collections;

namespace Galdero.Util
{
	// a bag is a hashtable where the object is the key AND the value
    [Serializable]
    public class Bag
    {
        private Hashtable _table = null;

        /// <summary>
        /// Widened from the table's int Count; the typed GetValues methods use it directly as an
        /// array length.
        /// </summary>
        public long Count
        {
            get { return Table.Count; }
        }

        public bool Empty
        {
            get { if (Count == 0) return true; return false; }
        }

        public void Clear()
        {
            try
            {
                Table.Clear();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Matching uses the boxed value's Equals and GetHashCode, so a separately boxed 5 finds a
        /// stored 5. A null argument makes Hashtable.Contains throw; the exception is caught,
        /// logged and reported as false.
        /// </summary>
        public bool Contains(object obj)
        {
            try
            {
                bool has = Table.Contains(obj);
                return has;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

		protected Bag()
		{
		}
		/// <summary>
		/// The Contains check is what makes duplicates harmless: Hashtable.Add throws on a key
		/// already present, so without the check a repeated value would be logged as an exception
		/// instead of quietly ignored.
		/// </summary>
		protected void Put(object obj)
		{
            try
            {
                if (!Table.Contains(obj))
                    Table.Add(obj, obj);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		/// <summary>
		/// Only a present value is removed; an absent value leaves the bag unchanged, and a null
		/// argument is logged.
		/// </summary>
		protected void Remove(object obj)
		{
            try
            {
                if (Table.Contains(obj))
                    Table.Remove(obj);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}
		
		/// <summary>
		/// Every member reaches the table through this getter, which creates an empty Hashtable on
		/// first use. The setter lets a subclass replace the whole table.
		/// </summary>
		protected Hashtable Table
		{
			get
			{
                if (_table == null)
					Table = new Hashtable();
				return _table;
			}
			set { _table = value; }
        }
    }


    [Serializable]
    public class DateTimeBag : Bag
    {
		public DateTimeBag()
		{
		}

		/// <summary>
		/// Duplicates in the array collapse to one entry, and a null or empty array leaves the bag
		/// empty.
		/// </summary>
		public DateTimeBag(DateTime[] dts)
		{
			Put(dts);
		}

		public DateTimeBag(ArrayList arrlist_dts)
		{
			Put(arrlist_dts);
		}

		public void Remove(DateTime dt)
		{
			Remove((Object) dt);
		}
		/// <summary>
		/// The cast to Object sends the call to the protected Bag.Put, because none of this class's
		/// own Put overloads accepts an object; Remove and Contains route the same way.
		/// </summary>
		public void Put(DateTime dt)
		{
			Put((Object) dt);
		}

		public void Put(DateTime[] dts)
		{
            try
            {
                if (dts == null || dts.Length < 1) return;

                foreach (DateTime dt in dts)
                {
                    Put((Object)dt);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}
		/// <summary>
		/// ArrayList.ToArray(typeof(DateTime)) copies every element into a typed array. One element
		/// that is not a DateTime, such as a string, makes that copy throw, so nothing from the
		/// list is added and the exception is logged.
		/// </summary>
		public void Put(ArrayList arrlist_dts)
		{
            try
            {
                if (arrlist_dts == null) return;
                if (arrlist_dts.Count < 1) return;

                DateTime[] dts = arrlist_dts.ToArray(typeof(DateTime)) as DateTime[];
                if (dts == null || dts.Length < 1) return;

                Put(dts);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}
		/// <summary>
		/// The foreach casts each element to DateTime as it goes. An element of another type throws
		/// at that point, so earlier elements stay removed and later ones are left in place.
		/// </summary>
		public void Remove(ArrayList arrlist_dts)
		{
            try
            {
                if (arrlist_dts == null) return;
                if (arrlist_dts.Count < 1) return;

                foreach (DateTime dt in arrlist_dts)
                {
                    Remove(dt);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}
		public void Remove(DateTime[] dts)
		{
            try
            {
                if (dts == null) return;
                if (dts.Length < 1) return;

                foreach (DateTime dt in dts)
                {
                    Remove(dt);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}
		public bool Contains(DateTime dt)
		{
			return Contains((Object) dt);
		}

		/// <summary>
		/// Returns null rather than an empty array when the bag is empty or the copy fails. Values
		/// come out in the hashtable's order, which follows neither insertion order nor value
		/// order.
		/// </summary>
		public DateTime[] GetValues()
		{
            try
            {
                if (Count == 0) return null;
                DateTime[] vals = new DateTime[Count];
                Table.Keys.CopyTo(vals, 0);
                return vals;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
		}

		/// <summary>
		/// An empty bag gives an empty string, but any exception gives null. Otherwise the values
		/// are copied out by GetValues, sorted with the comparer from UtilMisc.DefaultComparer, and
		/// joined by UtilMisc.ArrayListToCommaString.
		/// </summary>
		public string ToSortedCommaString()
		{
            try
            {
                if (Count < 1) return "";

                IComparer comparer = UtilMisc.DefaultComparer();

                ArrayList list = new ArrayList(GetValues());
                list.Sort(comparer);
                string str = UtilMisc.ArrayListToCommaString(list);
                return str;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
		}
    }
	
	[Serializable]
	public class IntBag : Bag
	{
		public IntBag()
		{
		}

		public IntBag(int[] ints)
		{
            try
            {
                Put(ints);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public IntBag(ArrayList arrlist_ints)
		{
            try
            {
                Put(arrlist_ints);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}


		public void Remove(int val)
		{
            try
            {
                Remove((Object)val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}
		public void Put(int val)
		{
            try
            {
                base.Put((Object)val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		/// <summary>
		/// Each boxed int goes to base.Put directly rather than through Put(int). Repeats in the
		/// array are dropped by Bag.Put's containment check.
		/// </summary>
		public void Put(int[] ints)
		{
            try
            {
                if (ints == null || ints.Length < 1) return;

                foreach (int val in ints)
                {
                    base.Put((Object)val);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		/// <summary>
		/// ToArray(typeof(int)) requires every element to convert into an int array. An element
		/// that cannot, such as a string, makes the call throw, and the whole list is rejected with
		/// the exception logged.
		/// </summary>
		public void Put(ArrayList arrlist_ints)
		{
            try
            {
                if (arrlist_ints == null) return;
                if (arrlist_ints.Count < 1) return;

                int[] ints = arrlist_ints.ToArray(typeof(int)) as int[];
                if (ints == null || ints.Length < 1) return;
                Put(ints);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public bool Contains(int val)
		{
			return Contains((Object) val);
		}

		/// <summary>
		/// The keys can be copied into an int array because this class's Put overloads box only
		/// ints. The result is null when the bag is empty, and otherwise follows hashtable order.
		/// </summary>
		public int[] GetValues()
		{
            try
            {
                if (Count == 0) return null;
                int[] vals = new int[Count];
                Table.Keys.CopyTo(vals, 0);
                return vals;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
		}
	}

	[Serializable]
	public class LongBag : Bag
	{
		public LongBag()
		{
		}

		public LongBag(long[] longs)
		{
            try
            {
                Put(longs);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public LongBag(ArrayList arrlist_longs)
		{
            try
            {
                Put(arrlist_longs);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}


		public void Remove(long val)
		{
            try
            {
                Remove((Object)val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}
		public void Put(long val)
		{
            try
            {
                base.Put((Object)val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public void Put(long[] longs)
		{
            try
            {
                if (longs == null || longs.Length < 1) return;

                foreach (long val in longs)
                {
                    base.Put((Object)val);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public void Put(ArrayList arrlist_longs)
		{
            try
            {
                if (arrlist_longs == null) return;
                if (arrlist_longs.Count < 1) return;

                // Works like IntBag.Put(ArrayList): the list is converted with
                // ToArray(typeof(long)), and if that conversion fails nothing is added and the
                // failure is logged.
                long[] longs = arrlist_longs.ToArray(typeof(long)) as long[];
                if (longs == null || longs.Length < 1) return;
                Put(longs);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public bool Contains(long val)
		{
			return Contains((Object) val);
		}

		public long[] GetValues()
		{
            try
            {
                if (Count < 1) return null;
                long[] vals = new long[Count];
                Table.Keys.CopyTo(vals, 0);
                return vals;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
		}
	}

	
	[Serializable]
	public class StringBag : Bag
	{
		public StringBag()
		{
		}

		public StringBag(string[] strings)
		{
			Put(strings);
		}

		public StringBag(ArrayList arrlist_strings)
		{
			Put(arrlist_strings);
		}

		public void Remove(string str)
		{
			base.Remove((Object) str);
		}
		/// <summary>
		/// A null string reaches Hashtable.Contains inside Bag.Put and throws there; the exception
		/// is logged and nothing is added.
		/// </summary>
		public void Put(string str)
		{
			base.Put((Object) str);
		}

		/// <summary>
		/// Null and empty strings are skipped here. Put(ArrayList) skips only nulls and
		/// non-strings, so an empty string can enter the bag only through the list form or
		/// Put(string).
		/// </summary>
		public void Put(string[] strings)
		{
            try
            {
                if (strings == null || strings.Length < 1) return;

                for (int idx = 0; idx < strings.Length; ++idx)
                {
                    string str = strings[idx];
                    if (str != null && str.Length >= 1)
                        Put(str);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		/// <summary>
		/// The as-cast turns an element that is not a string into null, and that element is
		/// skipped. This differs from the value-type bags, where such an element makes the whole
		/// call fail.
		/// </summary>
		public void Put(ArrayList arrlist_strings)
		{
            try
            {
                if (arrlist_strings == null) return;
                if (arrlist_strings.Count < 1) return;

                for (int idx = 0; idx < arrlist_strings.Count; ++idx)
                {
                    string str = arrlist_strings[idx] as String;
                    if (str != null)
                        Put(str);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public void Remove(ArrayList arrlist_strings)
		{
            try
            {
                if (arrlist_strings == null) return;
                if (arrlist_strings.Count < 1) return;

                for (int idx = 0; idx < arrlist_strings.Count; ++idx)
                {
                    string str = arrlist_strings[idx] as String;
                    if (str != null)
                        Remove(str);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public void Remove(string[] strings)
		{
            try
            {
                if (strings == null) return;
                if (strings.Length < 1) return;

                for (int idx = 0; idx < strings.Length; ++idx)
                {
                    string str = strings[idx];
                    if (str != null)
                        Remove(str);
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
		}

		public bool Contains(string str)
		{
            try
            {
                return base.Contains((Object) str);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
		}

		public string[] GetValues()
		{
            try
            {
                if (Count == 0) return null;
                string[] str = new string[Count];
                Table.Keys.CopyTo(str, 0);
                return str;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
		}


		public string ToSortedCommaString()
		{
            try
            {
                if (Count < 1) return "";

                IComparer comparer = UtilMisc.DefaultComparer();

                ArrayList list = new ArrayList(GetValues());
                list.Sort(comparer);
                string str = UtilMisc.ArrayListToCommaString(list);
                return str;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
		}

		/// <summary>
		/// A null comparer falls back to the default-comparer overload, so both overloads then give
		/// the same text. An empty bag returns an empty string before the comparer is looked at.
		/// </summary>
		public string ToSortedCommaString(IComparer comparer)
		{
            try
            {
                if (Count < 1) return "";
                if (comparer == null) return ToSortedCommaString();

                ArrayList list = new ArrayList(GetValues());
                list.Sort(comparer);
                string str = UtilMisc.ArrayListToCommaString(list);
                return str;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
		}
	}
}

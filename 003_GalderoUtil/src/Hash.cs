/*
 * A string-keyed wrapper around a lazily created Hashtable. Most methods catch and log their
 * exceptions and return null, false or -1 instead of throwing. Long and enum keys are turned into
 * strings with ToString, so SafeSetObj(5, x) and SafeGetObj("5") reach the same entry, and an enum
 * key uses its member name. Every setter funnels into SafeSetObj, which replaces an existing entry
 * and ignores null or empty keys, and every SafeGet method funnels into SafeGetObj. Booleans and
 * positive longs are stored as strings and parsed back by their getters.
 */
using System;
using System.Collections;

namespace Galdero.Util
{
    [Serializable]
    public class Hash : ICloneable, IEnumerable
    {
        private Hashtable _table;

        private Hashtable Table
        {
            get
            {
                if (_table == null)
                    _table = new Hashtable();
                return _table;
            }
            set { _table = value; }

        }

        public Hash()
        {
        }

        /// <summary>
        /// Null comes back alike for a missing key, a null or empty key, and a key stored with a
        /// null value; Contains can tell the last case apart.
        /// </summary>
        public object SafeGetObj(string key)
        {
            try
            {
                if (key == null || key.Length < 1) return null;
                if (Table.Contains(key))
                    return Table[key];
                return null;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public object SafeGetObj(long id)
        {
            try
            {
                string key = id.ToString();
                return SafeGetObj(key);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public object SafeGetObj(Enum enkey)
        {
            try
            {
                string key = enkey.ToString();
                return SafeGetObj(key);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public bool SafeGetBool(Enum enkey)
        {
            return SafeGetBool(enkey.ToString());
        }

        /// <summary>
        /// Accepts either a real bool or a string equal to bool.TrueString, compared
        /// case-sensitively, which is the string SafeSetBool stores. A missing key, a lower-case
        /// "true" or any other value yields false.
        /// </summary>
        public bool SafeGetBool(string key)
        {
            try
            {
                object obj = SafeGetObj(key);
                if (obj == null) return false;
                Type ty = obj.GetType();
                if (ty == typeof(bool)) return (bool)obj;

                if (ty == typeof(string) && ((string)obj) == bool.TrueString)
                    return true;

                return false;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

        public string SafeGetStr(string key)
        {
            try
            {
                string str = SafeGetObj(key) as string;
                return str;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public string SafeGetStrAndWhackDQ(string key)
        {
            try
            {
                return SafeGetStrAndWhack(key, '"');
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Trims the string, then removes one leading and one trailing whack character, but only
        /// when both ends carry it. With a double quote: a quoted abc padded with spaces trims to
        /// "abc" and returns abc, two quotes alone return an empty string, and a lone quote or a
        /// text opening with a quote but not closing with one comes back unchanged. Text inside the
        /// pair is not trimmed again.
        /// </summary>
        public string SafeGetStrAndWhack(string key, char whack)
        {
            try
            {
                string str = SafeGetObj(key) as string;
                if (str == null) return null;

                str = str.Trim();
                if (str.Length < 1) return str;

                int len = str.Length;
                if (len < 2) return str;
                if (str[0] != whack) return str;
                if (str[len - 1] != whack) return str;
                if (len == 2) return "";
                return str.Substring(1, len - 2);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public string SafeGetStr(Enum enkey)
        {
            try
            {
                string key = enkey.ToString();
                string str = SafeGetObj(key) as string;
                return str;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Removing before adding is what makes this an overwrite, since Hashtable.Add throws on an
        /// existing key. A null value is stored as it is, and SafeGetObj then returns null just as
        /// for a missing key.
        /// </summary>
        public void SafeSetObj(string key, Object val)
        {
            try
            {
                if (key == null || key.Length < 1) return;
                if (Table.Contains(key))
                    Table.Remove(key);
                Table.Add(key, val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void SafeSetObj(Enum enkey, Object val)
        {
            try
            {
                string key = enkey.ToString();
                SafeSetObj(key, val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public long SafeGetPositiveLong(Enum enkey)
        {
            try
            {
                string key = enkey.ToString();
                return SafeGetPositiveLong(key);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return -1;
            }
        }

        /// <summary>
        /// Missing, non-string and empty values all give -1, which serves as the not-found result.
        /// Any other string is passed to UtilMisc.StringToPositiveLong.
        /// </summary>
        public long SafeGetPositiveLong(string key)
        {
            try
            {
                string str = SafeGetStr(key);
                if (str == null || str == "") return -1;

                return UtilMisc.StringToPositiveLong(str);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return -1;
            }
        }
        public void SafeSetPositiveLong(Enum enkey, long id)
        {
            try
            {
                string key = enkey.ToString();
                SafeSetPositiveLong(key, id);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Zero is accepted. A negative number is refused with a warning and leaves any earlier
        /// value in place. The number is stored as its decimal string, which SafeGetPositiveLong
        /// parses back.
        /// </summary>
        public void SafeSetPositiveLong(string key, long id)
        {
            try
            {
                if (id < 0)
                {
                    Diag.LogWarning("Attempt to set negative long in SafeSetPositiveLong");
                    return;
                }
                SafeSetStr(key, id.ToString());
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void SafeSetObj(long id, Object val)
        {
            try
            {
                string key = id.ToString();
                SafeSetObj(key, val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void SafeSetStr(string key, string val)
        {
            try
            {
                SafeSetObj(key, val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }


        public void SafeSetStrNonempty(Enum enkey, Enum enval)
        {
            try
            {
                SafeSetStrNonempty(enkey.ToString(), enval.ToString());
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
        public void SafeSetStrNonempty(Enum enkey, string val)
        {
            try
            {
                SafeSetStrNonempty(enkey.ToString(), val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Null or empty values are skipped rather than stored, so an existing entry for the key is
        /// kept and not blanked.
        /// </summary>
        public void SafeSetStrNonempty(string key, string val)
        {
            try
            {
                if (val == null || val.Length < 1) return;
                SafeSetStr(key, val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void SafeSetStr(Enum enkey, string val)
        {
            try
            {
                SafeSetObj(enkey.ToString(), val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void SafeSetStr(Enum enkey, Enum enval)
        {
            try
            {
                SafeSetObj(enkey.ToString(), enval.ToString());
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }



        public void SafeSetBool(long id, bool b)
        {
            try
            {
                SafeSetBool(id.ToString(), b);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
        public void SafeSetBool(Enum enkey, bool b)
        {
            try
            {
                SafeSetBool(enkey.ToString(), b);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Stores the strings bool.TrueString or bool.FalseString rather than a boxed bool;
        /// SafeGetBool reads either form.
        /// </summary>
        public void SafeSetBool(string key, bool b)
        {
            try
            {
                if (b) SafeSetObj(key, bool.TrueString);
                else SafeSetObj(key, bool.FalseString);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }


        public void SafeRemove(Enum enkey)
        {
            try
            {
                SafeRemove(enkey.ToString());
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void SafeRemove(long id)
        {
            try
            {
                SafeRemove(id.ToString());
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// A null key makes Hashtable.Contains throw; the exception is logged and nothing is
        /// removed.
        /// </summary>
        public void SafeRemove(string key)
        {
            try
            {
                if (Table.Contains(key))
                    Table.Remove(key);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }


        public bool Contains(long id)
        {
            try
            {
                string key = id.ToString();
                return Contains(key);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Unlike SafeGetObj, this tells a key stored with a null value apart from a missing one. A
        /// null key throws inside Hashtable and is reported as false.
        /// </summary>
        public bool Contains(string key)
        {
            try
            {
                bool contains = Table.Contains(key);
                return contains;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

        public int Count
        {
            get { return Table.Count; }
        }

        public bool Empty
        {
            get { return (Table.Count == 0); }
        }

        /// <summary>
        /// Copies one DictionaryEntry per key into arr starting at idx; CopyStringKeysTo copies
        /// only the keys. An array too small for Count items makes the copy throw, and the
        /// exception is logged.
        /// </summary>
        public void CopyTo(Array arr, int idx)
        {
            try
            {
                Table.CopyTo(arr, idx);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void CopyStringKeysTo(Array arr, int idx)
        {
            try
            {
                Table.Keys.CopyTo(arr, idx);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public IEnumerator GetEnumerator()
        {
            try
            {
                return Table.GetEnumerator();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public IDictionaryEnumerator GetDictEnumerator()
        {
            try
            {
                return Table.GetEnumerator();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the inner Hashtable itself, not a copy, so writes through it change this Hash
        /// and bypass SafeSetObj's checks. HashToXML.FromXML fills a Hash this way.
        /// </summary>
        public IDictionary AsDictionary()
        {
            try
            {
                return Table;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Parses every key with long.Parse, in hashtable order. A single key that is not a number
        /// makes the whole call return null.
        /// </summary>
        public long[] HashKeysAsLongs()
        {
            try
            {
                long[] coll = new long[Table.Count];
                IEnumerator ienum = Table.GetEnumerator();
                int i = 0;
                while (ienum.MoveNext())
                {
                    DictionaryEntry dict = (DictionaryEntry)ienum.Current;
                    coll[i++] = long.Parse(dict.Key.ToString());
                }
                return coll;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public string[] HashKeysAsStrings()
        {
            try
            {
                string[] coll = new string[Table.Count];
                IEnumerator ienum = Table.GetEnumerator();
                int i = 0;
                while (ienum.MoveNext())
                {
                    DictionaryEntry dict = (DictionaryEntry)ienum.Current;
                    coll[i++] = dict.Key.ToString();
                }
                return coll;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Hashtable.Clone is shallow: the new Hash has its own table, but its values are the same
        /// objects, so a mutable value changed through one Hash shows in both.
        /// </summary>
        public Object Clone()
        {
            try
            {
                Hash ht = new Hash();
                Hashtable clone = (Hashtable)Table.Clone();
                ht._table = clone;
                return ht;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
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
        /// Gives the upper argument for RandomIntString when a numeric key is generated: one
        /// hundred times the entry count, so 3 entries give 300. The threshold keeps the product
        /// within int range: 21474833 times 100 is 2147483300, below int.MaxValue, and larger
        /// counts are returned unmultiplied.
        /// </summary>
        protected int MaxIntForNumericKey()
        {
            try
            {
                int max = Count;
                if (max < 21474834)
                    max *= 100;
                return max;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return int.MaxValue;
            }
        }

        public string GenUniqueKeyByRand()
        {
            try
            {
                return GenUniqueKeyByIncr(null);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Starts from the requested name, or from a random number string when none is given, and
        /// applies UtilMisc.IncrementStringTail until Contains reports the name unused. The key is
        /// not stored, so it stays free only until someone sets it; two calls with the same name
        /// before storing return the same key.
        /// </summary>
        public string GenUniqueKeyByIncr(string reqname)
        {
            try
            {
                if (reqname == null || reqname.Length < 1)
                    reqname = UtilMisc.RandomIntString(1, MaxIntForNumericKey());

                while (Contains(reqname))
                {
                    reqname = UtilMisc.IncrementStringTail(reqname);
                }
                return reqname;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

         /// <summary>
         /// The live value collection of the inner table, not a snapshot.
         /// </summary>
         public ICollection Values
        {
            get { return Table.Values; }
        }

        /// <summary>
        /// Copies entries from mergeme over this table, so existing keys take mergeme's value.
        /// Entries with a non-string or empty key, or a null value, are skipped, so a merge can add
        /// and overwrite entries but never clear one.
        /// </summary>
        public void Merge(Hash mergeme)
        {
            try
            {
                if (mergeme == null) return;
                if (mergeme.Count < 1) return;
                IDictionaryEnumerator ide = mergeme.GetDictEnumerator();
                while (ide.MoveNext())
                {
                    string key = ide.Key as string;
                    if (key != null && key.Length >= 1)
                    {
                        object val = ide.Value;
                        if (val != null)
                            SafeSetObj(key, val);
                    }
                }
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    } // class Hash
} // namespace

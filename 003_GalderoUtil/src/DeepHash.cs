/*
 * A two-level map in which each main key leads to an inner Hash of subkey-to-value pairs. Set
 * creates the inner Hash for a main key on first use. Get and Contains reach the inner level
 * through GetSubKeys, and the two Remove forms work on one level each. Inner Hash objects are
 * stored and returned by reference, so one passed in through SetSubKeys or taken from GetSubKeys
 * stays shared with this map, and Clear and Remove(mainkey) empty it in place. Errors are caught
 * and logged through Diag, with null or false as the result.
 */
using System;
using System.Collections;

namespace Galdero.Util
{
    public class DeepHash : IEnumerable
    {
        protected Hash _hash = null;
        protected Hash Hash
        {
            get
            {
                if (_hash == null)
                    _hash = new Hash();
                return _hash;
            }
        }

        /// <summary>
        /// Every inner Hash is emptied before the outer entries are dropped, so a caller still
        /// holding one sees it emptied too. Outer values that are not a Hash are just dropped.
        /// </summary>
        public void Clear()
        {
            try
            {
                foreach (DictionaryEntry de in Hash)
                {
                    Hash h = de.Value as Hash;
                    if (h != null)
                        h.Clear();
                }
                Hash.Clear();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Enumerates the outer table as DictionaryEntry pairs of main key and inner Hash.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            try
            {
                return Hash.GetEnumerator();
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
                return Hash.GetDictEnumerator();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Stores the given Hash object itself, replacing any inner table already under the main
        /// key. Storing null here makes later Set calls for that key log a warning and do nothing.
        /// </summary>
        public void SetSubKeys(string mainkey, Hash sub)
        {
            try
            {
                Hash.SafeSetObj(mainkey, sub);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Null or empty keys are ignored. If the main key holds something other than a Hash, the
        /// cast below throws and the exception is logged. A new inner table is stored before it is
        /// filled; this works because the map keeps a reference to it, not a copy.
        /// </summary>
        public void Set(string mainkey, string subkey, object val)
        {
            try
            {
                if (mainkey == null || mainkey.Length < 1) return;
                if (subkey == null || subkey.Length < 1) return;

                Hash subtable = null;
                if (! Hash.Contains(mainkey))
                {
                    subtable = new Hash();
                    Hash.SafeSetObj(mainkey, subtable);
                }
                else
                {
                    // A main key that is present with a null value, which SetSubKeys can store,
                    // ends up in the warning branch.
                    subtable = (Hash) Hash.SafeGetObj(mainkey);;
                    if (subtable == null)
                    {
                        Diag.LogWarning("problem in DeepHash()");
                        return;
                    }
                }

                subtable.SafeSetObj(subkey, val);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public object Get(string mainkey, string subkey)
        {
            try
            {
                if (mainkey == null || mainkey.Length < 1) return null;
                if (subkey == null || subkey.Length < 1) return null;

                Hash subtable = GetSubKeys(mainkey);
                if (subtable == null) return null;
                
                object obj = subtable.SafeGetObj(subkey);
                return obj;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// True only when the main key has an inner Hash with at least one entry, so an inner table
        /// emptied by Remove(mainkey, subkey) counts as absent.
        /// </summary>
        public bool ContainsSubKeys(string mainkey)
        {
            try
            {
                if (mainkey == null || mainkey.Length < 1) return false;
                Hash subtable = (Hash)Hash.SafeGetObj(mainkey);;
                if (subtable == null) return false;
                if (subtable.Count < 1) return false;
                return true;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

        public Hash GetSubKeys(string mainkey)
        {
            try
            {
                if (mainkey == null || mainkey.Length < 1) return null;
                Hash subtable = (Hash)Hash.SafeGetObj(mainkey);;
                return subtable;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        public bool Contains(string mainkey, string subkey)
        {
            try
            {
                if (mainkey == null || mainkey.Length < 1) return false;
                if (subkey == null || subkey.Length < 1) return false;

                Hash subtable = GetSubKeys(mainkey);
                if (subtable == null) return false;
                if (! subtable.Contains(subkey)) return false;
                return true;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Removing the last subkey leaves an empty inner Hash under the main key. ContainsSubKeys
        /// then reports false, while Get and Contains simply miss.
        /// </summary>
        public void Remove(string mainkey, string subkey)
        {
            try
            {
                if (mainkey == null || mainkey.Length < 1) return;
                if (subkey == null || subkey.Length < 1) return;

                Hash subtable = GetSubKeys(mainkey);
                if (subtable == null) return;

                subtable.SafeRemove(subkey);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// A null main key makes Hash.Contains report false, so nothing happens. The inner Hash is
        /// cleared before it is removed, so references to it held elsewhere become empty as well.
        /// </summary>
        public void Remove(string mainkey)
        {
            try
            {
                if (! Hash.Contains(mainkey)) return;

                Hash subtable = GetSubKeys(mainkey);
                if (subtable != null)
                    subtable.Clear();

                Hash.SafeRemove(mainkey);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Checks the field first, so asking an unused DeepHash whether it is empty does not create
        /// its table.
        /// </summary>
        public bool Empty
        {
            get
            {
                if (_hash == null)
                    return true;
                return (Hash.Count == 0);
            }
        }

        /// <summary>
        /// Writes one line for each main key and an indented line for each subkey; a main key whose
        /// value is not a Hash gets only its own line. A null stored value makes ToString throw,
        /// which stops the listing and logs the exception in place of the closing line.
        /// </summary>
        public void LogContents()
        {
            try
            {
                Diag.LogLine("---- Begin DeepHash contents ---");

                foreach (DictionaryEntry de in Hash)
                {
                    string s1 = de.Key as string;
                    Diag.LogLine("Main key:\t" + s1);
                    
                    Hash h = de.Value as Hash;
                    if (h != null)
                    {
                        foreach (DictionaryEntry d in h)
                        {
                            string s2 = d.Key as string;
                            string s3 = d.Value.ToString();
                            Diag.LogLine("\tSubkey:\t" + s2 + "\t\t\tVal:  " + s3);
                        }
                    }
                }
                Diag.LogLine("---- End DeepHash contents ---");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
}

// Component ".Util\StringAttr.cs"
using System.Collections;
using System.Xml.Serialization;

namespace Galdero.Util
{
    #region StringAttr : copies
    /// <summary>
    /// Holds a key/value string pair that serializes as two XML attributes, plus static helpers
    /// that treat an array of such pairs as a small map. Adding and merging build new arrays, but
    /// Tweak writes new values into the existing entries, so callers should keep whatever array is
    /// returned. ToHash and FromHash convert between the array and a Hash, and DupeAndTossNullVals
    /// and Merge go through a Hash to rebuild the array. Of the helpers with a catch, three log the
    /// exception and return the input array; Merge returns null.
    /// </summary>
    public class StringAttr : System.ICloneable
    {
        [XmlAttribute]
        public string Key;

        [XmlAttribute]
        public string Val;

        public StringAttr()
        {
        }

        public StringAttr(string key, string val)
        {
            Key = key;
            Val = val;
        }

        /// <summary>
        /// The copy gets separate string instances; null fields stay null.
        /// </summary>
        public System.Object Clone()
        {
            StringAttr ret = new StringAttr();

            if(Key != null)
            {
                ret.Key = System.String.Copy(Key);
            }
            if(Val != null)
            {
                ret.Val = System.String.Copy(Val);
            }

            return ret;
        }

        /// <summary>
        /// Appends addme without copying it or the existing entries, so both arrays share the same
        /// StringAttr objects. If addme has no key or has a null value, the input comes back
        /// untouched. A null or empty input gives a one-element array. For example, two entries
        /// plus addme give a new array of three, with addme last.
        /// </summary>
        public static StringAttr[] DupeAndAdd(StringAttr[] attrs, StringAttr addme)
        {
            try {

                if(addme == null)
                {
                    return attrs;
                }

                if(addme.Key == null || addme.Key.Length < 1)
                {
                    return attrs;
                }

                if(addme.Val == null)
                {
                    return attrs;
                }

                if(attrs == null || attrs.Length < 1)
                {
                    return new StringAttr[] { addme };
                }

                StringAttr[] ret = new StringAttr[attrs.Length + 1];

                attrs.CopyTo(ret, 0);
                ret[attrs.Length] = addme;
                return ret;

            } catch (System.Exception e) {
                Diag.LogException(e);
                return attrs;
            }
        }

        // will return null if everything gets tossed
        public static StringAttr[] DupeAndTossNullVals(StringAttr[] attrs)
        {

            try {

                if(attrs == null || attrs.Length < 1)
                {
                    return attrs;
                }

                // ToHash keeps only pairs whose key and value are both non-empty. For example,
                // {a=1, b="", c=null} becomes {a=1}. If nothing survives, the Hash is empty, and
                // FromHash then returns null.
                Hash foo = ToHash(attrs);

                if(foo == null)
                {
                    return null;
                }

                StringAttr[] ret = FromHash(foo);

                return ret;
            } catch (System.Exception e) {

                Diag.LogException(e);
                return attrs;
            }
        }

        // Already existing attributes may have their values
        // "Tweaked" to a new value ; values of attributes whose
        // key their key is not present are appended. To declare 
        // an attribute forgotten, pass a tweaked attribute with a
        // null value
        public static StringAttr[] Tweak(StringAttr[] attrs, StringAttr tweaked)
        {
            try {

                if(tweaked == null)
                {
                    return attrs;
                }

                // A null or empty array is returned as is, even for a non-null tweak, so Tweak
                // never creates the first entry.
                if(attrs == null || attrs.Length < 1)
                {
                    return attrs;
                }

                bool is_null_tweaker = false;

                string key = tweaked.Key;
                string val = tweaked.Val;

                if(key == null || key.Length < 1)
                {
                    return attrs;
                }

                if(val == null)
                {
                    is_null_tweaker = true;
                }

                bool got_key = false;
                foreach(StringAttr sa in attrs)
                {
                    if(sa == null)
                    {
                        continue;
                    }
                    if(sa.Key == null || sa.Key.Length < 1)
                    {
                        continue;
                    }
                    // Every entry with a matching key gets the new value in place, which also
                    // changes any other array sharing these objects. With a null value, the
                    // entry's Val becomes null before it is filtered out below.
                    if(string.Equals(key, sa.Key))
                    {
                        got_key = true;
                        sa.Val = val;
                    }
                }

                // Example: tweaking b to null in {a=1, b=2} sets b's Val to null, and
                // DupeAndTossNullVals then returns a new array holding only a=1. Tweaking c=3
                // instead appends it, giving {a=1, b=2, c=3}.
                if(got_key)
                {
                    if(is_null_tweaker)
                    {
                        return DupeAndTossNullVals(attrs);
                    }
                }

                if(!got_key && !is_null_tweaker)
                {
                    return DupeAndAdd(attrs, tweaked);
                }

                return attrs;

            } catch (System.Exception e) {
                Diag.LogException(e);
                return attrs;
            }
        }

        /// <summary>
        /// Returns null for a null or empty array, but an empty Hash when entries exist and none
        /// has both a non-empty key and a non-empty value.
        /// </summary>
        public static Hash ToHash(StringAttr[] attrs)
        {
            if(attrs == null || attrs.Length < 1)
            {
                return null;
            }

            Hash hash = new Hash();

            foreach (StringAttr sa in attrs)
            {
                string key = sa.Key;
                string val = sa.Val;

                if(key != null && key.Length >= 1 &&
                    val != null && val.Length >= 1)
                {
                    hash.SafeSetStr(sa.Key, sa.Val);
                }
            }

            return hash;
        }

        /// <summary>
        /// Sizes the result to the Hash's Count and fills it in enumeration order, skipping entries
        /// whose key isn't a non-empty string or whose value isn't a string.
        /// </summary>
        public static StringAttr[] FromHash(Hash hash)
        {

            if(hash == null || hash.Count < 1)
            {
                return null;
            }

            int n_pairs = hash.Count;
            StringAttr[] ret = new StringAttr[n_pairs];
            IDictionaryEnumerator foo = hash.GetDictEnumerator();

            int idx = 0;

            while (foo.MoveNext())
            {
                string key = foo.Key as string;
                if(key == null || key.Length < 1)
                {
                    continue;
                }

                string val = foo.Value as string;
                if(val == null)
                {
                    continue;
                }

                ret[idx++] = new StringAttr(key, val);
            }

            return ret;
        }

        public static StringAttr[] Merge(StringAttr[] attrs, Hash mergeme)
        {
            try {

                if(mergeme == null)
                {
                    return attrs;
                }

                if(mergeme.Count == 0)
                {
                    return attrs;
                }

                // Works on a clone so the caller's Hash is left as is.
                Hash newhash = mergeme.Clone() as Hash;
                if(newhash == null)
                {
                    return attrs;
                }

                // Array entries are set into the cloned Hash after its own entries; a null attrs
                // is treated as empty.
                foreach(StringAttr sa in attrs ?? new StringAttr[0])
                {
                    if(sa.Key == null || sa.Key.Length < 1)
                    {
                        continue;
                    }
                    if(sa.Val == null)
                    {
                        continue;
                    }
                    newhash.SafeSetStr(sa.Key, sa.Val);
                }

                StringAttr[] ret = FromHash(newhash);

                return ret;

            } catch (System.Exception e) {
                
                Diag.LogException(e);
                return null;

            }
        }

        /// <summary>
        /// Returns the value of the first entry whose key matches exactly (ordinal and
        /// case-sensitive), or null when there is no match. A matching entry with a null Val also
        /// gives null.
        /// </summary>
        public static string LookupVal(StringAttr[] attrs, string key)
        {
            if(key == null || key.Length < 1)
            {
                return null;
            }
            if(attrs == null || attrs.Length < 1)
            {
                return null;
            }

            foreach(StringAttr sa in attrs)
            {
                if(string.Equals(sa.Key, key))
                {
                    return sa.Val;
                }
            }

            return null;
        }
    }
    #endregion

}

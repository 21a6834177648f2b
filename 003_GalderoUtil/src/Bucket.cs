/*
 * Holds TestCase objects in a lazily created Hash and checks an Item against them. Test stops at
 * the first test that fails and returns true only if every test passes, which makes it true for
 * any non-null item when the bucket holds no tests.
 */
using System;
using System.Collections;

namespace Galdero.Util
{
    public class Bucket
    {
        private Hash _hash = null;
        protected Hash Hash
        {
            get
            {
                if (_hash == null)
                    _hash = new Hash();
                return _hash;
            }
        }

        public Bucket()
        {
        }


        public Bucket(Hash hash)
        {
            AddTests(hash);
        }

        public Bucket(TestCase tc)
        {
            AddTest(tc);
        }

        public bool Test(Item item)
        {
            if (item == null) return false;
            IDictionaryEnumerator ide = Hash.GetDictEnumerator();
            while (ide.MoveNext())
            {
                TestCase tc = (TestCase)ide.Value;
                bool test = tc.Test(item);
                if (test == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Copies each entry under its existing key, so a key already in the bucket is overwritten.
        /// The casts sit outside any try, so a non-string key or a non-TestCase value throws out to
        /// the caller.
        /// </summary>
        public void AddTests(Hash hash)
        {
            if (hash == null) return;
            IDictionaryEnumerator ide = hash.GetDictEnumerator();
            while (ide.MoveNext())
            {
                string guid = (string)ide.Key;
                TestCase tc = (TestCase)ide.Value;
                Hash.SafeSetObj(guid, tc);
            }
        }

        public void AddTest(TestCase tc)
        {
            try
            {
                if (tc == null) return;
                // Keyed by a new unique string, so two tests wrapping the same
                // method are both kept.
                Hash.SafeSetObj(Guid.NewGuid().ToString(), tc);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
}

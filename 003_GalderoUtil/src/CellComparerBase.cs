using System;
using System.Collections;
using System.Windows.Forms;
using Galdero.Util.Layout;
using Infragistics.Win.UltraWinGrid;

namespace Galdero.Util {
    /// <summary>
    /// A base for an IComparer for cells in an UltraGridEx
    ///
    /// Compares based on the display text of the cells involved.
    /// Texts that both start with a digit and parse as positive numbers
    /// are compared as numbers.
    ///
    /// @note For efficiency, you might possibly want to cache dispnames per cell
    /// vs regen them each time compare is called
    ///
    /// Utility
    /// </summary>
    public class CellComparerBase :
        System.Collections.IComparer {
        private AppRoot _root = null;
        private IDataStore _items = null;
        private SchemaDisp _sd = null;

        protected System.Collections.IComparer _default_comparer = null;

        public CellComparerBase (AppRoot root, IDataStore items, SchemaDisp sd) {
            _root = root;
            _items = items;
            _sd = sd;
        }

        /// <summary>
        /// Dropping the cached comparer makes the next comparison build it again, so a language
        /// change takes effect.
        /// </summary>
        public void ResetLang () {
            _default_comparer = null;
        }

        protected System.Collections.IComparer DefaultComparer {
            get {
                if(_default_comparer == null)
                    _default_comparer = UtilMisc.DefaultComparer ();

                return _default_comparer;
            }
        }

        /////////////////////////////////////
        // IComparer interface

        public virtual int Compare (Object a, Object b) {
            try {
                string a_dispname, b_dispname;

                a_dispname = UtilUI.FigureCellDisplayText (_root, _items, _sd, a as UltraGridCell);
                b_dispname = UtilUI.FigureCellDisplayText (_root, _items, _sd, b as UltraGridCell);

                // If either text is null, CompareNulls decides the order and the text comparison
                // is skipped.
                if ((a_dispname == null) || (b_dispname == null))
                    return UtilMisc.CompareNulls (a_dispname, b_dispname);

                // nA is left unassigned here; it is filled by the out parameter before it is read.
                int nA, nB = -1;

                // special case that hints positive numbers
                if (TestPosInts (a_dispname, b_dispname, out nA, out nB))
                    return nA.CompareTo (nB);

                return a_dispname.CompareTo (b_dispname);

            } catch (Exception ex) {
                Diag.LogException (ex);
                // An error makes the pair count as equal, so one bad cell does not stop the whole
                // sort.
                return 0;
            }
        }

        /// <summary>
        /// Succeeds only when both strings are non-empty, both begin with a digit, and both give a
        /// non-negative value; otherwise it returns false.
        /// </summary>
        protected bool TestPosInts (string strA, string strB, out int intA, out int intB) {
            intA = -1;
            intB = -1;
            try {
                if ((strA == null) || (strA.Length < 1))
                    return false;

                if ((strB == null) || (strB.Length < 1))
                    return false;

                if (!Char.IsDigit (strA[0]))
                    return false;

                if (!Char.IsDigit (strB[0]))
                    return false;

                intA = UtilMisc.StringToPositiveInt (strA);
                intB = UtilMisc.StringToPositiveInt (strB);

                // A negative result from StringToPositiveInt is treated as a failed parse, for
                // example "12abc" if the helper rejects it.
                if ((intA < 0) || (intB < 0))
                    return false;

                return true;

            } catch (Exception ex) {
                Diag.LogException (ex);
                return false;
            }
        }
    }

}

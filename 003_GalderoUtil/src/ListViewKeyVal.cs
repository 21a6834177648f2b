/*
 * Two-column list view of key/value rows built from ListViewItemKeyVal. InitColumns must run
 * first: it stores the AppRoot, creates both columns with localized headers and records their
 * indexes. ResetLang then relabels the headers and asks each key/value row to re-resolve its key.
 * SelItem returns the single selected row, and Find looks a row up by its displayed key.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
    // A list view for Key/Value pairs.
    public class ListViewKeyVal : ListViewEx
    {
        /// <summary>
        /// Initial pixel widths of the key and value columns.
        /// </summary>
        protected const int _kw = 150;
        protected const int _vw = 150;

        /// <summary>
        /// These stay -1 until InitColumns runs; ValidColumns uses them to skip relabeling before
        /// then.
        /// </summary>
        protected int _keyidx       = -1;
        protected int _validx       = -1;

        protected ColumnHeader _keycolumn = null;
        protected ColumnHeader _valcolumn = null;


        public ListViewKeyVal()
        {
            MultiSelect = true;
            AllowColumnReorder = false;
            GridLines = true;
            Scrollable = true;
            View = View.Details;
            LabelEdit = false;
        }

        protected bool ValidColumns
        {
            get
            {
                if (_keyidx < 0)                  return false;
                if (_validx < 0)               return false;
                if (_keyidx >= Columns.Count)     return false;
                if (_validx >= Columns.Count)  return false;
                if (_keycolumn == null)         return false;
                if (_valcolumn == null)      return false;

                return true;
            }
        }

        public void InitColumns( AppRoot root )
        {
            Root = root;
            // Without a Root no columns are created, so later ResetLang calls leave the headers
            // alone.
            if (Root == null) return;

            // Clearing first makes a repeated call rebuild the two columns instead of appending
            // more.
            Columns.Clear();

            string dispkey, dispval;
            FigureColumnDisplay( out dispkey, out dispval );

            _keycolumn = Columns.Add( dispkey, _kw );
            _valcolumn = Columns.Add( dispval, _vw );

            _keyidx         = Columns.IndexOf( _keycolumn );
            _validx         = Columns.IndexOf( _valcolumn );
        }

        protected void FigureColumnDisplay( out string dispkey, out string dispval )
        {
            // Both headers fall back together: if the Root is missing or either resource is empty,
            // both get the literal placeholders.
            if (Root != null)
            {
                dispkey  = Root.ResStr( "ts_header_column_key" );
                if (dispkey != null && dispkey.Length >= 1)
                {
                    dispval  = Root.ResStr( "ts_header_column_val" );
                    if (dispval != null && dispval.Length >= 1)
                    {
                        return;
                    }
                }
            }

            dispkey = "*Name";
            dispval = "*Value";
        }

        protected void ResetLangColumns()
        {
            try
            {
                if (!ValidColumns) return;

                string dispkey, dispval;
                FigureColumnDisplay( out dispkey, out dispval );

                _keycolumn.Text = dispkey;
                _valcolumn.Text = dispval;
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }


        protected void ResetLangItems()
        {
            try
            {
                if (Items == null || Items.Count < 1) return;

                ListViewItemKeyVal li;
                foreach (ListViewItem item in Items)
                {
                    if (item == null)           continue;
                    // Rows of other types are skipped, since only ListViewItemKeyVal re-resolves
                    // its key.
                    li = item as ListViewItemKeyVal;
                    if (li == null)             continue;
                    li.ResetLang();
                }
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        public override void ResetLang()
        {
            try
            {
                // Order: the base refreshes the resizing notice, then the headers are relabeled,
                // then each row.
                base.ResetLang();
                ResetLangColumns();
                ResetLangItems();
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        public ListViewItemKeyVal SelItem
        {
            get
            {
                // MultiSelect is on, so this is null when no row or several rows are selected, or
                // when the selected row is not a key/value row.
                if (SelIdx < 0) return null;
                return Items[SelIdx] as ListViewItemKeyVal;
            }
        }

        public ListViewItemKeyVal Find( string dispkey )
        {
            try
            {
                if (Items.Count < 1) return null;
                foreach( ListViewItemKeyVal i in Items )
                {
                    if (i == null)               continue;
                    // The comparison is against the displayed, localized key, so callers pass
                    // display text, not a resource key. The first match is returned.
                    if (string.Equals( dispkey, i.Key ))
                    {
                        return i;
                    }
                }
                
                return null;
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
                return null;
            }
        }
    }
}

/*
 * Grid-list behavior for reports, drawn from the configuration item store. DS and FindItem go
 * through ConfigItems, and the Sanity override requires Root, ViewMgr, Tab, DS and DataStore
 * before any action runs. Creating and deleting are refused outright: DoCreateNew returns null and
 * ThrowDeleteWarning answers No without a dialog. Of the permission keys, only modify has a value;
 * add, cut, copy, paste and delete return null. The layout shows category, name and description,
 * sorted by category with filtering on.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Galdero.Util.Layout;
using ActiveReports;

namespace Galdero.Util {
    /// <summary>
    /// Report behavior that drives the display in the grixameex
    ///
    /// Utility
    /// </summary>
    public class ReportBehavior :
        GridListBehaviorBase // base class
        {
        public override void Init (ITab tab, UltraGridEx grid)
        {
            try {
                base.Init (tab, grid);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        /////////////////////////////////////////////////////////////////
        // Main Functions

        protected override System.Data.DataSet DS {
            get {
                // A null ConfigItems gives a null DS, which in turn makes Sanity false.
                if(ConfigItems == null)
                    return null;
                return ConfigItems.RawDS;
            }
        }

        public override Item FindItem (string guid)
        {
            try {
                // Looks the GUID up in ConfigItems. Any exception, including one from a null
                // ConfigItems, is logged and returned as null.
                Item ret = ConfigItems.GetItem (guid);
                return ret;

            } catch (Exception ex) {
                Diag.LogException (ex);
                return null;
            }
        }

        public override void Remove (string[] guids, bool purge)
        {
            try {
                // Only adds exception logging around the base removal.
                base.Remove (guids, purge);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public override void DefaultLayout ()
        {
            try {
                if(!Sanity)
                    return;

                // Base layout runs first; the three column formats and the band settings below are
                // applied on top of it.
                DefaultLayout_Pre(); // do the default layout first

                FormatColumn ("t_report_10_category"  , false, 0, 100);
                FormatColumn ("t_report_10_name"      , false, 1, 150);
                FormatColumn ("t_report_10_description" , false, 2, 300);

                // Auto-fit is switched off after the columns are formatted.
                this.Layout.AutoFitColumns = false;

                DataBand.Override.AllowRowFiltering = DefaultableBoolean.True;
                // Category is marked as the ascending sort column, after row filtering has been
                // enabled for the band.
                DataBand.Columns["t_report_10_category"].SortIndicator = SortIndicator.Ascending;

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public virtual object DoCreateNew (object hint)
        {
            // Returns null for every hint.
            return null; // refuse
        }

        public virtual Item ItemFromSelEvent (Item item)
        {
            return null;
        }

        public override DialogResult ThrowDeleteWarning ()
        {
            // Shows no dialog and always answers No, even when Sanity passes.
            return DialogResult.No; // refuse
        }

        public override string NonModalEditCmd {
            get {
                return "ft_activate_report";
            }
        }

        /////////////////////////////////////
        // Sanities

        protected override bool Sanity { // overshadow
            get {
                try {
                    // Each check returns false at the first missing piece. The DS check goes
                    // through the override above, so it also fails when ConfigItems is null. An
                    // exception while checking is logged and also gives false.
                    if (Root == null)
                        return false;
                    if (ViewMgr == null)
                        return false;
                    if (Tab == null)
                        return false;
                    if (DS == null)
                        return false;
                    if (DataStore == null)
                        return false;

                    return true;
                } catch (Exception ex) {
                    Diag.LogException (ex);
                    return false;
                }
            }
        }

        /////////////////////////////////////////////////////////////////
        // Props

        public override string Name {
            get {
                return "ts_gridlist_reports";
            }
        }

        public virtual string ImgKey {
            get {
                return "report.bmp";
            }
        }

        public override string BindingTableResStr {
            get {
                return "t_report_10";
            }
        }

        public virtual string CanAddNewResStr {
            get {
                // Null here and for cut, copy, paste and delete. Modify is the only report
                // permission that has a key.
                return null;
            }
        }

        public virtual string CanModifyResStr {
            get {
                // The only non-null permission key for reports.
                return "fts_report_modify";
            }
        }

        public virtual string CanCutResStr {
            get {
                return null;
            }
        }

        public virtual string CanCopyResStr {
            get {
                return null;
            }
        }

        public virtual string CanPasteResStr {
            get {
                return null;
            }
        }

        public virtual string CanDeleteResStr {
            get {
                return null;
            }
        }

    }

}

/*
 * Configures a contacts grid list on top of GridListBehaviorBase. It lays out six contact columns
 * in a two-row cell layout, sorts them by display name, builds new contact items from a hash made
 * by ContactsUtil, and asks the user before a delete. The remaining properties return fixed
 * resource-string keys that the base and its callers use for the list name, image and command
 * permissions. Each action checks the base Sanity flag first and turns any exception into a log
 * entry plus a refusal value (null or No), so a failure is never passed on to the grid.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Galdero.Util.Layout;
using ActiveReports;

namespace Galdero.Util {
    /// <summary>
    /// Contact behavior that drives the display in the grixameex
    ///
    /// Utility
    /// </summary>
    public class ContactBehavior :
        GridListBehaviorBase, // base class
        // events
        IGridListBehavior     // Behavior interface. Implements most of the interface
        {
        public override void Init (ITab tab, UltraGridEx grid)
        {
            try {
                // Exceptions from base initialization are logged here and not passed on to the
                // caller.
                base.Init (tab, grid);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public override void DefaultLayout ()
        {
            try {
                if(!Sanity)
                    return;

                // Runs before the row-layout cells are set, so the per-column settings below are
                // applied on top of the base layout instead of being reset by it.
                DefaultLayout_Pre(); // do the default layout first

                DataBand.UseRowLayout = true;

                ColumnsCollection cc = DataBand.Columns;

                // The numbers are passed unchanged to the base FormatRowLayout. The first three
                // columns use 0/0, 5/0 and 8/0 for the third and fourth arguments, and the last
                // three use 0/2, 4/2 and 8/2. Keep that pattern in mind when adding or moving a
                // column.
                FormatRowLayout(cc["t_contact_10_dispname"]      , -1, 0, 0, 5, 2, 1, -1);
                FormatRowLayout(cc["t_contact_10_job"]           , -1, 5, 0, 3, 2, 2, -1);
                FormatRowLayout(cc["t_contact_10_email_primary"] , -1, 8, 0, 4, 2, 1, -1);
                FormatRowLayout(cc["t_contact_10_mobilephone"]   , -1, 0, 2, 4, 2, 1, -1);
                FormatRowLayout(cc["t_contact_10_homephone"]     , -1, 4, 2, 4, 2, 1, -1);
                FormatRowLayout(cc["t_contact_10_bizphone"]      , -1, 8, 2, 4, 2, 1, -1);

                // Marks display name as the ascending sort column once the layout is set; row
                // filtering is then switched on for the whole band.
                DataBand.Columns["t_contact_10_dispname"].SortIndicator = SortIndicator.Ascending;

                DataBand.Override.AllowRowFiltering = DefaultableBoolean.True;

            } catch (Exception ex) {
                Diag.LogException(ex);
            }
        }

        public object DoCreateNew (object hint)
        {
            try {
                if(!Sanity)
                    return null;

                // The `as` cast gives null for any hint that is not a CmdEventArgs, and that null
                // is passed on to NewContactHash unchanged.
                CmdEventArgs cea = hint as CmdEventArgs;

                DeepHash hash = ContactsUtil.NewContactHash (Root, UserItems, cea);

                // A null hash is logged as a warning and reported to the caller as null, the same
                // result as a failed sanity check or an exception.
                if (hash == null) {
                    Diag.LogWarning ("Problem making new Contact");
                    return null;
                }

                Item ret = UserItems.NewItemFromDeepHash (hash);

                return ret;
            } catch (Exception ex) {
                Diag.LogException (ex);
                return null;
            }
        }

        public override DialogResult ThrowDeleteWarning ()
        {
            try {
                if(!Sanity)
                    return DialogResult.No;

                DialogResult dr;

                // The dialog text and caption come from resource keys, and its Yes or No is
                // returned as is. A failed sanity check or an exception answers No, so those paths
                // never return Yes.
                dr = MessageBoxEx.ShowYesNo (
                         Root,
                         "fts_contact_delete_formatspec",
                         "fts_contact_delete_confirm",
                         "ts_appname", ""
                     );
                return dr;

            } catch (Exception ex) {
                Diag.LogException (ex);
                return DialogResult.No;
            }
        }

        /// <summary>
        /// Ignores the item and returns null every time. It is virtual so a subclass can map a
        /// selection event to an item.
        /// </summary>
        public virtual Item ItemFromSelEvent (Item item)
        {
            return null;
        }

        ///////////////////////////////////////////////////////////////
        // Props

        public override string Name {
            get {
                // Returns a resource-string key, not display text. The property getters that
                // follow likewise return fixed keys.
                return "ts_gridlist_contacts";
            }
        }

        public virtual string ImgKey {
            get {
                return "contact.bmp";
            }
        }

        public override string BindingTableResStr {
            get {
                // The table key. Every column name used in DefaultLayout begins with this prefix.
                return "t_contact_10";
            }
        }


        public string CanAddNewResStr {
            get {
                return "fts_contact_addnew";
            }
        }

        public string CanModifyResStr {
            get {
                return "fts_contact_modify";
            }
        }

        public string CanCutResStr {
            get {
                return "fts_contact_cut";
            }
        }

        public string CanCopyResStr {
            get {
                return "fts_contact_copy";
            }
        }

        public string CanPasteResStr {
            get {
                return "fts_contact_paste";
            }
        }

        public string CanDeleteResStr {
            get {
                return "fts_contact_delete";
            }
        }

        public override string NonModalEditCmd {
            get {
                return "ft_activate_contact";
            }
        }

    }

}

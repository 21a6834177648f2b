/*
 * Configures a locations grid list on top of GridListBehaviorBase, following the same pattern as
 * the contacts behavior. It lays out three location columns, sorts by name, builds new items from
 * a hash made by LocationsUtil, and confirms deletes through a Yes/No dialog. Apart from Init,
 * each action checks Sanity first and logs any exception, returning null or No instead of
 * throwing.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Galdero.Util.Layout;
using ActiveReports;

namespace Galdero.Util {
    /// <summary>
    /// Location behavior that drives the display in the grixameex
    ///
    /// Utility
    /// </summary>
    public class LocationBehavior :
        GridListBehaviorBase, // base class
        // events
        IGridListBehavior     // Behavior interface. Implements most of the interface
        {
        public override void Init (ITab tab, UltraGridEx grid)
        {
            // Unlike the other actions, this has no try block, so an exception from base
            // initialization reaches the caller.
            base.Init (tab, grid);
        }

        public override void DefaultLayout ()
        {
            try {
                if(!Sanity)
                    return;

                // Runs before the columns are formatted, so the three calls below are applied on
                // top of the base layout.
                DefaultLayout_Pre(); // do the default layout first

                // The arguments go straight to the base FormatColumn. The third argument runs 0,
                // 1, 2 in call order.
                FormatColumn ("t_location_10_name", false, 0, 200);
                FormatColumn ("t_location_10_tel" , false, 1, 100);
                FormatColumn ("t_location_10_addr", false, 2, 200);

                // Guards the column indexer below. If the band has no name column, the method
                // returns after formatting and sets no sort indicator.
                if(!DataBand.Columns.Exists("t_location_10_name"))
                    return;

                DataBand.Columns["t_location_10_name"].SortIndicator = SortIndicator.Ascending;

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        public object DoCreateNew (object hint)
        {
            try {
                if(!Sanity)
                    return null;

                // The `as` cast gives null for any hint that is not a CmdEventArgs, and that null
                // is passed to NewLocationHash as is.
                CmdEventArgs cea = hint as CmdEventArgs;

                DeepHash hash = LocationsUtil.NewLocationHash (
                                    Root,
                                    UserItems,
                                    cea
                                );

                // A null hash is logged as a warning and returned as null, the same result as a
                // failed sanity check or an exception.
                if (hash == null) {
                    Diag.LogWarning ("Problem making new Location");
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

                // The reply is returned as the user gave it. A failed sanity check or an exception
                // gives No, so those paths never return Yes.
                dr = MessageBoxEx.ShowYesNo (
                         Root,
                         "ts_location_delete_formatspec",
                         "ts_location_delete_confirm",
                         "ts_appname", ""
                     );
                return dr;

            } catch (Exception ex) {
                Diag.LogException (ex);
                return DialogResult.No;
            }
        }

        public virtual Item ItemFromSelEvent (Item item)
        {
            // Always null, whatever item is passed. It is virtual so a subclass can supply a
            // mapping.
            return null;
        }

        ///////////////////////////////////////////////////////////////
        // Props

        public override string Name {
            get {
                return "ts_gridlist_locations";
            }
        }

        public virtual string ImgKey {
            get {
                return "location.bmp";
            }
        }

        public override string BindingTableResStr {
            get {
                // The table key. All three column names formatted above start with this prefix.
                return "t_location_10";
            }
        }


        public string CanAddNewResStr {
            get {
                // The permission keys here use the ts_location_ prefix.
                return "ts_location_addnew";
            }
        }

        public string CanModifyResStr {
            get {
                return "ts_location_modify";
            }
        }

        public string CanCutResStr {
            get {
                return "ts_location_cut";
            }
        }

        public string CanCopyResStr {
            get {
                return "ts_location_copy";
            }
        }

        public string CanPasteResStr {
            get {
                return "ts_location_paste";
            }
        }

        public string CanDeleteResStr {
            get {
                return "ts_location_delete";
            }
        }

        public override string NonModalEditCmd {
            get {
                return "ft_activate_location";
            }
        }

    }

}

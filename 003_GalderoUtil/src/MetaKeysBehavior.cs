/*
 * Abstract grid-list behavior for a key/value table. It lays out the key and value columns, hides
 * rows whose related table is t_common_10, and confirms deletes without asking. It provides no
 * DoCreateNew; concrete subclasses supply the rest of the interface. Its resource-key properties
 * are virtual so subclasses can replace them.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Galdero.Util.Layout;
using ActiveReports;

namespace Galdero.Util {
    /// <summary>
    /// MetaKeys behavior that drives the display in the grixameex
    ///
    /// Utility
    /// </summary>
    public abstract class MetaKeysBehavior :
        GridListBehaviorBase // base class
        {
        public override void Init (ITab tab, UltraGridEx grid)
        {
            // Adds nothing to base initialization, and an exception here is not caught.
            base.Init (tab, grid);
        }

        public override void DefaultLayout ()
        {
            try {
                if(!Sanity)
                    return;

                // Base layout runs first, and the two column formats are applied on top of it.
                DefaultLayout_Pre(); // do the default layout first

                FormatColumn ("t_metakeys_10_key"  , false, 0, 200);
                FormatColumn ("t_metakeys_10_value", false, 1, 200);

            } catch (Exception ex) {
                Diag.LogException (ex);
            }
        }

        /// <summary>
        /// Returns null for every item. Unlike the other behaviors in this set, it is not virtual.
        /// </summary>
        public Item ItemFromSelEvent (Item item)
        {
            return null;
        }

        public override void InitRow (Item item, UltraGridRow row)
        {
            try {
                // Base row setup runs before any check, so rows that are hidden later still
                // receive the base initialization.
                base.InitRow (item, row);

                if(item == null)
                    return;

                if(row == null)
                    return;

                // Reads the related-table attribute from the item's t_metakeys_10 data. A null or
                // empty value leaves the row as the base set it.
                string relTable = item.GetStringAttr (
                                      "t_metakeys_10",
                                      "t_metakeys_10_related_table"
                                  );

                if ((relTable == null) || (relTable.Length < 1))
                    return;

                // Only t_common_10 has a case here. Every other table name falls through and
                // leaves the row visible.
                switch (String.Intern (relTable)) {

                    case "t_common_10":
                        // Can't edit these keys
                        row.Hidden = true;
                        // Clearing the selection as well as hiding keeps a hidden row from
                        // remaining part of the grid's selection.
                        row.Selected = false;
                        break;

                } // switch

            } catch (Exception ex) {

                Diag.LogException (ex);
            }
        }

        public override DialogResult ThrowDeleteWarning ()
        {
            try {
                if(!Sanity)
                    return DialogResult.No;

                // Returns Yes without showing any dialog whenever Sanity passes. Only a failed
                // check or an exception gives No.
                return DialogResult.Yes; // auto-confirm

            } catch (Exception ex) {
                Diag.LogException (ex);
                return DialogResult.No;
            }
        }

        ///////////////////////////////////////////////////////////////
        // Props

        public override string Name {
            get {
                // A resource key for the list name. The getters below likewise return fixed
                // resource keys.
                return "ts_gridlist_metakeys";
            }
        }

        public virtual string ImgKey {
            get {
                return "metakeys.bmp";
            }
        }

        public override string BindingTableResStr {
            get {
                return "t_metakeys_10";
            }
        }

        public virtual string CanModifyResStr {
            get {
                // These keys use the ts_metakeys_menu_ prefix. Each one is virtual so a subclass
                // can substitute its own.
                return "ts_metakeys_menu_modify";
            }
        }

        public virtual string CanAddNewResStr {
            get {
                return "ts_metakeys_menu_addnew";
            }
        }

        public virtual string CanCutResStr {
            get {
                return "ts_metakeys_menu_cut";
            }
        }

        public virtual string CanCopyResStr {
            get {
                return "ts_metakeys_menu_copy";
            }
        }

        public virtual string CanPasteResStr {
            get {
                return "ts_metakeys_menu_paste";
            }
        }

        public virtual string CanDeleteResStr {
            get {
                return "ts_metakeys_menu_delete";
            }
        }
    }

}

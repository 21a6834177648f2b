/*
 * Creates show-info entries as meta-key items tied to the ft_showinfo_10 table, giving each new
 * entry a default key that is not already taken. It also routes the interface's selection-event
 * lookup to MetaKeysBehavior.
 */
using System;

using Galdero.Util;

namespace Galdero.FilmTool
{

    /// <summary>
    /// The schemalist is similar to the metakeys
    /// </summary>
    public class FTShowInfoBehavior : MetaKeysBehavior , IGridListBehavior
    {
        public object DoCreateNew(object hint) {
            try {
                if(!Sanity) {
                    return null ;
                }
                string key = Root.ResStr("fts_showinfo_untitled_key");
                string val = Root.ResStr("fts_showinfo_untitled_val");

                // If the untitled key is already used for ft_showinfo_10, FindNextName derives
                // another name from the existing t_metakeys_10_key values, so repeated creates do
                // not reuse a key.
                if(UserItems.HasMeta(key, "ft_showinfo_10")) {
                    key = UtilMisc.FindNextName(
                        key,
                        UserItems,
                        "t_metakeys_10",
                        "t_metakeys_10_key") ;
                }

                // The hash carries only the item type, related table, key and value set here into
                // NewItemFromDeepHash.
                DeepHash hash = new DeepHash() ;
                hash.Set("t_common_10", "t_common_10_item_type", "t_metakeys_10") ;
                hash.Set("t_metakeys_10", "t_metakeys_10_related_table", "ft_showinfo_10");
                hash.Set("t_metakeys_10", "t_metakeys_10_key", key) ;
                hash.Set("t_metakeys_10", "t_metakeys_10_value", val) ;
                
                Item newitem = UserItems.NewItemFromDeepHash(hash);
                return newitem ;
            } catch(Exception ex) {
                Diag.LogException(ex) ;
                return null ;
            }
        }

        public override string NonModalEditCmd
        {
            get
            {
                return "ft_activate_showinfo";
            }
        }
        #region IGridListBehavior Members
        Item IGridListBehavior.ItemFromSelEvent(Item a)
        {
            // This explicit implementation makes calls through IGridListBehavior use the base
            // class's selection-event handling.
            return base.ItemFromSelEvent(a);
        }
        #endregion
    }
}

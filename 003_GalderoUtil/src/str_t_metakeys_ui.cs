namespace Galdero.Util
{
  /// <summary>
  /// Strings relating to the metakeys user interface.
  /// </summary>
  public class str_t_metakeys_ui
  {
    /// <summary>
    /// create new metakey menu item
    /// </summary>
    public const string ts_metakeys_menu_addnew = "ts_metakeys_menu_addnew";
    
    /// <summary>
    /// modify metakey menu item
    /// </summary>
    public const string ts_metakeys_menu_modify = "ts_metakeys_menu_modify";
    
    /// <summary>
    /// metakeys cut menu item
    /// </summary>
    public const string ts_metakeys_menu_cut = "ts_metakeys_menu_cut";
    
    /// <summary>
    /// metakeys copy menu item
    /// </summary>
    public const string ts_metakeys_menu_copy = "ts_metakeys_menu_copy";
    
    /// <summary>
    /// metakeys paste menu item
    /// </summary>
    public const string ts_metakeys_menu_paste = "ts_metakeys_menu_paste";

    /// <summary>
    /// metakeys delete menu item
    /// </summary>
    public const string ts_metakeys_menu_delete = "ts_metakeys_menu_delete";

    /// <summary>
    /// The protected constructor keeps this class from being instantiated directly.
    /// </summary>
    protected str_t_metakeys_ui()
    {
    }
  }
}

namespace Galdero.Util
{
  /// <summary>
  /// Resource strings for locations UI.
  /// </summary>
  public class str_t_locations_ui
  {
    /// <summary>fallback</summary>
    public const string	ts_location_displayfallback = "ts_location_displayfallback";
    /// <summary>
    /// default name
    /// </summary>
    public const string	ts_location_defname	    = "ts_location_defname";


    // tabs
    /// <summary>
    /// general tab label
    /// </summary>
    public const string	ts_location_tab_general     = "ts_location_tab_general";
    /// <summary>
    /// address tab label
    /// </summary>
    public const string	ts_location_tab_address     = "ts_location_tab_address";
    /// <summary>
    /// availability tab label
    /// </summary>
    public const string	ts_location_tab_avail       = "ts_location_tab_avail";
    /// <summary>
    /// notes tab label
    /// </summary>
    public const string	ts_location_tab_notes       = "ts_location_tab_notes";


    // labels
    /// <summary>
    /// name label
    /// </summary>
    public const string	ts_loc_label_name	    = "ts_loc_label_name";
    /// <summary>
    /// telephone label
    /// </summary>
    public const string	ts_loc_label_tel	    = "ts_loc_label_tel";
    /// <summary>
    /// permit label
    /// </summary>
    public const string	ts_loc_label_permit	    = "ts_loc_label_permit";
    /// <summary>
    /// address label
    /// </summary>
    public const string	ts_loc_label_addr	    = "ts_loc_label_addr";
    /// <summary>
    /// city label
    /// </summary>
    public const string	ts_loc_label_city	    = "ts_loc_label_city";
    /// <summary>
    /// state/province label
    /// </summary>
    public const string	ts_loc_label_stateprov	    = "ts_loc_label_stateprov";
    /// <summary>
    /// post code label
    /// </summary>
    public const string	ts_loc_label_postcode	    = "ts_loc_label_postcode";
    /// <summary>
    /// country label
    /// </summary>
    public const string	ts_loc_label_country	    = "ts_loc_label_country";
    
    /// <summary>
    /// map button label
    /// </summary>
    public const string	ts_loc_btn_map		    = "ts_loc_btn_map";
    /// <summary>
    /// notes label
    /// </summary>
    public const string	ts_loc_label_notes	    = "ts_loc_label_notes";


    // menus and shortcuts
    /// <summary>
    /// add new
    /// </summary>
    public const string	ts_location_addnew          = "ts_location_addnew";
    /// <summary>
    /// modify
    /// </summary>
    public const string	ts_location_modify          = "ts_location_modify";
    /// <summary>
    /// cut
    /// </summary>
    public const string	ts_location_cut             = "ts_location_cut";
    /// <summary>
    /// copy
    /// </summary>
    public const string	ts_location_copy            = "ts_location_copy";
    /// <summary>
    /// paste
    /// </summary>
    public const string	ts_location_paste           = "ts_location_paste";
    /// <summary>
    /// delete
    /// </summary>
    public const string	ts_location_delete          = "ts_location_delete";

    /// <summary>
    /// deletion confirmation
    /// </summary>
    public const string	ts_location_delete_confirm  = "ts_location_delete_confirm";
    /// <summary>
    /// deletion confirmation format spec
    /// </summary>
    public const string	ts_location_delete_formatspec  = "ts_location_delete_formatspec";

    //
    // other
    //
    /// <summary>
    /// location link tooltip
    /// </summary>
    public const string	ts_location_link_tooltip = "ts_location_link_tooltip";
    /// <summary>
    /// location link label
    /// </summary>
    public const string	ts_location_link_label = "ts_location_link_label";

    /// <summary>
    /// The protected constructor keeps this constants-only class from being instantiated directly.
    /// </summary>
    protected str_t_locations_ui()
    {
    }
  }
}

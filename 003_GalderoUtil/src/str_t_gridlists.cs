namespace Galdero.Util
{
  /// <summary>
  /// Resource strings for showing lists in grids.
  /// </summary>
  public class str_t_gridlists
  {
    /// <summary>
    /// group label: lists
    /// </summary>
    public const string	ts_gridlists_group_lists	= "ts_gridlists_group_lists";
    /// <summary>
    /// group label: categories
    /// </summary>
    public const string	ts_gridlists_group_categories	= "ts_gridlists_group_categories";
    /// <summary>
    /// default string to insert
    /// </summary>
    public const string	ts_lists_default_string		= "ts_lists_default_string";
    /// <summary>
    /// grid select hint
    /// </summary>
    public const string	ts_grid_select_hint		= "ts_grid_select_hint";

    /// <summary>metakey column</summary>
    public const string	ts_gridlist_metakeys		= "ts_gridlist_metakeys";
    /// <summary>locations column</summary>
    public const string	ts_gridlist_locations		= "ts_gridlist_locations";
    /// <summary>contacts column</summary>
    public const string	ts_gridlist_contacts		= "ts_gridlist_contacts";
    /// <summary>reports column</summary>
    public const string	ts_gridlist_reports		= "ts_gridlist_reports";

    /// <summary>
    /// huge image in PNG format constant
    /// </summary>
    public const string	ts_huge_img			= "128x128_";
    /// <summary>
    /// larger image in PNG format constant
    /// </summary>
    public const string ts_large_img			= "32x32_";
    /// <summary>
    /// small image in PNG format constant
    /// </summary>
    public const string ts_small_img			= "16x16_";
    /// <summary>
    /// PNG image extension
    /// </summary>
    public const string ts_img_ext			= ".png";
    
    /// <summary>
    /// concat col tag
    /// </summary>
    public const string	ts_concat_col			= "ts_concat_col";
  }
}

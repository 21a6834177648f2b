namespace Galdero.Util
{
  /// <summary>
  /// Property parameter keys and the common table's names under one name; most of them are the
  /// str_propattrs and str_proptypes constants.
  /// </summary>
  public class keys
  {
    public const string	t_proptype		    = str_propattrs.t_proptype;
    public const string	t_pick_from_reslist	    = str_propattrs.t_pick_from_reslist;
    public const string	t_pick_from_table	    = str_propattrs.t_pick_from_table;
    public const string	t_pick_from_reskey_col	    = str_propattrs.t_pick_from_reskey_col;
    public const string	t_res_default		    = str_propattrs.t_res_default;
    public const string	t_dyntype_keys		    = str_propattrs.t_dyntype_keys;
    public const string	t_dyntype_disp		    = str_propattrs.t_dyntype_disp;
    public const string	t_dynresenum_tablecol	    = str_proptypes.t_dynresenum_tablecol;
    public const string	t_dynresenum_list	    = str_proptypes.t_dynresenum_list;
    public const string	t_dynresenum_list_opt	    = str_proptypes.t_dynresenum_list_opt;

    /// <summary>table every item has a row in</summary>
    public const string	t_common_10		    = "t_common_10";
    /// <summary>primary key column of the common table</summary>
    public const string	guid_common_10_primkey	    = "guid_common_10_primkey";
  }
}

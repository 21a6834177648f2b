namespace Galdero.Util
{
  /// <summary>
  /// Resource strings for base user interface types
  /// </summary>
  public class str_baseuserinterface
  {
    /// <summary>
    /// Trial edition
    /// </summary>
    public const string t_trial	      = "t_trial";
    /// <summary>
    /// Light edition
    /// </summary>
    public const string t_light	      = "t_light";
    /// <summary>
    /// Standard edition
    /// </summary>
    public const string t_standard	    = "t_standard";
    /// <summary>
    /// Academic edition
    /// </summary>
    public const string t_academic	    = "t_academic";
    /// <summary>
    /// Pro edition
    /// </summary>
    public const string t_pro  	      = "t_pro";
    /// <summary>
    /// Enterprise edition
    /// </summary>
    public const string t_enterprise    = "t_enterprise";
  }
}

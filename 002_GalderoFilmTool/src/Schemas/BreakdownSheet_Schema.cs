/*
 * Holds string constants in four classes so callers name each identifier instead of repeating its
 * text; as consts, their values are copied into the assemblies that use them at compile time.
 */
namespace Galdero.FilmTool.Schemas
{  
  // 'banner'
  public class str_banner
  {
    public const string info =  "ft_banner_10_info";
  }

  // bd category
  public class str_bdcat
  {
    // bd strings
    public const string category = "ft_bdcat_10_category";
    public const string is_default = "ft_bdcat_10_is_default_category";


    protected str_bdcat() { }
  }

  // breakdown strings
  public class str_bdi
  {
    public const string name = "ft_bdi_10_name";
    public const string usertag = "ft_bdi_10_usertag";
    public const string usernotes = "ft_bdi_10_usernotes";
    
    /// <summary>
    /// These two values start with 'guid_' rather than the 'ft_' prefix that every other constant
    /// in this file uses.
    /// </summary>
    public const string guid_parentcat = "guid_bdi_10_parentcat";
    public const string guid_primcontact = "guid_bdi_10_primarycontact";

    protected str_bdi() { }
  }

  // daybreak
  public class str_daybreak
  {
    public const string calltime =  "ft_daybreak_10_calltime";
    public const string qotd = "ft_daybreak_10_qotd";
  }
}

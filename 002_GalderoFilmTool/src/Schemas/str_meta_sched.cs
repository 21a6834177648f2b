namespace Galdero.FilmTool.Schemas
{
  // constants for the meta schedule
  public class str_meta_sched
  {
    // date rollover dates
    public const string prepro_startdate = "ft_10_prepro_startdate";
    /// <summary>
    /// The stored key is the string, not the member name. Renaming the member is harmless, but
    /// editing the text would stop it matching keys already saved.
    /// </summary>
    public const string prepro_enddate = "ft_10_prepro_enddate";
    public const string post_startdate = "ft_10_post_startdate";
    public const string post_enddate = "ft_10_post_enddate";


    /// <summary>
    /// The protected constructor blocks direct instances but still lets subclasses extend the key
    /// set.
    /// </summary>
    protected str_meta_sched() { }
  }
}

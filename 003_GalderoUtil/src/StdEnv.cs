/*
 * Gathers the contact table's name, its column names and three contact format setting keys as
 * string constants that callers use instead of literals. The three format keys take their values
 * from str_settings, so both class names give the same string.
 */
namespace Galdero.Util
{
  /// <summary>
  /// Contact table and column names, and the contact format settings of str_settings.
  /// </summary>
  public class StdEnv
  {
    /// <summary>
    /// A const set from another const is copied into each caller when that caller compiles, so a
    /// changed value in str_settings reaches a caller in another assembly only after that assembly
    /// is rebuilt.
    /// </summary>
    public const string	ftset_contact_name_tel_fmt	       = str_settings.ftset_contact_name_tel_fmt;
    public const string	ftset_contact_full_home_address_fmt    = str_settings.ftset_contact_full_home_address_fmt;
    public const string	ftset_contact_full_biz_address_fmt     = str_settings.ftset_contact_full_biz_address_fmt;

    /// <summary>
    /// This is the table name. Every column name below is this name followed by an underscore and
    /// the field, and each constant's value equals its own identifier.
    /// </summary>
    public const string	t_contact_10			= "t_contact_10";
    public const string	t_contact_10_firstname     = "t_contact_10_firstname";
    public const string	t_contact_10_midname       = "t_contact_10_midname";
    public const string	t_contact_10_lastname      = "t_contact_10_lastname";
    public const string	t_contact_10_dispname      = "t_contact_10_dispname";
    public const string	t_contact_10_job           = "t_contact_10_job";
    public const string	t_contact_10_email_primary = "t_contact_10_email_primary";
    public const string	t_contact_10_mobilephone   = "t_contact_10_mobilephone";
    public const string	t_contact_10_homephone     = "t_contact_10_homephone";
    public const string	t_contact_10_bizphone      = "t_contact_10_bizphone";
    public const string	t_contact_10_bizfax        = "t_contact_10_bizfax";
    /// <summary>
    /// The home address parts run address, city, state or province, postcode, country. The business
    /// parts below repeat that order after the company.
    /// </summary>
    public const string	t_contact_10_homeaddr      = "t_contact_10_homeaddr";
    public const string	t_contact_10_homecity      = "t_contact_10_homecity";
    public const string	t_contact_10_homestateprov = "t_contact_10_homestateprov";
    public const string	t_contact_10_homepostcode  = "t_contact_10_homepostcode";
    public const string	t_contact_10_homecountry   = "t_contact_10_homecountry";
    public const string	t_contact_10_bizcompany    = "t_contact_10_bizcompany";
    public const string	t_contact_10_bizaddr       = "t_contact_10_bizaddr";
    public const string	t_contact_10_bizcity       = "t_contact_10_bizcity";
    public const string	t_contact_10_bizstateprov  = "t_contact_10_bizstateprov";
    public const string	t_contact_10_bizpostcode   = "t_contact_10_bizpostcode";
    public const string	t_contact_10_bizcountry    = "t_contact_10_bizcountry";
    public const string	t_contact_10_notes         = "t_contact_10_notes";
  }
}

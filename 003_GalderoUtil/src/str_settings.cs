namespace Galdero.Util
{
  /// <summary>
  /// Settings are stored in the Settings file in the user profile's data directory
  /// </summary>
  public class str_settings
  {
    /// <summary>
    /// culture setting
    /// </summary>
    public const string ftset_culture                   = "ftset_culture";
    
    /// <summary>
    /// windowpos setting
    /// </summary>
    public const string ftset_windowpos                 = "ftset_windowpos";
    
    /// <summary>
    /// mru1 setting
    /// </summary>
    public const string ftset_mru1                      = "ftset_mru1";
    
    /// <summary>
    /// mru2 setting
    /// </summary>
    public const string ftset_mru2                      = "ftset_mru2";
    
    /// <summary>
    /// mru3 setting
    /// </summary>
    public const string ftset_mru3                      = "ftset_mru3";
    
    /// <summary>
    /// mru4 setting
    /// </summary>
    public const string ftset_mru4                      = "ftset_mru4";
    
    /// <summary>
    /// backup interval in minutes
    /// </summary>
    public const string ftset_backup_interval_min       = "ftset_backup_interval_min";
    
    /// <summary>
    /// maximum number of autobackup copies
    /// </summary>
    public const string ftset_backup_max_copies         = "ftset_backup_max_copies";

    /// <summary>
    /// path to where reports are stored
    /// </summary>
    public const string	ftset_report_path		= "ftset_report_path";
    
    /// <summary>
    /// short date format
    /// </summary>
    public const string	ftset_short_date_fmt		= "ftset_short_date_fmt";
    /// <summary>
    /// long date format
    /// </summary>
    public const string	ftset_long_date_fmt		= "ftset_long_date_fmt";
    /// <summary>
    /// short time format
    /// </summary>
    public const string	ftset_short_time_fmt		= "ftset_short_time_fmt";
    
    /// <summary>
    /// month and year format
    /// </summary>
    public const string	ftset_month_yr_fmt		= "ftset_month_yr_fmt";

    /// <summary>
    /// mobile telephone format
    /// </summary>
    public const string	ftset_contact_mobile_tel_fmt	= "ftset_contact_mobile_tel_fmt";
    
    /// <summary>
    /// home telephone format
    /// </summary>
    public const string	ftset_contact_home_tel_fmt	= "ftset_contact_home_tel_fmt";
    
    /// <summary>
    /// business telephone format
    /// </summary>
    public const string	ftset_contact_biz_tel_fmt	= "ftset_contact_biz_tel_fmt";
    
    /// <summary>
    /// fax telephone format
    /// </summary>
    public const string	ftset_contact_fax_tel_fmt	= "ftset_contact_fax_tel_fmt";

    /// <summary>
    /// name lastname, firstname, middlename template
    /// </summary>
    public const string	ftset_contact_name_tel_fmt	= "ftset_contact_name_tel_fmt";

    /// <summary>
    /// contact home fmt
    /// </summary>
    public const string	ftset_contact_full_home_address_fmt    = "ftset_contact_full_home_address_fmt";
    
    /// <summary>
    /// contact office fmt
    /// </summary>
    public const string	ftset_contact_full_biz_address_fmt     = "ftset_contact_full_biz_address_fmt";
    
    /// <summary>
    /// import data log file
    /// </summary>
    public const string	ftset_log_import_data	    = "ftset_log_import_data";

    
    /// <summary>
    /// regcookie setting
    /// </summary>
    public const string ftset_regcookie                 = "ftset_regcookie";

    /// <summary>
    /// The protected constructor blocks direct instances; setting keys name stored values, so
    /// changing a value orphans settings saved under the old name.
    /// </summary>
    protected str_settings()
    {
    }
  }
}

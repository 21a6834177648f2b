namespace Galdero.Util.Report
{
  /// <summary>
  /// Enumeration keys.
  /// </summary>
  public class str_datetime_fieldopts
  {
    // DateString            Date/Time          Result
    // ToLongDateString      Wednesday, March   Monday, October 8, 2001
    //                       28, 1995
    public const string	ToLongDateString	= "ToLongDateString";
    // ToLongTimeString      Wednesday, March   9:07:11 AM
    //                       28, 1995 9:07am
    public const string	ToLongTimeString	= "ToLongTimeString";
    // ToOADate              Wednesday, March   35130.380332534725
    //                       28, 1995 9:07am
    public const string	ToOADate		= "ToOADate";
    // ToShortDateString     Wednesday, March   10/8/2001
    //                       28, 1995 9:07am
    public const string	ToShortDateString	= "ToShortDateString";
    // ToShortTimeString     Wednesday, March   9:07 AM
    //                       28, 1995 9:07am
    public const string	ToShortTimeString	= "ToShortTimeString";
    // ToUniversalTime       Wednesday, March   4/15/1969 2:37:11 PM
    //                       28, 1995 9:07am
    public const string	ToUniversalTime		= "ToUniversalTime";

    /// <summary>
    /// The protected constructor blocks direct instances; each key above spells a DateTime member
    /// name exactly, so it must keep the same case.
    /// </summary>
    protected str_datetime_fieldopts()
    {
    }
  }
}

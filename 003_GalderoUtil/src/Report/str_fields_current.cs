namespace Galdero.Util.Report
{
  /// <summary>
  /// Enumeration keys.
  /// </summary>
  public class str_fields_current
  {
    // current
    /// <summary>shows current time</summary>
    public const string CurrentTime			= "CurrentTime";
    /// <summary>shows current date</summary>
    public const string CurrentDate			= "CurrentDate";
    /// <summary>shows current report name</summary>
    public const string CurrentReportName		= "CurrentReportName";
    /// <summary>shows current report page #</summary>
    public const string CurrentReportPage		= "CurrentReportPage";
    /// <summary>shows current report URI</summary>
    public const string CurrentURI			= "CurrentURI";
    /// <summary>shows report creation date</summary>
    public const string CurrentReportCreatedDate	= "CurrentReportCreatedDate";

    /// <summary>
    /// The protected constructor keeps this class from being instantiated directly.
    /// </summary>
    protected str_fields_current()
    {
    }
  }
}

namespace Galdero.Util
{
  /// <summary>
  /// Status bar resource strings used by the UI.
  /// </summary>
  public class str_status_ui
  {
    /// <summary>
    /// ready
    /// </summary>
    public const string	ts_status_ready		    = "ts_status_ready";
    /// <summary>
    /// holding down control key
    /// </summary>
    public const string	ts_status_holdctrl	    = "ts_status_holdctrl";
    /// <summary>
    /// resetting language
    /// </summary>
    public const string	ts_status_resetlang	    = "ts_status_resetlang";
    /// <summary>
    /// clearing database status message
    /// </summary>
    public const string	ts_status_clearing	    = "ts_status_clearing";
    /// <summary>
    /// refresh button status message
    /// </summary>
    public const string	ts_status_refresh	    = "ts_status_refresh";
    /// <summary>
    /// saving status message
    /// </summary>
    public const string	ts_status_saving            = "ts_status_saving";
    /// <summary>
    /// loading status message
    /// </summary>
    public const string	ts_status_loading           = "ts_status_loading";
    /// <summary>
    /// exporting status message
    /// </summary>
    public const string	ts_status_exporting	    = "ts_status_exporting";
    /// <summary>
    /// generate reports status message
    /// </summary>
    public const string	ts_status_gen_report	    = "ts_status_gen_report";
    /// <summary>
    /// message for autobackups
    /// </summary>
    public const string	ts_status_autobackup	    = "ts_status_autobackup";
    /// <summary>
    /// hint for holding down the control key to speed up scrolling
    /// </summary>
    public const string	ts_status_scroll_fast_hint  = "ts_status_scroll_fast_hint";

    /// <summary>
    /// The protected constructor keeps this status key holder from being instantiated directly.
    /// </summary>
    protected str_status_ui()
    {
    }
  }
}

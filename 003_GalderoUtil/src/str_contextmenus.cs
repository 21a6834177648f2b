/*
 * Supplies four context-menu resource keys, each string equal to its field name. The protected
 * constructor blocks instances outside subclasses.
 */
using System;

namespace Galdero.Util
{
  /// <summary>
  /// String resources for context menus
  /// </summary>
  public class str_contextmenus
  {
    public const string	ts_cm_gridlists		= "ts_cm_gridlists";
    public const string	ts_cm_location		= "ts_cm_location";
    public const string	ts_cm_contact		= "ts_cm_contact";
    public const string	ts_cm_report		= "ts_cm_report";

    protected str_contextmenus()
    {
    }
  }
}

namespace Galdero.Util
{
  /// <summary>
  /// Resource strings for storing UI and database layout.
  /// </summary>
  public class str_layout
  {
    /// <summary>
    /// Menu factory name
    /// </summary>
    public const string	t_factory_menus        = "t_factory_menus";
    /// <summary>
    /// Context menu factory name
    /// </summary>
    public const string	t_factory_contextmenus = "t_factory_contextmenus";
    /// <summary>
    /// Toolbar factory name
    /// </summary>
    public const string	t_factory_toolbars     = "t_factory_toolbars";
    /// <summary>
    /// schema item factory name
    /// </summary>
    public const string	t_factory_schema_display = "t_factory_schema_display";

    /// <summary>
    /// The protected constructor keeps this factory-name holder from being instantiated directly.
    /// </summary>
    protected str_layout()
    {
    }
  }
}

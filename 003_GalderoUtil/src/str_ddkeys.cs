namespace Galdero.Util
{
  /// <summary>
  /// Drag-and-drop keys.
  /// </summary>
  public class str_ddkeys
  {
    // tab pages
    /// <summary>
    /// list tab page drag key
    /// </summary>
    public const string	ts_ddkey_dockable_tab       = "ts_ddkey_dockable_tab";
    // grids
    public const string ts_ddkey_grid_default       = "ts_ddkey_grid_default";

    /// <summary>
    /// The protected constructor keeps this key holder from being instantiated directly.
    /// </summary>
    protected str_ddkeys()
    {
    }
  }
}

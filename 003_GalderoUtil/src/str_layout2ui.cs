namespace Galdero.Util
{
  /// <summary>
  /// Base UI layout classes
  /// </summary>
  public class str_layout2ui
  {
    /// <summary>
    /// simulated menu separator characteristice
    /// </summary>
    public const string	t_ui_item_sep		        = "t_ui_item_sep";

    /// <summary>
    /// The protected constructor blocks direct instances of this class.
    /// </summary>
    protected str_layout2ui()
    {
    }
  }
}

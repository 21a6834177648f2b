namespace Galdero.Util
{
  /// <summary>
  /// The empty string.
  /// </summary>
  public class str_empty
  {
    public const string	Value = "";
  }
}

namespace Galdero.Util.Report
{
  /// <summary>
  /// field options
  /// </summary>
  public class str_fields_composed
  {
    // $(Res)
    // $(Lit)
    /// <summary>$(Res) and $(Lit) fields</summary>
    public const string	 ComposedText = "ComposedText";
  }
}

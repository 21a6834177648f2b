/*
 * Defines report field option keys as string constants, each equal to its field name, in two
 * groups: resource string fields and image reference fields. A protected constructor stops
 * instances being made outside the class or its subclasses.
 */
namespace Galdero.Util.Report
{
  /// <summary>
  /// field options keys
  /// </summary>
  public class str_fieldopt_keys
  {
    // resource string fields
    public const string	Header		    = "Header";
    public const string	NumCols		    = "NumCols";
    public const string	FormatResStr	    = "FormatResStr";
    public const string	FormatLiteralStr    = "FormatLiteralStr";
    public const string	Sep		    = "Sep";
    public const string	Pad		    = "Pad";
    public const string	OtherField	    = "OtherField";
    public const string	OutputText	    = "OutputText";
    public const string	OutputCount	    = "OutputCount";
    public const string	OutputTextSepCount  = "OutputTextSepCount";
    
    // image reference string fields
    public const string	ShowImage	    = "ShowImage";
    /// <summary>
    /// Image reference keys, a separate group from the resource string keys above.
    /// </summary>
    public const string	ShowImageName	    = "ShowImageName";
    public const string	ImageNotFoundStr    = "ImageNotFoundStr";

    protected str_fieldopt_keys()
    {
    }
  }
}

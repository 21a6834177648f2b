namespace Galdero.Util.Report
{
  /// <summary>
  /// General options string resource keys.
  /// </summary>
  public class str_optkeys
  {
    // general options
    /// <summary>
    /// Filter includes/excludes items based on the supplied regex expressions.
    /// </summary>
    public const string	Filter	    = "Filter";
    
    /// <summary>
    /// Controls the inversion of the filtered items.
    /// </summary>
    public const string	Inverse	    = "Inverse";
    
    /// <summary>
    /// Resource text lookup options
    /// </summary>
    public const string	ResText			    = "ResText";
    /// <summary>
    /// Literal text lookup options
    /// </summary>
    public const string	LiteralText		    = "LiteralText";
    /// <summary>
    /// Resource image lookup
    /// </summary>
    public const string	ResImg			    = "ResImg";
   
    // data field options
    /// <summary>
    /// data field extra commands
    /// </summary>
    public const string	Cmd			    = "Cmd";

    // global sorting options
    /// <summary>
    /// sort switch: default true
    /// </summary>
    public const string	Sort			    = "Sort";
    /// <summary>
    /// sort field: contact, location or combination such as "firstName,midName lastName"
    /// </summary>
    public const string	SortField		    = "SortField";
    /// <summary>
    /// sort style: "asc" or "desc"
    /// </summary>
    public const string	SortStyle		    = "SortStyle";

    /// <summary>
    /// The protected constructor keeps this options key holder from being instantiated directly.
    /// </summary>
    protected str_optkeys()
    {
    }
  }
}

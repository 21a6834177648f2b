namespace Galdero.Util.Report
{
  /// <summary>
  /// Enumeration keys.
  /// </summary>
  public class str_repoptions
  {
    // options
    /// <summary>key to enumerator object passed as a "formal parameter"
    /// for running a report</summary>
    // developer's note: the value should match that of the key in the UI
    // layout's l_present runnableComponentAttrs value
    public const string	EnumeratorKey        = "EnumeratorKey";
    
    /// <summary>object of type "rep_margins_t" specifying the associated margins of a report.</summary>
    public const string PageMarginsAsRect    = "PageMarginsAsRect";
    
    /// <summary>margin above the element</summary>
    public const string	GroupMarginAbove     = "GroupMarginAbove";
    
    /// <summary>margin below the element</summary>
    public const string	GroupMarginBelow     = "GroupMarginBelow";
    
    /// <summary>margin between entries</summary>
    public const string	EntryMarginBetween     = "EntryMarginBetween";
    
    /// <summary>gutter</summary>
    public const string	Gutter		     = "Gutter";
    
    
    /// <summary>default font</summary>
    public const string	DefaultFont	     = "DefaultFont";
    
    /// <summary>default top font</summary>
    public const string	TopFont		     = "TopFont";
    
    /// <summary>default bottom font</summary>
    public const string	BottomFont		     = "BottomFont";    

    /// <summary>
    /// The protected constructor blocks direct instances of this options key class.
    /// </summary>
    protected str_repoptions()
    {
    }
  }
}

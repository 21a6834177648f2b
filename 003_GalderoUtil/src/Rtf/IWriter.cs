namespace Galdero.Util.Rtf {
  /// <summary>An interface to a rich-text lexer/parser/output mechanism</summary>
  public interface IWriter {

    // Parser Methods
    bool Parse(string file);
    /// <summary>
    /// Hashtable is untyped; callers must cast both keys and values.
    /// </summary>
    System.Collections.Hashtable Unknown {get;}

    //Output Methods
    object GetParsedData();

  }                     
}

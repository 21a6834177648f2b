using System;

namespace Galdero.Util.Conflicts {

  /// <summary>An interface to a database record entity</summary>
  public interface IRecord : System.IDisposable {

    /// <summary>Loads all of the properties on an entity from a record set</summary>
    /// <returns>Success or failure of the load operation</returns>
    bool Parse(string[] fields);

    /// <summary>Does the object function in the time period</summary>
    bool IsAvailable(DateTime test);

    /// <summary>The value of the cookie field on a record</summary>
    string CookieField { get; }

    /// <summary>Displays a cookie in the text format style with default separators</summary>
    string Display(AppRoot root);

    /// <summary>Displays a cookie in the text format style with specified separator</summary>
    string Display(AppRoot root, string sep);

  }
}

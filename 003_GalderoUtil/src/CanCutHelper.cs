namespace Galdero.Util
{
using System;

/// <summary>
/// Helper class defines a Invoke method for item cut with
/// a bool return type, which may decide if it is OK to cut 
/// an item.<br/>
/// Note the method to set the helper class, which may or may 
/// not be one that derives from this one.
/// </summary>
public class CanCutHelper : EditHelper
  {
  /// CanCut helper class
  protected static Type HelperClass = null;

  // Don't construct
  protected CanCutHelper ()
    {
    }

  /// <summary>
  /// Set the helper class, which must have a public static bool 
  /// member to call, with the same name as the dynamic name 
  /// for an item type.<br/>
  /// Note that this object does not take ownership of the type.
  /// </summary>
  /// <param name="t">The helper class.</param>
  public static void SetHelperClass (Type t) 
    {
    // Static, so one helper class is shared by all callers until replaced.
    HelperClass = t;
    }

  /// <summary>
  /// Determine if an item can be cut.
  /// </summary>
  /// <param name="item">The item to test.</param>
  public static bool Invoke (Item item)
    {
    // No helper class set means cutting is refused, unlike a helper lacking the method, which
    // allows it.
    if (HelperClass == null) {
      return false;
    }
    return (Invoke(HelperClass, item));
    } // end Invoke

  } // end class CanCutHelper
} // end namespace Util

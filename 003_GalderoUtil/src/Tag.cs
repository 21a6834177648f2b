namespace Galdero.Util
{
  using System;

/// <summary>
/// For handling tags.
/// </summary>
public class Tag
  {
  // Internal hash
  private Hash _hash = null;
  protected Hash Hash
    {
    get 
      {
      if (_hash == null)
        {
        _hash = new Hash();
        }
      return (_hash);
      }
    } // end property Hash

  /// <summary>
  /// Objects are keyed by the type's full name, so one object per type; a second SetObj for the
  /// same type replaces the first.
  /// </summary>
  public void SetObj (Type t, object o)
    {
    Hash.SafeSetObj(t.ToString(), o);
    } // end SetObj

  public object GetObj (Type t)
    {
    return (Hash.SafeGetObj(t.ToString()));
    } // end GetObj

  public bool ContainsObj (Type t)
    {
    return (Hash.Contains(t.ToString()));
    } // end ContainsObj

  public Tag ()
    {
    // Empty
    } // end Tag

  public Tag (object obj, Type t)
    {
    SetObj(t, obj);
    } // end Tag

  } // end class Tag
} // end namespace Util

namespace Galdero.Util
{
  using Galdero.Compress;
  using System;
  
  public class KeyedString
    {
    // Object opperates on a key and an optional tag
    protected string _reskey = null;
    protected string _disp = null;
    protected object _tag = null;
    
    /// <summary>
    /// Hook the application root.
    /// </summary>
    public KeyedString(AppRoot root, string reskey) 
        {
        Ctor(root, reskey, null);
        }

    /// <summary>
    /// Hook the application root.
    /// </summary>
    /// <param name="root">The application root object.</param>
    /// <param name="reskey">A string resource key seen in the lf file.</param>
    /// <param name="tag">A tag object, opaque to this object (and null is legal).</param>
    public KeyedString(AppRoot root, string reskey, object tag) 
        {
        Ctor(root, reskey, tag);
        }

    protected void Ctor (AppRoot root, string reskey, object tag)
      {
      try
        {
        // With a null root the key and tag stay unset, so ResKey and Disp both return empty
        // strings.
        if (root == null)
          {
          return;
          }
        _reskey = reskey;
        _tag = tag;
        // Determine the display text
        FigureDisplay(root);
        } // end try
      catch (Exception ex)
        {
        Diag.LogException(ex);
        } // catch
      } // end Ctor

    /// <summary>
    /// Get the resource key.
    /// </summary>
    public string ResKey
      {
      get 
        {
        if (_reskey == null)
          {
          return "";
          }
        else
          {
          return (_reskey);
          }
        } // end get
      } // end property ResKey

    /// <summary>
    /// Get the display text, guaranteed not to be null.
    /// </summary>
    public string Disp
      {
      get 
        {
        if (_disp == null)
          {
          return "";
          }
        else
          {
          return (_disp);
          }
        } // end get
      } // end property Disp

    /// <summary>
    /// Get and set the tag object, which may be null... and may remain
    /// null.
    /// </summary>
    public object Tag
      {
      get { return (_tag); }
      set { _tag = value; }
      } // end property _tag

    protected void FigureDisplay(AppRoot root) 
      {
      try 
        {
        if (root == null) {
          return;
        }
        // Falls back to the key itself when the resource lookup gives null or empty text, so Disp
        // is never blank for a non-empty key.
        _disp = root.ResStr(_reskey);
        if (_disp == null || _disp.Length < 1)
          {
          _disp = _reskey;
          }
        } // end try
      catch (Exception ex)
        {
        Diag.LogException(ex);
        }
      }

    /// <summary>
    /// Re-reads the display text from the root's resources, so it picks up a changed language; a
    /// null root leaves the old text in place.
    /// </summary>
    public void ResetLang (AppRoot root)
      {
      try
        {
        FigureDisplay(root);
        }
      catch (Exception ex)
        {
        Diag.LogException(ex);
        } // catch
      } // end ResetLang

    /// <summary>
    /// Stringize this guy.
    /// </summary>
    /// <returns>This.Disp</returns>
    public override string ToString()
      {
      return (Disp);
      } // end ToString

    } // end class KeyedString
} // end namespace Util

/*
 * Supplies shared drawing resources: fonts, string formats, pens and brushes held in static fields
 * that are created on first read and then reused, plus per-instance keyed image lists built
 * against the application root. FindPen and FindBrush look a colour up in three steps: a known
 * system object for its ARGB value, then a cache keyed by the colour's string form, then black.
 * PenFromCache and BrushFromCache fill that cache on a miss. ResetPenCache and ResetBrushCache
 * empty it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Galdero.Util
{
  public class ArtFactory
  {
    /// <summary>
    /// Application root given at construction; each keyed image list below is built against it.
    /// </summary>
    protected AppRoot _root;
    public AppRoot Root {
      get { return _root; }
    }
    /// <summary>
    /// Null until the matching property is first read, which creates the list and keeps it.
    /// </summary>
    protected KeyedImageList _report_entry_keyed_images = null;
    protected KeyedImageList _keyed_images_32x32        = null;
    protected KeyedImageList _tab_keyed_images          = null;

    /// <summary>
    /// Shared by all instances; each font is created on first read of its property and then kept.
    /// </summary>
    protected static Font _smallfont  = null;
    protected static Font _mediumfont = null;
    protected static Font _largefont  = null;

    /// <summary>
    /// Each format is copied from StringFormat.GenericDefault on first read, then handed out
    /// shared, so changing a returned object changes it for every later caller.
    /// </summary>
    protected static StringFormat _menu_sf = null;
    protected static StringFormat _menu_tsf = null;
    protected static StringFormat _menu_sc_sf = null;
    protected static StringFormat _centered_sf = null;
    protected static StringFormat _gsf = null;
    protected static StringFormat _nsf = null;
    public    static StringFormat _vnsf = null;

    /// <summary>
    /// Keyed by Color.ToString(). A named colour and the same ARGB value give different strings,
    /// such as "Color [Red]" and "Color [A=255, R=255, G=0, B=0]", so they get separate entries.
    /// </summary>
    protected static Hash _cachedpens    = null;
    protected static Hash _cachedbrushes = null;

    public ArtFactory(AppRoot root)
    {
      this._root = root;
    }

    /// <summary>
    /// Color.FromArgb with three arguments sets alpha to 255, so this is an opaque grey with each
    /// channel at 192.
    /// </summary>
    public static Color DefaultTransparent()
    {
      return Color.FromArgb(192, 192, 192);
    }

    public static Font SmallFont {
      get {
        // If construction throws, the field stays null, the error is logged and the fallback font
        // is returned, so the next read tries again.
        try {
          if (null == _smallfont) {
            _smallfont = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
          }
          return _smallfont;
        }
        catch (Exception e) {
          Diag.LogException(e);
          return FallBackFont;
        }
      }
    }

    public static Font MediumFont {
      get {
        try {
          if (null == _mediumfont) {
            _mediumfont = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
          }
          return _mediumfont;
        }
        catch (Exception e) {
          Diag.LogException(e);
          return FallBackFont;
        }
      }
    }

    public static Font LargeFont {
      get {
        try {
          if (null == _largefont) {
            _largefont = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
          }
          return _largefont;
        }
        catch (Exception e) {
          Diag.LogException(e);
          return FallBackFont;
        }
      }
    }

    /// <summary>
    /// Used when a named font cannot be made; returns Control.DefaultFont, or null after logging if
    /// even that fails.
    /// </summary>
    protected static Font FallBackFont
    {
      get {
        try {
          return System.Windows.Forms.Control.DefaultFont;
        }
        catch (Exception e) {
          Diag.LogException(e);
          return null;
        }
      }
    }

    public KeyedImageList ReportEntryKeyedImages {
      get {
        if (null == _report_entry_keyed_images) {
          _report_entry_keyed_images = new KeyedImageList(Root);
        }
        return _report_entry_keyed_images;
      }
    }

    ///<summary>
    ///Deals with the imagelist.  ImageSize is probably 16x16 by default.
    ///Use this for stuff we want in a different imagesize than the 
    ///standard report & menu related stuff
    ///</summary>
    public KeyedImageList KeyedImages32x32 {
      get {
        // The size is set right after creation, before anything else can add images, so every
        // image in this list is held at 32x32.
        if (null == _keyed_images_32x32) {
          _keyed_images_32x32 = new KeyedImageList(Root);
          _keyed_images_32x32.ImgList.ImageSize = new Size(32, 32);
        }
        return _keyed_images_32x32;
      }
    }

    ///<summary>
    ///Deals with the imagelist.  ImageSize is probably 16x16, which is
    ///good for the tabcontrol.
    ///</summary>
    public KeyedImageList TabKeyedImages {
      get {
        if (null == _tab_keyed_images) {
          _tab_keyed_images = new KeyedImageList(Root);
        }
        return _tab_keyed_images;
      }
    }

    public static StringFormat MenuStringFormat {
      get {
        if (null == _menu_sf) {
          // HotkeyPrefix.Show draws the character after an ampersand underlined instead of
          // printing the ampersand.
          _menu_sf = new StringFormat(StringFormat.GenericDefault);
          _menu_sf.HotkeyPrefix = HotkeyPrefix.Show;
        }
        return _menu_sf;
      }
    }

    public static StringFormat TopMenuStringFormat {
      get {
        // Set up the same way as MenuStringFormat but kept as its own instance.
        if (null == _menu_tsf) {
          _menu_tsf = new StringFormat(StringFormat.GenericDefault);
          _menu_tsf.HotkeyPrefix = HotkeyPrefix.Show;
        }
        return _menu_tsf;
      }
    }

    public static StringFormat MenuShortcutStringFormat {
      get {
        if (null == _menu_sc_sf) {
          _menu_sc_sf = new StringFormat(StringFormat.GenericDefault);
          _menu_sc_sf.HotkeyPrefix = HotkeyPrefix.Show;
          // The |= keeps the flags copied from GenericDefault and adds right-to-left layout for
          // shortcut text.
          _menu_sc_sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
        }
        return _menu_sc_sf;
      }
    }

    public static StringFormat CenteredStringFormat {
      get {
        if (null == _centered_sf) {
          _centered_sf = new StringFormat(StringFormat.GenericDefault);
          _centered_sf.Alignment = StringAlignment.Center;
          _centered_sf.Trimming = StringTrimming.Character;
          // Plain assignment replaces the flags copied from GenericDefault instead of adding to
          // them.
          _centered_sf.FormatFlags = StringFormatFlags.FitBlackBox;
        }
        return _centered_sf;
      }
    }

    public static StringFormat GridStringFormat {
      get {
        if (null == _gsf) {
          _gsf = new StringFormat(StringFormat.GenericDefault);
          _gsf.Alignment = StringAlignment.Near;
          _gsf.Trimming = StringTrimming.Character;
          // NoWrap keeps each grid cell on one line, and with character trimming any overrun is
          // cut at a character boundary.
          _gsf.FormatFlags = (StringFormatFlags.NoWrap | StringFormatFlags.FitBlackBox);
        }
        return _gsf;
      }
    }

    public static StringFormat NearStringFormat {
      get {
        if (null == _nsf) {
          _nsf = new StringFormat(StringFormat.GenericDefault);
          _nsf.Alignment = StringAlignment.Near;
        }
        return _nsf;
      }
    }

    public static StringFormat VerticalNearStringFormat {
      get {
        if (null == _vnsf) {
          _vnsf = new StringFormat(StringFormat.GenericDefault);
          _vnsf.Alignment = StringAlignment.Near;
          // DirectionVertical lays the text out top to bottom.
          _vnsf.FormatFlags |= StringFormatFlags.DirectionVertical;
        }
        return _vnsf;
      }
    }

    /// <summary>
    /// Created on first access. That lets ResetPenCache skip a cache that was never used.
    /// </summary>
    protected static Hash CachedPens {
      get {
        if (_cachedpens == null) {
          _cachedpens = new Hash();
        }
        return _cachedpens;
      }
    }

    protected static Hash CachedBrushes {
      get {
        if (_cachedbrushes == null) {
          _cachedbrushes = new Hash();
        }
        return _cachedbrushes;
      }
    }

    public static void ResetPenCache()
    {
      // Nothing to clear if no pen has been requested yet. After clearing, the next request for a
      // colour builds a new pen.
      if (_cachedpens == null) { return; }
      _cachedpens.Clear();
    }
    public static void ResetBrushCache()
    {
      if (_cachedbrushes == null) { return; }
      _cachedbrushes.Clear();
    }


    protected static void SetPen(Color c, Pen p)
    {
      // A null pen is never stored, so a null from GetPen always means a miss.
      if (p == null) { return; }

      string key = c.ToString();
      CachedPens.SafeSetObj(key, p);
    }

    protected static Pen GetPen(Color c)
    {
      string key = c.ToString();
      // The "as Pen" cast gives null for a missing key or a non-pen entry, and PenFromCache treats
      // both as a miss.
      return (CachedPens.SafeGetObj(key) as Pen);
    }

    protected static void SetBrush(Color c, Brush b)
    {
      if (b == null) { return; }

      string key = c.ToString();
      CachedBrushes.SafeSetObj(key, b);
    }

    protected static Brush GetBrush(Color c) {
      string key = c.ToString();
      return (CachedBrushes.SafeGetObj(key) as Brush);
    }

    /// <summary>
    /// On a miss it creates a 1-pixel pen and stores it, so later calls with the same colour get
    /// the same object. Returns null after logging if anything throws.
    /// </summary>
    protected static Pen PenFromCache(Color c)
    {
      try {
        Pen ret = GetPen(c);
        if (ret == null) {
          ret = new Pen(c, 1.0f);
          SetPen(c, ret);
        }

        return ret;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return null;
      }
    }

    /// <summary>
    /// Returned pens are shared among all callers, whether they are system pens or cached ones, so
    /// callers should neither dispose nor modify them.
    /// </summary>
    public static Pen FindPen(Color c)
    {
      Pen ret = null;
      // Check for system or known colors:
      ret     = UtilColor.KnownPenFromARGB(c.ToArgb());
      if (ret != null) {
        return ret;
      }

      // See if we have a cached version:
      ret = PenFromCache(c);
      if (ret != null) {
        return ret;
      }

      // Nope, use black:
      return Pens.Black;
    }


    /// <summary>
    /// Same pattern as PenFromCache, creating a SolidBrush on a miss.
    /// </summary>
    protected static Brush BrushFromCache(Color c)
    {
      try {
        Brush ret = GetBrush(c);
        if (ret == null) {
          ret = new SolidBrush(c);
          SetBrush(c, ret);
        }

        return ret;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return null;
      }
    }

    /// <summary>
    /// Mirrors FindPen; Brushes.Black is returned only when both the known-colour lookup and the
    /// cache step give null.
    /// </summary>
    public static Brush FindBrush(Color c)
    {
      Brush ret = null;
      // Check for system or known colors:
      ret            = UtilColor.KnownBrushFromARGB(c.ToArgb());
      if (ret != null) {
        return ret;
      }

      // See if we have a cached version:
      ret = BrushFromCache(c);
      if (ret != null) {
        return ret;
      }

      // Nope, use black:
      return Brushes.Black;
    }


  } //end of class
} //end of namespace

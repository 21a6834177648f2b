/*
 * Base for items drawn on a GDI+ Graphics that keep a rectangle relative to an optional parent
 * item and work out absolute coordinates by walking up the parent chain. Colors are stored as
 * fields and turned into brushes and pens through ArtFactory on each access, with a fixed system
 * brush or pen when that lookup throws. Render paints only the optional background fill and the
 * optional test outline; the Draw methods paint text, rectangles, ellipses and lines at the
 * absolute rectangle for subclasses to call. Every drawing method returns quietly on a null
 * Graphics and logs any exception through Diag instead of letting it escape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Galdero.Util
{
  // tried to change this from interface to abc, but of course,
  // it could have some negative reper...
  public abstract class DrawItemBase: IRender
  {
    // for now, I'm not going to worry about
    // asking them to call dispose on this class
    protected System.Drawing.Color _forecolor;
    protected System.Drawing.Color _backcolor;

    //
    // Implement IRender
    //
    public virtual void Render(Graphics g)
    {
      try
      {
        if (g == null)
          goto fail;

        // The background is filled before the test outline so the outline and name are drawn over
        // the fill rather than hidden by it.
        if (AutoPaintBackground)
          RenderBackground(g);

        if (TestRect)
          DrawTestRect(g);
      }

      catch (Exception exc)
      {
        // Exceptions from drawing are logged and swallowed, so Render never throws to its caller.
        Diag.LogException(exc);
      }

    fail:
      return;
    } // Render

    public virtual void RenderBackground(Graphics g)
    {
      try
      {
        if (g == null)
          goto fail;

        // Fills the whole absolute rectangle, so the fill moves with the parent chain; with
        // BackColor left at its default this is white.
        g.FillRectangle(BackBrush, AbsRect);
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }

    fail:
      return;
    } // RenderBackground

    //
    // RenderSupport
    //

    public void DrawTestRect(Graphics g)
    {
      if (g == null)
        return;

      // A zero or negative width or height skips both the outline and the label.
      if (RelRect.Size.Width < 1)
        return;

      if (RelRect.Size.Height < 1)
        return;

     // Position comes from AbsX and AbsY but size from RelWidth and RelHeight, since the parent
     // offset moves an item without resizing it.
     g.DrawRectangle(ForePen, 
       AbsX, AbsY, 
       RelWidth, RelHeight);

     // The item's Name is written inside the absolute rectangle; an unset name reads as an empty
     // string, so nothing shows.
     g.DrawString(this.Name,
       ArtFactory.SmallFont,
       Brushes.Black,
       AbsRect,
       ArtFactory.NearStringFormat);

    } // DrawTestRect

    public DrawItemBase()
    {
      // Black foreground and white background hold until a subclass or parser sets other colors.
      _forecolor = Color.Black;
      _backcolor = Color.White;
    }
    //
    // PROPERTIES
    //
    public System.Drawing.Color ForeColor
    {
      get
      {
        return _forecolor;
      }
      set
      {
        _forecolor = value;
      }
    } // ForeColor

    public System.Drawing.Color BackColor
    {
      get
      {
        return _backcolor;
      }
      set
      {
        _backcolor = value;
      }
    } // BackColor

    // DrawItemBase has the notion of relative coords vs.
    // absolute coords for placement within parent
    protected DrawItemBase _parent = null;
    /// <summary>
    /// _relloc and _relsize are the source of truth; _relrect is rebuilt from them whenever RelRect
    /// is read, so the setters for single parts only need to keep those two current.
    /// </summary>
    protected Rectangle _relrect = Rectangle.Empty;
    protected Point _relloc = Point.Empty;
    protected Size _relsize = Size.Empty;
    /// <summary>
    /// _absrect and _absloc are caches, written each time AbsRect or AbsLoc is read and returned
    /// unchanged by the Cached properties.
    /// </summary>
    protected Rectangle _absrect = Rectangle.Empty;
    protected Point _absloc = Point.Empty;

    // Name, MOD and DataField are part of ActiveReport 1.6
    // report doc.. probably a good idea to include them
    // here as generic attributes, but I don't know how they
    // play in terms of placement within parent object
    protected object _tag = null;
    protected string _name = null;
    protected string _mod = null;
    protected string _datafield = null;
    protected string _style = null;

    // some stuff that AR published at their web site
    protected DashStyle _linestyle = DashStyle.Solid;
    protected Font _font = null;
    protected StringFormat _sf = null;
    protected string _text = null;
    public Brush ForeBrush
    {
      get
      {
        try
        {
          // A fresh lookup on every access, so a change to ForeColor takes effect on the next draw
          // with nothing else to update.
          return ArtFactory.FindBrush(ForeColor);
        }

        catch (Exception exc)
        {
          Diag.LogException(exc);
          // If the lookup throws, the window system brush is returned so drawing can go on.
          return SystemBrushes.Window;
        }
      } // get

    } // ForeBrush

    protected Brush BackBrush
    {
      get
      {
        try
        {
          return ArtFactory.FindBrush(BackColor);
        }

        catch (Exception exc)
        {
          Diag.LogException(exc);
          return SystemBrushes.Window;
        }
      } // get

    } // BackBrush

    protected Pen ForePen
    {
      get
      {
        try
        {
          return ArtFactory.FindPen(ForeColor);
        }

        catch (Exception exc)
        {
          Diag.LogException(exc);
          // The foreground pen falls back to black here and the background pen to white below.
          return Pens.Black;
        }
      } // get

    } // ForePen

    protected Pen BackPen
    {
      get
      {
        try
        {
          return ArtFactory.FindPen(BackColor);
        }
        catch (Exception exc)
        {
          Diag.LogException(exc);
          return Pens.White;
        }
      } // get

    } // BackPen

    // if set to true, the render will render the
    // back brush before letting the sub class
    // handle the rendering
    bool _autopaintbg = false;
    public virtual bool AutoPaintBackground
    {
      get
      {
        return _autopaintbg;
      }
      set
      {
        _autopaintbg = value;
      }
    } // AutoPaintBackground

    // test rect is like for raster graphics; show me where I'm
    // going to be on the parent
    protected bool _testrect = false;
    public virtual bool TestRect
    {
      get
      {
        return _testrect;
      }
      set
      {
        _testrect = value;
      }
    } // DrawRect

    public DrawItemBase Parent
    {
      get
      {
        return _parent;
      }
      set
      {
        _parent = value;
      }
    } // Parent


    public Rectangle RelRect
    {
      get
      {
        // Rebuilt from the two backing fields, so the result reflects the latest writes through
        // RelX, RelY, RelWidth or RelHeight.
        _relrect.Location = _relloc;
        _relrect.Size = _relsize;
        return _relrect;
      }
      set
      {
        // The whole rectangle is split back into location and size so the per-part getters agree
        // with it.
        _relrect = value;
        _relloc = _relrect.Location;
        _relsize = _relrect.Size;
      }
    } // RelRect

    public Point RelLoc
    {
      get
      {
        return _relloc;
      }
      set
      {
        _relloc = value;
        _relrect.Location = _relloc;
      }
    } // RelLoc

    public Size RelSize
    {
      get
      {
        return _relsize;
      }
      set
      {
        _relsize = value;
        _relrect.Size = _relsize;
      }
    } // RelSize

    public int RelX
    {
      get
      {
        return _relloc.X;
      }
      set
      {
        // Point is a struct, so X is changed on the field itself and then copied into _relrect to
        // keep the two in step.
        _relloc.X = value;
        _relrect.Location = _relloc;
      }
    } // RelX

    public int RelY
    {
      get
      {
        return _relloc.Y;
      }
      set
      {
        _relloc.Y = value;
        _relrect.Location = _relloc;
      }
    } // RelY

    public int RelWidth
    {
      get
      {
        return _relsize.Width;
      }
      set
      {
        _relsize.Width = value;
        _relrect.Size = _relsize;
      }
    } // RelWidth

    public int RelHeight
    {
      get
      {
        return _relsize.Height;
      }
      set
      {
        _relsize.Height = value;
        _relrect.Size = _relsize;
      }
    } // RelHeight

    protected Point AbsLoc
    {
      get
      {
        // AbsX and AbsY each walk the whole parent chain; the result is also left in _absloc.
        _absloc.X = AbsX;
        _absloc.Y = AbsY;
        return _absloc;
      }
    } // AbsLoc

    public Rectangle AbsRect
    {
      get
      {
        // Only the location is absolute; the size is the relative size unchanged, so a child is
        // never scaled by its parent.
        _absrect.Location = AbsLoc;
        _absrect.Size = RelSize;
        return _absrect;
      }
    } // AbsRect

    protected Rectangle AbsRectCached
    {
      get
      {
        // Returns whatever the last AbsRect read stored, which can be out of date if positions or
        // parents changed since; Empty before any read.
        return _absrect;
      }
    } // AbsRect

    protected Point AbsLocCached
    {
      get
      {
        return _absloc;
      }
    } // AbsLoc

    public int AbsX
    {
      get
      {
        // An item with no parent has its relative position as its absolute one.
        if (this.Parent == null)
          return RelRect.Left;

        // Recursion adds each ancestor's offset: a parent at RelX 10 with no parent and a child at
        // RelX 5 give the child AbsX 15. Parent links must not form a cycle, or this recursion
        // never ends.
        return Parent.AbsX + RelRect.Left;
      }
    } // AbsX

    public int AbsY
    {
      get
      {
        if (this.Parent == null)
          return RelRect.Top;

        return Parent.AbsY + RelRect.Top;
      }
    } // AbsY

    public object Tag
    {
      get
      {
        return _tag;
      }
      set
      {
        _tag = value;
      }
    } // Tag

    public string Name
    {
      get
      {
        // Null reads back as an empty string so callers such as DrawTestRect need no null check;
        // MOD, DataField, Style and Text behave the same way.
        if (_name == null)
          return "";

        return _name;
      }
      set
      {
        _name = value;
      }
    } // Name

    public string MOD
    {
      get
      {
        if (_mod == null)
          return "";

        return _mod;
      }
      set
      {
        _mod = value;
      }
    } // MOD

    public string DataField
    {
      get
      {
        if (_datafield == null)
          return "";

        return _datafield;
      }
      set
      {
        _datafield = value;
      }
    } // DataField

    public string Style
    {
      get
      {
        if (_style == null)
          return "";

        return _style;
      }
      set
      {
        _style = value;
      }
    } // Style

    public DashStyle LineStyle
    {
      get
      {
        return _linestyle;
      }
      set
      {
        _linestyle = value;
      }
    } // LineStyle

    public Font TextFont
    {
      get
      {
        // With no font set, the shared small font from ArtFactory is used; TextFormat below falls
        // back the same way to the near string format.
        if (_font == null)
          return ArtFactory.SmallFont;
        
        return _font;
      }
      set
      {
        _font = value;
      }
    } // TextFont

    public StringFormat TextFormat
    {
      get
      {
        if (_sf == null)
          return ArtFactory.NearStringFormat;

        return _sf;
      }
      set
      {
        _sf = value;
      }
    } // TextFormat

    public string Text
    {
      get
      {
        if (_text == null)
          return "";

        return _text;
      }
      set
      {
        _text = value;
      }
    } // Text

    //
    // virtual drawing commands
    //
    public virtual void DrawText(Graphics g)
    {
      try
      {
        if (g == null)
          goto fail;

        // Text is laid out inside the absolute rectangle with the item's font and format and drawn
        // in the foreground color.
        g.DrawString(Text,
          TextFont,
          ForeBrush,
          AbsRect,
          TextFormat);
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }
      
    fail:
      return;

    } // DrawText

    public virtual void DrawRectangle(Graphics g)
    {
      try
      {
        if (g == null)
          goto fail;

        // The fill comes before the outline so the outline stays visible on top of it.
        g.FillRectangle(
          BackBrush, AbsRect);

        g.DrawRectangle(
          ForePen, AbsRect);
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }


    fail:
      return;
    } // DrawRectangle

    public virtual void DrawEllipse(Graphics g)
    {
      try
      {
        if (g == null)
          goto fail;

        // Same order as DrawRectangle: the ellipse inscribed in the absolute rectangle is filled,
        // then outlined.
        g.FillEllipse(BackBrush,AbsRect);
        g.DrawEllipse(ForePen,AbsRect);
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }

    fail:
      return;
    } // DrawEllipse

    public virtual void DrawLine(Graphics g, int x1, int y1, int x2, int y2)
    {
      try
      {
        if (g == null)
          goto fail;

        // Coordinates are used exactly as given, with no AbsX or AbsY offset added, so callers
        // pass absolute positions.
        g.DrawLine(ForePen, x1, y1, x2, y2);
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }

    fail:
      return;
    } // DrawLine
  } // DrawItemBase
}

/*
 * Draws the four border lines of a DrawItem, each side with its own border style and color, at the
 * item's absolute position. Render recomputes the GDI+ dash styles from the stored border styles,
 * then draws left, top, right and bottom in turn, skipping sides set to None. Pens come from
 * ArtFactory and are cloned only when a side needs a different dash style or width, and such a
 * clone is disposed after its line is drawn. The style and color arrays are allocated on first
 * access, so unset sides keep the arrays' default values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galdero.Util.Report
{
	/// <summary>
  /// Not too awfully concerned about border artifats on this guy.
  /// Drawing border as a separate class for now -- no file format
  /// reason I couldn't draw the border as part of a drawitem, though.
	/// </summary>
  public class DrawBorder: IRender
  {
    /// <summary>
    /// Side indexes into the style, dash and color arrays; the loop in Render and the bounds checks
    /// rely on them being 0 through 3.
    /// </summary>
    protected const int _left = 0;
    protected const int _top = 1;
    protected const int _right = 2;
    protected const int _bottom = 3;
	

    protected DrawItem _di = null;
    protected ARBorderLineStyle[] _arb_linestyles = null;
    protected DashStyle[] _dashstyles = null;
    protected bool _shadow = false;
    protected Color[] _colors = null;

    public DrawBorder(DrawItem di)
    {
      // Position and size are read from this item each time a line is drawn, so moving the item
      // moves its border.
      _di = di;
    } // DrawBorder

    public virtual void Render(Graphics g)
    {
      try
      {
        if (g == null)
          goto fail;

        if (_di == null)
          goto fail;

        // Dash styles are derived from the border styles on every render, so changes made through
        // LeftStyle and the other side properties need no separate update.
        FigureDashStyles();

        int i;
        for (i = 0; i < 4; i++)
          HandleLine(g, i);
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }

    fail:
      return;
    } // Render

    /// <summary>
    /// Left empty: a border has no fill of its own.
    /// </summary>
    public virtual void RenderBackground(Graphics g)
    {
    } // RenderBackground

    protected Pen FigurePen(int idx, out bool disposable)
    {
      disposable = false;

      DashStyle ds = DashStyles[idx];
      ARBorderLineStyle arbs = ARBLineStyles[idx];
      int i = ARBorderUtil.PenWidthFromARBS(arbs);
    
      Pen newpen;
      // The found pen is never modified; when its dash or width differs from what the side needs,
      // a clone is changed and flagged for disposal. A ThickDash side needs Dash at width 2, so a
      // solid pen of width 1 gets cloned.
      newpen = ArtFactory.FindPen(Colors[idx]);

      if (ds != newpen.DashStyle)
        disposable = true;

      if (newpen.Width != i)
        disposable = true;

      if (disposable == false)
        return newpen;

      newpen = newpen.Clone() as Pen;
      newpen.DashStyle = ds;
      newpen.Width = (float)i;
      
      return newpen;
    } // FigurePen

    protected virtual void HandleLine(Graphics g, int idx)
    {
      try
      {
        if ((idx < 0) || (idx > 3))
          goto fail;
        
        if (g == null)
          goto fail;
        
        int x1;
        int y1;
        int x2;
        int y2;

        FigureCoords(idx, out x1, out y1, out x2, out y2);

        // Sides styled None draw nothing.
        if (ARBLineStyles[idx] == ARBorderLineStyle.None)
          goto fail;

        bool disposable = false;
        Pen p = FigurePen(idx, out disposable);

        g.DrawLine(p, x1, y1, x2, y2);
        // Only a cloned pen is disposed; the pen from ArtFactory is left to its owner.
        if (disposable == true)
          p.Dispose();
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }
      
    fail:
      return;
    } // HandleLine

    protected void FigureCoords(
      int idx, out int x1, out int y1, out int x2, out int y2)
    {
      // All four outputs start at 0, so a null item or a bad index gives a zero-length line at the
      // origin.
      y2 = x2 = y1 = x1 = 0;

      if (_di == null)
        return;

      if ((idx < 0) || (idx > 3))
        return;

      switch(idx)
      {
          
        case _left:
          x1 = _di.AbsX;
          y1 = _di.AbsY;
          x2 = _di.AbsX;
          y2 = _di.AbsY + _di.RelHeight;
          break;

        case _top:
          x1 = _di.AbsX;
          y1 = _di.AbsY;
          x2 = _di.AbsX + _di.RelWidth;
          y2 = _di.AbsY;
          break;

        case _right:
          // For an item at AbsX 10, AbsY 20 with width 30 and height 40, the right side runs from
          // (40,20) to (40,60).
          x1 = _di.AbsX + _di.RelWidth;
          y1 = _di.AbsY;
          x2 = _di.AbsX + _di.RelWidth;
          y2 = _di.AbsY + _di.RelHeight;
          break;
          
        case _bottom:
          x1 = _di.AbsX;
          y1 = _di.AbsY + _di.RelHeight;
          x2 = _di.AbsX + _di.RelWidth;
          y2 = _di.AbsY + _di.RelHeight;
          break;

        default:
          x1 = _di.AbsX;
          y1 = _di.AbsY + _di.RelHeight;
          x2 = _di.AbsX + _di.RelWidth;
          y2 = _di.AbsY + _di.RelHeight;
          break;
      }
      return;
    } // FigureCoords

    public Rectangle RelRect
    {
      get
      {
        if (_di == null)
          return Rectangle.Empty;

        return _di.RelRect;
      }
    } // RelRect

    public Rectangle AbsRect
    {
      get
      {
        if (_di == null)
          return Rectangle.Empty;

        return _di.AbsRect;
      }
    } // AbsRect

    // LINE STYLES FOR EACH LINE
    protected void AssureLineStyles()
    {
      // Both style arrays are created together, keyed only on the border-style array; new entries
      // hold the enum's zero value until a side is set.
      if (_arb_linestyles != null)
        return;

      _arb_linestyles = new ARBorderLineStyle[4];
      _arb_linestyles.Initialize();
      _dashstyles = new DashStyle[4];
      _dashstyles.Initialize();
      return;
    } // AssureLineStyles

    protected DashStyle[] DashStyles
    {
      get
      {
        AssureLineStyles();
        return _dashstyles;
      }
    } // DashStyles

    protected ARBorderLineStyle[] ARBLineStyles
    {
      get
      {
        AssureLineStyles();
        return _arb_linestyles;
      }
    } // ARBLineStyles
  
    protected void FigureDashStyles()
    {
      try
      {
        AssureLineStyles();
        int i;
        for (i = 0; i < 4; i++)
          _dashstyles[i]
            = ARBorderUtil.ARBorderLineStyleToDashStyle(_arb_linestyles[i]);
      }
      
      catch(Exception exc)
      {
        Diag.LogException(exc);
      }

      return;
    } // FigureDashStyles

    public ARBorderLineStyle LeftStyle
    {
      get
      {
        AssureLineStyles();
        return _arb_linestyles[_left];
      }
      set
      {
        AssureLineStyles();
        _arb_linestyles[_left] = value;
      }
    } // LeftDashStyle

    public ARBorderLineStyle TopStyle
    {
      get
      {
        AssureLineStyles();
        return _arb_linestyles[_top];
      }
      set
      {
        AssureLineStyles();
        _arb_linestyles[_top] = value;
      }
    } // TopDashStyle

    public ARBorderLineStyle RightStyle
    {
      get
      {
        AssureLineStyles();
        return _arb_linestyles[_right];
      }
      set
      {
        AssureLineStyles();
        _arb_linestyles[_right] = value;
      }
    } // RightDashStyle

    public ARBorderLineStyle BottomStyle
    {
      get
      {
        AssureLineStyles();
        return _arb_linestyles[_bottom];
      }
      set
      {
        AssureLineStyles();
        _arb_linestyles[_bottom] = value;
      }
    } // BottomDashStyle

    public bool Shadow
    {
      get
      {
        return _shadow;
      }
      set
      {
        _shadow = value;
      }
    } // Shadow

    // COLORS FOR EACH LINE

    protected void AssureColors()
    {
      if (_colors != null)
        return;

      // New entries are default(Color) until a side's color is set.
      _colors = new Color[4];
      _colors.Initialize();
      return;
    } // AssureColors

    /// <summary>
    /// FigurePen indexes this with the same side number as the style arrays.
    /// </summary>
    protected Color[] Colors
    {
      get
      {
        AssureColors();
        return _colors;
      }
    } // Colors

    public Color LeftColor
    {
      get
      {
        AssureColors();
        return _colors[_left];
      }
      set
      {
        AssureColors();
        _colors[_left] = value;
      }
    } // LeftColor

    public Color TopColor
    {
      get
      {
        AssureColors();
        return _colors[_top];
      }
      set
      {
        AssureColors();
        _colors[_top] = value;
      }
    } // TopColor

    public Color RightColor
    {
      get
      {
        AssureColors();
        return _colors[_right];
      }
      set
      {
        AssureColors();
        _colors[_right] = value;
      }
    } // RightColor

    public Color BottomColor
    {
      get
      {
        AssureColors();
        return _colors[_bottom];
      }
      set
      {
        AssureColors();
        _colors[_bottom] = value;
      }
    } // BottomColor

  } // DrawBorder
} // namespace Galdero.Util.Report

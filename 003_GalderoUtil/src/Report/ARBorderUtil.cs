/*
 * Converts border line styles read from report attributes: a numeric string to the border enum,
 * the border enum to a GDI+ DashStyle, and the border enum to a pen width. Unknown or failing
 * input falls back to Solid, or to width 1.
 */
using System;
using System.Drawing.Drawing2D;

namespace Galdero.Util.Report
{
  /// <summary>
  /// Static utilities
  /// </summary>
  public class ARBorderUtil
  {
    /// <summary>
    /// These named values serve as case labels below for 0, 1 and 2; higher numbers are written as
    /// literals.
    /// </summary>
    protected const int _none = 0;
    protected const int _thin = 1;
    protected const int _thick = 2;
    protected const int _double = 3;
    protected const int _extrathick = 3;

    protected ARBorderUtil() { } // ARBorderUtil

    public static DashStyle ARBorderLineStyleToDashStyle(ARBorderLineStyle arbs)
    {
      switch ((ARBorderLineStyle)arbs)
      {
        case ARBorderLineStyle.Dash:
          return DashStyle.Dash;

        case ARBorderLineStyle.DashDot:
          return DashStyle.DashDot;

        case ARBorderLineStyle.DashDotDot:
          return DashStyle.DashDotDot;

        case ARBorderLineStyle.Dot:
          return DashStyle.Dot;

        case ARBorderLineStyle.Double:
          // Double and None have no GDI+ dash pattern and come back as Custom; thick variants take
          // the dash of their thin form, and styles not listed fall through to Solid.
          return DashStyle.Custom;

        case ARBorderLineStyle.ExtraThickSolid:
          return DashStyle.Solid;

        case ARBorderLineStyle.None:
          return DashStyle.Custom;

        case ARBorderLineStyle.Solid:
          return DashStyle.Solid;

        case ARBorderLineStyle.ThickDash:
          return DashStyle.Dash;

        case ARBorderLineStyle.ThickDashDot:
          return DashStyle.DashDot;

        default:
          return DashStyle.Solid;
       }
    } // ARBorderLineStyleToDashStyle

    public static ARBorderLineStyle StringToARBorderLineStyle(string val)
    {
      try
      {
        if (val == null)
          goto fail;

        if (val.Length < 1)
          goto fail;

        // The string is read as a number from 0 to 13; for example "6" gives Double and "13" gives
        // ThickSolid, while other numbers, null, empty or a parse exception give Solid.
        int i = UtilMisc.StringToPositiveInt(val);
        switch (i)
        {
          case _none:
            return ARBorderLineStyle.None;

          case _thin:
            return ARBorderLineStyle.Solid;

          case _thick:
            return ARBorderLineStyle.Dash;

          case 3:
            return ARBorderLineStyle.DashDot;

          case 4:
            return ARBorderLineStyle.DashDotDot;

          case 5:
            return ARBorderLineStyle.Dot;

          case 6:
            return ARBorderLineStyle.Double;

          case 7:
            return ARBorderLineStyle.ExtraThickSolid;

          case 8:
            return ARBorderLineStyle.ThickDash;

          case 9:
            return ARBorderLineStyle.ThickDashDot;

          case 10:
            return ARBorderLineStyle.ThickDashDotDot;

          case 11:
            return ARBorderLineStyle.ThickDot;

          case 12:
            return ARBorderLineStyle.ThickDouble;

          case 13:
            return ARBorderLineStyle.ThickSolid;

          default:
            return ARBorderLineStyle.Solid;
        }
      }
      
      catch (Exception exc)
      {
        Diag.LogException(exc);
      }

    fail:
      return ARBorderLineStyle.Solid;
    } // StringToARBorderLineStyle

    public static int PenWidthFromARBS(ARBorderLineStyle arbs)
    {
      switch (arbs)
      {
        case ARBorderLineStyle.Dash:
          return 1;

        case ARBorderLineStyle.DashDot:
          return 1;

        case ARBorderLineStyle.DashDotDot:
          return 1;

        case ARBorderLineStyle.Dot:
          return 1;

        case ARBorderLineStyle.Double:
          // Double and ExtraThickSolid both get width 3, the thick dash forms 2, None 0, and every
          // other style, unlisted ones included, 1.
          return _extrathick;

        case ARBorderLineStyle.ExtraThickSolid:
          return _extrathick;

        case ARBorderLineStyle.None:
          return 0;

        case ARBorderLineStyle.Solid:
          return 1;

        case ARBorderLineStyle.ThickDash:
          return 2;

        case ARBorderLineStyle.ThickDashDot:
          return 2;

        default:
          return 1;
      }
    } // PenWidthFromARBS
  } // ARBorderUtil
} // namespace Galdero.Util.Report

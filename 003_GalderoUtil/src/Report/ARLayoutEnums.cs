/*
 * Defines integer codes for report-layout shapes, line styles, border line styles and checkbox
 * alignment, with no behaviour or shared state.
 */
using System;

namespace Galdero.Util.Report {

  public enum ARShape {
    Rectangle = 0,
    Ellipse = 1,
    RoundedRectangle = 2
  }

  public enum ARLineStyle {
    Transparent =0,
    Solid = 1,
    Dash = 2,
    Dot = 3,
    DashDot = 4,
    DashDotDot = 5
  }

  /// <summary>
  /// Values differ from ARLineStyle (Dot is 3 there, 5 here), so casting one to the other changes
  /// the style.
  /// </summary>
  public enum ARBorderLineStyle {
    None = 0,
    Solid = 1,
    Dash = 2,
    DashDot=3,
    DashDotDot = 4,
    Dot = 5,
    Double = 6,
    ExtraThickSolid = 7,
    ThickDash = 8,
    ThickDashDot = 9,
    ThickDashDotDot = 10,
    ThickDot = 11,
    ThickDouble = 12,
    ThickSolid = 13
  }

  /// <summary>Fixed check of enumerated type for checkbox alignment</summary>
  public enum CheckBoxAlign {
    /// <summary>
    /// Seven members share 0, so 0 maps back to any of them; only TopLeft (1) and BottomMiddle
    /// (512) are distinct.
    /// </summary>
    TopLeft       =1,
    TopMiddle     =0,
    TopRight      =0,
    MiddleLeft    =0,
    MiddleCenter  =0,
    MiddleRight   =0,
    BottomLeft    =0,
    BottomMiddle  =512,
    BottomRight   =0
  }

}

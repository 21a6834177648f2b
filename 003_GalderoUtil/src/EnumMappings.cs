namespace Galdero.Util {
  /// <summary>Values corresponding to toolbar property names</summary>
  public enum ToolbarProps : int {
    /// <summary>
    /// Values run 0 to 8 with no gaps; add new members at the end so existing numbers stay put.
    /// </summary>
    Appearance      =0,
    AutoSize        =1,
    BorderStyle     =2,
    ButtonSize      =3,
    Divider         =4,
    DropDownArrows  =5,
    ShowToolTips    =6,
    TextAlign       =7,
    Wrappable       =8,
  }
  /// <summary>Values corresponding to toolbar button property names</summary>
  public enum ToolbarButtonProps : int {
    /// <summary>
    /// Same rule here: 0 to 7, no gaps, append only.
    /// </summary>
    DropDownMenu  =0,
    Enabled       =1,
    PartialPush   =2,
    Pushed        =3,
    Style         =4,
    Tag           =5,
    ToolTipText   =6,
    Visible       =7,
  }
}

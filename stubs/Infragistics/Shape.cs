// ==================== Part 2: Infragistics WinForms ====================
// SHAPE-ONLY skeleton derived from the project's call sites (no behaviour). Every member here is
// used by the project; names of types marked "(free name)" are never written in the project and may
// be renamed. Bodies must be filled in by the real stand-ins.
using System; using System.Drawing; using System.Windows.Forms; using System.Collections; using System.ComponentModel;
namespace Infragistics.Shared { public sealed class SharedPlaceholder { } }   // namespace only appears in 'using'
namespace Infragistics.Win {
  public class UIElement { public UIElement Parent { get; set; } public Rectangle Rect { get; set; } public UIElement ElementFromPoint(Point clientPt) => null; }
  public class UIElementEventArgs : EventArgs { public UIElement Element { get; set; } }
  public struct UIElementDrawParams { public UIElement Element { get; set; } public Graphics Graphics { get; set; } public void DrawString(Rectangle r, string text, bool b1, bool b2) { } }
  [Flags] public enum DrawPhase { None = 0, BeforeDrawElement = 1, BeforeDrawChildElements = 2 }
  public interface IUIElementDrawFilter { DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams); bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams); }
  public class ValueListItem { public object DataValue { get; set; } public string DisplayText { get; set; } }
  public class ValueListItemsCollection : IEnumerable { public void RemoveAt(int i) { } public IEnumerator GetEnumerator() => null; }   // (free name)
  public class ValueList { public ValueListItemsCollection ValueListItems { get; } }                                            // (free name)
  public class FontData { public float SizeInPoints { get; set; } }                                                              // (free name)
  public class Appearance {
    public FontData FontData { get; } public Color ForeColor { get; set; } public Color BackColor { get; set; } public Color BorderColor { get; set; }
    public HAlign ImageHAlign { get; set; } public HAlign TextHAlign { get; set; } public int AlphaLevel { get; set; }
    public Alpha BackColorAlpha { get; set; } public Alpha BorderAlpha { get; set; } public Alpha ForegroundAlpha { get; set; } public Alpha ThemedElementAlpha { get; set; }
    public object Image { get; set; }   // holds an Image OR a boxed int image index (Tab.cs)
    public Image ImageBackground { get; set; } public Alpha ImageBackgroundAlpha { get; set; } public ImageBackgroundStyle ImageBackgroundStyle { get; set; } }
  public enum SystemColor { ActiveBorder, ActiveCaption, ActiveCaptionText, AppWorkspace, Control, ControlDark, ControlDarkDark, ControlLight, ControlLightLight, ControlText, Desktop, GrayText, Highlight, HighlightText, HotTrack, InactiveBorder, InactiveCaption, InactiveCaptionText, Info, InfoText, Menu, MenuText, ScrollBar, Window, WindowFrame, WindowText }
  public enum UIElementButtonStyle { FlatBorderless, WindowsCommandButton, WindowsXPButton, WindowsXPCommandButton }
  public enum UIElementBorderStyle { None, Inset }
  public enum HAlign { Left, Right }
  public enum DefaultableBoolean { False, True }
  public enum Alpha { Opaque, Transparent, UseAlphaLevel }
  public enum ImageBackgroundStyle { Centered }
  public class ScrollButtonUIElement : UIElement { }
  public class TextUIElement : UIElement { }
  public class EditorWithTextUIElement : UIElement { }
}
namespace Infragistics.Win.UltraWinScrollBar { public enum ScrollBarArrowStyle { OneAtEachEnd } }
namespace Infragistics.Win.UltraWinGrid {
  using Infragistics.Win;
  public class UltraGrid : Control, ISupportInitialize {
    public UltraGridLayout DisplayLayout { get; } public RowsCollection Rows { get; } public Selected Selected { get; }
    public UltraGridRow ActiveRow { get; set; } public RowScrollRegion ActiveRowScrollRegion { get; }
    public object DataSource { get; set; } public IUIElementDrawFilter DrawFilter { get; set; } public LayoutsCollection Layouts { get; }
    public event EventHandler AfterRowActivate;
    protected virtual void OnInitializeRow(InitializeRowEventArgs e) { }
    protected virtual void OnBeforeRowFilterDropDown(BeforeRowFilterDropDownEventArgs e) { }
    protected virtual void OnMouseEnterElement(UIElementEventArgs e) { }
    protected virtual void OnMouseLeaveElement(UIElementEventArgs e) { }
    protected virtual void OnAfterSelectChange(AfterSelectChangeEventArgs e) { }
    protected virtual void OnSelectionDrag(CancelEventArgs e) { }
    void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
  }
  public class LayoutsCollection { public void Add(UltraGridLayout l) { } }                                                       // (free name)
  public class Selected { public SelectedRowsCollection Rows { get; } }                                                          // (free name)
  public class RowScrollRegion { public void Scroll(RowScrollAction a) { } public void ScrollRowIntoView(UltraGridRow r) { } }     // (free name)
  public class RowsCollection : IEnumerable { public int Count { get; } public int VisibleRowCount { get; } public int FilteredInRowCount { get; } public UltraGridRow this[int i] => null; public UltraGridRow GetRowAtVisibleIndex(int i) => null; public IEnumerator GetEnumerator() => null; } // (free name)
  public class UltraGridLayout {
    public Appearance Appearance { get; set; } public Appearance CaptionAppearance { get; set; } public bool AutoFitColumns { get; set; }
    public BandsCollection Bands { get; } public UltraGridOverride Override { get; } public ScrollBarLook ScrollBarLook { get; }
    public void Load(UltraGridLayout l, PropertyCategories c) { } public void Load(System.IO.Stream s, PropertyCategories c) { } public void Load(string f, PropertyCategories c) { } public void Save(string f) { }
    public int MaxRowScrollRegions { get; set; } public bool PriorityScrolling { get; set; }
    public ScrollStyle ScrollStyle { get; set; } public Scrollbars Scrollbars { get; set; } public ViewStyle ViewStyle { get; set; }
    public UIElement UIElement { get; } }
  public class ScrollBarLook { public Appearance Appearance { get; set; } public bool MinMaxButtonsVisible { get; set; } public Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle ScrollBarArrowStyle { get; set; } } // (free name)
  public class UltraGridOverride { // (free name)
    public AllowColSwapping AllowColSwapping { get; set; } public DefaultableBoolean AllowRowFiltering { get; set; }
    public RowLayoutSizing AllowRowLayoutCellSizing { get; set; } public RowLayoutSizing AllowRowLayoutLabelSizing { get; set; }
    public CellClickAction CellClickAction { get; set; } public HeaderClickAction HeaderClickAction { get; set; } public DefaultableBoolean RowSelectors { get; set; }
    public int RowSpacingAfter { get; set; } public int RowSpacingBefore { get; set; }
    public Appearance CellAppearance { get; set; } public Appearance HeaderAppearance { get; set; } public Appearance RowAppearance { get; set; }
    public Appearance SelectedCellAppearance { get; set; } public Appearance SelectedRowAppearance { get; set; }
    public TipStyle TipStyleCell { get; set; } public TipStyle TipStyleRowConnector { get; set; } public TipStyle TipStyleScroll { get; set; } }
  public class BandsCollection { public int Count { get; } public UltraGridBand this[int i] => null; } // (free name)
  public class UltraGridBand {
    public bool ColHeadersVisible { get; set; } public bool HeaderVisible { get; set; } public BandHeader Header { get; }
    public ColumnFiltersCollection ColumnFilters { get; } public ColumnsCollection Columns { get; } public UltraGridLayout Layout { get; }
    public UltraGridOverride Override { get; } public LabelPosition RowLayoutLabelPosition { get; set; } public SortedColumnsCollection SortedColumns { get; } public bool UseRowLayout { get; set; } }
  public class BandHeader { public string Caption { get; set; } }                                                              // (free name)
  public class SortedColumnsCollection { public void Add(string key, bool descending) { } public void Clear() { } }              // (free name)
  public class ColumnFiltersCollection { public void ClearAllFilters() { } public bool Exists(string key) => false; public ColumnFilter this[UltraGridColumn c] => null; public ColumnFilter this[string key] => null; } // (free name)
  public class ColumnHeader { public string Caption { get; set; } public int VisiblePosition { get; set; } }                    // (free name; NOT S.W.F.ColumnHeader)
  public class RowLayoutColumnInfo { public int LabelSpan { get; set; } public int OriginX { get; set; } public int OriginY { get; set; } public int SpanX { get; set; } public int SpanY { get; set; } public int WeightX { get; set; } public int WeightY { get; set; } } // (free name)
  public class UltraGridColumn {
    public ColumnHeader Header { get; } public bool Hidden { get; set; } public string Key { get; set; } public RowLayoutColumnInfo RowLayoutColumnInfo { get; }
    public IComparer SortComparer { get; set; } /* receives UltraGridCell pairs */ public SortIndicator SortIndicator { get; set; } public int Width { get; set; } public Activation CellActivation { get; set; } }
  public class ColumnsCollection : IEnumerable {
    public int Count { get; } public int BoundColumnsCount { get; } public int UnboundColumnsCount { get; }
    public UltraGridColumn this[int i] => null; public UltraGridColumn this[string key] => null; public bool Exists(string key) => false;
    public UltraGridColumn Add(string key) => null; public UltraGridColumn Add(string key, string caption) => null; public IEnumerator GetEnumerator() => null; }
  public class CellsCollection : IEnumerable { public UltraGridCell this[string key] => null; public UltraGridCell this[UltraGridColumn col] => null; public IEnumerator GetEnumerator() => null; } // (free name)
  public class UltraGridRow { public void Activate() { } public Appearance Appearance { get; set; } public CellsCollection Cells { get; } public bool Hidden { get; set; } public int Index { get; } public bool Selected { get; set; } public int VisibleIndex { get; } public object Tag { get; set; } }
  public class UltraGridCell { public Appearance Appearance { get; set; } public UltraGridColumn Column { get; } public UltraGridRow Row { get; } public object Tag { get; set; } public string Text { get; } public object Value { get; set; } }
  public class SelectedRowsCollection : IEnumerable { public int Count { get; } public void Clear() { } public void AddRange(UltraGridRow[] rows) { } public IEnumerator GetEnumerator() => null; }
  public class ColumnFilter { public FilterConditionsCollection FilterConditions { get; } }
  public class FilterCondition { }                                                                                               // (free name) ToString() is logged
  public class FilterConditionsCollection { public int Count { get; } public FilterCondition this[int i] => null; public object Add(FilterComparisionOperator op, object val) => null; }
  public class RowUIElement : UIElement { public UltraGridRow Row { get; } }   // type name must contain "RowUIElement"
  public class CellUIElement : UIElement { public UltraGridCell Cell { get; } }
  public class InitializeRowEventArgs : EventArgs { public UltraGridRow Row { get; } }
  public class AfterSelectChangeEventArgs : EventArgs { public Type Type { get; } }
  public class BeforeRowFilterDropDownEventArgs : EventArgs { public UltraGridColumn Column { get; } public ValueList ValueList { get; } }
  public enum RowScrollAction { LineUp, LineDown, PageUp, PageDown }
  public enum FilterComparisionOperator { Like }
  public enum TipStyle { Hide } public enum PropertyCategories { All } public enum SortIndicator { None, Ascending, Descending }
  public enum RowLayoutSizing { None, Horizontal } public enum HeaderClickAction { Select, SortMulti } public enum ViewStyle { SingleBand }
  public enum ScrollStyle { Immediate } public enum Scrollbars { Vertical } public enum LabelPosition { None } public enum CellClickAction { RowSelect }
  public enum AllowColSwapping { NotAllowed } public enum Activation { NoEdit }
}
namespace Infragistics.Win.UltraWinGrid.ExcelExport {
  public class UltraGridExcelExporter : Component { public event CellExportedEventHandler CellExported; public object Export(UltraGrid grid, string fileName) => null; }
  public class CellExportedEventArgs : EventArgs { public int CurrentColumnIndex { get; } public int CurrentRowIndex { get; } public UltraGridColumn GridColumn { get; } public UltraGridRow GridRow { get; } public Workbook Workbook { get; } }
  public delegate void CellExportedEventHandler(object sender, CellExportedEventArgs e);
  // (free names) only reached as e.Workbook.ActiveWorksheet.Rows[r].Cells[c].Value = string
  public class Workbook { public Worksheet ActiveWorksheet { get; } }
  public class Worksheet { public WorksheetRows Rows { get; } }
  public class WorksheetRows { public WorksheetRow this[int i] => null; }
  public class WorksheetRow { public WorksheetCells Cells { get; } }
  public class WorksheetCells { public WorksheetCell this[int i] => null; }
  public class WorksheetCell { public object Value { get; set; } }
}
namespace Infragistics.Win.UltraWinTabs { public enum TabOrientation { BottomLeft } }
namespace Infragistics.Win.UltraWinTabControl {
  public class UltraTabControl : Control, ISupportInitialize {
    public UltraTab ActiveTab { get; set; } public UltraTab SelectedTab { get; set; } public TabsCollection Tabs { get; }
    public bool AllowTabMoving { get; set; } public Infragistics.Win.UIElementButtonStyle ScrollButtonStyle { get; set; } public Infragistics.Win.UltraWinTabs.TabOrientation TabOrientation { get; set; }
    public UltraTabSharedControlsPage SharedControlsPage { get; set; } public UltraTabControlStyle Style { get; set; }
    public event SelectedTabChangedEventHandler SelectedTabChanged;   // handler exists in Dockable.cs (not wired in shipped code)
    void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { } }
  public class TabsCollection { public int Count { get; } public UltraTab this[int i] => null; public int Add(UltraTab t) => 0; public void AddRange(UltraTab[] t) { } public void Remove(UltraTab t) { } } // (free name)
  public class UltraTab { public bool Active { get; set; } public bool Selected { get; set; } public Infragistics.Win.Appearance Appearance { get; set; } public UltraTabControl TabControl { get; } public UltraTabPageControl TabPage { get; set; } public object Tag { get; set; } public string Text { get; set; } }
  public class UltraTabPageControl : Panel { public UltraTab Tab { get; } }      // full name is switched on in UIUtil.BaseUI.cs
  public class UltraTabSharedControlsPage : Panel { }
  public enum UltraTabControlStyle { NotePage, Office2003, Standard }
  public class SelectedTabChangedEventArgs : EventArgs { }
  public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);
}
namespace Infragistics.Win.UltraWinListBar {
  public class UltraListBar : Control {
    public Infragistics.Win.Appearance Appearance { get; set; } public Infragistics.Win.UIElementBorderStyle BorderStyle { get; set; } public Style DefaultStyle { get; set; }
    public bool GroupHeadersVisible { get; set; } public GroupsCollection Groups { get; } public Orientation Orientation { get; set; } public bool ShowContextMenus { get; set; }
    public event ItemEventHandler ItemSelected; }
  public class GroupsCollection : IEnumerable { public int Count { get; } public Group this[int i] => null; public Group Add() => null; public Group Add(Group g) => g; public void Clear() { } public IEnumerator GetEnumerator() => null; } // (free name)
  public class ItemsCollection : IEnumerable { public Item this[string key] => null; public bool Exists(string key) => false; public Item Add(string key, string text) => null; public Item Add(Item i) => i; public void Clear() { } public IEnumerator GetEnumerator() => null; } // (free name)
  public class Group { public Group() { } public Group(bool b) { } public Infragistics.Win.Appearance Appearance { get; set; } public Infragistics.Win.Appearance ItemAppearance { get; set; } public ItemsCollection Items { get; } public string Key { get; set; } public string Text { get; set; } }
  public class Item { public Infragistics.Win.Appearance Appearance { get; set; } public string Key { get; set; } public object Tag { get; set; } public string Text { get; set; } }
  public enum Style { ImageAndText } public enum Orientation { Vertical }
  public class ItemEventArgs : EventArgs { public Item Item { get; } }
  public delegate void ItemEventHandler(object sender, ItemEventArgs e);
}
namespace Infragistics.Win.Misc {
  public class UltraButton : Control { public Infragistics.Win.Appearance Appearance { get; set; } public Infragistics.Win.UIElementButtonStyle ButtonStyle { get; set; } public Color ImageTransparentColor { get; set; } public bool ShowFocusRect { get; set; } public bool SupportThemes { get; set; } }
  public class UltraDropDownButton : UltraButton { public IPopupItem PopupItem { get; set; } public object PopupItemKey { get; set; } public object PopupItemProvider { get; set; } public SplitButtonDisplayStyle Style { get; set; } }
  public class UltraPopupControlContainer : Component, IPopupItem { public Control PopupControl { get; set; } public void Close() { } protected virtual void OnOpening(CancelEventArgs e) { } }
  public enum SplitButtonDisplayStyle { DropDownButtonOnly }
  public interface IPopupItem { }
}
namespace Infragistics.Win.UltraWinSchedule {
  public class UltraCalendarCombo : Control, ISupportInitialize {   // full name is switched on in UIUtil.BaseUI.cs; "Value" is data-bound
    public event EventHandler AfterCloseUp; public DateButtonsCollection DateButtons { get; } public string Format { get; set; } public int NonAutoSizeHeight { get; set; }
    public object Value { get; set; }   // DateTime or DBNull.Value
    void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { } }
  public class DateButtonsCollection { public void Add(CalendarCombo.DateButton b) { } }                                       // (free name)
  public class UltraMonthViewMulti : Control, ISupportInitialize {
    public event EventHandler AfterMonthScroll; public Infragistics.Win.Appearance Appearance { get; set; } public Infragistics.Win.UIElementBorderStyle BorderStyle { get; set; } public Infragistics.Win.UIElementButtonStyle ButtonStyle { get; set; }
    public UltraCalendarInfo CalendarInfo { get; set; } public UltraCalendarLook CalendarLook { get; set; }   // must be non-null without designer assignment
    public Size MinimumDaySize { get; set; } public Size MonthDimensions { get; set; } public ResizeMode ResizeMode { get; set; } public MonthViewMulti.VisibleMonths VisibleMonths { get; }
    void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { } }
  public class UltraCalendarInfo : Component { public event EventHandler AfterSelectedDateRangeChange; public HolidaysCollection Holidays { get; } public SelectedDateRanges SelectedDateRanges { get; } }
  public class HolidaysCollection { public Holiday Add(DateTime d, string name) => null; public void Clear() { } public void Remove(Holiday h) { } } // (free name)
  public class UltraCalendarLook : Component { public Infragistics.Win.Appearance HolidayAppearance { get; set; } }
  public class SelectedDateRanges : IEnumerable { public int Count { get; } public IEnumerator GetEnumerator() => null; }   // enumerates DateRange
  public class DateRange { public DaysCollection Days { get; } }
  public class DaysCollection : IEnumerable { public IEnumerator GetEnumerator() => null; }                                     // (free name) enumerates Day
  public class Day { public DateTime Date { get; } }
  public class Holiday { public Infragistics.Win.Appearance Appearance { get; set; } }
  public class Month { public int DaysInMonth { get; } public int MonthNumber { get; } public Year Year { get; } }             // (free name)
  public class Year { public int YearNumber { get; } }                                                                          // (free name)
  public enum ResizeMode { GrowAndShrink }
}
namespace Infragistics.Win.UltraWinSchedule.CalendarCombo { public class DateButton { public string Caption { get; set; } } }
namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti { public class VisibleMonths { public int Count { get; } public VisibleMonth this[int i] => null; } public class VisibleMonth { public Infragistics.Win.UltraWinSchedule.Month Month { get; } } }


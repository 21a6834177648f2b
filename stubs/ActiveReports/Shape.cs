// ==================== Part 1: DataDynamics ActiveReports ====================
// SHAPE-ONLY skeleton derived from the project's call sites (no behaviour).
using System; using System.Drawing; using System.Windows.Forms; using System.Collections;
namespace DataDynamics.ActiveReports {
  public class ActiveReport : System.ComponentModel.Component {
    // Nested on purpose: DODReport.cs writes 'ActiveReport.FetchEventArgs'; ReportBase.cs writes bare 'FetchEventArgs'/'FetchEventHandler'.
    public class FetchEventArgs : EventArgs { public bool EOF { get; set; } }
    public delegate void FetchEventHandler(object sender, FetchEventArgs e);
    public event EventHandler ReportStart; public event EventHandler DataInitialize; public event FetchEventHandler FetchData; public event EventHandler ReportEnd;
    public Document.Document Document { get; }            // non-null after construction/LoadLayout (Name is set right after LoadLayout)
    public void LoadLayout(System.IO.Stream rpxXml) { }   // RPX (XML) text
    public void Run(bool syncDocument) { }
    public int PageNumber { get; }
    public FieldCollection Fields { get; } public SectionCollection Sections { get; } public PageSettings PageSettings { get; }
  }
  public class PageSettings { public Document.Margins Margins { get; set; } public float Gutter { get; set; } }              // (free name) inches
  public class FieldCollection : IEnumerable { public int Count { get; } public bool Contains(string name) => false; public int Add(string name) => 0; public Field this[int i] => null; public IEnumerator GetEnumerator() => null; } // (free name)
  public class Field { public string Name { get; set; } public object Tag { get; set; } public object Value { get; set; } }  // data field, NOT a layout control
  public class SectionCollection { public int Count { get; } public Section this[int i] => null; }                            // (free name)
  public class ControlCollection { public int Count { get; } public ARControl this[int i] => null; }                          // (free name)
  public class Section { public ControlCollection Controls { get; } public event EventHandler Format; public bool CanShrink { get; set; } public float Height { get; set; } }
  public class Detail : Section { }
  public class ARControl { public string Name { get; set; } public object Tag { get; set; } public string DataField { get; set; } public bool Visible { get; set; } public RectangleF GetBounds() => default; public void SetBounds(RectangleF inches) { } }
  public class Label : ARControl { public string Text { get; set; } }
  public class SubReport : ARControl { public ActiveReport Report { get; set; } }
}
namespace DataDynamics.ActiveReports.Document {
  public class Margins { public Margins(float a, float b, float c, float d) { } }       // 4 floats in inches, order as in the option string
  public class Document : IDisposable { public string Name { get; set; } public void Print() { } public void Dispose() { } }   // (free name)
}
namespace DataDynamics.ActiveReports.Toolbar { public sealed class ToolbarPlaceholder { } }   // namespace only appears in 'using'
namespace DataDynamics.ActiveReports.Viewer {
  public class Viewer : Control { public DataDynamics.ActiveReports.Document.Document Document { get; set; } public ReportViewerSettings ReportViewer { get; } public TableOfContentsSettings TableOfContents { get; } public ViewerToolbar Toolbar { get; } }
  public class ReportViewerSettings { public int CurrentPage { get; set; } public int MultiplePageCols { get; set; } public int MultiplePageRows { get; set; } public bool RulerVisible { get; set; } public float Zoom { get; set; } } // (free name)
  public class TableOfContentsSettings { public bool Enabled { get; set; } public string Text { get; set; } public int Width { get; set; } }  // (free name)
  public class ViewerToolbar { public Font Font { get; set; } public bool Wrappable { get; set; } }                                           // (free name)
}
namespace DataDynamics.ActiveReports.Design { public class Designer : Control { public MeasurementUnits DesignUnits { get; set; } public bool DrawGrid { get; set; } public int GridX { get; set; } public int GridY { get; set; } public bool IsDirty { get; set; } public bool LockControls { get; set; } public bool ShowDataSourceIcon { get; set; } public bool SnapGrid { get; set; } public object ToolBoxItem { get; set; } } public enum MeasurementUnits { Inch } }
namespace DataDynamics.ActiveReports.Export.Pdf { public class PdfExport : IDisposable { public void Export(DataDynamics.ActiveReports.Document.Document d, string file) { } public void Dispose() { } } }
namespace DataDynamics.ActiveReports.Export.Rtf { public class RtfExport : IDisposable { public void Export(DataDynamics.ActiveReports.Document.Document d, string file) { } public void Dispose() { } } }
namespace DataDynamics.ActiveReports.Export.Html { public class HtmlExport : IDisposable { public void Export(DataDynamics.ActiveReports.Document.Document d, string file) { } public void Dispose() { } } }
namespace DataDynamics.ActiveReports.Export.Xls { public class XlsExport : IDisposable { public void Export(DataDynamics.ActiveReports.Document.Document d, string file) { } public void Dispose() { } } }
namespace ActiveReports { public sealed class ActiveReportsPlaceholder { } }          // plain 'ActiveReports' namespace: only in 'using' lines
namespace ActiveReports.Viewer { public sealed class ViewerPlaceholder { } }


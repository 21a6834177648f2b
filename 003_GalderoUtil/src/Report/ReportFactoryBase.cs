/*
 * Builds a ReportBase, or a subclass named by a Type, by reflection, then loads its layout from a
 * string and names its document from a resource. Invalid or missing input and any exception lead
 * to null rather than a thrown error.
 */
using System;
using System.IO;
using System.Reflection;
using DataDynamics.ActiveReports;


namespace Galdero.Util.Report {

  public class ReportFactoryBase {
  
    //---- Ctor ---------------------------------------------------------------

    protected ReportFactoryBase() {}

    //-------------------------------------------------------------------------

    public static ReportBase Create(Type t, AppRoot root, Item report_entry, IDataStore items, Layout.SchemaDisp schemadisp, string str_resname, string str_layout, string str_options) {
      // Parses the options text into Layout.Info and delegates to the other overload.
      try {
        Layout.Info options = Layout.Info.FromString(str_options);
        return Create(t, root, report_entry, items, schemadisp, str_resname, str_layout, options);
      }
      catch (Exception e) {
        Diag.LogException(e);
        return null;
      }
    }
    
    /// <summary>
    /// A null type means plain ReportBase. The root, items, schema, resource name and layout are
    /// all required, and an empty resource lookup gives the document name "*Unknown". The layout
    /// stream is closed in finally on every path, including early returns.
    /// </summary>
    public static ReportBase Create(Type t, AppRoot root, Item report_entry, IDataStore items, Layout.SchemaDisp schemadisp, string str_resname, string str_layout, Layout.Info options) {
      MemoryStream ms = null;
      try {
        if (null == t) t = typeof(ReportBase);
        if (null == root) return null;
        if (null == items) return null;
        if (null == schemadisp) return null;
        if (null == str_resname || str_resname.Length < 1) return null;
        if (null == str_layout || str_layout.Length < 1) return null;
        ms = UtilMisc.StringToMemoryStream(str_layout);
        if (null == ms) return null;
        string name = root.ResStr(str_resname);
        if (null == name || name.Length < 1)
          name = "*Unknown";
        ReportBase report = Ctor(t, root, report_entry, items, schemadisp, options);
        if (null == report) return null;
        report.LoadLayout(ms);
        if (null != report.Document)
          report.Document.Name = name;
        return report;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return null;
      }
      finally {
        if (null != ms) ms.Close();
      }
    }

    /// <summary>
    /// Only a public constructor with exactly this five-parameter signature is used. A type without
    /// one, or an instance that is not a ReportBase, gives null, and an exception thrown by the
    /// constructor is logged and also gives null.
    /// </summary>
    protected static ReportBase Ctor(Type t, AppRoot root, Item report_entry, IDataStore items, Layout.SchemaDisp schemadisp, Layout.Info options) {
      try {
        if (null == t) return null;
        System.Type[] formals = { typeof(AppRoot), typeof(Item), typeof(IDataStore), typeof(Layout.SchemaDisp), typeof(Layout.Info)};
        object[] actuals = {root, report_entry, items, schemadisp, options};
        ConstructorInfo ctorinfo = t.GetConstructor(formals);
        if (null == ctorinfo) return null;
        object rep = ctorinfo.Invoke(actuals);
        ReportBase report = rep as ReportBase;
        return report;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return null;
      }
    }
  }
}

/*
 * Turns a report configuration entry into a report object. A name is resolved to a report item in
 * the configuration document, the item's option data and layout file are read, and the item's
 * category picks which report class is built over the user document's items. Each step logs any
 * exception and returns null, so callers see null for every failure.
 */
using System;
using Galdero.Util;
using Galdero.Util.Report;
using Layout = Galdero.Util.Layout;

namespace Galdero.FilmTool
{
  public class ReportFactory : ReportFactoryBase
  {
    protected ReportFactory() : base() { }


    // A utility function for finding report items given just the root.
    // Notice that it won't take info from your tree, but instead only
    // uses the current document ....
    public static Item FindReportItem(AppRoot root, string name)
    {
      try
      {
        // A null or empty name returns null before the document manager is touched.
        if( name == null || name.Length < 1 ) return null;
        if( 
          root == null || 
          root.DocMgr == null || 
          !root.DocMgr.HasConfigDoc || 
          root.DocMgr.ConfigDoc == null
        ) return null;

        // Only the configuration document is searched, even when a user document is open.
        IDataStore items = root.DocMgr.ConfigDoc.Items;
        if( items == null ) return null;

        // Matches the name against the unique name attribute of report entries; a null or empty
        // guid means no report has that name.
        string report_guid = items.FindItemGuid_ByUniqueAttrKeyVal(
          "t_report_10",
          "t_report_10_name",
          name);

        if( report_guid == null || report_guid.Length < 1 ) return null;

        Item report_item = items.GetItem(report_guid);
        return report_item;
      }
      catch(Exception e) { Diag.LogException(e); }
      return null;
    }



    // The constructor that's easiest to use if you just want a system constant report:

    public new static ReportBase Create(AppRoot root, string str_resname)
    {
      try
      {
        if( root == null ) return null;

        Item report_entry = FindReportItem(root, str_resname);
        if( report_entry == null ) return null;

        // The report entry comes from the configuration document, but the data rows come from the
        // user document, so both must be loaded.
        if( root==null || root.DocMgr==null || !root.DocMgr.HasUserDoc ||  
          root.DocMgr.UserDoc == null ) return null;
        IDataStore items = root.DocMgr.UserDoc.Items ;  // Looking in *user* document not config..

        return Create(root, report_entry, items, str_resname);
      }
      catch(Exception e) { Diag.LogException(e); }
      return null;
    }

    // Or, a constructor that's easiest to use if you've already got an Item for the
    // Report config entry:

    public new static ReportBase Create(AppRoot root, Item report_entry, IDataStore user_items, string str_resname)
    {
      try
      {  
        if( report_entry == null ) return null;
        if( root == null ) return null;
        // Option data and the layout file path are both attributes of the same report entry.
        string str_options = report_entry.GetStringAttr(
          "t_report_10", "t_report_10_option_data");
        string str_layout_filename = report_entry.GetStringAttr(
          "t_report_10", "t_report_10_layout_data_file");
        // The layout passed on is the text content of the named file, not the file name itself.
        string str_layout = UtilIO.ReadTextFile(str_layout_filename);

        // The schema display comes from the application's view manager; if either is missing, the
        // exception is logged and null is returned.
        ReportBase rpt = Create(
          root, 
          report_entry,
          user_items,
          root.Winapp.ViewMgr.SchemaDisp,
          str_resname, 
          str_layout,
          str_options);

        return rpt;
      }
      catch(Exception e) { Diag.LogException(e); }
      return null;
    }


    public static ReportBase Create(
      AppRoot root, Item report_entry, IDataStore items, Layout.SchemaDisp schemadisp, 
      string str_resname, string str_layout, string str_options)
    {
      try
      {
        if( report_entry == null ) return null;        
        
        // Look at the report item's category ...
        string cat = report_entry.GetStringAttr(
          "t_report_10",
          "t_report_10_category");
        // A missing category yields no report, whereas an unrecognised one falls back to FTReport
        // below.
        if( cat == null || cat.Length < 1 ) return null;

        // FTReport is the default; for example, category fts_repcat_dod selects DODReport, and an
        // unknown string keeps FTReport.
        Type t = typeof(FTReport);
        switch( cat )
        {
          case "fts_repcat_sheet":
            t = typeof(SheetReport); break;
          case "fts_repcat_strips":
            t = typeof(StripsReport); break;
          case "fts_repcat_bd_category":
            t = typeof(BDCatReport); break;
          case "fts_repcat_dod":
            t = typeof(DODReport); break;
          case "fts_repcat_callsheet":
            t = typeof(CallSheetReport); break;
          case "fts_repcat_callsheet_schedule":
            t = typeof(CallSheetSchedule); break;
          case "fts_repcat_callsheet_talent":
            t = typeof(CallSheetTalent); break;
          case "fts_repcat_location":
            t = typeof(LocationReport); break;
          case "fts_repcat_contact":
            t = typeof(ContactReport); break;
          default: break;
        }
        if( t == null ) return null;
        else return Create(t, root, report_entry, items, schemadisp, str_resname, str_layout, str_options);
      }
      catch(Exception e) { Diag.LogException(e); }
      return null;
    }

  }
}

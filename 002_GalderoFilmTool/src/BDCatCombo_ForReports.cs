/*
 * Drives the category combo for a report item, storing the chosen category inside the report's
 * option data rather than as a link. The option data is a serialized Layout Info, and its
 * StringAttr keyed EnumeratorKey holds the category string. ReadFromEditItem turns that key back
 * into a category item through BDCat.BdcatItemFromKey. WriteToEditItem rewrites the attribute,
 * reserializes the Info and also copies the category into the report name. Reading, writing and
 * enabling all apply only to the report categories accepted by CanSetBreakdownCategory.
 */
namespace Galdero.FilmTool
{

using System;
using System.Windows.Forms;
using Galdero.Util;
using Galdero.Util.Layout;

using cb        = System.Windows.Forms.ComboBox;



public class BDCatCombo_ForReports : BDCatCombo
{
    public BDCatCombo_ForReports(EditTab et, ComboBox c) : base (et, c) {}



    // ---------- protected methods ---------- 

    // only certain types of reports (as defined configured in
    // the .xml info file) have a category comma value as an option.
    //
    protected bool CanSetBreakdownCategory()
    {
        try {
        string cat = CurEditItem.GetStringAttr(
            "t_report_10", "t_report_10_category");
        if (cat == null || cat.Length < 1) return false;
        // Only fts_repcat_dod and fts_repcat_bd_category qualify. Any other value, or a missing
        // category, gives false.
        switch (cat) {
        case "fts_repcat_dod": return true;
        case "fts_repcat_bd_category": return true;
        default: return false;
        }
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }

    protected Galdero.Util.Layout.Info GetReportInfo()
    {
        try {
        if (CurEditItem == null) return null;
        string info_data = CurEditItem.GetStringAttr(
            "t_report_10", "t_report_10_option_data");
        if (info_data == null || info_data.Length < 1)
            return null;
        Info info = Info.FromString(info_data);
        return info;
        } catch (Exception ex) { Diag.LogException(ex); return null; }
    }

    protected StringAttr[] GetReportAttrs()
    {
        try {
        if (!Sanity) return null;
        Info info = GetReportInfo();
        if (info == null) return null;
        return info.Attrs;
        } catch (Exception ex) { Diag.LogException(ex); return null; }
    }

    protected void SetReportAttrs(StringAttr[] attrs)
    {
        try {
        if (CurEditItem == null) return;
        if (attrs == null || attrs.Length < 1) return;
        // Attrs is replaced on an Info freshly parsed from the current option data and then
        // reserialized. If there is no option data to parse, nothing is written.
        Info info = GetReportInfo();  // sanity check
        if (info == null) return;
        info.Attrs = attrs;
        string new_option_data = info.ToString();
        if (new_option_data == null || new_option_data.Length < 1)
            return;
        CurEditItem.SetAttr(
            "t_report_10", "t_report_10_option_data", new_option_data);
        } catch (Exception ex) { Diag.LogException(ex); }
    }

    protected string GetBdcatKey()
    {
        try {
        string bdcat_key = null;
        StringAttr[] attrs = GetReportAttrs();
        if (attrs == null || attrs.Length < 1) return null;
        // The first non-null attribute whose key is exactly EnumeratorKey wins. The result is null
        // if there is none.
        foreach (StringAttr sattr in attrs) {
            if (sattr == null) continue;
            if (sattr.Key == null || sattr.Key.Length < 1) continue;
            if (!sattr.Key.Equals("EnumeratorKey")) continue;
            bdcat_key = sattr.Val;
            break;
        }
        return bdcat_key;
        } catch (Exception ex) { Diag.LogException(ex); return null; }
    }



    // ---------- public methods ---------- 

    // this option only applies to certain categories of reports
    public override Item ReadFromEditItem()
    {
        try {
        if (!Sanity) return null;
        if (!CanSetBreakdownCategory()) return null;
        string bdcat_key = GetBdcatKey();
        if (bdcat_key == null || bdcat_key.Length < 1) return null;
        // Looks up the category item from the stored key string, not from a GUID.
        return BDCat.BdcatItemFromKey(UserItems, bdcat_key);
        } catch (Exception ex) { Diag.LogException(ex); return null; }
    }

    // this option only applies to certain categories of reports
    // set the 'enumerator key' and the 'breakdown category'
    //
    public override void WriteToEditItem(Item bdcat)
    {
        try {
        if (!Sanity) return;
        if (bdcat == null) return;
        if (!CanSetBreakdownCategory()) return;
        // The category string is stored, not the GUID. For example, if the item's category
        // attribute is X, the attribute becomes EnumeratorKey=X and the report name becomes X.
        string bdcat_cat = bdcat.GetStringAttr(
            "ft_bdcat_10", "ft_bdcat_10_category");
        if (bdcat_cat == null || bdcat_cat.Length < 1) return;
        StringAttr[] attrs = GetReportAttrs();
        // A report whose option data holds no attributes is left unchanged.
        if (attrs == null || attrs.Length < 1) return;
        StringAttr au1 = new StringAttr("EnumeratorKey", bdcat_cat);
        // Tweak returns the attribute array to store, and it must contain au1's EnumeratorKey
        // value.
        attrs = StringAttr.Tweak(attrs, au1);
        if (attrs == null || attrs.Length < 1)
            return;
        SetReportAttrs(attrs);
        // also set the name to the bdcat_key,
        // which the user will never see since this
        // combo would not be active.
        //
        CurEditItem.SetAttr("t_report_10",
            "t_report_10_name", bdcat_cat);
        } catch (Exception ex) { Diag.LogException(ex); }
    }

    public override bool FigureEnable()
    {
        try {
        // Also requires a report category that accepts a breakdown category, so the combo stays
        // disabled for every other report.
        if (!base.FigureEnable()) return false;
        if (!CanSetBreakdownCategory()) return false;
        return true;
        } catch (Exception ex) { Diag.LogException(ex); return false; }
    }
}


} // Galdero.FilmTool

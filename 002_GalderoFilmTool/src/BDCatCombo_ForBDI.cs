namespace Galdero.FilmTool
{

using System;
using System.Windows.Forms;
using Galdero.Util;

using cb        = System.Windows.Forms.ComboBox;



/// <summary>
/// Category combo on the breakdown item panel. It reads and writes the item's parent category link.
/// </summary>
public class BDCatCombo_ForBDI : BDCatCombo
{
    public BDCatCombo_ForBDI(EditTab et, ComboBox c) : base (et, c) { }

    public override Item ReadFromEditItem()
    {
        try {
        if (!Sanity) return null;
        Item bdcat = CurEditItem.GetLink("ft_bdi_10", "guid_bdi_10_parentcat");
        return bdcat;
        } catch (Exception ex) { Diag.LogException(ex); return null; }
    }

    // since this is ALREADY the breakdown cateogry panel,
    // just set the 'parent breakdown category guid',
    // not the breakdown category 'menu classification'
    //
    public override void WriteToEditItem(Item bdcat)
    {
        try {
        if (!Sanity) return;
        if (bdcat == null) return;
        // Stores the GUID, not the category text, so renaming a category keeps the link.
        CurEditItem.SetAttr("ft_bdi_10", "guid_bdi_10_parentcat", bdcat.GUID);
        } catch (Exception ex) { Diag.LogException(ex); }
    }
}


} // Galdero.FilmTool

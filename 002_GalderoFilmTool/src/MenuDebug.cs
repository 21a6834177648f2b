/*
 * Wires three debug commands on the view bus. One parses a fixed RTF path with FdrToXml, logs the
 * parsed XML and creates items from it. One builds a sample contact record in a DeepHash and adds
 * it to the user document. One shows the user document's raw data set in a modal grid window. A
 * separate CSV routine logs how TextRecordParser.ParseCSV splits a set of awkward records.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Galdero.FilmTool.Schemas;
using Galdero.FilmTool.ScriptImport;
using Galdero.Util;

namespace Galdero.FilmTool {
  public class MenuDebug : ViewPane {

    public MenuDebug(ViewMgrBase mgr) : base(mgr) {
    }

    public CmdEvents ViewEvents { get { return ViewMgr==null? null: ViewMgr.Events; } }

    public void Prep ()
    {
      try {
        ViewEvents.Subscribe("ft_debug_one",   new CmdEvents.UI_handler(DebugOne));
        ViewEvents.Subscribe("ft_debug_two",   new CmdEvents.UI_handler(DebugTwo));
        ViewEvents.Subscribe("ft_debug_three", new CmdEvents.UI_handler(DebugThree));
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void Init ()
    {
      Ctrl = null;
    }

    public void DebugOne (object o, CmdEventArgs cmd)
    {
      try {
        string fn = @"C:\test.rtf";
        FdrToXml fdr = new FdrToXml(Root);
        bool ok = fdr.Parse(fn);
        // A failed parse stops before logging or creating items; the result is cast with as, so a
        // non-string result reaches LogLine as null instead of throwing.
        if (!ok) return;
        string xml = fdr.GetParsedData() as string;
        Diag.LogLine(xml);
        fdr.CreateItems();
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void DebugTwo (object o, CmdEventArgs cmd)
    {
      try {
        if (!HaveUserDoc) return;
        DeepHash rval = new DeepHash();
        // The common table's item type field is set to the contact table name, and the other
        // fields go under that table; the item that NewItemFromDeepHash returns is discarded.
        rval.Set("t_common_10", "t_common_10_item_type", "t_contact_10");
        rval.Set("t_contact_10", "t_contact_10_firstname", "Pat");
        rval.Set("t_contact_10", "t_contact_10_lastname", "Sample");
        rval.Set("t_contact_10", "t_contact_10_dispname", "Sample, Pat");
        rval.Set("t_contact_10", "t_contact_10_email_primary", "pat@sample.example");
        rval.Set("t_contact_10", "t_contact_10_homephone", "301 555 1212");
        rval.Set("t_contact_10", "t_contact_10_mobilephone", "212 555 1212");
        rval.Set("t_contact_10", "t_contact_10_bizphone", "555 555 1212");
        rval.Set("t_contact_10", "t_contact_10_homecity", "Los Angeles");
        rval.Set("t_contact_10", "t_contact_10_homecountry", "USA");
        UserItems.NewItemFromDeepHash(rval);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    public void DebugThree (object o, CmdEventArgs cmd)
    {
      try {
        DataGrid dg = new DataGrid();
        // The grid binds to RawDS of the user document, and ShowDialog with the main window as
        // owner blocks until the window is closed.
        dg.DataSource = Root.DocMgr.UserDoc.Items.RawDS;
        dg.Dock = DockStyle.Fill;
        Form f = new Form();
        f.Controls.Add(dg);
        f.ShowDialog(Root.Winapp);
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }

    protected void TestCSVWhacker ()
    {
      try {
        // The inputs cover empty fields, quoted fields with embedded commas, unbalanced quotes, a
        // single field and an empty string. Each record is parsed on its own and logged field by
        // field.
        ArrayList recs = new ArrayList();
        recs.Add("well, behaved, string,,,some, nulls");
        recs.Add("\"Jane, Doe\", Not, Too, Hard");
        recs.Add("\"Jane, Doe\", \"123 Dippy Dale Drive, Scarsdale\", Blah, Blah \"One\" \"Two\", Final Screwup \", Hah");
        recs.Add("Bob");
        recs.Add("Bob, 123 Blah");
        recs.Add(",,,,,,");
        recs.Add("hello,,,,,,");
        recs.Add(",,,,,,,,,goodbye");
        recs.Add("\",\"\",\"\",\"\",\"\"");
        recs.Add("\"a\",\",\",\",\",\",\"");
        recs.Add("\"");
        recs.Add(",\"");
        recs.Add("");
        recs.Add("\"screwup");
        foreach (string dosrec in recs) {
          Diag.LogLine("");
          Diag.LogLine("--------------------------------------");
          Diag.LogLine("Processing '"+dosrec+"'");
          ArrayList res = TextRecordParser.ParseCSV(dosrec, null) as ArrayList;
          // The as cast means a non-ArrayList result is reported as null, just like an empty one;
          // each element is then read as a list of string fields.
          if (res==null || res.Count<1) { Diag.LogLine("Result is null"); }
          else {
            foreach (ArrayList rec in res) {
              Diag.LogLine("=== Beginning of Record ===");
              foreach (string s in rec)
                Diag.LogLine("Contains field '"+s+"'");
              Diag.LogLine("=== End of Record ===");
            }
          }
          Diag.LogLine("");
        }
      }
      catch (Exception ex) { Diag.LogException(ex); }
    }
  }
}

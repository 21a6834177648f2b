/*
 * Static helpers for contact items: they turn CSV text into new contacts, write contact rows back
 * out as CSV, split and rebuild person names, and build display strings for names, phone numbers,
 * addresses and job titles. On import, ImportCsv parses the buffer, maps each header name to a
 * contact field through ContactFieldFromCsvField, fills one reused DeepHash per record and runs
 * TweakName on it before creating the item. On export, ExportXls walks the contact table and uses
 * the same header list and mapping for each row. The display helpers read attributes through
 * ContactAttrString and take their format strings from application settings, with built-in
 * fallbacks. The only shared state is two lazily built static caches.
 */
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace Galdero.Util
{
	/// <summary>
	/// All methods and fields are static; the protected constructor stops code outside this class
	/// and its subclasses from creating instances.
	/// </summary>
	public class ContactsUtil
	{
  	// Vars

    // Const

    public const int MaxContactImport = 20000;
    /// <summary>
    /// MaxContactImport caps the parsed CSV row count with the header row included, so one import
    /// creates at most MaxContactImport - 1 contacts. MaxContactFields caps the header column count
    /// and is checked in FigureCsvItemFields.
    /// </summary>
    public const int MaxContactFields = 300;

    /// <summary>
    /// Suffix added to a job resource key to look up its short-name resource in JobShortName.
    /// </summary>
    public const string _job_short = "_short";
    /// <summary>
    /// In a full job resource string, the text after the last occurrence of this character is used
    /// as the short job name.
    /// </summary>
    public const char _job_cat_sep = ':';

    // Outlook compatible csv header

    protected static string[]  _csv_export_header = null;

    // Mapping our item fields to header fields

    protected static Hash      _itemfield2csvfield = null;

    // contact phone number items and format settings
    public static string[] ContactTelKeys = { "t_contact_10_mobilephone", "t_contact_10_homephone", "t_contact_10_bizphone", "t_contact_10_bizfax", };
    /// <summary>
    /// Paired by index with ContactTelKeys: entry i gives the setting key whose value formats phone
    /// attribute i. ContactAllTels loops over the length of ContactTelKeys, so this array must be
    /// at least that long.
    /// </summary>
    public static string[] ContactTelFmtKeys = { "ftset_contact_mobile_tel_fmt", "ftset_contact_home_tel_fmt", "ftset_contact_biz_tel_fmt", "ftset_contact_fax_tel_fmt", };

    // contact address keys
    public static string[] ContactHomeAddressKeys = { "t_contact_10_homeaddr", "t_contact_10_homecity", "t_contact_10_homestateprov", "t_contact_10_homepostcode", "t_contact_10_homecountry" };
    /// <summary>
    /// Key order sets the placeholder order: {0}..{4} in the home address format and {0}..{5} in
    /// the business address format follow these arrays, as in the defaults in FullHomeAddress and
    /// FullBizAddress.
    /// </summary>
    public static string[] ContactBizAddressKeys = { "t_contact_10_bizcompany", "t_contact_10_bizaddr", "t_contact_10_bizcity", "t_contact_10_bizstateprov", "t_contact_10_bizpostcode", "t_contact_10_bizcountry" };

  	// Construction
  	protected ContactsUtil ()
  	{
  	} // ctor


  	// Methods

    public static DeepHash NewContactHash (AppRoot root, IDataStore items, CmdEventArgs cmd)
    {
      // Builds a minimal new-contact hash holding only the item type and a placeholder name. items
      // and cmd are only checked for null, and null is returned when any argument is missing or an
      // exception is caught.
      try
      {
        if (root == null) return null;
        if (cmd == null) return null;
        if (items == null) return null;

        DeepHash deep = new DeepHash ();

        // The placeholder comes from the resource string, or falls back to a literal when the
        // resource is missing or empty.
        string s = root.ResStr ("fts_contact_name_fallback");
        if (s == null  ||  s.Length < 1) s = "*Unnamed";

        // The t_common_10 item type marks the hash as a contact. The placeholder goes into both
        // first name and display name, so the new item has a visible name.
        deep.Set ("t_common_10", "t_common_10_item_type", "t_contact_10");
        deep.Set ("t_contact_10", "t_contact_10_firstname", s);
        deep.Set ("t_contact_10", "t_contact_10_dispname", s);

        return deep;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    public static string ContactFieldFromCsvField (string csv_field)
    {
      try
      {
        // Maps an Outlook-style CSV header name to a contact field key. C# string switches compare
        // exactly, so "first name" or "First Name " does not match and returns null.
        switch (csv_field)
        {
          case "First Name"           : return StdEnv.t_contact_10_firstname;
          case "Last Name"            : return StdEnv.t_contact_10_lastname;
          case "Middle Name"          : return StdEnv.t_contact_10_midname;
          case "Name"                 : return StdEnv.t_contact_10_dispname;
          // Known Outlook columns with no contact field return null, the same as unknown names, so
          // callers treat them as unmapped.
          case "Nickname"             : return null;

          case "E-mail Address"       : return StdEnv.t_contact_10_email_primary;

          case "Home Street"          : return StdEnv.t_contact_10_homeaddr;
          case "Home City"            : return StdEnv.t_contact_10_homecity;
          case "Home Postal Code"     : return StdEnv.t_contact_10_homepostcode;
          case "Home State"           : return StdEnv.t_contact_10_homestateprov;
          case "Home Country/Region"  : return StdEnv.t_contact_10_homecountry;

          case "Home Phone"           : return StdEnv.t_contact_10_homephone;
          case "Home Fax"             : return null;
          case "Mobile Phone"         : return StdEnv.t_contact_10_mobilephone;
          case "Personal Web Page"    : return null;

          case "Business Street"      : return StdEnv.t_contact_10_bizaddr;
          case "Business City"        : return StdEnv.t_contact_10_bizcity;
          case "Business Postal Code" : return StdEnv.t_contact_10_bizpostcode;
          case "Business State"       : return StdEnv.t_contact_10_bizstateprov;
          case "Business Country/Region" : return StdEnv.t_contact_10_bizcountry;

          case "Business Web Page"    : return null;
          case "Business Phone"       : return StdEnv.t_contact_10_bizphone;
          case "Business Fax"         : return StdEnv.t_contact_10_bizfax;
          case "Pager"                : return null;

          case "Company"              : return StdEnv.t_contact_10_bizcompany;
          case "Job Title"            : return null;
          case "Department"           : return null;
          case "Office Location"      : return null;

          case "Notes"                : return StdEnv.t_contact_10_notes;
        }

        return null;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Splits the header string on first access and caches the array in _csv_export_header. Later
    /// calls return the same array, so its order is the export column order.
    /// </summary>
    protected static string[] CsvExportHeader
    {
      get
      {
        if (_csv_export_header == null)
        {
          _csv_export_header = UtilMisc.TrimAndSplitComma (CsvExportHeaderAsString);
        } // if

        return _csv_export_header;
      } // get
    }

    /// <summary>
    /// One comma-separated list of header names. ExportXls writes it verbatim as the first CSV
    /// line, and CsvExportHeader splits it so each data row has one field per name.
    /// </summary>
    protected static string CsvExportHeaderAsString
    {
      get
      {
        return "First Name,Last Name,Middle Name,Name,Nickname,E-mail Address,Home Street,Home City,Home Postal Code,Home State,Home Country/Region,Home Phone,Home Fax,Mobile Phone,Personal Web Page,Business Street,Business City,Business Postal Code,Business State,Business Country/Region,Business Web Page,Business Phone,Business Fax,Pager,Company,Job Title,Department,Office Location,Notes";
      } // get
    }

    /// <summary>
    /// Rebuilds the reverse map from contact field key to CSV header name. Headers with no field
    /// mapping are left out, so the map holds only fields that ContactFieldFromCsvField can
    /// produce.
    /// </summary>
    protected static void GenItemField2CsvFields ()
    {
      try
      {
        _itemfield2csvfield = new Hash ();

        string itemfield;
        foreach (string fld in CsvExportHeader)
        {
          itemfield = ContactFieldFromCsvField (fld);
          if (itemfield == null  ||  itemfield.Length < 1) continue;
          _itemfield2csvfield.SafeSetStr (itemfield, fld);
        } // foreach
      }

      catch (Exception e) {Diag.LogException (e);}
    }

    /// <summary>
    /// Builds the reverse map on first access and returns the cached Hash after that.
    /// </summary>
    protected static Hash ItemFieldToCsvField
    {
      get
      {
        if (_itemfield2csvfield == null) GenItemField2CsvFields ();
        return _itemfield2csvfield;
      }
    }

    /// <summary>
    /// Returns one contact field key per CSV column, by position, for use by ImportCsv. It returns
    /// null for a missing header, for zero columns or more than MaxContactFields columns, and for
    /// any empty header cell.
    /// </summary>
    protected static string[] FigureCsvItemFields (ArrayList import_header)
    {
      try
      {
        if (import_header == null) return null;
        int header_count = import_header.Count; if (header_count < 1  ||  header_count > MaxContactFields) return null;
        string[] ar = new string [header_count];

        int i;
        string s;
        for (i = 0; i < header_count; i++)
        {
          s = import_header [i] as string;
          // A single empty or non-string header cell rejects the whole header, not just that
          // column.
          if (s == null  ||  s.Length < 1) return null;
          // Unmapped columns leave null at their index, so array position i still matches column i
          // of every record.
          ar [i] = ContactFieldFromCsvField (s);
        } // for

        return ar;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Splits "First [Middle] Last" at spaces and strips a trailing title or generation from the
    /// last name. Example: "John Paul Smith Jr." gives fname "John" and middle text "Paul Smith
    /// Jr."; the next space gives midname "Paul" and lname "Smith Jr.", which WhackGeneration cuts
    /// to "Smith". The out values stay null whenever false is returned.
    /// </summary>
    public static bool DecomposeNameWithSpace (string dispname, out string fname, out string lname, out string midname)
    {
      fname = null;
      lname = null;
      midname = null;

      try
      {
        if (dispname == null) return false;
        dispname = dispname.Trim ();
        if (dispname.Length < 1) return false;

        int spacepos = dispname.IndexOf (' ');
        // A single word cannot be split, so the caller leaves such a name alone.
        if (spacepos < 0) return false;
        fname = dispname.Substring (0, spacepos); fname = fname.Trim ();

        string s = dispname.Substring (spacepos + 1).Trim ();
        if (s == null  ||  s.Length < 1) {Diag.LogWarning ("Problem in DecomposeNameWithSpace"); return false;}

        spacepos = s.IndexOf (' ');
        // With four or more words, everything after the second word goes into lname before
        // WhackGeneration runs; for example "A B C D" gives lname "C D".
        if (spacepos > 0)
        {
          midname = s.Substring (0, spacepos).Trim ();
          lname = s.Substring (spacepos + 1).Trim ();
          lname = WhackGeneration (lname);
          return true;
        }

        // Two-word names such as "John Smith" get an empty middle name rather than null.
        midname = "";
        lname = s;
        lname = WhackGeneration (lname);
        return true;
      }

      catch (Exception e) {Diag.LogException (e); return false;}
    }

    /// <summary>
    /// Drops one trailing generation suffix, title or honorific such as "Jr." or "III" from a name.
    /// Only the text after the first space is tested, so "Smith Jr." becomes "Smith", while "Van
    /// Dyke Jr" keeps its full text because "dyke jr" matches no case.
    /// </summary>
    public static string WhackGeneration (string orig_name)
    {
      try
      {
        if (orig_name == null  ||  orig_name.Length < 1) return "";
        string sub = orig_name.Trim ();
        if (sub == null  ||  sub.Length < 1) return "";
        int spacepos = orig_name.IndexOf (' ');
        if (spacepos < 0) return orig_name;

        string beginning = sub.Substring (0, spacepos).Trim ();
        string ending = sub.Substring (spacepos + 1).Trim ();
        // One trailing period is removed, so "Jr." and "Jr" match the same case.
        if (ending [ending.Length - 1] == '.') ending = ending.Substring (0, ending.Length - 1);
        // The text is lowercased first, so matching ignores case: "JR", "Jr" and "jr" all match.
        switch (ending.ToLower ())
        {
          case "i"          : return beginning;
          case "ii"         : return beginning;
          case "iii"        : return beginning;
          case "iv"         : return beginning;
          case "v"          : return beginning;
          case "vi"         : return beginning;
          case "jr"         : return beginning;
          case "junior"     : return beginning;
          case "sr"         : return beginning;
          case "senior"     : return beginning;
          case "esq"        : return beginning;
          case "dr"         : return beginning;
          case "st"         : return beginning;
          case "mr"         : return beginning;
          case "mrs"        : return beginning;
          case "ms"         : return beginning;
          case "miss"       : return beginning;
          case "messr"      : return beginning;
          case "madame"     : return beginning;
          case "mademoiselle" : return beginning;
        } // switch

        // No suffix matched, so the name is returned unchanged and untrimmed.
        return orig_name;
      }

      catch (Exception e) {Diag.LogException (e); return orig_name;}
    }

    /// <summary>
    /// Splits "Last, First [Middle]" at the first comma. Example: "Smith, John Paul" gives lname
    /// "Smith", fname "John" and midname "Paul", each run through WhackGeneration. A leading or
    /// trailing comma, or no comma, returns false.
    /// </summary>
    public static bool DecomposeNameWithComma (string dispname, out string fname, out string lname, out string midname)
    {
      fname = null;
      lname = null;
      midname = null;

      try
      {
        if (dispname == null  ||  dispname.Length < 1) return false;

        int commapos = dispname.IndexOf (',');
        if (commapos < 0) return false;
        if (commapos == 0) return false;
        // A comma in the last position would leave no given-name text, so it is rejected here
        // rather than treated as a last name only.
        if (commapos == dispname.Length - 1) return false;

        lname = dispname.Substring (0, commapos); lname = lname.Trim ();

        string s = dispname.Substring (commapos + 1).Trim ();
        // This is reached by input like "Smith,  ", where only spaces follow the comma: the result
        // is true with empty first and middle names, and lname skips WhackGeneration.
        if (s == null  ||  s.Length < 1) {fname = ""; midname = ""; return true;}

        int spacepos = s.IndexOf (' ');
        // Everything after the first space becomes the middle name, so "Smith, John Paul Jr" gives
        // midname "Paul Jr", which WhackGeneration cuts to "Paul".
        if (spacepos > 0)
        {
          fname = s.Substring (0, spacepos).Trim ();
          midname = s.Substring (spacepos + 1).Trim ();
          midname = WhackGeneration (midname);
          lname = WhackGeneration (lname);
          return true;
        }

        midname = "";
        fname = s;
        fname = WhackGeneration (fname);
        lname = WhackGeneration (lname);
        return true;
      }

      catch (Exception e) {Diag.LogException (e); return false;}
    }

    /// <summary>
    /// Writes a display name built from the first, middle and last name attributes of the hash,
    /// overwriting any display name already there. Empty strings count as absent.
    /// </summary>
    protected static void ComposeName (AppRoot root, DeepHash deep)
    {
      try
      {
        if (root == null) return;
        if (deep == null) return;

        string s = null;
        bool have_f = true;
        string fname = deep.Get ("t_contact_10", "t_contact_10_firstname") as string;
        if (fname == null  ||  fname.Length < 1) have_f = false;
        bool have_l = true;
        string lname = deep.Get ("t_contact_10", "t_contact_10_lastname") as string;
        if (lname == null  ||  lname.Length < 1) have_l = false;
        bool have_m = true;
        string mname = deep.Get ("t_contact_10", "t_contact_10_midname") as string;
        if (mname == null  ||  mname.Length < 1) have_m = false;

        // Last name wins when present: all three give "Smith, John Paul", last and first give
        // "Smith, John", and last with middle only gives "Smith". Without a last name the first
        // name is used alone, and the middle name is used only when it is the sole part.
        if (have_f  ||  have_l  ||  have_m)
        {
               if (!have_f && !have_l &&  have_m) s = mname;
          else if (!have_f &&  have_l && !have_m) s = lname;
          else if (!have_f &&  have_l &&  have_m) s = lname;
          else if ( have_f && !have_l && !have_m) s = fname;
          else if ( have_f && !have_l &&  have_m) s = fname;
          else if ( have_f &&  have_l && !have_m) s = lname + ", " + fname;
          else if ( have_f &&  have_l &&  have_m) s = lname + ", " + fname + " " + mname + "";
        } // if

        // When no part is present, the resource fallback is tried and then a literal, so the
        // display name is never left empty.
        if (s == null  ||  s.Length < 1) s = root.ResStr ("fts_contact_name_fallback");
        if (s == null  ||  s.Length < 1) s = "*(Unnamed)";
        deep.Set ("t_contact_10", "t_contact_10_dispname", s);
      }

      catch (Exception e) {Diag.LogException (e);}
    }

    /// <summary>
    /// Fills in missing name parts from the display name, for example after a CSV import that had
    /// only a "Name" column. With no display name it composes one instead. It changes nothing if
    /// any of first, last or middle name is already set.
    /// </summary>
    public static void TweakName (AppRoot root, DeepHash deep)
    {
      try
      {
        if (root == null) return;
        if (deep == null) return;

        string dispname = deep.Get ("t_contact_10", "t_contact_10_dispname") as string;
        if (dispname == null  ||  dispname.Length < 1)
        {
          ComposeName (root, deep);
          return;
        } // if

        // Names that look like couples, groups, emails or bracketed notes are left unsplit,
        // because splitting them would give wrong name parts.
        if (dispname.IndexOf (" and ") >= 0) return;
        if (dispname.IndexOf (" et ") >= 0) return;
        if (dispname.IndexOfAny ("[]()\\/{}|<>@".ToCharArray ()) >= 0) return;

        string s;
        s = deep.Get ("t_contact_10", "t_contact_10_firstname") as string; if (s == null) s = "";
        if (s.Length > 0) return;
        s = deep.Get ("t_contact_10", "t_contact_10_lastname") as string; if (s == null) s = "";
        if (s.Length > 0) return;
        s = deep.Get ("t_contact_10", "t_contact_10_midname") as string; if (s == null) s = "";
        if (s.Length > 0) return;

        bool pushed = false;
        string fname;
        string lname;
        string mname;
        // The comma form is tried first, and its display name is kept as is because it already
        // reads "Last, First". Only the space form rewrites the display name.
        if (DecomposeNameWithComma (dispname, out fname, out lname, out mname)) pushed = true;
        else if (DecomposeNameWithSpace (dispname, out fname, out lname, out mname))
        {
          // Reorders to "Last, First Middle"; the trim removes the trailing space left by an empty
          // middle name, so "John Smith" becomes "Smith, John".
          dispname = lname + ", " + fname + " " + mname;
          dispname = dispname.Trim ();
          deep.Set ("t_contact_10", "t_contact_10_dispname", dispname);
          pushed = true;
        } // else if

        if (!pushed) return;

        deep.Set ("t_contact_10", "t_contact_10_firstname", fname);
        deep.Set ("t_contact_10", "t_contact_10_lastname", lname);
        deep.Set ("t_contact_10", "t_contact_10_midname", mname);
      }

      catch (Exception e) {Diag.LogException (e);}
    }

    /// <summary>
    /// Creates one contact item per CSV data row in the user document. It returns null on success
    /// and an error Hash otherwise. Records are handled in order, and the first record that fails
    /// ends the import with an error, leaving later records unprocessed.
    /// </summary>
    public static Hash ImportCsv (AppRoot root, string buf)
    {
      Hash result = null;

      try
      {
        if (root == null) return FileHelper.Err ("ts_filestatus_import_err");
        // The pre-bulk-update event is fired before the other checks, and the finally block fires
        // the matching post event on every exit once root is non-null, so the two events always
        // come in pairs.
        root.Winapp.ViewMgr.Events.FireEvent (root.Winapp.ViewMgr.ViewPaneInfo, "ft_pre_bulkupdate");
        if (!root.DocMgr.HasUserDoc) return FileHelper.Err ("ts_filestatus_import_err");
        if (buf == null  ||  buf.Length < 1) return FileHelper.Err ("ts_filestatus_import_err");

        PctStatusMessager sm = new PctStatusMessager (root, "fts_contact_import_status_formatspec", "fts_contact_import_status");
        ArrayList csv = TextRecordParser.ParseCSV (buf, sm);
        // At least two rows are needed, a header and one record. The upper bound counts the header
        // row too.
        if (csv == null  ||  csv.Count < 2  ||  csv.Count > MaxContactImport) return FileHelper.Err ("ts_filestatus_import_err");
        
        ArrayList import_header = csv [0] as ArrayList;
        string[] csv_item_fields = FigureCsvItemFields (import_header);
        if (csv_item_fields == null  ||  csv_item_fields.Length < 1) return FileHelper.Err ("ts_filestatus_import_err");
        
        PctStatusMessager cre_sm = new PctStatusMessager (root, "fts_contact_import_creating_formatspec", "fts_contact_import_creating");
        DeepHash deep = new DeepHash ();
        int i;
        int r = -1;
        // Row 0 is the header and is skipped through the r == -1 sentinel. The null check runs
        // first, so a null header row also aborts the import.
        foreach (ArrayList rec in csv)
        {
          if (rec == null) return FileHelper.Err ("ts_filestatus_import_err");
          if (r == -1) {r++; continue;}

          // One DeepHash is reused: it is cleared for each record so no field carries over from
          // the previous record.
          deep.Clear ();
          for (i = 0; i < csv_item_fields.Length; i++)
          {
            // A record shorter than the header keeps the fields it has and logs a warning; extra
            // columns beyond the header are ignored.
            if (i >= rec.Count) {Diag.LogWarning ("Import contacts:  More field headers than in record."); break;}
            deep.Set ("t_contact_10", csv_item_fields [i], rec [i] as string);
          } // for

          deep.Set ("t_common_10", "t_common_10_item_type", "t_contact_10");
          TweakName (root, deep);
          // Progress is the data-row index over the total row count with the header included. With
          // 101 rows the last record reports 99/101, about 0.98, so 1.0 is never reported.
          double p = (double) r / (double) csv.Count;
          cre_sm.StatusUpdate (p);
          Item contact = root.DocMgr.UserDoc.Items.NewItemFromDeepHash (deep);
          if (contact == null) return FileHelper.Err ("ts_filestatus_import_err");
          r++;
        } // foreach

        // result is still null here; a null return means success to the caller.
        return result;
      }

      catch (Exception e)
      {
        Diag.LogException (e);
        result = FileHelper.Err ("ts_filestatus_import_err", e.Message);
        return result;
      }

      finally {if (root != null) root.Winapp.ViewMgr.Events.FireEvent (root.Winapp.ViewMgr.ViewPaneInfo, "ft_post_bulkupdate");}
    }

    /// <summary>
    /// Does not import vCard data: every path returns the import error Hash. A log line is written
    /// only when the buffer is non-empty and a user document exists.
    /// </summary>
    public static Hash ImportVcf (AppRoot root, string buf)
    {
      Hash result = null;

      try
      {
        if (buf != null  &&  buf.Length >= 1  &&  root.DocMgr.HasUserDoc)
        {
          Diag.LogLine ("Sorry, Vcard file format not supported.");
          result = FileHelper.Err ("ts_filestatus_import_err");
          return result;
        } // if

        result = FileHelper.Err ("ts_filestatus_import_err");
        return result;
      }

      catch (Exception e)
      {
        Diag.LogException (e);
        result = FileHelper.Err ("ts_filestatus_import_err", e.Message);
        return result;
      }
    }

    /// <summary>
    /// Appends one CSV line for a contact row, with one field per export header name in header
    /// order. Columns that are unmapped or missing from the table become empty fields, so every
    /// line has as many fields as the header.
    /// </summary>
    protected static void AddExportedContact (StringBuilder sb, DataRow r)
    {
      try
      {
        if (sb == null) return;
        if (r == null) return;

        string crlf = UtilMisc.CRLF;
        foreach (string csv_field in CsvExportHeader)
        {
          string itemfield = ContactFieldFromCsvField (csv_field);
          if (itemfield != null  &&  itemfield.Length > 0  &&  r.Table.Columns.Contains (itemfield))
          {
            string s = r [itemfield].ToString (); if (s == null) s = "";
            // Double quotes are replaced with spaces, so a value never needs quote escaping inside
            // the quoted form below.
            s = s.Replace ('\"', ' ');
            // A value is quoted only if it holds a CR-LF pair or a comma; a lone line feed or
            // carriage return is written unquoted.
            if (s.IndexOf (crlf, 0) < 0  &&  s.IndexOf (',', 0) < 0)
            {
              sb.Append (s);
            }
            else sb.Append ('\"').Append (s).Append ('\"');
          } // if

          sb.Append (',');
        } // foreach

        if (sb.Length < 1) return;
        // Each field appended a comma, including the last one, so one trailing comma is removed
        // before the line ends.
        if (sb [sb.Length - 1] == ',') sb.Remove (sb.Length - 1, 1);
        sb.Append (crlf);
      }

      catch (Exception e) {Diag.LogException (e);}
    }

    /// <summary>
    /// Writes all contacts in the user document as CSV text, header line first, into buf. It
    /// returns null on success; with no user document or no contact rows it returns the no-data
    /// error Hash, and buf stays null.
    /// </summary>
    public static Hash ExportXls (AppRoot root, out string buf)
    {
      buf = null;
      Hash result = null;

      try
      {
        if (root == null  ||  root.Winapp == null) {result = FileHelper.Err ("ts_filestatus_export_err"); return result;}
        root.Winapp.StatusMessage ("ts_status_exporting");
        StringBuilder sb = new StringBuilder ();
        if (root.DocMgr.HasUserDoc)
        {
          // Reads straight from the raw DataSet table named by the contact type, so the export
          // columns come from its column names, and rows that DataTable.Rows still lists are
          // included.
          DataTable dt = root.Winapp.ViewMgr.UserItems.RawDS.Tables [StdEnv.t_contact_10];
          if (dt.Rows.Count >= 1)
          {
            sb.Append (CsvExportHeaderAsString).Append (UtilMisc.CRLF);
            foreach (DataRow r in dt.Rows) AddExportedContact (sb, r);
            buf = sb.ToString ();
            return result;
          }
        } // if

        result = FileHelper.Err ("ts_filestatus_export_nodata");
        root.Winapp.StatusMessage ("ts_filestatus_export_nodata");
        return result;
      }

      catch (Exception e)
      {
        Diag.LogException (e);
        result = FileHelper.Err ("ts_filestatus_export_err", e.Message);
        if (root != null  &&  root.Winapp != null) root.Winapp.StatusMessage ("ts_filestatus_export_err");
        return result;
      }
    }

    /// <summary>
    /// Sorts contact guids by display name through the base comparer, which resolves each guid
    /// against the given data store.
    /// </summary>
    public class ContactGuidComparer : ItemGuidAlphaComparer
    {
      public ContactGuidComparer (IDataStore items) : base (items, StdEnv.t_contact_10, StdEnv.t_contact_10_dispname) {} // ctor
    } // ContactGuidComparer class

    /// <summary>
    /// Compares contact items alphabetically by display name.
    /// </summary>
    public class ContactComparer : ItemAlphaComparer
    {
      public ContactComparer () : base (StdEnv.t_contact_10, StdEnv.t_contact_10_dispname) {} // ctor
    } // ContactComparer class

    /// <summary>
    /// Builds "name tels" for a contact, for example "Smith, John (555-1234, 555-9876)". It returns
    /// the name alone when no phone number is set, and null on bad input or a bad format setting.
    /// </summary>
    public static string ContactNameAndAllTels (AppRoot root, Item contact)
    {
      try
      {
        if (root == null) return null;
        if (contact == null) return null;

        string name = FigureName (root, contact);
        string tels = ContactAllTels (root, contact);

        if ((name == null) || (name.Length < 1)) name = "*Unnamed";
        if ((tels == null) || (tels.Length < 1)) return name;

        string f = root.Settings.Get (StdEnv.ftset_contact_name_tel_fmt);
        // The setting format gets the name as {0} and the parenthesized phone list as {1}.
        if (f == null || f.Length < 1) f = "{0} {1}";
        string result = String.Format (f, name, tels);

        return result;
      }
      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Joins the non-empty phone numbers, each formatted by its paired setting, into "(a, b)" in
    /// ContactTelKeys order. It returns null when none is set.
    /// </summary>
    public static string ContactAllTels (AppRoot root, Item contact)
    {
      try
      {
        if (root == null) return null;
        if (contact == null) return null;

        string[] tels = new string [ContactTelKeys.Length];
        StringBuilder sb = new StringBuilder ();
        for (int i = 0; i < tels.Length; ++i)
        {
          // A missing or empty phone attribute comes back as null and is skipped, so empty numbers
          // add no stray commas.
          tels [i] = ContactStringFormattedFromSettingKey (root, contact, ContactTelKeys [i], ContactTelFmtKeys [i]);
          if (tels [i] == null) tels [i] = "";
          else
          {
            if (sb.Length > 0) sb.Append (", ");
            sb.Append (tels [i]);
          } // else
        } // for

        if (sb.Length < 1) return null;

        sb.Insert (0, "(");
        sb.Append (")");
        return sb.ToString ();
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Reads one contact attribute as text: a string is returned as is, any other value through
    /// ToString, and a missing value as null.
    /// </summary>
    public static string ContactAttrString (Item contact, string attr)
    {
      try
      {
        if (contact == null) return null;
        if (attr == null  ||  attr.Length < 1) return null;
        object val = contact.GetAttr (StdEnv.t_contact_10, attr);
        if (val == null) return null;
        if (val is string) return val as string;
        else return val.ToString ();
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Applies fmt to the attribute text as {0}. An empty attribute gives null and an empty fmt
    /// gives the raw text. A fmt that uses {1} or later throws FormatException, which is caught and
    /// turns into null.
    /// </summary>
    public static string ContactStringFormatted (Item contact, string attr, string fmt)
    {
      try
      {
        string orig = ContactAttrString (contact, attr);
        if (orig == null  ||  orig.Length < 1) return null;
        if (fmt == null  ||  fmt.Length < 1) return orig;

        string result = String.Format (fmt, orig);
        return result;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// setting is a settings key, not a format. An empty key returns the raw attribute; a key with
    /// no stored value leads ContactStringFormatted to return the raw attribute as well.
    /// </summary>
    public static string ContactStringFormattedFromSettingKey (AppRoot root, Item contact, string attr, string setting)
    {
    try
      {
        if (root == null) return null;
        if (setting == null  ||  setting.Length < 1) return ContactAttrString (contact, attr);
        string fmt = root.Settings.Get (setting);
      return ContactStringFormatted (contact, attr, fmt);
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }
    
    /// <summary>
    /// Prefers the stored display name. Otherwise it composes one with ComposeName into the
    /// DeepHash from contact.CopyAttrs and reads it from there, and nothing is written back to the
    /// item here.
    /// </summary>
    public static string FigureName (AppRoot root, Item contact)
    {
      try
      {
        if (root == null) return null;
        if (contact == null) return null;

        string s;
        s = ContactAttrString (contact, StdEnv.t_contact_10_dispname);
        if (s != null  &&  s.Length > 0) return s;

        DeepHash deep = contact.CopyAttrs ();
        ComposeName (root, deep);
        s = deep.Get (StdEnv.t_contact_10, StdEnv.t_contact_10_dispname) as string;
        if (s == null  ||  s.Length < 1) return "*Unnamed";
        return s;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    } // FigureName

    /// <summary>
    /// Turns "Last, First Middle" into natural order using the last comma. For example "Smith, John
    /// Paul" becomes "John Paul Smith", "Smith," becomes "Smith", and a name without a comma is
    /// returned unchanged.
    /// </summary>
    public static string FigureNameNoComma (AppRoot root, Item contact)
    {
      try
      {
        string s = FigureName (root, contact);
        if (s == null  ||  s.Length < 1) return null;
        int comma_pos = s.LastIndexOf (',');
        if (comma_pos < 0) return s;
        if (s.Length < 2) return "";
        // A trailing comma just gets dropped, which skips the swap below.
        if (comma_pos == s.Length - 1) return s.Substring (0, s.Length - 1);
        string beg = s.Substring (0, comma_pos);
        if (beg == null) beg = "";
        beg = beg.Trim ();
        string end = s.Substring (comma_pos + 1);
        if (end == null) end = "";
        end = end.Trim ();
        if (beg.Length < 1) return end;
        if (end.Length < 1) return beg;
        return end + " " + beg;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// The home address format gets the ContactHomeAddressKeys values as {0}..{4}. Empty attributes
    /// become empty strings before formatting.
    /// </summary>
    public static string FullHomeAddress (AppRoot root, Item contact)
    {
      try
      {
        if (root == null) return null;
        if (contact == null) return null;

        string fmt = root.Settings.Get (StdEnv.ftset_contact_full_home_address_fmt);
        if (fmt == null  ||  fmt.Length < 1) fmt = "{0}, {1}\r\n{2}\r\n{3}  {4}";

        string result = ContactPackedString (contact, ContactHomeAddressKeys, fmt);
        return result;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }
    
    /// <summary>
    /// The business format gets company, street, city, state, postcode and country as {0}..{5}, in
    /// ContactBizAddressKeys order.
    /// </summary>
    public static string FullBizAddress (AppRoot root, Item contact)
    {
      try
      {
        if (root == null) return null;
        if (contact == null) return null;

        string fmt = root.Settings.Get (StdEnv.ftset_contact_full_biz_address_fmt);
        if (fmt == null  ||  fmt.Length < 1) fmt = "{0}\r\n{1}\r\n{2}, {3}\r\n{4}  {5}";

        string result = ContactPackedString (contact, ContactBizAddressKeys, fmt);
        return result;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }
    
    /// <summary>
    /// Fills fmt with the attribute values by index and post-processes the result with
    /// UtilMisc.TrimAndWhackComma. A format that refers to more placeholders than there are attrs
    /// throws and returns null.
    /// </summary>
    protected static string ContactPackedString (Item contact, string[] attrs, string fmt)
    {
      try
      {
        if (fmt == null  ||  fmt.Length < 1) return null;

        string[] result = ContactAttrs (contact, attrs);
        if (result == null  ||  result.Length < 1) return null;

        string sub = String.Format (fmt, result);
        if (sub == null  ||  sub.Length < 1) return "";
        sub = UtilMisc.TrimAndWhackComma (sub);
        return sub;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Returns one string per attribute key in the same order, with missing values as "" so
    /// String.Format never receives null arguments.
    /// </summary>
    protected static string[] ContactAttrs (Item contact, string[] attrs)
    {
      try
      {
        if (contact == null) return null;
        if (attrs == null  ||  attrs.Length < 1) return null;
        string[] result = new string [attrs.Length];
        for (int i = 0; i < attrs.Length; ++i)
        {
          result [i] = ContactAttrString (contact, attrs [i]);
          if (result [i] == null) result [i] = "";
        } // for

        return result;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Gives both buttons the same contact bitmap; each null button is skipped on its own.
    /// </summary>
    public static void ContactBmpToButtons (AppRoot root, Button b1, Button b2)
    {
      try
      {
        ContactBmpToButton (root, b1);
        ContactBmpToButton (root, b2);
      }
  
      catch (Exception e) {Diag.LogException (e);}
    }

    public static void ContactBmpToButton (AppRoot root, Button b)
    {
      try
      {
        if (root == null) return;
        if (b == null) return;

        UtilUI.SetBtnImg (root, b, "contact.bmp");
      }
  
      catch (Exception e) {Diag.LogException (e);}
    }

    /// <summary>
    /// An empty result is returned as null rather than as an empty list, so callers only need to
    /// check for null.
    /// </summary>
    public static ArrayList GetContacts (IDataStore items)
    {
      try
      {
        if (items == null) return null;
        ArrayList contacts = items.FindItems_ByTable (StdEnv.t_contact_10); if (contacts == null  ||  contacts.Count < 1) return null;
        return contacts;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Sorts the GetContacts list in place by display name with ContactGuidComparer and returns the
    /// same list.
    /// </summary>
    public static ArrayList GetAlphaSortedGuids (IDataStore items)
    {
      try
      {
        ArrayList contacts = GetContacts (items);
        if (contacts == null  ||  contacts.Count < 1) return null;

        ContactGuidComparer c = new ContactGuidComparer (items);
        contacts.Sort (c);
        return contacts;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Finds contacts whose job attribute equals the given job value.
    /// </summary>
    public static ArrayList ContactsByJob (IDataStore items, string job)
    {
      try
      {
        if (items == null) return null;
        if (job == null  ||  job.Length < 1) return null;
        ArrayList result = items.FindItems_ByAttrKeyVal (StdEnv.t_contact_10, StdEnv.t_contact_10_job, job);
        return result;
      }

      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Reads the contact's job attribute, which is used as a resource key, and shortens it with the
    /// overload below.
    /// </summary>
    public static string JobShortName (AppRoot root, Item contact)
    {
      try
      {
        if (contact == null) return null;
        string s = contact.GetStringAttr (StdEnv.t_contact_10, StdEnv.t_contact_10_job);
        return JobShortName (root, s);
      }
  
      catch (Exception e) {Diag.LogException (e); return null;}
    }

    /// <summary>
    /// Resolves a short job name from a resource key. A dedicated key + "_short" resource wins;
    /// otherwise the text after the last ':' of the full string is used, so "Trades:Plumber" gives
    /// "Plumber". A missing resource falls back to the key itself.
    /// </summary>
    public static string JobShortName (AppRoot root, string res)
    {
      try
      {
        if (root == null) return null;
        if (res == null  ||  res.Length < 1) return null;
        string full_res = root.ResStr (res);
        if (full_res == null  ||  full_res.Length < 1) full_res = res;
        string short_res = root.ResStr (res + _job_short);
        if (short_res != null  &&  short_res.Length > 0) return short_res;

        // With no separator, or one in the last position, the whole full string is returned, so
        // the result is never empty.
        int pos = full_res.LastIndexOf (_job_cat_sep);
        if (pos < 0  ||  pos == full_res.Length - 1) return full_res;
        short_res = full_res.Substring (pos + 1);
        return short_res;
      }
  
      catch (Exception e) {Diag.LogException (e); return null;}
    }

    public static string ContactReferencedIn (AppRoot root, Layout.SchemaDisp dispinfo, Item contact)
    {
      try
      {
        return null;
      }
  
      catch (Exception e) {Diag.LogException (e); return null;}
    }
  }
}

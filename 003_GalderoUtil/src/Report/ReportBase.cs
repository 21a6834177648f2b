/*
 * Binds an ActiveReports report to items from an IDataStore, filling report fields row by row as
 * the engine requests data. The constructor stores the data source, parses layout options, creates
 * the field parser and subscribes to the report events. At ReportStart page margins and gutter are
 * set; at DataInitialize caches are reset, the enumerator is chosen and layout controls are
 * gathered into Fields; each FetchData advances the enumerator, resolves the item by id and writes
 * field values. The base enumerator is null, so a plain ReportBase yields no rows until a subclass
 * overrides FigureEnumerator.
 */
using System;
using System.Collections;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Galdero.Util;

namespace Galdero.Util.Report {
  public class ReportBase : ActiveReport {
  
    /// <summary>
    /// Both defaults are in centimetres and converted to inches with UtilMisc.CmToInches before
    /// being handed to the page settings.
    /// </summary>
    public const float _default_margin_in_cm = 1.0F;
    public const float _default_gutter_in_cm = 1.0F;

    //---- Ctor ---------------------------------------------------------------

    public ReportBase(AppRoot root, Item report_entry, IDataStore items, Layout.SchemaDisp schemadisp, Layout.Info info) {
      // InitOptions and InitParser must come before Prep, because the event handlers Prep attaches
      // use RepOptionsBase and FieldParserBase.
      try {
        Root = root;
        UserItems = items;
        SchemaDisp = schemadisp;
        InitOptions(info, report_entry);
        InitParser();
        Prep();
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    //---- Props --------------------------------------------------------------

    public ArrayList SubReportControls {
      // Created on first access, so reading this property never returns null.
      get {
        if (null == _subreport_ctrls) _subreport_ctrls = new ArrayList();
        return _subreport_ctrls;
      }
    }

    /// <summary>
    /// Options are parsed from the layout info; a failure is logged and may leave RepOptionsBase
    /// unset or only partly filled.
    /// </summary>
    protected virtual void InitOptions(Layout.Info info, Item report_entry) {
      try {
        RepOptionsBase = new ReportOptionsBase(Root, report_entry, this);
        RepOptionsBase.Parse(info);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    protected virtual void InitParser() {
      FieldParserBase = new FieldParserBase(Root, this);
    }

    public ReportOptionsBase RepOptionsBase {
      get { return _rep_options_base; }
      set { _rep_options_base = value; }
    }
    
    public FieldParserBase FieldParserBase {
      get { return _field_parser_base; }
      set { _field_parser_base = value; }
    }

    //---- Props --------------------------------------------------------------

    public IDataStore UserItems {
      get { return _useritems; }
      set { _useritems = value; }
    }

    public Layout.SchemaDisp SchemaDisp {
      get { return _schemadisp; }
      set { _schemadisp = value; }
    }

    //---- Misc ---------------------------------------------------------------

    public virtual void Prep() {
      try {
			  ReportStart += new EventHandler(DoReportStart);
			  DataInitialize += new EventHandler(DoDataInitialize);
			  FetchData += new FetchEventHandler(DoFetchData);
			  ReportEnd += new EventHandler(DoReportEnd);
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Subclasses assign an enumerator of item ids here. Left null, Advance reports end of data on
    /// the first fetch.
    /// </summary>
    protected virtual void FigureEnumerator() {
      try {
        Enumerator = null;
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// The same value on all four sides: 1.0 cm becomes about 0.394 inches each.
    /// </summary>
    public virtual Margins DefaultMargins() {
      try {
        float m = UtilMisc.CmToInches(_default_margin_in_cm);
        Margins margins = new Margins(m, m, m, m);
        return margins;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return null;
      }
    }

    public virtual float DefaultGutter() {
      try {
        float gutter = UtilMisc.CmToInches(_default_gutter_in_cm);
        return gutter;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return 0;
      }
    }

    /// <summary>
    /// Expects exactly four comma-separated centimetre values; an empty string, a failed split or
    /// any other count falls back to DefaultMargins. For "2, 1.5, 2, 1.5" each value is parsed and
    /// converted to inches, then passed to the Margins constructor in the same order.
    /// </summary>
    protected Margins MarginsFromString(string str) {
      try {
        if (null == str || str.Length < 1) return DefaultMargins();
        string[] margs = UtilMisc.RemoveWSandSplitComma(str);
        if (null == margs) return DefaultMargins();
        if (margs.Length != 4) return DefaultMargins();
        float[] m = new float[margs.Length];
        for (int i=0; i < 4; i++) {
          m[i] = UtilMisc.StringToFloat(margs[i]);
          m[i] = UtilMisc.CmToInches(m[i]);
        }
        Margins margins = new Margins(m[0], m[1], m[2], m[3]);
        return margins;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return DefaultMargins();
      }
    }

    // These are for actvive reports events ...

		protected virtual void DoReportStart(object sender, EventArgs ea) {
      // Defaults are always applied first, then replaced piece by piece when the options supply
      // them. Margins go through MarginsFromString's centimetre conversion; the gutter string is
      // parsed with StringToFloat and used as is.
      try {
        // These get overridden if we have valid RepOptionsBase ...
        PageSettings.Margins = DefaultMargins();
        PageSettings.Gutter = DefaultGutter();
        if (!RepOptionsBase.HaveAnyOptions) return;
        if (RepOptionsBase.HavePageMargins) {
          string str = RepOptionsBase.PageMarginsAsString;
          PageSettings.Margins = MarginsFromString(str);
        }
        if (RepOptionsBase.HaveGutter) {
          string str = RepOptionsBase.GutterAsString;
          PageSettings.Gutter = UtilMisc.StringToFloat(str);
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
		}

		/// <summary>
		/// Runs before any data is fetched. Controls are collected into Fields only when Fields is
		/// still empty, so a second run does not add them again. The Detail Format handler is
		/// removed before it is added, which keeps exactly one subscription however many times this
		/// runs.
		/// </summary>
		protected virtual void DoDataInitialize(object sender, EventArgs ea) {
      try {
        if (null != Root && null != Root.Winapp)
          Root.Winapp.StatusMessage("ts_status_gen_report");
        FieldParserBase.ReportCache.Reset();
        FigureEnumerator();
        if (null == UserItems) return;
        if (Fields.Count <  1) SnarfARControls();
        if (null == Sections || Sections.Count < 1) return;
        // Sections are fixed ...
        for (int n=0; n < Sections.Count; n++) {
          Section sect = Sections[n];
          if (sect is Detail) {
            sect.Format -= new EventHandler(FormatDetail);
            sect.Format += new EventHandler(FormatDetail);
          }
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
		}

    /// <summary>
    /// The return value is the end-of-data flag. It is true when there is no enumerator, the
    /// enumerator is exhausted, the current id is null, or an exception occurs. An id that does not
    /// resolve to an item returns false with a null item, so that row is produced with blank fields
    /// rather than ending the report.
    /// </summary>
    protected virtual bool Advance(out Item item) {
      item = null;
      try {
        if (null == Enumerator) return true;
        if (!Enumerator.MoveNext()) return true;
        if (null == Enumerator.Current) return true;
        string id = Enumerator.Current.ToString();
        item = UserItems.GetItem(id);
        if (null == item) return false;
        item.AssureProps(Root, SchemaDisp);
        return false;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return true;
      }
    }

		/// <summary>
		/// CurDataItem and the field values are set before EOF is reported; at end of data the item
		/// is null, so the fields are blanked.
		/// </summary>
		protected virtual void DoFetchData(object sender, FetchEventArgs fea) {
      try {
        if (null != fea && null != UserItems) {
          bool eof = Advance(out Item item);
          CurDataItem = item;
          MarkFields(item);
          fea.EOF = eof;
        }
        else
          fea.EOF = true;
      }
      catch (Exception e) {
        Diag.LogException(e);
        if (null != fea) fea.EOF = true;
      }
		}

		/// <summary>
		/// A null item blanks the fields only once; further null items in a row return straight
		/// away. For a real item the row cache is cleared and every field is parsed, and the result
		/// is true if any Parse call returned true.
		/// </summary>
		protected virtual bool MarkFields(Item item) {
      try {
        if (null == item && _already_marked_blank) return false;
        if (null == item) {
          MakeFieldsBlank();
          _already_marked_blank = true;
          return false;
        }
        else
          _already_marked_blank = false;
        bool little_work_done = false;
        FieldParserBase.RowCache.Reset();
        foreach(Field fld in Fields) {
          if (null != fld)
            little_work_done |= FieldParserBase.Parse(fld, item);
        }
        return little_work_done;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }
    
    /// <summary>
    /// Clears every non-null field to an empty string.
    /// </summary>
    protected void MakeFieldsBlank() {
      try {
        foreach(Field fld in Fields) {
          if (null != fld)
            fld.Value = "";
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    //-------------------------------------------------------------------------

    protected virtual bool MarkField(Item item, Field field) {
      try {
        if (null == item) return false;
        if (null == field) return false;
        string name = field.Name;
        if (null == name || name.Length < 1) return false;
        string str = null;
        PropDescBase pdb = item.Props.FindProp(name) as PropDescBase;
        if (null == pdb) return false;
        str = pdb.DisplayableString;
        if (null == str) return false;
        field.Value = str;
        return true;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return false;
      }
    }

		protected virtual void DoReportEnd(object sender, EventArgs ea) {
      try {
        if (null == UserItems) return;
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
		}

    /// <summary>
    /// A non-empty DataField is treated as an expression that the field parser evaluates with the
    /// label's Tag; a non-empty result becomes the label text. Otherwise the Tag is used as a
    /// resource key, and the text is left unchanged if that lookup gives nothing.
    /// </summary>
    protected virtual void UpdateLabel(Label label) {
      try {
        if (null == label) return;
        string dfield = label.DataField;
        object rtag = label.Tag;
        string new_text = null;
        if (null != dfield && dfield.Length >= 1) {
          bool ok = FieldParserBase.Parse(dfield, rtag, null, out new_text);
          if (ok && null != new_text && new_text.Length >= 1) {
            label.Text = new_text;
            return;
          }
        }
        new_text = Root.ResStr(rtag as string);
        if (null != new_text && new_text.Length > 0) {
          label.Text = new_text;
        }        
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

		/// <summary>
		/// Walks every control in every section: labels get their text resolved, subreports are
		/// collected for InitSubReports, and any other control with a DataField is registered as a
		/// report field carrying the control's Tag. Any previous subreport list is discarded first.
		/// Nothing is collected unless the schema items, UserItems and Sections are all present.
		/// </summary>
		protected virtual void SnarfARControls() {
      try {
        if (null != _subreport_ctrls) {
          _subreport_ctrls.Clear();
          _subreport_ctrls = null;
        }
        if (null == SchemaDisp) return;
        if (null == SchemaDisp.Info) return;
        if (null == SchemaDisp.Info.Items) return;
        if (null == UserItems) return;
        if (null == Sections) return;
        // Sections are fixed ...
        for (int n=0; n < Sections.Count; n++) {
          Section sect = Sections[n];
          if (null == sect) continue;
          if (null == sect.Controls) continue;
          for (int m=0; m < sect.Controls.Count; m++) {
            ARControl cntrl = sect.Controls[m];
            if (null == cntrl) continue;
            if (cntrl is Label) { UpdateLabel(cntrl as Label); continue; }
            else if (cntrl is SubReport) { SubReportControls.Add(cntrl); continue; }
            string dfield = cntrl.DataField;
            if (null == dfield || dfield.Length < 1) continue;
            // A duplicate data field name is made unique with the control's index m, and the
            // control is rebound to the new name so its value is still delivered.
            if (Fields.Contains(dfield)) {
              dfield = UtilMisc.AddTrailingNum(dfield, m);
              cntrl.DataField = dfield;
            }
            int j = Fields.Add(dfield);
            if (j >= 0 && null != Fields[j])
              Fields[j].Tag = cntrl.Tag;
          }
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
		}

    public virtual void RebaseControls() {}

    // Hook for page by page iteration ...
    // Default is do nothing.
    protected virtual void FormatDetail(object sender, EventArgs ea) {}

    // Generic init's ...
    protected virtual void InitSubReports() {
      // Checking the field rather than the property avoids creating an empty list; only subreports
      // with a non-empty string Tag are passed to InitSubReport.
      try {
        if (null == _subreport_ctrls) return;
        if (SubReportControls.Count < 1) return;
        for (int n=0; n < SubReportControls.Count; n++) {
          DataDynamics.ActiveReports.SubReport sub = SubReportControls[n] as DataDynamics.ActiveReports.SubReport;
          if (null != sub) {
            string tag = sub.Tag as string;
            if (null != tag && tag.Length >= 1)
              InitSubReport(sub, tag);
          }
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    /// <summary>
    /// Hook for subclasses to set up one subreport; the tag comes from the subreport control.
    /// </summary>
    protected virtual void InitSubReport(DataDynamics.ActiveReports.SubReport sub, string tag) {}

    public virtual void CacheData(ReportBase parent) {}

    //---- Data ---------------------------------------------------------------

    protected IDataStore _useritems;
    protected Layout.SchemaDisp _schemadisp;
    protected ArrayList _subreport_ctrls = null;

    protected ReportOptionsBase _rep_options_base = null;
    protected FieldParserBase _field_parser_base = null;

    protected AppRoot Root = null;
    /// <summary>
    /// Enumerates item ids; each Current value is turned into a string and looked up in UserItems.
    /// </summary>
    protected IEnumerator Enumerator = null;
    protected Item CurDataItem = null;

    /// <summary>
    /// True once the fields have been blanked for a null item; it is reset as soon as a real item
    /// arrives.
    /// </summary>
    bool _already_marked_blank = false;
  }
}

/*
 * Resolves the text of report fields from their name and tag. Parse tries two lookups in order:
 * first a public method on the runtime parser type whose name matches the field name, called by
 * reflection with (name, tag, item), then a displayable property of the item with that name. The
 * first non-null string wins. Built-in methods supply the current time, date, report name, page,
 * creation date and document URI, and derived parsers add more by declaring public methods with
 * the same (string, string, Item) signature that return string. Two lazily created state objects
 * give a report-wide cache and a per-row cache. Exceptions are logged and reported as failure
 * rather than thrown.
 */
using System;
using System.Collections;
using System.Reflection;

using Galdero.Util.Layout;

namespace Galdero.Util.Report
{
	public class FieldParserBase
	{
        protected ReportBase _report;
        protected AppRoot _framework;
        protected FieldOptions _fieldopts_base;

        /// <summary>
        /// Both caches are created on first access and hold a reference back to this parser; they
        /// are separate instances, so resetting one leaves the other intact.
        /// </summary>
        protected ReportStateBase _report_cache = null;
        protected ReportStateBase _row_cache = null;

        public FieldParserBase(AppRoot root,ReportBase report)
		{
			_framework = root;
			_report = report;
		}

        public ReportBase Report
        {get{return _report;}
         set{_report = value;}}

		public AppRoot Root
		{get{return _framework;}}

        /// <summary>
        /// Derived parsers are expected to assign their own options; if none was set, a plain
        /// FieldOptions is built on first read, a warning is logged, and that instance is kept.
        /// </summary>
        public FieldOptions FieldOptsBase
        {
            get
            {
                if (_fieldopts_base==null)
                {
                    Diag.LogWarning("Creating base field options - did you remember to have your derived class construct its own field options??");
                    _fieldopts_base = new FieldOptions(Root,this.Report);
                }
                return _fieldopts_base;
            }
            set{_fieldopts_base = value;}
        }

		public ReportStateBase ReportCache
		{
			get
			{
				if (_report_cache==null)
					_report_cache = new ReportStateBase(this);
				
				return _report_cache;
			}
		}

		public ReportStateBase RowCache
		{
			get
			{
				if (_row_cache==null)
					_row_cache = new ReportStateBase(this);
				
				return _row_cache;
			}
		}

		/// <summary>
		/// For a non-null field, writes the resolved text into field.Value, or null when nothing
		/// resolved or an exception occurred, so the field does not keep a value from an earlier
		/// record. Returns true only when a non-null string was written.
		/// </summary>
		public bool Parse(DataDynamics.ActiveReports.Field field,Galdero.Util.Item item)
		{
			try
			{
				if (field==null)
					return false;

				string sub = null;
				bool rc = Parse(field.Name,field.Tag,item,out sub);

				if (rc)
				{
					field.Value = sub;
					if (sub==null)
					{
						Diag.LogWarning("Processed field data but its value is null");
						return false;
					}

					return true;
				}
                else
                {
                    field.Value = null;
                    return false;
                }				
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				field.Value = null;
				return false;
			}
		}

		public bool Parse(string df,
			              object obj_tag,
			              Item item,
			              out string result)
		{
			result = null;

			try
			{
				result = null;
				
				if (df==null || df.Length<1)
					return false;

				// A tag that is not a string is treated as no tag.
				string tag = null;
				if (obj_tag!=null)
					tag = obj_tag as string;
				
				// Method lookup runs first, so a public parser method shadows an item property
				// with the same name.
				if (ByInvocation(df,tag,item,out result))
					return true;

				if (ByItemProp(df,tag,item,out result))
					return true;
				
				return false;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}
		
		/// <summary>
		/// Fails when no public method has that name, when invocation throws (wrong parameter count
		/// or types, or more than one public overload with the name) or when the result is not a
		/// string; in each case Parse moves on to ByItemProp.
		/// </summary>
		protected bool ByInvocation(string df,
		                                  string tag,
		                                  Item item,
		                                  out string result)
		{
			try
			{
				result = null;
				// The name returned by UtilMisc.WhackTrailingNum, not the raw field name, is both
				// the method looked up and the first argument passed to it.
				df = UtilMisc.WhackTrailingNum(df);

				if (df==null || df.Length<1)
					return false;
				
				MethodInfo mi = this.GetType().GetMethod(df);
				if (mi==null)
					return false;
				
				object[] args = {df,tag,item};
				
				object invoke_obj = mi.Invoke(this,args);
				
				result = invoke_obj as string;
				
				if (result==null)
					return false;
				
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				result = null;
				return false;
			}
		}

		protected bool ByItemProp(string df,
		                                string tag,
		                                Item item,
		                                out string result)
		{
			try
			{
				result = null;
				
				if (item==null)
					return false;

				item.AssureProps(Root,Report.SchemaDisp);

				PropDescBase propdesc = item.Props.FindProp(df) as PropDescBase;
				if (propdesc==null)
					return false;

				result = propdesc.DisplayableString;
				if (result==null)
					return false;
				
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				result = null;
				return false;
			}
		}

        /// <summary>
        /// The tag selects the format. An empty tag means the short time string, and the two named
        /// styles map to the matching DateTime methods. Anything else is used as a custom format
        /// string, so a tag of "HH:mm" yields hours and minutes. An invalid format throws, and the
        /// method then returns null.
        /// </summary>
        public string CurrentTime(string df,string tag,Item item)
		{
			try
			{
				System.DateTime now = System.DateTime.Now;

				if (tag==null || tag.Length<1)
					tag = "ToShortTimeString";

				switch(tag)
				{
					case "ToLongTimeString":
						return now.ToLongTimeString();
					case "ToShortTimeString":
						return now.ToShortTimeString();
					case "ToUniversalTime":
						return now.ToUniversalTime().ToString();
					default:
						return now.ToString(tag);
				}
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Tag handling matches CurrentTime, except that the long and short styles go through
		/// UtilMisc with Root and "ToOADate" yields the OLE Automation number. On failure it
		/// returns the default DateTime.Now string instead of null.
		/// </summary>
		public string CurrentDate(string df,string tag,Item item)
		{
			try
			{
				System.DateTime now = System.DateTime.Now;

				if (tag==null || tag.Length<1)
					tag = "ToShortDateString";

				switch(tag)
				{
					case "ToLongDateString":
						return UtilMisc.LongDateString(Root,now);
					case "ToOADate":
						return now.ToOADate().ToString();
					case "ToShortDateString":
						return UtilMisc.ShortDateString(Root,now);
					default:
						return now.ToString(tag);
				}
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return DateTime.Now.ToString();
			}
		}

		public string CurrentReportName(string df,string tag,Item item)
		{
			try
			{
				if (Report==null)
					return null;

				if (Report.Document==null)
					return null;

				return Report.Document.Name;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Returns null while the page number is zero or less. Otherwise it returns the localized
		/// label, a space and the number, so label "Page" and page 3 give "Page 3"; a missing label
		/// leaves a leading space.
		/// </summary>
		public string CurrentReportPage(string df,string tag,Item item)
		{
			try
			{
				if (Report==null)
					return null;

				if (Report.PageNumber<=0)
					return null;

				string label = Root.ResStr("fts_rpx_label_page");
				
				if (label==null)
					label = "";

				return label+" "+Report.PageNumber.ToString();
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Reuses CurrentDate with the same tag, so the date format is chosen the same way; when no
		/// date is produced it returns an empty string rather than the label alone.
		/// </summary>
		public string CurrentReportCreatedDate(string df,string tag,Item item)
		{
			try
			{
				if (Report==null)
					return null;

				string label = Root.ResStr("fts_rpx_label_repcreated");
				if (label==null)
					label = "";

				string dt = CurrentDate(df,tag,item);
				if (dt==null || dt.Length<1)
					return "";

				return label+" "+dt;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// The tag names a readable property of System.Uri, such as "Host" or "LocalPath", which is
		/// read by reflection. An empty tag, an unknown name or a null property value gives the
		/// full URI string instead.
		/// </summary>
		public string CurrentURI(string df,string tag,Item item)
		{
			try
			{
				if (Root==null)
					return null;
				
				if (Root.DocMgr==null)
					return null;
			
				if (Root.DocMgr.UserDoc==null)
					return null;
				
				Uri uri = Root.DocMgr.UserDoc.URI;
				if (tag==null || tag.Length<1)
					return uri.ToString();

				PropertyInfo pinfo = uri.GetType().GetProperty(tag);
				if (pinfo!=null && pinfo.CanRead)
				{
					object propval = pinfo.GetValue(uri,null);
					if (propval!=null)
						return propval.ToString();
				}

				return uri.ToString();
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Always returns null, so ByInvocation fails for this name and Parse falls through to
		/// ByItemProp.
		/// </summary>
		public string ComposedText(string df,string tag,Item item)
		{
			try
			{
				return null;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Reads the key from the report options and resolves it through Root.ResStrOrLiteral; a
		/// null result becomes an empty string so the field still counts as resolved.
		/// </summary>
		public string EnumeratorKey(string df,
		                                string tag,
		                                Item item)
		{
			try
			{
				string key = Report.RepOptionsBase.EnumeratorKey;
				string result = Root.ResStrOrLiteral(key);
				if (result==null)
					result = "";
				return result;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Both meta helpers need a report with user items and non-empty meta and related_table
		/// values. MetaString returns the stored string, while MetaLink looks up the linked item
		/// and renders it with the report's display schema.
		/// </summary>
		protected string MetaString(string meta,string tag,string related_table)
		{
			try
			{
				if (Report==null)
					return null;
				
				if (Report.UserItems==null)
					return null;

				if (meta==null || meta.Length<1)
					return null;

				if (related_table==null || related_table.Length<1)
					return null;

				return Report.UserItems.GetMetaString(meta,related_table);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		protected string MetaLink(string meta,string tag,string related_table)
		{
			try
			{
				if (Report==null)
					return null;
				
				if (Report.UserItems==null)
					return null;

				if (meta==null || meta.Length<1)
					return null;

				if (related_table==null || related_table.Length<1)
					return null;

				Item glinked = Report.UserItems.GetMetaLink(meta,related_table);
				if (glinked==null)
					return null;

				if (Report.SchemaDisp==null)
					return null;

				return glinked.Display(Root,Report.SchemaDisp);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// True only when the root, the report, its user items and display schema, and the report
		/// cache with its hash are all present; derived parsers can override the check.
		/// </summary>
		protected virtual bool Sanity
		{get{
				if (Root==null)
					return false;

				if (Report==null)
					return false;

				if (Report.UserItems==null)
					return false;

				if (Report.SchemaDisp==null)
					return false;

				if (ReportCache==null)
					return false;

				if (ReportCache.Cache==null)
					return false;

				return true;
			}}

        /// <summary>
        /// Builds a list of display strings for the given item GUIDs, skipping repeats and empty
        /// results, and returns null rather than an empty list. Without strfield, each item's own
        /// Display text is used. With strfield, the nested parser resolves that field on each item,
        /// and an item is skipped when no nested parser is given or parsing fails.
        /// </summary>
        public static ArrayList FigureStrListVals(AppRoot root,
            IDataStore items,
            ArrayList guids,
            string strfield,
            FieldParserBase nested,
            SchemaDisp schema_disp)
        {
            try
            {
                if (root == null)
                    return null;

                if (items == null)
                    return null;

                if (guids == null)
                    return null;

                if (guids.Count < 1)
                    return null;

                if (schema_disp == null)
                    return null;

                ArrayList result = new ArrayList();

                bool have_field = true;
                if (strfield == null || strfield.Length < 1)
                    have_field = false;

                // Records each GUID already handled, so for input [a, b, a] only a and b are
                // processed.
                StringBag loopCheck = new StringBag();

                foreach (string guid in guids)
                {
                    if (loopCheck.Contains(guid))
                        continue;
                    loopCheck.Put(guid);

                    Item guid_item = items.GetItem(guid);

                    string valStr = null;
                    if (have_field == false)
                        valStr = guid_item.Display(root, schema_disp);
                    else
                    {
                        if (nested != null)
                        {
                            string nested_val;
                            if (nested.Parse(strfield, null, guid_item, out nested_val))
                                valStr = nested_val;
                        }
                    }

                    if (valStr == null || valStr.Length < 1)
                        continue;

                    result.Add(valStr);
                }

                if (result.Count < 1)
                    return null;

                return result;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

	}
}

/*
 * Report-level options built on the shared option hash and tied to the data store item that
 * represents the report. Layout values such as gutter, margins and fonts are returned as raw
 * strings for the caller to parse. Description, category and the linked schedule are read from and
 * written to the report item's t_report_10 attributes rather than the hash. GetPositiveFloat gives
 * derived classes a lookup that falls back from the option, to a resource, to a fixed default.
 */
using System;

namespace Galdero.Util.Report
{
	public class ReportOptionsBase : Options
	{
		protected Item _report_entry;

		public ReportOptionsBase(AppRoot root,Item report_entry,ReportBase report) :
			base(root,report)
		{
			_report_entry = report_entry;
		}

		/// <summary>
		/// May be null; the item-backed properties then return null on read and ignore writes.
		/// </summary>
		public Item ReportEntry
		{get{return _report_entry;}}

		public string EnumeratorKey
		{
			get{return Current.SafeGetStr("EnumeratorKey");}
		}

		public bool HaveGutter
		{get{return Current.Contains("Gutter");}}

		public string GutterAsString
		{get{return Current.SafeGetStr("Gutter");}}

		/// <summary>
		/// Presence is tested under the key "PageMarginsAsRect", the same key the string getter
		/// reads.
		/// </summary>
		public bool HavePageMargins
		{get{return Current.Contains("PageMarginsAsRect");}}

		public string PageMarginsAsString
		{get{return Current.SafeGetStr("PageMarginsAsRect");}}

		public bool HaveGroupMarginAbove
		{get{return Current.Contains("GroupMarginAbove");}}

		public string GroupMarginAboveAsString
		{get{return Current.SafeGetStr("GroupMarginAbove");}}

		public bool HaveGroupMarginBelow
		{get{return Current.Contains("GroupMarginBelow");}}

		public string GroupMarginBelowAsString
		{get{return Current.SafeGetStr("GroupMarginBelow");}}

		public bool HaveEntryMarginBetween
		{get{return Current.Contains("EntryMarginBetween");}}

		public string EntryMarginBetweenAsString
		{get{return Current.SafeGetStr("EntryMarginBetween");}}

		public bool HaveDefaultFont
		{get{return Current.Contains("DefaultFont");}}

		public string DefaultFontAsString
		{get{return Current.SafeGetStr("DefaultFont");}}

		public bool HaveTopFont
		{get{return Current.Contains("TopFont");}}

		public string TopFontAsString
		{get{return Current.SafeGetStr("TopFont");}}

		public bool HaveBottomFont
		{get{return Current.Contains("BottomFont");}}

		public string BottomFontAsString
		{get{return Current.SafeGetStr("BottomFont");}}

		public string DescriptionKey
		{
			get
			{
				if (ReportEntry==null)
					return null;

                string result = ReportEntry.GetStringAttr("t_report_10","t_report_10_description");
				return result;
			}

			set
			{
				if (ReportEntry==null)
					return;

                ReportEntry.SetAttr("t_report_10","t_report_10_description",value);
			}
		}

        public string CategoryKey
        {
            get
            {
                if (ReportEntry == null)
                    return null;

                string result = ReportEntry.GetStringAttr("t_report_10", "t_report_10_category");
                return result;
            }

            set
            {
                if (ReportEntry == null)
                    return;

                ReportEntry.SetAttr("t_report_10", "t_report_10_category", value);
            }
        }

		public Item AssociatedSchedule
		{
			get
			{
				if (ReportEntry==null)
					return null;

                // The schedule is stored as a GUID in guid_report_10_linked_one and resolved to an
                // item through GetLink.
                Item linked = ReportEntry.GetLink("t_report_10","guid_report_10_linked_one");
				return linked;
			}
			set
			{
				if (ReportEntry==null)
					return;

				// Assigning null writes an empty string into the link attribute in place of a
				// GUID.
				string guid = "";
				if (value!=null)
					guid = value.GUID;

                ReportEntry.SetAttr("t_report_10","guid_report_10_linked_one",guid);
			}
		}

		/// <summary>
		/// Tries the option value, then the resource named by builtinkey, then fallback; a negative
		/// result from UtilMisc.StringToPositiveFloat marks that source as unusable, while zero is
		/// accepted. For example, an option whose parsed result is 0.5 gives 0.5; with no usable
		/// option and a resource parsing to 1.25, the result is 1.25; otherwise fallback is
		/// returned, as it also is after a logged exception.
		/// </summary>
		protected float GetPositiveFloat(string optionkey,
		                                 string builtinkey,
		                                 float   fallback)
		{
			try
			{
				string val = Current.SafeGetStr(optionkey);
				float result = UtilMisc.StringToPositiveFloat(val);
				if (result>=0)
					return result;

				val = Root.ResStr(builtinkey);
				result = UtilMisc.StringToPositiveFloat(val);
				if (result>=0)
					return result;

				return fallback;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return fallback;
			}
		}
	}
}

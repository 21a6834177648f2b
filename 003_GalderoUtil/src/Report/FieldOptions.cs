/*
 * Exposes per-field formatting options for a report, read from the shared option hash that the
 * Options base fills by parsing a field's tag or an Info. Each Have* property tests only whether
 * its key is present, and the paired getter returns the stored string, so callers check presence
 * before relying on a value that may be null. Separator, padding, column count and the
 * missing-image text fall back to defaults when their key is absent or unusable.
 */
using System;

namespace Galdero.Util.Report
{
	public class FieldOptions : Options
	{
        /// <summary>
        /// Used by Sep only when no "Sep" key is present; a present key's value is returned
        /// instead, whatever it holds.
        /// </summary>
        public const string DefaultSep = ",";
        public const string DefaultPad = " ";

		public FieldOptions(AppRoot root,ReportBase report) : base(root,report)
		{
		}

		public bool HaveSepOverride
		{get{return Current.Contains("Sep");}}

		public string Sep
		{get{
				if (!Current.Contains("Sep"))
					return DefaultSep;
				return Current.SafeGetStr("Sep");
			}}

		public bool HavePadOverride
		{get{return Current.Contains("Pad");}}

		public string Pad
		{get{
				if (!Current.Contains("Pad"))
					return DefaultPad;
				return Current.SafeGetStr("Pad");
			}}

		public bool HaveHeader
		{get{return Current.Contains("Header");}}

		public string Header
		{get{return Current.SafeGetStr("Header");}}

		public bool HaveOtherField
		{get{return Current.Contains("OtherField");}}

		public string OtherField
		{get{return Current.SafeGetStr("OtherField");}}

		public bool HaveFormatResStr
		{get{return Current.Contains("FormatResStr");}}

		public string FormatResStr
		{get{return Current.SafeGetStr("FormatResStr");}}

		public bool HaveFormatLiteralStr
		{get{return Current.Contains("FormatLiteralStr");}}

		public string FormatLiteralStr
		{get{return Current.SafeGetStr("FormatLiteralStr");}}

		/// <summary>
		/// Falls back to 1 when the key is missing or empty, or when UtilMisc.StringToPositiveInt
		/// yields zero or less, so callers always get at least one column.
		/// </summary>
		public int NumCols
		{
			get
			{
				if (!Current.Contains("NumCols"))
					return 1;

				string val = Current.SafeGetStr("NumCols");
				
				if (val==null || val.Length<1)
					return 1;

				int num = UtilMisc.StringToPositiveInt(val);
				
				if (num<=0)
					return 1;
				
				return num;
			}
		}

		public bool OutputText
		{get{return Current.SafeGetBool("OutputText");}}

		public bool OutputCount
		{get{return Current.SafeGetBool("OutputCount");}}

		public bool OutputTextSepCount
		{get{return Current.SafeGetBool("OutputTextSepCount");}}

		public bool ShowImage
		{get{return Current.SafeGetBool("ShowImage");}}

		public bool ShowImageName
		{get{return Current.SafeGetBool("ShowImageName");}}

		/// <summary>
		/// Two-step fallback: the option names a resource id, defaulting to "ts_image_notfound",
		/// which is resolved through Root.ResStr; if that resource is missing or empty the built-in
		/// "*Image not found" text is returned, so the result is never null or empty.
		/// </summary>
		public string ImageNotFoundStr
		{get
			{
				string resid = Current.SafeGetStr("ImageNotFoundStr");
				if (resid==null || resid.Length<1)
					resid = "ts_image_notfound";
				
				string result = Root.ResStr(resid);
				if (result==null || result.Length<1)
					result = "*Image not found";
				
				return result;
			}}
	}
}

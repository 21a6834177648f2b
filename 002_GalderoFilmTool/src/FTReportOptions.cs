/*
 * Exposes typed report settings, each read from or written to the inherited Current store under
 * one fixed string key. Boolean and string options go straight through SafeGet and SafeSet calls.
 * The two strip sizes go through GetPositiveFloat with a second key and 1.0f. All the category
 * tests funnel through IsCategory, which compares one stored category value against a fixed key.
 * The sheet-day texts use the stored value as a resource key for Root.ResStr and fall back to the
 * raw stored string. The setters write back into the same store, so later reads see the change.
 */
using System;
using Galdero.Util;
using Galdero.Util.Report;

namespace Galdero.FilmTool
{
	public class FTReportOptions : ReportOptionsBase
	{
		public FTReportOptions(AppRoot root, Item report_entry, ReportBase report)
			: base(root, report_entry, report)
		{
		}

		public bool HaveVerticalStrips { get { return Current.SafeGetBool("HaveVerticalStrips"); } }
		public float HorizStripHeightCm { get { return GetPositiveFloat("HorizStripHeightCm", "ft_default_horiz_strip_height_cm", 1.0f); } }
		public float VertStripWidthCm { get { return GetPositiveFloat("VertStripWidthCm", "ft_default_vert_strip_width_cm", 1.0f); } }

		public string ReportCategory { get { return Current.SafeGetStr("t_report_10_category"); } }

		/// <summary>
		/// Returns true only when category and the stored category match exactly, with a
		/// case-sensitive ordinal comparison. A null or empty argument or stored value gives false,
		/// and any exception is logged and also gives false. Because the match is exact, a stored
		/// fts_repcat_callsheet_schedule satisfies IsCallSheetSchedule but not IsCallSheet.
		/// </summary>
		public bool IsCategory(string category)
		{
			try
			{
				if (category == null || category.Length < 1)
					return false;
				string s = ReportCategory;
				if (s == null || s.Length < 1)
					return false;
				return category.Equals(s);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		public bool IsSheetStrips { get { return IsCategory("fts_repcat_strips"); } }
		public bool IsCustomReport { get { return IsCategory("fts_repcat_custom"); } }
		public bool IsSheetReport { get { return IsCategory("fts_repcat_sheet"); } }
		public bool IsBreakdownCategoryReport { get { return IsCategory("fts_repcat_bd_category"); } }
		public bool IsDayReport { get { return IsCategory("fts_repcat_dod"); } }
		public bool IsCallSheet { get { return IsCategory("fts_repcat_callsheet"); } }
		public bool IsCallSheetSchedule { get { return IsCategory("fts_repcat_callsheet_schedule"); } }
		public bool IsCallSheetTalent { get { return IsCategory("fts_repcat_callsheet_talent"); } }

		public bool HaveTextAboveSheetDay { get { return Current.Contains("TextAboveSheetDay"); } }
		public string TextAboveSheetDay
		{
			get
			{
				// The stored string is first tried as a resource key; when that lookup gives null
				// or empty text, the stored string itself is returned, so both keys and literal
				// text work.
				string key = Current.SafeGetStr("TextAboveSheetDay");
				string s = Root.ResStr(key);
				if (s == null || s.Length < 1)
					s = key;
				return s;
			}
		}

		public bool HaveTextBelowSheetDay { get { return Current.Contains("TextBelowSheetDay"); } }
		public string TextBelowSheetDay
		{
			get
			{
				// Same resource-then-literal fallback as TextAboveSheetDay.
				string key = Current.SafeGetStr("TextBelowSheetDay");
				string s = Root.ResStr(key);
				if (s == null || s.Length < 1)
					s = key;
				return s;
			}
		}

		public bool OneSectionPerPage { get { return Current.SafeGetBool("OneSectionPerPage"); } }
		public bool PageBreakOnNewDay { get { return Current.SafeGetBool("PageBreakOnNewDay"); } }
		public bool LineBetweenSections { get { return Current.SafeGetBool("LineBetweenSections"); } }

		public bool PrintDayStrips { get { return Current.SafeGetBool("PrintDayStrips"); } }
		/// <summary>
		/// The three range flags are stored independently; setting one does not clear the others.
		/// </summary>
		public bool IsRangeAll
		{
			get { return Current.SafeGetBool("IsRangeAll"); }
			set { Current.SafeSetBool("IsRangeAll", value); }
		}
		public bool IsRangeCurrentSheet
		{
			get { return Current.SafeGetBool("IsRangeCurrentSheet"); }
			set { Current.SafeSetBool("IsRangeCurrentSheet", value); }
		}
		public bool IsRangeSelectedSheets
		{
			get { return Current.SafeGetBool("IsRangeSelectedSheets"); }
			set { Current.SafeSetBool("IsRangeSelectedSheets", value); }
		}
		public bool HaveSelectedSheets
		{
			get { return Current.Contains("SelectedSheets"); }
		}
		public string SelectedSheets
		{
			get { return Current.SafeGetStr("SelectedSheets"); }
			set { Current.SafeSetStr("SelectedSheets", value); }
		}

		public bool IsAppearancePrintInColor
		{
			get { return Current.SafeGetBool("IsAppearancePrintInColor"); }
			set { Current.SafeSetBool("IsAppearancePrintInColor", value); }
		}
	}
}

/*
 * Names of the standard section kinds: page header, detail and page footer.
 */
namespace Galdero.Util.Report
{
	public class str_ar_section_types
	{
		protected str_ar_section_types() {}

		public const string PageHeader = "PageHeader" ;
		public const string Detail = "Detail" ;
		public const string PageFooter = "PageFooter" ;
	}
}

/*
 * Preferred layout and XML settings; DrawDoc compares parsed versions against the decimal copy of
 * the document version.
 */
namespace Galdero.Util.Report
{
	public class str_ar_general
	{
		public const string Preferred_ARDoc_Version = "3" ;
		public const string Preferred_XML_Version = "1.0" ;
		public const string Preferred_XML_Encoding = "UTF-8" ;
		public const string DefaultDocName = "ActiveReports Document" ;

		public static readonly decimal Decimal_Preferred_ARDoc_Version = 3 ;

		public str_ar_general() {}
	}
}

/*
 * Constant names of the normal and three heading style classes; unlike the other constant classes,
 * its constructor is public.
 */
namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for str_ar_style_classes.
	/// </summary>
	public class str_ar_style_classes
	{
		public const string Normal	= "Normal" ;
		public const string Heading1 = "Heading1" ;
		public const string Heading2 = "Heading2" ;
		public const string Heading3 = "Heading3" ;
		public str_ar_style_classes() {}
	}
}

/*
 * Element names of the layout XML. DrawFactory and each item's RequiredNodeName compare node names
 * against these exactly. Data, like StyleSheet and PageSettings, produces no drawing item.
 */
namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for str_rpxelements.
	/// </summary>
	public class str_rpx_elements
	{
		protected str_rpx_elements() {}

		public const string ActiveReportsLayout = "ActiveReportsLayout" ;
		public const string StyleSheet = "StyleSheet" ;
		public const string Style = "Style" ;
		public const string Sections = "Sections" ;
		public const string Section = "Section" ;
		public const string Control = "Control" ;
		public const string Data = "Data" ;
		public const string PageSettings = "PageSettings" ;
	}
}

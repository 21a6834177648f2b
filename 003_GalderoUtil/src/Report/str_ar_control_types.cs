/*
 * Type attribute values that identify control kinds. DrawFactory builds objects for four of them,
 * and Unknown is what FigureControlType returns when no type is found.
 */
namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for ARControlTypes.
	/// </summary>
	public class str_ar_control_types
	{
		protected str_ar_control_types() {}

		public const string Label = "AR.Label" ;
		public const string Field = "AR.Field" ;
		public const string CheckBox = "AR.CheckBox" ;
		public const string Image = "AR.Image" ;
		public const string Line = "AR.Line" ;
		public const string Shape = "AR.Shape" ;
		public const string RTF = "AR.RTF" ;
		public const string Unknown = "Unknown" ;
	}
}

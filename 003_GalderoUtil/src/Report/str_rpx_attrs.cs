/*
 * Attribute names read from layout elements, grouped by the element they belong to. They are
 * matched case-sensitively against XML attribute names in switch statements. Examples are the
 * HandleAttr overrides in DrawDoc, DrawLine and DrawShape, and the lookup in FigureControlType.
 */
using System;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for str_rpx_attrs.
	/// </summary>
	public class str_rpx_attrs
	{
		/// <summary>
		/// The constructor is protected, so the class cannot be created from outside; it only holds
		/// constants.
		/// </summary>
		protected str_rpx_attrs() {}

		public const string Name = "Name" ;
		public const string Value = "Value" ;
		/// <summary>
		/// Type selects the control class; FigureControlType reads it from each section child.
		/// </summary>
		public const string Type = "Type" ;
		public const string Tag = "Tag" ;

		// ActiveReportsLayout Attributes
		public const string Version = "Version" ;
		public const string PrintWidth = "PrintWidth" ;
		public const string DocumentName = "DocumentName" ;
		public const string ScriptLang = "ScriptLang" ;
		public const string CodeFile = "CodeFile" ;

		// Section Control Element Attributes
		public const string CanGrow		= "CanGrow" ;
		public const string CanShrink	= "CanShrink" ;

		// Control Element Attributes
		public const string Left			= "Left" ;
		public const string Top			= "Top" ;
		public const string Width		= "Width" ;
		public const string Height		= "Height" ;
		public const string ForeColor	= "ForeColor" ;
		public const string BackColor	= "BackColor" ;
		public const string Style		= "Style" ;

		// Field Control Element Attributes
		public const string DataField	= "DataField" ;
		public const string MOD			= "MOD" ;

		// Label Control Element Attributes
		public const string Caption		= "Caption" ;

		// Shape Control Element Attributes
		public const string BackStyle	= "BackStyle" ;
		public const string LineColor	= "LineColor" ;
		public const string LineStyle	= "LineStyle" ;
		public const string LineWeight	= "LineWeight" ;

		// Field Control Element Attributes
		public const string Multiline	= "Multiline" ;

		// Lable Control Element Attributes
		public const string HyperLink	= "HyperLink" ;

		// Shape Control Element Attributes
		public const string Shape		= "Shape" ;

		// Line Control Element Attributes
		public const string X1 = "X1" ;
		/// <summary>
		/// Together with X1 and Y1, these give the endpoint offsets that DrawLine adds to its own
		/// position.
		/// </summary>
		public const string X2 = "X2" ;
		public const string Y1 = "Y1";
		public const string Y2 = "Y2";

		/// <summary>
		/// Border style and colour attributes come one per edge: left, top, right and bottom.
		/// </summary>
		public const string BorderLeftStyle = "BorderLeftStyle";
		public const string BorderTopStyle = "BorderTopStyle";
		public const string BorderRightStyle = "BorderRightStyle";
		public const string BorderBottomStyle = "BorderBottomStyle";

		public const string RightColor = "RightColor";
		public const string LeftColor = "LeftColor";
		public const string TopColor = "TopColor";
		public const string BottomColor = "BottomColor";

		public const string Shadow = "Shadow";

		public const string ContentAlign = "ContentAlign" ;
	}
}

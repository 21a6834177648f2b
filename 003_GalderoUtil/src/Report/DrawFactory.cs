/*
 * Maps an element name, and for Control elements a type string, to a new drawing object. Unknown
 * or empty names give null. So do element kinds that have no drawing class (styles, page settings,
 * check boxes, images, rich text), and so does any logged exception.
 */
using System;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for DrawFactory.
	/// </summary>
	public class DrawFactory
	{
		protected DrawFactory() {}

		/// <summary>
		/// With no subname, a Control element yields null, because CreateARControl rejects an empty
		/// name.
		/// </summary>
		public static DrawItem Create( string name ) { return DrawFactory.Create(name,null) ; }

		public static DrawItem Create( string name , string subname )
		{
			try
			{
				if ( name == null || name.Length < 1 ) return null ;

				switch ( name )
				{
					case str_rpx_elements.ActiveReportsLayout :
						return new DrawDoc() ;
					case str_rpx_elements.Control :
						return DrawFactory.CreateARControl(subname) ;
					case str_rpx_elements.Section :
						return new DrawSection() ;
					case str_rpx_elements.Sections :
						return new DrawSections() ;
					case str_rpx_elements.Style :
					case str_rpx_elements.StyleSheet :
					case str_rpx_elements.PageSettings :
						return null ;
				}
				return null ;
			}
			catch ( Exception ex ) 
			{
				Diag.LogException(ex) ;
				return null ;
			}
		}

		/// <summary>
		/// Only Field, Label, Shape and Line have drawing classes; any other type string returns
		/// null.
		/// </summary>
		public static DrawItem CreateARControl( string name )
		{
			try
			{
				if ( name == null || name.Length < 1 ) return null ;
				switch ( name )
				{
					case str_ar_control_types.Field :
						return new DrawField() ;
					case str_ar_control_types.Label :
						return new DrawLabel() ;
					case str_ar_control_types.Shape :
						return new DrawShape() ;
					case str_ar_control_types.Line :
						return new DrawLine() ;
					case str_ar_control_types.Unknown :
					case str_ar_control_types.CheckBox :
					case str_ar_control_types.Image :
					case str_ar_control_types.RTF :
						return null ;
				}
				return null ;
			}
			catch ( Exception ex )
			{
				Diag.LogException(ex) ;
				return null ;
			}
		}
	}
}

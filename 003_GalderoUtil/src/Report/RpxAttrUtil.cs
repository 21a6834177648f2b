/*
 * Helpers that turn raw layout attribute strings into enums and read a control node's Type.
 * Numeric codes go through UtilMisc.StringToPositiveInt. Empty, unknown or failing input falls
 * back to a default instead of throwing.
 */
using System ;
using System.Xml ;
using System.Drawing ;
using System.Drawing.Drawing2D ;

namespace Galdero.Util.Report
{
	public class RpxAttrUtil
	{
		protected RpxAttrUtil() {}

		/// <summary>
		/// Codes are 0 for rectangle, 1 for ellipse and 2 for rounded rectangle; anything else,
		/// including empty, gives Rectangle.
		/// </summary>
		public static ARShape StringToARShape( string val )
		{
			try
			{
				if ( val == null || val.Length < 1 ) return ARShape.Rectangle ;
				int i = UtilMisc.StringToPositiveInt(val) ;
				switch ( i )
				{
					case 0 : return ARShape.Rectangle ;
					case 1 : return ARShape.Ellipse ;
					case 2 : return ARShape.RoundedRectangle ;
					default : return ARShape.Rectangle ;
				}
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return ARShape.Rectangle ; }
		}

		/// <summary>
		/// Codes 0 to 5 map to Transparent, Solid, Dash, Dot, DashDot and DashDotDot, so "3" yields
		/// Dot; empty or unknown input gives Solid.
		/// </summary>
		public static ARLineStyle StringToARLineStyle( string val )
		{
			try
			{
				if ( val == null || val.Length < 1 ) return ARLineStyle.Solid ;
				int i = UtilMisc.StringToPositiveInt(val) ;
				switch ( i )
				{
					case 0 : return ARLineStyle.Transparent ;
					case 1 : return ARLineStyle.Solid ;
					case 2 : return ARLineStyle.Dash ;
					case 3 : return ARLineStyle.Dot ;
					case 4 : return ARLineStyle.DashDot ;
					case 5 : return ARLineStyle.DashDotDot ;
					default : return ARLineStyle.Solid ;
				}
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return ARLineStyle.Solid ; }
		}

		public static DashStyle ARLineStyleToDashStyle( ARLineStyle arls )
		{
			switch ( arls )
			{
				// Transparent maps to DashStyle.Custom, the only case not carried across by the
				// same name.
				case ARLineStyle.Transparent : return DashStyle.Custom ;
				case ARLineStyle.Solid : return DashStyle.Solid ;
				case ARLineStyle.Dash : return DashStyle.Dash ;
				case ARLineStyle.Dot : return DashStyle.Dot ;
				case ARLineStyle.DashDot : return DashStyle.DashDot ;
				case ARLineStyle.DashDotDot : return DashStyle.DashDotDot ;
				default : return DashStyle.Solid ;
			}
		}

		/// <summary>
		/// Returns the Type value as written, such as "AR.Label". Returns Unknown when the node,
		/// its attributes or a non-empty Type value is missing. DrawSection passes the result to
		/// DrawFactory.
		/// </summary>
		public static string FigureControlType( XmlNode node )
		{
			try
			{
				if ( node == null ) return str_ar_control_types.Unknown ;
				XmlAttributeCollection xac = node.Attributes ;
				if ( xac == null || xac.Count < 1 ) return str_ar_control_types.Unknown ;
				XmlAttribute xa = xac[str_rpx_attrs.Type] ;
				if ( xa == null ) return str_ar_control_types.Unknown ;
				if ( xa.Value == null || xa.Value.Length < 1 ) return str_ar_control_types.Unknown ;
				return xa.Value ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return str_ar_control_types.Unknown ; }
		}
	}
}

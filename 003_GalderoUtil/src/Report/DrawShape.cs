/*
 * Shape control: it reads its Shape attribute into an ARShape and draws a rectangle, rounded
 * rectangle or ellipse. Rectangle is both the default and the fallback for unknown values.
 */
using System;
using System.Drawing ;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for DrawShape.
	/// </summary>
	public class DrawShape : ARDrawItem
	{
		/// <summary>
		/// Used when no Shape attribute is read.
		/// </summary>
		protected ARShape _arshape = ARShape.Rectangle ;

		public override void Render( Graphics g )
		{
			try
			{
				base.Render(g) ;
				if ( g == null ) return ;
				switch ( this.Shape )
				{
					case ARShape.Rectangle :
						this.DrawRectangle(g) ;
						break ;
					case ARShape.RoundedRectangle :
						this.DrawRoundedRectangle(g) ;
						break ;
					case ARShape.Ellipse :
						this.DrawEllipse(g) ;
						break ;
					default :
						this.DrawRectangle(g) ;
						break ;
				}
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}

		/// <summary>
		/// Rounded rectangles are drawn as plain rectangles.
		/// </summary>
		public void DrawRoundedRectangle( Graphics g ) { this.DrawRectangle(g) ; }

		protected override bool HandleAttr( string key , string val )
		{
			try
			{
				// The base class gets each attribute first; only the Shape key is handled here,
				// through RpxAttrUtil.StringToARShape.
				if ( base.HandleAttr(key,val) ) return true ;
				if ( key == null || key.Length < 1 ) return false ;

				switch ( key )
				{
					case str_rpx_attrs.Shape :
						this.Shape = RpxAttrUtil.StringToARShape(val) ;
						return true ;
				}
			}
			catch ( Exception ex ) 
			{
				Diag.LogException(ex) ;
				return false ;
			}
			return false ;
		}

		public ARShape Shape { get { return _arshape ; } set { _arshape = value ; } }
		public override bool Valid { get { return true ; } }
	}
}

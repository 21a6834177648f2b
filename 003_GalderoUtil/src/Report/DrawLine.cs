/*
 * Line control: it reads two endpoints from the X1/Y1/X2/Y2 attributes, stored relative to the
 * item's own position, and draws a line between their absolute positions. Attribute parsing goes
 * through HandleAttr, which lets the base class try each key first.
 */
using System ;
using System.Windows.Forms;
using System.Drawing;

namespace Galdero.Util.Report
{
	public class DrawLine : ARDrawItem
	{
		/// <summary>
		/// Both endpoints stay at (0,0) until the matching attributes are read.
		/// </summary>
		protected Point _rel_one = Point.Empty ;
		protected Point _rel_two = Point.Empty ;

		public override void Render( Graphics g )
		{
			try
			{
				base.Render(g) ;
				if ( g == null ) return ;
				// Uses the absolute endpoints, so moving the item moves the whole line.
				this.DrawLine(g,AbsOneX,AbsOneY,AbsTwoX,AbsTwoY) ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}

		public void DrawRoundedRectangle( Graphics g ) { this.DrawRectangle(g) ; }

		protected override bool HandleAttr( string key , string val )
		{
			try
			{
				// Base attributes win; only keys the base declines reach the endpoint cases, and
				// each value goes through StringToPositiveInt.
				if ( base.HandleAttr(key,val) ) return true ;
				if ( key == null || key.Length < 1 ) return false ;

				switch ( key )
				{
					case str_rpx_attrs.X1 : 
						this.RelOneX = UtilMisc.StringToPositiveInt(val) ;
						return true ;
					case str_rpx_attrs.Y1 : 
						this.RelOneY = UtilMisc.StringToPositiveInt(val) ;
						return true ;
					case str_rpx_attrs.X2 : 
						this.RelTwoX = UtilMisc.StringToPositiveInt(val) ;
						return true ;
					case str_rpx_attrs.Y2 : 
						this.RelTwoY = UtilMisc.StringToPositiveInt(val) ;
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

		public override bool Valid { get { return true ; } }

		/// <summary>
		/// Point is a struct, so RelOne and RelTwo return copies; change coordinates through the X
		/// and Y setters.
		/// </summary>
		public Point RelOne { get { return _rel_one ; } }
		public int RelOneX { get { return _rel_one.X ; } set { _rel_one.X = value ; } }
		public int RelOneY { get { return _rel_one.Y ; } set { _rel_one.Y = value ; } }
		public Point RelTwo { get { return _rel_two ; } }
		public int RelTwoX { get { return _rel_two.X ; } set { _rel_two.X = value ; } }
		public int RelTwoY { get { return _rel_two.Y ; } set { _rel_two.Y = value ; } }
		/// <summary>
		/// Absolute endpoint is the item position plus the relative offset; for example, AbsX 100
		/// with X1 20 gives AbsOneX 120.
		/// </summary>
		public int AbsOneX { get { return this.AbsX + this.RelOneX ; } }
		public int AbsOneY { get { return this.AbsY + this.RelOneY ; } }
		public int AbsTwoX { get { return this.AbsX + this.RelTwoX ; } }
		public int AbsTwoY { get { return this.AbsY + this.RelTwoY ; } }
	}
}

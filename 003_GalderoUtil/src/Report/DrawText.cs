/*
 * Text control shared by fields and labels: after the base parse, it reads the Style string as
 * CSS-like text to set the font and, when one is given, the background colour.
 */
using System ;
using System.Windows.Forms;
using System.Drawing;

namespace Galdero.Util.Report
{
	public class DrawText : ARDrawItem
	{
		public override void Render( Graphics g )
		{
			try
			{
				base.Render(g) ;
				if ( g == null ) return ;
				this.DrawText(g) ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}

		public override bool Parse()
		{
			try
			{
				bool ok = base.Parse() ;
				Hash h = CssLite.ToHash(this.Style) ;
				// With no style hash, the method returns true whatever the base parse returned.
				if ( h == null ) return true ;

				this.TextFont = CssLite.ToFont(h) ;
				Color col ;
				if ( CssLite.ToBackgroundColor(h,out col) ) BackColor = col ;
				return ok ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return false ; }
		}

		public override bool Valid { get { return true ; } }
	}
}

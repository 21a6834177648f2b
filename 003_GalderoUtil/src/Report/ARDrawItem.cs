/*
 * Base for controls parsed from Control nodes: it turns on background painting and draws any
 * border after the base render, logging failures instead of throwing them.
 */
using System ;
using System.Drawing ;

namespace Galdero.Util.Report
{
	public abstract class ARDrawItem : DrawItem
	{
		public ARDrawItem()
		{
			AutoPaintBackground = true ;
		}

		protected override string RequiredNodeName
		{
			get { return str_rpx_elements.Control ; }
		}

		public override void Render( Graphics g )
		{
			try
			{
				base.Render(g) ;
				if ( HaveBorder ) this.DrawBorder.Render(g) ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}
	}
}

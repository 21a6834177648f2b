/*
 * Item for StyleSheet nodes: Parse always returns false without reading the node, and rendering
 * does only what the base class does.
 */
using System.Xml ;
using System.Drawing ;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for DrawStyleSheet.
	/// </summary>
	public class DrawStyleSheet : DrawItem
	{
		protected override string RequiredNodeName
		{
			get { return str_rpx_elements.StyleSheet ; }
		}

		public override void Render( Graphics g ) { base.Render(g) ; }

		public override bool Parse( XmlNode node ) { return false ; }

		public override bool Valid { get { return true ; } }
	}
}

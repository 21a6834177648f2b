/*
 * Wraps a parsed DrawDoc in a DrawContainer, from one of three sources: a resource name, an RPX
 * string or a loaded XmlDocument. Each method leaves parsing to RpxToDrawDoc and returns null when
 * parsing fails or throws.
 */
using System;
using System.Xml ;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for RpxToDrawContainer.
	/// </summary>
	public class RpxToDrawContainer
	{
		protected RpxToDrawContainer() {}

		public static DrawContainer FromRPX_Resource( AppRoot root , string res )
		{
			try
			{
				DrawDoc dd = RpxToDrawDoc.FromRPX_Resource(root,res) ;
				if ( dd == null ) return null ;

				// A container is built only when RpxToDrawDoc returned a document, never around a
				// failed parse.
				DrawContainer dc = new DrawContainer(dd) ;
				return dc ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return null ; }
		}

		public static DrawContainer FromRPX_String( AppRoot root , string rpx )
		{
			try
			{
				DrawDoc dd = RpxToDrawDoc.FromRPX_String(root,rpx) ;
				if ( dd == null ) return null ;

				DrawContainer dc = new DrawContainer(dd) ;
				return dc ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return null ; }
		}

		public static DrawContainer FromXMLDoc( AppRoot root , XmlDocument doc )
		{
			try
			{
				DrawDoc dd = RpxToDrawDoc.FromXMLDoc(root,doc) ;
				if ( dd == null ) return null ;

				DrawContainer dc = new DrawContainer(dd) ;
				return dc ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return null ; }
		}
	}
}

/*
 * Builds a DrawDoc from an RPX layout by chaining resource name to string, string to XmlDocument,
 * and XmlDocument to DrawDoc.Parse on the root element. Any null input, failed load or failed
 * parse yields null.
 */
using System;
using System.Xml ;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for RpxToDrawDoc.
	/// </summary>
	public class RpxToDrawDoc
	{
		protected RpxToDrawDoc() {}

		public static DrawDoc FromRPX_Resource( AppRoot root , string res )
		{
			// Unlike the other two entry points, this one has no try/catch, so an exception from
			// ResStr reaches the caller.
			if ( root == null ) return null ;
			if ( res == null || res.Length < 1 ) return null ;
			string str = root.ResStr(res) ;
			return RpxToDrawDoc.FromRPX_String(root,str) ;
		}

		public static DrawDoc FromRPX_String( AppRoot root , string rpx )
		{
			try
			{
				if ( root == null ) return null ;
				XmlDocument doc = UtilXml.FromString(rpx) ;
				if ( doc == null ) return null ;
				return RpxToDrawDoc.FromXMLDoc(root,doc) ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return null ; }
		}

		public static DrawDoc FromXMLDoc( AppRoot root , XmlDocument doc )
		{
			try
			{
				if ( root == null ) return null ;
				if ( doc == null ) return null ;

				DrawDoc dd = new DrawDoc() ;
				bool ok = dd.Parse(doc.DocumentElement) ;
				if ( !ok ) return null ;
				return dd ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; return null ; }
		}
	}
}

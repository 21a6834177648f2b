using System;
using System.Data;
using System.IO;
using Galdero.Util;

namespace Galdero.FilmTool.schema {
	/// <summary>
	/// The document's DataSet, its tables and columns read from the embedded schema_ft_10.xsd.
	/// </summary>
	public class schema_ft_10 : DataSet {
		public schema_ft_10 () {
			try	{
				using ( Stream s = typeof ( schema_ft_10 ).Assembly.GetManifestResourceStream ( typeof ( schema_ft_10 ), "schema_ft_10.xsd" ) ) {
					ReadXmlSchema ( s );
				}
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}
	} // class schema_ft_10
} // namespace Galdero.FilmTool.schema

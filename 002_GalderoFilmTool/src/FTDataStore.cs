/*
 * Data store for the film tool's documents. It builds the schema_ft_10 data set under a fixed name
 * and sets a primary key on the common table when the schema lacks one. Only after that does the
 * base class set up the store.
 */
using System;
using System.Data;
using Galdero.Util;
using Galdero.Util.Doc;
using Galdero.FilmTool.schema;

namespace Galdero.FilmTool {
	public class FTDataStore : DataStore {
		public const String _DefaultDSName = "FT10";

		/// <summary>
		/// The as-cast yields null when DS is absent or is not a schema_ft_10.
		/// </summary>
		protected schema_ft_10 DS_FT10 { get { try	{ return ( null == DS ) ? null : DS as schema_ft_10; }	catch ( Exception e ) 
				{ Diag.LogException ( e ); return null; } } }
	
		public FTDataStore ( AppRoot root ) : base ( root ) {}

		public override void CreateDS () {
			try	{
				DS = new schema_ft_10 ();
				DS.DataSetName = _DefaultDSName;
				// The key has to be in place before base.CreateDS runs.
				if ( CommonTable.PrimaryKey == null || CommonTable.PrimaryKey.Length == 0 ) {
					PrimKeyWorkaround ();
				}
				base.CreateDS ();
			}	catch ( Exception e ) {
				Diag.LogException ( e );
			}
		} // CreateDS
	
	
		protected void PrimKeyWorkaround () {
			try	{
				DataColumn[] dca = new DataColumn[1];
				dca[0] = CommonTable.Columns["guid_common_10_primkey"];
				CommonTable.PrimaryKey = dca;
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}
		
	} // class FTDataStore
} // namespace Galdero.FilmTool

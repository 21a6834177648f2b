/*
 * Configuration document that the application loads at startup and saves on exit. Its default
 * location is a fixed file name inside the application directory, and its items live in an
 * FTDataStore.
 */
using System;
using System.IO;
using Galdero.Util;
using Galdero.Util.Doc;

namespace Galdero.FilmTool	{
	public class ConfigDoc : Document {
		public override DocType DocType { get { return DocType.CONFIG; } }

		public ConfigDoc ( AppRoot root ) : base ( root )	{
		}

		protected override IDataStore CreateDataStore ()	{
			return new FTDataStore ( this.Root );
		}

		public override Uri DefaultUnsavedURI () {
			try	{
				String configfile = Root.AppDir;
				configfile = Path.Combine ( configfile, "SFS_config.xml" );
				Uri fileUri = new Uri ( configfile );
				return fileUri;
			}	catch ( Exception e )	{
				Diag.LogException ( e );
				// Returns null instead of throwing when the path cannot be built or parsed as a
				// URI.
				return null;
			}
		}		

		public override void NewDocument () {}
	}
}

/*
 * The user's main working document, saved compressed and backed by an FTDataStore. NewDocument
 * clears any existing data and builds a fresh schema. It then stamps the originator metadata, adds
 * the default breakdown, schedule and show-info items, points the document at its default location
 * and marks it unmodified. The default location is a file in the user's Documents folder, named
 * from a resource string or from "New Document" plus the default extension. If building it throws,
 * a fixed file URI is returned.
 */
using System;
using System.IO;
using Galdero.Util;
using Galdero.Util.Doc;
using Galdero.FilmTool.schema;

namespace Galdero.FilmTool {

	public class UserDoc : Document {
		public override DocType DocType { get { return DocType.USER; } }
		public UserDoc ( AppRoot root ) : base ( root ) {	
			try	{
				this._usecompression = true;
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}
		protected override IDataStore CreateDataStore () { return new FTDataStore ( Root ); }
		public override void NewDocument () {
			try	{
				Diag.LogLine ( "Entered UserDoc.NewDocument()" );
				this.ClearData ();
				// The data set has to exist before metadata and default items can be written into
				// it.
				this.Items.CreateDS ();
				String keytoken = this.Root.GetKeyToken ();
				// A null key token is stored as an empty originator.
				if ( keytoken == null ) { keytoken = ""; }
				this.Items.SetMeta ( "t_10_meta_originator", keytoken, "t_common_10" );
				BDCat.DefaultItems ( this.Items, this.Root );
				SkedUtil.DefaultItem ( this.Items, this.Root );
				ShowInfoUtil.DefaultItems ( this.Items, this.Root );
				this.URI = DefaultUnsavedURI ();
				// Cleared only after the default items are added, so a fresh document starts out
				// unmodified.
				this.Dirty = false;
				Diag.LogLine ( "Exiting UserDoc.NewDocument()" );
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}
		
		public override Uri DefaultUnsavedURI ()	{
			String default_filename, fulldir, filepath;
			UriBuilder ub;
			try	{
				default_filename = Root.ResStr ( "ts_default_filename" );
				if ( null == default_filename || default_filename.Length < 1 )  {
					Diag.LogWarning ( "Cannot find key str_app.ts_default_filename" );
					default_filename = "New Document" + Root.DefaultExt;
				}
				// MyDocuments is the user's Documents folder. Combining it with the file name
				// gives the path that the UriBuilder turns into a file URI.
				fulldir = Environment.GetFolderPath ( Environment.SpecialFolder.MyDocuments );
				filepath = Path.Combine ( fulldir, default_filename );
				ub = new UriBuilder ();
				ub.Scheme = "file";
				ub.Path = filepath;
				return ub.Uri;
			}	catch ( Exception e )	{
				Diag.LogException ( e );
				return new Uri ( "file://loopback/C:/New Show.bfs" );
			}
		}
	} // class UserDoc
} // namespace Galdero.FilmTool

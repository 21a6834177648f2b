/*
 * Template document that is saved compressed and uses an FTDataStore. It has no default file
 * location, and NewDocument does nothing.
 */
using System;
using Galdero.Util;
using Galdero.Util.Doc;

namespace Galdero.FilmTool {
	public class TemplateDoc : Document {
		public override DocType DocType { get { return DocType.TEMPLATE; } }
		public TemplateDoc ( AppRoot root ) : base ( root ) {	
			this._usecompression = true;
		}
		public override Uri DefaultUnsavedURI() { return null; }
		protected override IDataStore CreateDataStore () { return new FTDataStore ( Root ); }
		public override void NewDocument () {}
	}
}

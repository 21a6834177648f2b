/*
 * Builds the film tool's user and config documents for the document manager base class and logs
 * entry and exit. Exceptions are logged and swallowed, so a failed build leaves the field as it
 * was.
 */
using System;
using Galdero.Util;
using Galdero.Util.Doc;

namespace Galdero.FilmTool	{
	public class DocMgr : DocMgrBase {
		public DocMgr ( AppRoot root ) : base ( root ) {}

		public override void InitUserDoc () {
			try	{
				Diag.LogLine ( "Entering DocMgr.InitUserDoc()" );
				_user_doc = new UserDoc ( _root );
				// Each new user document restarts the auto-backup state.
				AutoBackup.Reset ();
				Diag.LogLine ( "Exiting DocMgr.InitUserDoc()" );
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}
		
		public override void InitConfigDoc () {
			try	{
				Diag.LogLine ( "Entering DocMgr.InitConfigDoc()" );
				_config_doc = new ConfigDoc ( _root );
				Diag.LogLine ( "Exiting DocMgr.InitConfigDoc()" );
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}
	} // DocMgr
} // namespace Galdero.FilmTool

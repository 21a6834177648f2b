/*
 * Entry point and application root. Main goes to RunApp, which shows the splash screen, opens the
 * diagnostic log, builds the root, initializes it, and runs the Windows message pump until the
 * main form closes. After the pump exits it clears the config store and saves the config document
 * synchronously, logging a warning if the save fails. Init must wire its objects in a fixed order:
 * the settings and UI subscribe to the config document's store events before the config file is
 * loaded, so the load can reach them. The culture is switched only afterwards, from the loaded
 * setting. A startup exception is logged to the console and trace, together with the loader log
 * for assembly-load errors, and is then passed to FatalErr. The diagnostic file is closed in every
 * case.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Galdero.Util;
using Galdero.Util.Doc;

namespace Galdero.FilmTool {
	public class FTAppRoot : AppRoot {

		public FTAppRoot ( Assembly a ) : base ( a ) {}
		
		public void Init ( String[] args ) {
			try {
				Diag.LogLine ( "Entered FTAppRoot.Init()" );
				_args = args;
				InitHelperClasses ();
				_docmgr = new DocMgr ( this );
				// The config document must exist before Settings and the UI subscribe to its
				// StoreEvents.
				_docmgr.InitConfigDoc ();
				_settings = new Settings ( this );
				_settings.SubscribeToDoc ( _docmgr.ConfigDoc.StoreEvents );
				_winapp = new App_ui ( this );
				_winapp.SubscribeConfigDocLoad ( _docmgr.ConfigDoc.StoreEvents );
				_culture = new AppCulture ( this );
				SyncIO sio = new SyncIO ( this );
				// Loading comes after both subscriptions, so the loaded values reach the settings
				// and the UI.
				sio.Load ( _docmgr.ConfigDoc.StoreEvents, false );
				String cstr = _settings.Get ( "ftset_culture" );
				// The culture is read only after loading, so the saved choice applies. The false
				// argument matches the constructor flag that controls whether the choice is
				// written back to the settings.
				_culture.SafeSwitchCulture ( cstr, false );
				Diag.LogLine ( "Exiting FTAppRoot.Init()" );
			}
			catch ( Exception e ) { Diag.LogException ( e ); throw; }
		}

		/// <summary>
		/// Registers the film tool's helper types with each shared helper class. Init calls this
		/// before any document exists.
		/// </summary>
		public void InitHelperClasses () {
			try {
				CanCutHelper.SetHelperClass ( typeof ( FTCanCutHelper ) );
				CanCopyHelper.SetHelperClass ( typeof ( FTCanCopyHelper ) );
				CanPasteHelper.SetHelperClass ( typeof ( FTCanPasteHelper ) );
				CanRemoveHelper.SetHelperClass ( typeof ( FTCanRemoveHelper ) );
				CanPurgeHelper.SetHelperClass ( typeof ( FTCanPurgeHelper ) );
				DisplayableHelper.SetHelperClass ( typeof ( FTDisplayableHelper ) );
				PasteHelper.SetHelperClass ( typeof ( FTPasteHelper ) );
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}

		protected static void LogStartApp ( String[] args )	{
			try {
				String arrstr = UtilMisc.ArrToCommaString ( args );
				if ( arrstr == null || arrstr.Length < 1 )	{
					Diag.LogLine ( "Starting app..." );
				}	else	{
					Diag.LogLine ( "Starting app with arguments: " + arrstr );
				}
			}	catch ( Exception e ) { Diag.LogException ( e ); }
		}
		
		/// <summary>
		/// Always false, so Main always goes on to RunApp.
		/// </summary>
		public static bool TrialExpired () {
			return false;
		}

		public static void ExpiredMessage () {
			MessageBox.Show (
				"This free preview version has expired. \n" +
				"You can download an updated version from http://downloads.example. \n" + 
				"Thank you for trying our product.",
				"Expired",
				MessageBoxButtons.OK,
				MessageBoxIcon.Information );
		}

		[STAThread]
		public static void Main ( String[] args ) {
			if ( TrialExpired () ) {
				return;
			}
			RunApp ( args );
		}

		protected static void RunApp ( String[] args ) {
			FTAppRoot app = null;
			try {
				Splash.Show ();
				// The diagnostic file opens first, so every later LogLine has a destination. It is
				// closed in the finally block.
				Diag.InitDiagFile ();
				LogStartApp ( args );
				Diag.LogLine ( "Main() entered" );
				Assembly a = Assembly.GetExecutingAssembly ();
				app = new FTAppRoot ( a );
				Diag.LogLine ( "Initializing application root" );
				app.Init ( args );
				Diag.LogLine ( "Starting message pump" );
				Application.Run ( app.Winapp );
				Diag.LogLine ( "Exited message pump" );
				app.DocMgr.ConfigDoc.Items.ClearDS ();
				Diag.LogLine ( "Saving config file" );
				DocStoreEvents dse = app.DocMgr.ConfigDoc.StoreEvents;
				SyncIO sio = new SyncIO ( app );
				// A non-null result from Save is treated as a failed save.
				Hash h = sio.Save ( dse, false, false );
				if ( null != h )	{
					String msg = "Couldn't save config file!  URI: " + dse.DocStore.URI.ToString ();
					Diag.LogWarning ( msg );
				}
				Diag.LogLine ( "Exiting Main()" );
			}	catch ( Exception ex ) {
				// LogBlast writes to the console and trace, so the message survives even if the
				// diagnostic file never opened.
				LogBlast ( ex.Message );
				// Check for particular sort of exception that has info
				// about the dependent assembly
				if ( typeof ( FileLoadException ) == ex.GetType() )	{
					FileLoadException fle = (FileLoadException) ex;
					LogBlast ( "Fusion log:  " + fle.FusionLog );
				}
				if ( typeof ( FileNotFoundException ) == ex.GetType() ) {
					FileNotFoundException fnfe = (FileNotFoundException) ex;
					LogBlast ( "Fusion log:  " + fnfe.FusionLog );
				}
				// app is still null if the failure happened before the root was constructed.
				FatalErr ( app, ex );
			}	finally {
				Diag.CloseDiagFile ();
			}
		} // RunApp
		
		public static void LogBlast ( String msg ) {
			Console.WriteLine ( "Console:  " + msg );
			System.Diagnostics.Trace.WriteLine ( "Trace:  " + msg );
		}


	} // class FTAppRoot
} // namespace Galdero.FilmTool

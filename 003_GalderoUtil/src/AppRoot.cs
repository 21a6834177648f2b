/*
 * Holds application-wide state for one running program: the entry assembly passed to the
 * constructor, the base directory and the start time. It also keeps protected fields that this
 * class never assigns: command-line arguments, document manager, top-level form, settings and
 * culture. Resource keys become strings through Culture, so Culture must be set before ResStr or
 * the path properties are used. EmitBase and ArtFactory are built on first access. Most methods
 * log failures through Diag and return null instead of throwing.
 */
using System;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

namespace Galdero.Util
{
	public class AppRoot
	{

		#region innards

		/// <summary>
		/// Default document extension, returned by the virtual DefaultExt unless a derived class
		/// overrides it.
		/// </summary>
		public const string BfsExt = ".bfs";

		private Assembly _main_assembly = null;				// The entry assembly
		public Assembly MainAssembly { get { return _main_assembly; } }

		/// <summary>
		/// Like ReportsPath and BackupPath, this resolves a resource key to a path under AppDir, so
		/// the location comes from the culture's resource set; it is null when the key has no text.
		/// </summary>
		public string HelpPath 
		{ 
			get 
			{ 
				return AppSubPath("ts_help_file");
			} 
		}

		public string ReportsPath 
		{ 
			get 
			{ 
				return AppSubPath("ts_report_dir");
			} 
		}

		public string BackupPath
		{
			get
			{
				return AppSubPath("ts_backup_dir");
			}
		}

		/// <summary>
		/// The key's localized text is treated as a path relative to AppDir. For example, text
		/// "reports" with AppDir "C:\App\" gives "C:\App\reports", while Path.Combine returns a
		/// rooted text unchanged. Returns null for an empty key, empty text or any exception,
		/// including Culture not yet being assigned.
		/// </summary>
		protected string AppSubPath(string key)
		{
			try
			{
				if (key == null || key.Length < 1) { return null; }

				// Determine path of requested sub-directory
				string subpath = ResStr(key);
				if (subpath == null || subpath.Length < 1) { return null; }

				// All set: Return full path of requested sub-directory
				string p = Path.Combine(AppDir, subpath);
				return p;
			}
			catch (Exception e)
			{
				Diag.LogException(e); 
				return null;
 			}
		}

		private string _appdir = null;						// Full path to app root directory		
		protected string[] _args = null;					// Command-line args to this application

		private EmitBase _emit = null;						// Utility for creating surrogate .NET types (widgets)
		/// <summary>
		/// Created on first access with the fixed DynAssemblyName, then reused for the rest of the
		/// object's life.
		/// </summary>
		public EmitBase Emit
		{
			get
			{
				if (_emit == null) 
				{ 
					_emit = new EmitBase(DynAssemblyName); 
				}
				return _emit;
			}
		}

		public static readonly string DynAssemblyName = "Galdero.Util.Dynamic";

		protected Galdero.Util.Doc.DocMgrBase _docmgr = null;	// Whatever document subsystem we are using...(bfs, xml, etc)
		protected AppBase _winapp = null;					// Top-level winapp form
		protected Settings _settings = null;
		public virtual string DefaultExt { get { return BfsExt; } }

		public string AppDir { get { return _appdir; } }
		public string[] Args { get { return _args; } }

		public Galdero.Util.Doc.DocMgrBase DocMgr { get { return _docmgr; } }
		public AppBase Winapp { get { return _winapp; } }

		protected ArtFactory _art = null;
		public ArtFactory ArtFactory 
		{ 
			get 
			{ 
				if (_art == null) { _art = new ArtFactory(this); }
				return _art;
			}
		}

		private DateTime _starttime = DateTime.Now;
		public Settings Settings { get { return _settings; } }
		public DateTime StartTime { get { return _starttime; } }

		#endregion innards

		public static string FigureAppDir()
		{
			return AppDomain.CurrentDomain.BaseDirectory;
		}

		public AppRoot(Assembly a)
		{
			try
			{
				_starttime = DateTime.Now;
				_main_assembly = a;
				// Exceptions here are only logged, so a failed constructor still yields an object
				// whose AppDir or MainAssembly may be null.
				_appdir = FigureAppDir();
			}
			catch(Exception app_root_e)
			{
				Diag.LogException(app_root_e);
			}
		}

		public TimeSpan Elapsed { get { return DateTime.Now - StartTime; } }

		protected CultureBase _culture = null;
		public CultureBase Culture { get { return _culture; } }

		/// <summary>
		/// Passes straight to Culture.GetString without a null check, so it throws while Culture is
		/// unassigned; the callers in this class catch that or check Culture first.
		/// </summary>
		public string ResStr(string key)
		{
			return Culture.GetString(key);
		}

		/// <summary>
		/// Lets callers pass either a resource key or literal text. When the lookup yields nothing
		/// the key itself is returned, and "" only when the lookup throws.
		/// </summary>
		public string ResStrOrLiteral(string key)
		{
			try
			{
				string res = ResStr(key);
				if (res == null || res.Length < 1) { return key; }
				return res;
			}
			catch(Exception e)
			{				
				Diag.LogException(e);
				return "";
			}
				
		}

		/// <summary>
		/// Searches only the main assembly's modules, case-sensitively and without throwing, so
		/// typestring must be the namespace-qualified name. The first module that knows the type
		/// wins, and a miss is logged as a warning.
		/// </summary>
		public Type StringToType(string typestring)
		{
			try
			{
				if(typestring == null || typestring.Length < 1) { return null; }

				Module[] mods = MainAssembly.GetModules();
				Type t = null;
				foreach(Module m in mods)
				{
					t = m.GetType(typestring, false, false);
					if(t != null) { break; }
				}
				if(t == null) 
				{
					Diag.LogWarning("Can't find type " + typestring);
					return null;
				}
				else
				{
					return t;
				}
			}
			catch(Exception type_e)
			{
				Diag.LogException(type_e);
				return null;
			}
		}

		/// <summary>
		/// Closing the top-level form is the whole shutdown; a null Winapp or a failing Close is
		/// only logged.
		/// </summary>
		public void Shutdown()
		{
			try
			{
				Winapp.Close();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Localized text is shown only when root, its form and its culture exist, the form is not
		/// disposing and all three resource strings are non-empty; any gap drops to the fixed
		/// English text below. Either path calls Shutdown when root is non-null, and e must be
		/// non-null because its Message is read.
		/// </summary>
		public static void FatalErr(AppRoot root, Exception e)
		{
			string kFatalCaption = "ts_fatalerr_caption";
			string kFallbackCaption = "Serious Error Detected";

			string kFatalErrClassA = "ts_err_fatal";
			string kFallbackClassA = "A serious error has occurred.  The application will now shut down.";

			string kFatalSysMsg = "ts_filestatus_sysmsg";
			string kFallbackSysMsg = "System Message:";

			if(root != null && root.Winapp != null && root.Culture != null && root.Winapp.Disposing == false)
			{
				string caption = root.ResStr(kFatalCaption);

				if(caption != null && caption.Length >= 1)
				{
					string msg = root.ResStr(kFatalErrClassA);

					if(msg != null && msg.Length >= 1)
					{
						string sysmsg = root.ResStr(kFatalSysMsg);

						if(sysmsg != null && sysmsg.Length >= 1)
						{
							MessageBoxEx.ShowLiteralErr(msg + 
								UtilMisc.CRLF + sysmsg + "  " + e.Message, caption);
							root.Shutdown();
							return;
						}
					}
				}
			}

			// If we get here, unable to display message using localized version:
			// Fallback on literal (English)
			MessageBoxEx.ShowLiteralErr(
				kFallbackClassA + UtilMisc.CRLF + kFallbackSysMsg + "  " + e.Message, kFallbackCaption);
			if(root != null) { root.Shutdown(); }
		}
		
		/// <summary>
		/// Null when no document manager is assigned or the lookup throws.
		/// </summary>
		public Item FindItem(string guid)
		{
			try
			{
				if(DocMgr == null) { return null; }
				return DocMgr.FindItem(guid);
			}
			catch(Exception fiex)
			{
				Diag.LogException(fiex);
				return null;
			}			
		}

		public Version GetVersion()
		{
			try
			{
				Version v = MainAssembly.GetName().Version;
				return v;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Encodes the entry assembly's public key token as Base64, so an empty token gives an
		/// empty string.
		/// </summary>
		public string GetKeyToken()
		{
			try
			{
				byte[] b = MainAssembly.GetName().GetPublicKeyToken();
				if(b == null) { return null; }
				return System.Convert.ToBase64String(b);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public string GetVersionString()
		{
			try
			{
				Version v = GetVersion();
				return v.ToString();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// The first command-line argument is taken as the document to open at startup. HaveBootDoc
		/// below also rejects an empty first argument, which BootDoc would return as is.
		/// </summary>
		public string BootDoc
		{
			get
			{
				if(Args == null || Args.Length < 1) { return null; }
				string bootdoc = Args[0];
				return bootdoc;
			}
		}

		public bool HaveBootDoc
		{
			get
			{
				if(Args == null || Args.Length < 1) { return false; }
				string bootdoc = Args[0];
				if(bootdoc == null || bootdoc.Length < 1) { return false; }
				return true;
			}
		}
	}
}

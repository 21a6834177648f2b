/*
 * Installer custom action that, on install, finds the application directory from the "Args"
 * context parameter and runs the runtime's ngen.exe over every .exe and .dll found there. Each
 * step is logged with a timestamp to a text file. On uninstall it deletes the .txt files in that
 * directory and the Backup*.?fs files in its Backups subfolder, then tries to remove that
 * subfolder. TargetDir is shared state set by FigureTargetDir, and it must be set before the ngen
 * arguments are built or the log is opened. The log is created on the first Diag call and closed
 * in Install's finally block.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;


namespace Galdero.FilmTool.Install
{

    /// <summary>
    /// Run an NGen on the assemblies in the app directory.  The only purpose
    /// for this is to reduce the startup time for the app.
    /// </summary>
    [RunInstaller(true)]
    public class InstallClass : Installer
    {
        protected const string NgenExe = "ngen.exe";
        protected const string DQ = "\"";

        /// <summary>
        /// Created in TargetDir, or in c:\ when TargetDir is unusable; when it sits in TargetDir,
        /// uninstall's *.txt deletion removes it.
        /// </summary>
        protected const string LogFile = "SOLLAVO_install.txt";

        public const string BackupDir = "Backups";

        public const char CR_char = '\r';
        public const char LF_char = '\n';

        /// <summary>
        /// Fills pbuffer with the runtime's system directory; FigureNgenPath ignores the return
        /// code and uses whatever the buffer holds.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mscoree.dll", SetLastError=false)]
        public static extern int GetCORSystemDirectory(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            System.Text.StringBuilder  pbuffer, 
            int cchBuffer, 
            ref Int32 dwlength);


        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.		
        /// </summary>
        private System.ComponentModel.Container components = null;


        public InstallClass()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                { 
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion



        /// <summary>
        /// This is the action path into our code, called from the Setup's
        /// .install event.  StateSaver is unused in this implementation
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            try
            {
                // On failure TargetDir may still be empty, so this message goes to the log in c:\
                // through the Log fallback.
                if (!FigureTargetDir())
                {
                    Diag("Could not find install dir " + TargetDir);
                    return;
                }

                Diag("Performing custom installation actions");

                // NGen
                this.RunNgen();

                Diag("Exiting");
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a failed ngen run never fails the
                // installation itself.
                Diag(e.Message);
                Diag(e.Source);
                Diag(e.StackTrace);
            }
            finally
            {
                // Runs on every path, including the early return, so the log file is always
                // closed.
                this.CloseLog();
            }
        }

        protected bool FigureTargetDir()
        {
            // Args must name an existing file inside the app directory; for example,
            // "C:\App\Tool.exe" gives TargetDir "C:\App".
            string x = this.Context.Parameters[@"Args"];
            if (!File.Exists(x)) { return false; }
            TargetDir = Path.GetDirectoryName(x);
            if (!Directory.Exists(TargetDir)) { return false; }
            return true;
        }

        protected void RunNgen()
        {
            string results = "";
            Diag("Calling ngen.exe to precompile MSIL to native image");

            string path = this.FigureNgenPath();
            string args = this.FigureNgenArgs();

            Diag("Starting ngen.exe");
            // Flushing before the process starts keeps the earlier entries on disk even if ngen
            // never returns.
            this.FlushLog();

            ProcessStartInfo psi = new ProcessStartInfo(path, args);
            // Redirection requires UseShellExecute to be false; with the default false flag,
            // results stays empty and Diag(results) writes nothing.
            psi.RedirectStandardOutput = _redir_ngen_output;
            psi.UseShellExecute = ! _redir_ngen_output;

            psi.WindowStyle = ProcessWindowStyle.Hidden;

            Process p = new Process();
            p.StartInfo = psi;

            p.Start();
            if (_redir_ngen_output)
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // output pipe.
                results = p.StandardOutput.ReadToEnd();
            }
            p.WaitForExit();

            Diag(results);
            Diag("Done calling ngen.exe");
            this.FlushLog();
        }

        protected string FigureNgenPath()
        {
            StringBuilder sb = new StringBuilder(1024);
            int length = 1024;

            GetCORSystemDirectory(sb, sb.Capacity, ref length);

            string path = Path.Combine(sb.ToString(), NgenExe);

            Diag("Path to ngen.exe:  " + path);

            return path;
        }


        protected bool NgenExcludeFile(string file)
        {
            if (file == null || file.Length < 1) { return true; }
            // Any path containing this substring is left out of the ngen argument list.
            if (file.IndexOf("UltraWinTabControl") >= 0) { return true; }
            return false;
        }

        protected string FigureNgenArg(string file)
        {
            if (file == null || file.Length < 1) { return ""; }
            if (NgenExcludeFile(file)) { return ""; }

            // GetFiles yields full paths for a rooted TargetDir, and Path.Combine returns a rooted
            // second argument unchanged, so the path is not doubled; quoting keeps paths with
            // spaces intact.
            string path = Path.Combine(this.TargetDir, file);
            string s = DQ + path + DQ;
            return s;
        }

        protected string FigureNgenArgs(string pattern)
        {
            string[] files = Directory.GetFiles(this.TargetDir, pattern);
            if (files == null || files.Length < 1) { return ""; }
            StringBuilder sb = new StringBuilder();

            foreach (string file in files)
            {
                // An excluded file adds an empty string but still a separator; for example, A.exe
                // and B.dll give "\"C:\App\A.exe\" \"C:\App\B.dll\" ".
                sb.Append(this.FigureNgenArg(file));
                sb.Append(" ");
            }

            return sb.ToString();
        }

        protected string FigureNgenArgs()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.FigureNgenArgs(@"*.exe"));
            sb.Append(" ");
            sb.Append(this.FigureNgenArgs(@"*.dll"));
            string ss = sb.ToString();
            Diag("Args to ngen.exe:  " + ss);
            return ss;
        }

        protected TextWriter Log
        {
            get
            {
                // Opened lazily, and any earlier file of the same name is deleted, so each run
                // starts a fresh log.
                if (this._log == null)
                {
                    string dir = this.TargetDir;
                    if (dir == null || dir.Length < 1 || !Directory.Exists(dir))
                    {
                        dir = @"c:\";
                    }

                    string fname = Path.Combine(dir, LogFile);

                    if (File.Exists(fname))
                    {
                        File.Delete(fname);
                    }

                    _log = File.CreateText(fname);
                }
                return _log;
            }
            set
            {
                _log = value;
            }
        }

        /// <summary>
        /// Reads the field rather than Log, so CloseLog and FlushLog never create a log file just
        /// to close or flush it.
        /// </summary>
        protected bool HaveLog { get { return _log != null; } }

        protected void CloseLog()
        {
            if (!this.HaveLog) { return; }
            this.FlushLog();
            this.Log.Close();
            // Clearing the field means a later Diag would create the file again, deleting the one
            // just written.
            this.Log = null;
        }

        protected void FlushLog()
        {
            if (!this.HaveLog) { return; }
            this.Log.Flush();
        }

        public void Diag(string message)
        {
            // Null or empty messages are dropped, so the log is not opened for them.
            if (message == null || message.Length < 1) { return; }
            message = DateTime.Now.ToString(TimeFormat) + "\t" + message;

            // Write the string to the file.
            this.Log.WriteLine(message);
        }

        /// <summary>
        /// Day, abbreviated month and 24-hour time with five fractional-second digits.
        /// </summary>
        protected const string TimeFormat = @"dd MMM HH:mm:ss.fffff";





        // *******************************************************************
        // Uninstall
        // *******************************************************************
        protected void DeleteTargetDirPattern(string pattern)
        {
            this.DeletePattern(this.TargetDir, pattern);
        }

        protected void DeletePattern(string dir, string pattern)
        {
            this.DeletePattern(dir, pattern, false);
        }



        /// <summary>
        /// Deletes files in dir matching pattern, without recursing, and optionally removes dir;
        /// all errors are swallowed, so uninstall carries on.
        /// </summary>
        protected void DeletePattern(string dir, string pattern, bool deldir)
        {
            try
            {
                if (dir == null || dir.Length < 1) { return; }
                if (pattern == null || pattern.Length < 1) { return; }

                string[] files = Directory.GetFiles(dir, pattern);
                if (files == null || files.Length < 1) { return; }

                foreach (string file in files)
                {
                    File.Delete(file);
                }

                if (deldir)
                {
                    // Rescans first and removes the directory only when no matching file remains;
                    // if other files are present, Directory.Delete throws and the catch below
                    // ignores it.
                    files = Directory.GetFiles(dir, pattern);
                    if (files != null && files.Length > 0) { return; }
                    Directory.Delete(dir);
                }
            }
            catch { }
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            try
            {
                if (!FigureTargetDir()) { return; }
                // Removes the install log along with any other text files in the app directory.
                this.DeleteTargetDirPattern(@"*.txt");

                string dir = Path.Combine(this.TargetDir, BackupDir);
                // The ? matches exactly one character before "fs".
                this.DeletePattern(dir, @"Backup*.?fs", true);
            }
            catch { }
        }











        protected System.IO.TextWriter _log = null;
        protected string TargetDir = "";
        /// <summary>
        /// Defaults to false, so ngen runs through the shell and its output is not captured.
        /// </summary>
        protected bool _redir_ngen_output = false;
            
    }
}

using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Configuration.Install;
using Galdero.FilmTool;
using Galdero.FilmTool.Designer;
using Galdero.FilmTool.Install;
using Galdero.Util;
using Galdero.Util.Console;
using Galdero.Util.Designer;
using Xunit;

namespace FilmTool.Tests
{
	// View > Language, Help > Contents and About, the resx generator and the installer actions.
	public class LanguageHelpInstallTests : IDisposable
	{
		readonly TempDir _tmp = new TempDir();

		public void Dispose() { _tmp.Dispose(); }

		// View > Language > French switches the UI culture, rebuilds the menus with the neutral strings (no French set
		// ships), keeps the schedule on show bound (its name stays and the show stays clean) and saves ftset_culture,
		// which the next start applies.
		[Fact]
		public void LanguageMenuSwitchesTheCultureAndTheNextStartKeepsIt()
		{
			CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
			File.Delete(AppStart.Config);
			FTAppRoot app = AppStart.Start();
			try
			{
				Menu before = app.Winapp.Menu;
				AppStart.Click(app, "ts_menu_view_lang_fr");
				Assert.Equal("fr", app.Culture.RFC1766);
				Assert.Equal("fr", Thread.CurrentThread.CurrentUICulture.Name);
				Assert.Equal("fr", app.Settings.Get("ftset_culture"));
				Assert.NotSame(before, app.Winapp.Menu);
				Assert.Equal("&File", app.Winapp.Menu.MenuItems[0].Text);

				Assert.Equal(app.ResStr("fts_schedule_defname"), AppStart.Pane<SkedTab>(app).DesCtrl._TB_SCHEDNAME.Text);
				app.Winapp.ValidateChildren();
				Assert.False(app.DocMgr.UserDoc.Dirty);

				// saved at exit as RunApp does
				Assert.Null(new Galdero.Util.Doc.SyncIO(app).Save(app.DocMgr.ConfigDoc.StoreEvents, false, false));
				AppStart.Stop(app);
				Thread.CurrentThread.CurrentUICulture = ui;
				app = AppStart.Start();
				Assert.Equal("fr", app.Culture.RFC1766);
				Assert.Equal("fr", Thread.CurrentThread.CurrentUICulture.Name);
			}
			finally { AppStart.Stop(app); File.Delete(AppStart.Config); }
		}

		// Help > Contents hands the shipped help file to the help viewer ($MONO_HELP_VIEWER); without the file it shows
		// the no-help-file message instead.
		[Fact]
		public void HelpContentsOpensTheShippedHelpFileOrSaysItIsMissing()
		{
			// The viewer writes the name it is given to a file of its own, moved into place whole.
			string viewer = _tmp.File("viewer.sh"), seen = _tmp.File("seen");
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > '" + seen + ".part' && mv '" + seen + ".part' '" + seen + "'\n");
			Process.Start("chmod", "+x " + viewer).WaitForExit();
			string oldviewer = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			FTAppRoot app = AppStart.Start();
			string help = app.HelpPath;
			try
			{
				Assert.EndsWith("help/FilmTool.html", help);
				AppStart.Click(app, "ts_menu_helpcontents");
				for (int i = 0; i < 100 && !File.Exists(seen); i++) Thread.Sleep(100);
				Assert.Equal(help, File.ReadAllText(seen).Trim());

				File.Move(help, help + ".away");
				string msg = null;
				using (AppStart.Answer(f => { msg = ((designer_err_dialog)f)._TEXTBOX.Text; return DialogResult.OK; }))
					AppStart.Click(app, "ts_menu_helpcontents");
				Assert.Equal(string.Format(app.ResStr("ts_no_help_file"), help), msg);
				Assert.Contains(help, msg);
			}
			finally
			{
				if (File.Exists(help + ".away")) File.Move(help + ".away", help);
				AppStart.Stop(app);
				Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", oldviewer);
			}
		}

		// Help > About shows the box with the program's version, and the version and Close button inside it.
		[Fact]
		public void AboutShowsTheProgramVersion()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				string version = null;
				int height = 0, bottom = 0;
				using (AppStart.Answer(f => {
					designer_helpabout ha = (designer_helpabout)f;
					version = ha._VERSION.Text;
					height = ha.ClientSize.Height;
					bottom = Math.Max(ha._VERSION.Bottom, ha._CLOSE.Bottom);
					return DialogResult.OK;
				}))
					AppStart.Click(app, "ts_menu_helpabout");
				Assert.Equal("1.0.0.0", version);
				Assert.InRange(bottom, 1, height);
			}
			finally { AppStart.Stop(app); }
		}

		// ResxGen builds a resx from a text file, appends an image with /a, merges resx files by pattern and answers a
		// bad switch with its usage and -1.
		[Fact]
		public void ResxGenBuildsAppendsMergesAndReportsBadSwitches()
		{
			string dir = _tmp.Dir;
			TextWriter oldlog = Diag.ConsoleOut, oldout = Console.Out;
			StringWriter console = new StringWriter();
			Console.SetOut(console);
			try
			{
				string txt = Path.Combine(dir, "note.txt"), png = Path.Combine(dir, "red.png");
				string part = Path.Combine(dir, "part1.resx"), merged = Path.Combine(dir, "merged.resx");
				File.WriteAllText(txt, "Hello");
				using (Bitmap b = new Bitmap(4, 4)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);

				Assert.Equal(0, ResxGen.Launch(new[] { "/t:" + txt, "/n:ts_note", "/o:" + part }));
				Assert.Equal(0, ResxGen.Launch(new[] { "/i:" + png, "/n:red.png", "/o:" + part, "/a" }));
				Assert.Equal(0, ResxGen.Launch(new[] { "/r:" + Path.Combine(dir, "part*.resx"), "/o:" + merged }));
				Hashtable h = new Hashtable();
				using (ResXResourceReader r = new ResXResourceReader(merged))
					foreach (DictionaryEntry e in r) h[e.Key] = e.Value;
				Assert.Equal("Hello", h["ts_note"]);
				Assert.Equal(4, ((Bitmap)h["red.png"]).Width);

				Assert.Equal(-1, ResxGen.Launch(new[] { "/x:oops", "/o:" + merged }));
				Assert.Contains("Invalid switch: \"x:oops\"", console.ToString());
				Assert.Contains("Usage:", console.ToString());
			}
			finally { Console.SetOut(oldout); Diag.ConsoleOut = oldlog; }
		}

		// The install action hands ngen.exe (the stand-in in stubs/ngen, found on PATH) every exe and dll of the folder
		// named by Args but the tab control, and its log runs to the end.
		[Fact]
		public void InstallRunsNgenOnTheProgramFilesAndLogsThem()
		{
			string dir = _tmp.Dir;
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "FilmTool.sln"))) root = Path.GetDirectoryName(root);
			string oldpath = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs/ngen") + ":" + oldpath);
			try
			{
				foreach (string f in new[] { "Prog.exe", "Lib.dll", "Infragistics.UltraWinTabControl.dll", "notes.txt" })
					File.WriteAllText(Path.Combine(dir, f), "");
				InstallClass ic = new InstallClass();
				ic.Context = new InstallContext();
				ic.Context.Parameters["Args"] = Path.Combine(dir, "Prog.exe");
				ic.Install(new Hashtable());

				string log = File.ReadAllText(Path.Combine(dir, "SOLLAVO_install.txt"));
				Assert.Contains("\"" + Path.Combine(dir, "Prog.exe") + "\"", log);
				Assert.Contains("\"" + Path.Combine(dir, "Lib.dll") + "\"", log);
				Assert.DoesNotContain("UltraWinTabControl", log);
				Assert.DoesNotContain("notes.txt", log);
				Assert.Contains("Done calling ngen.exe", log);
				Assert.EndsWith("Exiting", log.Trim());
			}
			finally { Environment.SetEnvironmentVariable("PATH", oldpath); }
		}

		// The uninstall action removes the folder's text files and the Backup*.?fs files in Backups, nothing else.
		[Fact]
		public void UninstallRemovesTextFilesAndBackups()
		{
			string dir = _tmp.Dir;
			string bak = Path.Combine(dir, "Backups");
			Directory.CreateDirectory(bak);
			foreach (string f in new[] { "Prog.exe", "SFS_log.txt", "SOLLAVO_install.txt", "Backups/Backup 1 (Show) 0712 14-Dec-2026.bfs", "Backups/Keep.bfs" })
				File.WriteAllText(Path.Combine(dir, f), "");
			InstallClass ic = new InstallClass();
			ic.Context = new InstallContext();
			ic.Context.Parameters["Args"] = Path.Combine(dir, "Prog.exe");
			ic.Uninstall(new Hashtable());

			Assert.Empty(Directory.GetFiles(dir, "*.txt"));
			Assert.True(File.Exists(Path.Combine(dir, "Prog.exe")));
			Assert.Equal(new[] { Path.Combine(bak, "Keep.bfs") }, Directory.GetFiles(bak));
		}
	}
}

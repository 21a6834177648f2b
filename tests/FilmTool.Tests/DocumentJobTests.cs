/*
 * Drives the started program's File menu jobs and Help > Registration. Each test starts its own
 * app through AppStart and stops it in a finally block. Show first writes a real gzip-compressed
 * show into the test's temp folder, using a throwaway app. Dialogs are answered by AppStart.Answer
 * callbacks that record what each dialog displayed into said, so assertions can count the dialogs
 * and inspect them in order. Schedule and Rename read and write the first schedule item's name,
 * which is how a test tells which show is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Galdero.Compress.GZip;
using Galdero.FilmTool;
using Galdero.FilmTool.Designer;
using Galdero.Util;
using Galdero.Util.Designer;
using Galdero.Util.Doc;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace FilmTool.Tests
{
	// The File menu's jobs (and Help > Registration) on the started program: the menu items are
	// clicked as a user would, and every dialog they open is answered.
	public class DocumentJobTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own temp folder and an
		/// empty said list; Dispose deletes the folder with everything written into it.
		/// </summary>
		readonly TempDir dir = new TempDir();
		readonly List<string> said = new List<string>();

		public void Dispose() { dir.Dispose(); }

		// A show file as the program writes one: its user document's store, gzip-compressed.
		string Show(string name)
		{
			string path = dir.File(name + ".bfs");
			FTAppRoot app = AppStart.Start();
			try
			{
				// The schedule is renamed before the store is rewritten, so Show("Tryout") yields
				// a file whose schedule reads "Tryout Schedule", the value tests check after
				// loading it.
				Rename(app, name + " Schedule");
				DocStoreEvents de = app.DocMgr.UserDoc.StoreEvents;
				de.DocStore.ClearData();
				de.DocStore.NewDocument();
				de.PreSaveEvent();
				// The XML is compressed only after PreSaveEvent has run on the store.
				GzipHelper.GzipFile(de.DocStore.XMLDoc, path);
			}
			finally { AppStart.Stop(app); }
			// The app is already stopped when the path is returned, so a test that opens the file
			// does so from a separate app.
			return path;
		}

		/// <summary>
		/// Schedule and Rename both go through the first GUID that FindItems_ByTable returns for
		/// ft_schedule_10, so they always address the same row.
		/// </summary>
		static string ScheduleGuid(FTAppRoot app) { return (string)app.DocMgr.UserDoc.Items.FindItems_ByTable("ft_schedule_10")[0]; }
		static string Schedule(FTAppRoot app) { return app.DocMgr.UserDoc.Items.GetItem(ScheduleGuid(app)).GetStringAttr("ft_schedule_10", "ft_schedule_10_name"); }
		/// <summary>
		/// The failed-save and backup tests later assert that the document is still dirty after
		/// this rename.
		/// </summary>
		static void Rename(FTAppRoot app, string name) { app.DocMgr.UserDoc.Items.SetAttr(ScheduleGuid(app), "ft_schedule_10", "ft_schedule_10_name", name); }

		// What a dialog shows: its type, a message box's message and every control's text.
		static string Said(Form f) { return f.GetType().Name + ":" + Texts(f); }
		/// <summary>
		/// Walks the control tree depth first. Each control contributes its private msgbox_text
		/// field when its type has one, then its Text, so a message box adds its message; a control
		/// without the field adds an empty string before its text.
		/// </summary>
		static string Texts(Control c)
		{
			FieldInfo msg = c.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			string s = (msg == null ? "" : (string)msg.GetValue(c)) + " " + c.Text;
			foreach (Control k in c.Controls)
				s += " " + Texts(k);
			return s;
		}

		/// <summary>
		/// Sums Rows.Count of every UltraGrid anywhere under c, nested ones included; zero means no
		/// grid shows a row, or there is no grid.
		/// </summary>
		static int GridRows(Control c)
		{
			int n = c is UltraGrid ? ((UltraGrid)c).Rows.Count : 0;
			foreach (Control k in c.Controls)
				n += GridRows(k);
			return n;
		}

		// The README's start names the show relative to the program's folder.
		[Fact]
		public void StartOpensTheShowNamedOnTheCommandLine()
		{
			string show = Show("Tryout"), cwd = Environment.CurrentDirectory;
			// While the working directory is the show's folder, the file is named by a path that
			// climbs out of that folder and back in, for example ../folder/Tryout.bfs.
			Environment.CurrentDirectory = Path.GetDirectoryName(show);
			FTAppRoot app = AppStart.Start(Path.Combine("..", Path.GetFileName(Environment.CurrentDirectory), Path.GetFileName(show)));
			// The working directory is restored right after the start, so the rest of the test
			// sees the original one.
			Environment.CurrentDirectory = cwd;
			try
			{
				Assert.Equal("Tryout Schedule", Schedule(app));
				Assert.False(app.DocMgr.UserDoc.Dirty);
				Assert.Equal("FilmTool - Tryout", app.Winapp.Text);
				// The recent-file setting holds the full path, not the relative name given on the
				// command line.
				Assert.Equal(show, app.Settings.Get("ftset_mru1"));
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void StartWithAFileThatIsNoShowReportsItAndGivesABlankShow()
		{
			string bad = dir.File("Bad.bfs");
			File.WriteAllText(bad, "not a show");
			FTAppRoot app;
			// Every dialog raised during startup is recorded and dismissed with OK; exactly one,
			// the error dialog, is expected.
			using (AppStart.Answer(f => { said.Add(Said(f)); return DialogResult.OK; }))
				app = AppStart.Start(bad);
			try
			{
				Assert.StartsWith("designer_err_dialog:", Assert.Single(said));
				Assert.Contains(app.ResStr("fts_invalidfile_generic"), said[0]);
				Assert.Equal(app.ResStr("fts_schedule_defname"), Schedule(app));
				// The load failed, so the document keeps its default unsaved URI instead of
				// pointing at Bad.bfs.
				Assert.Equal(app.DocMgr.UserDoc.DefaultUnsavedURI(), app.DocMgr.UserDoc.URI);
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void NewAsksAboutChangesThenGivesABlankShow()
		{
			FTAppRoot app = AppStart.Start(Show("Tryout"));
			try
			{
				Rename(app, "Changed");
				// Answering No discards the rename. The prompt names the show by its file name,
				// Tryout, not by its schedule name.
				using (AppStart.Answer(f => { said.Add(Said(f)); return DialogResult.No; }))
					AppStart.Click(app, "ts_menu_filenewdoc");
				Assert.Contains("Do you want to save the changes to \"Tryout\"?", Assert.Single(said));
				IDataStore items = app.DocMgr.UserDoc.Items;
				Assert.Equal(app.ResStr("fts_schedule_defname"), Schedule(app));
				// A blank show is seeded with as many ft_bdcat_10 rows as
				// BDCat.DefaultBDCategories returns, plus the ft_10_show_title meta entry.
				Assert.Equal(BDCat.DefaultBDCategories(app).Length, items.TableCount("ft_bdcat_10"));
				Assert.True(items.HasMeta("ft_10_show_title", "ft_showinfo_10"));
				Assert.False(app.DocMgr.UserDoc.Dirty);
				Assert.Equal("FilmTool - New Show", app.Winapp.Text);
			}
			finally { AppStart.Stop(app); }
		}

		// The open dialog's Open button runs FileOk on the chosen name.
		static bool OpenButton(FTAppRoot app, string file)
		{
			// No file picker is shown: FileOk is called directly with a null sender and only
			// FileName set. The result is true when FileOk leaves Cancel false, that is, when the
			// file was accepted.
			Hash dlgparams = new Hash();
			dlgparams.SafeSetStr("FileName", file);
			CancelEventArgs cea = new CancelEventArgs();
			new FTOpenFileDialog(app, dlgparams).FileOk(null, cea);
			return !cea.Cancel;
		}

		[Fact]
		public void OpenLoadsAShowAndReportsAFileThatIsNone()
		{
			string show = Show("Tryout");
			string bad = dir.File("Bad.bfs");
			File.WriteAllText(bad, "not a show");
			FTAppRoot app = AppStart.Start();
			try
			{
				Assert.True(OpenButton(app, show));
				Assert.Equal("Tryout Schedule", Schedule(app));
				Assert.Equal("FilmTool - Tryout", app.Winapp.Text);
				Assert.Equal(show, app.Settings.Get("ftset_mru1"));

				// A file that fails to load cancels the OK and raises one error dialog. It leaves
				// the open Tryout show, its title and its clean state as they were.
				using (AppStart.Answer(f => { said.Add(Said(f)); return DialogResult.OK; }))
					Assert.False(OpenButton(app, bad));
				Assert.StartsWith("designer_err_dialog:", Assert.Single(said));
				Assert.Contains(app.ResStr("fts_invalidfile_generic"), said[0]);
				Assert.Equal("Tryout Schedule", Schedule(app));
				Assert.Equal("FilmTool - Tryout", app.Winapp.Text);
				Assert.False(app.DocMgr.UserDoc.Dirty);
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void RecentFilesFollowWhatWasOpenedAndDropAVanishedFile()
		{
			string tryout = Show("Tryout");
			string second = Show("Second");
			FTAppRoot app = AppStart.Start(tryout);
			try
			{
				Assert.True(OpenButton(app, second));
				// Choosing the "&2 Tryout" entry after opening Second moves Tryout back to
				// ftset_mru1 and pushes Second to ftset_mru2.
				AppStart.Click(app, "&2 Tryout");
				Assert.Equal("Tryout Schedule", Schedule(app));
				Assert.Equal(tryout, app.Settings.Get("ftset_mru1"));
				Assert.Equal(second, app.Settings.Get("ftset_mru2"));

				// The vanished file is reported, dropped and the menu rebuilt; the open dialog follows.
				File.Delete(second);
				// Two dialogs are expected: the missing-file error, answered OK, then the open
				// dialog, answered Cancel so that nothing else loads.
				using (AppStart.Answer(f => { said.Add(Said(f)); return f is designer_err_dialog ? DialogResult.OK : DialogResult.Cancel; }))
					AppStart.Click(app, "&2 Second");
				Assert.Equal(2, said.Count);
				Assert.Contains(app.ResStr("fts_file_dne"), said[0]);
				// The vanished file's slot is emptied, and the rebuilt menu keeps Tryout as its
				// first entry.
				Assert.Equal("", app.Settings.Get("ftset_mru2"));
				Assert.Null(AppStart.FindMenu(app.Winapp.Menu, "&2 Second"));
				Assert.NotNull(AppStart.FindMenu(app.Winapp.Menu, "&1 Tryout"));
				Assert.Equal("Tryout Schedule", Schedule(app));
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void SaveMeetsTheLicenceAndWritesNothing()
		{
			string show = Show("Tryout");
			// These bytes later show that the refused save left the file as it was.
			byte[] before = File.ReadAllBytes(show);
			FTAppRoot app = AppStart.Start(show);
			try
			{
				Rename(app, "Changed");
				using (AppStart.Answer(f => { said.Add(Said(f)); return DialogResult.OK; }))
					AppStart.Click(app, "ts_menu_filesave");
				// The only dialog is the registration info dialog. Save stops there, so the file
				// is unchanged and the document stays dirty.
				Assert.StartsWith("designer_reginfo:", Assert.Single(said));
				Assert.Equal(before, File.ReadAllBytes(show));
				Assert.True(app.DocMgr.UserDoc.Dirty);

				// Past that gate the store itself refuses to write a compressed show without a licence.
				string other = dir.File("Other.bfs");
				// Calling SaveHelper directly skips the menu's licence dialog. The refusal comes
				// back in the returned Hash under ts_filestatus_sysmsg, and Other.bfs is never
				// created.
				Hash h = SaveHelper.SaveWithErrDialog(app, other, true);
				Assert.Equal(app.ResStr("ts_reg_op_disabled"), h.SafeGetStr("ts_filestatus_sysmsg"));
				Assert.False(File.Exists(other));
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void SaveAsMeetsTheLicenceBeforeAnySaveDialog()
		{
			FTAppRoot app = AppStart.Start(Show("Tryout"));
			try
			{
				using (AppStart.Answer(f => { said.Add(Said(f)); return DialogResult.OK; }))
					AppStart.Click(app, "ts_menu_filesaveas");
				Assert.StartsWith("designer_reginfo:", Assert.Single(said));
				// The temp folder still holds only Tryout.bfs, so nothing was written after the
				// registration dialog.
				Assert.Single(Directory.GetFiles(dir.Dir));
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void CloseEmptiesTheViews()
		{
			FTAppRoot app = AppStart.Start(Show("Tryout"));
			try
			{
				// Loading the show fills at least one grid, so the zero after Close shows the
				// views were emptied rather than empty from the start.
				Assert.True(GridRows(app.Winapp) > 0);
				using (AppStart.Answer(f => { said.Add(Said(f)); return DialogResult.Cancel; }))
					AppStart.Click(app, "ts_menu_fileclose");
				// Closing a show with no changes raises no dialog at all.
				Assert.Empty(said);
				Assert.True(app.DocMgr.UserDoc.Empty);
				Assert.Equal(0, GridRows(app.Winapp));
				// With no document open, the title loses its " - name" suffix.
				Assert.Equal("FilmTool", app.Winapp.Text);
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void ExitAsksAboutChangesAndCloses()
		{
			FTAppRoot app = AppStart.Start(Show("Tryout"));
			try
			{
				Rename(app, "Changed");
				// The first dialog (said.Count is 1 once it is added) is answered Cancel, which
				// keeps the window open. The second is answered No, discarding the rename, so the
				// exit completes.
				using (AppStart.Answer(f => { said.Add(Said(f)); return said.Count == 1 ? DialogResult.Cancel : DialogResult.No; }))
				{
					AppStart.Click(app, "ts_menu_fileexit");
					Assert.True(app.Winapp.Visible);
					AppStart.Click(app, "ts_menu_fileexit");
				}
				Assert.True(app.Winapp.IsDisposed);
				Assert.Equal(2, said.Count);
				Assert.Contains("Do you want to save the changes to \"Tryout\"?", said[0]);
				// The prompt offers Yes and Cancel alongside the No used here.
				Assert.Contains("Yes", said[0]);
				Assert.Contains("Cancel", said[0]);
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void AutoBackupRunsOnItsIntervalUpToTheLicence()
		{
			FTAppRoot app = AppStart.Start(Show("Tryout"));
			try
			{
				AutoBackup ab = app.DocMgr.AutoBackup;
				// The private timer is read by reflection. Its Interval is in milliseconds, so an
				// IntervalMin of 10 gives 10 * 60 * 1000 = 600000.
				System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)typeof(AutoBackup).GetField("_timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ab);
				Assert.Equal(10, ab.IntervalMin);
				Assert.True(timer.Enabled);
				Assert.Equal(10 * 60 * 1000, timer.Interval);

				Rename(app, "Changed");
				Uri uri = app.DocMgr.UserDoc.URI;
				string[] backups = Directory.GetFiles(app.BackupPath);
				// Invoking the protected OnTick raises Tick at once instead of waiting ten
				// minutes.
				typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });

				MainStatusBar status = AppStart.Find<MainStatusBar>(app.Winapp);
				Assert.Equal(app.ResStr("ts_status_autobackup"), status.Panels[0].Text);
				// After the tick, the backup folder lists the same files as before, and the URI
				// and the dirty flag are unchanged.
				Assert.Equal(backups, Directory.GetFiles(app.BackupPath));
				Assert.Equal(uri, app.DocMgr.UserDoc.URI);
				Assert.True(app.DocMgr.UserDoc.Dirty);
			}
			finally { AppStart.Stop(app); }
		}

		/// <summary>
		/// Exists only to reach RegApp's protected static FindKeyFileInDir; its private constructor
		/// is never called.
		/// </summary>
		class KeySearch : RegApp
		{
			KeySearch() : base(null) {}
			public static string Find(string path) { return FindKeyFileInDir(path); }
		}

		[Fact]
		public void RegistrationShowsTheLicenceStateRefusesAMadeUpKeyAndGivesThePurchaseAddress()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				string state = null;
				bool keyfile = false;
				// Runs for each dialog the registration flow opens. On the first registration
				// dialog it captures the user info and queues a Purchase click with BeginInvoke,
				// so the click runs after the callback has returned. The message box that follows
				// is recorded and answered OK. Once one dialog is recorded, a Register click is
				// queued, and the key-file dialog it opens is recorded and cancelled. The
				// registration dialog gets None until two dialogs are recorded, then OK.
				using (AppStart.Answer(f =>
				{
					designer_reginfo reg = f as designer_reginfo;
					if (reg == null)
					{
						said.Add(Said(f));
						return said.Count == 1 ? DialogResult.OK : DialogResult.Cancel;
					}
					if (state == null)
					{
						state = reg._TB_USERINFO.Text;
						reg.BeginInvoke(new MethodInvoker(reg._BTN_PURCHASE.PerformClick));
					}
					else if (said.Count == 1 && !keyfile)
					{
						keyfile = true;
						reg.BeginInvoke(new MethodInvoker(reg._BTN_REGISTER.PerformClick));
					}
					return said.Count == 2 ? DialogResult.OK : DialogResult.None;
				}))
					AppStart.Click(app, "ts_menu_helpregister");
				// Without a licence, the dialog shows the trimmed ts_reg_noreg_msg text.
				Assert.Equal(app.ResStr("ts_reg_noreg_msg").Trim(), state);
				Assert.Equal(2, said.Count);
				Assert.Contains("To purchase, please visit http://vendor.example/purchase_link.htm.", said[0]);
				// the Key File button's dialog, titled and filtered for key files
				Assert.Contains("Open Key File", said[1]);
				Assert.Contains("Key Files (GalderoKeyFile*.txt)", said[1]);

				string key = dir.File("GalderoKeyFile_tryout.txt");
				// A file named to the key-file pattern is found in the folder, but its made-up key
				// block fails background registration and leaves ftset_regcookie empty.
				File.WriteAllText(key, "<GalderoKeyBlock>" + Convert.ToBase64String(new byte[300]) + "</GalderoKeyBlock>");
				Assert.Equal(key, KeySearch.Find(dir.Dir));
				Assert.False(RegApp.AttemptBackgroundReg(app, dir.Dir));
				Assert.True(string.IsNullOrEmpty(app.Settings.Get("ftset_regcookie")));
			}
			finally { AppStart.Stop(app); }
		}

		[Fact]
		public void PublishShowsItsNotice()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				using (AppStart.Answer(f => { said.Add(Said(f)); return DialogResult.OK; }))
					AppStart.Click(app, "ts_menu_filepublish");
				// Publish only raises the not-implemented notice, which names ft_file_publish.
				Assert.StartsWith("designer_notimpl:", Assert.Single(said));
				Assert.Contains("ft_file_publish", said[0]);
			}
			finally { AppStart.Stop(app); }
		}
	}
}

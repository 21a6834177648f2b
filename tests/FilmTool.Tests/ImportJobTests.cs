/*
 * Runs the script, highlight and budget-exchange importers, the Excel export of the breakdown list
 * and the debug commands, each on input files written into a per-test temp folder. A test writes
 * its text with Input, builds the file choice with Choice and runs the dialog's OK handling
 * through Pick. It then reads the store back through Sheets and Bdis, which turn sheets and
 * breakdown items into sorted strings that can be compared whole. Most tests start the full
 * program through AppStart and stop it in a finally block. The parser tests only build and
 * initialise an FTAppRoot through Root.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.FilmTool.ScriptImport;
using Galdero.Util;
using Galdero.Util.Rtf;
using Xunit;

namespace FilmTool.Tests
{
	// Jobs 13-15, 18 and 85-87: script, highlight and budget exchange import, Excel export and the
	// debug commands, through the dialogs' own file handling and the program's commands.
	public class ImportJobTests : IDisposable
	{
		/// <summary>
		/// The colour table's first entry is empty, so \highlightN in Highlighted picks the Nth
		/// colour after it, e.g. 2 is pure red and 6 is 220,220,220. The stylesheet numbers are the
		/// \sN codes Screenplay uses for its paragraphs.
		/// </summary>
		const string Styles = "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fmodern Courier;}}\n{\\colortbl;\\red0\\green0\\blue0;\\red255\\green0\\blue0;"
			+ "\\red0\\green128\\blue0;\\red238\\green130\\blue238;\\red255\\green255\\blue0;\\red220\\green220\\blue220;}\n"
			+ "{\\stylesheet{\\s0 Normal;}{\\s1\\snext2 SCENE HEADING;}{\\s2 ACTION;}{\\s3\\snext4 CHARACTER NAME;}{\\s4 DIALOG;}{\\s7 SHOW/EP.TITLE INFO;}}\n"
			+ "{\\info{\\title Night Shift}}\n";

		// A screenwriting program's export: paragraph styles name the elements; \page breaks pages.
		const string Screenplay = Styles
			+ "\\pard\\plain\\s7 THE NIGHT SHIFT\\par\n"
			+ "\\pard\\plain\\s1 1. INT. DINER - NIGHT\\par\n\\pard\\plain\\s2 MARY wipes the counter. A RADIO plays.\\par\n"
			+ "\\pard\\plain\\s3 MARY\\par\n\\pard\\plain\\s4 Another quiet one.\\par\n\\page\n"
			+ "\\pard\\plain\\s1 2. EXT. PARKING LOT - DAY\\par\n\\pard\\plain\\s2 JOE parks his TRUCK.\\par\n"
			+ "\\pard\\plain\\s3 JOE (O.S.)\\par\n\\pard\\plain\\s4 You open?\\par\n\\page\n"
			+ "\\pard\\plain\\s1 3. INT. DINER KITCHEN - DAWN\\par\n\\pard\\plain\\s3 JOE\\par\n\\pard\\plain\\s4 Thanks.\\par\n\\pard\\plain\\s3 SUE\\par\n\\pard\\plain\\s4 Morning.\\par\n\\pard\\plain\\s2 JOE yawns. SUE waves.\\par}";

		// Marked words: light grey scene headings, red cast, green extras, violet props, yellow uncategorized.
		const string Highlighted = Styles
			+ "\\pard \\highlight6 1. INT. DINER - NIGHT\\highlight0\\par\n"
			+ "\\pard \\highlight2 MARY\\highlight0  serves two \\highlight3 TRUCKERS\\highlight0 . A \\highlight4 RADIO\\highlight0  plays.\\par\n"
			+ "\\pard \\highlight6 2. EXT. LOT - DAY\\highlight0\\par\n\\pard \\highlight2 JOE\\highlight0  leans on a \\highlight5 DUMPSTER\\highlight0 .\\par}";

		/// <summary>
		/// Builds one tab-separated EXPNS line of 20 fields, with the account in field 1, name in
		/// 4, description in 5 and rate in 10.
		/// </summary>
		static string Expns(string account, string name, string desc, string rate)
		{
			string[] f = new string[20];
			f[0] = "EXPNS"; f[1] = account; f[4] = name; f[5] = desc; f[10] = rate;
			// Unset fields are written as "1", so every field is filled. For example,
			// Expns("14-01", "Mary", "Lead", "850") gives EXPNS, 14-01, 1, 1, Mary, Lead, 1, 1, 1,
			// 1, 850 and nine more 1s.
			return string.Join("\t", f.Select(s => s ?? "1"));
		}

		/// <summary>
		/// A header line, a section line and four expense lines; the 31-05 line is expected to make
		/// no item.
		/// </summary>
		static readonly string Imex = string.Join("\r\n", new string[] {
			"IMEX\t2.1\tNight Shift", "SEC\t14\tCast",
			Expns("14-01", "Mary", "Lead", "850"), Expns("14-07", "Stunt Driver", "Truck stunt", "1200"),
			Expns("20-01", "Diner Patrons", "Background", "150"), Expns("31-05", "Truck Rental", "Vehicle", "300") });

		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder, removed in
		/// Dispose.
		/// </summary>
		readonly TempDir _dir = new TempDir();

		public void Dispose() { _dir.Dispose(); }

		string Input(string name, string text)
		{
			string file = _dir.File(name);
			// Overwrites any file already there with the same name.
			File.WriteAllText(file, text);
			return file;
		}

		// The file dialog as the menu command opens it, with the file and filter the user picks.
		static Hash Pick(FileDialogHelper dlg)
		{
			CancelEventArgs cea = new CancelEventArgs();
			// A null sender stands for the dialog's OK button. A set Cancel would mean the dialog
			// refused the file and stays open.
			dlg.FileOk(null, cea);
			Assert.False(cea.Cancel);
			// The tests expect a null Status after a successful import.
			return dlg.Status;
		}

		static Hash Choice(string file, int filter)
		{
			Hash h = new Hash();
			h.SafeSetStr("FileName", file);
			// The filter index picks the importer: for the script dialog, 1 reads styled
			// paragraphs and 2 reads highlights.
			h.SafeSetStr("FilterIndex", filter.ToString());
			return h;
		}

		static string Category(IDataStore items, string bdi)
		{
			// An item stores only its parent category's GUID; the second lookup turns that into
			// the category key, e.g. ft_cat_cast.
			string cat = items.GetStringAttr(bdi, "ft_bdi_10", "guid_bdi_10_parentcat");
			return items.GetStringAttr(cat, "ft_bdcat_10", "ft_bdcat_10_category");
		}

		// Each sheet made since the given ones: "scenes|int/ext|set|day/night|page: cat=NAME ...".
		static string[] Sheets(IDataStore items, ArrayList before)
		{
			// Leaves out sheets that existed before the import. A sheet with no script page gives
			// an empty last field, as in "1|...|fts_sheet_night|:". Its item texts are
			// deduplicated and sorted, so link order does not matter, and a missing item list
			// counts as empty.
			return items.FindItems_ByTable("ft_bdsheet_10").Cast<string>().Where(g => !before.Contains(g)).Select(g =>
				string.Join("|", new string[] { "scenes", "int_ext", "set", "day_night", "script_page" }
					.Select(c => items.GetStringAttr(g, "ft_bdsheet_10", "ft_bdsheet_10_" + c)))
				+ ":" + string.Concat((items.GetList(g, "ft_bdsheet_10", "ft_bdsheet_10_list_sheet_10_itembag") ?? new ArrayList())
					.Cast<string>().Select(b => " " + Category(items, b) + "=" + items.GetStringAttr(b, "ft_bdi_10", "ft_bdi_10_name")).Distinct().OrderBy(x => x))).ToArray();
		}

		static string[] Bdis(IDataStore items)
		{
			// Duplicates are kept, so an item made twice would show twice.
			return items.FindItems_ByTable("ft_bdi_10").Cast<string>()
				.Select(b => Category(items, b) + "=" + items.GetStringAttr(b, "ft_bdi_10", "ft_bdi_10_name")).OrderBy(s => s).ToArray();
		}

		[Fact]
		public void ScriptImportMakesASheetPerSceneWithItsItems()
		{
			FTAppRoot app = AppStart.Start();
			// The finally block stops the program even when an assert fails, so the next test
			// finds no window left open.
			try {
				IDataStore items = app.DocMgr.UserDoc.Items;
				// Snapshot of the sheets present before the import, for Sheets to exclude.
				ArrayList before = items.FindItems_ByTable("ft_bdsheet_10");
				Assert.Null(Pick(new ScriptImportFileDialog(app, Choice(Input("night.rtf", Screenplay), 1))));

				// A sheet per heading with number, INT/EXT, set, time of day and the page breaks before it;
				// capitals in action lines are uncategorized items, character names cast, also when named again.
				Assert.Equal(new string[] {
					"1|fts_sheet_int|DINER|fts_sheet_night|: ft_cat_cast=MARY ft_cat_uncategorized=A RADIO",
					"2|fts_sheet_ext|PARKING LOT|fts_sheet_day|1: ft_cat_cast=JOE ft_cat_uncategorized=TRUCK",
					"3|fts_sheet_int|DINER KITCHEN|fts_sheet_dawn|2: ft_cat_cast=JOE ft_cat_cast=SUE" }, Sheets(items, before));
				// JOE is on two sheets but listed once: a name met again links the existing item.
				Assert.Equal(new string[] { "ft_cat_cast=JOE", "ft_cat_cast=MARY", "ft_cat_cast=SUE", "ft_cat_uncategorized=A RADIO", "ft_cat_uncategorized=TRUCK" }, Bdis(items));
				// The title comes from the style-7 paragraph, not from the \info title.
				Assert.Equal("THE NIGHT SHIFT", items.GetMetaString("ft_10_show_title", "ft_showinfo_10"));

				// Not RTF at all: the importer reports it and makes nothing.
				Hash err = Script.ImportFdrRtf(app, Input("notes.rtf", "INT. DINER - NIGHT\nMARY waits."));
				// The error hash maps the status key to the resource key of the message.
				Assert.Equal("ts_filestatus_import_err", err.SafeGetStr("ts_filestatus_file_err"));
				// Still the five items from the first import: the failed one added none.
				Assert.Equal(5, items.TableCount("ft_bdi_10"));
			} finally { AppStart.Stop(app); }
		}

		[Fact]
		public void HighlightImportPutsMarkedWordsIntoTheirColoursCategories()
		{
			FTAppRoot app = AppStart.Start();
			try {
				IDataStore items = app.DocMgr.UserDoc.Items;
				ArrayList before = items.FindItems_ByTable("ft_bdsheet_10");
				Assert.Null(Pick(new ScriptImportFileDialog(app, Choice(Input("marked.rtf", Highlighted), 2))));

				Assert.Equal(new string[] {
					"1|fts_sheet_int|DINER|fts_sheet_night|: ft_cat_cast=MARY ft_cat_extras=TRUCKERS ft_cat_props=RADIO",
					"2|fts_sheet_ext|LOT|fts_sheet_day|: ft_cat_cast=JOE ft_cat_uncategorized=DUMPSTER" }, Sheets(items, before));
				// Scene headings marked in grey become sheets, not items, so five names make five
				// items.
				Assert.Equal(5, items.TableCount("ft_bdi_10"));
			} finally { AppStart.Stop(app); }
		}

		[Fact]
		public void ImexImportMakesCastStuntAndExtrasItemsWithTheirRates()
		{
			FTAppRoot app = AppStart.Start();
			try {
				IDataStore items = app.DocMgr.UserDoc.Items;
				Assert.Null(Pick(new ImexImportFileDialog(app, Choice(Input("budget.txt", Imex), 1))));

				// Only the cast, stunt and extras accounts are taken, each with its rate per day.
				Assert.Equal(new string[] { "ft_cat_cast=Mary", "ft_cat_extras=Diner Patrons", "ft_cat_stunts=Stunt Driver" }, Bdis(items));
				// The lookup by name finds Mary's GUID, since the names here are distinct.
				string mary = items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdi_10", "ft_bdi_10_name", "Mary");
				Assert.Equal("Lead", items.GetStringAttr(mary, "ft_bdi_10", "ft_bdi_10_usernotes"));
				Assert.Equal("1", items.GetStringAttr(mary, "ft_bdi_10", "ft_bdi_10_usertag"));
				// Rate and rate period are kept in the item's options hash, not as table
				// attributes.
				Hash opts = items.GetItem(mary).GetOpts();
				bool found;
				Assert.Equal("850", Opts.GetStringOpt(opts, "t_budgetopts_rate_string", out found));
				Assert.Equal("fts_budget_day", Opts.GetStringOpt(opts, "t_budgetopts_per_string", out found));

				// A file without the IMEX header line is reported at its first line.
				Hash err = ImexUtil.Import(app, Input("rates.txt", "Account\tName\tRate\r\n14-01\tMary\t850\r\n"));
				Assert.Equal("Trouble parsing file near line 1", err.SafeGetStr("ts_filestatus_sysmsg"));
			} finally { AppStart.Stop(app); }
		}

		/// <summary>
		/// Exposes the protected DoExport so the export can write a named file without its save
		/// dialog.
		/// </summary>
		class XlsExport : ExportGridXlsDlg
		{
			public XlsExport(AppRoot root, UltraGridEx grid, Galdero.Util.Layout.SchemaDisp sd) : base(root, grid.Behavior.DataStore, sd, grid) { }
			public Hash Export(string file) { return DoExport(file); }
		}

		[Fact]
		public void ExcelExportOfTheBreakdownListWritesItsRowsAsShown()
		{
			FTAppRoot app = AppStart.Start();
			try {
				Assert.Null(Pick(new ImexImportFileDialog(app, Choice(Input("budget.txt", Imex), 1))));
				ViewMgrBase mgr = app.Winapp.ViewMgr;
				// Switches the list pane to show breakdown items, as the list's chooser does.
				mgr.Events.FireEvent(mgr.ViewPaneInfo, "ft_gridlist_setbehavior", "fts_gridlist_bd_items");
				IViewPane list = AppStart.Pane<GridListTab>(app);
				Assert.True(list.CanExportXls());

				// The export the list pane starts, as it hands on its grid, store and schema display.
				string file = _dir.File("items.xls");
				// A null result from the export means no error was reported.
				Assert.Null(new XlsExport(app, AppStart.Find<UltraGridEx>(list.Ctrl), mgr.SchemaDisp).Export(file));
				string xml = File.ReadAllText(file);
				// Splitting on the tag yields one piece more than the tag occurs, so this counts
				// row elements. There are four here, with three items imported.
				Assert.Equal(4, xml.Split(new string[] { "<ss:Row" }, StringSplitOptions.None).Length - 1);
				Assert.Contains(">Stunt Driver<", xml);
				Assert.Contains(">" + app.ResStr("ft_cat_stunts") + "<", xml);
				// The category cell is written as its display text, never as the category item's
				// GUID.
				Assert.DoesNotContain(BDCat.BdcatItemFromKey(app.DocMgr.UserDoc.Items, "ft_cat_stunts").GUID, xml);
			} finally { AppStart.Stop(app); }
		}

		[Fact]
		public void DebugCommandsParseTheTestScriptAddAContactAndShowTheDataSet()
		{
			FTAppRoot app = AppStart.Start();
			// The fixed path MenuDebug.DebugOne reads is a relative name off Windows: it is written in the temp folder.
			string testrtf = @"C:\test.rtf", cwd = Environment.CurrentDirectory;
			// The working folder is restored in finally, so later tests resolve relative paths as
			// before.
			Environment.CurrentDirectory = _dir.Dir;
			try {
				IDataStore items = app.DocMgr.UserDoc.Items;
				ViewMgrBase mgr = app.Winapp.ViewMgr;
				// Baseline count; the debug import adds one sheet per scene heading, three for
				// Screenplay.
				int sheets = items.TableCount("ft_bdsheet_10");
				File.WriteAllText(testrtf, Screenplay);
				mgr.Events.FireEvent(mgr.ViewPaneInfo, "ft_debug_one");
				Assert.Equal(sheets + 3, items.TableCount("ft_bdsheet_10"));

				mgr.Events.FireEvent(mgr.ViewPaneInfo, "ft_debug_two");
				Assert.NotNull(items.FindItemGuid_ByUniqueAttrKeyVal("t_contact_10", "t_contact_10_dispname", "Sample, Pat"));

				// The grid window is modal: its answer reads what it shows and closes it.
				object shown = null;
				// FireEvent returns only after the modal grid window closes; the answer records
				// its data source and cancels it. Leaving the using block rethrows anything the
				// answer threw.
				using (AppStart.Answer(f => { shown = AppStart.Find<DataGrid>(f).DataSource; return DialogResult.Cancel; }))
					mgr.Events.FireEvent(mgr.ViewPaneInfo, "ft_debug_three");
				Assert.Same(items.RawDS, shown);
			} finally { Environment.CurrentDirectory = cwd; AppStart.Stop(app); }
		}

		static FTAppRoot Root()
		{
			// Initialises the program without showing the main window or watching for dialogs;
			// enough for the parsers, which read only resources and settings.
			FTAppRoot app = new FTAppRoot(typeof(FTAppRoot).Assembly);
			app.Init(new string[0]);
			return app;
		}

		[Fact]
		public void SceneHeadingsSplitIntoNumberIntExtSetAndTimeOfDay()
		{
			FTAppRoot app = Root();
			ParseElem pe = new ParseElem(app);
			string num, intext, where, when;
			foreach (string[] c in new string[][] {
				new string[] { "12. INT. KITCHEN - NIGHT", "12", "fts_sheet_int", "KITCHEN", "fts_sheet_night" },
				new string[] { "5A EXTERIOR HOUSE - HALL (CONT'D) - DAY", "5A", "fts_sheet_ext", "HOUSE - HALL", "fts_sheet_day" },
				new string[] { "I/E CAR - LATER THAT NIGHT", null, "fts_sheet_ie", "CAR", "fts_sheet_night" },
				new string[] { "INT. BARN", null, "fts_sheet_int", "BARN", null } }) {
				// "(CONT'D)" is dropped from the set, and a heading without a time of day gives
				// null.
				pe.GrokSceneHeading(c[0], out num, out intext, out where, out when);
				Assert.Equal(c.Skip(1), new string[] { num, intext, where, when });
			}

			// Without INT/EXT a line is no heading; in a script without scene numbers each heading takes the next.
			pe = new ParseElem(app);
			Assert.Null(pe.SceneHeading("KITCHEN - NIGHT", 3));
			ArrayList e = pe.SceneHeading("INT. BARN - DAWN", 3);
			// The entries come back as key and value pairs in the order the parser adds them.
			Assert.Equal("ft_bdsheet_10_scenes=1 ft_bdsheet_10_sheet_id=1 ft_bdsheet_10_int_ext=fts_sheet_int ft_bdsheet_10_set=BARN ft_bdsheet_10_day_night=fts_sheet_dawn ft_bdsheet_10_script_page=3",
				string.Join(" ", e.Cast<DictionaryEntry>().Select(d => d.Key + "=" + d.Value)));
		}

		[Fact]
		public void HighlightColoursMapToTheirCategories()
		{
			FTAppRoot app = Root();
			// The colour pairs must be built before any lookup below.
			HighlightCodes.BuildColorPairs(app);
			Assert.Equal(ScriptStyles.ft_cat_cast, HighlightCodes.ColorpairToScriptStyle(app, Color.Black, Color.Red));
			Assert.Equal(ScriptStyles.ft_slugline, HighlightCodes.ColorpairToScriptStyle(app, Color.Black, Color.Gainsboro));
			// White or black text on a category's background both count.
			Assert.Equal(ScriptStyles.ft_cat_specialequip, HighlightCodes.ColorpairToScriptStyle(app, Color.White, Color.Navy));
			Assert.Equal(ScriptStyles.ft_cat_specialequip, HighlightCodes.ColorpairToScriptStyle(app, Color.Black, Color.Navy));
			Assert.Equal(ScriptStyles.Unknown, HighlightCodes.ColorpairToScriptStyle(app, Color.Red, Color.Red));
			// Plain text, black on white, is no category; text with no colour of its own reads as black.
			Assert.Equal(ScriptStyles.Unknown, HighlightCodes.ColorpairToScriptStyle(app, Color.Black, Color.White));
			// The same red as entry 2 of the colour table in Styles.
			RTFColor red = new RTFColor { rtfCNum = 2, rtfCRed = 255, rtfCGreen = 0, rtfCBlue = 0 };
			Assert.Equal(ScriptStyles.ft_cat_cast, HighlightCodes.ColorpairToScriptStyle(app, null, red));
			Assert.Equal(ScriptStyles.Unknown, HighlightCodes.ColorpairToScriptStyle(app, null, null));
		}

		[Fact]
		public void ImexLinesNeedTheHeaderAndFullExpenseLinesOfKnownAccounts()
		{
			FTAppRoot app = Root();
			app.DocMgr.InitUserDoc();
			// The store must exist before the parser adds items to it.
			app.DocMgr.UserDoc.NewDocument();
			IDataStore items = app.DocMgr.UserDoc.Items;

			// A non-null result is an error: version 1.9 is refused even with a valid expense
			// line.
			Assert.NotNull(new ImexParser(app, "IMEX\t1.9\r\n" + Expns("14-01", "Mary", "", "1")).Parse());
			// Expense lines without the IMEX header line are refused.
			Assert.NotNull(new ImexParser(app, "EXPNS\t14-01\r\n").Parse());
			Assert.Equal(0, items.TableCount("ft_bdi_10"));

			// Tags in any case, blank lines skipped; short lines and other accounts are passed over.
			string short_line = string.Join("\t", Expns("14-02", "Short", "", "1").Split('\t').Take(19));
			// "expns" plus the line without its first five characters gives a lowercase tag. The
			// 14-05 account and the unknown LINE tag are passed over.
			Assert.Null(new ImexParser(app, "imex\t2\r\n\r\n" + short_line + "\r\nexpns" + Expns("14-04", "Day Player", "", "300").Substring(5)
				+ "\r\n" + Expns("14-05", "Crew", "", "1") + "\r\nLINE\t14-01\r\n").Parse());
			Assert.Equal(new string[] { "ft_cat_cast=Day Player" }, Bdis(items));
		}
	}
}

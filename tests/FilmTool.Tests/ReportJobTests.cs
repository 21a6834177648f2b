using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Export.Xls;
using Galdero.FilmTool;
using Galdero.Util;
using Galdero.Util.Conflicts;
using Galdero.Util.Report;
using Infragistics.Win.UltraWinTabControl;
using Xunit;

namespace FilmTool.Tests
{
	/// <summary>
	/// A show made with the program's own helpers, as its list and editor commands make one: contacts, locations,
	/// cast, props, vehicles and extras, five sheets and the new document's schedule moved to start on Monday
	/// 11 January 2027. Days: 1 the document's own first sheet; 2 sheets A and B; 3 sheet C; 4 sheet D;
	/// 5 to 13 day breaks only; 14 sheet E. A second schedule
	/// "Second Unit" has sheet E on 1 February.
	/// </summary>
	public static class ReportShow
	{
		public static readonly DateTime Start = new DateTime(2027, 1, 11);

		public static Item Ann, Bob, Cid, Dan, Revolver, PoliceCar, Diners, Diner, Street, Pat, Sked, SecondUnit;

		public static void Make(AppRoot root, IDataStore items)
		{
			Pat = Contact(root, items, "Pat Cole", "Location Manager", "555-0101", "pat@example.com");
			Contact(root, items, "Ann Lee", "Actor", "555-0102", "ann@example.com");
			Diner = Location(root, items, "Rosie's Diner", "12 Main Street", "Springfield", Pat);
			Street = Location(root, items, "Elm Street", "Elm Street", "Shelbyville", null);
			Ann = Bdi(root, items, "ft_cat_cast", "Ann Lee");
			Bob = Bdi(root, items, "ft_cat_cast", "Bob Ray");
			Cid = Bdi(root, items, "ft_cat_cast", "Cid Moss");
			Dan = Bdi(root, items, "ft_cat_cast", "Dan Wolf");
			Diners = Bdi(root, items, "ft_cat_extras", "Diners");
			Revolver = Bdi(root, items, "ft_cat_props", "Revolver");
			PoliceCar = Bdi(root, items, "ft_cat_vehicles", "Police car");
			Item a = Sheet(root, items, "fts_sheet_int", "DINER", "Ann meets Bob.", Diner, Ann, Bob, Dan, Revolver);
			Item b = Sheet(root, items, "fts_sheet_ext", "STREET", "Ann drives off.", Street, Ann, PoliceCar);
			Item c = Sheet(root, items, "fts_sheet_int", "DINER", "Bob waits.", Diner, Bob, Revolver);
			Item d = Sheet(root, items, "fts_sheet_ext", "STREET", "Ann meets Cid.", Street, Ann, Cid, Diners);
			Item e = Sheet(root, items, "fts_sheet_ext", "STREET", "Dan comes back.", Street, Dan, PoliceCar);

			Sked = items.GetItem((string)items.FindItems_ByTable("ft_schedule_10")[0]);
			Sked.SetAttr("ft_schedule_10", "ft_schedule_10_start_date", Start);
			Strip(root, Sked, a); Strip(root, Sked, b); DayBreak(root, Sked);
			Strip(root, Sked, c); DayBreak(root, Sked);
			Strip(root, Sked, d); DayBreak(root, Sked);
			for (int n = 5; n <= 13; n++) DayBreak(root, Sked);
			Strip(root, Sked, e); DayBreak(root, Sked);
			SkedUtil.RenumberEntries(root, Sked, null);

			// A second schedule as the schedules list's New makes it: sheet E on 1 February.
			SecondUnit = items.NewItemFromDeepHash(SkedUtil.NewSkedHash(items, root));
			SecondUnit.SetAttr("ft_schedule_10", "ft_schedule_10_name", "Second Unit");
			SecondUnit.SetAttr("ft_schedule_10", "ft_schedule_10_start_date", new DateTime(2027, 2, 1));
			Strip(root, SecondUnit, e); DayBreak(root, SecondUnit);
			SkedUtil.RenumberEntries(root, SecondUnit, null);
		}

		static Item Contact(AppRoot root, IDataStore items, string name, string job, string tel, string mail)
		{
			Item c = items.NewItemFromDeepHash(ContactsUtil.NewContactHash(root, items, CmdEventArgs.Create(null, "ft_edit_addnew")));
			c.SetAttr("t_contact_10", "t_contact_10_dispname", name);
			c.SetAttr("t_contact_10", "t_contact_10_firstname", name.Split(' ')[0]);
			c.SetAttr("t_contact_10", "t_contact_10_lastname", name.Split(' ')[1]);
			c.SetAttr("t_contact_10", "t_contact_10_job", job);
			c.SetAttr("t_contact_10", "t_contact_10_mobilephone", tel);
			c.SetAttr("t_contact_10", "t_contact_10_email_primary", mail);
			return c;
		}

		static Item Location(AppRoot root, IDataStore items, string name, string addr, string city, Item contact)
		{
			Item l = items.NewItemFromDeepHash(LocationsUtil.NewLocationHash(root, items, CmdEventArgs.Create(null, "ft_edit_addnew")));
			l.SetAttr("t_location_10", "t_location_10_name", name);
			l.SetAttr("t_location_10", "t_location_10_addr", addr);
			l.SetAttr("t_location_10", "t_location_10_city", city);
			if (contact != null) l.SetAttr("t_location_10", "guid_location_10_contact", contact.GUID);
			return l;
		}

		// A new item of the category as the New Item menu makes it (the category key as the command's subkey).
		static Item Bdi(AppRoot root, IDataStore items, string cat, string name)
		{
			Hash h = new Hash();
			h.SafeSetStr("t_subkey1", cat);
			Item i = items.NewItemFromDeepHash(BreakdownItem.NewBDIHashFromCmd(root, items, CmdEventArgs.Create(null, "ft_edit_addnew", null, h)));
			i.SetAttr("ft_bdi_10", "ft_bdi_10_name", name);
			return i;
		}

		static Item Sheet(AppRoot root, IDataStore items, string int_ext, string set, string synopsis, Item loc, params Item[] bdis)
		{
			Item s = items.NewItemFromDeepHash(SheetUtil.NewSheetHash(items, root));
			s.SetAttr("ft_bdsheet_10", "ft_bdsheet_10_int_ext", int_ext);
			s.SetAttr("ft_bdsheet_10", "ft_bdsheet_10_set", set);
			s.SetAttr("ft_bdsheet_10", "ft_bdsheet_10_synopsis", synopsis);
			s.SetAttr("ft_bdsheet_10", "guid_bdsheet_10_location", loc.GUID);
			foreach (Item b in bdis) SheetUtil.AddToSheet(s, b);
			return s;
		}

		static void Strip(AppRoot root, Item sked, Item attach)
		{
			SkedUtil.AddEntryToEnd(root, sked, SkedEntryUtil.NewEntry(sked.Container, root, attach, SkedUtil.GetEntries(sked).Count + 1), null);
		}

		static void DayBreak(AppRoot root, Item sked)
		{
			SkedUtil.AddEntryToEnd(root, sked, SkedEntryUtil.NewDayBreakEntry(sked.Container, root, SkedUtil.GetEntries(sked).Count + 1), null);
		}
	}

	// The reports jobs (26, 63-73) from the program's start, on the show above.
	public class ReportJobTests : IDisposable
	{
		readonly FTAppRoot _app;
		readonly ViewMgrBase _vm;
		readonly TempDir _dir = new TempDir();

		public ReportJobTests()
		{
			_app = AppStart.Start();
			_vm = _app.Winapp.ViewMgr;
			ReportShow.Make(_app, _app.DocMgr.UserDoc.Items);
		}

		public void Dispose()
		{
			AppStart.Stop(_app);
			_dir.Dispose();
		}

		// A double-click on the report in the reports list (GridListBehaviorBase.DoEdit): the report section comes
		// up and gets the report item, and builds the report from the document into its viewer.
		FTReportTab Pick(string name)
		{
			_vm.Events.FireEvent(_vm.ViewPaneInfo, "ft_gridlist_setbehavior", "ts_gridlist_reports");
			_vm.Events.FireEvent(_vm.ViewPaneInfo, "ft_section_activate", "ft_activate_report", true);
			_vm.GridListTab.BroadcastSel(ReportFactory.FindReportItem(_app, name));
			return AppStart.Pane<FTReportTab>(_app);
		}

		// The report's pages as rows of text, tab between items (read through the XLS exporter).
		string Text(ReportBase report)
		{
			string file = _dir.File("rows.txt");
			new XlsExport().Export(report.Document, file);
			return File.ReadAllText(file).Replace("\r\n", "\n");
		}

		// A click on the report tab's page (Print/View or Options), then on a button there.
		static void Click(FTReportTab tab, string page, string button)
		{
			((UltraTabControl)tab.Ctrl.Controls.Find("_TABCTRL", true)[0]).SelectedTab = ((UltraTabPageControl)tab.Ctrl.Controls.Find(page, true)[0]).Tab;
			((Button)tab.Ctrl.Controls.Find(button, true)[0]).PerformClick();
		}

		// Job 73, 26: each definition beside the exe is a report item; the list offers all but the call sheet's parts.
		[Fact]
		public void InstalledDefinitionsBecomeReportItems()
		{
			IDataStore config = _app.DocMgr.ConfigDoc.Items;
			ArrayList reps = config.FindItems_ByTable("t_report_10");
			string[] cats = reps.Cast<string>().Select(g => config.GetItem(g).GetStringAttr("t_report_10", "t_report_10_category")).OrderBy(c => c).ToArray();
			Assert.Equal(new[] { "fts_repcat_bd_category", "fts_repcat_callsheet", "fts_repcat_callsheet_schedule", "fts_repcat_callsheet_talent",
				"fts_repcat_contact", "fts_repcat_dod", "fts_repcat_location", "fts_repcat_sheet", "fts_repcat_strips" }, cats);
			Item dod = ReportFactory.FindReportItem(_app, "fts_repcat_dod");
			Assert.Equal("fts_repcat_dod_description", dod.GetStringAttr("t_report_10", "t_report_10_description"));
			Assert.True(File.Exists(dod.GetStringAttr("t_report_10", "t_report_10_layout_data_file")));
		}

		// Job 63: sheets in schedule order with their set, location and items by category, between banner and day breaks.
		[Fact]
		public void BreakdownSheets()
		{
			FTReportTab tab = Pick("fts_repcat_sheet");
			Assert.IsType<SheetReport>(tab.CachedReport);
			string text = Text(tab.CachedReport);
			Assert.StartsWith("Breakdown Sheets\tUntitled\nStart of Schedule\n", text);
			Assert.Contains("Scene #\t2\tINT\tDINER\tDAY\t1 0/8 pgs\t12-Jan-2027\nAnn meets Bob.\nRosie's Diner\t12 Main Street\n"
				+ "Cast 1. Ann Lee 2. Bob Ray 4. Dan Wolf\tProps 1. Revolver\n", text);
			Assert.Contains("Cast 1. Ann Lee\tVehicles 1. Police car\nEnd of Day 2 -- 12-Jan-2027 -- 2 pages -- Call 7:00 AM\n", text);
		}

		// Job 64: one strip per entry, the sheet's cast by number.
		[Fact]
		public void Stripboard()
		{
			string text = Text(Pick("fts_repcat_strips").CachedReport);
			Assert.Contains("End of Day 1 -- 11-Jan-2027 -- 1 pages -- Call 7:00 AM\n2\tINT\tDINER\tDAY\t1 0/8 pgs\t1, 2, 4\n3\tEXT\tSTREET\tDAY\t1 0/8 pgs\t1\nEnd of Day 2", text);
			Assert.Contains("6\tEXT\tSTREET\tDAY\t1 0/8 pgs\t4\nEnd of Day 14", text);
		}

		// Jobs 65, 70: the items of the report's category; the category combo sets another one, Refresh rebuilds.
		[Fact]
		public void BreakdownListByCategory()
		{
			FTReportTab tab = Pick("fts_repcat_bd_category");
			Assert.Contains("Props\nSCENES\tStart\tFinish\tTotal Days\n1. Revolver\t2, 4\t12-Jan-2027\t13-Jan-2027\t2\n", Text(tab.CachedReport));

			ComboBox combo = (ComboBox)tab.Ctrl.Controls.Find("_COMBO_CATEGORY", true)[0];
			combo.SelectedIndex = combo.Items.Cast<KeyedString>().ToList().FindIndex(k => k.Tag == BDCat.BdcatItemFromKey(_app.DocMgr.UserDoc.Items, "ft_cat_cast"));
			Click(tab, "_TAB_GENERATE", "_BTN_MAKE_REPORT");
			string text = Text(tab.CachedReport);
			Assert.StartsWith("Cast\tUntitled\nCast\n", text);
			Assert.Contains("1. Ann Lee\t2, 3, 5\t12-Jan-2027\t14-Jan-2027\t2\n2. Bob Ray\t2, 4\t", text);
			Assert.Contains("4. Dan Wolf\t2, 6\t12-Jan-2027\t24-Jan-2027\t2\n", text);
		}

		// Job 66: a page per half month of the shoot with day, weekday and shoot day columns and the codes, then totals.
		[Fact]
		public void DayOutOfDays()
		{
			string[] pages = Text(Pick("fts_repcat_dod").CachedReport).Split(new[] { "Day Out of Days\tNew Schedule\n" }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(3, pages.Length);
			Assert.StartsWith("January 2027\tCreated ", pages[0]);
			Assert.Contains("\tPage 1\nDay\t 1   2   3   4   5   6   7   8   9   10  11  12  13  14  15 \nWeekday\tFri Sat Sun Mon ", pages[0]);
			Assert.Contains("\nShoot Day\t" + new string(' ', 40) + " 1   2   3   4   5  \n", pages[0]);
			Assert.Contains("\n1. Ann Lee\t" + new string(' ', 44) + " S   H   WF     \n2. Bob Ray\t" + new string(' ', 44) + " S   WF " + new string(' ', 8) + "\n", pages[0]);
			Assert.Contains("\n4. Dan Wolf\t" + new string(' ', 44) + "SWD" + new string(' ', 13) + "\n", pages[0]);
			Assert.StartsWith("January 2027\t", pages[1]);
			Assert.Contains("\tPage 2\nDay\t 16  17 ", pages[1]);
			Assert.Contains("\nShoot Day\t 6   7   8 ", pages[1]);
			Assert.Contains("\n4. Dan Wolf\t" + new string(' ', 32) + "PWF", pages[1]);
			Assert.Contains("\nWeekday\tWork Hold Start        Finish       Total\n", pages[2]);
			Assert.Contains("\n1. Ann Lee\t   2    1  12-Jan-2027  14-Jan-2027    3 ", pages[2]);
			Assert.Contains("\n4. Dan Wolf\t   2    0  12-Jan-2027  24-Jan-2027    2 ", pages[2]);
		}

		// Job 67: a block per shoot day, its strips and its cast and extras with the call time from the sub-reports.
		[Fact]
		public void CallSheet()
		{
			FTReportTab tab = Pick("fts_repcat_callsheet");
			Assert.IsType<CallSheetReport>(tab.CachedReport);
			Assert.Contains("12-Jan-2027\t7:00 AM\nSchedule\tITEM\n1. Ann Lee\t7:00 AM\n2\tINT\tDINER\tDAY\t1 0/8\n2. Bob Ray\t7:00 AM\n4. Dan Wolf\t7:00 AM\n"
				+ "3\tEXT\tSTREET\tDAY\t1 0/8\nEnd of Day 2 -- 2 pages\n13-Jan-2027", Text(tab.CachedReport));
		}

		// Job 68: locations by name with address, contact and the scenes shot there.
		[Fact]
		public void Locations()
		{
			Assert.Contains("Elm Street\tElm Street\nShelbyville\nSCENES\t3, 5, 6\nRosie's Diner\t12 Main Street\nSpringfield\tPat Cole (555-0101 (m))\nSCENES\t2, 4\n",
				Text(Pick("fts_rep_loc_1").CachedReport));
		}

		// Job 69: contacts by name with job, phones and mail.
		[Fact]
		public void Contacts()
		{
			Assert.Contains("Ann Lee\tActor\t555-0102 (m)\tann@example.com\nPat Cole\tLocation Manager\t555-0101 (m)\tpat@example.com\n",
				Text(Pick("fts_rep_contact_1").CachedReport));
		}

		// Job 70: another schedule linked (as a drop on the schedule box does), selected days (as the range dialog's OK
		// writes them), then All; each Refresh rebuilds the report with them.
		[Fact]
		public void OptionsScheduleAndRange()
		{
			FTReportTab tab = Pick("fts_repcat_strips");
			Item rep = tab.CurEditItem;
			Assert.Equal(ReportShow.Sked.GUID, rep.GetStringAttr("t_report_10", "guid_report_10_linked_one"));
			rep.SetAttr("t_report_10", "guid_report_10_linked_one", ReportShow.SecondUnit.GUID);
			Click(tab, "_TAB_GENERATE", "_BTN_MAKE_REPORT");
			Assert.Contains("\n6\tEXT\tSTREET\tDAY\t1 0/8 pgs\t4\nEnd of Day 1 -- 1-Feb-2027 -- 1 pages", Text(tab.CachedReport));

			rep.SetAttr("t_report_10", "guid_report_10_linked_one", ReportShow.Sked.GUID);
			ConflictData days = new ConflictData();
			days.Mark(new[] { new DateTime(2027, 1, 13), new DateTime(2027, 1, 14) }, false);
			rep.SetAttr("t_report_10", "t_report_10_range_data", days.ToString());
			string shown = ((TextBox)tab.Ctrl.Controls.Find("_TB_RANGE", true)[0]).Text;
			Assert.Contains("13-Jan-2027", shown);
			Assert.Contains("14-Jan-2027", shown);
			Click(tab, "_TAB_GENERATE", "_BTN_MAKE_REPORT");
			Assert.StartsWith("Stripboard\tUntitled\n4\tINT\tDINER\tDAY\t1 0/8 pgs\t2\nEnd of Day 3 -- 13-Jan-2027 -- 1 pages -- Call 7:00 AM\n"
				+ "5\tEXT\tSTREET\tDAY\t1 0/8 pgs\t1, 3\nEnd of Day 4 -- 14-Jan-2027 -- 1 pages -- Call 7:00 AM\nCreated ", Text(tab.CachedReport));

			Click(tab, "_TAB_OPTIONS", "_BTN_ALL_DAYS");
			Click(tab, "_TAB_GENERATE", "_BTN_MAKE_REPORT");
			Assert.Contains("Start of Schedule", Text(tab.CachedReport));
		}

		// Job 71: File > Print sends the report as last built to the printer (the stand-in writes it to FILMTOOL_PRINT_DIR).
		[Fact]
		public void PrintGoesOutWithTheBuiltReport()
		{
			Environment.SetEnvironmentVariable("FILMTOOL_PRINT_DIR", _dir.Dir);
			try
			{
				Pick("fts_rep_contact_1");
				_vm.Events.FireEvent(_vm.ViewPaneInfo, "ft_file_print");
			}
			finally { Environment.SetEnvironmentVariable("FILMTOOL_PRINT_DIR", null); }
			string pdf = File.ReadAllText(Directory.GetFiles(_dir.Dir, "Contact List_*.pdf").Single());
			Assert.Contains("(Ann Lee) Tj", pdf);
			Assert.Contains("(555-0101 \\(m\\)) Tj", pdf);
		}

		class Pdf : ReportExportPdfDlg { public Pdf(AppRoot r, ReportBase rep) : base(r, rep) { } public Hash Write(string f) { return ExportReport(f); } }
		class Html : ReportExportHtmlDlg { public Html(AppRoot r, ReportBase rep) : base(r, rep) { } public Hash Write(string f) { return ExportReport(f); } }
		class Rtf : ReportExportRtfDlg { public Rtf(AppRoot r, ReportBase rep) : base(r, rep) { } public Hash Write(string f) { return ExportReport(f); } }

		// Job 72: the export dialogs' work once a file is chosen writes the report as computed (the Day Out of Days here).
		[Fact]
		public void ExportsHoldTheComputedReport()
		{
			ReportBase rep = Pick("fts_repcat_dod").CachedReport;
			string f = _dir.File("dod");
			Assert.Null(new Pdf(_app, rep).Write(f + ".pdf"));
			Assert.Null(new Html(_app, rep).Write(f + ".html"));
			Assert.Null(new Rtf(_app, rep).Write(f + ".rtf"));
			string pdf = File.ReadAllText(f + ".pdf"), html = File.ReadAllText(f + ".html"), rtf = File.ReadAllText(f + ".rtf");
			Assert.Contains("/Count 3 ", pdf);
			Assert.Contains("(" + new string(' ', 44) + "SWD", pdf);
			Assert.Contains(">" + new string(' ', 44) + " S   H   WF     <", html);
			Assert.Contains("{\\f1 " + new string(' ', 32) + "PWF", rtf);
		}

		// A report with no schedule (both deleted, as Edit > Delete does): the schedule reports come out empty.
		[Fact]
		public void NoScheduleGivesEmptyReports()
		{
			foreach (Item sked in new[] { ReportShow.Sked, ReportShow.SecondUnit }) { sked.Removed = true; sked.Purge(); }
			foreach (string name in new[] { "fts_repcat_dod", "fts_repcat_strips", "fts_repcat_callsheet", "fts_repcat_sheet" })
			{
				FTReportTab tab = Pick(name);
				Assert.Equal("", tab.CurEditItem.GetStringAttr("t_report_10", "guid_report_10_linked_one") ?? "");
				Assert.DoesNotContain("Ann", Text(tab.CachedReport));
			}
		}
	}

	// The Day-Out-Of-Days rules (DODCodeUtil through ShootCalendar and DODStatus) on the show's fourteen days.
	public class DODRuleTests : IDisposable
	{
		readonly FTAppRoot _app = AppStart.Start();

		public DODRuleTests() { ReportShow.Make(_app, _app.DocMgr.UserDoc.Items); }
		public void Dispose() { AppStart.Stop(_app); }

		string Codes(Item bdi)
		{
			ShootCalendar cal = new ShootCalendar(_app, _app.DocMgr.UserDoc.Items, ReportShow.Sked);
			Assert.Equal(14, cal.TotalShootDays);
			return string.Join(" ", cal.GetDODCodes(bdi.GUID, ReportShow.Start, ReportShow.Start.AddDays(13)).Cast<DODCode>());
		}

		static string Opts(bool held, bool drop)
		{
			StringBuilder sb = new StringBuilder();
			Galdero.Util.Opts.Append(sb, "ft_skedopts_allowhelddays_bool", held.ToString());
			Galdero.Util.Opts.Append(sb, "ft_skedopts_droppickup_bool", drop.ToString());
			return sb.ToString();
		}

		// Cast (held days and drop/pickup on): start and finish on the first and last work day, holds between; one
		// day gives SWF; a hold of ten days or more between work days is a drop and a pickup, its days left blank.
		[Fact]
		public void CastCodesPerDay()
		{
			Assert.Equal("Empty Start Hold WF Empty Empty Empty Empty Empty Empty Empty Empty Empty Empty", Codes(ReportShow.Ann));
			Assert.Equal("Empty Start WF Empty Empty Empty Empty Empty Empty Empty Empty Empty Empty Empty", Codes(ReportShow.Bob));
			Assert.Equal("Empty Empty Empty SWF Empty Empty Empty Empty Empty Empty Empty Empty Empty Empty", Codes(ReportShow.Cid));
			Assert.Equal("Empty SWD Empty Empty Empty Empty Empty Empty Empty Empty Empty Empty Empty PWF", Codes(ReportShow.Dan));
		}

		// The item's own options: without held days the days between work days are blank; held days without
		// drop/pickup keep every hold.
		[Fact]
		public void ItemOptionsDecideHolds()
		{
			ReportShow.Ann.SetAttr("t_common_10", "t_common_10_opts", Opts(false, false));
			ReportShow.Dan.SetAttr("t_common_10", "t_common_10_opts", Opts(true, false));
			Assert.Equal("Empty Start Empty WF Empty Empty Empty Empty Empty Empty Empty Empty Empty Empty", Codes(ReportShow.Ann));
			Assert.Equal("Empty Start Hold Hold Hold Hold Hold Hold Hold Hold Hold Hold Hold WF", Codes(ReportShow.Dan));
		}

		// The drop and pickup: the longest hold of at least the setting's days; drop on the start day gives SWD,
		// pickup on the finish day PWF, otherwise WD and PW apart from S and WF.
		[Fact]
		public void DropAndPickup()
		{
			DODCode W = DODCode.Work, H = DODCode.Hold, E = DODCode.Empty;
			DODCode[] codes = { E, W, W, H, H, H, W, H, W, W };
			int drop, pickup;
			Assert.False(DODCodeUtil.FindLongestHeldDays(codes, 5, 1, 9, out drop, out pickup));
			Assert.True(DODCodeUtil.FindLongestHeldDays(codes, 4, 1, 9, out drop, out pickup));
			Assert.Equal(new[] { 2, 6 }, new[] { drop, pickup });
			Assert.True(DODCodeUtil.MarkStartDropPickupFinish(codes, 1, 9, drop, pickup));
			Assert.Equal(new[] { E, DODCode.Start, DODCode.WD, E, E, E, DODCode.PW, H, W, DODCode.WF }, codes);
			// A day off between the last work day and the holds still leaves the drop on that work day.
			DODCode[] off = { E, W, E, H, H, H, H, W };
			Assert.True(DODCodeUtil.FindLongestHeldDays(off, 4, 1, 7, out drop, out pickup));
			Assert.Equal(new[] { 1, 7 }, new[] { drop, pickup });
		}
	}
}

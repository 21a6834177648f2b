using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.FilmTool.Designer;
using Galdero.Util;
using Galdero.Util.Conflicts;
using Galdero.Util.Designer;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

namespace FilmTool.Tests
{
	// Jobs 35-45: the schedule section (SkedTab, its stripboard grid and FTSkedEntriesBehavior) in the
	// running program, and the rules SkedUtil/SkedEntryAccumVals/DayBreakUtil number the strips by.
	public class ScheduleJobTests : IDisposable
	{
		readonly FTAppRoot app;
		readonly SkedTab sked;

		public ScheduleJobTests()
		{
			app = AppStart.Start();
			sked = AppStart.Pane<SkedTab>(app);
			Idle();
		}

		public void Dispose() { AppStart.Stop(app); }

		IDataStore Items { get { return app.DocMgr.UserDoc.Items; } }
		UltraGridEx Grid { get { return sked.DesCtrl._SCHED_ENTRY_GRID; } }

		// The strips' redraw waits for the message pump's idle turn.
		static void Idle()
		{
			Application.DoEvents();
			Application.RaiseIdle(EventArgs.Empty);
			Application.DoEvents();
		}

		List<Item> Entries(Item schedule)
		{
			return SkedUtil.GetEntries(schedule).Cast<string>().Select(g => Items.GetItem(g)).ToList();
		}

		string Kinds(Item schedule)
		{
			return string.Join(" ", Entries(schedule).Select(e => {
				Item a = SkedEntryUtil.GetAttachedItem(e);
				return a.ItemType == "ft_bdsheet_10" ? a.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_pages") + "." + a.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_pages_eighths")
					: a.ItemType == "ft_banner_10" ? "B" : "D";
			}).ToArray());
		}

		// What a strip's cell shows: the entry's linked-field property, as the grid's draw filter reads it.
		string Cell(Item entry, string sheetfield)
		{
			entry.AssureProps(app, app.Winapp.ViewMgr.SchemaDisp);
			PropDescBase prop = entry.Props.FindProp("guid_schedule_entry_10_attached_item_field_" + sheetfield) as PropDescBase;
			return prop == null ? null : prop.DisplayableString;
		}

		// The text a day-break strip paints.
		string DayBreakText(Item entry)
		{
			return DayBreakUtil.DefaultDisplayText(app, entry, SkedEntryUtil.GetAttachedItem(entry));
		}

		Item NewSheet(string pages, string eighths, string intext, string daynight)
		{
			Item sheet = SheetUtil.DefaultItem(Items, app);
			sheet.SetAttr("ft_bdsheet_10", "ft_bdsheet_10_pages", pages);
			sheet.SetAttr("ft_bdsheet_10", "ft_bdsheet_10_pages_eighths", eighths);
			sheet.SetAttr("ft_bdsheet_10", "ft_bdsheet_10_int_ext", intext);
			sheet.SetAttr("ft_bdsheet_10", "ft_bdsheet_10_day_night", daynight);
			return sheet;
		}

		// Puts the pointer over the row of entry (or below the strips for null), as during a drop.
		void PointAt(Item entry)
		{
			Point p = new Point(Grid.Width / 2, Grid.Height - 2);
			if (entry != null)
				for (int y = 0; y < Grid.Height; y++)
					if (Grid.ItemFromPoint(Grid.PointToScreen(new Point(Grid.Width / 2, y))) == entry) { p.Y = y + 1; break; }
			Cursor.Position = Grid.PointToScreen(p);
		}

		// A drop on the stripboard as UltraGridEx.OnDragDrop hands it on (the drag cookie the lists make).
		void Drop(params Item[] items)
		{
			DataObject data = UtilUI.MakeDropObj("fts_ddkey_gridlist_skedentries", string.Join(",", items.Select(i => i.GUID).ToArray()));
			DragEventArgs dea = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
			string list;
			Assert.True(Grid.Behavior.ValidDea(dea, out list));
			Grid.Behavior.HandleDroppedGuids(dea, list);
			Idle();
		}

		void Select(Item entry)
		{
			Grid.Selected.Rows.Clear();
			UltraGridRow row = Grid.RowFromItem(entry);
			row.Selected = true;
			row.Activate();
		}

		// A click on one of the editor's links.
		static void ClickLink(LinkLabel link)
		{
			AppStart.Raise(link, "OnClick", EventArgs.Empty);
			Idle();
		}

		// Answers the dialogs the program opens next, one step each; a dialog beyond the steps fails the test.
		// Left counts the steps not taken.
		sealed class Answers : IDisposable
		{
			readonly Queue<Func<Form, DialogResult>> _steps;
			readonly IDisposable _answerer;
			public Answers(params Func<Form, DialogResult>[] steps)
			{
				_steps = new Queue<Func<Form, DialogResult>>(steps);
				_answerer = AppStart.Answer(f => _steps.Dequeue()(f));
			}
			public int Left { get { return _steps.Count; } }
			public void Dispose() { _answerer.Dispose(); }
		}

		static Func<Form, DialogResult> Value(string text)
		{
			return f => { ((ValEdit)f).DispVal = text; return DialogResult.OK; };
		}

		[Fact]
		public void Job35_NewScheduleOpensEmptyInTheScheduleSection()
		{
			Item first = sked.CurEditItem;
			app.Winapp.ViewMgr.Events.FireEvent(sked.ViewPaneInfo, "ft_edit_addnew", "fts_gridlist_schedules");
			Idle();

			Assert.Equal(2, Items.TableCount("ft_schedule_10"));
			Assert.NotSame(first, sked.CurEditItem);
			Assert.Equal(app.ResStr("fts_schedule_defname"), sked.DesCtrl._TB_SCHEDNAME.Text);
			Assert.Equal(0, SkedUtil.EntryCount(sked.CurEditItem));
			Assert.Equal(0, Grid.Rows.VisibleRowCount);

			// Strips added with SkedUtil, to it and to a default schedule as a new document makes one, each
			// take their running values from the strip before; a first strip had none, so the next one's read
			// of them threw and was logged.
			Item made = SkedUtil.DefaultItem(Items, app);
			TextWriter saved = Diag.ConsoleOut;
			StringWriter log = new StringWriter();
			Diag.ConsoleOut = log;
			try
			{
				foreach (Item s in new[] { sked.CurEditItem, sked.CurEditItem, made })
					SkedUtil.AddEntryToEnd(app, s, SkedEntryUtil.NewBannerEntry(Items, app, SkedUtil.EntryCount(s) + 1), null);
			}
			finally { Diag.ConsoleOut = saved; }
			Assert.DoesNotContain("Exception:", log.ToString());
			DateTime start;
			Assert.True(sked.CurEditItem.GetDateTimeAttr("ft_schedule_10", "ft_schedule_10_start_date", out start));
			Assert.Equal(start, SkedEntryAccumVals.CreateFromEntry(Entries(sked.CurEditItem)[1]).Date);
		}

		// At start the default schedule is open; its sheet strip shows the sheet's fields (it was
		// blank while the schema display gave schedule entries no linked sheet fields) in the
		// INT/DAY colours, and choosing another schedule in the list shows that one's strips.
		[Fact]
		public void Job36_OpenScheduleShowsItsStrips()
		{
			Item def = SkedUtil.FindDefaultSked(Items);
			Assert.Same(def, sked.CurEditItem);
			// As designed, the stripboard made at start ends 8 px above its page's bottom at any window height.
			foreach (int h in new int[] { 900, 600 }) {
				app.Winapp.ClientSize = new Size(1000, h);
				Application.DoEvents();
				Assert.Equal(sked.DesCtrl.Parent.ClientSize, sked.DesCtrl.Size);
				Assert.Equal(sked.DesCtrl.ClientSize.Height - 8, Grid.Bottom);
			}
			Assert.Equal(3, Grid.Rows.VisibleRowCount);
			List<Item> strips = Entries(def);
			Item sheet = SkedEntryUtil.GetAttachedItem(strips[1]);
			Assert.Equal(sheet.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_set"), Cell(strips[1], "ft_bdsheet_10_set"));
			Assert.Equal(app.ResStr("fts_sheet_int"), Cell(strips[1], "ft_bdsheet_10_int_ext"));
			Assert.StartsWith("1 0/8", Cell(strips[1], "ft_bdsheet_10_calc_pagecount_display"));
			Color text, back;
			UtilUI.SettingsKeyToColorPair(app.Settings, "ftset_board_color_intday", out text, out back);
			Assert.Equal(back, Grid.RowFromItem(strips[1]).Appearance.BackColor);

			app.Winapp.ViewMgr.Events.FireEvent(sked.ViewPaneInfo, "ft_edit_addnew", "fts_gridlist_schedules");
			Idle();
			GridListTab list = AppStart.Pane<GridListTab>(app);
			list.BroadcastSel(def);
			Idle();
			Assert.Same(def, sked.CurEditItem);
			Assert.Equal(3, Grid.Rows.VisibleRowCount);
		}

		[Fact]
		public void Job37_NameStartDateAndLayoutEditsRedrawTheStrips()
		{
			Item def = sked.CurEditItem;
			AppStart.Enter(sked.DesCtrl._TB_SCHEDNAME, "Main unit");
			Idle();
			Assert.Equal("Main unit", def.GetStringAttr("ft_schedule_10", "ft_schedule_10_name"));

			// A date picked from the calendar combo's drop-down.
			DateTime start = new DateTime(2031, 3, 3);
			UltraCalendarCombo cal = sked.DesCtrl._CALCOMBO_PRODSTART;
			cal.Value = start;
			((EventHandler)typeof(UltraCalendarCombo).GetField("AfterCloseUp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cal))(cal, EventArgs.Empty);
			Idle();
			DateTime stored;
			Assert.True(def.GetDateTimeAttr("ft_schedule_10", "ft_schedule_10_start_date", out stored));
			Assert.Equal(start, stored);
			Assert.Contains(start.ToString(app.Culture.ShortDateFormat), DayBreakText(Entries(def)[2]));

			// Thick shows the synopsis line, thin only the top line.
			UltraGridColumn synopsis = Grid.DataBand.Columns["guid_schedule_entry_10_attached_item_field_ft_bdsheet_10_synopsis"];
			Assert.Equal(app.ResStr("fts_skedopts_layout_thick_1"), sked.DesCtrl._COMBO_LAYOUT.Text);
			Assert.False(synopsis.Hidden);
			ComboBox layout = sked.DesCtrl._COMBO_LAYOUT;
			layout.Focus();
			layout.SelectedIndex = layout.FindStringExact(app.ResStr("fts_skedopts_layout_thin_1"));
			Combo.ComboUpdate(layout, EventArgs.Empty);
			Idle();
			Assert.Equal("fts_skedopts_layout_thin_1", Opts.GetStringOpt(def.GetOpts(), "ft_skedopts_layout_string", out bool found));
			Assert.True(synopsis.Hidden);
		}

		[Fact]
		public void Job38_SheetsDroppedFromTheSheetsListBecomeStrips()
		{
			Item def = sked.CurEditItem;
			Item a = NewSheet("2", "4", "fts_sheet_ext", "fts_sheet_night"), b = NewSheet("0", "5", "fts_sheet_int", "fts_sheet_day");
			PointAt(null);
			Drop(a, b);

			Assert.Equal("B 1.0 D 2.4 0.5", Kinds(def));
			List<Item> strips = Entries(def);
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, strips.Select(SkedEntryUtil.GetEntryIdx).ToArray());
			Assert.Equal(5, Grid.Rows.VisibleRowCount);
			Color text, back;
			UtilUI.SettingsKeyToColorPair(app.Settings, "ftset_board_color_extnight", out text, out back);
			Assert.Equal(back, Grid.RowFromItem(strips[3]).Appearance.BackColor);
			Assert.Equal(2, SkedEntryAccumVals.CreateFromEntry(strips[4]).ShootDay);
			Assert.Equal(3.125m, SkedEntryAccumVals.CreateFromEntry(strips[4]).Pages);
		}

		[Fact]
		public void Job39_DraggingAStripOntoAnotherMovesItThere()
		{
			Item def = sked.CurEditItem;
			PointAt(null);
			Drop(NewSheet("2", "0", "fts_sheet_int", "fts_sheet_day"));
			List<Item> strips = Entries(def);
			PointAt(strips[1]);
			Drop(strips[3]);

			Assert.Equal("B 2.0 1.0 D", Kinds(def));
			Assert.Equal(new[] { 1, 2, 3, 4 }, Entries(def).Select(SkedEntryUtil.GetEntryIdx).ToArray());
		}

		[Fact]
		public void Job40_DeleteRemovesTheSelectedStrip()
		{
			Item def = sked.CurEditItem;
			Item daybreak = Entries(def)[2];
			Select(daybreak);
			sked.Delete();
			Idle();

			Assert.Equal("B 1.0", Kinds(def));
			Assert.Null(Items.GetItem(daybreak.GUID));
			Assert.Equal(2, Grid.Rows.VisibleRowCount);
		}

		[Fact]
		public void Job41_NewBannerGoesInAtTheSelectedStripWithItsText()
		{
			Item def = sked.CurEditItem;
			Select(Entries(def)[1]);
			using (Answers a = new Answers(Value("Company move")))
			{
				app.Winapp.ViewMgr.Events.FireEvent(sked.ViewPaneInfo, "ft_schedule_newbanner");
				Idle();
				Assert.Equal(0, a.Left);
			}

			Assert.Equal("B B 1.0 D", Kinds(def));
			Item banner = SkedEntryUtil.GetAttachedItem(Entries(def)[1]);
			Assert.Equal("Company move", BannerUtil.GetDisplayText(app, banner));

			// With the last strip selected the banner still goes in before it.
			Select(Entries(def)[3]);
			using (Answers a = new Answers(Value("Lunch")))
			{
				app.Winapp.ViewMgr.Events.FireEvent(sked.ViewPaneInfo, "ft_schedule_newbanner");
				Idle();
			}
			Assert.Equal("B B 1.0 B D", Kinds(def));
		}

		[Fact]
		public void Job42_NewDayBreakTakesCallTimeQuoteAndDefault()
		{
			Item def = sked.CurEditItem;
			DateTime call = DateTime.Today.AddHours(6).AddMinutes(30);
			using (Answers a = new Answers(f => {
				designer_edit_daybreak d = (designer_edit_daybreak)f;
				d._TimePick.Value = call;
				d._TbQOTD.Text = "Lights, camera";
				d._CB_DEFAULT_CALLTIME.Checked = true;
				return DialogResult.OK;
			}))
			{
				ClickLink(sked.DesCtrl._LINK_ADDDAYBREAK);
				Assert.Equal(0, a.Left);
			}

			Assert.Equal("B 1.0 D D", Kinds(def));
			Item daybreak = SkedEntryUtil.GetAttachedItem(Entries(def)[3]);
			Assert.Equal(call.TimeOfDay, DayBreakUtil.GetCallTime(daybreak).TimeOfDay);
			Assert.Equal("Lights, camera", daybreak.GetStringAttr("ft_daybreak_10", "ft_daybreak_10_qotd"));
			Assert.Equal("0630", app.Settings.Get("ftset_default_calltime"));
			Assert.Equal(call.TimeOfDay, DayBreakUtil.GetCallTime(DayBreakUtil.DefaultItem(Items, app)).TimeOfDay);
			Assert.Contains(UtilMisc.ShortTimeString(app, call), DayBreakText(Entries(def)[3]));
		}

		// The harmless mistake first: a page count that is no number asks again.
		[Fact]
		public void Job43_AutoDayBreaksAsksAgainUntilAPageCountIsGiven()
		{
			Item def = sked.CurEditItem;
			PointAt(null);
			Drop(NewSheet("2", "4", "fts_sheet_ext", "fts_sheet_night"), NewSheet("0", "6", "fts_sheet_int", "fts_sheet_day"));
			using (Answers a = new Answers(Value("abc"), Value("2")))
			{
				ClickLink(sked.DesCtrl._LINK_AUTODAYBREAKS);
				Assert.Equal(0, a.Left);
			}

			Assert.Equal("B 1.0 D 2.4 D 0.6 D", Kinds(def));
			Assert.Contains("2 4/8", DayBreakText(Entries(def)[4]));
		}

		[Fact]
		public void Job44_DoubleClickEditsABannerOrADayBreak()
		{
			Item def = sked.CurEditItem;
			List<Item> strips = Entries(def);
			using (Answers a = new Answers(Value("Day one"), f => { designer_edit_daybreak d = (designer_edit_daybreak)f; d._TbQOTD.Text = "Rolling"; return DialogResult.OK; }))
			{
				Select(strips[0]);
				Grid.Behavior.DoEdit(Grid.ActiveItem);
				Select(strips[2]);
				Grid.Behavior.DoEdit(Grid.ActiveItem);
				Assert.Equal(0, a.Left);
			}

			Assert.Equal("Day one", BannerUtil.GetDisplayText(app, SkedEntryUtil.GetAttachedItem(strips[0])));
			Assert.Equal("Rolling", SkedEntryUtil.GetAttachedItem(strips[2]).GetStringAttr("ft_daybreak_10", "ft_daybreak_10_qotd"));
		}

		[Fact]
		public void Job45_DaysOffFromTheCalendarDialogMoveTheShootDates()
		{
			Item def = sked.CurEditItem;
			DateTime start = new DateTime(2031, 3, 1); // a Saturday
			def.SetAttr("ft_schedule_10", "ft_schedule_10_start_date", start);
			PointAt(null);
			Drop(NewSheet("1", "0", "fts_sheet_int", "fts_sheet_day"), DayBreakUtil.DefaultItem(Items, app));
			using (Answers a = new Answers(f => { designer_conflict_data c = (designer_conflict_data)f; c._BTN_DOW_SUNDAY.PerformClick(); return DialogResult.OK; }))
			{
				ClickLink(sked.DesCtrl._LINK_DAYS_OFF);
				Assert.Equal(0, a.Left);
			}

			Assert.False(SkedUtil.FigureDaysOff(app, def).IsAvailable(start.AddDays(1)));
			List<Item> strips = Entries(def);
			Assert.Equal(start, SkedEntryAccumVals.CreateFromEntry(strips[2]).Date);
			Assert.Equal(start.AddDays(2), SkedEntryAccumVals.CreateFromEntry(strips[4]).Date);
			Assert.Equal(2, SkedEntryAccumVals.CreateFromEntry(strips[4]).ShootDay);
		}

		// Shoot days count up only after a day break; a start date on a day off and every day after a
		// break skip the days off.
		[Fact]
		public void ShootDaysAndDatesFollowDayBreaksAndDaysOff()
		{
			Item def = sked.CurEditItem;
			DateTime start = new DateTime(2031, 3, 2); // a Sunday
			def.SetAttr("ft_schedule_10", "ft_schedule_10_start_date", start);
			ConflictData off = new ConflictData();
			off.DowRecord.Mark('Y', false);
			off.Mark(new DateTime(2031, 3, 4), false);
			def.SetAttr("ft_schedule_10", "ft_schedule_10_daysoff", off.ToString());
			SkedUtil.AddEntryToEnd(app, def, SkedEntryUtil.NewBreakdownSheetEntry(Items, app, 4), null);
			SkedUtil.AddEntryToEnd(app, def, SkedEntryUtil.NewDayBreakEntry(Items, app, 5), null);
			SkedUtil.AddEntryToEnd(app, def, SkedEntryUtil.NewBreakdownSheetEntry(Items, app, 6), null);
			SkedUtil.AddEntryToEnd(app, def, SkedEntryUtil.NewDayBreakEntry(Items, app, 7), null);
			SkedUtil.RenumberEntries(app, def, SkedUtil.FigureDaysOff(app, def));

			List<SkedEntryAccumVals> v = Entries(def).Select(SkedEntryAccumVals.CreateFromEntry).ToList();
			Assert.Equal(new[] { 1, 1, 1, 2, 2, 3, 3 }, v.Select(x => x.ShootDay).ToArray());
			Assert.Equal(new[] { 3, 3, 3, 5, 5, 6, 6 }, v.Select(x => x.Date.Day).ToArray());
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, v.Select(x => x.OneBasedIdx).ToArray());
		}

		// Pages add up sheet by sheet within a day, in eighths, and start again after a day break;
		// banners and day breaks add nothing.
		[Fact]
		public void PagesAccumulateWithinADay()
		{
			Item def = sked.CurEditItem;
			SkedUtil.InsertAtIdx(app, def, SkedEntryUtil.NewEntry(Items, app, NewSheet("1", "7", "fts_sheet_int", "fts_sheet_day"), 3), 3, null);
			SkedUtil.AddEntryToEnd(app, def, SkedEntryUtil.NewBannerEntry(Items, app, 5), null);
			SkedUtil.AddEntryToEnd(app, def, SkedEntryUtil.NewEntry(Items, app, NewSheet("0", "3", "fts_sheet_int", "fts_sheet_day"), 6), null);
			SkedUtil.RenumberEntries(app, def, null);

			Assert.Equal("B 1.0 1.7 D B 0.3", Kinds(def));
			Assert.Equal(new[] { 0m, 1m, 2.875m, 2.875m, 0m, 0.375m }, Entries(def).Select(e => SkedEntryAccumVals.CreateFromEntry(e).Pages).ToArray());
			Assert.Contains("2 7/8", DayBreakText(Entries(def)[3]));
		}

		// A break goes in front of the sheet that takes the day past the limit; a sheet longer than
		// the limit gets a day of its own; the last day gets a closing break; earlier breaks go first.
		// The totals are read after the renumbering the stripboard's refresh does.
		[Fact]
		public void AutoDayBreaksPlacement()
		{
			Item def = sked.CurEditItem;
			foreach (Item s in new[] { NewSheet("1", "4", "fts_sheet_int", "fts_sheet_day"), NewSheet("4", "0", "fts_sheet_int", "fts_sheet_day"), NewSheet("0", "2", "fts_sheet_int", "fts_sheet_day"), NewSheet("0", "6", "fts_sheet_int", "fts_sheet_day") })
				SkedUtil.AddEntryToEnd(app, def, SkedEntryUtil.NewEntry(Items, app, s, 1), null);
			Assert.Equal("B 1.0 D 1.4 4.0 0.2 0.6", Kinds(def));

			DayBreakUtil.AutoDaybreaks(app, def, 3m);
			SkedUtil.RenumberEntries(app, def, null);

			Assert.Equal("B 1.0 1.4 D 4.0 D 0.2 0.6 D", Kinds(def));
			List<SkedEntryAccumVals> v = Entries(def).Select(SkedEntryAccumVals.CreateFromEntry).ToList();
			Assert.Equal(new[] { 2.5m, 4m, 1m }, new[] { v[3].Pages, v[5].Pages, v[8].Pages });
			Assert.Equal(new[] { 1, 2, 3 }, new[] { v[3].ShootDay, v[5].ShootDay, v[8].ShootDay });

			// Even the first sheet, alone over the limit, makes its own day and no day is empty.
			DayBreakUtil.AutoDaybreaks(app, def, 0.5m);
			Assert.Equal("B 1.0 D 1.4 D 4.0 D 0.2 D 0.6 D", Kinds(def));
		}
	}
}

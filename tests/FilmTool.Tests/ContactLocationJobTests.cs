using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Galdero.FilmTool;
using Galdero.Util;
using Galdero.Util.Conflicts;
using Galdero.Util.Designer;
using Xunit;

namespace FilmTool.Tests
{
	// Contacts and locations as the running program joins them: the menu items, the list, the
	// contact and location sections, the conflict dialog and the contact CSV dialogs.
	public class ContactLocationJobTests
	{
		// Clicks the main-menu item the layout builds for a resource key.
		internal static void ClickMenu(FTAppRoot app, string restext)
		{
			MenuItem mi = FindMenu(app.Winapp.Menu.MenuItems, restext);
			Assert.NotNull(mi);
			mi.PerformClick();
			Application.DoEvents();
		}
		static MenuItem FindMenu(Menu.MenuItemCollection items, string restext)
		{
			foreach (MenuItem mi in items)
			{
				IRoutedUI ui = mi as IRoutedUI;
				if (ui != null && ui.Router != null && ui.Router._INFO != null && ui.Router._INFO.ResText == restext) return mi;
				MenuItem sub = FindMenu(mi.MenuItems, restext);
				if (sub != null) return sub;
			}
			return null;
		}
		static T Section<T>(FTAppRoot app) where T : class
		{
			long[] ids = app.Winapp.ViewMgr.GetPanesByType(typeof(T));
			Assert.NotEmpty(ids);
			return app.Winapp.ViewMgr.GetViewPane(ids[0]) as T;
		}
		static Item Only(FTAppRoot app, string table)
		{
			ArrayList guids = app.DocMgr.UserDoc.Items.FindItems_ByTable(table);
			Assert.Single(guids);
			return app.DocMgr.UserDoc.Items.GetItem((string)guids[0]);
		}
		// Types into a box as a user does: focus it, change the text, then leave it so the binding writes.
		static void Type(TextBox box, string text, Control next)
		{
			box.Focus();
			box.Text = text;
			next.Focus();
			Application.DoEvents();
		}
		// Answers the conflict dialog the Availability button opens: marks the week days, marks the
		// dates chosen in the calendar, then OK.
		static void AnswerConflictDialog(Button availability, char[] days, DateTime from, DateTime to)
		{
			Exception err = null;
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				designer_conflict_data dlg = null;
				foreach (Form f in Application.OpenForms) if (f is designer_conflict_data) dlg = (designer_conflict_data)f;
				if (dlg == null) return;
				t.Stop();
				try
				{
					Button[] btns = { dlg._BTN_DOW_MONDAY, dlg._BTN_DOW_TUESDAY, dlg._BTN_DOW_WEDNESDAY, dlg._BTN_DOW_THURSDAY, dlg._BTN_DOW_FRIDAY, dlg._BTN_DOW_SATURDAY, dlg._BTN_DOW_SUNDAY };
					foreach (Button b in btns) if (Array.IndexOf(days, ((string)b.Tag)[0]) >= 0) b.PerformClick();
					((MonthCalendar)dlg._MONTHS.Controls[0]).SelectionRange = new System.Windows.Forms.SelectionRange(from, to);
					dlg._CB_UNAVAIL.Checked = true;
					dlg._BTN_OK.PerformClick();
				}
				catch (Exception e) { err = e; dlg.DialogResult = DialogResult.Cancel; }
			};
			t.Start();
			availability.PerformClick();
			t.Dispose();
			if (err != null) throw err;
		}

		// Job 58: Contacts > New Contact makes a named contact and the contact section edits it.
		[Fact]
		public void NewContactMenuMakesContactAndOpensItsSection()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				ClickMenu(app, "ts_menu_contact_addnew");
				Item contact = Only(app, "t_contact_10");
				string fallback = app.ResStr("fts_contact_name_fallback");
				Assert.Equal(fallback, contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));
				Assert.Equal(fallback, contact.GetStringAttr("t_contact_10", "t_contact_10_firstname"));

				FTContactTab tab = Section<FTContactTab>(app);
				Assert.Same(contact, tab.CurEditItem);
				Assert.Equal(fallback, ((designer_contact_tab)tab.Ctrl)._GEN_CTRL._TB_DISPNAME.Text);
			}
			finally { AppStart.Stop(app); }
		}

		// Job 59: the contact's pages write the item, and the display name follows the typed names.
		[Fact]
		public void ContactPagesWriteTheContactAndDisplayNameEchoesTheNames()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				ClickMenu(app, "ts_menu_contact_addnew");
				Item contact = Only(app, "t_contact_10");
				designer_contact_tab des = (designer_contact_tab)Section<FTContactTab>(app).Ctrl;
				designer_contact_general gen = des._GEN_CTRL;

				Type(gen._TB_FNAME, "John", gen._TB_LNAME);
				Type(gen._TB_LNAME, "Smith", gen._TB_MNAME);
				Type(gen._TB_MNAME, "Q", gen._TB_MOBILE);
				Type(gen._TB_MOBILE, "555-0102", gen._TB_JOB);
				Assert.Equal("Smith, John Q", gen._TB_DISPNAME.Text);
				Assert.Equal("Smith, John Q", contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));
				Assert.Equal("Smith", contact.GetStringAttr("t_contact_10", "t_contact_10_lastname"));
				Assert.Equal("555-0102", contact.GetStringAttr("t_contact_10", "t_contact_10_mobilephone"));

				// A display name of the user's own stops the echo.
				Type(gen._TB_DISPNAME, "Johnny", gen._TB_FNAME);
				Type(gen._TB_FNAME, "Jon", gen._TB_LNAME);
				Assert.Equal("Johnny", contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));

				des._TABCTRL.SelectedTab = des._HOME;
				Type(des._HOME_CTRL._TB_CITY, "Portland", des._HOME_CTRL._TB_STATE);
				des._TABCTRL.SelectedTab = des._BUSINESS;
				Type(des._BIZ_CTRL._TB_COMPANY, "Berg Films", des._BIZ_CTRL._TB_CITY);
				des._TABCTRL.SelectedTab = des._OTHER;
				TextBox notes = (TextBox)FindTagged(des._OTHER, "t_contact_10_notes");
				Type(notes, "Bring ladder", notes);
				des._TABCTRL.SelectedTab = des._GENERAL;
				Assert.Equal("Portland", contact.GetStringAttr("t_contact_10", "t_contact_10_homecity"));
				Assert.Equal("Berg Films", contact.GetStringAttr("t_contact_10", "t_contact_10_bizcompany"));
				Assert.Equal("Bring ladder", contact.GetStringAttr("t_contact_10", "t_contact_10_notes"));
			}
			finally { AppStart.Stop(app); }
		}
		static Control FindTagged(Control parent, string tag)
		{
			foreach (Control c in parent.Controls)
			{
				if (tag.Equals(c.Tag)) return c;
				Control sub = FindTagged(c, tag);
				if (sub != null) return sub;
			}
			return null;
		}

		// Job 60: the Availability button's dialog stores the unavailable days and dates on the contact.
		[Fact]
		public void ContactAvailabilityStoresUnavailableDaysAndDates()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				ClickMenu(app, "ts_menu_contact_addnew");
				Item contact = Only(app, "t_contact_10");
				designer_contact_general gen = ((designer_contact_tab)Section<FTContactTab>(app).Ctrl)._GEN_CTRL;
				DateTime day = DateTime.Today.AddDays(3);

				AnswerConflictDialog(gen._BTN_AVAIL, new char[] { 'M', 'S' }, day, day);

				ConflictData cd = ConflictData.FromString(contact.GetStringAttr("t_contact_10", "t_contact_10_conflict_data"));
				Assert.False(cd.DowRecord.IsAvailable(DayOfWeek.Monday));
				Assert.False(cd.DowRecord.IsAvailable(DayOfWeek.Saturday));
				Assert.True(cd.DowRecord.IsAvailable(DayOfWeek.Tuesday));
				Assert.False(cd.IsAvailable(day));
				DateTime other = day.AddDays(1);
				while (other.DayOfWeek == DayOfWeek.Monday || other.DayOfWeek == DayOfWeek.Saturday) other = other.AddDays(1);
				Assert.True(cd.IsAvailable(other));
			}
			finally { AppStart.Stop(app); }
		}

		// Job 61: New Item > New Location makes a numbered location and the location section edits it.
		[Fact]
		public void NewLocationMenuMakesLocationAndOpensItsSection()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				ClickMenu(app, "fts_menu_new_location");
				Item loc = Only(app, "t_location_10");
				Assert.Equal("New Location (1)", loc.GetStringAttr("t_location_10", "t_location_10_name"));

				FTLocationTab tab = Section<FTLocationTab>(app);
				Assert.Same(loc, tab.CurEditItem);
				Assert.Equal("New Location (1)", ((designer_location_tab)tab.Ctrl).GeneralCtrl.TextBoxName.Text);
			}
			finally { AppStart.Stop(app); }
		}

		// Job 62: the location section writes the location, links the contact dropped on its contact
		// box (as the list drags it), and its Availability button stores the location's availability.
		[Fact]
		public void LocationSectionEditsLinksContactAndRecordsAvailability()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				ClickMenu(app, "ts_menu_contact_addnew");
				Item contact = Only(app, "t_contact_10");
				contact.SetAttr("t_contact_10", "t_contact_10_dispname", "Berg, Anna");
				contact.SetAttr("t_contact_10", "t_contact_10_mobilephone", "555-0102");
				ClickMenu(app, "fts_menu_new_location");
				Item loc = Only(app, "t_location_10");
				designer_location_tab des = (designer_location_tab)Section<FTLocationTab>(app).Ctrl;
				designer_location_general gen = des.GeneralCtrl;

				Type(gen.TextBoxName, "Old Mill", gen.TextBoxTel);
				Type(gen.TextBoxTel, "555-0900", gen.TextBoxName);
				Assert.Equal("Old Mill", loc.GetStringAttr("t_location_10", "t_location_10_name"));
				Assert.Equal("555-0900", loc.GetStringAttr("t_location_10", "t_location_10_tel"));

				DataObject drag = UtilUI.MakeDropObj("ts_ddkey_grid_default", contact.GUID);
				DragEventArgs dea = new DragEventArgs(drag, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
				typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gen.TextBoxContact, new object[] { dea });
				Assert.Same(contact, loc.GetLink("t_location_10", "guid_location_10_contact"));
				Assert.Equal("Berg, Anna", gen.TextBoxContact.Text);
				Assert.Equal("Berg, Anna (555-0102 (m))", LocationsUtil.ContactNameAndAllTelsFromLoc(app, loc));

				DateTime from = DateTime.Today.AddDays(2), to = from.AddDays(3);
				AnswerConflictDialog(gen._BTN_AVAIL, new char[] { 'Y' }, from, to);
				ConflictData cd = ConflictData.FromString(loc.GetStringAttr("t_location_10", "t_location_10_conflict_data"));
				Assert.False(cd.DowRecord.IsAvailable(DayOfWeek.Sunday));
				Assert.True(cd.DowRecord.IsAvailable(DayOfWeek.Monday));
				Assert.False(cd.IsAvailable(from));
				Assert.False(cd.IsAvailable(to));
				Assert.Null(contact.GetStringAttr("t_contact_10", "t_contact_10_conflict_data"));
			}
			finally { AppStart.Stop(app); }
		}

		// Imports a file through the contacts import dialog as its OK button does.
		static void Import(FTAppRoot app, string path)
		{
			Hash opts = new Hash();
			opts.SafeSetStr("FileName", path);
			ImportContactsFileDialog dlg = new ImportContactsFileDialog(app, opts);
			CancelEventArgs ok = new CancelEventArgs();
			dlg.FileOk(null, ok);
			Assert.False(ok.Cancel);
			Assert.Null(dlg.Status);
		}
		static Item ContactNamed(FTAppRoot app, string dispname)
		{
			string guid = app.DocMgr.UserDoc.Items.FindItemGuid_ByUniqueAttrKeyVal("t_contact_10", "t_contact_10_dispname", dispname);
			Assert.NotNull(guid);
			return app.DocMgr.UserDoc.Items.GetItem(guid);
		}

		// Job 16: Contacts > Import Contacts reads a CSV whose header names the columns, in any order
		// and with columns missing, and makes one contact per row.
		[Fact]
		public void ImportContactsMapsCsvColumnsToContacts()
		{
			FTAppRoot app = AppStart.Start();
			string dir = Path.Combine(Path.GetTempPath(), "contact_csv_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				string several = Path.Combine(dir, "several.csv"), missing = Path.Combine(dir, "missing.csv");
				File.WriteAllText(several, "First Name,Last Name,Name,E-mail Address,Home City,Mobile Phone,Business City,Company,Job Title\r\n"
					+ "Anna,Berg,,anna@example.com,Portland,555-0102,,\"Berg Films, LLC\",Producer\r\n"
					+ ",,Carl Dean,carl@example.com,,,Austin,,\r\n"
					+ ",,\"Evans, Fay M\",,,,,,\r\n");
				File.WriteAllText(missing, "Last Name,First Name,Mobile Phone\r\nJones,Ida,555-0301\r\nLee,Kim\r\n");

				Import(app, several);
				Assert.Equal(3, app.DocMgr.UserDoc.Items.TableCount("t_contact_10"));
				Item anna = ContactNamed(app, "Berg, Anna");
				Assert.Equal("Portland", anna.GetStringAttr("t_contact_10", "t_contact_10_homecity"));
				Assert.Equal("Berg Films, LLC", anna.GetStringAttr("t_contact_10", "t_contact_10_bizcompany"));
				Assert.Equal("555-0102", anna.GetStringAttr("t_contact_10", "t_contact_10_mobilephone"));
				Item carl = ContactNamed(app, "Dean, Carl");
				Assert.Equal("Carl", carl.GetStringAttr("t_contact_10", "t_contact_10_firstname"));
				Assert.Equal("Austin", carl.GetStringAttr("t_contact_10", "t_contact_10_bizcity"));
				Assert.Equal("M", ContactNamed(app, "Evans, Fay M").GetStringAttr("t_contact_10", "t_contact_10_midname"));

				Import(app, missing);
				Assert.Equal(5, app.DocMgr.UserDoc.Items.TableCount("t_contact_10"));
				Assert.Equal("555-0301", ContactNamed(app, "Jones, Ida").GetStringAttr("t_contact_10", "t_contact_10_mobilephone"));
				Assert.Equal("Kim", ContactNamed(app, "Lee, Kim").GetStringAttr("t_contact_10", "t_contact_10_firstname"));
			}
			finally { AppStart.Stop(app); Directory.Delete(dir, true); }
		}

		// The import splits a lone display name into its parts (comma form kept, space form turned
		// round, a trailing generation dropped, names joined by "and" left whole) and refuses a file
		// with no data row or with a blank header cell, making no contacts.
		[Fact]
		public void ImportSplitsDisplayNamesAndRefusesBadFiles()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				Assert.NotNull(ContactsUtil.ImportCsv(app, "Name,Notes\r\n"));
				Assert.NotNull(ContactsUtil.ImportCsv(app, "Name,,Notes\r\nAnna Berg,x,y\r\n"));
				Assert.Equal(0, app.DocMgr.UserDoc.Items.TableCount("t_contact_10"));

				Assert.Null(ContactsUtil.ImportCsv(app, "Name\r\n\"Smith, John Q\"\r\nMary Ann Lee Jr.\r\nTom and Jerry\r\n"));
				Item smith = ContactNamed(app, "Smith, John Q");
				Assert.Equal("John", smith.GetStringAttr("t_contact_10", "t_contact_10_firstname"));
				Assert.Equal("Q", smith.GetStringAttr("t_contact_10", "t_contact_10_midname"));
				Item lee = ContactNamed(app, "Lee, Mary Ann");
				Assert.Equal("Lee", lee.GetStringAttr("t_contact_10", "t_contact_10_lastname"));
				Assert.Equal("Ann", lee.GetStringAttr("t_contact_10", "t_contact_10_midname"));
				Assert.Null(ContactNamed(app, "Tom and Jerry").GetStringAttr("t_contact_10", "t_contact_10_lastname"));
			}
			finally { AppStart.Stop(app); }
		}

		// Job 17: Contacts > Export Contacts writes the header and one row per contact, each cell under
		// its own column.
		[Fact]
		public void ExportContactsWritesOneAlignedRowPerContact()
		{
			FTAppRoot app = AppStart.Start();
			string dir = Path.Combine(Path.GetTempPath(), "contact_csv_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				ClickMenu(app, "ts_menu_contact_addnew");
				Item contact = Only(app, "t_contact_10");
				contact.SetAttr("t_contact_10", "t_contact_10_dispname", "Dean, Carl");
				contact.SetAttr("t_contact_10", "t_contact_10_email_primary", "carl@example.com");
				contact.SetAttr("t_contact_10", "t_contact_10_bizcity", "Austin");
				contact.SetAttr("t_contact_10", "t_contact_10_bizcompany", "Dean, Inc");
				ClickMenu(app, "ts_menu_contact_addnew");

				string path = Path.Combine(dir, "out.csv");
				Hash opts = new Hash();
				opts.SafeSetStr("FileName", path);
				ExportContactsFileDialog dlg = new ExportContactsFileDialog(app, opts);
				CancelEventArgs ok = new CancelEventArgs();
				dlg.FileOk(null, ok);
				Assert.False(ok.Cancel);

				ArrayList recs = TextRecordParser.ParseCSV(File.ReadAllText(path), null);
				Assert.Equal(3, recs.Count);
				ArrayList header = (ArrayList)recs[0];
				Assert.Equal(str_t_csv_contacts_import.ExportHeader, string.Join(",", (string[])header.ToArray(typeof(string))));
				ArrayList carl = (ArrayList)recs[1];
				if (!"Dean, Carl".Equals(carl[header.IndexOf("Name")])) carl = (ArrayList)recs[2];
				foreach (ArrayList rec in recs) Assert.Equal(header.Count, rec.Count);
				Assert.Equal("Dean, Carl", carl[header.IndexOf("Name")]);
				Assert.Equal("carl@example.com", carl[header.IndexOf("E-mail Address")]);
				Assert.Equal("Austin", carl[header.IndexOf("Business City")]);
				Assert.Equal("Dean, Inc", carl[header.IndexOf("Company")]);
			}
			finally { AppStart.Stop(app); Directory.Delete(dir, true); }
		}

		// The phone and address texts the reports print are built from the ftset_contact_* formats,
		// the shipped ones or the document's own.
		[Fact]
		public void PhoneAndAddressTextsFollowTheContactFormats()
		{
			FTAppRoot app = AppStart.Start();
			try
			{
				ClickMenu(app, "ts_menu_contact_addnew");
				Item c = Only(app, "t_contact_10");
				c.SetAttr("t_contact_10", "t_contact_10_dispname", "Berg, Anna");
				c.SetAttr("t_contact_10", "t_contact_10_mobilephone", "555-0102");
				c.SetAttr("t_contact_10", "t_contact_10_bizfax", "555-0104");
				string[] home = { "3 Oak Rd", "Portland", "OR", "97201", "USA" };
				for (int i = 0; i < home.Length; i++) c.SetAttr("t_contact_10", ContactsUtil.ContactHomeAddressKeys[i], home[i]);
				string[] biz = { "Berg Films", "1 Studio Way", "Burbank", "CA", "91505", "USA" };
				for (int i = 0; i < biz.Length; i++) c.SetAttr("t_contact_10", ContactsUtil.ContactBizAddressKeys[i], biz[i]);

				Assert.Equal("(555-0102 (m), 555-0104 (f))", ContactsUtil.ContactAllTels(app, c));
				Assert.Equal("Berg, Anna (555-0102 (m), 555-0104 (f))", ContactsUtil.ContactNameAndAllTels(app, c));
				Assert.Equal("3 Oak Rd, Portland\r\nOR\r\n97201  USA", ContactsUtil.FullHomeAddress(app, c));
				Assert.Equal("Berg Films\r\n1 Studio Way\r\nBurbank, CA\r\n91505  USA", ContactsUtil.FullBizAddress(app, c));

				app.Settings.Set("ftset_contact_mobile_tel_fmt", "M: {0}");
				app.Settings.Set("ftset_contact_name_tel_fmt", "{0} - {1}");
				app.Settings.Set("ftset_contact_full_home_address_fmt", "{1} ({4})");
				Assert.Equal("Berg, Anna - (M: 555-0102, 555-0104 (f))", ContactsUtil.ContactNameAndAllTels(app, c));
				Assert.Equal("Portland (USA)", ContactsUtil.FullHomeAddress(app, c));
			}
			finally { AppStart.Stop(app); }
		}
	}
}

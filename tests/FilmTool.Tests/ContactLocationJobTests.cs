using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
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
	public class ContactLocationJobTests : IDisposable
	{
		readonly FTAppRoot app = AppStart.Start();

		public void Dispose() { AppStart.Stop(app); }

		static Item Only(FTAppRoot app, string table)
		{
			ArrayList guids = app.DocMgr.UserDoc.Items.FindItems_ByTable(table);
			Assert.Single(guids);
			return app.DocMgr.UserDoc.Items.GetItem((string)guids[0]);
		}
		// Answers the conflict dialog the Availability button opens: marks the week days, marks the
		// dates chosen in the calendar, then OK.
		static void AnswerConflictDialog(Button availability, char[] days, DateTime from, DateTime to)
		{
			using (AppStart.Answer(f =>
			{
				designer_conflict_data dlg = (designer_conflict_data)f;
				Button[] btns = { dlg._BTN_DOW_MONDAY, dlg._BTN_DOW_TUESDAY, dlg._BTN_DOW_WEDNESDAY, dlg._BTN_DOW_THURSDAY, dlg._BTN_DOW_FRIDAY, dlg._BTN_DOW_SATURDAY, dlg._BTN_DOW_SUNDAY };
				foreach (Button b in btns) if (Array.IndexOf(days, ((string)b.Tag)[0]) >= 0) b.PerformClick();
				((MonthCalendar)dlg._MONTHS.Controls[0]).SelectionRange = new System.Windows.Forms.SelectionRange(from, to);
				dlg._CB_UNAVAIL.Checked = true;
				dlg._BTN_OK.PerformClick();
				return DialogResult.OK;
			}))
				availability.PerformClick();
		}

		// Job 58: Contacts > New Contact makes a named contact and the contact section edits it.
		[Fact]
		public void NewContactMenuMakesContactAndOpensItsSection()
		{
			AppStart.Click(app, "ts_menu_contact_addnew");
			Item contact = Only(app, "t_contact_10");
			string fallback = app.ResStr("fts_contact_name_fallback");
			Assert.Equal(fallback, contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));
			Assert.Equal(fallback, contact.GetStringAttr("t_contact_10", "t_contact_10_firstname"));

			FTContactTab tab = AppStart.Pane<FTContactTab>(app);
			Assert.Same(contact, tab.CurEditItem);
			Assert.Equal(fallback, ((designer_contact_tab)tab.Ctrl)._GEN_CTRL._TB_DISPNAME.Text);
		}

		// Job 59: the contact's pages write the item, and the display name follows the typed names.
		[Fact]
		public void ContactPagesWriteTheContactAndDisplayNameEchoesTheNames()
		{
			AppStart.Click(app, "ts_menu_contact_addnew");
			Item contact = Only(app, "t_contact_10");
			designer_contact_tab des = (designer_contact_tab)AppStart.Pane<FTContactTab>(app).Ctrl;
			designer_contact_general gen = des._GEN_CTRL;

			AppStart.Enter(gen._TB_FNAME, "John");
			AppStart.Enter(gen._TB_LNAME, "Smith");
			AppStart.Enter(gen._TB_MNAME, "Q");
			AppStart.Enter(gen._TB_MOBILE, "555-0102");
			Assert.Equal("Smith, John Q", gen._TB_DISPNAME.Text);
			Assert.Equal("Smith, John Q", contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));
			Assert.Equal("Smith", contact.GetStringAttr("t_contact_10", "t_contact_10_lastname"));
			Assert.Equal("555-0102", contact.GetStringAttr("t_contact_10", "t_contact_10_mobilephone"));

			// The next new contact starts unnamed, not with the shown one's names, and echoes its own.
			AppStart.Click(app, "ts_menu_contact_addnew");
			contact = AppStart.Pane<FTContactTab>(app).CurEditItem;
			Assert.Equal(app.ResStr("fts_contact_name_fallback"), contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));
			AppStart.Enter(gen._TB_FNAME, "Anna");
			Assert.Equal("Anna", contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));

			// A display name of the user's own stops the echo.
			AppStart.Enter(gen._TB_DISPNAME, "Johnny");
			AppStart.Enter(gen._TB_FNAME, "Jon");
			Assert.Equal("Johnny", contact.GetStringAttr("t_contact_10", "t_contact_10_dispname"));

			des._TABCTRL.SelectedTab = des._HOME;
			AppStart.Enter(des._HOME_CTRL._TB_CITY, "Portland");
			des._TABCTRL.SelectedTab = des._BUSINESS;
			AppStart.Enter(des._BIZ_CTRL._TB_COMPANY, "Berg Films");
			des._TABCTRL.SelectedTab = des._OTHER;
			TextBox notes = AppStart.Find<TextBox>(des._OTHER, c => "t_contact_10_notes".Equals(c.Tag));
			AppStart.Enter(notes, "Bring ladder");
			des._TABCTRL.SelectedTab = des._GENERAL;
			Assert.Equal("Portland", contact.GetStringAttr("t_contact_10", "t_contact_10_homecity"));
			Assert.Equal("Berg Films", contact.GetStringAttr("t_contact_10", "t_contact_10_bizcompany"));
			Assert.Equal("Bring ladder", contact.GetStringAttr("t_contact_10", "t_contact_10_notes"));
		}

		// Job 60: the Availability button's dialog stores the unavailable days and dates on the contact.
		[Fact]
		public void ContactAvailabilityStoresUnavailableDaysAndDates()
		{
			AppStart.Click(app, "ts_menu_contact_addnew");
			Item contact = Only(app, "t_contact_10");
			designer_contact_general gen = ((designer_contact_tab)AppStart.Pane<FTContactTab>(app).Ctrl)._GEN_CTRL;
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

		// Job 61: New Item > New Location makes a numbered location and the location section edits it.
		[Fact]
		public void NewLocationMenuMakesLocationAndOpensItsSection()
		{
			AppStart.Click(app, "fts_menu_new_location");
			Item loc = Only(app, "t_location_10");
			Assert.Equal("New Location (1)", loc.GetStringAttr("t_location_10", "t_location_10_name"));

			FTLocationTab tab = AppStart.Pane<FTLocationTab>(app);
			Assert.Same(loc, tab.CurEditItem);
			Assert.Equal("New Location (1)", ((designer_location_tab)tab.Ctrl).GeneralCtrl.TextBoxName.Text);
		}

		// Job 62: the location section writes the location, links the contact dropped on its contact
		// box (as the list drags it), and its Availability button stores the location's availability.
		[Fact]
		public void LocationSectionEditsLinksContactAndRecordsAvailability()
		{
			AppStart.Click(app, "ts_menu_contact_addnew");
			Item contact = Only(app, "t_contact_10");
			contact.SetAttr("t_contact_10", "t_contact_10_dispname", "Berg, Anna");
			contact.SetAttr("t_contact_10", "t_contact_10_mobilephone", "555-0102");
			AppStart.Click(app, "fts_menu_new_location");
			Item loc = Only(app, "t_location_10");
			designer_location_tab des = (designer_location_tab)AppStart.Pane<FTLocationTab>(app).Ctrl;
			designer_location_general gen = des.GeneralCtrl;

			AppStart.Enter(gen.TextBoxName, "Old Mill");
			AppStart.Enter(gen.TextBoxTel, "555-0900");
			Assert.Equal("Old Mill", loc.GetStringAttr("t_location_10", "t_location_10_name"));
			Assert.Equal("555-0900", loc.GetStringAttr("t_location_10", "t_location_10_tel"));

			AppStart.Drop(gen.TextBoxContact, "ts_ddkey_grid_default", contact);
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
			using (TempDir dir = new TempDir())
			{
				string several = dir.File("several.csv"), missing = dir.File("missing.csv");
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
		}

		// The import splits a lone display name into its parts (comma form kept, space form turned
		// round, a trailing generation dropped, names joined by "and" left whole) and refuses a file
		// with no data row or with a blank header cell, making no contacts.
		[Fact]
		public void ImportSplitsDisplayNamesAndRefusesBadFiles()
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

		// Job 17: Contacts > Export Contacts writes the header and one row per contact, each cell under
		// its own column.
		[Fact]
		public void ExportContactsWritesOneAlignedRowPerContact()
		{
			using (TempDir dir = new TempDir())
			{
				AppStart.Click(app, "ts_menu_contact_addnew");
				Item contact = Only(app, "t_contact_10");
				contact.SetAttr("t_contact_10", "t_contact_10_dispname", "Dean, Carl");
				contact.SetAttr("t_contact_10", "t_contact_10_email_primary", "carl@example.com");
				contact.SetAttr("t_contact_10", "t_contact_10_bizcity", "Austin");
				contact.SetAttr("t_contact_10", "t_contact_10_bizcompany", "Dean, Inc");
				AppStart.Click(app, "ts_menu_contact_addnew");

				string path = dir.File("out.csv");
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
		}

		// The phone and address texts the reports print are built from the ftset_contact_* formats,
		// the shipped ones or the document's own.
		[Fact]
		public void PhoneAndAddressTextsFollowTheContactFormats()
		{
			AppStart.Click(app, "ts_menu_contact_addnew");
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
	}
}

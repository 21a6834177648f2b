using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Galdero.Compress.Crypto;
using Galdero.Util;
using Galdero.Util.Console;
using Xunit;

namespace FilmTool.Tests
{
	public class UtilTests
	{
		static TableRoot Root()
		{
			Hashtable h = new Hashtable();
			h["k_label"] = "Label!"; h["k_btn"] = "Button!"; h["k_cb"] = "Check!"; h["k_form"] = "Form!"; h["k_tb"] = "Value!";
			return new TableRoot(h);
		}

		[Fact]
		public void EditorRequestsReachTheSnarferBranchesTheirNamesSay()
		{
			TableRoot root = Root();
			Panel p = new Panel();
			Label l = new Label(); l.Tag = "k_label";
			Button b = new Button(); b.Tag = "k_btn";
			CheckBox cb = new CheckBox(); cb.Tag = "k_cb";
			TextBox tb = new TextBox(); tb.Tag = "k_tb";
			p.Controls.AddRange(new Control[] { l, b, cb, tb });
			Action reset = () => { l.Text = b.Text = cb.Text = "x"; tb.Text = "typed"; };

			// A changed item reloads values only; captions stay (SkedTab DATA, BdiInfoTab SetDataOnly).
			reset();
			Snarfer.SnarfControl(root, null, p, SnarfOpts.DATA | SnarfOpts.SetDataOnly | SnarfOpts.REFRESH_VALUES);
			Assert.Equal(new[] { "x", "x", "x", "typed" }, new[] { l.Text, b.Text, cb.Text, tb.Text });

			// A language reset rereads every caption; bindings without an item leave the box empty.
			const SnarfOpts NESETLANG = SnarfOpts.SetButtonProps | SnarfOpts.SetEditProps | SnarfOpts.SetCheckBoxProps | SnarfOpts.SetComboProps | SnarfOpts.SetGridColLabels
				| SnarfOpts.SetGridFieldNames | SnarfOpts.SetHighLevelLabels | SnarfOpts.SetSearchClauseProps | SnarfOpts.SetSearchTypeWidgets;
			foreach (SnarfOpts lang in new[] { NESETLANG, SnarfOpts.CONTROLS | SnarfOpts.CONSTS | SnarfOpts.OVERWRITE, SnarfOpts.ALL_WIDGETS })
			{
				reset();
				Snarfer.SnarfControl(root, null, p, lang);
				Assert.Equal(new[] { "Label!", "Button!", "Check!", "" }, new[] { l.Text, b.Text, cb.Text, tb.Text });
			}

			// Clearing empties the value boxes and leaves the captions alone.
			foreach (SnarfOpts clear in new[] { SnarfOpts.ClearData, SnarfOpts.CLEAR_VALUES })
			{
				reset();
				Snarfer.SnarfControl(root, null, p, clear);
				Assert.Equal(new[] { "x", "x", "x", "" }, new[] { l.Text, b.Text, cb.Text, tb.Text });
			}
		}

		[Fact]
		public void DialogRequestsFillCaptionsAndOneShotValues()
		{
			TableRoot root = Root();
			// MenuHelp's raw mask and DayBreakUtil's ALL_SNARF both ask for the dialog set.
			foreach (SnarfOpts opts in new[] { (SnarfOpts)37593472, SnarfOpts.ALL_SNARF })
			{
				Form f = new Form(); f.Tag = "k_form";
				TextBox tb = new TextBox(); tb.Tag = "k_tb";
				f.Controls.Add(tb);
				Snarfer.SnarfForm(root, null, f, opts);
				Assert.Equal("Form!", f.Text);
				Assert.Equal("Value!", tb.Text);

				tb.Text = "kept";
				Snarfer.SnarfForm(root, null, f, SnarfOpts.dialog_init_no_binding);
				Assert.Equal("kept", tb.Text);
			}
		}

		[Fact]
		public void DateParsersReadWhatTheWritersWrite()
		{
			DateTime d = new DateTime(2024, 3, 5), got;
			Assert.True(UtilMisc.DateTimeFromDDMMYYYY(UtilMisc.DateTimeToDDMMYYYY(d), out got));
			Assert.Equal(d, got);
			// Registration records carry dates written by UserInfo, with any one separator.
			Assert.True(UtilMisc.DDMMYYYYSep_ToDateTime(UserInfo.DateTimeToDDMMYYYY_Sep(d), out got));
			Assert.Equal(d, got);
			Assert.True(UtilMisc.DDMMYYYYSep_ToDateTime("05.03.2024", out got));
			Assert.Equal(d, got);
			Assert.True(UtilMisc.MilitaryHHMMToDateTime(UtilMisc.DateTimeToMilitaryHHMM(d.AddHours(21).AddMinutes(7)), out got));
			Assert.Equal(DateTime.Today.AddHours(21).AddMinutes(7), got);

			foreach (string bad in new[] { null, "31022024", "0503202", "05-03-24", "5/3/2024" })
				Assert.False(UtilMisc.DateTimeFromDDMMYYYY(bad, out got));
			foreach (string bad in new[] { "05/03-2024", "05032024xx", "5/3/2024", "0503/2024/" })
				Assert.False(UtilMisc.DDMMYYYYSep_ToDateTime(bad, out got));
			foreach (string bad in new[] { "2400", "0960", "930", "09:3" })
				Assert.False(UtilMisc.MilitaryHHMMToDateTime(bad, out got));
		}

		[Fact]
		public void ResxArgParserTakesSwitchesAndChecksHowTheyCombine()
		{
			TextWriter saved = Diag.ConsoleOut;
			try
			{
				StringWriter sw = new StringWriter();
				ResxArgParser ap = new ResxArgParser(sw);
				Assert.True(ap.Parse(new[] { "/t:notes.txt", "/N:notes", "-o:out.resx", "/a" }));
				Assert.Equal(new[] { "notes.txt", "notes", "out.resx" }, new[] { ap.TextFile, ap.ResourceName, ap.OutputFile });
				Assert.True(ap.Append);
				Assert.DoesNotContain("Usage:", sw.ToString());

				// Each switch is fine, but a text file needs a name: OnDoneParse refuses, usage follows.
				sw = new StringWriter();
				Assert.False(new ResxArgParser(sw).Parse(new[] { "/t:notes.txt", "/o:out.resx" }));
				Assert.Contains("Must include resource name", sw.ToString());
				Assert.Contains("Usage:", sw.ToString());

				// An unknown switch, an empty value or a bare argument stops the parse and is named.
				foreach (string bad in new[] { "/x", "/o:", "loose.txt" })
				{
					sw = new StringWriter();
					Assert.False(new ResxArgParser(sw).Parse(new[] { bad, "/t:notes.txt", "/n:notes" }));
					Assert.Contains("Command-line switch error: " + bad, sw.ToString());
					Assert.DoesNotContain("Using text file", sw.ToString());
				}

				// /? asks for usage without an error; /s for the schema (empty on Mono) instead.
				sw = new StringWriter();
				Assert.False(new ResxArgParser(sw).Parse(new[] { "/?" }));
				Assert.Contains("Usage:", sw.ToString());
				Assert.DoesNotContain("switch error", sw.ToString());
				sw = new StringWriter();
				Assert.False(new ResxArgParser(sw).Parse(new[] { "/s" }));
				Assert.DoesNotContain("Usage:", sw.ToString());
			}
			finally { Diag.ConsoleOut = saved; }
		}
	}
}

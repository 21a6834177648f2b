/*
 * Each test writes an RTF body to its own file in a temporary directory, parses it with
 * RtfToTextSimple or a logging writer, then checks the text and what RtfReader holds afterwards.
 * The colour and style checks read RtfReader's static tables, so they depend on the parse just
 * before them.
 */
using System;
using System.Drawing;
using System.IO;
using Galdero.Util;
using Galdero.Util.Rtf;
using Xunit;

namespace FilmTool.Tests
{
	public class RtfTests : IDisposable
	{
		readonly TempDir _dir = new TempDir();

		public void Dispose() { _dir.Dispose(); }

		string Rtf(string body)
		{
			// A new name on each call keeps two bodies in one test from overwriting each other.
			string file = _dir.File(Guid.NewGuid().ToString("N") + ".rtf");
			File.WriteAllText(file, body);
			return file;
		}

		static string Text(RtfToTextSimple writer, string file)
		{
			// Parse returns false for a missing file, so asserting here fails the test instead of
			// reading an earlier result.
			Assert.True(writer.Parse(file));
			return writer.GetParsedData() as string;
		}

		/// <summary>
		/// The colour table's first entry is empty, so red and blue get indexes 1 and 2.
		/// </summary>
		const string Tables =
			"{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\froman Times;}{\\f1\\ftech Symbol;}}\r\n"
			+ "{\\colortbl;\\red255\\green0\\blue0;\\red0\\green0\\blue255;}\r\n"
			+ "{\\stylesheet{\\s0 Normal;}{\\s253\\sbasedon0\\snext252 SCENE HEADING;}{\\*\\cs10\\additive Default Paragraph Font;}{\\s252 ACTION;}}\r\n";

		[Fact]
		public void ParseGivesTextColoursAndStyles()
		{
			string file = Rtf(Tables
				+ "\\pard\\s253 INT. HOUSE \\endash  DAY\\par\r\n"
				+ "\\pard\\s252 Pat {\\cf1\\b red} and {\\cf2 blue}\\tab done.\\par}");
			// \endash becomes U+2013, \par a newline and \tab a tab; the bold and colour groups
			// leave only their text.
			Assert.Equal("INT. HOUSE \u2013 DAY\nPat red and blue\tdone.\n", Text(new RtfToTextSimple(), file));

			Assert.Equal(Color.Red.ToArgb(), RtfReader.GetColor(1).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), RtfReader.GetColor(2).ToArgb());
			Assert.Equal(-1, RtfReader.GetColor(0).rtfCRed);	// the auto entry
			// Index 3 is past the two colours given.
			Assert.Null(RtfReader.GetColor(3));

			string styles = "";
			for (RTFStyle s = RtfReader.styleList; s != null; s = s.rtfNextStyle)
				styles += s.rtfSNum + "=" + s.rtfSName.ToString(0) + ";";
			// The styles come in stylesheet order, with the character style cs10 among them.
			Assert.Equal("0=Normal;253=SCENE HEADING;10=Default Paragraph Font;252=ACTION;", styles);
		}

		[Fact]
		public void TextGoesThroughTheCharacterSetOfDocumentAndFont()
		{
			// Text inside the f1 group takes that Symbol font's mapping; the "b" after the group
			// is back in f0.
			Assert.Equal("Caf\u00e9 \u2018x\u2019 \u03b1b", Text(new RtfToTextSimple(),
				Rtf(Tables + "Caf\\'e9 \\'91x\\'92 {\\f1 a}b}")));
			// The same byte maps differently under \mac and \pc, so the document's character set
			// chooses the mapping.
			Assert.Equal("Caf\u00e9", Text(new RtfToTextSimple(), Rtf("{\\rtf1\\mac Caf\\'8e}")));
			Assert.Equal("\u00c4", Text(new RtfToTextSimple(), Rtf("{\\rtf1\\pc \\'8e}")));
		}

		[Fact]
		public void DestinationsOutsideTheTextAreSkipped()
		{
			RtfToTextSimple writer = new RtfToTextSimple();
			string file = Rtf("{\\rtf1\\ansi{\\*\\generator Maker 1.0;}{\\info{\\title Secret}}"
				+ "a{\\*\\fldinst HYPERLINK x}{\\fldrslt link}{\\pict\\picw2 0a0b}\\bin3 {}}z}");
			// \bin3 takes the three bytes "{}}" as raw data, so their braces are not counted and
			// "z" is still text; only the field result "link" is kept.
			Assert.Equal("alinkz", Text(writer, file));
			Assert.True(writer.Unknown.Contains("generator"));
			Assert.False(writer.Unknown.Contains("pict"));
			Assert.Equal("generator\n", RtfUtil.UnknownReport(writer));

			Assert.False(writer.Parse(_dir.File("none.rtf")));
		}

		/// <summary>Records what a writer sees of a control word, as the script import writers read it.</summary>
		class Seen : RtfWriterBase
		{
			public string Log = "";
			public override bool ControlClass()
			{
				Log += RtfReader.rtfMajor + "/" + RtfReader.rtfMinor + "/" + RtfReader.rtfParam + "/" + RtfReader.rtfTextBuf.ToString(0) + " ";
				return base.ControlClass();
			}
			public override bool CharAttr()
			{
				// Returns without calling the base, so each character attribute is logged once.
				Log += "charattr ";
				return true;
			}
		}

		[Fact]
		public void ControlWordsReachWritersWithCodesAndText()
		{
			Seen seen = new Seen();
			Assert.True(seen.Parse(Rtf("{\\rtf1\\s253 a\\highlight3 b\\uld\\page}")));
			Assert.Equal("0/-1/1/\\rtf1 "
				+ RtfWriterBase.rtfParAttr + "/" + (int)Codes.rtfStyleNum + "/253/\\s253 "
				+ (int)Codes.rtfCharAttr + "/" + (int)Codes.rtfHighlight + "/3/\\highlight3 charattr "
				+ (int)Codes.rtfCharAttr + "/" + (int)Codes.rtfDotUnderline + "/" + (int)Codes.rtfNoParam + "/\\uld charattr "
				+ RtfWriterBase.rtfSpecialChar + "/" + (int)Codes.rtfPage + "/" + (int)Codes.rtfNoParam + "/\\page ", seen.Log);
		}
	}
}

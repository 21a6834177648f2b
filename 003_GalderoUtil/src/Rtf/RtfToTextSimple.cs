/*
 * Collects plain text from the tokens that RtfWriterBase.Parse reads through RtfReader: BeginFile
 * clears the buffer, TextClass appends each character's standard code, ControlClass skips most
 * destination groups and turns special characters into line breaks, tabs or punctuation, and
 * GetParsedData returns the text.
 */
using System;
using System.Text;

namespace Galdero.Util.Rtf {
	/// <summary>
	/// Writes the plain text of an RTF file: one line per paragraph, tabs kept, and the text of
	/// destinations left out except field results.
	/// </summary>
	public class RtfToTextSimple : RtfWriterBase {
		protected StringBuilder _text = new StringBuilder();

		public override bool BeginFile() {
			_text.Length = 0;
			return true;
		}

		public override bool TextClass() {
			// A standard code of zero means the character maps to nothing, so it is dropped.
			if(RtfReader.rtfMinor != (int) Codes.rtfSC_nothing) _text.Append((char) RtfReader.rtfMinor);
			return true;
		}

		public override bool ControlClass() {
			switch(RtfReader.rtfMajor) {
				case rtfDestination:
					// SkipGroup consumes through the group's closing brace, so that text never
					// reaches TextClass; \field and \fldrslt read on, keeping a field's shown
					// result while its \fldinst group is skipped.
					if(RtfReader.rtfMinor != (int) Codes.rtfField && RtfReader.rtfMinor != (int) Codes.rtfFieldResult) {
						RtfReader.SkipGroup();
					}
					return true;
				case rtfSpecialChar:
					_text.Append(SpecialText(RtfReader.rtfMinor));
					return true;
				default:
					return base.ControlClass();
			}
		}

		/// <summary>
		/// Rows, sections and pages also end a line and cells become tabs; any other special
		/// character gives "".
		/// </summary>
		protected static string SpecialText(int minor) {
			switch(minor) {
				case (int) Codes.rtfPar:
				case (int) Codes.rtfLine:
				case (int) Codes.rtfRow:
				case (int) Codes.rtfSect:
				case (int) Codes.rtfPage: return "\n";
				case (int) Codes.rtfTab:
				case (int) Codes.rtfCell: return "\t";
				case (int) Codes.rtfEmDash: return "\u2014";
				case (int) Codes.rtfEnDash: return "\u2013";
				case (int) Codes.rtfBullet: return "\u2022";
				case (int) Codes.rtfLQuote: return "\u2018";
				case (int) Codes.rtfRQuote: return "\u2019";
				case (int) Codes.rtfLDblQuote: return "\u201C";
				case (int) Codes.rtfRDblQuote: return "\u201D";
				case (int) Codes.rtfNoBrkSpace: return "\u00A0";
				case (int) Codes.rtfNoBrkHyphen: return "\u2011";
				default: return "";
			}
		}

		public override object GetParsedData() {
			return _text.ToString();
		}
	} // end of RtfToTextSimple class
} // end of Galdero.Util.Rtf namespace

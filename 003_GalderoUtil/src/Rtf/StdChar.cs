using System;
using System.Globalization;

namespace Galdero.Util.Rtf {
	/// <summary>
	/// Names of the standard characters that charset maps translate to. A standard character code
	/// is the character's Unicode value; code 0 (rtfSC_nothing) is "nothing", the printable ASCII
	/// characters have their PostScript names and any other character is named "uniXXXX".
	/// </summary>
	public class StdChar {
		protected static readonly string[] asciiNames = (
			"space exclam quotedbl numbersign dollar percent ampersand quotesingle parenleft parenright "
			+ "asterisk plus comma hyphen period slash zero one two three four five six seven eight nine "
			+ "colon semicolon less equal greater question at A B C D E F G H I J K L M N O P Q R S T U V "
			+ "W X Y Z bracketleft backslash bracketright asciicircum underscore grave a b c d e f g h i j "
			+ "k l m n o p q r s t u v w x y z braceleft bar braceright asciitilde").Split(' ');

		/// <summary>
		/// Name of a standard character code; null for a negative code.
		/// </summary>
		public string NameFromCode(int code) {
			if(code < 0) return null;
			if(code == (int) Codes.rtfSC_nothing) return "nothing";
			if(code >= ' ' && code < ' ' + asciiNames.Length) return asciiNames[code - ' '];
			return "uni" + code.ToString("X4");
		}

		/// <summary>
		/// Standard character code of a name; -1 for an unknown name.
		/// </summary>
		public int CodeFromName(string name) {
			if(name == null || name.Length < 1) return -1;
			if(name == "nothing") return (int) Codes.rtfSC_nothing;
			int i = Array.IndexOf(asciiNames, name);
			if(i >= 0) return ' ' + i;
			int code;
			if(name.StartsWith("uni") && name.Length >= 7
				&& int.TryParse(name.Substring(3), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) {
				return code;
			}
			return -1;
		}
	} // end of StdChar class
} // end of Galdero.Util.Rtf namespace

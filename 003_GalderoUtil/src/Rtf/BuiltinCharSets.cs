using System;
using System.Collections;
using System.Text;

namespace Galdero.Util.Rtf {
	/// <summary>
	/// The built-in charset maps CharSets looks up before reading a map file. "ansi", "mac", "pc"
	/// and "pca" name the RTF character sets; "-gen" maps the bytes of that set's code page and
	/// "-sym" those of the Symbol font, each byte to a standard character code (see StdChar).
	/// </summary>
	public class BuiltinCharSets {
		protected BuiltinCharSets() {}

		/// <summary>
		/// Symbol font characters for bytes 0x20 to 0x7E and 0xA0 to 0xFE; '\0' is an unused byte.
		/// </summary>
		protected const string symbolLow =
			" !∀#∃%&∋()∗+,−./0123456789:;<=>?≅ΑΒΧΔΕΦΓΗΙϑΚΛΜΝΟΠΘΡΣΤΥςΩΞΨΖ[∴]⊥_‾αβχδεφγηιϕκλμνοπθρστυϖωξψζ{|}∼";
		protected const string symbolHigh =
			"€ϒ′≤⁄∞ƒ♣♦♥♠↔←↑→↓°±″≥×∝∂•÷≠≡≈…⏐⎯↵ℵℑℜ℘⊗⊕∅∩∪⊃⊇⊄⊂⊆∈∉∠∇®©™∏√⋅¬∧∨⇔⇐⇑⇒⇓◊〈®©™∑⎛⎜⎝⎡⎢⎣⎧⎨⎩⎪\0〉∫⌠⎮⌡⎞⎟⎠⎤⎥⎦⎫⎬⎭";

		public static Hashtable Create() {
			Hashtable sets = new Hashtable();
			string[] names = {"ansi", "mac", "pc", "pca"};
			int[] codepages = {1252, 10000, 437, 850};
			for(int i = 0; i < names.Length; i++) {
				sets[names[i] + "-gen"] = CodePageMap(codepages[i]);
				sets[names[i] + "-sym"] = SymbolMap();
			}
			return sets;
		}

		protected static int[] CodePageMap(int codepage) {
			Encoding enc = Encoding.GetEncoding(codepage);
			int[] map = new int[CharSets.charSetSize];
			for(int i = 0; i < map.Length; i++) {
				string s = enc.GetString(new byte[] {(byte) i});
				if(s.Length == 1 && s[0] != '\uFFFD') map[i] = s[0];
			}
			return map;
		}

		protected static int[] SymbolMap() {
			int[] map = new int[CharSets.charSetSize];
			for(int i = 0; i < symbolLow.Length; i++) map[0x20 + i] = symbolLow[i];
			for(int i = 0; i < symbolHigh.Length; i++) map[0xA0 + i] = symbolHigh[i];
			return map;
		}
	} // end of BuiltinCharSets class
} // end of Galdero.Util.Rtf namespace

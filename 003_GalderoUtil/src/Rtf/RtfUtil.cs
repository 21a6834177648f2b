using System;
using System.Collections;
using System.Text;

namespace Galdero.Util.Rtf {
	/// <summary>
	/// A pseudo-namespace for class constants.
	/// </summary>
	public class RtfUtil {
		/// <summary>
		/// Prevent implicit default constructor
		/// </summary>
		protected RtfUtil() {}

		public static int CharToHex(int i) {return CharToHex((char) i);}
		/// <summary>
		/// Input is not checked. For example, 'F' gives 15 and '7' gives 7, but a non-hex char
		/// gives a value outside 0..15.
		/// </summary>
		public static int CharToHex(char c) {
			if(Stdio.isupper(c))
				c = Stdio.tolower(c);
			if(Stdio.isdigit(c)) {
				return c - '0';
			}
			return c - 'a' + 10;
		}

		/// <summary>
		/// This is the inverse of CharToHex for values 0..15, for example 11 becomes 'b'. The
		/// result is returned as a char code (int).
		/// </summary>
		public static int HexToChar(int i) {
			if(i < 10) return i + '0';
			return (i-10) + 'a';
		}

		public static string UnknownReport(IWriter writer) {
			if(writer == null) return null;
			Hashtable unknown = writer.Unknown;
			if(unknown == null) return null;
			if(unknown.Count < 1) return null;
			
			StringBuilder sb = new StringBuilder();

			// not using key enumerator - need to sort alpha
			ArrayList list = new ArrayList(unknown.Keys);
			// Sorting gives a stable alphabetical report, since Hashtable key order is
			// unspecified.
			list.Sort();
			for(int j = 0; j < list.Count; j++) {
				sb.Append(list[j]);
				sb.Append("\n");
			}
			return sb.ToString();
		}
	} // end of RtfUtil class


} // end of Galdero.Util.Rtf namespace

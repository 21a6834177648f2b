using System;
using System.Drawing;

namespace Galdero.Util.Rtf {
	/// <summary>
	/// One entry of the colour table. A component left out of the entry is -1, as in the first,
	/// "auto" entry of a colour table.
	/// </summary>
	public class RTFColor {
		public int		rtfCNum		= -1;	// index in the colour table
		public int		rtfCRed		= -1;
		public int		rtfCGreen	= -1;
		public int		rtfCBlue	= -1;
		public RTFColor	rtfNextColor	= null;

		/// <summary>
		/// The colour as an opaque ARGB value, comparable with Color.ToArgb(); a missing component
		/// counts as 0.
		/// </summary>
		public int ToArgb() {
			return Color.FromArgb(Math.Max(rtfCRed, 0), Math.Max(rtfCGreen, 0), Math.Max(rtfCBlue, 0)).ToArgb();
		}
	} // end of RTFColor class
} // end of Galdero.Util.Rtf namespace

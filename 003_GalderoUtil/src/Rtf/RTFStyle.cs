namespace Galdero.Util.Rtf {
	/// <summary>
	/// One entry of the style sheet, linked to the next in document order.
	/// </summary>
	public class RTFStyle {
		public Chars	rtfSName		= null;
		/// <summary>
		/// The number set by \s, \cs or \ds; an entry without one is the normal style, 0.
		/// </summary>
		public int		rtfSNum			= (int) Codes.rtfNormalStyleNum;
		public RTFStyle	rtfNextStyle	= null;
	} // end of RTFStyle class
} // end of Galdero.Util.Rtf namespace

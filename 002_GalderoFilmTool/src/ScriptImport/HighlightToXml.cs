using System.Collections;

using Galdero.Util;
using Galdero.Util.Rtf;

namespace Galdero.FilmTool.ScriptImport
{
	/// <summary>
	/// Writes script XML whose element style comes from the text and highlight colour pair instead
	/// of paragraph formatting.
	/// </summary>
	public class HighlightToXml : ScriptXmlWriter
	{
		protected RTFColor _forecolor=null;
		protected RTFColor _highlight=null;

		public HighlightToXml(AppRoot root) : base(root)
		{
		}

		public override bool ControlClass() 
		{
			switch ( RtfReader.rtfMajor ) 
			{
				#region Character Attributes
				case (int) Codes.rtfCharAttr: return CharAttr();
				#endregion

				#region Default -> NO CONTROL WORD HANDLER
				default: return base.ControlClass();
				#endregion
			}
		}

		public override bool CharAttr()
		{
			switch ( RtfReader.rtfMinor ) 
			{
				#region Foreground Color
				case (int) Codes.rtfForeColor: return ParseForeColor();
				#endregion

				#region Highlight
				case (int) Codes.rtfHighlight: return ParseHighlight();
				#endregion

				#region Default -> NO CONTROL WORD HANDLER
				default: return base.CharAttr();
				#endregion
			}
		}

		public RTFColor CurForeColor
		{
			get
			{
				return _forecolor;
			}
		}

		public RTFColor CurHighlight
		{
			get
			{
				return _highlight;
			}
		}

		public bool HaveForeColor
		{
			get
			{
				if(null == _forecolor)
					return false;
				if(0 > _forecolor.rtfCNum)
					return false;

				return true;
			}
		}

		protected bool ParseForeColor()
		{
			// A colour index below 1 or missing from the colour table leaves no foreground, so the
			// pair falls back to black text.
			_forecolor=null;

			int colornum=RtfReader.rtfParam;
			if(1 > colornum)
				return true;

			RTFColor rtfColor=RtfReader.GetColor(colornum);
			if(null == rtfColor)
				return true;

			_forecolor=rtfColor;
			return true;
		}

		public bool HaveHighlight
		{
			get
			{
				if(null == _highlight)
					return false;
				if(0 > _highlight.rtfCNum)
					return false;

				return true;
			}
		}

		protected bool ParseHighlight()
		{
			// Text so far is written under the current style before the highlight changes it.
			WriteCur();
			int cnum=RtfReader.rtfParam;
			// No highlight, or a colour missing from the colour table, ends the highlight.
			_highlight=null;
			if(0 < cnum)	// no highlight color indicates use foreground color for text!
				_highlight=RtfReader.GetColor(cnum);

			// The pair uses the foreground set before this highlight word, so a later colour
			// change is not reflected until the next highlight.
			ScriptStyles style=HighlightCodes.ColorpairToScriptStyle(Root,_forecolor,_highlight);
			SetNextElem(style);
			return true;
		}

		/// <summary>
		/// Logs the text with its current style; a marked scene heading starts a sheet and words
		/// marked in a category's colours become items of that category.
		/// </summary>
		protected override ArrayList FigureElems(string data)
		{
			if(null == data || 1 > data.Length)
				return null;
			string style=this.CurStyle.ToString();
			Diag.LogLine("CurStyle: "+style+", data: "+data);
			if(ScriptStyles.ft_slugline == CurStyle)
				return ParseElem.SceneHeading(data,_page);
			if(style.StartsWith("ft_cat"))
				return ParseElem.BreakdownItem(style,data);
			return null;
		}

		protected override void ResetStyles()
		{
		}
	} // class HighlightToXml
}	// namespace Galdero.FilmTool.ScriptImport

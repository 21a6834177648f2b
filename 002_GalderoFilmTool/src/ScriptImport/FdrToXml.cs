/*
 * Converts RTF script input into the ScriptXmlWriter element stream by handling control words as
 * the RTF reader reports them. Destination groups whose minor code is in a fixed list are skipped
 * whole. Special character 30 advances the page counter used for scene headings. Paragraph
 * attribute 1 marks a style change: the text gathered so far is written out under the current
 * style, and then the new style is worked out. The new style comes from a number in the reader's
 * text buffer, which a lazily built table from the reader's style list turns into a style name.
 * FdrStyleKeys then maps that name to the enum. Only five styles produce elements.
 */
using System;
using System.Collections;
using Galdero.FilmTool.schema;
using Galdero.Util;
using Galdero.Util.Rtf;

namespace Galdero.FilmTool.ScriptImport {
	public class FdrToXml : ScriptXmlWriter {	// FU to KeyElem converter

		protected IntToScriptStyle _i2s = null;		
		
		public FdrToXml ( Galdero.Util.AppRoot root ) : base ( root ) {}
	
		/// <summary>
		/// Sets the cached table to null, so the next IntToStyle access builds a fresh, un-grokked
		/// one.
		/// </summary>
		protected override void ResetStyles () {
			if ( null == _i2s ) { return; }
			_i2s.Clear ();
			_i2s = null;
		}
		
		// Operates on RtfReader's global style list.
		protected void GrokStyles ()	{
			// Resetting first means the styles are grokked into a new table, not added to stale
			// entries.
			ResetStyles ();
			if ( null == RtfReader.styleList )  {
				return;
			}
			IntToStyle.GrokStyles ( RtfReader.styleList );
		}
		
		public override bool ControlClass ()	{
			switch ( RtfReader.rtfMajor )  {
				case rtfDestination : Destination (); return true;
				case rtfSpecialChar : SpecialChar (); return true;
				case rtfParAttr : ParAttr (); return true;
				default : return base.ControlClass ();
			}
		}

		protected virtual void Destination ()	{
			// Groups not in the skip list are left for normal processing.
			if ( !WillSkip () ) { return; }
			RtfReader.SkipGroup ();
		}
		
		protected bool WillSkip ()	{		
			switch ( RtfReader.rtfMinor )	{
				case 44 :
				case 23 :
				case 24 :
				case 10 :
				case 71 :
				case 11 :
				case 12 :
				case 13 :
				case 14 :
				case 15 :
				case 16 :
				case 17 :
				case 18 :
				{      
					return true;
				}
				default :
					return false;
			}
		} // WillSkip ()
		
		protected virtual void SpecialChar ()	{
			switch ( RtfReader.rtfMinor )	{
				case 28 :
				case 29 :	{
					return;
				}
				case 30 :	{
					// The page count is passed to ParseElem.SceneHeading, so headings record the
					// page they fall on.
					_page++;
					return;
				}
				default: return;
			}
		}
		
		protected virtual void ParAttr ()	{
			int cw = RtfReader.rtfMinor;
			switch ( cw )	{
				case 1 :  {
					HandleStyleNum ();
					return;
				}
				default : { return; } 
			}
		}
		
		/// <summary>
		/// Lazily creates the style table, so that ResetStyles can discard it safely.
		/// </summary>
		protected IntToScriptStyle IntToStyle {
			get {	
				if ( null == _i2s )  {
					_i2s = new IntToScriptStyle ();
				}
				return _i2s;
			}
		}

		public virtual void HandleStyleNum ()	{
			// The text for the previous paragraph is flushed under the old style before the style
			// changes. SetNextElem then clears the text.
			WriteCur ();
			ScriptStyles es = FigureStyle ();
			SetNextElem ( es );			
			return;
		}
		
		protected virtual ScriptStyles FigureStyle () {
			if ( null == RtfReader.rtfTextBuf ) { return ScriptStyles.Unknown; }
			String sval = RtfReader.rtfTextBuf.ToString ( 0 );  // don't assume ASCII for Unicode chars (0 is the index)
			if ( null == sval ) { return ScriptStyles.Unknown; }
			sval = sval.Substring ( 2 );  // for FU, ignore first two chars, "l 253" means parastyle id 253
			// A negative result is treated as unparseable and gives Unknown.
			int pureint = UtilMisc.StringToPositiveInt ( sval );
			if ( pureint < 0 ) { return ScriptStyles.Unknown; }
			// The style table is grokked on first use, so a style change before any explicit
			// GrokStyles call still resolves.
			if ( !IntToStyle.HaveGroked )  {
				IntToStyle.GrokStyles ( RtfReader.styleList );
			}
			if ( IntToStyle.Count < 1 ) { return ScriptStyles.Unknown; }
			String key = IntToStyle.GetKey ( pureint );
			ScriptStyles en = FdrStyleKeys.KeyToEnum ( key );
			return en;
		}
		
		/// <summary>
		/// Styles other than these five return null, and WriteCur then drops their text.
		/// </summary>
		protected override ArrayList FigureElems ( String data ) {
			if ( null == data || data.Length < 1 ) {
				return null;
			}
			switch ( CurStyle ) {
				case ScriptStyles.SceneHeading  :  return ParseElem.SceneHeading ( data, _page );
				case ScriptStyles.CharacterName :  return ParseElem.BreakdownItem ( "ft_cat_cast", data );
				case ScriptStyles.ShowTitle     :  return ParseElem.ShowTitle ( data );
				case ScriptStyles.General       :  return ParseElem.General ( data );
				case ScriptStyles.Action        :  return ParseElem.Action ( data );
				default : {
					return null;
				}
			}
		}

	} // FdrToXml
} // namespace Galdero.FilmTool.ScriptImport

/*
 * Base for script parsers that build a tab-indented XML string. Characters reported by the RTF
 * reader pile up in a text buffer. A subclass calls WriteCur when a paragraph ends, and
 * FigureElems turns the buffered text into key/value entries. Each entry is written as an element
 * inside a table element chosen from the first entry's key. The table element stays open while
 * later paragraphs map to the same table; a scene heading or slugline always starts a new one.
 * BeginFile opens the root element. EndFile flushes the last text, closes any open table and then
 * closes the root. CreateItems passes the finished XML and its line count to ParseElem.
 */
using System;
using System.Text;
using System.Collections;
using Galdero.FilmTool.schema;
using Galdero.Util;
using Galdero.Util.Rtf;

// This class handles the output for XML script style parsers.
// This has nothing to do with use of the .Net XmlWriter class;
// the derived classes can use that. This class writes its output
// to a string, which the caller can grab afterwards by calling 
// GetParsedData().

namespace Galdero.FilmTool.ScriptImport {

	public abstract class ScriptXmlWriter : RtfWriterBase {
		
		// these members are for XML script input
		protected const String _rootelem = "ScriptXml10";  // don't take these from elsewhere
		
		/// <summary>
		/// Subclasses clear their style lookup state here. Reset calls it for every new file.
		/// </summary>
		protected abstract void ResetStyles ();
		protected Galdero.Util.AppRoot Root = null;
		protected ParseElem ParseElem = null;
		/// <summary>
		/// Subclasses advance this counter as page breaks are read.
		/// </summary>
		protected int _page = 0;
		protected int _scene_pagecount = 0;
		protected StringBuilder _text = null;
		protected XmlScriptWriter _xsw = null;
		protected ScriptStyles CurStyle = ScriptStyles.Unknown;
		/// <summary>
		/// Counts the newlines written to the XML. CreateItems passes the count on as the progress
		/// total.
		/// </summary>
		protected double _num_lines = 0;

		protected abstract ArrayList FigureElems ( String data );
		/// <summary>
		/// Name of the table element that is currently open, or null when none is open.
		/// </summary>
		String CurTable = null;
 
		public ScriptXmlWriter ( Galdero.Util.AppRoot root ) : base ()
			{ Root = root; this.ParseElem = new ParseElem ( root ); }

		public override object GetParsedData ()
			{ return _xsw == null ? null : XSW.ToString(); }
		
		/// <summary>
		/// If the base reset fails, the method returns false at once and the styles and text are
		/// left as they were.
		/// </summary>
		public override bool Reset ( String file ) {
			if ( !base.Reset ( file ) ) { return false; }
			ResetStyles ();
			ResetText ();
			return true;
		}

		protected void ResetControlClass ()	{
			_page = 0;
			_scene_pagecount = 0;
		}

		protected StringBuilder Text {
			get {
				if ( null == _text )  {
					_text = new StringBuilder ();
				}
				return _text;
			}
		}
		protected XmlScriptWriter XSW {
			get { if ( null == _xsw ) { _xsw = new XmlScriptWriter (); } return _xsw; }
		}
		/// <summary>
		/// Empties the buffer and drops it, so the next Text access starts a new one.
		/// </summary>
		protected void ResetText ()	{
			if ( null == _text ) {
				return;
			}
			_text.Remove ( 0, _text.Length );
			_text = null;
		}
		
		// text class is overridden so it doesn't skip whitespace at the beginning
		// of LineReader's buffer.
		public override bool TextClass () {
			char c = Stdio.IntToChar ( RtfReader.rtfMajor );
			Text.Append ( c );
			return true;
		}
		public override bool BeginFile () {
			if ( !base.BeginFile() ) { return false; }
			XSW.StartElem ( _rootelem );
			return true;
		}

		public override bool EndFile () {
			if ( !base.EndFile () ) { return false; }
			// The remaining text is written before the table closes, so it lands inside its table.
			// The forced null update then closes that table before the root ends.
			WriteCur ();
			UpdateTable ( null, true );
			XSW.EndElem ();
			return true;
		}

		/// <summary>
		/// Scene headings and sluglines always close the open table, even when the new one has the
		/// same name, so each scene gets its own table element.
		/// </summary>
		protected bool WillForceClose ( ScriptStyles en )	{
			ScriptStyles es = en;
			switch ( es )  {
				case ScriptStyles.SceneHeading:
				case ScriptStyles.ft_slugline: return true;
				default: return false;
			}
		}

		/// <summary>
		/// Writes the buffered text but does not clear it; SetNextElem does that when the style
		/// changes.
		/// </summary>
		protected void WriteCur () {
			String curtext = Text.ToString ();
			if ( null == curtext || curtext.Length < 1 )	{
				return;
			}
			ArrayList elems = FigureElems ( curtext );
			if ( null == elems || elems.Count < 1 )	{
				return;
			}
			bool bClose = WillForceClose ( CurStyle );
			// The table is chosen and opened before any element is written, so the elements nest
			// inside it.
			String newtable = TableFromElems ( elems );
			UpdateTable ( newtable, bClose );
			// Each entry must be a DictionaryEntry. Entries with an empty key or value are skipped
			// without writing anything.
			foreach ( DictionaryEntry de in elems )	{
				String kw = de.Key as String;
				if ( null == kw || kw.Length < 1 ) {
					continue;
				}
				String val = de.Value as String;
				if ( null == val || val.Length < 1 )	{
					continue;
				}
				XSW.Write ( "\t" );
				XSW.StartElem ( kw );
				XSW.Write ( val );
				XSW.EndElem ();
				WriteEndLine ();
			}
		}
		
		public double NumLines { get { return _num_lines; } }

		protected void WriteEndLine ()	{
			_num_lines++;
			XSW.Write ( "\n" );
		}

		/// <summary>
		/// Discards the text of the previous paragraph, so characters from here on belong to the
		/// new style.
		/// </summary>
		protected void SetNextElem ( ScriptStyles en ) {
			ResetText ();
			CurStyle = en;
		}

		/// <summary>
		/// The first entry's key decides the table. The user document's store is asked first; if it
		/// knows no table for the key, names beginning "ft_cat" go to "ft_bdsheet_10" and all
		/// others go to "t_metakeys_10". For example, the CharacterName entry keyed "ft_cat_cast"
		/// falls back to "ft_bdsheet_10". With no root, no user document or no store, the result is
		/// null.
		/// </summary>
		protected String TableFromElems ( ArrayList elems ) {
			if ( null == elems || elems.Count < 1 )	{
				return null;
			}
			DictionaryEntry de = (DictionaryEntry) elems[0];
			String first_key = de.Key as String;
			if ( null == first_key || first_key.Length < 1 ) {
				return null;
			}
			if ( null == Root )	{
				return null;
			}
			if ( null == Root.DocMgr )	{
				return null;
			}
			if ( ! Root.DocMgr.HasUserDoc )	{
				return null;
			}
			IDataStore ds = Root.DocMgr.UserDoc.Items;
			if ( null == ds )	{
				return null;
			}
			String table = ds.TableNameFromKeyCol ( first_key );
			if ( null != table && table.Length > 0 ) { return table; }
			if ( first_key.StartsWith ( "ft_cat" ) ) {
				return "ft_bdsheet_10";
			}	else {
				return "t_metakeys_10";
			}
		}
		
		/// <summary>
		/// For example, with "ft_bdsheet_10" open, another "ft_bdsheet_10" paragraph does nothing
		/// unless forceclose is set. A "t_metakeys_10" paragraph closes the sheet and opens the
		/// metakeys table. A null table only closes.
		/// </summary>
		protected void UpdateTable ( String table, bool forceclose )	{
			if ( !forceclose && table == CurTable ) { return; }
			if ( null != CurTable ) {
				TableEnding ( CurTable );
				EndTable ();
			}
			if ( null == table || table.Length < 1 ) { return; }
			StartTable ( table );
		}
		
		protected void StartTable ( String table ) {
			XSW.StartElem ( table ); WriteEndLine (); CurTable = table;	
		}
		protected void TableEnding ( String table ) {
			if ( null == table || table.Length < 1 ) { return; }
			// Only "ft_bdsheet_10" calls an ending hook before it closes.
			switch ( table ) {
				case "ft_bdsheet_10" : SheetEnding (); break;
			}
		}
		protected void EndTable () {
			XSW.EndElem (); WriteEndLine (); CurTable = null; 
		}
		protected void SheetEnding () {}
		// Creates breakdown items from the XML written so far
		public void CreateItems () {
			try {
				Galdero.Util.PctStatusMessager psm = new Galdero.Util.PctStatusMessager ( Root, "fts_script_import_creating_formatspec", "fts_script_import_creating" );
				XSW.Flush ();
				String multiout = XSW.ToString ();
				this.ParseElem.CreateItems ( multiout, psm, this.NumLines );
			}	catch ( Exception e ) { Diag.LogException ( e ); throw; }
		}
	} // ScriptXmlWriter	
} // namespace Galdero.FilmTool.ScriptImport

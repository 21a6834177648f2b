/*
 * Root of the drawing tree: it parses the ActiveReportsLayout element, checks its document version
 * and builds one DrawSections child from the Sections element. Parse lets the base class handle
 * the node first, then checks Valid, then scans the children. Rendering runs the base render and
 * then hands off to the sections. A PaintEventArgs overload unwraps the Graphics for form paint
 * handlers. Header attributes are stored as strings and read back as empty when unset.
 */
using System ;
using System.Windows.Forms ;
using System.Drawing ;
using System.Xml ;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for DrawDoc.
	/// </summary>
	public class DrawDoc : DrawItem
	{
		protected override string RequiredNodeName
		{
			get { return str_rpx_elements.ActiveReportsLayout ; }
		}

		public override bool Parse( XmlNode node )
		{
			try
			{
				if ( !base.Parse(node) ) return false ;
				if ( !this.Valid ) return false ;

				XmlNodeList list = node.ChildNodes ;
				// A layout with no child nodes cannot hold sections, so parsing fails.
				if ( list == null || list.Count < 1 ) return false ;

				XmlNode nodesec = null ;

				// Only the Sections child is kept, and StyleSheet and PageSettings are skipped. If
				// several Sections nodes appear, the last one wins.
				foreach ( XmlNode n in list )
				{
					if ( n == null ) continue ;
					switch ( n.Name )
					{
						case str_rpx_elements.Sections :
							nodesec = n ;
							break ;
						case str_rpx_elements.StyleSheet :
						case str_rpx_elements.PageSettings :
							break ;
					}
				}

				if ( nodesec == null ) return false ;

				// A new DrawSections replaces any earlier one, and its parse result becomes this
				// method's result.
				DrawSections = new DrawSections() ;
				return this.DrawSections.Parse(nodesec) ;
			}
			catch ( Exception ex ) 
			{
				Diag.LogException(ex) ;
				return false ;
			}
		}

		protected DrawSections _drawsections = null ;
		public DrawSections DrawSections { get { return _drawsections ; } set { _drawsections = value; } }

		public override void Render( Graphics g )
		{
			try
			{
				base.Render(g) ;
				// The base render has already run, so a null Graphics or missing sections only
				// skips the section drawing.
				if ( g == null ) return ;
				if ( DrawSections == null ) return ;
				DrawSections.Render(g) ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}

		/// <summary>
		/// Adapter for a form Paint handler; a null argument draws nothing.
		/// </summary>
		public void Render( PaintEventArgs pea )
		{
			try
			{
				if ( pea == null ) return ;
				this.Render(pea.Graphics) ;
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}

		/// <summary>
		/// Raw header attribute values; null means the attribute was never set.
		/// </summary>
		public string _version = null ;
		public string _printwidth = null ;
		public string _docname = null ;
		public string _scriptlang = null ;
		public string _codefile = null ;

		protected override bool HandleAttr( string key , string val )
		{
			try
			{
				// A null or empty key is refused before the base class sees it. Otherwise the base
				// gets first claim, and only keys it declines reach the header switch.
				if ( key == null || key.Length < 1 ) return false ;
				if ( base.HandleAttr(key,val) ) return true ;

				switch ( key )
				{
					case str_rpx_attrs.Version :
						this.Version = val ;
						return true ;
					case str_rpx_attrs.DocumentName :
						this.DocumentName = val ;
						return true ;
					case str_rpx_attrs.PrintWidth :
						this.PrintWidth = val ;
						return true ;
					case str_rpx_attrs.ScriptLang :
						this.ScriptLang = val ;
						return true ;
					case str_rpx_attrs.CodeFile :
						this.CodeFile = val ;
						return true ;
				}
			}
			catch ( Exception ex ) 
			{
				Diag.LogException(ex) ;
			}
			return false ;
		}

		/// <summary>
		/// Logs any version message, and is false only when ValidVersion rejects the version.
		/// </summary>
		public override bool Valid
		{
			get
			{
				string message = null ;
				bool valid = this.ValidVersion(out message) ;
				if ( message != null ) Diag.LogWarning(message) ;
				if ( !valid ) return false ;
				return true ;
			}
		}

		/// <summary>
		/// Compares the parsed Version with the preferred version 3. A helper result of -1 passes
		/// with an Unknown warning, lower versions fail, higher versions pass with an Unsupported
		/// warning, and an exact match passes silently. For example, "2" gives false, while "4"
		/// gives true plus a warning.
		/// </summary>
		protected bool ValidVersion( out string message )
		{
			message = null ;
			decimal d = UtilMisc.StringToPositiveDecimal(Version) ;
			if ( d == -1 ) 
			{
				message = "Unknown ActiveReports Document Version " + Version ;
				return true ;
			}
			if ( d < str_ar_general.Decimal_Preferred_ARDoc_Version )
			{
				message = "Incompatible ActiveReports Document Version " + Version ;
				return false ;
			}
			if ( d > str_ar_general.Decimal_Preferred_ARDoc_Version )
			{
				message = "Unsupported ActiveReports Document Version " + Version +
					"; Preferred version is " + str_ar_general.Preferred_ARDoc_Version ;
				return true ;
			}
			return true ;
		}

		/// <summary>
		/// These accessors never return null: an unset field reads as str_empty.Value.
		/// </summary>
		public string Version { get { return (_version == null) ? str_empty.Value : _version ; } set { _version = value; } }
		public string PrintWidth { get { return (_printwidth == null) ? str_empty.Value : _printwidth ; } set { _printwidth = value; } }
		public string DocumentName { get { return (_docname == null) ? str_empty.Value : _docname ; } set { _docname = value; } }
		public string ScriptLang { get { return (_scriptlang == null) ? str_empty.Value : _scriptlang ; } set { _scriptlang = value; } }
		public string CodeFile { get { return (_codefile == null) ? str_empty.Value : _codefile ; } set { _codefile = value; } }
	}
}

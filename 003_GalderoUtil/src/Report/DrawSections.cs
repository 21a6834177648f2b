/*
 * Container for a report's sections: it creates one DrawSection per child node, sets itself as
 * their parent and renders them in order.
 */
using System;
using System.Xml ;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for DrawSections.
	/// </summary>
	public class DrawSections : DrawItem
	{
		protected DrawSection[] _sections ;

		protected override string RequiredNodeName
		{
			get { return str_rpx_elements.Sections ; }
		}

		public override bool Parse( XmlNode node )
		{
			try
			{
				if ( !base.Parse(node) ) return false ;
				if ( !this.Valid ) return false ;

				XmlNodeList list = node.ChildNodes ;
				// No child nodes is accepted, and Sections is left unset.
				if ( list == null || list.Count < 1 ) return true ;
				DrawSection[] dsa = new DrawSection[list.Count] ;

				int i ;

				for ( i = 0 ; i < list.Count ; i++ )
				{
					// Every child gets a slot whatever its name. A failed section parse is
					// ignored, so that section still stays in the array.
					dsa[i] = new DrawSection() ;
					dsa[i].Parse(list[i]) ;
				}
				this.Sections = dsa ;
				return true ;
			}
			catch ( Exception ex ) 
			{
				Diag.LogException(ex) ;
				return false ;
			}
		}

		public override void Render( System.Drawing.Graphics g )
		{
			try
			{
				base.Render(g) ;
				if ( g == null ) return ;
				if ( _sections == null ) return ;
				foreach ( DrawSection ds in _sections )
				{
					if ( ds == null ) continue ;
					ds.Render(g) ;
				}
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}

		public DrawSection[] Sections
		{
			get { return _sections ; }
			// Assigning null makes the loop throw; the exception is logged and the field stays
			// null.
			set
			{
				try
				{
					_sections = value ;
					foreach ( DrawSection ds in this.Sections )
					{
						if ( ds == null ) continue ;
						ds.Parent = this ;
					}
				}
				catch ( Exception ex ) { Diag.LogException(ex) ; }
			}
		}

		public override bool Valid { get { return true ; } }
	}
}

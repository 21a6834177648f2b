/*
 * One report section: it turns each child node into a drawing item through DrawFactory, using the
 * node's Type attribute to pick the control class. Items are rendered in document order. A child
 * that cannot be created or parsed leaves a null slot, which rendering skips.
 */
using System;
using System.Xml ;
using System.Drawing ;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Summary description for DrawSection.
	/// </summary>
	public class DrawSection : DrawItem
	{
		protected override string RequiredNodeName
		{
			get { return str_rpx_elements.Section ; }
		}

		/// <summary>
		/// Owned items, indexed like the node's children; any slot may be null.
		/// </summary>
		protected DrawItem[] _list = null ;

		public override bool Parse( System.Xml.XmlNode node )
		{
			try
			{
				if ( !base.Parse(node) ) return false ;
				if ( !this.Valid ) return false ;

				XmlNodeList list = node.ChildNodes ;
				// A section with no children is still valid, but it leaves the list unset and so
				// draws nothing.
				if ( list == null || list.Count < 1 ) return true ;
				DrawItem[] darr = new DrawItem[list.Count] ;

				int i ;

				for ( i = 0 ; i < list.Count ; i++ )
				{
					XmlNode cn = list[i] ;
					if ( cn == null ) continue ;

					string subname = RpxAttrUtil.FigureControlType(cn) ;
					DrawItem di = DrawFactory.Create(cn.Name,subname) ;
					
					if ( di == null )
					{
						// An unsupported control is logged and skipped rather than failing the
						// section.
						Diag.LogWarning("Trouble creating " + cn.Name + ' ' + subname) ;
						continue ;
					}
					if ( !di.Parse(cn) ) continue ;
					darr[i] = di ;
				}

				// Assigning through List also sets each item's Parent to this section.
				this.List = darr ;
				return true ;
			}
			catch ( Exception ex ) 
			{
				Diag.LogException(ex) ;
				return false ;
			}
		}

		public override void Render( Graphics g )
		{
			try
			{
				base.Render(g) ;
				if ( g == null ) return ;
				if ( _list == null ) return ;
				foreach ( DrawItem di in this.List )
				{
					if ( di == null ) continue ;
					di.Render(g) ;
				}
			}
			catch ( Exception ex ) { Diag.LogException(ex) ; }
		}

		public DrawItem[] List
		{
			get { return _list ; }
			// A null array makes the loop throw; the exception is logged and the list stays null.
			set
			{
				try
				{
					_list = value ;
					foreach ( DrawItem di in this.List )
					{
						if ( di == null ) continue ;
						di.Parent = this ;
					}
				}
				catch ( Exception ex ) { Diag.LogException(ex) ; _list = null ; }
			}
		}

		public override bool Valid { get { return true ; } }
	}
}

/*
 * Base for a popup that lists navigation history steps in a vertical Infragistics list bar with a
 * single group. The list and its group are created lazily by the List and ListGroup properties,
 * and the constructor sets the list as the popup's control. Subclasses implement Reset to fetch
 * steps and refill the list; Reset runs on construction and again each time the popup opens, so
 * the contents are rebuilt on every show. Selecting an item reads the NavStep stored in its Tag,
 * records it in the history, fires its command and closes the popup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;

namespace Galdero.Util
{
	/// <summary>
	/// Impl of popup that shows back/forward history of views
	/// </summary>
	public abstract class NavPopupBase : UltraPopupControlContainer 
	{
		public  abstract  void			Reset				();
		public  abstract  NavStep		NextCanonical		();

		protected AppRoot				_root				= null;
		protected CmdEvents				_viewev				= null;
		protected NavHistory			_nh					= null;
		protected int					_direction			= +1;
		protected Infragistics.Win.UltraWinListBar.UltraListBar _list = null;

		/// <summary>
		/// Row height and width in pixels used to size the list; for example, 4 rows give a height
		/// of 4 * 22 = 88.
		/// </summary>
		protected const int				_small_itemheight	= 22;
		protected const int				_small_itemwidth	= 130;

		#region ctor/dtor

		public NavPopupBase(AppRoot root, CmdEvents viewev, NavHistory nh, int direction)
		{
			try {
				_root		= root;
				_viewev		= viewev;
				_nh			= nh;
				// Any direction other than +1 becomes -1, so 0 and 2 both mean -1.
				_direction	= +1; if ( direction != +1 ) { _direction = -1; }
				PopupControl = List;
				// Reset is virtual and runs here, before any subclass constructor body has run.
				Reset();
			} catch ( Exception e ) {
				Diag.LogException(e);
			}
		}

		#endregion

		#region properties

		public NavHistory NavHistory
		{
			get { return _nh; }
			set { _nh = value; }
		}

		protected UltraListBar List
		{
			get {
				try	{
					if ( null == _list ) {
						_list = new UltraListBar();
						// The selection handler is attached once, when the list is first created.
						_list.ItemSelected += new ItemEventHandler(ListItemSelected);
						InitAppearance(_list);
					}
					return _list;
				} catch( Exception ee ) {
					Diag.LogException(ee);
					return null;
				}
			}
		}

		public virtual  Image ImageFromKey(string key)
		{
			try	{
				if ( null == key || key.Length < 1 )	{ return null; }
				// The key is checked with Exists before indexing, so an unknown key returns null
				// without reaching the indexer.
				if ( !ListGroup.Items.Exists(key) )		{ return null; }
				Infragistics.Win.UltraWinListBar.Item		item = ListGroup.Items[key];
				if ( null == item )						{ return null; }
				Image		img = item.Appearance.Image as Image;
				return img;
			} catch( Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		protected Infragistics.Win.UltraWinListBar.Group ListGroup
		{
			get {
				try	{
					Infragistics.Win.UltraWinListBar.Group	lg	= null;
					// Creates the single group on first access; all items live in Groups[0], and
					// lg serves only to style the new group.
					if ( List.Groups.Count < 1 ) {
						lg = List.Groups.Add();
						InitGroupAppearance(lg);
					}
					return List.Groups[0];
				} catch( Exception ee ) {
					Diag.LogException(ee);
					return null;
				}
			}
		}

		protected void InitGroupAppearance(Infragistics.Win.UltraWinListBar.Group listgroup)
		{
			try {
				if ( null == listgroup ) { return; }
				listgroup.Appearance.BackColor				= System.Drawing.SystemColors.Control;
				listgroup.Appearance.ForeColor				= System.Drawing.SystemColors.ControlText;
				listgroup.ItemAppearance.BackColor			= System.Drawing.SystemColors.Control;
				listgroup.ItemAppearance.ForeColor			= System.Drawing.SystemColors.ControlText;
			} catch( Exception e ) {
				Diag.LogException(e);
			}
		}

		protected void InitAppearance(UltraListBar list)
		{
			try {
				if ( null == list ) { return; }
				list.BorderStyle							= UIElementBorderStyle.None;
				list.Appearance.BackColor					= System.Drawing.SystemColors.Control;
				list.Appearance.ForeColor					= System.Drawing.SystemColors.ControlText;
				list.DefaultStyle							= Infragistics.Win.UltraWinListBar.Style.ImageAndText;
				list.Orientation							= Infragistics.Win.UltraWinListBar.Orientation.Vertical;
				list.GroupHeadersVisible					= false;
				list.ShowContextMenus						= false;
			} catch( Exception e ) {
				Diag.LogException(e);
			}
		}

		#endregion

		protected void ResetList()
		{
			try	{
				ListGroup.Items.Clear();
				// Clearing the groups as well means the next ListGroup access recreates and
				// restyles group 0.
				List.Groups.Clear();
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		protected void SetItemAppearance(NavStep step, Infragistics.Win.UltraWinListBar.Item item)
		{
			try {
				if ( null == step ) { return; }
				if ( null == item ) { return; }
				// Tag keeps the step so ListItemSelected can recover it from the clicked item.
				item.Tag							= step;
				item.Appearance.Image				= step.Image;
				item.Appearance.BackColor			= System.Drawing.SystemColors.Control;
				item.Appearance.ForeColor			= System.Drawing.SystemColors.ControlText;
			} catch( Exception e ) {
				Diag.LogException(e);
			}
		}

		protected override void OnOpening(System.ComponentModel.CancelEventArgs cea)
		{
			try	{
				// Reset runs before the base call, so handlers of the Opening event already see
				// the rebuilt list.
				Reset();
				base.OnOpening(cea);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		protected void StepsToList(NavStep[] steps)
		{
			try	{
				ResetList();
				if ( null == steps || steps.Length < 1 ) { return; }
				for ( int i = 0; ( i < steps.Length ); i ++ )	{
					// Display text also serves as the item key, so a second step with the same
					// Display is refused by AddItem and shown only once.
					AddItem(steps[i].Display, steps[i]);
				}
				// Only the size is applied, from the full step count: 3 steps give 130 by 66
				// pixels, even if one of them was refused as a duplicate.
				List.SetBounds(0,0,_small_itemwidth,steps.Length * _small_itemheight, BoundsSpecified.Size);
			} catch( Exception e ) {
				Diag.LogException(e);
			}
		}

		protected Infragistics.Win.UltraWinListBar.Item AddItem(string key, NavStep step)
		{
			try {
				if ( null == step )					{ return null; }
				if ( null == step.Display )			{ return null; }
				// Duplicate keys are refused with a null return, which lets callers count the
				// items actually added.
				if ( ListGroup.Items.Exists(key) )	{ return null; }
				Infragistics.Win.UltraWinListBar.Item		item = ListGroup.Items.Add(key, step.Display);
				SetItemAppearance(step, item);
				return item;
			} catch( Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		protected virtual void ListItemSelected(object sender, ItemEventArgs iea)
		{
			try	{
				if ( null == iea )				{ return; }
				if ( null == iea.Item )			{ return; }
				NavStep			step = iea.Item.Tag as NavStep;
				if ( null == step )				{ return; }
				if ( null == step.Cmd )			{ return; }
				// The chosen step is recorded in the history before its command fires.
				NavHistory.PushStep(step);
				_viewev.FireEvent(step.Cmd);	// Go to where the user is going next
				Close();						// Because this is a popup that closes itself after selection
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}
	}
}

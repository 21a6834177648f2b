/*
 * Turns clicks on UI items into command events. Each routed item exposes an EventRouter through
 * IRoutedUI.Router. On a click, the receiving router reads the layout Info and the attribute table
 * from the clicked item's own router, then fires the Info's Cmd through CmdEvents with the
 * attributes as the command object. _INFO must be set before clicks arrive or the click is
 * ignored, and CreateAttrHash must run after it or the command carries no attributes.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Routes clicks on UI items to commands, using the layout information attached to each item
	/// </summary>
	public class EventRouter
	{
		#region members

		public	Galdero.Util.Layout.Info				_INFO;
		public	CmdEvents							_EVENTS;
		public	CachedState							_CONDITIONS;
		public	ViewPaneInfo						_VPINFO;
		public	Hash								_ATTRS;

		#endregion

		public EventRouter(ViewPaneInfo vpinfo, CmdEvents ui_ev)
		{
			_INFO							= null;
			_CONDITIONS						= null;
			_ATTRS							= null;
			_EVENTS							= ui_ev;
			// With a null pane the view manager's pane is used, which requires ui_ev and its
			// ViewMgr to be non-null.
			if ( null == vpinfo ) {
				_VPINFO						= ui_ev.ViewMgr.ViewPaneInfo;
			} else {
				_VPINFO						= vpinfo;
			}
		}

		public void CreateAttrHash()
		{
			_ATTRS		= null;
			if ( null == _INFO )		{ return; }
			if ( null == _INFO.Attrs )	{ return; }
			_ATTRS		= new Hash();
			foreach( StringAttr attr in _INFO.Attrs )	{
				_ATTRS.SafeSetStr(attr.Key, attr.Val);
			}
		}

		#region event handlers

		public void Click(object sender, System.EventArgs ea)
		{
			try	{
				StdEvent(sender as IRoutedUI);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		public void TBButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs tbbcea)
		{
			try	{
				// The cast requires the toolbar to hold ToolBarButtonEx buttons; any other button
				// type throws and is passed to Diag.
				ToolBarButtonEx btn		= (ToolBarButtonEx)tbbcea.Button;
				StdEvent(btn);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		#endregion

		#region EventRouter methods

		public void StdEvent(IRoutedUI sender)
		{
			try	{
				if ( null == sender ) { return; }
				if ( null == _EVENTS ) { return; }
				Hash							attrs	= null;
				// Info and attributes come from the sender's own router, which need not be this
				// router.
				Galdero.Util.Layout.Info		info	= GetInfo(sender, out attrs);
				if ( null == info ) { return; }
				_EVENTS.FireEvent(_VPINFO, info.Cmd, null, attrs);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		private Galdero.Util.Layout.Info GetInfo(IRoutedUI ui_item, out Hash attrs)
		{
			attrs		= null;
			if ( null == ui_item ) { return null; }
			EventRouter		router = ui_item.Router;
			if ( null == router )  { return null; }
			Galdero.Util.Layout.Info			info	= router._INFO;
			attrs		= router._ATTRS;
			return info;
		}
		#endregion
	}
}

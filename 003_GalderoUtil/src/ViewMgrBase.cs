/*
 * Abstract base of the view manager. It registers view panes by id and by runtime type, and it
 * holds the data stores, event hubs and menus shared by all panes. TrackPane gets an id for a pane
 * from an ObjectIDGenerator, gives the pane a ViewPaneInfo holding that id, and records the pane
 * in _viewpanes and the id in a per-type LongBag in _viewpanesbytype. UntrackPane undoes both
 * records. The stores, events and menus it exposes are null in the base class and are set by
 * subclasses. Subclasses also supply the manager's own ViewPaneInfo and the active pane id, which
 * the lookup methods fall back on. Defaults and Refresh send named commands to every listener
 * through Events.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using Galdero.Util.Layout;

namespace Galdero.Util
{
	#region class ViewMgrBase

	public abstract class ViewMgrBase
	{
		private const string Stamp = "FC87BC54-A345-4a34-9E81-F2565D6862B9";
		
        // ID factory machine object
		protected ObjectIDGenerator _idfactory;

        protected Hash			_viewpanes;
        /// <summary>
        /// Keyed by the type's ToString name; each value is a LongBag of the ids of the tracked
        /// panes of that exact type.
        /// </summary>
        protected Hash			_viewpanesbytype;

		protected AppRoot		_root;
		
		protected InfoSetLayout _schemadisp_layout = null;
		protected SchemaDisp	_schemadisp = null;

		protected MenuLayoutToUI	_contextmenu_ui = null;

		#region Member Data

		protected CmdEvents			_view_ev = null;

        protected IDataStore		_user_items = null;
        /// <summary>
        /// Like the other stores and event hubs below, this is null until a subclass assigns it;
        /// the constructor leaves it unset.
        /// </summary>
        protected ItemEvents		_user_item_ev = null;
        
        protected IDataStore		_config_items = null;
		protected ItemEvents		 _config_item_ev = null;

		protected Menus				_viewpane_menus = null;

		protected GridListTabBase	_gridlist_tab = null;

		protected AppBase			_winapp;
		
		#endregion // Member Data

		#region Constructors

		public ViewMgrBase(AppRoot root, AppBase winapp)
		{
			_root = root;
			_winapp = winapp;

			_idfactory = new ObjectIDGenerator();
			_viewpanes = new Hash();
			_viewpanesbytype = new Hash();
		}

		#endregion // Constructors

        #region Initialization

        public abstract
        void Init(IDataStore items, IDataStore config_items, 
			InfoSetLayout menu_layout, InfoSetLayout contextmenu_layout, InfoSetLayout toolbar_layout,
			InfoSetLayout schemadisp_layout);

        #endregion // Initialization

		#region define and track IViewPane's

		// idea here is to eventually extend this to unloading viewpanes and spawning new instances of viewpanes
		//    mapping among panes and ID's allows this possibility...

		protected Hash ViewPanes { get { return _viewpanes; } }

		protected Hash ViewPanesByType { get { return _viewpanesbytype; } }

		public CmdEvents Events
		{
			get { return _view_ev; }
		}

		public AppRoot Root { get { return _root; } }

		public IDataStore UserItems { get { return _user_items; } }

		public ItemEvents UserItemEvents { get { return _user_item_ev; } }

		public IDataStore ConfigItems { get { return _config_items; } }

		public ItemEvents ConfigItemEvents { get { return _config_item_ev; } }

		public Menus ViewPaneMenus { get { return _viewpane_menus; } }

		public GridListTabBase GridListTab
		{
			get { return _gridlist_tab; }
			set { _gridlist_tab = value; }
		}

		public MenuLayoutToUI ContextMenuUI { get { return _contextmenu_ui; } }

		public Galdero.Util.Layout.SchemaDisp SchemaDisp
		{
			get
			{
				if (_schemadisp_layout == null)
					return null;
				if (Root == null)
					return null;
				if (Root.Winapp == null)
					return null;

				if (_schemadisp == null)
				{
					// Built once, from the layout entry for the window's user-interface key. While
					// the layout, root, window or entry is missing it returns null and tries again
					// on the next read, because nothing is cached.
					string user_interface = Root.Winapp.BaseUserInterface;
					Info ui = _schemadisp_layout.GetBaseInfo(user_interface);
					if (ui == null)
					{
						return null;
					}

					_schemadisp = new SchemaDisp(ui);
				}

				return _schemadisp;
			}
		}

		public AppBase Winapp { get { return _winapp; } }

		#endregion // define and track IViewPane's

		public abstract ViewPaneInfo ViewPaneInfo { get; }
		public abstract long ActivePaneID { get; }
		public abstract IViewPaneDispatch UI_Dispatch { get; }
		public abstract IRoutedUITests UITests { get; }

		public virtual void Defaults()
		{
			try
			{
				// Without an event hub this throws; the exception is logged and nothing is sent.
				Events.FireEvent(ViewPaneInfo, "ft_defaults");
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public bool InBulkUpdate
		{
            get
            {
                // Reports false, meaning not in a bulk update, when there is no dispatcher.
                if (UI_Dispatch == null)
                    return false;
                return UI_Dispatch.InBulkUpdate;
            }
		}

		public void Refresh()
		{
			try
			{
				Events.FireEvent(ViewPaneInfo, "ft_refresh");
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		#region Track views

		public void TrackPane(IViewPane pane)
		{
			// idea here is to determine that the pane and ID object
			//   go together, state that such, then ask the view to rename
			//   itself based on the pane and ID

			if (pane == null)
				return;

			bool first_time;
			// Tracking the same pane again returns the same id. The pane is still given a new
			// ViewPaneInfo, but ViewPane's setter keeps the first one and logs a warning.
			long id = _idfactory.GetId(pane, out first_time);

			Type t = pane.GetType();

            ViewPaneInfo vpr = 
				new ViewPaneInfo(t, id, pane);

			if (pane.ViewPaneInfo != null)
				Diag.LogWarning("replacing non-null viewpane info");
			pane.ViewPaneInfo = vpr;

			ViewPanes.SafeSetObj(id, pane);
			TrackPaneByType(t, id);
		}

		public void UntrackPane(IViewPane pane)
		{
			if (pane == null)
				return;
			// A pane without info was never tracked, so there is no id to remove.
			if (pane.ViewPaneInfo == null)
				return;

			long id = pane.ViewPaneInfo.ID;

			ViewPanes.SafeRemove(id);
			UntrackPaneByType(pane.GetType(), id);
		}

		private void TrackPaneByType(Type t, long viewpane_id)
		{
			if (t == null)
				return;

			string type_string = t.ToString();
			// The first pane of a type creates that type's bag.
			if (! ViewPanesByType.Contains(type_string))
			{
				LongBag bag = new LongBag();
				bag.Put(viewpane_id);
				ViewPanesByType.SafeSetObj(type_string, bag);
			}
			else
				((LongBag) ViewPanesByType.SafeGetObj(type_string)).Put(viewpane_id);
		}

		private void UntrackPaneByType(Type t, long viewpane_id)
		{
			if (t == null)
				return;

			string type_string = t.ToString();
			LongBag bag = (LongBag) ViewPanesByType.SafeGetObj(type_string);
			if (bag == null)
				return;
			
			if (bag.Contains(viewpane_id))
				bag.Remove(viewpane_id);

			// The type's entry is dropped once its bag is empty, so GetPanesByType then returns
			// null rather than an empty array.
			if (bag.Empty)
				ViewPanesByType.SafeRemove(type_string);
		}

		/// <summary>
		/// Matches only the exact runtime type name, so panes of derived types are not included;
		/// returns null when none are tracked.
		/// </summary>
		public long[] GetPanesByType(Type t)
		{
			try
			{
				if (t == null)
					return null;

				string type_string = t.ToString();
				LongBag bag = (LongBag) ViewPanesByType.SafeGetObj(type_string);
				if (bag == null)
					return null;

				return bag.GetValues();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public IViewPane GetViewPane(long viewpane_id)
		{
			try
			{
				if (viewpane_id < 0)
					return null;

				if (! ViewPanes.Contains(viewpane_id))
					return null;
				return (IViewPane) ViewPanes.SafeGetObj(viewpane_id);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public ViewPaneInfo GetActiveViewPaneInfo()
		{
			try
			{
				long activepane_id = ActivePaneID;
				// A negative id, an id that is not tracked, or a pane without info all fall back
				// to the manager's own ViewPaneInfo.
				if (activepane_id < 0)
					return ViewPaneInfo;

				IViewPane ivp = (IViewPane) ViewPanes.SafeGetObj(activepane_id);
				if (ivp == null)
					return ViewPaneInfo;

				if (ivp.ViewPaneInfo == null)
					return ViewPaneInfo;

                return ivp.ViewPaneInfo;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return ViewPaneInfo;
			}
		}

		public IViewPane GetActiveViewPane()
		{
			try
			{
				ViewPaneInfo info = GetActiveViewPaneInfo();
				if (info == null)
					return null;
				return info.ViewPaneITF;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		#endregion // Track views

		#region Common to all views

		public string ViewPane_GetAttrString(long viewpane_id, string attr)
		{
			try
			{
				object o = ViewPane_GetAttrObj(viewpane_id, attr);
				if (o == null)
					return null;
				// An attribute stored as any type other than string yields null here.
				return o as string;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public object ViewPane_GetAttrObj(long viewpane_id, string attr)
		{
			try
			{
				if (viewpane_id < 0)
					return null;

				if (attr == null || attr.Length < 1)
					return null;

				if (! ViewPanes.Contains(viewpane_id))
					return null;

				IViewPane vp = (IViewPane) ViewPanes.SafeGetObj(viewpane_id);
				// If the pane has no info or attribute set, this throws, and the catch block logs
				// it and returns null.
				return vp.ViewPaneInfo.Attrs.SafeGetObj(attr);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		#endregion // Common to all views

        #region ToolTip

		protected ToolTipEx _tooltip = null;
		
		public ToolTipEx ToolTip
		{
			get
			{
				// The tooltip helper is created on first read and reused after that.
				if (_tooltip == null)
					_tooltip = new ToolTipEx(Root);
				return _tooltip;
			}
		}

		#endregion // ToolTip
	}

	#endregion // class ViewMgrBase
}

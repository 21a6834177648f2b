using System;
using System.Windows.Forms;

namespace Galdero.Util {
	/// <summary>
	/// As Tab - the base class for all the main app tabs, and the client base class for rightpanes
	/// except this has the ability to subscribe to events and to do other bookkeeping
	/// the viewmgr needs for broadcasting events etc.
	/// </summary>
	public abstract class ViewPaneWithEvents : ViewPane {
		/// <summary>
		/// When set (as with onActivated or onEntered) then general interface events
		/// are passed along to subscribers.
		/// </summary>
		bool _active = false;

		/// <summary>
		/// a hash that you can use for deciding whether to notice ft_changesel for identifed
		/// viewpanes
		/// </summary>
		Hash _selhash = new Hash();

		/// <summary>
		/// hash that you can use for deciding whether to notice ft_changesel - key by
		/// type name
		/// </summary>
		Hash _selbyttypehash = new Hash();

		/// <summary>
		/// the selection this pane last took from the panes it listens to
		/// </summary>
		ItemSel _cursel = null;

		public override ItemSel CurSel {
			get { return _cursel; }
		}

		public ViewPaneWithEvents(ViewMgrBase mgr) : base(mgr) {
		
		}

		#region events

		/// <summary>
		/// see if we should do a reload of data
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		public abstract void Refresh(object o, CmdEventArgs cmd);

		/// <summary>
		/// handle a selection change for the viewpane, using NoSel SingleSel and MultiSel
		/// as appropriate
		/// </summary>
		/// <param name="sel"></param>
		protected abstract void ChangeSel(ItemSel sel);

		/// <summary>
		/// Handle a command to reset display to factory defaults
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		public abstract void ResetLang(object o, CmdEventArgs cmd);

		/// <summary>
		/// clear our caches of location data - things that were read from db and cached (prob
		/// thru psconduit)
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		public abstract void ClearData(object o, CmdEventArgs cmd);

		#endregion

		/// <summary>
		/// editpanes can be activated by clicking or undocking or saving - otherwise
		/// they swallow the selchanges made elsewhere - this is false when they are 0
		/// </summary>
		public bool Active {
			get {
				return _active;
			}
		}

		/// <summary>
		/// hash that you can use for deciding whether to notice ft_changesel
		/// </summary>
		protected Hash SelHash {
			get {
				return _selhash;
			}
			set {
				_selhash = value;
			}
		}

		/// <summary>
		/// hash that you can use for deciding whether to notice ft_changesel - key by
		/// type name
		/// </summary>
		protected Hash SelByTypeHash {
			get {
				return _selbyttypehash;
			}
		}

		#region convenience accessors for viewmgr events
		/// <summary>
		/// just a convenience 
		/// </summary>
		public CmdEvents ViewEvents {
			get {
				if (ViewMgr == null) {
					return null;
				}
				return ViewMgr.Events;
			}
		}

		/// <summary>
		/// just a convenience
		/// </summary>
		public ItemEvents ItemEvents {
			get {
				if (ViewMgr == null) {
					return null;
				}
				return ViewMgr.UserItemEvents;
			}
		}

		public ItemEvents ConfigItemEvents {
			get {
				if (ViewMgr == null) {
					return null;
				}
				return ViewMgr.ConfigItemEvents;
			}
		}
		#endregion

		#region prep methods
		/// <summary>
		/// common prep routines - make subscriptions for most common case. invoke
		/// this in the constructor just after creating the controls
		/// </summary>
		public virtual void Prep() {
			// Prep subscribes only when all three event sources exist. If any is missing, nothing
			// is wired and the pane never gets refresh or selection commands.
			try {
				if (ViewEvents == null) {
					return;
				}
				if (ItemEvents == null) {
					return;
				}
				if (ConfigItemEvents == null) {
					return;
				}
				//most common - wire up refresh
				ViewEvents.Subscribe(
					"ft_refresh", 
					new CmdEvents.UI_handler(this.Refresh));
				//also most common - non-kludgey wire defaults
				ViewEvents.Subscribe(
					"ft_defaults",
					new CmdEvents.UI_handler(this.Defaults));
				//also pretty common - discover who I should be looking at
				ViewEvents.Subscribe(
					"ft_changesel",
					new CmdEvents.UI_handler(this.ChangeSel));
				//also pretty common - reset language only
				ViewEvents.Subscribe(
					"ft_resetlang",
					new CmdEvents.UI_handler(this.ResetLang));
				//also pretty common - reset location data
				ViewEvents.Subscribe(
					"ft_clear_data",
					new CmdEvents.UI_handler(this.ClearData));
				//also pretty common - notice user attr changes
				ItemEvents.ItemChanged +=
					new ItemEvents.Handler(this.UserItemChanged);
				// Calling Prep twice adds these handlers twice, so each event would reach the pane
				// twice. Tab's constructor already calls it once.
				ConfigItemEvents.ItemChanged +=
				new ItemEvents.Handler(this.ConfigItemChanged);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// broadcast a single selection...this is the common case
		/// </summary>
		/// <param name="item"></param>
		public void BroadcastSel(Item item) {
			try {
				BroadcastSel(this.ViewPaneInfo, item);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void BroadcastSel(ViewPaneInfo viewpaneinfo, Item item) {
			try {
				// An empty param, not null, is sent so handlers can test Length without a null
				// check.
				BroadcastSel(viewpaneinfo, item, "");
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void BroadcastSel(ViewPaneInfo viewpaneinfo, Item item, string param) {
			try {
				if (item == null) {
					return;
				}
				// An item with no Container can't be wrapped in an ItemSel, so nothing is
				// broadcast.
				if (item.Container == null) {
					return;
				}
				ItemSel sel = new ItemSel(item.Container);
				sel.SelectNamed(item.GUID);
				BroadcastSel(viewpaneinfo, sel, param);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void BroadcastSel(ItemSel sel) {
			try {
				BroadcastSel(sel, "");
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void BroadcastSel(ItemSel sel, string param) {
			try {
				BroadcastSel(this.ViewPaneInfo, sel, param);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		public void BroadcastSel(ViewPaneInfo viewpaneinfo, ItemSel sel, string param) {
			try {
				// A null viewpaneinfo falls back to this pane's, so the broadcast is always tagged
				// with some sender id for ChangeSel and WillChangeSel.
				if (viewpaneinfo == null) {
					viewpaneinfo = this.ViewPaneInfo;
				}
				CmdEventArgs cmd = CmdEventArgs.Create(
					viewpaneinfo, 
					"ft_changesel", 
					param,
					sel);
				// ViewEvents is not checked for null here, unlike the property's own guard. A null
				// manager ends up in the catch and is only logged.
				ViewEvents.FireEvent(cmd);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		#endregion

		#region handle sel change and item change
		/// <summary>
		/// copies the obj over which is expected to be an itemsel
		/// and checks with other hashes to see whether to bother
		/// then dispatch
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		protected virtual void ChangeSel(object o, CmdEventArgs cmd) {
			try {
				if (cmd == null) {
					return;
				}
				//assume wants sel no matter what app is doing, so cache here..WILL be cleared below
				//if appropriate
				if (cmd.ViewPaneInfo == null) {
					return;
				}
				// The sender's pane id is taken before the WillChangeSel check, so CacheSel sees
				// every selection broadcast, even ones this pane then ignores.
				long id = cmd.ViewPaneInfo.ID;
				ItemSel sel = cmd.Obj as ItemSel;
				// A null ItemSel is still cached when cmd.Obj is not an ItemSel, so a derived
				// CacheSel must accept null.
				CacheSel(id, sel);
				//then see if we're going to respond
				if (!WillChangeSel(cmd.ViewPaneInfo)) {
					return;
				}
				_cursel = sel;
				ChangeSel(sel);
			} catch (Exception e) {
				Diag.LogException(e);
			}

		}

		/// <summary>
		/// Deriveds should see whether this is the appropriate instance (except for the
		/// base viewpane for tabs)
		/// </summary>
		/// <param name="viewpaneid"></param>
		/// <param name="sel"></param>
		protected virtual void CacheSel(long viewpaneid, ItemSel sel) {
		}

		protected bool WillChangeSel(ViewPaneInfo info) {
			try {
				if (info == null) {
					return false;
				}
				// A match on type or on id is enough. Type entries count only if stored true; id
				// entries count by being present at all.
				if (WillChangeSel(info.StrViewPaneType)) {
					return true;
				}
				if (WillChangeSel(info.ID)) {
					return true;
				}
				return false;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		protected bool WillChangeSel(string strtype) {
			try {
				if (strtype == null || strtype.Length < 1) {
					return false;
				}
				// An empty hash means the pane listens to no one, so broadcasts from other panes
				// are ignored until ListenForSelByType or ListenForSel adds an entry.
				if (SelByTypeHash == null || SelByTypeHash.Count < 1) {
					return false;
				}
				if (SelByTypeHash.Contains(strtype)) {
					return SelByTypeHash.SafeGetBool(strtype);
				}
				return false;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		protected bool WillChangeSel(long viewpaneid) {
			try {
				if (viewpaneid < 0) {
					return false;
				}
				if (SelHash == null || SelHash.Count < 1) {
					return false;
				}
				// Only the key matters here. ListenForSel stores null as the value, so the value
				// must not be read as a flag.
				if (SelHash.Contains(viewpaneid)) {
					return true;
				}
				return false;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}			
		}

		/// <summary>
		/// handle a common case where we only edit single items - just dispatches
		/// noSel singlesel or multisel as appropriate
		/// </summary>
		/// <param name="sel"></param>
		protected void FilterSingleSel(ItemSel sel) {
			try {
				if (sel == null) {
					NoSel();
					return;
				}
				string[] sel_guids = sel.CurSel();
				if (sel_guids == null || sel_guids.Length < 1) {
					NoSel();
					return;
				}
				// Two or more selected items are handled as no selection, not as MultiSel. Panes
				// that want multi-select should override ChangeSel(ItemSel) and not use this
				// helper.
				if (sel_guids.Length > 1) {
					NoSel();
					return;
				}

				// GetSelItem may hand back null for a guid it can't resolve, so SingleSel
				// overrides should expect a null item.
				SingleSel(sel.GetSelItem(sel_guids[0]));

			} catch (Exception e) {
				Diag.LogException(e);
			}

		}

		/// <summary>
		/// deal with no Sel
		/// </summary>
		protected virtual void NoSel() {

		}

		/// <summary>
		/// load up with multiple sel
		/// </summary>
		/// <param name="sel"></param>
		protected virtual void MultiSel(ItemSel sel) {

		}

		/// <summary>
		/// load up with single sel
		/// </summary>
		/// <param name="item"></param>
		protected virtual void SingleSel(Item item) {

		}

		/// <summary>
		/// UI item change - do what's appropriate
		/// </summary>
		/// <param name="item"></param>
		/// <param name="key"></param>
		/// <param name="val"></param>
		protected virtual void HandleAttrChange(Item item, string key, string val) {

		}

		/// <summary>
		/// see gui property change for user item, but for config item
		/// </summary>
		/// <param name="config_item"></param>
		/// <param name="key"></param>
		/// <param name="val"></param>
		protected virtual void HandleConfigAttrChange(Item config_item, string key, string val) {

		}

		/// <summary>
		/// this routes and logs errors
		/// </summary>
		public void UserItemChanged(Item item, string param1, string param2) {
			try {
				HandleAttrChange(item, param1, param2);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// this routes and logs errors
		/// </summary>
		public void ConfigItemChanged(Item item, string param1, string param2) {
			try {
				HandleConfigAttrChange(item, param1, param2);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		#endregion

		#region recore methods for activation/deactivation
		/// <summary>
		///  highlight caption of c to show changes go here
		/// </summary>
		/// <param name="c"></param>
		protected void MakeActive(Control c, string name) {
			try {
				MakeActive(c, name, this.ViewPaneInfo);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}


		/// <summary>
		/// highlight caption of c to show changes go here
		/// </summary>
		/// <param name="c"></param>
		protected virtual void MakeActive(Control c, string name, ViewPaneInfo vpinfo) {
			try {
				// _active is set only after the caption changes. If CaptionActive throws, the pane
				// stays inactive.
				UtilUI.CaptionActive(c);
				_active = true;
				//only docked controls should do this
				if (ViewEvents != null) {
					// Activation fires ft_internal_activate while deactivation fires
					// ft_deactivate. Subscribers must listen for both names.
					ViewEvents.FireEvent(vpinfo, "ft_internal_activate", name);
				}
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// clear highlight - no longer active
		/// </summary>
		/// <param name="c"></param>
		protected void MakeInactive(Control c, string name) {
			try {
				MakeInactive(c, name, this.ViewPaneInfo);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// clear highlight - no longer active
		/// </summary>
		/// <param name="c"></param>
		protected virtual void MakeInactive(Control c, string name, ViewPaneInfo vpinfo) {
			try {
				UtilUI.CaptionInactive(c);
				_active = false;
				//only docked controls should do this
				if (ViewEvents != null) {
					ViewEvents.FireEvent(vpinfo, "ft_deactivate", name);
				}
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		#endregion
		
		#region methods that let you notice changes to a sel even when we it happens in other places
		/// <summary>
		/// Call this from the derived if you want to notice changesel for all
		/// viewpanes of a given type - just lets you nab the changes in category
		/// window
		/// </summary>
		/// <param name="t"></param>
		public void ListenForSelByType(Type t) {
			try {
				if (t == null) {
					return;
				}
				// The key is Type.ToString(), the full name, so it matches StrViewPaneType only if
				// that holds the same full name.
				string str_type = t.ToString();
				if (SelByTypeHash.Contains(str_type)) {
					return;
				}
				// The value stored is true, and WillChangeSel(string) reads it back with
				// SafeGetBool.
				SelByTypeHash.SafeSetBool(str_type, true);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Call if you want to stop !
		/// </summary>
		public void ResetSelByTypeHash() {
			try {
				SelByTypeHash.Clear();
			} catch (Exception e) {
				Diag.LogException(e);
			}	
		}

		
		/// <summary>
		/// Call from the derived if you want to pay attention to 
		/// selection of a specific viewpane 
		/// </summary>
		/// <param name="viewpaneid"></param>
		protected void ListenForSel(long viewpaneid) {
			try {
				if (viewpaneid < 0) {
					return;
				}
				if (SelHash.Contains(viewpaneid)) {
					return;
				}
				// The id is stored as a key with a null value. Its presence alone makes
				// WillChangeSel(long) accept it.
				SelHash.SafeSetObj(viewpaneid, null);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		#endregion

		#region status methods 
		/// <summary>
		/// sends message to ours or the app's status bar.
		/// </summary>
		public void StatusMsg(string msg) {
			try {
				// Null or empty messages are dropped so the status bar is never cleared by this
				// call.
				if (msg == null || msg.Length < 1) {
					return;
				}
				ViewEvents.FireEvent(this.ViewPaneInfo, "ft_status", msg);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		#endregion

		#region default parms action from ui
		/// <summary>
		/// Someone has asked to see the defaults for this window
		/// (aka default parameters). Do something about it.
		/// </summary>
		protected virtual void Defaults(object o, CmdEventArgs cmd) {
			try {

			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		#endregion
	}
}

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using Infragistics.Win.UltraWinTabControl;

namespace Galdero.Util {
	/// <summary>
	/// The base class for all tabpage-wrapping control classes.
	/// </summary>
	public abstract class Tab : ViewPaneWithEvents, ITab, IViewPane {
		/// all tabs refer to a dock manager.
		protected IDockManager _dockmgr = null;
		/// each tab corresponds to a dockable
		protected IDockable _dockable = null;
		/// this is the default size for a graph
		protected Rectangle _defaultrect = new Rectangle();
		/// new in 06 - a wrapper to keep MVC separate and preserve mgr callbacks
		protected UltraTabEx _tabwrapper = null;
		
		/// <summary>
		/// each tab will have different bookkeeping to do in here... take a look
		/// at some of the derived classes to see what's going on...
		/// </summary>
		public abstract void Init();

		/// <summary>
		/// Want focus
		/// </summary>
		public abstract void Focus();
		
		/// <summary>
		/// Want to conduct this business when you get the chance --
		/// probably a callback of some kind
		/// </summary>
		/// <returns></returns>
		public abstract CmdEventArgs GetNavCmd();

		/// <summary>
		/// constructor saves link to dockmgr and kicks off subscriptions
		/// </summary>
		/// <param name="dockmgr"></param>
		/// <param name="mgr"></param>
		public Tab(IDockManager dockmgr, ViewMgrBase mgr) : base(mgr) {
			try {
				// The wrapper is created before Prep and PrepCM, so TabWrapper is never null once
				// the constructor has run.
				_tabwrapper = new UltraTabEx(this);
				_dockmgr = dockmgr;
				// Prep is virtual and runs from the base constructor, so derived field
				// initializers have run but derived constructor bodies have not.
				Prep();
				//wire the menu now so it can be customized
				//if desired by derived classes()
				PrepCM();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		#region property 


		/// <summary>
		/// accessor for what handles docking for this instance
		/// </summary>
		public IDockManager DockMgr {
			get {
				return _dockmgr;
			}
		}

		/// <summary>
		/// gets the dockable for this object
		/// </summary>
		public IDockable Dockable {
			get {
				//may be null
				return _dockable;
			}
			set {
				_dockable = value;
			}
		}

		/// <summary>
		/// each ttab has its own behavior here.  Not all create graphs...
		/// </summary>
		public Rectangle DefaultRect {
			get {
				return _defaultrect;
			}
			set {
				_defaultrect = value;
			}
		}

		/// <summary>
		/// Access to this tab's wrapper
		/// </summary>
		public UltraTabEx TabWrapper {
			get {
				return _tabwrapper;
			}
		}
		#endregion

		#region tabpage events

		/// <summary>
		/// Perfunctory irritating bookkeeping to place control on tab page
		/// and wire up events.  Derived classes with more complicated needs
		/// won't necessarily call this.
		/// </summary>
		public void InitTabPage() {
			try {
				if (Ctrl == null) {
					Diag.LogWarning("Cannot find control for Tab");
					return;
				}
				// The control fills the page and is added before the Enter and Leave handlers are
				// attached. Calling this twice adds the handlers twice.
				Ctrl.Dock = DockStyle.Fill;
				TabWrapper.TabPage.Controls.Add(Ctrl);
				Ctrl.Enter +=
					new EventHandler(this.TabEnter);
				Ctrl.Leave +=
					new EventHandler(this.TabLeave);
				TabWrapper.TabControl.Style = 
					UltraTabControlStyle.NotePage;
				// Tab moving is turned off here. Reordering happens through the dock move commands
				// instead.
				TabWrapper.TabControl.AllowTabMoving = false;
			} catch (Exception e) {
				Diag.LogException(e);
			}

		}

		/// <summary>
		/// Access to the tab page for itemizer to set keyed icon
		/// </summary>
		public string Title {
			get {
				return TabWrapper.Text;
			}
		}
		#endregion
		
		#region control base layout
		
		/// <summary>
		/// how the derived gets its control set
		/// </summary>
		/// <param name="ctrl"></param>
		protected void SetControl(Control ctrl) {
			Ctrl = ctrl;
		}
		
		#endregion

		#region tab label or image setting

		/// <summary>
		/// set label with the usual ! resolution
		/// </summary>
		/// <param name="res"></param>
		public void SetLabelKey(string res) {
			try {
				// _root resolves the resource key, and the result goes through SetLabel's
				// null-to-empty handling.
				string s = _root.ResStr(res);
				SetLabel(s);
			} catch (Exception e) {
				Diag.LogException(e);
			}

		}

		/// <summary>
		/// set tab label
		/// </summary>
		/// <param name="s"></param>
		public void SetLabel(string s) {
			try {
				if (TabWrapper == null) {
					Diag.LogWarning("Setlabel called for null tabpage");
					return;
				}
				if (s == null) {
					s = "";
				}
				//so that we can dock and ultratab at once
				TabWrapper.Text = s;
				if (Dockable == null) {
					return;
				}
				Dockable.UpdateLabel();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// helper to accommodate idioms where tabpage actually has the image or the keyed
		/// imagelist does
		/// </summary>
		/// <returns></returns>
		protected System.Drawing.Image GetImage() {
			try {
				if (TabWrapper == null) {
					return null;
				}
				// No image is set before Init; the section selects a tab as soon as it is added,
				// which is before Init.
				if (TabWrapper.Appearance.Image == null) {
					return null;
				}
				// Appearance.Image holds either an Image or a boxed int index into the keyed
				// imagelist. Both getters tell the two apart by this test.
				if (TabWrapper.Appearance.Image is Image) {
					return TabWrapper.Appearance.Image as Image;
				}
				Image img = Root.ArtFactory.TabKeyedImages.ImageByIdx(
					ImageIdx);
				return img;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// helper for the above idiom issue...
		/// </summary>
		protected int ImageIdx {
			get {
				if (TabWrapper == null) {
					// -1 stands for no index, either because there is no wrapper or because an
					// Image is stored directly.
					return -1;
				}
				if (TabWrapper.Appearance.Image is Image) {
					return -1;
				}

				// This cast throws if Image is null or is not an int; GetImage returns before it
				// when no image is set.
				return (int) TabWrapper.Appearance.Image;
			}
		}

		/// <summary>
		/// set tab image - boilerplate change to work with tabpageex
		/// </summary>
		/// <param name="reskey"></param>
		public void SetImg(string reskey) {
			try {
				if (TabWrapper == null) {
					Diag.LogWarning("SetImg called on null TabPage");
					return;
				}
				int i = Root.ArtFactory.TabKeyedImages.
					FigureImageIdxByKey(reskey);
				// An unknown key leaves the current image in place, and -1 is never stored as an
				// index.
				if (i == -1) {
					return;
				}
				TabWrapper.Appearance.Image = i;
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		#endregion

		#region help context menu (not popup list)

		#region context menu (popups for datagrids windows etc)

		/// <summary>
		/// wire up layout commands in popup (but dont enable
		/// them just yet)
		/// </summary>
		protected void PrepCM() {
			try {
				#region layout commands
				ViewEvents.Subscribe(
					"ft_section_dock",
					new CmdEvents.UI_handler(this.CMDock));
				ViewEvents.Subscribe(
					"ft_section_undock",
					new CmdEvents.UI_handler(this.CMUndock));
				ViewEvents.Subscribe(
					"ft_section_moveup",
					new CmdEvents.UI_handler(this.CMMoveUp));
				ViewEvents.Subscribe(
					"ft_section_movedown",
					new CmdEvents.UI_handler(this.CMMoveDown));
				ViewEvents.Subscribe(
					"ft_section_close",
					new CmdEvents.UI_handler(this.CMClose));
				#endregion
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Handle dock request
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		protected void CMDock(object o, CmdEventArgs cmd) {
			try {
				if (!WillHandleCM(cmd)) {
					return;
				}
				if (Dockable == null) {
					return;
				}
				// An off dockable is not docked by this command.
				if (Dockable.State == DockState.off) {
					return;
				}
				if (DockMgr == null) {
					return;
				}
				DockMgr.Dock(Dockable);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}


		/// <summary>
		/// Handle undock request
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		protected void CMUndock(object o, CmdEventArgs cmd) {
			try {
				if (!WillHandleCM(cmd)) {
					return;
				}
				if (Dockable == null) {
					return;
				}
				// An already undocked dockable is skipped, so Undock is not called twice.
				if (Dockable.State == DockState.undocked) {
					return;
				}
				if (DockMgr == null) {
					return;
				}
				DockMgr.Undock(Dockable);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Handle move up
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		protected void CMMoveUp(object o, CmdEventArgs cmd) {
			try {
				if (!WillHandleCM(cmd)) {
					return;
				}
				if (Dockable == null) {
					return;
				}
				Dockable.MoveUp();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Handle move down
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		protected void CMMoveDown (object o, CmdEventArgs cmd) {
			try {
				if (!WillHandleCM(cmd)) {
					return;
				}
				// No Dockable null check here, unlike CMMoveUp. A null dockable throws and is only
				// logged.
				Dockable.MoveDown();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Handle close request
		/// </summary>
		/// <param name="o"></param>
		/// <param name="cmd"></param>
		protected void CMClose(object o, CmdEventArgs cmd) {
			try {
				if (!WillHandleCM(cmd)) {
					return;
				}
				if (DockMgr == null) {
					return;
				}
				if (Dockable == null) {
					return;
				}
				// Close hides the dockable through the manager and does not dispose it.
				DockMgr.Hide(Dockable);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		#endregion
		#endregion

		#region ui stuff, context menu
		/// <summary>
		/// focus us - this is generally a good thing, if the user is trying to activate
		/// using contextmenu
		/// </summary>
		public void AssureFocus() {
			try {
				// The inner control gets focus first, then the abstract Focus of the derived tab
				// runs.
				Ctrl.Focus();
				Focus();
			} catch (Exception e) {
				Diag.LogException(e);
			}

		}

		/// <summary>
		/// handle a request for context menu - check to see whether we have appropriate
		/// menu and wire status, and to save the 
		/// </summary>
		/// <param name="o">the control that raised the popup</param>
		/// <param name="ea"></param>
		public override void CMPopup(object o, EventArgs ea) {
			try {
				if (Ctrl.ContextMenu == null) {
					return;
				}
				if (_cminfo == null) {
					return;
				}
				// All of these must be present before the menu is refreshed. Otherwise the popup
				// shows without its items being enabled or updated.
				if (ViewMgr == null ||
					ViewMgr.UITests == null ||
					ViewMgr.ContextMenuUI == null) {
					return;
				}
				// Focus is moved before the enable checks, so state tests run against this pane as
				// the active one.
				AssureFocus();
				CMUpdate();
				// CMUpdate runs before CMEnable, so the dockable's layout enabling runs after the
				// derived class has disabled its items.
				CMEnable();
				ViewMgr.UITests.UpdateState();

				ViewMgr.ViewPaneMenus.EnableUpdate(Ctrl.ContextMenu);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// derived controls can implement this to disable specific
		/// items
		/// </summary>
		public virtual void CMUpdate() {
		}

		/// <summary>
		/// see if ViewPaneInfo's owning manager has a 
		/// ContextMenuUI that we can drive to ?able layout
		/// menu items wired through base tab constructor
		/// </summary>
		public virtual void CMEnable() {
			try {
				if (Dockable == null) {
					return;
				}
				Dockable.CMEnable(this.ViewPaneInfo);
			} catch (System.Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Handle Activation for Tab selection, giving it
		/// highlighted caption - delegate to dockable, which handles
		/// case of tab not yet docked
		/// </summary>
		protected virtual void TabEnter (object sender, EventArgs ea) {
			try {
				if (Dockable == null) {
					return;
				}
				// Highlighting goes through the dockable so it can handle a tab that is not yet
				// docked. With no dockable, entering does nothing.
				Dockable.MakeActive(this.ViewPaneInfo);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Reset caption to unhighlighted
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		protected virtual void TabLeave (object sender, EventArgs ea) {
			try {
				if (Dockable == null) {
					return;
				}
				Dockable.MakeInactive(this.ViewPaneInfo);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Just forward a mouse click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		protected virtual void TabClick (object sender, EventArgs ea) {
			try {
				Ctrl.Select();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		#endregion

		#region drag and drop
		/// <summary>
		/// just force the editors to be disabled until they're
		/// enabled by something else ?...default is unconditionally...
		/// </summary>
		public virtual void Enable() {
		}
		#endregion

		#region nav  (cursor history in widget)

		/// <summary>
		/// Return an object that contains the calback and linklabel
		/// information for displaying this tab...update to off page or
		/// whatever icon system employed  in navcontrol
		/// </summary>
		/// <returns></returns>
		public virtual NavStep GetNavStep() {
			try {
				CmdEventArgs cmd = GetNavCmd();
				if (cmd == null) {
					return null;
				}
				NavStep n = new NavStep(
					cmd,
					Title,
					GetImage());
				return n;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}

		}
		#endregion

		#region methods for dealing with jumping to linked grid lists and such

		/// <summary>
		/// Utility for figuring out what item user clicked from gridlist extracts guid
		/// from cmd args and makes sure item is of preselected table
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="pref_table"></param>
		/// <returns></returns>
		protected Item FigureSelectedGridListItem(
			CmdEventArgs cmd,
			string pref_table) {
			try {
				if (cmd == null) {
					return null;
				}
				if (pref_table == null ||
					pref_table.Length < 1) {
					return null;
				}
				string[] sels = cmd.Obj as string[];
				if (sels == null ||
					sels.Length < 1) {
					return null;
				}
				string guid = sels[0];
				Item item = UserItems.GetItem(guid);
				if (item == null) {
					return null;
				}
				// ItemType must match pref_table exactly, case included, and non-displayable items
				// are also refused.
				if (!item.ItemType.Equals(pref_table)) {
					return null;
				}
				if (!item.DisplayableHint) {
					return null;
				}
				return item;

			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Very common to want to bind controls under the editor mouse to the
		/// selection in a gridlist and jump to it. This kickstarts dumping item
		/// into pref_table too.
		/// </summary>
		/// <param name="gridlist"></param>
		protected virtual void StartLinkedSelection(string gridlist) {
			try {
				if (gridlist == null || gridlist.Length < 1) {
					return;
				}
				// The grid list section is activated first, then switched into linked-selection
				// mode for the given grid list.
				ViewEvents.FireEvent(
					this.ViewPaneInfo,
					"ft_section_activate",
					"ft_activate_gridlist");
				ViewEvents.FireEvent(
					this.ViewPaneInfo,
					"ft_gridlist_mode_linkedsel",
					gridlist);
			} catch (Exception e) {
				Diag.LogException(e);
			}

		}

		/// <summary>
		/// Very common thing to jump to 
		/// </summary>
		/// <param name="activate_param"></param>
		protected virtual void EditLinkedItem(string activate_param, Item linked_item) {
			try {
				if (activate_param == null || activate_param.Length < 1) {
					return;
				}
				if (linked_item == null) {
					return;
				}
				ViewEvents.FireEvent(
					this.ViewPaneInfo,
					"ft_section_activate",
					activate_param, true);
				// The linked item is broadcast after its editor section is activated, so that
				// editor gets the ChangeSel.
				BroadcastSel(this.ViewPaneInfo, linked_item);
				Enable();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		
		/// <summary>
		/// Utility for activating and flashing a thing
		/// </summary>
		/// <param name="activate_param"></param>
		/// <param name="c"></param>
		protected virtual void ActivateAndFlashMouseToCtrl(string activate_param, Control c) {
			try {
				if (activate_param == null || activate_param.Length < 1) {
					return;
				}
				if (c == null) {
					return;
				}
				ViewEvents.FireEvent(
					this.ViewPaneInfo,
					"ft_section_activate",
					activate_param);
				UtilUI.FlashAndMouseToControl(c);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}


		/// <summary>
		/// Assume that something has called StartLinkedSelection to dump an item from
		/// gridlist that's right for linking and thus jump to this view. If we get a selection change,
		/// we can use the rest of the stuff we've got.
		/// </summary>
		/// <param name="edit_item"></param>
		/// <param name="link_cmd"></param>
		/// <param name="str_table"></param>
		/// <param name="str_col"></param>
		/// <param name="activate_param"></param>
		/// <param name="flashctrl"></param>
		protected virtual void DoLinkItem(
			Item edit_item, 
			CmdEventArgs link_cmd, 
			string linked_pref_table, 
			string str_table, 
			string str_col, 
			string activate_param, 
			Control flashctrl) {
			try {
				if (edit_item == null) {
					return;
				}
				Item linked_item = FigureSelectedGridListItem(link_cmd, linked_pref_table);
				if (linked_item == null) {
					return;
				}
				if (str_table == null || str_table.Length < 1) {
					return;
				}
				if (str_col == null || str_col.Length < 1) {
					return;
				}
				
				// The link is stored as the linked item's GUID in str_table/str_col of the edited
				// item. The flash happens only after it is set.
				edit_item.SetAttr(str_table, str_col, linked_item.GUID);
				ActivateAndFlashMouseToCtrl(activate_param, flashctrl);
			} catch (Exception e) {
				Diag.LogException(e);
			}

		}
		#endregion
	}
}

/*
 * Dockable section pane: a header with a drop-down title button, a back button, a find box and
 * up/down/dock buttons, above a tab control that holds ITab panes. Init(NavPopupBase) must run
 * before the rest, since it creates the designer control that HEADER, SPLITTER and TABCTRL read
 * through. A tab change runs UpdateLabel, MakeSelTabActive and PushTabToHistory in turn; the back
 * button pops NavHistory and refires that step's command, and NavEnable keeps the back button's
 * enabled state in step with the history. Docking, moving and disposal after the last tab is
 * removed go to the IDockManager given to the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;

using Des = Galdero.Util.Designer;

namespace Galdero.Util
{
	// public enum DockableToolbarEnable {clipboard, add_modify, none}   (a second copy; the Defines.cs one is built)

	public class Dockable : ViewPaneWithEvents, IDockable, IViewPane
	{
		/// <summary>
		/// Gates the State setter: while false, a differing value is logged as a warning and
		/// ignored.
		/// </summary>
		private bool _b_allowstatechange = true;
		public DockState State
		{
			get { return _state; }
			set
			{
				if (_state == value) return;
				if (AllowStateChange) _state = value;
				else Diag.LogWarning("Invalid attempt to change dock state");
			}
		}
		public bool AllowStateChange
		{
			get { return _b_allowstatechange; }
			set { _b_allowstatechange = value; }
		}

		private DockableToolbarEnable _tbar_en;
		protected DockableToolbarEnable TBarEn { get { return _tbar_en; } }
		public Des.designer_dockable DesSection
		{
			// Hard cast of Ctrl: it yields null while Ctrl is null and throws if Ctrl is another
			// control type.
			get { return (Des.designer_dockable)Ctrl; }
		}
		public IDockManager DockMgr
		{
			get { return _dockmgr; }
			set { _dockmgr = value; }
		}
		public string Title
		{
			get
			{
				// Each link is checked so the title reads as empty, rather than throwing, before
				// the header exists.
				if (DesSection == null) return "";
				if (DesSection.HEADER == null) return "";
				if (DesSection.HEADER._DDBTN == null) return "";
				return (DesSection.HEADER._DDBTN.Text);
			}
			set { SetLabel(value); }
		}
		/// <summary>
		/// These three read through DesSection, so they need the control that Init creates.
		/// </summary>
		protected Des.designer_section_header HEADER { get { return DesSection.HEADER; } }
		protected Splitter SPLITTER { get { return DesSection.SPLITTER; } }
		protected Des.UltraTabCtrlEx TABCTRL { get { return DesSection.TABCTRL; } }

		public void UpdateDefaultRect()
		{
			try
			{
				// Keeps the tallest tab DefaultRect; for tab heights 120, 300, 200 the 300 rect
				// wins, and on a tie the earlier tab stays because only a strictly greater height
				// replaces it.
				Rectangle testrect = Rectangle.Empty;
				for (int i = 0; i < TabCount; i++)
				{
					UltraTabEx tab = TABCTRL.Tabs[i] as UltraTabEx;
					if (tab != null)
					{
						ITab itf = tab._ITFTab;
						if (itf != null)
						{
							if (itf.DefaultRect.Height > testrect.Height) testrect = itf.DefaultRect;
						}
					}
				}
				// If no tab reports a positive height, the previous _default_rect is kept.
				if (testrect.Height > 0) _default_rect = testrect;
			}
			catch (Exception e) { Diag.LogException(e); }
		}

		/// <summary>
		/// always call UpdateDefaultRect before
		/// </summary>
		public Rectangle DefaultRect { get { return _default_rect; } }

		// --------------- common 01 Gui ------------

		public Dockable(IDockManager dockmgr, ViewMgrBase mgr) : base(mgr)
		{
			DockMgr = dockmgr;
			_dockhint = Galdero.Util.DockHint.Right;
		}

		protected void SelectedTabChanged(object sender, SelectedTabChangedEventArgs stcea)
		{
			try
			{
				UpdateLabel();
				ITab itf = MakeSelTabActive();
				PushTabToHistory(itf);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected void InitBackBtn(UltraButton b)
		{
			try
			{
				if (b == null) return;
				// The button's Tag holds its image's resource key; with no key or no image found,
				// the button keeps its text and gets no click handler, so back navigation stays
				// unwired.
				string key = b.Tag as string;
				if (key == null || key.Length < 1) return;
				Image img = Root.Culture.GetObj(key) as Image;
				if (img == null) return;
				b.Text = "";
				b.ButtonStyle = UIElementButtonStyle.WindowsCommandButton;
				b.ImageTransparentColor = ArtFactory.DefaultTransparent();
				b.Appearance.Image = img;
				b.Click += new EventHandler(NavBackClick);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		/// <summary>
		/// Builds the section control, wires its header, tab control and focus events, and installs
		/// the navigation popup on the header's drop-down button.
		/// </summary>
		public void Init(NavPopupBase npb)
		{
			try
			{
				// The designer control must exist before the header, buttons and drag handlers are
				// wired, and NavPopup needs HEADER._DDBTN.
				Ctrl = new Des.designer_dockable();
				InitHeader();
				InitBtns();
				PrepDragDrop();
				TABCTRL.SelectedTabChanged += new SelectedTabChangedEventHandler(SelectedTabChanged);
				Ctrl.Enter += new EventHandler(Dockable_Enter);
				Ctrl.Leave += new EventHandler(Dockable_Leave);
				NavPopup = npb;
				// Sets the back button from the history, which starts empty.
				NavEnable();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected void InitHeader()
		{
			try
			{
				InitBackBtn(HEADER._ULTRABTN_BACK);
				
				HEADER.Click += new EventHandler(HeaderClick);
				HEADER._DDBTN.Click += new EventHandler(HeaderClick);
				HEADER.PANEL.Click += new EventHandler(HeaderClick);
				// The find label's Tag carries its resource key; ResetLang repeats this lookup
				// after a language change.
				HEADER._LABEL_FIND.Text = Root.ResStr(HEADER._LABEL_FIND.Tag as string);
			}
			catch (Exception e) { Diag.LogException(e); }
		}


		/// <summary>
		/// The up, down and dock buttons sit at the right of the header. Each button's Tag names
		/// its image, and the image index, in button order, is what TBClick tells them apart by;
		/// without an image the buttons are left out, as the back button is.
		/// </summary>
		protected void InitBtns()
		{
			try
			{
				Des.designer_section_header_btns btns = new Des.designer_section_header_btns();
				btns.Dock = DockStyle.Right;
				ImageList il = new ImageList();
				il.ImageSize = btns._BTNS.ButtonSize;
				il.TransparentColor = ArtFactory.DefaultTransparent();
				foreach (ToolBarButton b in btns._BTNS.Buttons)
				{
					Image img = Root.Culture.GetObj(b.Tag as string) as Image;
					// Returning here also skips adding the toolbar to the header and setting
					// _btns, so _up, _down and _dock stay null, and TBarEnable and CMEnable then
					// see no buttons.
					if (img == null) return;
					// The index is the image count before the add, so the buttons get 0, 1, 2 in
					// order.
					b.ImageIndex = il.Images.Count;
					il.Images.Add(img);
				}
				btns._BTNS.ImageList = il;
				btns._BTNS.ButtonClick += new ToolBarButtonClickEventHandler(TBClick);
				HEADER.Controls.Add(btns);
				_btns = btns;
			}
			catch (Exception e) { Diag.LogException(e); }
		}

		public void TBClick(object s, ToolBarButtonClickEventArgs tbcea)
		{
			try
			{
				if (tbcea == null) return;
				ToolBarButton tbb = tbcea.Button;
				if (tbb == null) return;
				// Other indices do nothing but still reach AssureFocus.
				switch (tbb.ImageIndex)
				{
					case 0:
						MoveUp();
						break;
					case 1:
						MoveDown();
						break;
					case 2:
						ToggleDock();
						break;
				}
				AssureFocus();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void HeaderClick(object s, EventArgs ea)
		{
			try { AssureFocus(); }
			catch (Exception e) { Diag.LogException(e); }
		}


		protected void ToggleDock()
		{
			try
			{
				// Flips between docked and undocked by writing _state directly, so
				// AllowStateChange is not consulted; DockMgr then re-activates this pane with
				// Ctrl's layout suspended around the call.
				if (_state == DockState.docked) _state = DockState.undocked;
				else _state = DockState.docked;
				Ctrl.SuspendLayout();
				DockMgr.ActivateDockable(this);
				Ctrl.ResumeLayout();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void UpdateLabel()
		{
			try
			{
				// With no tabs or no active tab the label is cleared, and an exception also clears
				// it once logged.
				if (TABCTRL.Tabs.Count >= 1 && TABCTRL.ActiveTab != null)
				{
					string title = TABCTRL.ActiveTab.Text;
					SetLabel(title);
				}
				else SetLabel("");
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				SetLabel("");
			}
		}
		protected Image ImageFromTitle(string s)
		{
			try
			{
				// The title doubles as the key for the popup's image lookup; with no popup or an
				// empty title the button gets no image.
				if (s == null || s.Length < 1) return null;
				NavPopupBase popup = NavPopup as NavPopupBase;
				if (popup == null) return null;
				return popup.ImageFromKey(s);
			}
			catch (Exception e) { Diag.LogException(e); return null; }
		}
		public void SetLabel(string s)
		{
			try
			{
				if (HEADER == null) return;
				if (s == null) s = "";
				HEADER._DDBTN.Text = s;
				Image img = ImageFromTitle(s);
				HEADER._DDBTN.Appearance.Image = img;
				HEADER._DDBTN.ImageTransparentColor = ArtFactory.DefaultTransparent();
				Size sz = HEADER._DDBTN.PreferredSize;
				// Only the size is set, to the preferred size for the new text, so the button
				// keeps its location.
				HEADER._DDBTN.SetBounds(0, 0, sz.Width, sz.Height, BoundsSpecified.Size);
				if (this.State == DockState.undocked) // set modeless tab on undocked modeless
				{
					// When undocked, the entry in DockMgr.Undocked under this pane's
					// ViewPaneInfo.ID gets the same text on its modeless window.
					DockEntry entry = (DockEntry)DockMgr.Undocked.SafeGetObj(ViewPaneInfo.ID);
					if (entry == null) return;
					if (entry.MODELESS == null) return;
					entry.MODELESS.Text = s;
				}
			}
			catch (Exception e) { Diag.LogException(e); }
		}


		public void Enable(DockableToolbarEnable tbaren)
		{
			try
			{
				// Stores the toolbar flags, then refreshes both the toolbar buttons and the back
				// button.
				TBarEnable(tbaren);
				NavEnable();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected void NavEnable()
		{
			try
			{
				bool nav = NavHistory.CanStepBack();
				HEADER._ULTRABTN_BACK.Enabled = nav;

			}
			catch (Exception e) { Diag.LogException(e); }
		}

		protected void TBarEnable(DockableToolbarEnable tbaren)
		{
			try
			{
				// Without a header the flags are not stored at all.
				if (HEADER == null) return;
				_tbar_en = tbaren;
				TBarEnable();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected void TBarEnable()
		{
			if (_btns == null) return;
			// DockableToolbarEnable is read as bit flags: each button is enabled when its bit is
			// set, so up|dock enables up and dock and disables down.
			_up.Enabled = (_tbar_en & DockableToolbarEnable.up) != 0;
			_down.Enabled = (_tbar_en & DockableToolbarEnable.down) != 0;
			_dock.Enabled = (_tbar_en & DockableToolbarEnable.dock) != 0;
		}
		public ToolBarButton _up
		{
			get
			{
				return (_btns == null) ? null : _btns.up;
			}
		}
		public ToolBarButton _down
		{
			get
			{
				return (_btns == null) ? null : _btns.down;
			}
		}
		public ToolBarButton _dock
		{
			get
			{
				// The dock button is the header's minmax button.
				return (_btns == null) ? null : _btns.minmax;
			}
		}
		public ToolBarButton _close
		{
			get
			{
				return null;
			}
		}

		private int CalcMaximizedHeight()
		{
			// Sums the header, splitter and tab control heights with a padding of zero; any
			// exception yields 0.
			try { return CalcMaximizedHeight(HEADER.Height, SPLITTER.Height, TABCTRL.Height); }
			catch (Exception e) { Diag.LogException(e); return 0; }
		}
		private int CalcMaximizedHeight(int header, int splitter, int body)
		{
			try { return CalcMaximizedHeight(header, splitter, body, 0); }
			catch (Exception e) { Diag.LogException(e); return 0; }
		}
		private int CalcMaximizedHeight(int header, int splitter, int body, int buf)
		{
			try { return header + splitter + body + buf; }
			catch (Exception e) { Diag.LogException(e); return 0; }
		}
		public void HeaderVisible(bool visible)
		{
			try { HEADER.Visible = visible; }
			catch (Exception e) { Diag.LogException(e); }
		}


		public void MoveUp()
		{
			try { DockMgr.MoveUp(this); }
			catch (Exception e) { Diag.LogException(e); }
		}
		public void MoveDown()
		{
			try { DockMgr.MoveDown(this); }
			catch (Exception e) { Diag.LogException(e); }
		}

		public void AssureFocus()
		{
			try
			{
				// Focuses the section control, then the virtual Focus so a subclass can move focus
				// to its own field; header clicks, header mouse-downs and toolbar clicks all end
				// here.
				Ctrl.Focus();
				Focus();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		/// <summary>
		/// Hook for subclasses; by default nothing moves focus beyond Ctrl.
		/// </summary>
		public virtual void Focus() { }

		// since everybody can come here, we'll put drag-drop init functions here too
		public void PrepDragDrop()
		{
			try
			{
				if (HEADER == null) return;
				HEADER._DDBTN.MouseDown += new MouseEventHandler(HeaderMouseDown);
				HEADER.PANEL.MouseDown += new MouseEventHandler(HeaderMouseDown);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void HeaderMouseDown(object s, MouseEventArgs mea)
		{
			try { AssureFocus(); }
			catch (Exception e) { Diag.LogException(e); }
		}
		public void SetupDragDrop()
		{
			try
			{
				// Passes the drop-down button, a drag key and this pane's ID as a string to
				// UtilUI.SetupDragDrop.
				UtilUI.SetupDragDrop(HEADER._DDBTN, "ts_ddkey_dockable_tab", ID.ToString());
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void CMEnable(ViewPaneInfo hostinfo)
		{
			try
			{
				if (hostinfo == null) return;
				bool candock = false;
				bool canundock = false;
				bool canmoveup = false;
				bool canmovedown = false;
				// Moving up or down is offered only while docked and while the matching button
				// exists and is enabled; an undocked pane gives candock true and the other three
				// false.
				candock = (State == DockState.undocked);
				canundock = (State == DockState.docked);
				canmoveup = ((_up != null && _up.Enabled) ? canundock : false);
				canmovedown = ((_down != null && _down.Enabled) ? canundock : false);
				hostinfo.Attrs.SafeSetBool(PropTests.ui_requires_candock.ToString(), candock);
				hostinfo.Attrs.SafeSetBool(PropTests.ui_requires_canundock.ToString(), canundock);
				hostinfo.Attrs.SafeSetBool(PropTests.ui_requires_canmoveup.ToString(), canmoveup);
				hostinfo.Attrs.SafeSetBool(PropTests.ui_requires_canmovedown.ToString(), canmovedown);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public int TabCount
		{
			get
			{
				if (TABCTRL == null) return 0;
				return TABCTRL.Tabs.Count;
			}
		}
		public void AddTab(ITab tab)
		{
			try
			{
				if (tab == null) return;
				// A tab is added only if it has a wrapper; it then records this pane as its owner,
				// which RemoveTab checks.
				if (tab.TabWrapper != null && TABCTRL != null)
				{
					TABCTRL.Tabs.Add(tab.TabWrapper);
					tab.Dockable = this;
				}
				else Diag.LogWarning("Problem adding tab "
					+ tab.ViewPaneInfo.StrViewPaneType);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void RemoveTab(ITab tab)
		{
			try
			{
				if (tab == null) return;
				// Removal requires that this pane owns the tab; removing the last tab hands the
				// now empty pane to DockMgr.Nuke.
				if (tab.TabWrapper != null && TABCTRL != null && tab.Dockable == this)
				{
					TABCTRL.Tabs.Remove(tab.TabWrapper);
					tab.Dockable = null;
					if (TabCount < 1) DockMgr.Nuke(this);
					return;
				}
				Diag.LogWarning("Problem removing tab "
					+ tab.ViewPaneInfo.StrViewPaneType);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public int TabIdx(string str_tab_type)
		{
			try
			{
				// Linear, case-sensitive search on the view-pane type string, returning the first
				// match's index; empty input, no match or an exception give -1.
				if (str_tab_type == null || str_tab_type.Length < 1) return -1;
				for (int i = 0; i < TABCTRL.Tabs.Count; i++)
				{
					UltraTabEx tab = TABCTRL.Tabs[i] as UltraTabEx;
					if (tab != null
						&& tab._ITFTab != null
						&& String.Equals(str_tab_type, tab._ITFTab.ViewPaneInfo.StrViewPaneType))
						return i;
				}
				return -1;
			}
			catch (Exception e) { Diag.LogException(e); return -1; }
		}
		public void FocusTab(int tabidx)
		{
			try { FocusTab(tabidx, false); }
			catch (Exception e) { Diag.LogException(e); }
		}
		public void FocusTab(int tabidx, bool doselect)
		{
			try
			{
				// Out-of-range indices are ignored; the tab is activated and its page and ITab
				// focused, and selection changes only when doselect is true.
				if (tabidx < 0) return;
				if (tabidx >= TABCTRL.Tabs.Count) return;
				UltraTabEx tab = TABCTRL.Tabs[tabidx] as UltraTabEx;
				if (tab == null) return;
				tab.Active = true;
				tab.TabPage.Focus();
				tab._ITFTab.Focus();
				if (doselect) tab.Selected = true;
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void FocusTab(string str_tab_type)
		{
			try { FocusTab(str_tab_type, false); }
			catch (Exception e) { Diag.LogException(e); }
		}
		public void FocusTab(string str_tab_type, bool doselect)
		{
			try
			{
				int tabidx = TabIdx(str_tab_type);
				if (tabidx == -1) return;
				FocusTab(tabidx, doselect);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected ITab MakeSelTabActive()
		{
			try
			{
				if (HEADER == null) return null;
				// Reports the active tab's ViewPaneInfo as active and returns its ITab; with no
				// usable active tab, the header is made active under the pane's type name and null
				// is returned.
				if (TABCTRL != null && TABCTRL.Tabs.Count >= 1)
				{
					UltraTabEx tab = TABCTRL.ActiveTab as UltraTabEx;
					if (tab != null && tab._ITFTab != null)
					{
						ViewPaneInfo vinfo = tab._ITFTab.ViewPaneInfo;
						if (vinfo != null)
						{
							MakeActive(vinfo);
							return tab._ITFTab;
						}
					}
				}
				MakeActive(HEADER, this.GetType().ToString());
			}
			catch (Exception e) { Diag.LogException(e); }
			return null;
		}
		protected void Dockable_Enter(object sender, EventArgs ea)
		{
			try { MakeSelTabActive(); }
			catch (Exception e) { Diag.LogException(e); }
		}
		protected void Dockable_Leave(object sender, EventArgs ea)
		{
			// Leaving keys on the type name, as the fallback in MakeSelTabActive does, and not on
			// the tab's ViewPaneInfo.
			try { MakeInactive(HEADER, this.GetType().ToString()); }
			catch (Exception e) { Diag.LogException(e); }
		}

		public void MakeActive(ViewPaneInfo tabinfo)
		{
			// this usually happens when the tab gets activation
			try
			{
				if (tabinfo == null) return;
				MakeActive(HEADER, tabinfo.StrViewPaneType, tabinfo);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void MakeInactive(ViewPaneInfo tabinfo)
		{
			// this usually happens when the tab LOSES activation
			try
			{
				if (tabinfo == null) return;
				MakeInactive(HEADER, tabinfo.StrViewPaneType, tabinfo);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected override void ChangeSel(ItemSel sel)
		{
			// we do nothing here
			// subclasses do what they like
		}

		public override void ResetLang(object o, CmdEventArgs cmd)
		{
			try
			{
				if (HEADER != null)
				{
					HEADER._LABEL_FIND.Text = Root.ResStr(HEADER._LABEL_FIND.Tag as string);
				}
				NavHistory.ResetLang();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public override void ClearData(object o, CmdEventArgs cmd)
		{
			// Clearing data resets only the navigation history; the tabs are left as they are.
			try { NavHistory.Reset(); }
			catch (Exception e) { Diag.LogException(e); }

		}
		public override void Refresh(object o, CmdEventArgs cmd)
		{
		}


		public DockHint DockHint { get { return _dockhint; } set { _dockhint = value; } }
		protected void FireStep(NavStep step)
		{
			try
			{
				// Refires the stored command through ViewEvents, then refreshes the back button,
				// since BackOneStep has already changed the history.
				if (step == null) return;
				ViewEvents.FireEvent(step.Cmd);
				NavEnable();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected void NavBackClick(object sender, EventArgs ea)
		{
			try
			{
				NavStep step = NavHistory.BackOneStep();
				if (step == null) return;
				FireStep(step);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public void PushTabToHistory(ITab tab)
		{
			try
			{
				// A tab that supplies a NavStep is pushed; a null tab or null step resets the
				// whole history, which disables the back button.
				if (tab != null)
				{
					NavStep step = tab.GetNavStep();
					if (step != null)
					{
						NavHistory.PushStep(step);
						NavEnable();
						return;
					}
				}
				NavHistory.Reset();
				NavEnable();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected NavHistory _history = null;
		public NavHistory NavHistory
		{
			get
			{
				// Created on first read, so NavHistory never returns null.
				if (_history == null) _history = new NavHistory();
				return _history;
			}
		}

		public IPopupItem NavPopup
		{
			get
			{
				if (HEADER == null) return null;
				if (HEADER._DDBTN == null) return null;
				return HEADER._DDBTN.PopupItem;
			}
			set
			{
				if (HEADER == null) return;
				if (HEADER._DDBTN == null) return;
				HEADER._DDBTN.PopupItem = value;
			}
		}

		public bool FindVisible
		{
			get { return HEADER._LABEL_FIND.Visible; }
			set
			{
				if (HEADER == null) return;
				// The find label and text box are shown or hidden together; the getter reports the
				// label's state only.
				HEADER._LABEL_FIND.Visible = value;
				HEADER._TBFIND.Visible = value;
			}
		}
		public TextBox FindTextBox { get { if (HEADER == null) return null; return HEADER._TBFIND; } }

		// ------------ 99 Data Members ----------

		private DockState _state;
		protected IDockManager _dockmgr;
		/// <summary>
		/// Filled by UpdateDefaultRect and read through DefaultRect.
		/// </summary>
		protected Rectangle _default_rect;
		protected DockHint _dockhint;
		/// <summary>
		/// Set only when InitBtns completes and null otherwise, which the button properties check.
		/// </summary>
		protected Des.designer_section_header_btns _btns;
	}
}

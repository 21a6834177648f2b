using System;
using System.Windows.Forms;


namespace Galdero.Util.Layout {
	///<summary>
	///   Carriers a Tag just like any other. 
	///</summary>
	public class TaggedMenuItem : MenuItem {
		protected Object _tag = null;

		public TaggedMenuItem() : base() {}
		public TaggedMenuItem(string disp, EventHandler click) : base(disp, click) {}

		// We want to no-brainer tag dropping anywhere, and tags will always
		// be enabled.
		new public Object Tag { 
			get { return _tag; }
			set { _tag = value; }
		}
	}

	///<summary>
	///   A routed user interface type. All user interface actions are
	///   performed by its ROUTER.
	///</summary>
	public class RoutedMenuItem : TaggedMenuItem, IRoutedUI {
		///<summary>
		///   Implements IRoutedUI.
		///</summary>
		public EventRouter _ROUTER;
		public EventRouter Router { get { return _ROUTER; } set { _ROUTER = value; } }

		public RoutedMenuItem() {}

		///<summary>
		///   Implements IRoutedUI.
		///</summary>
		public void MakeSpacer() {
			SetText("-");
		}

		///<summary>
		///   Implements IRoutedUI.
		///</summary>
		public bool IsSpacer { 
			get {
				// A spacer is known only by its text being exactly "-"; any item given that text
				// counts as a spacer.
				if (base.Text.Equals("-")) return true;
				return false;
			}
		}

		///<summary>
		///   Implements IRoutedUI.
		///</summary>
		public bool ParentIsMainMenu {
			get {
				if (base.Parent == null) return false;
				if (base.Parent is MainMenu) return true;
				return false;
			}
		}

		// Ran into some trouble with one(main) menu...
		///<summary>
		///   Implements IRoutedUI.
		///</summary>
		public bool HaveShortcut { 
			get {
				if (!ShowShortcut) return false;
				if (Shortcut == Shortcut.None) return false;
				// Items directly on a main menu never report a shortcut, even when one is set and
				// shown.
				if (ParentIsMainMenu) return false;
				return true;
			}
		}

		public void SetText(string text) {
			if (text == null || text.Length < 1) {
				Diag.LogWarning("Setting empty text string for menu item");
			}
			// Empty text is logged but still applied.
			base.Text = text;
		}

		protected int ImageIndex = -1;
		public void SetImageIdx(int idx) {
			ImageIndex = idx;
		}

		public void RemoveClick() {
			// Removing needs the same Router instance as when the handler was added; a replaced
			// Router leaves the old handler attached.
			Click -= new EventHandler(Router.Click);
		}

		public void SetClick() {
			Click += new EventHandler(Router.Click);
		}

		public void AddSubItem(IRoutedUI sub) {
			// Every sub item must be a MenuItemEx, otherwise the cast throws.
			MenuItems.Add((MenuItemEx) sub);
		}

		public void Enable(bool enable) {
			base.Enabled = enable;
		}

		bool IRoutedUI.Visible {
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		///<summary>
		///   (GENERAL UTIL)
		///</summary>
		public static MenuItemEx CreateEmptyMenuItem(AppRoot root, ViewPaneInfo vpinfo, CmdEvents ui_ev) {
			if (root == null) return null;
			if (ui_ev == null) return null;
			if (vpinfo == null) return null;
			string text = root.ResStr("ts_menu_item_empty");
			// Returns null when the resource string is missing, so no empty item is built without
			// display text.
			if (text == null || text.Length < 1) return null;
			MenuItemEx ui = new MenuItemEx();
			EventRouter router = new EventRouter(vpinfo, ui_ev);
			ui.Router = router;	// depends on the ViewPaneInfo we want to get router from.
			router._ATTRS = new Hash();
			// The "always disabled" test is stored in the attributes so that later enable checks
			// keep this placeholder disabled.
			router._ATTRS.SafeSetStr(PropTests.ui_always_disabled.ToString(), bool.TrueString);
			ui.SetText(text);
			ui.Enable(false);
			return ui;
		}
	}
}

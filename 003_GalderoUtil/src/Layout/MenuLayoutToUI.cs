using System;

namespace Galdero.Util.Layout {
	///<summary>
	///   Used to create menu layout objects.
	///
	///   A scan of old menu creation code indicates that this class should well suffice
	///   for the old menu stuff and now.
	///</summary>
	public class MenuLayoutToUI : LayoutToUI {
		public MenuLayoutToUI(AppRoot root, InfoSetLayout l, CmdEvents ui_ev) : base(root, l, ui_ev) {}

		///<summary>
		///   Early processing handling to get the cminfo.
		///</summary>
		public Info GetContextMenuInfo(string baseinfo, string cmkey) {
			try {
				if (baseinfo == null || baseinfo.Length < 1) return null;
				if (cmkey == null || cmkey.Length < 1) return null;
				Info baseinfo_info = _layout.GetBaseInfo(baseinfo);
				if (baseinfo_info == null) return null;
				Info desired = null;
				// Items is not checked for null; a base info with no items throws, and the
				// exception is logged and null returned.
				foreach(Info item in baseinfo_info.Items) {
					// The first child whose ResText matches wins, and the comparison is ordinal
					// and case-sensitive.
					if (string.Equals(cmkey, item.ResText)) {
						desired = item;
						break;
					}
				}
				return desired;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		///<summary>
		///   Creating (popup) context menus.
		///</summary>
		///<param name="cminfo">The cminfo.</param>
		public ContextMenuEx CreateContextMenu(ViewPaneInfo vpinfo, string baseinfo, string cmkey, out Info cminfo) {
			cminfo = null;
			try {
				// cminfo is handed back to the caller even though the menu itself is built from it
				// here.
				cminfo = GetContextMenuInfo(baseinfo, cmkey);
				if (cminfo == null) return null;
				ContextMenuEx cm = new ContextMenuEx();
				SnarfMenu(vpinfo, cm, cminfo);
				return cm;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Creates base menus.
		/// </summary>
		public MainMenuEx CreateBaseMenu(ViewPaneInfo vpinfo, string baseinfo) {
			try {
				if (vpinfo == null) return null;
				if (baseinfo == null || baseinfo.Length < 1) return null; 
				Info info = _layout.GetBaseInfo(baseinfo);
				if (info == null) return null;
				
				MainMenuEx m = new MainMenuEx();
				SnarfMenu(vpinfo, m, info);
				return m;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}	
		}


		//
		// Helper functions.
		//

		public void SnarfMenu(ViewPaneInfo vpinfo, System.Windows.Forms.Menu m, Info info) {
			try {
				// The root info becomes a temporary item; only its children go into the menu. A
				// null result or a non-MenuItemEx result throws, and the exception is logged.
				MenuItemEx rm = (MenuItemEx) Recurse_UI_item(vpinfo, info);
				// Adding an item to another menu removes it from its old parent, so Count drops
				// each time and index 0 is always the next item. Without that move this loop would
				// never end.
				while (rm.MenuItems.Count > 0) {
					m.MenuItems.Add(rm.MenuItems[0]);
				}
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		//
		// LayoutUIBase's overrides.
		//

		protected override IRoutedUI CreateItem() {
			try {
				return new MenuItemEx();
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   This is the only thing a derived class has to implement for it to be usable.
		///</summary>
		///<paramref name="key">The attr.</paramref>
		///<paramref name="val">The value.</paramref>
		///<paramref name="ui">The UI element.</paramref>
		protected override void PropToUI(string key, string val, IRoutedUI ui) {
			try {
				if (!PropToUIValidArgs(key, val, ui)) return;
				// Keys that aren't names in MenuItemProps are ignored without logging.
				if (!Enum.IsDefined(typeof(MenuItemProps), key)) return;
				MenuItemProps mip = (MenuItemProps) Enum.Parse(typeof(MenuItemProps), key);
				// The cast assumes every item came from CreateItem and is therefore a MenuItemEx.
				PropToMenuUI(mip, val, (MenuItemEx) ui);
				return;
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///<summary>
		///   Called by PropToUI to call the appropriate Menu setter.
		///</summary>
		///<param name="prop">The menu property type.</param>
		///<param name="val">The value to apply.</param>
		///<param name="ui">The menu item to apply.</param>
		protected void PropToMenuUI(MenuItemProps prop, string val, MenuItemEx ui) {
			try {
				switch (prop) {
					case MenuItemProps.BarBreak:
						ui.BarBreak = Convert.ToBoolean(val);
						break;
					case MenuItemProps.Break:
						ui.Break = Convert.ToBoolean(val);
						break;
					case MenuItemProps.Checked:
						ui.Checked = Convert.ToBoolean(val);
						break;
					case MenuItemProps.Enabled:
						ui.Enabled = Convert.ToBoolean(val);
						break;
					case MenuItemProps.DefaultItem:
						ui.DefaultItem = Convert.ToBoolean(val);
						break;
					case MenuItemProps.MergeOrder:
						// Convert.ToInt16 limits values to -32768 to 32767; larger text throws and
						// the property is skipped.
						ui.MergeOrder = Convert.ToInt16(val);
						break;
					case MenuItemProps.MergeType:
						// IsDefined with a string is case-sensitive and takes a single member name
						// only.
						if (Enum.IsDefined(typeof(System.Windows.Forms.MenuMerge), val)) {
							ui.MergeType = (System.Windows.Forms.MenuMerge) Enum.Parse(typeof(System.Windows.Forms.MenuMerge), val);
						}
						break;
					case MenuItemProps.OwnerDraw:
						ui.OwnerDraw = Convert.ToBoolean(val);
						break;
					case MenuItemProps.RadioCheck:
						ui.RadioCheck = Convert.ToBoolean(val);
						break;
					case MenuItemProps.Shortcut:
						HandleShortcut(ui, val);
						break;
					case MenuItemProps.ShowShortcut:
						ui.ShowShortcut = Convert.ToBoolean(val);
						break;
					case MenuItemProps.Visible:
						ui.Visible = Convert.ToBoolean(val);
						break;
				}
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		protected void HandleShortcut(MenuItemEx ui, string val) {
			try {
				if (ui == null) return;
				if (val == null || val.Length < 1) return;
				// The shortcut text is a resource key, so shortcuts can be set per culture; the
				// resource string must be an exact Shortcut member name.
				string shortcut_name = _root.ResStr(val);
				if (shortcut_name == null || shortcut_name.Length < 1) return;
				if (!Enum.IsDefined(typeof(System.Windows.Forms.Shortcut), shortcut_name)) return;
				System.Windows.Forms.Shortcut q = (System.Windows.Forms.Shortcut) Enum.Parse(typeof(System.Windows.Forms.Shortcut), shortcut_name);
				ui.Shortcut = q;
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
	}
}

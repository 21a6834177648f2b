/*
 * Builds and refreshes menu items whose content depends on application state: recently used file
 * entries, edit-menu commands whose text and enable state come from the active view pane, a
 * submenu with one "add new" entry per custom breakdown category, and context menu items for the
 * breakdown sheet. Items are made through CreateSingleItem and kept in fields or in a Hash, so
 * later calls refresh the same object rather than build a new one. The Update methods rebuild or
 * retext the children of an item a creator method stored earlier, and do nothing while that field
 * is still null. Nearly every method catches any exception, logs it through Diag, and returns null
 * or simply returns.
 */
using System;
using System.Collections;
using Galdero.Util.Layout;
using Galdero.Util;

namespace Galdero.FilmTool
{
	public class FTMenuLayoutToUI: MenuLayoutToUI
	{
		/// <summary>
		/// Shared by all instances; each constructor call adds one.
		/// </summary>
		static protected int	Instances = 0;
		
		/// <summary>
		/// Set by fts_menu_new_bdi_custom; UpdateCustomBDCatMenu rebuilds its children and returns
		/// early while it is null.
		/// </summary>
		protected IRoutedUI _bdcat_menuitem	= null;
		
		/// <summary>
		/// Set by fts_cm_sheet_newitem and fts_cm_sheet_items; UpdateCMSheetNewItem and
		/// UpdateCMSheetItems work on these stored items.
		/// </summary>
		protected IRoutedUI _cm_sheet_newitem = null;
		protected IRoutedUI _cm_sheet_items = null;

		/// <summary>
		/// One item per edit command, made on the first call through CreateIfNecessary and reused
		/// afterwards, so later calls only change its text and enable state.
		/// </summary>
		protected IRoutedUI _add_menuitem		= null;
		protected IRoutedUI _findref_menuitem	= null;
		protected IRoutedUI _modify_menuitem	= null;
		protected IRoutedUI _cut_menuitem		= null;
		protected IRoutedUI _copy_menuitem		= null;
		protected IRoutedUI _paste_menuitem	= null;
		protected IRoutedUI _delete_menuitem	= null;
		
		
		public FTMenuLayoutToUI(AppRoot root, InfoSetLayout l, CmdEvents ui_ev):
			base(root, l, ui_ev)
		{
			Instances++;
		}
		
		/// <summary>
		/// Maps a format resource key such as "ts_menu_mru_1" to the item built for it; allocated
		/// on first access through MruItems.
		/// </summary>
		protected Hash _mru_items = null;
		protected Hash MruItems
		{
			get
			{
				if(null == _mru_items)
				{
					_mru_items = new Hash();
				}
				return _mru_items;
			}
		}
		
			
		/// <summary>
		/// Makes the item once per fmtkey, then on every call reads the path stored under the
		/// setting named by the t_subkey1 attribute and shows its bare file name through the fmtkey
		/// format; with no stored path the item is disabled and hidden.
		/// </summary>
		public IRoutedUI FigureMruItem(string fmtkey, ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(null == info)
				{
					return null;
				}
				if(null == menu_vpinfo)
				{
					return null;
				}
				if(null == _root)
				{
					return null;
				}
				if(null == fmtkey || fmtkey.Length < 1)
				{
					return null;
				}
				// A cache hit skips creation, so each fmtkey keeps one item across calls.
				IRoutedUI ui = MruItems.SafeGetObj(fmtkey) as IRoutedUI;
				if(null == ui)
				{
					ui = CreateSingleItem(menu_vpinfo, info);
					if(null == ui)
					{
						return null;
					}
					MruItems.SafeSetObj(fmtkey, ui);
				}
				if(null == ui)
				{
					return null;
				}
				
				string mrupath = "";
				// t_subkey1 holds the name of the settings key, not the path itself.
				string t_subkey1 = StringAttr.LookupVal(info.Attrs, "t_subkey1");
				if(null != t_subkey1 && t_subkey1.Length > 0)
				{
					mrupath = _root.Settings.Get(t_subkey1);
					if(null != mrupath && mrupath.Length > 0 )
					{
						// For example a stored "scripts/act1.xml" becomes "act1".
						mrupath = System.IO.Path.GetFileNameWithoutExtension(mrupath);
					}
				}
				
				// A missing attribute, a missing setting and an empty value all end here.
				if(null == mrupath || mrupath.Length < 1 )
				{
					string text = _root.ResStr("ts_menu_nomru");
					ui.Enable(false);
					ui.Visible = false;// hide this one
					ui.SetText(text);
				}
				else
				{
					// If the resource is missing, "{0}" makes the menu text just the file name.
					string fmt = _root.ResStr(fmtkey);
					if(null == fmt)
					{
						fmt = "{0}";
					}
					string text = string.Format(fmt, mrupath);
					ui.Enable(true);
					ui.Visible = true;
					ui.SetText(text);
				}
				return ui;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		/// <summary>
		/// Each numbered MRU method passes its own name as the format key, giving it a separate
		/// cache entry and its own format string.
		/// </summary>
		public IRoutedUI ts_menu_mru_1(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				return FigureMruItem("ts_menu_mru_1", menu_vpinfo, info);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI ts_menu_mru_2(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				return FigureMruItem("ts_menu_mru_2", menu_vpinfo, info);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI ts_menu_mru_3(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				return FigureMruItem("ts_menu_mru_3", menu_vpinfo, info);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI ts_menu_mru_4(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				return FigureMruItem("ts_menu_mru_4", menu_vpinfo, info);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// The spacer is made anew on every call, not cached, and is shown only while the
		/// "ftset_mru1" setting holds a non-empty value.
		/// </summary>
		public IRoutedUI ts_menu_mru_spacer(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(null == info)
				{
					return null;
				}
				if(null == menu_vpinfo)
				{
					return null;
				}
				if(null == _root)
				{
					return null;
				}
				// Only the first slot is checked; if it is empty the spacer is hidden.
				const string KeyMru1 = "ftset_mru1";
				bool bSpacerVisible = true;
				{
					string val = _root.Settings.Get(KeyMru1);
					if(null == val || val.Length < 1 )
					{
						bSpacerVisible = false;
					}
				}
				IRoutedUI ui = CreateSingleItem(menu_vpinfo, info);
				ui.Visible = bSpacerVisible;
				return ui;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		// Common stuff for Edit Menu items.
		// See this for a template for a menu item that toggles between different
		// states dynamically, as Edit>May I {Cut|Copy|...} does.
		// Key parts: _cut_menuitem, ts_menu_editcut()
		// Note that all 7 of the edit menu items still exist and render (though with dummy text)
		// even if one or more fails to verify, by design.
		protected bool BadParams(ViewPaneInfo menu_vpinfo, Info info)
		{
			// Returns true when info, menu_vpinfo or _root is null; each edit handler then returns
			// null without creating an item.
			if(null == info)
			{
				return true;
			}
			if(null == menu_vpinfo)
			{
				return true;
			}
			if(null == _root)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the given item unchanged if it exists; the caller must store the result back
		/// into its field, or a new item is made every time.
		/// </summary>
		protected IRoutedUI CreateIfNecessary(IRoutedUI ui, ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(null != ui)
				{
					return ui;
				}
				ui = CreateSingleItem(menu_vpinfo, info);
				return ui;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// An empty disabled_key leaves the item untouched, enable state included. Otherwise a
		/// false enable or empty text shows the disabled_key resource and disables the item, while
		/// a true enable with text shows that text enabled.
		/// </summary>
		protected void UpdateMenuTextAndEnable(IRoutedUI ui, 
											bool enable, 
											string menutext, 
											string disabled_key)
		{
			try
			{
				if(null == ui)
				{
					return;
				}
				if(null == disabled_key || disabled_key.Length < 1)
				{
					return;
				}
				// A pane that reports true but gives empty text still gets the disabled text and
				// state.
				if(!enable || null == menutext || menutext.Length < 1)
				{
					menutext = _root.ResStr(disabled_key);
					ui.Enable(false);
				}
				else
				{
					ui.Enable(true);
				}
				ui.SetText(menutext);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}
		
		
		/// <summary>
		/// Edit handlers share one pattern: check inputs, create or reuse the cached item, ask the
		/// active view pane whether the command applies and for its text, then apply both.
		/// </summary>
		public IRoutedUI ts_menu_editfindref(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				_findref_menuitem = CreateIfNecessary(_findref_menuitem, menu_vpinfo, info);
				if(null == _findref_menuitem)
				{
					return null;
				}
				
				string menutext;
				// The out parameter supplies the menu text, the return value the enable state.
				bool enable = menu_vpinfo.ViewPaneITF.ViewMgr.GetActiveViewPane().CanFindRef(out menutext);
				UpdateMenuTextAndEnable(_findref_menuitem, enable, menutext, "ts_menu_editcannotfindref");
				return _findref_menuitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public IRoutedUI ts_menu_editmodify(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				_modify_menuitem = CreateIfNecessary(_modify_menuitem, menu_vpinfo, info);
				if(null == _modify_menuitem)
				{
					return null;
				}
				
				string menutext;
				// Same pattern as ts_menu_editfindref, asking the pane about modify.
				bool enable = menu_vpinfo.ViewPaneITF.ViewMgr.GetActiveViewPane().CanModify(out menutext);
				UpdateMenuTextAndEnable(_modify_menuitem, enable, menutext, "ts_menu_editcannotmodify");
				return _modify_menuitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI ts_menu_editadd(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				_add_menuitem = CreateIfNecessary(_add_menuitem, menu_vpinfo, info);
				if(null == _add_menuitem)
				{
					return null;
				}
				
				string menutext;
				// The pane decides whether a new item can be added and what the entry reads.
				bool enable = menu_vpinfo.ViewPaneITF.ViewMgr.GetActiveViewPane().CanAddNew(out menutext);
				UpdateMenuTextAndEnable(_add_menuitem, enable, menutext, "ts_menu_editcannotadd");
				return _add_menuitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public IRoutedUI ts_menu_editcut(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				_cut_menuitem = CreateIfNecessary(_cut_menuitem, menu_vpinfo, info);
				if(null == _cut_menuitem)
				{
					return null;
				}
				
				string menutext;
				// Cut, copy, paste and delete each ask the pane through their own Can method and
				// fall back to their own "cannot" resource.
				bool enable = menu_vpinfo.ViewPaneITF.ViewMgr.GetActiveViewPane().CanCut(out menutext);
				UpdateMenuTextAndEnable(_cut_menuitem, enable, menutext, "ts_menu_editcannotcut");
				return _cut_menuitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI ts_menu_editcopy(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				_copy_menuitem = CreateIfNecessary(_copy_menuitem, menu_vpinfo, info);
				if(null == _copy_menuitem)
				{
					return null;
				}
				
				string menutext;
				// Copy uses the same query pattern with its own disabled key.
				bool enable = menu_vpinfo.ViewPaneITF.ViewMgr.GetActiveViewPane().CanCopy(out menutext);
				UpdateMenuTextAndEnable(_copy_menuitem, enable, menutext, "ts_menu_editcannotcopy");
				return _copy_menuitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI ts_menu_editpaste(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				_paste_menuitem = CreateIfNecessary(_paste_menuitem, menu_vpinfo, info);
				if(null == _paste_menuitem)
				{
					return null;
				}
				
				string menutext;
				// Paste follows the same query pattern with its own disabled key.
				bool enable = menu_vpinfo.ViewPaneITF.ViewMgr.GetActiveViewPane().CanPaste(out menutext);
				UpdateMenuTextAndEnable(_paste_menuitem, enable, menutext, "ts_menu_editcannotpaste");
				return _paste_menuitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI ts_menu_editdelete(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				_delete_menuitem = CreateIfNecessary(_delete_menuitem, menu_vpinfo, info);
				if(null == _delete_menuitem)
				{
					return null;
				}
				
				string menutext;
				// Delete follows the same query pattern with its own disabled key.
				bool enable = menu_vpinfo.ViewPaneITF.ViewMgr.GetActiveViewPane().CanDelete(out menutext);
				UpdateMenuTextAndEnable(_delete_menuitem, enable, menutext, "ts_menu_editcannotdelete");
				return _delete_menuitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		

		
		/***********************************************/
		// In this group we're working with the Tools>New Item>Custom>
		// menu
		public IRoutedUI fts_menu_new_bdi_custom(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(BadParams(menu_vpinfo, info))
				{
					return null;
				}
				// A new item is made on every call and replaces _bdcat_menuitem, then filled at
				// once with category entries.
				IRoutedUI ui = CreateSingleItem(menu_vpinfo, info);
				if(null == ui)
				{
					return null;
				}
				_bdcat_menuitem = ui;
				UpdateCustomBDCatMenu(menu_vpinfo);
				return ui;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		// Loop over the list of categories and create a per-category menu item.
		// Note that this WORKS, even though the net effect is replace-in-place,
		// because we aren't specifying a position for the new menu item, so 
		// new menu items are appended, THEN the previous menu item is removed.
		// No need to play games, or change the value of FixedPosition.
		public void UpdateCustomBDCatMenu(ViewPaneInfo menu_vpinfo)
		{
			try
			{
				if(null == menu_vpinfo)
				{
					return;	
				}
				if(null == _bdcat_menuitem)
				{
					return;
				}
				// Only a MenuItemEx can take sub items here; any other item is left as is.
				MenuItemEx wm = _bdcat_menuitem as MenuItemEx;
				if(null == wm)
				{
					return;
				}
				if(0 < wm.MenuItems.Count)
				{
					// Clearing first keeps repeated calls from stacking duplicate entries.
					wm.MenuItems.Clear();
				}
				// Categories come from the view manager's user item store.
				ArrayList catlist = BDCat.GetCustomCategories(_ui_ev.ViewMgr.UserItems);
				if(null != catlist && catlist.Count >= 1)
				{
					int num_added = 0;
					foreach(Item cat in catlist)
					{
						// Null categories and those whose DisplayableHint is false get no entry.
						if(null == cat || ! cat.DisplayableHint)
						{
							continue;
						}
						IRoutedUI ui = CustomBDMenuItem(menu_vpinfo, cat);
						if(null == ui)
						{
							continue;
						}
						wm.AddSubItem(ui);
						++num_added;
					}
					// If every category was skipped, control falls through and adds the empty
					// placeholder.
					if(0 != num_added)
					{
						return;
					}
				}
				// No valid category menu items created
				EmptyMenuItem(_bdcat_menuitem, menu_vpinfo);		
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			} 
		}
		
		/// <summary>
		/// Adds one placeholder child built by RoutedMenuItem.CreateEmptyMenuItem, so a submenu
		/// with no categories still shows an entry.
		/// </summary>
		protected void EmptyMenuItem(IRoutedUI ui, ViewPaneInfo menu_vpinfo)
		{
			try
			{
				if(null == ui)
				{
					return;
				}
				if(null == menu_vpinfo)
				{
					return;
				}
				IRoutedUI emptyui = RoutedMenuItem.CreateEmptyMenuItem(_root, 
																	menu_vpinfo,
																	_ui_ev);
				if(null == emptyui)
				{
					return;
				}
				ui.AddSubItem(emptyui);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}
		

		/// <summary>
		/// The value read from the item serves as both the category name and the menu resource
		/// text.
		/// </summary>
		protected Info MakeInfoForBDMenuItem(Item item)
		{
			try
			{
				const string k_catname = "ft_bdcat_10_category";
				string catname = item.GetStringAttr("ft_bdcat_10", k_catname);
				return MakeInfoForBDMenuItem(item, catname, catname);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Like the one-argument overload, but the caller chooses the menu text;
		/// TweakCustomBDMenuItem uses it.
		/// </summary>
		protected Info MakeInfoForBDMenuItem(Item item, string restext)
		{
			try
			{
				const string k_catname = "ft_bdcat_10_category";
				string catname = item.GetStringAttr("ft_bdcat_10", k_catname);
				return MakeInfoForBDMenuItem(item, catname, restext);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Builds an Info that runs "ft_edit_addnew" with five attributes: a reference flag set to
		/// true, the breakdown items grid list, t_subkey1 as the category name, t_subkey2 as the
		/// category item's GUID, and the default name key. Returns null when item is null or either
		/// string is empty.
		/// </summary>
		protected Info MakeInfoForBDMenuItem(Item item, string catname, string restext)
		{
			try
			{
				if(null == item)
				{
					return null;
				}
				if(null == restext || restext.Length < 1)
				{
					return null;
				}
				if(null == catname || catname.Length < 1)
				{
					return null;
				}
				Info info = new Info();
				info.ResText = restext; // no t_fmt
				info.Cmd = "ft_edit_addnew";
				StringAttr reference = new StringAttr();
				reference.Key = PropTests.reference.ToString();
				reference.Val = bool.TrueString;
				StringAttr t_gridlist = new StringAttr();
				t_gridlist.Key = "t_gridlist";
				t_gridlist.Val = "fts_gridlist_bd_items";
				StringAttr t_subkey1 = new StringAttr();
				t_subkey1.Key = "t_subkey1";
				t_subkey1.Val = catname;
				StringAttr t_subkey2 = new StringAttr();
				t_subkey2.Key = "t_subkey2";
				t_subkey2.Val = item.GUID;
				StringAttr t_defaultname = new StringAttr();
				t_defaultname.Key = "t_defaultname";
				t_defaultname.Val = "fts_bdi_defname_newcustom";
				StringAttr[] attrs = 
				{
					reference,
					t_gridlist,
					t_subkey1,
					t_subkey2,
					t_defaultname
				};
				info.Attrs = attrs;
				return info;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		/// <summary>
		/// Turns an existing item into an "add new" command for the given category: the item goes
		/// into Tag, a fresh Info is built with the caller's text, and TweakSingleItem applies it.
		/// Any null or empty input leaves the item unchanged.
		/// </summary>
		protected void TweakCustomBDMenuItem(IRoutedUI ui, 
									ViewPaneInfo menu_vpinfo, 
									Item item,
									string restext)
		{
			try
			{
				if(null == restext || restext.Length < 1)
				{
					return;
				}
				if(null == ui)
				{
					return;
				}
				if(null == menu_vpinfo)
				{
					return;
				}
				if(null == item)
				{
					return;
				}
				ui.Tag = item;
				Info info = MakeInfoForBDMenuItem(item, restext);
				if(null == info)
				{
					return;
				}
				TweakSingleItem(ui, menu_vpinfo, info);		
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			} 
		}

		/// <summary>
		/// Builds one new submenu entry for a category; null when the Info can't be built.
		/// </summary>
		protected IRoutedUI CustomBDMenuItem(ViewPaneInfo menu_vpinfo, 
									Item item)
		{
			try
			{
				if(null == menu_vpinfo)
				{
					return null;
				}
				if(null == item)
				{
					return null;
				}
				Info info = MakeInfoForBDMenuItem(item);
				if(null == info)
				{
					return null;
				}
				IRoutedUI ui = CreateSingleItem(menu_vpinfo, info);		
				return ui;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public IRoutedUI fts_cm_sheet_items(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				// Logged on every call, so the log shows each time this context menu item is made.
				Diag.LogLine("context menu:  fts_cm_sheet_items");
				if(null == info)
				{
					return null;
				}
				if(null == menu_vpinfo)
				{
					return null;
				}
				IRoutedUI ui = CreateSingleItem(menu_vpinfo, info);
				if(null == ui)
				{
					return null;
				}
				// Kept for UpdateCMSheetItems, which fills its children later.
				_cm_sheet_items = ui;
				return ui;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Finds the breakdown sheet pane, takes its single selected item and the sheet it is
		/// editing, and refills _cm_sheet_items with one checked entry per item; any missing piece
		/// stops it without change.
		/// </summary>
		public void UpdateCMSheetItems(ViewPaneInfo menu_vpinfo)
		{
			try
			{
				ViewPaneInfo vpinfo = GetVPInfo(typeof(BreakdownSheetTab));
				if(null == vpinfo)
				{
					return;
				}
				Item selItem = FigureSelectedItem(vpinfo);
				if(null == selItem)
				{
					return;
				}
				BreakdownSheetTab sheetPane = vpinfo.ViewPaneITF as BreakdownSheetTab;
				if(null == sheetPane)
				{
					return;
				}
				Item sheetItem = sheetPane.CurEditItem;
				if(null == sheetItem)
				{
					return;
				}
				MakeSheetItemsCM(_cm_sheet_items, selItem, sheetItem);	
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			} 
		}
		/// <summary>
		/// Returns the ViewPaneInfo of the first pane of the given type; more than one match is
		/// logged as a warning and the rest are ignored.
		/// </summary>
		protected ViewPaneInfo GetVPInfo(Type t)
		{
			try
			{
				if(null == t)
				{
					return null;
				}
				long[] sheetids = _root.Winapp.ViewMgr.GetPanesByType(t);
				if(null == sheetids || sheetids.Length < 1)
				{
					return null;
				}
				if(sheetids.Length > 1)
				{
					Diag.LogWarning("Found more than one instance of " + t.ToString());
				}
				long sheetid = sheetids[0];
				IViewPane ivp = _root.Winapp.ViewMgr.GetViewPane(sheetid);
				if(null == ivp)
				{
					return null;
				}
				ViewPaneInfo vpinfo = ivp.ViewPaneInfo;
				return vpinfo;		
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			} 
		}
		/// <summary>
		/// Stores the new item and fills it at once, using "fts_cm_sheet_newitem" as its resource
		/// text.
		/// </summary>
		public IRoutedUI fts_cm_sheet_newitem(ViewPaneInfo menu_vpinfo, Info info)
		{
			try
			{
				if(null == info)
				{
					return null;
				}
				if(null == menu_vpinfo)
				{
					return null;
				}
				IRoutedUI ui = CreateSingleItem(menu_vpinfo, info);
				if(null == ui)
				{
					return null;
				}
				_cm_sheet_newitem = ui;
				UpdateCMSheetNewItem(menu_vpinfo);
				return _cm_sheet_newitem;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		
		public void UpdateCMSheetNewItem(ViewPaneInfo menu_vpinfo)
		{
			try
			{
				ViewPaneInfo vpinfo = GetVPInfo(typeof(BreakdownSheetTab));
				if(null == vpinfo)
				{
					return;
				}
				UpdateCMNewItem(_cm_sheet_newitem, 
								menu_vpinfo, 
								vpinfo,
								"fts_cm_sheet_newitem");	
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}
		
		/// <summary>
		/// Returns null unless the pane has exactly one selected item; that item's GUID is looked
		/// up in the view manager's user item store.
		/// </summary>
		protected Item FigureSelectedItem(ViewPaneInfo vpinfo)
		{
			try
			{
				if(null == vpinfo)
				{
					return null;
				}
				if(null == vpinfo.ViewPaneITF)
				{
					return null;
				}
				if(null == vpinfo.ViewPaneITF.ViewMgr)
				{
					return null;
				}
				IDataStore datastore = vpinfo.ViewPaneITF.ViewMgr.UserItems;
				if(null == datastore)
				{
					return null;
				}
				ItemSel selector = vpinfo.ViewPaneITF.CurSel;
				if(null == selector)
				{
					return null;
				}
				if(! selector.HasSingleSel)
				{
					return null;
				}
				string[] cursel = selector.CurSel();
				if(null == cursel || cursel.Length < 1)
				{
					return null;
				}
				string guid = cursel[0];
				Item selItem = datastore.GetItem(guid);
				return selItem;		
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			} 
		}
		/// <summary>
		/// Clears the item's children, then, if the selection in selection_vpinfo is a category
		/// item of type "ft_bdcat_10", retargets the item to add a new entry to that category.
		/// Otherwise it is disabled and its Tag cleared.
		/// </summary>
		public void UpdateCMNewItem(IRoutedUI ui, 
									ViewPaneInfo menu_vpinfo, 
									ViewPaneInfo selection_vpinfo,
									string restext)
		{
			try
			{
				if(null == restext || restext.Length < 1)
				{
					return;
				}
				if(null == selection_vpinfo)
				{
					return;
				}
				if(null == menu_vpinfo)
				{
					return;
				}
				if(null == ui)
				{
					return;
				}
				// A direct cast: a non-MenuItemEx throws, and the exception is caught and logged
				// below.
				MenuItemEx menu = (MenuItemEx) ui;
				if(0 < menu.MenuItems.Count)
				{
					menu.MenuItems.Clear();
				}
				
				Item selItem = FigureSelectedItem(selection_vpinfo);
				if(null != selItem && string.Equals(selItem.ItemType, "ft_bdcat_10"))
				{
					TweakCustomBDMenuItem(ui, menu_vpinfo, selItem, restext);
					return;
				}
				
				// Fell through--no selected item, this software error, or whatever, so in any event
				// the original menu text "ResText = fts_sheetmenu_dummyitem" is fine.
				ui.Enable(false);
				ui.Tag = null;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			} 

		}
		
		/// <summary>
		/// Clears the menu and rebuilds it as a checked list of items from
		/// SheetUtil.ItemsInSheetByBdCat for the category and sheet, each entry wired to
		/// BdiToggle_Handler.
		/// </summary>
		protected IRoutedUI MakeSheetItemsCM(IRoutedUI ui, Item bdcat_item, Item sheet_item)
		{
			try
			{
				if(null == ui)
				{
					return null;
				}
				if(null == bdcat_item)
				{
					return null;
				}
				if(null == sheet_item)
				{
					return null;
				}
				MenuItemEx menu = ui as MenuItemEx;
				if(null == menu)
				{
					return null;
				}
				menu.MenuItems.Clear();
				Hash h = SheetUtil.ItemsInSheetByBdCat(bdcat_item, sheet_item);
				UtilUI.CheckedMenuList(ui, _root, sheet_item, h, BdiToggle_Handler);
				return ui;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// One delegate is made once and reused, so every rebuilt list is wired to the same handler
		/// instance.
		/// </summary>
		protected EventHandler _bditoggle = null;
		protected EventHandler BdiToggle_Handler
		{
			get
			{
				if(null == _bditoggle)
				{
					_bditoggle = new EventHandler(BdiToggle);
				}
				return _bditoggle;
			}
		}
		/// <summary>
		/// Expects the clicked entry's Tag to be an Item array holding the sheet first and the
		/// breakdown item second. A checked entry means the item is in the sheet, so a click
		/// removes it; an unchecked one adds it.
		/// </summary>
		protected void BdiToggle(object sender, EventArgs ea)
		{
			try
			{
				if(null == sender)
				{
					return;
				}
				TaggedMenuItem mi = sender as TaggedMenuItem;
				if(null == mi)
				{
					return;
				}
				if(null == mi.Tag)
				{
					return;
				}
				Item [] pair = mi.Tag as Item[];
				if(null == pair)
				{
					return;
				}
				if(pair.Length < 2)
				{
					return;
				}
				Item sheet_item = pair[0];
				if(null == sheet_item)
				{
					return;
				}
				Item bdi_item = pair[1];
				if(null == bdi_item)
				{
					return;
				}
				// check that bdi has right type
				if(! string.Equals(bdi_item.ItemType, "ft_bdi_10"))
				{
					return;
				}
				bool checked_boolean = mi.Checked;
				if(checked_boolean)
				{
					// is checked already, remove from the sheet
					SheetUtil.RemoveFromSheet(sheet_item, bdi_item);
				}
				else
				{
					// not checked yet, add it to the sheet
					SheetUtil.AddToSheet(sheet_item, bdi_item);
				}
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			} 
		}
	}
}

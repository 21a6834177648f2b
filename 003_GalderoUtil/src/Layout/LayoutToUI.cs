using System;
using System.Reflection;
using System.Windows.Forms;

namespace Galdero.Util.Layout {
	///<summary>
	///   Abstract class for handling creation of existing layout objects.
	///
	///   I was thinking about making this as a wrapper over the top of the layout
	///   object, but I don't think it would be worth it. The logic comparing
	///   to an orientation within a view pane is so reusable that it would
	///   probably end up being byzantine anyway.
	///</summary>
	public abstract class LayoutToUI {
		protected AppRoot _root;
		protected CmdEvents _ui_ev;

		/// <summary>
		/// The depth counter is raised and lowered around each level of children, so it gives the
		/// nesting level during a build.
		/// </summary>
		int _depth = 0;
		protected int RecurseDepth { get { return _depth; } }

		protected InfoSetLayout _layout = null;
		public LayoutToUI(AppRoot root, InfoSetLayout l, CmdEvents ui_ev) {
			_root = root;
			_layout = l;
			_ui_ev = ui_ev;
			_depth = 0;
		}

		// do any pre processing to assert this call...
		protected bool PropToUIValidArgs(string key, string val, IRoutedUI ui) {
			try {
				if (key == null || key.Length < 1) return false;
				if (val == null || val.Length < 1) return false;
				if (ui == null) return false;
				return true;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		
		protected abstract void PropToUI(string key, string val, IRoutedUI ui);
		protected abstract IRoutedUI CreateItem();

		///<summary>
		///   Applies the text to the menu item, sets a generic event up, and inits the 
		///   attr hash.
		///</summary>
		///<param name="info">The info object holding this data.</param>
		///<param name="ui">A valid IRoutedUI reference.</param>
		///<remarks>
		///   Sets the resource string for the root name as the Text, or the root name itself.
		///</remarks>
		protected void Info2UI(Info info, IRoutedUI ui) {
			try {
				if (ui == null || info == null) return;
				EventRouter router = ui.Router;
				// The info is attached to the router before anything else, so even a separator
				// item carries its layout info.
				router._INFO = info;
				// So, to  do this now just means to create and init an attr hash.
				router.CreateAttrHash();
				// A separator gets no text lookup, no click handler and no properties.
				if (info.ResText == "t_ui_item_sep") {
					ui.MakeSpacer();
					return;
				}
				string root_name = info.ResText;
				string str_disp = _root.ResStr(root_name);
				// A missing resource string falls back to the raw resource key, so the item is
				// never left without text.
				if (str_disp == null || str_disp.Length < 1) {
					str_disp = root_name;
				}
				ui.SetText(str_disp);
				// The click handler is attached here; TweakSingleItem removes any earlier one
				// first on a reused router, so handlers don't pile up.
				ui.SetClick();
				StringAttr[] malkey = info.Attrs;
				if (malkey == null) return;
				foreach(StringAttr attr in malkey) {
					PropToUI(attr.Key, attr.Val, ui);
				}
				return;
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		///<summary>
		///   Creates the UI item for the info, either custom created or fixed.
		///</summary>
		public IRoutedUI Recurse_UI_item(ViewPaneInfo vpinfo, Info info) {
			try {
				if (info == null) return null;
				if (vpinfo == null) return null;
				// Only the exact text of bool.TrueString ("True") triggers custom creation; null,
				// empty or any other value builds a fixed item.
				if (info.IsCustomCreate == null || info.IsCustomCreate.Length < 1) {
					return HandleFixedUI(vpinfo, info);	// don't know it's probably false.
				}
				if (info.IsCustomCreate.Equals(bool.TrueString)) {
					return HandleCustomCreateUI(vpinfo, info);
				}
				return HandleFixedUI(vpinfo, info);	// looks like false.
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Invokes the public method of the derived type named by the info's ResText.
		///</summary>
		protected IRoutedUI HandleCustomCreateUI(ViewPaneInfo vpinfo, Info info) {
			try {
				if (info == null) return null;
				if (vpinfo == null) return null;
				Type derivedType = this.GetType();
				string methodname = info.ResText;

				// GetMethod with only a name finds public methods only and throws if the name is
				// overloaded. The method must take (ViewPaneInfo, Info) and return an IRoutedUI.
				MethodInfo methodinfo = derivedType.GetMethod(methodname);
				if (methodinfo == null) {
					Diag.LogLine("Could not find method info for " + methodname);
					return null;
				}
				object[] args = new object[2];
				args[0] = vpinfo;
				args[1] = info;
				object retVal = methodinfo.Invoke(this, args);
				if (retVal == null) return null;
				// A method that returns some other type yields null here, just as if it had
				// returned nothing.
				IRoutedUI uiRetVal = retVal as IRoutedUI;
				return uiRetVal;	// return the menu item creation.
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Does the text stuff, and then recursively handles the test/event stuff,
		///   then returns it. In fact, just simply returns the UI item withing
		///   all the Infos to the UI item.
		///</summary>
		protected IRoutedUI HandleFixedUI(ViewPaneInfo vpinfo, Info info) {
			// Unlike its siblings this method has no try block, so an exception inside it reaches
			// the caller's handler; _depth is then not lowered again.
			if (info == null) return null;
			if (vpinfo == null) return null;
			IRoutedUI ui = CreateSingleItem(vpinfo, info);
			if (ui == null) return null;
			// Fill the children recursively. Handles cases where there 
			// are no children.
			if (info.Items != null) {
				_depth++;
				foreach(Info item in info.Items) {
					// Each child goes back through Recurse_UI_item, so every child can be fixed or
					// custom-created on its own.
					IRoutedUI sub = Recurse_UI_item(vpinfo, item);
					if (sub == null) {
						Diag.LogWarning("Could not add UI item");
						continue;
					}
					ui.AddSubItem(sub);
				}
				_depth--;
			}
			return ui;
		}

		///<summary>
		///   Assumes the caller is handling a lot of error stuff, and just worries about
		///   new'ing and filling a single UI element. 
		///</summary>
		protected IRoutedUI CreateSingleItem(ViewPaneInfo vpinfo, Info info) {
			try {
				if (info == null) return null;
				if (vpinfo == null) return null;
				IRoutedUI ui = CreateItem();
				TweakSingleItem(ui, vpinfo, info);
				return ui;
			} catch (Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		///<summary>
		///   Sets the tweak values one by one safely.
		///</summary>
		///<param name="ui">The control to tweak.</param>
		///<paramref name="vpinfo">
		///   The view pane info which will be used to create the ui router, if the
		///   IRouterUI doesn't have one.
		///</paramref>
		protected void TweakSingleItem(IRoutedUI ui, ViewPaneInfo vpinfo, Info info) {
			try {
				if (ui == null) return;
				if (info == null) return;
				if (vpinfo == null) return;
				// A fresh item gets a new router. A reused router keeps its click handler, so that
				// handler is removed before Info2UI attaches it again.
				if (ui.Router == null) {
					ui.Router = new EventRouter(vpinfo, _ui_ev);
				} else {
					ui.RemoveClick();	// will only disable if allowed.
				}
				Info2UI(info, ui);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		protected bool PropToControlUI(string key, string val, Control ui) {
			if (ui == null) return false;
			if (key == null || key.Length < 1) return false;
			if (val == null || val.Length < 1) return false;
			switch (key) {
				case "Anchor":
					ui.Anchor = UtilUI.StringToAnchor(val);
					return true;
				case "BackColor":
					ui.BackColor = UtilUI.StringToKnownColor(val);
					return true;
				case "BackgroundImage":
					// The looked-up object is thrown away; the call only makes sure the culture
					// resource is requested.
					_root.Culture.GetObj(val);
					break; // use culture, but return false.
				case "Dock":
					ui.Dock = UtilUI.StringToDock(val);
					return true;
				case "Enabled":
					// Convert.ToBoolean accepts only "True" or "False" in any letter case;
					// anything else throws to the caller, since this method has no catch.
					ui.Enabled = Convert.ToBoolean(val);
					return true;
				case "Font":
					ui.Font = UtilUI.StringToFont(val);
					return true;
				// Case labels are matched exactly, so the key must be spelled "Forecolor" and not
				// "ForeColor".
				case "Forecolor":
					ui.ForeColor = UtilUI.StringToKnownColor(val);
					return true;
				case "Location":
					ui.Location = UtilUI.StringToPoint(val);
					return true;
				case "Name":
					ui.Name = val;
					return true;
				case "Size":
					ui.Size = UtilUI.StringToSize(val);
					return true;
				case "Tag":
					ui.Tag = val;
					return true;
				case "Visible":
					ui.Visible = Convert.ToBoolean(val);
					return true;
			}
			return false;
		}

		///<summary>
		///   For easy calling from CmdEventArgs when all properties are passed in Obj.
		///</summary>
		///<param name="cmd">The command event args that we're checking for stuff.</param>
		///<param name="defaultname">Returns null if not found or unavailable.</param>
		///<param name="subkey1">Returns null if not found or unavailable.</param>
		///<param name="subkey2">Returns null if not found or unavailable.</param>
		public static void GetExtraUIParams(CmdEventArgs cmd, out string defaultname, out string subkey1, out string subkey2) {
			defaultname = null;
			subkey1 = null;
			subkey2 = null;
			try {
				if (cmd == null) {
					return;
				}
				if (cmd.Obj == null) {
					return;
				}
				// Extra parameters are read only when Obj is a Hash; any other payload leaves all
				// three outputs null.
				if (!(cmd.Obj is Hash)) {
					return;
				}
				Hash h = ((Hash) cmd.Obj);
				defaultname = h.SafeGetStr("t_defaultname");
				subkey1 = h.SafeGetStr("t_subkey1");
				subkey2 = h.SafeGetStr("t_subkey2");
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
	}
}

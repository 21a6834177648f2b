/*
 * Gives the main application window its configuration layouts, its caption and its status
 * messages. SubscribeConfigDocLoad builds four InfoSetLayout objects through ConfigLayout, one
 * each for menus, context menus, toolbars and schema display, and subscribes each to the document
 * store's load event. UpdateCaption and StatusMessage look up resource text through _root.
 * StatusMessage sends its text as an "ft_status" command through the ViewMgr's event hub, so
 * ViewMgr must be set before it is called. Each public method logs its exceptions instead of
 * throwing them.
 */
using System;
using System.Resources;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.ComponentModel;

using System.Drawing;

using Galdero.Util.Win32;
using Galdero.Util.Layout;
using Galdero.Util.Doc;

namespace Galdero.Util
{
	#region class AppBase

	public class AppBase : System.Windows.Forms.Form
	{
        #region Member Data

		protected AppRoot _root;

		private ViewMgrBase		_viewmgr = null;

        // UI interface
		protected string _ui_intf = "t_standard";

		protected InfoSetLayout _menu_layout = null;
		protected InfoSetLayout _contextmenu_layout = null;
		protected InfoSetLayout _toolbar_layout = null;
		protected InfoSetLayout _schemadisp_layout = null;

		#endregion // Member Data

		public AppBase()
		{
			try
			{
				// The constructor logs any exception from InitializeComponent, so a failure there
				// still leaves a constructed form.
				InitializeComponent();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public ViewMgrBase ViewMgr
		{
			get { return _viewmgr; }
			set { _viewmgr = value; }
		}

		public string BaseUserInterface { get { return _ui_intf; } }

		public void ClosingEvent()
		{
			try
			{
				// Passing false means no handler has asked to cancel yet. Calling OnClosing runs
				// the form's Closing handlers without closing the window.
				CancelEventArgs ce = new CancelEventArgs(false);
				OnClosing(ce);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

        #region Subscribe

		public void SubscribeConfigDocLoad(DocStoreEvents de)
		{
			try
			{
				// With no event source, no layout is built and any layouts already held stay in
				// place.
				if (de == null)
					return;

				_menu_layout = 
					ConfigLayout("t_factory_menus", DocParts.t_menus, de);
				_contextmenu_layout = 
					ConfigLayout("t_factory_contextmenus", DocParts.t_contextmenus, de);
				_toolbar_layout = 
					ConfigLayout("t_factory_toolbars", DocParts.t_toolbars, de);
				_schemadisp_layout = 
					ConfigLayout("t_factory_schema_display", DocParts.t_schemadisp, de);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public InfoSetLayout ConfigLayout(string res, DocParts part, DocStoreEvents de)
		{
			try
			{
				// The layout reads the named resource for this part of the document. Subscribing
				// to load lets it fill itself when a document loads.
				InfoSetLayout ll = new InfoSetLayout(_root, res, part);
				ll.SubscribeToDocLoad(de);
				return ll;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				// Returns null on failure, so any of the four layout fields can be null after
				// SubscribeConfigDocLoad.
				return null;
			}
		}

        #endregion // Subscribe

		protected virtual void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 261);
			this.Name = "AppBase";
		}

		public void UpdateCaption(string reskey_prefix)
		{
			try
			{
				if (_root == null)
					return;

				string retval = null;

				if (reskey_prefix == null || reskey_prefix.Length < 1)
					return;

				string s = _root.ResStr(reskey_prefix);

				// A missing caption resource leaves the window title unchanged.
				if (s == null || s.Length < 1)
					return;

				retval = s;

				if (_root.DocMgr != null && _root.DocMgr.UserDoc != null)
				{
					string filename = _root.DocMgr.UserDoc.DisplayName;

					if (filename != null && filename.Length >= 1)
					{
						string hyphen = " - ";
						// Example: caption text "Editor" and display name "plan" give the title
						// "Editor - plan". With no user document, or an empty name, the title is
						// "Editor" alone.
						retval = s + hyphen + filename;
					}
				}

				if (retval == null || retval.Length < 1)
					return;

				Text = retval;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public void StatusMessage(string reskey)
		{
			try
			{
				string msg = _root.ResStr(reskey);
				// When no resource matches, the key itself is shown as the message.
				if (msg == null || msg.Length < 1)
					msg = reskey;

				// The command is addressed with the manager's own ViewPaneInfo, not the info of a
				// particular pane.
				CmdEventArgs cea = CmdEventArgs.Create(
					ViewMgr.ViewPaneInfo, "ft_status", msg);
				ViewMgr.Events.FireEvent(cea);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}
	}

	#endregion // class AppBase

}

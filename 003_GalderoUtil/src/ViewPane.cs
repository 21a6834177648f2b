/*
 * Base implementation of IViewPane. It hosts one Control in a parent, builds its context menu and
 * answers the editing commands. The constructor registers the pane with its ViewMgrBase, and
 * TrackPane in turn sets the pane's ViewPaneInfo, which can be set only once. Context menus are
 * built by the manager's ContextMenuUI for the window's user-interface key and this pane's info.
 * The Can* checks and editing operations log a warning and return false or null until a subclass
 * overrides them.
 */
using System;
using System.Windows.Forms;
using Galdero.Util.Win32;
using Galdero.Util.Layout;

namespace Galdero.Util
{
	#region class ViewPane

	public class ViewPane : IViewPane
	{
		private const string Stamp = "FC87BC54-A345-4a34-9E81-F2565D6862B9";

		// ivars:
		protected AppRoot		_root;
		protected ViewMgrBase _viewmgr;

		protected ViewPaneInfo	_paneinfo;
		protected Control		_ctrl;

        #region Properties

		public AppRoot Root { get { return _root; } }
		public ViewMgrBase ViewMgr { get { return _viewmgr; } }
		public IDataStore UserItems
		{
			get
			{
				if (ViewMgr == null)
					return null;
				return ViewMgr.UserItems;
			}
		}

		public IDataStore ConfigItems
		{
			get
			{
				if (ViewMgr == null)
					return null;
				return ViewMgr.ConfigItems;
			}
		}

        #endregion // Properties

		#region Constructor

		protected Info _cminfo = null;
		
		/// <summary>
		/// If mgr is null, the first dereference throws; the exception is logged and leaves an
		/// untracked pane with no root.
		/// </summary>
		public ViewPane(ViewMgrBase mgr) : base()
		{
			try
			{
				_viewmgr = mgr;
				_root = mgr.Root;
				// Ctrl is cleared before TrackPane runs; subclasses assign the real control later.
				Ctrl = null;
				mgr.TrackPane(this);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return;
			}
		}

		#endregion // Constructor

		#region Interface

		#region Interface ViewPaneInfo

		public ViewPaneInfo ViewPaneInfo
		{
			get { return _paneinfo; }
			set
			{
				// Write-once: the first value is kept and any later assignment is logged and
				// ignored.
				if (_paneinfo == null)
				{
					_paneinfo = value;
					return;
				}

				Diag.LogWarning("Attempt to set _paneinfo twice");
			}
		}

		#endregion // Interface ViewPaneInfo

		/// <summary>
		/// Throws NullReferenceException on a pane whose info was never set.
		/// </summary>
		public long ID { get { return _paneinfo.ID; } }

		public Control Ctrl
		{
			get { return _ctrl; }
			set { _ctrl = value; }
		}
		
		#endregion // Interface

		#region Attach

		public void Attach(Control parent)
		{
			try
			{
				if (parent == null || parent.Controls == null)
					return;

				if (Ctrl == null)
					return;

				// Nothing is added while Ctrl is null, so Attach should follow the assignment of
				// Ctrl.
				parent.Controls.Add(Ctrl);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return;
			}
		}

		#endregion // Attach

        #region Context Menus

		public ContextMenuEx CreateContextMenu(string cmkey)
		{
			try
			{
				if (cmkey == null || cmkey.Length < 1)
					return null;
				if (Ctrl == null)
					return null;
				if (ViewMgr == null)
					return null;
				if (ViewMgr.ContextMenuUI == null)
					return null;
				if (ViewPaneInfo == null)
					return null;
				if (Root == null)
					return null;
				if (Root.Winapp == null)
					return null;

				string ui = Root.Winapp.BaseUserInterface;
				if (ui == null || ui.Length < 1)
					return null;

                // _cminfo receives the layout Info for the menu through the out parameter and is
                // replaced on each call.
                ContextMenuEx cme = 
					ViewMgr.ContextMenuUI.CreateContextMenu(
						ViewPaneInfo, ui, cmkey, out _cminfo);

                return cme;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public virtual void SetContextMenu(string cmkey)
		{
			try
			{
				if (cmkey == null || cmkey.Length < 1)
					return;
				if (Ctrl == null)
					return;

				ContextMenuEx cme = CreateContextMenu(cmkey);
				if (cme == null)
					return;

				Ctrl.ContextMenu = cme;

				// The handler is attached to each new menu; CMPopup does nothing unless a subclass
				// overrides it.
				cme.Popup += new EventHandler(CMPopup);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return;
			}
		}

		public virtual void CMPopup(Object o, EventArgs e)
		{
		}

        protected virtual bool WillHandleCM(CmdEventArgs cmd)
        {
            // positive change, weed out viewpanes that are not ourselves:

            try
            {
                if (cmd == null)
                    return false;
                if (cmd.ViewPaneInfo == null)
                    return false;
                if (ViewPaneInfo == null)
                    return false;
                // Accepts only commands whose pane id equals this pane's id, so a command aimed at
                // another pane is ignored here.
                if (cmd.ViewPaneInfo.ID != ViewPaneInfo.ID)
                    return false;

                return true;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

		#endregion // Context Menus

        #region Sel Handling

		public virtual ItemSel CurSel
		{
			// The default is no selection; panes that support selection override this.
			get { return null; }
		}

		#endregion // Sel Handling

		#region Common Methods

        protected virtual bool HaveUserDoc
        {
            get
            {
                try
                {
                    if (Root == null)
                        return false;

                    if (Root.DocMgr == null)
                        return false;

                    // Requires a loaded user document and also a user item store on the manager;
                    // if either is missing the result is false.
                    if (! Root.DocMgr.HasUserDoc)
                        return false;

                    if (UserItems == null)
                        return false;

                    return true;
                }
                catch (Exception e)
                {
                    Diag.LogException(e);
                    return false;
                }
            }
        }

		public virtual bool CanSelectAll()
		{
			// The warning names the pane type from its ViewPaneInfo, so it needs a pane that has
			// been tracked.
			Diag.LogWarning("IViewPane.CanSelectAll operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return false;
		}

		public virtual bool CanAddNew(out string menutext)
		{
			Diag.LogWarning("IViewPane.CanAddNew operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			// Subclasses that return true are expected to supply the menu text through menutext.
			menutext = null;
			return false;
		}

		public virtual bool CanFindRef(out string menutext)
		{
			Diag.LogWarning("IViewPane.CanFindRef operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			menutext = null;
			return false;
		}

		public virtual bool CanModify(out string menutext)
		{
			Diag.LogWarning("IViewPane.CanModify operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			menutext = null;
			return false;
		}

		public virtual bool CanCut(out string menutext)
		{
			Diag.LogWarning("IViewPane.CanCut operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			menutext = null;
			return false;
		}

		public virtual bool CanCopy(out string menutext)
		{
			Diag.LogWarning("IViewPane.CanCopy operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			menutext = null;
			return false;
		}

		public virtual bool CanPaste(out string menutext)
		{
			Diag.LogWarning("IViewPane.CanPaste operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			menutext = null;
			return false;
		}

		public virtual bool CanDelete(out string menutext)
		{
			Diag.LogWarning("IViewPane.CanDelete operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			menutext = null;
			return false;
		}

		public virtual void SelectAll()
		{
			Diag.LogWarning("IViewPane.SelectAll operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return;
		}

		public virtual Object AddNew(Object hint)
		{
			Diag.LogWarning("IViewPane.AddNew operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return null;
		}

		public virtual Object FindRef(Object hint)
		{
			Diag.LogWarning("IViewPane.FindRef operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return null;
		}

		public virtual Object Modify(Object hint)
		{
			Diag.LogWarning("IViewPane.Modify operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return null;
		}

		public virtual IDataObject Cut()
		{
			Diag.LogWarning("IViewPane.Cut operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return null;
		}

		public virtual IDataObject Copy()
		{
			Diag.LogWarning("IViewPane.Copy operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return null;
		}

		public virtual void Paste(IDataObject obj)
		{
			Diag.LogWarning("IViewPane.Paste operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return;
		}

		public virtual IDataObject Delete()
		{
			Diag.LogWarning("IViewPane.Delete operation not implemented in "
				+ ViewPaneInfo.StrViewPaneType);
			return null;
		}

		#endregion // Common Methods

        #region XLS

		#region CanExportXls

		public virtual bool CanExportXls()
		{
            // Unlike the editing commands, the export methods do nothing and log no warning by
            // default.
            return false;
		}

		#endregion // CanExportXls

		#region ExportXls

		public virtual void ExportXls()
		{
		}
		
		#endregion // ExportXls

        #endregion // XLS
    }

	#endregion // class ViewPane
}

/*
 * Handles the File menu commands for the user document: new, open (by dialog or most-recently-used
 * entry), close, save, save as, print, spreadsheet export, imports, publish and exit. Prep binds
 * command names on the view manager's event hub to these handlers, and also hooks URI changes of
 * the user document and the main form's Closing event. Each path that would discard the current
 * document first calls Closing, which asks to save a modified document and returns Cancel to stop
 * the caller. CloseReally then closes the document and tells the views to clear their data. Both
 * save paths first require a registration check to pass.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

using Galdero.Util;
using Galdero.Util.Layout;
using Galdero.Util.Doc;


namespace Galdero.FilmTool
{
    /// <summary>
    /// Summary description for MenuFile.
    /// </summary>
    public class MenuFile : ViewPane
    {
        public MenuFile(ViewMgrBase mgr)
            : base(mgr)
        {
        }

        /// <summary>
        /// Shortcut to the view manager's command event hub; it is null when the pane has no
        /// manager.
        /// </summary>
        public CmdEvents ViewEvents
        {
            get
            {
                if (ViewMgr == null)
                    return null;

                return ViewMgr.Events;
            }
        }

        /// <summary>
        /// Must run after the view manager and user document exist. Hooking the form's Closing
        /// event makes closing the window go through the same save prompt as File Close.
        /// </summary>
        public void Prep()
        {
            try
            {
                ViewEvents.Subscribe("ft_file_newdoc", new CmdEvents.UI_handler(this.FileNewDoc));
                ViewEvents.Subscribe("ft_file_open", new CmdEvents.UI_handler(this.FileOpen));
                ViewEvents.Subscribe("ft_file_close", new CmdEvents.UI_handler(this.FileClose));
                ViewEvents.Subscribe("ft_file_save", new CmdEvents.UI_handler(this.FileSave));
                ViewEvents.Subscribe("ft_file_saveas", new CmdEvents.UI_handler(this.FileSaveAs));
                ViewEvents.Subscribe("ft_file_publish", new CmdEvents.UI_handler(this.FilePublish));

                ViewEvents.Subscribe("ft_script_import", new CmdEvents.UI_handler(this.ScriptImport));
                ViewEvents.Subscribe("ft_file_exit", new CmdEvents.UI_handler(this.FileExit));
                ViewEvents.Subscribe("ft_file_print", new CmdEvents.UI_handler(this.FilePrint));

                ViewEvents.Subscribe("ft_file_xls_export", new CmdEvents.UI_handler(this.FileXlsExport));
                ViewEvents.Subscribe("ft_file_imex_import", new CmdEvents.UI_handler(this.FileImexImport));

                Root.DocMgr.UserDoc.StoreEvents.OnUriChanged += new DocStoreEvents.DocStoreHandler(this.UriChanged);

                ((Form)ViewMgr.Winapp).Closing += new CancelEventHandler(this.Winapp_Closing);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void Init()
        {
            // This pane only handles commands and owns no control of its own.
            Ctrl = null;
        }

        public void FilePublish(Object o, CmdEventArgs cmd)
        {
            try
            {
                Designer.designer_notimpl.Go(cmd, Root);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FilePrint(Object o, CmdEventArgs cmd)
        {
            try
            {
                // The grid list is switched to the reports behavior and the report section
                // activated first, so the print request is fired with the report view active.
                ViewEvents.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior", "ts_gridlist_reports");
                ViewEvents.FireEvent(ViewPaneInfo, "ft_section_activate", "ft_activate_report", true);

                ViewEvents.FireEvent(ViewPaneInfo, "ft_print_request");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FileXlsExport(Object o, CmdEventArgs cmd)
        {
            try
            {
                // Each missing piece (command, manager, active pane, export capability) ends the
                // command silently without exporting.
                if (cmd == null)
                    return;

                if (ViewMgr == null)
                    return;

                IViewPane vp = ViewMgr.GetActiveViewPane();

                if (vp == null)
                    return;

                if (!vp.CanExportXls())
                    return;

                vp.ExportXls();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FileImexImport(Object o, CmdEventArgs cmd)
        {
            try
            {
                ImexImportFileDialog fd = new ImexImportFileDialog(Root);
                fd.Go();

                // Any non-null Status returns early; only a null Status switches the grid list to
                // the items behavior.
                if (fd.Status != null)
                    return;

                ViewEvents.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior", "fts_gridlist_bd_items");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        // this is a WinForms event
        public void Winapp_Closing(Object sender, CancelEventArgs cea)
        {
            try
            {
                // The close proceeds by default, and only a Cancel from the save prompt keeps the
                // window open. Example: the document is dirty, the user picks Yes and then cancels
                // the save dialog; Closing returns Cancel and the window stays.
                cea.Cancel = false;
                DialogResult dr = Closing();
                if (dr == DialogResult.Cancel)
                {
                    cea.Cancel = true;
                    return;
                }
                // WinForms should do the actual close, since
                // it's thinking of closing anyway
                CloseReally();
            }
            catch (Exception e)
            {
                // If anything throws, the window is still allowed to close.
                cea.Cancel = false;
                Diag.LogException(e);
            }
        }

        public void FileExit(Object o, CmdEventArgs cmd)
        {
            try
            {
                // This handler does not call Closing itself; any save prompt on exit depends on
                // what Shutdown does.
                Root.Shutdown();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void ScriptImport(Object o, CmdEventArgs cmd)
        {
            try
            {
                ScriptImportFileDialog fd = new ScriptImportFileDialog(Root);
                fd.Go();

                // Same completion test as the Imex import: only a null Status switches the grid
                // list to the items behavior.
                if (fd.Status != null)
                    return;

                ViewEvents.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior", "fts_gridlist_bd_items");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FileSaveAs(Object o, CmdEventArgs cmd)
        {
            try
            {
                // The command handlers discard the DialogResult that the protected overloads
                // return.
                FileSaveAs();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FileSave(Object o, CmdEventArgs cmd)
        {
            try
            {
                FileSave();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FileClose(Object o, CmdEventArgs cmd)
        {
            try
            {
                DialogResult dr = Closing();
                Diag.LogLine("FileClose:  Close Result:  " + dr.ToString());
                if (dr == DialogResult.Cancel)
                    return;
                CloseReally();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FileOpen(Object o, CmdEventArgs cmd)
        {
            try
            {
                // The current document must be settled first. Cancelling the save prompt leaves it
                // open and skips the open entirely.
                DialogResult dr = Closing();
                if (dr == DialogResult.Cancel)
                    return;

                String key = null;
                String xd1 = null;
                String xd2 = null;
                // Only the second extra parameter, the MRU settings key, is used here; an empty
                // key means a plain open dialog.
                LayoutToUI.GetExtraUIParams(cmd, out xd1, out key, out xd2);

                // special MRU key, load this particular file
                // if this special one can't be found, resort to regular open dialog
                if (key == null || key.Length < 1)
                    FileOpenDlg();
                else
                    FileOpenMruKey(key);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        protected void FileOpenMruKey(String key)
        {
            try
            {
                if (key != null && key.Length >= 1)
                {
                    // The MRU key maps through settings to a file path; an unknown key or an empty
                    // path goes straight to the open dialog.
                    String file = Root.Settings.Get(key);
                    if (file != null && file.Length >= 1)
                    {
                        Hash h = LoadHelper.LoadWithErrDialog(Root, file, true);

                        // A null Hash means the load succeeded, and nothing more is done.
                        if (h == null)
                            return;

                        // display a combined error dialog...
                        ErrorDialog ed = new ErrorDialog(Root);
                        ed.FileErr(h);

                        // if we cannot load the file, remove it from the MRU
                        MruUtil.NukeEntry(Root, key);

                        // regardless, we should update all the menus...
                        ViewMgr.Events.FireEvent(ViewPaneInfo, "ft_menus_reload");
                    }
                }

                // This is reached when there was no usable key, no stored path, or the stored file
                // failed to load, so the user can still pick a file.
                FileOpenDlg();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        protected void FileOpenDlg()
        {
            try
            {
                // create an OPEN dialog from the standard form
                FTOpenFileDialog fd = new FTOpenFileDialog(Root);
                // The dialog's return value is not used here.
                fd.Go();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public void FileNewDoc(Object o, CmdEventArgs cmd)
        {
            try
            {
                // see if user wants to close this document...
                DialogResult dr = Closing();
                if (dr == DialogResult.Cancel)
                    return;

                LoadHelper.NewDocument(Root);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        // Doc event
        public void UriChanged(Object o, DocEventArgs dea)
        {
            try
            {
                if (dea == null)
                    return;

                DocStore ds = dea.DocStore;

                // Any URI change of the user document refreshes the main window's caption.
                ViewMgr.Winapp.UpdateCaption("ts_appname");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Decides whether the current document may be discarded. No means there is nothing to save
        /// (no document, empty, or not dirty) or the user declined to save. Yes means the user
        /// chose to save and the save was not cancelled. Cancel tells the caller to stop. Errors
        /// are logged and treated as No, so an exception here does not block closing.
        /// </summary>
        public DialogResult Closing()
        {
            try
            {
                Document doc = Root.DocMgr.UserDoc;
                if (doc == null)
                    return DialogResult.No;

                // if the whole document is empty, it is
                // trivially true that it hasn't been modified
                if (doc.Empty)
                    return DialogResult.No;

                Diag.LogLine("Closing:  Doc Dirty = " + doc.Dirty);

                if (!doc.Dirty)
                    return DialogResult.No;

                // user might call the document something else,
                // so use his display name for it.  if not, assume
                // the built-in name for the app
                string docname = doc.DisplayName;
                // The name shown in the prompt falls back in order: the document's display name,
                // then the ts_document resource, then the literal "document".
                if (docname == null || docname.Length < 1)
                {
                    docname = Root.ResStr("ts_document");
                    if (docname == null || docname.Length < 1)
                        docname = "document";
                }

                // User has modified, but not saved the document -- we need
                // to ask user if he wants to save the file
                DialogResult dr = MessageBoxEx.ShowYesNoCancel
                    (Root, "ts_filesave_ync_formatspec", "ts_filesave_ync",
                    "ts_appname", docname);

                // A Yes whose save is cancelled becomes Cancel. For example, choosing Yes and then
                // Cancel in the Save As dialog returns Cancel, so the caller keeps the document
                // open.
                if (dr == DialogResult.Yes)
                {
                    DialogResult dr2 = FileSave();
                    // if user canceled the save operation, then
                    // we should consider the whole operation
                    // done to be canceled
                    if (dr2 == DialogResult.Cancel)
                        dr = dr2;
                }

                return dr;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return DialogResult.No;
            }
        }

        protected void CloseReally()
        {
            try
            {
                // The document is closed before the views are told to drop their data.
                Root.DocMgr.UserDoc.Close();
                ViewEvents.FireEvent(ViewPaneInfo, "ft_clear_data");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Saves in place when the document already has a real location, and otherwise falls back
        /// to Save As. It returns OK after a successful in-place save and Cancel when registration
        /// fails or an exception occurs. In every other case it returns whatever Save As returns.
        /// </summary>
        protected DialogResult FileSave()
        {
            try
            {
                if (!TestReg())
                {
                    RegAppFallback();
                    return DialogResult.Cancel;
                }

                // first, see if we have a valid URI -- this has
                // been handled elsewhere, but we handle it again
                Uri u1 = Root.DocMgr.UserDoc.URI;
                // An in-place save needs both the current URI and the default unsaved URI to be
                // non-null and different. A document still at its default URI goes to Save As to
                // get a name.
                if (u1 != null)
                {
                    // second, see if it isn't the default URI
                    Uri u2 = Root.DocMgr.UserDoc.DefaultUnsavedURI();
                    if (u2 != null)
                    {
                        if (!Object.Equals(u1, u2))
                        {
                            // OK: save to known URI
                            string file = UtilMisc.WhackLoopBack(u1.LocalPath);
                            // The URI's local path passes through WhackLoopBack; an empty result
                            // falls through to Save As.
                            if (file != null && file.Length >= 1)
                            {
                                Hash h = SaveHelper.SaveWithErrDialog(Root, file, true);

                                // A non-null Hash reports save errors, and the code then offers
                                // Save As.
                                if (h == null)
                                    return DialogResult.OK;
                            }
                        }
                    }
                }

                return FileSaveAs();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return DialogResult.Cancel;
            }
        }

        protected DialogResult FileSaveAs()
        {
            try
            {
                // Registration gates both save paths. On failure the registration dialog is shown
                // and Cancel is returned, which Closing treats as a cancelled close.
                if (!TestReg())
                {
                    RegAppFallback();
                    return DialogResult.Cancel;
                }

                // create a save dialog from the standard form
                FTSaveFileDialog fd = new FTSaveFileDialog(Root);
                DialogResult dr = fd.Go();

                return dr;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Any exception counts as not registered, which blocks saving.
        /// </summary>
        protected bool TestReg()
        {
            try
            {
                return RegApp.AttemptBackgroundReg(Root);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }
        }

        protected void RegAppFallback()
        {
            try
            {
                RegApp ra = new RegApp(Root);
                ra.Go();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
}

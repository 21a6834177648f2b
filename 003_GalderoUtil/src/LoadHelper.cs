namespace Galdero.Util
{
    using System;
    using System.Windows.Forms;
    using Galdero.Util.Doc;

/// <summary>
/// Server side helper class to load a galdero file.
/// </summary>
public class LoadHelper : FileHelper {

    // Obj
    protected LoadHelper() 
        {
        }

    /// <summary>
    /// For a NewDoc operation.
    /// </summary>
    public static void NewDocument(AppRoot root)
        {
        try {
            // Get the user doc
            Document doc = root.DocMgr.UserDoc;
            // Bang if null
            if (doc == null) {
                return;
            }
            // Do the new doc
            root.DocMgr.UserDoc.NewDocument();
            // Refresh the views
            root.Winapp.ViewMgr.Refresh();
            // Reset all the views
            root.Winapp.ViewMgr.Defaults();
            // Not dirty!
            doc.Dirty = false;
            } // end try
        catch (Exception ex) 
            {
            Diag.LogException(ex);
            } // end catch
        } // end NewDocument

    // Call to load in response to an event.
    public static Hash LoadWithErrDialog(AppRoot root, string abs_fname, bool bUpdateDirty) {
      try {
        UtilUI.DoStatus(root, "ts_status_loading");
        // Always passes true, so the bUpdateDirty argument has no effect here.
        Hash h = Load(root, abs_fname, true);
        return (h);
      } // end try
      catch (Exception ex) {
        Diag.LogException(ex);
        return (FileHelper.Err("ts_filestatus_load_err"));
      } // end catch
    } // end LoadWithErrDialog

    // abs_fname is a fully-specified file name.
    // Load the document from the specified file.
    // Returns null on success, or a hash with error msgs.
    public static Hash Load(AppRoot root, string abs_fname, bool bUpdateDirty) {
        string def_err = "ts_filestatus_load_err";
        Cursor backup_cursor = Cursor.Current;
        SyncIO io = null;
        Document doc = null;
        System.Uri saveduri = null;
        bool saveddirty = false;
        try {
            if (!CheckParams(root)) 
                return (FileHelper.Err(def_err));
            // Instantiate the remoteio object
            io = new SyncIO(root);
            doc = root.DocMgr.UserDoc;
            if (doc == null) 
                return (FileHelper.Err(def_err));
            // Save as an absolute URI
            saveduri = doc.URI;
            saveddirty = doc.Dirty;
            // Save the new URI
            doc.SetFileURI(abs_fname);
            // Wait cursor on, if appropriate
            Cursor.Current = Cursors.WaitCursor;
            // Load
            Hash results = io.Load(doc.StoreEvents, doc.UseCompression);
            // If results are not null, we failed
            if (results == null) {
                if (bUpdateDirty) {
                    doc.Dirty = false;
                }
            }
            else {
                // Revert to the saved URI and dirty flag on error
                doc.SetURI(saveduri);
                doc.Dirty = saveddirty;
            }
            return (results);
        } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            // A load that throws is an error too: revert the URI and dirty flag as above
            if (doc != null) {
                doc.SetURI(saveduri);
                doc.Dirty = saveddirty;
            }
            return (FileHelper.Err(def_err, ex.Message));
        } // end catch
        finally {
            // Wait cursor off, if appropriate
            Cursor.Current = backup_cursor;
        }
    }
} // end class LoadHelper
} // end namespace Util

namespace Galdero.Util
{
using System;
using Galdero.Util.Doc;

/// <summary>
/// Server side helper class to save a galdero file.
/// </summary>
public class SaveHelper : FileHelper 
    {
    // Obj
    protected SaveHelper() 
        {
        }

    /// <summary>
    /// Call to save in response to an event.<br/>
    /// Displays a status message, then saves.
    /// </summary>
    /// <param name="root">The app root object.</param>
    /// <param name="abs_fname">The fully-specified name 
    /// to save to.</param>
    /// <param name="bUpdateDirty">Clear the document 
    /// dirty flag if the save succeeds.</param>
    public static Hash SaveWithErrDialog(AppRoot root, string abs_fname, bool bUpdateDirty) {
      try {
        UtilUI.DoStatus(root, "ts_status_saving");
        // Any error hash from Save is returned unchanged to the caller.
        Hash h = Save(root, abs_fname, bUpdateDirty);
        return (h);
      } // end try
      catch (Exception ex) {
        Diag.LogException(ex);
        return (FileHelper.Err("ts_filestatus_save_err"));
      } // end catch
    } // end SaveWithErrDialog

    // abs_fname is a fully-specified file name.
    // Write the document to the specified file.
    // Returns null on success, or a hash with error msgs.
    public static Hash Save(AppRoot root, string abs_fname, bool bUpdateDirty) 
        {
        try {
            // Get the current user doc
            Document doc = root.DocMgr.UserDoc;
            if (doc == null) {
                return (FileHelper.Err("ts_filestatus_save_err"));
            }
            // The document's location is switched before saving and is not restored if the save
            // fails.
            doc.SetFileURI(abs_fname);
            return (Save(root, doc.UseCompression, bUpdateDirty));
            } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            // An exception here returns an error hash.
            return (FileHelper.Err("ts_filestatus_save_err", ex.Message));
            }
        } // end Save

    /// <summary>
    /// Save, and backup.
    /// </summary>
    public static Hash Save(AppRoot root, bool bCompress, bool bUpdateDirty) 
        {
        // This overload always asks for a backup.
        return (Save(root, true, bCompress, bUpdateDirty));
        }

    // The real deal
    public static Hash Save(AppRoot root, bool bBackup, bool bCompress
        , bool bUpdateDirty) 
        {
        string def_err = "ts_filestatus_save_err";
        try {
            if (!CheckParams(root)) {
                return (FileHelper.Err(def_err));
            }
            Document doc = root.DocMgr.UserDoc;
            // An empty document is refused rather than written out.
            if (doc.Empty == true) {
                return (FileHelper.Err(def_err));
            }
            SyncIO io = new SyncIO(root);
            Hash results = io.Save(doc.StoreEvents, bBackup, bCompress);
            // If results are not null, we failed
            if (results == null) {
                // The dirty flag is cleared only on success and only if asked.
                if (bUpdateDirty) {
                    doc.Dirty = false;
                }
            }
            return (results);
            } // end try
        catch (Exception ex) {
            Diag.LogException(ex);
            return (FileHelper.Err(def_err, ex.Message));
            }
        } // end Save

    } // end class SaveHelper
} // end namespace Util

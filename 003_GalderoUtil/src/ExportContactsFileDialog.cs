namespace Galdero.Util {
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// This is a helper dialog that exports contacts to a file.
    /// </summary>
    public class ExportContactsFileDialog : SaveFileBaseDialog {
        public ExportContactsFileDialog(AppRoot root) : base(root) {
        }

        /// <summary>
        /// Ctor, specifying a dialog params hash to take output 
        /// from BrowseFile, when it completes.
        /// </summary>
        public ExportContactsFileDialog(AppRoot root, Hash dlgparams) : 
            base(root, dlgparams) {
        }

        /// <summary>
        /// Default all raw file stuff.
        /// </summary>
        protected override void Defaults() {
            try {
                base.Defaults();
                Dlg.Title = Root.ResStr("fts_file_contacts_export_dlg_title");
                Dlg.Filter = Root.ResStr("fts_contacts_export_file_filter");
            }
            catch (Exception ex) {
                Diag.LogException(ex);
            }
        }

        // Sanity
        protected override bool ValidFile(string fname) 
            {
            try {
                if (base.ValidFile(fname) == false) 
                    {
                    return (false);
                    }
                return (true);
            }
            catch (Exception ex) {
                Diag.LogException(ex);
                return (false);
            }
            }

        // Export the contacts to the chosen file, then open it.
        protected override Hash ProcessFile(string fname)
            {
            Cursor saved = Cursor.Current;
            Hash ret = null;
            StreamWriter sw = null;
            bool succ = false; // if true, we need not close sw
            try {
                Cursor.Current = Cursors.WaitCursor;
                Diag.LogLine("Export contacts:  Processing " + fname);
                // Don't export without a document
                if (Root.DocMgr.HasUserDoc == false) {
                    ret = FileHelper.Err("ts_filestatus_export_err");
                    return (ret);
                }
                // Parse suffix
                string suffx = Path.GetExtension(fname);
                if (suffx == null || suffx.Length < 1) {
                    suffx = "";
                }
                // Lowercased so ".CSV" and ".csv" match the same case.
                suffx = suffx.ToLower();
                // Export conents string to write
                string contents = null;
                // Case on type of file
                switch (suffx) {

                case ".csv":
                    ret = ContactsUtil.ExportXls(Root, out contents);
                    break;

                case ".vcf":
                    // vCard export is refused with an error before any file is touched.
                    ret = FileHelper.Err("ts_filestatus_export_err");
                    break;

                default:
                    // Any other or missing suffix gets the same export as .csv.
                    ret = ContactsUtil.ExportXls(Root, out contents);
                    break;

                } // end switch
                // If there's a non-null return, bail
                if (ret != null) {
                    return (ret);
                }
                // Open 'er up
                sw = File.CreateText(fname);
                // If the FS didn't create it...
                if (File.Exists(fname) == true) {
                    // Write the buf
                    sw.Write(contents);
                    sw.Close();
                    // Don't close sw finally clause
                    succ = true;
                    // Open the file
                    UtilIO.ShellOpenFile(fname);
                    return (ret);
                }
                else {
                    // Couldn't create it
                    ret = FileHelper.Err("ts_filestatus_export_err");
                    return (ret);
                }
            }
            catch (Exception ex) {
                Diag.LogException(ex);
                // Couldn't load it
                ret = FileHelper.Err("ts_filestatus_export_err", ex.Message);
                return (ret);
            } // end catch
            finally {   
                // Restore cursor
                Cursor.Current = saved;
                // Close file if we already opened it
                if (sw != null && (!succ)) {
                    sw.Close();
                }
            } // end finally
        } // end ProcessFile

    } // end class ExportContactsFileDialog
} // end namespace Util

/*
 * Lets the user pick a contacts file and imports it into the current user document. ValidFile
 * applies the base check and then rejects empty files with a message. ProcessFile reads the whole
 * file as text and dispatches on its extension, with CSV handled by ContactsUtil.ImportCsv.
 * Failures are logged and returned as an error status Hash instead of being thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Galdero.Util
{
    public class ImportContactsFileDialog : OpenFileDialogEx
    {
        public ImportContactsFileDialog( AppRoot root ) : base( root )
        {
        }

        public ImportContactsFileDialog( AppRoot root, Hash dlgparams ) : base( root, dlgparams )
        {
        }

        // Override me...
        protected override void Defaults()
        {
            // Any exception from the base defaults or the resource lookups is logged and
            // swallowed, so the dialog keeps whatever settings were already applied.
            try
            {
                base.Defaults();
                Dlg.Title   = Root.ResStr( "fts_file_contacts_import_dlg_title" );
                Dlg.Filter  = Root.ResStr( "fts_contacts_import_file_filter" );
            }
            catch(Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        protected override bool ValidFile( string fname )
        {
            try
            {
                if (!base.ValidFile( fname ))   
                    return false;

                FileInfo fi = new FileInfo( fname );
                // A zero-length file is refused with a generic invalid-file message; false is also
                // returned when the base check fails or anything throws.
                if (fi == null || fi.Length < 1L)
                {
                    MessageBoxEx.Show( Root, "fts_invalidfile_generic" );
                    return false;
                }

                return true;
            }
            catch(Exception ex)
            {
                Diag.LogException( ex );
                return false;
            }            
        }

        protected override Hash ProcessFile( string fname )
        {
            StreamReader    sr      = null;
            // The cursor is saved so the finally block can restore it on every exit path,
            // including the early error returns.
            Cursor          cursav  = System.Windows.Forms.Cursor.Current;
            Hash            status  = null;

            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                Diag.LogLine( "Import contacts:  Processing " + fname );

                // If user doesn't have a document yet, can't write anything useful:
                if (!Root.DocMgr.HasUserDoc)
                {
                    status  = FileHelper.Err( "ts_filestatus_import_err" );
                    return status;
                }

                sr = System.IO.File.OpenText( fname );
                // The file is read into a single string; an empty result gives the same error
                // status as a missing user document.
                string data = sr.ReadToEnd();

                if (data == null || data.Length < 1)
                {
                    status  = FileHelper.Err( "ts_filestatus_import_err" );
                    return status;
                }

                // What kind of file is this? 
                string ext = Path.GetExtension( fname );
                // The extension is lowercased before the switch, so "Contacts.CSV" gives ".csv". A
                // file with no extension, or any extension other than .csv, falls through to the
                // generic import error.
                if (ext != null && ext.Length >= 1)
                {
                    ext = ext.ToLower();
                    switch (string.Intern( ext ))
                    {
                    case ".csv":
                        {
                            status = ContactsUtil.ImportCsv( Root, data );
                        }
                        return status;
                    }
                }

                status  = FileHelper.Err( "ts_filestatus_import_err" );
                return status;
                    
            }
            catch(Exception ex)
            {
                Diag.LogException( ex );
                status  = FileHelper.Err( "ts_filestatus_import_err", ex.Message );
                return status;
            }
            finally
            {
                // The reader is closed here so it is released on the early returns and on
                // exceptions alike.
                if (sr != null) sr.Close();
                System.Windows.Forms.Cursor.Current = cursav;
            }
        }
    }
}

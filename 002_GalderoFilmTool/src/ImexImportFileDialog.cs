/*
 * Import dialog for IMEX files. Defaults sets the title and filter from resource strings, and
 * ProcessFile hands the chosen file to ImexUtil.Import under a wait cursor. With no open user
 * document it returns an import error payload instead of importing. Any exception produces the
 * same error, with the exception's message added.
 */
using System;
using System.Windows.Forms;

namespace Galdero.FilmTool
{
    public class ImexImportFileDialog : Galdero.Util.ImportFileDialog
    {
        public ImexImportFileDialog(Galdero.Util.AppRoot root)
            : base(root)
        {
        }
        public ImexImportFileDialog(Galdero.Util.AppRoot root, Galdero.Util.Hash dlgparams)
            : base(root, dlgparams)
        {
        }

        protected override void Defaults()
        {
            try
            {
                // Base defaults are applied first so that the title and filter set here replace
                // them.
                base.Defaults();
                Dlg.Title = Root.ResStr("ft_file_import_imex_title");
                Dlg.Filter = Root.ResStr("ft_file_import_imex_filter");
            }
            catch (System.Exception e)
            {
                Galdero.Util.Diag.LogException(e);
            }
        }

        // Must get called on the main thread so that we don't close the main FilmTool window
        protected override Galdero.Util.Hash ProcessFile(string fname)
        {
            // The previous cursor is saved here and restored in finally on every path, early
            // returns included.
            Cursor c = Cursor.Current;
            Galdero.Util.Hash payload = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Galdero.Util.Diag.LogLine("Import IMEX:  Processing " + fname);
                // Importing needs an open user document to receive the data.
                if (!Root.DocMgr.HasUserDoc)
                {
                    payload = Galdero.Util.FileHelper.Err("ts_filestatus_import_err");
                    return payload;
                }
                payload = ImexUtil.Import(Root, fname);
                return payload;
            }
            catch (System.Exception e)
            {
                Galdero.Util.Diag.LogException(e);
                // The exception message goes into the error payload so it can be shown with the
                // error.
                payload = Galdero.Util.FileHelper.Err("ts_filestatus_import_err", e.Message);
                return payload;
            }
            finally
            {
                Cursor.Current = c;
            }
        }
    }
}

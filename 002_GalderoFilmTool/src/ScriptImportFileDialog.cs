/*
 * Script import dialog that accepts only files with an .rtf extension and picks the importer from
 * the filter the user selected. The filter index chooses ImportFdrRtf or ImportColorCodedRtf. Any
 * other extension, or no open user document, returns an import error payload. The cursor is
 * restored whether the import succeeds, fails or throws.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Galdero.FilmTool
{
    public class ScriptImportFileDialog : Galdero.Util.ImportFileDialog
    {
        public ScriptImportFileDialog(Galdero.Util.AppRoot root)
            : base(root)
        {
        }
        public ScriptImportFileDialog(Galdero.Util.AppRoot root, Galdero.Util.Hash dlgparams)
            : base(root, dlgparams)
        {
        }

        protected override void Defaults()
        {
            try
            {
                // Keeps the base defaults unchanged and only logs any exception they raise.
                base.Defaults();
            }
            catch (System.Exception e)
            {
                Galdero.Util.Diag.LogException(e);
            }
        }

        // Must get called on the main thread so that we don't close the main FilmTool window
        protected override Galdero.Util.Hash ProcessFile(string fname)
        {
            Cursor c = Cursor.Current;
            Galdero.Util.Hash payload = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The filter index the user chose in the dialog decides which importer runs.
                int index = Dlg.FilterIndex;
                Galdero.Util.Diag.LogLine("Import Script:  Processing " + fname);
                if (!Root.DocMgr.HasUserDoc)
                {
                    payload = Galdero.Util.FileHelper.Err("ts_filestatus_import_err");
                    return payload;
                }
                string ext = Path.GetExtension(fname);
                // Lowercased first, so ".RTF" counts as ".rtf".
                if (ext != null && ext.Length >= 1)
                {
                    ext = ext.ToLower();
                    if (ext.Equals(".rtf"))
                    {
                        // For example, "a.rtf" with the index equal to ft_import_fdr_rtf_idx goes
                        // to ImportFdrRtf. An index matching neither constant leaves payload null,
                        // and that null is returned.
                        switch (index)
                        {
                            case str_ft_dlg.ft_import_fdr_rtf_idx: payload = ScriptImport.Script.ImportFdrRtf(Root, fname); break;
                            case str_ft_dlg.ft_import_color_coded_rtf: payload = ScriptImport.Script.ImportColorCodedRtf(Root, fname); break;
                        }
                        return payload;
                    }
                }
                // Files without an .rtf extension, including files with no extension at all, end
                // here as an import error.
                payload = Galdero.Util.FileHelper.Err("ts_filestatus_import_err");
                return payload;
            }
            catch (System.Exception e)
            {
                Galdero.Util.Diag.LogException(e);
                // The exception message goes into the error payload so it can be shown with the
                // error.
                payload = Galdero.Util.FileHelper.Err("ts_filestatus_import_err",e.Message);
                return payload;
            }
            finally
            {
                // Restores the cursor saved before the import on every path.
                Cursor.Current = c;
            }
        }
    }
}

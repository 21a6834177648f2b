/*
 * Open dialog that accepts a file only when the base check passes and its extension is one this
 * tool loads. An accepted file's path goes to LoadHelper.LoadWithErrDialog, which loads it, and
 * the returned Hash is the dialog's result. A rejected extension shows the
 * "fts_file_require_bfs_extension" message and stops the open.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Galdero.FilmTool
{
    public class FTOpenFileDialog : Galdero.Util.OpenFileDialogEx
    {
        public FTOpenFileDialog(Galdero.Util.AppRoot root)
            : base(root)
        {
        }
        public FTOpenFileDialog(Galdero.Util.AppRoot root, Galdero.Util.Hash dlgparams)
            : base(root, dlgparams)
        {
        }

        protected bool ValidFileExtension(string fname)
        {
            try
            {
                if (fname == null || fname.Length < 1) return false;
                // Lowercased first, so "A.BFS" and "a.bfs" are treated alike.
                fname = fname.ToLower();
                // Matched on the full suffix, because Path.GetExtension would return only ".gz"
                // for "a.xml.gz".
                if(fname.EndsWith(".xml.gz")) return true;

                string ext = Path.GetExtension(fname);
                // A name with no extension is refused.
                if (ext == null || ext.Length < 1) return false;
                if (ext.Equals(".bfs")) return true;
                // Any extension ending in "fs" or "ft" passes; for example ".xyzft" is accepted.
                if (ext.EndsWith("fs")) return true;
                if (ext.EndsWith("ft")) return true;

                // Listed document and spreadsheet types are refused. Every other extension,
                // including unknown ones, falls through and is accepted.
                switch (ext)
                {
                    case ".csv":
                    case ".rtf":
                    case ".doc":
                    case ".html":
                    case ".htm":
                    case ".pdf":
                    case ".fdr":
                    case ".mms":
                    case ".xls":
                        return false;
                }
                return true;
            }
            catch (System.Exception e)
            {
                // Any exception during the check counts as an invalid name.
                Galdero.Util.Diag.LogException(e);
                return false;
            }
        }

        protected override bool ValidFile(string fname)
        {
            try
            {
                if (!base.ValidFile(fname)) return false;
                if (!ValidFileExtension(fname))
                {
                    Galdero.Util.MessageBoxEx.Show(Root, "fts_file_require_bfs_extension");
                    return false;
                }
                return true;
            }
            catch (System.Exception e)
            {
                Galdero.Util.Diag.LogException(e);
                return false;
            }
        }

        protected override Galdero.Util.Hash ProcessFile(string abs_fname)
        {
            return Galdero.Util.LoadHelper.LoadWithErrDialog(Root, abs_fname, true);
        }
    }
}

using System.Windows.Forms;

namespace Galdero.FilmTool
{
    public class FTExportFileDialog : Galdero.Util.ExportFileDialog
    {
        public FTExportFileDialog(Galdero.Util.AppRoot root)
            : base(root)
        { 
        }
        public FTExportFileDialog(Galdero.Util.AppRoot root, Galdero.Util.Hash dlgparams)
            : base(root,dlgparams)
        { 
        }
        protected override bool ValidFile(string fname)
        {
            // Adds no checks beyond the base class.
            if(!base.ValidFile(fname)) return false;
            return true;
        }

        // Must get called on the main thread so that we don't close the main FilmTool window
        protected override Galdero.Util.Hash ProcessFile(string fname)
        {
            // Always returns null; this dialog does no processing of its own.
            return null;
        }
    }
}

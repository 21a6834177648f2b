/*
 * Save dialog that keeps the base file-name check unchanged. Once a name is chosen, it passes the
 * absolute path to SaveHelper.SaveWithErrDialog, whose returned Hash becomes the dialog's result.
 */
using System.Windows.Forms;

namespace Galdero.FilmTool
{
    public class FTSaveFileDialog : Galdero.Util.SaveFileDialogEx
    {
        public FTSaveFileDialog(Galdero.Util.AppRoot root)
            : base(root)
        {
        }
        public FTSaveFileDialog(Galdero.Util.AppRoot root, Galdero.Util.Hash dlgparams)
            : base(root, dlgparams)
        {
        }

        protected override bool ValidFile(string fname)
        {
            if(!base.ValidFile(fname)) return false;
            return true;
        }

        protected override Galdero.Util.Hash ProcessFile(string abs_fname)
        {
            return Galdero.Util.SaveHelper.SaveWithErrDialog(Root, abs_fname, true);
        }
    }
}

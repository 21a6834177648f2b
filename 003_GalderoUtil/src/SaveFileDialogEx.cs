/*
 * Save dialog that pre-fills the file name from the current document, keeping the base default
 * when FileNameFromDoc is null or empty.
 */
using System.Windows.Forms;

namespace Galdero.Util
{
    public abstract class SaveFileDialogEx : SaveFileBaseDialog
    {
        public SaveFileDialogEx( AppRoot root ) : base( root )
        {}

        public SaveFileDialogEx( AppRoot root, Hash dlgparams ) : base( root, dlgparams )
        {}

        // Override me...
        protected override void Defaults()
        {
            base.Defaults();
            
            string fn = FileNameFromDoc;
            if (fn == null || fn.Length < 1)
            {
                return;
            }

            Dlg.FileName = fn;
        }
    }
}

using System.Windows.Forms;

namespace Galdero.Util
{
    /// <summary>
    /// Open dialog base; subclasses process the chosen file.
    /// </summary>
    public abstract class OpenFileDialogEx : FileDialogHelper
    {
        public OpenFileDialogEx( AppRoot root ) : base( root )
        {}

        public OpenFileDialogEx( AppRoot root, Hash dlgparams ) : base( root, dlgparams )
        {}

        protected override void CreateDialog()
        {
            Dlg = new OpenFileDialog();
            DlgMode = Mode.Open;
        }
    }
}

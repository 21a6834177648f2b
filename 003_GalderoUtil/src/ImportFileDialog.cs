/*
 * Generic import open dialog: after the base defaults, it sets a localized title and file-type
 * filter. The class is abstract, so a subclass supplies the rest.
 */
using System.Windows.Forms;

namespace Galdero.Util
{
    public abstract class ImportFileDialog : OpenFileDialogEx
    {
        public ImportFileDialog( AppRoot root ) : base( root )
        {}

        public ImportFileDialog( AppRoot root, Hash dlgparams ) : base( root, dlgparams )
        {}

        // Override me...
        protected override void Defaults()
        {
            base.Defaults();
            
            Dlg.Title   = Root.ResStr( "fts_fileimport_dlg_title" );
            Dlg.Filter  = Root.ResStr( "fts_import_file_filter" );
        }
    }
}

/*
 * Export save dialog: after the base defaults run, it sets a localized title and file-type filter.
 * The class is abstract, so a subclass supplies the rest.
 */
using System.Windows.Forms;

namespace Galdero.Util
{
    public abstract class ExportFileDialog : SaveFileBaseDialog
    {
        public ExportFileDialog( AppRoot root ) : base( root )
        {}

        public ExportFileDialog( AppRoot root, Hash dlgparams ) : base( root, dlgparams )
        {}

        // Override me...
        protected override void Defaults()
        {
            base.Defaults();            
            Dlg.Title   = Root.ResStr( "fts_fileexport_dlg_title" );
            Dlg.Filter  = Root.ResStr( "fts_export_file_filter" );
        }
    }
}

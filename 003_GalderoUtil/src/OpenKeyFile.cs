using System;

namespace Galdero.Util
{
    /// <summary>
    /// Open dialog for a registration key file; the chosen file's text is kept in KeyBuf for the
    /// caller to validate.
    /// </summary>
    public class OpenKeyFile : OpenFileDialogEx
    {
        public OpenKeyFile( AppRoot root ) : base( root )
        {}

        protected override void Defaults()
        {
            try
            {
                base.Defaults();
                Dlg.Title   = Root.ResStr( str_app.ts_reg_keyfile_open_title );
                Dlg.Filter  = Root.ResStr( str_app.ts_reg_keyfile_filter );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
            }
        }

        /// <summary>
        /// A file with no text gives the load error status and leaves KeyBuf null.
        /// </summary>
        protected override Hash ProcessFile( string fname )
        {
            try
            {
                KeyBuf = null;
                string buf = UtilIO.ReadTextFile( fname );
                if (buf == null || buf.Length < 1)
                    return FileHelper.Err( "ts_filestatus_load_err" );
                KeyBuf = buf;
                return null;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return FileHelper.Err( "ts_filestatus_load_err", ex.Message );
            }
        }

        public string KeyBuf = null;
    }
}

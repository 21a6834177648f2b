namespace Galdero.Util
{
  /// <summary>
  /// Status bar resource strings used in file operations.
  /// </summary>
  public class str_file_status
  {
    /// <summary>
    /// saving file
    /// </summary>
    public const string	ts_filestatus_saving		    = "ts_filestatus_saving";
    /// <summary>
    /// loading file
    /// </summary>
    public const string	ts_filestatus_loading		    = "ts_filestatus_loading";
    /// <summary>
    /// error saving file message
    /// </summary>
    public const string	ts_filestatus_save_err		    = "ts_filestatus_save_err";
    /// <summary>
    /// error loading file message
    /// </summary>
    public const string	ts_filestatus_load_err		    = "ts_filestatus_load_err";
    /// <summary>
    /// error importing message
    /// </summary>
    public const string	ts_filestatus_import_err	    = "ts_filestatus_import_err";
    /// <summary>
    /// error exporting message
    /// </summary>
    public const string	ts_filestatus_export_err	    = "ts_filestatus_export_err";
    /// <summary>
    /// error because nothing to export
    /// </summary>
    public const string	ts_filestatus_export_nodata	    = "ts_filestatus_export_nodata";
    /// <summary>
    /// system use error message
    /// </summary>
    public const string	ts_filestatus_sysmsg		    = "ts_filestatus_sysmsg";
    /// <summary>
    /// file error constant
    /// </summary>
    public const string	ts_filestatus_file_err		    = "ts_filestatus_file_err";
    
    /// <summary>
    /// document constant
    /// </summary>
    public const string	ts_document			    = "ts_document";
    /// <summary>
    /// save
    /// </summary>
    public const string ts_filesave_ync_formatspec          = "ts_filesave_ync_formatspec";
    /// <summary>
    /// save
    /// </summary>
    public const string ts_filesave_ync                     = "ts_filesave_ync";
    /// <summary>
    /// unknown error constant
    /// </summary>
    public const string	ts_filestatus_unknown_err	    = "ts_filestatus_unknown_err";
    /// <summary>
    /// invalid file
    /// </summary>
    public const string	fts_invalidfile_generic	    = "fts_invalidfile_generic";
    /// <summary>
    /// file doesn't exist
    /// </summary>
    public const string	fts_file_dne	    = "fts_file_dne";
    /// <summary>
    /// XML parsing error
    /// </summary>
    public const string	fts_xml_parse_err   = "fts_xml_parse_err";

    /// <summary>
    /// The protected constructor blocks direct instances of this constants-only class.
    /// </summary>
    protected str_file_status()
    {
    }
  }
}

namespace Galdero.Util
{
  /// <summary>
  /// Resource strings for dialogs
  /// </summary>
  public class str_dlg
  {
    /// <summary>OK button text</summary>
    public const string	fts_btn_ok			= "fts_btn_ok";
    /// <summary>open button text</summary>
    public const string	fts_btn_open			= "fts_btn_open";
    /// <summary>cancel button text</summary>
    public const string fts_btn_cancel			= "fts_btn_cancel";
    /// <summary>apply button text</summary>
    public const string	fts_btn_apply			= "fts_btn_apply";
    /// <summary>create new button text</summary>
    public const string	fts_btn_createnew		= "fts_btn_createnew";
    /// <summary>update button text</summary>
    public const string	fts_btn_update			= "fts_btn_update";
    /// <summary>close button text</summary>
    public const string	fts_btn_close			= "fts_btn_close";
    
    /// <summary>diagnostics button text</summary>
    public const string fts_btn_diag			= "fts_btn_diag";
    
    /// <summary>Generic error dialog title</summary>
    public const string	fts_err_dlg_title		= "fts_err_dlg_title";

    /// <summary>Open file dialog caption</summary>
    public const string	fts_fileopen_dlg_title		= "fts_fileopen_dlg_title";
    /// <summary>Save as file dialog caption</summary>
    public const string	fts_filesaveas_dlg_title	= "fts_filesaveas_dlg_title";
    /// <summary>Import file dialog caption</summary>
    public const string	fts_fileimport_dlg_title	= "fts_fileimport_dlg_title";
    /// <summary>Export file dialog caption</summary>
    public const string	fts_fileexport_dlg_title	= "fts_fileexport_dlg_title";
    /// <summary>Export file dialog caption</summary>
    public const string	fts_file_xls_export_dlg_title	= "fts_file_xls_export_dlg_title";
    
    /// <summary>Import contacts dialog caption</summary>
    public const string	fts_file_contacts_import_dlg_title	= "fts_file_contacts_import_dlg_title";
    /// <summary>Import contacts file dialog filter</summary>
    public const string	fts_contacts_import_file_filter = "fts_contacts_import_file_filter";

    /// <summary>Export contacts dialog caption</summary>
    public const string	fts_file_contacts_export_dlg_title	= "fts_file_contacts_export_dlg_title";
    /// <summary>Export contacts file dialog filter</summary>
    public const string	fts_contacts_export_file_filter = "fts_contacts_export_file_filter";

    /// <summary>Export report dialog caption</summary>
    public const string	fts_report_export_dlg_title     = "fts_report_export_dlg_title";
    /// <summary>Export report dialog filter</summary>
    public const string fts_export_pdf_filter           = "fts_export_pdf_filter";
    /// <summary>Export report dialog filter</summary>
    public const string fts_export_html_filter          = "fts_export_html_filter";
    /// <summary>Export report dialog filter</summary>
    public const string fts_export_xls_filter           = "fts_export_xls_filter";
    /// <summary>Export report dialog filter</summary>
    public const string fts_export_rtf_filter           = "fts_export_rtf_filter";

    /// <summary>file dialog file filter</summary>
    public const string	fts_default_file_filter		= "fts_default_file_filter";
    /// <summary>file export filter</summary>
    public const string	fts_export_file_filter		= "fts_export_file_filter";
    
    /// <summary>
    /// These two label keys have no summary; their values equal their names, like the other
    /// resource keys here.
    /// </summary>
    public const string	fts_label_name                  = "fts_label_name";
    public const string fts_label_value                 = "fts_label_value";

    // NEW DETAIL DIALOGS STYLE
    /// <summary>edit caption</summary>
    public const string	fts_caption_edit                = "fts_caption_edit";
    /// <summary>new caption</summary>
    public const string	fts_caption_new                 = "fts_caption_new";
    /// <summary>file dialog file filter</summary>
    public const string	fts_import_file_filter          = "fts_import_file_filter";

    /// <summary>
    /// The protected constructor blocks direct instances of this constants-only class.
    /// </summary>
    protected str_dlg()
    {
    }
  }
}

namespace Galdero.Util
{
  /// <summary>
  /// Resource keys used to goven the look and feel of the report UI.
  /// </summary>
  public class str_report_ui
  {
    /// <summary>Default path to look for report data files.</summary>
    public const string	fts_report_default_path                 = @".\Reports\";
    /// <summary>
    /// options tab label
    /// </summary>
    public const string	fts_report_tab_label_options	        = "fts_report_tab_label_options";
    /// <summary>
    /// print preview tab label
    /// </summary>
    public const string	fts_report_tab_label_printview	        = "fts_report_tab_label_printview";
    /// <summary>
    /// design tab label
    /// </summary>
    public const string	fts_report_tab_label_design	        = "fts_report_tab_label_design";

    /// <summary>fallback</summary>
    public const string	fts_report_displayfallback              = "fts_report_displayfallback";
    
    /// <summary>
    /// Add item report
    /// </summary>
    public const string	fts_report_addnew                       = "fts_report_addnew";
    
    /// <summary>
    /// modify report
    /// </summary>
    public const string	fts_report_modify                       = "fts_report_modify";
    
    /// <summary>
    /// cut report
    /// </summary>
    public const string	fts_report_cut                          = "fts_report_cut";
    
    /// <summary>
    /// copy report
    /// </summary>
    public const string	fts_report_copy                         = "fts_report_copy";
    
    /// <summary>
    /// paste report
    /// </summary>
    public const string	fts_report_paste                        = "fts_report_paste";
    
    /// <summary>
    /// delete report
    /// </summary>
    public const string	fts_report_delete                       = "fts_report_delete";

    /// <summary>
    /// refresh report bitmap key
    /// </summary>
    public const string	ft_report_refresh_bmp		        = "report_refresh.bmp";
    /// <summary>
    /// export report to PDF bitmap key
    /// </summary>
    public const string	ft_report_pdf_export_bmp	        = "report_pdf_export.bmp";
    /// <summary>
    /// export report to HTML bitmap key
    /// </summary>
    public const string	ft_report_html_export_bmp	        = "report_html_export.bmp";
    /// <summary>
    /// export report to Excel 2003 bitmap key
    /// </summary>
    public const string	ft_report_xls_export_bmp	        = "report_xls_export.bmp";
    /// <summary>
    /// export report to Rich Text Format bitmap key
    /// </summary>
    public const string	ft_report_rtf_export_bmp	        = "report_rtf_export.bmp";
    
    /// <summary>
    /// common description for all reports
    /// </summary>
    public const string _description                            = "_description";

    /// <summary>
    /// The protected constructor keeps this class from being instantiated directly.
    /// </summary>
    protected str_report_ui()
    {
    }
  };

  /// <summary>
  /// Strings used for displaying builtin reports.
  /// </summary>
  public class str_builtin_reports
  {
    /// <summary>
    /// page number
    /// </summary>
    public const string fts_rpx_label_page			= "fts_rpx_label_page";
    /// <summary>
    /// report created
    /// </summary>
    public const string fts_rpx_label_repcreated		= "fts_rpx_label_repcreated";
  }
}

/*
 * String constants naming the fields of the version 10 breakdown sheet table, so that code can
 * refer to its columns without retyping the keys. The protected constructor blocks direct
 * instantiation but still allows subclasses.
 */
using Galdero.Util;

namespace Galdero.FilmTool.Schemas {
  public class str_bdsheet {
    public const string sheet_id                     = "ft_bdsheet_10_sheet_id";
    public const string int_ext                      = "ft_bdsheet_10_int_ext";
    public const string sheetset                     = "ft_bdsheet_10_set";
    public const string day_night                    = "ft_bdsheet_10_day_night";
    public const string scenes                       = "ft_bdsheet_10_scenes";
    public const string synopsis                     = "ft_bdsheet_10_synopsis";
    public const string script_page                  = "ft_bdsheet_10_script_page";
    public const string sequence                     = "ft_bdsheet_10_sequence";
    public const string script_day                   = "ft_bdsheet_10_script_day";
    public const string pages                        = "ft_bdsheet_10_pages";
    public const string eighths_pages                = "ft_bdsheet_10_pages_eighths";
    /// <summary>
    /// This key uses a guid_ prefix instead of the ft_ prefix shared by the other fields of the
    /// table.
    /// </summary>
    public const string guid_location                = "guid_bdsheet_10_location";
    public const string rel_itembag                  = "ft_bdsheet_10_list_sheet_10_itembag";
    public const string ft_bdsheet_10_Id             = "ft_bdsheet_10_Id";
    /// <summary>
    /// The two calc_ keys keep the same table prefix with a calc segment inserted after it.
    /// </summary>
    public const string calc_pagecount_display       = "ft_bdsheet_10_calc_pagecount_display";
    public const string calc_cast_id_list            = "ft_bdsheet_10_calc_cast_id_list_display";

    protected str_bdsheet() {
    }
  }
}

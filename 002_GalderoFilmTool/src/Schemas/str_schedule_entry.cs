/*
 * String constants naming the fields of the version 10 schedule entry table. As with the breakdown
 * sheet keys, the attached item key uses a guid_ prefix, and only subclasses can construct the
 * class.
 */
using Galdero.Util;

namespace Galdero.FilmTool.Schemas {
  public class str_schedule_entry {
    public const string index                        = "ft_schedule_entry_10_index";
    public const string guid_attached_item           = "guid_schedule_entry_10_attached_item";
    public const string current_date                 = "ft_schedule_entry_10_current_date";
    public const string current_shoot_day_num        = "ft_schedule_entry_10_current_shoot_day_num";
    public const string running_total_pgs            = "ft_schedule_entry_10_running_total_pgs";
    public const string running_total_pgs_eighths    = "ft_schedule_entry_10_running_total_pgs_eighths";
    public const string calc_running_total_pgs_display = "ft_schedule_entry_10_calc_running_total_pgs_display";

    protected str_schedule_entry() {
    }
  }
}

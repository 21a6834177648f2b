/*
 * Defines string constants whose values equal their own field names. They fall into schedule
 * edits, a report test, breakdown and cm updates, view activation and script import.
 */
namespace Galdero.FilmTool
{
  /// <summary>
  /// Unlike the schema classes, this class declares no protected constructor, so the compiler
  /// supplies a public one and instances can be created. Every member is still a const reached
  /// through the type name.
  /// </summary>
  public class str_ftui_cmd
  {
    public const string ft_schedule_newdaybreak = "ft_schedule_newdaybreak";
    public const string ft_schedule_newbanner = "ft_schedule_newbanner";
    public const string ft_schedule_move_entry_up = "ft_schedule_move_entry_up";
    public const string ft_schedule_move_entry_down = "ft_schedule_move_entry_down";
    public const string ft_schedule_move_entry_prev_day = "ft_schedule_move_entry_prev_day";
    public const string ft_schedule_move_entry_next_day = "ft_schedule_move_entry_next_day";
    public const string ft_schedule_move_entry_start = "ft_schedule_move_entry_start";
    public const string ft_schedule_move_entry_end = "ft_schedule_move_entry_end";
    public const string ft_schedule_rotate = "ft_schedule_rotate";
    public const string ft_report_test = "ft_report_test";

    /// <summary>
    /// Each value here is unique within the class, so no two commands share the same string.
    /// </summary>
    public const string ft_bd_update_categories = "ft_bd_update_categories";

    public const string ft_cm_update_explorer_newitem = "ft_cm_update_explorer_newitem";
    public const string ft_cm_update_sheet_newitem = "ft_cm_update_sheet_newitem";
    public const string ft_cm_update_sheet_items = "ft_cm_update_sheet_items";

    public const string ft_activate_showinfo = "ft_activate_showinfo";
    public const string ft_activate_schedule = "ft_activate_schedule";
    public const string ft_activate_bdsheet = "ft_activate_bdsheet";
    public const string ft_activate_bdi = "ft_activate_bdi";
    public const string ft_script_import = "ft_script_import";
  }
}

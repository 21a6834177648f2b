/*
 * Groups named string constants into small holder classes, one per area of the program: jobs, menu
 * commands, report options and categories, report and schedule dialogs, board and dod settings,
 * sheet fields, show information, status lines, file checks, tabs and toolbars. Nearly every value
 * spells out its own field name, so code can refer to a string through an identifier the compiler
 * checks, while the text actually compared or stored is the literal shown. The few values that
 * differ from their names are noted where they occur. No class holds instance state or runs logic,
 * and most hide their constructor with protected access. One class adds two parallel arrays that
 * pair default keys with default values by position.
 */
using System.Runtime.Serialization.Formatters.Binary;
using Galdero.Util;

namespace Galdero.FilmTool
{
	/// <summary>
	/// One constant per job, from fts_alljobs to fts_clearances. Const members are implicitly
	/// static, so callers read them as str_ft_jobs.fts_actor without creating an instance.
	/// </summary>
	public class str_ft_jobs
	{
		/// <summary>
		/// A const value is copied into every assembly that uses it when that assembly is built.
		/// Editing a string here therefore reaches callers only after they are recompiled, and it
		/// also changes the text those callers compare or store under that field.
		/// </summary>
		public const string fts_alljobs = "fts_alljobs"; 
		public const string fts_actor = "fts_actor"; 
		public const string fts_extra = "fts_extra"; 
		public const string fts_stunt_tech = "fts_stunt_tech"; 
		public const string fts_writer = "fts_writer"; 
		public const string fts_director = "fts_director"; 
		public const string fts_director_unit2 = "fts_director_unit2"; 
		/// <summary>
		/// The four producer entries differ only by the trailing digit, and that digit is part of
		/// each value. They are four distinct strings, not one entry with a number attached.
		/// </summary>
		public const string fts_producer1 = "fts_producer1"; 
		public const string fts_producer2 = "fts_producer2"; 
		public const string fts_producer3 = "fts_producer3"; 
		public const string fts_producer4 = "fts_producer4"; 
		public const string fts_prodsupe = "fts_prodsupe"; 
		public const string fts_upm = "fts_upm"; 
		public const string fts_1stAD = "fts_1stAD"; 
		/// <summary>
		/// fts_2ndAD_2 is a separate string from fts_2ndAD, so the two compare unequal and act as
		/// two independent entries.
		/// </summary>
		public const string fts_2ndAD = "fts_2ndAD"; 
		public const string fts_2ndAD_2 = "fts_2ndAD_2"; 
		public const string fts_ad_additional = "fts_ad_additional"; 
		public const string fts_ad_union_trainee = "fts_ad_union_trainee"; 
		public const string fts_scriptsupe = "fts_scriptsupe"; 
		public const string fts_locmgr = "fts_locmgr"; 
		public const string fts_asst_locmgr = "fts_asst_locmgr"; 
		public const string fts_coordinator = "fts_coordinator"; 
		public const string fts_stunt_coord = "fts_stunt_coord"; 
		public const string fts_animal_coord = "fts_animal_coord"; 
		public const string fts_keypa = "fts_keypa"; 
		public const string fts_pa = "fts_pa"; 
		public const string fts_craftservice = "fts_craftservice"; 
		public const string fts_dop = "fts_dop"; 
		public const string fts_1stAC = "fts_1stAC"; 
		public const string fts_2ndAC = "fts_2ndAC"; 
		public const string fts_loader = "fts_loader"; 
		public const string fts_cam_tech = "fts_cam_tech"; 
		public const string fts_cam_vidasst = "fts_cam_vidasst"; 
		/// <summary>
		/// Unlike its neighbours, this value is "fts_cam_trainee", not the field name. Anything
		/// that matches on text must use that shorter string, and renaming the field leaves the
		/// value unchanged.
		/// </summary>
		public const string fts_cam_union_trainee = "fts_cam_trainee"; 
		public const string fts_proddesign = "fts_proddesign"; 
		public const string fts_proddesign_asst = "fts_proddesign_asst"; 
		public const string fts_artdirector = "fts_artdirector"; 
		public const string fts_artdir_asst = "fts_artdir_asst"; 
		public const string fts_costuming = "fts_costuming"; 
		public const string fts_costume_asst = "fts_costume_asst"; 
		public const string fts_makeup = "fts_makeup"; 
		public const string fts_makeup_asst = "fts_makeup_asst"; 
		public const string fts_hair = "fts_hair"; 
		public const string fts_hair_asst = "fts_hair_asst"; 
		public const string fts_fx_supe = "fts_fx_supe"; 
		public const string fts_fx_coord = "fts_fx_coord"; 
		public const string fts_painter = "fts_painter"; 
		public const string fts_propasst = "fts_propasst"; 
		public const string fts_gaffer = "fts_gaffer"; 
		public const string fts_bestboy = "fts_bestboy"; 
		public const string fts_electrician = "fts_electrician"; 
		public const string fts_gen_op = "fts_gen_op"; 
		public const string fts_keygrip = "fts_keygrip"; 
		public const string fts_grip = "fts_grip"; 
		public const string fts_construction = "fts_construction"; 
		public const string fts_sound_mixer = "fts_sound_mixer"; 
		public const string fts_sound_boom = "fts_sound_boom"; 
		public const string fts_sound_asst = "fts_sound_asst"; 
		/// <summary>
		/// The uncategorised entry sits in the middle of the list rather than at the end. Order
		/// here carries no meaning to the compiler; only the value of each string matters.
		/// </summary>
		public const string fts_other_uncat = "fts_other_uncat"; 
		public const string fts_casting_director = "fts_casting_director"; 
		public const string fts_location_contact = "fts_location_contact"; 
		public const string fts_safety_sup = "fts_safety_sup"; 
		public const string fts_vendor = "fts_vendor"; 
		public const string fts_investor = "fts_investor"; 
		public const string fts_acct = "fts_acct"; 
		public const string fts_attorney = "fts_attorney"; 
		public const string fts_publicist = "fts_publicist"; 
		public const string fts_catering = "fts_catering"; 
		public const string fts_editor = "fts_editor"; 
		public const string fts_asst_editor = "fts_asst_editor"; 
		public const string fts_audio_post = "fts_audio_post"; 
		public const string fts_sound_design = "fts_sound_design"; 
		public const string fts_composer = "fts_composer"; 
		public const string fts_musician = "fts_musician"; 
		public const string fts_clearances = "fts_clearances"; 

		/// <summary>
		/// Protected access stops new str_ft_jobs() from outside the class while still letting a
		/// type derive from it. A derived type can then use these constants without qualifying them
		/// by class name.
		/// </summary>
		protected str_ft_jobs()
		{
		}
	}

	/// <summary>
	/// Constants for menu commands. Many commands have a companion entry ending in _sc or
	/// _shortcut, kept as a separate string with the same stem. The suffix differs between groups,
	/// so callers must use the exact spelling written here.
	/// </summary>
	public class str_ft_menus
	{
		public const string fts_menu_new_item = "fts_menu_new_item"; 
		public const string fts_menu_new_showinfo = "fts_menu_new_showinfo"; 
		public const string fts_menu_new_showinfo_sc = "fts_menu_new_showinfo_sc"; 
		public const string fts_menu_new_schedule = "fts_menu_new_schedule"; 
		public const string fts_menu_new_schedule_sc = "fts_menu_new_schedule_sc"; 
		public const string fts_menu_new_bdsheet = "fts_menu_new_bdsheet"; 
		public const string fts_menu_new_bdsheet_sc = "fts_menu_new_bdsheet_sc"; 
		public const string fts_menu_new_location = "fts_menu_new_location"; 
		public const string fts_menu_new_location_sc = "fts_menu_new_location_sc"; 
		/// <summary>
		/// The fts_menu_new_bdi_ prefix is shared by the entries that follow, one per item kind,
		/// ending with custom and bdcat. The grouping exists only in the spelling; nothing in the
		/// code ties these fields together.
		/// </summary>
		public const string fts_menu_new_bdi = "fts_menu_new_bdi"; 
		public const string fts_menu_new_bdi_cast = "fts_menu_new_bdi_cast"; 
		public const string fts_menu_new_bdi_extras = "fts_menu_new_bdi_extras"; 
		public const string fts_menu_new_bdi_prop = "fts_menu_new_bdi_prop"; 
		/// <summary>
		/// The field name is plural but the value is "fts_menu_new_bdi_vehicle", singular. This
		/// matches the stem of fts_menu_new_bdi_vehicle_shortcut below, so text matching goes by
		/// the singular form.
		/// </summary>
		public const string fts_menu_new_bdi_vehicles = "fts_menu_new_bdi_vehicle"; 
		public const string fts_menu_new_bdi_stunt = "fts_menu_new_bdi_stunt"; 
		public const string fts_menu_new_bdi_fx = "fts_menu_new_bdi_fx"; 
		public const string fts_menu_new_bdi_costume = "fts_menu_new_bdi_costume"; 
		public const string fts_menu_new_bdi_makeup = "fts_menu_new_bdi_makeup"; 
		public const string fts_menu_new_bdi_animal = "fts_menu_new_bdi_animal"; 
		public const string fts_menu_new_bdi_music = "fts_menu_new_bdi_music"; 
		public const string fts_menu_new_bdi_sound = "fts_menu_new_bdi_sound"; 
		public const string fts_menu_new_bdi_setdressing = "fts_menu_new_bdi_setdressing"; 
		public const string fts_menu_new_bdi_greenery = "fts_menu_new_bdi_greenery"; 
		public const string fts_menu_new_bdi_specialequip = "fts_menu_new_bdi_specialequip"; 
		public const string fts_menu_new_bdi_security = "fts_menu_new_bdi_security"; 
		public const string fts_menu_new_bdi_labor = "fts_menu_new_bdi_labor"; 
		public const string fts_menu_new_bdi_shot = "fts_menu_new_bdi_shot"; 
		public const string fts_menu_new_bdi_opticalfx = "fts_menu_new_bdi_opticalfx"; 
		public const string fts_menu_new_bdi_mechfx = "fts_menu_new_bdi_mechfx"; 
		public const string fts_menu_new_bdi_compfx = "fts_menu_new_bdi_compfx"; 
		public const string fts_menu_new_bdi_misc = "fts_menu_new_bdi_misc"; 
		public const string fts_menu_new_bdi_notes = "fts_menu_new_bdi_notes"; 
		public const string fts_menu_new_bdi_uncategorized = "fts_menu_new_bdi_uncategorized"; 
		public const string fts_menu_new_bdi_custom = "fts_menu_new_bdi_custom"; 
		public const string fts_menu_new_bdi_bdcat = "fts_menu_new_bdi_bdcat"; 
		public const string fts_menu_bd_categories = "fts_menu_bd_categories"; 
		public const string fts_menu_import_script = "fts_menu_import_script"; 
		public const string fts_menu_import_imex = "fts_menu_import_imex"; 
		public const string fts_menu_viewshowinfo = "fts_menu_viewshowinfo"; 
		public const string fts_menu_viewshowinfo_sc = "fts_menu_viewshowinfo_sc"; 
		public const string fts_menu_viewschedules = "fts_menu_viewschedules"; 
		public const string fts_menu_viewschedules_sc = "fts_menu_viewschedules_sc"; 
		public const string fts_menu_viewsheets = "fts_menu_viewsheets"; 
		public const string fts_menu_viewsheets_sc = "fts_menu_viewsheets_sc"; 
		public const string fts_menu_viewlocations = "fts_menu_viewlocations"; 
		public const string fts_menu_viewlocations_sc = "fts_menu_viewlocations_sc"; 
		public const string fts_menu_viewbdis = "fts_menu_viewbdis"; 
		public const string fts_menu_viewbdis_sc = "fts_menu_viewbdis_sc"; 
		/// <summary>
		/// Schedule menu entries. Each of the six short suffixes, meu through mee, has a matching
		/// _sc entry further down with the same stem.
		/// </summary>
		public const string fts_menu_schedule = "fts_menu_schedule"; 
		public const string fts_menu_schedule_newdaybreak = "fts_menu_schedule_newdaybreak"; 
		public const string fts_menu_schedule_newbanner = "fts_menu_schedule_newbanner"; 
		public const string fts_menu_schedule_meu = "fts_menu_schedule_meu"; 
		public const string fts_menu_schedule_med = "fts_menu_schedule_med"; 
		public const string fts_menu_schedule_mepd = "fts_menu_schedule_mepd"; 
		public const string fts_menu_schedule_mend = "fts_menu_schedule_mend"; 
		public const string fts_menu_schedule_mes = "fts_menu_schedule_mes"; 
		public const string fts_menu_schedule_mee = "fts_menu_schedule_mee"; 
		/// <summary>
		/// Seven _shortcut companions: five for new-item commands (cast, extras, prop, vehicle,
		/// uncat) and two for the schedule inserts. The schedule entries after them use _sc
		/// instead, so no single suffix rule covers the whole class.
		/// </summary>
		public const string fts_menu_new_bdi_cast_shortcut = "fts_menu_new_bdi_cast_shortcut"; 
		public const string fts_menu_new_bdi_extras_shortcut = "fts_menu_new_bdi_extras_shortcut"; 
		public const string fts_menu_new_bdi_prop_shortcut = "fts_menu_new_bdi_prop_shortcut"; 
		public const string fts_menu_new_bdi_vehicle_shortcut = "fts_menu_new_bdi_vehicle_shortcut"; 
		public const string fts_menu_new_bdi_uncat_shortcut = "fts_menu_new_bdi_uncat_shortcut"; 
		public const string fts_menu_schedule_newdaybreak_shortcut = "fts_menu_schedule_newdaybreak_shortcut"; 
		public const string fts_menu_schedule_newbanner_shortcut = "fts_menu_schedule_newbanner_shortcut"; 
		public const string fts_menu_schedule_meu_sc = "fts_menu_schedule_meu_sc"; 
		public const string fts_menu_schedule_med_sc = "fts_menu_schedule_med_sc"; 
		public const string fts_menu_schedule_mepd_sc = "fts_menu_schedule_mepd_sc"; 
		public const string fts_menu_schedule_mend_sc = "fts_menu_schedule_mend_sc"; 
		public const string fts_menu_schedule_mes_sc = "fts_menu_schedule_mes_sc"; 
		public const string fts_menu_schedule_mee_sc = "fts_menu_schedule_mee_sc"; 

		/// <summary>
		/// Same protected constructor pattern as str_ft_jobs: derivation is allowed, but direct
		/// instantiation from outside is not.
		/// </summary>
		protected str_ft_menus()
		{
		}
	}

	/// <summary>
	/// Option names written as bare words without the fts_ prefix used elsewhere, each value again
	/// equal to its name. Blank lines split them into three groups: text above and below each sheet
	/// day, page and section layout, and strip geometry.
	/// </summary>
	public class str_ft_repoptions
	{
		public const string TextAboveSheetDay = "TextAboveSheetDay";
		public const string TextBelowSheetDay = "TextBelowSheetDay";

		public const string OneSectionPerPage = "OneSectionPerPage";
		public const string PageBreakOnNewDay = "PageBreakOnNewDay";
		public const string LineBetweenSections = "LineBetweenSections";
		public const string PrintDayStrips = "PrintDayStrips";

		/// <summary>
		/// HaveVerticalStrips pairs by wording with the next two keys: a height for horizontal
		/// strips and a width for vertical ones. These fields only name the options and hold no
		/// defaults or limits.
		/// </summary>
		public const string HaveVerticalStrips = "HaveVerticalStrips";
		public const string HorizStripHeightCm = "HorizStripHeightCm";
		public const string VertStripWidthCm = "VertStripWidthCm"; 

		protected str_ft_repoptions()
		{
		}
	}

	/// <summary>
	/// Keys naming a print range and a colour choice. Like str_ft_repoptions, the values are bare
	/// words equal to the field names.
	/// </summary>
	public class str_ft_repoptions_user
	{
		/// <summary>
		/// The three IsRange keys are separate strings, and nothing here ties them together or
		/// makes one exclude the others. SelectedSheets is its own key next to them.
		/// </summary>
		public const string IsRangeAll = "IsRangeAll";
		public const string IsRangeCurrentSheet = "IsRangeCurrentSheet";
		public const string IsRangeSelectedSheets = "IsRangeSelectedSheets";
		public const string SelectedSheets = "SelectedSheets";
		public const string IsAppearancePrintInColor = "IsAppearancePrintInColor";

		protected str_ft_repoptions_user()
		{
		}
	}
	// basic categories provided in FilmTool
	public class str_report_cat
	{
		/// <summary>
		/// Twelve category keys. The two _description entries sit right after the bd_category and
		/// dod entries whose stem they share, and fts_repcat_custom closes the list.
		/// </summary>
		public const string fts_repcat_sheet = "fts_repcat_sheet";
		public const string fts_repcat_bd_category = "fts_repcat_bd_category";
		public const string fts_repcat_bd_category_description = "fts_repcat_bd_category_description";
		public const string fts_repcat_location = "fts_repcat_location";
		public const string fts_repcat_contact = "fts_repcat_contact";
		public const string fts_repcat_dod = "fts_repcat_dod";
		public const string fts_repcat_dod_description = "fts_repcat_dod_description";
		public const string fts_repcat_strips = "fts_repcat_strips";
		public const string fts_repcat_callsheet = "fts_repcat_callsheet";
		public const string fts_repcat_callsheet_schedule = "fts_repcat_callsheet_schedule";
		public const string fts_repcat_callsheet_talent = "fts_repcat_callsheet_talent";
		public const string fts_repcat_custom = "fts_repcat_custom";

		protected str_report_cat()
		{
		}
	}

    /// <summary>
    /// Strings for the report selection user interface: schedule choice, range choice, range dialog
    /// labels, the breakdown category label and the report picker.
    /// </summary>
    public class str_ft_report_ui
    {
        public const string fts_reports_ui_select_sked = "fts_reports_ui_select_sked"; 
        public const string fts_reports_ui_select_sked_btn = "fts_reports_ui_select_sked_btn"; 
        /// <summary>
        /// The range keys come as pairs: range_all and range_sel, then tb_alldays and tb_seldays.
        /// Each member of a pair is its own string.
        /// </summary>
        public const string fts_reports_ui_label_range = "fts_reports_ui_label_range"; 
        public const string fts_reports_ui_range_all = "fts_reports_ui_range_all"; 
        public const string fts_reports_ui_range_sel = "fts_reports_ui_range_sel"; 
        public const string fts_reports_ui_tb_alldays = "fts_reports_ui_tb_alldays"; 
        public const string fts_reports_ui_tb_seldays = "fts_reports_ui_tb_seldays"; 
        public const string fts_reports_ui_range_dlg_title = "fts_reports_ui_range_dlg_title"; 
        public const string fts_reports_ui_range_dlg_checkbox = "fts_reports_ui_range_dlg_checkbox"; 
        public const string fts_reports_ui_range_dlg_dow_label = "fts_reports_ui_range_dlg_dow_label"; 
        public const string fts_reports_ui_range_dlg_detail_label = "fts_reports_ui_range_dlg_detail_label"; 
        public const string fts_reports_ui_bdcat_label = "fts_reports_ui_bdcat_label"; 
        public const string fts_reports_ui_select_report_to_print = "fts_reports_ui_select_report_to_print"; 
        /// <summary>
        /// BANNER and DAYBREAK break the lower-case fts_ pattern but still equal their names.
        /// Comparing strings with == in C# is ordinal and case-sensitive, so "banner" would not
        /// equal BANNER.
        /// </summary>
        public const string BANNER = "BANNER"; 
        public const string DAYBREAK = "DAYBREAK"; 

        protected str_ft_report_ui()
        {
        }
    }

	/// <summary>
	/// Keys for the built-in reports, in groups: schedule column labels, labels whose names end in
	/// _caps, two default strip size keys, then a plural heading with two numbered reports each for
	/// contacts and locations.
	/// </summary>
	public class str_ft_builtin_reports
	{
		public const string fts_rpx_label_schedule = "fts_rpx_label_schedule";
		public const string fts_rpx_label_scene_num = "fts_rpx_label_scene_num";
		public const string fts_rpx_label_start_day = "fts_rpx_label_start_day";
		public const string fts_rpx_label_finish_day = "fts_rpx_label_finish_day";
		public const string fts_rpx_label_total_pages = "fts_rpx_label_total_pages";
		public const string fts_rpx_label_date_today = "fts_rpx_label_date_today";
		public const string fts_rpx_label_total_days = "fts_rpx_label_total_days";

		public const string fts_rpx_label_notes_caps = "fts_rpx_label_notes_caps";
		public const string fts_rpx_label_scenes_caps = "fts_rpx_label_scenes_caps";
		public const string fts_rpx_label_sets_caps = "fts_rpx_label_sets_caps";
		public const string fts_rpx_label_permit_caps = "fts_rpx_label_permit_caps";
		public const string fts_rpx_label_bdi_caps = "fts_rpx_label_bdi_caps";
		public const string fts_rpx_label_contact = "fts_rpx_label_contact";
		public const string fts_rpx_label_contact_tel = "fts_rpx_label_contact_tel";

		/// <summary>
		/// These two use the ft_ prefix rather than fts_. They match HorizStripHeightCm and
		/// VertStripWidthCm in str_ft_repoptions by wording only; no code here links the two pairs.
		/// </summary>
		public const string ft_default_horiz_strip_height_cm = "ft_default_horiz_strip_height_cm";
		public const string ft_default_vert_strip_width_cm = "ft_default_vert_strip_width_cm";

		public const string fts_contacts_plural = "fts_contacts_plural";
		/// <summary>
		/// Each numbered report has a title key and a matching _desc key. Adding a third report
		/// means adding both strings under the same number.
		/// </summary>
		public const string fts_rep_contact_1 = "fts_rep_contact_1";
		public const string fts_rep_contact_1_desc = "fts_rep_contact_1_desc";
		public const string fts_rep_contact_2 = "fts_rep_contact_2";
		public const string fts_rep_contact_2_desc = "fts_rep_contact_2_desc";

		public const string fts_locations_plural = "fts_locations_plural";
		/// <summary>
		/// The location reports follow the same numbering and _desc pairing as the contact reports
		/// above, under their own fts_rep_loc_ stem.
		/// </summary>
		public const string fts_rep_loc_1 = "fts_rep_loc_1";
		public const string fts_rep_loc_1_desc = "fts_rep_loc_1_desc";
		public const string fts_rep_loc_2 = "fts_rep_loc_2";
		public const string fts_rep_loc_2_desc = "fts_rep_loc_2_desc";

		protected str_ft_builtin_reports()
		{
		}
	}

	/// <summary>
	/// Unlike most classes here, this one declares no constructor. C# therefore supplies a public
	/// parameterless one and new str_ft_dod_fields() compiles, though the constants are still
	/// reached through the type name.
	/// </summary>
	public class str_ft_dod_fields
	{
		public const string fts_dod_dom = "fts_dod_dom";
		public const string fts_dod_dow = "fts_dod_dow";
		public const string fts_dod_sd = "fts_dod_sd";
		public const string fts_dod_co_travel = "fts_dod_co_travel";
		public const string fts_dod_travel = "fts_dod_travel";
		public const string fts_dod_work = "fts_dod_work";
		public const string fts_dod_hold = "fts_dod_hold";
		public const string fts_dod_holiday = "fts_dod_holiday";
		public const string fts_dod_total = "fts_dod_total";
		/// <summary>
		/// The two special keys carry the fts_rpx_ prefix of str_ft_builtin_reports while the rest
		/// of this class use fts_dod_. Each value still equals its field name.
		/// </summary>
		public const string fts_rpx_dod_special_cols = "fts_rpx_dod_special_cols";
		public const string fts_rpx_dod_special_header = "fts_rpx_dod_special_header";
	}

    /// <summary>
    /// Strings for the schedule dialog: default name, delete prompts, field labels, layout choices,
    /// the auto daybreaks dialog, the days off picker, and the edit commands.
    /// </summary>
    public class str_schedule_ui
    {
        public const string fts_schedule_defname = "fts_schedule_defname"; 
        /// <summary>
        /// A _formatspec key and a _confirm key come as a pair for deleting. The same pairing
        /// recurs in str_schedule_entry_ui and str_sheet_ui, each under its own prefix, so the
        /// strings never collide.
        /// </summary>
        public const string fts_schedule_ui_delete_formatspec = "fts_schedule_ui_delete_formatspec"; 
        public const string fts_schedule_ui_delete_confirm = "fts_schedule_ui_delete_confirm"; 
        public const string fts_schedule_ui_label_name = "fts_schedule_ui_label_name"; 
        public const string fts_schedule_ui_label_start = "fts_schedule_ui_label_start";
        public const string fts_schedule_ui_label_daysoff = "fts_schedule_ui_label_daysoff";
        public const string fts_schedule_ui_label_addbanner = "fts_schedule_ui_label_addbanner";
        public const string fts_schedule_ui_label_adddaybreak = "fts_schedule_ui_label_adddaybreak";
        public const string fts_schedule_ui_label_autodaybreaks = "fts_schedule_ui_label_autodaybreaks";
        public const string fts_schedule_ui_label_layout = "fts_schedule_ui_label_layout"; 
        /// <summary>
        /// The two layout keys end in _1, and the digit is part of each string. A further layout
        /// would need a new constant with its own value.
        /// </summary>
        public const string fts_schedule_layout_thin_1 = "fts_schedule_layout_thin_1"; 
        public const string fts_schedule_layout_thick_1 = "fts_schedule_layout_thick_1"; 
        public const string fts_autodaybreaks_dlg_title = "fts_autodaybreaks_dlg_title"; 
        public const string fts_autodaybreaks_no_sheets = "fts_autodaybreaks_no_sheets"; 
        public const string fts_schedule_ui_label_hint = "fts_schedule_ui_label_hint"; 
        public const string fts_schedule_ui_select_days_off = "fts_schedule_ui_select_days_off"; 
        public const string fts_schedule_ui_days_off_caption = "fts_schedule_ui_days_off_caption"; 
        /// <summary>
        /// Six edit commands: add new, modify, cut, copy, paste and delete. The same set appears
        /// for schedule entries and sheets, with prefixes keeping every value distinct.
        /// </summary>
        public const string fts_schedule_addnew = "fts_schedule_addnew"; 
        public const string fts_schedule_modify = "fts_schedule_modify"; 
        public const string fts_schedule_cut = "fts_schedule_cut"; 
        public const string fts_schedule_copy = "fts_schedule_copy"; 
        public const string fts_schedule_paste = "fts_schedule_paste"; 
        public const string fts_schedule_delete = "fts_schedule_delete"; 
        public const string fts_schedule_link_tooltip = "fts_schedule_link_tooltip"; 

        protected str_schedule_ui()
        {
        }
    }

    /// <summary>
    /// Strings for entries within a schedule: the edit commands and delete prompts, entry kind
    /// names, end-of-day formats, display fallbacks, and the banner and daybreak dialog captions
    /// and labels.
    /// </summary>
    public class str_schedule_entry_ui
    {
        public const string fts_schedule_entry_addnew = "fts_schedule_entry_addnew"; 
        public const string fts_schedule_entry_modify = "fts_schedule_entry_modify"; 
        public const string fts_schedule_entry_cut = "fts_schedule_entry_cut"; 
        public const string fts_schedule_entry_copy = "fts_schedule_entry_copy"; 
        public const string fts_schedule_entry_paste = "fts_schedule_entry_paste"; 
        public const string fts_schedule_entry_delete = "fts_schedule_entry_delete"; 
        public const string fts_schedule_entry_delete_formatspec = "fts_schedule_entry_delete_formatspec"; 
        public const string fts_schedule_entry_delete_confirm = "fts_schedule_entry_delete_confirm"; 
        public const string fts_schedule_entry = "fts_schedule_entry"; 
        public const string fts_schedule_entries = "fts_schedule_entries";
		public const string fts_schedule_sheet = "fts_schedule_sheet";
        public const string fts_schedule_daybreak = "fts_schedule_daybreak"; 
        public const string fts_schedule_banner = "fts_schedule_banner"; 
        /// <summary>
        /// The full and _short format keys are distinct strings, so a caller picks one by field
        /// rather than by trimming a value.
        /// </summary>
        public const string fts_schedule_eod_format = "fts_schedule_eod_format"; 
        public const string fts_schedule_eod_format_short = "fts_schedule_eod_format_short"; 
        public const string fts_schedule_bos = "fts_schedule_bos"; 
        public const string fts_schedule_eos = "fts_schedule_eos"; 
        public const string fts_schedule_figurecolors = "fts_schedule_figurecolors"; 
        public const string fts_schedule_pgs = "fts_schedule_pgs"; 
        /// <summary>
        /// Daybreak and banner each have a display fallback key, and fts_sheet_displayfallback in
        /// str_sheet_ui follows the same naming.
        /// </summary>
        public const string fts_daybreak_displayfallback = "fts_daybreak_displayfallback"; 
        public const string fts_banner_displayfallback = "fts_banner_displayfallback"; 
        public const string fts_banner_caption_edit = "fts_banner_caption_edit"; 
        public const string fts_banner_caption_new = "fts_banner_caption_new"; 
        /// <summary>
        /// Edit and new captions are separate keys for the daybreak dialog, just as for the banner
        /// above.
        /// </summary>
        public const string fts_daybreak_dlg_caption_edit = "fts_daybreak_dlg_caption_edit"; 
        public const string fts_daybreak_dlg_caption_new = "fts_daybreak_dlg_caption_new";
        public const string fts_daybreak_dlg_crewcall_label = "fts_daybreak_dlg_crewcall_label"; 
        public const string fts_daybreak_dlg_qotd_label = "fts_daybreak_dlg_qotd_label";
        /// <summary>
        /// This key names a checkbox about the default call time. The setting itself is keyed
        /// separately by ftset_default_calltime in str_ft_settings.
        /// </summary>
        public const string fts_daybreak_dlg_checkbox_default_calltime = "fts_daybreak_dlg_checkbox_default_calltime"; 

        protected str_schedule_entry_ui()
        {
        }
    }

    /// <summary>
    /// Settings keys use the ftset_ prefix, apart from the fts_ keys elsewhere. Blank lines
    /// separate the groups: category defaults, board colours, the default call time, dod entries, a
    /// dod spacing default, dod widths, and dod fonts and choices.
    /// </summary>
    public class str_ft_settings
	{
		public const string ftset_defaultbdcatlist = "ftset_defaultbdcatlist";
		public const string ftset_startup_category_select = "ftset_startup_category_select";

		/// <summary>
		/// One colour key per strip kind (unknown, daybreak, banner, interior and exterior day and
		/// night variants, custom), then keys for highlight, current index, three border states and
		/// background.
		/// </summary>
		public const string ftset_board_color_unknown = "ftset_board_color_unknown";
		public const string ftset_board_color_daybreak = "ftset_board_color_daybreak";
		public const string ftset_board_color_banner = "ftset_board_color_banner";
		public const string ftset_board_color_intday = "ftset_board_color_intday";
		public const string ftset_board_color_extday = "ftset_board_color_extday";
		public const string ftset_board_color_intnight = "ftset_board_color_intnight";
		public const string ftset_board_color_extnight = "ftset_board_color_extnight";
		public const string ftset_board_color_int_d4n = "ftset_board_color_int_d4n";
		public const string ftset_board_color_ext_d4n = "ftset_board_color_ext_d4n";
		public const string ftset_board_color_int_n4d = "ftset_board_color_int_n4d";
		public const string ftset_board_color_ext_n4d = "ftset_board_color_ext_n4d";
		public const string ftset_board_color_custom = "ftset_board_color_custom";
		public const string ftset_board_color_hilite = "ftset_board_color_hilite";
		public const string ftset_board_color_curidx = "ftset_board_color_curidx";
		public const string ftset_board_color_border = "ftset_board_color_border";
		public const string ftset_board_color_border_selected = "ftset_board_color_border_selected";
		public const string ftset_board_color_border_hovered = "ftset_board_color_border_hovered";
		public const string ftset_board_color_bg = "ftset_board_color_bg";

		public const string ftset_default_calltime = "ftset_default_calltime";

		/// <summary>
		/// Thirteen dod keys from empty to co_travel. Each is a separate string even where names
		/// look related, such as travel and co_travel.
		/// </summary>
		public const string ftset_dod_empty = "ftset_dod_empty";
		public const string ftset_dod_start = "ftset_dod_start";
		public const string ftset_dod_work = "ftset_dod_work";
		public const string ftset_dod_hold = "ftset_dod_hold";
		public const string ftset_dod_drop = "ftset_dod_drop";
		public const string ftset_dod_pickup = "ftset_dod_pickup";
		public const string ftset_dod_pwf = "ftset_dod_pwf";
		public const string ftset_dod_finish = "ftset_dod_finish";
		public const string ftset_dod_swd = "ftset_dod_swd";
		public const string ftset_dod_swf = "ftset_dod_swf";
		public const string ftset_dod_holiday = "ftset_dod_holiday";
		public const string ftset_dod_travel = "ftset_dod_travel";
		public const string ftset_dod_co_travel = "ftset_dod_co_travel";

		/// <summary>
		/// A single setting key. Any number it stands for is stored and read elsewhere, not defined
		/// here.
		/// </summary>
		public const string ftset_dod_default_days_between_drop_pickup = "ftset_dod_default_days_between_drop_pickup";

		/// <summary>
		/// Four width keys share the ftset_dod_width_ stem and differ only in the last word.
		/// </summary>
		public const string ftset_dod_width_col = "ftset_dod_width_col";
		public const string ftset_dod_width_ids = "ftset_dod_width_ids";
		public const string ftset_dod_width_names = "ftset_dod_width_names";
		public const string ftset_dod_width_table = "ftset_dod_width_table";

		public const string ftset_dod_font_header = "ftset_dod_font_header";
		public const string ftset_dod_font_dod = "ftset_dod_font_dod";
		public const string ftset_dod_font_footer = "ftset_dod_font_footer";
		/// <summary>
		/// The two keys after the fonts name on/off choices by their wording. No type or default is
		/// attached to them here.
		/// </summary>
		public const string ftset_dod_minimize_hold_days = "ftset_dod_minimize_hold_days";
		public const string ftset_dod_skip_names_after_first_page = "ftset_dod_skip_names_after_first_page";

		protected str_ft_settings()
		{
		}
	}

    /// <summary>
    /// Strings for the sheet dialog: field labels, interior/exterior and time-of-day choices,
    /// defaults and fallbacks, edit commands for sheets and for the bdi list, delete prompts, a
    /// hint, and two slugline keys.
    /// </summary>
    public class str_sheet_ui
    {
        public const string fts_sheet_sheetid = "fts_sheet_sheetid"; 
        public const string fts_sheet_intext = "fts_sheet_intext"; 
        /// <summary>
        /// The _list keys sit next to the single-choice keys below (fts_sheet_int, fts_sheet_day
        /// and so on). Both the list and its members are plain separate strings.
        /// </summary>
        public const string fts_sheet_int_ext_list = "fts_sheet_int_ext_list"; 
        public const string fts_sheet_set = "fts_sheet_set"; 
        public const string fts_sheet_daynight = "fts_sheet_daynight"; 
        public const string fts_sheet_day_night_list = "fts_sheet_day_night_list"; 
        public const string fts_sheet_scenes = "fts_sheet_scenes"; 
        public const string fts_sheet_synopsis = "fts_sheet_synopsis"; 
        public const string fts_sheet_pages = "fts_sheet_pages"; 
        public const string fts_sheet_eighths = "fts_sheet_eighths"; 
        public const string fts_sheet_loc = "fts_sheet_loc"; 
        public const string fts_sheet_scriptday = "fts_sheet_scriptday"; 
        public const string fts_sheet_scriptpage = "fts_sheet_scriptpage";
        public const string fts_newsheet = "fts_newsheet"; 
        public const string fts_newset = "fts_newset"; 
        public const string fts_sheet_int = "fts_sheet_int"; 
        public const string fts_sheet_ext = "fts_sheet_ext"; 
        public const string fts_sheet_ie = "fts_sheet_ie"; 
        public const string fts_sheet_day = "fts_sheet_day"; 
        public const string fts_sheet_night = "fts_sheet_night"; 
        public const string fts_sheet_morning = "fts_sheet_morning"; 
        public const string fts_sheet_evening = "fts_sheet_evening"; 
        public const string fts_sheet_dusk = "fts_sheet_dusk"; 
        public const string fts_sheet_dawn = "fts_sheet_dawn"; 
        public const string fts_sheet_d4n = "fts_sheet_d4n"; 
        public const string fts_sheet_n4d = "fts_sheet_n4d"; 
        public const string fts_sheet_default_synopsis = "fts_sheet_default_synopsis"; 
        public const string fts_sheet_default_set = "fts_sheet_default_set";
        public const string fts_sheet_displayfallback = "fts_sheet_displayfallback"; 
        public const string fts_sheet_addnew = "fts_sheet_addnew"; 
        public const string fts_sheet_modify = "fts_sheet_modify"; 
        public const string fts_sheet_cut = "fts_sheet_cut"; 
        public const string fts_sheet_copy = "fts_sheet_copy"; 
        public const string fts_sheet_paste = "fts_sheet_paste"; 
        public const string fts_sheet_delete = "fts_sheet_delete"; 
        public const string fts_bdilist_addnew = "fts_bdilist_addnew"; 
        public const string fts_bdilist_modify = "fts_bdilist_modify"; 
        public const string fts_bdilist_cut = "fts_bdilist_cut"; 
        public const string fts_bdilist_copy = "fts_bdilist_copy"; 
        public const string fts_bdilist_paste = "fts_bdilist_paste"; 
        public const string fts_bdilist_delete = "fts_bdilist_delete"; 
        /// <summary>
        /// The bdi list has a seventh command, select, beyond the six shared with sheets and
        /// schedules.
        /// </summary>
        public const string fts_bdilist_select = "fts_bdilist_select"; 
        public const string fts_sheet_ui_delete_formatspec = "fts_sheet_ui_delete_formatspec"; 
        public const string fts_sheet_ui_delete_confirm = "fts_sheet_ui_delete_confirm"; 
        public const string fts_sheet_ui_label_hint = "fts_sheet_ui_label_hint";
		/// <summary>
		/// The two slugline keys use the ft_ prefix like the other non-text keys in this file.
		/// </summary>
		public const string ft_slugline_colorpair = "ft_slugline_colorpair";
		public const string ft_slugline = "ft_slugline";

        protected str_sheet_ui()
        {
        }
    }

    /// <summary>
    /// Strings for show information, plus two static arrays that list its default keys and values.
    /// </summary>
    public class str_ft_showinfo_ui
    {
        /// <summary>
        /// An untitled key and value come as a pair, separate from the array pairing below.
        /// </summary>
        public const string fts_showinfo_untitled_key = "fts_showinfo_untitled_key"; 
        public const string fts_showinfo_untitled_val = "fts_showinfo_untitled_val"; 
        /// <summary>
        /// The declaration order of these default constants differs from the order in the arrays
        /// below. Only the array order decides which key gets which value.
        /// </summary>
        public const string fts_showinfo_default_othernotes = "fts_showinfo_default_othernotes"; 
        public const string fts_showinfo_default_currency = "fts_showinfo_default_currency"; 
        public const string fts_showinfo_default_title = "fts_showinfo_default_title"; 
        public const string fts_showinfo_default_company = "fts_showinfo_default_company"; 
        public const string fts_showinfo_default_prodno = "fts_showinfo_default_prodno"; 
        public const string fts_showinfo_default_block = "fts_showinfo_default_block"; 
        public const string fts_showinfo_default_episode = "fts_showinfo_default_episode"; 
        public const string fts_showinfo_default_episode_name = "fts_showinfo_default_episode_name"; 
        public const string fts_showinfo_default_preparedby = "fts_showinfo_default_preparedby"; 
        public const string fts_showinfo_default_scriptdated = "fts_showinfo_default_scriptdated";

		/// <summary>
		/// Ten keys written as literals rather than constants, each with the ft_10_ prefix. Unlike
		/// const fields, a static readonly array lives only in this assembly and is built once,
		/// when the type is first initialised.
		/// </summary>
		public static readonly string[] ft_default_showinfo_keys = new string [] {
			"ft_10_show_title", 
			"ft_10_company", 
			"ft_10_prod_num", 
			"ft_10_block_num", 
			"ft_10_episode_num", 
			"ft_10_episode_name", 
			"ft_10_prepared_by", 
			"ft_10_script_dated", 
			"ft_10_show_other_notes", 
			"ft_10_default_currency",
		};

		/// <summary>
		/// Same length and order as ft_default_showinfo_keys. Index 0 pairs "ft_10_show_title" with
		/// fts_showinfo_default_title, and index 9 pairs "ft_10_default_currency" with
		/// fts_showinfo_default_currency. Inserting into one array without the other would shift
		/// every later pair. readonly fixes which array the field refers to, not the contents of
		/// its elements.
		/// </summary>
		public static readonly string[] ft_default_showinfo_vals = new string [] {
			fts_showinfo_default_title,
			fts_showinfo_default_company,
			fts_showinfo_default_prodno,
			fts_showinfo_default_block,
			fts_showinfo_default_episode,
			fts_showinfo_default_episode_name,
			fts_showinfo_default_preparedby,
			fts_showinfo_default_scriptdated,
			fts_showinfo_default_othernotes,
			fts_showinfo_default_currency,
		};

		protected str_ft_showinfo_ui()
		{
		}
	}

    /// <summary>
    /// Status text keys. The _formatspec entries are separate strings from their plain
    /// counterparts, such as fts_imex_import_status_formatspec and fts_imex_import_status.
    /// </summary>
    public class str_ft_status_ui
    {
        public const string fts_imex_import_status_formatspec = "fts_imex_import_status_formatspec"; 
        public const string fts_imex_import_status = "fts_imex_import_status"; 
        public const string fts_script_import_status_formatspec = "fts_script_import_status_formatspec"; 
        public const string fts_script_import_status = "fts_script_import_status"; 
        public const string fts_script_import_creating = "fts_script_import_creating"; 
        public const string fts_script_import_creating_formatspec = "fts_script_import_creating_formatspec"; 
        /// <summary>
        /// The recalc key stands alone, with no _formatspec companion like the import keys above.
        /// </summary>
        public const string fts_status_recalc_sked = "fts_status_recalc_sked";

        protected str_ft_status_ui()
        {
        }
    }

	/// <summary>
	/// Declares no constructor, so like str_ft_dod_fields it gets a public parameterless one by
	/// default.
	/// </summary>
	public class str_ft_file_status
	{
		public const string fts_file_require_bfs_extension = "fts_file_require_bfs_extension";
	}

	/// <summary>
	/// Each tab has a label key and an image name. The ft_*_bmp values are file names ending in
	/// .bmp, not copies of the field names, so these are the only strings here whose text differs
	/// in kind from their identifiers.
	/// </summary>
	public class str_ft_tabs
	{
		public const string fts_schedule_label = "fts_schedule_label";
		/// <summary>
		/// The value is "schedule.bmp", an exact name. Anything that resolves it must find that
		/// spelling, including the extension.
		/// </summary>
		public const string ft_schedule_bmp = "schedule.bmp";
		public const string fts_bdsheet_label = "fts_bdsheet_label";
		public const string ft_bdsheet_bmp = "bdsheet.bmp";
		public const string fts_bdi_label = "fts_bdi_label";
		public const string ft_bdi_bmp = "bdi.bmp";

		protected str_ft_tabs()
		{
		}
	}

	/// <summary>
	/// Five toolbar keys, breakdown through designmode, each value equal to its name.
	/// </summary>
	public class str_ft_toolbars
	{
		public const string fts_toolbar_breakdown = "fts_toolbar_breakdown";
		public const string fts_toolbar_contact = "fts_toolbar_contact";
		public const string fts_toolbar_schedule = "fts_toolbar_schedule";
		public const string fts_toolbar_report = "fts_toolbar_report";
		public const string fts_toolbar_designmode = "fts_toolbar_designmode";

		/// <summary>
		/// Protected like the other holders, so the type can be derived from but not created
		/// directly from outside.
		/// </summary>
		protected str_ft_toolbars()
		{
		}
	}
}

using System;


namespace Galdero.Util {


	/// <summary>
	/// A class containing tab strings
	/// </summary>
	public class str_tabs {
		/// <summary>
		/// Each value is the same text as its identifier, so the constant name and the key string
		/// stay in step; rename both together or they diverge.
		/// </summary>
		public const string ts_metakeys_label = "ts_metakeys_label";
		/// <summary>
		/// Bitmap file name paired with the label key above; the other tab pairs follow the same
		/// label-and-bitmap pattern.
		/// </summary>
		public const string t_metakeys_bmp = "metakeys.bmp";

		public const string ts_location_label = "ts_location_label";
		public const string t_location_bmp = "location.bmp";

		public const string ts_contact_label = "ts_contact_label";
		public const string t_contact_bmp = "contact.bmp";

		public const string ts_report_label = "ts_report_label";
		public const string t_report_bmp = "report.bmp";

		/// <summary>
		/// This key has no bitmap partner, unlike the tab entries above it.
		/// </summary>
		public const string ts_secheader_quickfind_label = "ts_secheader_quickfind_label";

		/// <summary>
		/// A protected constructor blocks direct instantiation but still lets a subclass derive
		/// from this holder of constants.
		/// </summary>
		protected str_tabs() { }
	}

	/// <summary>
	/// A class containing toolbar-related string - eg, labels.
	/// </summary>
	public class str_toolbars {
		/// <summary>
		/// The main Toolbar on the 'header' window.
		/// </summary>
		public const string	ts_toolbar_main	= "ts_toolbar_main";

		/// <summary>
		/// If only one Toolbar, specifies main width.
		/// If more than one, specifies width until Breakdown
		/// </summary>
		public const string	ts_toolbar_main_width	= "ts_toolbar_main_width";

		/// <summary>
		/// Width of the breakdown menu on the breakdown toolbar
		/// </summary>
		public const string	ts_toolbar_breakdown_width	= "ts_toolbar_breakdown_width";

		/// <summary>
		/// Default height used on child controls in toolbars
		/// </summary>

		public const string	ts_toolbar_default_height	= "ts_toolbar_default_height";

		/// <summary>
		/// Creates the object, enabling subclassing.
		/// </summary>
		public	str_toolbars() { }
	}

	/// <summary>
	/// A class containing command-related string.
	/// In general, these should be pretty static.
	/// </summary>
	public class str_ui_cmd {
		/// <summary>
		/// Command keys. Each value repeats its identifier, so two constants in this class never
		/// share a key unless their names match.
		/// </summary>
		public const string	ft_unknown		= "ft_unknown";
		public const string	ft_refresh		= "ft_refresh";
		public const string	ft_changesel		= "ft_changesel";
		public const string	ft_defaults		= "ft_defaults";
		public const string	ft_status		= "ft_status";
		public const string	ft_resetlang		= "ft_resetlang";
		public const string	ft_section_dock		= "ft_section_dock";
		public const string	ft_section_undock	= "ft_section_undock";
		public const string	ft_section_moveup	= "ft_section_moveup";
		public const string	ft_section_movedown	= "ft_section_movedown";
		public const string	ft_section_close	= "ft_section_close";
		public const string	ft_menus_reload		= "ft_menus_reload";

		/// <summary>
		/// Activation and deactivation commands are kept apart from the generic commands above.
		/// </summary>
		public const string	ft_section_activate	= "ft_section_activate";
		public const string	ft_internal_activate	= "ft_internal_activate";
		public const string	ft_deactivate		= "ft_deactivate";

		/// <summary>
		/// Commands that switch grid-list behaviour between normal and linked-selection modes.
		/// </summary>
		public const string	ft_activate_gridlist	= "ft_activate_gridlist";
		public const string	ft_gridlist_linkedsel_chosen	= "ft_gridlist_linkedsel_chosen";
		public const string	ft_gridlist_setbehavior	= "ft_gridlist_setbehavior";
		public const string	ft_gridlist_mode_linkedsel	= "ft_gridlist_mode_linkedsel";
		public const string	ft_gridlist_mode_normal	= "ft_gridlist_mode_normal";

		/// <summary>
		/// These two form a pair around a bulk update, one before it and one after it.
		/// </summary>
		public const string	ft_pre_bulkupdate	= "ft_pre_bulkupdate";
		public const string	ft_post_bulkupdate	= "ft_post_bulkupdate";

		public const string	ft_clear_data		= "ft_clear_data";

		public const string	ft_genreport		= "ft_genreport";
		public const string	ft_update_report_option	= "ft_update_report_option";


		// Menu constants - file
		public const string	ft_file_newdoc		= "ft_file_newdoc";
		/// <summary>
		/// File-menu command keys. Only the whitespace before each '=' differs between entries;
		/// each value still equals its name.
		/// </summary>
		public const string	ft_file_open 		= "ft_file_open";
		public const string	ft_file_close 		= "ft_file_close";
		public const string	ft_file_save 		= "ft_file_save";
		public const string	ft_file_saveas 		= "ft_file_saveas";
		public const string	ft_file_print 		= "ft_file_print";
		public const string	ft_file_xls_export 	= "ft_file_xls_export";
		public const string	ft_file_exit 		= "ft_file_exit";

		// Menu constants - view
		public const string	ft_view_language 	= "ft_view_language";

		// Menu constants - edit
		public const string	ft_cm_newitem		= "ft_cm_newitem";
		/// <summary>
		/// Edit-menu command keys, grouped with the new-item command above.
		/// </summary>
		public const string	ft_edit_addnew		= "ft_edit_addnew";
		public const string	ft_edit_findref 	= "ft_edit_findref";
		public const string	ft_edit_modify 		= "ft_edit_modify";
		public const string	ft_edit_cut 		= "ft_edit_cut";
		public const string	ft_edit_copy 		= "ft_edit_copy";
		public const string	ft_edit_paste 		= "ft_edit_paste";
		public const string	ft_edit_delete 		= "ft_edit_delete";
		public const string	ft_edit_clearclipboard	= "ft_edit_clearclipboard";
		public const string	ft_edit_selectall 	= "ft_edit_selectall";
		public const string	ft_edit_quickfind 	= "ft_edit_quickfind";


		// ImEx Menu constants
		public const string	ft_file_imex_import     = "ft_file_imex_import";

		// Contact Menu constants
		public const string	ft_contact_import 	= "ft_contact_import";
		/// <summary>
		/// The import and export contact commands are listed as a pair.
		/// </summary>
		public const string	ft_contact_export 	= "ft_contact_export";

		// Help Menu constants
		public const string	ft_help_contents	= "ft_help_contents";
		/// <summary>
		/// Help-menu command keys.
		/// </summary>
		public const string	ft_help_about		= "ft_help_about";
		public const string	ft_help_register	= "ft_help_register";

		// Debug Menu constants
		public const string	ft_debug_one		= "ft_debug_one";
		/// <summary>
		/// Debug-menu command keys, numbered rather than named for their action.
		/// </summary>
		public const string	ft_debug_two		= "ft_debug_two";
		public const string	ft_debug_three		= "ft_debug_three";

		/// <summary>
		/// Activation commands for individual tabs. Each matches a tab in str_tabs by its base
		/// name.
		/// </summary>
		public const string	ft_activate_location	= "ft_activate_location";
		public const string	ft_activate_contact	= "ft_activate_contact";
		public const string	ft_activate_report	= "ft_activate_report";
		public const string	ft_print_request	= "ft_print_request";

		/// <summary>
		/// Creates the object, enabling subclassing.
		/// </summary>
		public str_ui_cmd() { }
	}

	/// <summary>
	/// A class containing property strings
	/// usage: Add a const string in the right place;
	/// then, set up in model, and possibly set metadata overrides,
	/// let the display user configure for "Other" attributes.
	/// </summary>
	public class str_ui_propattrs {

		// misc
		public const string t_defaultname  = "t_defaultname";
		/// <summary>
		/// Property attribute keys. Adding one here is the first of the steps the summary
		/// describes.
		/// </summary>
		public const string t_gridlist  = "t_gridlist";
		public const string t_subkey1  = "t_subkey1";
		public const string t_subkey2  = "t_subkey2";

		/// <summary>
		/// Creates the object, enabling subclassing.
		/// </summary>
		protected str_ui_propattrs() { }
	}


	/// <summary>
	/// A class containing table strings
	/// </summary>
	public class str_t_unavail_ui {
		/// <summary>
		/// Substitue text to display in a household entry
		/// that is blank, or has no household members
		/// </summary>
		public const string fts_unavail_entry_displayfallback = "fts_unavail_entry_displayfallback";

		/// <summary>
		/// Substitue text to display in a household entry
		/// that is blank, or has no household members
		/// </summary>
		public const string fts_unavail_time_displayfallback = "fts_unavail_time_displayfallback";

		/// <summary>
		/// Title of the Household Unavailable dialog
		/// </summary>
		public const string fts_avail_dlg_title	= "fts_avail_dlg_title";

		/// <summary>
		/// Text for the "Unavailable" radio button
		/// on the Household Unavailable dialog
		/// </summary>
		public const string fts_avail_radio_avail	= "fts_avail_radio_avail";

		/// <summary>
		/// Text for the "(Re)apply" radio button
		/// on the Household Unavailable dialog
		/// </summary>
		public const string fts_avail_radio_unavail	= "fts_avail_radio_unavail";

		/// <summary>
		/// Text for the "btn_reset" radio button
		/// on the Household Unavailable dialog
		/// </summary>
		public const string fts_avail_btn_reset	= "fts_avail_btn_reset";

		/// <summary>
		/// Text to display the forced from time value - unavailable type only
		/// </summary>
		public const string fts_avail_from_time	= "fts_avail_from_time";

		/// <summary>
		/// Text to display the forced to time value - unavailable type only
		/// </summary>
		public const string fts_avail_to_time	= "fts_avail_to_time";

		/// <summary>
		/// Text for the "conflict_list" panel label
		/// on the Household Unavailable dialog
		/// </summary>
		public const string fts_avail_label_conflict_list	= "fts_avail_label_conflict_list";

		/// <summary>
		/// String to substitute for the conflict label for days, in parts 1, 2, eg: Conflicts on 1, 2, 3
		/// </summary>
		public const string fts_avail_dlg_conflict_days = "fts_avail_dlg_conflict_days";

		/// <summary>
		/// String to substitute for the conflict label for days, in parts 1, 2, eg: Conflicts on 1, 2, 3
		/// </summary>
		public const string fts_avail_label_conflict_days_1 = "fts_avail_label_conflict_days_1";

		/// <summary>
		/// String to substitute for the conflict label for days, in parts 1, 2, eg: Conflicts on 1, 2, 3
		/// </summary>
		public const string fts_avail_label_conflict_days_2 = "fts_avail_label_conflict_days_2";

		/// <summary>
		/// String to substitute for the button off the conflict labels, to shift
		/// the conflict list to the unavailable/availability list
		/// </summary>
		public const string fts_avail_times_btn = "fts_avail_times_btn";

		/// <summary>
		/// Checkbox label for force to time
		/// </summary>
		public const string fts_unavail_checkbox = "fts_unavail_checkbox";

		/// <summary>
		/// String to display for tool tip for an entry in the unavail conflict list
		/// </summary>
		public const string fts_avail_dlg_conflict_times = "fts_avail_dlg_conflict_times";

		/// <summary>
		/// String to display for currently selected conflict information line
		/// </summary>
		public const string fts_avail_label_conflict_times = "fts_avail_label_conflict_times";

		/// <summary>
		/// String to display for the combo box showin mins
		/// </summary>
		public const string fts_avail_interval_minutes = "fts_avail_interval_minutes";

		/// <summary>
		/// String to display abbove the combo box with mins
		/// </summary>
		public const string fts_avail_selection_mode = "fts_avail_selection_mode";

		/// <summary>
		/// String to display above the time selector, indicating making as available time
		/// </summary>
		public const string fts_avail_markavail = "fts_avail_markavail";

		/// <summary>
		/// String to display above the time selector, indicating making as unavailable time
		/// </summary>
		public const string fts_avail_markunavail = "fts_avail_markunavail";

		/// <summary>
		/// String to display in the 'delete unavail' dialog title
		/// </summary>
		public const string fts_conflict_delete_confirm = "fts_conflict_delete_confirm";

		/// <summary>
		/// String to display in the 'delete unavail' dialog content.
		/// This is a formatspec
		/// </summary>
		public const string fts_conflict_delete_formatspec = "fts_conflict_delete_formatspec";

		/// <summary>
		/// String to display in the 'delete multi unavail' dialog title
		/// </summary>
		public const string fts_conflict_multi_delete_confirm = "fts_conflict_multi_delete_confirm";

		/// <summary>
		/// String to display in the 'delete multi unavail' dialog content.
		/// This is a formatspec
		/// </summary>
		public const string fts_conflict_multi_delete_formatspec = "fts_conflict_multi_delete_formatspec";

		/// <summary>
		/// Name of the conflict display if the conflict has no name attribute
		/// </summary>
		public const string fts_conflict_name_fallback = "fts_conflict_name_fallback";

		/// <summary>
		/// Format of the string for all day entry type in a conflict display.
		/// format spec, arg1 is start
		/// </summary>
		public const string fts_conflict_fmt_allday = "fts_conflict_fmt_allday";

		/// <summary>
		/// Format of the string for start .. end type in a conflict display.
		/// format spec, arg1 is start, arg2 is end
		/// </summary>
		public const string fts_conflict_time_startend = "fts_conflict_time_startend";

		/// <summary>
		/// String for "Sunday"
		/// </summary>
		public const string fts_dow_su	= "fts_dow_su";

		/// <summary>
		/// String for "Monday"
		/// </summary>
		public const string fts_dow_mo	= "fts_dow_mo";

		/// <summary>
		/// String for "Tuesday"
		/// </summary>
		public const string fts_dow_tu	= "fts_dow_tu";

		/// <summary>
		/// String for "Wednesday"
		/// </summary>
		public const string fts_dow_we	= "fts_dow_we";

		/// <summary>
		/// String for "Thursday"
		/// </summary>
		public const string fts_dow_th	= "fts_dow_th";

		/// <summary>
		/// String for "Friday"
		/// </summary>
		public const string fts_dow_fr	= "fts_dow_fr";

		/// <summary>
		/// String for "Saturday"
		/// </summary>
		public const string fts_dow_sa	= "fts_dow_sa";

		/// <summary>
		/// Creates the object, enabling subclassing.
		/// </summary>
		protected str_t_unavail_ui() { }
	}
} // end of Galdero.Util namespace

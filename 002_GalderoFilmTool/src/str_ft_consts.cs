/*
 * Declares constants grouped into classes, most of them string keys whose value equals the
 * constant's identifier, plus one pair of integers. Each class has only a protected constructor
 * and is used through its constant members. The one piece of logic,
 * str_categorylist_filters.ToResKey, turns a short category filter name such as Props into the
 * matching ft_cat_ key from str_bdcat_reskeys. It does this through a lazily built Hashtable and a
 * switch on the index found there. Input that already starts with ft_cat_ is returned as it
 * stands.
 */
using System;
using System.Collections;

namespace Galdero.FilmTool
{
	using System;

	/// <summary>
	/// Resource keys for breakdown categories, each value equal to its identifier. The ft_cat_ keys
	/// are the results ToResKey can return. The three fts_ keys above lack that prefix and are not
	/// in ToResKey's table, so it maps them to null.
	/// </summary>
	public class str_bdcat_reskeys
	{
		public const string fts_cat_combosel = "fts_cat_combosel";
		public const string fts_cat_defname = "fts_cat_defname";

		public const string fts_bdcat_displayfallback = "fts_bdcat_displayfallback";

		/// <summary>
		/// Declaration order here differs from the filter table's numbering, where stunts come
		/// before vehicles and props after both. ToResKey maps by name, so this order carries no
		/// meaning.
		/// </summary>
		public const string ft_cat_cast = "ft_cat_cast";
		public const string ft_cat_extras = "ft_cat_extras";
		public const string ft_cat_props = "ft_cat_props";
		public const string ft_cat_vehicles = "ft_cat_vehicles";
		public const string ft_cat_stunts = "ft_cat_stunts";
		public const string ft_cat_fx = "ft_cat_fx";
		public const string ft_cat_costumes = "ft_cat_costumes";
		public const string ft_cat_makeup = "ft_cat_makeup";
		public const string ft_cat_animals = "ft_cat_animals";
		public const string ft_cat_music = "ft_cat_music";
		public const string ft_cat_sound = "ft_cat_sound";
		public const string ft_cat_setdressing = "ft_cat_setdressing";
		public const string ft_cat_greenery = "ft_cat_greenery";
		public const string ft_cat_specialequip = "ft_cat_specialequip";
		public const string ft_cat_security = "ft_cat_security";
		public const string ft_cat_labor = "ft_cat_labor";
		public const string ft_cat_shot = "ft_cat_shot";
		public const string ft_cat_opticalfx = "ft_cat_opticalfx";
		public const string ft_cat_mechfx = "ft_cat_mechfx";
		public const string ft_cat_compfx = "ft_cat_compfx";
		public const string ft_cat_misc = "ft_cat_misc";
		public const string ft_cat_notes = "ft_cat_notes";
		public const string ft_cat_uncategorized = "ft_cat_uncategorized";

		protected str_bdcat_reskeys()
		{
		}
	}

	/// <summary>
	/// Resource keys for default names of new breakdown items: one per category, plus location,
	/// default and custom entries, and a display fallback key.
	/// </summary>
	public class str_bdi_reskeys
	{
		public const string fts_bdi_defname_newloc = "fts_bdi_defname_newloc";
		public const string fts_bdi_defname_default = "fts_bdi_defname_default";
		public const string fts_bdi_defname_newcast = "fts_bdi_defname_newcast";
		public const string fts_bdi_defname_newextras = "fts_bdi_defname_newextras";
		public const string fts_bdi_defname_newprop = "fts_bdi_defname_newprop";
		/// <summary>
		/// The identifier is plural but the value is singular; anything keyed on the string sees
		/// fts_bdi_defname_newvehicle.
		/// </summary>
		public const string fts_bdi_defname_newvehicles = "fts_bdi_defname_newvehicle";
		public const string fts_bdi_defname_newstunt = "fts_bdi_defname_newstunt";
		public const string fts_bdi_defname_newfx = "fts_bdi_defname_newfx";
		public const string fts_bdi_defname_newcostume = "fts_bdi_defname_newcostume";
		public const string fts_bdi_defname_newmakeup = "fts_bdi_defname_newmakeup";
		public const string fts_bdi_defname_newanimal = "fts_bdi_defname_newanimal";
		public const string fts_bdi_defname_newmusic = "fts_bdi_defname_newmusic";
		public const string fts_bdi_defname_newsound = "fts_bdi_defname_newsound";
		public const string fts_bdi_defname_newsetdressing = "fts_bdi_defname_newsetdressing";
		public const string fts_bdi_defname_newgreenery = "fts_bdi_defname_newgreenery";
		public const string fts_bdi_defname_newspecialequip = "fts_bdi_defname_newspecialequip";
		public const string fts_bdi_defname_newsecurity = "fts_bdi_defname_newsecurity";
		public const string fts_bdi_defname_newlabor = "fts_bdi_defname_newlabor";
		public const string fts_bdi_defname_newshot = "fts_bdi_defname_newshot";
		public const string fts_bdi_defname_newopticalfx = "fts_bdi_defname_newopticalfx";
		public const string fts_bdi_defname_newmechfx = "fts_bdi_defname_newmechfx";
		public const string fts_bdi_defname_newcompfx = "fts_bdi_defname_newcompfx";
		public const string fts_bdi_defname_newmisc = "fts_bdi_defname_newmisc";
		public const string fts_bdi_defname_newnotes = "fts_bdi_defname_newnotes";
		public const string fts_bdi_defname_newuncategorized = "fts_bdi_defname_newuncategorized";
		public const string fts_bdi_defname_newcustom = "fts_bdi_defname_newcustom";

		public const string fts_bdi_displayfallback = "fts_bdi_displayfallback";

		protected str_bdi_reskeys()
		{
		}
	}

	/// <summary>
	/// Resource keys for item and category editing UI: field labels, two delete prompts, and
	/// parallel add, modify, cut, copy, paste and delete actions. Item actions carry the
	/// fts_bdi_ui_ prefix and category actions fts_bdcat_ui_, even though all sit in this class.
	/// </summary>
	public class str_bdi_ui
	{
		public const string fts_bdi_ui_bdcat = "fts_bdi_ui_bdcat";
		public const string fts_bdi_ui_id = "fts_bdi_ui_id";
		public const string fts_bdi_ui_display = "fts_bdi_ui_display";
		public const string fts_bdi_ui_ahd = "fts_bdi_ui_ahd";
		public const string fts_bdi_ui_udp = "fts_bdi_ui_udp";
		public const string fts_bdi_ui_notes = "fts_bdi_ui_notes";
		public const string fts_bdi_ui_locked = "fts_bdi_ui_locked";
		public const string fts_bdi_ui_primary_contact = "fts_bdi_ui_primary_contact";

		public const string fts_bdi_ui_delete_formatspec = "fts_bdi_ui_delete_formatspec";
		public const string fts_bdi_ui_delete_confirm = "fts_bdi_ui_delete_confirm";

		public const string fts_bdi_ui_addnew = "fts_bdi_ui_addnew";
		public const string fts_bdi_ui_modify = "fts_bdi_ui_modify";
		public const string fts_bdi_ui_cut = "fts_bdi_ui_cut";
		public const string fts_bdi_ui_copy = "fts_bdi_ui_copy";
		public const string fts_bdi_ui_paste = "fts_bdi_ui_paste";
		public const string fts_bdi_ui_delete = "fts_bdi_ui_delete";

		public const string fts_bdcat_ui_addnew = "fts_bdcat_ui_addnew";
		public const string fts_bdcat_ui_modify = "fts_bdcat_ui_modify";
		public const string fts_bdcat_ui_cut = "fts_bdcat_ui_cut";
		public const string fts_bdcat_ui_copy = "fts_bdcat_ui_copy";
		public const string fts_bdcat_ui_paste = "fts_bdcat_ui_paste";
		public const string fts_bdcat_ui_delete = "fts_bdcat_ui_delete";

		public const string fts_bdi_cut_exists_in_bdsheet = "fts_bdi_cut_exists_in_bdsheet";
		public const string fts_bdi_backlinks_pre = "fts_bdi_backlinks_pre";

		protected str_bdi_ui()
		{
		}
	}

	/// <summary>
	/// Resource keys for four buttons; each value equals its identifier.
	/// </summary>
	public class str_buttons
	{
		public const string fts_cal_btn = "fts_cal_btn";
		public const string fts_cal_btn_noacc = "fts_cal_btn_noacc";
		public const string fts_schedule_btn = "fts_schedule_btn";
		public const string fts_sheet_btn = "fts_sheet_btn";

		protected str_buttons()
		{
		}
	}

	/// <summary>
	/// Resource keys for context menu entries, including three for docking, undocking and closing.
	/// </summary>
	public class str_ft_contextmenus
	{
		public const string fts_cm_showinfo = "fts_cm_showinfo";
		public const string fts_cm_schedule = "fts_cm_schedule";
		public const string fts_cm_breakdown_sheet = "fts_cm_breakdown_sheet";
		public const string fts_cm_bdi = "fts_cm_bdi";
		public const string fts_cm_sheet_items = "fts_cm_sheet_items";
		public const string fts_cm_sheet_newitem = "fts_cm_sheet_newitem";
		public const string fts_cm_sec_dock = "fts_cm_sec_dock";
		public const string fts_cm_sec_undock = "fts_cm_sec_undock";
		public const string fts_cm_sec_close = "fts_cm_sec_close";

		protected str_ft_contextmenus()
		{
		}
	}

	/// <summary>
	/// String keys whose names carry the ddkey prefix, for two grid lists and a schedule entry;
	/// each value equals its identifier.
	/// </summary>
	public class str_ft_ddkeys
	{
		public const string fts_ddkey_gridlist_bdi = "fts_ddkey_gridlist_bdi";
		public const string fts_ddkey_gridlist_skedentries = "fts_ddkey_gridlist_skedentries";
		public const string fts_ddkey_schedule_entry = "fts_ddkey_schedule_entry";

		protected str_ft_ddkeys()
		{
		}
	}

	/// <summary>
	/// Unlike the other classes, this one mixes two integer constants, 1 and 2, with two string
	/// resource keys. The integers are not resource keys and must stay distinct.
	/// </summary>
	public class str_ft_dlg
	{
		public const int ft_import_fdr_rtf_idx = 1;
		public const int ft_import_color_coded_rtf = 2;

		public const string ft_file_import_imex_title = "ft_file_import_imex_title";
		public const string ft_file_import_imex_filter = "ft_file_import_imex_filter";

		protected str_ft_dlg()
		{
		}
	}

	/// <summary>
	/// Short category filter names, which are the inputs ToResKey accepts. Twenty-three of them
	/// have a matching ft_cat_ resource key. All and Remaining are not in ToResKey's table, so it
	/// returns null for them.
	/// </summary>
	public class str_categorylist_filters
	{
		public const string Cast = "Cast";
		public const string Extras = "Extras";
		public const string Stunts = "Stunts";
		public const string Vehicles = "Vehicles";
		public const string Props = "Props";
		public const string FX = "FX";
		public const string Costumes = "Costumes";
		public const string Makeup = "Makeup";
		public const string Animals = "Animals";
		public const string Music = "Music";
		public const string Sound = "Sound";
		public const string SetDressing = "SetDressing";
		public const string Greenery = "Greenery";
		public const string SpecialEquipment = "SpecialEquipment";
		public const string Security = "Security";
		public const string Labor = "Labor";
		public const string Shot = "Shot";
		public const string OpticalFX = "OpticalFX";
		public const string MechanicalFX = "MechanicalFX";
		public const string ComputerFX = "ComputerFX";
		public const string Misc = "Misc";
		public const string Notes = "Notes";
		public const string Uncategorized = "Uncategorized";
		public const string All = "All";
		public const string Remaining = "Remaining";

		/// <summary>
		/// Maps a filter name to a switch index. It is null until the first ToResKey call, which
		/// builds it, and is reused afterwards. The indexes mean nothing outside ToResKey; they
		/// only need to match its switch cases.
		/// </summary>
		private static Hashtable ce;

		protected str_categorylist_filters()
		{
		}

		/// <summary>
		/// Lookup is exact and case-sensitive because the Hashtable uses the string's own equality,
		/// so Props gives ft_cat_props but props gives null.
		/// </summary>
		public static string ToResKey(string filter)
		{
			if (ce == null)
			{
				// The table is filled in a local and assigned to ce only after all 23 entries are
				// added. Add throws on a duplicate key, but all 23 constants differ. A capacity of
				// 48 with load factor 0.5 holds the 23 entries.
				Hashtable ch = new Hashtable(48, 0.5f);
				ch.Add(Cast, 0);
				ch.Add(Extras, 1);
				ch.Add(Stunts, 2);
				ch.Add(Vehicles, 3);
				ch.Add(Props, 4);
				ch.Add(FX, 5);
				ch.Add(Costumes, 6);
				ch.Add(Makeup, 7);
				ch.Add(Animals, 8);
				ch.Add(Music, 9);
				ch.Add(Sound, 10);
				ch.Add(SetDressing, 11);
				ch.Add(Greenery, 12);
				ch.Add(SpecialEquipment, 13);
				ch.Add(Security, 14);
				ch.Add(Labor, 15);
				ch.Add(Shot, 16);
				ch.Add(OpticalFX, 17);
				ch.Add(MechanicalFX, 18);
				ch.Add(ComputerFX, 19);
				ch.Add(Misc, 20);
				ch.Add(Notes, 21);
				ch.Add(Uncategorized, 22);

				ce = ch;
			}

		    // This check comes after the table build, so even a null or empty call builds the
		    // table before returning null.
		    if (filter == null || filter.Length < 1)
		        return null;
            // Any string starting with ft_cat_ is returned unchanged, known key or not, so both
            // ft_cat_props and ft_cat_anything come back as given.
            if (filter.StartsWith("ft_cat_"))
				return filter;
			// The Hashtable indexer gives null for a missing key, so unknown names such as All,
			// Remaining or fts_cat_defname end here with null instead of an exception.
			object index = ce[filter];
			if (index == null)
				return null;
			// The unboxing cast succeeds because every table value was added as an int. Example:
			// SetDressing finds 11, and case 11 returns ft_cat_setdressing.
			switch ((int)index)
			{
				case 0:
					return str_bdcat_reskeys.ft_cat_cast;
				case 1:
					return str_bdcat_reskeys.ft_cat_extras;
				case 2:
					return str_bdcat_reskeys.ft_cat_stunts;
				case 3:
					return str_bdcat_reskeys.ft_cat_vehicles;
				case 4:
					return str_bdcat_reskeys.ft_cat_props;
				case 5:
					return str_bdcat_reskeys.ft_cat_fx;
				case 6:
					return str_bdcat_reskeys.ft_cat_costumes;
				case 7:
					return str_bdcat_reskeys.ft_cat_makeup;
				case 8:
					return str_bdcat_reskeys.ft_cat_animals;
				case 9:
					return str_bdcat_reskeys.ft_cat_music;
				case 10:
					return str_bdcat_reskeys.ft_cat_sound;
				case 11:
					return str_bdcat_reskeys.ft_cat_setdressing;
				case 12:
					return str_bdcat_reskeys.ft_cat_greenery;
				case 13:
					return str_bdcat_reskeys.ft_cat_specialequip;
				case 14:
					return str_bdcat_reskeys.ft_cat_security;
				case 15:
					return str_bdcat_reskeys.ft_cat_labor;
				case 16:
					return str_bdcat_reskeys.ft_cat_shot;
				case 17:
					return str_bdcat_reskeys.ft_cat_opticalfx;
				case 18:
					return str_bdcat_reskeys.ft_cat_mechfx;
				case 19:
					return str_bdcat_reskeys.ft_cat_compfx;
				case 20:
					return str_bdcat_reskeys.ft_cat_misc;
				case 21:
					return str_bdcat_reskeys.ft_cat_notes;
				case 22:
					return str_bdcat_reskeys.ft_cat_uncategorized;
				// Every stored index from 0 to 22 has a case, so this branch is reached only if an
				// index has no matching case; it then yields null.
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// Sheet field names, each equal to its identifier and prefixed Sheet. The SheetLocation group
	/// parallels names in str_fields_loc, for example SheetLocationName beside LocName and
	/// SheetLocationContactNameAndAllTels beside LocContactNameAndAllTels.
	/// </summary>
	public class str_fields_sheet
	{
		public const string SheetCategoryList = "SheetCategoryList";
		public const string SheetCustomList = "SheetCustomList";
		public const string SheetDate = "SheetDate";
		public const string SheetDayNight = "SheetDayNight";
		public const string SheetElementSum = "SheetElementSum";
		public const string SheetIDList = "SheetIDList";
		public const string SheetIntExt = "SheetIntExt";
		public const string SheetSlug = "SheetSlug";
		public const string SheetLocationSlug = "SheetLocationSlug";
		public const string SheetLocationName = "SheetLocationName";
		public const string SheetLocationTel = "SheetLocationTel";
		public const string SheetLocationPermit = "SheetLocationPermit";
		public const string SheetLocationAddress = "SheetLocationAddress";
		public const string SheetLocationCity = "SheetLocationCity";
		public const string SheetLocationStateProvince = "SheetLocationStateProvince";
		public const string SheetLocationPostCode = "SheetLocationPostCode";
		public const string SheetLocationCountry = "SheetLocationCountry";
		public const string SheetLocationNotes = "SheetLocationNotes";
		public const string SheetLocationContactName = "SheetLocationContactName";
		public const string SheetLocationContactNameAndAllTels = "SheetLocationContactNameAndAllTels";
		public const string SheetPageCount = "SheetPageCount";
		public const string SheetScenes = "SheetScenes";
		public const string SheetScriptDay = "SheetScriptDay";
		public const string SheetScriptPage = "SheetScriptPage";
		public const string SheetSequence = "SheetSequence";
		public const string SheetSet = "SheetSet";
		public const string SheetSheetNumber = "SheetSheetNumber";
		public const string SheetSheetDay = "SheetSheetDay";
		public const string SheetSynopsis = "SheetSynopsis";
		public const string SheetDOW = "SheetDOW";
		public const string SheetBarCode = "SheetBarCode";
		public const string SheetStoryboard = "SheetStoryboard";

		protected str_fields_sheet()
		{
		}
	}

	/// <summary>
	/// A single field name for banner text.
	/// </summary>
	public class str_fields_banner
	{
		public const string BannerText = "BannerText";

		protected str_fields_banner()
		{
		}
	}

	/// <summary>
	/// Two daybreak field names, a full and a short text.
	/// </summary>
	public class str_fields_daybreak
	{
		public const string DaybreakText = "DaybreakText";
		public const string DaybreakTextShort = "DaybreakTextShort";
		protected str_fields_daybreak()
		{
		}
	}

	/// <summary>
	/// Day-level field names prefixed Day; each value equals its identifier.
	/// </summary>
	public class str_fields_callsheet
	{
		public const string DayShootDate = "DayShootDate";
		public const string DayCallTime = "DayCallTime";
		public const string DayQOTD = "DayQOTD";
		public const string DayTotalPages = "DayTotalPages";

		protected str_fields_callsheet()
		{
		}
	}

	/// <summary>
	/// Field names prefixed DOD. The four DODExpand names form one group, and each value equals its
	/// identifier.
	/// </summary>
	public class str_fields_dod
	{
		public const string DODCurPage = "DODCurPage";
		public const string DODShootMonth = "DODShootMonth";
		public const string DODExpandDOM = "DODExpandDOM";
		public const string DODExpandDOW = "DODExpandDOW";
		public const string DODExpandSD = "DODExpandSD";
		public const string DODExpandSWF = "DODExpandSWF";

		protected str_fields_dod()
		{
		}
	}

	/// <summary>
	/// Schedule field names for name, start date and total strips.
	/// </summary>
	public class str_fields_schedule
	{
		public const string ScheduleName = "ScheduleName";
		public const string ScheduleStartDate = "ScheduleStartDate";
		public const string ScheduleTotalStrips = "ScheduleTotalStrips";

		protected str_fields_schedule()
		{
		}
	}

	/// <summary>
	/// Location field names prefixed Loc. The LocContact group parallels the ItemContact group in
	/// str_fields_bdi and the contact names in str_fields_contact.
	/// </summary>
	public class str_fields_loc
	{
		public const string LocName = "LocName";
		public const string LocTel = "LocTel";
		public const string LocAddress = "LocAddress";
		public const string LocCity = "LocCity";
		public const string LocStateProv = "LocStateProv";
		public const string LocPostCode = "LocPostCode";
		public const string LocCountry = "LocCountry";
		public const string LocPermit = "LocPermit";
		public const string LocStartDate = "LocStartDate";
		public const string LocFinishDate = "LocFinishDate";
		public const string LocTotalDays = "LocTotalDays";
		public const string LocOccurrences = "LocOccurrences";
		public const string LocTotalPages = "LocTotalPages";
		public const string LocSceneList = "LocSceneList";
		public const string LocScriptDays = "LocScriptDays";
		public const string LocSequenceList = "LocSequenceList";
		public const string LocSetList = "LocSetList";
		public const string LocSheetList = "LocSheetList";
		public const string LocContactName = "LocContactName";
		public const string LocContactFullHomeAddress = "LocContactFullHomeAddress";
		public const string LocContactFullBusinessAddress = "LocContactFullBusinessAddress";
		public const string LocContactAllTels = "LocContactAllTels";
		public const string LocContactMobileTel = "LocContactMobileTel";
		public const string LocContactHomeTel = "LocContactHomeTel";
		public const string LocContactBizTel = "LocContactBizTel";
		public const string LocContactFaxTel = "LocContactFaxTel";
		public const string LocContactNameAndAllTels = "LocContactNameAndAllTels";
		public const string LocNotes = "LocNotes";

		protected str_fields_loc()
		{
		}
	}

	/// <summary>
	/// Contact field names prefixed Contact. The business and home address parts come in parallel
	/// sets, alongside combined forms such as ContactFullBizAddress and ContactAllTels.
	/// </summary>
	public class str_fields_contact
	{
		public const string ContactDisplayName = "ContactDisplayName";
		public const string ContactLastName = "ContactLastName";
		public const string ContactMidName = "ContactMidName";
		public const string ContactFirstName = "ContactFirstName";
		public const string ContactEmailPrimary = "ContactEmailPrimary";
		public const string ContactEmailSecondary = "ContactEmailSecondary";
		public const string ContactEmailSMS = "ContactEmailSMS";
		public const string ContactJob = "ContactJob";
		public const string ContactMobilePhone = "ContactMobilePhone";
		public const string ContactNotes = "ContactNotes";
		public const string ContactRequiresChaperone = "ContactRequiresChaperone";
		public const string ContactSchedulingOptions = "ContactSchedulingOptions";
		public const string ContactBizCompany = "ContactBizCompany";
		public const string ContactBizPhone = "ContactBizPhone";
		public const string ContactBizFax = "ContactBizFax";
		public const string ContactBizAddress = "ContactBizAddress";
		public const string ContactBizCity = "ContactBizCity";
		public const string ContactBizStateProv = "ContactBizStateProv";
		public const string ContactBizPostCode = "ContactBizPostCode";
		public const string ContactBizCountry = "ContactBizCountry";
		public const string ContactHomePhone = "ContactHomePhone";
		public const string ContactHomeAddress = "ContactHomeAddress";
		public const string ContactHomeCity = "ContactHomeCity";
		public const string ContactHomeStateProv = "ContactHomeStateProv";
		public const string ContactHomePostCode = "ContactHomePostCode";
		public const string ContactHomeCountry = "ContactHomeCountry";
		public const string ContactFullBizAddress = "ContactFullBizAddress";
		public const string ContactFullHomeAddress = "ContactFullHomeAddress";
		public const string ContactNameAndAllTels = "ContactNameAndAllTels";
		public const string ContactAllTels = "ContactAllTels";
		public const string ContactReferencedIn = "ContactReferencedIn";

		protected str_fields_contact()
		{
		}
	}

	/// <summary>
	/// Item field names prefixed Item. Besides the dates, day counts, lists and contact group
	/// shared in shape with str_fields_loc, this class adds tag, category and pay fields. Each
	/// value equals its identifier.
	/// </summary>
	public class str_fields_bdi
	{
		public const string ItemCustom = "ItemCustom";
		public const string ItemUserTag = "ItemUserTag";
		public const string ItemName = "ItemName";
		public const string ItemCategory = "ItemCategory";
		public const string ItemStartDate = "ItemStartDate";
		public const string ItemFinishDate = "ItemFinishDate";
		public const string ItemTotalDays = "ItemTotalDays";
		public const string ItemOccurrences = "ItemOccurrences";
		public const string ItemHoldDays = "ItemHoldDays";
		public const string ItemWorkDays = "ItemWorkDays";
		public const string ItemHolidayDays = "ItemHolidayDays";
		public const string ItemTravelDays = "ItemTravelDays";
		public const string ItemCoTravelDays = "ItemCoTravelDays";
		public const string ItemTotalPages = "ItemTotalPages";
		public const string ItemLocationList = "ItemLocationList";
		public const string ItemSceneList = "ItemSceneList";
		public const string ItemScriptDays = "ItemScriptDays";
		public const string ItemSequenceList = "ItemSequenceList";
		public const string ItemSetList = "ItemSetList";
		public const string ItemSheetList = "ItemSheetList";
		public const string ItemTagAndName = "ItemTagAndName";
		public const string ItemContactName = "ItemContactName";
		public const string ItemContactFullHomeAddress = "ItemContactFullHomeAddress";
		public const string ItemContactFullBusinessAddress = "ItemContactFullBusinessAddress";
		public const string ItemContactAllTels = "ItemContactAllTels";
		public const string ItemContactMobileTel = "ItemContactMobileTel";
		public const string ItemContactHomeTel = "ItemContactHomeTel";
		public const string ItemContactBizTel = "ItemContactBizTel";
		public const string ItemContactFaxTel = "ItemContactFaxTel";
		public const string ItemContactNameAndAllTels = "ItemContactNameAndAllTels";
		public const string ItemNotes = "ItemNotes";
		public const string ItemPayRate = "ItemPayRate";
		public const string ItemPayStyle = "ItemPayStyle";
		public const string ItemPayCurrency = "ItemPayCurrency";
		public const string ItemPaySlug = "ItemPaySlug";
		public const string ItemAccount = "ItemAccount";
		public const string ItemMinPay = "ItemMinPay";

		protected str_fields_bdi()
		{
		}
	}

	/// <summary>
	/// Show-level field names, including four numbered misc fields.
	/// </summary>
	public class str_fields_show
	{
		public const string ShowPictureTitle = "ShowPictureTitle";
		public const string ShowProdNo = "ShowProdNo";
		public const string ShowCompany = "ShowCompany";
		public const string ShowScriptDated = "ShowScriptDated";
		public const string ShowPreparedBy = "ShowPreparedBy";
		public const string ShowTiming = "ShowTiming";
		public const string ShowEpisodeNo = "ShowEpisodeNo";
		public const string ShowMiscOne = "ShowMiscOne";
		public const string ShowMiscTwo = "ShowMiscTwo";
		public const string ShowMiscThree = "ShowMiscThree";
		public const string ShowMiscFour = "ShowMiscFour";

		protected str_fields_show()
		{
		}
	}

	/// <summary>
	/// Keys for six grid lists, each value equal to its identifier.
	/// </summary>
	public class str_ft_gridlists
	{
		public const string fts_gridlist_schedule_entries = "fts_gridlist_schedule_entries";
		public const string fts_gridlist_schedules = "fts_gridlist_schedules";
		public const string fts_gridlist_bd_sheets = "fts_gridlist_bd_sheets";
		public const string fts_gridlist_bd_categories = "fts_gridlist_bd_categories";
		public const string fts_gridlist_bd_items = "fts_gridlist_bd_items";
		public const string fts_gridlist_reports = "fts_gridlist_reports";

		protected str_ft_gridlists()
		{
		}
	}

	/// <summary>
	/// Resource keys for the help-about title, version label and body text.
	/// </summary>
	public class str_helpabout
	{
		public const string fts_helpabout_title = "fts_helpabout_title";
		public const string fts_helpabout_version_label = "fts_helpabout_version_label";
		public const string fts_helpabout_schpiel = "fts_helpabout_schpiel";
		protected str_helpabout()
		{
		}
	}
}

namespace Galdero.Util {
	using System;
	using System.Collections;
	using System.Text;
	using System.Windows.Forms;

	//
	// class LocationsUtil
	//
	// Just a place to hang static functions referring to t_location_10
    // items.
    //
	public class LocationsUtil {
		/// <summary>
		/// Protected so the class is not created directly; every member is static.
		/// </summary>
		protected LocationsUtil() {
		}

		// FigureDefaultName
		//
		public static string FigureDefaultName(AppRoot root, IDataStore items) {
			try {
				if (root == null) {
					return "(Unknown)";
				}
				string defName;
				if (items != null) {
					defName = root.ResStr("ts_location_defname");
					if (defName != null && defName.Length >= 1) {
						int nItems = items.TableCount("t_location_10");
						if (nItems < 0) {
							nItems = 0;
						}
						// The suggested number is one past the current count, so with 3 locations
						// stored the new name gets 4. The count is clamped at zero first so a
						// negative count still yields 1. Deleting locations can make this repeat
						// an existing name.
						nItems++;
						defName = UtilMisc.ComposeNumberedStr(defName, nItems);
						if (defName != null && defName.Length >= 1) {
							return defName;
						}
					}
				}

				// Reached when items is null, the default-name resource is missing or empty, or
				// composing the numbered name gave nothing; the result may itself be null if that
				// resource is missing.
				string failStr = root.ResStr("ts_location_displayfallback");
				return failStr;
			}
			catch(Exception e) {
				// All failures are logged and turned into "(Unknown)" so callers always get a
				// displayable string unless the fallback resource is missing.
				Diag.LogException(e);
				return "(Unknown)";
			}
		}

		// NewLocationHash
		//
		// Utility if we want to make a new location.
		//
		// Args
		//   items - t_location_10 items must be here for defname to work
		//
		//  Returns a deep hash usable with items.AddDeepHash()
		//
		public static DeepHash NewLocationHash(AppRoot root, IDataStore items, CmdEventArgs cmd)
		{
			try
			{
				if (root == null)
				{
					return null;
				}
				if (cmd == null)
				{
					return null;
				}
				if (items == null)
				{
					return null;
				}

				// Only the item type and name are filled in; the hash is meant for
				// items.AddDeepHash(), and any other fields are left for the caller to set.
				DeepHash dh = new DeepHash();
				string defName = FigureDefaultName(root, items);
				// FigureDefaultName can return null or empty via the fallback resource, so a fixed
				// name is forced here to keep the new location named.
				if (defName == null || defName.Length < 1)
				{
					defName = "(Unknown)";
				}
				dh.Set("t_common_10",
					"t_common_10_item_type", "t_location_10");
				dh.Set("t_location_10",
					"t_location_10_name", defName);

				return dh;
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		// GetLocations
		//
		// Get ArrayList of Items that are just locations.
		//
		// Args
		//   items - datastore to use
		//
		// Returns array of items that are t_location_10s or null.
		//
		public static ArrayList GetLocations(IDataStore items)
		{
			try
			{
				if (items == null)
				{
					return null;
				}

				// find all t_location_10s
				//
				ArrayList locItems = items.FindItems_ByTable("t_location_10");
				// An empty result is reported as null, so callers test only for null and never see
				// an empty list.
				if (locItems == null || locItems.Count < 1)
				{
					return null;
				}

				return locItems;
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		// GetAlphaSortedGuids
		//
		// Simplified equivalent of GetIdSorted because typically
		// locations don't change much and are not going to target of a
		// massive AddRange().
		//
		// Returns ArrayList of all locations alphabetical sorted on
		// display name or null.
		//
		public static ArrayList GetAlphaSortedGuids(IDataStore items)
		{
			try
			{
				ArrayList locItems = GetLocations(items);
				if (locItems == null || locItems.Count < 1)
				{
					return null;
				}
				

				// sort case insens. on display name
				//
				ItemGuidAlphaComparer cmp = new ItemGuidAlphaComparer(items,
					"t_location_10", "t_location_10_name");
				// The sort is in place on the list returned from the store's lookup, comparing
				// case-insensitively on the location name.
				locItems.Sort(cmp);

				return locItems;
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		// ContactStringFromLoc_FormattedFromSettingKey
		//
		public static string ContactStringFromLoc_FormattedFromSettingKey(AppRoot root,
			Item loc, string attr, string setting)
		{
			try
			{
				if (loc == null) {
					return null;
				}
				// Locations hold no contact data of their own; every contact getter follows this
				// link. A location with no linked contact gives a null co, and handling that is
				// left to the ContactsUtil call.
				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.ContactStringFormattedFromSettingKey(
					root, co, attr, setting);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		// ContactAllTelsFromLoc
		//
		// Attempt to locate contact item, build full string including
		// all associated telephone numbers.  Locations don't have
		// their own tels, only contact items do.
		//
		public static string ContactAllTelsFromLoc(AppRoot root, Item loc)
		{
			try
			{
				if (loc == null) {
					return null;
				}
				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.ContactAllTels(root, co);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		// ContactStringFromLocFormatted
		//
		// Args
		//   loc - loc item or null
		//   attr - t_location_10_whatever
		//   fmt - passed directly to Obj().Formatted
		//
		// Returns desired loc attr or null.
		//
		// Throws no exceptions.
		//
		public static string ContactStringFromLocFormatted(
			Item loc, string attr, string fmt)
		{
			try
			{
				if (loc == null) {
					return null;
				}
				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.ContactStringFormatted(co, attr, fmt);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		// ContactAttrStringFromLoc
		//
		// Get the contact-associated-with-location's attribute string or null.
		//
		// Args
		//   loc - which location do we care about?  location must have
		//         associated contact.
		//   attr - use Loc.Props for names.
		//
		// Returns trimmed attr value or null.
		//
		// Throws no exceptions.
		//
		public static string ContactAttrStringFromLoc(Item loc, string attr)
		{
			try
			{
				if (loc == null) {
					return null;
				}
				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.ContactAttrString(co, attr);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		// ContactNameFromLoc
		//
		// Attempt to locate contact item, build contact name.
		//
		public static string ContactNameFromLoc(AppRoot root, Item loc)
		{
			try
			{
				if (root == null) {
					return null;
				}
				if (loc == null) {
					return null;
				}
				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.FigureName(root, co);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		// ContactNameAndAllTelsFromLoc
		//
		// Attempt to locate contact item, build full string including
		// name and all associated telephone numbers.
		//
		public static string ContactNameAndAllTelsFromLoc(AppRoot root, Item loc)
		{
			try
			{
				if (root == null) {
					return null;
				}
				if (loc == null) {
					return null;
				}
				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.ContactNameAndAllTels(root, co);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		
		// FullHomeAddressFromLoc
		//
		// Get the home address attribute from associated contact; build Address,
		// City, State Zip string.
		//
		public static string FullHomeAddressFromLoc(AppRoot root, Item loc)
		{
			try
			{
				if (root == null)
				{
					return null;
				}
				if (loc == null) {
					return null;
				}

				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.FullHomeAddress(root, co);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}


		// FullBizAddressFromLoc
		//
		// Get the biz attr on given contact assoc. w/loc.
		// Build Address, City, State Zip string.
		//
		// Args
		//   root
		//   loc - must be t_location_10 type
		//
		// Returns formatted string or null.
		//
		public static string FullBizAddressFromLoc(AppRoot root, Item loc)
		{
			try
			{
				if (root == null)
				{
					return null;
				}
				if (loc == null) {
					return null;
				}
				Item co = loc.GetLink("t_location_10", "guid_location_10_contact");
				return ContactsUtil.FullBizAddress(root, co);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		public static string AddrCityStatePostCode(AppRoot root, Item loc)
		{
			try
			{
				// Order of keys sets the order in the line: address, city, state or province,
				// postal code.
				string[] keys = new string[] { "t_location_10_addr", "t_location_10_city",
												 "t_location_10_stateprov", "t_location_10_postcode" };
				return LocationSlug(root, loc, keys);
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		public static string LocationSlug(AppRoot root, Item loc, string[] keys)
		{
			try
			{
				if (root == null)
				{
					return null;
				}
				if (loc == null) {
					return null;
				}
				if (keys == null || keys.Length < 1)
				{
					return null;
				}

				StringBuilder sb = new StringBuilder();
				bool needComma = false;
				// A key whose value is empty or null appends nothing and clears needComma, so no
				// separator follows it and blank fields never produce ", , ". Example: addr "1
				// Main", city empty, state "OH" gives "1 Main, OH".
				foreach(string k in keys)
				{
					if (needComma)
					{
						sb.Append(", ");
					}
					needComma = false;
					string thisVal = loc.GetStringAttr("t_location_10", k);
					if (thisVal != null && thisVal.Length >= 1)
					{
						sb.Append(thisVal);
						needComma = true;
					}
				}	
				// Every key empty means nothing was appended; null is returned instead of an empty
				// string.
				if (sb.Length < 1)
				{
					return null;
				}
				// The separator is appended before a value is known, so a last non-empty key
				// followed by empty keys would not leave a trailing comma, but the trim step still
				// runs on the joined text before returning.
				string full = UtilMisc.TrimAndWhackComma(sb.ToString());
				return full;
			}
			catch(Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

	}	// class LocationsUtil
}

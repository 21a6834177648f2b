/*
 * Stores typed options in a Hash whose string keys end in a type suffix, and converts such a Hash
 * to and from a "key=value,key=value" string. Every key given to SetOpt, ContainsOpt, RemoveOpt or
 * GetOpt goes through ReplaceSepsForRoundTrip before the lookup, so a given raw key always reaches
 * the same entry. The typed getters end in the protected GetOpt, which reads the stored string and
 * takes its type from the key; UtilMisc helpers then convert it. The override methods write every
 * entry of one Hash into another as strings. Each public method catches and logs exceptions and
 * returns a fallback value.
 */
using System;
using System.Collections;
using System.Text;

using Galdero.Util.Doc;

namespace Galdero.Util
{
	// Opts - base class for dealing with "options", which
	//  are essentially "type-keyword" pairs.
	//  e.g. "rpt_string:Production Page=template.html,rpt_int:min_height=2700,rpt_int:min_width=1225,rpt_int:left_page_margin_pixel_size=61,rpt_int:top_page_margin_pixel_size=56"
	//
	//  The type of an option is taken from the suffix after the last '_'
	//  of its key; unknown or missing suffixes are treated as strings.
	//  Entry and field separators inside keys and values are replaced
	//  with ';' and '-' so that the string form round trips.
	public class Opts
	{
		/// <summary>
		/// These stand in for the ',' entry separator and the '=' field separator, so a value
		/// "a,b=c" is stored as "a;b-c". Nothing in this class turns them back into the original
		/// characters on read.
		/// </summary>
		protected const char _replace_sep_entry = ';';
		protected const char _replace_sep_field = '-';

		protected Opts()
			{
			}

		// FigureOpt..()
		protected static string FigureOptTypeAsString(string opt)
			{
			try
				{
				if (opt == null || opt.Length < 1)
					{ return "string" ; }

				// Takes the text after the last '_': "max_rows_int" gives "int", "page_size" gives
				// "size", and a key with no '_' gives "string". Any suffix is returned as is; only
				// FigureOptType and the public GetOpt fold unknown ones into string.
				int start = opt.LastIndexOf('_');
				if (start < 0)
					{ return "string"; }
				start += 1;
				// A key that ends in '_' has nothing after it, so it counts as a string.
				if (start >= opt.Length)
					{ return "string"; }

				string retval = opt.Substring(start);
				if (retval == null || retval.Length < 1)
					{ return "string"; }
				return retval;
				}
			catch (Exception e)
				{ Diag.LogException(e); return "string"; }
			}

		// FigureOptType
		public static Type FigureOptType(string opt)
			{
			try
				{
				string type = Opts.FigureOptTypeAsString(opt);
				if (type != null && type.Length >= 1)
					{
					// Matching is exact and case-sensitive, so "size" and "INT" both map to
					// typeof(string).
					switch (type)
						{
						case "bool"		: { return typeof(bool); }
						case "int"		: { return typeof(int); }
						case "long"		: { return typeof(long); }
						case "string"	: { return typeof(string); }
						}
					}
				return typeof(string);
				}
			catch (Exception e)
				{ Diag.LogException(e); return typeof(string); }
			}

		// SetOpt
		public static void SetOpt(Hash opts, string str_key, object val)
			{
			try
				{
				if (opts == null) { return; }
				if (str_key == null || str_key.Length < 1) { return; }

				string str = "";
				if (val !=null)
					{ str = val.ToString(); }

				// Remove unfortunate interference with round trip serialization.
				// Depending on where we are in the architecture, the values
				// we fetch from settings may have been string encoded
				// and stripped with ',' '=' '-' and ';'.
				//
				str_key = Opts.ReplaceSepsForRoundTrip(str_key);
				str = Opts.ReplaceSepsForRoundTrip(str);

				// An empty value, including a null val, removes the key instead of storing "". A
				// later GetOpt then reports the key as absent.
				if (str.Length < 1)
					{
					opts.SafeRemove(str_key);
					return;
					}

				opts.SafeSetStr(str_key, str);
				}
			catch (Exception e)
				{ Diag.LogException(e); return; }
			}

		// ContainsOpt
		public static bool ContainsOpt(Hash opts, string key)
			{
			try
				{
				if (opts == null) { return false; }
				if (key == null || key.Length < 1) { return false; }

				// The key is translated the same way SetOpt translates it, so a raw key that
				// contains ',' or '=' still finds its stored form.
				key = Opts.ReplaceSepsForRoundTrip(key);
				return opts.Contains(key);
				}
			catch (Exception e)
				{ Diag.LogException(e); return false; }
			}

		// RemoveOpt
		public static void RemoveOpt(Hash opts, string key)
			{
			try
				{
				if (opts == null) { return; }
				if (key == null || key.Length < 1) { return; }

				key = Opts.ReplaceSepsForRoundTrip(key);
				opts.SafeRemove(key);
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		// GetOpt
		public static object GetOpt(Hash opts, string key, out Type type)
			{
			// Set first so that every early return, and the catch, leave the caller with a null
			// type.
			type = null;
			try
				{
				if (opts == null)
					{ return null; }
				string str_type = null;
				string str = Opts.GetOpt(opts, key, out str_type);
				if (str_type == null)
					{ return null; }
				// A missing key still gets a type from its suffix, so the null string, not the
				// type, is what signals absence.
				if (str == null)
					{ return null; }
				// UtilMisc helpers convert the value, which is returned boxed; type tells the
				// caller which cast to use.
				switch (str_type)
					{
					case "bool"		:
						{
						type = typeof(Boolean);
						return UtilMisc.StringToBool(str);
						}

					case "int"		:
						{
						type = typeof(int);
						return UtilMisc.StringToPositiveInt(str);
						}

					case "long"		:
						{
						type = typeof(long);
						return UtilMisc.StringToPositiveLong(str);
						}

					case "string"	:
						{
						type = typeof(string);
						return str;
						}
					}

				// Unknown suffixes such as "size" fall back to the raw string.
				type = typeof(string);
				return str;
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}

		// ** GetOpt(), typed
		// GetOpt
		protected static string GetOpt(Hash opts, string str_key, out string str_type)
			{
			str_type = null;
			try
				{
				if (opts == null)
					{ return null; }

				str_key = Opts.ReplaceSepsForRoundTrip(str_key);
				// ReplaceSepsForRoundTrip turns a null key into "", which this check then rejects.
				if (str_key == null || str_key.Length < 1)
					{ return null; }

				// The type comes from the suffix of the key.
				str_type = Opts.FigureOptTypeAsString(str_key);

				// Checking Contains first separates an absent key, which returns null, from a
				// stored one.
				if (!opts.Contains(str_key))
					{ return null; }

				string str = opts.SafeGetStr(str_key);
				return str;
				}
			catch (Exception e)
				{ str_type = null; Diag.LogException(e); return null; }
			}

		// GetBoolOpt
		public static bool GetBoolOpt(Hash opts, string key)
			{
			try
				{
				bool found;
				bool retval = Opts.GetBoolOpt(opts, key, out found);
				// Here "not found" and "false" look the same; the overload with found tells them
				// apart.
				if (!found) { return false; }
				return retval;
				}
			catch (Exception e)
				{ Diag.LogException(e); return false; }
			}

		public static bool GetBoolOpt(Hash opts, string key, out bool found)
			{
			found = false;
			try
				{
				string type;
				// This call resolves to the protected overload, so raw is the stored string and
				// type is the bare suffix. found becomes true only when the key exists and its
				// suffix is exactly "bool".
				object raw = Opts.GetOpt(opts, key, out type);
				if (raw == null) { return false; }
				if (type == null) { return false; }
				if (!type.Equals("bool")) { return false; }
				bool retval = UtilMisc.StringToBool(raw.ToString());
				found = true;
				return retval;
				}
			catch (Exception e)
				{ Diag.LogException(e); found = false; return false; }
			}

		/// <summary>
		/// Returns -1 with found false when the key is absent or its suffix is not exactly "int".
		/// </summary>
		public static int GetIntOpt(Hash opts, string key, out bool found)
			{
			found = false;
			try
				{
				string type;
				object raw = Opts.GetOpt(opts, key, out type);
				if (raw == null) { return -1; }
				if (type == null) { return -1; }
				if (!type.Equals("int")) { return -1; }
				int retval = UtilMisc.StringToPositiveInt(raw.ToString());
				found = true;
				return retval;
				}
			catch (Exception e)
				{ Diag.LogException(e); found = false; return -1; }
			}

		/// <summary>
		/// Works like GetIntOpt, but for keys ending in "long".
		/// </summary>
		public static long GetLongOpt(Hash opts, string key, out bool found)
			{
			found = false;
			try
				{
				string type;
				object raw = Opts.GetOpt(opts, key, out type);
				if (raw == null) { return -1; }
				if (type == null) { return -1; }
				if (!type.Equals("long")) { return -1; }
				long retval = UtilMisc.StringToPositiveLong(raw.ToString());
				found = true;
				return retval;
				}
			catch (Exception e)
				{ Diag.LogException(e); found = false; return -1; }
			}

		public static string GetStringOpt(Hash opts, string key, out bool found)
			{
			found = false;
			try
				{
				string type;
				object raw = Opts.GetOpt(opts, key, out type);
				if (raw == null) { return ""; }
				if (type == null) { return ""; }
				// Only a suffix of exactly "string", or a key with no usable suffix, counts. A key
				// such as "page_size" reports not found even though a value is stored.
				if (!type.Equals("string")) { return ""; }
				string retval = raw.ToString();
				found = true;
				return retval;
				}
			catch (Exception e)
				{ Diag.LogException(e); found = false; return ""; }
			}

		// ** Overriding options: Implement "Ini-like" semantics for opts.

		// FigureOverride - return a new composition of the two Items
		public static Hash FigureOverride(Item item_orig, Item item_override)
			{
			try
				{
				Hash hash = null;
				// Starts from the original item's opts, or from an empty Hash when the item or its
				// opts are null, and writes the override entries into it.
				hash = item_orig == null ? new Hash() : item_orig.GetOpts();

				if (hash == null)
					{ hash = new Hash(); }

				OverrideOpts(hash, item_override);
				return hash;
				}
			catch (Exception e)
				{ Diag.LogException(e); return new Hash(); }
			}

		// OverrideOpts - opts to be overridden in the orig, Item rep
		public static bool OverrideOpts(Hash opts_orig, Item item_override)
			{
			try
				{
				if (opts_orig == null) { return false; }
				// A null override is a successful no-op; only a null target returns false.
				if (item_override == null) { return true; }

				Hash opts_override = item_override.GetOpts();
				return OverrideOpts(opts_orig, opts_override);
				}
			catch (Exception e)
				{ Diag.LogException(e); return false; }
			}

		// OverrideOpts - opts to be overridden in the orig, Hash Rep
		public static bool OverrideOpts(Hash opts_orig, Hash opts_override)
			{
			try
				{
				if (opts_orig == null) { return false; }

				if (opts_override == null) { return true; }
				if (opts_override.Empty) { return true; }

				IDictionaryEnumerator e =
					opts_override.GetDictEnumerator();

				while (e.MoveNext())
					{
					if (e.Key == null)
						{ continue; }

					string key = e.Key.ToString();
					// Override values are stored as strings, and empty ones are kept as "" rather
					// than removed as SetOpt would do. Keys are copied without separator
					// replacement.
					string val = (e.Value == null
									? ""
									: e.Value.ToString());

					// force the matching key's val in the orig to the val as in the override
					// Note that this leaves types in place, e.g. my_val_int => int in orig.
					opts_orig.SafeSetStr(key, val);
					}
				return true;
				}
			catch (Exception e)
				{ Diag.LogException(e); return false; }
			}
		// ** end of Overriding

		// StringToOpts
		public static Hash StringToOpts(string raw)
			{
			try
				{
				// Null or empty input gives null, not an empty Hash.
				if (raw == null || raw.Length < 1)
					{ return null; }

				return Opts.HashFromString(raw);
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}

		// OptsToString
		public static string OptsToString(Hash opts)
			{
			try
				{
				// An empty hash gives "", while an exception gives null.
				if (opts == null || opts.Count < 1)
					{ return ""; }

				return Opts.HashToString(opts);
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}

		// HashFromString
		public static Hash HashFromString(string str)
			{
			try
				{
				Hash hash = new Hash();
				// UtilMisc.HashFromString does the parsing, with ',' between entries and '='
				// between key and value, the same pair that HashToString writes.
				return UtilMisc.HashFromString(str, ',', '=');
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}

		// HashToString
		protected static string HashToString(Hash hash)
			{
			try
				{
				return Opts.HashToString(hash, ',', '=');
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}

		// ReplaceSepsForRoundTrip
		protected static string ReplaceSepsForRoundTrip(string str)
			{
			return Opts.ReplaceSepsForRoundTrip(str, ',', '=');
			}

		// ReplaceSepsForRoundTrip
		protected static string ReplaceSepsForRoundTrip(string str,
															char entrysep,
															char fieldsep)
			{
			try
				{
				// Rejects separators that equal their replacements, since replacing ';' with ';'
				// would leave entry separators inside the text. In that case the input comes back
				// unchanged, possibly null.
				if (entrysep == _replace_sep_entry
					|| fieldsep == _replace_sep_field)
					{
					Diag.LogWarning("ReplaceSepsForRoundTrip(): Cannot use '"
								+ _replace_sep_entry
								+ "' or '" + _replace_sep_field + "'"
								+ " for entry or field seps.");
					return str;
					}

				// Null or empty input returns "", so callers can test Length on the result.
				if (str == null || str.Length < 1)
					{ return ""; }

				// For example, "w=1,h" becomes "w-1;h".
				str = str.Replace(entrysep, Opts._replace_sep_entry);
				str = str.Replace(fieldsep, Opts._replace_sep_field);

				return str;
				}
			catch (Exception e)
				{ Diag.LogException(e); return ""; }
			}

		// HashToString
		protected static string HashToString(Hash hash, char entrysep, char fieldsep)
			{
			try
				{
				if (hash == null)
					{ return ""; }

				StringBuilder sb = new StringBuilder();

				IDictionaryEnumerator e = hash.GetDictEnumerator();
				while (e.MoveNext())
					{
					// The entry separator goes before every entry after the first, so two entries
					// write "a=1,b=2" with no trailing comma. Entry order follows the hash's
					// enumerator.
					if (sb.Length > 0)
						{ sb.Append(entrysep); }

					if (e.Key == null)
						{ continue; }

					string key = e.Key.ToString();
					string val = (e.Value == null
									? ""
									: e.Value.ToString());

					// Escaping each key and value stops an embedded ',' or '=' from splitting an
					// entry; for example, a value "1,2" is written as "1;2".
					key = Opts.ReplaceSepsForRoundTrip(key, entrysep, fieldsep);
					val = Opts.ReplaceSepsForRoundTrip(val, entrysep, fieldsep);

					sb.Append(key);
					sb.Append(fieldsep);
					sb.Append(val);
					}

				return sb.ToString();
				}
			catch (Exception e)
				{
				Diag.LogException(e);
				return "";
				}
			}

		// Append() - conveniences
		public static void Append(StringBuilder sb, string key, string val)
			{
			try
				{
				if (sb == null)
					{ return; }
				if (key == null || key.Length < 1)
					{ return; }
				// Empty keys or values are skipped. Unlike HashToString, nothing is escaped, so a
				// ',' or '=' inside them is written as is. Calls with ("a","1") and then ("b","2")
				// produce "a=1,b=2".
				if (val == null || val.Length < 1)
					{ return; }
				if (sb.Length > 0)
					{ sb.Append(','); }
				sb.Append(key);
				sb.Append('=');
				sb.Append(val);
				}
			catch (Exception e)
				{ Diag.LogException(e); return; }
			}

		} // end of Opts




	} // end of namespace Galdero.Util

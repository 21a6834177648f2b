/*
 * Stores a resource's availability as text: a header line starting with "BTC", then records
 * separated by carriage returns, with fields split by commas. Codes supplies the characters and
 * conversions. ConflictData parses the text, hands each following line to Factory.FromString and
 * keeps the results in Records, which exposes one day-of-week record plus per-date normal records.
 * DaysOfWeek keeps the weekly default as two aligned strings of day letters and availability
 * letters, and NormalRecords keys per-date overrides by calendar day. Mark adds a per-date record
 * only when it differs from the weekday default, and ToString writes the BTC10 header back.
 */
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Galdero.Util.Conflicts
{
	public class Codes
	{
		/// <summary>
		/// ToString always writes this full code as the header.
		/// </summary>
		public const string FormatPre = "BTC"; // 4th char is format version
		public const string Format10 = "BTC10";
		public const char RecordSep = '\r';
		public const char FieldSep = ',';

		public const string NormalRecord = "N";
		public const string DaysOfWeekRecord = "DOW";

		public const char Available = 'A';
		public const char Unavailable = 'U';
		/// <summary>
		/// Day letters are single characters, so Thursday uses R and Sunday uses Y to avoid
		/// clashing with T and S.
		/// </summary>
		public const char Monday = 'M';
		public const char Tuesday = 'T';
		public const char Wednesday = 'W';
		public const char Thursday = 'R';
		public const char Friday = 'F';
		public const char Saturday = 'S';
		public const char Sunday = 'Y';
		/// <summary>
		/// The default spec lists all seven days and the default data marks each one available,
		/// position by position.
		/// </summary>
		public const string DowSpecDefault = "MTWRFSY";
		public const string DowDataDefault = "AAAAAAA";
		public const char Error = '?';

		public const int MinutesInHours = 60;
		public const int HoursInDay = 24;
		public const int MinutesInDay = 1440;

		/// <summary>
		/// Each count is MinutesInDay divided by the block length, e.g. 1440 / 15 = 96.
		/// </summary>
		public const int _1Min_BlocksInDay = 1440;
		public const int _5Min_BlocksInDay = 288;
		public const int _10Min_BlocksInDay = 144;
		public const int _15Min_BlocksInDay = 96;
		public const int _30Min_BlocksInDay = 48;
		public const int _60Min_BlocksInDay = 24;		

		protected Codes()
		{
		}

		/// <summary>
		/// Any character other than Available, including Error, reads as unavailable.
		/// </summary>
		public static bool IsAvailable(char check)
		{
			try
			{
				switch(check)
				{
					case Available: return true;
					case Unavailable: return false;
					default: return false;
				}
			}
			catch(Exception ia_e)
			{
				Diag.LogException(ia_e);
				return false;
			}			
		}

		public static bool ValidDowCode(char dow_code)
		{
			try
			{
				DayOfWeek dow;
				bool b = CodeToDayOfWeek(dow_code, out dow);
				return b;
			}
			catch(Exception vdc_e)
			{
				Diag.LogException(vdc_e);
				return false;
			}
		}

		/// <summary>
		/// On a false return dow is left at Monday, so callers must check the result before using
		/// it.
		/// </summary>
		public static bool CodeToDayOfWeek(char c, out DayOfWeek dow)
		{
			dow = DayOfWeek.Monday;

			try
			{
				switch(c)
				{
					case Monday: dow = DayOfWeek.Monday; return true;
					case Tuesday: dow = DayOfWeek.Tuesday; return true;
					case Wednesday: dow = DayOfWeek.Wednesday; return true;
					case Thursday: dow = DayOfWeek.Thursday; return true;
					case Friday: dow = DayOfWeek.Friday; return true;
					case Saturday: dow = DayOfWeek.Saturday; return true;
					case Sunday: dow = DayOfWeek.Sunday; return true;
					default: return false;
				}
			}
			catch(Exception ctodow_e)
			{
				Diag.LogException(ctodow_e);
				return false;
			}
		}

		/// <summary>
		/// Values outside the seven named days give Error rather than throwing.
		/// </summary>
		public static char DayOfWeekToCode(DayOfWeek dow)
		{
			try
			{
				switch(dow)
				{
					case DayOfWeek.Monday: return Monday;
					case DayOfWeek.Tuesday: return Tuesday;
					case DayOfWeek.Wednesday: return Wednesday;
					case DayOfWeek.Thursday: return Thursday;
					case DayOfWeek.Friday: return Friday;
					case DayOfWeek.Saturday: return Saturday;
					case DayOfWeek.Sunday: return Sunday;
					default: return Error;
				}
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return Error;
			}
		}
	}

	public class ConflictData : IDisposable
	{
		// Our human, serialized format of choice, since we don't have a convenient binary channel for instance data
		// is a four-character text string that spec's the format version.

		// PREFIX Records
		//
		// BTC10<CRLF>
		// 
		// <normal-record-list> -or-
		// <normal-record-list><CRLF>
		// 
		// <day-of-week-record> -or-
		// <day-of-week-record><CRLF>
		//
		// where
		//	
		//	<normal-record-list>::= <normal-record>|<normal-record-list><CRLF><normal-record>
		//
		//	<day-of-week-record>::= <dow-cookie>,<dow-spec>,<dow-data>
		//
		//

		protected string _format = null;
		/// <summary>
		/// Created lazily by the Records property; while it is null nothing has been parsed or
		/// marked, and every date reads as available.
		/// </summary>
		protected Records _records = null;

		public ConflictData()
		{
		}

		/// <summary>
		/// Without records every date is available; otherwise Records decides.
		/// </summary>
		public bool IsAvailable(DateTime test)
		{
			try
			{
				if(_records == null) { return true; }
				return this.Records.IsAvailable(test);
			}
			catch(Exception ava_e)
			{
				Diag.LogException(ava_e);
				return false;
			}
		}

		/// <summary>
		/// An empty or missing header fails; the version digits after the prefix are not examined.
		/// </summary>
		protected bool ValidFormat
		{
			get
			{
				if(_format == null || _format.Length < 1) { return false; }
				if(_format.StartsWith(Codes.FormatPre) == true) { return true; }
				return false;
			}
		}

		public Records Records
		{
			get
			{
				if(_records == null) { _records = new Records(); }
				return _records;
			}
		}

		/// <summary>
		/// Null or empty text fails without touching existing records; otherwise the text is split
		/// on the carriage-return record separator before parsing.
		/// </summary>
		public bool Parse(string buf)
		{
			try
			{
				if(buf == null || buf.Length < 1) { return false; }
				string[] strs = UtilMisc.TrimAndSplit(buf, Codes.RecordSep);
				return Parse(strs);				
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// Needs a header plus at least one record, so a header-only buffer fails. Lines Factory
		/// cannot turn into records are skipped. Parsed records are added to whatever Records
		/// already holds.
		/// </summary>
		protected bool Parse(string[] strs)
		{
			if(strs == null || strs.Length < 2) { return false; }

			try
			{	
				_format = strs[0];
				if(this.ValidFormat == false) { return false; }

				for(int i=1;i<strs.Length;i++)
				{
					IRecord r = Factory.FromString(strs[i]);
					if(r == null) { continue; }
					this.Records.Add(r);
				}

				return true;
			}
			catch(Exception p_e)
			{
				Diag.LogException(p_e);
				return false;
			} 
		}

		/// <summary>
		/// Returns null rather than a half-filled object when parsing fails, disposing the
		/// discarded instance.
		/// </summary>
		public static ConflictData FromString(string buf)
		{
			ConflictData d = null;
			bool b;

			try
			{
				d = new ConflictData();
				b = d.Parse(buf);

				if(b == false)
				{
					d.Dispose(); 
					return null;
				}

				return d;
			}
			catch(Exception cd_fromstring_e)
			{
				Diag.LogException(cd_fromstring_e);
				return null;
			}
		}

		/// <summary>
		/// No records gives "", so an empty schedule serializes to nothing instead of a bare
		/// header. Otherwise the output is the header, one separator and the records' own text.
		/// </summary>
		public override string ToString()
		{
			try
			{
				if(_records == null) { return ""; }
				if(_records.Count < 1) { return ""; }

				StringBuilder sb = new StringBuilder();
				sb.Append(Codes.Format10);
				sb.Append(Codes.RecordSep);
				sb.Append(this.Records.ToString());
				return sb.ToString();
			}
			catch(Exception tostr_e)
			{
				Diag.LogException(tostr_e);
				return "";
			}
		}

		public void Dispose()
		{
			try
			{
				if(_records == null) { return; }
				_records.Dispose();
			}
			catch(Exception adje_e)
			{
				Diag.LogException(adje_e);
			}
		}

		public DaysOfWeek DowRecord
		{
			get
			{
				return this.Records.DowRecord;
			}
			set
			{
				this.Records.DowRecord = value;
			}
		}

		protected NormalRecords NormalRecords
		{
			get
			{
				return this.Records.NormalRecords;
			}
		}

		/// <summary>
		/// The weekday default is read before the date's existing override is removed, and a new
		/// override is added only when the wanted state differs from that default. Example: with
		/// Tuesdays marked U, marking a Tuesday available stores an A record for it. Marking it
		/// unavailable leaves no record, because the weekday rule already says so.
		/// </summary>
		public void Mark(DateTime dt, bool avail)
		{
			try
			{
				bool ow_avail = this.DowRecord.IsAvailable(dt.DayOfWeek);
				this.NormalRecords.Remove(dt);

				if(ow_avail ==  false &&  avail == false) { return; }
				if(ow_avail ==   true &&  avail ==  true) { return; }
				else if(ow_avail == false && avail == true)
				{
					// 'A' in place of 'U'									
					this.NormalRecords.Add(dt, Codes.Available);
				}
				else if(ow_avail ==  true && avail == false)
				{
					// 'U' in place of 'A'
					this.NormalRecords.Add(dt, Codes.Unavailable);					
				}
				else
				{
					Diag.LogWarning("Logic error in ConflictData.Mark()");
				}
			}
			catch(Exception mark_e)
			{
				Diag.LogException(mark_e);
			}
		}

		/// <summary>
		/// Each date is marked independently; a null or empty array does nothing.
		/// </summary>
		public void Mark(DateTime[] dts, bool avail)
		{
			try
			{
				if(dts == null || dts.Length < 1) { return; }
				foreach(DateTime dt in dts) { this.Mark(dt, avail); }
			}
			catch(Exception mark_e)
			{
				Diag.LogException(mark_e);
			}
		}

		/// <summary>
		/// Reads the serialized text from one attribute of the item. Null inputs, missing text or a
		/// failed parse all give null.
		/// </summary>
		public static  ConflictData FromItem(Item item, string str_table, string str_col)
		{
			try
			{
				if(item == null) { return null; }
				if(str_table == null || str_table.Length < 1) { return null; }
				if(str_col == null || str_col.Length < 1) { return null; }

				string buf = item.GetStringAttr(str_table, str_col);
				ConflictData cd = new ConflictData();
				bool b = cd.Parse(buf);

				if(b == false)
				{
					cd.Dispose();
					return null;
				}

				return cd;
			}
			catch(Exception fromitem_e)
			{
				Diag.LogException(fromitem_e);
				return null;
			}
		}

		public string Display(AppRoot root)
		{
			return this.Display(root, null);
		}

		/// <summary>
		/// A null separator is passed on, leaving Records to choose its default.
		/// </summary>
		public string Display(AppRoot root, string recordsep)
		{
			try
			{
				return Records.Display(root, recordsep);
			}
			catch(Exception disp_e)
			{
				Diag.LogException(disp_e);
				return null;
			}
		}
	}

	/// <summary>
	/// Weekly default held in three fields: a cookie that must equal DOW, a spec string of day
	/// letters, and a data string whose character at each position gives that day's availability.
	/// Example: spec MTWRFSY with data AAUAAAA makes Wednesday unavailable.
	/// </summary>
	public class DaysOfWeek : IRecord, IDisposable
	{
		protected const int NumFields = 3;

		protected const int CookieIdx = 0;
		protected const int SpecIdx = 1;
		protected const int DataIdx = 2;

		protected string[] _fields = null;

		public string CookieField
		{
			get
			{
				if(_fields == null) { return null; }
				return _fields[CookieIdx];
			}
		}

		public string SpecField
		{
			get
			{
				if(_fields == null) { return null; }
				return _fields[SpecIdx];
			}
		}

		public string DataField
		{
			get
			{
				if(_fields == null) { return null; }
				return _fields[DataIdx];
			}
		}

		/// <summary>
		/// Restores the default of every day available, discarding any current fields.
		/// </summary>
		public void SetBlank()
		{
			try
			{
				_fields = new string[3];
				_fields[CookieIdx] = Codes.DaysOfWeekRecord;
				_fields[SpecIdx] = Codes.DowSpecDefault;
				_fields[DataIdx] = Codes.DowDataDefault;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Valid means exactly three fields, a matching cookie, and spec and data that are
		/// non-empty and of equal length, which keeps every spec position paired with a data
		/// character.
		/// </summary>
		protected bool ValidState()
		{
			try
			{
				if(_fields == null || _fields.Length != NumFields) { return false; }

				if(Codes.DaysOfWeekRecord.Equals(this.CookieField) == false) { return false; }
				if(this.SpecField == null || this.SpecField.Length < 1) { return false; }
				if(this.DataField == null || this.DataField.Length < 1) { return false; }
				if(this.SpecField.Length != this.DataField.Length) { return false; }

				return true;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// Keeps the given array itself as the fields, so later changes by Mark are seen by anyone
		/// still holding it. The result reports whether the array forms a valid record.
		/// </summary>
		public bool Parse(string[] fields)
		{
			try
			{
				_fields = fields;
				return this.ValidState();
			}
			catch(Exception p_e)
			{
				Diag.LogException(p_e);
				return false;
			}
		}

		public void Mark(char dow_code, bool avail)
		{
			try
			{
				char availc = avail ? Codes.Available : Codes.Unavailable;
				this.Mark(dow_code, availc);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// An invalid state is replaced by the all-available default before marking, and unknown
		/// day letters are ignored. A day already in the spec has its data character replaced in
		/// place. A missing day is appended to both strings so their lengths stay equal; e.g. spec
		/// MTW with data AAA, marking F unavailable, gives MTWF and AAAU.
		/// </summary>
		public void Mark(char dow_code, char avail_code)
		{
			try
			{
				if(this.ValidState() == false) { this.SetBlank(); }
				if(Codes.ValidDowCode(dow_code) == false) { return; }

				int idx = SpecField.IndexOf(dow_code);
				if(idx >= 0)
				{
					char[] chars = this.DataField.ToCharArray();
					chars[idx] = avail_code;
					_fields[DataIdx] = new string(chars);
				}
				else
				{
					_fields[SpecIdx] = this.SpecField + dow_code;
					_fields[DataIdx] = this.DataField + avail_code;
				}
			}
			catch(Exception mark_e)
			{
				Diag.LogException(mark_e);
			}
		}

		public bool IsAvailable(DateTime test)
		{
			try
			{
				return this.IsAvailable(test.DayOfWeek);
			}
			catch(Exception ia_e)
			{
				Diag.LogException(ia_e);
				return false;
			}
		}

		public bool IsAvailable(DayOfWeek dow)
		{
			try
			{
				char c = Codes.DayOfWeekToCode(dow);
				if(c == Codes.Error) { return false; }
				return this.IsAvailable(c);
			}
			catch(Exception iadow_e)
			{
				Diag.LogException(iadow_e);
				return false;
			}
		}

		/// <summary>
		/// An empty spec or a day not listed means available, so omitted days default to free.
		/// </summary>
		public bool IsAvailable(char dow_code)
		{
			try
			{
				if(this.SpecField.Length < 1) { return true; }

				int idx = SpecField.IndexOf(dow_code);
				if(idx < 0) { return  true; }

				char result = DataField[idx];
				return Codes.IsAvailable(result);
			}
			catch(Exception iacdow_e)
			{
				Diag.LogException(iacdow_e);
				return false;
			}
		}

		/// <summary>
		/// Writes cookie, spec and data joined by commas, or "" when the state is invalid.
		/// </summary>
		public override string ToString()
		{
			try
			{
				if(ValidState() == false) { return ""; }
				string str = CookieField + Codes.FieldSep + SpecField + Codes.FieldSep + DataField;
				return str;
			}
			catch(Exception tostr_e)
			{
				Diag.LogException(tostr_e);
				return "";
			}
		}

		public void Dispose()
		{
			try
			{
				_fields = null;
			}
			catch(Exception adje_e)
			{
				Diag.LogException(adje_e);
			}
		}

		public string Display(AppRoot root)
		{
			return this.Display(root, null);
		}

		/// <summary>
		/// Lists the unavailable days as plural names in DayOfWeek order, which starts with Sunday,
		/// joined by sep (default ", "). Returns null when no day is unavailable or root is
		/// missing.
		/// </summary>
		public string Display(AppRoot root, string sep)
		{
			try
			{
				if(root == null) { return null; }
				if(sep == null || sep.Length < 1) { sep = ", "; }
				StringBuilder sb = new StringBuilder();
				DayOfWeek[] a = Enum.GetValues(typeof(DayOfWeek)) as DayOfWeek[];

				foreach(DayOfWeek dow in a)
				{
					if(IsAvailable(dow) == false)
					{
						if(sb.Length > 0) { sb.Append(sep); }
						sb.Append(UtilMisc.DayOfWeekStringPlural(dow, root));
					}
				}

				if(sb.Length < 1) { return null; }
				return sb.ToString();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
	}

	/// <summary>
	/// Per-date overrides of the weekly default, at most one per calendar day, keyed by text built
	/// from the day's start.
	/// </summary>
	public class NormalRecords : IDisposable
	{
		public int Count
		{
			get
			{
				if(_hash == null) { return 0; }
				return _hash.Count;
			}
		}

		protected Hash _hash = null;
		protected Hash Hash { get { if(_hash == null) { _hash = new Hash(); } return _hash; } }
		public void Clear()
		{
			try
			{
				if(_hash == null) { return; }
				_hash.Clear();
			}
			catch(Exception adje_e)
			{
				Diag.LogException(adje_e);
			}
		}

		protected string HashKey(Normal record)
		{
			try
			{
				if(record == null) { return null; }
				return HashKey(record.Date);
			}
			catch(Exception hkey_e)
			{
				Diag.LogException(hkey_e);
				return null;
			}
		}

		/// <summary>
		/// Normalizing to the start of day makes every time on one date map to the same key.
		/// </summary>
		protected string HashKey(DateTime dt)
		{
			try
			{
				DateTime start = UtilMisc.GetStartOfDay(dt);
				string key = UtilMisc.DateTimeToDDMMYYYY(start);
				return key;
			}
			catch(Exception hkey_e)
			{
				Diag.LogException(hkey_e);
				return null;
			}
		}

		public Normal Add(DateTime dt, char code)
		{
			try
			{
				Normal n = new Normal();
				bool b = n.Parse(dt, code.ToString());
				if(b == false) { return null; }
				this.Add(n);
				return n;
			}
			catch(Exception add_e)
			{
				Diag.LogException(add_e);
				return null;
			}
		}

		/// <summary>
		/// Any record already stored for the same day is replaced and the old one disposed, so no
		/// two records share a date. Records whose key cannot be computed are dropped.
		/// </summary>
		public void Add(Normal record)
		{
			try
			{
				if(record == null) { return; }

				string hkey = HashKey(record);
				if(hkey == null || hkey.Length < 1) { return; }

				if(this.Hash.Contains(hkey))
				{
					// Already have a record for this time; remove previous 
					// record and replace with new one.
					Normal n = this.Remove(hkey);
					n.Dispose();					
				}

				Hash.SafeSetObj(hkey, record);
			}
			catch(Exception add_e)
			{
				Diag.LogException(add_e);
			}
		}

		public void Remove(Normal record)
		{
			try
			{
				if(record == null) { return; }
				string hkey = HashKey(record);
				this.Remove(hkey);
			}
			catch(Exception rem_e)
			{
				Diag.LogException(rem_e);
			}
		}

		public Normal Remove(DateTime dt)
		{
			try
			{
				string key = UtilMisc.DateTimeToDDMMYYYY(dt);
				return this.Remove(key);
			}
			catch(Exception rem_e)
			{
				Diag.LogException(rem_e);
				return null;
			}
		}

		/// <summary>
		/// Returns the removed record without disposing it, leaving that to the caller; an unknown
		/// key returns null.
		/// </summary>
		public Normal Remove(string ddmmyyyy)
		{
			try
			{
				if(ddmmyyyy == null || ddmmyyyy.Length < 1) { return null; }
				Normal n = this.Get(ddmmyyyy);

				if(n != null)
				{
					this.Hash.SafeRemove(ddmmyyyy);
					return n;
				}

				return null;
			}
			catch(Exception rem_e)
			{
				Diag.LogException(rem_e);
				return null;
			}
		}

		public Normal Get(DateTime dt)
		{
			try
			{
				string key = HashKey(dt);
				return this.Get(key);
			}
			catch(Exception get_e)
			{
				Diag.LogException(get_e);
				return null;
			}
		}

		public Normal Get(string ddmmyyyy)
		{
			try
			{
				if(ddmmyyyy == null || ddmmyyyy.Length < 1) { return null; }
				Normal n = this.Hash.SafeGetObj(ddmmyyyy) as Normal;
				return n;
			}
			catch(Exception get_e)
			{
				Diag.LogException(get_e);
				return null;
			}
		}

		/// <summary>
		/// Records are sorted by their own comparison, then joined by carriage returns with no
		/// trailing separator.
		/// </summary>
		public override string ToString()
		{
			try
			{
				if(_hash == null) { return ""; }
				if(this.Hash.Count < 1) { return ""; }

				ArrayList a = new ArrayList(this.Hash.Values);
				if(a == null || a.Count < 1) { return ""; }

				a.Sort();
				StringBuilder sb = new StringBuilder();

				for(int i=0;i<a.Count;i++)
				{
					Normal n = a[i] as Normal;

					if(n != null)
					{
						sb.Append(n.ToString());

						if(i < a.Count-1)
						{
							sb.Append(Codes.RecordSep);
						}
					}					
				}

				return sb.ToString();
			}
			catch(Exception tostr_e)
			{
				Diag.LogException(tostr_e);
				return "";
			}
		}

		/// <summary>
		/// A day with no override reads as available; otherwise the stored record decides.
		/// </summary>
		public bool IsAvailable(DateTime test)
		{
			try
			{
				Normal n = this.Get(test);
				if(n == null) { return true; }
				return n.IsAvailable(test);
			}
			catch(Exception ia_e)
			{
				Diag.LogException(ia_e);
				return false;
			}
		}

		/// <summary>
		/// True whenever a record exists for that day, whether it marks the day available or not.
		/// </summary>
		public bool OverrideDowSetting(DateTime test)
		{
			try
			{
				Normal n = this.Get(test);
				if(n == null) { return false; }
				return true;
			}
			catch(Exception o_e)
			{
				Diag.LogException(o_e);
				return false;
			}
		}

		/// <summary>
		/// Disposes every stored record before clearing the table; records taken out earlier
		/// through Remove are not touched.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if(_hash == null) { return; }
				if(this.Hash.Count < 1) { return; }

				ArrayList a = new ArrayList(this.Hash.Values);

				for(int i=0;i<a.Count;i++)
				{
					Normal n = a[i] as Normal;

					if(n != null)
					{
						n.Dispose();
						a[i] = null;
					}
				}

				this.Hash.Clear();
			}
			catch(Exception adje_e)
			{
				Diag.LogException(adje_e);
			}
		}

		public string Display(AppRoot root)
		{
			return this.Display(root, null);
		}

		/// <summary>
		/// Same sorted order as ToString, but joins each record's display text with sep, CRLF by
		/// default; null when there are no records.
		/// </summary>
		public string Display(AppRoot root, string sep)
		{
			try
			{
				if(sep == null || sep.Length < 1) { sep = UtilMisc.CRLF; }
				if(_hash == null) { return null; }
				if(this.Hash.Count < 1) { return null; }

				ArrayList a = new ArrayList(this.Hash.Values);
				a.Sort();
				StringBuilder sb = new StringBuilder();

				foreach(Normal n in a)
				{
					if(sb.Length > 0) { sb.Append(sep); }
					sb.Append(n.Display(root));
				}

				if(sb.Length < 1) { return null; }
				return sb.ToString();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
	}
}

using System;
using Galdero.Core.Util;

namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// UserInfo stores an array of strings in a single
	/// string of dash-separated fields.
	/// </summary>
	public partial class UserInfo
	{
		// Name of per-user license file is KeyFilePre concatenated
		// to 8/16 digit shorter KeyHandle (hash) field
		public const string KeyFilePre = "GalderoKeyFile_";

		// Default value of the reserved field.
		// Example format of license file:
		// <MyUserName>_<OptionalOu>-87654321-27JAN2007-HOMEEDITION-1-ShowbizUltimateGrid-...-10H050-E1F736E9-E05D9418
		public const string DefaultReserved = "0";
		// Number of dash-separated fields
		public const int _numfields = 10;
		// Max length of field values
		protected int[] _maxlen = { 10, 4, 10, 10, 4, 100, 4, 10, 10, 100 };

		/// <summary>
		/// Fields are joined with '-', so a dash inside a value would shift every later field.
		/// FormatField rewrites dashes to '_'.
		/// </summary>
		protected const char _sep = '-';
		// If user/license info contains dashes, we
		// replace them with underscores instead.
		protected const char _sep_repl = '_';
		private const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

		protected string[] _fields = null;
		protected char[] _separr = { '-' };

		public string[] Fields
		{
			get
			{
				return _fields;
			}
		}

		//----------CTOR 
		public UserInfo(string data)
		{
			Reset(data);
		}

		public UserInfo(string[] fields)
		{
			Reset(fields);
		}

		public UserInfo()
		{
			Reset();
		}

		// Semi-special accessor for user License File Expiry, etc.
		public bool GetDateField(UserFieldIdx idx, out DateTime dt)
		{
			// Returns false with dt left at MaxValue when the field is empty or FigureDate rejects
			// it.
			dt = System.DateTime.MaxValue;
			
			string sdt = GetField(idx);
			if(sdt == null || sdt.Length < 1)
				return false;

			if(!FigureDate(sdt, out dt))
				return false;

			return true;
		}

		public void SetDateField(UserFieldIdx idx, DateTime dt)
		{
			// Use format dd/MM/yyyy, Case matters, etc.
			string sdt = DateTimeToDDMMYYYY_Sep(dt);

			// SetField drops the value without error when it exceeds _maxlen for idx.
			SetField(idx, sdt);
		}

		// Accessor methods automatically checks index value and field length.
		public void SetField(UserFieldIdx idx, string field)
		{
			SetField((int)idx, field);
		}

		public void SetField(int idx, string field)
		{
			// An out-of-range index, an empty formatted value or an over-long value is ignored,
			// and the old value stays.
			if(idx < 0)
				return;
			if(idx >= _numfields)
				return;
			if(_fields == null || _fields.Length <= idx)
				return;

			field = FormatField(field);
			if(field == null || field.Length < 1)
				return;

			if(field.Length > _maxlen[idx])
				return;

			_fields[idx] = field;
		}

		// Getter methods for fields.
		public string GetField(UserFieldIdx idx)
		{
			return GetField((int)idx);
		}

		public string GetField(int idx)
		{
			// Never returns null. Any missing value yields "", so callers test Length.
			if(idx < 0)
				return "";
			if(idx >= _numfields)
				return "";
			if(_fields == null || _fields.Length <= idx)
				return "";
			if(_fields[idx] == null)
				return "";
			return _fields[idx];
		}

		public bool Valid()
		{
			return ValidFields(_fields);
		}

		// Semi-internal worker methods.
		protected bool ValidFields(string[] fields)
		{
			// Requires exactly 10 fields, each from 1 to _maxlen[i] characters. An 11-character
			// field 0 invalidates the whole record.
			if(fields == null || fields.Length != _numfields)
				return false;
			for(int i = 0; i < fields.Length; i++)
			{
				string f = fields[i];
				if(f == null || f.Length < 1
					|| f.Length > _maxlen[i])
					return false;
			}
			return true;
		}

		protected string FormatField(string field)
		{
			if(field == null)
				return null;
			// Whitespace-only values become null, and '*' and '?' become spaces.
			field = field.Trim();
			// Don't allow _sep ('-') in field contents.
			field = field.Replace(_sep, _sep_repl);
			// Don't allow 'whildcards' in field contents.
			field = field.Replace('*', ' ');
			field = field.Replace('?', ' ');

			if(field.Length < 1)
				return null;
			return field;
		}

		protected string JoinFields(string[] fields)
		{
			if(! ValidFields(fields))
				return null;
			System.Text.StringBuilder sb
				= new System.Text.StringBuilder();
			for(int i = 0; i < fields.Length; i++)
			{
				if(sb.Length > 0)
					sb.Append(_sep);
				// Modify array contents
				fields[i] = FormatField(fields[i]);
				// FormatField writes back into the caller's array, so ToString normalizes _fields
				// in place. A field that formats to nothing aborts the join with null.
				if(fields[i] == null || fields[i].Length < 1)
					return null;
				sb.Append(fields[i]);
			}
			return sb.ToString();
		}

		protected string[] SplitFields(string data)
		{
			if(data == null || data.Length < 1)
				return null;
			// Splits on every '-', so a stray dash gives a count other than 10 and the data is
			// rejected.
			string[] fields = data.Split(_separr);
			if(fields == null || fields.Length < 1)
				return null;
			int i;
			for(i = 0; i < fields.Length; i++)
				fields[i] = fields[i].Trim();
			if(! ValidFields(fields))
				return null;
			return fields;
		}

		protected void Reset(string data)
		{
			// Empty or invalid data leaves 10 null fields, for which Valid() is false.
			if(data == null || data.Length < 1)
			{
				Reset();
				return;
			}
			string[] fields = SplitFields(data);
			if(! ValidFields(fields))
			{
				Reset();
				return;
			}
			_fields = fields;
		}

		protected void Reset(string[] fields)
		{
			if(! ValidFields(fields))
			{
				Reset();
				return;
			}
			_fields = fields;
		}

		protected void Reset()
		{
			_fields = new string[_numfields];
		}

		public override string ToString()
		{
			string sInfo = JoinFields(_fields);
			if(sInfo == null)
				return "";
			return sInfo;
		}

		public static string DateTimeToDDMMYYYY_Sep(DateTime dt)
		{
			return DateTimeToDDMMYYYY_Sep(dt, '/');
		}

		public static string DateTimeToDDMMYYYY_Sep(DateTime dt, char sep)
		{
			try
			{
				// Day first, then month, then a four-digit year.
				string sdate = dt.ToString("dd" + sep + "MM" + sep + "yyyy");
				return sdate;
			}
			catch
			{
				return null;
			}
		}
	}
}

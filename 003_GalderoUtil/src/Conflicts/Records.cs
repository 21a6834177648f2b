/*
 * Collects one day-of-week record and any number of per-day Normal records, routing each incoming
 * IRecord by its cookie field. Availability is decided first by the day-of-week record, whose
 * refusal stands unless the normal records override it for that time, and then by the normal
 * records. Factory turns a comma-separated line or a field array into a parsed record by choosing
 * the class from the first field and calling its Parse.
 */
using System;

namespace Galdero.Util.Conflicts {
	/// <summary>
	/// common aggregator of DOW and Normal records
	/// </summary>
	public class Records: IDisposable {
		/// <summary>
		/// Both getters create their member on first read, so merely reading DowRecord adds a blank
		/// day-of-week record that Count then includes.
		/// </summary>
		public NormalRecords NormalRecords {
			get {
				if (_normals == null) _normals = new NormalRecords();
				return _normals;
			}
		}
		public DaysOfWeek DowRecord { 
			get {
				if (_dow_record == null) {
					_dow_record = new DaysOfWeek();
					_dow_record.SetBlank();
				}
				return _dow_record; 
			}
			set { _dow_record = value; }
		}
		protected NormalRecords _normals = null;
		protected DaysOfWeek _dow_record = null;

		/// <summary>
		/// Counts the day-of-week record as one when set, reading the fields directly so nothing is
		/// created.
		/// </summary>
		public int Count {
			get {
				int cnt = (_dow_record == null) ? 0 : 1;
				if (_normals == null) return cnt;
				return cnt + _normals.Count;
			}
		}
		
		
		/// <summary>
		/// Records with a cookie other than "DOW" or "N" are ignored; a second DOW record replaces
		/// the first.
		/// </summary>
		public void Add(IRecord record) {
			try {
				if (record == null) return;
				switch (record.CookieField) {
					case "DOW": _dow_record = record as DaysOfWeek; break;
					case "N":  this.NormalRecords.Add(record as Normal); break;
				}
			} catch (Exception e0) {
				Diag.LogException(e0);
			}
		}
		
		public override string ToString() {
			try {
				System.Text.StringBuilder buf = new System.Text.StringBuilder();
				// Reading DowRecord creates a blank one when none is set, so its text is always
				// emitted; normal records follow after a carriage return only when at least one
				// exists.
				if (this.DowRecord != null) buf.Append(this.DowRecord.ToString());
				if (_normals == null) return buf.ToString();
				if (this.NormalRecords.Count < 1) return buf.ToString();
				buf.Append('\r');
				buf.Append(this.NormalRecords.ToString());
				return buf.ToString();
			} catch (Exception e0) {
				Diag.LogException(e0);
				return "";
			}
		}
		
		
		public bool IsAvailable(DateTime test) {
			try {
				// test will indicate the day you are checking
				// (based on normal records)
				if (this.DowRecord != null && !this.DowRecord.IsAvailable(test)) {
					if (!(this.NormalRecords.OverrideDowSetting(test))) return false;
				}
				return this.NormalRecords.IsAvailable(test);
			} catch (Exception e0) {
				Diag.LogException(e0);
				return false;
			}
		}
		
		
		/// <summary>
		/// Disposes and clears both members without creating them; later reads through the
		/// properties recreate empty ones.
		/// </summary>
		public void Dispose() {
			try {
				if (_dow_record != null) { _dow_record.Dispose(); _dow_record = null; }
				if (_normals != null) { _normals.Dispose(); _normals = null; }
			} catch (Exception e0) {
				Diag.LogException(e0);
			}
		}
		
		
		public string Display(AppRoot root) {
			return Display(root, null);
		}
		/// <summary>
		/// Joins the day-of-week text, whose own items are comma-separated, and the normal records'
		/// text with the record separator, defaulting to CRLF; returns null when both are empty.
		/// </summary>
		public string Display(AppRoot root, string recordsep) {
			try {
				if (root == null) return null;
				if (recordsep == null || recordsep.Length < 1) recordsep = UtilMisc.CRLF;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				string str = this.DowRecord.Display(root, ", ");
				if (str != null && str.Length > 0) {
					sb.Append(str);
					sb.Append(recordsep);
				}
				string str2 = this.NormalRecords.Display(root, recordsep);
				if (str2 != null && str2.Length > 0) {
					sb.Append(str2);
				}
				if (sb.Length < 1) return null;
				return sb.ToString();
			} catch (Exception e0) {
				Diag.LogException(e0);
				return null;
			}
		}
	}
	
	
	
	/// <summary>
	/// builds new IRecord's out of data strings
	/// </summary>
	public class Factory {
		protected Factory() { }
		/// <summary>
		/// Maps a cookie to an empty record of the matching class; unknown cookies give null.
		/// </summary>
		public static IRecord New(string record_type) {
			try {
				if (record_type == null || record_type.Length < 1) return null;
				switch (record_type) {
					case "N": return new Normal(); 
					case "DOW": return new DaysOfWeek(); 
				}
				return null;
			} catch (Exception e0) {
				Diag.LogException(e0);
				return null;
			}
		}
		public static IRecord FromString(string buf) {
			try {
				if (buf == null || buf.Length < 1) return null;
				// Fields are trimmed and split on commas before dispatch.
				string[] fields = UtilMisc.TrimAndSplit(buf, ',');
				return Factory.FromStrings(fields);
			} catch (Exception e0) {
				Diag.LogException(e0);
				return null;
			}
		}
		/// <summary>
		/// Requires a cookie plus at least one more field; a record that fails Parse is disposed
		/// and null is returned, so callers only receive records that parsed.
		/// </summary>
		public static IRecord FromStrings(string[] fields) {
			try {
				// must have at least a cookie
				if (fields == null || fields.Length < 2) return null;
				IRecord dest = Factory.New(fields[0]);
				if (dest == null) return null;
				bool ok = dest.Parse(fields);
				if (!ok) {
					dest.Dispose(); 
					return null;
				}
				return dest;
			} catch (Exception e0) {
				Diag.LogException(e0);
				return null;
			}
		}
	}
}

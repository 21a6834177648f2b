/*
 * Holds one day's availability as five comma-joinable fields: an "N" cookie, a DDMMYYYY date,
 * minutes per interval, interval count and a string with one code character per interval. Every
 * Parse overload ends by storing a field array and running the protected validation, which fills
 * the cached date, interval minutes and count. That validation requires interval minutes times
 * count to equal Codes.MinutesInDay and the data length to equal the count. Availability queries
 * map a time of day to an interval index and ask Codes about that character, while Mask and
 * RebaseMinutes bring two records for the same date to the finer of their interval sizes by
 * repeating characters.
 */
using System;

namespace Galdero.Util.Conflicts {
	/// <summary>
	/// per-day availability record split into equal time intervals
	/// </summary>
	public class Normal: IRecord, IDisposable, IComparable {
		/// <summary>
		/// Field count and positions in the array that Parse(string[]) receives and ToString joins
		/// with commas.
		/// </summary>
		public const int NumFields = 5;
		protected const int CookieIdx = 0;
		protected const int DateIdx = 1;
		protected const int IntervalIdx = 2;
		protected const int NumIntervalsIdx = 3;
		protected const int DataIdx = 4;
		
		/// <summary>
		/// Field accessors return null before any array is stored; the typed Date, IntervalMinutes
		/// and NumIntervals keep their MinValue or -1 defaults until validation sets them.
		/// </summary>
		public string CookieField { get { return (_fields == null) ? null : _fields[CookieIdx]; } }
		protected string DateField { get { return (_fields == null) ? null : _fields[DateIdx]; } }
		public DateTime Date { get { return _date; } }
		protected DateTime _date = DateTime.MinValue;
		protected string IntervalField { get { return (_fields == null) ? null : _fields[IntervalIdx]; } }
		public int IntervalMinutes { get { return _interval_minutes; } }
		protected int _interval_minutes = -1;
		protected string NumIntervalsField { get { return (_fields == null) ? null : _fields[NumIntervalsIdx]; } }
		public int NumIntervals { get { return _num_intervals; } }
		protected int _num_intervals = -1;
		public string IntervalData { get { return (_fields == null) ? null : _fields[DataIdx]; } }
		
		/// <summary>
		/// Kept by reference from Parse(string[]), so RebaseMinutes writes into the very array the
		/// caller passed in.
		/// </summary>
		protected string[] _fields = null;
		
		
		
		/// <summary>
		/// Checks the stored fields in order and caches parsed values as it goes, so a failure part
		/// way leaves the earlier cached values set; any exception is logged and reported as false.
		/// </summary>
		protected bool Parse() {
			try {
				// 'N' cookie, date, interval, # intervals, interval data
				if (_fields == null) return false;
				if (_fields.Length != NumFields) return false;
				if (!("N".Equals(CookieField))) return false;
				// convert date to DateTime
				if (!(UtilMisc.DateTimeFromDDMMYYYY(DateField, out _date))) return false;
				_interval_minutes = UtilMisc.StringToPositiveInt(IntervalField);
				if (this.IntervalMinutes < 0) return false;
				_num_intervals = UtilMisc.StringToPositiveInt(NumIntervalsField);
				if (this.NumIntervals < 0) return false;
				// The intervals must tile the day exactly, e.g. 30-minute intervals pass only with
				// a count of MinutesInDay / 30.
				if (this.IntervalMinutes * this.NumIntervals != Codes.MinutesInDay) return false;
				if (this.IntervalData.Length != this.NumIntervals) return false;
				return true;
			} catch (Exception e0) {
				Diag.LogException(e0);
				return false;
			}
		}
		
		
		/// <summary>
		/// Derives the interval size from the data length: a string of length n yields MinutesInDay
		/// / n minutes, and a length that does not divide the day evenly is rejected before any
		/// field is built.
		/// </summary>
		public bool Parse(DateTime dt, string i_data) {
			try {
				if (i_data == null || i_data.Length < 1) return false;
				int num = i_data.Length;
				int rem;
				int min = Math.DivRem(Codes.MinutesInDay, num, out rem);
				if (rem != 0) return false;	// invalid interval_data string
				return this.Parse(dt, min, num, i_data);
			} catch (Exception e0) {
				Diag.LogException(e0);
				return false;
			}
		}
		
		
		/// <summary>
		/// Builds the field array from typed values and hands it to Parse(string[]), so the date is
		/// formatted to DDMMYYYY and parsed back, and the numbers are only checked by the
		/// validation step.
		/// </summary>
		public bool Parse(DateTime dt, int i_min, int i_num, string i_data) {
			try {
				string[] f0 = new string[NumFields];
				f0[CookieIdx] = "N";
				f0[DateIdx] = UtilMisc.DateTimeToDDMMYYYY(dt);
				f0[IntervalIdx] = i_min.ToString();
				f0[NumIntervalsIdx] = i_num.ToString();
				f0[DataIdx] = i_data;
				return this.Parse(f0);
			} catch (Exception e0) {
				Diag.LogException(e0);
				return false;
			}
		}
		
		
		public bool Parse(string[] fields) {
			try {
				_fields = fields;
				return this.Parse();
			} catch (Exception e0) {
				Diag.LogException(e0);
				return false;
			}
		}
		
		/// <summary>
		/// Integer-divides minutes since midnight by the interval size, e.g. 95 minutes with
		/// 30-minute intervals gives index 3; returns -1 for negative input, an unparsed record, or
		/// an index past the count or the data string.
		/// </summary>
		public int FigureIntervalIdx(int minutes) {
			try {
				if (minutes < 0) return -1;
				if (this.IntervalMinutes < 1) return -1;
				int rem;
				int idx = Math.DivRem(minutes, this.IntervalMinutes, out rem);
				if (idx < 0) return -1;
				if (idx >= this.NumIntervals) {
					Diag.LogWarning("FigureIntervalIdx:  idx >= NumIntervals; returning -1");
					return -1;
				}
				if (idx >= this.IntervalData.Length) {
					Diag.LogWarning("FigureIntervalIdx:  idx >= IntervalData.Length, returning -1");
					return -1;
				}
				return idx;
			} catch (Exception e0) {
				Diag.LogException(e0);
				return -1;
			}
		}
		
		
		/// <summary>
		/// A timestamp on a different day than this record is reported available, leaving the
		/// decision to other records; on the right day an index that can't be figured counts as
		/// unavailable.
		/// </summary>
		public bool IsAvailable(DateTime test) {
			try {
				// Is this the right date?
				DateTime dt = UtilMisc.GetStartOfDay(test);
				if (!this.Date.Equals(dt)) {
					Diag.LogWarning("IsAvailable:  " + this.Date.ToShortDateString() + 
						" != " + dt.ToShortDateString() + "; wrong record being checked?");
					return true;
				}
				// Only hour and minute are used, so seconds never move a time into another
				// interval.
				int minutes = UtilMisc.TotalMinutes(test.Hour, test.Minute);
				int idx = this.FigureIntervalIdx(minutes);
				// -1 means unavailable (can't tell)
				if (idx < 0 || idx >= this.NumIntervals) return false;
				
				char code = this.IntervalData[idx];
				return Codes.IsAvailable(code);
			} catch (Exception e0) {
				Diag.LogException(e0);
				return false;
			}
		}
		
		
		/// <summary>
		/// Revalidates before formatting, so an invalid or empty record prints as an empty string
		/// rather than a partial line.
		/// </summary>
		public override string ToString() {
			try {
				if (!(this.Parse())) return "";
				return this.CookieField + ',' + this.DateField + ',' + 
					this.IntervalField + ',' + this.NumIntervalsField + ',' + 
					this.IntervalData;
			} catch (Exception e0) {
				Diag.LogException(e0);
				return "";
			}
		}
		
		
		/// <summary>
		/// Only aligns interval sizes: whichever record has the coarser intervals is rebased in
		/// place to the finer size; records with different dates are refused with a warning.
		/// </summary>
		public void Mask(Normal mask) {
			try {
				if (mask == null) return;
				if (!(mask.Date.Equals(this.Date))) {
					Diag.LogWarning("Attempt to mask records w/ different dates");
					return;
				}
				if (this.IntervalMinutes != mask.IntervalMinutes) {
					if (this.IntervalMinutes < mask.IntervalMinutes) {
						mask.RebaseMinutes(this.IntervalMinutes);
					} else {
						this.RebaseMinutes(mask.IntervalMinutes);
					}
				}
			} catch (Exception e0) {
				Diag.LogException(e0);
			}
		}
		
		
		/// <summary>
		/// Splits every interval into equal finer ones by repeating its code, e.g. going from 30 to
		/// 10 minutes turns "AB" into "AAABBB"; a coarser size throws, as does a size that does not
		/// divide the day or the old size.
		/// </summary>
		public void RebaseMinutes(int newminutes) {
			if (newminutes < 1) return;
			if (newminutes == this.IntervalMinutes) return;
			if (newminutes > this.IntervalMinutes) throw new Exception("Attempt to rebase minutes to coarser value");
			int rem;
			int newnum = Math.DivRem(Codes.MinutesInDay, newminutes, out rem);
			if (rem != 0) throw new Exception("Invalid interval for rebased minutes");
			System.Text.StringBuilder s0 = new System.Text.StringBuilder();
			for (int i0 = 0; i0 < this.NumIntervals; i0++) {
				char c = this.IntervalData[i0];
				string s = this.TranslateInterval(c, newminutes);
				s0.Append(s);
			}
			string txt = s0.ToString();
			// Checked before any field or cached value changes, so a throw here leaves the record
			// as it was.
			if (txt.Length != newnum) throw new Exception("New interval data length != num intervals");
			
			_fields[IntervalIdx] = newminutes.ToString();
			_interval_minutes = newminutes;
			_fields[NumIntervalsIdx] = newnum.ToString();
			_num_intervals = newnum;
			_fields[DataIdx] = txt;
		}
		
		
		/// <summary>
		/// Returns the character repeated old size / new size times, e.g. 30 / 10 gives three
		/// copies; throws when the sizes do not divide evenly.
		/// </summary>
		protected string TranslateInterval(char c, int newminutes) {
			if (newminutes > this.IntervalMinutes) throw new Exception("Attempt to rebase minutes to coarser value");
			if (newminutes == this.IntervalMinutes) return c.ToString();
			int rem = 0;
			int reps = Math.DivRem(this.IntervalMinutes, newminutes, out rem);
			if (rem != 0) throw new Exception("Cannot translate time interval");
			string retval = new string(c, reps);
			return retval;
		}
		
		
		/// <summary>
		/// Drops only the field array; afterwards field accessors return null while the cached date
		/// and sizes remain.
		/// </summary>
		public void Dispose() {
			try {
				_fields = null;
			} catch (Exception e0) {
				Diag.LogException(e0);
			}
		}
		
		
		/// <summary>
		/// Orders records by date alone; any object that is not a Normal makes this record sort
		/// first (returns -1), and an exception yields 0.
		/// </summary>
		public int CompareTo(object objB) {
			try {
				Normal B = objB as Normal;
				if (B == null) return -1;
				return this.Date.CompareTo(B.Date);
			} catch (Exception e0) {
				Diag.LogException(e0);
				return 0;
			}
		}
		
		public string Display(AppRoot root) {
			return Display(root, null);
		}
		/// <summary>
		/// Returns the record's date formatted by UtilMisc.ShortDateString for root, or null when
		/// root is null or formatting throws.
		/// </summary>
		public string Display(AppRoot root, string sep) {
			try {
				if (root == null) return null;
				if (sep == null || sep.Length < 1) sep = ", ";
				string txt = UtilMisc.ShortDateString(root, this.Date);
				return txt;
			} catch (Exception e0) {
				Diag.LogException(e0);
				return null;
			}
		}
	}
}

// Stand-in for the vendor WinForms calendar controls, written from the project's callers only: a
// bindable date combo (Value is a DateTime or DBNull) over a DateTimePicker, and a multi-month view
// over a MonthCalendar whose holidays show bold and whose selection and shown months can be read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

namespace Infragistics.Win.UltraWinSchedule
{
	public class UltraCalendarCombo : Control, ISupportInitialize
	{
		readonly DateTimePicker _picker = new DateTimePicker();
		readonly DateButtonsCollection _buttons = new DateButtonsCollection();
		object _value = DBNull.Value;
		string _format = "d";

		public UltraCalendarCombo()
		{
			_picker.Dock = DockStyle.Fill;
			_picker.Format = DateTimePickerFormat.Custom;
			_picker.CalendarFont = new Font(_picker.Font.FontFamily, 8f);   // Mono's month grid leaves out the days at larger sizes
			// Mono changes the value from the open drop-down (a picked day or a month arrow) without
			// raising CloseUp, so a change made there counts as closing up with that date.
			_picker.DropDown += delegate { _dropped = true; };
			_picker.ValueChanged += delegate { if (!_setting) _value = _picker.Value.Date; ShowValue(); if (_dropped && !_setting) RaiseAfterCloseUp(); };
			_picker.CloseUp += delegate { _dropped = false; RaiseAfterCloseUp(); };
			_picker.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
			_picker.MouseWheel += delegate(object s, MouseEventArgs e) { OnMouseWheel(e); };
			Controls.Add(_picker);
			ShowValue();
		}

		bool _setting, _dropped;

		void RaiseAfterCloseUp() { if (AfterCloseUp != null) AfterCloseUp(this, EventArgs.Empty); }

		public event EventHandler AfterCloseUp;
		public DateButtonsCollection DateButtons { get { return _buttons; } }
		public string Format { get { return _format; } set { _format = value; ShowValue(); } }
		public int NonAutoSizeHeight { get; set; }

		/// <summary>A DateTime, or DBNull.Value when no date is set (shown blank).</summary>
		public object Value
		{
			get { return _value; }
			set {
				_value = value is DateTime ? value : DBNull.Value;
				if (value is DateTime) {
					DateTime d = (DateTime)value;
					_setting = true;
					_picker.Value = d < _picker.MinDate ? _picker.MinDate : d > _picker.MaxDate ? _picker.MaxDate : d;
					_setting = false;
				}
				ShowValue();
			}
		}

		void ShowValue() { _picker.CustomFormat = _value is DateTime ? _format : " "; }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class DateButtonsCollection { readonly List<DateButton> _list = new List<DateButton>(); public void Add(DateButton b) { _list.Add(b); } }

	public class UltraMonthViewMulti : Control, ISupportInitialize
	{
		readonly MonthCalendar _cal = new MonthCalendar();
		UltraCalendarInfo _info;
		UltraCalendarLook _look;
		Appearance _app;
		Size _dims = new Size(1, 1);
		DateTime _shownFrom;
		DateTime _lastDown = DateTime.MinValue;

		public UltraMonthViewMulti()
		{
			_cal.Dock = DockStyle.Fill;
			_cal.MaxSelectionCount = 366;
			_cal.Font = new Font(_cal.Font.FontFamily, 8f);   // Mono's month grid leaves out the days at larger sizes
			_cal.DateChanged += delegate { CalendarInfo.SetSelection(_cal.SelectionStart, _cal.SelectionEnd); CheckScroll(); };
			_cal.MouseUp += delegate { CheckScroll(); };
			_cal.MouseDown += CalMouseDown;
			Controls.Add(_cal);
			_shownFrom = _cal.GetDisplayRange(true).Start;
		}

		public event EventHandler AfterMonthScroll;
		public Appearance Appearance { get { return _app ?? (_app = new Appearance()); } set { _app = value; } }
		public UIElementBorderStyle BorderStyle { get; set; }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public Size MinimumDaySize { get; set; }
		public ResizeMode ResizeMode { get; set; }
		public Size MonthDimensions { get { return _dims; } set { _dims = value; _cal.CalendarDimensions = value; CheckScroll(); } }
		public UltraCalendarLook CalendarLook { get { return _look ?? (_look = new UltraCalendarLook()); } set { _look = value; } }

		public UltraCalendarInfo CalendarInfo
		{
			get {
				if (_info == null) CalendarInfo = new UltraCalendarInfo();
				return _info;
			}
			set {
				if (_info != null) _info.HolidaysChanged -= ShowHolidays;
				_info = value;
				if (value == null) return;
				value.HolidaysChanged += ShowHolidays;
				value.SetSelection(_cal.SelectionStart, _cal.SelectionEnd);
				ShowHolidays(value, EventArgs.Empty);
			}
		}

		// The months on screen, first to last.
		public VisibleMonths VisibleMonths
		{
			get {
				SelectionRange r = _cal.GetDisplayRange(true);
				List<VisibleMonth> months = new List<VisibleMonth>();
				for (DateTime m = new DateTime(r.Start.Year, r.Start.Month, 1); m <= r.End; m = m.AddMonths(1)) months.Add(new VisibleMonth(m));
				return new VisibleMonths(months);
			}
		}

		void ShowHolidays(object sender, EventArgs e)
		{
			_cal.BoldedDates = CalendarInfo.Holidays.List.Select(h => h.Date).ToArray();
			_cal.UpdateBoldedDates();
			Invalidate(true);
		}

		void CheckScroll()
		{
			DateTime from = _cal.GetDisplayRange(true).Start;
			if (from == _shownFrom) return;
			_shownFrom = from;
			if (AfterMonthScroll != null) AfterMonthScroll(this, EventArgs.Empty);
		}

		// The calendar does not report double clicks, so two presses within the system double-click time make one.
		void CalMouseDown(object sender, MouseEventArgs e)
		{
			DateTime now = DateTime.Now;
			bool dbl = e.Clicks > 1 || (now - _lastDown).TotalMilliseconds <= SystemInformation.DoubleClickTime;
			_lastDown = dbl ? DateTime.MinValue : now;
			if (dbl) OnDoubleClick(EventArgs.Empty);
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class UltraCalendarInfo : Component
	{
		readonly HolidaysCollection _holidays;
		readonly SelectedDateRanges _ranges = new SelectedDateRanges();

		public UltraCalendarInfo() { _holidays = new HolidaysCollection(this); }

		public event EventHandler AfterSelectedDateRangeChange;
		public HolidaysCollection Holidays { get { return _holidays; } }
		public SelectedDateRanges SelectedDateRanges { get { return _ranges; } }
		internal event EventHandler HolidaysChanged;

		internal void OnHolidaysChanged() { if (HolidaysChanged != null) HolidaysChanged(this, EventArgs.Empty); }

		internal void SetSelection(DateTime from, DateTime to)
		{
			_ranges.List.Clear();
			_ranges.List.Add(new DateRange(from.Date, to.Date));
			if (AfterSelectedDateRangeChange != null) AfterSelectedDateRangeChange(this, EventArgs.Empty);
		}
	}

	public class HolidaysCollection
	{
		readonly UltraCalendarInfo _info;
		internal readonly List<Holiday> List = new List<Holiday>();
		internal HolidaysCollection(UltraCalendarInfo info) { _info = info; }

		public Holiday Add(DateTime d, string name)
		{
			Holiday h = new Holiday(d.Date, name);
			List.Add(h);
			_info.OnHolidaysChanged();
			return h;
		}
		public void Clear() { List.Clear(); _info.OnHolidaysChanged(); }
		public void Remove(Holiday h) { List.Remove(h); _info.OnHolidaysChanged(); }
	}

	public class UltraCalendarLook : Component { Appearance _holiday; public Appearance HolidayAppearance { get { return _holiday ?? (_holiday = new Appearance()); } set { _holiday = value; } } }

	public class SelectedDateRanges : IEnumerable
	{
		internal readonly List<DateRange> List = new List<DateRange>();
		public int Count { get { return List.Count; } }
		public IEnumerator GetEnumerator() { return List.ToArray().GetEnumerator(); }
	}

	public class DateRange { internal DateRange(DateTime from, DateTime to) { Days = new DaysCollection(from, to); } public DaysCollection Days { get; private set; } }

	public class DaysCollection : IEnumerable
	{
		readonly DateTime _from, _to;
		internal DaysCollection(DateTime from, DateTime to) { _from = from; _to = to; }
		public IEnumerator GetEnumerator()
		{
			for (DateTime d = _from; d <= _to; d = d.AddDays(1)) yield return new Day(d);
		}
	}

	public class Day { internal Day(DateTime d) { Date = d; } public DateTime Date { get; private set; } }

	public class Holiday
	{
		Appearance _app;
		internal readonly DateTime Date;
		internal readonly string Name;
		internal Holiday(DateTime d, string name) { Date = d; Name = name; }
		public Appearance Appearance { get { return _app ?? (_app = new Appearance()); } set { _app = value; } }
	}

	public class Month
	{
		internal Month(DateTime first) { MonthNumber = first.Month; DaysInMonth = DateTime.DaysInMonth(first.Year, first.Month); Year = new Year(first.Year); }
		public int DaysInMonth { get; private set; }
		public int MonthNumber { get; private set; }
		public Year Year { get; private set; }
	}

	public class Year { internal Year(int y) { YearNumber = y; } public int YearNumber { get; private set; } }

	public enum ResizeMode { GrowAndShrink }
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	public class DateButton { public string Caption { get; set; } }
}

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	public class VisibleMonths
	{
		readonly List<VisibleMonth> _list;
		internal VisibleMonths(List<VisibleMonth> list) { _list = list; }
		public int Count { get { return _list.Count; } }
		public VisibleMonth this[int i] { get { return _list[i]; } }
	}

	public class VisibleMonth { internal VisibleMonth(DateTime first) { Month = new Infragistics.Win.UltraWinSchedule.Month(first); } public Infragistics.Win.UltraWinSchedule.Month Month { get; private set; } }
}

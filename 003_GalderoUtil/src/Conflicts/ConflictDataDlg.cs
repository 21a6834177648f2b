/*
 * Edits a ConflictData record, which holds day-of-week availability plus availability for single
 * dates, through a designer form whose controls are reached via DesCtrl. Construction parses or
 * takes a record, creates the designer control and wires event handlers in Prep. Go lays out the
 * form, tags the day buttons with one-letter codes, copies the record into the controls and shows
 * the form modally. Each user action changes the record and then calls CdToDialog, which recolors
 * the day buttons, marks unavailable visible dates as calendar holidays tracked in a date-keyed
 * cache, and sets the checkbox from the current selection. The static EditConflict reads the
 * record string from an Item attribute, runs the dialog and writes the string back only on OK when
 * it has changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.Util.Conflicts
{
   //
   // this calss allows bringing up this dialog once it's been filled
   // with data, and returning the results when you're done
   //
   public class ConflictDataDlg
   {
      // protected members
      protected Designer.designer_conflict_data _desctrl;
      /// <summary>
      /// Go needs this; with a null root it returns Abort without showing anything.
      /// </summary>
      protected AppRoot _root = null;
      /// <summary>
      /// May be null after a failed parse; the ConflictData property then replaces it with an empty
      /// record.
      /// </summary>
      protected ConflictData _cd = null;
      /// <summary>
      /// True only while UpdateCheckBox sets CheckState itself, so CheckBox_CheckedChanged skips
      /// that change instead of marking dates again.
      /// </summary>
      protected bool _block_checkbox = false;
      /// <summary>
      /// Maps a date string from UtilMisc.DateTimeToDDMMYYYY to the Holiday object added for it, so
      /// ClearHoliday can find and remove that holiday.
      /// </summary>
      protected Hash _holiday_cache = null;

      /// <summary>
      /// Every read of the record goes through here, so a null _cd becomes an empty record on first
      /// use and the dialog opens blank instead of failing.
      /// </summary>
      public ConflictData ConflictData
      {
         get
         {
            if ( _cd == null )
            {
               _cd = new ConflictData();
            }
            return _cd;
         }
      }

      /// <summary>
      /// Reaching the day-of-week part through ConflictData means it also triggers the lazy
      /// creation.
      /// </summary>
      public DaysOfWeek DowRecord
      {
         get
         {
            return ConflictData.DowRecord;
         }
      }

      public Designer.designer_conflict_data DesCtrl
      {
         get
         {
            return _desctrl;
         }
      }

      /// <summary>
      /// The getter reports only Enabled; the setter drives Enabled and Visible together, so false
      /// also hides the button.
      /// </summary>
      public bool EnableTimes
      {
         get
         {
            return BtnEditTimes.Enabled;
         }
         set
         {
            BtnEditTimes.Enabled = value;
            BtnEditTimes.Visible = value;
         }
      }

      // constructors...
      public ConflictDataDlg( AppRoot root, string buf ) 
      {
         // Ctor logs its own exceptions, so a failure leaves the object partly set up, for example
         // with a null _desctrl, rather than throwing to the caller.
         try
         {
            Ctor( root, buf );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      public ConflictDataDlg( AppRoot root, ConflictData cd ) 
      {
         try
         {
            Ctor( root, cd );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      /// <summary>
      /// If cd.Parse returns false, the new record is disposed and null is passed on. The
      /// ConflictData property later replaces that null with an empty record.
      /// </summary>
      protected void Ctor( AppRoot root, string buf )
      {
         try
         {
            ConflictData cd = new ConflictData();
            bool rc = cd.Parse( buf );
            if ( !rc )
            {
               cd.Dispose();
               cd = null;
            }
            Ctor( root, cd );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      /// <summary>
      /// The designer control is created first because EnableTimes and Prep both reach controls
      /// through DesCtrl.
      /// </summary>
      protected void Ctor( AppRoot root, ConflictData cd )
      {
         try
         {
            _desctrl = new Designer.designer_conflict_data();
            _root = root;
            _cd = cd;
            // don't do edit times 'cause we don't yet know of a good 
            // way to implement it..
            EnableTimes = false;
            Prep();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      //
      // use the designer stuff to hook up all our field
      // controls to this class
      //
      protected void Prep()
      {
         // Wires the seven day buttons to the shared DowClick handler, which tells the days apart
         // by the buttons' Tag codes rather than by separate handlers.
         try
         {
            // (we've opted to do it manually for all the dow buttons)
            DowMonday.Click += new EventHandler(DowClick);
            DowTuesday.Click += new EventHandler(DowClick);
            DowWednesday.Click += new EventHandler(DowClick);
            DowThursday.Click += new EventHandler(DowClick);
            DowFriday.Click += new EventHandler(DowClick);
            DowSaturday.Click += new EventHandler(DowClick);
            DowSunday.Click += new EventHandler(DowClick);
            BtnEditTimes.Click += new EventHandler(BtnEditTimes_Click);
            // Clicking the checkbox marks every selected date.
            CheckBox.CheckedChanged += new EventHandler(CheckBox_CheckedChanged);
            // A change of selection only refreshes the checkbox and does not change the record.
            CalendarInfo.AfterSelectedDateRangeChange += new EventHandler(CalendarInfo_AfterSelectedDateRangeChange);
            // Scrolling brings other months into view, and those months need their holidays
            // rebuilt.
            Calendar.AfterMonthScroll += new EventHandler(Calendar_AfterMonthScroll);

            // Starts the holiday colors out as the unavailable colors; SetHoliday later overwrites
            // them with black and white.
            CalendarLook.HolidayAppearance.ForeColor = UnavailFore;
            CalendarLook.HolidayAppearance.BackColor = UnavailBack;
            Calendar.DoubleClick += new EventHandler(Calendar_DoubleClick);
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // update a dow button's state
      protected void UpdateDowBtn( Button b )
      {
         // Leaves the button unchanged for a null button or for a tag code that Codes.ValidDowCode
         // rejects.
         try
         {
            if ( b == null )
            {
               return;
            }

            // The tags are set in SetDowButtonTags, which Go calls before the first refresh.
            char dow_code = CodeFromButton( b );
            if ( !Codes.ValidDowCode( dow_code ) )
            {
               return;
            }

            // see if it's available
            bool avail = DowRecord.IsAvailable( dow_code );

            // update visual state
            UpdateCtrl( b, avail );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // update the dow buttons' state
      protected void UpdateDowBtns()
      {
         // Repaints all seven day buttons from DowRecord, one call each.
         try
         {
            UpdateDowBtn( DowMonday );
            UpdateDowBtn( DowTuesday );
            UpdateDowBtn( DowWednesday );
            UpdateDowBtn( DowThursday );
            UpdateDowBtn( DowFriday );
            UpdateDowBtn( DowSaturday );
            UpdateDowBtn( DowSunday );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // copy from the conflict data to the dialog fields
      protected void CdToDialog()
      {
         // Every change ends here. The three steps do not depend on each other's results, but all
         // three read the current record.
         try
         {
            UpdateDowBtns();
            UpdateCalInfo();
            UpdateCheckBox();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // copy from the dialog to the CD
      protected void DialogToCd()
      {
      }

      /// <summary>
      /// These getters are the only place the designer field names appear, so renaming a designer
      /// control only changes its getter.
      /// </summary>
      protected Button BtnEditTimes
      {
         get
         {
            return DesCtrl._BTN_EDITTIMES;
         }
      }

      protected CheckBox CheckBox
      {
         get
         {
            return DesCtrl._CB_UNAVAIL;
         }
      }

      protected Button BtnOk
      {
         get
         {
            return DesCtrl._BTN_OK;
         }
      }

      protected Button BtnCancel
      {
         get
         {
            return DesCtrl._BTN_CANCEL;
         }
      }

      protected Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti Calendar
      {
         get
         {
            return DesCtrl._MONTHS;
         }
      }

      /// <summary>
      /// Both calendar objects are taken from the month view, so they follow whatever control
      /// _MONTHS holds.
      /// </summary>
      protected Infragistics.Win.UltraWinSchedule.UltraCalendarInfo CalendarInfo
      {
         get
         {
            return Calendar.CalendarInfo;
         }
      }

      protected Infragistics.Win.UltraWinSchedule.UltraCalendarLook CalendarLook
      {
         get
         {
            return Calendar.CalendarLook;
         }
      }

      protected Button DowMonday
      {
         get
         {
            return DesCtrl._BTN_DOW_MONDAY;
         }
      }

      protected Button DowTuesday
      {
         get
         {
            return DesCtrl._BTN_DOW_TUESDAY;
         }
      }

      protected Button DowWednesday
      {
         get
         {
            return DesCtrl._BTN_DOW_WEDNESDAY;
         }
      }

      protected Button DowThursday
      {
         get
         {
            return DesCtrl._BTN_DOW_THURSDAY;
         }
      }

      protected Button DowFriday
      {
         get
         {
            return DesCtrl._BTN_DOW_FRIDAY;
         }
      }

      protected Button DowSaturday
      {
         get
         {
            return DesCtrl._BTN_DOW_SATURDAY;
         }
      }
      
      protected Button DowSunday
      {
         get
         {
            return DesCtrl._BTN_DOW_SUNDAY;
         }
      }

      // convert a dow button to a dow code via its tag
      protected char CodeFromButton( Button b )
      {
         // Returns the first character of a string Tag, so a "R" tag gives 'R'. A null button, a
         // non-string or empty tag, or an exception gives '?'.
         try
         {
            if ( b == null )
            {
               return '?';
            }

            string tag = b.Tag as string;
            if ( tag == null || tag.Length < 1 )
            {
               return '?';
            }

            return tag[0];
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return '?';
         }
      }

      // handle someone clicking a DOW button
      protected void DowClick( object sender, System.EventArgs ea )
      {
         try
         {
            // A sender that is not a Button becomes null and yields '?', which ToggleDow ignores;
            // the display is redrawn anyway.
            Button b = sender as Button;
            char c = CodeFromButton( b );
            ToggleDow( c );
            CdToDialog();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // toggle the state of a day of week
      protected void ToggleDow( char dow_code )
      {
         // Flips one day. For example, if Monday is available, Mark('M', false) makes it
         // unavailable. Codes rejected by Codes.ValidDowCode change nothing.
         try
         {
            if ( !Codes.ValidDowCode( dow_code ) )
            {
               return;
            }

            // toggle the state
            bool avail = DowRecord.IsAvailable( dow_code );
            avail = !avail;
            DowRecord.Mark( dow_code, avail );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      protected void BtnEditTimes_Click( object sender, System.EventArgs ea )
      {
      }

      // handle changing the checkbox state
      protected void CheckBox_CheckedChanged( object sender, System.EventArgs ea )
      {
         // Ignores programmatic changes while _block_checkbox is set, then applies the new state
         // to every selected date and redraws.
         try
         {
            // ignore this if we're in the middle of explicit updating
            if ( _block_checkbox )
            {
               return;
            }

            // get our current selection
            DateTime[] dts = GetSelDays();
            // With nothing selected there are no dates to mark. Only Unchecked marks the dates
            // available, so Checked and Indeterminate both mark them unavailable.
            if ( dts == null || dts.Length < 1 )
            {
               return;
            }

            // indeterminate state is weird but possible..
            bool avail = CheckBox.CheckState == CheckState.Unchecked;

            // mark those dates
            ConflictData.Mark( dts, avail );

            // update display
            CdToDialog();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // these are the control colors to use for available/not available
      protected Color AvailBack
      {
         get
         {
            return SystemColors.Control;
         }
      }

      protected Color AvailFore
      {
         get
         {
            return SystemColors.ControlText;
         }
      }

      /// <summary>
      /// The unavailable colors reverse the normal control colors: a dark background with light
      /// text.
      /// </summary>
      protected Color UnavailBack
      {
         get
         {
            return SystemColors.ControlDarkDark;
         }
      }

      protected Color UnavailFore
      {
         get
         {
            return SystemColors.ControlLightLight;
         }
      }

      /// <summary>
      /// Recolors a control by availability; a null control is skipped.
      /// </summary>
      protected void UpdateCtrl( Control c, bool avail )
      {
         try
         {
            if ( c == null )
            {
               return;
            }

            if ( avail )
            {
               c.BackColor = AvailBack;
               c.ForeColor = AvailFore;
            }
            else
            {
               c.BackColor = UnavailBack;
               c.ForeColor = UnavailFore;
            }
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      /// <summary>
      /// Forwards with edit_times true, no title key and no label keys.
      /// </summary>
      public static DialogResult EditConflict( AppRoot root, Control parent, Item item,
         string str_table, string str_col )
      {
         try
         {
            return EditConflict( root, parent, item, str_table, str_col, true, null );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return DialogResult.Abort;
         }
      }

      public static DialogResult EditConflict( AppRoot root, Control parent, Item item,
         string str_table, string str_col, bool edit_times, string dlg_title_reskey )
      {
         try
         {
            // Forwards with the three label keys as null, so those labels keep their designer
            // Tags.
            return EditConflict( root, parent, item, str_table, str_col, true, dlg_title_reskey, null, null, null );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return DialogResult.Abort;
         }
      }

      /// <summary>
      /// Returns Abort when root, item, table or column is missing or empty, and Abort again if an
      /// exception is caught.
      /// </summary>
      public static DialogResult EditConflict( AppRoot root, Control parent, Item item,
         string str_table, string str_col, bool edit_times, string dlg_title_reskey,
         string dlg_dow_label_key, string dlg_cal_label_key, string dlg_checkbox_key )
      {
         try
         {
            if ( root == null )
            {
               return DialogResult.Abort;
            }
            if ( item == null )
            {
               return DialogResult.Abort;
            }
            if ( str_table == null || str_table.Length < 1 )
            {
               return DialogResult.Abort;
            }
            if ( str_col == null || str_col.Length < 1 )
            {
               return DialogResult.Abort;
            }

            // get a conflict record from wherever
            string strcd = item.GetStringAttr( str_table, str_col );
            // Treats a missing attribute as an empty string, so Parse gets a string and the later
            // Equals call always has a non-null target.
            if ( strcd == null )
            {
               strcd = "";
            }
            // If the stored string does not parse, the dialog edits an empty record instead.
            ConflictDataDlg dlg = new ConflictDataDlg( root, strcd );
            // Hides the times button whatever edit_times was passed.
            dlg.EnableTimes = false;

            // set title bar key
            UpdateDlgKeys( dlg, dlg_title_reskey, dlg_dow_label_key, dlg_cal_label_key, dlg_checkbox_key );

            // bring up the dialog
            DialogResult dr = dlg.Go( parent );
            // Any result other than OK returns at once, so edits made in the dialog are not
            // written to the item.
            if ( dr != DialogResult.OK )
            {
               return dr;
            }

            // save results if changed
            string newstrcd = dlg.ConflictData.ToString();
            if ( newstrcd == null )
            {
               newstrcd = "";
            }
            // Writes only on a real change. For example, opening and pressing OK without edits
            // gives the same string back, so SetAttr is not called.
            if ( strcd.Equals( newstrcd ) )
            {
               return dr;
            }
            item.SetAttr( str_table, str_col, newstrcd );

            return dr;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return DialogResult.Abort;
         }
      }

      /// <summary>
      /// Each key that is not null goes into the Tag of the form or of one control; null leaves the
      /// designer Tag as it is. EditConflict calls this before Go, so the tags are in place when
      /// SnarfForm runs.
      /// </summary>
      protected static void UpdateDlgKeys( ConflictDataDlg dlg, string dlg_title_reskey,
         string dlg_dow_label_key, string dlg_cal_label_key, string dlg_checkbox_key )
      {
         if ( dlg_title_reskey != null )
         {
            // set title bar key
            dlg.DesCtrl.Tag = dlg_title_reskey;
         }

         if ( dlg_dow_label_key != null )
         {
            dlg.DesCtrl._LABEL_SELECT_DOW.Tag = dlg_dow_label_key;
         }

         if ( dlg_cal_label_key != null )
         {
            dlg.DesCtrl._LABEL_ADDITIONAL.Tag = dlg_cal_label_key;
         }
         if ( dlg_checkbox_key != null )
         {
            dlg.DesCtrl._CB_UNAVAIL.Tag = dlg_checkbox_key;
         }
      }

      // include the logic for bringing up this dialog and retrieving
      // the results here
      // (default to PrimaryWindow as parent)
      public DialogResult Go( Control parent )
      {
         try
         {
            // bring up dialog
            if ( _root == null )
            {
               // Without a root there is no fallback parent, so nothing is shown.
               return DialogResult.Abort;
            }

            if ( parent == null )
            {
               // A null parent falls back to the root's Winapp.
               parent = _root.Winapp;
            }
            // The day buttons are tagged after this call and before CdToDialog, because
            // UpdateDowBtn and DowClick read their codes from those tags.
            Snarfer.SnarfForm( _root, null, DesCtrl,
               SnarfOpts.dialog_init_no_binding );

            // set up the button tags by hand
            SetDowButtonTags();
            // indig the design ctrl with our cd
            CdToDialog();
            // Blocks until the form closes; all the event handlers run during this call and change
            // _cd in place.
            DialogResult dr = DesCtrl.ShowDialog( parent );

            return dr;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return DialogResult.Abort;
         }
      }

      protected void SetDowButtonTags()
      {
         try
         {
            // Each day gets a distinct letter: Thursday is R and Sunday is Y, so they do not clash
            // with Tuesday's T and Saturday's S.
            DowMonday.Tag = 'M'.ToString();
            DowTuesday.Tag = 'T'.ToString();
            DowWednesday.Tag = 'W'.ToString();
            DowThursday.Tag = 'R'.ToString();
            DowFriday.Tag = 'F'.ToString();
            DowSaturday.Tag = 'S'.ToString();
            DowSunday.Tag = 'Y'.ToString();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      public override string ToString()
      {
         try
         {
            // Returns the record string, the same text EditConflict compares and stores. An
            // exception gives "".
            return ConflictData.ToString();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return "";
         }
      }

      // this should return null on error
      protected DateTime[] GetSelDays()
      {
         // Gathers the dates of every selected range into a DateTimeBag. It returns null for no
         // ranges, no dates or an exception, so callers check only for null or empty.
         try
         {
            Infragistics.Win.UltraWinSchedule.SelectedDateRanges sdrs = CalendarInfo.SelectedDateRanges;
            if ( sdrs == null )
            {
               return null;
            }
            if ( sdrs.Count < 1 )
            {
               return null;
            }

            DateTimeBag dtb = new DateTimeBag();
            
            // run through all the ranges
            foreach ( Infragistics.Win.UltraWinSchedule.DateRange dr in sdrs )
            {
               // get the days for each range
               foreach ( Infragistics.Win.UltraWinSchedule.Day d in dr.Days )
               {
                  DateTime dt = d.Date;
                  // add to the list if it's not there
                  dtb.Put( dt );
               }
            }

            if ( dtb.Count < 1 )
            {
               return null;
            }

            return dtb.GetValues();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return null;
         }
      }

      // tease out the days currently available in the calendar
      protected DateTime[] FigureVisibleDays()
      {
         // Lists every date of every visible month, not just the cells on screen. For example,
         // visible months Jan, Feb and Mar of a non-leap year give 31+28+31=90 dates.
         try
         {
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            // tease out the three months
            Infragistics.Win.UltraWinSchedule.MonthViewMulti.VisibleMonths vms = Calendar.VisibleMonths;
            if ( vms.Count < 0 )
            {
               return null;
            }

            for ( int i = 0; i < vms.Count; i++ )
            {
               Infragistics.Win.UltraWinSchedule.MonthViewMulti.VisibleMonth vm = vms[i];
               // A null month entry is skipped rather than ending the loop.
               if ( vm == null )
               {
                  continue;
               }

               int year = vm.Month.Year.YearNumber;
               int month = vm.Month.MonthNumber;
               int days_in_month = vm.Month.DaysInMonth;

               // add every day in month
               for ( int day = 1; day <= days_in_month; day++ )
               {
                  al.Add( new DateTime( year, month, day ) );
               }
            }

            // Null stands for nothing visible, which UpdateCalInfo treats as nothing to do.
            if ( al.Count < 1 )
            {
               return null;
            }

            // turn them all into an array
            DateTime[] dts = new DateTime[ al.Count ];
            al.CopyTo( dts, 0 );
            return dts;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return null;
         }
      }

      protected void UpdateCalInfo()
      {
         try
         {
            // Clears all holidays first and then sets them again for visible dates only. Dates in
            // months scrolled out of view therefore carry no holiday until they come back into
            // view.
            ResetHolidays();
            DateTime[] dts = FigureVisibleDays();
            UpdateCalInfo( dts );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      /// <summary>
      /// Created on first use; ResetHolidays checks the field directly so it does not create an
      /// empty cache just to clear it.
      /// </summary>
      protected Hash HolidayCache
      {
         get
         {
            if ( _holiday_cache == null )
            {
               _holiday_cache = new Hash();
            }

            return _holiday_cache;
         }
      }

      protected void ResetHolidays()
      {
         try
         {
            // Clears the calendar's holidays before the cache, so the two stay empty together.
            CalendarInfo.Holidays.Clear();
            // nothing left in CI, so nothing left in the cache
            if ( _holiday_cache == null )
            {
               return;
            }
            HolidayCache.Clear();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      /// <summary>
      /// Uses the same DDMMYYYY key as SetHoliday, so both find the same entry. A date with no
      /// cached holiday is left alone.
      /// </summary>
      protected void ClearHoliday( DateTime dt )
      {
         try
         {
            // string given dt
            string strdt = UtilMisc.DateTimeToDDMMYYYY( dt );
            // holiday for date
            Infragistics.Win.UltraWinSchedule.Holiday h = 
               HolidayCache.SafeGetObj( strdt ) 
               as Infragistics.Win.UltraWinSchedule.Holiday;

            // no holiday to clear
            if ( h == null )
            {
               return;
            }

            // remove from cal info and cache
            CalendarInfo.Holidays.Remove( h );
            // Removes the entry from both the calendar and the cache, so a later SetHoliday for
            // this date adds a fresh holiday.
            HolidayCache.SafeRemove( strdt );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      /// <summary>
      /// The cache check stops a second holiday being added for a date already marked.
      /// </summary>
      protected void SetHoliday( DateTime dt )
      {
         try
         {
            // get string given date
            string strdt = UtilMisc.DateTimeToDDMMYYYY( dt );
            // given a holiday exists for that, no need to proceed
            if ( HolidayCache.Contains( strdt ) )
            {
               return;
            }
            // force color for this to be consistent
            CalendarLook.HolidayAppearance.BackColor = Color.Black;
            // Together with the line above, this sets the holiday colors to black and white each
            // time a holiday is added, replacing the colors Prep set.
            CalendarLook.HolidayAppearance.ForeColor = Color.White;
            // add a holiday for that date
            Infragistics.Win.UltraWinSchedule.Holiday h =
               CalendarInfo.Holidays.Add( dt, strdt );

            // so it doesn't appear grey but rather stark
            h.Appearance = CalendarLook.HolidayAppearance;
            // put in cache to look-up by string later
            HolidayCache.SafeSetObj( strdt, h );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // update a cal date based on whether or not it should be available
      protected void UpdateCalDay( DateTime dt )
      {
         // Maps the record to the calendar: an available date has no holiday and an unavailable
         // date has one.
         try
         {
            // get avail state
            bool avail = ConflictData.IsAvailable( dt );

            // set holiday if not avail, clear holiday if avail
            if ( avail )
            {
               ClearHoliday( dt );
            }
            else
            {
               SetHoliday( dt );
            }
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      protected void UpdateCalInfo( DateTime[] dts )
      {
         try
         {
            // Null or empty input returns before Invalidate, so nothing is repainted.
            if ( dts == null || dts.Length < 1 )
            {
               return;
            }

            // update all dates
            for ( int i = 0; i < dts.Length; i++ )
            {
               UpdateCalDay( dts[i] );
            }

            // Repaints once after the whole batch rather than once per date.
            Calendar.Invalidate();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      // check state based on state of date
      protected CheckState CheckStateFromDateTime( DateTime dt )
      {
         // Checked means unavailable, the same rule CheckBox_CheckedChanged applies in reverse. An
         // exception gives Indeterminate.
         try
         {
            // if avail, then check state is unchecked
            if ( ConflictData.IsAvailable( dt ) )
            {
               return CheckState.Unchecked;
            }

            // if unavail, then check state is checked
            return CheckState.Checked;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return CheckState.Indeterminate;
         }
      }

      /// <summary>
      /// Sets the check state and then the enabled state from one selection read.
      /// </summary>
      protected void UpdateCheckBox()
      {
         try
         {
            DateTime[] dts = GetSelDays();
            UpdateCheckBox( dts );
            EnableCheckBox( dts );
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      /// <summary>
      /// _block_checkbox is reset in finally, so an exception cannot leave the checkbox handler
      /// blocked.
      /// </summary>
      protected void UpdateCheckBox( DateTime[] dts )
      {
         try
         {
            // block functioning of checkbox modification
            _block_checkbox = true;
            // if there're more than one,
            // then start assuming unchecked state
            CheckState cs = CheckState.Unchecked;
            // An empty or null selection keeps Unchecked; EnableCheckBox then disables the box.
            if ( dts != null && dts.Length >= 1 )
            {
               // get state of this one
               cs = CheckStateFromDateTime( dts[0] );
               // if there were 1 or more, go set indet if they don't match up
               if ( dts.Length >= 2 )
               {
                  // Compares each later date with the first. For example, with dates that are
                  // available, unavailable, available, the second date gives Checked against
                  // Unchecked, so the state becomes Indeterminate and the loop stops.
                  for ( int i = 1; i < dts.Length; i++ )
                  {
                     // get date
                     DateTime dt = dts[i];
                     // if it's not the same checkstate as before...
                     if ( CheckStateFromDateTime( dt ) != cs )
                     {
                        // ...then these aren't all the same after all
                        cs = CheckState.Indeterminate;
                        break;
                     }
                  }
               }
            }

            // set state based on findings
            CheckBox.CheckState = cs;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
         finally
         {
            // reset blocking mechanism
            _block_checkbox = false;
         }
      }

      protected void CalendarInfo_AfterSelectedDateRangeChange( object sender, System.EventArgs ea )
      {
         try
         {
            // Selecting dates does not change availability, so only the checkbox is refreshed.
            UpdateCheckBox();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      protected void Calendar_AfterMonthScroll( object sender, System.EventArgs ea )
      {
         try
         {
            // A full refresh rebuilds holidays for the newly visible months, because ResetHolidays
            // drops those of the old months.
            CdToDialog();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      protected void EnableCheckBox( DateTime[] dts )
      {
         try
         {
            bool enable = true;
            // The checkbox can act only when at least one date is selected.
            if ( dts == null || dts.Length < 1 )
            {
               enable = false;
            }
            CheckBox.Enabled = enable;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      protected void Calendar_DoubleClick( object sender, System.EventArgs ea )
      {
         try
         {
            DateTime[] dts = GetSelDays();
            // Acts only when exactly one date is selected; a double-click over a multi-date
            // selection is ignored.
            if ( dts == null || dts.Length != 1 )
            {
               return;
            }
            DateTime dt = dts[0];
            // Inverts that date's availability. For example, an available date is marked
            // unavailable and becomes a holiday on redraw.
            bool avail = !ConflictData.IsAvailable( dt );
            ConflictData.Mark( dts, avail );
            CdToDialog();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }
   }
}

/*
 * Provides static helpers and two small models: currency-code checks, a logging sink, paging
 * arithmetic that spreads a list of GUID strings over record sets, pages and periods, fixed-width
 * text cells for calendar header rows, and file, resx, Base64 and shell-open routines. Nearly
 * every method traps its own exceptions and hands them to Diag.LogException, returning a sentinel
 * such as null, "", false or -1 instead of throwing. Diag sends each line to an optional file
 * writer, ConsoleOut, and to Trace, so InitDiagFile must run before any line can reach the file,
 * and CloseDiagFile ends it. ExpandedRecords.BuildRows creates one ExpandedRecord per expanded
 * row, and each record derives its position from ExpandedUtil.CalcVals. MonthExpansion calls an
 * Expander to build its day-number and weekday strings.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using System.Xml;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Threading;

using ResourceMgr = System.Resources.ResourceManager;

namespace Galdero.Util
{
    /// <summary>
    /// Static helpers for three-letter currency codes; the protected constructor means only a
    /// subclass can create an instance.
    /// </summary>
    public class UtilCurrency
    {

        protected UtilCurrency()
        {
        }
        /// <summary>
        /// Cuts a code to its first three characters and upper-cases them, so "usd dollars" gives
        /// "USD". Null or empty input returns null. One or two characters come back unchanged and
        /// are not upper-cased, so "us" stays "us". The result is not checked against
        /// CurrencyCodes; IsCode does that.
        /// </summary>
        public static string Normalize(string code)
        {
            try
            {
                if (code == null || code.Length < 1)
                {
                    return null;
                }
                if (code.Length < 3)
                {
                    return code;
                }
                code = code.Substring(0, 3).ToUpper();
                return code;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// True only for a three-character string that names a member of CurrencyCodes.
        /// Enum.IsDefined matches a string against member names case-sensitively, so lower-case
        /// input should go through Normalize first. Null and every other length are rejected before
        /// the enum lookup.
        /// </summary>
        public static bool IsCode(string code)
        {
            try
            {
                if (code == null)
                {
                    return false;
                }
                if (code.Length != 3)
                {
                    return false;
                }
                bool iscode = Enum.IsDefined(typeof(CurrencyCodes), code);
                return iscode;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return false;
            }
        }
    }
    /// <summary>
    /// Central logging sink used by the catch blocks throughout this code. All of its state is
    /// static: ConsoleOut is the optional log file writer, Mode decides whether lines also go to
    /// Trace, and the marker fields back the interval timer used by LogTimeMarker.
    /// </summary>
    public class Diag
    {
        protected const string DiagFile = "SFS_log.txt";
        protected const string TimeFormat = "dd MMM HH:mm:ss.fffff";
        private const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

        /// <summary>
        /// Set by InitDiagFile and cleared by CloseDiagFile; while it is null, WriteLine and
        /// FlushDiagFile skip the file. Because the field is public, a caller can also point it at
        /// any other TextWriter.
        /// </summary>
        public static TextWriter ConsoleOut = null;

        /// <summary>
        /// Set by the first Marker read; until then _marker holds no usable start time.
        /// </summary>
        protected static bool _havemarker = false;
        protected static DateTime _marker = DateTime.MinValue;
        protected static TimeSpan _tsmarker = TimeSpan.MinValue;
        /// <summary>
        /// Prefixes the wall-clock time in TimeFormat and a tab: day, abbreviated month, then the
        /// time with five fractional-second digits.
        /// </summary>
        protected static string TimeStampMessage(string message)
        {
            message = DateTime.Now.ToString(TimeFormat) + "\t" + message;
            return message;
        }
        /// <summary>
        /// Prefixes the elapsed time reported by root.Elapsed in place of the clock; root must not
        /// be null.
        /// </summary>
        protected static string TimeStampElapsed(AppRoot root, string message)
        {
            message = root.Elapsed.ToString() + "\t (Elapsed time) \t" + message;
            return message;
        }
        /// <summary>
        /// Interval timer: each read returns the time since the previous read and restarts the
        /// interval. The first read sets the start point, so it returns a span close to zero.
        /// Reading it has side effects, so a log line should read it only once.
        /// </summary>
        protected static TimeSpan Marker
        {
            get
            {
                if (!_havemarker)
                {
                    _marker = DateTime.Now;
                    _havemarker = true;
                }
                TimeSpan ret = DateTime.Now - _marker;
                _marker = DateTime.Now;
                return ret;
            }
        }
        protected static string TimeStampMarker(string message)
        {

            // The middle column is the milliseconds since the previous marker line, for example
            // about 250 when the last LogTimeMarker call was a quarter second earlier.
            message =  DateTime.Now.ToString(TimeFormat) + "\t" + Marker.TotalMilliseconds.ToString() + "\t" + message;
            return message;
        }
        /// <summary>
        /// Builds a one-line, tab-separated summary of message, source and exception type; null
        /// gives an empty string.
        /// </summary>
        protected static string ExceptionMsg(Exception e)
        {
            if (e == null)
            {
                return "";
            }
            string message;
            message = "Exception: " + e.Message + "\tSource: " + e.Source + "\tType: " + e.GetType().ToString();
            return message;
        }

        /// <summary>
        /// Logs the summary, then Source and StackTrace on their own lines, then recurses into
        /// InnerException, so a chain of three exceptions logs three blocks, outermost first. Null
        /// is ignored. The file is flushed after each level, so the text reaches disk even if the
        /// process ends soon after.
        /// </summary>
        public static void LogException(Exception e)
        {
            if (e == null)
            {
                return;
            }
            string message = ExceptionMsg(e);
            LogLine(message);
            LogLine(e.Source);
            LogLine(e.StackTrace);
            if (e.InnerException != null)
            {
                LogException(e.InnerException);
            }
            FlushDiagFile();
            return;
        }


        /// <summary>
        /// Adds a "Warning:" prefix and flushes the file right away, which plain LogLine does not
        /// do.
        /// </summary>
        public static void LogWarning(string message)
        {
            LogLine("Warning:  " + message);
            FlushDiagFile();
        }
        public static void LogWarning(string message, string arg0)
        {
            LogLine("Warning:  " + message, arg0);
            FlushDiagFile();
        }
        /// <summary>
        /// message is a composite format string and arg0 replaces {0}, as in "Opening file {0}...".
        /// Literal braces must be doubled; a malformed format string makes string.Format throw
        /// here, and nothing in this method catches it.
        /// </summary>
        public static void LogLine(string message, string arg0)
        {
            string formatted;
            formatted = string.Format(message, arg0);
            LogLine(formatted);

        }


        /// <summary>
        /// Base path for almost all logging: add the time stamp, then pass the line to WriteLine.
        /// It does not flush; only the warning and exception paths do.
        /// </summary>
        public static void LogLine(string message)
        {
            message = TimeStampMessage(message);
            WriteLine(message);
        }
        /// <summary>
        /// Like LogLine but adds the Marker interval column, so consecutive calls show how long
        /// each step between them took.
        /// </summary>
        public static void LogTimeMarker(string message)
        {
            message = TimeStampMarker(message);
            WriteLine(message);
        }
        /// <summary>
        /// Stamps the line with root's elapsed time in place of the clock.
        /// </summary>
        public static void LogLineElapsed(AppRoot root, string message)
        {
            message = TimeStampElapsed(root, message);
            WriteLine(message);
        }
        /// <summary>
        /// Logs how long has passed since start. It prints the Seconds and Milliseconds components
        /// of the span, so 2.5 seconds reads "2 sec 500 msec:". A null message is treated as empty.
        /// </summary>
        public static void LogTimeElapsed(DateTime start, string message)
        {
            if (message == null)
            {
                message = "";
            }
            DateTime now = DateTime.Now;
            // A start time in the future is pulled back to now, so the span is zero and not
            // negative.
            if (start >= now)
            {
                start = now;
            }
            TimeSpan ts = now - start;
            message = ts.Seconds.ToString() + " sec " + ts.Milliseconds.ToString() + " msec:  " + message;
            LogLine(message);
        }

        /// <summary>
        /// Writes a stamped line to tw only, not to ConsoleOut or Trace. A null tw falls back to
        /// the shared log, and each TextWriter overload below follows the same fallback.
        /// </summary>
        public static void LogLine(TextWriter tw, string message)
        {
            if (tw == null)
            {
                LogLine(message);
                return;
            }
            message = TimeStampMessage(message);
            tw.WriteLine(message);
        }
        public static void LogLine(TextWriter tw, string message, string arg0)
        {
            if (tw == null)
            {
                LogLine(message, arg0);
                return;
            }
            string formatted;
            formatted = string.Format(message, arg0);
            LogLine(tw, formatted);

        }

        /// <summary>
        /// With a writer, only the one-line summary is written: no source, stack trace or inner
        /// exceptions. The null-writer fallback does log those.
        /// </summary>
        public static void LogException(TextWriter tw, Exception e)
        {
            if (tw == null)
            {
                LogException(e);
                return;
            }
            string message = ExceptionMsg(e);
            LogLine(tw,message);
            return;
        }


        public static void LogWarning(TextWriter tw, string message)
        {
            if (tw == null)
            {
                LogWarning(message);
                return;
            }
            LogLine(tw, "Warning:  " + message);
        }
        /// <summary>
        /// Flushes the shared file before choosing where this warning goes.
        /// </summary>
        public static void LogWarning(TextWriter tw, string message, string arg0)
        {
            FlushDiagFile();
            if (tw == null)
            {
                LogWarning(message, arg0);
                return;
            }

            LogLine(tw, "Warning:  " + message, arg0);
        }

        /// <summary>
        /// Defaults to TraceOutput, so every line also goes to System.Diagnostics.Trace;
        /// NoDebugOrTrace limits output to ConsoleOut.
        /// </summary>
        public static DiagMode Mode = DiagMode.TraceOutput;
        /// <summary>
        /// Final sink for every stamped line: the file writer if one is open, then Trace depending
        /// on Mode. It adds no stamp itself, so calling it directly writes the text exactly as
        /// given.
        /// </summary>
        public static void WriteLine(string message)
        {
            if (ConsoleOut != null)
            {
                ConsoleOut.WriteLine(message);
            }
            switch (Diag.Mode)
            {
                case DiagMode.NoDebugOrTrace:
					break;
                case DiagMode.TraceOutput:
                    Trace.WriteLine(message);
                    break;
            }

			return;
        }

        public static void DebugAssert(bool condition, string msg)
        {
        }
        public static void DebugAssert(bool condition, string msg, string details)
        {
        }

        /// <summary>
        /// Does nothing when no file is open. Otherwise buffered writer output would only reach
        /// disk when the buffer fills or the file is closed.
        /// </summary>
        public static void FlushDiagFile()
        {
            if (ConsoleOut == null)
            {
                return;
            }
            ConsoleOut.Flush();
        }
        /// <summary>
        /// Starts a fresh log named DiagFile in the folder from AppRoot.FigureAppDir and deletes
        /// any earlier copy, so each run begins with an empty file. It returns false, leaving
        /// ConsoleOut null, if the folder is missing or creating the file throws. It should be
        /// called at startup, before any logging that needs to reach the file.
        /// </summary>
        public static bool InitDiagFile()
        {
            try
            {
                string drive = AppRoot.FigureAppDir();
                if (!Directory.Exists(drive))
                {
                    return false;
                }
                string fname = Path.Combine(drive, DiagFile);
                if (File.Exists(fname))
                {
                    File.Delete(fname);
                }
                ConsoleOut = File.CreateText(fname);
                return true;
            }
            catch (Exception e)
            {
                LogException(e);
                ConsoleOut = null;
                return false;

            }
        }
        /// <summary>
        /// Closes the file and clears ConsoleOut, so later lines go only to Trace. Calling it when
        /// no file is open does nothing.
        /// </summary>
        public static void CloseDiagFile()
        {
            try
            {
                if (ConsoleOut == null)
                {
                    return;
                }
                ConsoleOut.Close();
                ConsoleOut = null;
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }



    }

    /// <summary>
    /// One row of the expanded layout: which original GUID it shows (GuidIdx, GUID) and where it
    /// sits by record set, set index, page, page offset and period. Index fields use -1 to mean
    /// "none", as set by Clear.
    /// </summary>
    public class ExpandedRecord
    {
        public string GUID = null;
        public int GuidIdx;
        public int RecordSet;
        public int SetIdx;
        public int Page;
        public int PageOffset;
        public int Period;
        private ExpandedRecords _parent = null;

        public ExpandedRecord(ExpandedRecords parent)
        {

            _parent = parent;
        }

        /// <summary>
        /// True when GUID is null or empty. That is the state after Clear, and also for a row whose
        /// position maps to no original GUID.
        /// </summary>
        public bool Blank
        {
            get
            {
                if (GUID == null || GUID.Length < 1)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Resets the record to the blank state: GUID becomes empty and every index becomes -1.
        /// </summary>
        public void Clear()
        {
            try
            {
                GUID = "";
                GuidIdx = -1;
                RecordSet = -1;
                SetIdx = -1;
                Page = -1;
                PageOffset = -1;
                Period = -1;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }
        /// <summary>
        /// Sets the position directly from known values; Page and PageOffset keep whatever values
        /// they had.
        /// </summary>
        public void Init(string guid, int guid_idx, int record_set, int set_idx, int period)
        {
            try
            {
                GUID = guid;
                GuidIdx = guid_idx;
                RecordSet = record_set;
                SetIdx = set_idx;
                Period = period;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }
        /// <summary>
        /// Derives this row's fields from its flat index exp_idx through ExpandedUtil.CalcVals,
        /// then looks up the GUID in orig_guids. Clear runs first, so any early return or failure
        /// leaves a blank row with -1 indexes.
        /// </summary>
        public void Init(int exp_idx, int rows_per_page, int pages_per_set, int num_record_sets, int num_periods, ArrayList orig_guids)
        {

            try
            {

                Clear();
                if (orig_guids == null || orig_guids.Count < 1)
                {
                    return;
                }
                ExpandedUtil.CalcVals(exp_idx, rows_per_page, pages_per_set, num_record_sets, num_periods, orig_guids.Count, out GuidIdx, out RecordSet, out SetIdx, out Page, out PageOffset, out Period);
                
                
                // CalcVals gives -1 for rows past the last original GUID, such as the padding rows
                // of the final record set; those rows stay blank.
                if (GuidIdx < 0 || GuidIdx >= orig_guids.Count)
                {
                    GuidIdx = -1;
                    return;
                }
                // The as cast gives null for a non-string entry, which also leaves the row Blank.
                GUID = orig_guids[GuidIdx] as string;
                
                
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                GUID = "";
            }
        }
        /// <summary>
        /// Returns the zero-based page as pages_per_set times RecordSet plus SetIdx: with
        /// pages_per_set 3, RecordSet 1 and SetIdx 2 it returns 5. records_per_page is only checked
        /// to be positive, and the stored Page and PageOffset are not used.
        /// </summary>
        public int CurPage(int pages_per_set, int records_per_page)
        {
            try
            {
                if (pages_per_set <= 0)
                {
                    return -1;
                }
                if (records_per_page <= 0)
                {
                    return -1;
                }
                int page = pages_per_set * RecordSet + SetIdx;
                return page;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return -1;
            }
        }
        /// <summary>
        /// Returns the same page plus one for display, so the example above gives 6; -1 passes
        /// through unchanged.
        /// </summary>
        public int OneBasedCurPage(int pages_per_set, int records_per_page)
        {
            try
            {
                if (pages_per_set <= 0)
                {
                    return -1;
                }
                int page = CurPage(pages_per_set, records_per_page);
                if (page < 0)
                {
                    return -1;
                }
                return page + 1;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return -1;
            }
        }
        public override string ToString()
        {
            try
            {
                if (GUID == null || GUID.Length < 1)
                {
                    return "";
                }
                return GUID;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return "";
            }
        }

    }
    /// <summary>
    /// Holds pure integer arithmetic, with no state, that maps a flat row index to a page, record
    /// set, period and original GUID index.
    /// </summary>
    public class ExpandedUtil
    {
        protected ExpandedUtil()
        {
        }
        
        /// <summary>
        /// Returns the page number plus one; page_offset stays zero-based.
        /// </summary>
        public static int OneBasedPageFromRowIdx(int row_idx, int rows_per_page, out int page_offset)
        {
            page_offset = -1;
            try
            {
                int page = PageFromRowIdx(row_idx, rows_per_page, out page_offset);
                if (page < 0)
                {
                    return -1;
                }
                return page + 1;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return -1;
            }
        }
        /// <summary>
        /// Splits a zero-based row index by rows per page: row 100 with 46 rows per page is page 2,
        /// offset 8.
        /// </summary>
        public static int PageFromRowIdx(int row_idx, int rows_per_page, out int page_offset)
        {
            page_offset = -1;
            try
            {
                if (rows_per_page < 0)
                {
                    return -1;
                }
                
                int page = row_idx / rows_per_page;
                page_offset = row_idx % rows_per_page;
                return page;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return -1;
            }
        }
        /// <summary>
        /// Ceiling division of records by rows per page: 60 records at 46 per page need 2 sets, 92
        /// also need 2, and 93 need 3. Zero or negative inputs give -1.
        /// </summary>
        public static int FigureNumRecordSets(int num_orig_records, int rows_per_page)
        {
            try
            {
                if (rows_per_page <= 0)
                {
                    return -1;
                }
                if (num_orig_records <= 0)
                {
                    return -1;
                }
                int remain = num_orig_records % rows_per_page;
                int sets = num_orig_records / rows_per_page;
                if (remain > 0)
                {
                    sets++;
                }

                return sets;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return -1;
            }
        }
        /// <summary>
        /// Splits a page number by the number of record sets into a record set (the remainder) and
        /// a set index (the quotient). Pages therefore cycle through the record sets before set_idx
        /// advances: with 2 record sets, page 5 gives record set 1 and set index 2.
        /// </summary>
        public static int SetFromPage(int page, int pages_per_set, int total_record_sets, out int set_idx)
        {
            set_idx = -1;
            try
            {
                if (page < 0)
                {
                    return -1;
                }
                if (pages_per_set <= 0)
                {
                    return -1;
                }
                if (total_record_sets <= 0)
                {
                    return -1;
                }
                int record_set = page % total_record_sets;
                set_idx = page / total_record_sets;

                return record_set;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return -1;
            }
            
        }
        /// <summary>
        /// Chains PageFromRowIdx and SetFromPage, then derives the period and GUID index. Example
        /// with 46 rows per page, 2 record sets, 3 periods and 60 GUIDs: exp_idx 100 gives page 2,
        /// offset 8, record set 0, set index 1, period 1, and GUID index 0 * 46 + 8 = 8. All
        /// outputs start at -1, so any early return leaves them at -1.
        /// </summary>
        public static void CalcVals(int exp_idx, int rows_per_page, int pages_per_set, int num_record_sets, int num_periods, int num_orig_records, out int guid_idx, out int record_set, out int set_idx, out int page, out int page_offset, out int period)
        {
            guid_idx = -1;record_set = -1; set_idx = -1; page = -1; page_offset = -1; period = -1;
            try
            {
                if (exp_idx < 0)
                {
                    return;
                }
                if (rows_per_page < 0)
                {
                    return;
                }
                if (pages_per_set < 0)
                {
                    return;
                }
                if (num_periods < 0)
                {
                    return;
                }
                page = PageFromRowIdx(exp_idx, rows_per_page, out page_offset);
                
                record_set = SetFromPage(page, pages_per_set, num_record_sets, out set_idx);
                
                // The set index doubles as the period. A set index at or past num_periods gets
                // period -1 while the other outputs stay valid; in ExpandedRecords this happens on
                // the extra page each record set carries.
                period = set_idx;
                if (period >= num_periods)
                {
                    period = -1;
                }
                
                if (page < 0 || page_offset < 0 || record_set < 0 || set_idx < 0)
                {
                    return;
                }
                // With fewer originals than rows on one page, the offset alone is the GUID index,
                // whatever the record set.
                if (num_orig_records < rows_per_page)
                {
                    guid_idx = page_offset;
                }
                else
                {
                    guid_idx = record_set * rows_per_page + page_offset;
                }
                // Offsets past the end of the list, as in the unused tail of a partly filled page,
                // map to no GUID: offset 20 of record set 1 with 60 GUIDs is index 66, which
                // becomes -1.
                if (guid_idx >= num_orig_records)
                {
                    guid_idx = -1;
                }
                    
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }
        
    }
    /// <summary>
    /// Lays the original GUID list out as an array of rows: RecordSets groups of RowsPerPage GUIDs,
    /// each group spread over PagesPerSet pages. The size properties are recomputed from OrigGuids
    /// on every read, so changing NumPeriods or the list before BuildRows changes the layout.
    /// </summary>
    public class ExpandedRecords
    {
        /// <summary>
        /// Rows per page unless a subclass overrides RowsPerPage.
        /// </summary>
        protected const int DefaultRowsPerPage = 46;
        
        protected ArrayList OrigGuids = null;
        public ExpandedRecord[] Rows = null;
        protected int _numperiods = 1;
        /// <summary>
        /// Extra pages each record set gets beyond its period pages; rows on these pages come out
        /// with period -1.
        /// </summary>
        protected int SpecialPagesPerSet = 1;
        
        protected Expander Expander = null;


        /// <summary>
        /// Keeps a reference to orig_guids, not a copy, so later edits to that list affect the next
        /// BuildRows.
        /// </summary>
        public ExpandedRecords(ArrayList orig_guids, int num_periods)
        {
            OrigGuids = orig_guids;
            NumPeriods = num_periods;
        }
        public int NumPeriods
        {
            get
            {
                return _numperiods;
            }
            set
            {
                _numperiods = value;
            }
        }
        /// <summary>
        /// Period pages plus the special pages; with NumPeriods 2 this is 3.
        /// </summary>
        protected int PagesPerSet
        {
            get
            {
                return NumPeriods + this.SpecialPagesPerSet;
            }
        }
        protected int TotalPages
        {
            get
            {
                return PagesPerSet * RecordSets;
            }
        }
        protected virtual int RowsPerPage
        {
            get
            {
                return ExpandedRecords.DefaultRowsPerPage;
            }
        }
        protected int RecordSets
        {
            get
            {
                return ExpandedUtil.FigureNumRecordSets(NumOrig, RowsPerPage);
            }
        }
        protected int NumOrig
        {
            get
            {
                if (OrigGuids == null)
                {
                    return 0;
                }
                return OrigGuids.Count;
            }
        }
        protected int TotalRows
        {
            get
            {
                // Every page is counted at full size even when the last record set is short. For
                // example, 60 GUIDs, 46 rows per page and 3 pages per set give 2 * 46 * 3 = 276
                // rows, and the padding rows stay blank.
                return RecordSets * RowsPerPage * PagesPerSet;
            }
        }
        /// <summary>
        /// Discards any previous Rows and rebuilds the whole array; with no originals, Rows stays
        /// null and is not set to an empty array. Each row is initialised from its own index alone,
        /// so the result depends only on the list, NumPeriods and RowsPerPage.
        /// </summary>
        public void BuildRows()
        {
            try
            {
                Rows = null;
                if (OrigGuids == null || OrigGuids.Count < 1)
                {
                    return;
                }
                int total_records = TotalRows;
                Rows = new ExpandedRecord[total_records];
                // Same value as RecordSets, computed once here instead of through the property on
                // every iteration.
                int num_record_sets = ExpandedUtil.FigureNumRecordSets(OrigGuids.Count, RowsPerPage);
                Diag.LogLine("Building " + total_records.ToString() + " records");
                for (int x = 0; x < Rows.Length; x++)
                {
                    ExpandedRecord rec = Rows[x] = new ExpandedRecord(this);
                    rec.Init(x, RowsPerPage, PagesPerSet, num_record_sets, NumPeriods, OrigGuids);
                }
                Diag.LogLine("Finished building " + total_records.ToString() + " records");
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }


    }
    /// <summary>
    /// Builds calendar header strings out of fixed-width cells, each CellCharWidth characters
    /// followed by CellSpacer, so column n starts at n * (CellCharWidth + CellSpacerLen). The root
    /// it holds supplies language text through UtilMisc and is read by MonthExpansion.
    /// </summary>
    public class Expander
    {
        
        protected int _cell_char_width = 3;
        public int CellCharWidth
        {
            get
            {
                return _cell_char_width;
            }
        }
        protected string _cell_spacer = " ";
        public string CellSpacer
        {
            get
            {
                return _cell_spacer;
            }
        }
        protected int _cell_spacer_len = 1;
        public int CellSpacerLen
        {
            get
            {
                return _cell_spacer_len;
            }
        }
        protected int _max_cols = 16;
        public int MaxCols
        {
            get
            {
                return _max_cols;
            }
        }
        /// <summary>
        /// Width of MaxCols cells with their spacers: 16 * (3 + 1) = 64 characters with the
        /// defaults.
        /// </summary>
        public int MaxRowWidth
        {
            get
            {
                return MaxCols * (CellCharWidth + CellSpacerLen);
            }
        }
        protected AppRoot _root = null;
        public AppRoot Root
        {
            get
            {
                return _root;
            }
        }
        public Expander(AppRoot root)
        {
            try
            {
                _root = root;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }
        

        /// <summary>
        /// Builds the DateTime first, so an invalid date such as day 31 in April throws, is logged,
        /// and gives an empty string.
        /// </summary>
        public string ExpandDow(int year, int month, int day, int num_days)
        {
            try
            {
                DateTime dt = new DateTime(year, month, day);
                return ExpandDow(dt, num_days);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return "";
            }
        }
        /// <summary>
        /// Counts days inclusively: start and end on consecutive days give 2 cells, and the same
        /// day gives 1. TimeSpan.Days drops any partial day, so the time of day matters only when
        /// it pushes the span below a whole day.
        /// </summary>
        public string ExpandDow(DateTime start, DateTime end)
        {
            try
            {
                if (start > end)
                {
                    return "";
                }
                TimeSpan days = end - start;
                int num_days = days.Days + 1;
                if (num_days < 0)
                {
                    return "";
                }
                return ExpandDow(start, num_days);

            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return "";
            }
        }
        /// <summary>
        /// Adds one cell per day from dt onward, using UtilMisc's short weekday text for the root.
        /// A numdays of 0 or less gives an empty string through CalcExpSize.
        /// </summary>
        public string ExpandDow(DateTime dt, int numdays)
        {
            try
            {
                int expsize = CalcExpSize(numdays);
                if (expsize <= 0)
                {
                    return "";
                }
                StringBuilder bldr = new StringBuilder(expsize);
                int x;
                string dow;
                string cell;
                for (x = 0; x < numdays; x++)
                {
                    dow = UtilMisc.DayOfWeekStringShort(dt.DayOfWeek, _root);
                    cell = PadCell(dow);
                    bldr.Append(cell);
                    bldr.Append(this.CellSpacer);
                    dt = dt.AddDays(1);
                }
                return bldr.ToString();
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return "";
            }
        }
        /// <summary>
        /// Builds day numbers from start.Day to end.Day inclusive, so the 3rd to the 9th gives
        /// seven cells. A start and end in different months give an empty string.
        /// </summary>
        public string ExpandDaysOfMonth(DateTime start, DateTime end)
        {
            try
            {
                if (start > end)
                {
                    return "";
                }
                if (start.Month != end.Month)
                {
                    return "";
                }
                int numdays = end.Day - start.Day + 1;
                return ExpandRange(start.Day, numdays);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return "";
            }
        }
        /// <summary>
        /// Writes consecutive integers as cells: start 3 with count 3 gives " 3   4   5  ", each
        /// value laid out by PadCell and followed by one spacer.
        /// </summary>
        public string ExpandRange(int start, int count)
        {
            try
            {
                
                int expsize = CalcExpSize(count);
                if (expsize <= 0)
                {
                    return "";
                }
                // CalcExpSize gives the exact output length plus two spare characters, so the
                // builder does not need to grow.
                StringBuilder bldr = new StringBuilder(expsize);
                int x;
                string cell;
                for (x = start; x < start + count; x++)
                {
                    cell = PadCell(x.ToString());
                    bldr.Append(cell);
                    bldr.Append(this.CellSpacer);
                }
                return bldr.ToString();
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return "";
            }

        }
        /// <summary>
        /// Turns each list item into a cell through ToString; null items become blank cells. On an
        /// exception this returns null, where the other expanders return an empty string.
        /// </summary>
        public string ExpandLiterals(ArrayList list)
        {
            try
            {
                if (list == null || list.Count < 1)
                {
                    return "";
                }
                int expsize = CalcExpSize(list.Count);
                if (expsize <= 0)
                {
                    return "";
                }
                StringBuilder bldr = new StringBuilder(expsize);
                int x;
                object obj;
                string str;
                string cell;
                for (x = 0; x < list.Count; x++)
                {
                    obj = list[x];
                    str = (obj == null) ? "" : obj.ToString();
                    cell = this.PadCell(str) + this.CellSpacer;
                    bldr.Append(cell);
                }
                

                return bldr.ToString();
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }

        }
        /// <summary>
        /// Forces text to exactly CellCharWidth characters after trimming, and cuts longer text, so
        /// "Monday" gives "Mon". At the default width of 3, one character is centred (" 5 ") and
        /// two are right-aligned (" 12"). Any other width right-aligns with leading spaces.
        /// </summary>
        public string PadCell(string cell)
        {
            try
            {
                if (cell == null || cell.Length < 1)
                {
                    cell = "";
                }
                cell = cell.Trim();
                int cell_len = cell.Length;
                if (cell_len == CellCharWidth)
                {
                    return cell;
                }
                if (cell_len > CellCharWidth)
                {
                    return cell.Substring(0, CellCharWidth);
                }
                string spc;
                if (CellCharWidth == 3)
                {
                    switch (cell_len)
                    {
                        case 0:
                            return "   ";
                        case 1:
                            return " " + cell + " ";
                        case 2:
                            return " " + cell;
                            
                    }
                    
                }
                spc = new string(' ', CellCharWidth - cell_len);
                return spc + cell;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// Capacity for num_col cells and spacers plus two: 5 columns give 4 * 5 + 2 = 22. Zero or
        /// negative counts return 0, which callers treat as nothing to expand.
        /// </summary>
        protected int CalcExpSize(int num_col)
        {
            try
            {

                if (num_col <= 0)
                {
                    return 0;
                }
                int len = (CellCharWidth + CellSpacerLen) * num_col + 2;
                return len;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Hook for subclasses; it does nothing here.
        /// </summary>
        public virtual void ResetLang()
        {
        }
    }
    /// <summary>
    /// Holds one month's header: the month-year caption in MY, and the day-number and weekday
    /// strings DOM and DOW for days StartDay through StartDay + NumDays - 1. Because this is a
    /// struct, its methods change the instance they are called on, so they must be called on a
    /// variable or field, not on Empty, which is readonly and would only change a copy.
    /// </summary>
    public struct MonthExpansion
    {
        public string MY;
        public int Month;
        public int Year;
        public int StartDay ;
        public int NumDays;
        public int DaysInMonth;
        public string DOM;
        public string DOW;
        public static readonly MonthExpansion Empty = new MonthExpansion();
        /// <summary>
        /// Clamps the requested range into the month held in Year and Month, which must already be
        /// set, as ExpandMonth does. Zero or negative inputs become 1, a start past the month's end
        /// moves to the last day, and the count is trimmed to fit: in a 28-day month, start 25 with
        /// 10 days becomes 4 days (25 to 28).
        /// </summary>
        public void SetRange(Expander expander, int start, int numdays)
        {
            try
            {
                if (expander == null)
                {
                    return;
                }
                AppRoot root = expander.Root;
                if (root == null)
                {
                    return;
                }

                if (numdays <= 0)
                {
                    numdays = 1;
                }
                if (start <= 0)
                {
                    start = 1;
                }
                // The month length comes from the calendar of root.Culture.
                System.Globalization.Calendar calendar = root.Culture.Calendar;
                if (calendar == null)
                {
                    return;
                }
                // If Month or Year is out of range, for example Month 0 on a fresh instance,
                // GetDaysInMonth throws, and the catch leaves the range fields unchanged.
                this.DaysInMonth = calendar.GetDaysInMonth(this.Year, this.Month);
                if (start > this.DaysInMonth)
                {
                    start = this.DaysInMonth;
                }
                if (start + numdays - 1 > this.DaysInMonth)
                {
                    numdays = this.DaysInMonth - start + 1;
                }
                this.StartDay = start;
                this.NumDays = numdays;
                // DOM and DOW are built over the same clamped range, so their cells line up column
                // for column.
                this.DOM = expander.ExpandRange(this.StartDay, this.NumDays);
                this.DOW = expander.ExpandDow(this.Year, this.Month, this.StartDay, this.NumDays);
            }
            
            catch (Exception ex)
            {
                Diag.LogException(ex);
                
            }




        }
        /// <summary>
        /// Entry point for a month header: records month and year, builds the caption through
        /// UtilMisc.MonthYearString, then lets SetRange clamp the day range and fill DOM and DOW.
        /// With a null expander or root, nothing changes.
        /// </summary>
        public void ExpandMonth(Expander expander, int month, int year, int start, int numdays)
        {
            try
            {
                if (expander == null)
                {
                    return;
                }
                AppRoot root = expander.Root;
                if (root == null)
                {
                    return;
                }
                

                this.Month = month;
                this.Year = year;
                this.MY = UtilMisc.MonthYearString(root, month, year);
                SetRange(expander, start, numdays);

                
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);

            }
        }
    }
    /// <summary>
    /// File helpers: pattern lookup, path resolution, text and resx reading and writing, Base64
    /// packing inside an XML element, and opening files with their associated program. Failures are
    /// logged and reported as null, "" or false.
    /// </summary>
    public class UtilIO
    {
        /// <summary>
        /// Element name written by ToBase64 and searched for by FromBase64; the two must agree.
        /// </summary>
        public const string Base64 = "Base64";
        protected const string AcrobatProcess = "AcroRd32";
        /// <summary>
        /// Polling settings for WaitForAcroExit: up to 20 checks 50 ms apart, about one second in
        /// total.
        /// </summary>
        protected const int AcroCheckMSec = 50;
        protected const int AcroNumChecks = 20;
        private UtilIO()
        {
        }
        /// <summary>
        /// Splits a path such as a folder plus "*.resx" into the folder and the wildcard, then
        /// lists the matches; a bare pattern like "*.txt" searches the current directory. It
        /// returns null, not an empty array, when the folder is missing or nothing matches.
        /// </summary>
        public static FileInfo[] FilesFromPattern(string pat)
        {
            try
            {
                string dir = Path.GetDirectoryName(pat);
                if (dir == "")
                {
                    dir = ".";
                }
                string file_pat = Path.GetFileName(pat);
                DirectoryInfo di = new DirectoryInfo(dir);
                if (!di.Exists)
                {
                    return null;
                }
                FileInfo[] files = di.GetFiles(file_pat);
                if (files != null && files.Length > 0)
                {
                    return files;
                }
                return null;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns rooted paths unchanged. Relative paths are resolved against the current
        /// directory by FileInfo.FullName, so "x.resx" becomes that directory joined with x.resx. A
        /// path that FileInfo rejects gives null.
        /// </summary>
        public static string MakeAbs(string fname)
        {
            try
            {
                if (Path.IsPathRooted(fname))
                {
                    return fname;
                }
                string drive = Path.GetDirectoryName(fname);
                if (drive == "")
                {
                    fname = Path.Combine(".", fname);
                }
                FileInfo fi = new FileInfo(fname);
                return fi.FullName;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// Reads the whole file as one string. A missing file, empty path or read error all give
        /// "", so an empty result cannot tell an empty file from a failure. The reader is closed in
        /// finally on every path.
        /// </summary>
        public static string ReadTextFile(string fullpath)
        {
            TextReader reader = null;
            try
            {
                if (fullpath == null || fullpath.Length < 1)
                {
                    return "";
                }
                if (!File.Exists(fullpath))
                {
                    return "";
                }
                reader = File.OpenText(fullpath);
                string resultstr = reader.ReadToEnd();
                return resultstr;

            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return "";
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Returns a new table holding the file's resources, or null when the file is missing or
        /// cannot be read.
        /// </summary>
        public static Hashtable ReadExistingResX(string fullpath)
        {
            try
            {
                Hashtable list = new Hashtable();
                bool haveit = ReadExistingResX(fullpath, list);
                if (haveit)
                {
                    return list;
                }
                return null;
                
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Adds every name and value from the resx file to h. Hashtable.Add throws on a key already
        /// present, so merging into a table that shares keys with the file stops at the first
        /// duplicate and returns false with h partly filled.
        /// </summary>
        public static bool ReadExistingResX(string fullpath, Hashtable h)
        {
            if (h == null)
            {
                return false;
            }
            Diag.LogLine("Looking for file {0}...", fullpath);
            try
            {

                FileInfo finfo = new FileInfo(fullpath);
                if (finfo.Exists)
                {
                    Diag.LogLine("Opening file {0}...", fullpath);
                    ResXResourceReader rdr = new ResXResourceReader(fullpath);
                    IDictionaryEnumerator iter = rdr.GetEnumerator();
                    Diag.LogLine("Reading data...");
                    while (iter.MoveNext())
                    {
                        h.Add(iter.Key, iter.Value);
                    }
                    Diag.LogLine("Closing file...");
                    rdr.Close();
                    return true;
                    
                }
                Diag.LogLine("Error:  Did not find {0}", fullpath);
                return false;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }

        }
        
        


        /// <summary>
        /// fullpath is a file path, and only its parent folder is created;
        /// Directory.CreateDirectory makes any missing nested folders in one call. A bare file name
        /// has no folder part and returns false, which is why WriteNewResx runs MakeAbs first.
        /// </summary>
        public static bool AssureDirectory(string fullpath)
        {
            try
            {
                if (fullpath == null || fullpath.Length < 1)
                {
                    return false;
                }
                string drive = Path.GetDirectoryName(fullpath);
                if (drive == null || drive.Length < 1)
                {
                    return false;
                }
                if (Directory.Exists(drive))
                {
                    return true;
                }
                DirectoryInfo info = Directory.CreateDirectory(drive);
                if (info == null)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return false;
            }
        }
        /// <summary>
        /// Writes h as a new resx file, replacing any existing one. Keys must be strings; a
        /// non-string key fails the cast, is logged, and the method returns false.
        /// </summary>
        public static bool WriteNewResx(string fname, Hashtable h)
        {
            if (h == null)
            {
                return false;
            }
            try
            {
                string fullname = MakeAbs(fname);
                bool result = AssureDirectory(fullname);
                if (!result)
                {
                    Diag.LogWarning("Trouble making directory for " + fullname);
                    return false;
                }
                // Clears attributes such as read-only so the writer can overwrite the file.
                if (File.Exists(fullname))
                {
                    Diag.LogLine("Setting file attributes to normal for {0}...", fullname);
                    File.SetAttributes(fullname, FileAttributes.Normal);
                }
                
                Diag.LogLine("Opening target resx file {0}...", fullname);
                ResXResourceWriter rdr = new ResXResourceWriter(fullname);
                Diag.LogLine("Writing data...");
                IDictionaryEnumerator iter = h.GetEnumerator();
                while (iter.MoveNext())
                {
                    // Null values are skipped with a warning, so the file can hold fewer entries
                    // than h.
                    if (iter.Value == null)
                    {

                        Diag.LogWarning(iter.Key.ToString() + ":  Resource value is null!");
                        continue;
                    }
                    rdr.AddResource((string)iter.Key, iter.Value);
                }
                Diag.LogLine("Closing target file...");
                rdr.Close();
                return true;

            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return false;
            }

        }
        /// <summary>
        /// Reverses ToBase64: expects XML text holding an element named by Base64 and returns its
        /// decoded bytes. The reader is moved to the first node with that name, then the content is
        /// decoded in 4096-byte chunks. Input without such an element ends up returning null.
        /// </summary>
        public static byte[] FromBase64(string orig)
        {
            try
            {
                if (orig == null || orig.Length < 1)
                {
                    return null;
                }
                string xml = orig;
                StringReader strm = new StringReader(xml);
                XmlTextReader rdr = new XmlTextReader(strm);
                // With no resolver, DTDs or external entities referenced by the input are not
                // fetched.
                rdr.XmlResolver = null;

                while (rdr.Read())
                {
                    
                    if (rdr.Name  == Base64)
                    {
                        break;
                    }
                }
                ArrayList bytes = new ArrayList(4096);
                int read = 0;
                do
                {
                    byte[] bits = new byte[4096];
                    int l = rdr.ReadBase64(bits, 0, 4096);
                    if (l <= 0)
                    {
                        break;
                    }
                    read += l;
                    // A full chunk is added whole; a short final chunk is trimmed to its l valid
                    // bytes. For 10,000 decoded bytes the chunks are 4096, 4096 and 1808.
                    if (4096 == l)
                    {
                        bytes.AddRange(bits);
                    }
                    else
                    {
                        ArrayList last = new ArrayList(bits);
                        byte[] lastbytes = new byte[l];
                        last.CopyTo(0, lastbytes, 0, l);
                        bytes.AddRange(lastbytes);
                    }


                }
                while (rdr.Name == Base64 && (rdr.EOF == false));

                Diag.LogLine("FromBase64:  Generated " + read.ToString() + " bytes from string length " + orig.Length.ToString());
                bytes.TrimToSize();
                if (bytes.Count < 1)
                {
                    return null;
                }
                // bytes holds boxed bytes, so ToArray with typeof(byte) unboxes them into a real
                // byte array.
                byte[] result = bytes.ToArray(typeof(byte)) as byte[];
                return result;

            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Reads the whole file with GetBytes and wraps it as XML; a missing or empty file gives
        /// null.
        /// </summary>
        public static string ToBase64(string fname)
        {
            try
            {
                Diag.LogLine("Entered ToBase64");
                byte[] data = GetBytes(fname);
                if (data == null || data.Length < 1)
                {
                    return null;
                }

                string base64 = ToBase64(data);
                return base64;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Produces a single element named by Base64 with the data as Base64 text, for example
        /// &lt;Base64&gt;AQID&lt;/Base64&gt; for bytes 1, 2, 3. Closing the writer flushes it into
        /// bldr before the string is taken.
        /// </summary>
        public static string ToBase64(byte[] bytes)
        {
            try
            {
                if (bytes == null || bytes.Length < 1)
                {
                    return null;
                }
                StringBuilder bldr = new StringBuilder();
                StringWriter strm = new StringWriter(bldr);
                XmlTextWriter wtr = new XmlTextWriter(strm);



                wtr.WriteStartElement(Base64);
                wtr.WriteBase64(bytes, 0, bytes.Length);
                wtr.WriteEndElement();



                wtr.Close();
                string name = bldr.ToString();
                return name;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Reads a whole file into memory with one Read call; a missing, empty or unreadable file
        /// gives null. The stream is closed in finally.
        /// </summary>
        public static byte[] GetBytes(string fname)
        {

            FileStream strm = null;
            try
            {
                Diag.LogLine("Entered GetBytes, Filename is " + fname);
                if (fname == null || fname.Length < 1)
                {
                    return null;
                }
                if (!File.Exists(fname))
                {
                    return null;
                }
                strm = new FileStream(fname, FileMode.Open, FileAccess.Read);
                if (strm == null || strm.Length < 1)
                {
                    return null;
                }
                byte[] bytes = new byte[strm.Length];
                int x = strm.Read(bytes, 0, (int)strm.Length);
                Diag.LogLine("Read " + x.ToString() + " bytes; FileStream length is " + strm.Length.ToString());
                return bytes;


            }
            catch (Exception e)
            {
                Diag.LogException(e);
                return null;
            }
            finally
            {
                if (strm != null)
                {
                    strm.Close();
                }
            }
        }

        /// <summary>
        /// Acts only on names ending in .pdf, compared case-insensitively after ToLower. It kills
        /// every running process whose name equals AcrobatProcess and, if any were killed, waits
        /// for them to exit. ShellOpenFile calls it before opening the file.
        /// </summary>
        public static void KillAcrobatIfNecessary(string fname)
        {
            try
            {
                if (fname == null || fname.Length < 1)
                {
                    return;
                }
                
                string ext = System.IO.Path.GetExtension(fname);
                if (ext == null)
                {
                    return;
                }
                ext = ext.ToLower();
                if (!ext.Equals(".pdf"))
                {
                    return;
                }
                int num_killed = 0;
                foreach (Process p in Process.GetProcesses())
                {
                    if (p.ProcessName.Equals(AcrobatProcess))
                    {
                        ++num_killed;
                        p.Kill();
                    }
                }

                if (num_killed < 1)
                {
                    return;
                }
                WaitForAcroExit();
                
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }

        /// <summary>
        /// Scans the full process list on every read.
        /// </summary>
        protected static bool HaveAcroProcess
        {
            get
            {
                foreach (Process p in Process.GetProcesses())
                {
                    if (p.ProcessName.Equals(AcrobatProcess))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Polls up to AcroNumChecks times, sleeping AcroCheckMSec between checks and pumping
        /// Windows messages so the UI keeps painting. The wait cursor shows meanwhile and is
        /// restored in finally. If the processes are gone by the third check, the log reports about
        /// 150 msec.
        /// </summary>
        protected static void WaitForAcroExit()
        {
            Cursor saved = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                for (int x = 0; x < AcroNumChecks; ++x)
                {
                    Thread.Sleep(AcroCheckMSec);
                    Application.DoEvents();
                    if (!HaveAcroProcess)
                    {
                        int approx = AcroCheckMSec * (x + 1);
                        Diag.LogLine("All acrobat processes exited; waited approx " + approx.ToString() + " msec.");
                        return;
                    }
                }
                Diag.LogLine("Timed out waiting for killed Acrobat processes; continuing...");

            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
            finally
            {
                Cursor.Current = saved;
            }

        }

        /// <summary>
        /// Opens the file with the program the shell associates with its type, after clearing
        /// processes named by AcrobatProcess for .pdf files. It returns false for a missing file or
        /// a failed start; Process.Start also returns false when no new process was started, for
        /// example when an existing one is reused.
        /// </summary>
        public static bool ShellOpenFile(string fname)
        {
            try
            {
                if (fname == null || fname.Length < 1)
                {
                    return false;
                }
                if (!File.Exists(fname))
                {
                    return false;
                }
                KillAcrobatIfNecessary(fname);
                Process process1 = new Process();
                
                process1.StartInfo.RedirectStandardOutput = false;
                process1.StartInfo.FileName = fname;
                process1.StartInfo.UseShellExecute = true;
                bool ok = process1.Start();
                
                return ok;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return false;
            }
        }
    }
}

/*
 * Converts text to and from values: delimited lists, key=value pairs, nested table!column=value
 * strings held in Hash and DeepHash objects, numbers, booleans, hex colours, eighths fractions,
 * dates and numbered names. The methods are layered on one another. HashFromString splits entries
 * with TrimAndSplit, hands each entry to BreakupKeyValString and stores the pair. FindNextName
 * pairs DecomposeNumberedStr and ComposeNumberedStr with HasDupeName to probe an IDataStore for a
 * free name. Most methods catch any exception, pass it to Diag.LogException and return a fallback
 * such as null, "", 0 or -1 instead of throwing, so callers must check what comes back. The only
 * shared state is a set of static fields filled on first read: single-character strings behind the
 * separator properties, and the Regex used by IsGuid.
 */
#region Using Directives
using System;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Galdero.Util.Layout;
#endregion

namespace Galdero.Util
{
    #region UtilMisc

    public partial class UtilMisc
    {
        #region constructors

        /// <summary>
        /// The constructor is protected, so only this class and subclasses can create an instance;
        /// every member shown here is static and is reached through the class name.
        /// </summary>
        protected UtilMisc() { }

        #endregion

        #region public methods

        /// <summary>
        /// Multiplies by _CmToInches, so 10 cm gives about 3.937 inches and 2.54 cm gives about
        /// 1.0.
        /// </summary>
        public static float CmToInches( float cm )
        {
            try
            {
                return cm * _CmToInches;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0.0f;
            }
        }

        /// <summary>
        /// Multiplies by _InchToCm, so 2 inches gives 5.08 cm; the two constants are near
        /// reciprocals, so a round trip through both conversions returns roughly the starting
        /// value.
        /// </summary>
        public static float InchesToCm( float inches )
        {
            try
            {
                return inches * _InchToCm;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0.0f;
            }
        }

        /// <summary>
        /// Delegates with -1 as the default, so -1 is returned both when the resource is missing
        /// and when it does not parse.
        /// </summary>
        public static int ResStringToPositiveInt( AppRoot root, string res )
        {
            try
            {
                return ResStringToPositiveInt( root, res, -1 );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return -1;
            }
        }

        /// <summary>
        /// Null or empty input gives 0, and so does text that float.Parse rejects under the current
        /// culture, so a returned 0 cannot be told apart from a real "0".
        /// </summary>
        public static float StringToFloat( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return 0.0f;
                return float.Parse( str );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0.0f;
            }
        }

        /// <summary>
        /// Looks up the resource through root.ResStr and parses it with StringToPositiveInt. Only
        /// that method's -1 failure code is swapped for def; any other negative number passes
        /// through. For example "12" gives 12, "abc" gives def, and "-5" gives -5 after
        /// StringToPositiveInt logs a warning.
        /// </summary>
        public static int ResStringToPositiveInt( AppRoot root, string res, int def )
        {
            try
            {
                if( root == null )
                    return def;

                string str = root.ResStr( res );
                if( str == null || str.Length < 1 )
                    return def;

                int val = UtilMisc.StringToPositiveInt( str );
                if( val == -1 )
                    return def;
                return val;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return def;
            }
        }

        /// <summary>
        /// The "as" cast yields null rather than throwing when cmd.Obj holds something other than a
        /// DeepHash, so a null result covers both a null cmd and a wrong payload type.
        /// </summary>
        public static DeepHash DeepHashFromCmd( CmdEventArgs cmd )
        {
            try
            {
                if( cmd == null )
                    return null;

                return ( cmd.Obj as DeepHash );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Same pattern as DeepHashFromCmd, using a Hash payload instead: a payload of any other
        /// type gives null instead of an exception.
        /// </summary>
        public static Hash HashFromCmd( CmdEventArgs cmd )
        {
            try
            {
                if( cmd == null )
                    return null;

                return ( cmd.Obj as Hash );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Reads the setting value through root.Settings.Get(key) and splits it on commas, trimming
        /// each piece. Empty pieces are kept, so "a, ,b" gives {"a","","b"}. A missing key, root,
        /// settings object or value gives null rather than an empty array.
        /// </summary>
        public static string[] GetStrArrSetting( string key, AppRoot root )
        {
            try
            {
                if( key == null || key.Length < 1 )
                    return null;
                if( root == null || root.Settings == null )
                    return null;

                string str = null;
                Settings settings = root.Settings;
                if( settings == null )
                    return null;
                str = settings.Get( key );
                if( str == null || str == "" )
                    return null;

                string[] arr = UtilMisc.TrimAndSplitComma( str );
                return arr;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Whitespace is stripped before splitting, so " 1, 2 ,3" becomes "1,2,3" and then {1,2,3}.
        /// If any piece fails int.Parse, the whole call yields null, not a partial array; that
        /// includes an empty piece from "1,,2" and a number too big for int.
        /// </summary>
        public static int[] IntCommaStringToArr( string passed )
        {
            try
            {
                if( passed == null || passed.Length < 1 )
                    return null;

                string[] arr = RemoveWSandSplitComma( passed );
                if( arr == null )
                    return null;

                // The result has one slot per comma piece, and i walks those slots in the same
                // order as the pieces.
                int[] array = new int[ arr.Length ];

                int i = 0;

                foreach( string val in arr )
                {
                    int n = int.Parse( val );
                    array[ i ] = n;
                    i++;
                }

                return array;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Splits on any character in seplist and then trims each piece in place. Empty pieces stay
        /// in the array, so "a ; ;b" with {',', ';'} gives {"a","","b"}.
        /// </summary>
        public static string[] TrimAndSplit( string list, char[] seplist )
        {
            try
            {
                if( list == null || list.Length < 1 )
                    return null;
                if( seplist == null || seplist.Length < 1 )
                    return null;

                // String.Split returns a new array each call, so trimming it below cannot touch
                // the caller's string.
                string[] split = list.Split( seplist );

                TrimStrings( split );

                return split;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Wraps the single separator in a one-element array and follows the same split-then-trim
        /// path, so " k = v " with '=' gives {"k","v"}.
        /// </summary>
        public static string[] TrimAndSplit( string list, char sep )
        {
            try
            {
                if( list == null || list.Length < 1 )
                    return null;

                char[] seplist = new char[ 1 ];
                seplist[ 0 ] = sep;

                string[] split = list.Split( seplist );

                TrimStrings( split );

                return split;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Works in place on the caller's array and returns nothing; null slots are left as null
        /// and an empty array is ignored.
        /// </summary>
        public static void TrimStrings( string[] strings )
        {
            if( strings == null || strings.Length < 1 )
                return;
            try
            {
                for( int i = 0; i < strings.Length; ++i )
                {
                    if( strings[ i ] != null )
                        strings[ i ] = strings[ i ].Trim();
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
            }
        }

        /// <summary>
        /// Unlike TrimAndSplit, all whitespace is removed before splitting, including spaces inside
        /// a piece, so "a b, c" becomes "ab,c" and then {"ab","c"}. Input made only of whitespace
        /// collapses to nothing and gives null.
        /// </summary>
        public static string[] RemoveWSandSplit( string list, char sep )
        {
            try
            {
                if( list == null || list.Length < 1 )
                    return null;

                list = RemoveWS( list );
                if( list == null || list.Length < 1 )
                    return null;

                char[] seplist = new char[ 1 ];
                seplist[ 0 ] = sep;

                string[] split = list.Split( seplist );
                return split;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Reads the string that root.ResStr returns for key and splits it on commas with trimming;
        /// a missing root or key, or an empty resource, gives null.
        /// </summary>
        public static string[] ArrFromKey( string key, AppRoot root )
        {
            try
            {
                if( root == null )
                    return null;
                if( key == null || key.Length < 1 )
                    return null;

                string str = root.ResStr( key );
                if( str == null || str.Length < 1 )
                    return null;
                string[] arr = TrimAndSplitComma( str );
                if( arr == null || arr.Length < 1 )
                    return null;
                return arr;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Trims whitespace first and then leading and trailing commas, in that order. "  ,x, "
        /// becomes ",x," and then "x", but ", x ," becomes " x " because the spaces inside the
        /// commas are not trimmed again.
        /// </summary>
        public static string TrimAndWhackComma( string s )
        {
            try
            {
                if( s == null || s.Length < 1 )
                    return "";
                s = s.Trim();
                if( s.Length < 1 )
                    return "";
                char[] seps = new char[ 1 ];
                seps[ 0 ] = ',';
                s = s.Trim( seps );
                return s;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return "";
            }
        }

        /// <summary>
        /// Comma form of TrimAndSplit; pieces are trimmed but not emptied of inner spaces.
        /// </summary>
        public static string[] TrimAndSplitComma( string list )
        {
            try
            {
                return TrimAndSplit( list, ',' );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Comma form of RemoveWSandSplit; every whitespace character is removed before the split.
        /// </summary>
        public static string[] RemoveWSandSplitComma( string list )
        {
            try
            {
                return RemoveWSandSplit( list, ',' );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Splits on sep with trimming and keeps at most the first two pieces. " name = Bob " gives
        /// "name" and "Bob". "a" gives key "a" and an empty value. "a=b=c" gives "a" and "b", with
        /// the rest dropped.
        /// </summary>
        public static void BreakupKeyValString( string keyval, out string key, out string val, char sep )
        {
            // Both outputs are set before the try, so the caller receives empty strings, never
            // unassigned values, even when an exception is caught.
            key = "";
            val = "";
            try
            {
                if( keyval == null || keyval.Length < 1 )
                    return;

                string[] arr = UtilMisc.TrimAndSplit( keyval, sep );
                if( arr == null || arr.Length < 1 )
                    return;

                if( arr.Length < 2 )
                {
                    key = arr[ 0 ];
                    val = "";
                    return;
                }

                key = arr[ 0 ];
                val = arr[ 1 ];
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
            }
        }

        /// <summary>
        /// Uses '=' as the separator; the empty defaults cover a failure inside the delegate call.
        /// </summary>
        public static void BreakupKeyValString( string keyval, out string key, out string val )
        {
            key = "";
            val = "";
            try
            {
                BreakupKeyValString( keyval, out key, out val, '=' );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
            }
        }

        /// <summary>
        /// Both parts are trimmed, and null or blank parts give null rather than a half pair; " a "
        /// and " b " give "a=b".
        /// </summary>
        public static string ComposeKeyValString( string key, string val, char sep )
        {
            try
            {
                if( key == null )
                    return null;
                if( val == null )
                    return null;
                key = key.Trim();
                val = val.Trim();
                if( key == null || key.Length < 1 )
                    return null;
                if( val == null || val.Length < 1 )
                    return null;
                // Adding a char to a string appends the character itself, so sep ',' yields "a,b".
                string ret = key + sep + val;
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Uses '=' so the output matches what the two-argument BreakupKeyValString splits back
        /// apart.
        /// </summary>
        public static string ComposeKeyValString( string key, string val )
        {
            try
            {
                return ComposeKeyValString( key, val, '=' );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// The \s+ pattern removes every run of whitespace anywhere in the string, including tabs
        /// and line breaks. Null or empty input gives null, not "".
        /// </summary>
        public static string RemoveWS( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return null;

                str = Regex.Replace( str, "\\s+", "" );
                return str;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Builds a fresh Hash with ',' between entries and '=' inside each entry, so "a=1, b=2"
        /// stores a as "1" and b as "2".
        /// </summary>
        public static Hash HashFromString( string str )
        {
            try
            {
                Hash hash = new Hash();
                return HashFromString( hash, str, true );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Starts from a fresh Hash but lets the caller pick the entry and field separators.
        /// </summary>
        public static Hash HashFromString( string str, char entrysep, char fieldsep )
        {
            try
            {
                Hash hash = new Hash();
                return UtilMisc.HashFromString( hash, str, true, entrysep, fieldsep );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Fills the caller's Hash with the default separators and clears it first.
        /// </summary>
        public static Hash HashFromString( Hash hash, string str )
        {
            try
            {
                return HashFromString( hash, str, true );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Adds the default ',' and '=' separators; resethash false merges the parsed entries into
        /// what the hash already holds.
        /// </summary>
        public static Hash HashFromString( Hash hash, string str, bool resethash )
        {
            try
            {
                return UtilMisc.HashFromString( hash, str, resethash, ',', '=' );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Does the work for every HashFromString overload. The hash is cleared before str is
        /// checked, so an empty string with resethash true returns an emptied hash. Each entry is
        /// split once on fieldsep. An entry with no fieldsep is stored with an empty value, and
        /// "a=1,,b=2" stores two keys.
        /// </summary>
        public static Hash HashFromString( Hash hash, string str, bool resethash, char entrysep, char fieldsep )
        {
            try
            {
                if( hash == null )
                    return null;
                if( resethash )
                    hash.Clear();

                if( str == null || str.Length < 1 )
                    return hash;

                string[] arr = UtilMisc.TrimAndSplit( str, entrysep );
                if( arr == null || arr.Length < 1 )
                    return hash;

                string key, val;
                // Pieces that are empty after trimming are skipped, so stray separators add
                // nothing.
                foreach( string entry in arr )
                {
                    if( entry == null || entry.Length < 1 )
                        continue;

                    BreakupKeyValString( entry, out key, out val, fieldsep );
                    hash.SafeSetStr( key, val );
                }

                return hash;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                // The partly filled hash is returned rather than null, so entries stored before
                // the exception survive.
                return hash;
            }
        }

        /// <summary>
        /// There is no try block, so exceptions reach the caller. Every comma piece becomes one
        /// entry, empty pieces included, so "x=1,y" gives {x,"1"} and {y,""}, and "x=1,,y=2" also
        /// holds an entry with an empty key and value.
        /// </summary>
        public static DictionaryEntry[] StringToDictArr( string str )
        {
            string[] arr = TrimAndSplitComma( str );
            if( arr == null || arr.Length < 1 )
                return null;

            DictionaryEntry[] dict = new DictionaryEntry[ arr.Length ];

            int index = 0;
            string key, val;

            foreach( string entry in arr )
            {
                UtilMisc.BreakupKeyValString( entry, out key, out val );
                // DictionaryEntry is a struct, and indexing the array changes the element in
                // place; copying it to a local first would lose the change.
                dict[ index ].Key = key;
                dict[ index ].Value = val;
                ++index;
            }

            return dict;
        }

        /// <summary>
        /// Scans with Char.IsControl and stops at the first hit, so "ab\tc" is true at the tab;
        /// null or empty is false.
        /// </summary>
        public static bool HasControlChars( string t )
        {
            if( t == null || t.Length < 1 )
                return false;

            for( int i = 0; i < t.Length; ++i )
            {
                if( Char.IsControl( t, i ) )
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Trims first, which drops outer whitespace control characters such as a trailing newline,
        /// then strips any left inside. " a\tb " becomes "a\tb" and then "ab". Null or empty input
        /// gives "".
        /// </summary>
        public static string StrFromUserInput( string input )
        {
            if( input == null || input.Length < 1 )
                return "";

            string s = input.Trim();
            s = StripControlChars( s );
            return s;
        }

        /// <summary>
        /// Copies every non-control character into a new string, so the input itself is left as it
        /// was; null or empty gives "".
        /// </summary>
        public static string StripControlChars( string t )
        {
            try
            {
                if( t == null || t.Length < 1 )
                    return "";

                StringBuilder sb = new StringBuilder();

                for( int i = 0; i < t.Length; ++i )
                {
                    if( !Char.IsControl( t, i ) )
                        sb.Append( t[ i ] );
                }

                return sb.ToString();
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Accepts input only if it has no control characters and at least one non-whitespace
        /// character. "  x " passes, "   " fails, and "a\tb" fails because of the tab.
        /// </summary>
        public static bool ValidInput( string input )
        {
            try
            {
                if( input == null )
                    return false;

                if( UtilMisc.HasControlChars( input ) )
                    return false;

                string s = UtilMisc.RemoveWS( input );
                if( s == null || s.Length < 1 )
                    return false;
                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Passes a null separator, which the three-argument overload swaps for its ":  " default.
        /// </summary>
        public static string ComposeKeyValOrEmpty( string one, string two )
        {
            try
            {
                return ComposeKeyValOrEmpty( one, two, null );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Both parts are trimmed. The result is one + sep + two only when both are non-empty; a
        /// null, blank or missing part gives "". ("Name", "Bob") gives "Name:  Bob", and ("Name", "
        /// ") gives "".
        /// </summary>
        public static string ComposeKeyValOrEmpty( string one, string two, string sep )
        {
            try
            {
                if( one == null )
                    return "";
                one = one.Trim();
                if( two == null )
                    return "";
                two = two.Trim();
                if( sep == null || sep.Length < 1 )
                    sep = ":  ";

                bool haveone = ( one != null && one.Length > 0 );
                bool havetwo = ( two != null && two.Length > 0 );

                if( !haveone && !havetwo )
                    return "";
                if( !haveone && havetwo )
                    return "";
                if( haveone && !havetwo )
                    return "";
                if( haveone && havetwo )
                    return one + sep + two;

                return "";
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Keeps the previous element in o2 and the current one in o1, appending o2 plus ", " only
        /// once a later element arrives, so the last element gets no trailing separator. {a,b,c}
        /// gives "a, b, c". A null in the middle is skipped, so {a,null,c} gives "a, c".
        /// </summary>
        public static string ArrToCommaString( object[] arr )
        {
            try
            {
                if( arr == null || arr.Length < 1 )
                    return null;

                StringBuilder sb = new StringBuilder();

                object o1 = null;
                object o2 = null;

                foreach( object o in arr )
                {
                    o2 = o1;
                    o1 = o;

                    if( o2 != null )
                    {
                        sb.Append( o2.ToString() );
                        sb.Append( ", " );
                    }
                }

                if( o1 != null )
                    sb.Append( o1.ToString() );

                return sb.ToString();
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// An empty list gives "" here, whereas ArrToCommaString gives null for an empty array; the
        /// list is copied into an object array first because ArrToCommaString takes arrays.
        /// </summary>
        public static string ArrayListToCommaString( ArrayList strings )
        {
            try
            {
                if( strings == null )
                    return null;

                if( strings.Count == 0 )
                    return "";

                object[] arr = new object[ strings.Count ];
                strings.CopyTo( arr, 0 );

                return ArrToCommaString( arr );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Joins the non-empty strings, putting sep and then pad after each one while the running
        /// count of appended items is below the list's Count. {"a","b","c"} with "," and " " gives
        /// "a, b, c". An element that is not a string makes the foreach cast throw, and the result
        /// is null.
        /// </summary>
        public static string ArrayListToString( ArrayList strings, string sep, string pad )
        {
            try
            {
                if( strings == null )
                    return null;

                if( strings.Count < 1 )
                    return "";

                StringBuilder sb = new StringBuilder();

                int count = strings.Count;

                int index = 0;

                foreach( string str in strings )
                {
                    if( str != null && str.Length > 0 )
                    {
                        sb.Append( str );
                        ++index;
                        if( index < count )
                        {
                            sb.Append( sep );
                            sb.Append( pad );
                        }
                    }
                }

                return sb.ToString();
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Returns whatever long.Parse produces, negatives included, and -1 for null, empty,
        /// malformed or overflowing text, since the bare catch swallows all of these.
        /// </summary>
        public static long StringToPositiveLong( string str )
        {
            try
            {
                long val = long.Parse( str );
                return val;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// A negative number is logged as a warning but still returned, so "-1" cannot be told
        /// apart from failure. Null, empty, non-numeric text and values past int range, such as
        /// "99999999999", all give -1.
        /// </summary>
        public static int StringToPositiveInt( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return -1;
                int val = int.Parse( str );
                if( val < 0 )
                    Diag.LogWarning( "Negative integer string passed to StringToPositiveInt()" );
                return val;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Same contract as StringToPositiveInt for floats; parsing follows the current culture, so
        /// the decimal mark depends on it.
        /// </summary>
        public static float StringToPositiveFloat( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return -1.0f;
                float val = float.Parse( str );
                if( val < 0 )
                    Diag.LogWarning( "negative float string passed to StringToPositiveFloat()" );
                return val;
            }
            catch
            {
                return -1.0f;
            }
        }

        /// <summary>
        /// Same contract for decimals: negatives come back with a warning, and every failure gives
        /// -1.
        /// </summary>
        public static decimal StringToPositiveDecimal( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return new decimal( -1 );
                decimal val = decimal.Parse( str );
                if( val < new decimal( 0 ) )
                    Diag.LogWarning( "negative decimal string passed to StringToPositiveDecimal()" );
                return val;
            }
            catch
            {
                return new decimal( -1 );
            }
        }

        /// <summary>
        /// Uses a hard cast, not "as", so a non-DeepHash object throws InvalidCastException, which
        /// is logged and turns into null; a null obj casts to null without an exception.
        /// </summary>
        public static DeepHash DeepHashFromObj( object obj )
        {
            try
            {
                DeepHash deep = (DeepHash)obj;
                return deep;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        public static object MakeNonNull( Type t )
        {
            try
            {
                if( t == null )
                {
                    Diag.LogWarning( "Null type passed to MakeNonNull(), returning zero" );
                    return 0;
                }

                // long returns -1 and not 0. The int, double and decimal branches return a boxed
                // zero of the type that was asked for.
                if( t == typeof( Boolean ) )
                    return false;
                if( t == typeof( String ) )
                    return "";
                if( t == typeof( long ) )
                    return (long)-1;
                if( t == typeof( int ) )
                    return 0;
                if( t == typeof( double ) )
                    return 0.0;
                if( t == typeof( decimal ) )
                    return 0m;
                if( t == typeof( DateTime ) )
                    return DateTime.MinValue;

                // for objects, try a no-paramater constructor
                ConstructorInfo info = t.GetConstructor( Type.EmptyTypes );
                // Invoke(null) calls the constructor with no arguments. An exception thrown inside
                // it arrives wrapped in TargetInvocationException and is caught below.
                if( info != null )
                    return info.Invoke( null );
                Diag.LogWarning( "Could not find default constructor for type {0}.", t.ToString() );
                return null;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Works on the text after the last '_'. With no '_', "_1" is appended: "box" gives
        /// "box_1". A positive numeric tail goes up by one: "a_b_7" gives "a_b_8". A non-numeric or
        /// zero tail gets "_1" added: "box_a" gives "box_a_1". Null input becomes "_1", because
        /// concatenating null acts like "".
        /// </summary>
        public static string IncrementStringTail( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return str + "_1";

                string[] arr = str.Split( '_' );
                if( arr.Length == 0 )
                {
                    Diag.LogWarning( "problem in IncrementStringTail" );
                    return str + "_1";
                }
                if( arr.Length == 1 )
                    return str + "_1";

                int last = arr.Length - 1;
                string val = arr[ last ];
                // A trailing '_' leaves an empty last piece, so "box_" gives "box__1" after the
                // warning.
                if( val == null || val.Length < 1 )
                {
                    Diag.LogWarning( "problem in IncrementStringTail" );
                    return str + "_1";
                }

                // StringToPositiveInt gives -1 for text that is not a number, so the test below
                // also sends "0" and negative tails down the append path.
                int val_int = UtilMisc.StringToPositiveInt( val );
                if( val_int < 1 )
                {
                    arr[ last ] = val + "_1";
                }
                else
                {
                    val_int++;
                    arr[ last ] = val_int.ToString();
                }

                // Rejoins with the other pieces unchanged, so only the final segment differs from
                // the input.
                string ret = String.Join( "_", arr );
                if( ret == null || ret.Length < 1 )
                {
                    Diag.LogWarning( "problem in IncrementStringTail" );
                    return str + "_1";
                }

                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Returns the text of RandomInt, including its 0 for an invalid range and -1 for a
        /// failure.
        /// </summary>
        public static string RandomIntString( int min, int max )
        {
            try
            {
                return RandomInt( min, max ).ToString();
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Random.Next includes min and excludes max, so (1, 4) yields 1, 2 or 3. When min is not
        /// below max the result is 0 with a warning, which lies inside many valid ranges.
        /// </summary>
        public static int RandomInt( int min, int max )
        {
            try
            {
                if( min >= max )
                {
                    Diag.LogWarning( "Invalid params to RandomInt()" );
                    return 0;
                }

                Random rand = new Random();
                return rand.Next( min, max );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return -1;
            }
        }

        /// <summary>
        /// Lower-cases the input and compares it with the lower-cased ts_true and ts_false
        /// resources first, so a localized word is recognised. Anything else falls back to the
        /// first-character rules of the one-argument overload.
        /// </summary>
        public static bool StringToBool( string s, AppRoot root )
        {
            try
            {
                if( root == null )
                    return false;
                if( s == null || s.Length < 1 )
                    return false;

                s = s.ToLower();
                string yes = root.ResStr( "ts_true" ).ToLower();
                string no = root.ResStr( "ts_false" ).ToLower();

                if( s.Equals( yes ) )
                    return true;
                if( s.Equals( no ) )
                    return false;

                return UtilMisc.StringToBool( s );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Decides by the first character alone: "yes", "True" and "10" are true, and "no", "False"
        /// and "0x" are false. Other inputs go to Convert.ToBoolean, which accepts " true" with
        /// surrounding spaces; something like "maybe" throws, is logged and gives false.
        /// </summary>
        public static bool StringToBool( string s )
        {
            try
            {
                if( s == null || s.Length < 1 )
                    return false;

                switch( s[ 0 ] )
                {
                    case '0':
                    case 'f':
                    case 'F':
                    case 'n':
                    case 'N':
                        return false;
                    case '1':
                    case 't':
                    case 'T':
                    case 'y':
                    case 'Y':
                        return true;
                    default:
                        bool ret = Convert.ToBoolean( s );
                        return ret;
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Appends the number in parentheses after a space, so ("Report", 3) gives "Report (3)" and
        /// an empty string gives "(3)"; DecomposeNumberedStr reverses this.
        /// </summary>
        public static string ComposeNumberedStr( string str, int num )
        {
            try
            {
                string s1;
                if( str == null || str.Length < 1 )
                {
                    s1 = "";
                }
                else
                {
                    s1 = str + " ";
                }

                string s2 = "(" + num.ToString() + ")";

                string ret = s1 + s2;
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// "Report (3)" returns "Report" with num 3, and "(4)" returns "" with num 4. If there is
        /// no closing parenthesised group, or its content is not a number ("Report (x)"), the input
        /// comes back unchanged with num 0.
        /// </summary>
        public static string DecomposeNumberedStr( string str, out int num )
        {
            try
            {
                num = 0;
                string leading = "";
                string content = "";

                // LastParenPairContent trims the input and finds the last '(' before the closing
                // ')', which is why "a (b) (2)" splits into "a (b)" and 2.
                bool gotit = LastParenPairContent( str, out leading, out int idx, out content );
                if( !gotit )
                    return str;

                int n = UtilMisc.StringToPositiveInt( content );
                if( n == -1 )
                    return str;

                num = n;
                return leading;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                num = 0;
                return str;
            }
        }

        /// <summary>
        /// Requires the trimmed string to be at least three characters long and end with ')', and
        /// uses the last '(' found. For "a (b) (12)" the outputs are leading "a (b)",
        /// parenstart_idx 6 and content "12". parenstart_idx counts within the trimmed string, not
        /// the caller's original.
        /// </summary>
        public static bool LastParenPairContent( string str, out string leading, out int parenstart_idx, out string content )
        {
            parenstart_idx = -1;
            leading = null;
            content = null;

            try
            {
                if( str == null )
                    return false;

                str = str.Trim();
                // Strings shorter than three characters, such as "()" or "x)", fail here; "( )"
                // passes and produces an empty content string after trimming.
                if( str == null || str.Length < 3 )
                    return false;


                char a = str[ str.Length - 1 ];
                if( a != ')' )
                    return false;

                parenstart_idx = str.LastIndexOf( '(' );
                if( parenstart_idx == -1 )
                    return false;

                // if last two chars are ('s. return false
                if( parenstart_idx == str.Length - 2 )
                    return false;

                // content is between parens
                content = str.Substring( parenstart_idx + 1 );
                // The first Substring keeps everything after '(', and this one drops the final ')'
                // that was checked above.
                content = content.Substring( 0, content.Length - 1 );
                content = content.Trim();

                // leading is everything before the parens
                // use "" instead of so it's tostring-able
                if( parenstart_idx > 0 )
                {
                    leading = str.Substring( 0, parenstart_idx );
                    if( leading == null )
                        leading = "";
                    else
                        leading = leading.Trim();
                }
                else
                {
                    leading = "";
                }

                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Parses a trailing "(r, g, b)" group, so "Red (255, 0, 128)" gives leading "Red" and 255,
        /// 0, 128. Whitespace is removed before the comma split, and pieces past the third are
        /// ignored. Only a -1 parse failure rejects a component; values above 255 are not checked
        /// here.
        /// </summary>
        public static bool DecomposeTriple( string str, out string leading, out int r, out int g, out int b )
        {
            leading = "";
            r = g = b = 0;
            try
            {
                int idx = -1;
                string content = "";
                bool gotit = LastParenPairContent( str, out leading, out idx, out content );
                if( !gotit )
                    return false;

                // _mintriple is 5, the length of the shortest content that can hold three numbers,
                // such as "1,2,3".
                if( content == null || content.Length < UtilMisc._mintriple )
                    return false;

                string[] arr = RemoveWSandSplitComma( content );
                if( arr == null || arr.Length < 3 )
                    return false;

                // All three parses run before any check, so on a false return some outputs may
                // already hold parsed values, and leading keeps the text from
                // LastParenPairContent.
                r = UtilMisc.StringToPositiveInt( arr[ 0 ] );
                g = UtilMisc.StringToPositiveInt( arr[ 1 ] );
                b = UtilMisc.StringToPositiveInt( arr[ 2 ] );

                if( r == -1 )
                    return false;
                if( g == -1 )
                    return false;
                if( b == -1 )
                    return false;

                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// The defaults read "table!column=value" entries separated by commas, so "Item!name=Box,
        /// Item!size=3" sets name to "Box" and size to "3" under Item.
        /// </summary>
        public static DeepHash DeepFromString( string str )
        {
            try
            {
                return DeepFromString( str, '!', '=', ',' );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// A null or empty string gives null. A string whose entries are all rejected still gives
        /// an empty DeepHash, not null.
        /// </summary>
        public static DeepHash DeepFromString( string str, char keysep, char valsep, char dictsep )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return null;

                string[] arr = TrimAndSplit( str, dictsep );
                if( arr == null || arr.Length < 1 )
                    return null;

                DeepHash deep = new DeepHash();

                string tablevalue, tablename, columnvalue, columnname;

                foreach( string entry in arr )
                {
                    // The first split separates "table!column" from the value. Each split keeps
                    // only two pieces, so in "a!b=c=d" the value is "c". An entry missing a table,
                    // column or value is skipped, not reported.
                    BreakupKeyValString( entry, out tablevalue, out columnvalue, valsep );
                    if( tablevalue == null || tablevalue.Length < 1 )
                        continue;
                    if( columnvalue == null || columnvalue.Length < 1 )
                        continue;

                    // The second split, on keysep, separates the table name from the column name
                    // inside the key part.
                    BreakupKeyValString( tablevalue, out tablename, out columnname, keysep );

                    if( tablename == null || tablename.Length < 1 )
                        continue;
                    if( columnname == null || columnname.Length < 1 )
                        continue;

                    deep.Set( tablename, columnname, columnvalue );
                }

                return deep;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Reads the t_displaycol attribute defined for the item's type in the display schema, or
        /// null if any step of the lookup is missing.
        /// </summary>
        public static string FigureDisplayCol( Item item, SchemaDisp dispinfo )
        {
            try
            {
                string str = FigureDispInfoVal( item, dispinfo, "t_displaycol" );
                return str;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// The t_displayfallback attribute is used as a resource key. If root.ResStr gives nothing
        /// for it, the attribute text is returned as-is, so an unlocalized literal still shows.
        /// </summary>
        public static string FigureDisplayFallback( Item item, AppRoot root, SchemaDisp dispinfo )
        {
            try
            {
                string str = FigureDispInfoVal( item, dispinfo, "t_displayfallback" );
                if( str == null || str.Length < 1 )
                    return null;

                string fb = root.ResStr( str );
                if( fb == null || fb.Length < 1 )
                    fb = str;
                return fb;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Follows item.ItemType to the schema's Info for that type and then to the named entry in
        /// its Attrs. Each link is checked, and a null or empty one gives null.
        /// </summary>
        public static string FigureDispInfoVal( Item item, SchemaDisp dispinfo, string key )
        {
            try
            {
                if( item == null )
                    return null;
                if( dispinfo == null )
                    return null;
                if( key == null || key.Length < 1 )
                    return null;

                string itemtype = item.ItemType;
                if( itemtype == null || itemtype.Length < 1 )
                    return null;

                Info info = dispinfo.GetInfo( itemtype );
                if( info == null )
                    return null;

                string ret = StringAttr.LookupVal( info.Attrs, key );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Comma and semicolon are the separators the ExplodeAndSort and ExplodeSortPack overloads
        /// use when none are passed. It is a public array, so changing an element changes the
        /// default for every later call.
        /// </summary>
        public static char[] DefaultSeps = { ',', ';' };

        /// <summary>
        /// Each of these properties turns its character constant into a one-character string on
        /// first read and keeps it in the matching static field, so later reads reuse the same
        /// string.
        /// </summary>
        public static string DEL
        {
            get
            {
                if( _del == null )
                    _del = Convert.ToString( DEL_char );
                return _del;
            }
        }

        public static string CR
        {
            get
            {
                if( _cr == null )
                    _cr = Convert.ToString( CR_char );
                return _cr;
            }
        }

        public static string LF
        {
            get
            {
                if( _lf == null )
                    _lf = Convert.ToString( LF_char );
                return _lf;
            }
        }

        public static string TAB
        {
            get
            {
                if( _tab == null )
                    _tab = Convert.ToString( TAB_char );
                return _tab;
            }
        }

        /// <summary>
        /// Built from the CR and LF properties, so reading it also fills their caches; the value is
        /// the two characters "\r\n".
        /// </summary>
        public static string CRLF
        {
            get
            {
                if( _crlf == null )
                    _crlf = CR + LF;
                return _crlf;
            }
        }

        #endregion

        #region constants

        /// <summary>
        /// Inches per centimetre, used by CmToInches.
        /// </summary>
        public const float _CmToInches = 0.39370078f;
        /// <summary>
        /// Centimetres per inch, used by InchesToCm.
        /// </summary>
        public const float _InchToCm = 2.54f;

        private const int _minparenpaircontent = 3;
        /// <summary>
        /// Minimum length of the text inside the parentheses that DecomposeTriple will try to split
        /// into three numbers.
        /// </summary>
        private const int _mintriple = 5;

        public const char CR_char = '\r';
        public const char LF_char = '\n';
        public const char DEL_char = '.';
        public const char TAB_char = '\t';
        public const char NULL_char = '\0';

        /// <summary>
        /// In C# source this escaped literal is the text \\loopback\, the prefix that WhackLoopBack
        /// strips from the start of a path.
        /// </summary>
        public const string str_loopback = "\\\\loopback\\";
        /// <summary>
        /// The text \\localhost\, the second prefix WhackLoopBack checks.
        /// </summary>
        public const string str_localhost = "\\\\localhost\\";
        public const string _pad = " ";

        private const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

        #endregion

        #region private methods

        /// <summary>
        /// Strips a leading \\loopback\ or \\localhost\ prefix; only one prefix is removed, and
        /// only at position 0. "\\localhost\share\f" becomes "share\f". The match is
        /// case-sensitive, so "\\LOCALHOST\" is left alone.
        /// </summary>
        public static string WhackLoopBack( string path )
        {
            try
            {
                if( path == null || path.Length < 1 )
                    return path;

                if( path.IndexOf( UtilMisc.str_loopback ) == 0 )
                {
                    path = path.Substring( UtilMisc.str_loopback.Length );
                    return path;
                }

                if( path.IndexOf( UtilMisc.str_localhost ) == 0 )
                {
                    path = path.Substring( UtilMisc.str_localhost.Length );
                    return path;
                }

                return path;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// UnicodeEncoding writes UTF-16 little-endian with two bytes per UTF-16 unit and no
        /// byte-order mark from GetBytes, so "AB" becomes four bytes.
        /// </summary>
        public static byte[] StringToByteArr( string s )
        {
            try
            {
                if( s == null || s.Length < 1 )
                    return null;
                UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                byte[] ret = encoding.GetBytes( s );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Reads the resource text and wraps it in a UTF-16 stream through StringToMemoryStream;
        /// the caller owns the returned stream.
        /// </summary>
        public static MemoryStream Res2MemoryStream( AppRoot root, string res )
        {
            try
            {
                if( root == null )
                    return null;
                if( res == null || res.Length < 1 )
                    return null;

                string s = root.ResStr( res );
                if( s == null || s.Length < 1 )
                    return null;

                return StringToMemoryStream( s );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Position is reset to 0 after writing so that a reader starts at the first byte and does
        /// not hit the end at once. The caller must dispose the stream. On failure the partial
        /// stream is closed and null returned.
        /// </summary>
        public static MemoryStream StringToMemoryStream( string s )
        {
            MemoryStream mem = null;
            try
            {
                if( s == null || s.Length < 1 )
                    return null;

                byte[] arr = StringToByteArr( s );
                if( arr == null || arr.Length < 1 )
                    return null;

                mem = new MemoryStream();
                mem.Write( arr, 0, arr.Length );
                mem.Position = 0;
                return mem;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                if( mem != null )
                    mem.Close();
                return null;
            }
        }

        /// <summary>
        /// A null encoding falls back to the UTF-16 bytes of StringToByteArr, while Encoding.UTF8
        /// would give two bytes for "AB"; GetBytes adds no byte-order mark either way.
        /// </summary>
        public static MemoryStream StringToMemoryStream( string s, System.Text.Encoding enc )
        {
            MemoryStream mem = null;
            try
            {
                if( s == null || s.Length < 1 )
                    return null;

                byte[] arr = ( enc != null ) ? enc.GetBytes( s ) : StringToByteArr( s );
                if( arr == null || arr.Length < 1 )
                    return null;

                mem = new MemoryStream();
                mem.Write( arr, 0, arr.Length );
                mem.Position = 0;
                return mem;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                if( mem != null )
                    mem.Close();
                return null;
            }
        }

        /// <summary>
        /// (2, 3) gives 2.375 and then "2 3/8"; if the decimal is a whole number, only the number
        /// is returned.
        /// </summary>
        public static string IntAndEighthsToString( int leading, int eighths )
        {
            try
            {
                decimal d = IntAndEighthsToDecimal( leading, eighths );
                return DecimalToEighthsString( d );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return "0";
            }
        }

        /// <summary>
        /// eighths is not limited to 0-7, so (1, 10) gives 1 + 10/8 = 2.25. The cast to decimal
        /// comes before the division, which keeps it out of integer division.
        /// </summary>
        public static decimal IntAndEighthsToDecimal( int num, int eighths )
        {
            try
            {
                decimal part1 = (decimal)eighths / 8;
                decimal ret = (decimal)num + part1;
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return new decimal( 0 );
            }
        }

        /// <summary>
        /// Each string is parsed separately, and a missing, unparseable or negative value counts as
        /// 0, so ("2", "x") gives 2 and ("", "4") gives 0.5.
        /// </summary>
        public static decimal StringAndEighthsToDecimal( string str_num, string str_eighths )
        {
            try
            {
                int num = 0;
                int eighths = 0;
                if( str_num != null && str_num.Length > 0 )
                {
                    num = UtilMisc.StringToPositiveInt( str_num );
                    if( num < 0 ) num = 0;
                }
                if( str_eighths != null && str_eighths.Length > 0 )
                {
                    eighths = UtilMisc.StringToPositiveInt( str_eighths );
                    if( eighths < 0 ) eighths = 0;
                }

                return IntAndEighthsToDecimal( num, eighths );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return new decimal( 0 );
            }
        }

        /// <summary>
        /// Both strings default to "0", so a failure still leaves displayable text.
        /// </summary>
        public static bool ToEighths( decimal num, out string str_leading, out string str_eighths )
        {
            str_leading = "0";
            str_eighths = "0";

            try
            {
                decimal leading = new decimal( 0 );
                decimal eighths = new decimal( 0 );

                if( !ToEighths( num, out leading, out eighths ) )
                    return false;

                str_leading = leading.ToString();
                str_eighths = eighths.ToString();

                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Both steps truncate toward zero, so a remainder smaller than one eighth is lost. 2.3
        /// gives leading 2 and eighths 2, because 0.3 * 8 = 2.4 truncates to 2. -2.375 gives -2 and
        /// -3.
        /// </summary>
        public static bool ToEighths( decimal num, out decimal leading, out decimal eighths )
        {
            try
            {
                leading = decimal.Truncate( num );

                eighths = num - leading;

                eighths = eighths * 8;
                eighths = decimal.Truncate( eighths );

                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                leading = new decimal( 0 );
                eighths = new decimal( 0 );
                return false;
            }
        }

        /// <summary>
        /// Uses a single space between the whole part and the fraction.
        /// </summary>
        public static string DecimalToEighthsString( decimal num )
        {
            try
            {
                return DecimalToEighthsString( num, " " );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// An eighths part of 0 prints only the whole part, so 4.05 gives "4" (0.4 eighths
        /// truncates to 0) and 2.375 gives "2 3/8".
        /// </summary>
        public static string DecimalToEighthsString( decimal num, string pad )
        {
            try
            {
                decimal leading = new decimal( 0 );
                decimal eighths = new decimal( 0 );

                if( !ToEighths( num, out leading, out eighths ) )
                    return "";

                if( eighths == new decimal( 0 ) )
                    return leading.ToString();

                string eight_string = leading.ToString() + pad + eighths.ToString() + "/8";

                return eight_string;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return "";
            }
        }

        /// <summary>
        /// The string's length picks which channels are filled. Short inputs fill from blue upward,
        /// and an odd length makes the highest channel a single digit. "FF" gives blue 255.
        /// "1A2B3C" gives red 26, green 43 and blue 60. "80FFFFFF" gives alpha 128. A leading '#'
        /// is not stripped, so "#FFFFFF" is read as seven digits.
        /// </summary>
        public static bool StrHexToARGB( string hex, out int a, out int r, out int g, out int b )
        {
            // Alpha starts at 255 so that every form shorter than seven digits yields an opaque
            // colour.
            a = 255;
            r = g = b = 0;
            try
            {
                if( hex == null )
                    return false;
                hex = hex.Trim();
                if( hex == null )
                    return false;

                switch( hex.Length )
                {
                    case 0:
                        return false;

                    case 1:
                        a = 255;
                        r = g = 0;
                        b = HexCharToInt( hex[ 0 ] );
                        break;

                    case 2:
                        a = 255;
                        r = g = 0;
                        b = HexByteToInt( hex[ 0 ], hex[ 1 ] );
                        break;

                    case 3:
                        a = 255;
                        r = 0;
                        g = HexCharToInt( hex[ 0 ] );
                        b = HexByteToInt( hex[ 1 ], hex[ 2 ] );
                        break;

                    case 4:
                        a = 255;
                        r = 0;
                        g = HexByteToInt( hex[ 0 ], hex[ 1 ] );
                        b = HexByteToInt( hex[ 2 ], hex[ 3 ] );
                        break;

                    case 5:
                        a = 255;
                        r = HexCharToInt( hex[ 0 ] );
                        g = HexByteToInt( hex[ 1 ], hex[ 2 ] );
                        b = HexByteToInt( hex[ 3 ], hex[ 4 ] );
                        break;

                    case 6:
                        a = 255;
                        r = HexByteToInt( hex[ 0 ], hex[ 1 ] );
                        g = HexByteToInt( hex[ 2 ], hex[ 3 ] );
                        b = HexByteToInt( hex[ 4 ], hex[ 5 ] );
                        break;

                    case 7:
                        a = HexCharToInt( hex[ 0 ] );
                        r = HexByteToInt( hex[ 1 ], hex[ 2 ] );
                        g = HexByteToInt( hex[ 3 ], hex[ 4 ] );
                        b = HexByteToInt( hex[ 5 ], hex[ 6 ] );
                        break;

                    case 8:
                        a = HexByteToInt( hex[ 0 ], hex[ 1 ] );
                        r = HexByteToInt( hex[ 2 ], hex[ 3 ] );
                        g = HexByteToInt( hex[ 4 ], hex[ 5 ] );
                        b = HexByteToInt( hex[ 6 ], hex[ 7 ] );
                        break;

                    // invalid
                    default:
                        return false;
                }

                // A bad digit leaves -1 in its channel; all four values then go to
                // UtilUI.ValidARGBRange before true is returned.
                if( !UtilUI.ValidARGBRange( a, r, g, b ) )
                    return false;


                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Accepts 0 through 255 inclusive.
        /// </summary>
        public static bool IsByte( int b )
        {
            try
            {
                if( b < 0 || b > 255 )
                    return false;
                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// An out-of-range value gives 0 with a warning, which matches a real 0, so callers that
        /// care should check with IsByte first.
        /// </summary>
        public static byte ToByte( int b )
        {
            try
            {
                if( !IsByte( b ) )
                {
                    Diag.LogWarning( "Invalid byte val passed to ToByte()" );
                    return 0;
                }

                return (byte)b;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0;
            }
        }

        /// <summary>
        /// Writes two uppercase hex digits per channel, then drops the alpha pair when alpha is
        /// 255. (255, 255, 0, 128) gives "FF0080" and (128, 255, 0, 128) gives "80FF0080".
        /// StrHexToARGB reads both the 6- and the 8-digit form back.
        /// </summary>
        public static string ARGBtoHexString( int a, int r, int g, int b )
        {
            try
            {
                string ret = null;

                char[] arr = new char[ 8 ] { '0', '0', '0', '0', '0', '0', '0', '0' };
                UtilMisc.ByteToHexChars( a, out arr[ 0 ], out arr[ 1 ] );
                UtilMisc.ByteToHexChars( r, out arr[ 2 ], out arr[ 3 ] );
                UtilMisc.ByteToHexChars( g, out arr[ 4 ], out arr[ 5 ] );
                UtilMisc.ByteToHexChars( b, out arr[ 6 ], out arr[ 7 ] );

                // fully opaque
                if( a == 255 )
                {
                    // Takes six characters starting at index 2, which skips the two alpha digits
                    // at the front of the array.
                    ret = new string( arr, 2, 6 );
                    return ret;
                }

                ret = new string( arr );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Always produces two characters, so 10 gives "0A" and 200 gives "C8".
        /// </summary>
        public static string ByteToHexString( int b )
        {
            try
            {
                char[] arr = new char[ 2 ] { '0', '0' };
                UtilMisc.ByteToHexChars( b, out arr[ 0 ], out arr[ 1 ] );
                string ret = new string( arr );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Values below 15 set only the low digit, leaving the '0' set up front as the high digit,
        /// so 9 gives '0' and '9'. Other values are split into high and low four-bit groups by
        /// masking.
        /// </summary>
        public static void ByteToHexChars( int b, out char first, out char second )
        {
            first = '0';
            second = '0';
            try
            {
                if( b < 15 )
                {
                    second = FourBitsToHexChar( b );
                    return;
                }

                // For 200 (0xC8), (200 & 0xF0) >> 4 is 12, giving 'C', and 200 & 0x0F is 8, giving
                // '8'.
                first = FourBitsToHexChar( ( b & 0x00F0 ) >> 4 );
                second = FourBitsToHexChar( b & 0x000F );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
            }
        }

        /// <summary>
        /// The first digit is the high one, so ('C', '8') gives 12 * 16 + 8 = 200; a bad character
        /// in either place gives -1.
        /// </summary>
        public static int HexByteToInt( char first, char second )
        {
            try
            {
                int m = HexCharToInt( first );
                int n = HexCharToInt( second );

                if( m == -1 )
                    return -1;
                if( n == -1 )
                    return -1;

                return ( m * 16 + n );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return -1;
            }
        }

        /// <summary>
        /// After trimming, accepts one or two hex digits only: "F" gives 15, "0F" gives 15, and
        /// "100" gives -1.
        /// </summary>
        public static int HexByteToInt( string hex )
        {
            try
            {
                if( hex == null )
                    return -1;
                hex = hex.Trim();
                int m, n;
                switch( hex.Length )
                {
                    case 0:
                        return -1;
                    case 1:
                        return HexCharToInt( hex[ 0 ] );
                    case 2:
                        m = HexCharToInt( hex[ 0 ] );
                        if( m == -1 )
                            return -1;
                        n = HexCharToInt( hex[ 1 ] );
                        if( n == -1 )
                            return -1;
                        return ( m * 16 + n ); ;
                    default:
                        return -1;
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return -1;
            }
        }

        /// <summary>
        /// Accepts upper- and lower-case hex letters alike; any other character gives -1, which
        /// callers test for.
        /// </summary>
        public static int HexCharToInt( char h )
        {
            try
            {
                switch( h )
                {
                    case '0':
                        return 0;
                    case '1':
                        return 1;
                    case '2':
                        return 2;
                    case '3':
                        return 3;
                    case '4':
                        return 4;
                    case '5':
                        return 5;
                    case '6':
                        return 6;
                    case '7':
                        return 7;
                    case '8':
                        return 8;
                    case '9':
                        return 9;
                    case 'A':
                        return 10;
                    case 'B':
                        return 11;
                    case 'C':
                        return 12;
                    case 'D':
                        return 13;
                    case 'E':
                        return 14;
                    case 'F':
                        return 15;
                    case 'a':
                        return 10;
                    case 'b':
                        return 11;
                    case 'c':
                        return 12;
                    case 'd':
                        return 13;
                    case 'e':
                        return 14;
                    case 'f':
                        return 15;
                    default:
                        return -1;
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return -1;
            }
        }

        /// <summary>
        /// Emits uppercase letters. A value outside 0-15 gives '0' with a warning, not an
        /// exception.
        /// </summary>
        public static char FourBitsToHexChar( int b )
        {
            try
            {
                switch( b )
                {
                    case 0:
                        return '0';
                    case 1:
                        return '1';
                    case 2:
                        return '2';
                    case 3:
                        return '3';
                    case 4:
                        return '4';
                    case 5:
                        return '5';
                    case 6:
                        return '6';
                    case 7:
                        return '7';
                    case 8:
                        return '8';
                    case 9:
                        return '9';
                    case 10:
                        return 'A';
                    case 11:
                        return 'B';
                    case 12:
                        return 'C';
                    case 13:
                        return 'D';
                    case 14:
                        return 'E';
                    case 15:
                        return 'F';
                    default:
                        Diag.LogWarning( "val > 15 passed to FourBitsToHexChar" );
                        return '0';
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return '0';
            }
        }

        /// <summary>
        /// The class covers only ASCII letters, so "Café 1" becomes "Caf": the accented letter, the
        /// space and the digit all go.
        /// </summary>
        public static string StripAllButVanillaAlpha( string s )
        {
            try
            {
                if( s == null || s.Length < 1 )
                    return "";

                // Strip everything except "vanilla" A-Z and a-z letters.
                string srx = @"[^A-Za-z]+";
                string ret = Regex.Replace( s, srx, "" );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Keeps every digit and every dot, so "$1,234.50" becomes "1234.50". A minus sign is
        /// dropped ("-5" becomes "5"), and "1.2.3" keeps both dots.
        /// </summary>
        public static string StripAllButDigitsAndDecimal( string s )
        {
            try
            {
                if( s == null || s.Length < 1 )
                    return "";

                // Strip everything except 0-9 and .
                string srx = @"[^0-9\.]+";
                string ret = Regex.Replace( s, srx, "" );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// The cookie is "key=value" with both parts trimmed, or null when either part is blank.
        /// </summary>
        public static string MakeDragCookie( string key, string val )
        {
            try
            {
                return UtilMisc.ComposeKeyValString( key, val );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Splits the data on '=' and returns the value only when the key matches passedkey
        /// exactly; String.Equals is ordinal and case-sensitive. "item=42" with "item" gives "42",
        /// and with "Item" gives null.
        /// </summary>
        public static string GetDragCookieVal( string data, string passedkey )
        {
            try
            {
                string key, val;
                UtilMisc.BreakupKeyValString( data, out key, out val );

                if( !String.Equals( passedkey, key ) )
                    return null;

                return val;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Checks hour, minute, second and millisecond only, so a time a fraction of a millisecond
        /// after midnight still counts as the start of the day.
        /// </summary>
        public static bool IsStartofDay( DateTime dt )
        {
            try
            {
                if( dt.Hour != 0 )
                    return false;
                if( dt.Minute != 0 )
                    return false;
                if( dt.Second != 0 )
                    return false;
                if( dt.Millisecond != 0 )
                    return false;

                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Matches exactly the 23:59:59.999 value that GetEndOfDay produces, at millisecond
        /// precision.
        /// </summary>
        public static bool IsEndOfDay( DateTime dt )
        {
            try
            {
                if( dt.Hour != 23 )
                    return false;
                if( dt.Minute != 59 )
                    return false;
                if( dt.Second != 59 )
                    return false;
                if( dt.Millisecond != 999 )
                    return false;
                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Builds a new DateTime from the date parts, so the result has DateTimeKind.Unspecified
        /// whatever Kind the input had.
        /// </summary>
        public static DateTime GetStartOfDay( DateTime dt )
        {
            try
            {
                DateTime ret = new DateTime( dt.Year, dt.Month, dt.Day, 0, 0, 0, 0 );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Sets the last whole millisecond of the day; ticks below a millisecond stay zero, so a
        /// value like 23:59:59.9995 is later than the result.
        /// </summary>
        public static DateTime GetEndOfDay( DateTime dt )
        {
            try
            {
                DateTime ret = new DateTime( dt.Year, dt.Month, dt.Day, 23, 59, 59, 999 );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Reads the name at table/column in deep. If HasDupeName finds it already in items, the
        /// name is replaced by FindNextName's result, so an existing "Box" becomes "Box (2)". There
        /// is no try block, so exceptions from deep itself reach the caller.
        /// </summary>
        public static bool BumpName( IDataStore items, DeepHash deep,
            string str_table, string str_column )
        {
            string name = (string)deep.Get( str_table, str_column );
            if( name == null || name.Length < 1 )
            {
                Diag.LogWarning( "PasteHelper:  Cannot find name in BumpName()" );
                return false;
            }

            string result_name = name;

            if( UtilMisc.HasDupeName( name, items, str_table, str_column ) )
                result_name = UtilMisc.FindNextName( name, items, str_table, str_column );

            if( result_name == null || result_name.Length < 1 )
                return false;

            deep.Set( str_table, str_column, result_name );
            return true;
        }

        /// <summary>
        /// "Box" parses to leading "Box" and num 0, which is raised to 1, so the first candidate is
        /// "Box (2)"; "Box (2)" starts at "Box (3)". "(4)" has an empty leading part, so the whole
        /// name is used as the base and candidates begin at "(4) (2)".
        /// </summary>
        public static string FindNextName( string name, IDataStore items, string itemtype, string column )
        {
            try
            {
                if( name == null || name.Length < 1 )
                    return "";

                int num;
                string leading = UtilMisc.DecomposeNumberedStr( name, out num );

                // string doesn't have trailing (1) or 0
                if( leading == null || leading.Length < 1 )
                {
                    if( num < 1 )
                        return name;

                    leading = name;
                    num = 0;
                }

                // With no number present, starting from 1 makes the first candidate number 2; this
                // treats the bare name as the first copy.
                if( num == 0 )
                    num = 1;

                string lookfor = null;
                // Each pass bumps the number and asks HasDupeName; the loop stops at the first
                // candidate it reports as free.
                do
                {
                    num++;
                    lookfor = UtilMisc.ComposeNumberedStr( leading, num );
                }
                while( UtilMisc.HasDupeName( lookfor, items, itemtype, column ) );

                return lookfor;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Selects the items of itemtype whose column equals name, then narrows the selection with
        /// SubSelByDisplayableHint; any remaining selection counts as a duplicate. A missing
        /// argument gives false, which reads as "no duplicate".
        /// </summary>
        public static bool HasDupeName( string name, IDataStore items, string itemtype, string column )
        {
            try
            {
                if( name == null || name.Length < 1 )
                    return false;

                if( items == null )
                    return false;
                if( itemtype == null || itemtype.Length < 1 )
                    return false;
                if( column == null || column.Length < 1 )
                    return false;

                ItemSel sel = new ItemSel( items );
                sel.SelNone();
                sel.SelByAttrVal( itemtype, column, name );
                sel.SubSelByDisplayableHint();

                if( sel.HasAnySel )
                    return true;

                return false;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        // This will examine the members of itemtype, find the ones that match the
        // subcolumn/subval qualifiers, and return the next higher number in the
        // sequence.  NOTE:  if the highest num in that sequence
        // were (ItemType.column)  1, 1, 2, 6,  6, 8, it would return 9, not 6.
        // It doesn't take replacement into account, and doesn't try to.
        //
        public static string FindNextNumber( string strnum, IDataStore items, string itemtype,
            string column, string sub_column, object sub_val )
        {
            try
            {
                // This runs before the strnum checks, so a null sub_val throws here and the method
                // returns "".
                string subval = sub_val.ToString();

                // give up
                if( strnum == null || strnum.Length < 1 )
                    return "1";

                // Any strnum that is empty, unparseable or negative gives "1", even when matching
                // items exist.
                int num = UtilMisc.StringToPositiveInt( strnum );
                if( num < 0 )
                    return "1";

                // select the items
                ItemSel sel = new ItemSel( items );
                // Selects by sub_column and sub_val, but the numbers compared below come from
                // column, which is a separate attribute.
                sel.SelByAttrVal( itemtype, sub_column, subval );
                sel.SubSelByDisplayableHint();

                if( sel.HasAnySel )
                {
                    // highest starts at 0 and non-numeric values parse to -1, so they never win;
                    // if no value is numeric, the answer is 1. With no selected items, strnum
                    // comes back as parsed, so "007" gives "7".
                    int highest = 0;
                    string[] arr = sel.CurSel();
                    foreach( string uid in arr )
                    {
                        string str = items.GetStringAttr( uid, itemtype, column );
                        int n = UtilMisc.StringToPositiveInt( str );
                        if( n > highest )
                            highest = n;
                    }
                    highest++;
                    num = highest;
                }

                return num.ToString();
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return "";
            }
        }

        /// <summary>
        /// Null counts as empty and empty sorts first: ("", "b") gives -1 and ("a", null) gives 1.
        /// haveempty is false only when both strings are non-empty, and the 0 then means "compare
        /// them normally".
        /// </summary>
        public static int CheckEmptyStringsForComparer( string A, string B, out bool haveempty )
        {
            haveempty = true;
            try
            {
                if( A == null )
                    A = "";
                if( B == null )
                    B = "";
                if( A.Length < 1 && B.Length < 1 )
                    return 0;
                if( A.Length < 1 )
                    return -1;
                if( B.Length < 1 )
                    return 1;

                haveempty = false;
                return 0;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0;
            }
        }

        /// <summary>
        /// Splits leading digits from the rest: "12B" gives 12 and "B", "42" gives 42 and "", and
        /// "B12" gives 0 and "B12". If the digits fail int.Parse, num is 0 and the whole string is
        /// alpha. That covers digits past int range and Char.IsDigit digits outside ASCII.
        /// </summary>
        public static void DecomposeIntAndAlpha( string raw, out int num, out string alpha )
        {
            num = 0;
            alpha = "";
            try
            {
                if( raw == null )
                    raw = "";
                raw = raw.Trim();
                if( raw.Length < 1 )
                    return;

                // find the the last leading digit (if any)
                int last_leading_digit_in_a_row = -1;
                int p = 0;
                // The loop stops at the first non-digit, so only an unbroken run at the start
                // counts.
                for( p = 0; p < raw.Length; ++p )
                {
                    if( !Char.IsDigit( raw, p ) )
                        break;
                    last_leading_digit_in_a_row = p;
                }

                // no leading digits, which means
                // [ $raw = "alpha"; $number = 0 ]
                if( last_leading_digit_in_a_row < 0 )
                {
                    alpha = raw;
                    return;
                }

                // chop off the leading digits
                string leading_digits = raw.Substring( 0, last_leading_digit_in_a_row + 1 );
                num = UtilMisc.StringToPositiveInt( leading_digits );
                if( num < 0 )
                {
                    num = 0;
                    alpha = raw;
                    return;
                }

                // If the digit run reaches the last character, no alpha part remains.
                if( last_leading_digit_in_a_row >= raw.Length - 1 )
                {
                    alpha = "";
                    return;
                }

                alpha = raw.Substring( last_leading_digit_in_a_row + 1 );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
            }
        }

        /// <summary>
        /// System.Collections.Comparer with the current thread's culture compares strings
        /// culture-aware, so the sort order of mixed-case or accented words follows that culture.
        /// </summary>
        public static IComparer DefaultComparer()
        {
            try
            {
                IComparer comparer = new Comparer( Thread.CurrentThread.CurrentCulture );
                return comparer;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Uses DefaultSeps and the current-culture comparer.
        /// </summary>
        public static ArrayList ExplodeAndSort( string[] raw_list )
        {
            try
            {
                return ExplodeAndSort( raw_list, DefaultSeps, DefaultComparer() );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Uses DefaultSeps with the caller's comparer.
        /// </summary>
        public static ArrayList ExplodeAndSort( string[] raw_list, IComparer comparer )
        {
            try
            {
                return ExplodeAndSort( raw_list, DefaultSeps, comparer );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Each raw entry is split on seps and trimmed, and empty pieces are dropped. A piece whose
        /// lower-case form was already seen is skipped, so the first spelling wins. {"b, A", "a;
        /// c"} gives A, b, c under a culture-aware comparer. Null entries are skipped, and if
        /// nothing survives the result is null.
        /// </summary>
        public static ArrayList ExplodeAndSort( string[] raw_list, char[] seps, IComparer comparer )
        {
            try
            {
                if( raw_list == null || raw_list.Length < 1 )
                    return null;
                if( seps == null || seps.Length < 1 )
                    return null;
                if( comparer == null )
                    return null;

                StringBag dupecheck = new StringBag();

                ArrayList list = new ArrayList();

                foreach( string src in raw_list )
                {
                    string[] arr = TrimAndSplit( src, seps );
                    if( arr == null || arr.Length < 1 )
                        continue;

                    foreach( string s in arr )
                    {
                        if( s == null || s.Length < 1 )
                            continue;
                        // ToLower follows the current culture, so that culture decides which
                        // pieces count as case-insensitive duplicates.
                        if( dupecheck.Contains( s.ToLower() ) )
                            continue;

                        dupecheck.Put( s.ToLower() );
                        list.Add( s );
                    }
                }

                dupecheck.Clear();

                if( list.Count < 1 )
                    return null;

                list.Sort( comparer );

                return list;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Packs with "," plus a space, so the result reads like "A, b, c".
        /// </summary>
        public static string ExplodeSortPack( string[] raw_list )
        {
            try
            {
                return ExplodeSortPack( raw_list, DefaultSeps, DefaultComparer(), ",", " " );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        public static string ExplodeSortPack( string[] raw_list, IComparer comparer )
        {
            try
            {
                return ExplodeSortPack( raw_list, DefaultSeps, comparer, ",", " " );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Returns "" rather than null when nothing survives exploding. The join goes through
        /// ArrayListToString, which places packed_sep and then packed_pad between items.
        /// </summary>
        public static string ExplodeSortPack( string[] raw_list, char[] seps, IComparer comparer, string packed_sep, string packed_pad )
        {
            try
            {
                ArrayList list = UtilMisc.ExplodeAndSort( raw_list, seps, comparer );
                if( list == null || list.Count < 1 )
                    return "";

                string ret = UtilMisc.ArrayListToString( list, packed_sep, packed_pad );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Uses the ShortDateFormat pattern from root.Culture as a custom format. With no root or
        /// culture, falls back to DateTime's own short date under the thread culture.
        /// </summary>
        public static string ShortDateString( AppRoot root, DateTime dt )
        {
            try
            {
                if( root == null || root.Culture == null )
                    return dt.ToShortDateString();
                string fmt = root.Culture.ShortDateFormat;
                return UtilMisc.DateTimeString( dt, fmt );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Builds the first day of the month so the pattern can format it. A month outside 1-12
        /// makes the DateTime constructor throw, and the result is null. Without culture data the
        /// plain numbers are joined by a space.
        /// </summary>
        public static string MonthYearString( AppRoot root, int month, int year )
        {
            try
            {
                if( root == null || root.Culture == null )
                    return month.ToString() + " " + year.ToString();

                DateTime dt = new DateTime( year, month, 1 );
                string fmt = root.Culture.MonthYearFormat;
                return UtilMisc.DateTimeString( dt, fmt );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Same as the integer overload, but the day and time of dt are whatever the
        /// MonthYearFormat pattern chooses to show.
        /// </summary>
        public static string MonthYearString( AppRoot root, DateTime dt )
        {
            try
            {
                if( root == null || root.Culture == null )
                    return dt.Month.ToString() + " " + dt.Year.ToString();

                string fmt = root.Culture.MonthYearFormat;
                return UtilMisc.DateTimeString( dt, fmt );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Uses the culture's LongDateFormat, or DateTime's long date form when root or its Culture
        /// is missing.
        /// </summary>
        public static string LongDateString( AppRoot root, DateTime dt )
        {
            try
            {
                if( root == null || root.Culture == null )
                    return dt.ToLongDateString();
                string fmt = root.Culture.LongDateFormat;
                return UtilMisc.DateTimeString( dt, fmt );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Uses the culture's ShortTimeFormat, or DateTime's short time form when root or its
        /// Culture is missing.
        /// </summary>
        public static string ShortTimeString( AppRoot root, DateTime dt )
        {
            try
            {
                if( root == null || root.Culture == null )
                    return dt.ToShortTimeString();
                string fmt = root.Culture.ShortTimeFormat;
                return UtilMisc.DateTimeString( dt, fmt );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Each field is padded to two digits, so 9:05 PM gives "2105" and 7:03 AM gives "0703".
        /// </summary>
        public static string DateTimeToMilitaryHHMM( DateTime dt )
        {
            try
            {
                int iHour = dt.Hour;
                int iMinute = dt.Minute;

                string sHour = iHour.ToString( "00" );
                string sMinute = iMinute.ToString( "00" );

                return sHour + sMinute;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// A null provider makes the three-argument overload format with the current thread
        /// culture.
        /// </summary>
        public static string DateTimeString( DateTime dt, string fmt )
        {
            try
            {
                return DateTimeString( dt, fmt, null );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// An empty pattern gives the default ToString form. A pattern that DateTime rejects throws
        /// FormatException, which is logged, and the result is null.
        /// </summary>
        public static string DateTimeString( DateTime dt, string fmt, IFormatProvider fmt_provider )
        {
            try
            {
                if( fmt == null || fmt.Length < 1 )
                    return dt.ToString();

                if( fmt_provider == null )
                    return dt.ToString( fmt );

                return dt.ToString( fmt, fmt_provider );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        // 18 Inches = 18 - (36 * 0) = 18
        // 24 Inches = 24 - (36 * 0) = 24
        // 36 Inches = 36 - (36 * 1) = 0
        // 37 Inches = 37 - (36 * 1) = 1
        // 38 Inches = 38 - (36 * 1) = 2
        // 39 Inches = 39 - (36 * 1) = 3
        // 40 Inches = 40 - (36 * 1) = 4
        // 41 Inches = 41 - (36 * 1) = 5
        // 44 Inches = 44 - (36 * 1) = 8
        // 64 Inches = 64 - (36 * 1) = 28
        // 72 Inches = 72 - (36 * 2) = 0
        //
        public static float IterateSubtract( float curval, float maxval )
        {
            // Calls the three-argument form with zero tolerance, which gives the results listed
            // above.
            try
            {
                return IterateSubtract( curval, maxval, 0.0f );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0.0f;
            }
        }

        /// <summary>
        /// The tolerance lowers the wrap threshold, so values just under maxval wrap too. With
        /// 35.9, 36 and 0.2, the value 35.9 is at least 35.8, so it becomes about -0.1, and the
        /// result can be negative. Repeated subtraction gives 72 minus 36 twice, which is 0.
        /// </summary>
        public static float IterateSubtract( float curval, float maxval, float tolerance )
        {
            try
            {
                if( curval < maxval - tolerance )
                    return curval;

                while( curval >= maxval - tolerance )
                    curval -= maxval;

                return curval;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0.0f;
            }
        }

        /// <summary>
        /// Maps each day to its ts_*_short resource through root.ResStr. A null root gives "" here,
        /// while the other two day-name methods give null.
        /// </summary>
        public static string DayOfWeekStringShort( DayOfWeek dow, AppRoot root )
        {
            try
            {
                if( root == null )
                    return "";

                switch( dow )
                {
                    case DayOfWeek.Monday:
                        return root.ResStr( "ts_monday_short" );

                    case DayOfWeek.Tuesday:
                        return root.ResStr( "ts_tuesday_short" );

                    case DayOfWeek.Wednesday:
                        return root.ResStr( "ts_wednesday_short" );

                    case DayOfWeek.Thursday:
                        return root.ResStr( "ts_thursday_short" );

                    case DayOfWeek.Friday:
                        return root.ResStr( "ts_friday_short" );

                    case DayOfWeek.Saturday:
                        return root.ResStr( "ts_saturday_short" );

                    case DayOfWeek.Sunday:
                        return root.ResStr( "ts_sunday_short" );

                    default:
                        return "";
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return "";
            }
        }

        /// <summary>
        /// Full day names from the ts_* resources; null for a null root or a value outside the
        /// seven days.
        /// </summary>
        public static string DayOfWeekString( DayOfWeek dow, AppRoot root )
        {
            try
            {
                if( root == null )
                    return null;

                switch( dow )
                {
                    case DayOfWeek.Monday:
                        return root.ResStr( "ts_monday" );

                    case DayOfWeek.Tuesday:
                        return root.ResStr( "ts_tuesday" );

                    case DayOfWeek.Wednesday:
                        return root.ResStr( "ts_wednesday" );

                    case DayOfWeek.Thursday:
                        return root.ResStr( "ts_thursday" );

                    case DayOfWeek.Friday:
                        return root.ResStr( "ts_friday" );

                    case DayOfWeek.Saturday:
                        return root.ResStr( "ts_saturday" );

                    case DayOfWeek.Sunday:
                        return root.ResStr( "ts_sunday" );

                    default:
                        return null;
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Plural day names from the ts_*s resources; null for a null root or a value outside the
        /// seven days.
        /// </summary>
        public static string DayOfWeekStringPlural( DayOfWeek dow, AppRoot root )
        {
            try
            {
                if( root == null )
                    return null;

                switch( dow )
                {
                    case DayOfWeek.Monday:
                        return root.ResStr( "ts_mondays" );

                    case DayOfWeek.Tuesday:
                        return root.ResStr( "ts_tuesdays" );

                    case DayOfWeek.Wednesday:
                        return root.ResStr( "ts_wednesdays" );

                    case DayOfWeek.Thursday:
                        return root.ResStr( "ts_thursdays" );

                    case DayOfWeek.Friday:
                        return root.ResStr( "ts_fridays" );

                    case DayOfWeek.Saturday:
                        return root.ResStr( "ts_saturdays" );

                    case DayOfWeek.Sunday:
                        return root.ResStr( "ts_sundays" );

                    default:
                        return null;
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// ("box", 3) gives "box_3", and empty or null input gives "_3"; WhackTrailingNum removes
        /// such a suffix again.
        /// </summary>
        public static string AddTrailingNum( string str, int num )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return "_" + num.ToString();
                return str + "_" + num.ToString();
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return str;
            }
        }

        /// <summary>
        /// Removes a final "_digits" suffix: "box_12" gives "box" and "a_b_3" gives "a_b". "box_a"
        /// and "box_" come back unchanged. Any string whose only '_' is its first character gives
        /// "".
        /// </summary>
        public static string WhackTrailingNum( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return "";

                // find last "_"
                int last = str.LastIndexOf( "_" );

                // no "_" means it doesn't have a trailing numeric
                if( last < 0 )
                    return str;

                // if last char is "_" it doesn't have a trailing numeric
                if( last == 0 )
                    return "";

                // otherwise if it's the last char it doesn't have a trailing numeric
                if( last == str.Length - 1 )
                    return str;

                // if the stuff after "_" is not a legit number, there's no trailing numeric
                string chk = str.Substring( last + 1, str.Length - ( last + 1 ) );

                int n;
                // Char.IsDigit tests each character after the last '_'; one non-digit keeps the
                // whole string.
                for( n = 0; n < chk.Length; ++n )
                {
                    if( !Char.IsDigit( chk[ n ] ) )
                        return str;
                }

                return str.Substring( 0, last );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return str;
            }
        }

        /// <summary>
        /// Built once on first read, from 8-4-4-4-12 groups of '#' placeholders swapped for a
        /// character class, with IgnoreCase so upper- and lower-case hex both match; later reads
        /// reuse the cached object.
        /// </summary>
        protected static Regex CachedGuidRegex
        {
            get
            {
                if( _cached_guid_regex == null )
                {
                    string s = "########-####-####-####-############";
                    s = s.Replace( "#", "[0-9,a-f]" );
                    _cached_guid_regex = new Regex( s, RegexOptions.IgnoreCase );
                }
                return _cached_guid_regex;
            }
        }

        /// <summary>
        /// Runs the cached pattern with IsMatch; null or empty input gives false without touching
        /// the regex.
        /// </summary>
        public static bool IsGuid( string check )
        {
            try
            {
                if( check == null || check.Length < 1 )
                    return false;
                return CachedGuidRegex.IsMatch( check );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Day, month and four-digit year, each zero-padded and with no separators, for eight
        /// characters in all.
        /// </summary>
        public static string DateTimeToDDMMYYYY( DateTime dt )
        {
            try
            {
                string ret = dt.ToString( "ddMMyyyy" );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// No range checks are made, so (2, 30) and (1, 90) both give 150.
        /// </summary>
        public static int TotalMinutes( int hour, int minutes )
        {
            try
            {
                int total = hour * 60 + minutes;
                return total;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0;
            }
        }

        // This method checks to see if every letter in the string is upper-cased.
        public static bool IsUpper( string str )
        {
            try
            {
                if( str == null || str.Length < 1 )
                    return false;

                // Non-letters are skipped, but at least one letter is needed: "AB1" is true, "Ab"
                // is false, and "123" is false.
                bool seenletter = false;

                for( int i = 0; i < str.Length; ++i )
                {
                    if( Char.IsLetter( str, i ) )
                    {
                        seenletter = true;
                        if( !Char.IsUpper( str, i ) )
                            return false;
                    }
                }

                if( !seenletter )
                    return false;

                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// The separator becomes part of the custom format string. In .NET format strings '/'
        /// stands for the culture's date separator, so passing '/' may print a different character;
        /// '-' or '.' print as given.
        /// </summary>
        public static string DateTimeToDDMMYYYY_Sep( DateTime dt, char sep )
        {
            try
            {
                string ret = dt.ToString( "dd" + sep + "MM" + sep + "yyyy" );
                return ret;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        /// <summary>
        /// Delegates to the six-argument MonthBounds and discards its middle output; both outputs
        /// are set to DateTime.MinValue first so they are defined even on failure.
        /// </summary>
        public static bool MonthBounds( AppRoot root, int year, int month, out DateTime start, out DateTime end )
        {
            start = DateTime.MinValue;
            end = DateTime.MinValue;

            try
            {
                DateTime mid;
                return UtilMisc.MonthBounds( root, year, month, out start, out mid, out end );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// There is no try block of its own; the three-argument overload catches failures.
        /// </summary>
        public static int DaysInMonth( AppRoot root, DateTime dt )
        {
            return UtilMisc.DaysInMonth( root, dt.Year, dt.Month );
        }

        /// <summary>
        /// Uses the calendar of root.Culture, so the answer follows that calendar; a missing
        /// culture throws, is logged and gives -1. Under the Gregorian calendar, month 4 gives 30.
        /// </summary>
        public static int DaysInMonth( AppRoot root, int year, int month )
        {
            try
            {
                if( root == null )
                    return -1;
                Calendar cal = root.Culture.Calendar;
                if( cal == null )
                    return -1;
                int days = cal.GetDaysInMonth( year, month );
                return days;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return -1;
            }
        }

        /// <summary>
        /// Both dates are moved to the first of their month, so only month boundaries count: from
        /// month 11 of one year to month 2 of the next gives (Y+1)*12+2 - (Y*12+11) = 3, and two
        /// days in the same month give 0. A start after end gives -1.
        /// </summary>
        public static int MonthDelta( DateTime start, DateTime end )
        {
            try
            {
                if( start > end )
                    return -1;

                DateTime s = new DateTime( start.Year, start.Month, 1 );
                DateTime e = new DateTime( end.Year, end.Month, 1 );

                int start_num = s.Year * 12 + s.Month;
                int end_num = e.Year * 12 + e.Month;

                int delta = end_num - start_num;
                return delta;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return -1;
            }
        }

        /// <summary>
        /// Null sorts before non-null. When both values are non-null, the result is 0 with a
        /// warning, so callers must compare such values themselves.
        /// </summary>
        public static int CompareNulls( object a, object b )
        {
            try
            {
                if( a == null && b == null )
                    return 0;
                if( a == null && b != null )
                    return -1;
                if( a != null && b == null )
                    return 1;

                // default
                Diag.LogWarning( "CompareNulls called when neither val is null" );
                return 0;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return 0;
            }
        }

        /// <summary>
        /// Shows the ts_true or ts_false resource text for the value; a null root gives "".
        /// </summary>
        public static string BooleanDisplay( AppRoot root, bool val )
        {
            try
            {
                if( root == null )
                    return "";

                if( val )
                    return root.ResStr( "ts_true" );

                return root.ResStr( "ts_false" );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return "";
            }
        }

        /// <summary>
        /// Copies source into target starting at offset and stops at the end of target. "ab" at
        /// offset 3 of a four-character array writes only 'a' at index 3. An offset outside the
        /// array writes nothing.
        /// </summary>
        public static void MarkChars( string source, int offset, char[] target )
        {
            try
            {
                if( source == null || source.Length < 1 )
                    return;

                if( target == null || target.Length < 1 )
                    return;

                if( offset < 0 || offset >= target.Length )
                    return;

                for( int i = 0; i < source.Length; ++i )
                {
                    int j = offset + i;
                    if( j >= target.Length )
                        break;

                    target[ j ] = source[ i ];
                }
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
            }
        }

        /// <summary>
        /// Pads with spaces on the left, so ("42", 5) gives "   42". A longer string is returned
        /// whole, not cut. A width of zero or less gives "".
        /// </summary>
        public static string AlignRight( string s, int width )
        {
            try
            {
                if( s == null )
                    s = "";

                if( width <= 0 )
                    return "";

                if( s.Length >= width )
                    return s;

                string pad_all = new string( ' ', width - s.Length );
                return pad_all + s;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return null;
            }
        }

        #endregion

        #region members

        /// <summary>
        /// Backing caches for the DEL, CR, LF, TAB and CRLF properties; each stays null until its
        /// property is first read.
        /// </summary>
        protected static string _del = null;
        protected static string _cr = null;
        protected static string _lf = null;
        protected static string _tab = null;
        protected static string _crlf = null;
        /// <summary>
        /// Backing field for CachedGuidRegex; it stays null until IsGuid first needs the pattern.
        /// </summary>
        protected static Regex _cached_guid_regex = null;

        #endregion
    }

    #endregion
}

using System;

namespace Galdero.Util
{
    public partial class UtilMisc
    {
        /// <summary>
        /// Sets the culture the utilities work in.
        /// </summary>
        public static void Init( CultureBase culture )
        {
            _culture = culture;
        }

        protected static CultureBase _culture = null;

        /// <summary>
        /// Reads the ddMMyyyy form written by DateTimeToDDMMYYYY, e.g. "05032024" is 5 March 2024.
        /// </summary>
        public static bool DateTimeFromDDMMYYYY( string str, out DateTime dt )
        {
            dt = DateTime.MinValue;

            try
            {
                if( str == null || str.Length != 8 )
                    return false;

                for( int i = 0; i < str.Length; ++i )
                {
                    if( !Char.IsDigit( str[ i ] ) )
                        return false;
                }

                int day = Int32.Parse( str.Substring( 0, 2 ) );
                int month = Int32.Parse( str.Substring( 2, 2 ) );
                int year = Int32.Parse( str.Substring( 4, 4 ) );
                if( year < 1 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth( year, month ) )
                    return false;

                dt = new DateTime( year, month, day );
                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Reads the form written by DateTimeToDDMMYYYY_Sep with any one separator character, e.g.
        /// "05/03/2024" or "05.03.2024".
        /// </summary>
        public static bool DDMMYYYYSep_ToDateTime( string str, out DateTime dt )
        {
            dt = DateTime.MinValue;

            try
            {
                if( str == null || str.Length != 10 )
                    return false;

                char sep = str[ 2 ];
                if( Char.IsDigit( sep ) || str[ 5 ] != sep )
                    return false;

                return DateTimeFromDDMMYYYY( str.Substring( 0, 2 ) + str.Substring( 3, 2 ) + str.Substring( 6, 4 ), out dt );
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// Reads the HHMM form written by DateTimeToMilitaryHHMM as that time today, e.g. "0930".
        /// </summary>
        public static bool MilitaryHHMMToDateTime( string str, out DateTime dt )
        {
            dt = DateTime.MinValue;

            try
            {
                if( str == null || str.Length != 4 )
                    return false;

                for( int i = 0; i < str.Length; ++i )
                {
                    if( !Char.IsDigit( str[ i ] ) )
                        return false;
                }

                int hour = Int32.Parse( str.Substring( 0, 2 ) );
                int minute = Int32.Parse( str.Substring( 2, 2 ) );
                if( hour > 23 || minute > 59 )
                    return false;

                dt = DateTime.Today.AddHours( hour ).AddMinutes( minute );
                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }

        /// <summary>
        /// The first, the 15th and the last day of the month; the two halves of a month are the 1st
        /// to mid and the day after mid to end.
        /// </summary>
        public static bool MonthBounds( AppRoot root, int year, int month, out DateTime start, out DateTime mid, out DateTime end )
        {
            start = DateTime.MinValue;
            mid = DateTime.MinValue;
            end = DateTime.MinValue;

            try
            {
                int days = UtilMisc.DaysInMonth( root, year, month );
                if( days < 1 )
                    return false;

                start = new DateTime( year, month, 1 );
                mid = new DateTime( year, month, 15 );
                end = new DateTime( year, month, days );
                return true;
            }
            catch( Exception ex )
            {
                Diag.LogException( ex );
                return false;
            }
        }
    }
}

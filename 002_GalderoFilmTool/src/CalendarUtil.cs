/*
 * Moves a date forward by exactly one calendar day (24 hours), whatever day of the week that is.
 */
using System;

namespace Galdero.FilmTool
{
	///////////////////////////////////////////////////////////
	// CalendarUtil class...
	///////////////////////////////////////////////////////////
	public class CalendarUtil
	{
		protected CalendarUtil(){}

		public static DateTime FigureNextWorkDay(DateTime dt)
		{
			dt += TimeSpan.FromDays(1);
			return dt;
		}
	}

}

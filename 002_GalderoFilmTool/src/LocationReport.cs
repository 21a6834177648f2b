/*
 * Drives a report over locations. FigureEnumerator sets the inherited Enumerator to the location
 * GUIDs from UserItems, in the order LocationsUtil.GetAlphaSortedGuids returns them. When there
 * are no locations or a step throws, the enumerator is null rather than empty, and any exception
 * is logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galdero.Util;
using Galdero.Util.Layout;

namespace Galdero.FilmTool
{
	public class LocationReport : FTReport
	{
		public LocationReport(AppRoot root, Item report_entry, IDataStore items, SchemaDisp schemadisp, Info info)
			: base(root, report_entry, items, schemadisp, info)
		{
		}

		protected override void FigureEnumerator()
		{
			try
			{
				Enumerator = FigureLocationEnumSortAlpha();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		protected IEnumerator FigureLocationEnumSortAlpha()
		{
			try
			{
				ArrayList locations = LocationsUtil.GetAlphaSortedGuids(UserItems);
				if (locations == null || locations.Count < 1)
					return null;
				return locations.GetEnumerator();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

	}
}

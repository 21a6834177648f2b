/*
 * Adjusts a sheet report's detail band: it reports that it rebases, and RebaseControls moves
 * controls up by the horizontal strip height and shrinks the band.
 */
using System;
using System.Drawing;
using DataDynamics.ActiveReports;
using Galdero.Util;
using Galdero.Util.Layout;

namespace Galdero.FilmTool
{
	public class SheetReport : SkedEntryReport
	{
		public SheetReport(AppRoot root, Item report_entry, IDataStore items, SchemaDisp schemadisp, Info info)
		: base(root, report_entry, items, schemadisp, info)
		{
		}

		public override bool WillRebase()
		{
			return true;
		}

		/// <summary>
		/// Controls classed as Sheet or Unknown keep their position. Every other control has its Y
		/// reduced by horiz_in through IterateSubtract with _rebase_tolerance_in. The band then
		/// loses twice the strip height, so a horiz_in of 0.4 cuts its height by 0.8. A null detail
		/// or null control is skipped, and exceptions are logged.
		/// </summary>
		protected override void RebaseControls(Detail detail)
		{
			try
			{
				if (detail == null)
					return;
				detail.CanShrink = true;
				float horiz = ReportOptions.HorizStripHeightCm;
				float horiz_in = UtilMisc.CmToInches(horiz);

				for (int i = 0; i < detail.Controls.Count; i++)
				{
					ARControl control = detail.Controls[i];
					if (control == null)
						continue;
					SkedEntryControlType control_type = FigureSkedEntryControlType(control);
					if (control_type == SkedEntryControlType.Sheet || control_type == SkedEntryControlType.Unknown)
						continue;

					RectangleF r = control.GetBounds();
					r.Y = UtilMisc.IterateSubtract(r.Y, horiz_in, _rebase_tolerance_in);
					control.SetBounds(r);
				}
				detail.Height -= (2.0f * horiz_in);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}
	}
}

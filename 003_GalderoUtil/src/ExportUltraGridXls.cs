/*
 * Opens the grid XLS export dialog for a grid with its data store and schema. It does nothing when
 * the root or grid is null, and it logs any exception instead of passing it to the caller.
 */
using System;
using System.Windows.Forms;

using Galdero.Util;
using Galdero.Util.Layout;


namespace Galdero.Util
{
	public class ExportUltraGridXls
	{
		// - Generation
		// Hide ctor
		protected ExportUltraGridXls()
			{
			}

		// Go
		public static void Go(AppRoot root,
								IDataStore items,
								SchemaDisp sd,
								UltraGridEx grid)
			{
			try
				{
				if (root == null)
					{ return; }

				if (grid == null)
					{ return; }

				ExportGridXlsDlg dlg = new ExportGridXlsDlg(
											root,
											items, sd,
											grid);
				dlg.Go();
				}
			catch (Exception e)
				{
				Diag.LogException(e); return;
				}
			}

		} // end of ExportUltraGridXls
}

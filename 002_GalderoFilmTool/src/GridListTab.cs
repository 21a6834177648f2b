/*
 * The shared grid list tab. It registers itself with the view manager when constructed and builds
 * its list behaviors from resource keys, with schedules as the default. A paste is passed on to
 * the current behavior as the guids that CanPaste approved.
 */
using System;
using System.Windows.Forms;

using Galdero.Util;

namespace Galdero.FilmTool
{
public class GridListTab : GridListTabBase
{
	public GridListTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr)
	{
	try {
		if (mgr == null) {
			return;
		}
		// Other views reach this tab through the manager. With a null manager the registration is
		// skipped.
		mgr.GridListTab = this;

	} catch (Exception e) {
	Diag.LogException(e);
	}
	}

	// list of behaviors that ship with the program
	// Ideally, according to model, one would factory the behaviors through a config file (config could oneday reside in the database)
	protected override IGridListBehavior NewBehaviorFromKey(string str_behavior)
	{
		try {
			// A null, empty or unknown key gives null, and nothing else is changed.
			if (str_behavior == null || str_behavior.Length < 1) {
				return null;
			}

			IGridListBehavior behavior = null;

			switch (str_behavior) {

			case "ts_gridlist_metakeys":
				behavior = new FTShowInfoBehavior();
				break;
			case "fts_gridlist_schedules":
				behavior = new FTScheduleBehavior();
				break;
			case "fts_gridlist_bd_sheets":
				behavior = new FTBDSheetBehavior();
				break;
			case "fts_gridlist_bd_categories":
				behavior = new FTBDCategoryBehavior();
				break;
			case "fts_gridlist_bd_items":
				behavior = new FTBDItemBehavior();
				break;
			case "ts_gridlist_contacts":
				behavior = new FTContactBehavior();
				break;
			case "ts_gridlist_reports":
				behavior = new FTReportBehavior();
				break;
			case "ts_gridlist_locations":
				behavior = new FTLocationBehavior();
				break;
			}

			if (behavior == null) {
				return null;
			}
			// Only when a behavior was made is the select-by-type table reset and the behavior
			// bound to this grid.
			ResetSelByTypeHash();			
			behavior.Init(this, Grid);

			return behavior;

		} catch (Exception ex) {
			Diag.LogException(ex);
			return null;
		}
	}
	protected override string _default_behavior_reskey
	{
		get {
			return "fts_gridlist_schedules";
		}
	}
	
	public override void Paste(System.Windows.Forms.IDataObject obj)
	{
		try{
			string[] sel_guids = null;
			string menutext = null;
			// Proceeds only when this CanPaste overload approves and supplies the guids to paste.
			if (! CanPaste(out menutext, out sel_guids)) {
				return;
			}
			Behavior.DoPaste(sel_guids);
			
		} catch (Exception e) {
			Diag.LogException(e);
			return;
		}
	}
	
}

}

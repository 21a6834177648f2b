/*
 * A location tab that also follows selections in the grid list and breakdown sheet tabs, after the
 * base setup.
 */
using System;
using System.Windows.Forms;

using Galdero.Util;

namespace Galdero.FilmTool
{
public class FTLocationTab : LocationTab
{
	public FTLocationTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr)
	{
	}
	public override void Init()
	{
	try{
		base.Init();
		
		ListenForSelByType(typeof(GridListTab));
		ListenForSelByType(typeof(BreakdownSheetTab));		
		
		} catch (Exception e) {
		Diag.LogException(e);
		}
	}
}

}

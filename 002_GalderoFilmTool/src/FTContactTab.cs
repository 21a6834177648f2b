/*
 * A contact tab that also follows selections in the grid list, breakdown item and location tabs,
 * after the base setup.
 */
using System;
using System.Windows.Forms;

using Galdero.Util;

namespace Galdero.FilmTool
{
public class FTContactTab : ContactTab
{
	public FTContactTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr)
	{
	}
	public override void Init()
	{
	try {
		base.Init();

		ListenForSelByType(typeof(GridListTab));
		ListenForSelByType(typeof(BDIInfoTab));
		ListenForSelByType(typeof(FTLocationTab));
		
	} catch (Exception e) {
	Diag.LogException(e);
	}
	}
}

}

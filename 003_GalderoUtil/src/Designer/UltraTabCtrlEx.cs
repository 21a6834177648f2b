using Infragistics.Win.UltraWinTabControl;

namespace Galdero.Util.Designer
{
	/// <summary>
	/// The tab control of a dockable section; its tabs are UltraTabEx.
	/// </summary>
	public class UltraTabCtrlEx : UltraTabControl
	{
	}
}

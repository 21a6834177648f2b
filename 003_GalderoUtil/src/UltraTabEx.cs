using Infragistics.Win.UltraWinTabControl;

namespace Galdero.Util
{
	/// <summary>
	/// A section's tab that remembers the ITab it shows, so the dockable can reach the tab's view
	/// pane from the tab control.
	/// </summary>
	public class UltraTabEx : UltraTab
	{
		public ITab _ITFTab;

		public UltraTabEx(ITab tab)
		{
			_ITFTab = tab;
		}
	}
}

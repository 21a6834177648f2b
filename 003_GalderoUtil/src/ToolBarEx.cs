/*
 * Lets a WinForms ToolBar act as the container IRoutedUI element. It holds ToolBarButtonEx
 * children and routes their clicks to the shared EventRouter through the toolbar's ButtonClick
 * event. Calls meant only for buttons are logged as warnings instead of acting.
 */
namespace Galdero.Util
{
	public class ToolBarEx : System.Windows.Forms.ToolBar,
		IRoutedUI
	{
		// Begin IRoutedUI Implementation

		#region Instance codes
		public EventRouter _ROUTER;

		public EventRouter Router
		{
			set
			{
				_ROUTER = value;
			}

			get
			{
				return(_ROUTER);
			}
		}
		#endregion Instance codes

		bool IRoutedUI.Visible
		{
			get
			{
				return(this.Visible);
			}

			set
			{
				this.Visible = value;
			}
		}

		object IRoutedUI.Tag
		{
			get
			{
				return(this.Tag);
			}

			set
			{
				this.Tag = value;
			}
		}

		public void MakeSpacer()
		{
		}

		public void SetText(string text)
		{
			// An empty string leaves the current Text unchanged.
			if(text.Length > 0)
				this.Text = text;
		}

		public void SetImageIdx(int idx)
		{
			Diag.LogWarning("SetImageIdx called on ToolBarEx"
				+ " when it's designed to be called on a toolbar button");
		}

		public void SetClick()
		{
			// Router must be set before this call, because building the delegate reads
			// Router.TBButtonClick; calling it twice subscribes the handler twice.
			this.ButtonClick += new
			  System.Windows.Forms.ToolBarButtonClickEventHandler(Router.TBButtonClick);
		}

		public void RemoveClick()
		{
			// Removal works with a new delegate because delegates compare equal when their target
			// and method match.
			this.ButtonClick -= new
			  System.Windows.Forms.ToolBarButtonClickEventHandler(Router.TBButtonClick);
		}

		public void AddSubItem(IRoutedUI sub)
		{
			if(sub == null)
				return;
			
			// Only ToolBarButtonEx items can be added; any other IRoutedUI type throws
			// InvalidCastException.
			this.Buttons.Add((ToolBarButtonEx) sub);
		}
		
		public void Enable(bool enable)
		{
			this.Enabled = enable;
		}
		// End IRoutedUI Implementation
	}
}

/*
 * Lets a WinForms ToolBarButton stand in as an IRoutedUI item. The interface's Visible and Tag map
 * to the button's own properties, and text, image index, enabled state and separator style are set
 * straight on the button. Click routing is hooked on the parent ToolBarEx's ButtonClick rather
 * than on the button itself.
 */
namespace Galdero.Util
{
	public class ToolBarButtonEx : System.Windows.Forms.ToolBarButton,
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

		/// <summary>
		/// The Separator style turns the button into a spacer.
		/// </summary>
		public void MakeSpacer()
		{
			this.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
		}

		public void SetText(string text)
		{
			this.Text = text;
		}

		public void SetImageIdx(int idx)
		{
			this.ImageIndex = idx;
		}

		public void SetClick()
		{
		}

		public void RemoveClick()
		{
		}

		public void AddSubItem(IRoutedUI sub)
		{
		}
		
		public void Enable(bool enable)
		{
			this.Enabled = enable;
		}
		// End IRoutedUI Implementation
	}
}

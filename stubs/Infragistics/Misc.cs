// Stand-in for the vendor WinForms buttons and popup container, written from the project's callers
// only: a button showing its Appearance image/colours, a drop-down button that opens its PopupItem,
// and a popup container that asks OnOpening and then shows its PopupControl below the button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
	public class UltraButton : Button
	{
		Appearance _app;
		public Appearance Appearance { get { return _app ?? (_app = new Appearance()); } set { _app = value; Invalidate(); } }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public Color ImageTransparentColor { get; set; }
		public bool ShowFocusRect { get; set; }
		public bool SupportThemes { get; set; }

		// The Appearance bag is applied just before the button paints itself.
		protected override void OnPaint(PaintEventArgs e)
		{
			Appearance a = Appearance;
			Image img = a.Image as Image;
			if (Image != img) Image = img;
			if (!a.ForeColor.IsEmpty && ForeColor != a.ForeColor) ForeColor = a.ForeColor;
			FlatStyle flat = ButtonStyle == UIElementButtonStyle.FlatBorderless ? FlatStyle.Flat : FlatStyle.Standard;
			if (FlatStyle != flat) { FlatStyle = flat; FlatAppearance.BorderSize = 0; }
			ContentAlignment text = a.TextHAlign == HAlign.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
			ContentAlignment image = a.ImageHAlign == HAlign.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
			if (TextAlign != text) TextAlign = text;
			if (ImageAlign != image) ImageAlign = image;
			// Image and text sit side by side, never on top of each other.
			TextImageRelation rel = a.ImageHAlign == HAlign.Right ? TextImageRelation.TextBeforeImage : TextImageRelation.ImageBeforeText;
			if (TextImageRelation != rel) TextImageRelation = rel;
			base.OnPaint(e);
		}
	}

	public class UltraDropDownButton : UltraButton
	{
		public IPopupItem PopupItem { get; set; }
		public object PopupItemKey { get; set; }
		public object PopupItemProvider { get; set; }
		public SplitButtonDisplayStyle Style { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			UltraPopupControlContainer popup = PopupItem as UltraPopupControlContainer;
			if (popup != null) popup.ShowBelow(this);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int x = ClientSize.Width - 9, y = ClientSize.Height / 2;
			using (Brush b = new SolidBrush(ForeColor)) e.Graphics.FillPolygon(b, new[] { new Point(x - 3, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
		}
	}

	public class UltraPopupControlContainer : Component, IPopupItem
	{
		ToolStripDropDown _dropDown;

		public Control PopupControl { get; set; }

		public void Close() { if (_dropDown != null) _dropDown.Close(); }

		protected virtual void OnOpening(CancelEventArgs e) { }

		internal void ShowBelow(Control owner)
		{
			CancelEventArgs cea = new CancelEventArgs();
			OnOpening(cea);
			if (cea.Cancel || PopupControl == null) return;
			if (_dropDown == null) _dropDown = new ToolStripDropDown { Padding = Padding.Empty };
			_dropDown.Items.Clear();
			ToolStripControlHost host = new ToolStripControlHost(PopupControl) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, Font = owner.Font };
			host.Size = PopupControl.Size;
			_dropDown.Items.Add(host);
			_dropDown.Show(owner, new Point(0, owner.Height));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _dropDown != null) _dropDown.Dispose();
			base.Dispose(disposing);
		}
	}

	public enum SplitButtonDisplayStyle { DropDownButtonOnly }
	public interface IPopupItem { }
}

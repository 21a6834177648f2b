// Stand-in for the vendor WinForms control library (shared Infragistics.Win parts), written from the
// project's callers only: UI elements and draw-filter plumbing, appearances and the enums the code names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Shared { public sealed class SharedPlaceholder { } }   // the namespace only appears in 'using' lines

namespace Infragistics.Win
{
	/// <summary>A rectangle in a control's client area with a parent and children; used for hit testing and drawing.</summary>
	public class UIElement
	{
		internal readonly List<UIElement> Children = new List<UIElement>();
		public UIElement Parent { get; internal set; }
		public Rectangle Rect { get; internal set; }

		internal T Add<T>(T child) where T : UIElement { child.Parent = this; Children.Add(child); return child; }

		// The deepest element that contains the point; null when the point is outside this element.
		public UIElement ElementFromPoint(Point clientPt)
		{
			VerifyChildren();
			if (!Rect.Contains(clientPt)) return null;
			for (int i = Children.Count - 1; i >= 0; i--) {
				UIElement hit = Children[i].ElementFromPoint(clientPt);
				if (hit != null) return hit;
			}
			return this;
		}

		internal virtual void VerifyChildren() { }
	}

	public class UIElementEventArgs : EventArgs { public UIElement Element { get; internal set; } }

	/// <summary>What a draw filter gets: the element, the graphics, and the font and colour the owner would use.</summary>
	public struct UIElementDrawParams
	{
		internal Font Font;
		internal Color ForeColor;
		public UIElement Element { get; internal set; }
		public Graphics Graphics { get; internal set; }

		// Draws text into the rectangle the way the owner draws its own text (left, vertically centred).
		public void DrawString(Rectangle r, string text, bool vertical, bool wrap)
		{
			if (Graphics == null || text == null) return;
			using (StringFormat fmt = new StringFormat())
			using (Brush b = new SolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor)) {
				fmt.LineAlignment = StringAlignment.Center;
				fmt.Trimming = StringTrimming.EllipsisCharacter;
				if (!wrap) fmt.FormatFlags |= StringFormatFlags.NoWrap;
				if (vertical) fmt.FormatFlags |= StringFormatFlags.DirectionVertical;
				Graphics.DrawString(text, Font ?? SystemFonts.DefaultFont, b, r, fmt);
			}
		}
	}

	[Flags] public enum DrawPhase { None = 0, BeforeDrawElement = 1, BeforeDrawChildElements = 2 }

	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	public class ValueListItem { public object DataValue { get; set; } public string DisplayText { get; set; } }

	public class ValueListItemsCollection : IEnumerable
	{
		readonly ArrayList _items = new ArrayList();
		public void RemoveAt(int i) { _items.RemoveAt(i); }
		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
	}

	public class ValueList { readonly ValueListItemsCollection _items = new ValueListItemsCollection(); public ValueListItemsCollection ValueListItems { get { return _items; } } }

	public class FontData { public float SizeInPoints { get; set; } }

	/// <summary>A bag of display settings; every sub-object exists on first read.</summary>
	public class Appearance
	{
		FontData _font;
		public FontData FontData { get { return _font ?? (_font = new FontData()); } }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public Color BorderColor { get; set; }
		public HAlign ImageHAlign { get; set; }
		public HAlign TextHAlign { get; set; }
		public int AlphaLevel { get; set; }
		public Alpha BackColorAlpha { get; set; }
		public Alpha BorderAlpha { get; set; }
		public Alpha ForegroundAlpha { get; set; }
		public Alpha ThemedElementAlpha { get; set; }
		public object Image { get; set; }   // an Image or a boxed image index
		public Image ImageBackground { get; set; }
		public Alpha ImageBackgroundAlpha { get; set; }
		public ImageBackgroundStyle ImageBackgroundStyle { get; set; }
	}

	public enum SystemColor { ActiveBorder, ActiveCaption, ActiveCaptionText, AppWorkspace, Control, ControlDark, ControlDarkDark, ControlLight, ControlLightLight, ControlText, Desktop, GrayText, Highlight, HighlightText, HotTrack, InactiveBorder, InactiveCaption, InactiveCaptionText, Info, InfoText, Menu, MenuText, ScrollBar, Window, WindowFrame, WindowText }
	public enum UIElementButtonStyle { FlatBorderless, WindowsCommandButton, WindowsXPButton, WindowsXPCommandButton }
	public enum UIElementBorderStyle { None, Inset }
	public enum HAlign { Left, Right }
	public enum DefaultableBoolean { False, True }
	public enum Alpha { Opaque, Transparent, UseAlphaLevel }
	public enum ImageBackgroundStyle { Centered }

	public class ScrollButtonUIElement : UIElement { }
	public class TextUIElement : UIElement { }
	public class EditorWithTextUIElement : UIElement { }
}

namespace Infragistics.Win.UltraWinScrollBar { public enum ScrollBarArrowStyle { OneAtEachEnd } }

namespace Infragistics.Win.UltraWinTabs { public enum TabOrientation { BottomLeft } }

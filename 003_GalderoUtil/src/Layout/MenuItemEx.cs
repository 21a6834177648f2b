/*
 * Owner-drawn menu item that measures and paints itself instead of leaving this to the system.
 * Setting OwnerDraw makes Windows Forms call OnMeasureItem for the item's size and OnDrawItem to
 * paint it. The draw path fills the background first, then draws either a separator line or the
 * text and shortcut, followed by a check mark, radio bullet or resource image in a left gutter.
 * Items whose parent is the main menu bar take a separate path with no gutter, a hover colour and
 * their own string format. The font from the last draw event is kept and reused for measuring, and
 * measuring falls back to ArtFactory.SmallFont until a draw has happened.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Galdero.Util;
using Galdero.Util.Layout;

namespace Galdero.Util.Layout { 

    public class MenuItemEx : RoutedMenuItem
    {
        /// <summary>
        /// Sizes are in pixels. The gutter for icons and check marks is LeftMargin +
        /// DefaultIconWidth + RightMargin = 4 + 16 + 6 = 26, and item text starts at that offset.
        /// </summary>
        protected const int DefaultIconWidth = 16;
        protected const int SpacerHeight = 8;
        protected const int VertBorder = 5;
        protected const int LeftMargin = 4;
        protected const int RightMargin = 6;
        protected const int ShortcutMargin = 20;
        protected const int ArrowMargin = 12;
        protected const int BulletDiam = 7;

        protected Font _menu_font = null; // Font for this menu item

        public MenuItemEx() : base()
        {
            this.OwnerDraw = true;
        }

        /// <summary>
        /// The event's font is stored first so that the draw helpers and later measuring use it.
        /// The background has to be painted before the text and images, or it would cover them.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs diea)
        {
            try {
                this.MenuFont = diea.Font;

                DrawBkgnd(diea);
                DrawMenu(diea);
                base.OnDrawItem(diea);
            } catch (Exception ex) {
                Diag.LogException(ex);
            }
        }

        /// <summary>
        /// DrawItemState is a flags value, so the Selected bit is tested with a mask; any nonzero
        /// result counts as selected.
        /// </summary>
        protected bool FigureSelected(DrawItemEventArgs diea)
        {
            bool selected = false;
            if (0 < (diea.State & DrawItemState.Selected)) {
                selected = true;
            }
            return selected;
        }

        /// <summary>
        /// Same mask test for the HotLight bit, which only the main-menu-bar paths use.
        /// </summary>
        protected bool FigureHottrack(DrawItemEventArgs diea)
        {
            bool hottrack = false;
            if (0 < (diea.State & DrawItemState.HotLight)) {
                hottrack = true;
            }
            return hottrack;
        }

        protected Font MenuFont {
            get {
                if (null == _menu_font) {
                    return ArtFactory.SmallFont;
                }
                return this._menu_font;
            }

            set {
                this._menu_font = value;
            }
        }
        /// <summary>
        /// A spacer is a fixed 8 pixels high. Any other item is its font height plus 5, so a
        /// 13-pixel font gives 18.
        /// </summary>
        protected int CalcHeight(Graphics g)
        {
            if (this.IsSpacer) {
                return SpacerHeight;
            }

            return MenuFont.Height + VertBorder;
        }
        /// <summary>
        /// Text is measured with a 1000-pixel layout width and rounded up. Items on the main menu
        /// bar return just their text width. Other items add the gutter, a 20-pixel gap and the
        /// shortcut width, plus 12 more when IsParent is false. Example: text 60 and shortcut 40 on
        /// such an item give 4 + 16 + 6 + 60 + 20 + 40 + 12 = 158. With no Graphics, or after an
        /// exception, the width is 200.
        /// </summary>
        protected int CalcWidth(Graphics g)
        {
            try {
                if (null == g) {
                    return 200;
                }

                StringFormat sf = ArtFactory.MenuStringFormat;
                int text_width = (int)Math.Ceiling((double)g.MeasureString(this.Text, MenuFont, 1000, sf).Width);
                int short_width = (int)Math.Ceiling((double)g.MeasureString(this.ShortcutText, MenuFont, 1000, sf).Width);
                int arrow_margin = 0;
                if (false == IsParent) {
                    arrow_margin = ArrowMargin;
                }

                if (ParentIsMainMenu) {
                    return text_width;
                }

                return LeftMargin + DefaultIconWidth + RightMargin + text_width + ShortcutMargin + short_width + arrow_margin;
            } catch (Exception e) {
                Diag.LogException(e);
                return 200;
            }
        }
        /// <summary>
        /// The computed height and width are written into the event arguments before the base
        /// handler runs.
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs miea)
        {
            try {
                if (null == miea) {
                    return;
                }

                Graphics g = miea.Graphics;
                miea.ItemHeight = CalcHeight(g);
                miea.ItemWidth = CalcWidth(g);
                base.OnMeasureItem(miea);
            } catch (Exception ex) {
                Diag.LogException(ex);
            }
        }
        /// <summary>
        /// Null when HaveShortcut is false. Otherwise the Keys value is turned into text by its
        /// type converter, and a tab character (code 9) is put in front of it.
        /// </summary>
        public string ShortcutText {
            get {
                if (false == HaveShortcut) {
                    return null;
                }

                Keys sc = (Keys)this.Shortcut;
                string shortcutText =  TypeDescriptor.GetConverter(sc.GetType()).ConvertToString(sc);
                shortcutText = (char) 9 + shortcutText;
                return shortcutText;
            }
        }
        
        /// <summary>
        /// Disabled takes precedence, so a disabled item is grey even when selected. An enabled,
        /// selected item uses the highlight text colour, and any other item uses the normal menu
        /// text colour.
        /// </summary>
        protected Color FigureColor(bool selected)
        {
            Color color = SystemColors.MenuText;
            if (false == Enabled) {
                color = SystemColors.GrayText;
            } else if (selected) {
                color = SystemColors.HighlightText;
            }

            return color;
        }
        /// <summary>
        /// The brush comes from ArtFactory.FindBrush for the chosen colour; this method neither
        /// creates nor disposes it.
        /// </summary>
        protected Brush FigureBrush(bool selected)
        {
            try {
                Color color = FigureColor(selected);
                Brush brush = ArtFactory.FindBrush(color);
                return brush;
            } catch (Exception ex) {
                Diag.LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// Paints a main-menu-bar item. Hover takes precedence over selection and uses a fixed
        /// light colour; selection alone uses the highlight brush; otherwise the control colour is
        /// used. Only the hovered state gets an outline.
        /// </summary>
        protected void DrawTopLevelBkgnd(DrawItemEventArgs diea)
        {
            try {
                if (null == diea) {
                    return;
                }
                Graphics g = diea.Graphics;
                if (null == g) {
                    return;
                }

                Brush back = SystemBrushes.Control;
                bool selected = FigureSelected(diea);
                bool hottrack = FigureHottrack(diea);
                if (hottrack) {
                    Color bluish = Color.FromArgb(182, 189, 210);
                    back = ArtFactory.FindBrush(bluish);
                } else if (selected) {
                    back = SystemBrushes.Highlight;
                }

                Rectangle rect = diea.Bounds;
                g.FillRectangle(back, rect);

                if ((false == hottrack) && (false == selected)) {
                    return;
                }
                // draw a rectangle around the hot-tracked item
                Rectangle r2 = rect;
                // DrawRectangle covers Width + 1 by Height + 1 pixels, so the size is reduced by
                // one to keep the outline inside the item bounds.
                r2.Width -= 1;
                r2.Height -= 1;
                if (hottrack) {
                    g.DrawRectangle(SystemPens.Highlight, r2);
                }
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// For drop-down items the fill starts 26 pixels right of the left edge, so the icon gutter
        /// is left unpainted. Selection only changes the brush used for this fill.
        /// </summary>
        protected void DrawBkgnd(DrawItemEventArgs diea)
        {
            try {
                // top level menu items are treated differently
                if (ParentIsMainMenu) {
                    DrawTopLevelBkgnd(diea);
                    return;
                }

                if (null == diea) {
                    return;
                }
                Graphics g = diea.Graphics;
                if (null == g) {
                    return;
                }

                Brush back = SystemBrushes.Menu;
                bool selected = FigureSelected(diea);
                if (selected) {
                    back = SystemBrushes.Highlight;
                }

                Rectangle rect = diea.Bounds;
                rect.X = rect.Left + LeftMargin + DefaultIconWidth + RightMargin;

                g.FillRectangle(back, rect);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Follows the router to its Info's ResImg, then through the view manager of the router's
        /// event source to the AppRoot. It returns null at the first missing link, for an empty
        /// ResImg, for a main-menu-bar item, or when the culture object is not a Bitmap. The
        /// bitmap's ArtFactory.DefaultTransparent colour is made transparent before the bitmap is
        /// returned.
        /// </summary>
        protected Image FigureImage()
        {
            try {
                if (ParentIsMainMenu) {
                    return null;
                }
                if (null == this._ROUTER) {
                    return null;
                }
                if (null == this._ROUTER._INFO) {
                    return null;
                }
                string resimg = this._ROUTER._INFO.ResImg;
                if (null == resimg || resimg.Length < 1) {
                    return null;
                }
                if (null == this._ROUTER._EVENTS) {
                    return null;
                }
                if (null == this._ROUTER._EVENTS.ViewMgr) {
                    return null;
                }
                AppRoot root = this._ROUTER._EVENTS.ViewMgr.Root;
                if (null == root) {
                    return null;
                }
                Bitmap bmp = root.Culture.GetObj(resimg) as Bitmap;
                if (null == bmp) {
                    return null;
                }
                bmp.MakeTransparent(ArtFactory.DefaultTransparent());
                return bmp;
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// A spacer draws only its line. Otherwise the text is drawn first, and the gutter then
        /// shows either the check mark or bullet when Checked, or the resource image when not; it
        /// never shows both.
        /// </summary>
        protected void DrawMenu(DrawItemEventArgs diea)
        {
            try {
                if (null == diea) {
                    return;
                }
                if (this.IsSpacer) {
                    DrawSpacer(diea);
                    return;
                }

                DrawMenuText(diea);
                if (this.Checked) {
                    DrawCheckBox(diea);
                } else {
                    DrawImage(diea);
                }
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Draws one line across the full item width at its vertical middle, for example at y = top
        /// + 4 for the 8-pixel spacer height.
        /// </summary>
        protected void DrawSpacer(DrawItemEventArgs diea)
        {
            try {
                Graphics g = diea.Graphics;
                if (null == g) {
                    return;
                }

                Rectangle rect = diea.Bounds;
                if (null == g) {
                    return;
                }
                int y = rect.Top + (rect.Height / 2);
                g.DrawLine(SystemPens.ControlDark, rect.Left, y, rect.Left + rect.Width, y); 
                
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// The text top is moved down by half the spare height, using integer division. An 18-pixel
        /// item with a 13-pixel font starts its text at top + 2. The x position skips the 26-pixel
        /// gutter.
        /// </summary>
        protected void DrawMenuText(DrawItemEventArgs diea)
        {
            try {
                // top level menu items are treated differently
                if (ParentIsMainMenu) {
                    DrawTopMenuText(diea);
                    return;
                }
                if (null == diea) {
                    return;
                }
                Graphics g = diea.Graphics;
                if (null == g) {
                    return;
                }

                Rectangle rect = diea.Bounds;

                bool selected = FigureSelected(diea);
                Brush brush = FigureBrush(selected);

                // Draw the text down a bit more to center in the box
                int y = rect.Top + ((rect.Height - MenuFont.Height)/ 2);
                g.DrawString(this.Text, MenuFont, brush, rect.Left + LeftMargin + DefaultIconWidth + RightMargin, y, ArtFactory.MenuStringFormat);
                // Now do the shortcut text
                if (false == HaveShortcut) {
                    return;
                }
                string stext = ShortcutText;
                // The shortcut's x is the item width minus 12, and it is drawn with
                // MenuShortcutStringFormat, so its placement relative to that point depends on
                // that format.
                g.DrawString(stext, MenuFont, brush, rect.Width - ArrowMargin, y, ArtFactory.MenuShortcutStringFormat);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Menu-bar text starts at the item's left edge with no gutter. The highlight text colour
        /// is used only when the item is selected without hover; when hovered it keeps the normal
        /// menu text colour.
        /// </summary>
        protected void DrawTopMenuText(DrawItemEventArgs diea)
        {
            try {
                Graphics g = diea.Graphics;
                if (null == g) {
                    return;
                }

                Rectangle rect = diea.Bounds;

                bool selected = FigureSelected(diea);
                bool hottrack = FigureHottrack(diea);
                Brush brush;
                if (hottrack) {
                    brush = ArtFactory.FindBrush(SystemColors.MenuText);
                } else if (selected) {
                    brush = ArtFactory.FindBrush(SystemColors.HighlightText);
                } else {
                    brush = ArtFactory.FindBrush(SystemColors.MenuText);
                }

                // Draw the text down a bit more to center in the box
                int y = rect.Top + ((rect.Height - MenuFont.Height)/ 2);
                g.DrawString(this.Text, MenuFont, brush, rect.Left, y, ArtFactory.TopMenuStringFormat);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// The image is placed 4 pixels from the left edge and centred vertically. For a disabled
        /// item, ControlPaint draws a greyed version against the menu background colour instead.
        /// </summary>
        protected void DrawImage(DrawItemEventArgs diea)
        {
            try {
                Image img = FigureImage();
                if (null == img) {
                    return;
                }
                Graphics g = diea.Graphics;
                if (null == g) {
                    return;
                }

                Rectangle rect = diea.Bounds;
                int x = rect.Left + LeftMargin;
                int y = rect.Top + (rect.Height - img.Height) / 2;
                if (Enabled) {
                    g.DrawImage(img, x, y, img.Width, img.Height);
                } else {
                    ControlPaint.DrawImageDisabled(g, img, x, y, SystemColors.Menu);
                }
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// The check rectangle takes the system menu check size and is centred in the 26-pixel
        /// gutter; for example, a 13-pixel-wide check moves right by (26 - 13) / 2 = 6. RadioCheck
        /// selects a bullet instead of a tick.
        /// </summary>
        protected void DrawCheckBox(DrawItemEventArgs diea)
        {
            try {
                if (null == diea) {
                    return;
                }

                Graphics g = diea.Graphics;
                if (null == g) {
                    return;
                }

                Rectangle rect = diea.Bounds;

                bool selected = FigureSelected(diea);

                Rectangle check_rect = new Rectangle(rect.Left, rect.Top, SystemInformation.MenuCheckSize.Width, SystemInformation.MenuCheckSize.Height);
                check_rect.X += (LeftMargin + DefaultIconWidth + RightMargin - check_rect.Width)/2;
                check_rect.Y += (rect.Height - check_rect.Height)/2;

                if (this.RadioCheck) {
                    DrawBullet(g, check_rect, selected);
                } else {
                    DrawCheckMark(g, check_rect, selected);
                }
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Fills a 7-pixel circle centred in the check rectangle, for example offset by (13 - 7) /
        /// 2 = 3 pixels inside a 13-pixel box.
        /// </summary>
        protected void DrawBullet(Graphics g, Rectangle rect, bool selected)
        {
            try {
                if (null == g) {
                    return;
                }
                Brush brush = FigureBrush(selected);
                int x = rect.Left + (rect.Width - BulletDiam) / 2;
                int y = rect.Top + (rect.Height - BulletDiam) / 2;
                g.FillEllipse(brush, x, y, BulletDiam, BulletDiam);

            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// The tick is a seven-point polygon around the rectangle's centre, with the last point
        /// repeating the first so the outline closes. It is filled and then outlined with a pen of
        /// the same colour.
        /// </summary>
        protected void DrawCheckMark(Graphics g, Rectangle rect, bool selected)
        {
            try {
                if (null == g) {
                    return;
                }
                Color color = FigureColor(selected);
                Brush brush = ArtFactory.FindBrush(color);
                Pen pen = ArtFactory.FindPen(color);

                int x = rect.Left + (rect.Width / 2);
                int y = rect.Top + (rect.Height / 2);
                Point[] pts = new Point[] {
                                              new Point(x - 4, y - 1),
                                              new Point(x - 4, y + 1),
                                              new Point(x - 2, y + 3),
                                              new Point(x + 2, y - 1),
                                              new Point(x + 2, y - 3),
                                              new Point(x - 2, y + 1),
                                              new Point(x - 4, y - 1)
                                          };
                g.FillPolygon(brush, pts);
                g.DrawLines(pen, pts);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
    }
}

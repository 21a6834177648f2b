/*
 * Status bar that paints its background in the system control colour and draws the first panel's
 * text itself, offset 3 pixels from the top-left corner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.Util
{
    public class StatusBarEx : StatusBar
    {
        protected const int _text_xoff = 3;
        protected const int _text_yoff = 3;
        protected Point _text       = new Point( _text_xoff, _text_yoff );

        protected override void OnPaint( PaintEventArgs pea )
        {
            base.OnPaint( pea );

            // Only draw the first panel.
            string t = null;
            // The loop stops after the first panel, so only its text is drawn; an empty or null
            // text draws nothing.
            foreach (StatusBarPanelEx p in Panels)
            {
                t = p.Text;
                break;
            }

            if (t == null || t.Length < 1)   return;

            pea.Graphics.DrawString( t, ArtFactory.SmallFont, Brushes.Black, (PointF)_text );
        }

        protected override void OnPaintBackground( PaintEventArgs pea )
        {
            pea.Graphics.FillRectangle( SystemBrushes.Control, pea.ClipRectangle );
        }
    }
}

/*
 * A UserControl that paints its assigned DrawDoc in OnPaint, using double buffering with all
 * painting done by the control itself; with no document it paints only what the base control
 * paints.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using Galdero.Compress;

namespace Galdero.Util.Report
{
	/// <summary>
	/// To abstract resource form away from viewer form
	/// </summary>
  public class DrawContainer: UserControl
  {
    protected DrawDoc _doc = null;

    public DrawContainer():base()
    {
      SetBits();
    }

    public DrawContainer(DrawDoc drawdoc):base()
    {
      this.DrawDoc = drawdoc;
      SetBits();
    } // DrawContainer

    protected void SetBits()
    {
      // Double buffering together with AllPaintingInWmPaint and UserPaint has the control paint
      // itself in one buffered pass, which avoids flicker on repaint.
      base.SetStyle(ControlStyles.DoubleBuffer, true);;
		  base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);;
		  base.SetStyle(ControlStyles.UserPaint, true);;
      return;
    } // SetBits

    public DrawDoc DrawDoc
    {
      get
      {
        return _doc;
      }
      set
      {
        _doc = value;
      }
    } // DrawDoc

    protected override void OnPaint(PaintEventArgs pea)
    {
      try
      {
        base.OnPaint (pea);

        if (this.DrawDoc == null)
          goto fail;

        // Setting DrawDoc does not invalidate the control, so a new document appears at the next
        // paint.
        this.DrawDoc.Render(pea);
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
      }

    fail:
      return;
    }
  }
} // namespace Galdero.Util.Report

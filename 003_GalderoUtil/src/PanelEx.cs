/*
 * PanelEx exposes the protected SetStyle publicly. DropPanel builds on it as a sunken panel that
 * fills its parent, accepts drops and paints double-buffered.
 */
namespace Galdero.Util
{
  using System.Windows.Forms;
  using System.Drawing;

    public class PanelEx : System.Windows.Forms.Panel
    {
    public PanelEx()
      : base()
    {

    }

    public void UpdateStyle(ControlStyles styles, bool val)
    {
      SetStyle(styles, val);
    }
  }

  // This panel takes part in drag drop operations.
  public class DropPanel : PanelEx
  {
    public DropPanel()
      : base()
    {
      BorderStyle = BorderStyle.Fixed3D;
      BackColor = SystemColors.Control;
      Dock = DockStyle.Fill;

      AllowDrop = true;
      // The style flags make the panel do all its own painting in one buffered WM_PAINT pass.
      UpdateStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
    }

    protected override void OnPaint(PaintEventArgs pea)
    {
      base.OnPaint(pea);
    }
  }
}

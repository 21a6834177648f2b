using Galdero.Util;
using System.Windows.Forms;
using System.Drawing;

namespace Galdero.FilmTool
{
	/// <summary>
	/// Manages the toolbars.  There is only once instance of this class.  Note the toolbars belong as children
	/// of this base group
	/// </summary>
	public class Toolbars : Galdero.Util.ToolbarsBase
	{
		public Toolbars(ViewMgrBase mgr) : base(mgr)
		{
		}

        public override void Init(Galdero.Util.Layout.ToolbarLayoutToUI layout2ui)
        {
            base.Init(layout2ui);
            // Height and width come from resources and fall back to 25 and 600 when missing or not
            // positive.
            int h = UtilMisc.ResStringToPositiveInt(_root,"ts_toolbar_default_height",25);
            int min_width = UtilMisc.ResStringToPositiveInt(_root,"ts_toolbar_main_width",600);
            Point pt = Point.Empty;
            Size sz = new Size(min_width, h);
            PanelEx p;
            // On first call a panel is created and only its height is set; a later call reuses the
            // existing panel, which must be a PanelEx, and removes its children.
            if(Ctrl==null)
            {
                p = new PanelEx();
                Ctrl = p;
                p.SetBounds(0,0,0,h,BoundsSpecified.Height);
            }
            else
            {
                Ctrl.Controls.Clear();
                p = (PanelEx)Ctrl;
            }
            // The list is cleared together with the panel controls so the toolbar array matches
            // what is shown after re-init.
            TBArr.Clear();
            AddTB(      "ts_toolbar_main"
                ,       p
                ,       pt
                ,       sz
                );
        }
    }
}

/*
 * Builds an image list of the colored ball bitmaps named in the Bmps enum. It passes the enum
 * type, with white as the transparent color, to BmpHelper.MakeImageList.
 */
namespace Galdero.FilmTool
{
using System.Drawing;
using System.Drawing.Imaging;
using Galdero.Util;

using imagelist = System.Windows.Forms.ImageList;



public class BallBmps : BmpHelper
{
    public static Color BallBmpXparent
    {
        get { return Color.White; }
    }



    protected BallBmps() { }



    public static imagelist MakeImageList(Galdero.Util.AppRoot root)
    {
        return BmpHelper.MakeImageList(root, typeof(Bmps), BallBmpXparent);
    }

    public enum Bmps {
    noball,
    beigeball,
    blackball,
    blueball,
    brownball,
    darkaquaball,
    darkgreyball,
    darkpurpleball,
    greenball,
    lightaquaball,
    lightblueball,
    lightgreyball,
    lightpurpleball,
    limeball,
    redball,
    yellowball,
    }
}


} // Galdero.FilmTool

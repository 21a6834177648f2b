/*
 * Builds ImageLists from bitmaps named after the members of an enum. GetImageArr loads
 * "<member>.bmp" from the root's culture resources for each name. ToImageList copies the array
 * into a list with a transparent colour. MakeImageList chains the two and never returns null; on
 * bad input it hands back an empty list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.Util
{
  public class BmpHelper
  {
    protected BmpHelper() { }

    public static ImageList MakeImageList(AppRoot root, Type entype, Color xparent)
    {
      ImageList ret = new ImageList();
      try {
        if (root == null) { return ret; }
        if (entype == null) { return ret; }
        if (!(entype.IsEnum)) { return ret; }
        Image[] imgs = GetImageArr(root, entype);
        if (imgs == null) { return ret; }

        ToImageList(root, ret, xparent, imgs);
        return ret;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return ret;
      }
    }

    public static void ToImageList(AppRoot root, ImageList list, Color xparent, Image[] images)
    {
      try {
        if (root == null) { return; }
        if (list == null) { return; }
        if (images == null) { return; }
        if (images.Length < 1) { return; }

        // Every image is held at the size of the first image, so the first entry decides the size
        // for the whole list.
        list.ImageSize = images[0].Size;
        list.TransparentColor = xparent;

        foreach (Image img in images) {
          list.Images.Add(img, xparent);
        }
      }
      catch (Exception e) {
        Diag.LogException(e);
      }
    }

    public static Image[] GetImageArr(AppRoot root, Type entype)
    {
      try {
        if (root == null) { return null; }
        if (entype == null) { return null; }
        if (!(entype.IsEnum)) { return null; }
        string[] names = Enum.GetNames(entype);
        if (names == null) { return null; }
        if (names.Length < 1) { return null; }

        int total = names.Length;
        Image[] imgs   = new Image[total];
        for (int i=0; i < total; i++) {
          // Slot i matches name i from Enum.GetNames, so a missing bitmap leaves a null at that
          // index rather than shifting the images after it.
          string name = names[i] as string;
          if ((name == null) || (name.Length < 1)) { continue; }

          Image img = root.Culture.GetObj(name + ".bmp") as Image;
          if (img != null) {
            imgs[i] = img;
          }
        }
        return imgs;
      }
      catch (Exception e) {
        Diag.LogException(e);
        return null;
      }
    }

  }
}

using System;
using System.Windows.Forms;
using img = System.Drawing;

namespace Galdero.Util
{
    /// <summary>A wrapper for an System.Windows.Forms.ImageList, where the Images are keyed by a string,
    /// which in this context is the Culture path.</summary>
    /// <remarks>We want the images to be keyed with culture strings, which was really
    /// pretty hard in the ImageList. We wanted a lot of smart treatment, such as this
    /// image list will take keys it doesn't recognize and will try to load those into
    /// the list.</remarks>
    public class KeyedImageList
    {
        /// <summary>The AppRoot.</summary>
        protected AppRoot _root;
        /// <summary>The AppRoot.</summary>
        public AppRoot Root { get { return _root; } }

        /// <summary>The wrapped ImageList.</summary>
        public ImageList ImgList {
            get {
                // The ImageList is created lazily on first access, so this property never returns
                // null.
                if (_img_list == null) { _img_list = new ImageList(); }
                return _img_list;
            }
        }

        /// <summary>This is bijective to the ImageList imgs. Actually, the key in the cultures is stored
        /// in the ImageList too, but we want to handle is like an interned string table.</summary>
        public Hash Key2Idx {
            get {
                // The key map is created lazily as well. It maps each resource key to its
                // ImageList index and must only be filled together with Images.Add.
                if (_key2idx == null) { _key2idx = new Hash(); }
                return _key2idx;
            }
        }


        /// <summary>The wrapped ImageList.</summary>
        protected ImageList _img_list = null;

        /// <summary>This is bijective to the ImageList imgs. Actually, the key in the cultures is stored
        /// in the ImageList too, but we want to handle is like an interned string table.</summary>
        protected Hash _key2idx = null;


        /// <summary>Construct wrapper on AppRoot.</summary>
        public KeyedImageList(AppRoot root) { _root = root; }

        /// <summary>Convenient way to find or insert new image from culture resource,
        /// using ArtFactory.DefaultTransparent color. You still have to lookup the image
        /// in the list yourself!</summary>
        /// <returns>Return -1 on error, which is a bit loose --
        /// it may mean, the resource string was empty, or not found.</returns>
        public int FigureImageIdxByKey(string reskey) {
            try {
                // Any exception, including one from ArtFactory.DefaultTransparent, is logged and
                // turned into -1.
                return FigureImageIdxByKey(reskey, ArtFactory.DefaultTransparent());
            } catch (Exception e) { Diag.LogException(e); return -1; }
        }

        /// <summary>Return image at index in Images inside ImageList.</summary>
        public img.Image ImageByIdx(int idx) {
            try {
                if(ImgList == null) { return null; }
                if(ImgList.Images == null) { return null; }
                // A negative idx is not rejected here; the indexer throws, and the catch turns
                // that into null.
                if (ImgList.Images.Count < 1) { return null; }
                if (idx >= ImgList.Images.Count) { return null; }
                return ImgList.Images[idx];
            } catch (Exception e) { Diag.LogException(e); return null; }
        }

        /// <summary>General way to turn a culture reskey into a cached image.
        /// This will look in the ImageList, if already cached, and return that idx.
        /// Otherwise, it resolves the image from culture, and inserts it into
        /// the ImageList. You still need to lookup the imagelist to path the image to the control.
        /// </summary>
        /// <remarks>This function will log warnings if reskey doesn't resolve, and
        /// return -1. In this way, the image controls should work fine,
        /// just with empty icons.</remarks>
        public int FigureImageIdxByKey(string reskey, img.Color transparent) {
            try {
            // Null or empty keys return -1 at once, so they are never cached or looked up in the
            // culture.
            if (reskey == null || reskey.Length < 1) { return -1; }
            int idx = -1;
            // A cached key returns its stored index without touching the culture again, so the
            // transparent colour only applies on first load.
            if (Key2Idx.Contains(reskey)) {
                return (int) Key2Idx.SafeGetPositiveLong(reskey);
            }
            // Any non-Image resource under the key is treated the same as a missing one.
            img.Image img = Root.Culture.GetObj(reskey) as img.Image;
            if (img == null) {
                // Failures are not cached, so a missing key is looked up and warned about again on
                // every call.
                Diag.LogWarning("Cannot find image resource " + reskey);
                return -1;
            }
            // The image is added to the list before the key is recorded. If Add throws, the key
            // stays unmapped and a later call retries.
            idx = ImgList.Images.Add(img, transparent);
            if (idx >= 0) {
                Key2Idx.SafeSetPositiveLong(reskey, idx);
                return idx;
            } else { return -1; }
            } catch (Exception e) { Diag.LogException(e); }
            return -1;
        }

    }// end class KeyedImageList
}

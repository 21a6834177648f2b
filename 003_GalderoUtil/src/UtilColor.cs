/*
 * Converts between packed ARGB integers, GDI+ colours and the stock drawing objects of
 * System.Drawing. The packing helpers combine bytes into an int ARGB, or two ints into a long
 * pair, and their inverses split them apart with masks that undo sign extension. The lookup
 * methods take an int colour and return a shared Brush or Pen. When asked, they try the fixed
 * system table first; then they check alpha, strip it, and match the remaining RGB against the
 * named-colour table, returning null on a miss. FromSystemColor maps a SystemColor enum value to a
 * fixed opaque Color, while GenPenCode and KnownColorARGB build case-statement text like these
 * tables from the KnownColor enumeration.
 */
using System;
using System.Drawing;
using gdi = System.Drawing;
using Infragistics.Win;
using ws = System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Routines for working with the .NET ARGB color system and systemColors.
	/// </summary>
	public class UtilColor
	{
		/// <summary>
		/// The key for ColorPair-style color keys. Currently for VSI, but any "control" lib
		/// might use them in the future.
		/// </summary>
		public const string _colorpair = "_colorpair";

		//******** Get SystemColor brushes for an ARGB
		protected const int NumSystemColors = 26;

        ///<summary>Prevent instantiation.</summary>
		protected UtilColor() {}

        /// <summary>Handy way to make a fore and back append-able string.
        /// Is basically just flipping the bits into a big number.</summary>
        /// <param name="fore">Foreground color.</param>
        /// <param name="back">Background color.</param>
        /// <returns>Roughly equivalent to {(fore.ToArgb()&lt;&lt;32)|back.ToArgb()}</returns>
        public static long ToColorPair(gdi.Color fore, gdi.Color back) {
            // Color.ToArgb puts alpha in the top byte, so an opaque colour arrives as a negative
            // int; the int overload below is what keeps that sign from corrupting the pair.
            return ToColorPair(fore.ToArgb(), back.ToArgb());
        }

        /// <summary>Handy way to make a fore and back color "appendable string".
        /// Is basically just flipping the bits into a big number.</summary>
        /// <param name="fore_argb">Foreground color, as argb integer.</param>
        /// <param name="back_argb">Background color, as argb integer.</param>
        /// <returns>Roughly equivalent to {(fore.ToArgb()&lt;&lt;32)|back.ToArgb()}</returns>
        public static long ToColorPair(int fore_argb, int back_argb) {
            // Widening to long sign-extends a negative ARGB, so opaque white 0xFFFFFFFF (-1)
            // becomes all 64 bits set; the shift on the next line pushes those extra high bits
            // out.
            long r = fore_argb;
            // After shifting by 32 the foreground sits in bits 32..63 and the lower 32 bits are
            // zero, ready for the background.
            r <<= 32;
            // The mask is required: without it a negative background would sign-extend to
            // 0xFFFFFFFF in its high half and the OR would overwrite the foreground. Example: fore
            // -1 and back 0xFF000000 give r = 0xFFFFFFFF00000000 and b = 0x00000000FF000000, so
            // the result is 0xFFFFFFFFFF000000.
            long b = back_argb & 0xFFFFFFFFL;
            // The two halves no longer overlap, so the OR keeps every bit of both colours.
            r |= b;
            return r;
        }

        /// <summary>Handy way to decompose a fore and back color "appendable string".</summary>
        /// <param name="colorpair">Number created from ToColorPair.</param>
        /// <param name="fore_argb">Out foreground color, as argb integer.</param>
        /// <param name="back_argb">Out background color, as argb integer.</param>
        public static void FromColorPair(long colorpair, out int fore_argb, out int back_argb) {
            // The low 32 bits hold the background; the cast to int reinterprets them using the
            // default unchecked conversion, so 0xFF000000 comes back as -16777216, the same int
            // ToColorPair received.
            long b = colorpair & 0xFFFFFFFF;
            back_argb = (int) b;

            // The shift is arithmetic on long, so a negative pair fills the top with ones; the
            // mask on the next line discards them and keeps only the original foreground bits.
            // Round trip: 0xFFFFFFFFFF000000 yields back -16777216 and fore -1.
            colorpair >>= 32;
            b = colorpair & 0xFFFFFFFF;
            // The cast again reinterprets 32 bits as a signed int, so an opaque foreground such as
            // 0xFFFFFFFF comes back as -1.
            fore_argb = (int) b;
        }

        /// <summary>Really just a shortcut for r&lt;&lt;16 | g&lt;&lt;8 | b, with the
        /// left word (the a part) left at zero.</summary>
        /// <param name="r">Red</param>
        /// <param name="g">Green</param>
        /// <param name="b">Blue</param>
        /// <returns>An argb, with a=0.</returns>
        public static int ToArgb(int r, int g, int b) {
            // Components are ORed in without masking, so each is expected in 0..255; a larger
            // value would spill into its neighbour's byte. Example: (0x12, 0x34, 0x56) gives
            // 0x123456, whose alpha byte is zero, so IsTransparent reports it as transparent.
            int result = r;
            result <<= 8;
            result |= g;
            result <<= 8;
            result |= b;
            return result;
        }

        /// <summary>Just a shortcut for a&lt;&lt;24 | r&lt;&lt;16 | g&lt;&lt;8 | b.</summary>
        /// <param name="a">Alpha</param>
        /// <param name="r">Red</param>
        /// <param name="g">Green</param>
        /// <param name="b">Blue</param>
        /// <returns>An argb.</returns>
        public static int ToArgb(int a, int r, int g, int b) {
            // Alpha ends up in bits 24..31, so any alpha of 0x80 or more makes the int negative:
            // (0xFF, 0, 0, 0) gives 0xFF000000, which is -16777216, the same value
            // Color.Black.ToArgb() returns.
            int result = a;
            result <<= 8;
            result |= r;
            result <<= 8;
            result |= g;
            result <<= 8;
            result |= b;
            return result;
        }

        /// <summary>Equivalent to c.A with GDI+ colors, but with an int (argb) input.</summary>
        public static int GetAlpha(int argb) {
            // Right shift on int is arithmetic, so a negative ARGB such as -16777216 shifts to -1;
            // the mask on the next line turns that into 255. Without it every opaque colour would
            // report a negative alpha.
            int a = argb >> 24;
            a &= 0xFF;
            return a;
        }

        /// <summary>Alpha is zero.</summary>
        public static bool IsTransparent(int argb) {
            // Only the alpha byte is tested; the RGB part may hold anything.
            int a = UtilColor.GetAlpha(argb);
            if (a == 0) { return true; } else { return false; }
        }
        /// <summary>Alpha is ff.
        /// Note that this is true positive, but it doesn't mean it's not transparent. (It does mean it's not semi-transparent, however).</summary>
        public static bool IsOpaque(int argb) {
            // Alpha values 1..254 are neither transparent nor opaque; the Known lookups use this
            // gap to reject semi-transparent colours.
            int a = UtilColor.GetAlpha(argb);
            if (a == 0xff) { return true; } else { return false; }
        }

        /// <summary>Simple masking operation.</summary>
        public static int RemoveAlpha(int argb) {
            // Clearing bits 24..31 makes the result non-negative so it can be compared with the
            // six-digit case labels in the lookup tables: 0xFFFF0000 becomes 0x00FF0000.
            argb = argb & 0x00FFFFFF;
            return argb;
        }

        /// <summary>Given an ARGB, give us one of the know SystemBrushes,
        /// if it matches a system brush.</summary>
        public static Brush TypicalSystemBrushFromARGB(int argb) {
            // The switch compares the whole int, alpha included, and every case label has a zero
            // alpha byte, so an ARGB taken straight from an opaque Color.ToArgb never matches;
            // only alpha-cleared values, such as those from the three-argument ToArgb or
            // RemoveAlpha, can hit these cases.
            switch (argb) {

                case 0xD4D0C8: return SystemBrushes.ActiveBorder;
                case 0x0054E3: return SystemBrushes.ActiveCaption;
                case 0x808080: return SystemBrushes.AppWorkspace;
                case 0xece9d8: return SystemBrushes.Control;
                case 0xACA899: return SystemBrushes.ControlDark;
                case 0x716f64: return SystemBrushes.ControlDarkDark;
                case 0xF1EFE2: return SystemBrushes.ControlLight;
                case 0x004E98: return SystemBrushes.Desktop;
                case 0x0A246A: return SystemBrushes.Highlight;
                case 0x000080: return SystemBrushes.HotTrack;
                case 0x7A96DF: return SystemBrushes.InactiveCaption;
                case 0xffffe1: return SystemBrushes.Info;
                case 0xFFFFFF: return SystemBrushes.Window;
                case 0x000000: return SystemBrushes.WindowText;

                // A miss returns null; KnownBrushFromARGB then goes on to the named-colour table.
                default: return null; // (They didn't pass something recognized as one of those.)
            }
        }

        /// <summary>Given a control lib system color which we know,
        /// return the corresponding GDI+ color.</summary>
        public static Color FromSystemColor(SystemColor sc) {
            // These are fixed values, not read from the running system, so the result does not
            // follow the user's theme. Each RGB value is given alpha 0xFF, so every returned
            // colour is fully opaque.
            switch (sc) {

                // The inner FromArgb builds a colour from the 24-bit value with alpha zero, and
                // the outer call keeps its RGB while setting alpha to 0xFF.
                case SystemColor.ActiveBorder: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xD4D0C8));
                case SystemColor.ActiveCaption: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x0054E3));
                case SystemColor.ActiveCaptionText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xFFFFFF));
                case SystemColor.AppWorkspace: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x808080));
                case SystemColor.Control: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xece9d8));
                case SystemColor.ControlDark: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xACA899));
                case SystemColor.ControlDarkDark: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x716f64));
                case SystemColor.ControlLight: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xF1EFE2));
                case SystemColor.ControlLightLight: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xFFFFFF));
                case SystemColor.ControlText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x000000));
                case SystemColor.Desktop: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x004E98));
                // GrayText shares its RGB with ControlDark, and other entries repeat values too
                // (ActiveBorder, InactiveBorder and ScrollBar, for instance), so a colour returned
                // here cannot be mapped back to a single SystemColor.
                case SystemColor.GrayText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xACA899));
                case SystemColor.Highlight: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x0A246A));
                case SystemColor.HighlightText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xFFFFFF));
                case SystemColor.HotTrack: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x000080));
                case SystemColor.InactiveBorder: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xD4D0C8));
                case SystemColor.InactiveCaption: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x7A96DF));
                case SystemColor.InactiveCaptionText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xD8E4F8));
                case SystemColor.Info: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xffffe1));
                case SystemColor.InfoText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x000000));
                case SystemColor.Menu: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xFFFFFF));
                case SystemColor.MenuText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x000000));
                case SystemColor.ScrollBar: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xD4D0C8));
                case SystemColor.Window: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0xFFFFFF));
                case SystemColor.WindowFrame: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x000000));
                case SystemColor.WindowText: return System.Drawing.Color.FromArgb(0xFF, System.Drawing.Color.FromArgb(0x000000));
                
                // Any SystemColor value not listed above falls back to opaque white rather than
                // throwing.
                default: return Color.White;
            }
        }

        ///<summary>Find a known brush matching argb.</summary>
        public static Brush KnownBrushFromARGB(int argb) {
            // These defaults skip the system table and ignore alpha, so a semi-transparent red
            // such as 0x80FF0000 still returns Brushes.Red.
            return KnownBrushFromARGB(argb, false, true);
        }

		/// <summary>This routine allows you to find a pre-existing Brush which corresponds to
		/// the ARGB brush you pass in. The gdi+ stock brushes are in SystemColors like Brushes.Aqua, etc.</summary>
		public static Brush KnownBrushFromARGB(int argb, bool include_system_brushes, bool ignore_alpha) {
            // The system table is checked first and on the raw argb, before any alpha handling, so
            // it wins when both tables hold the same RGB: 0x808080 gives
            // SystemBrushes.AppWorkspace rather than Brushes.Gray, and 0xFFFFFF gives
            // SystemBrushes.Window rather than Brushes.White.
            if (include_system_brushes) {
                Brush sb = TypicalSystemBrushFromARGB(argb);
                if (sb != null) { return sb; }
            }

            // With alpha respected, a zero alpha returns the transparent stock brush whatever the
            // RGB bits are, and only a fully opaque value goes on to the name table: 0x00FF0000
            // gives Brushes.Transparent, 0x7FFF0000 gives null and 0xFFFF0000 gives Brushes.Red.
            if (!ignore_alpha) {
                if (UtilColor.IsTransparent(argb)) {
                    return System.Drawing.Brushes.Transparent;
                } else if (!UtilColor.IsOpaque(argb)) {
                    // Alpha 1..254 stops here with null, because every named stock brush below is
                    // fully opaque.
                    return null; // semi-transparent has no known brush
                }
            }
            // Opaque values are negative ints; stripping alpha lets them match the non-negative
            // case labels below.
            argb = UtilColor.RemoveAlpha(argb);

			// The compiler forbids duplicate case labels, so at most one brush can match; the
			// values returned are the shared stock instances from System.Drawing.Brushes, not
			// newly created brushes.
			switch (argb) {

				case 0xf0f8ff: return System.Drawing.Brushes.AliceBlue;
				case 0xfaebd7: return System.Drawing.Brushes.AntiqueWhite;
				case 0x7fffd4: return System.Drawing.Brushes.Aquamarine;
				case 0xf0ffff: return System.Drawing.Brushes.Azure;
				case 0xf5f5dc: return System.Drawing.Brushes.Beige;
				case 0xffe4c4: return System.Drawing.Brushes.Bisque;
				// With ignore_alpha true, any value whose RGB part is zero lands here, so both
				// 0x00000000 and 0xFF000000 return Brushes.Black.
				case 0x000000: return System.Drawing.Brushes.Black;
				case 0xffebcd: return System.Drawing.Brushes.BlanchedAlmond;
				case 0x0000ff: return System.Drawing.Brushes.Blue;
				case 0x8a2be2: return System.Drawing.Brushes.BlueViolet;
				case 0xa52a2a: return System.Drawing.Brushes.Brown;
				case 0xdeb887: return System.Drawing.Brushes.BurlyWood;
				case 0x5f9ea0: return System.Drawing.Brushes.CadetBlue;
				case 0x7fff00: return System.Drawing.Brushes.Chartreuse;
				case 0xd2691e: return System.Drawing.Brushes.Chocolate;
				case 0xff7f50: return System.Drawing.Brushes.Coral;
				case 0x6495ed: return System.Drawing.Brushes.CornflowerBlue;
				case 0xfff8dc: return System.Drawing.Brushes.Cornsilk;
				case 0xdc143c: return System.Drawing.Brushes.Crimson;
				case 0x00ffff: return System.Drawing.Brushes.Cyan;
				case 0x00008b: return System.Drawing.Brushes.DarkBlue;
				case 0x008b8b: return System.Drawing.Brushes.DarkCyan;
				case 0xb8860b: return System.Drawing.Brushes.DarkGoldenrod;
				case 0xa9a9a9: return System.Drawing.Brushes.DarkGray;
				case 0x006400: return System.Drawing.Brushes.DarkGreen;
				case 0xbdb76b: return System.Drawing.Brushes.DarkKhaki;
				case 0x8b008b: return System.Drawing.Brushes.DarkMagenta;
				case 0x556b2f: return System.Drawing.Brushes.DarkOliveGreen;
				case 0xff8c00: return System.Drawing.Brushes.DarkOrange;
				case 0x9932cc: return System.Drawing.Brushes.DarkOrchid;
				case 0x8b0000: return System.Drawing.Brushes.DarkRed;
				case 0xe9967a: return System.Drawing.Brushes.DarkSalmon;
				case 0x8fbc8b: return System.Drawing.Brushes.DarkSeaGreen;
				case 0x483d8b: return System.Drawing.Brushes.DarkSlateBlue;
				case 0x2f4f4f: return System.Drawing.Brushes.DarkSlateGray;
				case 0x00ced1: return System.Drawing.Brushes.DarkTurquoise;
				case 0x9400d3: return System.Drawing.Brushes.DarkViolet;
				case 0xff1493: return System.Drawing.Brushes.DeepPink;
				case 0x00bfff: return System.Drawing.Brushes.DeepSkyBlue;
				case 0x696969: return System.Drawing.Brushes.DimGray;
				case 0x1e90ff: return System.Drawing.Brushes.DodgerBlue;
				case 0xb22222: return System.Drawing.Brushes.Firebrick;
				case 0xfffaf0: return System.Drawing.Brushes.FloralWhite;
				case 0x228b22: return System.Drawing.Brushes.ForestGreen;
				case 0xdcdcdc: return System.Drawing.Brushes.Gainsboro;
				case 0xf8f8ff: return System.Drawing.Brushes.GhostWhite;
				case 0xffd700: return System.Drawing.Brushes.Gold;
				case 0xdaa520: return System.Drawing.Brushes.Goldenrod;
				case 0x808080: return System.Drawing.Brushes.Gray;
				case 0x008000: return System.Drawing.Brushes.Green;
				case 0xadff2f: return System.Drawing.Brushes.GreenYellow;
				case 0xf0fff0: return System.Drawing.Brushes.Honeydew;
				case 0xff69b4: return System.Drawing.Brushes.HotPink;
				case 0xcd5c5c: return System.Drawing.Brushes.IndianRed;
				case 0x4b0082: return System.Drawing.Brushes.Indigo;
				case 0xfffff0: return System.Drawing.Brushes.Ivory;
				case 0xf0e68c: return System.Drawing.Brushes.Khaki;
				case 0xe6e6fa: return System.Drawing.Brushes.Lavender;
				case 0xfff0f5: return System.Drawing.Brushes.LavenderBlush;
				case 0x7cfc00: return System.Drawing.Brushes.LawnGreen;
				case 0xfffacd: return System.Drawing.Brushes.LemonChiffon;
				case 0xadd8e6: return System.Drawing.Brushes.LightBlue;
				case 0xf08080: return System.Drawing.Brushes.LightCoral;
				case 0xe0ffff: return System.Drawing.Brushes.LightCyan;
				case 0xfafad2: return System.Drawing.Brushes.LightGoldenrodYellow;
				case 0xd3d3d3: return System.Drawing.Brushes.LightGray;
				case 0x90ee90: return System.Drawing.Brushes.LightGreen;
				case 0xffb6c1: return System.Drawing.Brushes.LightPink;
				case 0xffa07a: return System.Drawing.Brushes.LightSalmon;
				case 0x20b2aa: return System.Drawing.Brushes.LightSeaGreen;
				case 0x87cefa: return System.Drawing.Brushes.LightSkyBlue;
				case 0x778899: return System.Drawing.Brushes.LightSlateGray;
				case 0xb0c4de: return System.Drawing.Brushes.LightSteelBlue;
				case 0xffffe0: return System.Drawing.Brushes.LightYellow;
				case 0x00ff00: return System.Drawing.Brushes.Lime;
				case 0x32cd32: return System.Drawing.Brushes.LimeGreen;
				case 0xfaf0e6: return System.Drawing.Brushes.Linen;
				case 0xff00ff: return System.Drawing.Brushes.Magenta;
				case 0x800000: return System.Drawing.Brushes.Maroon;
				case 0x66cdaa: return System.Drawing.Brushes.MediumAquamarine;
				case 0x0000cd: return System.Drawing.Brushes.MediumBlue;
				case 0xba55d3: return System.Drawing.Brushes.MediumOrchid;
				case 0x9370db: return System.Drawing.Brushes.MediumPurple;
				case 0x3cb371: return System.Drawing.Brushes.MediumSeaGreen;
				case 0x7b68ee: return System.Drawing.Brushes.MediumSlateBlue;
				case 0x00fa9a: return System.Drawing.Brushes.MediumSpringGreen;
				case 0x48d1cc: return System.Drawing.Brushes.MediumTurquoise;
				case 0xc71585: return System.Drawing.Brushes.MediumVioletRed;
				case 0x191970: return System.Drawing.Brushes.MidnightBlue;
				case 0xf5fffa: return System.Drawing.Brushes.MintCream;
				case 0xffe4e1: return System.Drawing.Brushes.MistyRose;
				case 0xffe4b5: return System.Drawing.Brushes.Moccasin;
				case 0xffdead: return System.Drawing.Brushes.NavajoWhite;
				case 0x000080: return System.Drawing.Brushes.Navy;
				case 0xfdf5e6: return System.Drawing.Brushes.OldLace;
				case 0x808000: return System.Drawing.Brushes.Olive;
				case 0x6b8e23: return System.Drawing.Brushes.OliveDrab;
				case 0xffa500: return System.Drawing.Brushes.Orange;
				case 0xff4500: return System.Drawing.Brushes.OrangeRed;
				case 0xda70d6: return System.Drawing.Brushes.Orchid;
				case 0xeee8aa: return System.Drawing.Brushes.PaleGoldenrod;
				case 0x98fb98: return System.Drawing.Brushes.PaleGreen;
				case 0xafeeee: return System.Drawing.Brushes.PaleTurquoise;
				case 0xdb7093: return System.Drawing.Brushes.PaleVioletRed;
				case 0xffefd5: return System.Drawing.Brushes.PapayaWhip;
				case 0xffdab9: return System.Drawing.Brushes.PeachPuff;
				case 0xcd853f: return System.Drawing.Brushes.Peru;
				case 0xffc0cb: return System.Drawing.Brushes.Pink;
				case 0xdda0dd: return System.Drawing.Brushes.Plum;
				case 0xb0e0e6: return System.Drawing.Brushes.PowderBlue;
				case 0x800080: return System.Drawing.Brushes.Purple;
				case 0xff0000: return System.Drawing.Brushes.Red;
				case 0xbc8f8f: return System.Drawing.Brushes.RosyBrown;
				case 0x4169e1: return System.Drawing.Brushes.RoyalBlue;
				case 0x8b4513: return System.Drawing.Brushes.SaddleBrown;
				case 0xfa8072: return System.Drawing.Brushes.Salmon;
				case 0xf4a460: return System.Drawing.Brushes.SandyBrown;
				case 0x2e8b57: return System.Drawing.Brushes.SeaGreen;
				case 0xfff5ee: return System.Drawing.Brushes.SeaShell;
				case 0xa0522d: return System.Drawing.Brushes.Sienna;
				case 0xc0c0c0: return System.Drawing.Brushes.Silver;
				case 0x87ceeb: return System.Drawing.Brushes.SkyBlue;
				case 0x6a5acd: return System.Drawing.Brushes.SlateBlue;
				case 0x708090: return System.Drawing.Brushes.SlateGray;
				case 0xfffafa: return System.Drawing.Brushes.Snow;
				case 0x00ff7f: return System.Drawing.Brushes.SpringGreen;
				case 0x4682b4: return System.Drawing.Brushes.SteelBlue;
				case 0xd2b48c: return System.Drawing.Brushes.Tan;
				case 0x008080: return System.Drawing.Brushes.Teal;
				case 0xd8bfd8: return System.Drawing.Brushes.Thistle;
				case 0xff6347: return System.Drawing.Brushes.Tomato;
				case 0x40e0d0: return System.Drawing.Brushes.Turquoise;
				case 0xee82ee: return System.Drawing.Brushes.Violet;
				case 0xf5deb3: return System.Drawing.Brushes.Wheat;
				case 0xffffff: return System.Drawing.Brushes.White;
				case 0xf5f5f5: return System.Drawing.Brushes.WhiteSmoke;
				case 0xffff00: return System.Drawing.Brushes.Yellow;
				case 0x9acd32: return System.Drawing.Brushes.YellowGreen;

				// No named colour has this exact RGB, so null tells the caller that no stock brush
				// exists for the value.
				default: return null;
			}
		}

        /// <summary>Given an ARGB, give us one of the know SystemPens,
        /// if it matches a system pen.</summary>
        public static Pen TypicalSystemPenFromARGB(int argb) {
            // Like the brush version, this compares the full int, so only alpha-cleared values can
            // match. The colour set differs from the brush table: 0xACA899 maps to
            // SystemPens.GrayText here but to SystemBrushes.ControlDark there, and 0xFFFFFF maps
            // to HighlightText rather than Window.
            switch (argb) {

                case 0xece9d8: return SystemPens.Control;
                case 0x716f64: return SystemPens.ControlDarkDark;
                case 0xF1EFE2: return SystemPens.ControlLight;
                case 0xACA899: return SystemPens.GrayText;
                case 0x0A246A: return SystemPens.Highlight;
                case 0xFFFFFF: return SystemPens.HighlightText;
                case 0xD8E4F8: return SystemPens.InactiveCaptionText;
                case 0x000000: return SystemPens.WindowText;

                // A miss returns null and KnownPenFromARGB continues with the named table.
                default: return null; // (They didn't pass something recognized as one of those.)
            }
        }

        ///<summary>Find a known pen matching argb.</summary>
        public static Pen KnownPenFromARGB(int argb) {
            // Same defaults as KnownBrushFromARGB(int): system pens are skipped and alpha is
            // ignored.
            return KnownPenFromARGB(argb, false, true);
        }

        /// <summary>This is the same as the KnownBrushFromARGB, but returns Pens of the same color
        /// as those Brushes.</summary>
        public static Pen KnownPenFromARGB(int argb, bool include_system_pens, bool ignore_alpha) {
            // System pens are looked up first on the raw argb, so with the flag set 0x000000
            // returns SystemPens.WindowText instead of Pens.Black.
            if (include_system_pens) {
                Pen sp = TypicalSystemPenFromARGB(argb);
                if (sp != null) { return sp; }
            }

            // Same alpha rule as the brush lookup: zero alpha gives Pens.Transparent, alpha 1..254
            // gives null, and 0xFF continues to the table.
            if (!ignore_alpha) {
                if (UtilColor.IsTransparent(argb)) {
                    return System.Drawing.Pens.Transparent;
                } else if (!UtilColor.IsOpaque(argb)) {
                    return null; // semi-transparent has no known pen
                }
            }
            argb = UtilColor.RemoveAlpha(argb);

            // The labels follow the same RGB-to-name list as the brush table, so a given RGB gives
            // a pen and a brush of the same named colour.
            switch (argb) {

                case 0xf0f8ff: return System.Drawing.Pens.AliceBlue;
                case 0xfaebd7: return System.Drawing.Pens.AntiqueWhite;
                case 0x7fffd4: return System.Drawing.Pens.Aquamarine;
                case 0xf0ffff: return System.Drawing.Pens.Azure;
                case 0xf5f5dc: return System.Drawing.Pens.Beige;
                case 0xffe4c4: return System.Drawing.Pens.Bisque;
                case 0x000000: return System.Drawing.Pens.Black;
                case 0xffebcd: return System.Drawing.Pens.BlanchedAlmond;
                case 0x0000ff: return System.Drawing.Pens.Blue;
                case 0x8a2be2: return System.Drawing.Pens.BlueViolet;
                case 0xa52a2a: return System.Drawing.Pens.Brown;
                case 0xdeb887: return System.Drawing.Pens.BurlyWood;
                case 0x5f9ea0: return System.Drawing.Pens.CadetBlue;
                case 0x7fff00: return System.Drawing.Pens.Chartreuse;
                case 0xd2691e: return System.Drawing.Pens.Chocolate;
                case 0xff7f50: return System.Drawing.Pens.Coral;
                case 0x6495ed: return System.Drawing.Pens.CornflowerBlue;
                case 0xfff8dc: return System.Drawing.Pens.Cornsilk;
                case 0xdc143c: return System.Drawing.Pens.Crimson;
                case 0x00ffff: return System.Drawing.Pens.Cyan;
                case 0x00008b: return System.Drawing.Pens.DarkBlue;
                case 0x008b8b: return System.Drawing.Pens.DarkCyan;
                case 0xb8860b: return System.Drawing.Pens.DarkGoldenrod;
                case 0xa9a9a9: return System.Drawing.Pens.DarkGray;
                case 0x006400: return System.Drawing.Pens.DarkGreen;
                case 0xbdb76b: return System.Drawing.Pens.DarkKhaki;
                case 0x8b008b: return System.Drawing.Pens.DarkMagenta;
                case 0x556b2f: return System.Drawing.Pens.DarkOliveGreen;
                case 0xff8c00: return System.Drawing.Pens.DarkOrange;
                case 0x9932cc: return System.Drawing.Pens.DarkOrchid;
                case 0x8b0000: return System.Drawing.Pens.DarkRed;
                case 0xe9967a: return System.Drawing.Pens.DarkSalmon;
                case 0x8fbc8b: return System.Drawing.Pens.DarkSeaGreen;
                case 0x483d8b: return System.Drawing.Pens.DarkSlateBlue;
                case 0x2f4f4f: return System.Drawing.Pens.DarkSlateGray;
                case 0x00ced1: return System.Drawing.Pens.DarkTurquoise;
                case 0x9400d3: return System.Drawing.Pens.DarkViolet;
                case 0xff1493: return System.Drawing.Pens.DeepPink;
                case 0x00bfff: return System.Drawing.Pens.DeepSkyBlue;
                case 0x696969: return System.Drawing.Pens.DimGray;
                case 0x1e90ff: return System.Drawing.Pens.DodgerBlue;
                case 0xb22222: return System.Drawing.Pens.Firebrick;
                case 0xfffaf0: return System.Drawing.Pens.FloralWhite;
                case 0x228b22: return System.Drawing.Pens.ForestGreen;
                case 0xdcdcdc: return System.Drawing.Pens.Gainsboro;
                case 0xf8f8ff: return System.Drawing.Pens.GhostWhite;
                case 0xffd700: return System.Drawing.Pens.Gold;
                case 0xdaa520: return System.Drawing.Pens.Goldenrod;
                case 0x808080: return System.Drawing.Pens.Gray;
                case 0x008000: return System.Drawing.Pens.Green;
                case 0xadff2f: return System.Drawing.Pens.GreenYellow;
                case 0xf0fff0: return System.Drawing.Pens.Honeydew;
                case 0xff69b4: return System.Drawing.Pens.HotPink;
                case 0xcd5c5c: return System.Drawing.Pens.IndianRed;
                case 0x4b0082: return System.Drawing.Pens.Indigo;
                case 0xfffff0: return System.Drawing.Pens.Ivory;
                case 0xf0e68c: return System.Drawing.Pens.Khaki;
                case 0xe6e6fa: return System.Drawing.Pens.Lavender;
                case 0xfff0f5: return System.Drawing.Pens.LavenderBlush;
                case 0x7cfc00: return System.Drawing.Pens.LawnGreen;
                case 0xfffacd: return System.Drawing.Pens.LemonChiffon;
                case 0xadd8e6: return System.Drawing.Pens.LightBlue;
                case 0xf08080: return System.Drawing.Pens.LightCoral;
                case 0xe0ffff: return System.Drawing.Pens.LightCyan;
                case 0xfafad2: return System.Drawing.Pens.LightGoldenrodYellow;
                case 0xd3d3d3: return System.Drawing.Pens.LightGray;
                case 0x90ee90: return System.Drawing.Pens.LightGreen;
                case 0xffb6c1: return System.Drawing.Pens.LightPink;
                case 0xffa07a: return System.Drawing.Pens.LightSalmon;
                case 0x20b2aa: return System.Drawing.Pens.LightSeaGreen;
                case 0x87cefa: return System.Drawing.Pens.LightSkyBlue;
                case 0x778899: return System.Drawing.Pens.LightSlateGray;
                case 0xb0c4de: return System.Drawing.Pens.LightSteelBlue;
                case 0xffffe0: return System.Drawing.Pens.LightYellow;
                case 0x00ff00: return System.Drawing.Pens.Lime;
                case 0x32cd32: return System.Drawing.Pens.LimeGreen;
                case 0xfaf0e6: return System.Drawing.Pens.Linen;
                case 0xff00ff: return System.Drawing.Pens.Magenta;
                case 0x800000: return System.Drawing.Pens.Maroon;
                case 0x66cdaa: return System.Drawing.Pens.MediumAquamarine;
                case 0x0000cd: return System.Drawing.Pens.MediumBlue;
                case 0xba55d3: return System.Drawing.Pens.MediumOrchid;
                case 0x9370db: return System.Drawing.Pens.MediumPurple;
                case 0x3cb371: return System.Drawing.Pens.MediumSeaGreen;
                case 0x7b68ee: return System.Drawing.Pens.MediumSlateBlue;
                case 0x00fa9a: return System.Drawing.Pens.MediumSpringGreen;
                case 0x48d1cc: return System.Drawing.Pens.MediumTurquoise;
                case 0xc71585: return System.Drawing.Pens.MediumVioletRed;
                case 0x191970: return System.Drawing.Pens.MidnightBlue;
                case 0xf5fffa: return System.Drawing.Pens.MintCream;
                case 0xffe4e1: return System.Drawing.Pens.MistyRose;
                case 0xffe4b5: return System.Drawing.Pens.Moccasin;
                case 0xffdead: return System.Drawing.Pens.NavajoWhite;
                case 0x000080: return System.Drawing.Pens.Navy;
                case 0xfdf5e6: return System.Drawing.Pens.OldLace;
                case 0x808000: return System.Drawing.Pens.Olive;
                case 0x6b8e23: return System.Drawing.Pens.OliveDrab;
                case 0xffa500: return System.Drawing.Pens.Orange;
                case 0xff4500: return System.Drawing.Pens.OrangeRed;
                case 0xda70d6: return System.Drawing.Pens.Orchid;
                case 0xeee8aa: return System.Drawing.Pens.PaleGoldenrod;
                case 0x98fb98: return System.Drawing.Pens.PaleGreen;
                case 0xafeeee: return System.Drawing.Pens.PaleTurquoise;
                case 0xdb7093: return System.Drawing.Pens.PaleVioletRed;
                case 0xffefd5: return System.Drawing.Pens.PapayaWhip;
                case 0xffdab9: return System.Drawing.Pens.PeachPuff;
                case 0xcd853f: return System.Drawing.Pens.Peru;
                case 0xffc0cb: return System.Drawing.Pens.Pink;
                case 0xdda0dd: return System.Drawing.Pens.Plum;
                case 0xb0e0e6: return System.Drawing.Pens.PowderBlue;
                case 0x800080: return System.Drawing.Pens.Purple;
                case 0xff0000: return System.Drawing.Pens.Red;
                case 0xbc8f8f: return System.Drawing.Pens.RosyBrown;
                case 0x4169e1: return System.Drawing.Pens.RoyalBlue;
                case 0x8b4513: return System.Drawing.Pens.SaddleBrown;
                case 0xfa8072: return System.Drawing.Pens.Salmon;
                case 0xf4a460: return System.Drawing.Pens.SandyBrown;
                case 0x2e8b57: return System.Drawing.Pens.SeaGreen;
                case 0xfff5ee: return System.Drawing.Pens.SeaShell;
                case 0xa0522d: return System.Drawing.Pens.Sienna;
                case 0xc0c0c0: return System.Drawing.Pens.Silver;
                case 0x87ceeb: return System.Drawing.Pens.SkyBlue;
                case 0x6a5acd: return System.Drawing.Pens.SlateBlue;
                case 0x708090: return System.Drawing.Pens.SlateGray;
                case 0xfffafa: return System.Drawing.Pens.Snow;
                case 0x00ff7f: return System.Drawing.Pens.SpringGreen;
                case 0x4682b4: return System.Drawing.Pens.SteelBlue;
                case 0xd2b48c: return System.Drawing.Pens.Tan;
                case 0x008080: return System.Drawing.Pens.Teal;
                case 0xd8bfd8: return System.Drawing.Pens.Thistle;
                case 0xff6347: return System.Drawing.Pens.Tomato;
                case 0x40e0d0: return System.Drawing.Pens.Turquoise;
                case 0xee82ee: return System.Drawing.Pens.Violet;
                case 0xf5deb3: return System.Drawing.Pens.Wheat;
                case 0xffffff: return System.Drawing.Pens.White;
                case 0xf5f5f5: return System.Drawing.Pens.WhiteSmoke;
                case 0xffff00: return System.Drawing.Pens.Yellow;
                case 0x9acd32: return System.Drawing.Pens.YellowGreen;

                // An RGB outside the named list returns null.
                default: return null;
            }
        }


        /// <summary>Generate a simple case/return statement.</summary>
		protected static string GenPenCode() {
			// Builds C# case lines in the style of the pen tables above, one line per KnownColor
			// name, then logs the text and returns it; any failure is logged and yields null.
			try {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				string[] names = null;
				string[] hex = null;
				// names and hex come back index-aligned; if KnownColorARGB failed before filling
				// hex, it stays null and indexing it throws into the catch below.
				KnownColorARGB(out names, out hex);

				// {0} receives the colour name and {1} the hex text; the tab indent and trailing
				// newline make each entry a ready-made switch line.
				string syscolorformat1 =  "\t\t\tcase 0x{1}: return SystemPens.{0};\n";
				string syscolorformat2 =  "\t\t\tcase 0x{1}: return Pens.{0};\n";
				int i = 0;
				foreach(string s in names) {
					string fmt = syscolorformat2;
					// The first NumSystemColors names get the SystemPens template and every later
					// name gets the Pens template; the split depends only on position in the names
					// array.
					if (i < NumSystemColors) { fmt = syscolorformat1; }

					// i is incremented after hex[i] is read inside the call, so name k is always
					// paired with hex[k].
					string st = string.Format(fmt, s, hex[i++]);
					sb.Append(st);
				}
				// The same text is both logged and returned.
				Diag.LogLine(sb.ToString());
				return sb.ToString();
			} catch (Exception e) {
				// Any exception, including one from a null hex array, is logged and null is
				// returned, so callers must accept a null result.
				Diag.LogException(e); return null;
			}
		}


        /// <summary>Get all the legit KnownColor names, and their ARGB hex.</summary>
		protected static void KnownColorARGB(out string[] names, out string[] hex) {
			// out parameters must be assigned on every path; setting them before the try gives the
			// caller defined null values if GetNames throws.
			names = null;
			hex = null;
			try {
				// Enum.GetNames returns names in order of their enum values, and that order
				// decides which names GenPenCode treats as the first NumSystemColors.
				names = System.Enum.GetNames(typeof(System.Drawing.KnownColor));
				// hex is sized to names so each name's hex text lands at the same index.
				hex = new string[names.Length];
				int i = 0;
				foreach(string s in names) {
					// FromName resolves each KnownColor name; for system colours the A, R, G and B
					// values are read from the current system settings, so the generated hex can
					// differ between machines and themes.
					System.Drawing.Color c = System.Drawing.Color.FromName(s);
                    // The four bytes are passed separately, and the resulting text is stored at
                    // the same index as its name.
                    string h = UtilMisc.ARGBtoHexString(c.A, c.R, c.G, c.B);
					hex[i++] = h;
				}
			} catch (Exception e) {
				// Errors are logged, not rethrown, so the caller gets whatever was filled before
				// the failure: names may already be set while hex is only partly populated.
				Diag.LogException(e);
            }
        }
	}
}

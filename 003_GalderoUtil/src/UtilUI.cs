/*
 * Static helpers for WinForms code that turn setting strings into colors, fonts, anchor and dock
 * styles, points, sizes, rectangles and graphics units, and that animate the cursor and flash
 * controls. Both animations precompute their data into a nested state object and let a
 * System.Threading.Timer step through it; the state object also holds the timer so the callback
 * can dispose it when done. Image helpers look up resources through the AppRoot's Culture and
 * attach them to toolbars, labels and buttons. Other helpers build splitter layouts, hit-test
 * docking regions, carry drag-and-drop cookies and work out grid cell text. Most public methods
 * catch any exception, log it through Diag and return a neutral value such as Color.White, null,
 * false or "".
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Threading;

using Galdero.Util;
using Galdero.Util.Win32;
using Galdero.Util.Win32.Wrappers;
using Galdero.Util.Layout;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Galdero.Util
{
	/// <summary>
	/// Assumes AppRoot{} instance.
	/// </summary>
	public class UtilUI
	{
		#region Private constants
		
		/// <summary>
		/// Minimum length a string must have before HaveRGBString tries to parse it.
		/// MakeInvisibleLabel also uses it as the label's width and height.
		/// </summary>
		const int _min_rgb_chars = 10;

		const string _rgb = "rgb";
		/// <summary>
		/// Divisor used to peel one byte at a time off a decimal color value.
		/// </summary>
		const long _long_256 = 256;
		const int _minhexcolor = 2;

		#endregion Private constants

		#region Ignorable constants

		/// <summary>
		/// Decimal spellings of 0xFFFFFF and 0 that HaveRpxCommonColor maps straight to the named
		/// Color.White and Color.Black.
		/// </summary>
		public const string _dec_rgb_white = "16777215";
		public const string _dec_rgb_black = "0";

		/// <summary>
		/// Cursor animation defaults: 10 steps at 10 ms per tick, so a move takes about 100 ms.
		/// </summary>
		public const int AniMouseSteps = 10;
		public const int AniMouseMilliSecStep = 10;

		public const int _VS_HEADER_HEIGHT = 24;
		public const int _TB_HEIGHT = 25;

		/// <summary>
		/// Pixel margins for GetDockingRegion. DockRegionBuf is the dead band along each edge.
		/// DockTopRegion and DockBottomRegion are the depths of the top and bottom drop zones, and
		/// MakeStdSplitter also uses DockTopRegion as its minimum sizes.
		/// </summary>
		public const int DockRegionBuf = 10;
		public const int DockTopRegion = 50;
		public const int DockBottomRegion = 50;

		#endregion Ignorable constants

		#region Private constants

		/// <summary>
		/// Control flashing runs Steps+1 colour changes, 300 ms apart (see
		/// FlashControlTimerStatus).
		/// </summary>
		protected const int FlashControlSteps = 3;
		protected const int FlashControlMilliSecStep = 300;

		#endregion Private constants

		#region Constructors

		/// <summary>
		/// Protected, so the class cannot be created directly but can still be subclassed; all of
		/// its members are static.
		/// </summary>
		protected UtilUI()
		{
		}

		#endregion Constructors

		#region Colors

		/// <summary>
		/// Distinguishes active from inactive.
		/// </summary>
		public static void CaptionActive(Control c)
		{
			c.BackColor = SystemColors.ActiveCaption;
			c.ForeColor = SystemColors.ActiveCaptionText;
		}

		/// <summary>
		/// Counterpart of CaptionActive, using the inactive caption system colours for both
		/// background and text.
		/// </summary>
		public static void CaptionInactive(Control c)
		{
			c.BackColor = SystemColors.InactiveCaption;
			c.ForeColor = SystemColors.InactiveCaptionText;
		}

		#region ValidRgbRange

		public static bool ValidRGBRange(int r, int g, int b)
		{
			// Passes a fixed alpha of 255, so only the three colour components can make this fail.
			return ValidARGBRange(255, r, g, b);
		}

		/// <summary>
		/// Typically you want transparent values (a != 0), so this function can
		/// give a surprise result if you pass for instance ARGB (0, 0, 255, 0).  Beware.
		/// </summary>
		public static bool ValidARGBRange(int a, int r, int g, int b)
		{
			// Each component must lie in the inclusive range 0..255; the first one out of range
			// returns false.
			if (a < 0 || a > 255)
			{
				return false;
			}
			if (r < 0 || r > 255)
			{
				return false;
			}
			if (g < 0 || g > 255)
			{
				return false;
			}
			if (b < 0 || b > 255)
			{
				return false;
			}

			return true;
		}

		public static bool ValidARGBRange(long[] vals)
		{
			// A null or empty array counts as invalid. Otherwise every element must be in 0..255.
			if (vals == null)
			{
				return false;
			}
			if (vals.Length < 1)
			{
				return false;
			}

			foreach (long v in vals)
			{
				if (v < 0 || v > 255)
				{
					return false;
				}
			}

			return true;
		}

		public static bool ValidARGBRange(int[] vals)
		{
			if (vals == null)
			{
				return false;
			}
			if (vals.Length < 1)
			{
				return false;
			}

			foreach (int v0 in vals)
			{
				// Widened to long so the same bounds check as the long[] overload applies.
				long v = (long) v0;
				if (v < 0 || v > 255)
				{
					return false;
				}
			}

			return true;
		}

		#endregion ValidRgbRange

		#region HaveColors

		public static bool HaveRGBString(string val, out Color color)
		{
			color = Color.White;

			try
			{
				// Strings shorter than ten characters are rejected before UtilMisc.DecomposeTriple
				// is asked to split out a tag and three integers.
				if (val == null || val.Length < _min_rgb_chars)
				{
					return false;
				}

				int r = -1, g = -1, b = -1;
				string tag = "";

				if (! UtilMisc.DecomposeTriple(val, out tag, out r, out g, out b))
				{
					return false;
				}

				// Compares the first three characters of the tag with "rgb", ignoring case, so
				// "RGB" and "Rgb" are both accepted.
				if (0 != string.Compare(_rgb, 0, tag, 0, 3, true))
				{
					return false;
				}
				if (! ValidRGBRange(r, g, b))
				{
					return false;
				}

				color = Color.FromArgb(r, g, b);
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}
		
		/// <summary>
		/// Use ARGB order to describe dec colors.  (Hint:  ARGB looks like BGRA on little endian machines!).
		/// </summary>
		/// <remarks>
		/// Don't use this function to set dec fg or bg colors on fonts (it's
		/// too easy to accidentally pass all zeros for alpha, which causes no colors to paint).
		/// Instead, use HaveRpxCommonColor() to pick up fgcolor and bgcolor, which substitute if 
		/// if you pass in something that doesn't yield colors in this fxn.
		/// </remarks>
		public static bool HaveDecimalColor(string val, out Color color)
		{
			// color is set even on failure, so callers always receive White unless true is
			// returned.
			color = Color.White;

			try
			{
				if (val == null)
				{
					return false;
				}
				val = val.Trim();

				if (val == null || val.Length < 1)
				{
					return false;
				}

				// A negative result from StringToPositiveLong means the text was not a usable
				// non-negative number.
				long l = UtilMisc.StringToPositiveLong(val);
				if (l < 0)
				{
					return false;
				}

				// Least significant byte first
				long[] argb = new long[4];
				// Alpha starts at 255 and is only overwritten if the value reaches a fourth byte.
				// Example: "16777215" gives bytes 255,255,255, the loop stops once l hits 0, and
				// the result is opaque white. "0" gives an opaque black.
				argb[3] = 0xFF;

				for (int i = 0; i < 4; i++)
				{
					// Byte i of the value goes into argb[i], lowest byte first. The loop stops as
					// soon as no higher bytes remain and runs at most four times.
					argb[i] = (l % _long_256);
					l = l / _long_256;
					
					if (l == 0)
					{
						break;
					}
				}
				if (! ValidARGBRange(argb))
				{
					return false;
				}

				// argb is indexed from the lowest byte, so index 3 is alpha and index 0 is blue.
				int al = (int) argb[3];
				int r = (int) argb[2];
				int g = (int) argb[1];
				int b = (int) argb[0];

				// Alpha can only be zero here when the value reached a fourth byte whose low eight
				// bits are zero. Such a colour paints nothing, which is why a warning is logged.
				if (al == 0)
				{
					Diag.LogWarning("HaveDecimalColor():  Alpha component is zero, did you really want that?");
				}

				color = Color.FromArgb(al, r, g, b);
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public static bool HaveHexColor(string val, out Color color)
		{
			color = Color.White;

			try
			{
				if (val == null)
				{
					return false;
				}

				val = val.Trim();
				if (val == null || val.Length < _minhexcolor)
				{
					return false;
				}

				// Only text that starts with '#' is parsed; the rest after the '#' goes to
				// UtilMisc.StrHexToARGB.
				if (val[0] != '#')
				{
					return false;
				}

				val = val.Substring(1);
				if (val == null || val.Length < 1)
				{
					return false;
				}

				int al = -1, r = -1, g = -1, b = -1;
				if (! UtilMisc.StrHexToARGB(val, out al, out r, out g, out b))
				{
					return false;
				}

				// The zero-alpha warning is logged before the range check, so it can appear even
				// when the colour is then rejected.
				if (al == 0)
				{
					Diag.LogWarning("HaveHexColor():  Alpha component is zero, did you really want that?");
				}
					
				if (! ValidARGBRange(al, r, g, b))
				{
					return false;
				}

				color = Color.FromArgb(al, r, g, b);
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// These magic values are hard coded from rpx generated c# code. 
		/// </summary>
		/// <param name="val"></param>
		/// <param name="color"></param>
		/// <returns></returns>
		public static bool HaveRpxCommonColor(string val, out Color color)
		{
			color = Color.White;

			if (val == null)
			{
				return false;
			}
			// The match is exact, with no trimming; StringToColor trims before calling this.
			switch (val)
			{
                // Returns the named Color.White or Color.Black rather than the unnamed ARGB value
                // that HaveDecimalColor would produce for the same text.
                case _dec_rgb_white:
					color = Color.White;
					return true;
				case _dec_rgb_black:
					color = Color.Black;
					return true;
			}

			return false;
		}

		/// <summary>
		/// Tries each parser in a fixed order and the first that succeeds wins. The order is rpx
		/// constants, decimal, '#' hex, rgb triple, KnownColor name, then Infragistics SystemColor
		/// name. A name that is both a KnownColor and an Infragistics SystemColor therefore
		/// resolves as the KnownColor. Any failure falls back to Color.White.
		/// </summary>
		public static Color StringToColor(string val)
		{
			try
			{
				Color c = Color.White;

				if (val != null)
				{
					val = val.Trim();

					if (val != null && val.Length >= 1)
					{
						if (HaveRpxCommonColor(val, out c))
						{
							return c;
						}
						if (HaveDecimalColor(val, out c))
						{
							return c;
						}
						if (HaveHexColor(val, out c))
						{
							return c;
						}
						if (HaveRGBString(val, out c))
						{
							return c;
						}
						if (HaveKnownColor(val, out c))
						{
							return c;
						}
						if (HaveSystemColor(val, out c))
						{
							return c;
						}
					}
				}

				Diag.LogWarning("Could not determine color: " + val + ", returning Color.White");
				return Color.White;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return Color.White;
			}
		}

		public static bool HaveSystemColor(string val, out Color color)
		{
			color = Color.White;

			try
			{
				if (val == null || val.Length < 1)
				{
					return false;
				}

                // Enum.IsDefined matches member names exactly, including case, so it guards
                // Enum.Parse from throwing on unknown text.
                if (!Enum.IsDefined(typeof(Infragistics.Win.SystemColor), val))
				{
					return false;
				}

                Infragistics.Win.SystemColor sc = (Infragistics.Win.SystemColor)
					Enum.Parse(typeof(Infragistics.Win.SystemColor), val);
				// UtilColor converts the Infragistics enum value into a System.Drawing.Color.
				color = UtilColor.FromSystemColor(sc);
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public static bool HaveKnownColor(string val, out Color color)
		{
			color = Color.White;

			try
			{
				if (val == null || val.Length < 1)
				{
					return false;
				}

				// Exact, case-sensitive name check against System.Drawing.KnownColor before
				// parsing.
				if (!Enum.IsDefined(typeof(KnownColor), val))
				{
					return false;
				}

				KnownColor kc = (KnownColor) Enum.Parse(typeof(KnownColor), val);
				color = Color.FromKnownColor(kc);
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public static Color StringToKnownColor(string val)
		{
			try
			{
				// A null val makes Enum.IsDefined throw; the catch below then returns white.
				if (! Enum.IsDefined(typeof(KnownColor), val))
				{
					Diag.LogWarning("Unknown color " + val + ", returning white");
					return Color.White;
				}

				KnownColor kc = (KnownColor) Enum.Parse(typeof(KnownColor), val);
				Color c = Color.FromKnownColor(kc);
				return c;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return Color.White;
			}
		}
		
		/// <summary>
		/// Assumes settings contains a comma separated list of color keys
		/// in the order text_color, bg_color.  Examples: blue,white; black,green
		/// </summary>
		public static void SettingsKeyToColorPair(Settings settings, string colorkey, out Color text, out Color bg)
		{
			// Defaults of black text on white are kept when settings is null, the key is missing
			// or parsing fails.
			text = Color.Black;
			bg = Color.White;

			try
			{
				if (settings == null)
				{
					return;
				}
				string colors = settings.Get(colorkey);
				if (colors == null || colors.Length < 1)
				{
					return;
				}

				StringToColorPair(colors, out text, out bg);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Input string must be in the format text_color, bg_color 
		/// </summary>
		public static bool StringToColorPair(string s, out Color text, out Color bg)
		{
			text = Color.Black;
			bg = Color.White;

			// Tokens after the second are ignored.
			string[] status_colors = UtilMisc.TrimAndSplitComma(s);
			if (status_colors == null)
			{
				return false;
			}

            int len = status_colors.Length;

			if (len < 1)
			{
				return false;
			}
			// Each colour name must match a KnownColor member exactly; anything else becomes white
			// through StringToKnownColor.
			text = StringToKnownColor(status_colors[0]);

			// With a single token the text colour is already set but false is returned and bg
			// stays white.
			if (len < 2)
			{
				return false;
			}
			bg = StringToKnownColor(status_colors[1]);

			return true;
		}

		#endregion HaveColors

		#endregion Colors
		
		#region  String To Enum

		public static System.Windows.Forms.AnchorStyles StringToAnchor(string val)
		{
			// Every token that names an AnchorStyles member is OR'd in and unknown tokens are
			// skipped. Example: "Top, Left" gives Top|Left, and text with no valid names gives 0,
			// which is AnchorStyles.None.
			AnchorStyles ans = (AnchorStyles) 0;

			string[] anchors = UtilMisc.RemoveWSandSplitComma(val);

			foreach (string option in anchors)
			{
				if (Enum.IsDefined(typeof (AnchorStyles), option))
				{
					AnchorStyles ent = (AnchorStyles)
						Enum.Parse(typeof (AnchorStyles), option);
					ans |= ent;
				}
			}

			return ans;
		}

		public static System.Windows.Forms.DockStyle StringToDock(string val)
		{
			// Same scan as StringToAnchor. One valid name yields that DockStyle, and no valid
			// names yields 0, which is DockStyle.None.
			DockStyle ds = (DockStyle) 0;

			string[] docky = UtilMisc.RemoveWSandSplitComma(val);

			foreach (string option in docky)
			{
				if (Enum.IsDefined(typeof (DockStyle), option))
				{
					DockStyle ent = (DockStyle)
						Enum.Parse(typeof (DockStyle), option);
					ds |= ent;
				}
			}

			return ds;
		}

		#endregion  String to enum

		#region Fonts

		public static System.Drawing.FontStyle StringToFontStyle(string val)
		{
			// '|' is the default separator so that the style part can sit inside a comma-separated
			// font string.
			return StringToFontStyle(val, '|');
		}

		public static System.Drawing.FontStyle StringToFontStyle(string val, char sep)
		{
			// FontStyle is a flags enum: "Bold|Italic" ORs 1 and 2 into 3. Names that are not
			// members are skipped, so no valid names gives Regular (0).
			FontStyle ans = (FontStyle) 0;

			string[] styles = UtilMisc.TrimAndSplit(val, sep);

			foreach (string option in styles)
			{
				if (Enum.IsDefined(typeof (FontStyle), option))
				{
					FontStyle ent = (FontStyle)
						Enum.Parse(typeof (FontStyle), option);
					ans |= ent;
				}
			}

			return ans;
		}
		
		public static Font StringToFont(string fam, string strsize)
		{
            // float.Parse uses the current culture and throws on bad text. Only the single-string
            // overloads catch that exception.
            float size = float.Parse(strsize);

            return new Font(fam, size);
		}

		public static Font StringToFont(string fam, string strsize, string style, char sep)
		{
			float size = Single.Parse(strsize);
			FontStyle fs = StringToFontStyle(style, sep);
			return new Font(fam, size, fs);
		}

		public static Font StringToFont(string val)
		{
			return StringToFont(val, '|');
		}

		public static Font StringToFont(string val, char fontstylesep)
		{
			if (val == null || val.Length < 1)
			{
				return null;
			}
			// The expected form is "family, size, style". Example: "Arial, 9, Bold|Italic" splits
			// on commas into three tokens, and the '|' list stays whole for StringToFontStyle.
			string[] toks = UtilMisc.TrimAndSplitComma(val);
			if (toks == null || toks.Length < 1)
			{
				return null;
			}

			try
			{
				if (toks.Length >= 3)
				{
					// family, size, style
					return StringToFont(toks[0], toks[1], toks[2], fontstylesep);
				}
				if (toks.Length >= 2)
				{
					// family, size
					return StringToFont(toks[0], toks[1]);
				}
				// A family with no size gets the size of Control.DefaultFont.
				if (toks.Length >= 1)
				{
					// family
					return new Font(toks[0], Control.DefaultFont.Size);
				}
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}

			return null;
		}

		#endregion Fonts

		/// <summary>
		/// Integer division rounds down: Rectangle(10,20,5,7) gives the point (12,23).
		/// </summary>
		public static Point CenterRect(Rectangle r)
		{
			Point p = new Point(r.Left, r.Top);
			p.X += r.Width / 2;
			p.Y += r.Height / 2;
			return p;
		}

		/// <summary>
		/// Returns the top-left corner that centres child inside parent, in parent's coordinate
		/// space. Parent (0,0,100,50) and a 20x10 child give (40,20).
		/// </summary>
		public static Point CenterRect(Rectangle parent, Rectangle child)
		{
			Point p = CenterRect(parent);
			p.X -= child.Width / 2;
			p.Y -= child.Height / 2;

			return p;
		}

		#region Contains, ErrorBeep

		public static bool Contains(Point pos,
			int rectX, int rectY, int rectWidth, int rectHeight)
		{
			// Rectangle.Contains treats the right and bottom edges as outside.
			Rectangle r = new Rectangle(rectX, rectY, rectWidth, rectHeight);
			return r.Contains(pos);
		}

		public static void ErrorBeep()
		{
		}

		#endregion Contains, ErrorBeep

		#region IONS

		public static Point StringToPoint(string val)
		{
			Point fail;
			fail = new Point();

			// Exactly two integers are required; any other count, or a failed parse, returns
			// (0,0).
			int[] p = UtilMisc.IntCommaStringToArr(val);
			if (p == null)
			{
				return fail;
			}
			if (p.Length != 2)
			{
				return fail;
			}

			fail.X = p[0];		// x top
			fail.Y = p[1];

			return fail;
		}

		public static Size StringToSize(string val)
		{
			Size fail = Size.Empty;

			int[] p = UtilMisc.IntCommaStringToArr(val);
			if (p == null)
			{
				return fail;
			}
			if (p.Length != 2)
			{
				return fail;
			}

			// Width then Height, in StringToPoint's x,y order, so "10,20" gives Width 10, Height 20.
			fail.Width = p[0];
			fail.Height = p[1];

			return fail;
		}

		#endregion IONS

		#region Mouse2

		public static void MouseTo(Point p)
		{
			// The point is in screen coordinates.
			Cursor.Position = p;
		}

		public static void AnimatedMouseTo(Point target)
		{
			Point source = Cursor.Position;
			AnimatedMouseTo(source, target, AniMouseSteps);
		}

		/// <summary>
		/// Builds Steps+1 points from source to target, then lets a timer move the cursor along
		/// them one point per tick. With steps of 1 or less the cursor jumps straight to the
		/// target.
		/// </summary>
		public static void AnimatedMouseTo(Point source, Point target, int steps)
		{
			if (source == target)
			{
				return;
			}

			if (steps <= 1)
			{
				UtilUI.MouseTo(target);
				return;
			}

			// cursor_pos
			double sx = Convert.ToDouble(source.X);
			double sy = Convert.ToDouble(source.Y);
			double tx = Convert.ToDouble(target.X);
			double ty = Convert.ToDouble(target.Y);

			// y = mx + b
			double m_xs = tx - sx;
			// These are the total deltas for the straight line. Point i lies at the fraction
			// i/steps along it.
			double m_ys = ty - sy;

			ArrayList points = new ArrayList();
			points.Add(source);

			for (int i = 1; i < steps; i++)
			{
				Point pt = new Point();
				// Example: steps 10 from (0,0) to (100,50) gives i=3, fraction 0.3 and the point
				// (30,15). Convert.ToInt32 rounds halves to the nearest even integer.
				double fr = (double) i / (double) steps;		// fraction
				double x = (m_xs * fr) + sx;
				double y = (m_ys * fr) + sy;


				pt.X = Convert.ToInt32(x);
				pt.Y = Convert.ToInt32(y);

				points.Add(pt);
			}

			// The target is added exactly rather than computed, so rounding cannot leave the
			// cursor short of it.
			points.Add(target);

			UtilUI.MouseTimerState state = new MouseTimerState(steps, points);
			TimerCallback timer = new TimerCallback(MouseTimerStatus);
			// A due time of 0 fires the first tick at once; the callbacks then run on thread-pool
			// threads every 10 ms.
			System.Threading.Timer stateTimer = new System.Threading.Timer(timer, state, 0, AniMouseMilliSecStep);

			// Without this line, the timer could be 
			// garbage collected before it's finished!
			state.TheTimer = stateTimer;
		}

		/// <summary>
		/// Timer callback. Counter is incremented before use, so the first tick moves to List[1],
		/// because the cursor already sits at List[0]. Ticks 1..Steps walk to the target in
		/// List[Steps]. Tick Steps+1 disposes the timer.
		/// </summary>
		public static void MouseTimerStatus(Object state)
		{
			MouseTimerState mouseState = (MouseTimerState) state;
			mouseState.Counter++;

			if (mouseState.Counter > mouseState.Steps)
			{
				mouseState.TheTimer.Dispose();
				return;
			}
			// A list built by AnimatedMouseTo has Steps+1 entries, so the index is always in range
			// here. A list of any other size stops the timer instead.
			if (mouseState.Counter < mouseState.List.Count
				&& mouseState.Counter >= 0)
			{
				Point next = (Point) mouseState.List[mouseState.Counter];
				MouseTo(next);
			}
			else
			{
				Diag.LogLine("Check MouseTimerStatus fxn, recovering");
				mouseState.TheTimer.Dispose();
			}
		}

		#endregion Mouse2

		#region Partner

		public static void MouseToCtrl(Control c)
		{
			try
			{
				if (c == null)
				{
					return;
				}
				if (c.Parent == null)
				{
					return;
				}
				if (! c.Visible)
				{
					return;
				}

				// Bounds is in the parent's client coordinates, so the parent converts the centre
				// to screen coordinates; that is why a control without a parent is skipped.
				Point p = UtilUI.CenterRect(c.Bounds);
				Point screen = c.Parent.PointToScreen(p);
				UtilUI.AnimatedMouseTo(screen);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void MouseToTBButton(ToolBar tb, ToolBarButton tbb)
		{
			try
			{
				if (tbb == null)
				{
					return;
				}
				if (! tbb.Visible)
				{
					return;
				}

				// A button's Rectangle is relative to its toolbar, so the toolbar does the
				// conversion to screen coordinates.
				Point p = UtilUI.CenterRect(tbb.Rectangle);
				Point screen = tb.PointToScreen(p);
				UtilUI.AnimatedMouseTo(screen);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#endregion Partner

		#region Form update support bee-bee pw arg

		public static LinkLabel AddInvisibleLabel(Control c)
		{
			try
			{
				LinkLabel l = MakeInvisibleLabel();
				c.Controls.Add(l);
				return l;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static LinkLabel MakeInvisibleLabel()
		{
			try
			{
				// The label is hidden and placed far off-screen at 10x10 so it never shows. As a
				// LinkLabel it can still take focus once it is made visible.
				LinkLabel l = new LinkLabel();
				l.Text = ".";
				l.Visible = false;
				l.SetBounds(-500, -500, _min_rgb_chars, _min_rgb_chars);
				return l;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		#endregion Form update support bee-bee pw arg

		#region Setting tool bar images

		/// <summary>
		/// The image loaders need a root, a toolbar and a non-null root.Culture to resolve resource
		/// names.
		/// </summary>
		private static bool AddToolBarImagesValidArgs(
			AppRoot root, ToolBar tb)
		{
			if (root == null)
			{
				return false;
			}
			if (tb == null)
			{
				return false;
			}
			
			CultureBase c = root.Culture;
			if (c == null)
			{
				return false;
			}

			return true;
		}

		public static void AddToolBarImagesFromResImg(AppRoot root, ToolBarEx tb)
		{
			// The default transparent colour is RGB 192,192,192.
			AddToolBarImagesFromResImg(root, tb, Color.FromArgb(0xC0, 0xC0, 0xC0));
		}

		public static void AddToolBarImagesFromResImg(AppRoot root, 
			ToolBarEx tb, Color transparent)
		{
			try
			{
				if (! AddToolBarImagesValidArgs(root, tb))
				{
					return;
				}
				// Reuses the toolbar's existing ImageList when there is one. TransparentColor is
				// set on the whole list, so it also affects images already in it.
				ImageList il = UtilUI.CreateImageList(tb, transparent);
				UtilUI.AddToolBarImagesFromResImg(root.Culture, tb.Buttons, il);
			}
			catch (Exception ex)
			{
                Diag.LogException(ex);
			}
		}

		public static void AddToolBarImagesFromTag(AppRoot root, ToolBar tb)
		{
			UtilUI.AddToolBarImagesFromTag(root, tb, ArtFactory.DefaultTransparent());
		}

		public static ImageList CreateImageList(ToolBar tb, Color transparent)
		{
			try
			{
				if (tb.ImageList == null)
				{
					tb.ImageList = new ImageList();
				}
				ImageList il = tb.ImageList;
				il.TransparentColor = transparent;
				return il;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static void AddToolBarImagesFromTag(AppRoot root,
			ToolBar tb, Color transparent)
		{
			if (! AddToolBarImagesValidArgs(root, tb))
			{
				return;
			}

			ImageList il = UtilUI.CreateImageList(tb, transparent);
			UtilUI.AddToolBarImagesFromTag(root.Culture, tb.Buttons, il);
		}

		/// <summary>
		/// Each button's Tag is cast to string and used as a resource key. Empty or null tags are
		/// skipped, and a non-string Tag throws InvalidCastException.
		/// </summary>
		public static void AddToolBarImagesFromTag(CultureBase c,
			ToolBar.ToolBarButtonCollection tbc, ImageList il)
		{
			foreach (ToolBarButton b in tbc)
			{
                string resimg = (string)b.Tag;
				if (resimg != null && resimg.Length >= 1)
				{
					AddImage(c, il, b, resimg);
				}
			}
		}
		
		public static void AddToolBarImagesFromResImg(CultureBase c,
			ToolBar.ToolBarButtonCollection tbc, ImageList il)
		{
			// Every button is cast to ToolBarButtonEx, so a plain button throws and the calling
			// overload logs the exception. Buttons without _ROUTER or _INFO are skipped.
			foreach (ToolBarButtonEx b in tbc)
			{
                if (b._ROUTER != null && b._ROUTER._INFO != null)
				{
					string resimg = b._ROUTER._INFO.ResImg;
                    AddImage(c, il, (ToolBarButton) b, resimg);
				}
			}
		}

		#region c) Helpers

		public static void AddImage(CultureBase c,
			ImageList il, ToolBarButton b, string resimg)
		{
			// If the resource is missing the button keeps its current ImageIndex.
			Image img = (Image) c.GetObj(resimg);
			if (img == null)
			{
				return;
			}

			AddImage(il, b, img);
		}

		public static void AddImage(ImageList il, ToolBarButton b, 
			Image bmp)
		{
			il.Images.Add(bmp);
			// Images are appended, never replaced. Example: after the fourth image is added the
			// count is 4 and the button's index is 3.
			b.ImageIndex = il.Images.Count - 1;
		}

		#endregion Helpers

		#endregion Setting tool bar images

		public static Rectangle StringToRect_TLWH(string val)
		{
			// Expects "x,y,width,height", for example "10,20,300,200". Any other count or a failed
			// parse gives Rectangle.Empty.
			int[] a = UtilMisc.IntCommaStringToArr(val);
			if (a == null)
			{
				return Rectangle.Empty;
			}
			if (a.Length != 4)
			{
				return Rectangle.Empty;
			}

			// top left width height
			Rectangle r = new Rectangle(a[0], a[1], a[2], a[3]);
			return r;
		}

		/// <summary>
		/// Returns the command's Param unchanged, or null when it is empty; the text is not checked
		/// to be a GUID.
		/// </summary>
		public static string GUIDfromCommandParam(CmdEventArgs cmd)
		{
			if (cmd == null)
			{
				return null;
			}
			string val = cmd.Param;
			if (val == null || val.Length < 1)
			{
				return null;
			}
			return val;
		}

		#region  DockEntry Mgmt

		#region AddAndSplit() 2x overloaded

		public static PanelEx AddAndSplit(Control add, Control parent, bool enablesplitter)
		{
			try
			{
				// The splitter is docked to the same side as the control it separates.
				Splitter s = UtilUI.MakeStdSplitter(add.Dock, enablesplitter);
				return AddAndSplit(add, parent, s);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static PanelEx AddAndSplit(Control add, Control parent, Splitter s)
		{
			try
			{
				// Docking is laid out from the back of the z-order. Adding the fill panel, then
				// the splitter, then add, with add sent to the back, lets add take its edge first
				// and the splitter sit beside it. The returned Fill panel then gets the remaining
				// space for the caller to fill.
				PanelEx child = new PanelEx();
				child.Dock = DockStyle.Fill;
				parent.Controls.Add(child);
				parent.Controls.Add(s);
				parent.Controls.Add(add);
				// a control already attached to parent stays where it was under Mono
				add.SendToBack();

				return child;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static void AddAndSplit(DockEntry de, bool enablesplitter)
		{
			try
			{
				if (de.PANELTOP == null)
				{
					return;
				}
				if (de.DOCKABLE == null)
				{
					return;
				}
				// Forced to the top edge, so the splitter also docks Top and PANELBOTTOM receives
				// the area below it.
				de.DOCKABLE.Ctrl.Dock = DockStyle.Top;
                Splitter s = UtilUI.MakeStdSplitter(de.DOCKABLE.Ctrl.Dock, enablesplitter);
				s.Visible = true;
				de.SPLITTER = s;
				de.SPLITTER.BackColor = SystemColors.ControlDark;

				de.PANELBOTTOM = UtilUI.AddAndSplit(de.DOCKABLE.Ctrl, de.PANELTOP, s);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void AddAndSplit(DockEntry e)
		{
			AddAndSplit(e, true);
		}

		#endregion AddAndSplit() 2x overloaded

		public static Splitter MakeStdSplitter(DockStyle ds, bool enablesplitter)
		{
			Splitter s = new Splitter();
			// DockStyle.None (0) leaves the Splitter's default dock unchanged.
			if (ds != 0)
			{
				s.Dock = ds;
			}
			// Neither the docked control nor the remaining area can be dragged below 50 pixels.
			s.MinExtra = DockTopRegion;
			s.MinSize = DockTopRegion;

			s.Enabled = enablesplitter;

			return s;
		}

		#endregion  DockEntry Mgmt

		/// <summary>
		/// Returns c if it has focus. Otherwise it checks each direct child for focus, then
		/// descends into the first child that contains focus. It returns null when focus is not
		/// inside c.
		/// </summary>
		public static Control FindFirstFocus(Control c)
		{
			if (c.Focused)
			{
				return c;
			}

			if (c.ContainsFocus)
			{
				foreach (Control ch0 in c.Controls)
				{
					if (ch0.Focused)
					{
						return ch0;
					}
				}
				foreach (Control ch1 in c.Controls)
				{
					if (ch1.ContainsFocus)
					{
						return FindFirstFocus(ch1);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Sets an invisible label visible so that if consequence of the quirk
		/// is demonstrated (when the |Root|.Winapp closes), the invisible
		/// label owns the focus and eats the noise.
		/// </summary>
		/// <remarks>MSDN reports the problem:  if the AppFrm has focus,
		/// say, and the root app is closed (form closed!), the AppFrm
		/// effectively focus searches through its controls to find a suitable
		/// substitute.  We took care upstream to losing focus upon Close()'ing
		/// our special forms ("comboboxes in non-edit mode"), so such forms dodge
		/// the search.
		/// </remarks>
		/// <param name="root"></param>
		/// <returns>For post-cleanup function as an argument, giving the Label that is put to
		/// use.  The ActiveControl property of the AppFrm is also set to the label
		/// for convenience, but may be modified by the caller.</returns>
		public static LinkLabel WorkaroundFormsCloseBug_Pre(AppRoot root)
		{
			if (root == null)
			{
				return null;
			}

			// The label is made visible before becoming ActiveControl because WinForms will not
			// activate an invisible control. Its off-screen bounds still keep it out of view.
			LinkLabel l = UtilUI.AddInvisibleLabel(root.Winapp);
			l.Visible = true;
			root.Winapp.ActiveControl = l;

			return l;
		}

		public static void WorkaroundFormsCloseBug_Post(System.Windows.Forms.Label b)
		{
			if (b == null)
			{
				return;
			}
			// Disposing a control also removes it from its parent's Controls.
			b.Dispose();
		}
		
		#region VSSplitter Docking Helper

		/// <summary>
		/// Performs "docking"-style point determination... here is how it works:
		/// there are three selection regions:  
		/// 1) VSSplitter top - MainFrm view pane
		/// 2) VSSplitter center - MainFrm view pane
		/// 3) VSSplitter bottom - MainFrm view pane
		/// </summary>
		public static DockRegion GetDockingRegion(Rectangle b, Point point)
		{
			int x = point.X;
			int y = point.Y;

			// A point outside b is "outside", while a point inside but in a dead band is "none";
			// callers can tell the two apart.
			if (! b.Contains(point))
			{
				return DockRegion.outside;
			}

			// ok that's the easy check... now "inside the main viewpane splitter" 
			// has to be diced up into its regions
			if (b.Width < DockRegionBuf * 2)
			{
				return DockRegion.none;
			}

			if ((y < b.Top + DockRegionBuf) 
				|| (y > b.Bottom - DockRegionBuf))
			{
				// off by splitter width

				// maybe we could encroach a few pixels and still
				// find inside the regions, but sadly this is not
				// going to work out: the most-likely case for misses
				// is near the end of a drag and releasing the button
				// over a hole... and *you can't actually* drop a 32x32 DE
				// into 1 x 10 foot hole, so we say it's a miss, no encroachment
				// allowed
				return DockRegion.none;
			}

			if ((x < b.Left + DockRegionBuf)
				|| (x > b.Right - DockRegionBuf))
			{
				// off by the left/right sides
				return DockRegion.none;
			}

			// ok now we can gets some results
			DockRegion answer = DockRegion.none;

			// Example: b=(0,0,200,300). y=30 is top, y=280 is bottom (over 250), y=150 is center,
			// and y=5 already fell into the edge band. A y of exactly 50 or 250 fails every test
			// and stays none. If b is under 100 pixels tall, a point can be both top and bottom.
			if (y < b.Top + DockTopRegion)
			{
				answer |= DockRegion.top;
			}
			if (y > b.Bottom - DockBottomRegion)
			{
				answer |= DockRegion.bottom;
			}

			if (y > b.Top + DockTopRegion 
				&& y < b.Bottom - DockBottomRegion)
			{
				answer |= DockRegion.center;
			}

			return answer;
		}

		#endregion VSSplitter Docking Helper

		#region DoStatus() for CBUI-model data

		public static void DoStatus(AppRoot root, string reskey)
		{
			try
			{
				if (root == null)
				{
					return;
				}
				// reskey is a resource key. A missing or empty string means no status event is
				// fired.
				string msg = root.ResStr(reskey);
				if (msg == null || msg.Length < 1)
				{
					return;
				}

				// Sends the text as an "ft_status" command through the view manager's event hub,
				// addressed to the view pane.
				CmdEventArgs s = CmdEventArgs.Create(
					root.Winapp.ViewMgr.ViewPaneInfo, 
					"ft_status", msg);
				root.Winapp.ViewMgr.Events.FireEvent(s);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#endregion DoStatus() for CBUI-model data

		public static void CheckedMenuList(IRoutedUI cm, AppRoot root, Item item_listsource,
			Hash hash_itemlist, EventHandler clickhandler)
		{
			try
			{
				if (cm == null)
				{
					return;
				}
				if (root == null)
				{
					return;
				}
				if (hash_itemlist == null)
				{
					return;
				}
				if (clickhandler == null)
				{
					return;
				}

				SchemaDisp sd = root.Winapp.ViewMgr.SchemaDisp;
				if (sd == null)
				{
					return;
				}
				IDataStore user_items = root.Winapp.ViewMgr.UserItems;
				if (user_items == null)
				{
					return;
				}

				// sundry "downstream-caller-induced-problem" hardening
				SortedList sorted = new SortedList(hash_itemlist.AsDictionary());

				IDictionaryEnumerator ide = sorted.GetEnumerator();

                if (ide == null)
                {
                    return;
                }

				while (ide.MoveNext())
				{
					string guid = (string) ide.Key;
					string usage = (string) ide.Value;
					// Only the exact string "True" checks the item; any other value leaves it
					// unchecked.
					bool bUsage = bool.TrueString.Equals(usage);

					Item i = user_items.GetItem(guid);
					if (i != null && i.DisplayableHint)
					{
						string disp = i.Display(root, sd);
						// only an issue if a usage code gets into db
						// ok also may be an issue if property changes
						// later on in a maintenance window, how do we
						// realize if we "saw" it or not?
						// --- Decision ---
						// ignore unknown and unlisted keys (don't disp)
						if (disp != null && disp.Length >= 1)
						{
							MenuItemEx meu = new MenuItemEx();
							meu.Text =  disp;
							meu.Click += new EventHandler(clickhandler);
							meu.Checked = bUsage;

							// The click handler gets both the list's source item and the chosen
							// item through Tag, in that order.
							Item[] argis = new Item[2];
							argis[0] = item_listsource;
							argis[1] = i;
							meu.Tag = argis;
							cm.AddSubItem(meu);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#region ListBoxDrawItem

		public static System.Drawing.Brush BrushFromDrawItemEventArgs(DrawItemEventArgs dea)
		{
			// State is a flags value, so only a pure Disabled or Grayed state gets gray text.
			// Combinations such as Selected|Focus fall to the default branch and are decided by
			// the background colour's name.
			switch (dea.State)
			{
                case DrawItemState.Disabled:
					return Brushes.Gray;
				case DrawItemState.Grayed:
					return Brushes.Gray;
				default:
					switch (dea.BackColor.Name)
					{
                        case "Window":
							return Brushes.Black;
						case "Highlight":
							return SystemBrushes.HighlightText;
						default:
							return Brushes.Black;
					}
			}
		}

		/// <summary>
		/// Draws string to graphics context returned when you call
		/// dea.Graphics.  Typical usage is to set List.DrawMode = Normal
		/// and implement an event handler and point it to this method.
		/// </summary>
		public static void ListBoxDrawItem(DrawItemEventArgs dea, string disp)
		{
			try
			{
				if (dea == null)
				{
					return;
				}

				// The background and focus rectangle are drawn before the text check, so an empty
				// item still shows selection and focus.
				dea.DrawBackground();

				dea.DrawFocusRectangle();

				if (disp == null || disp.Length < 1)
				{
					return;
				}

				Graphics g = dea.Graphics;
				if (g == null)
				{
					return;
				}

				g.DrawString(disp, 
					ArtFactory.SmallFont, 
					UtilUI.BrushFromDrawItemEventArgs(dea), 
					dea.Bounds, 
					ArtFactory.NearStringFormat);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#endregion ListBoxDrawItem

		#region MouseLeftClick()

		public static void MouseLeftClick(Point screen)
		{
			try
			{
				int ex = screen.X;
				int ey = screen.Y;

				// The down event is sent before the up event so the target receives one complete
				// left click.
				MouseEventFlags flags = 
					MouseEventFlags.MOUSEEVENTF_LEFTDOWN | MouseEventFlags.MOUSEEVENTF_ABSOLUTE;
				User32.mouse_event((int) flags, ex, ey, 0, 0);

				MouseEventFlags flags1 = 
					MouseEventFlags.MOUSEEVENTF_LEFTUP | MouseEventFlags.MOUSEEVENTF_ABSOLUTE;
				User32.mouse_event((int) flags1, ex, ey, 0, 0);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#endregion MouseLeftClick()

		public static GraphicsUnit StringToGraphicsUnit(string s)
		{
			try
			{
				if (s != null)
				{
					s = s.Trim();
					// The match ignores case and surrounding spaces, so " PX " gives Pixel. Null
					// or unknown text gives GraphicsUnit.Display.
					s = s.ToLower();

					switch (s)
					{
						case "pt":
							return GraphicsUnit.Point;
						case "px":
							return GraphicsUnit.Pixel;
						case "mm":
							return GraphicsUnit.Millimeter;
						case "in":
							return GraphicsUnit.Inch;
					}
				}

				return GraphicsUnit.Display;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return GraphicsUnit.Display;
			}
		}

		public static MouseButtons HandleSwappedButtons(MouseButtons mb)
		{
			try
			{
				// Only a lone Left or Right value is swapped; Middle, None and combined values are
				// returned unchanged.
				bool swapped = SystemInformation.MouseButtonsSwapped;
				if (swapped)
				{
					if (mb == MouseButtons.Left)
					{
						mb = MouseButtons.Right;
					}
					else if (mb == MouseButtons.Right)
					{
						mb = MouseButtons.Left;
					}
				}

				return mb;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return mb;
			}
		}

		/// <summary>
		/// Makes something that UI designers would expect you to be able
		/// to drop any where in their app, whether or not they're using 
		/// this framework, and this "should" work.  At least with things
		/// in our framework that explicity "advertise" dropability.  And 
		/// doesn't show up if you do other stuff in the app, like when you 
		/// try to drop it in Notepad (it doesn't show up there)...
		/// </summary>
		public static DataObject MakeDropObj(string ddkey, string s)
		{
			try
			{
				// The cookie is stored as plain text. ValidDea reads it back with the same ddkey,
				// which is what ties a drag source to its drop targets.
				string cookie = UtilMisc.MakeDragCookie(ddkey, s);
				return new DataObject(DataFormats.Text, cookie);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static void SetupDragDrop(Control c, string ddkey, string s)
		{
			try
			{
				if (c == null)
				{
					return;
				}

				DataObject d = MakeDropObj(ddkey, s);
				// DoDragDrop blocks until the drop ends and only offers the Move effect.
				c.DoDragDrop(d, DragDropEffects.Move);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Use with DnD to drop-source, drop-target, for especially to choose
		/// only drop-*source*-desired effets... so if drag source says Left: Deny, 
		/// Right: Deny, then this function returns false and Close can be used.
		/// </summary>
		public static bool ValidDea(DragEventArgs dea, string ddkey, out string val)
		{
			val = null;
			try
			{
				if (dea == null)
				{
					return false;
				}
				if (ddkey == null || ddkey.Length < 1)
				{
					return false;
				}

				if (dea.Data == null)
				{
					return false;
				}
				if (! dea.Data.GetDataPresent(DataFormats.Text))
				{
					return false;
				}
				
				// The drop is accepted only when text is present and UtilMisc.GetDragCookieVal
				// pulls a non-empty value for ddkey out of it.
				string hot_cookie = dea.Data.GetData(DataFormats.Text) as string;
				if (hot_cookie == null || hot_cookie.Length < 1)
				{
					return false;
				}

				val = UtilMisc.GetDragCookieVal(hot_cookie, ddkey);
				if (val == null || val.Length < 1)
				{
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public static void EnableUpdate(IRoutedUI ui, IRoutedUITests tests)
		{
			try
			{
				if (ui == null)
				{
					return;
				}
				// A null tests makes this throw; the catch logs it and the enabled state stays as
				// it was.
				bool e = tests.Test(ui);
				ui.Enable(e);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#region Control Flashing To.. Attract User To ... Can't Yell at Them Because It Is Not DEFCON 5.

		public static void FlashAndMouseToControl(Control control)
		{
			try
			{
				if (control == null)
				{
					return;
				}
				// Both effects run on their own timers, so the flash and the cursor move happen
				// together.
				UtilUI.FlashControl(control);
				UtilUI.MouseToCtrl(control);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void FlashControl(Control control)
		{
			try
			{
				UtilUI.FlashControl(control, 
					SystemColors.ActiveCaptionText, 
					SystemColors.ActiveCaption);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void FlashControl(Control control, 
			Color flash_fc, Color flash_bc)
		{
			try
			{
				if (control == null)
				{
					return;
				}

				if (! control.Visible)
				{
					return;
				}

				// The control's current colours are captured now and restored on the odd ticks.
				UtilUI.FlashControlTimerState state = 
					new FlashControlTimerState(FlashControlSteps, control,
					flash_fc, flash_bc);
				TimerCallback timer = new TimerCallback(FlashControlTimerStatus);
				// Ticks run every 300 ms on thread-pool threads; FlashControlTimerStatus marshals
				// each one to the control's thread.
				System.Threading.Timer stateTimer = new System.Threading.Timer(timer, state, 0, 
					FlashControlMilliSecStep);

				// Without this line, the timer could be 
				// garbage collected before it's finished!
				state.TheTimer = stateTimer;
			}
			catch (Exception ex)
			{
                Diag.LogException(ex);
			}
		}

		#region InvertControl()

		public static void InvertControl(Control c)
		{
			try
			{
				if (c == null)
				{
					return;
				}

				int bc = c.BackColor.ToArgb();
				int fc = c.ForeColor.ToArgb();

				// XOR with 0xFFFFFF flips the three colour bytes and keeps alpha: opaque white
				// 0xFFFFFFFF becomes 0xFF000000, black. Applying it twice restores the colour.
				bc = bc ^ 0xFFFFFF;
				fc = fc ^ 0xFFFFFF;

				c.ForeColor = Color.FromArgb(fc);
				c.BackColor = Color.FromArgb(bc);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#endregion InvertControl()

		public static void FlashControlTimerStatus(Object state)
		{
			UtilUI.FlashControlTimerState ctrlstate = null;

			try
			{
				if (state == null)
				{
					return;
				}
				ctrlstate = state as FlashControlTimerState;
				if (ctrlstate == null)
				{
					return;
				}
				if (ctrlstate.Control != null && ctrlstate.Control.InvokeRequired)
				{
					// The callback reruns on the UI thread with the same state; there
					// InvokeRequired is false and the colour change goes ahead.
					ctrlstate.Control.BeginInvoke(new TimerCallback(FlashControlTimerStatus), new object[] { state });
					return;
				}

				if (ctrlstate.Control != null && ctrlstate.Control.Visible
					&& ctrlstate.Counter <= ctrlstate.Steps)
				{
					// With Steps 3, ticks 0 and 2 show the flash colours and ticks 1 and 3 restore
					// the originals. At Counter 4 the timer is disposed, so a flash lasts about
					// 1.2 s and ends on the original colours.
					if (ctrlstate.Counter % 2 == 0)
					{
						ctrlstate.Control.ForeColor = ctrlstate.Flash_fc;
						ctrlstate.Control.BackColor = ctrlstate.Flash_bc;
					}
					else
					{
						ctrlstate.Control.ForeColor = ctrlstate.Orig_fc;
						ctrlstate.Control.BackColor = ctrlstate.Orig_bc;
					}

					ctrlstate.Counter++;
				}
				else
				{
					// Reached after the last step, or once the control is gone or hidden; either
					// way the timer stops.
					ctrlstate.TheTimer.Dispose();
				}
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				if (ctrlstate == null)
				{
					return;
				}
				if (ctrlstate.TheTimer == null)
				{
					return;
				}
				// Disposing on an exception stops the timer from failing again every 300 ms.
				ctrlstate.TheTimer.Dispose();
			}
		}

		#endregion Control Flashing To.. Attract User To ... Can't Yell at Them Because It Is Not DEFCON 5.

		#region Grid/List/Chooser Image Retrievals

		/// <summary>
		/// Aux:  this adorns so-called known sizes (16x16, 32x32, Huge requires special work)
		/// aka shell size names onto the PNG resource you happen to be using...
		/// This is for grid lists but could have other uses...
		/// </summary>
		public static System.Drawing.Image GridListSmallImage(AppRoot root, string key)
		{
			try
			{
				return UtilUI.GridListImage(root, "16x16_", key);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static System.Drawing.Image GridListLargeImage(AppRoot root, string key)
		{
			try
			{
				return UtilUI.GridListImage(root, "32x32_", key);
			}
			catch (Exception ex)
			{
                Diag.LogException(ex);
				return null;
			}
		}

		public static System.Drawing.Image GridListHugeImage(AppRoot root, string key)
		{
			try
			{
				System.Drawing.Image ans = UtilUI.GridListImage(root, "128x128_", key);
				return ans;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static System.Drawing.Image GridListImage(AppRoot root, string sizekey, string key)
		{
			try
			{
				if (root == null)
				{
					return null;
				}
				if (root.Culture == null)
				{
					return null;
				}

				// Builds names such as "16x16_folder.png" from the size prefix and key. A resource
				// that is not an Image yields null because of the 'as' cast.
				string res = sizekey + key + ".png";
				System.Drawing.Image ans = root.Culture.GetObj(res) as System.Drawing.Image;

				return ans;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		#endregion Grid/List/Chooser Image Retrievals

		#region Grid graphics (DrawText)

		public static void DrawCenteredGridText(ref UIElementDrawParams drawParams,
			bool selected, string disp, Brush text, Brush bg, Font font)
		{
			try
			{
				if (text == null)
				{
					return;
				}
				if (bg == null)
				{
					return;
				}
				if (font == null)
				{
					return;
				}

				StringFormat fmt = ArtFactory.CenteredStringFormat;
				Rectangle r = drawParams.Element.Rect;
				// The whole element rectangle is filled with bg before the text is drawn centred
				// over it.
				drawParams.Graphics.FillRectangle(bg, r);
				drawParams.Graphics.DrawString(disp, font, text, r, fmt);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#endregion Grid graphics (DrawText)

		public static void SetLabelImg(AppRoot root, System.Windows.Forms.Label label, string resimg)
		{
			try
			{
				if (root == null)
				{
					return;
				}
				if (resimg == null || resimg.Length < 1)
				{
					return;
				}

				if (label == null)
				{
					return;
				}
				Bitmap img = root.Culture.GetObj(resimg) as Bitmap;
				if (img == null)
				{
					return;
				}

				// Pixels of the default transparent colour are made transparent on the bitmap
				// before it is assigned.
				img.MakeTransparent(ArtFactory.DefaultTransparent());
				// The image sits to the right of the text on labels; SetBtnImg uses the opposite
				// sides.
				label.ImageAlign = ContentAlignment.MiddleRight;
				label.TextAlign = ContentAlignment.MiddleLeft;
				label.Image = img;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void SetBtnImg(AppRoot root, System.Windows.Forms.Button b, string resimg)
		{
			try
			{
				if (root == null)
				{
					return;
				}
				if (resimg == null || resimg.Length < 1)
				{
					return;
				}

				if (b == null)
				{
					return;
				}
				Bitmap img = root.Culture.GetObj(resimg) as Bitmap;
				if (img == null)
				{
					return;
				}

				img.MakeTransparent(ArtFactory.DefaultTransparent());
				b.ImageAlign = ContentAlignment.MiddleLeft;
				b.TextAlign = ContentAlignment.MiddleRight;
				b.Image = img;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		#region FigureCellDisplayText() Helper

		public static string FigureCellDisplayText(AppRoot root 
			, IDataStore items, SchemaDisp sd
			, UltraGridCell cell)
		{
			try
			{
				if (root == null)
				{
					return "";
				}
				if (cell == null)
				{
					return "";
				}
				if (cell.Value == null)
				{
					return "";
				}
				string txt = cell.Value.ToString();
				if (txt == null || txt.Length < 1)
				{
					return "";
				}

				// A GUID value is replaced by that item's display text. A GUID without schema,
				// store or item gives "".
				if (UtilMisc.IsGuid(txt))
				{
					if (sd == null)
					{
						return "";
					}
					if (items == null)
					{
						return "";
					}
					Item i = items.GetItem(txt);
					if (i == null)
					{
						return "";
					}

					txt = i.Display(root, sd);
					if (txt == null)
					{
						return "";
					}
				}

				// try to find a resource string
				string res = root.ResStr(txt);
				if (res == null || res.Length < 1)
				{
					res = txt;
				}

				return res;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return "";
			}
		}

		#endregion FigureCellDisplayText() Helper

		#region Timer states

		/// <summary>
		/// Helper class for implementing animated mouse motions; in combo with Timer and
		/// UtilUI.AnimatedMouseTo() and TimerState.TheTimer, instances of this class
		/// provide the data for feeding mouse points into the animation...
		/// </summary>
		public class MouseTimerState
		{
			/// <summary>
			/// Counter is the index of the last point moved to. Steps is the tick at which the
			/// motion ends, and List holds Steps+1 Points.
			/// </summary>
			public int Counter = 0;
			public int Steps;
			public ArrayList List;

			/// <summary>
			/// Holding the timer here keeps it reachable while it runs and lets the callback
			/// dispose it.
			/// </summary>
			public System.Threading.Timer TheTimer;

			public MouseTimerState(int steps, ArrayList list)
			{
				Steps = steps;
				List = list;
			}
		}

		/// <summary>
		/// Helper class for implementing control flashing 
		/// </summary>
		public class FlashControlTimerState
		{
			/// <summary>
			/// Counter counts the ticks done so far, and its parity chooses between flash and
			/// original colours.
			/// </summary>
			public int Counter = 0;
			public int Steps;

			public Control Control;
			public Color Orig_fc, Orig_bc;
			public Color Flash_fc, Flash_bc;
			
			public System.Threading.Timer TheTimer;

			public FlashControlTimerState(int steps, Control c, Color flash_fc, Color flash_bc)
			{
				Steps = steps;
				Control = c;
				if (c == null)
				{
					return;
				}
				// The originals are taken at construction, so the flash restores the colours the
				// control had when it began. With a null control all four colours stay
				// Color.Empty.
				Orig_fc = c.ForeColor;
				Orig_bc = c.BackColor;
				Flash_fc = flash_fc;
				Flash_bc = flash_bc;
			}
		}

		#endregion Timer states
	}
}

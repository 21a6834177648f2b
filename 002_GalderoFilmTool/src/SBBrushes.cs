/*
 * Caches one text brush and one background brush per board color key in public static fields and
 * hands out pairs by key. The key-based GetBrushes maps a settings key to its pair of fields and
 * passes their current values to the second overload. That overload returns them unchanged when
 * both are set; otherwise it reads the color pair for the key from settings and finds a brush for
 * each color. Results go only to the out parameters; this class reads the fields and ResetBrushes
 * nulls them, so any non-null cached value comes from an assignment made elsewhere.
 */
using System;
using System.Drawing;
using SU = Galdero.Util.UtilMisc;

namespace Galdero.FilmTool
{
	public class SBBrushes
	{
		/// <summary>
		/// Foreground brushes, one per color key; null means the pair is resolved from settings on
		/// lookup.
		/// </summary>
		public static Brush _bIntDayText = null;
		public static Brush _bExtDayText = null;
		public static Brush _bIntNightText = null;
		public static Brush _bExtNightText = null;
		public static Brush _bIntD4NText = null;
		public static Brush _bExtD4NText = null;
		public static Brush _bIntN4DText = null;
		public static Brush _bExtN4DText = null;
		public static Brush _bUnknownText = null;
		public static Brush _bDaybreakText = null;
		public static Brush _bBannerText = null;
		public static Brush _bCustomText = null;
		public static Brush _bHiliteText = null;
		public static Brush _bCurIdxText = null;
		public static Brush _bBorderText = null;			// Remember: you can use white a lot to make things 'disappear'
		public static Brush _bBorderTextHov = null;			// Hovered
		public static Brush _bBorderTextSel = null;			// Selected
	
		/// <summary>
		/// Background brushes, paired by the same key with the text brushes above.
		/// </summary>
		public static Brush _bIntDayBG = null;
		public static Brush _bExtDayBG = null;
		public static Brush _bIntNightBG = null;
		public static Brush _bExtNightBG = null;
		public static Brush _bIntD4NBG = null;
		public static Brush _bExtD4NBG = null;
		public static Brush _bIntN4DBG = null;
		public static Brush _bExtN4DBG = null;
		public static Brush _bUnknownBG = null;
		public static Brush _bDaybreakBG = null;
		public static Brush _bBannerBG = null;
		public static Brush _bCustomBG = null;
		public static Brush _bHiliteBG = null;
		public static Brush _bCurIdxBG = null;
		public static Brush _bBorderBG = null;				// Remember: you can use white a lot to make things 'disappear'
		public static Brush _bBorderBGHov = null;			// Hovered
		public static Brush _bBorderBGSel = null;			// Selected

		/// <summary>
		/// Every member is static, so instances carry no state of their own.
		/// </summary>
		public SBBrushes()
		{
		}

		/// <summary>
		/// Nulls the brush fields listed here, so lookups for their keys go back to settings.
		/// </summary>
		public static void ResetBrushes()
		{
			_bIntDayText = null;
			_bExtDayText = null;
			_bIntNightText = null;
			_bExtNightText = null;
			_bIntD4NText = null;
			_bExtD4NText = null;
			_bIntN4DText = null;
			_bExtN4DText = null;
			_bUnknownText = null;
			_bDaybreakText = null;
			_bCustomText = null;
			_bHiliteText = null;
			_bCurIdxText = null;
			_bBorderText = null;
			_bBorderTextHov = null;
			_bBorderTextSel = null;
	
			_bIntDayBG = null;
			_bExtDayBG = null;
			_bIntNightBG = null;
			_bExtNightBG = null;
			_bIntD4NBG = null;
			_bExtD4NBG = null;
			_bIntN4DBG = null;
			_bExtN4DBG = null;
			_bUnknownBG = null;
			_bDaybreakBG = null;
			_bCustomBG = null;
			_bHiliteBG = null;
			_bCurIdxBG = null;
			_bBorderBG = null;
			_bBorderBGHov = null;
			_bBorderBGSel = null;
		}

		/// <summary>
		/// Each case selects a text and background field pair; the out values come from the
		/// overload below, and the fields themselves are not written.
		/// </summary>
		public static void GetBrushes(Galdero.Util.Settings Settings, out Brush out_text, out Brush out_bg, string colorkey)
		{
			switch(colorkey)
			{
				case "ftset_board_color_intnight":
					GetBrushes(Settings, _bIntNightText, _bIntNightBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_extnight":
					GetBrushes(Settings, _bExtNightText, _bExtNightBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_intday":
					GetBrushes(Settings, _bIntDayText, _bIntDayBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_extday":
					GetBrushes(Settings, _bExtDayText, _bExtDayBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_ext_d4n":
					GetBrushes(Settings, _bExtD4NText, _bExtD4NBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_int_d4n":
					GetBrushes(Settings, _bIntD4NText, _bIntD4NBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_ext_n4d":
					GetBrushes(Settings, _bExtN4DText, _bExtN4DBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_int_n4d":
					GetBrushes(Settings, _bExtN4DText, _bExtN4DBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_custom":
					GetBrushes(Settings, _bCustomText, _bCustomBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_daybreak":
					GetBrushes(Settings, _bDaybreakText, _bDaybreakBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_banner":
					GetBrushes(Settings, _bBannerText, _bBannerBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_unknown":
					GetBrushes(Settings, _bUnknownText, _bUnknownBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_hilite":
					GetBrushes(Settings, _bHiliteText, _bHiliteBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_curidx":
					GetBrushes(Settings, _bCurIdxText, _bCurIdxBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_border":
					GetBrushes(Settings, _bBorderText, _bBorderBG, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_border_hovered":
					GetBrushes(Settings, _bBorderTextHov, _bBorderBGHov, out out_text, out out_bg, colorkey);
					break;
				case "ftset_board_color_border_selected":
					GetBrushes(Settings, _bBorderTextSel, _bBorderBGSel, out out_text, out out_bg, colorkey);
					break;
				// An unrecognised key never touches settings and yields black text on a white
				// background.
				default:
					out_text = Brushes.Black;
					out_bg = Brushes.White;
					break;
			}
		}

		/// <summary>
		/// Outputs are preset to the inputs so that, if the lookup throws, the caller still
		/// receives them, possibly null, after the exception is logged.
		/// </summary>
		public static void GetBrushes(Galdero.Util.Settings settings, Brush in_text, Brush in_bg, out Brush out_text, out Brush out_bg, string colorkey)
		{
			out_text = in_text; out_bg = in_bg;
			try
			{
				// Both must be non-null to skip the lookup; with only one set, both brushes are
				// resolved afresh from settings.
				if(in_text!=null && in_bg!=null) return;
				Color col, bg;
				// Fills the text and background colors for colorkey, and each is then turned into
				// a brush.
				Galdero.Util.UtilUI.SettingsKeyToColorPair(settings, colorkey, out col, out bg);
				out_text = Galdero.Util.ArtFactory.FindBrush(col);
				out_bg = Galdero.Util.ArtFactory.FindBrush(bg);
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
			}
		}
	}
}
